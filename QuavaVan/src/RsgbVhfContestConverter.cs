/*
 * Scores an RSGB VHF contest entry and builds a semicolon-separated log with a header from an
 * RsgbContestScorer. Convert takes the contest band and dates from the scorer, filters and
 * time-sorts the logbook rows, recovers missing serials and the postcode from text fields, and
 * hands each row to ConvertRecord. ConvertRecord reports problems and flags duplicates per
 * callsign and band. It scores the distance from the entrant's locator, rounded up to whole
 * kilometres, and counts new four-character locator squares as multipliers. It also sends
 * postcodes and DXCC to the scorer and appends a log line. After all rows, the scorer's header is
 * placed in front.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Data;
using System.Text;

namespace QuavaVan
{
    /// <summary>
    /// Scores logbook entries for an RSGB VHF contest
    /// and produces the contest entry
    /// </summary>
    class RsgbVhfContestConverter
    {
        private Utilities utils = new Utilities();
        /// <summary>
        /// Set by Convert. ConvertRecord reads its scoring rule and calls AddPostCode and AddDxcc,
        /// so Convert must run first.
        /// </summary>
        private RsgbContestScorer scorer = null;
        private int totalPoints = 0;
        /// <summary>
        /// Counts the large locators this converter adds to largeLocators.
        /// </summary>
        private int multipliers = 0;
        private int scoringQsos = 0;
        private int totalQsos = 0;
        private StringCollection largeLocators = null;
        private StringCollection callsignList = null;
        /// <summary>
        /// Holds 'callsign;LOCATOR;km' for the longest-distance scoring QSO. bestQsoDistance starts
        /// at -1, so the first scoring QSO sets it, even at 0 km.
        /// </summary>
        private string bestQsoDetails = "";
        private int bestQsoDistance = -1;
        /// <summary>
        /// The entrant's own locator from the scorer's cover sheet, the starting point for every
        /// distance.
        /// </summary>
        private string entrantLocator = null;
        private StringBuilder report = new StringBuilder(100000);

        /// <summary>
        /// Score an RSGB VHF Contests 
        /// </summary>
        public void Convert(
            Callsign entrantCallsign,
            LogbookDataSet.LOGBOOKDataTable tbl,
            MessageReporting reporter,
            DateTime date,
            RsgbContestScorer scorer,
            string includeMode,
            out FistsActivityResultSet results)
        {
            this.scorer = scorer;
            // largeLocators and callsignList are taken from the scorer, and ConvertRecord adds new
            // squares to largeLocators.
            largeLocators = scorer.LargeLocators;
            callsignList = scorer.CallsignList;
            entrantLocator = scorer.CoverSheet.PWWLo;
            DateTime start = scorer.Contest.StartDate;
            DateTime end = scorer.Contest.EndDate;

            if (tbl != null)
            {
                // Start by getting the records into time-order, and between the correct dates and within the correct bands
                string fullFilter = "(COL_BAND = '" + RsgbContest.AdifBandNameFromBandId(scorer.Contest.Band.BandId) + "') AND ((COL_TIME_ON >= '" + Utilities.DateTimeToDbDateTime(start) + "' AND COL_TIME_ON <= '" + Utilities.DateTimeToDbDateTime(end) + "'))";
                string modeFilter;
                // An includeMode of 'CW' keeps CW and 'SSB' keeps SSB, LSB and USB. Any other
                // value adds no mode condition, so every mode on the band within the inclusive
                // time range is kept.
                switch (includeMode)
                {
                    case "CW":
                        modeFilter = " AND COL_MODE = 'CW'";
                        break;
                    case "SSB":
                        modeFilter = " AND COL_MODE IN('SSB', 'LSB', 'USB')";
                        break;
                    default:
                        modeFilter = "";
                        break;
                }
                fullFilter += modeFilter;
                // Time order sets the order of the log lines. It also decides which of several
                // equal-distance QSOs is the best QSO, since only a strictly longer one replaces
                // it.
                string sortExpression = "COL_TIME_ON ASC";
                DataView tblView = new DataView(tbl, fullFilter, sortExpression, DataViewRowState.CurrentRows);

                foreach (DataRowView r in tblView)
                {
                    LogbookDataSet.LOGBOOKRow q = (LogbookDataSet.LOGBOOKRow) r.Row;
                    Utilities.RemoveNulls(q);
                    DateTime startTime = q.COL_TIME_ON;
                    Callsign callsign = Callsign.GetCallsign(q.COL_CALL);
                    string band = q.COL_BAND;
                    double freq = q.COL_FREQ;
                    string rstRcvd = q.COL_RST_RCVD;
                    string rstSent = q.COL_RST_SENT;
                    int srx = q.COL_SRX;
                    int stx = q.COL_STX;
                    string postCode = q.COL_SRX_STRING;
                    string gridSquare = q.COL_STX_STRING;
                    string sixFigureGridSquare = q.COL_GRIDSQUARE;
                    bool qsoComplete = Utilities.GetQsoComplete(q.COL_QSO_COMPLETE);
                    string comment = Utilities.CombineCommentFields(q);
                    string sxxInfo;
                    // The fallbacks run only when the column is negative, so a COL_SRX of 0 skips
                    // them and stays 0. When the string also gives 0 or less, the received report
                    // is split as 'RST serial [postcode...]': '59 014 AB12' gives '59', 14 and, if
                    // postCode is empty, 'AB12'.
                    if (srx < 0)
                    {
                        Utilities.ExtractSxxSxxInfoV5(q.COL_SRX_STRING, out srx, out sxxInfo);
                        if (srx <= 0)
                        {
                            string[] rstWords = rstRcvd.Split(Utilities.SPACE_SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
                            if (rstWords.Length >= 2)
                            {
                                rstRcvd = rstWords[0];
                                int.TryParse(rstWords[1], out srx);
                                if (rstWords.Length >= 3 && postCode.Length == 0)
                                {
                                    postCode = string.Join(" ", rstWords, 2, rstWords.Length - 2);
                                }
                            }
                        }
                    }
                    // The sent side follows the same steps without a postcode: '59 3' gives
                    // rstSent '59' and stx 3.
                    if (stx < 0)
                    {
                        Utilities.ExtractSxxSxxInfoV5(q.COL_STX_STRING, out stx, out sxxInfo);
                        if (stx <= 0)
                        {
                            string[] rstWords = rstSent.Split(Utilities.SPACE_SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
                            if (rstWords.Length >= 2)
                            {
                                rstSent = rstWords[0];
                                int.TryParse(rstWords[1], out stx);
                            }
                        }
                    }
                    ConvertRecord(
                        startTime,
                        callsign,
                        band,
                        freq,
                        rstRcvd,
                        rstSent,
                        srx,
                        stx,
                        postCode,
                        sixFigureGridSquare,
                        qsoComplete,
                        comment,
                        reporter);
                }
            }
            else
            {
                results = null;
                // A null table throws before any count, header or result is built.
                throw new ApplicationException("LadderConverter.Convert: No data table supplied");
            }
            // totalQsos includes duplicates and checklog QSOs, so zero means no row got past the
            // filter and the comment and completeness checks.
            if (totalQsos == 0)
            {
                reporter.ReportMessage(DateTime.Now, "Score is 0 - no eligible QSOs were found in the logbook.  Do you have \"Mode:\" set correctly?");
            }
            // The header goes in front only after every row has been handled, so it receives the
            // final totals and the best QSO.
            report.Insert(0, scorer.GetHeader(totalQsos, scoringQsos, totalPoints, bestQsoDetails));
            results = new FistsActivityResultSet(
                ActivityClass.RsgbVhfContest,
                "Entry for RSGB VHF Contest",
                "https://club.example/flcrsgbvhfcontestenter",
                report.ToString(),
                totalQsos,
                totalPoints);
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Examine a single QSO
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string band, double freq,
            string rstRcvd, string rstSent, int srx, int stx,
            string postCode, string gridSquare,
            bool qsoComplete, string comment,
            MessageReporting reporter)
        {
            // Stays 0, so a QSO's points are its distance alone.
            int qsoPoints = 0;
            bool incorrectLog = false;
            bool isChecklog = false;
            bool alreadyWorked = false;
            int distanceKm = 0;
            bool newDxcc = false;
            bool newPostCode = false;
            bool newLargeLocator = false;

            Utilities.ExtractContestFromComment(comment, out incorrectLog, out isChecklog);
            
            // We cannot score an incorrect log, or a QSO which is not complete
            incorrectLog |= (!qsoComplete);
            // Rejected QSOs are neither counted nor written to the log.
            if (!incorrectLog)
            {
                totalQsos++;
                // Lowercased so the duplicate key does not depend on how the band was capitalised.
                band = band.ToLower();
                if (band.Length == 0)
                {
                    // No band provided - use frequency if we can
                    if (freq <= 0)
                    {
                        reporter.AddGeneral(
                            startTime,
                            callsign,
                            "No band provided and unable to determine band from frequency");
                    }
                    else
                    {
                        band = Utilities.AdifFrequencyToBand(freq);
                    }
                }
                else if (freq > 0)
                {
                    // Band was provided - validate it is consistent with frequency, if a frequency IS provided
                    if (!Utilities.ValidateFreqBand(band, freq))
                    {
                        reporter.AddGeneral(
                            startTime,
                            callsign,
                            String.Format("Band '{0}' and frequency '{1} MHz' don't agree", 
                                band, 
                                freq.ToString()));
                    }
                }
                // RST and serial problems only add messages; the QSO is still scored.
                if (rstRcvd.Length == 0)
                {
                    reporter.AddGeneral(
                        startTime,
                        callsign,
                        "No received RST");
                }
                else if (!Utilities.IsValidContestRsOrRst(rstRcvd))
                {
                    reporter.AddGeneral(
                        startTime,
                        callsign,
                        "Invalid received RST");
                }
                if (srx <= 0)
                {
                    reporter.AddGeneral(
                        startTime,
                        callsign,
                        "No received Serial Number");
                }
                if (rstSent.Length == 0)
                {
                    reporter.AddGeneral(
                        startTime,
                        callsign,
                        "No sent RST");
                }
                else if (!Utilities.IsValidContestRsOrRst(rstSent))
                {
                    reporter.AddGeneral(
                        startTime,
                        callsign,
                        "Invalid sent RST");
                }
                if (stx <= 0)
                {
                    reporter.AddGeneral(
                        startTime,
                        callsign,
                        "No sent Serial Number");
                }
                // Postcodes are checked only under rules M1 and M3. Only a valid postcode on a
                // non-checklog QSO goes to the scorer, and its return value decides the 'N' flag
                // in the log line.
                if ((scorer.Contest.ScoringRule == RsgbScoringRule.M1) || (scorer.Contest.ScoringRule == RsgbScoringRule.M3))
                {
                    if (postCode.Length == 0)
                    {
                        reporter.AddGeneral(
                            startTime,
                            callsign,
                            "No postcode");
                    }
                    else if (!Utilities.IsValidRsgbVhfContestPostCode(postCode))
                    {
                        reporter.AddGeneral(
                            startTime,
                            callsign,
                            "Invalid postcode");
                    }
                    else
                    {
                        if (!isChecklog)
                        {
                            newPostCode = scorer.AddPostCode(postCode);
                        }
                    }
                }
                // Duplicates are keyed on callsign and band only, using this converter's own
                // Utilities object; mode plays no part.
                alreadyWorked = utils.WorkedMaxOncePerBand(callsign, band);
                if (alreadyWorked)
                {
                    reporter.AddGeneral(
                        startTime,
                        callsign,
                        "Already worked once on " + band);
                }
                // Checklog and duplicate QSOs skip distance, multipliers, DXCC and points, but
                // they still get a log line.
                if (!alreadyWorked && !isChecklog)
                {
                    // Only a six-character locator gives a distance. Otherwise a message is
                    // raised, distanceKm stays 0 and no square is added, yet the QSO is still
                    // counted in scoringQsos below.
                    if (gridSquare.Length != 6)
                    {
                        if (gridSquare.Length == 0)
                        {
                            reporter.AddGeneral(
                                startTime,
                                callsign,
                                "No received locator");
                        }
                        else
                        {
                            reporter.AddGeneral(
                                startTime,
                                callsign,
                                "Invalid locator '" + gridSquare + "'");
                        }
                    }
                    else
                    {
                        try
                        {
                            double distance = MaidenheadLocator.Distance(entrantLocator, gridSquare);
                            // Rounded up, with a floor of 1 km: 123.2 km gives 124, and 0 km gives
                            // 1.
                            distanceKm = ((int)Math.Ceiling(distance));
                            if (distanceKm == 0)
                            {
                                distanceKm = 1;
                            }
                        }
                        catch
                        {
                            // On failure distanceKm stays 0, and the large-locator step below
                            // still runs.
                            reporter.AddGeneral(
                                startTime,
                                callsign,
                                "Unable to calculate distance '" + gridSquare + "'");
                        }
                        // The square is the first four characters uppercased, so 'io91wm' gives
                        // 'IO91'.
                        string largeLocator = gridSquare.Substring(0, 4).ToUpperInvariant();
                        if (!largeLocators.Contains(largeLocator))
                        {
                            // M5 only counts this for UK callsigns
                            if ((scorer.Contest.ScoringRule != RsgbScoringRule.M5) || callsign.IsUkCallsign)
                            {
                                // Under M5 a non-UK QSO does not add the square, so a later UK QSO
                                // from the same square can still count it.
                                multipliers++;
                                largeLocators.Add(largeLocator);
                                newLargeLocator = true;
                            }
                        }
                    }
                    // AddDxcc is called for every scoring QSO, whether or not it had a locator,
                    // and its result decides the third 'N' flag.
                    newDxcc = scorer.AddDxcc(callsign.ToString());
                    scoringQsos++;
                    totalPoints += qsoPoints;
                    totalPoints += distanceKm;
                    // The comparison is strictly greater, so a tie keeps the earlier QSO.
                    if (distanceKm > bestQsoDistance)
                    {
                        bestQsoDistance = distanceKm;
                        bestQsoDetails = callsign + ";" + gridSquare.ToUpperInvariant() + ";" + distanceKm.ToString();
                    }
                }
                // The fields are date yyMMdd, time HHmm, callsign, an empty field, sent RST and
                // serial, received RST and serial, postcode, locator and km. The flags follow: N
                // for a new postcode, N for a new square, N for a new DXCC and D for a duplicate.
                // Serials are unpadded, so 7 is written as '7'.
                report.Append(
                    startTime.ToString("yyMMdd") + ";" +
                    startTime.ToString("HHmm") + ";" + 
                    callsign + ";;" +
                    rstSent + ";" +
                    stx.ToString() + ";" +
                    rstRcvd + ";" +
                    srx.ToString() + ";" +
                    postCode + ";" +
                    gridSquare.ToUpperInvariant() + ";" +
                    distanceKm.ToString() + ";" +
                    (newPostCode ? "N" : "") + ";" +
                    (newLargeLocator ? "N" : "") + ";" +
                    (newDxcc ? "N" : "") + ";" +
                    (alreadyWorked ? "D" : "") + "\r\n");
            }
        }
    }
}
