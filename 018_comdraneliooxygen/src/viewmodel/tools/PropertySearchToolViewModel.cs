/*
 * Holds the state of the property search tool and turns it into a FindPropertyParameters query
 * when CreateParameters is called. The constructor starts the service requests for property
 * definition types and property definitions and calls the inherited fills for shared zone
 * properties and domains. Each callback shown ends its asynchronous call and queues the collection
 * updates on the dispatcher at ApplicationIdle priority. On failure it instead queues a thrown
 * BusinessException or GuiException, and it always closes the client. Selecting a domain narrows
 * PropertyDefinitionCollection using the cached _allPropDefs, and setting an ExternalZone rebuilds
 * ZoneProperties. The domain, zone and text search flags switch one another off.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using com.dranelio.asynchronous.wcf;
using com.dranelio.enums;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.toolkit.wpf.exception;
using GalaSoft.MvvmLight.Command;
using com.dranelio.wcf.oxygen.admin.clients;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.url.v6;
using com.dranelio.oxygen.viewmodel.tools;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class PropertySearchToolViewModel : BaseSearchToolViewModel<OxygenPropertyServiceClient>
    {
        /// <summary>
        /// Copy of the full definition list, including the blank entry inserted at index 0. It is
        /// filled once when the definitions load. SelectedDomain refills
        /// PropertyDefinitionCollection from it for the all-domains entry and prefers its instances
        /// when re-adding definitions.
        /// </summary>
        private List<OxygenAdminPropertyDefinition> _allPropDefs = new List<OxygenAdminPropertyDefinition>();
        string _selectedPropertyDefinitionType;
        OxygenAdminPropertyDefinition _selectedPropertyDefinition;
        /// <summary>
        /// Its ContextCollection is read by CreateParameters to build the Context sent with each
        /// search.
        /// </summary>
        ContextViewModel _contextVM = new ContextViewModel();

        public ObservableCollection<OxygenAdminDomain> DomainCollection { get; private set; }

        public ObservableCollection<string> PropertyDefinitionTypeCollection { get; set; }

        public const string SelectedDomainPropertyName = "SelectedDomain";

        /// <summary>
        /// Default selection, built with the same constructor as the entry that
        /// OnOxygenDomainListInitialized inserts at the head of DomainCollection.
        /// </summary>
        private OxygenAdminDomain _selectedDomain = new OxygenAdminDomain(OxygenApplication.Current.AppClient.CurrentUserDate);
        /// <summary>
        /// Starts true, so a new tool searches in domain mode; CreateParameters sends this flag as
        /// SearchPagePpty.
        /// </summary>
        private bool _isDomainProperty = true;

        public string SelectedPropertyDefinitionType
        {
            get { return _selectedPropertyDefinitionType; }
            set
            {
                if (_selectedPropertyDefinitionType == value)
                {
                    return;
                }
                _selectedPropertyDefinitionType = value;
                RaisePropertyChanged("SelectedPropertyDefinitionType");
                // A type and a definition are exclusive: picking a non-null type clears the
                // definition, while clearing the type leaves the definition alone. The definition
                // setter clears back only for a non-null value, so the two setters cannot loop.
                if (_selectedPropertyDefinitionType != null)
                    this.SelectedPropertyDefinition = null;
            }
        }

        public ObservableCollection<OxygenAdminPropertyDefinition> PropertyDefinitionCollection { get; set; }

        public OxygenAdminPropertyDefinition SelectedPropertyDefinition
        {
            get { return _selectedPropertyDefinition; }
            set
            {
                if (_selectedPropertyDefinition == value)
                {
                    return;
                }
                _selectedPropertyDefinition = value;
                RaisePropertyChanged("SelectedPropertyDefinition");
                // Mirror of the rule in SelectedPropertyDefinitionType: choosing a definition
                // clears the type filter.
                if (_selectedPropertyDefinition != null)
                    this.SelectedPropertyDefinitionType = null;
            }
        }

        public ContextViewModel ContextVM
        {
            get { return _contextVM; }
            set
            {
                if (_contextVM == value)
                {
                    return;
                }

                _contextVM = value;
                RaisePropertyChanged("ContextVM");
            }
        }

        public OxygenAdminDomain SelectedDomain
        {
            get { return _selectedDomain; }
            set
            {
                if (_selectedDomain == value)
                {
                    return;
                }
                _selectedDomain = value;
                RaisePropertyChanged(SelectedDomainPropertyName);
                // value must not be null, since its Id and PropertyDefinitions are read without a
                // check. The refill from the cache undoes filtering left by a previously selected
                // domain; the steps below then trim and top up the list for this value.
                if (value.Id == -1)// All domains
                {
                    PropertyDefinitionCollection.Clear();
                    foreach (OxygenAdminPropertyDefinition oxygenAdminPropertyDefinition in _allPropDefs)
                    {
                        PropertyDefinitionCollection.Add(oxygenAdminPropertyDefinition);
                    }
                }

                List<OxygenAdminPropertyDefinition> listToRemove = new List<OxygenAdminPropertyDefinition>();

                // remove all the already set property in all domains mode
                foreach (var item in PropertyDefinitionCollection)
                {
                    // Keeps only definitions the domain has, plus any with Id -1. Removal goes
                    // through listToRemove because an ObservableCollection cannot be changed while
                    // it is enumerated. Example: the list holds ids 1, 2, 3 and the domain defines
                    // 2 and 5; then 1 and 3 are removed here, and 5 is added below.
                    if (value.PropertyDefinitions.All(p => p.Id != item.Id) && item.Id != -1)
                        listToRemove.Add(item);
                }
                foreach (var item in listToRemove)
                {
                    PropertyDefinitionCollection.Remove(item);
                }


                // add the removed default collection for this domain
                List<OxygenAdminPropertyDefinition> listToAdd = new List<OxygenAdminPropertyDefinition>();
                foreach (var item in value.PropertyDefinitions)
                {
                    if (PropertyDefinitionCollection.All(p => p.Id != item.Id))
                    {
                        // The cached instance with the same Id is used when there is one, so the
                        // list holds the same objects as _allPropDefs; otherwise the domain's own
                        // object is added.
                        listToAdd.Add(_allPropDefs.FirstOrDefault(p => p.Id == item.Id) ?? item);
                    }
                }
                foreach (var item in listToAdd)
                {
                    PropertyDefinitionCollection.Add(item);
                }
            }
        }

        public bool IsSearchForText
        {
            get { return _isSearchForText; }
            set
            {
                if (_isSearchForText == value)
                {
                    return;
                }

                // Turning this flag on turns zone search off; switching text search off leaves
                // zone search alone.
                if (value && IsZoneProperty)
                    IsZoneProperty = false;

                _isSearchForText = value;
                RaisePropertyChanged(IsSearchForTextPropertyName);
                // Both assignments pass false, and the domain and zone setters only act further
                // when given true, so no cascade follows from here.
                if (_isSearchForText)
                {
                    if (IsDomainProperty)
                        IsDomainProperty = false;
                    if (IsZoneProperty)
                        IsZoneProperty = false;
                }
            }
        }

        public const string IsSearchForTextPropertyName = "IsSearchForText";
        private bool _isSearchForText = false;

        public bool IsZoneProperty
        {
            get { return _isZoneProperty; }
            set
            {
                // There is no equality guard, so every assignment raises the change notification,
                // even when the value is the same.
                _isZoneProperty = value;
                RaisePropertyChanged(IsZonePropertyPropertyName);
                // Entering zone mode clears both property-definition selections and the search
                // text, and switches domain and text modes off.
                if (_isZoneProperty)
                {
                    SelectedPropertyDefinition = null;
                    SelectedPropertyDefinitionType = null;
                    if (IsDomainProperty)
                        IsDomainProperty = false;
                    if (IsSearchForText)
                        IsSearchForText = false;
                    SearchText = null;
                }
            }
        }

        public const string IsZonePropertyPropertyName = "IsZoneProperty";
        private bool _isZoneProperty = false;

        public bool IsDomainProperty
        {
            get { return _isDomainProperty; }
            set
            {
                _isDomainProperty = value;
                RaisePropertyChanged(IsDomainPropertyPropertyName);
                // Entering domain mode drops any chosen zone property, which makes that setter
                // reset OnlyForThisZone. It also switches zone and text modes off and clears the
                // search text.
                if (_isDomainProperty)
                {
                    SelectedZoneProperty = null;
                    if (IsZoneProperty)
                        IsZoneProperty = false;
                    if (IsSearchForText)
                        IsSearchForText = false;
                    SearchText = null;
                }
            }
        }

        public const string IsDomainPropertyPropertyName = "IsDomainProperty";


        public ExternalZone ExternalZone
        {
            get { return _externalZone; }
            set
            {
                if (_externalZone != value)
                {
                    _externalZone = value;

                    RaisePropertyChanged("ExternalZone");

                    RaisePropertyChanged("CanChangeZonePropertyScope", true);

                    // The command's CanExecute tests ExternalZone != null, so it is re-evaluated
                    // here. The rebuild also re-resolves the selected zone property against the
                    // new zone's list.
                    ClearPptyZoneCommand.RaiseCanExecuteChanged();
                    ResetZonePropertyCollection();
                }
            }
        }
        ExternalZone _externalZone;

        public ExternalZonePropertyDefinition SelectedZoneProperty
        {
            get { return _selectedZoneProperty; }
            set
            {
                if (_selectedZoneProperty != value)
                {
                    _selectedZoneProperty = value;

                    RaisePropertyChanged("SelectedZoneProperty");
                    // The two derived getters read this field, so their notifications are raised
                    // with it.
                    RaisePropertyChanged("SelectedZonePropertyName");
                    RaisePropertyChanged("SelectedZonePropertyType");
                    // A zone-specific (non-shared) property forces OnlyForThisZone on, and
                    // clearing the selection turns it off. A shared property keeps the current
                    // value, so picking a shared one after a non-shared one leaves it true.
                    if (value != null && !value.IsShared)
                    {
                        OnlyForThisZone = true;
                    }
                    if (value == null)
                    {
                        OnlyForThisZone = false;
                    }
                    RaisePropertyChanged("CanChangeZonePropertyScope", true);
                }
            }
        }
        ExternalZonePropertyDefinition _selectedZoneProperty;

        public string SelectedZonePropertyName
        {
            get
            {
                // Returns an empty string rather than null when nothing is selected;
                // SelectedZonePropertyType does the same.
                if (SelectedZoneProperty == null) return String.Empty;
                return SelectedZoneProperty.Name;
            }
        }

        public string SelectedZonePropertyType
        {
            get
            {
                if (SelectedZoneProperty == null) return String.Empty;
                return SelectedZoneProperty.PropertyType;
            }
        }

        public EditMode EditDomainAndProperty
        {
            get { return _editDomainAndProperty; }
            set
            {
                if (_editDomainAndProperty == value) return;

                _editDomainAndProperty = value;
                RaisePropertyChanged(EditDomainAndPropertyName, true);
            }
        }

        public const string EditDomainAndPropertyName = "EditDomainAndProperty";

        EditMode _editDomainAndProperty;

        /// <summary>
        /// Created in the constructor; executing it sets ExternalZone to null.
        /// </summary>
        public RelayCommand ClearPptyZoneCommand { get; set; }


        /// <summary>
        /// Each collection is created before the call that fills it, because the callbacks add to
        /// it. ClearPptyZoneCommand must exist before ExternalZone is first assigned, since that
        /// setter calls RaiseCanExecuteChanged on it.
        /// </summary>
        public PropertySearchToolViewModel()
        {
            PropertyDefinitionTypeCollection = new ObservableCollection<string>();
            PropertyDefinitionCollection = new ObservableCollection<OxygenAdminPropertyDefinition>();
            InitializePropertyDefinitionTypeList();
            InitializePropertyDefinitionList();
            ZoneProperties = new ObservableCollection<ExternalZonePropertyDefinition>();
            FillExternalSharedZoneProperties();
            DomainCollection = new ObservableCollection<OxygenAdminDomain>();
            FillDomains();
            ClearPptyZoneCommand = new RelayCommand(delegate { ExternalZone = null; }, () => ExternalZone != null);
        }

        /// <summary>
        /// Passes the client as the async state so the callback can end the call and close the
        /// client. A failure while starting the request is queued on the dispatcher and thrown
        /// there as a BusinessException, not thrown out of the constructor.
        /// </summary>
        void InitializePropertyDefinitionTypeList()
        {
            Log.Info("PropertySearchToolViewModel - Begin InitializePropertyDefinitionTypeList");
            try
            {
                var taskId = Guid.NewGuid();
                // Records the task id in the inherited _currentTaskId. The definition list request
                // started next in the constructor overwrites it.
                _currentTaskId = taskId;

                OxygenPropertyDefinitionServiceClient client = OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.GetClient();
                client.BeginGetListPropertyDefinitionType(taskId, OnPropertyDefinitionTypeListInitialized, client);
            }
            catch (Exception ex)
            {
                this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), new ExceptionFault(ex));
            }
        }

        /// <summary>
        /// A service error is thrown on the dispatcher as a BusinessException, and any other
        /// exception as a GuiException. The finally block logs and closes the client even when the
        /// cast failed, in which case client is still null.
        /// </summary>
        void OnPropertyDefinitionTypeListInitialized(IAsyncResult asyncResult)
        {
            OxygenPropertyDefinitionServiceClient client = null;
            try
            {
                client = (OxygenPropertyDefinitionServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<List<string>> result = client.EndGetListPropertyDefinitionType(asyncResult);
                if (result.Error != null)
                {
                    this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                }
                else
                {
                    this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (Action)delegate
                    {
                        foreach (string type in result.Result)
                        {
                            PropertyDefinitionTypeCollection.Add(type);
                        }
                        // Inserted after the loop, so an empty entry heads the list whatever order
                        // the types arrive in.
                        PropertyDefinitionTypeCollection.Insert(0, String.Empty);


                    });
                }
            }
            catch (Exception ex)
            {
                this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<Exception>((Exception error) => { throw new GuiException(error); }), ex);
            }
            finally
            {
                Log.Info("PropertySearchToolViewModel - End OnPropertyDefinitionTypeListInitialized");
                OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.CloseClient(client);
            }
        }

        void InitializePropertyDefinitionList()
        {
            Log.Info("PropertySearchToolViewModel - Begin InitializePropertyDefinitionList");
            try
            {
                var taskId = Guid.NewGuid();
                _currentTaskId = taskId;

                OxygenPropertyDefinitionServiceClient client = OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.GetClient();
                client.BeginGetOxygenListEntity(taskId, OnPropertyDefinitionListInitialized, client);
            }
            catch (Exception ex)
            {
                this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), new ExceptionFault(ex));
            }
        }


        void OnPropertyDefinitionListInitialized(IAsyncResult asyncResult)
        {
            OxygenPropertyDefinitionServiceClient client = null;
            try
            {
                client = (OxygenPropertyDefinitionServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<List<OxygenAdminPropertyDefinition>> result = client.EndGetOxygenListEntity(asyncResult);
                if (result.Error != null)
                {
                    this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                }
                else
                {
                    this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (Action)delegate
                    {
                        foreach (var propdef in result.Result)
                        {
                            PropertyDefinitionCollection.Add(propdef);
                        }

                        // A definition built with null heads the list, ahead of the loaded
                        // definitions.
                        PropertyDefinitionCollection.Insert(0, new OxygenAdminPropertyDefinition(null));

                        // The cache is filled only here, after the head entry is added, so the
                        // all-domains refill also restores that entry. Before this runs the cache
                        // is empty, and that refill keeps only what the selected domain itself
                        // defines.
                        _allPropDefs.AddRange(PropertyDefinitionCollection);
                    });
                }
            }
            catch (Exception ex)
            {
                this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<Exception>((Exception error) => { throw new GuiException(error); }), ex);
            }
            finally
            {
                Log.Info("PropertySearchToolViewModel - End OnPropertyDefinitionListInitialized");
                OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.CloseClient(client);
            }
        }

        protected override com.dranelio.wcf.oxygen.admin.FindOxygenEntitiesParameters CreateParameters()
        {
            // The zone is sent only when one is set and either no zone property is chosen or
            // OnlyForThisZone is on. Example: zone Z with shared property P and OnlyForThisZone
            // false gives Zone null and ZonePropertyId P.Id.
            ExternalZone zone = null;
            if (ExternalZone != null)
            {
                if (SelectedZoneProperty == null || OnlyForThisZone)
                {
                    zone = ExternalZone;
                }
            }

            // -1 marks "no selection" in both id fields. SearchPagePpty carries the domain mode
            // flag.
            return new FindPropertyParameters
            {
                Domain = this.SelectedDomain,
                SearchString = this.SearchText,
                PropertyType = this.SelectedPropertyDefinitionType,
                PropertyDefinitionId = (this.SelectedPropertyDefinition == null ? -1 : this.SelectedPropertyDefinition.Id),
                ZonePropertyId = (this.SelectedZoneProperty == null ? -1 : this.SelectedZoneProperty.Id),
                Zone = zone,
                SearchPagePpty = this.IsDomainProperty,
                SearchZonePpty = this.IsZoneProperty,
                Context = new Context(ContextVM.ContextCollection)
            };
        }


        protected override void OnExternalSharedZonePropertiesInitialized(IAsyncResult asyncResult)
        {
            ExternalZoneServiceClient client = null;
            try
            {
                client = (ExternalZoneServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<ExternalZonePropertyDefinition[]> result = client.EndGetSharedZoneProperties(asyncResult);
                if (result.Error != null)
                {
                    this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                }
                else
                {
                    this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                        (Action)delegate
                        {
                            // ZoneProperties is rebuilt from the cache only when no zone is set
                            // and the list is still empty. A list already built for a zone is
                            // therefore not replaced.
                            _sharedZoneProperties = result.Result;
                            if (ExternalZone == null && ZoneProperties != null && ZoneProperties.Count == 0)
                            {
                                ResetZonePropertyCollection();
                            }

                            // Re-resolves the selection by Id, so it points at an instance in
                            // ZoneProperties. If none matches it becomes null, which also resets
                            // OnlyForThisZone.
                            if (SelectedZoneProperty != null)
                            {
                                SelectedZoneProperty =
                                    ZoneProperties.FirstOrDefault(
                                        d => d.Id == SelectedZoneProperty.Id);
                            }
                        });
                }
            }
            catch (Exception ex)
            {
                this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<Exception>((Exception error) => { throw new GuiException(error); }), ex);
            }
            finally
            {
                Log.Info("PropertySearchToolViewModel - End OnExternalSharedZonePropertiesInitialized");
                OxygenClientHelper<ExternalZoneServiceClient>.CloseClient(client);
            }

        }

        protected override void OnOxygenDomainListInitialized(IAsyncResult asyncResult)
        {
            OxygenDomainServiceClient client = null;
            try
            {
                client = (OxygenDomainServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<List<OxygenAdminDomain>> result = client.EndGetOxygenListEntity(asyncResult);
                if (result.Error != null)
                {
                    this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                }
                else
                {
                    this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, (Action)delegate
                    {
                        foreach (OxygenAdminDomain domain in result.Result)
                        {
                            DomainCollection.Add(domain);
                            // IsDirty is reset for each domain added, so it ends false whenever
                            // the result is non-empty and is left untouched for an empty one.
                            IsDirty = false;
                        }
                        // Inserted after the loop, so this fresh domain always heads the list.
                        DomainCollection.Insert(0, new OxygenAdminDomain(OxygenApplication.Current.AppClient.CurrentUserDate));
                    });
                }
            }
            catch (Exception ex)
            {
                this._dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<Exception>((Exception error) => { throw new GuiException(error); }), ex);
            }
            finally
            {
                Log.Info("PropertySearchToolViewModel - End OnOxygenDomainListInitialized");
                OxygenClientHelper<OxygenDomainServiceClient>.CloseClient(client);
            }
        }





        #region Property Zone

        public ObservableCollection<ExternalZonePropertyDefinition> ZoneProperties { get; private set; }
        /// <summary>
        /// Rebuilds ZoneProperties in place with Clear and Add, so bound views keep the same
        /// collection instance. Without a zone it lists the cached shared properties, or nothing if
        /// they have not arrived yet. With a zone, its shared properties come first and its own
        /// follow, each group in the zone's order. Example: [A own, B shared, C own] gives [B, A,
        /// C].
        /// </summary>
        private void ResetZonePropertyCollection()
        {
            Log.Info("PropertyViewModel - Begin ResetZonePropertyCollection");
            if (ZoneProperties == null) ZoneProperties = new ObservableCollection<ExternalZonePropertyDefinition>();
            ZoneProperties.Clear();
            if (ExternalZone == null)
            {
                if (_sharedZoneProperties != null)
                {
                    foreach (var p in _sharedZoneProperties)
                    {
                        ZoneProperties.Add(p);
                    }
                }
            }
            else
            {
                foreach (var p in ExternalZone.Properties)
                {
                    if (p.IsShared)
                    {
                        ZoneProperties.Add(p);
                    }
                }
                foreach (var p in ExternalZone.Properties)
                {
                    if (!p.IsShared)
                    {
                        ZoneProperties.Add(p);
                    }
                }
            }

            // Keeps the selection pointing at an object in the rebuilt list, matched by Id. It
            // becomes null when the new list lacks that Id.
            if (SelectedZoneProperty != null)
            {
                SelectedZoneProperty =
                ZoneProperties.FirstOrDefault(
                    d => d.Id == SelectedZoneProperty.Id);
            }

            Log.Info("PropertyViewModel - End ResetZonePropertyCollection");
        }

        /// <summary>
        /// Set by the SelectedZoneProperty setter and read by CreateParameters to decide whether
        /// the zone is sent.
        /// </summary>
        public bool OnlyForThisZone
        {
            get { return _onlyForThisZone; }
            set
            {
                if (_onlyForThisZone != value)
                {
                    _onlyForThisZone = value;
                    RaisePropertyChanged("OnlyForThisZone");
                }
            }
        }
        bool _onlyForThisZone;

        public bool CanChangeZonePropertyScope
        {
            get
            {
                // True only while a zone is set. The ExternalZone and SelectedZoneProperty setters
                // raise its notification.
                return ExternalZone != null;
            }
        }

        /// <summary>
        /// Null until the shared zone properties callback stores its result;
        /// ResetZonePropertyCollection then lists nothing for the no-zone case.
        /// </summary>
        ExternalZonePropertyDefinition[] _sharedZoneProperties;
        #endregion
    }
}
