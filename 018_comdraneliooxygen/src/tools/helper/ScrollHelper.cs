/*
 * Forwards an unhandled mouse-wheel event to the sender's logical parent as a new MouseWheelEvent
 * and marks the original as handled. The sender must be a Control, and if it has no parent the
 * scroll is dropped.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace com.dranelio.oxygen.tools.helper
{
	public static class ScrollHelper
	{
		public static void BubbleScrollToParent(object sender, MouseWheelEventArgs e)
		{
			if (!e.Handled)
			{
				e.Handled = true;
				var newEvent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
				{
					RoutedEvent = UIElement.MouseWheelEvent,
					Source = sender
				};
				var originalSource = (Control)sender;
				var parent = originalSource.Parent as UIElement;
				parent?.RaiseEvent(newEvent);
			}
		}
	}
}
