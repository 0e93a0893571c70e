using System.Runtime.Serialization;

namespace com.dranelio.business.admin {
        /// <summary>
        /// Represents a live icon in the admin.
        /// </summary>
        /// 
        /// <latest-version>1.0.0</latest-version>
        [DataContract]
        public class AdminLiveIcon {

                /// <summary>
                /// Gets or sets the live icon netsportd
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public int NetsportId { get; set; }

                /// <summary>
                /// Gets or sets icon description
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string Description { get; set; }

                /// <summary>
                /// Gets or Sets the icon url.
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public string Url { get; set; }

                /// <summary>
                /// The livecomment icon category the icon belongs to
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                [DataMember]
                public AdminLiveIconCategory Category { get; set; }

                /// <summary>
                /// Gets or sets if the icon is used hightLight livecomment.
                /// </summary>
                /// 
                /// <latest-version>1.8.2</latest-version>
                [DataMember]
                public bool IsHighlight { get; set; }

                /// <summary>
                /// Returns a <see cref="string"/> that represents the current <see cref="AdminLiveIcon"/>.
                /// </summary>
                /// <returns>A <see cref="string"/> that represents the current <see cref="AdminLiveIcon"/></returns>
                /// 
                /// <latest-version>1.0.0</latest-version>
                public override string ToString() {
                        // string.Format writes null Url or Description as empty text.
                        return string.Format("LiveIcon ID: {0} Url: {1} Description: {2}", NetsportId, Url, Description);
                }
        }
}
