/*
 * Presents a domain's property definitions as rows that cannot be removed, and marks the view
 * model dirty once the row collection changes after construction. The constructor fills
 * PropertiesCollection before attaching OnCollectionChanged, so the initial rows never count as a
 * change.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using com.dranelio.oxygen.admin;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using com.dranelio.oxygen.tools.helper;
using System.Windows.Threading;
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;
using com.dranelio.wcf.oxygen.admin.clients;
using com.dranelio.toolkit.wpf.exception;
using System.ServiceModel;
using com.dranelio.oxygen.message;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class PropertiesDefinitionInDomainViewModel : BaseOxygenViewModel
    {
        public ObservableCollection<PropertyDefinitionItemViewModel> PropertiesCollection { get; private set; }

        /// <summary>
        /// While true, collection changes leave IsDirty untouched; the constructor sets it only
        /// around the initial fill.
        /// </summary>
        internal bool _Init;

        public PropertiesDefinitionInDomainViewModel(ObservableCollection<OxygenAdminPropertyDefinition> propdefs)
        {
            _Init = true;

            PropertiesCollection = new ObservableCollection<PropertyDefinitionItemViewModel>();
            // A null list yields an empty collection.
            if (propdefs != null)
            {
                foreach (OxygenAdminPropertyDefinition pd in propdefs)
                {
                    PropertiesCollection.Add(new PropertyDefinitionItemViewModel(pd, false));
                }
            }

            PropertiesCollection.CollectionChanged += OnCollectionChanged;

            _Init = false;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!_Init)
            {
                IsDirty = true;
            }
        }
    }
}
