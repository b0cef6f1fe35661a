/*
 * Shows the stored logging preferences in a settings page and writes them back. On Load the
 * controls are filled from LoggingSettings and initialized is set last, so the change events that
 * filling raises are ignored by setDirty. After that, each user edit marks the page dirty and
 * raises SettingChanged. SaveSettings expects Load to have finished; it copies the control state
 * into the settings, calls Save on the instance captured in the constructor, and clears Dirty.
 */
using System;
using System.Windows.Forms;
using QuavaVan.QsoLogging;

namespace QuavaVan {
    public partial class UserSettingsLogging : UserControl {
        /// <summary>
        /// Raised on each user change once initialized is true; a radio switch can raise it twice,
        /// once for the button being unchecked and once for the one being checked.
        /// </summary>
        public event EventHandler SettingChanged;

        /// <summary>
        /// Captured once in the constructor; Load and SaveSettings read and write fields on it, and
        /// SaveSettings persists through its Save.
        /// </summary>
        LoggingSettings loggingSettings;
        /// <summary>
        /// Becomes true only at the end of a Load that runs outside design mode and throws nothing;
        /// if Load throws partway, it stays false, edits never mark the page dirty and SaveSettings
        /// hits its debug assert.
        /// </summary>
        bool initialized = false;

        /// <summary>
        /// True after any user edit since Load or the last SaveSettings.
        /// </summary>
        bool dirty;
        public bool Dirty {
            get { return dirty; }
        }

        /// <summary>
        /// The int values are what gets stored in DefaultQsoStartDateTimeSource, so renumbering
        /// them would change which option a saved setting maps to.
        /// </summary>
        public enum QsoStartDateTimeSource : int {
            CurrentThenLastLogged = 0,
            Current = 1,
            LastLogged = 2,
        }

        public UserSettingsLogging() {
            InitializeComponent();
            loggingSettings = LoggingSettings.Default;
        }
        private void setDirty() {
            if (initialized) {
                dirty = true;
                if (SettingChanged != null)
                    SettingChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Does nothing in design mode, so the designer never reads the stored settings.
        /// </summary>
        private void UserSettingsLogging_Load(object sender, EventArgs e) {
            try {
                if (!DesignMode) {
                    Utilities.LinkLabelWorkaround(lblBackupExplanation, 2);
#pragma warning disable 618 // ignore obsolete warnings on following enum access
                    // Any stored number outside the enum falls to default and selects
                    // CurrentThenLastLogged.
                    switch ((QsoStartDateTimeSource)LoggingSettings.Default.DefaultQsoStartDateTimeSource) {
                        case QsoStartDateTimeSource.Current:
                            rbLogQsoDefaultTimeCurrent.Checked = true;
                            break;
                        case QsoStartDateTimeSource.LastLogged:
                            rbLogQsoDefaultTimeLastLogged.Checked = true;
                            break;
                        case QsoStartDateTimeSource.CurrentThenLastLogged:
                        default:
                            rbLogQsoDefaultTimeCurrentThenLastLogged.Checked = true;
                            break;
                    }
#pragma warning restore 618
                    if (LoggingSettings.Default.showDistancesInKilometres)
                        rbShowDistancesInKilometres.Checked = true;
                    else
                        rbShowDistancesInMiles.Checked = true;
                    // The combo holds display strings, so the stored ADIF value is turned into its
                    // display string before the lookup. If that is not found, the display string
                    // for "N" is tried; if neither is found, nothing is selected.
                    cboEqslSent.Items.AddRange(AdifQsl<AdifEqslSent>.GetComboItems());
                    string eqsl = LoggingSettings.Default.DefaultEqslSent;
                    int index = cboEqslSent.Items.IndexOf(AdifQsl<AdifEqslSent>.GetDisplayValue(eqsl));
                    if (index < 0) index = cboEqslSent.Items.IndexOf(AdifQsl<AdifEqslSent>.GetDisplayValue("N"));
                    if (index >= 0) cboEqslSent.SelectedIndex = index;

                    // An empty folder is replaced by the user's Personal folder in memory only; it
                    // is stored when SaveSettings runs, and it does not mark the page dirty
                    // because initialized is still false.
                    if (loggingSettings.backupDirectory.Length == 0) {
                        loggingSettings.backupDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }
                    txtDefaultQslMsg.Text = loggingSettings.defaultQslMsg;
                    cbChangeNameQTHFirstLetterToCap.Checked = loggingSettings.changeNameQTHFirstLetterToCap;
                    txtBackupDirectory.Text = loggingSettings.backupDirectory;
                    // Putting the caret at the end scrolls the read-only box so the end of a long
                    // path stays visible.
                    txtBackupDirectory.SelectionStart = txtBackupDirectory.Text.Length;
                    fbdBackupFolder.SelectedPath = loggingSettings.backupDirectory;

                    cbPromptIfExportingAllQsos.Checked = LoggingSettings.Default.PromptIfExportingAllQsos;

#pragma warning disable 618 // ignore obsolete warnings on following enum access
                    switch ((Utilities.DxccConflictOption)LoggingSettings.Default.DxccConflictAction) {
                        case Utilities.DxccConflictOption.UseCallsignLookup:
                            RbDxccConflictsUseCallsignLookup.Checked = true;
                            break;
                        case Utilities.DxccConflictOption.Ask:
                            RbDxccConflictsAsk.Checked = true;
                            break;
                        case Utilities.DxccConflictOption.UsePreviousQso:
                        default:
                            RbDxccConflictsUsePreviousQso.Checked = true;
                            break;
                    }
#pragma warning restore 618

                    initialized = true;
                }
            }
            catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The assert stops only debug builds; otherwise saving goes ahead even before Load has
        /// run.
        /// </summary>
        public void SaveSettings() {
            if (!initialized) System.Diagnostics.Debug.Assert(false);

            // If no radio button is checked, DefaultQsoStartDateTimeSource keeps its earlier
            // value.
            if (rbLogQsoDefaultTimeCurrentThenLastLogged.Checked) {
                loggingSettings.DefaultQsoStartDateTimeSource = (int)QsoStartDateTimeSource.CurrentThenLastLogged;
            }
            else if (rbLogQsoDefaultTimeCurrent.Checked) {
                loggingSettings.DefaultQsoStartDateTimeSource = (int)QsoStartDateTimeSource.Current;
            }
            else if (rbLogQsoDefaultTimeLastLogged.Checked) {
                loggingSettings.DefaultQsoStartDateTimeSource = (int)QsoStartDateTimeSource.LastLogged;
            }

            loggingSettings.showDistancesInKilometres = rbShowDistancesInKilometres.Checked;

            // Stored trimmed, so a message of only spaces is saved as an empty string.
            loggingSettings.defaultQslMsg = txtDefaultQslMsg.Text.Trim();
            loggingSettings.changeNameQTHFirstLetterToCap = cbChangeNameQTHFirstLetterToCap.Checked;

            loggingSettings.DefaultEqslSent = AdifQsl<AdifEqslSent>.GetAdifValue((string)cboEqslSent.SelectedItem);

            loggingSettings.backupDirectory = txtBackupDirectory.Text.Trim();

            // This setting and DxccConflictAction are written through LoggingSettings.Default
            // rather than the loggingSettings field.
            LoggingSettings.Default.PromptIfExportingAllQsos = cbPromptIfExportingAllQsos.Checked;

            // Starts as UsePreviousQso, so that option is stored when no radio button in the group
            // is checked.
            Utilities.DxccConflictOption dxccConflictAction = Utilities.DxccConflictOption.UsePreviousQso;
            if (RbDxccConflictsUsePreviousQso.Checked)
                dxccConflictAction = Utilities.DxccConflictOption.UsePreviousQso;
            else if (RbDxccConflictsUseCallsignLookup.Checked)
                dxccConflictAction = Utilities.DxccConflictOption.UseCallsignLookup;
            else if (RbDxccConflictsAsk.Checked)
                dxccConflictAction = Utilities.DxccConflictOption.Ask;

#pragma warning disable 618 // ignore obsolete warnings on following enum access
            LoggingSettings.Default.DxccConflictAction = (int)dxccConflictAction;
#pragma warning restore 618

            loggingSettings.Save();
            // Cleared only after Save returns; if Save throws, Dirty stays true.
            dirty = false;
        }

        /// <summary>
        /// Hooked to only two of the three time buttons; choosing CurrentThenLastLogged still lands
        /// here because the previously checked button raises CheckedChanged as it unchecks.
        /// </summary>
        private void rbLogQsoDefaultTime_CheckedChanged(object sender, EventArgs e) {
            try {
                setDirty();
            }
            catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Hooked only to the kilometres button; choosing miles unchecks kilometres, which raises
        /// this event.
        /// </summary>
        private void rbShowDistanceIn_CheckedChanged(object sender, EventArgs e) {
            try {
                setDirty();
            }
            catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        private void btnBackupChooseDirectory_Click(object sender, EventArgs e) {
            try {
                // On cancel, nothing changes and the page is not marked dirty.
                if (fbdBackupFolder.ShowDialog() == DialogResult.OK) {
                    txtBackupDirectory.Text = fbdBackupFolder.SelectedPath;
                    txtBackupDirectory.SelectionStart = txtBackupDirectory.Text.Length;
                    setDirty();
                }
            }
            catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        private void txtDefaultQslMsg_TextChanged(object sender, EventArgs e) {
            try {
                setDirty();
            }
            catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        private void cbChangeNameQTHFirstLetterToCap_CheckedChanged(object sender, EventArgs e) {
            try {
                setDirty();
            }
            catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        private void cboEqslSent_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                setDirty();
            }
            catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        private void cbPromptIfExportingAllQsos_CheckedChanged(object sender, EventArgs e) {
            try {
                setDirty();
            }
            catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Shared by all three conflict buttons.
        /// </summary>
        private void RbDxccConflicts_CheckedChanged(object sender, EventArgs e) {
            try {
                setDirty();
            }
            catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        private void lblBackupExplanation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                Utilities.OpenBrowserWindow("flcdropbox");
            }
            catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }
    }
}
