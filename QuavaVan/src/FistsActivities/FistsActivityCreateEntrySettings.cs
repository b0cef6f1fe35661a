/*
 * Holds four per-user file-path strings, each empty until set, which are read and written through
 * one shared instance. Each property stores its value under a key equal to its own name in the
 * ApplicationSettingsBase store. Values last from one run to the next only when Save is called on
 * that instance.
 */
namespace QuavaVan.FistsActivities {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    internal sealed partial class FistsActivityCreateEntrySettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the single instance so that calls made through Default from several
        /// threads are serialised.
        /// </summary>
        private static FistsActivityCreateEntrySettings defaultInstance = ((FistsActivityCreateEntrySettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new FistsActivityCreateEntrySettings())));
        
        public static FistsActivityCreateEntrySettings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// User scope lets the value be changed at run time and kept per user. The empty default is
        /// what the getter returns until a value is set.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string fistsActivityFile {
            get {
                return ((string)(this["fistsActivityFile"]));
            }
            set {
                // The key string must stay equal to the property name, because the base class
                // looks up the setting by that name. The setter changes the value in memory only.
                this["fistsActivityFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string callsignChecklistFile {
            get {
                return ((string)(this["callsignChecklistFile"]));
            }
            set {
                this["callsignChecklistFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string rsgbVhfContestFile {
            get {
                return ((string)(this["rsgbVhfContestFile"]));
            }
            set {
                this["rsgbVhfContestFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string rsgbHfContestFile {
            get {
                return ((string)(this["rsgbHfContestFile"]));
            }
            set {
                this["rsgbHfContestFile"] = value;
            }
        }
    }
}
