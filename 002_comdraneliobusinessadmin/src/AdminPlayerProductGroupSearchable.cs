/*
 * Declares a data-contract searchable entity that hands the Ply_PrdGroup data type, language and
 * modification info to its base.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin {
    [DataContract]
    public class AdminPlayerProductGroupSearchable : AdminEntitySearchable {
        public AdminPlayerProductGroupSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Ply_PrdGroup, language, modificationInfo) {
        }
    
    }
}
