/*
 * Scores a month's Chadburn Cup session from a logbook table and returns its accepted QSOs as a
 * FISTS activity result set. Convert first makes sure valid club and operator default callsigns
 * are in settings, showing a dialog if needed. It then filters the session's rows, sorted by time,
 * and passes each row to ConvertRecord. ConvertRecord runs a chain of checks, scores the QSOs that
 * pass with GetPoints, and adds them to qsoList and myCalls. The per-day duplicate dictionaries
 * and the club defaults are instance fields that Convert fills and ConvertRecord reads and
 * updates, so Convert must set them before any ConvertRecord call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using ControlLibrary;

namespace QuavaVan.FistsActivities
{
    class ChadburnCupConverter_2022 : ChadburnCupConverter
    {
        /// <summary>
        /// Assigned from the activity in Convert; nothing in this class reads it afterwards.
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;
        /// <summary>
        /// Seeded with the club default callsign in Convert; each accepted QSO is added, and the
        /// list is passed into the result set.
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls;

        /// <summary>
        /// Obtains the Chadburn Cup Activity results and puts them in a FISTS log
        /// </summary>
        /// <param name="entrantStationCallsign">Station callsign that entrant used</param>
        /// <param name="tbl">Log Table of contacts</param>
        /// <param name="sourceDetails">User's details</param>
        /// <param name="reporter">Message handler</param>
        /// <param name="monthNumber">Month number</param>
        /// <param name="monthName">Month name</param>
        /// <param name="yearNumber">Year number</param>
        /// <param name="includeYearInDates">Whether should include year in dates</param>
        /// <param name="activity">The Activity details</param>
        /// <param name="results">Returned results</param>
        public override void Convert(Callsign entrantStationCallsign,  LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            FistsActivitySubmitEntrySettings settings = FistsActivitySubmitEntrySettings.Default;

            // When no club default is stored yet and the entrant's station callsign is a FISTS
            // club, that callsign becomes the default and is saved, so the dialog below may not
            // need to appear.
            if (string.IsNullOrEmpty(settings.FistsChadburnCupClubCallsignDefault) && entrantStationCallsign.IsFistsClub)
            {
                settings.FistsChadburnCupClubCallsignDefault = entrantStationCallsign.ToString();
                settings.Save();
            }

            DateTime startTime, endTime, lastEntryDate;

            // Both defaults must validate; if either fails, the user is asked for callsign details
            // before any scoring starts.
            if ((ValidateClubCallsignDefault(settings.FistsChadburnCupClubCallsignDefault) != ClubCallsignResult.Ok)
                ||
                (ValidateOperatorCallsignDefault(settings.FistsChadburnCupOperatorCallsignDefault) != OperatorCallsignResult.Ok)
                )
            {
                ChadburnCupCallsignDetails callsignDetails = new ChadburnCupCallsignDetails();

                DialogResult dr = callsignDetails.ShowDialog();
                // The dialog result is read into dr before the form is disposed, so disposing it
                // here is safe.
                callsignDetails.Dispose();

                // If the dialog is cancelled or closed, results is null and no rows are processed.
                if (dr != DialogResult.OK)
                {
                    results = null;
                    return;
                }
            }

            clubCallsignDefault = Callsign.GetCallsign(settings.FistsChadburnCupClubCallsignDefault) ;
            operatorCallsignDefault = Callsign.GetCallsign(settings.FistsChadburnCupOperatorCallsignDefault);
            // Every station callsign in ConvertRecord must carry this member number, and a
            // contacted station with this number is rejected as the same club.
            clubMemberNo = clubCallsignDefault.FistsMemberNo;
            myCalls = new ActivityCore.TransmittedCallsignList(clubCallsignDefault);

            List<ActivitySession> sessions = activity.GetActivitySessionsForMonth(monthNumber);

            // With no session in the month, an empty result set is returned that holds the
            // message, and the log is not read.
            if (sessions.Count == 0)
            {
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty, "There is no " + activity.Title + " in " + monthName + " " + yearNumber.ToString(), 0, 0);
                reporter.ReportMessage("There are no details available for " + activity.Title + " in " + monthName + " " + yearNumber.ToString());
            }
            else
            {
                // Only the first session of the month sets the time window and the last entry
                // date.
                startTime = sessions[0].Start;
                endTime = sessions[0].End;
                lastEntryDate = sessions[0].GetLastEntryDate();

                reporter.Title = "Report on " + activity.Title;
                exchange = activity.Exchange;

                if (tbl != null)
                {
                    string filter = activity.GetRowFilter2016(startTime, endTime);
                    // Ascending time order matters: the per-day duplicate checks keep the first
                    // QSO of each day and reject later ones, so another order would change which
                    // QSO scores.
                    string sort = "COL_TIME_ON ASC";

                    DataView dv = new DataView(tbl, filter, sort, DataViewRowState.CurrentRows);

                    foreach (DataRowView drv in dv)
                    {
                        LogbookDataSet.LOGBOOKRow rw = (LogbookDataSet.LOGBOOKRow)(drv.Row);

                        // Typed DataSet row properties throw when a column holds DBNull, so nulls
                        // are removed before the fields below are read.
                        Utilities.RemoveNulls(rw);

                        DateTime qsoTime = rw.COL_TIME_ON;
                        Callsign callsign = Callsign.GetCallsign(rw.COL_CALL);
                        string name = rw.COL_NAME.Trim();
                        string qth = rw.COL_QTH;
                        string state = rw.COL_STATE;
                        string band = rw.COL_BAND;
                        double freq = rw.COL_FREQ;
                        string rstRcvd = rw.COL_RST_RCVD;
                        string rstSent = rw.COL_RST_SENT;
                        bool qsoComplete = Utilities.GetQsoComplete(rw.COL_QSO_COMPLETE);
                        string operater = rw.COL_OPERATOR;
                        string stationCallsign = rw.COL_STATION_CALLSIGN;
                        string ownerCallsign = rw.COL_OWNER_CALLSIGN;
                        int fistsMemberNo = rw.COL_FISTS;
                        string propMode = rw.COL_PROP_MODE;
                        string comment = Utilities.CombineCommentFields(rw);

                        ConvertRecord(qsoTime, callsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo, propMode, comment, reporter);
                    }
                }
                else
                {
                    results = null;
                    throw new ApplicationException("AnniversaryConverter.Convert: No data table supplied");
                }

                // The result set is dated the first day of the scored month and wraps all of
                // qsoList in a single FistsActivityResult.
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName, string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), myCalls, sourceDetails);
                results.LastEntryDate = lastEntryDate;
                results.Results.Add(new FistsActivityResult(qsoList));
                reporter.ReportMessage(string.Format("Club: #{0}, {1}\r\nStation callsign default: {2}\r\nOperator callsign default: {3}",
                    clubCallsignDefault.FistsMemberNo.ToString(),
                    clubCallsignDefault.FistsName,
                    clubCallsignDefault.ToString(),
                    operatorCallsignDefault.BaseCallsign));

                reporter.CombineMessages(false);
            }
        }

        /// <summary>
        /// Extracts the key items from a QSO, validates, and puts them in a results log
        /// </summary>
        /// <param name="startTime">QSO time start</param>
        /// <param name="callsign">QSO callsign</param>
        /// <param name="name">QSO name</param>
        /// <param name="qth">QSO qth</param>
        /// <param name="state">QSO state</param>
        /// <param name="band">QSO band</param>
        /// <param name="freq">QSO freq</param>
        /// <param name="rstRcvd">QSO RST Rcvd</param>
        /// <param name="rstSent">QSO RST Sent</param>
        /// <param name="qsoComplete">Whether QSO is complete</param>
        /// <param name="comment">QSO comment</param>
        /// <param name="reporter">Message Processor</param>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq, string rstRcvd, string rstSent, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string propMode, string comment, MessageReporting reporter)
        {
            int csFistsMemberNo;
            bool ignore;

            // The comment fields can supply the contacted station's FISTS number and can mark the
            // QSO to be ignored.
            QsoCommentValues vals = new QsoCommentValues(comment, false);

            Utilities.ExtractFistsFromComment2016(vals, fistsMemberNo, out csFistsMemberNo, out ignore);

            // QSOs that are flagged ignore, incomplete, on an unacceptable propagation mode, or
            // logged to a CQ callsign are dropped silently, with no message to the reporter.
            if (!(ignore ||
                  (false == qsoComplete) ||
                  !Utilities.IsAcceptablePropMode(propMode)  ||
                  callsign.IsCallsignCQ))
            {
                string revisedCommentField;

                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out revisedCommentField))
                {
                    reporter.AddGeneral(startTime, callsign, revisedCommentField);
                    ignore = true;
                }

                if (!ignore)
                {
                    if (!(csFistsMemberNo > 0))
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: No FISTS member number in log entry");
                        ignore = true;
                    }
                }

                if (!ignore)
                {
                    // This call overwrites ignore, so it only runs while ignore is still false.
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, csFistsMemberNo, reporter, out ignore);
                }

                Callsign stationCall = null;
                Callsign operatorCall = null;

                // A blank station or operator column falls back to the defaults chosen in Convert.
                stationCall = string.IsNullOrEmpty(stationCallsign) ? clubCallsignDefault : Callsign.GetCallsign(stationCallsign);
                operatorCall = string.IsNullOrEmpty(operater) ? operatorCallsignDefault : Callsign.GetCallsign(operater);

                if (!ignore)
                {
                    if (!stationCall.IsFistsClub)
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Station callsign " + stationCall.ToString() + " is not a recognised FISTS-affiliated club callsign");
                        ignore = true;
                    }
                    else
                    {
                        // A club station callsign is still rejected when its member number differs
                        // from the club default's, for example a second club's call.
                        if (stationCall.FistsMemberNo != clubMemberNo)
                        {
                            reporter.AddGeneral(startTime, callsign, "QSO ignored: Station callsign " + stationCall.ToString() + " is not for FISTS-affiliated club " + clubCallsignDefault.BaseCallsign + " #" + clubMemberNo.ToString());
                            ignore = true;
                        }
                    }
                }

                if (!ignore)
                {
                    if (csFistsMemberNo == clubMemberNo)
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: QSOs between the same club are not allowed: " + stationCall.FistsName + " #" + csFistsMemberNo.ToString());
                        ignore = true;
                    }
                }

                if (!ignore)
                {
                    if (operatorCall.IsFistsClub)
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Operator callsign " + operatorCall.ToString() + " is invalid.  It must be the operator's personal callsign rather than a club callsign");
                        ignore = true;
                    }
                }

                // Duplicate checks come last, so a QSO rejected by an earlier check never uses up
                // that day's slot for the member or club.
                if (!ignore)
                {
                    if (callsign.IsFistsClub)
                    {
                        if (this.GetWorkedClubMax(csFistsMemberNo, startTime, callsign, band))
                        {
                            reporter.AddGeneral(startTime, callsign, "QSO ignored: Club already contacted today with the same club callsign and same band");
                            ignore = true;
                        }
                    }
                    else
                    {
                        if (this.GetWorkedMemberMax(csFistsMemberNo, startTime))
                        {
                            reporter.AddGeneral(startTime, callsign, "QSO ignored: Member already contacted today");
                            ignore = true;
                        }
                    }
                }

                if (!ignore)
                {
                    string explanation = string.Empty;

                    int points = GetPoints(callsign, out explanation);

                    // The start time is passed as both start and end with a zero duration; the
                    // station call is stored as entered or defaulted, and the operator as its base
                    // callsign.
                    FistsAwardQso fa = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign, rstRcvd, rstSent, 0, 0, stationCall.ToString(), operatorCall.BaseCallsign, -1, string.Empty, state, csFistsMemberNo, 0, string.Empty, string.Empty, stationCall.ToString(), operatorCall.BaseCallsign, ownerCallsign, string.Empty, string.Empty, 0, (FistsAwardQso.FistsAmContestDetails)null);

                    fa.Points = points;
                    fa.Explain = explanation;

                    myCalls.AddCallsign(fa);

                    qsoList.Add(fa);
                }
            }
        }

        // Returns whether have done for this day
        private bool GetWorkedClubMax(int memberNo, DateTime startTime, Callsign callsign, string band)
        {
            // Returns true if the key for this club and day with this callsign's BaseHash, or the
            // key for this club and day on this band, already exists. Example: club 123 worked on
            // 20220305 on 40M adds "123|20220305|<hash>" and "123|20220305|40M"; a later 40M QSO
            // that day with a different callsign for the same club hits the band key and is
            // rejected, but 20M with a new callsign is accepted.
            bool callsignWorked = false;
            bool bandWorked = false;

            string strKeyPrefix = memberNo.ToString() + "|" + startTime.ToString("yyyyMMdd") + "|";
            string strKeyCS = strKeyPrefix + callsign.BaseHash;
            string strKeyBand = strKeyPrefix + band;

            callsignWorked = workedClubCallCounts.ContainsKey(strKeyCS);
            bandWorked = workedClubBandCounts.ContainsKey(strKeyBand);
        
            // Both keys are recorded only when the QSO is accepted; the stored value is always 1,
            // and only whether a key exists is checked.
            if (!callsignWorked && !bandWorked)
            {
                workedClubCallCounts[strKeyCS] = 1;
                workedClubBandCounts[strKeyBand] = 1;
            }

            return (callsignWorked||bandWorked);
        }

        // Returns whether have done for this day
        private bool GetWorkedMemberMax(int memberNo, DateTime startTime)
        {
            // The day comes from the DateTime exactly as it is logged, formatted as yyyyMMdd, so
            // the day boundary follows the log's own time values.
            string strKey = memberNo.ToString() + "|" + startTime.ToString("yyyyMMdd");

            if (workedMemberCounts.ContainsKey(strKey))
                workedMemberCounts[strKey] += 1;
            else
                workedMemberCounts.Add(strKey, 1);

            // The count only grows, so the first QSO per member per day returns false and every
            // later one returns true. Example: "456|20220305" gives 1 and false first, then 2 and
            // true.
            return workedMemberCounts[strKey] > 1;
        }

        private static int GetPoints(Callsign callsign, out string explanation)
        {
            int points;

            // The HQ check comes first, so a callsign that would also pass the associated-club
            // test scores 5, not 10.
            if (callsign.IsFistsInternationalHqClub || callsign.IsFistsNationalHqClub)
            {
                points = 5;
                explanation = "HQ callsign";
            }
            else if (callsign.IsFistsAssociatedClub)
            {
                points = 10;
                explanation = "Affiliated club";
            }
            else if (callsign.IsCurrentFistsMember)
            {
                points = 1;
                explanation = "Member";
            }
            else
            {
                // Non-members still pass through ConvertRecord and are kept with zero points.
                points = 0;
                explanation = "Non-member";
            }

            return points;
        }

        private Utilities utils = new Utilities();
        /// <summary>
        /// Never cleared in Convert, so a second Convert on the same instance adds to the QSOs of
        /// the first; Create always builds a new instance.
        /// </summary>
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        /// <summary>
        /// Stays -1 until Convert sets it from the club default.
        /// </summary>
        private int clubMemberNo = -1;

        private Callsign clubCallsignDefault = null;
        private Callsign operatorCallsignDefault = null;

        /// <summary>
        /// Keys are member number, day and base-callsign hash, as built in GetWorkedClubMax.
        /// </summary>
        Dictionary<string, int> workedClubCallCounts = new Dictionary<string, int>(100);
        /// <summary>
        /// Keys are member number, day and band, used to limit each club to one accepted QSO per
        /// band per day.
        /// </summary>
        Dictionary<string, int> workedClubBandCounts = new Dictionary<string, int>(100);
        /// <summary>
        /// Keys are member number and day, as built in GetWorkedMemberMax; the values count QSOs
        /// that reached the check.
        /// </summary>
        Dictionary<string, int> workedMemberCounts = new Dictionary<string, int>(100);
    }
}
