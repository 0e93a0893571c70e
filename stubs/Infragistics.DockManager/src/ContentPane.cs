// Stand-in for Infragistics.Windows.DockManager.ContentPane (Infragistics WPF DockManager):
// a pane holding one piece of content, shown as a tab of its TabGroupPane.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.DockManager.Events;

namespace Infragistics.Windows.DockManager
{
    public class ContentPane : ContentControl
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(ContentPane));

        private object _tabHeader;

        /// <summary>Raised before the pane closes; a handler may cancel.</summary>
        public event EventHandler<PaneClosingEventArgs> Closing;

        public ContentPane()
        {
            CloseAction = PaneCloseAction.HidePane;
            AllowDocking = true;
            AllowDockingFloating = true;
            AllowInDocumentHost = true;
            AllowPinning = true;
            SaveInLayout = true;
            CommandBindings.Add(new CommandBinding(ContentPaneCommands.Close, (s, e) => ExecuteCommand(ContentPaneCommands.Close)));
        }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>Text of the pane's tab; the Header unless set apart.</summary>
        public object TabHeader
        {
            get { return _tabHeader ?? Header; }
            set { _tabHeader = value; }
        }

        public PaneCloseAction CloseAction { get; set; }
        public bool AllowDocking { get; set; }
        public bool AllowDockingFloating { get; set; }
        public bool AllowFloatingOnly { get; set; }
        public bool AllowInDocumentHost { get; set; }
        public bool AllowPinning { get; set; }

        /// <summary>Whether XamDockManager.SaveLayout records this pane.</summary>
        public bool SaveInLayout { get; set; }

        /// <summary>True when this pane is in the DocumentContentHost and is the last activated document.</summary>
        public bool IsActiveDocument
        {
            get
            {
                XamDockManager manager = XamDockManager.GetDockManager(this);
                return manager != null && manager.ActiveDocument == this;
            }
        }

        internal TabGroupPane Group
        {
            get { return ItemsControl.ItemsControlFromItemContainer(this) as TabGroupPane ?? Parent as TabGroupPane; }
        }

        /// <summary>Shows the pane, selects its tab and gives it the focus.</summary>
        public bool Activate()
        {
            Visibility = Visibility.Visible;
            TabGroupPane group = Group;
            if (group != null)
                group.SelectedItem = this;

            XamDockManager manager = XamDockManager.GetDockManager(this);
            if (manager != null)
                manager.OnPaneActivated(this);

            return Focus();
        }

        /// <summary>Runs one of the ContentPaneCommands on this pane.</summary>
        public bool ExecuteCommand(RoutedCommand command)
        {
            if (command != ContentPaneCommands.Close)
                return false;

            PaneClosingEventArgs args = new PaneClosingEventArgs();
            EventHandler<PaneClosingEventArgs> handler = Closing;
            if (handler != null)
                handler(this, args);
            if (args.Cancel)
                return false;

            if (CloseAction == PaneCloseAction.RemovePane)
            {
                XamDockManager manager = XamDockManager.GetDockManager(this);
                TabGroupPane group = Group;
                if (group != null)
                    group.Items.Remove(this);
                if (manager != null)
                    manager.OnPaneRemoved(this);
            }
            else
            {
                Visibility = Visibility.Collapsed;
            }
            return true;
        }
    }
}
