using System.Windows.Controls;

namespace com.dranelio.oxygen.view.tools
{
    /// <summary>
    /// Domains of an entity, over its EntityDomainsViewModel.
    /// </summary>
    public partial class EntityDomainsView : UserControl
    {
        public EntityDomainsView()
        {
            InitializeComponent();
        }
    }
}
