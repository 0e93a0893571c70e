/*
 * Holds the editable state of one match on the admin side: ordering and date, several names,
 * livebox placement, picture, coverage value, data provider, lock, associations, keywords, live
 * comments, localized names and stage profiles. Most properties share one pattern: the setter
 * compares the new value with the stored field and, only when they differ, stores it and raises a
 * change notification through the inherited RaisePropertyChanged with a cached event-args
 * instance. IsPromoted has no field of its own and reads and writes one flag bit inside
 * LiveboxType. The constructors seed the collections, the lock and the livebox defaults, and the
 * static EntityAuthorizedAssociations table lists the nine data types a match may be associated
 * with.
 */
namespace com.dranelio.business.admin
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using com.dranelio.enums;

    #endregion

    /// <summary>
    /// Represents an Admin Match Data
    /// </summary>
    [DataContract]
    public class AdminMatchEntity : AdminMatchSearchable, IAdminLivable, IMatchTranslated, IAdminEntity
    {
        #region Field(s)

        private int _order;
        private DateTime _date;
        private string _originalNetsportName;
        private string _translatedNetsportName;
        private int _liveboxOrder;
        private string _details;
        /// <summary>
        /// Treated as a set of flags, since IsPromoted combines and masks it with bitwise
        /// operators; the constructor starts it at NotInLivebox.
        /// </summary>
        private LiveboxType _liveboxType;
        private AdminPictureThumbnail _picture;
        private int _isgCoverage;
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;
        /// <summary>
        /// The attribute sits on the field because WasTranslated exposes only a getter;
        /// serialization carries the flag through this field, while code can set it only through
        /// the four-argument constructor.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;
        private string _internalName;
        /// <summary>
        /// The LiveComments property carries no DataMember attribute, so this array is not part of
        /// the data contract.
        /// </summary>
        private AdminLiveReference[] _liveComments;
        /// <summary>
        /// Holds at most one name per AdminLanguage: an indexer assignment to an existing key
        /// replaces its name, while Add with a key already present throws.
        /// </summary>
        private Dictionary<AdminLanguage, string> _localizedNames;
        private ObservableCollection<AdminStageProfile> _stageProfiles;

        #endregion

        #region Event Argument(s)

        /// <summary>
        /// Each instance is created once and reused on every change, so setters allocate nothing
        /// when notifying; each string must equal its property's name exactly, and renaming a
        /// property means updating the matching string here.
        /// </summary>
        private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs = new PropertyChangedEventArgs("Order");
        private static readonly PropertyChangedEventArgs _datePropertyChangedEventArgs = new PropertyChangedEventArgs("Date");
        private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");
        private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");
        private static readonly PropertyChangedEventArgs _liveboxOrderPropertyChangedEventArgs = new PropertyChangedEventArgs("LiveboxOrder");
        private static readonly PropertyChangedEventArgs _detailsPropertyChangedEventArgs = new PropertyChangedEventArgs("Details");
        private static readonly PropertyChangedEventArgs _liveboxTypePropertyChangedEventArgs = new PropertyChangedEventArgs("LiveboxType");
        private static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs = new PropertyChangedEventArgs("Picture");
        private static readonly PropertyChangedEventArgs _isgCoveragePropertyChangedEventArgs = new PropertyChangedEventArgs("IsgCoverage");

        /// <summary>
        /// Contains our available associations for our current match
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new[]
                                                                                                   {
                                                                                                       new AuthorizedAssociation(AdminDataType.Discipline, true, true, true), 
                                                                                                       new AuthorizedAssociation(AdminDataType.Competition, true, true, false),
                                                                                                       new AuthorizedAssociation(AdminDataType.Country, false, true), 
                                                                                                       new AuthorizedAssociation(AdminDataType.Venue, false, true), 
                                                                                                       new AuthorizedAssociation(AdminDataType.Event, false, true),
                                                                                                       new AuthorizedAssociation(AdminDataType.Round, false, true), 
                                                                                                       new AuthorizedAssociation(AdminDataType.Player, typeof(MatchPlayerAssociationInfo), false), 
                                                                                                       new AuthorizedAssociation(AdminDataType.Team, typeof(MatchTeamAssociationInfo), false),
                                                                                                       new AuthorizedAssociation(AdminDataType.Group, false, false, false, AssocationModificationMode.Record)
                                                                                                   };

        #endregion

        #region Event Argument(s) (overridden fields)

        /// <summary>
        /// These serve the provider, lock, associations, keywords, internal name and live comments
        /// properties and follow the same naming rule as the arguments above.
        /// </summary>
        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
        private static readonly PropertyChangedEventArgs _liveCommentsPropertyChangedEventArgs = new PropertyChangedEventArgs("LiveComments");

        
        private static readonly PropertyChangedEventArgs _localizedNamesChangedEventArgs = new PropertyChangedEventArgs("LocalizedNames");
        private static readonly PropertyChangedEventArgs _stageProfilesPropertyChangedEventArgs = new PropertyChangedEventArgs("StageProfiles");

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="AdminMatchEntity"/> class.
        /// </summary>
        public AdminMatchEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// The three-argument constructor chains here with wasTranslated set to false; both leave
        /// language and modification info to the base class. DataContractSerializer runs no
        /// constructor, so the defaults set below hold only for instances built in code.
        /// </summary>
        public AdminMatchEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            // Creating the lock and the empty collections up front means callers can read
            // LockInfo, Keywords, Associations, StageProfiles and LocalizedNames and add to them
            // without a null check on a freshly built instance.
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _stageProfiles = new ObservableCollection<AdminStageProfile>();
            _localizedNames = new Dictionary<AdminLanguage, string>();

            // This is the only place code assigns the flag; afterwards it changes only through
            // deserialization of the field.
            _wasTranslated = wasTranslated;

            //Initialize the livebox configuration.
            _liveboxType = LiveboxType.NotInLivebox;
            // Starting value for LiveboxOrder until a caller assigns another; it is set straight
            // into the field, so no notification is raised during construction.
            _liveboxOrder = 1000;
        }

        #endregion

        #region Public Property(ies)

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        /// <value>The order.</value>
        [DataMember]
        public int Order
        {
            get { return _order; }
            set
            {
                // Only a real change is stored and announced: setting Order to 3 when it already
                // holds 3 does nothing, while going from 3 to 4 stores 4 and raises one "Order"
                // notification.
                if (_order != value)
                {
                    _order = value;
                    RaisePropertyChanged(_orderPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>The date.</value>
        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // DateTime equality compares ticks alone, so a value differing only in Kind counts
                // as equal here: it is neither stored nor announced, and the old Kind stays.
                if (_date != value)
                {
                    _date = value;
                    RaisePropertyChanged(_datePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the original netsport name.
        /// </summary>
        /// <value>The original netsport name.</value>
        [DataMember]
        public string OriginalNetsportName
        {
            get { return _originalNetsportName; }
            set
            {
                // String inequality compares contents, so assigning an equal string raises
                // nothing, while null to an empty string counts as a change and is announced.
                if (_originalNetsportName != value)
                {
                    _originalNetsportName = value;
                    RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the translated netsport name.
        /// </summary>
        /// <value>The translated netsport name.</value>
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

        /// <summary>
        /// Gets or sets the index of the livebox.
        /// </summary>
        /// <value>The index of the livebox.</value>
        [DataMember, DranelioProperty]
        public int LiveboxOrder
        {
            // Holds 1000 from the constructor until a caller assigns another value.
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
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        [DataMember]
        public string Details
        {
            get { return _details; }
            set
            {
                if (_details != value)
                {
                    _details = value;
                    RaisePropertyChanged(_detailsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the livebox.
        /// </summary>
        /// <value>The type of the livebox.</value>
        [DataMember]
        public LiveboxType LiveboxType
        {
            get { return _liveboxType; }
            set
            {
                if (_liveboxType != value)
                {
                    _liveboxType = value;
                    RaisePropertyChanged(_liveboxTypePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        /// <value>The picture.</value>
        [DataMember, DranelioProperty]
        public AdminPictureThumbnail Picture
        {
            get { return _picture; }
            set
            {
                // The comparison uses whatever equality operator AdminPictureThumbnail defines, or
                // reference identity if it defines none.
                if (_picture != value)
                {
                    _picture = value;
                    RaisePropertyChanged(_picturePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ISG coverage.
        /// </summary>
        /// <value>The ISG coverage.</value>
        [DataMember]
        public int IsgCoverage
        {
            get { return _isgCoverage; }
            set
            {
                if (_isgCoverage != value)
                {
                    _isgCoverage = value;
                    RaisePropertyChanged(_isgCoveragePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is promoted.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is promoted; otherwise, <c>false</c>.
        /// </value>
        public bool IsPromoted
        {
            // True only when the Promo bit is set, whatever other bits LiveboxType holds; for
            // NotInLivebox | Promo this masks down to Promo and returns true.
            get { return (LiveboxType & LiveboxType.Promo) == LiveboxType.Promo; }
            set
            {
                // Writes go through the LiveboxType property, so listeners see a "LiveboxType"
                // notification and none named "IsPromoted"; setting true on an already promoted
                // value leaves the flags unchanged and raises nothing.
                if (value)
                    LiveboxType |= LiveboxType.Promo;
                else
                    LiveboxType &= ~LiveboxType.Promo;
            }
        }

        /// <summary>
        /// Gets or sets the data provider.
        /// </summary>
        /// <value>The data provider.</value>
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
        /// Gets or sets the lock information.
        /// </summary>
        /// <value>The lock info.</value>
        [DataMember]
        public AdminLock LockInfo
        {
            get { return _lockInfo; }
            set
            {
                // The constructor supplies a fresh AdminLock, so this is non-null on a new
                // instance unless a caller assigns null.
                if (_lockInfo != value)
                {
                    _lockInfo = value;
                    RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Associations.
        /// </summary>
        [DataMember]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get { return _associations; }
            set
            {
                // Only replacing the whole list is announced; adding to or removing from the
                // existing List raises nothing, because List has no change events.
                if (_associations != value)
                {
                    _associations = value;
                    RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Keywords.
        /// </summary>
        [DataMember]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get { return _keywords; }
            set
            {
                // Replacing the collection raises PropertyChanged here, while adding or removing
                // items raises the collection's own CollectionChanged, so a listener needs both to
                // follow every change.
                if (_keywords != value)
                {
                    _keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Gets our available associations for our current match
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            // Every instance returns the same static array, so writing into one of its elements
            // would change the table seen by every match.
            get { return EntityAuthorizedAssociations; }
        }

        /// <summary>
        /// Read-only: it reports the value passed to the four-argument constructor, or the value
        /// restored from serialized data.
        /// </summary>
        public bool WasTranslated
        {
            get { return _wasTranslated; }
        }

        /// <summary>
        /// Gets or sets the internal name.
        /// </summary>
        /// <value>The internal name.</value>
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

        /// <summary>
        /// Gets the type of the live comment.
        /// </summary>
        /// <value>The type of the live comment.</value>
        public LiveCommentsType LiveType
        {
            // A constant: every match reports Single regardless of what LiveComments holds.
            get { return LiveCommentsType.Single; }
        }

        /// <summary>
        /// Gets or sets the live comments related to this match.
        /// </summary>
        /// <value>The live comments.</value>
        public AdminLiveReference[] LiveComments
        {
            get { return _liveComments; }
            set
            {
                // Arrays compare by reference, so editing elements in place and assigning the same
                // array again raises nothing; only a different array instance is stored and
                // announced.
                if (_liveComments != value)
                {
                    _liveComments = value;
                    RaisePropertyChanged(_liveCommentsPropertyChangedEventArgs);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the localized names.
        /// </summary>
        /// <value>The localized names.</value>
        [DataMember]
        public Dictionary<AdminLanguage, string> LocalizedNames
        {
            get { return _localizedNames; }
            // Assigns directly without comparing or notifying, and Dictionary raises no events of
            // its own, so neither a replaced dictionary nor a changed entry reaches change
            // listeners.
            set { _localizedNames = value; }
        }

        /// <summary>
        /// Gets or sets the available stages for our current match
        /// </summary>
        public ObservableCollection<AdminStageProfile> StageProfiles
        {
            get { return _stageProfiles; }
            set
            {
                // Works like Keywords: replacing the collection raises "StageProfiles", and item
                // changes surface through CollectionChanged; this property carries no DataMember
                // attribute, so it is not part of the data contract.
                if (_stageProfiles != value)
                {
                    _stageProfiles = value;
                    RaisePropertyChanged(_stageProfilesPropertyChangedEventArgs);
                }
            }
        }
    }
}
