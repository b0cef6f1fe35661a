/*
 * Scores a Winter Warmer log. Convert takes the first session's rows sorted by time on and hands
 * each one to ConvertRecord. ConvertRecord checks the FISTS member number, the frequency, the
 * exchange and the one-QSO-per-day rule before scoring. Points come from
 * Utilities.FistsPoints_1_3_5_8 and are doubled for members in a chapter other than the entrant's.
 * Convert caches the entrant's chapter and the exchange rules before the loop. The accepted QSOs,
 * transmitted callsigns and distinct base callsigns gathered in the fields become the result set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static QuavaVan.FistsLookup;

namespace QuavaVan.FistsActivities {

    class WinterWarmerConverter_2023 : WinterWarmerConverter
    {
        // Main method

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

            // Only the first session is used: it bounds the row filter and supplies the last entry
            // date for the result.
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();
            DateTime sessionStart = activity.Sessions[0].Start;
            DateTime sessionEnd = activity.Sessions[0].End;

            // Cached for ConvertRecord, which doubles member points when the worked chapter
            // differs from this one.
            this.entrantChapter = entrantCallsign.FistsChapter;

            reporter.Title = "Report on " + activity.Title;
            // Cached because ConvertRecord checks the name, QTH and reports of every QSO against
            // these exchange rules.
            this.exchange = activity.Exchange;

            if (tbl != null)
            {
                string filter = activity.GetRowFilter2016(sessionStart, sessionEnd);
                string sort = "COL_TIME_ON ASC";
                // Ascending time order makes the once-per-day check keep each day's earliest QSO.
                DataView dv = new DataView(tbl, filter, sort, DataViewRowState.CurrentRows);

                // Import the found ADIF rows into our buffer
                foreach (DataRowView dr in dv)
                {
                    LogbookDataSet.LOGBOOKRow source = (LogbookDataSet.LOGBOOKRow)dr.Row;
                    // Runs before any column is read. The name is trimmed here and length-tested
                    // later, so it must not be null after this call.
                    Utilities.RemoveNulls(source);

                    DateTime loggedStart = source.COL_TIME_ON;
                    Callsign c = Callsign.GetCallsign(source.COL_CALL);
                    string name = source.COL_NAME.Trim();
                    string qth = source.COL_QTH;
                    string state = source.COL_STATE;
                    string band = source.COL_BAND;
                    double freq = source.COL_FREQ;
                    string rstRcvd = source.COL_RST_RCVD;
                    string rstSent = source.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(source.COL_QSO_COMPLETE);
                    string operater = source.COL_OPERATOR;
                    string stationCallsign = source.COL_STATION_CALLSIGN;
                    string ownerCallsign = source.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = source.COL_FISTS;
                    string gridsquare = source.COL_GRIDSQUARE;
                    string propMode = source.COL_PROP_MODE;
                    // All comment columns are merged into one string, parsed in ConvertRecord for
                    // the member number, name and QTH.
                    string comment = Utilities.CombineCommentFields(source);

                    ConvertRecord(
                        loggedStart,
                        c,
                        name,
                        qth,
                        state,
                        band,
                        freq,
                        rstRcvd,
                        rstSent,
                        qsoComplete,
                        operater,
                        ownerCallsign,
                        stationCallsign,
                        fistsMemberNo,
                        propMode,
                        comment,
                        reporter
                        );
                } // next
            }
            else
            {
                results = null;
                // A null table stops the run with an exception, and no result set is built.
                throw new ApplicationException("WinterWarmerConverter_2023.Convert: No data table supplied");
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
            // Reports how many distinct base callsigns had at least one accepted QSO.
            results.SetDetail(Details.UniqueCallsignCount, uniqueCallsigns.Count);

            reporter.CombineMessages(false);
        }

        // Convert individual log record

        public void ConvertRecord(
            DateTime startTime,
            Callsign callsign,
            string name,
            string qth,
            string state,
            string band,
            double freq,
            string rstRcvd,
            string rstSent,
            bool qsoComplete,
            string operater,
            string ownerCallsign,
            string stationCallsign,
            int fistsMemberNo,
            string propMode,
            string comment,
            MessageReporting reporter
            )
        {
            int memberNo;
            bool invalidQso;

            // Extract values from any comment
            QsoCommentValues commentDetails = new QsoCommentValues(comment, false);

            // Yields the member number, from the FISTS column or the comment, plus an initial
            // invalid flag.
            Utilities.ExtractFistsFromComment2016(commentDetails, fistsMemberNo, out memberNo, out invalidQso);

            // Adds three more rejections to that flag: incomplete QSOs, unaccepted propagation
            // modes and callsigns flagged as CQ.
            invalidQso =
                invalidQso
                || qsoComplete == false
                || !Utilities.IsAcceptablePropMode(propMode)
                || callsign.IsCallsignCQ
                ;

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

                if (!invalidQso)
                {
                    // Overwrites invalidQso with its own verdict; it is reached only while the QSO
                    // is still valid.
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, memberNo, reporter, out invalidQso);
                }

                if (!invalidQso)
                {
                    // Name and QTH fall back to the comment values, and QTH then falls back to the
                    // state column, before the exchange is checked.
                    if (name.Length == 0)
                    {
                        name = commentDetails.Name;
                    }
                    if (qth.Length == 0)
                    {
                        qth = commentDetails.Qth;
                    }
                    if (qth.Length == 0 && state.Length != 0)
                    {
                        qth = state;
                    }

                    // Missing RS share or name or QTH is an error
                    string msg = ActivityCore.ValidateExchange(this.exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
                    if (msg.Length != 0)
                    {
                        invalidQso = true;
                        reporter.AddGeneral(startTime, callsign, $"QSO ignored: {msg}");
                    }
                }

                // Keeps the first QSO of a day with a given callsign or member number; later QSOs
                // that day are reported and dropped.
                if (!invalidQso && this.utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, memberNo, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.");
                    invalidQso = true;
                }

                if (!invalidQso)
                {
                    // Base points depend on the callsign and member number; the exact values are
                    // set in Utilities.FistsPoints_1_3_5_8.
                    int points = Utilities.FistsPoints_1_3_5_8(callsign, memberNo);

                    Chapter chapter = callsign.FistsChapter;
                    string explain = string.Empty;

                    // Count unique callsigns
                    if (!uniqueCallsigns.ContainsKey(callsign.BaseCallsign))
                    {
                        // Adds the base callsign only if it is new; the value 0 is just a
                        // placeholder.
                        uniqueCallsigns.Add(callsign.BaseCallsign, 0);
                    }

                    // Doubling and the chapter label apply only to members. A non-member keeps its
                    // base points and an empty Explain.
                    if (memberNo > 0)
                    {
                        // Both chapters must be known and different; for example, an EU entrant
                        // working an NA member gets the base points doubled.
                        if (this.entrantChapter != Chapter.None && chapter != Chapter.None && chapter != this.entrantChapter)
                        {
                            points *= 2;
                        }

                        // Individual chapter
                        switch (chapter)
                        {
                            case Chapter.EU:
                                explain = "Europe";
                                break;

                            case Chapter.NA:
                                explain = "Americas";
                                break;

                            case Chapter.DU:
                                explain = "Down Under";
                                break;

                            case Chapter.EA:
                                explain = "East Asia";
                                break;

                            default:
                                // Chapter.None and any other value leave Explain empty.
                                explain = string.Empty;
                                break;
                        }
                    }

                    FistsAwardQso q = new FistsAwardQso(
                        callsign,
                        startTime,
                        startTime,
                        TimeSpan.Zero,
                        band,
                        freq,
                        callsign,
                        rstRcvd,
                        rstSent,
                        0.0,
                        0.0,
                        name,
                        qth,
                        -1,
                        string.Empty,
                        state,
                        memberNo,
                        0,
                        string.Empty,
                        string.Empty,
                        stationCallsign,
                        operater,
                        ownerCallsign,
                        string.Empty,
                        string.Empty,
                        0,
                        null
                        );
                    // Explain carries the chapter name chosen above, or an empty string.
                    q.Explain = explain;
                    q.Points = points;
                    // Accepted QSOs are also added to the transmitted callsign list that goes into
                    // the result.
                    myCalls.AddCallsign(q);

                    qsoList.Add(q);
                }
            }
        } // ConvertRecord

        // Fields

        Utilities utils = new Utilities();
        /// <summary>
        /// Used as a set of base callsigns; only its Count reaches the result.
        /// </summary>
        Dictionary<string, int> uniqueCallsigns = new Dictionary<string, int>(256);
        /// <summary>
        /// Stays None until Convert copies in the entrant's chapter. While it is None, no QSO is
        /// doubled.
        /// </summary>
        FistsLookup.Chapter entrantChapter = FistsLookup.Chapter.None;
        FistsActivity.ExchangeDetails exchange;

        /// <summary>
        /// Accepted QSOs in time order; ConvertRecord appends to it and Convert wraps it in the
        /// result.
        /// </summary>
        List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        ActivityCore.TransmittedCallsignList myCalls;
    }

}
