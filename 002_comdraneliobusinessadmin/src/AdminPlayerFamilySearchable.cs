using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Business class for Admin entity Player Family
    /// </summary>
    [DataContract]
    public class AdminPlayerFamilySearchable : AdminEntitySearchable
    {
        #region Constructors

        /// <summary>
        /// Fixes the data type to Ply_Family, so this search always targets player familys.
        /// </summary>
        public AdminPlayerFamilySearchable(AdminLanguage language,AdminUserDate modificationInfo) : base(AdminDataType.Ply_Family, language, modificationInfo) { }

        #endregion
    }
}
