/*
 * Scores a European CW Snakes & Ladders entry for one month. Convert takes the month's first
 * activity session and loads the list of qualifying countries for that month. It then passes each
 * logged QSO, earliest first, to ConvertRecord, which filters it and scores it against the
 * per-locator claim dictionaries. The claims are merged into a locator summary report. The
 * countries list is an XML file kept beside the application data. It is seeded from the
 * installation copy, may be refreshed from the public service, and is parsed by loadCountriesFile
 * into a DXCC set and a callsign-prefix regex that isEuropean reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using ControlLibrary;
using QuavaVan.FistsActivities;
using QuavaVan.PublicService;

namespace QuavaVan
{
  /*  EuCW Snakes & Ladders
    Locator and frequency based scoring.
    Each 4-character locator is claimed once; QSOs on the high-scoring frequency
    section of a band score 2 points, others score 1 point.
  */


  class EucwSnakesAndLaddersConverter_2015 : EucwSnakesAndLaddersConverter
  {
    /// <summary>
    /// Outputs go through the out results set and the reporter. myCalls, the locator dictionaries
    /// and qsoList must be filled by ConvertRecord before the summary and results are built at the
    /// end.
    /// </summary>
    public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
    {
      // Reset here, so only QSOs scored in this call are added to the transmitted-callsign list.
      myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
      List<ActivitySession> sessions = activity.GetActivitySessionsForMonth(monthNumber);

      // With no session for the month, an empty result set with an explanatory title is returned
      // and scoring is skipped.
      if (sessions.Count == 0)
      {
        results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty,
          "There is no " + activity.Title + " in " + monthName + " " + yearNumber, 0, 0);
        reporter.ReportMessage("There are no details available for " + activity.Title + " in " + monthName + " " + yearNumber);
        return;
      }

      // Only the first session's window is used for the row filter, even if the month has several
      // sessions.
      DateTime startTime = sessions[0].Start;
      DateTime endTime = sessions[0].End;
      DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);

      // Must run before loadCountriesFile so the application-data copy exists. It may also be
      // replaced by a newer version.
      updateCountriesFile(yearNumber, monthNumber);

      // Fills europeDxccs and callsignRegex for this year and month. ConvertRecord's isEuropean
      // check relies on both.
      loadCountriesFile(EucwCountriesPath, yearNumber, monthNumber);

      // The band table is static, so it is built once and shared by all instances. Dictionary.Add
      // would throw if a band name appeared twice.
      if (highScoringFreqs == null)
      {
        HighScoringFreqPair[] freqs = new[]{
          new HighScoringFreqPair("160m", 1.828, 1.838),
          new HighScoringFreqPair("80m", 3.570, 3.580),
          new HighScoringFreqPair("40m", 7.030, 7.040),
          new HighScoringFreqPair("30m", 10.130, 10.140),
          new HighScoringFreqPair("20m", 14.060, 14.070),
          new HighScoringFreqPair("17m", 18.085, 18.095),
          new HighScoringFreqPair("15m", 21.060, 21.070),
          new HighScoringFreqPair("12m", 24.905, 24.915),
          new HighScoringFreqPair("10m", 28.060, 28.070),
          new HighScoringFreqPair("6m", 50.090, 50.10),
          new HighScoringFreqPair("2m", 144.10, 144.11),
        };
        highScoringFreqs = new Dictionary<string, HighScoringFreqPair>(freqs.Length);
        foreach (HighScoringFreqPair pair in freqs)
        {
          highScoringFreqs.Add(pair.band, pair);
        }
      }

      reporter.Title = "Report on " + activity.Title;
      exchange = activity.Exchange;

      if (tbl != null)
      {
        // We can't prefilter records by date range as we need to do the de-duplication later (as DataTable row filters can't handle "not in", "top" or "distinct").
        // TOP would have been useful since we only need about 50 earliest that we a) have the target callsign AND b) refer to a valid locator
        // If the target callsign is used twice, we may end up processing the second QSO but removing it later due to find an earlier QSO with the same locator
        string filter = activity.GetRowFilter2015(startTime, endTime, false);
        string criteria = "COL_TIME_ON ASC";      // To put matching locators in chronological order
        DataView view = new DataView(tbl, filter, criteria, DataViewRowState.CurrentRows);   // Must be current because we changed some values - we could alternatively call AcceptChanges() after changes
        // The view is sorted by start time, so the first qualifying QSO for a locator is the one
        // that claims it in ConvertRecord.
        foreach (DataRowView rowView in view)
        {
          LogbookDataSet.LOGBOOKRow qso = (LogbookDataSet.LOGBOOKRow)rowView.Row;

          // Nulls are cleared first so the column reads below do not fail on DBNull.
          Utilities.RemoveNulls(qso);
          DateTime saveStart = qso.COL_TIME_ON;
          DateTime saveEnd = qso.COL_TIME_OFF;

          Callsign fromCall = Callsign.GetCallsign(qso.COL_CALL);
          string fromName = qso.COL_NAME.Trim();
          string fromQth = qso.COL_QTH;
          string fromGridsquare = qso.COL_GRIDSQUARE;
          string band = qso.COL_BAND;
          double freq = qso.COL_FREQ;
          string rstSent = qso.COL_RST_SENT;
          string rstRecd = qso.COL_RST_RCVD;
          bool qsoComplete = Utilities.GetQsoComplete(qso.COL_QSO_COMPLETE);
          string operater = qso.COL_OPERATOR;
          string stationCallsign = qso.COL_STATION_CALLSIGN;
          string ownerCallsign = qso.COL_OWNER_CALLSIGN;
          int srx = qso.COL_SRX;
          int stx = qso.COL_STX;
          string comment = Utilities.CombineCommentFields(qso);
          int dxcc = qso.COL_DXCC;

          ConvertRecord(saveStart, saveEnd, fromCall, fromName, fromQth, fromGridsquare, band, freq, rstSent, rstRecd, dxcc, qsoComplete, operater, ownerCallsign, stationCallsign, srx, stx, comment, reporter);
        }
      }
      else
      {
        // The out parameter must be assigned before the method can leave by exception.
        results = null;
        throw new ApplicationException("EucwSnakesAndLaddersConverter.Convert: No data table supplied");
      }

      // Combine the contents of two dictionaries with the same key type
      SortedDictionary<string, FistsAwardQso> locatorList = new SortedDictionary<string, FistsAwardQso>();
      // A high-scoring claim removes any low-scoring claim for the same locator, so the two
      // dictionaries should not share keys. If they do, the clash is logged and the low-scoring
      // QSO is kept.
      foreach (FistsAwardQso locator in lowScoringLocators.Values)
      {
        if (locatorList.ContainsKey(locator.Gridsquare))
          Logger.Log2Box("Problem with locators - please contact webmaster@club.example", new ApplicationException("locatorList contains key " + locator.Gridsquare));
        else
          locatorList.Add(locator.Gridsquare, locator);
      }
      foreach (FistsAwardQso locator in highScoringLocators.Values)
      {
        if (locatorList.ContainsKey(locator.Gridsquare))
          Logger.Log2Box("Problem with locators - please contact webmaster@club.example", new ApplicationException("locatorList contains key " + locator.Gridsquare));
        else
          locatorList.Add(locator.Gridsquare, locator);
      }

      // Summarise the locators
      StringBuilder sb = new StringBuilder(10240);
      // SortedDictionary orders the summary alphabetically by locator. Each line reads, for
      // example, "IO91, Multiplier 2, QSO G0ABC, <long start time>".
      foreach (string locator in locatorList.Keys)
      {
        FistsAwardQso qso = locatorList[locator];
        sb.Append(string.Format("{0}, Multiplier {1}, QSO {2}, {3}", locator, qso.Multiplier, qso.Callsign, Utilities.ToLongDateTimeString(qso.StartTime))).Append("\r\n");
      }

      // The results are dated to the first day of the scored month.
      results = new FistsActivityResultSet(ActivityClass.FistsActivity,
        activity.Title + " " + monthName + " " + yearNumber,
        string.Format("{0} {1}", monthName, yearNumber),
        activity.EntryUrl,
        activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
        new DateTime(yearNumber, monthNumber, 1),
        myCalls);
      results.LastEntryDate = lastEntryDate;

      // qsoList holds every accepted QSO, including duplicates with Multiplier -1 and low-scoring
      // claims later set to -1. Their multipliers give the score.
      results.Results.Add(new FistsActivityResult(qsoList));

      // A blank line separates any per-QSO messages from the locator summary that follows.
      reporter.CombineMessages(false);
      if (reporter.Messages.Length > 0)
        reporter.ReportMessage(string.Empty);
      sb.Insert(0, "Locator Summary:\r\n\r\n");
      reporter.ReportMessage(sb.ToString());
    }

    /// <summary>
    /// Each QSO goes through several filters, and any one of them sets exclude. The exclusion flag
    /// from the comment, an incomplete QSO, a serial number, a non-European country, an unsupported
    /// band or frequency, a bad exchange, or a duration under 5 minutes each drop the QSO. A
    /// surviving QSO is scored against the locators already claimed.
    /// </summary>
    public void ConvertRecord(DateTime startTime,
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
      bool exclude = false;

      // Only the 4-character square counts. "JO01ab" becomes "JO01", while anything shorter than 4
      // characters gives an empty locator.
      string locator = gridSquare.Length >= 4 ? gridSquare.Substring(0, 4) : string.Empty;
      // The out argument overwrites the initial false, so the comment parser alone decides the
      // first value.
      Utilities.ExtractEucwSnakesAndLaddersExcludeFromComment(comment, out exclude);
      exclude |= !qsoComplete;

      if (srx > 0 || stx > 0)
        exclude = true; // Cannot score QSOs with a serial number

      //
      // Location
      //
      if (!exclude)
        if (qth.Length == 0)
          Utilities.ExtractQthFromComment(comment, out qth);

      //
      // Country
      if (!exclude)
      {
        // A negative DXCC means the log had none, so it is derived from the callsign at the QSO
        // time.
        if (dxcc < 0)
          dxcc = callsign.GetDxcc(startTime);
        if (dxcc < 0)
        {
          reporter.AddGeneral(startTime, callsign, "QSO ignored: Unable to determine the country");
          exclude = true;
        }
        // A non-European station is dropped without a report message. isEuropean accepts either a
        // listed DXCC or a matching callsign prefix.
        if (!isEuropean(dxcc, callsign.ToString()))
        {
          exclude = true;
        }
      }

      //
      // The band. Get frequency if available if not extract it from the band name.
      //
      if (!exclude)
      {
        // A zero frequency is replaced by one derived from the band name, so that frequency is
        // then checked against the band limits.
        if (freq == 0)
          freq = Utilities.AdifBandToFrequency(band);
        string err;
        // Validation may rewrite band through ref, and the rewritten name is the one used to look
        // up highScoringFreqs below.
        if (!Utilities.ValidateBandWithMessage(freq, ref band, out err))
        {
          reporter.AddGeneral(startTime, callsign, "QSO ignored: " + err);
          exclude = true;
        }
        // Only an upper limit is applied here. On 40m, 7.045 is excluded because it is above
        // 7.040, 7.035 later scores 2, and 7.020 scores 1.
        if (!exclude)
        {
          // The band may have been rewritten by ValidateBandWithMessage.
          if (!highScoringFreqs.ContainsKey(band))
          {
            reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Band '{0}' has no dedicated CW section", band));
            exclude = true;
          }
          else if (freq > highScoringFreqs[band].highFreq)
          {
            reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Frequency '{0} MHz' is above the dedicated CW section upper frequency '{1} MHz' for band '{2}'", freq, highScoringFreqs[band].highFreq.ToString("0.000"), band));
            exclude = true;
          }
        }
      }

      // validationError stays empty when an earlier filter excluded the QSO, so only QSOs that
      // passed those filters get an exchange error reported.
      string validationError = string.Empty;
      // Validate the exchange
      if (!exclude)
        validationError = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, locator, string.Empty);
      if (validationError.Length > 0)
      {
        exclude = true;
        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + validationError);
      }

      if (!exclude)
      {
        // When start equals end, the log holds no real end time, so a time-off taken from the
        // comment is tried instead.
        if (startTime == endTime)
        {
          TimeSpan timeOff;
          Utilities.ExtractEucwSnakesAndLaddersTimeOffFromComment(comment, out timeOff);
          if (timeOff < TimeSpan.MaxValue)
          {
            endTime = startTime.Date.Add(timeOff);
            // A time-off earlier than the start time means the QSO crossed midnight. A start at
            // 23:58 with time-off 00:07 gives an end of 00:07 the next day, which is 9 minutes.
            if (endTime < startTime)
              endTime = endTime.AddDays(1);
          }
        }

        // Seconds are dropped before the length test. 10:00:50 to 10:05:10 becomes 10:00 to 10:05,
        // exactly 5 minutes, so the QSO is kept.
        startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
        endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

        if (endTime - startTime < new TimeSpan(0, 5, 0))
        {
          reporter.AddGeneral(startTime, callsign, "QSO ignored: QSO is shorter than 5 minutes");
          exclude = true;
        }
        // A QSO over 12 hours only produces a note and is still scored.
        if ((endTime - startTime).TotalHours > 12)
        {
          reporter.AddGeneral(startTime, callsign, "Comment: The QSO appears to have lasted more than 12 hours");
        }
      }

      if (!exclude)
      {
        FistsAwardQso qso = new FistsAwardQso(callsign, startTime, endTime, TimeSpan.Zero, band, freq,
          callsign, rstRcvd, rstSent,
          0, 0, name, qth, dxcc, string.Empty, string.Empty,
          0, 0, string.Empty, string.Empty, 
          stationCallsign, operater, ownerCallsign,
          locator,
          string.Empty, 0, null);

        // freq is already known to be no higher than highFreq, so being at or above lowFreq places
        // it inside the high-scoring section.
        bool isHighScoring = freq >= highScoringFreqs[band].lowFreq;
        bool highScoringLocatorAlreadyClaimed = highScoringLocators.ContainsKey(locator);
        bool lowScoringLocatorAlreadyClaimed = lowScoringLocators.ContainsKey(locator);

        int points;
        if (isHighScoring)
        {
          // A high-scoring QSO is a duplicate only against earlier high-scoring claims. A
          // low-scoring claim for the same locator can still be upgraded.
          if (highScoringLocatorAlreadyClaimed)
          {
            // Dupe
            points = -1;
            qso.Explain = "Locator claimed in earlier QSO";
          }
          else
          {
            points = 2;
            highScoringLocators.Add(locator, qso);
            qso.Explain = "QSO on high-scoring frequency";

            // We have a high-scoring claim so remove the low-scoring claim
            if (lowScoringLocatorAlreadyClaimed)
            {
              // The earlier QSO stays in qsoList, but its multiplier drops to -1. Low 10:00 (1)
              // then high 11:00 (2) leaves a total of 2 for that locator.
              FistsAwardQso oldQso = lowScoringLocators[locator];
              oldQso.Explain = "Locator claimed in later high-scoring QSO";
              oldQso.Multiplier = -1;
              lowScoringLocators.Remove(locator);
            }
          }
        }
        else
        {
          // A low-scoring QSO cannot take a locator already claimed at either level.
          if (lowScoringLocatorAlreadyClaimed || highScoringLocatorAlreadyClaimed)
          {
            qso.Explain = "Locator claimed in earlier QSO";
            points = -1;
          }
          else
          {
            points = 1;
            lowScoringLocators.Add(locator, qso);
            qso.Explain = "QSO on low-scoring frequency";
          }
        }
        // Duplicates with -1 points are still recorded in myCalls and qsoList, so they appear in
        // the results with their explanation.
        qso.Multiplier = points;
        myCalls.AddCallsign(qso);
        qsoList.Add(qso);
      }
    }

    /// <summary>
    /// Either test is enough. callsignRegex must be non-null, which loadCountriesFile guarantees on
    /// success.
    /// </summary>
    private bool isEuropean(int dxcc, string call)
    {
      return europeDxccs.ContainsKey(dxcc) || callsignRegex.IsMatch(call);
    }

    //
    // Parameters
    //
    private Utilities utils = new Utilities();
    /// <summary>
    /// qsoList and the two locator dictionaries are filled by ConvertRecord and are not cleared in
    /// Convert, so they hold everything scored by this instance.
    /// </summary>
    private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
    /// <summary>
    /// Used as a set, with each DXCC stored as both key and value.
    /// </summary>
    private Dictionary<int, int> europeDxccs = new Dictionary<int, int>(100);
    /// <summary>
    /// Built from the month's &lt;callsigns&gt; prefixes in loadCountriesFile, and set to null at
    /// the start of each load.
    /// </summary>
    private Regex callsignRegex = null;
    /// <summary>
    /// Holds the inclusive high-scoring section of a band in MHz. Frequencies above highFreq are
    /// excluded, and those below lowFreq score 1.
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
    private static Dictionary<string, HighScoringFreqPair> highScoringFreqs = null;

    /// <summary>
    /// Both locator dictionaries are keyed by the 4-character locator, and each maps to the QSO
    /// currently holding the claim.
    /// </summary>
    private Dictionary<string, FistsAwardQso> highScoringLocators = new Dictionary<string, FistsAwardQso>(64);
    private Dictionary<string, FistsAwardQso> lowScoringLocators = new Dictionary<string, FistsAwardQso>(64);
    private FistsActivity.ExchangeDetails exchange;
    private ActivityCore.TransmittedCallsignList myCalls;
    private static readonly string eucwCountriesFileName = "eucwSnakesAndLaddersCountries.xml";

    //
    // Constructor
    //

    public EucwSnakesAndLaddersConverter_2015()
    {
    }

    /// <summary>
    /// Reverses DateTime order so a SortedDictionary lists the newest dates first.
    /// </summary>
    public class DateDescComparer : IComparer<DateTime>
    {
      /// <summary>
      /// It returns 1 when x is earlier, so later dates sort ahead of earlier ones.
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

      public DateDescComparer()
      {
      }
    }

    private static string eucwCountriesInstallationPath = string.Empty;
    public static string EucwCountriesInstallationPath
    {
      get
      {
        // Both path properties are built on first use and cached in a static field.
        if (eucwCountriesInstallationPath.Length == 0)
          eucwCountriesInstallationPath = Utilities.InstallationPath + "\\" + eucwCountriesFileName;
        return eucwCountriesInstallationPath;
      }
    }

    private static string eucwCountriesPath = string.Empty;
    public static string EucwCountriesPath
    {
      get
      {
        if (eucwCountriesPath.Length == 0)
          eucwCountriesPath = Utilities.ProductNameAppPath + "\\" + eucwCountriesFileName;
        return eucwCountriesPath;
      }
    }

    /// <summary>
    /// The download block runs only while this flag is false. The finally block sets it true after
    /// any attempt, so at most one download is tried per process.
    /// </summary>
    private static bool downloadedCountries = true;
    /// <summary>
    /// The application-data copy is seeded from the installation file when missing. A downloaded
    /// version replaces it only if its version attribute is higher and it loads successfully.
    /// </summary>
    private void updateCountriesFile(int yearNumber, int monthNumber)
    {
      string location = string.Empty;

      // Copy installation XML to AppData if AppData does not already have its version at the moment
      if (!File.Exists(EucwCountriesPath))
        Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);

      // Only download once per instantiation of the program (so once per time it is used)
      if (!downloadedCountries)
        try
        {
          // Downloads go to a .tmp file beside the real one, so a bad download never overwrites
          // the working list.
          string tmpCountriesFile = Path.ChangeExtension(EucwCountriesPath, "tmp");
          if (File.Exists(tmpCountriesFile))
          {
            location = "delete old file " + tmpCountriesFile;
            Utilities.ClearReadOnlyFlag(tmpCountriesFile);
            File.Delete(tmpCountriesFile);
          }
          PublicService.PublicService service = Utilities.GetPublicService();
          location = "download file " + eucwCountriesFileName;
          byte[] download = service.EucwSnakesAndLaddersCountriesBytes();
          location = "write to file " + tmpCountriesFile;
          File.WriteAllBytes(tmpCountriesFile, download);

          System.Xml.XmlDocument oldXml = new System.Xml.XmlDocument();
          System.Xml.XmlDocument newXml = new System.Xml.XmlDocument();
          location = "load old file " + EucwCountriesPath;
          oldXml.Load(EucwCountriesPath);
          location = "load new file " + tmpCountriesFile;
          newXml.Load(tmpCountriesFile);
          location = "get old version number from " + EucwCountriesPath;
          int oldVersion;
          // TryParse leaves 0 when the version attribute is missing or not a number, so such a
          // file counts as the oldest.
          int.TryParse(oldXml.DocumentElement.GetAttribute("version"), out oldVersion);
          location = "get new version number from " + tmpCountriesFile;
          int newVersion;
          int.TryParse(newXml.DocumentElement.GetAttribute("version"), out newVersion);

          // Copy if new version
          if (newVersion > oldVersion)
          {
            // loadCountriesFile returns true or throws, so a download that fails to parse goes to
            // the catch and is not copied.
            if (loadCountriesFile(tmpCountriesFile, yearNumber, monthNumber))
            {
              location = string.Format("copy {0} to {1}", tmpCountriesFile, EucwCountriesPath);
              Utilities.SafeCopyFile(tmpCountriesFile, EucwCountriesPath);
              // Just log it - too trivial to tell the world
              Logger.Log2(string.Format("Replaced {0} version {1} with version {2}", eucwCountriesFileName, oldVersion.ToString(), newVersion.ToString()));
            }
          }
        }
        catch (Exception e)
        {
          // A failure here is shown to the user as information only, and scoring continues with
          // the existing file. location names the step that failed.
          MessageBox.Show("The program was unable to download the latest list of European countries.\r\n\r\nYou can still submit your EuCW Snakes & Ladders entry." + "\r\n\r\n\r\n(" + e.Message + ")", "Failed to download latest European countries list", MessageBoxButtons.OK, MessageBoxIcon.Information);
          Logger.Log2("Failed to " + location, e);
        }
        finally
        {
          downloadedCountries = true;
        }
    }

    /// <summary>
    /// Fills europeDxccs and callsignRegex from the &lt;month&gt; element that applies to the given
    /// month. It returns true on success and wraps any failure in an ApplicationException that
    /// names the failing step.
    /// </summary>
    private bool loadCountriesFile(string path, int yearNumber, int monthNumber)
    {
      bool success = false;
      string location = string.Empty;
      try
      {
        System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
        // Cleared first, so a failed load leaves the set empty and the regex null rather than
        // half-filled.
        europeDxccs.Clear();
        callsignRegex = null;
        location = "load file " + path;
        xml.Load(path);
        location = "get version number from " + EucwCountriesPath;
        int version;
        int.TryParse(xml.DocumentElement.GetAttribute("version"), out version);

        // Find the right month
        System.Xml.XmlNodeList monthsNodeList = xml.DocumentElement.GetElementsByTagName("month");
        // A repeated startDate makes Add throw, and the load fails.
        SortedDictionary<DateTime, System.Xml.XmlElement> months = new SortedDictionary<DateTime, System.Xml.XmlElement>(new DateDescComparer());
        location = "read months from " + path;
        foreach (System.Xml.XmlElement monthElement in monthsNodeList)
        {
          string startDate = monthElement.GetAttribute("startDate");
          // Only the year (characters 0–3) and month (characters 5–6) of startDate are read. The
          // day is taken as 1.
          DateTime startDateTime = new DateTime(int.Parse(startDate.Substring(0, 4)), int.Parse(startDate.Substring(5, 2)), 1);
          months.Add(startDateTime, monthElement);
        }
        System.Xml.XmlElement monthNode = null;
        DateTime wanted = new DateTime(yearNumber, monthNumber, 1);
        // The newest month starting on or before the wanted one applies. With entries for 2015-01
        // and 2016-03, a request for 2016-01 uses 2015-01.
        foreach (DateTime dt in months.Keys)
        {
          if (dt <= wanted)
          {
            monthNode = months[dt];
            break;
          }
        }
        // No month starts early enough, so the load fails. The empty message is filled in by the
        // catch below.
        if (monthNode == null)
        {
          location = "find <month> element in " + EucwCountriesInstallationPath;
          throw new ApplicationException(string.Empty);
        }

        // Get the included countries
        foreach (System.Xml.XmlElement countryNode in monthNode.GetElementsByTagName("country"))
        {
          // int.Parse throws on a missing or bad dxcc attribute, and a repeated DXCC makes Add
          // throw.
          int dxcc = int.Parse(countryNode.GetAttribute("dxcc"));
          europeDxccs.Add(dxcc, dxcc);
        }

        // Get the callsign regexes
        System.Xml.XmlNodeList callsignsNodeList = monthNode.GetElementsByTagName("callsigns");
        System.Xml.XmlElement callsignsNode = null;    // and should only be one
        // Exactly one <callsigns> element is required in the chosen month, and any other count
        // fails the load.
        if (callsignsNodeList.Count != 1)
        {
          location = "find exactly 1 <callsigns> element";
          throw new ApplicationException(string.Empty);
        }
        callsignsNode = (System.Xml.XmlElement)callsignsNodeList[0];

        location = "construct regular expression";
        // Split up the list into individual prefixes (separated by spaces, tabs or line breaks)
        string[] arr = callsignsNode.InnerText.Split(new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        string pattern = string.Empty;
        // Each prefix is anchored and joined into an alternation, so "G M 2E" gives
        // "(^G)|(^M)|(^2E)". Prefixes are inserted unescaped, so regex characters in them keep
        // their regex meaning.
        foreach (string item in arr)
          pattern += string.Format("{0}(^{1})", pattern.Length == 0 ? "" : "|", item);

        // Construct the reg exp
        callsignRegex = new Regex((pattern.Length == 0) ? "(?!)" : pattern);
        success = true;
      }
      catch (Exception e)
      {
        // location tells the caller which step failed, and the original exception is kept as the
        // inner exception.
        throw new ApplicationException("Failed to " + location + ". " + e.Message, e);
      }
      return success;
    }

    /// <summary>
    /// Static counterpart of the seeding step that needs no scoring instance. It replaces the
    /// application-data file with the installation copy when that copy has a higher version
    /// attribute.
    /// </summary>
    public static void UpdateCountriesFileFromInstall()
    {
      string location = string.Empty;

      // Copy installation XML to AppData if AppData does not already have its version at the moment
      if (!System.IO.File.Exists(EucwCountriesPath))
        Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);
      else
        try
        {
          System.Xml.XmlDocument oldXml = new System.Xml.XmlDocument();
          System.Xml.XmlDocument newXml = new System.Xml.XmlDocument();
          location = "load old file " + EucwCountriesPath;
          oldXml.Load(EucwCountriesPath);
          location = "load new file " + EucwCountriesInstallationPath;
          newXml.Load(EucwCountriesInstallationPath);
          location = "get old version number from " + EucwCountriesPath;
          int oldVersion;
          int.TryParse(oldXml.DocumentElement.GetAttribute("version"), out oldVersion);
          location = "get new version number from " + EucwCountriesInstallationPath;
          int newVersion;
          int.TryParse(newXml.DocumentElement.GetAttribute("version"), out newVersion);

          // Copy if newer
          if (newVersion > oldVersion)
          {
            // Only a strictly higher installation version is copied, so an equal or newer
            // downloaded file is kept.
            location = string.Format("copy {0} to {1}", EucwCountriesInstallationPath, EucwCountriesPath);
            Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);
            // Just log it - too trivial to tell the world
            Logger.Log2(string.Format("Replaced {0} version {1} with version {2}", eucwCountriesFileName, oldVersion.ToString(), newVersion.ToString()));
          }
        }
        catch (Exception e)
        {
          // Unlike the download path, a failure here is reported through Log2Box rather than a
          // message box.
          Logger.Log2Box("Failed to " + location, e);
        }
    }
  }
}
