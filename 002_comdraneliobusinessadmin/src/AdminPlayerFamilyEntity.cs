/*
 * Holds the editable data of a player family for the admin layer: its name and id, two netsport
 * label texts, three external label entities with separate ids, and an array of changed product
 * defaults. It also carries the lock, provider, keyword and association state of an admin entity.
 * Each property with a setter stores a new value only when it differs from the current one, then
 * raises a change notification through a cached event-args object named after that property. The
 * constructors chain into one that creates the lock, keyword and association members, and a static
 * table lists Ply_Family as the only association type.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Serialization is opt-in: only members marked DataMember are written, and with no Name given
    /// each is written under its own member name, so renaming a property changes the serialized
    /// form.
    /// </summary>
    [DataContract]
    public class AdminPlayerFamilyEntity : AdminPlayerFamilySearchable, IAdminEntity, IAdminLocalized
    {
        #region attributes
        /// <summary>
        /// Both label texts have no initializer and start as null, unlike PfmName, which starts
        /// empty, so readers must expect null until a setter or deserialization fills them.
        /// </summary>
        private string _translatedNetsportLabel;
        private string _originalNetsportLabel;
        /// <summary>
        /// Backs ChangedPrdDefaults and starts as null, not as an empty array, so callers must
        /// null-check before iterating.
        /// </summary>
        private pfmCnt[] _addedPrdDefaults;
        /// <summary>
        /// A constructed entity starts with PfmName empty and PfmId at -1. A DataContractSerializer
        /// runs neither constructors nor field initializers, so a deserialized entity whose data
        /// lacks these members holds null and 0 instead.
        /// </summary>
        private string _pfmName = string.Empty;
        private int _pfmId = -1;
        /// <summary>
        /// The three label entities and the three ids below live in separate fields, and nothing
        /// here updates an id when its entity is set, or the reverse, so callers must keep each
        /// pair consistent.
        /// </summary>
        private AdminLabelEntity _exLblChoice;
        private AdminLabelEntity _exLblTeaser;
        private AdminLabelEntity _exLblTitle;
        private int _exLblChoiceId = -1;
        private int _exLblTeaserId = -1;
        private int _exLblTitleId = -1;

        /// <summary>
        /// One product-default row of a family, made of three plain integers with no validation
        /// that default to 0. It carries no DataContract attribute of its own.
        /// </summary>
        public class pfmCnt
        {
            public int CntId { get; set; }
            public int PrdId { get; set; }
            public int Ordre { get; set; }
        }

        #endregion
        /// <summary>
        /// Shorthand for an entity of the Dranelio provider that was not translated.
        /// </summary>
        public AdminPlayerFamilyEntity( AdminLanguage language, AdminUserDate modificationInfo ) : this( language, modificationInfo, AdminDataProvider.Dranelio ) {}

        /// <summary>
        /// Passes false for wasTranslated, so an entity built through this constructor reports
        /// WasTranslated as false.
        /// </summary>
        public AdminPlayerFamilyEntity( AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider ) : this( language, modificationInfo, dataProvider, false ) {}
        
        /// <summary>
        /// Every constructor ends here. The base receives language and modification info, then a
        /// new lock, an empty keyword collection and an empty association list are created, so
        /// those getters return objects rather than null until a caller assigns null.
        /// </summary>
        public AdminPlayerFamilyEntity( AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated ) : base( language, modificationInfo)
        {
            _lockInfo    = new AdminLock();
            _dataProvider = dataProvider;
            _keywords     = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated= wasTranslated;
        }

        #region properties

        /// <summary>
        /// String != compares characters, so assigning the same text again is a no-op and raises no
        /// notification.
        /// </summary>
        [DataMember]
        public string TranslatedNetsportLabel
        {
            get { return _translatedNetsportLabel; }
            set
            {
                if (_translatedNetsportLabel != value)
                {
                    _translatedNetsportLabel = value;
                    // The cached args must carry the exact property name; with a different name,
                    // listeners bound to this property would not refresh.
                    RaisePropertyChanged(_netsportLabelPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string OriginalNetsportLabel
        {
            get { return _originalNetsportLabel; }
            set
            {
                if (_originalNetsportLabel != value)
                {
                    _originalNetsportLabel = value;
                    RaisePropertyChanged(_originalLabelPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// The array is compared by reference. Assigning a new array with identical rows still
        /// notifies, while writing into an element of the current array changes the data with no
        /// notification at all.
        /// </summary>
        [DataMember]
        public pfmCnt[] ChangedPrdDefaults
        {
            get { return _addedPrdDefaults; }
            set
            {
                if (_addedPrdDefaults != value)
                {
                    _addedPrdDefaults = value;
                    RaisePropertyChanged(_addedPrdDefaultsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Setting the value it already holds, such as -1 on a fresh entity, raises nothing.
        /// </summary>
        [DataMember]
        public int PfmId
        {
            get { return _pfmId; }
            set
            {
                if (_pfmId != value)
                {
                    _pfmId = value;
                    RaisePropertyChanged(_pfmIdPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string PfmName
        {
            get { return _pfmName; }
            set
            {
                if (_pfmName != value)
                {
                    _pfmName = value;
                    RaisePropertyChanged(_pfmNamePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Whether two label entities count as equal here depends on any != operator
        /// AdminLabelEntity defines; without one, only a different reference triggers the
        /// notification.
        /// </summary>
        [DataMember]
        public AdminLabelEntity ExLblChoice
        {
            get { return _exLblChoice; }
            set
            {
                if (_exLblChoice != value)
                {
                    _exLblChoice = value;
                    RaisePropertyChanged(_exLblChoicePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminLabelEntity ExLblTeaser
        {
            get { return _exLblTeaser; }
            set
            {
                if (_exLblTeaser != value)
                {
                    _exLblTeaser = value;
                    RaisePropertyChanged(_exLblTeaserPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminLabelEntity ExLblTitle
        {
            get { return _exLblTitle; }
            set
            {
                if (_exLblTitle != value)
                {
                    _exLblTitle = value;
                    RaisePropertyChanged(_exLblTitlePropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Independent of ExLblChoice. Changing the id leaves the entity reference as it is and
        /// raises only the ExLblChoiceID notification; the same holds for the teaser and title
        /// pairs.
        /// </summary>
        [DataMember]
        public int ExLblChoiceID
        {
            get { return _exLblChoiceId; }
            set
            {
                if (_exLblChoiceId != value)
                {
                    _exLblChoiceId = value;
                    RaisePropertyChanged(_exLblChoiceIdPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int ExLblTeaserID
        {
            get { return _exLblTeaserId; }
            set
            {
                if (_exLblTeaserId != value)
                {
                    _exLblTeaserId = value;
                    RaisePropertyChanged(_exLblTeaserIdPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int ExLblTitleID
        {
            get { return _exLblTitleId; }
            set
            {
                if (_exLblTitleId != value)
                {
                    _exLblTitleId = value;
                    RaisePropertyChanged(_exLblTitleIdPropertyChangedEventArgs);
                }
            }
        }
     #endregion

        #region properties PropertyChangedEventArgs
        /// <summary>
        /// One static args object per property is shared by all instances, so no allocation happens
        /// per change. Each string must equal its property's public name; for example, the args for
        /// the field named for added defaults carry ChangedPrdDefaults.
        /// </summary>
        private static readonly PropertyChangedEventArgs _netsportLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportLabel");
        private static readonly PropertyChangedEventArgs _originalLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportLabel");
        private static readonly PropertyChangedEventArgs _pfmNamePropertyChangedEventArgs = new PropertyChangedEventArgs("PfmName");
        private static readonly PropertyChangedEventArgs _pfmIdPropertyChangedEventArgs = new PropertyChangedEventArgs("PfmId");
        private static readonly PropertyChangedEventArgs _addedPrdDefaultsPropertyChangedEventArgs = new PropertyChangedEventArgs("ChangedPrdDefaults");
        private static readonly PropertyChangedEventArgs _exLblChoicePropertyChangedEventArgs = new PropertyChangedEventArgs("ExLblChoice");
        private static readonly PropertyChangedEventArgs _exLblTeaserPropertyChangedEventArgs = new PropertyChangedEventArgs("ExLblTeaser");
        private static readonly PropertyChangedEventArgs _exLblTitlePropertyChangedEventArgs = new PropertyChangedEventArgs("ExLblTitle");
        private static readonly PropertyChangedEventArgs _exLblChoiceIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ExLblChoiceID");
        private static readonly PropertyChangedEventArgs _exLblTeaserIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ExLblTeaserID");
        private static readonly PropertyChangedEventArgs _exLblTitleIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ExLblTitleID");

        #endregion

        #region Association

        /// <summary>
        /// Every instance shares this array, and AuthorizedAssociations returns the same instance.
        /// Writing into it changes the rule for all family entities. Ply_Family is the only type
        /// listed.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new[] { new AuthorizedAssociation( AdminDataType.Ply_Family, false ) };

        #endregion

        #region IAdminEntity Members
        private AdminDataProvider _dataProvider;
        private AdminLock _lockInfo;
        private List<IBaseAdminAssociationInfo> _associations;
        private ObservableCollection<AdminKeyword> _keywords;

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
        
        /// <summary>
        /// Holds the provider passed to the constructor, which is Dranelio when the two-argument
        /// constructor is used.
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
        /// Only replacing the lock object notifies; changes made inside the current AdminLock raise
        /// nothing from this entity.
        /// </summary>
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
        /// List&lt;T&gt; raises no events, so Add or Remove on this list goes unseen by listeners
        /// of this entity; only assigning a different list instance notifies.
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
        /// The ObservableCollection raises its own collection events for adds and removes; the
        /// Keywords notification here fires only when the whole collection is replaced.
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

        /// <summary>
        /// Has no setter and no DataMember attribute, so it is neither serialized nor changeable
        /// per instance through this property.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }
        #endregion

        #region IAdminLocalized Members

        /// <summary>
        /// Read-only. The value comes either from the constructor argument or from deserialization
        /// of the private field below, and no notification is ever raised for it.
        /// </summary>
        public bool WasTranslated
        {
            get { return _wasTranslated; }
        }

        /// <summary>
        /// A DataMember on a private field lets the serializer write and restore it directly, which
        /// is how WasTranslated survives a round trip without a public setter.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;

        
        
        #endregion
#region Aliases

        /// <summary>
        /// Starts as null, with no empty-string default unlike PfmName.
        /// </summary>
        private string _internalName;

        [DataMember]
        public string InternalName
        {
            get { return _internalName; }
            set
            {
                if( _internalName != value )
                {
                    _internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

        #endregion
    }
}
