using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;

namespace QuavaVan.FistsActivities {

   /// <summary>
   /// 2018 FISTS word search converter
   /// </summary>
   class WordSearchConverter_2018 : WordSearchConverter {

      private Utilities utils = new Utilities();
      private SectionDetails qrpSection = new SectionDetails(SectionDetails.TypeOfSection.Qrp);
      private SectionDetails openSection = new SectionDetails(SectionDetails.TypeOfSection.Open);

      private FistsActivity.ExchangeDetails exchange;
      private ActivityCore.TransmittedCallsignList myCalls;

      private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(64);

      public WordSearchConverter_2018()
         : base() {

      }

      public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates,
         FistsActivity activity, out FistsActivityResultSet results) {

         myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
         DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();
         DateTime logFrom = activity.Sessions[0].Start;
         DateTime logTo = activity.Sessions[0].End;
         reporter.Title = "Report on " + activity.Title;

         exchange = activity.Exchange;

         if(tbl != null) {

            string filter = activity.GetRowFilter2016(logFrom, logTo);
            string sortExpr = "COL_TIME_ON ASC";
            DataView dv = new DataView(tbl, filter, sortExpr, DataViewRowState.CurrentRows);

            foreach(DataRowView drv in dv) {

               LogbookDataSet.LOGBOOKRow qsoRow = (LogbookDataSet.LOGBOOKRow)drv.Row;

               // The following is needed for the code below that creates the qso
               Utilities.RemoveNulls(qsoRow);
               DateTime startTime = qsoRow.COL_TIME_ON;
               Callsign callsign = Callsign.GetCallsign(qsoRow.COL_CALL);
               string band = qsoRow.COL_BAND;
               double freq = qsoRow.COL_FREQ;
               double txPwr = qsoRow.COL_TX_PWR;
               bool qsoComplete = Utilities.GetQsoComplete(qsoRow.COL_QSO_COMPLETE);
               string _operator = qsoRow.COL_OPERATOR;
               string stationCallsign = qsoRow.COL_STATION_CALLSIGN;
               string ownerCallsign = qsoRow.COL_OWNER_CALLSIGN;
               int fistsNumber = qsoRow.COL_FISTS;
               string comment = Utilities.CombineCommentFields(qsoRow);

               ConvertRecord(startTime, callsign, band, freq, txPwr, qsoComplete, _operator, ownerCallsign, stationCallsign, fistsNumber, comment, reporter);
            }
         } else {
            results = null;
            throw new ApplicationException("WordSearchConverter.Convert: No data table supplied");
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
         results.Results.Add(new FistsActivityResult(qsoList));

         results.SetDetail(Details.OpenNumberOfLetters, openSection.NumberOfLetters);
         results.SetDetail(Details.OpenFinalQsoStartTime, openSection.FinalQsoStartTime);
         results.SetDetail(Details.QrpNumberOfLetters, qrpSection.NumberOfLetters);
         results.SetDetail(Details.QrpFinalQsoStartTime, qrpSection.FinalQsoStartTime);

         reporter.CombineMessages(false);
         if(reporter.Messages.Length > 0) {
            reporter.ReportMessage(string.Empty);
         }
         reporter.ReportMessage(string.Format("{0}\r\n{1}\r\n", openSection.Report, qrpSection.Report));
      }

      public void ConvertRecord(DateTime startTime, Callsign callsign, string band, double freq, double txPwr, bool qsoComplete, string _operator, string ownerCallsign, string stationCallsign, int fistsMemberNo, string comment, MessageReporting reporter) {

         int memberNumber;
         bool ignore;

         //
         // Split up any comment fields to get the details we need.
         //
         QsoCommentValues commentValues = new QsoCommentValues(comment, false);
         Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out memberNumber, out ignore);

         ignore |= !qsoComplete;
         if(!ignore) {

            SectionDetails activeSection = null;
            bool isQrp = commentValues.WordSearchQrp;
            bool isOpen = commentValues.WordSearchOpen;
            string letter = commentValues.WordSearchLetter;

            ignore = !isQrp && !isOpen;
            if(ignore == false) {
               activeSection = isQrp ? qrpSection : openSection;
            }

            // Validate the frequency
            if(!ignore) {
               string freqExplainMessage;
               if(!Utilities.ValidateFreqWithMessage(band, ref freq, out freqExplainMessage)) {

                  reporter.AddGeneral(startTime, callsign, freqExplainMessage);
                  ignore = true;
               }
            }

            // Validate the FISTS number for current members
            if(!ignore) {
               ActivityCore.ValidateMemberNo_2016(startTime, callsign, memberNumber, reporter, out ignore);

               if(!ignore) {
                  if(memberNumber <= 0) {
                     reporter.AddGeneral(startTime, callsign, string.Format("QSO Ignored: Section '{0}': No FISTS member number logged", activeSection.ToString()));
                     ignore = true;
                  }
               }
            }

            if(!ignore) {
               if(activeSection == qrpSection) {

                  if(txPwr == -1) {
                     reporter.AddGeneral(startTime, callsign, string.Format("QSO Ignored: Section '{0}': My Power level of '{1}' is invalid", activeSection.ToString(), txPwr.ToString()));
                     ignore = true;
                  } else if(txPwr > 5) {
                     reporter.AddGeneral(startTime, callsign, string.Format("QSO Ignored: Section '{0}': My Power level of '{1}' is greater than 5 Watts", activeSection.ToString(), txPwr.ToString()));
                     ignore = true;
                  } else if(txPwr == 0) {
                     reporter.AddGeneral(startTime, callsign, string.Format("QSO Ignored: Section '{0}': My Power level must be logged for QRP QSOs", activeSection.ToString(), txPwr.ToString()));
                     ignore = true;
                  }
               }
            }

            // Ignore uncorrected QSOs
            if(!ignore) {
               if(letter.Length != 1) {
                  reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': 'WS{1}' must be followed by a single letter", activeSection.ToString(), activeSection.ToString().ToUpper()));
                  ignore = true;
               } else if(letter.IndexOfAny(phraseAsChars) < 0) {
                  reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': Letter '{1}' is not in the words {2}", activeSection.ToString(), letter, phraseWithSpacesAsString));
                  ignore = true;
               }
            }

            // Test that the callsign is in an allowed format
            if(!ignore) {
               string callsignSuffixLetters = callsign.BaseLetters;
               if(callsignSuffixLetters.Length == 0) {
                  reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': Callsign '{1}' has an invalid format", activeSection.ToString(), callsign.BaseCallsign));
                  ignore = true;
               } else if(callsignSuffixLetters.IndexOf(letter) < 0) {
                  reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': Letter '{1}' is not in the callsign's suffix letters '{2}'", activeSection.ToString(), letter, callsignSuffixLetters));
                  ignore = true;
               }
            }

            if(!ignore) {
               if(!activeSection.IsLetterAvailable(letter[0])) {
                  reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': Letter '{1}' has already been used in '{2}'", activeSection.ToString(), letter, phraseWithSpacesAsString));
                  ignore = true;
               }
            }

            if(!ignore) {
               if(activeSection.WorkedCallsignOrMemberMaxOncePerDay(callsign, memberNumber, startTime)) {
                  reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': Callsign '{1}' has already been used", activeSection.ToString(), callsign));
                  ignore = true;
               }
            }

            // Test that the callsign in the open section is not also in the qrp section for the same day
            if(!ignore) {
               ignore = activeSection == qrpSection && openSection.DateForCallsign(memberNumber).Date == startTime.Date ||
                        activeSection == openSection && qrpSection.DateForCallsign(memberNumber).Date == startTime.Date;
               if(ignore) {
                  reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': Callsign '{1}' has already been used on the same day in the {2} section", activeSection.ToString(),
                                                                            callsign, activeSection == openSection ? qrpSection : openSection));
               }
            }

            if(!ignore) {

               //
               // Create the FISTS-valid QSO record
               //
#if DEBUG
               Debug.Assert(memberNumber > 0);
#endif

               FistsAwardQso qso = new FistsAwardQso(callsign,
                                                     startTime,
                                                     startTime,
                                                     TimeSpan.Zero,
                                                     band,
                                                     freq,
                                                     callsign,
                                                     string.Empty,
                                                     string.Empty,
                                                     txPwr,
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
                                                     _operator,
                                                     ownerCallsign,
                                                     string.Empty,
                                                     string.Empty,
                                                     0,
                                                     null);
               qso.Explain = string.Format("{0}: {1}", activeSection.ToString(), letter);
               qso.Comment = string.Format("WS{0} {1}", activeSection.ToString().ToUpper(), letter);

               activeSection.AddLetter(letter[0], qso);

               // Store the record
               qso.Points = 1;
               myCalls.AddCallsign(qso);
               qsoList.Add(qso);
            }
         }
      }

      private static String phraseWithSpacesAsString = "ALFRED VAIL SPEEDWELL";

      private static Char[] phraseAsChars = new Char[] { 'A', 'L', 'F', 'R', 'E', 'D', 'V', 'A', 'I', 'L', 'S', 'P', 'E', 'E', 'D', 'W', 'E', 'L', 'L' };

      public class SectionDetails {

         public enum TypeOfSection { Qrp, Open }

         public Char[] LetterMap;
         public Dictionary<int, FistsAwardQso> Qsos;
         public TypeOfSection SectionType;

         private DateTime finalQsoStartTime = Utilities.Year1900;

         private Dictionary<string, int> workedMaxOnceCounts = new Dictionary<string, int>(100);

         public SectionDetails(TypeOfSection sectionType) {

            SectionType = sectionType;

            LetterMap = new Char[phraseAsChars.Length];
            Array.Copy(phraseAsChars, LetterMap, phraseAsChars.Length);

            Qsos = new Dictionary<int, FistsAwardQso>(phraseAsChars.Length);
         }

         public bool IsLetterAvailable(Char letter) {

            bool available = false;
            for(int i = 0; i < LetterMap.Length; i++) {
               if(LetterMap[i] == letter) {
                  available = true;
                  break;
               }
            }

            return available;
         }

         public bool AddLetter(char letter, FistsAwardQso qso) {

            bool success = false;

            int index = -1;
            for(int i = 0; i < LetterMap.Length; i++) {
               if(LetterMap[i] == letter) {
                  index = i;
                  break;
               }
            }

            if(index >= 0) {
               LetterMap[index] = char.ToLower(letter);
               Qsos.Add(index, qso);
               if(qso.StartTime > finalQsoStartTime) {
                  finalQsoStartTime = qso.StartTime;
               }
               success = true;
            }

            return success;
         }

         public override string ToString() {
            return SectionType == TypeOfSection.Open ? "Open" : "QRP";
         }

         public int NumberOfLetters {
            get {
               int n = 0;
               for(int i = 0; i < LetterMap.Length; i++) {
                  if(char.IsLower(LetterMap[i])) {
                     n++;
                  }
               }

               return n;
            }
         }

         public DateTime FinalQsoStartTime {
            get {
               return finalQsoStartTime;
            }
         }

         public string Report {
            get {
               StringBuilder report = new StringBuilder(10000);
               int numberOfLetters = 0;

               for(int i = 0; i < LetterMap.Length; i++) {
                  report.Append(string.Format("    {0}: {1}\r\n", LetterMap[i].ToString().ToUpper(), Qsos.ContainsKey(i) ? Qsos[i].Callsign.ToString() : "-"));
                  if(Qsos.ContainsKey(i)) {
                     numberOfLetters++;
                  }
               }

               report.Insert(0, string.Format("{0} Section Summary: {1} out of {2} letters:\r\n\r\n", ToString(), numberOfLetters.ToString(), LetterMap.Length.ToString()));

               return report.ToString();
            }
         }

         /// <summary>
         /// Counts the given key and returns a value to indicate that it has been seen before
         /// </summary>
         private bool GetWorkedMaxOnce(string key) {

            if(workedMaxOnceCounts.ContainsKey(key)) {
               workedMaxOnceCounts[key] = workedMaxOnceCounts[key] + 1;
            } else {
               workedMaxOnceCounts.Add(key, 1);
            }

            return workedMaxOnceCounts[key] > 1;
         }

         public bool WorkedCallsignOrMemberMaxOncePerDay(Callsign callsign, int fistsMemberNo, DateTime date) {
            bool ignore = GetWorkedMaxOnce(callsign.BaseCallsign + "|" + date.Date.ToString());
            if(!ignore) {

               if(fistsMemberNo > 0) {
                  ignore = GetWorkedMaxOnce(fistsMemberNo.ToString() + "|" + date.Date.ToString());
               }
            }

            return ignore;
         }

         public DateTime DateForCallsign(int memberNo) {

            DateTime date = DateTime.MinValue;

            foreach(FistsAwardQso qso in Qsos.Values) {
               if(qso.MemberNo == memberNo && qso.StartTime.Date > date) {
                  date = qso.StartTime.Date;
               }
            }

            return date;
         }
      }
   }
}
