/*
 * Common fields of a zone property definition, serialized both as a data contract and as XML:
 * identity, the owning zone's key, names, and type and display metadata. Each constructor leaves
 * ZoneKey non-null. The parameterless and provider constructors use id -1, and the copy
 * constructor builds a new key.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace com.dranelio.oxygen.common
{
    [Serializable]
    [DataContract]
    public class ExternalBasePropertyDefinition
    {
        [DataMember]
        [XmlElement]
        public int Id { get; set; }

        [DataMember]
        [XmlElement]
        public ExternalZoneKey ZoneKey { get; set; }

        [DataMember]
        [XmlElement]
        public string PublicKey { get; set; }

        [DataMember]
        [XmlElement]
        public string Name { get; set; }

        [DataMember]
        [XmlElement]
        public string NameInZone { get; set; }

        [DataMember]
        [XmlElement]
        public string Description { get; set; }

        [DataMember]
        [XmlElement]
        public string PropertyType { get; set; }

        [DataMember]
        [XmlElement]
        public PropertyDisplayOption DisplayOption { get; set; }

        public ExternalBasePropertyDefinition()
        {
            // Id -1 makes ZoneKey.IsShared true until a real zone key is assigned. XmlSerializer
            // needs this parameterless form.
            ZoneKey = new ExternalZoneKey(ZoneProvider.None, -1);
        }

        public ExternalBasePropertyDefinition(ZoneProvider provider)
        {
            // Same as above, but the provider is known up front.
            ZoneKey = new ExternalZoneKey(provider, -1);
        }

        public ExternalBasePropertyDefinition(ExternalBasePropertyDefinition source)
        {
           Id = source.Id;
           // A new key object, so later changes to this key's Provider or Id don't reach the
           // source.
           ZoneKey = new ExternalZoneKey(source.ZoneKey);
           PublicKey = source.PublicKey;
           Name = source.Name;
           NameInZone = source.NameInZone;
           Description = source.Description;
           PropertyType = source.PropertyType;
           DisplayOption = source.DisplayOption;
        }
    }
}
