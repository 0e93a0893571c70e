/*
 * Holds one team record for the admin layer, with the name, short name, code, URL fragment, SEO
 * name and importance each kept as two separate values, an Original one and a Translated one. Each
 * settable property compares the new value with its backing field, assigns only on a real change,
 * and then raises a change notification using an event-args object created once per class. The
 * constructors seed the lock, keyword and association members and take the data provider and
 * translation flag from the caller. The allowed association kinds and importance flags are fixed
 * in static tables, and instance properties expose those shared tables to code that works through
 * the interfaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Only members marked DataMember take part in data contract serialization.
    /// DataContractSerializer does not run constructors, so after deserialization these members
    /// hold only what the serialized data carried.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class AdminTeamEntity : AdminTeamSearchable, IAdminEntity, IAdminAssociable,
        IAdminImportant, IAdminReference, IAdminLocalized, ICloneable, IAdminListable
    {
        #region Member variables
        /// <summary>
        /// The Original fields pair with the Translated fields below. Nothing in this class copies
        /// values from one set to the other, so each set is only changed through its own setters.
        /// </summary>
        private string _originalNetsportName;
        private string _originalNetsportShortName;
        private string _originalNetsportCode;
        private string _originalUrlFragment;
        private string _originalSeoName;

        private string _translatedNetsportName;
        private string _translatedNetsportShortName;
        private string _translatedNetsportCode;
        private string _translatedUrlFragment;
        private string _translatedSeoName;

        /// <summary>
        /// These scalar fields are never set in the constructor, so they start at their defaults:
        /// false, the enum's zero value, 0 and null.
        /// </summary>
        private bool _isAutoLink;
        private TeamType _type;
        private int _creationYear;
        private AdminPictureThumbnail _picture;

        /// <summary>
        /// AdditionalLinks is not created in the constructor and stays null until a caller assigns
        /// a collection.
        /// </summary>
        private ObservableCollection<AdminAdditionalLink> _additionalLinks;
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;

        /// <summary>
        /// Importance values are combined with bitwise OR, as in EntityAuthorizedImportances, so
        /// each field can hold a set of flags rather than a single level.
        /// </summary>
        private com.dranelio.enums.Importance _originalImportance;
        private com.dranelio.enums.Importance _translatedImportance;

        /// <summary>
        /// Without an access modifier this field is private. It is set from the constructor
        /// argument and afterwards only through WasTranslated.
        /// </summary>
        bool _wasTranslated;
        #endregion

        #region Inherited properties

        /// <summary>
        /// One static args instance is created per property and shared by every entity, so raising
        /// a notification does not allocate. The name string must match the property name exactly
        /// or bindings will not react.
        /// </summary>
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs
            = new PropertyChangedEventArgs("OriginalNetsportName");
        [System.Runtime.Serialization.DataMember]
        public string OriginalNetsportName
        {
            get { return _originalNetsportName; }
            set
            {
                // For strings, != compares text, so assigning equal text raises nothing. Changing
                // null to an empty string still counts as a change and raises the event.
                if (_originalNetsportName != value)
                {
                    _originalNetsportName = value;
                    RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _originalNetsportShortNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("OriginalNetsportShortName");
        [System.Runtime.Serialization.DataMember]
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

        private static readonly PropertyChangedEventArgs _originalNetsportCodePropertyChangedEventArgs =
            new PropertyChangedEventArgs("OriginalNetsportCode");
        [System.Runtime.Serialization.DataMember]
        public string OriginalNetsportCode
        {
            get { return _originalNetsportCode; }
            set
            {
                if (_originalNetsportCode != value)
                {
                    _originalNetsportCode = value;
                    RaisePropertyChanged(_originalNetsportCodePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _originalUrlFragmentPropertyChangedEventArgs =
            new PropertyChangedEventArgs("OriginalUrlFragment");
        [System.Runtime.Serialization.DataMember]
        public string OriginalUrlFragment
        {
            get { return _originalUrlFragment; }
            set
            {
                if (_originalUrlFragment != value)
                {
                    _originalUrlFragment = value;
                    RaisePropertyChanged(_originalUrlFragmentPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _originalSeoNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("OriginalSeoName");
        [System.Runtime.Serialization.DataMember]
        public string OriginalSeoName
        {
            get { return _originalSeoName; }
            set
            {
                if (_originalSeoName != value)
                {
                    _originalSeoName = value;
                    RaisePropertyChanged(_originalSeoNamePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs
            = new PropertyChangedEventArgs("TranslatedNetsportName");
        [System.Runtime.Serialization.DataMember]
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

        private static readonly PropertyChangedEventArgs _translatedNetsportShortNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("TranslatedNetsportShortName");
        [System.Runtime.Serialization.DataMember]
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

        private static readonly PropertyChangedEventArgs _translatedNetsportCodePropertyChangedEventArgs =
            new PropertyChangedEventArgs("TranslatedNetsportCode");
        [System.Runtime.Serialization.DataMember]
        public string TranslatedNetsportCode
        {
            get { return _translatedNetsportCode; }
            set
            {
                if (_translatedNetsportCode != value)
                {
                    _translatedNetsportCode = value;
                    RaisePropertyChanged(_translatedNetsportCodePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _translatedUrlFragmentPropertyChangedEventArgs =
            new PropertyChangedEventArgs("TranslatedUrlFragment");
        [System.Runtime.Serialization.DataMember]
        public string TranslatedUrlFragment
        {
            get { return _translatedUrlFragment; }
            set
            {
                if (_translatedUrlFragment != value)
                {
                    _translatedUrlFragment = value;
                    RaisePropertyChanged(_translatedUrlFragmentPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _translatedSeoNamePropertyChangedEventArgs =
            new PropertyChangedEventArgs("TranslatedSeoName");
        [System.Runtime.Serialization.DataMember]
        public string TranslatedSeoName
        {
            get { return _translatedSeoName; }
            set
            {
                if (_translatedSeoName != value)
                {
                    _translatedSeoName = value;
                    RaisePropertyChanged(_translatedSeoNamePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _isAutoLinkPropertyChangedEventArgs =
            new PropertyChangedEventArgs("IsAutoLink");
        /// <summary>
        /// DranelioProperty is applied here and on Picture only. Its effect is defined by that
        /// attribute's own consumers, not in this class.
        /// </summary>
        [System.Runtime.Serialization.DataMember, DranelioProperty]
        public bool IsAutoLink
        {
            get { return _isAutoLink; }
            set
            {
                if (_isAutoLink != value)
                {
                    _isAutoLink = value;
                    RaisePropertyChanged(_isAutoLinkPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _typePropertyChangedEventArgs
            = new PropertyChangedEventArgs("Type");
        [System.Runtime.Serialization.DataMember]
        public TeamType Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    RaisePropertyChanged(_typePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _cityPropertyChangedEventArgs
            = new PropertyChangedEventArgs("City");

        private static readonly PropertyChangedEventArgs _creationYearPropertyChangedEventArgs
            = new PropertyChangedEventArgs("CreationYear");
        [System.Runtime.Serialization.DataMember]
        public int CreationYear
        {
            get { return _creationYear; }
            set
            {
                // An int comparison, so re-assigning the same year, for example 1902 twice, raises
                // only one notification. No range is enforced, and 0 is the unset default.
                if (_creationYear != value)
                {
                    _creationYear = value;
                    RaisePropertyChanged(_creationYearPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs
            = new PropertyChangedEventArgs("Picture");
        [System.Runtime.Serialization.DataMember, DranelioProperty]
        public AdminPictureThumbnail Picture
        {
            get { return _picture; }
            set
            {
                // This uses != on AdminPictureThumbnail, which compares references unless that
                // type overloads the operator. Replacing the thumbnail with an equal but separate
                // instance therefore still raises the event.
                if (_picture != value)
                {
                    _picture = value;
                    RaisePropertyChanged(_picturePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _additionalLinksPropertyChangedEventArgs
            = new PropertyChangedEventArgs("AdditionalLinks");
        [System.Runtime.Serialization.DataMember]
        public ObservableCollection<AdminAdditionalLink> AdditionalLinks
        {
            get { return _additionalLinks; }
            set
            {
                // ObservableCollection does not overload !=, so only assigning a different
                // collection instance raises this property's event. Add and Remove on the current
                // collection report through the collection's own CollectionChanged, not through
                // this property.
                if (_additionalLinks != value)
                {
                    _additionalLinks = value;
                    RaisePropertyChanged(_additionalLinksPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// This table is shared by all instances. The Player entry pairs the type with
        /// PlayerTeamAssociationInfo, and the other five entries pass two booleans whose meaning is
        /// defined by AuthorizedAssociation.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[]
        {
            new AuthorizedAssociation(AdminDataType.Player, typeof(PlayerTeamAssociationInfo)),
            new AuthorizedAssociation(AdminDataType.Country, true, true),
            new AuthorizedAssociation(AdminDataType.Sport, true, true),
            new AuthorizedAssociation(AdminDataType.Competition, false, true),
            new AuthorizedAssociation(AdminDataType.Language, false, false),
            new AuthorizedAssociation(AdminDataType.Venue, false, true)
        };
        /// <summary>
        /// Returns the static array itself rather than a copy, so every instance hands out the same
        /// six-entry table.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return AdminTeamEntity.EntityAuthorizedAssociations; }
        }

        /// <summary>
        /// Four flags are OR-ed into one value, so a caller can test whether a flag is allowed with
        /// a bitwise AND. For example, (AuthorizedImportances &amp; Importance.Back) != 0 is true
        /// for this entity.
        /// </summary>
        public static readonly com.dranelio.enums.Importance EntityAuthorizedImportances = 
            com.dranelio.enums.Importance.JT |
            com.dranelio.enums.Importance.Back |
            com.dranelio.enums.Importance.Image |
            com.dranelio.enums.Importance.Cover;
        /// <summary>
        /// The getter reads the static field on every call, so all instances report the same
        /// allowed set.
        /// </summary>
        public com.dranelio.enums.Importance AuthorizedImportances
        {
            get
            {
                return AdminTeamEntity.EntityAuthorizedImportances;
            }
        }

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs
            = new PropertyChangedEventArgs("DataProvider");
        [System.Runtime.Serialization.DataMember]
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


        #endregion

        #region Inherited functions

        /// <summary>
        /// This constructor forwards to the four-argument overload with wasTranslated set to false.
        /// </summary>
        public AdminTeamEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider) :
            this(language, modificationInfo, dataProvider, false) { }
        /// <summary>
        /// The base constructor runs first with the language and modification info. The fields are
        /// then assigned directly rather than through the setters, so no change notification fires
        /// during construction.
        /// </summary>
        public AdminTeamEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated) :
            base(language, modificationInfo)
        {
            // A new AdminLock, an empty keyword collection and an empty association list are
            // created, so these three members are non-null once construction finishes. The
            // dataProvider argument is stored as given, even if it is null.
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
        }

        #endregion

        #region Localized properties

        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs
            = new PropertyChangedEventArgs("LockInfo");
        [System.Runtime.Serialization.DataMember]
        public AdminLock LockInfo
        {
            get { return _lockInfo; }
            set
            {
                // This compares lock references, so only a different AdminLock instance raises the
                // event. Changes made inside the existing lock object are not reported by this
                // property.
                if (_lockInfo != value)
                {
                    _lockInfo = value;
                    RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs
            = new PropertyChangedEventArgs("Associations");
        /// <summary>
        /// Associations is a plain List, which raises no notifications, so adding or removing
        /// entries is invisible to listeners. Only swapping in a different list instance raises the
        /// event.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public List<IBaseAdminAssociationInfo> Associations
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

        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs
            = new PropertyChangedEventArgs("Keywords");
        [System.Runtime.Serialization.DataMember]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get { return _keywords; }
            set
            {
                // The same rule applies as for AdditionalLinks: only a new collection instance
                // raises Keywords, while item changes surface through the collection's
                // CollectionChanged.
                if (_keywords != value)
                {
                    _keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _wasTranslatedPropertyChangedEventArgs
            = new PropertyChangedEventArgs("WasTranslated");
        /// <summary>
        /// This value starts as the constructor argument, which is false when the three-argument
        /// overload is used, and can be changed later through the setter.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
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

        private static readonly PropertyChangedEventArgs _originalImportancePropertyChangedEventArgs
            = new PropertyChangedEventArgs("OriginalImportance");
        /// <summary>
        /// The setter does not check the value against AuthorizedImportances, so any flag
        /// combination is stored. Equality is on the whole enum value, so assigning the same
        /// combination again raises nothing.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public com.dranelio.enums.Importance OriginalImportance
        {
            get { return _originalImportance; }
            set
            {
                if (_originalImportance != value)
                {
                    _originalImportance = value;
                    RaisePropertyChanged(_originalImportancePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _translatedImportancePropertyChangedEventArgs
            = new PropertyChangedEventArgs("TranslatedImportance");
        /// <summary>
        /// This works like OriginalImportance but is held separately, so the two importance values
        /// can differ.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public com.dranelio.enums.Importance TranslatedImportance
        {
            get { return _translatedImportance; }
            set
            {
                if (_translatedImportance != value)
                {
                    _translatedImportance = value;
                    RaisePropertyChanged(_translatedImportancePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs
            = new PropertyChangedEventArgs("InternalName");
        /// <summary>
        /// The backing field is declared after this region. C# field declaration order does not
        /// matter here, and the value stays null until it is first assigned.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string InternalName
        {
            get
            {
                return this._internalName;
            }
            set
            {
                // Strings are compared by text, so only a different name raises InternalName.
                if ((this._internalName != value))
                {
                    this._internalName = value;
                    this.RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
        #endregion
        /// <summary>
        /// This field is marked neither DataMember nor readonly. The InternalName property above is
        /// what gets serialized.
        /// </summary>
        private string _internalName;
    }
}
