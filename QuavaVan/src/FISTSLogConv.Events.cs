/*
 * Event handlers for the main converter form. They switch between the internal logbook and a file
 * source, copy the awards list to the clipboard as tab-separated text, decide whether an activity
 * entry menu item can be offered using the activity calendar, open entry-creation dialogs and run
 * a background version check. Several handlers drive other handlers: they select a tab, refresh it
 * and pump messages with Application.DoEvents, then call PerformClick on a button on that tab. The
 * handlers share the settings object, the initialized flag and the qlLogging control, whose
 * Enabled state follows the internal-logbook radio button. Most exceptions are logged through
 * Logger rather than passed on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Serialization;
using AdifUtilities;
using QuavaVan;
using ControlLibrary;

namespace QuavaVan
{
    public partial class FISTSLogConv : Form
    {
        #region Event Handlers

        /// <summary>
        /// Runs the mode/submode dictionary check and the frequency band check, then builds the
        /// member list from a CSV at a fixed path. It copies the resulting file to a second fixed
        /// location and calls MemberListUpdated. The two checks sit outside the try block, so an
        /// exception from them is not reported through Log2Box.
        /// </summary>
        private void BtnCreateMemberList_Click(object sender, EventArgs e)
        {
            AdifMode.VerifyModeSubmodeDictionaries();

            Utilities.TestFreqBandValidation();

            try
            {
                FistsLookup.CreateMemberList("D:\\dralevel\\source\\repos\\websites\\club_site_example\\club_site_example\\members\\docs\\fistsmembersv4.csv");
                // The overwrite flag is true, so an existing file with the name in
                // Utilities.FistsMembersFileName at the destination is replaced.
                File.Copy(Utilities.FistsMembersPath, @"D:\\dralevel\\source\\repos\\projects\\QuavaVan\\QuavaVan\\" + Utilities.FistsMembersFileName, true);
                MemberListUpdated();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void TxtRsgbVhfContestSubmitterCallsign_TextChanged(object sender, EventArgs e)
        {
            // Removes characters that are not valid in a callsign from whichever box raised the
            // event; the cast requires the sender to be a TextBox.
            Utilities.RemoveNonCallsignCharacters((TextBox)sender);
        }

        private void TxtRsgbVhfContestStationCallsign_TextChanged(object sender, EventArgs e)
        {
            // Same filtering as the submitter callsign box, applied to the station callsign box.
            Utilities.RemoveNonCallsignCharacters((TextBox)sender);
        }
        #region User Logbook Tab

        /// <summary>
        /// Raised after  the control is loaded. At this point the controls' data-dependent properties can be initialised.
        /// This event only applies when the logbook is visible, so the list is repopulated every time the tab is selected.
        /// </summary>
        /// <remarks>Only called once when the containing tab is selected</remarks>
        private void QlLogging_Load(object sender, EventArgs e)
        {
            try
            {
                // The entry and exit diagnostics bracket the whole load; the exit line is written
                // after the finally block, so it is logged even when populating fails.
                Logger.Log("FISTSLogConv.qlLogging_Load", "Diag: entered");

                // The wait cursor is set on the form, the tab control and the tab page so it shows
                // whichever surface the pointer is over; the finally block restores all three.
                Cursor = Cursors.WaitCursor;
                tcConverter.Cursor = Cursors.WaitCursor;
                tabLogging.Cursor = Cursors.WaitCursor;
 
                // Program name, version and entrant callsign are assigned to the logbook control
                // before PopulateQsoList runs.
                qlLogging.ProgramName = Application.ProductName;
                qlLogging.ProgramVersion = Application.ProductVersion;
                qlLogging.EntrantCallsign = GetCallsign();
                // The list is filled only while the control is enabled, and
                // RbLogbook_CheckedChanged sets Enabled from the internal-logbook option.
                if (qlLogging.Enabled)
                {
                    qlLogging.PopulateQsoList();
                }
                
            }

            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                tcConverter.Cursor = Cursors.Default;
                tabLogging.Cursor = Cursors.Default;
            }
            Logger.Log("FISTSLogConv.qlLogging_Load", "Diag: exited");
        }

        /// <summary>
        /// Raised when the control's Enabled property is changed. This occurs when:
        /// -  the user switch logbook sources
        /// The logbook is only repopulated when it is currently visible
        /// </summary>
        /// <remarks>This is called after TabControl.SelectedIndexChanged if the logbook tab is selected</remarks>
        private void QlLogging_EnabledChanged(object sender, EventArgs e)
        {
            try
            {
                // Repopulation is skipped while any other tab is selected. The wait cursor is set
                // only inside this branch, but the finally block resets it on every path.
                if (tcConverter.SelectedTab == tabLogging)
                {
                    Cursor = Cursors.WaitCursor;
                    qlLogging.PopulateQsoList();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        #region Settings radio button handler

        /// <summary>
        /// Called when the radio button state is set
        /// </summary>
        /// <remarks>Also called directly from Designer-created code</remarks>
        private void RbLogbook_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // This one Checked value decides the whole setup: whether the logging tab is
                // present, whether the logbook control is enabled, whether the file selector is
                // disabled, and the value saved to settings.
                bool userLogbook = rbLogbookInternal.Checked;

                // The Logging tab is only shown when the user local logbook is used
                if (userLogbook)
                {
                    // The Contains checks make adding and removing the tab idempotent, so repeated
                    // calls with the same state do not add a duplicate tab or fail on removal.
                    if (!tcConverter.TabPages.Contains(tabLogging))
                    {
                        tcConverter.TabPages.Add(tabLogging);
                    }
                }
                else
                {
                    if (tcConverter.TabPages.Contains(tabLogging))
                    {
                        tcConverter.TabPages.Remove(tabLogging);
                    }
                }

                // Changing Enabled raises the control's EnabledChanged event;
                // QlLogging_EnabledChanged repopulates the list only when the logging tab is
                // selected.
                qlLogging.Enabled = userLogbook;

                fileSelectorBox1.Enabled = !userLogbook;

                // Save logbook setting
                settings.logbookInternal = userLogbook;
                // The setting is saved at once, so the chosen logbook source persists without any
                // later save step.
                settings.Save();

                // Set form width to accommodate logging controls
                if (userLogbook)
                {
                    if (!tcConverter.TabPages.Contains(tabLogging))
                    {
                        tcConverter.TabPages.Add(tabLogging);
                    }

                    // Ensure form is wide enough to show all columns, as they may have been altered by user
                    QsoLogbook.ColumnLayout layout = (QsoLogging.LoggingSettings.Default.DefaultQsoFieldOrder == (int)QsoLogbook.ColumnLayout.G4yvm) ?
                    QsoLogbook.ColumnLayout.G4yvm : QsoLogbook.ColumnLayout.Standard;

                    // The layout is G4yvm only when the stored default field order equals that
                    // enum value; any other stored number uses Standard. The form is widened to
                    // the matching default width but never narrowed. For example, a width of 900
                    // with 1100 required becomes 1100, while a width of 1200 is left unchanged.
                    int w = layout == QsoLogbook.ColumnLayout.Standard ? defaultSizeLogbookStandard.Width : defaultSizeLogbookG4yvm.Width;
                    if (this.Width < w) this.Width = w;
                }

                // In case form is not yet initialised
                EnableConvertButtons();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        #endregion

        #endregion User Logbook

        #region FISTS Awards list handling

        /// <summary>
        /// Copies list contents (all or selected) to the clipboard
        /// </summary>
        private void TsmiFistsAwardsListCopy_Click(object sender, EventArgs e)
        {
            // Copies the selected rows, plus the header line, through
            // FistsAwardsListCopyToClipboard.
            FistsAwardsListCopyToClipboard();
        }

        private void TsmiFistsAwardsListSelectAll_Click(object sender, EventArgs e)
        {
            // Selects every row so a following copy includes the whole list.
            FistsAwardsListSelectAll();
        }

        #region Handling methods for above GUI event handlers

        /// <summary>
        /// Selects all list items
        /// </summary>
        private void FistsAwardsListSelectAll()
        {
            // BeginUpdate and EndUpdate suspend repainting while each item is selected; items that
            // are already selected are not touched.
            lvwFistsAwardsList.BeginUpdate();
            foreach (ListViewItem li in lvwFistsAwardsList.Items)
            {
                if (!li.Selected)
                {
                    li.Selected = true;
                }
            }
            lvwFistsAwardsList.EndUpdate();
        }

        /// <summary>
        /// Copies FISTS awards to the clipboard so they can be pasted into a spreadsheet.
        /// </summary>
        private void FistsAwardsListCopyToClipboard()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // The initial capacity assumes about 256 characters per selected row. For example,
                // 10 selected rows reserve 2560 characters, and the builder grows if the text is
                // longer.
                System.Text.StringBuilder sb = new StringBuilder(lvwFistsAwardsList.SelectedItems.Count * 256);

                bool displayUtc = Utilities.DisplayUtc;

                // Copy column headers
                bool first = true;
                // columnIds stores each column's Tag as a FistsAwardsListColumnId in column order,
                // so each row's subitems can be matched to a column by position. Every column
                // header must carry such a tag for the cast to succeed.
                FistsAwardsListColumnId[] columnIds = new FistsAwardsListColumnId[lvwFistsAwardsList.Columns.Count];
                int i = 0;
                foreach (ColumnHeader ch in lvwFistsAwardsList.Columns)
                {
                    if (!first)
                    {
                        sb.Append('\t');
                    }
                    else
                    {
                        first = false;
                    }
                    sb.Append(ch.Text);
                    columnIds[i++] = (FistsAwardsListColumnId)ch.Tag;
                }
                sb.Append("\r\n");

                // Copy column subitems
                foreach (FistsAwardListViewItem li in lvwFistsAwardsList.Items)
                {
                    // Only selected rows are written; with nothing selected, the clipboard
                    // receives just the header line.
                    if (li.Selected)
                    {
                        i = 0;
                        first = true;
                        // Subitem position i indexes columnIds, so a row must not have more
                        // subitems than the list has columns.
                        foreach (ListViewItem.ListViewSubItem si in li.SubItems)
                        {
                            if (!first)
                            {
                                sb.Append('\t');
                            }
                            else
                            {
                                first = false;
                            }

                            string s;
                            switch (columnIds[i])
                            {
                                // The completion date is rebuilt from the award's DateAchieved
                                // rather than the displayed text. It is formatted yyyy/MM/dd
                                // either as stored or converted with ToLocalTime, depending on
                                // Utilities.DisplayUtc. A missing award or DateTime.MinValue gives
                                // an empty cell.
                                case FistsAwardsListColumnId.CompletedOn:
                                    if (li.Award != null && li.Award.DateAchieved != DateTime.MinValue)
                                    {
                                        s = displayUtc ? li.Award.DateAchieved.ToString("yyyy/MM/dd") : li.Award.DateAchieved.ToLocalTime().ToString("yyyy/MM/dd");
                                    }
                                    else
                                    {
                                        s = string.Empty;
                                    }
                                    break;

                                default:
                                    s = si.Text;
                                    break;
                            }

                            // Tabs and line breaks are removed from each cell so that, when pasted
                            // into a spreadsheet, every cell stays in its column and every row
                            // stays on one line. For example, "a\tb" becomes "ab".
                            sb.Append(s.Replace("\t", "").Replace("\r", "").Replace("\n", ""));
                            i++;
                        }
                        sb.Append("\r\n");
                    }
                }

                Clipboard.Clear();
                // With copy set to true, the text remains on the clipboard after the program
                // exits. If the clipboard is busy, the call retries twice with a 100 ms delay.
                Clipboard.SetDataObject(sb.ToString(), true, 2, 100);
            }
            finally
            {
                // There is no catch block, so any exception reaches the caller after the cursor is
                // restored.
                Cursor = Cursors.Default;
            }
        }
        #endregion

        #endregion FISTS Awards

        #endregion Event Handlers

        #region Event Handlers (non-designer)

        private void FISTSLogConv_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Layout is saved only once initialized is set. Errors are logged with Log2,
                // without a message box, because the form is closing.
                if (initialized) SaveLayout();
                qlLogging.FormClosed();
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void PbLogo_MouseEnter(object sender, EventArgs e)
        {
            // The hand cursor marks the logo as clickable; MouseLeave restores the default cursor.
            Cursor = Cursors.Hand;
        }

        private void PbLogo_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void PbLogo_Click(object sender, EventArgs e)
        {
            Utilities.OpenBrowserWindow(string.Empty);
        }

        private void BtnCabrillo_Click(object sender, EventArgs e)
        {
            MessageReporting messageReporting = new MessageReporting(MessageReporting.ReportType.Activity);
            FistsActivity fistsActivity = null;

            int year = dateTimePicker.Value.Year;

            try
            {
                // Ensure member list has been loaded by Convert method
                DateTime dt = Callsign.LoadFistsLookup();
                if (dt == DateTime.MinValue)
                {
                    statusBar.Text = "";
                }
                else
                {
                    statusDate.Text = "Member list " + dt.ToLongDateString();
                    statusBar.Refresh();
                }
            }
            catch (Exception ex)
            {
                // Inform user that member list format is invalid or file is missing
                Logger.Log("btnCabrillo_Click", ex);
                MessageBox.Show("Unable to read member list: " + Utilities.FistsMembersPath + "\r\n\r\n" + ex.Message, "Unable to Read Member List", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            RsgbContest rsgbContest = null;
            FistsActivityResultSet resultSet;
            // Both fistsActivity and rsgbContest are still null here. The modal report dialog is
            // shown before the entry window, and the entry window opens only when the conversion
            // produced a result set.
            ConvertToRsgbCcCabrillo(fistsActivity, messageReporting, out resultSet);
            messageReporting.ShowDialog();
            if (resultSet != null)
            {
                FistsActivityCreateEntry fistsActivityCreateEntry = new FistsActivityCreateEntry(
                    resultSet, resultSet.Title, resultSet.EntryUrl, fistsActivity, rsgbContest, dateTimePicker.Value);
                fistsActivityCreateEntry.Show();
            }
        }

        /// <summary>
        /// Converts the log to an RSGB 80m Club Championship Cabrillo submission. The resultSet
        /// parameter receives a FistsActivityResultSet object representing the new content.
        /// </summary>
        /// <param name="a">Activity the submission relates to</param>
        /// <param name="reporter">Reporter object which enables progress to be reported async-safe in real time</param>
        /// <param name="entry">Result set of the converted entry</param>
        private void ConvertToRsgbCcCabrillo(FistsActivity a, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // The contest, session times, categories and entrant details are fixed values here.
            // Only the entrant callsign and the log table come from the form.
            RsgbCcCabrilloConverter cab = new RsgbCcCabrilloConverter();
            DateTime start                  = new DateTime(2015, 06, 28, 09, 00, 00);
            DateTime end                    = new DateTime(2015, 06, 28, 12, 00, 00);
            RsgbHfContest contest           = new RsgbHfContest()
            {
                ContestId                       = RsgbHfContestId.Rsgb80mClubChampionship2012,
                Title                           = "RSGB 80m Club Championship 2012",
            };
            
            RsgbHfContestInstance instance = new RsgbHfContestInstance()
                {
                    CabrilloTitle               = "RSGB-80M-CC",
                    Contest                     = contest,
                    Start                       = start,
                    End                         = end,
                    OperatorCategory            = RsgbHfContestOperatorCategory.SingleOp,
                    ModeCategory                = RsgbHfContestModeCategory.Cw,
                    PowerCategory               = RsgbHfContestPowerCategory.Qrp,
                    Bands                       = new string[] { "80m" },
                    Club                        = "Stockport RS",
                    Name                        = "Sam Taylor",
                    Address                     = new string[] { "zqz"},
                    Soapbox                     = new string[] { " " },
                    EntrantCallsign             = GetCallsign().ToString(),
                };
            // The converter writes the converted entry into the out parameter; progress and
            // messages go through reporter.
            cab.Convert(GetCallsign(), GetTable(true), reporter, instance, out entry);
        }

 
        public void RunAwards()
        {
            // The awards tab is selected, refreshed and given a DoEvents pass before the click.
            // PerformClick raises Click only when the button can be selected, which requires it to
            // be on a visible tab. The button's Click handlers then run synchronously on this
            // thread.
            this.tcConverter.SelectedTab = tabFISTSAwards;
            this.tabFISTSAwards.Refresh();
            Application.DoEvents();
            this.btnFistsAwardsCheckAwards.PerformClick();
        }


        #region Activity calendar

        public bool EnableEnterActivityMenuItem(object tsmi, out DateTime activityYearMonth)
        {
            // The activity key is the menu item's name after a fixed-length prefix; for example, a
            // name of the prefix followed by FistsLadder gives "FistsLadder". The key must match
            // one of the case labels below, or an ApplicationException is thrown. The method
            // returns true when the relevant session's last entry date is today or later,
            // comparing UTC dates.
            string activityKey = ((ToolStripMenuItem)tsmi).Name.Substring(tsmiEnterActivityPrefixLength);

            DateTime now = DateTime.UtcNow.Date;
            DateTime last = DateTime.MinValue;
            bool prevMonth = false;

            // Date time when activity is available for entry
            switch (activityKey)
            {
                // Contest Type A activities - these occur monthly
                //
                case "FistsSprint":
                // For both sprint keys, prevMonth is computed but the method returns false with
                // DateTime.MinValue, so these keys are never offered.
                case "FistsSprintQrs":
                    // If this is one of the three-month period months (Mar/Jun/Aug/Nov) set prevMonth true 
                    switch (now.Month)
                    {
                        case (int)FISTSLogConv.Month.Mar:
                        case (int)FISTSLogConv.Month.Jun:
                        case (int)FISTSLogConv.Month.Aug:
                        case (int)FISTSLogConv.Month.Nov:
                            prevMonth = true;
                            break;
                    }
                    activityYearMonth = DateTime.MinValue;
                    return false;

                // Contest Type B activities - these occur once a year
                //
                case "FistsG3zqsStraightKey":
                    // Like the sprints, this key returns false with DateTime.MinValue, whatever
                    // the month.
                    prevMonth = now.Month == (int)FISTSLogConv.Month.Oct;
                    activityYearMonth = DateTime.MinValue;
                    return false;

                // Contest Type C activities - activities for which entry is allowed in early part of following month
                //
                case "FistsLadder":
                    // For these keys, last month's activity stays open for the first 7 days of the
                    // new month. For example, on 5 March the February activity is looked up, and
                    // on 8 March the March one. FistsFifthSundays extends this to 10 days.
                    prevMonth = now.Day <= 7;
                    break;
                case "FistsFifthSundays":
                    prevMonth = now.Day <= 10;
                    break;
                case "FistsExchangeYourAgeWeek":
                    prevMonth = false;
                    break;
                case "FistsWinYearbook":
                    prevMonth = now.Day <= 7;
                    break;
                case "FistsWinRogerSoFar":
                    prevMonth = now.Day <= 7;
                    break;
                case "FistsTopGun":
                    prevMonth = now.Day <= 7;
                    break;
                case "FistsEuropeanTour":
                    prevMonth = now.Day <= 7;
                    break;
                case "FistsG0aydMemorial":
                    prevMonth = now.Day <= 7;
                    break;
                case "FistsCallThatAnAerial":
                    prevMonth = now.Day <= 7;
                    break;
                case "FistsBonfireNightValves":
                    prevMonth = now.Day <= 7;
                    break;
                case "FistsBugKeyWeek":
                    prevMonth = now.Day <= 7;
                    break;
                case "FistsThreeHourSprint":
                    prevMonth = now.Day <= 7;
                    break;
                case "FistsWordSearchCrossword":
                    prevMonth = now.Day <= 7;
                    break;
                case "FistsMechanicalKey24HourSprints":
                    // These keys depend on the month, not the day: in July, August or September
                    // the previous month's activity is always looked up.
                    prevMonth = (now.Month == (int)FISTSLogConv.Month.Jul || now.Month == (int)FISTSLogConv.Month.Aug) ||
                                 now.Month == (int)FISTSLogConv.Month.Sep;
                    break;
                case "FistsStraightKey24HourSprints":
                    prevMonth = (now.Month == (int)FISTSLogConv.Month.Jul || now.Month == (int)FISTSLogConv.Month.Aug) ||
                                 now.Month == (int)FISTSLogConv.Month.Sep;
                    break;
                case "FistsBugKey24HourSprints":
                    prevMonth = (now.Month == (int)FISTSLogConv.Month.Aug || now.Month == (int)FISTSLogConv.Month.Sep) ||
                                 now.Month == (int)FISTSLogConv.Month.Oct;
                    break;

                // Contest Type D activities - activities for which entry is allowed only in current month
                //
                case "FistsMechanicalKeyDays":
                    prevMonth = false;
                    break;
                case "FistsTwoMetre":
                    // Only September and December look back a month for this key.
                    prevMonth = now.Month == (int)FISTSLogConv.Month.Sep || now.Month == (int)FISTSLogConv.Month.Dec;
                    break;
                case "FistsAccuracyChallenge":
                    prevMonth = now.Month == (int)FISTSLogConv.Month.Oct;
                    break;
                case "FistsListenForLearners":
                    prevMonth = now.Month == (int)FISTSLogConv.Month.Oct;
                    break;
                case "FistsWordSearch":
                    // This key always looks up the previous month's activity.
                    prevMonth = true; // this can occur "every month"
                    break;

                // Contest Type E activities - seasonal activities with limited time period
                //
                case "FistsStraightKeyWeek":
                    prevMonth = false;
                    break;
                case "FistsWinterWarmer":
                    prevMonth = false;
                    break;
                case "FistsBigBen":
                    prevMonth = false; // At 1100 on armistice Sunday
                    break;
                case "FistsWhat3Words":
                    prevMonth = false; // On remembrance Sunday
                    break;
                case "FistsDunkirkMemorial":
                    prevMonth = false; // At 1600 on Dunkirk day - Thursday 31st May 
                    break;
                case "FistsAnniversary":
                    // These two keys use the same 7-day carry-over rule as the Type C activities.
                    prevMonth = now.Day <= 7; // Saturday and Sunday around 16th January 
                    break;
                case "FistsChadburnCup":
                    prevMonth = now.Day <= 7; // Weekend containing 3rd Saturday in January 
                    break;
                case "FistsRoyalPlatinumJubilee":
                    prevMonth = false; // 2 day window commencing Jan 29td 2022
                    break;

                // EUCW activities

                case "EucwQrsWeek":
                    // This key looks back a month only in May.
                    prevMonth = now.Month == (int)FISTSLogConv.Month.May;
                    break;

                case "EucwSnakesAndLadders":
                    prevMonth = now.Day <= 7;
                    break;

                default:
                    // An unknown key throws, so a menu item whose name does not match a case label
                    // cannot be evaluated.
                    throw new ApplicationException("FISTSLogConv.EnableEnterActivityMenuItem: Unrecognised activity key: " + activityKey);
                    
            }

            // Set the activity date to be the winning month
            activityYearMonth = prevMonth ? now.AddMonths(-1) : now;

            // Search for an activity for the current month and year
            FistsActivity activity = calendar.GetActivity(activityKey, activityYearMonth.Year, Utilities.Development);

            // If activity found,  offer the activity if the current date is in the activity date window
            ActivitySession session = null;
            // The calendar is searched by key and by the year of the chosen month. When prevMonth
            // is set in January, AddMonths(-1) moves to December of the previous year, so that
            // year's calendar is used. If no activity is found, last stays DateTime.MinValue and
            // the result is false.
            if (activity != null)
            {
                switch (activityKey)
                {
                    // FistsLadder uses the activity's first session and computes the last entry
                    // date for the chosen year and month. Other keys use the first session
                    // scheduled in that month; if there is none, the result is false.
                    case "FistsLadder":
                        session = activity.Sessions[0];
                        break;

                    default:
                        List<ActivitySession> sessions = activity.GetActivitySessionsForMonth(activityYearMonth.Month);
                        if (sessions.Count > 0)
                        {
                            session = sessions[0];
                        }
                        break;
                }

                if (session != null)
                {
                    if (activityKey == "FistsLadder")
                    {
                        last = session.GetLastEntryDateForRepeatingActivity(activityYearMonth.Year, activityYearMonth.Month);
                    }
                    else
                    {
                        last = session.GetLastEntryDate();
                    }
                }
            }

            // The comparison is inclusive, so an entry window that closes today still enables the
            // item.
            return last >= now;
        }

        public void EnterActivity(object tsmi)
        {
            // The menu item's Tag is unboxed as a DateTime, so it must hold one. Controls.Find
            // searches child controls recursively for a control named after the key; the first
            // match must be a DCRadioButton, and indexing throws if none exists.
            ToolStripMenuItem mi = (ToolStripMenuItem)tsmi;
            string activityKey = mi.Name.Substring(tsmiEnterActivityPrefixLength);

            DateTime dt = (DateTime)mi.Tag;
            DCRadioButton rb = (DCRadioButton)this.Controls.Find(activityKey, true)[0];
            // The order matters: the activities tab is selected and the date set before the radio
            // button is clicked. The tab is then refreshed and messages pumped before the
            // create-entry button is clicked.
            this.tcConverter.SelectedTab = tabFISTSActivities;
            this.dateTimePicker.Value = dt;
            rb.PerformClick();
            this.tabFISTSActivities.Refresh();
            Application.DoEvents();
            this.btnFistsActivityCreateEntry.PerformClick();
        }


        #endregion Activity calendar

        #region General QTH tab


        private void BtnReview_Click(object sender, EventArgs e)
        {
            // The using block disposes the review dialog after the modal ShowDialog returns.
            using (DxccReview dxccReview = new DxccReview(GetTable(false), null))
            {
                dxccReview.ShowDialog(this);
            }
        }


        #endregion General QTH tab

        #region Callsign checklist

        /// <summary>
        /// Create checklist for entered callsign either from internal user logbook or from an
        /// ADIF file
        /// </summary>
        private void BtnCreateChecklist_Click(object sender, EventArgs e)
        {
            try
            {
                // Returning here still runs the finally block, which re-enables the controls and
                // sets the "Completed" status.
                if (!initialized)
                    return;

                Cursor = Cursors.WaitCursor;
                // Errors while saving settings, reloading the member list or saving cover sheets
                // are swallowed, so checklist creation still proceeds.
                try
                {
                    SaveSettings();
                    CheckPendingMemberListReload();
                    if (rsgbVhfContestsTabInitialized)
                    {
                        SaveRsgbVhfContestCoverSheets();
                    }
                }
                catch
                {
                }

                SetStatus("Creating checklist ...");

                statusBar.Refresh();

                // The group box and button are disabled, and the button repainted, before the
                // conversion runs on the UI thread, so the disabled state is visible and the
                // button cannot be clicked again meanwhile.
                gbCallsignChecklist.Enabled = false;
                BtnCreateChecklist.Enabled = false;
                BtnCreateChecklist.Refresh();

                MessageReporting messageReporting = new MessageReporting(MessageReporting.ReportType.Activity);
                FistsActivityResultSet resultSet;
                ConvertToCallsignChecklist(messageReporting, out resultSet);
                messageReporting.ShowDialog();
                FistsActivity fistsActivity = null;
                RsgbContest rsgbContest = null;
                // The entry window is built from the result set with no null check; any exception
                // from this point is caught and logged with Log2.
                FistsActivityCreateEntry fistsActivityCreateEntry = new FistsActivityCreateEntry(
                    resultSet, resultSet.Title, resultSet.EntryUrl, fistsActivity, rsgbContest, dateTimePicker.Value);
                fistsActivityCreateEntry.Show();
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
            finally
            {
                BtnCreateChecklist.Enabled = true;
                gbCallsignChecklist.Enabled = true;
                Cursor = Cursors.Default;

                // The status reports completion on every path through the handler, including
                // errors and the early return.
                SetStatus("Completed " + BtnCreateChecklist.Text);
            }
        }
        #endregion Callsign checklist

        #region Snakes and ladders checklist
        private void BtnCreateSnakesAndLaddersCountryList_Click(object sender, EventArgs e)
        {
        }
        #endregion Snakes and ladders checklist

        #endregion Event handlers (non-designer)

        #region Background worker callbacks

        /// <summary>
        /// Forked version check background operation
        /// </summary>
        /// <remarks>Sets the version information as the result of the operation</remarks>
        private void BgwVersionCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker thread, so it touches no controls and passes its result
            // through e.Result. If the service call throws, the exception is logged and Result
            // stays null, so the completion handler does nothing.
            try
            {
                QuavaVan.PublicService.PublicService ps = Utilities.GetPublicService();
                string s, ud;
                DateTime dt;
                s = ps.GetFlcVersionInfo3(out ud, out dt, out string urlAdifSpecification);
                e.Result = new Utilities.ProgramVersionInfo(s, dt, ud, urlAdifSpecification);
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Forked version check background operation has completed, pass flow of control to an asynchronous method
        /// </summary>
        private void BgwVersionCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // RunWorkerCompleted runs on the UI thread, so the version dialog can be created
                // here.
                if (e.Error != null)
                {
                    Logger.Log2(e.Error);
                }
                else if (!e.Cancelled && e.Result != null)
                {
                    Utilities.ProgramVersionInfo pviHave = (Utilities.ProgramVersionInfo)e.Result;
                    Utilities.ProgramVersionInfo pviAvailable =
                        new Utilities.ProgramVersionInfo(
                            Application.ProductVersion, DateTime.MinValue, string.Empty, string.Empty);

                    // pviHave holds the service's version info and pviAvailable the running
                    // program's version. The dialog is shown only when Compare returns a positive
                    // value and ShowNewProgramVersion agrees for the listed features. It is
                    // non-modal and placed at the form's location.
                    if (pviHave.Compare(pviAvailable) > 00 && Utilities.ShowNewProgramVersion(pviHave.UpdatedFeatures))
                    {
                        NewVersionDetails nvd = new NewVersionDetails(pviHave, false) { Location = this.Location };
                        nvd.Show(); // Non-modal

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }
        #endregion Background worker callbacks
        #region FISTS Awards

        private void TxtMyGridSquare_TextChanged(object sender, EventArgs e)
        {
            try
            {

            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        #endregion FISTS Awards

        #region Properties
        #region Upgrade properties

        /// <summary>
        /// Returns true if the Upgrade method is currently in progress
        /// </summary>
        private bool UpgradeMethodInProgress { get; set; }

        public bool IsUpgrade
        {
            get
            {
                if (!_isUpgrade.HasValue)
                {
                    // The value is computed once from settings.Version: zero or below counts as an
                    // upgrade. It is then cached in _isUpgrade, so later changes to
                    // settings.Version do not affect it.
                    _isUpgrade = settings.Version <= 0;
                }
                return  _isUpgrade.Value;
            }
        }
        #endregion Upgrade properties
        #endregion Properties
    }
}
