/*
 * Holds the signed-in user's session state for the client and builds user stamps from it.
 * Assigning AppUser drives the whole setup in order: it loads the user's layout XML into
 * AppSettings, makes the user's profile the rights manager's only profile, reinitializes the
 * rights data, rebuilds the creation-feature list and reloads bookmarks, then raises the change
 * notification. The CurrentUser getters copy identity fields from the user's admin record and
 * throw a GuiException while no user is set. The rights manager sits in a static field, so every
 * AppClient instance shares it.
 */
using com.dranelio.business.admin;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.helper;
using com.dranelio.oxygen.viewmodel;
using com.dranelio.toolkit;
using com.dranelio.toolkit.wpf;
using com.dranelio.toolkit.wpf.exception;
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Windows;

namespace com.dranelio.oxygen.common
{
    public class AppClient : INotifyPropertyChanged
    {
        #region Constructors
        public AppClient()
        {
        }
        #endregion

        #region Members
        public RangeObservableCollection<string> AuthorizedLanguages = new RangeObservableCollection<string>();
        private OxygenUser _appUser;
        private OxygenSettings _appSettings = new OxygenSettings();
        /// <summary>
        /// Static, so it is shared by all AppClient instances; it stays null until AppRightsManager
        /// is first read or set.
        /// </summary>
        private static RightManager _appRightsManager;
        /// <summary>
        /// Holds the creation features that have a DataType, sorted by Name;
        /// InitializeAuthorizedFeatures replaces it with a fresh list on each user change.
        /// </summary>
        private List<OxygenAdminFeature> _AuthorizedCreationFeatures;
        #endregion

        #region Getter/Setter
        public AdminUserContactable CurrentUserContactable
        {
            get
            {
                if (_appUser != null)
                    return new AdminUserContactable
                        {
                            InternalName = _appUser.AdminEquinoxeUser.InternalName,
                            NetsportId = _appUser.AdminEquinoxeUser.NetsportId,
                            EmailAddress = _appUser.AdminEquinoxeUser.EmailAddress
                        };
                throw new GuiException("Logging Error", "Current Oxygen User is null", string.Empty);
            }
        }
        public AdminUserListable CurrentUserListable
        {
            get
            {
                if (_appUser != null)
                    return new AdminUserListable
                        {
                            InternalName = _appUser.AdminEquinoxeUser.InternalName,
                            NetsportId = _appUser.AdminEquinoxeUser.NetsportId
                        };
                throw new GuiException("Logging Error", "Current Oxygen User is null", string.Empty);
            }
        }
        public AdminUserDate CurrentUserDate
        {
            // Throws like CurrentUserContactable when no user is set; the stamp uses local time
            // from DateTime.Now.
            get { return new AdminUserDate(CurrentUserContactable, DateTime.Now); }
        }
        public OxygenUser AppUser
        {
            get { return _appUser; }
            // Expects a non-null user, since the steps below read its members.
            set
            {
                _appUser = value;
                // Goes through the Settings XML setter, so a null layout string leaves the
                // previous preferences in place.
                AppSettings.Settings = _appUser.OxygenLayoutSettings;
                // Clearing before adding leaves only the current user's profile, so rights from a
                // previous user do not carry over; InitializeData must run after the profile is in
                // place.
                AppRightsManager.Profiles.Clear();
                AppRightsManager.Profiles.Add(_appUser.Profile);
                AppRightsManager.InitializeData();
                // Relies on the AppRightsManager reads above having filled the static field,
                // because this method reads _appRightsManager directly.
                InitializeAuthorizedFeatures();
                new ViewModelLocator().BookmarkToolVM.LoadBookmarks();
                FirePropertyChanged("AppUser");
            }
        }
        public OxygenSettings AppSettings
        {
            get { return _appSettings; }
            set
            {
                _appSettings = value;
                FirePropertyChanged("AppSettings");
            }
        }
        public RightManager AppRightsManager
        {
            get
            {
                if (_appRightsManager == null)
                    _appRightsManager = SingletonHelper<RightManager>.Instance;
                return _appRightsManager;
            }
            set { _appRightsManager = value; }
        }
        #endregion

        #region Interface
        public event PropertyChangedEventHandler PropertyChanged;
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Private
        private void InitializeAuthorizedFeatures()
        {
            // Drops features whose DataType is null and sorts the rest by Name in ascending order.
            IOrderedEnumerable<OxygenAdminFeature> temp = _appRightsManager.CreationFeatures.Where(f => f.DataType != null).OrderBy(f => f.Name);
            _AuthorizedCreationFeatures = new List<OxygenAdminFeature>(temp);
        }
        #endregion
    }
}
