/*
 * Backs a profile-administration screen. It fetches features, profiles and the selected profile's
 * rights from a WCF profile service, lets the user build a right for one feature as a combination
 * of action flags, and sends the edited profile back on save. Each service call follows the same
 * pattern: a fresh client is passed as the async state, and the callback ends the call, moves
 * results or errors onto the dispatcher, and closes the client. Checkbox entities feed
 * ChangeRight, which keeps _CurrentRightNumber in step with the ticked actions. CreateRight and
 * DeleteRight edit the selected profile's Rights and NewRights lists and set IsDirty, and IsDirty
 * and IsSaving together decide whether changing SelectedProfile asks the user first.
 */
using com.dranelio.asynchronous.wcf;
using com.dranelio.business.admin;
using com.dranelio.logging;
using com.dranelio.oxygen.admin;
using com.dranelio.toolkit.wpf.exception;
using com.dranelio.wcf.oxygen.admin;
using com.dranelio.wcf.oxygen.admin.clients;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Windows.Input;
using System.Windows.Threading;
using com.dranelio.oxygen.tools.helper;
using com.dranelio.oxygen.helper;

namespace com.dranelio.oxygen.viewmodel
{
    public class ProfileViewModel : BaseOxygenEntityViewModel
    {
        #region Declarations

        /// <summary>
        /// Bitwise combination of the ProfileAction flags currently ticked. ChangeRight adds or
        /// removes one flag per checkbox change, and CreateRight refuses to build a right while it
        /// equals None.
        /// </summary>
        private ProfileAction _CurrentRightNumber;
        /// <summary>
        /// Set by OnEndSave just before it replaces SelectedProfile with the saved copy, so the
        /// setter skips the unsaved-changes prompt; the setter's accept branch clears it again.
        /// </summary>
        internal Boolean IsSaving;

        #region SelectedFeature

        /// <summary>
        /// The <see cref="SelectedFeature" /> property's name.
        /// </summary>
        public const string SelectedFeaturePropertyName = "SelectedFeature";

        /// <summary>
        /// Feature the next right is created for; setting it refreshes the action checkboxes from
        /// the profile's existing right for that feature.
        /// </summary>
        private OxygenAdminFeature _selectedFeature;

        #endregion

        #region SelectedProfile

        /// <summary>
        /// The <see cref="SelectedProfile" /> property's name.
        /// </summary>
        public const string SelectedProfilePropertyName = "SelectedProfile";

        private OxygenProfileEntity _selectedProfile;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ProfileViewModel class.
        /// </summary>
        public ProfileViewModel() : base(OxygenDataType.Profile)
        {            
            // The collections exist before the loads start because the service callbacks add to
            // them later on the dispatcher.
            FeaturesCollection = new ObservableCollection<OxygenAdminFeature>();
            ProfileActions = new ObservableCollection<ProfileActionEntity>();
            ProfilesCollection = new ObservableCollection<OxygenProfileEntity>();
            // These only start asynchronous calls; results arrive later in their callbacks, so the
            // collections are still empty when the constructor returns.
            LoadRightsActions();
            LoadFeatures();
            LoadProfiles();

            CreateRightCommand = new RelayCommand(CreateRight);
            DeleteRightCommand = new RelayCommand<object>(r => DeleteRight(r));
            SaveCommand = new RelayCommand(Save);

            // Starts with no action selected, matching the unchecked checkboxes just created by
            // LoadRightsActions.
            _CurrentRightNumber = ProfileAction.None;
            IsDirty = false;            
        }
        #endregion

        #region Properties

        public ObservableCollection<OxygenAdminFeature> FeaturesCollection { get; set; }

        public ObservableCollection<ProfileActionEntity> ProfileActions { get; set; }
        
        public ObservableCollection<OxygenProfileEntity> ProfilesCollection { get; set; }

        public ICommand CreateRightCommand { get; set; }

        public RelayCommand<Object> DeleteRightCommand { get; set; }
        
        public ICommand SaveCommand { get; set; }

        public OxygenAdminFeature SelectedFeature
        {
            get { return _selectedFeature; }
            set
            {
                // Reference comparison: reselecting the same feature does nothing, so checkboxes
                // the user has already ticked are not overwritten.
                if (_selectedFeature == value) return;

                _selectedFeature = value;

                RaisePropertyChanged(SelectedFeaturePropertyName);

                // Runs after the field is set so UpdateCheckBox reads the new feature; setting
                // null leaves the checkboxes as they are.
                UpdateCheckBox();
            }
        }
        
        public OxygenProfileEntity SelectedProfile
        {
            get { return _selectedProfile; }
            set
            {
                Boolean isokTochange = true;

                // Reference comparison, so a different instance of the same profile, such as the
                // saved copy assigned by OnEndSave, goes through the full path below.
                if (_selectedProfile == value) return;

                // Kept so the refusal branch can put the previous profile back.
                OxygenProfileEntity origValue = _selectedProfile;

                // The field changes before the prompt, so anything reading SelectedProfile while
                // the question is shown already sees the new value.
                _selectedProfile = value;

                // The prompt appears only when there are unsaved edits and the change is not the
                // one OnEndSave makes after a save.
                if (IsDirty && !IsSaving)
                {
                    isokTochange = MsgBoxService.AskYesNo("Save datas", "Some modifications are not saved", "Do you want to continue ?");
                }

                if (isokTochange)
                {
                    // Deferred through the dispatcher so the assignment, notification and rights
                    // reload run after the current call returns. LoadRights then refills the new
                    // profile's Rights from the service, and both flags are cleared because the
                    // shown data now matches the server.
                    _dispatcher.BeginInvoke(new Action(() =>
                    {
                        _selectedProfile = value;
                        RaisePropertyChanged(SelectedProfilePropertyName);
                        LoadRights(_selectedProfile.Id);
                            IsDirty = false;
                            IsSaving = false;

                    }), new object[] { });
                }
                else
                {
                    // On refusal the previous profile is restored and a change notification is
                    // raised so the bound view moves its selection back.
                    _dispatcher.BeginInvoke(new Action(() =>
                    {
                        _selectedProfile = origValue;
                        RaisePropertyChanged(SelectedProfilePropertyName, true);
                    }), new object[] { });
                }

            }
        }

        #endregion

        #region Methodes

        /// <summary>
        /// Builds one checkbox entity per ProfileAction name other than None; each entity's
        /// PropertyChanged feeds ChangeRight, so ticking or unticking updates _CurrentRightNumber.
        /// </summary>
        private void LoadRightsActions()
        {
            foreach (String nameknown in Enum.GetNames(typeof(ProfileAction)))
            {
                if (nameknown != ProfileAction.None.ToString())
                {
                    ProfileActionEntity pae = new ProfileActionEntity(nameknown);
                    ProfileActions.Add(pae);
                    // Subscribed after the constructor has set Action, so that first assignment
                    // never reaches ChangeRight.
                    pae.PropertyChanged += (s, e) => ChangeRight(s);
                }
            }
        }

        /// <summary>
        /// Starts fetching the rights of the given profile; the client travels as the async state
        /// so OnServiceEndGetRights can end the call and close it. Only failures while starting the
        /// call are caught here.
        /// </summary>
        private void LoadRights(Int32 idProfil)
        {
            Log.Info("ProfileViewModel - Begin Loading Rights");

            try
            {
                OxygenProfileServiceClient client = OxygenClientHelper<OxygenProfileServiceClient>.GetClient();
                client.BeginGetProfileRights(new GetProfileRightsParameters(idProfil), Guid.NewGuid(), OnServiceEndGetRights, client);
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(ex.Message)));
            }
        }

        /// <summary>
        /// Runs on whatever thread completes the call, not necessarily the UI thread. A service
        /// fault is rethrown as BusinessException and any other exception as GuiException, both
        /// inside dispatcher callbacks so they surface on the UI thread instead of here.
        /// </summary>
        private void OnServiceEndGetRights(IAsyncResult asyncResult)
        {
            OxygenProfileServiceClient client = null;

            try
            {
                client = (OxygenProfileServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<OxygenProfileRight[]> result = client.EndGetProfileRights(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), result.Error);
                }
                else if (result.Result != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        // The list is cleared and refilled in place, so views bound to
                        // SelectedProfile.Rights show the server's rights; SelectedProfile is read
                        // when this runs, not when the call was made.
                        this.SelectedProfile.Rights.Clear();

                        foreach (OxygenProfileRight right in result.Result)
                        {
                            this.SelectedProfile.Rights.Add(right);
                        }

                        // Freshly loaded rights count as unmodified.
                        IsDirty = false;
                    }));
                }
            }
            catch (System.Exception error)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((e) =>
                {
                    throw new GuiException(e);
                }), error);
            }
            finally
            {
                Log.Info("ProfileViewModel - End Load Rights");

                // In finally so the client is closed after success, fault and exception alike.
                OxygenClientHelper<OxygenProfileServiceClient>.CloseClient(client);
            }
        }

        /// <summary>
        /// Same Begin/End pattern as LoadRights with no parameters; features are appended, not
        /// replaced, so each completed call adds to FeaturesCollection.
        /// </summary>
        private void LoadFeatures()
        {
            Log.Info("ProfileViewModel - Begin Loading Features");

            try
            {
                OxygenProfileServiceClient client = OxygenClientHelper<OxygenProfileServiceClient>.GetClient();
                client.BeginGetFeatures(null, Guid.NewGuid(), OnServiceEndGetFeatures, client);
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(ex.Message)));
            }
        }

        private void OnServiceEndGetFeatures(IAsyncResult asyncResult)
        {
            OxygenProfileServiceClient client = null;

            try
            {
                client = (OxygenProfileServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<OxygenAdminFeature[]> result = client.EndGetFeatures(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), result.Error);
                }
                else if (result.Result != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        foreach (OxygenAdminFeature feature in result.Result)
                        {
                            this.FeaturesCollection.Add(feature);
                        }

                        IsDirty = false;
                    }));
                }
            }
            catch (System.Exception error)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((e) =>
                {
                    throw new GuiException(e);
                }), error);
            }
            finally
            {
                Log.Info("ProfileViewModel - End Loading Features");

                OxygenClientHelper<OxygenProfileServiceClient>.CloseClient(client);
            }
        }

        /// <summary>
        /// Same pattern for the profile list; each completed load appends its profiles to
        /// ProfilesCollection.
        /// </summary>
        private void LoadProfiles()
        {

            Log.Info("ProfileViewModel - Loading Profiles");

            try
            {
                OxygenProfileServiceClient client = OxygenClientHelper<OxygenProfileServiceClient>.GetClient();
                client.BeginGetProfiles(null, Guid.NewGuid(), OnServiceEndGetProfiles, client);
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(ex.Message)));
            }
        }

        private void OnServiceEndGetProfiles(IAsyncResult asyncResult)
        {
            OxygenProfileServiceClient client = null;

            try
            {
                client = (OxygenProfileServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<OxygenProfileEntity[]> result = client.EndGetProfiles(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), result.Error);
                }
                else if (result.Result != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        foreach (OxygenProfileEntity profil in result.Result)
                        {
                            this.ProfilesCollection.Add(profil);
                        }

                        IsDirty = false;
                    }));
                }
            }
            catch (System.Exception error)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((e) =>
                {
                    throw new GuiException(e);
                }), error);
            }
            finally
            {
                Log.Info("ProfileViewModel - End Loading Profiles");

                OxygenClientHelper<OxygenProfileServiceClient>.CloseClient(client);
            }
        }

        /// <summary>
        /// Does nothing here; rights are fetched through LoadRights when SelectedProfile changes.
        /// </summary>
        public override void GetEntity(int id)
        {
        }

        /// <summary>
        /// Gate for Save: passes when the user may create or may update the Profile feature, and
        /// fails with a warning only when both are denied.
        /// </summary>
        private bool BeforeSaveEntity()
        {
            RightManager rightManager = OxygenApplication.Current.AppClient.AppRightsManager;

            OxygenAdminFeature entityFeature = rightManager.GetFeatureByAdminDataType(OxygenDataType.Profile);

            if (!rightManager.CanCreateFeature(entityFeature) && !rightManager.CanUpdateFeature(entityFeature))
            {
                String title = "Not enough right";

                String message = String.Format("You don't have enough right to modify entity of type '{0}'.", OxygenDataType.Profile);

                MsgBoxService.ShowWarning(title, message);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends the whole SelectedProfile, including its NewRights list, to the service; nothing
        /// is sent when BeforeSaveEntity returns false.
        /// </summary>
        private void Save()
        {
            Log.Info("ProfileViewModel - Begin save rights");

            try
            {
                if (BeforeSaveEntity())
                {
                    OxygenProfileServiceClient client = OxygenClientHelper<OxygenProfileServiceClient>.GetClient();
                    client.BeginSaveProfile(this.SelectedProfile, Guid.NewGuid(), OnEndSave, client);
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(ex.Message)));
            }
        }

        private void OnEndSave(IAsyncResult asyncResult)
        {
            OxygenProfileServiceClient client = null;

            try
            {
                client = (OxygenProfileServiceClient)asyncResult.AsyncState;

                AsyncWcfResult<OxygenProfileEntity> result = client.EndSaveProfile(asyncResult);

                if (result.Error != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<ExceptionFault>((error) =>
                    {
                        throw new BusinessException(new FaultException<ExceptionFault>(error));
                    }), result.Error);
                }
                else if (result.Result != null)
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        // IsSaving must be set before SelectedProfile so the setter skips the
                        // unsaved-changes prompt; the setter then reloads that profile's rights
                        // and clears IsSaving.
                        IsSaving = true;
                        SelectedProfile = result.Result;
                        IsDirty = false;
                    }));
                }
            }
            catch (System.Exception error)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action<System.Exception>((e) =>
                {
                    throw new GuiException(e);
                }), error);
            }
            finally
            {
                Log.Info("ProfileViewModel - End save rights");

                OxygenClientHelper<OxygenProfileServiceClient>.CloseClient(client);
            }
        }

        /// <summary>
        /// Builds a right for SelectedFeature from _CurrentRightNumber and records it in both
        /// lists: Rights for display and NewRights for the next Save. Example: after DeleteRight
        /// left a None placeholder for feature F, ticking two actions and creating a right removes
        /// that placeholder from both lists and adds one right for F carrying both flags.
        /// </summary>
        private void CreateRight()
        {
            Log.Info("ProfileViewModel - begin CreateRight");

            try
            {
                if (SelectedFeature == null)
                {
                    MsgBoxService.ShowWarning("No feature selected", "You have to select a feature.");
                }
                else if (_CurrentRightNumber == ProfileAction.None)
                {
                    MsgBoxService.ShowWarning("No Action defined for right", "At least one action must must be set for the right.");
                }
                else
                {
                    // Remove temps none right
                    foreach (OxygenProfileRight OPR in SelectedProfile.Rights)
                    {
                        // The loop stops right after the removal, so enumeration never continues
                        // over the changed list.
                        if (OPR.Feature.FeatureId.Equals(SelectedFeature.FeatureId)
                            && OPR.RightsNum == ProfileAction.None)
                        {
                            SelectedProfile.Rights.Remove(OPR);
                            break;
                        }
                    }

                    // NewRights holds the changes to send; a pending None placeholder for this
                    // feature is dropped so the save carries the new right instead.
                    foreach (OxygenProfileRight OPR in SelectedProfile.NewRights)
                    {
                        if (OPR.Feature.FeatureId.Equals(SelectedFeature.FeatureId)
                            && OPR.RightsNum == ProfileAction.None)
                        {
                            SelectedProfile.NewRights.Remove(OPR);
                            break;
                        }
                    }


                    // A remaining right for the feature is replaced, not merged: the new flags
                    // come only from the checkboxes, which UpdateCheckBox pre-filled from this
                    // right when the feature was selected.
                    OxygenProfileRight ExistingRight = SelectedProfile.Rights.Where(f => f.Feature.FeatureId == SelectedFeature.FeatureId).FirstOrDefault();

                    // Remove existing right for the feature
                    if (ExistingRight != null) SelectedProfile.Rights.Remove(ExistingRight);

                    OxygenProfileRight OPRight = new OxygenProfileRight();
                    OPRight.Profile = SelectedProfile;
                    OPRight.Feature = SelectedFeature;
                    OPRight.RightsNum = _CurrentRightNumber;

                    SelectedProfile.NewRights.Add(OPRight);

                    SelectedProfile.Rights.Add(OPRight);

                    IsDirty = true;

                    // Clears the feature and every checkbox; each uncheck runs ChangeRight, which
                    // removes that flag from _CurrentRightNumber.
                    ResetRightsFields();
                }
            }
            catch (Exception ex)
            {
                _dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => MsgBoxService.ShowError(ex.Message)));
            }
            finally
            {
                Log.Info("ProfileViewModel - end CreateRight");
            }
        }

        /// <summary>
        /// Receives the bound item from DeleteRightCommand; anything that is not an
        /// OxygenProfileRight is ignored. After confirmation the right is replaced by a None
        /// placeholder in both lists, so the deletion is sent on the next Save and CreateRight can
        /// later drop the placeholder.
        /// </summary>
        private void DeleteRight(Object s)
        {
            OxygenProfileRight rightselected = s as OxygenProfileRight;

            if (rightselected != null)
            {
                bool okToemote = MsgBoxService.AskYesNo("Delete right", "You are deleting current right", "Are you sure ?");

                if (okToemote)
                {
                    foreach (OxygenProfileRight OPR in SelectedProfile.Rights)
                    {
                        // Matches by Feature reference, whereas CreateRight compares FeatureId.
                        if (OPR.Feature == rightselected.Feature)
                        {
                            SelectedProfile.Rights.Remove(OPR);
                            break;
                        }
                    }

                    OxygenProfileRight OPRight = new OxygenProfileRight();
                    OPRight.Profile = SelectedProfile;
                    OPRight.Feature = rightselected.Feature;
                    OPRight.RightsNum = ProfileAction.None;

                    SelectedProfile.Rights.Add(OPRight);

                    SelectedProfile.NewRights.Add(OPRight);

                    IsDirty = true;
                }
            }
        }

        private void ResetRightsFields()
        {
            SelectedFeature = null;

            foreach (ProfileActionEntity pae in ProfileActions)
            {
                pae.IsChecked = false;
            }
        }

        /// <summary>
        /// Keeps _CurrentRightNumber in step with one checkbox: the entity's Action name is parsed
        /// back to its ProfileAction value, and that flag is ORed in when checked or masked out
        /// when unchecked. Example with flags worth 1 and 2: ticking both gives 3, then unticking 1
        /// leaves 2.
        /// </summary>
        private void ChangeRight(Object c)
        {
            // Called for every property change on the entity but only reads IsChecked, so repeated
            // calls just set or clear the same bit.
            ProfileAction testedright = (ProfileAction)Enum.Parse(typeof(ProfileAction), ((ProfileActionEntity)c).Action);

            if (((ProfileActionEntity)c).IsChecked)
            {
                _CurrentRightNumber |= testedright;
            }
            else
            {
                _CurrentRightNumber &= ~testedright;
            }
        }

        /// <summary>
        /// Ticks each action whose name appears in the string form of RightsNum for the selected
        /// feature's right and unticks the rest. Setting IsChecked calls ChangeRight, so
        /// _CurrentRightNumber ends up holding the ticked flags. Nothing changes while the feature
        /// or the profile is null.
        /// </summary>
        private void UpdateCheckBox()
        {
            if (SelectedFeature != null && SelectedProfile != null)
            {
                foreach (ProfileActionEntity pae in ProfileActions)
                {
                    Boolean value = false;

                    foreach (OxygenProfileRight opr in SelectedProfile.Rights)
                    {
                        if (opr.Feature.FeatureId == SelectedFeature.FeatureId)
                        {
                            // The inner loop stops at the first matching right for this feature.
                            if (opr.RightsNum.ToString().Contains(pae.Action))
                            {
                                value = true;
                                break;
                            }
                        }
                    }

                    pae.IsChecked = value;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Checkbox item for one action name. Its PropertyChanged events drive ChangeRight in
    /// ProfileViewModel, and IsChecked is written by the view as well as by UpdateCheckBox and
    /// ResetRightsFields.
    /// </summary>
    public class ProfileActionEntity : ViewModelBase
    {
        private string _action;
        public string Action
        {
            get { return _action; }
            set
            {
                _action = value;
                RaisePropertyChanged("Action");
            }
        }

        #region isChecked

        private bool _isChecked;

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The notification is raised even when the value does not change, so ChangeRight
                // runs on every assignment.
                _isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }

        #endregion

        public ProfileActionEntity(string action)
        {
            this.Action = action;
        }
    }

}
