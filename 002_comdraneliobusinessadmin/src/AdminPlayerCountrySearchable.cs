/*
 * Marks the country entity as searchable by passing the base searchable type the country data-type
 * tag with the caller's language and modification info.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Business class for Admin entity Country
    /// </summary>
    [DataContract]
    public class AdminPlayerCountrySearchable : AdminEntitySearchable
    {
        #region Constructors

        public AdminPlayerCountrySearchable(AdminLanguage language,AdminUserDate modificationInfo) : base(AdminDataType.Ply_Country, language, modificationInfo) { }

        #endregion
    }
}
