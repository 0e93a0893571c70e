/*
 * Edits one property definition in a WPF admin screen, exposing its fields as bindable properties
 * that read and write through OxygenEntity and raise change notifications. The constructor builds
 * the domain sub-view-model and a new entity, and flags the model as initializing until the
 * dispatcher reaches ContextIdle, so that the initial load is not counted as an edit. When the
 * entity changes, OnOxygenEntityChanged refreshes every binding and then, on the dispatcher,
 * reloads domains and change logs with the collection handler detached. Before a save, the edited
 * domain list is copied into the entity, a name and a type are required, and an existing entity
 * asks for a change log message. Removing a legacy domain starts an asynchronous service query
 * that warns when properties using this definition exist in that domain.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ServiceModel;
using System.Windows.Threading;
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.view.tools;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using com.dranelio.oxygen.tools.helper;

namespace com.dranelio.oxygen.viewmodel
{
    public class PropertyDefinitionViewModel : BaseOxygenEntityViewModel<OxygenAdminPropertyDefinition, OxygenPropertyDefinitionServiceClient>
    {
        /// <summary>
        /// True from construction until the queued ContextIdle callback runs; while it is set,
        /// domain collection changes do not mark the model dirty and an entity change resets
        /// IsDirty.
        /// </summary>
        internal bool _Init;
        #region PropertyName

        /// <summary>
        /// Name passed to RaisePropertyChanged by the EntityDomainsVM setter.
        /// </summary>
        public const string EntityDomainsVMPropertyName = "EntityDomainsVM";

        #endregion

        #region Fields

        private EntityDomainsViewModel _entityDomainsVM;
        private bool _notCreationMode;

        #endregion

        #region Properties

        /// <summary>
        /// 
        /// </summary>
        public bool IsEditingProperty
        {
            get
            {
                // An Id of -1 is the marker for an entity not yet saved, the same test used by
                // NotCreationMode and BeforeSaveEntity.
                return OxygenEntity.Id != -1;
            }
        }



        /// <summary>
        /// 
        /// </summary>
        public EntityDomainsViewModel EntityDomainsVM
        {
            get
            {
                return _entityDomainsVM;
            }

            set
            {
                // Assigning the same instance returns early, so no change notification is raised.
                if (_entityDomainsVM == value)
                {
                    return;
                }
                _entityDomainsVM = value;
                RaisePropertyChanged(EntityDomainsVMPropertyName);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public string Name
        {
            get
            {
                // With no entity the field reads as an empty string; the setter below ignores
                // writes until an entity exists and notifies only when the text actually differs.
                return OxygenEntity != null ? OxygenEntity.Name : string.Empty;
            }

            set
            {
                if (OxygenEntity != null && OxygenEntity.Name != value)
                {
                    OxygenEntity.Name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string Description
        {
            get
            {
                return OxygenEntity != null ? OxygenEntity.Description : string.Empty;
            }

            set
            {
                if (OxygenEntity != null && OxygenEntity.Description != value)
                {
                    OxygenEntity.Description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public string PropertyType
        {
            get
            {
                return OxygenEntity != null ? OxygenEntity.PropertyType : string.Empty;
            }

            set
            {
                if (OxygenEntity != null && OxygenEntity.PropertyType != value)
                {
                    OxygenEntity.PropertyType = value;
                    RaisePropertyChanged("PropertyType");
                }
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public string Value
        {
            get
            {
                return OxygenEntity != null ? OxygenEntity.Value : string.Empty;
            }

            set
            {
                if (OxygenEntity != null && OxygenEntity.Value != value)
                {
                    OxygenEntity.Value = value;
                    RaisePropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string Version
        {
            get
            {
                // Version is nullable and is shown as its number's text, or empty when it has no
                // value; it has no setter and is refreshed only by OnOxygenEntityChanged.
                return OxygenEntity.Version != null ? OxygenEntity.Version.Value.ToString() : string.Empty;
            }

        }

        /// <summary>
        /// 
        /// </summary>
        public bool NotCreationMode
        {
            get
            {
                // Derived from the entity Id exactly like IsEditingProperty, e.g. Id -1 gives
                // false and Id 42 gives true.
                return OxygenEntity.Id != -1;
            }
            set
            {
                if (_notCreationMode == value)
                {
                    return;
                }
                _notCreationMode = value;
                RaisePropertyChanged("NotCreationMode");
            }
        }

        /// <summary>
        /// Rebuilt in OnOxygenEntityChanged by wrapping each entry of the entity's ChangeLogs in a
        /// ChangeLogVM.
        /// </summary>
        public ObservableCollection<ChangeLogVM> ChangeLogs
        {
            get;
            set;
        }

        #endregion // Properties

        public PropertyDefinitionViewModel()
        {
            this._Init = true;
            this.EntityDomainsVM = new EntityDomainsViewModel(false);
            // Subscribed here so that later edits to the domain list mark the model dirty and
            // legacy-domain removals are checked.
            this.EntityDomainsVM.DomainsVMCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(OnDomainCollectionChanged);
            this.OxygenEntity = new OxygenAdminPropertyDefinition(OxygenApplication.Current.AppClient.CurrentUserDate);
            this.ChangeLogs = new ObservableCollection<ChangeLogVM>();
            // ContextIdle is a lower priority than the Normal-priority work queued by
            // OnOxygenEntityChanged, so this runs after the initial domain and log reload and then
            // clears the dirty flag set during loading.
            this._dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, (Action)(() =>
            {
                this._Init = false;
                this.IsDirty = false;
            }));
        }

        #region Commands

        /// <summary>
        /// Adds no commands of its own; only the base set is created.
        /// </summary>
        protected override void InitializeCommands()
        {
            base.InitializeCommands();
        }
        #endregion


        #region Trigger evenements

        /// <summary>
        /// 
        /// </summary>
        protected override bool BeforeSaveEntity()
        {
            Log.Info("PropertyDefinitionViewModel - begin BeforeSaveEntity");
            try
            {
                bool confirm = true;
                // A veto from the base class stops the save before the entity is touched.
                if (!base.BeforeSaveEntity())
                {
                    return false;
                }

                // The entity's domains are replaced wholesale by the sub-view-model's current
                // list, so removals and additions both reach the saved entity.
                OxygenEntity.Domains.Clear();
                foreach (var lDomain in this.EntityDomainsVM.DomainsCollection)
                {
                    OxygenEntity.Domains.Add(lDomain);
                }
                // Name and PropertyType are both required; either being null or empty shows an
                // error and cancels the save.
                if (!string.IsNullOrEmpty(OxygenEntity.Name) && !string.IsNullOrEmpty(OxygenEntity.PropertyType))
                {

                    // Only an existing entity prompts for a change log message through a modal
                    // dialog; a new one goes straight to confirmation.
                    if (OxygenEntity.Id != -1)
                    {
                        var logmodel = new LogSaveViewModel();
                        var logwindow = new LogSaveView { DataContext = logmodel };
                        logwindow.ShowDialog();
                        // Cancelling the dialog gives false and cancels the save; a null
                        // DialogResult makes Value throw, which the catch below turns into an
                        // error message and a false result.
                        confirm = logwindow.DialogResult.Value;
                        OxygenEntity.ChangeLogMessage = logmodel.LogTxt;
                    }
                    if (confirm)
                    {
                        return true;

                    }
                    return false;
                }
                else
                {
                    MsgBoxService.ShowError("You have to enter a name and a type.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The error is shown later at ApplicationIdle, and control falls through to the
                // final return false.
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() => MsgBoxService.ShowError(ex.Message)));
            }
            finally
            {
                Log.Info("PropertyDefinitionViewModel - end BeforeSaveEntity");
            }
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnOxygenEntityChanged()
        {
            Log.Info("PropertyDefinitionViewModel - begin OnOxygenEntityChanged");
            try
            {
                base.OnOxygenEntityChanged();

                // Every bound field reads from the current entity, so all of them are re-announced
                // after a swap.
                this.RaisePropertyChanged("Name");
                this.RaisePropertyChanged("Description");
                this.RaisePropertyChanged("PropertyType");
                this.RaisePropertyChanged("Value");
                this.RaisePropertyChanged("Version");
                this.RaisePropertyChanged("NotCreationMode");
                this.RaisePropertyChanged("IsEditingProperty");
                // During initialization the entity assignment must not leave the model dirty.
                if (this._Init)//on initialise tt 
                {
                    this.IsDirty = false;
                }
                // Queued at Normal priority; the handler is detached while Reset repopulates the
                // domains so the reload neither marks the model dirty nor triggers the
                // legacy-domain check, then reattached.
                this._dispatcher.BeginInvoke(new Action(() =>
                {
                    this.EntityDomainsVM.DomainsVMCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnDomainCollectionChanged);
                    this.EntityDomainsVM.Reset(OxygenEntity.Domains);
                    this.EntityDomainsVM.DomainsVMCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(OnDomainCollectionChanged);

                    this.ChangeLogs.Clear();
                    // A null ChangeLogs list leaves the collection empty.
                    if (OxygenEntity.ChangeLogs != null)
                    {
                        foreach (var lLog in OxygenEntity.ChangeLogs)
                        {
                            this.ChangeLogs.Add(new ChangeLogVM(lLog));
                        }
                    }
                    // The domain sub-model starts clean after every reload.
                    this.EntityDomainsVM.IsDirty = false;
                }));

            }
            catch (Exception ex)
            {
                this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action)(() => MsgBoxService.ShowError(ex.Message)));
            }
            finally
            {
                Log.Info("PropertyDefinitionViewModel - end OnOxygenEntityChanged");
            }
        }

        protected override bool BeforeDeleteEntity()
        {
            // Short-circuit evaluation shows the confirmation only when the base allows deletion;
            // both must be true to delete.
            return base.BeforeDeleteEntity() && MsgBoxService.AskYesNo("Delete this property", "Do you want to delete this property definition ?", "Are you sure?");
        }

        protected override void AfterDeleteEntity()
        {
            base.AfterDeleteEntity();
        }
        #endregion


        #region eventhandler
        void OnDomainCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or reset after initialization marks the definition as modified.
            if (!this._Init)
            {
                IsDirty = true;
            }

            // Only removals need the server check; other actions just set the dirty flag.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                try
                {
                    foreach (DomainItemViewModel lDomain in e.OldItems)
                    {
                        // Non-legacy domains are removed without a query.
                        if (lDomain.IsLegacy)
                        {
                            Log.Info("PropertyDefinitionViewModel - begin GetListPropertyByPropertyDefinition for domain {0}", lDomain.Id);
                            var lClient = OxygenClientHelper<OxygenPropertyServiceClient>.GetClient();
                            // The query pairs this definition's Id with the removed domain's Id.
                            var lparameter = new GetListPropertyByPropertyDefinitionParameters(this.OxygenEntity.Id, lDomain.Id);
                            // The client is passed as the async state so the callback can end the
                            // call and close that same client.
                            lClient.BeginGetListPropertyByPropertyDefinition(lparameter, _currentTaskId, asyncResult =>
                            {
                                OxygenPropertyServiceClient client = null;
                                try
                                {
                                    client = (OxygenPropertyServiceClient)asyncResult.AsyncState;
                                    var result = client.EndGetListPropertyByPropertyDefinition(asyncResult);
                                    if (result.Error != null)//une erreur est survenue sur le back
                                    {
                                        // A backend fault is rethrown on the UI thread as a
                                        // BusinessException so it surfaces through the dispatcher
                                        // instead of dying on the callback thread.
                                        this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,new Action<ExceptionFault>(error => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                                    }
                                    else
                                    {

                                        this._dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                                        {
                                            // Any returned property, e.g. a count of 1, is enough
                                            // to show the error.
                                            if (result.Result.Count > 0)
                                            {
                                                //il renvoit les associations hors domain legacy
                                                MsgBoxService.ShowError("Operation aborded. One or more associated properties with this definition are found in the domain");
                                            }
                                        }));
                                    }
                                }
                                catch (Exception exception)
                                {
                                    // Failures inside the callback, including in
                                    // EndGetListPropertyByPropertyDefinition, are rethrown on the
                                    // dispatcher wrapped in a GuiException.
                                    this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error => { throw new GuiException(error); }), exception);
                                }
                                finally
                                {
                                    Log.Info("PropertyDefinitionViewModel - End GetListPropertyByPropertyDefinition");
                                    // Runs on success and failure alike, so the client is closed
                                    // after every completed call.
                                    OxygenClientHelper<OxygenPropertyServiceClient>.CloseClient(client);
                                }
                            }, lClient);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Errors raised while starting the queries, such as an item that is not a
                    // DomainItemViewModel, are rethrown on the dispatcher the same way.
                    this._dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error => { throw new GuiException(error); }), exception);
                }
            }
        }
        #endregion
    }

}
