using System;

namespace com.dranelio.factory.admin.utils.config
{
    /// <summary>
    /// The video encoding configuration of the file named by the EncodingConfigFile setting, loaded
    /// on first use and reloaded when the file changes.
    /// </summary>
    internal static class VideoEncodingConfigHelper
    {
        private static readonly Lazy<VideoEncodingCache> s_cache = new Lazy<VideoEncodingCache>(() => new VideoEncodingCache());

        internal static VideoEncodingConfig Config
        {
            get { return s_cache.Value.Value; }
        }
    }
}
