/*
 * Serializable tree node for admin lists, holding an id, a name, a localized entity, a sort order,
 * child items and deleted/modified flags. Each setter stores the new value and raises
 * PropertyChanged only when it differs from the current one. IsNew is computed from Id rather than
 * stored.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin {
    [DataContract]
    public class AdminListItem : BaseAdminPropertyChanged, IAdminListItem {
        /// <summary>
        /// Each event-args instance is created once per property and reused on every raise, so
        /// notifying allocates nothing. Its string must match the property name it reports.
        /// </summary>
        private static readonly PropertyChangedEventArgs _idPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Id");
        /// <summary>
        /// -1 is the marker for an item that has no id yet; IsNew tests for exactly this value.
        /// </summary>
        private int _id = -1;
        private static readonly PropertyChangedEventArgs _namePropertyChangedEventArgs =
            new PropertyChangedEventArgs("Name");
        private string _name;
        private static readonly PropertyChangedEventArgs _entityPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Entity");
        private IAdminLocalized _entity;
        private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Order");
        private short _order = 0;
        private static readonly PropertyChangedEventArgs _childrenPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Children");
        private ObservableCollection<AdminListItem> _children;
        private static readonly PropertyChangedEventArgs _isDeletedPropertyChangedEventArgs =
            new PropertyChangedEventArgs("IsDeleted");
        private bool _isDeleted = false;
        private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs =
            new PropertyChangedEventArgs("IsModified");
        private bool _isModified = false;

        /// <summary>
        /// Children starts as an empty collection, so callers can add items at once without
        /// creating one.
        /// </summary>
        public AdminListItem() {
            _children = new ObservableCollection<AdminListItem>();
        }

        [DataMember]
        public int Id {
            get { return _id; }
            set {
                if (_id != value) {
                    _id = value;
                    RaisePropertyChanged(_idPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public string Name {
            get { return _name; }
            set {
                // String != compares text, so assigning an equal string raises no event.
                if (_name != value) {
                    _name = value;
                    RaisePropertyChanged(_namePropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public IAdminLocalized Entity {
            get { return _entity; }
            set {
                // On an interface type != compares references, so assigning a different but equal
                // entity still raises Entity.
                if (_entity != value) {
                    _entity = value;
                    RaisePropertyChanged(_entityPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public short Order {
            get { return _order; }
            set {
                if (_order != value) {
                    _order = value;
                    RaisePropertyChanged(_orderPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public System.Collections.ObjectModel.ObservableCollection<AdminListItem> Children {
            get { return _children; }
            set {
                // Assigning null throws ArgumentNullException, so the setter can never clear the
                // collection.
                if (value == null) {
                    throw new ArgumentNullException("Children");
                }
                // Only swapping in a different collection instance raises Children. Adding to or
                // removing from the current collection is reported by the ObservableCollection's
                // own CollectionChanged instead.
                if (_children != value) {
                    _children = value;
                    RaisePropertyChanged(_childrenPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// IsDeleted and IsModified are plain flags. Nothing in this class sets them when other
        /// properties change.
        /// </summary>
        [DataMember]
        public bool IsDeleted {
            get { return _isDeleted; }
            set {
                if (_isDeleted != value) {
                    _isDeleted = value;
                    RaisePropertyChanged(_isDeletedPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public bool IsModified {
            get { return _isModified; }
            set {
                if (_isModified != value) {
                    _isModified = value;
                    RaisePropertyChanged(_isModifiedPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// IsNew is derived from Id and is not a DataMember, and it raises no event of its own. For
        /// example, Id -1 gives true; after Id = 42 it gives false, but only the Id change is
        /// notified.
        /// </summary>
        public bool IsNew {
            get { return _id == -1; }
        }
    }
}
