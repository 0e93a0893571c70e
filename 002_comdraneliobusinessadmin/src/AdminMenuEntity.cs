/*
 * Holds an administrable menu: its texts, dates, domain, lock, associations, keywords and a tree
 * of menu items, all marked for data contract serialization. Each settable property stores into a
 * private field and raises a change notification only when the new value differs, using a static
 * PropertyChangedEventArgs cached per property. The constructors create the lock and the item,
 * keyword and association collections, so a fresh instance starts with them empty rather than
 * null. GetMenuItemsToSaveFirst renumbers the top-level items and hands each one the two
 * caller-supplied lists to fill.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

using com.dranelio.charon;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminMenuEntity : AdminMenuSearchable, IAdminEntity, IAdminAssociable, IAdminIdentifier, IAdminSearchable, IAdminLocalized, IAdminReference, ICloneable, IAdminListable
    {

		/// <summary>
		/// A serialized private field, because WasTranslated has only a getter: the value is fixed
		/// by the constructor or carried in by data contract serialization.
		/// </summary>
		[DataMember]
        private bool _wasTranslated=false;

        /// <summary>
        /// Same as the four-argument constructor with wasTranslated set to false.
        /// </summary>
        public AdminMenuEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : this(language, modificationInfo, dataProvider, false)
        { }

        /// <summary>
        /// Only language and modification info go to the base; everything else this type owns is
        /// set up here.
        /// </summary>
        public AdminMenuEntity(AdminLanguage language, AdminUserDate modificationInfo, AdminDataProvider dataProvider, bool wasTranslated)
            : base(language, modificationInfo)
        {
            _lockInfo = new AdminLock();
            _dataProvider = dataProvider;

            _keywords = new ObservableCollection<AdminKeyword>();
            _associations = new List<IBaseAdminAssociationInfo>();
			_wasTranslated = wasTranslated;
			_menuItems = new ObservableCollection<AdminMenuItem>();
        }

        #region Properties

        /// <summary>
        /// One shared args object per property spares an allocation per notification; the string
        /// must match the property name exactly or listeners bound to Name will not refresh.
        /// </summary>
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
        private string _name;
        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // String != compares by value, so assigning an equal string raises nothing, and
                // assigning null over null is also silent.
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged(_namePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _descriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("Description");
        private string _description;
        [DataMember]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    RaisePropertyChanged(_descriptionPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _creationDatePropertyChangedEventArgs = new PropertyChangedEventArgs("CreationDate");
        private DateTime _creationDate;
        [DataMember]
        public DateTime CreationDate
        {
            get
            {
                return _creationDate;
            }
            set
            {
                if (_creationDate != value)
                {
                    _creationDate = value;
                    RaisePropertyChanged(_creationDatePropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _domainIdPropertyChangedEventArgs = new PropertyChangedEventArgs("DomainId");
        private int? _domainId;
        [DataMember]
        public int? DomainId
        {
            get
            {
                return _domainId;
            }
            set
            {
                // Nullable comparison: null to null is no change, while null to 5 or 5 to null
                // raises DomainId.
                if (_domainId != value)
                {
                    _domainId = value;
                    RaisePropertyChanged(_domainIdPropertyChangedEventArgs);
                }
            }
        }

        private static readonly PropertyChangedEventArgs _menuItemsPropertyChangedEventArgs = new PropertyChangedEventArgs("MenuItems");
        private ObservableCollection<AdminMenuItem> _menuItems;
		[DataMember]
		public ObservableCollection<AdminMenuItem> MenuItems
		{
			get
			{
				return _menuItems;
			}
			set
			{
				// Unlike the other collection setters this one refuses null, and the check runs
				// before the equality test, so GetMenuItemsToSaveFirst can enumerate MenuItems
				// without its own null check.
				if (value == null) throw new ArgumentNullException("MenuItems");
				// A reference comparison: replacing the collection raises MenuItems, but adding or
				// removing items inside the existing collection never passes through this setter.
				if (_menuItems != value)
				{
					_menuItems = value;
					RaisePropertyChanged(_menuItemsPropertyChangedEventArgs);
				}
			}
		}

		private static readonly PropertyChangedEventArgs _publicationInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("PublicationInfo");
        private AdminUserDate _publicationInfo;
        [DataMember]
        public AdminUserDate PublicationInfo
        {
            get
            {
                return _publicationInfo;
            }
            set
            {
                // Uses AdminUserDate's != operator, so whether an equal but separate instance
                // counts as a change depends on that type.
                if (_publicationInfo != value)
                {
                    _publicationInfo = value;
                    RaisePropertyChanged(_publicationInfoPropertyChangedEventArgs);
                }
            }
        }

		private static readonly PropertyChangedEventArgs _deletedMenuItemIdsPropertyChangedEventArgs = new PropertyChangedEventArgs("DeletedMenuItemIds");
		private List<int> _deletedMenuItemIds;
		[DataMember]
		public List<int> DeletedMenuItemIds
		{
			get
			{
				return _deletedMenuItemIds;
			}
			set
			{
				if (_deletedMenuItemIds != value)
				{
					_deletedMenuItemIds = value;
					RaisePropertyChanged(_deletedMenuItemIdsPropertyChangedEventArgs);
				}
			}
		}

        /// <summary>
        /// An empty array shared by every instance: AuthorizedAssociations returns this same
        /// zero-length array, so no association kind is listed as authorized for menus.
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = new AuthorizedAssociation[]{};
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }



		#endregion

		#region DataProvider

		private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private AdminDataProvider _dataProvider;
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

        /// <summary>
        /// No setter, so callers cannot change the flag after construction.
        /// </summary>
        public bool WasTranslated
        {
            get
            {
                return _wasTranslated;
            }
        }
		#endregion

		#region LockInfo

		private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        /// <summary>
        /// Created as a new AdminLock in the constructor, so LockInfo is non-null until someone
        /// assigns another value.
        /// </summary>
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
                if (_lockInfo != value)
                {
                    _lockInfo = value;
                    RaisePropertyChanged(_lockInfoPropertyChangedEventArgs);
                }
            }
        }
        #endregion

        #region Associations

        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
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
                if (_associations != value)
                {
                    _associations = value;
                    RaisePropertyChanged(_associationsPropertyChangedEventArgs);
                }
            }
        }

        #endregion

        #region EntityKeywords
        /// <summary>
        /// Walks only the top-level items and leaves descending into each subtree to the item
        /// itself; the caller owns both lists, which are appended to, not cleared, here.
        /// </summary>
        public void GetMenuItemsToSaveFirst(List<AdminMenuItem> itemsToSave, List<AdminMenuItem> newItemsToSave)
        {
            // Position counter that becomes each top-level item's Order.
            int i = 0;
            foreach (var item in MenuItems)
            {
                // Order is rewritten from list position, ignoring its old value: items at
                // positions 0, 1, 2 get Order 0, 1, 2 even if they previously held 5, 2, 9.
                item.Order = i++;
                // Top-level items never keep a parent, so any ParentId they carried is cleared
                // before they are handed on.
                item.ParentId = null;
                // Each item receives both lists and the value 0 and decides itself what to add to
                // them.
                item.FillListWithMenuItemsToSave(itemsToSave, newItemsToSave, 0);
            }
        }
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");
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
                if (_keywords != value)
                {
                    _keywords = value;
                    RaisePropertyChanged(_keywordsPropertyChangedEventArgs);
                }
            }
        }

        #endregion

        #region InternalName

        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
        private string _internalName;

        /// <summary>
        /// Serialized and notified like Name, but kept as a separate field, so changing one never
        /// changes the other.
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

        #endregion
    }
}
