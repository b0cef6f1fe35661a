using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Data;

namespace QuavaVan
{
    /// <summary>
    /// This converter class handles FISTS Ladder of Activity sessions.
    /// </summary>
    internal class LadderConverter_2023 : FistsActivities.LadderConverter
	{
        /// <summary>
        /// One of the four Sunday sessions: its start time, running score and QSOs. Each base
        /// callsign counts once per session.
        /// </summary>
        internal class SessionReport : IComparable<SessionReport>
        {
            #region Private fields

            private DateTime sessionTime;
            private int score;
            private StringDictionary callsigns;

            #endregion

            #region Interface methods

            /// <summary>
            /// Compares one session report with another by score, highest first.
            /// Required by Array.Sort()
            /// </summary>
            /// <param name="obj">The object to compare.</param>
            /// <returns>An indication of the comparison.</returns>
            public int CompareTo(SessionReport obj)
            {
                // Reversed so that Array.Sort puts the highest score first. Array.Sort is not
                // stable, so among equal scores the order after sorting does not follow session
                // order.
                if (score < obj.score) return 1;
                else if (score == obj.score) return 0;
                else return -1;
            }
            #endregion

            #region Public properties

            internal DateTime SessionTime
            {
                get { return sessionTime; }
            }
            internal int Score
            {
                get { return score; }
            }
            private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

            #endregion

            #region Constructors

            internal SessionReport(DateTime sessionTime)
            {
                this.sessionTime = sessionTime;
                score = 0;
                this.callsigns = new StringDictionary();
            }
            #endregion

            public List<FistsAwardQso> QsoList
            {
                get { return qsoList; }
            }
            /// <summary>
            /// Only the first QSO with a given base callsign adds points and is kept. Later ones
            /// are dropped without a message. StringDictionary keys are case-insensitive.
            /// </summary>
            internal void Add(Callsign callsign, int points, FistsAwardQso qso)
            {
                string base_callsign = callsign.BaseCallsign;
                if (!callsigns.ContainsKey(base_callsign))
                {
                    score += points;
                    callsigns.Add(base_callsign, base_callsign);
                    qsoList.Add(qso);
                }
            }
        }
        private Utilities utils = new Utilities();
 		private FistsActivity.ExchangeDetails exchange;
		private ActivityCore.TransmittedCallsignList myCalls;
        private SessionReport[] sessionReports = null;
        /// <summary>
        /// Counts accepted records that have a grid square, across all four sessions.
        /// </summary>
        private int qsosWithLocator = 0;
        private DateTime secondSundayDate = DateTime.MinValue;
        private DateTime fourthSundayDate = DateTime.MinValue;

        /// <summary>
		/// Convert the ADIF records for this activity.
		/// </summary>
		/// <param name="tbl">The data table to be converted.</param>
		/// <param name="reporter">Used to report the results of this conversion.</param>
		/// <param name="monthNumber">The month number (1-12).</param>
		/// <param name="monthNumberNext">The number of the month after monthNumber, cycling through the 12 months.</param>
		/// <param name="monthName">The name of the three-letter month abbreviation to display.</param>
		/// <param name="yearNumber">The year number (e.g. 2005) to filter on.</param>
		/// <param name="yearNumberNext">The year number (e.g. 2005) of the month after monthNumber, cycling through the 12 months.</param>
		/// <param name="activity">An instance of the derived class controlling the activity</param>
		/// <param name="results">The results of this activity conversion will be put here.</param>
		public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails,
            MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext,
            FistsActivity activity, out FistsActivityResultSet results)
		{
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            qsosWithLocator = 0;

			DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);
			reporter.Title = "Report on " + activity.Title;

            // Establish the dates of the second and fourth Sundays of the month
            DateTime firstDayOfMonth = new DateTime(yearNumber, monthNumber, 1);
            // DayOfWeek runs from Sunday 0 to Saturday 6. If the 1st is a Wednesday (3), 8-3 = 5,
            // so the Sundays fall on the 5th, 12th and 26th. The fourth Sunday is never later than
            // the 28th, so it exists in every month, February included.
            int dayOfMonth1 = (firstDayOfMonth.DayOfWeek == DayOfWeek.Sunday ? 1 : (8-(int)firstDayOfMonth.DayOfWeek));
            int dayOfMonth2 = dayOfMonth1 + 7;
            int dayOfMonth4 = dayOfMonth1 + (7*3);

            secondSundayDate = new DateTime(yearNumber, monthNumber, dayOfMonth2);
            fourthSundayDate = new DateTime(yearNumber, monthNumber, dayOfMonth4);
            // ConvertRecord's session lookup relies on this index order: second Sunday 14:00,
            // 18:00, then fourth Sunday 14:00, 18:00.
            sessionReports = new SessionReport[4]
            {
                new SessionReport(secondSundayDate.AddHours(14)),
                new SessionReport(secondSundayDate.AddHours(18)),
                new SessionReport(fourthSundayDate.AddHours(14)),
                new SessionReport(fourthSundayDate.AddHours(18))
            };
            System.Diagnostics.Debug.Assert(secondSundayDate.DayOfWeek == DayOfWeek.Sunday, "Second Sunday date calculation gone wrong");
            System.Diagnostics.Debug.Assert(fourthSundayDate.DayOfWeek == DayOfWeek.Sunday, "Fourth Sunday date calculation gone wrong");

            exchange = activity.Exchange;

            if (tbl != null)
            {
                // The filter must keep out records before the second Sunday's 14:00 session,
                // because ConvertRecord finds no session for them.
                string filter = activity.GetRowFilter2016(secondSundayDate, fourthSundayDate, activity.Sessions[0].Start, activity.Sessions[0].End, activity.Sessions[1].Start, activity.Sessions[1].End);
                string sortCols = "COL_TIME_ON ASC";
                DataView dataView = new DataView(tbl, filter, sortCols, DataViewRowState.CurrentRows);
                foreach (DataRowView dataRowView in dataView)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)dataRowView.Row;
                    Utilities.RemoveNulls(row);
                    DateTime dtOn = row.COL_TIME_ON;
                    Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
                    string name = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string state = row.COL_STATE;
                    string band = row.COL_BAND;
                    double freq = row.COL_FREQ;
                    string rstRcvd = row.COL_RST_RCVD;
                    string rstSent = row.COL_RST_SENT;
                    Boolean qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string oper = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
                    string gridSquare = row.COL_GRIDSQUARE;
                    string propMode = row.COL_PROP_MODE;
                    string comment = Utilities.CombineCommentFields(row);

                    ConvertRecord(dtOn, callsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, oper, stationCallsign, ownerCallsign,
                        fistsMemberNo, gridSquare, propMode, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("LadderConverter_2017.Convert: No data table supplied");
            }

            // Find the two highest-scoring sessions
            SessionReport[] sortedSessionReports = (SessionReport[])sessionReports.Clone();
            Array.Sort(sortedSessionReports);

            // The top two are always taken, even with zero scores. The report labels them only
            // when the score is above zero.
            SessionReport scoreSession1 = sortedSessionReports[0];
            SessionReport scoreSession2 = sortedSessionReports[1];

            results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                activity.Title + " " + monthName, string.Format("{0} {1}", monthName, yearNumber.ToString()),
                activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), myCalls, sourceDetails);
            results.LastEntryDate = lastEntryDate;
            // The first of the following month; for December, AddMonths rolls it into January of
            // the next year.
            results.ProcessDate = new DateTime(yearNumber, monthNumber, 1).AddMonths(1);

            // Add all the qsos from all 4 sessions to the result by iterating
            // over the session reports and adding their qsos to the result.
            // Only add the definitive score for the two highest-scoring sessions.
            List<FistsAwardQso> fauxResults = new List<FistsAwardQso>(1000);
            foreach (SessionReport aReport in sessionReports)
            {
                bool isScoringSession = ((aReport == scoreSession1) || (aReport == scoreSession2));
                foreach (FistsAwardQso aQso in aReport.QsoList)
                {
                    if (!isScoringSession)
                    {
                        // Changes the QSO objects themselves. Outside the top two sessions, QSOs
                        // stay listed but score nothing.
                        aQso.Points = 0;
                        aQso.Explain = "Only 2 sessions are scored";
                    }
                    fauxResults.Add(aQso);
                }
            }
            results.Results.Add(new FistsActivityResult(fauxResults));
            results.SetDetail(FistsActivities.LadderConverter.Details.QsosWithLocator, qsosWithLocator);
            
            // Report the session scores in the results record
            StringBuilder msgBuilder = new StringBuilder(1000);
            msgBuilder.Append("Session scores\r\n");
            foreach (SessionReport aReport in sessionReports)
            {
                msgBuilder.Append("\t" + aReport.SessionTime.ToLongDateString() + " " + aReport.SessionTime.ToShortTimeString() + "\t" + aReport.Score.ToString());
                if (aReport.Score > 0)
                {
                    if (aReport == scoreSession1)
                    {
                        msgBuilder.Append("\tIncluded as highest score");
                    }
                    else if (aReport == scoreSession2)
                    {
                        msgBuilder.Append("\tIncluded as second highest score");
                    }
                }
                msgBuilder.Append("\r\n");
            }
            msgBuilder.Append("\r\n");
			reporter.ReportMessage(msgBuilder.ToString());
			reporter.CombineMessages(false);
		}

        /// <summary>
        /// Validate and add a record to the session in which it falls
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq,
            string rstRcvd, string rstSent, Boolean qsoComplete, string operater, string stationCallsign,
            string ownerCallsign, int fistsMemberNo, string gridSquare, string propMode, string comment, MessageReporting reporter)
        {
            // An accepted record goes into the session whose start is the latest at or before
            // startTime. There is no upper bound here, so session end times depend on the row
            // filter.
            int fistsMemberNoParsed;
            bool ignore;
            QsoCommentValues values = new QsoCommentValues(comment, false);
            Utilities.ExtractFistsFromComment2016(values, fistsMemberNo, out fistsMemberNoParsed, out ignore);

            ignore = ignore || !qsoComplete || !Utilities.IsAcceptablePropMode(propMode) || callsign.IsCallsignCQ;
            if (!ignore)
            {
                // Get the correct SessionReport instance
                SessionReport sessionReport = null; 
                // Checked latest first, so each QSO lands in the last session already started. A
                // QSO before second Sunday 14:00 leaves sessionReport null, and the Debug.Assert
                // fires only in debug builds.
                if (startTime >= fourthSundayDate.AddHours(18d))
                {
                    sessionReport = sessionReports[3];
                }
                else if (startTime >= fourthSundayDate.AddHours(14d))
                {
                    sessionReport = sessionReports[2];
                }
                else if (startTime >= secondSundayDate.AddHours(18d))
                {
                    sessionReport = sessionReports[1];
                }
                else if (startTime >= secondSundayDate.AddHours(14d))
                {
                    sessionReport = sessionReports[0];
                }
                else
                {
                    System.Diagnostics.Debug.Assert(false, "Invalid session date in QSO " + startTime.ToString());
                }

                string freqMessage;
                // May correct freq from band; a failure rejects the QSO.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out freqMessage))
                {
                    reporter.AddGeneral(startTime, callsign, freqMessage);
                    ignore = true;
                }
                // See if the station worked is a member
                if (!ignore)
                {
                    // Overwrites ignore with the membership result.
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, fistsMemberNoParsed, reporter, out ignore);
                }
                // Validate the exchange
                if (!ignore)
                {
                    // Use the name and state that have been supplied in the comment, if not in the record
                    if (name.Length == 0) name = values.Name;
                    if (qth.Length == 0) qth = values.Qth;
                    // State stands in for QTH when neither the record nor the comment gives one.
                    if (qth.Length == 0 && state.Length != 0) qth = state;

                    string msg = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
                    if (msg.Length != 0)
                    {
                        ignore = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + msg);
                    }
                }
                // Only one QSO per station per session is allowed
                if (!ignore && utils.WorkedCallsignOrMemberMaxOncePerLadderSession2022(callsign, fistsMemberNoParsed, startTime, sessionReport.SessionTime.Hour == 14))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per session is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
                    ignore = true;
                }
                // Validation for Fists Ladder complete
                if (!ignore)
                {
                    // Points depend on the worked station and its member number.
                    int points = Utilities.FistsPoints_1_3_5_8(callsign, fistsMemberNoParsed);

                    // State is kept so that the state of members can be seen
                    FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime,
                        TimeSpan.Zero, band, freq, callsign, rstRcvd, rstSent, 0d, 0d,
                        name, qth, -1, string.Empty, state, fistsMemberNoParsed, 0, string.Empty,
                        string.Empty, stationCallsign, operater, ownerCallsign,
                        string.Empty, string.Empty, 0, null);
                    qso.Points = points;

                    // Exchanging station to retain the entry.  Not actually being used if the entry is an image
                    myCalls.AddCallsign(qso);

                    // If the callsign isn't already in that session's collection, then add it
                    sessionReport.Add(callsign, points, qso);

                    // Counted per accepted record, even if SessionReport.Add dropped it as a
                    // repeat.
                    if (gridSquare.Trim().Length > 0)
                    {
                        qsosWithLocator++;
                    }
                }
            }
        }
    }
}
