using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// A specialised converter for handling logs exported from WinLog32/RealTime or 
    /// similar logging programs for the 2020 FISTS Mechanical Key Day
    /// activity.
    /// </summary>
    class MechanicalKeyDaysConverter_2020 : MechanicalKeyDaysConverter
    {
        // Utilities class
        private Utilities utils = new Utilities();

        // A list of all QSOs
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

        // Details of the exchange
        private FistsActivity.ExchangeDetails exchange;

        // The transmitted callsign list
        private ActivityCore.TransmittedCallsignList myCalls;

        /// <summary>
        /// The main conversion function
        /// </summary>
        /// <param name="entrantCallsign">The entrant's callsign</param>
        /// <param name="tbl">The data storage</param>
        /// <param name="sourceDetails">Class holding details of the source file</param>
        /// <param name="reporter">Class for reporting semi-fatal errors</param>
        /// <param name="monthNumber">Month number for logs that are specific to 
        /// a particular activity month</param>
        /// <param name="monthNumberNext">Month number of the next month</param>
        /// <param name="monthName">Month name (eg March)</param>
        /// <param name="yearNumber">Year number.  Note that for this activity, the year cannot
        /// easily be derived from the month name for the Winter months, so it must be an explicit
        /// parameter</param>
        /// <param name="yearNumberNext">The year number of the next month</param>
        /// <param name="includeYearInDates">False to exclude the year (and just have month and 
        /// day) in dates</param>
        /// <param name="activity">The FistsActivity this converter is working on</param>
        /// <param name="results">The results</param>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails,
        MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates,
        FistsActivity activity, out FistsActivityResultSet results)
        {
            this.myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            // Only the first session is used: it supplies both the time window and the entry
            // deadline.
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();
            DateTime startTime = activity.Sessions[0].Start;
            DateTime endTime = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;

            this.exchange = activity.Exchange;

            if (tbl != null)
            {
                // The row filter keeps only rows inside the session window. Sorting by start time
                // means records reach the once-per-day check in time order.
                string rowFilter = activity.GetRowFilter2016(startTime, endTime);
                string sort = "COL_TIME_ON ASC";

                DataView ads = new DataView(tbl, rowFilter,
                    sort, DataViewRowState.CurrentRows);

                // For every row
                foreach (DataRowView drv in ads)
                {
                    // Typed row properties throw on DBNull, so RemoveNulls must run before any
                    // column is read.
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;

                    // Null out any nulls, just in case
                    Utilities.RemoveNulls(row);

                    DateTime startDate = row.COL_TIME_ON;
                    Callsign theirCallsign = Callsign.GetCallsign(row.COL_CALL);
                    // The name is trimmed so that a whitespace-only name counts as empty and falls
                    // back to the name in the comment.
                    string name = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string state = row.COL_STATE;
                    string band = row.COL_BAND;
                    double frequency = row.COL_FREQ;
                    string rstRcvd = row.COL_RST_RCVD;
                    string rstSent = row.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string operater = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
                    string comment = Utilities.CombineCommentFields(row);

                    // Convert the record.  All the work is done in ConvertRecord
                    ConvertRecord(startDate, theirCallsign, name, qth,
                        state, band, frequency, rstRcvd, rstSent,
                        qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo,
                        comment, reporter);
                }
            }
            else
            {
                // A missing table is an error, not an empty result.
                results = null;
                throw new ApplicationException("MechanicalKeyDaysConverter.Convert: No data table supplied");
            }

            // The result period is the first day of the given month. A monthNumber outside 1 to 12
            // makes the DateTime constructor throw.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title,
                string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), this.myCalls, sourceDetails);

            results.LastEntryDate = lastEntryDate;

            results.Results.Add(new FistsActivityResult(this.qsoList));

            // Messages are combined only once, after every record has been processed.
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Converts a fields extracted including the start time, callsign etc
        /// </summary>
        /// <param name="startTime">Start date and time, UTC</param>
        /// <param name="callsign">The other party's callsign</param>
        /// <param name="name">Their name</param>
        /// <param name="qth">Their QTH</param>
        /// <param name="state">UCA State, if provided</param>
        /// <param name="band">Band</param>
        /// <param name="freq">Transmitted frequency</param>
        /// <param name="rstRcvd">RST received</param>
        /// <param name="rstSent">RST transmitted</param>
        /// <param name="qsoComplete">True if confirmed complete</param>
        /// <param name="operater">Name of the operator at MY station</param>
        /// <param name="ownerCallsign">My callsign</param>
        /// <param name="stationCallsign">For club stations</param>
        /// <param name="fistsMemberNo">FISTS member number or zero</param>
        /// <param name="comment">Comment field</param>
        /// <param name="reporter">Class for reporting errors</param>
         public void ConvertRecord(DateTime startTime,
            Callsign callsign,
            string name,
            string qth,
            string state,
            string band,
            double freq,
            string rstRcvd,
            string rstSent,
            bool qsoComplete,
            string operater,
            string ownerCallsign,
            string stationCallsign,
            int fistsMemberNo,
            string comment,
            MessageReporting reporter)
        {
            int recordFistsNo;
            bool ignoreRecord;

            // The comment is parsed once. Its values supply the activity flag, the member number
            // and fallbacks for name and QTH.
            QsoCommentValues QsoExtracts = new QsoCommentValues(comment, false);

            // This sets recordFistsNo from the comment or the member field, and it may already set
            // ignoreRecord.
            Utilities.ExtractFistsFromComment2016(QsoExtracts, fistsMemberNo, out recordFistsNo, out ignoreRecord);

            // Incomplete contacts are dropped without any message.
            ignoreRecord = ignoreRecord || !qsoComplete;

            if (!ignoreRecord)
            {
                // Only contacts whose comment carries the Mkd flag count. Others are dropped
                // silently, so unrelated logbook entries in the window raise no errors.
                ignoreRecord = !QsoExtracts.Mkd;
            }

            if (!ignoreRecord)
            {
                // Only start hours divisible by three are accepted, and minutes are not checked.
                // For example, 03:59 is accepted and 04:00 is rejected.
                switch (startTime.Hour)
                {
                    case 0:
                    case 3:
                    case 6:
                    case 9:
                    case 12:
                    case 15:
                    case 18:
                    case 21:
                        {
                            break;
                        }
                    default:
                        {
                            reporter.AddGeneral(startTime, callsign,
                                "QSO ignored: The hour in the QSO start time is not 00, 03, 06, 09, 12, 15, 18, or 21");
                            ignoreRecord = true;
                            break;
                        }
                }
            }

            if (!ignoreRecord)
            {
                string freqErrorMessage;

                // Lookup the correct frequency for the band, this 
                // corrects the original code for non-ADIF logs,
                // where the freq is in MHz
                if (!Utilities.ValidateFreqWithMessage(band,
                    ref freq, out freqErrorMessage))
                {
                    reporter.AddGeneral(startTime, callsign, freqErrorMessage);
                    ignoreRecord = true;
                }

                // Validate the FISTS number
                if (!ignoreRecord)
                {
                    // This overwrites ignoreRecord with the result of the member number check.
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, recordFistsNo, reporter, out ignoreRecord);
                }

                // Validate the exchange
                if (!ignoreRecord)
                {
                    // Fallback order is the logged field, then the comment, then (for QTH only)
                    // the State. For example, an empty QTH with no QTH in the comment and State
                    // "OH" gives qth "OH".
                    if (name.Length == 0)
                    {
                        // Take the name from the comment if the name field is empty
                        name = QsoExtracts.Name;
                    }

                    if (qth.Length == 0)
                    {
                        qth = QsoExtracts.Qth;
                    }

                    if (qth.Length == 0 && state.Length != 0)
                    {
                        qth = state;
                    }

                    // Passing -1 and empty strings means the DXCC and the other optional parts are
                    // not supplied to the check.
                    string errorMessage = ActivityCore.ValidateExchange(this.exchange, name, qth,
                        rstRcvd, rstSent, -1, string.Empty, string.Empty);

                    if (errorMessage.Length != 0)
                    {
                        ignoreRecord = true;

                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + errorMessage);
                    }
                }

                // This runs after every other check, so a contact rejected for another reason
                // never reaches it.
                if (!ignoreRecord && this.utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, recordFistsNo, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed."
                        + "  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");

                    ignoreRecord = true;
                }

                if (!ignoreRecord)
                {
                    // Determine the points earned for this QSO
                    int recQsoPoints = Utilities.FistsPoints_1_3_5_8(callsign, recordFistsNo);

                    // Create the QSO and add it to the transmitted callsign and QSO lists
                    FistsAwardQso qso = new FistsAwardQso(
                        // Their station
                        callsign,
                        // Start and end times are the same, no time spent
                        startTime,
                        startTime,
                        TimeSpan.Zero,
                        // Band and frequency
                        band, freq,
                        // My station - we don't care here!
                        callsign,
                        // Details of the exchange
                        rstRcvd, rstSent,
                        // Power, unused
                        0d, 0d,
                        // Name and QTH - QTH may also contain the state
                        name, qth,
                        // DXCC values, State, FISTS number
                        -1, string.Empty, state, recordFistsNo,
                        // Further details, station callsign, operator, owner callsign
                        0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign,
                        // Comment
                        string.Empty,
                        // Prop mode, contest value, no contest details
                        string.Empty, 0, null);

                    // Points are set after construction because the constructor takes no points
                    // value.
                    qso.Points = recQsoPoints;

                    // Add the their callsign to the callsign list for the activity
                    this.myCalls.AddCallsign(qso);

                    // Add to the list of QSOs
                    qsoList.Add(qso);
                }
            }
        }
    }
}
