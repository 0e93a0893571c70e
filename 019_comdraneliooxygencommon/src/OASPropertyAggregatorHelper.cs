/*
 * Aggregates OAS positions across zones. A zone qualifies when its ZoneType has the OAS flag, and
 * it contributes its Positions property value.
 */
using System.Xml.Serialization;

namespace com.dranelio.oxygen.common
{
    /// <summary>
    /// Declares the async subclass so XML and SOAP serialization of this type can carry it.
    /// </summary>
    [XmlInclude(typeof(OASAsyncPropertyAggregatorHelper))]
    [SoapInclude(typeof(OASAsyncPropertyAggregatorHelper))]
    [XmlRoot("oasaggregatorhelper")]
    public class OASPropertyAggregatorHelper : BasePropertyAggregatorHelper
    {
        public override bool IsZoneOK(IOxygenServerZone zone)
        {
            // Check if the zone is plugged to OAS
            if ((zone.ExternalZone.ZoneType & ZoneType.OAS) != ZoneType.OAS)
            {
                return false;
            }
            return true;
        }

        public override string GetPropertyValue(IOxygenServerZone zone)
        {
            return zone.GetPropertyValue("Positions");
        }
    }
}
