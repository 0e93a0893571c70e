/*
 * Lets a filter object be attached to an items control in markup and applied to that control's
 * view on demand. Setting the attached property records the control on the new handler and clears
 * it on the handler being replaced. FilterList then parses the text into the GridViewCustomFilter
 * and installs its FilterCallback as the view's predicate, so it does nothing until the handler is
 * attached.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace com.dranelio.toolkit.wpf.controls.generic
{
    /// <summary>
    /// Attached to a list view (GridViewFilterHandler.GridViewFilterHandler), applies its Filter to
    /// the view of the list's items: FilterList(text) keeps the items the filter accepts, an empty
    /// text shows them all.
    /// </summary>
    public class GridViewFilterHandler
    {
        public static readonly DependencyProperty GridViewFilterHandlerProperty =
            DependencyProperty.RegisterAttached("GridViewFilterHandler", typeof(GridViewFilterHandler), typeof(GridViewFilterHandler),
                new PropertyMetadata(null, OnGridViewFilterHandlerChanged));

        public static GridViewFilterHandler GetGridViewFilterHandler(DependencyObject element)
        {
            return (GridViewFilterHandler)element.GetValue(GridViewFilterHandlerProperty);
        }

        public static void SetGridViewFilterHandler(DependencyObject element, GridViewFilterHandler value)
        {
            element.SetValue(GridViewFilterHandlerProperty, value);
        }

        /// <summary>The filter applied to the items.</summary>
        public GridViewCustomFilter Filter { get; set; }

        /// <summary>The list this handler is attached to.</summary>
        public ItemsControl ItemsControl { get; private set; }

        public void FilterList(string text)
        {
            if (ItemsControl == null)
                return;

            // With an ItemsSource, the filter goes on the collection's shared default view, which
            // other controls bound to that collection also show; otherwise the control's own Items
            // is filtered.
            ICollectionView view = ItemsControl.ItemsSource != null
                ? CollectionViewSource.GetDefaultView(ItemsControl.ItemsSource)
                : ItemsControl.Items;
            if (view == null)
                return;

            if (string.IsNullOrEmpty(text) || Filter == null)
            {
                view.Filter = null;
            }
            else
            {
                Filter.Parse(text);
                // Parse must come first, because FilterCallback relies on the words Parse stored,
                // and the same filter object is reused for each new text.
                view.Filter = Filter.FilterCallback;
            }
            view.Refresh();
        }

        private static void OnGridViewFilterHandlerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewFilterHandler oldHandler = e.OldValue as GridViewFilterHandler;
            if (oldHandler != null)
                oldHandler.ItemsControl = null;

            GridViewFilterHandler newHandler = e.NewValue as GridViewFilterHandler;
            // On an element that is not an items control, ItemsControl stays null and FilterList
            // returns at once.
            if (newHandler != null)
                newHandler.ItemsControl = d as ItemsControl;
        }
    }
}
