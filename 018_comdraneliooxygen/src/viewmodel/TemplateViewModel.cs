/*
 * Edits a template entity held in OxygenEntity, including its name, version, page type,
 * main-region XML and the property values it forces. The constructor starts with an empty entity
 * and begins loading every property definition, one PropertyinTemplateVM row each. After each
 * fetch, AfterGetEntity locks the template on the server, copies the region into EditRegion as
 * XML, queues a preview and rebuilds the property rows from the loaded fixed values.
 * BeforeSaveEntity writes forced row values and the parsed XML back into the entity and refuses
 * the save on bad input. Async WCF replies arrive on callbacks that send UI work and errors
 * through _dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using com.dranelio.asynchronous.wcf;
using com.dranelio.business.admin.exceptions;
using com.dranelio.logging;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using System.Linq;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.common;
using com.dranelio.oxygen.viewmodel.tools;

namespace com.dranelio.oxygen.viewmodel
{
	public class TemplateViewModel : BaseOxygenEntityViewModel<OxygenAdminTemplate, OxygenTemplateServiceClient>
    {
        #region Properties

        public const string TemplateNamePropertyName = "TemplateName";
        /// <summary>
        /// This property has no backing field and reads and writes OxygenEntity directly, which is
        /// why the constructor assigns OxygenEntity before anything else can bind to it.
        /// </summary>
        public string TemplateName
        {
            get
            {
                return OxygenEntity.Name;
            }

            set
            {
                if (OxygenEntity.Name == value)
                {
                    return;
                }

                OxygenEntity.Name = value;
                RaisePropertyChanged(TemplateNamePropertyName);
            }
        }

        public const string TemplateVersionPropertyName = "TemplateVersion";
        /// <summary>
        /// The setter also raises IsExistingVersion, because that property is derived from Version.
        /// </summary>
        public int TemplateVersion
        {
            get
            {
                return OxygenEntity.Version;
            }

            set
            {
                if (OxygenEntity.Version == value)
                {
                    return;
                }

                OxygenEntity.Version = value;
                RaisePropertyChanged(TemplateVersionPropertyName);
                RaisePropertyChanged(IsExistingVersionPropertyName);
            }
        }

        /// <summary>
        /// Holds the MimeType names, computed once per instance; SelectedPageType converts between
        /// these strings and the enum.
        /// </summary>
        private string[] _pagetypeList = Enum.GetNames(typeof(MimeType)); 
        public string[] PageTypeList
        {
            get
            {
                return _pagetypeList;
            }
        }

        public const string TemplatePageTypePropertyName = "SelectedPageType";
        public string SelectedPageType
        {
            get
            {
                return OxygenEntity.PageType.ToString();
            }

            set
            {
                // The parse ignores case, so "html" and "HTML" both map to the same member. An
                // unknown name makes Enum.Parse throw, and a null value throws on ToString. There
                // is no equality guard, so every set raises the change.
                OxygenEntity.PageType = (MimeType)Enum.Parse(typeof(MimeType), value.ToString(), true); 
                RaisePropertyChanged(TemplatePageTypePropertyName);
            }
        }

        /// <summary>
        /// Holds the editable XML text of the main region. OxygenEntity.MainRegion is only replaced
        /// from this text in BeforeSaveEntity and is only copied into it in AfterGetEntity.
        /// </summary>
        private string _editRegion = string.Empty;
        public const string EditRegionPropertyName = "EditRegion";
        public string EditRegion
        {
            get
            {
                return _editRegion;
            }

            set
            {
                if (_editRegion == value)
                {
                    return;
                }

                _editRegion = value;
                RaisePropertyChanged(EditRegionPropertyName);
            }
        }

        public const string IsExistingVersionPropertyName = "IsExistingVersion";
        /// <summary>
        /// A Version of zero or below counts as not yet existing.
        /// </summary>
        public bool IsExistingVersion
        {
            get
            {
                return OxygenEntity.Version > 0;
            }
        }

        public const string IsNewTemplatePropertyName = "IsNewTemplate";
        /// <summary>
        /// An Id of -1 marks an unsaved template; DeleteLastVersionTemplate tests the same value,
        /// and NewEntity passes it for a new window.
        /// </summary>
        public bool IsNewTemplate
        {
            get
            {
                return OxygenEntity.Id == -1;
            }
        }

        public ObservableCollection<ChangeLogVM> ChangeLogs
        {
            get;
            private set;
        }

        public ObservableCollection<TemplateMetaRegion> Regions
        {
            get;
            private set;
        }

        public ObservableCollection<PropertyinTemplateVM> Properties
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// FixedPropertiesValues must exist before initProperties runs, because the reply callback
        /// looks up each definition in that list.
        /// </summary>
        public TemplateViewModel()
            : base()
        {
            Regions = new ObservableCollection<TemplateMetaRegion>();

            OxygenEntity = new OxygenAdminTemplate(OxygenApplication.Current.AppClient.CurrentUserDate);

            Properties = new ObservableCollection<PropertyinTemplateVM>();
            ChangeLogs = new ObservableCollection<ChangeLogVM>();

            // With an empty list, no property row starts in forced mode for a new template.
            OxygenEntity.FixedPropertiesValues = new List<Tuple<int, string>>();

            initProperties();

        }

        

        

        /// <summary>
        /// Init the list of Properties among all those defined in the oxygen DAtabase
        /// </summary>
        /// <remarks>
        /// No need to wait for the call result
        /// </remarks>
        private void initProperties()
        {
            // The list is cleared now, but the new rows are added later on the dispatcher. Each
            // reply clears the list again before adding its rows, so the last reply wins.
            Properties.Clear();

            try
            {
                // The call reuses the current _currentTaskId, and its callback does not compare
                // task ids, so every reply is applied.
                var client = OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.GetClient();

                client.BeginGetPropertyDefinitionList(_currentTaskId, OnOxygenGetListPropertiesInitialized, client);
            }
            catch (Exception ex)
            {
                // A failure while starting the call is wrapped in an ExceptionFault and thrown as
                // a BusinessException on the dispatcher.
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                   new Action<ExceptionFault>(error =>
                   {
                       throw new BusinessException(new FaultException<ExceptionFault>(error));
                   }),
                   new ExceptionFault(ex));
            }
        }


        #region Overriden Methods

        protected override bool BeforeSaveEntity()
        {
            // The list is rebuilt from the rows on every save, and only forced rows contribute.
            // For example, if only row Id 7 is forced with "abc", the list becomes [(7,"abc")]. A
            // forced row's Value returns the typed text, never "Auto".
            OxygenEntity.FixedPropertiesValues.Clear();
            foreach(var prop in Properties)
            {
                if(prop.IsValueForced)
                {
                    OxygenEntity.FixedPropertiesValues.Add( new Tuple<int,string>(prop.Id, prop.Value));
                }    
            }

            bool isxmlError = false;
            try
            {
                if (!string.IsNullOrEmpty(EditRegion))
                {
                    // Parsing is skipped when the text is empty. Any exception marks the XML
                    // invalid and leaves the previous MainRegion in place.
                    OxygenEntity.MainRegion = com.dranelio.oxygen.admin.TemplateMetaRegion.Deserialize(EditRegion);
                }
            }
            catch
            {
                isxmlError = true;
            }
            
            // Empty checks come from three independent parts. For example, an empty name with
            // empty text gives "- Name is empty\n- Template is empty". Empty text and an XML error
            // cannot both appear, because parsing only runs on non-empty text.
            string errMsg = (String.IsNullOrEmpty(OxygenEntity.Name) ? "- Name is empty\n" : "") + 
                            (String.IsNullOrEmpty(EditRegion) ? "- Template is empty" : "")+ 
                            (isxmlError ? "- XML not valid." : "");

                    if (String.IsNullOrEmpty(errMsg))
                    {
                        // The page type is only checked once the other checks pass, so its warning
                        // appears only after those errors are fixed.
                        if (OxygenEntity.PageType != MimeType.NotSet)

                        {
                            return true;
                        }
                        else
                        {
                            _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                                   new Action(() => MsgBoxService.ShowWarning("You have to select a page type before saving.")));
                            return false;
                        }
                    }
                    else
                    {
                        _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                            new Action(() => MsgBoxService.ShowWarning("Error : \n" + errMsg)));
                        return false;
                    }
        }

        /// <summary>
        /// The base work runs first, then the lock request is sent, which also disables the view
        /// until the lock reply arrives.
        /// </summary>
        protected override void AfterGetEntity()
        {
            base.AfterGetEntity();

            LockTemplate(OxygenEntity.Id);

            if (OxygenEntity.MainRegion != null)
            {
                EditRegion = OxygenEntity.MainRegion.SerialiseToXml(); 
            }
            // Resetting IsDirty after EditRegion is filled makes the freshly loaded state count as
            // unchanged.
            IsDirty = false;

            // The preview is queued at idle priority, after the EditRegion changes have been
            // handled.
            _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
               new Action(() => PreviewData()));

            // The constructor's load matched against an empty list; this reload builds the rows
            // again against the fetched entity's FixedPropertiesValues.
            initProperties();
        }

        #endregion


        /// <summary>
        /// Called when the GetListProperties webservice is ended
        /// </summary>
        /// <param name="asyncResult"></param>
        private void OnOxygenGetListPropertiesInitialized(IAsyncResult asyncResult)
        {
            OxygenPropertyDefinitionServiceClient client = null;
            try
            {
                client = (OxygenPropertyDefinitionServiceClient)asyncResult.AsyncState;

                var result = client.EndGetPropertyDefinitionList(asyncResult);
                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    new Action<ExceptionFault>(error =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }),
                    result.Error);
                }
                else
                {
                    // Rows are built on the dispatcher at Normal priority, ahead of the
                    // idle-priority work queued elsewhere. The clear inside the action means a
                    // second reply replaces the rows instead of duplicating them. Only the first
                    // fixed entry per id is used. Each row is enabled, and the dirty handler is
                    // attached after construction, so the row's own setup does not mark the
                    // template dirty.
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                          new Action(() =>
                          {
                              Properties.Clear();
                              // For each propertyDEfinition 
                              foreach (var property in result.Result)
                              {
                                  // Is this propertydefinition in the template 
                                  Tuple<int, string> valuefixed =
                                      OxygenEntity.FixedPropertiesValues.FirstOrDefault(t => t.Item1 == property.Id);

                                  // Then create a propertyinTemplate object
                                  PropertyinTemplateVM temp =
                                      new PropertyinTemplateVM(property,
                                                               valuefixed != null,
                                                               (valuefixed == null ? null : valuefixed.Item2)
                                                               ,true);
                                  // Be warned on changed
                                  temp.PropertyChanged += (s, e) => IsDirty = true;

                                  // Add to collection
                                  Properties.Add(temp);
                              }
                          }));
                }



            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                   new Action<Exception>(error =>
                   {
                       throw new GuiException(error);
                   }),
                   ex);
            }
            finally
            {
                Log.Info("End OnOxygenGetListPropertiesInitialized");
                // The finally block logs and closes the client whether or not the reply succeeded.
                OxygenClientHelper<OxygenPropertyDefinitionServiceClient>.CloseClient(client);
            }
        }
        #region Webservices

        /// <summary>
        /// Lock the template.
        /// </summary>
        /// <param name="id">
        ///  The template identifier.
        /// </param>
        private void LockTemplate(int id)
        {
            Log.Info("TemplateViewModel - Begin Lock");
            try
            {
                // The view stays disabled until a successful lock reply for this request
                // re-enables it.
                IsEnabled = false;
                var parameters = new LockParameters(OxygenDataType.Template, id, OxygenApplication.Current.AppClient.CurrentUserContactable);
                // A new task id means only the reply to this latest request is honoured in
                // OnOxygenTemplateLocked; it also replaces the id that the last-version delete
                // callback compares against.
                _currentTaskId = Guid.NewGuid();
                var client = GetServiceClient();
                client.BeginLock(parameters, _currentTaskId, OnOxygenTemplateLocked, client);
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    new Action<ExceptionFault>(error =>
                    {
                        throw new BusinessException(new System.ServiceModel.FaultException<ExceptionFault>(error));
                    }),
                    new ExceptionFault(ex));
            }

        }

        private void OnOxygenTemplateLocked(IAsyncResult asyncResult)
        {
            OxygenTemplateServiceClient client = null;
            try
            {
                client = (OxygenTemplateServiceClient)asyncResult.AsyncState;

                var result = client.EndLock(asyncResult);
                // Replies carrying an older task id are ignored entirely, leaving IsEnabled as it
                // was.
                if (result.TaskId == _currentTaskId)
                {
                    if (result.Error != null)
                    {
                        // A lock held elsewhere is recognised by comparing the error's type name
                        // with AdminEntityLockedException's full name. The view stays disabled and
                        // the message is shown directly, while other errors go to the dispatcher
                        // as a BusinessException.
                        if(result.Error.Type == typeof(AdminEntityLockedException).FullName)
                        {
                            IsEnabled = false;
                            MessageBox.Show(result.Error.Message);
                        }
                        else
                        {
                            _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                            new Action<ExceptionFault>(error =>
                            {
                                throw new BusinessException(new FaultException<ExceptionFault>(error));
                            }),
                            result.Error);
                        }
                        
                    }
                    else
                    {
                        // Editing is enabled only when the current lock request succeeds.
                        IsEnabled = true;
                    }
                }
                
                
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    new Action<Exception>(error =>
                    {
                        throw new GuiException(error);
                    }),
                    ex);
            }
            finally
            {
                Log.Info("TemplateViewModel - End Lock" + OxygenEntity.ToString());
                CloseServiceClient(client);
            }
        }

        /// <summary>
        /// With more than one version, three choices are offered: MiddleButton deletes only the
        /// latest, RightButton deletes all versions through the base class, and Cancel or closing
        /// does nothing. Version 1 or below gets a plain yes/no confirmation.
        /// </summary>
        protected override void DeleteEntity()
        {
            
            try
            {
                // If more than one version 
                if(OxygenEntity.Version>1)
                {
                    ResultsDialogBox result =
                    MsgBoxService.AskOptions("Delete a template",
                                   "There are many versions for this template",
                                   "Do you want to delete only the latest version or all versions ? ",
                                   "Cancel",
                                   "Latest version",
                                   "All versions");
                    if(result == ResultsDialogBox.MiddleButton)
                    {
                        // Delete latest version
                        DeleteLastVersionTemplate();
                    }
                    else
                    {
                        if(result == ResultsDialogBox.RightButton)
                        {
                            // Delete all versions 
                            base.DeleteEntity();
                        }
                    }
                }
                else
                {
                    if (MsgBoxService.AskYesNo("Delete a template", "This template will be deleted.", "Do you want to continue ? "))
                    {
                        // Delete All 
                        base.DeleteEntity();
                    }
                }
                
                
            }
            catch (Exception ex)
            {
                // Exceptions from the dialogs or the delete calls are rethrown as a GuiException
                // on the dispatcher.
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    new Action<Exception>(error =>
                    {
                        throw new GuiException(error);
                    }),
                    ex);
            }
        }

        /// <summary>
        /// Request the server to deletethe last version of this template
        /// </summary>
        private void DeleteLastVersionTemplate()
        {
            Log.Info("TemplateViewModel - Start Deleting latest version " + OxygenEntity.ToString());
            // BeforeDeleteEntity can veto the delete before any server call is made.
            if (BeforeDeleteEntity())
            {
                // An unsaved template (Id -1) has nothing on the server, so only the reload is
                // queued.
                if (OxygenEntity.Id != -1)
                {
                    try
                    {


                        // The parameters carry the id, the current user, a true flag and the
                        // entity's ModificationInfo.
                        DeleteOxygenEntityParameters<OxygenAdminTemplate> parameters = new DeleteOxygenEntityParameters<OxygenAdminTemplate>(OxygenEntity.Id,
                                                                                            OxygenApplication.Current.AppClient.CurrentUserListable,
                                                                                            true,
                                                                                            OxygenEntity.ModificationInfo);

                        _currentTaskId = Guid.NewGuid();

                        var client = GetServiceClient();
                        client.BeginDeleteTemplateLastVersion(parameters, _currentTaskId, OnOxygenTemplateLastVersionDeleted, client);
                    }
                    catch (Exception ex)
                    {
                        _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                            new Action(() => MsgBoxService.ShowError(ex.Message)));
                    }
                }
                else
                {
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                        new Action(AfterDeleteLastVersion));
                }
            }
        }

        /// <summary>
        /// Lastest Version of this template has been deleted
        /// </summary>
        /// <param name="asyncResult"></param>
        private void OnOxygenTemplateLastVersionDeleted(IAsyncResult asyncResult)
        {
            OxygenTemplateServiceClient client = null;
            try
            {
                client = (OxygenTemplateServiceClient)asyncResult.AsyncState;

                var result = client.EndDeleteTemplateLastVersion(asyncResult);
                // The error check comes before the task-id check, so an error is shown even for an
                // older request. Success is only applied when the id matches and the call was not
                // cancelled.
                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                         new Action<ExceptionFault>(error =>
                         {
                             throw new BusinessException(new FaultException<ExceptionFault>(error));
                         }),
                         result.Error);
                }
                else if (result.TaskId == _currentTaskId && !result.Cancelled)
                {
                        // AfterDeleteEntity runs on the callback thread, and then the reload of
                        // the remaining version is queued on the dispatcher.
                        AfterDeleteEntity();
                        _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                            new Action(AfterDeleteLastVersion));
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                  new Action<Exception>(error =>
                  {
                      throw new GuiException(error);
                  }),
                  ex);
            }
            finally
            {
                Log.Info("DeleteViewModel - End Deleting all versions" + OxygenEntity.ToString());
                CloseServiceClient(client);
            }
        }

        /// <summary>
        /// Reloading by the same id goes through GetEntity, whose AfterGetEntity relocks the
        /// template and rebuilds EditRegion and the property rows.
        /// </summary>
        private void AfterDeleteLastVersion()
        {
            // reload in screen the previous version 
            GetEntity(OxygenEntity.Id);
        }
        #endregion
        #region Commands
        /// <summary>
        /// This is static, so all instances share one value, created anew each time the process
        /// runs.
        /// </summary>
        public static readonly Guid OpenViewToken = Guid.NewGuid();

        public RelayCommand OpenCommand
        {
            get;
            private set;
        }


        public RelayCommand BookmarkCommand
        {
            get;
            private set;
        }

        public RelayCommand PreviewCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Every command's CanExecute method returns true, so all three commands are always
        /// available.
        /// </summary>
        protected override void InitializeCommands()
        {
            base.InitializeCommands();

            OpenCommand = new RelayCommand(OpenTemplate, CanOpenTemplate);

            BookmarkCommand = new RelayCommand(BookmarkEntity, CanBookmarkEntity);

            PreviewCommand = new RelayCommand(PreviewData, CanPreview);
        }

        protected override void OnOxygenEntityChanged()
        {
            // The entity-backed properties have no fields of their own, so each is raised here to
            // refresh bindings after the entity is replaced.
            base.OnOxygenEntityChanged();

            RaisePropertyChanged(TemplateNamePropertyName);
            RaisePropertyChanged(TemplateVersionPropertyName);
            RaisePropertyChanged(TemplatePageTypePropertyName);
            RaisePropertyChanged(IsExistingVersionPropertyName);
            RaisePropertyChanged(IsNewTemplatePropertyName);
            // ChangeLogs is rebuilt at idle priority; a null list on the entity leaves it empty.
            _dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                  new Action((() =>
                  {
                      ChangeLogs.Clear();
                      if (OxygenEntity.ChangeLogs != null)
                      {
                          foreach (var statusReport in OxygenEntity.ChangeLogs)
                          {
                              ChangeLogs.Add(new ChangeLogVM(statusReport));
                          }
                      }
                  })));
            // Marks the newly set entity as unchanged, which assumes any changes raised above are
            // not meant as edits.
            IsDirty = false;
        }

        private void OpenTemplate()
        {
            // A broadcast through the default Messenger; whoever is registered for "OpenTemplate"
            // performs the action.
            Messenger.Default.Send<NotificationMessage>(new NotificationMessage("OpenTemplate"));
        }

        private bool CanOpenTemplate()
        {
            return true;
        }

        protected override void NewEntity()
        {
            // Opens a separate window for a new template (id -1) instead of resetting this one.
            WindowManager.OpenNewEntityWindow(OxygenDataType.Template, -1);
        }

        private void BookmarkEntity()
        {
        }

        private bool CanBookmarkEntity()
        {
            return true;
        }

        /// <summary>
        /// Preview Template
        /// </summary>
        private void PreviewData()
        {
            // The preview is built from the EditRegion text, not from OxygenEntity.MainRegion, so
            // it shows unsaved edits. The collection holds at most the one parsed root region,
            // whose widths are computed before it is added.
            Regions.Clear();
            if (!String.IsNullOrEmpty(EditRegion))
            {
                var region = TemplateMetaRegion.Deserialize(EditRegion);
                region.ComputeGUIWidth();
                Regions.Add(region);
            }
        }

        private bool CanPreview()
        {
            return true;
        }
        #endregion
    }
}
