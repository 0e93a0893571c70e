using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// AdminStreamItem is the dedicated Data classe for Live Tool
    /// </summary>
    [DataContractAttribute]
    public class AdminStreamItem : BaseAdminPropertyChanged
    {
        /// <summary>
        /// StreamURL
        /// </summary>
        [DataMemberAttribute]
        public string Url { get; set; }
        /// <summary>
        /// Is it a wowza URL ?
        /// </summary>
        [DataMemberAttribute]
        public bool? IsWowza { get; set; }
        /// <summary>
        /// The Slot ID (associated to Format, Channel etc...)
        /// </summary>
        [DataMemberAttribute]
        public int SlotID { get; set; }
        /// <summary>
        /// Name of the Slot
        /// </summary>
        [DataMemberAttribute]
        public string SlotName { get; set; }
        /// <summary>
        /// FormatID for the URL
        /// </summary>
        [DataMemberAttribute]
        public int FormatID { get; set; }
        /// <summary>
        /// Is the URL Free or Premium content only
        /// </summary>
        [DataMemberAttribute]
        public bool IsFree { get; set; }
        /// <summary>
        /// ChannelId,  For which Channel the URL have to be played.
        /// </summary>
        [DataMemberAttribute]
        public int ChannelId { get; set; }

        /// <summary>
        /// Like AdminGeoBlocking, these auto-properties raise no change notification when set.
        /// </summary>
        public AdminStreamItem()
            : base()
        {

        }
    }
}
