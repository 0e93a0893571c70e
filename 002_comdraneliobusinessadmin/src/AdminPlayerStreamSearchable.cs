using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Business class for Admin entity Player Stream
    /// </summary>
    [DataContract]
    public class AdminPlayerStreamSearchable : AdminEntitySearchable
    {
        #region Constructors

        /// <summary>
        /// Fixes the data type to Ply_Stream, so this search always targets player streams.
        /// </summary>
        public AdminPlayerStreamSearchable(AdminLanguage language,AdminUserDate modificationInfo) : base(AdminDataType.Ply_Stream, language, modificationInfo) { }

        #endregion
    }
}
