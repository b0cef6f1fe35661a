/*
 * Builds one month's Two Metre Activity result from the logbook table. Convert lays out the
 * month's weekend sessions from fixed Saturday and Sunday hours for two date ranges. It then calls
 * ConvertDay once per session in date order, and ConvertDay selects that session's rows by time
 * and passes each to ConvertRecord for checking and scoring. Accepted QSOs go both to myCalls and
 * to the session's own list in qsoLists, and Convert finally joins those lists in session order
 * into one result. A month outside both ranges has no sessions and yields a "no activity" result.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// Converter for the Two Metre Activity.
    /// </summary>
    internal class TwoMetreConverter_2015 : TwoMetreConverter
    {
        #region Members

        #endregion

        #region Private Members

        /// <summary>
        /// Copied from the activity at the start of each ConvertDay, and read by ConvertRecord's
        /// exchange check.
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;
        /// <summary>
        /// Recreated from the entrant's callsign at the start of each Convert, and given every
        /// accepted QSO.
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls;
        /// <summary>
        /// Stays null until Convert assigns a new instance before each session. ConvertRecord calls
        /// it for the once-per-day check, so ConvertRecord cannot run before that assignment.
        /// </summary>
        private Utilities utils = null;

        /// <summary>
        /// The inclusive window of the session being converted. ConvertDay sets it and uses it to
        /// build the row filter.
        /// </summary>
        private DateTime firstTime = DateTime.MinValue;
        private DateTime lastTime = DateTime.MinValue;
        /// <summary>
        /// Receives one day title per ConvertDay call, in session order.
        /// </summary>
        private List<string> dateTitles = new List<string>(10);
        /// <summary>
        /// Holds one list per ConvertDay call, and ConvertRecord appends to qsoLists[sessionIndex].
        /// sessionIndex must therefore equal the number of earlier ConvertDay calls.
        /// </summary>
        private List<List<FistsAwardQso>> qsoLists = new List<List<FistsAwardQso>>(10);

        #endregion // Private Members

        #region Properties
        #endregion // Properties

        #region Methods

        /// <summary>
        /// Convert the log entry
        /// </summary>
        /// <param name="entrantCallsign">The entrant callsign</param>
        /// <param name="entrantGridSquare">The entrant's grid square</param>
        /// <param name="tbl">The logbook table</param>
        /// <param name="sourceDetails">The source details</param>
        /// <param name="reporter">The exception list</param>
        public override void Convert(
            Callsign entrantCallsign,
            string entrantGridSquare,
            LogbookDataSet.LOGBOOKDataTable tbl,
            FISTSLogConv.SourceDetails sourceDetails,
            MessageReporting reporter,
            int monthNumber,
            int monthNumberNext,
            string monthName,
            int yearNumber,
            int yearNumberNext,
            bool includeYearInDates,
            FistsActivity activity,
            out FistsActivityResultSet results)
        {
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            DateTime entryDeadline;
            var sessions = new List<ActivitySession>(10);
            int sessionCount = 0;
            int nday;
            int dayMin;
            List<FistsAwardQso> copyQsos;

            // AddMonths rolls December into January of the next year. For month 12 of 2014 this
            // gives day 1 of month 1 of 2015, and the deadline below becomes day 5. This deadline
            // is only stored in the sessions, and the result's deadline is taken later from the
            // activity.
            DateTime monthNumberNextDate = new DateTime(yearNumber, monthNumber, 1).AddMonths(1);
            entryDeadline = monthNumberNextDate.AddDays(4);

            // For July to December 2014: 17:00 - 18:00 Saturdays, 09:00 - 10:00 Sundays
            if ((yearNumber == 2014) && (monthNumber >= 7) && (monthNumber <= 12))
            {
                // Walks every day of the month. Each Saturday and each Sunday gets one one-hour
                // session, and sessionCount numbers them from 0 in date order.
                for (int day = 1; day <= DateTime.DaysInMonth(yearNumber, monthNumber); ++day)
                {
                    DateTime saturdayOrSunday = new DateTime(yearNumber, monthNumber, day);
                    if (saturdayOrSunday.DayOfWeek == DayOfWeek.Saturday)
                    {
                        // The end is start plus one hour less one second, giving 17:00:00 to
                        // 17:59:59, so a QSO logged at exactly 18:00:00 falls outside.
                        sessions.Add(new ActivitySession(sessionCount++,
                                                         saturdayOrSunday.AddHours(17),
                                                         (saturdayOrSunday.AddHours(18)).AddSeconds(-1),
                                                         entryDeadline));
                    }
                    else if (saturdayOrSunday.DayOfWeek == DayOfWeek.Sunday)
                    {
                        sessions.Add(new ActivitySession(sessionCount++,
                                                         saturdayOrSunday.AddHours(9),
                                                         (saturdayOrSunday.AddHours(10)).AddSeconds(-1),
                                                         entryDeadline));
                    }
                }
            }
            // For January to June 2015: 15:00 - 16:00 Saturdays, 10:00 - 11:00 Sundays
            else if ((yearNumber == 2015) && (monthNumber >= 1) && (monthNumber <= 6))
            {
                // Same pattern as above, with Saturdays at 15:00 to 15:59:59 and Sundays at 10:00
                // to 10:59:59.
                for (int day = 1; day <= DateTime.DaysInMonth(yearNumber, monthNumber); ++day)
                {
                    DateTime saturdayOrSunday = new DateTime(yearNumber, monthNumber, day);
                    if (saturdayOrSunday.DayOfWeek == DayOfWeek.Saturday)
                    {
                        sessions.Add(new ActivitySession(sessionCount++,
                                                         saturdayOrSunday.AddHours(15),
                                                         (saturdayOrSunday.AddHours(16)).AddSeconds(-1),
                                                         entryDeadline));
                    }
                    else if (saturdayOrSunday.DayOfWeek == DayOfWeek.Sunday)
                    {
                        sessions.Add(new ActivitySession(sessionCount++,
                                                         saturdayOrSunday.AddHours(10),
                                                         (saturdayOrSunday.AddHours(11)).AddSeconds(-1),
                                                         entryDeadline));
                    }
                }
            }

            // Iterate over days
            if (sessions.Count == 0)
            {
                // With no sessions, no rows are read, the table is not checked and no QSO result
                // is added. The message goes both into the result and to the reporter.
                results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                                                     activity.Title,
                                                     String.Empty,
                                                     "There is no Two Metre Activity in " + monthName + " " + yearNumber.ToString(),
                                                     0,
                                                     0);
                reporter.ReportMessage("There is no Two Metre Activity in " + monthName + " " + yearNumber.ToString());
            }
            else
            {
                // Replaces the fifth-day value with the last entry date defined by the activity's
                // first session. This is the value the result carries.
                entryDeadline = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);
                // nday is passed as sessionIndex and counts sessions, so it matches the position
                // of each session's list in qsoLists.
                nday = 0;
                foreach (var session in sessions)
                {
                    // A new instance is made for each session before its rows are converted, so
                    // each session's duplicate checks use their own instance.
                    utils = new Utilities();
                    ConvertDay(entrantGridSquare,
                               tbl,
                               reporter,
                               monthNumber,
                               monthNumberNext,
                               monthName,
                               yearNumber,
                               yearNumberNext,
                               activity,
                               nday,
                               session);
                    ++nday;
                }

                results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                                                     activity.Title + " " + monthName,
                                                     String.Format("{0} {1}", monthName, yearNumber.ToString()),
                                                     activity.EntryUrl,
                                                     activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                                     new DateTime(yearNumber, monthNumber, 1),
                                                     myCalls);

                results.LastEntryDate = entryDeadline;

                copyQsos = new List<FistsAwardQso>(400);
                // Concatenates the session lists in order, so the QSOs stay grouped by session
                // and, within each session, sorted by start time.
                for (dayMin = 0; dayMin < nday; ++dayMin)
                {
                    copyQsos.AddRange(qsoLists[dayMin]);
                }

                results.Results.Add(new FistsActivityResult(copyQsos));

                // Called once, after every session has reported its messages.
                reporter.CombineMessages(false);
            }
        }

        /// <summary>
        /// Convert the log entries of one session
        /// </summary>
        /// <param name="entrantGridSquare">The entrant's grid square</param>
        /// <param name="tbl">The logbook table</param>
        /// <param name="reporter">The exception list</param>
        public void ConvertDay(
            string entrantGridSquare,
            LogbookDataSet.LOGBOOKDataTable tbl,
            MessageReporting reporter,
            int monthNumber,
            int monthNumberNext,
            string monthName,
            int yearNumber,
            int yearNumberNext,
            FistsActivity activity,
            int sessionIndex,
            ActivitySession session)
        {
            firstTime = session.Start;
            lastTime = session.End;
            // Uses the same index order as qsoLists, since each call adds exactly one entry to
            // both when a table is given.
            dateTitles.Add(session.InternationalDayString);

            reporter.Title = "Report on " + activity.Title;

            exchange = activity.Exchange;

            //*****************************************************
            // First the ADIF input entry file

            if (tbl != null)
            {
                // Builds a filter from the session window and sorts by COL_TIME_ON, so records
                // reach ConvertRecord, and its once-per-day check, in time order.
                var bws2 = activity.GetRowFilter2015(firstTime, lastTime, true);
                var ssf2 = "COL_TIME_ON ASC";
                var qsos = new DataView(tbl, bws2, ssf2, DataViewRowState.CurrentRows);

                // Added before any row is read, so a session with no matching rows still gets an
                // empty list and later indexes stay aligned.
                qsoLists.Add(new List<FistsAwardQso>(100));

                foreach (DataRowView rowView in qsos)
                {
                    LogbookDataSet.LOGBOOKRow r1 = (LogbookDataSet.LOGBOOKRow)rowView.Row;

                    // Called before any typed column of the row is read below.
                    Utilities.RemoveNulls(r1);

                    DateTime startTime = r1.COL_TIME_ON;
                    Callsign callsign = Callsign.GetCallsign(r1.COL_CALL);
                    String name = r1.COL_NAME.Trim();
                    String gridSquare = r1.COL_GRIDSQUARE;
                    String state = r1.COL_STATE;
                    String band = r1.COL_BAND;
                    double freq = r1.COL_FREQ;
                    String rstRcvd = r1.COL_RST_RCVD;
                    Boolean qsoComplete = Utilities.GetQsoComplete(r1.COL_QSO_COMPLETE);
                    String operater = r1.COL_OPERATOR;
                    String stationCallsign = r1.COL_STATION_CALLSIGN;
                    String ownerCallsign = r1.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = r1.COL_FISTS;
                    String myGridSquare = r1.COL_MY_GRIDSQUARE;
                    // Combined comment text, searched later for a FISTS member number.
                    String comment = Utilities.CombineCommentFields(r1);
                    int dxcc = r1.COL_DXCC;

                    ConvertRecord(entrantGridSquare,
                        startTime,
                        callsign,
                        name,
                        gridSquare,
                        band,
                        freq,
                        rstRcvd,
                        qsoComplete,
                        operater,
                        ownerCallsign,
                        stationCallsign,
                        fistsMemberNo,
                        myGridSquare,
                        comment,
                        sessionIndex,
                        session.InternationalDay,
                        reporter);
                }
            }
            else
            {
                // The exception is not caught in Convert, so a missing table ends the whole
                // conversion at the first session.
                throw new ApplicationException("InternationalDaysConverter.ConvertDay: No data table supplied");
            }
        }

        /// <summary>
        /// Convert a logbook record to an activity QSO
        /// </summary>
        public void ConvertRecord(
            string entrantGridSquare,
            DateTime startTime,
            Callsign callsign,
            String name,
            String gridSquare,
            String band,
            double freq,
            String rstRcvd,
            Boolean qsoComplete,
            String operater,
            String ownerCallsign,
            String stationCallsign,
            int fistsMemberNo,
            string myGridSquare,
            String comment,
            int sessionIndex,
            ActivitySession.InternationalDays internationalDay,
            MessageReporting reporter)
        {
            // -1 means no member number was found. Once ignore becomes true, every later check is
            // skipped and the QSO is neither scored nor stored.
            int memberNo = -1;
            bool ignore = false;

            // Handle the logic of which is correct, the member number field or a possible member number in the comments
            QsoCommentValues commentValues = new QsoCommentValues(comment, false);
            // Decides between the member-number column and a number found in the comment. It may
            // also set ignore itself.
            Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out memberNo, out ignore);

            // Is it an incomplete QSO?
            if (qsoComplete == false)
            {
                ignore = true;
            }

            // Validate a valid FREQ value for the band
            string freqError;
            if (ignore == false)
            {
                // freq is passed by ref, so an adjusted value from the check is the one rounded
                // into the QSO later.
                if (Utilities.ValidateFreqWithMessage(band, ref freq, out freqError) == false)
                {
                    reporter.AddGeneral(startTime, callsign, freqError);
                    ignore = true;
                }
            }

            // Callsign and FISTS number validation
            if (ignore == false)
            {
                // Membership checks only add report entries and never set ignore, so a mismatched
                // or unknown number still leaves the QSO counted.
                if (callsign.IsCurrentFistsMember)
                {
                    // Fists member and no FISTS member no  in the comment field
                    if (memberNo == -1)
                    {
                        reporter.AddMemberNoListOnly(startTime, callsign);
                    }
                    // A FISTS number is given but there is a mismatch
                    else if (memberNo != callsign.FistsMemberNo)
                    {
                        reporter.AddMemberNoMismatch(startTime, callsign, memberNo);
                    }
                }
                else // a non-member
                {
                    // A FISTS number is given
                    if (memberNo != -1)
                    {
                        // Was the number ever issued?
                        if (memberNo > FistsLookup.MaxMemberNo)
                        {
                            // A number above the highest issued one is reported apart from an
                            // issued number whose callsign was not found.
                            reporter.AddMemberNoNotIssuedYet(startTime, callsign, memberNo);
                        }
                        else
                        {
                            // Cannot find callsign for FISTS number
                            reporter.AddMemberNoLogOnly(startTime, callsign, memberNo);
                        }
                    }
                }
            }

            // Maximum QSO is 1 point a day
            if ((ignore == false) && utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, memberNo, startTime))
            {
                // Runs only on QSOs still valid at this point, using the session's Utilities
                // instance. The date in the message is formatted as year/month/day.
                reporter.AddGeneral(startTime, callsign, "QSO ignored: Already worked once on " + startTime.ToString("yyyy/MM/dd"));
                ignore = true;
            }

            // Validate my grid square
            // If there is no grid square given, we will assume the area is the same as is entered in Preferences.
            if (ignore == false)
            {
                if (myGridSquare.Length == 0)
                {
                    // An empty own square is replaced with the entrant's square before both the
                    // exchange check and the locator parse use it.
                    myGridSquare = entrantGridSquare;
                }

                // Empty strings and -1 fill fields this exchange does not use. Any non-empty
                // returned text is treated as failure and logged.
                string exchangeError = ActivityCore.ValidateExchange(exchange,
                                                                     name,
                                                                     String.Empty,
                                                                     rstRcvd,
                                                                     String.Empty,
                                                                     -1,
                                                                     gridSquare,
                                                                     myGridSquare);
                if (exchangeError.Length != 0)
                {
                    ignore = true;
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: " + exchangeError);
                }
            }

            // Valid Qso
            MLocator mLocator = null;
            MLocator myMLocator = null;
            if (ignore == false)
            {
                // Cut to six characters before parsing, for example "AB12cd34" becomes "AB12cd".
                // Shorter squares are left unchanged.
                if (myGridSquare.Length > 6)
                    myGridSquare = myGridSquare.Substring(0, 6);
                if (gridSquare.Length > 6)
                    gridSquare = gridSquare.Substring(0, 6);

                // mLocator is parsed from the entrant's own square and myMLocator from the worked
                // station's square. Only a null mLocator drops the QSO here.
                mLocator = MLocator.GetMLocator(myGridSquare);
                myMLocator = MLocator.GetMLocator(gridSquare);

                if (mLocator == null)
                {
                    reporter.AddGeneral(startTime,
                                        callsign,
                                        "QSO ignored: " +
                                        String.Format("My Locator is invalid: '{0}'", myGridSquare));
                    ignore = true;
                }
            }

            if (ignore == false)
            {
                int subPoints;

                // A QSO with a member number above zero scores 2 base points, and any other QSO
                // scores 1.
                if (memberNo > 0)
                {
                    subPoints = 2;
                }
                else
                {
                    subPoints = 1;
                }

                // Multipliers
                double d1 = mLocator.GetTwoMetreDistance(myMLocator);
                // The cast binds before the division, so 157.8 becomes 157 and then 15. A result
                // of -1 stays -1.
                int distance = (d1 == -1d ? -1 : (int)d1 / 10);

                var qso = new FistsAwardQso(callsign,
                                            startTime,
                                            startTime,
                                            TimeSpan.Zero,
                                            band,
                                            Math.Round(freq, 3),
                                            callsign,
                                            rstRcvd,
                                            String.Empty,
                                            0,
                                            0.0,
                                            name,
                                            gridSquare,
                                            -1,
                                            String.Empty,
                                            String.Empty,
                                            memberNo,
                                            0,
                                            String.Empty,
                                            String.Empty,
                                            stationCallsign,
                                            operater,
                                            ownerCallsign,
                                            gridSquare,
                                            String.Empty,
                                            0,
                                            (FistsAwardQso.FistsAmContestDetails)null);

                qso.MyGridsquare = myGridSquare;
                qso.SubPoints = subPoints;
                // Distance keeps the whole distance (157 in the example), while Multiplier holds
                // the divided value (15).
                qso.Distance = (int)d1;
                qso.Multiplier = distance;
                // A multiplier of 1 or less counts as 1. For example, a member QSO at 157.8 scores
                // 2 × 15 = 30, and one at 19.0 scores 2 × 1 = 2.
                qso.Points = subPoints * (distance > 1 ? distance : 1);

                // Every accepted QSO is recorded in the entrant's callsign list before it goes
                // into its session list.
                myCalls.AddCallsign(qso);

                // This relies on ConvertDay having already added the list for this sessionIndex.
                qsoLists[sessionIndex].Add(qso);
            }
        }

        #endregion // Methods
    }
}
