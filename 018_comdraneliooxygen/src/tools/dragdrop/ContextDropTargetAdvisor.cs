/*
 * Accepts context elements dropped onto a list of context elements. IsValidDataObject accepts only
 * IContextReference objects whose Type the owning ContextViewModel allows and which the list does
 * not already contain. On drop, the list and the element's Type are handed to
 * ContextViewModel.ContextRemoveEntity. The base then adds the element at index 0.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf;
using com.dranelio.toolkit.wpf.dragdrop;
using com.dranelio.toolkit.wpf.helper;
using com.dranelio.url.v6;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.oxygen.tools.dragdrop
{
    public class ContextDropTargetAdvisor : DefaultDropTargetAdvisor
    {
        #region Overriden methods

        /// <summary>
        /// Returns the object unchanged when it is an IOxygenAdminContextElement, otherwise null.
        /// </summary>
        public override object GetValidDataObject(object obj)
        {
            IOxygenAdminContextElement iocreflector = obj as IOxygenAdminContextElement;

            if (iocreflector != null)
                return iocreflector;

            return null;
        }

        public override bool MustCheckChildrenFirst
        {
            get
            {
                return false;
            }
        }

        public override bool IsValidDataObject(object obj)
        {
            IContextReference cr = obj as IContextReference;
            // Si le type correspond à un context eqx 
            bool result = cr != null;

            if (result)
            {
                // With no UserControl ancestor the CanAddType check is skipped and only the
                // duplicate check applies.
                UserControl ucRoot = TreeHelper.FindParentOfTypeInVisualTree<UserControl>(TargetUI);

                if (ucRoot != null)
                    result = (ucRoot.DataContext as ContextViewModel).CanAddType(cr.Type);

                if (result)
                    result = !(TargetUI.ItemsSource as IList<IOxygenAdminContextElement>).Contains(cr);
            }

            // la liste contient-elle des elements de même type
            return result;
        }

        public override void OnDropItem(FrameworkElement source, ItemsControl target, object obj, int index, DragEventArgs e)
        {
            IOxygenAdminContextElement itemToReplace = (IOxygenAdminContextElement)obj;

            ContextViewModel.ContextRemoveEntity(TargetUI.ItemsSource as IList<IOxygenAdminContextElement>, itemToReplace.Type);

            // The index is forced to 0, whatever position the pointer gave.
            base.OnDropItem(source, target, obj, 0, e);
        }

        #endregion Overriden methods
    }
}
