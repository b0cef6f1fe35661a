/*
 * Turns a logbook table into a FISTS activity result set for a Monday-to-Friday EuCW QRS week.
 * Convert filters the table to the first session's time range, sorts it by start time and passes
 * each row to ConvertRecord. ConvertRecord runs a chain of checks and stores each accepted QSO in
 * instance fields: the QSO list, the transmitted-callsign list and a sorted set of worked
 * callsigns. Convert must run first, because it sets myCalls and exchange, which ConvertRecord
 * reads. When the loop ends, Convert packages the collected fields into the results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

namespace QuavaVan.FistsActivities
{
    internal class EucwQrsWeekConverter_2024 : EucwQrsWeekConverter
    {

        /// <summary>
        /// The shortest duration allowed when a QSO's rounded start and end times differ.
        /// </summary>
        private readonly TimeSpan FiveMinutes = new TimeSpan(0, 5, 0);
        /// <summary>
        /// Kept for the life of the converter, so every ConvertRecord call uses the same instance
        /// for the once-per-band-per-day check.
        /// </summary>
        private Utilities utils = new Utilities();
        /// <summary>
        /// Assigned in Convert from the activity and passed to ValidateExchange for each record.
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;
        private int yearNumber = 0;
        /// <summary>
        /// Replaced with a new list built from the entrant's callsign on each Convert call; each
        /// accepted QSO is added to it.
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls;
        /// <summary>
        /// Filled by ConvertRecord and not cleared by Convert; 100 is only the starting capacity.
        /// </summary>
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        /// <summary>
        /// Both the key and the value are the callsign string, so this acts as a set of accepted
        /// callsigns ordered by the default string comparer.
        /// </summary>
        private SortedDictionary<string, string> mostReadableMorseCallsigns = new SortedDictionary<string, string>();

        public override void Convert(
            Callsign entrantCallsign,
            LogbookDataSet.LOGBOOKDataTable tbl,
            MessageReporting reporter,
            int monthNumber,
            int monthNumberNext,
            String monthName,
            int yearNumber,
            int yearNumberNext,
            bool includeYearInDates,
            FistsActivity activity,
            out FistsActivityResultSet results)
        {
            this.myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            // Only the first session is used; its start and end bound the row filter.
            DateTime periodStart = activity.Sessions[0].Start;
            DateTime periodEnd = activity.Sessions[0].End;
            DateTime lastDateTime = activity.Sessions[0].GetLastEntryDate();

            // The EuCW QRS week runs from Monday to Friday.

            Debug.Assert(periodStart.DayOfWeek == DayOfWeek.Monday, "Invalid EuCW QRS Week first day");
            // These asserts only run in debug builds; release builds accept any start or end day.
            Debug.Assert(periodEnd.DayOfWeek == DayOfWeek.Friday, "Invalid EuCW QRS Week last day");

            reporter.Title = "Report on " + activity.Title;
            this.exchange = activity.Exchange;
            this.yearNumber = yearNumber;

            if (tbl != null)
            {
                // Builds the DataView filter expression that keeps only rows inside the period.
                string rowFilter = activity.GetRowFilter2015(periodStart, periodEnd, false);
                // Ascending start time makes rows reach ConvertRecord in time order, which decides
                // which of several same-band, same-day contacts is checked first.
                string sort = "COL_TIME_ON ASC";

                // Get View with only rows within activity periods

                DataView adiView = new DataView(tbl, rowFilter, sort, DataViewRowState.CurrentRows);
                foreach (DataRowView dataView in adiView)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)dataView.Row;
                    // Runs before the typed column properties are read, because those properties
                    // throw on DBNull values.
                    Utilities.RemoveNulls(row);

                    DateTime startTime = row.COL_TIME_ON;
                    DateTime endTime = row.COL_TIME_OFF;
                    Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
                    string rstSent = row.COL_RST_SENT.Trim();
                    string rstRcvd = row.COL_RST_RCVD.Trim();
                    string band = row.COL_BAND;
                    string name = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string state = row.COL_STATE;
                    double freq = row.COL_FREQ;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string operater = row.COL_OPERATOR;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
                    string mode = row.COL_MODE;
                    int srx = row.COL_SRX;
                    int stx = row.COL_STX; 
                    string propMode = row.COL_PROP_MODE;
                    // The combined comment is parsed later for an exclusion flag and for a
                    // fallback name and QTH.
                    string comment = Utilities.CombineCommentFields(row);
                    ConvertRecord(
                        startTime,
                        endTime,
                        callsign, rstSent, rstRcvd, band, name, qth, state, freq, qsoComplete, operater, ownerCallsign,
                        stationCallsign, fistsMemberNo, mode, srx, stx, propMode, comment, reporter);
                }

            }
            else
            {
                // The out parameter is set before the exception, so it is never left unassigned.
                results = null;
                throw new ApplicationException("EucwQrsPartyConverter.Convert: No data table supplied");
            }

            // The results are dated to the first day of the given month and year.
            results = new FistsActivityResultSet(
                ActivityClass.FistsActivity,
                activity.Title,
                yearNumber.ToString(),
                activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                new DateTime(yearNumber, monthNumber, 1),
                myCalls);
            results.SetDetail(Details.Club,
                entrantCallsign.IsCurrentFistsMember ? "FISTS CW Club" : String.Empty);

            results.SetDetail(Details.MemberNo,
                entrantCallsign.IsCurrentFistsMember ? entrantCallsign.FistsMemberNo.ToString() : String.Empty);

            // The array has a leading empty entry followed by the keys in sorted order; for
            // example, two accepted callsigns A and B give { "", "A", "B" }.
            String[] readableCallsigns = new String[mostReadableMorseCallsigns == null ? 1 : mostReadableMorseCallsigns.Keys.Count + 1];
            int index = 0;
            readableCallsigns[index++] = String.Empty;
            if (mostReadableMorseCallsigns != null)
            {
                foreach (string readableCallsign in mostReadableMorseCallsigns.Keys)
                {
                    readableCallsigns[index++] = readableCallsign;
                }
            }

            results.SetDetail(Details.MostReadAbleMorseCallsigns, readableCallsigns);

            results.LastEntryDate = lastDateTime;
            // All accepted QSOs go into one result entry.
            results.Results.Add(new FistsActivityResult(this.qsoList));
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Checks a single log record and, if it passes, adds it to qsoList and myCalls; reasons
        /// for rejection or warnings go to the reporter.
        /// </summary>
        public void ConvertRecord(
            DateTime startTime,
            DateTime endTime,
            Callsign callsign,
            String rstSent,
            String rstRcvd,
            String band,
            String name,
            String qth,
            String state, // Unchecked
            double freq,
            bool qsoComplete,
            String operater,
            String ownerCallsign,
            String stationCallsign,
            int fistsMemberNo,
            String mode, // Unchecked
            int srx,
            int stx,
            String propMode,
            String comment,
            MessageReporting reporter)
        {
            bool qsoIsIgnored = false;

            QsoCommentValues qsoCommentFields = new QsoCommentValues(comment, false);
            // The comment may mark the QSO as excluded; the checks on the next line are OR'ed into
            // that flag.
            Utilities.ExtractEucwQrsWeekExcludeFromComment(comment, out qsoIsIgnored);
            qsoIsIgnored = qsoIsIgnored || qsoComplete == false || (Utilities.IsAcceptablePropMode(propMode) == false) || callsign.IsCallsignCQ;

            // A serial number sent or received in either direction excludes the QSO without a
            // message.
            if (srx > 0 || stx > 0)
            {
                qsoIsIgnored = true; // Used to log the exchange sent/received.
            }

            if (!qsoIsIgnored)
            {
                String reasonString;
                // Band is used for checking duplicates etc. so we need to validate it at the beginning of the checks        
                if (false == Utilities.ValidateBandWithMessage(freq, ref band, out reasonString))
                {
                    // ValidateBandWithMessage may correct band through ref, and the later
                    // duplicate check uses that corrected value.
                    reporter.AddGeneral(startTime, callsign, reasonString);
                    qsoIsIgnored = true;
                }

                if (!qsoIsIgnored)
                {
                    // The Name has already been removed from the Comment, and if necessary the 
                    // QTH has been extracted and also removed from the comment.

                    if (name.Length == 0)
                        name = qsoCommentFields.Name;

                    // QTH falls back first to the comment's QTH, then to the state field.
                    if (qth.Length == 0)
                        qth = qsoCommentFields.Qth;

                    if (qth.Length == 0 && state.Length != 0)
                        qth = state;

                    // An empty return means the exchange passed; any other text is the reason for
                    // rejection.
                    string failReason = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, String.Empty, String.Empty);
                    if (failReason.Length > 0)
                    {
                        qsoIsIgnored = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + failReason);
                    }
                }

                if (!qsoIsIgnored)
                {
                    //Adjust time to nearest minute.
                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
                    // Both times are cut to the whole minute, not rounded. For example, 10:00:59
                    // to 10:05:01 becomes 10:00 to 10:05, which is 5 minutes and accepted, while
                    // 10:00:01 to 10:04:59 becomes 10:00 to 10:04 and is rejected.
                    endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

                    if (startTime != endTime)
                    {
                        // A zero duration is acceptable - at least one other allows this
                        // and this is likely to be caused by end-time not being set
                        // because we don't know whether the other station has ended the call.

                        if (endTime - startTime < FiveMinutes)
                        {
                            reporter.AddGeneral(startTime, callsign, "QSO ignored: duration is less than 5 minutes");
                            qsoIsIgnored = true;
                        }
                    }
                }

                if (!qsoIsIgnored)
                {
                    // This is only a warning: a long name does not set qsoIsIgnored.
                    if (name.Trim().Length > 12)
                    {
                        reporter.AddGeneral(startTime, callsign, String.Format(
                            "Name '{0}' is very long - the adjudicator may reject the QSO",
                            name.Trim()));
                    }
                }

                // Check logging rules

                if (!qsoIsIgnored && utils.WorkedMaxOncePerBandPerDay2022(callsign, band, startTime))
                {
                    // This check runs last, so only QSOs that passed every earlier check are
                    // compared.
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Already worked once on " + band + " on " + startTime.ToString("yyyy/MM/dd"));
                    qsoIsIgnored = true;
                }

                // Valid record
                if (!qsoIsIgnored)
                {
                    // A callsign worked several times, for example on different bands or days, is
                    // added only once.
                    if (mostReadableMorseCallsigns.ContainsKey(callsign.ToString()) == false)
                    {
                        mostReadableMorseCallsigns[callsign.ToString()] = callsign.ToString();
                    }

                    // The stored record uses startTime as both its start and end time, with a zero
                    // duration, whatever the logged end time was.
                    FistsAwardQso qsoRec = new FistsAwardQso(callsign,
                                             startTime, startTime,
                                             TimeSpan.Zero,
                                             band, 0.0,
                                             callsign, rstRcvd, rstSent, 0.0, 0.0, name, qth, 0, string.Empty,
                                             state, 0, 0,
                                             string.Empty, string.Empty,
                                             stationCallsign, operater, ownerCallsign, string.Empty, mode, 0,
                                             null);
                    myCalls.AddCallsign(qsoRec);
                    // Only records that reach this point are counted in the results.
                    qsoList.Add(qsoRec);
                }
            }
        }
    }
}
