/*
 * Scores a logbook for the European tour activity. Convert selects the rows that fall inside the
 * activity's first session, in time-on order, and hands each one to ConvertRecord. ConvertRecord
 * validates the row and, if it survives, adds a scored FistsAwardQso. The accepted QSOs, worked
 * DXCC entities, distinct base callsigns and transmitted callsigns sit in instance fields that
 * ConvertRecord fills and Convert then packs into a FistsActivityResultSet. A QSO scores 2 points
 * for a FISTS member and 1 otherwise, plus 5 for the first accepted QSO with each European DXCC
 * entity. Convert reassigns myCalls and exchange but never clears the other collections, so a
 * second call on the same instance adds to the earlier totals.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// The base class's Create returns this converter for any year from 2024 on.
    /// </summary>
    class EuropeanTourConverter_2024 : EuropeanTourConverter
    {
        /// <summary>
        /// The once-per-day check in ConvertRecord is an instance method on this object, and the
        /// same object serves every record of a conversion.
        /// </summary>
        private Utilities utils = new Utilities();
        private Dictionary<string, int> uniqueCallsigns = new Dictionary<string, int>(256); // Callsign: count
        /// <summary>
        /// Keyed and valued by DXCC entity number. A key's presence means the 5-point new-entity
        /// bonus has already been given for that entity.
        /// </summary>
        private Dictionary<int, int> europeanDxccsWorked = new Dictionary<int, int>(100);
        /// <summary>
        /// Accepted QSOs in processing order, which is time-on order; Convert wraps the whole list
        /// in one FistsActivityResult.
        /// </summary>
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        /// <summary>
        /// Stays null until Convert runs, so ConvertRecord's AddCallsign call depends on Convert
        /// having created it.
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls = null;

        /// <summary>
        /// Copied from the activity in Convert and passed to ValidateExchange for every record.
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;

        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter,
            int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            reporter.DisplayMissingMemberNumberList = false;

            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // Only the first session is consulted: its start and end bound the row filter, and its
            // last entry date is copied onto the results.
            DateTime ActivityLastEntryDt = activity.Sessions[0].GetLastEntryDate();
            DateTime ActivityStartDt = activity.Sessions[0].Start;
            DateTime ActivityEndDt = activity.Sessions[0].End;
            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;

            if (tbl != null)
            {
                // The sort is needed because per-day duplicates and the new-DXCC bonus both depend
                // on which QSO is processed first; the earliest valid QSO wins both.
                string rowFilter = activity.GetRowFilter2016(ActivityStartDt, ActivityEndDt);
                string sort = "COL_TIME_ON ASC";
                DataView dv = new DataView(tbl, rowFilter, sort, DataViewRowState.CurrentRows);
                foreach (DataRowView row in dv)
                {
                    LogbookDataSet.LOGBOOKRow qso = (LogbookDataSet.LOGBOOKRow)row.Row;
                    // Runs before any typed column is read, so the reads below and the string
                    // checks in ConvertRecord work on the cleaned row.
                    Utilities.RemoveNulls(qso);

                    DateTime TimeOn = qso.COL_TIME_ON;
                    Callsign Callsign = Callsign.GetCallsign(qso.COL_CALL);
                    var Name = qso.COL_NAME.Trim();
                    var QTH = qso.COL_QTH;
                    var State = qso.COL_STATE;
                    var Band = qso.COL_BAND;
                    double freq = qso.COL_FREQ;
                    var RSTsent = qso.COL_RST_RCVD;
                    var RSTrcvd = qso.COL_RST_SENT;
                    var QSOcomplete = Utilities.GetQsoComplete(qso.COL_QSO_COMPLETE);
                    var Operator = qso.COL_OPERATOR;
                    var StationCallsign = qso.COL_STATION_CALLSIGN;
                    var OwnerCallsign = qso.COL_OWNER_CALLSIGN;
                    var FistsMemberNo = qso.COL_FISTS;
                    string PropMode = qso.COL_PROP_MODE;
                    // The merged comment text is parsed in ConvertRecord for the member number and
                    // for fallback name and QTH values.
                    string comment = Utilities.CombineCommentFields(qso);
                    // A negative value is treated in ConvertRecord as absent, and the entity is
                    // then looked up from the callsign.
                    int dxcc = qso.COL_DXCC;

                    ConvertRecord(TimeOn, Callsign, Name, QTH, State, Band, freq
                        , RSTsent, RSTrcvd, dxcc
                        , QSOcomplete
                        , Operator, OwnerCallsign, StationCallsign
                        , FistsMemberNo, PropMode, comment
                        , reporter);
                }
            }
            else
            {
                // Thrown before results is assigned, so the caller receives no result set.
                throw new ApplicationException("EuropeanTourConverter.Convert: No data table supplied");
            }

            // The period label and the first-of-month date both come from the caller's monthName,
            // monthNumber and yearNumber. A monthNumber outside 1 to 12 makes the DateTime
            // constructor throw.
            results = new FistsActivityResultSet(
                ActivityClass.FistsActivity,
                activity.Title,
                string.Format("{0} {1}", monthName, yearNumber.ToString()),
                activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                new DateTime(yearNumber, monthNumber, 1),
                myCalls,
                sourceDetails)
            {
                LastEntryDate = ActivityLastEntryDt
            };

            results.Results.Add(new FistsActivityResult(qsoList));

            // The number of distinct base callsigns among accepted QSOs only; rejected QSOs never
            // reach uniqueCallsigns.
            results.SetDetail(Details.UniqueCallsignCount, uniqueCallsigns.Count);

            // When nothing was accepted and nothing was reported, the activity's no-QSO text, if
            // it has one, becomes the only message.
            if (qsoList.Count > 0 || reporter.HasMessages)
                reporter.CombineMessages(false);
            else
            {
                string noQsosText = activity.NoQsosFoundText(yearNumber, monthNumber);
                if (!string.IsNullOrEmpty(noQsosText))
                    reporter.ReportMessage(noQsosText);
            }
        }

        /// <summary>
        /// Validates one QSO in stages. Each stage is guarded by eliminated, so the first failure
        /// skips every later check. Only some failures add a report message: non-European entities
        /// are dropped silently.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state,
            string band, double freq, string rstRcvd, string rstSent, int dxcc, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign,
            int fistsMemberNo, string propMode, string comment, MessageReporting reporter)
        {
            // pull data from the comment field
            QsoCommentValues cmt = new QsoCommentValues(comment,true);

            // Get the FISTS member number of the worked station
            int memNo;
            // memNo comes from the comment or the logged FISTS field. eliminated starts as the
            // extraction result.
            bool eliminated;
            // IsQsoToIgnore takes the extraction result and returns the combined eliminated flag.
            Utilities.ExtractFistsFromComment2016(cmt, fistsMemberNo, out memNo, out eliminated);
            // Is the QSO valid?
            eliminated = Utilities.IsQsoToIgnore(eliminated, qsoComplete, propMode, callsign);

            if (!eliminated)
            {
                if (!eliminated)
                {
                    // QSO isn't eliminated. Validate the rest of the QSO.

                    // Determine the DXCC entity and check that it is European
                    if (!eliminated)
                    {
                        // The lookup uses the QSO start time.
                        if (dxcc < 0)
                        {
                            // ADIF didn't contain the DXCC field. Look it up from the callsign.
                            dxcc = callsign.GetDxcc(startTime);
                        }

                        if (dxcc < 0)
                        {
                            // If the lookup also gives a negative number, the QSO is reported and
                            // dropped.
                            reporter.AddGeneral(startTime, callsign, "Unable to determine the DXCC entity");
                            eliminated = true;
                        }
                        else
                        {
                            // A non-European entity is dropped without any report message.
                            if (!EucwDxccEntities.IsEuropean(dxcc, callsign.BaseCallsign))
                                eliminated = true;
                        }
                    }

                    // Validate frequency, and update it if necessary
                    if (!eliminated)
                    {
                        // ValidateFreqWithMessage may change freq through ref, and the changed
                        // value is the one stored in the award QSO.
                        if (!Utilities.ValidateFreqWithMessage(band, ref freq, out string error))
                        {
                            reporter.AddGeneral(startTime, callsign, error);
                            eliminated = true;
                        }
                    }

                    // Validate FISTS numbers
                    if (!eliminated)
                    {
                        // The out parameter overwrites eliminated, so from here on the flag
                        // reflects this member-number check.
                        ActivityCore.ValidateMemberNo_2016(startTime, callsign, memNo, reporter, out eliminated);
                    }

                    // Validate exchange (Name, QTH/State, RST etc.)
                    //+ Names
                    if (!eliminated)
                    {
                        // Check for details in the comments field, in case the name/QTH got misplaced there
                        if (name.Length == 0)
                            name = cmt.Name;
                        // The QTH is chosen in this order: the logged field, then the comment's
                        // QTH, then the state field. A QSO with no QTH in either place but a state
                        // value is validated with the state as its QTH.
                        if (qth.Length == 0)
                            qth = cmt.Qth;
                        // For FISTS activities that don't have a separate field for state, when no explicit
                        // QTH exists, use the state field. eg. for a QSO with a US/VE with contacts in the state field.
                        if (qth.Length == 0)
                            if (state.Length != 0)
                                qth = state;

                        // An empty result means the exchange is acceptable; any other text becomes
                        // the reason in the report message.
                        string exchangeProblem = ActivityCore.ValidateExchange(exchange, name, qth
                            , rstRcvd, rstSent, -1, string.Empty, string.Empty);
                        if (exchangeProblem.Length > 0)
                        {
                            eliminated = true;
                            reporter.AddGeneral(startTime, callsign, "QSO ignored: " + exchangeProblem);
                        }
                    }

                    // Check for multipart names and warn if they occur
                    if (!eliminated && ActivityCore.IsMultipartName(name))
                    {
                        // A multipart name only produces a warning; the QSO is still scored.
                        reporter.AddMultipartNameWarningOnce(startTime, callsign, name);
                    }

                    // Reached only by QSOs that passed every earlier check, so rejected QSOs never
                    // take part in the once-per-day test.
                    if (!eliminated && utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, memNo, startTime))  // Exclude same person twice per day
                    {
                        reporter.AddGeneral
                                (startTime, callsign, "QSO ignored: Only one QSO per day is allowed.");
                        eliminated = true;
                    }


                    if (!eliminated)
                    {
                        // QSO is not eliminated
                        int morePoints;
                        string explanation = string.Empty;

                        // Keyed by BaseCallsign and filled only for QSOs that pass the per-day
                        // check.
                        if (!uniqueCallsigns.ContainsKey(callsign.BaseCallsign))
                            uniqueCallsigns.Add(callsign.BaseCallsign, 0);

                        // Talkin' to a member
                        morePoints = memNo > 0 ? 2 : 1;
                        // Example: the first accepted QSO with a member in an entity not yet
                        // worked scores 2 + 5 = 7. A later member QSO in the same entity scores 2,
                        // and a non-member QSO there scores 1.
                        if (!europeanDxccsWorked.ContainsKey(dxcc))
                        {
                            // New DXCC. Add 5 points.
                            morePoints += 5;
                            europeanDxccsWorked.Add(dxcc, dxcc);
                            // The explanation is set only when the bonus is given and is otherwise
                            // empty.
                            explanation = "New DXCC";
                        }

                        // Ok, it's valid. Let's add this QSO to the award list
                        FistsAwardQso newQso = new FistsAwardQso(
                            callsign, startTime, startTime, TimeSpan.Zero,
                            band, freq,
                            callsign, rstRcvd, rstSent, 0, 0,
                            name, qth,
                            dxcc, string.Empty, string.Empty,
                            memNo, 0, string.Empty, string.Empty
                            , stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null)
                        {
                            Country = CountryList.GetCountryList(CountryList.ListType.Cl2b, true)
                                .GetDxccCountryByNumber(dxcc) + " " + dxcc.ToString(),
                            // Explain is used for logging only, for debugging
                            Explain = explanation
                        };

                        newQso.Points = morePoints;
                        // Adds the accepted QSO to the transmitted callsign list that Convert
                        // passes into the result set.
                        myCalls.AddCallsign(newQso);
                        qsoList.Add(newQso);
                    }
                }
            }
        }
    }
}
