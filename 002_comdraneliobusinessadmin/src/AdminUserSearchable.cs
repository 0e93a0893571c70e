/*
 * Fixes the searchable entity type to User; callers pass only the language and modification info,
 * and no members are added.
 */
using System.Runtime.Serialization;
using com.dranelio.toolkit;
using com.dranelio.enums;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminUserSearchable : AdminEntitySearchable
    {
        #region Contructor
        public AdminUserSearchable( AdminLanguage language, AdminUserDate modificationInfo)
            : base( AdminDataType.User, language, modificationInfo) 
        {
        }
        #endregion
    }
}
