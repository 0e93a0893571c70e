/*
 * Lets only BaseDomainTreeNodeEntity nodes of a context tree view be dragged, offering Move as the
 * only effect.
 */
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf.dragdrop;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.oxygen.tools.dragdrop
{
    public class ContextTreeviewDragSourceAdvisor : DefaultDragSourceAdvisor
    {
        #region Overriden methods

        /// <summary>
        /// Both branches return the data context unchanged, so the drag data is always the data
        /// context itself.
        /// </summary>
        public override object GetDragDataFromDataContext(object dataContextSource)
        {
            BaseDomainTreeNodeEntity bdtne = dataContextSource as BaseDomainTreeNodeEntity;

            if (bdtne != null)
                return bdtne;

            return dataContextSource;
        }

        public override DragDropEffects SupportedEffects
        {
            get
            {
                return DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Both CanDragDataObject overloads apply the same type test, so other node kinds and null
        /// cannot start a drag.
        /// </summary>
        public override bool CanDragDataObject(System.Windows.FrameworkElement source, object obj)
        {
            return obj is BaseDomainTreeNodeEntity;
        }

        public override bool CanDragDataObject(FrameworkElement source, object originalSource, object obj)
        {
            return obj is BaseDomainTreeNodeEntity;
        }

        #endregion Overriden methods
    }
}
