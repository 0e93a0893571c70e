/*
 * Defines two data-contract entities for the admin layer, one for topics and one for venues, which
 * carry the editable fields of a record along with its lock, keywords, associations and data
 * provider. Each class extends a searchable base that takes the language and modification info,
 * and implements IAdminEntity. Every settable property follows one pattern: it compares the new
 * value with the stored one and, only on a change, stores it and calls the inherited
 * RaisePropertyChanged with a cached event-args instance. The association rules come from a static
 * array shared by all instances of a class.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Timers;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using com.dranelio.charon;
using com.dranelio.toolkit;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Topic entity. The language and modification info go to the base constructor; this class adds
    /// the name fields, the lock, the provider, keywords, associations and the translation flag.
    /// </summary>
    [DataContract()]
    public class AdminTopicEntity : AdminTopicSearchable, IAdminEntity
    {
        /// <summary>
        /// Event-args objects are created once per class and reused on every change notification.
        /// The string in each must match the property name exactly, or listeners bound by name will
        /// not update. This field carries "TranslatedNetsportName" even though its own name omits
        /// "Translated".
        /// </summary>
        private static readonly PropertyChangedEventArgs _netsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");
        private static readonly PropertyChangedEventArgs _originalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");

        private string _translatedNetsportName;
        private string _originalNetsportName;
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;
        /// <summary>
        /// Zero-length array: topics permit no association types. Every topic instance returns this
        /// same array.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[0];

        /// <summary>
        /// Convenience overload that chains to the four-argument constructor with wasTranslated set
        /// to false.
        /// </summary>
        public AdminTopicEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Main constructor. The base part is built first from language and modification info, then
        /// the fields owned here are set.
        /// </summary>
        public AdminTopicEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, 
            bool wasTranslated)
            : base(language, modificationInfo)
        {
            // The lock, keyword and association collections start out empty rather than null, so
            // code that reads them on a newly built entity can add to them directly.
            // DataContractSerializer does not run constructors, so on a deserialized object these
            // fields hold whatever the data supplied.
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            // The translation flag can only be set here or through deserialization, because
            // WasTranslated has no setter.
            _wasTranslated = wasTranslated;
        }
        
        [DataMember()]
        public string TranslatedNetsportName
        {
            get
            {
                return _translatedNetsportName;
            }
            set
            {
                // String != compares contents, so assigning an equal string stores nothing and
                // raises no notification. Going from null to "" counts as a change and does
                // notify.
                if (_translatedNetsportName != value)
                {
                    _translatedNetsportName = value;
                    RaisePropertyChanged(_netsportNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public string OriginalNetsportName
        {
            get
            {
                return _originalNetsportName;
            }
            set
            {
                if (_originalNetsportName != value)
                {
                    _originalNetsportName = value;
                    RaisePropertyChanged(_originalNamePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        [DataMember()]
        public AdminDataProvider DataProvider
        {
            get
            {
                return _dataProvider;
            }
            set
            {
                if(_dataProvider != value)
                {
                    _dataProvider = value;
                    RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        [DataMember()]
        public AdminLock LockInfo
        {
            get
            {
                return _lockInfo;
            }
            set
            {
                if(_lockInfo != value)
                {
                    _lockInfo = value;
                    RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        /// <summary>
        /// Replacing the list raises "Associations", but adding to or removing from the existing
        /// List raises nothing from this class. Listeners therefore see only whole-list swaps.
        /// </summary>
        [DataMember()]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get
            {
                return _associations;
            }
            set
            {
                if(_associations != value)
                {
                    _associations = value;
                    RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        /// <summary>
        /// Swapping in a new collection raises "Keywords". Changes to the items inside are reported
        /// only through the collection's own CollectionChanged event.
        /// </summary>
        [DataMember()]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get
            {
                return _keywords;
            }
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
        /// Private field marked as a data member, so the flag is written and read during
        /// serialization even though the public WasTranslated is read-only.
        /// </summary>
        [DataMember()]
        private bool _wasTranslated;
        /// <summary>
        /// Not a data member. It is computed from the static array on each read, so it is never
        /// serialized and cannot differ between instances.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                return EntityAuthorizedAssociations;
            }
        }

        /// <summary>
        /// Read-only view of the flag set by the constructor or restored by deserialization. It has
        /// no setter, so it raises no change notification.
        /// </summary>
        public bool WasTranslated
        {
            get
            {
                return _wasTranslated;
            }
        }

        /// <summary>
        /// Args for InternalName, cached in the same way as the other properties.
        /// </summary>
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

        private string _internalName;
        [DataMember()]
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
    }
}

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Venue entity. It has the same shape as the topic entity, plus picture, foundation year,
    /// capacity, auto-link flag and additional links, and it allows a non-empty set of association
    /// types.
    /// </summary>
    [DataContract()]
    public class AdminVenueEntity : AdminVenueSearchable, IAdminEntity
    {
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");
        private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");

        private string _originalNetsportName;
        private string _translatedNetsportName;
        private AdminPictureThumbnail _picture;
        private int? _foundationYear;
        private int? _capacity;
        private bool _isAutoLink;
        private ObservableCollection<AdminAdditionalLink> _additionalLinks;
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;
        
        /// <summary>
        /// The three association types a venue permits: Country, Picture and Page, each with its
        /// own three boolean flags. The array is static, so every venue returns the same instance.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[] { new AuthorizedAssociation(AdminDataType.Country, true, true, false),new AuthorizedAssociation(AdminDataType.Picture, false, false, false),
            new AuthorizedAssociation(AdminDataType.Page, false, true, false) };

        /// <summary>
        /// Chains to the main constructor with wasTranslated set to false.
        /// </summary>
        public AdminVenueEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Base part first, then this class's fields.
        /// </summary>
        public AdminVenueEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            :base(language, modificationInfo)
        {
            // Lock, keywords and associations are created empty here. AdditionalLinks is not
            // created, so it stays null until it is assigned or deserialized.
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            // Like the topic flag, this value is fixed after construction apart from
            // deserialization.
            _wasTranslated = wasTranslated;
        }
        
        /// <summary>
        /// Same compare-then-notify pattern as the topic's name properties. Each venue property
        /// uses its own cached args.
        /// </summary>
        [DataMember()]
        public string OriginalNetsportName
        {
            get
            {
                return _originalNetsportName;
            }
            set
            {
                if (_originalNetsportName != value)
                {
                    _originalNetsportName = value;
                    RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public string TranslatedNetsportName
        {
            get
            {
                return _translatedNetsportName;
            }
            set
            {
                if (_translatedNetsportName != value)
                {
                    _translatedNetsportName = value;
                    RaisePropertyChanged(_translatedNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// The picture is stored as a thumbnail object. Assigning a different instance notifies
        /// "Picture", while changes inside the thumbnail do not notify through this class.
        /// </summary>
        private static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs = new PropertyChangedEventArgs("Picture");
        [DataMember()]
        [DranelioProperty()]
        public AdminPictureThumbnail Picture
        {
            get
            {
                return _picture;
            }
            set
            {
                if (_picture != value)
                {
                    _picture = value;
                    RaisePropertyChanged(_picturePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _foundationYearPropertyChangedEventArgs = new PropertyChangedEventArgs("FoundationYear");
        [DataMember()]
        public int? FoundationYear
        {
            get
            {
                return _foundationYear;
            }
            set
            {
                // Nullable ints use lifted comparison. For example, null to 0 counts as a change
                // and notifies, 0 to 0 does nothing, and 1990 to null notifies.
                if (_foundationYear != value)
                {
                    _foundationYear = value;
                    RaisePropertyChanged(_foundationYearPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _capacityPropertyChangedEventArgs = new PropertyChangedEventArgs("Capacity");
        /// <summary>
        /// Capacity follows the nullable rule above. No range check is applied, so any int,
        /// including zero or a negative value, is stored as given.
        /// </summary>
        [DataMember()]
        public int? Capacity
        {
            get
            {
                return _capacity;
            }
            set
            {
                if (_capacity != value)
                {
                    _capacity = value;
                    RaisePropertyChanged(_capacityPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Plain bool. Only an actual flip between true and false raises "IsAutoLink".
        /// </summary>
        private static readonly PropertyChangedEventArgs _isAutoLinkPropertyChangedEventArgs = new PropertyChangedEventArgs("IsAutoLink");
        [DataMember()]
        [DranelioProperty()]
        public bool IsAutoLink
        {
            get
            {
                return _isAutoLink;
            }
            set
            {
                if(_isAutoLink != value)
                {
                    _isAutoLink = value;
                    RaisePropertyChanged(_isAutoLinkPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _additionalLinksPropertyChangedEventArgs = new PropertyChangedEventArgs("AdditionalLinks");
        /// <summary>
        /// Replacing the collection notifies "AdditionalLinks". Because the field may be null,
        /// readers must allow for null until a collection has been assigned.
        /// </summary>
        [DataMember()]
        public ObservableCollection<AdminAdditionalLink> AdditionalLinks
        {
            get
            {
                return _additionalLinks;
            }
            set
            {
                if(_additionalLinks != value)
                {
                    _additionalLinks = value;
                    RaisePropertyChanged(_additionalLinksPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        [DataMember()]
        public AdminDataProvider DataProvider
        {
            get
            {
                return _dataProvider;
            }
            set
            {
                if (_dataProvider != value)
                {
                    _dataProvider = value;
                    RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        [DataMember()]
        public AdminLock LockInfo
        {
            get
            {
                return _lockInfo;
            }
            set
            {
                if (_lockInfo != value)
                {
                    _lockInfo = value;
                    RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        /// <summary>
        /// As with topics, only a whole-list replacement notifies. Edits inside the List are
        /// silent.
        /// </summary>
        [DataMember()]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get
            {
                return _associations;
            }
            set
            {
                if (_associations != value)
                {
                    _associations = value;
                    RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        [DataMember()]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get
            {
                return _keywords;
            }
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
        /// Serialized private flag that backs the read-only WasTranslated.
        /// </summary>
        [DataMember()]
        private bool _wasTranslated;
        /// <summary>
        /// Returns the shared static three-entry array. It is excluded from serialization.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                return EntityAuthorizedAssociations;
            }
        }

        public bool WasTranslated
        {
            get
            {
                return _wasTranslated;
            }
        }

        /// <summary>
        /// Args for the venue's InternalName, which uses the same compare-then-notify setter as the
        /// other properties.
        /// </summary>
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

        private string _internalName;
        [DataMember()]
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
    }
}
