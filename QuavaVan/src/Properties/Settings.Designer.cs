// Properties.Settings: the program's user settings (user.config), in the style of a generated Settings.Designer.cs.
namespace QuavaVan.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string callsign {
            get {
                return ((string)(this["callsign"]));
            }
            set {
                this["callsign"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool logbookInternal {
            get {
                return ((bool)(this["logbookInternal"]));
            }
            set {
                this["logbookInternal"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string logbookFile {
            get {
                return ((string)(this["logbookFile"]));
            }
            set {
                this["logbookFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int tcConverter {
            get {
                return ((int)(this["tcConverter"]));
            }
            set {
                this["tcConverter"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime reportDateTime {
            get {
                return ((global::System.DateTime)(this["reportDateTime"]));
            }
            set {
                this["reportDateTime"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int reportType {
            get {
                return ((int)(this["reportType"]));
            }
            set {
                this["reportType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int callsignChecklistPeriod {
            get {
                return ((int)(this["callsignChecklistPeriod"]));
            }
            set {
                this["callsignChecklistPeriod"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("63")]
        public int callsignChecklistMaxRows {
            get {
                return ((int)(this["callsignChecklistMaxRows"]));
            }
            set {
                this["callsignChecklistMaxRows"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int callsignChecklistMaxColumns {
            get {
                return ((int)(this["callsignChecklistMaxColumns"]));
            }
            set {
                this["callsignChecklistMaxColumns"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int callsignChecklistBands {
            get {
                return ((int)(this["callsignChecklistBands"]));
            }
            set {
                this["callsignChecklistBands"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection callsignChecklistBandsListAllBands {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["callsignChecklistBandsListAllBands"]));
            }
            set {
                this["callsignChecklistBandsListAllBands"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection callsignChecklistBandsListIncludeSelectedBands {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["callsignChecklistBandsListIncludeSelectedBands"]));
            }
            set {
                this["callsignChecklistBandsListIncludeSelectedBands"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection callsignChecklistBandsListExcludeSelectedBands {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["callsignChecklistBandsListExcludeSelectedBands"]));
            }
            set {
                this["callsignChecklistBandsListExcludeSelectedBands"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int rbFistsAwardCategory {
            get {
                return ((int)(this["rbFistsAwardCategory"]));
            }
            set {
                this["rbFistsAwardCategory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("All")]
        public string cboRsgbVhfContestMode {
            get {
                return ((string)(this["cboRsgbVhfContestMode"]));
            }
            set {
                this["cboRsgbVhfContestMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string lastRsgbVhfContestId {
            get {
                return ((string)(this["lastRsgbVhfContestId"]));
            }
            set {
                this["lastRsgbVhfContestId"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("602, 530")]
        public global::System.Drawing.Size QuavaVanSize {
            get {
                return ((global::System.Drawing.Size)(this["QuavaVanSize"]));
            }
            set {
                this["QuavaVanSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1, -1")]
        public global::System.Drawing.Point QuavaVanLocation {
            get {
                return ((global::System.Drawing.Point)(this["QuavaVanLocation"]));
            }
            set {
                this["QuavaVanLocation"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState QuavaVanWindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["QuavaVanWindowState"]));
            }
            set {
                this["QuavaVanWindowState"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int[] QuavaVanLvwFistsAwardsListColumnWidths {
            get {
                return ((int[])(this["QuavaVanLvwFistsAwardsListColumnWidths"]));
            }
            set {
                this["QuavaVanLvwFistsAwardsListColumnWidths"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int userSettingsTab {
            get {
                return ((int)(this["userSettingsTab"]));
            }
            set {
                this["userSettingsTab"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserSettingsTabId {
            get {
                return ((string)(this["UserSettingsTabId"]));
            }
            set {
                this["UserSettingsTabId"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DxccReviewSortColumn {
            get {
                return ((int)(this["DxccReviewSortColumn"]));
            }
            set {
                this["DxccReviewSortColumn"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Ascending")]
        public global::System.Windows.Forms.SortOrder DxccReviewSortOrder {
            get {
                return ((global::System.Windows.Forms.SortOrder)(this["DxccReviewSortOrder"]));
            }
            set {
                this["DxccReviewSortOrder"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SettingsDownloadMethod {
            get {
                return ((int)(this["SettingsDownloadMethod"]));
            }
            set {
                this["SettingsDownloadMethod"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SettingsSourceFile {
            get {
                return ((string)(this["SettingsSourceFile"]));
            }
            set {
                this["SettingsSourceFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime MemberListDownloadCheckedDate {
            get {
                return ((global::System.DateTime)(this["MemberListDownloadCheckedDate"]));
            }
            set {
                this["MemberListDownloadCheckedDate"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ActivityDisables {
            get {
                return ((string)(this["ActivityDisables"]));
            }
            set {
                this["ActivityDisables"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime LastVersionCheck {
            get {
                return ((global::System.DateTime)(this["LastVersionCheck"]));
            }
            set {
                this["LastVersionCheck"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseHttpsWebServices {
            get {
                return ((bool)(this["UseHttpsWebServices"]));
            }
            set {
                this["UseHttpsWebServices"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AskedAboutUsingHttpWebServices {
            get {
                return ((bool)(this["AskedAboutUsingHttpWebServices"]));
            }
            set {
                this["AskedAboutUsingHttpWebServices"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int webServiceHost {
            get {
                return ((int)(this["webServiceHost"]));
            }
            set {
                this["webServiceHost"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayUtc {
            get {
                return ((bool)(this["DisplayUtc"]));
            }
            set {
                this["DisplayUtc"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowTimesIn24HourFormat {
            get {
                return ((bool)(this["ShowTimesIn24HourFormat"]));
            }
            set {
                this["ShowTimesIn24HourFormat"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Allow30mFrequenciesBelow10x1MHz {
            get {
                return ((bool)(this["Allow30mFrequenciesBelow10x1MHz"]));
            }
            set {
                this["Allow30mFrequenciesBelow10x1MHz"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PromptForEucwSnakesAndLaddersEntry {
            get {
                return ((bool)(this["PromptForEucwSnakesAndLaddersEntry"]));
            }
            set {
                this["PromptForEucwSnakesAndLaddersEntry"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CheckFistsMemberListAge {
            get {
                return ((bool)(this["CheckFistsMemberListAge"]));
            }
            set {
                this["CheckFistsMemberListAge"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public uint ShowFeatureUpdates {
            get {
                return ((uint)(this["ShowFeatureUpdates"]));
            }
            set {
                this["ShowFeatureUpdates"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5000")]
        public uint FduFiveDayQrpQsosTxPowerLimit {
            get {
                return ((uint)(this["FduFiveDayQrpQsosTxPowerLimit"]));
            }
            set {
                this["FduFiveDayQrpQsosTxPowerLimit"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FduFiveDayQrpQsosTxPowerExact {
            get {
                return ((bool)(this["FduFiveDayQrpQsosTxPowerExact"]));
            }
            set {
                this["FduFiveDayQrpQsosTxPowerExact"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FduFiveDayQrpQsosDxOnly {
            get {
                return ((bool)(this["FduFiveDayQrpQsosDxOnly"]));
            }
            set {
                this["FduFiveDayQrpQsosDxOnly"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Development {
            get {
                return ((bool)(this["Development"]));
            }
            set {
                this["Development"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Version {
            get {
                return ((int)(this["Version"]));
            }
            set {
                this["Version"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool shownAboutDialog {
            get {
                return ((bool)(this["shownAboutDialog"]));
            }
            set {
                this["shownAboutDialog"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool shownNewUserDialog {
            get {
                return ((bool)(this["shownNewUserDialog"]));
            }
            set {
                this["shownNewUserDialog"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_2_5_0 {
            get {
                return ((bool)(this["UpgradedTo_2_5_0"]));
            }
            set {
                this["UpgradedTo_2_5_0"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_2_5_1 {
            get {
                return ((bool)(this["UpgradedTo_2_5_1"]));
            }
            set {
                this["UpgradedTo_2_5_1"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_2_5_3 {
            get {
                return ((bool)(this["UpgradedTo_2_5_3"]));
            }
            set {
                this["UpgradedTo_2_5_3"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_2_6_0 {
            get {
                return ((bool)(this["UpgradedTo_2_6_0"]));
            }
            set {
                this["UpgradedTo_2_6_0"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_2_7_1 {
            get {
                return ((bool)(this["UpgradedTo_2_7_1"]));
            }
            set {
                this["UpgradedTo_2_7_1"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_2_7_2 {
            get {
                return ((bool)(this["UpgradedTo_2_7_2"]));
            }
            set {
                this["UpgradedTo_2_7_2"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_2_8_0 {
            get {
                return ((bool)(this["UpgradedTo_2_8_0"]));
            }
            set {
                this["UpgradedTo_2_8_0"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_3_0_1 {
            get {
                return ((bool)(this["UpgradedTo_3_0_1"]));
            }
            set {
                this["UpgradedTo_3_0_1"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_3_0_2 {
            get {
                return ((bool)(this["UpgradedTo_3_0_2"]));
            }
            set {
                this["UpgradedTo_3_0_2"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_3_0_5 {
            get {
                return ((bool)(this["UpgradedTo_3_0_5"]));
            }
            set {
                this["UpgradedTo_3_0_5"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_3_1_3 {
            get {
                return ((bool)(this["UpgradedTo_3_1_3"]));
            }
            set {
                this["UpgradedTo_3_1_3"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_3_1_6 {
            get {
                return ((bool)(this["UpgradedTo_3_1_6"]));
            }
            set {
                this["UpgradedTo_3_1_6"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_3_2_1 {
            get {
                return ((bool)(this["UpgradedTo_3_2_1"]));
            }
            set {
                this["UpgradedTo_3_2_1"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_3_2_5 {
            get {
                return ((bool)(this["UpgradedTo_3_2_5"]));
            }
            set {
                this["UpgradedTo_3_2_5"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_3_2_7 {
            get {
                return ((bool)(this["UpgradedTo_3_2_7"]));
            }
            set {
                this["UpgradedTo_3_2_7"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_3_4_2 {
            get {
                return ((bool)(this["UpgradedTo_3_4_2"]));
            }
            set {
                this["UpgradedTo_3_4_2"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_3_4_5 {
            get {
                return ((bool)(this["UpgradedTo_3_4_5"]));
            }
            set {
                this["UpgradedTo_3_4_5"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_3_4_6 {
            get {
                return ((bool)(this["UpgradedTo_3_4_6"]));
            }
            set {
                this["UpgradedTo_3_4_6"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UpgradedTo_3_7_0 {
            get {
                return ((bool)(this["UpgradedTo_3_7_0"]));
            }
            set {
                this["UpgradedTo_3_7_0"] = value;
            }
        }
    }
}
