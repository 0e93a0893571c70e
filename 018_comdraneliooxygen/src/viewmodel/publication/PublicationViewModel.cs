/*
 * Lets the user pick a domain, view its publishable entities as a tree and publish the checked
 * ones through the publication WCF service. Setting SelectedDomain calls Refresh, which records
 * the entities currently checked; LoadEntities then starts an asynchronous fetch whose callback
 * rebuilds RootsCollection on the dispatcher and re-checks the recorded entities. Publish collects
 * checked, publish-enabled leaves, sends them, and on a successful reply reloads the same domain.
 * LoadEntities and Publish share _currentTaskId, so a reply tagged with an older id is ignored.
 * Messenger events keep the domain list current and trigger a Refresh when pages, properties or
 * publications change elsewhere.
 */
namespace com.dranelio.oxygen.viewmodel.publication
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.ServiceModel;
    using System.Windows.Controls;
    using System.Windows.Input;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using com.dranelio.asynchronous.wcf;
    using com.dranelio.logging;
    using com.dranelio.oxygen.admin;
    using com.dranelio.oxygen.helper;
    using com.dranelio.oxygen.message;
    using com.dranelio.oxygen.tools.helper;
    using com.dranelio.oxygen.viewmodel.tools;
    using com.dranelio.toolkit.wpf;
    using com.dranelio.toolkit.wpf.exception;
    using com.dranelio.wcf.oxygen.admin;
    using com.dranelio.wcf.oxygen.admin.clients;

    public class PublicationViewModel : BaseOxygenEntityViewModel
    {
        #region Fields

        /// <summary>
        /// Entities that were checked for publish, captured by Refresh just before a reload so that
        /// OnOxygenGetPublicationEntities can restore the check marks on the rebuilt tree; it stays
        /// null until Refresh first runs with a domain selected.
        /// </summary>
        internal List<IOxygenEntity> _selectedNodes;
        /// <summary>
        /// Domain id of the last Publish call, read by OnPublishEntitiesInitialized to reload that
        /// same domain once the reply arrives.
        /// </summary>
        private int _IdDomain;

        public const string SelectedDomainPropertyName = "SelectedDomain";
        private OxygenAdminDomain _selectedDomain;

        public const string DomainCollectionPropertyName = "DomainCollection";
        private ObservableCollection<OxygenAdminDomain> _domainCollection;

        #endregion

        #region Commands

        public RelayCommand PublishAllCommand { get; private set; }

        public RelayCommand RefreshCommand { get; private set; }

        public RelayCommand<TextChangedEventArgs> FilterTextChanged { get; private set; }

        public DomainTreeFilterSettings FilterSettings { get; set; }

        public ObservableCollection<DomainTree> RootsCollection { get; set; }

        public OxygenAdminDomain CurrentDomain { get; set; }

        public ICommand ShowDeletedItemsCommand { get; set; }

        public ICommand ShowPublishedItemsCommand { get; set; }

        public ICommand SelectUnselectCommand { get; set; }

        public RelayCommand<object> SelectedNodeChanged { get; set; }

        public RelayCommand<object> MouseDoubleClickCommand { get; private set; }

        /// <summary>
        /// Current state of the select-all toggle; SelectUnselect flips it and applies it to each
        /// root node.
        /// </summary>
        internal bool _selectAllNodes { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Changing the domain reloads the tree and re-evaluates both commands, whose CanExecute
        /// depends on a domain being selected; the equality check skips the reload when the same
        /// domain is assigned again.
        /// </summary>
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

                // Refresh must run after the field is set because it reads _selectedDomain to
                // choose the domain to load; assigning null skips the load and leaves the previous
                // tree in place.
                Refresh();

                PublishAllCommand.RaiseCanExecuteChanged();

                RefreshCommand.RaiseCanExecuteChanged();
            }
        }

        public ObservableCollection<OxygenAdminDomain> DomainCollection
        {
            get
            {
                return _domainCollection;
            }

            set
            {
                if (_domainCollection == value)
                {
                    return;
                }

                _domainCollection = value;

                RaisePropertyChanged(DomainCollectionPropertyName);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Commands are created first because the SelectedDomain setter calls
        /// RaiseCanExecuteChanged on them. A failure during setup is caught and shown at
        /// ApplicationIdle instead of escaping the constructor.
        /// </summary>
        public PublicationViewModel()
            : base(OxygenDataType.Publish)
        {
            try
            {
                InitializeCommands();

                DomainCollection = new ObservableCollection<OxygenAdminDomain>();

                FillDomains();
                // Deleted entities start visible and published ones hidden; ShowDeletedItems and
                // ShowPublishedItems flip these two flags.
                FilterSettings = new DomainTreeFilterSettings() { ShowEntitiesDeleted = true, ShowEntitiesPublished = false };
                RootsCollection = new ObservableCollection<DomainTree>();
                ShowDeletedItemsCommand = new RelayCommand(ShowDeletedItems);
                ShowPublishedItemsCommand = new RelayCommand(ShowPublishedItems);
                SelectUnselectCommand = new RelayCommand(SelectUnselect);
                MouseDoubleClickCommand = new RelayCommand<object>(o => { OpenItem(o); });

                RegisterMessages();

                // Reset after setup so the screen starts out unmodified.
                IsDirty = false;
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    MsgBoxService.ShowError(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Each handler defers its work to the dispatcher at ApplicationIdle, so the bound
        /// collections are only touched from the dispatcher thread whatever thread sends the
        /// message.
        /// </summary>
        private void RegisterMessages()
        {
            Messenger.Default.Register<AddDomainEvent>(this, (evt) =>
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    DomainCollection.Add(evt.Domain);
                }));
            });

            Messenger.Default.Register<ModifyDomainEvent>(this, (evt) =>
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    // The matching domain is updated in place rather than replaced, so the list
                    // and the selection keep the same object; the raised notifications make
                    // bindings read the new name again. With no match nothing changes.
                    var domain = DomainCollection.Where(d => d.Id == evt.Domain.Id).AsEnumerable().FirstOrDefault();

                    if (domain != null)
                    {
                        domain.Name = evt.Domain.Name;

                        RaisePropertyChanged("Name");
                        RaisePropertyChanged(DomainCollectionPropertyName);
                        RaisePropertyChanged(SelectedDomainPropertyName);
                    }
                }));
            });

            // Page, property, delete and publish events all lead to a full Refresh of the selected
            // domain that keeps the checked items; with no domain selected Refresh does nothing.
            Messenger.Default.Register<ModifyPageEvent>(this, (evt) =>
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    Refresh();
                }));
            });

            Messenger.Default.Register<ModifyPropertyEvent>(this, (evt) =>
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    Refresh();
                }));
            });

            Messenger.Default.Register<DeletePageEvent>(this, (evt) =>
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    Refresh();
                }));
            });

            Messenger.Default.Register<DeletePropertyEvent>(this, (evt) =>
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    Refresh();
                }));
            });

            Messenger.Default.Register<PublishEvent>(this, (evt) =>
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    Refresh();
                }));
            });
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Publish and Refresh are enabled only while a domain is selected; the SelectedDomain
        /// setter re-queries both.
        /// </summary>
        protected override void InitializeCommands()
        {
            PublishAllCommand = new RelayCommand(Publish, CanPublish);
            RefreshCommand = new RelayCommand(Refresh, CanRefresh);
            FilterTextChanged = new RelayCommand<TextChangedEventArgs>(this.FilterTree);
        }

        /// <summary>
        /// Precondition: SelectedDomain is set, which CanPublish enforces when this runs through
        /// PublishAllCommand.
        /// </summary>
        protected virtual void Publish()
        {
            Publish(this.SelectedDomain.Id);
        }

        private bool CanPublish()
        {
            return _selectedDomain != null;
        }

        /// <summary>
        /// Only non-deleted entity nodes open an editor window; group nodes and deleted items
        /// ignore the double click.
        /// </summary>
        private void OpenItem(object node)
        {
            if (node is BaseDomainTreeNodeEntity && !((BaseDomainTreeNodeEntity)node).IsDeleted)
                WindowManager.OpenEntityWindow(((BaseDomainTreeNodeEntity)node).Entity, false, false);
        }

        private void ShowDeletedItems()
        {
            FilterSettings.ShowEntitiesDeleted = !FilterSettings.ShowEntitiesDeleted;
        }

        private void ShowPublishedItems()
        {
            FilterSettings.ShowEntitiesPublished = !FilterSettings.ShowEntitiesPublished;
        }

        /// <summary>
        /// Sets IsSelectedForPublish on the top-level DomainTree entries only, alternating between
        /// checking and unchecking them all regardless of what was checked before.
        /// </summary>
        private void SelectUnselect()
        {
            _selectAllNodes = !_selectAllNodes;
            foreach (var baseDomainTreeNode in RootsCollection)
            {
                baseDomainTreeNode.IsSelectedForPublish = _selectAllNodes;
            }
        }

        /// <summary>
        /// Stores the text box content in the shared filter settings; nodes read it when computing
        /// their Visibility, as DomainTreeNodePageMetadata does.
        /// </summary>
        private void FilterTree(TextChangedEventArgs e)
        {
            FilterSettings.FilterText = ((TextBox)e.Source).Text;
        }

        /// <summary>
        /// Records the checked entities of the current tree before reloading, so a reload triggered
        /// by an outside change keeps the user's choices. Only the first root is walked, since
        /// OnOxygenGetPublicationEntities clears RootsCollection and adds a single DomainTree.
        /// </summary>
        protected virtual void Refresh()
        {
            if (_selectedDomain != null)
            {
                _selectedNodes = new List<IOxygenEntity>();
                if (RootsCollection.Count > 0)
                {
                    GetSelectedItems(_selectedNodes, RootsCollection[0].Children);
                }

                LoadEntities(_selectedDomain.Id);
            }
        }

        private bool CanRefresh()
        {
            return _selectedDomain != null;
        }

        /// <summary>
        /// Receives the domain list reply. Service errors and caught exceptions are rethrown on the
        /// dispatcher as BusinessException or GuiException, moving them from the callback thread
        /// onto the UI thread, and the client is closed in every case.
        /// </summary>
        protected override void OnOxygenDomainListInitialized(IAsyncResult asyncResult)
        {
            OxygenDomainServiceClient asyncClient = null;

            try
            {
                asyncClient = (OxygenDomainServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<List<OxygenAdminDomain>> result = asyncClient.EndGetOxygenListEntity(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), result.Error);
                }
                else
                {
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        // Cleared first so a repeated load replaces the list instead of appending
                        // to it; domains are added sorted by name.
                        DomainCollection.Clear();

                        foreach (OxygenAdminDomain domain in result.Result.OrderBy(d => d.Name))
                        {
                            DomainCollection.Add(domain);
                            IsDirty = false;
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<Exception>((error) =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                Log.Info("PublicationViewModel - End OnOxygenDomainListInitialized");
                OxygenClientHelper<OxygenDomainServiceClient>.CloseClient(asyncClient);
            }
        }

        /// <summary>
        /// Depth-first walk: group nodes recurse into their Children, and a leaf entity is
        /// collected only when it is both publish-enabled and checked. Example: a group holding a
        /// checked enabled page and a checked disabled page yields only the first.
        /// </summary>
        private void GetSelectedItems(List<IOxygenEntity> lst, SortedObservableCollection<BaseDomainTreeNode> child)
        {
            foreach (BaseDomainTreeNode nodes in child)
            {
                if (nodes is BaseDomainTreeNodeWithChildren)
                    GetSelectedItems(lst, ((BaseDomainTreeNodeWithChildren)nodes).Children);
                else if (nodes is BaseDomainTreeNodeEntity && nodes.IsPublishEnabled)
                {
                    if (nodes.IsSelectedForPublish)
                        lst.Add(((BaseDomainTreeNodeEntity)nodes).Entity);
                }
            }
        }

        /// <summary>
        /// Overload for collections typed as group nodes, which can only recurse; the compiler
        /// picks between the two overloads by the element type of the collection passed.
        /// </summary>
        private void GetSelectedItems(List<IOxygenEntity> lst, SortedObservableCollection<BaseDomainTreeNodeWithChildren> child)
        {
            foreach (BaseDomainTreeNodeWithChildren nodes in child)
            {
                GetSelectedItems(lst, nodes.Children);
            }
        }

        /// <summary>
        /// Nothing is sent when no leaf is checked, and the user gets a warning instead. A new task
        /// id is taken before the call, so a load reply started earlier is discarded when it
        /// arrives.
        /// </summary>
        public void Publish(int idDomain)
        {
            _IdDomain = idDomain;
            List<IOxygenEntity> lst = new List<IOxygenEntity>();
            if (RootsCollection.Count > 0)
            {
                GetSelectedItems(lst, RootsCollection[0].Children);
            }
            if (lst.Count > 0)
            {
                Log.Info("PublicationViewModel / Begin Publish");

                try
                {
                    _currentTaskId = Guid.NewGuid();

                    OxygenPublicationRestoreServiceClient asyncClient = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();
                    // The request carries the checked entities and the current user's date from
                    // the application client.
                    PublishEntitiesParameters parameters = new PublishEntitiesParameters(lst, OxygenApplication.Current.AppClient.CurrentUserDate);
                    asyncClient.BeginPublishEntities(parameters, _currentTaskId, new AsyncCallback(OnPublishEntitiesInitialized), asyncClient);
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        WindowManager.GetView(this).ShowSavingAdorner();
                    }));
                }
                catch (Exception ex)
                {
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        MsgBoxService.ShowError(ex.Message);
                    }));
                }
            }
            else
            {
                MsgBoxService.ShowWarning("No item to publish");
            }
        }

        /// <summary>
        /// The domain is reloaded only when the reply belongs to the latest task and was not
        /// cancelled; if a LoadEntities started after this publish, its id has replaced
        /// _currentTaskId and the reload is skipped here. The saving adorner is hidden and the
        /// client closed whatever the outcome.
        /// </summary>
        private void OnPublishEntitiesInitialized(IAsyncResult asyncResult)
        {
            var asyncClient = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();

            try
            {
                asyncClient = (OxygenPublicationRestoreServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<object> result = asyncClient.EndPublishEntities(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), result.Error);
                }
                else
                {
                    if (result.TaskId == _currentTaskId && !result.Cancelled)
                    {
                        _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                        {
                            LoadEntities(_IdDomain);
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<Exception>((error) =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                Log.Info("PublicationViewModel - End OnPublishEntitiesInitialized");

                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    WindowManager.GetView(this).HideAdorner();
                }));

                OxygenClientHelper<OxygenPublicationRestoreServiceClient>.CloseClient(asyncClient);
            }
        }

        /// <summary>
        /// Mirrors GetSelectedItems: it walks the rebuilt tree and checks each leaf whose entity
        /// matches one in lst by both Id and DataType, so entities of different types that share an
        /// Id are not confused. Leaves with no match keep their current state.
        /// </summary>
        private void SetSelectedItems(SortedObservableCollection<BaseDomainTreeNode> child, List<IOxygenEntity> lst)
        {
            foreach (BaseDomainTreeNode nodes in child)
            {
                if (nodes is BaseDomainTreeNodeWithChildren)
                    SetSelectedItems(((BaseDomainTreeNodeWithChildren)nodes).Children, lst);
                else if (nodes is BaseDomainTreeNodeEntity)
                {
                    var entity = ((BaseDomainTreeNodeEntity)nodes).Entity;

                    if (lst.Where(e => e.Id == entity.Id && e.DataType == entity.DataType).FirstOrDefault() != null)
                        nodes.IsSelectedForPublish = true;
                }
            }
        }

        private void SetSelectedItems(SortedObservableCollection<BaseDomainTreeNodeWithChildren> child, List<IOxygenEntity> lst)
        {
            foreach (BaseDomainTreeNodeWithChildren nodes in child)
            {
                SetSelectedItems(nodes.Children, lst);
            }
        }

        /// <summary>
        /// The publication screen loads the entities of a domain through LoadEntities; it holds no
        /// single entity to get by id.
        /// </summary>
        public override void GetEntity(int id)
        {
        }

        /// <summary>
        /// Starts the asynchronous fetch of the domain's publication entities under a fresh task
        /// id; only the reply carrying the latest id rebuilds the tree. The view may not be
        /// registered yet, hence the null check before showing the loading adorner.
        /// </summary>
        public void LoadEntities(int idDomain)
        {
            Log.Info("PublicationViewModel - Begin LoadEntities");

            try
            {
                _currentTaskId = Guid.NewGuid();

                OxygenPublicationRestoreServiceClient asyncClient = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();
                GetPublishRestoreParameters parameters = new GetPublishRestoreParameters(idDomain);
                asyncClient.BeginGetPublicationEntities(parameters, _currentTaskId, new AsyncCallback(OnOxygenGetPublicationEntities), asyncClient);

                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    if (WindowManager.GetView(this) != null)
                    {
                        WindowManager.GetView(this).ShowLoadingAdorner();
                    }
                }));
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    MsgBoxService.ShowError(ex.Message);
                }));
            }
        }

        /// <summary>
        /// The tree is rebuilt on the dispatcher at Normal priority. The task id check runs there,
        /// not on the callback thread, so it compares against the value current when the UI
        /// processes the reply. Example: loads A then B are started; A's reply finds B's id in
        /// _currentTaskId and returns without touching the tree.
        /// </summary>
        private void OnOxygenGetPublicationEntities(IAsyncResult asyncResult)
        {
            OxygenPublicationRestoreServiceClient asyncClient = null;

            try
            {
                asyncClient = (OxygenPublicationRestoreServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<List<BaseOxygenContextualEntity>> result = asyncClient.EndGetPublicationEntities(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), result.Error);
                }
                else
                {
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        if (result.TaskId != _currentTaskId)
                        {
                            return;
                        }

                        RootsCollection.Clear();

                        // Built from SelectedDomain as it stands now together with the returned
                        // entities, and given the shared FilterSettings so the toggles and filter
                        // text apply to the new nodes.
                        DomainTree dt = new DomainTree(SelectedDomain, result.Result, FilterSettings);
                        RootsCollection.Add(dt);

                        // Restores the check marks that Refresh captured before this reload.
                        SetSelectedItems(RootsCollection[0].Children, _selectedNodes);
                    }));
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action<Exception>((error) =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                // Hides the loading adorner even when the call failed or the reply was stale.
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    WindowManager.HideAdorner(this);
                }));

                Log.Info("PublicationViewModel - End LoadEntities");
                OxygenClientHelper<OxygenPublicationRestoreServiceClient>.CloseClient(asyncClient);
            }
        }
        #endregion
    }

}
