using System.IO;

using com.dranelio.business.admin;
using com.dranelio.caching;
using com.dranelio.process.admin.Properties;

namespace com.dranelio.process.admin.utils.config
{
    /// <summary>
    /// Defines a cache which gonna watch for file change and will help to get template config
    /// </summary>
    internal sealed class TemplateConfigCache : FileWatcherConfigSectionCache<TemplateSection, TemplateSection>
    {
        /// <summary>
        /// Initializes a TemplateConfigCache instance
        /// </summary>
        public TemplateConfigCache()
            : base(new FileInfo(Settings.Default.PublicationTemplatesConfigFile), "templatetypes")
        {
        }

        /// <summary>
        /// Transforms a template section into a template cache element
        /// </summary>
        /// <param name="configSection">the template section</param>
        /// <returns>returns a template cache element</returns>
        protected override TemplateSection TransformConfigSection(TemplateSection configSection)
        {
            // The section is returned as it is, with no transformation, so callers work on the
            // parsed configuration object.
            return configSection;
        }
    }
}
