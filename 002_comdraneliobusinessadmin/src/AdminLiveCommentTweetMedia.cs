/*
 * Describes one media item attached to a tweet through an order number, a media type and a URL.
 * Each setter raises a change notification only when its value actually changes.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.business.admin {

        /// <summary>
        /// Represents a TweetMedia in a <see cref="AdminLiveCommentTweet"></see>
        /// </summary>
        /// 
        /// <latest-version>1.0.0</latest-version>
        [DataContract]
        public class AdminLiveCommentTweetMedia : BaseAdminPropertyChanged {

                /// <summary>
                /// Event args built once and shared by all media items; each name must match the
                /// property it reports.
                /// </summary>
                private static readonly PropertyChangedEventArgs _orderPropertyChangedEventArgs = new PropertyChangedEventArgs("Order");
                private static readonly PropertyChangedEventArgs _typeMediaPropertyChangedEventArgs = new PropertyChangedEventArgs("TypeMedia");
                private static readonly PropertyChangedEventArgs _urlPropertyChangedEventArgs = new PropertyChangedEventArgs("Url");

                /// <summary>
                /// Defaults to 0, so several media items created without an explicit order all
                /// share order 0.
                /// </summary>
                private int _order;
                private TwitterMediaType _typeMedia;
                private string _url;

                /// <summary>
                /// Creates a new instance of <see cref="AdminLiveCommentTweetMedia"/>
                /// </summary>
                public AdminLiveCommentTweetMedia() {

                }

                /// <summary>
                /// Gets or sets the position in the list of medias
                /// </summary>
                ///
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public int Order {
                        get { return _order; }
                        set {
                                // The setter accepts any int, including negative values and values
                                // already used by another media item in the same tweet. Nothing in
                                // this class checks them against the others.
                                if (_order != value) {
                                        _order = value;
                                        RaisePropertyChanged(_orderPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Gets or sets the type of the media <see cref="TwitterMediaType"/> 
                /// </summary>
                ///
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public TwitterMediaType TypeMedia {
                        get { return _typeMedia; }
                        set {
                                // Compared by enum value. A new media item holds the enum's
                                // default until TypeMedia is set.
                                if (_typeMedia != value) {
                                        _typeMedia = value;
                                        RaisePropertyChanged(_typeMediaPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Gets or sets the media url when found
                /// </summary>
                ///
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string Url {
                        get { return _url; }
                        set {
                                // String comparison is by content. Url stays null until a value is
                                // assigned, and nothing here validates its format.
                                if (_url != value) {
                                        _url = value;
                                        RaisePropertyChanged(_urlPropertyChangedEventArgs);
                                }
                        }
                }
        }
}
