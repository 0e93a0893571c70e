/*
 * Marks the channel entity as searchable by handing the base searchable type a fixed channel
 * data-type tag plus the caller's language and modification info.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Business class for Admin entity Channel
    /// </summary>
    [DataContract]
    public class AdminPlayerChannelSearchable : AdminEntitySearchable
    {
        #region Constructors

        public AdminPlayerChannelSearchable(AdminLanguage language,AdminUserDate modificationInfo) : base(AdminDataType.Ply_Channel, language, modificationInfo) { }

        #endregion
    }
}
