namespace QuavaVan.FistsAwards {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    internal sealed partial class FistsAwardDetailsAlphaNumericSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static FistsAwardDetailsAlphaNumericSettings defaultInstance = ((FistsAwardDetailsAlphaNumericSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FistsAwardDetailsAlphaNumericSettings())));
        
        public static FistsAwardDetailsAlphaNumericSettings Default {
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
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1, -1")]
        public global::System.Drawing.Size FistsAwardDetailsAlphaNumericSize {
            get {
                return ((global::System.Drawing.Size)(this["FistsAwardDetailsAlphaNumericSize"]));
            }
            set {
                this["FistsAwardDetailsAlphaNumericSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1, -1")]
        public global::System.Drawing.Point FistsAwardDetailsAlphaNumericLocation {
            get {
                return ((global::System.Drawing.Point)(this["FistsAwardDetailsAlphaNumericLocation"]));
            }
            set {
                this["FistsAwardDetailsAlphaNumericLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState FistsAwardDetailsAlphaNumericWindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["FistsAwardDetailsAlphaNumericWindowState"]));
            }
            set {
                this["FistsAwardDetailsAlphaNumericWindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int ScoAlphaNumericsSplitterDistance {
            get {
                return ((int)(this["ScoAlphaNumericsSplitterDistance"]));
            }
            set {
                this["ScoAlphaNumericsSplitterDistance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int[] DgvAlphaNumericsColumnWidths {
            get {
                return ((int[])(this["DgvAlphaNumericsColumnWidths"]));
            }
            set {
                this["DgvAlphaNumericsColumnWidths"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LvwQsosSortColumnAscending {
            get {
                return ((bool)(this["LvwQsosSortColumnAscending"]));
            }
            set {
                this["LvwQsosSortColumnAscending"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int LvwQsosSortColumnId {
            get {
                return ((int)(this["LvwQsosSortColumnId"]));
            }
            set {
                this["LvwQsosSortColumnId"] = value;
            }
        }
    }
}
