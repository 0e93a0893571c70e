// Stand-in for Infragistics.Windows.DockManager.XamDockManager (Infragistics WPF DockManager):
// docks the root SplitPanes of Panes along its edges, fills the rest with its DocumentContentHost,
// opens documents, lists its ContentPanes and saves or restores which of them are shown.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace Infragistics.Windows.DockManager
{
    public class XamDockManager : DockPanel
    {
        public static readonly DependencyProperty InitialLocationProperty =
            DependencyProperty.RegisterAttached("InitialLocation", typeof(InitialPaneLocation), typeof(XamDockManager),
                new FrameworkPropertyMetadata(InitialPaneLocation.DockedLeft, OnInitialLocationChanged));

        private readonly ObservableCollection<SplitPane> _panes = new ObservableCollection<SplitPane>();
        private readonly List<ContentPane> _activationOrder = new List<ContentPane>();

        public XamDockManager()
        {
            LastChildFill = true;
            _panes.CollectionChanged += OnPanesChanged;
        }

        public static InitialPaneLocation GetInitialLocation(DependencyObject element)
        {
            return (InitialPaneLocation)element.GetValue(InitialLocationProperty);
        }

        public static void SetInitialLocation(DependencyObject element, InitialPaneLocation value)
        {
            element.SetValue(InitialLocationProperty, value);
        }

        /// <summary>The root panes docked along the edges.</summary>
        public ObservableCollection<SplitPane> Panes
        {
            get { return _panes; }
        }

        /// <summary>The central document area (the last child, which fills the rest).</summary>
        public DocumentContentHost DocumentContentHost
        {
            get { return Children.OfType<DocumentContentHost>().FirstOrDefault(); }
        }

        internal ContentPane ActiveDocument { get; private set; }

        /// <summary>The XamDockManager that holds the element, or null.</summary>
        public static XamDockManager GetDockManager(DependencyObject element)
        {
            DependencyObject current = element;
            while (current != null && !(current is XamDockManager))
                current = LogicalTreeHelper.GetParent(current);
            return current as XamDockManager;
        }

        /// <summary>Opens content as a new document pane in the first tab group of the DocumentContentHost.</summary>
        public ContentPane AddDocument(object header, object content)
        {
            DocumentContentHost host = DocumentContentHost;
            if (host == null)
            {
                host = new DocumentContentHost();
                Children.Add(host);
            }

            TabGroupPane group = Descendants(host).OfType<TabGroupPane>().FirstOrDefault();
            if (group == null)
            {
                SplitPane split = new SplitPane();
                group = new TabGroupPane();
                split.Children.Add(group);
                host.Children.Add(split);
            }

            ContentPane pane = new ContentPane { Header = header, Content = content };
            group.Items.Add(pane);
            return pane;
        }

        /// <summary>Every ContentPane of the manager, in the order asked for.</summary>
        public IEnumerable<ContentPane> GetPanes(PaneNavigationOrder order)
        {
            List<ContentPane> panes = Descendants(this).OfType<ContentPane>().ToList();
            if (order == PaneNavigationOrder.ActivationOrder)
            {
                List<ContentPane> ordered = _activationOrder.Where(panes.Contains).ToList();
                ordered.AddRange(panes.Where(p => !ordered.Contains(p)));
                return ordered;
            }
            return panes;
        }

        /// <summary>Writes, for each named pane kept in the layout, whether it is shown.</summary>
        public string SaveLayout()
        {
            // This stub writes only each named pane's visibility, whereas the library's SaveLayout
            // also records where panes are docked, floating or grouped. LoadLayout here therefore
            // only shows or hides panes.
            XElement root = new XElement("xamDockManager",
                new XElement("contentPanes",
                    GetPanes(PaneNavigationOrder.VisibleOrder)
                        .Where(p => p.SaveInLayout && !string.IsNullOrEmpty(p.Name))
                        .Select(p => new XElement("contentPane",
                            new XAttribute("name", p.Name),
                            new XAttribute("visibility", p.Visibility.ToString())))));

            using (StringWriter writer = new Utf8StringWriter())
            {
                new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(writer);
                return writer.ToString();
            }
        }

        /// <summary>Shows or hides the named panes as a layout saved by SaveLayout says; other panes stay as they are.</summary>
        public void LoadLayout(string layout)
        {
            if (string.IsNullOrEmpty(layout))
                return;

            XElement root = XElement.Parse(layout);
            Dictionary<string, ContentPane> byName = GetPanes(PaneNavigationOrder.VisibleOrder)
                .Where(p => !string.IsNullOrEmpty(p.Name))
                .GroupBy(p => p.Name)
                .ToDictionary(g => g.Key, g => g.First());

            foreach (XElement element in root.Descendants("contentPane"))
            {
                ContentPane pane;
                Visibility visibility;
                string name = (string)element.Attribute("name");
                if (name != null && byName.TryGetValue(name, out pane)
                    && System.Enum.TryParse((string)element.Attribute("visibility"), out visibility))
                {
                    pane.Visibility = visibility;
                }
            }
        }

        internal void OnPaneActivated(ContentPane pane)
        {
            _activationOrder.Remove(pane);
            _activationOrder.Insert(0, pane);
            if (IsInDocumentHost(pane))
                ActiveDocument = pane;
        }

        internal void OnPaneRemoved(ContentPane pane)
        {
            _activationOrder.Remove(pane);
            if (ActiveDocument == pane)
                ActiveDocument = _activationOrder.FirstOrDefault(IsInDocumentHost);
        }

        private bool IsInDocumentHost(ContentPane pane)
        {
            DependencyObject current = pane;
            while (current != null && current != this)
            {
                if (current is DocumentContentHost)
                    return true;
                current = LogicalTreeHelper.GetParent(current);
            }
            return false;
        }

        private void OnPanesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (SplitPane pane in e.OldItems)
                    Children.Remove(pane);

            if (e.NewItems != null)
                foreach (SplitPane pane in e.NewItems)
                    Children.Insert(_panes.IndexOf(pane), pane);
        }

        private static void OnInitialLocationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            switch ((InitialPaneLocation)e.NewValue)
            {
                case InitialPaneLocation.DockedTop: SetDock((UIElement)d, Dock.Top); break;
                case InitialPaneLocation.DockedRight: SetDock((UIElement)d, Dock.Right); break;
                case InitialPaneLocation.DockedBottom: SetDock((UIElement)d, Dock.Bottom); break;
                default: SetDock((UIElement)d, Dock.Left); break;
            }
        }

        private static IEnumerable<DependencyObject> Descendants(DependencyObject parent)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                DependencyObject element = child as DependencyObject;
                if (element == null)
                    continue;
                yield return element;
                // A pane's own content is not searched: panes hold views, not other panes.
                if (element is ContentPane)
                    continue;
                foreach (DependencyObject descendant in Descendants(element))
                    yield return descendant;
            }
        }

        private sealed class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }
    }
}
