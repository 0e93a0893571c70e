/*
 * Narrows the OAS aggregator to asynchronous zones. A zone qualifies only if it is plugged to OAS
 * and its IsAsynchronous property parses as true. The Positions value comes unchanged from the
 * parent class.
 */
using System.Xml.Serialization;

namespace com.dranelio.oxygen.common
{
    [XmlRoot("oasasyncaggregatorhelper")]
    public class OASAsyncPropertyAggregatorHelper : OASPropertyAggregatorHelper
    {
        public override bool IsZoneOK(IOxygenServerZone zone)
        {
            if (!base.IsZoneOK(zone))
            {
                return false;
            }

            // Check if IsAsynch exists and is true
            string asyncValue = zone.GetPropertyValue("IsAsynchronous");

            // A missing or unparsable value counts as not asynchronous. bool.TryParse accepts
            // "true" in any letter case, so "True" qualifies but "1" does not.
            if (asyncValue == null) 
            {
                return false;
            }

            bool asyncValueBool = false;
            if (!bool.TryParse(asyncValue, out asyncValueBool))
            {
                return false;
            }

            if (!asyncValueBool)
            {
                return false;
            }

            return true;
        }
    }
}
