/*
 * Holds a tweet shown inside a live comment. It stores the URL, plain and HTML text, author
 * fields, date, a verified flag, the retweeting user and a list of media items. Each settable
 * property raises a change notification only when its new value differs from the stored one, and
 * the element type is fixed to Tweet. Clone copies every value into a new tweet. The new tweet
 * gets a media list of its own, but that list still refers to the same media objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.business.admin {

        /// <summary>
        /// Represent a Tweet in a <see cref="IAdminLiveComment"></see>
        /// </summary>
        /// 
        /// <latest-version>1.0.0</latest-version>
        [DataContract]
        public class AdminLiveCommentTweet : BaseAdminPropertyChanged, IAdminLiveCommentElement {
                /// <summary>
                /// Ten event-args objects, one for each notifying property, built once and shared
                /// by all tweets. Each string must equal its property's name, or listeners that
                /// match on the name will miss the change.
                /// </summary>
                private static readonly PropertyChangedEventArgs _urlPropertyChangedEventArgs = new PropertyChangedEventArgs("Url");
                private static readonly PropertyChangedEventArgs _textPropertyChangedEventArgs = new PropertyChangedEventArgs("Text");
                private static readonly PropertyChangedEventArgs _userPropertyChangedEventArgs = new PropertyChangedEventArgs("User");
                private static readonly PropertyChangedEventArgs _datePropertyChangedEventArgs = new PropertyChangedEventArgs("Date");
                private static readonly PropertyChangedEventArgs _userNamePropertyChangedEventArgs = new PropertyChangedEventArgs("UserName");
                private static readonly PropertyChangedEventArgs _verifiedPropertyChangedEventArgs = new PropertyChangedEventArgs("Verified");
                private static readonly PropertyChangedEventArgs _imageProfileUrlPropertyChangedEventArgs = new PropertyChangedEventArgs("ImageProfileUrl");
                private static readonly PropertyChangedEventArgs _userRetweetPropertyChangedEventArgs = new PropertyChangedEventArgs("UserRetweet");
                private static readonly PropertyChangedEventArgs _htmlTextPropertyChangedEventArgs = new PropertyChangedEventArgs("HtmlText");
                private static readonly PropertyChangedEventArgs _mediasPropertyChangedEventArgs = new PropertyChangedEventArgs("Medias");

                private string _url;
                private string _text;
                private string _user;
                /// <summary>
                /// DateTime defaults to DateTime.MinValue, so a tweet whose Date was never set
                /// reports that value.
                /// </summary>
                private DateTime _date;
                private string _userName;
                /// <summary>
                /// False until set, so a new tweet reads as unverified.
                /// </summary>
                private bool _verified;
                private string _imageProfileUrl;
                private string _userRetweet;
                private string _htmlText;
                /// <summary>
                /// Null until assigned, so a new tweet has no media list at all rather than an
                /// empty one. A cloned tweet's list holds the same media instances as the
                /// original's, so changing a media's Order through the clone also changes it on the
                /// original.
                /// </summary>
                private List<AdminLiveCommentTweetMedia> _medias;

                /// <summary>
                /// Creates a new instance of <see cref="AdminLiveCommentTweet"/>
                /// </summary>
                public AdminLiveCommentTweet() {
                }

                /// <summary>
                /// The kind is constant and has no DataMember, so it is not serialized and cannot
                /// differ between tweets.
                /// </summary>
                public AdminLiveCommentElementType Type {
                        get { return AdminLiveCommentElementType.Tweet; }
                }
                /// <summary>
                /// The medias in the tweets
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public List<AdminLiveCommentTweetMedia> Medias {
                        get { return _medias; }
                        set {
                                // This is a reference comparison. Assigning a new list raises a
                                // change, but adding, removing or reordering items in the current
                                // list raises nothing from this property.
                                if (_medias != value) {
                                        _medias = value;
                                        RaisePropertyChanged(_mediasPropertyChangedEventArgs);
                                }
                        }
                }
                /// <summary>
                /// Url of the tweet
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string Url {
                        get { return _url; }
                        set {
                                // String comparison is by content, so an equal URL raises nothing,
                                // while null and the empty string count as different.
                                if (_url != value) {
                                        _url = value;
                                        RaisePropertyChanged(_urlPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Text of the tweet
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string Text {
                        get { return _text; }
                        set {
                                // Text and HtmlText are separate fields, and setting one never
                                // updates the other.
                                if (_text != value) {
                                        _text = value;
                                        RaisePropertyChanged(_textPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// User of the tweet
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string User {
                        get { return _user; }
                        set {
                                // User and UserName are stored independently, and nothing in this
                                // class derives one from the other.
                                if (_user != value) {
                                        _user = value;
                                        RaisePropertyChanged(_userPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Date of the tweet
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public DateTime Date {
                        get { return _date; }
                        set {
                                // DateTime equality compares ticks only. So assigning the same
                                // instant with a different Kind counts as no change, and the
                                // stored Kind stays as it was.
                                if (_date != value) {
                                        _date = value;
                                        RaisePropertyChanged(_datePropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// User name of the tweet author
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string UserName {
                        get { return _userName; }
                        set {
                                if (_userName != value) {
                                        _userName = value;
                                        RaisePropertyChanged(_userNamePropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Whether the tweet author is verified
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public bool Verified {
                        get { return _verified; }
                        set {
                                // Setting false on a new tweet raises nothing, because false is
                                // already the default.
                                if (_verified != value) {
                                        _verified = value;
                                        RaisePropertyChanged(_verifiedPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Url of the author's profile image
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string ImageProfileUrl {
                        get { return _imageProfileUrl; }
                        set {
                                // Held as a plain string like the other URLs in this class, with
                                // no format check.
                                if (_imageProfileUrl != value) {
                                        _imageProfileUrl = value;
                                        RaisePropertyChanged(_imageProfileUrlPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// User who retweeted
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string UserRetweet {
                        get { return _userRetweet; }
                        set {
                                // Null when unset. The setter raises when the value changes
                                // between null and a name in either direction.
                                if (_userRetweet != value) {
                                        _userRetweet = value;
                                        RaisePropertyChanged(_userRetweetPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Html text of the tweet
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string HtmlText {
                        get { return _htmlText; }
                        set {
                                // Clone copies this value through the setter together with Text,
                                // so a cloned tweet keeps both forms of the text.
                                if (_htmlText != value) {
                                        _htmlText = value;
                                        RaisePropertyChanged(_htmlTextPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Make a clone of the object.
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                public IAdminLiveCommentElement Clone() {
                        // All data members are carried to the clone; Medias gets its own list.
                        return new AdminLiveCommentTweet {
                                Url = Url,
                                Text = Text,
                                User = User,
                                Date = Date,
                                UserName = UserName,
                                Verified = Verified,
                                ImageProfileUrl = ImageProfileUrl,
                                UserRetweet = UserRetweet,
                                HtmlText = HtmlText,
                                Medias = Medias == null ? null : new List<AdminLiveCommentTweetMedia>(Medias)
                        };
                }
        }
}
