/*
 * Lets bindings close a window: setting the attached Close property to true on a window, or on any
 * element inside it, closes that window. Navigator keeps one shared NavigationService.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace com.dranelio.oxygen.helper
{
	public class WindowCloseBehaviour
	{
		public static readonly DependencyProperty CloseProperty = DependencyProperty.RegisterAttached("Close", typeof (bool), typeof (WindowCloseBehaviour), new UIPropertyMetadata(false, OnClose));
		public static void SetClose(DependencyObject target, bool value)
		{
			target.SetValue(CloseProperty, value);
		}

		private static void OnClose(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue is Boolean && (Boolean)e.NewValue)
			{
				var window = GetWindow(sender);
				window?.Close();
			}
		}

		private static Window GetWindow(DependencyObject sender)
		{
			Window window = null;

			if (sender is Window)
			{
				window = (Window)sender;
			}

			// A sender that is not a window is resolved to its hosting window; if there is none,
			// null is returned and nothing closes.
			return window ?? Window.GetWindow(sender);
		}
	}

	public class Navigator
	{
		public static NavigationService NavigationService { get; set; }
	}
}
