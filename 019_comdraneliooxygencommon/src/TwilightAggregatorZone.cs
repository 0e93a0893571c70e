/*
 * A zone whose type always gains the Aggregate flag once assigned, and which lists aggregated
 * property definitions. It is converted by wrapping the base zone's external entity and adding
 * each converted definition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace com.dranelio.oxygen.common
{
    [Serializable]
    [DataContract]
    public class TwilightAggregatorZone : TwilightZone
    {
        private ZoneType _zoneType;

        [DataMember, XmlElement]
        public override ZoneType ZoneType 
        {
            get { return _zoneType; }
            // Each set ORs Aggregate in, so it cannot be cleared here: setting Menu (1) stores 9.
            // Until a set happens the field is Classic (0).
            set { _zoneType = value | ZoneType.Aggregate; }
        }

        [DataMember, XmlElement]
        public List<TwilightAggregatedPropertyDefinition> AggregatedProperties { get; set; }

        public override ExternalZone ToExternalEntity(ZoneProvider provider)
        {
            // Select throws on a null AggregatedProperties list, so it must be assigned before
            // conversion.
            return new ExternalAggregatorZone(base.ToExternalEntity(provider))
            {
                AggregatedProperties = this.AggregatedProperties.Select(prop => prop.ToExternalEntity(provider)).ToList()
            };
        }
    }
}
