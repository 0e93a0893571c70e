// Stand-in for Infragistics.Windows.DockManager.PaneTabItem (Infragistics WPF DockManager):
// the tab that a TabGroupPane shows for each of its ContentPanes.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Infragistics.Windows.DockManager
{
    public class PaneTabItem : TabItem
    {
        public PaneTabItem()
        {
            // The close button of the header raises ContentPaneCommands.Close up to this tab.
            CommandBindings.Add(new CommandBinding(ContentPaneCommands.Close, (s, e) =>
            {
                if (Pane != null)
                    Pane.ExecuteCommand(ContentPaneCommands.Close);
            }));
        }

        /// <summary>The pane this tab stands for.</summary>
        public ContentPane Pane { get; private set; }

        internal void Attach(ContentPane pane)
        {
            Pane = pane;
            SetBinding(HeaderProperty, new Binding("Header") { Source = pane });
            SetBinding(VisibilityProperty, new Binding("Visibility") { Source = pane });
            HeaderTemplate = CreateHeaderTemplate();
        }

        private static DataTemplate CreateHeaderTemplate()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

            FrameworkElementFactory text = new FrameworkElementFactory(typeof(ContentPresenter));
            text.SetBinding(ContentPresenter.ContentProperty, new Binding());
            text.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            panel.AppendChild(text);

            FrameworkElementFactory close = new FrameworkElementFactory(typeof(Button));
            close.SetValue(ContentControl.ContentProperty, "\u00D7");
            close.SetValue(Button.CommandProperty, ContentPaneCommands.Close);
            close.SetValue(FrameworkElement.MarginProperty, new Thickness(4, 0, 0, 0));
            close.SetValue(Control.PaddingProperty, new Thickness(2, 0, 2, 0));
            close.SetValue(Control.BorderThicknessProperty, new Thickness(0));
            close.SetValue(Control.BackgroundProperty, System.Windows.Media.Brushes.Transparent);
            panel.AppendChild(close);

            return new DataTemplate { VisualTree = panel };
        }
    }
}
