/*
 * Scores a single-session Dunkirk memorial log. Convert filters the logbook to the session window
 * in time order and hands each row to ConvertRecord, which drops incomplete, guided-name and
 * bad-frequency QSOs. Each station scores once: GB4DLS earns 10, a station whose locator is within
 * 50 miles of the nearer of Dunkirk or Dover earns 3, and others earn 1. Repeat QSOs are kept with
 * 0 points. Distances come from minDistanceFromDunkirkDover using two fixed locators, and accepted
 * QSOs collect in qsoList and the callsign list for Convert to pack into the result set.
 */
#define DEBUG
#undef DEBUG

using System;

using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using ControlLibrary;

namespace QuavaVan.FistsActivities
{
    class DunkirkMemorialConverter_2020 : DunkirkMemorialConverter
    {
        /// <summary>
        /// Dividing by this turns the kilometre distance into miles.
        /// </summary>
        const double kmPerMile = 1.609344;

        public override void Convert(Callsign entrantCallsign, 
                                     LogbookDataSet.LOGBOOKDataTable tbl, 
                                     FISTSLogConv.SourceDetails sourceDetails, 
                                     MessageReporting reporter, 
                                     int monthNumber, 
                                     int monthNumberNext, 
                                     string monthName, 
                                     int yearNumber, 
                                     int yearNumberNext, 
                                     bool includeYearInDates, 
                                     FistsActivity activity,
                                     out FistsActivityResultSet results)
        {
            // Only the callsign list is recreated here; qsoList and the worked-once record in
            // utils persist for the life of the instance.
            this.myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // Only the first session is used.
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

            DateTime startTime = activity.Sessions[0].Start;
            DateTime endTime = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;

            // The Exchange to use for this activity

            this.exchange = activity.Exchange;

            // Convert the data

            if (tbl != null)
            {
                // Ascending time order means the earliest QSO with a station is the one that
                // scores; later ones get 0 points.
                string filter = activity.GetRowFilter2016(startTime, endTime);
                string sort = "COL_TIME_ON ASC";

                DataView dv = new DataView(tbl, filter, sort, DataViewRowState.CurrentRows);

                foreach (DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;

                    // If any of the columns are DBNull then change them to something reasonable

                    Utilities.RemoveNulls(row);

                    DateTime dtm = row.COL_TIME_ON;
                    Callsign workedCallsign = Callsign.GetCallsign(row.COL_CALL);
                    string gridSquare = row.COL_GRIDSQUARE;
                    string band = row.COL_BAND;

                    double freq = row.COL_FREQ;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string opName = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    
                    // A negative DXCC is looked up from the callsign in ConvertRecord.
                    int dxcc = row.COL_DXCC;
                    string comment = Utilities.CombineCommentFields(row);

                    ConvertRecord(dtm, workedCallsign, gridSquare, band, freq, qsoComplete, opName, ownerCallsign, stationCallsign, dxcc, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("DunkirkMemorialConverter.Convert: No data table supplied");
            }

            // Present the results

            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Format("{0} {1}", monthName, yearNumber.ToString())
                                                , activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName)
                                                , new DateTime(yearNumber, monthNumber, 1), this.myCalls, sourceDetails);
            results.LastEntryDate = lastEntryDate;
            // There are no bonus details here; the per-QSO points and explanations carry the
            // scoring.
            results.Results.Add(new FistsActivityResult(this.qsoList));

            reporter.CombineMessages(false);

        }
        /// <summary>
        /// Validates and scores one QSO. A bad locator does not drop the QSO: it is reported, the
        /// locator is cleared and the QSO scores as a distant one.
        /// </summary>
        public void ConvertRecord(DateTime startTime, 
                                    Callsign callsign,
                                    string gridSquare, 
                                    string band, 
                                    double freq,
                                    bool qsoComplete, 
                                    string operater, 
                                    string ownerCallsign,
                                    string stationCallsign, 
                                    int dxcc, 
                                    string comment, 
                                    MessageReporting reporter)
        {
            bool bad;
            int dummyFistsMemberNo;
            bool guidedName;
            bool isSE = false;
            bool worked = false;
            QsoCommentValues qcv = new QsoCommentValues(comment, false);

            // Only guidedName is used; the extracted member number is discarded.
            Utilities.ExtractFistsFromComment2016(qcv, 0, out dummyFistsMemberNo, out guidedName);

            // Incomplete or guided-name QSOs are dropped without a message.
            bad = guidedName || !qsoComplete;

            if (!bad)
            {
                string validateFreqMessage;
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out validateFreqMessage))
                {
                    reporter.AddGeneral(startTime, callsign, validateFreqMessage);
                    bad = true;
                }
            }
            if (!bad)
            {

                // When true the station counts as already worked, so the locator logic is skipped
                // and the QSO is still recorded below with 0 points.
                worked = utils.WorkedCallsignOnce(callsign);
                if (!worked)
                {
                    if (dxcc < 0)
                    {
                        // Looks up the entity from the callsign at the QSO time when the logged
                        // DXCC is negative.
                        dxcc = callsign.GetDxcc(startTime);
                    }

                    if (!bad)
                    {
                        // A zero or negative DXCC counts as nearby, so such a station still needs
                        // a locator and can earn the distance bonus.
                        bool isNearby = dxcc == (int)DxccEntity.ENGLAND
                           || dxcc == (int)DxccEntity.FRANCE
                           || dxcc == (int)DxccEntity.BELGIUM
                           || dxcc == (int)DxccEntity.NETHERLANDS
                           || dxcc <= 0; // some fisters don't fill this in

                        // A special event station, or one outside the listed entities, scores
                        // without a locator, so its grid square is cleared and Distance becomes
                        // -1.
                        isSE = seCallsigns.Contains(callsign.BaseCallsign.ToString());
                        if (isSE || !isNearby)
                        {
                            // either it's the special event, or it's an Overseas callsign in which case don't need a locator
                            gridSquare = string.Empty;
                        }
                        else
                        {
                            // it's a nearby callsign which needs a locator
                            if (gridSquare.Length == 0)
                            {
                                // The logged grid square takes priority; the comment's locator is
                                // only a fallback.
                                gridSquare = qcv.Locator;
                            }
                            // Only the grid square is passed for validation; name, QTH and reports
                            // are left empty.
                            string exchangeError = ActivityCore.ValidateExchange(this.exchange, string.Empty, string.Empty, string.Empty, string.Empty, -1, gridSquare, string.Empty);
                            if (exchangeError.Length != 0)
                            {
                                reporter.AddGeneral(startTime, callsign, exchangeError + "  (locator needed to check distance from Dunkirk or Dover)");
                                // Clearing the locator makes the QSO score 1 point instead of
                                // being rejected.
                                gridSquare = string.Empty;
                            }
                        }
                    }
                }
                if (!bad)
                {

                    int points;
                    string explanation;

                    // -1 marks a QSO with no locator. A repeat QSO keeps its logged grid square,
                    // so it may carry a Distance even though it scores 0.
                    int Distance = (gridSquare.Length > 0) ? minDistanceFromDunkirkDover(gridSquare) : -1;

                    // The order of these branches sets precedence: a repeat beats the special
                    // event, which beats distance. For example, a nearby station 30 miles away
                    // worked a second time scores 0.
                    if (worked)
                    {
                        points = 0;
                        explanation = "No points: One QSO per station only";
                    }
                    else if (isSE)
                    {
                        points = 10;
                        explanation = "Bonus: Special event callsign GB4DLS";
                    }
                    else if (Distance >= 0 && !(Distance > 50))
                    {
                        points = 3;
                        explanation = "Bonus: Within 50 miles of Dunkirk/Dover";

                    }
                    else
                    {
                        points = 1;
                        explanation = string.Empty;
                    }

                    FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign
                                                        , string.Empty, string.Empty, 0, 0, string.Empty, string.Empty, -1, string.Empty
                                                        , string.Empty, 0, 0, string.Empty, string.Empty,stationCallsign, operater, ownerCallsign, gridSquare, string.Empty, 0, null);

                    qso.Points = points;
                    qso.Distance = Distance;
                    qso.Explain = explanation;
                    this.myCalls.AddCallsign(qso);

                    qsoList.Add(qso);


                }

            }
        }

        /// <summary>
        /// Returns whole miles to the nearer of the two reference locators.
        /// </summary>
        private static int minDistanceFromDunkirkDover(string gridSqure)
        {
            MLocator workedLocator = MLocator.GetMLocator(gridSqure);

            double dist = Math.Min(DunkirkMemorialConverter_2020.dunkirkLocator.GetTwoMetreDistance(workedLocator),
                                   DunkirkMemorialConverter_2020.doverLocator.GetTwoMetreDistance(workedLocator));
            // Rounds half away from zero after conversion. For example, 81 km is about 50.33
            // miles, giving 50 and the bonus, while 81.3 km is about 50.52 miles, giving 51.
            return (int)Math.Round(dist / kmPerMile, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Reference locators for the two towns, built once for the type.
        /// </summary>
        private static MLocator dunkirkLocator = MLocator.GetMLocator("JO11eb");
        private static MLocator doverLocator = MLocator.GetMLocator("JO01pd");

        /// <summary>
        /// Holds the worked-once record across ConvertRecord calls.
        /// </summary>
        private Utilities utils = new Utilities();
        private FistsActivity.ExchangeDetails exchange;
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        private ActivityCore.TransmittedCallsignList myCalls;
        /// <summary>
        /// GB4DLS is the only special event callsign, compared with the base callsign's string
        /// form.
        /// </summary>
        private List<string> seCallsigns = new List<string>(new string[]{"GB4DLS"});
    }

}
