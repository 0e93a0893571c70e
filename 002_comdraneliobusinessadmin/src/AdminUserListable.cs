/*
 * Data-contract user list entry whose only job is fixing the base data type to User.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin {
    [DataContract]
    public class AdminUserListable : AdminEntityListable {
        public AdminUserListable() : base(AdminDataType.User) { }
    }
}
