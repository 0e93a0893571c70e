using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Fixes the data type to List for every instance.
    /// </summary>
    [DataContract]
    public class AdminListSearchable : AdminEntitySearchable
    {
        public AdminListSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.List, language, modificationInfo)
        {
        }
    }
}
