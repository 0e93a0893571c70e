/*
 * Drags the entity behind a context tree node rather than the node itself. A
 * BaseDomainTreeNodeEntity data context is unwrapped to its Entity. Both CanDragDataObject
 * overloads allow a drag only for a BaseOxygenContextualEntity.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf.dragdrop;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.oxygen.tools.dragdrop
{
    public class ContextTreeviewEntityDragSourceAdvisor : DefaultDragSourceAdvisor
    {
        #region Overriden methods

        public override object GetDragDataFromDataContext(object dataContextSource)
        {
            BaseDomainTreeNodeEntity bdtne = dataContextSource as BaseDomainTreeNodeEntity;

            if (bdtne != null)
                return bdtne.Entity;

            // Other data contexts pass through unchanged.
            return dataContextSource;
        }
        
        public override bool CanDragDataObject(System.Windows.FrameworkElement source, object obj)
        {
            return obj is BaseOxygenContextualEntity;
        }

        public override bool CanDragDataObject(FrameworkElement source, object originalSource, object obj)
        {
            return obj is BaseOxygenContextualEntity;
        }

        #endregion Overriden methods
    }
}
