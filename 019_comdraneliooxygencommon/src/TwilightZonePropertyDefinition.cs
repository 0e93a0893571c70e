/*
 * Describes one zone property: its names, type, initial value, sharing, zone binding and display
 * option, with Id hashed from Name. PublicName picks between the stored public name and Name
 * depending on sharing and binding. The copy constructor and ToExternalEntity move these fields
 * into a new definition or into an ExternalZonePropertyDefinition.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.common
{
    public enum PropertyDisplayOption
    {
        None,
        NotEditable,
        Invisible
    }

    [Serializable]
    [DataContract]
    public class TwilightZonePropertyDefinition : IPropertyDefinition
    {
        /// <summary>
        /// Public field, serialized in both XML and data-contract form. It is read through
        /// PublicName only for shared properties bound to a zone.
        /// </summary>
        [XmlElement, DataMember]
        public string _publicName;
        public int Id { get { return HashCodeHelper.GetHashCode(Name); }}
        [DataMember, XmlElement]
        public string Name { get; set; }
        [DataMember, XmlElement]
        public string NameInZone { get; set; }

        public string PublicName
        {
            // IsShared true with ZoneId 5 returns _publicName, which may be null. IsShared true
            // with ZoneId -1 returns Name, and IsShared false always returns Name.
            get { return IsShared && ZoneId != -1 ? _publicName : Name; }
        }

        [DataMember, XmlElement]
        public string Description { get; set; }
        [DataMember, XmlElement]
        public string PropertyType { get; set; }
        [DataMember, XmlElement]
        public string InitialValue { get; set; }
        [DataMember, XmlElement]
        public bool IsShared { get; set; }
        [DataMember, XmlElement]
        public int ZoneId { get; set; }
        [XmlIgnore]
        public PropertySerializationOption XslSerializationOption { get; set; }
        [DataMember, XmlElement]
        public PropertyDisplayOption DisplayOption { get; set; }

        /// <summary>
        /// ZoneId -1 means unbound, which also makes PublicName fall back to Name.
        /// </summary>
        public TwilightZonePropertyDefinition()
        {
            ZoneId = -1;
        }

        /// <summary>
        /// Copies every serialized member, including _publicName. XslSerializationOption is not
        /// copied and starts at AppendAsAttribute (0).
        /// </summary>
        public TwilightZonePropertyDefinition(TwilightZonePropertyDefinition source)
        {
            Name = source.Name;
            NameInZone = source.NameInZone;
            PropertyType = source.PropertyType;
            Description = source.Description;
            IsShared = source.IsShared;
            InitialValue = source.InitialValue;
            ZoneId = source.ZoneId;
            _publicName = source._publicName;
            DisplayOption = source.DisplayOption;
        }

        /// <summary>
        /// PublicKey is filled from NameInZone, not from PublicName. XslSerializationOption is not
        /// carried over, and ZoneId -1 goes into the key unchanged.
        /// </summary>
        public ExternalZonePropertyDefinition ToExternalEntity(ZoneProvider provider)
        {
            return new ExternalZonePropertyDefinition(provider)
            {
                Id = Id
                , ZoneKey = new ExternalZoneKey(provider, ZoneId)
                , Name = Name
                , PublicKey = NameInZone
                , NameInZone = NameInZone
                , Description = Description
                , PropertyType = PropertyType
                , DisplayOption = DisplayOption
                , IsShared = IsShared
                , InitialValue = InitialValue
            };
        }

    }
}
