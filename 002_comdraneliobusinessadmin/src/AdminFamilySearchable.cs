/*
 * Searchable admin record built with the Family data type and marked for data contract
 * serialization.
 */
using System.Runtime.Serialization;



namespace com.dranelio.business.admin
{
	[DataContractAttribute()]
    public class AdminFamilySearchable : AdminEntitySearchable
    {
		#region Constructors

        /// <summary>
        /// Callers cannot choose the data type; only the language and modification info pass on to
        /// the base.
        /// </summary>
        public AdminFamilySearchable(AdminLanguage language, AdminUserDate modificationInfo) : base(AdminDataType.Family, language, modificationInfo)
        {
        }

        #endregion
    }
}
