/*
 * Pairs an AdminDataType with an integer netsport id for serialization, both set through the
 * constructor; AdminNotificationStory keeps a list of these as its Associations.
 */
using System;
using System.Runtime.Serialization;
using com.dranelio.business.admin;

namespace com.dranelio.business.admin
{
    [DataContract]
    public class AssociationForNotification
    {
        [DataMember]
        public AdminDataType DataType { get; set; }

        [DataMember]
        public Int32 NetsportId { get; set; }

        public AssociationForNotification(AdminDataType dataType, int netsportId)
        {
            DataType = dataType;
            NetsportId = netsportId;
        }
    }
}
