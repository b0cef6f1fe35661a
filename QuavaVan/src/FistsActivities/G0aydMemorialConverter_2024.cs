/*
 * Turns a logbook table into results for the memorial activity, where each QSO is tagged with an
 * AYD category in its comment. Convert keeps only rows inside the first session's time window,
 * sorts them by time on, and passes each row's fields to ConvertRecord. ConvertRecord runs a chain
 * of checks and appends each QSO that passes to a list held on the instance. Convert sets exchange
 * and myCalls before the loop, and ConvertRecord relies on both. The entry category, the warning
 * flags, the per-day tracker and the QSO list are never reset here, so a second Convert on the
 * same instance would carry them over.
 */
using System;
using System.Collections.Generic;
using System.Data;

using AdifUtilities;



using static QuavaVan.ActivityCore;
using static QuavaVan.MessageBoxEx;

namespace QuavaVan.FistsActivities
{
    internal class G0aydMemorialConverter_2024 : G0aydMemorialConverter
    {
        /// <summary>
        /// Instance of Utilities used for the once-per-day check. Because that check is called on
        /// this instance, anything it records lasts as long as this converter.
        /// </summary>
        private readonly Utilities utils = new Utilities();
        /// <summary>
        /// QSOs that passed every check, in the order they were accepted. Convert wraps this list
        /// in the single result it adds; 100 is only the starting capacity.
        /// </summary>
        private readonly List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        /// <summary>
        /// Stays None until the first QSO with a valid AYD category gets through the category
        /// switch, then stays fixed; any later QSO with the other category is rejected.
        /// </summary>
        private EntryCategory entryCategory = EntryCategory.None;
        /// <summary>
        /// Together with the next flag, limits each Field Station warning to one report per
        /// conversion, however many QSOs break the rule.
        /// </summary>
        private bool issuedFieldStationStationCallsignWarning = false;
        private bool issuedFieldStationTxPwrWarning = false;
        /// <summary>
        /// Assigned from activity.Exchange in Convert and read by ValidateExchange in
        /// ConvertRecord, so ConvertRecord must not run before Convert.
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;
        /// <summary>
        /// Rebuilt in Convert from the entrant's callsign; each accepted QSO is added to it and to
        /// qsoList.
        /// </summary>
        private TransmittedCallsignList myCalls;

        /// <summary>
        /// Matched against the upper-cased AYD category from the comment, and also written into
        /// each accepted QSO's comments as "AYD FIELD" or "AYD HOME".
        /// </summary>
        private const string fieldValue = "FIELD";
        private const string homeValue = "HOME";

        /// <summary>
        /// The limit is inclusive: 15.0 W passes and 15.1 W raises the warning. Either way the QSO
        /// is still accepted.
        /// </summary>
        private const double maxFieldTxPwer = 15.0;

        /// <summary>
        /// Convert a data table to the memorial activity results format.
        ///     Called by Convert method
        /// </summary>
        /// <param name="entrantCallsign"> Callsign of the entrant</param>
        /// <param name="tbl">Logbook data</param>
        /// <param name="sourceDetails"> How to find details of the source operator </param>
        /// <param name="reporter"> Message file </param>
        /// <param name="monthNumber"> Number of the Month </param>
        /// <param name="activity"> Activity details</param>
        /// <param name="results"> Converted results</param>

        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter,
                        int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            reporter.DisplayMissingMemberNumberList = false;

            myCalls = new TransmittedCallsignList(entrantCallsign);

            // Only Sessions[0] is used for the window and the last entry date, so the activity
            // needs at least one session or this indexing throws.
            DateTime maxDateTime = activity.Sessions[0].GetLastEntryDate();

            DateTime activityStartDateTime = activity.Sessions[0].Start;
            DateTime activityEndDateTime = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;

            if (tbl != null)
            {
                // Rows are sorted by time on because the first accepted QSO fixes the entry
                // category. The once-per-day check and the one-shot warnings also land on the
                // earliest offending QSO, so changing the sort would change which QSOs are kept.
                string rowFilter = activity.GetRowFilter2016(activityStartDateTime, activityEndDateTime);
                string sortExpression = "COL_TIME_ON ASC";

                DataView dv = new DataView(tbl, rowFilter, sortExpression, DataViewRowState.CurrentRows);

                foreach (DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow drw = drv.Row as LogbookDataSet.LOGBOOKRow;
                    // The typed row accessors below throw on DBNull values, so nulls are replaced
                    // first; later code such as COL_NAME.Trim() and the Length checks relies on
                    // this.
                    Utilities.RemoveNulls(drw);

                    DateTime timeOn = drw.COL_TIME_ON;

                    Callsign callsign = Callsign.GetCallsign(drw.COL_CALL);

                    // Trimmed so that a name of only spaces counts as empty and falls back to the
                    // name in the comment inside ConvertRecord.
                    string name = drw.COL_NAME.Trim();
                    string qth = drw.COL_QTH;
                    string state = drw.COL_STATE;

                    string band = drw.COL_BAND;
                    double freq = drw.COL_FREQ;

                    string rstRcvd = drw.COL_RST_RCVD;
                    string rstSent = drw.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(drw.COL_QSO_COMPLETE);

                    string operater = drw.COL_OPERATOR;
                    string stationCallsign = drw.COL_STATION_CALLSIGN;
                    string ownerCallsign = drw.COL_OWNER_CALLSIGN;

                    string propMode = drw.COL_PROP_MODE;
                    double txPwr = drw.COL_TX_PWR;

                    // The row's comment fields are merged into one string, which QsoCommentValues
                    // parses for the AYD marker, category, name and QTH.
                    string comment = Utilities.CombineCommentFields(drw);

                    ConvertRecord(timeOn, callsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, operater, ownerCallsign, stationCallsign, propMode, txPwr, comment, reporter);
                }
            }
            else
            {
                // Throws before results is assigned; callers get no partial result set.
                throw new System.ApplicationException("G0aydMemorialConverter_2024.Convert: No data table supplied");
            }

            // The period label and the start date (the 1st of monthNumber in yearNumber) come from
            // the caller's arguments, not from the session dates.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, $"{monthName} {yearNumber}",
                                                 activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), myCalls, sourceDetails)
            {
                LastEntryDate = maxDateTime
            };

            results.Results.Add(new FistsActivityResult(qsoList));
            // The category is recorded even when no QSO was accepted, in which case entryCategory
            // is still None.
            results.SetDetail(Details.Category, EntryCategoryToString(entryCategory));

            // The category line is added only when at least one QSO was accepted. With no QSOs and
            // no messages, the activity's no-QSOs text is shown instead, and only if it is not
            // empty.
            if (qsoList.Count > 0 || reporter.HasMessages)
            {
                if (qsoList.Count > 0) 
                {
                    reporter.ReportMessage("Category: " + EntryCategoryToString(entryCategory));
                }

                reporter.CombineMessages(false);
            }
            else
            {
                string msg = activity.NoQsosFoundText(yearNumber, monthNumber);

                if ( !string.IsNullOrEmpty(msg) )
                {
                    reporter.ReportMessage(msg);
                }
            }
        }

        /// <summary>
        /// Convert to a row in results.
        /// </summary>
        /// <param name="startTime">Time and date of QSO</param>
        /// <param name="callsign">Callsign to convert to a row</param>
        /// <param name="band">Band from converted LOGBOOK entry</param>
        /// <param name="freq">Frequency of QSO</param>
        /// <param name="qsoComplete">Set to true if QSL received/sent</param>
        /// <param name="txPwr">Transmitter output power in Watts</param>

        public void ConvertRecord(DateTime startTime, Callsign callsign,
                                  string name, string qth, string state,
                                  string band, double freq,
                                  string rstRcvd, string rstSent,
                                  bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, string propMode, double txPwr,
                                  string comment,
                                  MessageReporting reporter)
        {
            QsoCommentValues qcv = new QsoCommentValues(comment, true);

            // QSOs rejected here (excluded by a comment flag, incomplete, wrong propagation mode,
            // or by callsign) are dropped without any message.
            bool excludeRecord = Utilities.IsQsoToIgnore(qcv.FistsActivitiesExclude, qsoComplete, propMode, callsign);

            if (!excludeRecord)
            {
                EntryCategory category = EntryCategory.None;

                // A QSO with no AYD marker in its comment is dropped silently; only marked QSOs go
                // on to the category check.
                excludeRecord = !qcv.Ayd;

                if (!excludeRecord)
                {
                    // Upper-casing makes "field", "Field" and "FIELD" all match fieldValue.
                    string usCaseCategory = qcv.AydCategory.ToUpper();

                    switch (usCaseCategory)
                    {
                        case fieldValue:
                            category = EntryCategory.FieldStation;
                            break;

                        case homeValue:
                            category = EntryCategory.HomeStation;
                            break;

                        default:
                            category = EntryCategory.None;
                            // For example, "AYD portable" is reported as invalid entry category
                            // 'AYD PORTABLE'.
                            reporter.AddGeneral(startTime, callsign, "QSO ignored: Invalid entry category 'AYD " + usCaseCategory + "'");
                            excludeRecord = true;
                            break;
                    }
                }

                if (!excludeRecord)
                {
                    // The category is fixed here, before the checks that follow. A first QSO that
                    // later fails on frequency or exchange still sets the category for the rest of
                    // the log.
                    if (entryCategory == EntryCategory.None)
                    {
                        entryCategory = category;
                    }

                    if (category != entryCategory)
                    {
                        // Only FIELD and HOME reach this point, so the opposite of the fixed
                        // category is this QSO's own category. For example, with FIELD fixed, a
                        // HOME QSO is reported as 'AYD HOME'.
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Entry category 'AYD " + (entryCategory == EntryCategory.FieldStation ? homeValue : fieldValue) + "' is not the same as earlier QSO(s)");
                        excludeRecord = true;
                    }
                }

                if (!excludeRecord)
                {
                    // For Home Station entries, this checks the worked station's callsign, not the
                    // entrant's, and requires it to be /P.
                    if (entryCategory == EntryCategory.HomeStation && !callsign.IsPortable)
                    {
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Callsign {0} is not /P", callsign));
                        excludeRecord = true;
                    }
                }

                if (!excludeRecord)
                {
                    string warning;

                    // The validator may adjust freq through ref; the adjusted value is what gets
                    // stored in the QSO.
                    if (!Utilities.ValidateFreqWithMessage(band, ref freq, out warning))
                    {
                        reporter.AddGeneral(startTime, callsign, warning);
                        excludeRecord = true;
                    }
                }

                if (!excludeRecord)
                {
                    // Fallback order: an empty log name or QTH is taken from the comment, and if
                    // QTH is still empty, state is used. For example, QTH "" with no comment QTH
                    // and state "CA" gives qth "CA".
                    if (name.Length == 0)
                    {
                        name = qcv.Name;
                    }
                    if (qth.Length == 0)
                    {
                        qth = qcv.Qth;
                    }

                    if (qth.Length == 0 && state.Length != 0)
                    {
                        qth = state;
                    }

                    // A non-empty return is the reason for rejection and is added to the report
                    // after "QSO ignored: ".
                    string validExchangeMessage = ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);

                    if (validExchangeMessage.Length != 0)
                    {
                        excludeRecord = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + validExchangeMessage);
                    }
                }

                if (!excludeRecord)
                {  // Check for 1st name-only && 2nd name-only QSOs for multipart name tracking
                    if (ActivityCore.IsMultipartName(name))
                    {
                        reporter.AddMultipartNameWarningOnce(startTime, callsign, name);
                    }
                }

                // Field Station rules only raise warnings and never exclude the QSO. An empty
                // station callsign counts as portable, so it never triggers the /P warning.
                if (!excludeRecord && entryCategory == EntryCategory.FieldStation)
                {  // Avoid messages being sent twice.
                    bool stationCallsignPortable = (stationCallsign.Length == 0) || Callsign.GetCallsign(stationCallsign).IsPortable;

                    bool txPowerOK = (txPwr <= maxFieldTxPwer);

                    if (!issuedFieldStationStationCallsignWarning && !stationCallsignPortable)
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO warning: Station Callsign '" + stationCallsign + "' is not a /P callsign as required for the Field Station category");
                        issuedFieldStationStationCallsignWarning = true;
                    }

                    if (!issuedFieldStationTxPwrWarning && !txPowerOK)
                    {
                        // The power is cast to int for the message, so 20.7 W appears as "20
                        // Watts".
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO warning: Output power {0} Watts is not at most {1} Watts as required for the Field Station category", (int)txPwr, maxFieldTxPwer));
                        issuedFieldStationTxPwrWarning = true;
                    }
                }

                // This check runs only after every other check has passed, so a QSO rejected
                // earlier never reaches it.
                if (!excludeRecord && utils.WorkedCallsignOrMemberMaxOncePerDay2024(callsign, startTime, -1))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.");
                    excludeRecord = true;
                }

                if (!excludeRecord)
                {
                    // Each accepted QSO scores one point; its comments record the entry's
                    // category, not the text of the QSO's own comment.
                    int points = 1;
                    string comments = "AYD " + ((entryCategory == EntryCategory.FieldStation) ? fieldValue : homeValue);

                    FistsAwardQso fistsAwardQso = new FistsAwardQso( callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign,
                                                                     rstRcvd, rstSent, 0, 0, name, qth, -1, string.Empty, string.Empty, -1, 0, string.Empty, comments,
                                                                     stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null)
                    {
                        Points = points
                    };

                    myCalls.AddCallsign(fistsAwardQso);
                    qsoList.Add(fistsAwardQso);
                }
            }
        }
    }
}
