/*
 * Turns text edits and the Escape key into two bubbling routed events, so an enclosing element can
 * refilter or reset a list.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace com.dranelio.toolkit.wpf.controls.generic
{
    /// <summary>
    /// Text box for a list filter: FilterChanged is raised each time the text changes, and Escape
    /// clears the text and raises ResetFilter.
    /// </summary>
    public class FilterTextBox : TextBox
    {
        /// <summary>
        /// Bubbling, so a handler on any ancestor hears these events without needing a reference to
        /// this box.
        /// </summary>
        public static readonly RoutedEvent FilterChangedEvent = EventManager.RegisterRoutedEvent("FilterChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FilterTextBox));
        public static readonly RoutedEvent ResetFilterEvent = EventManager.RegisterRoutedEvent("ResetFilter", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FilterTextBox));

        public event RoutedEventHandler FilterChanged
        {
            add { AddHandler(FilterChangedEvent, value); }
            remove { RemoveHandler(FilterChangedEvent, value); }
        }

        public event RoutedEventHandler ResetFilter
        {
            add { AddHandler(ResetFilterEvent, value); }
            remove { RemoveHandler(ResetFilterEvent, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            RaiseEvent(new RoutedEventArgs(FilterChangedEvent, this));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Clearing the text goes through OnTextChanged, so when the box held text,
                // FilterChanged fires with the empty text before ResetFilter.
                Text = string.Empty;
                RaiseEvent(new RoutedEventArgs(ResetFilterEvent, this));
                // Marked handled and base skipped, so neither the TextBox's own key handling nor
                // ordinary outer KeyDown handlers see this Escape.
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}
