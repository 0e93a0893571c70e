/*
 * Declares the searchable admin entity for matches, passing AdminDataType.Match with the language
 * and modification info to AdminEntityCommentsDeactivable.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminMatchSearchable : AdminEntityCommentsDeactivable
    {
        #region Constructor

        public AdminMatchSearchable(AdminLanguage language, AdminUserDate modificationInfo) 
            : base(AdminDataType.Match, language, modificationInfo)
        {

        }

        #endregion
    }
}
