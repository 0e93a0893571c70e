/*
 * Defines the admin-side editable sport record: original and translated names with short forms, a
 * URL fragment, an ordering value, a data provider, lock details, associations and keywords, all
 * exposed as data-contract members. Each settable property writes its backing field and raises
 * change notification through the inherited RaisePropertyChanged, but only when the assigned value
 * differs from the stored one. Notifications reuse static, pre-built event-args objects. The
 * constructors fill in defaults. The association rules come from one static array that every
 * instance shares.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;


namespace com.dranelio.business.admin
{
    /// <summary>
    /// Serialized through the data contract. Every property except AuthorizedAssociations is a
    /// DataMember, so the rules live on the static array rather than in the serialized data.
    /// </summary>
    [DataContract]
    public class AdminSportEntity : AdminSportSearchable, IAdminEntity, IAdminAssociable
    {
        /// <summary>
        /// Backing fields are written only through the property setters, so each change goes
        /// through the same compare-then-notify step.
        /// </summary>
        private string _originalNetsportName;
        private string _originalNetsportShortName;
        private string _translatedNetsportName;
        private string _translatedNetsportShortName;
        private string _urlFragment;
        /// <summary>
        /// Starts at 10000 for objects built by the constructors. Any other value has to be
        /// assigned afterwards or come from serialized data.
        /// </summary>
        private int _liveboxOrder;

        private AdminDataProvider _dataProvider;

        private AdminLock _lockInfo;

        /// <summary>
        /// Created empty by the constructor. Entries follow the rules in
        /// EntityAuthorizedAssociations, which here allow only ContentGroup.
        /// </summary>
        private List<IBaseAdminAssociationInfo> _associations;

        private ObservableCollection<AdminKeyword> _keywords;

        /// <summary>
        /// Set once by the constructor and changeable later through the WasTranslated setter.
        /// </summary>
        private bool _wasTranslated;

        private string _internalName;

        #region Properties

        /// <summary>
        /// Strings compare by value here. Assigning an equal string, such as "Tennis" twice, raises
        /// the event once; null to "" counts as a change.
        /// </summary>
        [DataMember]
        public string OriginalNetsportName
        {
            get { return _originalNetsportName; }
            set
            {
                if (_originalNetsportName != value)
                {
                    _originalNetsportName = value;
                    RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string OriginalNetsportShortName
        {
            get { return _originalNetsportShortName; }
            set
            {
                if (_originalNetsportShortName != value)
                {
                    _originalNetsportShortName = value;
                    RaisePropertyChanged(_originalNetsportShortNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string TranslatedNetsportName
        {
            get { return _translatedNetsportName; }
            set
            {
                if (_translatedNetsportName != value)
                {
                    _translatedNetsportName = value;
                    RaisePropertyChanged(_translatedNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string TranslatedNetsportShortName
        {
            get { return _translatedNetsportShortName; }
            set
            {
                if (_translatedNetsportShortName != value)
                {
                    _translatedNetsportShortName = value;
                    RaisePropertyChanged(_translatedNetsportShortNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string UrlFragment
        {
            get { return _urlFragment; }
            set
            {
                if (_urlFragment != value)
                {
                    _urlFragment = value;
                    RaisePropertyChanged(_urlFragmentPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Int comparison means re-assigning 10000 to a freshly built entity raises no
        /// notification.
        /// </summary>
        [DataMember]
        [DranelioPropertyAttribute]
        public int LiveboxOrder
        {
            get { return _liveboxOrder; }
            set
            {
                if (_liveboxOrder != value)
                {
                    _liveboxOrder = value;
                    RaisePropertyChanged(_liveboxOrderPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// For reference types the != check follows whatever equality the type defines. If it
        /// defines none, a different object with the same contents still counts as a change.
        /// </summary>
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

        /// <summary>
        /// The constructor supplies a new AdminLock, so this starts non-null unless a caller
        /// assigns null.
        /// </summary>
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
        /// Replacing the collection raises Keywords. Edits to the existing ObservableCollection are
        /// reported by its own CollectionChanged event instead.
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
        /// Not a DataMember. It always returns the shared static array, so every caller gets the
        /// same instance, and changing an element would affect all sport entities.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                return EntityAuthorizedAssociations;
            }
        }

        /// <summary>
        /// Unlike the user entity, this one exposes a public setter, so the flag can change after
        /// construction.
        /// </summary>
        [DataMember]
        public bool WasTranslated
        {
            get { return _wasTranslated; }
            set
            {
                if (_wasTranslated != value)
                {
                    _wasTranslated = value;
                    RaisePropertyChanged(_wasTranslatedPropertyChangedEventArgs);
                }
            }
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
        public AdminSportEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Language and modification info go to the base class. Everything else is initialized here
        /// without raising any change notifications.
        /// </summary>
        public AdminSportEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            // Fields are assigned directly rather than through the properties, so construction
            // raises no PropertyChanged events.
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new System.Collections.ObjectModel.ObservableCollection<AdminKeyword>();
            _associations = new System.Collections.Generic.List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
            // DataContractSerializer does not run constructors, so a deserialized object gets this
            // value and the empty collections only from the serialized data.
            _liveboxOrder = 10000;
        }

        #endregion

        /// <summary>
        /// One rule, for ContentGroup in MultiValued mode. The three boolean arguments are passed
        /// through as they stand.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[] 
        { 
            new AuthorizedAssociation(AdminDataType.ContentGroup, false, false, false, AssocationModificationMode.MultiValued),
        };

        //Used to speed up OnPropertyChanged calls
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");
        /// <summary>
        /// Each string must match its property name exactly. Listeners that filter by name would
        /// otherwise miss the change.
        /// </summary>
        private static readonly PropertyChangedEventArgs _originalNetsportShortNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportShortName");
        private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");
        private static readonly PropertyChangedEventArgs _translatedNetsportShortNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportShortName");
        private static readonly PropertyChangedEventArgs _urlFragmentPropertyChangedEventArgs = new PropertyChangedEventArgs("UrlFragment");
        private static readonly PropertyChangedEventArgs _liveboxOrderPropertyChangedEventArgs = new PropertyChangedEventArgs("LiveboxOrder");

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        private static readonly PropertyChangedEventArgs _wasTranslatedPropertyChangedEventArgs = new PropertyChangedEventArgs("WasTranslated");
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

    }
}
