/*
 * Searchable admin record built with the Country data type and marked for data contract
 * serialization.
 */
using System.Runtime.Serialization;



namespace com.dranelio.business.admin
{
	[DataContractAttribute()]
    public class AdminCountrySearchable : AdminEntitySearchable
    {
		#region Constructors

        /// <summary>
        /// Callers cannot choose the data type; only the language and modification info pass on to
        /// the base.
        /// </summary>
        public AdminCountrySearchable(AdminLanguage language, AdminUserDate modificationInfo) : base(AdminDataType.Country, language, modificationInfo)
        {
        }

        #endregion
    }
}
