/*
 * Searchable entry for video groups; it adds nothing to the base except fixing the data type to
 * AdminDataType.VodGroup.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminVodGroupSearchable : AdminEntitySearchable
    {        
        public AdminVodGroupSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.VodGroup, language, modificationInfo)
        {
        }
    }
}
