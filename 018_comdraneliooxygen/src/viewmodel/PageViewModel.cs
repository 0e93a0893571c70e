/*
 * Backs the editor for one page entity: it mirrors the page's name, type, context, domains,
 * fragment naming, property values and template into bindable collections and sub view models, and
 * writes them back onto the entity before each save. Loading runs through BeforeGetEntity,
 * AfterGetEntity and OnOxygenEntityChanged, which queue dispatcher work to rebuild those
 * collections while the _Init flag keeps the rebuild from marking the page dirty. Service calls
 * for technical fragments, merged property definitions, auto values, publishing and templates
 * start asynchronously, and their callbacks hand results back through _dispatcher, rethrowing
 * service faults there as exceptions. Save and publish are chained through _IsPublishing, so a
 * publish requested with unsaved edits saves first and publishes from AfterSaveEntity. Messenger
 * events keyed by IdTask or page id let other views mark this page dirty, reload it, or learn that
 * it was saved or deleted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using com.dranelio.asynchronous.wcf;
using com.dranelio.business.admin;
using com.dranelio.toolkit.wpf.exception;

using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.admin.exceptions;
using com.dranelio.oxygen.common;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using com.dranelio.logging;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.message;
using com.dranelio.oxygen.tools;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.view.tools;
using com.dranelio.oxygen.viewmodel.publication;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.oxygen.windows;

using com.dranelio.url.v6;

namespace com.dranelio.oxygen.viewmodel
{
    /// <summary>
    /// Specializes the generic entity view model for OxygenAdminPage and its page service client;
    /// OxygenEntity, IsDirty, IsEnabled, IsProduction, IsPastingEntity, _dispatcher, _currentTaskId
    /// and the save, get, delete and publish hooks overridden below all come from the base class.
    /// </summary>
    public class PageViewModel : BaseOxygenEntityViewModel<OxygenAdminPage, OxygenPageServiceClient>
    {
        #region Fields
        /// <summary>
        /// Created with Guid.NewGuid when the class is first used, so every instance sees the same
        /// value during one run of the application and a different one in the next.
        /// </summary>
        public static readonly Guid OpenViewToken = Guid.NewGuid();

        #region Binding Fields
      
        /// <summary>
        /// Set by PublishPage, cleared on entry to BeforeSaveEntity and set again there only for an
        /// accepted save; AfterSaveEntity publishes when it is true, and HandleErrorsOnSave and a
        /// successful publish reply clear it.
        /// </summary>
        public bool _IsPublishing = false;
        /// <summary>
        /// Set when a RestoreProdToDev refresh arrives for this page; while true, AfterGetEntity
        /// skips the prompt about a newer template version, and it is cleared after that check
        /// whenever the page has a template outside production.
        /// </summary>
        internal bool _DisplayWarnTemplate = false;
        /// <summary>
        /// Context and domain the copy receives when a pasted page is loaded; AfterGetEntity reads
        /// both only while IsPastingEntity is set, so they have to be assigned before that load.
        /// </summary>
        public Context ContextAfterPaste;

        /// <summary>
        /// Must be non-null for a paste, because AfterGetEntity reads its Id to decide whether the
        /// copy already has this domain.
        /// </summary>
        public OxygenAdminDomain DomainAfterPaste;
        #endregion

        #region Private fields

        /// <summary>
        /// Id captured in BeforeDeleteEntity, before the base delete runs, so AfterDeleteEntity can
        /// tell the bookmark tool which page went away; it stays -1 until a delete is attempted.
        /// </summary>
        internal int _IdPageBeforeSave = -1;
      
        /// <summary>
        /// Debounce Timer component
        /// </summary>
        private DebounceDispatcher _DebounceTimer = new DebounceDispatcher();

        #endregion

        /// <summary>
        /// Names of every DomainType and MimeType value, computed once per instance for the
        /// drop-down lists; SelectedPageType parses the chosen MimeType name back into the enum.
        /// </summary>
        private string[] _domainTypeList = Enum.GetNames(typeof(DomainType));
        private string[] _pagetypeList = Enum.GetNames(typeof(MimeType));    
        public const string EntityDomainsVMPropertyName = "EntityDomainsVM";
        private EntityDomainsViewModel _entityDomainsVM = null;
        public const string ZonesToolVMPropertyName = "ZonesToolVM";
        private ZonesToolViewModel _zonesToolVM = null;

        /// <summary>
        /// Address typed for the auto-fill feature; it lives only in this view model and
        /// BeforeSaveEntity does not copy it onto the entity.
        /// </summary>
        private string _url = null;
        
        public const string SelectedContextElementPropertyName = "SelectedContextElement";
        private IOxygenAdminContextElement _selectedContextElement = null;
        private string _fragmentpage = string.Empty;
        /// <summary>
        /// Read only by FillAutoValues, where it goes into the request parameters.
        /// </summary>
        private DomainType _DomainType;
        /// <summary>
        /// Decides which fragment BeforeSaveEntity writes to the entity: true builds a specific
        /// fragment from FragmentPage and the checked rows, false stores SelectedTechnicalFragment.
        /// OnOxygenEntityChanged sets it from the runtime type of the loaded fragment.
        /// </summary>
        private bool _isInFreeFragmentMode = false;

        // Type Technical
        private OxygenPageTechnicalFragment _selectedTechnicalFragment = null;


        public const string FragmentPagePropertyName = "FragmentPage";

        /// <summary>
        /// Set by OverwritePropertiesFromTemplate when a template change replaced a value a row
        /// already had, and reset after each save; _isZoneRegionChanged copies the zones tool's
        /// flag of the same name.
        /// </summary>
        private bool _isTemplatePropertyChanged;
        private bool _isZoneRegionChanged;

        public const string PageVMPropertyName = "PageVM";
        private PageViewModel _pageViewModel = null;
        /// <summary>
        /// Suppresses dirty marking while the view model is built or reloaded: the constructor, the
        /// BeforeGetEntity/AfterGetEntity pair and the dispatched part of OnOxygenEntityChanged
        /// raise it and lower it again, and every change handler checks it before setting IsDirty.
        /// </summary>
        bool _Init = true;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the ContextVM property.
        /// </summary>
        public ContextViewModel ContextVM {get; private set; }

        
        public string[] DomainTypeList { get { return _domainTypeList; }}
        public string[] PageTypeList { get { return _pagetypeList; }}

        /// <summary>
        /// Gets the EntityDomainsVM property.
        /// </summary>
        public EntityDomainsViewModel EntityDomainsVM
        {
            get { return _entityDomainsVM; }
            set        
            {        
                if (_entityDomainsVM != value)        
                {            
                    _entityDomainsVM = value;            
                    RaisePropertyChanged(EntityDomainsVMPropertyName);       
                }    
            }  
        }

        /// <summary>
        /// Gets the ZonesToolVM property.
        /// </summary>
        public ZonesToolViewModel ZonesToolVM
        {
            get { return _zonesToolVM; }
            set        
            {        
                if (_zonesToolVM != value)        
                {            
                    _zonesToolVM = value;            
                    RaisePropertyChanged(ZonesToolVMPropertyName);       
                }    
            }  
        }

        public string Name
        {
            // Reads and writes straight through to OxygenEntity, as do Description and Xslt, so
            // these bindings need the entity assigned before they are read.
            get { return OxygenEntity.Name; }
            set
            {
                if (value != OxygenEntity.Name)
                {
                    OxygenEntity.Name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public string Version
        {
            get 
            {
                // Empty text when the entity has no version, which is the case for a pasted copy
                // because AfterGetEntity clears it.
                if (OxygenEntity.Version.HasValue)
                {
                    return OxygenEntity.Version.Value.ToString();
                }
                return string.Empty;
            }
        }

        public string Description
        {
            get { return OxygenEntity.Description; }
            set
            {
                if (value != OxygenEntity.Description)
                {
                    OxygenEntity.Description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        public string Xslt
        {
            get { return OxygenEntity.Xslt; }
            set
            {
                if (value != OxygenEntity.Xslt)
                {
                    OxygenEntity.Xslt = value;
                    RaisePropertyChanged("Xslt");
                }
            }
        }

        public string Url
        {
            get { return _url; }
            set
            {
                if (_url != value)
                {
                    _url = value;
                    // Every change re-evaluates FillAutoValuesCommand, whose CanExecute needs a
                    // saved page and a non-empty Url.
                    RaisePropertyChanged("Url", true);
					FillAutoValuesCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Gets/sets the SelectedContextElement value.
        /// </summary>
        public IOxygenAdminContextElement SelectedContextElement
        {
            get { return _selectedContextElement; }
            set
            {
                // Manage the selected element in the list
                if (_selectedContextElement != value)
                {
                    _selectedContextElement = value;
                    RaisePropertyChanged(SelectedContextElementPropertyName);
                }
            }
        }

        public DomainType SelectedDomainType
        {
            get { return _DomainType; }
            set
            {
                if (_DomainType != value)
                {
                    _DomainType = value;
                    RaisePropertyChanged("SelectedDomainType", true);
                }
            }
        }

        public string SelectedPageType
        {
            // Works on the entity seen as OxygenAdminPageSearchable, where the page type lives.
            // The setter expects one of the MimeType names in any casing, such as an entry of
            // PageTypeList; Enum.Parse throws for any other text. It raises the change even when
            // the type stays the same.
            get { return ((OxygenAdminPageSearchable)OxygenEntity).Type.ToString(); }
            set
            {
                ((OxygenAdminPageSearchable)OxygenEntity).Type = (MimeType)Enum.Parse(typeof(MimeType), value.ToString(), true);
                RaisePropertyChanged("SelectedPageType");
            }
        }
        
        /// <summary>
        /// Determine is the page is in technical mode (prebuilt) or free mode.
        /// </summary>
        public bool IsInFreeFragmentMode
        {
            get
            {
                return _isInFreeFragmentMode;
            }
            set
            {
                if (value != _isInFreeFragmentMode)
                {
                    _isInFreeFragmentMode = value;
                    RaisePropertyChanged("IsInFreeFragmentMode");
                }
            }
        }

        /// <summary>
        /// Manage the custom names of the fragments.
        /// </summary>
        public ObservableCollection<Fragment> FragmentCollection
        {
            get;
            private set;
        }

        /// <summary>
        /// Use for storing current information about the edition of the fragments
        /// to display them on the DataGrid.
        /// </summary>
        public ObservableCollection<Fragment> TechnicalFragmentsTranslationCollection
        {
            get;
            private set;
        }

        /// <summary>
        /// This collection handle the list of technical fragments and
        /// the informations associated.
        /// </summary>
        public ObservableCollection<OxygenPageTechnicalFragment> TechnicalFragmentsCollection
        {
            get;
            private set;
        }

        /// <summary>
        /// Selected technical fragments (one choice list).
        /// </summary>
        public OxygenPageTechnicalFragment SelectedTechnicalFragment
        {
            get
            {
                return _selectedTechnicalFragment;
            }
            set
            {
                // The comparison is by reference, so assigning an equal fragment taken from a
                // freshly loaded list still counts as a change and rebuilds the rows.
                if (value != _selectedTechnicalFragment)
                {
                    _selectedTechnicalFragment = value;

                    // A non-null selection rebuilds TechnicalFragmentsTranslationCollection from
                    // scratch: one read-only row per domain in DomainsCollection, carrying the
                    // name this technical fragment has for that domain. Selecting null leaves the
                    // previous rows in place.
                    if (_selectedTechnicalFragment != null)
                    {
                        this.TechnicalFragmentsTranslationCollection.Clear();
                        foreach (OxygenAdminDomain currentDom in this.EntityDomainsVM.DomainsCollection)
                        {
                            this.TechnicalFragmentsTranslationCollection.Add(new Fragment(currentDom.Id,currentDom.Name,currentDom.Type.ToString(),
                                _selectedTechnicalFragment.GetName(currentDom.Id), false, false));
                        }
                    }

                    RaisePropertyChanged("SelectedTechnicalFragment");
                }
            }
        }

        /// <summary>
        /// Properties holds one row per merged property definition and is rebuilt by the service
        /// callback; OldProperties receives clones of those rows after saves and before a template
        /// upgrade; ChangeLogs mirrors the entity's change history.
        /// </summary>
        public ObservableCollection<PropertyinPageVM> Properties { get; set; }

        public ObservableCollection<ChangeLogVM> ChangeLogs { get; set; }

        public ObservableCollection<PropertyinPageVM> OldProperties { get; set; } 

        public string FragmentPage
        {
            get { return _fragmentpage; }
            set
            {
                if (_fragmentpage == value)
                    return;

                _fragmentpage = value;

                // The new default name is pushed into every row that is not checked, while checked
                // rows keep their custom name. Example: setting "index" with domain 1 unchecked
                // and domain 2 checked as "accueil" leaves 1 named "index" and 2 named "accueil".
                foreach (Fragment frag in FragmentCollection)
                {
                    if (frag.IsChecked == false)
                        frag.FragmentName = value;
                }
                RaisePropertyChanged(FragmentPagePropertyName);
            }
        }

        public bool IsEditingPage
        {
            // -1 is the id of a page that has never been saved; IsPageTypeEnabled therefore allows
            // choosing the type only for such a page, and only while the view model is enabled.
            get { return OxygenEntity.Id != -1; }
        }
        public bool IsPageTypeEnabled
        {
            get { return OxygenEntity.Id == -1 && IsEnabled; }
        }

        public bool IsTemplatePropertyChanged
        {
            get { return _isTemplatePropertyChanged; }
            set
            {
                if (_isTemplatePropertyChanged != value)
                {
                    _isTemplatePropertyChanged = value;
                    RaisePropertyChanged("IsTemplatePropertyChanged");
                }
            }
        }

        public bool IsZoneRegionChanged
        {
            get { return _isZoneRegionChanged; }
            set
            {
                if(_isZoneRegionChanged != value)
                {
                    _isZoneRegionChanged = value;
                    RaisePropertyChanged("IsZoneRegionChanged");
                }
            }
        }

        /// <summary>
        /// Generated in the constructor and handed to ZonesToolVM; SetDirtyPageEvent and
        /// FillAutoValuePageEvent carry it so messages can be matched to this page instance.
        /// </summary>
        public Guid IdTask { get; set; }

        /// <summary>
        /// Gets the PageVM property.
        /// </summary>
        public PageViewModel PageVM
        {
            get { return _pageViewModel; }
            set
            {
                if (_pageViewModel == value)
                {
                    return;
                }

                _pageViewModel = value;
                RaisePropertyChanged(PageVMPropertyName);
            }
        }



        #endregion



        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public PageViewModel()
        {
            Log.Info("PageViewModel - Begin Constructor");
            _Init = true;

            try
            {
                // Collections and sub view models are created and their handlers attached before
                // OxygenEntity exists; those handlers only set IsDirty while _Init is false, so
                // nothing done here marks the new page dirty.
                ContextVM = new ContextViewModel();
                ContextVM.ContextCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(OnCollectionChanged);
                ContextVM.PropertyChanged += ItemList_PropertyChanged;

                OldProperties = new ObservableCollection<PropertyinPageVM>();

                EntityDomainsVM = new EntityDomainsViewModel();
                EntityDomainsVM.DomainsVMCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(OnDomainCollectionChanged);

                TechnicalFragmentsTranslationCollection = new ObservableCollection<Fragment>();
                FragmentCollection = new ObservableCollection<Fragment>();
                FragmentCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(OnCollectionFragmentChanged);

                TechnicalFragmentsCollection = new ObservableCollection<OxygenPageTechnicalFragment>();
                // Starts the asynchronous fetch of the available technical fragments; the list is
                // filled later on the dispatcher, so TechnicalFragmentsCollection is empty right
                // after construction.
                InitializeFragments();

                Properties = new ObservableCollection<PropertyinPageVM>();
                ChangeLogs = new ObservableCollection<ChangeLogVM>();

                IdTask = Guid.NewGuid();

                // Created after IdTask so the zones tool shares this page's task id; it takes the
                // current IsEnabled value, and later changes reach it through
                // PageViewModel_PropertyChanged.
                ZonesToolVM = new ZonesToolViewModel(IdTask, IsEnabled);
                ZonesToolVM.PropertyChanged += ItemList_PropertyChanged;
                ZonesToolVM.OnSelectedTemplateChanged +=OnSelectedTemplateChanged;

                // A fresh page entity stamped with the current user date; the CanExecute checks of
                // the commands created next read OxygenEntity.Id.
                OxygenEntity = new OxygenAdminPage(OxygenApplication.Current.AppClient.CurrentUserDate);

                // Commands new entity
                InitializeCommands();

                // when this PageViewModel is disabled, its sub viewmodels are as well
                this.PropertyChanged += new PropertyChangedEventHandler(PageViewModel_PropertyChanged);
                RegisterMessages();
                IsDirty = false;

                _Init = false;
            }
            catch (Exception ex)
            {
                 // A failure anywhere above is shown in a message box once the dispatcher is idle
                 // instead of being propagated, so the instance is still returned and _Init stays
                 // true.
                 _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(
                 () => MsgBoxService.ShowError(ex.Message)));
            }
            finally
            {
                Log.Info("PageViewModel - End Constructor");
            }
        }

        // Get info, technical fragments availability.
        private void InitializeFragments()
        {
            try
            {
                Log.Info("PageViewModel - Begin InitializeFragments");

                // Each call gets a fresh _currentTaskId, and the client travels as the async state
                // so the callback can end the call and close it.
                OxygenPageServiceClient client = OxygenClientHelper<OxygenPageServiceClient>.GetClient();
                _currentTaskId = Guid.NewGuid();
                client.BeginGetTechnicalFragments(null, _currentTaskId,
                                      OnEndGetTechnicalFragments, client);
            }
            catch (System.Exception ex)
            {
                // Errors while starting the call are rethrown as GuiException inside a dispatcher
                // action, which raises them on the dispatcher thread at idle priority rather than
                // in the caller.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>(
                (System.Exception error) => { throw new GuiException( error ); }), ex);
            }
        }
         
        /// <summary>
        /// Event fired when a asynchronous GetTechnicalFragments has end.
        /// </summary>
        /// <param name="asyncResult">The asynchrone async result.</param>
        private void OnEndGetTechnicalFragments(IAsyncResult asyncResult)
        {
            OxygenPageServiceClient client = null;

            try
            {
                client = (OxygenPageServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<List<OxygenPageTechnicalFragment>> result = client.EndGetTechnicalFragments(asyncResult);
                // A service fault is rethrown on the dispatcher as a BusinessException and nothing
                // is added to the list.
                if (result.Error != null)
                {
                   
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(
                   (ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);

                    return;
                }
                if (result.Result != null)
                {
                    // Runs on the dispatcher because TechnicalFragmentsCollection is bound to the
                    // UI; the returned fragments are appended in the order received.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                         {
                             foreach (OxygenPageTechnicalFragment techFrag in result.Result)
                             {
                             TechnicalFragmentsCollection.Add(techFrag);
                             }

                             // If OnOxygenEntityChanged already selected a fragment before the
                             // list arrived, the selection is swapped for the list's instance with
                             // the same FragmentId so it matches an item of the collection; when
                             // none matches, the selection becomes null.
                             if (this.SelectedTechnicalFragment != null)
                             {
                                 this.SelectedTechnicalFragment = this.TechnicalFragmentsCollection.FirstOrDefault(frag => frag.FragmentId == SelectedTechnicalFragment.FragmentId);
                             }
                         }
                         ));
                }
            }
            catch (System.Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>(
                (System.Exception error) => { throw new GuiException( error ); }), ex);

            }
            finally
            {
                Log.Info("PageViewModel - End GetTechnicalFragments");
                // Runs after every outcome, including a fault, so the client is closed in each
                // case.
                CloseServiceClient(client);
            }
        }
        #endregion

        #region Commands

        #region Page Method commands

        /// <summary>
        /// Gets the BookmarkCommand.
        /// </summary>
        public RelayCommand BookmarkCommand { get; private set; }
        /// <summary>
        /// Gets the FillAutoValuesCommand.
        /// </summary>
        public RelayCommand FillAutoValuesCommand { get; private set; }

        /// <summary>
        /// Gets the EmptyXsltStringCommand.
        /// </summary>
        public RelayCommand<bool> EmptyXsltStringCommand { get; private set; }

        #endregion

        /// <summary>
        /// Initializes the commands.
        /// </summary>
        protected override void InitializeCommands()
        {
            // Base commands are created first; BookmarkCommand and FillAutoValuesCommand come with
            // CanExecute checks, while EmptyXsltStringCommand takes the checkbox state as its
            // parameter.
            base.InitializeCommands();

            BookmarkCommand = new RelayCommand(BookmarkEntity, CanBookmarkEntity);
            FillAutoValuesCommand = new RelayCommand(FillAutoValues, CanFillAutoValues);
            EmptyXsltStringCommand = new RelayCommand<bool>(EmptyXsltString);
        }

        #endregion

        #region Register Messages

        /// <summary>
        /// Register Messages.
        /// </summary>
        private void RegisterMessages()
        {
            // Registers this instance as recipient on the default Messenger for three page events;
            // each handler defers its check to the dispatcher at idle priority.
            Messenger.Default.Register<SetDirtyPageEvent>(this, (evt) =>
            {
                // so we need BeginInvoke
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        // Only the page whose IdTask matches the event becomes dirty; other open
                        // pages ignore it.
                        if (IdTask == evt.IdTask )
                        {
                            IsDirty = true;
                        }
                    }));
            });

            Messenger.Default.Register<ModifyPageEvent>(this, (evt) =>
            {
                // so we need BeginInvoke
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    // Another view saved the same page: it is reloaded here only when this editor
                    // holds no unsaved edits, so local changes are not overwritten by the reload.
                    if (!IsDirty && evt.Page.Id == OxygenEntity.Id)
                    {
                        ReloadEntity();
                    }
                }));
            });

            Messenger.Default.Register<RefreshPageAfterPublishEvent>(this, (evt) =>
            {
                // so we need BeginInvoke
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    if (!IsDirty && evt.Page.Id == OxygenEntity.Id)
                    {

                        // A restore from production to development also suppresses the next
                        // template-version prompt in AfterGetEntity.
                        if (evt.Type == BaseDomainTreeNodeEntity.PublicationType.RestoreProdToDev)
                        {
                            _DisplayWarnTemplate = true;
                        }

                        // No refresh when a restore targets the other environment
                        if ((evt.Type != BaseDomainTreeNodeEntity.PublicationType.RestoreBackupToProd || IsProduction)
                            && (evt.Type != BaseDomainTreeNodeEntity.PublicationType.RestoreProdToDev || !IsProduction))
                        { 
                            // Worked cases: RestoreBackupToProd reloads only an editor in
                            // production, RestoreProdToDev only one outside production, and every
                            // other publication type reloads in both.
                            ReloadEntity();
                        }
                    }
                }));
            });
        }

        void PageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // when this PageViewModel is disabled, its sub viewmodels are as well
            if (e.PropertyName == IsEnabledPropertyName)
            {
                ContextVM.IsEnabled = IsEnabled;
                EntityDomainsVM.IsEnabled = IsEnabled;
                ZonesToolVM.IsEnabled = IsEnabled;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Call when the context item list collection has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Context edits made outside loading mark the page dirty; fragments are recomputed on
            // every change, including those made while loading.
            if (!_Init)
            {
                IsDirty = true;
            }

            UpdateFragments(); 
        }

        /// <summary>
        /// Call when the fragment collection has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCollectionFragmentChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!_Init)
            {
                IsDirty = true;
            }

            // Each fragment row gets FragmentPropertyChanged while it is in the collection and
            // loses it when removed, so edits to a row's name or checkbox mark the page dirty.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (Fragment fragment in e.OldItems)
                {
                    fragment.PropertyChanged -= FragmentPropertyChanged;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (Fragment fragment in e.NewItems)
                {
                    fragment.PropertyChanged += FragmentPropertyChanged;
                }
            }
        }

        public void FragmentPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!_Init)
            {
                IsDirty = true;
            }
        }


        /// <summary>
        /// Shared by ContextVM and ZonesToolVM. A child turning dirty makes the page dirty, but a
        /// child turning clean never clears the page's flag.
        /// </summary>
        public void ItemList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!_Init)
            {
                if (e.PropertyName == "IsDirty" && ((BaseOxygenViewModel)sender).IsDirty)
                {
                    IsDirty = true;
                }
            }

            if ( ! _Init)
            {
                // For this property name the sender must be a ZonesToolViewModel because of the
                // cast; the page copies the value whether it is true or false.
                if (e.PropertyName == "IsZoneRegionChanged")
                {
                    IsZoneRegionChanged = ((ZonesToolViewModel)sender).IsZoneRegionChanged;
                }
                
            }

        }

        /// <summary>
        /// Call when the domains collection has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDomainCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Deferred through _DebounceTimer with 100 as its interval argument, so several domain
            // changes in a row can end in one dirty flag, fragment update and property reload.
            // During loading nothing is queued; AfterGetEntity calls UpdateFragments and
            // UpdateProperties itself.
            if (!_Init)
            {
                _DebounceTimer.Debounce(100,(param) =>
                {
                    IsDirty = true;
                    UpdateFragments();
                    UpdateProperties();
                });
            }
        }

        void UpdateProperties()
        {
            // Asks the property-definition service for the merged definitions of all attached
            // domains; with no domains the id list is empty. The request reuses the current
            // _currentTaskId instead of creating a new one.
            List<int> domainIds = EntityDomainsVM.DomainsVMCollection.Select(d => d.Id).ToList();

            OxygenPropertyDefinitionServiceClient client = OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.GetClient();
           
            client.BeginGetMergedListPropertiesDefinitionByDomains(domainIds, _currentTaskId,
                                                                  OnGetMergedListPropertiesDefinitionInitialized, client);
        }


        /// <summary>
        /// Event fired when a asynchronous GetMergedListPropertiesDefinitionByDomains has end.
        /// </summary>
        /// <param name="asyncResult">The asynchrone async result.</param>
        void OnGetMergedListPropertiesDefinitionInitialized(IAsyncResult asyncResult)
        {
            OxygenPropertyDefinitionServiceClient client = null;

            try
            {
                client = (OxygenPropertyDefinitionServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<List<OxygenAdminPropertyDefinition>> result = client.EndGetMergedListPropertiesDefinitionByDomains(asyncResult);
                if (result.Error != null)
                {
                   
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(
                   (ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);

                    return;
                }
                else
                {
                    // Queued at Normal priority, which the dispatcher runs ahead of pending
                    // ApplicationIdle work. Each definition becomes a row whose forced flag and
                    // value come from the entity's FixedPropertiesValues and whose used flag is
                    // true unless its id is in UnUsedPropertyDefinitions, the two lists
                    // BeforeSaveEntity writes.
                    _dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                            new Action(() =>
                                                            {
                                                                Properties.Clear();

                                                                foreach (OxygenAdminPropertyDefinition property in result.Result)
                                                                {
                                                                    var fixedProp = OxygenEntity.FixedPropertiesValues.FirstOrDefault(t => t.Item1 == property.Id);

                                                                    PropertyinPageVM myPro = new PropertyinPageVM(property, fixedProp != null,
                                                                                  (fixedProp == null) ? null : fixedProp.Item2, !OxygenEntity.UnUsedPropertyDefinitions.Contains(property.Id), IsEnabled);
                                                                    // The handler checks _Init when the event fires, so
                                                                    // rows created during a load still report later user
                                                                    // edits; as in ItemList_PropertyChanged, only a row
                                                                    // becoming dirty is passed on.
                                                                    myPro.PropertyChanged += (s, e) =>
                                                                    {
                                                                        if (!_Init)
                                                                        {
                                                                            if (e.PropertyName == "IsDirty" && ((BaseOxygenViewModel)s).IsDirty)
                                                                            {
                                                                                IsDirty = true;
                                                                            }
                                                                        }
                                                                    };
                                                                    Properties.Add(myPro);
                                                                }
                                                            }));
               }
            }
            catch (System.Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>(
                (System.Exception error) => { throw new GuiException( error ); }), ex);

            }
            finally
            {
                // Closes the property-definition client after every outcome.
                OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.CloseClient(client);
            }
        }

        #endregion


        #region Methods

        #region New Command

        /// <summary>
        /// Open the window to create a new entity
        /// </summary>
        protected override void NewEntity()
        {
            // Définir le type de la page à l'aide du OxygenDataType Enum
            WindowManager.OpenNewEntityWindow(OxygenDataType.Page, -1);
        }

        #endregion

        #region Delete Command

        /// <summary>
        /// Called before delete entity.
        /// </summary>
        /// <returns>True if the entity can be deleted.</returns>
        protected override bool BeforeDeleteEntity()
        {
            // The id is captured and confirmation asked only when the base allows the delete;
            // answering No returns false and the delete stops.
            if (base.BeforeDeleteEntity())
            {
                _IdPageBeforeSave = OxygenEntity.Id;

                // ask for confirmation
                return MsgBoxService.AskYesNo("Delete This page", "Do you want to delete this page ?", "Are you sure?");
            }

            return false;
        }

        protected override void AfterDeleteEntity()
        {
            base.AfterDeleteEntity();

            // Passing -1 tells the treeview to remove every sub page, the specific page will be removed using its Id in another message
            Messenger.Default.Send<DeletePageEvent, DomainViewModel>(new DeletePageEvent());
            // A Send with a second type argument delivers only to recipients of that type, so the
            // domain tree and the publication view get the parameterless event while the bookmark
            // tool gets the id saved in BeforeDeleteEntity.
            Messenger.Default.Send<DeletePageEvent, BookmarkToolViewModel>(new DeletePageEvent(this._IdPageBeforeSave));
            Messenger.Default.Send<DeletePageEvent, PublicationViewModel>(new DeletePageEvent());
        }

        #endregion

        #region BookmarkCommand

        private void BookmarkEntity()
        {
        }

        /// <summary>
        /// Gets whether the BookmarkCommand can be executed.
        /// </summary>
        /// <returns>True if BookmarkCommand is executable.</returns>
        private bool CanBookmarkEntity()
        {
            // Only saved pages outside production can be bookmarked.
            return OxygenEntity.Id != -1 && !IsProduction;
        }

        #endregion

        #region FillAutoValuesCommand

        /// <summary>
        /// Fills values which could be auto-filled.
        /// </summary>
        private void FillAutoValues()
        {
            // Builds the auto-fill request from the domain type, the normalized Url, every
            // property definition id and the external zones of the selected template, then sends
            // it asynchronously; OnFillAutoValuesEnded applies the answer.
            Log.Info("PageViewModel - Begin FillAutoValues");
            OxygenPageServiceClient client = GetServiceClient();

            FillAutoValuesParameters parameters = new FillAutoValuesParameters();

            parameters.DomainType = SelectedDomainType;

            if ( !Url.Contains("://"))
            {
                Url = "http://" + Url;
            }

            parameters.Url = Url;
            
            if (!Path.HasExtension(parameters.Url))
            {
                parameters.Url += "sport.shtml";
            }

            // Every row's definition id is sent, so the service can return auto values for each
            // property shown.
            foreach (PropertyinPageVM property in Properties)
            {
                parameters.PropDefIdCollection.Add(property.Id);
            }

            // Zones come from the full selected template: each zone contributes the external zones
            // it involves, flattened into one list; with no template selected nothing is added.
            if (ZonesToolVM.SelectedTemplate != null)
            {
                OxygenAdminTemplate template = ZonesToolVM.GetTemplateFull();
                if (template != null)
                {
                    List<OxygenAdminZone> zones = template.GetZonesList();
                    if (zones != null && zones.Count > 0)
                    {
                        foreach (OxygenAdminZone zone in zones)
                        {
                            parameters.ZonesCollection.AddRange(zone.GetExternalZonesInvolved());
                        }
                    }
                }
            }

            // The call is tagged with a new Guid that is not stored, so the callback applies any
            // non-cancelled result without checking which request it answers.
            client.BeginFillAutoValues(parameters,
                                                Guid.NewGuid(),
                                                OnFillAutoValuesEnded,
                                                client);
   
        }

        /// <summary>
        /// Event fired when a asynchronous fill is ended.
        /// </summary>
        /// <param name="asyncResult">The asynchrone async result.</param>
        private void OnFillAutoValuesEnded(IAsyncResult asyncResult)
        {
            OxygenPageServiceClient client = null;

            try
            {
                client = (OxygenPageServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<FillAutoValuesResult> result = client.EndFillAutoValues(asyncResult);

                if (result.Error != null)
                {
                   
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(
                   (ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);

                    return;
                }
                else if (result.Cancelled == false)
                {
                    // Cancelled calls are dropped silently; a null result only logs a warning.
                    if (result.Result != null)
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(
                            () =>
                                {
                                    // Each row picks its own value out of the returned collection,
                                    // then the zone values go to PropertyZoneVM recipients in an
                                    // event tagged with this page's IdTask.
                                    foreach (PropertyinPageVM property in Properties)
                                    {
                                        property.FillAutoValue(result.Result.PropDefAutoValuesCollection);
                                    }

                                    Messenger.Default.Send<FillAutoValuePageEvent, PropertyZoneVM>(new FillAutoValuePageEvent(this.IdTask, result.Result.PropZoneValueCollection));
                                }));

                    }
                    else
                    {
                        Log.Warn("PageViewModel - End FillAutoValues - No result");
                    }
                }
            }
            catch (System.Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>(
               (System.Exception error) => { throw new GuiException( error ); }), ex);

            }
            finally
            {
                Log.Info("PageViewModel - End GetTemplateByPage");
                // client stays null when the cast above fails, hence the guard before closing it.
                if (client != null)
                {
                    CloseServiceClient(client);
                }
            }

        }

        /// <summary>
        /// Gets whether the FillAutoValuesCommand can be executed.
        /// </summary>
        /// <returns>True if FillAutoValuesCommand is executable.</returns>
        private bool CanFillAutoValues()
        {
            return OxygenEntity.Id != -1 && !string.IsNullOrEmpty(Url);
        }

        /// <summary>
        /// Empties xslt string value.
        /// </summary>
        private void EmptyXsltString(bool isChecked)
        {
            // Unchecking clears the XSLT text; checking leaves whatever text is there.
            if (!isChecked)
            {
                Xslt = string.Empty;
            }
        }

        private bool PageRulesCheckable()
        {
            // All three rules must hold: a name that is not blank after trimming, at least one
            // domain, and non-empty fragment names. BeforeSaveEntity calls this after writing the
            // UI state to the entity, so the fragment check sees the values about to be saved.
            if(!string.IsNullOrEmpty(OxygenEntity.Name.Trim()) && EntityDomainsVM.DomainsVMCollection.Count > 0 && CheckIfFragmentsNotEmpty())
            {
                return true;
            }

            return false;
        }
        #endregion
        #region Publish Command

        /// <summary>
        /// Publish the current page
        /// </summary>
        protected override void PublishEntity()
        {
            this.PublishPage(this.OxygenEntity);
        }

        public void PublishPage(OxygenAdminPage page)
        {
             Log.Info("Begin Pageviewmodel / PublishPage Id {0}", page.Id);

            try
            {
                // Declining the confirmation leaves everything unchanged.
                bool confirm = MsgBoxService.AskForConfirmation("Publish a page", "This page will be published.", "Do you want to continue ?");

                if (confirm)
                {
                    // set pre-temporary status if you publish the current page
                    this._IsPublishing = true;

                    // A dirty page is saved first: BeforeSaveEntity keeps _IsPublishing set only
                    // for an accepted save, and AfterSaveEntity publishes when it is set. A clean
                    // page is published straight away.
                    if (this.IsDirty == true)
                    {
                        SaveEntity(true, false);
                    }
                    else
                    {
                        publishThisPage(page);
                    }


                }
            }
            catch (System.Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>(
                    (System.Exception error) => { throw new GuiException(error); }), ex);
            }
        }
        /// <summary>
        /// Publish a given page.
        /// </summary>
        /// <param name="page">The current com.dranelio.oxygen.admin.OxygenAdminPage.</param>
        private void publishThisPage(OxygenAdminPage page)
        {
            try
            {
                Log.Info("PageViewModel - Begin PublishPage");
                // The page is sent with the current user date under the existing _currentTaskId;
                // the client travels as async state and OnPublishPageInitialized closes it.
                OxygenPageServiceClient client = OxygenClientHelper<OxygenPageServiceClient>.GetClient();
                PublishPageParameters parameters = new PublishPageParameters(page, OxygenApplication.Current.AppClient.CurrentUserDate);
                client.BeginPublishPage(parameters, _currentTaskId,
                                      OnPublishPageInitialized, client);
            }
            catch (System.Exception ex)
            {
                // A failure to start the call only shows its message; _IsPublishing keeps the
                // value it had.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    MsgBoxService.ShowError(ex.Message)));
            }
        }

        /// <summary>
        /// Event fired when a asynchronous PublishPage has end.
        /// </summary>
        /// <param name="asyncResult">The asynchrone async result.</param>
        private void OnPublishPageInitialized(IAsyncResult asyncResult)
        {
            OxygenPageServiceClient client = null;

            try
            {
                client = (OxygenPageServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<AdminUserDate> result = client.EndPublishPage(asyncResult);

                if (result.Error != null)
                {
                   
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(
                   (ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);

                    return;
                }
                else
                {
                    // On success the flag is cleared and the user is told the page was published.
                    _dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                            new Action(() =>

                                                                    {
                                                                         _IsPublishing = false;
                                                                        MsgBoxService.ShowWarning("Your page has been published.");
                                                                    }));
                }
            }
            catch (System.Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>(
                (System.Exception error) => { throw new GuiException( error ); }), ex);

            }
            finally
            {
                Log.Info("Pageviewmodel - End PublishPage");
                OxygenClientHelper<OxygenPageServiceClient>.CloseClient(client);
            }
        }

        private void OnSelectedTemplateChanged(object sender, EventArgs e)
        {
            // Choosing a different template in the zones tool reapplies that template's fixed
            // property values to the rows.
            OverwritePropertiesFromTemplate();
        }

        protected override bool CanPublishEntity()
        {
            // A page must be saved before the base publish rules are consulted.
            return OxygenEntity.Id != -1 && base.CanPublishEntity();
        }


        #endregion

        #region ShowProdDevCommand

        protected override bool CanShowProdDevEntity()
        {
            // Needs a saved page that already carries publication information.
            return OxygenEntity.Id != -1 && OxygenEntity.PublicationInfo != null;
        }


    
        #endregion
        /// <summary>
        /// Saves the current oxygen entity on database.
        /// </summary>
        protected override bool BeforeSaveEntity()
        {
            try
            {
                Log.Info("PageViewModel - Begin BeforeSaveEntity");

                // Starts true so a new page, which gets no change-log dialog, is accepted; for an
                // existing page it becomes the dialog's answer.
                bool askedToSave = true;
                // A publish asked with unsaved edits goes on only if this save is sent.
                bool publishing = _IsPublishing;
                _IsPublishing = false;

                // A page without a type is refused before anything is copied onto the entity.
                if (OxygenEntity.Type == MimeType.NotSet)
                {
                    MsgBoxService.ShowWarning("Type of page not available.");
                    return false;
                }
                else
                {
                    // Saving ends a paste in progress, so later loads no longer treat this page as
                    // a pasted copy.
                    IsPastingEntity = false;

                    // The context is refilled from ContextVM, reusing the entity's Context object
                    // when it has one.
                    if (OxygenEntity.Context != null)
                    {
                        OxygenEntity.Context.Clear();
                    }
                    else
                    {
                        OxygenEntity.Context = new Context();
                    }

                    OxygenEntity.Context.AddRange(ContextVM.ContextCollection);

                    // Domains are replaced wholesale by the editor's DomainsCollection.
                    OxygenEntity.Domains.Clear();
                    foreach (OxygenAdminDomain domain in EntityDomainsVM.DomainsCollection)
                    {
                        OxygenEntity.Domains.Add(domain);
                    }

                    // In free mode a new specific fragment replaces the previous one on every
                    // save, with FragmentPage as its default name.
                    if (IsInFreeFragmentMode)
                    {
                        OxygenEntity.Fragment = new OxygenPageSpecificFragment(FragmentPage);

                        foreach (Fragment fragment in FragmentCollection)
                        {
                            if (fragment.IsChecked == true)
                            {
                                // Only add custom names which are checked and differents from the default fragment name.
                                // Is a simple way to save database space and cpu processing.
                                OxygenEntity.Fragment.LocalizedNames.Add(fragment.DomainId, fragment.FragmentName);
                            }
                        }

                    }
                    else
                    {
                        OxygenEntity.Fragment = SelectedTechnicalFragment;
                    }

                

                    // Both lists are rebuilt from the rows: an unused property is listed only as
                    // unused, and a forced value is recorded only for a used property. Example: a
                    // row with IsUsed false and IsValueForced true ends up in
                    // UnUsedPropertyDefinitions only.
                    OxygenEntity.UnUsedPropertyDefinitions.Clear();
                    OxygenEntity.FixedPropertiesValues.Clear();
                    foreach (PropertyinPageVM property in Properties)
                    {
                        if (!property.IsUsed)
                        {
                            OxygenEntity.UnUsedPropertyDefinitions.Add(property.Id);
                        }
                        else if (property.IsValueForced)
                        {
                            OxygenEntity.FixedPropertiesValues.Add(new Tuple<int, string>(property.Id,property.Value));
                        }
                    }

                    // The template is stored only when one is selected; otherwise the entity keeps
                    // the template it had.
                    if (ZonesToolVM.SelectedTemplate != null)
                    {
                        OxygenEntity.Template = ZonesToolVM.GetTemplateFull();
                    }

                    // Rules to save the page
                    if (PageRulesCheckable())
                    {
                        string message = null;

                        // The || short-circuits: the collision dialog appears only when
                        // CheckCustomFragmentValue found a clash, and technical mode never asks.
                        // Declining the dialog ends the method with false.
                        if (CheckCustomFragmentValue(out message) || MsgBoxService.AskForConfirmation("Fragment Collisions Info", message, "Continue?"))
                        {
                            if (base.BeforeSaveEntity() == true)
                            {
                                // Existing pages need a change-log entry: the text typed in the
                                // dialog becomes ChangeLogMessage and its result decides whether
                                // the save proceeds; new pages skip the dialog.
                                if (OxygenEntity.Id != -1 )
                                {
                                    LogSaveViewModel VMLog = new LogSaveViewModel();
                                    LogSaveView V = new LogSaveView();
                                    V.DataContext = VMLog;
                                    V.ShowDialog();

                                    askedToSave = V.DialogResult.Value;
                                    OxygenEntity.ChangeLogMessage = VMLog.LogTxt;

                                }
                                // Example: a publish requested on a dirty existing page with the
                                // log dialog cancelled returns false here, so the save stops and
                                // the flag stays cleared.
                                _IsPublishing = publishing && askedToSave;
                                return askedToSave;
                            }
                        }

                    }
                    else
                    {
                        // Message will be displayed in a simple window...
                        // Can be optimized in the future by displaying this message to multiple screens.
                        // It will require to add elements in the IHM.

                        string message = ((string.IsNullOrEmpty(this.OxygenEntity.Name.Trim()) == true) ? "- Le nom de la page est vide\n" : "")
                                            + ((this.EntityDomainsVM.DomainsVMCollection.Count == 0) ? "- La liste des domaines est vide\n" : "")
                                            + ((CheckIfFragmentsNotEmpty() == false) ? "- Un des fragments / le fragment par défaut est vide\n" : "");
                        // The message lists each failed rule on its own line, e.g. only the domain
                        // line when the name and fragments are fine.
                        MsgBoxService.ShowError("Sauvegarde impossible :\n" + message);
                    }
                }
            }
            catch (System.Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(
                   () => MsgBoxService.ShowError(ex.Message)));
            }
            finally
            {
                Log.Info("PageViewModel - End BeforeSaveEntity");
            }

            // Reached after an exception, a failed rule check, a declined collision dialog or a
            // base refusal; each of them refuses the save.
            return false;
        }

        protected override bool HandleErrorsOnSave(ExceptionFault error)
        {
            // The base handler gets the first chance; the publish flag is cleared either way, so a
            // publish pending on this save is dropped.
            bool handled = base.HandleErrorsOnSave(error);
            _IsPublishing = false;

            if (handled == false)
            {
                // Faults are matched by the full name of the server exception type in error.Type;
                // both name conflicts only show the server's message in a modal window at idle
                // priority.
                if (error.Type == typeof(OxygenFragmentNameConflictException).FullName)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<string>(
                                (string message) =>
                                 {
                                     MessageWindow messageWindow = new MessageWindow("Save operation was aborted", message);
                                     messageWindow.ShowDialog();
                                 }), error.Message);

                    handled = true;
                }
                else if (error.Type == typeof(OxygenPageNameConflictException).FullName)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<string>(
                                (string message) =>
                                 {
                                     MessageWindow messageWindow = new MessageWindow("Save operation was aborted", message);
                                     messageWindow.ShowDialog();
                                 }), error.Message);

                    handled = true;
                }
                else if (error.Type == typeof(OxygenPageConflictException).FullName)
                {
                    // A page conflict fault carries the conflicting pages, which are shown as a
                    // result tree; confirming that dialog calls SaveEntity again with true as its
                    // second argument.
                    OxygenPageConflictExceptionFault pageConflictException = error as OxygenPageConflictExceptionFault;

                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<OxygenPageConflictExceptionFault>(
                                (OxygenPageConflictExceptionFault currenterror) =>
                                {
                                    List<BaseOxygenContextualEntity> currentPages = new List<BaseOxygenContextualEntity>();

                                    foreach (OxygenAdminPageSearchable item in currenterror.PagesInConflict)
                                    {
                                        currentPages.Add(item);
                                    }

                                    PagesConflictExceptionViewModel PageConflictViewModel = new PagesConflictExceptionViewModel();
                                    ResultsTree mytree = new ResultsTree(currentPages, PageConflictViewModel.FilterSettings);
                                    PageConflictViewModel.RootsCollection.Add(mytree);
                                    PagesConflictExceptionView pageConflict = new PagesConflictExceptionView();
                                    pageConflict.DataContext = PageConflictViewModel;

                                    pageConflict.ShowDialog();

                                    // Save the page
                                    if ((bool)pageConflict.DialogResult) // Confirm
                                    {
                                          SaveEntity(true, true);
                                    }
                                    
                                    
                                }), pageConflictException);
                    handled = true;
                }
                
            }

            // Unrecognized faults keep the base result, so they remain unhandled for the caller.
            return handled;

        }
        /// <summary>
        /// Called after save entity.
        /// </summary>
        protected override void AfterSaveEntity()
        {
            base.AfterSaveEntity();

            // Completes a publish requested while the page had unsaved edits.
            if (_IsPublishing == true)
            {
                this.publishThisPage(OxygenEntity);
            }

         
            // Open PageViewModels, the publication view and the bookmark tool are told the page
            // changed; PageViewModel recipients reload only when they hold no unsaved edits and
            // show the same page id.
            Messenger.Default.Send<ModifyPageEvent, PageViewModel>(new ModifyPageEvent(OxygenEntity));
            Messenger.Default.Send<ModifyPageEvent, PublicationViewModel>(new ModifyPageEvent(OxygenEntity));
            Messenger.Default.Send<ModifyPageEvent, BookmarkToolViewModel>(new ModifyPageEvent(OxygenEntity));

            // Clones of the current rows are appended to OldProperties.
            foreach (PropertyinPageVM item in Properties)
            {
                OldProperties.Add(item.Clone(item));
            }

            IsTemplatePropertyChanged = false;

        }

        protected override bool BeforeGetEntity(int id)
        {
            // Clears the fixed values and property rows of the entity being replaced and raises
            // _Init, so nothing the load triggers marks the page dirty until AfterGetEntity lowers
            // it.
            OxygenEntity.FixedPropertiesValues.Clear();
            Properties.Clear();
            _Init = true;

            return base.BeforeGetEntity(id);
        }

        /// <summary>
        /// Called after get entity.
        /// </summary>
        protected override void AfterGetEntity()
        {
            // Fragments and properties are rebuilt for the loaded domains while _Init is still
            // true; the property rows themselves arrive later from the service.
            UpdateFragments();
            UpdateProperties();

            _Init = false;

            ZonesToolVM.RefreshTemplatesList();

            base.AfterGetEntity();
            // Paste Page - Manage Context
            if (IsPastingEntity && OxygenEntity.Id != -1) // Second test for Onglet page
            {
                try
                {
                    Log.Info("PageViewModel - begin GetTemplateByPage (paste)");

                    // The source id is kept only to fetch its template; Id -1 makes the next save
                    // create a new page, and the copy's context is replaced by ContextAfterPaste.
                    int idPageToCopy = OxygenEntity.Id;
                    OxygenEntity.Id = -1;
                    OxygenEntity.Context = ContextAfterPaste;
                    ContextVM.Reset(OxygenEntity.Context);

                    // Avoid to add an oxyoxygen Domains                       
                    if (OxygenEntity.Domains.All(d => d.Id != DomainAfterPaste.Id))
                    {
                        // Added only when no attached domain has the same Id, e.g. pasting into a
                        // domain the page already belongs to leaves the list unchanged.
                        OxygenEntity.Domains.Add(DomainAfterPaste);
                    }

                    EntityDomainsVM.Reset(OxygenEntity.Domains);

                    // Reset version information
                    OxygenEntity.Version = null;
                    RaisePropertyChanged("Version");
                    ChangeLogs.Clear();

                    // The source page's template is fetched under a fresh _currentTaskId;
                    // OnOxygenEndGetTemplateByPage ignores replies carrying any other id.
                    OxygenTemplateServiceClient client = OxygenClientHelper<OxygenTemplateServiceClient>.GetClient();
                    _currentTaskId = Guid.NewGuid();
                    GetTemplateParameters parameters = new GetTemplateParameters(OxygenDataType.Template, idPageToCopy, OxygenApplication.Current.AppClient.CurrentUserDate);
                    client.BeginGetTemplateByPage(parameters, _currentTaskId, OnOxygenEndGetTemplateByPage, client);
                    
                }
                catch (System.Exception ex)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,new Action(() =>
                        MsgBoxService.ShowError(ex.Message)));

                }
                finally
                {
                    Log.Info("PageViewModel - End AfterGetEntity (paste)");
                }
            } else
            {

           // Update Template to new version
               _dispatcher.BeginInvoke(DispatcherPriority.ContextIdle,new Action(() =>
            {
             try {

                // Deferred to ContextIdle. Outside production, a template whose LastVersion
                // differs from its Version triggers a prompt unless a RestoreProdToDev refresh
                // suppressed it or AllowEditing is false.
                if (!IsProduction)
                {
                    if (OxygenEntity.Template != null)
                    {

                        if ((OxygenEntity.Template.LastVersion != OxygenEntity.Template.Version) && !_DisplayWarnTemplate && AllowEditing)
                        {
                            Log.Info("PageViewModel - begin GetOxygenEntity for template {0}", OxygenEntity.Template.Id);

                           
                            // Brings this page's pane forward before the question is asked.
                            WindowManager.ActivatePane(this);
                            
                            if (MsgBoxService.AskYesNo("Changement de version du template", "La dernière version du template ne correspond pas à la version du template utilisé dans cette page.", "Voulez-vous utiliser la dernière version du template ?") == true)
                            {

                                // Accepting marks the page dirty, snapshots the rows into
                                // OldProperties and fetches the template's latest version under a
                                // fresh _currentTaskId; refusing keeps the page on its current
                                // template version.
                                IsDirty = true;
                                foreach (PropertyinPageVM property in Properties)
                                {
                                    OldProperties.Add(property.Clone(property));
                                }
                                OxygenTemplateServiceClient client = OxygenClientHelper<OxygenTemplateServiceClient>.GetClient();
                                _currentTaskId = Guid.NewGuid();
                                GetEntityParameters parameters = new GetEntityParameters(OxygenEntity.Template.Id, false);
                                client.BeginGetOxygenEntity(parameters, _currentTaskId, OnOxygenEndGetLastVersionTemplate, client);

                            }

                        }

                        // The suppression lasts for one load only.
                        _DisplayWarnTemplate = false;

                    }
                    else
                    {
                        // A page with no template outside production raises a BusinessException on
                        // the dispatcher.
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,new Action(() =>
                        { throw new BusinessException("Pb de template", "Il n'y a plus de template associé à cette page", "Il faut resélectionner un template dans l'onglet Grid."); }));
                    }
                }
                else
                {
                    // In production no version check runs; the page starts dirty only when it is a
                    // pasted copy.
                    IsDirty = IsPastingEntity;
                }

             } catch (System.Exception ex)
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,new Action(() => {
                            MsgBoxService.ShowError(ex.Message); }));

                    }
                    finally
                    {
                        Log.Info("PageViewModel - End AfterGetEntity (std)");
                        

                    }
            }));

                   
        
            }
        }


        /// <summary>
        /// Event fired when asynchronous a GetTemplateByPage has end.
        /// </summary>
        /// <param name="asyncResult">The asynchrone async result.</param>
        private void OnOxygenEndGetTemplateByPage(IAsyncResult asyncResult)
        {
            OxygenTemplateServiceClient client = OxygenClientHelper<OxygenTemplateServiceClient>.GetClient();

            try
            {

                client = (OxygenTemplateServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<OxygenAdminTemplate> result = client.EndGetTemplateByPage(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(
                   (ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);

                    return;
                }

                else if (result.TaskId == _currentTaskId && result.Cancelled == false && result.Result != null)
                {
                   
                    // Stale replies are dropped: the reply must carry the current _currentTaskId,
                    // not be cancelled and hold a template. The template becomes the copy's
                    // template, the zones tool is set to it without counting as an edit, and the
                    // window manager is told the paste finished.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(
                        () =>
                        {
                            OxygenEntity.Template = result.Result;
                            ZonesToolVM.SelectedTemplate = OxygenEntity.Template;
                            ZonesToolVM.IsDirty = false;
                            WindowManager.AfterPaste(this);
                        }));
                         
                   
                }

            }
            catch (System.Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>(
                (System.Exception error) => { throw new GuiException( error ); }), ex);

            }
            finally
            {
                Log.Info("PageViewModel - End GetTemplateByPage");
                OxygenClientHelper<OxygenTemplateServiceClient>.CloseClient(client);

            }

        }

        /// <summary>
        /// Event fired when asynchronous a GetOxygenEntity for the last template version has end.
        /// </summary>
        /// <param name="asyncResult">The asynchrone async result.</param>
        void OnOxygenEndGetLastVersionTemplate(IAsyncResult asyncResult)
        {
            OxygenTemplateServiceClient client = OxygenClientHelper<OxygenTemplateServiceClient>.GetClient();
            OxygenPageServiceClient clientPage = OxygenClientHelper<OxygenPageServiceClient>.GetClient();
            try
            {
                client = (OxygenTemplateServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<OxygenAdminTemplate> result = client.EndGetOxygenEntity(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>(
                   (ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);

                    return;
                }

                else if (result.TaskId == _currentTaskId && result.Cancelled == false && result.Result != null)
                {
                 
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(
                        () =>
                        {
                            // Moves the page's zone edits onto the newest template: zones missing
                            // from it go to DeletedZonesCollection, zone contents are copied over
                            // from the current template, then the new template replaces it and the
                            // fixed property values are applied again.
                            OxygenAdminTemplate templ = result.Result;
                            //Keep zone who have been deleted
                            this.ZonesToolVM.DeletedZonesCollection.AddRange(templ.GetDeletedZones(OxygenEntity.Template));


                            templ.CopyZones(OxygenEntity.Template);

                            OxygenEntity.Template = templ;

                            ZonesToolVM.Reset(templ);

                            OverwritePropertiesFromTemplate();                       

                        }));
                
                }

            }
            catch (System.Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>(
                (System.Exception error) => { throw new GuiException( error ); }), ex);

            }
            finally
            {
                Log.Info("PageViewModel - End GetOxygenEntity for template");
                OxygenClientHelper<OxygenTemplateServiceClient>.CloseClient(client);
                OxygenClientHelper<OxygenPageServiceClient>.CloseClient(clientPage);

            }

        }

        protected override void OnOxygenEntityChanged()
        {

            Log.Info("PageViewModel - Begin OnOxygenEntityChanged");

            try
            {
                base.OnOxygenEntityChanged();

                // Simple bindings are refreshed at once; everything that rebuilds collections is
                // queued at ApplicationIdle and runs later on the dispatcher.
                RaisePropertyChanged("IsEditingPage");

                RaisePropertyChanged("Name");
                RaisePropertyChanged("Version");
                RaisePropertyChanged("Description");
                RaisePropertyChanged("SelectedPageType");
                RaisePropertyChanged("IsPageTypeEnabled");

                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(
                () =>

            
                {
                    // _Init is raised for the rebuild so the Reset calls and row changes below do
                    // not mark the page dirty.
                    this._Init = true;

                    if (OxygenEntity.Context != null)
                    {
                        ContextVM.Reset(OxygenEntity.Context);
                    }

                    EntityDomainsVM.Reset(OxygenEntity.Domains);

                    // Check if the associated fragment is a technical one.

                    OxygenPageTechnicalFragment techFrag = this.OxygenEntity.Fragment as OxygenPageTechnicalFragment;
                    // A technical fragment selects technical mode and picks the matching instance
                    // from TechnicalFragmentsCollection by FragmentId; when the list has not
                    // arrived yet the entity's own instance is selected, and
                    // OnEndGetTechnicalFragments swaps it later.
                    if (techFrag != null)
                    {
                        this.IsInFreeFragmentMode = false;

                        OxygenPageTechnicalFragment currentTechFrag = this.TechnicalFragmentsCollection.FirstOrDefault(frag => frag.FragmentId == techFrag.FragmentId);
                        if (currentTechFrag != null)
                            this.SelectedTechnicalFragment = currentTechFrag;
                        else 
                            this.SelectedTechnicalFragment = techFrag;
                    }

                            // Fix the selected TechnicalFragmentsCollection et update the custom fragments translation
                    else if (OxygenEntity.Fragment != null)
                    {
                        // Any other fragment selects free mode, and each localized name becomes a
                        // checked row, either new or by updating the row already present for that
                        // domain. Example: names for domains 1 and 9 with only domain 1 attached
                        // give one checked row for domain 1.
                        this.IsInFreeFragmentMode = true;

                        foreach (KeyValuePair<int, string> item in OxygenEntity.Fragment.LocalizedNames)
                        {
                            // In case of the associated domain has been removed,
                            // we ignore to add its custom fragment on it.
                            OxygenAdminDomain domain = EntityDomainsVM.DomainsCollection.FirstOrDefault(d => d.Id == item.Key);
                            if (domain != null)
                            {
                                Fragment fragment = FragmentCollection.FirstOrDefault(frg => frg.DomainId == domain.Id);
                                if (fragment == null)
                                {
                                    FragmentCollection.Add(new Fragment(item.Key, domain.Name, domain.Type.ToString(), item.Value, true, !IsProduction));
                                }
                                else
                                {
                                    fragment.FragmentName = item.Value;
                                    fragment.IsChecked = true;
                                }
                            }
                        }

                        // Set after the loop, the default name goes only into unchecked rows, so
                        // the custom names just loaded survive; UpdateFragments then adds rows for
                        // domains that have none.
                        this.FragmentPage = OxygenEntity.Fragment.DefaultName;

                        UpdateFragments();
                    }

                    // Update page history
                    ChangeLogs.Clear();
                    if (OxygenEntity.ChangeLogs != null)
                    {
                        foreach (var item in OxygenEntity.ChangeLogs)
                        {
                            ChangeLogs.Add(new ChangeLogVM(item));
                        }
                    }

                    // The zones tool learns the page type and gets the template either as a first
                    // selection or through Reset when one was already selected; its dirty flag is
                    // cleared so loading does not count as an edit.
                    ZonesToolVM.SelectedPageType = OxygenEntity.Type;

                    if (OxygenEntity.Template != null)
                    {
                        if (ZonesToolVM.SelectedTemplate == null)
                        {
                            ZonesToolVM.SelectedTemplate = OxygenEntity.Template;
                        }
                        else
                        {
                            ZonesToolVM.Reset(OxygenEntity.Template);
                        }
                        ZonesToolVM.IsDirty = false;
                    }

                    // The CanExecute states depend on the id and publication info just loaded.
                    PublishCommand.RaiseCanExecuteChanged();
                    ReloadCommand.RaiseCanExecuteChanged();
                    ShowProdDevCommand.RaiseCanExecuteChanged();

                    FillAutoValuesCommand.RaiseCanExecuteChanged();

                    // A pasted page is unsaved and starts dirty; any other load starts clean.
                    IsDirty = IsPastingEntity;

                    this._Init = false;
                }));
            }
            catch (System.Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(
                   () => MsgBoxService.ShowError(ex.Message)));
            }
            finally
            {
                Log.Info("PageViewModel - End OnOxygenEntityChanged");
            }
        }

        private bool CheckIfFragmentsNotEmpty()
        {
            bool result = true;

            // Free mode checks the entity's fragment, which BeforeSaveEntity has just rebuilt:
            // every localized name and the default name must be non-blank after trimming. Example:
            // default "home" with one custom name "  " fails. Technical mode only needs a
            // selection.
            if (IsInFreeFragmentMode)
            {
                Dictionary<int, string> localizedNames = this.OxygenEntity.Fragment.LocalizedNames;

                bool isCustomFragmentEmpty = false;
                foreach (var kvp in localizedNames)
                {
                    if(string.IsNullOrEmpty(kvp.Value.Trim()))
                    {
                        isCustomFragmentEmpty = true;
                    }
                }

                bool isDefaultFragmentEmpty = string.IsNullOrEmpty(this.OxygenEntity.Fragment.DefaultName.Trim());

                result = !isCustomFragmentEmpty && !isDefaultFragmentEmpty;
            }
            else
            {
                result = (this.SelectedTechnicalFragment != null);
            }

            return result;
        }

        /// <summary>
        /// Check if there is any collision with the default fragment name (technical or free).
        /// </summary>
        /// <returns>False if there is a collision, else true.</returns>
        private bool CheckCustomFragmentValue(out string message)
        {
            bool result = true;
            message = null;

            // Don't check with technical fragment
            if (IsInFreeFragmentMode == true)
            {

                StringBuilder sb = new StringBuilder();
                string format = "The custom fragment {0} for domain {1} collides with the technical fragment {2}" + Environment.NewLine;
 
                // Each technical fragment is compared, domain by domain, with the page's fragment
                // name for the same domain, ignoring case; every clash adds a line to message and
                // makes the result false. Example: the page names domain 3 "News" and a technical
                // fragment gives "news" there, so one line is added. In technical mode the result
                // is true and message stays null.
                foreach (var technicalFragment in TechnicalFragmentsCollection)
                {
                    foreach (var domain in EntityDomainsVM.DomainsCollection)
                    {
                        string tname = OxygenEntity.Fragment.GetName(domain.Id);
                        string cname = technicalFragment.GetName(domain.Id);
                        if (string.Equals(tname, cname, StringComparison.OrdinalIgnoreCase))
                        {
                            sb.AppendFormat(format, tname, domain.Name, technicalFragment.DefaultName);
                            result = false;
                        }
                    }
                }

                message = sb.ToString();
            }

            return result;
        }

        /// <summary>
        /// Update fragments after associated domains and default fragment changed.
        /// </summary>
        private void UpdateFragments()
        {
            Log.Info("PageViewModel - Begin UpdateFragments");

            try
            {
                // Custom rows are updated before the technical translation rows; an exception in
                // the first step skips the second and is shown in a message box.
                UpdateCustomFragments();
                UpdateTechnicalFragments();
            }
            catch (System.Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(
                   () => MsgBoxService.ShowError(ex.Message)));
            }
            finally
            {
                Log.Info("PageViewModel - End UpdateFragments");
            }
        }

        /// <summary>
        /// Step one - Update custom fragment 
        /// </summary>
        private void UpdateCustomFragments()
        {
            // Rows are collected first and removed afterwards, because removing while enumerating
            // FragmentCollection would throw. A row stays only while its domain is in
            // DomainsVMCollection.
            List<Fragment> fragmentsToRemove = new List<Fragment>();

            foreach (var fragment in FragmentCollection)
            {
                var domain = EntityDomainsVM.DomainsVMCollection.FirstOrDefault(d => d.Id == fragment.DomainId);
                if (domain == null)
                {
                    fragmentsToRemove.Add(fragment);
                }
            }

            foreach (var f in fragmentsToRemove)
            {
                FragmentCollection.Remove(f);
            }

            // Each attached domain without a row gets an unchecked one carrying the current
            // FragmentPage, editable unless in production. Example: domains 1 and 2 with rows for
            // 2 and 5 end with rows for 1 and 2.
            foreach (var domain in EntityDomainsVM.DomainsVMCollection)
            {
                var fragment = FragmentCollection.FirstOrDefault(f => f.DomainId == domain.Id);
                if(fragment == null)
                {
                    FragmentCollection.Add(new Fragment(domain.Id, domain.Name, domain.Type.ToString(), FragmentPage, false, !IsProduction));
                }
            }
        }

        /// <summary>
        /// Step two - Update technical fragment table that use the domains information and also fragment default names
        /// </summary>
        private void UpdateTechnicalFragments()
        {
            

            List<Fragment> fragmentToRemove = new List<Fragment>();

            // Same two-pass removal, checked against DomainsCollection. New rows are added only
            // while a technical fragment is selected; they are read-only and carry that fragment's
            // name for the domain.
            foreach (var frag in this.TechnicalFragmentsTranslationCollection)
            {
                if (!EntityDomainsVM.DomainsCollection.Any(d => d.Id == frag.DomainId))
                {
                    fragmentToRemove.Add(frag);
                }
            }

            foreach (var frag in fragmentToRemove)
            {
                TechnicalFragmentsTranslationCollection.Remove(frag);
            }

            foreach (var domain in EntityDomainsVM.DomainsCollection)
            {

                if (_selectedTechnicalFragment != null)
                {
                    if (!this.TechnicalFragmentsTranslationCollection.Any(f => f.DomainId == domain.Id))
                    {
                        this.TechnicalFragmentsTranslationCollection.Add(new Fragment(domain.Id, domain.Name, domain.Type.ToString(),
                           _selectedTechnicalFragment.GetName(domain.Id), false, false));
                    }
                }
            }
        }


        /// <summary>
        /// Overwrite the properties values from the current zonestool template.
        /// </summary>
        private void OverwritePropertiesFromTemplate()
        {
            // Requires ZonesToolVM.SelectedTemplate to be set. The flag is cleared first and only
            // set again below, so it ends true when at least one row had a value replaced.
            IsTemplatePropertyChanged = false;

            List<Tuple<int, string>> fixedproperties = ZonesToolVM.SelectedTemplate.FixedPropertiesValues;

            foreach (PropertyinPageVM prop in Properties)
            {
                string oldValue = prop.Value;

                var fixedProp = fixedproperties.FirstOrDefault(t => t.Item1 == prop.Id);
                // A value fixed by the template is applied and forced. Example: a row holding "12"
                // with the template fixing "20" gets Value "20", OldValue "12" and sets the flag;
                // an old value of "Auto" leaves OldValue empty.
                if (fixedProp != null)
                {
                    prop.Value = fixedProp.Item2;
                    prop.IsValueForced = true;
                    if (oldValue != prop.Value && oldValue != "Auto" && oldValue != prop.Value)
                    {
                        prop.OldValue = oldValue;
                        IsTemplatePropertyChanged = true;
                    }
                    else
                    {
                        prop.OldValue = "";
                    }
                }
                else
                {
                    // Without a fixed value the row returns to its default; the old value goes to
                    // OldValue, and the flag is set, only when it was non-empty, not "Auto" and
                    // different from the default.
                    prop.SetDefaultValue();
                    if (!string.IsNullOrEmpty(oldValue) && oldValue != "Auto" && oldValue != prop.Value)
                    {
                        prop.OldValue = oldValue;
                        IsTemplatePropertyChanged = true;
                    }
                    else
                    {
                        prop.OldValue = "";
                    }
                }
            }

            RaisePropertyChanged("Properties");
        }

        public override void RemoveEventHandler()
        {
            // Detaches the handlers the constructor attached to ContextVM, EntityDomainsVM,
            // FragmentCollection, ZonesToolVM and this object's own PropertyChanged.
            base.RemoveEventHandler();

            ContextVM.ContextCollection.CollectionChanged -= OnCollectionChanged;

            ContextVM.PropertyChanged -= ItemList_PropertyChanged;

            EntityDomainsVM.DomainsVMCollection.CollectionChanged -= OnDomainCollectionChanged;

            FragmentCollection.CollectionChanged -= OnCollectionFragmentChanged;


            ZonesToolVM.PropertyChanged -= ItemList_PropertyChanged;
            ZonesToolVM.OnSelectedTemplateChanged -= OnSelectedTemplateChanged;

            base.PropertyChanged -= PageViewModel_PropertyChanged;
        }

        #endregion

    }
}
