/*
 * Holds a live coverage group for the admin layer. It uses the same compare-store-notify setters,
 * lock, data provider, keyword and association members, and serialization shape as the agency
 * entity. On top of its scheduling, broadcast and output fields it derives two read-only values:
 * LiveType scans the association list for one particular topic, and LiveTypeString maps that
 * result to a display label. Both depend on Associations being filled, and both change whenever it
 * does without any notification of their own. A static table lists the data types this entity may
 * be associated with and is returned through AuthorizedAssociations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// KnownType entries let DataContractSerializer recognise these concrete types where members
    /// are declared by base type or interface. Examples are the BaseAdminAssociationInfo items held
    /// in the IBaseAdminAssociationInfo list and the AdminEntityLocalized objects inspected by
    /// LiveType.
    /// </summary>
    [KnownType(typeof(AdminEntityReference))]
    [KnownType(typeof(BaseAdminAssociationInfo))]
    [KnownType(typeof(AdminEntityLocalized))]
    [KnownType(typeof(AdminPublicationPriority))]
    [DataContract]
    public class AdminLiveCoverageGroupEntity : AdminLiveCoverageGroupSearchable, IAdminEntity, IAdminAssociable, IAdminIdentifier, IAdminSearchable, IAdminLocalized, IAdminReference, ICloneable, IAdminListable
    {
        #region Nested Type: PropertyChangedEventArgs

        #region Properties

        /// <summary>
        /// Cached once per type and reused by every setter. Each string must match the property
        /// name being raised, which is why the slot entry carries SlotID rather than the field's
        /// name.
        /// </summary>
        private static readonly PropertyChangedEventArgs _videoPropertyChangedEventArgs = new PropertyChangedEventArgs("Video");
        private static readonly PropertyChangedEventArgs _geoBlockingFolderPropertyChangedEventArgs = new PropertyChangedEventArgs("GeoBlockingFolder");
        private static readonly PropertyChangedEventArgs _autoStartEnabledPropertyChangedEventArgs = new PropertyChangedEventArgs("AutoStartEnabled");
        private static readonly PropertyChangedEventArgs _autoStopEnabledPropertyChangedEventArgs = new PropertyChangedEventArgs("AutoStopEnabled");
        private static readonly PropertyChangedEventArgs _slotPropertyChangedEventArgs = new PropertyChangedEventArgs("SlotID");
        private static readonly PropertyChangedEventArgs _isBroadcastedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsBroadcasted");
        private static readonly PropertyChangedEventArgs _partnersPropertyChangedEventArgs = new PropertyChangedEventArgs("Partners");
        private static readonly PropertyChangedEventArgs _productGroupNamePropertyChangedEventArgs = new PropertyChangedEventArgs("ProductGroupName");
        private static readonly PropertyChangedEventArgs _startDatePropertyChangedEventArgs = new PropertyChangedEventArgs("StartDate");
        private static readonly PropertyChangedEventArgs _endDatePropertyChangedEventArgs = new PropertyChangedEventArgs("EndDate");
        private static readonly PropertyChangedEventArgs _isFreePropertyChangedEventArgs = new PropertyChangedEventArgs("IsFree");
        private static readonly PropertyChangedEventArgs _outputsPropertyChangedEventArgs = new PropertyChangedEventArgs("Outputs");

        #endregion Properties

        #endregion Nested Type: PropertyChangedEventArgs

        #region Constructors

        /// <summary>
        /// Forwards with wasTranslated set to false, for entities that are not translations.
        /// </summary>
        public AdminLiveCoverageGroupEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// The base class receives language and modification info. The body then creates a fresh
        /// lock and empty keyword and association collections, so LiveType can iterate Associations
        /// on a newly constructed entity. It also fixes the translation flag, which has no public
        /// setter.
        /// </summary>
        public AdminLiveCoverageGroupEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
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

        private AdminLiveVideo _video;

        [DataMember]
        public AdminLiveVideo Video
        {
            get { return _video; }
            set
            {
                // Reference comparison: assigning another video object with identical content
                // still notifies, while edits inside the current video raise nothing here.
                if (!ReferenceEquals(_video, value))
                {
                    _video = value;
                    this.RaisePropertyChanged(_videoPropertyChangedEventArgs);
                }
            }
        }

        private string _geoBlockingFolder;

        /// <summary>
        /// Get or sets the GeoBlockingFolder Property
        /// </summary>
        [DataMember]
        public string GeoBlockingFolder
        {
            get
            {
                return _geoBlockingFolder;
            }
            set
            {
                // Ordinal value comparison on strings, so reassigning the same folder text raises
                // nothing.
                if (_geoBlockingFolder != value)
                {
                    _geoBlockingFolder = value;
                    RaisePropertyChanged(_geoBlockingFolderPropertyChangedEventArgs);
                }
            }
        }

        private bool _autoStartEnabled;

        /// <summary>
        /// Get or sets the AutoStartEnabled Property
        /// </summary>
        [DataMember]
        public bool AutoStartEnabled
        {
            get
            {
                return _autoStartEnabled;
            }
            set
            {
                if (_autoStartEnabled != value)
                {
                    _autoStartEnabled = value;
                    RaisePropertyChanged(_autoStartEnabledPropertyChangedEventArgs);
                }
            }
        }

        private bool _autoStopEnabled;

        /// <summary>
        /// Get or sets the AutoStopEnabled Property
        /// </summary>
        [DataMember]
        public bool AutoStopEnabled
        {
            get
            {
                return _autoStopEnabled;
            }
            set
            {
                if (_autoStopEnabled != value)
                {
                    _autoStopEnabled = value;
                    RaisePropertyChanged(_autoStopEnabledPropertyChangedEventArgs);
                }
            }
        }

        private bool _isFree;

        /// <summary>
        /// Get or sets the IsFree Property
        /// </summary>
        [DataMember]
        public bool IsFree
        {
            get
            {
                return _isFree;
            }
            set
            {
                if (_isFree != value)
                {
                    _isFree = value;
                    RaisePropertyChanged(_isFreePropertyChangedEventArgs);
                }
            }
        }

        private int _slotID;

        /// <summary>
        /// Get or sets the Slot Property
        /// </summary>
        [DataMember]
        public int SlotID
        {
            get
            {
                return _slotID;
            }
            set
            {
                // Int comparison: setting the current number again, including the default 0,
                // raises nothing.
                if (_slotID != value)
                {
                    _slotID = value;
                    RaisePropertyChanged(_slotPropertyChangedEventArgs);
                }
            }
        }

        private bool _isBroadcasted;

        /// <summary>
        /// Get the status of the coverage
        /// </summary>
        [DataMember]
        public bool IsBroadcasted
        {
            get
            {
                return _isBroadcasted;
            }
            set
            {
                // Announced only when it actually flips between true and false, so repeated writes
                // of the same status stay silent.
                if (_isBroadcasted != value)
                {
                    _isBroadcasted = value;
                    RaisePropertyChanged(_isBroadcastedPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Initialised inline so a constructed entity starts with an empty list. Only replacing the
        /// list notifies; adding or removing partners on it raises nothing.
        /// </summary>
        private List<string> _partners = new List<string>();

        /// <summary>
        /// Get or sets the Partners Property
        /// </summary>
        [DataMember]
        public List<string> Partners
        {
            get
            {
                return _partners;
            }
            set
            {
                if (!ReferenceEquals(_partners, value))
                {
                    _partners = value;
                    RaisePropertyChanged(_partnersPropertyChangedEventArgs);
                }
            }
        }

        private string _productGroupName;

        /// <summary>
        /// Get or sets the ProductGroupName Property
        /// </summary>
        [DataMember]
        public string ProductGroupName
        {
            get
            { return _productGroupName; }
            set
            {
                if (_productGroupName != value)
                {
                    _productGroupName = value;
                    RaisePropertyChanged(_productGroupNamePropertyChangedEventArgs);
                }
            }
        }

        private DateTime _startDate;

        /// <summary>
        /// Get or sets the StartDate Property
        /// </summary>
        [DataMember]
        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                // DateTime != compares ticks only and ignores Kind, so a value that differs from
                // the stored one only in Kind is treated as unchanged and not notified.
                if (_startDate != value)
                {
                    _startDate = value;
                    RaisePropertyChanged(_startDatePropertyChangedEventArgs);
                }
            }
        }

        private DateTime _endDate;

        /// <summary>
        /// Get or sets the EndDate Property
        /// </summary>
        [DataMember]
        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                if (_endDate != value)
                {
                    _endDate = value;
                    RaisePropertyChanged(_endDatePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Auto-property without change notification: bindings are not told when it changes.
        /// </summary>
        [DataMember]
        public int ChannelID { get; set; }

        /// <summary>
        /// Initialised inline to an empty dictionary. As with Partners, only assigning a new
        /// dictionary notifies, while entry changes on the current one do not.
        /// </summary>
        private Dictionary<int, int> _outputs = new Dictionary<int, int>();

        /// <summary>
        /// Get or sets the Outputs Property
        /// </summary>
        [DataMember]
        public Dictionary<int, int> Outputs
        {
            get
            {
                return _outputs;
            }
            set
            {
                if (!ReferenceEquals(_outputs, value))
                {
                    _outputs = value;
                    RaisePropertyChanged(_outputsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public LiveType LiveType
        {
            // Returns LiveVideo as soon as any association's entity is a localized Topic whose
            // NetsportId is 727, and LiveVideoPremium otherwise, including when the list is empty.
            // Every item must be a BaseAdminAssociationInfo, because the as cast is dereferenced
            // without a null check, and Associations must not be null. Example: a Tag association
            // followed by a Topic with id 727 yields LiveVideo on the second iteration; a lone
            // Topic with id 12 yields LiveVideoPremium.
            get
            {
                foreach (var item in Associations)
                {
                    if ((item as BaseAdminAssociationInfo).Entity is AdminEntityLocalized)
                    {
                        AdminEntityLocalized entity = (item as BaseAdminAssociationInfo).Entity as AdminEntityLocalized;
                        // Both conditions are needed: a Topic with another id, or a non-Topic
                        // entity with id 727, does not count.
                        if (entity.DataType == AdminDataType.Topic && entity.NetsportId == 727) // 727 = LiveVideo
                            return LiveType.LiveVideo;
                    }
                }
                return LiveType.LiveVideoPremium;
            }
            // DataContractSerializer needs a setter on property data members. This one discards
            // the incoming value, so after deserialization the type is again derived from
            // Associations rather than taken from the payload.
            private set
            {
            }
        }

        [DataMember]
        public String LiveTypeString
        {
            get
            {
                // Re-evaluates LiveType on each read, so every access rescans the associations;
                // any result other than LiveVideoPremium maps to the plain label.
                if (LiveType == LiveType.LiveVideoPremium)
                    return "Live Video Premium";
                return "Live Video";
            }
            // Empty setter for the serializer, as on LiveType; the serialized label is ignored on
            // read-back.
            private set
            {
            }
        }
        #endregion Properties
        #endregion Properties

        #region AdminEntity

        #region Properties

        #region Properties

        /// <summary>
        /// Args for the shared entity members; each name must equal the property it announces.
        /// </summary>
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
                // Reference comparison unless AdminDataProvider overloads !=; only a different
                // provider notifies.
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
                // Replacing the list notifies listeners of Associations. LiveType and
                // LiveTypeString, which are computed from it, raise no notification of their own,
                // so views showing them must refresh on this change.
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
                // Item changes are reported by the collection's own CollectionChanged event; this
                // setter notifies only when a different collection is assigned.
                if (!ReferenceEquals(_keywords, value))
                {
                    _keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Returns the shared static array itself, not a copy. All instances see the same entries,
        /// so an element changed through one is changed for all.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }

        /// <summary>
        /// DataMember on the private field lets the flag round-trip even though WasTranslated
        /// exposes only a getter.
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
                // Value comparison on strings; null and the empty string count as different.
                if (value != _internalName)
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
        #endregion Properties
        #endregion Properties

        #region Methods

        #region Methods

        /// <summary>
        /// Nineteen entries, one per associable data type, all read through AuthorizedAssociations.
        /// The boolean flags and the optional AssocationModificationMode are interpreted by
        /// AuthorizedAssociation and its users. Adding or removing an entry changes what every
        /// instance reports. Static readonly only fixes the array reference: its slots can still be
        /// overwritten.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new[]	{
        	new AuthorizedAssociation(AdminDataType.LiveCoverageGroup, false, true, false, AssocationModificationMode.CreationOnly), // to itself (for connected)
        	new AuthorizedAssociation(AdminDataType.LiveEvent, false, true, false, AssocationModificationMode.CreationOnly), 		  			 // to live event
        	new AuthorizedAssociation(AdminDataType.Tag, true, true, true), 												     					 // to tag (only new)
        	new AuthorizedAssociation(AdminDataType.Story, true, true, false, AssocationModificationMode.CreationOnly), 	  	     			 // to article (only new)
        	new AuthorizedAssociation(AdminDataType.Results, false, false, false),																 // to results
        	new AuthorizedAssociation(AdminDataType.NewsBrief, false, false, false),														     // to newsbrief
        	new AuthorizedAssociation(AdminDataType.Player, false, true, false),																 // to persons
        	new AuthorizedAssociation(AdminDataType.FilmGallery, false, false, false),															 // to filmGalleries
        	new AuthorizedAssociation(AdminDataType.Fluent, false, false, false), 																 // to fluents
        	new AuthorizedAssociation(AdminDataType.Competition, false, false, false), 											   				 // to competitions
        	new AuthorizedAssociation(AdminDataType.Sport, false, true, false), 					 							 					 // to sports
        	new AuthorizedAssociation(AdminDataType.StandardFolder, true, false, false),									 					 // to standard folder (only new)
        	new AuthorizedAssociation(AdminDataType.PredefinedFolder, true, false, true), 													 	 // to predefined folder
        	new AuthorizedAssociation(AdminDataType.Timestamp, false, false, true),								   						 // to StageStop
        	new AuthorizedAssociation(AdminDataType.Event, false, true, false, AssocationModificationMode.LinkWhenDifferentValue),	   			 // to event
        	new AuthorizedAssociation(AdminDataType.Country, false, true, false),														   		 // to country association
        	new AuthorizedAssociation(AdminDataType.Editorial, false, false, false),														   		 // to editorial
            new AuthorizedAssociation(AdminDataType.Topic, false, true, false),														   		 // to topic
            new AuthorizedAssociation(AdminDataType.Slideshow, false, true, false) // to Gallery
        };

        #endregion Methods

        #endregion Methods

        #endregion AdminEntity
    }
}
