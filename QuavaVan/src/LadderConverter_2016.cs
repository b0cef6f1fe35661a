using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Diagnostics;
using QuavaVan.FistsActivities;

namespace QuavaVan
{
	/// <summary>
	/// Provides a QSO data extract converter for the CW Lightning Ladder
    /// </summary>
	internal class LadderConverter_2016: FistsActivities.LadderConverter
    {
        /// <summary>
        /// Class providing a record of the score and QSOs of a Ladder session
        /// </summary>
        internal class SessionReport: IComparable<SessionReport>
        {
            private DateTime sessionTime;       // Time of the Ladder session
            private int score;      // Total number of points for ths session

            // Records the callsigns totting up to the score, to prevent accidental duplication of callsigns
            // The key and value are the same and equal to the call with the portable indicator removed
            private StringDictionary callsigns; // key = value

			// List of the QSOs in this session
            private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

            #region IComparable<GroupReport> Members

            /// <summary>
            /// Comparison function for ordering the top scores in descending order
            /// </summary>
            /// <param name="obj">Other SessionReport object to be compared with this one</param>
            /// <returns>1 if this (the first one) has a lower score than the second, 
            /// 0 if they scored the same, -1 if the first one is higher</returns>
            public int CompareTo(SessionReport obj)
            {
                // The comparison is reversed so that Array.Sort puts the highest score first.
                if (score < obj.score)
                    return 1;
                else if (score == obj.score)
                    return 0;

                return -1;
            }

            #endregion
            
            internal DateTime SessionTime
            {
                get { return sessionTime; }
            }

            internal int Score
            {
                get { return score; }
            }

            /// <summary>
            /// Constructs an object for a report on the specified session time
            /// </summary>
            /// <param name="sessionTime">Session time (second Sunday or fourth Sunday in the month, for 14:00 or 18:00 respectively</param>
            internal SessionReport(DateTime sessionTime)
            {
                this.sessionTime = sessionTime;
                score = 0;
                callsigns = new StringDictionary();
            }

			public List<FistsAwardQso> QsoList
			{
				get { return qsoList; }
			}
			
			/// <summary>
            /// Adds a QSO and associated points to the report for a session
            /// </summary>
            /// <param name="callsign">Station callsign</param>
            /// <param name="points">Number of points associated with this qso</param>
            /// <param name="qso">QSO record</param>
            internal void Add(Callsign callsign, int points, FistsAwardQso qso)
            {
                // Only the first QSO with a given base callsign in a session counts. Later ones
                // add no points and are left out of qsoList, so they do not appear in the final
                // list.
                string baseCallsign = callsign.BaseCallsign;
                if (!callsigns.ContainsKey(baseCallsign))
                {
                    score += points;
                    callsigns.Add(baseCallsign, baseCallsign);
					qsoList.Add(qso);
                }

				// QSO will be ignored in results display
            }

        }

        private Utilities utils = new Utilities();
        private FistsActivity.ExchangeDetails exchange;

        private ActivityCore.TransmittedCallsignList myCalls;

        // Array of sessions to be tabulated
        private SessionReport[] sessionReports = null;

        int qsosWithLocator = 0;


        // The second sunday of the month to be analysed
        DateTime secondSundayDate = DateTime.MinValue;

        // The fourth sunday of the month to be analysed
        DateTime fourthSundayDate = DateTime.MinValue;
        
        /// <summary>
        /// Converts the supplied data table (a subset of the logbook) for a qualifying period and activity
        /// </summary>
        /// <param name		="entrantCallsign">Callsign of the contest entrant.  This is output in the activity results</param>
        /// <param name		="tbl">Log data table to be converted</param>
        /// <param name		="sourceDetails">Details of the source of the logs</param>
        /// <param name		="reporter">Object used for reporting messages to the user</param>
        /// <param name		="monthNumber">Month number of activity entries</param>
        /// <param name		="monthNumberNext">Month number after the month specified by monthNumber</param>
        /// <param name		="monthName">Month name of activity entries</param>
        /// <param name		="yearNumber">Year number of activity entries</param>
        /// <param name		="yearNumberNext">Year number of activity entries, adjusted if December</param>
        /// <param name		="activity">Currently-selected activity</param>
        /// <param name		="results">Returns the results of the activity in progress</param>
        override public void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, 
            Int32 monthNumber, Int32 monthNumberNext, string monthName, Int32 yearNumber, Int32 yearNumberNext, FistsActivity activity, 
            out FistsActivityResultSet results)
        {
			myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
			qsosWithLocator = 0;
            // The last entry date comes from the first session definition of the activity, for the
            // given month.
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);

            reporter.Title = "Report on " + activity.Title;

            // Set the known second and fourth Sunday dates for the month to be analysed
            DateTime firstDate = new DateTime(yearNumber, monthNumber, 1);
            // DayOfWeek runs from Sunday as 0 to Saturday as 6. For a month starting on a
            // Wednesday (3), the first Sunday is 8 - 3 = 5, the second Sunday is the 12th and the
            // fourth is the 26th. The second Sunday always falls on the 8th to the 14th, so both
            // dates stay inside any month.
            int firstSundayDayNumber = (firstDate.DayOfWeek == DayOfWeek.Sunday) ? 1 : 8 - (int)firstDate.DayOfWeek;
            int secondSundayDayNumber = firstSundayDayNumber + 7;
            int fourthSundayDayNumber = firstSundayDayNumber + 21;

            // The fourth Sunday is the 22nd, 23th, 24th, 25th, 26th, 27th or 28th day of the month
            secondSundayDate = new DateTime(yearNumber, monthNumber, secondSundayDayNumber);
            fourthSundayDate = new DateTime(yearNumber, monthNumber, fourthSundayDayNumber);

            // Establish the four sessions to be reported
            this.sessionReports = new SessionReport[]
                {
                    new SessionReport(secondSundayDate.AddHours(14)),
                    new SessionReport(secondSundayDate.AddHours(18)),
                    new SessionReport(fourthSundayDate.AddHours(14)),
                    new SessionReport(fourthSundayDate.AddHours(18)),
                };
            
            // Check that the week days are indeed Sundays
            Debug.Assert (secondSundayDate.DayOfWeek == DayOfWeek.Sunday, "Second Sunday date calculation gone wrong");
            Debug.Assert(fourthSundayDate.DayOfWeek == DayOfWeek.Sunday, "Fourth Sunday date calculation gone wrong");
            
            this.exchange = activity.Exchange;

            // Get logs
            if (tbl != null)
            {

  				string filter = activity.GetRowFilter2016(secondSundayDate, fourthSundayDate, activity.Sessions[0].Start,  activity.Sessions[0].End,  activity.Sessions[1].Start, activity.Sessions[1].End);

                // Get the DataView that contains the sorted and filtered rows of the selected table
                DataView dv = new DataView(tbl, filter, "COL_TIME_ON ASC", System.Data.DataViewRowState.CurrentRows);

                foreach (DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;
                    Utilities.RemoveNulls(row);

                    DateTime timeOn = row.COL_TIME_ON;
                    Callsign call = Callsign.GetCallsign(row.COL_CALL);
                    string name = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string state = row.COL_STATE;
                    string band = row.COL_BAND;
                    double freq = row.COL_FREQ;
                    string rstRcvd = row.COL_RST_RCVD;
                    string rstSent = row.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string op = row.COL_OPERATOR;
                    string station = row.COL_STATION_CALLSIGN;
                    string owner = row.COL_OWNER_CALLSIGN;
                    int userfield01 = row.COL_FISTS;
                    string grid = row.COL_GRIDSQUARE;

                    string comment = Utilities.CombineCommentFields(row);

                    ConvertRecord(timeOn, call, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, op, station, owner,
                        userfield01, grid, comment, reporter);
                }
            }
			else
			{
				results = null;
				throw new ApplicationException("LadderConverter.Convert: No data table supplied");
			}

            // Sorting a shallow clone keeps sessionReports in chronological order, both for the
            // output and for the index-based lookup in ConvertRecord. topScorer and secondScorer
            // are still the same objects, so they can be compared by reference.
            SessionReport[] sortedSessionReports = (SessionReport[])this.sessionReports.Clone();
            // Array.Sort is not stable, so among sessions with equal scores, which one becomes top
            // or second is not defined. The counted total is the same either way. For example,
            // session scores of 7, 12, 0 and 9 count 12 and 9.
            Array.Sort(sortedSessionReports);
            SessionReport topScorer = sortedSessionReports[0];
            SessionReport secondScorer = sortedSessionReports[1];
            
            results = new FistsActivityResultSet(
                ActivityClass.FistsActivity,
                activity.Title + " " + monthName,
                String.Format("{0} {1}", monthName,yearNumber.ToString()),
                activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), 
                new DateTime(yearNumber,monthNumber,1),
				myCalls,
                sourceDetails);

            results.LastEntryDate = lastEntryDate;

            // Now work out the final best QSO list
            List<FistsAwardQso> finalList = new List<FistsAwardQso>(1000);

            foreach (SessionReport sessionReport in sessionReports)
            {
                // QSOs from all four sessions are output, but only those of the top two sessions
                // keep their points. The rest are listed at 0 with a reason, and the session Score
                // totals are not changed.
                bool useForFinalReport = (sessionReport == topScorer || sessionReport == secondScorer);
                foreach (FistsAwardQso qso in sessionReport.QsoList)
                {
                    if (!useForFinalReport)
                    {
                        qso.Points = 0;
                        qso.Explain = "Only 2 sessions are scored";
                    }
                    finalList.Add(qso);
                }
            }

            results.Results.Add(new FistsActivityResult(finalList));
            results.SetDetail(FistsActivities.LadderConverter.Details.QsosWithLocator, qsosWithLocator);

            StringBuilder sb = new StringBuilder(1000);
            sb.Append("Session scores\r\n");
            foreach (SessionReport sessionReport in sessionReports)
            {
                sb.Append("\t" + sessionReport.SessionTime.ToLongDateString() + " " + sessionReport.SessionTime.ToLongTimeString() + "\t" + sessionReport.Score.ToString());
                // The inclusion note is only written for sessions with points, so a zero-score
                // session that ranks second is not labelled.
                if (sessionReport.Score > 0)
                {
                    if (sessionReport == topScorer)
                        sb.Append("\tIncluded as highest score");
                    if (sessionReport == secondScorer)
                        sb.Append("\tIncluded as second highest score");
                }

                sb.Append("\r\n");
            }
            sb.Append("\r\n");
            reporter.ReportMessage(sb.ToString());
            
            reporter.CombineMessages(false);    // Don't display as dialog boxes
        }

        /// <summary>
        /// Converts a single logbook QSO record
        /// </summary>
        /// <param name		="startTime">Start time of the QSO, UTC</param>
        /// <param name		="callsign">Callsign associated with the QSO</param>
        /// <param name		="name">Name of the other person</param>
        /// <param name		="qth">QTH of the other person</param>
        /// <param name		="band">Band</param>
        /// <param name		="freq">Frequency</param>
        /// <param name="state">US State</param>
        /// <param name="qsoComplete">True if the QSO has been confirmed by both parties</param>
        /// <param name		="operater">Operator callsign</param>
        /// <param name		="stationCallsign">Station callsign</param>
        /// <param name		="ownerCallsign">Station owner callsign</param>
        /// <param name		="rstRcvd">RST received</param>
        /// <param name		="rstSent">RST sent</param>
        /// <param name		="fistsMemberNo">FISTS member number entered in the log - should be starred</param>
        /// <param name="gridssquare">Grid, if any</param>
        /// <param name		="comment">Comment field</param>
        /// <param name		="reporter">Returns details of errors and QSOs which cannot be used</param>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, 
            string band, double freq, string rstRcvd, string rstSent,
            bool qsoComplete, string operater, string stationCallsign, string ownerCallsign, 
            int fistsMemberNo, string gridssquare, string comment, MessageReporting reporter)
        {
            int memberNo;
            bool exclude;

            QsoCommentValues commentValues = new QsoCommentValues(comment, false);
            Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo,
                out memberNo, out exclude);
            // memberNo is set from the comment and the logged fistsMemberNo. A QSO not marked
            // complete is excluded in the same way as one the comment asks to exclude.
            exclude |= !qsoComplete;

            if (!exclude)
            {
                // The tests below run latest first, so a QSO belongs to the latest session start
                // at or before it. A QSO at 20:00 on the second Sunday goes to index 1. The
                // indices must match the order in which Convert builds sessionReports. The row
                // filter is expected to pass only QSOs from these four sessions.
                SessionReport sessionReport = null;

                // Get the Session report for sorting the results later
                if (startTime >= fourthSundayDate.AddHours(18))
                {
                    sessionReport = this.sessionReports[3];
                }
                else if (startTime >= fourthSundayDate.AddHours(14))
                {
                    sessionReport = this.sessionReports[2];
                }
                else if (startTime >= secondSundayDate.AddHours(18))
                {
                    sessionReport = this.sessionReports[1];
                }
                else if (startTime >= secondSundayDate.AddHours(14))
                {
                    sessionReport = this.sessionReports[0];
                }
                else
                {
                    Debug.Assert(false, "Invalid session date in QSO " + startTime.ToString());
                }

				// Get the frequency if possible, or work with the band only
                string reason;
                // ValidateFreqWithMessage may change freq through the reference, and the stored
                // QSO uses that value.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out reason))
                {
                    reporter.AddGeneral(startTime, callsign, reason);
                    exclude = true;
                }

                if (!exclude)
                {
                    // Check that the FISTS member number is starred
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, memberNo, reporter, out exclude);
                }

                // Hour 14 marks the afternoon session for the once-per-session check. The check
                // only runs after the frequency and member number have passed.
                if (!exclude && utils.WorkedCallsignOrMemberMaxOncePerLadderSession(callsign, memberNo, startTime, sessionReport.SessionTime.Hour == 14))
                {
                    reporter.AddGeneral(startTime, callsign, 
                        "QSO ignored: Only one QSO per session is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" " +
						"in your logbook Comment field for the one you don't want");
                    exclude = true;
                } 
               
				if (!exclude)
                {
                    if (name.Length == 0)
                        name = commentValues.Name;

                    if (qth.Length == 0)
                        qth = commentValues.Qth;

					// Provide a fix for Small Ladder Lightning
                    if (qth.Length == 0 && state.Length != 0)
                        qth = state;

					// name and qth must already be filled from the comment or state before this
					// check. No grid is passed, so the locator plays no part in the exchange
					// check.
					string err = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, 
                        -1, string.Empty, string.Empty);
                    if (err.Length > 0)
                    {
                        exclude = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + err);
                    }
                }
                
                // An exchange generates points for the receiving station
                // This is the other station
                if (!exclude)
                {
                    int points = Utilities.FistsPoints_1_2_3_5(callsign, memberNo);
                    FistsAwardQso qso = new FistsAwardQso(callsign,
                        startTime, startTime, TimeSpan.Zero,
                        band, freq, 
                        callsign,
                        rstRcvd,
                        rstSent,
                        0.0,
                        0.0,
                        name,
                        qth,
                        -1,
                        String.Empty,
                        state,
                        memberNo,
                        0,
                        String.Empty,
                        string.Empty,
                        stationCallsign,
                        operater,
                        ownerCallsign,
					    string.Empty,
                        string.Empty,
                        0,
                        null);

                    qso.Points = points;
                    
					// Add to the list of callsigns transmitted.  This is used when deciding whether
                    // an additional callsign needs to be transmitted that has won now
                    myCalls.AddCallsign(qso);

                    // myCalls is updated before Add, so a QSO that Add ignores as a repeated base
                    // callsign is still recorded as transmitted.
                    sessionReport.Add(callsign, points, qso);

					// This counts every accepted QSO with a non-blank grid, including one that Add
					// ignored.
					if (gridssquare.Trim().Length > 0)
						qsosWithLocator++;
				}
            }
        }
    }
}
