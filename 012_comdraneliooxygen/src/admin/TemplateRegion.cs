/*
 * A terminal template region: a named leaf that owns the admin-side zones and the server-side
 * zones written to XML. A meta region flattens its tree through the fill methods, where each leaf
 * appends its zones and stamps them with its Name; GetRegion lets the tree be searched by name.
 * Display colours are derived from the name. The copy constructor builds fresh zone collections
 * filled with clones of the source's zones.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace com.dranelio.oxygen.admin
{
    [DataContract()]
    [XmlRoot("region")]
    public class TemplateRegion : BaseTemplateRegion
    {
        #region CONSTANTS
        /// <summary>
        /// Both arrays have eleven entries at matching positions, so one index picks a background
        /// and its text colour together, and the getters below rely on that count.
        /// </summary>
        static readonly string[] REGION_COLORS = { "#45bfbf", "#03658c", "#faffed", "#f2e0d0", "#e2c791", 
                                                    "#d99f6c", "#bf604b", "#a63c3c", "#8c273a", "#661e3b", "#40142c"};
        static readonly string[] REGION_TEXT_COLORS = { "#000", "#fff", "#000", "#000", "#000", "#000", "#fff", "#fff", "#fff", "#fff", "#fff" };

        const int DEFAULT_INDICATIVEHEIGHT = 200;
        #endregion

        #region constructors

        public TemplateRegion()
            : base()
        {
            Zones = new ObservableCollection<OxygenAdminZone>();
            ServerZones = new List<OxygenServerZone>();
            indicativeHeight = DEFAULT_INDICATIVEHEIGHT;
        }

        public TemplateRegion(TemplateRegion source)
            : base(source)
        {
            Zones = new ObservableCollection<OxygenAdminZone>();
            foreach (OxygenAdminZone z in source.Zones)
            {
                Zones.Add(OxygenAdminZone.Clone(z));
            }

            ServerZones = new List<OxygenServerZone>();
            foreach (OxygenServerZone z in source.ServerZones)
            {
                ServerZones.Add(OxygenServerZone.Clone(z));
            }

            // Data is assigned by reference, so the copy shares the same list with its source.
            Data = source.Data;
            Name = source.Name;
        }
        #endregion

        #region Methods

        internal override void FillListWithRegionZones(List<System.Tuple<string, OxygenAdminZone>> accu)
        {
            foreach (OxygenAdminZone az in Zones)
            {
                // Stamping CellName is a side effect on the zone itself, so every flatten
                // overwrites whatever cell name the zone had before.
                az.CellName = Name;
                accu.Add(new System.Tuple<string, OxygenAdminZone>(Name, az));
            }
        }

        internal override void FillListWithRegionZones(List<OxygenAdminZone> accu)
        {
            foreach (OxygenAdminZone az in Zones)
            {
                az.CellName = Name;
                accu.Add(az);
            }
        }

        internal override void FillListWithRegionServerZones(List<OxygenServerZone> accu)
        {
            foreach (OxygenServerZone sz in ServerZones)
            {
                sz.CellName = Name;
                accu.Add(sz);
            }
        }
        /// <summary>
        /// Retrieve region by name
        /// </summary>
        /// <param name="name">name of the region</param>
        /// <returns>null if not found</returns>
        public override TemplateRegion GetRegion(string name)
        {
            // Uses an exact, case-sensitive comparison; a meta region asks each child in turn and
            // keeps the first non-null answer.
            return this.Name == name ? this : null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The index is the absolute value of the name's hash modulo 11. For a hash of -27 that
        /// gives 27 % 11 = 5, the sixth colour. Name must be set, since its hash is read directly.
        /// </summary>
        public override string BackgroundColor { get { return REGION_COLORS[System.Math.Abs(Name.GetHashCode()) % 11]; } }

        public override string ForegroundColor { get { return REGION_TEXT_COLORS[System.Math.Abs(Name.GetHashCode()) % 11]; } }

        [DataMember]
        [XmlIgnore]
        public override bool IsTerminalRegion { get => true; set { } }

        [DataMember]
        [XmlElement("name")]
        public string Name { get; set; }

        [DataMember]
        [XmlElement("data")]
        public List<TemplateData> Data { get; set; }

        /// <summary>
        /// Part of the admin side: all zones in the region
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public ObservableCollection<OxygenAdminZone> Zones { get; set; }

        /// <summary>
        /// Part of the serialisation protocol, holder for the correct attribute declanation
        /// </summary>
        [XmlArray("zones")]
        [XmlArrayItem("zone", typeof(OxygenServerZone))]
        [XmlArrayItem("dualzone", typeof(OxygenServerDualZone))]
        [XmlArrayItem("aggregatorzone", typeof(OxygenServerAggregatorZone))]
        public List<OxygenServerZone> ServerZones { get; set; }

        /// <summary>
        /// XmlSerializer calls this by naming convention and leaves out the zones element when the
        /// list is null or empty.
        /// </summary>
        public bool ShouldSerializeServerZones()
        {
            return ServerZones != null && ServerZones.Count > 0;
        }
        
        #endregion
    }
}
