using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using System.IO;
using QuavaVan.FistsActivities;
using QuavaVan.PublicService;

namespace QuavaVan
{
	/// <summary>
	/// Provides a QSO data extract converter for the EuCW Snakes & Ladders activity
    /// </summary>
	internal class EucwSnakesAndLaddersConverter_2016: FistsActivities.EucwSnakesAndLaddersConverter
    {
        private Utilities utils = new Utilities();
        private FistsActivity.ExchangeDetails exchange;
        private ActivityCore.TransmittedCallsignList myCalls;
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

        /// <summary>
        /// Dictionary of European dxcc numbers
        /// </summary>
        private Dictionary<int, int> europeDxccs    // <dxc number, dxcc number>
            = new Dictionary<int, int>(100);

        /// <summary>
        /// Used to identify a European callsign
        /// </summary>
        private Regex callsignRegex = null;

        /// <summary>
        /// Structure of allowed freq and band combinations
        /// </summary>
        private struct HighScoringFreqPair
        {
            /// <summary>
            /// These are bounds in MHz, and both comparisons are inclusive of the section. A
            /// frequency at lowFreq scores high, and only a frequency strictly above highFreq is
            /// excluded.
            /// </summary>
            public string band;
            public double lowFreq;
            public double highFreq;
            public HighScoringFreqPair(string band, double lowFreq, double highFreq)
            {
                this.band = band;
                this.lowFreq = lowFreq;
                this.highFreq = highFreq;
            }
        }

        /// <summary>
        /// Sorts dates in descending order
        /// </summary>
        public class DateDescComparer : IComparer<DateTime>
        {
            /// <summary>
            /// The comparison is reversed so that a SortedDictionary using it lists the newest
            /// dates first.
            /// </summary>
            public int Compare(DateTime x, DateTime y)
            {
                int result;
                if (x < y)
                    result = 1;
                else if (x > y)
                    result = -1;
                else
                    result = 0;

                return result;
            }
        }

        /// <summary>
        /// Dictionary containing the high-scoring parts of the 1.8 - 144 MHz frequency spectrum
        /// </summary>
        private static Dictionary<string, HighScoringFreqPair> highScoringFreqs = null;    // <band name, FrequencyPair>

        private Dictionary<string, FistsAwardQso> highScoringLocators = new Dictionary<string,FistsAwardQso>(64); // <locator, FistsAwardQso>
        private Dictionary<string, FistsAwardQso> lowScoringLocators = new Dictionary<string,FistsAwardQso>(64); // <locator, FistsAwardQso>

        /// <summary>
        /// Converts the supplied  data table (a subset of the logbook) for a
        /// qualifying period and activity
        /// </summary>
        /// <param name		="entrantCallsign">Callsign of the contest entrant.  This is output in the activity results</param>
        /// <param name		="tbl">Log data table to be converted</param>
        /// <param name		="reporter">Object used for reporting messages to the user</param>
        /// <param name		="monthNumber">Month number of activity entries</param>
        /// <param name		="monthNumberNext">Month number after the month specified by monthNumber</param>
        /// <param name		="monthName">Month name of activity entries</param>
        /// <param name		="yearNumber">Year number of activity entries</param>
        /// <param name		="yearNumberNext">Year number of activity entries, adjusted if December</param>
        /// <param name		="includeYearInDates">If true, include year number in date strings</param>
        /// <param name		="activity">Currently-active activity</param>
        /// <param name		="results">Returns the results of the activity in progress</param>
        override public void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter, 
            Int32 monthNumber, Int32 monthNumberNext, string monthName, Int32 yearNumber, Int32 yearNumberNext, bool includeYearInDates, FistsActivity activity, 
            out FistsActivityResultSet results)
        {
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // Show details
            DateTime startDate;
            DateTime endDate;
            List<ActivitySession> sessions = activity.GetActivitySessionsForMonth(monthNumber);

            // With no session this month, the result carries only the message, and the countries
            // file is neither updated nor loaded.
            if (sessions.Count == 0)
            {
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, String.Empty, "There is no " + activity.Title + " in " + monthName + " " + yearNumber.ToString(),
                    0, 0);
                reporter.ReportMessage("There are no details available for " + activity.Title + " in " + monthName + " " + yearNumber.ToString());
                return;
            }

            // Only the first session of the month sets the range used by the row filter.
            startDate = sessions[0].Start;
            endDate = sessions[0].End;
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);

            // Set up the file of European countries, so they can be validated for each QSO
            updateCountriesFile(yearNumber, monthNumber);
            // This must run after updateCountriesFile. That method may have loaded the temporary
            // download into europeDxccs and callsignRegex, and this call replaces them with the
            // kept local list for the entry month.
            loadCountriesFile(EucwCountriesPath, yearNumber, monthNumber);

            // The table is static and built on the first Convert, then shared by every instance.
            // Each band has a 10 kHz section. Above highFreq a QSO is excluded, from lowFreq
            // upward it scores 3, and below lowFreq it scores 1.
            if (highScoringFreqs == null)
            {
                HighScoringFreqPair[] freqs = {
                        new HighScoringFreqPair("160m", 1.828,	1.838),
                        new HighScoringFreqPair("80m", 3.560,	3.570),
                        new HighScoringFreqPair("40m", 7.030,	7.040),
                        new HighScoringFreqPair("30m", 10.120,	10.130),
                        new HighScoringFreqPair("20m", 14.060,	14.070),
                        new HighScoringFreqPair("17m", 18.085,	18.095),
                        new HighScoringFreqPair("15m", 21.060,	21.070),
                        new HighScoringFreqPair("12m", 24.905,	24.915),
                        new HighScoringFreqPair("10m", 28.060,	28.070),
                        new HighScoringFreqPair("6m", 50.090,	50.100),
                        new HighScoringFreqPair("2m", 144.100,	144.110)
                         };
                // Create a dictionary with these details
                highScoringFreqs = new Dictionary<string, HighScoringFreqPair>(freqs.Length);
                foreach (HighScoringFreqPair pair in freqs)
                    highScoringFreqs.Add(pair.band, pair);
            }

            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;

            // Get logs
            if (tbl != null)
            {
				string filter = activity.GetRowFilter2015(startDate, endDate, false);
				string sort = "COL_TIME_ON ASC";
				DataView dv = new DataView(tbl, filter, sort, DataViewRowState.CurrentRows);

                // Rows are taken in start-time order, so checks that depend on earlier QSOs, such
                // as the once-per-day test, see contacts in the order they were made.
                foreach (DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;
                    Utilities.RemoveNulls(row);

                    DateTime timeOn = row.COL_TIME_ON;
                    DateTime timeOff = row.COL_TIME_OFF;
                    Callsign call = Callsign.GetCallsign(row.COL_CALL);
                    string name = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string grid = row.COL_GRIDSQUARE;
                    string band = row.COL_BAND;
                    double freq = row.COL_FREQ;
                    string rstSent = row.COL_RST_SENT;
                    string rstRcvd = row.COL_RST_RCVD;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string op = row.COL_OPERATOR;
                    string station = row.COL_STATION_CALLSIGN;
                    string owner = row.COL_OWNER_CALLSIGN;
                    int srx = row.COL_SRX;
                    int stx = row.COL_STX;
                    string comment = Utilities.CombineCommentFields(row);
                    int dxcc = row.COL_DXCC;

                    ConvertRecord(timeOn, timeOff, call, name, qth, grid, band, freq, rstSent, rstRcvd, dxcc, qsoComplete, op, owner, station,
                        srx, stx, comment, reporter);
                }
            }
			else
			{
				results = null;
				throw new ApplicationException("EucwSnakesAndLaddersConverter.Convert: No data table supplied");
			}
            
            results = new FistsActivityResultSet(
                ActivityClass.FistsActivity,
                activity.Title + " " + monthName + " " + yearNumber.ToString(),
                String.Format("{0} {1}", monthName,yearNumber.ToString()),
                activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), 
                new DateTime(yearNumber,monthNumber,1),
                myCalls);
            results.LastEntryDate = lastEntryDate;

            // All accepted QSOs go into a single result, including duplicates scored at 0.
            results.Results.Add(new FistsActivityResult(qsoList));
            reporter.CombineMessages(false);    // Don't display as dialog boxes
        }

        /// <summary>
        /// Converts a single logbook QSO record
        /// </summary>
        /// <param name		="startTime">Start time of the QSO, UTC</param>
        /// <param name		="endTime">End time of the QSO, UTC</param>
        /// <param name		="callsign">Callsign associated with the QSO</param>
        /// <param name		="name">Name of the other person</param>
        /// <param name		="qth">QTH of the other person</param>
        /// <param name		="gridSquare">Maidenhead locator</param>
        /// <param name		="band">Band</param>
        /// <param name		="freq">Frequency</param>
        /// <param name		="rstSent">RST sent</param>
        /// <param name		="rstRcvd">RST received</param>
        /// <param name		="dxcc">DXCC number</param>
        /// <param name		="qsoComplete">True if the QSO has been confirmed by both parties</param>
        /// <param name		="operater">Operator callsign</param>
        /// <param name		="ownerCallsign">Station owner callsign</param>
        /// <param name		="stationCallsign">Station callsign</param>
        /// <param name		="srx">SRX</param>
        /// <param name		="stx">STX</param>
        /// <param name		="comment">Comment field</param>
        /// <param name		="reporter">Returns details of errors and QSOs which cannot be used</param>
        public void ConvertRecord(
            DateTime startTime,
            DateTime endTime, 
            Callsign callsign,
            string name,
            string qth,
            string gridSquare,
            string band,
            double freq,
            string rstSent,
            string rstRcvd,
            int dxcc,
            bool qsoComplete,
            string operater,
            string ownerCallsign,
            string stationCallsign,
            int srx,
            int stx,
            string comment,
            MessageReporting reporter)
        {
            bool exclude;

            QsoCommentValues commentValues = new QsoCommentValues(comment, false);

            Utilities.ExtractEucwSnakesAndLaddersExcludeFromComment(comment, out exclude);
            // A QSO not marked complete is excluded in the same way as one the comment asks to
            // exclude.
            exclude |= !qsoComplete;
              
            
            // Get the frequency or band
            if (!exclude)
            {
                // Empty log fields are filled from values parsed from the comment before
                // ValidateExchange checks them, so a QSO logged with details only in the comment
                // can still pass.
                if (name.Length == 0)
                    name = commentValues.Name;

                if (qth.Length == 0)
                    qth = commentValues.Qth;

                    
                if (gridSquare.Length == 0)
                    gridSquare = commentValues.Locator;

                // If more than four significant digits in grid square, reduce to four significant digits
                if (gridSquare.Length > 4)  //4
                    gridSquare = gridSquare.Substring(0, 4); //4

				// A negative DXCC means none was logged. It is then looked up from the callsign as
				// at the QSO start time.
				if (dxcc < 0)
					dxcc = callsign.GetDxcc(startTime);

                if (dxcc < 0)
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Unable to determine the country");
                    exclude = true;
                }

                if (!isEuropean(dxcc, callsign.ToString()))
                    exclude = true;
                
            }
            if (!exclude)
            {
                // Get the frequency if possible, or work with the band only
                if (freq == 0.0)
                    freq = Utilities.AdifBandToFrequency(band);

                // ValidateBandWithMessage may rewrite band, and the rewritten name is the key used
                // for highScoringFreqs below.
                string reason;
                if (!Utilities.ValidateBandWithMessage(freq, ref band, out reason))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: " + reason);
                    exclude = true;

                } 
                else if (!highScoringFreqs.ContainsKey(band))
                {
                    reporter.AddGeneral(startTime, callsign,
                        String.Format("QSO ignored: Band '{0}' has no dedicated CW section in this activity", band));
                    exclude = true;
                }
                else if (freq > highScoringFreqs[band].highFreq)
                {
                    reporter.AddGeneral(startTime, callsign,
                        String.Format("QSO ignored: Frequency '{0} MHz' is above the dedicated CW section upper frequency '{1} MHz' for band '{2}'",
                        freq.ToString(), highScoringFreqs[band].highFreq.ToString("0.000"), band));
                    exclude = true;
                }

                if (!exclude)
                {
                    string err = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, 
                        -1, gridSquare, String.Empty);
                    if (err.Length > 0)
                    {
                        exclude = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + err);
                    }

                }
                // Cannot match QSOs and logs of end time for manual entries
                // Business rule: If the end time matches the start time, use the comment
                // FISTSEUCW: 21:16
                if (!exclude)
                {
                    if (startTime == endTime)
                    {
                        TimeSpan endTimeOfDay;
                        Utilities.ExtractEucwSnakesAndLaddersTimeOffFromComment(comment, out endTimeOfDay);
                        // TimeSpan.MaxValue means no time was found in the comment. The end then
                        // stays equal to the start, and the QSO fails the 5-minute test below.
                        if (endTimeOfDay < TimeSpan.MaxValue)
                        {
                            endTime = startTime.Date.Add(endTimeOfDay);
                            // The comment gives only a time of day, so an end earlier than the
                            // start is taken as past midnight. A start of 23:50 with 00:05 in the
                            // comment gives an end of 00:05 next day, a 15-minute QSO.
                            if (endTime < startTime)
                                endTime = endTime.AddDays(1.0);
                        }
                    }

                    // Set seconds to zero, otherwise can lead to minute-wide doubles not being eliminated
                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
                    // Both ends are truncated before the length test, so the test works in whole
                    // minutes. A QSO from 21:00:59 to 21:05:00 counts as exactly 5 minutes and is
                    // kept.
                    endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

                    // FISTS Guidelines are that a minimum QSO time of 30 minutes appplies, but the Snakes & Ladders are CW, so are much shorter
                    if (endTime - startTime < new TimeSpan(0, 5, 0))
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: QSO is shorter than 5 minutes");
                        exclude = true;
                    }

                    // A QSO over 12 hours is only reported as a comment. It is still scored.
                    if ((endTime - startTime).TotalHours > 12.0)
                        reporter.AddGeneral(startTime, callsign, "Comment: The QSO appears to have lasted more than 12 hours");
                }

				// Frequency 10 MHz is not permitted, but may be caused by a rounding error resulting in 9.999999? MHz
				if (freq == 10.0)
					freq = 10.1;	// None shall pass!

				if (!exclude)
                {
                    FistsAwardQso qso = new FistsAwardQso(callsign, startTime, endTime, TimeSpan.Zero, band, freq,
                        callsign,
                        rstRcvd,
                        rstSent,
                        0.0,
                        0.0,
                        name,
                        qth,
                        dxcc,
                        String.Empty,
                        String.Empty,
                        0,
                        0,
                        string.Empty,
                        String.Empty,
                        stationCallsign,
                        operater,
                        ownerCallsign,
                        gridSquare,
                        string.Empty,
                        0,
                        null);

                    // Within the allowed section, lowFreq splits the two rates. On 40m, 7.035 MHz
                    // scores 3 and 7.025 MHz scores 1. A contact on 7.045 MHz was already excluded
                    // for being above highFreq.
                    bool highFreq = freq >= highScoringFreqs[band].lowFreq;
                    
                    // Score the QSO according to the frequency used
                    int points;
                    // The duplicate test comes before the rate, so a repeat scores 0 whatever its
                    // frequency. It is not dropped: it stays in qsoList and myCalls with its
                    // explanation.
                    if (utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, -1, startTime))
                    {
                        points = 0;     // Duplicate
                        qso.Explain = "Duplicate QSO";
                    }
                    else if (highFreq)
                    {
                        points = 3;     // Split frequency - high rate
                        qso.Explain = "QSO on high-scoring frequency";
                    }
                    else
                    {
                        points = 1;     // Split frequency - low rate
                        qso.Explain = "QSO on low-scoring frequency";
                    }

                    qso.Points = points;

                    myCalls.AddCallsign(qso);
                    qsoList.Add(qso);
                }
            }
        }

        /// <summary>
        /// This needs a prior successful loadCountriesFile, because callsignRegex is null until one
        /// completes.
        /// </summary>
        private bool isEuropean(int dxcc, string call)
        {
            // Logic: The dxcc is European if (a) it exists in the European dxcc id list;
            // or (b) the callsing matches the list of European callsign prefixes.  The latter
            // is more important, to allow for errors and VP5-like callsigns which have no
            // correspondence to the DXCC:callsing prefix given in the ITU Journals

            bool european =
                europeDxccs.ContainsKey(dxcc)
                || callsignRegex.IsMatch(call);

            return european;
        }

        /// <summary>
        /// Path to the installed XML file containing European countries
        /// </summary>
        public static string EucwCountriesInstallationPath
        {
            get
            {
                // The path is built on first read and cached in a static field, where an empty
                // string means it is not yet built.
                if (eucwCountriesInstallationPath.Length == 0)
                    eucwCountriesInstallationPath = Utilities.InstallationPath + @"\" + eucwCountriesFileName;

                return eucwCountriesInstallationPath;
            }
        }
        private static readonly string eucwCountriesFileName = "eucwSnakesAndLaddersCountries.xml";

        /// <summary>
        /// Path to the localised download XML file containing European countries
        /// </summary>
        public static string EucwCountriesPath
        {
            get
            {
                if (eucwCountriesPath.Length == 0)
                    eucwCountriesPath = Utilities.ProductNameAppPath + @"\" + eucwCountriesFileName;
                
                return eucwCountriesPath;
            }
        }

        // The language-specific file is not downloaded, in order to ensure that the start time is correct
		private static bool downloadedCountries = true;

        private static string eucwCountriesInstallationPath = String.Empty;

        private static string eucwCountriesPath = String.Empty;

        private void updateCountriesFile(int yearNumber, int monthNumber)
        {
			string message = String.Empty;

			// Copy the countries file from the program to the localised data area if it is the first time that the data file has been used
			if (!File.Exists(EucwCountriesPath))
				Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);
			
			// downloadedCountries is static and set in finally, so the download is tried at most
			// once per process, whether it succeeds or fails. A failure only shows a message and
			// logs it, and the local file stays in use.
			if (!downloadedCountries)
			{
				try
				{
					// Use a temporary file to download
                    string tmpPath = Path.ChangeExtension(EucwCountriesPath, "tmp");
                    if (File.Exists(tmpPath))
                    {
                        message = "delete old file " + tmpPath;
                        // File.Delete throws on a read-only file, so the flag is cleared first.
                        Utilities.ClearReadOnlyFlag(tmpPath);
                        File.Delete(tmpPath);
                    }
                    
                    PublicService.PublicService service = Utilities.GetPublicService();

					message = "download file " + eucwCountriesFileName;
				
					byte[] bytes = service.EucwSnakesAndLaddersCountriesBytes();
					
					message = "write to file " + tmpPath;
                    
                    File.WriteAllBytes(tmpPath, bytes);
                    

					// Replace existing file if the new file has a higher version number
					
					XmlDocument doc1 = new XmlDocument();
					XmlDocument doc2 = new XmlDocument();
					// With no resolver, external DTDs or entities referenced by the downloaded
					// file are not fetched.
					doc2.XmlResolver = null;
					
					// Load both files
					message = "load old file " + EucwCountriesPath;
					doc1.Load(EucwCountriesPath);
					message = "load new file " + tmpPath;
					doc2.Load(tmpPath);

					// Compare version numbers
					message = "get old version number from " + EucwCountriesPath;
					int oldVersion;
					// TryParse leaves 0 when the version attribute is missing or not a number, so
					// such a file counts as version 0.
					int.TryParse(doc1.DocumentElement.GetAttribute("version"), out oldVersion);
					message = "get new version number from " + tmpPath;
					int newVersion;
					int.TryParse(doc2.DocumentElement.GetAttribute("version"), out newVersion);
					
					// Only a strictly higher version replaces the local file. An equal version
					// keeps the local copy.
					if (newVersion > oldVersion)
					{
                        // The downloaded file is loaded into europeDxccs and callsignRegex before
                        // it replaces the local copy. A file that fails to parse throws into the
                        // catch below, and the local copy stays as it was. This load also
                        // overwrites the in-memory lists, which is why Convert reloads from
                        // EucwCountriesPath afterwards.
                        if (loadCountriesFile(tmpPath, yearNumber, monthNumber))
                        {
                            // Replace EucwSnakesAndLaddersCountries.xml list of European countries with new file
                            message = String.Format("copy {0} to {1}", tmpPath, EucwCountriesPath);
                            Utilities.SafeCopyFile(tmpPath, EucwCountriesPath);
                            Logger.Log2(String.Format("Replaced {0} version {1} with version {2}", eucwCountriesFileName, oldVersion.ToString(), newVersion.ToString()));
                        }
					}
				}
				catch (Exception exc)
				{
                    MessageBox.Show("The program was unable to download the latest list of European countries.\r\n" +
                        "\r\n" +
                        "You can still submit your EuCW Snakes & Ladders entry.\r\n" +
                        "\r\n" +
                        "\r\n" +
                        "(" + exc.Message + ")",
                        "Failed to download latest European countries list",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					
					Logger.Log2("Failed to " + message, exc);
				}
				finally
				{
					downloadedCountries = true;
				}
			}
		}

        /// <summary>
        /// Loads the list of European countries for a given month from an XML file
        /// </summary>
        /// <param name="path">Path to the XML file</param>
        /// <param name="yearNumber">Year number of counting period activity entries</param>
        /// <param name="monthNumber">Month number of counting period activity entries</param>
        /// <returns>True if the data were loaded successfully</returns>
        private bool loadCountriesFile(string path, int yearNumber, int monthNumber)
        {
            bool loaded = false;
            string stage = String.Empty;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                // The lists are cleared before anything can fail. After an exception, europeDxccs
                // is empty and callsignRegex is null until a later load succeeds.
                europeDxccs.Clear();
                callsignRegex = null;

                stage = "load file " + path;
                doc.Load(path);
                
                // Determine the version number
                stage = "get version number from " + EucwCountriesPath;
                int version;
                int.TryParse(doc.DocumentElement.GetAttribute("version"), out version);

                // Get a list of the available <month> elements
                XmlNodeList monthNodes = doc.DocumentElement.GetElementsByTagName("month");
                
                // Put the available <month> elements in reverse date order
                // Use the first month with a date before the activity start date
                SortedDictionary<DateTime, XmlElement> monthOrder
                    = new SortedDictionary<DateTime, XmlElement>(new DateDescComparer());
                stage = "read months from " + path;
                foreach (XmlElement monthElement in monthNodes)
                {
                    string startDateStr = monthElement.GetAttribute("startDate");
                    // Only the year, from characters 0 to 3, and the month, from characters 5 and
                    // 6, are read from startDate. Any day part is ignored and the key is the 1st
                    // of that month.
                    DateTime startDate = new DateTime(
                        Int32.Parse(startDateStr.Substring(0, 4)),
                        Int32.Parse(startDateStr.Substring(5, 2)),
                        1);
                    // A second month element with the same year and month makes Add throw, which
                    // fails the whole load.
                    monthOrder.Add(startDate, monthElement);
                }

                // Get the <month> element for the month of the entry
                XmlElement monthDataElement = null;
                DateTime entryDate = new DateTime(yearNumber, monthNumber, 1);
                // Keys run newest first because of DateDescComparer. The first key not after the
                // entry month is therefore the latest list in force for that month. If every list
                // starts after the entry month, nothing is chosen and the load fails.
                foreach (DateTime thisDate in monthOrder.Keys)
                {
                    if (thisDate <= entryDate)
                    {
                        monthDataElement = monthOrder[thisDate];
                        break;
                    }
                }

                if (monthDataElement == null)
                {
                    stage = "find <month> element in " + EucwCountriesInstallationPath;
                    throw new ApplicationException(String.Empty);
                }

                // Extract all the DXCCs from the selected month's <country> elements
                foreach (XmlElement countryElement in monthDataElement.GetElementsByTagName("country"))
                {
                    int dxcc = Int32.Parse(countryElement.GetAttribute("dxcc"));
                    // A DXCC listed twice in the chosen month makes Add throw and fails the load.
                    // The value repeats the key, and only the keys are used.
                    europeDxccs.Add(dxcc, dxcc);
                }

                // Extract the callsigns from the <month><calllsigns> element
                XmlElement callSignsElement = null;
                XmlNodeList callSignsNodeList = monthDataElement.GetElementsByTagName("callsigns");
                // GetElementsByTagName searches all descendants, so exactly one callsigns element
                // anywhere inside the chosen month is required.
                if (callSignsNodeList.Count != 1)
                {
                    stage = "find exactly 1 <callsigns> element";
                    throw new ApplicationException(String.Empty);
                }
                callSignsElement = (XmlElement)callSignsNodeList[0];
                
                // Construct the callsigns regular expression
                stage = "construct regular expression";
                string[] callSigns = callSignsElement.InnerText.Split(new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string regEx = String.Empty;
                foreach (string callSign in callSigns)
                {
                    // Each prefix becomes an anchored alternative, so the prefixes AB and CD build
                    // "(^AB)|(^CD)". A callsign then matches when it starts with any listed
                    // prefix.
                    regEx += String.Format("{0}(^{1})",
                        regEx.Length == 0 ? "" : "|",
                        callSign);
                }
                callsignRegex = new Regex((regEx.Length == 0) ? "(?!)" : regEx);

                loaded = true;
            }
            catch (Exception exc)
            {
                // Every failure comes out as an ApplicationException naming the stage reached, so
                // the method only ever returns true.
                throw new ApplicationException("Failed to " + stage + ". " + exc.Message, exc);
            }

            return loaded;
        }

        /// <summary>
        /// Replace the localised European countries file if the installed file is more recent
        /// </summary>
        public static void UpdateCountriesFileFromInstall()
        {
            string stage = String.Empty;

            // If the file doesn't exist, create it by copying the installed file
            if (!File.Exists(EucwCountriesPath))
            {
                Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);
            }
            // Otherwise, check the version
            else
            {
                try
                {
                    XmlDocument oldDoc = new XmlDocument();
                    XmlDocument newDoc = new XmlDocument();

                    // Load both files
                    stage = "load old file " + EucwCountriesPath;
                    oldDoc.Load(EucwCountriesPath);
                    stage = "load new file " + EucwCountriesInstallationPath;
                    newDoc.Load(EucwCountriesInstallationPath);

                    // Compare version numbers
                    stage = "get old version number from " + EucwCountriesPath;
                    int oldVersion;
                    int.TryParse(oldDoc.DocumentElement.GetAttribute("version"), out oldVersion);
                    stage = "get new version number from " + EucwCountriesInstallationPath;
                    int newVersion;
                    int.TryParse(newDoc.DocumentElement.GetAttribute("version"), out newVersion);

                    // An installed version 5 over a local version 4 is copied, while 4 over 5 is
                    // left alone. A missing version counts as 0 on either side.
                    if (newVersion > oldVersion)
                    {
                        stage = String.Format("copy {0} to {1}", EucwCountriesInstallationPath, EucwCountriesPath);
                        Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);
                        Logger.Log2(String.Format("Replaced {0} version {1} with version {2}", eucwCountriesFileName, oldVersion.ToString(), newVersion.ToString()));
                    }
                }
                catch (Exception exc)
                {
                    // Unlike the first copy above, failures in the version comparison are logged
                    // and not thrown, so a broken file does not stop start-up.
                    Logger.Log2Box("Failed to " + stage, exc);
                }
            }
        }

    }
}
