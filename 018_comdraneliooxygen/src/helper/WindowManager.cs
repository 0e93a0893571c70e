/*
 * Opens, tracks and closes the document panes of the main window's dock manager: entity editors, a
 * read-only template viewer, and the profile, publication and fragment translation panes. Each
 * opened pane is registered in the nested WindowTracker, once by view model and, for entities
 * whose Id is not -1, once by entity, so asking again for an entity that is already open activates
 * its pane instead of adding one. View models call back into OnEntityChanged, OnIsDirtyChanged and
 * AfterPaste, which rekey the entity map and queue tab header and tooltip changes on the
 * dispatcher at ApplicationIdle. The Closing handlers ask for confirmation when data is dirty,
 * unlock templates through an asynchronous WCF call, drop the pane from the tracker and force a
 * garbage collection. Opening is gated by GetRights, where only ProfileAction.None refuses access.
 */
#region using

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using com.dranelio.asynchronous.wcf;
using com.dranelio.business.admin;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.tools;
using com.dranelio.oxygen.tools.comparer;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.viewmodel;
using com.dranelio.oxygen.viewmodel.publication;
using com.dranelio.oxygen.viewmodel.tools;
using com.dranelio.oxygen.view;
using com.dranelio.oxygen.view.tools;
using com.dranelio.oxygen.windows;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using Infragistics.Windows.DockManager;
using Infragistics.Windows.DockManager.Events;
using com.dranelio.toolkit.wpf.helper;
using com.dranelio.toolkit.wpf.exception;
using System.ServiceModel;
using Visibility = System.Windows.Visibility;

#endregion

namespace com.dranelio.oxygen.helper
{
    /// <summary>
    /// Holds no state of its own; the pane registry is the pair of static dictionaries inside
    /// WindowTracker, shared by every call in the process and not synchronized.
    /// </summary>
    public class WindowManager
    {
        /// <summary>
        /// Open the window containing an XSLT or a XML
        /// </summary>
        /// <param name="window">The view from wich it get opened</param>
        public static void OpenTemplate(MainWindowView window)
        {
            XElement content;
            // A WinForms file dialog is used from WPF; its filter offers two choices, but the user
            // can still type any file name.
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            fileDialog.Filter = "XML (.xml)|*.xml|XSLT (.xslt)|*.xslt";
            // The allowed extensions are checked again after the dialog because the filter does
            // not stop other names; entries include the leading dot, as FileInfo.Extension does.
            List<string> listExtensions = new List<string>();
            listExtensions.AddRange(new string[] { ".xml", ".xslt" });

            // Cancel, or OK with an empty name, does nothing and shows no message.
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && fileDialog.FileName.Equals(string.Empty) == false)
            {
                FileInfo fileInfo = new FileInfo(UncPathingHelper.GetUNCPath(fileDialog.FileName));

                // The extension is lowercased first, so "Report.XSLT" is accepted while
                // "notes.txt" falls through to the warning.
                if (listExtensions.Contains(fileInfo.Extension.ToLower()))
                {
                    // XElement.Load throws on malformed XML and nothing here catches it, so the
                    // exception reaches the caller and no pane is added.
                    content = XElement.Load(fileInfo.FullName);

                    TemplateView templateview = new TemplateView();

                    TemplateViewModel vm = new TemplateViewModel();
                    // The whole document is handed to the view model as text through
                    // XElement.ToString.
                    vm.EditRegion = content.ToString();

                    templateview.DataContext = vm;

                    // This pane is never added to WindowTracker, so opening the same file twice
                    // gives two tabs, both titled "Template".
                    ContentPane entityWindow = window.DockManager.AddDocument("Template", templateview);
                    entityWindow.AllowDockingFloating = true;
                    entityWindow.Closing += EntityWindow_Closing;
                    // RemovePane makes a close take the pane out of the dock manager instead of
                    // only hiding it.
                    entityWindow.CloseAction = PaneCloseAction.RemovePane;
                    entityWindow.AllowFloatingOnly = true;
                    entityWindow.AllowDocking = true;
                    entityWindow.AllowInDocumentHost = true;
                    entityWindow.AllowPinning = false;
                    // Kept out of the saved layout, so the pane does not come back when a layout
                    // is reloaded.
                    entityWindow.SaveInLayout = false;
                    entityWindow.Visibility = Visibility.Visible;
                    entityWindow.Activate();
                }
                else
                {
                    // The warning is queued at ApplicationIdle rather than shown at once.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                             (Action)(() =>
                                             {
                                                 MsgBoxService.ShowWarning("Invalid file type");
                                             }
                                             ));
                }
            }
        }

        /// <summary>
        /// Open a window containing the casted entity
        /// </summary>
        /// <param name="typeEntity"> the entity type as string</param>
        /// <param name="idEntity"></param>
        public static BaseOxygenEntityViewModel OpenNewEntityWindow(OxygenDataType typeEntity, int idEntity = -1)
        {
            Log.Info("OpenNewEntityWindow - Création d'une entité de type {0}", typeEntity.ToString());

            string entityIdentifier;
            // -1 is the marker for an entity not yet saved; the header becomes "Page Creation"
            // here, or "Page 42" when idEntity is 42.
            if (idEntity == -1)
            {
               entityIdentifier = "Creation";
            }
            else
            {
                entityIdentifier = idEntity.ToString();
            }

            // Only ProfileAction.None blocks; any other right lets the pane open.
            ProfileAction rightForEntity = GetRights(typeEntity);

            if (rightForEntity == ProfileAction.None)
            {
                Log.Info("OpenNewEntityWindow - Création d'une entité / pas de droits suffisants");
                var errorWindow = new MessageWindow("Can't create " + typeEntity.ToString(), "You don't have the right to open this entity.");
                errorWindow.ShowDialog();
                return null;
            }

            // GetEntityControl returns null for Fragment and for types it does not list; the
            // view's _weakTypedVM is taken below as its view model.
            BaseOxygenView entityControl = GetEntityControl(typeEntity);

            // Unlike OpenEntityWindow there is no check for an existing pane, so each call adds a
            // new tab.
            ContentPane entityWindow = OxygenApplication.Current.MainWindow.DockManager.AddDocument(typeEntity.ToString() + " " + entityIdentifier, entityControl);
            entityWindow.Closing += EntityWindow_Closing;
            entityWindow.AllowDockingFloating = true;
            entityWindow.AllowFloatingOnly = true;
            entityWindow.AllowDocking = true;
            entityWindow.CloseAction = PaneCloseAction.RemovePane;
            entityWindow.AllowInDocumentHost = true;
            entityWindow.AllowPinning = true;
            entityWindow.SaveInLayout = false;
            entityWindow.Visibility = Visibility.Visible;
            entityWindow.Activate();


            // With an unsaved entity, AddEntityWindow records the pane by view model only; the
            // entity key is added later by OnEntityLoaded once the entity has an id.
            WindowTracker.AddEntityWindow((BaseOxygenEntityViewModel)entityControl._weakTypedVM, entityWindow);
            return (BaseOxygenEntityViewModel)entityControl._weakTypedVM;
        }

        /// <summary>
        /// Open a window containing the casted entity
        /// </summary>
        /// <param name="entity">IOxygenEntity instance</param>
        /// <param name="paste">indicate if it is a paste operation or not</param>
        /// <param name="production">indicate if it is the front (prod) or back (dev)</param>
        public static void OpenEntityWindow(IOxygenEntity entity, bool paste = false, bool production = false)
        {
            // Set only when the entity passed the checks below and has no pane yet.
            bool needNewView = false;
            string entityIdentifier;

            //Chech activate condition
            if (paste == false)
            {
                Log.Info("OpenEntityWindow - Ouverture de l'entité de type {0}, id {1}", entity.DataType.ToString(), entity.Id);

                ProfileAction rightForEntity = GetRights(entity.DataType);

                if (rightForEntity == ProfileAction.None)
                {
                    var errorWindow = new MessageWindow(string.Format("Can't Open {0} {1}.", entity.DataType, entity.Id), "You don't have the right to open this entity.");
                    errorWindow.ShowDialog();
                    return;
                }

                // An Id of -1 is treated as an entity that does not exist: an error window is
                // shown, nothing opens, and the final log line still runs.
                if (entity != null && entity.Id != -1)
                {
                    string entityUrl = UrlHelper.GetUrl(entity);

                    Log.Info("Start Opening entity " + entity);

                    // A lookup through the entity map, which holds only entities with an id, so
                    // this finds panes opened earlier for the same entity.
                    if (WindowTracker.IsEntityAlreadyOpened(entity))
                    {
                        ContentPane paneCheck = WindowTracker.GetContentPane(entity);
                        paneCheck.Activate();
                        BaseOxygenView _oV = (paneCheck.Content as BaseOxygenView);
                        if (_oV != null)
                        {
                            BaseOxygenEntityViewModel _bv = (_oV._weakTypedVM as BaseOxygenEntityViewModel);
                            // If the open pane shows the other side (production versus
                            // development) from the one asked for, its ShowProdDevCommand switches
                            // it instead of opening a second pane.
                            if ((_bv != null) && (_bv.IsProduction != production) && (_bv.ShowProdDevCommand != null))
                                _bv.ShowProdDevCommand.Execute(null);
                        }
                    }
                    else
                    {
                        needNewView = true;
                    }
                }
                else
                {
                    var entityTypeIdError = string.Format("Can't open {0}", entity.DataType);
                    var entityErrorMessage = string.Format("{0} doesn't exist", entity);
                    var errorWindow = new MessageWindow(entityTypeIdError, entityErrorMessage);
                    errorWindow.ShowDialog();
                }
            }
            else
            {
                Log.Info("OpenEntityWindow - copier / coller sur l'entité de type {0}, id {1}", entity.DataType.ToString(), entity.Id);
            }


            // Two ways lead to a new pane: a paste, or a valid entity not open yet.
            if (paste || needNewView)
            {
                BaseOxygenView entityControl = GetEntityControl(entity.DataType);

                BaseOxygenEntityViewModel entityVM = entityControl._weakTypedVM as BaseOxygenEntityViewModel;

                if (entityVM != null)
                {
                    // Set before the pane is registered and before GetEntity is called at the end
                    // of this block.
                    entityVM.IsProduction = production;

                    if (paste)
                    {
                        // A paste makes a new entity: its id becomes -1, so AddEntityWindow leaves
                        // it out of the entity map and the header reads "Page creation".
                        entityIdentifier = "creation";
                        entityVM._weakTypedEntity.Id = -1;
                    }
                    else
                    {
                        entityIdentifier = entity.Id.ToString();
                        //variabilisation de l'Id car c'est cette valeur qui est set pour l'entité chargée (apres l'appel en bas de methode
                        //GetEntity(int Id)
                        string entityName = entity.Name;
                        // The source id is kept on the view model's entity so the GetEntity call
                        // below loads that entity.
                        entityVM._weakTypedEntity.Id = entity.Id;
                    }

                    //ouvrir l'onglet
                    ContentPane entityWindow = OxygenApplication.Current.MainWindow.DockManager.AddDocument(entity.DataType.ToString() + " " + entityIdentifier, entityControl);
                    // EntityWindow_Closing handles the dirty prompt, template unlock and tracker
                    // removal for this pane.
                    entityWindow.Closing += EntityWindow_Closing;
                    entityWindow.AllowDockingFloating = true;
                    entityWindow.CloseAction = PaneCloseAction.RemovePane;
                    entityWindow.AllowFloatingOnly = true;
                    entityWindow.AllowDocking = true;
                    entityWindow.AllowInDocumentHost = true;
                    entityWindow.AllowPinning = false;
                    entityWindow.SaveInLayout = false;
                    entityWindow.Visibility = Visibility.Visible;
                    entityWindow.Activate();
                    //On set un tooltip avec la description
                    PaneTabItem paneTabItem = GetPaneTab(entityWindow);
                    // GetPaneTab returns null when the pane is not hosted in a TabControl, such as
                    // a floating pane; the tooltip is then skipped.
                    if (paneTabItem != null)
                    {
                        paneTabItem.ToolTip = entity.Name;
                    }

                    // Registered before GetEntity, so callbacks raised while loading can find the
                    // pane by its view model; OnEntityLoaded and OnAfterPaste index
                    // _entityWindowsByVM directly.
                    WindowTracker.AddEntityWindow(entityVM, entityWindow);

                    if (paste)
                    {
                        //On empêche l'exécution du RefreshDomain pour évider un problème de NullRef
                        entityVM.IsPastingEntity = true;

                        // Page and property view models take the source's context and its last
                        // domain; Domains must not be empty, as Last throws on an empty sequence.
                        if (entityVM is PageViewModel)
                        {
                            ((PageViewModel)entityVM).ContextAfterPaste = ((OxygenAdminPage)entity).Context;
                            ((PageViewModel)entityVM).DomainAfterPaste = ((OxygenAdminPage)entity).Domains.Last();
                        }
                        else if (entityVM is PropertyViewModel)
                        {
                            ((PropertyViewModel)entityVM).ContextAfterPaste = ((OxygenAdminProperty)entity).Context;
                            ((PropertyViewModel)entityVM).DomainAfterPaste = ((OxygenAdminProperty)entity).Domains.Last();
                        }
                    }

                    // Loads by the source entity's id in both cases, even though on a paste the
                    // view model's own entity id was set to -1 above.
                    entityVM.GetEntity(entity.Id);
                }
            }

            Log.Info("End Opening entity " + UrlHelper.GetUrl(entity));
        }

        /// <summary>
        /// Chooses which non-entity pane OpenOtherWindow builds.
        /// </summary>
        public enum WindowType
        {
            Profile,
            Publish,
            Fragment
        }

        /// <summary>
        /// Open a window containing the not cast entity
        /// </summary>
        /// <param name="type">The window type</param>
        /// <param name="title">The window title</param>
        public static void OpenOtherWindow(WindowType type, string title)
        {
            BaseOxygenEntityViewModel vm = null;
            BaseOxygenView control = null;

            Log.Info("Start Opening entity " + type.ToString());

            // Duplicates are found by tab header text rather than through WindowTracker, so the
            // title must match the existing header exactly for the pane to be reused.
            ContentPane paneCheck = WindowManager.GetPaneByTitle(title);

            if (paneCheck != null)
            {
                paneCheck.Activate();
                return;
            }

            // A WindowType value not handled here leaves vm null, and nothing opens.
            if (type == WindowType.Profile)
            {
                control = new ProfileView();
                vm = new ProfileViewModel();
            }
            else if (type == WindowType.Publish)
            {
                control = new PublicationView();
                vm = new PublicationViewModel();
            }
            else if (type == WindowType.Fragment)
            {
                control = new FragmentTraductionView();
                vm = new FragmentTraductionViewModel();
            }

            if (vm != null)
            {
                // Both links are set: OtherWindow_Closing reads DataContext while other code reads
                // _weakTypedVM.
                control.DataContext = vm;
                control._weakTypedVM = vm;

               

                ContentPane entityWindow = OxygenApplication.Current.MainWindow.DockManager.AddDocument(title, control);
                // OtherWindow_Closing is used instead of EntityWindow_Closing, so these panes get
                // no template unlock and no vm.Cleanup on close.
                entityWindow.Closing += OtherWindow_Closing;
                entityWindow.AllowDockingFloating = true;
                entityWindow.CloseAction = PaneCloseAction.RemovePane;
                entityWindow.AllowFloatingOnly = true;
                entityWindow.AllowDocking = true;
                entityWindow.AllowInDocumentHost = true;
                entityWindow.AllowPinning = false;
                entityWindow.SaveInLayout = false;
                entityWindow.Visibility = Visibility.Visible;
                entityWindow.Activate();

                // These view models may have no entity; AddEntityWindow then records the pane by
                // view model only.
                WindowTracker.AddEntityWindow(vm, entityWindow);
            }
        }

        /// <summary>
        /// Matches on pane.Name, not on the tab header, and makes every matching collapsed pane
        /// visible without activating it.
        /// </summary>
        public static void ShowPane(string title)
        {
            foreach (ContentPane pane in OxygenApplication.Current.MainWindow.DockManager.GetPanes(PaneNavigationOrder.ActivationOrder))
            {
                if (pane.Name == title)
                {
                    if(pane.Visibility == Visibility.Collapsed)
                        pane.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Does nothing when the view model has no tracked pane.
        /// </summary>
        public static void ActivatePane(BaseOxygenEntityViewModel entity)
        {
            ContentPane activePane = WindowManager.WindowTracker.GetContentPane(entity);
            if (activePane != null)
            {
                activePane.Activate();
            }
        }

        /// <summary>
        /// Returns the first pane, in activation order, whose TabHeader text equals the title, or
        /// null if none does.
        /// </summary>
        public static ContentPane GetPaneByTitle(string title)
        {
            ContentPane pane = null;
            foreach (ContentPane panes in OxygenApplication.Current.MainWindow.DockManager.GetPanes(PaneNavigationOrder.ActivationOrder))
            {
                if (panes.TabHeader.ToString() == title)
                {
                    pane = panes;
                    break;
                }
            }
            return pane;
        }

        #region Private methods

        /// <summary>
        /// Handle the Close Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void EntityWindow_Closing(object sender, PaneClosingEventArgs e)
        {
            // The sender must be a ContentPane whose content is a BaseOxygenView; either cast
            // throws otherwise.
            ContentPane paneSender = (ContentPane)sender;

            // When the view has no entity view model, nothing is cancelled or removed; the pane
            // closes and only the collection below runs.
            BaseOxygenEntityViewModel vm = (((BaseOxygenView)paneSender.Content)._weakTypedVM as BaseOxygenEntityViewModel);

            if (vm != null)
            {
                Log.Info("OtherWindow_Closing - Fermeture de l'entité de type {0}", vm._weakTypedEntity.DataType.ToString());

                // The dirty pane is brought to the front first so the user sees which tab the
                // prompt is about; answering No cancels the close.
                if (vm.IsDirty)
                {
                    WindowManager.ActivatePane(vm);
                    bool continueClosing = MsgBoxService.AskYesNo("Datas not saved", "Your datas are not saved.", "Do you want to continue ????");
                    if (continueClosing == false)
                    {
                        Log.Info("OtherWindow_Closing - Fermeture annulée par l'utilisateur");
                        e.Cancel = true;
                    }
                }

                // Cleanup runs only when no handler has cancelled the close.
                if (e.Cancel == false)
                {
                    //Deverrouillage d'un template si il etait verrouillé.
                    if (vm._weakTypedEntity.DataType == OxygenDataType.Template && vm._weakTypedEntity.Id != -1 && ((TemplateViewModel)vm).IsEnabled)
                    {
                        // The unlock is asynchronous; the pane closes without waiting for the
                        // service to answer.
                        WindowManager.UnlockTemplate(vm._weakTypedEntity.Id, OxygenApplication.Current.AppClient.CurrentUserContactable);
                    }

                    // The tracker entry is removed before Cleanup, and the handler is detached so
                    // a later Closing on the same pane does not run this again.
                    WindowTracker.RemoveEntityWindow(vm);
                    vm.Cleanup();
                    paneSender.Closing -= EntityWindow_Closing;
                }
            }

            // A full collection, a wait for finalizers, then a second collection to reclaim what
            // those finalizers released; this runs on every close attempt, even a cancelled one.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        private static void OtherWindow_Closing(object sender, PaneClosingEventArgs e)
        {
            ContentPane paneSender = (ContentPane)sender;

            // Reads DataContext rather than _weakTypedVM; OpenOtherWindow sets both to the same
            // view model.
            BaseOxygenEntityViewModel vm = ((BaseOxygenView)paneSender.Content).DataContext as BaseOxygenEntityViewModel;

            if (vm != null)
            {
                // Profile, publication and fragment view models may have no entity, hence the null
                // check before logging.
                if (vm._weakTypedEntity != null)
                {
                    Log.Info("OtherWindow_Closing - Fermeture de l'entité de type {0}", vm._weakTypedEntity.DataType.ToString());
                }

                // A dirty FragmentTraduction pane closes without asking.
                if (vm.IsDirty && vm._type != OxygenDataType.FragmentTraduction)
                {
                    bool continueClosing = MsgBoxService.AskYesNo("Datas not saved", "Your datas are not saved.", "Do you want to continue ????");
                    if (continueClosing == false)
                    {
                        Log.Info("OtherWindow_Closing - Fermeture Annulée");
                        e.Cancel = true;
                    }
                }

                if (e.Cancel == false)
                {
                    WindowManager.WindowTracker.RemoveEntityWindow(vm);
                    paneSender.Closing -= OtherWindow_Closing;


                    // Unlike EntityWindow_Closing, the forced collection runs only when the close
                    // goes ahead.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Closing through ContentPaneCommands.Close raises the Closing event, so the dirty prompt
        /// and cleanup run and the user can still cancel.
        /// </summary>
        public static void CloseEntityWindow(IOxygenEntity reference)
        {
            if (WindowTracker.IsEntityAlreadyOpened(reference))
            {
                ContentPane entityWindow = WindowTracker.GetContentPane(reference);

                Log.Info("Close Entity window " + UrlHelper.GetUrl(reference));

                entityWindow.ExecuteCommand(ContentPaneCommands.Close);
            }
        }

        /// <summary>
        /// Closes the pane chosen by GetInvalidContentPane, if there is one.
        /// </summary>
        public static void CloseEntityWindow()
        {
            ContentPane entityWindow = WindowTracker.GetInvalidContentPane();

            if (entityWindow != null)
            {
                Log.Info("Close Entity window ");
                entityWindow.ExecuteCommand(ContentPaneCommands.Close);
            }
        }

        #endregion

        /// <summary>
        /// Returns null for a null view model or one with no tracked pane, and when the pane
        /// content is not a BaseOxygenView.
        /// </summary>
        public static BaseOxygenView GetView(BaseOxygenViewModel vm)
        {
            BaseOxygenView baseView = null;
            if (vm != null)
            {
                ContentPane contentPane = WindowTracker.GetContentPane(vm);
                if (contentPane != null)
                {
                    baseView = contentPane.Content as BaseOxygenView;
                }
            }
            return baseView;
        }

        /// <summary>
        /// A no-op when no view is found.
        /// </summary>
        public static void HideAdorner(BaseOxygenViewModel vm)
        {
            BaseOxygenView baseView = null;
            baseView = GetView(vm);

            if (baseView != null)
                baseView.HideAdorner();
        }

        #region Event Handlers

        /// <summary>
        /// Called when a view model's entity is replaced; it rekeys the entity map and refreshes
        /// the tab tooltip.
        /// </summary>
        public static void OnEntityChanged(BaseOxygenEntityViewModel vm, IOxygenEntity oldValue)
        {

            // Rekeying happens only when the new entity has an id or an entity is being replaced,
            // and never during a paste or in a view model that does not allow editing.
            if (vm._weakTypedEntity.Id != -1 || oldValue != null)
            {
                if (!vm.IsPastingEntity && vm.AllowEditing)
                {
                    WindowTracker.OnEntityLoaded(vm, oldValue);
                }
            }

            if (vm._weakTypedEntity != null)
            {
                // The pane lookup itself is queued, so it runs at idle time after the entity map
                // has been rekeyed above.
                OxygenApplication.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                      (Action)(() =>
                                      {
                                          ContentPane pane = WindowTracker.GetContentPane(vm._weakTypedEntity);
                                          if (pane != null)
                                          {
                                              PaneTabItem paneTabItem = GetPaneTab(pane);
                                              if (paneTabItem != null)
                                              {
                                                  paneTabItem.ToolTip = vm._weakTypedEntity.Name;
                                              }
                                          }
                                      }
                                      ));
            }
        }

        /// <summary>
        /// Header stars are kept only for saved entities; an entity with Id -1 keeps its "Creation"
        /// header unchanged.
        /// </summary>
        public static void OnIsDirtyChanged(BaseOxygenEntityViewModel vm)
        {
            if (vm._weakTypedEntity != null)
            {
                if (vm._weakTypedEntity.Id != -1)
                {
                    WindowTracker.OnIsDirtyChanged(vm);
                }
            }
        }

        /// <summary>
        /// Event handler appelé après un Paste
        /// </summary>
        /// <param name="vm"></param>
        public static void AfterPaste(BaseOxygenEntityViewModel vm)
        {
            // Relabels the pane as a creation and drops its entity key; see
            // WindowTracker.OnAfterPaste.
            WindowTracker.OnAfterPaste(vm);
        }

        /// <summary>
        /// Deverrouillage du template.
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="user"></param>
        public static void UnlockTemplate(int Id, AdminUserContactable user)
        {
            // The try covers only client creation and the start of the call; a failure of the call
            // itself comes back in OnOxygenTemplateUnlocked.
            try
            {
                // An unsaved template (Id -1) has nothing to unlock.
                if (Id != -1)
                {

                    LockParameters lock_parameters = new LockParameters(OxygenDataType.Template, Id, user);

                    var proxy = OxygenClientHelper<OxygenTemplateServiceClient>.GetClient();
                    // The proxy is passed as the async state so the callback can finish the call
                    // and close that same client.
                    proxy.BeginUnlock(lock_parameters, new Guid(), OnOxygenTemplateUnlocked, proxy);
                }
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                             (Action)(() =>
                             {
                                 MsgBoxService.ShowError(ex.Message);
                             })
                         );
            }

        }

        private static void OnOxygenTemplateUnlocked(IAsyncResult asyncResult)
        {
            // Starts as null so the finally block has a value to pass even if the cast fails.
            OxygenTemplateServiceClient proxy = null;
            try
            {
                proxy = (OxygenTemplateServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<AdminLock> result = proxy.EndUnlock(asyncResult);
                // An error returned inside the result, rather than thrown, is rethrown as a
                // BusinessException so the single catch below reports both kinds.
                if (result.Error != null) throw new BusinessException(new FaultException<ExceptionFault>(result.Error));

            }
            catch (Exception exception)
            {
                // Runs on a WCF callback thread, not on the UI thread, so the error is shown
                // through the dispatcher; the finally block still closes the proxy.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                             (Action)(() =>
                             {
                                 MsgBoxService.ShowError(exception.Message);
                             })
                         );
            }
            finally
            {

                Log.Info("End Unlock");
                // The client is closed whether the unlock worked or not.
                OxygenClientHelper<OxygenTemplateServiceClient>.CloseClient(proxy);
            }

        }

        #endregion

        /// <summary>
        /// Fermeture forcée
        /// </summary>
        public static void CloseUnknownEntityWindow(BaseOxygenViewModel entity)
        {
            // Closes the view model's pane if it is tracked, then shows the warning in either
            // case; the close goes through the normal Closing handler.
            Log.Info("Close Entity window " );

            ContentPane pane = WindowTracker.GetContentPane(entity);
            if (pane != null)
            {
                pane.ExecuteCommand(ContentPaneCommands.Close);
            }

            MsgBoxService.ShowWarning("Can't open this entity", "Entity doesn't exist.");
        }

        #region Private methods

        /// <summary>
        /// Retourne un Control cast selon le type passé en paramètre
        /// </summary>
        /// <param name="typeEntity"></param>
        /// <returns></returns>
        private static BaseOxygenView GetEntityControl(OxygenDataType typeEntity)
        {
            // Maps a data type to a new view; Fragment and any unlisted type give null.
            BaseOxygenView entityWindow = null;

            switch (typeEntity)
            {
                case OxygenDataType.Domain:
                    entityWindow = new DomainView();
                    break;
                case OxygenDataType.Page:
                    entityWindow = new PageView();
                    break;
                case OxygenDataType.Template:
                    entityWindow = new TemplateView();
                    break;
                case OxygenDataType.Property:
                    entityWindow = new PropertyView();
                    break;
                case OxygenDataType.PropertyDefinition:
                    entityWindow = new PropertyDefinitionView();
                    break;
                case OxygenDataType.User:
                    entityWindow = new UserView();
                    break;
                case OxygenDataType.PageModel:
                    entityWindow = new PageModelView();
                    break;
                case OxygenDataType.PageMetadata:
                    entityWindow = new PageMetadataView();
                    break;
                case OxygenDataType.Fragment:
                    break;
                default:
                    break;
            }

            return entityWindow;
        }

        public static void ShowMessage(string text)
        {
            MessageBoxView message = new MessageBoxView(text);
        }

        /// <summary>
        /// Keeps two maps to the same panes: every tracked pane is keyed by its view model, and
        /// panes of entities with an id are also keyed by entity.
        /// </summary>
        private static class WindowTracker
        {

            /// <summary>
            /// Keys are compared through OxygenEntityEqualityComparer rather than by reference, so
            /// another instance of an entity finds the pane whenever that comparer calls the two
            /// equal.
            /// </summary>
            private static Dictionary<IOxygenEntity, ContentPane> _entityWindowsByEntity = new Dictionary<IOxygenEntity, ContentPane>(new OxygenEntityEqualityComparer());
            /// <summary>
            /// Uses the view models' default equality; each registered pane has exactly one entry
            /// here until RemoveEntityWindow.
            /// </summary>
            private static Dictionary<BaseOxygenViewModel, ContentPane> _entityWindowsByVM = new Dictionary<BaseOxygenViewModel, ContentPane>();


            public static void AddEntityWindow(BaseOxygenEntityViewModel vm, ContentPane cp)
            {

                // Dictionary.Add throws on a duplicate key, so registering the same view model
                // twice, or a second pane for an already mapped entity, throws to the caller.
                _entityWindowsByVM.Add(vm, cp);
                if (vm._weakTypedEntity != null)
                {
                    if (vm._weakTypedEntity.Id != -1)
                        _entityWindowsByEntity.Add(vm._weakTypedEntity, cp);
                }
            }

            /// <summary>
            /// Returns null when the view model is not tracked; a null key makes TryGetValue throw.
            /// </summary>
            public static ContentPane GetContentPane(BaseOxygenViewModel vm)
            {
                ContentPane foundContentPane = null;

                _entityWindowsByVM.TryGetValue(vm, out foundContentPane);

                return foundContentPane;
            }

            /// <summary>
            /// Returns null when no pane is mapped to the entity.
            /// </summary>
            public static ContentPane GetContentPane(IOxygenEntity entity)
            {
                ContentPane foundContentPane = null;

                _entityWindowsByEntity.TryGetValue(entity, out foundContentPane);

                return foundContentPane;
            }

            public static bool IsEntityAlreadyOpened(IOxygenEntity entity)
            {
                return _entityWindowsByEntity.ContainsKey(entity);
            }

            /// <summary>
            /// Despite its name, returns the pane of some entity of the given type, or null when
            /// none is open; FirstOrDefault gives a default pair whose Value is null, and
            /// dictionary order decides which match comes first.
            /// </summary>
            public static ContentPane IsEntityAlreadyOpened(OxygenDataType type)
            {

                return _entityWindowsByEntity.Where(f => f.Key.DataType == type).FirstOrDefault().Value;

            }

            #region Event Handlers

            /// <summary>
            /// Moves the entity key from the old entity to the new one; a missing view model or a
            /// duplicate key is caught and shown as an error instead of thrown.
            /// </summary>
            public static void OnEntityLoaded(BaseOxygenEntityViewModel vm, IOxygenEntity oldValue)
            {
                if (vm._weakTypedEntity != null)
                {
                    try
                    {
                        // Throws KeyNotFoundException if the view model was never registered,
                        // which the catch below reports.
                        ContentPane pane = _entityWindowsByVM[vm];

                        // 25/04/2011 - Fix sur le MemoryLeak : on doit remove l'entité précédente sinon on garde une ref. forte
                        if (oldValue != null) _entityWindowsByEntity.Remove(oldValue);
                        // fin du fix

                        if (oldValue != null && oldValue.Id == -1 && vm._weakTypedEntity.Id != -1)
                        {
                            // Cannot update ui element from another thread
                            OxygenApplication.Current.Dispatcher.BeginInvoke
                                (DispatcherPriority.ApplicationIdle, new Action<ContentPane>((pane1) => pane1.Header = vm._weakTypedEntity.DataType.ToString() + " " + vm._weakTypedEntity.Id.ToString()), pane);
                        }

                        // Add throws if the new entity is already mapped to some pane; removing
                        // oldValue first means reloading the same entity does not clash.
                        _entityWindowsByEntity.Add(vm._weakTypedEntity, pane);

                    }
                    catch (Exception e)
                    {
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                                  (Action)(() =>
                                        {
                                            MsgBoxService.ShowError(e.Message);
                                        })
                                );
                    }
                }
                else
                {
                    // Thrown outside the try, so a null entity reaches the caller instead of the
                    // message box.
                    throw new ApplicationException("Ne peut pas retrouver l'onglet de l'entité : l'entité doit forcément avoir un id");
                }
            }

            /// <summary>
            /// Adds or removes a trailing " *" on the tab header to mark unsaved changes, only for
            /// editable view models with a saved entity.
            /// </summary>
            public static void OnIsDirtyChanged(BaseOxygenEntityViewModel vm)
            {
                try
                {
                    if (vm.AllowEditing)
                    {
                        //Recherche l'onglet concerné
                        ContentPane pane = _entityWindowsByVM[vm];
                        if (vm._weakTypedEntity.Id != -1)
                        {
                            // Cannot update ui element from another thread

                            OxygenApplication.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                             (Action<ContentPane>)((paneLocal) =>
                             {
                                 // The header and vm.IsDirty are read when the queued action runs,
                                 // not when the change was raised, so the latest state wins.
                                 string currentHeader = paneLocal.Header.ToString();

                                 if (vm.IsDirty)
                                 {
                                     // The star is added only once: "Page 42" becomes "Page 42 *",
                                     // and a second dirty notification leaves it as is.
                                     if (currentHeader[currentHeader.Length - 1] != '*')
                                     {
                                         paneLocal.Header = paneLocal.Header + " *";
                                     }
                                 }
                                 else
                                 {
                                     if (currentHeader[currentHeader.Length - 1] == '*')
                                     {
                                         // Drops the last two characters, the space and the star,
                                         // so "Page 42 *" goes back to "Page 42".
                                         paneLocal.Header = currentHeader.Substring(0, currentHeader.Length - 2);
                                     }
                                 }
                             }
                             ), pane);
                        }
                    }
                }
                catch (Exception e)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                              (Action)(() =>
                                    {
                                        MsgBoxService.ShowError(e.Message);
                                    })
                            );
                }


            }

            /// <summary>
            /// Unhooks the view model's handlers first, then removes both map entries; returns true
            /// if either map held an entry.
            /// </summary>
            public static bool RemoveEntityWindow(BaseOxygenEntityViewModel vm)
            {
                vm.RemoveEventHandler();
                bool retVal = _entityWindowsByVM.Remove(vm);
                if (vm._weakTypedEntity != null)
                {
                    // The Remove call is on the left of the OR, so it runs even when retVal is
                    // already true.
                    retVal = _entityWindowsByEntity.Remove(vm._weakTypedEntity) || retVal;
                }

                return retVal;
            }

            /// <summary>
            /// Looks for a pane known by view model but absent from the entity map, skipping panes
            /// whose Name has "Creation" after its first character; IndexOf of -1 or 0 does not
            /// skip.
            /// </summary>
            public static ContentPane GetInvalidContentPane()
            {
                bool find = false;
                ContentPane pane = null;
                foreach (KeyValuePair<BaseOxygenViewModel, ContentPane> kvp in _entityWindowsByVM)
                {
                    string title = kvp.Value.Name;
                    if (title.IndexOf("Creation") <= 0)
                    {
                        // find is reset for each pane; the last pane that is not in the entity
                        // map is the one returned.
                        find = false;
                        // A linear scan over all entity entries for each candidate pane, comparing
                        // panes by reference.
                        foreach (KeyValuePair<IOxygenEntity, ContentPane> kvp2 in _entityWindowsByEntity)
                        {
                            if (kvp2.Value == kvp.Value)
                                find = true;
                        }
                        if (!find)
                            pane = kvp.Value;
                    }
                }
                return pane;
            }

            /// <summary>
            /// Event handler appelé après un Paste
            /// </summary>
            /// <param name="vm"></param>
            public static void OnAfterPaste(BaseOxygenEntityViewModel vm)
            {
                //Recherche l'onglet concerné
                ContentPane pane = _entityWindowsByVM[vm];

                // Cannot update ui element from another thread
                OxygenApplication.Current.Dispatcher.BeginInvoke
                    (DispatcherPriority.ApplicationIdle, new Action<ContentPane>((contentPane) => contentPane.Header = vm._weakTypedEntity.DataType.ToString() + " creation"), pane);


                // The pane stays tracked by view model, but its entity key is removed, so the
                // pasted copy is no longer found under that entity.
                _entityWindowsByEntity.Remove(vm._weakTypedEntity);
            }

            #endregion
        }
        #endregion
        /// <summary>
        /// Retourne les droits de l'utilisateur courant sur le type passé en paramètre
        /// </summary>
        /// <param name="adt"></param>
        /// <returns></returns>
        private static ProfileAction GetRights(OxygenDataType adt)
        {
            // Read from the application's rights manager for the current user on each call, not
            // cached here.
            return OxygenApplication.Current.AppClient.AppRightsManager.GetRightByAdminDataType(adt);
        }

        private static PaneTabItem GetPaneTab(ContentPane pane)
        {
            // A docked tab's logical parent is the TabControl; floating or other hosts give null,
            // as can a container that has not been generated yet.
            TabControl tabControl = LogicalTreeHelper.GetParent(pane) as TabControl;
            if (tabControl != null)
            {
                return tabControl.ItemContainerGenerator.ContainerFromItem(pane) as PaneTabItem;
            }
            return null;
        }

        #region Méthodes permettant de mettre ou d'enlever l'adorner sur les vues autre que PageElementView

        /// <summary>
        /// Affichage de l'adorner sur la vue de publication.
        /// </summary>
        internal static void ShowPublicationAdorner()
        {
            // Queued at ApplicationIdle; the title "Publish window" must match the title given to
            // OpenOtherWindow for the publication pane, or nothing is shown.
            OxygenApplication.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                      (Action)(() =>
                                      {
                                          ContentPane pane = GetPaneByTitle("Publish window");
                                          if (pane != null)
                                          {
                                              (pane.Content as BaseOxygenView).ShowSavingAdorner();
                                          }
                                      }
                                      ));
        }

        /// <summary>
        /// Retrait de l'adorner sur la vue de publication.
        /// </summary>
        internal static void HidePublicationAdorner()
        {
            // Same lookup as ShowPublicationAdorner, so it only finds the pane when the titles
            // match.
            OxygenApplication.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                                      (Action)(() =>
                                      {
                                          ContentPane pane = GetPaneByTitle("Publish window");
                                          if (pane != null)
                                          {
                                              (pane.Content as BaseOxygenView).HideAdorner();
                                          }
                                      }
                                      ));
        }

        #endregion
    }
}
