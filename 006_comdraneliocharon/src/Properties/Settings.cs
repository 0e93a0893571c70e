namespace com.dranelio.charon.Properties
{
    /// <summary>
    /// Application settings of the Styx cache, read from the
    /// applicationSettings/com.dranelio.charon.Properties.Settings section of the host's config file.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Environment used by the lookups when the caller gives none.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Production")]
        public global::com.dranelio.enums.Environment Environment
        {
            get { return ((global::com.dranelio.enums.Environment)(this["Environment"])); }
        }

        /// <summary>
        /// Age in minutes after which the cache is rebuilt.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int CachedTimeInMinutes
        {
            get { return ((int)(this["CachedTimeInMinutes"])); }
        }

        /// <summary>
        /// Minimum time in seconds between two background rebuilds.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int GraceTimeInSeconds
        {
            get { return ((int)(this["GraceTimeInSeconds"])); }
        }
    }
}
