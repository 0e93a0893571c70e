/*
 * Turns dropped items into bookmarks and places them in a grouped bookmark list.
 * IsDropDataTypeAllowed widens the base check to four more kinds of dragged type.
 * GetValidDataObject wraps each of them into an IBookMarkEntity. OnDropItem reads the group under
 * the pointer and then either regroups a bookmark already in the list or inserts the new one. The
 * drop effect is forced to Copy through the two override properties.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf;
using com.dranelio.toolkit.wpf.dragdrop;
using com.dranelio.toolkit.wpf.helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace com.dranelio.oxygen.tools.dragdrop
{
    public class BookmarkDropTargetAdvisor : DefaultDropTargetAdvisor
    {
        #region Overriden methods

        /// <summary>
        /// Paired with OverridenDragDropEffects below, which supplies Copy as the effect to use.
        /// </summary>
        public override bool MustOverrideDragDropEffects
        {
            get
            {
                return true;
            }
        }

        public override DragDropEffects? OverridenDragDropEffects
        {
            get
            {
                return DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Base rules are tried first. Only when they refuse is the dragged type accepted, and then
        /// only if it is assignable to one of the four types that GetValidDataObject wraps.
        /// </summary>
        public override bool IsDropDataTypeAllowed(Type collectionType, Type draggedType)
        {
            bool result = base.IsDropDataTypeAllowed(collectionType, draggedType);
            if (!result)
            {
                result = typeof(IOxygenAdminContextElement).IsAssignableFrom(draggedType)
                    || typeof(BaseOxygenEntity).IsAssignableFrom(draggedType)
                    || typeof(BaseDomainTreeNodeEntity).IsAssignableFrom(draggedType)
                    || typeof(DomainTreeNodeContextElement).IsAssignableFrom(draggedType)
                    ;
            }

            return result;
        }

        /// <summary>
        /// Order matters: an object that is already a bookmark is kept as is before any wrapping is
        /// tried, and null is returned when no case matches.
        /// </summary>
        public override object GetValidDataObject(object obj)
        {
            if (obj is IBookMarkEntity)
                return obj;

            IOxygenAdminContextElement iOxygenAdminContextElement = obj as IOxygenAdminContextElement;
            if (iOxygenAdminContextElement != null)
                return new BookMarkEqxEntity(iOxygenAdminContextElement);

            BaseOxygenEntity baseOxygenEntity = obj as BaseOxygenEntity;
            if (baseOxygenEntity != null)
                return new BookMarkO2Entity(baseOxygenEntity);

            // A domain tree node is bookmarked through its entity.
            BaseDomainTreeNodeEntity basebaseDomainTreeNodeEntity = obj as BaseDomainTreeNodeEntity;
            if (basebaseDomainTreeNodeEntity != null)
                return new BookMarkO2Entity(basebaseDomainTreeNodeEntity.Entity);

            DomainTreeNodeContextElement domainTreeNodeContextElement = obj as DomainTreeNodeContextElement;
            if (domainTreeNodeContextElement != null)
                return new BookMarkEqxEntity((IOxygenAdminContextElement)domainTreeNodeContextElement.ContextElement);

            return null;
        }

        public override void OnDropItem(FrameworkElement source, ItemsControl target, object obj, int index, DragEventArgs e)
        {
            // The GroupItem ancestor of the element under the pointer tells which group the drop
            // landed in. Without one, the new item's group fields are left untouched.
            GroupItem parentItem = TreeHelper.FindParentOfTypeInVisualTree<GroupItem>(e.OriginalSource as DependencyObject);

            IBookMarkEntity newItem = (IBookMarkEntity)obj;

            if (parentItem != null)
            {
                // For example, a group named Work gives GroupStatus true and GroupNode Work, while
                // a null or empty name marks the bookmark as ungrouped.
                string parentGroup = (parentItem.Content as CollectionViewGroup).Name as string;

                bool isGrouped = !string.IsNullOrEmpty(parentGroup);

                newItem.GroupStatus = isGrouped;
                newItem.GroupNode = parentGroup;
            }

            // An existing bookmark matches when both BookMarkDataType and Id are equal. It is then
            // only moved to the new group, so the same bookmark is never listed twice. The lookup
            // reads TargetUI's source collection.
            IBookMarkEntity actualItem = ((ListCollectionView)TargetUI.ItemsSource).SourceCollection.OfType<IBookMarkEntity>().FirstOrDefault(bk => bk.BookMarkDataType == newItem.BookMarkDataType && bk.Id == newItem.Id);

            if (actualItem != null)
            {
                actualItem.GroupStatus = newItem.GroupStatus;
                actualItem.GroupNode = newItem.GroupNode;
            }
            else
            {
                ((IList<IBookMarkEntity>)((ListCollectionView)target.ItemsSource).SourceCollection).Insert(index, newItem);
            }

            ((ListCollectionView)target.Items.SourceCollection).Refresh();
        }

        #endregion Overriden methods
    }
}
