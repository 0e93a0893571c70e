/*
 * Holds the editable data of one classification record: its names, original and translated
 * description, link label and photo-provider pairs, data provider, lock, associations and
 * keywords. Each settable property stores its backing field and calls the inherited
 * RaisePropertyChanged with a cached event-args instance, but only when the new value differs, so
 * bound views refresh on real changes only. Properties marked DataMember, plus the translated flag
 * field, make up the serialized shape. The four-argument constructor prepares an empty lock,
 * keyword and association holder; the two-argument one leaves them null and passes the
 * classification data type to the base.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Joins the searchable classification base with the IAdminEntity contract; the
    /// authorized-association list it exposes comes from one static array shared by every instance.
    /// </summary>
    public class AdminClassificationEntity: AdminClassificationSearchable, IAdminEntity
    {
        #region Fields

        /// <summary>
        /// Each event-args object is created once per property and reused on every notification, so
        /// setters do not allocate; the string must match the property name for bindings to react.
        /// </summary>
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
        private static readonly PropertyChangedEventArgs _obsidPropertyChangedEventArgs = new PropertyChangedEventArgs("Obsid");
        private string _name;
        private int _obsid;

        private static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs = new PropertyChangedEventArgs("Picture");

        private static readonly PropertyChangedEventArgs _originalNetsportDescriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportDescription");
        private string _originalNetsportDescription;

        private static readonly PropertyChangedEventArgs _translatedNetsportDescriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportDescription");
        private string _translatedNetsportDescription;

        private static readonly PropertyChangedEventArgs _originalNetsportLinkLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportLinkLabel");
        private string _originalNetsportLinkLabel;

        private static readonly PropertyChangedEventArgs _translatedNetsportLinkLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportLinkLabel");
        private string _translatedNetsportLinkLabel;

        private static readonly PropertyChangedEventArgs _originalNetsportLinkUrlPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportLinkUrl");
        private static readonly PropertyChangedEventArgs _translatedNetsportLinkUrlPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportLinkUrl");

        private static readonly PropertyChangedEventArgs _originalPhotoProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalPhotoProvider");
        private bool _originalPhotoProvider;

        private static readonly PropertyChangedEventArgs _translatedPhotoProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedPhotoProvider");
        private bool _translatedPhotoProvider;

        /// <summary>
        /// Empty and static, so every instance reports the same zero-length array and no
        /// association kind is listed as authorized for classifications.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[] { };

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private AdminDataProvider _dataProvider;

        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private AdminLock _lockInfo;

        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private List<IBaseAdminAssociationInfo> _associations;

        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        private ObservableCollection<AdminKeyword> _keywords;

        /// <summary>
        /// The attribute sits on the field because WasTranslated has no setter; data-contract
        /// serialization can still write and read the flag while callers only see it read-only.
        /// </summary>
        [DataMemberAttribute]
        private bool _wasTranslated;

        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
        private string _internalName;

        #endregion

        #region Properties

        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // String != compares contents, so assigning an equal string held in a different
                // instance raises nothing; replacing a value with null, or null with a value, does
                // raise.
                if ((this._name != value))
                {
                    this._name = value;
                    this.RaisePropertyChanged(_namePropertyChangedEventArgs);
                }
            }
        }

        [DataMemberAttribute()]
        public int Obsid
        {
            get
            {
                return this._obsid;
            }
            set
            {
                // For example, setting Obsid to 5 when it is already 5 leaves the field as is and
                // sends no notification.
                if ((this._obsid != value))
                {
                    this._obsid = value;
                    this.RaisePropertyChanged(_obsidPropertyChangedEventArgs);
                }
            }
        }

        [DataMemberAttribute()]
        public string OriginalNetsportDescription
        {
            get
            {
                return this._originalNetsportDescription;
            }
            set
            {
                if ((this._originalNetsportDescription != value))
                {
                    this._originalNetsportDescription = value;
                    this.RaisePropertyChanged(_originalNetsportDescriptionPropertyChangedEventArgs);
                }
            }
        }

        [DataMemberAttribute()]
        public string TranslatedNetsportDescription
        {
            get
            {
                return this._translatedNetsportDescription;
            }
            set
            {
                if ((this._translatedNetsportDescription != value))
                {
                    this._translatedNetsportDescription = value;
                    this.RaisePropertyChanged(_translatedNetsportDescriptionPropertyChangedEventArgs);
                }
            }
        }

        [DataMemberAttribute()]
        public string OriginalNetsportLinkLabel
        {
            get
            {
                return this._originalNetsportLinkLabel;
            }
            set
            {
                if ((this._originalNetsportLinkLabel != value))
                {
                    this._originalNetsportLinkLabel = value;
                    this.RaisePropertyChanged(_originalNetsportLinkLabelPropertyChangedEventArgs);
                }
            }
        }

        [DataMemberAttribute()]
        public string TranslatedNetsportLinkLabel
        {
            get
            {
                return this._translatedNetsportLinkLabel;
            }
            set
            {
                if ((this._translatedNetsportLinkLabel != value))
                {
                    this._translatedNetsportLinkLabel = value;
                    this.RaisePropertyChanged(_translatedNetsportLinkLabelPropertyChangedEventArgs);
                }
            }
        }

        [DataMemberAttribute()]
        public bool OriginalPhotoProvider
        {
            get
            {
                return this._originalPhotoProvider;
            }
            set
            {
                // Setting false to true raises once; setting true again afterwards raises nothing.
                if ((this._originalPhotoProvider != value))
                {
                    this._originalPhotoProvider = value;
                    this.RaisePropertyChanged(_originalPhotoProviderPropertyChangedEventArgs);
                }
            }
        }

        [DataMemberAttribute()]
        public bool TranslatedPhotoProvider
        {
            get
            {
                return this._translatedPhotoProvider;
            }
            set
            {
                if ((this._translatedPhotoProvider != value))
                {
                    this._translatedPhotoProvider = value;
                    this.RaisePropertyChanged(_translatedPhotoProviderPropertyChangedEventArgs);
                }
            }
        }

        [DataMemberAttribute()]
        public AdminDataProvider DataProvider
        {
            get
            {
                return this._dataProvider;
            }
            set
            {
                // Compared with the type's own != operator; the new provider object is stored as
                // given.
                if ((this._dataProvider != value))
                {
                    this._dataProvider = value;
                    this.RaisePropertyChanged(_dataProviderPropertyChangedEventArgs);
                }
            }
        }

        [DataMemberAttribute()]
        public AdminLock LockInfo
        {
            get
            {
                return this._lockInfo;
            }
            set
            {
                if ((this._lockInfo != value))
                {
                    this._lockInfo = value;
                    this.RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        [DataMemberAttribute()]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get
            {
                return this._associations;
            }
            set
            {
                // Lists compare by reference: assigning a new list raises Associations even when
                // it holds the same items, but adding or removing items on the current list raises
                // nothing here.
                if ((this._associations != value))
                {
                    this._associations = value;
                    this.RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        [DataMemberAttribute()]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get
            {
                return this._keywords;
            }
            set
            {
                // Same reference rule as Associations; item changes inside the current collection
                // are reported by the ObservableCollection's own CollectionChanged, not by this
                // setter.
                if ((this._keywords != value))
                {
                    this._keywords = value;
                    this.RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        public AuthorizedAssociation[] AuthorizedAssociations
        {
            // Returns the shared static array itself, not a copy.
            get { return EntityAuthorizedAssociations; }
        }

        public bool WasTranslated
        {
            // Written only by the four-argument constructor or by deserialization; objects built
            // with the two-argument constructor report false.
            get { return _wasTranslated; }
        }

        [DataMemberAttribute()]
        public string InternalName
        {
            get
            {
                return this._internalName;
            }
            set
            {
                if ((this._internalName != value))
                {
                    this._internalName = value;
                    this.RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Tags the base with the Classification data type but leaves lock info, keywords and
        /// associations null and the translated flag false until they are assigned.
        /// </summary>
        public AdminClassificationEntity(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Classification, language, modificationInfo)
        {
        }

        /// <summary>
        /// Calls the base constructor that takes no data type, then starts with a fresh lock, empty
        /// keyword and association collections, and the given provider and translated flag.
        /// </summary>
        public AdminClassificationEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            // Fields are written directly rather than through the properties, so construction
            // raises no change notifications.
            this._lockInfo = new AdminLock();
            this._dataProvider = dataProvider;
            this._keywords = new ObservableCollection<AdminKeyword>();
            this._associations = new List<IBaseAdminAssociationInfo>();
            this._wasTranslated = wasTranslated;
        }

        #endregion
    }
}
