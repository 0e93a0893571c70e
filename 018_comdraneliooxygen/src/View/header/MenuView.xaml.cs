using System.Windows.Controls;

namespace com.dranelio.oxygen.controls.header
{
    /// <summary>
    /// Main menu of the main window, over MenuViewModel.
    /// </summary>
    public partial class MenuView : UserControl
    {
        public MenuView()
        {
            InitializeComponent();
        }
    }
}
