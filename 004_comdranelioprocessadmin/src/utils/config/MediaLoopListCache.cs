using System.Collections.Generic;
using System.IO;
using System.Xml;

using com.dranelio.business.admin;
using com.dranelio.caching;
using com.dranelio.process.admin.Properties;

namespace com.dranelio.process.admin.utils.config
{
    /// <summary>
    /// Defines a cache which gonna watch for file change and will help to get the media loop list
    /// </summary>
    internal class MediaLoopListCache : FileWatcherCache<ListElement<string>[]>
    {
        /// <summary>
        /// Initializes a MediaLoopListCache instance
        /// </summary>
        public MediaLoopListCache()
            : base(new FileInfo(Settings.Default.MediaLoopConfigFile))
        {
        }

        /// <summary>
        /// Gets the media loop list
        /// </summary>
        /// <returns>return a list of media loop</returns>
        protected override ListElement<string>[] LoadConfig()
        {
            // Reads the file with a forward-only reader, so the loop entries come out in document
            // order.
            using (var configFile = XmlReader.Create(ConfigFile.FullName))
            {
                var medias = new List<ListElement<string>>();

                // ReadToFollowing finds every "loop" element at any depth, not only direct
                // children of the root. A file with no such element gives an empty array.
                while (configFile.ReadToFollowing("loop"))
                {
                    // An attribute that is absent comes back from GetAttribute as null and is
                    // stored that way, without any error.
                    medias.Add(new ListElement<string>(configFile.GetAttribute("name"), configFile.GetAttribute("file")));
                }
                return medias.ToArray();
            }
        }
    }
}
