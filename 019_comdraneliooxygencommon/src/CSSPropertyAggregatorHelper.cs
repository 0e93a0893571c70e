/*
 * Aggregates CSS across zones. A zone qualifies when its external zone's AggregatedProperty flags
 * include Css, and it contributes its CssFiles property value.
 */
using System.Xml.Serialization;
using com.dranelio.logging;

namespace com.dranelio.oxygen.common
{
    [XmlRoot("cssaggregatorhelper")]
    public class CSSPropertyAggregatorHelper : BasePropertyAggregatorHelper
    {
        public override bool IsZoneOK(IOxygenServerZone zone)
        {
            // This is a flag test, so a zone marked with Css together with other flags still
            // qualifies.
            return ((zone.ExternalZone.AggregatedProperty & AggregatedProperty.Css) == AggregatedProperty.Css);
        }

        public override string GetPropertyValue(IOxygenServerZone zone)
        {
            string cssFiles = zone.GetPropertyValue("CssFiles");
            // A qualifying zone without CssFiles is logged as a warning, and null is still
            // returned to the caller.
            if (cssFiles == null)
            {
                Log.Warn(string.Format("The zone {0} should expose CssFiles to be aggregated.", zone.ExternalZone.Name));
            }
            return cssFiles;
        }
    }
}
