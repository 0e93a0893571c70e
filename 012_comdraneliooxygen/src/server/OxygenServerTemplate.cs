/*
 * Page template built from a versioned database row whose XML content is deserialized into the
 * main region, plus a list of header zones. GetZonesList flattens region zones and header zones
 * into one list. GetZoneCollection returns the live zone list for one region name. Both
 * serializers use XmlSerializer with the class's attributes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using com.dranelio.oxygen.admin;
using com.dranelio.oxygen.common;
namespace com.dranelio.oxygen.server {	
	/// <summary>
	/// Page template
	/// </summary>
	[XmlRoot("template")]
    public class OxygenServerTemplate  : BaseOxygenEntity {

        #region Builders

        public OxygenServerTemplate() : base(OxygenDataType.Template) {
            HeaderZones = new List<OxygenServerZone>();
        }

        /// <summary>
        /// The casts require TPL_ID and TPV_VERSION_NU as Int32 and TPL_PAGETYPE_ID as Int16, since
        /// a boxed value unboxes only to its exact type.
        /// </summary>
        public OxygenServerTemplate(DataRow row) : this() {
			Id = (int)row["TPL_ID"];
            Version = (int)row["TPV_VERSION_NU"];
            MimeType = (MimeType)(short)row["TPL_PAGETYPE_ID"];
			var xml = (string)row["TPV_CONTENT_CH"];
			// With empty content MainRegion stays null, and GetZonesList then returns null.
			if(!string.IsNullOrEmpty(xml)) { // avoid bad version
				var mainRegion = TemplateMetaRegion.Deserialize(xml);
				MainRegion = mainRegion;
            }
        }

        public OxygenServerTemplate(OxygenServerTemplate other) : this() {
			Id = other.Id;
			Name = other.Name;
            Version = other.Version;
			MimeType = other.MimeType;
			foreach(var zone in other.HeaderZones) {
				HeaderZones.Add(OxygenServerZone.Clone(zone));
			}
			MainRegion =new TemplateMetaRegion(other.MainRegion);
        }

        #endregion

        private const string HEADER_ZONE_CELLNAME = "Balise Head HTML";

        /// <summary>
        /// Main region.
        /// </summary>
        [XmlElement("metaregion")]
        public TemplateMetaRegion MainRegion{
           get;
           set;
        }

        [XmlIgnore]
        public int Version { get; set; }

        [XmlIgnore]
        public MimeType MimeType { get; private set; }

        /// <summary>
        /// Header zones (the zones inside the head balise).
        /// </summary>
        [XmlArrayItem("zone", typeof (OxygenServerZone))]
        [XmlArrayItem("dualzone", typeof(OxygenServerDualZone))]
        [XmlArrayItem("aggregatorzone", typeof (OxygenServerAggregatorZone))]
        [XmlArray("headerzones")]
        public List<OxygenServerZone> HeaderZones{
            get;
            set;
        }

		/// <summary>
		/// Gets the list of all the zones (including the headerzones vitual region, with  the name HEADER_ZONE_CELLNAME)
		/// </summary>
		/// <returns>Zones (including the headerzones)</returns>
		public List<OxygenServerZone> GetZonesList() {
		    // Region zones come first, then header zones. Every call overwrites each header zone's
		    // CellName with the header constant, changing the zone objects themselves. With no
		    // MainRegion the result is null even when header zones exist.
		    if (MainRegion != null) {
                var list = new List<OxygenServerZone>();
                MainRegion.FillListWithRegionServerZones(list);
		        if (HeaderZones != null) {
		            foreach (var zone in HeaderZones) {
		                zone.CellName = HEADER_ZONE_CELLNAME;
		                list.Add(zone);
		            }
		        }
		        return list;
		    }
		    return null;
		}

	    public TemplateRegion GetRegion(string name) {
            // Requires MainRegion to be set.
            return MainRegion.GetRegion(name);
	    }

		public IList<OxygenServerZone> GetZoneCollection(string regionName) {
            IList<OxygenServerZone> zones = null;
            // The header cell name returns HeaderZones itself, so the caller gets the live list.
            // Any other name goes to the region lookup and yields null when no region matches.
            if (regionName == HEADER_ZONE_CELLNAME) {
                zones = HeaderZones;
            } else {
		        var region = MainRegion.GetRegion(regionName);
		        if (region != null) {
		            zones = region.ServerZones;
		        }
		    }
            return zones;
		}

		public XmlDocument SerializeToXml() {
			using (var ms = new System.IO.MemoryStream()) {
				var x = new XmlSerializer(GetType()); // use implict to avoid redundancy
				x.Serialize(ms, this);
				ms.Seek(0, System.IO.SeekOrigin.Begin);
				var doc = new XmlDocument();
				doc.Load(ms);
				return doc;
			}
		}

		public void WriteXml(XmlWriter writer) {
			var x = new XmlSerializer(GetType());
			x.Serialize(writer, this);
		}
	}
}
