using System.Windows.Forms;
using ControlLibrary;
using QuavaVan.Properties;

namespace QuavaVan.FistsAwards
{
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once InconsistentNaming
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    internal sealed class FistsAwardDetailsPrefixSettings : System.Configuration.ApplicationSettingsBase
    {
        public static FistsAwardDetailsPrefixSettings Default { get; } = (FistsAwardDetailsPrefixSettings)Synchronized(new FistsAwardDetailsPrefixSettings());

        #region Properties produced by Visual Studio IDE which are stored in the app.config files

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] LvwQsosColumnWidths
        {
            get { return ((int[])(this["LvwQsosColumnWidths"])); }
            set { this["LvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1, -1")]
        public System.Drawing.Size FistsAwardDetailsPrefixSize
        {
            get { return ((System.Drawing.Size)(this["FistsAwardDetailsPrefixSize"])); }
            set { this["FistsAwardDetailsPrefixSize"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1, -1")]
        public System.Drawing.Point FistsAwardDetailsPrefixLocation
        {
            get { return ((System.Drawing.Point)(this["FistsAwardDetailsPrefixLocation"])); }
            set { this["FistsAwardDetailsPrefixLocation"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Normal")]
        public System.Windows.Forms.FormWindowState FistsAwardDetailsPrefixWindowState
        {
            get { return ((System.Windows.Forms.FormWindowState)(this["FistsAwardDetailsPrefixWindowState"])); }
            set { this["FistsAwardDetailsPrefixWindowState"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int ScoPrefixesSplitterDistance
        {
            get { return ((int)(this["ScoPrefixesSplitterDistance"])); }
            set { this["ScoPrefixesSplitterDistance"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Diagnostics.DebuggerNonUserCode()]
        public int[] DgvPrefixesColumnWidths
        {
            get { return ((int[])(this["DgvPrefixesColumnWidths"])); }
            set { this["DgvPrefixesColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Configuration.DefaultSettingValue("True")]
        public bool LvwQsosSortColumnAscending
        {
            get { return ((bool)(this["LvwQsosSortColumnAscending"])); }
            set { this["LvwQsosSortColumnAscending"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Configuration.DefaultSettingValue("-1")]
        public int LvwQsosSortColumnId
        {
            get { return ((int)(this["LvwQsosSortColumnId"])); }
            set { this["LvwQsosSortColumnId"] = value; }
        }
        #endregion
    }
}
