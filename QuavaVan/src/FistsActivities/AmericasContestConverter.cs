using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// A specialised converter to convert 'American' logs to a
    /// FistsActivityResultSet.
    /// </summary>
    class AmericasContestConverter
    {
        /// <summary>
        /// This is the key for the maximum transmit power detail stored on the result set.
        /// </summary>
        public enum Details
        {
            MaxTxPwr
        };

        // Utilities class
        private Utilities utils = new Utilities();

        // A list of all QSOs
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

        // Details of the exchange
        private FistsActivity.ExchangeDetails exchange;

        // The transmitted callsign list
        private ActivityCore.TransmittedCallsignList myCalls;

        // The running multiplier total
        private int totalMultiplier = 0;

        // The number of QRP QSOs
        private int qrpQsos = 0;

        // The number of QRO QSOs
        private int qroQsos = 0;

        // Maximum TX power used
        private double maxTxPwr = 0d;

        // Record of worked states
        SortedDictionary<string, string> workedStates = new SortedDictionary<string, string>();

        // Record of worked Canadian Provinces
        SortedDictionary<string, string> workedProvinces = new SortedDictionary<string, string>();

        // Like above but DXCCs
        SortedDictionary<int, string> workedDxccs = new SortedDictionary<int, string>();

        private readonly char[] srxStringSeparators = new char[] { ' ', ',', ';', ':', '/', '\\' };

        /// <summary>
        /// The main conversion function
        /// </summary>
        /// <param name="entrantCallsign">The entrant's callsign</param>
        /// <param name="tbl">The data storage</param>
        /// <param name="reporter">WinLogReporting class for reporting
        /// read record errors</param>
        /// <param name="monthNumber">Month number for logs that are specific to
        /// a particular activity month</param>
        /// <param name="monthNumberNext">Month number of the next month</param>
        /// <param name="monthName">Month name (eg March)</param>
        /// <param name="yearNumber">Year number.  Note that for this activity, the year cannot
        /// easily be derived from the month name for the Winter months, so it must be an explicit
        /// parameter</param>
        /// <param name="yearNumberNext">The year number of the next month</param>
        /// <param name="activity">The FistsActivity this converter is working on</param>
        /// <param name="results">The results</param>
        public void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter,
        int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext,
        FistsActivity activity, out FistsActivityResultSet results)
        {
            this.myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            DateTime startTime;
            DateTime endTime = DateTime.MinValue;
            DateTime lastEntryDate;

            List<ActivitySession> sessionsForMonth;

            // Sprint groups use only the sessions in the requested month. Every other activity
            // uses all of its sessions.
            if (activity.Group.Key == "FistsSprint" || activity.Group.Key == "FistsSprintQrs")
            {
                sessionsForMonth = activity.GetActivitySessionsForMonth(monthNumber);
            }
            else
            {
                if(activity == null)
                {
                    sessionsForMonth = new List<ActivitySession>();
                }
                else
                {
                    sessionsForMonth = new List<ActivitySession>(activity.Sessions);
                }
            }

            // With no session, the result set carries only a message and a zero MaxTxPwr, and the
            // table is never read.
            if (sessionsForMonth.Count == 0)
            {
                string message = "There is no " + activity.Title + " in " + monthName + " " + yearNumber.ToString();

                results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                    activity.Title, string.Empty, message, 0, 0);

                reporter.ReportMessage(message);

                results.SetDetail(Details.MaxTxPwr, 0d);
                return;
            }

            // Only the first matching session sets the time window.
            startTime = sessionsForMonth[0].Start;
            endTime = sessionsForMonth[0].End;
            // The entry deadline comes from the same session that set the time window.
            lastEntryDate = sessionsForMonth[0].GetLastEntryDate();

            reporter.Title = "Report on " + activity.Title;


            this.exchange = activity.Exchange;

            if (tbl != null)
            {
                // Sorting by start time means records reach the once-per-day check in time order.
                string rowFilter = activity.GetRowFilter2015(startTime, endTime, false);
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
                    string band = row.COL_BAND;
                    double frequency = row.COL_FREQ;
                    string rstRcvd = row.COL_RST_RCVD;
                    string rstSent = row.COL_RST_SENT;
                    double txPwr = row.COL_TX_PWR;
                    double rxPwr = row.COL_RX_PWR;
                    string state = row.COL_STATE;
                    string srxString = row.COL_SRX_STRING;
                    int dxcc = row.COL_DXCC;
                    string country = row.COL_COUNTRY;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string operater = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
                    string comment = Utilities.CombineCommentFields(row);

                    // Convert the record.  All the work is done in ConvertRecord
                    ConvertRecord(startDate, theirCallsign, name, band, frequency, rstRcvd, rstSent, txPwr, rxPwr,
                        state, srxString, dxcc, country, qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo,
                        comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("AmericasContestConverter.Convert: No data table supplied");
            }

            // The month name is appended to the title for every group except
            // FistsG3zqsStraightKey.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                activity.Title + (activity.Group.Key != "FistsG3zqsStraightKey" ? " " + monthName : string.Empty),
                string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), this.myCalls);

            results.LastEntryDate = lastEntryDate;

            results.Results.Add(new FistsActivityResult(this.qsoList));

            // This reports the highest power among accepted contacts below 10000.
            results.SetDetail(Details.MaxTxPwr, maxTxPwr);
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Converts a fields extracted including the start time, callsign etc
        /// </summary>
        /// <param name="startTime">Start date and time, UTC</param>
        /// <param name="callsign">The other party's callsign</param>
        /// <param name="band">Band</param>
        /// <param name="freq">Transmitted frequency</param>
        /// <param name="rstRcvd">RST received</param>
        /// <param name="rstSent">RST transmitted</param>
        /// <param name="txPwr">Power transmitted by operating station</param>
        /// <param name="rxPwr">Power as reported by received station</param>
        /// <param name="operater">Name of the operator at MY station</param>
        /// <param name="ownerCallsign">My callsign</param>
        /// <param name="stationCallsign">For club stations</param>
        /// <param name="fistsMemberNo">FISTS member number or zero</param>
        /// <param name="comment">Comment field</param>
        /// <param name="reporter">Class for reporting errors</param>
        public void ConvertRecord(DateTime startTime,
            Callsign callsign,
            string name,
            string band,
            double freq,
            string rstRcvd,
            string rstSent,
            double txPwr,
            double rxPwr,
            string state,
            string srxString,
            int dxcc,
            string country,
            bool qsoComplete,
            string operater,
            string ownerCallsign,
            string stationCallsign,
            int fistsMemberNo,
            string comment,
            MessageReporting reporter)
        {
            int recordFistsNo = -1;
            bool ignoreRecord = false;
            bool newMultiplier = false;

            QsoCommentValues QsoExtracts = new QsoCommentValues(comment, false);

            Utilities.ExtractFistsFromComment2016(QsoExtracts, fistsMemberNo, out recordFistsNo, out ignoreRecord);

            // Incomplete contacts are dropped without any message.
            ignoreRecord = ignoreRecord || !qsoComplete;

            // Lookup the correct frequency for the band
            if (!ignoreRecord)
            {
                string freqErrorMessage;

                if (!Utilities.ValidateFreqWithMessage(band,
                    ref freq, out freqErrorMessage))
                {
                    reporter.AddGeneral(startTime, callsign, freqErrorMessage);
                    ignoreRecord = true;
                }
            }

            if (!ignoreRecord)
            {
                // The received exchange is trimmed so that a whitespace-only value counts as empty
                // and triggers the fallbacks below.
                srxString = srxString.Trim();

                // When no received power is logged, it is taken from the comment. A zero from the
                // comment leaves rxPwr unchanged.
                if (rxPwr <= 0d)
                {
                    #region Pick up FISTS 'XL' details
                    int xlTenthsOfAWatt;
                    double recordRxPower;
                    TimeSpan recorddeltaTime;
                    bool xlLowBandQso;

                    // This call also overwrites fistsMemberNo, which later decides between 5 and 2
                    // points.
                    Utilities.ExtractFistsAwardsDetailsFromComment(comment, fistsMemberNo,
                        -1, false, out fistsMemberNo, out xlTenthsOfAWatt,
                        out recordRxPower, out recorddeltaTime, out xlLowBandQso);

                    if (recordRxPower != 0d)
                    {
                        rxPwr = recordRxPower;
                    }

                    #endregion
                }

                // With no received exchange, USA and Canadian stations use the State field. Others
                // use the DXCC name from its number, and failing that the Country text.
                if (srxString.Length == 0)
                {
                    if (callsign.IsUsaCallsign)
                    {
                        srxString = state;
                    }
                    else if (callsign.IsCanadaCallsign)
                    {
                        srxString = state;
                    }
                    else
                    {
                        if (dxcc >= 0)
                        {
                            string dxccString;

                            CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(dxcc, out dxccString);

                            srxString = dxccString;
                        }
                        else if (country.Length > 0)
                        {
                            srxString = country;
                        }
                    }
                }
            }

            if (!ignoreRecord)
            {
                int qsoPoints = 0;

                // Validate the FISTS number
                if (callsign.IsCurrentFistsMember)
                {
                    if (recordFistsNo == -1)
                    {
                        reporter.AddMemberNoListOnly(startTime, callsign);
                    }
                    else if (recordFistsNo != callsign.FistsMemberNo)
                    {
                        reporter.AddMemberNoMismatch(startTime, callsign, recordFistsNo);
                    }
                }
                else if (recordFistsNo != -1)
                {
                    if (recordFistsNo > FistsLookup.MaxMemberNo)
                    {
                        reporter.AddMemberNoNotIssuedYet(startTime, callsign, recordFistsNo);
                    }
                    else
                    {
                        // This can happen legitimately if the operator has removed themselves
                        // from the traffic nets
                        reporter.AddMemberNoLogOnly(startTime, callsign, recordFistsNo);
                    }
                }

                // A power of -1 is reported and then treated as zero, which later counts as a QRO
                // contact.
                if (txPwr == -1)
                {
                    reporter.AddGeneral(startTime, callsign, "My Power level of '" + txPwr.ToString() + "' is invalid");
                    txPwr = 0d;
                }

                // The exchange is upper-cased so lookups and dictionary keys do not depend on
                // case.
                string normalisedState = srxString.ToUpper();

                // Mark new multiplier arrivals
                //
                // Amendment to rules received 18/09/2016
                //
                // Only USA States, Canadian Provinces/Territories and DXCCs are now counted as national multipliers
                if (callsign.IsUsaCallsign)
                {
                    // District of Columbia is scored under MD, so it adds no multiplier of its
                    // own.
                    if (normalisedState == "DC" || normalisedState == "DISTRICT OF COLUMBIA")
                    {
                        normalisedState = "MD";
                    }

                    // A USA contact without a State is reported and returns without adding a QSO.
                    if (normalisedState.Length == 0)
                    {
                        reporter.AddGeneral(startTime, callsign, "Contacts with USA stations must include the USA State");
                        ignoreRecord = true;
                        return;
                    }
                    else if (UsaStates.GetStateAbbreviation(normalisedState).Length == 0)
                    {
                        string stateName = UsaStates.GetStateName(normalisedState);

                        if (stateName.Length == 0)
                        {
                            reporter.AddGeneral(startTime, callsign, string.Format("The State '{0}' is not eligible", state));
                            ignoreRecord = true;
                            return;
                        }
                        else
                        {
                            normalisedState = stateName;
                        }
                    }

                    // The key is upper-cased again because a name returned by GetStateName may be
                    // in mixed case.
                    normalisedState = normalisedState.ToUpper();

                    if (!workedStates.ContainsKey(normalisedState))
                    {
                        newMultiplier = true;
                    }
                }
                else if (callsign.IsCanadaCallsign)
                {
                    // WinLog32 writes French provinces as 'QUÉBEC'
                    if (normalisedState == "QUÉBEC")
                    {
                        normalisedState = "QUEBEC";
                    }

                    // A Canadian contact without a Province is reported and returns without adding
                    // a QSO.
                    if (normalisedState.Length == 0)
                    {
                        reporter.AddGeneral(startTime, callsign, "Contacts with Canadian stations must include the Canadian Province or Territory in the log entry's State field");
                        ignoreRecord = true;
                        return;
                    }
                    else if (CanadianStates.GetStateAbbreviation(normalisedState).Length == 0)
                    {
                        string stateName = CanadianStates.GetStateName(normalisedState);

                        if (stateName.Length == 0)
                        {
                            reporter.AddGeneral(startTime, callsign, string.Format("The State '{0}' is not eligible.  The State must be a Canadian Province or Territory", state));
                            ignoreRecord = true;
                            return;
                        }
                        else
                        {
                            normalisedState = stateName;
                        }
                    }

                    normalisedState = normalisedState.ToUpper();

                    if (!workedProvinces.ContainsKey(normalisedState))
                    {
                        newMultiplier = true;
                    }
                }
                else
                {
                    string dxccCountry;
                    // When the log holds no DXCC, it is derived from the callsign at the contact
                    // time.
                    if (dxcc < 0)
                    {
                        dxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(callsign.ToString(), startTime, out dxccCountry);
                    }
                    CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(dxcc, out dxccCountry);
                    normalisedState = dxccCountry;

                    // When the country cannot be found, the contact is reported and returns
                    // without adding a QSO.
                    if (dxccCountry.Length != 0)
                    {
                        dxccCountry = normalisedState.ToUpper();
                    }
                    else
                    {
                        reporter.AddGeneral(startTime, callsign, "Unable to determine the DXCC Country");
                        return;
                    }

                    if (!workedDxccs.ContainsKey(dxcc))
                    {
                        newMultiplier = true;
                    }
                }

                // Each first-worked State, Province or DXCC adds one to the running multiplier.
                if (newMultiplier)
                {
                    totalMultiplier++;
                }

                //
                //	Add points for the QSO
                //
                qsoPoints = (fistsMemberNo > 0 ? 5 : 2);

                // Contacts with no member number must carry the received power. Otherwise they are
                // reported and return without a QSO.
                if (!(recordFistsNo > 0))
                {
                    if (rxPwr <= 0d)
                    {
                        reporter.AddGeneral(startTime, callsign, "Log entries for non-FISTS members must must include the received station's output power");
                        return;
                    }
                }

                // A missing name is only reported here. The exchange check further down decides
                // whether the contact is rejected.
                if (name.Trim().Length == 0)
                {
                    reporter.AddGeneral(startTime, callsign, "Log entries must include the received station's Name");
                }

                // QRP means 0 < power <= 5 W. For example, 5 counts as QRP, while 5.1 and 0 count
                // as QRO. These tallies run before the once-per-day and exchange checks.
                if (txPwr > 0d && txPwr <= 5d)
                {
                    qrpQsos++;
                }
                else
                {
                    qroQsos++;
                }

                if (!ignoreRecord)
                {
                    // Validate the exchange
                    string errorMessage = ActivityCore.ValidateExchange(exchange, name, string.Empty,
                        rstRcvd, rstSent, -1, string.Empty, string.Empty);

                    if (errorMessage.Length != 0)
                    {
                        ignoreRecord = true;

                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + errorMessage);
                    }
                }

                // This runs after the multiplier has been counted, so a rejected repeat contact
                // has already updated the running multiplier.
                if (!ignoreRecord && this.utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, recordFistsNo, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Already worked once on " + startTime.ToString("yyyy/MM/dd"));
                    ignoreRecord = true;
                }

                if (!ignoreRecord)
                {
                    // Values of 10000 or more are left out of the maximum.
                    if (txPwr > maxTxPwr && txPwr < 10000)
                    {
                        maxTxPwr = txPwr;
                    }
                }

                if (!ignoreRecord)
                {
                    // The State, Province or DXCC is marked worked only by a contact that is kept
                    if (newMultiplier)
                    {
                        if (callsign.IsUsaCallsign)
                            workedStates.Add(normalisedState, normalisedState);
                        else if (callsign.IsCanadaCallsign)
                            workedProvinces.Add(normalisedState, normalisedState);
                        else
                            workedDxccs.Add(dxcc, normalisedState.ToUpper());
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
                        // Power
                        txPwr, rxPwr,
                        // Name and QTH - the QTH holds the received exchange
                        name, srxString,
                        // DXCC values, State, FISTS number
                        dxcc, string.Empty, string.Empty, recordFistsNo,
                        // Further details, station callsign, operator, owner callsign
                        0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign,
                        // Comment
                        string.Empty,
                        // Prop mode, contest value and contest details
                        "CW", -1, new FistsAwardQso.FistsAmContestDetails(srxString, recordFistsNo, rxPwr));

                    // Explain shows whether this contact produced a new multiplier.
                    qso.Explain = newMultiplier ? "Yes" : "No";

                    qso.Points = qsoPoints;

                    // Add the their callsign to the callsign list for the activity
                    this.myCalls.AddCallsign(qso);

                    // Add to the list of QSOs
                    qsoList.Add(qso);
                }
            }
        }
    }
}
