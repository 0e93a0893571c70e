/*
 * Searchable admin record built with the Label data type and marked for data contract
 * serialization.
 */
using System.Runtime.Serialization;



namespace com.dranelio.business.admin
{
	[DataContractAttribute()]
    public class AdminLabelSearchable : AdminEntitySearchable
    {
		#region Constructors

        /// <summary>
        /// Callers cannot choose the data type; only the language and modification info pass on to
        /// the base.
        /// </summary>
        public AdminLabelSearchable(AdminLanguage language, AdminUserDate modificationInfo) : base(AdminDataType.Label, language, modificationInfo)
        {
        }

        #endregion
    }
}
