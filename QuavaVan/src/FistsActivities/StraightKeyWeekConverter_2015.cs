using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using QuavaVan;
using static QuavaVan.ActivityCore;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// A one-session converter that puts every scored QSO into a single result. Duplicates are
    /// judged per band per day.
    /// </summary>
    class StraightKeyWeekConverter_2015 : StraightKeyWeekConverter
    {
        #region Class members
        /// <summary>
        /// The activity utilities
        /// </summary>
        private Utilities utils = new Utilities();

        /// <summary>
        /// The data for the exchange
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;

        /// <summary>
        /// The received QSOs
        /// </summary>
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

        /// <summary>
        /// The list of transmitted call signs
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls;

        /// <summary>
        /// Set in Convert from the activity's first session.
        /// </summary>
        private DateTime firstTime = DateTime.MinValue;
        private DateTime lastTime = DateTime.MinValue;
        #endregion

        /// <summary>
        /// qsoList and utils are created with the object and never cleared here, so each instance
        /// serves one Convert call. A null tbl throws.
        /// </summary>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter,
                                      int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, 
                                      bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            // Collects the entrant's own transmitted calls from every scored QSO.
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // Calculate the date of the last entry
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

            // Get the start and end of the operating period. The date doesn't factor into the analysis. Only the time of day.
            firstTime = activity.Sessions[0].Start;

            // Only Sessions[0] is used, so any further sessions are ignored.
            lastTime = activity.Sessions[0].End;

            // Set the first part of the report title
            reporter.Title = "Report on " + activity.Title;
            // ConvertRecord reads these exchange rules for every row.
            exchange = activity.Exchange;

            // If a logbook data table was passed in as a parameter, use that as the logbook data. 
            // Anything that was in the logbook display grid is ignored.
            if (tbl != null)
            {
                // Get the list of rows to be converted
                // 7 March 2014: Add CURRENT_DATE criterion since those qualify as well

                // Define the criteria for selecting rows
                string rowFilter = activity.GetRowFilter2015(firstTime, lastTime, true);

                // Sort by date
                string rowOrder = "COL_TIME_ON ASC";

                // Create a new view on the logdata table, filtered by the above row filter and sorted by the row order
                DataView adifView = new DataView(tbl, rowFilter, rowOrder, DataViewRowState.CurrentRows);

                // Iterate through each record in the view
                foreach (DataRowView adifViewRows in adifView)
                {
                    // Access the contents of the logbook row
                    LogbookDataSet.LOGBOOKRow logRow = (LogbookDataSet.LOGBOOKRow)adifViewRows.Row;
                    // Remove any nulls
                    Utilities.RemoveNulls(logRow);

                    DateTime recordTime = logRow.COL_TIME_ON;


                    // CALL is part of the criteria, so will be valid
                    Callsign callsign = Callsign.GetCallsign(logRow.COL_CALL);
                    
                    string name = logRow.COL_NAME.Trim();
                    string qth = logRow.COL_QTH;
                    string state = logRow.COL_STATE;
                    string band = logRow.COL_BAND;
                    double freq = logRow.COL_FREQ;
                    string rstRcvd = logRow.COL_RST_RCVD;
                    bool qsoComplete = Utilities.GetQsoComplete(logRow.COL_QSO_COMPLETE);
                    string operater = logRow.COL_OPERATOR;
                    string stationCallsign = logRow.COL_STATION_CALLSIGN;
                    string ownerCallsign = logRow.COL_OWNER_CALLSIGN;

                    int fistsMemberNo = logRow.COL_FISTS;

                    string comment = Utilities.CombineCommentFields(logRow);

                    // Rows arrive in COL_TIME_ON order, so on each band and day the earliest
                    // contact is the one kept.
                    ConvertRecord(recordTime, callsign, name, qth, state, band, freq, rstRcvd, qsoComplete,
                                    operater, ownerCallsign, stationCallsign, fistsMemberNo, comment, reporter);
                }
            }
            else
            {
                results = null;
                // A null table is treated as an error, not as an empty log.
                throw new ApplicationException("StraightKeyWeekConverter.Convert: No data table supplied");
            }

            // monthNumber and yearNumber give the first-of-month date for the result set.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title,
                                                    string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl,
                                                    activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                                    new DateTime(yearNumber, monthNumber, 1), myCalls);
            results.LastEntryDate = lastEntryDate;
            // All scored QSOs form one result, with no date title.
            results.Results.Add(new FistsActivityResult(qsoList));

            reporter.CombineMessages(false);
        }

        /// <summary>
        /// The checks run in the same order as for the International Days, but there is no country
        /// or continent step and scoring comes from FistsPoints_1_3_5_10. The first rejection sets
        /// memberAsterisk and skips every later step.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq,
                                   string rstRcvd, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, 
                                   int fistsMemberNo, string comment, MessageReporting reporter)
        {
            // -1 means no member number. ExtractFistsFromComment2016 always assigns it through its
            // out parameter.
            int memberNo = -1;
            bool memberAsterisk = false;

            // QSO complete and FISTS member number
            QsoCommentValues commentValues = new QsoCommentValues(comment, false);
            Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out memberNo, out memberAsterisk);

            // If there is enough positive evidence to suggest the QSO is not complete, discard the QSO
            memberAsterisk = memberAsterisk || !qsoComplete;

            // If member asterisk, the QSO is ignored for awards. 
            if (!memberAsterisk)
            {
                int points = 0;

                string errorMessage;

                // (3) Frequency/band discrepancies. Report it and ignore the QSO.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out errorMessage))
                {
                    // Report the band error in the general section
                    reporter.AddGeneral(startTime, callsign, errorMessage);
                    memberAsterisk = true;
                }

                // (4) FISTS member number discrepancies.
                if (!memberAsterisk)
                {
                    // Member number discrepancies are only reported; the QSO still goes on to be
                    // scored.
                    if (callsign.IsCurrentFistsMember)
                    {
                        // Does the record involve a member with no FISTS member number in the log? If so, report it.
                        if (memberNo == -1)
                        {
                            reporter.AddMemberNoListOnly(startTime, callsign);
                        }
                        else if (memberNo != callsign.FistsMemberNo)
                        {
                            // Does the record involve a mismatched FISTS member number? If so, report it.
                            reporter.AddMemberNoMismatch(startTime, callsign, memberNo);
                        }
                    }
                    else if (memberNo != -1)
                    {
                        // Does the record contain a FISTS member number that is not present in the FISTS callsign list? If so, 
                        // report it.
                        if (memberNo > FistsLookup.MaxMemberNo)
                        {
                            // FISTS member number has not been issued, so that data in the log cannot be correct
                            reporter.AddMemberNoNotIssuedYet(startTime, callsign, memberNo);
                        }
                        else
                        {
                            // FISTS call sign is not in list but the number is mismatched. Report it as such.
                            reporter.AddMemberNoLogOnly(startTime, callsign, memberNo);
                        }
                    }
                }

                // (7) Duplicated IARU callsign on a particular band and day. First occurrence is counted.
                if (!memberAsterisk && utils.WorkedCallsignOrMemberMaxOncePerBandPerDay(callsign, band, memberNo, startTime))
                {
                    // The band is in the message because the same call may be counted once on each
                    // band each day.
                    reporter.AddGeneral(startTime, callsign,
                        "QSO ignored: Already worked once on " + band + " " + startTime.ToString("yyyy/MM/dd"));
                    memberAsterisk = true;
                }
                // (8) Validate the exchange details
                if (!memberAsterisk)
                {
                    // The QTH falls back in this order: the log QTH, then one extracted from the
                    // comment, then the state field.
                    if (qth.Length == 0)
                    {
                        Utilities.ExtractQthFromComment(comment, out qth);
                    }
                    if (qth.Length == 0 && state.Length != 0)
                    {
                        qth = state;
                    }
                    string validateExchangeMsg = ActivityCore.ValidateExchange(this.exchange, name, qth, rstRcvd, string.Empty, -1,
                                                                  string.Empty, string.Empty);
                    // An empty message means the exchange passed; any text is the reason it
                    // failed.
                    if (validateExchangeMsg.Length != 0)
                    {
                        memberAsterisk = true;
                        // The exchange details aren't what we expected. Log it any move along.
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + validateExchangeMsg);
                    }
                }

                // (9) Points
                if (!memberAsterisk)
                {
                    // Points here depend only on the callsign and memberNo, not on band or
                    // country.
                    points = Utilities.FistsPoints_1_3_5_10(callsign, memberNo);


                    // Create a new record from the entered data
                    FistsAwardQso record = new FistsAwardQso(callsign, startTime, startTime, System.TimeSpan.Zero, band, freq, callsign, rstRcvd, string.Empty,
                                                                0.0, 0.0, name, qth, -1, string.Empty, state, memberNo, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null);
                    record.Points = points;
                    // Only scored QSOs reach myCalls.
                    this.myCalls.AddCallsign(record);

                    qsoList.Add(record);
                }
            }
        }
    }
}
