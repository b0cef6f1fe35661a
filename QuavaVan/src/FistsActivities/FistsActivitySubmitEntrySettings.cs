/*
 * Keeps per-user state for the activity entry window: its size, position and window state, a
 * default folder, an e-mail date and counter, last-used contact details, list-view layout and
 * entry history for each activity, and several blocks of user details. Every property is a typed
 * wrapper over the indexer of ApplicationSettingsBase, keyed by a string equal to the property's
 * own name. The base class loads stored values from the user-scoped settings store the first time
 * any setting is read; when nothing was saved, it converts the DefaultSettingValue text to the
 * property type. Callers go through the shared Default instance, read values when restoring state
 * and assign them when leaving, and assignments stay in memory until Save is called on that
 * instance. Most activities share a four-key shape: column widths, sort column index, sort
 * direction and a text of previous entries.
 */
namespace QuavaVan.FistsActivities
{
    /// <summary>User settings of the activity entry window (generated-style settings class).</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class FistsActivitySubmitEntrySettings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Single shared instance built once when the type initializes, so every reader sees the
        /// same in-memory values, including assignments not yet saved. Synchronized marks the
        /// instance so the base class locks around each property access, and returns it typed as
        /// SettingsBase; the cast back to this class is needed for the typed properties to be
        /// reachable through Default. Only single calls are locked, so a read followed by a write
        /// from two threads can still interleave.
        /// </summary>
        public static FistsActivitySubmitEntrySettings Default { get; } = (FistsActivitySubmitEntrySettings)Synchronized(new FistsActivitySubmitEntrySettings());

        /// <summary>
        /// Saved size of the window. The Size type converter turns the default text into a Size
        /// with Width -1 and Height -1. No real window has a negative size, so code restoring the
        /// window can check for a negative width to see that nothing has been stored for this key
        /// yet.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1, -1")]
        public System.Drawing.Size Size
        {
            // The cast unboxes the stored object, and it works only because the base class keeps
            // each value in the declared property type. The key string must stay identical to the
            // property name, because ApplicationSettingsBase builds its list of settings from the
            // property names; a mismatched key makes the indexer throw
            // SettingsPropertyNotFoundException.
            get { return ((System.Drawing.Size)(this["Size"])); }
            // Before storing, the base class checks the runtime type, and a value of another type
            // raises SettingsPropertyWrongTypeException. A successful assignment changes only the
            // in-memory value; the user's settings file is unchanged until Save runs on the
            // Default instance.
            set { this["Size"] = value; }
        }

        /// <summary>
        /// Saved top-left position of the window. The Point type converter turns the default text
        /// into X = -1 and Y = -1, following the same marker convention as Size, but the two keys
        /// are stored separately and can be restored separately.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1, -1")]
        public System.Drawing.Point Location
        {
            // Point is a value type, so this getter returns a copy. Changing X or Y on the
            // returned Point leaves the stored setting as it was until the whole Point is assigned
            // back through the setter.
            get { return ((System.Drawing.Point)(this["Location"])); }
            set { this["Location"] = value; }
        }

        /// <summary>
        /// The enum converter turns the default text into FormWindowState.Normal. Any member of the
        /// enum can be stored through the setter, including Minimized, so code restoring the window
        /// decides which of the saved states it actually applies.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("Normal")]
        public System.Windows.Forms.FormWindowState WindowState
        {
            get { return ((System.Windows.Forms.FormWindowState)(this["WindowState"])); }
            set { this["WindowState"] = value; }
        }

        /// <summary>
        /// Folder path kept as plain text. Nothing here checks that the folder exists or is
        /// reachable, so a path read back can point to a directory that has been moved or removed
        /// since it was saved.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string DefaultDirectory
        {
            // The base class accepts null for reference-type settings, so after null has been
            // assigned this getter returns null and not the declared default. Code that combines
            // the result with a file name needs to allow for that.
            get { return ((string)(this["DefaultDirectory"])); }
            set { this["DefaultDirectory"] = value; }
        }

        /// <summary>
        /// The default text is parsed into a DateTime at midnight. The class performs no time-zone
        /// conversion of its own in either direction; whatever DateTime the caller assigns is
        /// handed to the base class unchanged.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("2000-01-01")]
        public System.DateTime EmailDate
        {
            get { return ((System.DateTime)(this["EmailDate"])); }
            set { this["EmailDate"] = value; }
        }

        /// <summary>
        /// Integer counter that starts at 0 by default. This class never increments it and never
        /// resets it when EmailDate changes, because each key is read and written on its own.
        /// Keeping the date and the count consistent is therefore up to the callers that assign
        /// them.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public int EmailCount
        {
            get { return ((int)(this["EmailCount"])); }
            set { this["EmailCount"] = value; }
        }

        /// <summary>
        /// Name, QTH, e-mail and address are four independent keys. Each is stored by its own
        /// setter, so the four values come from the same entry only if callers assign all of them
        /// together.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string LastUsedName
        {
            get { return ((string)(this["LastUsedName"])); }
            set { this["LastUsedName"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string LastUsedQth
        {
            get { return ((string)(this["LastUsedQth"])); }
            set { this["LastUsedQth"] = value; }
        }

        /// <summary>
        /// Stored exactly as assigned. No check of e-mail address format happens at this level, so
        /// any text, including whitespace, is saved and read back.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string LastUsedEmail
        {
            get { return ((string)(this["LastUsedEmail"])); }
            set { this["LastUsedEmail"] = value; }
        }

        /// <summary>
        /// Address kept as a single string. This class imposes no structure on it and does not
        /// split it into fields.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string LastUsedAddress
        {
            get { return ((string)(this["LastUsedAddress"])); }
            set { this["LastUsedAddress"] = value; }
        }

        /// <summary>
        /// One int per list-view column, in column order. Unlike most settings in this class, the
        /// width arrays declare no DefaultSettingValue, so until an array has been saved for this
        /// key the getter returns null. Code applying the widths must handle null, and also an
        /// array whose length differs from the current number of columns.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] EucwQrsWeekLvwQsosColumnWidths
        {
            get { return ((int[])(this["EucwQrsWeekLvwQsosColumnWidths"])); }
            // The base class does not check the length of an assigned array against anything, so
            // an array of any size, including an empty one, is accepted and saved as it is.
            set { this["EucwQrsWeekLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool EucwQrsWeekLvwQsosSortColumnAscending
        {
            // The converter turns the default text True into boolean true, so the list sorts in
            // ascending order until the user has chosen a direction that was then saved.
            get { return ((bool)(this["EucwQrsWeekLvwQsosSortColumnAscending"])); }
            set { this["EucwQrsWeekLvwQsosSortColumnAscending"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int EucwQrsWeekLvwQsosSortColumnId
        {
            // Column index with a default of -1, which matches no column because list-view column
            // indices start at 0. Code that uses the value as an index must reject negative values
            // first, because -1 would otherwise fail when used as an index.
            get { return ((int)(this["EucwQrsWeekLvwQsosSortColumnId"])); }
            set { this["EucwQrsWeekLvwQsosSortColumnId"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwQrsWeekPreviousEntries
        {
            // Earlier entries for this activity kept as one opaque string. The class adds no
            // separators and does no parsing, so any layout inside the text is set by the code
            // that writes it and must be matched by the code that reads it.
            get { return ((string)(this["EucwQrsWeekPreviousEntries"])); }
            set { this["EucwQrsWeekPreviousEntries"] = value; }
        }

        /// <summary>
        /// This entry-history key is separate from the V2 list-view keys that follow. Saving one
        /// set leaves the other untouched, and the two can drift apart if only one set is written.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwSnakesAndLaddersPreviousEntries
        {
            get { return ((string)(this["EucwSnakesAndLaddersPreviousEntries"])); }
            set { this["EucwSnakesAndLaddersPreviousEntries"] = value; }
        }

        /// <summary>
        /// Column widths for the V2 list, stored by position only. The array carries no column
        /// names, so it lines up with the list's columns only by index.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] EucwSnakesAndLaddersV2LvwQsosColumnWidths
        {
            get { return ((int[])(this["EucwSnakesAndLaddersV2LvwQsosColumnWidths"])); }
            // Null passes the base class type check for reference types, so assigning null puts
            // this setting back into the state where the getter returns null.
            set { this["EucwSnakesAndLaddersV2LvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool EucwSnakesAndLaddersV2LvwQsosSortColumnAscending
        {
            get { return ((bool)(this["EucwSnakesAndLaddersV2LvwQsosSortColumnAscending"])); }
            set { this["EucwSnakesAndLaddersV2LvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Sort index and sort direction are separate keys. Assigning one leaves the other as it
        /// was, so a caller that changes the sort column has to write both if the pair is to stay
        /// in step.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int EucwSnakesAndLaddersV2LvwQsosSortColumnId
        {
            get { return ((int)(this["EucwSnakesAndLaddersV2LvwQsosSortColumnId"])); }
            set { this["EucwSnakesAndLaddersV2LvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// Each activity has its own width key. Resizing the columns of one activity's list
        /// therefore never changes the saved widths of any other activity, even where the lists
        /// have the same columns.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsAccuracyChallengeLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsAccuracyChallengeLvwQsosColumnWidths"])); }
            set { this["FistsAccuracyChallengeLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsAccuracyChallengeLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsAccuracyChallengeLvwQsosSortColumnAscending"])); }
            set { this["FistsAccuracyChallengeLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// The Int32 converter reads the declared text to give -1. The setter accepts any int,
        /// including indices past the last column, so the value needs a range check against the
        /// current column count before it is used.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsAccuracyChallengeLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsAccuracyChallengeLvwQsosSortColumnId"])); }
            set { this["FistsAccuracyChallengeLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// Assigning through ApplicationSettingsBase first raises SettingChanging, which a handler
        /// can cancel to leave the old text in place, and raises PropertyChanged after the value
        /// has been stored.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsAccuracyChallengePreviousEntries
        {
            get { return ((string)(this["FistsAccuracyChallengePreviousEntries"])); }
            set { this["FistsAccuracyChallengePreviousEntries"] = value; }
        }

        /// <summary>
        /// The property name is the storage key. Renaming this property changes the key, and widths
        /// saved under the old name are then no longer read back; the getter returns null as if
        /// nothing had been saved.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsAnniversaryLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsAnniversaryLvwQsosColumnWidths"])); }
            set { this["FistsAnniversaryLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsAnniversaryLvwQsosSortColumnAscending
        {
            // Unboxes the stored bool. This works because the base class keeps the value as a bool
            // after converting the default text or the saved one.
            get { return ((bool)(this["FistsAnniversaryLvwQsosSortColumnAscending"])); }
            set { this["FistsAnniversaryLvwQsosSortColumnAscending"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsAnniversaryLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsAnniversaryLvwQsosSortColumnId"])); }
            set { this["FistsAnniversaryLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// Because the setting is user-scoped, each Windows user account has its own copy of this
        /// history, and the setting can be written at run time, unlike application-scoped settings,
        /// which are read-only.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsAnniversaryPreviousEntries
        {
            get { return ((string)(this["FistsAnniversaryPreviousEntries"])); }
            set { this["FistsAnniversaryPreviousEntries"] = value; }
        }

        /// <summary>
        /// When the saved array is shorter than the list's column count, the later columns have no
        /// saved width. When it is longer, the extra entries match no column, so code applying the
        /// widths should loop over the smaller of the two lengths.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsBigBenLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsBigBenLvwQsosColumnWidths"])); }
            set { this["FistsBigBenLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsBigBenLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsBigBenLvwQsosSortColumnAscending"])); }
            set { this["FistsBigBenLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Through the synchronized Default instance each get or set of this index is locked on its
        /// own. Reading the index and then writing a new direction is two separate locked calls,
        /// not one atomic step.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsBigBenLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsBigBenLvwQsosSortColumnId"])); }
            set { this["FistsBigBenLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// Reload on the base class replaces the in-memory value with the one last saved, and Reset
        /// returns it to the declared default, discarding any assignment made since the last Save.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsBigBenPreviousEntries
        {
            get { return ((string)(this["FistsBigBenPreviousEntries"])); }
            set { this["FistsBigBenPreviousEntries"] = value; }
        }

        /// <summary>
        /// DebuggerNonUserCode on these accessors makes the debugger step over them. To watch a
        /// value change, break in the calling code or in the base indexer rather than here.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsBonfireNightValvesLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsBonfireNightValvesLvwQsosColumnWidths"])); }
            set { this["FistsBonfireNightValvesLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsBonfireNightValvesLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsBonfireNightValvesLvwQsosSortColumnAscending"])); }
            set { this["FistsBonfireNightValvesLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// SettingChanging handlers see the new index before it is stored. If a handler cancels the
        /// change, the setter returns normally and the old index stays in place.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsBonfireNightValvesLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsBonfireNightValvesLvwQsosSortColumnId"])); }
            set { this["FistsBonfireNightValvesLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// The setter accepts null as well as text, and null is read back as null. The empty
        /// declared default therefore does not guarantee that readers always receive a non-null
        /// string.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsBonfireNightValvesPreviousEntries
        {
            get { return ((string)(this["FistsBonfireNightValvesPreviousEntries"])); }
            set { this["FistsBonfireNightValvesPreviousEntries"] = value; }
        }

        /// <summary>
        /// Width array with no declared default. The first read of this key returns null until a
        /// list layout has been saved, so callers must test for null before reading the array.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsBugKey24HourSprintsLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsBugKey24HourSprintsLvwQsosColumnWidths"])); }
            set { this["FistsBugKey24HourSprintsLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsBugKey24HourSprintsLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsBugKey24HourSprintsLvwQsosSortColumnAscending"])); }
            set { this["FistsBugKey24HourSprintsLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// A saved index refers to a column position and not to a column name. If the list's
        /// columns change order, the same number selects a different column.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsBugKey24HourSprintsLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsBugKey24HourSprintsLvwQsosSortColumnId"])); }
            set { this["FistsBugKey24HourSprintsLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// Everything stored here is plain text in the user's settings file, with no encoding or
        /// protection applied by this class.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsBugKey24HourSprintsPreviousEntries
        {
            get { return ((string)(this["FistsBugKey24HourSprintsPreviousEntries"])); }
            set { this["FistsBugKey24HourSprintsPreviousEntries"] = value; }
        }

        /// <summary>
        /// The array is stored as one setting value, so the whole array is replaced on assignment
        /// and no single column width can be updated on its own through this property.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsBugKeyWeekLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsBugKeyWeekLvwQsosColumnWidths"])); }
            set { this["FistsBugKeyWeekLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsBugKeyWeekLvwQsosSortColumnAscending
        {
            // Getter cast: a value stored as anything other than bool would fail to unbox. The
            // setter's type check is what keeps the stored object a bool.
            get { return ((bool)(this["FistsBugKeyWeekLvwQsosSortColumnAscending"])); }
            set { this["FistsBugKeyWeekLvwQsosSortColumnAscending"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsBugKeyWeekLvwQsosSortColumnId
        {
            // An index of -1 together with an ascending flag of true is the combination a user has
            // before any sort has been chosen and saved for this list.
            get { return ((int)(this["FistsBugKeyWeekLvwQsosSortColumnId"])); }
            set { this["FistsBugKeyWeekLvwQsosSortColumnId"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsBugKeyWeekPreviousEntries
        {
            get { return ((string)(this["FistsBugKeyWeekPreviousEntries"])); }
            set { this["FistsBugKeyWeekPreviousEntries"] = value; }
        }

        /// <summary>
        /// Before a width array is applied, a null check is needed, because nothing has been saved
        /// until the list has been laid out and Save has run at least once.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsCallThatAnAerialLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsCallThatAnAerialLvwQsosColumnWidths"])); }
            set { this["FistsCallThatAnAerialLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsCallThatAnAerialLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsCallThatAnAerialLvwQsosSortColumnAscending"])); }
            set { this["FistsCallThatAnAerialLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Stored as int, so any value from Int32.MinValue to Int32.MaxValue round-trips. Negative
        /// values other than -1 are not rejected here either.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsCallThatAnAerialLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsCallThatAnAerialLvwQsosSortColumnId"])); }
            set { this["FistsCallThatAnAerialLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text for this activity; it is written only when a caller assigns it. Reading it
        /// never changes the stored value.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsCallThatAnAerialPreviousEntries
        {
            get { return ((string)(this["FistsCallThatAnAerialPreviousEntries"])); }
            set { this["FistsCallThatAnAerialPreviousEntries"] = value; }
        }

        /// <summary>
        /// For a list with five columns, a saved array of length five lines up one to one. A saved
        /// array of length four leaves the fifth column with no stored width.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsChadburnCupLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsChadburnCupLvwQsosColumnWidths"])); }
            set { this["FistsChadburnCupLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsChadburnCupLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsChadburnCupLvwQsosSortColumnAscending"])); }
            set { this["FistsChadburnCupLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Pairs with the ascending flag above. Both keys are written independently, so a saved
        /// index can sit next to a direction saved at a different time.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsChadburnCupLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsChadburnCupLvwQsosSortColumnId"])); }
            set { this["FistsChadburnCupLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// Opaque history text. Because it is a single string, the whole history is rewritten on
        /// every assignment and not appended to.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsChadburnCupPreviousEntries
        {
            get { return ((string)(this["FistsChadburnCupPreviousEntries"])); }
            set { this["FistsChadburnCupPreviousEntries"] = value; }
        }

        /// <summary>
        /// Separate width key for this activity. The property name doubles as the storage key, so
        /// the names of the four per-activity properties must keep their exact spelling for saved
        /// values to be found.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsCumulativesLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsCumulativesLvwQsosColumnWidths"])); }
            set { this["FistsCumulativesLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsCumulativesLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsCumulativesLvwQsosSortColumnAscending"])); }
            set { this["FistsCumulativesLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// The default -1 is converted from the declared text by the Int32 converter each time the
        /// base class falls back to the default, so changing that text changes the index users get
        /// when they have saved nothing.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsCumulativesLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsCumulativesLvwQsosSortColumnId"])); }
            set { this["FistsCumulativesLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// Like the other history strings, this has no length limit in the class. Very long
        /// histories are saved and loaded whole.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsCumulativesPreviousEntries
        {
            get { return ((string)(this["FistsCumulativesPreviousEntries"])); }
            set { this["FistsCumulativesPreviousEntries"] = value; }
        }

        /// <summary>
        /// Assigning a new array raises the base class's change events with the whole array as the
        /// new value; the events carry no detail about which column changed.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsDotDotDashLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsDotDotDashLvwQsosColumnWidths"])); }
            set { this["FistsDotDotDashLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsDotDotDashLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsDotDotDashLvwQsosSortColumnAscending"])); }
            set { this["FistsDotDotDashLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Column index; a check of 0 &lt;= id &lt; column count is what separates a usable saved
        /// index from the -1 default or a stale value.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsDotDotDashLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsDotDotDashLvwQsosSortColumnId"])); }
            set { this["FistsDotDotDashLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// Entry history text; Reset on the base class restores the declared default for this key
        /// along with every other setting in the class, not just this one.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsDotDotDashPreviousEntries
        {
            get { return ((string)(this["FistsDotDotDashPreviousEntries"])); }
            set { this["FistsDotDotDashPreviousEntries"] = value; }
        }

        /// <summary>
        /// Widths key; null until saved. Code that applies it should fall back to the list's own
        /// widths when the getter returns null.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsDunkirkMemorialLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsDunkirkMemorialLvwQsosColumnWidths"])); }
            set { this["FistsDunkirkMemorialLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsDunkirkMemorialLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsDunkirkMemorialLvwQsosSortColumnAscending"])); }
            set { this["FistsDunkirkMemorialLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Index -1 by default. Saving the index without saving the direction leaves the direction
        /// at whatever was last saved, or at true if it was never saved.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsDunkirkMemorialLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsDunkirkMemorialLvwQsosSortColumnId"])); }
            set { this["FistsDunkirkMemorialLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History for this activity, stored separately from every other activity's history under
        /// its own key.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsDunkirkMemorialPreviousEntries
        {
            get { return ((string)(this["FistsDunkirkMemorialPreviousEntries"])); }
            set { this["FistsDunkirkMemorialPreviousEntries"] = value; }
        }

        /// <summary>
        /// Width array for this activity. An array saved while the list had a different number of
        /// columns is still returned unchanged, with no adjustment by the class.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsEuropeanTourLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsEuropeanTourLvwQsosColumnWidths"])); }
            set { this["FistsEuropeanTourLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsEuropeanTourLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsEuropeanTourLvwQsosSortColumnAscending"])); }
            set { this["FistsEuropeanTourLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// The Int32 cast in the getter only unboxes; it cannot fail for values written through the
        /// typed setter, because those are always int.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsEuropeanTourLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsEuropeanTourLvwQsosSortColumnId"])); }
            set { this["FistsEuropeanTourLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// Plain text history; reading it on a thread other than the one that writes it is locked
        /// per call by the synchronized Default instance.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsEuropeanTourPreviousEntries
        {
            get { return ((string)(this["FistsEuropeanTourPreviousEntries"])); }
            set { this["FistsEuropeanTourPreviousEntries"] = value; }
        }

        /// <summary>
        /// Widths; has no declared default, so reading it before anything was saved returns null.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsExchangeYourAgeWeekLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsExchangeYourAgeWeekLvwQsosColumnWidths"])); }
            set { this["FistsExchangeYourAgeWeekLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsExchangeYourAgeWeekLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsExchangeYourAgeWeekLvwQsosSortColumnAscending"])); }
            set { this["FistsExchangeYourAgeWeekLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Sort column index. A value equal to the column count or higher matches no column and
        /// needs the same rejection as -1.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsExchangeYourAgeWeekLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsExchangeYourAgeWeekLvwQsosSortColumnId"])); }
            set { this["FistsExchangeYourAgeWeekLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text; assigning the same text again still passes through the base setter, with
        /// its type check and change events.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsExchangeYourAgeWeekPreviousEntries
        {
            get { return ((string)(this["FistsExchangeYourAgeWeekPreviousEntries"])); }
            set { this["FistsExchangeYourAgeWeekPreviousEntries"] = value; }
        }

        /// <summary>
        /// Column widths by position for this activity's list, independent of every other
        /// activity's widths.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsFifthSundaysLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsFifthSundaysLvwQsosColumnWidths"])); }
            set { this["FistsFifthSundaysLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsFifthSundaysLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsFifthSundaysLvwQsosSortColumnAscending"])); }
            set { this["FistsFifthSundaysLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// The default -1 selects no column; any index at or above 0 selects a column only if the
        /// list has that many columns.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsFifthSundaysLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsFifthSundaysLvwQsosSortColumnId"])); }
            set { this["FistsFifthSundaysLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text, changed in memory by the setter and written to disk only when Save runs.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsFifthSundaysPreviousEntries
        {
            get { return ((string)(this["FistsFifthSundaysPreviousEntries"])); }
            set { this["FistsFifthSundaysPreviousEntries"] = value; }
        }

        /// <summary>
        /// The width array for this activity is read and written as a whole. A null result means no
        /// layout has been saved under this key.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsG0aydMemorialLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsG0aydMemorialLvwQsosColumnWidths"])); }
            set { this["FistsG0aydMemorialLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsG0aydMemorialLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsG0aydMemorialLvwQsosSortColumnAscending"])); }
            set { this["FistsG0aydMemorialLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Separate sort index for this activity. Defaults and range rules are the same as for the
        /// other per-activity indices: -1 selects no column.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsG0aydMemorialLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsG0aydMemorialLvwQsosSortColumnId"])); }
            set { this["FistsG0aydMemorialLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// The entry history for this activity, kept as a single string with no structure added by
        /// this class.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsG0aydMemorialPreviousEntries
        {
            get { return ((string)(this["FistsG0aydMemorialPreviousEntries"])); }
            set { this["FistsG0aydMemorialPreviousEntries"] = value; }
        }

        /// <summary>
        /// Column widths for this activity, stored by position; length and contents are not
        /// validated on assignment.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsG3zqsStraightKeyLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsG3zqsStraightKeyLvwQsosColumnWidths"])); }
            set { this["FistsG3zqsStraightKeyLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsG3zqsStraightKeyLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsG3zqsStraightKeyLvwQsosSortColumnAscending"])); }
            set { this["FistsG3zqsStraightKeyLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// The index is saved independently of the direction flag, and each falls back to its own
        /// default when unsaved.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsG3zqsStraightKeyLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsG3zqsStraightKeyLvwQsosSortColumnId"])); }
            set { this["FistsG3zqsStraightKeyLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text; a null assignment is stored and read back as null.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsG3zqsStraightKeyPreviousEntries
        {
            get { return ((string)(this["FistsG3zqsStraightKeyPreviousEntries"])); }
            set { this["FistsG3zqsStraightKeyPreviousEntries"] = value; }
        }

        /// <summary>
        /// Widths for this activity. Because the key is the property name, adding a new activity
        /// means adding a property with a new name, and values saved for other activities are not
        /// affected.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsInternationalDaysLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsInternationalDaysLvwQsosColumnWidths"])); }
            set { this["FistsInternationalDaysLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsInternationalDaysLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsInternationalDaysLvwQsosSortColumnAscending"])); }
            set { this["FistsInternationalDaysLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Column index defaulting to -1, so a range check is needed before using it to pick a
        /// column.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsInternationalDaysLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsInternationalDaysLvwQsosSortColumnId"])); }
            set { this["FistsInternationalDaysLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// Entry history for this activity under its own key, written whole on each assignment.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsInternationalDaysPreviousEntries
        {
            get { return ((string)(this["FistsInternationalDaysPreviousEntries"])); }
            set { this["FistsInternationalDaysPreviousEntries"] = value; }
        }

        /// <summary>
        /// Width array; null until first saved. An empty array is also possible if one is assigned,
        /// and it matches no columns.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsLadderLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsLadderLvwQsosColumnWidths"])); }
            set { this["FistsLadderLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsLadderLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsLadderLvwQsosSortColumnAscending"])); }
            set { this["FistsLadderLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Sort index kept as an int; the class neither clamps it nor checks it against the list's
        /// columns.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsLadderLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsLadderLvwQsosSortColumnId"])); }
            set { this["FistsLadderLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text for this activity; reading it does not mark the setting as changed.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsLadderPreviousEntries
        {
            get { return ((string)(this["FistsLadderPreviousEntries"])); }
            set { this["FistsLadderPreviousEntries"] = value; }
        }

        /// <summary>
        /// Per-activity width key. The base class finds it by property name, so the key spelled in
        /// the getter and setter must match that name exactly.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsListenForLearnersLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsListenForLearnersLvwQsosColumnWidths"])); }
            set { this["FistsListenForLearnersLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsListenForLearnersLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsListenForLearnersLvwQsosSortColumnAscending"])); }
            set { this["FistsListenForLearnersLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// With the default of -1 no column is selected, so a list restored from defaults shows its
        /// items in their unsorted order until the user picks a column.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsListenForLearnersLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsListenForLearnersLvwQsosSortColumnId"])); }
            set { this["FistsListenForLearnersLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text; its size is limited only by what the settings file can hold.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsListenForLearnersPreviousEntries
        {
            get { return ((string)(this["FistsListenForLearnersPreviousEntries"])); }
            set { this["FistsListenForLearnersPreviousEntries"] = value; }
        }

        /// <summary>
        /// Column widths stored by position; applying them needs a null check and a length check
        /// against the current columns.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsMechanicalKey24HourSprintsLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsMechanicalKey24HourSprintsLvwQsosColumnWidths"])); }
            set { this["FistsMechanicalKey24HourSprintsLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsMechanicalKey24HourSprintsLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsMechanicalKey24HourSprintsLvwQsosSortColumnAscending"])); }
            set { this["FistsMechanicalKey24HourSprintsLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// The sort index is a separate key from the widths, so restoring the widths does not
        /// restore the sort, and the reverse.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsMechanicalKey24HourSprintsLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsMechanicalKey24HourSprintsLvwQsosSortColumnId"])); }
            set { this["FistsMechanicalKey24HourSprintsLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// Opaque entry history for this activity, replaced whole by each assignment.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsMechanicalKey24HourSprintsPreviousEntries
        {
            get { return ((string)(this["FistsMechanicalKey24HourSprintsPreviousEntries"])); }
            set { this["FistsMechanicalKey24HourSprintsPreviousEntries"] = value; }
        }

        /// <summary>
        /// The width array for this activity is returned as stored, with no defaulting to the
        /// list's current widths.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsMechanicalKeyDaysLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsMechanicalKeyDaysLvwQsosColumnWidths"])); }
            set { this["FistsMechanicalKeyDaysLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsMechanicalKeyDaysLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsMechanicalKeyDaysLvwQsosSortColumnAscending"])); }
            set { this["FistsMechanicalKeyDaysLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Index -1 by default; values below -1 are accepted by the setter as well and also match
        /// no column.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsMechanicalKeyDaysLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsMechanicalKeyDaysLvwQsosSortColumnId"])); }
            set { this["FistsMechanicalKeyDaysLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History string for this activity; Reload discards unsaved assignments and reads back the
        /// last saved text.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsMechanicalKeyDaysPreviousEntries
        {
            get { return ((string)(this["FistsMechanicalKeyDaysPreviousEntries"])); }
            set { this["FistsMechanicalKeyDaysPreviousEntries"] = value; }
        }

        /// <summary>
        /// Width array with no declared default; the first read returns null.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsRoyalPlatinumJubileeLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsRoyalPlatinumJubileeLvwQsosColumnWidths"])); }
            set { this["FistsRoyalPlatinumJubileeLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsRoyalPlatinumJubileeLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsRoyalPlatinumJubileeLvwQsosSortColumnAscending"])); }
            set { this["FistsRoyalPlatinumJubileeLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Sort index for this activity, independent of every other list's index.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsRoyalPlatinumJubileeLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsRoyalPlatinumJubileeLvwQsosSortColumnId"])); }
            set { this["FistsRoyalPlatinumJubileeLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text for this activity, under a key equal to the property name.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsRoyalPlatinumJubileePreviousEntries
        {
            get { return ((string)(this["FistsRoyalPlatinumJubileePreviousEntries"])); }
            set { this["FistsRoyalPlatinumJubileePreviousEntries"] = value; }
        }

        /// <summary>
        /// Widths by column position for this list; any int values, including zero or negative
        /// ones, are accepted on assignment.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsSprintLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsSprintLvwQsosColumnWidths"])); }
            set { this["FistsSprintLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsSprintLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsSprintLvwQsosSortColumnAscending"])); }
            set { this["FistsSprintLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Index -1 means no saved sort column. An index that exists in the list selects that
        /// column together with the saved direction.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsSprintLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsSprintLvwQsosSortColumnId"])); }
            set { this["FistsSprintLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text, held as one value and rewritten in full when assigned.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsSprintPreviousEntries
        {
            get { return ((string)(this["FistsSprintPreviousEntries"])); }
            set { this["FistsSprintPreviousEntries"] = value; }
        }

        /// <summary>
        /// Per-activity widths; null until saved, and compared with the column count only by the
        /// code that applies them.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsStraightKey24HourSprintsLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsStraightKey24HourSprintsLvwQsosColumnWidths"])); }
            set { this["FistsStraightKey24HourSprintsLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsStraightKey24HourSprintsLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsStraightKey24HourSprintsLvwQsosSortColumnAscending"])); }
            set { this["FistsStraightKey24HourSprintsLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Sort index stored as int, with -1 as the default that selects nothing.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsStraightKey24HourSprintsLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsStraightKey24HourSprintsLvwQsosSortColumnId"])); }
            set { this["FistsStraightKey24HourSprintsLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text for this activity; each write is a full replacement of the stored string.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsStraightKey24HourSprintsPreviousEntries
        {
            get { return ((string)(this["FistsStraightKey24HourSprintsPreviousEntries"])); }
            set { this["FistsStraightKey24HourSprintsPreviousEntries"] = value; }
        }

        /// <summary>
        /// Width array for this activity, independent of the sprint-style lists that have their own
        /// keys.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsStraightKeyWeekLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsStraightKeyWeekLvwQsosColumnWidths"])); }
            set { this["FistsStraightKeyWeekLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsStraightKeyWeekLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsStraightKeyWeekLvwQsosSortColumnAscending"])); }
            set { this["FistsStraightKeyWeekLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// The sort index is unaffected by changes to the widths array, since the two are separate
        /// keys.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsStraightKeyWeekLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsStraightKeyWeekLvwQsosSortColumnId"])); }
            set { this["FistsStraightKeyWeekLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History for this activity, as one opaque string.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsStraightKeyWeekPreviousEntries
        {
            get { return ((string)(this["FistsStraightKeyWeekPreviousEntries"])); }
            set { this["FistsStraightKeyWeekPreviousEntries"] = value; }
        }

        /// <summary>
        /// Widths by position, null until saved; a shorter array leaves later columns without a
        /// saved width.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsThreeHourSprintLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsThreeHourSprintLvwQsosColumnWidths"])); }
            set { this["FistsThreeHourSprintLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsThreeHourSprintLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsThreeHourSprintLvwQsosSortColumnAscending"])); }
            set { this["FistsThreeHourSprintLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Default -1 selects no column; the setter does not check the range.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsThreeHourSprintLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsThreeHourSprintLvwQsosSortColumnId"])); }
            set { this["FistsThreeHourSprintLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text; accepts null as well as text.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsThreeHourSprintPreviousEntries
        {
            get { return ((string)(this["FistsThreeHourSprintPreviousEntries"])); }
            set { this["FistsThreeHourSprintPreviousEntries"] = value; }
        }

        /// <summary>
        /// Width array for this activity under its own key.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsTopGunLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsTopGunLvwQsosColumnWidths"])); }
            set { this["FistsTopGunLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsTopGunLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsTopGunLvwQsosSortColumnAscending"])); }
            set { this["FistsTopGunLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Sort index; must be range-checked before it selects a column.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsTopGunLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsTopGunLvwQsosSortColumnId"])); }
            set { this["FistsTopGunLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text; written to disk only when Save is called on the Default instance.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsTopGunPreviousEntries
        {
            get { return ((string)(this["FistsTopGunPreviousEntries"])); }
            set { this["FistsTopGunPreviousEntries"] = value; }
        }

        /// <summary>
        /// Column widths for this list, stored by position without column names.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsTwoMetreLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsTwoMetreLvwQsosColumnWidths"])); }
            set { this["FistsTwoMetreLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsTwoMetreLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsTwoMetreLvwQsosSortColumnAscending"])); }
            set { this["FistsTwoMetreLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Sort index for this list with the shared default of -1.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsTwoMetreLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsTwoMetreLvwQsosSortColumnId"])); }
            set { this["FistsTwoMetreLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text for this activity; the class adds no parsing.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsTwoMetrePreviousEntries
        {
            get { return ((string)(this["FistsTwoMetrePreviousEntries"])); }
            set { this["FistsTwoMetrePreviousEntries"] = value; }
        }

        /// <summary>
        /// Width array; null when nothing has been saved for this key.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsWhat3WordsLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsWhat3WordsLvwQsosColumnWidths"])); }
            set { this["FistsWhat3WordsLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsWhat3WordsLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsWhat3WordsLvwQsosSortColumnAscending"])); }
            set { this["FistsWhat3WordsLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Index kept as int; -1 means no column was saved.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsWhat3WordsLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsWhat3WordsLvwQsosSortColumnId"])); }
            set { this["FistsWhat3WordsLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// Entry history, held under its own key and independent of the other activities.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsWhat3WordsPreviousEntries
        {
            get { return ((string)(this["FistsWhat3WordsPreviousEntries"])); }
            set { this["FistsWhat3WordsPreviousEntries"] = value; }
        }

        /// <summary>
        /// Widths for this activity's list, returned as they were stored, with no length
        /// adjustment.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsWinRogerSoFarLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsWinRogerSoFarLvwQsosColumnWidths"])); }
            set { this["FistsWinRogerSoFarLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsWinRogerSoFarLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsWinRogerSoFarLvwQsosSortColumnAscending"])); }
            set { this["FistsWinRogerSoFarLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Sort index; a value larger than the current column count matches no column.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsWinRogerSoFarLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsWinRogerSoFarLvwQsosSortColumnId"])); }
            set { this["FistsWinRogerSoFarLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text, replaced whole on each assignment.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsWinRogerSoFarPreviousEntries
        {
            get { return ((string)(this["FistsWinRogerSoFarPreviousEntries"])); }
            set { this["FistsWinRogerSoFarPreviousEntries"] = value; }
        }

        /// <summary>
        /// Width array; no declared default, so a null check comes first.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsWinYearbookLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsWinYearbookLvwQsosColumnWidths"])); }
            set { this["FistsWinYearbookLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsWinYearbookLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsWinYearbookLvwQsosSortColumnAscending"])); }
            set { this["FistsWinYearbookLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Sort index for this list; the direction is stored under a different key.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsWinYearbookLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsWinYearbookLvwQsosSortColumnId"])); }
            set { this["FistsWinYearbookLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History string for this activity, stored as plain text.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsWinYearbookPreviousEntries
        {
            get { return ((string)(this["FistsWinYearbookPreviousEntries"])); }
            set { this["FistsWinYearbookPreviousEntries"] = value; }
        }

        /// <summary>
        /// Per-activity widths; assigning a new array raises the base change events.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsWinterSportsLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsWinterSportsLvwQsosColumnWidths"])); }
            set { this["FistsWinterSportsLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsWinterSportsLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsWinterSportsLvwQsosSortColumnAscending"])); }
            set { this["FistsWinterSportsLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Index with a -1 default; the setter accepts any int.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsWinterSportsLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsWinterSportsLvwQsosSortColumnId"])); }
            set { this["FistsWinterSportsLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text for this activity; a cancelled SettingChanging leaves the old text in
        /// place.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsWinterSportsPreviousEntries
        {
            get { return ((string)(this["FistsWinterSportsPreviousEntries"])); }
            set { this["FistsWinterSportsPreviousEntries"] = value; }
        }

        /// <summary>
        /// Width array for this list; null until first saved.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsWinterWarmerLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsWinterWarmerLvwQsosColumnWidths"])); }
            set { this["FistsWinterWarmerLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsWinterWarmerLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsWinterWarmerLvwQsosSortColumnAscending"])); }
            set { this["FistsWinterWarmerLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Sort index, independent of the list's widths and its history.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsWinterWarmerLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsWinterWarmerLvwQsosSortColumnId"])); }
            set { this["FistsWinterWarmerLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text kept as a single value.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsWinterWarmerPreviousEntries
        {
            get { return ((string)(this["FistsWinterWarmerPreviousEntries"])); }
            set { this["FistsWinterWarmerPreviousEntries"] = value; }
        }

        /// <summary>
        /// Widths for the crossword list; these are separate from the word search list's widths
        /// below even though the names share a prefix.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsWordSearchCrosswordLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsWordSearchCrosswordLvwQsosColumnWidths"])); }
            set { this["FistsWordSearchCrosswordLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsWordSearchCrosswordLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsWordSearchCrosswordLvwQsosSortColumnAscending"])); }
            set { this["FistsWordSearchCrosswordLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Sort index for the crossword list, saved apart from the word search list's index.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsWordSearchCrosswordLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsWordSearchCrosswordLvwQsosSortColumnId"])); }
            set { this["FistsWordSearchCrosswordLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text for the crossword activity, independent of the word search history.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsWordSearchCrosswordPreviousEntries
        {
            get { return ((string)(this["FistsWordSearchCrosswordPreviousEntries"])); }
            set { this["FistsWordSearchCrosswordPreviousEntries"] = value; }
        }

        /// <summary>
        /// Widths for the word search list, stored by position; null until saved.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        public int[] FistsWordSearchLvwQsosColumnWidths
        {
            get { return ((int[])(this["FistsWordSearchLvwQsosColumnWidths"])); }
            set { this["FistsWordSearchLvwQsosColumnWidths"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("True")]
        public bool FistsWordSearchLvwQsosSortColumnAscending
        {
            get { return ((bool)(this["FistsWordSearchLvwQsosSortColumnAscending"])); }
            set { this["FistsWordSearchLvwQsosSortColumnAscending"] = value; }
        }

        /// <summary>
        /// Sort index for the word search list, with -1 selecting no column.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("-1")]
        public int FistsWordSearchLvwQsosSortColumnId
        {
            get { return ((int)(this["FistsWordSearchLvwQsosSortColumnId"])); }
            set { this["FistsWordSearchLvwQsosSortColumnId"] = value; }
        }

        /// <summary>
        /// History text for the word search activity; this is the last of the four-key per-activity
        /// blocks.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsWordSearchPreviousEntries
        {
            get { return ((string)(this["FistsWordSearchPreviousEntries"])); }
            set { this["FistsWordSearchPreviousEntries"] = value; }
        }

        /// <summary>
        /// Start of a block of user-detail fields for the QRS week activity. Each field has its own
        /// key, so the block is saved and restored field by field and not as one record.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwQrsWeekUserDetailsStation
        {
            get { return ((string)(this["EucwQrsWeekUserDetailsStation"])); }
            set { this["EucwQrsWeekUserDetailsStation"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwQrsWeekUserDetailsName
        {
            get { return ((string)(this["EucwQrsWeekUserDetailsName"])); }
            set { this["EucwQrsWeekUserDetailsName"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwQrsWeekUserDetailsQth
        {
            get { return ((string)(this["EucwQrsWeekUserDetailsQth"])); }
            set { this["EucwQrsWeekUserDetailsQth"] = value; }
        }

        /// <summary>
        /// Separate from LastUsedEmail and the other e-mail keys; assigning one of them never
        /// updates the others.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwQrsWeekUserDetailsEmail
        {
            get { return ((string)(this["EucwQrsWeekUserDetailsEmail"])); }
            set { this["EucwQrsWeekUserDetailsEmail"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwQrsWeekUserDetailsAddress
        {
            get { return ((string)(this["EucwQrsWeekUserDetailsAddress"])); }
            set { this["EucwQrsWeekUserDetailsAddress"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwQrsWeekUserDetailsClub
        {
            get { return ((string)(this["EucwQrsWeekUserDetailsClub"])); }
            set { this["EucwQrsWeekUserDetailsClub"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwQrsWeekUserDetailsMemberNo
        {
            get { return ((string)(this["EucwQrsWeekUserDetailsMemberNo"])); }
            set { this["EucwQrsWeekUserDetailsMemberNo"] = value; }
        }

        /// <summary>
        /// Three numbered string keys rather than one array. Each is read and written on its own
        /// and falls back to its own default.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwQrsWeekUserDetailsMostReadableMorse1
        {
            get { return ((string)(this["EucwQrsWeekUserDetailsMostReadableMorse1"])); }
            set { this["EucwQrsWeekUserDetailsMostReadableMorse1"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwQrsWeekUserDetailsMostReadableMorse2
        {
            get { return ((string)(this["EucwQrsWeekUserDetailsMostReadableMorse2"])); }
            set { this["EucwQrsWeekUserDetailsMostReadableMorse2"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwQrsWeekUserDetailsMostReadableMorse3
        {
            get { return ((string)(this["EucwQrsWeekUserDetailsMostReadableMorse3"])); }
            set { this["EucwQrsWeekUserDetailsMostReadableMorse3"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwQrsWeekUserDetailsComments
        {
            get { return ((string)(this["EucwQrsWeekUserDetailsComments"])); }
            set { this["EucwQrsWeekUserDetailsComments"] = value; }
        }

        /// <summary>
        /// Integer with a default of 0. The class stores only the number and does not limit its
        /// range, so any int can be saved.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public int EucwQrsWeekUserDetailsClass
        {
            get { return ((int)(this["EucwQrsWeekUserDetailsClass"])); }
            set { this["EucwQrsWeekUserDetailsClass"] = value; }
        }

        /// <summary>
        /// Also defaults to 0 and, like the class field above, is stored without any range check.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public int EucwQrsWeekUserDetailsAwardPreference
        {
            get { return ((int)(this["EucwQrsWeekUserDetailsAwardPreference"])); }
            set { this["EucwQrsWeekUserDetailsAwardPreference"] = value; }
        }

        /// <summary>
        /// A single string even though the name is plural. Any separation between several values
        /// inside it is left to the code that writes it.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwSnakesAndLaddersUserDetailsCallsigns
        {
            get { return ((string)(this["EucwSnakesAndLaddersUserDetailsCallsigns"])); }
            set { this["EucwSnakesAndLaddersUserDetailsCallsigns"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwSnakesAndLaddersUserDetailsName
        {
            get { return ((string)(this["EucwSnakesAndLaddersUserDetailsName"])); }
            set { this["EucwSnakesAndLaddersUserDetailsName"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwSnakesAndLaddersUserDetailsEmail
        {
            get { return ((string)(this["EucwSnakesAndLaddersUserDetailsEmail"])); }
            set { this["EucwSnakesAndLaddersUserDetailsEmail"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string EucwSnakesAndLaddersUserDetailsComments
        {
            get { return ((string)(this["EucwSnakesAndLaddersUserDetailsComments"])); }
            set { this["EucwSnakesAndLaddersUserDetailsComments"] = value; }
        }

        /// <summary>
        /// Start of one shared set of FISTS user-detail keys, not one set per activity. Anything
        /// that reads these gets the same values whichever activity is open.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsUserDetailsCallsign
        {
            get { return ((string)(this["FistsUserDetailsCallsign"])); }
            set { this["FistsUserDetailsCallsign"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsUserDetailsName
        {
            get { return ((string)(this["FistsUserDetailsName"])); }
            set { this["FistsUserDetailsName"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsUserDetailsEmail
        {
            get { return ((string)(this["FistsUserDetailsEmail"])); }
            set { this["FistsUserDetailsEmail"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsUserDetailsComments
        {
            get { return ((string)(this["FistsUserDetailsComments"])); }
            set { this["FistsUserDetailsComments"] = value; }
        }

        /// <summary>
        /// A second, separate block of details with its own keys. Its values are independent of the
        /// FistsUserDetails fields above, even for similarly named fields such as Email and
        /// Comments.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsAmUserDetailsCallUsedForThisEvent
        {
            get { return ((string)(this["FistsAmUserDetailsCallUsedForThisEvent"])); }
            set { this["FistsAmUserDetailsCallUsedForThisEvent"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsAmUserDetailsOperatorsCall
        {
            get { return ((string)(this["FistsAmUserDetailsOperatorsCall"])); }
            set { this["FistsAmUserDetailsOperatorsCall"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsAmUserDetailsOperatorsName
        {
            get { return ((string)(this["FistsAmUserDetailsOperatorsName"])); }
            set { this["FistsAmUserDetailsOperatorsName"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsAmUserDetailsAddress
        {
            get { return ((string)(this["FistsAmUserDetailsAddress"])); }
            set { this["FistsAmUserDetailsAddress"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsAmUserDetailsEmail
        {
            get { return ((string)(this["FistsAmUserDetailsEmail"])); }
            set { this["FistsAmUserDetailsEmail"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsAmUserDetailsTypeOfKeyUsed
        {
            get { return ((string)(this["FistsAmUserDetailsTypeOfKeyUsed"])); }
            set { this["FistsAmUserDetailsTypeOfKeyUsed"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsAmUserDetailsClubName
        {
            get { return ((string)(this["FistsAmUserDetailsClubName"])); }
            set { this["FistsAmUserDetailsClubName"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsAmUserDetailsComments
        {
            get { return ((string)(this["FistsAmUserDetailsComments"])); }
            set { this["FistsAmUserDetailsComments"] = value; }
        }

        /// <summary>
        /// Held as an int, so leading zeros in the number are not kept, and a value larger than
        /// Int32.MaxValue cannot be stored.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public int FistsAmUserDetailsFistsNumber
        {
            get { return ((int)(this["FistsAmUserDetailsFistsNumber"])); }
            set { this["FistsAmUserDetailsFistsNumber"] = value; }
        }

        /// <summary>
        /// Integer with a default of 0, stored without any range check, like the other class
        /// fields.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("0")]
        public int FistsAmUserDetailsClass
        {
            get { return ((int)(this["FistsAmUserDetailsClass"])); }
            set { this["FistsAmUserDetailsClass"] = value; }
        }

        /// <summary>
        /// The club and operator callsign keys that follow are two independent strings. The class
        /// does not relate them to each other or to the activity's list-view settings.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsChadburnCupClubCallsignDefault
        {
            get { return ((string)(this["FistsChadburnCupClubCallsignDefault"])); }
            set { this["FistsChadburnCupClubCallsignDefault"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsChadburnCupOperatorCallsignDefault
        {
            get { return ((string)(this["FistsChadburnCupOperatorCallsignDefault"])); }
            set { this["FistsChadburnCupOperatorCallsignDefault"] = value; }
        }

        /// <summary>
        /// The year is part of the key itself, so this value is found only through this exact name.
        /// A property with another suffix would be a separate setting with its own default.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsCallThatAnAerialMyAntennas2024
        {
            get { return ((string)(this["FistsCallThatAnAerialMyAntennas2024"])); }
            set { this["FistsCallThatAnAerialMyAntennas2024"] = value; }
        }

        /// <summary>
        /// Paired with Letters_1 below as two separate keys. Each holds one string, and neither is
        /// checked for length or content.
        /// </summary>
        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsWordSearchCrosswordLetters_0
        {
            get { return ((string)(this["FistsWordSearchCrosswordLetters_0"])); }
            set { this["FistsWordSearchCrosswordLetters_0"] = value; }
        }

        [System.Configuration.UserScopedSetting]
        [System.Diagnostics.DebuggerNonUserCode]
        [System.Configuration.DefaultSettingValue("")]
        public string FistsWordSearchCrosswordLetters_1
        {
            get { return ((string)(this["FistsWordSearchCrosswordLetters_1"])); }
            // Last of the settings. A setting added after it needs the same attribute set and a
            // key string equal to its property name for the base class to recognize it.
            set { this["FistsWordSearchCrosswordLetters_1"] = value; }
        }
    }
}
