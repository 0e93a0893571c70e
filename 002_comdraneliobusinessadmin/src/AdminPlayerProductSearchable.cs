using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Business class for Admin entity Player Product
    /// </summary>
    [DataContract]
    public class AdminPlayerProductSearchable : AdminEntitySearchable
    {
        #region Constructors

        /// <summary>
        /// Fixes the data type to Ply_Product, so this search always targets player products.
        /// </summary>
        public AdminPlayerProductSearchable(AdminLanguage language,AdminUserDate modificationInfo) : base(AdminDataType.Ply_Product, language, modificationInfo) { }

        #endregion
    }
}
