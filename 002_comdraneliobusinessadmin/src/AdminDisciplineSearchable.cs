/*
 * Declares the searchable admin entity for disciplines, passing AdminDataType.Discipline with the
 * given language and modification info to AdminEntitySearchable.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminDisciplineSearchable : AdminEntitySearchable
    {
        #region Constructor

        public AdminDisciplineSearchable( AdminLanguage language, AdminUserDate modificationInfo) 
            : base(AdminDataType.Discipline, language, modificationInfo)
        {

        }

        #endregion
    }
}
