/*
 * Scores one month of a repeating CW activity from the logbook table. Convert finds the month's
 * session and refreshes and loads the qualifying-country data (a DXCC set plus a callsign regex).
 * It builds the shared per-band frequency table on first use, then passes each filtered row,
 * oldest first, to ConvertRecord. ConvertRecord runs a chain of checks, each able to set splitFile
 * and drop the QSO, and stores survivors with 0, 1 or 3 points in qsoList, which Convert wraps
 * into the result set. The country data must be loaded before any ConvertRecord call, because
 * isEuropean reads it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using static QuavaVan.ActivityCore;
using QuavaVan.FistsActivities;
using QuavaVan.PublicService;

namespace QuavaVan
{
    class EucwSnakesAndLaddersConverter_2022 : EucwSnakesAndLaddersConverter
    {
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            // myCalls collects the entrant's transmitted callsigns from every accepted QSO and is
            // handed to the result set at the end.
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            List<ActivitySession> sessions = activity.GetActivitySessionsForMonth(monthNumber);
            // A month with no session yields a result set holding an explanatory message instead
            // of an exception, and no logbook rows are read.
            if (sessions.Count == 0)
            {
                results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty, "There is no "+activity.Title+" in "+monthName+" "+yearNumber.ToString(), 0, 0);
                reporter.ReportMessage("There are no details available for " + activity.Title + " in " + monthName + " " + yearNumber.ToString());
                return;
            }

            // Only the first session of the month is used; its start and end bound the row filter
            // below.
            DateTime startTime = sessions[0].Start, endTime = sessions[0].End;
            DateTime lastEntryTime = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);
            // The update must run before the load. The update may overwrite the user's copy with a
            // newer download, and the load then reads whatever copy is on disk. The load throws
            // ApplicationException if, for example, no month element applies to this date.
            updateCountriesFile(yearNumber, monthNumber);
            loadCountriesFile(EucwCountriesPath, yearNumber, monthNumber);

            // calculate the high scoring frequencies the first time through
            //
            if (highScoringFreqs == null)
            {
                HighScoringFreqPair[] values = new HighScoringFreqPair[] {
                    new HighScoringFreqPair("160m", 1.828, 1.838),
                    new HighScoringFreqPair("80m", 3.560, 3.570),
                    new HighScoringFreqPair("40m", 7.030, 7.040),
                    new HighScoringFreqPair("30m", 10.120, 10.130),
                    new HighScoringFreqPair("20m", 14.060, 14.070),
                    new HighScoringFreqPair("17m", 18.085, 18.095),
                    new HighScoringFreqPair("15m", 21.060, 21.070),
                    new HighScoringFreqPair("12m", 24.905, 24.915),
                    new HighScoringFreqPair("10m", 28.060, 28.070),
                    new HighScoringFreqPair("6m", 50.090, 50.100),
                    new HighScoringFreqPair("2m", 144.100, 144.110)
                };
                
                // highScoringFreqs is static, so the first Convert call builds it and every later
                // instance reuses it. The keys are the band names that ConvertRecord looks up
                // after band validation.
                highScoringFreqs = new Dictionary<string, HighScoringFreqPair>(values.Length);
                foreach (HighScoringFreqPair pair in values)
                {
                    highScoringFreqs.Add(pair.band, pair);
                }
            }

            reporter.Title = "Report on " + activity.Title;
            // exchange is stored in a field because ConvertRecord validates every QSO against it.
            exchange = activity.Exchange;

            if (tbl != null)
            {
                string filter = activity.GetRowFilter2015(startTime, endTime, false);
                string sort = "COL_TIME_ON ASC";
                DataView dataView = new System.Data.DataView(tbl, filter, sort, DataViewRowState.CurrentRows);
                foreach (DataRowView rowView in dataView)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)rowView.Row;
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
                    string operater = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int srx = row.COL_SRX;
                    int stx = row.COL_STX;
                    string propMode = row.COL_PROP_MODE;
                    string comment = Utilities.CombineCommentFields(row);
                    int dxcc = row.COL_DXCC;

                    ConvertRecord(timeOn, timeOff, callsign, name, qth, gridSquare, band, freq, rstSent, rstRcvd, dxcc, qsoComplete, operater, ownerCallsign, stationCallsign, srx, stx, propMode, comment, reporter);
                }
            }
            else
            {
                results = null;
                // A null table is treated as an error rather than as an empty month.
                throw new ApplicationException("EucwSnakesAndLaddersConverter.Convert: No data table supplied");
            }

            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName + " " + yearNumber.ToString(), String.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), myCalls);
            results.LastEntryDate = lastEntryTime;
            // Every accepted QSO goes into this single result, including zero-point duplicates.
            results.Results.Add(new FistsActivityResult(qsoList));
            reporter.CombineMessages(false);
        }

        /// <summary>
        /// Checks one logbook QSO and, if it passes, appends it with its points to qsoList; a
        /// rejected QSO is at most reported, never stored. startTime and endTime arrive as the
        /// log's time on and time off, and may be changed below.
        /// </summary>
        public void ConvertRecord(DateTime startTime, DateTime endTime, Callsign callsign, string name, string qth, string gridSquare, string band, double freq, string rstSent, string rstRcvd, int dxcc, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int srx, int stx, string propMode, string comment, MessageReporting reporter)
        {
            bool splitFile = false;
            QsoCommentValues qsoComment = new QsoCommentValues(comment, false);
            // The out value replaces the initial false. From here on, the checks only ever add
            // reasons to drop the QSO and never clear one.
            Utilities.ExtractEucwSnakesAndLaddersExcludeFromComment(comment, out splitFile);


            // verify this is a QSL and not a callsign correction
            //
            splitFile = splitFile || !qsoComplete || !Utilities.IsAcceptablePropMode(propMode) || callsign.IsCallsignCQ;

            if (!splitFile)
            {
                // get a name from the log comment if we don't already have one,
                // qth and locator too
                //
                if (name.Length == 0) name = qsoComment.Name;
                if (qth.Length == 0) qth = qsoComment.Qth;
                if (gridSquare.Length == 0) gridSquare = qsoComment.Locator;
                // Only the four-character square is kept; for example, IO91wm becomes IO91 before
                // it is validated and stored.
                if (gridSquare.Length > 4) gridSquare = gridSquare.Substring(0, 4);

                // verify that the dxcc is in the valid EUCW list
                //
                if (dxcc < 0) dxcc = callsign.GetDxcc(startTime);
                // GetDxcc is consulted only when the log had no DXCC (a negative value). A value
                // that is still negative means the country is unknown, so the QSO is reported and
                // dropped.
                if (dxcc < 0)
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Unable to determine the country");
                    splitFile = true;
                }

                // A QSO that fails this test is dropped without any report message. Either the
                // DXCC set or the callsign regex qualifies it, so a callsign matched by the file's
                // regex counts even under an unlisted DXCC.
                if ( ! isEuropean(dxcc, callsign.ToString()))
                {
                    splitFile = true;
                }
            }

            // if the freq isn't already set from the log we can
            // try to get it from the band
            //
            if (!splitFile)
            {
                // A zero frequency means the log held none, so one is derived from the band.
                // ValidateBandWithMessage can then rewrite band through ref to match the
                // frequency.
                if (freq == 0)
                {
                    freq = Utilities.AdifBandToFrequency(band);
                }

                string msg;
                if (!Utilities.ValidateBandWithMessage(freq, ref band, out msg))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: " + msg);
                    splitFile = true;
                }

                // This runs only after band validation succeeded, so band here is the validated
                // value used as the table key.
                if (!splitFile)
                {
                    // A band not in the table is rejected. Anything above highFreq is rejected,
                    // e.g. 7.045 MHz on 40m.
                    if (!highScoringFreqs.ContainsKey(band))
                    {
                        reporter.AddGeneral(startTime, callsign,
                            String.Format("QSO ignored: Band '{0}' has no dedicated CW section", band));
                        splitFile = true;
                    }
                    else if (freq > highScoringFreqs[band].highFreq)
                    {
                        reporter.AddGeneral(startTime, callsign, 
                            String.Format("QSO ignored: Frequency '{0} MHz' is above the dedicated CW section upper frequency '{1} MHz' for band '{2}'",
                                freq.ToString(), highScoringFreqs[band].highFreq.ToString("0.000"), band));
                        splitFile = true;
                    }
                }

                // verify the exchange from the log
                //
                if (!splitFile)
                {
                    // A non-empty message means the logged name, QTH, reports or four-character
                    // locator do not satisfy the activity's exchange.
                    string exchangeErrorMsg = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, gridSquare, string.Empty);
                    if (exchangeErrorMsg.Length != 0)
                    {
                        splitFile = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + exchangeErrorMsg);
                    }
                }

                if (!splitFile)
                {
                    // if the start and end times are the same try to get the time
                    // off from the comment, otherwise make sure that the 
                    // remove any seconds
                    //
                    if (startTime == endTime)
                    {
                        // A returned TimeSpan.MaxValue is treated as no time-off found, which
                        // leaves the equal times unchanged.
                        TimeSpan ts;
                        Utilities.ExtractEucwSnakesAndLaddersTimeOffFromComment(comment, out ts);
                        if (ts < TimeSpan.MaxValue)
                        {
                            // The time-off is placed on the start date and moved forward a day if
                            // it lands earlier. For example, start 23:55 with time-off 00:10 gives
                            // the same date at 00:10, which is earlier, so the end becomes the
                            // next day at 00:10, a 15-minute QSO.
                            endTime = startTime.Date.Add(ts);
                            if (endTime < startTime)
                            {
                                endTime = endTime.AddDays(1);
                            }
                        }
                    }

                    // Seconds are dropped so the duration is in whole minutes. For example,
                    // 10:00:50 to 10:05:10 becomes 10:00 to 10:05, exactly five minutes, which
                    // passes the check below.
                    startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
                    endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

                    TimeSpan t = endTime - startTime;
                    if (t < new TimeSpan(0, 5, 0))
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: QSO is shorter than 5 minutes");
                        splitFile = true;
                    }

                    // A very long QSO is only flagged with a comment and is still accepted.
                    if((endTime - startTime).TotalHours > 12.0)
                    {
                        reporter.AddGeneral(startTime, callsign, "Comment: The QSO appears to have lasted more than 12 hours");
                    }
                }
            }

            // add the QSO as valid if all is good
            //
            if ( freq == 10.0 ) freq = 10.1;
            if (!splitFile)
            {
                FistsAwardQso qso = new FistsAwardQso(callsign, startTime, endTime, new TimeSpan(0), band, freq, callsign, rstRcvd, rstSent, 0, 0, name, qth, dxcc, string.Empty, string.Empty, 0, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, gridSquare, string.Empty, 0, null);


                // Frequencies above highFreq were already rejected, so high-scoring means lowFreq
                // to highFreq inclusive. For example, 7.035 on 40m scores 3 and 7.025 scores 1.
                bool highScoringQso = (freq >= highScoringFreqs[band].lowFreq);
                
                int points;
                // A QSO flagged by the per-day check is still stored and listed, but with 0 points
                // and an explanation instead of being rejected.
                if (utils.WorkedCallsignOrMemberMaxOncePerDay2022(callsign,-1,startTime))
                {
                    points = 0;
                    qso.Explain = "Duplicate QSO";
                }
                else if (highScoringQso)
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
                myCalls.AddCallsign(qso);
                qsoList.Add(qso);
            }
        }

        /// <summary>
        /// Qualifies a QSO if its DXCC is in the loaded set or its callsign matches one of the
        /// loaded prefix patterns.
        /// </summary>
        private bool isEuropean(int dxcc, string call)
        {
            return europeDxccs.ContainsKey(dxcc) || callsignRegex.IsMatch(call);
        }

        /// <summary>
        /// The path is built on first use and cached in the static field; an empty string means it
        /// has not been built yet.
        /// </summary>
        public static string EucwCountriesInstallationPath
        {
            get
            {
                if (eucwCountriesInstallationPath.Length == 0)
                {
                    eucwCountriesInstallationPath = Utilities.InstallationPath + @"\" + eucwCountriesFileName;
                }
                return eucwCountriesInstallationPath;
            }
        }

        /// <summary>
        /// The user's working copy of the country file, lazily built and cached in the same way as
        /// the installation path.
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
        /// Makes sure a user copy of the country file exists, then, while downloadedCountries is
        /// false, fetches the published list. The fetched list replaces the user copy only when it
        /// has a higher version and loads cleanly. stage records the current step so the log can
        /// say which step failed.
        /// </summary>
        private void updateCountriesFile(int yearNumber, int monthNumber)
        {
            string stage = string.Empty;
            // When no user copy exists, the installed file is copied first, so the version
            // comparison and the later load have a file to read.
            if (!File.Exists(EucwCountriesPath))
            {
                Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);
            }

            if (!downloadedCountries)
            {
                try
                {
                    // The download goes to a .tmp file next to the user copy, so a bad download
                    // never overwrites the copy in use.
                    string downloadFilePath = Path.ChangeExtension(EucwCountriesPath, "tmp");
                    if (File.Exists(downloadFilePath))
                    {
                        stage = "delete old file " + downloadFilePath;
                        Utilities.ClearReadOnlyFlag(downloadFilePath);
                        File.Delete(downloadFilePath);
                    }

                    PublicService.PublicService ps = Utilities.GetPublicService();
                    stage = "download file " + eucwCountriesFileName;
                    byte[] bytes = ps.EucwSnakesAndLaddersCountriesBytes();
                    stage = "write to file " + downloadFilePath;
                    File.WriteAllBytes(downloadFilePath, bytes);

                    XmlDocument oldDoc = new XmlDocument();
                    XmlDocument newDoc = new XmlDocument();
                    stage = "load old file " + EucwCountriesPath;
                    oldDoc.Load(EucwCountriesPath);
                    stage = "load new file " + downloadFilePath;
                    newDoc.Load(downloadFilePath);

                    // get the version numbers
                    stage = "get old version number from " + EucwCountriesPath;
                    int oldVersion;
                    // TryParse leaves 0 when the version attribute is missing or not a number, so
                    // such a file compares as version 0.
                    int.TryParse(oldDoc.DocumentElement.GetAttribute("version"), out oldVersion);
                    stage = "get new version number from " + downloadFilePath;
                    int newVersion;
                    int.TryParse(newDoc.DocumentElement.GetAttribute("version"), out newVersion);

                    // Only a strictly newer version is considered. loadCountriesFile throws on an
                    // unusable file, which lands in the catch below and leaves the user copy
                    // untouched.
                    if (newVersion > oldVersion)
                    {
                        if (loadCountriesFile(downloadFilePath, yearNumber, monthNumber))
                        {
                            stage = string.Format("copy {0} to {1}", downloadFilePath, EucwCountriesPath);
                            Utilities.SafeCopyFile(downloadFilePath, EucwCountriesPath);
                            Logger.Log2(String.Format("Replaced {0} version {1} with version {2}", eucwCountriesFileName, oldVersion.ToString(), newVersion.ToString()));
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failed update is reported but not fatal; Convert goes on to load the
                    // existing user copy.
                    MessageBox.Show(
                        "The program was unable to download the latest list of European countries.\r\n\r\n" +
                        "You can still submit your EuCW Snakes & Ladders entry.\r\n\r\n\r\n(" +
                        e.Message + ")",
                        "Failed to download latest European countries list", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Logger.Log2("Failed to " + stage, e);
                }
                finally
                {
                    // The flag is set in finally, so the update is attempted at most once even
                    // when it fails.
                    downloadedCountries = true;
                }
            }
        }

        /// <summary>
        /// Reverses DateTime order so that a SortedDictionary using this comparer enumerates the
        /// newest date first.
        /// </summary>
        public class DateDescComparer : IComparer<DateTime>
        {
            public Int32 Compare(DateTime x, DateTime y)
            {
                int rc;
                if (x < y)
                {
                    rc = 1;
                }
                else if (x > y)
                {
                    rc = -1;
                }
                else
                {
                    rc = 0;
                }
                return rc;
            }
        }

        /// <summary>
        /// Replaces europeDxccs and callsignRegex with the data of the month element that applies
        /// to the given month. It returns true on success and throws ApplicationException, naming
        /// the failed stage, on any error.
        /// </summary>
        private bool loadCountriesFile(string path, int yearNumber, int monthNumber)
        {
            bool loaded = false;
            string stage = string.Empty;
            try
            {
                XmlDocument oldDoc = new XmlDocument();
                // Both are cleared before loading, so a failure part way through leaves no data
                // from an earlier file.
                europeDxccs.Clear();
                callsignRegex = null;
                stage = "load file " + path;
                oldDoc.Load(path);

                // get the version numbers
                stage = "get version number from " + EucwCountriesPath;
                int oldVersion;
                int.TryParse(oldDoc.DocumentElement.GetAttribute("version"), out oldVersion);

                // get all the month elements, sort them into reverse date order,
                // and then pick the first one whose start date is not after the
                // date being processed
                //
                XmlNodeList monthNodes = oldDoc.DocumentElement.GetElementsByTagName("month");
                SortedDictionary<DateTime, XmlElement> montheElements = new SortedDictionary<DateTime, XmlElement>(new DateDescComparer());
                stage = "read months from " + path;
                foreach (XmlElement monthNode in monthNodes)
                {
                    string d = monthNode.GetAttribute("startDate");
                    // Year and month are read from fixed positions: characters 0 to 3 and 5 to 6.
                    // For example, startDate 2022-03-01 gives a key of 1 March 2022; the day is
                    // ignored.
                    DateTime key = new DateTime(int.Parse(d.Substring(0,4)), int.Parse(d.Substring(5,2)), 1);
                    // Two month elements with the same year and month make Add throw, which fails
                    // the whole load.
                    montheElements.Add(key, monthNode);
                }

                XmlElement monthElement = null;
                DateTime processedMonth = new DateTime(yearNumber, monthNumber, 1);
                // The keys run newest first, so the first key not after the processed month is the
                // latest applicable list. For example, with keys 2023-01 and 2022-03, processing
                // 2022-11 picks the 2022-03 element.
                foreach (DateTime key in montheElements.Keys)
                {
                    if (key <= processedMonth)
                    {
                        monthElement = montheElements[key];
                        break;
                    }
                }

                // No month element starts on or before the processed month, so there is no list to
                // use and the load fails.
                if (monthElement == null)
                {
                    stage = "find <month> element in " + EucwCountriesInstallationPath;
                    throw new ApplicationException(string.Empty);
                }

                foreach (XmlElement xe in monthElement.GetElementsByTagName("country"))
                {
                    // The dictionary is used as a set, with the key equal to the value; a DXCC
                    // listed twice in one month makes Add throw.
                    int dxcc = int.Parse(xe.GetAttribute("dxcc"));
                    europeDxccs.Add(dxcc, dxcc);
                }

                XmlElement callsignsNode = null;
                XmlNodeList callsignsNodes = monthElement.GetElementsByTagName("callsigns");
                // Zero or several callsigns elements in the chosen month are both treated as
                // errors.
                if (callsignsNodes.Count != 1)
                {
                    stage = "find exactly 1 <callsigns> element";
                    throw new ApplicationException(string.Empty);
                }

                callsignsNode = (XmlElement)callsignsNodes[0];

                // create the regular expression from the callsigns part
                stage = "construct regular expression";
                string[] calls = callsignsNode.InnerText.Split(
                    new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                string expr = string.Empty;
                foreach (string call in calls)
                {
                    // Each entry becomes an anchored alternative inserted as regex text, not
                    // escaped. For example, entries GB2 and TM5 give (^GB2)|(^TM5), which matches
                    // callsigns starting with either.
                    expr += string.Format("{0}(^{1})",
                        (expr.Length == 0)? "" : "|",
                        call);
                }

                // An empty callsign list gives (?!), a pattern that never matches, so only the
                // DXCC set decides.
                callsignRegex = new Regex((expr.Length == 0) ? "(?!)" : expr);
                loaded = true;
            }
            catch (Exception e)
            {
                // Every failure is rethrown with the last stage reached, so callers see which step
                // went wrong.
                throw new ApplicationException("Failed to " + stage + ". " + e.Message, e);
            }

            return loaded;
        }


        private Utilities utils = new Utilities();

        // frequency ranges to score points in
        //
        private static Dictionary<string, HighScoringFreqPair> highScoringFreqs = null;

        /// <summary>
        /// One band's high-scoring range, in MHz. ConvertRecord rejects frequencies above highFreq
        /// and awards high-scoring points from lowFreq upward.
        /// </summary>
        private struct HighScoringFreqPair
        {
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


        // files containing list of european countries and info needed to maintain files
        //
        private static readonly string eucwCountriesFileName = "eucwSnakesAndLaddersCountries.xml";
        /// <summary>
        /// While this is true, updateCountriesFile skips the download; the update sets it to true
        /// after one attempt.
        /// </summary>
        private static bool downloadedCountries = true;
        private static string eucwCountriesInstallationPath = string.Empty;
        private static string eucwCountriesPath = string.Empty;

        /// <summary>
        /// Created anew by each Convert call for the entrant, and filled by ConvertRecord.
        /// </summary>
        private ActivityCore.TransmittedCallsignList myCalls;

        /// <summary>
        /// Accepted QSOs accumulate here across ConvertRecord calls, and Convert passes the list to
        /// the result.
        /// </summary>
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

        // DXCCs of European countries
        //
        Dictionary<int, int> europeDxccs = new Dictionary<int, int>(100);

        // list of regular expressions to match European callsigns
        // that we can't get from the DXCC or from callsign prefixes
        //
        Regex callsignRegex = null;

        /// <summary>
        /// Set by Convert from the activity before any record is converted.
        /// </summary>
        FistsActivity.ExchangeDetails exchange;

        Dictionary<string, FistsAwardQso> highScoringLocators = new Dictionary<string, FistsAwardQso>(64);
        Dictionary<string, FistsAwardQso> lowScoringLocators = new Dictionary<string, FistsAwardQso>(64);
    }
}
