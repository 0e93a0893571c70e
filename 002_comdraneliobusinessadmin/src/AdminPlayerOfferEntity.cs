/*
 * Holds one editable offer record: a translated and an original label, an id, a name, a
 * description and a service, plus the provider, lock, associations, keywords and internal name
 * shared with the other entities. Each setter writes through and raises a change notification only
 * when the new value differs, using one cached event-args object per property. Unlike channels and
 * countries, offers declare two authorized association types. The members marked [DataMember] are
 * what a data contract serializer round-trips.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;





namespace com.dranelio.business.admin
{
	#region Offer

	/// <summary>
	/// Classe Offer Entity
	/// </summary>
	[DataContract]
    public class AdminPlayerOfferEntity : AdminPlayerOfferSearchable, IAdminEntity
    {
		/// <summary>
		/// One cached instance per property, shared by all offers. Each string has to match the
		/// property name it reports, such as "OffService" for OffService.
		/// </summary>
		private static readonly PropertyChangedEventArgs _netsportLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportLabel");
		private static readonly PropertyChangedEventArgs _originalLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportLabel");
		private static readonly PropertyChangedEventArgs _offIdPropertyChangedEventArgs = new PropertyChangedEventArgs("OffId");
		private static readonly PropertyChangedEventArgs _offNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OffName");
		private static readonly PropertyChangedEventArgs _offDescriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("OffDescription");
		private static readonly PropertyChangedEventArgs _offServicePropertyChangedEventArgs = new PropertyChangedEventArgs("OffService");
		/// <summary>
		/// Two association types are allowed, MediaGroup and POSProgram, and both carry the same
		/// flags (true, false, false), whose meaning is defined by AuthorizedAssociation. The same
		/// array instance is returned by every offer's AuthorizedAssociations.
		/// </summary>
		public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =		{			new AuthorizedAssociation(AdminDataType.MediaGroup, true, false, false),				new AuthorizedAssociation(AdminDataType.POSProgram, true, false, false),		};
		private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
		private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
		private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
		private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
		private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

		/// <summary>
		/// Chains to the full constructor with wasTranslated false.
		/// </summary>
		public AdminPlayerOfferEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider) 
			: this(language, modificationInfo, dataProvider, false)
		{
		}

		/// <summary>
		/// Sets up an empty lock and empty keyword and association collections and keeps the given
		/// provider, after the base has stored language and modification info. A data contract
		/// serializer creates objects without running this constructor, so deserialized offers get
		/// these members only from the stream.
		/// </summary>
		public AdminPlayerOfferEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated) 
			: base(language, modificationInfo)
		{
			_lockInfo = new AdminLock();
			_dataProvider = dataProvider;
			_keywords = new ObservableCollection<AdminKeyword>();
			_associations = new List<IBaseAdminAssociationInfo>();
			_wasTranslated = wasTranslated;
		}
		


		private string _translatedNetsportLabel;
		/// <summary>
		///  Translated Netsport Label
		/// </summary>
		[DataMember]
		public string TranslatedNetsportLabel
		{
			get
			{
				return _translatedNetsportLabel;
			}

			set
			{
				// Strings compare by value, so assigning a label equal to the current one raises
				// no TranslatedNetsportLabel event.
				if (_translatedNetsportLabel != value)
				{
					_translatedNetsportLabel = value;
					RaisePropertyChanged(_netsportLabelPropertyChangedEventArgs);
				}
			}
		}


		private string _originalNetsportLabel;
		/// <summary>
		///  Original Netsport Label
		/// </summary>
		[DataMember]
		public string OriginalNetsportLabel
		{
			get
			{
				return _originalNetsportLabel;
			}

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
		/// Starts at -1 rather than 0. Assigning -1 to a new offer is silent, and assigning 12
		/// raises one OffId event.
		/// </summary>
		private int _offId = -1;
		/// <summary>
		///  Off Id
		/// </summary>
		[DataMember]
		public int OffId
		{
			get
			{
				return _offId;
			}

			set
			{
				if (_offId != value)
				{
					_offId = value;
					RaisePropertyChanged(_offIdPropertyChangedEventArgs);
				}
			}
		}


		/// <summary>
		/// The name and description start as an empty string, so a new offer reads "" for both,
		/// while the two labels start as null.
		/// </summary>
		private string _offName = string.Empty;
		/// <summary>
		///  Off Name
		/// </summary>
		[DataMember]
		public string OffName
		{
			get
			{
				return _offName;
			}

			set
			{
				if (_offName != value)
				{
					_offName = value;
					RaisePropertyChanged(_offNamePropertyChangedEventArgs);
				}
			}
		}


		private string _offDescription = string.Empty;
		/// <summary>
		///  Off Description
		/// </summary>
		[DataMember]
		public string OffDescription
		{
			get
			{
				return _offDescription;
			}

			set
			{
				if (_offDescription != value)
				{
					_offDescription = value;
					RaisePropertyChanged(_offDescriptionPropertyChangedEventArgs);
				}
			}
		}


		/// <summary>
		/// Has no initializer, so it holds the default value of SVC_Services until a value is
		/// assigned. The change check relies on whatever equality SVC_Services provides.
		/// </summary>
		private SVC_Services _offService;
		/// <summary>
		///  Off Service
		/// </summary>
		[DataMember]
		public SVC_Services OffService
		{
			get
			{
				return _offService;
			}

			set
			{
				if (_offService != value)
				{
					_offService = value;
					RaisePropertyChanged(_offServicePropertyChangedEventArgs);
				}
			}
		}


		private AdminDataProvider _dataProvider;
		/// <summary>
		///  DataProvider
		/// </summary>
		[DataMember]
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


		private AdminLock _lockInfo;
		/// <summary>
		///  LockInfo
		/// </summary>
		[DataMember]
		public AdminLock LockInfo
		{
			get
			{
				return _lockInfo;
			}

			set
			{
				if (_lockInfo != value)
				{
					_lockInfo = value;
					RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
				}
			}
		}


		private List<IBaseAdminAssociationInfo> _associations;
		/// <summary>
		///  Associations
		/// </summary>
		[DataMember]
		public List<IBaseAdminAssociationInfo> Associations
		{
			get {
				return _associations;
				}

			set
			{
				// A List is compared by reference here, so changes inside the current list do not
				// raise Associations; assigning another list does.
				if (_associations != value)
				{
					_associations = value;
					RaisePropertyChanged(_associationsPropertyChangedEventArgs);
				}
			}
		}


		private ObservableCollection<AdminKeyword> _keywords;
		/// <summary>
		///  Keywords
		/// </summary>
		[DataMember]
		public ObservableCollection<AdminKeyword> Keywords
		{
			get
			{
				return _keywords;
			}

			set
			{
				// Replacing the collection raises Keywords; items added to the existing
				// ObservableCollection are announced only by its own CollectionChanged.
				if (_keywords != value)
				{
					_keywords = value;
					RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
				}
			}
		}

        /// <summary>
        /// Instance access to the static two-entry table, so callers need not know the concrete
        /// entity type.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }

		/// <summary>
		/// Serialized directly because the property is read-only; it is set by the constructor or
		/// by deserialization.
		/// </summary>
		[DataMember]
		private bool _wasTranslated;
		public bool WasTranslated
		{
			get
			{
				return _wasTranslated;
			}
		}


		/// <summary>
		/// Starts null; the setter notifies only when a different string is assigned.
		/// </summary>
		private string _internalName;
		[DataMember]
		public string InternalName
		{
			get
			{
				return _internalName;
			}
		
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

	#endregion // Offer
	
}
