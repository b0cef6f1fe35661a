/*
 * Scores a logbook for this activity. Convert filters the table to the first session's time
 * window, walks the rows in time-on order and passes each row's fields to ConvertRecord.
 * ConvertRecord drops QSOs that fail its checks and appends accepted ones to qsoList and myCalls.
 * Convert then wraps qsoList in a single result and either combines the reporter's messages or
 * reports the no-QSOs text. State lives in fields, and Convert does not clear qsoList.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Data;

namespace QuavaVan.FistsActivities
{
    class BonfireNightValvesConverter_2024 : BonfireNightValvesConverter
    {
        private readonly Utilities utils = new Utilities();
        private readonly List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        /// <summary>
        /// Set by Convert and read by ConvertRecord, so ConvertRecord relies on Convert having set
        /// it and myCalls first.
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;
        private ActivityCore.TransmittedCallsignList myCalls;

        public BonfireNightValvesConverter_2024()
        {
        }

        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            reporter.DisplayMissingMemberNumberList = false;

            // myCalls is rebuilt on each Convert call, unlike qsoList.
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // Only the first session is used for the date window and for the entry date copied
            // into LastEntryDate.
            DateTime entryDate = activity.Sessions[0].GetLastEntryDate();
            DateTime firstDate = activity.Sessions[0].Start;

            DateTime lastDate = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;

            if (tbl != null)
            {
                string rowFilter = activity.GetRowFilter2016(firstDate, lastDate);
                string sortOrder = "COL_TIME_ON ASC";

                // Rows reach ConvertRecord in time-on order, which is the order in which the
                // per-day check through the shared utils instance sees them.
                DataView dv = new DataView(tbl, rowFilter, sortOrder, DataViewRowState.CurrentRows);

                foreach (DataRowView rv in dv)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)rv.Row;
                    // Runs before the typed column reads below, which throw on DBNull values.
                    QuavaVan.Utilities.RemoveNulls(row);
                    DateTime startTime = row.COL_TIME_ON;
                    Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
                    string name = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string state = row.COL_STATE;
                    string band = row.COL_BAND;
                    double freq = row.COL_FREQ;
                    string rstRcvd = row.COL_RST_RCVD;
                    string rstSent = row.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string operater = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsigns = row.COL_OWNER_CALLSIGN;
                    string propMode = row.COL_PROP_MODE;
                    string comment = Utilities.CombineCommentFields(row);
                    ConvertRecord(startTime, callsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, operater, ownerCallsigns, stationCallsign, propMode, comment, reporter);
                }
            }
            else
            {
                // The reporter title has already been set when this is thrown.
                throw new System.ApplicationException("BonfireNightValvesConverter_2024.Convert: No data table supplied");
            }

            // The period label is month name then year, e.g. "November 2024", and the start date
            // is the first day of that month.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Format("{0} {1}", monthName, yearNumber), activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), myCalls, sourceDetails)
                          {
                              LastEntryDate = entryDate
                          };

            // Add result set
            results.Results.Add(new FistsActivityResult(qsoList));

            // The no-QSOs text is reported only when nothing was accepted and no messages were
            // raised, and only if that text is non-empty.
            if (qsoList.Count > 0 || reporter.HasMessages)
            {
                reporter.CombineMessages(false);
            }
            else
            {
                string message = activity.NoQsosFoundText(yearNumber, monthNumber);

                if (!string.IsNullOrEmpty(message))
                {
                    reporter.ReportMessage(message);
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order and each one runs only while ignoreQso is still false; a
        /// rejection stops the later checks.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq, string rstRcvd, string rstSent, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, string propMode, string comment, MessageReporting reporter)
        {
            QsoCommentValues commentValues = new QsoCommentValues(comment, true);

            // Excluded or incomplete QSOs are dropped without a message.
            var ignoreQso = Utilities.IsQsoToIgnore(commentValues.FistsActivitiesExclude, qsoComplete, propMode, callsign);

            if (!ignoreQso)
            {
                // QSOs whose comment lacks the BNV marker are also dropped without a message.
                ignoreQso = !commentValues.Bnv;

                if (!ignoreQso)
                {
                    // A frequency that fails validation is reported with the text it returns, and
                    // the QSO is dropped.
                    if (!Utilities.ValidateFreqWithMessage(band, ref freq, out var freqValid))
                    {
                        reporter.AddGeneral(startTime, callsign, freqValid);
                        ignoreQso = true;
                    }
                }

                // Only 1 or 4 points are accepted; for example "BNV 2" is rejected and the message
                // quotes the points text as written.
                var points = commentValues.GetBnvPoints(out var pointsStr);
                if (!ignoreQso && points != 1 && points != 4)
                {
                    ignoreQso = true;
                    reporter.AddGeneral(startTime, callsign, $"QSO ignored: \"BNV {pointsStr}\" - BNV must be followed by a space and the number of points (1 or 4)");
                }

                if (!ignoreQso)
                {
                    // Blank name or QTH fields are filled from the comment; if QTH is still blank
                    // the state is used, so an empty QTH with state "Ohio" becomes "Ohio".
                    if (name.Length == 0)
                    {
                        name = commentValues.Name;
                    }

                    if (qth.Length == 0)
                    {
                        qth = commentValues.Qth;
                    }

                    if (qth.Length == 0 && state.Length != 0)
                    {
                        qth = state;
                    }
                    // Any non-empty error text rejects the QSO and is reported.
                    var exchangeError = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
                    if (exchangeError.Length != 0)
                    {
                        ignoreQso = true;
                        reporter.AddGeneral(startTime, callsign, $"QSO ignored: {exchangeError}");
                    }
                }

                // A multipart name only raises a warning; the QSO is still accepted.
                if (!ignoreQso && ActivityCore.IsMultipartName(name))
                {
                    reporter.AddMultipartNameWarningOnce(startTime, callsign, name);
                }

                // This check runs last, so only QSOs that passed every other check are offered to
                // it.
                if (!ignoreQso && utils.WorkedCallsignOrMemberMaxOncePerDay2024(callsign, startTime, -1))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.");
                    ignoreQso = true;
                }

                if (!ignoreQso)
                {
                    // Start and end times are the same with a zero duration, and the comment is
                    // rebuilt as "BNV" plus the points, e.g. "BNV 4".
                    var record = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign, rstRcvd, rstSent, 0, 0, name, qth, -1, string.Empty, string.Empty, -1, 0, string.Empty, $"BNV {points}", stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null)
                                   {
                                       Points = points
                                   };

                    // Each accepted QSO goes into both collections, which Convert later places in
                    // the result set.
                    myCalls.AddCallsign(record);
                    qsoList.Add(record);
                }
            }
        }
    }
}
