/*
 * Holds an admin-side slideshow as a serializable, change-notifying record: name, description,
 * ordered slide items, an attached story element, ids of removed pictures, sort direction,
 * keywords, associations, lock info and the data provider. Every settable property compares the
 * incoming value with the stored one, and only when they differ stores it and raises
 * PropertyChanged through the inherited RaisePropertyChanged, passing a cached event-args
 * instance. The constructor passes language and modification info to the base class and fills
 * every collection and the story, so a newly built instance exposes no null collection. The
 * association rules come from one static table that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.ComponentModel;
using com.dranelio.enums;

namespace com.dranelio.business.admin
{
    [DataContract()]
    public class AdminSlideshowEntity : AdminSlideshowSearchable, IAdminEntity
    {


        /// <summary>
        /// Each property gets one event-args instance, created once and reused on every
        /// notification, so raising a change allocates nothing; the string must match the property
        /// name exactly for data bindings to react.
        /// </summary>
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs = new PropertyChangedEventArgs("Name");
        private static readonly PropertyChangedEventArgs _descriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("Description");
        private static readonly PropertyChangedEventArgs _itemsPropertyChangedEventArgs = new PropertyChangedEventArgs("Items");
        private static readonly PropertyChangedEventArgs _storyPropertyChangedEventArgs = new PropertyChangedEventArgs("Story");
        private static readonly PropertyChangedEventArgs _deletedPicIdsPropertyChangedEventArgs = new PropertyChangedEventArgs("DeletedPicIds");
        private static readonly PropertyChangedEventArgs _sortDirectionPropertyChangedEventArgs = new PropertyChangedEventArgs("SortDirection");
        private string _name;
        private string _description;
        private ObservableCollection<AdminSlideshowItem> _items;
        private AdminStoryElement _story;
        private List<int> _deletedPicIds;
        /// <summary>
        /// The constructor never sets this field, so it starts at the enum default,
        /// ListSortDirection.Ascending.
        /// </summary>
        private ListSortDirection _sortDirection;

        /// <summary>
        /// The same modification info goes to the base class and also seeds the new story element.
        /// DataContractSerializer does not run constructors, so a deserialized instance gets these
        /// empty collections only through the members its payload carries.
        /// </summary>
        public AdminSlideshowEntity(AdminLanguage language,AdminUserDate modificationInfo, AdminDataProvider dataProvider)
            : base(language, modificationInfo)
        {
            this._lockInfo = new AdminLock();
            this._dataProvider = dataProvider;
            this._keywords = new ObservableCollection<AdminKeyword>();
            this._associations = new List<IBaseAdminAssociationInfo>();
            this._deletedPicIds = new List<int>();
            this._items = new ObservableCollection<AdminSlideshowItem>();
            this._story = new AdminStoryElement(modificationInfo);
        }

        [DataMember()]
        public string Name
        {
            get { return this._name; }
            set
            {
                // String inequality compares contents, so assigning an equal string raises no
                // event.
                if (this._name != value)
                {
                    this._name = value;
                    this.RaisePropertyChanged(AdminSlideshowEntity._namePropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public string Description
        {
            get { return this._description; }
            set
            {
                if (this._description != value)
                {
                    this._description = value;
                    this.RaisePropertyChanged(AdminSlideshowEntity._descriptionPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public ObservableCollection<AdminSlideshowItem> Items
        {
            get { return this._items; }
            set
            {
                // The casts to Object force a reference comparison: a different collection with
                // identical contents still counts as a change and raises Items. Adding or removing
                // slides inside the current collection raises only the collection's own
                // CollectionChanged, not this notification.
                if ((Object)this._items != (Object)value)
                {
                    this._items = value;
                    this.RaisePropertyChanged(AdminSlideshowEntity._itemsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public AdminStoryElement Story
        {
            get { return this._story; }
            set
            {
                if ((Object)this._story != (Object)value)
                {
                    this._story = value;
                    this.RaisePropertyChanged(AdminSlideshowEntity._storyPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public List<int> DeletedPicIds
        {
            get { return this._deletedPicIds; }
            // With a private setter, outside code cannot replace the list and can only add or
            // remove ids in place. Those in-place edits raise no PropertyChanged, because
            // List<int> has no change notification.
            private set
            {
                // List<int> declares no equality operator, so this is a reference comparison, like
                // the explicit casts in the other collection setters.
                if (this._deletedPicIds != value)
                {
                    this._deletedPicIds = value;
                    this.RaisePropertyChanged(AdminSlideshowEntity._deletedPicIdsPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public ListSortDirection SortDirection
        {
            get { return this._sortDirection; }
            set
            {
                if (this._sortDirection != value)
                {
                    this._sortDirection = value;
                    this.RaisePropertyChanged(AdminSlideshowEntity._sortDirectionPropertyChangedEventArgs);
                }
            }
        }


        /// <summary>
        /// all the entity that can be linked to a slideshow 
        /// </summary>
        public static readonly AuthorizedAssociation[] EntityAuthorizedAssociations = {
                new AuthorizedAssociation(AdminDataType.Player, false, false, false),
                new AuthorizedAssociation(AdminDataType.Event, true, false, true),
                new AuthorizedAssociation(AdminDataType.Page, true, true, false),
                new AuthorizedAssociation(AdminDataType.Pool, false, true, false),
                new AuthorizedAssociation(AdminDataType.Playlist, false, false, false),
                new AuthorizedAssociation(AdminDataType.Picture, false, false, false),
                new AuthorizedAssociation(AdminDataType.Slideshow, false, false, false),
                new AuthorizedAssociation(AdminDataType.Story, false, true, false),
            };

        /// <summary>
        /// Returns the shared static array itself rather than a copy, so every instance reports the
        /// same eight entries, and a change to one element would be visible to all of them.
        /// </summary>
        public AuthorizedAssociation[] AuthorizedAssociations
        {
            get { return EntityAuthorizedAssociations; }
        }

        public bool WasTranslated
        {
            // Always false for slideshows. It carries no DataMember attribute, so it is not
            // serialized.
            get { return false; }
        }

        private static readonly PropertyChangedEventArgs _dataProviderPropertyChangedEventArgs = new PropertyChangedEventArgs("DataProvider");
        private static readonly PropertyChangedEventArgs _lockInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("LockInfo");
        private static readonly PropertyChangedEventArgs _associationsPropertyChangedEventArgs = new PropertyChangedEventArgs("Associations");
        private static readonly PropertyChangedEventArgs _keywordsPropertyChangedEventArgs = new PropertyChangedEventArgs("Keywords");


        private AdminDataProvider _dataProvider;

        private AdminLock _lockInfo;

        private List<IBaseAdminAssociationInfo> _associations;

        private ObservableCollection<AdminKeyword> _keywords;

        [DataMember()]
        public AdminDataProvider DataProvider
        {
            get { return this._dataProvider; }
            set
            {
                // Unlike the neighbouring reference-type setters, this one has no cast to Object,
                // so an equality operator declared on AdminDataProvider, if there is one, decides
                // whether the change is raised.
                if (this._dataProvider != value)
                {
                    this._dataProvider = value;
                    this.RaisePropertyChanged(AdminSlideshowEntity._dataProviderPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public AdminLock LockInfo
        {
            get { return this._lockInfo; }
            set
            {
                if ((Object)this._lockInfo != (Object)value)
                {
                    this._lockInfo = value;
                    this.RaisePropertyChanged(AdminSlideshowEntity._lockInfoPropertyChangedEventArgs);
                }
            }
        }

        [DataMember()]
        public List<IBaseAdminAssociationInfo> Associations
        {
            get { return this._associations; }
            set
            {
                // Replacing the list raises Associations; adding to the existing list raises
                // nothing, since List<T> does not notify.
                if ((Object)this._associations != (Object)value)
                {
                    this._associations = value;
                    this.RaisePropertyChanged(AdminSlideshowEntity._associationsPropertyChangedEventArgs);
                }
            }
        }
        [DataMember()]
        public ObservableCollection<AdminKeyword> Keywords
        {
            get { return this._keywords; }
            set
            {
                if ((Object)this._keywords != (Object)value)
                {
                    this._keywords = value;
                    this.RaisePropertyChanged(AdminSlideshowEntity._keywordsPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// Follows the same compare, store, then raise pattern as the properties above, with its
        /// own cached event args.
        /// </summary>
        private static readonly PropertyChangedEventArgs _internalNamePropertyChangedEventArgs = new PropertyChangedEventArgs("InternalName");
        private string _internalName;
        [DataMember()]
        public string InternalName
        {
            get { return _internalName; }
            set
            {
                if (this._internalName != value)
                {
                    this._internalName = value;
                    RaisePropertyChanged(_internalNamePropertyChangedEventArgs);
                }
            }
        }
    }
}
