// Stand-in for the enumerations of the Infragistics WPF DockManager (Infragistics.Windows.DockManager)
// that the Oxygen client uses.
namespace Infragistics.Windows.DockManager
{
    /// <summary>Where a root SplitPane of XamDockManager.Panes is first placed.</summary>
    public enum InitialPaneLocation
    {
        DockedLeft,
        DockedTop,
        DockedRight,
        DockedBottom
    }

    /// <summary>What closing a ContentPane does: hide it (it can be shown again) or remove it.</summary>
    public enum PaneCloseAction
    {
        HidePane,
        RemovePane
    }

    /// <summary>Order in which XamDockManager.GetPanes lists the content panes.</summary>
    public enum PaneNavigationOrder
    {
        /// <summary>Most recently activated first, then the never activated ones in tree order.</summary>
        ActivationOrder,
        /// <summary>Tree order.</summary>
        VisibleOrder
    }
}
