/*
 * Zone that aggregates properties from other zones. It extends ExternalZone with a list of
 * aggregated property definitions and forces the Aggregate flag into its zone type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace com.dranelio.oxygen.common
{
    [Serializable]
    [DataContract]
    public class ExternalAggregatorZone : ExternalZone
    {
        public ExternalAggregatorZone()
        {
            AggregatedProperties = new List<ExternalAggregatedPropertyDefinition>();
        }

        /// <summary>
        /// The base copy constructor assigns ZoneType through the virtual property, so this
        /// override's setter runs and the copied type gains the Aggregate flag.
        /// </summary>
        public ExternalAggregatorZone(ExternalZone source)
            : base(source)
        {
            AggregatedProperties = new List<ExternalAggregatedPropertyDefinition>();
        }

        /// <summary>
        /// The aggregated property list is shared with the source by reference, not copied.
        /// </summary>
        public ExternalAggregatorZone(ExternalAggregatorZone source)
            : base(source)
        {
            AggregatedProperties = source.AggregatedProperties;
        }

        [DataMember]
        [XmlElement]
        public override ZoneType ZoneType
        {
            get { return base.ZoneType; }
            // Aggregate is OR-ed into every value set, so this property can never clear it:
            // setting Classic stores Classic | Aggregate.
            set { base.ZoneType = (value | ZoneType.Aggregate); }
        }

        [DataMember]
        [XmlElement]
        public List<ExternalAggregatedPropertyDefinition> AggregatedProperties { get; set; }
    }
}
