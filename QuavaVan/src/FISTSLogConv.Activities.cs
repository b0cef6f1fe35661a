/*
 * Builds a club-activity entry from the user's logbook for the activity chosen on the form. The
 * create-entry button handler checks that an enabled activity option is checked, saves settings
 * and other pending state, then runs ConvertToFormat under a wait cursor and restores the button,
 * cursor and status afterwards. ConvertToFormat reloads the member list, picks the activity from
 * the checked radio button or from the RSGB VHF contest tab, looks up that year's details through
 * GetActivity and passes control to the matching ConvertTo method. Each ConvertTo method derives
 * its period from dateTimePicker, builds a converter and fills the out entry, or sets it to null
 * when no logbook table is available. ConvertToFormat then opens either a submit window or a
 * create-entry window for the result.
 */
using System;
using ControlLibrary;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace QuavaVan
{
    public partial class FISTSLogConv : System.Windows.Forms.Form
    {
        #region Event handlers

        /// <summary>
        /// Handles the create-entry button. Two separate try blocks are used so that the early
        /// return for "nothing selected" happens before the wait cursor is set and before the
        /// finally block runs. If no option is selected, the cursor, button state and status text
        /// are left as they were.
        /// </summary>
        private void BtnFistsActivityCreateEntry_Click(object sender, System.EventArgs e)
        {
            // An exception from the selection check is only logged, and execution falls through to
            // the conversion below as if an option had been selected.
            try
            {
                // Make sure something is actually selected, in case a tiddler has decided to enable button when nothing is selected
                var somethingSelected = false;
                // The foreach casts each item in activityOptionButtons to DCRadioButton. An item
                // of another type throws InvalidCastException, which the catch below logs.
                foreach(DCRadioButton option in activityOptionButtons)
                {
                    // An option counts only when it is both checked and enabled, so a checked but
                    // disabled option does not start a conversion.
                    if(option.Checked && option.Enabled)
                    {
                        somethingSelected = true;
                        break;
                    }
                }
                // Returning here skips the second try entirely, including its finally, so the
                // cursor and status text are not changed.
                if(!somethingSelected) return;
            }
            catch(System.Exception ex)
            {
                Logger.Log("FISTSLogConv.btnFistsActivityCreateEntry_Click", ex);
            }

            try
            {
                // The wait cursor is set before the saves so it covers both the saving and the
                // conversion. The finally block puts the default cursor back even when an
                // exception is thrown.
                Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // Save settings before running conversion
                try
                {
                    // Saving happens first so the conversion and the windows it opens work from
                    // the values now on the form. Any failure in these three calls is swallowed by
                    // the empty catch, and the conversion still runs.
                    SaveSettings();
                    CheckPendingMemberListReload();
                    // The RSGB VHF cover sheets are saved only after that tab has been
                    // initialized, presumably because its controls hold nothing worth saving
                    // before then.
                    if(rsgbVhfContestsTabInitialized)
                    {
                        SaveRsgbVhfContestCoverSheets();
                    }
                }
                catch
                {
                }

                // Do the conversion
                SetStatus("Creating report ...");
                // ConvertToFormat runs synchronously on the UI thread, so the status text and the
                // disabled button are repainted explicitly here. Otherwise the new state might not
                // appear until the conversion finishes.
                statusBar.Refresh();
                // The button stays disabled while the conversion runs. EnableConvertButtons in the
                // finally block turns it back on whether the conversion succeeds or throws.
                btnFistsActivityCreateEntry.Enabled = false;
                btnFistsActivityCreateEntry.Refresh();
                ConvertToFormat();
            }
            catch(System.Exception ex)
            {
                // Exceptions from the conversion go to Logger.Log2Box, and the finally block still
                // runs afterwards.
                Logger.Log2Box(ex);
            }
            finally
            {
                // Reenable convert button
                EnableConvertButtons();

                // Return to normal cursor
                Cursor = System.Windows.Forms.Cursors.Default;
                // This runs in finally, so the status reads "Completed" followed by the button
                // caption even when the conversion threw or produced no entry.
                SetStatus("Completed " + btnFistsActivityCreateEntry.Text);
            }
        }

        #endregion

        #region Support

        /// <summary>
        /// Looks up the calendar definition of the activity named by key for yearNumber and always
        /// returns a placeholder result set through entry. Callers run their converter only when
        /// the returned activity is non-null; that converter's out parameter then replaces the
        /// placeholder. When the activity is null, the placeholder reaches the user unchanged and
        /// carries the explanatory text.
        /// </summary>
        private FistsActivity GetActivity(string key, int yearNumber, out FistsActivityResultSet entry)
        {
            // Utilities.Development is passed through to the calendar lookup alongside the key and
            // year. The lookup may return null, for example when the activity has no definition
            // for the chosen year.
            FistsActivity activity = Utilities.Calendar.GetActivity(key, yearNumber, Utilities.Development);
            // The fourth argument is empty when the activity was found. Otherwise it reads "No
            // details available for <group title> in <year>", and the group title comes from a
            // second calendar lookup on the same key. Both numeric arguments are -1 in either
            // case.
            entry = new FistsActivityResultSet(ActivityClass.FistsActivity, "Unknown Activity", "webmaster@cwclub.example",
                activity == null ? "No details available for " + Utilities.Calendar.GetActivityGroup(key).Title + " in " + yearNumber.ToString() : "", -1, -1);
            return activity;
        }

        /// <summary>
        /// Runs one conversion for the current form state and shows its result. The steps are:
        /// reload the member list, select a converter from the active tab or checked radio button,
        /// then open a window for the resulting entry. The radio buttons are tested in a fixed
        /// order and only the first checked one is used. A null entry, produced when a converter
        /// gets no logbook table, means no window is opened.
        /// </summary>
        private void ConvertToFormat()
        {
            // Get message reporter
            MessageReporting reporter = new MessageReporting(MessageReporting.ReportType.Activity);

            // The currently selected activity
            FistsActivity activity = null;

            // Selected year for summary
            int yearNumber = dateTimePicker.Value.Year;

            // Load member list
            try
            {
                // LoadFistsLookup returns the member list's date, and DateTime.MinValue is treated
                // as having no date to show.
                System.DateTime Date = Callsign.LoadFistsLookup();
                if(Date == DateTime.MinValue)
                {
                    // In this branch the main status bar text is cleared and statusDate is left
                    // unchanged.
                    statusBar.Text = "";
                }
                else
                {
                    // ToLongDateString formats the date using the current culture's long date
                    // pattern.
                    statusDate.Text = "Member list " + Date.ToLongDateString();
                    // Forces a repaint so the member list date is visible before the synchronous
                    // conversion below starts.
                    statusBar.Refresh();
                }
            }
            catch(System.Exception ex)
            {
                // A failure to read the member list is logged and reported in a message box, but
                // the method carries on with the conversion afterwards.
                Logger.Log("ConvertToFormat", ex);
                // The message shows the configured member list path and the exception text so the
                // user can find the file that could not be read.
                System.Windows.Forms.MessageBox.Show("Unable to read member list: " + Utilities.FistsMembersPath + "\r\n\r\n" + ex.Message, "Unable to Read Member List", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }

            // Switch on the type
            RsgbContest rsgbContest = null;
            // entry remains null only if a converter sets it that way. Every branch below either
            // calls GetActivity, which always assigns a placeholder, or assigns a placeholder
            // directly, or calls ConvertToRsgbVhfContest.
            FistsActivityResultSet entry = null;
            // The RSGB VHF contest tab converts its contest. Every other tab is driven by the
            // activity radio buttons below.
            if(tcConverter.SelectedTab == tabRsgbVhfContests)
            {
                // On this tab, activity stays null, so the result always goes to the create-entry
                // window below together with rsgbContest.
                ConvertToRsgbVhfContest(reporter, out rsgbContest, out entry);
            }
            else
            {
                // Each branch follows the same pattern. GetActivity supplies a placeholder entry;
                // if the activity exists for the chosen year, the converter overwrites entry
                // through its out parameter. For example, with FistsLadder checked and no ladder
                // defined for the year, the "No details available" placeholder is shown in the
                // create-entry window with a null activity.
                if(FistsLadder.Checked)
                {
                    // The string key passed to GetActivity must match the calendar's key for this
                    // activity. The same string also appears in the summary list further down.
                    activity = GetActivity("FistsLadder", yearNumber, out entry);
                    if(activity != null) ConvertToLadder(activity, reporter, out entry);
                }
                else
                if(FistsExchangeYourAgeWeek.Checked)
                {
                    activity = GetActivity("FistsExchangeYourAgeWeek", yearNumber, out entry);
                    if(activity != null) ConvertToExchangeYourAgeWeek(activity, reporter, out entry);
                }
                else
                if(FistsWinYearbook.Checked)
                {
                    activity = GetActivity("FistsWinYearbook", yearNumber, out entry);
                    if(activity != null) ConvertToWinYearbook(activity, reporter, out entry);
                }
                else
                if(FistsWinRogerSoFar.Checked)
                {
                    activity = GetActivity("FistsWinRogerSoFar", yearNumber, out entry);
                    if(activity != null) ConvertToWinRogerSoFar(activity, reporter, out entry);
                }
                else
                if(FistsTopGun.Checked)
                {
                    activity = GetActivity("FistsTopGun", yearNumber, out entry);
                    if(activity != null) ConvertToTopGun(activity, reporter, out entry);
                }
                else
                if(FistsEuropeanTour.Checked)
                {
                    activity = GetActivity("FistsEuropeanTour", yearNumber, out entry);
                    if(activity != null) ConvertToEuropeanTour(activity, reporter, out entry);
                }
                else
                if(FistsG0aydMemorial.Checked)
                {
                    activity = GetActivity("FistsG0aydMemorial", yearNumber, out entry);
                    if(activity != null) ConvertToG0aydMemorial(activity, reporter, out entry);
                }
                else
                if(FistsCallThatAnAerial.Checked)
                {
                    activity = GetActivity("FistsCallThatAnAerial", yearNumber, out entry);
                    if(activity != null) ConvertToCallThatAnAerial(activity, reporter, out entry);
                }
                else
                if(FistsBonfireNightValves.Checked)
                {
                    activity = GetActivity("FistsBonfireNightValves", yearNumber, out entry);
                    if(activity != null) ConvertToBonfireNightValves(activity, reporter, out entry);
                }
                else
                if(FistsBugKeyWeek.Checked)
                {
                    activity = GetActivity("FistsBugKeyWeek", yearNumber, out entry);
                    if(activity != null) ConvertToBugKeyWeek(activity, reporter, out entry);
                }
                else
                if(FistsThreeHourSprint.Checked)
                {
                    activity = GetActivity("FistsThreeHourSprint", yearNumber, out entry);
                    if(activity != null) ConvertToThreeHourSprint(activity, reporter, out entry);
                }
                else
                if(FistsWordSearchCrossword.Checked)
                {
                    activity = GetActivity("FistsWordSearchCrossword", yearNumber, out entry);
                    if(activity != null) ConvertToWordSearchCrossword(activity, reporter, out entry);
                }
                else
                if(FistsMechanicalKey24HourSprints.Checked)
                {
                    activity = GetActivity("FistsMechanicalKey24HourSprints", yearNumber, out entry);
                    if(activity != null) ConvertToMechanicalKey24HourSprints(activity, reporter, out entry);
                }
                else
                if(FistsStraightKey24HourSprints.Checked)
                {
                    activity = GetActivity("FistsStraightKey24HourSprints", yearNumber, out entry);
                    if(activity != null) ConvertToStraightKey24HourSprints(activity, reporter, out entry);
                }
                else
                if(FistsBugKey24HourSprints.Checked)
                {
                    activity = GetActivity("FistsBugKey24HourSprints", yearNumber, out entry);
                    if(activity != null) ConvertToBugKey24HourSprints(activity, reporter, out entry);
                }
                else
                if(FistsMechanicalKeyDays.Checked)
                {
                    activity = GetActivity("FistsMechanicalKeyDays", yearNumber, out entry);
                    if(activity != null) ConvertToMechanicalKeyDays(activity, reporter, out entry);
                }
                else
                if(FistsAccuracyChallenge.Checked)
                {
                    activity = GetActivity("FistsAccuracyChallenge", yearNumber, out entry);
                    if(activity != null) ConvertToAccuracyChallenge(activity, reporter, out entry);
                }
                else
                if(FistsListenForLearners.Checked)
                {
                    activity = GetActivity("FistsListenForLearners", yearNumber, out entry);
                    if(activity != null) ConvertToListenForLearners(activity, reporter, out entry);
                }
                else
                if(FistsWordSearch.Checked)
                {
                    activity = GetActivity("FistsWordSearch", yearNumber, out entry);
                    if(activity != null) ConvertToWordSearch(activity, reporter, out entry);
                }
                else
                if(FistsWinterSports.Checked)
                {
                    activity = GetActivity("FistsWinterSports", yearNumber, out entry);
                    if(activity != null) ConvertToWinterSports(activity, reporter, out entry);
                }
                else
                if(FistsDunkirkMemorial.Checked)
                {
                    activity = GetActivity("FistsDunkirkMemorial", yearNumber, out entry);
                    if(activity != null) ConvertToDunkirkMemorial(activity, reporter, out entry);
                }
                else
                if(FistsAnniversary.Checked)
                {
                    activity = GetActivity("FistsAnniversary", yearNumber, out entry);
                    if(activity != null) ConvertToAnniversary(activity, reporter, out entry);
                }
                else
                if(FistsChadburnCup.Checked)
                {
                    activity = GetActivity("FistsChadburnCup", yearNumber, out entry);
                    if(activity != null) ConvertToChadburnCup(activity, reporter, out entry);
                }
                else
                if(FistsRoyalPlatinumJubilee.Checked)
                {
                    activity = GetActivity("FistsRoyalPlatinumJubilee", yearNumber, out entry);
                    if(activity != null) ConvertToRoyalPlatinumJubilee(activity, reporter, out entry);
                }
                else
                if(FistsFifthSundays.Checked)
                {
                    activity = GetActivity("FistsFifthSundays", yearNumber, out entry);
                    if(activity != null) ConvertToFifthSundays(activity, reporter, out entry);
                }
                else
                if(FistsInternationalDays.Checked)
                {
                    activity = GetActivity("FistsInternationalDays", yearNumber, out entry);
                    if(activity != null) ConvertToInternationalDays(activity, reporter, out entry);
                }
                else
                if(EucwQrsWeek.Checked)
                {
                    activity = GetActivity("EucwQrsWeek", yearNumber, out entry);
                    if(activity != null) ConvertToEucwQrsWeek(activity, reporter, out entry);
                }
                else
                if(EucwSnakesAndLadders.Checked)
                {
                    activity = GetActivity("EucwSnakesAndLadders", yearNumber, out entry);
                    if(activity != null) ConvertToEucwSnakesAndLadders(activity, reporter, out entry);
                }
                else
                if(FistsStraightKeyWeek.Checked)
                {
                    activity = GetActivity("FistsStraightKeyWeek", yearNumber, out entry);
                    if(activity != null) ConvertToStraightKeyWeek(activity, reporter, out entry);
                }
                else
                if(FistsWinterWarmer.Checked)
                {
                    activity = GetActivity("FistsWinterWarmer", yearNumber, out entry);
                    if(activity != null) ConvertToWinterWarmer(activity, reporter, out entry);
                }
                else
                if(FistsBigBen.Checked)
                {
                    activity = GetActivity("FistsBigBen", yearNumber, out entry);
                    if(activity != null) ConvertToBigBen(activity, reporter, out entry);
                }
                else
                if(FistsWhat3Words.Checked)
                {
                    activity = GetActivity("FistsWhat3Words", yearNumber, out entry);
                    if(activity != null) ConvertToWhat3Words(activity, reporter, out entry);
                }
                else
                if(FistsTwoMetre.Checked)
                {
                    activity = GetActivity("FistsTwoMetre", yearNumber, out entry);
                    if(activity != null) ConvertToTwoMetre(activity, reporter, out entry);
                }
                else
                if(FistsDotDotDash.Checked)
                {
                    activity = GetActivity("FistsDotDotDash", yearNumber, out entry);
                    if(activity != null) ConvertToDotDotDash(activity, reporter, out entry);
                }
                else
                if(FistsSprint.Checked)
                {
                    activity = GetActivity("FistsSprint", yearNumber, out entry);
                    // FistsSprint, FistsSprintQrs and FistsG3zqsStraightKey all use
                    // ConvertToAmericasContest. Only the activity object looked up with each key
                    // tells them apart.
                    if(activity != null) ConvertToAmericasContest(activity, reporter, out entry);
                }
                else
                if(FistsSprintQrs.Checked)
                {
                    activity = GetActivity("FistsSprintQrs", yearNumber, out entry);
                    if(activity != null) ConvertToAmericasContest(activity, reporter, out entry);
                }
                else
                if(FistsG3zqsStraightKey.Checked)
                {
                    activity = GetActivity("FistsG3zqsStraightKey", yearNumber, out entry);
                    if(activity != null) ConvertToAmericasContest(activity, reporter, out entry);
                }
                else
                if(FistsCumulatives.Checked)
                {
                    // FistsCumulatives is the last option tested. If none of the radio buttons are
                    // checked, control reaches the placeholder branch below.
                    activity = GetActivity("FistsCumulatives", yearNumber, out entry);
                    if(activity != null) ConvertToCumulatives(activity, reporter, out entry);
                }
                else
                {
                    // Unknown type
                    // Placeholder for entry so reporter can be reused
                    entry = new FistsActivityResultSet(ActivityClass.FistsActivity, "", "", "", -1, -1);
                }
            }

            // Process entry
            if(entry != null)
            {
                // Show summary of entry
                if(activity != null
                    && (activity.Group.Key == "EucwQrsWeek"
                    || activity.Group.Key == "EucwSnakesAndLadders"
                    || activity.Group.Key == "FistsLadder"
                    || activity.Group.Key == "FistsFifthSundays"
                    || activity.Group.Key == "FistsExchangeYourAgeWeek"
                    || activity.Group.Key == "FistsStraightKeyWeek"
                    || activity.Group.Key == "FistsWinterWarmer"
                    || activity.Group.Key == "FistsBigBen"
                    || activity.Group.Key == "FistsWhat3Words"
                    || activity.Group.Key == "FistsInternationalDays"
                    || activity.Group.Key == "FistsTwoMetre"
                    || activity.Group.Key == "FistsDotDotDash"
                    || activity.Group.Key == "FistsWinYearbook"
                    || activity.Group.Key == "FistsWinRogerSoFar"
                    || activity.Group.Key == "FistsTopGun"
                    || activity.Group.Key == "FistsEuropeanTour"
                    || activity.Group.Key == "FistsG0aydMemorial"
                    || activity.Group.Key == "FistsCallThatAnAerial"
                    || activity.Group.Key == "FistsBonfireNightValves"
                    || activity.Group.Key == "FistsBugKeyWeek"
                    || activity.Group.Key == "FistsThreeHourSprint"
                    || activity.Group.Key == "FistsWordSearchCrossword"
                    || activity.Group.Key == "FistsMechanicalKey24HourSprints"
                    || activity.Group.Key == "FistsStraightKey24HourSprints"
                    || activity.Group.Key == "FistsBugKey24HourSprints"
                    || activity.Group.Key == "FistsMechanicalKeyDays"
                    || activity.Group.Key == "FistsAccuracyChallenge"
                    || activity.Group.Key == "FistsListenForLearners"
                    || activity.Group.Key == "FistsWordSearch"
                    || activity.Group.Key == "FistsWinterSports"
                    || activity.Group.Key == "FistsDunkirkMemorial"
                    || activity.Group.Key == "FistsAnniversary"
                    || activity.Group.Key == "FistsChadburnCup"
                    || activity.Group.Key == "FistsRoyalPlatinumJubilee"
                    || activity.Group.Key == "FistsSprint"
                    || activity.Group.Key == "FistsSprintQrs"
                    || activity.Group.Key == "FistsG3zqsStraightKey"
                    || activity.Group.Key == "FistsCumulatives")
                    )
                {
                    // Reached when activity is non-null and its group key is in the list above;
                    // every key tested in the selection chain also appears in that list. In that
                    // case the submit window receives the reporter itself and shows no reporter
                    // dialog here. The else branch handles a null activity, which happens on the
                    // RSGB tab, when no option is checked, or when GetActivity found nothing for
                    // the year.
                    FistsActivities.FistsActivitySubmitEntry fistsActivitySubmitEntry = new FistsActivities.FistsActivitySubmitEntry(
                        entry, GetCallsign(), activity, reporter, this);
                    // Show is modeless, so ConvertToFormat returns while the submit window stays
                    // open. This form is passed to the window as its last argument.
                    fistsActivitySubmitEntry.Show();
                }
                else
                {
                    // The reporter's messages are shown modally first, and the create-entry window
                    // opens only after that dialog closes.
                    reporter.ShowDialog();
                    // The entry's own Title and EntryUrl are passed alongside it, together with
                    // rsgbContest, which is null unless the RSGB tab produced it, and the selected
                    // date.
                    FistsActivityCreateEntry fistsActivityCreateEntry = new FistsActivityCreateEntry(
                        entry, entry.Title, entry.EntryUrl, activity, rsgbContest, dateTimePicker.Value);
                    fistsActivityCreateEntry.Show();
                }
            }
        }

        #endregion

        #region Conversion

        /// <summary>
        /// Converts the logbook for the month selected in dateTimePicker, also passing the
        /// following month and its year so the converter can work with a period that crosses into
        /// the next month. The converter is built for the selected year. A null logbook table
        /// yields a null entry, and ConvertToFormat then opens no window.
        /// </summary>
        private void ConvertToLadder(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // The month wraps at year end: for month 12, nextMonth is 1; for month 5, nextMonth is
            // 6.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            // The month name is formatted from the whole selected date, not from reportMonth
            // alone.
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            // nextYear moves on only when the report month is 12. For month 12 of year Y it is
            // Y+1; for any other month it stays Y.
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.LadderConverter ladderConverter = FistsActivities.LadderConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // GetTable(true) returning null is the only failure path handled here. The converter
            // is not called, and entry is set to null for ConvertToFormat to skip.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                // sourceDetails is a form field shared with the other conversions and is passed
                // straight through. How the converter uses it is left to the converter.
                ladderConverter.Convert(GetCallsign(), logbook, sourceDetails, reporter, reportMonth, nextMonth, monthName,
                                        year, nextYear, activity, out entry);
            }
        }

        /// <summary>
        /// Same month and year derivation as the ladder conversion. This converter also receives
        /// the user's grid square, trimmed of surrounding whitespace, and the state of
        /// chkCallsignChecklistIncludeYear.
        /// </summary>
        private void ConvertToTwoMetre(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // For a report month of 12, the following month wraps to 1 and nextYear below becomes
            // year+1.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.TwoMetreConverter twoMetreConverter = FistsActivities.TwoMetreConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // If there is no logbook table, no conversion is attempted and entry is null.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                // Trim removes leading and trailing whitespace from the grid square box so stray
                // spaces are not passed to the converter. An empty box is passed as an empty
                // string.
                twoMetreConverter.Convert(GetCallsign(), txtMyGridSquare.Text.Trim(), logbook, sourceDetails,
                    reporter, reportMonth, nextMonth, monthName,
                    year, nextYear, chkCallsignChecklistIncludeYear.Checked, activity, out entry);
            }
        }

        /// <summary>
        /// Same period derivation as the other monthly conversions. This converter is constructed
        /// directly rather than through a per-year Create call, and its Convert receives neither
        /// sourceDetails nor the checklist-year option.
        /// </summary>
        private void ConvertToDotDotDash(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // A selected month of 12 gives nextMonth 1, and nextYear then becomes year+1.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Create the converter
            FistsActivities.DotDotDashConverter dotdashConverter = new FistsActivities.DotDotDashConverter();

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // A null table leaves the converter unused and the entry null.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                dotdashConverter.Convert(GetCallsign(), logbook, reporter, reportMonth, nextMonth, monthName,
                    year, nextYear, activity, out entry);
            }
        }

        /// <summary>
        /// Converts the logbook for the selected month with a converter built for the selected
        /// year. It passes the month pair, the year pair, sourceDetails and the checklist-year
        /// option.
        /// </summary>
        private void ConvertToExchangeYourAgeWeek(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // Month 12 wraps to 1. Any other month m gives m+1.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.ExchangeYourAgeWeekConverter eywConverter = FistsActivities.ExchangeYourAgeWeekConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // When no table is available, entry is null and ConvertToFormat opens no window.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                eywConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, reportMonth, nextMonth, monthName,
                    year, nextYear, chkCallsignChecklistIncludeYear.Checked, activity, out entry);
            }
        }

        /// <summary>
        /// Same flow as the other monthly conversions, using the yearbook converter created for the
        /// selected year.
        /// </summary>
        private void ConvertToWinYearbook(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // As elsewhere, the following month for month 12 is 1, together with a nextYear one
            // higher.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.WinYearbookConverter winConverter = FistsActivities.WinYearbookConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // No logbook means no conversion and a null entry.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                winConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, reportMonth, nextMonth, monthName,
                    year, nextYear, chkCallsignChecklistIncludeYear.Checked, activity, out entry);
            }
        }

        /// <summary>
        /// Same flow as the other monthly conversions, using the converter created for the selected
        /// year with the month, year and checklist option from the form.
        /// </summary>
        private void ConvertToWinRogerSoFar(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // Month 12 rolls over to month 1 of the next year, which nextYear below accounts for.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.WinRogerSoFarConverter wrsfConverter = FistsActivities.WinRogerSoFarConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // A null table ends this conversion with a null entry.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                wrsfConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, reportMonth, nextMonth, monthName,
                    year, nextYear, chkCallsignChecklistIncludeYear.Checked, activity, out entry);
            }
        }

        /// <summary>
        /// Unlike the other conversions, this one runs the converter twice. The first pass reports
        /// into a throwaway MessageReporting, so its messages are discarded. The second pass
        /// reports into the caller's reporter. entryCategory starts as Unknown and is passed by
        /// ref, so whatever the first pass stores there is the starting value for the second pass.
        /// The entry from the second pass is the one returned.
        /// </summary>
        private void ConvertToTopGun(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // Month 12 gives nextMonth 1 and nextYear one higher.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);

            FistsActivities.TopGunConverter.EntryCategory entryCategory = FistsActivities.TopGunConverter.EntryCategory.Unknown;

            // entry must be definitely assigned before the method returns. Setting it to null here
            // covers the case where logbook is null and the loop body never calls the converter.
            entry = null;
            // Exactly two passes. Index 0 selects the discarded reporter and index 1 selects the
            // caller's reporter.
            for(int i=0; i<2; ++i)
            {
                // The null check sits inside the loop, so with no table both passes do nothing and
                // entry stays null.
                if(logbook != null)
                {
                    // Work out the QSO point using the year-specific large QSO point for this year
                    FistsActivities.TopGunConverter topGunConverter = FistsActivities.TopGunConverter.Create(year);
                    // A new converter is created on each pass, so only entryCategory and the
                    // logbook carry from the first pass to the second.
                    topGunConverter.Convert(GetCallsign(), logbook, sourceDetails,
                        (i == 0) ? new MessageReporting(MessageReporting.ReportType.Activity) : reporter,
                        reportMonth, nextMonth, monthName,
                        year, nextYear, chkCallsignChecklistIncludeYear.Checked, activity, ref entryCategory, out entry);
                }
            }
        }


        /// <summary>
        /// Converts the selected month with a converter built for the selected year, passing the
        /// month and year pairs, sourceDetails and the checklist-year option.
        /// </summary>
        private void ConvertToEuropeanTour(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // For month 12 the next month is 1; together with nextYear this yields month 1 of the
            // following year.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.EuropeanTourConverter etConverter = FistsActivities.EuropeanTourConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // No table, no conversion: entry is null.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                etConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, reportMonth, nextMonth, monthName,
                    year, nextYear, chkCallsignChecklistIncludeYear.Checked, activity, out entry);
            }
        }

        /// <summary>
        /// Same monthly flow as the neighbouring conversions, with the converter created for the
        /// selected year.
        /// </summary>
        private void ConvertToG0aydMemorial(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // Month 12 wraps to 1, and nextYear below rises by one in that case only.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.G0aydMemorialConverter gaydConverter = FistsActivities.G0aydMemorialConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // A null logbook table gives a null entry.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                gaydConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, reportMonth, nextMonth, monthName,
                    year, nextYear, chkCallsignChecklistIncludeYear.Checked, activity, out entry);
            }
        }

        /// <summary>
        /// Same monthly flow, with the converter created for the selected year and the
        /// checklist-year option taken from the form.
        /// </summary>
        private void ConvertToCallThatAnAerial(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // The month after 12 is 1; otherwise it is reportMonth+1.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.CallThatAnAerialConverter ctaaConverter = FistsActivities.CallThatAnAerialConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // Skips the conversion and returns a null entry when no table is available.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                ctaaConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, reportMonth, nextMonth, monthName,
                    year, nextYear, chkCallsignChecklistIncludeYear.Checked, activity, out entry);
            }
        }

        /// <summary>
        /// Same monthly flow, with the converter created for the selected year.
        /// </summary>
        private void ConvertToBonfireNightValves(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // Month 12 gives nextMonth 1 and, below, nextYear one higher.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.BonfireNightValvesConverter bnvConverter = FistsActivities.BonfireNightValvesConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // No logbook table means a null entry and no window.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                bnvConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, reportMonth, nextMonth, monthName,
                    year, nextYear, chkCallsignChecklistIncludeYear.Checked, activity, out entry);
            }
        }

        /// <summary>
        /// Only the year is taken from dateTimePicker; this converter receives no month.
        /// BugKeyWeekConverter.Create returns a value held as KeyTypeConverter, the same base type
        /// used for the mechanical key days and straight key week conversions.
        /// </summary>
        private void ConvertToBugKeyWeek(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int year = dateTimePicker.Value.Year;

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.KeyTypeConverter bkwConverter = FistsActivities.BugKeyWeekConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // A null table leaves entry null.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                // Convert receives the callsign, logbook, sourceDetails, reporter and activity,
                // with no period arguments.
                bkwConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, activity, out entry);
            }
        }

        /// <summary>
        /// Only the selected year matters here; it picks the converter, and Convert receives no
        /// month or year.
        /// </summary>
        private void ConvertToThreeHourSprint(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int year = dateTimePicker.Value.Year;

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.ThreeHourSprintConverter thsConverter = FistsActivities.ThreeHourSprintConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // With no table, entry is null and nothing is shown.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                thsConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, activity, out entry);
            }
        }

        /// <summary>
        /// Year-only conversion: the converter is created for the selected year, and Convert
        /// receives no period arguments.
        /// </summary>
        private void ConvertToWordSearchCrossword(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int year = dateTimePicker.Value.Year;

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.WordSearchCrosswordConverter wscConverter = FistsActivities.WordSearchCrosswordConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // A null logbook table gives a null entry.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                wscConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, activity, out entry);
            }
        }

        /// <summary>
        /// Year-only conversion, held through the shared KeyTypeConverter type like the bug key
        /// week and straight key week conversions.
        /// </summary>
        private void ConvertToMechanicalKeyDays(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int year = dateTimePicker.Value.Year;

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.KeyTypeConverter mkdConverter = FistsActivities.MechanicalKeyDaysConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // No table means no conversion and a null entry.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                mkdConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, activity, out entry);
            }
        }

        /// <summary>
        /// The selected month is passed to Convert as monthNumber, and the selected year chooses
        /// the converter. There is no next-month or next-year value for this group. The result is
        /// held as KeyType24HourSprintsConverter, shared with the straight key and bug key
        /// variants.
        /// </summary>
        private void ConvertToMechanicalKey24HourSprints(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthNumber = dateTimePicker.Value.Month;
            int yearNumber = dateTimePicker.Value.Year;

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.KeyType24HourSprintsConverter m24hsConverter = FistsActivities.MechanicalKey24HourSprintsConverter.Create(yearNumber);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // A null table ends with a null entry.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                m24hsConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, monthNumber, activity, out entry);
            }
        }

        /// <summary>
        /// Same shape as the mechanical key version, but uses the straight key factory. The
        /// selected month goes to Convert and the year chooses the converter.
        /// </summary>
        private void ConvertToStraightKey24HourSprints(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthNumber = dateTimePicker.Value.Month;
            int yearNumber = dateTimePicker.Value.Year;

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.KeyType24HourSprintsConverter sk24hsConverter = FistsActivities.StraightKey24HourSprintsConverter.Create(yearNumber);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // No logbook table, so entry is null.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                sk24hsConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, monthNumber, activity, out entry);
            }
        }

        /// <summary>
        /// Same shape as the other 24-hour sprint conversions, using the bug key factory and the
        /// selected month.
        /// </summary>
        private void ConvertToBugKey24HourSprints(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthNumber = dateTimePicker.Value.Month;
            int yearNumber = dateTimePicker.Value.Year;

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.KeyType24HourSprintsConverter bk24hsConverter = FistsActivities.BugKey24HourSprintsConverter.Create(yearNumber);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // With no table, entry is null.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                bk24hsConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, monthNumber, activity, out entry);
            }
        }

        /// <summary>
        /// Monthly conversion with the month and year pairs, sourceDetails and the checklist-year
        /// option, using the converter created for the selected year.
        /// </summary>
        private void ConvertToAccuracyChallenge(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // Month 12 rolls to 1, and nextYear follows below.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.AccuracyChallengeConverter acConverter = FistsActivities.AccuracyChallengeConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // A null table returns a null entry.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                acConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, reportMonth, nextMonth, monthName,
                    year, nextYear, chkCallsignChecklistIncludeYear.Checked, activity, out entry);
            }
        }

        /// <summary>
        /// Year-only conversion. Convert receives neither sourceDetails nor any period, only the
        /// callsign, logbook, reporter and activity.
        /// </summary>
        private void ConvertToEucwQrsWeek(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int year = dateTimePicker.Value.Year;

            // Converter
            FistsActivities.EucwQrsWeekConverter eucwqrsConverter = FistsActivities.EucwQrsWeekConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // No table means entry is null.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                eucwqrsConverter.Convert(GetCallsign(), logbook, reporter, activity, out entry);
            }
        }

        /// <summary>
        /// The converter is created from the full selected date rather than just the year, while
        /// Convert still receives the derived month and year pairs. Like the DotDotDash and EUCW
        /// QRS week conversions, it does not pass sourceDetails.
        /// </summary>
        private void ConvertToEucwSnakesAndLadders(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // For month 12, nextMonth is 1 and nextYear is one higher.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Converter
            FistsActivities.EucwSnakesAndLaddersConverter eswlConverter = FistsActivities.EucwSnakesAndLaddersConverter.Create(dateTimePicker.Value);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // A null table gives a null entry and no conversion.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                eswlConverter.Convert(GetCallsign(), logbook, reporter, reportMonth, nextMonth, monthName,
                    year, nextYear, chkCallsignChecklistIncludeYear.Checked, activity, out entry);
            }
        }

        /// <summary>
        /// Year-only conversion using the shared KeyTypeConverter type with the straight key week
        /// factory.
        /// </summary>
        private void ConvertToStraightKeyWeek(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int year = dateTimePicker.Value.Year;

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.KeyTypeConverter skwConverter = FistsActivities.StraightKeyWeekConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // No logbook table, so entry is null.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                skwConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, activity, out entry);
            }
        }

        /// <summary>
        /// Monthly conversion with a converter created for the selected year. The local name
        /// eywConverter is reused here, but it holds the WinterWarmerConverter from the line below.
        /// </summary>
        private void ConvertToWinterWarmer(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // Get year and month to report on
            int reportMonth = dateTimePicker.Value.Month;
            // Month 12 wraps to 1. Other months advance by one.
            int nextMonth = (reportMonth == 12) ? 1 : reportMonth + 1;
            string monthName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int year = dateTimePicker.Value.Year;
            int nextYear = year + (reportMonth == 12 ? 1 : 0);

            // Work out the QSO point using the year-specific large QSO point for this year
            FistsActivities.WinterWarmerConverter eywConverter = FistsActivities.WinterWarmerConverter.Create(year);

            // Get log data
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(true);
            // A null table leaves the conversion unrun and entry null.
            if(logbook == null)
            {
                entry = null;   // Indicates error
            }
            else
            {
                // Passes the same arguments as the other monthly conversions: the month pair, the
                // year pair, sourceDetails and the checklist-year option.
                eywConverter.Convert(GetCallsign(), logbook, sourceDetails,
                    reporter, reportMonth, nextMonth, monthName,
                    year, nextYear, chkCallsignChecklistIncludeYear.Checked, activity, out entry);
            }
        }

        #endregion
    }
}
