/*
 * Serializable record of one change to an Oxygen entity: the entity id and data type, the version,
 * who made the change, an optional message, a deletion flag and a publish date. Constructors
 * either wrap a bare user id or take a ready AdminUserDate, and the versioned overloads chain to
 * them. Version stays 0 when no version is given, and PublishDate starts null.
 */
using System;
using System.Runtime.Serialization;
namespace com.dranelio.oxygen.admin {
    using com.dranelio.business.admin;
    [DataContract]
    public class ChangeLog {
        [DataMember]
        public int OxygenId { get; private set; }

        [DataMember]
        public OxygenDataType DataType { get; private set; }

        [DataMember]
        public int Version { get; private set; }

        [DataMember]
        public AdminUserDate User { get; private set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool Deleted { get; set; }

        [DataMember]
        public DateTime? PublishDate { get; set; }

        public ChangeLog() {
            
        }

        public ChangeLog(OxygenDataType type, int oxygenId, int userId) {
            DataType = type;
            OxygenId = oxygenId;
            // A bare user id becomes a contactable whose NetsportId is that id.
            User = new AdminUserDate(new AdminUserContactable { NetsportId = userId });
            PublishDate = null;
        }

        public ChangeLog(OxygenDataType type, int oxygenId, int userId, int version) : this(type, oxygenId, userId) {
            Version = version;
        }

        public ChangeLog(OxygenDataType type, int oxygenId, AdminUserDate modificationInfo) {
            DataType = type;
            OxygenId = oxygenId;
            User = modificationInfo;
            PublishDate = null;
        }

        public ChangeLog(OxygenDataType type, int oxygenId, AdminUserDate modificationInfo, int version)
            : this(type, oxygenId, modificationInfo) {
            Version = version;
        }
    }

}
