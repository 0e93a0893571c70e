using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    /// <summary>
    /// Story alert sent to mobile apps. Unset ids hold 0 and unset dates hold DateTime.MinValue.
    /// Constructors are skipped on deserialization, so Associations and Partners may be null there.
    /// </summary>
    [DataContract]
    public class AdminNotificationStory
    {
        #region Constructor

        /// <summary>
        /// New instances start with empty, non-null Associations and Partners lists.
        /// </summary>
        public AdminNotificationStory()
        {
            Associations = new List<AssociationForNotification>();
            Partners = new List<AdminPartner>();
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Netsport Id.
        /// </summary>
        [DataMember]
        public Int32 StoryId { get; set; }

        /// <summary>
        /// Language
        /// </summary>
        [DataMember]
        public AdminLanguage Language { get; set; }

        /// <summary>
        /// Sport Id
        /// </summary>
        [DataMember]
        public Int32 SportId { get; set; }

        /// <summary>
        /// Topic Id
        /// </summary>
        [DataMember]
        public Int32 TopicId { get; set; }

        /// <summary>
        /// AlertType
        /// </summary>
        [DataMember]
        public MobileAlertType MobileAlertType { get; set; }

        /// <summary>
        /// is this story a video
        /// </summary>
        [DataMember]
        public bool IsVideo { get; set; }

        /// <summary>
        /// Sport Name
        /// </summary>
        [DataMember]
        public string SportName { get; set; }

        /// <summary>
        /// Event Name
        /// </summary>
        [DataMember]
        public String EventName { get; set; }

        /// <summary>
        /// Story title.
        /// </summary>
        [DataMember]
        public String Title { get; set; }

        /// <summary>
        /// Event Date
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Last Update Date
        /// </summary>
        [DataMember]
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// Netsport Type of id
        /// </summary>
        [DataMember]
        public List<AssociationForNotification> Associations { get; set; }

        /// <summary>
        /// Partners
        /// </summary>
        [DataMember]
        public List<AdminPartner> Partners { get; set; }

        /// <summary>
        /// Notification Date
        /// </summary>
        [DataMember]
        public DateTime NotificationDate { get; set; }
        #endregion Properties
    }
}
