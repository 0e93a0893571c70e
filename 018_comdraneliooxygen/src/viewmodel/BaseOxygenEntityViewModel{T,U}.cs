/*
 * Generic base view model for editing one admin entity of type T through a service client of type
 * U, with get, save and delete run as asynchronous service calls. Each of these stamps a fresh
 * _currentTaskId and begins the call with the client as async state. Its callback ends the call,
 * applies the result only when the task id matches and the call was not cancelled, then closes the
 * client. UI work from callbacks, such as adorners, message boxes and rethrown faults, is posted
 * to the dispatcher at ApplicationIdle. Command availability depends on IsProduction and on the
 * entity's Id and DataType.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.business.admin;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Windows.Threading;
using com.dranelio.oxygen.admin.exceptions;
using com.dranelio.toolkit.wpf.exception;

namespace com.dranelio.oxygen.viewmodel
{
    public abstract class BaseOxygenEntityViewModel<T, U> : BaseOxygenEntityViewModel
        where T : BaseOxygenAdminEntity, IOxygenSearchable
        where U : class, IBaseOxygenEntityService<T>, ISecuredClient, new()
    {
        #region Attributes
        /// <summary>
        /// Started by GetEntity and stopped in the finally block of OnOxygenEndGetEntity to log how
        /// long the get took.
        /// </summary>
        private Stopwatch _watch;

        /// <summary>
        /// Backing field for OxygenEntity. Writing it directly bypasses the setter, so
        /// _weakTypedEntity, the window manager and change notification are not updated.
        /// </summary>
        protected T _oxygenEntity;
        private bool _isEnabled = true;
        private bool _isToolbarVisible = true;
        
        /// <summary>
        /// Last id passed to GetEntity. GetCommand fetches this id again.
        /// </summary>
        private int _idSearched;

        #endregion

        #region Public Properties
        public T OxygenEntity
        {
            get { return _oxygenEntity; }
            // Assigning a value that != reports as the current entity does nothing. Otherwise the
            // base class's weakly typed copy is updated, the window manager is told about the old
            // entity, and OnOxygenEntityChanged raises notification.
            set
            {
                if (value != _oxygenEntity)
                {
                    // Kept so the window manager receives the previous entity after both fields
                    // already hold the new one.
                    T oldEntity = _oxygenEntity;
                    _oxygenEntity = value;
                    _weakTypedEntity = value;
                    WindowManager.OnEntityChanged(this, oldEntity);
                    OnOxygenEntityChanged();
                }
            }
        }

        public const string IsEnabledPropertyName = "IsEnabled";
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    RaisePropertyChanged(IsEnabledPropertyName, true);
                }
            }
        }

        /// <summary>
        /// These visibility properties read OxygenEntity directly and raise no notification of
        /// their own here; they require OxygenEntity to be non-null.
        /// </summary>
        public bool IsReloadButtonVisible
        {
            get { return OxygenEntity.Id != -1; }
        }

        public bool IsDeleteButtonVisible
        {
            get { return OxygenEntity.DataType != OxygenDataType.NewEntity; }
        }

        public bool IsBookmarkButtonVisible
        {
            get { return OxygenEntity.Id != -1; }
        }

        public bool IsPublishButtonVisible
        {
            get { return false; }
        }

        public bool IsShowProdDevButtonVisible
        {
            get
            {
                return OxygenEntity.DataType != OxygenDataType.NewEntity
                    && OxygenEntity.DataType != OxygenDataType.DynamicData
                    && OxygenEntity.DataType != OxygenDataType.StaticData;
            }
        }

        public const string IsToolbarVisiblePropertyName = "IsToolbarVisible";

        public bool IsToolbarVisible
        {
            get { return _isToolbarVisible; }
            set
            {
                if (_isToolbarVisible != value)
                {
                    _isToolbarVisible = value;
                    RaisePropertyChanged(IsToolbarVisiblePropertyName);
                }
            }
        }
        #endregion

        #region Commands

        public RelayCommand NewCommand
        {
            get;
            private set;
        }

        public RelayCommand GetCommand
        {
            get;
            private set;
        }

        public RelayCommand SaveCommand
        {
            get;
            private set;
        }

        public RelayCommand DeleteCommand
        {
            get;
            private set;
        }

        public RelayCommand AddToBookmarkCommand
        {
            get;
            private set;
        }

        public RelayCommand ReloadCommand
        {
            get;
            private set;
        }

        public RelayCommand PublishCommand
        {
            get;
            private set;
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Listens to its own PropertyChanged so that IsDirty changes reach the window manager;
        /// RemoveEventHandler detaches this handler again.
        /// </summary>
        public BaseOxygenEntityViewModel() : base()
        {
            PropertyChanged += BaseOxygenEntityViewModel_PropertyChanged;
        }

        public override void RemoveEventHandler()
        {
            base.RemoveEventHandler();
            PropertyChanged -= BaseOxygenEntityViewModel_PropertyChanged;
        }
        #endregion

        #region Private methods
        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            NewCommand = new RelayCommand(NewEntity, CanCreateNewEntity);
            // The lambda reads _idSearched when the command runs, not when it is created, so it
            // fetches the id most recently passed to GetEntity.
            GetCommand = new RelayCommand(() => GetEntity(_idSearched), CanGetEntity);
            // A normal save checks modification info and does not force the save.
            SaveCommand = new RelayCommand(() => SaveEntity(true, false), CanSaveEntity);
            DeleteCommand = new RelayCommand(DeleteEntity, CanDeleteEntity);
            ReloadCommand = new RelayCommand(ReloadEntity, CanReloadEntity);
            AddToBookmarkCommand = new RelayCommand(AddToBookmark, CanAddToBookmark);
            PublishCommand = new RelayCommand(PublishEntity, CanPublishEntity);
            ShowProdDevCommand = new RelayCommand(ShowProdDevEntity, CanShowProdDevEntity);
        }

        private void BaseOxygenEntityViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Matches the literal name "IsDirty", so it depends on that exact string being raised.
            if (e.PropertyName == "IsDirty")
            {
                WindowManager.OnIsDirtyChanged(this);
            }
        }

        /// <summary>
        /// Overrides should call base to keep the log entry and the OxygenEntity notification.
        /// </summary>
        protected virtual void OnOxygenEntityChanged()
        {
            Log.Info("BaseOxygenEntityViewModel - OnOxygenEntityChanged" + OxygenEntity.ToString());
            RaisePropertyChanged("OxygenEntity");
        }

        /// <summary>
        /// Asks the UI to re-query CanExecute for save, delete, reload, bookmark and publish, whose
        /// predicates depend on IsProduction or the entity; OnIsProductionChanged calls it.
        /// </summary>
        private void RefreshCommands()
        {
            SaveCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
            ReloadCommand.RaiseCanExecuteChanged();
            AddToBookmarkCommand.RaiseCanExecuteChanged();
            PublishCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Get

        public override void GetEntity(int id)
        {
            // OxygenEntity must already be non-null here, because it is logged before anything is
            // fetched.
            Log.Info("BaseOxygenEntityViewModel - GetEntity (" + OxygenEntity.ToString() + ")");
            _watch = Stopwatch.StartNew();

            try
            {
                _idSearched = id;

                // Subclasses can refuse the fetch by returning false from BeforeGetEntity.
                if (BeforeGetEntity(id))
                {
                    U client = GetServiceClient();

                    // Each request gets a new task id. The callback ignores any result whose
                    // TaskId differs, so of overlapping requests only the latest can update the
                    // entity.
                    _currentTaskId = Guid.NewGuid();
                    var p = new GetEntityParameters(id, IsProduction);
                    // The client is passed as async state so the callback can end the call on it
                    // and close that same client.
                    client.BeginGetOxygenEntity(p, _currentTaskId, OnOxygenEndGetEntity, client);

                    // The loading adorner is shown at idle priority, and only if a view is
                    // registered for this view model.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                    {
                        if (WindowManager.GetView(this) != null)
                        {
                            WindowManager.GetView(this).ShowLoadingAdorner();
                        }
                    }));
                }
                else
                {
                    // The warning and the window close are queued at the same priority, so they
                    // run in that order.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                        MsgBoxService.ShowWarning("Access forbidden")));
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                        WindowManager.CloseEntityWindow()));
                }
            }
            catch (Exception ex)
            {
                // Failures while starting the request are shown as an error message.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                    MsgBoxService.ShowError(ex.Message)));
            }
        }

        /// <summary>
        /// Completion callback of the get request; UI actions are posted to the dispatcher rather
        /// than run directly here.
        /// </summary>
        private void OnOxygenEndGetEntity(IAsyncResult asyncResult)
        {
            // Becomes true only when a current, uncancelled, non-null result is applied. For
            // errors, stale task ids, cancellations and null results, the finally block queues
            // CloseUnknowEntityWindow.
            bool closeStateWindow = false;
            U client = null;

            try
            {
                client = (U)asyncResult.AsyncState;
                AsyncWcfResult<T> result = client.EndGetOxygenEntity(asyncResult);
                if (result.Error != null)
                {

                    // The fault is rethrown as a BusinessException inside a dispatcher callback,
                    // so it is raised on the UI thread rather than in this callback.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<ExceptionFault>)((error) =>
                        { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                }
                else if (result.TaskId == _currentTaskId && !result.Cancelled && result.Result != null)
                {
                    closeStateWindow = true;
                    // The entity is replaced directly in the callback. AfterGetEntity, which
                    // clears IsDirty, is queued to run afterwards.
                    OxygenEntity = result.Result;

                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                    {
                        AfterGetEntity();
                    }));
                }
            }
            catch (Exception e)
            {
                // Exceptions raised while ending the call are wrapped in GuiException and thrown
                // from the dispatcher.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)((error) =>
                    { throw new GuiException(error); }), e);
            }
            finally
            {
                _watch.Stop();
                // Runs for every outcome. It logs the new entity on success and the previous one
                // otherwise.
                Log.Info("BaseOxygenEntityViewModel - End GetEntity - TimeTaken {0} (" + OxygenEntity.ToString() + ")", _watch.Elapsed);

                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                {
                    WindowManager.HideAdorner(this);
                }));

                // Closes the client used for this request whatever the outcome.
                CloseServiceClient(client);

                if (!closeStateWindow)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)CloseUnknowEntityWindow);
                }
            }
        }

        /// <summary>
        /// Hook for subclasses. Returning false makes GetEntity warn "Access forbidden" and close
        /// the window instead of fetching.
        /// </summary>
        protected virtual bool BeforeGetEntity(int id)
        {
            return true;
        }

        /// <summary>
        /// Runs on the dispatcher after a successful get. Clearing IsDirty marks the freshly loaded
        /// entity as unmodified; overrides should call base.
        /// </summary>
        protected virtual void AfterGetEntity()
        {
            ReloadCommand.RaiseCanExecuteChanged();
            IsDirty = false;
        }

        private bool CanGetEntity()
        {
            return true;
        }

        private void CloseUnknowEntityWindow()
        {
            WindowManager.CloseUnknownEntityWindow(this);
        }

        #endregion

        #region Save
        /// <summary>
        /// checkModification becomes the parameters' CheckModificationInfo, and forceSave is passed
        /// to the request. SaveCommand uses (true, false); the overwrite after a version conflict
        /// uses (false, true).
        /// </summary>
        protected virtual void SaveEntity(bool checkModification, bool forceSave)
        {
            Log.Info("BaseOxygenEntityViewModel - Start Saving " + OxygenEntity.ToString());

            // BeforeSaveEntity shows its warning directly, not through the dispatcher.
            if (BeforeSaveEntity())
            {
                U client = GetServiceClient();

                // Replaces the task id of any get, save or delete still in flight, so their
                // callbacks ignore the successful results for the older id.
                _currentTaskId = Guid.NewGuid();
                
                try
                {
                    SaveOxygenEntityParameters<T> p = new SaveOxygenEntityParameters<T>(OxygenEntity, forceSave, OxygenApplication.Current.AppClient.AppUser.AdminEquinoxeUser);
                    p.CheckModificationInfo = checkModification;
                    // The client travels as async state, so OnOxygenEntitySaved ends the call on
                    // it and closes it.
                    client.BeginSaveOxygenEntity(p, _currentTaskId, OnOxygenEntitySaved, client);

                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                    {
                        WindowManager.GetView(this).ShowSavingAdorner();
                    }));
                }
                catch (Exception ex)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                        MsgBoxService.ShowError(ex.Message)));
                }
            }
        }

        /// <summary>
        /// Completion callback of the save request. Errors are handled whatever their task id;
        /// successes only for the current, uncancelled task.
        /// </summary>
        private void OnOxygenEntitySaved(IAsyncResult asyncResult)
        {
            U client = null;

            try
            {
                client = (U)asyncResult.AsyncState;
                AsyncWcfResult<SaveOxygenEntityResult<T>> result = client.EndSaveOxygenEntity(asyncResult);

                if (result.Error != null)
                {
                    // HandleErrorsOnSave may consume the fault. Otherwise it is rethrown as a
                    // BusinessException on the dispatcher.
                    bool isErrorHandled = HandleErrorsOnSave(result.Error);

                    if (!isErrorHandled)
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<ExceptionFault>)((error) => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                    }
                }
                else if (result.TaskId == _currentTaskId && !result.Cancelled)
                {
                    // The entity returned by the service replaces the local one through the
                    // setter. AfterSaveEntity then queues the IsDirty reset.
                    OxygenEntity = result.Result.OxygenEntity;                   

                    AfterSaveEntity();
                }
            }
            catch (Exception e)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)((error) =>
                    { throw new GuiException(error); }), e);
            }
            finally
            {
                Log.Info("BaseOxygenEntityViewModel - End Saving " + OxygenEntity.ToString());

                // The saving adorner is hidden for every outcome, including stale or cancelled
                // results.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                {
                    WindowManager.GetView(this).HideAdorner();
                }));

                CloseServiceClient(client);
            }
        }

        /// <summary>
        /// Recognises a version conflict by the full type name of
        /// OxygenLastVersionConflictException and asks whether to overwrite. Yes calls
        /// SaveEntity(false, true), which skips the modification check and forces the save. Returns
        /// true for that fault so the caller does not rethrow it, and false for any other fault.
        /// </summary>
        protected virtual bool HandleErrorsOnSave(ExceptionFault error)
        {
            bool isErrorHandled = false;
            if(error.Type == typeof(OxygenLastVersionConflictException).FullName)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                {
                    if (MsgBoxService.AskYesNo("Save", "This entity was already saved by another user.", "Do you want to overwrite it ?"))
                    {
                        SaveEntity(false, true);
                    }
                }));
                isErrorHandled = true;
            }

            return isErrorHandled;
        }

        /// <summary>
        /// Saving is allowed when the user can create or update the entity's feature. Only when
        /// both rights are denied does it warn and return false.
        /// </summary>
        protected virtual bool BeforeSaveEntity()
        {
            var rightManager = OxygenApplication.Current.AppClient.AppRightsManager;
            var feature = rightManager.GetFeatureByAdminDataType(OxygenEntity.DataType);

            if (!rightManager.CanCreateFeature(feature) && !rightManager.CanUpdateFeature(feature))
            {
                string title = "Not enough right";
                string msg = string.Format("You don't have enough right to modify entity of type '{0}'.", OxygenEntity.DataType);
                MsgBoxService.ShowWarning(title, msg);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Queued to the dispatcher because the save callback calls it.
        /// </summary>
        protected virtual void AfterSaveEntity()
        {
            _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
            {
                ReloadCommand.RaiseCanExecuteChanged();
                IsDirty = false;
            }));
        }

        /// <summary>
        /// Saving is disabled in Production mode.
        /// </summary>
        private bool CanSaveEntity()
        {
            return !IsProduction;
        }

        #endregion

        #region Reload
        /// <summary>
        /// Runs GetEntity again with the current id; an Id of -1 does nothing.
        /// </summary>
        protected virtual void ReloadEntity()
        {
            if (OxygenEntity.Id != -1)
            {
                GetEntity(OxygenEntity.Id);
            }
        }

        protected virtual bool CanReloadEntity()
        {
            return OxygenEntity.Id != -1;
        }
        #endregion

        #region Bookmark

        /// <summary>
        /// Creates a new ViewModelLocator to reach the bookmark tool's collection. Each call
        /// appends a new bookmark built from the entity's name, id and data type.
        /// </summary>
        protected virtual void AddToBookmark()
        {
            if (OxygenEntity.Id != -1)
            {
                ObservableCollection<IBookMarkEntity> boomarksItemsSource = new ViewModelLocator().BookmarkToolVM.BookmarkCollection;

                IBookMarkEntity bookmarkEntity = new BookMarkO2Entity(OxygenEntity.Name, OxygenEntity.Id, OxygenEntity.DataType, false, string.Empty);
                boomarksItemsSource.Add(bookmarkEntity);
            }
        }

        protected virtual bool CanAddToBookmark()
        {
            return OxygenEntity.Id != -1 && !IsProduction;
        }

        #endregion

        #region New

        /// <summary>
        /// Empty in this class; subclasses provide what NewCommand does.
        /// </summary>
        protected virtual void NewEntity()
        {
        }

        private bool CanCreateNewEntity()
        {
            return true;
        }
        #endregion

        #region Delete
        /// <summary>
        /// After the rights check, an entity with Id -1 is not sent to the service and only
        /// AfterDeleteEntity is queued. Otherwise the request carries the id, the current user and
        /// the entity's ModificationInfo.
        /// </summary>
        protected virtual void DeleteEntity()
        {
            Log.Info("BaseOxygenEntityViewModel - Start Deleting " + OxygenEntity.ToString());
            if (BeforeDeleteEntity())
            {
                if (OxygenEntity.Id != -1)
                {
                    try
                    {
                        var p = new DeleteOxygenEntityParameters<T>(OxygenEntity.Id, OxygenApplication.Current.AppClient.CurrentUserListable, true, OxygenEntity.ModificationInfo);

                        // A new task id makes OnOxygenEntityDeleted ignore the successful result
                        // of any earlier request.
                        _currentTaskId = Guid.NewGuid();
                        U client = GetServiceClient();
                        client.BeginDeleteAdminEntity(p, _currentTaskId, OnOxygenEntityDeleted, client);
                    }
                    catch (Exception ex)
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                            MsgBoxService.ShowError(ex.Message)));
                    }
                }
                else
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() =>
                        { AfterDeleteEntity(); }));
                }
            }
        }

        /// <summary>
        /// Warns and returns false when the user lacks delete rights for the entity's feature.
        /// </summary>
        protected virtual bool BeforeDeleteEntity()
        {
            var rightManager = OxygenApplication.Current.AppClient.AppRightsManager;
            var feature = rightManager.GetFeatureByAdminDataType(OxygenEntity.DataType);

            if (!rightManager.CanDeleteFeature(feature))
            {
                string title = "Not enough right";
                string msg = string.Format("You don't have enough right to delete entity of type '{0}'.", OxygenEntity.DataType);
                MsgBoxService.ShowWarning(title, msg);
                return false;
            }
            return true;
        }

        protected virtual void AfterDeleteEntity()
        {
        }

        /// <summary>
        /// Completion callback of the delete request. Faults are rethrown on the dispatcher; a
        /// current, uncancelled result closes the window.
        /// </summary>
        private void OnOxygenEntityDeleted(IAsyncResult asyncResult)
        {
            U client = null;

            try
            {
                client = (U)asyncResult.AsyncState;
                AsyncWcfResult<DeleteOxygenEntityResult> result = client.EndDeleteAdminEntity(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<ExceptionFault>)((error) =>
                        { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                }
                else if (result.TaskId == _currentTaskId && !result.Cancelled)
                {
                    // Queued at Normal priority, which the dispatcher runs before the
                    // ApplicationIdle work queued elsewhere.
                    _dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                        { 
                            // Closes the window of this entity, then runs the subclass hook.
                            WindowManager.CloseEntityWindow(_oxygenEntity);
                            AfterDeleteEntity();
                        }));                        
                }
            }
            catch (Exception e)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)((error) =>
                    { throw new GuiException(error); }), e);
            }
            finally
            {
                Log.Info("BaseOxygenEntityViewModel - End Deleting " + OxygenEntity.ToString());

                // Closes the client used for this request whatever the outcome.
                CloseServiceClient(client);
            }
        }

        /// <summary>
        /// Deleting is disabled in Production mode and for entities of type NewEntity.
        /// </summary>
        private bool CanDeleteEntity()
        {
            return !IsProduction && OxygenEntity.DataType != OxygenDataType.NewEntity;
        }

        #endregion

        #region Publish

        /// <summary>
        /// Empty in this class; subclasses provide what PublishCommand does.
        /// </summary>
        protected virtual void PublishEntity()
        {
        }

        /// <summary>
        /// Needs publish rights for the entity's feature and non-production mode.
        /// </summary>
        protected virtual bool CanPublishEntity()
        {
            var rightManager = OxygenApplication.Current.AppClient.AppRightsManager;
            var feature = rightManager.GetFeatureByAdminDataType(OxygenEntity.DataType);

            return rightManager.CanPublishFeature(feature) && !IsProduction;
        }
        #endregion

        #region Prod/Dev

        /// <summary>
        /// Switching mode disables editing in Production (IsEnabled false) and refreshes the
        /// command states.
        /// </summary>
        protected override void OnIsProductionChanged()
        {
            base.OnIsProductionChanged();

            IsEnabled = !IsProduction;

            RefreshCommands();
        }

        /// <summary>
        /// Works only for published entities, those with PublicationInfo set. With unsaved changes
        /// the user must confirm first. IsProduction then flips, and the entity is fetched again in
        /// the new mode, because GetEntity passes IsProduction in its parameters.
        /// </summary>
        protected void ShowProdDevEntity()
        {
            bool proceed = true;
            if (OxygenEntity.PublicationInfo != null)
            {
                if (IsDirty)
                {
                    proceed = MsgBoxService.AskYesNo("Warning", "Unsaved: " + OxygenEntity.Name + ", data will be lost!", "Do you want to continue ?");
                }

                if (proceed)
                {
                    IsProduction = !IsProduction;
                    GetEntity(OxygenEntity.Id);
                }
            }
            else
            {
                MsgBoxService.ShowWarning("Entity not published.");
            }
        }

        /// <summary>
        /// Returns false in this class, so ShowProdDevCommand stays disabled unless a subclass
        /// overrides this.
        /// </summary>
        protected virtual bool CanShowProdDevEntity()
        {
            return false;
        }
        #endregion

        #region Tools
        /// <summary>
        /// Typed wrappers over the base class's generic client helpers, fixed to client type U.
        /// </summary>
        protected void CloseServiceClient(U client)
        {
            base.CloseServiceClient<U>(client);
        }

        protected U GetServiceClient()
        {
            return base.GetServiceClient<U>();
        }
        #endregion
    }
}
