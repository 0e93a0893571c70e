/*
 * A searchable record for a channel that adds no members. Its constructor only fixes the data type
 * to Channel and forwards the language and modification info to the base.
 */
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AdminChannelSearchable : AdminEntitySearchable
    {
        #region Constructor

        public AdminChannelSearchable(AdminLanguage language, AdminUserDate modificationInfo)
            : base(AdminDataType.Channel, language, modificationInfo)
        {
        }

        #endregion Constructor
    }
}
