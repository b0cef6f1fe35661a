/*
 * Scores a member's logbook for a monthly Top Gun activity. Convert takes the log rows inside the
 * activity's first session, sorted by time on, and hands each one to ConvertRecord, which
 * validates it, awards points and appends it to qsoList. The instance fields carry state between
 * these calls, so Convert must set entrantChapter and exchange before the loop. The once-per-day
 * check in utils and the atLeastOneMyRigRoosterQso flag both depend on rows arriving in time
 * order. After the loop, Convert settles the entry category, wraps qsoList in a
 * FistsActivityResultSet and finishes the report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static QuavaVan.FistsLookup;

namespace QuavaVan.FistsActivities {

    /// <summary>
    /// Convert fills the fields and nothing clears them, so each instance serves a single log
    /// conversion.
    /// </summary>
    class TopGunConverter_2024 : TopGunConverter {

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
            ref EntryCategory entryCategory,
            out FistsActivityResultSet results
            )
        {
            reporter.DisplayMissingMemberNumberList = false;
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // Only the first session is used: its start and end bound the row filter, and its last
            // entry date is copied onto the result.
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();
            DateTime sessionStart = activity.Sessions[0].Start;
            DateTime sessionEnd = activity.Sessions[0].End;

            // Cached for ConvertRecord, which doubles points when the worked station's chapter
            // differs from this one.
            this.entrantChapter = entrantCallsign.FistsChapter;

            reporter.Title = "Report on " + activity.Title;
            // Cached because ConvertRecord checks the name, QTH and reports of every QSO against
            // these exchange rules.
            this.exchange = activity.Exchange;

            if (tbl != null)
            {
                // The filter keeps only rows in the session window. Sorting ascending by time on
                // means the earliest QSO of each day is the one the once-per-day rule keeps.
                // CurrentRows leaves out deleted rows.
                string filter = activity.GetRowFilter2016(sessionStart, sessionEnd);
                string sort = "COL_TIME_ON ASC";
                DataView dv = new DataView(tbl, filter, sort, DataViewRowState.CurrentRows);

                // Import the found ADIF rows into our buffer
                foreach (DataRowView dr in dv)
                {
                    LogbookDataSet.LOGBOOKRow source = (LogbookDataSet.LOGBOOKRow)dr.Row;
                    // Runs before any column is read below. The name is trimmed here and
                    // length-tested in ConvertRecord, so it must not be null after this call.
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
                    string propMode = source.COL_PROP_MODE;
                    // All comment columns are merged into one string, which ConvertRecord parses
                    // for the member number, rig flags, name and QTH.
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
                        entryCategory,
                        reporter
                        );
                }
            }
            else
            {
                // A null table stops the run with an exception, and no result set is produced.
                throw new ApplicationException("TopGunConverter.Convert: No data table supplied");
            }

            // The label reflects the category passed in. An undetermined category is labelled
            // "Unknown", but the caller's value is replaced below.
            string category;
            switch (entryCategory)
            {
                case EntryCategory.Rooster:
                    category = "Rooster";
                    break;

                case EntryCategory.NonRooster:
                    category = "Non-Rooster";
                    break;

                default:
                    category = "Unknown";
                    // This runs only after every record has been converted, so when the category
                    // was undetermined the Rooster-only rejection in ConvertRecord was never
                    // applied during this run.
                    entryCategory = atLeastOneMyRigRoosterQso ? EntryCategory.Rooster : EntryCategory.NonRooster;
                    break;
            } // end switch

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
            // All accepted QSOs form one result, and the Category detail carries the label chosen
            // above.
            results.Results.Add(new FistsActivityResult(qsoList));
            results.SetDetail(Details.Category, category);

            // The category line and combined messages are written only when there is something to
            // report; otherwise the activity's no-QSO text is shown, if it has one.
            if (qsoList.Count > 0 || reporter.HasMessages)
            {
                reporter.ReportMessage("Category: " + category);
                reporter.CombineMessages(false);
            }
            else
            {
                string text = activity.NoQsosFoundText(yearNumber, monthNumber);
                if (!string.IsNullOrEmpty(text))
                {
                    reporter.ReportMessage(text);
                }
            }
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
            EntryCategory entryCategory,
            MessageReporting reporter
            )
        {
            int memberNo;
            bool invalidQso;

            // Extract values from any comment
            QsoCommentValues commentDetails = new QsoCommentValues(comment, true);

            // Yields the member number, from the FISTS column or the comment, together with an
            // invalid flag. The next line combines that flag with the QSO-complete flag, the
            // propagation mode and the callsign.
            Utilities.ExtractFistsFromComment2016(commentDetails, fistsMemberNo, out memberNo, out invalidQso);

            invalidQso = Utilities.IsQsoToIgnore(invalidQso, qsoComplete, propMode, callsign);

            if (!invalidQso)
            {
                // For Rooster entries, reject if my rig is not a Rooster
                string myRigRooster = commentDetails.MyRigRooster ? "Rooster" : string.Empty;
                // Describes the worked station's rig. Rooster wins over Homebrew when the comment
                // marks both, and the value is empty when it marks neither.
                string rigType = commentDetails.RigRooster ? "Rooster" : commentDetails.RigHomebrew ? "Homebrew" : string.Empty;

                System.Text.StringBuilder sb = new System.Text.StringBuilder(128);

                // Only an explicit Rooster category enforces this; NonRooster and undetermined
                // entries keep QSOs that have no MYRIG rooster mark.
                if (entryCategory == EntryCategory.Rooster && !commentDetails.MyRigRooster)
                {
                    invalidQso = true;
                }

                if (!invalidQso)
                {
                    if (myRigRooster.Length > 0)
                    {
                        // The flag is set before the frequency, member, exchange and per-day
                        // checks. A QSO that those checks later reject still decides an
                        // undetermined category in Convert.
                        if (!atLeastOneMyRigRoosterQso)
                        {
                            atLeastOneMyRigRoosterQso = true;
                        }
                        // Builds a rig note such as "MYRIG rooster RIG homebrew", which is
                        // upper-cased when the QSO is created.
                        sb.Append("MYRIG ").Append(myRigRooster.ToLower());
                    }
                    if (rigType.Length > 0)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(' ');
                        }
                        sb.Append("RIG ").Append(rigType.ToLower());
                    }
                }

                // Frequency is passed by ref, so the QSO stores whatever value the validator
                // leaves.
                if (!invalidQso && !Utilities.ValidateFreqWithMessage(band, ref freq, out string freqMessage))
                {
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

                if (!invalidQso && ActivityCore.IsMultipartName(name))
                {
                    // This is only a warning; the QSO is still scored.
                    reporter.AddMultipartNameWarningOnce(startTime, callsign, name);
                }

                // Keeps the first QSO of a day with a given callsign or member number. Because
                // rows arrive in time order, later QSOs that day are reported and dropped.
                if (!invalidQso && this.utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, memberNo, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.");
                    invalidQso = true;
                }

                if (!invalidQso)
                {
                    int points;

                    // Individual chapter
                    Chapter chapter = callsign.FistsChapter;
                    // Members score 14 with a Rooster rig, 10 with Homebrew and 6 otherwise;
                    // non-members score 1. A cross-chapter contact doubles this: a member on a
                    // Rooster rig in another chapter gives 28, and a non-member whose callsign
                    // maps to a different chapter gives 2.
                    if (memberNo > 0)
                    {
                        if (commentDetails.RigRooster)
                        {
                            points = 14;
                        }
                        else if (commentDetails.RigHomebrew)
                        {
                            points = 10;
                        }
                        else
                        {
                            points = 6;
                        }
                    }
                    else
                    {
                        points = 1;
                    }

                    // Doubling needs both chapters known and different. If the entrant's chapter
                    // is None, no QSO is doubled.
                    if (this.entrantChapter != Chapter.None && chapter != Chapter.None && chapter != this.entrantChapter)
                    {
                        points *= 2;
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
                        rigType,
                        memberNo,
                        0,
                        string.Empty,
                        sb.ToString().ToUpper(),
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        0,
                        null
                        );
                    q.Country = myRigRooster;
                    // Explain holds the chapter abbreviation and member number, built by
                    // CombineChapterMemberNumber.
                    q.Explain = CombineChapterMemberNumber(chapter, memberNo);
                    q.Points = points;
                    qsoList.Add(q);
                }
            }
        } // ConvertRecord

        /// <summary>
        /// Examples: EU with member 1234 gives "eu 1234"; None with 1234 gives "1234"; EU with 0
        /// gives "eu " (note the trailing space); None with 0 gives "". The table is built on first
        /// use, and a chapter outside its keys makes the indexer throw KeyNotFoundException.
        /// </summary>
        static string CombineChapterMemberNumber(Chapter chapter, int memberNo)
        {
            if (chapterAbbreviations == null)
            {
                chapterAbbreviations = new Dictionary<Chapter, string>() { { Chapter.None, null }, { Chapter.EU, "eu" }, { Chapter.NA, "na" }, { Chapter.DU, "du" }, { Chapter.EA, "ea" } };
            }
            string? ch = chapterAbbreviations[chapter];

            return $"{(ch == null ? string.Empty : ch + " ")}{(memberNo > 0 ? memberNo.ToString(Utilities.AdifNumberFormatInfo) : string.Empty)}";
        }

        // Fields

        Utilities utils = new Utilities();
        /// <summary>
        /// Stays None until Convert copies in the entrant's chapter.
        /// </summary>
        FistsLookup.Chapter entrantChapter = FistsLookup.Chapter.None;
        FistsActivity.ExchangeDetails exchange;

        /// <summary>
        /// Holds accepted QSOs in time order; ConvertRecord appends to it and Convert wraps it in
        /// the result.
        /// </summary>
        List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        ActivityCore.TransmittedCallsignList myCalls;

        /// <summary>
        /// Set by the first QSO whose comment marks MYRIG rooster; decides an undetermined entry
        /// category in Convert.
        /// </summary>
        bool atLeastOneMyRigRoosterQso = false;

        /// <summary>
        /// Built lazily on the first call to CombineChapterMemberNumber and shared by all
        /// instances.
        /// </summary>
        static System.Collections.Generic.Dictionary<Chapter, string>? chapterAbbreviations = null;
    }

}
