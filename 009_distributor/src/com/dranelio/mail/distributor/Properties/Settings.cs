/*
 * Exposes the distributor's application-scoped settings as read-only typed properties. Each
 * property reads the settings indexer by its own key and falls back to the value in its
 * DefaultSettingValue attribute when configuration supplies none. One synchronized instance,
 * reached through Default, is shared by all callers.
 */
namespace com.dranelio.mail.distributor.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized returns a thread-safe wrapper, so the worker thread and the service control
        /// path can read settings concurrently.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The string default is converted to a Uri by the settings framework;
        /// Distributor.Initialize uses this value only when the SmtpUri app setting is absent or
        /// not an absolute URI.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("smtp://smtp-relay.example:25")]
        public global::System.Uri DefaultSmtpUri {
            get {
                return ((global::System.Uri)(this["DefaultSmtpUri"]));
            }
        }
        
        /// <summary>
        /// Port for the remoting TCP channel, 12233 unless configured; an app setting named
        /// DistributorPort takes precedence in Distributor.Initialize.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12233")]
        public int DefaultPort {
            get {
                return ((int)(this["DefaultPort"]));
            }
        }
        
        /// <summary>
        /// Read for the static Distributor.ServiceName property and for every start and stop log
        /// message.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Dranelio Mail Distributor [.Net 2.0]")]
        public string ServiceName {
            get {
                return ((string)(this["ServiceName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Service de distribution d'emails s'intercalant devant un serveur SMTP.\r\nVoir la documentation sur http://docs.example/documentation/com.dranelio.mail.v2.html.")]
        public string ServiceDescription {
            get {
                return ((string)(this["ServiceDescription"]));
            }
        }
        
        /// <summary>
        /// Integer setting read under the MailJobSendGap key, 10 unless configured.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int MailJobSendGap {
            get {
                return ((int)(this["MailJobSendGap"]));
            }
        }
    }
}
