namespace com.dranelio.factory.admin.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>Folder prefix of the animation files (date folders and file names follow).</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("animations/")]
        public string AnimationFilePathPrefix {
            get {
                return ((string)(this["AnimationFilePathPrefix"]));
            }
        }
        
        /// <summary>Path of the video encoding configuration file.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("config/VideoEncoding.xml")]
        public string EncodingConfigFile {
            get {
                return ((string)(this["EncodingConfigFile"]));
            }
        }
        
        /// <summary>Whether GetAdminEntityLocalized reads the localized names.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool GetLocalizedNames {
            get {
                return ((bool)(this["GetLocalizedNames"]));
            }
        }
        
        /// <summary>Folder prefix of the live icon files.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("liveicons/")]
        public string LiveIconsFilePathPrefix {
            get {
                return ((string)(this["LiveIconsFilePathPrefix"]));
            }
        }
        
        /// <summary>Password of the Mediaflow FTP account.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MediaflowFtpPassword {
            get {
                return ((string)(this["MediaflowFtpPassword"]));
            }
        }
        
        /// <summary>URL of the Mediaflow FTP folder listed for videos.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ftp://localhost/")]
        public string MediaflowFtpUrl {
            get {
                return ((string)(this["MediaflowFtpUrl"]));
            }
        }
        
        /// <summary>User of the Mediaflow FTP account.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MediaflowFtpUser {
            get {
                return ((string)(this["MediaflowFtpUser"]));
            }
        }
        
        /// <summary>Path of the player products vignettes configuration file.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("config/PlayerProductsVignettes.xml")]
        public string PlayerProductsVignettesFilePath {
            get {
                return ((string)(this["PlayerProductsVignettesFilePath"]));
            }
        }
        
        /// <summary>Folder prefix of the stage profile files (date folders and file names follow).</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("stageprofiles/")]
        public string StageProfileFilePathPrefix {
            get {
                return ((string)(this["StageProfileFilePathPrefix"]));
            }
        }
        
        /// <summary>Whether search results take the cached picture URL of thumbnails.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseCachedPicturesInSearch {
            get {
                return ((bool)(this["UseCachedPicturesInSearch"]));
            }
        }
        
        /// <summary>Folder where the video encoding requests are written for the encoder.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("encoding/requests/")]
        public string EncodingRequestsPath {
            get {
                return ((string)(this["EncodingRequestsPath"]));
            }
        }
        
        /// <summary>Where mails are sent: the mail distributor (tcp://host:port/DistributorManager) or an SMTP server (smtp://host:port).</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("smtp://localhost:2525")]
        public string DistributorUri {
            get {
                return ((string)(this["DistributorUri"]));
            }
        }
        
        /// <summary>Host of the pictures on the internet; a stored picture path follows it.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://i.dranelio.com")]
        public string PicturesInternetUrl {
            get {
                return ((string)(this["PicturesInternetUrl"]));
            }
        }
        
        /// <summary>Host of the cached pictures shown in search results.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://i.dranelio.com/cache")]
        public string PicturesCachedInternetUrl {
            get {
                return ((string)(this["PicturesCachedInternetUrl"]));
            }
        }
        
        /// <summary>Folder of the picture files on the local filer.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("pictures")]
        public string PicturesLocalFilerPath {
            get {
                return ((string)(this["PicturesLocalFilerPath"]));
            }
        }
    }
}
