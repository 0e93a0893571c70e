/*
 * Records one logged action and message for a video, identified by VideoNetsportId, with the time
 * it happened; all four values are DataMember properties.
 */
using System;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class VideoLogEntry
    {
        /// <summary>
        /// Stamps the entry with DateTime.Now, the local clock time at construction.
        /// </summary>
        public VideoLogEntry(int videoNetsportId, string action, string message)
            : this(videoNetsportId, action, message, DateTime.Now)
        {
        }

        public VideoLogEntry(int videoNetsportId, string action, string message, DateTime date)
        {
            this.VideoNetsportId = videoNetsportId;
            this.Action = action;
            this.Message = message;
            this.Date = date;
        }

        [DataMember]
        public int VideoNetsportId { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public DateTime Date { get; set; }

        public override string ToString()
        {
            // Only the id appears; action, message and date are left out.
            return "VideoNetsportId: " + VideoNetsportId;
        }
    }
}
