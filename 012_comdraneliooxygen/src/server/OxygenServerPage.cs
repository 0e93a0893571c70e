/*
 * Server-side page that can be turned into an XML document for rendering. SerializeToXml first
 * stores the layout domain URL and the last-update text in private fields, then XmlSerializer
 * calls WriteXml, which reads those fields along with the domain, properties, zone providers,
 * analytics page type and template. The Context setter pushes the same context to every zone the
 * template lists. GetLastUpdate takes the latest publication time across the page and its
 * inherited properties. Copies deep-clone the property list but share the admin domain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using com.dranelio.charon;
using com.dranelio.enums;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
using com.dranelio.url.v6;
namespace com.dranelio.oxygen.server {
	
	/// <summary>
	/// Class representing a server's page
	/// </summary>
	[DataContract]
	[XmlRoot("page")]
    public class OxygenServerPage : OxygenServerPageReference, IXmlSerializable {
        /// <summary>
        /// Xml doc generator.
        /// </summary>
        private string _layoutDomain = string.Empty;
        /// <summary>
        /// Xml doc generator.
        /// </summary>
        private string _lastupdate = string.Empty;
        /// <summary>
        /// This page is geolocalized.
        /// </summary>
        public bool IsGeolocalized;
        
        /// <summary>
        /// Zone providers used in this page.
        /// </summary>
        public List<ZoneProvider> ZoneProviders;

        public OxygenAdminDomain OxygenDomain { get; set; }

        #region Properties
        /// <summary>
        /// Oxygen properties
        /// </summary>
        [XmlArray("domainproperties")]
        [XmlArrayItem("domainproperty")]
        public List<OxygenServerProperty> Properties { get; set; }

        private const string S_HTTP = "http://";
        private const string S_HTTPS = "https://";

        [XmlIgnore]
        private Context _context;

        [XmlIgnore]
        public override Context Context {
            get { return _context; }
            set {
                _context = value;
                // set the Context to the Context of the zones
                if (Template != null) {
                    var zones = Template.GetZonesList();
                    foreach (var zone in zones) {
                        zone.Context = value;
                    }
                }
            }
        }

        #endregion
        
        #region Builders

        private OxygenServerPage() {

        }
				
		public OxygenServerPage(OxygenServerPageReference source) : base(source) {
			Properties = new List<OxygenServerProperty>();			
		}
		
		/// <summary>
		/// Clones an existing page
		/// </summary>
		/// <param name="source">The originating server page</param>
		public OxygenServerPage(OxygenServerPage source) : base(source) {
			Properties = new List<OxygenServerProperty>();
			
			// Each property is cloned through its own Clone override, so the copy keeps the
			// runtime subtype and later edits do not reach the source list. The admin domain below
			// is shared, not copied.
			foreach (var property in source.Properties) {
				Properties.Add(property.Clone()); 
			}

            OxygenDomain = source.OxygenDomain;
        }

        #endregion

        // it must be a charon domain to be serialized in xml
        public Domain GetLayoutDomain(Domain domain) {
            // Asks the StyxCacheManager cache for the domain associated with the given one under a
            // content-provider droplet whose subtype combines the legacy page and layout flags;
            // SerializeToXml treats a null result as an empty layout domain.
            var dropletKey = new DropletKey {
                Type = DropletType.ContentProvider,
                ContentSubtype = ContentSubtype.Page_LEGACY | ContentSubtype.Layout };
            return StyxCacheManager.Cache.GetAssociatedDomain(domain, dropletKey);
        }

        public XmlDocument SerializeToXml(Domain domain, DateTime lastupdate) {
            //compute layoutdomain
            var layout = GetLayoutDomain(domain);
            //compute string values
            _layoutDomain = layout != null ? layout.GetUrl(Protocol.http) : string.Empty;
            // Formatted with the current culture's default DateTime text. WriteXml reads both
            // fields during the Serialize call below, so they must be set first.
            _lastupdate = lastupdate.ToString();
			// serialize
			using (var ms = new System.IO.MemoryStream()) {
				var x = new XmlSerializer(GetType()); // use implict to avoid redundancy
				// Because the class implements IXmlSerializable, the serializer writes the "page"
				// root element from XmlRoot and fills its content through WriteXml.
				x.Serialize(ms, this);
				ms.Seek(0, System.IO.SeekOrigin.Begin);
                var doc = new XmlDocument();
				doc.Load(ms);
				return doc;
			}
		}

        // EXTRA METHODS FOR XML SERIALIZATION
        public XmlSchema GetSchema() { return null; }
        public void ReadXml(XmlReader reader) { }
        /// <summary>
        /// Writes the page body in a fixed order: id, last update, geolocation flag, layout domain,
        /// domain details when a Domain is set, properties, zone providers, ETS library, analytics
        /// page type, then the template. Booleans come out as "True" or "False". Properties,
        /// ZoneProviders and Template are all dereferenced, so they are expected to be set.
        /// </summary>
        public void WriteXml(XmlWriter writer) {
            writer.WriteStartElement("id");
            writer.WriteString(Id.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("lastupdate");
            writer.WriteString(_lastupdate);
            writer.WriteEndElement();

            writer.WriteStartElement("containsgeolocalizedzones");
            writer.WriteString(IsGeolocalized.ToString());
            writer.WriteEndElement();
            //
            writer.WriteStartElement("layoutdomain");
            writer.WriteString(_layoutDomain);
            writer.WriteEndElement();

            if (Domain != null) {
                writer.WriteStartElement("ispreprod");
                writer.WriteString(Domain.IsPreProd.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("ishttps");
                // True only when the domain protocol is https.
                writer.WriteString((Domain.Protocol == Protocol.https).ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("parcode");
                writer.WriteString(Domain.PartnerCode);
                writer.WriteEndElement();

                writer.WriteStartElement("language");
                // The language is written as its numeric enum value, next to the language code
                // text.
                writer.WriteString(((int)Domain.Language).ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("languagecode");
                writer.WriteString(Domain.LanguageCode);
                writer.WriteEndElement();
            }

            //
            writer.WriteStartElement("domainproperties");
            foreach (var prop in Properties) {
                writer.WriteStartElement("domainproperty");
                // Each property writes its name attribute and value, or item children for list
                // types, inside its own domainproperty element.
                prop.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            //
            writer.WriteStartElement("zoneproviders");
            foreach (var zp in ZoneProviders) {
                writer.WriteStartElement("zoneprovider");
                writer.WriteString(zp.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            //

            writer.WriteStartElement("etslibrary");
            // Taken from application settings in the admin namespace, not from the page.
            writer.WriteString(admin.Properties.Settings.Default.EtsLibrary);
            writer.WriteEndElement();
            //
            var pageType = FindAnalyticsPageType();
            writer.WriteStartElement("analyticspagetype");
            writer.WriteString(pageType);
            writer.WriteEndElement();

            // The template appends its own XmlSerializer output for its type.
            Template.WriteXml(writer);
        }

        /// <summary>
        /// Returns the PageType property value of the first zone whose external zone is named
        /// "Analytics Zone v8.5". It returns "other" when no such zone or property exists. A zone
        /// with PageType "article" gives "article".
        /// </summary>
        private string FindAnalyticsPageType() {
            var analyticsPageType = "other";
            var propZone = Template.GetZonesList().FirstOrDefault(z => z.ExternalZone.Name == "Analytics Zone v8.5");
            if(propZone != null) {
                var pageType = propZone.Properties.FirstOrDefault(p => p.Name == "PageType");
                if (pageType != null) {
                    analyticsPageType = pageType.Value;
                }
            }
            return analyticsPageType;
        }

        /// <summary>
        /// Starts from the page's own LastPublicated and raises it to any later LastPublicated
        /// among inherited properties: first in the page properties, then in each zone's two
        /// property lists. Other property types are skipped. The result is converted to UTC and
        /// truncated to whole seconds, so 10:15:30.750 becomes 10:15:30.
        /// </summary>
        public DateTime GetLastUpdate() {
            var lastUpdate = LastPublicated;
            // find in properties (page inherited properties)
            if (Properties != null && Properties.Count > 0) {
                foreach (var property in Properties) {
                    var inheritedPageProperty = property as OxygenServerPageInheritedProperty;
                    if (inheritedPageProperty != null) {// page inherited properties
                        if (inheritedPageProperty.LastPublicated > lastUpdate) lastUpdate = ((OxygenServerPageInheritedProperty)property).LastPublicated; 
                    }                   
                }
            }
            // find in zone properties (zones + zone inherited properties)
            var zones = Template.GetZonesList();
            foreach (var zone in zones) {
                foreach (var property in zone.AkamaiProperties) { // akamai
                    var inheritedPageProperty = property as OxygenServerPageInheritedProperty;
                    if (inheritedPageProperty != null) {// page inherited properties
                        if (inheritedPageProperty.LastPublicated > lastUpdate) lastUpdate = ((OxygenServerPageInheritedProperty)property).LastPublicated; 
                    }      
                }
                foreach (var property in zone.Properties) {
                    var inheritedPageProperty = property as OxygenServerPageInheritedProperty;
                    if (inheritedPageProperty != null) {// page inherited properties
                        if (inheritedPageProperty.LastPublicated > lastUpdate) lastUpdate = ((OxygenServerPageInheritedProperty)property).LastPublicated; 
                    }      
                }
            }
            // ToUniversalTime treats an Unspecified kind as local time.
            lastUpdate = lastUpdate.ToUniversalTime();
            return new DateTime(lastUpdate.Year, lastUpdate.Month, lastUpdate.Day, lastUpdate.Hour, lastUpdate.Minute, lastUpdate.Second, DateTimeKind.Utc);
        }
    }
}
