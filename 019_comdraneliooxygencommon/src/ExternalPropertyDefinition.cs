/*
 * Two aggregator helpers decide whether a zone takes part in aggregation by masking a flag out of
 * its ExternalZone.AggregatedProperty. They then read the value under a fixed property name,
 * logging a warning when the zone does not supply it. TwilightAggregatedPropertyDefinition
 * describes one aggregated property, carries the helper to use, and converts itself into an
 * ExternalAggregatedPropertyDefinition for a given provider.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.common
{
    [XmlRoot("jsaggregatorhelper")]
    public class JavascriptPropertyAggregatorHelper : BasePropertyAggregatorHelper 
    {
        /// <summary>
        /// Masking isolates the one flag, so other bits do not matter. A zone with
        /// Labels|Javascript (3) passes because 3 &amp; 2 == 2, while a zone with only Css (4)
        /// fails because 4 &amp; 2 == 0.
        /// </summary>
        public override bool IsZoneOK(IOxygenServerZone zone)
        {
            return ((zone.ExternalZone.AggregatedProperty & AggregatedProperty.Javascript) == AggregatedProperty.Javascript);
        }

        public override string GetPropertyValue(IOxygenServerZone zone)
        {
            // A null result means the zone has no "JsFiles" value. The null is still returned
            // after the warning, so callers must handle it.
            string res = zone.GetPropertyValue("JsFiles");
            if (res == null)
                com.dranelio.logging.Log.Warn(string.Format("The zone {0} should expose JsFiles to be aggregated.", zone.ExternalZone.Name));
            return res;
        }
    }

    [XmlRoot("labelaggregatorhelper")]
    public class LabelPropertyAggregatorHelper : BasePropertyAggregatorHelper
    {
        public override bool IsZoneOK(IOxygenServerZone zone)
        {
            return ((zone.ExternalZone.AggregatedProperty & AggregatedProperty.Labels) == AggregatedProperty.Labels);
        }

        public override string GetPropertyValue(IOxygenServerZone zone)
        {
            // Same pattern as the JavaScript helper, reading "Labels". A missing value yields a
            // warning plus a null return.
            string res = zone.GetPropertyValue("Labels");
            if (res == null)
                com.dranelio.logging.Log.Warn(string.Format("The zone {0} should expose labels to be aggregated.", zone.ExternalZone.Name));
            return res;
        }
    }

    [Serializable]
    [DataContract]
    public class TwilightAggregatedPropertyDefinition : IPropertyDefinition
    {
        /// <summary>
        /// Recomputed from Name on every read. Definitions with equal names share an Id, and
        /// renaming one changes its Id.
        /// </summary>
        public int Id { get { return HashCodeHelper.GetHashCode(Name); } }
        [DataMember, XmlElement]
        public BasePropertyAggregatorHelper PropertyAggregatorHelper { get; set; }
        [DataMember, XmlElement]
        public string Name { get; set; }
        [DataMember, XmlElement]
        public string NameInZone { get; set; }
        [DataMember, XmlElement]
        public string Description { get; set; }
        [DataMember, XmlElement]
        public string PropertyType { get; set; }
        [DataMember, XmlElement]
        public int ZoneId { get; set; }
        [DataMember, XmlElement]
        public AggregatedPropertyType AggregatedPropertyType { get; set; }
        /// <summary>
        /// Fixed to NotEditable. It has no setter and no DataMember, so it is never stored, only
        /// passed on by ToExternalEntity.
        /// </summary>
        public PropertyDisplayOption DisplayOption
        {
            get { return PropertyDisplayOption.NotEditable; }
        }
        [XmlIgnore]
        public PropertySerializationOption XslSerializationOption { get; set; }
        /// <summary>
        /// ZoneId -1 marks a definition not bound to a zone. ToExternalEntity passes -1 into
        /// ExternalZoneKey unchanged.
        /// </summary>
        public TwilightAggregatedPropertyDefinition()
        {
            ZoneId = -1;
        }

        /// <summary>
        /// Copies Name, PropertyType, Description, AggregatedPropertyType and ZoneId only.
        /// NameInZone and PropertyAggregatorHelper start null, and XslSerializationOption starts at
        /// AppendAsAttribute.
        /// </summary>
        public TwilightAggregatedPropertyDefinition(TwilightAggregatedPropertyDefinition source)
        {
            Name = source.Name;
            PropertyType = source.PropertyType;
            Description = source.Description;
            AggregatedPropertyType = source.AggregatedPropertyType;
            ZoneId = source.ZoneId;
        }

        /// <summary>
        /// The helper object is handed over by reference, so the definition and the external entity
        /// share one helper instance.
        /// </summary>
        public ExternalAggregatedPropertyDefinition ToExternalEntity(ZoneProvider provider)
        {
            return new ExternalAggregatedPropertyDefinition(provider)
            {
                Id = Id
                , ZoneKey = new ExternalZoneKey(provider, ZoneId)
                , Name = Name
                , NameInZone = NameInZone
                , Description = Description
                , PropertyType = PropertyType
                , DisplayOption = DisplayOption
                , PropertyAggregatorHelper = PropertyAggregatorHelper
                , AggregatedPropertyType = AggregatedPropertyType
            };
        }
    }
}
