/*
 * Represents one promotion in an ordered list, with title, description, thumbnail picture, link,
 * position and a modified flag, and each property raises a notification only when its value
 * changes. Items sort by Order through both CompareTo overloads. An edit session keeps a snapshot
 * in EditCopy: BeginEdit takes it, CancelEdit copies it back and discards it, and EndEdit only
 * discards it, so changes made in between stay. The copy constructor and the snapshot both clone
 * the link but share the picture object with the source.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminPromotionListItem : BaseAdminPropertyChanged, IComparable, IComparable<AdminPromotionListItem>, IAdminMovableListItem
    {
        private static readonly PropertyChangedEventArgs _titlePropertyChangedEventArgs = new PropertyChangedEventArgs("Title");
        /// <summary>
        /// gets or sets the title of the promotion
        /// </summary>
        [DataMember]
        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                if (this._title != value)
                {
                    this._title = value;
                    this.RaisePropertyChanged(_titlePropertyChangedEventArgs);
                }
            }
        }
        private string _title;

        private static readonly PropertyChangedEventArgs _descriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("Description");
        [DataMember]
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                if (this._description != value)
                {
                    this._description = value;
                    this.RaisePropertyChanged(_descriptionPropertyChangedEventArgs);
                }
            }
        }
        private string _description;

        private static readonly PropertyChangedEventArgs _picturePropertyChangedEventArgs = new PropertyChangedEventArgs("Picture");
        [DataMember]
        public AdminPictureThumbnail Picture
        {
            get
            {
                return this._picture;
            }
            set
            {
                // The snapshot and any copies share this same thumbnail object, so changes made
                // inside it are not undone by CancelEdit.
                if (this._picture != value)
                {
                    this._picture = value;
                    this.RaisePropertyChanged(_picturePropertyChangedEventArgs);
                }
            }
        }
        private AdminPictureThumbnail _picture;

        private static readonly PropertyChangedEventArgs _linkPropertyChangedEventArgs = new PropertyChangedEventArgs("Link");
        [DataMember]
        public AdminPromotionListItemLink Link
        {
            get
            {
                return this._link;
            }
            set
            {
                if (this._link != value)
                {
                    this._link = value;
                    this.RaisePropertyChanged(_linkPropertyChangedEventArgs);
                }
            }
        }
        private AdminPromotionListItemLink _link;

        private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs = new PropertyChangedEventArgs("Order");
        [DataMember]
        public int Order
        {
            get
            {
                return _order;
            }
            set
            {
                // Order is the sort key for both CompareTo overloads, so changing it moves the
                // item when the list is sorted again.
                if (_order != value)
                {
                    _order = value;
                    this.RaisePropertyChanged(_orderPropertyChangedEventArgs);
                }
            }
        }
        private int _order;

        private static readonly PropertyChangedEventArgs _editCopyPropertyChangedEventArgs = new PropertyChangedEventArgs("EditCopy");
        public AdminPromotionListItem EditCopy
        {
            get
            {
                return _editCopy;
            }
            // Only this class and its subclasses can set the snapshot; other code can only read
            // it.
            protected set
            {
                if (value != _editCopy)
                {
                    _editCopy = value;
                    this.RaisePropertyChanged(_editCopyPropertyChangedEventArgs);
                }
            }
        }
        private AdminPromotionListItem _editCopy;

        /// <summary>
        /// Default Ctor
        /// </summary>
        public AdminPromotionListItem()
        {
            // A new item gets a fresh link object, so BeginEdit and the copy constructor can call
            // Link.Clone on it.
            this.Link = new AdminPromotionListItemLink();
        }

        /// <summary>
        /// Secondary Ctor use for cloning
        /// </summary>
        /// <param name="item"></param>
        public AdminPromotionListItem(AdminPromotionListItem item)
        {
            // Copies through the setters; EditCopy is not carried over, so the new item starts
            // outside any edit session.
            this.Title = item.Title;
            this.Description = item.Description;
            this.Picture = item.Picture;
            // The link is cloned so that editing the copy's link leaves the source's link
            // unchanged, while Picture above stays shared.
            this.Link = item.Link.Clone();
            this.Order = item.Order;
            this.IsModified = item.IsModified;
        }

        private static readonly PropertyChangedEventArgs _isModifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsModified");
        [DataMember]
        public bool IsModified
        {
            get
            {
                return this._isModified;
            }
            set
            {
                if (this._isModified != value)
                {
                    this._isModified = value;
                    this.RaisePropertyChanged(_isModifiedPropertyChangedEventArgs);
                }
            }
        }
        private bool _isModified;

        /// <summary>
        /// CompareTo between two AdminPromotionListItem using the order
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // A null argument or one of another type throws instead of returning a result, so a
            // list holding either cannot be sorted through the non-generic interface.
            if (obj != null)
            {
                AdminPromotionListItem item = obj as AdminPromotionListItem;
                if (item != null)
                {
                    return this.CompareTo(item);
                }
                else
                {
                    throw new ArgumentException(String.Format("Trying to Compare an AdminPromotionListItem with an instance of type {0}. Which is not supported.", obj.GetType()));
                }
            }
            else
            {
                throw new ArgumentNullException("obj");
            }
        }

        /// <summary>
        /// CompareTo between two AdminPromotionListItem using the order
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(AdminPromotionListItem other)
        {
            // Delegates to int.CompareTo: for Orders 2 and 5 the result is negative, and equal
            // Orders give zero, which leaves their relative position to the sorting algorithm.
            return this.Order.CompareTo(other.Order);
        }

        #region IEditableObject Members

        /// <summary>
        /// starts the edition process.
        /// A copy of the current state of this instance is made
        /// This copy will serve 
        ///     1 to cancel the current modifications.
        ///     2 as a snapshot to update the values to the server. In this case, EndEdit should also be called to remove the temporary copy.
        /// </summary>
        public void BeginEdit()
        {
            // Calling BeginEdit again before EndEdit or CancelEdit replaces the snapshot with the
            // current state and loses the earlier one; assigning EditCopy raises its own
            // notification.
            EditCopy = new AdminPromotionListItem();
            // The copy's private fields are written directly, so the snapshot raises no
            // notifications of its own while it is filled.
            EditCopy._title = this.Title;
            EditCopy._description = this.Description;
            EditCopy._picture = this.Picture;
            // The link is cloned so that later edits to this item's link leave the snapshot
            // unchanged.
            EditCopy._link = this.Link.Clone();
            EditCopy._order = this.Order;
            EditCopy._isModified = this.IsModified;
        }

        /// <summary>
        /// Cancels the current modification and discards the temporary copy
        /// </summary>
        public void CancelEdit()
        {
            // Without a prior BeginEdit there is nothing to restore, and the call only clears
            // EditCopy.
            if (EditCopy != null)
            {
                // Restoring goes through the setters, so each field that changed during the edit
                // raises one notification and unchanged fields raise none.
                this.Title = EditCopy.Title;
                this.Description = EditCopy.Description;
                this.Picture = EditCopy.Picture;
                // The snapshot's cloned link object itself becomes this item's link and replaces
                // the link that was edited.
                this.Link = EditCopy.Link;
                this.Order = EditCopy.Order;
                this.IsModified = EditCopy.IsModified;
            }

            EditCopy = null;
        }

        /// <summary>
        ///  End the edit process, discarding the snapshot
        /// </summary>
        public void EndEdit()
        {
            // The current values stand as the result of the edit; only the snapshot is dropped.
            EditCopy = null;
        }

        #endregion
    }
}
