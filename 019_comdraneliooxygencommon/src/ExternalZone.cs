/*
 * Common model of a zone from any provider, serialized both as a data contract and as XML.
 * ExternalDualZone and ExternalAggregatorZone are registered so they round-trip through this base
 * type. Identity is the Key alone: Equals and GetHashCode delegate to ExternalZoneKey, so two
 * zones with the same provider and id are equal whatever their other fields, and hashed
 * collections treat them as one. The Is…Zone properties derive the zone's kinds from
 * AcceptedMimeType.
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
    [XmlInclude(typeof(ExternalDualZone))]
    [SoapInclude(typeof(ExternalDualZone))]
    [XmlInclude(typeof(ExternalAggregatorZone))]
    [SoapInclude(typeof(ExternalAggregatorZone))]
    public class ExternalZone
    {
        [DataMember]
        [XmlElement]
        public ExternalZoneKey Key { get; set; }

        [DataMember]
        [XmlElement]
        public string PublicKey { get; set; }

        [DataMember]
        [XmlElement]
        public string Name { get; set; }

        [DataMember]
        [XmlElement]
        public string Description { get; set; }

        [DataMember]
        [XmlElement]
        public bool IsHead { get; set; }

        [DataMember]
        [XmlElement]
        public string PathInfo { get; set; }

        [DataMember]
        [XmlElement]
        public string Category { get; set; }

        [DataMember]
        [XmlElement]
        public string SubCategory { get; set; }

        /// <summary>
        /// Virtual so ExternalAggregatorZone can force its Aggregate flag on every assignment,
        /// including the one made by the copy constructor below.
        /// </summary>
        [DataMember]
        [XmlElement]
        public virtual ZoneType ZoneType { get; set; }

        /// <summary>
        /// Flags for which aggregated kinds this zone contributes to; CSSPropertyAggregatorHelper
        /// tests the Css bit.
        /// </summary>
        [DataMember]
        [XmlElement]
        public AggregatedProperty AggregatedProperty { get; set; }

        /// <summary>
        /// A zone can accept several MIME types at once, e.g. Ets zones accept both Html and React,
        /// so several Is…Zone properties can be true together.
        /// </summary>
        [DataMember]
        [XmlArray]
        public List<MimeType> AcceptedMimeType { get; set; }
        
        [DataMember]
        [XmlArray]
        public List<ExternalZonePropertyDefinition> Properties { get; set; }

        [DataMember]
        [XmlArray]
        public List<string> QueryParams { get; set; }

        [DataMember]
        [XmlArray]
        public List<TypeNu> AvailableContexts { get; set; }

        /// <summary>
        /// Each of these checks tolerates a null AcceptedMimeType and then reports false.
        /// </summary>
        public bool IsHtmlZone
        {
            get { return (AcceptedMimeType != null && AcceptedMimeType.Contains(MimeType.Html)); }
        }

        public bool IsRssZone
        {
            get { return (AcceptedMimeType != null && AcceptedMimeType.Contains(MimeType.Rss)); }
        }

        public bool IsXmlZone
        {
            get { return (AcceptedMimeType != null && AcceptedMimeType.Contains(MimeType.Xml)); }
        }

        public bool IsJsonZone
        {
            get { return (AcceptedMimeType != null && AcceptedMimeType.Contains(MimeType.Json)); }
        }

        public bool IsReactZone
        {
            get { return (AcceptedMimeType != null && AcceptedMimeType.Contains(MimeType.React)); }
        }

        public bool IsGraphqlZone
        {
            get { return (AcceptedMimeType != null && AcceptedMimeType.Contains(MimeType.Graphql)); }
        }

        /// <summary>
        /// Collections start empty so callers can add to them directly. Key is not created here and
        /// stays null until assigned.
        /// </summary>
        public ExternalZone()
        {
            AcceptedMimeType = new List<MimeType>();
            Properties = new List<ExternalZonePropertyDefinition>();
            QueryParams = new List<string>();
            AvailableContexts = new List<TypeNu>();
        }

        /// <summary>
        /// Requires the source's Key and all four lists to be non-null. The lists are new copies,
        /// and each property definition goes through its copy constructor, so editing the copy's
        /// lists or definitions leaves the source unchanged.
        /// </summary>
        public ExternalZone(ExternalZone source)
        {
            Key = new ExternalZoneKey(source.Key);
            Name = source.Name;
            PublicKey = source.PublicKey;
            Description = source.Description;
            IsHead = source.IsHead;
            PathInfo = source.PathInfo;
            Category = source.Category;
            SubCategory = source.SubCategory;
            ZoneType = source.ZoneType;
            AggregatedProperty = source.AggregatedProperty;
            AcceptedMimeType = source.AcceptedMimeType.ToList();
            Properties = source.Properties.Select(prop => new ExternalZonePropertyDefinition(prop)).ToList();
            QueryParams = source.QueryParams.ToList();
            AvailableContexts = source.AvailableContexts.ToList();
        }
        
        /// <summary>
        /// Only the key is compared, so a derived zone such as ExternalDualZone equals a plain
        /// ExternalZone with the same key.
        /// </summary>
        public override bool Equals(object obj)
        {
            var externalZone = obj as ExternalZone;
            return (externalZone != null && Key.Equals(externalZone.Key));
        }

        /// <summary>
        /// Consistent with Equals, the hash comes from the key alone.
        /// </summary>
        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }
    }
}
