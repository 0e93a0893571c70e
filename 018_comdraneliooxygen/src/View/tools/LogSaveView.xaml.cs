using System.Windows;

namespace com.dranelio.oxygen.view.tools
{
    /// <summary>
    /// Asks the change-log message before an entity is saved, over LogSaveViewModel: OK (with a
    /// message) closes it with DialogResult true, Cancel with false.
    /// </summary>
    public partial class LogSaveView : Window
    {
        public LogSaveView()
        {
            InitializeComponent();

            Loaded += (s, e) => LogTb.Focus();
        }
    }
}
