/*
 * Scores a logbook for the Royal Platinum Jubilee activity. Convert selects the first session's
 * rows in start-time order and passes each row to ConvertRecord. ConvertRecord filters on the
 * comment-derived member details, completeness, frequency, member number, exchange and
 * once-per-band-per-day repeats, then scores a surviving QSO with calculatePoints and adds it to
 * myCalls and qsoList. Convert finally wraps qsoList in a result set labelled by month and year.
 * calculatePoints uses a static regex and callsign list, built on its first call and shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Text;

using static QuavaVan.ActivityCore;


namespace QuavaVan.FistsActivities
{
    class RoyalPlatinumJubileeConverter_2022 : RoyalPlatinumJubileeConverter
    {
        private FistsActivity.ExchangeDetails exchange;
        private ActivityCore.TransmittedCallsignList myCalls;

        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl,
            FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter,
                int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates,
                FistsActivity activity,
                out FistsActivityResultSet results)
        {
            // A new list on each Convert, created before the loop because ConvertRecord adds to
            // it; qsoList, by contrast, is not reset.
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

            DateTime startDate = activity.Sessions[0].Start;
            DateTime endDate = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;
            this.exchange = activity.Exchange;

            // Get the log data set
            if (tbl != null)
            {
                // The 2016 row filter limits rows to the session bounds, and sorting by
                // COL_TIME_ON passes them to ConvertRecord in start-time order.
                string filter = activity.GetRowFilter2016(startDate, endDate);
                string sort = "COL_TIME_ON ASC";

                System.Data.DataView dv = new System.Data.DataView(tbl, filter, sort, System.Data.DataViewRowState.CurrentRows);

                foreach (System.Data.DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow logbookRecord = (LogbookDataSet.LOGBOOKRow)drv.Row;
                    Utilities.RemoveNulls(logbookRecord);

                    DateTime startTime = logbookRecord.COL_TIME_ON;

                    Callsign callsign = Callsign.GetCallsign(logbookRecord.COL_CALL);
                    string ccName = logbookRecord.COL_NAME.Trim();
                    string ccQth = logbookRecord.COL_QTH;
                    string ccState = logbookRecord.COL_STATE;
                    string band = logbookRecord.COL_BAND;
                    double freq = logbookRecord.COL_FREQ;
                    string rstRcvd = logbookRecord.COL_RST_RCVD;
                    string rstSent = logbookRecord.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(logbookRecord.COL_QSO_COMPLETE);
                    string operater = logbookRecord.COL_OPERATOR;
                    string stationCallsign = logbookRecord.COL_STATION_CALLSIGN;
                    string ownerCallsign = logbookRecord.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = logbookRecord.COL_FISTS;

                    // ConvertRecord reads member details and fallback name and QTH from this
                    // merged comment text.
                    string comment = Utilities.CombineCommentFields(logbookRecord);

                    ConvertRecord(startTime, callsign, ccName, ccQth, ccState, band, freq, rstRcvd, rstSent, qsoComplete, operater,
                        ownerCallsign, stationCallsign, fistsMemberNo, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("StraightKeyWeekConverter.Convert: No data table supplied");
            }


            // The session supplies only the filter bounds. The label, entry file name and month
            // date come from the monthName, monthNumber and yearNumber arguments, and new DateTime
            // throws if monthNumber is outside 1 to 12. sourceDetails is passed straight through
            // to the result set.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, String.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl,
                        activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                        new DateTime(yearNumber, monthNumber, 1), this.myCalls, sourceDetails);

            results.LastEntryDate = lastEntryDate;

            // Create the sorted list of FISTS QSO results
            results.Results.Add(new FistsActivityResult(this.qsoList));

            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Each check runs only if nothing before it rejected the record. The comment extraction
        /// and an incomplete QSO reject silently; frequency, member number, exchange and repeat
        /// failures each add a message.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq, string rstRcvd, string rstSent,
            bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string comment, MessageReporting reporter)
        {
            int qsoMemberNo;
            bool ignore;

            QsoCommentValues qsoCommentValues = new QsoCommentValues(comment, false);
            // Supplies the member number used by the later checks and by scoring, and the initial
            // ignore flag that the completeness test is ORed onto.
            Utilities.ExtractFistsFromComment2016(qsoCommentValues, fistsMemberNo, out qsoMemberNo, out ignore);

            ignore = ignore || !qsoComplete;

            if (!ignore)
            {
                string errorMessage;

                // freq is passed by ref, so the value validated against the band is the one stored
                // in the QSO.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out errorMessage))
                {
                    reporter.AddGeneral(startTime, callsign, errorMessage);
                    ignore = true;
                }

                if (!ignore)
                {
                    // Reports its own message and overwrites ignore, which is false whenever this
                    // runs, so no earlier rejection is lost.
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, qsoMemberNo, reporter, out ignore);
                }

                if (!ignore)
                {
                    // Name falls back from the log to the comment; QTH falls back from the log to
                    // the comment and then to State.
                    if (name.Length == 0)
                    {
                        name = qsoCommentValues.Name;
                    }

                    if (qth.Length == 0)
                    {
                        qth = qsoCommentValues.Qth;
                    }

                    // If still no QTH, see if there's a State
                    if (qth.Length == 0 && state.Length != 0)
                    {
                        qth = state;
                    }

                    errorMessage = ActivityCore.ValidateExchange(this.exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);

                    if (errorMessage.Length != 0)
                    {
                        ignore = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + errorMessage);
                    }
                }

                // The repeat check uses both the callsign and the member number, and its message
                // tells the user which exclude tag to put on the unwanted QSO.
                if (!ignore && this.utils.WorkedCallsignOrMemberMaxOncePerBandPerDay2022(callsign, band, qsoMemberNo, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day per band is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
                    ignore = true;
                }

                if (!ignore)
                {
                    string explain;

                    int points = 1;
                    
                    // calculatePoints sets both the points and the explanation stored on the QSO;
                    // a QSO counts as a member QSO when its member number is above zero.
                    points = calculatePoints(callsign, qsoMemberNo > 0, out explain);

                    // startTime fills both time arguments; the member number and the validated
                    // frequency are stored with the QSO.
                    FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq,
                        callsign, rstRcvd, rstSent, 0, 0, name, qth, -1, "", state, qsoMemberNo, 0, String.Empty, String.Empty, stationCallsign, operater, ownerCallsign,
                        "", "", 0, null);

                    qso.Explain = explain;
                    qso.Points = points;

                    this.myCalls.AddCallsign(qso);
                    this.qsoList.Add(qso);
                }

            }
        }

        /// <summary>
        /// Starts at 1 and adds 1 when the base callsign matches ^[MG2]Q, 1 for a member, and 5 for
        /// an HQ club or a listed callsign, building a comma-separated explanation prefixed with
        /// Bonus. For example, a member whose base callsign starts with GQ and that is also an HQ
        /// club scores 1+1+1+5 = 8, with the explanation Bonus +1 (UK Q prefix), +1 (member), +5
        /// (FISTS-held call). A non-member with no match scores 1 and gets an empty explanation.
        /// </summary>
        private static int calculatePoints(Callsign callsign, bool fistsMember, out string explain)
        {
            System.Text.StringBuilder explainBuilder = new System.Text.StringBuilder(64);

            int points = 1;

            // The regex and the list are set up together on first use, and the null check on
            // pointsRegex guards both, so the list is filled once.
            if (pointsRegex == null)
            {
                pointsRegex = new System.Text.RegularExpressions.Regex("^[MG2]Q");

                ukHqQCallsigns.Add("GQ0IPX");
                ukHqQCallsigns.Add("GQ3ZQS");
                ukHqQCallsigns.Add("MQ5IPX");
            }

            // The pattern requires M, G or 2 as the first character and Q as the second, and it is
            // tested against the base callsign rather than the full logged call.
            if (pointsRegex.IsMatch(callsign.BaseCallsign))
            {
                points++;
                // The separator is added only when the builder already holds text, so the first
                // bonus has no leading comma.
                explainBuilder.Append(String.Format("{0}+1 (UK Q prefix)", explainBuilder.Length == 0 ? String.Empty : ", "));
            }

            if (fistsMember)
            {
                points++;
                explainBuilder.Append(String.Format("{0}+1 (member)", explainBuilder.Length == 0 ? String.Empty : ", "));
            }

            if (callsign.IsFistsInternationalHqClub || callsign.IsFistsNationalHqClub || ukHqQCallsigns.Contains(callsign.BaseCallsign))
            {
                points += 5;
                explainBuilder.Append(String.Format("{0}+5 (FISTS-held call)", explainBuilder.Length == 0 ? String.Empty : ", "));
            }

            if (explainBuilder.Length > 0)
            {
                // Bonus is prefixed only when at least one bonus applied; with no bonus, explain
                // stays empty.
                explainBuilder.Insert(0, "Bonus ");
            }

            explain = explainBuilder.ToString();

            return points;
        }


        private Utilities utils = new Utilities();

        List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

        /// <summary>
        /// Static, so shared by all instances; created by the first calculatePoints call.
        /// </summary>
        private static System.Text.RegularExpressions.Regex pointsRegex = null;

        /// <summary>
        /// Filled together with pointsRegex on the first calculatePoints call; holds base callsigns
        /// that earn the 5-point bonus.
        /// </summary>
        private static List<string> ukHqQCallsigns = new List<string>(3);
    }
}
