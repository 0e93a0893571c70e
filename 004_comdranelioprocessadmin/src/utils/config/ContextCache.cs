using System.Collections.Generic;
using System.IO;

using com.dranelio.business.admin;
using com.dranelio.caching;
using com.dranelio.process.admin.Properties;

namespace com.dranelio.process.admin.utils.config
{
    /// <summary>
    /// Defines a cache which gonna watch for file change and will help to get the context forest
    /// </summary>
    internal sealed class ContextConfigCache : FileWatcherConfigSectionCache<ContextCacheElement, ContextSection>
    {
        /// <summary>
        /// Initializes a ContextConfigCache instance
        /// </summary>
        public ContextConfigCache()
            : base(new FileInfo(Settings.Default.ContextConfigFile), "context")
        {
        }

        /// <summary>
        /// Transforms a context section into a context cache element
        /// </summary>
        /// <param name="configSection">the context section</param>
        /// <returns>returns a cached context element</returns>
        protected override ContextCacheElement TransformConfigSection(ContextSection configSection)
        {
            // Builds a new element on each transform, so a config reload replaces the whole forest
            // instead of merging into the old one.
            ContextCacheElement contextElt = new ContextCacheElement();
            contextElt.Forest = new Dictionary<AdminDataType, ContextChildElement>();
            foreach (ContextChildElement tree in configSection.ContextTree)
            {
                // Dictionary.Add throws ArgumentException if two trees share a Type, so each
                // AdminDataType may appear only once in the section.
                contextElt.Forest.Add(tree.Type, tree);
            }
            return contextElt;
        }
    }

    /// <summary>
    /// a context cached element
    /// </summary>
    internal class ContextCacheElement
    {
        /// <summary>
        /// get and set the context forest
        /// </summary>
        internal IDictionary<AdminDataType, ContextChildElement> Forest { get; set; }
    }
}
