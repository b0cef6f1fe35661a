using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// A specialised converter for handling logs exported from WinLog32/RealTime or
    /// similar logging programs for the FISTS Straight Key Week's Straight
    /// Eight Challenge activity
    /// </summary>
    class StraightEightConverter_2023 : StraightKeyWeekConverter
    {
        // Utilities class
        private Utilities utils = new Utilities();

        // List of unique callsigns
        Dictionary<string, int> uniqueCallsigns = new Dictionary<string, int>(256);

        // Entrant's chapter
        FistsLookup.Chapter entrantChapter = FistsLookup.Chapter.None;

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
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();
            DateTime startTime = activity.Sessions[0].Start;
            DateTime endTime = activity.Sessions[0].End;

            // The entrant's chapter decides the cross-chapter doubling. A value of None disables
            // doubling for every contact.
            this.entrantChapter = entrantCallsign.FistsChapter;

            reporter.Title = "Report on " + activity.Title;

            this.exchange = activity.Exchange;

            if (tbl != null)
            {
                string rowFilter = activity.GetRowFilter2016(startTime, endTime);
                string sort = "COL_TIME_ON ASC";

                DataView ads = new DataView(tbl, rowFilter,
                    sort, DataViewRowState.CurrentRows);

                // For every row
                foreach (DataRowView drv in ads)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;

                    // Null out any nulls, just in case
                    Utilities.RemoveNulls(row);

                    DateTime startDate = row.COL_TIME_ON;
                    Callsign theirCallsign = Callsign.GetCallsign(row.COL_CALL);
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
                    string gridSquare = row.COL_GRIDSQUARE;
                    string propMode = row.COL_PROP_MODE;
                    string comment = Utilities.CombineCommentFields(row);

                    // Convert the record.  All the work is done in ConvertRecord
                    ConvertRecord(startDate, theirCallsign, name, qth, state, band, frequency, rstRcvd, rstSent,
                        qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo, propMode, comment, reporter);
                }

            }
            else
            {
                results = null;
                throw new ApplicationException("StraightEightConverter_2023.Convert: No data table supplied");
            }

            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title,
                string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), this.myCalls, sourceDetails);

            results.LastEntryDate = lastEntryDate;

            results.Results.Add(new FistsActivityResult(this.qsoList));

            // The count covers only accepted contacts, keyed by BaseCallsign, so several contacts
            // with one base callsign count once.
            results.SetDetail(KeyTypeConverter.Details.UniqueCallsignCount, uniqueCallsigns.Count);
            reporter.ReportMessage(string.Format("Number of unique callsigns: {0}",
                uniqueCallsigns.Count.ToString(Utilities.AdifNumberFormatInfo)));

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
        /// <param name="propMode">The propagation mode</param>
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
            string propMode,
            string comment,
            MessageReporting reporter)
        {
            int recordFistsNo;
            bool ignoreRecord;

            QsoCommentValues QsoExtracts = new QsoCommentValues(comment, false);

            Utilities.ExtractFistsFromComment2016(QsoExtracts, fistsMemberNo, out recordFistsNo, out ignoreRecord);

            // A contact needs the Sk8 flag, a complete status and an acceptable propagation mode.
            // A record failing any of these is dropped without a message.
            ignoreRecord = ignoreRecord || !(QsoExtracts.Sk8 && qsoComplete && Utilities.IsAcceptablePropMode(propMode));

            // Entries whose callsign is a CQ are dropped silently.
            if (!ignoreRecord && callsign.IsCallsignCQ)
            {
                ignoreRecord = true;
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
                    // the State.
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

                    FistsLookup.Chapter otherChapter = callsign.FistsChapter;

                    string explanation = string.Empty;

                    // The base callsign is recorded only once the contact has passed every check,
                    // before the scoring below.
                    if (!uniqueCallsigns.ContainsKey(callsign.BaseCallsign))
                    {
                        uniqueCallsigns.Add(callsign.BaseCallsign, 0);
                    }

                    // The chapter bonus and the chapter explanation apply only when a member
                    // number greater than zero was found.
                    if (recordFistsNo > 0)
                    {
                        // Double points for a member of a different chapter
                        if (entrantChapter != FistsLookup.Chapter.None && otherChapter != FistsLookup.Chapter.None && otherChapter != entrantChapter)
                        {
                            recQsoPoints *= 2;
                        }

                        // The explanation names the other station's chapter. Any chapter not
                        // listed leaves it empty.
                        switch (otherChapter)
                        {
                            case (FistsLookup.Chapter.EU):
                                {
                                    explanation = "Europe";
                                    break;
                                }
                            case (FistsLookup.Chapter.NA):
                                {
                                    explanation = "Americas";
                                    break;
                                }
                            case (FistsLookup.Chapter.DU):
                                {
                                    explanation = "Down Under";
                                    break;
                                }
                            case (FistsLookup.Chapter.EA):
                                {
                                    explanation = "East Asia";
                                    break;
                                }
                            default:
                                {
                                    explanation = string.Empty;
                                    break;
                                }
                        }
                    }

                    // 2023 only multiplier for the special callsign prefixes
                    if (startTime.Year == 2023 && callsign.BaseCallsign.Length >= 3
                        && (callsign.BaseCallsign.Substring(0, 2) == "2R" || callsign.BaseCallsign.Substring(0, 2) == "GR" ||
                        callsign.BaseCallsign.Substring(0, 2) == "MR"))
                    {
                        recQsoPoints *= 3;
                    }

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

                    // Explain holds the other station's chapter name, or an empty string.
                    qso.Explain = explanation;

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
