namespace QuavaVan.FistsAwards {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    internal sealed partial class FistsAwardQsoDetailsSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static FistsAwardQsoDetailsSettings defaultInstance = ((FistsAwardQsoDetailsSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FistsAwardQsoDetailsSettings())));
        
        public static FistsAwardQsoDetailsSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastAdditionalFields {
            get {
                return ((int)(this["LastAdditionalFields"]));
            }
            set {
                this["LastAdditionalFields"] = value;
            }
        }
    }
}
