/*
 * Holds a list-view form of a menu as a data-contract entity whose properties raise change
 * notifications. It is built either through its constructors or by copying from an AdminMenuEntity
 * in CreateNew. The four-argument constructor sets up every collection and a fresh AdminLock, and
 * the three-argument one forwards to it with the translated flag off. Each setter writes its field
 * and raises PropertyChanged only when the new value differs. CreateNew writes fields directly
 * rather than through the setters, so building a copy raises no change events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.logging;

namespace com.dranelio.business.admin
{
	[DataContract]
	public class AdminMenuListEntity : AdminMenuListSearchable, IAdminEntity
	{
		/// <summary>
		/// Event argument instances are created once per type and reused by every setter, so
		/// raising a change allocates nothing. Each string must match its property's name exactly
		/// for bound listeners to react to it.
		/// </summary>
		private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
		private static readonly PropertyChangedEventArgs _descriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("Description");
		private static readonly PropertyChangedEventArgs _creationDatePropertyChangedEventArgs = new PropertyChangedEventArgs("CreationDate");
		private static readonly PropertyChangedEventArgs _publicationInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("PublicationInfo");
		private static readonly PropertyChangedEventArgs _menuElementsPropertyChangedEventArgs = new PropertyChangedEventArgs("MenuElements");

		/// <summary>
		/// Authorized associations type
		/// </summary>
		public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[]
		{
		};

		private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
		private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
		private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
		private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
		private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");

		private string _name;
		private string _description;
		private DateTime _creationDate;
		private AdminUserDate _publicationInfo;
		private ObservableCollection<AdminMenuElement> _menuElements;
		private AdminDataProvider _dataProvider;
		private AdminLock _lockInfo;
		private List<IBaseAdminAssociationInfo> _associations;
		private ObservableCollection<AdminKeyword> _keywords;
		/// <summary>
		/// The flag is serialized from the field itself, because WasTranslated has no setter
		/// through which a deserializer could restore it.
		/// </summary>
		[DataMember]
		private bool _wasTranslated;
		private string _internalName;

		/// <summary>
		/// Constructor.
		/// Constructor for object that are not translated.
		/// </summary>
		/// <param name="language">Language to use for locale access in the map</param>
		/// <param name="modificationInfo">Last user/date modification info</param>
		/// <param name="dataProvider">Data provider</param>
		public AdminMenuListEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
			: this( language, modificationInfo, dataProvider, false )
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="language">Language to use for locale access in the map</param>
		/// <param name="modificationInfo">Last user/date modification info</param>
		/// <param name="dataProvider">Data provider</param>
		/// <param name="wasTranslated">True if was translated</param>
		public AdminMenuListEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
			: base( language, modificationInfo )
		{
			// The lock, keywords, associations and menu elements all start non-null here, so
			// callers can add items straight after construction. Name, description, internal name
			// and publication info stay null, and the creation date stays at default(DateTime),
			// until set.
			_lockInfo = new AdminLock();

			_dataProvider = dataProvider;
			_keywords = new ObservableCollection<AdminKeyword>();
			_associations = new List<IBaseAdminAssociationInfo>();
			_wasTranslated = wasTranslated;
			_menuElements = new ObservableCollection<AdminMenuElement>();
		}

		/// <summary>
		/// Name of the entity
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
				// For strings != compares contents, so assigning an equal string raises no event.
				// The same guard in every setter below means notifications fire only on a real
				// change.
				if( _name != value )
				{
					_name = value;
					RaisePropertyChanged( _namePropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// Description of the entity
		/// </summary>
		[DataMember]
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				if( _description != value )
				{
					_description = value;
					RaisePropertyChanged( _descriptionPropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// Creation date of the entity
		/// </summary>
		[DataMember]
		public DateTime CreationDate
		{
			get
			{
				return _creationDate;
			}
			set
			{
				if( _creationDate != value )
				{
					_creationDate = value;
					RaisePropertyChanged( _creationDatePropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// Last user/date publication info
		/// </summary>
		[DataMember]
		public AdminUserDate PublicationInfo
		{
			get
			{
				return _publicationInfo;
			}
			set
			{
				if( _publicationInfo != value )
				{
					_publicationInfo = value;
					RaisePropertyChanged( _publicationInfoPropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// Menu Elements
		/// </summary>
		[DataMember]
		public ObservableCollection<AdminMenuElement> MenuElements
		{
			get
			{
				return _menuElements;
			}
			set
			{
				// The null check runs before the equality test, so MenuElements can never be set
				// to null through this property. The Keywords and Associations setters, by
				// contrast, accept null.
				if( value == null )
				{
					throw new ArgumentNullException( "MenuElements" );
				}
				if( _menuElements != value )
				{
					_menuElements = value;
					RaisePropertyChanged( _menuElementsPropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// Data provider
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
				if( _dataProvider != value )
				{
					_dataProvider = value;
					RaisePropertyChanged( _dataProviderPropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// Lock info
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
				if( _lockInfo != value )
				{
					_lockInfo = value;
					RaisePropertyChanged( _lockInfoPropertyChangedEventArgs );
				}
			}
		}

		/// <summary>
		/// Associations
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
				if( _associations != value )
				{
					_associations = value;
					RaisePropertyChanged( _associationsPropertyChangedEventArgs );
				}
			}
		}

        /// <summary>
		/// Keywords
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
				if( _keywords != value )
				{
					_keywords = value;
					RaisePropertyChanged( _keywordsPropertyChangedEventArgs );
				}
			}
		}

        /// <summary>
        /// In order to satisfy all entities constructors, we need to define an Authorized property.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            // Every instance returns the same static array, which has no entries for this type.
            get { return EntityAuthorizedAssociations; }
        }

		/// <summary>
		/// WasTranslated. True if was translated
		/// </summary>
		public bool WasTranslated
		{
			get
			{
				return _wasTranslated;
			}
		}

		/// <summary>
		/// Internal Name
		/// </summary>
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

		#region Static
		/// <summary>
		/// Builds a list entity from a full menu entity, carrying over id, language, modification
		/// info, data provider, name, creation date, publication info and menu items. Description,
		/// internal name, keywords and associations keep their constructor defaults. A null
		/// menuEntity or a null PublicationInfo raises NullReferenceException on member access.
		/// </summary>
		public static AdminMenuListEntity CreateNew(AdminMenuEntity menuEntity)
		{
			AdminMenuListEntity adminMenuListEntity = new AdminMenuListEntity(menuEntity.Language, menuEntity.ModificationInfo, menuEntity.DataProvider);
			// The inherited id field is written directly, so the copy keeps the source's id.
			adminMenuListEntity._netsportId = menuEntity.NetsportId;
			adminMenuListEntity._name = menuEntity.Name;
			adminMenuListEntity._creationDate = menuEntity.CreationDate;
			// Publication info is rebuilt from its user and date, so the new entity holds its own
			// AdminUserDate instead of the source's instance.
			adminMenuListEntity._publicationInfo = new AdminUserDate(menuEntity.PublicationInfo.User, menuEntity.PublicationInfo.Date);

			// This replaces the empty collection the constructor made. The loop then adds one
			// element per menu item in source order, so three items yield three elements.
			adminMenuListEntity._menuElements = new ObservableCollection<AdminMenuElement>();
			foreach (AdminMenuItem item in menuEntity.MenuItems)
			{
				AdminMenuElement adminMenuElement = AdminMenuElement.CreateNew(item);
				adminMenuListEntity._menuElements.Add(adminMenuElement);
			}

			return adminMenuListEntity;
		}
		#endregion
	}
}
