/*
 * Subclass of AdminEntitySearchable that adds no members and fixes the base data type to
 * AdminDataType.Ply_BroadcastingTemplate, forwarding language and modification info unchanged.
 */
#region Using Directives

using System.Runtime.Serialization;
using com.dranelio.enums;

#endregion

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminPlayerBroadcastingTemplateSearchable : AdminEntitySearchable
    {
        #region Constructors
        public AdminPlayerBroadcastingTemplateSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Ply_BroadcastingTemplate, language, modificationInfo)
        {
        }
        #endregion
    }
}
