/*
 * Holds one entity's placement settings on a prioritized page: partner, page priority, visibility
 * window, picture options, breadcrumb and twinning flags, sort order, an optional fixed position
 * and a checked flag. Each property setter compares the new value with the stored one. Only when
 * they differ does it store the value and pass a cached PropertyChangedEventArgs to the inherited
 * RaisePropertyChanged, so assigning an unchanged value raises nothing. The class is a data
 * contract whose KnownType list lets the serializer carry AdminPublicationPriority, AdminPartner
 * and AdminPagePriority instances. Order is the only property that validates its input.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using AdminPartner = com.dranelio.business.admin.AdminPartner;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// The KnownType entries register the derived AdminPublicationPriority and the member types
    /// with DataContractSerializer, so a subclass instance can be serialized where this type is
    /// declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AdminPublicationPriority))]
    [KnownType(typeof(AdminPartner))]
    [KnownType(typeof(AdminPagePriority))]
    public class AdminEntityPriority : BaseAdminPropertyChanged
    {
        /// <summary>
        /// Backing fields start at their defaults until a setter fills them: a null partner,
        /// DateTime.MinValue dates, false flags, the enum's default value, order 0 and no fixed
        /// position.
        /// </summary>
        private AdminPartner _adminPartner;
        private AdminPagePriority _pagePriority;
        private DateTime _visibilityStartDate;
        private DateTime _visibilityEndDate;
        private bool _hasPicture;
        private AdminPictureFormat _pictureFormat;
        private bool _hideBreadcrumb;
        private bool _isTwinned;
        private int _order;
        private int? _fixedPosition;
        private bool _isChecked; 

        [DataMember]
        public AdminPartner AdminPartner
        {
            get { return _adminPartner; }
            set
            {
                if (_adminPartner != value)
                {
                    _adminPartner = value;
                    RaisePropertyChanged(_adminPartnerPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public AdminPagePriority PagePriority
        {
            get { return _pagePriority; }
            set
            {
                if (_pagePriority != value)
                {
                    _pagePriority = value;
                    RaisePropertyChanged(_pagePriorityPropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public DateTime VisibilityStartDate
        {
            get { return _visibilityStartDate; }
            set
            {
                // DateTime inequality compares ticks, so reassigning the same moment raises no
                // event.
                if (_visibilityStartDate != value)
                {
                    _visibilityStartDate = value;
                    RaisePropertyChanged(_visibilityStartDatePropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public DateTime VisibilityEndDate
        {
            get { return _visibilityEndDate; }
            set
            {
                if (_visibilityEndDate != value)
                {
                    _visibilityEndDate = value;
                    RaisePropertyChanged(_visibilityEndDatePropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public bool HasPicture
        {
            get { return _hasPicture; }
            set
            {
                if (_hasPicture != value)
                {
                    _hasPicture = value;
                    RaisePropertyChanged(_hasPicturePropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public AdminPictureFormat PictureFormat
        {
            get { return _pictureFormat; }

            set
            {
                if (_pictureFormat != value)
                {
                    _pictureFormat = value;
                    RaisePropertyChanged(_pictureFormatPropertyChangedEventArgs);
                }
            }
        }
        [DataMember]
        public bool HideBreadcrumb
        {
            get { return _hideBreadcrumb; }
            set
            {
                if (_hideBreadcrumb != value)
                {
                    _hideBreadcrumb = value;
                    RaisePropertyChanged(_hideBreadcrumbPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public bool IsTwinned
        {
            get { return _isTwinned; }
            set
            {
                if (_isTwinned != value)
                {
                    _isTwinned = value;
                    RaisePropertyChanged(_isTwinnedPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int Order
        {
            get { return _order; }
            set
            {
                if (_order != value)
                {
                    // The range check sits inside the change test, so it runs only for a new
                    // value. Because _order starts at 0, zero is accepted and any negative value
                    // throws: new AdminEntityPriority(-1) throws from the constructor, while
                    // setting Order = 0 on a fresh instance raises nothing.
                    if (value < 0)
                    {
                        throw new ArgumentOutOfRangeException("Order", value, "Order must be positive");
                    }
                    _order = value;
                    RaisePropertyChanged(_orderPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public int? FixedPosition
        {
            get { return _fixedPosition; }
            set
            {
                // The int? comparison is lifted: null against null counts as unchanged, while null
                // to 3 or 3 to null counts as a change, so clearing the fixed position raises
                // FixedPosition.
                if (_fixedPosition != value)
                {
                    _fixedPosition = value;
                    RaisePropertyChanged(_fixedPositionPropertyChangedEventArgs);
                }
            }
        }

        [DataMember]
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    RaisePropertyChanged(_isCheckedPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// The order goes through the Order setter, so a negative value throws before the object is
        /// usable. A nonzero value raises the Order notification during construction, and an order
        /// of 0 matches the field default and raises nothing.
        /// </summary>
        public AdminEntityPriority(int order)
        {
            Order = order;
        }    

        /// <summary>
        /// Each property has one shared event-args instance, built once for the type and reused by
        /// every instance on each change, so no allocation happens per notification. The string
        /// must match the property name exactly for listeners that filter by name.
        /// </summary>
        private static readonly PropertyChangedEventArgs _adminPartnerPropertyChangedEventArgs = new PropertyChangedEventArgs("AdminPartner");
        private static readonly PropertyChangedEventArgs _pagePriorityPropertyChangedEventArgs = new PropertyChangedEventArgs("PagePriority");
        private static readonly PropertyChangedEventArgs _visibilityStartDatePropertyChangedEventArgs = new PropertyChangedEventArgs("VisibilityStartDate");
        private static readonly PropertyChangedEventArgs _visibilityEndDatePropertyChangedEventArgs = new PropertyChangedEventArgs("VisibilityEndDate");
        private static readonly PropertyChangedEventArgs _hasPicturePropertyChangedEventArgs = new PropertyChangedEventArgs("HasPicture");
        private static readonly PropertyChangedEventArgs _pictureFormatPropertyChangedEventArgs = new PropertyChangedEventArgs("PictureFormat");
        private static readonly PropertyChangedEventArgs _hideBreadcrumbPropertyChangedEventArgs = new PropertyChangedEventArgs("HideBreadcrumb");
        private static readonly PropertyChangedEventArgs _isTwinnedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsTwinned");
        private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs = new PropertyChangedEventArgs("Order");
        private static readonly PropertyChangedEventArgs _fixedPositionPropertyChangedEventArgs = new PropertyChangedEventArgs("FixedPosition");
        private static readonly PropertyChangedEventArgs _isCheckedPropertyChangedEventArgs = new PropertyChangedEventArgs("IsChecked");
    }
}
