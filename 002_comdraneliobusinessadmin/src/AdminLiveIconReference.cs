using System.Runtime.Serialization;

namespace com.dranelio.business.admin {

        /// <summary>
        /// Represents a live icon reference in the admin (wraps only the id).
        /// </summary>
        /// 
        /// <latest-version>1.0.0</latest-version>
        [DataContract]
        public class AdminLiveIconReference : AdminEntityReference {

                /// <summary>
                /// Creates a param-less instance of <see cref="AdminLiveIconReference"/>.
                /// </summary>
                /// 
                /// <latest-version>1.0.0</latest-version>
                public AdminLiveIconReference()
                        : base(AdminDataType.LiveIcon) {
                }
        }
}
