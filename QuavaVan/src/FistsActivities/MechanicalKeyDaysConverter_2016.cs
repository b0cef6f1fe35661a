using System;
using System.Collections.Generic;

using System.Data;



namespace QuavaVan.FistsActivities
{
    class MechanicalKeyDaysConverter_2016 : MechanicalKeyDaysConverter
    {
        /// <summary>
        /// One record per instance, never reset in Convert. The per-day test covers every row this
        /// instance handles.
        /// </summary>
        Utilities utils = new Utilities();            // For testing one QSO per day per callsign or member

        // Final results
        List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        FistsActivity.ExchangeDetails exchange;                         // Exchange values we expect to see
        ActivityCore.TransmittedCallsignList myCalls;                    // List of callsigns I've transmitted in this compilation

        /// <summary>
        /// Convert the current dataset into the required format
        /// </summary>
        /// <param name="entrantCallsign">callsign of the entrant</param>
        /// <param name="tbl">ADIF datatable</param>
        /// <param name="sourceDetails">details of the source of the log data</param>
        /// <param name="reporter">control to handle message reporting</param>
        /// <param name="monthNumber">Number of the month we wish to count</param>
        /// <param name="monthNumberNext">Number of the following month</param>
        /// <param name="monthName">Name of the month we wish to count</param>
        /// <param name="yearNumber">year number of the month we wish to count</param>
        /// <param name="yearNumberNext">year number of the following month</param>
        /// <param name="activity"><see cref="FistsActivity"/> from which we take start and end dates</param>
        /// <param name="results">Resulting data needed for display or file creation</param>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter,
                                     int monthNumber, int monthNumberNext, string monthName, int yearNumber,
                                     int yearNumberNext, bool includeYearInDates,
                                     FistsActivity activity, out FistsActivityResultSet results)
        {
            // Create our transmitted callsigns dictionary
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // Get the last entry, start and end dates from the first session
            DateTime lastEntry = activity.Sessions[0].GetLastEntryDate();
            DateTime startActivity = activity.Sessions[0].Start;
            DateTime endActivity = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;

            // Convert each QSO within the activity period
            if (tbl != null)
            {
                // Rows are chosen from the first session's window only.
                string CriteriaDXCC = activity.GetRowFilter2016(
                                                                startActivity,
                                                                endActivity);
                // Time-on order keeps the day's earliest contact and rejects later ones.
                string SortOrder = "COL_TIME_ON ASC";
                DataView dv = new DataView(tbl, CriteriaDXCC, SortOrder, DataViewRowState.CurrentRows);

                foreach (DataRowView rowView in dv)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)rowView.Row;
                    // Clearing nulls first lets the typed properties and the Trim and Length calls
                    // below run without throwing.
                    Utilities.RemoveNulls(row);

                    DateTime datTime = row.COL_TIME_ON;
                    Callsign theirCallsign = Callsign.GetCallsign(row.COL_CALL);
                    string name = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string state = row.COL_STATE;
                    string band = row.COL_BAND;
                    double freq = row.COL_FREQ;
                    string rstRcvd = row.COL_RST_RCVD;
                    string rstSent = row.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string operatorName = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
                    string comment = Utilities.CombineCommentFields(row);

                    ConvertRecord(datTime, theirCallsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete,
                        operatorName, ownerCallsign, stationCallsign, fistsMemberNo, comment, reporter);

                }
            }
            else
            {
                results = null;
                throw new ApplicationException("MechanicalKeyDaysConverter.Convert: No data table supplied");
            }

            // Labelled with month and year. monthNumber must be 1 to 12 for the first-of-month
            // date.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title,
                                                 string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                                 new DateTime(yearNumber, monthNumber, 1), myCalls,sourceDetails);


            results.LastEntryDate = lastEntry;
            results.Results.Add(new FistsActivityResult(qsoList));

            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Drops contacts that are excluded or incomplete, not marked Mkd in the comment,
        /// mismatched in frequency, refused by the member check, repeated on the same day, or short
        /// in the exchange. The rest score by FistsPoints_1_3_5_8.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq,
                                 string rstRcvd, string rstSent, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign,
                                 int fistsMemberNo, string comment, MessageReporting reporter)

        {
            int findFistsNo;
            bool ed2 = false;

            QsoCommentValues commentData = new QsoCommentValues(comment, false);
            // findFistsNo comes from the comment together with the logged member number. ed2
            // starts as the comment's exclusion flag.
            Utilities.ExtractFistsFromComment2016(commentData, fistsMemberNo, out findFistsNo, out ed2);
            ed2 |= !qsoComplete;

            if (!ed2)
            { 
                // Only a contact whose comment sets Mkd can count.
                ed2 = !commentData.Mkd;
            }

            // Don't count this QSO if band frequencey mismatch!
            if (!ed2)
            {
                string msg;
                // Here band is taken as given and freq is checked by ref. The freq left afterwards
                // is the one stored.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out msg))
                {
                    reporter.AddGeneral(startTime, callsign, msg);
                    ed2 = true;
                }
            }

            // Already worked this operator?
            if (!ed2)
            {
                // Reached only while ed2 is false, so the out value alone decides whether the
                // contact survives this step.
                ActivityCore.ValidateMemberNo_2016(startTime, callsign, findFistsNo, reporter, out ed2);
            }

            //Check no whole day duplicates
            if (!ed2)
            {
                if (utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, findFistsNo, startTime))
                {
                    // The message tells the entrant how to choose which of the day's contacts
                    // counts.
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
                    ed2 = true;
                }
            }

            if (!ed2)
            {
                if (name.Length == 0)
                {
                    name = commentData.Name;
                }

                if (qth.Length == 0)
                {
                    qth = commentData.Qth;
                }

                // USA!
                if (qth.Length == 0 && state.Length != 0)
                {
                    qth = state;
                }

                string badExchange = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
                if (badExchange.Length != 0)
                {
                    ed2 = true;
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: " + badExchange);
                }
            }
            if (!ed2)
            {
                // Points are worked out only for contacts that passed every test above.
                int ptsEarned = Utilities.FistsPoints_1_3_5_8(callsign, findFistsNo);

                FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime,
                    TimeSpan.Zero,
                    band,
                    freq,
                    callsign,
                    rstRcvd, rstSent, 0.0, 0.0, name, qth, -1, string.Empty, state, findFistsNo, 0, string.Empty, string.Empty, stationCallsign,
                    operater, ownerCallsign, string.Empty, string.Empty, 0, null);

                // Set the points earned for this QSO
                qso.Points = ptsEarned;

                myCalls.AddCallsign(qso);
                qsoList.Add(qso);
            }
        }
    }
}
