/*
 * Accepts domains dropped onto a list of DomainItemViewModel, either singly or as a list of
 * OxygenAdminDomain. Type checks accept what the base allows, lists whose element type is allowed,
 * and OxygenAdminDomain itself. A domain whose Id is already in the list is rejected. A bare
 * domain is wrapped in a removable, non-legacy DomainItemViewModel before being added.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf.dragdrop;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.oxygen.tools.dragdrop
{
    public class DomainDropTargetAdvisor : DefaultDropTargetAdvisor
    {
        #region Overriden methods
        public override bool IsDropDataTypeAllowed(Type collectionType, Type draggedType)
        {
            bool result = base.IsDropDataTypeAllowed(collectionType, draggedType);

            if (!result)
            {
                // A dragged IList<T> is accepted when T is, checked by recursion. For example,
                // List<OxygenAdminDomain> resolves T to OxygenAdminDomain, which the exact-type
                // test below then accepts.
                Type ilist = draggedType.GetInterface("IList`1");

                if (ilist != null)
                {
                    Type[] listGenerics = ilist.GetGenericArguments();

                    result = IsDropDataTypeAllowed(collectionType, listGenerics[0]);
                }
            }

            if (!result)
            {
                // Exact equality, so subclasses of OxygenAdminDomain do not pass this test.
                result = draggedType == typeof(OxygenAdminDomain);
            }

            return result;
        }

        /// <summary>
        /// Objects that are neither a domain nor a DomainItemViewModel, lists included, count as
        /// valid here. Lists are checked item by item in OnDropItem.
        /// </summary>
        public override bool IsValidDataObject(object obj)
        {
            bool result = true;

            OxygenAdminDomain domain = obj as OxygenAdminDomain;

            if (domain == null)
            {
                DomainItemViewModel divm = obj as DomainItemViewModel;

                if (divm != null)
                    domain = divm.Domain;
            }

            if (domain != null)
            {
                result = ((IList<DomainItemViewModel>)TargetUI.ItemsSource).All(d => d.Id != domain.Id);
            }

            return result;
        }

        public override object GetValidDataObject(object obj)
        {
            // Allow wrapping only for non domainitemviewmodel
            if (!(obj is DomainItemViewModel))
            {
                OxygenAdminDomain dom = obj as OxygenAdminDomain;
                if (dom != null)
                    return new DomainItemViewModel(dom, isLegacy: false, canRemove: true);
            }

            return obj;
        }
        /// <summary>
        /// A DomainItemViewModel goes straight to the base, and a list of domains is filtered and
        /// wrapped item by item. Any other object adds nothing.
        /// </summary>
        public override void OnDropItem(FrameworkElement source, ItemsControl target, object obj, int index, DragEventArgs e)
        {
            if (obj is DomainItemViewModel)
            {
                base.OnDropItem(source, target, obj, index, e);
                return;
            }

            IList<OxygenAdminDomain> objAsListDom = obj as IList<OxygenAdminDomain>;

            if (objAsListDom != null)
            {
                // Add in reverse order to retain the order
                for (int i = objAsListDom.Count - 1; i >= 0; i--)
                {
                    // Each item is checked by Id before wrapping, so domains already in the list
                    // are skipped. Every item is passed with the same index; for example, A, B and
                    // C go in as C, B, A at that index.
                    if (IsValidDataObject(objAsListDom[i]))
                        base.OnDropItem(source, target, GetValidDataObject(objAsListDom[i]), index, e);
                }
            }
        }

        #endregion Overriden methods
    }
}
