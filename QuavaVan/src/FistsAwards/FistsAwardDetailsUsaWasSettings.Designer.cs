using System.Windows.Forms;
using ControlLibrary;
using QuavaVan.Properties;

namespace QuavaVan.FistsAwards
{
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once InconsistentNaming
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
    internal sealed class FistsAwardDetailsUsaWasSettings : System.Configuration.ApplicationSettingsBase
    {
        public static FistsAwardDetailsUsaWasSettings Default { get; } = (FistsAwardDetailsUsaWasSettings)Synchronized(new FistsAwardDetailsUsaWasSettings());

        #region Properties produced by Visual Studio IDE which are stored in the app.config files
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1, -1")]
        public System.Drawing.Size FistsAwardDetailsUsaWasSize
        {
            get { return ((System.Drawing.Size)(this["FistsAwardDetailsUsaWasSize"])); }
            set { this["FistsAwardDetailsUsaWasSize"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1, -1")]
        public System.Drawing.Point FistsAwardDetailsUsaWasLocation
        {
            get { return ((System.Drawing.Point)(this["FistsAwardDetailsUsaWasLocation"])); }
            set { this["FistsAwardDetailsUsaWasLocation"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Normal")]
        public System.Windows.Forms.FormWindowState FistsAwardDetailsUsaWasWindowState
        {
            get { return ((System.Windows.Forms.FormWindowState)(this["FistsAwardDetailsUsaWasWindowState"])); }
            set { this["FistsAwardDetailsUsaWasWindowState"] = value; }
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
        [System.Configuration.DefaultSettingValue("-1")]
        public int ScoStatesSplitterDistance
        {
            get { return ((int)(this["ScoStatesSplitterDistance"])); }
            set { this["ScoStatesSplitterDistance"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] LvwStatesColumnWidths
        {
            get { return ((int[])(this["LvwStatesColumnWidths"])); }
            set { this["LvwStatesColumnWidths"] = value; }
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

        [System.Configuration.UserScopedSetting()]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Configuration.DefaultSettingValue("True")]
        public bool LvwStatesSortColumnAscending
        {
            get { return ((bool)(this["LvwStatesSortColumnAscending"])); }
            set { this["LvwStatesSortColumnAscending"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Configuration.DefaultSettingValue("-1")]
        public int LvwStatesSortColumnId
        {
            get { return ((int)(this["LvwStatesSortColumnId"])); }
            set { this["LvwStatesSortColumnId"] = value; }
        }
        #endregion
    }
}
