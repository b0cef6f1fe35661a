namespace QuavaVan
{
    #region Using directives

    using System;
    using System.Data;
    using System.Windows.Forms;

    #endregion Using Directives

    /// <summary>
    /// Converts one logbook table per Convert call into the shared Utilities.FistsAwards tally. The
    /// progress counters live on the instance and Convert resets them, so an instance should run
    /// one conversion at a time.
    /// </summary>
    internal class FistsAwardsConverter
    {
        #region constants
        
        /// <summary>
        /// Date of a member's first membership of FISTS
        /// </summary>
        private static readonly DateTime PELREVANFirstJoinDate = new DateTime(2003, 12, 15);

        /// <summary>
        /// Date of the same member's later membership of FISTS, after rejoining
        /// </summary>
        private static readonly DateTime PELREVANSecondJoinDate = new DateTime(2013, 9, 3);

        /// <summary>
        /// Date of another member's first membership of FISTS
        /// </summary>
        private static readonly DateTime WELVAVEXFirstJoinDate = new DateTime(2003, 9, 22);

        /// <summary>
        /// Date of that member's later membership of FISTS, after rejoining
        /// </summary>
        private static readonly DateTime WELVAVEXSecondJoinDate = new DateTime(2018, 2, 7);

        #endregion constants

        #region Member variables

        /// <summary>
        /// Fixed once, when the converter is constructed, as three months before that moment in
        /// UTC. Only contacts that started on or after this cutoff get the missing-US-state
        /// warning, so older logs are not flooded with it. A converter kept alive for weeks keeps
        /// its original cutoff.
        /// </summary>
        private readonly DateTime earliestDateForReportingMissingUsState = DateTime.UtcNow.AddMonths(-3);

        /// <summary>
        /// Static, and only ever set to true, so the "Unable to process Platinum awards" box
        /// appears at most once per process, however many converters or records run.
        /// </summary>
        private static bool reportedFistsEntriesUnavailable;

        /// <summary>
        /// Denominator for progress reports; set from the filtered view count at the start of
        /// Convert, plus any extra stored records converted after the table.
        /// </summary>
        private int recordCount = 0;

        /// <summary>
        /// One-based number passed to the progress handler; incremented once per ConvertRecord
        /// call, whether or not the contact is accepted.
        /// </summary>
        private int recordNumber = 1;
        
        /// <summary>
        /// Delegate to invoke when we're making progress
        /// </summary>
        private readonly AdifUtilities.AdifRecordReader.ProgressHandlerDelegate progressHandler;

        #region development variables

        private Boolean developmentFlipMobile = false;
        private Boolean developmentFlipRxPower = false;
        
        #endregion development variables

        #endregion Member variables
        
        #region constructors

        /// <summary>
        /// The handler is called at the end of every ConvertRecord without a null check, so it must
        /// not be null.
        /// </summary>
        public FistsAwardsConverter(AdifUtilities.AdifRecordReader.ProgressHandlerDelegate progressHandler)
        {
            this.progressHandler = progressHandler;
        }

        #endregion constructors
        
        /// <summary>
        /// Convert one or more log entries to FISTS award information
        /// </summary>
        /// <param name="entrantCallsign">Callsign of the entrant (callsign who operated the station)</param>
        /// <param name="tbl">Table of log entries to be converted</param>
        /// <param name="reporter">The place to send messages of things that need checking</param>
        /// <param name="preFiltered">If true, the log table has already been filtered - don't re-filter it. If false, filter it.</param>
        /// <param name="results">The converted results in a machine-readable format</param>
        public void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter, 
            bool preFiltered, out String results)
        {
            System.Text.StringBuilder report = new System.Text.StringBuilder(100000);
            // The shared tally is emptied first, so each conversion starts from nothing rather
            // than adding to an earlier run.
            Utilities.FistsAwards.Clear();

            if (tbl != null)
            {
                string filter = FistsAwardListBase.GetWhereClause();
                string sort = "COL_TIME_ON ASC";
                // A null filter means the caller's rows are used as given. Sorting by COL_TIME_ON
                // makes records reach ConvertRecord in time order.
                DataView dv = new DataView(tbl, preFiltered? null : filter, sort, DataViewRowState.CurrentRows);
                // Taken before the loop as the number of rows in the view; any extra stored
                // records converted below are added to it when they are loaded.
                recordCount = dv.Count;
                recordNumber = 1;
                
                if (entrantCallsign.IsCallsignBRILAVAN)
                {
                    Utilities.FistsAwards.IsBrilavan = true;
                }

                // Held for the whole table and the extra records below, so other users of
                // FistsEntriesLock wait until the conversion has finished.
                lock (Utilities.FistsEntriesLock)
                {
                    foreach (DataRowView drv in dv)
                    {
                        LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;
                        // Runs before any typed column below is read; typed DataSet row properties
                        // throw when a column holds DBNull.
                        Utilities.RemoveNulls(row);
                        
                        DateTime startTime = row.COL_TIME_ON;
                        Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
                        String band = row.COL_BAND;
                        Double freq = row.COL_FREQ;
                        int dxcc = row.COL_DXCC;

                        // The two -1 arguments are overwritten by the out values of
                        // ExtractFistsAwardsDetailsFromComment. The logged numbers arrive through
                        // COL_FISTS and COL_FISTS_CC instead.
                        ConvertRecord(entrantCallsign, startTime, row.COL_TIME_OFF, callsign, band, freq, 
                            row.COL_STATION_CALLSIGN, row.COL_OPERATOR, row.COL_OWNER_CALLSIGN, -1, -1,
                            row.COL_TX_PWR, row.COL_RX_PWR, row.COL_NAME, row.COL_QTH, dxcc, row.COL_MY_COUNTRY, row.COL_STATE, 
                            Utilities.GetQsoComplete(row.COL_QSO_COMPLETE), row.COL_RST_SENT, row.COL_RST_RCVD, row.COL_PROP_MODE, 
                            row.COL_FISTS, row.COL_FISTS_CC, Utilities.CombineCommentFields(row), reporter, report);
                    }

                    if (Utilities.FistsAwards.IsBrilavan)
                    {
                        FistsAwards.BrilavanQsoList.LoadBrilavanQsos();
                        recordCount += FistsAwards.BrilavanQsoList.BrilavanQsos.Count;
                        foreach (var extraBrilavan in FistsAwards.BrilavanQsoList.BrilavanQsos.Values)
                        {
                            // Frequency 0.0 makes ConvertRecord derive the frequency from the
                            // band. These records are treated as complete contacts with no DXCC
                            // entity.
                            ConvertRecord(entrantCallsign, extraBrilavan.StartTime, extraBrilavan.EndTime, Callsign.GetCallsign(extraBrilavan.Callsign), extraBrilavan.Band,
                                0.0, "BRILAVAN", "BRILAVAN", "BRILAVAN", -1, -1, extraBrilavan.TxPower, extraBrilavan.RxPower, extraBrilavan.Name,
                                extraBrilavan.Qth, -1, String.Empty, extraBrilavan.State, true, String.Empty, String.Empty,
                                String.Empty, extraBrilavan.MemberNo, extraBrilavan.CcNo, String.Empty, reporter, report);
                        }
                    }
                }
            }
            else
            {
                // Thrown before results is set and before messages are combined, so the caller
                // gets no partial report.
                throw new ApplicationException("FistsAwardsConverter.Convert: No data table supplied");
            }
            
            results = report.ToString();
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Convert one log entry to a FISTS Award
        /// </summary>
        /// <param name="startTime">Start of the QSO</param>
        /// <param name="callsign">Other callsign</param>
        /// <param name="band">Band</param>
        /// <param name="freq">Frequency</param>
        /// <param name="stationCallsign">Callsign for which contest credit is given</param>
        /// <param name="operatorCallsign">Callsign of the operator</param>
        /// <param name="ownerCallsign">Callsign of the station owner</param>
        /// <param name="fistsMemberNo">Member number of the other station (used if logFistsMemberNo is missing)</param>
        /// <param name="fistsCcNo">CC Number of the other station (used if logFistsCcNo is missing)</param>
        /// <param name="logFistsMemberNo">Member number of the other station</param>
        /// <param name="logFistsCcNo">CC Number of the other station</param>
        /// <param name="txPwr">Tx power</param>
        /// <param name="rxPwr">Rx power</param>
        /// <param name="name">Other operator name</param>
        /// <param name="qth">Other QTH</param>
        /// <param name="dxcc">DXCC entity of the other station</param>
        /// <param name="myCountry">Name of my DXCC entity</param>
        /// <param name="stateFullName">State of the other station</param>
        /// <param name="qsoComplete">True if the QSO was completed (successful)</param>
        /// <param name="rstSent">RST sent to the other station</param>
        /// <param name="rstRcvd">RST received from the other station</param>
        /// <param name="propMode">Propagation mode</param>
        /// <param name="comment">Comments about the QSO</param>
        /// <param name="reporter">Messages to the user</param>
        /// <param name="report">Report of the award converted into the required format</param>
        /// <remarks>Scans the comment for member numbers and alternative RX power information</remarks>
        public void ConvertRecord(Callsign entrantCallsign, DateTime startTime, DateTime endTime, Callsign callsign, String band, Double freq,
            String stationCallsign, String operatorCallsign, String ownerCallsign, int logFistsMemberNo, int logFistsCcNo,
            Double txPwr, Double rxPwr, string name, string qth, int dxcc, string myCountry, string stateFullName, bool qsoComplete, string rstSent, string rstRcvd, String propMode,
            int fistsMemberNo, int fistsCcNo, string comment, MessageReporting reporter, System.Text.StringBuilder report)
        {
            bool development = Utilities.Development;
            bool disqualifiedContact = false;
            FistsAwardQso.FlcConfirmed confirmation = FistsAwardQso.FlcConfirmed.None;

            development = false;

            // round off the start time to the minute since their times often have random values for the seconds
            if (startTime.Second != 0 || startTime.Millisecond != 0)
            {
                // Keeps the minute and drops seconds and milliseconds; 14:32:47.300 becomes
                // 14:32:00. The rebuilt value's Kind is Unspecified.
                startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
            }
            
            // round off the end time to the minute since their times often have random values for the seconds
            if (endTime.Second != 0 || endTime.Millisecond != 0)
            {
                endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);
            }

            Callsign myCallsign;
            // Our callsign is taken from the station callsign, then the operator, then the owner;
            // if all three are empty, the entrant is used. A null string here would throw on
            // Length.
            String myCallsignText = stationCallsign;

            if (myCallsignText.Length == 0)
            {
                myCallsignText = operatorCallsign;
            }

            if (myCallsignText.Length == 0)
            {
                myCallsignText = ownerCallsign;
            }
            
            if (myCallsignText.Length != 0)
            {
                myCallsign = Callsign.GetCallsign(myCallsignText);
            }

            else
            {
                myCallsign = entrantCallsign;
            }
            
            if (development)
            {
                if (developmentFlipRxPower)
                {
                    comment += " RXPOWER 5.0";
                }

                developmentFlipRxPower = !developmentFlipRxPower;
            }

            Double spcRxPower;
            TimeSpan envelopeEndTime;
            // The flag is computed after rounding, so start and end times in the same minute count
            // as equal. The logged member and CC numbers are replaced by the out values. An
            // envelope end of TimeSpan.MaxValue means no end time was found.
            Utilities.ExtractFistsAwardsDetailsFromComment(comment, fistsMemberNo, fistsCcNo, endTime == startTime, out logFistsMemberNo, out logFistsCcNo, 
                out spcRxPower, out envelopeEndTime, out disqualifiedContact);

            // QSO complete is a required field - any missing or NIL values count as not complete
            if (disqualifiedContact || qsoComplete == false || Utilities.IsAcceptablePropMode(propMode) == false || callsign.IsCallsignCQ)
            {
                disqualifiedContact = true;
            }

            // Merge in alternative power information from the comment (if any)
            if (spcRxPower != 0)
            {
                // Zero means the comment gave no RX power, so the logged value is kept.
                rxPwr = spcRxPower;
            }

            if (envelopeEndTime < TimeSpan.MaxValue)
            {
                // The envelope end is a time of day placed on the start date. If it falls earlier
                // than the start, the contact crossed midnight; a 23:50 start with 00:10 gives the
                // next day's 00:10.
                endTime = startTime.Date.Add(envelopeEndTime);

                if (endTime < startTime)
                {
                    endTime = endTime.AddDays(1.0);
                }
            }

            ///////////////////////////////////////
            // If not disqualified, reduce frequency, band out-of-range, etc. to disqualified contact status
            ///////////////////////////////////////
            if (disqualifiedContact == false)
            {
                // Extract qth from comment if it's blank
                if (qth.Length == 0)
                {
                    Utilities.ExtractQthFromComment(comment, out qth);
                }

                // Normalise the band and reject it if it's invalid as a band
                band = band.Trim().ToLower();

                // An empty band passes here; the missing band or frequency case is handled further
                // down.
                if (band.Length > 0 && Utilities.IsValidBand(band) == false)
                {
                    reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Band {0} is invalid.  Please correct your logbook.", band));
                    disqualifiedContact = true;
                }

                ///////////////////////////////////////
                // If not disqualified, reject frequencies outside the amateur bands
                ///////////////////////////////////////
                if (disqualifiedContact == false)
                {
                    // A zero or negative frequency counts as missing, not as out of band.
                    if (freq > 0 && Utilities.IsValidFreq(freq) == false)
                    {
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Frequency {0:0.0#####} MHz is not in an amateur radio band.  Please correct your logbook.", freq));
                        disqualifiedContact = true;
                    }
                }

                ///////////////////////////////////////
                // If not disqualified, fix up band or frequency if one is missing
                ///////////////////////////////////////
                if (disqualifiedContact == false)
                {
                    if (freq <= 0 && band.Length == 0)
                    {
                        reporter.AddGeneral(startTime, callsign, String.Format("QSO ignored: Band and frequency are missing.  Please add band and/or frequency to your logbook."));
                        disqualifiedContact = true;
                    }
                }

                if (disqualifiedContact == false)
                {
                    // Fills in whichever of band and frequency is missing, so the consistency
                    // check below always sees both.
                    if (band.Length == 0)
                    {
                        band = Utilities.AdifFrequencyToBand(freq);
                    }

                    if (freq <= 0)
                    {
                        freq = Utilities.AdifBandToFrequency(band);
                    }
                }

                ///////////////////////////////////////
                // If not disqualified, make sure band and frequencies match
                ///////////////////////////////////////
                if (disqualifiedContact == false)
                {
                    if (Utilities.ValidateFreqBand(band, freq) == false)
                    {
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Frequency {0:0.0} MHz is not in the {1} band.  Please correct your logbook.", freq, band));
                        disqualifiedContact = true;
                    }
                }
            }

            if (disqualifiedContact == false)
            {
                TimeSpan duration;
                FistsAwardQso qso;
                bool doNotOverrideLoggedMemberNumber = true;
                bool hasInvalidMemberNo = false;

                // Verify the member number
                bool mustUseFirstJoinDate = callsign.IsCallsignPELREVAN && startTime < PELREVANSecondJoinDate;
                bool mustUseFirstJoinDate2 = callsign.IsCallsignWELVAVEX && startTime < WELVAVEXSecondJoinDate;
                int proposedMemberNumber = 0;

                if (mustUseFirstJoinDate)
                {
                    proposedMemberNumber = 10486;

                    if (logFistsMemberNo > 0 && startTime < PELREVANFirstJoinDate)
                    {
                        reporter.AddMemberNoTooEarly(startTime, callsign);
                        hasInvalidMemberNo = true;
                        logFistsMemberNo = -1;
                    }
                }

                else if (mustUseFirstJoinDate2)
                {
                    proposedMemberNumber = 10449;

                    if (logFistsMemberNo > 0 && startTime < WELVAVEXFirstJoinDate)
                    {
                        reporter.AddMemberNoTooEarly(startTime, callsign);
                        hasInvalidMemberNo = true;
                        logFistsMemberNo = -1;
                    }
                }

                else
                {
                    proposedMemberNumber = callsign.FistsMemberNo;

                    if (logFistsMemberNo > 0 && callsign.HasKnownEarliestDate && callsign.IsFistsMemberOnDate(startTime) == false)
                    {
                        reporter.AddMemberNoTooEarly(startTime, callsign);
                        hasInvalidMemberNo = true;
                        logFistsMemberNo = -1;
                    }
                }
                
                // Messages after the first are suppressed by hasInvalidMemberNo, but every failing
                // check still clears the number. Only the first problem is shown to the user.
                if (logFistsMemberNo > 0 && callsign.IsCurrentFistsMember && logFistsMemberNo != proposedMemberNumber)
                {
                    if (!hasInvalidMemberNo)
                    {
                        reporter.AddMemberNoIncorrect2016(startTime, callsign, logFistsMemberNo, proposedMemberNumber);

                        hasInvalidMemberNo = true;
                    }

                    logFistsMemberNo = -1;
                }

                if (logFistsMemberNo > 0 && logFistsMemberNo > FistsLookup.MaxMemberNo)
                {
                    if (!hasInvalidMemberNo)
                    {
                        reporter.AddMemberNoNotIssuedYet(startTime, callsign, logFistsMemberNo);

                        hasInvalidMemberNo = true;
                    }

                    logFistsMemberNo = -1;
                }

                // A missing or cleared number is replaced with the proposed one when the callsign
                // was a member on the contact date.
                if (logFistsMemberNo <= 0 && callsign.HasKnownEarliestDate && callsign.IsFistsMemberOnDate(startTime))
                {
                    if (!hasInvalidMemberNo)
                    {
                        reporter.AddMemberNoListOnly2016(startTime, callsign);

                        hasInvalidMemberNo = true;
                    }

                    if (doNotOverrideLoggedMemberNumber)
                    {
                        logFistsMemberNo = proposedMemberNumber;
                    }
                }
                
                if (logFistsMemberNo > 0)
                {
                    // Compared with callsign.FistsMemberNo rather than proposedMemberNumber, so a
                    // number filled in from the fixed values is confirmed only when the two agree.
                    if (logFistsMemberNo == callsign.FistsMemberNo)
                    {
                        confirmation |= FistsAwardQso.FlcConfirmed.MemberNumber;

                        if (callsign.HasKnownEarliestDate && callsign.IsFistsMemberOnDate(startTime))
                        {
                            confirmation |= FistsAwardQso.FlcConfirmed.ValidFromDate;
                        }
                    }
                }

                ///////////////////////////////////////
                // Verify the CC number
                ///////////////////////////////////////
                HashStore fistsEntries = Utilities.FistsEntries;

                // Without the hash store no CC number can be checked, so every CC number is
                // dropped.
                if (fistsEntries == null)
                {
                    if (!reportedFistsEntriesUnavailable)
                    {
                        reportedFistsEntriesUnavailable = true;

                        MessageBox.Show("Error: Unable to process Platinum awards", "Unable to process Platinum awards",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    
                    logFistsCcNo = -1;
                }

                else
                {
                    HashStore.ExistsState ccStatus;

                    // A CC number is checked only when a member number has survived the checks
                    // above.
                    if (logFistsCcNo > 0 && logFistsMemberNo > 0)
                    {
                        ccStatus = fistsEntries.Exists(logFistsMemberNo, logFistsCcNo);

                        switch (ccStatus)
                        {
                            case HashStore.ExistsState.FoundIncorrect:
                                reporter.AddGeneral(startTime, callsign, String.Format("The CC number {0:0} for member number {1:0} is incorrect", logFistsCcNo, logFistsMemberNo));
                                logFistsCcNo = -1;
                                break;

                            case HashStore.ExistsState.FoundCorrect:
                                break;

                            case HashStore.ExistsState.NotFound:
                                reporter.AddGeneral(startTime, callsign, "Member " + logFistsMemberNo.ToString("0") + " does not have a CC number");
                                logFistsCcNo = -1;
                                break;

                            // An unexpected state is logged and the CC number is dropped, as for a
                            // failed check.
                            default:
                                Logger.Log2(String.Format("Invalid response {0} returned from fistsEntries.Exists()", ccStatus));
                                logFistsCcNo = -1;
                                break;
                        }
                    }
                }

                if (development)
                {
                    if (developmentFlipMobile)
                    {
                        myCallsign = Callsign.GetCallsign(myCallsign.BaseCallsign + "/M");
                    }

                    developmentFlipMobile = !developmentFlipMobile;
                }

                ///////////////////////////////////////
                // Calculate the duration
                ///////////////////////////////////////
                endTime = startTime.Date.Add(endTime.TimeOfDay);

                if (endTime < startTime)
                {
                    endTime = endTime.AddDays(1.0);
                }
                
                duration = endTime.Subtract(startTime);

                // Look for the duration being ridiculously long and assume an error has been made ...
                if (duration.TotalHours > 12)
                {
                    reporter.AddGeneral(startTime, callsign, "The QSO appears to have lasted more than 12 hours");
                    endTime = startTime;
                    duration = TimeSpan.Zero;
                }

                // Valid state name looked up from the supplied state
                string state;

                ///////////////////////////////////////
                // If the other station has a FISTS member number, process state/prov for USA stations
                ///////////////////////////////////////
                if (logFistsMemberNo > 0 && callsign.IsUsaCallsign)
                {
                    // Upper case so the DC test and the state lookups match regardless of how the
                    // state was logged.
                    stateFullName = stateFullName.ToUpperInvariant();

                    // District of Columbia is Maryland
                    if (stateFullName == "DC" || stateFullName == "DISTRICT OF COLUMBIA")
                    {
                        stateFullName = "MD";
                    }

                    if (stateFullName.Length == 0)
                    {
                        if (startTime >= earliestDateForReportingMissingUsState)
                        {
                            reporter.AddGeneral(startTime, callsign, "No USA state name is included in the log entry (needed for the FISTS Worked All States Award)");
                        }
                    }

                    // Since state is not empty, but the state abbreviation is empty, see if it is a valid state name
                    else if (UsaStates.GetStateAbbreviation(stateFullName).Length == 0)
                    {
                        state = UsaStates.GetStateName(stateFullName);

                        if (state.Length == 0)
                        {
                            reporter.AddGeneral(startTime, callsign, string.Format("The state '{0}' is not eligible for the FISTS Worked All States Award", stateFullName));
                        }

                        // Replace the state with the one that was found
                        stateFullName = state;
                    }
                }
                
                // If the QTH is not supplied, but the state is, use the state as the QTH
                if (qth.Length == 0 && stateFullName.Length != 0)
                {
                    qth = stateFullName;
                }

                ///////////////////////////////////////
                // Add award for QSO partner
                ///////////////////////////////////////
                qso = new FistsAwardQso(callsign, startTime, endTime, duration, band, freq,
                    myCallsign, rstRcvd, String.Empty, txPwr, rxPwr, name, qth, dxcc, myCountry, stateFullName,
                    logFistsMemberNo, logFistsCcNo, String.Empty, comment, stationCallsign, operatorCallsign, ownerCallsign,
                    String.Empty, String.Empty, 0, null)
                { 
                    Confirmed = confirmation,
                    RstSent = rstSent,
                    Mode = "CW"
                };

                // Only contacts that passed every disqualification check reach the tally; the rest
                // only advance progress.
                Utilities.FistsAwards.AddQso(qso);

                // Check for invalid nightmare key
                string nightmare = callsign.NightmareKey;

                if (logFistsMemberNo > 0 && (nightmare[0] == ' ' || nightmare[1] == ' '))
                {
                    reporter.AddGeneral(startTime, callsign, "Unable to determine FISTS Americas nightmare alphanumeric code - the callsign may be invalid");
                }

                // Check for probable missing callsign prefix
                if (callsign.Prefix.Length == 0 && callsign.BaseCallsign != "2SZ" && callsign.BaseCallsign != "7QAA")
                {
                    reporter.AddGeneral(startTime, callsign, "The callsign does not have a valid prefix");
                }
            }

            // Reported after the record is handled, so the first call passes 1. The third argument
            // is always -1.
            progressHandler(recordNumber++, recordCount, -1);
        }
    }

    public class FistsAwardList : FistsAwardListBase
    {
        #region constructors

        public FistsAwardList()
            : base()
        {
        }

        #endregion constructors
    }
}
