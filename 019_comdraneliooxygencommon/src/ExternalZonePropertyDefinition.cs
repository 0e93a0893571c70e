/*
 * Definition of one zone property. It adds sharing, an initial value as text and a resolved public
 * name to the base definition.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace com.dranelio.oxygen.common
{
    [Serializable]
    [DataContract]
    public class ExternalZonePropertyDefinition : ExternalBasePropertyDefinition
    {
        private string _publicName;

        [DataMember]
        [XmlElement]
        public bool IsShared { get; set; }

        [DataMember]
        [XmlElement]
        public string InitialValue { get; set; }

        [DataMember]
        [XmlElement]
        public string PublicName
        {
            // The stored name is returned only for a shared property bound to a real zone (ZoneKey
            // id not -1); otherwise Name is returned. For example, IsShared true with ZoneKey id
            // 12 returns _publicName, which is null if it was never set.
            get { return IsShared && !ZoneKey.IsShared ? _publicName : Name; }
            set { _publicName = value; }
        }

        public ExternalZonePropertyDefinition()
        {
        }

        public ExternalZonePropertyDefinition(ZoneProvider provider)
            : base(provider)
        {
        }

        public ExternalZonePropertyDefinition(ExternalZonePropertyDefinition source)
            : base(source)
        {
            IsShared = source.IsShared;
            // Copies the source's resolved PublicName, so a source that is not shared stores its
            // Name here.
            PublicName = source.PublicName;
            InitialValue = source.InitialValue;
        }
    }
}
