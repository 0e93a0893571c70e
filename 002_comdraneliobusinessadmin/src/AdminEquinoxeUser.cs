/*
 * Holds a user's names, preferences and related entities as a data-contract object whose
 * properties report changes through the inherited RaisePropertyChanged. Each notifying property
 * uses the same pattern: a backing field, a static cached PropertyChangedEventArgs carrying the
 * property name, and a setter that stores the value and raises the event only when the new value
 * differs from the stored one. Computer is the exception, an auto-property that raises nothing.
 * The constructor writes its defaults straight into the fields, so building an instance raises no
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Resources;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminEquinoxeUser : AdminUserContactable
    {
        /// <summary>
        /// Static and readonly, so one args instance is shared by every AdminEquinoxeUser and
        /// reused on each change instead of being allocated per notification; the string must match
        /// the property name for listeners that filter by name.
        /// </summary>
        private static readonly PropertyChangedEventArgs _bookmarksPropertyChangedEventArgs = new PropertyChangedEventArgs("Bookmarks");
        
        private string _bookmarks;
        [DataMember]
        public string Bookmarks
        {
            get
            {
                return _bookmarks;
            }
            set
            {
                // String != compares by value, so assigning an equal string held in a different
                // instance raises nothing, and setting null over null is also silent.
                if (_bookmarks != value)
                {
                    _bookmarks = value;
                    RaisePropertyChanged(_bookmarksPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _layoutSettingsPropertyChangedEventArgs = new PropertyChangedEventArgs("LayoutSettings");

        private string _layoutSettings;
        [DataMember]
        public string LayoutSettings
        {
            get
            {
                return _layoutSettings;
            }
            set
            {
                if (_layoutSettings != value)
                {
                    _layoutSettings = value;
                    RaisePropertyChanged(_layoutSettingsPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _profilesPropertyChangedEventArgs = new PropertyChangedEventArgs("Profiles");

        private List<AdminEquinoxeProfileEntity> _profiles;
        [DataMember]
        public List<AdminEquinoxeProfileEntity> Profiles
        {
            get
            {
                return _profiles;
            }
            set
            {
                // List<T> does not overload !=, so this compares references: assigning a new list
                // raises the event even if its items match, while adding or removing items in the
                // current list raises nothing here.
                if (_profiles != value)
                {
                    _profiles = value;
                    RaisePropertyChanged(_profilesPropertyChangedEventArgs);
                }
            }
        }

       
        private static readonly PropertyChangedEventArgs _appSportPropertyChangedEventArgs = new PropertyChangedEventArgs("AppSport");

        private AdminSportListable _appSport;
        [DataMember]
        public AdminSportListable AppSport
        {
            get
            {
                return _appSport;
            }
            set
            {
                if (_appSport != value)
                {
                    _appSport = value;
                    RaisePropertyChanged(_appSportPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _appLanguagePropertyChangedEventArgs = new PropertyChangedEventArgs("AppLanguage");

        private AdminLanguage _appLanguage;
        [DataMember]
        public AdminLanguage AppLanguage
        {
            get
            {
                return _appLanguage;
            }
            set
            {
                if (_appLanguage != value)
                {
                    _appLanguage = value;
                    RaisePropertyChanged(_appLanguagePropertyChangedEventArgs);
                }
            }
        }


        private static readonly PropertyChangedEventArgs _restrictedSportsPropertyChangedEventArgs = new PropertyChangedEventArgs("RestrictedSports");

        /// <summary>
        /// Unlike Profiles, this list and RestrictedLanguages are not created by the constructor
        /// and stay null until assigned.
        /// </summary>
        private List<AdminSportListable> _restrictedSports;
        [DataMember]
        public List<AdminSportListable> RestrictedSports
        {
            get
            {
                return _restrictedSports;
            }
            set
            {
                if (_restrictedSports != value)
                {
                    _restrictedSports = value;
                    RaisePropertyChanged(_restrictedSportsPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _restrictedLanguagesPropertyChangedEventArgs = new PropertyChangedEventArgs("RestrictedLanguages");

        private List<AdminLanguage> _restrictedLanguages;
        [DataMember]
        public List<AdminLanguage> RestrictedLanguages
        {
            get
            {
                return _restrictedLanguages;
            }
            set
            {
                if (_restrictedLanguages != value)
                {
                    _restrictedLanguages = value;
                    RaisePropertyChanged(_restrictedLanguagesPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _firstNamePropertyChangedEventArgs = new PropertyChangedEventArgs("FirstName");

        private string _firstName;
        [DataMember]
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                if (_firstName != value)
                {
                    _firstName = value;
                    RaisePropertyChanged(_firstNamePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _lastNamePropertyChangedEventArgs = new PropertyChangedEventArgs("LastName");

        private string _lastName;
        [DataMember]
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    RaisePropertyChanged(_lastNamePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _passwordChangeDatePropertyChangedEventArgs = new PropertyChangedEventArgs("PasswordChangeDate");

        private DateTime _passwordChangeDate;
        [DataMember]
        public DateTime PasswordChangeDate
        {
            get
            {
                return _passwordChangeDate;
            }
            set
            {
                // DateTime equality compares ticks and ignores Kind, so a value that differs only
                // in DateTimeKind counts as unchanged; until set, the field holds
                // DateTime.MinValue.
                if (_passwordChangeDate != value)
                {
                    _passwordChangeDate = value;
                    RaisePropertyChanged(_passwordChangeDatePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _twitterAuthenticationPropertyChangedEventArgs = new PropertyChangedEventArgs("TwitterAuthentication");

        private AdminTwitterAuthentication _twitterAuthentication;
        [DataMember]
        public AdminTwitterAuthentication TwitterAuthentication
        {
            get
            {
                return _twitterAuthentication;
            }
            set
            {
                if (_twitterAuthentication != value)
                {
                    _twitterAuthentication = value;
                    RaisePropertyChanged(_twitterAuthenticationPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Auto-property with no change check, so changing Computer raises no notification, unlike
        /// the other properties declared here.
        /// </summary>
        [DataMember]
        public AdminEquinoxeComputer Computer { get; set; }


        /// <summary>
        /// Assigns fields rather than properties, so no notification fires during construction.
        /// DataContractSerializer does not run constructors when deserializing, so these defaults
        /// are not applied on that path, and a payload without Profiles leaves the list null.
        /// </summary>
        public AdminEquinoxeUser()
        {
            _appLanguage = AdminLanguage.NotSet;
            _profiles = new List<AdminEquinoxeProfileEntity>();
        }
    }
}
