/*
 * Loads one domain's contextual entities from the domain service and shows them as a single
 * DomainTree in RootsCollection. The tree and this class share one FilterSettings instance. The
 * constructor that takes a domain starts the call; its callback builds the tree on the dispatcher
 * and then clears _Init and FilterSettings.IsInit. SearchPageProperty looks up a page, or a
 * property on a page, through other service clients, and selects the entity node it finds in the
 * first root. Every callback closes its client in a finally block and surfaces errors by throwing
 * inside a dispatcher action.
 */
using System;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Linq;

using GalaSoft.MvvmLight.Command;

using com.dranelio.logging;
using com.dranelio.asynchronous;
using com.dranelio.enums;
using com.dranelio.asynchronous.wcf;
using com.dranelio.url.v6;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using CommonServiceLocator;
using com.dranelio.toolkit;
using com.dranelio.oxygen.view.tools;
using com.dranelio.business.admin;


namespace com.dranelio.oxygen.viewmodel.tools
{
    public class DomainTreeViewModel : BaseOxygenViewModel
    {
        public const string SearchPagePropertyName = "SearchPage";
        public const string SearchPropertyPropertyName = "SearchProperty";
        public const string SelectedNodePropertyName = "SelectedNode";

        /// <summary>
        /// When set, search results are selected through the TreeView helper on this view's tree;
        /// when null, the node's own IsExpanded and IsSelected flags are set instead.
        /// </summary>
        public ContextTreeView _view;
        #region Fields

        /// <summary>
        /// True from construction until the loaded tree has been added to RootsCollection.
        /// </summary>
        internal bool _Init;
        private OxygenAdminDomain _currentDomain;
        private BaseDomainTreeNode _selectednode;
        private string _searchPage = string.Empty;
        private string _searchProperty = string.Empty;

        #endregion

        #region Constructors

        public DomainTreeViewModel()
        {
            this._Init = true;
            this.RootsCollection = new ObservableCollection<DomainTree>();
            // This instance is later passed to DomainTree, so the tree and this view model read
            // the same settings object.
            this.FilterSettings = new DomainTreeFilterSettings();
            this.InitializeCommands();
        }

        public DomainTreeViewModel(OxygenAdminDomain oxygenEntity)
            : this()
        {
            Log.Info("Start Loading DomainTreeViewModel " + oxygenEntity.ToString());
            try
            {
                this._currentDomain = oxygenEntity;
                OxygenDomainServiceClient client = OxygenClientHelper<OxygenDomainServiceClient>.GetClient();
                // _currentTaskId comes from the base class, and the client travels as the async
                // state so the callback can end and close it.
                client.BeginGetListContextualEntityByDomain(oxygenEntity.Id, this._currentTaskId, new System.AsyncCallback(this.OnOxygenListContextualInitialized), client);
            }
            catch (Exception exception)
            {

                // Only a failure while starting the call is caught here; it is shown as an error
                // box on the dispatcher, and no tree is loaded.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() => MsgBoxService.ShowError(exception.Message)));
            }
        }

        public DomainTreeViewModel(OxygenAdminDomain oxygenEntity, DomainTreeViewModel oldVM)
            : this(oxygenEntity)
        {
            // The copy changes the existing FilterSettings object instead of replacing it, so the
            // load callback hands DomainTree the same object that carries the copied toggles.
            // FilterText and IsInit are not carried over.
            if (oldVM != null)
            {
                FilterSettings.ShowDomainPropertiesIsChecked = oldVM.FilterSettings.ShowDomainPropertiesIsChecked;
                FilterSettings.ShowEntitiesDeleted = oldVM.FilterSettings.ShowEntitiesDeleted;
                FilterSettings.ShowEntitiesPlusIsChecked = oldVM.FilterSettings.ShowEntitiesPlusIsChecked;
                FilterSettings.ShowEntitiesPublished = oldVM.FilterSettings.ShowEntitiesPublished;
                FilterSettings.ShowPagesIsChecked = oldVM.FilterSettings.ShowPagesIsChecked;
                FilterSettings.ShowZonePropertiesIsChecked = oldVM.FilterSettings.ShowZonePropertiesIsChecked;
                FilterSettings.ShowPageMetadatasIsChecked = oldVM.FilterSettings.ShowPageMetadatasIsChecked;

            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// A collection of <see cref="DomainTree"/> used to display the result of a query to in the UI.
        /// </summary>
        public ObservableCollection<DomainTree> RootsCollection
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets or sets the <see cref="DomainTreeFilterSettings"/> that filters which <see cref="DomainTree"/> will be displayed.
        /// </summary>
        public DomainTreeFilterSettings FilterSettings
        {
            get;
            set;
        }

        public string SearchPage
        {
            get
            {
                return _searchPage;
            }
            set
            {
                if (_searchPage == value)
                {
                    return;
                }

                _searchPage = value;
                RaisePropertyChanged(SearchPagePropertyName);
            }
        }

        public string SearchProperty
        {
            get
            {
                return _searchProperty;
            }
            set
            {
                if (_searchProperty == value)
                {
                    return;
                }

                _searchProperty = value;
                RaisePropertyChanged(SearchPropertyPropertyName);
            }
        }

        public BaseDomainTreeNode SelectedNode
        {
            get
            {
                return _selectednode;
            }
            set
            {
                if (_selectednode == value)
                {
                    return;
                }

                _selectednode = value;
                RaisePropertyChanged(SelectedNodePropertyName);
            }
        }
        #endregion

        #region Commands

        public RelayCommand<object> SelectedNodeChanged { get; private set; }
        public ICommand  SearchCommand { get; private set; }
        public RelayCommand<System.Windows.Controls.TextChangedEventArgs> FilterTextChanged { get; private set; }

        #endregion

        #region Methods

        protected override void InitializeCommands()
        {

            try
            {
                base.InitializeCommands();

                // Accepts either a node or a TreeViewItem whose DataContext is a node; anything
                // else, including null, clears the selection.
                SelectedNodeChanged = new RelayCommand<object>(item =>
                {
                    var node = item as BaseDomainTreeNode;

                    if (node != null)
                    {
                        SelectedNode = node;
                        return;
                    }

                    var tv = item as System.Windows.Controls.TreeViewItem;
                    if (tv != null)
                    {
                        SelectedNode = tv.DataContext as BaseDomainTreeNode;
                        return;
                    }

                    SelectedNode = null;
                });

                SearchCommand = new RelayCommand(SearchPageProperty);
                // The handler reads the TextBox from the event source, so this command has to be
                // bound to a TextBox's TextChanged event.
                FilterTextChanged = new RelayCommand<System.Windows.Controls.TextChangedEventArgs> (FilterTree);
            }
            catch (Exception exception)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() => MsgBoxService.ShowError(exception.Message)));
            }

        }

        private void SearchPageProperty()
        {
            Log.Info("DomainTreeViewModel - Begin SearchPageProperty");

            if (!string.IsNullOrEmpty(SearchPage) && !SearchPage.Contains("://"))
            {
                SearchPage = "http://" + SearchPage;
            }

            // Page and property both set starts a property search; page alone starts a page
            // search; an empty page starts nothing, even when a property is given.
            if (!string.IsNullOrEmpty(SearchPage) && !string.IsNullOrEmpty(SearchProperty))
            {
                OxygenPropertyServiceClient client = OxygenClientHelper<OxygenPropertyServiceClient>.GetClient();
                // A new Guid is made for each search and not stored, so replies are not checked
                // against the latest request, and overlapping searches each act on their own
                // result.
                client.BeginGetProperty(new GetPropertyParameters(_currentDomain.Id, SearchProperty, SearchPage), Guid.NewGuid(), OnEndSearch, client);
            }
            else if (!string.IsNullOrEmpty(SearchPage))
            {
                OxygenPageServiceClient client = OxygenClientHelper<OxygenPageServiceClient>.GetClient();
                client.BeginGetPage(SearchPage, Guid.NewGuid(), OnEndSearchPage, client);
            }
        }

        private void OnEndSearch(IAsyncResult asyncResult)
        {
            OxygenPropertyServiceClient client = null;

            try
            {
                client = (OxygenPropertyServiceClient)asyncResult.AsyncState;
                var result = client.EndGetProperty(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<ExceptionFault>)((ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                }
                else if (result.Result.Entity != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>

                    {
                        // The entity is looked up in the first root only, which is the tree added
                        // by the load callback.
                        SelectedNode = RootsCollection.First().getEntityNode(result.Result.Entity);
                        if (_view != null 
                            )
                        {
                            WpfTreeViewTricks.TreeViewHelper.SelectItem(_view.contextItemsTreeView, SelectedNode);
                        }
                        else
                        {
                            SelectedNode.IsExpanded = true;
                            SelectedNode.IsSelected = true;
                        }
                    }));
                }
                else
                {
                    // A missing entity gives a warning that names the environment the service
                    // reports, PROD or PREPROD.
                    _dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() => MsgBoxService.ShowWarning(string.Format("The property cannot be found in {0}.", result.Result.IsProduction ? "PROD" : "PREPROD"))));
                }

            }
            catch (Exception exception)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)((Exception error) => { throw new GuiException(error); }), exception);
            }
            finally
            {
                Log.Info("DomainTreeViewModel - End SearchProperty");
                // Logs the end of the search and closes the client whatever the outcome.
                OxygenClientHelper<OxygenPropertyServiceClient>.CloseClient(client);
            }
        }

        private void OnEndSearchPage(IAsyncResult asyncResult)
        {
            OxygenPageServiceClient client = null;

            try
            {
                client = (OxygenPageServiceClient)asyncResult.AsyncState;
                var result = client.EndGetPage(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<ExceptionFault>)((ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                }
                else if (result.Result.Entity != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>

                    {
                        // Same flow as the property search, but based on the page entity itself.
                        this.SelectedNode = this.RootsCollection.First().getEntityNode(result.Result.Entity);

                        // When the expand option is checked, the item to search for becomes not visible.
                        // Try to select by code behind.
                        if (_view != null
                            )
                        {
                            WpfTreeViewTricks.TreeViewHelper.SelectItem(_view.contextItemsTreeView, SelectedNode);
                        }
                        else
                        {
                            SelectedNode.IsExpanded = true;
                            SelectedNode.IsSelected = true;
                        }
                    }));
                }
                else
                {
                    // A missing page gives a warning that names PROD or PREPROD, depending on the
                    // reply's IsProduction flag.
                    _dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() => MsgBoxService.ShowWarning(string.Format("The page cannot be found in {0}.", result.Result.IsProduction ? "PROD" : "PREPROD"))));
                }

            }
            catch (Exception exception)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)((Exception error) => { throw new GuiException(error); }), exception);
            }
            finally
            {
                Log.Info("DomainTreeViewModel - End SearchPage");
                OxygenClientHelper<OxygenPageServiceClient>.CloseClient(client);
            }
        }


        private void FilterTree(System.Windows.Controls.TextChangedEventArgs e)
        {
            // Setting FilterText tokenizes the text at once through the settings' Parse method.
            FilterSettings.FilterText = ((System.Windows.Controls.TextBox)e.Source).Text;
        }

        /// <summary>
        /// A complex method which adds a <see cref="DomainTree"/> object to the <see cref="DomainTreeViewModel.RootsCollection"/> when the result from the webservices call is available.
        /// Depending on the state of the <see cref="DomainTree.FilterSettings"/> property and thus the <see cref="DomainTreeFilterSettings"/>, it may create a number of subnodes under each <see cref="DomainTree"/> object.
        /// This always include the list of entities, and may include e.g. the list of DomainProperties.
        /// </summary>
        /// <param name="asyncResult"></param>
        private void OnOxygenListContextualInitialized(IAsyncResult asyncResult)
        {
            OxygenDomainServiceClient client = null;

            try
            {
                client = (OxygenDomainServiceClient)asyncResult.AsyncState;

                var result = client.EndGetListContextualEntityByDomain(asyncResult);

                if (result.Error != null)
                {
                    // A service fault leaves RootsCollection empty and _Init true.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<ExceptionFault>)((ExceptionFault error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                }
                else
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                    {
                        // Built on the dispatcher because RootsCollection is bound to the view;
                        // each successful load adds one tree.
                        DomainTree domainTree = new DomainTree(this._currentDomain, result.Result, this.FilterSettings);
                        this.RootsCollection.Add(domainTree);
                        // The flags are cleared only after the tree has been added, so IsInit
                        // listeners see a filled RootsCollection.
                        _Init = false;
                        FilterSettings.IsInit = false;
                    }));
                }
            }
            catch (Exception exception)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)((Exception error) => { throw new GuiException(error); }), exception);
            }
            finally
            {
                Log.Info("DomainTreeViewModel / End OnOxygenListContextualInitialized");
                // Logs the end of loading and closes the client whatever the outcome.
                OxygenClientHelper<OxygenDomainServiceClient>.CloseClient(client);
            }
        }

        #endregion
    }
}
