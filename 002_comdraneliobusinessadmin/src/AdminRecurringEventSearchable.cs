/*
 * Fixes the data type to AdminDataType.RecurringEvent and passes language and modification info on
 * to AdminEntitySearchable.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminRecurringEventSearchable : AdminEntitySearchable
    {
        public AdminRecurringEventSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.RecurringEvent, language, modificationInfo)
        {
        }    
    }
}
