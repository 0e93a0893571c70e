namespace com.dranelio.business.admin {
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Linq.Expressions;
    using com.dranelio.charon;
    using com.dranelio.toolkit;
    using com.dranelio.url.v6;
    using com.dranelio.enums;
    using com.dranelio.logging;

    /// <summary>
    /// Contains informations about VideoPlaylistItem.
    /// </summary>
    [DataContract]
    public class VideoPlaylistItem :
        BaseAdminPropertyChanged,
        IComparable<VideoPlaylistItem>
    {
        /// <summary>
        /// PropertyChangedEventArgs related to Uri <see cref="PropertyChangedEventArgs"/>.
        /// </summary>
        private static readonly PropertyChangedEventArgs _urlPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Uri");

        /// <summary>
        /// Private member corresponding to Uri <see cref="Uri"/>.
        /// </summary>
        private string _uri;

        /// <summary>
        /// Gets or sets a the Uri.
        /// </summary>
        [DataMember]
        public string Uri
        {
            get { return _uri; }

            set
            {
                // The event is raised only when the value really changes, so setting the same
                // value again triggers no listener.
                if (_uri != value)
                {
                    _uri = value;
                    RaisePropertyChanged(_urlPropertyChangedEventArgs);
                }
            }
        }

        /// <summary>
        /// PropertyChangedEventArgs related to Order <see cref="PropertyChangedEventArgs"/>.
        /// </summary>
        private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs =
            new PropertyChangedEventArgs("Order");

        /// <summary>
        /// Private member corresponding to Order <see cref="Order"/>.
        /// </summary>
        private int _order;

        /// <summary>
        /// Gets or sets a the Order.
        /// </summary>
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

        /// <summary>
        /// Playlist items sort by Order alone, so two items with the same Order compare as equal
        /// and their relative position after sorting is not fixed. Uri plays no part in the
        /// comparison.
        /// </summary>
        public int CompareTo(VideoPlaylistItem other)
        {
            return Order.CompareTo(other.Order);
        }
    }
}
