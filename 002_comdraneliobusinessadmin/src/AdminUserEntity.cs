/*
 * Defines the admin-side editable user record: name, login, password, e-mail, profiles, a nullable
 * VPN flag, social handles, an optional end date, a freelance flag, biography, picture and the
 * same provider, lock, association and keyword members as the other admin entities. Settable
 * properties store into their backing field and raise change notification through the inherited
 * RaisePropertyChanged, but only when the new value differs. They use cached static event-args
 * objects. Unlike the sport entity, WasTranslated is read-only and is serialized through its
 * field. The static association rule list is empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;


namespace com.dranelio.business.admin
{
    /// <summary>
    /// Most public properties are DataMembers. WasTranslated and AuthorizedAssociations are not;
    /// the translation flag reaches the serialized form through its field instead.
    /// </summary>
    [DataContract]
    public class AdminUserEntity : AdminUserSearchable, IAdminEntity, IAdminAssociable
    {
        private string _firstName;
        private string _lastName;
        private string _emailAddress;
        private string _login;
        private string _password;
        /// <summary>
        /// Initialized empty by the constructor, so code built here can add profiles without a null
        /// check.
        /// </summary>
        private ObservableCollection<AdminEquinoxeProfileEntity> _Profiles;
        /// <summary>
        /// Three states: null, true and false. The != check treats null and false as different, so
        /// going from null to false raises DenyVpnAccess.
        /// </summary>
        private System.Nullable<System.Boolean> _DenyVpnAccess;
        private string _twitter;
        private string _googleplus;
        /// <summary>
        /// Null means no date set. Lifted comparison treats null and any date as different.
        /// </summary>
        private System.Nullable<System.DateTime> _endDate;
        private bool _isFreelance;
        private string _biography;
        private AdminPictureThumbnail _picture;
        private string _twitterWidget;

        private AdminDataProvider _dataProvider;

        private AdminLock _lockInfo;

        private List<IBaseAdminAssociationInfo> _associations;

        private ObservableCollection<AdminKeyword> _keywords;

        /// <summary>
        /// The DataMember sits on the field because the property has no setter. The serialized
        /// member therefore takes the field's name, _wasTranslated.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;

        private string _internalName;

        #region Properties

        /// <summary>
        /// Strings compare by value, so assigning an equal string raises no notification, while
        /// null to "" does.
        /// </summary>
        [DataMember]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (_firstName != value)
                {
                    _firstName = value;
                    RaisePropertyChanged(_firstNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    RaisePropertyChanged(_lastNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string Login
        {
            get { return _login; }
            set
            {
                if (_login != value)
                {
                    _login = value;
                    RaisePropertyChanged(_loginPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Stored and serialized as a plain string member like the other text fields, with the same
        /// compare-then-notify setter.
        /// </summary>
        [DataMember]
        public string Password
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    RaisePropertyChanged(_passwordPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                if (_emailAddress != value)
                {
                    _emailAddress = value;
                    RaisePropertyChanged(_emailAddressPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Replacing the collection raises Profiles. Adding or removing items on the current
        /// instance is reported only by the collection's own CollectionChanged event.
        /// </summary>
        [DataMember]
        public ObservableCollection<AdminEquinoxeProfileEntity> Profiles
        {
            get { return _Profiles; }
            set
            {
                if (_Profiles != value)
                {
                    _Profiles = value;
                    RaisePropertyChanged(_ProfilesPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Example: the stored value is null and true is assigned, so the field changes and
        /// DenyVpnAccess is raised. Assigning true again raises nothing.
        /// </summary>
        [DataMember]
        public System.Nullable<System.Boolean> DenyVpnAccess
        {
            get { return _DenyVpnAccess; }
            set
            {
                if (_DenyVpnAccess != value)
                {
                    _DenyVpnAccess = value;
                    RaisePropertyChanged(_denyVpnAccessPropertyChangedEventArgs);
                }
            }
        }

         [DataMember]
        public string Twitter
        {
            get { return _twitter; }
            set
            {
                if (_twitter != value)
                {
                    _twitter = value;
                    RaisePropertyChanged(_twitterPropertyChangedEventArgs);
                }
            }
        }

         [DataMember]
        public string Googleplus
        {
            get { return _googleplus; }
            set
            {
                if (_googleplus != value)
                {
                    _googleplus = value;
                    RaisePropertyChanged(_googleplusPropertyChangedEventArgs);
                }
            }
        }

         /// <summary>
         /// DateTime equality compares ticks only. A value with the same ticks but a different Kind
         /// counts as equal and raises no event.
         /// </summary>
         [DataMember]
        public System.Nullable<System.DateTime> EndDate
        {
            get { return _endDate; }
            set
            {
                if (_endDate != value)
                {
                    _endDate = value;
                    RaisePropertyChanged(_endDatePropertyChangedEventArgs);
                }
            }
        }

         [DataMember]
        public bool IsFreelance
        {
            get { return _isFreelance; }
            set
            {
                if (_isFreelance != value)
                {
                    _isFreelance = value;
                    RaisePropertyChanged(_isFreelancePropertyChangedEventArgs);
                }
            }
        }

         [DataMember]
        public string Biography
        {
            get { return _biography; }
            set
            {
                if (_biography != value)
                {
                    _biography = value;
                    RaisePropertyChanged(_biographyPropertyChangedEventArgs);
                }
            }
        }

         /// <summary>
         /// The check follows AdminPictureThumbnail's own equality if it defines one; otherwise a
         /// different instance always counts as a change.
         /// </summary>
         [DataMember]
        public AdminPictureThumbnail Picture
        {
            get { return _picture; }
            set
            {
                if (_picture != value)
                {
                    _picture = value;
                    RaisePropertyChanged(_picturePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string TwitterWidget
        {
            get { return _twitterWidget; }
            set
            {
                if (_twitterWidget != value)
                {
                    _twitterWidget = value;
                    RaisePropertyChanged(_twitterWidgetPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminDataProvider DataProvider
        {
            get { return _dataProvider; }
            set
            {
                if (_dataProvider != value)
                {
                    _dataProvider = value;
                    RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        /// <summary>
        /// Information about the user and the time at which the entity was locked.
        /// </summary>
        public AdminLock LockInfo
        {
            get { return _lockInfo; }
            set
            {
                if (_lockInfo != value)
                {
                    _lockInfo = value;
                    RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Notification fires only when the list instance is replaced. Adding or removing items on
        /// the existing List raises nothing here.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<IBaseAdminAssociationInfo> Associations
        {
            get { return _associations; }
            set
            {
                if (_associations != value)
                {
                    _associations = value;
                    RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Replacing the collection raises Keywords. Edits inside the existing ObservableCollection
        /// are reported by its own CollectionChanged event.
        /// </summary>
        [DataMember]
        public System.Collections.ObjectModel.ObservableCollection<AdminKeyword> Keywords
        {
            get { return _keywords; }
            set
            {
                if (_keywords != value)
                {
                    _keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Always returns the shared static array. For users it is empty, so it lists no authorized
        /// association types.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                return EntityAuthorizedAssociations;
            }
        }
        
        /// <summary>
        /// Read-only: its value comes from the constructor argument or from deserialization of the
        /// field.
        /// </summary>
        public bool WasTranslated
        {
            get { return _wasTranslated; }
        }

        [DataMember]
        public string InternalName
        {
            get { return _internalName; }
            set
            {
                if (_internalName != value)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Delegates to the four-argument constructor with wasTranslated set to false.
        /// </summary>
        public AdminUserEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Language and modification info go to the base class. Fields here are assigned directly,
        /// so construction raises no PropertyChanged events.
        /// </summary>
        public AdminUserEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new System.Collections.Generic.List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
            // The profile collection is created here as well, unlike in the sport entity.
            // DataContractSerializer skips constructors, so a deserialized object has it only if
            // the data carries it.
            _Profiles = new ObservableCollection<AdminEquinoxeProfileEntity>();
        }

        #endregion

        /// <summary>
        /// A zero-length array rather than null, so callers can iterate it without a null check.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[0];

        //Used to speed up OnPropertyChanged calls
        private static readonly PropertyChangedEventArgs _firstNamePropertyChangedEventArgs = new PropertyChangedEventArgs("FirstName");
        /// <summary>
        /// Each string must equal its property name exactly. A mismatch would leave name-based
        /// listeners unaware of the change.
        /// </summary>
        private static readonly PropertyChangedEventArgs _lastNamePropertyChangedEventArgs = new PropertyChangedEventArgs("LastName");
        private static readonly PropertyChangedEventArgs _loginPropertyChangedEventArgs = new PropertyChangedEventArgs("Login");
        private static readonly PropertyChangedEventArgs _passwordPropertyChangedEventArgs = new PropertyChangedEventArgs("Password");
        private static readonly PropertyChangedEventArgs _emailAddressPropertyChangedEventArgs = new PropertyChangedEventArgs("EmailAddress");
        private static readonly PropertyChangedEventArgs _ProfilesPropertyChangedEventArgs = new PropertyChangedEventArgs("Profiles");
        private static readonly PropertyChangedEventArgs _denyVpnAccessPropertyChangedEventArgs = new PropertyChangedEventArgs("DenyVpnAccess");
        private static readonly PropertyChangedEventArgs _twitterPropertyChangedEventArgs = new PropertyChangedEventArgs("Twitter");
        private static readonly PropertyChangedEventArgs _googleplusPropertyChangedEventArgs = new PropertyChangedEventArgs("Googleplus");
        private static readonly PropertyChangedEventArgs _endDatePropertyChangedEventArgs = new PropertyChangedEventArgs("EndDate");
        private static readonly PropertyChangedEventArgs _isFreelancePropertyChangedEventArgs = new PropertyChangedEventArgs("IsFreelance");
        private static readonly PropertyChangedEventArgs _biographyPropertyChangedEventArgs = new PropertyChangedEventArgs("Biography");
        private static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs = new PropertyChangedEventArgs("Picture");
        private static readonly PropertyChangedEventArgs _twitterWidgetPropertyChangedEventArgs = new PropertyChangedEventArgs("TwitterWidget");

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

    }
}
