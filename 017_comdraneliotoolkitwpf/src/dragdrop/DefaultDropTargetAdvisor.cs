using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.toolkit.wpf.dragdrop
{
    /// <summary>
    /// Drop target for an items control: takes items whose type fits the items of its list and
    /// inserts them where the mouse is; on a move, the item leaves its former list first.
    /// </summary>
    public class DefaultDropTargetAdvisor : IDropTargetAdvisor
    {
        private FrameworkElement _targetUI;

        FrameworkElement IDropTargetAdvisor.TargetUI
        {
            get { return _targetUI; }
            set { _targetUI = value; }
        }

        /// <summary>
        /// The target as an items control (null when the advisor sits on another element).
        /// </summary>
        public ItemsControl TargetUI
        {
            get { return _targetUI as ItemsControl; }
            set { _targetUI = value; }
        }

        public virtual bool MustCheckChildrenFirst
        {
            get { return false; }
        }

        public virtual bool MustOverrideDragDropEffects
        {
            get { return false; }
        }

        public virtual DragDropEffects? OverridenDragDropEffects
        {
            get { return null; }
        }

        /// <summary>
        /// Allowed when the dragged type can be put in the target's list (collectionType is the
        /// type of its items; null when unknown).
        /// </summary>
        public virtual bool IsDropDataTypeAllowed(Type collectionType, Type draggedType)
        {
            if (collectionType == null)
                return IsDropDataTypeAllowed(draggedType);

            return draggedType != null && collectionType.IsAssignableFrom(draggedType);
        }

        public virtual bool IsDropDataTypeAllowed(Type draggedType)
        {
            return draggedType != null;
        }

        public virtual object GetValidDataObject(object obj)
        {
            return obj;
        }

        public virtual bool IsValidDataObject(object obj)
        {
            return obj != null;
        }

        public virtual bool IsValidDataObject(object draggedObject, object originalObject)
        {
            return IsValidDataObject(draggedObject);
        }

        /// <summary>
        /// Drop on an element that is not an items control: nothing to insert into, subclasses say
        /// what the drop does.
        /// </summary>
        public virtual void OnDropItem(FrameworkElement source, FrameworkElement target, object obj, DragEventArgs e)
        {
        }

        /// <summary>
        /// Inserts obj at index in the target's list. On a move, the dragged item is first taken
        /// out of the list it came from (and index follows when that is the same list).
        /// </summary>
        public virtual void OnDropItem(FrameworkElement source, ItemsControl target, object obj, int index, DragEventArgs e)
        {
            IList list = DragDropManager.GetItemsList(target);
            if (list == null || obj == null)
                return;

            if ((e.Effects & DragDropEffects.Move) == DragDropEffects.Move)
            {
                DragDropManager.DragInfo info = DragDropManager.GetDragInfo(e.Data);
                int removedAt = info != null ? info.TakeFromSource() : -1;
                if (removedAt >= 0 && removedAt < index && info.SourceList == list)
                    index--;
            }

            if (index < 0 || index > list.Count)
                index = list.Count;

            list.Insert(index, obj);
        }
    }
}
