using System.Windows;

namespace com.dranelio.oxygen.view.tools
{
    /// <summary>
    /// Shows the entities that conflict with the one being saved (PagesConflictExceptionViewModel);
    /// "Save Anyway" closes it with DialogResult true, and the caller saves again with force.
    /// </summary>
    public partial class PagesConflictExceptionView : Window
    {
        public PagesConflictExceptionView()
        {
            InitializeComponent();
        }

        private void BtnSaveAnyway_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
