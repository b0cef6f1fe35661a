/*
 * Turns a logbook table into Mechanical Key Week results. Convert keeps rows inside the first
 * session's window, sorted by time, and passes each row's fields, including the FISTS member
 * number column, to ConvertRecord. ConvertRecord works out the member number from the column and
 * the comment, requires the MKW marker, and then checks frequency, member number, exchange and
 * once-per-day limits. Points start at the 1/3/5/8 value and double for a member QSO with a
 * different FISTS chapter from the entrant's. Convert must set entrantChapter, exchange and
 * myCalls before any ConvertRecord call.
 */
using System;
using System.Collections.Generic;
using System.Data;

using AdifUtilities;



using static QuavaVan.ActivityCore;
using static QuavaVan.MessageBoxEx;

namespace QuavaVan.FistsActivities
{
    internal class MechanicalKeyWeekConverter_2023 : MechanicalKeyDaysConverter
    {
        private readonly Utilities utils = new Utilities();
        /// <summary>
        /// Each accepted QSO's base callsign is stored as a key, once; the stored value is always
        /// 0.
        /// </summary>
        private readonly Dictionary<string, int> uniqueCallsigns = new Dictionary<string, int>(256);
        /// <summary>
        /// Taken from the entrant's callsign in Convert. While it is None, no QSO's points are
        /// doubled.
        /// </summary>
        private FistsLookup.Chapter entrantChapter = FistsLookup.Chapter.None;
        private FistsActivity.ExchangeDetails exchange;
        private TransmittedCallsignList myCalls;
        private readonly List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

        /// <summary>
        /// Event handler to convert a data table to Mechanical Key Week format
        /// </summary>
        /// <param name="entrantCallsign"></param>
        /// <param name="tbl"></param>
        /// <param name="sourceDetails"></param>
        /// <param name="reporter"></param>
        /// <param name="activity"></param>
        /// <param name="results"></param>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, FistsActivity activity, out FistsActivityResultSet results)
        {
            myCalls = new TransmittedCallsignList(entrantCallsign);

            DateTime maxDateTime = activity.Sessions[0].GetLastEntryDate();

            DateTime activityStartDateTime = activity.Sessions[0].Start;
            DateTime activityEndDateTime = activity.Sessions[0].End;

            // Must be set before the row loop, because ConvertRecord compares each worked
            // station's chapter with it.
            this.entrantChapter = entrantCallsign.FistsChapter;

            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;

            if (tbl != null)
            {
                string rowFilter = activity.GetRowFilter2016(activityStartDateTime, activityEndDateTime);
                string sortExpression = "COL_TIME_ON ASC";

                DataView dv = new DataView(tbl, rowFilter, sortExpression, DataViewRowState.CurrentRows);

                foreach (DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow drw = drv.Row as LogbookDataSet.LOGBOOKRow;
                    // Nulls are replaced because the typed accessors below throw on DBNull, and
                    // the code after relies on non-null strings.
                    Utilities.RemoveNulls(drw);

                    DateTime timeOn = drw.COL_TIME_ON;

                    Callsign callsign = Callsign.GetCallsign(drw.COL_CALL);

                    string name = drw.COL_NAME.Trim();
                    string qth = drw.COL_QTH;
                    string state = drw.COL_STATE;

                    string band = drw.COL_BAND;
                    double freq = drw.COL_FREQ;

                    string rstRcvd = drw.COL_RST_RCVD;
                    string rstSent = drw.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(drw.COL_QSO_COMPLETE);

                    string operater = drw.COL_OPERATOR;
                    string stationCallsign = drw.COL_STATION_CALLSIGN;
                    string ownerCallsign = drw.COL_OWNER_CALLSIGN;

                    // Passed through as is; ConvertRecord combines it with any member number found
                    // in the comment.
                    int fistsMemberNo = drw.COL_FISTS;

                    string propMode = drw.COL_PROP_MODE;

                    string comment = Utilities.CombineCommentFields(drw);

                    ConvertRecord(timeOn, callsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo, propMode, comment, reporter);
                }
            }
            else
            {
                results = null;
                // results is set to null before the throw, so no partial result set is produced.
                throw new ApplicationException("StraightEightConverter_2023.Convert: No data table supplied");
            }

            // The month and year come from the first session's start date, not from the caller.
            string monthNameString = Utilities.MonthNameEnglishLocal(activity.Sessions[0].Start);
            int month = activity.Sessions[0].Start.Month;
            int year = activity.Sessions[0].Start.Year;
            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, $"{monthNameString} {year.ToString()}",
                                                 activity.EntryUrl, activity.SubstituteEntryFileName(year.ToString(), monthNameString), new DateTime(year, month, 1), myCalls, sourceDetails)
            {
                LastEntryDate = maxDateTime
            };

            results.Results.Add(new FistsActivityResult(qsoList));

            if (qsoList.Count > 0 || reporter.HasMessages)
            {
                reporter.CombineMessages(false);
            }
            else
            {
                string msg = activity.NoQsosFoundText(year, month);

                if ( !string.IsNullOrEmpty(msg) )
                {
                    reporter.ReportMessage(msg);
                }
            }
        }

        /// <summary>
        /// Convert to a row in results.
        /// </summary>
        /// <param name="startTime">Time and date of QSO</param>
        /// <param name="callsign">Callsign to convert to a row.</param>
        /// <param name="band">Band from converted LOGBOOK entry</param>
        /// <param name="freq">Frequency of QSO</param>
        /// <param name="qsoComplete">Set to true if QSL received/sent</param>
        /// <param name="operater"></param>
        /// <param name="ownerCallsign"></param>
        /// <param name="stationCallsign"></param>
        /// <param name="fistsMemberNo"></param>
        /// <param name="propMode"></param>
        /// <param name="comment"></param>
        /// <param name="reporter"></param>

        public void ConvertRecord( DateTime startTime, Callsign callsign, 
                                   string name, string qth, string state,
                                   string band, double freq,
                                   string rstRcvd, string rstSent,
                                   bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string propMode,
                                   string comment, MessageReporting reporter)
        {
            QsoCommentValues qcv = new QsoCommentValues(comment, true);

            // Produces the member number to use, plus a flag. When the flag is set, the next line
            // drops the QSO without a message.
            Utilities.ExtractFistsFromComment2016(qcv, fistsMemberNo, out int memberNumber, out bool issuedFistsMemberExceptionWarning);

            // A QSO is kept only if its comment carries the MKW marker, it is complete, its
            // propagation mode is acceptable and it is not a CQ call.
            bool excludeRecord = !(!issuedFistsMemberExceptionWarning && qcv.Mkw && qsoComplete && Utilities.IsAcceptablePropMode(propMode)) || callsign.IsCallsignCQ;

            if (!excludeRecord)
            {
                string warning;

                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out warning))
                {
                    reporter.AddGeneral(startTime, callsign, warning);
                    excludeRecord = true;
                }

                if (!excludeRecord)
                {
                    // excludeRecord is overwritten through out; this point is reached only while
                    // it is false, so earlier rejections are not lost.
                    ValidateMemberNo_2016(startTime, callsign, memberNumber, reporter, out excludeRecord);
                }

                if (!excludeRecord)
                {
                    if (name.Length == 0)
                    {
                        name = qcv.Name;
                    }
                    if (qth.Length == 0)
                    {
                        qth = qcv.Qth;
                    }

                    if (qth.Length == 0 && state.Length != 0)
                    {
                        qth = state;
                    }

                    string validExchangeMessage = ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);

                    if (validExchangeMessage.Length != 0)
                    {
                        excludeRecord = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + validExchangeMessage);
                    }
                }

                // Unlike the 2024-style check, this one also receives the member number.
                if (!excludeRecord && utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, memberNumber, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.");
                    excludeRecord = true;
                }

                if (!excludeRecord)
                {
                    int points = Utilities.FistsPoints_1_3_5_8(callsign, memberNumber);
                    FistsLookup.Chapter workedCallsignChapter = callsign.FistsChapter;

                    string explanation = string.Empty;

                    if (!uniqueCallsigns.ContainsKey(callsign.BaseCallsign))
                    {
                        uniqueCallsigns.Add(callsign.BaseCallsign, 0);
                    }

                    if (memberNumber > 0)
                    {   // FISTS Member
                        // For example, an EU entrant working an NA member whose base value is 3
                        // scores 6. The same QSO with an EU member stays at 3, and it also stays
                        // at 3 if either chapter is None.
                        if (entrantChapter != FistsLookup.Chapter.None && workedCallsignChapter != FistsLookup.Chapter.None && workedCallsignChapter != entrantChapter)
                        {   // Only count FISTS Member multipliers if the FISTS Member QSO is actually with a different FISTS chapter
                            points *= 2;
                        }


                        // The chapter label is set for every member QSO, whether or not its points
                        // were doubled; non-members keep an empty explanation.
                        switch (workedCallsignChapter)
                        {
                            case FistsLookup.Chapter.EU: explanation = "Europe"; break;
                            case FistsLookup.Chapter.NA: explanation = "Americas"; break;
                            case FistsLookup.Chapter.DU: explanation = "Down Under"; break;
                            case FistsLookup.Chapter.EA: explanation = "East Asia"; break;
                            case FistsLookup.Chapter.None:
                            default:
                                explanation = string.Empty;
                                break;
                        }
                    }

                    // Unlike the other converters, this one stores state and the member number in
                    // the QSO along with the chapter explanation.
                    FistsAwardQso fistsAwardQso = new FistsAwardQso( callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign,
                                                                     rstRcvd, rstSent, 0, 0, name, qth, -1, string.Empty, state, memberNumber, 0, string.Empty, string.Empty, 
                                                                     stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null)
                    {
                        Explain = explanation,
                        Points = points
                    };

                    myCalls.AddCallsign( fistsAwardQso );
                    qsoList.Add(fistsAwardQso);
                }
            }
        }
    }
}
