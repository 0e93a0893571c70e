using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.dranelio.url.v6;
using System.Xml.Serialization;
using com.dranelio.oxygen.common;
using com.dranelio.charon;
using System.Web;
using com.dranelio.logging;
using com.dranelio.url;
using com.dranelio.toolkit;
using com.dranelio.enums;
using com.dranelio.oxygen.server;

namespace com.dranelio.oxygen.admin
{
    /// <summary>
    /// Server zone context
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(OxygenServerDualZone))]
    [XmlInclude(typeof(OxygenServerAggregatorZone))]
    [XmlRoot("zone")]
    public class OxygenServerZone : BaseOxygenEntity, IOxygenContextualEntity, IOxygenServerZone
    {
        private const string S_HTTP = "http://";
        private const string S_HTTPS = "https://";

        /// <summary>
        /// Get or set the external zone definition
        /// </summary>
        [XmlIgnore]
        public virtual ExternalZone ExternalZone { get; set; }

        /// <summary>
        /// Get or set the cell name for dual zone, null for other zone type
        /// </summary>
        [XmlIgnore]
        public virtual string CellName { get; set; }

        /// <summary>
        /// Position in the cell
        /// </summary>
        [XmlIgnore]
        public virtual int Position { get; set; }

        /// <summary>
        /// Is dynamic (ie : load OxygenAPI dynamic for this zone)
        /// </summary>        
        [XmlIgnore]
        public virtual bool IsDynamic { get; set; }

        /// <summary>
        /// Mime type of the zone (required for Google and Aggregator zone)
        /// </summary>
        [XmlIgnore]
        public MimeType MimeType { get; private set; }

        /// <summary>
        /// Contextualize Fixed properties values for this zone in this domain
        /// </summary>
        [XmlIgnore]
        public List<OxygenServerZoneFixedProperty> FixedPropertiesValues { get; set; }

        /// <summary>
        /// Get or set the static context
        /// </summary>
        [XmlIgnore]
        public virtual Context Context { get; set; }

        /// <summary>
        /// Is Context override defined for this zone in this page
        /// </summary>
        [XmlIgnore]
        public Context ContextOverride { get; set; }

        /// <summary>
        /// Is  a context override defined for this zone in this page
        /// </summary>
        [XmlIgnore]
        public bool IsContextOverriden
        {
            get { return ContextOverride != null; }
        }

        /// <summary>
        /// Get or set the properties
        /// </summary>
        [XmlIgnore]
        public List<OxygenServerProperty> Properties { get; set; }

        /// <summary>
        /// Required Akamai properties : HttpResponse Origin and akamai option ( $(akacnt) )
        /// </summary>
        [XmlIgnore]
        public List<OxygenServerProperty> AkamaiProperties { get; set; }

        /// <summary>
        /// Get or set the charon domain
        /// </summary>
        [XmlIgnore]
        public virtual OxygenCharonDomain Domain { get; set; }

        /// <summary>
        /// Get or set the partnercode override
        /// </summary>
        [XmlIgnore]
        public string PartnerCodeOverride { get; set; }

        /// <summary>
        /// Get or set the oxygen domain id
        /// </summary>
        [XmlIgnore]
        public virtual int OxygenDomainId { get; set; }

        /// <summary>
        /// Get or set the pageURL
        /// </summary>
        [XmlIgnore]
        public virtual string PageUrl { get; set; }

        /// <summary>
        /// QueryString for serialization
        /// </summary>
        [XmlIgnore]
        protected virtual QueryStringCollection QueryStringToSerialize
        {
            get
            {
                // Parameters are added in a fixed order: provider keys, then dropletid, then
                // context keys, then zone properties. The runtime receives them in that sequence,
                // and a property that reuses a context name is added after it.
                var toSerialize = new QueryStringCollection();
                // ExternalZone must be set before this is read. The parameterless constructor
                // leaves it null, so reading it then throws NullReferenceException.
                if (ExternalZone.Key.Provider == ZoneProvider.Twilight)
                {
                    toSerialize.Add("O2", "1");
                    if (Domain != null)
                    {
                        toSerialize.Add("site", Domain.PartnerCode);
                        toSerialize.Add("langueid", ((int)Domain.Language).ToString());
                    }
                    if (PartnerCodeOverride != null)
                    {
                        // An empty override is sent as "eso". A null override leaves out
                        // siteoverride entirely, so null and empty mean different things here.
                        toSerialize.Add("siteoverride", PartnerCodeOverride == string.Empty ? "eso" : PartnerCodeOverride);
                    }
                    toSerialize.Add("domainid", OxygenDomainId.ToString());
                    if (ExternalZone.ZoneType.HasFlag(ZoneType.NeedsPageUrl))
                    {
                        toSerialize.Add("pageurl", PageUrl);
                    }
                    // The mime value is URL-encoded before it is added. Any characters in it that
                    // are reserved in a query string therefore survive in the serialised address.
                    string mime = HttpUtility.UrlEncode(Helper.MimeTypeToString(MimeType));
                    toSerialize.Add("mime", mime);
                }
                if (Domain != null)
                {
                    toSerialize.Add("dropletid", Domain.Id.ToString());
                }
                // Only context types listed in ExternalZone.AvailableContexts that have a page
                // symbol reach the query string.
                foreach (KeyValuePair<string, string> queryContext in GetContextForQueryString())
                {
                    toSerialize.Add(queryContext.Key, queryContext.Value);
                }
                // Properties must be non-null. The constructor sets it to an empty list, but a
                // caller can replace it with null, and this loop then throws.
                foreach (OxygenServerProperty prop in this.Properties)
                {
                    toSerialize.Add(prop.Name, prop.Value);
                }
                return toSerialize;
            }
        }

        /// <summary>
        /// The serialized string used by Oxygen API runtime 
        /// </summary>
        [XmlElement("url")]
        public string SerializedZone
        {
            get
            {
                // The address is built as host, then path, then query, then appended extras. If
                // the host lookup fails, the result starts with the path, or with "null" text if
                // GetZoneHost returned null.
                var url = new StringBuilder(GetZoneHost());
                url.Append(ExternalZone.PathInfo);
                url.Append(QueryStringToSerialize);                
                
                // akamai option                
                if (ExternalZone.ZoneType.HasFlag(ZoneType.MayBeGeolocalized) && string.Equals(GetPropertyValue("IsGeolocalized"), "true", StringComparison.OrdinalIgnoreCase))
                {
                    url.Append("&akacnt=$(akacnt)");
                }

                // query string : akamai properties, container properties
                foreach (OxygenServerProperty akaProp in AkamaiProperties)
                {
                    // Akamai names and values are appended without URL encoding, unlike the mime
                    // value.
                    url.Append("&");
                    url.Append(akaProp.Name);
                    url.Append("=");
                    url.Append(akaProp.Value);
                }

                // query string params : added for stream zones (external cdn providers)
                if (ExternalZone.QueryParams != null)
                {
                    foreach (string name in ExternalZone.QueryParams)
                    {
                        // Each placeholder is appended with no "&" separator, so several names are
                        // concatenated directly, for example "$queryval('a')$queryval('b')".
                        url.AppendFormat("$queryval('{0}')", name);
                    }
                }

                // Force AWS zone origin
                if (global::com.dranelio.oxygen.admin.Properties.Settings.Default.UseAwsOrigin)
                {
                    url.Append("&aws-origin=true");
                }

                return url.ToString();
            }
            // The setter discards its value on purpose. XmlSerializer only writes read/write
            // properties, so "url" is emitted but is always recomputed from the zone state and
            // never restored from XML.
            set { }
        }

        #region Constructors

        /// <summary>
        /// Ctor
        /// </summary>
        public OxygenServerZone()
            : base(OxygenDataType.Zone)
        {
            Properties = new List<OxygenServerProperty>();
            AkamaiProperties = new List<OxygenServerProperty>();
            FixedPropertiesValues = new List<OxygenServerZoneFixedProperty>();
            // These collections are never null right after construction, which the serialisation
            // and clone code rely on.
            Context = new Context();
        }

        /// <summary>
        /// Ctor
        /// </summary>
        protected OxygenServerZone(ExternalZone externalZone, MimeType mime)
            : this()
        {
            // The setter of MimeType is private, so the mime value can only be set here or copied
            // in the clone constructor.
            MimeType = mime;
            this.ExternalZone = externalZone;
        }
        
        /// <summary>
        /// Ctor clone
        /// </summary>
        public OxygenServerZone(OxygenServerZone source)
            : this()
        {
            // The clone does not copy Context, IsDynamic, PageUrl or AkamaiProperties, so those
            // keep their constructor defaults. ExternalZone and Domain are shared by reference,
            // while fixed values, the override and properties are copied one by one.
            CellName = source.CellName;
            Id = source.Id;
            Name = source.Name;
            Position = source.Position;

            ExternalZone = source.ExternalZone;
            Domain = source.Domain;
            PartnerCodeOverride = source.PartnerCodeOverride;
            MimeType = source.MimeType;
            OxygenDomainId = source.OxygenDomainId;

            // FixedPropertiesValues
            foreach (OxygenServerZoneFixedProperty fixedPropVal in source.FixedPropertiesValues)
            {
                this.FixedPropertiesValues.Add(new OxygenServerZoneFixedProperty(fixedPropVal));
            }

            // ContextOveride
            if (source.IsContextOverriden)
            {
                ContextOverride = new Context(source.ContextOverride);
            }

            // Properties
            foreach (OxygenServerProperty prop in source.Properties)
            {
                this.Properties.Add(prop.Clone());
            }
        }

        #endregion Constructors

        #region Static methods

        /// <summary>
        /// Create the instance of OxygenServerZone using zone type detection
        /// </summary>
        /// <param name="ezone">Oxygen zone definition</param>
        /// <param name="mime">Zone mime type</param>
        /// <returns>Oxygen server zone associated</returns>
        public static OxygenServerZone CreateInstance(ExternalZone ezone, MimeType mime)
        {
            // Derived types are tested before the fallback so that each external zone kind gets
            // its matching server zone. A new subtype must be added here or it silently becomes a
            // plain zone.
            var dual = ezone as ExternalDualZone;
            if (dual != null)
            {
                return new OxygenServerDualZone(dual, mime);
            } 
            else
            {
                var aggr = ezone as ExternalAggregatorZone;
                if (aggr != null)
                {
                    return new OxygenServerAggregatorZone(aggr, mime);
                } 
                else
                {
                    return new OxygenServerZone(ezone, mime);
                }
            } 
        }

        /// <summary>
        /// This dispatches on the runtime type so that dual and aggregator zones keep their
        /// subclass and its copy constructor.
        /// </summary>
        public static OxygenServerZone Clone(OxygenServerZone hzone)
        {
            var dual = hzone as OxygenServerDualZone;
            if (dual != null)
            {
                return new OxygenServerDualZone(dual);
            }
            else
            {
                var aggr = hzone as OxygenServerAggregatorZone;
                if (aggr != null)
                {
                    return new OxygenServerAggregatorZone(aggr);
                }
                else
                {
                    return new OxygenServerZone(hzone);
                }
            }
        }
        #endregion Static methods

        #region Zone host

        /// <summary>
        /// Zone fixed property
        /// </summary>
        /// <param name="propertyName">Property Name</param>
        /// <returns>Zone property value, null if not found</returns>
        public virtual string GetPropertyValue(string propertyName)
        {
            string val = null;
            // Zone properties override the external definition's initial value. Names are compared
            // ignoring case, and the first match wins.
            OxygenServerProperty prop = Properties.FirstOrDefault(p => p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
            if (prop != null)
            {
                val = prop.Value;
            }
            else
            {
                var hprop = ExternalZone.Properties.FirstOrDefault(p => p.NameInZone.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
                if (hprop != null)
                {
                    val = hprop.InitialValue;
                }
            }
            return val;
        }
        
        /// <summary>
        /// Return the host for this zone domain
        /// </summary>
        /// <returns>Host of zone</returns>
        private string GetZoneHost()
        {
            // get default host from Settings
            string host = GetZoneDefaultHost();
            // Settings take priority. Only an empty or missing setting triggers the cache lookup,
            // and that lookup requires Domain to be non-null.
            if (string.IsNullOrEmpty(host))
            {
                // if not defined from Settings, search an dranelio domain (ie : charon domain)
                DropletKey key = new DropletKey()
                {
                    Type = DropletType.WebDomain,
                    ContentSubtype = GetZoneContentSubtype()
                };
                Domain droplet = global::com.dranelio.charon.StyxCacheManager.Cache.GetDomain(Domain.Id);
                Domain associateDomain = global::com.dranelio.charon.StyxCacheManager.Cache.GetAssociatedDomain(droplet, key);
                if (associateDomain != null)
                {
                    host = associateDomain.GetUrl(Protocol.http);
                }
                else
                {
                    // When no associated domain exists, the host stays null or empty and only an
                    // error is logged. The caller still builds an address.
                    Log.Error("No " + (IsDynamic ? "dynamic" : "static ") + " zone domain found for charon domain : " + Domain.Id);
                }
            }
            return host;
        }

        /// <summary>
        /// Get default host per provider from Settings
        /// </summary>
        /// <returns>Default host</returns>
        private string GetZoneDefaultHost()
        {
            switch (ExternalZone.Key.Provider)
            {
                case ZoneProvider.Ets:
                    return global::com.dranelio.oxygen.admin.Properties.Settings.Default.EtsZoneHost;
                default:
                    return global::com.dranelio.oxygen.admin.Properties.Settings.Default.TwilightZoneHost;
            }            
        }

        /// <summary>
        /// Return the content subtype for this zone
        /// </summary>
        /// <returns>Content subtype</returns>
        private ContentSubtype GetZoneContentSubtype()
        {
            // The subtype combines one dynamic or static flag with one provider flag. For example,
            // a dynamic ETS zone yields Dynamic | ETSCDN.
            ContentSubtype subType = (IsDynamic ? ContentSubtype.DynamicZones : ContentSubtype.StaticZones);
            switch (ExternalZone.Key.Provider)
            {
                case ZoneProvider.Ets:
                    subType |= ContentSubtype.ETSCDN;
                    break;
                default:
                    subType |= ContentSubtype.Api;
                    break;
            }
            return subType;
        }
        /// <summary>
        /// Get the context for query string.
        /// </summary>
        private Dictionary<string, string> GetContextForQueryString()
        {
            var result = new Dictionary<string, string>();

            Dictionary<TypeNu, int> finalContext = GetFinalContext();
            foreach (var contextReference in finalContext)
            {
                EntitySymbol symbol;

                // The lookup uses Language.NotSet, so the symbol does not vary by language.
                if (EntitySymbolFactory.PageKeys.TryGetValue(new TypeLan ( contextReference.Key  , Language.NotSet ) , out symbol))
                {
                    result.Add(symbol.QueryName, contextReference.Value.ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the final context by merging zone context and current page content context
        /// </summary>
        /// <returns></returns>
        public Dictionary<TypeNu, int> GetFinalContext()
        {
            var finalContext = new Dictionary<TypeNu, int>();

            Context modifiableContext = Context;

            // Without an override, the zone's own Context is used directly. With an override, the
            // merge runs on a copy so that the stored Context is never changed.
            if (IsContextOverriden)
            {
                modifiableContext = new Context(Context);
                modifiableContext.Merge(ContextOverride);
            }
            foreach (IContextReference documentContext in modifiableContext)
            {
                if (ExternalZone.AvailableContexts.Contains(documentContext.Type))
                {
                    // Dictionary.Add throws if the merged context yields the same type twice.
                    finalContext.Add(documentContext.Type, documentContext.Id);
                }
            }
            return finalContext;
        }
        #endregion Zone host
    }
}
