using System;
using System.Configuration;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace QuavaVan.QsoLogging {

    /// <summary>User settings of the internal logbook and its QSO dialogs (generated-style settings class).</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class LoggingSettings : ApplicationSettingsBase {
        private static LoggingSettings defaultInstance = ((LoggingSettings)(ApplicationSettingsBase.Synchronized(new LoggingSettings())));
        public static LoggingSettings Default { get { return defaultInstance; } }
        private static string N([CallerMemberName] string name = null) { return name; }

        [UserScopedSetting, DefaultSettingValue("")] public string LvwQsosColumns { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting] public int[] LvwQsosColumnWidths { get { return (int[])this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string LvwQsosSortColumn { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int DefaultQsoFieldOrder { get { return (int)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int DefaultQsoStartDateTimeSource { get { return (int)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool useCurrentTime { get { return (bool)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int DxccConflictAction { get { return (int)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string DefaultEqslSent { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string EqslUploadUrl { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool MorseKeyTypeIntroductionShown { get { return (bool)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool QsoLogbookFirstUse { get { return (bool)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool NewQsoSheetFirstUse { get { return (bool)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string QsoLogbookFindSearchString { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool PromptIfExportingAllQsos { get { return (bool)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("-1, -1")] public Size NewQsoSize { get { return (Size)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("-1, -1")] public Point NewQsoLocation { get { return (Point)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("Normal")] public FormWindowState NewQsoWindowState { get { return (FormWindowState)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string backupDirectory { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool changeNameQTHFirstLetterToCap { get { return (bool)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string defaultQslMsg { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")] public bool showDistancesInKilometres { get { return (bool)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public double excelVersion { get { return (double)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int lastExportDialect { get { return (int)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastExportFileName { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")] public int lastExportFilterIndex { get { return (int)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")] public bool lastExportSelectionAllQsos { get { return (bool)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int lastAdditionalFields { get { return (int)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int lastAdditionalFieldsNewQso { get { return (int)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastBand { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastMode { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("1900-01-01")] public DateTime lastEndTime { get { return (DateTime)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public double lastFreq { get { return (double)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public double lastTxPwr { get { return (double)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")] public int lastStx { get { return (int)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("-1")] public int lastMyDxcc { get { return (int)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastMyAntenna { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastMyGridSquare { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastMyMorseKeyInfo { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastMyMorseKeyType { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastMyRadio { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastMySotaRef { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastOperator { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastOwnerCallsign { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastPropMode { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string lastStationCallsign { get { return (string)this[N()]; } set { this[N()] = value; } }
    }

    /// <summary>Saved layout of the QSO log sheet (generated-style settings class).</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class NewQsoSheetLayoutSettings : ApplicationSettingsBase {
        private static NewQsoSheetLayoutSettings defaultInstance = ((NewQsoSheetLayoutSettings)(ApplicationSettingsBase.Synchronized(new NewQsoSheetLayoutSettings())));
        public static NewQsoSheetLayoutSettings Default { get { return defaultInstance; } }
        private static string N([CallerMemberName] string name = null) { return name; }

        [UserScopedSetting, DefaultSettingValue("-1, -1")] public Size Size { get { return (Size)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("-1, -1")] public Point Location { get { return (Point)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("Normal")] public FormWindowState WindowState { get { return (FormWindowState)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string VisibleColumnIds { get { return (string)this[N()]; } set { this[N()] = value; } }
        [UserScopedSetting, DefaultSettingValue("")] public string ColumnDisplayIndexes { get { return (string)this[N()]; } set { this[N()] = value; } }
    }
}
