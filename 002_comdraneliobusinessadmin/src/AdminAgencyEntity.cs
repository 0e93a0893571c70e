/*
 * Holds the editable state of an agency record for the admin layer and carries it through data
 * contract serialization. Every settable property follows one pattern: it compares the incoming
 * value with the backing field, stores the value only when it differs, and then passes a cached
 * static PropertyChangedEventArgs to the inherited RaisePropertyChanged, so bound views refresh
 * only on real changes. Text, link and photo-provider data come in Original and Translated pairs
 * that are stored and notified independently. The four-argument constructor seeds the lock, the
 * data provider, empty keyword and association collections, and the translation flag; the
 * three-argument one forwards to it with the flag false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Only members marked DataMember travel through DataContractSerializer, and that serializer
    /// does not run constructors. After deserialization the collections and the lock therefore come
    /// from the payload, not from the constructor defaults, and stay null if the payload lacks
    /// them. AuthorizedAssociations is never serialized, and WasTranslated travels only through its
    /// private backing field.
    /// </summary>
    [DataContract]
    public class AdminAgencyEntity : AdminAgencySearchable, IAdminEntity, IAdminAssociable, IAdminIdentifier, IAdminSearchable, IAdminLocalized, IAdminReference, ICloneable, IAdminListable
    {
        #region Nested Type: PropertyChangedEventArgs

        #region Properties

        /// <summary>
        /// Each instance is built once per type and reused on every notification, so setters
        /// allocate nothing. The string passed in must match the property name exactly, or bindings
        /// listening for that name will not refresh.
        /// </summary>
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
        private static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs = new PropertyChangedEventArgs("Picture");
        private static readonly PropertyChangedEventArgs _originalNetsportDescriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportDescription");
        private static readonly PropertyChangedEventArgs _translatedNetsportDescriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportDescription");
        private static readonly PropertyChangedEventArgs _originalNetsportLinkLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportLinkLabel");
        private static readonly PropertyChangedEventArgs _translatedNetsportLinkLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportLinkLabel");
        private static readonly PropertyChangedEventArgs _originalNetsportLinkUrlPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportLinkUrl");
        private static readonly PropertyChangedEventArgs _translatedNetsportLinkUrlPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportLinkUrl");
        private static readonly PropertyChangedEventArgs _originalPhotoProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalPhotoProvider");
        private static readonly PropertyChangedEventArgs _translatedPhotoProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedPhotoProvider");

        #endregion Properties

        #endregion Nested Type: PropertyChangedEventArgs

        #region Constructors

        /// <summary>
        /// Convenience overload for entities that are not translations: it forwards with
        /// wasTranslated set to false.
        /// </summary>
        public AdminAgencyEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Language and modification info go to the base class first. The body then creates a fresh
        /// lock and empty keyword and association collections, so a newly built entity never hands
        /// out null collections. It also records the translation flag, which has no setter and can
        /// only be fixed here or by deserialization.
        /// </summary>
        public AdminAgencyEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            this._lockInfo = new AdminLock();
            this._dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
        }

        #endregion

        #region Properties

        #region Properties

        private string _name;

        /// <summary>
        /// Get or sets the Name Property
        /// </summary>
        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // String != compares contents ordinally, so assigning equal text, or null over
                // null, raises no notification.
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(_namePropertyChangedEventArgs);
                }
            }
        }

        private AdminPictureThumbnail _picture;

        /// <summary>
        /// Get or sets the Picture Property
        /// </summary>
        [DataMember]
        public AdminPictureThumbnail Picture
        {
            get
            {
                return _picture;
            }
            set
            {
                // The picture is compared by reference: assigning another thumbnail with identical
                // data still notifies, while changes made inside the current thumbnail raise
                // nothing here.
                if (!ReferenceEquals(_picture, value))
                {
                    _picture = value;
                    RaisePropertyChanged(_picturePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Original and Translated values are separate fields with separate notifications, so
        /// setting one never alters or announces the other.
        /// </summary>
        private string _originalNetsportDescription;

        /// <summary>
        /// Get or sets the NetsportDescription Property
        /// </summary>
        [DataMember]
        public string OriginalNetsportDescription
        {
            get
            {
                return _originalNetsportDescription;
            }
            set
            {
                if (_originalNetsportDescription != value)
                {
                    _originalNetsportDescription = value;
                    RaisePropertyChanged(_originalNetsportDescriptionPropertyChangedEventArgs);
                }
            }
        }

        private string _translatedNetsportDescription;

        /// <summary>
        /// Get or sets the NetsportDescription Property
        /// </summary>
        [DataMember]
        public string TranslatedNetsportDescription
        {
            get
            {
                return _translatedNetsportDescription;
            }
            set
            {
                if (_translatedNetsportDescription != value)
                {
                    _translatedNetsportDescription = value;
                    RaisePropertyChanged(_translatedNetsportDescriptionPropertyChangedEventArgs);
                }
            }
        }

        private string _originalNetsportLinkLabel;

        /// <summary>
        /// Get or sets the NetsportLinkLabel Property
        /// </summary>
        [DataMember]
        public string OriginalNetsportLinkLabel
        {
            get
            {
                return _originalNetsportLinkLabel;
            }
            set
            {
                if (_originalNetsportLinkLabel != value)
                {
                    _originalNetsportLinkLabel = value;
                    RaisePropertyChanged(_originalNetsportLinkLabelPropertyChangedEventArgs);
                }
            }
        }

        private string _translatedNetsportLinkLabel;

        /// <summary>
        /// Get or sets the NetsportLinkLabel Property
        /// </summary>
        [DataMember]
        public string TranslatedNetsportLinkLabel
        {
            get
            {
                return _translatedNetsportLinkLabel;
            }
            set
            {
                if (_translatedNetsportLinkLabel != value)
                {
                    _translatedNetsportLinkLabel = value;
                    RaisePropertyChanged(_translatedNetsportLinkLabelPropertyChangedEventArgs);
                }
            }
        }

        private Uri _originalNetsportLinkUrl;

        /// <summary>
        /// Get or sets the NetsportLink Property
        /// </summary>
        [DataMember]
        public Uri OriginalNetsportLinkUrl
        {
            get
            {
                return _originalNetsportLinkUrl;
            }
            set
            {
                // Uri defines != through Uri.Equals, so a new Uri instance that compares equal to
                // the stored one is treated as no change.
                if (_originalNetsportLinkUrl != value)
                {
                    _originalNetsportLinkUrl = value;
                    RaisePropertyChanged(_originalNetsportLinkUrlPropertyChangedEventArgs);
                }
            }
        }

        private Uri _translatedNetsportLinkUrl;

        /// <summary>
        /// Get or sets the NetsportLink Property
        /// </summary>
        [DataMember]
        public Uri TranslatedNetsportLinkUrl
        {
            get
            {
                return _translatedNetsportLinkUrl;
            }
            set
            {
                if (_translatedNetsportLinkUrl != value)
                {
                    _translatedNetsportLinkUrl = value;
                    RaisePropertyChanged(_translatedNetsportLinkUrlPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Plain flag compared by value; it is false on new entities and on deserialized ones whose
        /// payload lacks the member.
        /// </summary>
        private bool _originalPhotoProvider;

        /// <summary>
        /// Get or sets the PhotoProvider Property
        /// </summary>
        [DataMember]
        public bool OriginalPhotoProvider
        {
            get
            {
                return _originalPhotoProvider;
            }
            set
            {
                if (_originalPhotoProvider != value)
                {
                    _originalPhotoProvider = value;
                    RaisePropertyChanged(_originalPhotoProviderPropertyChangedEventArgs);
                }
            }
        }

        private bool _translatedPhotoProvider;

        /// <summary>
        /// Get or sets the PhotoProvider Property
        /// </summary>
        [DataMember]
        public bool TranslatedPhotoProvider
        {
            get
            {
                return _translatedPhotoProvider;
            }
            set
            {
                if (_translatedPhotoProvider != value)
                {
                    _translatedPhotoProvider = value;
                    RaisePropertyChanged(_translatedPhotoProviderPropertyChangedEventArgs);
                }
            }
        }
        #endregion Properties
        #endregion Properties

        #region AdminEntity

        #region Properties

        #region Properties

        /// <summary>
        /// Agencies allow no association types. This empty array is shared by all instances and
        /// returned by AuthorizedAssociations, so code checking it finds no permitted link.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[]	{ };

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
        #endregion Properties

        #region Properties

        private AdminDataProvider _dataProvider;

        [DataMember]
        public AdminDataProvider DataProvider
        {
            get
            {
                return this._dataProvider;
            }
            set
            {
                // Compared with !=, which is a reference comparison unless AdminDataProvider
                // overloads the operator; only a different value notifies.
                if (this._dataProvider != value)
                {
                    this._dataProvider = value;
                    this.RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
                }
            }
        }

        private AdminLock _lockInfo;

        [DataMember]
        public AdminLock LockInfo
        {
            get
            {
                return _lockInfo;
            }
            set
            {
                // Swapping in another lock instance notifies; changing fields inside the current
                // lock does not.
                if (!ReferenceEquals(_lockInfo, value))
                {
                    _lockInfo = value;
                    RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        private List<IBaseAdminAssociationInfo> _associations;

        [DataMember]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get
            {
                return _associations;
            }
            set
            {
                // Only replacing the whole list notifies. Add or Remove on the current List<T>
                // raises nothing, so callers that need a refresh must assign a new list.
                if (!ReferenceEquals(_associations, value))
                {
                    _associations = value;
                    RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        private ObservableCollection<AdminKeyword> _keywords;

        [DataMember]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get
            {
                return _keywords;
            }
            set
            {
                // Assigning a new collection notifies here. Additions and removals on the current
                // collection are reported by the ObservableCollection's own CollectionChanged
                // event instead.
                if (!ReferenceEquals(_keywords, value))
                {
                    _keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Not a data member: it is read from the static table on each access, so it stays correct
        /// after deserialization without being stored.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }

        /// <summary>
        /// The attribute sits on the private field because the public property has no setter; this
        /// lets the flag still round-trip through serialization.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;

        public bool WasTranslated
        {
            get { return _wasTranslated; }
        }

        private string _internalName;

        [DataMember]
        public string InternalName
        {
            get { return _internalName; }
            set
            {
                // Same value-based string check as the other text properties; null and the empty
                // string count as different.
                if (value != _internalName)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
        #endregion Properties
        #endregion Properties

        #endregion AdminEntity
    }
}
