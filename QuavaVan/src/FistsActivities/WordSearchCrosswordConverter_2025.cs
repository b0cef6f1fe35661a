/*
 * Scores a word-search crossword activity from a logbook table. Convert walks the rows inside the
 * first session, in start-time order, through ConvertRecord, which accepts QSOs worth one point
 * each and, when a comment names a letter, ties that letter to the QSO. Each letter may be claimed
 * once across the whole log, and a callsign is checked for reuse whenever it claims a letter;
 * ChosenLetters and the utils instance hold this state. Convert then builds the result set dated
 * from the session start and reports either the collected messages or the activity's no-QSO text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static QuavaVan.ActivityCore;

namespace QuavaVan.FistsActivities
{
    class WordSearchCrosswordConverter_2025 : WordSearchCrosswordConverter
    {
        #region private constants
        private const int QsoListCapacity = 256;
        #endregion private constants

        #region private members
        private TransmittedCallsignList MyCalls;
        private readonly Utilities utils = new Utilities();
        private readonly List<FistsAwardQso> QsoList = new List<FistsAwardQso>(QsoListCapacity);
        /// <summary>
        /// Accepted QSOs with their chosen letter, or an empty string when none was given.
        /// </summary>
        private readonly List<WordSearchCrosswordAnswers.Qso> WscQsoList = new List<WordSearchCrosswordAnswers.Qso>(QsoListCapacity);
        /// <summary>
        /// Each letter may be chosen at most once in the whole log, and is mapped to the QSO that
        /// chose it.
        /// </summary>
        private readonly Dictionary<char, FistsAwardQso> ChosenLetters = new Dictionary<char, FistsAwardQso>(26);
        #endregion private members

        #region constructors
        public WordSearchCrosswordConverter_2025()
        {
        }
        #endregion constructors

        #region public methods

        /// <summary>
        /// Month, year and the result date come from the first session's start, not from arguments.
        /// </summary>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, FistsActivity activity, out FistsActivityResultSet results)
        {
            MyCalls = new TransmittedCallsignList(entrantCallsign);

            var lastEntryDate = activity.Sessions[0].GetLastEntryDate();
            var startDate = activity.Sessions[0].Start;
            var expiryDate = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;

            if (tbl != null)
            {
                var ff = activity.GetRowFilter2016(startDate, expiryDate);
                var cc = "COL_TIME_ON ASC";
                // Start-time order decides which QSO claims a letter first.
                var dv = new DataView(tbl, ff, cc, DataViewRowState.CurrentRows);

                foreach (DataRowView drv in dv)
                {
                    var rv = (LogbookDataSet.LOGBOOKRow)drv.Row;
                    Utilities.RemoveNulls(rv);

                    var startTime = rv.COL_TIME_ON;
                    var callsign = Callsign.GetCallsign(rv.COL_CALL);
                    var band = rv.COL_BAND;
                    var freq = rv.COL_FREQ;
                    var qsoComplete = Utilities.GetQsoComplete(rv.COL_QSO_COMPLETE);
                    var _operator = rv.COL_OPERATOR;
                    var stationCallsign = rv.COL_STATION_CALLSIGN;
                    var ownerCallsign = rv.COL_OWNER_CALLSIGN;
                    var propMode = rv.COL_PROP_MODE;
                    var comment = Utilities.CombineCommentFields(rv);

                    ConvertRecord(startTime, callsign, band, freq, qsoComplete, _operator, ownerCallsign, stationCallsign, propMode, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("WordSearchCrosswordConverter_2025.Convert: No data table supplied");
            }

            var monthName = Utilities.MonthNameEnglishLocal(activity.Sessions[0].Start);
            var monthNumber = activity.Sessions[0].Start.Month;
            var year = activity.Sessions[0].Start.Year;
            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Format("{0} {1}", monthName, year.ToString()), activity.EntryUrl,
                                activity.SubstituteEntryFileName(year.ToString(), monthName), new DateTime(year, monthNumber, 1), MyCalls, sourceDetails)
            {
                LastEntryDate = lastEntryDate,
                StartDate = startDate
            };

            results.Results.Add(new FistsActivityResult(QsoList));
            
            // With nothing accepted and nothing reported, the activity's no-QSO text is shown
            // instead, if it has one.
            if ((QsoList.Count > 0) || reporter.HasMessages)
                {
                    reporter.CombineMessages(false);
                }
            else
            {
                var txt = activity.NoQsosFoundText(year, monthNumber);
                if (!string.IsNullOrEmpty(txt))
                    reporter.ReportMessage(txt);
            }
        }

        /// <summary>
        /// Excluded, incomplete, unacceptable-propagation and CQ QSOs are dropped silently. A QSO
        /// with no letter in its comment skips the letter and callsign-repeat checks and still
        /// scores one point.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string band, double freq, bool qsoComplete, string _operator, string ownerCallsign, string stationCallsign, string propMode, string comment, MessageReporting reporter)
        {
            var qsoCommentValues = new QsoCommentValues(comment, true);
            bool ignoreQso = qsoCommentValues.FistsActivitiesExclude;
            ignoreQso |= !ignoreQso && ((qsoComplete == false) || !Utilities.IsAcceptablePropMode(propMode)) || callsign.IsCallsignCQ;
            if (!ignoreQso)
            {
                string wsc = qsoCommentValues.WordSearchCrosswordLetter;
                char c = ' ';

                bool freqIsValid = Utilities.ValidateFreqWithMessage(band, ref freq, out var validate);
                if (!freqIsValid)
                {
                    reporter.AddGeneral(startTime, callsign, validate);
                    ignoreQso = true;
                }

                // wsc is null when the comment names no letter. The letter checks then do not run,
                // and c stays a space, which marks a QSO with no letter.
                if (!ignoreQso && (wsc != null))
                {
                    if (!ignoreQso)
                    {
                        // Only one upper-case letter from A to Z passes, so "b" or "AB" is
                        // reported.
                        if ((wsc.Length != 1) || (wsc[0] < 'A') || (wsc[0] > 'Z'))
                        {
                            reporter.AddGeneral(startTime, callsign, "QSO ignored: 'WSC " + wsc + "' - WSC must be followed by a space and a single letter");
                            ignoreQso = true;
                        }
                    }

                    if (!ignoreQso)
                    {
                        c = wsc[0];
                        var letters = callsign.BaseLetters;
                        if (letters.Length == 0)
                        {
                            reporter.AddGeneral(startTime, callsign, "QSO ignored: Callsign '" + callsign.BaseCallsign + "' has an invalid format");
                            ignoreQso = true;
                        }
                        else if (letters.IndexOf(c) < 0)
                        {
                            reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Letter '{0}' is not in the callsign's suffix letters '{1}'", c, letters));
                            ignoreQso = true;
                        }
                        else if (ChosenLetters.TryGetValue(c, out var _))
                        {
                            reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Letter '{0}' has been chosen from a previous QSO", c));
                            ignoreQso = true;
                        }
                    }

                    if (!ignoreQso)
                    {
                        // c always holds a letter when this runs, so only letter-claiming QSOs are
                        // checked here; a letterless QSO is never tested for a repeated callsign.
                        if ((c != ' ') && utils.WorkedCallsignOnce(callsign))
                        {
                            reporter.AddGeneral(startTime, callsign, "QSO ignored: Callsign '" + callsign.BaseCallsign + "' has already been used");
                            ignoreQso = true;
                        }
                    }
                }

                if (!ignoreQso)
                {
                    var qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign, string.Empty, string.Empty, 0d, 0d, string.Empty, string.Empty, -1, string.Empty, string.Empty, -1, 0, string.Empty, string.Empty, stationCallsign, _operator, ownerCallsign, string.Empty, string.Empty, 0, null)
                    {
                        Points = 1
                    };
                    // Only a letter-claiming QSO gets the explanation and comment, and reserves
                    // its letter.
                    if (c != ' ')
                    {
                        qso.Explain = wsc;
                        qso.Comment = "WSC " + wsc;
                        ChosenLetters.Add(c, qso);
                    }
                    WscQsoList.Add(new WordSearchCrosswordAnswers.Qso(c == ' ' ? string.Empty : wsc, callsign, startTime, band));

                    MyCalls.AddCallsign(qso);
                    QsoList.Add(qso);
                }
            }
        }
        #endregion public methods
    }
}
