namespace com.dranelio.oxygen.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LeftToRight")]
        public global::System.Windows.FlowDirection FlowDirection {
            get {
                return ((global::System.Windows.FlowDirection)(this["FlowDirection"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfTypeNu xmlns:xsd=\"http://www.w" +
            "3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  " +
            "<TypeNu>All</TypeNu>\r\n  <TypeNu>Sport</TypeNu>\r\n  <TypeNu>Family</TypeNu>\r\n  <TypeNu" +
            ">Competition</TypeNu>\r\n  <TypeNu>RecurringEvent</TypeNu>\r\n  <TypeNu>Event</TypeNu>" +
            "\r\n  <TypeNu>Season</TypeNu>\r\n  <TypeNu>Country</TypeNu>\r\n  <TypeNu>Gender</TypeNu" +
            ">\r\n  <TypeNu>Discipline</TypeNu>\r\n  <TypeNu>Round</TypeNu>\r\n  <TypeNu>Group</TypeNu" +
            ">\r\n  <TypeNu>Match</TypeNu>\r\n  <TypeNu>Venue</TypeNu>\r\n  <TypeNu>StandingCategory</" +
            "TypeNu>\r\n  <TypeNu>Topic</TypeNu>\r\n  <TypeNu>Player</TypeNu>\r\n  <TypeNu>Team</TypeNu" +
            ">\r\n  <TypeNu>CatchUpVideo</TypeNu>\r\n  <TypeNu>Ply_Product</TypeNu>\r\n  <TypeNu>Ply" +
            "_Channel</TypeNu>\r\n  <TypeNu>Slideshow</TypeNu>\r\n  <TypeNu>Story</TypeNu>\r\n  <TypeN" +
            "u>Tag</TypeNu>\r\n  <TypeNu>Video</TypeNu>\r\n  <TypeNu>Channel</TypeNu>\r\n  <TypeNu>Men" +
            "uItem</TypeNu>\r\n  <TypeNu>InFlowChannel</TypeNu>\r\n  <TypeNu>InFlowAsset</TypeNu>\r\n  " +
            "<TypeNu>ViewAll</TypeNu>\r\n  <TypeNu>OlympicChannelVideo</TypeNu>\r\n</ArrayOfTypeNu>" +
            "")]
        public global::System.Collections.Generic.List<global::com.dranelio.enums.TypeNu> ContextualTypeNus {
            get {
                return ((global::System.Collections.Generic.List<global::com.dranelio.enums.TypeNu>)(this["ContextualTypeNus"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfTypeNu xmlns:xsd=\"http://www.w" +
            "3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n  " +
            "<TypeNu>All</TypeNu>\r\n  <TypeNu>Sport</TypeNu>\r\n  <TypeNu>Family</TypeNu>\r\n  <TypeNu" +
            ">Competition</TypeNu>\r\n  <TypeNu>RecurringEvent</TypeNu>\r\n  <TypeNu>Event</TypeNu>" +
            "\r\n  <TypeNu>Season</TypeNu>\r\n  <TypeNu>Country</TypeNu>\r\n  <TypeNu>Gender</TypeNu" +
            ">\r\n  <TypeNu>Discipline</TypeNu>\r\n  <TypeNu>Round</TypeNu>\r\n  <TypeNu>Group</TypeNu" +
            ">\r\n  <TypeNu>Match</TypeNu>\r\n  <TypeNu>Venue</TypeNu>\r\n  <TypeNu>StandingCategory</" +
            "TypeNu>\r\n  <TypeNu>Topic</TypeNu>\r\n  <TypeNu>Player</TypeNu>\r\n  <TypeNu>Team</TypeNu" +
            ">\r\n  <TypeNu>CatchUpVideo</TypeNu>\r\n  <TypeNu>Ply_Product</TypeNu>\r\n  <TypeNu>Ply" +
            "_Channel</TypeNu>\r\n  <TypeNu>Slideshow</TypeNu>\r\n  <TypeNu>Story</TypeNu>\r\n  <TypeN" +
            "u>Tag</TypeNu>\r\n  <TypeNu>User</TypeNu>\r\n  <TypeNu>Video</TypeNu>\r\n  <TypeNu>Channe" +
            "l</TypeNu>\r\n  <TypeNu>MenuItem</TypeNu>\r\n  <TypeNu>InFlowChannel</TypeNu>\r\n  <TypeNu" +
            ">InFlowAsset</TypeNu>\r\n  <TypeNu>ViewAll</TypeNu>\r\n  <TypeNu>OlympicChannelVideo</Ty" +
            "peNu>\r\n</ArrayOfTypeNu>")]
        public global::System.Collections.Generic.List<global::com.dranelio.enums.TypeNu> ContextualTypeNusAdmin {
            get {
                return ((global::System.Collections.Generic.List<global::com.dranelio.enums.TypeNu>)(this["ContextualTypeNusAdmin"]));
            }
        }
    }
}
