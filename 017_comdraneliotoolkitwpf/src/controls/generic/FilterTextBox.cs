using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.toolkit.wpf.controls.generic
{
    public class FilterTextBox : TextBox
    {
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
    }
}
