/*
 * A searchable record for a city that adds no members. Its constructor only fixes the data type to
 * City and forwards the language and modification info to the base.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminCitySearchable : AdminEntitySearchable
    {
        #region Constructors

        public AdminCitySearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.City, language, modificationInfo)
        {
        }

        #endregion Constructors
    }
}
