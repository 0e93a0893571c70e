/*
 * Drives the search tool: it holds one child view model per search panel, keeps the search inputs
 * as bound strings converted to typed fields, and runs two asynchronous calls on
 * AdminBusinessEntityServiceClient. Search sends a text search with type, count and language
 * filters, and GetContextEntity asks for one entity by Id and type. Both mark the UI as searching,
 * tag the call with a new Guid and pass the client as async state. The completion callback keeps
 * only the reply for the latest Guid, marshals results or errors to the dispatcher, and always
 * resets the UI and closes the client.
 */
using System;
using System.Windows;
using com.dranelio.business.admin;
using com.dranelio.toolkit.wpf.exception;
using GalaSoft.MvvmLight.Command;
using System.Windows.Threading;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.asynchronous.wcf;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.wcf.oxygen.admin.clients;
using com.dranelio.oxygen.view.tools;
using com.dranelio.enums;
using Visibility = System.Windows.Visibility;

namespace com.dranelio.oxygen.viewmodel.tools
{
    /// <summary>
    /// This class contains properties that the main View can data bind to.
    /// <para>
    /// Use the <strong>mvvminpc</strong> snippet to add bindable properties to this ViewModel.
    /// </para>
    /// <para>
    /// You can also use Blend to data bind with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm/default.aspx
    /// </para>
    /// </summary>
    public class SearchToolViewModel : BaseOxygenViewModel
    {
        #region Attributes

        /// <summary>
        /// Child view models are created with this instance; the property setters below can replace
        /// them, raising a change notification only when the new reference differs.
        /// </summary>
        private DomainSearchToolViewModel _domainSearchVM = new DomainSearchToolViewModel();
        private PageSearchToolViewModel _pageSearchVM = new PageSearchToolViewModel();
        private PageMetadataSearchToolViewModel _PageMetadataSearchVM = new PageMetadataSearchToolViewModel();
        private TemplateSearchToolViewModel _templateSearchVM = new TemplateSearchToolViewModel();
        private PropertySearchToolViewModel _propertySearchVM = new PropertySearchToolViewModel();
        private PropertyDefinitionSearchToolViewModel _propertyDefinitionSearchVM = new PropertyDefinitionSearchToolViewModel();
        private UrlSearchToolViewModel _urlSearchToolVM = new UrlSearchToolViewModel();
        private PageModelSearchToolViewModel _pageModelVM = new PageModelSearchToolViewModel();
        /// <summary>
        /// Shared by Search and GetContextEntity. Starting either one replaces it, so a reply to
        /// any earlier call, of either kind, no longer matches and its results are dropped.
        /// </summary>
        private Guid _currentSearchTask;
        /// <summary>
        /// Read by CanSearch for both SearchCommand and GetCommand; it is only changed inside the
        /// dispatcher callbacks of SetSearchingUI and ResetSearchingUI.
        /// </summary>
        private bool canSearch = true;

        public const string SearchTextPropertyName = "SearchText";
        private string _SearchText = string.Empty;

        public const string SearchIdPropertyName = "SearchId";
        /// <summary>
        /// Stays -1 until a value is bound; GetContextEntity sends this field.
        /// </summary>
        private int _SearchId = -1;

        public const string SelectedDataTypePropertyName = "SelectedDataType";
        /// <summary>
        /// Default filter for a search when the user changes nothing; SelectedCount likewise
        /// defaults to 10 results.
        /// </summary>
        private TypeNu _SelectedDataType = TypeNu.All;

        public const string SelectedCountPropertyName = "SelectedCount";
        private short _SelectedCount = 10;

        public const string SelectedLanguagePropertyName = "SelectedLanguage";
        /// <summary>
        /// Holds the enum's default value until SelectedLanguage is set.
        /// </summary>
        private AdminLanguage _SelectedLanguage;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SearchToolViewModel class.
        /// </summary>
        public SearchToolViewModel()
        {

        }
        #endregion

        #region Properties

        public DomainSearchToolViewModel DomainSearchVM
        {
            get
            {
                return _domainSearchVM;
            }
            set
            {
                if (_domainSearchVM == value)
                {
                    return;
                }
                _domainSearchVM = value;
                RaisePropertyChanged("DomainSearchVM");
            }
        }

        public PageSearchToolViewModel PageSearchVM
        {
            get
            {
                return _pageSearchVM;
            }
            set
            {
                if (_pageSearchVM == value)
                {
                    return;
                }
                _pageSearchVM = value;
                RaisePropertyChanged("PageSearchVM");
            }
        }

        public PageMetadataSearchToolViewModel PageMetadataSearchVM
        {
            get
            {
                return _PageMetadataSearchVM;
            }
            set
            {
                if (_PageMetadataSearchVM == value)
                    return;
                _PageMetadataSearchVM = value;
                RaisePropertyChanged("PageMetadataSearchVM");
            }
        }

        public TemplateSearchToolViewModel TemplateSearchVM
        {
            get
            {
                return _templateSearchVM;
            }
            set
            {
                if (_templateSearchVM == value)
                {
                    return;
                }
                _templateSearchVM = value;
                RaisePropertyChanged("TemplateSearchVM");
            }
        }

        public PropertySearchToolViewModel PropertySearchVM
        {
            get
            {
                return _propertySearchVM;
            }
            set
            {
                if (_propertySearchVM == value)
                {
                    return;
                }
                _propertySearchVM = value;
                RaisePropertyChanged("PropertySearchVM");
            }
        }

        public PropertyDefinitionSearchToolViewModel PropertyDefinitionSearchVM
        {
            get
            {
                return _propertyDefinitionSearchVM;
            }
            set
            {
                if (_propertyDefinitionSearchVM == value)
                {
                    return;
                }
                _propertyDefinitionSearchVM = value;
                RaisePropertyChanged("PropertyDefinitionSearchVM");
            }
        }

        public UrlSearchToolViewModel UrlSearchToolVM
        {
            get
            {
                return _urlSearchToolVM;
            }
            set
            {
                if (_urlSearchToolVM == value)
                {
                    return;
                }
                _urlSearchToolVM = value;
                RaisePropertyChanged("UrlSearchToolVM");
            }
        }

        public PageModelSearchToolViewModel PageModelSearchVM
        {
            get
            {
                return _pageModelVM;
            }
            set
            {
                if (_pageModelVM == value)
                {
                    return;
                }
                _pageModelVM = value;
                RaisePropertyChanged("PageModelSearchVM");
            }
        }


        public string SearchText
        {
            get
            {
                return _SearchText;
            }
            set
            {
                if (_SearchText == value)
                {
                    return;
                }
                _SearchText = value;
                RaisePropertyChanged(SearchTextPropertyName);
            }
        }

        /// <summary>
        /// Text that is not a valid Int32 sets the id to 0, because TryParse leaves its output at
        /// 0. Example: "12" stores 12, "abc" stores 0, and going from 0 to "abc" raises no
        /// notification.
        /// </summary>
        public string SearchId
        {
            get
            {
                return _SearchId.ToString();
            }
            set
            {
                Int32.TryParse(value, out int i);
                if (_SearchId == i)
                {
                    return;
                }
                _SearchId = i;
                RaisePropertyChanged(SearchIdPropertyName);
            }
        }

        public string SelectedDataType
        {
            get
            {
                return _SelectedDataType.ToString();
            }
            set
            {
                // Names are matched case-insensitively. A null value throws at ToString, and a
                // name that is not a TypeNu member makes Enum.Parse throw from the setter.
                TypeNu itemtype = (TypeNu)Enum.Parse(typeof(TypeNu), value.ToString(), true);
                if (_SelectedDataType == itemtype)
                {
                    return;
                }
                _SelectedDataType = itemtype;
                RaisePropertyChanged(SelectedDataTypePropertyName);
            }
        }

        public string SelectedCount
        {
            get
            {
                return _SelectedCount.ToString();
            }
            set
            {
                // Convert.ToInt16 gives 0 for a null string, throws FormatException for
                // non-numeric text and throws OverflowException outside -32768 to 32767. So
                // "40000" throws, and the count keeps its old value.
                Int16 count = Convert.ToInt16(value);
                if (_SelectedCount == count)
                {
                    return;
                }
                _SelectedCount = count;
                RaisePropertyChanged(SelectedCountPropertyName);
            }
        }

        public string SelectedLanguage
        {
            get
            {
                return _SelectedLanguage.ToString();
            }
            set
            {
                // Parsed like SelectedDataType: case-insensitive, and null or unknown names throw
                // from the setter.
                AdminLanguage itemtype = (AdminLanguage)Enum.Parse(typeof(AdminLanguage), value.ToString(), true);
                if (_SelectedLanguage == itemtype)
                {
                    return;
                }
                _SelectedLanguage = itemtype;
                RaisePropertyChanged(SelectedLanguagePropertyName);
            }

        }


        #endregion 

        #region Commands

        public RelayCommand SearchCommand { get; private set; }
        public RelayCommand GetCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public RelayCommand CancelGetCommand { get; private set; }

        /// <summary>
        /// Both search commands share CanSearch, so while one call runs neither can start; the
        /// cancel commands are always enabled.
        /// </summary>
        protected override void InitializeCommands()
        {
            SearchCommand = new RelayCommand(Search, CanSearch);
            CancelCommand = new RelayCommand(() => Cancel(), CanCancel);
            GetCommand = new RelayCommand(() => GetContextEntity(), CanSearch);
            CancelGetCommand = new RelayCommand(() => CancelGet(), CanCancel);
        }

        #endregion

        #region Command Methods
        /// <summary>
        /// Fetches one entity by _SearchId and _SelectedDataType rather than by text. The request
        /// carries the new Guid so that OnAdminServiceClientEndGetEntity can tell this reply from
        /// older ones.
        /// </summary>
        public void GetContextEntity()
        {
            SetSearchingUI();
            _currentSearchTask = Guid.NewGuid();
            GetContextEntityParameters parameters = new GetContextEntityParameters(_SearchId, this._SelectedDataType);
            AdminBusinessEntityServiceClient client = null;
            try
            {
                client = OxygenClientHelper<AdminBusinessEntityServiceClient>.GetClient();
                client.BeginGetContextEntity(parameters, _currentSearchTask, this.OnAdminServiceClientEndGetEntity, client);
            }
            catch (Exception ex)
            {
                // If getting the client or starting the call fails, the searching state is undone
                // and any client is closed before the exception goes to the command's caller.
                ResetSearchingUI();
                if (client != null)
                {
                    OxygenClientHelper<AdminBusinessEntityServiceClient>.CloseClient(client);
                }
                throw ex;
            }
        }

        /// <summary>
        /// Runs when the call completes, not on the dispatcher, so every UI change is queued
        /// through _dispatcher. Replies for an older Guid or a cancelled call are dropped, but the
        /// finally block still resets the searching state and closes the client for every reply.
        /// </summary>
        private void OnAdminServiceClientEndGetEntity(IAsyncResult asyncResult)
        {
            AdminBusinessEntityServiceClient client = asyncResult.AsyncState as AdminBusinessEntityServiceClient;
            try
            {
                var asynResult = client.EndGetContextEntity(asyncResult);
                if (asynResult.TaskId == _currentSearchTask && !asynResult.Cancelled)
                {
                    if (asynResult.Error != null)
                    {
                        this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<com.dranelio.asynchronous.wcf.ExceptionFault>((error) =>
                        {
                            // Throwing inside the dispatcher callback raises the service error on
                            // the UI thread instead of on the callback's thread.
                            throw new com.dranelio.toolkit.wpf.exception.BusinessException(new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(error));
                        }), asynResult.Error);
                    }
                    else
                    {
                        // The single entity is wrapped in a one-element array so that
                        // UpdateSearchResults can serve both calls. A null result becomes an array
                        // holding null, not a null array, so the reset branch is not taken on this
                        // path.
                        this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<IOxygenAdminContextElement[]>(this.UpdateSearchResults), new IOxygenAdminContextElement[] { asynResult.Result });
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in ending the call, such as an exception from EndGetContextEntity, are
                // also raised on the UI thread, wrapped in a GuiException.
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((error) => { throw new GuiException(error); }), ex);
            }
            finally
            {
                // ResetSearchingUI queues at normal priority, which is above the ApplicationIdle
                // results queued above, so the searching adorner is normally hidden before the
                // results load.
                ResetSearchingUI();
                OxygenClientHelper<AdminBusinessEntityServiceClient>.CloseClient(client);
            }
        }

        private void CancelGet()
        {

        }

        /// <summary>
        /// The parameters are copied from the typed fields at this moment, so edits made while the
        /// search runs do not change it.
        /// </summary>
        private void Search()
        {
            SetSearchingUI();

            _currentSearchTask = Guid.NewGuid();
            FindEntityParameters parameters = new FindEntityParameters() { DataTypeFilter = this._SelectedDataType, SearchString = this._SearchText, NumberOfResult = this._SelectedCount, Language = _SelectedLanguage };

            AdminBusinessEntityServiceClient client = null;
            try
            {
                client = OxygenClientHelper<AdminBusinessEntityServiceClient>.GetClient();
                client.BeginFindEntity(parameters, _currentSearchTask, this.OnAdminServiceClientEndFindEntity, client);
            }
            catch (Exception ex)
            {
                ResetSearchingUI();
                if (client != null)
                {
                    OxygenClientHelper<AdminBusinessEntityServiceClient>.CloseClient(client);
                }
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as OnAdminServiceClientEndGetEntity, except that the result is already an
        /// array and is passed on as is, so a null result reaches UpdateSearchResults as null.
        /// </summary>
        private void OnAdminServiceClientEndFindEntity(IAsyncResult asyncResult)
        {
            AdminBusinessEntityServiceClient client = asyncResult.AsyncState as AdminBusinessEntityServiceClient;
            try
            {
                var asynResult = client.EndFindEntity(asyncResult);
                if (asynResult.TaskId == _currentSearchTask && !asynResult.Cancelled)
                {
                    if (asynResult.Error != null)
                    {
                        this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<com.dranelio.asynchronous.wcf.ExceptionFault>((error) =>
                        {
                            throw new com.dranelio.toolkit.wpf.exception.BusinessException(new System.ServiceModel.FaultException<com.dranelio.asynchronous.wcf.ExceptionFault>(error));
                        }), asynResult.Error);
                    }
                    else
                    {
                        this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<IOxygenAdminContextElement[]>(this.UpdateSearchResults), asynResult.Result);
                    }
                }
            }
            catch (Exception ex)
            {
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>((error) => { throw new GuiException(error); }), ex);
            }
            finally
            {
                ResetSearchingUI();
                OxygenClientHelper<AdminBusinessEntityServiceClient>.CloseClient(client);
            }
        }

        /// <summary>
        /// Runs on the dispatcher. A null array clears the results through ResetEqxSearcheable;
        /// otherwise the entities are loaded with LoadSearcheable. In both cases the find results
        /// tool is made visible, its Equires tab is selected and the tool is focused.
        /// </summary>
        private void UpdateSearchResults(IOxygenAdminContextElement[] entities)
        {
            if (entities == null)
            {
                ViewModelLocator vml = new ViewModelLocator();
                vml.ResultsToolVM.ResetEqxSearcheable();
            }
            else
            {
                ViewModelLocator vml = new ViewModelLocator();
                vml.ResultsToolVM.LoadSearcheable(entities, true);
            }
            OxygenApplication.Current.MainWindow.FindResultsTool.Visibility = Visibility.Visible;
            ((ResultsToolView)OxygenApplication.Current.MainWindow.FindResultsTool.Content).Equires.IsSelected = true;
            OxygenApplication.Current.MainWindow.FindResultsTool.Focus();
        }

        private bool CanSearch()
        {
            return canSearch;
        }

        private void Cancel()
        {

        }

        private bool CanCancel()
        {
            return true;
        }

        /// <summary>
        /// Queued at normal priority, so canSearch turns false only when the dispatcher runs this,
        /// not when Search returns. It shows and activates the results tool, selects its Equires
        /// tab and shows the searching adorner, which ResetSearchingUI hides again.
        /// </summary>
        private void SetSearchingUI()
        {
            _dispatcher.BeginInvoke(new Action(() =>
            {
                OxygenApplication.Current.MainWindow.FindResultsTool.Visibility = Visibility.Visible;
                OxygenApplication.Current.MainWindow.FindResultsTool.Activate();
                this.canSearch = false;
                ((ResultsToolView)OxygenApplication.Current.MainWindow.FindResultsTool.Content).Equires.IsSelected = true;
                ((ResultsToolView)OxygenApplication.Current.MainWindow.FindResultsTool.Content).ShowSearchingAdorner();
            }));

        }

        /// <summary>
        /// Queued after SetSearchingUI on the same dispatcher at the same priority, so even when a
        /// call fails at once, the reset runs second and canSearch ends true.
        /// </summary>
        private void ResetSearchingUI()
        {
            _dispatcher.BeginInvoke(new Action(() =>
            {
                this.canSearch = true;
                ((ResultsToolView)OxygenApplication.Current.MainWindow.FindResultsTool.Content).HideSearchingAdorner();

            }));
        }

        #endregion
    }
}
