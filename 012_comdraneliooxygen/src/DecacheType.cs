using System.Runtime.Serialization;

namespace com.dranelio.oxygen
{
    /// <summary>
    /// Define how decache notification will be sent
    /// </summary>
    [DataContract]
    public enum DecacheType
    {
        /// <summary>
        /// Send notification Via ReceiverAdmin (OxygenAPI->HTTP->ReceiverAdmin) for a save operation
        /// </summary>
        [EnumMember]
        DecacheForSave = 1,

        /// <summary>
        /// Send notification Via TibcoAdmin (ReceiverAdmin->Tibco->OxygenAPI) for a publishing operation
        /// </summary>
        [EnumMember]
        DecacheForPublish = 2
    }
}
