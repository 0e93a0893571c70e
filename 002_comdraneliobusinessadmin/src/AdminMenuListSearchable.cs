/*
 * Subclass of AdminEntitySearchable that adds no members and only fixes the data type to
 * AdminDataType.Menu, passing language and modification info through to the base.
 */
#region

using System.Runtime.Serialization;
using com.dranelio.enums;

#endregion

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminMenuListSearchable : AdminEntitySearchable  
    {
        public AdminMenuListSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Menu, language, modificationInfo)
        {
        }
    }
}
