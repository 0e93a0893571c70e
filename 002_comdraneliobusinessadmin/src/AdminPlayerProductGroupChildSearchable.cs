/*
 * Searchable form of the product-group child entity; its constructor adds no state and forwards
 * the child-group data-type tag, language and modification info to its base.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Business class for Admin entity ProductGroup
    /// </summary>
    [DataContract]
    public class AdminPlayerProductGroupChildSearchable : AdminEntitySearchable
    {
        #region Constructors

        public AdminPlayerProductGroupChildSearchable(AdminLanguage language,AdminUserDate modificationInfo) : base(AdminDataType.Ply_PrdGroupChild, language, modificationInfo) { }

        #endregion
    }
}
