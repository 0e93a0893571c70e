using System.ComponentModel;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin {
        /// <summary>
        /// Represents a live icon searchable element in the admin tools.
        /// 
        /// A searchable element is a <see cref="IAdminLocalized"/> entity meant to be stored in <see cref="AdminSearchLibrary"/>.
        /// </summary>
        /// 
        /// <latest-version>1.0.0</latest-version>
        [DataContract]
        public class AdminLiveIconSearchable : AdminEntitySearchable, IAdminThumbnailSearchable {

                /// <summary>
                /// One shared instance serves every raise, so no event-args object is allocated per
                /// change. Its string must match the property name exactly, or bindings listening
                /// for "Thumbnail" will not refresh.
                /// </summary>
                private static readonly PropertyChangedEventArgs _thumbnailPropertyChangedEventArgs = new PropertyChangedEventArgs("Thumbnail");

                /// <summary>
                /// Holds the value of <see cref="Thumbnail"/>.
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                protected string _thumbnail;

                /// <summary>
                /// Creates a new instance of <see cref="AdminLiveIconSearchable"/>.
                /// </summary>
                /// <param name="language">The language of the icon</param>
                /// <param name="modificationInfo">The user + date enum that tagged the modification of an entity, can be null</param>
                ///
                /// <latest-version>1.0.0</latest-version>
                public AdminLiveIconSearchable(AdminLanguage language, AdminUserDate modificationInfo)
                        : base(AdminDataType.LiveIcon, language, modificationInfo) {
                }

                /// <summary>
                /// Gets or sets the current icon thumbnail.
                /// Setting a different value than current will raise an update via <see cref="BaseAdminPropertyChanged"/>.
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string Thumbnail {
                        get { return _thumbnail; }
                        set {
                                // String != compares by value, so assigning an equal string does
                                // not raise a notification.
                                if (_thumbnail != value) {
                                        _thumbnail = value;
                                        RaisePropertyChanged(_thumbnailPropertyChangedEventArgs);
                                }
                        }
                }
        }
}
