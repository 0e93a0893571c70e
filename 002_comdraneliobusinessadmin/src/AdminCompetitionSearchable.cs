/*
 * Exposes competition records to search by tagging the shared searchable base with the Competition
 * data type.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContractAttribute()]
    public class AdminCompetitionSearchable : AdminEntitySearchable
    {
        #region Constructors

        public AdminCompetitionSearchable(AdminLanguage language, AdminUserDate modificationInfo) : base(AdminDataType.Competition, language, modificationInfo) { }

        #endregion
    }
}
