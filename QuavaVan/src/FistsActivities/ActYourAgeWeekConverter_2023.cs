/*
 * Scores a week-long age-exchange activity from a logbook table. Convert takes the rows inside the
 * first session's start and end, in ascending start-time order, and passes each one to
 * ConvertRecord. ConvertRecord runs a chain of rejection checks and turns each QSO that survives
 * into one worth the logged age plus an hourly bonus. The age history for each base callsign lives
 * in AgeDetails objects, so the time-ordered walk is what lets a later QSO be judged against
 * earlier ones. Accepted QSOs collect in instance lists, which Convert wraps in a result set
 * together with the transmitted-callsign list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static QuavaVan.ActivityCore;
using static QuavaVan.FISTSLogConv;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// Tracks the age first accepted for one base callsign during the activity, and whether a
    /// single one-year increase (a birthday) has since been accepted.
    /// </summary>
    class AgeDetails
    {
        public string BaseCallsign;
        private int earliestAge;
        public bool BirthdayDuringWeek;

        /// <summary>
        /// Private and throwing, so an AgeDetails can only be made with a base callsign and a
        /// starting age.
        /// </summary>
        private AgeDetails()
        {
            throw new ApplicationException("QuavaVan.FistsActivities.AgeDetails: Parameterless constructor not allowed.");
        }

        public AgeDetails(string baseCallsign, int earliestAge)
        {
            BaseCallsign = baseCallsign;
            this.earliestAge = earliestAge;
            BirthdayDuringWeek = false;
        }

        /// <summary>
        /// Starting age, plus one once a birthday has been accepted: started at 64 it reads 64, and
        /// 65 after BirthdayDuringWeek is set.
        /// </summary>
        public int MostRecentAge
        {
            get
            {
                return BirthdayDuringWeek ? earliestAge + 1 : earliestAge;
            }
        }
    }

    class ActYourAgeWeekConverter_2023 : ExchangeYourAgeWeekConverter
    {
        #region public methods
        /// <summary>
        /// Only the first session's bounds and last entry date are used. The result set is labelled
        /// with the passed month name and year and dated the first of monthNumber. A null table
        /// clears the out parameter and throws.
        /// </summary>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl,
            SourceDetails sourceDetails,
            MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext,
            bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            // Rebuilt on each call, whereas qsoList, ages2 and utils are created with the instance
            // and not cleared here, so their state carries into a later call on the same instance.
            myCalls = new TransmittedCallsignList(entrantCallsign);

            var lastEntryDate = activity.Sessions[0].GetLastEntryDate();
            var startDate = activity.Sessions[0].Start;
            var expiryDate = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;

            exchange = activity.Exchange;

            if (tbl != null)
            {
                var ff = activity.GetRowFilter2016(startDate, expiryDate);
                var cc = "COL_TIME_ON ASC";
                // Sorting by start time matters, because the age-history and once-per-day checks
                // in ConvertRecord judge each QSO against the ones already processed.
                var dv = new DataView(tbl, ff, cc, DataViewRowState.CurrentRows);

                foreach (DataRowView drv in dv)
                {
                    var rv = (LogbookDataSet.LOGBOOKRow)drv.Row;
                    Utilities.RemoveNulls(rv);

                    var startTime = rv.COL_TIME_ON;
                    var callsign = Callsign.GetCallsign(rv.COL_CALL);
                    var name = rv.COL_NAME.Trim();
                    var band = rv.COL_BAND;
                    var freq = rv.COL_FREQ;
                    var rstRcvd = rv.COL_RST_RCVD;
                    var rstSent = rv.COL_RST_SENT;
                    var age = rv.COL_AGE;
                    var qsoComplete = Utilities.GetQsoComplete(rv.COL_QSO_COMPLETE);
                    var _operator = rv.COL_OPERATOR;
                    var stationCallsign = rv.COL_STATION_CALLSIGN;
                    var ownerCallsign = rv.COL_OWNER_CALLSIGN;
                    var propMode = rv.COL_PROP_MODE;
                    var comment = Utilities.CombineCommentFields(rv);

                    ConvertRecord(startTime, callsign, name, band, freq, rstRcvd, rstSent, age, qsoComplete, _operator, ownerCallsign, stationCallsign, propMode, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("ActYourAgeWeekConverter_2023.Convert: No data table supplied");
            }

            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl,
                                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), myCalls, sourceDetails)
            {
                LastEntryDate = lastEntryDate
            };

            results.Results.Add(new FistsActivityResult(qsoList));

            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Each check runs only while the QSO is still accepted, so at most one reason is reported
        /// per QSO. Exclusion, incompleteness, propagation mode and CQ drop it silently; the later
        /// checks report why.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string band, double freq, string rstRcvd, string rstSent, int age, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, string propMode, string comment, MessageReporting reporter)
        {
            var qsoCommentValues = new QsoCommentValues(comment, false);

            bool ignoreQso = qsoCommentValues.FistsActivitiesExclude;
            // && binds tighter than ||, so a CQ callsign is dropped whatever the other flags say.
            // Overall the QSO is dropped if excluded, incomplete, made over an unacceptable
            // propagation mode, or logged to CQ.
            ignoreQso |= !ignoreQso && ((qsoComplete == false) || !Utilities.IsAcceptablePropMode(propMode)) || callsign.IsCallsignCQ;

            if (!ignoreQso)
            {
                bool freqIsValid = Utilities.ValidateFreqWithMessage(band, ref freq, out var validate);
                if (!freqIsValid)
                {
                    reporter.AddGeneral(startTime, callsign, validate);
                    ignoreQso = true;
                }

                if (!ignoreQso)
                {
                    // Only the name and the sent and received reports come from the log for
                    // exchange validation; an empty returned string means the exchange passed.
                    var exchangeError = ValidateExchange(exchange, name, string.Empty, rstRcvd, rstSent, 99, string.Empty, string.Empty);

                    if (exchangeError.Length > 0)
                    {
                        ignoreQso = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + exchangeError);
                    }
                }

                if (!ignoreQso)
                {
                    // A missing or non-positive logged age falls back to an age written in the
                    // comment, but only if that age is positive.
                    if (age <= 0)
                    {
                        var qsoCommentAge = qsoCommentValues.Age;
                        if (qsoCommentAge > 0)
                            age = qsoCommentAge;
                    }
                    if (!Utilities.IsValidAge(age))
                    {
                        reporter.AddGeneral(startTime, callsign, (age <= 0) ? "Age not provided or implausible" : "Age " + age.ToString() + " is invalid");
                        ignoreQso = true;
                    }
                }

                if (!ignoreQso)
                {
                    // Age history is keyed by base callsign. Starting at 64: a later 64 passes; 65
                    // sets the birthday flag, so the expected age becomes 65; 63, or 64 after that
                    // birthday, is rejected as going backwards; 66, or any rise after the
                    // birthday, is rejected as a jump. Rejections leave the history unchanged.
                    if (ages2.TryGetValue(callsign.BaseCallsign, out var ad))
                    {
                        if (age < ad.MostRecentAge)
                        {
                            reporter.AddGeneral(startTime, callsign, "Age was recorded earlier in the week as " + ad.MostRecentAge.ToString() + " but has gone backwards to " + age.ToString());
                            ignoreQso = true;
                        }
                        else if (age > ad.MostRecentAge)
                        {
                            if (ad.BirthdayDuringWeek)
                            {
                                reporter.AddGeneral(startTime, callsign, "Age was recorded earlier in the week as " + ad.MostRecentAge.ToString() + " but has jumped to " + age.ToString());
                                ignoreQso = true;
                            }
                            else if (age > (ad.MostRecentAge + 1))
                            {
                                reporter.AddGeneral(startTime, callsign, "Age was recorded earlier in the week as " + ad.MostRecentAge.ToString() + " but has jumped to " + age.ToString());
                                ignoreQso = true;
                            }
                            else
                            {
                                // Set before the once-per-day check, so the birthday stands even
                                // if this QSO is then dropped as a repeat.
                                ad.BirthdayDuringWeek = true;
                            }
                        }
                    }
                    else
                    {
                        // The first age seen becomes the baseline. It is recorded before the
                        // once-per-day check, so it stays even if that check drops this QSO.
                        ages2.Add(callsign.BaseCallsign, new AgeDetails(callsign.BaseCallsign, age));
                    }
                }

                if (!ignoreQso)
                {
                    // The utils instance persists across calls; a true result means this callsign
                    // or member has already been worked on this day.
                    if (utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, -1, startTime))
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
                        ignoreQso = true;
                    }
                }

                if (!ignoreQso)
                {
                    // Points are the age plus a bonus: an age of 65 at 09:15 earns a bonus of 7
                    // for 72 in all, while at 10:15 it earns 65.
                    var subPoints = bonusPoints(startTime, age);
                    var points = age + subPoints;
                    var qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign,
                        rstRcvd, rstSent, 0d, 0d, name,
                        string.Empty, -1, string.Empty,
                        string.Empty, -1, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, 
                        string.Empty, string.Empty, age, null) { SubPoints = subPoints, Points = points };

                    myCalls.AddCallsign(qso);
                    qsoList.Add(qso);
                }
            }
        }
        #endregion public methods

        #region private methods
        /// <summary>
        /// The bonus applies only in hours 0, 3, 6 and so on up to 21, and is a tenth of the age
        /// rounded half away from zero: 65 gives 6.5, so 7; 64 gives 6.4, so 6; 5 gives 0.5, so 1.
        /// </summary>
        static private int bonusPoints(DateTime startTime, int age)
        {
            return startTime.Hour % 3 == 0 ? (int)Math.Round(age / 10f, MidpointRounding.AwayFromZero) : 0;
        }
        #endregion private methods

        #region private fields
        private FistsActivity.ExchangeDetails exchange;
        private TransmittedCallsignList myCalls;
        private Utilities utils = new Utilities();
        /// <summary>
        /// Age history per base callsign, kept for the whole log.
        /// </summary>
        private Dictionary<string, AgeDetails> ages2 = new Dictionary<string, AgeDetails>(100);
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        #endregion private fields
    }
}
