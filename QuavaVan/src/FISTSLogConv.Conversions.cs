/*
 * Turns the form's controls into the inputs for per-activity log converters and runs the form's
 * startup sequence. Each ConvertTo method derives a two-month window from dateTimePicker, gets a
 * logbook table from GetTable, and hands both to a converter whose Convert method fills the out
 * entry; a null table yields a null entry. The VHF contest helpers copy the contest tab's controls
 * into an RsgbVhfContestCoverSheet and back. FISTSLogConv_Load sets up network settings, layout,
 * upgrade and new-user dialogs, settings, activity dates and background workers in order, and
 * exits the process if any step throws.
 */
using System;
using ControlLibrary;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using QuavaVan.FistsActivities;
using QuavaVan.FistsAwards;
using QuavaVan.Properties;

namespace QuavaVan
{
#pragma warning disable CA1416, CA1812

    public partial class FISTSLogConv : Form
    {
        #region Conversion

        /// <summary>
        /// Builds the result for the BigBen activity from the month chosen in dateTimePicker and
        /// the following month. The converter receives the station callsign, the fists-filtered
        /// logbook, sourceDetails and the include-year checkbox state.
        /// </summary>
        private void ConvertToBigBen(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            // The window always spans two calendar months: the picked month and the next one.
            int monthFrom = dateTimePicker.Value.Month;
            // December wraps to January, so a picker set to month 12 gives monthFrom 12 and
            // monthTo 1.
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            // The year advances only for the December wrap: month 12 of year Y gives yearTo Y+1,
            // while month 5 of year Y gives yearTo Y.
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            // The converter is built for the starting year only, even when the window runs into
            // the next year.
            BigBenConverter bigBenConverter = BigBenConverter.Create(yearFrom);
            // GetTable(fists: true) supplies the logbook for the activity converters, and only
            // GetTable can make it null.
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            // A null table skips conversion and returns a null entry without reporting anything
            // here, so callers must test entry for null.
            if (logbook == null)
                entry = null;
            else
                bigBenConverter.Convert
                (GetCallsign(),
                    logbook,
                    sourceDetails,
                    reporter,
                    monthFrom,
                    monthTo,
                    monthFullName,
                    yearFrom, yearTo,
                    chkCallsignChecklistIncludeYear.Checked,
                    activity,
                    out entry);
        }

        /// <summary>
        /// Same window, table and arguments as ConvertToBigBen, but the result comes from
        /// What3WordsConverter, created for yearFrom.
        /// </summary>
        private void ConvertToWhat3Words(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            What3WordsConverter what3WordsConverter = What3WordsConverter.Create(yearFrom);
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            if (logbook == null)
                entry = null;
            else
                what3WordsConverter.Convert
                (GetCallsign(),
                    logbook,
                    sourceDetails,
                    reporter,
                    monthFrom,
                    monthTo,
                    monthFullName,
                    yearFrom, yearTo,
                    chkCallsignChecklistIncludeYear.Checked,
                    activity,
                    out entry);
        }

        /// <summary>
        /// Builds the FifthSundays result the same way, with the converter created for the picked
        /// year.
        /// </summary>
        private void ConvertToFifthSundays(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            FifthSundaysConverter fifthSundaysConverter = FifthSundaysConverter.Create(yearFrom);
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            if (logbook == null)
                entry = null;
            else
                fifthSundaysConverter.Convert
                (GetCallsign(),
                    logbook,
                    sourceDetails,
                    reporter,
                    monthFrom,
                    monthTo,
                    monthFullName,
                    yearFrom, yearTo,
                    chkCallsignChecklistIncludeYear.Checked,
                    activity,
                    out entry);
        }

        /// <summary>
        /// InternationalDaysConverter is built with its constructor instead of Create(yearFrom),
        /// and its Convert call takes no sourceDetails.
        /// </summary>
        private void ConvertToInternationalDays(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            // No year goes to this converter; the year reaches it only through the Convert
            // arguments.
            InternationalDaysConverter internationalDaysConverter = new InternationalDaysConverter();
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            if (logbook == null)
                entry = null;
            else
                internationalDaysConverter.Convert
                (GetCallsign(),
                    logbook,
                    reporter,
                    monthFrom,
                    monthTo,
                    monthFullName,
                    yearFrom, yearTo,
                    chkCallsignChecklistIncludeYear.Checked,
                    activity,
                    out entry);
        }

        /// <summary>
        /// Builds the ListenForLearners result from the shared two-month window and the
        /// fists-filtered logbook.
        /// </summary>
        private void ConvertToListenForLearners(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            ListenForLearnersConverter listenForLearnersConverter = ListenForLearnersConverter.Create(yearFrom);
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            if (logbook == null)
                entry = null;
            else
                listenForLearnersConverter.Convert
                (GetCallsign(),
                    logbook,
                    sourceDetails,
                    reporter,
                    monthFrom,
                    monthTo,
                    monthFullName,
                    yearFrom, yearTo,
                    chkCallsignChecklistIncludeYear.Checked,
                    activity,
                    out entry);
        }

        /// <summary>
        /// Builds the WordSearch result; only the converter type differs from ConvertToBigBen.
        /// </summary>
        private void ConvertToWordSearch(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            WordSearchConverter wordSearchConverter = WordSearchConverter.Create(yearFrom);
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            if (logbook == null)
                entry = null;
            else
                wordSearchConverter.Convert
                (GetCallsign(),
                    logbook,
                    sourceDetails,
                    reporter,
                    monthFrom,
                    monthTo,
                    monthFullName,
                    yearFrom, yearTo,
                    chkCallsignChecklistIncludeYear.Checked,
                    activity,
                    out entry);
        }

        /// <summary>
        /// The WinterSports converter is the only one here that also receives the operator's grid
        /// square.
        /// </summary>
        private void ConvertToWinterSports(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            WinterSportsConverter winterSportsConverter = WinterSportsConverter.Create(yearFrom);
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            // The grid square is passed trimmed as the second argument, so leading or trailing
            // spaces typed into txtMyGridSquare are dropped.
            if (logbook == null)
                entry = null;
            else
                winterSportsConverter.Convert
                (GetCallsign(),
                    txtMyGridSquare.Text.Trim(),
                    logbook,
                    sourceDetails,
                    reporter,
                    monthFrom,
                    monthTo,
                    monthFullName,
                    yearFrom, yearTo,
                    chkCallsignChecklistIncludeYear.Checked,
                    activity,
                    out entry);
        }

        /// <summary>
        /// Builds the DunkirkMemorial result with the converter created for yearFrom.
        /// </summary>
        private void ConvertToDunkirkMemorial(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            DunkirkMemorialConverter dunkirkMemorialConverter = DunkirkMemorialConverter.Create(yearFrom);
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            if (logbook == null)
                entry = null;
            else
                dunkirkMemorialConverter.Convert
                (GetCallsign(),
                    logbook,
                    sourceDetails,
                    reporter,
                    monthFrom,
                    monthTo,
                    monthFullName,
                    yearFrom, yearTo,
                    chkCallsignChecklistIncludeYear.Checked,
                    activity,
                    out entry);
        }

        /// <summary>
        /// Builds the Anniversary result; the window and arguments match ConvertToBigBen.
        /// </summary>
        private void ConvertToAnniversary(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            AnniversaryConverter anniversaryConverter = AnniversaryConverter.Create(yearFrom);
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            if (logbook == null)
                entry = null;
            else
                anniversaryConverter.Convert
                (GetCallsign(),
                    logbook,
                    sourceDetails,
                    reporter,
                    monthFrom,
                    monthTo,
                    monthFullName,
                    yearFrom, yearTo,
                    chkCallsignChecklistIncludeYear.Checked,
                    activity,
                    out entry);
        }

        /// <summary>
        /// Builds the ChadburnCup result from the same window and fists-filtered logbook.
        /// </summary>
        private void ConvertToChadburnCup(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            ChadburnCupConverter chadburnCupConverter = ChadburnCupConverter.Create(yearFrom);
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            if (logbook == null)
                entry = null;
            else
                chadburnCupConverter.Convert
                (GetCallsign(),
                    logbook,
                    sourceDetails,
                    reporter,
                    monthFrom,
                    monthTo,
                    monthFullName,
                    yearFrom, yearTo,
                    chkCallsignChecklistIncludeYear.Checked,
                    activity,
                    out entry);
        }

        /// <summary>
        /// Builds the RoyalPlatinumJubilee result with the converter created for yearFrom.
        /// </summary>
        private void ConvertToRoyalPlatinumJubilee(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            RoyalPlatinumJubileeConverter royalPlatinumJubileeConverter = RoyalPlatinumJubileeConverter.Create(yearFrom);
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            if (logbook == null)
                entry = null;
            else
                royalPlatinumJubileeConverter.Convert
                (GetCallsign(),
                    logbook,
                    sourceDetails,
                    reporter,
                    monthFrom,
                    monthTo,
                    monthFullName,
                    yearFrom, yearTo,
                    chkCallsignChecklistIncludeYear.Checked,
                    activity,
                    out entry);
        }

        /// <summary>
        /// The Cumulatives converter receives no include-year flag, so
        /// chkCallsignChecklistIncludeYear has no effect on this result.
        /// </summary>
        private void ConvertToCumulatives(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            CumulativesConverter cumulativesConverter = CumulativesConverter.Create(yearFrom);
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            if (logbook == null)
                entry = null;
            else
                cumulativesConverter.Convert
                (GetCallsign(),
                logbook,
                sourceDetails,
                reporter,
                monthFrom,
                monthTo,
                monthFullName,
                yearFrom, yearTo,
                activity,
                out entry);
        }

        /// <summary>
        /// AmericasContestConverter is built with its constructor and gets neither sourceDetails
        /// nor the include-year flag.
        /// </summary>
        private void ConvertToAmericasContest(FistsActivity activity, MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            // This method alone uses MonthNameEnglish rather than MonthNameEnglishLocal for the
            // month title.
            string monthFullName = Utilities.MonthNameEnglish(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            AmericasContestConverter americasContestConverter = new AmericasContestConverter();
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: true);

            if (logbook == null)
                entry = null;
            else
                americasContestConverter.Convert
                (GetCallsign(),
                logbook,
                reporter,
                monthFrom,
                monthTo,
                monthFullName,
                yearFrom, yearTo,
                activity,
                out entry);
        }

        /// <summary>
        /// Builds the callsign checklist; unlike the activity methods it takes no FistsActivity and
        /// gets its grid size, bands and period from form state.
        /// </summary>
        private void ConvertToCallsignChecklist(MessageReporting reporter, out FistsActivityResultSet entry)
        {
            int monthFrom = dateTimePicker.Value.Month;
            int monthTo = monthFrom == 12 ? 1 : monthFrom + 1;
            string monthFullName = Utilities.MonthNameEnglishLocal(dateTimePicker.Value);
            int yearFrom = dateTimePicker.Value.Year;
            int yearTo = yearFrom + (monthFrom == 12 ? 1 : 0);

            CallsignChecklistConverter callsignChecklistConverter = new CallsignChecklistConverter();
            // The checklist reads GetTable(fists: false), a different filtering of the logbook
            // from the activity converters.
            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: false);

            if (logbook == null)
                entry = null;
            else
            {
                // The period is a direct cast of cbCallsignChecklistPeriod.SelectedIndex, so the
                // combo's item order must match the Period enum's value order; reordering either
                // one changes which period is used.
                callsignChecklistConverter.Convert
                    (GetCallsign(),
                    logbook,
                    reporter,
                    monthFrom,
                    monthTo,
                    monthFullName,
                    yearFrom, yearTo,
                    numberRows,
                    numberColumns,
                    WantedBands(),
                    (CallsignChecklistConverter.Period)cbCallsignChecklistPeriod.SelectedIndex,
                    out entry);
            }
        }

        /// <summary>
        /// Scores the selected VHF contest: it builds a cover sheet from the form, wraps it in a
        /// scorer, converts the logbook through that scorer, and returns the scorer's Contest.
        /// </summary>
        private void ConvertToRsgbVhfContest(MessageReporting reporter, out RsgbContest contest, out FistsActivityResultSet entry)
        {
            RsgbVhfContestConverter converter = new RsgbVhfContestConverter();
            RsgbContestScorer scorer;

            // Only the cover-sheet building and scorer creation are guarded here; an exception
            // from converter.Convert propagates without being reported.
            try
            {
                // The index -1 tells RsgbVhfContestFieldsToCoverSheet to use the list box's
                // current selection.
                scorer = new RsgbContestScorer(RsgbVhfContestFieldsToCoverSheet(-1));
            }
            catch (Exception ex)
            {
                // The failure is reported against the picked date before the exception goes on, so
                // the message is logged even if the caller handles the exception silently.
                reporter.ReportMessage(dateTimePicker.Value, ex.Message);
                // Before rethrowing, entry holds an RsgbVhfContest result carrying the exception
                // message and zero counts, and contest is null.
                entry = new FistsActivityResultSet(ActivityClass.RsgbVhfContest, ex.Message, string.Empty, string.Empty, 0, 0);
                contest = null;
                // Rethrowing with a bare throw keeps the original stack trace for the caller.
                throw;
            }

            LogbookDataSet.LOGBOOKDataTable logbook = GetTable(fists: false);

            // A null logbook gives a null entry, but contest is still set from the scorer below.
            if (logbook == null)
                entry = null;
            else
                converter.Convert(GetCallsign(), logbook, reporter, dateTimePicker.Value, scorer, cboRsgbVhfContestMode.SelectedItem.ToString(), out entry);

            // Contest is read after Convert, so it reflects whatever the conversion fed into the
            // scorer.
            contest = scorer.Contest;
        }

        /// <summary>
        /// Copies every contest-tab control into a new cover sheet; a non-negative index picks that
        /// entry of lbRsgbVhfContests instead of the selected one.
        /// </summary>
        private RsgbVhfContestCoverSheet RsgbVhfContestFieldsToCoverSheet(int index)
        {
            // With no selection and a negative index, contest is null and reading ContestId below
            // throws.
            RsgbContest contest = (RsgbContest)lbRsgbVhfContests.SelectedItem;

            if (index >= 0)
                contest = (RsgbContest)lbRsgbVhfContests.Items[index];

            // Most text fields are trimmed; MOpe2 is always an empty string, and only
            // txtRsgbVhfContestOperators fills MOpe1.
            RsgbVhfContestCoverSheet cs = new RsgbVhfContestCoverSheet()
            {
                ContestId = contest.ContestId,
                Section = (RsgbContestSection)cboRsgbVhfContestSection.SelectedItem,
                Date = (RsgbContestDate)lbRsgbVhfContestDates.SelectedItem,
                Band = (RsgbContestBand)cboRsgbVhfContestBand.SelectedItem,
                PCall = txtRsgbVhfContestStationCallsign.Text.Trim(),
                PWWLo = txtRsgbVhfContestStationLocator.Text.Trim(),
                PExch = txtRsgbVhfContestStationPostCode.Text.Trim(),
                PAdr1 = txtRsgbVhfContestStationAddress1.Text.Trim(),
                PAdr2 = txtRsgbVhfContestStationAddress2.Text.Trim(),
                PClub = txtRsgbVhfContestClub.Text.Trim(),
                RName = txtRsgbVhfContestSubmitterName.Text.Trim(),
                RCall = txtRsgbVhfContestSubmitterCallsign.Text.Trim(),
                RAdr1 = txtRsgbVhfContestSubmitterAddress1.Text.Trim(),
                RAdr2 = txtRsgbVhfContestSubmitterAddress2.Text.Trim(),
                RPoCo = txtRsgbVhfContestSubmitterPostCode.Text.Trim(),
                RCity = txtRsgbVhfContestSubmitterCity.Text.Trim(),
                RCoun = txtRsgbVhfContestSubmitterCounty.Text.Trim(),
                RPhon = txtRsgbVhfContestSubmitterTelephone.Text.Trim(),
                RHBbs = txtRsgbVhfContestSubmitterEmail.Text.Trim(),
                MOpe1 = txtRsgbVhfContestOperators.Text.Trim(),
                MOpe2 = "",
                STxEq = txtRsgbVhfContestTransmitEquipment.Text.Trim(),
            };

            // Power text that does not parse, including an empty box, is stored as 0.
            if (!double.TryParse(txtRsgbVhfContestPower.Text.Trim(), out double x))
                x = 0d;

            cs.SPowe = x;

            // These free-text fields keep their surrounding whitespace, unlike the trimmed fields
            // above.
            cs.SRxEq = txtRsgbVhfContestReceiveEquipment.Text; // not Trim
            cs.SAnte = txtRsgbVhfContestAntenna.Text; // not Trim

            // Unparseable or empty heights are stored as int.MaxValue, the value
            // RsgbVhfContestCoverSheetToFields checks before writing a height back to the form.
            if (!int.TryParse(txtRsgbVhfContestAntennaHeightAgl.Text.Trim(), out int y))
                y = int.MaxValue;

            cs.SAntHAgl = y;

            // The height above sea level uses the same int.MaxValue rule as the height above
            // ground.
            if (!int.TryParse(txtRsgbVhfContestAntennaHeightAsl.Text.Trim(), out int z))
                z = int.MaxValue;

            cs.SAntHAsl = z;

            cs.Remarks = txtRsgbVhfContestRemarks.Text; // not Trim

            return cs;
        }

        /// <summary>
        /// Writes a cover sheet back into the contest tab; each CoverSheetCopyOptions flag set in
        /// options enables one group of controls, so callers can combine flags to copy several
        /// groups.
        /// </summary>
        private void RsgbVhfContestCoverSheetToFields(RsgbVhfContestCoverSheet coverSheet, CoverSheetCopyOptions options)
        {
            // A flag counts only when all its bits are set in options.
            if ((options & CoverSheetCopyOptions.ContestDetails) == CoverSheetCopyOptions.ContestDetails)
            {
                RsgbContestId contestId = coverSheet.ContestId;
                bool found = false;

                // The contest is matched by ContestId, and the first match in the list is
                // selected.
                foreach (RsgbContest contest in lbRsgbVhfContests.Items)
                {
                    if (contest.ContestId == contestId)
                    {
                        lbRsgbVhfContests.SelectedItem = contest;
                        found = true;
                        break;
                    }
                }

                // Date, section and band are restored only when the contest was found. They are
                // searched after the contest selection changes, so they are matched against the
                // items the lists hold at that point.
                if (found)
                {
                    // Dates are matched on StartDate alone, and an unmatched date leaves the
                    // current selection as it is.
                    DateTime date = coverSheet.Date.StartDate;

                    foreach (RsgbContestDate contestDate in lbRsgbVhfContestDates.Items)
                    {
                        if (contestDate.StartDate == date)
                        {
                            lbRsgbVhfContestDates.SelectedItem = contestDate;
                            break;
                        }
                    }

                    // Sections are compared by Abbreviation, not by object identity, because the
                    // cover sheet's objects are not the ones in the combo box.
                    string section = coverSheet.Section.Abbreviation;

                    foreach (RsgbContestSection contestSection in cboRsgbVhfContestSection.Items)
                    {
                        if (contestSection.Abbreviation == section)
                        {
                            cboRsgbVhfContestSection.SelectedItem = contestSection;
                            break;
                        }
                    }

                    // Bands are matched by BandId; with no match the band selection is left
                    // unchanged.
                    RsgbContestBandId contestBandId = coverSheet.Band.BandId;

                    foreach (RsgbContestBand contestBand in cboRsgbVhfContestBand.Items)
                    {
                        if (contestBand.BandId == contestBandId)
                        {
                            cboRsgbVhfContestBand.SelectedItem = contestBand;
                            break;
                        }
                    }
                }
            }

            // Station and submitter fields are assigned as stored, without trimming; MOpe2 is not
            // copied back.
            if ((options & CoverSheetCopyOptions.SubmissionStation) == CoverSheetCopyOptions.SubmissionStation)
            {
                txtRsgbVhfContestStationCallsign.Text = coverSheet.PCall;
                txtRsgbVhfContestStationLocator.Text = coverSheet.PWWLo;
                txtRsgbVhfContestStationPostCode.Text = coverSheet.PExch;
                txtRsgbVhfContestStationAddress1.Text = coverSheet.PAdr1;
                txtRsgbVhfContestStationAddress2.Text = coverSheet.PAdr2;
                txtRsgbVhfContestClub.Text = coverSheet.PClub;
                txtRsgbVhfContestSubmitterName.Text = coverSheet.RName;
                txtRsgbVhfContestSubmitterCallsign.Text = coverSheet.RCall;
                txtRsgbVhfContestSubmitterAddress1.Text = coverSheet.RAdr1;
                txtRsgbVhfContestSubmitterAddress2.Text = coverSheet.RAdr2;
                txtRsgbVhfContestSubmitterPostCode.Text = coverSheet.RPoCo;
                txtRsgbVhfContestSubmitterCity.Text = coverSheet.RCity;
                txtRsgbVhfContestSubmitterCounty.Text = coverSheet.RCoun;
                txtRsgbVhfContestSubmitterTelephone.Text = coverSheet.RPhon;
                txtRsgbVhfContestSubmitterEmail.Text = coverSheet.RHBbs;
                txtRsgbVhfContestOperators.Text = coverSheet.MOpe1;
            }

            // Equipment fields copy back, except that the sentinel values written by
            // RsgbVhfContestFieldsToCoverSheet are skipped.
            if ((options & CoverSheetCopyOptions.OperatorsEquipment) == CoverSheetCopyOptions.OperatorsEquipment)
            {
                txtRsgbVhfContestTransmitEquipment.Text = coverSheet.STxEq;

                // Zero power is skipped, so the text box keeps its previous contents instead of
                // showing "0".
                if (coverSheet.SPowe != 0)
                    txtRsgbVhfContestPower.Text = coverSheet.SPowe.ToString(Utilities.AdifNumberFormatInfo);

                txtRsgbVhfContestReceiveEquipment.Text = coverSheet.SRxEq;
                txtRsgbVhfContestAntenna.Text = coverSheet.SAnte;

                // int.MaxValue marks an unparsed height; for example a blank height saves as
                // int.MaxValue and on reload leaves the box untouched.
                if (coverSheet.SAntHAgl != int.MaxValue)
                    txtRsgbVhfContestAntennaHeightAgl.Text = coverSheet.SAntHAgl.ToString(Utilities.AdifNumberFormatInfo);

                if (coverSheet.SAntHAsl != int.MaxValue)
                    txtRsgbVhfContestAntennaHeightAsl.Text = coverSheet.SAntHAsl.ToString(Utilities.AdifNumberFormatInfo);

                txtRsgbVhfContestRemarks.Text = coverSheet.Remarks;
            }
        }

        #endregion Conversion

        #region Activity list box double click

        /// <summary>
        /// Hooked to every activity radio button during load, so a double-click selects that
        /// activity and immediately runs the create-entry button.
        /// </summary>
        private void ListType_DoubleClick(object sender, EventArgs e)
        {
            DCRadioButton dcButton = (DCRadioButton)sender;

            // The button is checked first so that the create-entry handler sees this activity as
            // the selected one.
            if (!dcButton.Checked)
                dcButton.Checked = true;

            btnFistsActivityCreateEntry.PerformClick();
        }

        #endregion

        #region Awards options

        /// <summary>
        /// Shows the options dialog modally and, if it reports changes, reruns the award check.
        /// </summary>
        private void BtnAwardOptions_Click(object sender, EventArgs e)
        {
            try
            {
                FistsAwardFduFiveDayQrpOptions synetraAwardFduFiveDayQrpOptions = new FistsAwardFduFiveDayQrpOptions();

                synetraAwardFduFiveDayQrpOptions.ShowDialog();

                // The award check reruns only when the dialog says options changed, which avoids a
                // check after the dialog is cancelled or left unchanged.
                if (synetraAwardFduFiveDayQrpOptions.OptionsChanged)
                {
                    // logLastUpdated is cleared before the click, so the award check runs with the
                    // timestamp reset to DateTime.MinValue.
                    logLastUpdated = DateTime.MinValue;
                    btnFistsAwardsCheckAwards.PerformClick();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialog or the award check is logged and shown, but the
                // form stays open.
                Logger.Log("FISTSLogConv.BtnAwardOptions_Click", ex);
                MessageBox.Show($"Exception {ex.Message}");
            }
        }

        #endregion

        #region Load

        /// <summary>
        /// Runs the startup sequence. Any exception caught by the outer handler shows an error
        /// dialog and ends the process with exit code 0, whether or not the dialog succeeds.
        /// </summary>
        private void FISTSLogConv_Load(object sender, EventArgs e)
        {
            // The version is only logged; an empty or null value means nothing is written.
            string wineVersion = Utilities.WineVersion;

            if (!string.IsNullOrEmpty(wineVersion))
                Logger.Log2($"Running on Wine {wineVersion}");

            try
            {
                Debug.AutoFlush = true;
                settings = Settings.Default;

                // On a normal start the country list begins loading in the background at once. On
                // an upgrade the request waits until Upgrade has run, further down.
                if (IsUpgrade)
                    Logger.Log("FISTSLogConv.FISTSLogConv_Load", "IsUpgrade: not calling CountryList.GetCountryList(asyncLoad: true)");
                else
                {
                    Logger.Log("FISTSLogConv.FISTSLogConv_Load", "!IsUpgrade: calling CountryList.GetCountryList(asyncLoad: true)");
                    CountryList.GetCountryList(CountryList.ListType.Cl2b, asyncLoad: true);
                }

                // The title and help path are set before any dialog appears, so those dialogs can
                // rely on the form's help settings.
                Text = Utilities.ShortProductNameVersion;
                helpProvider.HelpNamespace = Utilities.HelpPath;

                Upgrading upgradeForm;

                try
                {
                    // TLS 1.2 is forced for ServicePointManager connections; Tls12ProtocolSelected
                    // records success and later decides whether the network security question is
                    // asked.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    Utilities.Tls12ProtocolSelected = true;
                }
                catch (NotSupportedException ex)
                {
                    // If TLS 1.2 is not supported, the failure is only logged and startup
                    // continues with Tls12ProtocolSelected not set here.
                    Logger.Log("FISTSLogConv.FISTSLogConv_Load", $"Set ServicePointManager.SecurityProtocol: {ex.Message}");
                }

                // The award list's column widths are recorded before LoadLayout is called and
                // before settings are read.
                initialLvwFistsAwardsListColumnWidths = new int[lvwFistsAwardsList.Columns.Count];

                for (int i = 0; i < lvwFistsAwardsList.Columns.Count; i++)
                    initialLvwFistsAwardsListColumnWidths[i] = lvwFistsAwardsList.Columns[i].Width;

                // Outside development builds the VHF contest tab is removed entirely, so its
                // controls are never shown.
                if (!Utilities.Development)
                    tcConverter.TabPages.Remove(tabRsgbVhfContests);

                // This replaces the renderer for all tool strips in the process that use
                // ToolStripManager's renderer, not just this form's.
                ToolStripManager.Renderer = new BorderToolStripButtonRenderer();

                LoadLayout();

                // Development builds add a certificate callback and show the review button.
                if (Utilities.Development)
                {
                    // The callback accepts a certificate with chain errors only when its subject
                    // contains one specific common name; every other certificate must have no
                    // policy errors at all.
                    ServicePointManager.ServerCertificateValidationCallback += (xender, certificate, chain, sslPolicyErrors) =>
                    {
                        if ((sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors) && certificate.Subject.Contains("CN=Alnevik"))
                            return true;

                        return sslPolicyErrors == SslPolicyErrors.None;
                    };

                    btnReview.Visible = true;
                }

                // UpgradeMethodInProgress is true only while Upgrade runs; if Upgrade throws, the
                // flag is not cleared before the outer handler exits the process.
                UpgradeMethodInProgress = true;
                Upgrade(out upgradeForm);
                UpgradeMethodInProgress = false;

                // Which country-list load happens next depends on whether the new-user dialog was
                // already completed on an earlier run.
                if (settings.shownNewUserDialog)
                {
                    // An upgrade of an existing user loads the country list in the background,
                    // because nothing here needs it immediately.
                    if (IsUpgrade)
                    {
                        Logger.Log("FISTSLogConv.FISTSLogConv_Load", "Upgrade: calling CountryList.GetCountryList(asyncLoad: true)");
                        CountryList.GetCountryList(CountryList.ListType.Cl2b, true); // load the callsign country data asynchronously
                    }
                }
                else
                {
                    // Without a completed new-user dialog, an upgrade loads the list synchronously
                    // so the dialog below has the callsign country data.
                    if (IsUpgrade)
                    {
                        Logger.Log("FISTSLogConv.FISTSLogConv_Load", "New installation: calling CountryList.GetCountryList(asyncLoad: false)");
                        CountryList.GetCountryList(CountryList.ListType.Cl2b, false); // make sure the callsign country data used in the next dialog is loaded
                    }

                    // The upgrade progress form is hidden while the modal new-user dialog is open
                    // and shown again afterwards.
                    NewUserDetails newUserDetails = new NewUserDetails();

                    if (upgradeForm != null)
                        upgradeForm.Visible = false;

                    newUserDetails.ShowDialog();

                    // Only a successful dialog sets and saves shownNewUserDialog, so a cancelled
                    // dialog is shown again at the next start.
                    if (newUserDetails.Success)
                    {
                        settings.shownNewUserDialog = true;
                        settings.Save();
                    }
                    else
                    {
                        // Cancelling the new-user dialog closes the form and skips the rest of
                        // startup, leaving initialized false.
                        Close();
                        return;
                    }

                    if (upgradeForm != null)
                        upgradeForm.Visible = true;
                }

                // The HTTP-versus-HTTPS question is guarded separately, so a failure here is
                // logged and does not stop startup.
                try
                {
                    Logger.Log("FISTSLogConv.FISTSLogConv_Load", $"Utilities.Tls12ProtocolSelected: {Utilities.Tls12ProtocolSelected}");
                    Logger.Log("FISTSLogConv.FISTSLogConv_Load", $"Utilities.UseHttpsWebServices: {Utilities.UseHttpsWebServices}");
                    Logger.Log("FISTSLogConv.FISTSLogConv_Load", $"settings.AskedAboutUsingHttpWebServices: {settings.AskedAboutUsingHttpWebServices}");

                    // The question is asked only when TLS 1.2 could not be selected and it has not
                    // been asked before.
                    if (!Utilities.Tls12ProtocolSelected && !settings.AskedAboutUsingHttpWebServices)
                    {
                        Logger.Log("FISTSLogConv.FISTSLogConv_Load", "Showing NetworkSecurity dialog");

                        NetworkSecurity networkSecurity = new NetworkSecurity();
                        bool useHttp = networkSecurity.ShowDialog() == DialogResult.Yes;

                        // Answering Yes turns off HTTPS web services; any other result leaves
                        // UseHttpsWebServices as it was.
                        if (useHttp)
                            settings.UseHttpsWebServices = false;

                        // The asked flag is saved whatever the answer, so the dialog appears at
                        // most once unless the setting is reset.
                        settings.AskedAboutUsingHttpWebServices = true;
                        settings.Save();

                        Logger.Log("FISTSLogConv.FISTSLogConv_Load", "NetworkSecurity dialog returned: " + (useHttp ? "Yes" : "No"));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }

                // The bundled member list is copied here, before bgwMemlistDownload is started
                // further down.
                CopyMemlistFile();

                // Each SetStage call only updates the progress form when an upgrade created one.
                if (upgradeForm != null)
                    upgradeForm.SetStage("Checking activities calendar...");

                // The calendar is read before the activity buttons and activity dates are set up.
                calendar = Utilities.Calendar;

                // The array lists the activity radio buttons used by ListType_DoubleClick; a new
                // activity button must be added here to get the double-click behaviour.
                activityOptionButtons = new DCRadioButton[]
                {
                    FistsLadder,
                    FistsExchangeYourAgeWeek,
                    FistsFifthSundays,
                    FistsInternationalDays,
                    FistsTwoMetre,
                    FistsDotDotDash,
                    FistsStraightKeyWeek,
                    FistsWinterWarmer,
                    FistsBigBen,
                    FistsWhat3Words,
                    FistsWinYearbook,
                    FistsWinRogerSoFar,
                    FistsTopGun,
                    FistsEuropeanTour,
                    FistsG0aydMemorial,
                    FistsCallThatAnAerial,
                    FistsBonfireNightValves,
                    FistsBugKeyWeek,
                    FistsThreeHourSprint,
                    FistsWordSearchCrossword,
                    FistsMechanicalKey24HourSprints,
                    FistsStraightKey24HourSprints,
                    FistsBugKey24HourSprints,
                    FistsMechanicalKeyDays,
                    FistsAccuracyChallenge,
                    FistsListenForLearners,
                    FistsWordSearch,
                    FistsWinterSports,
                    FistsDunkirkMemorial,
                    FistsAnniversary,
                    FistsChadburnCup,
                    FistsRoyalPlatinumJubilee,
                    EucwQrsWeek,
                    EucwSnakesAndLadders,
                    FistsSprint,
                    FistsSprintQrs,
                    FistsG3zqsStraightKey,
                    FistsCumulatives
                };

                // Each listed button gets the double-click handler exactly once, because this runs
                // once per load.
                foreach (DCRadioButton button in activityOptionButtons)
                    button.DoubleClick += ListType_DoubleClick;

                if (upgradeForm != null)
                    upgradeForm.SetStage("Reading settings...");

                // Settings are loaded after the activity buttons exist and before activity titles
                // and dates are loaded.
                LoadSettings();

                if (upgradeForm != null)
                    upgradeForm.SetStage("Reading activity dates...");

                // Activity titles and dates load after the settings, the last step before the
                // background workers start.
                LoadActivityTitlesDates();

                // The completion message is logged only when an upgrade created a progress form.
                if (upgradeForm != null)
                    Logger.Log(UpgradeMethodName, $"{"Upgrade to"} {Application.ProductVersion} complete");

                // The member-list download runs on a background worker, so the form can finish
                // loading while it downloads.
                bgwMemlistDownload.RunWorkerAsync();

                try
                {
                    // UTC dates are used, so the interval does not shift with the local time zone.
                    DateTime today = DateTime.UtcNow.Date;
                    // Math.Abs makes a LastVersionCheck later than today count as elapsed days
                    // too, for example 20 days either way gives 20.
                    int daysSinceLastWebCheck = Math.Abs((today - settings.LastVersionCheck).Days);

                    // The check needs more than 14 days: 14 days skips it, 15 days runs it.
                    if (daysSinceLastWebCheck > 14)
                    {
                        // The date is saved before the worker starts, so a failed check is not
                        // retried until another 15 days have passed.
                        settings.LastVersionCheck = today;
                        settings.Save();
                        bgwVersionCheck.RunWorkerAsync();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }

                // initialized is set only after every step above succeeds.
                initialized = true;

                // The progress form is closed and the reference dropped once startup is complete.
                if (upgradeForm != null)
                {
                    upgradeForm.SetStage("Starting...");

                    upgradeForm.Close();
                    upgradeForm = null;
                }
            }
            catch (Exception igex)
            {
                // The inner try/finally makes sure the process exits even if logging or the error
                // dialog throws.
                try
                {
                    string productName;

                    // Reading the product name is guarded separately, so a failure there still
                    // produces an error dialog.
                    try
                    {
                        productName = Utilities.ShortProductNameVersion;
                    }
                    catch
                    {
                        // A fixed name is used when ShortProductNameVersion itself throws.
                        productName = "SYNETRA Log Converter";
                    }

                    Logger.Log("FISTSLogConv.FISTSLogConv_Load", igex);

                    // The details combine a UTC timestamp, the product name, the exception message
                    // and the current call stack from Environment.StackTrace.
                    FISTSLogConvException flcex = new FISTSLogConvException("SYNETRA Log Converter is Unable to Start",
                        "SYNETRA Log Converter is unable to start.  The details are below.",
                        $"{DateTime.UtcNow:yyyy/MM/dd HH:mm:ss}: {productName}: Exception in method {"FISTSLogConv.FISTSLogConv_Load"}\r\n\r\n{igex.Message}\r\n\r\n{Environment.StackTrace}");

                    flcex.ShowDialog();
                }
                finally
                {
                    // Environment.Exit ends the process with code 0 at once, even though startup
                    // failed.
                    Environment.Exit(0);
                }
            }
        }

        #endregion

        #region Version check

        /// <summary>
        /// Starts the version check on the background worker; calling it while that worker is still
        /// busy makes RunWorkerAsync throw.
        /// </summary>
        public void CheckVersionAsync()
        {
            bgwVersionCheck.RunWorkerAsync();
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Returns the path of the exe configuration file for the given user level, even when that
        /// file cannot be loaded.
        /// </summary>
        public static string GetDefaultExeConfigPath(ConfigurationUserLevel userLevel)
        {
            try
            {
                // OpenExeConfiguration can throw ConfigurationException when the configuration
                // file is malformed.
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(userLevel);
                return configuration.FilePath;
            }
            catch (ConfigurationException ex)
            {
                // ConfigurationException.Filename names the file that caused the error, so callers
                // still get a path to a broken file.
                return ex.Filename;
            }
        }

        #endregion
    }
}
