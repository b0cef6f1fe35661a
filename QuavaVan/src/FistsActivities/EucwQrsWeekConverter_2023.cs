/*
 * Turns a logbook table into an EuCW QRS Week result set. Convert selects the rows in the first
 * session's time range, sorted by start time, and passes each row to ConvertRecord. ConvertRecord
 * runs a chain of rejection checks; for a record that passes, it builds a FistsAwardQso, adds it
 * to myCalls and qsoList, and records its callsign in mostReadableMorseCallsigns. Convert then
 * packages qsoList and those callsigns into a FistsActivityResultSet. qsoList,
 * mostReadableMorseCallsigns and utils last for the life of the instance and Convert does not
 * clear them, while myCalls is replaced at the start of each Convert.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using static QuavaVan.ActivityCore;


namespace QuavaVan.FistsActivities
{
    internal class EucwQrsWeekConverter_2023 : EucwQrsWeekConverter
    {
        /// <summary>
        /// Exchange rules taken from the activity by Convert, so that ConvertRecord can validate
        /// each QSO against them; null until Convert runs.
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;
        /// <summary>
        /// Receives every accepted QSO and is handed to the result set.
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls;

        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter,
            int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates,
            FistsActivity activity,
            out FistsActivityResultSet results)
        {
            // Must exist before the row loop, because ConvertRecord adds each accepted QSO to it.
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // Only the first session is read, and its Start and End bound the row filter.
            DateTime startDate = activity.Sessions[0].Start;
            DateTime endDate = activity.Sessions[0].End;
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

            // Debug.Assert fires only in debug builds. The session is expected to run from Monday
            // to Friday, and a release build goes on without checking.
            System.Diagnostics.Debug.Assert(startDate.DayOfWeek == DayOfWeek.Monday, "Invalid EuCW QRS Week first day");
            System.Diagnostics.Debug.Assert(endDate.DayOfWeek == DayOfWeek.Friday, "Invalid EuCW QRS Week last day");

            reporter.Title = "Report on " + activity.Title;
            this.exchange = activity.Exchange;

            /*
             *  The year of the Activity
             */
            this.yearNumber = yearNumber;

            // Get the log data set
            if (tbl != null)
            {
                // The activity's filter limits rows to the session's date range. Sorting by
                // COL_TIME_ON means QSOs reach ConvertRecord, and its once-per-band-per-day check,
                // in start-time order.
                string filter = activity.GetRowFilter2015(startDate, endDate, false);
                string sort = "COL_TIME_ON ASC";

                System.Data.DataView dv = new System.Data.DataView(tbl, filter, sort, System.Data.DataViewRowState.CurrentRows);

                foreach (System.Data.DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow logbookRecord = (LogbookDataSet.LOGBOOKRow)drv.Row;
                    // Called before any column is read; the Trim calls and Length checks further
                    // down expect non-null strings.
                    Utilities.RemoveNulls(logbookRecord);

                    DateTime startTime = logbookRecord.COL_TIME_ON;
                    DateTime endTime = logbookRecord.COL_TIME_OFF;

                    Callsign callsign = Callsign.GetCallsign(logbookRecord.COL_CALL);
                    string rstSent = logbookRecord.COL_RST_SENT.Trim();
                    string rstRcvd = logbookRecord.COL_RST_RCVD.Trim();
                    string band = logbookRecord.COL_BAND;
                    string ccName = logbookRecord.COL_NAME.Trim();
                    string ccQth = logbookRecord.COL_QTH;
                    string ccState = logbookRecord.COL_STATE;
                    double freq = logbookRecord.COL_FREQ;
                    bool qsoComplete = Utilities.GetQsoComplete(logbookRecord.COL_QSO_COMPLETE);
                    string operater = logbookRecord.COL_OPERATOR;
                    string stationCallsign = logbookRecord.COL_STATION_CALLSIGN;
                    string ownerCallsign = logbookRecord.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = logbookRecord.COL_FISTS;

                    string mode = logbookRecord.COL_MODE;
                    int srx = logbookRecord.COL_SRX;
                    int stx = logbookRecord.COL_STX;
                    string propMode = logbookRecord.COL_PROP_MODE;

                    // The comment fields are merged into one string, which ConvertRecord parses
                    // for the exclude tag and for fallback name and QTH.
                    string comment = Utilities.CombineCommentFields(logbookRecord);

                    ConvertRecord(startTime, endTime, callsign, rstSent, rstRcvd, band, ccName, ccQth, ccState, freq, qsoComplete, operater, ownerCallsign,
                        stationCallsign, fistsMemberNo, mode, srx, stx, propMode, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("EucwQrsPartyConverter.Convert: No data table supplied");
            }

            // The result set is labelled with the stored year, and its date is the first day of
            // monthNumber in yearNumber; new DateTime throws if monthNumber is outside 1 to 12.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, this.yearNumber.ToString(), activity.EntryUrl, activity.SubstituteEntryFileName(this.yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1),
                this.myCalls);

            // Club and member number are filled in only when the entrant is a current FISTS
            // member; otherwise both details are empty strings.
            results.SetDetail(Details.Club, entrantCallsign.IsCurrentFistsMember ? "FISTS CW Club" : String.Empty);
            results.SetDetail(Details.MemberNo, entrantCallsign.IsCurrentFistsMember ? entrantCallsign.FistsMemberNo.ToString() : String.Empty);

            // The array holds a leading empty string followed by each accepted callsign in
            // SortedDictionary key order, so its length is the key count plus one. For example,
            // keys G3ABC and M0XYZ give "", "G3ABC", "M0XYZ". The null branch gives a one-element
            // array holding only the empty string.
            string[] mostReadableMorseCallsignsArray = new string[this.mostReadableMorseCallsigns == null ? 1 : this.mostReadableMorseCallsigns.Keys.Count + 1];

            int index = 0;
            mostReadableMorseCallsignsArray[index++] = "";
            if (this.mostReadableMorseCallsigns != null)
            {
                foreach (string key in this.mostReadableMorseCallsigns.Keys)
                {
                    mostReadableMorseCallsignsArray[index++] = key;
                }
            }

            results.SetDetail(Details.MostReadAbleMorseCallsigns, mostReadableMorseCallsignsArray);

            results.LastEntryDate = lastEntryDate;

            // Create the sorted list of FISTS QSO results
            results.Results.Add(new FistsActivityResult(this.qsoList));

            // Runs last, after ConvertRecord has added all of its per-QSO messages.
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Applies its checks in order, each one only if nothing earlier rejected the record:
        /// exclude tag, incomplete QSO, propagation mode, CQ callsign, serial numbers, band against
        /// frequency, exchange, duration, then once per band per day. Only the band, exchange,
        /// duration and repeat checks report a message; the earlier rejections are silent.
        /// </summary>
        public void ConvertRecord(DateTime startTime, DateTime endTime, Callsign callsign, string rstSent, string rstRcvd, string band,
            string name, string qth, string state, double freq, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo,
            string mode, int srx, int stx, string propMode, string comment, MessageReporting reporter)
        {
            bool ignore = false;
            QsoCommentValues qsoCommentValues = new QsoCommentValues(comment, false);

            // Look for the EuCW QRS Week exclude tag - if found, then ignore the record
            Utilities.ExtractEucwQrsWeekExcludeFromComment(comment, out ignore);

            ignore = ignore || !qsoComplete || !Utilities.IsAcceptablePropMode(propMode);
            
            ignore = ignore || callsign.IsCallsignCQ;

            // Any record with a received or sent serial number greater than zero is dropped
            // without a message.
            if (srx > 0 || stx > 0)
                ignore = true;

            if (!ignore)
            {
                string errorMessage;

                // The frequency decides the band. band is passed by ref, so the value used later
                // in the repeat check and its message may differ from the logged one.
                if (!Utilities.ValidateBandWithMessage(freq, ref band, out errorMessage))
                {
                    reporter.AddGeneral(startTime, callsign, errorMessage);
                    ignore = true;
                }

                if (!ignore)
                {
                    // Name and QTH come from the log first, then from values parsed out of the
                    // comment, with State as the last source for QTH. For example, an empty QTH,
                    // no QTH in the comment and State TX give a QTH of TX.
                    if (name.Length == 0)
                    {
                        name = qsoCommentValues.Name;
                    }

                    if (qth.Length == 0)
                    {
                        qth = qsoCommentValues.Qth;
                    }

                    // If still no QTH, see if there's a State
                    if (qth.Length == 0 && state.Length != 0)
                    {
                        qth = state;
                    }

                    // The exchange check sees the filled-in name and QTH, so a value found only in
                    // the comment still satisfies it.
                    string exchangeErrorMessage = ActivityCore.ValidateExchange(this.exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);

                    if (exchangeErrorMessage.Length != 0)
                    {
                        ignore = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + exchangeErrorMessage);
                    }
                }

                if (!ignore)
                {
                    // Seconds are dropped from both times before the duration test. For example,
                    // 10:00:30 to 10:04:50 becomes 10:00 to 10:04, a 4-minute QSO that is
                    // rejected. A QSO whose truncated start and end times are equal skips the
                    // duration test and is kept.
                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day,
                        startTime.Hour, startTime.Minute, 0); // Omit seconds

                    endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day,
                        endTime.Hour, endTime.Minute, 0); // Omit seconds

                    // Ignore QSOs less than five minutes in length
                    if ((startTime != endTime) && ((endTime - startTime) < this.FiveMinutes))
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: duration is less than 5 minutes");
                        ignore = true;
                    }
                }

                // Reached only by records that passed every earlier check; the message shows the
                // start date in yyyy/MM/dd form.
                if (!ignore && this.utils.WorkedMaxOncePerBandPerDay2022(callsign, band, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Already worked once on " + band + " on " + startTime.ToString("yyyy/MM/dd"));
                    ignore = true;
                }

                if (!ignore)
                {
                    // The callsign text serves as both key and value, so the dictionary acts as a
                    // sorted set of accepted callsigns.
                    if (!this.mostReadableMorseCallsigns.ContainsKey(callsign.ToString()))
                    {
                        this.mostReadableMorseCallsigns[callsign.ToString()] = callsign.ToString();
                    }

                    // startTime is passed for both time arguments and 0.0 for the frequency, so
                    // the logged end time and frequency affect only the checks above.
                    FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, 0.0,
                        callsign, rstRcvd, rstSent, 0, 0, name, qth, 0, "", state, 0, 0, String.Empty, String.Empty, stationCallsign, operater, ownerCallsign, "", mode, 0, null);

                    this.myCalls.AddCallsign(qso);
                    this.qsoList.Add(qso);
                }
            }
        }

        /// <summary>
        /// Threshold for the duration test, compared against the difference between the
        /// minute-truncated times.
        /// </summary>
        private readonly TimeSpan FiveMinutes = new TimeSpan(0, 5, 0);
        private Utilities utils = new Utilities();
        /// <summary>
        /// Set by Convert and used for the result set's title and entry file name.
        /// </summary>
        private int yearNumber = 0;

        /// <summary>
        /// Accepted QSOs in the order they were accepted, which is start-time order from the sorted
        /// view.
        /// </summary>
        List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        SortedDictionary<string, string> mostReadableMorseCallsigns = new SortedDictionary<string, string>();
    }
}
