/*
 * Holds the editable data of a player product for the admin layer: its name, language, PrdId,
 * PfmId, TprId and picture id, a vignette URL, external label and TV schedule channel values, and
 * two netsport label texts. It also carries the lock, provider, keyword and association state of
 * an admin entity. Every property with a setter stores a new value only when it differs, then
 * raises a change notification through a cached event-args object carrying that property's name.
 * Constructors chain into one that creates the lock, keyword and association members, and a static
 * table lists User, Ply_Product and Picture as the association types.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace com.dranelio.business.admin
{
	using System.Runtime.Serialization;

    /// <summary>
    /// Members with DataMember are written under their own member names, including the private
    /// _wasTranslated field, while AuthorizedAssociations carries no DataMember and is left out.
    /// </summary>
    [DataContract]
	public class AdminPlayerProductEntity : AdminPlayerProductSearchable, IAdminEntity, IAdminLocalized
	{
		#region attributes
		/// <summary>
		/// Both netsport label texts start as null, while PrdName, PrdVignetteUrl and ExLabelPrdCh
		/// start as empty strings.
		/// </summary>
		private string _translatedNetsportLabel;
		private string _originalNetsportLabel;
		/// <summary>
		/// Has no initializer, so PrdLangage starts at the default value of PlayerLanguages.
		/// </summary>
		private PlayerLanguages _prdLangage;
        private string _prdName = string.Empty;
        /// <summary>
        /// Each of the six integer fields starts at -1 on a constructed entity. A
        /// DataContractSerializer skips field initializers, so members missing from incoming data
        /// come out as 0 or null instead.
        /// </summary>
        private int _prdId = -1;
        /// <summary>
        /// Only an integer link to a family; nothing here checks that it matches a loaded family
        /// entity.
        /// </summary>
        private int _pfmId = -1;
        private int _tprId = -1;
        /// <summary>
        /// PrdPictureId and PrdVignetteUrl are separate values; setting one never updates the
        /// other.
        /// </summary>
        private int _prdPictureId = -1;
        private string _prdVignetteUrl = string.Empty;
        /// <summary>
        /// ExLabelPrdCh and ExLabelPrdId are likewise independent and must be kept consistent by
        /// callers.
        /// </summary>
        private string _exLabelPrdCh = string.Empty;
        private int _exLabelPrdId = -1;
        private int _exTvScheduleChannelId = -1;

		#endregion

        /// <summary>
        /// Shorthand for an entity of the Dranelio provider that was not translated.
        /// </summary>
        public AdminPlayerProductEntity( AdminLanguage language, AdminUserDate modificationInfo ) : this( language, modificationInfo, AdminDataProvider.Dranelio ) {}

        /// <summary>
        /// Uses false for wasTranslated, so WasTranslated reads false afterwards.
        /// </summary>
        public AdminPlayerProductEntity( AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider ) : this( language, modificationInfo, dataProvider, false ) {}
        
        /// <summary>
        /// Every constructor path reaches this one. It hands language and modification info to the
        /// base and gives each entity its own lock, an empty keyword collection and an empty
        /// association list.
        /// </summary>
        public AdminPlayerProductEntity( AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated ) : base( language, modificationInfo)
        {
            _lockInfo     = new AdminLock();
            _dataProvider = dataProvider;
            _keywords     = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
            _wasTranslated= wasTranslated;
        }

		#region properties
		
        /// <summary>
        /// Equal text is not a change: string != compares characters, so repeating a value raises
        /// no notification.
        /// </summary>
        [DataMember]
        public string TranslatedNetsportLabel
        {
            get { return _translatedNetsportLabel; }
            set
            {
                if( _translatedNetsportLabel != value )
                {
                    _translatedNetsportLabel = value;
                    // The field is written before RaisePropertyChanged is called, so code reached
                    // from that call reads the new value.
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
                if( _originalNetsportLabel != value )
                {
                    _originalNetsportLabel = value;
                    RaisePropertyChanged(_originalLabelPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Starts empty, so reading it yields null only after null is assigned or after
        /// deserialization without the member.
        /// </summary>
        [DataMember]
        public string PrdName
		{
            get { return _prdName; }
			set
			{
                if (_prdName != value)
				{
                    _prdName = value;
                    RaisePropertyChanged(_prdNamePropertyChangedEventArgs);
				}
			}
		}

        /// <summary>
        /// Stored as a plain integer; nothing here checks it against a family entity or its PfmId.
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
        public int PrdId
        {
            get { return _prdId; }
            set
            {
                if (_prdId != value)
                {
                    _prdId = value;
                    RaisePropertyChanged(_prdIdPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int TprId
        {
            get { return _tprId; }
            set
            {
                if (_tprId != value)
                {
                    _tprId = value;
                    RaisePropertyChanged(_tprIdPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int PrdPictureId
        {
            get { return _prdPictureId; }
            set
            {
                if (_prdPictureId != value)
                {
                    _prdPictureId = value;
                    RaisePropertyChanged(_prdPictureIdPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Stored as given, with no format check on the URL.
        /// </summary>
        [DataMember]
        public string PrdVignetteUrl
        {
            get { return _prdVignetteUrl; }
            set
            {
                if (_prdVignetteUrl != value)
                {
                    _prdVignetteUrl = value;
                    RaisePropertyChanged(_prdVignetteUrlPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string ExLabelPrdCh
        {
            get { return _exLabelPrdCh; }
            set
            {
                if (_exLabelPrdCh != value)
                {
                    _exLabelPrdCh = value;
                    RaisePropertyChanged(_exLabelPrdChPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int ExLabelPrdId
        {
            get { return _exLabelPrdId; }
            set
            {
                if (_exLabelPrdId != value)
                {
                    _exLabelPrdId = value;
                    RaisePropertyChanged(_exLabelPrdIdPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int ExTvScheduleChannelId
        {
            get { return _exTvScheduleChannelId; }
            set
            {
                if (_exTvScheduleChannelId != value)
                {
                    _exTvScheduleChannelId = value;
                    RaisePropertyChanged(_exTvScheduleChannelIdPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Whether a value counts as changed follows the != operator of PlayerLanguages; for an
        /// enum that is a plain value comparison.
        /// </summary>
        [DataMember]
        public PlayerLanguages PrdLangage
        {
            get { return _prdLangage; }
            set
            {
                if( _prdLangage != value )
                {
                    _prdLangage = value;
                    RaisePropertyChanged(_prdLangagePropertyChangedEventArgs);
                }
            }
        }
		#endregion

        #region properties PropertyChangedEventArgs
        /// <summary>
        /// Each args object is created once per type and reused for every change. Its string must
        /// equal the property name, for example the exact spelling PrdLangage, or listeners bound
        /// to that property will not refresh.
        /// </summary>
        private static readonly PropertyChangedEventArgs _netsportLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportLabel");
        private static readonly PropertyChangedEventArgs _originalLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportLabel");
        private static readonly PropertyChangedEventArgs _prdNamePropertyChangedEventArgs = new PropertyChangedEventArgs("PrdName");
        private static readonly PropertyChangedEventArgs _prdIdPropertyChangedEventArgs = new PropertyChangedEventArgs("PrdId");
        private static readonly PropertyChangedEventArgs _pfmIdPropertyChangedEventArgs = new PropertyChangedEventArgs("PfmId");
        private static readonly PropertyChangedEventArgs _tprIdPropertyChangedEventArgs = new PropertyChangedEventArgs("TprId");
        private static readonly PropertyChangedEventArgs _prdPictureIdPropertyChangedEventArgs = new PropertyChangedEventArgs("PrdPictureId");
        private static readonly PropertyChangedEventArgs _prdVignetteUrlPropertyChangedEventArgs = new PropertyChangedEventArgs("PrdVignetteUrl");
        private static readonly PropertyChangedEventArgs _exLabelPrdChPropertyChangedEventArgs = new PropertyChangedEventArgs("ExLabelPrdCh");
        private static readonly PropertyChangedEventArgs _exLabelPrdIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ExLabelPrdId");
        private static readonly PropertyChangedEventArgs _exTvScheduleChannelIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ExTvScheduleChannelId");
        private static readonly PropertyChangedEventArgs _prdLangagePropertyChangedEventArgs = new PropertyChangedEventArgs("PrdLangage");
        #endregion

        #region Association

        /// <summary>
        /// This one static array is shared by all product entities and returned as is by
        /// AuthorizedAssociations, so changing an element affects every instance. User,
        /// Ply_Product and Picture are allowed, and only the Ply_Product entry passes a third
        /// argument.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new[] {         
                                                                                        new AuthorizedAssociation( AdminDataType.User, false ),
																						new AuthorizedAssociation( AdminDataType.Ply_Product,          true,true ),
																						new AuthorizedAssociation( AdminDataType.Picture, false )
                                                                                    };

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
        /// Holds the provider given at construction, which is Dranelio when the two-argument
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
        /// Notifies only when a different AdminLock is assigned, unless AdminLock defines its own
        /// equality operator. Edits inside the current lock raise nothing from this entity.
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
        /// Add or Remove on the list raises no notification, since List&lt;T&gt; has no events;
        /// only swapping in another list does.
        /// </summary>
        [DataMember]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get { return _associations;}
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
        /// Item changes surface through the collection's own events; this property notifies only
        /// when a different collection instance is assigned.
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
        /// Has no setter and no DataMember, so the value is never serialized and always comes from
        /// the static table.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }
        #endregion

        #region IAdminLocalized Members

        /// <summary>
        /// Fixed at construction or restored from the private field below, with no setter and no
        /// change notification.
        /// </summary>
        public bool WasTranslated
        {
            get { return _wasTranslated; }
        }

        /// <summary>
        /// Being private does not stop serialization here: DataMember makes the serializer write
        /// and restore the field under the name _wasTranslated.
        /// </summary>
        [DataMember]
        private bool _wasTranslated;

        #endregion

        #region Aliases

        /// <summary>
        /// Starts as null, unlike PrdName, which starts empty.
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
