// Stand-in for Infragistics.Windows.DockManager.TabGroupPane (Infragistics WPF DockManager):
// a tab control whose items are ContentPanes, each shown under a PaneTabItem.
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DockManager
{
    public class TabGroupPane : TabControl
    {
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is PaneTabItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new PaneTabItem();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            PaneTabItem tab = element as PaneTabItem;
            ContentPane pane = item as ContentPane;
            if (tab != null && pane != null)
                tab.Attach(pane);
        }
    }
}
