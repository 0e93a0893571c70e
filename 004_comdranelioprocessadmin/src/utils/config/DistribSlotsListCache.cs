using System.Collections.Generic;
using System.IO;
using System.Xml;

using com.dranelio.business.admin;
using com.dranelio.caching;
using com.dranelio.process.admin.Properties;

namespace com.dranelio.process.admin.utils.config
{
    /// <summary>
    /// Defines a cache which gonna watch for file change and will help to get the distribution slot list
    /// </summary>
    internal class DistribSlotsListCache : FileWatcherCache<ListElement<string>[]>
    {
        /// <summary>
        /// Initializes a DistribSlotsListCache instance
        /// </summary>
        public DistribSlotsListCache()
            : base(new FileInfo(Settings.Default.DistribSlotsConfigFile))
        {
        }

        /// <summary>
        /// Gets the distribution slot list
        /// </summary>
        /// <returns>return a list of distribution slot</returns>
        protected override ListElement<string>[] LoadConfig()
        {
            // The file is read again on each load, and entries keep the order of the "slot"
            // elements.
            using (var configFile = XmlReader.Create(ConfigFile.FullName))
            {
                var slots = new List<ListElement<string>>();
                while (configFile.ReadToFollowing("slot"))
                {
                    // The "url" attribute fills both values of the element, because a slot has no
                    // separate display name.
                    slots.Add(new ListElement<string>(configFile.GetAttribute("url"), configFile.GetAttribute("url")));
                }
                return slots.ToArray();
            }
        }
    }
}
