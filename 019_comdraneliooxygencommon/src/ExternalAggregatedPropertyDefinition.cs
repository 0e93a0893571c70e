/*
 * Property definition whose value is gathered from several zones. It carries the aggregator helper
 * that decides which zones qualify and reads their values, along with the aggregation kind.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace com.dranelio.oxygen.common
{
    [Serializable]
    [DataContract]
    public class ExternalAggregatedPropertyDefinition : ExternalBasePropertyDefinition
    {
        [DataMember]
        [XmlElement]
        public BasePropertyAggregatorHelper PropertyAggregatorHelper { get; set; }

        [DataMember]
        [XmlElement]
        public AggregatedPropertyType AggregatedPropertyType { get; set; }

        /// <summary>
        /// Starts with a zone key for this provider and id -1, which ExternalZoneKey reports as
        /// shared.
        /// </summary>
        public ExternalAggregatedPropertyDefinition(ZoneProvider provider)
            : base(provider)
        {
        }

        /// <summary>
        /// The base copy constructor copies the common fields and builds a fresh ZoneKey, then the
        /// aggregation kind is copied here.
        /// </summary>
        public ExternalAggregatedPropertyDefinition(ExternalAggregatedPropertyDefinition source)
            : base(source)
        {
            AggregatedPropertyType = source.AggregatedPropertyType;
        }
    }
}
