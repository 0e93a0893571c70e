/*
 * Models one node of an editable menu tree sent over WCF. Each item holds its label, URL, display
 * flags, modification info and an ObservableCollection of child items, and a setter calls the
 * inherited RaisePropertyChanged when it changes a value. The copy constructor clones a whole
 * subtree with fresh UniqueIds, and Equals compares items by that UniqueId only.
 * FillListWithMenuItemsToSave walks the tree depth first, stamping Depth, Order and ParentId on
 * each child. It collects the items to persist, plus the unsaved ones (MenuItemId -1) whose
 * database ids must be filled in after saving.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Represents the basic attributes that define a Menu Item owned by the application.
    /// Meant to be consumed from WCF Service.
    /// </summary>    
    [DataContract]
    public class AdminMenuItem : BaseAdminPropertyChanged, IEquatable<AdminMenuItem>
    {
        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public AdminMenuItem()
        {
            // Items built in code start with an empty label, a fresh Guid and an empty child list.
            // The data contract serializer creates instances without running constructors or field
            // initializers, so deserialized items take these values, and MenuItemId, from the
            // message instead.
            _label = new AdminMenuItemLabel();
            _uniqueId = Guid.NewGuid();
            _children = new ObservableCollection<AdminMenuItem>();
        }
        /// <summary>
        /// Create constructor
        /// to be used to make a copy of an AdminMenuItem with its children
        /// </summary>
        /// <param name="source"></param>
        public AdminMenuItem(AdminMenuItem source) : this()
        {
            // The copy takes over the URL, flags, placement, ParentId and TypeUrl. It rebuilds
            // ModificationInfo as a new AdminUserDate and passes the label to the
            // AdminMenuItemLabel constructor. MenuItemId and UniqueId are not copied: the copy
            // keeps -1 and the Guid made by this(), so it is an unsaved item that Equals never
            // matches with its source. A null source throws on this first read.
            _url = source._url;
            _isHorizontal = source.IsHorizontal;
            _isOpenInNewWindow = source.IsOpenInNewWindow;
            _isDisplayStanding = source.IsDisplayStanding;
            _isVertical = source.IsVertical;
            _modificationInfo = source.ModificationInfo != null ? new AdminUserDate(source.ModificationInfo.User, source.ModificationInfo.Date) : null;
            Depth = source.Depth;
            Order = source.Order;
            ParentId = source.ParentId;
            TypeUrl = source.TypeUrl;
            _label = new AdminMenuItemLabel(source.Label);

            // Recurses through this same constructor, so the whole subtree is duplicated in source
            // order, with new Guids and ids of -1 throughout.
            foreach (AdminMenuItem child in source.Children)
            {
                _children.Add(new AdminMenuItem(child));
            }

        }
        #endregion

        /// <summary>
        /// static Property Changed Event Args
        /// </summary>
        #region static members
        private static readonly PropertyChangedEventArgs _menuItemIdPropertyChangedEventArgs = new PropertyChangedEventArgs("MenuItemId");
        /// <summary>
        /// One cached args object per property name, shared by all instances; the names must match
        /// the property names exactly for binding to see changes.
        /// </summary>
        private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs = new PropertyChangedEventArgs("Order");
        private static readonly PropertyChangedEventArgs _depthPropertyChangedEventArgs = new PropertyChangedEventArgs("Depth");
        private static readonly PropertyChangedEventArgs _modificationInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("ModificationInfo");
        private static readonly PropertyChangedEventArgs _labelPropertyChangedEventArgs = new PropertyChangedEventArgs("Label");
        private static readonly PropertyChangedEventArgs _urlPropertyChangedEventArgs = new PropertyChangedEventArgs("Url");
        private static readonly PropertyChangedEventArgs _typeUrlPropertyChangedEventArgs = new PropertyChangedEventArgs("TypeUrl");
        private static readonly PropertyChangedEventArgs _isVerticalPropertyChangedEventArgs = new PropertyChangedEventArgs("IsVertical");
        private static readonly PropertyChangedEventArgs _isHorizontalPropertyChangedEventArgs = new PropertyChangedEventArgs("IsHorizontal");
        private static readonly PropertyChangedEventArgs _isOpenInNewWindowPropertyChangedEventArgs = new PropertyChangedEventArgs("IsOpenInNewWindow");
        private static readonly PropertyChangedEventArgs _isDisplayStandingPropertyChangedEventArgs = new PropertyChangedEventArgs("IsDisplayStanding");
        private static readonly PropertyChangedEventArgs _uniqueIdPropertyChangedEventArgs = new PropertyChangedEventArgs("UniqueId");
        private static readonly PropertyChangedEventArgs _parentIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ParentId");
        private static readonly PropertyChangedEventArgs _isSelectedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsSelected");
        private static readonly PropertyChangedEventArgs _childrenPropertyChangedEventArgs = new PropertyChangedEventArgs("Children");
        private static readonly PropertyChangedEventArgs _domainIdPropertyChangedEventArgs = new PropertyChangedEventArgs("DomainId");
        private static readonly PropertyChangedEventArgs _domainEnabledPropertyChangedEventArgs = new PropertyChangedEventArgs("DomainEnabled");
        #endregion

        #region public members
        /// <summary>
        /// -1 marks an item not yet saved. FillListWithMenuItemsToSave uses it to collect items
        /// whose ids must be set after saving, and to withhold ParentId from their children.
        /// </summary>
        private int _menuItemId = -1;
        [DataMember]
        public int MenuItemId
        {
            get
            {
                return _menuItemId;
            }
            set
            {
                if (_menuItemId != value)
                {
                    _menuItemId = value;
                    RaisePropertyChanged(_menuItemIdPropertyChangedEventArgs);
                }
            }
        }

        private int? _parentId;
        [DataMember]
        public int? ParentId
        {
            get
            {
                return _parentId;
            }
            set
            {
                if (_parentId != value)
                {
                    _parentId = value;
                    RaisePropertyChanged(_parentIdPropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Order property enables the MenuItem to be displayed at a specific position
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// Order and Depth are plain auto-properties without [DataMember], so the data contract
        /// serializer does not send them and setting them raises no notification.
        /// FillListWithMenuItemsToSave assigns both.
        /// </summary>
        public int Depth { get; set; }
        private AdminUserDate _modificationInfo;
        [DataMember]
        public AdminUserDate ModificationInfo
        {
            get
            {
                return _modificationInfo;
            }
            set
            {

                if (_modificationInfo != value)
                {
                    _modificationInfo = value;
                    RaisePropertyChanged(_modificationInfoPropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Unique Id is used to identify an item of the menu while browsing this menu.
        /// This id has only a sense while manipulating the menu.
        /// It is used to insure to compare the same item and not another one having the same name.
        /// 
        /// </summary>
        private Guid _uniqueId;
        /// <summary>
        /// As a [DataMember], the Guid survives serialization, so a deserialized copy of an item
        /// still Equals the original.
        /// </summary>
        [DataMember]
        public Guid UniqueId
        {
            get
            {
                return _uniqueId;
            }
            set
            {
                if (_uniqueId != value)
                {
                    _uniqueId = value;
                    RaisePropertyChanged(_uniqueIdPropertyChangedEventArgs);
                }
            }
        }
        private AdminMenuItemLabel _label;

        [DataMember]
        public AdminMenuItemLabel Label
        {
            get
            {
                return _label;
            }
            set
            {

                if (_label != value)
                {
                    _label = value;
                    RaisePropertyChanged(_labelPropertyChangedEventArgs);
                }
            }
        }


        private string _url;
        [DataMember]
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {

                // String != compares content, so assigning an equal string from another instance
                // stores nothing and raises no event.
                if (_url != value)
                {
                    _url = value;
                    RaisePropertyChanged(_urlPropertyChangedEventArgs);
                }
            }
        }
        /// <summary>
        /// Internal is 0, so TypeUrl reads Internal until it is set.
        /// </summary>
        public enum TypeUrlStatus
        {
            Internal = 0,
            External = 1
        }
        private TypeUrlStatus _typeUrl;
        [DataMember]
        public TypeUrlStatus TypeUrl
        {
            get
            {
                return _typeUrl;
            }
            set
            {

                if (_typeUrl != value)
                {
                    _typeUrl = value;
                    RaisePropertyChanged(_typeUrlPropertyChangedEventArgs);
                }
            }
        }
        private bool _isVertical;
        [DataMember]
        public bool IsVertical
        {
            get
            {
                return _isVertical;
            }
            set
            {
                if (_isVertical != value)
                {
                    _isVertical = value;
                    RaisePropertyChanged(_isVerticalPropertyChangedEventArgs);
                }
            }
        }
        private bool _isHorizontal;
        [DataMember]
        public bool IsHorizontal
        {
            get
            {
                return _isHorizontal;
            }
            set
            {

                if (_isHorizontal != value)
                {
                    _isHorizontal = value;
                    RaisePropertyChanged(_isHorizontalPropertyChangedEventArgs);
                }

            }
        }
        private bool _isOpenInNewWindow;
        [DataMember]
        public bool IsOpenInNewWindow
        {
            get
            {
                return _isOpenInNewWindow;
            }
            set
            {

                if (_isOpenInNewWindow != value)
                {
                    _isOpenInNewWindow = value;
                    RaisePropertyChanged(_isOpenInNewWindowPropertyChangedEventArgs);
                }
            }
        }
        private bool _isDisplayStanding;
        [DataMember]
        public bool IsDisplayStanding
        {
            get
            {
                return _isDisplayStanding;
            }
            set
            {

                if (_isDisplayStanding != value)
                {
                    _isDisplayStanding = value;
                    RaisePropertyChanged(_isDisplayStandingPropertyChangedEventArgs);
                }
            }
        }
        #endregion

        private ObservableCollection<AdminMenuItem> _children;
        [DataMember]
        public ObservableCollection<AdminMenuItem> Children
        {
            
                get
                {
                    return _children;
                }
                set
                {
                    // Rejecting null keeps Children non-null for items built in code, which the
                    // copy constructor relies on when it iterates source.Children.
                    if (value == null)
                    {
                        throw new ArgumentNullException("Children");
                    }
                    if (_children != value)
                    {
                        _children = value;
                        RaisePropertyChanged(_childrenPropertyChangedEventArgs);
                    }
                }
            
        }

        #region utility
        public override string ToString()
        {
            // Falls back to "AdminMenuItem [undefined name]" when the label is null; otherwise it
            // uses the label's own ToString.
            return "AdminMenuItem [" + (_label!=null?_label.ToString():"undefined name") + "]";
        }

        /// <summary>
        /// Fills the list with this item and its descendants to be saved,
        /// setting their depth, order and parent id on the way.
        /// </summary>
        /// <param name="accu">list receiving the items to save</param>
        /// <param name="itemsWithIdToBeUpdated">list receiving the items without id yet</param>
        /// <param name="depth">depth of this item in the menu</param>
        public void FillListWithMenuItemsToSave(List<AdminMenuItem> accu, List<AdminMenuItem> itemsWithIdToBeUpdated, int depth)
        {
            // Depth is stamped before the check, so even an item left out of the save list records
            // its depth.
            Depth = depth;
            // Only an item at depth 0 is saved regardless of ParentId. Below it, ParentId is null
            // when the parent still had MenuItemId -1 as its loop ran, so the item waits until its
            // parent has an id.
            if (depth > 0 && ParentId == null)
            {
                // An item below the root whose parent has no id is not saved.
            }
            else
            {
                accu.Add(this);
                if (MenuItemId == -1)
                {
                    // This is an item to update with the Id in database after saving
                    itemsWithIdToBeUpdated.Add(this);
                }
            }
            // Guards an item whose _children was never assigned, because deserialization skips the
            // constructor and field initializers.
            if (Children != null)
            {
                // Order restarts at 0 for each parent, follows collection order and overwrites any
                // previous value: three children get 0, 1 and 2.
                Int32 order = 0;
                foreach (AdminMenuItem child in Children)
                {
                    child.Order = order++;
                    // Overwrites ParentId from this item's current id, or sets it to null while
                    // this item is still -1; the recursive call then leaves that child out.
                    child.ParentId = MenuItemId != -1?MenuItemId:(int?)null;

                    // Pre-order traversal. Take root id 5, with children A (id -1) and B (id 8),
                    // and C under A. Calling root with depth 0 gives accu [root, A, B] and
                    // itemsWithIdToBeUpdated [A]. C gets ParentId null, Depth 2 and Order 0, and
                    // is not added. Descendants of a skipped item are still visited and stamped.
                    child.FillListWithMenuItemsToSave(accu, itemsWithIdToBeUpdated, depth + 1);
                }
            }


        }
        #endregion

        #region IEquatable Members

        public bool Equals(AdminMenuItem other)
        {
            // Identity is the UniqueId alone, so two items with equal content but different Guids
            // differ. ObservableCollection's Contains, IndexOf and Remove use this through
            // EqualityComparer<T>.Default, so children are matched by Guid. other must not be
            // null, since it is dereferenced directly.
            return this.UniqueId.Equals(other.UniqueId);
        }

        #endregion
    }
}
