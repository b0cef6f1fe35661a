/*
 * Scores a logbook for the Straight Eight activity. Convert reads the rows inside the first
 * session's start and end, in time-on order, and passes each one to ConvertRecord. ConvertRecord
 * keeps only QSOs whose parsed comment has Sk8 set and that pass the frequency, member number,
 * exchange and once-per-day checks. Each accepted QSO earns FistsPoints_1_3_5_8 points, doubled
 * when the worked member is in a different, known FISTS chapter from the entrant. The accepted
 * QSOs, distinct base callsigns and transmitted callsigns build up in instance fields. Convert
 * then packs them into a FistsActivityResultSet labelled with the month and year of the session
 * start.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace QuavaVan.FistsActivities
{
    class StraightEightConverter_2024 : StraightKeyWeekConverter
    {
        private readonly Utilities utils = new Utilities();
 
        private readonly Dictionary<string, int> uniqueCallsigns = new Dictionary<string, int>(256); // Callsign: count
        /// <summary>
        /// Set from the entrant's callsign in Convert. None means unknown and turns off the chapter
        /// doubling.
        /// </summary>
        private FistsLookup.Chapter entrantChapter = FistsLookup.Chapter.None;
        private readonly List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        /// <summary>
        /// Stays null until Convert runs, so ConvertRecord's AddCallsign call depends on Convert
        /// having created it.
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls = null;
        
        /// <summary>
        /// Copied from the activity in Convert and passed to ValidateExchange for every record.
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;


        /// <summary>
        /// This signature has no month or year parameters, so every date label is derived from the
        /// first session's start.
        /// </summary>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, FistsActivity activity, out FistsActivityResultSet results)
        {
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            DateTime ActivityLastEntryDt = activity.Sessions[0].GetLastEntryDate();
            DateTime ActivityStartDt = activity.Sessions[0].Start;
            DateTime ActivityEndDt = activity.Sessions[0].End;
            // The entrant's chapter is fixed once per conversion, and every record is compared
            // against it.
            entrantChapter = entrantCallsign.FistsChapter;
            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;

            if (tbl != null)
            {
                // The ascending sort decides which QSO of a day is kept when the once-per-day
                // check rejects later ones.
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
                    // The merged comment is parsed in ConvertRecord for the Sk8 flag, the member
                    // number and fallback name and QTH values.
                    string comment = Utilities.CombineCommentFields(qso);

                    ConvertRecord(TimeOn, Callsign, Name, QTH, State, Band, freq
                        , RSTsent, RSTrcvd
                        , QSOcomplete
                        , Operator, OwnerCallsign, StationCallsign
                        , FistsMemberNo, PropMode, comment
                        , reporter);
                }
            }
            else
            {
                results = null;
                // Thrown before results gets a value, so the caller receives no result set.
                throw new ApplicationException("StraightEightConverter_2024.Convert: No data table supplied");
            }

            // Month name, month number and year all come from the session start. A start in March
            // 2025 gives the label made of MonthNameEnglishLocal's name plus "2025", and the date
            // 1 March 2025.
            string ActivityMonthName = Utilities.MonthNameEnglishLocal(activity.Sessions[0].Start);
            int monthNumber = activity.Sessions[0].Start.Month;
            int yearNumber = activity.Sessions[0].Start.Year;

            results = new FistsActivityResultSet(
                ActivityClass.FistsActivity,
                activity.Title,
                string.Format("{0} {1}", ActivityMonthName, yearNumber.ToString()),
                activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), ActivityMonthName),
                new DateTime(yearNumber, monthNumber, 1),
                myCalls,
                sourceDetails)
            { LastEntryDate = ActivityLastEntryDt};

            results.Results.Add(new FistsActivityResult(qsoList));

            // The detail key comes from KeyTypeConverter.Details. The value is the number of
            // distinct base callsigns among accepted QSOs.
            results.SetDetail(KeyTypeConverter.Details.UniqueCallsignCount, uniqueCallsigns.Count);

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
        /// Validates one QSO in stages guarded by eliminated, so the first failure skips every
        /// later check.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state,
            string band, double freq, string rstRcvd, string rstSent, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign,
            int fistsMemberNo, string propMode, string comment, MessageReporting reporter)
        {
            QsoCommentValues cmt = new QsoCommentValues(comment,true); // pull data from the comment field

            // Get the FISTS member number of the worked station
            bool eliminated;
            // eliminated becomes true if extraction flagged the QSO, the comment lacks Sk8, the
            // QSO is incomplete, the propagation mode is not acceptable, or the callsign is a CQ.
            // None of these cases adds a report message.
            Utilities.ExtractFistsFromComment2016(cmt, fistsMemberNo, out int memNo, out eliminated);
            // Is the QSO valid?
            eliminated = eliminated || (!cmt.Sk8 || !qsoComplete || !Utilities.IsAcceptablePropMode(propMode))
                || callsign.IsCallsignCQ;

            // ValidateFreqWithMessage below may change freq through ref, and the changed value is
            // the one stored in the award QSO.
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

                // Validate Equipment (Not necessary)

                // Validate FISTS numbers
                if (!eliminated) 
                {
                    // The out parameter overwrites eliminated with this member-number check's
                    // result.
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, memNo, reporter, out eliminated);
                }

                // Validate exchange (Name, QTH/State, RST etc.)
                //+ Names
                if (!eliminated)
                {
                    // Check for details in the comments field, in case the name/QTH got misplaced there
                    if (name.Length == 0)
                        name = cmt.Name;
                    // The QTH is chosen in this order: the logged field, then the comment's QTH,
                    // then the state field.
                    if (qth.Length == 0)
                        qth = cmt.Qth;
                    // For FISTS activities that don't have a separate field for state, when no explicit
                    // QTH exists, use the state field. eg. for a QSO with a US/VE with contacts in the state field.
                    if (qth.Length == 0)
                        if (state.Length != 0)
                            qth = state;

                    // An empty result means the exchange is acceptable; any other text becomes the
                    // reason in the report message.
                    string exchangeProblem = ActivityCore.ValidateExchange(exchange, name, qth
                        , rstRcvd, rstSent, -1, string.Empty, string.Empty);
                    if (exchangeProblem.Length > 0)
                    {
                        eliminated = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + exchangeProblem);
                    }
                }

                if (!eliminated)
                {
                    // QSO is not eliminated

                    if (!uniqueCallsigns.ContainsKey(callsign.BaseCallsign))
                        uniqueCallsigns.Add(callsign.BaseCallsign, 0);
                    
                    // Check for multipart names and warn if they occur
                    if (!eliminated)
                    {
                        // Split with no arguments breaks on whitespace, so any name containing a
                        // space gives more than one part. That only triggers a warning; the QSO is
                        // still scored.
                        string[] nameParts = name.Split();
                        if (nameParts.Length > 1)
                        {
                            reporter.AddMultipartNameWarningOnce(startTime, callsign, name);
                        }
                    }

                    // Reached only by QSOs that passed every earlier check, so rejected QSOs never
                    // take part in the once-per-day test.
                    if (!eliminated && utils.WorkedCallsignOrMemberMaxOncePerDay2024(callsign, startTime, memNo))  // Exclude same person twice per day
                    {
                        reporter.AddGeneral
                                (startTime, callsign, "QSO ignored: Only one QSO with an operator per day is allowed.");
                        eliminated = true;
                    }

                    if (!eliminated)
                    {
                        // QSO is not eliminated

                        var morePoints = Utilities.FistsPoints_1_3_5_8(callsign, memNo);

                        // The worked station's chapter comes from its callsign. It is compared
                        // only when memNo shows a member.
                        FistsLookup.Chapter chapter = callsign.FistsChapter;
                        string explanation = string.Empty;

                        // Was the QSO with a FISTS member?
                        if (memNo > 0)
                        {
                            // Doubling needs both chapters known and different. An EU entrant
                            // working an NA member doubles the points, so a base of 5 is stored as
                            // 10. A same-chapter member, or an entrant whose chapter is None,
                            // keeps the base points.
                            if (entrantChapter != FistsLookup.Chapter.None && chapter != FistsLookup.Chapter.None && chapter != entrantChapter)
                            {
                                // Double the QSO points for a member in a different chapter
                                morePoints *= 2;
                            }

                            // The explanation is filled only for members, names the worked
                            // member's chapter, and goes to logging.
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
                                // An unknown chapter leaves the explanation empty.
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
                            memNo, 0, string.Empty, string.Empty
                            , stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null)
                        {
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
