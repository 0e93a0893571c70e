// Stand-in for WpfTreeViewTricks.TreeViewHelper (an outside tree view helper no registry serves):
// selects a data item of a TreeView, expanding the nodes on the way to it.
using System.Windows.Controls;

namespace WpfTreeViewTricks
{
    public static class TreeViewHelper
    {
        /// <summary>
        /// Selects the TreeViewItem of item and brings it into view; nodes are expanded while it is
        /// searched, and those that do not lead to it get their state back. False when not found.
        /// </summary>
        public static bool SelectItem(TreeView treeView, object item)
        {
            if (treeView == null || item == null)
                return false;

            TreeViewItem found = Find(treeView, item);
            if (found == null)
                return false;

            found.IsSelected = true;
            found.BringIntoView();
            return true;
        }

        private static TreeViewItem Find(ItemsControl parent, object item)
        {
            parent.UpdateLayout();

            TreeViewItem direct = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (direct != null)
                return direct;

            foreach (object child in parent.Items)
            {
                TreeViewItem container = parent.ItemContainerGenerator.ContainerFromItem(child) as TreeViewItem;
                if (container == null || container.Items.Count == 0)
                    continue;

                bool wasExpanded = container.IsExpanded;
                container.IsExpanded = true;

                TreeViewItem found = Find(container, item);
                if (found != null)
                    return found;

                container.IsExpanded = wasExpanded;
            }
            return null;
        }
    }
}
