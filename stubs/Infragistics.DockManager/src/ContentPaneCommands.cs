// Stand-in for Infragistics.Windows.DockManager.ContentPaneCommands (Infragistics WPF DockManager):
// the commands a ContentPane executes.
using System.Windows.Input;

namespace Infragistics.Windows.DockManager
{
    public static class ContentPaneCommands
    {
        /// <summary>Closes the pane, as its CloseAction says, unless a Closing handler cancels.</summary>
        public static readonly RoutedCommand Close = new RoutedCommand("Close", typeof(ContentPaneCommands));
    }
}
