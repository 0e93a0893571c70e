/*
 * Holds one editable channel record and reports each change to its properties through
 * RaisePropertyChanged from the base class. Every setter compares the new value with the stored
 * one and notifies only on a difference, reusing one cached PropertyChangedEventArgs per property.
 * The fields and properties marked [DataMember] are what a data contract serializer writes and
 * reads back.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;


namespace com.dranelio.business.admin
{
	#region Channel

	/// <summary>
	/// Classe Channel Entity
	/// </summary>
	[DataContract]
    public class AdminPlayerChannelEntity : AdminPlayerChannelSearchable, IAdminEntity
    {
		/// <summary>
		/// These event args are built once per type and shared by every instance, so raising a
		/// change allocates nothing; each string must match its property name exactly, or bound
		/// listeners will not pick up the change.
		/// </summary>
		private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
		private static readonly PropertyChangedEventArgs _externalIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ExternalId");
		private static readonly PropertyChangedEventArgs _countriesPropertyChangedEventArgs = new PropertyChangedEventArgs("Countries");
		/// <summary>
		/// Channels list no association types: the array is empty, and AuthorizedAssociations
		/// returns this same instance for every channel.
		/// </summary>
		public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =		{		};
		private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
		private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
		private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
		private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
		private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

		/// <summary>
		/// Shorthand for the full constructor, with wasTranslated set to false.
		/// </summary>
		public AdminPlayerChannelEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider) 
			: this(language, modificationInfo, dataProvider, false)
		{
		}

		/// <summary>
		/// The base takes language and modification info, then this constructor sets up an empty
		/// lock, the given provider, and empty keyword and association collections. Countries, Name
		/// and InternalName stay null and ExternalId stays 0. A data contract serializer does not
		/// run constructors, so on a deserialized object these members hold only what the stream
		/// supplied.
		/// </summary>
		public AdminPlayerChannelEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated) 
			: base(language, modificationInfo)
		{
			_lockInfo = new AdminLock();
			_dataProvider = dataProvider;
			_keywords = new ObservableCollection<AdminKeyword>();
			_associations = new List<IBaseAdminAssociationInfo>();
			_wasTranslated = wasTranslated;
		}
		


		private string _name;
		/// <summary>
		///  Name
		/// </summary>
		[DataMember]
		public string Name
		{
			get
			{
				return _name;
			}

			set
			{
				// Strings compare by value here, so assigning "News" over an existing "News"
				// raises no event.
				if (_name != value)
				{
					_name = value;
					RaisePropertyChanged(_namePropertyChangedEventArgs);
				}
			}
		}


		private int _externalId;
		/// <summary>
		///  ExternalId
		/// </summary>
		[DataMember]
		public int ExternalId
		{
			get
			{
				return _externalId;
			}

			set
			{
				if (_externalId != value)
				{
					_externalId = value;
					RaisePropertyChanged(_externalIdPropertyChangedEventArgs);
				}
			}
		}


		private List<AdminPlayerCountry> _countries;
		/// <summary>
		///  Countries
		/// </summary>
		[DataMember]
		public List<AdminPlayerCountry> Countries
		{
			get
			{
				return _countries;
			}

			set
			{
				// List does not override equality, so this only checks for the same instance.
				// Adding or removing countries in the current list raises nothing; only assigning
				// a different list does.
				if (_countries != value)
				{
					_countries = value;
					RaisePropertyChanged(_countriesPropertyChangedEventArgs);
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
				// Only replacing the whole collection raises Keywords. Items added to the existing
				// ObservableCollection are reported through its own CollectionChanged event
				// instead.
				if (_keywords != value)
				{
					_keywords = value;
					RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
				}
			}
		}

        /// <summary>
        /// Exposes the static per-type table through the instance, so code holding any entity can
        /// read it without knowing the concrete type.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }

		/// <summary>
		/// The private field itself is serialized because the property has no setter. Outside
		/// construction and deserialization, nothing in this class changes the flag.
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

	#endregion // Channel
	
}
