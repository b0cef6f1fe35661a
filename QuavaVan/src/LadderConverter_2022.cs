/*
 * Scores a monthly activity held in four sessions, at 14:00 and 18:00 on the second and fourth
 * Sundays. Convert works out those dates and creates one SessionReport per session. It feeds every
 * filtered logbook row, oldest first, to ConvertRecord, which validates the QSO, picks its session
 * by start time and adds it there. Afterwards only the two highest-scoring sessions keep their
 * points: QSOs in the other two stay listed at zero, and a per-session score summary is reported.
 * The Sunday dates and sessionReports are per-call state that ConvertRecord reads, so Convert must
 * set them first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using static QuavaVan.ActivityCore;
using QuavaVan.FistsActivities;
using QuavaVan.PublicService;

namespace QuavaVan
{
    class LadderConverter_2022 : LadderConverter
    {
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, FistsActivity activity, out FistsActivityResultSet results)
        {
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            // Per-month counters are reset here because the instance keeps them in fields between
            // calls.
            qsosWithLocator = 0;
            DateTime lastEntryTime = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);

            reporter.Title = "Report on " + activity.Title;
            DateTime dt = new DateTime(yearNumber, monthNumber, 1);
            // days2nd is the day of the month of the first Sunday. For example, a month starting
            // on Wednesday (DayOfWeek 3) gives 1 + 7 - 3 = 5, so the Sundays used are the 12th and
            // the 26th. A month starting on Sunday gives 1, so the 8th and the 22nd.
            int days2nd = ((int)dt.DayOfWeek == 0) ? 1 : 1 + 7 - (int)dt.DayOfWeek; //Defining first sunday of the month
            int days4th = days2nd + 14;
            secondSundayDate = new DateTime(yearNumber, monthNumber, days2nd + 7);
            fourthSundayDate = new DateTime(yearNumber, monthNumber, days4th + 7);
            // ConvertRecord indexes this array by position, so the order must stay second Sunday
            // 14:00, then 18:00, then fourth Sunday 14:00, then 18:00.
            sessionReports = new LadderConverter_2022.SessionReport[] {
                                            new LadderConverter_2022.SessionReport(secondSundayDate.AddHours(14)),
                                            new LadderConverter_2022.SessionReport(secondSundayDate.AddHours(18)),
                                            new LadderConverter_2022.SessionReport(fourthSundayDate.AddHours(14)),
                                            new LadderConverter_2022.SessionReport(fourthSundayDate.AddHours(18))
                                        };

            Debug.Assert(secondSundayDate.DayOfWeek == DayOfWeek.Sunday, "Second Sunday date calculation gone wrong");
            Debug.Assert(fourthSundayDate.DayOfWeek == DayOfWeek.Sunday, "Fourth Sunday date calculation gone wrong");

            exchange = activity.Exchange;

            if (tbl != null)
            {
                // The filter limits rows to the session windows on the two Sundays, using the
                // activity's first two session start and end times.
                string filter = activity.GetRowFilter2016(secondSundayDate, fourthSundayDate, activity.Sessions[0].Start, activity.Sessions[0].End, activity.Sessions[1].Start, activity.Sessions[1].End);
                string sort = "COL_TIME_ON ASC";
                DataView dataView = new System.Data.DataView(tbl, filter, sort, DataViewRowState.CurrentRows);
                foreach (DataRowView rowView in dataView)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)rowView.Row;
                    Utilities.RemoveNulls(row);

                    DateTime timeOn = row.COL_TIME_ON;
                    Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
                    string name = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string state = row.COL_STATE;
                    string band = row.COL_BAND;
                    double freq = row.COL_FREQ;
                    string rstRcvd = row.COL_RST_RCVD;
                    string rstSent = row.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string operater = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
                    string gridSquare = row.COL_GRIDSQUARE;
                    string propMode = row.COL_PROP_MODE;
                    string comment = Utilities.CombineCommentFields(row);
                    
                    ConvertRecord(timeOn, callsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, operater, stationCallsign, ownerCallsign, fistsMemberNo, gridSquare, propMode, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("LadderConverter_2017.Convert: No data table supplied");
            }

            // The reports are sorted on a copy so that sessionReports keeps its time order.
            // CompareTo sorts by descending score, so the first two entries are the
            // highest-scoring sessions.
            SessionReport[] reports = (SessionReport[])sessionReports.Clone();
            Array.Sort(reports);
            SessionReport report1 = reports[0];
            SessionReport report2 = reports[1];

            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName, String.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), myCalls, sourceDetails);
            results.LastEntryDate = lastEntryTime;
            // The processing date is the first day of the following month.
            results.ProcessDate = new DateTime(yearNumber, monthNumber, 1).AddMonths(1);

            List<FistsAwardQso> allQsos = new List<FistsAwardQso>(1000);

            foreach (SessionReport report in sessionReports)
            {
                // Reports are compared by reference, not by score, so two sessions with equal
                // scores are still told apart.
                bool isTop2 = (object)report == (object)report1 || (object)report == (object)report2;
                foreach (FistsAwardQso qso in report.QsoList)
                {
                    if (!isTop2)
                    {
                        // QSOs from sessions outside the top two stay in the result, but
                        // contribute no points.
                        qso.Points = 0;
                        qso.Explain = "Only 2 sessions are scored";
                    }
                    allQsos.Add(qso);
                }
            }

            results.Results.Add(new FistsActivityResult(allQsos));
            results.SetDetail(Details.QsosWithLocator, qsosWithLocator);

            StringBuilder sb = new StringBuilder(1000);
            sb.Append("Session scores\r\n");
            foreach (SessionReport sessionReport in sessionReports)
            {
                sb.Append("\t" + sessionReport.SessionTime.ToLongDateString() + " " + sessionReport.SessionTime.ToShortTimeString() + "\t" + sessionReport.Score.ToString());
                // Only a session with a positive score is labelled as included, so the summary
                // shows no labels for empty sessions.
                if (sessionReport.Score > 0)
                {
                    if ((object)sessionReport == (object)report1)
                        sb.Append("\tIncluded as highest score");
                    else if ((object)sessionReport == (object)report2)
                        sb.Append("\tIncluded as second highest score");
                }
                sb.Append("\r\n");
            }
            sb.Append("\r\n");

            reporter.ReportMessage(sb.ToString());
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Validates one QSO and, if it passes, adds it to the session whose start time it falls
        /// after. Rejections are reported through reporter, except where earlier flags set
        /// splitFile without a message.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq, string rstRcvd, string rstSent, bool qsoComplete, string operater, string stationCallsign, string ownerCallsign, int fistsMemberNo, string gridSquare, string propMode, string comment, MessageReporting reporter)
        {
            int comFistsMemberNo;
            bool splitFile;
            QsoCommentValues qsoComment = new QsoCommentValues(comment, false);
            // The out flag replaces any earlier value, and comFistsMemberNo is the member number
            // drawn from the log or comment; it is used by all the later checks.
            Utilities.ExtractFistsFromComment2016(qsoComment, fistsMemberNo, out comFistsMemberNo, out splitFile);

            // verify this is a QSL and not a callsign correction of some kind
            //
            splitFile = splitFile || !qsoComplete || !Utilities.IsAcceptablePropMode(propMode) || callsign.IsCallsignCQ;

            if (!splitFile)
            {
                SessionReport thisReport = null;

                // The latest session start not after the QSO wins. For example, 18:30 on the
                // fourth Sunday goes to sessions[3], and 15:00 on the second Sunday goes to
                // sessions[0]. The row filter is expected to exclude earlier times.
                if (startTime >= fourthSundayDate.AddHours(18)) thisReport = sessionReports[3];
                else if (startTime >= fourthSundayDate.AddHours(14)) thisReport = sessionReports[2];
                else if (startTime >= secondSundayDate.AddHours(18)) thisReport = sessionReports[1];
                else if (startTime >= secondSundayDate.AddHours(14)) thisReport = sessionReports[0];
                else
                {
                    Debug.Assert(false, "Invalid session date in QSO " + startTime.ToString());
                }

                string msg;
                // The frequency may be replaced through ref to agree with the band.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out msg))
                {
                    reporter.AddGeneral(startTime, callsign, msg);
                    splitFile = true;
                }

                // validate the FISTS membership number
                //
                if (!splitFile)
                {
                    // The membership check writes splitFile directly, overwriting the false that
                    // reached this point.
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, comFistsMemberNo, reporter, out splitFile);
                }


                // verify only one QSO for the session
                //
                if (!splitFile)
                {
                    // The last argument tells the check whether this is a 14:00 session; a QSO the
                    // check flags is rejected outright.
                    if (utils.WorkedCallsignOrMemberMaxOncePerLadderSession2022(callsign, comFistsMemberNo, startTime,thisReport.SessionTime.Hour == 14))
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per session is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
                        splitFile = true;
                    }
                }

                // verify the exchange from the log entries
                //
                if (!splitFile)
                {
                    // if the name or qth isn't already set from the log try and find
                    // then in the comment
                    //
                    if (name.Length == 0) name = qsoComment.Name;
                    if (qth.Length == 0) qth = qsoComment.Qth;
                    // As a last resort, the logged state is used as the QTH for the exchange check
                    // and is stored.
                    if (qth.Length == 0 && state.Length != 0) qth = state;

                    string exchangeErrorMsg = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
                    if (exchangeErrorMsg.Length != 0)
                    {
                        splitFile = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + exchangeErrorMsg);
                    }
                }

                if (!splitFile)
                {
                    int points = Utilities.FistsPoints_1_3_5_8(callsign, comFistsMemberNo);

                    // add the QSO as valid
                    //
                    FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, new TimeSpan(0), band, freq, callsign, rstRcvd, rstSent, 0, 0, name, qth, -1, string.Empty, state, comFistsMemberNo, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null);
                    qso.Points = points;
                    myCalls.AddCallsign(qso);
                    // Add ignores a second QSO with the same base callsign in this session, so the
                    // QSO counts neither in the score nor in the list. It has already been added
                    // to myCalls.
                    thisReport.Add(callsign, points, qso);

                    // A QSO with a non-blank locator is counted even when the session Add above
                    // ignored it as a repeat.
                    if (gridSquare.Trim().Length > 0) qsosWithLocator++;
                }
            }
        }


        /// <summary>
        /// Holds one session's accepted QSOs and its score, counting each base callsign once.
        /// </summary>
        internal class SessionReport : IComparable<SessionReport>
        {
            /// <summary>
            /// The order is reversed so that sorting puts the highest score first; equal scores
            /// compare as 0.
            /// </summary>
            public int CompareTo(SessionReport obj)
            {
                if (score < obj.score) return 1;
                else if (score == obj.score) return 0;
                else return -1;
            }

            internal DateTime SessionTime
            {
                get { return sessionTime; }
            }
            internal int Score
            {
                get { return score; }
            }

            private DateTime sessionTime;
            private int score;
            private StringDictionary callsigns;
            private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

            internal SessionReport(DateTime sessionTime)
            {
                this.sessionTime = sessionTime;
                this.score = 0;
                this.callsigns = new StringDictionary();
            }

            public List<FistsAwardQso> QsoList
            {
                get { return qsoList; }
            }

            /// <summary>
            /// Only the first QSO for each base callsign adds points and is listed; later ones are
            /// dropped silently.
            /// </summary>
            internal void Add(Callsign callsign, int points, FistsAwardQso qso)
            {
                string call = callsign.BaseCallsign;
                if (!callsigns.ContainsKey(call))
                {
                    score += points;
                    callsigns.Add(call, call);
                    qsoList.Add(qso);
                }
            }
        }

        private Utilities utils = new Utilities();
        /// <summary>
        /// Rebuilt by every Convert call; ConvertRecord reads it by index.
        /// </summary>
        private SessionReport[] sessionReports = null;

        /// <summary>
        /// Written into the result as the QsosWithLocator detail.
        /// </summary>
        private int qsosWithLocator = 0;

        /// <summary>
        /// Midnight at the start of each Sunday; session boundaries are derived by adding 14 or 18
        /// hours.
        /// </summary>
        DateTime secondSundayDate = DateTime.MinValue;
        DateTime fourthSundayDate = DateTime.MinValue;

        ActivityCore.TransmittedCallsignList myCalls;

        FistsActivity.ExchangeDetails exchange;
    }
}
