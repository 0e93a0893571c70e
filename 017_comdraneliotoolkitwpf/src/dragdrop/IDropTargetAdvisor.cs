using System;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.toolkit.wpf.dragdrop
{
    public interface IDropTargetAdvisor
    {
        // UI that this advisor is associated with
        FrameworkElement TargetUI { get; set; }

        bool MustCheckChildrenFirst { get; }

        /// <summary>
        /// When true, OverridenDragDropEffects replaces the effects proposed by the drag source.
        /// </summary>
        bool MustOverrideDragDropEffects { get; }

        /// <summary>
        /// Null when no override applies.
        /// </summary>
        DragDropEffects? OverridenDragDropEffects { get; }

        // Checks the validity of the dragged object against the drop target's collection type
        bool IsDropDataTypeAllowed(Type collectionType, Type draggedType);
        /// <summary>
        /// Overload without a collection type, for targets that are not collections.
        /// </summary>
        bool IsDropDataTypeAllowed(Type draggedType);

        /// <summary>
        /// Extracts the usable payload from the dragged data object.
        /// </summary>
        object GetValidDataObject(object obj);

        // Determines the validity of the dragged object
        bool IsValidDataObject(object obj);
        bool IsValidDataObject(object draggedObject, object originalObject);

        // When dropping
        void OnDropItem(FrameworkElement source, FrameworkElement target, object obj, DragEventArgs e);
        /// <summary>
        /// Overload for item lists; index is the insertion position within target.
        /// </summary>
        void OnDropItem(FrameworkElement source, ItemsControl target, object obj, int index, DragEventArgs e);

    }
}
