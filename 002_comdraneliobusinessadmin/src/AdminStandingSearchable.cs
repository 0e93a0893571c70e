/*
 * Fixes the data type to AdminDataType.Standing and passes language and modification info on to
 * AdminEntitySearchable.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminStandingSearchable : AdminEntitySearchable
    {
        public AdminStandingSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Standing, language, modificationInfo)
        {
        }
    }
}
