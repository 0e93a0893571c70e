namespace com.dranelio.oxygen.admin.Properties
{
    /// <summary>
    /// Settings of com.dranelio.oxygen, read from the applicationSettings section
    /// "com.dranelio.oxygen.admin.Properties.Settings" of the host's configuration file.
    /// </summary>
    [global::System.Configuration.SettingsProvider(typeof(global::System.Configuration.LocalFileSettingsProvider))]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Host of the ETS zones; empty to look the host up in charon.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EtsZoneHost
        {
            get { return ((string)(this["EtsZoneHost"])); }
        }

        /// <summary>
        /// Host of the other (Twilight) zones; empty to look the host up in charon.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TwilightZoneHost
        {
            get { return ((string)(this["TwilightZoneHost"])); }
        }

        /// <summary>
        /// Adds "aws-origin=true" to every zone URL.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseAwsOrigin
        {
            get { return ((bool)(this["UseAwsOrigin"])); }
        }

        /// <summary>
        /// ETS library written into each page XML ("etslibrary").
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EtsLibrary
        {
            get { return ((string)(this["EtsLibrary"])); }
        }
    }
}
