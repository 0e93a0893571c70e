/*
 * Hosts the main docking window. On load it restores the application user's docking layout. On
 * close it saves that layout and the bookmark tool's XML through the user service, then shuts the
 * application down. It listens on the shared messenger for an open-template notification.
 * Class-wide drag-over handlers bring a tab or pane forward while something is dragged over it.
 */
using com.dranelio.oxygen.controls.header;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.viewmodel;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf.pattern;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight.Messaging;
using Infragistics.Windows.DockManager;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using com.dranelio.oxygen.controls;

namespace com.dranelio.oxygen.view
{
	/// <summary>
	/// Interaction logic for MainWindowView.xaml
	/// </summary>
	public partial class MainWindowView : Window
	{
		public MainWindowView()
		{
			InitializeComponent();

            // RegisterClassHandler works per type, so these handlers cover every TabItem and
            // PaneTabItem in the application, not only those in this window.
            InitializeEvents();

			Title = OxygenApplication.Current.GetWindowTitle(this);

			// This window is the recipient, so notifications sent from anywhere through the
			// default messenger reach it.
			Messenger.Default.Register<NotificationMessage>(this, NotificationMessageReceived);
		}

		private static void InitializeEvents()
		{
			EventManager.RegisterClassHandler(typeof(PaneTabItem), UIElement.DragOverEvent, new DragEventHandler(OnDragEventPaneTabItem));
            EventManager.RegisterClassHandler(typeof(TabItem), UIElement.DragOverEvent, new DragEventHandler(OnDragEventTabItem));
        }

		private void NotificationMessageReceived(NotificationMessage msg)
		{
            // Any notification other than "OpenTemplate" falls through and is ignored.
            switch (msg.Notification)
			{
				case "OpenTemplate":						
					WindowManager.OpenTemplate(this);
					break;
            }
        }
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			OxygenApplication app = OxygenApplication.Current;
			
			// A null AppUser skips the restore and keeps the XAML layout; the same check guards
			// saving on close.
			if (app.AppClient.AppUser != null)
				DockManager.LoadLayout(app.AppClient.AppUser.OxygenLayoutSettings);
        }


        /// <summary>
        /// Loads the tools performances criteria after the initialization of the UI
        /// </summary>
        private void LoadToolsAfterInitialization()
        {
            SetProcessingUI();

            List<Action> actions = new List<Action>();

            int amoutOfActions = actions.Count;

            SynchronizedTasksObject syncTaskObject = new SynchronizedTasksObject(amoutOfActions, ResetProcessingUI);

            for (int i = 0; i < amoutOfActions; i++)
            {
                actions[i].BeginInvoke(syncTaskObject.OnEndTasks, syncTaskObject);
            }
        }

        private void ResetProcessingUI()
        {
        }

        private void SetProcessingUI()
        {
        }

        /// <summary>
        /// Handles the Closed event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Window_Closed(object sender, EventArgs e)
		{
			var app = OxygenApplication.Current;

			// Preferences are saved only when an application user exists, but shutdown happens
			// either way.
			if (app.AppClient.AppUser != null)
			{
				// Remove the root element created by the XamDockManager
				var xml = DockManager.SaveLayout().Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");

				// Bookmarks and layout are both set on AppUser first, so the single
				// SavePreferences call sends them together.
				OxygenApplication.Current.AppClient.AppUser.OxygenBookmarks = new ViewModelLocator().BookmarkToolVM.ToXML().ToString();
				app.AppClient.AppUser.OxygenLayoutSettings = xml;

				OxygenUserServiceClient client = null;
				try
				{
                    client = OxygenClientHelper<OxygenUserServiceClient>.GetClient();

                    client.SavePreferences(app.AppClient.AppUser);
                }
				finally
				{
                    // This runs even when GetClient or SavePreferences throws, so client may still
                    // be null here.
                    OxygenClientHelper<OxygenUserServiceClient>.CloseClient(client);
                }
			}

			Application.Current.Shutdown();
		}

		/// <summary>
		/// Called when [drag event tab item].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="DragEventArgs"/> instance containing the event data.</param>
		private static void OnDragEventTabItem(object sender, DragEventArgs e)
		{
			if (e.Data != null)
			{
				var tabItem = sender as TabItem;
				// Selecting the tab under an active drag shows its content while the user is still
				// dragging.
				if (tabItem != null && !tabItem.IsSelected)
				{
					tabItem.IsSelected = true;
				}
			}
		}

        private static void OnDragEventPaneTabItem(object sender, DragEventArgs e)
        {
            if (e.Data != null)
            {
                var tabItem = sender as PaneTabItem;
                // The same applies to docked panes: the pane under the drag is activated unless it
                // is already the active document.
                if (tabItem != null && !tabItem.Pane.IsActiveDocument)
                {
                    tabItem.Pane.Activate();
                }
            }
        }
	}
}
