// Stand-in for Infragistics.Windows.DockManager.SplitPane (Infragistics WPF DockManager):
// a container that splits its space evenly between its child panes, one above the other.
using System.Windows.Controls.Primitives;

namespace Infragistics.Windows.DockManager
{
    public class SplitPane : UniformGrid
    {
        public SplitPane()
        {
            Columns = 1;
        }
    }
}
