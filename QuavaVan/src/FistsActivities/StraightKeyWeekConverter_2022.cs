/*
 * Scores a logbook for Straight Key Week. Convert records the entrant's chapter, selects the first
 * session's rows in start-time order, and hands each row to ConvertRecord. ConvertRecord keeps
 * only complete straight-key QSOs started in permitted hours that also pass the frequency, member,
 * exchange and once-per-day checks. Each accepted QSO gets points from FistsPoints_1_3_5_8,
 * doubled when the worked station's known chapter differs from the entrant's, and is added to
 * myCalls, qsoList and the unique-callsign set. Convert then builds the result set from qsoList
 * and reports the unique callsign count.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using static QuavaVan.ActivityCore;


namespace QuavaVan.FistsActivities
{
    internal class StraightKeyWeekConverter_2022 : StraightKeyWeekConverter
    {
        private FistsActivity.ExchangeDetails exchange;
        private ActivityCore.TransmittedCallsignList myCalls;

        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl,
            FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, FistsActivity activity,
            out FistsActivityResultSet results)
        {
            // A new list on each Convert, created before the loop because ConvertRecord adds each
            // accepted QSO to it.
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

            DateTime startDate = activity.Sessions[0].Start;
            DateTime endDate = activity.Sessions[0].End;

            // Must be set before the row loop, because ConvertRecord compares each worked
            // station's chapter with it to decide whether to double points.
            this.entrantChapter = entrantCallsign.FistsChapter;

            reporter.Title = "Report on " + activity.Title;
            this.exchange = activity.Exchange;

            // Get the log data set
            if (tbl != null)
            {
                // The 2016 filter limits rows to the session bounds, and sorting by COL_TIME_ON
                // gives ConvertRecord the QSOs in start-time order.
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
                    string grid = logbookRecord.COL_GRIDSQUARE;
                    string propMode = logbookRecord.COL_PROP_MODE;

                    // This merged comment text supplies the straight-key flag, the member details,
                    // and fallback name and QTH.
                    string comment = Utilities.CombineCommentFields(logbookRecord);

                    ConvertRecord(startTime, callsign, ccName, ccQth, ccState, band, freq, rstRcvd, rstSent, qsoComplete, operater,
                        ownerCallsign, stationCallsign, fistsMemberNo, propMode, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("StraightKeyWeekConverter.Convert: No data table supplied");
            }

            // endMonthName, endMonthNumber and endYearNumber are all read from the session's
            // Start, so the result set's label, entry file name and month date follow the session
            // start, not any Convert argument.
            string endMonthName = Utilities.MonthNameEnglishLocal(activity.Sessions[0].Start);
            int endMonthNumber = activity.Sessions[0].Start.Month;
            int endYearNumber = activity.Sessions[0].Start.Year;


            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, String.Format("{0} {1}", endMonthName, endYearNumber.ToString()), activity.EntryUrl,
                        activity.SubstituteEntryFileName(endYearNumber.ToString(), endMonthName),
                        new DateTime(endYearNumber, endMonthNumber, 1), this.myCalls, sourceDetails);

            results.LastEntryDate = lastEntryDate;

            // Create the sorted list of FISTS QSO results
            results.Results.Add(new FistsActivityResult(this.qsoList));

            // The detail and the message both use the number of distinct base callsigns among
            // accepted QSOs; the message formats it with AdifNumberFormatInfo.
            results.SetDetail(KeyTypeConverter.Details.UniqueCallsignCount, uniqueCallsigns.Count);

            reporter.ReportMessage(String.Format("Number of unique callsigns: {0}", uniqueCallsigns.Count.ToString(Utilities.AdifNumberFormatInfo)));
            // Runs last, after the per-QSO messages and the count message have been added.
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Checks run in order, each only if nothing before it rejected the record. The comment
        /// extraction, a missing straight-key flag, an incomplete QSO, the propagation mode and a
        /// CQ callsign reject silently; the hour, frequency, member number, exchange and
        /// once-per-day checks add a message.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq, string rstRcvd, string rstSent,
            bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string propMode, string comment, MessageReporting reporter)
        {
            int qsoMemberNo;
            bool ignore;


            QsoCommentValues qsoCommentValues = new QsoCommentValues(comment, false);
            // After this, a record is kept only if the comment sets Skw, the QSO is complete, the
            // propagation mode is acceptable and the callsign is not a CQ; a failure on any of
            // these is silent.
            Utilities.ExtractFistsFromComment2016(qsoCommentValues, fistsMemberNo, out qsoMemberNo, out ignore);

            // Require complete straight key QSOs
            ignore = ignore || !(qsoCommentValues.Skw && qsoComplete) || !Utilities.IsAcceptablePropMode(propMode);
            
            ignore = ignore || callsign.IsCallsignCQ;

            if (!ignore)
            {
                // Only the start hour counts and minutes are free, so 15:59 is accepted but 14:02
                // is rejected because 14 is not a multiple of three.
                switch (startTime.Hour)
                {
                    case 0:
                    case 3:
                    case 6:
                    case 9:
                    case 12:
                    case 15:
                    case 18:
                    case 21:
                        break;
                    default:
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: The hour in the QSO start time is not 00, 03, 06, 09, 12, 15, 18, or 21");
                        ignore = true;
                        break;
                }
            }

            if (!ignore)
            {
                string errorMessage;

                // freq is passed by ref, and the validated value is the one stored in the QSO.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out errorMessage))
                {
                    reporter.AddGeneral(startTime, callsign, errorMessage);
                    ignore = true;
                }

                if (!ignore)
                {
                    // Reports its own message and overwrites ignore, which is false on entry here,
                    // so no earlier rejection is lost.
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, qsoMemberNo, reporter, out ignore);
                }

                if (!ignore)
                {
                    // Name falls back from the log to the comment; QTH falls back from the log to
                    // the comment and then to State. For example, an empty QTH, nothing in the
                    // comment and State ON give a QTH of ON.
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

                // Limits each station to one QSO per day on any band, matched by callsign or
                // member number; the message names the exclude tag the user can add to the
                // unwanted QSO.
                if (!ignore && this.utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, qsoMemberNo, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
                    ignore = true;
                }


                if (!ignore)
                {
                    // Base points come from the callsign and member number, before any chapter
                    // doubling.
                    int points = Utilities.FistsPoints_1_3_5_8(callsign, qsoMemberNo);

                    FistsLookup.Chapter destinationChapter = callsign.FistsChapter;
                
                    // Only accepted QSOs reach this point, so the count covers distinct base
                    // callsigns that scored. The stored int is never read and stays 0.
                    if (!this.uniqueCallsigns.ContainsKey(callsign.BaseCallsign))
                    {
                        this.uniqueCallsigns.Add(callsign.BaseCallsign, 0);
                    }
                
                
                    // Doubles only when both chapters are known and differ. For example, 3 base
                    // points for an EU entrant working an NA station become 6, while an EU-to-EU
                    // QSO, or one where either chapter is None, stays at 3.
                    if (this.entrantChapter != FistsLookup.Chapter.None && destinationChapter != FistsLookup.Chapter.None && destinationChapter != this.entrantChapter)
                    {
                        points *= 2;
                    }

                    string explain;

                    // explain names the worked station's chapter even when no doubling applied;
                    // None or an unlisted chapter gives an empty string.
                    switch (destinationChapter)
                    {
                        case FistsLookup.Chapter.EU:
                            explain = "Europe";
                            break;
                        case FistsLookup.Chapter.NA:
                            explain = "Americas";
                            break;
                        case FistsLookup.Chapter.DU:
                            explain = "Down Under";
                            break;
                        case FistsLookup.Chapter.EA:
                            explain = "East Asia";
                            break;
                        case FistsLookup.Chapter.None:
                        default:
                            explain = String.Empty;
                            break;
                    }

                    // startTime fills both time arguments; the validated frequency and the member
                    // number are stored with the QSO.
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

        private Utilities utils = new Utilities();
        /// <summary>
        /// Used as a set keyed by BaseCallsign. Convert does not clear it, so, like qsoList, it
        /// grows across calls on one instance.
        /// </summary>
        private Dictionary<string, int> uniqueCallsigns = new Dictionary<string, int>(256);
        /// <summary>
        /// None until Convert sets it; while it is None, no QSO's points are doubled.
        /// </summary>
        private FistsLookup.Chapter entrantChapter = FistsLookup.Chapter.None;

        /// <summary>
        /// Accepted QSOs in start-time order; Convert wraps the whole list in one
        /// FistsActivityResult.
        /// </summary>
        List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
    }
}
