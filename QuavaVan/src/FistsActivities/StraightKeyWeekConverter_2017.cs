/*
 * Turns one entrant's logbook into scored straight-key-week QSOs. Convert takes the rows inside
 * the first session's window, sorted by start time, and passes each one to ConvertRecord.
 * ConvertRecord rejects a QSO that is incomplete, lacks the Skw comment marker, or starts in an
 * hour that is not a multiple of three. It also rejects one with a bad frequency or member number,
 * with a missing exchange, or with a station already worked that day. Accepted QSOs are scored and
 * collected in qsoList and myCalls, which Convert packages into the result set.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace QuavaVan.FistsActivities {
   /// <summary>
   /// 2017, 2018 Straight Key Week activity converter
   /// </summary>
   class StraightKeyWeekConverter_2017 : StraightKeyWeekConverter {

      /// <summary>
      /// This single instance handles the once-per-day check for every record this converter
      /// processes.
      /// </summary>
      private Utilities utils = new Utilities();

      /// <summary>
      /// Convert sets this before processing rows, and ConvertRecord's exchange validation depends
      /// on it.
      /// </summary>
      private FistsActivity.ExchangeDetails exchange;
      private ActivityCore.TransmittedCallsignList myCalls;

      private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

      public StraightKeyWeekConverter_2017()
         : base() {

      }

      /// <summary>
      /// Throws ApplicationException on a null table. Results are built only after every row has
      /// gone through ConvertRecord.
      /// </summary>
      public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails,MessageReporting reporter,int monthNumber, int monthNumberNext, string monthName,int yearNumber,int yearNumberNext, bool includeYearInDates,FistsActivity activity,
                                  out FistsActivityResultSet results) {

         myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
         DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();
         DateTime logFrom = activity.Sessions[0].Start;
         DateTime logTo = activity.Sessions[0].End;
         reporter.Title = "Report on " + activity.Title;

         exchange = activity.Exchange;

         if(tbl != null) {

            string filter = activity.GetRowFilter2016(logFrom,logTo);
            string sortExpr = "COL_TIME_ON ASC";
            // CurrentRows leaves out deleted rows. Sorting by start time feeds QSOs to
            // ConvertRecord in chronological order.
            DataView dv = new DataView(tbl,filter,sortExpr,DataViewRowState.CurrentRows);

            foreach(DataRowView drv in dv) {

               LogbookDataSet.LOGBOOKRow qsoRow = (LogbookDataSet.LOGBOOKRow)drv.Row;

               // The following is needed for the code below that creates the qso
               Utilities.RemoveNulls(qsoRow);
               DateTime startTime = qsoRow.COL_TIME_ON;
               Callsign callsign = Callsign.GetCallsign(qsoRow.COL_CALL);
               // Trimming makes a whitespace-only name count as empty, so the comment fallback
               // below applies to it.
               string name = qsoRow.COL_NAME.Trim();
               string qth = qsoRow.COL_QTH;
               string state = qsoRow.COL_STATE;
               string band = qsoRow.COL_BAND;
               double freq = qsoRow.COL_FREQ;
               string rstRcvd = qsoRow.COL_RST_RCVD;
               string rstSent = qsoRow.COL_RST_SENT;
               bool qsoComplete = Utilities.GetQsoComplete(qsoRow.COL_QSO_COMPLETE);
               string _operator = qsoRow.COL_OPERATOR;
               string stationCallsign = qsoRow.COL_STATION_CALLSIGN;
               string ownerCallsign = qsoRow.COL_OWNER_CALLSIGN;
               int fistsMember = qsoRow.COL_FISTS;
               string comment = Utilities.CombineCommentFields(qsoRow);

               // Rejected rows are reported or dropped inside ConvertRecord and never reach
               // qsoList.
               ConvertRecord(startTime,callsign,name,qth,state,band,freq,rstRcvd,rstSent,qsoComplete,_operator,ownerCallsign,stationCallsign,fistsMember,comment,reporter);
            }
         }
         else {
            results = null;
            throw new ApplicationException("StraightKeyWeekConverter.Convert: No data table supplied");
         }

         //
         // All completed without exception so fill in the results.
         //
         results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                                              activity.Title,
                                              string.Format("{0} {1}",monthName,yearNumber.ToString()),
                                              activity.EntryUrl,
                                              activity.SubstituteEntryFileName(yearNumber.ToString(),monthName),
                                              new DateTime(yearNumber,monthNumber,1),
                                              myCalls,
                                              sourceDetails);
         results.LastEntryDate = lastEntryDate;
         results.Results.Add(new FistsActivityResult(qsoList));

         reporter.CombineMessages(false);
      }

      public void ConvertRecord(DateTime startTime,Callsign callsign,string name,string qth,string state,string band,double freq,string rstRcvd,string rstSent,
                                bool qsoComplete,string operater,string ownerCallsign,string stationCallsign,int fistsMemberNo,string comment,MessageReporting reporter) {

         int memberNumber;
         bool ignore;
         
         //
         // Split up any comment fields to get the details we need.
         //
         QsoCommentValues commentValues = new QsoCommentValues(comment,false);
         // Sets memberNumber from the comment or the logged number, and may already set ignore.
         Utilities.ExtractFistsFromComment2016(commentValues,fistsMemberNo,out memberNumber,out ignore);

         ignore |= !qsoComplete;

         if(!ignore) {
            // Only QSOs whose comment carries the Skw marker take part.
            ignore = !commentValues.Skw;
         }

         // Ignore anything outside of the 3H withdow
         if(!ignore) {
            // Only the hour is checked, not the minute. Example: a QSO starting at 03:59 is
            // accepted, while one starting at 04:00 is rejected.
            switch(startTime.Hour) {
            case 0:
            case 3:
            case 6:
            case 9:
            case 12:
            case 15:
            case 18:
            case 21:
               break;
            default:
               reporter.AddGeneral(startTime, callsign, "QSO ignored: The hour in the QSO start time is not 00, 03, 06, 09, 12, 15, 18, or 21");
               ignore = true;
               break;
            }
         }

         if(!ignore) {
            string freqExplainMessage;
            // freq is passed by ref, so the validator may change the stored value.
            if(!Utilities.ValidateFreqWithMessage(band, ref freq, out freqExplainMessage)) {

               reporter.AddGeneral(startTime,callsign,freqExplainMessage);
               ignore = true;
            }

            if(!ignore) {
               // Replaces ignore with the result of the member-number check.
               ActivityCore.ValidateMemberNo_2016(startTime,callsign,memberNumber,reporter,out ignore);
            }

            if(!ignore) {

               // Fallback order for the exchange: the logged name, otherwise the comment's name.
               // For QTH: the logged QTH, then the comment's QTH, then the logged state.
               if(name.Length == 0) {
                  name = commentValues.Name;
               }

               if(qth.Length == 0) {
                  qth = commentValues.Qth;
               }

               if(qth.Length == 0 && state.Length != 0) {
                  qth = state;
               }

               // An empty return means the exchange is valid. The -1 and empty strings fill
               // parameters that this activity does not check.
               string errMsg = ActivityCore.ValidateExchange(exchange,name,qth,rstRcvd,rstSent,-1,string.Empty,string.Empty);
               if(errMsg.Length != 0) {
                  ignore = true;
                  reporter.AddGeneral(startTime,callsign,"QSO ignored: " + errMsg);
               }
            }

            // With &&, the once-per-day check is skipped for QSOs already rejected, so a failed
            // QSO never uses up the day's allowance.
            if(!ignore && utils.WorkedCallsignOrMemberMaxOncePerDay(callsign,memberNumber,startTime)) {
               reporter.AddGeneral(startTime,callsign,"QSO ignored: Only one QSO per day is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
               ignore = true;
            }

            if(!ignore) {

               // The score comes from the worked callsign and member number only; the time and
               // band play no part.
               int points = Utilities.FistsPoints_1_3_5_8(callsign, memberNumber);

               // The start time serves as both start and end, with zero duration, because only the
               // start is read from the row.
               FistsAwardQso qso = new FistsAwardQso(callsign,
                                                     startTime,
                                                     startTime,
                                                     TimeSpan.Zero,
                                                     band,
                                                     freq,
                                                     callsign,
                                                     rstRcvd,
                                                     rstSent,
                                                     0,
                                                     0,
                                                     name,
                                                     qth,
                                                     dxcc: -1,
                                                     myCountry: string.Empty,
                                                     state,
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
               qso.Points = points;
               myCalls.AddCallsign(qso);
               qsoList.Add(qso);
            }
         }
      }
   }
}
