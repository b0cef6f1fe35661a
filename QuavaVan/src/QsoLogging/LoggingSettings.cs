/*
 * Keeps per-user settings in two ApplicationSettingsBase stores. The first holds the logbook list,
 * the QSO dialog defaults, the values remembered from the last QSO entered and the export choices.
 * The second holds the log sheet window's size, position and column layout. Each class creates one
 * synchronized instance and hands it out through Default. Every property reads and writes the base
 * indexer under a key equal to its own name, and converts the DefaultSettingValue text when
 * nothing has been stored; values reach disk only when Save is called on the instance.
 */
namespace QuavaVan.QsoLogging
{
    /// <summary>User settings of the internal logbook and its QSO dialogs (generated-style settings class).</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class LoggingSettings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized marks this single instance so that each indexer read and write takes a
        /// lock; every user of Default shares this one object, so a value set in one place is seen
        /// at once everywhere else.
        /// </summary>
        private static LoggingSettings defaultInstance = ((LoggingSettings)(System.Configuration.ApplicationSettingsBase.Synchronized(new LoggingSettings())));

        public static LoggingSettings Default
        {
            // No lazy creation is needed because the static field initializer has run before
            // Default can first be read.
            get { return defaultInstance; }
        }

        /// <summary>
        /// UserScopedSetting makes the value writable at run time and stores it per user, whereas
        /// application-scoped settings are read-only; DebuggerNonUserCode lets the debugger step
        /// over these accessors.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string LvwQsosColumns
        {
            // The key has to match the property name exactly, case included, because the base
            // class finds the setting by that name and saved values are stored under it; renaming
            // the property and the key together loses what users have already saved.
            get { return ((string)(this["LvwQsosColumns"])); }
            // Assigning through the indexer raises SettingChanging, whose handler can cancel the
            // change, and then PropertyChanged; nothing is written to disk at this point.
            set { this["LvwQsosColumns"] = value; }
        }

        /// <summary>
        /// This array setting has no DefaultSettingValue, so it starts as null rather than an empty
        /// array.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] LvwQsosColumnWidths
        {
            // Casting null to int[] succeeds, so before anything is stored this getter returns
            // null instead of throwing, and readers have to handle null.
            get { return ((int[])(this["LvwQsosColumnWidths"])); }
            set { this["LvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string LvwQsosSortColumn
        {
            get { return ((string)(this["LvwQsosSortColumn"])); }
            set { this["LvwQsosSortColumn"] = value; }
        }

        /// <summary>
        /// Like the other int settings, the default text "0" converts to the number 0; the meaning
        /// of each number is left to the code that reads it, and no range check is made here.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public int DefaultQsoFieldOrder
        {
            get { return ((int)(this["DefaultQsoFieldOrder"])); }
            set { this["DefaultQsoFieldOrder"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public int DefaultQsoStartDateTimeSource
        {
            get { return ((int)(this["DefaultQsoStartDateTimeSource"])); }
            set { this["DefaultQsoStartDateTimeSource"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("False")]
        public bool useCurrentTime
        {
            get { return ((bool)(this["useCurrentTime"])); }
            set { this["useCurrentTime"] = value; }
        }

        /// <summary>
        /// A plain int is stored here rather than an enum, so any enum value has to be cast on the
        /// way in and out by the caller; the default gives 0.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public int DxccConflictAction
        {
            get { return ((int)(this["DxccConflictAction"])); }
            set { this["DxccConflictAction"] = value; }
        }

        /// <summary>
        /// The empty default gives "" rather than null, so a first read can be tested with
        /// string.Empty or Length without a null check.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string DefaultEqslSent
        {
            get { return ((string)(this["DefaultEqslSent"])); }
            set { this["DefaultEqslSent"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EqslUploadUrl
        {
            get { return ((string)(this["EqslUploadUrl"])); }
            set { this["EqslUploadUrl"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("False")]
        public bool MorseKeyTypeIntroductionShown
        {
            get { return ((bool)(this["MorseKeyTypeIntroductionShown"])); }
            set { this["MorseKeyTypeIntroductionShown"] = value; }
        }

        /// <summary>
        /// The default is True, so a new user profile starts with this flag set, and it stays true
        /// until false is written and saved.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool QsoLogbookFirstUse
        {
            get { return ((bool)(this["QsoLogbookFirstUse"])); }
            set { this["QsoLogbookFirstUse"] = value; }
        }

        /// <summary>
        /// This flag is independent of QsoLogbookFirstUse: each also starts True and changes only
        /// when it is assigned itself.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool NewQsoSheetFirstUse
        {
            get { return ((bool)(this["NewQsoSheetFirstUse"])); }
            set { this["NewQsoSheetFirstUse"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string QsoLogbookFindSearchString
        {
            get { return ((string)(this["QsoLogbookFindSearchString"])); }
            set { this["QsoLogbookFindSearchString"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool PromptIfExportingAllQsos
        {
            get { return ((bool)(this["PromptIfExportingAllQsos"])); }
            set { this["PromptIfExportingAllQsos"] = value; }
        }

        /// <summary>
        /// The type converter turns "-1, -1" into a Size with width and height -1, which a form
        /// cannot take, so this default can be told apart from any saved size.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1, -1")]
        public System.Drawing.Size NewQsoSize
        {
            get { return ((System.Drawing.Size)(this["NewQsoSize"])); }
            set { this["NewQsoSize"] = value; }
        }

        /// <summary>
        /// This also becomes -1, -1, but as a point it is a possible screen position, so on its own
        /// it does not show that nothing was saved.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1, -1")]
        public System.Drawing.Point NewQsoLocation
        {
            get { return ((System.Drawing.Point)(this["NewQsoLocation"])); }
            set { this["NewQsoLocation"] = value; }
        }

        /// <summary>
        /// "Normal" is parsed by member name into FormWindowState.Normal.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Normal")]
        public System.Windows.Forms.FormWindowState NewQsoWindowState
        {
            // Enum values are saved as their member names, so a stored "Maximized" reads back as
            // FormWindowState.Maximized.
            get { return ((System.Windows.Forms.FormWindowState)(this["NewQsoWindowState"])); }
            set { this["NewQsoWindowState"] = value; }
        }

        /// <summary>
        /// Lower-case names such as this one are the keys the values are saved under; changing only
        /// the case orphans the saved values, just as a full rename does.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string backupDirectory
        {
            get { return ((string)(this["backupDirectory"])); }
            set { this["backupDirectory"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("False")]
        public bool changeNameQTHFirstLetterToCap
        {
            get { return ((bool)(this["changeNameQTHFirstLetterToCap"])); }
            set { this["changeNameQTHFirstLetterToCap"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string defaultQslMsg
        {
            get { return ((string)(this["defaultQslMsg"])); }
            set { this["defaultQslMsg"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool showDistancesInKilometres
        {
            get { return ((bool)(this["showDistancesInKilometres"])); }
            set { this["showDistancesInKilometres"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public double excelVersion
        {
            // The conversion uses the invariant culture, so the default "0" becomes 0.0, and a
            // saved value such as 16.5 reads back the same on machines whose decimal separator is
            // a comma.
            get { return ((double)(this["excelVersion"])); }
            set { this["excelVersion"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public int lastExportDialect
        {
            get { return ((int)(this["lastExportDialect"])); }
            set { this["lastExportDialect"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastExportFileName
        {
            get { return ((string)(this["lastExportFileName"])); }
            set { this["lastExportFileName"] = value; }
        }

        /// <summary>
        /// This default is 1, unlike the neighbouring int settings, which start at 0.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("1")]
        public int lastExportFilterIndex
        {
            get { return ((int)(this["lastExportFilterIndex"])); }
            set { this["lastExportFilterIndex"] = value; }
        }

        /// <summary>
        /// Booleans are stored as the text True or False and read back as bool.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("False")]
        public bool lastExportSelectionAllQsos
        {
            get { return ((bool)(this["lastExportSelectionAllQsos"])); }
            set { this["lastExportSelectionAllQsos"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public int lastAdditionalFields
        {
            get { return ((int)(this["lastAdditionalFields"])); }
            set { this["lastAdditionalFields"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public int lastAdditionalFieldsNewQso
        {
            get { return ((int)(this["lastAdditionalFieldsNewQso"])); }
            set { this["lastAdditionalFieldsNewQso"] = value; }
        }

        /// <summary>
        /// This and the other remembered last-value string settings start as "" and hold exactly
        /// the text last assigned; no check of format or content is made here.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastBand
        {
            get { return ((string)(this["lastBand"])); }
            set { this["lastBand"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastMode
        {
            get { return ((string)(this["lastMode"])); }
            set { this["lastMode"] = value; }
        }

        /// <summary>
        /// The text "1900-01-01" converts to midnight on 1 January 1900 with DateTimeKind
        /// Unspecified, so no UTC or local conversion is implied by the default.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("1900-01-01")]
        public System.DateTime lastEndTime
        {
            get { return ((System.DateTime)(this["lastEndTime"])); }
            set { this["lastEndTime"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public double lastFreq
        {
            // Like excelVersion, this double is converted with the invariant culture, so a
            // frequency such as 7.025 survives a culture change.
            get { return ((double)(this["lastFreq"])); }
            set { this["lastFreq"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public double lastTxPwr
        {
            get { return ((double)(this["lastTxPwr"])); }
            set { this["lastTxPwr"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public int lastStx
        {
            get { return ((int)(this["lastStx"])); }
            set { this["lastStx"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int lastMyDxcc
        {
            // This is the only int setting here that defaults to -1, so reading 0 from it means a
            // 0 was stored, not that the default applies.
            get { return ((int)(this["lastMyDxcc"])); }
            set { this["lastMyDxcc"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastMyAntenna
        {
            get { return ((string)(this["lastMyAntenna"])); }
            set { this["lastMyAntenna"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastMyGridSquare
        {
            get { return ((string)(this["lastMyGridSquare"])); }
            set { this["lastMyGridSquare"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastMyMorseKeyInfo
        {
            get { return ((string)(this["lastMyMorseKeyInfo"])); }
            set { this["lastMyMorseKeyInfo"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastMyMorseKeyType
        {
            get { return ((string)(this["lastMyMorseKeyType"])); }
            set { this["lastMyMorseKeyType"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastMyRadio
        {
            get { return ((string)(this["lastMyRadio"])); }
            set { this["lastMyRadio"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastMySotaRef
        {
            get { return ((string)(this["lastMySotaRef"])); }
            set { this["lastMySotaRef"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastOperator
        {
            get { return ((string)(this["lastOperator"])); }
            set { this["lastOperator"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastOwnerCallsign
        {
            get { return ((string)(this["lastOwnerCallsign"])); }
            set { this["lastOwnerCallsign"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastPropMode
        {
            get { return ((string)(this["lastPropMode"])); }
            set { this["lastPropMode"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string lastStationCallsign
        {
            get { return ((string)(this["lastStationCallsign"])); }
            set { this["lastStationCallsign"] = value; }
        }
    }

    /// <summary>Saved layout of the QSO log sheet (generated-style settings class).</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class NewQsoSheetLayoutSettings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// A second store with its own synchronized instance and its own keys. Its Size, Location
        /// and WindowState are separate from LoggingSettings.NewQsoSize, NewQsoLocation and
        /// NewQsoWindowState, so writing one set leaves the other unchanged, and each class is
        /// persisted only by its own Save call.
        /// </summary>
        private static NewQsoSheetLayoutSettings defaultInstance = ((NewQsoSheetLayoutSettings)(System.Configuration.ApplicationSettingsBase.Synchronized(new NewQsoSheetLayoutSettings())));

        public static NewQsoSheetLayoutSettings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1, -1")]
        public System.Drawing.Size Size
        {
            // Has the same "-1, -1" default as LoggingSettings.NewQsoSize, giving a Size with both
            // sides -1 until a size is stored.
            get { return ((System.Drawing.Size)(this["Size"])); }
            set { this["Size"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1, -1")]
        public System.Drawing.Point Location
        {
            get { return ((System.Drawing.Point)(this["Location"])); }
            set { this["Location"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Normal")]
        public System.Windows.Forms.FormWindowState WindowState
        {
            // Starts as FormWindowState.Normal and is saved by member name, as in LoggingSettings.
            get { return ((System.Windows.Forms.FormWindowState)(this["WindowState"])); }
            set { this["WindowState"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string VisibleColumnIds
        {
            // The text is kept exactly as given; this class does not split it into column ids, so
            // the separator and order depend only on the code that writes and reads it.
            get { return ((string)(this["VisibleColumnIds"])); }
            set { this["VisibleColumnIds"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string ColumnDisplayIndexes
        {
            // Also a single string with an empty default, so a first run reads "" here rather than
            // null.
            get { return ((string)(this["ColumnDisplayIndexes"])); }
            set { this["ColumnDisplayIndexes"] = value; }
        }
    }
}
