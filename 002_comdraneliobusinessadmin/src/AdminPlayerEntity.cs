/*
 * Carries the editable data of one player for the admin layer: netsport names and codes in
 * original and translated form, picture, sex, dates, position, size, links, keywords,
 * associations, lock state, importance and an internal name. Every settable property follows one
 * pattern: compare with the stored value, store on change, then call RaisePropertyChanged with a
 * static PropertyChangedEventArgs built once per property, so repeated identical assignments stay
 * silent. Members marked DataMember take part in data-contract serialization. Static tables fix
 * the associated data types and Importance flags for a player, and the instance properties
 * declared with new return those tables.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System;
using com.dranelio.enums;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Represent all data player information
    /// </summary>
    /// <remarks>Should always contains at least all official player information (authenticated) and, if authorized, all netsport information</remarks>
    [DataContract]
    public class AdminPlayerEntity : AdminPlayerSearchable, IAdminEntity
    {
        #region Private variables

        private string _originalNetsportFirstName;
        private string _originalNetsportLastName;
        private string _originalNetsportCode;

        private string _translatedNetsportFirstName;
        private string _translatedNetsportLastName;
        private string _translatedNetsportCode;

        private AdminPictureThumbnail _picture;
        private PlayerSex _sex;
        private DateTime? _birthDate;
        private DateTime? _deathDate;

        private int _position;
        private int? _weight;
        private int? _height;

        private bool _isAutoLink;

        private ObservableCollection<AdminAdditionalLink> _additionalLinks;
        #endregion

        /// <summary>
        /// Delegates with wasTranslated set to false, so WasTranslated reads false for players
        /// built through this overload.
        /// </summary>
        public AdminPlayerEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {

        }

        /// <summary>
        /// Assigns fields directly rather than through the setters, so construction raises no
        /// change notices. LockInfo starts as a NotLocked AdminLock with no user or date, and
        /// Keywords and Associations start empty, while AdditionalLinks, Picture and the name
        /// fields stay null. DataContractSerializer does not run this constructor, so a
        /// deserialized instance holds only what the serialized data supplies.
        /// </summary>
        public AdminPlayerEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider,bool wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            // Nothing else in this class assigns _wasTranslated, so after construction it changes
            // only through deserialization.
            _wasTranslated = wasTranslated;
        }

        #region Properties

        /// <summary>
        /// Original and translated netsport values are independent strings, and setting one never
        /// updates the other. String != compares contents, so assigning an equal string held in a
        /// different instance raises no notice.
        /// </summary>
        [DataMember]
        public string OriginalNetsportFirstName
        {
            get
            {
                return _originalNetsportFirstName;
            }
            set
            {
                if (_originalNetsportFirstName != value)
                {
                    _originalNetsportFirstName = value;

                    RaisePropertyChanged(_originalNetsportFirstNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string OriginalNetsportLastName
        {
            get
            {
                return _originalNetsportLastName;
            }
            set
            {
                if (_originalNetsportLastName != value)
                {
                    _originalNetsportLastName = value;

                    RaisePropertyChanged(_originalNetsportLastNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string OriginalNetsportCode
        {
            get
            {
                return _originalNetsportCode;
            }
            set
            {
                if (_originalNetsportCode != value)
                {
                    _originalNetsportCode = value;

                    RaisePropertyChanged(_originalNetsportCodePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string TranslatedNetsportFirstName
        {
            get
            {
                return _translatedNetsportFirstName;
            }
            set
            {
                if (_translatedNetsportFirstName != value)
                {
                    _translatedNetsportFirstName = value;

                    RaisePropertyChanged(_translatedNetsportFirstNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string TranslatedNetsportLastName
        {
            get
            {
                return _translatedNetsportLastName;
            }
            set
            {
                if (_translatedNetsportLastName != value)
                {
                    _translatedNetsportLastName = value;

                    RaisePropertyChanged(_translatedNetsportLastNamePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string TranslatedNetsportCode
        {
            get
            {
                return _translatedNetsportCode;
            }
            set
            {
                if (_translatedNetsportCode != value)
                {
                    _translatedNetsportCode = value;

                    RaisePropertyChanged(_translatedNetsportCodePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// For a class type, != uses reference equality unless AdminPictureThumbnail overloads the
        /// operator, so a new thumbnail object with the same content still counts as a change.
        /// </summary>
        [DataMember]
        [DranelioProperty]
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

        /// <summary>
        /// The cached args field is named for gender, but it carries the property name Sex, and
        /// that name is what listeners receive.
        /// </summary>
        [DataMember]
        public PlayerSex Sex
        {
            get
            {
                return _sex;
            }
            set
            {
                if (_sex != value)
                {
                    _sex = value;

                    RaisePropertyChanged(_genderPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// The nullable comparison is lifted: null to null counts as unchanged, null to a date
        /// counts as a change, and two dates compare by their full tick value, time of day
        /// included.
        /// </summary>
        [DataMember]
        public DateTime? BirthDate
        {
            get
            {
                return _birthDate;
            }
            set
            {
                if (_birthDate != value)
                {
                    _birthDate = value;

                    RaisePropertyChanged(_birthDatePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// This uses the same lifted comparison as BirthDate. A null value leaves the date unset.
        /// </summary>
        [DataMember]
        public DateTime? DeathDate
        {
            get
            {
                return _deathDate;
            }
            set
            {
                if (_deathDate != value)
                {
                    _deathDate = value;

                    RaisePropertyChanged(_deathDatePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Position is a plain int, so an unset position reads 0. Weight and Height are nullable
        /// and read null until they are assigned.
        /// </summary>
        [DataMember]
        public int Position
        {
            get
            {
                return _position;
            }
            set
            {
                if (_position != value)
                {
                    _position = value;

                    RaisePropertyChanged(_positionPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int? Weight
        {
            get
            {
                return _weight;
            }
            set
            {
                if (_weight != value)
                {
                    _weight = value;

                    RaisePropertyChanged(_weightPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int? Height
        {
            get
            {
                return _height;
            }
            set
            {
                if (_height != value)
                {
                    _height = value;

                    RaisePropertyChanged(_heightPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Picture and IsAutoLink are the only members in this class marked DranelioProperty.
        /// </summary>
        [DataMember]
        [DranelioProperty]
        public bool IsAutoLink
        {
            get
            {
                return _isAutoLink;
            }
            set
            {
                if (_isAutoLink != value)
                {
                    _isAutoLink = value;

                    RaisePropertyChanged(_isAutoLinkPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Replacing the collection raises AdditionalLinks. Adding or removing items raises only
        /// the collection's own CollectionChanged, so a listener must subscribe to both to see
        /// every edit. The field is null until this setter runs.
        /// </summary>
        [DataMember]
        public ObservableCollection<AdminAdditionalLink> AdditionalLinks
        {
            get
            {
                return _additionalLinks;
            }
            set
            {
                if (_additionalLinks != value)
                {
                    _additionalLinks = value;

                    RaisePropertyChanged(_additionalLinksPropertyChangedEventArgs);
                }
            }
        }
        #endregion

        /// <summary>
        /// Each args object is created once and shared by all instances. Its string must match the
        /// property name exactly, because listeners identify the changed property by PropertyName.
        /// </summary>
        private static readonly System.ComponentModel.PropertyChangedEventArgs _originalNetsportFirstNamePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("OriginalNetsportFirstName");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _originalNetsportLastNamePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("OriginalNetsportLastName");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _originalNetsportCodePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("OriginalNetsportCode");

        private static readonly System.ComponentModel.PropertyChangedEventArgs _translatedNetsportFirstNamePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("TranslatedNetsportFirstName");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _translatedNetsportLastNamePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("TranslatedNetsportLastName");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _translatedNetsportCodePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("TranslatedNetsportCode");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _picturePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Picture");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _genderPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Sex");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _birthDatePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("BirthDate");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _deathDatePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("DeathDate");

        private static readonly System.ComponentModel.PropertyChangedEventArgs _positionPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Position");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _weightPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Weight");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _heightPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Height");

        private static readonly System.ComponentModel.PropertyChangedEventArgs _isAutoLinkPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("IsAutoLink");
        private static readonly System.ComponentModel.PropertyChangedEventArgs _additionalLinksPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("AdditionalLinks");

        #region public static readonly

        /// <summary>
        /// Lists the five data types a player can be associated with: Sport, Country, Nationality,
        /// Team and Venue. Team is the only entry that names an association-info type,
        /// PlayerTeamAssociationInfo. The array is static, so every instance shares this one array
        /// object.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[]
        {
            new AuthorizedAssociation(AdminDataType.Sport, true, true, false),
            new AuthorizedAssociation(AdminDataType.Country, true, true, false),
            new AuthorizedAssociation(AdminDataType.Nationality, false, false, false),
            new AuthorizedAssociation(AdminDataType.Team, typeof(PlayerTeamAssociationInfo), false, false, false),
            new AuthorizedAssociation(AdminDataType.Venue, false, true, false)
        };

        /// <summary>
        /// The new modifier binds calls by the static type of the reference. A reference typed as
        /// AdminPlayerEntity reaches this table, while a reference typed as a base class reaches
        /// any base member with the same name.
        /// </summary>
        public new AuthorizedAssociation[] AuthorizedAssociations
        {
            get
            {
                return EntityAuthorizedAssociations;
            }
        }

        /// <summary>
        /// Combines four Importance flags with bitwise OR. Testing (flags &amp;
        /// EntityAuthorizedImportances) == flags tells whether a value uses only these flags; for
        /// example, HIGHLIGHTED | IS_KEYWORD_IN_LANGUAGE passes because both parts are in the mask.
        /// </summary>
        public static readonly Importance EntityAuthorizedImportances = Importance.HIGHLIGHTED | Importance.IS_ATYPICAL_IN_LANGUAGE | Importance.IS_INTERESTING_IN_LANGUAGE | Importance.IS_KEYWORD_IN_LANGUAGE;

        /// <summary>
        /// Hides an inherited member in the same way as AuthorizedAssociations and returns the
        /// shared static mask.
        /// </summary>
        new public Importance AuthorizedImportances
        {
            get { return EntityAuthorizedImportances; }
        }

        #endregion

        /// <summary>
        /// Both constructors set this from their dataProvider argument, and a null argument is
        /// stored as given.
        /// </summary>
        private AdminDataProvider _dataProvider;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("DataProvider");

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
        /// The constructor starts this as a new NotLocked AdminLock. Replacing it raises LockInfo,
        /// but changing Type or UserDate on the existing lock raises that AdminLock's own notice,
        /// not this one.
        /// </summary>
        private AdminLock _lockInfo;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("LockInfo");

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
        /// Associations is a plain List, so adding or removing associations raises no notice; only
        /// assigning a different list through the setter does.
        /// </summary>
        private List<IBaseAdminAssociationInfo> _associations;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Associations");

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
        /// Starts empty from the constructor. Item changes show up through the collection's
        /// CollectionChanged, not through Keywords.
        /// </summary>
        private ObservableCollection<AdminKeyword> _keywords;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("Keywords");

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
        
        /// <summary>
        /// Original and translated importance are stored separately and hold the enum's zero value
        /// until set. Nothing in this class compares them against EntityAuthorizedImportances.
        /// </summary>
        private Importance _originalImportance;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _originalImportancePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("OriginalImportance");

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

        private Importance _translatedImportance;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _translatedImportancePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("TranslatedImportance");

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
        /// DataMember sits on the private field because WasTranslated has no setter, and
        /// DataContractSerializer needs one to restore a property. Marking the field lets the value
        /// round-trip while callers can only read it.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;

        public bool WasTranslated
        {
            get { return _wasTranslated; }
        }

        /// <summary>
        /// InternalName is kept apart from the netsport name fields and is not derived from them.
        /// It stays null until assigned.
        /// </summary>
        private string _internalName;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new System.ComponentModel.PropertyChangedEventArgs("InternalName");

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
    }
}
