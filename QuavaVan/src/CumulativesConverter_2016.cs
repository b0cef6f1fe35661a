/*
 * Scores a logbook for a monthly activity held in two sessions. Convert takes the month's
 * sessions, filters the table to their time windows in time order and feeds each row to
 * ConvertRecord. ConvertRecord applies the rules and adds each accepted QSO to the SessionReport
 * whose date matches. The session reports, exchange rules, callsign list and locator count are
 * fields shared by the two methods, so ConvertRecord relies on Convert having set them first.
 * After all rows are fed, the reports are ranked by score, QSOs outside the top two are zeroed,
 * and the QSOs, locator count and per-session scores are reported.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Text;

using AdifUtilities;
using ControlLibrary;



namespace QuavaVan
{
	class CumulativesConverter_2016 : FistsActivities.CumulativesConverter
	{
		private Utilities utils = new Utilities();

		private ActivityCore.TransmittedCallsignList myCalls;

		/// <summary>
		/// Sessions for the current month
		/// </summary>
		private SessionReport[] sessionReports = null;

		/// <summary>
		/// Counts accepted QSOs that carry a non-blank grid square; ConvertRecord increments it and
		/// Convert reports it as the QsosWithLocator detail.
		/// </summary>
		int qsosWithLocator = 0;

		FistsActivity.ExchangeDetails exchange;

		DateTime secondSundayDate = DateTime.MinValue;
		DateTime fourthSundayDate = DateTime.MinValue;

		public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, FistsActivity activity, out FistsActivityResultSet results)
		{
			myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            reporter.Title = "Report on " + activity.Title;

			DateTime lastEntryDate;
			List<ActivitySession> sessions = activity.GetActivitySessionsForMonth(monthNumber);

			// With no sessions the method returns an empty result set with an explanatory message
			// instead of throwing.
			if (sessions.Count == 0)
			{
                string message = "There are no Cumulatives in " + monthName + " " + yearNumber.ToString();
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty, message, 0, 0);
				reporter.ReportMessage(message);
				return;
			}
			else
			{
				lastEntryDate = sessions[0].GetLastEntryDate();			// will be the same for both sessions
			}

			// One report per session, in session order; the code indexes sessions[1], so the
			// month's session list is taken to hold at least two entries.
			sessionReports = new SessionReport[] { new SessionReport(sessions[0].Start), new SessionReport(sessions[1].Start) };
			exchange = activity.Exchange;

			if (tbl != null)
			{
                // The filter spans both sessions' windows, and sorting by COL_TIME_ON feeds rows
                // to ConvertRecord in time order, which the once-per-session check and
                // SessionReport.Add then see.
                string filter = activity.GetRowFilter2016(sessions[0].Start, sessions[0].End, sessions[1].Start, sessions[1].End);
                string sortExpresion = "COL_TIME_ON ASC";
				DataView dv = new DataView((DataTable)tbl, filter, sortExpresion, DataViewRowState.CurrentRows);

				foreach (DataRowView drv in dv)
				{
					LogbookDataSet.LOGBOOKRow qsoRow = (LogbookDataSet.LOGBOOKRow)drv.Row;
					Utilities.RemoveNulls(qsoRow);						// Sets nulls to ""

					DateTime timeOn = qsoRow.COL_TIME_ON;
					DateTime timeOff = qsoRow.COL_TIME_OFF;
					Callsign callsign = Callsign.GetCallsign(qsoRow.COL_CALL);
					string name = qsoRow.COL_NAME.Trim();
					string qth = qsoRow.COL_QTH;
					string state = qsoRow.COL_STATE;
					string band = qsoRow.COL_BAND;
					double freq = qsoRow.COL_FREQ;
					string rstRcvd = qsoRow.COL_RST_RCVD;
					string rstSent = qsoRow.COL_RST_SENT;
					bool qsoComplete = Utilities.GetQsoComplete(qsoRow.COL_QSO_COMPLETE);
					string operater = qsoRow.COL_OPERATOR;
					string stationCallsign = qsoRow.COL_STATION_CALLSIGN;
					string ownerCallsign = qsoRow.COL_OWNER_CALLSIGN;
					int fistsMemberNo = qsoRow.COL_FISTS;
					string gridSquare = qsoRow.COL_GRIDSQUARE;
					string comment = Utilities.CombineCommentFields(qsoRow);

					ConvertRecord(
						timeOn,
						timeOff,
						callsign,
						name,
						qth,
						state,
						band,
						freq,
						rstRcvd,
                        rstSent,
						qsoComplete,
						operater,
						stationCallsign,
						ownerCallsign,
						fistsMemberNo,
						gridSquare,
						comment,
						reporter);
				}
			}
			else
			{
				results = null;
				throw new ApplicationException("CumulativesConverterConverter.Convert: No data table supplied");
			}

			// Sort...

			SessionReport[] sortedSessionReports = (SessionReport[])sessionReports.Clone();
			// Only the clone is sorted, so sessionReports keeps its session order for the QSO
			// output and the score message below. CompareTo sorts by descending score, so scores
			// 12 and 20 give best 20 and secondBest 12.
			Array.Sort(sortedSessionReports);
			SessionReport best = sortedSessionReports[0];
			SessionReport secondBest = sortedSessionReports[1];

			// Build the result set...

			results = new FistsActivityResultSet(
				ActivityClass.FistsActivity,
				activity.Title + " " + monthName,
                string.Format("{0} {1}", monthName, yearNumber.ToString()),
                activity.EntryUrl,
				activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                new DateTime(yearNumber, monthNumber, 1), 
				myCalls,
				sourceDetails);

            results.LastEntryDate = lastEntryDate;

			// For each session & QSO in session....

            List<FistsAwardQso> qsos = new List<FistsAwardQso>(1000);
			foreach (SessionReport session in sessionReports)
			{
                // Reference equality picks out the two top-ranked reports; QSOs in any other
                // session stay in the output but are set to zero points with an explanation.
                bool scored = (session == best || session == secondBest);
                foreach (FistsAwardQso qso in session.QsoList)
                {
                    if (!scored)
                    {
                        qso.Points = 0;
                        qso.Explain = "Only 2 sessions are scored";
                    }
                    qsos.Add(qso);
                }
            
            }

            results.Results.Add(new FistsActivityResult(qsos));
            results.SetDetail(Details.QsosWithLocator, qsosWithLocator);

			// Write optional messages for human readers...

			StringBuilder messagesLine =
				new StringBuilder(1000);
			// One tab-separated line per session, giving its start date, start time and score, in
			// session order.
			messagesLine.Append("Session scores\r\n");
			foreach (SessionReport session in sessionReports)
			{
				messagesLine.Append("\t" + session.SessionTime.ToLongDateString() + " " + session.SessionTime.ToLongTimeString()
					+ "\t" + session.Score.ToString());
				messagesLine.Append("\r\n");
			}

			messagesLine.Append("\r\n");
			reporter.ReportMessage(messagesLine.ToString());

			reporter.CombineMessages(false);
        }

		#region Conversion

		/// <summary>
		/// Applies the rules to one QSO in order: exclusion or incomplete, session date, duration,
		/// frequency, member number, one QSO per session, then exchange. Each failing step sets
		/// ignore and usually reports why, and later steps run only while ignore is false. An
		/// accepted QSO is scored, then added to the transmitted callsign list and to its session's
		/// report.
		/// </summary>
		public void ConvertRecord(
			DateTime /*(ADIF) TIME_ON*/ startTime,
			DateTime /*(ADIF) TIME_off*/ endTime,
            Callsign callsign,
            string name,
			string qth,								// used for active allies
			string state,							// for US operators may need to change to zone for on-line check :(
			string band,
			double freq,
			string rstRcvd,
            string rstSent,
			bool qsoComplete,
			string operater,
			string stationCallsign,
			string ownerCallsign,
			int fistsMemberNo,
			string gridssquare,
			string comment,
			MessageReporting reporter)
		{
			int memberNo;
			bool ignore;

			QsoCommentValues commentValues = new QsoCommentValues(comment, false);

            // Yields the member number and an initial ignore flag from the comment values and the
            // logged member number; an incomplete QSO is then ignored as well.
            Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out memberNo, out ignore);

			ignore |= !qsoComplete;

			if (!ignore)
			{
				// Find the session date for this QSO.

				SessionReport sessionReport = null;
				// Matches by calendar date only, so the two sessions are told apart by day; a QSO
				// whose date matches neither session leaves sessionReport null.
				foreach (SessionReport sess in sessionReports)
				{
					if (startTime.Date == sess.SessionTime.Date)
					{
						sessionReport = sess;
						break;
					}
				}
					
				if (sessionReport == null)
				{
                    Debug.Assert(false, "Invalid session date in QSO " + startTime.ToString());
				}

				if (!ignore)
				{
                    // When the logged time off equals the time on, a time off in the comment is
                    // tried, and a value below TimeSpan.MaxValue means one was found. It is placed
                    // on the start date and moved a day on if it falls before the start: start
                    // 23:50 with time off 00:10 gives 00:10 the next day, a 20 minute QSO.
                    if (startTime == endTime)
                    {
                        TimeSpan snAndLaddersTimeOff;
                        Utilities.ExtractEucwSnakesAndLaddersTimeOffFromComment(comment, out snAndLaddersTimeOff);
                        if (snAndLaddersTimeOff < TimeSpan.MaxValue)
                        {
                            endTime = startTime.Date.Add(snAndLaddersTimeOff);
                            if (endTime < startTime)
                            {
                                endTime = endTime.AddDays(1);
                            }
                        }
                    }
    
                    // Seconds are dropped before the duration checks: 14:00:50 to 14:04:59 becomes
                    // 14:00 to 14:04, only 4 minutes, so the QSO is ignored. Over 12 hours only
                    // draws a comment and the QSO stays.
                    startTime =  new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
                    endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);	// Ignore seconds

                    if (endTime-startTime < new TimeSpan(0, 5, 0))
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: QSO is shorter than 5 minutes");
                        ignore = true;
                    }
                    if ((endTime-startTime).TotalHours > 12)
                    {
                        reporter.AddGeneral(startTime, callsign, "Comment: The QSO appears to have lasted more than 12 hours");
                    }
                }

                if (!ignore)
                {
                    string message;
                    // freq is passed by ref, so the validated value is the one stored in the QSO
                    // record.
                    if (!Utilities.ValidateFreqWithMessage(band, ref freq, out message))
                    {
                        reporter.AddGeneral(startTime, callsign, message);
                        ignore = true;
                    }
                }

                if (!ignore)
                {
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, memberNo, reporter, out ignore);
                }

                // The last argument tells the check whether the matched session starts at hour 14.
                if (!ignore && utils.WorkedCallsignOrMemberMaxOncePerLadderSession(callsign, memberNo, startTime, sessionReport.SessionTime.Hour == 14))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per session is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
                    ignore = true;
                }

                if (!ignore)
                {
                    // A blank name and QTH are filled from the comment values, and a still blank
                    // QTH falls back to the state, before the exchange is checked.
                    if (name.Length == 0)
                    {
                        name = commentValues.Name;
                    }
                        
                    if (qth.Length == 0)
                    {
                        qth = commentValues.Qth;
                    }
                        
                    if (qth.Length == 0 && state.Length != 0)
                    {
                        qth = state;
                    }
                        
                    string exchangeWarning = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
                    if (exchangeWarning.Length != 0)
                    {
                        ignore = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + exchangeWarning);
                    }
                }

                if (!ignore)
                {
                    // Points depend on the callsign and member number; SessionReport.Add counts
                    // them only for the first QSO with each base callsign in that session.
                    int points2 = Utilities.FistsPoints_1_3_5_8_Americas(callsign, memberNo);
                    FistsAwardQso qsoRecord = new FistsAwardQso(callsign, startTime, endTime, TimeSpan.Zero, band, freq, callsign, rstRcvd, rstSent, 0,
                        0, name, qth, -1, string.Empty, state, memberNo, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null);
                    qsoRecord.Points = points2;
                    myCalls.AddCallsign(qsoRecord);
                    sessionReport.Add(callsign, points2, qsoRecord);

                    // Counted for every QSO that reaches this point, including one that
                    // SessionReport.Add then leaves out as a repeat base callsign.
                    if (gridssquare.Trim().Length > 0)
                    {
                        ++qsosWithLocator;
                    }
                }
            }
		}
		#endregion

        /// <summary>
        /// Session report
        /// </summary>
        internal class SessionReport : IComparable<SessionReport>
        {
            /// <summary>
            /// Higher scores sort first: a lower score returns 1, an equal score 0 and a higher
            /// score -1.
            /// </summary>
            public int CompareTo(SessionReport obj)
            {
                if (score < obj.score) return 1; else if (score == obj.score) return 0; else return -1;
            }


            List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

            public List<FistsAwardQso> QsoList
            {
                get
                {
                    return qsoList;
                }
            }

            private DateTime sessionTime;
            private int score;
            /// <summary>
            /// Base callsigns already counted in this session, used as a set.
            /// </summary>
            private StringDictionary callsigns;

            internal SessionReport(DateTime sessionTime)
            {
                this.sessionTime = sessionTime;
                score = 0;
                callsigns = new StringDictionary();
            }

            internal DateTime SessionTime
            {
                get
                {
                    return sessionTime;
                }
            }

            internal int Score
            {
                get
                {
                    return score;
                }
            }

            /// <summary>
            /// A repeat of a base callsign already in the session adds neither points nor the QSO,
            /// so of two QSOs with one base callsign only the first one added counts, the earlier
            /// one given the time-ordered feed.
            /// </summary>
            internal void Add(Callsign callsign, int points, FistsAwardQso qso)
            {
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
