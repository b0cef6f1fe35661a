using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using QuavaVan;
using static QuavaVan.ActivityCore;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// Converts one month's International Day sessions into one result per session. A QSO scores
    /// more when its DXCC number matches that session's day. The fields hold state across the whole
    /// call, so each instance serves one Convert call.
    /// </summary>
    class InternationalDaysConverter
    {
        #region Class members
        /// <summary>
        /// The activity utilities
        /// </summary>
        private Utilities utils = null;

        /// <summary>
        /// The data for the exchange
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;

        /// <summary>
        /// The list of transmitted call signs
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls;

        /// <summary>
        /// These are the bounds of the session being converted. ConvertDay overwrites them for each
        /// session.
        /// </summary>
        private DateTime firstTime = DateTime.MinValue;
        private DateTime lastTime = DateTime.MinValue;
        /// <summary>
        /// There is one title per session, paired by index with qsoLists. Both have two slots, so
        /// sessionIndex must be 0 or 1.
        /// </summary>
        private string[] dateTitles = new string[] { string.Empty, string.Empty};

        /// <summary>
        /// The received QSOs for the two days
        /// </summary>
        private List<FistsAwardQso>[] qsoLists = new List<FistsAwardQso>[]
        {
            new List<FistsAwardQso>(100),
            new List<FistsAwardQso>(100)
        };
        #endregion

        /// <summary>
        /// Adds one FistsActivityResult per session in the month. With no session, results carries
        /// only a message and the log is not read. tbl must not be null, or ConvertDay throws.
        /// </summary>
        public void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter,
                            int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, 
                            FistsActivity activity, out FistsActivityResultSet results)
        {
            // Collects the entrant's own transmitted calls from every scored QSO in every session
            // of the month.
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            List<ActivitySession> sessions = activity.GetActivitySessionsForMonth(monthNumber);

            // With no session this month, the message goes both into the result set and to the
            // reporter, and nothing else is done.
            if (sessions.Count == 0)
            {
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty, 
                                                        "There is no International Day in " + monthName + " " + yearNumber.ToString(), 0, 0);
                reporter.ReportMessage("There is no International Day in " + monthName + " " + yearNumber.ToString());
                return;
            }

            // Calculate the date of the last entry
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);

            int dayCount = 0;
            foreach (ActivitySession session in sessions)
            {
                // Each session gets a fresh Utilities, whose duplicate check ConvertRecord uses,
                // so nothing it holds is shared between days.
                utils = new Utilities();

                ConvertDay(entrantCallsign, tbl, reporter, monthNumber, monthNumberNext, monthName, yearNumber, yearNumberNext, includeYearInDates,
                            activity, dayCount, session);
                // dayCount doubles as the sessionIndex that picks the qsoLists and dateTitles
                // slot.
                dayCount++;
            }

            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName,
                                                    string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl,
                                                    activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                                    new DateTime(yearNumber, monthNumber, 1), myCalls);
            // This is taken from the activity's first session, not from this month's session list.
            results.LastEntryDate = lastEntryDate;

            // Only the slots filled this month are added, in session order. For example, one
            // session gives one result titled with dateTitles[0].
            for (int i = 0; i < dayCount; i++)
            {
                results.Results.Add(new FistsActivityResult(this.qsoLists[i], this.dateTitles[i]));
            }

            // This is called once, after all sessions, so the messages from every day are combined
            // together.
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Converts the log rows between the session's start and end into qsoLists[sessionIndex].
        /// It needs utils to be set, as Convert does before each call. A null tbl throws.
        /// </summary>
        public void ConvertDay(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter,
                                int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates,
                                FistsActivity activity, int sessionIndex, ActivitySession session)
        {
            // (1) Get the session and date of the activity session

            // Get the start of the day's operating
            firstTime = session.Start;
            
            // Get the end of the day's operating
            lastTime = session.End;

            // This is the title of this day's result, matched by index with qsoLists in Convert.
            this.dateTitles[sessionIndex] = session.InternationalDayString;

            // Set the first part of the report title
            reporter.Title = "Report on " + activity.Title;
            // ConvertRecord reads these exchange rules for every row of this session.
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

                    // A negative DXCC makes ConvertRecord derive the country from the callsign as
                    // at the contact time.
                    int dxcc = logRow.COL_DXCC;

                    // Rows arrive in COL_TIME_ON order, so the once-per-day check keeps the
                    // earliest contact of the day.
                    ConvertRecord(recordTime, callsign, name, qth, state, band, freq, rstRcvd, qsoComplete,
                                    operater, ownerCallsign, stationCallsign, fistsMemberNo, comment,
                                    dxcc, sessionIndex, session.InternationalDay, reporter);
                }
            }
            else
            {
                // A null table is treated as an error, not as an empty log.
                throw new ApplicationException("InternationalDaysConverter.ConvertDay: No data table supplied");
            }
        }

        /// <summary>
        /// The checks run in a fixed order. The first rejection sets memberAsterisk, which skips
        /// every later step, so a QSO gets at most one "QSO ignored" message. Member number
        /// problems are reported without rejecting. Only QSOs that pass every step are scored and
        /// added to qsoLists[sessionIndex].
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq,
                                    string rstRcvd, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign,
                                    int fistsMemberNo, string comment, int dxcc, int sessionIndex, ActivitySession.InternationalDays internationalDay, MessageReporting reporter)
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
                    // memberAsterisk doubles as the reject flag that gates every later step.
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

                // (7) Duplicated IARU callsign on a particular day. First occurrence is counted.
                if (!memberAsterisk && utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, memberNo, startTime))
                {
                    reporter.AddGeneral(startTime, callsign,
                        "QSO ignored: Already worked once on " + startTime.ToString("yyyy/MM/dd"));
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
                    // An empty message means the exchange passed; any text is the reason it
                    // failed.
                    string validateExchangeMsg = ActivityCore.ValidateExchange(this.exchange, name, qth, rstRcvd, string.Empty, -1, 
                                                                  string.Empty, string.Empty);
                    if (validateExchangeMsg.Length != 0)
                    {
                        memberAsterisk = true;
                        // The exchange details aren't what we expected. Log it any move along.
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + validateExchangeMsg);
                    }
                }

                // Get the continent of the other station if not already known, based on their DXCC country number at the time of the contact
                string continent = string.Empty;

                if (!memberAsterisk)
                {
                    // A DXCC from the log is used as it stands. Only a negative value triggers a
                    // lookup from the callsign at startTime, and that lookup can still give a
                    // negative value.
                    if (dxcc < 0)
                    {
                        dxcc = callsign.GetDxcc(startTime);
                    }

                    if (dxcc < 0)
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Unable to determine the country");
                        memberAsterisk = true;
                    }
                    else
                    {
                        // Only the Europe day uses the continent, but an empty continent rejects
                        // the QSO on every day.
                        CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccContinentByNumber(dxcc, out continent);
                        if (continent == string.Empty)
                        {
                            reporter.AddGeneral(startTime, callsign, "QSO ignored: Unable to determine the continent");
                            memberAsterisk = true;
                        }
                    }
                }

                // (9) Points
                if (!memberAsterisk)
                {
                    bool international = false;

                    // Each day matches its own DXCC numbers; Ireland accepts two.
                    switch (internationalDay)
                    {
                        case ActivitySession.InternationalDays.Wales:
                            international = (dxcc == 294);
                            break;
                        case ActivitySession.InternationalDays.Ireland:
                            international = ((dxcc == 245) || (dxcc == 265));
                            break;
                        case ActivitySession.InternationalDays.England:
                            international = (dxcc == 223);
                            break;
                        case ActivitySession.InternationalDays.Scotland:
                            international = (dxcc == 279);
                            break;
                        case ActivitySession.InternationalDays.IsleOfMan:
                            international = (dxcc == 114);
                            break;
                        case ActivitySession.InternationalDays.France:
                            international = dxcc == 227;
                            break;
                        case ActivitySession.InternationalDays.Germany:
                            international = (dxcc == 230);
                            break;
                        case ActivitySession.InternationalDays.Europe:
                            // Europe excludes every number that another day matches, so any one
                            // DXCC scores the higher rate on at most one day.
                            international = (continent == CountryList.ContinentEurope && dxcc != 294 && dxcc != 245 && dxcc != 265 && dxcc != 223 &&
                                            dxcc != 279 && dxcc != 114 && dxcc != 227 && dxcc != 230);
                            break;
                        // Debug.Assert fires only in debug builds. Elsewhere an unlisted day
                        // leaves international false, and the QSO scores as an ordinary contact.
                        default:
                            System.Diagnostics.Debug.Assert(false, "ActivitySession contains invalid InternationalDay " + ((int)internationalDay).ToString());
                            break;

                    }

                    // On a matching day a QSO scores 5 with a member number and 3 without.
                    // Otherwise it scores 2 with one and 1 without. The test is memberNo > 0, so
                    // -1 and 0 both count as non-member; for example, a member number on a
                    // non-matching day gives 2.
                    if (international)
                    {
                        if (memberNo > 0)
                        {
                            points = 5;
                        }
                        else
                        {
                            points = 3;
                        }
                    }
                    else
                    {
                        if (memberNo > 0)
                        {
                            points = 2;
                        }
                        else
                        {
                            points = 1;
                        }
                    }

                    // Create a new record from the entered data
                    FistsAwardQso record = new FistsAwardQso(callsign, startTime, startTime, System.TimeSpan.Zero, band, freq, callsign, rstRcvd, string.Empty, 
                                                                0.0, 0.0, name, qth, -1, string.Empty, state, memberNo, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, string.Empty, 
                                                                string.Empty, 0, null);
                    record.Points = points;
                    // Only scored QSOs reach myCalls.
                    this.myCalls.AddCallsign(record);

                    // Explain holds the enum name of the day the QSO was scored under, such as
                    // "Wales".
                    record.Explain = System.Enum.GetName(typeof(ActivitySession.InternationalDays), internationalDay);

                    // This uses the same index as dateTitles, so Convert pairs each day's QSOs
                    // with that day's title.
                    qsoLists[sessionIndex].Add(record);
                }
            }
        }
    }
}
