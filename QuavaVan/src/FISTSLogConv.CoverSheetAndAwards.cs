/*
 * Backs two tabs of the converter form: the RSGB VHF contest cover sheet, and the list of FISTS
 * awards worked out from the current logbook. Cover sheets are kept in a dictionary that is read
 * from and written back to CoversheetsPath as bytes passed through Utilities.Decode and
 * Utilities.Encode. A set of Validating handlers checks each cover sheet field and fills blank
 * related fields from those already typed. The awards part runs the log through a
 * FistsAwardsConverter and then rebuilds and filters the list view; a cache of file timestamps
 * lets an unchanged log simply re-show the last report. Every awards button and menu item goes
 * through FistsAwardsEnableControls, which uses the award chosen in the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AdifUtilities;

namespace QuavaVan
{
    public partial class FISTSLogConv : System.Windows.Forms.Form
    {
        /// <summary>
        /// Replaces rsgbVhfContestCoverSheets with a new dictionary whose starting capacity is
        /// maxProgress, then fills it from the file. A missing file or any other failure is only
        /// logged, so the caller always gets a dictionary, empty if nothing could be read.
        /// </summary>
        private void LoadRsgbVhfContestCoverSheets()
        {
            StreamReader inStream = null;
            FileStream fileStream = null;
            rsgbVhfContestCoverSheets = new Dictionary<string, RsgbVhfContestCoverSheet>(maxProgress);
            // Load file
            try
            {
                // The whole file is read into one byte array, so its size is capped at
                // Int32.MaxValue, the largest length an array and the Read call accept.
                long size = new FileInfo(CoversheetsPath).Length;
                if (size > Int32.MaxValue)
                {
                    size = Int32.MaxValue;
                }
                fileStream = new FileStream(CoversheetsPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                byte[] buffer = new byte[size];
                fileStream.Read(buffer, 0, (int)size);
                // The bytes are turned into text by Utilities.Decode before the XML serializer
                // sees them; SaveRsgbVhfContestCoverSheets uses Utilities.Encode for the reverse
                // step, so the two must stay paired.
                StringReader xmlStr = new StringReader(Utilities.Decode(buffer));
                GenericSerializer.Deserialize(xmlStr, rsgbVhfContestCoverSheets);
                xmlStr.Close();
            }
            catch (FileNotFoundException)
            {
                // A missing file is the expected case before any cover sheet has been saved, so it
                // gets a plain log line rather than an exception trace.
                Logger.Log("FISTSLogConv.loadRsgbVhfContestCoverSheets", "File not found " + CoversheetsPath);
            }
            catch (Exception e)
            {
                Logger.Log("FISTSLogConv.loadRsgbVhfContestCoverSheets", e);
            }
            finally
            {
                if (inStream != null)
                {
                    inStream.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Writes the whole dictionary back over CoversheetsPath: FileMode.Create truncates any
        /// existing file. The XML is built in memory first, so a serialization failure is logged
        /// and leaves the old file untouched. A write failure is also only logged, never shown to
        /// the user.
        /// </summary>
        private void SaveRsgbVhfContestCoverSheets()
        {
            try
            {
                StringWriter xmlStr = new StringWriter();
                GenericSerializer.Serialize(xmlStr, rsgbVhfContestCoverSheets);
                byte[] buffer = Utilities.Encode(xmlStr.ToString());
                FileStream fileStream = new FileStream(CoversheetsPath, FileMode.Create, FileAccess.Write, FileShare.Read);
                try
                {
                    fileStream.Write(buffer, 0, buffer.Length);
                }
                finally
                {
                    fileStream.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Log("FISTSLogConv.saveRsgbVhfContestCoverSheets", ex);
            }
        }

        /// <summary>
        /// While formClosing is set no check runs, so a blank field cannot hold focus and keep the
        /// form from closing. Setting e.Cancel keeps focus in the box until a name is given.
        /// </summary>
        private void TxtRsgbVhfContestSubmitterName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!formClosing)
            {
                if (txtRsgbVhfContestSubmitterName.Text.Trim().Length == 0)
                {
                    errorProvider1.SetError(txtRsgbVhfContestSubmitterName, "You must provide your name");
                    e.Cancel = true;
                }
                else
                {
                    // ErrorProvider.Clear removes the error icons from every control on this
                    // provider, not just this box.
                    errorProvider1.Clear();
                    // Operators is filled only when it is still blank and a callsign is known, so
                    // an entry the user typed is never overwritten. For example, name "Ann Smith"
                    // and callsign "G4ABC" give "Ann Smith G4ABC".
                    if (txtRsgbVhfContestOperators.Text.Trim().Length == 0 && txtRsgbVhfContestSubmitterCallsign.Text.Trim().Length != 0)
                    {
                        txtRsgbVhfContestOperators.Text = txtRsgbVhfContestSubmitterName.Text.Trim() + " " + txtRsgbVhfContestSubmitterCallsign.Text.Trim();
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the name handler. A valid submitter callsign is also copied into a blank
        /// station callsign, and Operators is built as name, space, callsign when it is blank and a
        /// name is known.
        /// </summary>
        private void TxtRsgbVhfContestSubmitterCallsign_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!formClosing)
            {
                if (txtRsgbVhfContestSubmitterCallsign.Text.Trim().Length == 0)
                {
                    errorProvider1.SetError(txtRsgbVhfContestSubmitterCallsign, "You must You must provide your callsign");
                    e.Cancel = true;
                }
                else
                {
                    errorProvider1.Clear();
                    if (txtRsgbVhfContestStationCallsign.Text.Trim().Length == 0)
                    {
                        txtRsgbVhfContestStationCallsign.Text = txtRsgbVhfContestSubmitterCallsign.Text.Trim();
                    }
                    if (txtRsgbVhfContestOperators.Text.Trim().Length == 0 && txtRsgbVhfContestSubmitterName.Text.Trim().Length != 0)
                    {
                        txtRsgbVhfContestOperators.Text = txtRsgbVhfContestSubmitterName.Text.Trim() + " " + txtRsgbVhfContestSubmitterCallsign.Text.Trim();
                    }
                }
            }
        }

        /// <summary>
        /// Only the first address line is required; the other address handlers are empty and accept
        /// anything.
        /// </summary>
        private void TxtRsgbVhfContestSubmitterAddress1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!formClosing)
            {
                if (txtRsgbVhfContestSubmitterAddress1.Text.Trim().Length == 0)
                {
                    errorProvider1.SetError(txtRsgbVhfContestSubmitterAddress1, "You must provide your house number / name / street");
                    e.Cancel = true;
                }
                else
                {
                    errorProvider1.Clear();
                }
            }
        }
        
        private void TxtRsgbVhfContestSubmitterAddress2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void TxtRsgbVhfContestSubmitterCity_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void TxtRsgbVhfContestSubmitterCounty_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Any trimmed post code shorter than five characters is rejected. When the station post
        /// code is blank and the first two characters are letters, those two letters are copied
        /// across, which is the form the station post code check expects. For example "AB12 3CD"
        /// gives "AB", while "B1 1AA" copies nothing because its second character is a digit.
        /// </summary>
        private void TxtRsgbVhfContestSubmitterPostCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!formClosing)
            {
                string rsgbPc = txtRsgbVhfContestSubmitterPostCode.Text.Trim();
                if (rsgbPc.Length < 5)
                {
                    errorProvider1.SetError(txtRsgbVhfContestSubmitterPostCode, "You must provide your post code");
                    e.Cancel = true;
                }
                else
                {
                    errorProvider1.Clear();
                    if (txtRsgbVhfContestStationPostCode.Text.Trim().Length == 0 && Char.IsLetter(rsgbPc[0]) && Char.IsLetter(rsgbPc[1]))
                    {
                        txtRsgbVhfContestStationPostCode.Text = txtRsgbVhfContestSubmitterPostCode.Text.Trim().Substring(0,2);
                    }
                }
            }
        }

        private void TxtRsgbVhfContestSubmitterTelephone_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void TxtRsgbVhfContestSubmitterEmail_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!formClosing)
            {
                if (txtRsgbVhfContestSubmitterEmail.Text.Trim().Length == 0)
                {
                    errorProvider1.SetError(txtRsgbVhfContestSubmitterEmail, "You must provide your email address");
                    e.Cancel = true;
                }
                else
                {
                    errorProvider1.Clear();
                }
            }
        }

        /// <summary>
        /// No formClosing check and no e.Cancel here: the only job is to copy a station callsign
        /// into a blank submitter callsign, so this never blocks focus.
        /// </summary>
        private void TxtRsgbVhfContestStationCallsign_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (txtRsgbVhfContestStationCallsign.Text.Trim().Length > 0 && txtRsgbVhfContestSubmitterCallsign.Text.Trim().Length == 0)
            {
                txtRsgbVhfContestSubmitterCallsign.Text = txtRsgbVhfContestStationCallsign.Text.Trim();
            }
        }

        /// <summary>
        /// The trace line is written on every call, including while the form is closing.
        /// </summary>
        private void TxtRsgbVhfContestStationLocator_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Logger.Trace("txtRsgbVhfContestStationLocator_Validating", "Entered");
            if (!formClosing)
            {
                // Characters that cannot occur in a locator are stripped from the box first, so
                // the length and pattern checks below see the cleaned text.
                Utilities.RemoveNonLocatorCharacters((TextBox)sender);
                string locator = txtRsgbVhfContestStationLocator.Text.Trim();
                string errmsg = "";
                // A locator must be exactly six characters in the pattern letter, letter, digit,
                // digit, letter, letter. "IO91WM" passes; "IO91W" fails on length; "IO9AWM" fails
                // on the pattern.
                if (locator.Length != 6)
                {
                    errmsg = "You must provide a 6 character locator";
                }
                else if (!(Char.IsLetter(locator[0]) && Char.IsLetter(locator[1]) && Char.IsDigit(locator[2]) && Char.IsDigit(locator[3]) && Char.IsLetter(locator[4])
                    && Char.IsLetter(locator[5])))
                {
                    errmsg = "This is not a valid 6 character locator";
                }
                if (errmsg.Length > 0)
                {
                    errorProvider1.SetError(txtRsgbVhfContestStationLocator, errmsg);
                    e.Cancel = true;
                }
                else
                {
                    errorProvider1.Clear();
                }
            }
        }

        private void TxtRsgbVhfContestStationAddress1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void TxtRsgbVhfContestStationAddress2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Reads the contest selected in lbRsgbVhfContests to decide whether this field is
        /// required. For the RSGBStandard and M3 scoring rules a blank is an error; for other rules
        /// a blank is accepted. Any entry given, required or not, must be exactly two letters, so
        /// "AB" passes while "AB1" and "A1" fail.
        /// </summary>
        private void TxtRsgbVhfContestStationPostCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!formClosing)
            {
                string rsgbPc = txtRsgbVhfContestStationPostCode.Text.Trim();
                string errmsg = "";
                RsgbContest currentRsgbVhfContest = (RsgbContest)lbRsgbVhfContests.SelectedItem;
                if ((currentRsgbVhfContest.ScoringRule == RsgbScoringRule.RSGBStandard || currentRsgbVhfContest.ScoringRule == RsgbScoringRule.M3) && rsgbPc.Length == 0)
                {
                    errmsg = "You must provide the first two letters of the station's post code for this contest";
                }
                else if (rsgbPc.Length != 0)
                {
                    if (rsgbPc.Length != 2 || !Char.IsLetter(rsgbPc[0]) || !Char.IsLetter(rsgbPc[1]))
                    {
                        errmsg = "The post code must be the first two letters only of the station's post code";
                    }
                }
                if (errmsg.Length > 0)
                {
                    errorProvider1.SetError(txtRsgbVhfContestStationPostCode, errmsg);
                    e.Cancel = true;
                }
                else
                {
                    errorProvider1.Clear();
                }
            }
        }

        private void TxtRsgbVhfContestOperators_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Transmit and receive equipment mirror each other: whichever is entered first is copied
        /// into the other if that one is still blank, so typing one description fills both.
        /// </summary>
        private void TxtRsgbVhfContestTransmitEquipment_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!formClosing)
            {
                if (txtRsgbVhfContestTransmitEquipment.Text.Trim().Length == 0)
                {
                    errorProvider1.SetError(txtRsgbVhfContestTransmitEquipment, "You must provide details of your transmit equipment");
                    e.Cancel = true;
                }
                else
                {
                    errorProvider1.Clear();
                    if (txtRsgbVhfContestReceiveEquipment.Text.Trim().Length == 0)
                    {
                        txtRsgbVhfContestReceiveEquipment.Text = txtRsgbVhfContestTransmitEquipment.Text.Trim();
                    }
                }
            }
        }

        /// <summary>
        /// The power must parse as a number in the current culture, be above zero and be no more
        /// than 2000; for example "0" and "2500" are both rejected and "400" passes.
        /// </summary>
        private void TxtRsgbVhfContestPower_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!formClosing)
            {
                double power;
                if (!(Double.TryParse(txtRsgbVhfContestPower.Text.Trim(), out power) && power > 0 && power <= 2000))
                {
                    errorProvider1.SetError(txtRsgbVhfContestPower, "You must provide your power in watts as a number");
                    e.Cancel = true;
                }
                else
                {
                    errorProvider1.Clear();
                }
            }
        }

        private void TxtRsgbVhfContestReceiveEquipment_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!formClosing)
            {
                if (txtRsgbVhfContestReceiveEquipment.Text.Trim().Length == 0)
                {
                    errorProvider1.SetError(txtRsgbVhfContestReceiveEquipment, "You must provide details of your receive equipment");
                    e.Cancel = true;
                }
                else
                {
                    errorProvider1.Clear();
                    if (txtRsgbVhfContestTransmitEquipment.Text.Trim().Length == 0)
                    {
                        txtRsgbVhfContestTransmitEquipment.Text = txtRsgbVhfContestReceiveEquipment.Text.Trim();
                    }
                }
            }
        }

        private void TxtRsgbVhfContestAntenna_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!formClosing)
            {
                if (txtRsgbVhfContestAntenna.Text.Trim().Length == 0)
                {
                    errorProvider1.SetError(txtRsgbVhfContestAntenna, "You must provide details of your antenna");
                    e.Cancel = true;
                }
                else
                {
                    errorProvider1.Clear();
                }
            }
        }

        /// <summary>
        /// Height above ground must be a whole number from 0 to 200 inclusive; a decimal such as
        /// "10.5" fails Int32.TryParse and is rejected.
        /// </summary>
        private void TxtRsgbVhfContestAntennaHeightAgl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!formClosing)
            {
                int height;
                if (!(Int32.TryParse(txtRsgbVhfContestAntennaHeightAgl.Text.Trim(), out height) && height >= 0 && height <= 200))
                {
                    errorProvider1.SetError(txtRsgbVhfContestAntennaHeightAgl, "You must provide the height of your antenna above ground level in metres as a number");
                    e.Cancel = true;
                }
                else
                {
                    errorProvider1.Clear();
                }
            }
        }

        /// <summary>
        /// Height above sea level is a whole number from -100 to 5000 inclusive, so sites a little
        /// below sea level are accepted.
        /// </summary>
        private void TxtRsgbVhfContestAntennaHeightAsl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!formClosing)
            {
                int height;
                if (!(Int32.TryParse(txtRsgbVhfContestAntennaHeightAsl.Text.Trim(), out height) && height >= -100 && height <= 5000))
                {
                    errorProvider1.SetError(txtRsgbVhfContestAntennaHeightAsl, "You must provide the height of your antenna above sea level in metres as a number");
                    e.Cancel = true;
                }
                else
                {
                    errorProvider1.Clear();
                }
            }
        }

        private void TxtRsgbVhfContestClub_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void TxtRsgbVhfContestRemarks_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Locks the awards controls and shows a progress bar with a maximum of 40 while the log is
        /// assessed. lastProgressPosition is set to -1 at the start of each run. The finally block
        /// always restores the controls, the bar and the cursor, even when processing throws and
        /// the error is shown to the user.
        /// </summary>
        private void BtnFistsAwardsCheckAwards_Click(object sender, System.EventArgs e)
        {
            try
            {
                FistsAwardsEnableControls(false);
                lastProgressPosition = -1;
                statusProgressBar.Value = 0;
                statusProgressBar.Visible = true;
                statusProgressBar.Maximum = 40;
                // The member list check runs before AddDataFromLogToFistsAwardsList, whose cache
                // test compares the member list file's timestamp.
                CheckPendingMemberListReload();
                tcConverter.Cursor = Cursors.WaitCursor;
                AddDataFromLogToFistsAwardsList();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
                this.statusLabel.Text = "";
            }
            finally
            {
                FistsAwardsEnableControls(true);
                statusProgressBar.Visible = false;
                statusProgressBar.Value = 0;
                tcConverter.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds the list view from Utilities.FistsAwards.Awards, filtered by the QRP radio
        /// button and by group. Column tags are set only on the first call, and in column order, so
        /// the Tag of each column holds its FistsAwardsListColumnId.
        /// </summary>
        private void PopulateFistsAwardsList()
        {
            lvwFistsAwardsList.Items.Clear();
            bool qrp = rbFistsAwardCategoryQrp.Checked;
            if (!popuatedFistsAwardsListColumnIds)
            {
                int index = 0;
                lvwFistsAwardsList.Columns[index++].Tag = FistsAwardsListColumnId.Award;
                lvwFistsAwardsList.Columns[index++].Tag = FistsAwardsListColumnId.Category;
                lvwFistsAwardsList.Columns[index++].Tag = FistsAwardsListColumnId.Score;
                lvwFistsAwardsList.Columns[index++].Tag = FistsAwardsListColumnId.Target;
                lvwFistsAwardsList.Columns[index++].Tag = FistsAwardsListColumnId.Progress;
                lvwFistsAwardsList.Columns[index++].Tag = FistsAwardsListColumnId.Complete;
                lvwFistsAwardsList.Columns[index++].Tag = FistsAwardsListColumnId.CompletedOn;
                popuatedFistsAwardsListColumnIds = true;
            }
            foreach (FistsAward a in Utilities.FistsAwards.Awards)
            {
                // For these three groups the QRP view shows only the QrpOneWay category and the
                // normal view shows every category except QrpOneWay, so each award appears in
                // exactly one of the two views.
                if (a.GroupId == FistsAwardGroup.GroupId.Century || a.GroupId == FistsAwardGroup.GroupId.Platinum || a.GroupId == FistsAwardGroup.GroupId.DownUnderGold)
                {
                    if (qrp)
                    {
                        if (a.CategoryId == FistsAwardCategory.CategoryId.QrpOneWay)
                        {
                            lvwFistsAwardsList.Items.Add(new FistsAwardListViewItem(a));
                        }
                    }
                    else
                    {
                        if (a.CategoryId != FistsAwardCategory.CategoryId.QrpOneWay)
                        {
                            lvwFistsAwardsList.Items.Add(new FistsAwardListViewItem(a));
                        }
                    }
                }
                else if (a.GroupId == FistsAwardGroup.GroupId.NightmareAlphaNumeric)
                {
                    // Nightmare alphanumeric awards show QrpOneWay in the QRP view but only the
                    // Any category in the normal view; other categories of this group are never
                    // listed.
                    if (qrp)
                    {
                        if (a.CategoryId == FistsAwardCategory.CategoryId.QrpOneWay)
                        {
                            lvwFistsAwardsList.Items.Add(new FistsAwardListViewItem(a));
                        }
                    }
                    else
                    {
                        if (a.CategoryId == FistsAwardCategory.CategoryId.Any)
                        {
                            lvwFistsAwardsList.Items.Add(new FistsAwardListViewItem(a));
                        }
                    }
                }
                else if (a.GroupId == FistsAwardGroup.GroupId.Millionaire)
                {
                    // A level is listed when the points still needed are no more than one
                    // increment. With an increment of 100000, a level needing 1000000 at 950000
                    // points gives 50000, so it is listed; at 800000 points it gives 200000, so it
                    // is not.
                    if (a.PointsRequired - a.PointsAchieved <= a.PointsIncrement)
                    {
                        lvwFistsAwardsList.Items.Add(new FistsAwardListViewItem(a)); // Only add when achieved
                    }
                }
                else if (a.GroupId == FistsAwardGroup.GroupId.DownUnderPrestige)
                {
                    // The level needing 100 points is always listed, so the group is visible
                    // before any level is reached; higher levels follow the same one-increment
                    // rule as Millionaire.
                    if (a.PointsRequired == 100 || (a.PointsRequired - a.PointsAchieved <= a.PointsIncrement))
                    {
                        lvwFistsAwardsList.Items.Add(new FistsAwardListViewItem(a)); // Only add the first level and when achieved
                    }
                }
                else
                {
                    lvwFistsAwardsList.Items.Add(new FistsAwardListViewItem(a));
                }
            }
        }
        
        /// <summary>
        /// Setting the cached log time to DateTime.MinValue makes the next cache test in
        /// AddDataFromLogToFistsAwardsList fail, so the next check of awards reprocesses the log
        /// even if no file has changed.
        /// </summary>
        public void ReProcessAwards()
        {
            logLastUpdated = DateTime.MinValue;
        }

        /// <summary>
        /// Assesses the log against all awards, then updates the existing list in place instead of
        /// repopulating it. Groups whose levels or bands appear only once earned get their new rows
        /// inserted right after their existing rows. The cache fields are written only at the end,
        /// so if anything throws first the next call reprocesses everything.
        /// </summary>
        private void AddDataFromLogToFistsAwardsList()
        {
            MessageReporting reporter;
            DateTime logLastUpdatedInFile = DateTime.MinValue;
            DateTime memlistLastUpdatedInFile = DateTime.MinValue;
            // If the logbook file, its timestamp and the member list timestamp all match the last
            // completed run, the previous report is shown again and nothing is recalculated.
            // Errors while reading the timestamps are ignored; processing then goes on with
            // DateTime.MinValue values.
            try
            {
                logLastUpdatedInFile = File.GetLastWriteTimeUtc(GetLogbookFile());
                memlistLastUpdatedInFile = File.GetLastWriteTimeUtc(Utilities.FistsMembersPath);
                if (logLastUpdatedInFile == logLastUpdated && GetLogbookFile() == logLastFileName && memlistLastUpdatedInFile == memlistLastUpdated)
                {
                    lastFistsAwardsReporter.Show();
                    return;
                }
            }
            catch { }
            reporter = new MessageReporting("Report on FISTS Awards", true, MessageReporting.ReportType.Award);
            // Kept so the cache shortcut above can show this report again.
            lastFistsAwardsReporter = reporter;
            DateTime start = DateTime.Now;
            DateTime end1, start2, end2, start3, end3;
            FistsAward oldSel = null;
            // The selected award object is remembered so its row can be selected again after rows
            // are inserted.
            if (lvwFistsAwardsList.SelectedItems.Count > 0)
            {
                oldSel = ((FistsAwardListViewItem)lvwFistsAwardsList.SelectedItems[0]).Award;
            }
            try
            {
                // A DateTime.MinValue result blanks the status date; otherwise the member list
                // date is shown and the status bar repainted at once. A failure is logged and
                // reported in a message box, but the awards are still assessed.
                DateTime lastUpdated = Callsign.LoadFistsLookup();
                if (lastUpdated == DateTime.MinValue)
                {
                    statusDate.Text = "";
                }
                else
                {
                    statusDate.Text = "Member list " + lastUpdated.ToLongDateString();
                    statusBar.Refresh();
                }
            }
            catch (Exception ex)
            {
                Logger.Log("ConvertToFormat", ex);
                MessageBox.Show("Unable to read member list: " + Utilities.FistsMembersPath + "\r\n\r\n" + ex.Message,
                    "Unable to Read Member List", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            end1 = DateTime.Now;
            start2 = DateTime.Now;
            FistsAwardsConverter converter = new FistsAwardsConverter(ProgressHandler);
            SetStatus("Loading log entries...");
            end2 = DateTime.Now;
            start3 = DateTime.Now;
            SetStatus("Assessing awards...");
            // When no log table is returned the converter is skipped, but the list rows are still
            // refreshed and rearranged below.
            LogbookDataSet.LOGBOOKDataTable logData = GetTableForAwards(true, TxtCallsign);
            string callsignIgnored;
            if (logData != null)
            {
                converter.Convert(GetCallsign(), logData, reporter, false, out callsignIgnored);
            }
            // Temp is cleared for the four groups whose rows are inserted later; the passes below
            // set Temp on every award already shown, so only awards not yet in the list get
            // inserted.
            foreach (FistsAward a in Utilities.FistsAwards.Awards)
            {
                if (a.GroupId == FistsAwardGroup.GroupId.Millionaire || a.GroupId == FistsAwardGroup.GroupId.DownUnderPrestige || a.GroupId == FistsAwardGroup.GroupId.RagChewersBand || a.GroupId == FistsAwardGroup.GroupId.UsaWorkedAllStatesBand)
                {
                    a.Temp = false; // NB: Reserved for use when sorting Millionaire/DU Prestige awards later
                }
            }

            // After this pass i is one past the last Millionaire row. For example, with
            // Millionaire rows at indexes 3 and 4, new levels go in at 5, then 6, keeping the
            // group together.
            int i = -1;
            foreach (FistsAwardListViewItem item in lvwFistsAwardsList.Items)
            {
                item.Refresh();
                if (item.Award.GroupId == FistsAwardGroup.GroupId.Millionaire)
                {
                    i = item.Index + 1;
                    item.Award.Temp = true;
                }
            }
            // Millionaire levels that now meet the one-increment rule and are not yet shown are
            // inserted in the order they appear in the awards collection.
            foreach (FistsAward a in Utilities.FistsAwards.Awards)
            {
                if ((a.GroupId == FistsAwardGroup.GroupId.Millionaire) && a.PointsRequired - a.PointsAchieved <= a.PointsIncrement)
                {
                    if (!a.Temp)
                    {
                        lvwFistsAwardsList.Items.Insert(i, new FistsAwardListViewItem(a));
                        i++;
                    }
                }
            }

            // Same anchor-and-insert pass for DownUnderPrestige; its 100-point level is always
            // listed by PopulateFistsAwardsList, so the group has a row to anchor on.
            int p = -1;
            foreach (FistsAwardListViewItem item in lvwFistsAwardsList.Items)
            {
                item.Refresh();
                if (item.Award.GroupId == FistsAwardGroup.GroupId.DownUnderPrestige)
                {
                    p = item.Index + 1;
                    item.Award.Temp = true;
                }
            }

            foreach (FistsAward a in Utilities.FistsAwards.Awards)
            {
                if ((a.GroupId == FistsAwardGroup.GroupId.DownUnderPrestige) && a.PointsRequired - a.PointsAchieved <= a.PointsIncrement)
                {
                    if (!a.Temp)
                    {
                        lvwFistsAwardsList.Items.Insert(p, new FistsAwardListViewItem(a));
                        p++;
                    }
                }
            }

            // The anchor is the last row of either the overall RagChewers award or any of its
            // bands; band awards are inserted there once they have any points.
            int c = -1;
            foreach (FistsAwardListViewItem item in lvwFistsAwardsList.Items)
            {
                item.Refresh();
                if (item.Award.GroupId == FistsAwardGroup.GroupId.RagChewers || item.Award.GroupId == FistsAwardGroup.GroupId.RagChewersBand)
                {
                    c = item.Index + 1;
                    item.Award.Temp = true;
                }
            }
            foreach (FistsAward a in Utilities.FistsAwards.Awards)
            {
                if ((a.GroupId == FistsAwardGroup.GroupId.RagChewersBand) && a.PointsAchieved > 0)
                {
                    if (!a.Temp)
                    {
                        lvwFistsAwardsList.Items.Insert(c++, new FistsAwardListViewItem(a));
                    }
                }
            }

            // USA Worked All States bands are grouped the same way, after the last row of the
            // overall award or its bands, once a band has points.
            int u = -1;
            foreach (FistsAwardListViewItem item in lvwFistsAwardsList.Items)
            {
                item.Refresh();
                if (item.Award.GroupId == FistsAwardGroup.GroupId.UsaWorkedAllStates || item.Award.GroupId == FistsAwardGroup.GroupId.UsaWorkedAllStatesBand)
                {
                    u = item.Index + 1;
                    item.Award.Temp = true;
                }
            }
            foreach (FistsAward a in Utilities.FistsAwards.Awards)
            {
                if ((a.GroupId == FistsAwardGroup.GroupId.UsaWorkedAllStatesBand) && a.PointsAchieved > 0)
                {
                    if (!a.Temp)
                    {
                        lvwFistsAwardsList.Items.Insert(u++, new FistsAwardListViewItem(a));
                    }
                }
            }

            // Spectrum awards with points are inserted after the last Spectrum row already in the
            // list.
            int s = -1;
            foreach (FistsAwardListViewItem item in lvwFistsAwardsList.Items)
            {
                item.Refresh();
                if (item.Award.GroupId == FistsAwardGroup.GroupId.Spectrum)
                {
                    s = item.Index + 1;
                    item.Award.Temp = true;
                }
            }
            foreach (FistsAward a in Utilities.FistsAwards.Awards)
            {
                if ((a.GroupId == FistsAwardGroup.GroupId.Spectrum) && a.PointsAchieved > 0)
                {
                    if (!a.Temp)
                    {
                        lvwFistsAwardsList.Items.Insert(s++, new FistsAwardListViewItem(a));
                    }
                }
            }

            // Rows are matched by reference to the award object, so the earlier selection is
            // restored even though indexes have shifted after the inserts.
            if (oldSel != null)
            {
                foreach (FistsAwardListViewItem item in lvwFistsAwardsList.Items)
                {
                    if (oldSel == item.Award)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }

            lvwFistsAwardsList.Focus();
            SetStatus("Completed " + btnFistsAwardsCheckAwards.Text);
            end3 = DateTime.Now;
            // end1 minus start covers the member list load; the other two spans cover the
            // converter setup and the assessment with the list update.
            double secondsDelay = end1.Subtract(start).TotalSeconds;
            double secondsRead = end2.Subtract(start2).TotalSeconds;
            double secondsProcess = end3.Subtract(start3).TotalSeconds;
            string desc = string.Format("Processing finished: {0} second{1}, {2} second{3}, {4} second{5}",
                secondsDelay.ToString(), secondsDelay > 1 ? "s" : "",
                secondsRead.ToString(), secondsRead > 1 ? "s" : "",
                secondsProcess.ToString(), secondsProcess > 1 ? "s" : "");

            Logger.Log("FISTSLogConv.addDataFromLogToFistsAwardsList", 
                string.Format("Awards processed:\r\n{0}\r\nFileName={1}", sourceDetails.ToString(), sourceDetails.FileName));
            // Only now, after a full run, are the timestamps and file name stored for the next
            // cache test.
            logLastUpdated = logLastUpdatedInFile;
            logLastFileName = GetLogbookFile();
            memlistLastUpdated = memlistLastUpdatedInFile;
            reporter.Show();
        }

        /// <summary>
        /// CheckedChanged fires on both the radio button being cleared and the one being set; the
        /// Checked test makes the list rebuild once per change. It is also skipped until the awards
        /// tab has been initialized.
        /// </summary>
        private void RbFistsAwardCategory_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                RadioButton rb = (RadioButton)sender;
                if (rb.Checked && fistsAwardsTabInitialized)
                {
                    PopulateFistsAwardsList();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Both of these buttons only write out data files and report any error in a box; they do
        /// not touch the list.
        /// </summary>
        private void BtnFistsAwardsCreateFistsAwardsXml_Click(object sender, System.EventArgs e)
        {
            try
            {
                Utilities.DevCreateAwardsFile();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void BtnFistsAwardsCreateCountriesXml_Click(object sender, System.EventArgs e)
        {
            try
            {
                CountryList countryList = new CountryListCl2b();
                countryList.Serialize();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Needs exactly one selected row. The detail form depends on the award group:
        /// alphanumeric, USA states, prefix and Down Under alphanumeric awards have their own
        /// forms, and every other group uses the generic one. The modal dialog is disposed by the
        /// using block, since ShowDialog does not dispose it on close.
        /// </summary>
        private void BtnFistsAwardsViewDetails_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (lvwFistsAwardsList.SelectedItems.Count == 1)
                {
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        FistsAwardsEnableControls(false);
                        FistsAward a = ((FistsAwardListViewItem)lvwFistsAwardsList.SelectedItems[0]).Award;
                        Form values;
                        switch (a.GroupId)
                        {
                            case FistsAwardGroup.GroupId.NightmareAlphaNumeric:
                                values = new FistsAwardDetailsAlphaNumeric(a, GetCallsign(), sourceDetails);
                                break;
                            case FistsAwardGroup.GroupId.UsaWorkedAllStates:
                            case FistsAwardGroup.GroupId.UsaWorkedAllStatesBand:
                                values = new FistsAwardDetailsUsaWas(a, GetCallsign(), sourceDetails);
                                break;
                            case FistsAwardGroup.GroupId.Prefix:
                                values = new FistsAwardDetailsPrefix(a, GetCallsign(), sourceDetails);
                                break;
                            case FistsAwardGroup.GroupId.DownUnderNightmareAlphaNumeric:
                                values = new FistsAwardDetailsFduAlphaNumeric(a, GetCallsign(), sourceDetails);
                                break;
                            default:
                                values = new FistsAwardDetails(a, GetCallsign(), sourceDetails);
                                break;
                        }
                        using (values)
                        {
                            values.ShowDialog();
                        }
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                        FistsAwardsEnableControls(true);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void BtnFistsAwardsCreateApplication_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (lvwFistsAwardsList.SelectedItems.Count == 1)
                {
                    FistsAward award = ((FistsAwardListViewItem)lvwFistsAwardsList.SelectedItems[0]).Award;
                    // Compares today's UTC date with the group's last submission date, so an
                    // application is allowed up to and including that date. Afterwards a message
                    // gives the date in yyyy/MM/dd form instead of opening the form.
                    if (DateTime.UtcNow.Date <= award.Group.LastSubmission)
                    {
                        using (FistsAwardCreateApplication fdp = new FistsAwardCreateApplication(award, GetCallsign(), sourceDetails))
                        {
                            fdp.ShowDialog();
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format("Applications for {0} Awards ceased being accepted after {1}",
                            award.Group.Title, award.Group.LastSubmission.ToString("yyyy/MM/dd")),
                            "Award no longer available");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Opens the selected award group's web page in a browser; nothing happens unless exactly
        /// one row is selected.
        /// </summary>
        private void TsmiFistsAwardsListViewRules_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (lvwFistsAwardsList.SelectedItems.Count == 1)
                {
                    FistsAward award = ((FistsAwardListViewItem)lvwFistsAwardsList.SelectedItems[0]).Award;
                    Utilities.OpenBrowserWindow(award.Group.WebUrl);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        

        /// <summary>
        /// Stores the single selected award in the award field, or null for no selection or
        /// several, then recomputes which buttons are enabled from it.
        /// </summary>
        private void LvwFistsAwardsList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (lvwFistsAwardsList.SelectedItems.Count == 1)
                {
                    award = ((FistsAwardListViewItem)lvwFistsAwardsList.SelectedItems[0]).Award;
                }
                else
                {
                    award = null;
                }
                FistsAwardsEnableControls(true);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// PerformClick only raises Click when the button can be selected, so a double-click does
        /// nothing while View Details is disabled.
        /// </summary>
        private void LvwFistsAwardsList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnFistsAwardsViewDetails.PerformClick();
        }

        /// <summary>
        /// Each click flips that column's stored direction before sorting, so repeated clicks
        /// alternate between ascending and descending. Setting ListViewItemSorter makes the list
        /// view sort at once.
        /// </summary>
        private void LvwFistsAwardsList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                lvwFistsAwardsColumnAscending[e.Column] = !lvwFistsAwardsColumnAscending[e.Column];
                lvwFistsAwardsList.ListViewItemSorter = new FistsAwardListViewItemComparer(e.Column, lvwFistsAwardsColumnAscending[e.Column]);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// When enabling, the result depends on the award field: rules need any selected award; an
        /// application needs one that is achieved; details need at least one point.
        /// AlwaysEnableFistsAwardCreateApplicationButtons overrides both of those last checks. The
        /// award options only apply to DownUnderFiveDayQrpQsos. Disabling turns everything off
        /// regardless of selection.
        /// </summary>
        private void FistsAwardsEnableControls(bool enable)
        {
            if (enable)
            {
                lvwFistsAwardsList.Enabled = true;
                pnlFistsAwardCategories.Enabled = true;
                btnFistsAwardsCheckAwards.Enabled = true;
                tsmiFistsAwardsListViewRules.Enabled = award != null;
                btnFistsAwardsCreateApplication.Enabled = award != null && (award.Achieved || Utilities.AlwaysEnableFistsAwardCreateApplicationButtons);
                btnFistsAwardsViewDetails.Enabled = award != null && (award.PointsAchieved > 0 || Utilities.AlwaysEnableFistsAwardCreateApplicationButtons);
                bool ddQrpQsos = award != null && award.GroupId == FistsAwardGroup.GroupId.DownUnderFiveDayQrpQsos;
                btnAwardOptions.Enabled = ddQrpQsos;
                tsmiFistsAwardsListQrpOptions.Enabled = ddQrpQsos;
            }
            else
            {
                lvwFistsAwardsList.Enabled = false;
                pnlFistsAwardCategories.Enabled = false;
                btnFistsAwardsCheckAwards.Enabled = false;
                tsmiFistsAwardsListViewRules.Enabled = false;
                btnFistsAwardsCreateApplication.Enabled = false;
                btnFistsAwardsViewDetails.Enabled = false;
                btnAwardOptions.Enabled = false;
                tsmiFistsAwardsListQrpOptions.Enabled = false;
            }
        }

        /// <summary>
        /// The context menu items copy the button states each time the menu opens, so they follow
        /// the same rules as FistsAwardsEnableControls.
        /// </summary>
        private void CmsFistsAwardsList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            tsmiFistsAwardsListViewDetails.Enabled = btnFistsAwardsViewDetails.Enabled;
            tsmiFistsAwardsListCreateApplication.Enabled = btnFistsAwardsCreateApplication.Enabled;
        }

        /// <summary>
        /// The Enabled check repeats the button's rules, so the menu cannot open details the button
        /// would refuse.
        /// </summary>
        private void MnuFistsQsoListViewDetails_Click(object sender, System.EventArgs e)
        {
            if (btnFistsAwardsViewDetails.Enabled)
            {
                BtnFistsAwardsViewDetails_Click(btnFistsAwardsViewDetails, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Forwards to the button handler only while the Create Application button is enabled,
        /// matching the state shown in the context menu.
        /// </summary>
        private void TsmiFistsAwardsListCreateApplication_Click(object sender, System.EventArgs e)
        {
            if (btnFistsAwardsCreateApplication.Enabled)
            {
                BtnFistsAwardsCreateApplication_Click(tsmiFistsAwardsListViewDetails, EventArgs.Empty);
            }
        }
    }
}
