/*
 * Gives aggregator helpers a zone's external metadata and its named property values.
 */
namespace com.dranelio.oxygen.common
{
    public interface IOxygenServerZone
    {
        ExternalZone ExternalZone { get; set; }
        string GetPropertyValue(string propertyName);
    }
}
