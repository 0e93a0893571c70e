using System.Windows;

namespace com.dranelio.toolkit.wpf.dragdrop
{
    /// <summary>
    /// Drag source that lets any item be copied: the item under the mouse (its data context) is
    /// dragged as it is. Subclasses map the item to other drag data and restrict what can be dragged.
    /// </summary>
    public class DefaultDragSourceAdvisor : IDragSourceAdvisor
    {
        public virtual FrameworkElement SourceUI { get; set; }

        public virtual bool MustCheckChildrenFirst
        {
            get { return false; }
        }

        public virtual DragDropEffects SupportedEffects
        {
            get { return DragDropEffects.Copy; }
        }

        public virtual bool CanDragDataObject(FrameworkElement source, object obj)
        {
            return obj != null;
        }

        public virtual bool CanDragDataObject(FrameworkElement source, object originalSource, object obj)
        {
            return CanDragDataObject(source, obj);
        }

        public virtual object GetDragDataFromDataContext(object dataContextSource)
        {
            return dataContextSource;
        }
    }
}
