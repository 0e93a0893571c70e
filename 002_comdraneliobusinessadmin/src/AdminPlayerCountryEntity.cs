/*
 * Holds one editable country record: a translated and an original label, a numeric id, a name, an
 * ISO code and a continent code, plus the data provider, lock, associations, keywords and internal
 * name shared with the other entities. Each setter stores a value and raises a change notification
 * only when the value differs from the one held, using one cached event-args object per property.
 * The fields and properties marked [DataMember] are what a data contract serializer round-trips.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;




namespace com.dranelio.business.admin
{
	#region Country

	/// <summary>
	/// Classe Country Entity
	/// </summary>
	[DataContract]
    public class AdminPlayerCountryEntity : AdminPlayerCountrySearchable, IAdminEntity
    {
		/// <summary>
		/// The field names use a "ctn" spelling but the strings use "Cnt". Listeners only see the
		/// strings, and these match the CntId, CntName, CntCodeISO and CntCodeContinent property
		/// names.
		/// </summary>
		private static readonly PropertyChangedEventArgs _netsportLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportLabel");
		private static readonly PropertyChangedEventArgs _originalLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportLabel");
		private static readonly PropertyChangedEventArgs _ctnIdPropertyChangedEventArgs = new PropertyChangedEventArgs("CntId");
		private static readonly PropertyChangedEventArgs _ctnNamePropertyChangedEventArgs = new PropertyChangedEventArgs("CntName");
		private static readonly PropertyChangedEventArgs _ctnCodeISOPropertyChangedEventArgs = new PropertyChangedEventArgs("CntCodeISO");
		private static readonly PropertyChangedEventArgs _ctnCodeContinentPropertyChangedEventArgs = new PropertyChangedEventArgs("CntCodeContinent");
		/// <summary>
		/// Empty: countries list no association types, and every instance exposes this one shared
		/// array.
		/// </summary>
		public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =		{		};
		private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
		private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
		private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
		private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
		private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

		/// <summary>
		/// Chains to the full constructor with wasTranslated false.
		/// </summary>
		public AdminPlayerCountryEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider) 
			: this(language, modificationInfo, dataProvider, false)
		{
		}

		/// <summary>
		/// After the base stores language and modification info, this constructor creates an empty
		/// lock and empty keyword and association collections and keeps the given provider, so
		/// these members start non-null. A data contract serializer skips constructors, so
		/// deserialized objects get these values only from the stream.
		/// </summary>
		public AdminPlayerCountryEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated) 
			: base(language, modificationInfo)
		{
			_lockInfo = new AdminLock();
			_dataProvider = dataProvider;
			_keywords = new ObservableCollection<AdminKeyword>();
			_associations = new List<IBaseAdminAssociationInfo>();
			_wasTranslated = wasTranslated;
		}
		


		/// <summary>
		/// Both label fields start as null, unlike the Cnt strings below, which start as an empty
		/// string; callers should allow for null here on a new object.
		/// </summary>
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
				// Value comparison on strings: reassigning an equal label is silent, while
				// changing "France" to "Francia" raises exactly one TranslatedNetsportLabel event.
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
		/// Starts at -1, not 0. For example, setting CntId to -1 on a new entity raises nothing,
		/// while setting it to 5 raises one CntId event and setting 5 again raises none.
		/// </summary>
		private int _cntId = -1;
		/// <summary>
		///  Ctn Id
		/// </summary>
		[DataMember]
		public int CntId
		{
			get
			{
				return _cntId;
			}

			set
			{
				if (_cntId != value)
				{
					_cntId = value;
					RaisePropertyChanged(_ctnIdPropertyChangedEventArgs);
				}
			}
		}


		/// <summary>
		/// Initialised to an empty string so that a new entity returns "" rather than null for the
		/// name and both codes.
		/// </summary>
		private string _ctnName = string.Empty;
		/// <summary>
		///  Ctn Name
		/// </summary>
		[DataMember]
		public string CntName
		{
			get
			{
				return _ctnName;
			}

			set
			{
				if (_ctnName != value)
				{
					_ctnName = value;
					RaisePropertyChanged(_ctnNamePropertyChangedEventArgs);
				}
			}
		}


		private string _ctnCodeISO = string.Empty;
		/// <summary>
		///  Ctn Code ISO
		/// </summary>
		[DataMember]
		public string CntCodeISO
		{
			get
			{
				return _ctnCodeISO;
			}

			set
			{
				if (_ctnCodeISO != value)
				{
					_ctnCodeISO = value;
					RaisePropertyChanged(_ctnCodeISOPropertyChangedEventArgs);
				}
			}
		}


		private string _ctnCodeContinent = string.Empty;
		/// <summary>
		///  Ctn Code Continent
		/// </summary>
		[DataMember]
		public string CntCodeContinent
		{
			get
			{
				return _ctnCodeContinent;
			}

			set
			{
				if (_ctnCodeContinent != value)
				{
					_ctnCodeContinent = value;
					RaisePropertyChanged(_ctnCodeContinentPropertyChangedEventArgs);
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
				// This is a reference comparison on the list, so edits made inside the existing
				// list go unreported; only assigning a different list raises Associations.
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
				// Only swapping the collection raises Keywords; additions to the current
				// ObservableCollection surface through its CollectionChanged event.
				if (_keywords != value)
				{
					_keywords = value;
					RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
				}
			}
		}

        /// <summary>
        /// Returns the static table through the instance for callers that only hold an entity
        /// object.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }

		/// <summary>
		/// Serialized as a private field because WasTranslated exposes no setter; the value comes
		/// from the constructor or from the stream.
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
		/// Starts null and, like the other strings, notifies only when a different value is
		/// assigned.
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

	#endregion // Country
	
}
