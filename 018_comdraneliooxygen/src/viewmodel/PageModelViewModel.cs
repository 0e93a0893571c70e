/*
 * View model for editing a page model. It exposes the entity's name, version and description,
 * keeps a ZonesToolViewModel for the template's zones, and lists the entity's change logs. After
 * construction, the zones tool becoming dirty propagates up to IsDirty, while loading and entity
 * changes reset IsDirty once their queued UI work is done. After a load it compares the template's
 * Version with its LastVersion and, if the user agrees, fetches that template and merges the
 * current zones into it. Saving requires a template and a non-blank name and asks for a change log
 * message; deleting asks for confirmation and then messages DomainViewModel recipients.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using com.dranelio.oxygen.admin;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using com.dranelio.logging;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.message;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using System.ServiceModel;
using com.dranelio.asynchronous.wcf;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.oxygen.windows;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.view.tools;
using System.Collections.Generic;

namespace com.dranelio.oxygen.viewmodel
{
    public class PageModelViewModel : BaseOxygenEntityViewModel<OxygenAdminPageModel, OxygenPageModelServiceClient>
    {
        /// <summary>
        /// The unique ID for the view request opened by this ViewModel
        /// </summary>
        public static readonly Guid OpenViewToken = Guid.NewGuid();
        /// <summary>
        /// The <see cref="ZonesToolVM" /> property's name.
        /// </summary>
        public const string ZonesToolVMPropertyName = "ZonesToolVM";
        /// <summary>
        /// _zonesToolVM backbone property
        /// </summary>
        private ZonesToolViewModel _zonesToolVM;
        /// <summary>
        /// Gets the ZonesToolVM property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ZonesToolViewModel ZonesToolVM
        {
            get
            {
                return _zonesToolVM;
            }

            set
            {
                if (_zonesToolVM == value)
                {
                    return;
                }
                _zonesToolVM = value;
                // Goes through the one-argument RaisePropertyChanged, so replacing the zones tool
                // marks the page dirty; the constructor clears that flag again.
                RaisePropertyChanged(ZonesToolVMPropertyName);
            }
        }

        /// <summary>
        /// Reads and writes straight through to OxygenEntity, so both accessors throw if the entity
        /// is null; a real change raises Name and marks the page dirty.
        /// </summary>
        public string Name
        {
            get { return OxygenEntity.Name; }
            set
            {
                if (value == OxygenEntity.Name) return;

                OxygenEntity.Name = value;
                RaisePropertyChanged("Name");
            }
        }
        public string Version
        {
            get
            {
                // Version is nullable: no value gives an empty string, and a version of 3 gives
                // "3".
                if (OxygenEntity.Version == null) return String.Empty;

                return OxygenEntity.Version.Value.ToString();
            }
        }
        public string Description
        {
            get { return OxygenEntity.Description; }
            set
            {
                if (value == OxygenEntity.Description) return;

                OxygenEntity.Description = value;
                RaisePropertyChanged("Description");
            }
        }
        /// <summary>
        /// Rebuilt on the UI thread from OxygenEntity.ChangeLogs each time OnOxygenEntityChanged
        /// runs.
        /// </summary>
        public ObservableCollection<ChangeLogVM> ChangeLogs { get; set; }

        public Guid IdTask { get; set; }

        /// <summary>
        /// True while the constructor runs. ItemList_PropertyChanged ignores the zones tool
        /// becoming dirty until this is cleared at the end of the constructor or in AfterGetEntity.
        /// </summary>
        private bool _Init = true;

        public PageModelViewModel()
        {
            _Init = true;
            try
            {
                ChangeLogs = new ObservableCollection<ChangeLogVM>();
                IdTask = Guid.NewGuid();
                // The zones tool is created before this view model subscribes to its own
                // PropertyChanged, so the ZonesToolVM change raised here only affects the dirty
                // flag.
                ZonesToolVM = new ZonesToolViewModel(IdTask, IsEnabled);
                ZonesToolVM.PropertyChanged += ItemList_PropertyChanged;
                base.OxygenEntity = new OxygenAdminPageModel(OxygenApplication.Current.AppClient.CurrentUserDate);
                // Replaces any BookmarkCommand created by an earlier InitializeCommands call.
                InitializeCommands();

                this.PropertyChanged += PageViewModel_PropertyChanged;

                RegisterMessages();
                // The setters above marked the page dirty; this makes a freshly built page start
                // clean.
                IsDirty = false;
                _Init = false;
            }
            catch (Exception ex)
            {
                // Construction errors are shown in a queued message box instead of propagating, so
                // the caller still receives the object, possibly with later fields unset.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                        new Action(delegate
                                                       {
                                                           MsgBoxService.ShowError(ex.Message);
                                                       }));
            }
        }

        #region Command
        public RelayCommand BookmarkCommand { get; private set; }
        protected override void InitializeCommands()
        {
            base.InitializeCommands();
            BookmarkCommand = new RelayCommand(BookmarkEntity,CanBookmarkEntity);
        }
        #endregion

        #region Register Message
        private void RegisterMessages()
        {
            
        }
        #endregion

        void PageViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Keeps the zones tool's enabled state in step with this view model whenever IsEnabled
            // changes.
            if (e.PropertyName == IsEnabledPropertyName)
                ZonesToolVM.IsEnabled = IsEnabled;
        }

        public void ItemList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change to true propagates: the zones tool turning clean never makes the page
            // clean. In this class the handler is attached only to ZonesToolVM, which the cast
            // relies on.
            if (!_Init && e.PropertyName == "IsDirty" && ((BaseOxygenViewModel)sender).IsDirty)
            {
                this.IsDirty = true;
            }
        }
        protected override void NewEntity()
        {
            WindowManager.OpenNewEntityWindow(OxygenDataType.PageModel);
        }

        internal int _IdPageModelBeforeDelete = -1;
        /// <summary>
        /// Demande la confirmation de destruction.
        /// </summary>
        protected override bool BeforeDeleteEntity()
        {
            // The id is saved here so AfterDeleteEntity can still send it; it is saved even if the
            // user then answers No.
            if (base.BeforeDeleteEntity())
            {
                _IdPageModelBeforeDelete = this.OxygenEntity.Id;
                return MsgBoxService.AskYesNo("Delete This PageModel", "Do you want to delete this PageModel ?", "Are you sure?");
            }
            return false;
        }

        /// <summary>
        /// Notifie le DomainView de la suppression du PageModel.
        /// </summary>
        protected override void AfterDeleteEntity()
        {
            // The base runs first. The message that follows carries the id saved in
            // BeforeDeleteEntity, and the two-type Send delivers it only to recipients of type
            // DomainViewModel.
            base.AfterDeleteEntity();
            // Notify the domain views that the page model has been deleted 
            Messenger.Default.Send<DeletePageModelEvent, DomainViewModel>(new DeletePageModelEvent(_IdPageModelBeforeDelete));
        }

        private void BookmarkEntity()
        {}

        private bool CanBookmarkEntity()
        {
            // Bookmarking is disabled while the entity's Id is -1.
            return OxygenEntity.Id != -1;
        }

        /// <summary>
        /// Called before saving the entity. 
        /// Vérifie le template et le nom, puis demande le message de changement via LogSaveView
        /// </summary>
        protected override bool BeforeSaveEntity()
        {
            // Checks run in this order: template, name, base validation, then the change log
            // dialog. Example: a name of "  " trims to empty, so the user sees "Sauvegarde
            // impossible :" with "Le nom de la page est vide" on the next line, and false is
            // returned.
            try
            {
                Log.Info("PageModelViewModel - Begin BeforeSaveEntity");
                string errMsg = string.Empty;
                if (ZonesToolVM.SelectedTemplate != null)
                {
                        // The entity's template is replaced from the zones tool before the name is
                        // checked, so it stays replaced even when the save is refused.
                        OxygenEntity.Template = ZonesToolVM.GetTemplateFull();
                        // A null Name makes Trim throw; the catch then shows the message, and
                        // false is returned.
                        if (!string.IsNullOrEmpty(OxygenEntity.Name.Trim()))
                        {
                            // When base validation fails, no message is set here, so nothing is
                            // shown and the method falls through to false.
                            if (base.BeforeSaveEntity())
                            {
                                var vm = new LogSaveViewModel();
                                var view = new LogSaveView() { DataContext = vm };
                                view.ShowDialog();
                                // The dialog's result becomes the answer, and the typed log text
                                // is stored on the entity whether the user confirmed or cancelled.
                                var res = view.DialogResult.Value;
                                OxygenEntity.ChangeLogMessage = vm.LogTxt;
                                return res;
                            }
                        }
                        else
                        {
                            errMsg = "Le nom de la page est vide";
                        }
                }
                else
                {
                    errMsg = "Le template est vide";
                }
                if (!string.IsNullOrEmpty(errMsg))
                {
                    MsgBoxService.ShowError("Sauvegarde impossible :" + "\n" + errMsg);
                }

            }
            catch (Exception ex)
            {
                // Errors are reported through a queued message box, and the save is refused.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                        new Action(() => MsgBoxService.ShowError(ex.Message)));
            }
            finally
            {
                Log.Info("PageModelViewModel - End BeforeSaveEntity");
            }

            return false;
        }

        protected override bool HandleErrorsOnSave(ExceptionFault error)
        {
            bool isHandled = base.HandleErrorsOnSave(error);

            // Only errors the base did not handle are checked here. The error names its exception
            // type as a full-name string, which is compared with the full name of
            // OxygenPageNameConflictException.
            if (!isHandled && error.Type == typeof(admin.exceptions.OxygenPageNameConflictException).FullName)
            {
                // Shows the server's message in a modal window on the UI thread and reports the
                // error as handled to the caller.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                        new Action<string>(
                                            delegate(string message)
                                                {
                                                    var window = new MessageWindow("Save operation was aborted", message);
                                                        window.ShowDialog();
                                                }), error.Message);
                isHandled = true;
            }
            
            return isHandled;
        }

        /// <summary>
        /// Called after the entity is saved. 
        /// </summary>
        protected override void AfterSaveEntity()
        {
            base.AfterSaveEntity();
        }

        protected override void AfterGetEntity()
        {
            // Cleared before the base runs, so the zones tool becoming dirty during and after the
            // base load propagates to IsDirty.
            _Init = false;
            base.AfterGetEntity();
            // The template check is queued at ContextIdle, so it runs on the UI thread after this
            // method returns; its own errors are caught inside the delegate.
            _dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                try
                {
                    if (OxygenEntity.Template != null)
                    {
                        // When Version differs from LastVersion, the pane is brought forward
                        // before the user is asked whether to switch.
                        if (OxygenEntity.Template.LastVersion != OxygenEntity.Template.Version)
                        {
                            Log.Info("PageModelViewModel - begin GetOxygenEntity for template {0}", OxygenEntity.Template.Id);
                            //Il faut montrer la window
                            WindowManager.ActivatePane(this);
                            if (MsgBoxService.AskYesNo("Changement de version du template", "La dernière version du template ne correspond pas à la version du template utilisé dans cette page.", "Voulez-vous utiliser la dernière version du template ?"))
                            {
                                IsDirty = true;
                                var client = OxygenClientHelper<OxygenTemplateServiceClient>.GetClient();
                                // Overwrites _currentTaskId so the callback accepts only the reply
                                // to this request.
                                _currentTaskId = Guid.NewGuid();
                                GetEntityParameters gep = new GetEntityParameters(OxygenEntity.Template.Id, false);
                                // The template is fetched by its id, and the reply is merged in
                                // OnOxygenEndGetLastVersionTemplate.
                                client.BeginGetOxygenEntity(gep, _currentTaskId, OnOxygenEndGetLastVersionTemplate, client);
                            }
                        }
                    }
                    else
                    {
                        // Queued rather than thrown here, so the catch below does not turn it into
                        // a plain message box; the BusinessException instead surfaces on the UI
                        // thread.
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                            {
                                throw new BusinessException(
                                    "Pb de template",
                                    "Il n'y a plus de template associé à ce pageModel",
                                    "Il faut resélectionner un template dans l'onglet Grid.");

                            }));
                    }
                    IsDirty = false;

                }
                catch (Exception ex)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                            new Action(() => MsgBoxService.ShowError(ex.Message)));
                }
                finally
                {
                    Log.Info("PageModelViewModel - end AfterGetEntity (std)");
                }


            }));
        }
        /// <summary>
        /// The template client arrives as async state. A page service client is also obtained here,
        /// and both clients are closed in finally.
        /// </summary>
        private void OnOxygenEndGetLastVersionTemplate(IAsyncResult asyncResult)
        {
            OxygenTemplateServiceClient client = null;
            OxygenPageServiceClient pageClient = OxygenClientHelper<OxygenPageServiceClient>.GetClient();
            try
            {
                client = (OxygenTemplateServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<OxygenAdminTemplate> result = client.EndGetOxygenEntity(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                            new Action<ExceptionFault>(error => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), result.Error);
                }
                else if (result.TaskId == _currentTaskId && !result.Cancelled && result.Result != null)
                {
                    // Only a reply whose TaskId still equals _currentTaskId, that is not cancelled
                    // and that carries a result is applied; once a later request has started, an
                    // earlier reply is dropped.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {

                        OxygenAdminTemplate template = result.Result;
                        // Order matters. GetDeletedZones and CopyZones both read the entity's
                        // current template before the next assignment replaces it; the zones tool
                        // is then rebuilt from the new template.
                        ZonesToolVM.DeletedZonesCollection.AddRange(template.GetDeletedZones(OxygenEntity.Template));
                        template.CopyZones(OxygenEntity.Template);
                        OxygenEntity.Template = template;
                        ZonesToolVM.Reset(template);
                    }));
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<Exception>(error =>
                {
                    throw new GuiException(error);
                }), ex);
            }
            finally
            {
                Log.Info("PageModelViewModel - End GetOxygenEntity for template");
                OxygenClientHelper<OxygenTemplateServiceClient>.CloseClient(client);
                OxygenClientHelper<OxygenPageServiceClient>.CloseClient(pageClient);
            }
        }

        

        /// <summary>
        /// Each of the three raises below marks the page dirty through the one-argument
        /// RaisePropertyChanged, and the queued work ends with IsDirty = false to clear that.
        /// </summary>
        protected override void OnOxygenEntityChanged()
        {
            Log.Info("PageModelViewModel - Begin OnOxygenEntityChanged");
            try
            {
                base.OnOxygenEntityChanged();
                RaisePropertyChanged("Name");
                RaisePropertyChanged("Version");
                RaisePropertyChanged("Description");
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => {
                    // The change log list is rebuilt from scratch on the UI thread; if the
                    // entity's list is null, it stays empty.
                    ChangeLogs.Clear();
                    if (OxygenEntity.ChangeLogs != null)
                    {
                        foreach (ChangeLog changeLog in OxygenEntity.ChangeLogs)
                        {
                            ChangeLogs.Add(new ChangeLogVM(changeLog));
                        }
                    }
                    if (OxygenEntity.Template != null)
                    {
                        // A template is assigned as the selection only when none is selected yet;
                        // otherwise the zones tool is reset from it. In both cases the zones
                        // tool's dirty flag is then cleared.
                        if (this.ZonesToolVM.SelectedTemplate == null)
                        {
                            ZonesToolVM.SelectedTemplate = OxygenEntity.Template;
                        }
                        else
                        {
                            ZonesToolVM.Reset(OxygenEntity.Template);
                        }
                        ZonesToolVM.IsDirty = false;
                    }
                    // Makes ReloadCommand re-query CanExecute now that the entity has changed.
                    ReloadCommand.RaiseCanExecuteChanged();
                    IsDirty = false;

                }));
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                        new Action(() => MsgBoxService.ShowError(ex.Message)));
            }
            finally
            {
                Log.Info("PageViewModel - End OnOxygenEntityChanged");
            }

        }
    }
}
