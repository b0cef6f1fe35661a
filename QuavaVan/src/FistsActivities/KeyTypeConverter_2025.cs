using System;
using System.Collections.Generic;
using System.Data;


namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// Scores a key-type activity. A QSO counts only when the entrant's Morse key type is one of
    /// the types given for the activity. Known types outside that set are counted and reported in
    /// one summary note. Unknown types are reported QSO by QSO.
    /// </summary>
    class KeyTypeConverter_2025 : KeyTypeConverter
    {
        private readonly Utilities Utils = new Utilities();

        /// <summary>
        /// Keyed by base callsign. Only the number of keys is used, as the unique callsign detail.
        /// </summary>
        private readonly Dictionary<string, int> uniqueCallsigns = new Dictionary<string, int>(256); // Callsign: count
        private FistsLookup.Chapter EntrantChapter = FistsLookup.Chapter.None;
        /// <summary>
        /// Accepted QSOs, in the order the rows are read, which is sorted by time on.
        /// </summary>
        private readonly List<FistsAwardQso> QsoList = new List<FistsAwardQso>(100);
        private ActivityCore.TransmittedCallsignList MyCalls = null;

        private FistsActivity.ExchangeDetails Exchange;

        // Track how many QSOs have a key type that is not accepted for the current activity
        private int UnacceptableKeyCount = 0;

        // This is the list of key types that are accepted for the current activity.
        private readonly string[] ActivityKeyTypes = null;


        private KeyTypeConverter_2025() : this(null) { }

        /// <summary>
        /// keyTypes is compared against an upper-cased key type with exact matching, so its entries
        /// must be upper case to ever match.
        /// </summary>
        internal KeyTypeConverter_2025(string[] keyTypes)
        {
            ActivityKeyTypes = keyTypes;
        }

        /// <summary>
        /// Results accumulate in instance fields, so one instance scores one logbook. A second call
        /// would add to the earlier QSO list, unique callsigns and unacceptable key count.
        /// </summary>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, FistsActivity activity, out FistsActivityResultSet results)
        {
            MyCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // Only the first session is used: it sets the date window, the last entry date, and
            // the month and year of the results.
            DateTime ActivityLastEntryDt = activity.Sessions[0].GetLastEntryDate();
            DateTime ActivityStartDt = activity.Sessions[0].Start;
            DateTime ActivityEndDt = activity.Sessions[0].End;
            EntrantChapter = entrantCallsign.FistsChapter;
            reporter.Title = "Report on "+ activity.Title;
            Exchange = activity.Exchange;

            if (tbl != null)
            {
                // Rows are taken in start-time order, so the QSO list and the once-per-day check
                // see QSOs chronologically.
                string rowFilter = activity.GetRowFilter2016(ActivityStartDt, ActivityEndDt);
                string sort = "COL_TIME_ON ASC";
                DataView dv = new DataView(tbl, rowFilter, sort, DataViewRowState.CurrentRows);
                foreach (DataRowView row in dv)
                {
                    LogbookDataSet.LOGBOOKRow qso = (LogbookDataSet.LOGBOOKRow)row.Row;
                    // Nulls are cleared first, because typed DataRow properties throw when a
                    // column holds DBNull.
                    Utilities.RemoveNulls(qso);

                    DateTime TimeOn = qso.COL_TIME_ON;
                    Callsign Callsign = Callsign.GetCallsign(qso.COL_CALL);
                    // The name is trimmed so the multipart-name check is not tripped by padding.
                    // For example, " John".Split() gives two parts, but "John" gives one.
                    string Name = qso.COL_NAME.Trim();
                    string QTH = qso.COL_QTH;
                    string State = qso.COL_STATE;
                    string Band = qso.COL_BAND;
                    double freq = qso.COL_FREQ;
                    string RSTsent = qso.COL_RST_RCVD;
                    string RSTrcvd = qso.COL_RST_SENT;
                    bool QSOcomplete = Utilities.GetQsoComplete(qso.COL_QSO_COMPLETE);
                    string Operator = qso.COL_OPERATOR;
                    string StationCallsign = qso.COL_STATION_CALLSIGN;
                    string OwnerCallsign = qso.COL_OWNER_CALLSIGN;
                    int FistsMemberNo = qso.COL_FISTS;
                    string PropMode = qso.COL_PROP_MODE;
                    string MyMorseKeyType = qso.COL_MY_MORSE_KEY_TYPE;
                    string comment = Utilities.CombineCommentFields(qso);

                    ConvertRecord(TimeOn, Callsign, Name, QTH, State, Band, freq
                        , RSTsent, RSTrcvd
                        , QSOcomplete
                        , Operator, OwnerCallsign, StationCallsign
                        , FistsMemberNo, PropMode, MyMorseKeyType, comment
                        , reporter);
                }
            }
            else
            {
                results = null;
                throw new ArgumentException("StraightEightConverter_2025.Convert: No data table supplied");
            }

            string ActivityMonthName = Utilities.MonthNameEnglishLocal(activity.Sessions[0].Start);
            int monthNumber = activity.Sessions[0].Start.Month;
            int yearNumber = activity.Sessions[0].Start.Year;

            // Results are filed under the first day of the session's start month. For example, a
            // session starting on the 14th is filed under the 1st of that month.
            results = new FistsActivityResultSet(
                ActivityClass.FistsActivity,
                activity.Title,
                string.Format("{0} {1}", ActivityMonthName, yearNumber.ToString()),
                activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), ActivityMonthName),
                new DateTime(yearNumber, monthNumber, 1),
                MyCalls,
                sourceDetails)
            {
                LastEntryDate = ActivityLastEntryDt,
                StartDate = activity.Sessions[0].Start
            };

            results.Results.Add(new FistsActivityResult(QsoList));

            // Counts distinct base callsigns among accepted QSOs only.
            results.SetDetail(Details.UniqueCallsignCount, uniqueCallsigns.Count);

            // If there were QSOs with an unacceptable key type, warn about them in the report
            if (UnacceptableKeyCount > 0)
            {
                // Rejected key types get one summary note here rather than a message per QSO. For
                // example, 3 such QSOs produce "NOTE: 3 QSOs ignored because they included...".
                string qsoPlural;
                string itPlural;
                if (UnacceptableKeyCount == 1)
                {
                    qsoPlural = "QSO"; itPlural = "it";
                }
                else
                {
                    qsoPlural = "QSOs"; itPlural = "they";
                }
                reporter.ReportMessage(string.Format("NOTE: {0} {1} ignored because {2} included a key type not valid for {3}"
                    , UnacceptableKeyCount , qsoPlural, itPlural, activity.Title));
            }

            // The "no QSOs" text is added only when nothing was accepted and nothing else was
            // reported.
            if (QsoList.Count > 0 || reporter.HasMessages)
                reporter.CombineMessages(false);
            else
            {
                string noQsosText = activity.NoQsosFoundText(yearNumber, monthNumber);
                if (!string.IsNullOrEmpty(noQsosText))
                    reporter.ReportMessage(noQsosText);
            }
        }

        /// <summary>
        /// Checks run in a fixed order, each only while the QSO is still valid, so at most one
        /// rejection message is reported per QSO.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state,
            string band, double freq, string rstRcvd, string rstSent, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign,
            int fistsMemberNo, string propMode, string myMorseKeyType, string comment, MessageReporting reporter)
        {            
            QsoCommentValues cmt = new QsoCommentValues(comment,true); // pull data from the comment field

            // Get the FISTS member number of the worked station
            int memNo;
            bool eliminated;
            // The member number may come from the comment or from the FISTS column, and this call
            // can eliminate the QSO itself. Incomplete QSOs, unaccepted propagation modes and CQ
            // calls are then also eliminated, with no report message.
            Utilities.ExtractFistsFromComment2016(cmt, fistsMemberNo, out memNo, out eliminated);
            // Is the QSO valid?
            eliminated = eliminated || (!qsoComplete || !Utilities.IsAcceptablePropMode(propMode))
                || callsign.IsCallsignCQ;

            string validMyMorseKey = string.Empty;
            if (!eliminated)
            {
                // QSO is not eliminated, so check the equipment is valid
                // Get the keytype from MY_MORSE_KEY_TYPE, or use MYKEY from the comments field if it was empty
                string myKey = (myMorseKeyType.Length > 0) ? myMorseKeyType : cmt.MyKey;
                // The MY_MORSE_KEY_TYPE column wins over MYKEY in the comment. Upper-casing makes
                // the log's case irrelevant, since the lists are matched case-sensitively.
                validMyMorseKey = myKey.ToUpperInvariant();

                // There are three outcomes. A type listed for this activity goes on to the next
                // checks. A known type not listed is counted for the summary note. Anything else
                // is reported, unless it is empty.
                if (Array.IndexOf(ActivityKeyTypes, validMyMorseKey) >= 0)
                {
                    // Key type is acceptable - do nothing
                }
                else if (Array.IndexOf(KeyTypeConverter.AllKeyTypes, validMyMorseKey) >= 0)
                {
                    // The key type is a valid type, but not one of the types that are accepted for the
                    // current activity.
                    UnacceptableKeyCount++;
                    eliminated = true;
                }
                else { 
                    // Key type isn't valid as a specific entry. Report it (unless
                    // we're dealing with an unspecified key type) and eliminate the QSO.
                    if (validMyMorseKey.Length > 0)
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Morse key type '" + validMyMorseKey + "' is not recognised");
                    eliminated = true;
                }
            }

            // ValidateFreqWithMessage may correct freq through ref, and the corrected value is
            // what gets stored on the QSO.
            if (!eliminated)
            {
                // QSO isn't eliminated. Validate the rest of the QSO.
                string error;

                // Validate frequency, and update it if necessary
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out error))
                {
                    reporter.AddGeneral(startTime, callsign, error);
                    eliminated = true;
                }

                // Validate FISTS numbers
                if (!eliminated)
                {
                    // This call overwrites eliminated. It only runs while eliminated is false, so
                    // no earlier failure is lost.
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, memNo, reporter, out eliminated);
                }

                // Validate exchange (Name, QTH/State, RST etc.)
                //+ Names
                if (!eliminated)
                {
                    // Check for details in the comments field, in case the name/QTH got misplaced there
                    if (name.Length == 0)
                        name = cmt.Name;
                    // The QTH fallback order is the log QTH, then the comment QTH, then the state
                    // field.
                    if (qth.Length == 0)
                        qth = cmt.Qth;
                    // For FISTS activities that don't have a separate field for state, when no explicit
                    // QTH exists, use the state field. eg. for a QSO with a US/VE with contacts in the state field.
                    if (qth.Length == 0 && state.Length != 0)
                        qth = state;

                    string exchangeProblem = ActivityCore.ValidateExchange(Exchange, name, qth
                        , rstRcvd, rstSent, -1, string.Empty, string.Empty);
                    if (exchangeProblem.Length > 0)
                    {
                        eliminated = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + exchangeProblem);
                    }
                }

                // A callsign is recorded here before the once-per-day check, so it counts as
                // unique even if this QSO is later rejected.
                if (!eliminated)
                {
                    // QSO is not eliminated

                    if (!uniqueCallsigns.ContainsKey(callsign.BaseCallsign))
                        uniqueCallsigns.Add(callsign.BaseCallsign, 0);

                    if (!eliminated)
                    {
                        string[] nameParts = name.Split();
                        // Check for multipart names and warn if they occur
                        if (nameParts.Length > 1)
                        {
                            // A multipart name only raises a warning, and the QSO still counts.
                            reporter.AddMultipartNameWarningOnce(startTime, callsign, name);
                        }
                    }

                    if (!eliminated && Utils.WorkedCallsignOrMemberMaxOncePerDay2024(callsign, startTime, memNo))  // Exclude same person twice per day
                    {
                        reporter.AddGeneral
                                (startTime, callsign, "QSO ignored: Only one QSO with an operator per day is allowed.");
                        eliminated = true;
                    }

                    if (!eliminated)
                    {
                        // QSO is not eliminated

                        var morePoints = Utilities.FistsPoints_1_3_5_8(callsign, memNo);

                        // This is a local copy. The station-callsign fallback below applies to
                        // this QSO only and never updates EntrantChapter.
                        FistsLookup.Chapter entrantChapter = EntrantChapter;
                        FistsLookup.Chapter chapter = callsign.FistsChapter;
                        string explanation = string.Empty;

                        // Is the entrant's chapter known?
                        if (entrantChapter == FistsLookup.Chapter.None && !string.IsNullOrEmpty(stationCallsign))
                        {
                            // Try using the chapter of the station callsign
                            entrantChapter = Callsign.GetCallsign(stationCallsign).FistsChapter;
                        }

                        // Was the QSO with a FISTS member?
                        if (memNo > 0)
                        {
                            // Points are doubled only when both chapters are known and differ. For
                            // example, 3 base points become 6. An unknown chapter on either side
                            // leaves the points unchanged.
                            if (entrantChapter != FistsLookup.Chapter.None && chapter != FistsLookup.Chapter.None && chapter != entrantChapter)
                            {
                                // Double the QSO points for a member in a different chapter
                                morePoints *= 2;
                            }

                            // Only member QSOs get a chapter explanation; non-members keep an
                            // empty one.
                            switch (chapter)
                            {
                                case FistsLookup.Chapter.EU:
                                    explanation = "Europe";
                                    break;
                                case FistsLookup.Chapter.NA:
                                    explanation = "Americas";
                                    break;
                                case FistsLookup.Chapter.DU:
                                    explanation = "Down Under";
                                    break;
                                case FistsLookup.Chapter.EA:
                                    explanation = "East Asia";
                                    break;
                                case FistsLookup.Chapter.None:
                                default:
                                    explanation = string.Empty;
                                    break;
                            }
                        }

                        // Ok, it's valid. Let's add this QSO to the award list
                        FistsAwardQso newQso = new FistsAwardQso(
                            callsign, startTime, startTime, TimeSpan.Zero,
                            band, freq,
                            callsign, rstRcvd, rstSent, 0, 0,
                            name, qth,
                            -1, string.Empty, state,
                            memNo, 0, string.Empty,
                            "MYKEY " + validMyMorseKey, // Record which morse key type was used, for info
                            stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null)
                        {
                            // Explain is used for logging only, for debugging
                            Explain = explanation
                        };

                        newQso.Points = morePoints;
                        MyCalls.AddCallsign(newQso);
                        QsoList.Add(newQso);
                    }
                }
            }
        }
    }
}
