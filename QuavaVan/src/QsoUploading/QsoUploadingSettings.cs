/*
 * Strongly typed settings for the uploading code. They hold one user-scoped DateTime, LastTime,
 * which has a built-in default value and is read and written through the shared Default instance.
 */
namespace QuavaVan.QsoUploading {
    using System;
    
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    internal sealed class QsoUploadingSettings : global::System.Configuration.ApplicationSettingsBase {
        /// <summary>
        /// Synchronized wraps the instance so that it can be used from several threads.
        /// </summary>
        private static QsoUploadingSettings defaultInstance = ((QsoUploadingSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new QsoUploadingSettings())));
        
        public static QsoUploadingSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2014-01-01")]
        public System.DateTime LastTime {
            get {
                // The indexer returns object, so the value is cast back to DateTime.
                return ((System.DateTime)(this["LastTime"]));
            }
            set {
                this["LastTime"] = value;
            }
        }
    }
}
