/*
 * Loads one user from a WCF service, then fetches the profile list and selects the entry whose id
 * matches the user's profile, and saves the user back with the chosen profile. GetEntity stores a
 * fresh task id and starts the request. OnEndGet drops replies that are stale or cancelled, stores
 * the user, then calls LoadProfiles, whose callback refills ProfilesCollection on the dispatcher.
 * Service faults are rethrown on the dispatcher as BusinessException and other failures as
 * GuiException. Each completion callback closes its client in a finally block.
 */
using System;
using System.ServiceModel;
using System.Windows.Threading;
using com.dranelio.asynchronous.wcf;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin.clients;
using System.Collections.ObjectModel;

namespace com.dranelio.oxygen.viewmodel
{
    public class UserViewModel : BaseOxygenEntityViewModel<OxygenUser, OxygenUserServiceClient>
    {
        /// <summary>
        /// Id of the latest Get request. OnEndGet compares each reply's TaskId with it, so a reply
        /// to an older GetEntity call is ignored once a newer call has started.
        /// </summary>
        private Guid _currentUserValidationTask;

        /// <summary>
        /// Property name that the SelectedProfile setter passes to RaisePropertyChanged.
        /// </summary>
        public const string SelectedProfileName = "SelectedProfile";
        private OxygenProfileEntity _selectedProfile;

        #region *** Properties ***

        /// <summary>
        /// Cleared before each refill in OnServiceEndGetProfiles, so reloading does not duplicate
        /// entries.
        /// </summary>
        public ObservableCollection<OxygenProfileEntity> ProfilesCollection { get; set; }

        public OxygenProfileEntity SelectedProfile
        {
            get { return _selectedProfile; }
            // Raises the change notification on every assignment, even when the value is
            // unchanged.
            set
            {
                _selectedProfile = value;
                RaisePropertyChanged(SelectedProfileName);
            }
        }

        #endregion
        public UserViewModel()
        {
            // default user.
            OxygenEntity = new OxygenUser(OxygenApplication.Current.AppClient.CurrentUserDate);
            ProfilesCollection = new ObservableCollection<OxygenProfileEntity>();

        }

        private void LoadProfiles()
        {
            Log.Info(string.Format(@"Loading Profiles"));

            try
            {
                OxygenProfileServiceClient client = OxygenClientHelper<OxygenProfileServiceClient>.GetClient();
                // The client is passed as async state so the callback can end the call and close
                // it. The task id here is not stored, so profile replies are not filtered the way
                // user replies are.
                client.BeginGetProfiles(null, Guid.NewGuid(), OnServiceEndGetProfiles, client);
            }
            catch (Exception exception)
            {
                // Errors raised while starting the call are shown in a message box at idle
                // priority on the dispatcher.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(exception.Message)));
            }
        }

        private void OnServiceEndGetProfiles(IAsyncResult asyncResult)
        {
            OxygenProfileServiceClient client = null;
            try
            {
                client = (OxygenProfileServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<OxygenProfileEntity[]> wcfResult = client.EndGetProfiles(asyncResult);

                if (wcfResult.Error != null)
                {
                    // Throwing inside the dispatched delegate raises the fault on the dispatcher's
                    // thread instead of the callback's thread.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<ExceptionFault>)(error => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), wcfResult.Error);
                }
                else if (wcfResult.Result != null)
                {
                    // The collection is changed through the dispatcher because WPF requires a
                    // bound ObservableCollection to be modified on its own thread.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        // Populate profiles.
                        ProfilesCollection.Clear();
                        foreach (var item in wcfResult.Result)
                        {
                            ProfilesCollection.Add(item);
                            // Example: if the reply holds ids 1, 2 and 3 and the user's profile id
                            // is 2, the item with id 2 becomes SelectedProfile. If no id matches,
                            // the previous selection stays. If ids repeat, the last match wins.
                            if (item.Id == OxygenEntity.Profile.Id)
                            {
                                SelectedProfile = item;
                            }
                        }

                        // Runs after the list and selection are filled, so the freshly loaded
                        // state reads as unmodified.
                        IsDirty = false;

                    }));
                }
            }
            catch (Exception exception)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)(error => { throw new GuiException(error); }), exception);
            }
            finally
            {
                Log.Info(string.Format(@"End Load Profiles"));
                // Runs on success and failure alike. The client may still be null here if the cast
                // above threw.
                OxygenClientHelper<OxygenProfileServiceClient>.CloseClient(client);
            }
        }

        public override void GetEntity(Int32 id)
        {
            Log.Info("UserViewModel - Begin GetEntity {0} " + id.ToString());
            OxygenUserServiceClient client = null;
            try
            {
                // Assigned before BeginGet, so the callback always compares against this request's
                // id.
                _currentUserValidationTask = Guid.NewGuid();

                client = OxygenClientHelper<OxygenUserServiceClient>.GetClient();
                client.BeginGet(id, _currentUserValidationTask, OnEndGet, client);
            }
            catch (Exception exception)
            {
                // BeginGet failed, so no callback will run to close this client. It is closed here
                // instead.
                OxygenClientHelper<OxygenUserServiceClient>.CloseClient(client);
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(exception.Message)));
            }
        }

        private void OnEndGet(IAsyncResult asyncResult)
        {
            OxygenUserServiceClient client = (asyncResult.AsyncState as OxygenUserServiceClient);
            try
            {
                AsyncWcfResult<OxygenUser> wcfResult = client.EndGet(asyncResult);

                // Stale or cancelled replies are dropped without a message, and the client is
                // still closed in finally.
                if (wcfResult.TaskId == _currentUserValidationTask && !wcfResult.Cancelled)
                {
                    if (wcfResult.Error != null)
                    {
                        _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<ExceptionFault>)(error => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), wcfResult.Error);
                    }
                    else if (wcfResult.Result != null && wcfResult.Result.NetsportUser.NetsportId != -1)
                    {
                        // A NetsportId of -1 leaves the current entity untouched. Otherwise the
                        // entity's Id is taken from NetsportUser.NetsportId.
                        OxygenEntity = wcfResult.Result;
                        OxygenEntity.Id = wcfResult.Result.NetsportUser.NetsportId;

                        // Load Profiles.
                        LoadProfiles();

                        IsDirty = false;
                    }
                }
            }
            catch (Exception exception)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)(error => { throw new GuiException(error); }), exception);
            }
            finally
            {
                Log.Info(string.Format(@"UserViewModel - end GetEntity"));
                OxygenClientHelper<OxygenUserServiceClient>.CloseClient(client);
            }
        }

        protected override bool BeforeSaveEntity()
        {
            // With no selection it returns false without calling the base check, and SaveEntity
            // then sends nothing.
            if (SelectedProfile != null)
            {
                OxygenEntity.Profile = SelectedProfile;
                return base.BeforeSaveEntity();
            }

            return false;
        }

        protected override void SaveEntity(bool CheckModification, bool forceSave)
        {
            Log.Info(string.Format(@"UserViewModel - Begin save user profile "));

            try
            {
                // The request goes out only when BeforeSaveEntity returns true. Its reply reaches
                // OnEndSave with the client as state.
                if (BeforeSaveEntity())
                {
                    OxygenUserServiceClient client = OxygenClientHelper<OxygenUserServiceClient>.GetClient();
                    client.BeginSave(OxygenEntity, Guid.NewGuid(), OnEndSave, client);
                }
            }
            catch (Exception exception)
            {
                // Exceptions from the checks or from starting the call are shown as a message box
                // at idle priority.
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(exception.Message)));
            }
        }

        private void OnEndSave(IAsyncResult asyncResult)
        {
            OxygenUserServiceClient client = null;
            try
            {
                client = (OxygenUserServiceClient)asyncResult.AsyncState;
                AsyncWcfResult<Boolean> wcfResult = client.EndSave(asyncResult);
                // Any reply without an error clears IsDirty on the dispatcher, whatever its
                // Boolean result holds.
                if (wcfResult.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<ExceptionFault>)(error => { throw new BusinessException(new FaultException<ExceptionFault>(error)); }), wcfResult.Error);
                }
                else
                {
                    // We've got in the UI thread.
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        IsDirty = false;
                    }));
                }

            }
            catch (Exception exception)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, (Action<Exception>)(error => { throw new GuiException(error); }), exception);
            }
            finally
            {
                Log.Info(@"UserViewModel - End Save user profile");
                // Closes the client whether the save reply succeeded or threw.
                OxygenClientHelper<OxygenUserServiceClient>.CloseClient(client);
            }
        }
    }
}
