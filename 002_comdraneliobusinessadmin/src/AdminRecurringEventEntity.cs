/*
 * Holds an editable recurring-event entity for data-contract serialization and keeps each display
 * field twice, as an original and a translated value: netsport name, short name, URL fragment,
 * picture and importance. It also carries a numeric code, phases, a data provider, a lock,
 * associations, keywords, a translation flag and an internal name. Each setter compares with the
 * stored value and calls RaisePropertyChanged with a cached static event-args object only on a
 * change; none of them validates or rejects input. Static descriptors state which associations and
 * which importance values a recurring event allows, and instance properties hand both to callers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using com.dranelio.enums;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Implements IAdminImportant as well as IAdminEntity, which the list and standing entities in
    /// this namespace do not.
    /// </summary>
    [DataContract]
    public class AdminRecurringEventEntity : AdminRecurringEventSearchable, IAdminEntity, IAdminImportant
    {
        private int _code;
        private string _originalNetsportName;
        private string _originalNetsportShortName;
        private string _originalUrlFragment;
        private AdminPictureThumbnail _originalPicture;
        private string _translatedNetsportName;
        private string _translatedNetsportShortName;
        private string _translatedUrlFragment;
        private AdminPictureThumbnail _translatedPicture;
        private List<AdminRecurringEventPhase> _phases;
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;
        private Importance _originalImportance;
        private Importance _translatedImportance;
        /// <summary>
        /// Not a [DataMember] here, unlike in the list and standing entities; the WasTranslated
        /// property has a setter and is serialized through it.
        /// </summary>
        private bool _wasTranslated;
        
        private string _internalName;

        /// <summary>
        /// Builds an entity that was not translated by chaining with wasTranslated false.
        /// </summary>
        public AdminRecurringEventEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider) : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Fields are written directly, so no change events fire: Keywords and Associations start
        /// empty and LockInfo starts as a new AdminLock, but Phases, the names, short names, URL
        /// fragments and pictures stay null, and Code and both importances keep their default
        /// values until set.
        /// </summary>
        public AdminRecurringEventEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated) : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
        }

        #region Properties

        /// <summary>
        /// Code is an int compared numerically, so setting 0 on a new entity raises nothing because
        /// the field already holds 0.
        /// </summary>
        [DataMember]
        public int Code
        {
            get { return _code; }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    RaisePropertyChanged(_codePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Each Original and Translated pair is two separate fields; setting one never touches the
        /// other, so a translated value must be written to its Translated property explicitly.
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

        /// <summary>
        /// This and TranslatedPicture are the only properties here that carry [DranelioProperty]
        /// besides [DataMember]; the setter treats them like any other field.
        /// </summary>
        [DataMember]
        [DranelioProperty]
        public AdminPictureThumbnail OriginalPicture
        {
            get { return _originalPicture; }
            set
            {
                if (_originalPicture != value)
                {
                    _originalPicture = value;
                    RaisePropertyChanged(_originalPicturePropertyChangedEventArgs);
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
        [DranelioProperty]
        public AdminPictureThumbnail TranslatedPicture
        {
            get { return _translatedPicture; }
            set
            {
                if (_translatedPicture != value)
                {
                    _translatedPicture = value;
                    RaisePropertyChanged(_translatedPicturePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// URL fragments are stored exactly as given; nothing here trims, encodes or compares them
        /// with other entities.
        /// </summary>
        [DataMember]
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

        [DataMember]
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

        /// <summary>
        /// The constructor creates no list, so Phases is null on a new entity until one is
        /// assigned, and null may be assigned back.
        /// </summary>
        [DataMember]
        public List<AdminRecurringEventPhase> Phases
        {
            get { return _phases; }
            set
            {
                if (_phases != value)
                {
                    _phases = value;
                    RaisePropertyChanged(_phasesPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Holds whatever the constructor received, null included; the setter only swaps the
        /// reference.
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

        [DataMember]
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
        /// Replacing the list raises Associations, but adding to or removing from the current list
        /// raises nothing, because List&lt;T&gt; has no change notification.
        /// </summary>
        [DataMember]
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

        /// <summary>
        /// Replacing the collection raises Keywords; edits inside the current collection surface
        /// only through its own CollectionChanged event.
        /// </summary>
        [DataMember]
        public ObservableCollection<AdminKeyword> Keywords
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

        #region IAdminEntity Members

        /// <summary>
        /// Always returns the shared static array, not a copy, so writing to its elements would
        /// change the rules for every recurring event. Discipline is the one type authorized
        /// as view only.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }

        /// <summary>
        /// The bitwise OR of UseForSeo, NewOnly, Breaking and Essential, the same shared value for
        /// every instance.
        /// </summary>
        public Importance AuthorizedImportances
        {
            get { return EntityAuthorizedImportances; }
        }

        #endregion

        /// <summary>
        /// Unlike the list and standing entities, WasTranslated here has a public setter with
        /// change notification, so it can change after construction.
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

        /// <summary>
        /// Both importance properties accept any Importance value, combined flags included; the
        /// allowed set is published separately through AuthorizedImportances.
        /// </summary>
        [DataMember]
        public Importance OriginalImportance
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

        [DataMember]
        public Importance TranslatedImportance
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

        /// <summary>
        /// Independent of the Original and Translated names; no setter here derives one from
        /// another.
        /// </summary>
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

        #region Attributes

        #region Entity descriptor

        /// <summary>
        /// Possible associations for a recurring event entity
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =
        {
            new AuthorizedAssociation(AdminDataType.Event, true, true),
            new AuthorizedAssociation(AdminDataType.Sport, true, true),
            new AuthorizedAssociation(AdminDataType.Discipline, false, false, false, AssocationModificationMode.ReadOnly)
        };

        /// <summary>
        /// Possibles importances for a recurring event
        /// </summary>
        public static readonly Importance EntityAuthorizedImportances = Importance.UseForSeo | Importance.NewOnly | Importance.Breaking |
                                                                Importance.Essential;

        #endregion

        #region Property changed event args

        /// <summary>
        /// Every instance shares these event-args objects; each string must equal the property name
        /// it reports, so renaming a property means updating its entry here.
        /// </summary>
        private static readonly PropertyChangedEventArgs _codePropertyChangedEventArgs = new PropertyChangedEventArgs("Code");
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");
        private static readonly PropertyChangedEventArgs _originalNetsportShortNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportShortName");
        private static readonly PropertyChangedEventArgs _originalUrlFragmentPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalUrlFragment");
        private static readonly PropertyChangedEventArgs _originalPicturePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalPicture");
        private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");
        private static readonly PropertyChangedEventArgs _translatedNetsportShortNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportShortName");
        private static readonly PropertyChangedEventArgs _translatedUrlFragmentPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedUrlFragment");
        private static readonly PropertyChangedEventArgs _translatedPicturePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedPicture");
        private static readonly PropertyChangedEventArgs _phasesPropertyChangedEventArgs = new PropertyChangedEventArgs("Phases");
        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        private static readonly PropertyChangedEventArgs _wasTranslatedPropertyChangedEventArgs = new PropertyChangedEventArgs("WasTranslated");
        private static readonly PropertyChangedEventArgs _originalImportancePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalImportance");
        private static readonly PropertyChangedEventArgs _translatedImportancePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedImportance");
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
        #endregion 

        #endregion
    }
}
