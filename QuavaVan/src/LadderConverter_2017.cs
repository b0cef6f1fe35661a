using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Text;

namespace QuavaVan
   {
	/// <summary>
	/// Scores four fixed sessions, at 14:00 and 18:00 on the second and fourth Sundays of the
	/// month. Only the two highest scoring sessions count.
	/// </summary>
	internal class LadderConverter_2017: FistsActivities.LadderConverter
		{
		private Utilities utils = new Utilities();

	   private SessionReport[] sessionReports = null;
		private int qsosWithLocator = 0;

      private FistsActivity.ExchangeDetails exchange;

      private ActivityCore.TransmittedCallsignList myCalls;

      private DateTime secondSundayDate = DateTime.MinValue;
      private DateTime fourthSundayDate = DateTime.MinValue;

		public LadderConverter_2017() 
	     {
	     // NOP
	     }

      internal class SessionReport : IComparable<SessionReport>
         {
         /// <summary>
         /// Reversed so that Array.Sort puts the highest score first. Ties compare as 0, so their
         /// order after the sort is not fixed.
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

         /// <summary>
         /// This is only the session start, and the session times below are worked out from it.
         /// </summary>
         internal DateTime SessionTime
            {
            get
               {
               return sessionTime;
               } // End of get
            } // End of property SessionTime

         internal int Score
            {
            get
               {
               return score;
               } // End of get
            } // End of property Score

         DateTime sessionTime;
         int score;
         StringDictionary callsigns;

         // List of all qsos for the session
         List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

         internal SessionReport(DateTime sessionTime)
            {
            this.sessionTime = sessionTime;
            score = 0;
            callsigns = new StringDictionary();
            } // End of SessionReport

         public List<FistsAwardQso> QsoList
            {
            get
               {
               return qsoList;
               } // End of get
            } // End of property QsoList

         /// <summary>
         /// Each base callsign is scored once per session. Repeats are dropped without points and
         /// are not added to QsoList.
         /// </summary>
         internal void Add(Callsign callsign, int points, FistsAwardQso qso)
            {
            string key = callsign.BaseCallsign;
            if (!callsigns.ContainsKey(key))
               {
               score += points;
               callsigns.Add(key, key);
               qsoList.Add(qso);
               }

            } // End of Add
		} // End of  SessionReport


	public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, 
		int yearNumber, int yearNumberNext, FistsActivity activity, out FistsActivityResultSet results)
	   {
		myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
		qsosWithLocator = 0;
		// 7 days inset from end of day for last entry date, not whole days
		DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);

		reporter.Title = "Report on " + activity.Title;

	   // Find second Sunday of the month and 4th Sunday of the month
		DateTime firstDateOfMonth = new DateTime(yearNumber, monthNumber, 1);
		// DayOfWeek runs from Sunday = 0 to Saturday = 6. Example: a month starting on Wednesday
		// (3) has its first Sunday on the 8 - 3 = 5th, its second on the 12th and its fourth on
		// the 26th. The fourth Sunday is at most the 28th, so it is always a valid day.
		int firstSundayDate = (firstDateOfMonth.DayOfWeek == DayOfWeek.Sunday) ? 1 : 8 - (int) firstDateOfMonth.DayOfWeek;
		int secondSundayDate = firstSundayDate + 7;
		int fourthSundayDate = firstSundayDate + 21;

      this.secondSundayDate = new DateTime(yearNumber, monthNumber, secondSundayDate);
      this.fourthSundayDate = new DateTime(yearNumber, monthNumber, fourthSundayDate);

      // The order must match the index choices in ConvertRecord: second Sunday 14:00, then 18:00,
      // then fourth Sunday 14:00, then 18:00.
      sessionReports = new SessionReport[]
	      {
	      new SessionReport(this.secondSundayDate.AddHours(14)), 
	      new SessionReport(this.secondSundayDate.AddHours(18)), 
         new SessionReport(this.fourthSundayDate.AddHours(14)), 
         new SessionReport(this.fourthSundayDate.AddHours(18))
	      };

	   Debug.Assert(this.secondSundayDate.DayOfWeek == DayOfWeek.Sunday, "Second Sunday date calculation gone wrong");
	   Debug.Assert(this.fourthSundayDate.DayOfWeek == DayOfWeek.Sunday, "Fourth Sunday date calculation gone wrong");

      exchange = activity.Exchange;

      if (tbl != null)
	      {
	      // Note: these filter dates are in UTC, and sqlite would regard them as UTF, local or any other 
		   // kind of date.  So they must all be UTC (which the filter depends on
	      string sqlRowFilter = activity.GetRowFilter2016(this.secondSundayDate, this.fourthSundayDate, 
											activity.Sessions[0].Start, activity.Sessions[0].End, 
											activity.Sessions[1].Start, activity.Sessions[1].End );

	      // Sort QSOs in time order so we can throw out duplicates at will
	      string sqlSortFilter = "COL_TIME_ON ASC";
	      
	      DataView dataView = new DataView(tbl, sqlRowFilter, sqlSortFilter, DataViewRowState.CurrentRows);
	      foreach (DataRowView rowView in dataView)
		      {
		      LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow) rowView.Row;

		      Utilities.RemoveNulls(row);

		      DateTime timeOn   = row.COL_TIME_ON;
		      Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
				string name       = row.COL_NAME.Trim();
		      string qth        = row.COL_QTH;
            string state   = row.COL_STATE;
		      string band       = row.COL_BAND;
		      double freq       = row.COL_FREQ;
		      string rstRcvd    = row.COL_RST_RCVD;
		      string rstSent    = row.COL_RST_SENT;
		      bool qsoComplete  = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE); 
		      string operater   = row.COL_OPERATOR;
		      string stationCallsign  = row.COL_STATION_CALLSIGN;
		      string ownerCallsign    = row.COL_OWNER_CALLSIGN;
		      int fistsMemberNo = row.COL_FISTS;
		      string gridssquare  = row.COL_GRIDSQUARE;
		      string comment    = Utilities.CombineCommentFields(row);

	         this.ConvertRecord(timeOn, callsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, operater, 
					 stationCallsign, ownerCallsign, fistsMemberNo, gridssquare, comment, reporter);
		      }
	      }
      else
	      {
	      results = null;
		   throw new ApplicationException("LadderConverter_2017.Convert: No data table supplied");
	      } // End of if

	   // ************************
	   // GENERATE RESULTS TABLE
	   // ************************
		// Sort in decreasing score values
		SessionReport[] sortedReports = (SessionReport[]) sessionReports.Clone();
		// The clone is sorted so that sessionReports stays in time order for the report below.
		Array.Sort(sortedReports);

		// Select the top two sessions
		SessionReport sessionOne   = sortedReports[0];
		SessionReport sessionTwo   = sortedReports[1];

		results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName, string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl, 
											activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
		            new DateTime(yearNumber, monthNumber, 1), myCalls, sourceDetails);

		results.LastEntryDate = lastEntryDate;
		// AddMonths rolls the year over, so month 12 gives 1 January of the following year.
		results.ProcessDate = (new DateTime(yearNumber, monthNumber, 1)).AddMonths(1); // cannot finish before the end of the month of the entry
		    	
		List<FistsAwardQso> combinedQsoList = new List<FistsAwardQso>(1000);

	   // Collect all best two sessions results

	   foreach (SessionReport sessionReport in sessionReports)
	      {
		   // Include only the best two sessions
			// Implements as disabling the flag for the session we do not want
		   bool ignored = !((sessionReport == sessionOne) || (sessionReport == sessionTwo));

         foreach (FistsAwardQso qso in sessionReport.QsoList)
            {
				if (ignored)
					{
					qso.Points = 0;
					qso.Explain = "Only 2 sessions are scored";
					} // End of if
				combinedQsoList.Add(qso);
			   } // End of foreach
			
	      } // End of foreach

		results.Results.Add(new FistsActivityResult(combinedQsoList));
		// Counts every QSO accepted in ConvertRecord, in all four sessions, including ones Add
		// dropped as repeats and ones in sessions that are not scored.
		results.SetDetail(FistsActivities.LadderConverter.Details.QsosWithLocator, qsosWithLocator);

		StringBuilder sb = new StringBuilder(1000);

	   sb.Append("Session scores\r\n");

	   foreach (SessionReport sessionReport in sessionReports)
	      {
	      sb.Append("\t" + sessionReport.SessionTime.ToLongDateString() + " " + sessionReport.SessionTime.ToShortTimeString() + "\t" + sessionReport.Score.ToString());
	      if (sessionReport.Score > 0)
		      {
		      if (sessionReport == sessionOne)
			      {
			      sb.Append("\tIncluded as highest score");
			      } 
		      else if (sessionReport == sessionTwo)
			      {
			      sb.Append("\tIncluded as second highest score");
			      } 
				} // End if
	      sb.Append("\r\n");
	      }

		sb.Append("\r\n");
	   
	   reporter.ReportMessage(sb.ToString());
	   reporter.CombineMessages(false);
	   

      } // End of Convert
		
	public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq, 
        string rstRcvd, string rstSent, bool qsoComplete, string operater, string stationCallsign,
        string ownerCallsign, int fistsMemberNo, string gridssquare, string comment, MessageReporting reporter)
      {
		int ourMemberNo;
		bool ignored;

      QsoCommentValues extractedFromComment = new QsoCommentValues(comment, false);
	   Utilities.ExtractFistsFromComment2016(extractedFromComment, fistsMemberNo, out ourMemberNo, out ignored);

	   ignored |= !qsoComplete;

	   if (!ignored)
		   {
		   // Find session by first second Sunday after 13:59 and after 17:59
			SessionReport sessionReport = null;
			// The latest session start at or before startTime is chosen, with no upper bound on
			// the time. Times before the second Sunday at 14:00 leave sessionReport null when it
			// is used below.
			if (startTime >= fourthSundayDate.AddHours(18))
				{
				sessionReport = sessionReports[3];
				} // End of if
			else if (startTime >= fourthSundayDate.AddHours(14))
				{
				sessionReport = sessionReports[2];
				} // End of if
			else if (startTime >= secondSundayDate.AddHours(18))
				{
				sessionReport = sessionReports[1];
				} // End of if
			else if (startTime >= secondSundayDate.AddHours(14))
				{
				sessionReport = sessionReports[0];
				} // End of if
			else
				{
				Debug.Assert(false, "Invalid session date in QSO " + startTime.ToString());
				}
			

			string freqMessage;
			if (!Utilities.ValidateFreqWithMessage(band, ref freq, out freqMessage))
				{
				reporter.AddGeneral(startTime, callsign, freqMessage);
				ignored = true;
				}
			
			if (!ignored)
					{
					ActivityCore.ValidateMemberNo_2016(startTime, callsign, ourMemberNo, reporter, out ignored);
					} // End of if
					// Check for repeated callsign
			if (!ignored)
				{
				// The flag is true for the 14:00 sessions, index 0 and index 2.
				if (utils.WorkedCallsignOrMemberMaxOncePerLadderSession(callsign, ourMemberNo, startTime, sessionReport.SessionTime.Hour == 14))
					{
					reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per session is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
					ignored = true;
					} // End of if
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
				int fistsPoints = Utilities.FistsPoints_1_3_5_8(callsign, ourMemberNo);

				// Country is not scored in this activity, so -1 is stored as the DXCC.
				FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign,
					rstRcvd, rstSent, 0, 0, name, qth, -1, string.Empty,
					state, ourMemberNo, 0,
					string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, string.Empty, string.Empty,
                           0, null);
				
                qso.Points = fistsPoints;
				myCalls.AddCallsign(qso);

				// Update sessionReports

				// Add to session 1 or session 2, whichever is appropriate
				sessionReport.Add(callsign, fistsPoints, qso);
				// Counted after Add whether or not Add kept the QSO.
				if (gridssquare.Trim().Length > 0)
					{
					qsosWithLocator++;
					} // End of if
            } // End of if

			} // End of if

      } // End of ConvertRecord
	}
}
