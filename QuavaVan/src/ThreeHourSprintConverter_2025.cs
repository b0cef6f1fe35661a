/*
 * Scores a three-hour sprint in which only the best three-hour stretch of the log counts. Convert
 * reads the rows inside the first session's start and end, in time order, and passes each to
 * ConvertRecord. ConvertRecord validates each QSO and appends it, with its points, to the QsoList
 * field. Convert then treats every accepted QSO as the start of a candidate window and totals the
 * points of the distinct stations in it. It keeps the highest-scoring window, reports that
 * window's repeat QSOs and replaces QsoList with the window's QSOs, which form the single result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using static QuavaVan.FISTSLogConv;

namespace QuavaVan
{
    class ThreeHourSprintConverter_2025 : FistsActivities.ThreeHourSprintConverter
    {
        #region Variables

        /// <summary>
        /// The activity's exchange rules, set in Convert. ConvertRecord checks the reports against
        /// them, passing empty name and QTH.
        /// </summary>
        private FistsActivity.ExchangeDetails Exchange;

        /// <summary>
        /// Collects every accepted QSO, including those that fall outside the winning window.
        /// </summary>
        private ActivityCore.TransmittedCallsignList MyCalls;

        /// <summary>
        /// ConvertRecord fills this with every accepted QSO in time order. Convert then points it
        /// at the winning period's list, which becomes the result.
        /// </summary>
        private List<FistsAwardQso> QsoList = new List<FistsAwardQso>(128);
        #endregion Variables

        // Generic activity event handler
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, SourceDetails sourceDetails, MessageReporting reporter, FistsActivity activity, out FistsActivityResultSet results)
        {
            MyCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // The closing date and the filter window both come from the first session's own dates.
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

            DateTime contestStart = activity.Sessions[0].Start;
            DateTime contestEnd = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;

            Exchange = activity.Exchange;


            if (tbl != null)
            {
                // Sorting by start time leaves QsoList in time order. Each period therefore meets
                // a station's earlier QSO first, and periods are examined from earliest to latest.
                string filter = activity.GetRowFilter2016(contestStart, contestEnd);
                string sort = "COL_TIME_ON ASC";

                DataView view = new DataView(tbl, filter, sort, DataViewRowState.CurrentRows);

                foreach (DataRowView row in view)
                {
                    LogbookDataSet.LOGBOOKRow area = (LogbookDataSet.LOGBOOKRow)row.Row;
                    Utilities.RemoveNulls(area);

                    DateTime startTime = area.COL_TIME_ON;
                    Callsign callsign = Callsign.GetCallsign(area.COL_CALL);
                    string band = area.COL_BAND;
                    double freq = area.COL_FREQ;
                    string rstRcvd = area.COL_RST_RCVD;
                    string rstSent = area.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(area.COL_QSO_COMPLETE);
                    string operater = area.COL_OPERATOR;
                    string stationCallsign = area.COL_STATION_CALLSIGN;
                    string ownerCallsign = area.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = area.COL_FISTS;
                    string propmode = area.COL_PROP_MODE;

                    string comment = Utilities.CombineCommentFields(area);

                    ConvertRecord(startTime, callsign, band, freq,
                                  rstRcvd, rstSent, qsoComplete,
                                  operater, ownerCallsign, stationCallsign, fistsMemberNo,
                                  propmode, comment, reporter);

                } // foreach row in table


                // Find Highest Scoring 3-hour period.

                // By observation, have to check every QSO against later QSOs within the 3-hour period to figure out the highest scoring 3-hour period,
                // because the decision depends on duplicates.

                List<ThreeHourPeriod> periods = new List<ThreeHourPeriod>(QsoList.Count);

                // Each accepted QSO starts one candidate period. For n QSOs this gives n periods,
                // each scanned against all n QSOs.
                foreach (FistsAwardQso qso in QsoList)
                {
                    ThreeHourPeriod period = new ThreeHourPeriod(qso);

                    Dictionary<string, string> contacted = period.ContactedCallsigns;

                    foreach (FistsAwardQso testQso in QsoList)
                    {
                        // The window is inclusive at both ends. testQso.EndTime equals its
                        // StartTime because ConvertRecord builds QSOs with zero duration. Example:
                        // a period starting 13:00 ends 15:59:59, so a QSO at 15:59:59 counts and
                        // one at 16:00 does not.
                        if (testQso.StartTime >= period.StartTime && testQso.EndTime <= period.EndTime)
                        {
                            string testCallsign = testQso.Callsign.CanonicalCallsign;

                            // contacted is the same dictionary as period.ContactedCallsigns.
                            // Callsign keys and member-number keys share it, so a QSO is a repeat
                            // if either its canonical callsign or, when positive, its member
                            // number is already there.
                            bool contactedCallsign = contacted.ContainsKey(testQso.Callsign.CanonicalCallsign);

                            if (!contactedCallsign && testQso.MemberNo > 0)
                            {
                                contactedCallsign = contacted.ContainsKey(testQso.MemberNo.ToString());
                            }

                            if (contactedCallsign)
                            {
                                // Repeats are set aside unscored, so they can be reported if this
                                // period wins.
                                period.DuplicateQsoList.Add(testQso);
                            }
                            else
                            {
                                // Both keys are registered. Example: station A with member 123 at
                                // 13:10, then station B also giving member 123 at 14:00: the
                                // second QSO is treated as a repeat in any period holding both.
                                period.ContactedCallsigns.Add(testCallsign, testCallsign);
                                if (testQso.MemberNo > 0)
                                {
                                    contacted[testQso.MemberNo.ToString()] = testCallsign;
                                }
                                period.QsoList.Add(testQso);
                                period.Points += testQso.Points;
                            }
                        }
                    }

                    periods.Add(period);
                }

                Trace.WriteLine(string.Format("\r\nThree Hour Sprint {0:yyyy}: Reviewing {1} three-hour periods\r\n", activity.Sessions[0].Start, periods.Count));

                // With no accepted QSO there are no periods. QsoList stays empty and no best
                // period is reported.
                if (periods.Count > 0)
                {
                    ThreeHourPeriod highestScoringPeriod = null;

                    foreach (ThreeHourPeriod period in periods)
                    {
                        // Strict greater-than keeps the earliest period on a tie. Example: periods
                        // starting 13:00 and 13:20 both scoring 40 leave 13:00 as the winner.
                        if (highestScoringPeriod == null || period.Points > highestScoringPeriod.Points)
                        {
                            TraceLine(period, "New highest scoring period");
                            highestScoringPeriod = period;
                        }
                        else
                        {
                            TraceLine(period);
                        }
                    }

                    // Report early to account for duplicates
                    foreach (FistsAwardQso qso in highestScoringPeriod.DuplicateQsoList)
                    {
                        // Only the winning period's repeats are reported. Repeats in other periods
                        // leave no message.
                        reporter.AddGeneral(qso.StartTime, qso.Callsign, "QSO ignored: Only one QSO with an operator in the 3-hour period " +
                                                                         Utilities.ToQsoListTimeString(highestScoringPeriod.StartTime) + "–" + Utilities.ToQsoListTimeString(highestScoringPeriod.EndTime) + " is allowed.");
                    }

                    // Display highest scoring period needs to pick up all the QSOs in the list, so no duplicate removal here

                    TraceLine(highestScoringPeriod, "Final highest scoring period");

                    // From here on the result holds only the winning period's QSOs. Accepted QSOs
                    // outside it are left out without a message.
                    QsoList = highestScoringPeriod.QsoList;

                    // The period is shown as its start and end times joined by a dash, e.g.
                    // 13:00–15:59:59 in whatever format ToQsoListTimeString produces.
                    reporter.ReportMessage("Highest Scoring 3-hour Period is " +
                                           Utilities.ToQsoListTimeString(highestScoringPeriod.StartTime) + "–" + Utilities.ToQsoListTimeString(highestScoringPeriod.EndTime));
                }
                Trace.WriteLine(string.Empty);
            }
            else
            {
                results = null;
                // A null table sets results to null and then throws an ArgumentException.
                throw new ArgumentException("ThreeHourSprintConverter_2025.Convert: No data table supplied");
            }

            // The month and year in the result titles come from the session's start date.
            string monthName = Utilities.MonthNameEnglishLocal(activity.Sessions[0].Start);
            int monthNumber = activity.Sessions[0].Start.Month;
            int yearNumber = activity.Sessions[0].Start.Year;

            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Format("{0} {1}", monthName, yearNumber.ToString()),
                                                   activity.EntryUrl,
                                                   activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                                   new DateTime(yearNumber, monthNumber, 1),
                                                   MyCalls,
                                                   sourceDetails)
            {
                LastEntryDate = lastEntryDate,
                StartDate = activity.Sessions[0].Start
            };
            results.Results.Add(new FistsActivityResult(QsoList));

            // When QsoList is empty and nothing was reported, the activity's no-QSOs text is shown
            // instead, if it has one.
            if (QsoList.Count > 0 || reporter.HasMessages)
            {
                reporter.CombineMessages(false);
            }
            else // No QSOs and no messages
            {
                string noQsosText = activity.NoQsosFoundText(yearNumber, monthNumber);
                if (!string.IsNullOrEmpty(noQsosText))
                {
                    reporter.ReportMessage(noQsosText);
                }
            }
        }


        #region ThreeHourPeriod

        private class ThreeHourPeriod
        {
            public FistsAwardQso FirstQso;
            public DateTime StartTime;
            public DateTime EndTime;
            public int Points;
            public Dictionary<string, string> ContactedCallsigns;
            public List<FistsAwardQso> DuplicateQsoList;
            public List<FistsAwardQso> QsoList;

            public ThreeHourPeriod(FistsAwardQso qso)
            {
                FirstQso = qso;
                StartTime = qso.StartTime;
                // The end is the start plus three hours minus one second, e.g. 13:00:00 to
                // 15:59:59. A QSO exactly three hours after the start therefore falls outside.
                EndTime = qso.StartTime.AddHours(3).AddSeconds(-1);
                Points = 0;
                // The capacities are only starting sizes; the collections grow as needed.
                ContactedCallsigns = new Dictionary<string, string>(1024);
                DuplicateQsoList = new List<FistsAwardQso>(128);
                QsoList = new List<FistsAwardQso>(128);
            }
        }

        #endregion ThreeHourPeriod

        private static void TraceLine(ThreeHourPeriod period, string message = null)
        {
            // Produces lines such as "13:00: QSOs:  25, Points:  84: New highest scoring period".
            // The counts are padded to width 3, and the note and its colon are left off when
            // message is empty.
            Trace.WriteLine(string.Format("{0:HH\\:mm}: QSOs: {1,3}, Points: {2,3}{3}",
                                          period.StartTime,
                                          period.QsoList.Count,
                                          period.Points,
                                          string.Format((string.IsNullOrEmpty(message) ? string.Empty : ": " + message))
                                         ));
        }


        #region ConvertRecord

        private void ConvertRecord(DateTime startTime, Callsign callsign,
                                   string band,
                                   double freq, string rstRcvd, string rstSent, bool qsoComplete,
                                   string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo,
                                   string propMode,
                                   string comment,
                                   MessageReporting reporter)
        {
            // Name and QTH are not stored for the sprint, so the comment is used only for the
            // member number.
            QsoCommentValues commentValues = new QsoCommentValues(comment, true);

            int memberNo;
            bool logError;

            // Returns the member number from fistsMemberNo or the comment, and sets logError on
            // failure. The checks below are added to that flag.
            Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out memberNo, out logError);

            // Check that received some details
            logError = logError
                       || qsoComplete == false
                       || !Utilities.IsAcceptablePropMode(propMode)
                       || callsign.IsCallsignCQ;

            // Incomplete, CQ, unacceptable-mode and member-number failures stop here, with no
            // message from this method.
            if (!logError)
            {
                string reason;

                // freq is passed by ref, so the value stored on the QSO is the value after this
                // check.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out reason))
                {
                    reporter.AddGeneral(startTime, callsign, reason);
                    logError = true;
                }

                if (!logError)
                {
                    // This call reports and flags its own failures, and runs only after a valid
                    // frequency.
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, memberNo, reporter, out logError);
                }

                if (!logError)
                {
                    // Check name for callsign within the callsign field

                    string invalidReason = ActivityCore.ValidateExchange(Exchange, string.Empty, string.Empty, rstRcvd, rstSent, -1, string.Empty, string.Empty);

                    // Name and QTH go to ValidateExchange empty, so only the logged reports are
                    // supplied. A non-empty return is reported as the reason for ignoring the QSO.
                    if (invalidReason.Length > 0)
                    {
                        logError = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + invalidReason);
                    }

                    // Now grunted add the QSO to the total
                    if (!logError)
                    {
                        int points = Utilities.FistsPoints_1_3_5_8(callsign, memberNo);

                        // The QSO gets zero duration, so its EndTime equals its StartTime.
                        // Convert's window test relies on this when it compares EndTime.
                        FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq,
                                                              callsign, rstRcvd, rstSent, 0, 0, string.Empty, string.Empty, -1, string.Empty, string.Empty,
                                                              memberNo, 0, string.Empty, string.Empty,
                                                              stationCallsign, operater, ownerCallsign, string.Empty, string.Empty,
                                                              0, null)
                        {
                            Points = points
                        };
                        MyCalls.AddCallsign(qso);
                        // There is no duplicate check here. Repeats stay in QsoList and are sorted
                        // out per period in Convert.
                        this.QsoList.Add(qso);
                    }
                }
            } // Values seen so far OK
        }

        #endregion ConvertRecord
    }
}
