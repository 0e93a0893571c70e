using System.Collections.Generic;
using System.IO;
using System.Xml;

using com.dranelio.business.admin;
using com.dranelio.caching;
using com.dranelio.process.admin.Properties;

namespace com.dranelio.process.admin.utils.config
{
    /// <summary>
    /// Defines a cache which gonna watch for file change and will help to get the video encoder list
    /// </summary>
    internal class EncoderListCache : FileWatcherCache<ListElement<string>[]>
    {
        /// <summary>
        /// Initializes a EncoderListCache instance
        /// </summary>
        public EncoderListCache()
            : base(new FileInfo(Settings.Default.EncodersConfigFile))
        {
        }

        /// <summary>
        /// Gets the video encoder list
        /// </summary>
        /// <returns>return a list of video encoders</returns>
        protected override ListElement<string>[] LoadConfig()
        {
            // Same forward-only pass as the media loop cache, reading "encoder" elements in
            // document order.
            using (var configFile = XmlReader.Create(ConfigFile.FullName))
            {
                var medias = new List<ListElement<string>>();
                // Matches "encoder" elements at any depth. If there are none, the result is an
                // empty array.
                while (configFile.ReadToFollowing("encoder"))
                {
                    // Each entry's first value comes from "name" and its second from "url". A
                    // missing attribute is stored as null.
                    medias.Add(new ListElement<string>(configFile.GetAttribute("name"), configFile.GetAttribute("url")));
                }
                return medias.ToArray();
            }
        }
    }
}
