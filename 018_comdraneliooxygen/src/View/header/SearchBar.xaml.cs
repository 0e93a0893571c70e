using System.Windows.Controls;

namespace com.dranelio.oxygen.controls.header
{
    /// <summary>
    /// Address bar of the main window, over SearchViewModel: an entity URL typed here opens the
    /// entity.
    /// </summary>
    public partial class SearchBar : UserControl
    {
        public SearchBar()
        {
            InitializeComponent();
        }
    }
}
