namespace QuavaVan.FistsAwards {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    internal sealed partial class FistsAwardDetailsFduAlphaNumericSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static FistsAwardDetailsFduAlphaNumericSettings defaultInstance = ((FistsAwardDetailsFduAlphaNumericSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FistsAwardDetailsFduAlphaNumericSettings())));
        
        public static FistsAwardDetailsFduAlphaNumericSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int[] LvwQsosColumnWidths {
            get {
                return ((int[])(this["LvwQsosColumnWidths"]));
            }
            set {
                this["LvwQsosColumnWidths"] = value;
            }
        }
    }
}
