using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using QuavaVan.FistsActivities;

namespace QuavaVan
{
    /// <summary>
    /// Performs Fifth Sundays conversion per 2015 rules
    /// </summary>
    class FifthSundaysConverter_2015 : FifthSundaysConverter
    {
        /// <summary>
        /// Utility functions
        /// </summary>
        private Utilities utils = new Utilities();

        /// <summary>
        /// Exchange details
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;

        /// <summary>
        /// List of accepted QSOs
        /// </summary>
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

        /// <summary>
        /// Dictionary of worked DXCCs
        /// </summary>
        private Dictionary<int, int> workedDxccs = new Dictionary<int, int>(20);

        /// <summary>
        /// List of transmitted callsigns
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls;

        /// <summary>
        /// Converts the specified table, reporting results on the specified reporter
        /// </summary>
        /// <param name="entrantCallsign">Entrant callsign</param>
        /// <param name="tbl">Datatable to convert</param>
        /// <param name="sourceDetails">Details about log's source</param>
        /// <param name="reporter">Message reporting</param>
        /// <param name="monthNumber">Competition month number 1-12</param>
        /// <param name="yearNumber">Competition year</param>
        /// <param name="results">Results after conversion</param>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            DateTime lastEntryDate;
            DateTime startDate;
            DateTime endDate;

            // Process each entry read from the file
            List<ActivitySession> sessionList = activity.GetActivitySessionsForMonth(monthNumber);
            // No Fifth Sunday this month gives a placeholder result. It has no last entry date and
            // no QSOs.
            if (sessionList.Count == 0)
            {
                string resultText = "There is no Fifth Sunday in " + monthName + " " + yearNumber.ToString();
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty,
                    resultText,
                    0, 0);
                reporter.ReportMessage(resultText);
            }
            else
            {
                startDate = sessionList[0].Start;
                endDate = sessionList[0].End;
                lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);
                reporter.Title = "Report on " + activity.Title;
                exchange = activity.Exchange;
                if (tbl != null)
                {
                    // Only the first session of the month sets the date range.
                    string rowFilter = activity.GetRowFilter2015(startDate, endDate, true);
                    string sort = "COL_TIME_ON ASC";
                    DataView dv = new DataView(tbl, rowFilter, sort, DataViewRowState.CurrentRows);
                    foreach (DataRowView drv in dv)
                    {
                        LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;
                        // Fields below are used as strings without null checks, so nulls are
                        // removed first.
                        Utilities.RemoveNulls(row);

                        // Extract fields from the data row
                        DateTime startTime = row.COL_TIME_ON;
                        Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
                        string name = row.COL_NAME.Trim();
                        string qth = row.COL_QTH;
                        string state = row.COL_STATE;
                        string band = row.COL_BAND;
                        double freq = row.COL_FREQ;
                        string rstRcvd = row.COL_RST_RCVD;
                        bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                        string operater = row.COL_OPERATOR;
                        string stationCallsign = row.COL_STATION_CALLSIGN;
                        string ownerCallsign = row.COL_OWNER_CALLSIGN;
                        int fistsMemberNo = row.COL_FISTS;
                        string comment = Utilities.CombineCommentFields(row);
                        int dxcc = row.COL_DXCC;

                        ConvertRecord(startTime, callsign, name, qth, state, band, freq,
                            rstRcvd, dxcc, qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo, comment,
                            reporter);
                    }
                }
                else
                {
                    results = null;
                    throw new ApplicationException("FifthSundaysConverter.Convert: No data table supplied");
                }

                // The result set is dated to the first day of the competition month.
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName,
                    string.Format("{0} {1}", monthName, yearNumber.ToString()),
                    activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                    new DateTime(yearNumber, monthNumber, 1), myCalls);
                results.LastEntryDate = lastEntryDate;
                results.Results.Add(new FistsActivityResult(qsoList));

                reporter.CombineMessages(false);
            }
        }

        /// <summary>
        /// Converts one record of the logbook per 2015 rules
        /// </summary>
        /// <param name="startTime">Start time</param>
        /// <param name="callsign">Callsign</param>
        /// <param name="name">Name</param>
        /// <param name="qth">QTH</param>
        /// <param name="state">State or prefecture</param>
        /// <param name="band">Band</param>
        /// <param name="freq">Freq in kHz</param>
        /// <param name="rstRcvd">RST received</param>
        /// <param name="dxcc">DXCC country number</param>
        /// <param name="qsoComplete">True if QSO was complete</param>
        /// <param name="operater">Operator</param>
        /// <param name="ownerCallsign">Owner</param>
        /// <param name="stationCallsign">Station</param>
        /// <param name="fistsMemberNo">FISTS number</param>
        /// <param name="comment">Comment (may be empty)</param>
        /// <param name="reporter">Message reporter</param>
        public void ConvertRecord(DateTime startTime, Callsign callsign,
            string name, string qth, string state,
            string band, double freq, string rstRcvd,
            int dxcc, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo,
            string comment,
            MessageReporting reporter)
        {
            // -1 means no member number was found in the log or the comment.
            int foundMemberNo = -1;
            bool exclude = false;

            // The member-number call below assigns exclude outright, so it must come before any
            // step that ORs into it.
            QsoCommentValues qsoCommentValues = new QsoCommentValues(comment, false);

            // Get FISTS number
            // Normally on NCS's list, but in comments for 2016
            // Can't be both
            Utilities.ExtractFistsFromComment2016(qsoCommentValues, fistsMemberNo, out foundMemberNo, out exclude);

            // this QSO is not complete
            // must be a busted QSO that can be ignored
            exclude |= !qsoComplete;

            // Output info about the QSO
            if (!exclude)
            {
                // cwOps stays 0 unless the QSO is accepted and scored.
                int cwOps = 0;

                // Check CW frequency plan and add band segment rule
                string error;
                // The frequency may be adjusted through the ref parameter. A frequency outside the
                // CW plan rejects the QSO.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out error))
                {
                    reporter.AddGeneral(startTime, callsign, error);
                    exclude = true;
                }

                // Check for member number on NCS's list
                if (!exclude)
                {
                    // Member-number differences are reported only; they never exclude the QSO.
                    if (callsign.IsCurrentFistsMember)
                    {
                        if (foundMemberNo == -1)
                        {
                            reporter.AddMemberNoListOnly(startTime, callsign);
                        }
                        else if (foundMemberNo != callsign.FistsMemberNo)
                        {
                            reporter.AddMemberNoMismatch(startTime, callsign, foundMemberNo);
                        }
                    }
                    else if (foundMemberNo != -1)
                    {
                        // The number is higher than any issued so far.
                        if (foundMemberNo > FistsLookup.MaxMemberNo)
                        {
                            reporter.AddMemberNoNotIssuedYet(startTime, callsign, foundMemberNo);
                        }
                        else
                        {
                            reporter.AddMemberNoLogOnly(startTime, callsign, foundMemberNo);
                        }
                    }
                }

                // already worked for contacts made on any Fifth Sunday activity
                if (!exclude && utils.WorkedCallsignOrMemberMaxOncePerBand(callsign, band, foundMemberNo))
                {
                    // Unlike a per-day rule, this applies across the whole activity. The found
                    // member number is also passed, so the same member under another call also
                    // counts.
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Already worked once on " + band + " " + startTime.ToString("yyyy/MM/dd"));
                    exclude = true;
                }

                // EXCHANGE
                if (!exclude)
                {
                    // Extract the chaser's QTH or state from the comment if not already present
                    if (qth.Length == 0)
                    {
                        Utilities.ExtractQthFromComment(comment, out qth);
                    }
                    // The state is used as the QTH when neither the log nor the comment gives one.
                    if (qth.Length == 0 && state.Length != 0)
                    {
                        qth = state;
                    }

                    // Only name, QTH and RST received are required for this activity.
                    string missingField = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, string.Empty, -1, string.Empty, string.Empty);
                    if (missingField.Length != 0)
                    {
                        exclude = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + missingField.ToString());
                    }
                }

                // COUNTRY
                if (!exclude)
                {
                    // Get DXCC and country number
                    if (dxcc < 0)
                    {
                        // The country is only resolved after the exchange has passed.
                        dxcc = callsign.GetDxcc(startTime);
                    }
                    if (dxcc < 0)
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Unable to determine the country");
                        exclude = true;
                    }
                }

                if (!exclude)
                {
                    string explain = string.Empty;
                    int wkdStations = 1;
                    int wkdNationalCpHq = 0;
                    int wkdEuro = 1;
                    // A member number of 0 or -1 earns no member bonus.
                    if (foundMemberNo > 0)
                    {
                        if (callsign.IsFistsInternationalHqClub || callsign.IsFistsNationalHqClub || callsign.IsFistsAssociatedClub)
                        {
                            wkdStations = 5;
                        }
                        else
                        {
                            wkdNationalCpHq = 5;
                        }
                    }
                    // Countries are tracked per converter instance. Rows come in time order, so
                    // the earliest accepted contact with each country gets the new-country
                    // multiplier.
                    if (!workedDxccs.ContainsKey(dxcc))
                    {
                        workedDxccs.Add(dxcc, dxcc);
                        wkdEuro = 5;
                    }

                    // score is (5 x station multiplier + member points) x new country multiplier
                    cwOps = (5 * wkdStations + wkdNationalCpHq) * wkdEuro;
                    // Worked examples: a non-member in a country already seen scores (5×1+0)×1 =
                    // 5; a member in a new country scores (5×1+5)×5 = 50. A club station in a new
                    // country scores (5×5+0)×5 = 125.
                    explain = string.Format("(((5 * {0}) + {1}) * {2})", wkdStations.ToString(), wkdNationalCpHq.ToString(), wkdEuro.ToString());

                    // Add to list
                    FistsAwardQso qso = new FistsAwardQso(callsign,
                        startTime, startTime, new TimeSpan(),
                        band, freq, callsign, rstRcvd, string.Empty, 0, 0, name, qth, -1, string.Empty, state, foundMemberNo, 0, string.Empty, string.Empty,
                        stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null);
                    qso.Points = cwOps;
                    myCalls.AddCallsign(qso);
                    // Spaces are stripped, e.g. "(((5*1)+5)*5)".
                    qso.Explain = explain.Replace(" ", "");
                    qsoList.Add(qso);
                }
            }
        }
    }
}
