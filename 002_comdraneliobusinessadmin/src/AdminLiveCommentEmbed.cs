/*
 * Describes an embedded external item inside a live comment through three values: a title, a URL
 * and an embed type. Each of these raises a change notification only when its value actually
 * changes. The element type is fixed to ExternalEmbed, and Clone builds a new embed holding the
 * same three values.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.enums;

namespace com.dranelio.business.admin {

        /// <summary>
        /// Represent an embed in a <see cref="IAdminLiveComment"></see>
        /// </summary>
        /// 
        /// <latest-version>1.0.0</latest-version>
        [DataContract]
        public class AdminLiveCommentEmbed : BaseAdminPropertyChanged, IAdminLiveCommentElement {

                /// <summary>
                /// Pre-built event args shared by every embed, so raising a change allocates
                /// nothing; each string must equal its property's name.
                /// </summary>
                private static readonly PropertyChangedEventArgs _titlePropertyChangedEventArgs = new PropertyChangedEventArgs("Title");
                private static readonly PropertyChangedEventArgs _urlPropertyChangedEventArgs = new PropertyChangedEventArgs("Url");
                private static readonly PropertyChangedEventArgs _typeEmbedPropertyChangedEventArgs = new PropertyChangedEventArgs("TypeEmbed");

                private string _title;
                private string _url;
                private EmbedType _typeEmbed;

                /// <summary>
                /// Creates a new instance of <see cref="AdminLiveCommentEmbed"/>
                /// </summary>
                public AdminLiveCommentEmbed() {
                }

                /// <summary>
                /// The class fixes the element kind rather than storing it. It has no DataMember,
                /// so it is not serialized and cannot differ between embeds.
                /// </summary>
                public AdminLiveCommentElementType Type {
                        get { return AdminLiveCommentElementType.ExternalEmbed; }
                }

                /// <summary>
                /// Title of the embed
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string Title {
                        get { return _title; }
                        set {
                                // String != compares contents, so setting an equal title raises
                                // nothing, while going from null to the empty string does raise.
                                if (_title != value) {
                                        _title = value;
                                        RaisePropertyChanged(_titlePropertyChangedEventArgs);
                                }
                        }
                }
                /// <summary>
                /// Url of the embed
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string Url {
                        get { return _url; }
                        set {
                                if (_url != value) {
                                        _url = value;
                                        RaisePropertyChanged(_urlPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Type of the embed
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public EmbedType TypeEmbed {
                        get { return _typeEmbed; }
                        set {
                                // Enums are compared by value, and a new embed holds the enum's
                                // default value until TypeEmbed is set.
                                if (_typeEmbed != value) {
                                        _typeEmbed = value;
                                        RaisePropertyChanged(_typeEmbedPropertyChangedEventArgs);
                                }
                        }
                }

                /// <summary>
                /// Make a clone of the object.
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                public IAdminLiveCommentElement Clone(){
                        // Title and type are read from the fields and Url through its getter,
                        // which gives the same values because each getter returns its field
                        // unchanged. The initializer then runs the new object's setters, so only
                        // values that differ from the defaults raise changes.
                        return new AdminLiveCommentEmbed {
                                Title = _title,
                                Url = Url,
                                TypeEmbed = _typeEmbed
                        };
                }
        }
}
