/*
 * Holds the editable, serializable state of one video in the admin layer. That state covers its
 * type and languages, storage window, file names, encoding settings, formats, stories, media-info
 * tracks, geo-blocking, packshots, logo, lock, keywords and associations. Each setter compares the
 * new value with the stored one, stores it, then raises PropertyChanged with a static cached
 * PropertyChangedEventArgs, so assigning an equal value stays silent. The constructor seeds the
 * collections, lock, playlist and provider. [DataMember] marks what the data contract carries, and
 * CurrentFtpState is left out of it. AuthorizedAssociations hands every instance the same static
 * rule table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using com.dranelio.toolkit;

namespace com.dranelio.business.admin
{
    [DataContract()]
    public class AdminVideoEntity : AdminVideoSearchable, IAdminEntity
    {
        public const string MP4DOMAIN = "https://vod-media.example";
        /// <summary>
        /// Overload for entities with no local translation: it passes false, so WasTranslated reads
        /// false.
        /// </summary>
        public AdminVideoEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        {
        }

        /// <summary>
        /// Gives every collection an empty instance so callers can add items without null checks,
        /// and stores the provider and translation flag. These defaults and the field initializers
        /// below apply only to objects built in code. DataContractSerializer creates instances
        /// without running constructors or initializers, so deserialized objects get only what the
        /// data carries.
        /// </summary>
        public AdminVideoEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;
            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new System.Collections.Generic.List<IBaseAdminAssociationInfo>();
            _wasTranslated = wasTranslated;
            _formats = new ObservableCollection<AdminVideoFormat>();
            _stories = new ObservableCollection<AdminStoryElement>();
            // Duration starts as NaN rather than 0, so readers can tell an unset duration from a
            // zero length with Double.IsNaN.
            _duration = Double.NaN;
            _playlist = new AdminVideoPlaylist();
            _mediaInfoVideos = new List<AdminMediaInfoVideo>();
            _mediaInfoAudios = new List<AdminMediaInfoAudio>();
        }

        /// <summary>
        /// Each property has one static PropertyChangedEventArgs shared by all instances, so
        /// raising the event allocates nothing. Its name string must match the property name
        /// exactly, or bindings keyed on the property miss the notification.
        /// </summary>
        private static PropertyChangedEventArgs _typePropertyChangedEventArgs = new PropertyChangedEventArgs("Type");
        private VideoType _type;
        [DataMember()]
        public VideoType Type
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

        private static PropertyChangedEventArgs _sourceLanguagePropertyChangedEventArgs = new PropertyChangedEventArgs("SourceLanguage");
        private AdminLanguage _sourceLanguage;
        [DataMember()]
        public AdminLanguage SourceLanguage
        {
            get { return _sourceLanguage; }
            set
            {
                if (_sourceLanguage != value)
                {
                    _sourceLanguage = value;
                    RaisePropertyChanged(_sourceLanguagePropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _storageBeginDatePropertyChangedEventArgs = new PropertyChangedEventArgs("StorageBeginDate");
        private DateTime _storageBeginDate;
        [DataMember()]
        public DateTime StorageBeginDate
        {
            get { return _storageBeginDate; }
            set
            {
                // DateTime equality compares ticks only, so assigning the same instant with a
                // different Kind counts as no change and raises nothing.
                if (_storageBeginDate != value)
                {
                    _storageBeginDate = value;
                    RaisePropertyChanged(_storageBeginDatePropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _storageEndDatePropertyChangedEventArgs = new PropertyChangedEventArgs("StorageEndDate");
        private DateTime _storageEndDate;
        [DataMember()]
        public DateTime StorageEndDate
        {
            get { return _storageEndDate; }
            set
            {
                // No rule here ties StorageEndDate to StorageBeginDate; each date is stored on its
                // own, in any order.
                if (_storageEndDate != value)
                {
                    _storageEndDate = value;
                    RaisePropertyChanged(_storageEndDatePropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _geoBlockingFolderPropertyChangedEventArgs = new PropertyChangedEventArgs("GeoBlockingFolder");
        private String _geoBlockingFolder;
        [DataMember()]
        public String GeoBlockingFolder
        {
            get { return _geoBlockingFolder; }
            set
            {
                if (_geoBlockingFolder != value)
                {
                    _geoBlockingFolder = value;
                    RaisePropertyChanged(_geoBlockingFolderPropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _originalSourceFilePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalSourceFile");
        private String _originalSourceFile;
        [DataMember()]
        public String OriginalSourceFile
        {
            get { return _originalSourceFile; }
            set
            {
                if (_originalSourceFile != value)
                {
                    _originalSourceFile = value;
                    RaisePropertyChanged(_originalSourceFilePropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _fileNamePropertyChangedEventArgs = new PropertyChangedEventArgs("FileName");
        private String _fileName;
        [DataMember()]
        public String FileName
        {
            get { return _fileName; }
            set
            {
                // Non-empty names pass through StringUtil.Urlize before the comparison, so both
                // the stored value and the change check use the converted form. Null and empty
                // strings are stored unchanged.
                if (!String.IsNullOrEmpty(value))
                    value = StringUtil.Urlize(value);

                if (_fileName != value)
                {
                    _fileName = value;
                    RaisePropertyChanged(_fileNamePropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _formatsPropertyChangedEventArgs = new PropertyChangedEventArgs("Formats");
        /// <summary>
        /// Collection properties compare references. Replacing the collection raises Formats, while
        /// adding or removing items only raises the collection's own CollectionChanged.
        /// </summary>
        ObservableCollection<AdminVideoFormat> _formats;
        [DataMember()]
        public ObservableCollection<AdminVideoFormat> Formats
        {
            get { return _formats; }
            set
            {
                if (_formats != value)
                {
                    _formats = value;
                    RaisePropertyChanged(_formatsPropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _storiesPropertyChangedEventArgs = new PropertyChangedEventArgs("Stories");
        ObservableCollection<AdminStoryElement> _stories;
        [DataMember()]
        public ObservableCollection<AdminStoryElement> Stories
        {
            get { return _stories; }
            set
            {
                if (_stories != value)
                {
                    _stories = value;
                    RaisePropertyChanged(_storiesPropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _originalStatusPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalStatus");
        Nullable<VideoStatus> _originalStatus;
        [DataMember()]
        public Nullable<VideoStatus> OriginalStatus
        {
            get { return _originalStatus; }
            set
            {
                // Nullable comparison is lifted: null against null is equal and raises nothing,
                // while null to any status, or back, counts as a change.
                if (_originalStatus != value)
                {
                    _originalStatus = value;
                    RaisePropertyChanged(_originalStatusPropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _newStatusPropertyChangedEventArgs = new PropertyChangedEventArgs("NewStatus");
        private Nullable<VideoStatus> _newStatus;
        [DataMember()]
        public Nullable<VideoStatus> NewStatus
        {
            get { return _newStatus; }
            set
            {
                if (_newStatus != value)
                {
                    _newStatus = value;
                    RaisePropertyChanged(_newStatusPropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _aspectRatioPropertyChangedEventArgs = new PropertyChangedEventArgs("AspectRatio");
        private String _aspectRatio;
        [DataMember()]
        public String AspectRatio
        {
            get { return _aspectRatio; }
            set
            {
                if (_aspectRatio != value)
                {
                    _aspectRatio = value;
                    RaisePropertyChanged(_aspectRatioPropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _audioTypePropertyChangedEventArgs = new PropertyChangedEventArgs("AudioType");
        private String _audioType;
        [DataMember()]
        public String AudioType
        {
            get { return _audioType; }
            set
            {
                if (_audioType != value)
                {
                    _audioType = value;
                    RaisePropertyChanged(_audioTypePropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _durationPropertyChangedEventArgs = new PropertyChangedEventArgs("Duration");
        private Double _duration;
        [DataMember()]
        public Double Duration
        {
            get { return _duration; }
            set
            {
                // Because NaN != NaN is true, assigning NaN while Duration already holds NaN still
                // passes this check and raises PropertyChanged each time.
                if (_duration != value)
                {
                    _duration = value;
                    RaisePropertyChanged(_durationPropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _playlistPropertyChangedEventArgs = new PropertyChangedEventArgs("Playlist");
        AdminVideoPlaylist _playlist;
        [DataMember()]
        public AdminVideoPlaylist Playlist
        {
            get { return _playlist; }
            set
            {
                // Unlike CurrentFtpState, this setter accepts null, so Playlist can become null
                // after assignment even though the constructor starts it with an instance.
                if (_playlist != value)
                {
                    _playlist = value;

                    RaisePropertyChanged(_playlistPropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _encodingTypePropertyChangedEventArgs = new PropertyChangedEventArgs("EncodingType");
        VideoEncodingType _encodingType;
        [DataMember()]
        public VideoEncodingType EncodingType
        {
            get
            {
                return _encodingType;
            }
            set
            {
                if (_encodingType != value)
                {
                    _encodingType = value;
                    RaisePropertyChanged(_encodingTypePropertyChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _geoBlockingCountryListChangedEventArgs = new PropertyChangedEventArgs("GeoBlockingCountryList");
        /// <summary>
        /// Kept as one string exactly as given. Nothing here parses or validates it, or links it to
        /// GeoBlockingCountryAuthorized.
        /// </summary>
        string _geoBlockingCountryList;
        [DataMember()]
        public string GeoBlockingCountryList
        {
            get { return _geoBlockingCountryList; }
            set
            {
                if (this._geoBlockingCountryList != value)
                {
                    this._geoBlockingCountryList = value;
                    RaisePropertyChanged(_geoBlockingCountryListChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _geoBlockingCountryAuthorizedChangedEventArgs = new PropertyChangedEventArgs("GeoBlockingCountryAuthorized");
        Boolean _geoBlockingCountryAuthorized;
        [DataMember()]
        public Boolean GeoBlockingCountryAuthorized
        {
            get { return _geoBlockingCountryAuthorized; }
            set
            {
                if (this._geoBlockingCountryAuthorized != value)
                {
                    this._geoBlockingCountryAuthorized = value;
                    RaisePropertyChanged(_geoBlockingCountryAuthorizedChangedEventArgs);
                }
            }
        }

        private static PropertyChangedEventArgs _isShareableChangedEventArgs = new PropertyChangedEventArgs("IsShareable");
        Boolean _isShareable;
        [DataMember()]
        public Boolean IsShareable
        {
            get { return _isShareable; }
            set
            {
                if (this._isShareable != value)
                {
                    this._isShareable = value;
                    RaisePropertyChanged(_isShareableChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _encodingRequestPropertyChangedEventArgs = new PropertyChangedEventArgs("EncodingRequest");
        VideoEncodingRequest _encodingRequest;
        [DataMember()]
        public VideoEncodingRequest EncodingRequest
        {
            get
            {
                return _encodingRequest;
            }
            set
            {
                if (_encodingRequest != value)
                {
                    _encodingRequest = value;
                    RaisePropertyChanged(_encodingRequestPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _mediaInfoVideosPropertyChangedEventArgs = new PropertyChangedEventArgs("MediaInfoVideos");
        /// <summary>
        /// List raises no change events, so listeners hear about the media-info tracks only when a
        /// whole new list is assigned. Adding to the existing list stays silent.
        /// </summary>
        List<AdminMediaInfoVideo> _mediaInfoVideos;
        [DataMember()]
        public List<AdminMediaInfoVideo> MediaInfoVideos
        {
            get
            {
                return _mediaInfoVideos;
            }
            set
            {
                if (_mediaInfoVideos != value)
                {
                    _mediaInfoVideos = value;
                    RaisePropertyChanged(_mediaInfoVideosPropertyChangedEventArgs);
                }
            }
        }
        private static readonly PropertyChangedEventArgs _mediaInfoAudiosPropertyChangedEventArgs = new PropertyChangedEventArgs("MediaInfoAudios");
        /// <summary>
        /// The same as MediaInfoVideos: in-place edits of this list raise nothing, and the
        /// constructor starts it empty.
        /// </summary>
        List<AdminMediaInfoAudio> _mediaInfoAudios;
        [DataMember()]
        public List<AdminMediaInfoAudio> MediaInfoAudios
        {
            get
            {
                return _mediaInfoAudios;
            }
            set
            {
                if (_mediaInfoAudios != value)
                {
                    _mediaInfoAudios = value;
                    RaisePropertyChanged(_mediaInfoAudiosPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _packshotStartPropertyChangedEventArgs = new PropertyChangedEventArgs("PackshotStart");
        /// <summary>
        /// Both packshot fields start as the literal "none" instead of null for objects built in
        /// code.
        /// </summary>
        private string _packshotStart = "none";
        [DataMember()]
        public string PackshotStart
        {
            get { return _packshotStart; }
            set
            {
                if (this._packshotStart != value)
                {
                    this._packshotStart = value;
                    RaisePropertyChanged(_packshotStartPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _packshotEndPropertyChangedEventArgs = new PropertyChangedEventArgs("PackshotEnd");
        private string _packshotEnd = "none";
        [DataMember()]
        public string PackshotEnd
        {
            get { return _packshotEnd; }
            set
            {
                if (this._packshotEnd != value)
                {
                    this._packshotEnd = value;
                    RaisePropertyChanged(_packshotEndPropertyChangedEventArgs);
                }
            }
        }

        private LogoOverlay _logo;
        private static readonly PropertyChangedEventArgs _logoPropertyChangedEventArgs = new PropertyChangedEventArgs("Logo");
        [DataMember]
        public LogoOverlay Logo
        {
            get { return _logo; }
            set
            {
                if (_logo != value)
                {
                    _logo = value;
                    RaisePropertyChanged(_logoPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Starts as true only for objects built in code. If incoming data lacks this member,
        /// deserialization leaves the field at the bool default, false.
        /// </summary>
        private bool _notifyJournalistsOnEncodingEnded = true;
        private static readonly PropertyChangedEventArgs _notifyJournalistsOnEncodingEndedPropertyChangedEventArgs = new PropertyChangedEventArgs("NotifyJournalistsOnEncodingEnded");
        [DataMember]
        public bool NotifyJournalistsOnEncodingEnded
        {
            get { return _notifyJournalistsOnEncodingEnded; }
            set
            {
                if (_notifyJournalistsOnEncodingEnded != value)
                {
                    _notifyJournalistsOnEncodingEnded = value;
                    RaisePropertyChanged(_notifyJournalistsOnEncodingEndedPropertyChangedEventArgs);
                }
            }
        }

        private string _description;
        private static readonly PropertyChangedEventArgs _descriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("Description");
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    RaisePropertyChanged(_descriptionPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Three states. A change from null to false, or from false to null, counts as a change and
        /// raises the event.
        /// </summary>
        private Nullable<Boolean> _createInternationalAvidVideo;
        private static readonly PropertyChangedEventArgs _createInternationalAvidVideoPropertyChangedEventArgs = new PropertyChangedEventArgs("CreateInternationalAvidVideo");
        [DataMember]
        public Nullable<Boolean> CreateInternationalAvidVideo
        {
            get { return _createInternationalAvidVideo; }
            set
            {
                if (_createInternationalAvidVideo != value)
                {
                    _createInternationalAvidVideo = value;
                    RaisePropertyChanged(_createInternationalAvidVideoPropertyChangedEventArgs);
                }
            }
        }

        static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        /// <summary>
        /// Set from the constructor argument without a null check. The setter also accepts null.
        /// </summary>
        private AdminDataProvider _dataProvider;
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

        static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        /// <summary>
        /// Starts as a new AdminLock from the constructor, so LockInfo is non-null until someone
        /// assigns null.
        /// </summary>
        private AdminLock _lockInfo;
        [DataMember()]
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

        #region Implementing IAdminAssociable
        static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private List<IBaseAdminAssociationInfo> _associations;
        [DataMember()]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get
            {
                return _associations;
            }
            set
            {
                // Reference comparison, as for the other collections. Items added to the current
                // list raise nothing.
                if (_associations != value)
                {
                    _associations = value;
                    RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }
        #endregion

        #region Implementing IAdminSearchable
        /// <summary>
        /// One array shared by every video entity and handed out as is by AuthorizedAssociations.
        /// Readonly fixes only the reference, so writing into an element changes the rules for all
        /// instances. Embedded and Tag name an AssocationModificationMode explicitly; the
        /// others use the four-argument constructor.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[]
        {
            new AuthorizedAssociation(AdminDataType.Picture, true, true, true),
            new AuthorizedAssociation(AdminDataType.Embedded, true, true, false, AssocationModificationMode.Append),
            new AuthorizedAssociation(AdminDataType.Competition, false, true, false),
            new AuthorizedAssociation(AdminDataType.Event, false, false, false),
            new AuthorizedAssociation(AdminDataType.Team, false, false, false),
            new AuthorizedAssociation(AdminDataType.Player, false, false, false),
            new AuthorizedAssociation(AdminDataType.Sport, false, false, false),
            new AuthorizedAssociation(AdminDataType.Discipline, false, false, false),
            new AuthorizedAssociation(AdminDataType.Dossier, false, true, false),
            new AuthorizedAssociation(AdminDataType.Scene, true, false, false),
            new AuthorizedAssociation(AdminDataType.Region, false, true, true),
            new AuthorizedAssociation(AdminDataType.Country, false, true, true),
            new AuthorizedAssociation(AdminDataType.City, true, false, true),
            new AuthorizedAssociation(AdminDataType.Tag, false, true, false, AssocationModificationMode.Replace),
            new AuthorizedAssociation(AdminDataType.Story, false, true, false),
            new AuthorizedAssociation(AdminDataType.InformationScene, false, true, false)
        };
        static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        /// <summary>
        /// Created empty in the constructor. Replacing the collection raises Keywords, and item
        /// changes raise only CollectionChanged on the collection itself.
        /// </summary>
        private ObservableCollection<AdminKeyword> _keywords;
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
        /// Gets an array containing the list of authorized associations for this type of entity.
        /// Each element of that array describes a specific association behaviour that is 
        /// applying (or not) for this entity.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return (EntityAuthorizedAssociations); }
        }
        /// <summary>
        /// Gets a boolean value indicating whether the current entity has been translated on this 
        /// machine (true) or has no translation made or planned on this machine (false).
        /// </summary>
        public bool WasTranslated
        {
            get { return (_wasTranslated); }
        }
        #endregion
        /// <summary>
        /// Private, yet marked [DataMember], so the flag is carried by the data contract even
        /// though WasTranslated has no setter. Apart from deserialization, only the constructor
        /// assigns it.
        /// </summary>
        [DataMember()]
        private bool _wasTranslated;

        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
        private String _internalName;
        [DataMember()]
        public String InternalName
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

        public override bool Equals(object obj)
        {
            // Equality is whatever the base type defines. This override only forwards to it.
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            // Mixes only DataType and ModificationInfo, with weights 13 and 7. For example, hashes
            // 2 and 5 give 26 + 35 = 61. In the default unchecked context a large product wraps
            // around instead of throwing.
            int hash = 13 * DataType.GetHashCode() + 7 * ModificationInfo.GetHashCode();
            return (hash);
        }

        private static readonly PropertyChangedEventArgs _currentPercentagePropertyChangedEventArgs = new PropertyChangedEventArgs("CurrentFtpState");
        /// <summary>
        /// Not a [DataMember], so FTP progress belongs to the running object and is not carried by
        /// the data contract. Objects built in code start with a fresh FtpState.
        /// </summary>
        private FtpState _currentFtpState = new FtpState();

        public FtpState CurrentFtpState
        {
            get { return _currentFtpState; }
            set
            {
                // Null assignments are ignored, so the last state is kept. Identity uses
                // ReferenceEquals: a different object with equal contents still replaces the old
                // one and raises the event, while reassigning the same instance raises nothing,
                // even if it was changed in place.
                if (!ReferenceEquals(_currentFtpState, value) && value != null)
                {
                    _currentFtpState = value;
                    RaisePropertyChanged(_currentPercentagePropertyChangedEventArgs);
                }
            }
        }
    }

}
