/*
 * Tree drop variant for targets whose DataContext is a parent node. Here the entity's context must
 * equal the parent's context exactly; the prefix matching of the base class does not apply. The
 * dropped node is added to the parent's Children and then selected through AfterDrop.
 */
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf.dragdrop;
using com.dranelio.toolkit.wpf.helper;
using com.dranelio.url.v6;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.oxygen.tools.dragdrop
{
    public class ContextTreeviewGridDropTargetAdvisor : ContextTreeviewDropTargetAdvisor
    {
        #region Overriden methods

        public override bool IsValidDataObject(object obj)
        {
            BaseDomainTreeNodeEntity existing = (BaseDomainTreeNodeEntity)obj;
            // TargetUI's DataContext is cast directly, so it must be a
            // BaseDomainTreeNodeWithChildren or this throws.
            BaseDomainTreeNodeWithChildren target = (BaseDomainTreeNodeWithChildren)((IDropTargetAdvisor)this).TargetUI.DataContext;

            return areSame(target.Context, existing.Entity.Context);
        }

        public override void OnDropItem(FrameworkElement source, FrameworkElement target, object obj, DragEventArgs e)
        {
            // Add to tree
            BaseDomainTreeNodeEntity entity = (BaseDomainTreeNodeEntity)obj;

            ((BaseDomainTreeNodeWithChildren)target.DataContext).Children.Add(entity);

            AfterDrop(target, entity);
        }

        #endregion
    }
}
