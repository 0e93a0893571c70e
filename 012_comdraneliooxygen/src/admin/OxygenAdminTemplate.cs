/*
 * Models a page template as a tree of regions under MainRegion plus a separate list of header
 * zones. It provides ways to flatten, look up, compare and move the zones held in that tree. Only
 * terminal regions hold zones, and GetTerminalRegion collects them depth-first as the shared step
 * behind the deleted-zone comparison, the zone copies and the clearing. Regions are matched by
 * name throughout, so names are expected to be unique. Header zones have no region and are
 * addressed under HEADER_ZONE_CELLNAME.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using com.dranelio.business.admin;
using com.dranelio.oxygen.common;

namespace com.dranelio.oxygen.admin
{
    [DataContract]
    public class OxygenAdminTemplate : OxygenAdminEntitySearchable
    {
        #region CONSTANTS
        /// <summary>
        /// This name also serves as the pseudo-region name for header zones, so a real region with
        /// this name is shadowed in GetZoneCollection.
        /// </summary>
        private const string HEADER_ZONE_CELLNAME = "Balise Head HTML";
        #endregion

        #region Contructor
        public OxygenAdminTemplate(AdminUserDate modificationInfo)
            : base(OxygenDataType.Template, modificationInfo)
        {
            HeaderZones = new List<OxygenAdminZone>();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns null when there is no MainRegion, whereas GetZonesList returns an empty list in
        /// that case. Region zones come first in tree order, paired with their region name, and
        /// header zones follow, paired with the header name. Header zones' CellName is not changed
        /// here.
        /// </summary>
        public List<System.Tuple<string, OxygenAdminZone>> GetZones()
        {
            if (MainRegion != null)
            {
                List<System.Tuple<string, OxygenAdminZone>> zones = new List<System.Tuple<string, OxygenAdminZone>>();
                MainRegion.FillListWithRegionZones(zones);

                if (HeaderZones != null)
                    foreach (OxygenAdminZone z in HeaderZones)
                        zones.Add(new System.Tuple<string, OxygenAdminZone>(HEADER_ZONE_CELLNAME, z));

                return zones;
            }
            else
                return null;
        }

        /// <summary>
        /// Uses the same order as GetZones but stamps CellName on each zone itself, header zones
        /// included, so the flat list alone shows where each zone sits.
        /// </summary>
        public List<OxygenAdminZone> GetZonesList()
        {
            List<OxygenAdminZone> zones = new List<OxygenAdminZone>();

            if (MainRegion != null)
            {
                MainRegion.FillListWithRegionZones(zones);

                if (HeaderZones != null)
                    foreach (OxygenAdminZone z in HeaderZones)
                    {
                        z.CellName = HEADER_ZONE_CELLNAME;
                        zones.Add(z);
                    }
            }

            return zones;
        }

        public TemplateRegion GetRegion(string name)
        {
            return MainRegion.GetRegion(name);
        }

        /// <summary>
        /// Returns the live collection, not a copy, so adding to it changes the template; it
        /// returns null when the name matches no region.
        /// </summary>
        public IList<OxygenAdminZone> GetZoneCollection(string regionName)
        {
            IList<OxygenAdminZone> zones = null;
            if (regionName == HEADER_ZONE_CELLNAME)
                zones = HeaderZones;
            else
            {
                TemplateRegion region = MainRegion.GetRegion(regionName);

                if (region != null)
                    zones = region.Zones;
            }

            return zones;
        }

        /// <summary>
        /// For example, an old template with terminal regions "left" and "right" compared against a
        /// current one with only "left" returns the zones of "right". Only region names are
        /// compared, so neither zones moved between surviving regions nor header zones are
        /// reported.
        /// </summary>
        public ObservableCollection<OxygenAdminZone> GetDeletedZones(OxygenAdminTemplate oldTemplate)
        {
            ObservableCollection<OxygenAdminZone> zones = new ObservableCollection<OxygenAdminZone>();
            ObservableCollection<TemplateRegion> currentRegions = new ObservableCollection<TemplateRegion>();
            GetTerminalRegion(currentRegions, MainRegion.SubRegions);

            ObservableCollection<TemplateRegion> oldRegions = new ObservableCollection<TemplateRegion>();
            GetTerminalRegion(oldRegions, oldTemplate.MainRegion.SubRegions);

            foreach (TemplateRegion regionOrigin in oldRegions)
            {
                if (currentRegions.Where(r => r.Name == regionOrigin.Name).FirstOrDefault() == null)
                {
                    foreach (OxygenAdminZone a in regionOrigin.Zones)
                        zones.Add(a);
                }
            }

            return zones;
        }

        /// <summary>
        /// Adds a region before recursing into its children, so parents come before descendants.
        /// Any region reporting IsTerminalRegion must be a TemplateRegion or the cast fails.
        /// </summary>
        void GetTerminalRegion(ObservableCollection<TemplateRegion> lst, ObservableCollection<BaseTemplateRegion> childrens)
        {
                foreach (BaseTemplateRegion r in childrens)
                {
                    if (r.IsTerminalRegion)
                        lst.Add((TemplateRegion)r);

                    if (r.SubRegions != null)
                        GetTerminalRegion(lst, r.SubRegions);
                }
        }

        /// <summary>
        /// Each terminal region of this template takes the old template's zone collection with the
        /// same name, and regions with no match keep their own zones. Header zones are appended,
        /// not replaced.
        /// </summary>
        public void CopyZones(OxygenAdminTemplate oldTemplate)
        {
            ObservableCollection<TemplateRegion> regions = new ObservableCollection<TemplateRegion>();
            GetTerminalRegion(regions, oldTemplate.MainRegion.SubRegions);

            CopyAllZones(MainRegion.SubRegions, regions);

            HeaderZones.AddRange(oldTemplate.HeaderZones);
        }

        /// <summary>
        /// Clears the collections in place. After a CopyZones call the same collection objects are
        /// shared with the source regions, so those are emptied too.
        /// </summary>
        public void ClearZones()
        {
            ObservableCollection<TemplateRegion> g = new ObservableCollection<TemplateRegion>();
            GetTerminalRegion(g, MainRegion.SubRegions);

            foreach (TemplateRegion region in g)
                region.Zones.Clear();

            HeaderZones.Clear();
        }

        public void CopyZones(List<OxygenAdminZone> headerZones, ObservableCollection<BaseTemplateRegion> regions)
        {
            ObservableCollection<TemplateRegion> g = new ObservableCollection<TemplateRegion>();
            GetTerminalRegion(g, regions);
            CopyAllZones(MainRegion.SubRegions, g);
            HeaderZones.AddRange(headerZones);
        }

        void CopyAllZones(ObservableCollection<BaseTemplateRegion> lst, ObservableCollection<TemplateRegion> regions)
        {
            // When several supplied regions share a name, the last one wins because the inner loop
            // does not stop at the first match. The assignment shares the collection object rather
            // than copying its zones.
            foreach (BaseTemplateRegion r in lst)
            {
                if (r.IsTerminalRegion)
                    foreach (TemplateRegion reg in regions)
                        if (reg.Name == ((TemplateRegion)r).Name)
                            ((TemplateRegion)r).Zones = reg.Zones;

                if (r.SubRegions != null)
                    CopyAllZones(r.SubRegions, regions);
            }
        }

        #endregion

        #region Properties

        [DataMember]
        public TemplateMetaRegion MainRegion { get; set; }

        [DataMember]
        public List<OxygenAdminZone> HeaderZones { get; set; }

        [DataMember]
        public int Version { get; set; }

        /// <summary>
        /// Last known version id in DB. Can be different of the actual Version is the Template was changed.
        /// </summary>
        [DataMember]
        public int LastVersion { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public MimeType PageType { get; set; }

        [DataMember]
        public string ChangeLog { get; set; }

        [DataMember]
        public List<System.Tuple<int /*Definition.Id*/, string /*Value*/>> FixedPropertiesValues { get; set; }

        #endregion
    }
}
