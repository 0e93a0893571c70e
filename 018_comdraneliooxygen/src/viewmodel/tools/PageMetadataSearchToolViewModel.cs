/*
 * Drives a page-metadata search panel by holding the filter choices (domain, domain category,
 * domain type, technical fragment, custom fragment and context) that CreateParameters packs into a
 * FindPageMetadataParameters for the base search class. The constructor builds the bound
 * collections and starts asynchronous service requests. Each request opens its own client and
 * passes it as the async state; the completion callback casts it back, queues the UI update on the
 * dispatcher at ApplicationIdle priority and closes the client in finally. Faults and exceptions
 * are rethrown inside dispatcher delegates, so they surface on the UI thread as BusinessException
 * or GuiException.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.url.v6;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Windows.Controls;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;

namespace com.dranelio.oxygen.viewmodel.tools
{
    public class PageMetadataSearchToolViewModel : BaseSearchToolViewModel<OxygenPageMetadataServiceClient>
    {
        public const string SelectedDomainPropertyName = "SelectedDomain";
        /// <summary>
        /// Starts as a fresh domain built from the current user's date, the same way as the entry
        /// OnOxygenDomainListInitialized inserts at the top of DomainCollection.
        /// </summary>
        private OxygenAdminDomain _selectedDomain = new OxygenAdminDomain(OxygenApplication.Current.AppClient.CurrentUserDate);

        public const string DomainCategoryPropertyName = "SelectedDomainCategory";
        private OxygenDomainCategory _selectedDomainCategory;

        private DomainType _DomainType;
        /// <summary>
        /// Filled once in the constructor with every DomainType value and exposed read-only through
        /// AvailableDomainTypes.
        /// </summary>
        private ObservableCollection<DomainType> _AvailableDomainTypes = new ObservableCollection<DomainType>();

        public const string ContextVMPageMetadataPropertyName = "ContextVMPageMetadata";
        private ContextViewModel _contextVMPageMetadata;

        public const string ContextFilterVMPageMetadataPropertyName = "ContextFilterVMPageMetadata";
        private ContextFilterViewModel _contextFilterVMPageMetadata;

        public const string SelectedFragmentPropertyName = "SelectedFragment";
        private OxygenPageTechnicalFragment _selectedFragment;

        public const string CustomFragmentPropertyName = "CustomFragment";
        private string _customFragment = "";

        #region Propertie

        public ObservableCollection<OxygenAdminDomain> DomainCollection { get; private set; }
        public OxygenAdminDomain SelectedDomain
        {
            get
            {
                return _selectedDomain;
            }
            set
            {
                if (_selectedDomain == value)
                {
                    return;
                }

                _selectedDomain = value;
                RaisePropertyChanged(SelectedDomainPropertyName);
            }
        }

        public ObservableCollection<OxygenDomainCategory> DomainCategoryCollection { get; private set; }
        public OxygenDomainCategory SelectedDomainCategory
        {
            get { return _selectedDomainCategory; }
            // Unlike the other setters this one has no equality check, so every assignment raises
            // PropertyChanged even when the value is unchanged.
            set
            {
                _selectedDomainCategory = value; RaisePropertyChanged(DomainCategoryPropertyName);
            }
        }

        public DomainType SelectedDomainType
        {
            get { return _DomainType; }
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

        public ObservableCollection<DomainType> AvailableDomainTypes
        {
            get { return _AvailableDomainTypes; }
        }

        public ContextViewModel ContextVMPageMetadata
        {
            get { return _contextVMPageMetadata; }

            set
            {
                if (_contextVMPageMetadata == value)
                {
                    return;
                }

                _contextVMPageMetadata = value;
                RaisePropertyChanged(ContextVMPageMetadataPropertyName);
            }
        }

        public ContextFilterViewModel ContextFilterVMPageMetadata
        {
            get { return _contextFilterVMPageMetadata; }

            set
            {
                if (_contextFilterVMPageMetadata == value)
                {
                    return;
                }

                _contextFilterVMPageMetadata = value;
                RaisePropertyChanged(ContextFilterVMPageMetadataPropertyName);
            }
        }

        public OxygenPageTechnicalFragment SelectedFragment
        {
            get { return _selectedFragment; }

            set
            {
                if (_selectedFragment == value)
                {
                    return;
                }

                _selectedFragment = value;
                RaisePropertyChanged(SelectedFragmentPropertyName);
            }
        }

        public string CustomFragment
        {
            get { return _customFragment; }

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

        /// <summary>
        /// The constructor creates this before FillFragments runs, so the completion callback has a
        /// list to add to.
        /// </summary>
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
                if (this.selectedTab != value)
                {
                    this.selectedTab = value;
                    this.RaisePropertyChanged("SelectedTab");
                }
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each handler finds its partner combo box by name through the sender's parent Grid, so
        /// both combos must sit in the same Grid under the names used below.
        /// </summary>
        public RelayCommand<SelectionChangedEventArgs> cboDomainCategoryPamSelectionChanged { get; private set; }
        public RelayCommand<SelectionChangedEventArgs> cboDomainPamSelectionChanged { get; private set; }

        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            cboDomainCategoryPamSelectionChanged = new RelayCommand<SelectionChangedEventArgs>(ReinitCboDomain);
            cboDomainPamSelectionChanged = new RelayCommand<SelectionChangedEventArgs>(ReinitCboDomainCategory);
        }

        /// <summary>
        /// On a category change, if the bound category is a real one (not null and Id not -1), the
        /// domain combo is cleared to SelectedIndex -1, so a category and a domain are not chosen
        /// together.
        /// </summary>
        private void ReinitCboDomain(SelectionChangedEventArgs e)
        {
            ComboBox cbx = (ComboBox)e.Source;
            if (SelectedDomainCategory != null && SelectedDomainCategory.Id != -1)
                ((cbx.Parent as Grid).FindName("CboDomainPageMetadata") as ComboBox).SelectedIndex = -1;
        }

        /// <summary>
        /// On a domain change, picking a domain sets the category combo back to index 0, which
        /// holds the -1 placeholder once categories have loaded.
        /// </summary>
        private void ReinitCboDomainCategory(SelectionChangedEventArgs e)
        {
            ComboBox cbx = (ComboBox)e.Source;
            // Ignoring index -1 matters: ReinitCboDomain clears this combo to -1, which fires this
            // handler again, and without the check it would reset the category combo as well.
            if (cbx.SelectedIndex != -1)
                ((cbx.Parent as Grid).FindName("cboDomainCategoryPam") as ComboBox).SelectedIndex = 0;
        }

        #endregion

        #region Ctor

        public PageMetadataSearchToolViewModel()
        {
            DomainCollection = new ObservableCollection<OxygenAdminDomain>();
            DomainCategoryCollection = new ObservableCollection<OxygenDomainCategory>();
            TechnicalFragmentsCollection = new ObservableCollection<OxygenPageTechnicalFragment>();
            ContextVMPageMetadata = new ContextViewModel();
            this.ContextVMPageMetadata.MinHeight = 80;
            ContextFilterVMPageMetadata = new ContextFilterViewModel();
             
            // Enum.GetValues lists the DomainType values in order of their underlying numbers, so
            // a new enum member appears in the choices with no further code.
            foreach (DomainType dt in Enum.GetValues(typeof(DomainType)))
            {
                AvailableDomainTypes.Add(dt);
            }

            // FillFragments and FillCategories return once their requests are sent, and their
            // callbacks may finish in any order, each touching only its own collection. Each also
            // overwrites the shared _currentTaskId, so after construction it holds the id set by
            // FillCategories.
            FillDomains();
            FillFragments();
            FillCategories();
        }
       #endregion

       #region Protected methods

        /// <summary>
        /// Placeholder selections, such as the -1 fragment or category or the default domain, are
        /// passed on unchanged, and the context is wrapped from the rows currently held by
        /// ContextVMPageMetadata.
        /// </summary>
        protected override FindOxygenEntitiesParameters CreateParameters()
        {
            return new FindPageMetadataParameters
            {
                SearchString = SearchText,
                Domain = SelectedDomain,
                DomainType = SelectedDomainType,
                Context = new Context(ContextVMPageMetadata.ContextCollection),
                Fragment = SelectedFragment,
                DomainCategory = SelectedDomainCategory,
                CustomFragment = CustomFragment

            };
        }
        #endregion

        /// <summary>
        /// Ends the domain-list call on the client passed as async state. On success it queues a UI
        /// update that adds the domains sorted by name and then inserts a default domain at index
        /// 0, so that entry stays first whatever the sort gives.
        /// </summary>
        protected override void OnOxygenDomainListInitialized(IAsyncResult asyncResult)
        {
            OxygenDomainServiceClient serviceClient = null;
            try
            {
                serviceClient = (OxygenDomainServiceClient)asyncResult.AsyncState;
                var result = serviceClient.EndGetOxygenListEntity(asyncResult);

                if (result.Error != null)
                {
                    // The fault is thrown inside the queued delegate, so the BusinessException is
                    // raised on the dispatcher thread and not on the callback thread.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(result.Error));
                    }), result.Error);
                }
                else
                {

                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {

                        foreach (var domains in result.Result.OrderBy(s => s.Name).ToList())
                        {
                            DomainCollection.Add(domains);
                            // IsDirty is reset once per added domain; an empty list leaves it
                            // untouched, while the default entry below is still inserted.
                            this.IsDirty = false;
                        }
                        DomainCollection.Insert(0, new OxygenAdminDomain(OxygenApplication.Current.AppClient.CurrentUserDate));
                    }));
                }
            }
            catch (System.Exception exc)
            {
                // A local failure, such as a failed cast or EndGetOxygenListEntity throwing, is
                // passed to the UI thread and rethrown there as a GuiException.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((error) =>
                {
                    throw new GuiException(error);

                }), exc);
            }
            finally
            {
                Log.Info("PageMetadataSearchToolViewModel - End OnOxygenDomainListInitialized");
                // Closing in finally limits each request's client to the lifetime of its callback.
                OxygenClientHelper<OxygenDomainServiceClient>.CloseClient(serviceClient);
            }
        }

        /// <summary>
        /// Opens a page-service client and starts the technical-fragments request with a fresh task
        /// id. The client travels as the async state so that OnEndGetTechnicalFragments can end the
        /// call and close it; a failure while starting is rethrown on the UI thread.
        /// </summary>
        private void FillFragments()
        {
            try
            {
                Log.Info("PageMetadataSearchToolViewModel - Begin InitializeFragments");
                OxygenPageServiceClient serviceClient = OxygenClientHelper<OxygenPageServiceClient>.GetClient();
                _currentTaskId = Guid.NewGuid();

                serviceClient.BeginGetTechnicalFragments(null, _currentTaskId, OnEndGetTechnicalFragments, serviceClient);
            }
            catch (System.Exception exc)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((error) =>
                {
                    throw new GuiException(error);

                }), exc);
            }
        }

        void OnEndGetTechnicalFragments(IAsyncResult asyncResult)
        {
            OxygenPageServiceClient serviceClient = null;
            try
            {
                serviceClient = (OxygenPageServiceClient)asyncResult.AsyncState;
                var result = serviceClient.EndGetTechnicalFragments(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(result.Error));
                    }), result.Error);
                }
                else if (result.Result != null)
                {

                    // A null Result with no error adds nothing, not even the placeholder, so the
                    // fragment list stays empty.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        foreach (var fragments in result.Result)
                        {
                            this.TechnicalFragmentsCollection.Add(fragments);
                        }
                        // The -1 fragment is inserted after the loop at index 0, so it comes first
                        // whatever order the service returns.
                        TechnicalFragmentsCollection.Insert(0, new OxygenPageTechnicalFragment(-1));
                    }));
                }
            }
            catch (System.Exception exc)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((error) =>
                {
                    throw new GuiException(error);

                }), exc);
            }
            finally
            {
                Log.Info("PageMetadataSearchToolViewModel - End GetTechnicalFragments");
                OxygenClientHelper<OxygenPageServiceClient>.CloseClient(serviceClient);
            }
        }

        /// <summary>
        /// Follows the same pattern as FillFragments against the domain service, passing the client
        /// as async state to OnEndGetListCategories.
        /// </summary>
        private void FillCategories()
        {
            try
            {
                Log.Info("PageMetadataSearchToolViewModel - Begin FillCategories");
                OxygenDomainServiceClient oxygenDomainClient = OxygenClientHelper<OxygenDomainServiceClient>.GetClient();
                _currentTaskId = Guid.NewGuid();

                oxygenDomainClient.BeginGetListCategories(_currentTaskId, OnEndGetListCategories, oxygenDomainClient);
            }
            catch (System.Exception exc)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((error) =>
                {
                    throw new GuiException(error);
                }), exc);
            }
        }

        void OnEndGetListCategories(IAsyncResult asyncResult)
        {
            OxygenDomainServiceClient oxygenDomainClient = null;
            try
            {
                oxygenDomainClient = (OxygenDomainServiceClient)asyncResult.AsyncState;
                var result = oxygenDomainClient.EndGetListCategories(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(result.Error));
                    }), result.Error);
                }
                else if (result.Result != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        foreach (var category in result.Result)
                        {
                            this.DomainCategoryCollection.Add(category);
                        }
                        // This -1 category at index 0 is the entry ReinitCboDomainCategory selects
                        // and the one ReinitCboDomain treats as no category.
                        DomainCategoryCollection.Insert(0, new OxygenDomainCategory(-1, null));
                    }));
                }
            }
            catch (System.Exception exc)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((error) =>
                {
                    throw new GuiException(error);

                }), exc);
            }
            finally
            {
                Log.Info("PageMetadataSearchToolViewModel - End FillCategories");
                // The domain client is closed whether the call succeeded, faulted or threw.
                OxygenClientHelper<OxygenDomainServiceClient>.CloseClient(oxygenDomainClient);
            }
        }
    }
}
