/*
 * Scores a two-metre activity entry from a logbook table. Convert builds one SessionReport per
 * activity session, reads the matching rows in time order and passes each to ConvertRecord, which
 * validates it and adds accepted QSOs to the session whose start-to-end window contains it. Each
 * SessionReport keeps one QSO per base callsign, adds up points and records the first QSO for each
 * positive DXCC number. Sessions are then ranked by QSO points alone, the top three are reported
 * as scoring, and QSOs from the other sessions stay in the results with an explanation set.
 * ConvertRecord relies on the sessionReports, exchange and myCalls fields that Convert sets up
 * first.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Text;
using AdifUtilities;

namespace QuavaVan
   {
	internal class TwoMetreConverter_2019: FistsActivities.TwoMetreConverter
		{
		private Utilities utils = new Utilities();

	   private SessionReport[] sessionReports = null;

      private FistsActivity.ExchangeDetails exchange;

      private ActivityCore.TransmittedCallsignList myCalls;

      private DateTime secondSundayDate = DateTime.MinValue;
      private DateTime fourthSundayDate = DateTime.MinValue;

		public TwoMetreConverter_2019() 
	     {
	     // NOP
	     }

      internal class SessionReport : IComparable<SessionReport>
         {
         /// <summary>
         /// Returns the reverse of the usual order so that Array.Sort puts the highest Score first;
         /// for example, scores 10, 25 and 5 sort as 25, 10, 5. Equal scores compare as 0, and
         /// because Array.Sort is not stable, tied sessions may come out in either order.
         /// </summary>
         public int CompareTo(SessionReport obj)
            {
            if (score < obj.score)
               return 1;
            else if (score == obj.score)
               return 0;
            else
               return -1;
            } // End of CompareTo

         internal DateTime SessionStart
            {
            get
               {
               return session.Start;
               } // End of get
            } // End of property SessionStart

         internal DateTime SessionEnd
            {
            get
               {
               return session.End;
               } // End of get
            } // End of property SessionEnd

         internal int Score
            {
            get
               {
               return score;
               } // End of get
            } // End of property Score

         ActivitySession session;
         int score;
         StringDictionary callsigns;

         // Collects countries avaialble to EACH station
         SortedList<int, FistsAwardQso> countries = new SortedList<int, FistsAwardQso>(32);


         // List of all qsos for the session
         List<FistsAwardQso> qsoList = new List<FistsAwardQso>(200);

         internal SessionReport(ActivitySession session)
            {
            this.session = session;
            score = 0;
            callsigns = new StringDictionary();
            } // End of SessionReport

         internal int CountriesCount
            {
            get
               {
               return countries.Count;
               } // End of get
            } // End of property CountriesCount

         public List<FistsAwardQso> QsoList
            {
            get
               {
               return qsoList;
               } // End of get
            } // End of property QsoList

         /// <summary>
         /// A second QSO with a base callsign already in this session is dropped without any
         /// message, so it changes neither the score, the QSO list nor the country list.
         /// </summary>
         internal void Add(Callsign callsign, int points, FistsAwardQso qso)
            {
            string key = callsign.BaseCallsign;
            if (!callsigns.ContainsKey(key))
               {
               score += points;
               callsigns.Add(key, key);
               qsoList.Add(qso);

               int dxcc = qso.Dxcc;
               // Only DXCC numbers above 0 count as countries. The first QSO with a given country
               // is the one kept against it.
               if (dxcc > 0
               &&  !countries.ContainsKey(dxcc))
                  {
                  countries.Add(dxcc, qso);
                  }
               }

            } // End of Add

         /// <summary>
         /// Multiplies QSO points by stations by countries; for example, 20 points from 8 QSOs in 3
         /// countries gives 20 x 8 x 3 = 480. The result is 0 whenever no QSO carried a DXCC number
         /// above 0.
         /// </summary>
         internal int TotalPoints
            {
            get
               {
               return Score * QsoList.Count * CountriesCount;
               }
            }

         /// <summary>
         /// Both window ends are inclusive, and the first session in array order wins if windows
         /// overlap. Returns null when no session contains the time.
         /// </summary>
         internal static SessionReport GetSessionReport(DateTime qsoStart, SessionReport[] sessionReports)
            {
            SessionReport found = null;
            foreach (SessionReport report in sessionReports)
               {
               if (qsoStart >= report.SessionStart && qsoStart <= report.SessionEnd)
                  {
                  found = report;
                  break;
                  } // End of if
               } // End of foreach
            return found;
            } // End of GetSessionReport
		
		} // End of SessionReport


	public override void Convert(Callsign entrantCallsign, string entrantGridSquare, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, 
		int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
	   {
		myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
		// 7 days inset from end of day for last entry date, not whole days
		DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);

		// monthNumber and monthName are replaced by the month of the last session's start, so the
		// result titles and dates follow the sessions rather than the caller's arguments.
		// lastEntryDate has already been worked out from the original month.
		monthNumber = activity.Sessions[activity.Sessions.Length - 1].Start.Month;
		monthName = DateTimeFormatInfo.InvariantInfo.GetMonthName(monthNumber);
		reporter.Title = "Report on " + activity.Title;

      // The reports keep the order of activity.Sessions, which is the order used by both output
      // loops below.
      sessionReports = new SessionReport[activity.Sessions.Length];
		int index = 0;
		foreach (ActivitySession session in activity.Sessions)
	      {
	      sessionReports[index++] = new SessionReport(session);
	      } // End of foreach

      exchange = activity.Exchange;

      if (tbl != null)
	      {
         // The row filter is built from the same sessions, so rows that reach ConvertRecord should
         // fall inside one of the session windows.
         string sqlRowFilter = activity.GetRowFilter2019(activity.Sessions); 

			string sqlSortFilter = "COL_TIME_ON ASC";

		  // Ascending time order means the earliest QSO with a callsign in a session is the one
		  // that SessionReport.Add keeps.
		  DataView dataView = new DataView(tbl, sqlRowFilter, sqlSortFilter, DataViewRowState.CurrentRows);

	      foreach (DataRowView rowView in dataView)
		      {
		      LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow) rowView.Row;

		      // Typed DataSet column accessors throw on DBNull, so each row passes through
		      // RemoveNulls before any column is read.
		      Utilities.RemoveNulls(row);

		      DateTime timeOn   = row.COL_TIME_ON;
		      Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
		      string name       = row.COL_NAME.Trim();
		      string qth        = row.COL_QTH;
            string state      = row.COL_STATE;
		      string band       = row.COL_BAND;
		      double freq       = row.COL_FREQ;
		      string rstRcvd    = row.COL_RST_RCVD;
		      string rstSent    = row.COL_RST_SENT;
		      bool qsoComplete  = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE); 
		      string operater   = row.COL_OPERATOR;
		      string stationCallsign = row.COL_STATION_CALLSIGN;
		      string ownerCallsign   = row.COL_OWNER_CALLSIGN;
		      int fistsMemberNo      = row.COL_FISTS;
		      string gridssquare  = row.COL_GRIDSQUARE;
            int dxcc            = row.COL_DXCC;
		      string comment    = Utilities.CombineCommentFields(row);

		      this.ConvertRecord(timeOn, callsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, operater, stationCallsign,
					 ownerCallsign, fistsMemberNo, gridssquare, dxcc, comment, reporter);
		      }
	      }
      else
	      {
	      // The out parameter must be assigned before the exception leaves the method.
	      results = null;
		   throw new ApplicationException("TwoMetreConverter_2019.Convert: No data table supplied");
	      } // End of if

	   // ************************
	   // GENERATE RESULTS TABLE
	   // ************************
		// Sort in decreasing score values
		SessionReport[] sortedReports = (SessionReport[]) sessionReports.Clone();
		// The clone is sorted so that sessionReports keeps its session order for the report text.
		Array.Sort(sortedReports);

		// Select the top three in the three top sessions
		SessionReport sessionOne   = sortedReports[0];
		SessionReport sessionTwo   = sortedReports[1];
		// Picking the third entry needs at least three sessions; with fewer, this index throws
		// IndexOutOfRangeException.
		SessionReport sessionThree = sortedReports[2];

		results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName, string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl, 
											activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
		            new DateTime(yearNumber, monthNumber, 1), myCalls, sourceDetails);

		results.LastEntryDate = lastEntryDate;
		    	
		List<FistsAwardQso> combinedQsoList = new List<FistsAwardQso>(1000);

	   // Collect all best three session results

	   foreach (SessionReport sessionReport in sessionReports)
	      {
			// Include these sessions
			// Implements as disabling the flag for the session we do not want
	      bool ignored = false;

		   // These are reference comparisons against the three top-ranked report objects.
		   if (sessionReport == sessionOne
		   ||  sessionReport == sessionTwo
		   ||  sessionReport == sessionThree)
				{
				// Keep OK
				}
			else
				{
				// We want to report these sessions as being NOT in the highest three
				ignored = true;
				}

         foreach (FistsAwardQso qso in sessionReport.QsoList)
            {
				if (ignored)
					{
					// QSOs outside the top three keep their points and only receive this
					// explanation text.
					qso.Explain = "QSO is not in the 3 hightest scoring sessions";
					}

				combinedQsoList.Add(qso);
			   }
			
	      } // End of foreach

		results.Results.Add(new FistsActivityResult(combinedQsoList));

		StringBuilder sb = new StringBuilder(1000);
		TwoMetreConverterDetails2019 details = new TwoMetreConverterDetails2019();

	   sb.Append("Session scores\r\n");

		// {0} receives the ordinal text, such as "1st".
		string op = " \tIncluded as {0} highest score";

	   // Report the scores of 
		// 1. highest
		// 2. second higest
		// 3. third highest

	   foreach (SessionReport sessionReport in sessionReports)
	      {
	      sb.AppendFormat("\t{0} {1}\tscore {2:0}\t ({3:0} QSO points x {4:0} stations x {5:0} countries)", sessionReport.SessionStart.ToLongDateString(), sessionReport.SessionStart.ToShortTimeString(),
					sessionReport.TotalPoints,
						sessionReport.Score, sessionReport.QsoList.Count, sessionReport.CountriesCount);

	      // A session with a score of 0 is never marked as included and adds nothing to details,
	      // even if it ranks in the top three.
	      if (sessionReport.Score > 0)
		      {
		      if (sessionReport == sessionOne)
			      {
					details.Session1Qsos = sessionReport.QsoList.Count;
					details.Session1Points = sessionReport.Score;
					details.Session1Countries = sessionReport.CountriesCount;

					sb.AppendFormat(op, "1st", details.Session1Points, details.Session1Qsos, details.Session1Countries);

				   }
		      else if (sessionReport == sessionTwo)
			      {
					details.Session2Qsos = sessionReport.QsoList.Count;
					details.Session2Points = sessionReport.Score;
					details.Session2Countries = sessionReport.CountriesCount;

					sb.AppendFormat(op, "2nd", details.Session2Points, details.Session2Qsos, details.Session2Countries);
				   }
		      else if (sessionReport == sessionThree)
			      {
					details.Session3Qsos = sessionReport.QsoList.Count;
					details.Session3Points = sessionReport.Score;
					details.Session3Countries = sessionReport.CountriesCount;

					sb.AppendFormat(op, "3rd", details.Session3Points, details.Session3Qsos, details.Session3Countries);
				   }
				}

			sb.Append("\r\n");
         }

		results.Details = details;

		// The total goes at the start of the text, and only after the three sessions' figures have
		// been stored in details.
		sb.Insert(0, string.Format("Total score  {0:0}\t(from three highest scoring sessions)\r\n\r\n", details.TotalPoints));
	   
	   reporter.ReportMessage(sb.ToString());
	   reporter.CombineMessages(false);
	   } // End of Convert
		
	public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state,
        string band, double freq, string rstRcvd, string rstSent, bool qsoComplete, string operater, string stationCallsign,
        string ownerCallsign, int fistsMemberNo, string gridssquare, int dxcc, string comment, MessageReporting reporter)
      {
		int ourMemberNo;
		bool ignored;

      QsoCommentValues extractedFromComment = new QsoCommentValues(comment, false);
	   // Produces the member number used from here on, and an initial ignored flag, from the
	   // comment values and the logged FISTS number.
	   Utilities.ExtractFistsFromComment2016(extractedFromComment, fistsMemberNo, out ourMemberNo, out ignored);

	   // A QSO that is not marked complete is dropped without a message.
	   ignored |= !qsoComplete;

	   if (!ignored)
		   {
		   // Find session
		   SessionReport sessionReport = SessionReport.GetSessionReport(startTime, sessionReports);
		   if (null == sessionReport)
			   {
			   Debug.Assert(false, "Invalid session date in QSO " + startTime.ToString());
			   }

			string freqMessage;
			// freq is passed by ref and may be changed by the check. On failure the message is
			// reported and the QSO is dropped.
			if (!Utilities.ValidateFreqWithMessage(band, ref freq, out freqMessage))
				{
				reporter.AddGeneral(startTime, callsign, freqMessage);
				ignored = true;
				}
			
			if (!ignored)
					{
					// This call sets ignored again from the result of the member number check.
					ActivityCore.ValidateMemberNo_2016(startTime, callsign, ourMemberNo, reporter, out ignored);
					} // End of if
			if (!ignored)
				{
				if (name.Length == 0)
					{
					name = extractedFromComment.Name;
					} // End of if
				if (qth.Length == 0)
					{
					qth = extractedFromComment.Qth;
					} // End of if

				// The state is used only when neither the logged QTH nor the comment supplies one.
				if (qth.Length == 0)
					{
					if (state.Length != 0)
						{
						// No QTH, use state instead
						qth = state;
						}
					}

				string s = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, String.Empty, String.Empty);
				if (s.Length > 0)
					{
					ignored = true;
					reporter.AddGeneral(startTime, callsign, "QSO ignored: " + s);
					} // End of if
				} // End of if
			
			if (!ignored)
				{
                // A negative DXCC means none was logged, so one is looked up from the callsign at
                // the QSO time. A logged value of 0 is kept as 0 and later counts as no country.
                if (dxcc < 0)
                    {
                    // No dxcc was logged, so look one up
                    dxcc = callsign.GetDxcc(startTime);
                    }
				} // End of if
					// Check for repeated callsign
			if (!ignored)
				{
				// The last argument is true only for a session starting at 14:00 local hour of
				// SessionStart. A match drops the QSO and explains how the entrant can exclude the
				// unwanted one.
				if (utils.WorkedCallsignOrMemberMaxOncePerLadderSession(callsign, ourMemberNo, startTime, sessionReport.SessionStart.Hour == 14))
					{
					reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per session is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
					ignored = true;
					} // End of if
				} // End of if

			if (!ignored)
				{
				int fistsPoints = Utilities.FistsPoints_1_3_5_8(callsign, ourMemberNo);

					FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign,
					rstRcvd, rstSent, 0, 0, name, qth, dxcc, string.Empty,
					state, ourMemberNo, 0,
					string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 
                           0, null);

					// The country name is looked up from the final DXCC number, whether it was
					// logged or looked up above.
					qso.Country = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(dxcc);

				qso.Points = fistsPoints;
				// The QSO goes into myCalls before SessionReport.Add runs, so it is recorded there
				// even if Add then drops it as a repeated base callsign.
				myCalls.AddCallsign(qso);

				// Update sessionReports

				// Add to session 1 or session 2, whichever is appropriate
				sessionReport.Add(callsign, fistsPoints, qso);
            } // End of if

			} // End of if

      } // End of ConvertRecord
	}
}
