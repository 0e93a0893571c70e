using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace com.dranelio.oxygen.admin
{
    /// <summary>
    /// A meta region is a region without name that is there to hold subregions.
    /// The root of every template is a meta region
    /// </summary>
    [DataContract()]
    [XmlRoot("metaregion")]
    [XmlInclude(typeof(TemplateRegion))]
    public class TemplateMetaRegion : BaseTemplateRegion
    {
        public TemplateMetaRegion() : base()
        {
            SubRegions = new System.Collections.ObjectModel.ObservableCollection<BaseTemplateRegion>();
        }

        /// <summary>
        /// Subregions are cloned deeply, but the Data list is shared with the source.
        /// </summary>
        public TemplateMetaRegion(TemplateMetaRegion source) : base(source)
        {
            SubRegions = new System.Collections.ObjectModel.ObservableCollection<BaseTemplateRegion>();

            foreach (BaseTemplateRegion region in source.SubRegions)
            {
                SubRegions.Add(BaseTemplateRegion.Clone(region));
            }

            Data = source.Data;
        }

        public string SerialiseToXml()
        {
            System.Byte[] bytes;
            using (MemoryStream strm = new MemoryStream())
            {
                XmlSerializer mySerializer = new XmlSerializer(this.GetType());
                mySerializer.Serialize(strm, this);
                bytes = strm.ToArray();
            }

            // Bytes are written by XmlSerializer in UTF-8 and decoded the same way.
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        public static TemplateMetaRegion Deserialize(string _xml)
        {
            TemplateMetaRegion returnvalue;
            // Encodes as UTF-8, matching the bytes that SerialiseToXml decoded.
            byte[] bytes = Encoding.UTF8.GetBytes(_xml);
            using (MemoryStream strm = new MemoryStream())
            {
                strm.Write(bytes, 0, bytes.Length);
                strm.Seek(0, SeekOrigin.Begin);

                XmlSerializer mySerializer = new XmlSerializer(typeof(TemplateMetaRegion));
                returnvalue = (TemplateMetaRegion)mySerializer.Deserialize(strm);
            }
            return returnvalue;
        }

        /// <summary>
        /// Compute Pixel width of ever region. Unit is pixel.
        /// Use pretty naive measure.
        /// </summary>
        public void ComputeGUIWidth()
        {
            // A 1200 pixel base with no upper limit.
            ComputeGUIWidth(1200, int.MaxValue); // not realistic, but since % width is the main factor it should work with any size.
        }
        
        internal override void FillListWithRegionZones(List<System.Tuple<string, OxygenAdminZone>> accu)
        {
            if (SubRegions != null)
                foreach (BaseTemplateRegion r in SubRegions)
                    r.FillListWithRegionZones(accu);
        }

        internal override void FillListWithRegionZones(List<OxygenAdminZone> accu)
        {
            if (SubRegions != null)
                foreach (BaseTemplateRegion r in SubRegions)
                    r.FillListWithRegionZones(accu);
        }
        internal override void FillListWithRegionServerZones(List<OxygenServerZone> accu)
        {
            if (SubRegions != null)
                foreach (BaseTemplateRegion r in SubRegions)
                    r.FillListWithRegionServerZones(accu);
        }

        /// <summary>
        /// Retrieve region by name
        /// </summary>
        /// <param name="name">name of the region</param>
        /// <returns>null if not found</returns>
        public override TemplateRegion GetRegion(string name)
        {
            // Depth-first search; returns the first match.
            TemplateRegion r = null;
            foreach (BaseTemplateRegion reg in SubRegions)
            {
                r = reg.GetRegion(name);
                if (r != null)
                    break;
            }

            return r;
        }

        /// <summary>
        /// The setter ignores values so the flag survives deserialization unchanged.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public override bool IsTerminalRegion { get => false; set { } }

        [DataMember]
        [XmlElement("data")]
        public List<TemplateData> Data { get; set; }
    }
}
