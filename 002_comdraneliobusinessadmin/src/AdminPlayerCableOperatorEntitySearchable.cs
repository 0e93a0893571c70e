/*
 * Subclass of AdminEntitySearchable that adds no members and fixes the base data type to
 * AdminDataType.Ply_CableOperator, forwarding language and modification info unchanged.
 */
#region

using System.Runtime.Serialization;
using com.dranelio.enums;

#endregion

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminPlayerCableOperatorEntitySearchable : AdminEntitySearchable
    {
        public AdminPlayerCableOperatorEntitySearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Ply_CableOperator, language, modificationInfo)
        {
        }
    }
}
