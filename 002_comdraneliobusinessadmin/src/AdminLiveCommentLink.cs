/*
 * Describes a link inside a live comment through a title, a description, a picture URL and an
 * admin link object. Each property raises a change only when its new value differs from the stored
 * one. The element type is fixed to Link. Clone copies the three strings and rebuilds the admin
 * link through the BaseAdminLink constructor that takes a link, so the copy never holds the same
 * link instance as the original.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin {

        /// <summary>
        /// Represent a Link in a <see cref="IAdminLiveComment"></see>
        /// </summary>
        /// 
        /// <latest-version>1.0.0</latest-version>
        [DataContract]
        public class AdminLiveCommentLink : BaseAdminPropertyChanged, IAdminLiveCommentElement {

                /// <summary>
                /// Event args created once and shared by every link; each name must match the
                /// property whose setter raises it.
                /// </summary>
                private static readonly PropertyChangedEventArgs _titlePropertyChangedEventArgs = new PropertyChangedEventArgs("Title");
                private static readonly PropertyChangedEventArgs _descriptionPropertyChangedEventArgs = new PropertyChangedEventArgs("Description");
                private static readonly PropertyChangedEventArgs _pictureUrlPropertyChangedEventArgs = new PropertyChangedEventArgs("PictureUrl");
                private static readonly PropertyChangedEventArgs _linkPropertyChangedEventArgs = new PropertyChangedEventArgs("Link");

                private string _title;
                private string _description;
                private string _pictureUrl;
                /// <summary>
                /// The admin link object behind the URL. Clone always builds a new one for the copy
                /// instead of sharing this instance.
                /// </summary>
                private BaseAdminLink _link;

                /// <summary>
                /// Creates a new instance of <see cref="AdminLiveCommentLink"/>
                /// </summary>
                public AdminLiveCommentLink() {
                }

                /// <summary>
                /// Constant kind Link, neither stored in a field nor marked as a data member.
                /// </summary>
                public AdminLiveCommentElementType Type {
                        get { return AdminLiveCommentElementType.Link; }
                }

                /// <summary>
                /// Title
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string Title {
                        get { return _title; }
                        set {
                                // String comparison is by content, so setting an equal title again
                                // raises nothing.
                                if (_title != value) {
                                        _title = value;
                                        RaisePropertyChanged(_titlePropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Decription content
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string Description {
                        get { return _description; }
                        set {
                                if (_description != value) {
                                        _description = value;
                                        RaisePropertyChanged(_descriptionPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// PictureUrl, the url of the link picture
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string PictureUrl {
                        get { return _pictureUrl; }
                        set {
                                // The picture URL is held only as a string here, and nothing in
                                // this class checks its format.
                                if (_pictureUrl != value) {
                                        _pictureUrl = value;
                                        RaisePropertyChanged(_pictureUrlPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// The admin link that represents the url
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public BaseAdminLink Link {
                        get { return _link; }
                        set {
                                // The guard skips the notification when the same link value is
                                // assigned again.
                                if (_link != value) {
                                        _link = value;
                                        RaisePropertyChanged(_linkPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Make a clone of the object.
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                public IAdminLiveCommentElement Clone() {
                        // Link goes through the BaseAdminLink constructor that takes the existing
                        // link, so the clone gets its own link object. The other three values are
                        // copied through the setters.
                        return new AdminLiveCommentLink {
                                PictureUrl = PictureUrl,
                                Title = Title,
                                Description = Description,
                                Link = new BaseAdminLink(Link)
                        };
                }
        }
}
