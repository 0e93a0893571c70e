using System.Windows.Controls;

namespace com.dranelio.oxygen.view.tools
{
    /// <summary>
    /// Template, head zones and region zones of a page or page model, over its ZonesToolViewModel.
    /// </summary>
    public partial class ZonesToolView : UserControl
    {
        public ZonesToolView()
        {
            InitializeComponent();
        }
    }
}
