// Stand-in for Infragistics.Windows.DockManager.DocumentContentHost (Infragistics WPF DockManager):
// the central area of the XamDockManager holding the document panes, its SplitPanes side by side.
using System.Windows.Controls.Primitives;

namespace Infragistics.Windows.DockManager
{
    public class DocumentContentHost : UniformGrid
    {
        public DocumentContentHost()
        {
            Rows = 1;
        }
    }
}
