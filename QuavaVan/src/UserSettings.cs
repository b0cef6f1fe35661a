/*
 * Runs a settings dialog that edits the stored user settings, installs a member list by download
 * or file import, and hands results back to the caller through properties read after it closes.
 * Load points settings at Properties.Settings.Default, fills the member list controls, drops tabs
 * that do not apply, restores the last selected tab and only then sets initialized. After that,
 * change events from the radio buttons and the tab user controls set dirty and call
 * EnableControls, which decides whether Apply is available. Apply and OK go through SaveSettings,
 * which saves the main settings first and then each sub-control that reports Dirty, and then clear
 * the pending flags. FormClosing asks about unsaved changes and saves the selected tab, and the
 * caller then reads DialogResult, ResetLayout and LoggingTimeSettingChanged.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using QuavaVan.QsoUploading;

namespace QuavaVan
{
    /// <summary>
    /// The settings field is assigned only in Load, so every handler that reads or saves it depends
    /// on Load having run first.
    /// </summary>
    public class UserSettings : Form
    {
        /// <summary>
        /// Saved to SettingsDownloadMethod as its int value, so reordering these members changes
        /// the meaning of settings already stored.
        /// </summary>
        public enum MemlistDownloadMethod { Automatic, Notify, NoCheck, NoAuto };
        // Tab ids.  These are the values saved to the settings as the UserSettingsTabId setting.
        // The control's name is this value preceeded by "tab", e.g. tabGeneral.
        public enum TabId_2_7_9 { MemberLists, General, Logging };
        public enum TabId_2_8_0 { MemberLists, General, Logging };
        // Updates:  Must mirror TabId
        public const string TabIdMemberLists = "tabMemberLists";
        /// <summary>
        /// Each value must equal the Name of a TabPage set in InitializeComponent. Load and
        /// tcSettings_SelectedIndexChanged match the selected tab against these strings.
        /// </summary>
        public const string TabIdGeneral = "tabGeneral";
        /// <summary>
        /// These four tabs are removed in Load when the internal logbook is not in use, and the
        /// switch there maps a stored selection of any of them to General.
        /// </summary>
        public const string TabIdLogging = "tabLogging";
        public const string TabIdClubLog = "tabClubLog";
        public const string TabIdEqsl = "tabEqsl";
        public const string TabIdLotw = "tabLotw";
        public const string TabIdDiagnostics = "tabDiagnostics";

        /// <summary>
        /// Set to Properties.Settings.Default in Load. SaveSettings, FormClosing and
        /// usGeneral_ResetLayout all save through this one object.
        /// </summary>
        Properties.Settings settings;
        /// <summary>
        /// Read only in Load, where false removes the Logging, Club Log, eQSL and LoTW pages.
        /// </summary>
        readonly bool usingInternalLogbook;
        /// <summary>
        /// Set only by the internal constructor. MemberListUpdated is called on it after each
        /// successful download or import.
        /// </summary>
        readonly FISTSLogConv _mainForm;
        public FISTSLogConv MainForm
        {
            get
            {
                return _mainForm;
            }
        }
        /// <summary>
        /// Set by usGeneral_ResetLayout and never cleared in this class, so once requested it stays
        /// true for the life of the dialog.
        /// </summary>
        bool resetLayout = false;
        bool initialized = false;
        /// <summary>
        /// True when a control has changed since the last save. It drives Apply's enabled state,
        /// the prompt in FormClosing and CloseIfNotDirty, and only Apply and OK clear it.
        /// </summary>
        bool dirty = false;

        bool loggingTimeSettingDirty = false;
        /// <summary>
        /// Only ever set to true, so a later Apply without a time change does not hide a time
        /// change that was saved earlier in the same dialog.
        /// </summary>
        bool loggingTimeSettingChanged = false;
        public bool LoggingTimeSettingChanged
        {
            get
            {
                return this.loggingTimeSettingChanged;
            }
        }

        /// <summary>
        /// Inside this class it is only cleared, by Apply and OK. btnDownload_Click refuses to run
        /// while it is true.
        /// </summary>
        bool useHttpsWebServicesDirty = false;
        public bool UseHttpsWebServicesDirty
        {
            get
            {
                return this.useHttpsWebServicesDirty;
            }
            set
            {
                this.useHttpsWebServicesDirty = value;
            }
        }

        /// <summary>
        /// Cleared by Apply and OK together with the other pending flags. The message in
        /// CheckForUpdatesUnavailableMessageBox refers to the same pending General tab change.
        /// </summary>
        public bool OnlyShowUpdatesCheckboxesDirty { get; set; }

        /// <summary>
        /// The title is the button text followed by " Unavailable", so btnDownload with the text
        /// "Download" gives "Download Unavailable".
        /// </summary>
        public void ShowWebServicesUnavailableMessageBox(string buttonText)
        {
            MessageBox.Show("The Diagnostics tab's \"Always use Secure Networking\" setting has changed.\r\n\r\n" +
                "Please Apply or Cancel the change and then try again.",
                buttonText + " Unavailable");
        }

        /// <summary>
        /// Same format as ShowWebServicesUnavailableMessageBox, but for the pending General tab
        /// update filter change.
        /// </summary>
        internal void CheckForUpdatesUnavailableMessageBox(string buttonText)
        {
            MessageBox.Show("The General tab's \"Only show updates to:\" settings have changed.\r\n\r\n" +
                "Please Apply or Cancel the changes and then try again.",
                buttonText + " Unavailable");
        }

        /// <summary>
        /// Owns the tooltip created in InitializeComponent, so the tooltip is disposed with the
        /// form in Dispose.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Private, so outside code must use the internal constructor that supplies the main form.
        /// This one only builds the controls.
        /// </summary>
        UserSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Decides in Load whether the logging and upload tabs are kept.
        /// </summary>
        internal UserSettings(FISTSLogConv mainForm, bool internalLogbook)
            : this()
        {
            this._mainForm = mainForm;
            this.usingInternalLogbook = internalLogbook;
        }

        public bool ResetLayout
        {
            get
            {
                return this.resetLayout;
            }
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // Set from outside this class while the secure networking change is still
                // unapplied. Downloading is refused until Apply or Cancel clears it.
                if (UseHttpsWebServicesDirty)
                {
                    ShowWebServicesUnavailableMessageBox(this.btnDownload.Text);
                    return;
                }

                // Controls are disabled and the form is repainted before the blocking network
                // calls, so the wait cursor and disabled buttons show while the UI thread is busy.
                // The finally block re-enables them.
                EnableControls(false);
                this.Refresh();
                Download download = new Download();
                bool download_update = true;
                string messageText;
                DateTime memList_creationTime;
                // A true result with any creation time other than DateTime.MinValue goes straight
                // to DownloadFile without asking the user.
                bool result = download.CheckForNewFile(Callsign.GetBaseCallsign(settings.callsign.Trim()), out messageText, out memList_creationTime);
                // A false result here skips the download entirely and goes straight to the failure
                // message with the text from CheckForNewFile.
                if (result)
                {
                    // We are up-to-date, but have not downloaded yet.  So...
                    if (memList_creationTime == DateTime.MinValue)
                    {
                        // Ask the user if he wishes to download anyway
                        download_update = (MessageBox.Show("Your member list is up-to-date.  Do you want to download the member list anyway?",
                            "Member List Up-to-date", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                            == DialogResult.Yes);
                    }
                    // When the user declines, result stays true, so only the version label is
                    // refreshed and no message is shown.
                    if (download_update)
                    {
                        // This overwrites messageText, so a failed download reports the text from
                        // DownloadFile rather than the text from CheckForNewFile.
                        result = download.DownloadFile(Callsign.GetBaseCallsign(settings.callsign.Trim()), out messageText);
                        if (result)
                        {
                            // The main form is notified before the success box appears, so it has
                            // already been told by the time the user sees the message.
                            MainForm.MemberListUpdated();
                            MessageBox.Show("The new member list was downloaded and installed successfully", "New Version of Member List Installed",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                if (result)
                {
                    // Update the version label
                    updateMemberListVersionLabel();
                }
                else
                {
                    MessageBox.Show("There was a problem downloading and installing the new member list\r\n\r\n" + messageText,
                        "Failed to install new member list", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                ex.Log2Box();
            }
            finally
            {
                EnableControls(true);
            }
        }

        /// <summary>
        /// Import's enabled state depends on the chosen file existing, so it is re-evaluated
        /// whenever the file name changes.
        /// </summary>
        private void fileSelector_FileNameChanged(object sender, EventArgs e)
        {
            try
            {
                EnableControls(true);
            }
            catch (Exception ex)
            {
                ex.Log2Box();
            }
        }

        /// <summary>
        /// Handle download method radio button changes
        /// </summary>
        private void rbDownloadMethod_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // A click raises this event for the button being cleared and again for the one
                // being set, so it runs twice per click with the same effect.
                if (initialized)
                {
                    dirty = true;
                    EnableControls(true);
                }
            }
            catch (Exception ex)
            {
                ex.Log2Box();
            }
        }

        /// <summary>
        /// Closes only when nothing is unsaved, so the unsaved changes prompt in FormClosing never
        /// appears from here.
        /// </summary>
        public void CloseIfNotDirty()
        {
            if (!dirty) { this.Close(); }
        }

        private void UserSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only these close reasons ask about unsaved changes and save settings. Any other
            // reason closes without a prompt and without saving.
            switch (e.CloseReason)
            {
                case CloseReason.UserClosing:
                case CloseReason.FormOwnerClosing:
                // When closing through OK, dirty is already false here, so only the tab id and the
                // save below run.
                case CloseReason.ApplicationExitCall:
                    if (dirty)
                    {
                        // No is the default button, so pressing Enter keeps the dialog open.
                        if (MessageBox.Show("You have unsaved changes.  Are you sure you want to close?",
                            "Unsaved Settings Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            e.Cancel = true;
                        }
                    }
                    // Reached whenever the dialog closes for one of these reasons, including
                    // Cancel. The last selected tab is stored and the settings object is saved.
                    if (!e.Cancel)
                    {
                        // Stored without the "tab" prefix, so "tabGeneral" is saved as "General".
                        // This relies on every tab page name starting with those three letters.
                        if (this.tcSettings.SelectedTab != null) { settings.UserSettingsTabId = this.tcSettings.SelectedTab.Name.Substring(3); }
                        // This also runs after OK has saved, so the settings are written a second
                        // time, this time with the tab id.
                        settings.Save();
                    }
                    break;
                default:
                    break;
            }
        }

        private void lblContactWebmaster_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utilities.OpenBrowserWindow("mailto:webmaster@cwc.example ? subject = FISTS");
        }

        /// <summary>
        /// btnCancel is the form's CancelButton and carries DialogResult.Cancel, so pressing Escape
        /// also arrives here and the caller sees Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing goes through FormClosing, which asks before discarding unsaved changes.
                Close();
            }
            catch (Exception ex)
            {
                ex.Log2Box();
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                // The same eQSL check as in EnableControls. Nothing is saved and no dirty flag is
                // cleared when it fails.
                if (!this.usEqsl.CanSaveSettings)
                {
                    MessageBoxEx.Show(this, "Unable to save settings because the details on the eQSL tab are incomplete.\r\n\r\n" +
                        "Please review the eQSL tab and try again.",
                        "Unable to Save Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    SaveSettings();
                    if (loggingTimeSettingDirty)
                    {
                        loggingTimeSettingDirty = false;
                        // The logging time change is reported to the caller only after a
                        // successful save. Setting the flag alone leaves it unreported if the user
                        // cancels.
                        loggingTimeSettingChanged = true;
                    }
                    // Cleared only after SaveSettings returns, so if saving throws, dirty stays
                    // set and the changes still count as unsaved.
                    dirty = false;
                    UseHttpsWebServicesDirty = false;
                    OnlyShowUpdatesCheckboxesDirty = false;
                    // Apply turns disabled here because dirty is now false.
                    EnableControls(true);
                }
            }
            catch (Exception ex)
            {
                ex.Log2Box();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The same eQSL gate as Apply. When it fails, the dialog stays open and
                // DialogResult is left unchanged.
                if (!this.usEqsl.CanSaveSettings)
                {
                    MessageBoxEx.Show(this, "Unable to save settings because the details on the eQSL tab are incomplete.\r\n\r\n" +
                        "Please review the eQSL tab and try again.",
                        "Unable to Save Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    SaveSettings();
                    if (loggingTimeSettingDirty)
                    {
                        loggingTimeSettingDirty = false;
                        loggingTimeSettingChanged = true;
                    }
                    // Cleared before Close so that FormClosing does not ask about unsaved changes
                    // that have just been saved.
                    dirty = false;
                    UseHttpsWebServicesDirty = false;
                    OnlyShowUpdatesCheckboxesDirty = false;
                    EnableControls(true);
                    // Set before Close so the caller sees OK rather than the Cancel button's
                    // DialogResult.
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                ex.Log2Box();
            }
        }

        private void txtUser_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (initialized)
                {
                    dirty = true;
                    EnableControls(true);
                }
            }
            catch (Exception ex)
            {
                ex.Log2Box();
            }
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (initialized)
                {
                    dirty = true;
                    EnableControls(true);
                }
            }
            catch (Exception ex)
            {
                ex.Log2Box();
            }
        }

        /// <summary>
        /// Reads the installed list's version and creation date through GetMembersListInfo. For
        /// example, version 42 is shown as "Version 42, Date " followed by the long date in the
        /// current culture.
        /// </summary>
        private void updateMemberListVersionLabel()
        {
            try
            {
                int version;
                DateTime creationDate;
                QuavaVan.Utilities.GetMembersListInfo(Utilities.FistsMembersPath, out version, out creationDate);
                lblMemberListVersion.Text = string.Format("Version {0}, Date {1}", version, creationDate.ToLongDateString());
                // Repainted at once because it can be updated from inside handlers that keep the
                // UI thread busy.
                lblMemberListVersion.Refresh();
            }
            catch (Exception ex)
            {
                // Failures are caught here, so callers such as LoadSettings, btnImport_Click and
                // the tab change handler carry on after a failed read.
                ex.Log2Box();
            }
        }

        private void UserSettings_Load(object sender, EventArgs e)
        {
            try
            {
                Utilities.LinkLabelWorkaround(lblContactWebmaster, 1);
                Utilities.LinkLabelWorkaround(lblImport, 1);
                // Set the help file path
                helpProvider.HelpNamespace = QuavaVan.Utilities.HelpPath;

                // Must be assigned before LoadSettings, which reads from it.
                settings = QuavaVan.Properties.Settings.Default;

                LoadSettings();
                EnableControls(true);

                // Reverses the prefix stripping done on close, so "General" becomes "tabGeneral".
                // An empty stored value opens the member lists tab.
                string tabId = string.IsNullOrEmpty(settings.UserSettingsTabId) ? TabIdMemberLists : "tab" + settings.UserSettingsTabId;
                // The removed pages' controls still exist, so SaveSettings can still query their
                // Dirty state.
                if (!usingInternalLogbook)
                {
                    tcSettings.TabPages.Remove(tabLogging);
                    tcSettings.TabPages.Remove(tabClubLog);
                    tcSettings.TabPages.Remove(tabEqsl);
                    tcSettings.TabPages.Remove(tabLotw);
                    // A stored selection on a tab that has just been removed falls back to
                    // General.
                    switch (tabId)
                    {
                        case TabIdLogging:
                        case TabIdClubLog:
                        case TabIdEqsl:
                        case TabIdLotw:
                            tabId = TabIdGeneral;
                            break;
                    }
                }
                // Remove the QSO upload tabs from the collection and only add them back if they're enabled
                if (tcSettings.TabPages.Contains(tabClubLog)) { tcSettings.TabPages.Remove(tabClubLog); }
                if (tcSettings.TabPages.Contains(tabEqsl)) { tcSettings.TabPages.Remove(tabEqsl); }
                if (tcSettings.TabPages.Contains(tabLotw)) { tcSettings.TabPages.Remove(tabLotw); }
                // The key may be missing when it names a tab removed above or a stored value that
                // no longer matches a tab. In that case the designer's default selection is kept.
                if (tcSettings.TabPages.ContainsKey(tabId))
                {
                    tcSettings.SelectedTab = tcSettings.TabPages[tabId];
                }
                // Copies the tooltip assigned in InitializeComponent into the selector's own
                // ToolTipText.
                fileSelectorBox1.ToolTipText = toolTip.GetToolTip(fileSelectorBox1);
            }
            catch (Exception ex)
            {
                ex.Log2Box();
            }
            // Set only after loading finishes, even when loading throws. The change handlers check
            // this flag, so the Checked and FileName values that LoadSettings assigns do not mark
            // the dialog dirty.
            initialized = true;
        }

        /// <summary>
        /// Returns true only when CreateMemberList ran. btnImport_Click then shows success and
        /// refreshes the version label.
        /// </summary>
        private bool ImportFistsMembers()
        {
            bool import = false;
            string sourcePath = fileSelectorBox1.FileName;
            // A missing source file returns false with no message. With no current list installed,
            // the file is imported without any version check.
            if (System.IO.File.Exists(sourcePath))
            {
                if (System.IO.File.Exists(Utilities.FistsMembersPath))
                {
                    DialogResult replace = DialogResult.Yes;
                    // If the data in the new file is older than the file in use, ask the user to confirm.
                    int memListVersion;
                    DateTime memListDate;
                    QuavaVan.Utilities.GetMembersListInfo(sourcePath, out memListVersion, out memListDate);   // Get version of file to be imported
                    int memListVersion_userFile;
                    DateTime memListDate_userFile;
                    QuavaVan.Utilities.GetMembersListInfo(Utilities.FistsMembersPath, out memListVersion_userFile, out memListDate_userFile);   // Get version of file in use
                    // Only use date if version does not look valid (< 30)
                    bool dataIsOlder = memListVersion_userFile >= 30 && memListVersion >= 30
                        ? memListVersion <= memListVersion_userFile
                        : memListDate <= memListDate_userFile;
                    // Both comparisons use <=, so importing version 45 over an installed 45
                    // prompts. If either version is below 30, say 12, the dates are compared
                    // instead, and equal dates also prompt.
                    if (dataIsOlder)
                    {
                        replace = MessageBox.Show(
                            "The new Members List file does not seem to be newer than the one currently in use.\r\n\r\n"
                            + "Are you sure you want to use the new file?",
                            "Replace Members List file", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    if (replace == DialogResult.Yes)
                    {
                        // An exception thrown here leaves import false and passes up to
                        // btnImport_Click, which reports it.
                        QuavaVan.FistsLookup.CreateMemberList(sourcePath);
                        import = true;
                    }
                }
                else
                {
                    FistsLookup.CreateMemberList(sourcePath);
                    import = true;
                }
            }
            // The main form is told about a new list only when a file was actually imported.
            if (import)
            {
                MainForm.MemberListUpdated();
            }
            return import;
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Persists the chosen source file path and download method before importing, so
                // the file is remembered even if the import fails.
                SaveSettings();
                EnableControls(false);
                if (ImportFistsMembers())
                {
                    MessageBox.Show("Member list imported successfully", "Member List Imported",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    updateMemberListVersionLabel();
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one logs with Log2 and builds its own message
                // from the exception text.
                QuavaVan.Logger.Log2(ex);
                MessageBox.Show("Unable to import the file.\r\n\r\n" + ex.Message,
                    "Unable to Import File", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                EnableControls(true);
            }
        }

        private void lblImport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            QuavaVan.Utilities.OpenBrowserWindow("members/memberslistsflc.aspx");
        }

        /// <summary>
        /// Enables or disables controls as dictated by their states.
        /// </summary>
        /// <param name="enable"></param>
        private void EnableControls(bool enable)
        {
            this.Cursor = enable
                ? Cursors.Default
                : Cursors.WaitCursor;
            if (enable)
            {
                bool fileSelected = false;
                // File.Exists returns false for an empty path, so a cleared selector disables
                // Import. The catch covers any exception from reading FileName.
                try { fileSelected = File.Exists(fileSelectorBox1.FileName); }
                catch { }   // Ignore but assume nothing set
                // Import is enabled only when the selected file exists on disk.
                btnImport.Enabled = fileSelected;
                // Apply stays disabled while the eQSL tab reports it cannot save, even when there
                // are unsaved changes.
                btnApply.Enabled = dirty && this.usEqsl.CanSaveSettings;   // Enable Apply button when dirty flag is enabled
                // Download is enabled whenever controls are enabled. Its own handler checks the
                // pending secure networking change.
                btnDownload.Enabled = true;
            }
            else
            {
                btnImport.Enabled = false;
                btnApply.Enabled = false;
                btnDownload.Enabled = false;
            }
            // Both group boxes follow enable, so the radio buttons and the file selector are also
            // locked while a download or import runs.
            this.gbUpdateMethod.Enabled = enable;
            // Download method
            this.gbManualDownload.Enabled = enable;
        }

        private void LoadSettings()
        {
            try
            {
                MemlistDownloadMethod dlm =
                    (MemlistDownloadMethod)settings.SettingsDownloadMethod;
                // A stored integer that matches no member falls through every case and leaves the
                // designer default, Automatic, checked.
                switch (dlm)
                {
                    case MemlistDownloadMethod.Automatic: rbDownloadMethodAutomatic.Checked = true; break;
                    case MemlistDownloadMethod.Notify: rbDownloadMethodNotify.Checked = true; break;
                    case MemlistDownloadMethod.NoCheck: rbDownloadMethodNoCheck.Checked = true; break;
                }
            }
            catch { }

            // These defaults stand, an empty folder and file with the csv extension, if the blocks
            // below change nothing.
            string chosenDirectory = "";
            string chosenFile = "";
            string extn = "csv";
            try
            {
                string possFile = settings.SettingsSourceFile;
                if (possFile != null && File.Exists(possFile))
                {
                    chosenDirectory = Path.GetDirectoryName(possFile);
                    chosenFile = possFile;
                    // The extension is kept without its dot, for example "list.txt" gives "txt",
                    // which starts the dialog on the All files filter.
                    extn = Path.GetExtension(possFile).Replace(".", "");
                }
            }
            catch { }
            try
            {
                // Reached when there is no stored source file or it no longer exists. The folder
                // falls back to My Documents.
                if (chosenFile == "")
                {
                    // Use My Documents
                    chosenDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    extn = "csv";
                }
            }
            catch { }
            try
            {
                fileSelectorBox1.Title = "Choose New Members List File";
                fileSelectorBox1.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                fileSelectorBox1.InitialDirectory = chosenDirectory;    // Default directory
                fileSelectorBox1.FileName = chosenFile;    // Default selection
                fileSelectorBox1.DefaultExt = extn;
                // A stored file named list.csv gives "csv" and starts on filter 1. Any other
                // extension starts on filter 2, the All files entry.
                if (extn == "csv")
                {
                    // Start with CSV first, all files second
                    fileSelectorBox1.FilterIndex = 1;
                }
                else
                {
                    // Start with all files first
                    fileSelectorBox1.FilterIndex = 2;
                }
            }
            catch { }
            // Runs outside the try blocks. updateMemberListVersionLabel has its own catch.
            updateMemberListVersionLabel();
        }

        private void tcSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Removing pages in Load can raise this event. A null SelectedTab throws here and
                // is handled by the catch below.
                switch (this.tcSettings.SelectedTab.Name)
                {
                    // Updates
                    case TabIdMemberLists:
                        // Each tab sets the keyword that btnHelp_Click passes to Help.ShowHelp.
                        // The member list label is also re-read whenever that tab is shown.
                        helpProvider.SetHelpKeyword(this, "settingsdialogfistsmemberliststab.htm");
                        updateMemberListVersionLabel();
                        break;
                    case TabIdLogging:
                        helpProvider.SetHelpKeyword(this, "settingsdialogloggingtab.htm");
                        break;
                    case TabIdGeneral:
                        helpProvider.SetHelpKeyword(this, "settingsdialoggeneraltab.htm");
                        break;
                    case TabIdClubLog:
                        helpProvider.SetHelpKeyword(this, "settingsdialogclublogtab.htm");
                        break;
                    case TabIdEqsl:
                        helpProvider.SetHelpKeyword(this, "settingsdialogeqsltab.htm");
                        break;
                    case TabIdLotw:
                        helpProvider.SetHelpKeyword(this, "settingsdialoglotwtab.htm");
                        break;
                    case TabIdDiagnostics:
                        helpProvider.SetHelpKeyword(this, "settingsdialogdiagnosticstab.htm");
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.Log2();
            }

        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the keyword last set by tcSettings_SelectedIndexChanged. If the tab has not
                // changed, that is the member lists page set in InitializeComponent, opened with
                // the Topic navigator.
                Help.ShowHelp(this, helpProvider.HelpNamespace, this.helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
            }
            catch (Exception ex)
            {
                ex.Log2Box();
            }
        }


        /// <summary>
        /// Sub-control events are not gated by initialized, so any SettingChanged they raise, at
        /// any time, marks the dialog dirty.
        /// </summary>
        private void usLogging_SettingChanged(object sender, EventArgs e)
        {
            dirty = true;
            EnableControls(true);
        }

        private void usGeneral_TimeSettingChanged(object sender, EventArgs e)
        {
            // The flag alone does not mean the value differs. It is promoted to
            // LoggingTimeSettingChanged only when Apply or OK saves.
            this.loggingTimeSettingDirty = true;    // Don't know if it has changed or reverted yet
            // Goes through the General handler so that dirty and Apply update the same way as for
            // any other General change.
            usGeneral_SettingChanged(sender, e);
        }

        private void usGeneral_SettingChanged(object sender, EventArgs e)
        {
            dirty = true;
            EnableControls(true);
        }

        private void usGeneral_ResetLayout(object sender, EventArgs e)
        {
            // Does not set dirty, so a layout reset alone neither enables Apply nor triggers the
            // close prompt.
            resetLayout = true;
            // Saves the tab selection immediately rather than waiting for Apply or OK, and the
            // caller reads ResetLayout after the dialog closes.
            if (this.tcSettings.SelectedTab != null) { settings.UserSettingsTabId = this.tcSettings.SelectedTab.Name.Substring(3); }
            settings.Save();
        }

        private void usEqsl_SettingChanged(object sender, EventArgs e)
        {
            dirty = true;
            EnableControls(true);
        }

        private void usDiagnostics_SettingChanged(object sender, EventArgs e)
        {
            dirty = true;
            EnableControls(true);
        }
        /// <summary>
        /// Save the user settings.
        /// </summary>
        void SaveSettings()
        {
            MemlistDownloadMethod dlm;
            // Falls back to Automatic when no radio button is checked.
            if (rbDownloadMethodAutomatic.Checked) { dlm = MemlistDownloadMethod.Automatic; }
            else if (rbDownloadMethodNotify.Checked) { dlm = MemlistDownloadMethod.Notify; }
            else if (rbDownloadMethodNoCheck.Checked) { dlm = MemlistDownloadMethod.NoCheck; }
            else dlm = MemlistDownloadMethod.Automatic;

            settings.SettingsDownloadMethod =
                (int)dlm;
            // An empty FileName is stored as it is. LoadSettings then finds no existing file and
            // falls back to My Documents.
            settings.SettingsSourceFile = fileSelectorBox1.FileName;

            // The main settings are saved before the sub-controls save their own. Each sub-control
            // is saved only when it reports Dirty.
            settings.Save();

            // QsoUploading "tabs" have their own from save method
            if (this.usLogging.Dirty) { this.usLogging.SaveSettings(); }
            if (this.usGeneral.Dirty) { this.usGeneral.SaveSettings(); }
            if (this.usEqsl.Dirty) { this.usEqsl.SaveSettings(); }
            if (this.usDiagnostics.Dirty) { this.usDiagnostics.SaveSettings(); }
        }

        /// <summary>
        /// components owns the tooltip. Child controls are disposed by base.Dispose through the
        /// form's control tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Adds every tab page and wires every handler used above. The Logging, Club Log, eQSL and
        /// LoTW pages are always added here and removed later in Load when they do not apply. Apply
        /// starts disabled and Automatic starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSettings));
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbManualDownload = new System.Windows.Forms.GroupBox();
            this.lblDownloadNow = new System.Windows.Forms.Label();
            this.lblImport = new System.Windows.Forms.LinkLabel();
            this.btnImport = new System.Windows.Forms.Button();
            this.fileSelectorBox1 = new ControlLibrary.FileSelectorBox();
            this.btnDownload = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnApply = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.rbDownloadMethodNoCheck = new System.Windows.Forms.RadioButton();
            this.rbDownloadMethodNotify = new System.Windows.Forms.RadioButton();
            this.rbDownloadMethodAutomatic = new System.Windows.Forms.RadioButton();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lblContactWebmaster = new System.Windows.Forms.LinkLabel();
            this.gbUpdateMethod = new System.Windows.Forms.GroupBox();
            this.tcSettings = new System.Windows.Forms.TabControl();
            this.tabMemberLists = new System.Windows.Forms.TabPage();
            this.lblMemberList = new System.Windows.Forms.Label();
            this.lblMemberListVersion = new System.Windows.Forms.Label();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.usGeneral = new QuavaVan.UserSettingsGeneral();
            this.tabLogging = new System.Windows.Forms.TabPage();
            this.usLogging = new QuavaVan.UserSettingsLogging();
            this.tabClubLog = new System.Windows.Forms.TabPage();
            this.tabEqsl = new System.Windows.Forms.TabPage();
            this.usEqsl = new QuavaVan.QsoUploading.UserSettingsEqsl();
            this.tabLotw = new System.Windows.Forms.TabPage();
            this.tabDiagnostics = new System.Windows.Forms.TabPage();
            this.usDiagnostics = new QuavaVan.UserSettingsDiagnostics();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.gbManualDownload.SuspendLayout();
            this.gbUpdateMethod.SuspendLayout();
            this.tcSettings.SuspendLayout();
            this.tabMemberLists.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabLogging.SuspendLayout();
            this.tabEqsl.SuspendLayout();
            this.tabDiagnostics.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(177, 462);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.toolTip.SetToolTip(this.btnCancel, "Close this window, ignoring any unsaved changes.");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbManualDownload
            // 
            this.gbManualDownload.Controls.Add(this.lblDownloadNow);
            this.gbManualDownload.Controls.Add(this.lblImport);
            this.gbManualDownload.Controls.Add(this.btnImport);
            this.gbManualDownload.Controls.Add(this.fileSelectorBox1);
            this.gbManualDownload.Controls.Add(this.btnDownload);
            this.gbManualDownload.Location = new System.Drawing.Point(12, 182);
            this.gbManualDownload.Name = "gbManualDownload";
            this.gbManualDownload.Size = new System.Drawing.Size(508, 184);
            this.gbManualDownload.TabIndex = 3;
            this.gbManualDownload.TabStop = false;
            this.gbManualDownload.Text = "Manual Install";
            // 
            // lblDownloadNow
            // 
            this.lblDownloadNow.AutoSize = true;
            this.lblDownloadNow.Location = new System.Drawing.Point(3, 18);
            this.lblDownloadNow.Name = "lblDownloadNow";
            this.lblDownloadNow.Size = new System.Drawing.Size(407, 13);
            this.lblDownloadNow.TabIndex = 0;
            this.lblDownloadNow.Text = "Click the Download button to check for a new version of the member list and insta" +
                "ll it.";
            // 
            // lblImport
            // 
            this.lblImport.LinkArea = new System.Windows.Forms.LinkArea(94, 13);
            this.lblImport.Location = new System.Drawing.Point(6, 82);
            this.lblImport.Name = "lblImport";
            this.lblImport.Size = new System.Drawing.Size(480, 42);
            this.lblImport.TabIndex = 2;
            this.lblImport.TabStop = true;
            this.lblImport.Text = resources.GetString("lblImport.Text");
            this.toolTip.SetToolTip(this.lblImport, "Click on the website link to go to the download page at cwc.example");
            this.lblImport.UseCompatibleTextRendering = true;
            this.lblImport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblImport_LinkClicked);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(6, 153);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 4;
            this.btnImport.Text = "Import";
            this.toolTip.SetToolTip(this.btnImport, "Import the new member list into the program.");
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // fileSelectorBox1
            // 
            this.fileSelectorBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileSelectorBox1.CheckFileExists = true;
            this.fileSelectorBox1.CheckPathExists = true;
            this.fileSelectorBox1.DefaultExt = "";
            this.fileSelectorBox1.FileName = "";
            this.fileSelectorBox1.Filter = "";
            this.fileSelectorBox1.FilterIndex = 1;
            this.fileSelectorBox1.InitialDirectory = "";
            this.fileSelectorBox1.Location = new System.Drawing.Point(6, 128);
            this.fileSelectorBox1.Name = "fileSelectorBox1";
            this.fileSelectorBox1.Size = new System.Drawing.Size(496, 21);
            this.fileSelectorBox1.TabIndex = 3;
            this.fileSelectorBox1.Title = "";
            this.toolTip.SetToolTip(this.fileSelectorBox1, "Choose the location of the memlist.csv file you downloaded.");
            this.fileSelectorBox1.ToolTipText = "";
            this.fileSelectorBox1.FileNameChanged += new System.EventHandler(this.fileSelector_FileNameChanged);
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(6, 39);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(75, 23);
            this.btnDownload.TabIndex = 1;
            this.btnDownload.Text = "Download";
            this.toolTip.SetToolTip(this.btnDownload, "Check to see if there is a new member list available.  If there is, download and " +
                    "install it.");
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // btnApply
            // 
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(258, 462);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(77, 24);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply";
            this.toolTip.SetToolTip(this.btnApply, "Save changed settings and leave this window open.");
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(96, 462);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.toolTip.SetToolTip(this.btnOK, "Save any changed settings and close this window.");
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // rbDownloadMethodNoCheck
            // 
            this.rbDownloadMethodNoCheck.AutoSize = true;
            this.rbDownloadMethodNoCheck.Location = new System.Drawing.Point(6, 89);
            this.rbDownloadMethodNoCheck.Name = "rbDownloadMethodNoCheck";
            this.rbDownloadMethodNoCheck.Size = new System.Drawing.Size(60, 17);
            this.rbDownloadMethodNoCheck.TabIndex = 3;
            this.rbDownloadMethodNoCheck.Text = "Manual";
            this.toolTip.SetToolTip(this.rbDownloadMethodNoCheck, "Don\'t check for a new member list when the program starts.");
            this.rbDownloadMethodNoCheck.UseVisualStyleBackColor = true;
            this.rbDownloadMethodNoCheck.CheckedChanged += new System.EventHandler(this.rbDownloadMethod_CheckedChanged);
            // 
            // rbDownloadMethodNotify
            // 
            this.rbDownloadMethodNotify.AutoSize = true;
            this.rbDownloadMethodNotify.Location = new System.Drawing.Point(6, 71);
            this.rbDownloadMethodNotify.Margin = new System.Windows.Forms.Padding(0);
            this.rbDownloadMethodNotify.Name = "rbDownloadMethodNotify";
            this.rbDownloadMethodNotify.Size = new System.Drawing.Size(227, 17);
            this.rbDownloadMethodNotify.TabIndex = 2;
            this.rbDownloadMethodNotify.Text = "Check for new member lists but don\'t install";
            this.toolTip.SetToolTip(this.rbDownloadMethodNotify, "Check for a new member list when the program starts.  If there is one, show a win" +
                    "dow with the details.");
            this.rbDownloadMethodNotify.UseVisualStyleBackColor = true;
            this.rbDownloadMethodNotify.CheckedChanged += new System.EventHandler(this.rbDownloadMethod_CheckedChanged);
            // 
            // rbDownloadMethodAutomatic
            // 
            this.rbDownloadMethodAutomatic.AutoSize = true;
            this.rbDownloadMethodAutomatic.Checked = true;
            this.rbDownloadMethodAutomatic.Location = new System.Drawing.Point(6, 53);
            this.rbDownloadMethodAutomatic.Name = "rbDownloadMethodAutomatic";
            this.rbDownloadMethodAutomatic.Size = new System.Drawing.Size(278, 17);
            this.rbDownloadMethodAutomatic.TabIndex = 1;
            this.rbDownloadMethodAutomatic.TabStop = true;
            this.rbDownloadMethodAutomatic.Text = "Install new member lists automatically  (recommended)";
            this.toolTip.SetToolTip(this.rbDownloadMethodAutomatic, "Check for a new member list when the program starts.  If there is one, download a" +
                    "nd install it.");
            this.rbDownloadMethodAutomatic.UseVisualStyleBackColor = true;
            this.rbDownloadMethodAutomatic.CheckedChanged += new System.EventHandler(this.rbDownloadMethod_CheckedChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.CausesValidation = false;
            this.btnHelp.Location = new System.Drawing.Point(364, 462);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(50, 24);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.toolTip.SetToolTip(this.btnHelp, "Show the help window.");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblContactWebmaster
            // 
            this.lblContactWebmaster.LinkArea = new System.Windows.Forms.LinkArea(104, 21);
            this.lblContactWebmaster.Location = new System.Drawing.Point(6, 20);
            this.lblContactWebmaster.Name = "lblContactWebmaster";
            this.lblContactWebmaster.Size = new System.Drawing.Size(400, 30);
            this.lblContactWebmaster.TabIndex = 0;
            this.lblContactWebmaster.TabStop = true;
            this.lblContactWebmaster.Text = "Choose how you want to install new copies of the FISTS member list.\r\nIf you have " +
                "problems, please email webmaster@cwc.example";
            this.lblContactWebmaster.UseCompatibleTextRendering = true;
            this.lblContactWebmaster.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblContactWebmaster_LinkClicked);
            // 
            // gbUpdateMethod
            // 
            this.gbUpdateMethod.Controls.Add(this.rbDownloadMethodAutomatic);
            this.gbUpdateMethod.Controls.Add(this.rbDownloadMethodNotify);
            this.gbUpdateMethod.Controls.Add(this.lblContactWebmaster);
            this.gbUpdateMethod.Controls.Add(this.rbDownloadMethodNoCheck);
            this.gbUpdateMethod.Location = new System.Drawing.Point(12, 51);
            this.gbUpdateMethod.Name = "gbUpdateMethod";
            this.gbUpdateMethod.Size = new System.Drawing.Size(508, 112);
            this.gbUpdateMethod.TabIndex = 2;
            this.gbUpdateMethod.TabStop = false;
            this.gbUpdateMethod.Text = "Update Method:";
            // 
            // tcSettings
            // 
            this.tcSettings.Controls.Add(this.tabMemberLists);
            this.tcSettings.Controls.Add(this.tabGeneral);
            this.tcSettings.Controls.Add(this.tabLogging);
            this.tcSettings.Controls.Add(this.tabClubLog);
            this.tcSettings.Controls.Add(this.tabEqsl);
            this.tcSettings.Controls.Add(this.tabLotw);
            this.tcSettings.Controls.Add(this.tabDiagnostics);
            this.tcSettings.Location = new System.Drawing.Point(0, 0);
            this.tcSettings.Name = "tcSettings";
            this.tcSettings.SelectedIndex = 0;
            this.tcSettings.Size = new System.Drawing.Size(543, 456);
            this.tcSettings.TabIndex = 7;
            this.tcSettings.SelectedIndexChanged += new System.EventHandler(this.tcSettings_SelectedIndexChanged);
            // 
            // tabMemberLists
            // 
            this.tabMemberLists.Controls.Add(this.lblMemberList);
            this.tabMemberLists.Controls.Add(this.lblMemberListVersion);
            this.tabMemberLists.Controls.Add(this.gbManualDownload);
            this.tabMemberLists.Controls.Add(this.gbUpdateMethod);
            this.tabMemberLists.Location = new System.Drawing.Point(4, 22);
            this.tabMemberLists.Margin = new System.Windows.Forms.Padding(0);
            this.tabMemberLists.Name = "tabMemberLists";
            this.tabMemberLists.Size = new System.Drawing.Size(535, 430);
            this.tabMemberLists.TabIndex = 0;
            this.tabMemberLists.Text = "FISTS Member Lists";
            this.tabMemberLists.UseVisualStyleBackColor = true;
            // 
            // lblMemberList
            // 
            this.lblMemberList.AutoSize = true;
            this.lblMemberList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMemberList.Location = new System.Drawing.Point(12, 20);
            this.lblMemberList.Name = "lblMemberList";
            this.lblMemberList.Size = new System.Drawing.Size(131, 13);
            this.lblMemberList.TabIndex = 0;
            this.lblMemberList.Text = "Installed Member List:";
            // 
            // lblMemberListVersion
            // 
            this.lblMemberListVersion.AutoSize = true;
            this.lblMemberListVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMemberListVersion.Location = new System.Drawing.Point(142, 20);
            this.lblMemberListVersion.Name = "lblMemberListVersion";
            this.lblMemberListVersion.Size = new System.Drawing.Size(19, 13);
            this.lblMemberListVersion.TabIndex = 1;
            this.lblMemberListVersion.Text = "...";
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.usGeneral);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Margin = new System.Windows.Forms.Padding(0);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Size = new System.Drawing.Size(535, 430);
            this.tabGeneral.TabIndex = 1;
            this.tabGeneral.Text = "General";
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // usGeneral
            // 
            this.usGeneral.Location = new System.Drawing.Point(0, 0);
            this.usGeneral.Margin = new System.Windows.Forms.Padding(0);
            this.usGeneral.Name = "usGeneral";
            this.usGeneral.Size = new System.Drawing.Size(535, 430);
            this.usGeneral.TabIndex = 0;
            this.usGeneral.SettingChanged += new System.EventHandler(this.usGeneral_SettingChanged);
            this.usGeneral.TimeSettingChanged += new System.EventHandler(this.usGeneral_TimeSettingChanged);
            this.usGeneral.ResetLayout += new System.EventHandler(this.usGeneral_ResetLayout);
            // 
            // tabLogging
            // 
            this.tabLogging.Controls.Add(this.usLogging);
            this.tabLogging.Location = new System.Drawing.Point(4, 22);
            this.tabLogging.Margin = new System.Windows.Forms.Padding(0);
            this.tabLogging.Name = "tabLogging";
            this.tabLogging.Size = new System.Drawing.Size(535, 430);
            this.tabLogging.TabIndex = 2;
            this.tabLogging.Text = "Logging";
            this.tabLogging.UseVisualStyleBackColor = true;
            // 
            // usLogging
            // 
            this.usLogging.Location = new System.Drawing.Point(0, 0);
            this.usLogging.Margin = new System.Windows.Forms.Padding(0);
            this.usLogging.Name = "usLogging";
            this.usLogging.Size = new System.Drawing.Size(535, 430);
            this.usLogging.TabIndex = 0;
            this.usLogging.SettingChanged += new System.EventHandler(this.usLogging_SettingChanged);
            // 
            // tabClubLog
            // 
            this.tabClubLog.Location = new System.Drawing.Point(4, 22);
            this.tabClubLog.Margin = new System.Windows.Forms.Padding(0);
            this.tabClubLog.Name = "tabClubLog";
            this.tabClubLog.Size = new System.Drawing.Size(535, 430);
            this.tabClubLog.TabIndex = 5;
            this.tabClubLog.Text = "Club Log";
            this.tabClubLog.UseVisualStyleBackColor = true;
            // 
            // tabEqsl
            // 
            this.tabEqsl.Controls.Add(this.usEqsl);
            this.tabEqsl.Location = new System.Drawing.Point(4, 22);
            this.tabEqsl.Margin = new System.Windows.Forms.Padding(0);
            this.tabEqsl.Name = "tabEqsl";
            this.tabEqsl.Size = new System.Drawing.Size(535, 430);
            this.tabEqsl.TabIndex = 4;
            this.tabEqsl.Text = "eQSL";
            this.tabEqsl.UseVisualStyleBackColor = true;
            // 
            // usEqsl
            // 
            this.usEqsl.BackColor = System.Drawing.Color.Transparent;
            this.usEqsl.Location = new System.Drawing.Point(0, 0);
            this.usEqsl.Margin = new System.Windows.Forms.Padding(0);
            this.usEqsl.Name = "usEqsl";
            this.usEqsl.Size = new System.Drawing.Size(535, 430);
            this.usEqsl.TabIndex = 0;
            this.usEqsl.SettingChanged += new System.EventHandler(this.usEqsl_SettingChanged);
            // 
            // tabLotw
            // 
            this.tabLotw.Location = new System.Drawing.Point(4, 22);
            this.tabLotw.Margin = new System.Windows.Forms.Padding(0);
            this.tabLotw.Name = "tabLotw";
            this.tabLotw.Size = new System.Drawing.Size(535, 430);
            this.tabLotw.TabIndex = 6;
            this.tabLotw.Text = "LoTW";
            this.tabLotw.UseVisualStyleBackColor = true;
            // 
            // tabDiagnostics
            // 
            this.tabDiagnostics.Controls.Add(this.usDiagnostics);
            this.tabDiagnostics.Location = new System.Drawing.Point(4, 22);
            this.tabDiagnostics.Margin = new System.Windows.Forms.Padding(0);
            this.tabDiagnostics.Name = "tabDiagnostics";
            this.tabDiagnostics.Size = new System.Drawing.Size(535, 430);
            this.tabDiagnostics.TabIndex = 3;
            this.tabDiagnostics.Text = "Diagnostics";
            this.tabDiagnostics.UseVisualStyleBackColor = true;
            // 
            // usDiagnostics
            // 
            this.usDiagnostics.Location = new System.Drawing.Point(0, 0);
            this.usDiagnostics.Margin = new System.Windows.Forms.Padding(0);
            this.usDiagnostics.Name = "usDiagnostics";
            this.usDiagnostics.Size = new System.Drawing.Size(535, 430);
            this.usDiagnostics.TabIndex = 0;
            this.usDiagnostics.SettingChanged += new System.EventHandler(this.usDiagnostics_SettingChanged);
            // 
            // UserSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(542, 495);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.tcSettings);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.helpProvider.SetHelpKeyword(this, "settingsdialogfistsmemberliststab.htm");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UserSettings";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FISTS Log Converter Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserSettings_FormClosing);
            this.Load += new System.EventHandler(this.UserSettings_Load);
            this.gbManualDownload.ResumeLayout(false);
            this.gbManualDownload.PerformLayout();
            this.gbUpdateMethod.ResumeLayout(false);
            this.gbUpdateMethod.PerformLayout();
            this.tcSettings.ResumeLayout(false);
            this.tabMemberLists.ResumeLayout(false);
            this.tabMemberLists.PerformLayout();
            this.tabGeneral.ResumeLayout(false);
            this.tabLogging.ResumeLayout(false);
            this.tabEqsl.ResumeLayout(false);
            this.tabDiagnostics.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbManualDownload;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.RadioButton rbDownloadMethodNoCheck;
        private System.Windows.Forms.RadioButton rbDownloadMethodNotify;
        private System.Windows.Forms.RadioButton rbDownloadMethodAutomatic;
        private System.Windows.Forms.LinkLabel lblImport;
        private System.Windows.Forms.Button btnImport;
        /// <summary>
        /// Its FileName is both the import source and the value stored as SettingsSourceFile. Its
        /// FileNameChanged event re-evaluates Import.
        /// </summary>
        private ControlLibrary.FileSelectorBox fileSelectorBox1;
        private System.Windows.Forms.LinkLabel lblContactWebmaster;
        private System.Windows.Forms.GroupBox gbUpdateMethod;
        private System.Windows.Forms.Label lblDownloadNow;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Page names must keep the "tab" prefix, which FormClosing strips and Load restores.
        /// </summary>
        private System.Windows.Forms.TabControl tcSettings;
        private System.Windows.Forms.TabPage tabMemberLists;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.TabPage tabLogging;
        private UserSettingsLogging usLogging;
        private UserSettingsGeneral usGeneral;
        private System.Windows.Forms.TabPage tabDiagnostics;
        private UserSettingsDiagnostics usDiagnostics;
        private System.Windows.Forms.TabPage tabEqsl;
        /// <summary>
        /// Its CanSaveSettings gates Apply and OK, and it is saved only when it reports Dirty.
        /// </summary>
        private QuavaVan.QsoUploading.UserSettingsEqsl usEqsl;
        private System.Windows.Forms.TabPage tabClubLog;
        private System.Windows.Forms.TabPage tabLotw;
        /// <summary>
        /// Shows "..." until updateMemberListVersionLabel replaces the text.
        /// </summary>
        private System.Windows.Forms.Label lblMemberListVersion;
        private System.Windows.Forms.Label lblMemberList;

    }
}
