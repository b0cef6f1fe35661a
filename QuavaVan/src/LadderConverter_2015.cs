/*
 * Scores a monthly activity run in four two-hour windows from a logbook table: 14:00–16:00 and
 * 18:00–20:00 on the second and fourth Sundays. Convert works out the two Sundays, builds one
 * SessionReport per window, then filters and sorts the log rows and passes each one to
 * ConvertRecord. ConvertRecord validates the contact and adds it to the window its start time
 * falls in. Convert must run first, because it sets the Sunday dates and sessions that
 * ConvertRecord reads. At the end, the two highest-scoring windows are merged into the result,
 * earlier window first, and a per-window score summary goes to the reporter.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Data;
using System.Text;
using static QuavaVan.LogbookDataSet;

namespace QuavaVan
{
	internal class LadderConverter_2015 : FistsActivities.LadderConverter
	{

		/// <summary>
		/// Collects the accepted contacts of one window; sorting an array of these puts the highest
		/// score first.
		/// </summary>
		internal class SessionReport : IComparable<SessionReport>
		{
			private DateTime sessionTime;
			private int score;
			/// <summary>
			/// Base callsigns already scored in this session; StringDictionary keys are
			/// case-insensitive, so "g4abc" and "G4ABC" count as one.
			/// </summary>
			private StringDictionary callsigns;
			private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

			/// <summary>
			/// The comparison is reversed, so a higher score sorts earlier and after Array.Sort
			/// indexes 0 and 1 hold the two best sessions; equal scores compare as 0, which leaves
			/// their relative order to the sort.
			/// </summary>
			public int CompareTo(SessionReport obj)
			{
				if (this.score < obj.score)
					return 1;
				else if (this.score == obj.score)
					return 0;
				else
					return -1;
			}

            internal DateTime SessionTime
            {
                get { return sessionTime; }
            }
            internal int Score
            {
                get { return score; }
            }

			internal SessionReport (DateTime sessionTime)
			{
				this.sessionTime = sessionTime;
				score = 0;
				callsigns = new StringDictionary();
			}

			public List<FistsAwardQso> QsoList
			{
				get 
				{ 
					return qsoList; 
				}
			}

			/// <summary>
			/// Only the first contact with each base callsign is scored and listed; later contacts
			/// with the same base callsign are dropped silently and leave the score unchanged.
			/// </summary>
			internal void Add(Callsign callsign, int points, FistsAwardQso qso)
			{
				string baseCal = callsign.BaseCallsign;

				if (!this.callsigns.ContainsKey(baseCal))
				{
					this.score += points;
					this.callsigns.Add(baseCal, baseCal);
					this.qsoList.Add(qso);
				}
			}
		}

		private Utilities utils = new Utilities();

		/// <summary>
		/// Always four entries in time order: second Sunday 14:00 and 18:00, then fourth Sunday
		/// 14:00 and 18:00. ConvertRecord picks a session by these fixed indexes.
		/// </summary>
		private SessionReport[] sessionReports = null;

		private FistsActivity.ExchangeDetails exchange;

		private int qsosWithLocator = 0;

		/// <summary>
		/// Midnight at the start of each Sunday; Convert sets these and ConvertRecord uses them to
		/// place contacts.
		/// </summary>
		private DateTime secondSundayDate = DateTime.MinValue;
		private DateTime fourthSundayDate = DateTime.MinValue;

		ActivityCore.TransmittedCallsignList myCalls;

		public override void Convert(Callsign entrantCallsign, LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails,
			MessageReporting reporter,
			int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext,
			FistsActivity activity, out FistsActivityResultSet results)
		{
			// Per-run state is reset here, so a reused converter does not carry callsigns or
			// locator counts into a new month.
			this.myCalls = new  ActivityCore.TransmittedCallsignList(entrantCallsign);
			this.qsosWithLocator = 0;

			reporter.Title = "Report on " + activity.Title;

			//	Get date of first Sunday of month
			DateTime firstOfMonth = new DateTime(yearNumber, monthNumber, 1);
			// Holds the day of the month of the first Sunday: a month starting on a Sunday gives
			// 1, otherwise 8 minus the weekday, so a month starting on a Wednesday (3) gives 5.
			int daysTillThursday;
			if ((int) firstOfMonth.DayOfWeek == 0) 
				daysTillThursday = 1; 
			else 
				daysTillThursday = 8 - (int) firstOfMonth.DayOfWeek;

			// The second and fourth Sundays are one and three weeks later; a first Sunday on the
			// 5th gives the 12th and the 26th.
			int secondSundayDay = daysTillThursday + 7;
			int fourthSundayDay = daysTillThursday + 21;
			
			this.secondSundayDate = new DateTime(yearNumber, monthNumber, secondSundayDay, 0, 0, 0);
			this.fourthSundayDate = new DateTime(yearNumber, monthNumber, fourthSundayDay, 0, 0, 0);

			this.sessionReports = new SessionReport[] 
				{ 
					new SessionReport(this.secondSundayDate.AddHours(14)), 
					new SessionReport(this.secondSundayDate.AddHours((18))), 
					new SessionReport(this.fourthSundayDate.AddHours(14)),
					new SessionReport(this.fourthSundayDate.AddHours((18))) 
				};
			
			System.Diagnostics.Debug.Assert(this.secondSundayDate.DayOfWeek == DayOfWeek.Sunday, "Second Sunday date calculation gone wrong");
			System.Diagnostics.Debug.Assert(this.fourthSundayDate.DayOfWeek == DayOfWeek.Sunday, "Fourth Sunday date calculation gone wrong");

			string date1 = this.secondSundayDate.ToString(@"yyyy/MM/dd");
			string date2 = this.fourthSundayDate.ToString(@"yyyy/MM/dd");
			
			this.exchange = activity.Exchange;

			if (tbl != null)
			{
				// The window times passed as text must match the 14:00 and 18:00 session starts
				// and the two-hour lengths used when classifying contacts.
				string rowFilter = getRowFilter(activity, date1, date2, "14:00:00", "16:00:00", "18:00:00", "20:00:00");
				string sortExpression = "COL_TIME_ON ASC";

				// Rows arrive in start-time order, so ConvertRecord sees each day's contacts
				// chronologically.
				DataView dv = new DataView(tbl, rowFilter, sortExpression, DataViewRowState.CurrentRows);
				foreach (DataRowView drv in dv)
				{
					LOGBOOKRow loggedQso = (LOGBOOKRow) drv.Row;
					Utilities.RemoveNulls(loggedQso);

					DateTime time_on = loggedQso.COL_TIME_ON;
					Callsign callsign = Callsign.GetCallsign(loggedQso.COL_CALL);
					string name = loggedQso.COL_NAME.Trim();
					string qth = loggedQso.COL_QTH;
					string state = loggedQso.COL_STATE;
					string band = loggedQso.COL_BAND;
					double freq = loggedQso.COL_FREQ;
					string rst_rcvd = loggedQso.COL_RST_RCVD;
					bool qsoComplete = Utilities.GetQsoComplete(loggedQso.COL_QSO_COMPLETE);
					string operater = loggedQso.COL_OPERATOR;
					string station_callsign = loggedQso.COL_STATION_CALLSIGN;
					string owner_callsign = loggedQso.COL_OWNER_CALLSIGN;
					int fistsMemberNo = loggedQso.COL_FISTS;
					string gridsquare = loggedQso.COL_GRIDSQUARE;
					string comment = Utilities.CombineCommentFields(loggedQso);

					this.ConvertRecord(time_on, callsign, name, qth, state, band, freq, rst_rcvd, qsoComplete, operater, station_callsign, owner_callsign, fistsMemberNo, gridsquare, comment, reporter);
				}
			}
			else
			{
				results = null;
				throw new ApplicationException("LadderConverter.Convert: No data table supplied");
			}

			// Sorts a shallow copy, so sessionReports keeps its time order for the summary below
			// while the copy yields the two best sessions.
			SessionReport[] sessions = (SessionReport[]) this.sessionReports.Clone();
			Array.Sort(sessions);
			SessionReport bestSession1 = sessions[0];
			SessionReport bestSession2 = sessions[1];

			results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName, string.Format("{0} {1}", monthName, yearNumber.ToString()),
				activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
				new DateTime(yearNumber, monthNumber, 1), this.myCalls);

			results.LastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);

			List<FistsAwardQso> theList;
			// The earlier session's list is extended with the later session's contacts, so the
			// result lists contacts in session order; this also grows that SessionReport's own
			// QsoList.
			if (bestSession1.SessionTime < bestSession2.SessionTime)
			{
				theList = bestSession1.QsoList;
				foreach (FistsAwardQso qso in bestSession2.QsoList)
				{
					theList.Add(qso);
				}
			}
			else
			{
				theList = bestSession2.QsoList;
				foreach (FistsAwardQso qso in bestSession1.QsoList)
				{
					theList.Add(qso);
				}
			}

			results.Results.Add(new FistsActivityResult(theList));

            results.SetDetail(FistsActivities.LadderConverter.Details.QsosWithLocator, this.qsosWithLocator);

			StringBuilder message = new StringBuilder(1000);

			message.Append("Session scores\r\n");

			foreach (SessionReport session in this.sessionReports)
			{
				message.Append("\t" + session.SessionTime.ToLongDateString() + " " + session.SessionTime.ToLongTimeString() + "\t" + session.Score.ToString());

				// Sessions with no score are never labelled, even if the sort placed them among
				// the first two.
				if (session.Score > 0)
				{
					if (session == bestSession1)
					{
						message.Append("\tIncluded as highest score");
					}
					else if (session == bestSession2)
					{
						message.Append("\tIncluded as second highest score");
					}
				}

				message.Append("\r\n");
			}

			message.Append("\r\n");

			reporter.ReportMessage(message.ToString());
			reporter.CombineMessages(false);
		}

		public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq, string rstRcvd, bool qsoComplete, 
			string operater, string stationCallsign, string ownerCallsign, int fistsMemberNo, string gridssquare, string comment, MessageReporting reporter)
		{
			int membershipNumber;
			bool inhibit = false;

            // membershipNumber comes back as -1 when no number is found; if the comment parse or
            // an incomplete QSO sets inhibit, every later check and message is skipped.
            QsoCommentValues cv = new QsoCommentValues(comment, false);
            Utilities.ExtractFistsFromComment2016(cv, fistsMemberNo, out membershipNumber, out inhibit);
			inhibit |= !qsoComplete;

			if (!inhibit)
			{
				int points = 0;
				SessionReport theSession = null;

				// Tested from the latest session backwards, splitting each Sunday at 16:00, so a
				// contact that starts just before a window but ends inside it joins that window.
				if (startTime >= this.fourthSundayDate.AddHours(16))
				{
					theSession = this.sessionReports[3];
				}
				else if (startTime >= this.fourthSundayDate)
				{
					theSession = this.sessionReports[2];
				}
				else if (startTime >= this.secondSundayDate.AddHours(16))
				{
					theSession = this.sessionReports[1];
				}
				else if (startTime >= this.secondSundayDate)
				{
					theSession = this.sessionReports[0];
				}
				else
				{
					System.Diagnostics.Debug.Assert(false, "Invalid session date in QSO " + startTime.ToString());
				}

				// invalid band/freq combination
				string freqInvalidReason;
				// freq is passed by ref and may come back changed; the QSO stores the changed
				// value.
				if (!Utilities.ValidateFreqWithMessage(band, ref freq, out freqInvalidReason))
				{
					reporter.AddGeneral(startTime, callsign, freqInvalidReason);
					inhibit = true;
				}
                
				if (!inhibit)
				{
					// Handle the situation where the caller has provided the incorrect membership number
					if (callsign.IsCurrentFistsMember)
					{
						if (membershipNumber == -1)	// we have it so it must be valid hasn't it?
						{
							reporter.AddMemberNoListOnly(startTime, callsign);
						}
						else if (membershipNumber != callsign.FistsMemberNo)
						{
							reporter.AddMemberNoMismatch(startTime, callsign, membershipNumber);
						}
					}
					else	// not on member list, so is this a legitimate number?
					{
						if (membershipNumber != -1)
						{
							// A number above the highest issued number gets a different message
							// from a number that is only missing from the member list.
							if (membershipNumber > FistsLookup.MaxMemberNo)
							{
								reporter.AddMemberNoNotIssuedYet(startTime, callsign, membershipNumber);
							}
							else
							{
								reporter.AddMemberNoLogOnly(startTime, callsign, membershipNumber);
							}
						}
					}
				}

				// We only want 1 QSO per day
				if (!inhibit && this.utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, membershipNumber, startTime))
				{
					reporter.AddGeneral(startTime, callsign, "Only one QSO per day is valid.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
					inhibit = true;
				}

				// If the QTH is empty, use the state
				if (!inhibit)
				{
					// QTH falls back first to a value parsed from the comment and then to the
					// state field, before the exchange is validated.
					if (qth.Length == 0)
						Utilities.ExtractQthFromComment(comment, out qth);

					if (qth.Length == 0)
					{
						if (state.Length != 0)
							qth = state;
					}

					string validateExchangeReason = ActivityCore.ValidateExchange(this.exchange, name, qth, rstRcvd, 
						string.Empty, -1, string.Empty, string.Empty);

					if (validateExchangeReason.Length > 0)
					{
						inhibit = true;
						reporter.AddGeneral(startTime, callsign, "QSO ignored: " + validateExchangeReason);
					}

				}

				// Points are set on the QSO and it is recorded in myCalls before the session drops
				// any repeated base callsign.
				if (!inhibit && theSession != null)
				{
					points = Utilities.FistsPoints_1_2_3_5(callsign, membershipNumber);

					FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign,
						rstRcvd, string.Empty, 0.0, 0.0, name, qth,
						-1,
						string.Empty,
						state, membershipNumber, 0,
						string.Empty,
						string.Empty,
						stationCallsign, operater, ownerCallsign, string.Empty, string.Empty,
						0,
						(FistsAwardQso.FistsAmContestDetails) null); // no AM Contest details

					qso.Points = points;
					this.myCalls.AddCallsign(qso);
					theSession.Add(callsign, points, qso);

					// Counts each contact that reaches this point with a non-blank grid square,
					// including ones the session drops as repeats.
					if (gridssquare.Trim().Length > 0)
						this.qsosWithLocator++;
				}
			}
		}

		/// <summary>
		/// Keeps rows on the activity's bands whose start time lies within [start, end) of any of
		/// the four windows, or whose end time lies within (start, end]; {3} and {4} are the two
		/// dates and {5}–{8} the window times.
		/// </summary>
		private static string getRowFilter(FistsActivity activity, string date1, string date2, string startPeriod1, string endPeriod1, string startPeriod2, string endPeriod2)
		{
			string filter = string.Format(@"{0} AND (({1} >= '{3} {5}' AND {1} <  '{3} {6}') OR ({1} >= '{3} {7}' AND {1} <  '{3} {8}') OR ({1} >= '{4} {5}' AND {1} <  '{4} {6}') OR ({1} >= '{4} {7}' AND {1} <  '{4} {8}') OR ({2} >  '{3} {5}' AND {2} <= '{3} {6}') OR ({2} >  '{3} {7}' AND {2} <= '{3} {8}') OR ({2} >  '{4} {5}' AND {2} <= '{4} {6}') OR ({2} >  '{4} {7}' AND {2} <= '{4} {8}'))", 
				activity.GetBandWhereClause2015(), "COL_TIME_ON", "COL_TIME_OFF", date1, date2, startPeriod1, endPeriod1, startPeriod2, endPeriod2);

			return filter;
		}
	}
}
