/*
 * Fixes the searchable entity type to Venue; callers pass only the language and modification info,
 * and no members are added.
 */
using System.Runtime.Serialization;
using com.dranelio.toolkit;
using com.dranelio.enums;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminVenueSearchable : AdminEntitySearchable
    {
         #region Contructor
        public AdminVenueSearchable( AdminLanguage language, AdminUserDate modificationInfo): base( AdminDataType.Venue, language, modificationInfo)
        {
        }
        #endregion
    }
}
