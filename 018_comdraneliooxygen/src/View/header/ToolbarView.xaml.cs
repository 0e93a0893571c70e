using System.Windows.Controls;

namespace com.dranelio.oxygen.controls.header
{
    /// <summary>
    /// Toolbar of an entity view: new, open, save, reload, delete, publish and bookmark, bound to
    /// the commands of the entity view model.
    /// </summary>
    public partial class ToolbarView : UserControl
    {
        public ToolbarView()
        {
            InitializeComponent();
        }
    }
}
