/*
 * Base class for admin-side entities that adds version, publication, change-log and directory
 * metadata on top of the base entity. It also gives subclasses a way to raise property-change
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.data;
using com.dranelio.enums;
using com.dranelio.toolkit;
using System.Xml.Serialization;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class BaseOxygenAdminEntity : BaseOxygenEntity, IOxygenAdminEntity, IOxygenEntity, INotifyPropertyChanged
    {
        /// <summary>
        /// Each metadata property is serialized by the data-contract serializer but skipped by
        /// XmlSerializer, so XML output leaves this metadata out.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public int? Version { get; set; }

        [DataMember]
        [XmlIgnore]
        public AdminUserDate PublicationInfo { get; set; }

        [DataMember]
        [XmlIgnore]
        public List<ChangeLog> ChangeLogs { get; set; }

        [DataMember]
        [XmlIgnore]
        public string ChangeLogMessage { get; set; }
        [DataMember]
        [XmlIgnore]
        public string Directory { get; set; }

        public BaseOxygenAdminEntity(OxygenDataType dataType) : base(dataType)
        {
        }

        /// <summary>
        /// XmlSerializer requires a public parameterless constructor.
        /// </summary>
        public BaseOxygenAdminEntity()
        {
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // The handler is null when nothing has subscribed, and invoking it then would throw
            // NullReferenceException.
            if (PropertyChanged != null)
                PropertyChanged(this, eventArgs);
        }
    }
}
