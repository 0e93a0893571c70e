/*
 * Produces drag data for a domain list view. A single item view model yields its
 * OxygenAdminDomain. Any other data context yields a list of the domains of the view models in its
 * Items collection, read by reflection. The CanDragDataObject overloads defer to the base.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf.dragdrop;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace com.dranelio.oxygen.tools.dragdrop
{
    public class DomainListViewDragSourceAdvisor : DefaultDragSourceAdvisor
    {
        /// <summary>
        /// Static and set from the type of the first non-item data context seen. It is then reused
        /// for every later one by all instances, so all such contexts must expose the same Items
        /// property.
        /// </summary>
        static PropertyInfo ItemsProperty;

        #region Overriden methods

        public override object GetDragDataFromDataContext(object dataContextSource)
        {
            DomainListViewItemViewModel div = dataContextSource as DomainListViewItemViewModel;

            if (div != null)
            { 
                return div.Domain;
            }
            else
            {
                if (ItemsProperty == null)
                    ItemsProperty = dataContextSource.GetType().GetProperty("Items");

                // Items must be a ReadOnlyObservableCollection<object> whose entries are all
                // DomainListViewItemViewModel, otherwise the casts throw. For example, a group of
                // three items yields a list of three domains.
                ReadOnlyObservableCollection<object> dlvivms = (ReadOnlyObservableCollection<object>)ItemsProperty.GetValue(dataContextSource, null);

                if (dlvivms != null)
                    return dlvivms.Select(dlvivm => ((DomainListViewItemViewModel)dlvivm).Domain).ToList();
            }

            // Reached only when Items is null.
            return null;
        }

        public override bool CanDragDataObject(FrameworkElement source, object obj)
        {
            return base.CanDragDataObject(source, obj);
        }

        public override bool CanDragDataObject(FrameworkElement source, object originalSource, object obj)
        {
            return base.CanDragDataObject(source, originalSource, obj);
        }

        #endregion Overriden methods
    }
}
