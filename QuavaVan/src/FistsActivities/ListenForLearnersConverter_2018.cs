/*
 * Turns one entrant's logbook into scored listen-for-learners QSOs. Convert first records who the
 * entrant is: their member number, or -1 when they are not a member, and whether they count as
 * new. It then takes the logbook rows inside the first session's window in start-time order and
 * hands each one to ConvertRecord. ConvertRecord drops rows that fail its checks, scores the
 * others from the entrant's status and the worked station's status, and appends them to qsoList
 * and myCalls. Convert finally wraps both collections in the result set, so it has to run before
 * ConvertRecord's output means anything.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace QuavaVan.FistsActivities {
   /// <summary>
   /// 2018 Listen For Learners activity converter
   /// </summary>
   class ListenForLearnersConverter_2018 : ListenForLearnersConverter {

      private Utilities utils = new Utilities();

      private FistsActivity.ExchangeDetails exchange;
      private ActivityCore.TransmittedCallsignList myCalls;

      private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
      /// <summary>
      /// Shared cutoff: the entrant and the worked station each count as new when their earliest
      /// member date is on or after this date.
      /// </summary>
      private DateTime Date01March2017 = new DateTime(2017, 3, 1);
      /// <summary>
      /// Entrant fields are set by Convert and read by ConvertRecord for scoring. If ConvertRecord
      /// runs without Convert, entrantMemberNo is still 0, so every QSO scores 0 as a check log.
      /// </summary>
      private string entrantCallsign;
      private int entrantMemberNo;
      private bool entrantIsNew;

      public ListenForLearnersConverter_2018()
         : base() {

      }

      /// <summary>
      /// Nothing goes into results unless every row has been processed. A null table throws
      /// ApplicationException before any results exist.
      /// </summary>
      public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates,
         FistsActivity activity, out FistsActivityResultSet results) {

         myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
         // Only the first session is used: its Start and End bound the row filter, and its last
         // entry date is copied onto the results.
         DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();
         DateTime logFrom = activity.Sessions[0].Start;
         DateTime logTo = activity.Sessions[0].End;
         reporter.Title = "Report on " + activity.Title;

         exchange = activity.Exchange;

         this.entrantCallsign = entrantCallsign.ToString();

         //
         // Don't bother with a score line in the report if the entrant isn't a member
         //
         if(entrantCallsign.FistsMemberNo > 0) {
            entrantMemberNo = entrantCallsign.FistsMemberNo;
            // The comparison is >=, so a member whose earliest date falls exactly on the cutoff
            // already counts as new.
            entrantIsNew = entrantCallsign.FistsEarliestDate >= Date01March2017;
         } else {
            // -1 means the entrant is not a member, which puts ConvertRecord on its check-log
            // branch with 0 points for every QSO.
            entrantMemberNo = -1;
            entrantIsNew = false;
         }

         if(tbl != null) {

            string filter = activity.GetRowFilter2016(logFrom, logTo);
            string sortExpr = "COL_TIME_ON ASC";
            // CurrentRows leaves out deleted rows. Sorting ascending by COL_TIME_ON hands QSOs to
            // ConvertRecord in chronological order.
            DataView dv = new DataView(tbl, filter, sortExpr, DataViewRowState.CurrentRows);

            foreach(DataRowView drv in dv) {

               LogbookDataSet.LOGBOOKRow qsoRow = (LogbookDataSet.LOGBOOKRow)drv.Row;

               // The following is needed for the code below that creates the qso
               Utilities.RemoveNulls(qsoRow);
               DateTime startTime = qsoRow.COL_TIME_ON;
               DateTime endTime = qsoRow.COL_TIME_OFF;
               Callsign callsign = Callsign.GetCallsign(qsoRow.COL_CALL);
               string band = qsoRow.COL_BAND;
               double freq = qsoRow.COL_FREQ;
               bool qsoComplete = Utilities.GetQsoComplete(qsoRow.COL_QSO_COMPLETE);
               string _operator = qsoRow.COL_OPERATOR;
               string stationCallsign = qsoRow.COL_STATION_CALLSIGN;
               string ownerCallsign = qsoRow.COL_OWNER_CALLSIGN;
               int fistsMember = qsoRow.COL_FISTS;
               string comment = Utilities.CombineCommentFields(qsoRow);

               // Rejected rows leave no record; only accepted QSOs reach qsoList.
               ConvertRecord(startTime, endTime, callsign, band, freq, qsoComplete, _operator, ownerCallsign, stationCallsign, fistsMember, comment, reporter);
            }
         } else {
            results = null;
            throw new ApplicationException("StraightKeyWeekConverter.Convert: No data table supplied");
         }

         //
         // All completed without exception so fill in the results.
         //
         results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                                              activity.Title,
                                              string.Format("{0} {1}", monthName, yearNumber.ToString()),
                                              activity.EntryUrl,
                                              activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                              new DateTime(yearNumber, monthNumber, 1),
                                              myCalls,
                                              sourceDetails);
         results.LastEntryDate = lastEntryDate;
         // All accepted QSOs, including those scoring 0, go into a single result.
         results.Results.Add(new FistsActivityResult(qsoList));

         reporter.CombineMessages(false);
      }

      /// <summary>
      /// Works as a chain of checks: each one runs only while ignore is still false, and the first
      /// failure ends processing of the row. Some failures send a message to reporter; others drop
      /// the row without a message.
      /// </summary>
      public void ConvertRecord(DateTime startTime, DateTime endTime, Callsign callsign, string band, double freq, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string comment, MessageReporting reporter) {

         int memberNumber;
         bool ignore;

         QsoCommentValues commentValues = new QsoCommentValues(comment, false);
         // Fills memberNumber from the comment or the logged member number, and may already set
         // ignore.
         Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out memberNumber, out ignore);

         // The |= keeps any ignore set by the extraction and adds incomplete QSOs to the rejects.
         ignore |= !qsoComplete;

         if(!ignore) {
            // The QSO only takes part if its comment carries the Lfl marker.
            ignore = !commentValues.Lfl;
         }

         if(!ignore) {
            string freqExplainMessage;
            // freq is passed by ref, so the validator may change the value stored in the QSO.
            if(!Utilities.ValidateFreqWithMessage(band, ref freq, out freqExplainMessage)) {

               reporter.AddGeneral(startTime, callsign, freqExplainMessage);
               ignore = true;
            }

            if(!ignore) {
               // Replaces ignore with the result of the member-number check.
               ActivityCore.ValidateMemberNo_2016(startTime, callsign, memberNumber, reporter, out ignore);
            }

            if(!ignore) {

               // STATS AND DETAILS ARE ALWAYS HOURS AND MINUTES (WITHOUT SECONDS)
               startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
               endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

               // Just in case
               if(endTime < startTime) {
                  // A reversed pair gives a zero duration instead of a negative one.
                  endTime = startTime;
               }

               int points;
               TimeSpan duration = endTime - startTime;
               string explain;
               FistsAwardQso qso;

               // Scoring: entrant not a member gives 0 (check log); worked station without a
               // member number gives 0. A new entrant earns 1 point with a new member, or with an
               // established member only if the QSO lasts at least 10 minutes. An established
               // entrant earns 1 point only with a new member.
               if(entrantMemberNo > 0) {
                  if(memberNumber > 0) {
                     // The worked station counts as new if its member number is at least 18137, or
                     // if its earliest date is on or after the cutoff.
                     bool newFistsMember = (memberNumber >= 18137 || callsign.FistsEarliestDate >= Date01March2017);
                     if(entrantIsNew) {
                        if(newFistsMember) {
                           points = 1;
                           explain = string.Empty;
                        } else if(duration.TotalMinutes >= 10) {
                           points = 1;
                           explain = string.Empty;
                        } else {
                           points = 0;
                           explain = callsign.ToString() + " is established member so QSO must be 10 minutes or longer";
                        }
                     } else {
                        if(newFistsMember) {
                           points = 1;
                           explain = string.Empty;
                        } else {
                           points = 0;
                           explain = callsign.ToString() + " is an established member";
                        }
                     }
                  } else {
                     points = 0;
                     explain = callsign.ToString() + " is not a FISTS member";
                  }
               } else {
                  points = 0;
                  explain = "This is a check log (" + entrantCallsign + " is not in the current list of members)";
               }

               // The record keeps the start time, end time and duration, but leaves most exchange
               // fields empty.
               qso = new FistsAwardQso(callsign,
                                       startTime,
                                       endTime,
                                       duration,
                                       band,
                                       freq,
                                       callsign,
                                       string.Empty,
                                       string.Empty,
                                       0,
                                       0,
                                       string.Empty,
                                       string.Empty,
                                       dxcc: -1,
                                       myCountry: string.Empty,
                                       string.Empty,
                                       memberNumber,
                                       0,
                                       string.Empty,
                                       string.Empty,
                                       stationCallsign,
                                       operater,
                                       ownerCallsign,
                                       string.Empty,
                                       string.Empty,
                                       0,
                                       null);
               // QSOs scoring 0 are still stored, with Explain saying why, so they show up in the
               // results.
               qso.Points = points;
               qso.Explain = explain;

               myCalls.AddCallsign(qso);
               qsoList.Add(qso);
            }
         }
      }
   }
}
