using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using com.dranelio.business.admin;
using com.dranelio.caching;
using com.dranelio.logging;
using com.dranelio.process.admin.Properties;
using com.dranelio.toolkit;

namespace com.dranelio.process.admin.utils.config
{
    /// <summary>
    /// Defines a cache which gonna watch for file change and will help to get all packshots config
    /// </summary>
    internal sealed class PackshotConfigCache : FileWatcherCache<PackshotConfig>
    {
        /// <summary>
        /// Initializes a PackshotConfigCache instance
        /// </summary>
        public PackshotConfigCache()
            : base(new FileInfo(Settings.Default.PackshotConfigFile))
        {
        }

        /// <summary>
        /// Transforms a packshot section into a packshot cache element
        /// </summary>
        /// <returns>returns a packshot cache element</returns>
        protected override PackshotConfig LoadConfig()
        {
            // A missing file is logged and then thrown as an error, so callers see a failure
            // rather than an empty config.
            if (!ConfigFile.Exists)
            {
                Log.Error("Cannot find the configuration File (Add the property setting in .config file [PackshotConfigFile]");
                throw new ApplicationException("Cannot find the configuration File (Add the property in .config file [PackshotConfigFile]");
            }
            try
            {
                // Only "packshot" elements under config/packshots are read, at any depth. If the
                // "config" or "packshots" element is missing, Element returns null, the next call
                // throws, and the catch below handles it.
                var packshotsConfigured = System.Xml.Linq.XDocument.Load(ConfigFile.FullName).Element("config").Element("packshots").Descendants("packshot");

                var listPackshots = new List<PackshotElement>();

                foreach (var packshot in packshotsConfigured)
                {
                    var name = XmlUtils.GetAttributeValue(packshot, "name");
                    var path = XmlUtils.GetAttributeValue(packshot, "path");
                    // Without an "isdefault" attribute a packshot is not the default. Without
                    // "language" its LanguageId stays at -1.
                    bool isDefault = false;
                    int languageId = -1;
                    if (XmlUtils.GetAttributeValue(packshot, "isdefault") != null)
                        isDefault = Convert.ToBoolean(XmlUtils.GetAttributeValue(packshot, "isdefault"));

                    if (XmlUtils.GetAttributeValue(packshot, "language") != null)
                        languageId = Convert.ToInt32(XmlUtils.GetAttributeValue(packshot, "language"));

                    listPackshots.Add(new PackshotElement(name, path, isDefault, languageId));
                }

                return new PackshotConfig { Packshots = listPackshots };
            }
            catch (Exception ex)
            {
                // A parse error is logged and not rethrown, so execution continues to the fallback
                // below.
                Log.Error("Cannot Load the Configuration File {0}.", ex, ConfigFile.FullName);
            }

            // This fallback leaves Packshots null, not an empty list, so code reading it must
            // check for null.
            return new PackshotConfig();
        }
    }

    /// <summary>
    /// a packshot cached element
    /// </summary>
    internal class PackshotElement
    {
        /// <summary>
        /// Initializes a PackshotElement instance
        /// </summary>
        /// <param name="name">Element name</param>
        /// <param name="path">Element path</param>
        /// <param name="isDefault">Element default boolean</param>
        /// <param name="languageId">Element language id</param>
        public PackshotElement(string name, string path, bool isDefault, int languageId)
        {
            Name = name;
            Path = path;
            IsDefault = isDefault;
            LanguageId = languageId;
        }

        /// <summary>
        /// get and set the packshot name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// get and set the packshot path
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// get and set the packshot default boolean
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// get and set the packshot language id
        /// </summary>
        public int LanguageId { get; set; }
    }

    /// <summary>
    /// a packshot cached element
    /// </summary>
    internal class PackshotConfig
    {
        /// <summary>
        /// get and set the packshot list
        /// </summary>
        public List<PackshotElement> Packshots { get; set; }
    }
}
