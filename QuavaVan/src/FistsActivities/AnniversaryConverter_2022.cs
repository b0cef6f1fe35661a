/*
 * Scores one month of a logbook for the FISTS Anniversary activity. Convert takes the first
 * session listed for the month, walks the logbook rows inside it in start-time order and passes
 * each one to ConvertRecord. ConvertRecord drops QSOs it cannot use, scores the rest with
 * GetPoints and caps each day's total at 35 in monthPoints. Accepted QSOs go into both qsoList and
 * myCalls, which Convert packs into the result set before it reports a per-day and monthly points
 * summary. Nothing here clears qsoList or monthPoints, so they hold the totals of every Convert
 * call made on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using static QuavaVan.FISTSLogConv;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// This class contains the code to convert a QSO log file 
    /// to the form required for the fists Anniversary activity.
    /// The code handles the format of the FISTS logging program,
    /// Logger 32.
    /// </summary>
    internal class AnniversaryConverter_2022 : AnniversaryConverter
    {
        /// <summary>
        /// Cap on the points one day can earn. ConvertRecord trims the QSO that crosses it and
        /// ignores every later QSO that day. The summary multiplies it by the days in the month to
        /// give the monthly maximum.
        /// </summary>
        const int maxPointsPerDay = 35;
        private FistsActivity.ExchangeDetails exchange;
        private ActivityCore.TransmittedCallsignList myCalls;
        private Utilities utils = new Utilities();
        List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        /// <summary>
        /// Points earned so far on each day of the month, indexed by DateTime.Day (1 to 31), so
        /// slot 0 is never used.
        /// </summary>
        int[] monthPoints = new int[32];

        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl,
            SourceDetails sourceDetails,
            MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber,
            int yearNumberNext, bool includeYearInDates,
            FistsActivity activity, out FistsActivityResultSet results)
        {
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // Get the session

            DateTime start, end, lastEntryDate;
            var s_list1 = activity.GetActivitySessionsForMonth(monthNumber);

            // With no session in the month, the result set carries only the explanation, and the
            // method returns before any row is read.
            if (s_list1.Count == 0)
            {
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty, "There is no " + activity.Title + " in " + monthName + " " + yearNumber, 0, 0);
                reporter.ReportMessage("There are no details available for " + activity.Title + " in " + monthName + " " + yearNumber);
                return;
            }

            // Only the first session of the month bounds the row filter and supplies the last
            // entry date.
            start = s_list1[0].Start;
            end   = s_list1[0].End;
            lastEntryDate = s_list1[0].LastEntryDate;

            reporter.Title = "Report on " + activity.Title;

            exchange = activity.Exchange;

            // Process all the records in the logbook

            if (tbl != null)
            {
                string filter = activity.GetRowFilter2016(start, end);

                // The order by is important so that the get of the first sent serial
                // number always returns the newst value

                string orderby = "COL_TIME_ON ASC";
                // Ascending start time also matters for scoring: each day's cap is filled by its
                // earliest QSOs, so the later ones are the QSOs that get trimmed or ignored.
                DataView view = new DataView(tbl, filter, orderby, DataViewRowState.CurrentRows);
                foreach (DataRowView rowView in view)
                {
                    LogbookDataSet.LOGBOOKRow record = (LogbookDataSet.LOGBOOKRow)rowView.Row;
                    Utilities.RemoveNulls(record);

                    DateTime startTime = record.COL_TIME_ON;
                    var callsign = Callsign.GetCallsign(record.COL_CALL);
                    string name = record.COL_NAME.Trim();
                    string qth = record.COL_QTH;
                    string state = record.COL_STATE;
                    string band = record.COL_BAND;
                    double freq = record.COL_FREQ;
                    string rstRcvd = record.COL_RST_RCVD;
                    string rstSent = record.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(record.COL_QSO_COMPLETE);
                    string operater = record.COL_OPERATOR;
                    string stationCallsign = record.COL_STATION_CALLSIGN;
                    string ownerCallsign = record.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = record.COL_FISTS;
                    string propMode = record.COL_PROP_MODE;
                    string comment =
                        Utilities.CombineCommentFields(record);

                    ConvertRecord(startTime, callsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo, propMode, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("AnniversaryConverter.Convert: No data table supplied");
            }

            // Create the data structure to return the results

            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName,
                string.Format("{0} {1}", monthName, yearNumber), activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                new DateTime(yearNumber, monthNumber, 1), myCalls, sourceDetails);
            results.LastEntryDate = lastEntryDate;

            // Return the QSO records

            results.Results.Add(new FistsActivityResult(qsoList));


            var points = new System.Text.StringBuilder(10000);
            var totalPoints = 0;

            // Days 1 to 31 are scanned whatever the month's length. Only days with points get a
            // line, each showing that day's points against the 35 maximum.
            for (var day = 1; day <= 31; day += 1)
            {
                var points1 = monthPoints[day];

                if (points1 > 0)
                {
                    var date  = new DateTime(yearNumber, monthNumber, day);
                    totalPoints += points1;
                    points.AppendFormat("{0:dd MMM yyyy}: {1,2} points out of {2} on this day\r\n", date, points1,
                        maxPointsPerDay);
                }
            }

            var daysInMonth = DateTime.DaysInMonth(yearNumber, monthNumber);

            // The header is inserted at the front only after the day lines are built, because the
            // total is not known until then. For a 30-day month the maximum is 30 × 35 = 1050.
            points.Insert(0, string.Format("Total {0} points out of a maximum of {1} in {2:MMMM}\r\n\r\n",
                totalPoints, daysInMonth * maxPointsPerDay, new DateTime(yearNumber, monthNumber, 1)));


            reporter.ReportMessage(points.ToString());
            reporter.CombineMessages(false);
        }


        /// <summary>
        /// This method is called for each QSO record. 
        /// Use the data in the record to create an instance of
        /// FistsAwardQso to hold the data
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="callsign"></param>
        /// <param name="rstSent"></param>
        /// <param name="rstRcvd"></param>
        /// <param name="band"></param>
        /// <param name="name"></param>
        /// <param name="qth"></param>
        /// <param name="state"></param>
        /// <param name="freq"></param>
        /// <param name="qsoComplete"></param>
        /// <param name="operater"></param>
        /// <param name="ownerCallsign"></param>
        /// <param name="stationCallsign"></param>
        /// <param name="fistsMemberNo"></param>
        /// <param name="propMode"></param>
        /// <param name="comment"></param>
        /// <param name="reporter"></param>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band,
        double freq, string rstRcvd, string rstSent, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string propMode,
        string comment, MessageReporting reporter)
        {
            int prop_fists_id;
            bool prop_ignore;

            var commentValues = new QsoCommentValues(comment);

            // A snapshot taken before this QSO's points are added; both the cap check and the trim
            // below use it.
            var thisDayPoints = monthPoints[startTime.Day];

            // Sets prop_fists_id and the first value of prop_ignore. Each later check can only
            // turn prop_ignore on, never off.
            Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out prop_fists_id, out prop_ignore);

            // Do the easy checks first

            prop_ignore = prop_ignore || !qsoComplete || !Utilities.IsAcceptablePropMode(propMode);

            prop_ignore = prop_ignore || callsign.IsCallsignCQ;

            if (!prop_ignore)
            {
                // Once a day has reached 35, further QSOs that day are dropped silently, with no
                // message and before the frequency and repeat checks run.
                if (thisDayPoints == maxPointsPerDay)
                {
                    prop_ignore = true;                         // This will avoid a bunch of checking on callsigns having already been worked
                }
            }

            // More complex checking

			if (!prop_ignore)
			{
				string errorMessage;

				// freq is passed by ref, so the QSO stores the value this validation leaves.
				if (!Utilities.ValidateFreqWithMessage(band, ref freq, out errorMessage))
				{
					reporter.AddGeneral(startTime, callsign, errorMessage);
					prop_ignore = true; // Without a valid freq we cannot do the perday accounting
				}

				// Passing -1 as the member number means this repeat check goes by callsign. It
				// runs only after the frequency is valid.
				if (!prop_ignore && utils.WorkedCallsignOrMemberMaxOncePerDay2022(callsign, -1, startTime))
				{
					reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
					prop_ignore = true;
				}

				if (!prop_ignore)
				{
					// Now when we have a valid frequency, add to the per-day-count
					// unless already reached high enough

					string comment2 = string.Empty;

					string innerDigits;
					var points = GetPoints(callsign, startTime, out innerDigits);

					var pointsNow = points;

					// Example: the day stands at 30 and this QSO is worth 15, so pointsNow = 35 −
					// 30 = 5 and the note reads "5 points out of 15 takes the total to 35 on this
					// day".
					if (thisDayPoints + points > maxPointsPerDay)
					{
						pointsNow = maxPointsPerDay - thisDayPoints;

						comment2 = string.Format("{0} point{1} out of {2} takes the total to {3} on this day",
							pointsNow, pointsNow == 1 ? string.Empty : "s", points,
							maxPointsPerDay);
					}

					// Adding only the trimmed amount keeps every day at or below 35. A 0-point QSO
					// leaves the day unchanged but is still recorded. Explain then begins with the
					// new day total, for example "35/35.", followed by two spaces and the trim
					// note when a trim was made.
					monthPoints[startTime.Day] += pointsNow;

					// Create the record

					comment2 = string.Format("{0:00}/{1:00}.{2}", monthPoints[startTime.Day], maxPointsPerDay, string.IsNullOrEmpty(comment2) ? string.Empty : "  " + comment2);

					// The start time is passed as both start and end, with a zero duration.
					FistsAwardQso fistsQso
						= new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq,
							callsign, rstRcvd, rstSent, 0, 0,
							name, qth, -1, string.Empty, state, prop_fists_id, 0, string.Empty, string.Empty,
							stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null);

					// Points holds the trimmed value, so the points of a day's QSOs add up to that
					// day's slot in monthPoints.
					fistsQso.Points = pointsNow;
					fistsQso.Explain = comment2;

					myCalls.AddCallsign(fistsQso);
					qsoList.Add(fistsQso);
				}
			}
		}


        /// <summary>
        /// Scores the sum of the digits in the first digit run after any leading digits. If that
        /// run sums to 0, the score becomes the day of the month; with no run at all, the score is
        /// 0. Examples: "G4ABC" gives 4, and "AB12C" gives 1 + 2 = 3. For "2E0ABC" the leading 2 is
        /// skipped and the run "0" sums to 0, so a QSO on the 17th scores 17.
        /// </summary>
        private static int GetPoints(Callsign callsign, DateTime date, out string innerDigits)
        {
            string baseCallsign = callsign.BaseCallsign;
            innerDigits = string.Empty;
            int points = 0;
            int i = 0;
            bool foundDigits = false;

            innerDigits = string.Empty;

            // Precondition: BaseCallsign must not be empty, because index 0 is read before any
            // length check.
            if (char.IsDigit(baseCallsign[i]))
            {
                // Skip first digits
                while (i < baseCallsign.Length && char.IsDigit(baseCallsign[i]))
                    ++i;
            }

            // An all-digit callsign stops here and scores 0.
            if (i < baseCallsign.Length)
            {
                // Skip to first (and hopefully only) sequence of digits
                while (i < baseCallsign.Length && !char.IsDigit(baseCallsign[i]))
                    ++i;

                // Handle number
                if (i < baseCallsign.Length)
                {
                    // Only this first run counts. Any digits after the next letter are not read.
                    while (i < baseCallsign.Length && char.IsDigit(baseCallsign[i]))
                    {
                        innerDigits += baseCallsign[i];
                        // Subtracting '0' turns the digit character into its value, for example
                        // '7' becomes 7.
                        points += baseCallsign[i] - (byte)'0';

                        ++i;

                        foundDigits = true;
                    }
                }
            }

            // foundDigits tells a run of zeros, which scores the day, apart from having no run at
            // all, which keeps the score at 0.
            if (foundDigits)
            {
                if (points == 0)
                    points = date.Day;
            }

            return points;
        }
    }
}
