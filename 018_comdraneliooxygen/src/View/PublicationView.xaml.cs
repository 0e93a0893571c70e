/*
 * Code-behind for the publication view: it loads its markup, names its adorner host and makes a
 * right-click select the tree item under the pointer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using com.dranelio.oxygen.viewmodel;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit.wpf.helper;

namespace com.dranelio.oxygen.view
{
    /// <summary>
    /// Logique d'interaction pour PublicationView.xaml
    /// </summary>
    public partial class PublicationView : BaseOxygenView
    {
        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public PublicationView()
        {
            InitializeComponent();
        }
        #endregion

        #region IOxygenView
        /// <summary>
        /// Get adorner containeur, which is the AdornerContainer grid
        /// </summary>
        /// <returns>AdornerContainer</returns>
        public override System.Windows.UIElement GetAdornerContainer()
        {
            return this.AdornerContainer;
        }
        #endregion

        /// <summary>
        /// A right button press does not select a TreeViewItem by default, so this handler does it
        /// before anything acts on the current selection.
        /// </summary>
        public void TreeViewItem_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The click usually lands on an element inside the item's template, so this looks for
            // the nearest TreeViewItem above it.
            TreeViewItem treeViewItem = TreeHelper.FindParentOfTypeInVisualTree<TreeViewItem>(e.OriginalSource as DependencyObject);
            // A click outside any item leaves the selection as it was.
            if (treeViewItem != null)
                treeViewItem.IsSelected = true;
        }
    }
}
