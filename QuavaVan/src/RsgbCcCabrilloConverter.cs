/*
 * Scores an RSGB HF contest entry on 80m and builds its Cabrillo log. Convert filters the logbook
 * table to 80m, the contest's start and end times and the modes of the chosen mode category,
 * sorted by time. It recovers missing serials and the postcode from text fields and passes each
 * row to ConvertRecord. ConvertRecord reports problems, gives one point to each QSO that is
 * neither a duplicate nor a checklog QSO, and adds a Cabrillo QSO line to the contest instance.
 * After all rows, Convert stores the total in the contest instance before reading its Cabrillo
 * text, so the claimed score in the header is final.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Text;

namespace QuavaVan
{
    class RsgbCcCabrilloConverter
    {
        private Utilities utils = new Utilities();
        /// <summary>
        /// Set by Convert and read by ConvertRecord for duplicate checks and for adding log lines,
        /// so Convert must run before ConvertRecord, which would otherwise dereference null.
        /// </summary>
        RsgbHfContestInstance contestInstance = null;
        /// <summary>
        /// These running totals are never reset in this class, so they accumulate over every
        /// Convert call on the same object.
        /// </summary>
        private int totalPoints = 0;
        private int scoringQsos = 0;
        private int totalQsos = 0;
        /// <summary>
        /// Starts empty with room for 100000 characters; Convert inserts the Cabrillo text at its
        /// front, and that text becomes the report in the results.
        /// </summary>
        private StringBuilder report = new StringBuilder(100000);

        /// <summary>
        /// Score a RSBG CC Contest 
        /// </summary>
        public void Convert(
            Callsign entrantCallsign,
            LogbookDataSet.LOGBOOKDataTable tbl,
            MessageReporting reporter,
            RsgbHfContestInstance contestInstance,
            out FistsActivityResultSet results)
        {
            this.contestInstance = contestInstance;
            if (tbl != null)
            {
                // Start by getting the records into time-order, and between the correct dates and within the correct bands
                string fullFilter = "(COL_BAND = '80m') AND ((COL_TIME_ON >= '" 
                    + Utilities.DateTimeToDbDateTime(contestInstance.Start) + "' AND COL_TIME_ON <= '" 
                    + Utilities.DateTimeToDbDateTime(contestInstance.End) + "'))";
                string modeFilter;
                // Cw keeps only CW and Ssb keeps SSB, LSB and USB. Any other category, Mixed
                // included, keeps only the listed PSK and RTTY modes. The text is ANDed onto the
                // band and time filter, whose time bounds are both inclusive.
                switch (contestInstance.ModeCategory)
                {
                    case RsgbHfContestModeCategory.Cw:
                        modeFilter = " AND COL_MODE = 'CW'";
                        break;
                    case RsgbHfContestModeCategory.Ssb:
                        modeFilter = " AND COL_MODE IN('SSB', 'LSB', 'USB')";
                        break;
                    default:
                        modeFilter = " AND COL_MODE IN('PSK31', 'PSK63', 'PSK125', 'RTTY')";
                        break;
                }
                fullFilter += modeFilter;
                // Ascending time order means the earliest QSO of a repeated combination is checked
                // first, and the Cabrillo QSO lines come out in the same order.
                string sortExpression = "COL_TIME_ON ASC";
                DataView tblView = new DataView(tbl, fullFilter, sortExpression, DataViewRowState.CurrentRows);

                foreach (DataRowView r in tblView)
                {
                    LogbookDataSet.LOGBOOKRow q = (LogbookDataSet.LOGBOOKRow)r.Row;
                    // Runs on each row before any column is read through the typed properties,
                    // which throw on DBNull.
                    Utilities.RemoveNulls(q);
                    DateTime startTime = q.COL_TIME_ON;
                    Callsign callsign = Callsign.GetCallsign(q.COL_CALL);
                    string band = q.COL_BAND;
                    double freq = q.COL_FREQ;
                    string mode = q.COL_MODE;
                    string rstRcvd = q.COL_RST_RCVD;
                    string rstSent = q.COL_RST_SENT;
                    int srx = q.COL_SRX;
                    int stx = q.COL_STX;
                    string postCode = q.COL_SRX_STRING;
                    string gridSquare = q.COL_STX_STRING;
                    // The locator passed on to ConvertRecord comes from COL_GRIDSQUARE, while
                    // postCode comes from COL_SRX_STRING.
                    string sixFigureGridSquare = q.COL_GRIDSQUARE;
                    bool qsoComplete = Utilities.GetQsoComplete(q.COL_QSO_COMPLETE);
                    string comment = Utilities.CombineCommentFields(q);
                    string sxxInfo;
                    // With no COL_SRX, the serial is parsed from COL_SRX_STRING.
                    // If it is zero or less, the received report is tried as "RST serial
                    // [postcode...]". For example, "599 012 AB" gives rstRcvd "599", srx 12 and,
                    // when postCode is empty, postCode "AB".
                    if (srx < 0)
                        Utilities.ExtractSxxSxxInfoV5(q.COL_SRX_STRING, out srx, out sxxInfo);
                    if (srx <= 0)
                    {
                        string[] rstWords = rstRcvd.Split(Utilities.SPACE_SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
                        // The report needs at least two words; a plain '599' leaves srx and
                        // rstRcvd unchanged.
                        if (rstWords.Length >= 2)
                        {
                            rstRcvd = rstWords[0];
                            // If the second word is not a number, TryParse sets srx to 0, which
                            // ConvertRecord reports as a missing received serial.
                            int.TryParse(rstWords[1], out srx);
                            if (rstWords.Length >= 3 && postCode.Length == 0)
                            {
                                // Empty entries are removed by the split, so every word after the
                                // serial is rejoined with single spaces: '599 012 AB  1' gives 'AB
                                // 1'.
                                postCode = string.Join(" ", rstWords, 2, rstWords.Length - 2);
                            }
                        }
                    }
                    // The sent side mirrors the received side but takes no postcode: an rstSent of
                    // '59 7' becomes rstSent '59' and stx 7.
                    if (stx < 0)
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
                    ConvertRecord(
                        startTime,
                        callsign,
                        band,
                        freq,
                        mode,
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
                // A null table ends the conversion with an exception before any count, message or
                // result is produced.
                throw new ApplicationException("LadderConverter.Convert: No data table supplied");
            }
            // totalQsos counts every accepted QSO, duplicates and checklog QSOs included, so zero
            // means no row got past the filter and the comment and completeness checks.
            if (totalQsos == 0)
            {
                reporter.ReportMessage(DateTime.Now, "Score is 0 - no eligible QSOs were found in the logbook.  Do you have \"Mode:\" set correctly?");
            }
            // This must come before Cabrillo is read on the next line, because the header's
            // CLAIMED-SCORE is formatted from TotalPoints at the moment the text is read.
            contestInstance.TotalPoints = totalPoints;
            report.Insert(0, contestInstance.Cabrillo);
            results = new FistsActivityResultSet(
                ActivityClass.RsgbHfContest,
                "Entry for RSGB VHF Contest",
                "https://club.example/flcrsgbhfcontestenter",
                report.ToString(),
                totalQsos,
                totalPoints);
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Examine a single QSO
        /// </summary>
        public void ConvertRecord(
            DateTime startTime, 
            Callsign callsign, 
            string band, 
            double freq,
            string mode,
            string rstRcvd, 
            string rstSent, 
            int srx, 
            int stx,
            string postCode, 
            string gridSquare,
            bool qsoComplete, 
            string comment, 
            MessageReporting reporter)
        {
            // Each scoring QSO is worth exactly one point; this scoring has no distance or
            // multiplier part.
            int qsoPoints = 1;
            bool incorrectLog = false;
            bool isChecklog = false;
            bool alreadyWorked = false;

            // Sets incorrectLog and isChecklog from the combined comment text.
            Utilities.ExtractContestFromComment(comment, out incorrectLog, out isChecklog);
            
            // We cannot score an incorrect log, or a QSO which is not complete
            incorrectLog |= (!qsoComplete);
            // A rejected QSO leaves no trace: it is not counted, not written to the Cabrillo log
            // and raises no message here.
            if (!incorrectLog)
            {
                totalQsos++;
                // Lowercasing makes '80M' match '80m' in the frequency column below and gives the
                // duplicate key a single spelling.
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
                // The RST and serial checks only add messages; a QSO with a missing or invalid
                // report is still scored and logged.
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
                // The key is the callsign plus band + '|' + the instance's Cabrillo mode category,
                // so with category Cw an 80m QSO gives '80m|CW'. The mode argument is not part of
                // the key.
                alreadyWorked = contestInstance.Worked(callsign, band, mode);
                if (alreadyWorked)
                {
                    reporter.AddGeneral(
                        startTime,
                        callsign,
                        "Already worked once on " + band + " mode " + contestInstance.CabrilloModeCategory);
                }
                // Duplicates and checklog QSOs score nothing but still get a log line below.
                if (!alreadyWorked && !isChecklog)
                {
                    scoringQsos++;
                    totalPoints += qsoPoints;
                }
                // The columns are fixed-width. The frequency is 3500 for 80m and '????' for any
                // other band. Mode is left-aligned in 2, callsigns in 13 and RSTs in 3. Serials
                // are zero-padded to three digits in a 6-wide column, so stx 7 becomes '007'
                // followed by three spaces.
                contestInstance.AddQso(
                    string.Format(
                        "QSO:  {0,4} {1,-2} {2:yyyy-MM-dd HHmm} {3,-13} {4,-3} {5,-6:000} {6,-13} {7,-3} {8,-6:000}\r\n", 
                        new object[]
                        {
                            band == "80m" ? "3500" : "????",
                            mode,
                            startTime, 
                            contestInstance.EntrantCallsign,
                            rstSent,
                            stx,
                            callsign.ToString(),
                            rstRcvd,
                            srx
                        }));
            }
        }
    }
}
