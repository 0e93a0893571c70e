/*
 * An abstract leaf node of the domain tree that wraps one contextual entity and turns its fields
 * into display values (name, versions, publication info, domain-count icon and tooltip) for
 * binding. The static factories pick the concrete node subclass from the entity's data type.
 * InitializeCommands wires the open, copy, publish, unpublish, restore and delete-from-production
 * commands. Each of those actions wraps the entity in a one-item list, asks for confirmation where
 * needed, stores a new task id in the inherited _currentTaskId, starts an asynchronous service
 * call with the client as state and shows the publication adorner. The matching completion
 * callback ends the call, posts any error to the dispatcher, and refreshes only if its task id is
 * still current. Finally it hides the adorner and closes the client.
 */
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit.wpf.exception;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using com.dranelio.oxygen.message;
using com.dranelio.url.v6;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.logging;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.asynchronous.wcf;
using System.ServiceModel;
using System.Windows.Threading;
using com.dranelio.wcf.oxygen.admin.clients;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Globalization;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.viewmodel.publication;

namespace com.dranelio.oxygen.viewmodel.tools

{
    public abstract class BaseDomainTreeNodeEntity : BaseDomainTreeNode
    {
        #region consts

        /// <summary>
        /// The <see cref="IconName" /> property's name.
        /// </summary>
        public const string IconNamePropertyName = "IconName";
        /// <summary>
        /// The <see cref="IconVisible" /> property's name.
        /// </summary>
        public const string IconVisiblePropertyName = "IconVisible";
        /// <summary>
        /// The <see cref="IsSelectedForPublish" /> property's name.
        /// </summary>
        public const string IsSelectedForPublishPropertyName = "IsSelectedForPublish";

        /// <summary>
        /// Passed by each completion callback to RefreshScreen to say which operation just
        /// finished; the base RefreshScreen ignores it, so only overrides can act on it.
        /// </summary>
        public enum PublicationType
        {
            Publish,
            Unpublish,
            RestoreBackupToProd,
            RestoreProdToDev,
            DeleteProd
        }
        #endregion

        #region properties

        /// <summary>
        /// Set only through the private Entity setter, which only the constructor calls.
        /// </summary>
        private BaseOxygenContextualEntity _entity;
        private string _iconname = string.Empty;
        /// <summary>
        /// Starts true; the IconName getter sets it to false when there is no entity and nothing
        /// here sets it back.
        /// </summary>
        private bool _iconvisible = true;

        /// <summary>
        /// The node entity
        /// </summary>
        public BaseOxygenContextualEntity Entity
        {
            get { return _entity; }
            // Private, so the wrapped entity is fixed after construction; the notifications below
            // make bindings re-read the display values derived from it.
            private set
            {
                // Reference comparison: assigning the same instance again raises no notifications.
                if (value != _entity)
                {
                    _entity = value;
                    RaisePropertyChanged(IconNamePropertyName);
                    RaisePropertyChanged(() => Name);
                    RaisePropertyChanged(() => IsDeleted);
                    RaisePropertyChanged(() => Version);
                    RaisePropertyChanged(() => IntegrationVersion);
                    RaisePropertyChanged(() => BackupVersion);
                    RaisePropertyChanged(() => LastPublishedDate);
                    RaisePropertyChanged(() => LastPublishedUser);
                }
            }
        }

        private bool _isSelectedForPublish;

        /// <summary>
        /// The node name
        /// </summary>
        public override string Name
        {
            get
            {
                // Null-safe, unlike Version, IntegrationVersion, BackupVersion and the publication
                // properties, which read Entity without a null check.
                string name = string.Empty;
                if (_entity != null)
                {
                    name = _entity.Name;
                }

                return name;
            }
        }

        /// <summary>
        /// The entity version
        /// </summary>
        public string Version
        {
            get
            {
                // An unset version gives an empty string rather than a text value; for example a
                // version of 3 shows as "3" and none shows as "".
                if (this.Entity.Version != null)
                {
                    return this.Entity.Version.Value.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The entity integration version
        /// </summary>
        public string IntegrationVersion
        {
            get
            {
                if (this.Entity.IntegrationVersion != null)
                {
                    return this.Entity.IntegrationVersion.Value.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The entity backup version
        /// </summary>
        public string BackupVersion
        {
            get
            {
                if (this.Entity.BackupVersion != null)
                {
                    return this.Entity.BackupVersion.Value.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The last publication date
        /// </summary>
        public string LastPublishedDate
        {
            get
            {
                // Empty when the entity has never been published, that is when it has no
                // publication info.
                if (this.Entity.PublicationInfo != null)
                {
                    return this.Entity.PublicationInfo.Date.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The last publication user
        /// </summary>
        public string LastPublishedUser
        {
            get
            {
                if (this.Entity.PublicationInfo != null)
                {
                    // Shows the internal name of the user on the last publication record, not a
                    // display name.
                    return this.Entity.PublicationInfo.User.InternalName.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Chooses a badge from how many domains the entity belongs to, using the same threshold
        /// rule as DomainsCount.
        /// </summary>
        public string IconName
        {
            get
            {

                // offset is the count a domain list must exceed before a badge appears: 1 for
                // plain pages and properties, 0 for the searchable variants.
                int dcount = 0, offset = 1;
                if (this.Entity != null)
                {
                    // Only these five entity types are checked; any other type leaves dcount at 0
                    // and gets the blank icon.
                    if (this.Entity is OxygenAdminPage) { dcount = ((OxygenAdminPage)this.Entity).Domains.Count; }
                    else if (this.Entity is OxygenAdminPageSearchable) { dcount = ((OxygenAdminPageSearchable)this.Entity).Domains.Count; offset = 0; }
                    else if (this.Entity is OxygenAdminProperty) { dcount = ((OxygenAdminProperty)this.Entity).Domains.Count; }
                    else if (this.Entity is OxygenAdminPropertySearchable) { dcount = ((OxygenAdminPropertySearchable)this.Entity).Domains.Count; offset = 0; }
                    else if (this.Entity is OxygenAdminPageMetadataSearchable) { dcount = ((OxygenAdminPageMetadataSearchable)this.Entity).Domains.Count; offset = 0; }

                    // Example: a plain page in 1 domain gives 1 > 1, false, so blank; a searchable
                    // page in 1 domain gives 1 > 0, true, so the first badge; any type in 12
                    // domains gets the second badge.
                    if (dcount > offset)
                    {
                        if (dcount < 10)
                        {
                            return @"/resources/icons/16/Number-1-iconp.png";
                        }

                        return @"/resources/icons/16/Number-2-iconp.png";
                    }
                    else
                    {
                        return @"/resources/icons/16/blank.png"; // empty
                    }
                }
                else
                {
                    // A getter with a side effect: reading the icon while there is no entity hides
                    // it and raises IconVisible's change notification.
                    this.IconVisible = false;
                    return @"/resources/icons/16/blank.png"; // empty
                }
            }
        }

        /// <summary>
        /// Retrieve the domains count
        /// </summary>
        public string DomainsCount
        {
            get
            {
                // Same type checks and threshold as IconName. Example: a plain property in 3
                // domains gives "3", in 1 domain gives "", and a searchable property in 1 domain
                // gives "1".
                int dcount = 0, offset = 1;
                if (this.Entity != null)
                {
                    if (this.Entity is OxygenAdminPage) { dcount = ((OxygenAdminPage)this.Entity).Domains.Count; }
                    else if (this.Entity is OxygenAdminPageSearchable) { dcount = ((OxygenAdminPageSearchable)this.Entity).Domains.Count; offset = 0; }
                    else if (this.Entity is OxygenAdminProperty) { dcount = ((OxygenAdminProperty)this.Entity).Domains.Count; }
                    else if (this.Entity is OxygenAdminPropertySearchable) { dcount = ((OxygenAdminPropertySearchable)this.Entity).Domains.Count; offset = 0; }
                    else if (this.Entity is OxygenAdminPageMetadataSearchable) { dcount = ((OxygenAdminPageMetadataSearchable)this.Entity).Domains.Count; offset = 0; }
                }

                // A null entity leaves dcount at 0, which never exceeds the offset, so the result
                // is empty.
                if (dcount > offset)
                {
                    return (dcount).ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public bool IconVisible
        {
            get { return _iconvisible; }
            set
            {
                // The equality guard keeps repeated sets from raising change notifications.
                if (_iconvisible == value)
                {
                    return;
                }

                _iconvisible = value;
                RaisePropertyChanged(IconVisiblePropertyName);
            }
        }

        public bool IsDeleted
        {
            get
            {
                // A node without an entity counts as not deleted.
                if (this.Entity == null)
                {
                    return false;
                }

                return this.Entity.IsDeleted;
            }
        }

        public bool IsInProduction
        {
            get
            {
                // True only when both versions are set, compare equal and the entity is not
                // deleted. Example: version 4 with integration version 4 gives true; 4 with 3, or
                // either unset, gives false.
                if (this.Entity.Version != null && this.Entity.IntegrationVersion != null &&
                    this.Entity.Version == this.Entity.IntegrationVersion && !this.IsDeleted)
                {
                    return true;
                }

                return false;

            }
        }

        /// <summary>
        /// Visibility follows the inherited IsPublishEnabled flag, the same flag that enables
        /// PublishCurrentItemCommand.
        /// </summary>
        public bool IsPublishCheckboxVisible { get { return IsPublishEnabled; } }

        public override string TooltipValue
        {
            get
            {
                // Builds "Id : <id>" and then one CRLF-separated line per change log in the form
                // "version - user date - message"; Entity must be set.
                var result = new StringBuilder("Id : ");
                result.Append(this.Entity.Id.ToString());

                // Without change logs the tooltip is just the id line.
                if (this.Entity.ChangeLogs != null)
                {
                    foreach (ChangeLog log in this.Entity.ChangeLogs)
                    {
                        result.Append("\r\n").Append(log.Version.ToString()).Append(" - ").Append(log.User.Date).Append(" - ").Append(log.Message);
                    }
                }

                return result.ToString();
            }
        }

        public override bool IsSelectedForPublish
        {
            get
            {
                return _isSelectedForPublish;
            }

            set
            {
                if (_isSelectedForPublish == value)
                {
                    return;
                }

                // For a deleted entity the change is dropped silently unless the filter settings
                // show deleted entities; the old value stays and no notification is raised.
                if (!this.IsDeleted || this.FilterSettings.ShowEntitiesDeleted)
                {
                    _isSelectedForPublish = value;
                    RaisePropertyChanged(IsSelectedForPublishPropertyName);
                }
            }
        }

        public string Directory { get; set; }
        #endregion

        #region constructors
        /// <summary>
        /// The base call passes null and false for its second and fourth arguments, and Entity is
        /// assigned only after the base constructor returns, so during that constructor _entity is
        /// still null.
        /// </summary>
        protected BaseDomainTreeNodeEntity(OxygenAdminDomain Domain, BaseOxygenContextualEntity entity, DomainTreeFilterSettings filterSettings)
            : base(Domain, null, filterSettings, false)
        {
            this.Entity = entity;
        }
        #endregion

        #region static methods
        /// <summary>
        /// Dispatches on DataType: properties become a domain or zone property node depending on
        /// IsDomainProperty, pages and page metadata get their own node types, and any other data
        /// type returns null.
        /// </summary>
        public static BaseDomainTreeNodeEntity Create(OxygenAdminDomain Domain, BaseOxygenContextualEntity entity, DomainTreeFilterSettings filterSettings)
        {
            BaseDomainTreeNodeEntity result = null;

            if (entity.DataType == OxygenDataType.Property)
            {
                // The cast requires a Property-typed entity to be an OxygenAdminProperty at
                // runtime; any other runtime type throws InvalidCastException.
                if (((OxygenAdminProperty)entity).IsDomainProperty)
                {
                    result = new DomainTreeNodeProperty(Domain, entity, filterSettings);
                }
                else
                {
                    result = new DomainTreeNodeZoneProperty(Domain, entity, filterSettings);
                }
            }

            // The checks are separate ifs, but DataType holds one value, so at most one branch
            // assigns result.
            if (entity.DataType == OxygenDataType.Page)
            {
                result = new DomainTreeNodePage(Domain, entity, filterSettings);
            }

            if (entity.DataType == OxygenDataType.PageMetadata)
            {
                result = new DomainTreeNodePageMetadata(Domain, entity, filterSettings);
            }

            return result;
        }

        /// <summary>
        /// Create an entity node based on the oxygen entity depending of the domain results
        /// </summary>
        /// <param name="Domain">Domain containing the entity</param>
        /// <param name="entity">Oxygen entity</param>
        /// <returns>Node based on the entity</returns>
        public static BaseDomainTreeNodeEntity ResultsCreate(OxygenAdminDomain Domain, BaseOxygenContextualEntity entity, DomainTreeFilterSettings filterSettings)
        {
            // Same dispatch as Create, but builds the results-tree node types and expects property
            // entities to be OxygenAdminPropertySearchable, so passing a plain OxygenAdminProperty
            // here throws InvalidCastException.
            BaseDomainTreeNodeEntity result = null;

            if (entity.DataType == OxygenDataType.Property)
            {
                if (((OxygenAdminPropertySearchable)entity).IsDomainProperty)
                {
                    result = new ResultsTreeNodeProperty(Domain, entity, filterSettings);
                }
                else
                {
                    result = new ResultsTreeNodeZoneProperty(Domain, entity, filterSettings);
                }
            }

            if (entity.DataType == OxygenDataType.Page)
            {
                result = new ResultsTreeNodePage(Domain, entity, filterSettings);
            }

            if (entity.DataType == OxygenDataType.PageMetadata)
            {
                result = new ResultTreeNodePageMetadata(Domain, entity, filterSettings);
            }

            return result;
        }
        #endregion

        #region methods
        protected override void InitializeCommands()
        {
            // Base commands are set up first, then the entity-specific commands are assigned.
            base.InitializeCommands();

            // Opening the development view has no can-execute check; the production view is gated
            // by CanOpenItemProduction.
            this.OpenCommand = new RelayCommand(() =>
            {
                OpenItem(false);
            }
            );

            this.CopyCommand = new RelayCommand(CopyPageProperty);

            this.OpenEntityProductionCommand = new RelayCommand(() =>
            {
                OpenItem(true);
            }, CanOpenItemProduction);

            // Unpublish uses the local version rule in CanUnpublish; publish, restore and delete
            // use flags inherited from the base node.
            this.PublishCurrentItemCommand = new RelayCommand(PublishCurrentItem, CanPublishItem);

            this.UnpublishCommand = new RelayCommand(UnpublishNode, CanUnpublish);

            this.RestoreBackupCommand = new RelayCommand(RestoreBackupNode, CanRestoreBackup);

            this.RestoreProdCommand = new RelayCommand(RestoreProdNode, CanRestoreProd);

            this.DeleteFromProdCommand = new RelayCommand(DeleteFromProdNode, CanDeleteFromProd);
        }

        /// <summary>
        /// Each concrete node type supplies its own copy behaviour for CopyCommand.
        /// </summary>
        protected abstract void CopyPageProperty();


        #region Open command

        /// <summary>
        /// A live entity opens in the requested mode. A deleted one ignores the production
        /// argument: it opens in production only if a production version exists, and otherwise
        /// nothing happens.
        /// </summary>
        public void OpenItem(bool production)
        {
            if (!this.Entity.IsDeleted)
            {
                WindowManager.OpenEntityWindow(this.Entity, false, production);
            }
            else if (CanOpenItemProduction())
            {
                // The deleted entity has no development copy to show, so only the production view
                // is tried.
                WindowManager.OpenEntityWindow(this.Entity, false, true);
            }

            return;
        }

        private bool CanOpenItemProduction()
        {
            // IntegrationVersion is empty exactly when the entity's integration version is unset,
            // so this means a production copy exists.
            return !string.IsNullOrEmpty(this.IntegrationVersion);
        }
        #endregion

        protected virtual string BuildDomainsList(List<OxygenAdminDomain> domains)
        {
            // Lists NameWithType values, sorted and one per CRLF-separated line. Example: domains
            // named "B" and "A" give "A\r\nB"; a null list gives an empty string.
            return domains == null ? string.Empty : string.Join("\r\n", domains.Select(d => d.NameWithType).OrderBy(name => name));
        }

        #region Publish command

        private void PublishCurrentItem()
        {
            List<IOxygenEntity> entities = new List<IOxygenEntity>();
            // The publication service takes a list of entities, so the single entity is wrapped in
            // one.
            entities.Add(this.Entity);

            if (entities.Count > 0)
            {
                Log.Info("BaseDomainTreeNodeEntity - Begin PublishCurrentItem id {0} type {1}", this.Entity.Id, this.Entity.DataType.ToString());

                try
                {
                    // The id is stored in the shared inherited field before the call starts. If
                    // another operation on this node starts before this one completes, the earlier
                    // callback no longer matches and skips the refresh.
                    _currentTaskId = Guid.NewGuid();
                    var client = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();
                    var parameters = new PublishEntitiesParameters(entities, OxygenApplication.Current.AppClient.CurrentUserDate);
                    // The client is passed as the async state so the callback can end the call on
                    // the same instance that began it.
                    client.BeginPublishEntities(parameters, _currentTaskId, this.OnPublishCurrentItemInitialized, client);

                    // Shown only after BeginPublishEntities returns without throwing; the
                    // completion callback hides it in its finally block.
                    WindowManager.ShowPublicationAdorner();
                }
                catch (Exception ex)
                {
                    // Failures while starting the call are reported on the UI dispatcher at idle
                    // priority instead of propagating out of the command.
                    _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action(() =>
                    {
                         MsgBoxService.ShowError(ex.Message);
                    }));
                }
            }
        }

        /// <summary>
        /// Completion callback for the publish call; it posts error handling to _dispatcher rather
        /// than throwing on the callback's own thread.
        /// </summary>
        private void OnPublishCurrentItemInitialized(IAsyncResult asyncResult)
        {
            // Gives the finally block a client to close if the cast of the async state below
            // throws.
            OxygenPublicationRestoreServiceClient client = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();

            try
            {
                client = (OxygenPublicationRestoreServiceClient)asyncResult.AsyncState;
                // Ending the call can throw, for example on communication failure; that lands in
                // the catch below and becomes a GuiException.
                AsyncWcfResult<object> publishResult = client.EndPublishEntities(asyncResult);

                // Service-side errors come back in Error rather than as exceptions. They are
                // rethrown on the dispatcher as a BusinessException wrapping a FaultException, so
                // they surface on the UI thread.
                if (publishResult.Error != null)
                {
                    _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), publishResult.Error);
                }
                else if (publishResult.TaskId == _currentTaskId && publishResult.Cancelled == false)
                {
                    // Refreshes only for the latest task on this node and only when it was not
                    // cancelled; stale or cancelled results end silently apart from the finally
                    // block.
                    RefreshScreen(PublicationType.Publish);
                }

            }
            catch (Exception ex)
            {
                // Any other exception here is wrapped in a GuiException and rethrown on the
                // dispatcher so it reaches the UI thread.
                _dispatcher.BeginInvoke(
                DispatcherPriority.ApplicationIdle,
                new Action<Exception>((error) =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                // Runs on every outcome, whether success, service error, exception or stale task:
                // log, hide the adorner and close the client.
                Log.Info("BaseDomainTreeNodeEntity - End PublishCurrentItem");

                WindowManager.HidePublicationAdorner();

                OxygenClientHelper<OxygenPublicationRestoreServiceClient>.CloseClient(client);
            }
        }

        private bool CanPublishItem() { return IsPublishEnabled; }

        #endregion

        #region Unpublish command

        /// <summary>
        /// Same flow as publish, but it asks for confirmation first; declining leaves the task id
        /// unchanged, starts no call and shows no adorner.
        /// </summary>
        private void UnpublishNode()
        {
            List<IOxygenEntity> entities = new List<IOxygenEntity>();
            entities.Add(this.Entity);

            if (entities.Count > 0)
            {
                Log.Info("BaseDomainTreeNodeEntity - Begin UnpublishEntities");

                try
                {
                    string message = "This action will overwrite " + this.Name + " from production.";
                    // Blocks until the user answers; only a true answer continues.
                    bool result = MsgBoxService.AskForConfirmation("Unpublish", message, "Do you want to continue ?");

                    if (result)
                    {
                        _currentTaskId = Guid.NewGuid();
                        var client = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();
                        var parameters = new UnpublishEntitiesParameters(entities, OxygenApplication.Current.AppClient.CurrentUserDate);
                        client.BeginUnpublishEntities(parameters, _currentTaskId, this.OnUnpublishInitialized, client);

                        WindowManager.ShowPublicationAdorner();
                    }
                }
                catch (Exception ex)
                {
                    _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action(() =>
                    {
                        MsgBoxService.ShowError(ex.Message);
                    }));
                }
            }
        }

        /// <summary>
        /// Same completion handling as publishing, but refreshes with the Unpublish type.
        /// </summary>
        private void OnUnpublishInitialized(IAsyncResult asyncResult)
        {
            OxygenPublicationRestoreServiceClient client = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();

            try
            {
                client = (OxygenPublicationRestoreServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<object> unpublishResult = client.EndUnpublishEntities(asyncResult);

                if (unpublishResult.Error != null)
                {
                    _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), unpublishResult.Error);
                }
                else if (unpublishResult.TaskId == _currentTaskId && unpublishResult.Cancelled == false)
                {
                    RefreshScreen(PublicationType.Unpublish);
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(
                DispatcherPriority.ApplicationIdle,
                new Action<Exception>((error) =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                Log.Info("BaseDomainTreeNodeEntity - End UnpublishEntities");

                WindowManager.HidePublicationAdorner();

                OxygenClientHelper<OxygenPublicationRestoreServiceClient>.CloseClient(client);
            }
        }

        private bool CanUnpublish()
        {
            // Allowed when production matches development and any backup differs from production.
            // Example: version 5, integration 5, backup 4 gives true; backup 5 gives false;
            // version 5 with integration 4 gives false. Entity must be set.
            if (this.Entity.IntegrationVersion == this.Entity.Version
                && (this.Entity.BackupVersion == null
                    || (this.Entity.BackupVersion != null && this.Entity.BackupVersion != this.Entity.IntegrationVersion)))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Restore from Backup command

        /// <summary>
        /// Same confirm-then-call flow as unpublish, sending a restore request.
        /// </summary>
        private void RestoreBackupNode()
        {
            List<IOxygenEntity> entities = new List<IOxygenEntity>();
            entities.Add(this.Entity);

            if (entities.Count > 0)
            {
                Log.Info("BaseDomainTreeNodeEntity - Begin RestoreEntities");

                try
                {
                    string message = "This action will restore " + this.Name + " from backup.";
                    bool result = MsgBoxService.AskForConfirmation("Restore from Backup", message, "Do you want to continue ?");

                    if (result)
                    {
                        _currentTaskId = Guid.NewGuid();
                        var client = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();
                        // RestoreType.BackupProd selects the restore from backup; RestoreProdNode
                        // sends the same request type with RestoreType.Prod.
                        var parameters = new RestoreEntitiesParameters(entities, OxygenApplication.Current.AppClient.CurrentUserDate, RestoreType.BackupProd);
                        client.BeginRestoreEntities(parameters, _currentTaskId, this.OnRestoreBackupInitialized, client);

                        WindowManager.ShowPublicationAdorner();
                    }
                }
                catch (Exception ex)
                {
                    _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action(() =>
                    {
                        MsgBoxService.ShowError(ex.Message);
                    }));
                }
            }
        }

        /// <summary>
        /// Completion of the backup restore, sharing the publish callback's error, task-id and
        /// cleanup handling.
        /// </summary>
        private void OnRestoreBackupInitialized(IAsyncResult asyncResult)
        {
            OxygenPublicationRestoreServiceClient client = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();

            try
            {
                client = (OxygenPublicationRestoreServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<object> restoreResult = client.EndRestoreEntities(asyncResult);

                if (restoreResult.Error != null)
                {
                    _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), restoreResult.Error);
                }
                else if (restoreResult.TaskId == _currentTaskId && restoreResult.Cancelled == false)
                {
                    // Reported as RestoreBackupToProd so an override of RefreshScreen can tell it
                    // apart from the production restore, which uses the same service call.
                    RefreshScreen(PublicationType.RestoreBackupToProd);
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(
                DispatcherPriority.ApplicationIdle,
                new Action<Exception>((error) =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                Log.Info("BaseDomainTreeNodeEntity - End RestoreEntities");

                WindowManager.HidePublicationAdorner();

                OxygenClientHelper<OxygenPublicationRestoreServiceClient>.CloseClient(client);
            }
        }

        private bool CanRestoreBackup() { return IsRestoreBackupEnabled; }
        #endregion

        #region Restore from Prod command

        /// <summary>
        /// Same confirm-then-call flow, restoring the entity from its production copy.
        /// </summary>
        private void RestoreProdNode()
        {
            List<IOxygenEntity> entities = new List<IOxygenEntity>();
            entities.Add(this.Entity);

            if (entities.Count > 0)
            {
                Log.Info("BaseDomainTreeNodeEntity - Begin RestoreItemFromProd");

                try
                {
                    string message = "This action will overwrite " + this.Name + " from production.";
                    bool result = MsgBoxService.AskForConfirmation("Restore from Production", message, "Do you want to continue ?");

                    if (result)
                    {
                        _currentTaskId = Guid.NewGuid();
                        var client = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();
                        // The same restore service call as RestoreBackupNode, distinguished only
                        // by RestoreType.Prod.
                        var parameters = new RestoreEntitiesParameters(entities, OxygenApplication.Current.AppClient.CurrentUserDate, RestoreType.Prod);
                        client.BeginRestoreEntities(parameters, _currentTaskId, this.OnRestoreProdInitialized, client);

                        WindowManager.ShowPublicationAdorner();
                    }
                }
                catch (Exception ex)
                {
                    _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action(() =>
                    {
                        MsgBoxService.ShowError(ex.Message);
                    }));
                }
            }
        }

        /// <summary>
        /// Completion of the production restore; it ends the call with EndRestoreEntities, like the
        /// backup restore.
        /// </summary>
        private void OnRestoreProdInitialized(IAsyncResult asyncResult)
        {
            OxygenPublicationRestoreServiceClient client = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();

            try
            {
                client = (OxygenPublicationRestoreServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<object> restoreResult = client.EndRestoreEntities(asyncResult);

                if (restoreResult.Error != null)
                {
                    _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), restoreResult.Error);
                }
                else if (restoreResult.TaskId == _currentTaskId && restoreResult.Cancelled == false)
                {
                    // Reported as RestoreProdToDev.
                    RefreshScreen(PublicationType.RestoreProdToDev);
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(
                DispatcherPriority.ApplicationIdle,
                new Action<Exception>((error) =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                Log.Info("BaseDomainTreeNodeEntity - End RestoreItemFromProd");

                WindowManager.HidePublicationAdorner();

                OxygenClientHelper<OxygenPublicationRestoreServiceClient>.CloseClient(client);
            }
        }

        private bool CanRestoreProd() { return IsRestoreProdEnabled; }
        #endregion

        #region Delete from Prod command

        /// <summary>
        /// Same confirm-then-call flow, asking the service to delete the entity from production.
        /// </summary>
        private void DeleteFromProdNode()
        {
            List<IOxygenEntity> entities = new List<IOxygenEntity>();
            entities.Add(this.Entity);

            if (entities.Count > 0)
            {
                Log.Info("BaseDomainTreeNodeEntity - Begin DeleteItemFromProd");

                try
                {
                    string message = "This action will delete " + this.Name + " from production.";
                    bool result = MsgBoxService.AskForConfirmation("Delete from Prod", message, "Do you want to continue ?");

                    if (result)
                    {
                        _currentTaskId = Guid.NewGuid();
                        var client = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();
                        var parameters = new DeleteFromProdParameters(entities, OxygenApplication.Current.AppClient.CurrentUserDate);
                        // The completion callback OnDeleteFromProdInitialized ends this call with
                        // EndDeleteFromProdEntities on the same client instance.
                        client.BeginDeleteFromProdEntities(parameters, _currentTaskId, this.OnDeleteFromProdInitialized, client);

                        WindowManager.ShowPublicationAdorner();
                    }
                }
                catch (Exception ex)
                {
                    _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action(() =>
                    {
                        MsgBoxService.ShowError(ex.Message);
                    }));
                }
            }
        }

        /// <summary>
        /// Completion of the delete, with the same error, task-id and cleanup handling as the other
        /// callbacks.
        /// </summary>
        private void OnDeleteFromProdInitialized(IAsyncResult asyncResult)
        {
            OxygenPublicationRestoreServiceClient client = OxygenClientHelper<OxygenPublicationRestoreServiceClient>.GetClient();

            try
            {
                client = (OxygenPublicationRestoreServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<object> deleteResult = client.EndDeleteFromProdEntities(asyncResult);

                if (deleteResult.Error != null)
                {
                    _dispatcher.BeginInvoke(
                    DispatcherPriority.ApplicationIdle,
                    new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), deleteResult.Error);
                }
                else if (deleteResult.TaskId == _currentTaskId && deleteResult.Cancelled == false)
                {
                    // Reported as DeleteProd.
                    RefreshScreen(PublicationType.DeleteProd);
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(
                DispatcherPriority.ApplicationIdle,
                new Action<Exception>((error) =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                Log.Info("BaseDomainTreeNodeEntity - End DeleteItemFromProd");

                WindowManager.HidePublicationAdorner();

                OxygenClientHelper<OxygenPublicationRestoreServiceClient>.CloseClient(client);
            }
        }

        private bool CanDeleteFromProd() { return IsDeleteFromProdEnabled; }
        #endregion

        #endregion

        #region hierarchy management
        /// <summary>
        /// Entity nodes are leaves of the tree, so both Add overloads always throw instead of
        /// returning false.
        /// </summary>
        public override bool Add(BaseOxygenContextualEntity entity)
        {
            throw new ApplicationException("Cannot add a node to a terminal node...");
        }

        protected override bool Add(BaseOxygenContextualEntity entity, int ContextElementPosition)
        {
            throw new ApplicationException("Cannot add a node to a terminal node...");
        }

        /// <summary>
        /// A leaf has no children or context elements, so both lookups always return null.
        /// </summary>
        protected override BaseDomainTreeNodeWithChildren getChild(IContextReference toLookFor)
        {
            return null;
        }

        internal override DomainTreeNodeContextElement getContextNode(IContextReference toLookFor)
        {
            return null;
        }

        internal override BaseDomainTreeNodeEntity getTheEntityNode(IOxygenEntity toLookFor)
        {
            // Both id and data type must match, so an entity of another type with the same id is
            // not matched; toLookFor must not be null when this node has an entity.
            if ((this.Entity != null) && (this.Entity.Id == toLookFor.Id) && (this.Entity.DataType == toLookFor.DataType))
            {
                return this;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// The default refresh ignores the type and broadcasts a PublishEvent through the default
        /// messenger only to recipients of type PublicationViewModel; it runs on the completion
        /// callback's thread.
        /// </summary>
        protected virtual void RefreshScreen(PublicationType type)
        {
            Messenger.Default.Send<PublishEvent, PublicationViewModel>(new PublishEvent());
        }

        public override int CompareTo(BaseDomainTreeNode other)
        {
            int result = 0;
            // The base comparison is the fallback for every case not decided below.
            int namecompareresult = base.CompareTo(other);
            // Any entity node sorts before a context element node, whatever the base comparison
            // said.
            if (other is DomainTreeNodeContextElement)
            {
                namecompareresult = -1;
            }
            else if (other is BaseDomainTreeNodeEntity)
            {
                BaseDomainTreeNodeEntity o = other as BaseDomainTreeNodeEntity;
                // If either node has no entity, the base comparison decides.
                if ((this.Entity != null) && (o.Entity != null))
                {
                    // Node is a property ?
                    if (this.Entity.DataType == OxygenDataType.Property)
                    {
                        // Other node is a property ?
                        if (o.Entity.DataType == OxygenDataType.Property)
                        {
                            // Is current node deleted ?
                            if (this.IsDeleted && !o.IsDeleted)
                            {
                                // Among properties, deleted ones sort after live ones. Example:
                                // deleted "Alpha" against live "Beta" gives 1, so "Beta" comes
                                // first.
                                result = 1;
                            }
                            // This node is not deleted, other is 
                            else if (!this.IsDeleted && o.IsDeleted)
                            {
                                result = -1;
                            }
                            // Only when both properties share the same deleted state are their
                            // names compared.
                            if (result != 0)
                            {
                                return result;
                            }

                            // Case-sensitive comparison with the invariant culture, so the order
                            // does not depend on the user's culture settings.
                            return string.Compare(this.Name, other.Name, false, CultureInfo.InvariantCulture);

                        }
                        // Other node is not a property 
                        else
                        {
                            // this node is a property, it's greater than page
                            return -1;
                        }
                    }
                    // this node is not a property
                    else
                    {
                        // Other node is a property ?
                        if (o.Entity.DataType == OxygenDataType.Property)
                        {
                            // Current node is not a property, it's greater than other
                            return 1;
                        }
                    }
                }
            }
            // Reached for two non-property entities, for a node without an entity, and for other
            // node types. A context element keeps the -1 set above.
            return namecompareresult;
        }
    }
}
