using System;
using System.Collections.Generic;
using System.Diagnostics;

using System.Data;



namespace QuavaVan.FistsActivities
{
    class TwoMetreConverter_2016 : TwoMetreConverter
    {
        /// <summary>
        /// Null until Convert's session loop makes a fresh one. ConvertRecord needs Convert to have
        /// set it first.
        /// </summary>
        Utilities utils = null;            // For testing one QSO per day per callsign or member

        /// <summary>
        /// Both lists grow by one entry per ConvertDay call. sessionIndex must equal the position
        /// of that call's list in qsoLists.
        /// </summary>
        List<string> dateTitles = new List<string>(10);
        List<List<FistsAwardQso>> qsoLists = new List<List<FistsAwardQso>>(10);


        // Final results
        FistsActivity.ExchangeDetails exchange;                         // Exchange values we expect to see
        ActivityCore.TransmittedCallsignList myCalls;                    // List of callsigns I've transmitted in this compilation

        /// <summary>
        /// Convert the current dataset into the required format
        /// </summary>
        /// <param name="entrantCallsign">callsign of the entrant</param>
        /// <param name="entrantGridSquare">locator of the entrant</param>
        /// <param name="tbl">ADIF datatable</param>
        /// <param name="sourceDetails">details of the source of the log data</param>
        /// <param name="reporter">control to handle message reporting</param>
        /// <param name="monthNumber">Number of the month we wish to count</param>
        /// <param name="monthNumberNext">Number of the following month</param>
        /// <param name="monthName">Name of the month we wish to count</param>
        /// <param name="yearNumber">year number of the month we wish to count</param>
        /// <param name="yearNumberNext">year number of the following month</param>
        /// <param name="activity"><see cref="QuavaVan.FistsActivities.FistsActivity"/> from which we take start and end dates</param>
        /// <param name="results">Resulting data needed for display or file creation</param>
        public override void Convert(Callsign entrantCallsign, string entrantGridSquare, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter,
                                     int monthNumber, int monthNumberNext, string monthName, int yearNumber,
                                     int yearNumberNext, bool includeYearInDates,
                                     FistsActivity activity, out FistsActivityResultSet results)
        {
            // Create our transmitted callsigns dictionary
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // Build a list of the sessions that are relevant to the months being presented

            DateTime lastEntry;
            List<ActivitySession> activityToConvert = new List<ActivitySession>(10);
            foreach (ActivitySession actSess in activity.Sessions)
            {
                // Sessions are matched on start month alone. The session year is not compared.
                if (actSess.Start.Month == monthNumber)
                {
                    activityToConvert.Add(actSess);
                    Debug.WriteLine(string.Format("Start {0}, End {1}, Last Entry {2}", actSess.Start.ToString(), actSess.End.ToString(), actSess.LastEntryDate.ToString()));
                }
            }

            // With no session in the month, an empty result set and a message are returned and no
            // row is read.
            if (activityToConvert.Count == 0)
            {
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty, "There is no Two Metre Activity in " + monthName + " " + yearNumber.ToString(), 0, 0);
                reporter.ReportMessage("There is no Two Metre Activity in " + monthName + " " + yearNumber.ToString());
                return;
            }

            // Get the last entry date for this month's activity
            lastEntry = activityToConvert[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);

            int dayCounter = 0;
            foreach (ActivitySession actSess in activityToConvert)
            {
                // A fresh tracker per session, so the one-per-day test starts over for each
                // session.
                utils = new Utilities();

                // Using the current session as the basis, convert the appropriate Log records
                ConvertDay(entrantGridSquare, tbl,
                                              reporter, monthNumber, monthNumberNext, monthName,
                                              yearNumber, yearNumberNext, activity, dayCounter, actSess);

                // Remember how many sessions we have generated for the next time round the loop
                dayCounter++;
            }

            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName, string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl,
                                                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                                 new DateTime(yearNumber, monthNumber, 1), myCalls, sourceDetails);
            results.LastEntryDate = lastEntry;

            // Copy the array of lists to a single sequence of qsos
            List<FistsAwardQso> totalList = new List<FistsAwardQso>(400);
            // Lists are joined in session order, so the QSOs come out grouped by session and by
            // time within each.
            for (int dx = 0; dx < dayCounter; dx++)
            {
                totalList.AddRange(qsoLists[dx]);
            }


            results.Results.Add(new FistsActivityResult(totalList));
            reporter.CombineMessages(false);
        }

        public void ConvertDay(string entrantGridSquare, LogbookDataSet.LOGBOOKDataTable tbl,
                               MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber,
                               int yearNumberNext, FistsActivity activity, int sessionIndex, ActivitySession session)
        {

            // Get the start and end dates of this session
            DateTime startDate = session.Start;
            DateTime endDate = session.End;

            dateTitles.Add(session.InternationalDayString);

            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;

            // Convert each QSO within the session
            if (tbl != null)
            {
                string CriteriaDXCC = activity.GetRowFilter2016(startDate, endDate);
                string SortOrder = "COL_TIME_ON ASC";
                DataView dv = new DataView(tbl, CriteriaDXCC, SortOrder, DataViewRowState.CurrentRows);

                // Added before any row is read, so sessionIndex addresses a list even when no row
                // in the session passes.
                qsoLists.Add(new List<FistsAwardQso>(100));

                foreach (DataRowView rowView in dv)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)rowView.Row;
                    Utilities.RemoveNulls(row);

                    DateTime datTime = row.COL_TIME_ON;
                    Callsign theirCallsign = Callsign.GetCallsign(row.COL_CALL);
                    string name = row.COL_NAME.Trim();
                    string gridSquare = row.COL_GRIDSQUARE;
                    string state = row.COL_STATE;
                    string band = row.COL_BAND;
                    double freq = row.COL_FREQ;
                    string rstRcvd = row.COL_RST_RCVD;
                    string rstSent = row.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string operatorName = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
                    string myGridSquare = row.COL_MY_GRIDSQUARE;
                    string comment = Utilities.CombineCommentFields(row);
                    int dxcc = row.COL_DXCC;

                    ConvertRecord(entrantGridSquare,
                                datTime, theirCallsign, name, gridSquare, band, freq, rstRcvd, rstSent, qsoComplete,
                                operatorName, ownerCallsign, stationCallsign, fistsMemberNo, myGridSquare, comment, sessionIndex, reporter);
                }
            }
            else
            {
                throw new ApplicationException("InternationalDaysConverter.ConvertDay: No data table supplied");
            }
        }

        public void ConvertRecord(string entrantGridSquare, DateTime startTime, Callsign callsign, string name, string gridSquare,
            string band, double freq, string rstRcvd, string rstSent, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign,
            int fistsMemberNo, string myGridSquare, string comment, int sessionIndex, MessageReporting reporter)
        {
            int findFistsNo = -1;

            bool ed2 = false;

            QsoCommentValues commentData = new QsoCommentValues(comment, false);
            // findFistsNo starts as whatever the comment and logged member number give. ed2 starts
            // as the exclusion flag.
            Utilities.ExtractFistsFromComment2016(commentData, fistsMemberNo, out findFistsNo, out ed2);
            ed2 |= !qsoComplete;


            // Don't count this QSO if band frequencey mismatch!
            if (!ed2)
            {
                string msg;
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out msg))
                {
                    reporter.AddGeneral(startTime, callsign, msg);
                    ed2 = true;
                }
            }

            // Already worked this operator?
            if (!ed2)
            {
                ActivityCore.ValidateMemberNo_2016(startTime, callsign, findFistsNo, reporter, out ed2);
            }

            //Check no whole day duplicates
            if (!ed2)
            {
                if (utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, findFistsNo, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
                    ed2 = true;
                }
            }

            if (!ed2)
            {
                if (name.Length == 0)
                {
                    name = commentData.Name;
                }

                if (gridSquare.Length == 0)
                {
                    // A locator in the comment is used only when none is logged.
                    gridSquare = commentData.Locator;
                }

                if (myGridSquare.Length == 0)
                {
                    // The entrant's own locator falls back to the gridsquare given to Convert.
                    myGridSquare = entrantGridSquare;
                }

                // QTH is passed empty, so the exchange test relies on the two locators instead.
                string badExchange = ActivityCore.ValidateExchange(exchange, name, string.Empty, rstRcvd, rstSent, -1, gridSquare, myGridSquare);
                if (badExchange.Length != 0)
                {
                    ed2 = true;
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: " + badExchange);
                }
            }

            // Now validate the locator for distance and any points of the day
            MLocator startLocator = null;
            MLocator theirLocator = null;
            if (!ed2)
            {
                // Fisrt check the length of the locators in case the data is faulty
                if (myGridSquare.Length > 6)
                {
                    myGridSquare = myGridSquare.Substring(0, 6);
                }

                if (gridSquare.Length > 6)
                {
                    gridSquare = gridSquare.Substring(0, 6);
                }

                startLocator = MLocator.GetMLocator(myGridSquare);
                theirLocator = MLocator.GetMLocator(gridSquare);

                // Distance is measured from the entrant's locator, so an unparseable one rejects
                // the contact.
                if (startLocator == null)
                {
                    reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: My Locator is invalid: '{0}'", myGridSquare));
                    ed2 = true;
                }
            }
            if (!ed2)
            {
                // 2 sub-points when a member number was found, otherwise 1.
                int ptsEarned = findFistsNo > 0 ? 2 : 1;

                double distanceKm = startLocator.GetTwoMetreDistance(theirLocator);
                // The cast happens before the division, so this is whole tens of km rounded down:
                // 347.8 km gives 347, then 34. A distance of -1 stays -1.
                int distance = (distanceKm == -1 ? -1 : (int)distanceKm / 10);

                FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime,
                    TimeSpan.Zero,
                    band,
                    Math.Round(freq,3),
                    callsign,
                    rstRcvd, rstSent, 0.0, 0.0, name, gridSquare, -1, string.Empty, string.Empty, findFistsNo, 0, string.Empty, string.Empty, stationCallsign,
                    operater, ownerCallsign, gridSquare, string.Empty, 0, null);

                qso.MyGridsquare = myGridSquare;
                qso.SubPoints = ptsEarned;
                // Whole km rounded down, e.g. 347.8 km is stored as 347.
                qso.Distance = (int)distanceKm;
                qso.Multiplier = distance;
                // Sub-points are multiplied by the tens of km, with at least 1. A member at 347.8
                // km scores 2 × 34 = 68. Any distance under 20 km, or -1, scores just the
                // sub-points.
                qso.Points = ptsEarned * (distance > 1 ? distance : 1);

                myCalls.AddCallsign(qso);
                qsoLists[sessionIndex].Add(qso);
            }
        }
    }

}
