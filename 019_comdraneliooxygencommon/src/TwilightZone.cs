/*
 * Serializable description of a Twilight zone: names, paths, categories, type flags, accepted mime
 * types, properties, query parameters and contexts. The XmlInclude and SoapInclude attributes let
 * the XML serializers read and write the dual and aggregator subclasses wherever a TwilightZone is
 * declared. ToExternalEntity is virtual, and the subclasses call it first and then wrap its result
 * with their extra fields. The zone's Id, and therefore its ExternalZoneKey, is a hash of Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using com.dranelio.enums;


namespace com.dranelio.oxygen.common
{
    [Serializable]
    [DataContract]
    [XmlInclude(typeof(TwilightDualZone))]
    [SoapInclude(typeof(TwilightDualZone))]
    [XmlInclude(typeof(TwilightAggregatorZone))]
    [SoapInclude(typeof(TwilightAggregatorZone))]
    public class TwilightZone
    {
        [DataMember, XmlElement]
        public string Name { get; set; }
        [DataMember, XmlElement]
        public string Description { get; set; }
        [DataMember, XmlElement]
        public bool IsHead { get; set; }
        [DataMember, XmlElement]
        public bool IsDynamic { get; set; }
        [DataMember, XmlElement]
        public string PathInfo { get; set; }
        [DataMember, XmlElement]
        public string Category { get; set; }
        [DataMember, XmlElement]
        public string SubCategory { get; set; }
        /// <summary>
        /// Virtual so the aggregator subclass can force the Aggregate flag on assignment.
        /// </summary>
        [DataMember, XmlElement]
        public virtual ZoneType ZoneType { get; set; }
        [DataMember, XmlArray]
        public List<MimeType> AcceptedMimeType { get; set; }
        [DataMember, XmlArray]
        public List<TwilightZonePropertyDefinition> Properties { get; set; }
        [DataMember, XmlArray]
        public List<string> QueryParams { get; set; }
        [DataMember, XmlArray]
        public List<TypeNu> AvailableContexts { get; set; }
        [DataMember, XmlElement]
        public AggregatedProperty AggregatedProperty { get; set; }
        /// <summary>
        /// Computed from Name on each read. Renaming a zone changes the Id used in its external
        /// key.
        /// </summary>
        public int Id { get { return HashCodeHelper.GetHashCode(Name); } }
        /// <summary>
        /// These checks treat a null list as accepting nothing. A zone listing Html and Json
        /// answers true to both.
        /// </summary>
        public bool IsHtmlZone { get { return AcceptedMimeType != null && AcceptedMimeType.Contains(MimeType.Html); } }
        public bool IsRssZone { get { return AcceptedMimeType != null && AcceptedMimeType.Contains(MimeType.Rss); } }
        public bool IsXmlZone { get { return AcceptedMimeType != null && AcceptedMimeType.Contains(MimeType.Xml); } }
        public bool IsJsonZone { get { return AcceptedMimeType != null && AcceptedMimeType.Contains(MimeType.Json); } }

        /// <summary>
        /// Category is always written as "Twilight" rather than the Category property, and
        /// IsDynamic is not carried over. Properties must be non-null because Select throws on
        /// null. The element type is TwilightZonePropertyDefinition, so the definition's
        /// ToExternalEntity runs even for TwilightZoneProperty items, and their Value is not
        /// included. The mime, query and context lists are passed by reference.
        /// </summary>
        public virtual ExternalZone ToExternalEntity(ZoneProvider provider)
        {
            return new ExternalZone()
            {
                Key = new ExternalZoneKey(provider, Id),
                Name = Name,
                Description = Description,
                IsHead = IsHead,
                PathInfo = PathInfo,
                Category = "Twilight",
                SubCategory = SubCategory,
                ZoneType = ZoneType,
                AggregatedProperty = AggregatedProperty,
                AcceptedMimeType = AcceptedMimeType,
                Properties = Properties.Select(prop => prop.ToExternalEntity(provider)).ToList(),
                QueryParams = QueryParams,
                AvailableContexts = AvailableContexts
            };
        }

    }

}
