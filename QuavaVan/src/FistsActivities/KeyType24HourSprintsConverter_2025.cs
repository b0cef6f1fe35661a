/*
 * Holds a base sprint converter whose Convert only throws, and a 2025 subclass set up with the key
 * types a given sprint accepts. The subclass's Convert picks the first session starting in the
 * requested month and keeps logbook rows inside that session's window, sorted by time. It passes
 * each row to ConvertRecord, which decides by the entrant's key type: accept the QSO, count it as
 * a known but unaccepted key, or report the key as unrecognised. Accepted QSOs go into QsoList and
 * MyCalls. After the loop, the unaccepted-key count becomes a single summary note. The counter and
 * lists live on the instance and are never reset here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

using AdifUtilities;



using static QuavaVan.MessageBoxEx;

namespace QuavaVan.FistsActivities
{
    internal class KeyType24HourSprintsConverter
    {
        /// <summary>
        /// Every recognised key code, all upper case. The key is upper-cased before an exact
        /// Array.IndexOf match, so a code outside this list is reported as not recognised.
        /// </summary>
        public static readonly string[] AllKeyTypes = { "SK", "SS", "BUG", "FAB", "SP", "DP", "CPU" };

        /// <summary>
        /// Subclasses must override this; calling the base version always throws.
        /// </summary>
        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, FistsActivity activity, out FistsActivityResultSet results)
        {
            throw new NotImplementedException("QuavaVan.FistsActivities.KeyType24HourSprintsConverter.Convert base method should never be called");
        }
    }

    internal class KeyType24HourSprintsConverter_2025 : KeyType24HourSprintsConverter
    {
        private readonly Utilities Utils = new Utilities();

        private ActivityCore.TransmittedCallsignList MyCalls;
        private readonly List<FistsAwardQso> QsoList = new List<FistsAwardQso>(100);
        /// <summary>
        /// Counts QSOs dropped because their key is in AllKeyTypes but not in ActivityKeyTypes.
        /// These get no message each, only one total note at the end of Convert.
        /// </summary>
        private int UnacceptableKeyCount = 0;
        /// <summary>
        /// The key types this sprint accepts. They must be upper case to match, because the
        /// comparison is exact against the upper-cased key.
        /// </summary>
        private readonly string[] ActivityKeyTypes;

        private KeyType24HourSprintsConverter_2025() : this(null)
        {
        }

        internal KeyType24HourSprintsConverter_2025(string[] keyTypes)
        {
            this.ActivityKeyTypes = keyTypes;
        }

        /// <summary>
        /// Event handler to convert a data table to Mechanical Key type 24hr Sprints format
        /// </summary>
        /// <param name="entrantCallsign"></param>
        /// <param name="tbl"></param>
        /// <param name="sourceDetails"></param>
        /// <param name="reporter"></param>
        /// <param name="monthNumber"></param>
        /// <param name="activity"></param>
        /// <param name="results"></param>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter,
                        int monthNumber, FistsActivity activity, out FistsActivityResultSet results)
        {
            MyCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            ActivitySession session = null;

            // Takes the first session whose start month equals monthNumber; the year is not
            // compared, so if two sessions share a month, their order in Sessions decides which
            // one is used.
            foreach (ActivitySession s in activity.Sessions)
            {
                if (s.Start.Month == monthNumber)
                {
                    session = s;
                    break;
                }
            }

            if (session == null)
            {
                // The year 1900 is used only to get a month name. The method shows a box, sets
                // results to null and returns without writing to the report.
                string monthName = Utilities.MonthNameEnglishLocal(new DateTime(1900, monthNumber, 1));
                MessageBoxEx.Show(activity.Title + " does not run in " + monthName, "Activity does not run in " + monthName);
                results = null;
                return;
            }

            string monthNameString = Utilities.MonthNameEnglishLocal(session.Start);
            int year = session.Start.Year;
            DateTime maxDateTime = session.GetLastEntryDate();

            DateTime activityStartDateTime = session.Start;
            DateTime activityEndDateTime = session.End;

            reporter.Title = "Report on " + activity.Title;

            if (tbl != null)
            {
                // Sorting by time on makes the once-per-day check keep the earliest QSO with each
                // station.
                string rowFilter = activity.GetRowFilter2016(activityStartDateTime, activityEndDateTime);
                string sortExpression = "COL_TIME_ON ASC";

                DataView dv = new DataView(tbl, rowFilter, sortExpression, DataViewRowState.CurrentRows);

                foreach (DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow drw = drv.Row as LogbookDataSet.LOGBOOKRow;
                    // Nulls are replaced because the typed accessors below throw on DBNull and the
                    // key type's Length is read later.
                    Utilities.RemoveNulls(drw);

                    DateTime timeOn = drw.COL_TIME_ON;

                    Callsign callsign = Callsign.GetCallsign(drw.COL_CALL);

                    string band = drw.COL_BAND;
                    double freq = drw.COL_FREQ;
                    bool qsoComplete = Utilities.GetQsoComplete(drw.COL_QSO_COMPLETE);

                    string operater = drw.COL_OPERATOR;
                    string stationCallsign = drw.COL_STATION_CALLSIGN;
                    string ownerCallsign = drw.COL_OWNER_CALLSIGN;

                    string propMode = drw.COL_PROP_MODE;
                    string myMorseKeyType = drw.COL_MY_MORSE_KEY_TYPE;

                    string comment = Utilities.CombineCommentFields(drw);

                    ConvertRecord(timeOn, callsign, band, freq, qsoComplete, operater, ownerCallsign, stationCallsign, propMode, myMorseKeyType, comment, reporter);
                }
            }
            else
            {
                // results is set to null before the throw, though a caller that catches the
                // exception never reads it.
                results = null;
                throw new ArgumentException("StraightEightConverter_2025.Convert: No data table supplied");
            }

            // Unlike the title, the start date is built from monthNumber and the session's year,
            // and StartDate records the exact session start.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthNameString, $"{monthNameString} {year}",
                                                 activity.EntryUrl, activity.SubstituteEntryFileName(year.ToString(), monthNameString), new DateTime(year, monthNumber, 1), MyCalls, sourceDetails)
            {
                LastEntryDate = maxDateTime,
                StartDate = session.Start
            };

            results.Results.Add(new FistsActivityResult(QsoList));

            // For example, a count of 1 gives "1 QSO ignored because it included ...", and 3 gives
            // "3 QSOs ignored because they included ...".
            if (UnacceptableKeyCount > 0)
            {
                string nPlural, itPlural;

                if (UnacceptableKeyCount == 1)
                {
                    nPlural = "QSO"; itPlural = "it";
                }
                else
                {
                    nPlural = "QSOs"; itPlural = "they";
                }

                reporter.ReportMessage($"NOTE: {UnacceptableKeyCount} {nPlural} ignored because {itPlural} included a key type not valid for {activity.Title}");
            }

            // With no accepted QSOs and no messages, the activity's no-QSOs text is reported
            // instead, and only if it is not empty.
            if (QsoList.Count > 0 || reporter.HasMessages)
            {
                reporter.CombineMessages(false);
            }
            else
            {
                string msg = activity.NoQsosFoundText(year, monthNumber);

                if (!string.IsNullOrEmpty(msg))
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
        /// <param name="myMorseKeyType">Morse key type used by the entrant</param>

        public void ConvertRecord(DateTime startTime, Callsign callsign, string band, double freq, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, string propMode, string myMorseKeyType, string comment, MessageReporting reporter)
        {
            QsoCommentValues qcv = new QsoCommentValues(comment, true);

            // QSOs are dropped silently if the comment excludes them, they are incomplete, the
            // propagation mode is not acceptable, or the callsign is a CQ call.
            bool excludeRecord = !(!qcv.FistsActivitiesExclude && qsoComplete && Utilities.IsAcceptablePropMode(propMode)) || callsign.IsCallsignCQ;

            string myKey = string.Empty;

            if (!excludeRecord)
            {
                // The log's MY_MORSE_KEY_TYPE column wins; the key from the comment is used only
                // when that column is empty. Upper-casing invariantly turns "bug" into "BUG".
                myKey = ((myMorseKeyType.Length > 0) ? myMorseKeyType : qcv.MyKey).ToUpperInvariant();

                // There are three outcomes. For a straight-key sprint set up with SK and SS: "SK"
                // is accepted, "BUG" is counted in UnacceptableKeyCount, "PADDLE" is reported as
                // not recognised, and an empty key is dropped with no message.
                if ( Array.IndexOf(ActivityKeyTypes, myKey) >= 0 )
                {  // Use this key type
                }
                else if ( Array.IndexOf(KeyType24HourSprintsConverter.AllKeyTypes, myKey) >= 0 )
                {
                    UnacceptableKeyCount++;
                    excludeRecord = true;
                }
                else
                {
                    if (myKey.Length > 0)
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Morse key type '" + myKey + "' is not recognised");
                    }

                    excludeRecord = true;
                }
            }

            if (!excludeRecord)
            {
                string warning;

                // The frequency may be corrected through ref, and the corrected value is stored in
                // the QSO.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out warning))
                {
                    reporter.AddGeneral(startTime, callsign, warning);
                    excludeRecord = true;
                }

                // Runs only if the frequency passed, so a QSO rejected for its frequency never
                // reaches the per-day check.
                if (!excludeRecord && Utils.WorkedCallsignOrMemberMaxOncePerDay2024(callsign, startTime, -1))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO with an operator per day is allowed.");
                    excludeRecord = true;
                }

                if (!excludeRecord)
                {
                    int points = 1;

                    // Each QSO scores one point, and "MYKEY " plus the key records which key type
                    // earned it; RST, name and QTH are left empty.
                    FistsAwardQso fistsAwardQso = new FistsAwardQso( callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign,
                                                                     string.Empty, string.Empty, 0, 0, string.Empty, string.Empty, -1, string.Empty, string.Empty, -1, 0, string.Empty, "MYKEY " + myKey,
                                                                     stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null)
                    {
                        Points = points
                    };

                    MyCalls.AddCallsign(fistsAwardQso);
                    QsoList.Add(fistsAwardQso);
                }
            }
        }
    }
}
