/*
 * Subclass of AdminEntitySearchable that adds no members and fixes the base data type to
 * AdminDataType.Topic, forwarding language and modification info unchanged.
 */
#region Using Directives

using System.Runtime.Serialization;

using com.dranelio.enums;

#endregion

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminOffersSearchable : AdminEntitySearchable
    {
        #region Constructors

        public AdminOffersSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Topic, language, modificationInfo)
        {
        }
        #endregion
    }
}
