/*
 * Holds the editable, serializable state of a country on top of the searchable country base. It
 * adds original and translated names, four code strings, a CountryType, an UpdateCodes flag,
 * provenance, lock, associations, keywords and an internal name. Settable properties store a value
 * only when it differs, then call RaisePropertyChanged with a cached args instance. WasTranslated
 * differs: the constructor fixes it, it has no setter, and it is serialized through its private
 * field rather than the property. The country declares no authorized associations.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
	/// <summary>
	/// Only members marked [DataMember] are serialized, here including one private field;
	/// AuthorizedAssociations is left out.
	/// </summary>
	[DataContract]
	public class AdminCountryEntity : AdminCountrySearchable, IAdminEntity
	{
		#region constructor
		public AdminCountryEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
			:this(language, modificationInfo, dataProvider, false){}

		/// <summary>
		/// Writes fields directly, so no change event fires during construction. Lock, keywords and
		/// associations always start as new empty objects, and UpdateCodes starts false.
		/// </summary>
		public AdminCountryEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
			:base(language, modificationInfo)
		{
			_lockInfo = new AdminLock();
			_dataProvider = dataProvider;
			_keywords = new ObservableCollection<AdminKeyword>();
			_associations = new List<IBaseAdminAssociationInfo>();
			_wasTranslated = wasTranslated;
			_updateCodes = false;
		}
		#endregion

		#region fields
		/// <summary>
		/// The attribute sits on the field because WasTranslated has no setter; this lets the flag
		/// round-trip through serialization even though callers cannot change it after
		/// construction.
		/// </summary>
		[DataMember]
		private bool _wasTranslated;
		/// <summary>
		/// Four independent code strings; no setter checks their format or length or ties them
		/// together, so each may be null or empty.
		/// </summary>
		private string _iocCode;
		private string _fifaCode;
		private string _isoCode;
		private string _akamaiCode;
		private CountryType _type;
		/// <summary>
		/// Only stored, serialized and announced through change events here; nothing in this class
		/// acts on its value.
		/// </summary>
		private bool _updateCodes;

		private string _originalNetsportName;
		private string _translatedNetsportName;

		private AdminDataProvider _dataProvider;
		private AdminLock _lockInfo;

		private List<IBaseAdminAssociationInfo> _associations;
		private ObservableCollection<AdminKeyword> _keywords;
		private string _internalName;
		#endregion

		#region Country Specific
		private static readonly PropertyChangedEventArgs _originalNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportName");
		[DataMember]
		public string OriginalNetsportName
		{
			get
			{
				return _originalNetsportName;
			}
			set
			{
				if (_originalNetsportName != value)
				{
					_originalNetsportName = value;
					RaisePropertyChanged(_originalNetsportNamePropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _translatedNetsportNamePropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportName");
		[DataMember]
		public string TranslatedNetsportName
		{
			get
			{
				return _translatedNetsportName;
			}
			set
			{
				if (_translatedNetsportName != value)
				{
					_translatedNetsportName = value;
					RaisePropertyChanged(_translatedNetsportNamePropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _iocCodePropertyChangedEventArgs = new PropertyChangedEventArgs("IocCode");
		[DataMember]
		public string IocCode
		{
			get
			{
				return _iocCode;
			}
			set
			{
				// String != compares contents, so reassigning the same code raises no event.
				if (_iocCode != value)
				{
					_iocCode = value;
					RaisePropertyChanged(_iocCodePropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _fifaCodePropertyChangedEventArgs = new PropertyChangedEventArgs("FifaCode");
		[DataMember]
		public string FifaCode
		{
			get
			{
				return _fifaCode;
			}
			set
			{
				if (_fifaCode != value)
				{
					_fifaCode = value;
					RaisePropertyChanged(_fifaCodePropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _isoCodePropertyChangedEventArgs = new PropertyChangedEventArgs("IsoCode");
		[DataMember]
		public string IsoCode
		{
			get
			{
				return _isoCode;
			}
			set
			{
				if (_isoCode != value)
				{
					_isoCode = value;
					RaisePropertyChanged(_isoCodePropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _akamaiCodePropertyChangedEventArgs = new PropertyChangedEventArgs("AkamaiCode");
		[DataMember]
		public string AkamaiCode
		{
			get
			{
				return _akamaiCode;
			}
			set
			{
				if (_akamaiCode != value)
				{
					_akamaiCode = value;
					RaisePropertyChanged(_akamaiCodePropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _typePropertyChangedEventArgs = new PropertyChangedEventArgs("Type");
		[DataMember]
		public CountryType Type
		{
			get
			{
				return _type;
			}
			set
			{
				// The enum compares by value, so setting the current CountryType again is ignored.
				if (_type != value)
				{
					_type = value;
					RaisePropertyChanged(_typePropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _updateCodesPropertyChangedEventArgs = new PropertyChangedEventArgs("UpdateCodes");
		[DataMember]
		public bool UpdateCodes
		{
			get
			{
				return _updateCodes;
			}
			set
			{
				if (_updateCodes != value)
				{
					_updateCodes = value;
					RaisePropertyChanged(_updateCodesPropertyChangedEventArgs);
				}
			}
		}
		#endregion

		#region IAdminEntity Member
		/// <summary>
		/// An empty array shared by all countries, so AuthorizedAssociations returns zero entries
		/// for every instance, in contrast to the competition entity's single Competition entry.
		/// </summary>
		public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =new AuthorizedAssociation[0];

		public AuthorizedAssociation[] AuthorizedAssociations { get { return EntityAuthorizedAssociations; } }

		private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
		/// <summary>
		/// Give information about where the data come from.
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

		private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
		/// <summary>
		/// Give lock information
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
				// A null lock is accepted and replaces the one the constructor made.
				if (_lockInfo != value)
				{
					_lockInfo = value;
					RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
		/// <summary>
		/// List of associated object.
		/// </summary>
		[DataMember]
		public List<IBaseAdminAssociationInfo> Associations
		{
			get
			{
				return _associations;
			}
			set
			{
				// Reference test: only assigning another list raises Associations; adding or
				// removing items in place raises nothing for this property.
				if (_associations != value)
				{
					_associations = value;
					RaisePropertyChanged(_associationsPropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
		/// <summary>
		/// List of keywords.
		/// </summary>
		[DataMember]
		public ObservableCollection<AdminKeyword> Keywords
		{
			// Returns the live collection, so callers editing it change this entity directly;
			// those edits show through CollectionChanged, not through this property's event.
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
		#endregion
		#region IAdminLocalized Member
		/// <summary>
		/// No setter and no [DataMember] on the property, so it never raises a change event; its
		/// value comes from the constructor or from the serialized field.
		/// </summary>
		public bool WasTranslated
		{
			get
			{
				return _wasTranslated;
			}
		}
		#endregion

		#region IAdminReference Member
		private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
		[DataMember]
		public string InternalName
		{
			get
			{
				return _internalName;
			}
			set
			{
				// Same change-only pattern as the other string properties: an equal string leaves
				// the field and listeners untouched.
				if (_internalName != value)
				{
					_internalName = value;
					RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
				}
			}
		}
		#endregion
	}
}
