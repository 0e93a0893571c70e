/*
 * Adapts the legacy section-handler interface by handing the raw section XML node to
 * DatabasesSection.GetSection and returning the parsed section as an object.
 */
using System.Configuration;
using System.Xml;

namespace com.dranelio.data
{
    [System.Obsolete("ConfigurationHandler has been deprecated. Please investigate the use of DatabasesSection instead.")]
    public class ConfigurationHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            return DatabasesSection.GetSection(section);
        }
    }
}
