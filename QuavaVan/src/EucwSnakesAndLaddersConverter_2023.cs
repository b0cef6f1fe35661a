/*
 * Converts one month's logbook rows for a European CW activity into scored QSOs. Convert picks the
 * month's first session and refreshes and loads the XML list of European countries. It builds the
 * static band table on first use, then feeds the session's rows in start-time order to
 * ConvertRecord. ConvertRecord applies a chain of filters and scores each surviving QSO at 3, 1 or
 * 0 points, appending it to qsoList, which Convert then wraps into the result set. ConvertRecord
 * relies on state that Convert prepares first: exchange, myCalls, highScoringFreqs, and the
 * europeDxccs and callsignRegex filled by loadCountriesFile.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Data;

namespace QuavaVan
{
    /// <summary>
    /// Summary description for EucwSnakesAndLaddersConverter_2023.
    /// </summary>
    internal class EucwSnakesAndLaddersConverter_2023 : FistsActivities.EucwSnakesAndLaddersConverter
    {
        /// <summary>
        /// Set from the activity in Convert and read by ConvertRecord when validating the exchange,
        /// so ConvertRecord must not run before Convert.
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;
        /// <summary>
        /// Recreated for the entrant on each Convert; every accepted QSO is added to it and it is
        /// passed into the result set.
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls;

		/// <summary>
		/// Throws ApplicationException when tbl is null. When the month has no session, it returns
		/// an empty result set and reports a message instead.
		/// </summary>
		public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, Boolean includeYearInDates, FistsActivity activity,  out FistsActivityResultSet results)
		{
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            DateTime start, end;
			List<ActivitySession> sessions = activity.GetActivitySessionsForMonth(monthNumber);
			// With no session nothing else runs: the countries file is neither updated nor loaded,
			// and no rows are read.
			if (sessions.Count == 0)
			{
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty, "There is no " + activity.Title + " in " + monthName + " " + yearNumber.ToString(), 0, 0);
                reporter.ReportMessage("There are no details available for " + activity.Title + " in " +  monthName + " " + yearNumber.ToString());
			}
			else
			{
				// Only the first session of the month bounds the row filter; any later sessions in
				// the list are not used.
				start = sessions[0].Start;
				end = sessions[0].End;
				// Taken from the activity's first session definition, not from the month's session
				// list.
				DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);
                // Updating runs before loading so that a missing working copy is first seeded from
                // the installation copy. Loading throws on failure, and must succeed before any
                // ConvertRecord call because isEuropean reads callsignRegex.
                updateCountriesFile(yearNumber, monthNumber);
                loadCountriesFile(EucwCountriesPath, yearNumber, monthNumber); 

                // The table is static, so it is built once and shared by every instance. Each
                // pair's high bound rejects QSOs above it, and its low bound separates 3-point
                // from 1-point QSOs, e.g. 40m covers 7.030 to 7.040 MHz.
                if (highScoringFreqs == null)
				{
					HighScoringFreqPair[] freqPairs = new HighScoringFreqPair[]
					{
                        new HighScoringFreqPair("160m", 1.828, 1.838),
                        new HighScoringFreqPair("80m", 3.560, 3.570),
                        new HighScoringFreqPair("40m", 7.030, 7.040),
                        new HighScoringFreqPair("30m", 10.120, 10.130),
                        new HighScoringFreqPair("20m", 14.060, 14.070),
                        new HighScoringFreqPair("17m", 18.085, 18.095),
                        new HighScoringFreqPair("15m", 21.060, 21.070),
                        new HighScoringFreqPair("12m", 24.905, 24.915),
                        new HighScoringFreqPair("10m", 28.060, 28.070),
                        new HighScoringFreqPair("6m", 50.09, 50.10),
                        new HighScoringFreqPair("2m", 144.1, 144.11)
					};

					// Dictionary.Add throws on a repeated band name; the names listed above are
					// all distinct.
					highScoringFreqs = new Dictionary<string,HighScoringFreqPair>(freqPairs.Length);
					foreach (HighScoringFreqPair freqPair in freqPairs)
						highScoringFreqs.Add(freqPair.band, freqPair);
				}

                reporter.Title = "Report on " + activity.Title;

				exchange = activity.Exchange;

                if (tbl != null)
                {
                    // The filter covers the first session's start and end times.
                    string filter = activity.GetRowFilter2015(start, end, false);
                    // Ascending start time means that, of repeat QSOs with the same station, the
                    // earlier ones reach ConvertRecord first.
                    string sortCols = "COL_TIME_ON ASC";
                    DataView dataView = new DataView(tbl, filter, sortCols, DataViewRowState.CurrentRows);
                    foreach (DataRowView dataRowView in dataView)
                    {
                        LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)dataRowView.Row;
                        Utilities.RemoveNulls(row);
                        DateTime dtOn = row.COL_TIME_ON;
                        DateTime dtOff = row.COL_TIME_OFF;
                        Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
                        string name = row.COL_NAME.Trim();
                        string qth = row.COL_QTH;
                        string gridSquare = row.COL_GRIDSQUARE;
                        string band = row.COL_BAND;
                        double freq = row.COL_FREQ;
                        string rstSent = row.COL_RST_SENT;
                        string rstRcvd = row.COL_RST_RCVD;
                        Boolean qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                        string oper = row.COL_OPERATOR;
                        string stationCallsign = row.COL_STATION_CALLSIGN;
                        string ownerCallsign = row.COL_OWNER_CALLSIGN;
                        int srx = row.COL_SRX;
                        int stx = row.COL_STX;
                        string propMode = row.COL_PROP_MODE;
                        string comment = Utilities.CombineCommentFields(row);
                        int dxcc = row.COL_DXCC;

                        // Accepted QSOs are appended to qsoList; rejected ones only leave messages
                        // in reporter.
                        ConvertRecord(dtOn, dtOff, callsign, name, qth, gridSquare, band, freq, rstSent, rstRcvd, dxcc, qsoComplete, oper, ownerCallsign, stationCallsign, srx, stx, propMode, comment, reporter);
                    }
                }
                else
                {
                    results = null;
                    throw new ApplicationException("EucwSnakesAndLaddersConverter.Convert: No data table supplied");
                }

                // The period recorded is the first day of the requested month, and the title
                // carries the month name and year.
                results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                    activity.Title + " " + monthName + " " + yearNumber.ToString(), string.Format("{0} {1}", monthName, yearNumber.ToString()),
                    activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), myCalls);
                results.LastEntryDate = lastEntryDate;
                // All accepted QSOs go into a single result, including zero-point duplicates,
                // which keep their explanation.
                results.Results.Add(new FistsActivityResult(qsoList));

                reporter.CombineMessages(false);
			}
		}

        /// <summary>
        /// Used only for the once-per-day duplicate check in ConvertRecord.
        /// </summary>
        private Utilities utils = new Utilities();

        /// <summary>
        /// Each check sets ignore and later checks are skipped once it is set. The early ones
        /// (comment exclusion, incomplete QSO, propagation mode, CQ, non-European) drop the QSO
        /// silently; most later ones report a reason. A QSO that passes is scored and added to
        /// qsoList and myCalls.
        /// </summary>
        public void ConvertRecord(DateTime startTime, DateTime endTime, Callsign callsign, string name, string qth, string gridSquare, 
                string band, double freq, string rstSent, string rstRcvd, int dxcc, Boolean qsoComplete, string operater, 
                string ownerCallsign, string stationCallsign, int srx, int stx, string propMode, string comment, MessageReporting reporter)
        {
            Boolean ignore = false;
            // Parsed from the combined comment; its Name, Qth and Locator fill in record fields
            // that are empty.
            QsoCommentValues values = new QsoCommentValues(comment, false);

            // Overwrites the initial false with whether the comment asks for the QSO to be
            // excluded.
            Utilities.ExtractEucwSnakesAndLaddersExcludeFromComment(comment, out ignore);

            // Ignore if excluded in the comment, QSO not complete, mode not acceptable or a CQ call
            ignore = ignore || !qsoComplete || !Utilities.IsAcceptablePropMode(propMode) || callsign.IsCallsignCQ;
            if (!ignore)
            {
                // Use the name and state that have been supplied in the comment, if not in the record
                if (name.Length == 0) name = values.Name;
                if (qth.Length == 0) qth = values.Qth;

                // Use only the first four characters of the grid square if it's longer
                if (gridSquare.Length == 0) gridSquare = values.Locator;
                // A six-character locator such as "JO01ab" is cut to "JO01" before exchange
                // validation and storage.
                if (gridSquare.Length > 4) gridSquare = gridSquare.Substring(0, 4);

                // Find the country, if not already determined
                if (dxcc < 0) dxcc = callsign.GetDxcc(startTime);
                if (dxcc < 0)
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Unable to determine the country");
                    ignore = true;
                }
                // A QSO counts as European if its country number is in the loaded list or its
                // callsign text matches the loaded prefix pattern. Non-European QSOs are dropped
                // without a message.
                if (!this.isEuropean(dxcc, callsign.ToString()))
                {
                    ignore = true;
                }
            }

            if (!ignore)
            {
                // A zero frequency is replaced by a frequency for the ADIF band.
                // ValidateBandWithMessage may then rewrite band, which is why band is passed by
                // reference.
                if (freq == 0) freq = Utilities.AdifBandToFrequency(band);
                string freqMessage;
                if (!Utilities.ValidateBandWithMessage(freq, ref band, out freqMessage))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: " + freqMessage);
                    ignore = true;
                }
                if (!ignore)
                {
                    // A band not in highScoringFreqs is rejected. Anything above the section top is
                    // rejected outright, e.g. 7.045 MHz on 40m against 7.040.
                    if (!highScoringFreqs.ContainsKey(band))
                    {
                        reporter.AddGeneral(startTime, callsign, $"QSO ignored: Band '{band}' has no dedicated CW section");
                        ignore = true;
                    }
                    else if (freq > highScoringFreqs[band].highFreq)
                    {
                            reporter.AddGeneral(startTime, callsign, $"QSO ignored: Frequency '{freq} MHz' is above the dedicated CW section upper frequency '{highScoringFreqs[band].highFreq.ToString("0.000")} MHz' for band '{band}'");
                        ignore = true;
                    }
                }

                if (!ignore)
                {
                    // The truncated locator takes part in validation; -1 and the empty string fill
                    // arguments that this activity does not check.
                    string msg = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, gridSquare, string.Empty);
                    if (msg.Length != 0)
                    {
                        ignore = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + msg);
                    }
                }
                if (!ignore)
                {
                    // If the record has no separate end time, take it from the comment field
                    if (startTime == endTime)
                    {
                        TimeSpan testEndTime;
                        Utilities.ExtractEucwSnakesAndLaddersTimeOffFromComment(comment, out testEndTime);
                        if (testEndTime < TimeSpan.MaxValue)
                        {
                            endTime = startTime.Date.Add(testEndTime);
                            // An end time of day earlier than the start time is taken to fall on
                            // the next day, e.g. start 23:50 with end 00:10 gives 20 minutes.
                            if (endTime < startTime) endTime = endTime.AddDays(1);
                        }
                    }

                    // Times to the nearest minute
                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
                    endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

                    if (endTime - startTime < new TimeSpan(0, 5, 0))
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: QSO is shorter than 5 minutes");
                        ignore = true;
                    }

                    // Over 12 hours only adds a note; the QSO is still accepted.
                    if ((endTime - startTime).TotalHours > 12.0)
                    {
                        reporter.AddGeneral(startTime, callsign, "Comment: The QSO appears to have lasted more than 12 hours");
                    }
                }

                // Adjust invalid 10MHz to 10.1 MHz
                if (freq == 10d) freq = 10.1d;

                if (!ignore)
                {
                    FistsAwardQso qso = new FistsAwardQso(callsign, startTime, endTime, TimeSpan.Zero, band, freq,
                        callsign, rstRcvd, rstSent, 0d, 0d,
                        name, qth, dxcc, string.Empty, string.Empty, 0, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, gridSquare, string.Empty, 0, null);
                    // Indexing cannot fail here because the band was already found in
                    // highScoringFreqs.
                    Boolean highScoring = (freq >= highScoringFreqs[band].lowFreq);
                    int points = 0;
                    // The duplicate test comes before the frequency test. A repeat QSO is still
                    // kept, with 0 points and its explanation. The -1 is passed as the member
                    // number.
                    if (utils.WorkedCallsignOrMemberMaxOncePerDay2022(callsign, -1, startTime))
                    {
                        points = 0;
                        qso.Explain = "Duplicate QSO";
                    }
                    else if (highScoring)
                    {
                        points = 3;
                        qso.Explain = "QSO on high-scoring frequency";
                    }
                    else
                    {
                        points = 1;
                        qso.Explain = "QSO on low-scoring frequency";
                    }
                    qso.Points = points;

                    // Exchanging station to retain the entry.  Not actually being used if the entry is an image
                    myCalls.AddCallsign(qso);
                    qsoList.Add(qso);
                }
            }
        }

        /// <summary>
        /// Holds every QSO that ConvertRecord accepts, and is handed whole to the result in
        /// Convert.
        /// </summary>
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        /// <summary>
        /// Used as a set of European country numbers, with key and value equal. It is cleared and
        /// refilled by loadCountriesFile.
        /// </summary>
        private Dictionary<int, int> europeDxccs = new Dictionary<int, int>(100);
        /// <summary>
        /// Stays null until loadCountriesFile reaches the point of building it; isEuropean
        /// dereferences it.
        /// </summary>
        private Regex callsignRegex = null;

        private bool isEuropean(int dxcc, string call)
        {
            // Either test on its own is enough to count as European.
            return europeDxccs.ContainsKey(dxcc) || callsignRegex.IsMatch(call);
        }

        /// <summary>
        /// Band name with the lower and upper bounds, in MHz, of its high-scoring section.
        /// </summary>
        private struct HighScoringFreqPair
        {
            public string band;
            public double lowFreq, highFreq;
            public HighScoringFreqPair(string band, double lowFreq, double highFreq)
            {
                this.band = band;
                this.lowFreq = lowFreq;
                this.highFreq = highFreq;
            }
        }

        private Dictionary<string, FistsAwardQso> highScoringLocators = new Dictionary<string, FistsAwardQso>(64);
        private Dictionary<string, FistsAwardQso> lowScoringLocators = new Dictionary<string, FistsAwardQso>(64);
        /// <summary>
        /// Static and filled lazily on the first Convert, keyed by band name such as "40m".
        /// </summary>
        private static Dictionary<string, HighScoringFreqPair> highScoringFreqs = null;

		private static readonly string eucwCountriesFileName = "eucwSnakesAndLaddersCountries.xml";
        /// <summary>
        /// The download branch runs only while this is false; the finally block sets it true after
        /// any attempt, successful or not, so no further attempt is made in the process.
        /// </summary>
        private static bool downloadedCountries = true;
        private static string eucwCountriesInstallationPath = string.Empty;
        private static string eucwCountriesPath = string.Empty;
        /// <summary>
        /// Copy shipped with the program. The path is composed on first use and cached.
        /// </summary>
        public static string EucwCountriesInstallationPath
        {
            get
            {
                if (eucwCountriesInstallationPath.Length == 0)
                {
                    eucwCountriesInstallationPath = Utilities.InstallationPath + "\\" + eucwCountriesFileName;
                }
                return eucwCountriesInstallationPath;
            }
        }
        /// <summary>
        /// Working copy, which is the one loaded by Convert and replaced by newer downloads. The
        /// path is composed on first use and cached.
        /// </summary>
        public static string EucwCountriesPath
        {
            get
            {
                if (eucwCountriesPath.Length == 0)
                {
                    eucwCountriesPath = Utilities.ProductNameAppPath + @"\" + eucwCountriesFileName;
                }
                return eucwCountriesPath;
            }
        }

        /// <summary>
        /// Seeds the working copy from the installation copy if it is absent, then optionally
        /// downloads a newer list. Download failures are shown and logged rather than thrown, and
        /// step records the stage that was reached.
        /// </summary>
        private void updateCountriesFile(int yearNumber, int monthNumber)
        {
            string step = string.Empty;
            if (!File.Exists(EucwCountriesPath))
            {
                Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);
            }
            if (!downloadedCountries)
            {
                try
                {
                    // Try to download the country list
                    string newCountriesPath = Path.ChangeExtension(EucwCountriesPath, "tmp");
                    // Clears the read-only flag before deleting, so a stale temporary file can be
                    // removed before the new bytes are written.
                    if (File.Exists(newCountriesPath))
                    {
                        step = "delete old file " + newCountriesPath;
                        Utilities.ClearReadOnlyFlag(newCountriesPath);
                        File.Delete(newCountriesPath);
                    }
                    PublicService.PublicService _PublicService = Utilities.GetPublicService();
                    step = "download file " + eucwCountriesFileName;
                    byte[] xmlBytes = _PublicService.EucwSnakesAndLaddersCountriesBytes();
                    step = "write to file " + newCountriesPath;
                    File.WriteAllBytes(newCountriesPath, xmlBytes);
                    // Is it the new version number?
                    XmlDocument docAngular = new XmlDocument();
                    XmlDocument docRepository = new XmlDocument();
                    step = "load old file " + EucwCountriesPath;
                    docAngular.Load(EucwCountriesPath);
                    step = "load new file " + newCountriesPath;
                    docRepository.Load(newCountriesPath);
                    step = "get old version number from " + EucwCountriesPath;
                    // TryParse leaves 0 when the attribute is missing or invalid. A downloaded
                    // file without a version therefore never replaces the working copy, while any
                    // positive new version beats an unversioned old one.
                    int.TryParse(docAngular.DocumentElement.GetAttribute("version"), out int oldVersion);
                    step = "get new version number from " + newCountriesPath;
                    int.TryParse(docRepository.DocumentElement.GetAttribute("version"), out int newVersion);
                    // Replacement needs a strictly higher version and a successful load of the new
                    // file. That load also refills europeDxccs and callsignRegex, and Convert then
                    // reloads them from the working copy anyway.
                    if (newVersion > oldVersion)
                    {
                        // We have got the new file.  Can it be loaded?
                        if (loadCountriesFile(newCountriesPath, yearNumber, monthNumber))
                        {
                            // Save the new file in place of the old one
                            step = $"copy {newCountriesPath} to {EucwCountriesPath}";
                            Utilities.SafeCopyFile(newCountriesPath, EucwCountriesPath);
                            Logger.Log2($"Replaced {eucwCountriesFileName} version {oldVersion.ToString()} with version {newVersion.ToString()}");
                        }
                    }
                }
                catch (Exception exc)
                {
                    // The working copy is left as it was, so the conversion can continue with the
                    // previous list.
                    MessageBox.Show("The program was unable to download the latest list of European countries.\r\n\r\nYou can still submit your EuCW Snakes & Ladders entry.\r\n\r\n\r\n(" + exc.Message + ")", "Failed to download latest European countries list", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Logger.Log2("Failed to " + step, exc);
                }
                finally
                {
                    downloadedCountries = true;
                }
            }
        }
        /// <summary>
        /// Returns true or throws an ApplicationException naming the failed step. State is cleared
        /// first, so a failed load leaves an empty country set and a null pattern. It uses the
        /// month element with the latest start month not after the requested month.
        /// </summary>
        private bool loadCountriesFile(string path, int yearNumber, int monthNumber)
        {
            bool success = false;
            string step = string.Empty;
            try
            {
                XmlDocument doc = new XmlDocument();
                europeDxccs.Clear();
                callsignRegex = null;
                step = "load file " + path;
                doc.Load(path);
                step = "get version number from " + EucwCountriesPath;
                int.TryParse(doc.DocumentElement.GetAttribute("version"), out int version);
                XmlNodeList monthNodes = doc.DocumentElement.GetElementsByTagName("month");
                // The descending comparer puts later months first, so the first key at or before
                // the target is the most recent applicable one. Example: with Jan 2022 and Jun
                // 2023, a request for May 2023 picks Jan 2022.
                SortedDictionary<DateTime, XmlElement> sortedNodes = new SortedDictionary<DateTime, XmlElement>(new DateDescComparer());
                step = "read months from " + path;
                foreach (XmlElement anElem in monthNodes)
                {
                    string testStartDateStr = anElem.GetAttribute("startDate");
                    // Characters 0-3 are read as the year and 5-6 as the month, and the day is
                    // ignored. Two elements with the same start month make Add throw.
                    DateTime testStartDate = new DateTime(int.Parse(testStartDateStr.Substring(0, 4)), int.Parse(testStartDateStr.Substring(5, 2)), 1);
                    sortedNodes.Add(testStartDate, anElem);
                }
                XmlElement monthElem = null;
                DateTime searchStartDate = new DateTime(yearNumber, monthNumber, 1);
                foreach (DateTime monthDate in sortedNodes.Keys)
                {
                    if (monthDate <= searchStartDate)
                    {
                        monthElem = sortedNodes[monthDate];
                        break;
                    }
                }
                // No month element at or before the requested month is treated as a load failure.
                if (monthElem == null)
                {
                    step = "find <month> element in " + EucwCountriesInstallationPath;
                    throw new ApplicationException(string.Empty);
                }
                foreach (XmlElement countryElem in monthElem.GetElementsByTagName("country"))
                {
                    // A country number listed twice within one month makes Add throw.
                    int aDxcc = int.Parse(countryElem.GetAttribute("dxcc"));
                    europeDxccs.Add(aDxcc, aDxcc);
                }
                XmlElement callsignsElem = null;
                XmlNodeList callsignNodes = monthElem.GetElementsByTagName("callsigns");
                // Exactly one callsigns element is required per month.
                if (callsignNodes.Count != 1)
                {
                    step = "find exactly 1 <callsigns> element";
                    throw new ApplicationException(string.Empty);
                }
                callsignsElem = (XmlElement)callsignNodes[0];
                step = "construct regular expression";
                string[] callsignOnlySplits = callsignsElem.InnerText.Split(new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string oneRegex = string.Empty;
                foreach (string aCallsignOnly in callsignOnlySplits)
                {
                    // Each whitespace-separated token becomes a start-anchored alternative, e.g.
                    // "AB CD" gives "(^AB)|(^CD)". Tokens are inserted unescaped, so they are read
                    // as regex syntax. An empty list gives a pattern that matches no callsign.
                    oneRegex += string.Format("{0}(^{1})", oneRegex.Length == 0 ? "" : "|", aCallsignOnly);
                }
                // "(?!)" never matches, so an empty callsign list leaves matching to the country
                // numbers alone.
                callsignRegex = new Regex((oneRegex.Length == 0) ? "(?!)" : oneRegex);
                success = true;

            }
            catch (Exception exc)
            {
                // Every failure, including the deliberate empty-message throws above, is rethrown
                // with the last recorded step in its message.
                throw new ApplicationException("Failed to " + step + ". " + exc.Message, exc);
            }
            return success;
        }

        /// <summary>
        /// Reverses the natural DateTime order so that later dates sort first.
        /// </summary>
        public class DateDescComparer : IComparer<DateTime>
        {
            public int Compare(DateTime x, DateTime y)
            {
                int retVal;
                if (x < y)
                {
                    retVal = 1;
                }
                else if (x > y)
                {
                    retVal = -1;
                }
                else
                {
                    retVal = 0;
                }
                return retVal;
            }
        }
    }
}
