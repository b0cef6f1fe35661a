/*
 * Scores a WRSF log. Convert takes the rows in the activity's first session, sorted by time on,
 * and feeds each one to ConvertRecord. ConvertRecord filters each row, applies a 100-minute
 * operating window and a one-QSO-per-operator rule, and records accepted QSOs at one point each.
 * The window opens at the first frequency-valid QSO whose comment carries the WRSF marker, so
 * ascending time order is required. The accepted QSOs and distinct base callsigns gathered in the
 * fields become the result set.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace QuavaVan.FistsActivities {

    class WinRogerSoFarConverter_2024 : WinRogerSoFarConverter
    {
        private readonly Utilities utils = new Utilities();
        /// <summary>
        /// Used as a set of base callsigns. The values are never read; only Count is reported.
        /// </summary>
        private readonly Dictionary<string, int> uniqueCallsigns = new Dictionary<string, int>(256);

        private readonly List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        private ActivityCore.TransmittedCallsignList myCalls;

        /// <summary>
        /// Both stay at MinValue until a WRSF-marked QSO opens the window. Until then every QSO
        /// falls after periodEnd and is rejected.
        /// </summary>
        private DateTime periodStart = DateTime.MinValue;
        private DateTime periodEnd = DateTime.MinValue;

        public override void Convert(
            Callsign entrantCallsign,
            LogbookDataSet.LOGBOOKDataTable tbl,
            FISTSLogConv.SourceDetails sourceDetails,
            MessageReporting reporter,
            int monthNumber,
            int monthNumberNext,
            string monthName,
            int yearNumber,
            int yearNumberNext,
            bool includeYearInDates,
            FistsActivity activity,
            out FistsActivityResultSet results
            )
        {
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();
            DateTime sessionStart = activity.Sessions[0].Start;
            DateTime sessionEnd = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;
            
            if (tbl != null)
            {
                string filter = activity.GetRowFilter2016(sessionStart, sessionEnd);
                string sort = "COL_TIME_ON ASC";
                // Ascending time order matters here: the window opens at the earliest WRSF-marked
                // QSO, and the once-per-operator check keeps the earliest contact.
                DataView dv = new DataView(tbl, filter, sort, DataViewRowState.CurrentRows);

                // Import the found ADIF rows into our buffer
                foreach (DataRowView dr in dv)
                {
                    LogbookDataSet.LOGBOOKRow source = (LogbookDataSet.LOGBOOKRow)dr.Row;
                    Utilities.RemoveNulls(source);

                    DateTime loggedStart = source.COL_TIME_ON;
                    Callsign c = Callsign.GetCallsign(source.COL_CALL);
                    string band = source.COL_BAND;
                    double freq = source.COL_FREQ;
                    bool qsoComplete = Utilities.GetQsoComplete(source.COL_QSO_COMPLETE);
                    string operater = source.COL_OPERATOR;
                    string stationCallsign = source.COL_STATION_CALLSIGN;
                    string ownerCallsign = source.COL_OWNER_CALLSIGN;
                    string propMode = source.COL_PROP_MODE;
                    string comment = Utilities.CombineCommentFields(source);

                    ConvertRecord(
                        loggedStart,
                        c,
                        band,
                        freq,
                        qsoComplete,
                        operater,
                        ownerCallsign,
                        stationCallsign,
                        propMode,
                        comment,
                        reporter
                        );
                } // next
            }
            else
            {
                results = null;
                throw new ApplicationException("WinRogerSoFarConverter_2023.Convert: No data table supplied");
            }

            results = new FistsActivityResultSet(
                ActivityClass.FistsActivity,
                activity.Title,
                $"{monthName} {yearNumber.ToString()}",
                activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                new DateTime(yearNumber, monthNumber, 1),
                myCalls,
                sourceDetails)
            {
                LastEntryDate = lastEntryDate
            };
            results.Results.Add(new FistsActivityResult(qsoList));
            // Reports how many distinct base callsigns were accepted.
            results.SetDetail(Details.UniqueCallsignCount, uniqueCallsigns.Count);

            reporter.CombineMessages(false);
        }

        // Convert individual log record

        public void ConvertRecord(
            DateTime startTime,
            Callsign callsign,
            string band,
            double freq,
            bool qsoComplete,
            string operater,
            string ownerCallsign,
            string stationCallsign,
            string propMode,
            string comment,
            MessageReporting reporter
            )
        {
            const int pointsWrsf = 1;
            bool invalidQso = false;

            // Extract values from any comment
            QsoCommentValues commentDetails = new QsoCommentValues(comment, false);

            // The input flag is false, so only completeness, propagation mode and the callsign
            // decide this result.
            invalidQso = Utilities.IsQsoToIgnore(invalidQso, qsoComplete, propMode, callsign);

            if (!invalidQso)
            {
                // Invalid frequency?
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out string freqMessage))
                {
                    reporter.AddGeneral(startTime, callsign, freqMessage);
                    invalidQso = true;
                }

                if (!invalidQso)
                {
                    // Drops the whole seconds, so 10:05:47 becomes 10:05:00. The window test, the
                    // worked check and the stored QSO all use this truncated time.
                    startTime = startTime.AddSeconds(-startTime.Second);

                    // Only the first marked QSO sets the window; later QSOs need not carry the
                    // marker. For example, a first marker at 10:05 gives a window of 10:05 to
                    // 11:45 inclusive, so a QSO at 11:45 counts and one at 11:46 does not.
                    if (commentDetails.Wrsf && periodStart == DateTime.MinValue)
                    {
                        periodStart = startTime;
                        periodEnd = startTime.AddMinutes(100);
                        Logger.Log("WinRogerSoFarConverter_2024.ConvertRecord", $"periodStart {periodStart:yyyy/MM/dd HH:mm:ss}, periodEnd {periodEnd:yyyy/MM/dd HH:mm:ss}");
                    }
                    if (startTime < periodStart || startTime > periodEnd)
                    {
                        // QSOs outside the window are dropped without any report message.
                        invalidQso = true;
                    }
                }

                // Operator worked?
                if (!invalidQso && this.utils.WorkedMaxOnce2024(callsign))
                {
                    // Once utils has recorded this callsign, every later QSO with it is reported
                    // and dropped, so only the earliest one survives.
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO with an operator is allowed.");
                    invalidQso = true;
                }

                if (!invalidQso)
                {
                    int points = pointsWrsf;

                    if (!uniqueCallsigns.ContainsKey(callsign.BaseCallsign))
                    {
                        // Adds the base callsign only if it is new; the value 0 is just a
                        // placeholder.
                        uniqueCallsigns.Add(callsign.BaseCallsign, 0);
                    }

                    FistsAwardQso q = new FistsAwardQso(
                        callsign,
                        startTime,
                        startTime,
                        TimeSpan.Zero,
                        band,
                        freq,
                        callsign,
                        string.Empty,
                        string.Empty,
                        (double)0,
                        (double)0,
                        string.Empty,
                        string.Empty,
                        -1,
                        string.Empty,
                        string.Empty,
                        -1,
                        0,
                        string.Empty,
                        QsoCommentValues.WrsfKey,
                        stationCallsign,
                        operater,
                        ownerCallsign,
                        string.Empty,
                        string.Empty,
                        0,
                        null
                        );
                    // Every accepted QSO scores pointsWrsf, which is one point.
                    q.Points = points;
                    // Accepted QSOs are also added to the transmitted callsign list that goes into
                    // the result.
                    myCalls.AddCallsign(q);

                    qsoList.Add(q);
                }
            }
        } // ConvertRecord
    }

}
