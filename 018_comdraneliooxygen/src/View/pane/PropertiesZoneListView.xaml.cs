using System.Windows.Controls;

namespace com.dranelio.oxygen.view.pane
{
    /// <summary>
    /// Properties and context of one zone of a page or page model (PropertiesZoneViewModel); shown
    /// or hidden by a double click on the zone (ZonesToolViewTools.ExpandCommand).
    /// </summary>
    public partial class PropertiesZoneListView : UserControl
    {
        public PropertiesZoneListView()
        {
            InitializeComponent();
        }
    }
}
