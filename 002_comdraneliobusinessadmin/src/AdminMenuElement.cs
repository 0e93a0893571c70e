/*
 * Holds one entry of an admin menu tree as a serializable, change-notifying object: its id, parent
 * id, depth, order, label, layout flags and edit-state flags. Every property setter compares the
 * new value with the stored one. It calls RaisePropertyChanged from the base class only when they
 * differ, passing one of the shared static event-args objects at the bottom of the class. Equality
 * rests on UniqueId, a Guid generated for each constructed instance. CreateNew builds an element
 * from an AdminMenuItem by copying only its id.
 */
#region

using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.logging;

#endregion

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Only members marked [DataMember] take part in data-contract serialization.
    /// DataContractSerializer runs no constructors or field initializers when it deserializes, so a
    /// deserialized element gets its UniqueId, Label and MenuElementId from the serialized data
    /// rather than from the constructor or the -1 initializer.
    /// </summary>
    [DataContract]
    public class AdminMenuElement : BaseAdminPropertyChanged, IEquatable<AdminMenuElement>
    {
        #region Properties

        /// <summary>
        /// Starts at -1 rather than 0, so a constructed element that was never given an id can be
        /// told apart from one whose id is 0.
        /// </summary>
        private int _menuElementId = -1;
        [DataMember]
        public int MenuElementId
        {
            get { return _menuElementId; }
            set
            {
                // Setting the same value again is a no-op, with no field write and no
                // PropertyChanged event; for example, assigning 5 twice raises one event, and
                // every setter in this class follows the same pattern.
                if (_menuElementId != value)
                {
                    _menuElementId = value;

                    RaisePropertyChanged(_menuElementIdPropertyChangedEventArgs);
                }
            }
        }

        private int _parentId;
        [DataMember]
        public int ParentId
        {
            get { return _parentId; }
            set
            {
                if (_parentId != value)
                {
                    _parentId = value;

                    RaisePropertyChanged(_parentIdPropertyChangedEventArgs);
                }
            }
        }

        private int _depth;
        [DataMember]
        public int Depth
        {
            get { return _depth; }
            set
            {
                if (_depth != value)
                {
                    _depth = value;

                    RaisePropertyChanged(_depthPropertyChangedEventArgs);
                }
            }
        }

        private int _order;
        [DataMember]
        public int Order
        {
            get { return _order; }
            set
            {
                if (_order != value)
                {
                    _order = value;

                    RaisePropertyChanged(_orderPropertyChangedEventArgs);
                }
            }
        }

        private AdminMenuItemLabel _label;
        [DataMember]
        public AdminMenuItemLabel Label
        {
            get { return _label; }
            set
            {
                // AdminMenuItemLabel defines no operator, so != compares references here.
                // Assigning a different label object with identical text still raises the event,
                // while changing the text inside the current label does not pass through this
                // setter at all.
                if (_label != value)
                {
                    _label = value;

                    RaisePropertyChanged(_labelPropertyChangedEventArgs);
                }
            }
        }

        private bool _isVertical;
        [DataMember]
        public bool IsVertical
        {
            get { return _isVertical; }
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
            get { return _isHorizontal; }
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
            get { return _isOpenInNewWindow; }
            set
            {
                if (_isOpenInNewWindow != value)
                {
                    _isOpenInNewWindow = value;

                    RaisePropertyChanged(_isOpenInNewWindowPropertyChangedEventArgs);
                }
            }
        }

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

        private bool _isNew;
        [DataMember]
        public bool IsNew
        {
            get { return _isNew; }
            set
            {
                if (_isNew != value)
                {
                    _isNew = value;

                    RaisePropertyChanged(_isNewPropertyChangedEventArgs);
                }
            }
        }


        private Guid _uniqueId;
        [DataMember]
        public Guid UniqueId
        {
            get { return _uniqueId; }
            set
            {
                if (_uniqueId != value)
                {
                    _uniqueId = value;

                    RaisePropertyChanged(_uniqueIdPropertyChangedEventArgs);
                }
            }
        }

        private bool _isModified;
        [DataMember]
        public bool IsModified
        {
            get { return _isModified; }
            set
            {
                if (_isModified != value)
                {
                    _isModified = value;

                    RaisePropertyChanged(_isModifiedPropertyChangedEventArgs);
                }
            }
        }

        private bool _isParentModified;
        [DataMember]
        public bool IsParentModified
        {
            get { return _isParentModified; }
            set
            {
                if (_isParentModified != value)
                {
                    _isParentModified = value;

                    RaisePropertyChanged(_isParentModifiedPropertyChangedEventArgs);
                }
            }
        }
        #endregion

        #region Constructors

        public AdminMenuElement()
        {
            // A label is created up front so Label is non-null on a constructed element; backing
            // fields are written directly, so no event fires during construction.
            _label = new AdminMenuItemLabel();
            // Each construction draws a fresh Guid, and that is the only value Equals looks at.
            _uniqueId = Guid.NewGuid();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Compares UniqueId alone. Two elements built separately, both with MenuElementId 7, hold
        /// different Guids and are unequal, while an element whose UniqueId was set to another's
        /// equals it even if every other field differs.
        /// </summary>
        public bool Equals(AdminMenuElement other)
        {
            return UniqueId.Equals(other.UniqueId);
        }

        /// <summary>
        /// Builds a fresh element with a new Guid and an empty label, and writes the item's
        /// MenuItemId straight into the backing field, so no PropertyChanged event is raised.
        /// ParentId, Depth, Order and the flags keep their defaults of 0 and false.
        /// </summary>
        public static AdminMenuElement CreateNew(AdminMenuItem menuItem)
        {
            AdminMenuElement newMenuElement = new AdminMenuElement();
            newMenuElement._menuElementId = menuItem.MenuItemId;

            return newMenuElement;
        }
        #endregion
        #region PropChange

        /// <summary>
        /// One args object per property, created once and reused by every raise instead of
        /// allocating on each change. Each carries its property's name as a string, so renaming a
        /// property means updating the matching string here.
        /// </summary>
        private static readonly PropertyChangedEventArgs _menuElementIdPropertyChangedEventArgs = new PropertyChangedEventArgs("MenuElementId");

        private static readonly PropertyChangedEventArgs _parentIdPropertyChangedEventArgs = new PropertyChangedEventArgs("ParentId");

        private static readonly PropertyChangedEventArgs _depthPropertyChangedEventArgs = new PropertyChangedEventArgs("Depth");

        private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs = new PropertyChangedEventArgs("Order");

        private static readonly PropertyChangedEventArgs _labelPropertyChangedEventArgs = new PropertyChangedEventArgs("Label");

        private static readonly PropertyChangedEventArgs _isVerticalPropertyChangedEventArgs = new PropertyChangedEventArgs("IsVertical");

        private static readonly PropertyChangedEventArgs _isHorizontalPropertyChangedEventArgs = new PropertyChangedEventArgs("IsHorizontal");

        private static readonly PropertyChangedEventArgs _isOpenInNewWindowPropertyChangedEventArgs = new PropertyChangedEventArgs("IsOpenInNewWindow");

        private static readonly PropertyChangedEventArgs _modificationInfoPropertyChangedEventArgs = new PropertyChangedEventArgs("ModificationInfo");

        private static readonly PropertyChangedEventArgs _isNewPropertyChangedEventArgs = new PropertyChangedEventArgs("IsNew");

        private static readonly PropertyChangedEventArgs _uniqueIdPropertyChangedEventArgs = new PropertyChangedEventArgs("UniqueId");

        private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");

        private static readonly PropertyChangedEventArgs _isParentModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsParentModified");

        #endregion
    }
}
