/*
 * Scores one month of a ladder activity held in four sessions, at 14:00 and 18:00 on the second
 * and fourth Sundays. Convert works out those Sundays and builds one SessionReport per session. It
 * then passes each logbook row that the activity's row filter lets through, in start-time order,
 * to ConvertRecord. ConvertRecord validates a QSO, picks its session by start time and adds it
 * with its points to that session's report. Convert then ranks the sessions by score, keeps points
 * only for the two best, and writes a summary of session scores to the reporter. ConvertRecord
 * reads the Sunday dates and session array that Convert sets, so it only works when called from
 * inside Convert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using static QuavaVan.FISTSLogConv;

namespace QuavaVan
{
    class LadderConverter_2024 : FistsActivities.LadderConverter
    {
        #region Variables

        /// <summary>
        /// Kept as a field rather than created per row, so ConvertRecord makes the once-per-session
        /// check through the same Utilities instance for every row.
        /// </summary>
        Utilities utils = new Utilities();

        /// <summary>
        /// Exchange rules of the activity, copied in Convert and checked in ConvertRecord against
        /// each QSO's name, QTH and reports.
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;

        /// <summary>
        /// Receives every accepted QSO for the entrant, whichever session it falls in, and is
        /// handed to the result set at the end of Convert.
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls;

        /// <summary>
        /// Four sessions in chronological order: second Sunday 14:00 and 18:00, then fourth Sunday
        /// 14:00 and 18:00. ConvertRecord indexes this array directly and the summary is printed in
        /// this order, so the order must not change.
        /// </summary>
        SessionReport[] sessionReports = null;

        /// <summary>
        /// Counts accepted QSOs whose grid square is not blank. It is reset at the start of each
        /// Convert and stored as the QsosWithLocator detail.
        /// </summary>
        int qsosWithLocator = 0;

        /// <summary>
        /// Midnight of the month's second Sunday. ConvertRecord adds 14 or 18 hours to it to find
        /// session start times.
        /// </summary>
        DateTime secondSundayDate = DateTime.MinValue;
        /// <summary>
        /// Midnight of the fourth Sunday. Together with the second Sunday, it decides which session
        /// a QSO belongs to.
        /// </summary>
        DateTime fourthSundayDate = DateTime.MinValue;
        #endregion Variables

        // Generic activity event handler
        public override void Convert(Callsign entrantCallsign,
                                     LogbookDataSet.LOGBOOKDataTable tbl,
                                     SourceDetails sourceDetails,
                                     MessageReporting reporter,
                                     int monthNumber, int monthNumberNext, string monthName,
                                     int yearNumber, int yearNumberNext,
                                     FistsActivity activity,
                                     out FistsActivityResultSet results)
        {
            // A new list on every call, so callsigns from an earlier month's run do not carry
            // over.
            this.myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            qsosWithLocator = 0;

            // Closing date for entries, taken from the first session's definition for this year
            // and month and passed on to the result set.
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);

            reporter.Title = "Report on " + activity.Title;

            // Find second and fourth Sundays of the month at 2pm and 6pm local time

            DateTime firstOfMonthDT = new DateTime(yearNumber, monthNumber, 1);

            // Holds the day of the month of the first Sunday, not a weekday. DayOfWeek counts
            // Sunday as 0, so 8 minus the weekday lands on the next Sunday. Example: the 1st is a
            // Friday (5), 8 − 5 = 3, so the first Sunday is the 3rd. If the 1st is itself a Sunday
            // the result is 1.
            int firtOfMonthDOW = (firstOfMonthDT.DayOfWeek == DayOfWeek.Sunday) ? 1 : 8 - (int)firstOfMonthDT.DayOfWeek;    // 5  == FRIDAY, etc, DayOfWeek.SUNDAY == 0!

            // Adding 7 and 21 days gives the second and fourth Sundays. The first Sunday is at
            // most the 7th, so the fourth is at most the 28th, and the dates below are valid in
            // every month, February included. In the Friday example these are the 10th and the
            // 24th.
            int secondSunday = firtOfMonthDOW + 7;
            int fourthSunday = firtOfMonthDOW + 21;

            secondSundayDate = new DateTime(yearNumber, monthNumber, secondSunday);
            fourthSundayDate = new DateTime(yearNumber, monthNumber, fourthSunday);

            // Each session is stored at its start time. ConvertRecord later tests whether
            // SessionTime.Hour is 14 to tell the afternoon sessions from the evening ones.
            sessionReports = new SessionReport[4];
            sessionReports[0] = new SessionReport(secondSundayDate.AddHours(14)); // 2pm
            sessionReports[1] = new SessionReport(secondSundayDate.AddHours(18)); // 6pm
            sessionReports[2] = new SessionReport(fourthSundayDate.AddHours(14)); // 2pm
            sessionReports[3] = new SessionReport(fourthSundayDate.AddHours(18)); // 6pm

            // These Debug.Assert checks confirm that the arithmetic landed on Sundays; they are
            // compiled out of release builds.
            Debug.Assert(secondSundayDate.DayOfWeek == DayOfWeek.Sunday, "Second Sunday date calculation gone wrong");
            Debug.Assert(fourthSundayDate.DayOfWeek == DayOfWeek.Sunday, "Fourth Sunday date calculation gone wrong");

            exchange = activity.Exchange;
            // A null table is an error: results is set to null and an ApplicationException is
            // thrown, so none of the scoring below runs.
            if (tbl != null)
            {
                // Since this is a repeating activity the start and end dates of the sessions themselves
                // do not reflect the actual dates when this activity set was valid. They both have the start
                // of the first session and the end of the last.

                // Then find and process all relevant QSOs. Use the date specifications to filter the QSO dates.
                // Using a DataView is usually quicker than linear searches of the DataSet

                string filter = activity.GetRowFilter2016(secondSundayDate, fourthSundayDate,
                                                          activity.Sessions[0].Start, activity.Sessions[0].End,
                                                          activity.Sessions[1].Start, activity.Sessions[1].End);
                // Ascending start time means ConvertRecord sees each session's QSOs earliest
                // first. Where SessionReport.Add keeps only the first QSO for a base callsign, it
                // is therefore the earliest one that is kept.
                string sort = "COL_TIME_ON ASC";

                // DataViewRowState.CurrentRows leaves out rows that have been deleted from the
                // table.
                DataView view = new DataView(tbl, filter, sort, DataViewRowState.CurrentRows);

                foreach (DataRowView row in view)
                {
                    LogbookDataSet.LOGBOOKRow area = (LogbookDataSet.LOGBOOKRow)row.Row;
                    // The strings read below are used without null checks (Trim here, Length in
                    // ConvertRecord), so this call comes before any column is read.
                    Utilities.RemoveNulls(area);

                    DateTime startTime = area.COL_TIME_ON;
                    Callsign callsign = Callsign.GetCallsign(area.COL_CALL);
                    string name = area.COL_NAME.Trim();
                    string state = area.COL_STATE;
                    string qth = area.COL_QTH;
                    string band = area.COL_BAND;
                    double freq = area.COL_FREQ;
                    string rstRcvd = area.COL_RST_RCVD;
                    string rstSent = area.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(area.COL_QSO_COMPLETE);
                    string operater = area.COL_OPERATOR;
                    string stationCallsign = area.COL_STATION_CALLSIGN;
                    string ownerCallsign = area.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = area.COL_FISTS;
                    string gridSquare = area.COL_GRIDSQUARE;
                    string propmode = area.COL_PROP_MODE;

                    // A single comment string is built from the row so that ConvertRecord can take
                    // a member number, name and QTH from it.
                    string comment = Utilities.CombineCommentFields(area);

                    ConvertRecord(startTime, callsign, name, qth, state, band, freq,
                                  rstRcvd, rstSent, qsoComplete,
                                  operater, stationCallsign, ownerCallsign, fistsMemberNo,
                                  gridSquare, propmode, comment, reporter);
                } // foreach row in table
            }
            else
            {
                results = null;
                throw new ApplicationException("LadderConverter_2017.Convert: No data table supplied");
            }

            // Sorting a shallow copy leaves sessionReports in chronological order for the QSO list
            // and summary below. Both arrays hold the same SessionReport objects, which is why the
            // == comparisons later work.
            SessionReport[] sessionsSorted = (SessionReport[])sessionReports.Clone();

            // CompareTo orders by descending score. Example: session scores 10, 0, 25, 18 sort to
            // 25, 18, 10, 0, so only the two fourth-Sunday sessions are counted. Equal scores
            // compare as 0, so Array.Sort decides the order among tied sessions.
            Array.Sort(sessionsSorted);

            // Both entries always exist because the array has four sessions, even when every score
            // is 0.
            SessionReport highestScoringSession = sessionsSorted[0];
            SessionReport secondHighestScoringSession = sessionsSorted[1];

            results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                                                   activity.Title + " " + monthName,
                                                   string.Format("{0} {1}", monthName, yearNumber.ToString()),
                                                   activity.EntryUrl,
                                                   activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                                   new DateTime(yearNumber, monthNumber, 1),
                                                   myCalls,
                                                   sourceDetails)
            {
                // ProcessDate is the first day of the following month; for a January run it is 1
                // February of the same year.
                LastEntryDate = lastEntryDate,
                ProcessDate = new DateTime(yearNumber, monthNumber, 1).AddMonths(1)
            };

            // Every QSO from every session goes into the result, in session order. QSOs outside
            // the two top sessions stay listed with zero points and an explanation rather than
            // being dropped, despite the comment below.
            List<FistsAwardQso> resultQsoList = new List<FistsAwardQso>(1000);
            // Remove non-scoring QSOs
            foreach (SessionReport sessionReport in sessionReports)
            {
                bool highOrSecondSession = sessionReport == highestScoringSession || sessionReport == secondHighestScoringSession;
                foreach (FistsAwardQso qso in sessionReport.QsoList)
                {
                    if (!highOrSecondSession)
                    {
                        // This overwrites the points set in ConvertRecord. The session's own Score
                        // is not changed, so the summary still shows the raw total.
                        qso.Points = 0;
                        qso.Explain = "Only 2 sessions are scored";
                    }

                    resultQsoList.Add(qso);
                }
            }

            results.Results.Add(new FistsActivityResult(resultQsoList));

            results.SetDetail(Details.QsosWithLocator, qsosWithLocator);

            StringBuilder sb = new StringBuilder(1000);
            sb.Append("Session scores\r\n");

            foreach (SessionReport sessionReport in sessionReports)
            {
                // One tab-separated line per session: long date, short time and raw score.
                sb.Append("\t" + sessionReport.SessionTime.ToLongDateString() + " " + sessionReport.SessionTime.ToShortTimeString() + "\t" + sessionReport.Score.ToString());

                // A session with a zero score gets no label even if it sorted into the top two,
                // for example when only one session has any QSOs.
                if (sessionReport.Score > 0)
                {
                    if (sessionReport == highestScoringSession)
                    {
                        sb.Append("\tIncluded as highest score");
                    }
                    else if (sessionReport == secondHighestScoringSession)
                    {
                        sb.Append("\tIncluded as second highest score");
                    }
                }
                sb.Append("\r\n");
            }

            sb.Append("\r\n");
            // The summary is reported on every run, even when no QSO was accepted.
            reporter.ReportMessage(sb.ToString());
            reporter.CombineMessages(false);
            
        }

        // Ladder 2016+ event handler
        public void ConvertRecord(DateTime startTime, Callsign callsign,
                                   string name, string qth, string state, string band,
                                   double freq, string rstRcvd, string rstSent, bool qsoComplete,
                                   string operater, string stationCallsign, string ownerCallsign, int fistsMemberNo,
                                   string gridSquare, string propMode,
                                   string comment,
                                   MessageReporting reporter)
        {
            // The comment is parsed once here. Its name and QTH serve below as fallbacks for empty
            // log columns.
            QsoCommentValues commentValues = new QsoCommentValues(comment, true);

            int memberNo;
            bool logError;

            // Gives the member number to use, worked out from fistsMemberNo and the comment, and
            // sets logError if it fails. The later checks are ORed onto that flag.
            Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out memberNo, out logError);

            // Check that received some details
            logError = logError
                       || qsoComplete == false
                       || !Utilities.IsAcceptablePropMode(propMode)
                       || callsign.IsCallsignCQ;

            // A QSO that is incomplete, has an unacceptable propagation mode, is a CQ entry or
            // failed member-number extraction stops here. This method reports no message for these
            // cases.
            if (!logError)
            {
                SessionReport sessionReport = null;

                // The tests run from the latest session start to the earliest, each with only a
                // lower bound, so a QSO goes to the last session that started at or before it.
                // Example: 15:30 on the fourth Sunday fails the 18:00 test but passes the 14:00
                // one, giving sessionReports[2].
                if (startTime >= fourthSundayDate.AddHours(18))
                {
                    sessionReport = sessionReports[3];
                }
                else if (startTime >= fourthSundayDate.AddHours(14))
                {
                    sessionReport = sessionReports[2];
                }
                else if (startTime >= secondSundayDate.AddHours(18))
                {
                    sessionReport = sessionReports[1];
                }
                else if (startTime >= secondSundayDate.AddHours(14))
                {
                    sessionReport = sessionReports[0];
                }
                else
                {
                    Debug.Assert(false, "Invalid session date in QSO " + startTime.ToString());
                }

                string reason;

                // freq is passed by ref, so the QSO stores the value as it stands after this
                // check. On failure, the returned reason is reported against the QSO.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out reason))
                {
                    reporter.AddGeneral(startTime, callsign, reason);
                    logError = true;
                }

                if (!logError)
                {
                    // This call reports its own problems and sets logError itself. It only runs
                    // after the frequency has passed.
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, memberNo, reporter, out logError);
                }

                if (!logError)
                {
                    // Use details in the comment field just in case the normal locations were empty

                    if (name.Length == 0)
                    {
                        // The name comes from the log column first and from the comment only when
                        // that column is empty.
                        name = commentValues.Name;
                    }

                    if (qth.Length == 0)
                    {
                        // The QTH falls back first to the comment.
                        qth = commentValues.Qth;
                    }

                    // If there is still no QTH, the state column is used. Example: empty QTH, no
                    // QTH in the comment and state "OH" give the QTH "OH".
                    if (qth.Length == 0 && state.Length != 0)
                    {
                        qth = state;
                    }

                    // Check name for callsign within the callsign field

                    string invalidReason = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);

                    // ValidateExchange returns an empty string when the exchange is acceptable.
                    // Otherwise it returns a reason, which is prefixed and reported.
                    if (invalidReason.Length > 0)
                    {
                        logError = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + invalidReason);
                    }
                }

                // A multipart name only raises a warning, once per name; the QSO is still scored.
                if (!logError && ActivityCore.IsMultipartName(name))
                {
                    reporter.AddMultipartNameWarningOnce(startTime, callsign, name);
                }

                // Check that one QSO per session per callsign or member no

                if (!logError && utils.WorkedCallsignOrMemberMaxOncePerLadderSession2022(callsign, memberNo, startTime, sessionReport.SessionTime.Hour == 14))
                {
                    // Reached when the once-per-session check says this callsign or member number
                    // was already worked in the session. The check is given true for a 14:00
                    // session and false for an 18:00 one.
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per session is allowed.");
                    logError = true;
                }

                // Now grunted, add the QSO to the session totals

                if (!logError)
                {
                    // The points depend on the callsign and member number. They are stored on the
                    // QSO and added to the session score by SessionReport.Add.
                    int points = Utilities.FistsPoints_1_3_5_8(callsign, memberNo);

                    // Start and end are both the logged start time, with zero duration. The name
                    // and QTH stored here are the values after the fallbacks above.
                    FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq,
                                                          callsign, rstRcvd, rstSent, 0, 0, name, qth, -1, string.Empty, state,
                                                          memberNo, 0, string.Empty, string.Empty,
                                                          stationCallsign, operater, ownerCallsign, string.Empty, string.Empty,
                                                          0, null)
                    {
                        Points = points
                    };
                    // The QSO is recorded for the entrant whatever its session, even if the
                    // session report then declines it on the next line.
                    myCalls.AddCallsign(qso);
                    // Add ignores a QSO whose base callsign is already in this session. Its points
                    // are then not added, and it is left out of the session's QsoList.
                    sessionReport.Add(callsign, points, qso);

                    // The grid square is trimmed, so a value made only of spaces does not count as
                    // a locator.
                    if (gridSquare.Trim().Length > 0)
                    {
                        qsosWithLocator++;
                    }
                }
            } // Values seen so far OK
        }

        /// <summary>
        /// Running tally for one session: its start time, total score, the QSOs kept and the base
        /// callsigns already counted.
        /// </summary>
        internal class SessionReport : IComparable<SessionReport>
        {
            private readonly DateTime sessionTime;
            private int score;
            /// <summary>
            /// Used as a set of base callsigns. StringDictionary stores keys in lower case, so
            /// matching ignores case.
            /// </summary>
            private readonly System.Collections.Specialized.StringDictionary callsigns;

            // Used to order the list of sessions by decreasing score
            public int CompareTo(SessionReport obj)
            {
                // This reverses the usual sense of a comparison, so sorting gives descending
                // scores. Example: a 12-point session compared with a 20-point one returns 1, so
                // the 20-point session sorts first.
                if (score < obj.score)
                {
                    return 1;
                }

                if (score == obj.score)
                {
                    return 0;
                }

                return -1;
            }

            internal DateTime SessionTime { get { return sessionTime; } }
            internal int Score { get { return score; } }

            /// <summary>
            /// The same list instance is exposed through QsoList, and Convert changes the Points of
            /// the QSOs inside it.
            /// </summary>
            private readonly List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

            internal SessionReport(DateTime sessionTime)
            {
                this.sessionTime = sessionTime;
                this.score = 0;
                this.callsigns = new System.Collections.Specialized.StringDictionary();
            }

            public List<FistsAwardQso> QsoList
            {
                get { return this.qsoList; }
            }

            internal void Add(Callsign callsign, int points, FistsAwardQso qso)
            {
                // Two QSOs whose callsigns share a BaseCallsign count once per session, and the
                // first one added wins.
                string baseCallsign = callsign.BaseCallsign;

                if (!callsigns.ContainsKey(baseCallsign))
                {
                    score += points;
                    callsigns.Add(baseCallsign, baseCallsign);
                    qsoList.Add(qso);
                }
            }
        }
    }
}
