using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using com.dranelio.oxygen.viewmodel.tools;
using System.Windows.Media.Animation;
using com.dranelio.toolkit.wpf.helper;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.controls;

namespace com.dranelio.oxygen.view.tools
{
    /// <summary>
    /// Interaction logic for ContextTreeView.xaml
    /// </summary>
    public partial class ContextTreeView : BaseOxygenView<DomainTreeViewModel>
    {
        public ContextTreeView()
        {
            InitializeComponent();
            // The view model receives this view only once it is loaded, so it is not set during
            // construction.
            Loaded += ContextTreeView_Loaded;
            // The view model is bound from the domain view and replaced when the domain reloads,
            // so each new one receives this view as well.
            DataContextChanged += (s, e) => ContextTreeView_Loaded(s, null);
        }

        private void ContextTreeView_Loaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
                ViewModel._view = this;
        }
        /// <summary>
        /// This view does not supply an adorner container; calling this throws.
        /// </summary>
        public override UIElement GetAdornerContainer()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Right-clicking an item selects it first, so a context menu acts on the clicked item and
        /// not the previous selection.
        /// </summary>
        public void TreeViewItem_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The click may start on a child element inside the item, so the visual tree is walked
            // up to the enclosing TreeViewItem.
            TreeViewItem treeViewItem = TreeHelper.FindParentOfTypeInVisualTree<TreeViewItem>(e.OriginalSource as DependencyObject);
            if (treeViewItem != null)
            {
                treeViewItem.IsSelected = true;
            }
        }
    }
}
