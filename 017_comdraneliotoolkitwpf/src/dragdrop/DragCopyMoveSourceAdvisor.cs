using System.Windows;

namespace com.dranelio.toolkit.wpf.dragdrop
{
    /// <summary>
    /// Drag source whose items can be copied or moved; the drop picks one (see DragDropManager).
    /// </summary>
    public class DragCopyMoveSourceAdvisor : DefaultDragSourceAdvisor
    {
        public override DragDropEffects SupportedEffects
        {
            get { return DragDropEffects.Copy | DragDropEffects.Move; }
        }
    }
}
