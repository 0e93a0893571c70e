using System;
using System.Collections.Generic;
using System.Xml.Linq;
using com.dranelio.business.admin;
using com.dranelio.factory.admin.Properties;
using com.dranelio.factory.admin.utils.config;

namespace com.dranelio.factory.admin.utils
{
    /// <summary>
    /// The video encoding configuration: the sections of the file named by the EncodingConfigFile
    /// setting (loaded on first use, reloaded when the file changes), and the server that the
    /// encoding mails go through.
    /// </summary>
    public class AdminVideoEncodingConfigurationHelper
    {
        private static readonly Lazy<AdminVideoEncodingConfigurationHelper> s_instance =
            new Lazy<AdminVideoEncodingConfigurationHelper>(() => new AdminVideoEncodingConfigurationHelper());

        private readonly Lazy<VideoEncodingCache> _cache = new Lazy<VideoEncodingCache>(() => new VideoEncodingCache());

        private AdminVideoEncodingConfigurationHelper()
        {
        }

        public static AdminVideoEncodingConfigurationHelper Instance
        {
            get { return s_instance.Value; }
        }

        private VideoEncodingConfig Config
        {
            get { return _cache.Value.Value; }
        }

        public List<EncodingProfile> EncodingProfiles
        {
            get { return Config.EncodingProfiles; }
        }

        /// <summary>
        /// Mail recipients of each language (keyed by language id).
        /// </summary>
        public Dictionary<int, EmailProfile> EmailProfiles
        {
            get { return Config.EmailProfiles; }
        }

        public List<ContextPartner> PreProcessActions
        {
            get { return Config.PreProcessActions; }
        }

        public XElement PostProcessActions
        {
            get { return Config.PostProcessActions; }
        }

        public XElement LogAction
        {
            get { return Config.LogAction; }
        }

        public List<ContextPartner> IncipitActions
        {
            get { return Config.IncipitActions; }
        }

        /// <summary>
        /// Where mails are sent: the mail distributor (tcp://host:port/DistributorManager) or an SMTP
        /// server (smtp://host:port).
        /// </summary>
        public Uri DistributorUri
        {
            get { return new Uri(Settings.Default.DistributorUri); }
        }
    }
}
