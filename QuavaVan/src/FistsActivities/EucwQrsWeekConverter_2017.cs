using System;
using System.Collections.Generic;
using System.Diagnostics;

using System.Data;



namespace QuavaVan.FistsActivities
{
/// <summary>
/// This class contains all that is needed to convert QSO data from a loaded ADIF
/// file into the correct formats required for MorseAwards to analyse.
/// </summary>
    class EucwQrsWeekConverter_2017 : EucwQrsWeekConverter
    {
        /// <summary>
        /// Threshold for the short-contact note. Both times are cut to whole minutes before the
        /// test, so a contact from 09:00:50 to 09:04:10 counts as 4 minutes and gets the note.
        /// </summary>
        private readonly TimeSpan FiveMinutes = new TimeSpan(0, 5, 0);
        /// <summary>
        /// Created once per instance and never reset in Convert. Duplicates are judged against
        /// every earlier row this instance has seen.
        /// </summary>
        private Utilities utils = new Utilities();            // For testing duplicate QSOs per band per day
        private int yearNumber = 0;                     // Year for this activity

        // Final results
        List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        FistsActivity.ExchangeDetails exchange;                         // Exchange values we expect to see
        ActivityCore.TransmittedCallsignList myCalls;                    // List of callsigns I've transmitted in this compilation

        // Callsigns worked in this activity
        SortedDictionary<string, string> mostReadableMorseCallsigns = new SortedDictionary<string, string>();

        /// <summary>
        /// Convert the current dataset into the required format
        /// </summary>
        /// <param name="entrantCallsign">callsign of the entrant</param>
        /// <param name="tbl">ADIF datatable</param>
        /// <param name="reporter">control to handle message reporting</param>
        /// <param name="monthNumber">Number of the month we wish to count</param>
        /// <param name="monthNumberNext">Number of the following month</param>
        /// <param name="monthName">Name of the month we wish to count</param>
        /// <param name="yearNumber">year number of the month we wish to count</param>
        /// <param name="yearNumberNext">year number of the following month</param>
        /// <param name="activity">FISTS Activity object for logging, defines start and end dates</param>
        /// <param name="results">Resulting data needed for display or file creation</param>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl,
                                     MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber,
                                     int yearNumberNext, bool includeYearInDates,
                                     FistsActivity activity, out FistsActivityResultSet results)
        {
            // Create our transmitted callsigns dictionary
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // Get the start, end and last entry dates from the first session
            DateTime startActivity = activity.Sessions[0].Start;
            DateTime endActivity = activity.Sessions[0].End;
            DateTime lastEntry = activity.Sessions[0].GetLastEntryDate();

            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;
            this.yearNumber = yearNumber;

            // Convert each QSO within the activity period
            if (tbl != null)
            {
                // Only the first session's start and end select rows. Any other sessions of the
                // activity are not read here.
                string CriteriaDXCC = activity.GetRowFilter2015(startActivity, endActivity, false);
                // Rows go through in time-on order, so the earliest contact on a band on a day is
                // the one kept by the duplicate test. Later ones are reported.
                string SortOrder = "COL_TIME_ON ASC";
                DataView dv = new DataView(tbl, CriteriaDXCC, SortOrder, DataViewRowState.CurrentRows);

                foreach (DataRowView rowView in dv)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)rowView.Row;
                    // Typed row properties throw on DBNull, so nulls are cleared before any field
                    // is read. The Trim and Length calls further on also need non-null strings.
                    Utilities.RemoveNulls(row);

                    DateTime datTime = row.COL_TIME_ON;
                    DateTime datTimeOff = row.COL_TIME_OFF;
                    Callsign theirCallsign = Callsign.GetCallsign(row.COL_CALL);
                    string rst = row.COL_RST_SENT.Trim();
                    string rstReceived = row.COL_RST_RCVD.Trim();
                    string band = row.COL_BAND;
                    string name = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string state = row.COL_STATE;
                    double freq = row.COL_FREQ;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string operatorName = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
                    string mode = row.COL_MODE;
                    int srx = row.COL_SRX;
                    int stx = row.COL_STX;
                    string comment = Utilities.CombineCommentFields(row);

                    ConvertRecord(datTime, datTimeOff, theirCallsign, rst, rstReceived, band,
                        name, qth, state, freq, qsoComplete,
                        operatorName, ownerCallsign, stationCallsign, fistsMemberNo, mode, srx, stx, comment, reporter);

                }
            }
            else
            {
                results = null;
                throw new ApplicationException("EucwQrsPartyConverter.Convert: No data table supplied");
            }

            // The period label is the year alone. The activity date is the first of monthNumber,
            // so monthNumber must be 1 to 12 or the DateTime constructor throws.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title,
                                                 yearNumber.ToString(), activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                                 new DateTime(yearNumber, monthNumber, 1), myCalls);

            // Club and member number stay empty unless the entrant is a current FISTS member.
            results.SetDetail(EucwQrsWeekConverter.Details.Club, entrantCallsign.IsCurrentFistsMember ? "FISTS CW Club" : string.Empty);
            results.SetDetail(EucwQrsWeekConverter.Details.MemberNo, entrantCallsign.IsCurrentFistsMember ? entrantCallsign.FistsMemberNo.ToString() : string.Empty);

            // Output the worked callsigns
            string[] MorseCallsigns = new string[mostReadableMorseCallsigns == null ? 1 : mostReadableMorseCallsigns.Keys.Count + 1];
            // The first slot is always an empty string, so the array holds the worked count plus
            // one. For example, three callsigns give "", A, B, C, with keys in sorted order.
            int mdx = 0;

            MorseCallsigns[mdx++] = "";
            foreach (string ch in mostReadableMorseCallsigns.Keys)
            {
                MorseCallsigns[mdx++] = ch;
            }

            results.SetDetail(EucwQrsWeekConverter.Details.MostReadAbleMorseCallsigns, MorseCallsigns);

            results.LastEntryDate = lastEntry;
            results.Results.Add(new FistsActivityResult(qsoList));

            // Runs after every row is processed, so the combined report holds the rejections from
            // the whole log.
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// A contact is dropped if its comment excludes it, it is incomplete, it carries a serial
        /// number, it repeats a band on a day, its band and frequency disagree, or its exchange
        /// fails. A short duration only adds a note.
        /// </summary>
        public void ConvertRecord(DateTime startTime, DateTime endTime, Callsign callsign,
                                 string rstSent, string rstRcvd, string band, string name, string qth, string state, double freq, bool qsoComplete,
                                 string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string mode, int srx, int stx, 
                                 string comment, MessageReporting reporter)
        {
            bool ignoreQso = false;

            QsoCommentValues commentData = new QsoCommentValues(comment, false);
            // The out parameter replaces the initial false. The exclusion note is the first test,
            // and later tests can only add reasons to drop.
            Utilities.ExtractEucwQrsWeekExcludeFromComment(comment, out ignoreQso);

            // The OR keeps an exclusion already found.
            ignoreQso |= !qsoComplete;

            // A serial number sent or received drops the contact with no report line.
            if (srx > 0 || stx > 0)
            {
                ignoreQso = true;
            }

            // Band as logged, before ValidateBandWithMessage may change band through ref.
            string loggedBand = band;

            // Don't count this QSO if band frequencey mismatch!
            if (!ignoreQso)
            {
                string msg;
                // band is passed by ref, so the value it holds afterwards is the one stored with
                // the QSO.
                if (!Utilities.ValidateBandWithMessage(freq, ref band, out msg))
                {
                    reporter.AddGeneral(startTime, callsign, msg);
                    ignoreQso = true;
                }
            }

            if (!ignoreQso)
            {
                // Comment values fill the name and QTH only where the logged fields are empty.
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
                    // State is the last fallback for QTH. It is used only when both the logged and
                    // comment QTH are empty.
                    qth = state;
                }

                string badExchange = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
                if (badExchange.Length != 0)
                {
                    ignoreQso = true;
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: " + badExchange);
                }
            }

            // Only consider this QSO if we are not ignoring it
            if (!ignoreQso)
            {
                // Convert everything to the same time base
                startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
                // Seconds are dropped so both times sit on whole minutes. Equal start and end
                // times skip the duration note altogether.
                endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

                // In this year a short contact still counts. Only a comment is reported.
                if (startTime != endTime && (endTime - startTime) < FiveMinutes)
                {
                    reporter.AddGeneral(startTime, callsign, "QSO comment: duration is less than the recommended 5 minutes");
                }

            }
            // Don't count dup per band QSO
            if (!ignoreQso)
            {
                // Judged on the logged band, before ValidateBandWithMessage may change band
                // through ref.
                if (utils.WorkedMaxOncePerBandPerDay(callsign, loggedBand, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Already worked once on " + loggedBand + " on " + startTime.ToString("yyyy/MM/dd"));
                    ignoreQso = true;
                }
            }
            // Only consider this QSO if we are not ignoring it
            if (!ignoreQso)
            {
                // Add this to our list of worked callsigns
                if (!mostReadableMorseCallsigns.ContainsKey(callsign.ToString()))
                {
                    // Key and value are the same callsign. The dictionary serves as a sorted set
                    // of distinct calls.
                    mostReadableMorseCallsigns[callsign.ToString()] = callsign.ToString();
                }

                // The start time is stored as both start and end with zero duration. The end time
                // is used only for the duration note.
                FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, 0.0, callsign,
                            rstRcvd, rstSent, 0.0, 0.0, name, qth, 0, string.Empty, state, 0, 0, string.Empty, string.Empty,
                            stationCallsign, operater, ownerCallsign, string.Empty, mode, 0, null);

                // The same QSO object goes into both myCalls and qsoList.
                myCalls.AddCallsign(qso);
                qsoList.Add(qso);
            }
        }
    }
}
