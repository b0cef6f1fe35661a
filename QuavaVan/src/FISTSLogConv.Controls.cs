using ControlLibrary;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.IO.Compression;
#if ADIF_FOR_FISTS_ACTIVITIES
using QSOData;
using FistsActivities;
using QsoLogging;
#endif
using System.Diagnostics;
using System.Collections.Generic;
using System.Web.Services;
using System.Xml.Serialization;
using System.Linq;


namespace QuavaVan
{
    public partial class FISTSLogConv : Form
    {
        #region Convert to *.Activities file
 
        #region File name and callsign management routines
        private StringCollection GetBandBoxes()
        {
            StringCollection bands = new StringCollection();
            foreach (CheckBox box in BandBoxes)
            {
                if (box.Checked)
                {
                    bands.Add(box.Text);
                }
            }
            return bands;
        }

        private void BandCheckBox_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                if (!changingCbCallsignChecklistBands)
                {
                    StringCollection bandBoxes = GetBandBoxes();
                    switch ((CallsignChecklistBands)(cbCallsignChecklistBands.SelectedIndex))
                    {
                        case CallsignChecklistBands.allBands:
                            callsignChecklistBandsListAllBands = bandBoxes;
                            break;
                        case CallsignChecklistBands.includeSelectedBands:
                            callsignChecklistBandsListIncludeSelectedBands = bandBoxes;
                            break;
                        case CallsignChecklistBands.excludeSelectedBands:
                            callsignChecklistBandsListExcludeSelectedBands = bandBoxes;
                            break;
                    }
                }
            }
            catch (Exception x)
            {
                Logger.Log("bandCheckBox_CheckChanged", x);
                MessageBox.Show("Exception " + x.Message);
            }
        }

        private void EnableBandButtons(bool enable)
        {
            foreach (CheckBox box in BandBoxes)
            {
                box.Enabled = enable;
            }
            btnCallsignChecklistSetAll.Enabled = enable;
            btnCallsignChecklistClearAll.Enabled = enable;
        }

        private StringDictionary WantedBands()
        {
            StringDictionary bands = new StringDictionary();
            switch ((CallsignChecklistBands)(cbCallsignChecklistBands.SelectedIndex))
            {
                case CallsignChecklistBands.allBands:
                    foreach (CheckBox box in BandBoxes)
                    {
                        bands.Add((string)box.Tag, (string)box.Tag);
                    }
                    break;
                case CallsignChecklistBands.includeSelectedBands:
                    foreach (CheckBox box in BandBoxes)
                    {
                        if (box.Checked)
                        {
                            bands.Add((string)box.Tag, (string)box.Tag);
                        }
                    }
                    break;
                case CallsignChecklistBands.excludeSelectedBands:
                    foreach (CheckBox box in BandBoxes)
                    {
                        if (!box.Checked)
                        {
                            bands.Add((string)box.Tag, (string)box.Tag);
                        }
                    }
                    break;
            }
            return bands;
        }

        private void SetBtnFistsActivityCreateEntryIdentity(bool createEntry)
        {
            if (createEntry && btnFistsActivityCreateEntry.Text != btnFistsActivityCreateEntryTextEnterActivity)
            {
                // Change button's text
                btnFistsActivityCreateEntry.Text = btnFistsActivityCreateEntryTextEnterActivity;
                toolTip.SetToolTip(btnFistsActivityCreateEntry, btnFistsActivityCreateEntryTooltipEnterActivity);
            }
            else if (!createEntry && btnFistsActivityCreateEntry.Text != btnFistsActivityCreateEntryTextCreateCheckList)
            {
                // Change button's text
                btnFistsActivityCreateEntry.Text = btnFistsActivityCreateEntryTextCreateCheckList;
                toolTip.SetToolTip(btnFistsActivityCreateEntry, btnFistsActivityCreateEntryTooltipCreateCheckList);
            }
        }

        private void ListType_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Possibly Change button's text
                SetBtnFistsActivityCreateEntryIdentity(true);
                btnChadburnCupSettings.Enabled = FistsChadburnCup.Checked;
            }
            catch (Exception x)
            {
                Logger.Log("ListType_CheckedChanged", x);
                MessageBox.Show("Exception " + x.Message);
            }
        }

        private void FileSelectorBox1_FileNameChanged(object sender, EventArgs e)
        {
            try
            {
                EnableConvertButtons();
            }
            catch (Exception x)
            {
                Logger.Log("fileSelectorBox1_FileNameChanged", x);
                MessageBox.Show("Exception " + x.Message);
            }
        }

        private void EnableConvertButtons()
        {
            string callsign = txtCallsign.Text.Trim();
            bool haveCallsign = callsign.Length != 0;
            bool haveFile = System.IO.File.Exists(GetLogbookFile());
            bool enable = haveCallsign && haveFile;

            btnFistsActivityCreateEntry.Enabled = enable;
            btnFistsAwardsCheckAwards.Enabled = enable;
            btnRsgbVhfContestConvert.Enabled = enable;
        }

        private void TxtCallsign_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonCallsignCharacters((TextBox)sender);
                EnableConvertButtons();
                TxtCallsign = txtCallsign.Text;
            }
            catch (Exception x)
            {
                Logger.Log("txtCallsign_TextChanged", x);
                MessageBox.Show("Exception " + x.Message);
            }
        }

        private void BtnCallsignChecklistSetAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (CheckBox box in BandBoxes)
                {
                    box.Checked = true;
                }
            }
            catch (Exception x)
            {
                Logger.Log("btnCallsignChecklistSetAll_Click", x);
                MessageBox.Show("Exception " + x.Message);
            }
        }

        private void BtnCallsignChecklistClearAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (CheckBox box in BandBoxes)
                {
                    box.Checked = false;
                }
            }
            catch (Exception x)
            {
                Logger.Log("btnCallsignChecklistClearAll_Click", x);
                MessageBox.Show("Exception " + x.Message);
            }
        }

        private void BtnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
            }
            catch (Exception x)
            {
                Logger.Log("FISTSLogConv.btnHelp_Click", x);
                MessageBox.Show("Exception " + x.Message);
            }
        }

        private void FISTSLogConv_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.A && txtCallsign.Focused)
                {
                    txtCallsign.SelectAll();
                    e.Handled = true;
                }
                else if (tcConverter.SelectedTab == tabLogging)
                {
                    QsoLogbook.KeyAction action = QsoLogbook.KeyAction.None;
                    if (e.Control)
                    {
                        switch (e.KeyCode)
                        {
                            case Keys.N:
                                action = QsoLogbook.KeyAction.NewQso;
                                break;
                            case Keys.E:
                                action = QsoLogbook.KeyAction.EditQso;
                                break;
                            case Keys.A:
                                action = QsoLogbook.KeyAction.SelectAll;
                                break;
                            case Keys.C:
                                action = QsoLogbook.KeyAction.Copy;
                                break;
                            case Keys.F:
                                action = QsoLogbook.KeyAction.Find;
                                break;
                            case Keys.B:  // Prefix Del with ctrl means nothing
                                break;
                            case Keys.D:  // Suffix Del with ctrl means nothing
                                break;
                        }
                    }
                    else if (e.KeyCode == Keys.Delete)
                    {
                        action = QsoLogbook.KeyAction.DeleteQsos;
                    }
                    else if (e.KeyCode == Keys.F3)
                    {
                        if (e.Shift)
                        {
                            action = QsoLogbook.KeyAction.FindPrevious;
                        }
                        else
                        {
                            action = QsoLogbook.KeyAction.FindNext;
                        }
                    }

                    if (action != QsoLogbook.KeyAction.None)
                    {
                        qlLogging.PerformKeyAction(action);
                        e.Handled = true;
                    }
                }
                else if (tcConverter.SelectedTab == tabFISTSAwards)
                {
                    if (e.Control)
                    {
                        switch (e.KeyCode)
                        {
                            case Keys.A:
                                FistsAwardsListSelectAll();
                                lvwFistsAwardsList.Focus();
                                break;
                            case Keys.C:
                                FistsAwardsListCopyToClipboard();
                                lvwFistsAwardsList.Focus();
                                break;
                        }
                    }
                    else if (e.KeyCode == Keys.F4)
                    {
                        if (btnFistsAwardsViewDetails.Enabled)
                        {
                            btnFistsAwardsViewDetails.PerformClick();
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Logger.Log2Box(x);
            }
        }
        #endregion	// File name and callsign management routines

        #region Setting and other menu items handlers
        public void ResetSize(QsoLogbook.ColumnLayout columnLayout)
        {
            if (settings.logbookInternal)
            {
                if (columnLayout == QsoLogbook.ColumnLayout.G4yvm)
                {
                    this.Size = this.defaultSizeLogbookG4yvm;
                }
                else
                {
                    this.Size = this.defaultSizeLogbookStandard;
                }
            }
            else
            {
                this.Size = this.defaultSizeLogbookNone;
            }
        }

        private void BtnSettings_Click(object sender, EventArgs e)
        {
            try
            {
                using (UserSettings dialog = new UserSettings(this, rbLogbookInternal.Checked))
                {
                dialog.ShowDialog();
                if (dialog.LoggingTimeSettingChanged && qlLogging.Created)
                {
                    qlLogging.RedrawQsoList();
                }
                if (dialog.ResetLayout)
                {
                    WindowState = FormWindowState.Normal;
                    ResetSize(QsoLogging.LoggingSettings.Default.DefaultQsoFieldOrder == 1 ? QsoLogbook.ColumnLayout.G4yvm : QsoLogbook.ColumnLayout.Standard);
                    Rectangle workingArea = Screen.GetWorkingArea(this);
                    int newLeft = (workingArea.Width - this.Width) / 2;
                    int newTop = (workingArea.Height - this.Height) / 2;
                    this.Left = newLeft;
                    this.Top = newTop;

                    // Might be different in the new version
                    lvwFistsAwardsList.BeginUpdate();
                    for (int i = 0; i < initialLvwFistsAwardsListColumnWidths.Length; i++)
                    {
                        lvwFistsAwardsList.Columns[i].Width = initialLvwFistsAwardsListColumnWidths[i];
                    }
                    lvwFistsAwardsList.EndUpdate();

                    if (rbLogbookInternal.Checked)
                    {
                        qlLogging.HideFindQsosDialog();
                        qlLogging.ResetColumnLayout(QsoLogging.LoggingSettings.Default.DefaultQsoFieldOrder == 0 ? QsoLogbook.ColumnLayout.Standard : QsoLogbook.ColumnLayout.G4yvm);
                        qlLogging.ResetFindQsos();
                    }
                    LoadLayout();
                }
                }
            }
            catch (Exception x)
            {
                Logger.Log2Box(x);
            }
        }
        #endregion

        #region Convert and CheckAwards button handlers
        private void BtnCreateCalendar_Click(object sender, EventArgs e)
        {
            Utilities.DevCreateCalendarFile();
        }
        #endregion	// Convert and CheckAwards button handlers

        #region Event handlers for dates and download of FISTS activities titles

        private void DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (initialized)
                {
                    // If we get this event before UserActivitiesTabInitialized, strange things happen.
                    dateTimePicker.Value = new DateTime(dateTimePicker.Value.Year, dateTimePicker.Value.Month, 1);
                    LoadActivityTitlesDates();
                }
            }
            catch (Exception x)
            {
                Logger.Log2Box(x);
            }
        }

        private void LblActivity_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Utilities.OpenBrowserWindow(e.Link.LinkData.ToString());
                e.Link.Visited = true;
            }
            catch (Exception x)
            {
                Logger.Log2(x);
            }
        }
        #endregion	// Event handlers for dates and download of FISTS activities titles

        #region Settings, download and web services FISTS member list handling
        private void Download_NotifyProgress(int progress, string message)
        {
            // Perform on executing thread, can't do the update here
            bgwMemlistDownload.ReportProgress(progress, message);
        }

        private void BgwMemlistDownload_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                UserSettings.MemlistDownloadMethod memlistDownloadMethod = (UserSettings.MemlistDownloadMethod)settings.SettingsDownloadMethod;
                DateTime lastDate = DateTime.MinValue;
                try { lastDate = settings.MemberListDownloadCheckedDate; }
                catch (Exception x)
                {
                    Logger.Log("FISTSLogConv.bgwMemlistDownload_DoWork", "Error reading Settings.Default.MemberListDownloadCheckedDate", x);
                }
                if (lastDate.Date != DateTime.UtcNow.Date)
                {
                    string msg;
                    DateTime newDate;
                    Download download = new Download();

                    switch (memlistDownloadMethod)
                    {
                        case UserSettings.MemlistDownloadMethod.NoCheck:
                            // Not really expected.  Still try CheckForNewFile()
                        default:
                            if (!download.CheckForNewFile(Callsign.GetBaseCallsign(settings.callsign.Trim()), out msg, out newDate))
                            {
                                // Just log because it might be a firewall problem and shouldn't key lots of message boxes
                                Logger.Log("FISTSLogConv.bgwMemlistDownload_DoWork", "download.CheckForNewFile: " + msg);
                            }
                            break;

                        case UserSettings.MemlistDownloadMethod.Notify:
                        case UserSettings.MemlistDownloadMethod.Automatic:

                            download.NotifyProgress += new Download.NotifyDelegate(this.Download_NotifyProgress);
                            bool ok = download.CheckForNewFile(Callsign.GetBaseCallsign(settings.callsign.Trim()), out msg, out newDate);

                            if (ok && newDate != DateTime.MinValue)
                            {
                                // New file available
                                if (memlistDownloadMethod == UserSettings.MemlistDownloadMethod.Notify)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        "There is a new version of the member list on the "
                                        + "web site dated " + newDate.ToString("dd MMMMM yyyy") + ".\r\n\r\n"
                                        + "To install it, download a copy, click the Settings... button and use the Import button."
                                        , "New Version of Member List Available"
                                        , MessageBoxButtons.OK
                                        , MessageBoxIcon.Asterisk);
                                }
                                else
                                {
                                    ok = download.DownloadFile(Callsign.GetBaseCallsign(settings.callsign.Trim()), out msg);
                                    if (ok)
                                    {
                                        MemberListUpdated();
                                    }
                                }
                            }
                            if (ok)
                            {
                                // No errors
                                try
                                {
                                    settings.MemberListDownloadCheckedDate = DateTime.UtcNow.Date;
                                    settings.Save();
                                }
                                catch (Exception x)
                                {
                                    Logger.Log("FISTSLogConv.bgwMemlistDownload_DoWork", "Error saving Settings.Default.MemberListDownloadCheckedDate", x);
                                }
                            }
                            else
                            {
                                Logger.Log("FISTSLogConv.bgwMemlistDownload_DoWork", "Error: " + msg);
                                // Errors
                                Download_NotifyProgress(100, "Member list download - " + msg);
                            }
                            break;
                    }
                }
            }
            catch (Exception x)
            {
                Logger.Log2Box(x);
                Download_NotifyProgress(100, "Member list download - " + x.Message);
            }
        }

        public void MemberListUpdated()
        {
            pendingMemberListReload = true;
        }

        private void CheckPendingMemberListReload()
        {
            if (pendingMemberListReload)
            {
                pendingMemberListReload = false;
                Callsign.ResetFistsLookup();
            }
        }

        private void BgwMemlistDownload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Perform on GUI thread
            SetStatus((string)e.UserState);
        }

        private void BgwMemlistDownload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        #endregion		// Settings, download and web services FISTS member list handling

        #region Tab handling - new tabs mean cleaning if the user is to be given a clean tab.
        private void TcConverter_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    if (tcConverter.SelectedTab == tabFISTSActivities)
                    {
                        if (!fistsActivitiesTabInitialized)
                        {
                            fistsActivitiesTabInitialized = true;
                        }
                    }
                    else if (tcConverter.SelectedTab == tabFISTSAwards)
                    {
                        if (!fistsAwardsTabInitialized)
                        {
                            tcConverter.Cursor = Cursors.WaitCursor;
                            PopulateFistsAwardsList();
                            lvwFistsAwardsList.Enabled = true;
                            tcConverter.Cursor = Cursors.Default;
                            fistsAwardsTabInitialized = true;
                        }
                    }
                    else if (tcConverter.SelectedTab == tabRsgbVhfContests)
                    {
                        if (!rsgbVhfContestsTabInitialized)
                        {
                            tcConverter.Cursor = Cursors.WaitCursor;
                            PopulateContestContestList();
                            txtRsgbVhfContestClub.Text = "FISTS CW Club";
                            Callsign callsign = GetCallsign();
                            if (callsign != null)
                            {
                                txtRsgbVhfContestSubmitterCallsign.Text = callsign.ToString();
                                txtRsgbVhfContestStationCallsign.Text = callsign.ToString();
                            }
                            LoadSettingsLastRsgbVhfContestId();
                            PopulateContestSectionDateBandLists();

                            // Sneak the current cover sheet as the last band/contest, 
                            // read other coversheets, look for per contest coversheet
                            RsgbVhfContestCoverSheet lastCoverSheet = RsgbVhfContestFieldsToCoverSheet(-1);

                            RsgbVhfContestCoverSheet coverSheet;
                            try
                            {
                                coverSheet = GetRsgbVhfContestCoverSheet(lastCoverSheet.ContestId.ToString(), "");
                                if (coverSheet != null)
                                {
                                    RsgbVhfContestCoverSheetToFields(coverSheet, CoverSheetCopyOptions.ContestDetails);
                                }
                            }
                            catch (Exception x)
                            {
                                Logger.Log("FISTSLogConv.tcConverter_SelectedIndexChanged", "Failed to load Contest coversheet " + lastCoverSheet.ContestId.ToString(), x);
                            }

                            try
                            {
                                coverSheet = GetRsgbVhfContestCoverSheet("", "");
                                if (coverSheet != null)
                                {
                                    RsgbVhfContestCoverSheetToFields(coverSheet, CoverSheetCopyOptions.SubmissionStation);
                                }
                            }
                            catch (Exception x)
                            {
                                Logger.Log("FISTSLogConv.tcConverter_SelectedIndexChanged", "Failed to load Contest coversheet", x);
                            }

                            try
                            {
                                coverSheet = GetRsgbVhfContestCoverSheet("", lastCoverSheet.Band.BandId.ToString());
                                if (coverSheet != null)
                                {
                                    RsgbVhfContestCoverSheetToFields(coverSheet, CoverSheetCopyOptions.OperatorsEquipment);
                                }
                            }
                            catch (Exception x)
                            {
                                Logger.Log("FISTSLogConv.tcConverter_SelectedIndexChanged", "Failed to load Contest coversheet " + lastCoverSheet.Band.BandId.ToString(), x);
                            }
                            cboRsgbVhfContestMode.SelectedIndex = 0;

                            // Try and set the mode
                            try
                            {
                                // It's not the end of the world if this fails
                                // A value that isn't one of the options would clear the selection, so it is left on the first item
                                if (cboRsgbVhfContestMode.Items.Contains(settings.cboRsgbVhfContestMode))
                                {
                                    cboRsgbVhfContestMode.SelectedItem = settings.cboRsgbVhfContestMode;
                                }
                            }
                            catch { }
                            Control[] chidren = {
                                gbContestDetails,
                                gbSubmittedBy,
                                gbContestStation,
                                pnlClubRemarks
                            };
                            foreach (Control child in chidren)
                            {
                                child.Enabled = true;
                            }
                            tcConverter.Cursor = Cursors.Default;
                            rsgbVhfContestsTabInitialized = true;
                        }
                    }
                    else if (tcConverter.SelectedTab == tabLogging)
                    {
                        if (!loggingTabInitialized)
                        {
                            loggingTabInitialized = true;
                        }
                        qlLogging.Activate();
                    }
                    else
                    {
                        try
                        {
                            Logger.Log2("Unexpected tab selected " + tcConverter.SelectedTab.Text);
                        }
                        catch { }
                    }

                    if (tcConverter.SelectedTab != tabLogging && qlLogging != null)
                    {
                        qlLogging.HideFindQsosDialog();
                    }
                }
                catch (Exception x)
                {
                    Logger.Log2(x);
                }
            }
            finally
            {
                tcConverter.Cursor = Cursors.Default;
            }
        }
        #endregion		// Tab handling - new tabs mean cleaning if the user is to be given a clean tab.

        #region RSGB VHF Contest Converter
        #region Event handlers - things that other things happen on depending on these and vice versa
        private void LbRsgbVhfContests_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Save the last
            if (rsgbVhfContestsTabInitialized)
            {
                // Ignore selection before the end initialization
                // Save the current selection as the last
                if (lastRsgbVhfContestsSelectedIndex >= 0)
                {
                    SetAllCoverSheets(lastRsgbVhfContestsSelectedIndex);
                }
                // Reload lists that depend on the contest
                PopulateContestSectionDateBandLists();

                // Load the last all and specific coversheet unless overridden
                RsgbVhfContestCoverSheet lastCoverSheet = RsgbVhfContestFieldsToCoverSheet(-1);
                RsgbVhfContestCoverSheet coverSheet;
                try
                {
                    coverSheet = GetRsgbVhfContestCoverSheet(lastCoverSheet.ContestId.ToString(), "");
                    if (coverSheet != null)
                    {
                        RsgbVhfContestCoverSheetToFields(coverSheet, CoverSheetCopyOptions.ContestDetails);
                    }
                }
                catch (System.IO.FileNotFoundException)
                {
                    Logger.Log("FISTSLogConv.lbRsgbVhfContests_SelectedIndexChanged", "No saved coversheet " + lastCoverSheet.ContestId.ToString());
                }
                catch (Exception x)
                {
                    Logger.Log("FISTSLogConv.lbRsgbVhfContests_SelectedIndexChanged", "Failed to load Contest coversheet " + lastCoverSheet.ContestId.ToString(), x);
                }

                try
                {
                    coverSheet = GetRsgbVhfContestCoverSheet("", "");
                    if (coverSheet != null)
                    {
                        RsgbVhfContestCoverSheetToFields(coverSheet, CoverSheetCopyOptions.SubmissionStation);
                    }
                }
                catch (System.IO.FileNotFoundException)
                {
                    Logger.Log("FISTSLogConv.lbRsgbVhfContests_SelectedIndexChanged", "No saved coversheet");
                }
                catch (Exception x)
                {
                    Logger.Log("FISTSLogConv.lbRsgbVhfContests_SelectedIndexChanged", "Failed to load Contest coversheet" + lastCoverSheet.ContestId.ToString(), x);
                }

                try
                {
                    coverSheet = GetRsgbVhfContestCoverSheet("", lastCoverSheet.Band.BandId.ToString());
                    if (coverSheet != null)
                    {
                        RsgbVhfContestCoverSheetToFields(coverSheet, CoverSheetCopyOptions.OperatorsEquipment);
                    }
                }
                catch (System.IO.FileNotFoundException)
                {
                    Logger.Log("FISTSLogConv.lbRsgbVhfContests_SelectedIndexChanged", "No saved coversheet " + lastCoverSheet.Band.BandId.ToString());
                }
                catch (Exception x)
                {
                    Logger.Log("FISTSLogConv.lbRsgbVhfContests_SelectedIndexChanged", "Failed to load Contest coversheet " + lastCoverSheet.Band.BandId.ToString(), x);
                }
            }
            lastRsgbVhfContestsSelectedIndex = lbRsgbVhfContests.SelectedIndex;
        }

        private void CboRsgbVhfContestBand_SelectedIndexChanged(object sender, EventArgs e)
        {
            RsgbContestBand band = (RsgbContestBand)cboRsgbVhfContestBand.SelectedItem;
            if (rsgbVhfContestsTabInitialized)
            {
                // Ignore changes before the initialization has completed
                // Read the current state and save it as coversheet for the last band
                RsgbVhfContestCoverSheet lastCoverSheet = RsgbVhfContestFieldsToCoverSheet(lastRsgbVhfContestsSelectedIndex);
                Logger.Trace("FISTSLogConv.cboRsgbVhfContestBand_SelectedIndexChanged", "Last band " + lastRsgbContestBandId.ToString());
                lastCoverSheet.Band.BandId = (RsgbContestBandId)lastRsgbContestBandId;
                SetRsgbVhfContestCoverSheet("", lastRsgbContestBandId.ToString(), lastCoverSheet);

                Logger.Trace("FISTSLogConv.cboRsgbVhfContestBand_SelectedIndexChanged", "New band  " + band.BandId.ToString());
                RsgbVhfContestCoverSheet coverSheet = GetRsgbVhfContestCoverSheet("", band.BandId.ToString());
                if (coverSheet != null)
                {
                    RsgbVhfContestCoverSheetToFields(coverSheet, CoverSheetCopyOptions.OperatorsEquipment);
                }
            }

            // Save the new current band for next time
            lastRsgbContestBandId = band.BandId;
        }

        private void SetAllCoverSheets(int selectedIndex)
        {
            // Read the current state and save it as coversheets for the current contest, band, submission station and op+equip
            RsgbVhfContestCoverSheet coverSheet = RsgbVhfContestFieldsToCoverSheet(selectedIndex);
            Logger.Trace("FISTSLogConv.setAllCoverSheets", "Requested Index " + selectedIndex.ToString());
            Logger.Trace("FISTSLogConv.setAllCoverSheets", "    Contest     " + coverSheet.ContestId.ToString());
            Logger.Trace("FISTSLogConv.setAllCoverSheets", "    Date        " + coverSheet.Date.StartDate.ToLongDateString());
            Logger.Trace("FISTSLogConv.setAllCoverSheets", "    Section     " + coverSheet.Section.ToString());
            Logger.Trace("FISTSLogConv.setAllCoverSheets", "    Band        " + coverSheet.Band.BandId.ToString());
            SetRsgbVhfContestCoverSheet(coverSheet.ContestId.ToString(), "", coverSheet);
            SetRsgbVhfContestCoverSheet("", "", coverSheet);
            SetRsgbVhfContestCoverSheet("", coverSheet.Band.BandId.ToString(), coverSheet);
        }

        private void SaveSettingsRsgbVhfContest()
        {
            // Ignore changes before the initialization has completed
            if (rsgbVhfContestsTabInitialized)
            {
                try
                {
                    settings.cboRsgbVhfContestMode = cboRsgbVhfContestMode.SelectedItem.ToString();
                    settings.lastRsgbVhfContestId = ((RsgbContest)(lbRsgbVhfContests.Items[lastRsgbVhfContestsSelectedIndex])).ContestId.ToString();
                    // Read the current state and save it as coversheets for the current contest, band, submission station and op+equip
                    SetAllCoverSheets(lastRsgbVhfContestsSelectedIndex);
                    SaveRsgbVhfContestCoverSheets();
                }
                catch (Exception x)
                {
                    Logger.Log("FISTSLogConv.saveSettingsRsgbVhfContest", x);
                }
            }
        }

        private void LoadSettingsLastRsgbVhfContestId()
        {
            System.Diagnostics.Debug.Assert(!rsgbVhfContestsTabInitialized, "This method should never be called outside initialization");
            try
            {
				string lastRsgbVhfContestId = settings.lastRsgbVhfContestId;
				if (!string.IsNullOrEmpty(lastRsgbVhfContestId))
				{
					RsgbContestId contestId = (RsgbContestId)Enum.Parse(typeof(RsgbContestId), lastRsgbVhfContestId);
					foreach (object o in lbRsgbVhfContests.Items)
					{
						RsgbContest contest = (RsgbContest)o;
						if (contest.ContestId == contestId)
						{
							lbRsgbVhfContests.SelectedItem = o;
							break;
						}
					}
				}
			}
            catch (Exception x)
            {
                Logger.Log("FISTSLogConv.LoadSettingsLastRsgbVhfContestId", x);
            }
        }
        #endregion	// Event handlers - things that other things happen on depending on these and vice versa

        #region Things that happen as a result of contest/section/band change or tab initialization
        private void PopulateContestContestList()
        {
            System.Diagnostics.Debug.Assert(!rsgbVhfContestsTabInitialized, "This method should never be called outside initialization");

            foreach (RsgbContest contest in RsgbContest.Contests)
            {
                lbRsgbVhfContests.Items.Add(contest);
            }
            lbRsgbVhfContests.SelectedIndex = 0;
        }

        private void PopulateContestSectionDateBandLists()
        {
            RsgbContest contest = (RsgbContest)lbRsgbVhfContests.SelectedItem;
            lbRsgbVhfContestDates.Items.Clear();
            switch (contest.ContestId)
            {
                case RsgbContestId.C50MHzTrophyContest:
                case RsgbContestId.C70MHzTrophyContest:
                case RsgbContestId.C70MHzCumulativesContest:
                case RsgbContestId.C70MHzUkac:
                case RsgbContestId.C70MHzSecondContest:
                case RsgbContestId.C50MHzSecondContest:
                case RsgbContestId.C144MHzCWMarconi:
                case RsgbContestId.C70MHzContestCW:
                case RsgbContestId.C50MHzContestCW:
                    {
                        RsgbContestDate lbitem;
                        lbitem.StartDate = contest.StartDate;
                        lbRsgbVhfContestDates.Items.Add(lbitem);
                        lbRsgbVhfContestDates.SelectedIndex = 0;
                        break;
                    }

                case RsgbContestId.C50MHzUkac:
                    {
                        // Has previous and current month
                        int month = DateTime.Now.Month;
                        int year = DateTime.Now.Year;
                        int thismonth = DateTime.Now.Month;
                        int thisyear = DateTime.Now.Year;
                        if (month == 1)
                        {
                            month = 12;
                            year -= 1;
                        }
                        else
                        {
                            month -= 1;
                        }

                        RsgbContest par = new RsgbContest(RsgbContestId.C50MHzUkac, new DateTime(year, month, 1), "AR", new RsgbContestBand(RsgbContestBandId.B50MHz));
                        RsgbContestDate lbitem;
                        lbitem.StartDate = par.StartDate;
                        int idx = lbRsgbVhfContestDates.Items.Add(lbitem);
                        lbRsgbVhfContestDates.SelectedIndex = idx;
                        par = new RsgbContest(RsgbContestId.C50MHzUkac, new DateTime(thisyear, thismonth, 1), "AR", new RsgbContestBand(RsgbContestBandId.B50MHz));
                        lbitem.StartDate = par.StartDate;
                        idx = lbRsgbVhfContestDates.Items.Add(lbitem);
                        lbRsgbVhfContestDates.SelectedIndex = idx;
                        break;
                    }
                case RsgbContestId.C432MHzUkac:
                    {
                        // Has previous and current month
                        int month = DateTime.Now.Month;
                        int year = DateTime.Now.Year;
                        int thismonth = DateTime.Now.Month;
                        int thisyear = DateTime.Now.Year;
                        if (month == 1)
                        {
                            month = 12;
                            year -= 1;
                        }
                        else
                        {
                            month -= 1;
                        }

                        RsgbContest par = new RsgbContest(RsgbContestId.C432MHzUkac, new DateTime(year, month, 1), "AR", new RsgbContestBand(RsgbContestBandId.B432MHz));
                        RsgbContestDate lbitem;
                        lbitem.StartDate = par.StartDate;
                        int idx = lbRsgbVhfContestDates.Items.Add(lbitem);
                        lbRsgbVhfContestDates.SelectedIndex = idx;
                        par = new RsgbContest(RsgbContestId.C432MHzUkac, new DateTime(thisyear, thismonth, 1), "AR", new RsgbContestBand(RsgbContestBandId.B432MHz));
                        lbitem.StartDate = par.StartDate;
                        idx = lbRsgbVhfContestDates.Items.Add(lbitem);
                        lbRsgbVhfContestDates.SelectedIndex = idx;
                        break;
                    }
                default:
                    System.Diagnostics.Debug.Assert(false, "Unknown contest");
                    break;
            }

            cboRsgbVhfContestSection.Items.Clear();
            foreach (RsgbContestSection section in contest.Sections.Values)
            {
                cboRsgbVhfContestSection.Items.Add(section);
            }
            cboRsgbVhfContestSection.SelectedIndex = 0;

            cboRsgbVhfContestBand.Items.Clear();
            foreach (RsgbContestBand bnd in contest.Bands.Values)
            {
                cboRsgbVhfContestBand.Items.Add(bnd);
            }
            cboRsgbVhfContestBand.SelectedIndex = 0;
        }
        #endregion	// Things that happen as a result of contest/section/band change or tab initialization

        #region User inputs - Convert, submission station fields (no handlers required), band and mode (separate subheading)
        private void BtnRsgbVhfContestConvert_Click(object sender, EventArgs e)
        {
            BtnFistsActivityCreateEntry_Click(sender, e);
        }
        #endregion	// User inputs - Convert, submission station fields (no handlers required), band and mode (separate subheading)

        #region Coversheet handling
        private RsgbVhfContestCoverSheet GetRsgbVhfContestCoverSheet(string contest, string band)
        {
            // Read from memory
            string key = "coversheet" + contest + band;
            RsgbVhfContestCoverSheet CoverSheet = null;
            if (rsgbVhfContestCoverSheets == null)
            {
                LoadRsgbVhfContestCoverSheets();
            }
            if (rsgbVhfContestCoverSheets != null)
            {
                rsgbVhfContestCoverSheets.TryGetValue(key, out CoverSheet);
            }
            return CoverSheet;
        }

        private void SetRsgbVhfContestCoverSheet(string contest, string band, RsgbVhfContestCoverSheet coverSheet)
        {
            // Store in memory
            string key = "coversheet" + contest + band;
            // Implict creation if required
            if (rsgbVhfContestCoverSheets == null)
            {
                LoadRsgbVhfContestCoverSheets();
            }
            if (rsgbVhfContestCoverSheets != null)
            {
                rsgbVhfContestCoverSheets[key] = coverSheet;
            }
        }

        private string CoversheetsPath
        {
            get
            {
                if (coverSheetsPath == null)
                {
                    coverSheetsPath = Utilities.ProductNameAppPath + "\\coversheets.bin";
                }
                return coverSheetsPath;
            }
        }
        #endregion	// Coversheet handling
        #endregion
        #endregion

    }

}
