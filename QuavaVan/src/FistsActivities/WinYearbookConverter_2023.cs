/*
 * Scores a yearbook activity log by RSGB member number. Convert takes the first session's rows in
 * time order and passes each one to ConvertRecord. ConvertRecord requires an RSGB number in the
 * comment, rejects club and special event stations and allows one QSO per day. Each accepted QSO
 * scores one point. The accepted QSOs and distinct base callsigns collected in the fields become
 * the result set and its UniqueCallsignCount detail.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace QuavaVan.FistsActivities {

    class WinYearbookConverter_2023 : WinYearbookConverter
    {
        private Utilities utils = new Utilities();
        /// <summary>
        /// Used as a set of base callsigns; only its Count reaches the result.
        /// </summary>
        private Dictionary<string, int> uniqueCallsigns = new Dictionary<string, int>(256);
        private FistsLookup.Chapter entrantChapter = FistsLookup.Chapter.None;
        private FistsActivity.ExchangeDetails exchange;

        /// <summary>
        /// Accepted QSOs in time order; Convert wraps them in the result.
        /// </summary>
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        private ActivityCore.TransmittedCallsignList myCalls;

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
            // Seeded with the entrant's callsign; ConvertRecord adds each accepted QSO to it.
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
             
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();
            DateTime sessionStart = activity.Sessions[0].Start;
            DateTime sessionEnd = activity.Sessions[0].End;

            this.entrantChapter = entrantCallsign.FistsChapter;

            reporter.Title = "Report on " + activity.Title;
            this.exchange = activity.Exchange;

            if (tbl != null)
            {
                string filter = activity.GetRowFilter2016(sessionStart, sessionEnd);
                string sort = "COL_TIME_ON ASC";
                // Time order matters because the once-per-day check keeps the first QSO it sees.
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
                // A null table stops the run with an exception.
                throw new ApplicationException("WinYearbookConverter_2023.Convert: No data table supplied");
            }

            results = new FistsActivityResultSet(
                ActivityClass.FistsActivity,
                activity.Title,
                $"{monthName} {yearNumber.ToString()}",
                activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                new DateTime(yearNumber, monthNumber, 1),
                myCalls,
                sourceDetails
                );

            results.LastEntryDate = lastEntryDate;
            results.Results.Add(new FistsActivityResult(qsoList));
            // Reports the number of distinct base callsigns that had at least one accepted QSO.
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
                    // Frequency is passed by ref, so the QSO stores the value the validator
                    // leaves.
                    reporter.AddGeneral(startTime, callsign, freqMessage);
                    invalidQso = true;
                }

                // Stays -1 until a number is parsed; only positive numbers get past the checks
                // below.
                int memberNo = -1;
                if (!invalidQso)
                {
                    string? s = commentDetails.Rsgb;
                    if (string.IsNullOrEmpty(s))
                    {
                        // A missing RSGB number drops the QSO silently, with no message.
                        invalidQso = true;
                    }
                    else
                    {
                        // TryParse leaves 0 when it fails, so both "12a" and "-5" reach the
                        // rejection message below.
                        int.TryParse(s, out memberNo);
                        if (memberNo <= 0)
                        {
                            reporter.AddGeneral(startTime, callsign, $"QSO ignored: Invalid RSGB member number \"{s}\"");
                            invalidQso = true;
                        }
                    }
                }

                if (!invalidQso)
                {
                    // Invalid if this is a club station
                    if (callsign.IsFistsClub || callsign.IsUkClub)
                    {
                        // FISTS club stations and UK club stations are both rejected with a
                        // message.
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Club stations are not allowed");
                        invalidQso = true;
                    }
                    else if (callsign.IsUkSpecialEvent)
                    {
                        // UK special event stations are checked only for callsigns that are not
                        // already rejected as clubs.
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Special Event stations are not allowed");
                        invalidQso = true;
                    }
                }

                // The per-day check receives 0 in place of the RSGB number. Later QSOs the same
                // day are reported and dropped.
                if (!invalidQso && this.utils.WorkedCallsignOrMemberMaxOncePerDay2022(callsign, 0, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.");
                    invalidQso = true;
                }

                if (!invalidQso)
                {
                    // Every accepted QSO scores one point, whatever the member number.
                    int points = 1;

                    // Count unique callsigns
                    if (!uniqueCallsigns.ContainsKey(callsign.BaseCallsign))
                    {
                        // Adds the base callsign only if it is new; the value is a placeholder.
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
                        0,
                        0,
                        string.Empty,
                        string.Empty,
                        -1,
                        string.Empty,
                        string.Empty,
                        memberNo,
                        0,
                        string.Empty,
                        $"RSGB {memberNo.ToString("#########0")}",
                        stationCallsign,
                        operater,
                        ownerCallsign,
                        string.Empty,
                        string.Empty,
                        0,
                        null
                        );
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
