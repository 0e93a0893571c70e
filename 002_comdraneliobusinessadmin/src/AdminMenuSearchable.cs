/*
 * Subclass of AdminEntitySearchable that adds nothing beyond fixing the data type to
 * AdminDataType.Menu, the same type AdminMenuListSearchable passes.
 */
#region

using System.Runtime.Serialization;
using com.dranelio.enums;

#endregion

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminMenuSearchable : AdminEntitySearchable 
    {
        public AdminMenuSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Menu, language, modificationInfo)
        {
        }
    }
}
