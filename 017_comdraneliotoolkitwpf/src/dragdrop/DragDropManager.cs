using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace com.dranelio.toolkit.wpf.dragdrop
{
    /// <summary>
    /// Joins the advisors to WPF drag and drop. An element gets a DragSourceAdvisor and/or a
    /// DropTargetAdvisor through these attached properties; the manager starts DragDrop.DoDragDrop
    /// when an item of a source is dragged, asks the target advisors under the mouse whether and how
    /// the item may be dropped, and hands the drop to the advisor that accepted it.
    /// Nested advisors: one with MustCheckChildrenFirst false answers before the elements inside
    /// it; one with MustCheckChildrenFirst true lets them answer first.
    /// </summary>
    public static class DragDropManager
    {
        /// <summary>Data format under which the drag information travels in the data object.</summary>
        public static readonly string DataFormat = typeof(DragDropManager).FullName;

        public static readonly DependencyProperty DragSourceAdvisorProperty =
            DependencyProperty.RegisterAttached("DragSourceAdvisor", typeof(IDragSourceAdvisor), typeof(DragDropManager),
                new FrameworkPropertyMetadata(null, OnDragSourceAdvisorChanged));

        public static readonly DependencyProperty DropTargetAdvisorProperty =
            DependencyProperty.RegisterAttached("DropTargetAdvisor", typeof(IDropTargetAdvisor), typeof(DragDropManager),
                new FrameworkPropertyMetadata(null, OnDropTargetAdvisorChanged));

        private static DragCandidate _candidate;
        private static bool _isDragging;

        public static IDragSourceAdvisor GetDragSourceAdvisor(DependencyObject element)
        {
            return (IDragSourceAdvisor)element.GetValue(DragSourceAdvisorProperty);
        }

        public static void SetDragSourceAdvisor(DependencyObject element, IDragSourceAdvisor value)
        {
            element.SetValue(DragSourceAdvisorProperty, value);
        }

        public static IDropTargetAdvisor GetDropTargetAdvisor(DependencyObject element)
        {
            return (IDropTargetAdvisor)element.GetValue(DropTargetAdvisorProperty);
        }

        public static void SetDropTargetAdvisor(DependencyObject element, IDropTargetAdvisor value)
        {
            element.SetValue(DropTargetAdvisorProperty, value);
        }

        /// <summary>
        /// What is being dragged: the drag data, the item it was taken from, and the list holding
        /// that item in the source.
        /// </summary>
        public class DragInfo
        {
            private bool _taken;

            public object Data { get; internal set; }
            public object OriginalDataContext { get; internal set; }
            public FrameworkElement SourceUI { get; internal set; }
            public IList SourceList { get; internal set; }

            /// <summary>
            /// Removes the original item from its source list, once; the index it had, or -1.
            /// </summary>
            public int TakeFromSource()
            {
                if (_taken || SourceList == null)
                    return -1;
                _taken = true;

                int index = SourceList.IndexOf(OriginalDataContext);
                if (index >= 0)
                    SourceList.RemoveAt(index);
                return index;
            }
        }

        public static DragInfo GetDragInfo(IDataObject data)
        {
            if (data == null || !data.GetDataPresent(DataFormat))
                return null;
            return data.GetData(DataFormat) as DragInfo;
        }

        /// <summary>
        /// The list behind an items control: its ItemsSource (or the source collection of a
        /// collection view), else its own Items.
        /// </summary>
        public static IList GetItemsList(ItemsControl itemsControl)
        {
            if (itemsControl == null)
                return null;

            IEnumerable source = itemsControl.ItemsSource;
            if (source == null)
                return itemsControl.Items;

            CollectionView view = source as CollectionView;
            if (view != null)
                return view.SourceCollection as IList;

            return source as IList;
        }

        #region Drag source

        private class DragCandidate
        {
            public FrameworkElement Source;
            public IDragSourceAdvisor Advisor;
            public object OriginalSource;
            public Point Start;
            public int Timestamp;
        }

        private static void OnDragSourceAdvisorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;
            if (element == null)
                return;

            IDragSourceAdvisor oldAdvisor = e.OldValue as IDragSourceAdvisor;
            IDragSourceAdvisor newAdvisor = e.NewValue as IDragSourceAdvisor;

            if (oldAdvisor != null)
            {
                element.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(Source_PreviewMouseLeftButtonDown));
                element.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(Source_MouseLeftButtonDown));
                element.PreviewMouseMove -= Source_PreviewMouseMove;
                element.PreviewMouseLeftButtonUp -= Source_PreviewMouseLeftButtonUp;
            }

            if (newAdvisor != null)
            {
                newAdvisor.SourceUI = element;
                element.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(Source_PreviewMouseLeftButtonDown), true);
                element.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(Source_MouseLeftButtonDown), true);
                element.PreviewMouseMove += Source_PreviewMouseMove;
                element.PreviewMouseLeftButtonUp += Source_PreviewMouseLeftButtonUp;
            }
        }

        // Tunnelling: outer sources that do not let their children go first.
        private static void Source_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OfferCandidate((FrameworkElement)sender, e, false);
        }

        // Bubbling (handled events too): inner sources first, for those that check children first.
        private static void Source_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OfferCandidate((FrameworkElement)sender, e, true);
        }

        private static void OfferCandidate(FrameworkElement element, MouseButtonEventArgs e, bool childrenFirstPass)
        {
            IDragSourceAdvisor advisor = GetDragSourceAdvisor(element);
            if (advisor == null || advisor.MustCheckChildrenFirst != childrenFirstPass)
                return;

            // One candidate per click: the first element that takes it keeps it.
            if (_candidate != null && _candidate.Timestamp == e.Timestamp)
                return;

            _candidate = new DragCandidate
            {
                Source = element,
                Advisor = advisor,
                OriginalSource = e.OriginalSource,
                Start = e.GetPosition(element),
                Timestamp = e.Timestamp
            };
        }

        private static void Source_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _candidate = null;
        }

        private static void Source_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            DragCandidate candidate = _candidate;
            if (_isDragging || candidate == null || candidate.Source != sender || e.LeftButton != MouseButtonState.Pressed)
                return;

            Vector moved = e.GetPosition(candidate.Source) - candidate.Start;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;

            _candidate = null;
            StartDrag(candidate);
        }

        private static void StartDrag(DragCandidate candidate)
        {
            // One advisor may serve several elements (set through a style): it answers for this one.
            candidate.Advisor.SourceUI = candidate.Source;

            DependencyObject original = candidate.OriginalSource as DependencyObject;
            object dataContext = GetDataContext(original);

            // A click beside the items of a list is no item to drag.
            ItemsControl sourceItems = candidate.Source as ItemsControl;
            if (dataContext == null || (sourceItems != null && dataContext == candidate.Source.DataContext))
                return;

            object data = candidate.Advisor.GetDragDataFromDataContext(dataContext);
            if (data == null || !candidate.Advisor.CanDragDataObject(candidate.Source, candidate.OriginalSource, data))
                return;

            DragInfo info = new DragInfo
            {
                Data = data,
                OriginalDataContext = dataContext,
                SourceUI = candidate.Source,
                SourceList = GetOwnerList(original, dataContext)
            };

            DataObject dataObject = new DataObject();
            dataObject.SetData(DataFormat, info);

            _isDragging = true;
            try
            {
                DragDropEffects result = DragDrop.DoDragDrop(candidate.Source, dataObject, candidate.Advisor.SupportedEffects);

                // A move that the target did not complete itself: the item leaves its source list.
                if ((result & DragDropEffects.Move) == DragDropEffects.Move)
                    info.TakeFromSource();
            }
            finally
            {
                _isDragging = false;
            }
        }

        private static object GetDataContext(DependencyObject element)
        {
            FrameworkElement fe = element as FrameworkElement;
            if (fe != null)
                return fe.DataContext;
            FrameworkContentElement fce = element as FrameworkContentElement;
            if (fce != null)
                return fce.DataContext;
            return null;
        }

        /// <summary>
        /// The list of the items control that holds the dragged item's container.
        /// </summary>
        private static IList GetOwnerList(DependencyObject original, object item)
        {
            DependencyObject current = original;
            while (current != null)
            {
                ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(current);
                if (owner != null && owner.ItemContainerGenerator.ItemFromContainer(current) == item)
                {
                    IList list = GetItemsList(owner);
                    return list != null && list.Contains(item) ? list : null;
                }
                current = current is Visual ? VisualTreeHelper.GetParent(current) : LogicalTreeHelper.GetParent(current);
            }
            return null;
        }

        #endregion

        #region Drop target

        private static void OnDropTargetAdvisorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;
            if (element == null)
                return;

            IDropTargetAdvisor oldAdvisor = e.OldValue as IDropTargetAdvisor;
            IDropTargetAdvisor newAdvisor = e.NewValue as IDropTargetAdvisor;

            if (oldAdvisor != null)
            {
                element.PreviewDragEnter -= Target_PreviewDragOver;
                element.PreviewDragOver -= Target_PreviewDragOver;
                element.PreviewDrop -= Target_PreviewDrop;
                element.DragEnter -= Target_DragOver;
                element.DragOver -= Target_DragOver;
                element.Drop -= Target_Drop;
            }

            if (newAdvisor != null)
            {
                newAdvisor.TargetUI = element;
                element.AllowDrop = true;
                element.PreviewDragEnter += Target_PreviewDragOver;
                element.PreviewDragOver += Target_PreviewDragOver;
                element.PreviewDrop += Target_PreviewDrop;
                element.DragEnter += Target_DragOver;
                element.DragOver += Target_DragOver;
                element.Drop += Target_Drop;
            }
        }

        private static void Target_PreviewDragOver(object sender, DragEventArgs e)
        {
            DragOver((FrameworkElement)sender, e, false);
        }

        private static void Target_DragOver(object sender, DragEventArgs e)
        {
            DragOver((FrameworkElement)sender, e, true);
        }

        private static void Target_PreviewDrop(object sender, DragEventArgs e)
        {
            Drop((FrameworkElement)sender, e, false);
        }

        private static void Target_Drop(object sender, DragEventArgs e)
        {
            Drop((FrameworkElement)sender, e, true);
        }

        private static void DragOver(FrameworkElement element, DragEventArgs e, bool childrenFirstPass)
        {
            IDropTargetAdvisor advisor = GetDropTargetAdvisor(element);
            DragInfo info = GetDragInfo(e.Data);
            if (e.Handled || advisor == null || info == null || advisor.MustCheckChildrenFirst != childrenFirstPass)
                return;

            DragDropEffects effects = Accept(element, advisor, info, e);
            e.Effects = effects;
            // Refused: an enclosing target may still take it.
            if (effects != DragDropEffects.None)
                e.Handled = true;
        }

        private static void Drop(FrameworkElement element, DragEventArgs e, bool childrenFirstPass)
        {
            IDropTargetAdvisor advisor = GetDropTargetAdvisor(element);
            DragInfo info = GetDragInfo(e.Data);
            if (e.Handled || advisor == null || info == null || advisor.MustCheckChildrenFirst != childrenFirstPass)
                return;

            DragDropEffects effects = Accept(element, advisor, info, e);
            object obj = effects != DragDropEffects.None ? advisor.GetValidDataObject(info.Data) : null;
            if (obj == null)
            {
                e.Effects = DragDropEffects.None;
                return;
            }

            e.Effects = effects;
            e.Handled = true;

            ItemsControl itemsControl = element as ItemsControl;
            if (itemsControl != null)
                advisor.OnDropItem(info.SourceUI, itemsControl, obj, GetInsertIndex(itemsControl, e), e);
            else
                advisor.OnDropItem(info.SourceUI, element, obj, e);
        }

        /// <summary>
        /// The effect the drop would have on this target, None when the advisor refuses the data.
        /// </summary>
        private static DragDropEffects Accept(FrameworkElement element, IDropTargetAdvisor advisor, DragInfo info, DragEventArgs e)
        {
            // One advisor may serve several elements (set through a style): it answers for this one.
            advisor.TargetUI = element;

            Type draggedType = info.Data.GetType();
            ItemsControl itemsControl = element as ItemsControl;
            Type collectionType = itemsControl != null ? GetItemType(GetItemsList(itemsControl)) : null;

            bool allowed = itemsControl != null
                ? advisor.IsDropDataTypeAllowed(collectionType, draggedType)
                : advisor.IsDropDataTypeAllowed(draggedType);

            if (!allowed || !advisor.IsValidDataObject(info.Data, info.OriginalDataContext))
                return DragDropEffects.None;

            if (advisor.MustOverrideDragDropEffects)
                return advisor.OverridenDragDropEffects ?? DragDropEffects.None;

            return ChooseEffect(e.AllowedEffects, e.KeyStates, collectionType, info.OriginalDataContext);
        }

        /// <summary>
        /// Ctrl copies, Shift moves; without a key, an item dropped in a list of its own kind moves
        /// and any other is copied. Falls back on whichever the source allows.
        /// </summary>
        private static DragDropEffects ChooseEffect(DragDropEffects allowed, DragDropKeyStates keys, Type collectionType, object original)
        {
            bool canCopy = (allowed & DragDropEffects.Copy) == DragDropEffects.Copy;
            bool canMove = (allowed & DragDropEffects.Move) == DragDropEffects.Move;

            bool preferMove;
            if ((keys & DragDropKeyStates.ControlKey) == DragDropKeyStates.ControlKey)
                preferMove = false;
            else if ((keys & DragDropKeyStates.ShiftKey) == DragDropKeyStates.ShiftKey)
                preferMove = true;
            else
                preferMove = collectionType != null && original != null && collectionType.IsInstanceOfType(original);

            if (preferMove && canMove)
                return DragDropEffects.Move;
            if (canCopy)
                return DragDropEffects.Copy;
            if (canMove)
                return DragDropEffects.Move;
            return allowed & DragDropEffects.Link;
        }

        /// <summary>
        /// Type of the items of a list: the argument of its IList&lt;T&gt;, else null.
        /// </summary>
        private static Type GetItemType(IList list)
        {
            if (list == null)
                return null;

            foreach (Type type in list.GetType().GetInterfaces())
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>))
                    return type.GetGenericArguments()[0];
            }
            return null;
        }

        /// <summary>
        /// Index of the item under the mouse, or the one after it when the mouse is on its lower
        /// (or, in a horizontal list, right) half; the end of the list when over no item.
        /// </summary>
        private static int GetInsertIndex(ItemsControl itemsControl, DragEventArgs e)
        {
            DependencyObject original = e.OriginalSource as DependencyObject;
            DependencyObject container = original != null ? ItemsControl.ContainerFromElement(itemsControl, original) : null;
            FrameworkElement item = container as FrameworkElement;
            if (item == null)
                return itemsControl.Items.Count;

            int index = itemsControl.ItemContainerGenerator.IndexFromContainer(item);
            if (index < 0)
                return itemsControl.Items.Count;

            Point position = e.GetPosition(item);
            DependencyObject panel = VisualTreeHelper.GetParent(item);
            bool horizontal = (panel is StackPanel && ((StackPanel)panel).Orientation == Orientation.Horizontal)
                || (panel is VirtualizingStackPanel && ((VirtualizingStackPanel)panel).Orientation == Orientation.Horizontal)
                || (panel is WrapPanel && ((WrapPanel)panel).Orientation == Orientation.Horizontal);
            bool after = horizontal ? position.X > item.ActualWidth / 2 : position.Y > item.ActualHeight / 2;

            return after ? index + 1 : index;
        }

        #endregion
    }
}
