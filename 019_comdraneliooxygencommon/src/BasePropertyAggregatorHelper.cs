/*
 * Defines how a property is aggregated across zones: IsZoneOK decides whether a zone takes part,
 * and GetPropertyValue reads that zone's value. The XmlInclude and SoapInclude lists let the
 * serializers write and read the five concrete helpers through this base type.
 */
using System;
using System.Xml.Serialization;

namespace com.dranelio.oxygen.common
{
    [Serializable]
    [XmlInclude(typeof(OASPropertyAggregatorHelper))]
    [XmlInclude(typeof(OASAsyncPropertyAggregatorHelper))]
    [XmlInclude(typeof(CSSPropertyAggregatorHelper))]
    [XmlInclude(typeof(JavascriptPropertyAggregatorHelper))]
    [XmlInclude(typeof(LabelPropertyAggregatorHelper))]
    [SoapInclude(typeof(OASPropertyAggregatorHelper))]
    [SoapInclude(typeof(OASAsyncPropertyAggregatorHelper))]
    [SoapInclude(typeof(CSSPropertyAggregatorHelper))]
    [SoapInclude(typeof(JavascriptPropertyAggregatorHelper))]
    [SoapInclude(typeof(LabelPropertyAggregatorHelper))]
    [XmlRoot("aggregatorhelper")]
    public abstract class BasePropertyAggregatorHelper
    {
        public abstract bool IsZoneOK(IOxygenServerZone zone);

        public abstract string GetPropertyValue(IOxygenServerZone zone);
    }
}
