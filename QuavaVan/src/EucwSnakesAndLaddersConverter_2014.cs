using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using QuavaVan.FistsActivities;

namespace QuavaVan
{
    /// <summary>
    /// Performs EuCW Snakes and Ladders 2014 conversion
    /// </summary>
    class EucwSnakesAndLaddersConverter_2014 : EucwSnakesAndLaddersConverter
    {
        /// <summary>
        /// Name for countries XML file
        /// </summary>
        private static readonly string eucwCountriesFileName = "eucwSnakesAndLaddersCountries.xml";

        /// <summary>
        /// Set to true when we believe we have downloaded the latest countries XML file
        /// </summary>
        private static bool downloadedCountries = true;

        /// <summary>
        /// Installation location of countries XML file (read-only)
        /// </summary>
        private static string eucwCountriesInstallationPath = string.Empty;

        /// <summary>
        /// Downloaded location of countries XML file (read-write)
        /// </summary>
        private static string eucwCountriesPath = string.Empty;

        /// <summary>
        /// Utility functions
        /// </summary>
        private Utilities utils = new Utilities();

        /// <summary>
        /// Exchange details
        /// </summary>
        private FistsActivity.ExchangeDetails exchange;

        /// <summary>
        /// List of accepted QSOs
        /// </summary>
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

        /// <summary>
        /// Hash of European DXCCs
        /// </summary>
        private Dictionary<int, int> europeDxccs = new Dictionary<int, int>(100);

        /// <summary>
        /// All callsigns as a regex
        /// </summary>
        private Regex callsignRegex = null;

        /// <summary>
        /// List of my transmitted callsigns
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls;

        /// <summary>
        /// Constructor
        /// </summary>
        public EucwSnakesAndLaddersConverter_2014()
        {
        }

        /// <summary>
        /// Converts the specified table, reporting results on the specified reporter
        /// </summary>
        /// <param name="entrantCallsign">Entrant callsign</param>
        /// <param name="tbl">Datatable to convert</param>
        /// <param name="reporter">Message reporting</param>
        /// <param name="monthNumber">Competition month number 1-12</param>
        /// <param name="yearNumber">Competition year</param>
        /// <param name="results">Results after conversion</param>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            DateTime startDate;
            DateTime endDate;
            DateTime lastEntryDate;

            // Process each entry read from the file
            List<ActivitySession> sessionList = activity.GetActivitySessionsForMonth(monthNumber);
            // With no session this month, a placeholder result is returned. The countries file is
            // then neither checked nor loaded.
            if (sessionList.Count == 0)
            {
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty,
                    "There is no " + activity.Title + " in " + monthName + " " + yearNumber.ToString(),
                    0, 0);
                reporter.ReportMessage("There are no details available for " + activity.Title + " in " + monthName + " " + yearNumber.ToString());
                return;
            }
            // Only the first session of the month sets the date range. Any later session in the
            // list is ignored.
            startDate = sessionList[0].Start;
            endDate = sessionList[0].End;
            // The last entry date comes from the activity's first session definition, not from
            // sessionList.
            lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);

            // make sure have the latest countries file
            // this needs to be done before we start any conversion process
            // as we use the list in the file
            updateCountriesFile(yearNumber, monthNumber);
            loadCountriesFile(EucwCountriesPath, yearNumber, monthNumber);

            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;
            if (tbl != null)
            {
                string rowFilter = activity.GetRowFilter2015(startDate, endDate, false);
                // This widens the mode test to accept MCW as well as CW. It relies on the filter
                // containing exactly "COL_MODE = 'CW'"; if the text differs, nothing is replaced
                // and MCW rows stay out.
                rowFilter = rowFilter.Replace("COL_MODE = 'CW'", "COL_MODE = 'CW' OR COL_MODE = 'MCW'");
                // Rows are processed in time order, so the worked-once check keeps the earliest
                // contact and rejects later repeats.
                string sort = "COL_TIME_ON ASC";
                DataView dv = new DataView(tbl, rowFilter, sort, DataViewRowState.CurrentRows);
                foreach (DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;
                    // Fields below are used as strings without null checks (Trim, Length), so
                    // nulls are removed first.
                    Utilities.RemoveNulls(row);

                    // Extract fields from the data row
                    DateTime startTime = row.COL_TIME_ON;
                    DateTime endTime = row.COL_TIME_OFF;
                    Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
                    string name = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string gridSquare = row.COL_GRIDSQUARE;
                    string state = row.COL_STATE;
                    string band = row.COL_BAND;
                    double freq = row.COL_FREQ;
                    string rstSent = row.COL_RST_SENT;
                    string rstRcvd = row.COL_RST_RCVD;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string operater = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int srx = row.COL_SRX;
                    int stx = row.COL_STX;
                    string comment = Utilities.CombineCommentFields(row);
                    int dxcc = row.COL_DXCC;

                    ConvertRecord(startTime, endTime, callsign, name, qth, gridSquare, state, band, freq, rstSent, rstRcvd, dxcc, qsoComplete, operater, ownerCallsign, stationCallsign, srx, stx, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("EucwSnakesAndLaddersConverter.Convert: No data table supplied");
            }

            // The result set is dated to the first day of the competition month.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName + " " + yearNumber.ToString(),
                string.Format("{0} {1}", monthName, yearNumber.ToString()),
                activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                new DateTime(yearNumber, monthNumber, 1), myCalls);
            results.LastEntryDate = lastEntryDate;
            results.Results.Add(new FistsActivityResult(qsoList));

            // Messages are combined only after every row has been reported.
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Converts one record of the logbook
        /// </summary>
        /// <param name="startTime">Start time</param>
        /// <param name="endTime">End time</param>
        /// <param name="callsign">Callsign</param>
        /// <param name="name">Name</param>
        /// <param name="qth">QTH</param>
        /// <param name="gridSquare">Locator</param>
        /// <param name="state">State or oblast</param>
        /// <param name="band">Band</param>
        /// <param name="freq">Frequency in kHz</param>
        /// <param name="rstSent">RST sent</param>
        /// <param name="rstRcvd">RST received</param>
        /// <param name="dxcc">DXCC country number</param>
        /// <param name="qsoComplete">True if QSO was complete</param>
        /// <param name="comment">Comment (may be empty)</param>
        /// <param name="reporter">Message reporter</param>
        public void ConvertRecord(DateTime startTime, DateTime endTime, Callsign callsign,
            string name, string qth, string gridSquare, string state,
            string band, double freq, string rstSent, string rstRcvd,
            int dxcc, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int srx, int stx,
            string comment,
            MessageReporting reporter)
        {
            // set to true if we encounter an excluded record
            bool exclude = false;
            // The exclude flag is assigned outright by the comment check below, so that call must
            // stay first; later steps only OR into it. The locator keeps just the first four
            // characters, e.g. "IO91wm" gives "IO91". A locator shorter than four characters gives
            // an empty string.
            string maidenheadLocator = gridSquare.Length >= 4 ? gridSquare.Substring(0, 4) : string.Empty;

            // see if the comments say exclude for this competition
            Utilities.ExtractEucwSnakesAndLaddersExcludeFromComment(comment, out exclude);

            // this QSO is not complete
            // must be a busted QSO that can be ignored
            exclude |= !qsoComplete;

            // must be a contest with an exchange
            // reject
            if (srx > 0 || stx > 0)
            {
                // A serial number sent or received marks a contest QSO, which does not count here.
                // It is dropped without a report.
                exclude = true;
            }

            if (!exclude)
            {
                // Extract the chaser's QTH from the comment if not already present
                if (qth.Length == 0)
                {
                    // The comment is only consulted when the log has no QTH.
                    Utilities.ExtractQthFromComment(comment, out qth);
                }

                // Get DXCC and country number
                if (dxcc < 0)
                {
                    // A negative DXCC means the log did not record one, so it is looked up from
                    // the callsign at the contact time.
                    dxcc = callsign.GetDxcc(startTime);
                }
                if (dxcc < 0)
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Unable to determine the country");
                    exclude = true;
                }
                // Contacts outside the European list are dropped silently, with no report line.
                if (!isEuropean(dxcc, callsign.ToString()))
                {
                    exclude = true;
                }
            }

            if (!exclude)
            {
                // check band
                string error;
                // The band may be rewritten from the frequency through the ref parameter. Later
                // checks use the corrected band.
                if (!Utilities.ValidateBandWithMessage(freq, ref band, out error))
                {
                    reporter.AddGeneral(startTime, callsign, error);
                    exclude = true;
                }

                // already worked for contacts made on any EuCW activity
                if (!exclude && utils.WorkedCallsignOrMemberMaxOncePerBandPerDay(callsign, band, -1, startTime))
                {
                    // No member number is passed (-1), so only the callsign counts towards the
                    // once per band per day rule.
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Already worked once on " + band + " " + startTime.ToString("yyyy/MM/dd"));
                    exclude = true;
                }

                if (!exclude)
                {
                    // Both RSTs and the four-character locator go to the exchange check; -1 means
                    // no member number.
                    string missingField = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, maidenheadLocator, string.Empty);
                    if (missingField.Length != 0)
                    {
                        exclude = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + missingField.ToString());
                    }
                }

                if (!exclude)
                {
                    // see if time off is supplied in comment (if so use it, if not assume zero length)
                    if (startTime == endTime)
                    {
                        TimeSpan timeOffSpan;
                        Utilities.ExtractEucwSnakesAndLaddersTimeOffFromComment(comment, out timeOffSpan);
                        // TimeSpan.MaxValue means no time off was found in the comment. The end
                        // time then stays equal to the start time.
                        if (timeOffSpan < TimeSpan.MaxValue)
                        {
                            endTime = startTime.Date.Add(timeOffSpan);
                            // from http://www.cqww.com/time.htm
                            // "Time on is the start time of the QSO, 
                            // time off is the end of the QSO, note: if a QSO starts at 2359 and ends at 0000, 
                            // then the Time off should actually be the next days date as well!"
                            if (endTime < startTime)
                            {
                                // A time off earlier than the time on means the QSO crossed
                                // midnight. For example, on 9 March 23:58 with a comment time of
                                // 00:04, the end becomes 10 March 00:04, a six-minute QSO.
                                endTime = endTime.AddDays(1.0);
                            }
                        }
                    }

                    // seconds must be exactly zero
                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
                    // Seconds are dropped from both times, e.g. 12:34:56 becomes 12:34:00. This
                    // way a QSO logged with no separate time off compares equal below.
                    endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

                    // Equal start and end times mean no duration is known, so no short-QSO remark
                    // is made. Both duration remarks are comments only and never exclude the QSO.
                    if (startTime != endTime && (endTime-startTime) < new TimeSpan(0,5,0))
                    {
                        reporter.AddGeneral(startTime, callsign, "Comment: QSO is shorter than the suggested 5 minutes");
                    }

                    // A duration over 12 hours usually points to a wrong date or time off.
                    if ((endTime-startTime).TotalHours > 12.0)
                    {
                        reporter.AddGeneral(startTime, callsign, "Comment: The QSO appears to have lasted more than 12 hours");
                    }
                }

                if (!exclude)
                {
                    // Add to list
                    FistsAwardQso qso = new FistsAwardQso(callsign,
                        startTime, endTime, new TimeSpan(),
                        band, 0.0, callsign, rstRcvd, rstSent, 0, 0, name, qth, dxcc, string.Empty, state, 0, 0, string.Empty, string.Empty,
                        stationCallsign, operater, ownerCallsign, maidenheadLocator, string.Empty, 0, null);
                    // Only accepted QSOs add to the transmitted callsigns list.
                    myCalls.AddCallsign(qso);
                    qsoList.Add(qso);
                }
            }
        }

        /// <summary>
        /// Called for each QSO to check if entrant is in Europe
        /// </summary>
        /// <param name="dxcc">DXCC of other entrant</param>
        /// <param name="call">Other entrant's callsign (non null, UC)</param>
        /// <returns>True if in Europe</returns>
        private bool isEuropean(int dxcc, string call)
        {
            // A contact qualifies if its DXCC is listed or its callsign matches a listed pattern.
            // The regex is case-sensitive, so the call must already be upper case. callsignRegex
            // must have been loaded first.
            bool retcode = europeDxccs.ContainsKey(dxcc) || callsignRegex.IsMatch(call);

            return retcode;
        }

        /// <summary>
        /// Path of EuCW file in installation folder
        /// </summary>
        public static string EucwCountriesInstallationPath
        {
            get
            {
                // The path is built once and cached for the process.
                if (eucwCountriesInstallationPath.Length == 0)
                {
                    eucwCountriesInstallationPath = Utilities.InstallationPath + "\\" + eucwCountriesFileName;
                }
                return eucwCountriesInstallationPath;
            }
        }

        /// <summary>
        /// Path of EuCW file in user folder
        /// </summary>
        public static string EucwCountriesPath
        {
            get
            {
                if (eucwCountriesPath.Length == 0)
                {
                    // This is the per-user read-write copy, separate from the read-only installed
                    // file.
                    eucwCountriesPath = Utilities.ProductNameAppPath + "\\" + eucwCountriesFileName;
                }
                return eucwCountriesPath;
            }
        }

        /// <summary>
        /// Sees if there is a later downloadable file in cloud, and updates 
        /// our less-updated network or local file if so
        /// </summary>
        private void updateCountriesFile(int yearNumber, int monthNumber)
        {
            // doingWhat records the current step so the log says which step failed.
            string doingWhat = string.Empty;

            // set up initial countries file if required
            if (!File.Exists(EucwCountriesPath))
            {
                // On first use the user copy is seeded from the installed file.
                Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);
            }

            // Work out if there is a later version to download
            if (!downloadedCountries)
            {
                // The finally block sets the flag whatever happens, so a failed download is not
                // retried in this process.
                try
                {
                    try
                    {
                        // delete any old temporary file
                        string checkCountriesPath = Path.ChangeExtension(EucwCountriesPath, "tmp");
                        // The download goes to a .tmp file beside the user copy. The user copy is
                        // only replaced once the new file has been checked.
                        if (File.Exists(checkCountriesPath))
                        {
                            doingWhat = "delete old file " + checkCountriesPath;
                            Utilities.ClearReadOnlyFlag(checkCountriesPath);
                            File.Delete(checkCountriesPath);
                        }

                        PublicService.PublicService ps = Utilities.GetPublicService();
                        doingWhat = "download file " + eucwCountriesFileName;
                        byte[] buffer = ps.EucwSnakesAndLaddersCountriesBytes();

                        doingWhat = "write to file " + checkCountriesPath;
                        File.WriteAllBytes(checkCountriesPath, buffer);

                        XmlDocument oldCountriesCheck = new XmlDocument();
                        XmlDocument newCountriesCheck = new XmlDocument();
                        doingWhat = "load old file " + EucwCountriesPath;
                        oldCountriesCheck.Load(EucwCountriesPath);
                        doingWhat = "load new file " + checkCountriesPath;
                        newCountriesCheck.Load(checkCountriesPath);
                        doingWhat = "get old version number from " + EucwCountriesPath;
                        int oldVersion;
                        // TryParse leaves 0 when the version attribute is missing or not a number,
                        // so such a file counts as version 0. For example, old version 3 and
                        // downloaded version 4 leads to a replacement.
                        int.TryParse(oldCountriesCheck.DocumentElement.GetAttribute("version"), out oldVersion);
                        doingWhat = "get new version number from " + checkCountriesPath;
                        int newVersion;
                        int.TryParse(newCountriesCheck.DocumentElement.GetAttribute("version"), out newVersion);
                        if (newVersion > oldVersion)
                        {
                            // The new file is loaded first to prove it parses. A bad file throws
                            // here and is caught below, leaving the user copy untouched. Convert
                            // reloads from the user path afterwards.
                            if (loadCountriesFile(checkCountriesPath, yearNumber, monthNumber))
                            {
                                doingWhat = string.Format("copy {0} to {1}", checkCountriesPath, EucwCountriesPath);
                                Utilities.SafeCopyFile(checkCountriesPath, EucwCountriesPath);
                                Logger.Log2(string.Format("Replaced {0} version {1} with version {2}", eucwCountriesFileName, oldVersion.ToString(), newVersion.ToString()));
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // A failed download is not fatal; conversion goes on with the existing
                        // list.
                        MessageBox.Show("The program was unable to download the latest list of European countries.\r\n\r\nYou can still submit your EuCW Snakes & Ladders entry.\r\n\r\n\r\n("
                            + err.Message + ")", 
                            "Failed to download latest European countries list", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        Logger.Log2("Failed to " + doingWhat, err);
                    }
                }
                finally
                {
                    downloadedCountries = true;
                }
            }
        }

        /// <summary>
        /// Loads the countries file from the specified folder into local data
        /// </summary>
        /// <param name="path">Path of countries file</param>
        /// <param name="yearNumber">Year of competition to use for dates</param>
        /// <param name="monthNumber">Month of competition to use for dates</param>
        /// <returns>True if succesfully loaded</returns>
        private bool loadCountriesFile(string path, int yearNumber, int monthNumber)
        {
            bool retcode = false;
            string doingWhat = string.Empty;

            try
            {
                XmlDocument doc = new XmlDocument();
                // The lists are cleared first, so a failure part way leaves them empty and the
                // regex null. The method returns true or throws; it never returns false.
                europeDxccs.Clear();
                callsignRegex = null;
                doingWhat = "load file " + path;
                doc.Load(path);
                doingWhat = "get version number from " + EucwCountriesPath;
                int versionNo;
                int.TryParse(doc.DocumentElement.GetAttribute("version"), out versionNo);

                XmlNodeList monthNodes = doc.DocumentElement.GetElementsByTagName("month");
                SortedDictionary<DateTime, XmlElement> elements = new SortedDictionary<DateTime, XmlElement>(new DateDescComparer());
                doingWhat = "read months from " + path;
                foreach (XmlElement monthEl in monthNodes)
                {
                    string mon = monthEl.GetAttribute("startDate");
                    // startDate is read as digits at positions 0-3 for the year and 5-6 for the
                    // month, e.g. "2014-03-01" gives 1 March 2014. The day is ignored. Two months
                    // with the same start throw on Add.
                    DateTime start = new DateTime(int.Parse(mon.Substring(0, 4)), int.Parse(mon.Substring(5, 2)), 1);
                    elements.Add(start, monthEl);
                }
                XmlElement iWant = null;
                DateTime iCompete = new DateTime(yearNumber, monthNumber, 1);
                // Keys run newest first, so the first start on or before the competition month is
                // the list in force. For example, with lists starting 2014-01 and 2014-06 and a
                // competition in 2014-04, the 2014-01 list is used.
                foreach (DateTime s in elements.Keys)
                {
                    if (s <= iCompete)
                    {
                        iWant = elements[s];
                        break;
                    }
                }
                // A competition earlier than every listed month has no applicable list.
                if (iWant == null)
                {
                    doingWhat = "find <month> element in " + EucwCountriesInstallationPath;
                    // The message is built in the catch from doingWhat.
                    throw new ApplicationException(string.Empty);
                }
                foreach (XmlElement ctryEl in iWant.GetElementsByTagName("country"))
                {
                    int dxcc = int.Parse(ctryEl.GetAttribute("dxcc"));
                    // A DXCC listed twice in one month throws.
                    europeDxccs.Add(dxcc, dxcc);
                }
                XmlElement callsigns = null;
                XmlNodeList callsignsList = iWant.GetElementsByTagName("callsigns");
                // Exactly one callsigns element is required; none or several is an error.
                if (callsignsList.Count != 1)
                {
                    doingWhat = "find exactly 1 <callsigns> element";
                    throw new ApplicationException(string.Empty);
                }
                callsigns = (XmlElement)callsignsList[0];
                doingWhat = "construct regular expression";
                // Patterns are separated by any whitespace, including line breaks.
                string[] singleCalls = callsigns.InnerText.Split(new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string regexString = string.Empty;
                foreach (string call in singleCalls)
                {
                    // Each entry is anchored at the start and joined as alternatives, e.g. "G M"
                    // gives "(^G)|(^M)". Entries are used as regex text, so they act as prefix
                    // patterns. With no entries the pattern matches no callsign.
                    regexString += string.Format("{0}(^{1})",
                        (regexString.Length == 0 ? "" : "|"), call);
                }

                callsignRegex = new Regex((regexString.Length == 0) ? "(?!)" : regexString);
                retcode = true;
            }
            catch (Exception err)
            {
                // The original exception is kept as the inner exception.
                throw new ApplicationException("Failed to " + doingWhat + ". " + err.Message, err);
            }

            return retcode;
        }

        /// <summary>
        /// Updates the downloaded countries XML file from the files installed with program
        /// Called to initialise data directory
        /// </summary>
        public static void UpdateCountriesFileFromInstall()
        {
            string doingWhat = string.Empty;

            // set up initial countries file if required
            if (!File.Exists(EucwCountriesPath))
            {
                // On first run the installed file is simply copied.
                Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);
            }
            else
            {
                try
                {
                    XmlDocument oldCountriesCheck = new XmlDocument();
                    XmlDocument newCountriesCheck = new XmlDocument();
                    doingWhat = "load old file " + EucwCountriesPath;
                    oldCountriesCheck.Load(EucwCountriesPath);
                    doingWhat = "load new file " + EucwCountriesInstallationPath;
                    newCountriesCheck.Load(EucwCountriesInstallationPath);
                    doingWhat = "get old version number from " + EucwCountriesPath;
                    int oldVersion;
                    int.TryParse(oldCountriesCheck.DocumentElement.GetAttribute("version"), out oldVersion);
                    doingWhat = "get new version number from " + EucwCountriesInstallationPath;
                    int newVersion;
                    int.TryParse(newCountriesCheck.DocumentElement.GetAttribute("version"), out newVersion);
                    // The user copy is replaced only when the installed version is higher. A newer
                    // downloaded copy is kept.
                    if (newVersion > oldVersion)
                    {
                        doingWhat = string.Format("copy {0} to {1}", EucwCountriesInstallationPath, EucwCountriesPath);
                        Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);
                        Logger.Log2(string.Format("Replaced {0} version {1} with version {2}", eucwCountriesFileName, oldVersion.ToString(), newVersion.ToString()));
                    }
                }
                catch (Exception err)
                {
                    // Errors here are logged with a message box and not rethrown.
                    Logger.Log2Box("Failed to " + doingWhat, err);
                }
            }
        }

        /// <summary>
        /// Comparer class to sort month start dates in reverse order
        /// </summary>
        public class DateDescComparer : IComparer<DateTime>
        {
            /// <summary>
            /// Comparer function
            /// </summary>
            /// <param name="x">Left item</param>
            /// <param name="y">Right item</param>
            /// <returns>-1, 0, 1 as described at http://msdn.microsoft.com/en-us/library/system.collections.generic.icomparer.aspx </returns>
            public int Compare(DateTime x, DateTime y)
            {
                int i;
                // The order is reversed so SortedDictionary keys run from the latest date to the
                // earliest.
                if (x < y)
                {
                    i = 1;
                }
                else if (x > y)
                {
                    i = -1;
                }
                else
                {
                    i = 0;
                }
                return i;
            }
        }
    }
}
