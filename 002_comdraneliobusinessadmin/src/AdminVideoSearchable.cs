/*
 * Fixes the entity type to Video on the same base as stories, passing only the language and
 * modification info; it adds no members.
 */
using System.Runtime.Serialization;
using com.dranelio.toolkit;
using com.dranelio.enums;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminVideoSearchable : AdminEntityCommentsDeactivable
    {
        #region Contructor
        public AdminVideoSearchable( AdminLanguage language, AdminUserDate modificationInfo) : base( AdminDataType.Video, language, modificationInfo)
        {
        }
        #endregion
    }
}
