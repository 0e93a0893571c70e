/*
 * Holds one editable child entry of a product group: a translated and an original label, a group
 * name and a classification, plus the provider, lock, associations, keywords and internal name
 * shared with the other entities. The KnownType attributes let a data contract serializer handle
 * members that are declared as a base or interface type but hold one of the three listed types at
 * run time. Each setter stores a value and notifies only when it differs, using cached event args.
 * Most backing fields are protected, so derived classes can reach them directly.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;




namespace com.dranelio.business.admin
{
	#region ProductGroupChild

	/// <summary>
	/// Classe ProductGroupChild Entity
	/// </summary>
	[DataContract]
	[KnownType(typeof(AdminEntityReference))]
	[KnownType(typeof(BaseAdminAssociationInfo))]
	[KnownType(typeof(AdminEntityLocalized))]
    public class AdminPlayerProductGroupChildEntity : AdminPlayerProductGroupChildSearchable, IAdminPlayerProductGroupEntity, IAdminEntity
    {
		/// <summary>
		/// These event args are shared by all instances; each string must equal the property name
		/// it reports.
		/// </summary>
		private static readonly PropertyChangedEventArgs _netsportLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("TranslatedNetsportLabel");
		private static readonly PropertyChangedEventArgs _originalLabelPropertyChangedEventArgs = new PropertyChangedEventArgs("OriginalNetsportLabel");
		private static readonly PropertyChangedEventArgs _grpNamePropertyChangedEventArgs = new PropertyChangedEventArgs("GrpName");
		private static readonly PropertyChangedEventArgs _grpClassificationPropertyChangedEventArgs = new PropertyChangedEventArgs("GrpClassification");
		/// <summary>
		/// Eight association types are allowed. MediaGroup and Venue carry (true, false, false);
		/// Picture and Video carry (true, true, false); MobileWapProgram carries (false, true,
		/// false); GenericInfo, Player and Team carry (false, false, false). The third flag is
		/// false for all eight, and the meaning of each flag is defined by AuthorizedAssociation.
		/// </summary>
		public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations =			{			new AuthorizedAssociation(AdminDataType.MediaGroup, true, false, false),						new AuthorizedAssociation(AdminDataType.GenericInfo, false, false, false),				new AuthorizedAssociation(AdminDataType.Picture, true, true, false),						new AuthorizedAssociation(AdminDataType.Venue, true, false, false),				new AuthorizedAssociation(AdminDataType.Video, true, true, false),						new AuthorizedAssociation(AdminDataType.Player, false, false, false),							new AuthorizedAssociation(AdminDataType.Team, false, false, false),				new AuthorizedAssociation(AdminDataType.MobileWapProgram, false, true, false),		};
		private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
		private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
		private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
		private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
		private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

		/// <summary>
		/// Chains to the full constructor with wasTranslated false.
		/// </summary>
		public AdminPlayerProductGroupChildEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider) 
			: this(language, modificationInfo, dataProvider, false)
		{
		}

		/// <summary>
		/// After the base has stored language and modification info, this creates an empty lock and
		/// empty keyword and association collections and keeps the given provider. These members
		/// are non-null on a constructed object, but a deserialized one gets them only from the
		/// stream, because data contract deserialization skips constructors.
		/// </summary>
		public AdminPlayerProductGroupChildEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated) 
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
				// Compares strings by value, so an equal label raises no event.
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
		/// The group name and classification start as an empty string, while the two labels start
		/// as null.
		/// </summary>
		private string _grpName = string.Empty;
		/// <summary>
		///  Grp Name
		/// </summary>
		[DataMember]
		public string GrpName
		{
			get
			{
				return _grpName;
			}

			set
			{
				if (_grpName != value)
				{
					_grpName = value;
					RaisePropertyChanged(_grpNamePropertyChangedEventArgs);
				}
			}
		}


		private string _grpClassification = string.Empty;
		/// <summary>
		///  Grp Classification
		/// </summary>
		[DataMember]
		public string GrpClassification
		{
			get
			{
				return _grpClassification;
			}

			set
			{
				if (_grpClassification != value)
				{
					_grpClassification = value;
					RaisePropertyChanged(_grpClassificationPropertyChangedEventArgs);
				}
			}
		}


		/// <summary>
		/// Protected, so derived classes can assign this field directly; such writes skip the
		/// inequality check and raise no DataProvider notification.
		/// </summary>
		protected AdminDataProvider _dataProvider;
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


		protected AdminLock _lockInfo;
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


		protected List<IBaseAdminAssociationInfo> _associations;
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
				// A reference check on the list: edits inside the current list raise nothing, and
				// only assigning a different list raises Associations.
				if (_associations != value)
				{
					_associations = value;
					RaisePropertyChanged(_associationsPropertyChangedEventArgs);
				}
			}
		}


		protected ObservableCollection<AdminKeyword> _keywords;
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
				// Only replacing the collection raises Keywords; changes to its items come through
				// its CollectionChanged event.
				if (_keywords != value)
				{
					_keywords = value;
					RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
				}
			}
		}

        /// <summary>
        /// Returns the shared eight-entry table through the instance.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }

		/// <summary>
		/// Serialized as a field because the property has no setter. Being protected, it can also
		/// be changed by derived classes, and that change raises no notification.
		/// </summary>
		[DataMember]
		protected bool _wasTranslated;
		public bool WasTranslated
		{
			get
			{
				return _wasTranslated;
			}
		}


		/// <summary>
		/// Private, unlike the other backing fields here, so derived classes can change the
		/// internal name only through the notifying setter.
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

	#endregion // ProductGroupChild
	
}
