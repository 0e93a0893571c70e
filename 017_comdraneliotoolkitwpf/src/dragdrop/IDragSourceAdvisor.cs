/*
 * Contract for a drag source: it is bound to a UI element and declares its supported drag effects
 * and whether children are checked first. It also decides which objects may be dragged and what
 * drag data a data context yields.
 */
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.toolkit.wpf.dragdrop
{
    public interface IDragSourceAdvisor
    {

        FrameworkElement SourceUI { get; set; }

        bool MustCheckChildrenFirst { get; }


        DragDropEffects SupportedEffects { get; }

        bool CanDragDataObject(FrameworkElement source, object obj);

        bool CanDragDataObject(FrameworkElement source, object originalSource, object obj);



        object GetDragDataFromDataContext(object dataContextSource);

    }
}
