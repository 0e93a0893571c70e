/*
 * Accepts BaseDomainTreeNodeEntity nodes dropped into a context tree, but only where the tree item
 * under the drop has a context matching the entity's. IsDropDataTypeAllowed filters by type.
 * IsValidDataObject finds the TreeViewItem enclosing TargetUI and compares contexts through
 * areSame. OnDropItem adds the node to the target's items and then selects it through AfterDrop,
 * which the grid variant reuses.
 */
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf;
using com.dranelio.toolkit.wpf.dragdrop;
using com.dranelio.toolkit.wpf.helper;
using com.dranelio.url.v6;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.oxygen.tools.dragdrop
{
    public class ContextTreeviewDropTargetAdvisor : DefaultDropTargetAdvisor
    {
        #region Overriden methods

        /// <summary>
        /// The collection type is ignored; only the dragged type decides.
        /// </summary>
        public override bool IsDropDataTypeAllowed(Type collectionType, Type draggedType)
        {
            return IsDropDataTypeAllowed(draggedType);
        }

        public override bool IsDropDataTypeAllowed(Type draggedType)
        {
            return typeof(BaseDomainTreeNodeEntity).IsAssignableFrom(draggedType);
        }

        public override bool IsValidDataObject(object obj)
        {
            bool result = false;

            // The unchecked cast means any object other than a BaseDomainTreeNodeEntity throws
            // here.
            BaseDomainTreeNodeEntity existing = (BaseDomainTreeNodeEntity)obj;

            // With no TreeViewItem ancestor, or one whose DataContext is neither node kind, result
            // stays false.
            TreeViewItem targetTvi = TreeHelper.FindParentOfTypeInVisualTree<TreeViewItem>(TargetUI);

            if (targetTvi != null)
            {
                BaseDomainTreeNodeEntity baseDomainTreeNodeEntity = targetTvi.DataContext as BaseDomainTreeNodeEntity;

                if (baseDomainTreeNodeEntity != null)
                {
                    // Over a leaf entity, the drop is valid only when both entities have exactly
                    // the same context chain.
                    return areSame(baseDomainTreeNodeEntity.Entity.Context, existing.Entity.Context);
                }
                else
                {
                    BaseDomainTreeNodeWithChildren baseDomainTreeNodeWithChildren = targetTvi.DataContext as BaseDomainTreeNodeWithChildren;
                    if (baseDomainTreeNodeWithChildren != null)
                    {
                        // Over a parent node, only the leading part of its context, as long as the
                        // entity's, is compared; a parent context shorter than that is rejected.
                        List<IContextReference> parentContext = baseDomainTreeNodeWithChildren.Context.ToList();
                        if (parentContext.Count < existing.Entity.Context.Count)
                            return false;
                        // Example: parent context [A,B,C] with entity context [A,B] compares [A,B]
                        // to [A,B] and accepts. Entity context [A,B,C,D] is rejected by the count
                        // test above.
                        return areSame(parentContext.GetRange(0, existing.Entity.Context.Count), existing.Entity.Context);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Contexts match when both are null, or when the tree context is null and the entity
        /// context is empty. Otherwise they match when they have equal length and every position
        /// agrees on both Id and Type. A null on only one side fails in every other case.
        /// </summary>
        protected bool areSame(IList<IContextReference> treeContext, IList<IContextReference> entityContext)
        {
            bool result = true;

            if (treeContext == null)
            {
                if (entityContext == null || entityContext.Count == 0)
                {
                    return true;
                }
            }

            if (treeContext == null || entityContext == null)
                return false;

            if (treeContext != null && entityContext != null)
            {
                if (treeContext.Count != entityContext.Count)
                    return false;

                for (int i = 0; i < treeContext.Count; i++)
                {
                    if (treeContext[i].Id != entityContext[i].Id
                        ||
                        treeContext[i].Type != entityContext[i].Type)
                    {
                        return false;
                    }
                }
            }

            return result;
        }

        public override bool MustCheckChildrenFirst
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// Selects the dropped node in its TreeView, searching the visual tree first and falling
        /// back to the logical tree. Nothing is selected if no TreeView is found.
        /// </summary>
        protected void AfterDrop(FrameworkElement target, BaseDomainTreeNodeEntity droppedItem)
        {
            // Selection
            TreeView tv = TreeHelper.FindParentOfTypeInVisualTree<TreeView>(target);

            if (tv == null)
                tv = TreeHelper.FindParentOfTypeInLogicalTree<TreeView>(target);

            if (tv != null)
                WpfTreeViewTricks.TreeViewHelper.SelectItem(tv, droppedItem);
        }

        /// <summary>
        /// The drop index is not used. The node is added through Add to the target's ItemsSource,
        /// which must be a SortedObservableCollection&lt;BaseDomainTreeNode&gt;.
        /// </summary>
        public override void OnDropItem(FrameworkElement source, ItemsControl target, object obj, int index, DragEventArgs e)
        {
            BaseDomainTreeNodeEntity entity = (BaseDomainTreeNodeEntity)obj;
            ((SortedObservableCollection<BaseDomainTreeNode>)target.ItemsSource).Add(entity);

            AfterDrop(target, entity);
        }

        #endregion
    }
}
