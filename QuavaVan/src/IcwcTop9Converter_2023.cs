/*
 * Scores one month's log for a CW activity that only counts contacts with European stations.
 * Convert takes the time window from the month's session, makes sure a countries XML file is in
 * place, and loads the DXCC numbers and callsign prefixes that apply to that month. It then passes
 * each logged contact in the window, oldest first, to ConvertRecord. ConvertRecord drops contacts
 * that fail the completeness, Europe, band segment, exchange or five-minute checks, and scores the
 * rest 3, 1 or 0 points. Accepted contacts gather in qsoList and the callsign list, which Convert
 * wraps in the result set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuavaVan.FistsActivities;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using static QuavaVan.ActivityCore;


namespace QuavaVan {
    /// <summary>
    /// Per-instance state (contacts, country lookup, callsign list) is filled during one Convert
    /// call. The band table and the file paths are static, so every instance shares them.
    /// </summary>
    class IcwcTop9Converter_2023 : IcwcTop9Converter {
        private Utilities utils = new Utilities();
        private FistsActivity.ExchangeDetails exchange; // The exchange requested in this edition of the activity
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);  // contains all of the qsos that qualify for the activity
        private Dictionary<int, int> europeDxccs = new Dictionary<int, int>(100);   // key is DXCC, value is same
        /// <summary>
        /// Built by loadCountriesFile from the selected month's callsign prefixes and replaced on
        /// every load. It matches any call that starts with one of the listed prefixes.
        /// </summary>
        private Regex callsignRegex = null;
        /// <summary>
        /// Created afresh at the start of Convert from the entrant's callsign. Every scored
        /// contact, duplicates included, is added to it, and it is handed to the result set.
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls = null;
        private Dictionary<string, FistsAwardQso> highScoringLocators = new Dictionary<string, FistsAwardQso>(64);
        private Dictionary<string, FistsAwardQso> lowScoringLocators = new Dictionary<string, FistsAwardQso>(64);
        private IcwcTop9Converter top9Conv = null;


        #region Convert

        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results) {
            this.myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            DateTime startTime, endTime, lastEntryDateAndTime;
            List<ActivitySession> n = activity.GetActivitySessionsForMonth(monthNumber);
            // With no session in the month, an empty result with zero counts is returned and the
            // table is never read.
            if (n.Count == 0) {
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty, "There is no " + activity.Title + " in " + monthName + " " + yearNumber.ToString(), 0, 0);
                reporter.ReportMessage("There are no details available for " + activity.Title + " in " + monthName + " " + yearNumber.ToString());
                return;
            }
            else {
                startTime = n[0].Start;
                endTime = n[0].End;
                lastEntryDateAndTime = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);
                top9Conv = IcwcTop9Converter.Create(yearNumber);
                // The working copy must exist before it is loaded, so the update step runs first.
                // The load then fills europeDxccs and callsignRegex for this year and month, and
                // throws if no month entry applies.
                this.updateCountriesFile(yearNumber, monthNumber);
                this.loadCountriesFile(EucwCountriesPath, yearNumber, monthNumber);
                // The table is static, so the first Convert builds it and every later one reuses
                // it. Each pair holds a band name and the low and high edges, in MHz, of that
                // band's dedicated CW segment.
                if (highScoringFreqs == null) {
                    HighScoringFreqPair[] freqPairs = new HighScoringFreqPair[] {
            new HighScoringFreqPair("160m", 1.828, 1.838) ,
            new HighScoringFreqPair("80m", 3.560, 3.570) ,
            new HighScoringFreqPair("40m", 7.030, 7.040) ,
            new HighScoringFreqPair("30m", 10.120, 10.130) ,
            new HighScoringFreqPair("20m", 14.060, 14.070) ,
            new HighScoringFreqPair("17m", 18.085, 18.095) ,
            new HighScoringFreqPair("15m", 21.060, 21.070) ,
            new HighScoringFreqPair("12m", 24.905, 24.915) ,
            new HighScoringFreqPair("10m", 28.060, 28.070)
            , new HighScoringFreqPair("6m", 50.090, 50.100)
            , new HighScoringFreqPair("2m", 144.100, 144.110)
          };
                    highScoringFreqs = new Dictionary<string, HighScoringFreqPair>(freqPairs.Length);
                    foreach (HighScoringFreqPair freqPair in freqPairs) {
                        highScoringFreqs.Add(freqPair.band, freqPair);
                    }
                }

                reporter.Title = "Report on " + activity.Title;
                this.exchange = activity.Exchange;
                if (tbl != null) {
                    // The filter keeps rows inside the first session's window, and the sort passes
                    // contacts to ConvertRecord oldest first.
                    string rowFilter = activity.GetRowFilter2015(startTime, endTime, false);
                    string sortOrder = "COL_TIME_ON ASC";
                    foreach (DataRowView dv in new DataView(tbl, rowFilter, sortOrder, DataViewRowState.CurrentRows)) {
                        LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)dv.Row;
                        Utilities.RemoveNulls(row);
                        DateTime timeOn = row.COL_TIME_ON;
                        DateTime timeOff = row.COL_TIME_OFF;
                        Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
                        string name = row.COL_NAME.Trim();
                        string qth = row.COL_QTH;
                        string gridSquare = row.COL_GRIDSQUARE;
                        string band = row.COL_BAND;
                        double freq = row.COL_FREQ;
                        string rstSent = row.COL_RST_SENT;
                        string rstRcvd = row.COL_RST_RCVD;
                        bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                        string op = row.COL_OPERATOR;
                        string stnCallsign = row.COL_STATION_CALLSIGN;
                        string ownerCallsign = row.COL_OWNER_CALLSIGN;
                        int srx = row.COL_SRX;
                        int stx = row.COL_STX;
                        string propMode = row.COL_PROP_MODE;
                        string comment = Utilities.CombineCommentFields(row);
                        int dxcc;
                        // A negative DXCC is passed on as is; ConvertRecord treats it as unknown
                        // and looks it up from the callsign.
                        dxcc = row.COL_DXCC;
                        ConvertRecord(timeOn, timeOff, callsign, name, qth, gridSquare, band, freq, rstSent, rstRcvd, dxcc, qsoComplete, op, ownerCallsign, stnCallsign, srx, stx, propMode, comment, reporter);
                    }
                }
                else {
                    // A missing table is only detected after the countries file has already been
                    // updated and loaded.
                    results = null;
                    throw new ApplicationException("EucwSnakesAndLaddersConverter.Convert: No data table supplied");
                }
                // The result set is dated to the first day of the requested month and carries the
                // callsign list built by ConvertRecord. qsoList becomes its single result.
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName + " " + yearNumber.ToString(), string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), myCalls);
                results.LastEntryDate = lastEntryDateAndTime;
                results.Results.Add(new FistsActivityResult(qsoList));
                reporter.CombineMessages(false);
                return;
            }
        }
        /// <summary>
        /// Process a single record
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="callsign"></param>
        /// <param name="name"></param>
        /// <param name="qth"></param>
        /// <param name="gridSquare"></param>
        /// <param name="band"></param>
        /// <param name="freq"></param>
        /// <param name="rstSent"></param>
        /// <param name="rstRcvd"></param>
        /// <param name="dxcc"></param>
        /// <param name="qsoComplete"></param>
        /// <param name="operater"></param>
        /// <param name="ownerCallsign"></param>
        /// <param name="stationCallsign"></param>
        /// <param name="srx"></param>
        /// <param name="stx"></param>
        /// <param name="propMode"></param>
        /// <param name="comment"></param>
        /// <param name="reporter"></param>
        public void ConvertRecord(DateTime startTime, DateTime endTime, Callsign callsign, string name, string qth, string gridSquare, string band, double freq, string rstSent, string rstRcvd, int dxcc, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int srx, int stx, string propMode, string comment, MessageReporting reporter) {
            // When logQso is true, the contact is not scored. Each block below only runs while it
            // is still false, and most failing checks set it and report the reason.
            bool logQso = false;
            QsoCommentValues qc = new QsoCommentValues(comment, false);

            bool exclude;
            Utilities.ExtractEucwSnakesAndLaddersExcludeFromComment(comment, out exclude);
            // A contact is dropped if its comment marks it excluded, it is incomplete, its
            // propagation mode is not accepted, or the call is a CQ. For example, a complete
            // contact with an exclude marker gives !(false && ...) = true.
            logQso = !(!exclude && qsoComplete && Utilities.IsAcceptablePropMode(propMode)) || callsign.IsCallsignCQ;
            if (!logQso) {
                // Fields left empty in the log are filled from values parsed out of the comment
                // before any check uses them.
                if (name.Length == 0) name = qc.Name;
                if (qth.Length == 0) qth = qc.Qth;
                if (gridSquare.Length == 0) gridSquare = qc.Locator;
                // The locator is cut to four characters, so "IO91wm" becomes "IO91" before the
                // exchange check.
                if (gridSquare.Length > 4) gridSquare = gridSquare.Substring(0, 4);

                // A negative DXCC means the log had none, so it is looked up from the callsign as
                // of the contact's start time. If that lookup is also negative, the contact is
                // dropped.
                if (dxcc < 0) {
                    dxcc = callsign.GetDxcc(startTime);
                }
                if (dxcc < 0) {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Unable to determine the country");
                    logQso = true;
                }


                // A contact counts as European if its DXCC is in the loaded list or its call
                // matches a listed prefix. So a listed prefix can admit a call whose DXCC is not
                // listed.
                if (!isEuropean(dxcc, callsign.ToString())) {
                    logQso = true;
                }

            }

            if (!logQso) {
                // A zero frequency is replaced by one derived from the ADIF band name. The
                // validation can also rewrite band through ref, and that rewritten value is the
                // key used in highScoringFreqs.
                if (freq == 0) freq = Utilities.AdifBandToFrequency(band);
                string message;
                if (!Utilities.ValidateBandWithMessage(freq, ref band, out message)) {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: " + message);
                    logQso = true;
                }

                if (!logQso) {
                    // A band that is not a key of highScoringFreqs has no segment in the table, so
                    // the contact is left out.
                    if (!highScoringFreqs.ContainsKey(band)) {
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Band '{0}' has no dedicated CW section", band));
                        logQso = true;
                    } else if (freq > highScoringFreqs[band].highFreq) {
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Frequency '{0} MHz' is above the dedicated CW section upper frequency '{1} MHz' for band '{2}'", freq.ToString(), highScoringFreqs[band].highFreq.ToString("0.000"), band));
                        logQso = true;
                    }
                }

                if (!logQso) {
                    // The exchange this edition requires is checked against the name, QTH, locator
                    // and both reports. Any error text drops the contact and is reported with it.
                    string errs = ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, gridSquare, string.Empty);
                    if (errs.Length > 0) {
                        logQso = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + errs);
                    }
                }

                if (!logQso) {
                    TimeSpan timeOffFromComment;
                    // If time off was set to 00:00 in the LogConvert tool, check the comment
                    if (startTime == endTime) {
                        // Unless the extracted value is TimeSpan.MaxValue, it sets the time off.
                        // Otherwise endTime stays equal to startTime, and the 5-minute check below
                        // drops the contact.
                        Utilities.ExtractEucwSnakesAndLaddersTimeOffFromComment(comment, out timeOffFromComment);
                        if (timeOffFromComment < TimeSpan.MaxValue) {
                            endTime = startTime.Date.Add(timeOffFromComment);
                            // A time off earlier than the start is taken to be after midnight.
                            // Start 23:58 with time off 00:05 first gives 00:05 on the same date;
                            // moving it to the next day makes a 7-minute contact.
                            if (endTime < startTime) endTime = endTime.AddDays(1);
                        }
                    }
                    // Some logs don't set seconds to zero.
                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
                    endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

                    // Seconds are truncated before this check. So 12:00:50 to 12:05:10 becomes
                    // 12:00 to 12:05 and passes at exactly 5 minutes, while 12:00 to 12:04 is
                    // dropped.
                    if (endTime - startTime < new TimeSpan(0, 5, 0)) {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: QSO is shorter than 5 minutes");
                        logQso = true;
                    }

                    // A contact longer than 12 hours only gets a note; it is still scored.
                    if ((endTime - startTime).TotalHours > 12) {
                        reporter.AddGeneral(startTime, callsign, "Comment: The QSO appears to have lasted more than 12 hours");
                    }
                }
                // This runs whether or not the contact was dropped, after the upper-edge check and
                // before scoring. On 30m the value 10.1 lies below the 10.120 low edge, so such a
                // contact scores 1 point.
                if (freq == 10) {
                    freq = 10.1;
                }

                if (!logQso) {
                    FistsAwardQso q = new FistsAwardQso(callsign, startTime, endTime, TimeSpan.Zero, band, freq, callsign, rstRcvd, rstSent, 0, 0, name, qth, dxcc, string.Empty, string.Empty, 0, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, gridSquare, string.Empty, 0, null);
                    // Band is certain to be a key here, because the band check above dropped any
                    // other. Frequencies from the segment's low edge up to its top score high.
                    bool highScoringFreq = (freq >= highScoringFreqs[band].lowFreq);
                    int pointsPerQso;
                    // A contact the once-per-day check flags as a repeat is still added to both
                    // lists, with 0 points and its explanation, so it shows in the result.
                    if (utils.WorkedCallsignOrMemberMaxOncePerDay2022(callsign, -1, startTime)) { //dupe
                        pointsPerQso = 0;
                        q.Explain = "Duplicate QSO";
                    } else {
                        if (highScoringFreq) {
                            pointsPerQso = 3;
                            q.Explain = "QSO on high-scoring frequency";
                        } else {
                            pointsPerQso = 1;
                            q.Explain = "QSO on low-scoring frequency";
                        }
                    }

                    q.Points = pointsPerQso;
                    myCalls.AddCallsign(q);
                    qsoList.Add(q);
                }
            }
        }

        /// <summary>
        /// Relies on loadCountriesFile having set callsignRegex. Returns true when either the DXCC
        /// or the call prefix matches.
        /// </summary>
        private bool isEuropean(int dxcc, string call) {
            return europeDxccs.ContainsKey(dxcc) || callsignRegex.IsMatch(call);
        }
        #endregion


        #region Downloading onto user's PC and loading from file into memory

        /// <summary>
        /// One band's dedicated CW segment, in MHz. lowFreq is where 3-point scoring starts, and
        /// highFreq is the top above which contacts are dropped.
        /// </summary>
        private struct HighScoringFreqPair {
            public string band;
            public double lowFreq;
            public double highFreq;

            public HighScoringFreqPair(string band, double lowFreq, double highFreq) {
                this.band = band;
                this.lowFreq = lowFreq;
                this.highFreq = highFreq;
            }
        }
        /// <summary>
        /// Keyed by band name. It is static and built by the first Convert, so all instances share
        /// one table.
        /// </summary>
        private static Dictionary<string, HighScoringFreqPair> highScoringFreqs = null;

        private static readonly string eucwCountriesFileName = "eucwSnakesAndLaddersCountries.xml";
        /// <summary>
        /// While false, updateCountriesFile tries a download. After any attempt, successful or not,
        /// the finally block sets it to true, so later calls skip the download.
        /// </summary>
        private static bool downloadedCountries = true;
        private static string eucwCountriesInstallationPath = string.Empty;
        public static string EucwCountriesInstallationPath {
            // Computed on first read and cached: the installation folder and the file name joined
            // with a backslash. This copy seeds the working copy.
            get { if (eucwCountriesInstallationPath.Length == 0) eucwCountriesInstallationPath = Utilities.InstallationPath + "\\" + eucwCountriesFileName; return eucwCountriesInstallationPath; }
        }
        private static string eucwCountriesPath = string.Empty;
        public static string EucwCountriesPath {
            // Computed on first read and cached: the application path plus the file name. This is
            // the working copy that Convert loads and that a newer download replaces.
            get { if (eucwCountriesPath.Length == 0) eucwCountriesPath = Utilities.ProductNameAppPath + "\\" + eucwCountriesFileName; return eucwCountriesPath; }
        }

        /// <summary>
        /// If necessary download file and prepare to load it
        /// </summary>
        private void updateCountriesFile(int yearNumber, int monthNumber) {
            // methodName records the step in progress, so the log entry written on failure names
            // the step that failed.
            string methodName = string.Empty;
            // A missing working copy is seeded from the installation folder first, so the version
            // comparison below has an old file to read.
            if (!File.Exists(EucwCountriesPath)) {
                Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);
            }
            if (!downloadedCountries) {
                try {
                    // The download is written to a .tmp file beside the working copy. Any leftover
                    // file has its read-only flag cleared first so File.Delete can remove it.
                    string tempPath = Path.ChangeExtension(EucwCountriesPath, "tmp");
                    if (File.Exists(tempPath)) {
                        methodName = "delete old file " + tempPath;
                        Utilities.ClearReadOnlyFlag(tempPath);
                        File.Delete(tempPath);
                    }
                    PublicService.PublicService ws = Utilities.GetPublicService();
                    methodName = "download file " + eucwCountriesFileName;
                    Byte[] icwcT9Countries = ws.EucwSnakesAndLaddersCountriesBytes();
                    methodName = "write to file " + tempPath;
                    File.WriteAllBytes(tempPath, icwcT9Countries);
                    XmlDocument xmlOld = new XmlDocument();
                    XmlDocument xmlNew = new XmlDocument();
                    methodName = "load old file " + EucwCountriesPath;
                    xmlOld.Load(EucwCountriesPath);
                    methodName = "load new file " + tempPath;
                    xmlNew.Load(tempPath);
                    methodName = "get old version number from " + EucwCountriesPath;
                    int oldVersion;
                    // A missing or non-numeric version attribute leaves the version at 0, so any
                    // download with a positive version counts as newer.
                    int.TryParse(xmlOld.DocumentElement.GetAttribute("version"), out oldVersion);
                    methodName = "get new version number from " + tempPath;
                    int newVersion;
                    int.TryParse(xmlNew.DocumentElement.GetAttribute("version"), out newVersion);
                    if (newVersion > oldVersion) {
                        // The download only replaces the working copy if it loads and validates;
                        // bad content makes loadCountriesFile throw into the catch below. The load
                        // also fills europeDxccs and callsignRegex, and Convert reloads from the
                        // working copy afterwards.
                        if (loadCountriesFile(tempPath, yearNumber, monthNumber)) {
                            methodName = string.Format("copy {0} to {1}", tempPath, EucwCountriesPath);
                            Utilities.SafeCopyFile(tempPath, EucwCountriesPath);
                            Logger.Log2(string.Format("Replaced {0} version {1} with version {2}", eucwCountriesFileName, oldVersion.ToString(), newVersion.ToString()));
                        }
                    }
                } catch (Exception ex) {
                    // A failed download is not fatal: the user is told, and the existing working
                    // copy stays in use.
                    MessageBox.Show("The program was unable to download the latest list of European countries.\r\n\r\nYou can still submit your EuCW Snakes & Ladders entry.\r\n\r\n\r\n(" + ex.Message + ")", "Failed to download latest European countries list", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Logger.Log2("Failed to " + methodName, ex);
                } finally {
                    downloadedCountries = true;
                }
            }
        }
        /// <summary>
        /// Load a file containing the European countries and the DXCCs for the specified month 
        /// </summary>
        /// <param name="path"></param>
        /// <param name="monthNumber">1 = January</param>
        /// <returns>true if the file loaded and validated successfully</returns>
        private bool loadCountriesFile(string path, int yearNumber, int monthNumber) {
            bool success = false;
            string methodName = string.Empty;
            try {
                XmlDocument xmlOld = new XmlDocument();
                // The lookup is emptied before parsing, and callsignRegex stays null until the
                // pattern is built at the end.
                europeDxccs.Clear();
                callsignRegex = null;
                methodName = "load file " + path;
                xmlOld.Load(path);
                methodName = "get version number from " + EucwCountriesPath;
                int oldVersion;
                int.TryParse(xmlOld.DocumentElement.GetAttribute("version"), out oldVersion);
                XmlNodeList months = xmlOld.DocumentElement.GetElementsByTagName("month");
                SortedDictionary<DateTime, XmlElement> monthList = new SortedDictionary<DateTime, XmlElement>(new DateDescComparer());
                methodName = "read months from " + path;
                foreach (XmlElement monthElement in months) {
                    string dateString = monthElement.GetAttribute("startDate");
                    // startDate is read by position: characters 0-3 give the year and 5-6 the
                    // month, so "2023-04-01" gives 1 April 2023 and the day is ignored. Two months
                    // with the same start make Add throw.
                    DateTime date = new DateTime(int.Parse(dateString.Substring(0, 4)), int.Parse(dateString.Substring(5, 2)), 1);
                    monthList.Add(date, monthElement);
                }
                XmlElement selectedMonth = null;
                DateTime today = new DateTime(yearNumber, monthNumber, 1);
                // monthList is newest first, so the first start on or before the requested month
                // is the list in force. With months starting January 2022 and June 2023, March
                // 2023 selects January 2022.
                foreach (DateTime startDate in monthList.Keys) {
                    if (startDate <= today) {
                        selectedMonth = monthList[startDate];
                        break;
                    }
                }
                if (selectedMonth == null) {
                    methodName = "find <month> element in " + EucwCountriesInstallationPath;
                    // No month starting on or before the requested one ends in this exception,
                    // which the catch below wraps with the step name.
                    throw new ApplicationException(string.Empty);
                }
                else {
                    foreach (XmlElement countryElement in selectedMonth.GetElementsByTagName("country")) {
                        int dxcc = int.Parse(countryElement.GetAttribute("dxcc"));
                        // A DXCC listed twice in the chosen month makes Add throw, and the whole
                        // load fails.
                        europeDxccs.Add(dxcc, dxcc);
                    }
                    XmlElement callsignsElement = null;
                    XmlNodeList callsignsNodes = selectedMonth.GetElementsByTagName("callsigns");
                    // Zero or several callsigns elements in the chosen month fail the load.
                    if (callsignsNodes.Count != 1) {
                        methodName = "find exactly 1 <callsigns> element";
                        throw new ApplicationException(string.Empty);
                    }
                    callsignsElement = (XmlElement)callsignsNodes[0];
                    methodName = "construct regular expression";
                    string[] callsigns = callsignsElement.InnerText.Split(new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    string callsignPattern = string.Empty;
                    foreach (string callsign in callsigns) {
                        // Each prefix becomes an anchored group joined by '|', so "G M" gives
                        // "(^G)|(^M)". Entries are placed in the pattern as written, so they are
                        // read as regex syntax.
                        callsignPattern += string.Format("{0}(^{1})", callsignPattern.Length == 0 ? "" : "|", callsign);
                    }
                    // "(?!)" never matches, so an empty prefix list admits calls only through
                    // their DXCC.
                    callsignRegex = new Regex((callsignPattern.Length == 0) ? "(?!)" : callsignPattern);
                    success = true;
                }
            } catch (Exception ex) {
                // Every failure is rethrown with the step name, so the method only ever returns
                // true and callers see failure as an exception.
                throw new ApplicationException("Failed to " + methodName + ". " + ex.Message, ex);
            }
            return success;
        }

        /// <summary>
        /// Object of this class is passed to SortedDictionary as an IComparer.
        /// </summary>
        public class DateDescComparer : System.Collections.Generic.IComparer<DateTime> {
            /// <summary>
            /// Sorts newest first: a later date compares as smaller. So Compare(January, June)
            /// returns 1, and June comes before January.
            /// </summary>
            public int Compare(DateTime x, DateTime y) {
                int result;
                if (x < y) {
                    result = 1;
                } else if (x > y) {
                    result = -1;
                } else {
                    result = 0;
                }
                return result;
            }

        }

        #endregion
    }
}
