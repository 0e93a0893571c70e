/*
 * Backs a page search panel. It holds the filters a user picks (template, version, domain, domain
 * type, category, URL, context, zone, zone property and fragments) and packs them into a
 * FindPageParameters object when the base search asks for one. The constructor creates the bound
 * collections and then starts the list requests that fill them. Each asynchronous WCF call passes
 * its own client as the async state, so the matching callback can end the call and close that
 * client. Callbacks run off the UI thread, so they hand collection updates and error rethrows to
 * _dispatcher at ApplicationIdle priority. Every filled list gets an extra entry at index 0, and
 * the two combo box handlers rely on that index.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.enums;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.tools;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.url.v6;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace com.dranelio.oxygen.viewmodel.tools
{
    /// <summary>
    /// Page variant of the base search tool. The base type is given the page service client, and
    /// this class supplies the page-specific filters and the parameters built from them.
    /// </summary>
    public class PageSearchToolViewModel : BaseSearchToolViewModel<OxygenPageServiceClient>
    {
        private int? _TemplateId;
        public int? TemplateID
        {
            get
            {
                return _TemplateId;
            }
            set
            {
                if (_TemplateId == value)
                {
                    return;
                }

                _TemplateId = value;
                RaisePropertyChanged(() => TemplateID);
            }
        }

        public ObservableCollection<OxygenAdminDomain> DomainCollection { get; private set; }
        public ObservableCollection<OxygenAdminTemplate> TemplateCollection { get; set; }
        public const string SelectedTemplatePropertyName = "SelectedTemplate";
        private OxygenAdminTemplate _selectedTemplate;
        public OxygenAdminTemplate SelectedTemplate
        {
            get
            {
                return _selectedTemplate;
            }
            set
            {
                if (_selectedTemplate == value)
                {
                    return;
                }
                _selectedTemplate = value;
                RaisePropertyChanged(SelectedTemplatePropertyName);
            }
        }

        public const string SelectedDomainPropertyName = "SelectedDomain";
        /// <summary>
        /// Starts as a new domain built with the current user date, the same way the index 0 entry
        /// of DomainCollection is built, so the domain filter is never null at start.
        /// </summary>
        private OxygenAdminDomain _selectedDomain = new OxygenAdminDomain(OxygenApplication.Current.AppClient.CurrentUserDate);
        public OxygenAdminDomain SelectedDomain
        {
            get
            {
                return _selectedDomain;
            }
            set
            {
                if (_selectedDomain == value)
                    return;

                _selectedDomain = value;
                RaisePropertyChanged(SelectedDomainPropertyName);
            }
        }

        private DomainType _DomainType;
        public DomainType SelectedDomainType
        {
            get
            {
                return _DomainType;
            }
            set
            {
                if (_DomainType == value)
                {
                    return;
                }
                _DomainType = value;
                RaisePropertyChanged("SelectedDomainType");
            }
        }

        /// <summary>
        /// Filled once in the constructor with every DomainType value. There is no setter, so
        /// bindings only ever see in-place changes to this one collection.
        /// </summary>
        private ObservableCollection<DomainType> _AvailableDomainTypes = new ObservableCollection<DomainType>();
        public ObservableCollection<DomainType> AvailableDomainTypes
        {
            get
            {
                return _AvailableDomainTypes;
            }
        }

        public const string SelectedZonePropertyName = "SelectedZone";
        private ExternalZone _selectedZone;
        public ExternalZone SelectedZone
        {
            get
            {
                return _selectedZone;
            }
            set
            {
                if (_selectedZone == value)
                {
                    return;
                }

                _selectedZone = value;
                RaisePropertyChanged(SelectedZonePropertyName);

                // ClearPageZoneCommand's can-execute test reads SelectedZone, so it must be
                // re-queried on each change. The command is created at the end of the constructor,
                // so this setter must not receive a new zone before that point.
                ClearPageZoneCommand.RaiseCanExecuteChanged();

                // Rebuilds the zone property list for the new zone, and that rebuild also
                // re-targets or clears SelectedZoneProperty.
                ResetZonePropertyCollection();
            }
        }

        public ObservableCollection<ExternalZonePropertyDefinition> ZonePropertiesCollection { get; set; }

        private ExternalZonePropertyDefinition _selectedZoneProperty;
        public ExternalZonePropertyDefinition SelectedZoneProperty
        {
            get { return _selectedZoneProperty; }

            set
            {
                if (_selectedZoneProperty != value)
                {
                    this._selectedZoneProperty = value;

                    RaisePropertyChanged("SelectedZoneProperty");
                    // CanChangeZonePropertyScope and IsZonePropertyValueEnabled depend on the
                    // chosen property, so bindings on them are told to re-read too.
                    RaisePropertyChanged("CanChangeZonePropertyScope", true);
                    RaisePropertyChanged("IsZonePropertyValueEnabled");
                }
            }
        }

        public ObservableCollection<OxygenDomainCategory> DomainCategoryCollection { get; private set; }
        public const string DomainCategoryPropertyName = "SelectedDomainCategory";
        private OxygenDomainCategory _selectedDomainCategory;
        public OxygenDomainCategory SelectedDomainCategory
        {
            get
            {
                return _selectedDomainCategory;
            }
            set
            {
                // Unlike the other setters there is no equality check, so assigning the same
                // category still raises PropertyChanged.
                _selectedDomainCategory = value;
                RaisePropertyChanged(DomainCategoryPropertyName);
            }
        }

        public const string TemplateVersionPropertyName = "TemplateVersion";
        private int? _templateVersion;
        /// <summary>
        /// Text front for the nullable _templateVersion. The getter returns null when no version is
        /// stored, and the setter stores the parsed integer, or null when the text does not parse
        /// as an int.
        /// </summary>
        public string TemplateVersion
        {
            get
            {
                if (_templateVersion == null)
                {
                    return null;
                }
                return _templateVersion.ToString();
            }
            set
            {
                int? rowState = null;
                int n;
                if (int.TryParse(value, out n))
                {
                    rowState = n;
                }
                // Example: "12" stores 12, while "abc", "" and null all store null. Notification
                // fires only when the stored number changes, so typing "abc" over an empty version
                // raises nothing.
                if (_templateVersion == rowState)
                {
                    return;
                }
                _templateVersion = rowState;
                RaisePropertyChanged(TemplateVersionPropertyName);
            }
        }

        public const string ContextVMPagePropertyName = "ContextVMPage";
        private ContextViewModel _contextVMPage;
        public ContextViewModel ContextVMPage
        {
            get
            {
                return _contextVMPage;
            }
            set
            {
                if (_contextVMPage == value)
                    return;

                _contextVMPage = value;
                RaisePropertyChanged(ContextVMPagePropertyName);
            }
        }

        public const string ContextFilterVMPagePropertyName = "ContextFilterVMPage";
        private ContextFilterViewModel _contextFilterVMPage;
        public ContextFilterViewModel ContextFilterVMPage
        {
            get
            {
                return _contextFilterVMPage;
            }
            set
            {
                if (_contextFilterVMPage == value)
                    return;

                _contextFilterVMPage = value;
                RaisePropertyChanged(ContextFilterVMPagePropertyName);
            }
        }

        public const string URLPropertyName = "URL";
        private string _url = string.Empty;

        public string URL
        {
            get
            {
                return _url;
            }

            set
            {
                if (_url == value)
                {
                    return;
                }

                _url = value;

                RaisePropertyChanged(URLPropertyName);
            }
        }

        public const string SelectedFragmentPropertyName = "SelectedFragment";
        private OxygenPageTechnicalFragment _selectedFragment;
        public OxygenPageTechnicalFragment SelectedFragment
        {
            get
            {
                return _selectedFragment;
            }
            set
            {
                if (_selectedFragment == value)
                    return;

                _selectedFragment = value;
                RaisePropertyChanged(SelectedFragmentPropertyName);
            }
        }

        public const string CustomFragmentPropertyName = "CustomFragment";
        private string _customFragment = "";

        public string CustomFragment
        {
            get
            {
                return _customFragment;
            }

            set
            {
                if (_customFragment == value)
                {
                    return;
                }

                _customFragment = value;
                RaisePropertyChanged(CustomFragmentPropertyName);
            }
        }

        public const string ZonePropertyValuePropertyName = "ZonePropertyValue";
        private string _zonePropertyValue = "";

        public string ZonePropertyValue
        {
            get { return _zonePropertyValue; }
            set
            {
                if (_zonePropertyValue == value)
                {
                    return;
                }
                _zonePropertyValue = value;
                RaisePropertyChanged(ZonePropertyValuePropertyName);
            }
        }


        public const string IsContainZonePropertyName = "IsContainZone";
        private bool _isContainZone = true;

        public bool IsContainZone
        {
            get { return _isContainZone; }
            set
            {
                if (_isContainZone == value)
                {
                    return;
                }

                _isContainZone = value;
                RaisePropertyChanged(IsContainZonePropertyName);
            }
        }

        public bool IsZonePropertyValueEnabled
        {
            get
            {
                // Derived value with no field of its own: it is true only while IsContainZone is
                // set and a zone property is chosen.
                return IsContainZone && SelectedZoneProperty != null;
            }
        }


        public const string PropertiesCollectionPropertyName = "PropertiesCollection";
        /// <summary>
        /// Replacing the whole list raises PropertyChanged, but adding or removing items in place
        /// does not, because a List gives no change notice.
        /// </summary>
        private List<Tuple<int, string>> _myProperty = new List<Tuple<int, string>>();
        public List<Tuple<int, string>> PropertiesCollection
        {
            get
            {
                return _myProperty;
            }

            set
            {
                if (_myProperty == value)
                {
                    return;
                }

                _myProperty = value;

                RaisePropertyChanged(PropertiesCollectionPropertyName);
            }
        }

        public ObservableCollection<OxygenPageTechnicalFragment> TechnicalFragmentsCollection { get; set; }

        private ContextTabIndex selectedTab;
        public ContextTabIndex SelectedTab
        {
            get
            {
                return selectedTab;
            }

            set
            {
                if (selectedTab != value)
                {
                    selectedTab = value;
                    RaisePropertyChanged("SelectedTab");
                }
            }
        }

        public RelayCommand<SelectionChangedEventArgs> CboDomainCategorySelectionChanged { get; private set; }
        public RelayCommand<SelectionChangedEventArgs> CboDomainSelectionChanged { get; private set; }
        /// <summary>
        /// Adds the two combo box selection commands after the base commands. Their handlers act on
        /// the combo box controls directly, not on bound properties.
        /// </summary>
        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            CboDomainCategorySelectionChanged = new RelayCommand<SelectionChangedEventArgs>(ReinitCboDomain);
            CboDomainSelectionChanged = new RelayCommand<SelectionChangedEventArgs>(ReinitCboDomainCategory);
        }

        /// <summary>
        /// Makes the category choice clear the domain choice. When the selected category's Id is
        /// not -1, the sibling combo box named CboDomain in the same Grid is set to index -1. The
        /// sender must be a ComboBox whose Parent is a Grid holding that name, otherwise the casts
        /// fail. A category with Id -1, such as the entry OnEndGetListCategories puts at index 0,
        /// leaves the domain untouched.
        /// </summary>
        private void ReinitCboDomain(SelectionChangedEventArgs e)
        {
            ComboBox box = (ComboBox)e.Source;
            if (SelectedDomainCategory != null && SelectedDomainCategory.Id != -1)
            {
                (((box.Parent as Grid).FindName("CboDomain") as ComboBox)).SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Makes the domain choice reset the category choice. Any domain selection, including the
        /// entry at index 0, sets the sibling CboDomainCategory box to index 0. If
        /// ReinitCboDomain's reset of CboDomain to -1 fires this handler, the -1 check makes it do
        /// nothing, so the two handlers do not keep resetting each other.
        /// </summary>
        private void ReinitCboDomainCategory(SelectionChangedEventArgs e)
        {
            ComboBox box = (ComboBox)e.Source;
            if (box.SelectedIndex != -1)
            {
                (((box.Parent as Grid).FindName("CboDomainCategory") as ComboBox)).SelectedIndex = 0;
            }
        }

        public RelayCommand ClearPageZoneCommand { get; set; }

        public PageSearchToolViewModel()
            : base()
        {
            // The collections must exist before any request starts, because the completion
            // callbacks add to them.
            TemplateCollection = new ObservableCollection<OxygenAdminTemplate>();
            DomainCollection = new ObservableCollection<OxygenAdminDomain>();
            DomainCategoryCollection = new ObservableCollection<OxygenDomainCategory>();
            TechnicalFragmentsCollection = new ObservableCollection<OxygenPageTechnicalFragment>();
            ZonePropertiesCollection = new ObservableCollection<ExternalZonePropertyDefinition>();
            ContextVMPage = new ContextViewModel();
            ContextVMPage.MinHeight = 80;
            ContextFilterVMPage = new ContextFilterViewModel();

            foreach (DomainType dt in Enum.GetValues(typeof(DomainType)))
            {
                AvailableDomainTypes.Add(dt);
            }

            // InitializeTemplateList runs last and overwrites _currentTaskId with a new Guid, so
            // after construction that field holds the template request's id, whatever the earlier
            // calls left in it.
            FillDomains();
            FillFragments();
            FillCategories();
            InitializeTemplateList();

            // Clearing goes through the SelectedZone property, which empties
            // ZonePropertiesCollection and drops SelectedZoneProperty. The command is enabled only
            // while a zone is selected.
            ClearPageZoneCommand = new RelayCommand(() => SelectedZone = null,
                                                    () => SelectedZone != null);
        }


        /// <summary>
        /// Takes a snapshot of the current filters for the base search. TemplateVersion comes from
        /// the int? field rather than the string property, and no template gives TemplateID -1. A
        /// new Context is built from ContextVMPage.ContextCollection on each call.
        /// </summary>
        protected override FindOxygenEntitiesParameters CreateParameters()
        {
            return new FindPageParameters()
            {
                SearchString = SearchText,
                TemplateID = (SelectedTemplate == null ? -1 : SelectedTemplate.Id),
                TemplateVersion = _templateVersion,
                Domain = SelectedDomain,
                DomainType = SelectedDomainType,
                Url = URL,
                Context = new Context(ContextVMPage.ContextCollection),
                Zone = SelectedZone,
                ZoneProperty = SelectedZoneProperty,
                Fragment = SelectedFragment,
                DomainCategory = SelectedDomainCategory,
                CustomFragment = CustomFragment,
                ZonePropertyValue = ZonePropertyValue,
                IsContainZone = IsContainZone
            };
        }

        /// <summary>
        /// Completion callback for the domain list, run on a WCF callback thread. It ends the call
        /// with the client taken from the async state. A reported Error is rethrown as a
        /// BusinessException on the UI thread. Otherwise the domains are added there, sorted by
        /// Name, with a new domain inserted at index 0.
        /// </summary>
        protected override void OnOxygenDomainListInitialized(IAsyncResult asyncResult)
        {
            OxygenDomainServiceClient serviceClient = null;
            try
            {
                serviceClient = (OxygenDomainServiceClient)asyncResult.AsyncState;
                var wcfResult = serviceClient.EndGetOxygenListEntity(asyncResult);
                if (wcfResult.Error != null)
                {
                    // Throwing inside the dispatched action makes the error surface on the UI
                    // thread rather than vanish on this callback thread.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((ExceptionFault error) => { throw new BusinessException(new System.ServiceModel.FaultException<ExceptionFault>(error)); }), wcfResult.Error);
                }
                else
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        foreach (OxygenAdminDomain network in wcfResult.Result
                        .OrderBy(s => s.Name).ToList())
                        {
                            DomainCollection.Add(network);
                            // IsDirty is cleared once per added domain, so an empty result leaves
                            // it as it was.
                            this.IsDirty = false;
                        }

                        // The insert runs after the sorted items are added, so this entry stays
                        // first whatever its Name.
                        DomainCollection.Insert(0, new OxygenAdminDomain(OxygenApplication.Current.AppClient.CurrentUserDate));
                    }));
                }
            }
            catch (Exception ex)
            {
                // A failure in the cast or the End call is wrapped in a GuiException and thrown on
                // the UI thread.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((Exception error) => { throw new GuiException(error); }), ex);
            }
            finally
            {
                Log.Info("PageSearchToolViewModel - End OnOxygenDomainListInitialized");
                // Runs after success and failure alike, so the client is closed even when the End
                // call throws.
                OxygenClientHelper<OxygenDomainServiceClient>.CloseClient(serviceClient);
            }
        }

        /// <summary>
        /// Starts the template list request and passes the client as the async state for
        /// OnOxygenTemplateListInitialized. Only failures while creating the client or starting the
        /// call are caught here; errors in the call itself reach the callback.
        /// </summary>
        private void InitializeTemplateList()
        {
            Log.Info("PageSearchToolViewModel - Begin InitializeTemplateList");
            try
            {
                _currentTaskId = Guid.NewGuid();
                OxygenTemplateServiceClient serviceClient = OxygenClientHelper<OxygenTemplateServiceClient>.GetClient();
                serviceClient.BeginGetOxygenListEntity(_currentTaskId, OnOxygenTemplateListInitialized, serviceClient);
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((Exception error) => { throw new GuiException(error); }), ex);
            }
        }

        /// <summary>
        /// Follows the domain callback's pattern. Errors are rethrown on the UI thread, templates
        /// are added sorted by Name, and a template built with the current user date is put at
        /// index 0.
        /// </summary>
        private void OnOxygenTemplateListInitialized(IAsyncResult asyncResult)
        {
            OxygenTemplateServiceClient serviceClient = null;
            try
            {
                serviceClient = (OxygenTemplateServiceClient)asyncResult.AsyncState;
                var wcfResult = serviceClient.EndGetOxygenListEntity(asyncResult);
                if (wcfResult.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((ExceptionFault error) => { throw new BusinessException(new System.ServiceModel.FaultException<ExceptionFault>(error)); }), wcfResult.Error);
                }
                else
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        foreach (OxygenAdminTemplate network in wcfResult.Result.OrderBy(s => s.Name).ToList())
                        {
                            TemplateCollection.Add(network);
                        }

                        TemplateCollection.Insert(0, new OxygenAdminTemplate(OxygenApplication.Current.AppClient.CurrentUserDate));
                    }));
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((Exception error) => { throw new GuiException(error); }), ex);
            }
            finally
            {
                Log.Info("PageSearchToolViewModel - End OnOxygenTemplateListInitialized");
                OxygenClientHelper<OxygenTemplateServiceClient>.CloseClient(serviceClient);
            }
        }

        /// <summary>
        /// Requests the technical fragments through a page service client.
        /// OnEndGetTechnicalFragments gets that client as its state, ends the call and closes the
        /// client.
        /// </summary>
        private void FillFragments()
        {
            try
            {
                Log.Info("PageSearchToolViewModel - Begin InitializeFragments");
                OxygenPageServiceClient client = OxygenClientHelper<OxygenPageServiceClient>.GetClient();
                _currentTaskId = Guid.NewGuid();
                client.BeginGetTechnicalFragments(null, _currentTaskId, OnEndGetTechnicalFragments, client);
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((Exception error) => { throw new GuiException(error); }), ex);
            }
        }


        private void OnEndGetTechnicalFragments(IAsyncResult asyncResult)
        {
            OxygenPageServiceClient serviceClient = null;
            try
            {
                serviceClient = ((OxygenPageServiceClient)asyncResult.AsyncState);
                var wcfResult = serviceClient.EndGetTechnicalFragments(asyncResult);
                if (wcfResult.Error != null)
                {

                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((ExceptionFault error) => { throw new BusinessException(new System.ServiceModel.FaultException<ExceptionFault>(error)); }), wcfResult.Error);
                }
                else
                {
                    // A null result adds nothing, not even the index 0 entry, so the fragment list
                    // stays empty.
                    if (wcfResult.Result != null)
                    {

                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                        {
                            // Fragments keep the order the service returns; unlike templates and
                            // domains, they are not sorted.
                            foreach (var fragment in wcfResult.Result)
                            {
                                TechnicalFragmentsCollection.Add(fragment);
                            }
                            // The entry built with -1 is inserted after the real fragments so that
                            // it ends up first.
                            TechnicalFragmentsCollection.Insert(0, new OxygenPageTechnicalFragment(-1) { });
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((Exception error) => { throw new GuiException(error); }), ex);
            }
            finally
            {
                Log.Info("PageSearchToolViewModel - End GetTechnicalFragments");
                OxygenClientHelper<OxygenPageServiceClient>.CloseClient(serviceClient);
            }
        }

        /// <summary>
        /// (Private) Reset the ZonePropertyCollection
        /// </summary>
        private void ResetZonePropertyCollection()
        {
            Log.Info("PropertyViewModel - Begin ResetZonePropertyCollection");

            // Shared definitions are listed before non-shared ones, and each group keeps the
            // zone's own order. For example, properties [A, B shared, C] become [B, A, C]. With no
            // zone selected, the list stays empty.
            ZonePropertiesCollection.Clear();
            if (SelectedZone != null)
            {
                foreach (ExternalZonePropertyDefinition propDefinition in SelectedZone.Properties)
                {
                    if (propDefinition.IsShared)
                    {
                        ZonePropertiesCollection.Add(propDefinition);
                    }
                }

                foreach (ExternalZonePropertyDefinition propDefinition in SelectedZone.Properties)
                {
                    if (!propDefinition.IsShared)
                    {
                        ZonePropertiesCollection.Add(propDefinition);
                    }
                }
            }

            if (SelectedZoneProperty != null)
            {
                // The old selection is matched by Id in the rebuilt list. A property with the same
                // Id stays selected as the new instance; otherwise, including when no zone is
                // selected, FirstOrDefault gives null and the selection is cleared through the
                // setter's notifications.
                SelectedZoneProperty = ZonePropertiesCollection.FirstOrDefault(d => d.Id == SelectedZoneProperty.Id);
            }


            Log.Info("PropertyViewModel - End ResetZonePropertyCollection");
        }
        /// <summary>
        /// Requests the domain categories through a domain service client. OnEndGetListCategories
        /// gets that client as its state and closes it.
        /// </summary>
        private void FillCategories()
        {
            try
            {
                Log.Info("PageSearchToolViewModel - Begin FillCategories");
                OxygenDomainServiceClient client = OxygenClientHelper<OxygenDomainServiceClient>.GetClient();
                _currentTaskId = Guid.NewGuid();
                client.BeginGetListCategories(_currentTaskId, OnEndGetListCategories, client);
            }

            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((Exception error) => { throw new GuiException(error); }), ex);
            }
        }

        private void OnEndGetListCategories(IAsyncResult asyncResult)
        {
            OxygenDomainServiceClient serviceClient = null;
            try
            {
                serviceClient = ((OxygenDomainServiceClient)asyncResult.AsyncState);
                var wcfResult = serviceClient.EndGetListCategories(asyncResult);
                if (wcfResult.Error != null)
                {

                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((ExceptionFault error) => { throw new BusinessException(new System.ServiceModel.FaultException<ExceptionFault>(error)); }), wcfResult.Error);
                }
                else
                {
                    // As with fragments, a null result leaves the category list empty, with no
                    // index 0 entry.
                    if (wcfResult.Result != null)
                    {

                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                        {
                            // Categories keep the order the service returns, unsorted.
                            foreach (var category in wcfResult.Result)
                            {
                                DomainCategoryCollection.Add(category);
                            }
                            // This entry, built with -1 and an empty string, sits at index 0,
                            // which is the index ReinitCboDomainCategory selects when a domain is
                            // chosen. ReinitCboDomain skips its domain reset for a category whose
                            // Id is -1.
                            DomainCategoryCollection.Insert(0, new OxygenDomainCategory(-1, string.Empty) { });
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((Exception error) => { throw new GuiException(error); }), ex);
            }
            finally
            {
                Log.Info("PageSearchToolViewModel - End FillCategories");
                OxygenClientHelper<OxygenDomainServiceClient>.CloseClient(serviceClient);
            }
        }
    }
}
