using System.Windows.Forms;
using ControlLibrary;
using QuavaVan.Properties;

namespace QuavaVan.FistsAwards
{
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once InconsistentNaming
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    internal sealed class FistsAwardDetailsRagChewersSettings : System.Configuration.ApplicationSettingsBase
    {
        public static FistsAwardDetailsRagChewersSettings Default { get; } = (FistsAwardDetailsRagChewersSettings)Synchronized(new FistsAwardDetailsRagChewersSettings());

        #region Properties produced by Visual Studio IDE which are stored in the app.config files

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1, -1")]
        public System.Drawing.Size FistsAwardsDetailsSize
        {
            get { return ((System.Drawing.Size)(this["FistsAwardsDetailsSize"])); }
            set { this["FistsAwardsDetailsSize"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1, -1")]
        public System.Drawing.Point FistsAwardsDetailsLocation
        {
            get { return ((System.Drawing.Point)(this["FistsAwardsDetailsLocation"])); }
            set { this["FistsAwardsDetailsLocation"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Normal")]
        public System.Windows.Forms.FormWindowState FistsAwardDetailsWindowState
        {
            get { return ((System.Windows.Forms.FormWindowState)(this["FistsAwardDetailsWindowState"])); }
            set { this["FistsAwardDetailsWindowState"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] LvwQsosColumnWidths
        {
            get { return ((int[])(this["LvwQsosColumnWidths"])); }
            set { this["LvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool LvwQsosSortColumnAscending
        {
            get { return ((bool)(this["LvwQsosSortColumnAscending"])); }
            set { this["LvwQsosSortColumnAscending"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int LvwQsosSortColumnId
        {
            get { return ((int)(this["LvwQsosSortColumnId"])); }
            set { this["LvwQsosSortColumnId"] = value; }
        }
        #endregion
    }
}
