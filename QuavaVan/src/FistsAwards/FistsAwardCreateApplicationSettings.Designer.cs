namespace QuavaVan.FistsAwards {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    internal sealed partial class FistsAwardCreateApplicationSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static FistsAwardCreateApplicationSettings defaultInstance = ((FistsAwardCreateApplicationSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FistsAwardCreateApplicationSettings())));
        
        public static FistsAwardCreateApplicationSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string applicationFile {
            get {
                return ((string)(this["applicationFile"]));
            }
            set {
                this["applicationFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string txtCallsign {
            get {
                return ((string)(this["txtCallsign"]));
            }
            set {
                this["txtCallsign"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string txtName {
            get {
                return ((string)(this["txtName"]));
            }
            set {
                this["txtName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string txtMemberNo {
            get {
                return ((string)(this["txtMemberNo"]));
            }
            set {
                this["txtMemberNo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string txtPostalAddress {
            get {
                return ((string)(this["txtPostalAddress"]));
            }
            set {
                this["txtPostalAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string txtEmailAddress {
            get {
                return ((string)(this["txtEmailAddress"]));
            }
            set {
                this["txtEmailAddress"] = value;
            }
        }
    }
}
