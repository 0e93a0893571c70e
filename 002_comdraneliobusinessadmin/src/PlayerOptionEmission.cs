/*
 * Plain serializable data contract for a named, described entry with Start and End times, using
 * auto-properties that raise no change notification.
 */
using System;
using System.Runtime.Serialization;

namespace com.dranelio.business.admin {
    [DataContract]
    public class PlayerOptionEmission {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime Start { get; set; }

        [DataMember]
        public DateTime End { get; set; }
    }
}
