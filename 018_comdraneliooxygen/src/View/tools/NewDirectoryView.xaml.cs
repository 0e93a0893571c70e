using System.Windows;

namespace com.dranelio.oxygen.view.tools
{
    /// <summary>
    /// Asks the name of a new directory of the domain tree, over NewDirectoryViewModel.
    /// </summary>
    public partial class NewDirectoryView : Window
    {
        public NewDirectoryView()
        {
            InitializeComponent();

            Loaded += (s, e) => DirNameTb.Focus();
        }
    }
}
