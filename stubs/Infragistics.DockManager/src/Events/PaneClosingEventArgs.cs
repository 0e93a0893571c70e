// Stand-in for Infragistics.Windows.DockManager.Events.PaneClosingEventArgs (Infragistics WPF DockManager):
// the arguments of ContentPane.Closing; setting Cancel keeps the pane open.
using System.ComponentModel;

namespace Infragistics.Windows.DockManager.Events
{
    public class PaneClosingEventArgs : CancelEventArgs
    {
    }
}
