/*
 * Scores a FISTS Winter Sports log: it reads the logbook rows inside the first session's window in
 * start-time order, checks each QSO, and hands it to up to five events, each with a QRP and an
 * Open section. ConvertRecord does the checks shared by all events, and each EventDetails subclass
 * applies its own daily rules in AddQso, keeping per-day collections and a running best day. Once
 * every row has been added, Convert calls CreateReport on each of the ten sections. That call
 * fixes each section's points for its best day, and Convert then writes the summary, errors and
 * section reports and stores the points in the result set. Event objects and the QSO list are
 * created with the converter and are never cleared.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;


using static QuavaVan.ActivityCore;
using AdifUtilities;
using static QuavaVan.FISTSLogConv;

namespace QuavaVan.FistsActivities {
  /// <summary>
  /// Ten EventDetails fields, one per event and section, plus myCalls and qsoList, carry state from
  /// ConvertRecord to the reporting stage of Convert. Each report can only be finalized once, so
  /// each instance serves a single Convert call.
  /// </summary>
  class WinterSportsConverter_2019 : WinterSportsConverter {

    /// <summary>
    /// Works in three phases: feed every filtered row through ConvertRecord, finalize the ten
    /// section reports, then build the result set and message output. The month and year parameters
    /// passed in are partly replaced by values taken from the first session's end date.
    /// </summary>
    public override void Convert(
        Callsign                      entrantCallsign,
        string                        entrantGridSquare,
        LogbookDataSet.LOGBOOKDataTable tbl,
        SourceDetails                 sourceDetails,
        MessageReporting              reporter,
        int                           monthNumber,
        int                           monthNumberNext,
        string                        monthName,
        int                           yearNumber,
        int                           yearNumberNext,
        bool                          includeYearInDates,
        FistsActivity                 activity,
        out FistsActivityResultSet    results) {
      String rowFilter;

      // Replaced on every call; ConvertRecord adds each accepted QSO's transmitted callsign to it.
      myCalls = new TransmittedCallsignList(entrantCallsign);

      // Only the first session is used, both for the last entry date and for the start and end of
      // the row filter.
      DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

      // monthNumber and monthName are overwritten from the session end, so a session ending in
      // February reports as February whatever the caller passed; yearNumber is still the caller's
      // value.
      DateTime activityStart = activity.Sessions[0].Start;
      DateTime activityEnd   = activity.Sessions[0].End;
      monthNumber     = activityEnd.Month;
      monthNumberNext = monthNumber + 1;    // Not used in this activity
      monthName       = Utilities.MonthNameEnglish(activityEnd);

      reporter.Title = "Report on " + activity.Title;
      exchange = activity.Exchange;
      // Fixed order used for the summary lines, the error blocks and the section reports: QRP
      // before Open within each event.
      eventsDetails = new EventDetails[] {
        skiJumpQrpEvent, skiJumpOpenEvent,
        alpineSkiingQrpEvent, alpineSkiingOpenEvent,
        crossCountrySkiingQrpEvent, crossCountrySkiingOpenEvent,
        bobsleighQrpEvent, bobsleighOpenEvent,
        speedSkatingQrpEvent, speedSkatingOpenEvent };

      // A null table ends the call with an exception after setting results to null, since the out
      // parameter must be assigned before the throw.
      if (tbl != null) {
        rowFilter = activity.GetRowFilter2016(activityStart, activityEnd);
        // Ascending start time matters: SpeedSkating treats each new QSO as the day's latest, and
        // CrossCountrySkiing routes from the previously accepted QSO.
        string sort = "COL_TIME_ON ASC";
        DataView view = new DataView(tbl, rowFilter, sort, DataViewRowState.CurrentRows);
        foreach (DataRowView drv in view) {
          LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;

          // Called before any column is read, so the typed column accessors below are read only
          // after it has run.
          Utilities.RemoveNulls(row);

          DateTime startTime = row.COL_TIME_ON;
          Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
          string gridSquare = row.COL_GRIDSQUARE;
          string band = row.COL_BAND;
          double freq = row.COL_FREQ;
          double txPwr = row.COL_TX_PWR;
          bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
          string _operator = row.COL_OPERATOR;
          string ownerCallsign = row.COL_OWNER_CALLSIGN;
          string stationCallsign = row.COL_STATION_CALLSIGN;
          int fistsMemberNo = row.COL_FISTS;
          string myGridSquare = row.COL_MY_GRIDSQUARE;
          int dxcc = row.COL_DXCC;
          // The combined comment text is where ConvertRecord finds the section flags, event
          // claims, member number and a fallback locator.
          string comment = Utilities.CombineCommentFields(row);

          // The entrant's grid square goes along so that ConvertRecord can use it as My Locator
          // when the row has none.
          ConvertRecord(entrantGridSquare, 
            startTime, 
            callsign, 
            gridSquare, 
            band, 
            freq, 
            txPwr, 
            qsoComplete, 
            _operator, 
            ownerCallsign, 
            stationCallsign, 
            fistsMemberNo, 
            myGridSquare, 
            dxcc, 
            comment, 
            reporter);
        }
      } else {
        results = null;
        throw new ApplicationException("WinterSportsConverter.Convert: No data table supplied");
      }

      // The period text and the first-of-month date come from monthName and monthNumber as rebuilt
      // from the session end, combined with the caller's yearNumber.
      results = new FistsActivityResultSet(
        ActivityClass.FistsActivity,
        activity.Title,
        string.Format("{0} {1}", monthName, yearNumber.ToString()),
        activity.EntryUrl,
        activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
        new DateTime(yearNumber, monthNumber, 1),
        myCalls, sourceDetails);
      results.LastEntryDate = lastEntryDate;

      // Every QSO that passed ConvertRecord's checks is listed here, including ones that every
      // event then rejected.
      results.Results.Add(new FistsActivityResult(qsoList));

      // Introductory text printed once, before the per-section summary lines.
      reporter.ReportMessage("Winter Sports includes 5 different events and each event has a QRP and Open section, giving a total of 10 sections.\r\n\r\nYou can attempt each section on as many days as you like BUT only the day with the highest score will count as the final score for that section.  Note that when the results are published, each of the 10 sections will have its own results table and you can enter as many or as few sections as you like.\r\n\r\nEach QSO is either QRP or Open and can be entered into one or more events on a day.  Below is :\r\n   [1] A summary of the score for each event section.\r\n   [2] Lists of any error messages.\r\n   [3] A set of reports including valid QSOs and scores - one for each QRP and Open section.\r\n\r\nIt's best to deal with error messages first by correcting the QSO information or by not claiming the QSO.  After the error messages are gone, then review the section reports.  You can copy this report to the clipboard by typing Ctrl+A then Ctrl+C, then paste into Notepad or Word (for example).\r\n");

      // CreateReport must run before Points is read: it is the only step that adds a section's
      // points, and those go only to its highest-scoring day. The summary line shows the best-day
      // date only when Points is above zero.
      foreach (EventDetails ed in eventsDetails) {
        StringBuilder sb = new StringBuilder(64);
        // Complete the inner report structures
        ed.CreateReport();
        // Create Title: "     {0} - {1}{2}{3,-10:##,###,##0} points{4}"
        reporter.ReportMessage(string.Format("     {0} - {1}{2}{3,-10:##,###,##0} points{4}",
          ed.EventTitle,
          ed.SectionType == EventDetails.TypeOfSection.Qrp ? "QRP " : "Open",
          ed.TitlePadding,
          ed.Points,
          ed.Points > 0 ? string.Format(" on {0}", ed.HighestScoringDate.ToString(dateFormat)) : string.Empty));
      }

      // The general messages already reported are combined before the per-event errors, and a
      // blank line separates the two groups only when there were any.
      reporter.CombineMessages(false);
      if (reporter.Messages.Length > 0) {
        reporter.ReportMessage(string.Empty);
      }

      // Each event's errors are collected separately in AddQso, so they print here grouped by
      // section and not in log order.
      foreach (EventDetails ed in eventsDetails) {
        if (ed.Errors.Length > 0) {
          reporter.ReportMessage(string.Format("{0}\r\n", ed.Errors));
        }
      }

      // Each Report already starts with its section title, added by CreateReport.
      foreach (EventDetails ed in eventsDetails) {
        reporter.ReportMessage(string.Format("{0}", ed.Report));
      }

      // Stores the ten finalized section totals under their detail keys; each value is the best
      // single day's score, not a sum over days.
      results.SetDetail(WinterSportsConverter.Details.SkiJumpQrpPoints, skiJumpQrpEvent.Points);
      results.SetDetail(WinterSportsConverter.Details.SkiJumpOpenPoints, skiJumpOpenEvent.Points);
      results.SetDetail(WinterSportsConverter.Details.AlpineSkiingQrpPoints, alpineSkiingQrpEvent.Points);
      results.SetDetail(WinterSportsConverter.Details.AlpineSkiingOpenPoints, alpineSkiingOpenEvent.Points);
      results.SetDetail(WinterSportsConverter.Details.CrossCountrySkiingQrpPoints, crossCountrySkiingQrpEvent.Points);
      results.SetDetail(WinterSportsConverter.Details.CrossCountrySkiingOpenPoints, crossCountrySkiingOpenEvent.Points);
      results.SetDetail(WinterSportsConverter.Details.BobsleighQrpPoints, bobsleighQrpEvent.Points);
      results.SetDetail(WinterSportsConverter.Details.BobsleighOpenPoints, bobsleighOpenEvent.Points);
      results.SetDetail(WinterSportsConverter.Details.SpeedSkatingQrpPoints, speedSkatingQrpEvent.Points);
      results.SetDetail(WinterSportsConverter.Details.SpeedSkatingOpenPoints, speedSkatingOpenEvent.Points);
    } //Convert

    /// <summary>
    /// Runs the checks shared by every event, builds one FistsAwardQso and passes that same object
    /// to each claimed event in the QSO's section. A QSO that fails a shared check is reported
    /// through the reporter or dropped quietly and reaches no event; one that passes is always
    /// added to myCalls and qsoList, even if every event rejects it.
    /// </summary>
    public void ConvertRecord(
         string entrantGridSquare,
         DateTime startTime,
         Callsign callsign,
         string gridSquare,
         string band,
         double freq,
         double txPwr,
         bool qsoComplete,
         string _operator,
         string ownerCallsign,
         string stationCallsign,
         int fistsMemberNo,
         string myGridSquare,
         int dxcc,
         string comment,
         MessageReporting reporter) {
      int memberNo;
      bool invalidQso;

      // The comment values give the QRP/Open flags, the five event claims and an optional locator,
      // read only after the QSO is known to be valid.
      QsoCommentValues cmts = new QsoCommentValues(comment, false);
      // Produces the member number to use and can already mark the QSO invalid; a failure here is
      // not reported through reporter.
      Utilities.ExtractFistsFromComment2016(cmts, fistsMemberNo, out memberNo, out invalidQso);

      // An incomplete QSO is dropped without any message.
      invalidQso |= !qsoComplete;
      if (!invalidQso) {
        // When the QRP flag is not set the QSO goes to the Open sections, whatever the Open flag
        // says.
        bool isQrp = cmts.WinterSportsQrp;
        bool isOpen = cmts.WinterSportsOpen;
        bool claimedSkiJump = cmts.WinterSportsSkiJump;
        bool claimedAlpineSkiing = cmts.WinterSportsAlpineSkiing;
        bool claimedCrossCountrySkiing = cmts.WinterSportsCrossCountrySkiing;
        bool claimedBobsleigh = cmts.WinterSportsBobsleigh;
        bool claimedSpeedSkating = cmts.WinterSportsSpeedSkating;

        // Strip off the seconds from the start time
        startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);

        // Seconds were stripped just above, so every later time comparison, including
        // SpeedSkating's duration and Bobsleigh's join window, works to the minute.
        if (!invalidQso) {
          string message;
          // The frequency is passed by ref and may be changed by the check before it is stored in
          // the QSO.
          if (!Utilities.ValidateFreqWithMessage(band, ref freq, out message)) {
            reporter.AddGeneral(startTime, callsign, message);
            invalidQso = true;
          }
        }

        // If we don't have a gridsquare from the log (i.e. no adif upload), try for one in the comments
        if (gridSquare.Length == 0) {
          // Fallback locator taken from the comment; it may still be empty, which SkiJump reports
          // only when it checks the final QSO.
          gridSquare = cmts.Locator;
        }

        // If we don't have a my gridsquare from the log (i.e. no adif upload), default it to the one supplied by the user
        if (myGridSquare.Length == 0) {
          // The entrant's own grid square is the fallback, so SkiJump distances can use it when
          // the log row has none.
          myGridSquare = entrantGridSquare;
        }

        if (!invalidQso) {
          // Only QRP QSOs have their power checked. A value of -1, above 5 W or exactly 0 is
          // rejected, so 2.5 W passes and 5.1 W does not.
          if (isQrp) {
            if (txPwr == -1) {
              reporter.AddGeneral(startTime, callsign, string.Format("QSO Ignored: Section '{0}': My Power level of '{1}' is invalid", isQrp ? "QRP" : "Open", txPwr.ToString()));
              invalidQso = true;
            }
            else if (txPwr > 5) {
              reporter.AddGeneral(startTime, callsign, string.Format("QSO Ignored: Section '{0}': My Power level of '{1}' is greater than 5 Watts", isQrp ? "QRP" : "Open", txPwr.ToString()));
              invalidQso = true;
            }
            else if (txPwr == 0) {
              reporter.AddGeneral(startTime, callsign, string.Format("QSO Ignored: Section '{0}': My Power level must be logged for QRP QSOs", isQrp ? "QRP" : "Open", txPwr.ToString()));
              invalidQso = true;
            }
          }
        }

        // If we don't have a DXCC from the log (i.e. no adif upload), find it from the database
        if (!invalidQso) {
          // A negative DXCC means none was logged; the lookup uses the QSO time. AlpineSkiing and
          // CrossCountrySkiing reject a QSO whose DXCC is still negative.
          if (dxcc < 0) {
            dxcc = callsign.GetDxcc(startTime);
          }
        }

        if (!invalidQso) {
          // The callsign is passed twice and the start time is used as both start and end with a
          // zero duration; memberNo is the value resolved from the comment.
          FistsAwardQso qso = new FistsAwardQso(
            callsign,
            startTime,
            startTime,
            TimeSpan.Zero,
            band,
            freq,
            callsign,
            string.Empty,
            string.Empty,
            txPwr,
            0.0,
            string.Empty,
            string.Empty,
            dxcc,
            string.Empty,
            string.Empty,
            memberNo,
            0,
            string.Empty,
            comment,
            stationCallsign,
            _operator,
            ownerCallsign,
            gridSquare,
            string.Empty,
            0, null);
          // Set after construction; SkiJump may later trim it to six characters.
          qso.MyGridsquare = myGridSquare;
          // -1 marks the distance as not yet worked out; only SkiJump's final QSO gets a real
          // distance.
          qso.Distance = -1;
          // The country name is used in AlpineSkiing's messages and report lines.
          qso.Country = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(dxcc);

          // Check the event types and claim the QSO against the required categories

          EventDetails events = null;
          // Each claimed event gets the same object, so Points added during each event's
          // CreateReport build up on one QSO. For example a QRP QSO claiming Ski Jump and
          // Bobsleigh goes to skiJumpQrpEvent and bobsleighQrpEvent.
          if (claimedSkiJump) {
            events = isQrp ? skiJumpQrpEvent : skiJumpOpenEvent;
            events.AddQso(qso);
          }
          if (claimedAlpineSkiing) {
            events = isQrp ? alpineSkiingQrpEvent : alpineSkiingOpenEvent;
            events.AddQso(qso);
          }
          if (claimedCrossCountrySkiing) {
            events = isQrp ? crossCountrySkiingQrpEvent : crossCountrySkiingOpenEvent;
            events.AddQso(qso);
          }
          if (claimedBobsleigh) {
            events = isQrp ? bobsleighQrpEvent : bobsleighOpenEvent;
            events.AddQso(qso);
          }
          if (claimedSpeedSkating) {
            events = isQrp ? speedSkatingQrpEvent : speedSkatingOpenEvent;
            events.AddQso(qso);
          }

          // Added whether or not any event accepted the QSO.
          myCalls.AddCallsign(qso);
          qsoList.Add(qso);
        } //if
      } //if
    } //ConvertRecord

    /// <summary>
    /// Returns false only for a positive number above FistsLookup.MaxMemberNo, or for one that
    /// differs from the number of a callsign that is a current member. Zero or negative passes, so
    /// callers test MemberNo &lt;= 0 separately.
    /// </summary>
    private static bool validateMemberNo(
        DateTime startTime,
        Callsign callsign,
        int logFistsMemberNo,
        out string message) {
      bool valid = true;
      message = null;

      // A number given for a callsign that is not a current member is only range-checked.
      if (logFistsMemberNo > 0) {
        if (logFistsMemberNo > FistsLookup.MaxMemberNo) {
          message = string.Format("FISTS member number {0} is incorrect", logFistsMemberNo.ToString());
          valid = false;
        } else if (callsign.IsCurrentFistsMember) {
          if (logFistsMemberNo != callsign.FistsMemberNo) {
            message = string.Format("FISTS member number {0} is incorrect", logFistsMemberNo.ToString());
            valid = false;
          }
        }
      }

      return valid;
    } //validateMemberNo

    /// <summary>
    /// Maps the six supported HF bands to their rounded MHz value, for example "40m" to 7 and
    /// "160m" to 1, so bands compare by frequency. Matching ignores case and surrounding spaces.
    /// Other bands return -1 after a debug assertion.
    /// </summary>
    private static int bandToInteger(string band) {
      int freqAsInt = -1;

      switch (band.Trim().ToLower()) {
        case "160m": freqAsInt = 1; break;
        case "80m": freqAsInt = 3; break;
        case "40m": freqAsInt = 7; break;
        case "20m": freqAsInt = 14; break;
        case "15m": freqAsInt = 21; break;
        case "10m": freqAsInt = 28; break;
        default:
          System.Diagnostics.Debug.Assert(false, string.Format("Internal program error: Band '{0}' not recognised", band));
          break;
      } //switch

      return freqAsInt;
    } //bandToInteger

    /// <summary>
    /// Reverse of bandToInteger for the same six values; other values give an empty string after a
    /// debug assertion.
    /// </summary>
    private static string integerToBand(int freqAsInt) {
      string band = string.Empty;

      switch (freqAsInt) {
        case 1: band = "160m"; break;
        case 3: band = "80m"; break;
        case 7: band = "40m"; break;
        case 14: band = "20m"; break;
        case 21: band = "15m"; break;
        case 28: band = "10m"; break;
        default:
          System.Diagnostics.Debug.Assert(false, string.Format("Internal program error: Freq integer '{0}' not recognised", freqAsInt.ToString(Utilities.AdifNumberFormatInfo)));
          break;
      } //switch

      return band;
    } //integerToBand

    /// <summary>
    /// Day dictionaries are keyed by band, so their own order is by band; this copies the values
    /// and re-sorts them by start time for SpeedSkating.
    /// </summary>
    private static List<FistsAwardQso> sortQsosByStartTime(SortedDictionary<int, FistsAwardQso> qsos) {
      List<FistsAwardQso> sorted = new List<FistsAwardQso>(qsos.Count);

      sorted.AddRange(qsos.Values);
      sorted.Sort(new QsoStartTimeComparer());

      return sorted;
    } //sortQsosByStartTime

    /// <summary>
    /// Tests in order: missing, not a valid locator, fewer than six characters. The first failure
    /// sets the message, and a locator longer than six characters passes. The tag names which
    /// locator failed in the message.
    /// </summary>
    private static bool validateLocator(string locator, LocatorType locatorType, out string message) {
      bool valid = true;

      string tag = locatorType == LocatorType.GridSquare ? "Locator" : "My Locator";

      if (string.IsNullOrEmpty(locator)) {
        message = string.Format("{0} not provided", tag);
        valid = false;
      } else if (!Utilities.IsValidLocator(locator)) {
        message = string.Format("{0} is invalid ({1})", tag, locator);
        valid = false;
      } else if (locator.Length < 6) {
        message = string.Format("{0} is fewer than 6 characters long ({1})", tag, locator);
        valid = false;
      } else {
        message = string.Empty;
      }

      return valid;
    } //validateLocator

    /// <summary>
    /// Only chooses the label in validateLocator's messages.
    /// </summary>
    private enum LocatorType {
      GridSquare = 0,
      MyGridSquare = 1,
    }

    /// <summary>
    /// "dd MMM HH:mm" prints a QSO as day, short month and 24-hour time, so a 3 March 14:05 QSO
    /// reads "03 Mar 14:05".
    /// </summary>
    private static readonly String dateFormat = "dd MMM";
    private static readonly String timeFormat = "HH:mm";
    private static readonly String dateTimeFormat = dateFormat + " " + timeFormat;

    /// <summary>
    /// Orders QSOs by ascending StartTime; equal times compare as 0, so List.Sort leaves their
    /// relative order unspecified.
    /// </summary>
    class QsoStartTimeComparer : IComparer<FistsAwardQso> {
      public int Compare(FistsAwardQso qsoX, FistsAwardQso qsoY) {
        int result;

        if (qsoX.StartTime > qsoY.StartTime) {
          result = 1;
        } else if (qsoX.StartTime < qsoY.StartTime) {
          result = -1;
        } else {
          result = 0;
        } //if

        return result;
      } //Compare
    } //QsoStartTimeComparer

    private FistsActivity.ExchangeDetails exchange;
    /// <summary>
    /// Built afresh in Convert from the entrant's callsign; ConvertRecord adds each accepted QSO's
    /// callsign.
    /// </summary>
    private TransmittedCallsignList myCalls;

    private Utilities utils = new Utilities();
    /// <summary>
    /// Holds the ten section fields below in reporting order; filled in Convert.
    /// </summary>
    private EventDetails[] eventsDetails;
    /// <summary>
    /// Each field is one event in one section, keeping its own day data, best day, errors and
    /// report text.
    /// </summary>
    private EventDetails skiJumpQrpEvent = new EventDetailsSkiJump(EventDetails.TypeOfSection.Qrp);
    private EventDetails skiJumpOpenEvent = new EventDetailsSkiJump(EventDetails.TypeOfSection.Open);
    private EventDetails alpineSkiingQrpEvent = new EventDetailsAlpineSkiing(EventDetails.TypeOfSection.Qrp);
    private EventDetails alpineSkiingOpenEvent = new EventDetailsAlpineSkiing(EventDetails.TypeOfSection.Open);
    private EventDetails crossCountrySkiingQrpEvent = new EventDetailsCrossCountrySkiing(EventDetails.TypeOfSection.Qrp);
    private EventDetails crossCountrySkiingOpenEvent = new EventDetailsCrossCountrySkiing(EventDetails.TypeOfSection.Open);
    private EventDetails bobsleighQrpEvent = new EventDetailsBobsleigh(EventDetails.TypeOfSection.Qrp);
    private EventDetails bobsleighOpenEvent = new EventDetailsBobsleigh(EventDetails.TypeOfSection.Open);
    private EventDetails speedSkatingQrpEvent = new EventDetailsSpeedSkating(EventDetails.TypeOfSection.Qrp);
    private EventDetails speedSkatingOpenEvent = new EventDetailsSpeedSkating(EventDetails.TypeOfSection.Open);
    /// <summary>
    /// Each QSO that passed ConvertRecord's checks, in the order the rows were read.
    /// </summary>
    private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(1024);

    /// <summary>
    /// Base for one event section. Subclasses override AddQso to check and store QSOs by day and
    /// track a best day, and CreateReport to write the report and add the best day's points. The
    /// base AddQso and CreateReport only raise debug assertions.
    /// </summary>
    public class EventDetails {

      public EventDetails(string eventTitle, TypeOfSection typeOfSection, int titlePadding) {
        this.eventTitle = eventTitle;
        this.typeOfSection = typeOfSection;
        this.titlePadding = titlePadding;
        // MinValue means no best day yet; CreateReport compares QSO dates with this, so no day
        // matches until a score is recorded.
        this.HighestScoringDate = DateTime.MinValue;
      } //EventDetails

      /// <summary>
      /// Both builders only grow: AddQso fills errors, CreateReport fills report.
      /// </summary>
      private StringBuilder report = new StringBuilder(10000);
      private StringBuilder errors = new StringBuilder(10000);

      public enum TypeOfSection { Qrp, Open }

      private string eventTitle;
      private TypeOfSection typeOfSection;
      private int points;
      /// <summary>
      /// Set by the first CreateReport call; a later call raises a debug assertion and adds
      /// nothing.
      /// </summary>
      internal bool reportFinalized = false;
      /// <summary>
      /// Written by subclass AddQso or CreateReport when a day beats HighestScoringPoints, which
      /// starts at 0; only strictly higher scores replace it, so the earliest day wins a tie.
      /// </summary>
      internal DateTime HighestScoringDate;
      internal int HighestScoringPoints;
      internal FistsAwardQso HighestScoringQso;
      private int titlePadding;

      /// <summary>
      /// Appended to the report line of the QSO or day that earned the section's points.
      /// </summary>
      public static readonly String HighestScoringText = " (***** HIGHEST SCORE *****)";

      public TypeOfSection SectionType {
        get { return typeOfSection; }
      } //SectionType
      public int Points {
        get { return points; }
      } //Section
      /// <summary>
      /// The only way Points changes; subclasses call it from CreateReport for the best day.
      /// </summary>
      public void AddPoints(int points) {
        this.points += points;
      } //AddPoints
      public virtual bool AddQso(FistsAwardQso qso) {
        System.Diagnostics.Debug.Assert(false, "AddQso must be overridden");
        return false;
      } //AddQso
      public virtual void CreateReport() {
        System.Diagnostics.Debug.Assert(false, "CreateReport must be overridden");
      } //CreateReport

      public string EventTitle {
        get { return eventTitle; }
      } //EventsTitle
      /// <summary>
      /// A row of dots whose length is fixed by each subclass constructor, used in Convert's
      /// summary line.
      /// </summary>
      public string TitlePadding {
        get { return new String('.', titlePadding); }
      } //TitlePadding
      public string Report {
        get { return report.ToString(); }
      } //Report

      public string Errors {
        get { return errors.ToString(); }
      } //Errros

      /// <summary>
      /// With the title "Ski Jump" in the QRP section this gives "*********** SKI JUMP - QRP
      /// ***********".
      /// </summary>
      public string ReportTitle {
        get {
          return string.Format("*********** {0} - {1} ***********\r\n",
            EventTitle.ToUpper(),
            SectionType == TypeOfSection.Qrp ? "QRP" : "OPEN");
        }
      } //ReportTitle

      /// <summary>
      /// The message is passed through string.Format, so literal braces in it must be doubled when
      /// items are given.
      /// </summary>
      public void AddReport(string message, params object[] items) {
        report.Append(string.Format(message, items));
      } //AddReport

      /// <summary>
      /// Each error line names the event, the QSO time and callsign and the reason, and ends with
      /// CRLF.
      /// </summary>
      public void AddError(FistsAwardQso qso, string message) {
        AddError(string.Format("{0}: QSO Ignored: {1} {2}: {3}\r\n",
          EventTitle,
          qso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat),
          qso.Callsign.ToString(),
          message
        ));
      } //AddError
      /// <summary>
      /// Appends each item's text with no separators; the public overload passes one formatted
      /// string.
      /// </summary>
      private void AddError(params object[] items) {
        foreach (object item in items) {
          errors.Append(item.ToString());
        }
      } //AddError
    } //EventDetails

    /// <summary>
    /// Each day maps band keys to QSOs: the first three QSOs are stored under their band integer
    /// and a fourth, final QSO under a negative key. The day's score is the final QSO's distance,
    /// and only the best day's distance becomes the section's points.
    /// </summary>
    public class EventDetailsSkiJump : EventDetails {
      // Three QSOs with members on descending bands, then a final QSO scored by distance

      public SortedDictionary<DateTime, SortedDictionary<int, FistsAwardQso>> days =
        new SortedDictionary<DateTime, SortedDictionary<int, FistsAwardQso>>();

      public EventDetailsSkiJump(EventDetails.TypeOfSection typeOfSection)
        : base("Ski Jump", typeOfSection, 21) {
      } //EventDetailsSkiJump
      /// <summary>
      /// Accepts up to three member QSOs per day, each on a lower band than all earlier ones that
      /// day, then one final QSO on the same or a lower band than the lowest of the three with
      /// valid six-character locators at both ends.
      /// </summary>
      public override bool AddQso(FistsAwardQso qso) {
        bool valid = true;

        DateTime day = qso.StartTime.Date;
        // Used both for the band-order checks and as the dictionary key, so each of the first
        // three QSOs must be on a different band.
        int bandFreqInt = bandToInteger(qso.Band);

        SortedDictionary<int, FistsAwardQso> destination;
        // A new day's dictionary is stored before any check, so a day with only rejected QSOs
        // still appears in the report with a fewer-than-four note.
        if (days.ContainsKey(day)) {
          destination = days[day];
        } else {
          destination = new SortedDictionary<int, FistsAwardQso>();
          days.Add(day, destination);
        }

        if (destination.Count < 3) {
          // Less than three QSOs logged so far today, so we can add the new one after performing additional validation

          // First of all, each band during the day must be lower frequency than the preceding ones
          foreach (FistsAwardQso existing in destination.Values) {
            // Every earlier QSO must be on a higher band: after 20m (14) and 40m (7), an 80m (3)
            // QSO is accepted but a 20m one is not.
            if (!(bandFreqInt < bandToInteger(existing.Band))) {
              AddError(qso, string.Format("The band {0} is not lower in frequency than the band ({1}) in the previous QSO ({2} {3})",
                qso.Band,
                existing.Band,
                existing.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat),
                existing.Callsign.ToString()));
              valid = false;
              break;
            }
          } //foreach
          if (valid) {
            string message = null;
            // Membership is checked twice: the logged number must be positive, then it must pass
            // validateMemberNo.
            if (qso.MemberNo <= 0) {
              AddError(qso, string.Format("{0} is not a FISTS member (the first three QSOs during a day must be with a FISTS member)", qso.Callsign.ToString()));
              valid = false;
            }
            if (valid) {
              valid = validateMemberNo(qso.StartTime, qso.Callsign, qso.MemberNo, out message);
              if (!valid) {
                AddError(qso, message);
              }
            }
          }

          if (valid) {
            destination.Add(bandFreqInt, qso);
          }
        } else if (destination.Count == 3) {
          // Three QSOs so far today.  The new one must be on the same or a lower band than the preceding three,
          // and must have a valid 6-character gridsquare and my gridsquare

          // Check that the QSO band frequency is not higher than the preceding ones

          int highestFreq = 999;
          string highestBand = string.Empty;
          Dictionary<string, string> baseCallsigns = new Dictionary<string, string>(3);
          // The loop keeps the smallest band integer of the three, so after 20m, 40m and 80m
          // highestFreq is 3 and the final QSO may be on 80m or 160m.
          foreach (FistsAwardQso existing in destination.Values) {
            if (bandToInteger(existing.Band) < highestFreq) {
              highestFreq = bandToInteger(existing.Band);
              highestBand = existing.Band;
            }
            if (!baseCallsigns.ContainsKey(existing.Callsign.BaseCallsign)) {
              baseCallsigns.Add(existing.Callsign.BaseCallsign, existing.Callsign.BaseCallsign);
            }
          } //foreach
          if (valid) {
            // The same band as the lowest is allowed, since only a strictly higher integer is
            // rejected.
            if (bandToInteger(qso.Band) > highestFreq) {
              AddError(qso, string.Format("The final QSO is not on a band that is the same in frequency or lower than {0}", highestBand));
              valid = false;
            }
          }
          // Check that this QSO has a my grid square
          if (valid) {
            string message;
            // My Locator is checked before Locator, and only the first failure is reported.
            valid = validateLocator(qso.MyGridsquare, LocatorType.MyGridSquare, out message);
            if (!valid) {
              AddError(qso, message);
            }
          }
          // Check that this QSO has a grid square
          if (valid) {
            string message;
            valid = validateLocator(qso.Gridsquare, LocatorType.GridSquare, out message);
            if (!valid) {
              AddError(qso, message);
            }
          }

          // Locators longer than six characters are trimmed to six on the shared QSO object before
          // conversion, so both ends are compared at six-character precision.
          if (valid) {
            MLocator myLocatorMl = null;
            MLocator locatorMl = null;

            // Truncate to six characters if we have longer
            if (qso.MyGridsquare.Length > 6) {
              qso.MyGridsquare = qso.MyGridsquare.Substring(0, 6);
            }
            if (qso.Gridsquare.Length > 6) {
              qso.Gridsquare = qso.Gridsquare.Substring(0, 6);
            }

            myLocatorMl = MLocator.GetMLocator(qso.MyGridsquare);
            locatorMl = MLocator.GetMLocator(qso.Gridsquare);
            // Both locators are checked here so that a bad pair reports both errors, each setting
            // Distance back to -1.
            if (myLocatorMl == null || qso.MyGridsquare.Length != 6) {
              AddError(qso, string.Format("My Locator '{0}' is invalid (must be a valid 6-character locator)", qso.MyGridsquare));
              qso.Distance = -1;
              valid = false;
            }
            if (locatorMl == null || qso.Gridsquare.Length != 6) {
              AddError(qso, string.Format("Locator '{0}' is invalid (must be a valid 6-character locator)", qso.Gridsquare));
              qso.Distance = -1;
              valid = false;
            }
            if (valid) {
              // We have two valid mlocators

              qso.Distance = (int)myLocatorMl.GetTwoMetreDistance(locatorMl);
              // The distance is truncated to an int; a negative value is reported as an internal
              // error and zero, meaning both locators are equal, scores nothing.
              if (qso.Distance < 0) {
                AddError(qso, string.Format("Internal program error: failed to calculate distance between '{0}' and '{1}'", qso.Gridsquare, qso.MyGridsquare));
                valid = false;
              } else if (qso.Distance == 0) {
                AddError(qso, string.Format("There are no points if Locator and My Locator are the same ({0})", qso.Gridsquare));
                valid = false;
              }
            }
            if (valid) {
              // Only a strictly greater distance moves the best day, so the earlier of two equal
              // days is kept.
              if (qso.Distance > this.HighestScoringPoints) {
                this.HighestScoringQso = qso;
                this.HighestScoringPoints = qso.Distance;
                this.HighestScoringDate = qso.StartTime.Date;
              }
            }
          }

          // -999 plus the frequency in whole units stays below every band key from 1 to 28 for
          // frequencies under 998, so the final QSO sorts first. For example 3.56 gives -999 + 3 =
          // -996.
          if (valid) {
            // Add to the destination dictionary.  Key is -999 + freq so the final QSO sorts before the band keys
            destination.Add(-999 + (int)qso.Freq, qso);
          }
        } else {
          // No more QSOs can be claimed today
          AddError(qso, "No more QSOs can be claimed today because today's event is complete");
        }

        // The branch for a day that already has four QSOs writes an error but leaves valid
        // unchanged.
        return valid;
      } //AddQso
      /// <summary>
      /// Writes each day's QSOs in logging order and gives the best day's final-QSO distance to
      /// both that QSO and the section total.
      /// </summary>
      public override void CreateReport() {
        if (reportFinalized) {
          System.Diagnostics.Debug.Assert(false, "Report already finalized");
        } else {
          reportFinalized = true;

          AddReport(this.ReportTitle);

          foreach (SortedDictionary<int, FistsAwardQso> day in days.Values) {
            int count = 0;
            List<FistsAwardQso> qsos = new List<FistsAwardQso>(4);
            // Keys sort as final (negative), then band integers ascending, so inserting each at
            // the front gives highest band first and the final QSO last, which is logging order.
            // For example keys -996, 7, 14, 28 are listed as 28, 14, 7, then the final QSO.
            foreach (FistsAwardQso qso in day.Values) {
              qsos.Insert(0, qso);
            }
            foreach (FistsAwardQso qso in qsos) {
              // The fourth entry is the final QSO; on days with fewer than four entries none is
              // found, so no distance is printed.
              if (++count <= 3) {
                AddReport(string.Format("QSO: {0} {1} {2}\r\n",
                  qso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat),
                  qso.Callsign,
                  qso.Band
                ));
              } else {
                string highestScoringText = string.Empty;
                int points = qso.Distance;
                // Points are added only for the final QSO of the day recorded in
                // HighestScoringDate, and other days show their distance without adding it.
                if (qso.StartTime.Date == this.HighestScoringDate) {
                  highestScoringText = WinterSportsConverter_2019.EventDetails.HighestScoringText;
                  qso.Points += points;
                  this.AddPoints(points);
                }
                AddReport(string.Format("QSO: {0} {1} {2}: Distance/Points: {3}{4}\r\n",
                  qso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat),
                  qso.Callsign,
                  qso.Band,
                  points.ToString("##,###,##0"),
                  highestScoringText
                ));
              }
            }
            // Shown for every day short of a final QSO, including days whose QSOs were all
            // rejected.
            if (qsos.Count < 4) {
              AddReport("------------ No points because there are fewer than 4 QSOs today\r\n");
            }
            AddReport("\r\n");
          }

          // Points stays 0 when no day ever recorded a final QSO, so the section reads "No
          // points".
          if (this.Points == 0) {
            AddReport("No points\r\n\r\n");
          }
        }
      } //CreateReport
    } //EventDetailsSkiJump

    /// <summary>
    /// Each day maps DXCC numbers to QSOs, so each country appears once per day. A day scores one
    /// point per country contacted, counting the first-of-day Austria QSO.
    /// </summary>
    public class EventDetailsAlpineSkiing : EventDetails {
      // https://www.iaru-region1.org/six-skills-contest-rules-revised-for-2013/
      // Single operator alpine skiing: European Alpine countries: Austria, Czech Republic, Germany,
      // Hungary, Italy, Liechtenstein, Slovakia, Slovenia and Switzerland.  The first QSO of the day
      // must be with Austria; the day scores one point per Alpine country contacted

      public SortedDictionary<DateTime, SortedDictionary<int, FistsAwardQso>> days =
        new SortedDictionary<DateTime, SortedDictionary<int, FistsAwardQso>>();

      public EventDetailsAlpineSkiing(EventDetails.TypeOfSection typeOfSection)
        : base("Alpine Skiing", typeOfSection, 15) {
      } //EventDetailsAlpineSkiing
      /// <summary>
      /// Checks for a known DXCC first, then requires Austria as the first accepted QSO of the day;
      /// later QSOs must be new, listed Alpine countries, up to nine entries per day.
      /// </summary>
      public override bool AddQso(FistsAwardQso qso) {
        bool valid = true;

        DateTime day = qso.StartTime.Date;

        SortedDictionary<int, FistsAwardQso> destination;
        if (days.ContainsKey(day)) {
          destination = days[day];
        } else {
          destination = new SortedDictionary<int, FistsAwardQso>();
          days.Add(day, destination);
        }

        // A QSO with no DXCC from the log or the lookup is rejected here before any day rule is
        // applied.
        if (qso.Dxcc < 0) {
          AddError(qso, string.Format("The DXCC is unknown for this QSO"));
          valid = false;
        } else {

          // The best-day tracking below is updated only for later QSOs, so a day holding just the
          // Austria QSO is never picked as the best day and scores nothing.
          if (destination.Count == 0) {
            // This is the first QSO of the day, so the country must be Austria
            if (qso.Dxcc != (int)DxccEntity.AUSTRIA) {
              AddError(qso, string.Format("The first QSO on a day is with {0} instead of Austria", qso.Country));
              valid = false;
            }
            if (valid) {
              destination.Add(qso.Dxcc, qso);
            }
          } else if (destination.Count < 9) {
            // There are not yet 9 QSOs recorded today. 
            if (destination.ContainsKey(qso.Dxcc)) {
              AddError(qso, string.Format("The country {0} has already been contacted today", qso.Country));
              valid = false;
            }
            // Nine countries in total are accepted: Austria first, then the eight listed here in
            // any order.
            if (valid) {
              // Check that this QSO is with one of the other Alpine countries.
              switch ((DxccEntity)qso.Dxcc) {
                case DxccEntity.FEDERAL_REPUBLIC_OF_GERMANY: // FEDERAL REPUBLIC OF GERMANY
                case DxccEntity.HUNGARY: // HUNGARY
                case DxccEntity.ITALY: // ITALY
                case DxccEntity.LIECHTENSTEIN: // LIECHTENSTEIN
                case DxccEntity.SWITZERLAND: // SWITZERLAND
                case DxccEntity.SLOVENIA: // SLOVENIA
                case DxccEntity.CZECH_REPUBLIC: // CZECH REPUBLIC
                case DxccEntity.SLOVAK_REPUBLIC: // SLOVAK REPUBLIC
                  destination.Add(qso.Dxcc, qso);
                  break;
                default:
                  AddError(qso, string.Format("The QSO is with {0}, which is not an Alpine country", qso.Country));
                  valid = false;
                  break;
              }
            }
            if (valid) {
              // The score is the day's country count after this QSO, for example 4 after Austria,
              // Italy, Hungary and Slovenia; a later day needs more countries to take over.
              if (destination.Count > this.HighestScoringPoints) {
                this.HighestScoringQso = qso;
                this.HighestScoringPoints = destination.Count;
                this.HighestScoringDate = qso.StartTime.Date;
              }
            }
          } else {
            // 9 QSOs already claimed today
            AddError(qso, string.Format("No more QSOs can be claimed today because all 9 Alpine countries have been contacted"));
          }
        }

        return valid;
      } //AddQso
      /// <summary>
      /// Reorders each day's QSOs by time, since the day dictionary is keyed by DXCC, then puts the
      /// day's count as points on its last QSO.
      /// </summary>
      public override void CreateReport() {
        // Declared outside the day loop, so the offset keeps rising across days; it only needs to
        // make each key unique.
        int uniqueTimeIncrement = 0;
        if (reportFinalized) {
          System.Diagnostics.Debug.Assert(false, "Report already finalized");
        } else {
          reportFinalized = true;

          AddReport(this.ReportTitle);

          // Iterate over each day.
          foreach (SortedDictionary<int, FistsAwardQso> day in days.Values) {
            // Iterate over each day's QSOs.  Add a millisecond to any duplicate startTime to make it unique

            int count = 0;
            SortedDictionary<DateTime, FistsAwardQso> dailySortedByTime = new SortedDictionary<DateTime, FistsAwardQso>();

            // Create a time-sorted dictionary of qsos of startTime (with unique time added in case two or more
            // QSOs have the exact same time. This will maintain the correct order even if some HC logs have
            // some stop/start times 'before' their preceding start time

            foreach (FistsAwardQso qso in day.Values) {
              // A repeated start time gets a growing millisecond offset, so two QSOs at 10:15 are
              // keyed 10:15:00.000 and 10:15:00.001 and keep their insertion order.
              if (dailySortedByTime.ContainsKey(qso.StartTime)) {
                dailySortedByTime.Add(qso.StartTime.AddMilliseconds(++uniqueTimeIncrement), qso);
              } else {
                dailySortedByTime.Add(qso.StartTime, qso);
              }
            }

            foreach (FistsAwardQso qso in dailySortedByTime.Values) {
              // The last QSO of the day carries the day's points, one per country contacted
              string highestScoringText = string.Empty;
              // Every QSO of the day holds the same count, but only the last one in time prints
              // and may earn it.
              int points = dailySortedByTime.Count;
              if (++count < dailySortedByTime.Count) {
                AddReport(string.Format("QSO: {0} {1} {2}\r\n",
                  qso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat),
                  qso.Callsign,
                  qso.Country
                ));
              } else {
                // Points go to the section only for the day chosen in AddQso; other days still
                // show their count with no marker.
                if (qso.StartTime.Date == this.HighestScoringDate) {
                  highestScoringText = WinterSportsConverter_2019.EventDetails.HighestScoringText;
                  qso.Points += points;
                  this.AddPoints(points);
                }
                AddReport(string.Format("QSO: {0} {1} {2}: Points: {3}{4}\r\n",
                  qso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat),
                  qso.Callsign,
                  qso.Country,
                  points.ToString("##,###,##0"),
                  highestScoringText
                ));
              }
            }

            AddReport("\r\n");
          }

          if (this.Points == 0) {
            AddReport("No points\r\n\r\n");
          }
        }
      } //CreateReport
    } //EventDetailsAlpineSkiing

    /// <summary>
    /// Each day holds a team and one BandDetails per band. Team members join in a five-minute
    /// window on the day's first band, and each later band counts as complete when every team
    /// member is heard within that band's own window. A day with at least three complete bands
    /// scores team size times complete bands.
    /// </summary>
    public class EventDetailsBobsleigh : EventDetails {
      // https://www.iaru-region1.org/six-skills-contest-rules-revised-for-2013/
      // Single operator bobsleigh: number of completed HF bands with all team members on one day,
      // points = number of stations in the team x complete bands, with at least three complete bands.
      // All team members must be FISTS members.

      public SortedDictionary<DateTime, DayDetails> days =
        new SortedDictionary<DateTime, DayDetails>();

      /// <summary>
      /// One band on one day: its join window, the team base callsigns heard on it, and the
      /// accepted QSOs in arrival order.
      /// </summary>
      public class BandDetails {
        private int band = 0;
        private bool firstBand = true;
        /// <summary>
        /// These defaults are always replaced by the constructor, which AddQso calls with the first
        /// QSO's time and that time plus TimeWindowMinutes.
        /// </summary>
        private DateTime netJoinStart = DateTime.MinValue;
        private DateTime netJoinEnd = DateTime.MaxValue;
        /// <summary>
        /// Keyed by base callsign, so different suffixes of one station count once on a band.
        /// </summary>
        public Dictionary<string, Callsign> BaseCallsigns = new Dictionary<string, Callsign>();
        public List<FistsAwardQso> Qsos = new List<FistsAwardQso>(10);
        public BandDetails(int band, bool firstBand, DateTime netJoinStart, DateTime netJoinEnd) {
          this.band = band;
          this.firstBand = firstBand;
          this.netJoinStart = netJoinStart;
          this.netJoinEnd = netJoinEnd;
        }
        public int Band {
          get { return band; }
        }
        public bool FirstBand {
          get { return firstBand; }
        }
        public DateTime NetJoinStart {
          get { return netJoinStart; }
        }
        public DateTime NetJoinEnd {
          get { return netJoinEnd; }
        }
      } //BandDetails

      /// <summary>
      /// The team is only filled from QSOs on the day's first band; Bands is keyed by band integer.
      /// </summary>
      public class DayDetails {
        private DateTime date = DateTime.MinValue;
        /// <summary>
        /// Keyed by base callsign; its count is what every band must reach to be complete.
        /// </summary>
        public SortedList<string, Callsign> Team = new SortedList<string, Callsign>(10);
        public SortedDictionary<int, BandDetails> Bands = new SortedDictionary<int, BandDetails>();
        public DayDetails(DateTime date) {
          this.date = date;
        }
        public DateTime Date {
          get { return date; }
        }
        /// <summary>
        /// A band is complete when its distinct base callsigns equal the team size; since later
        /// bands only admit team members, that means every member was heard.
        /// </summary>
        public bool IsCompleteBand(BandDetails bandDetails) {
          return bandDetails.BaseCallsigns.Count == Team.Count;
        }
        /// <summary>
        /// Returns 0 for an empty team, so a day whose first-band QSOs were all rejected completes
        /// no bands.
        /// </summary>
        private int CompletedBands() {
          int completedBands = 0;
          if (Team.Count > 0) {
            foreach (BandDetails bandDetails in Bands.Values) {
              if (IsCompleteBand(bandDetails)) {
                completedBands++;
              }
            }
          }
          return completedBands;
        }
        public bool IsAtLeastThreeCompleteBands() {
          return CompletedBands() >= 3;
        }
        /// <summary>
        /// For example a team of 4 heard on 80m, 40m and 20m gives 3 × 4 = 12; with only two
        /// complete bands the day scores 0.
        /// </summary>
        public int Points() {
          return IsAtLeastThreeCompleteBands() ? CompletedBands() * Team.Count : 0;
        }
      } //DayDetails

      public EventDetailsBobsleigh(EventDetails.TypeOfSection typeOfSection)
        : base("Bobsleigh", typeOfSection, 20) {
      } //EventDetailsBobsleigh

      /// <summary>
      /// Each band's join window runs from its first QSO to that time plus this many minutes,
      /// inclusive at both ends.
      /// </summary>
      private static int TimeWindowMinutes = 5;
      public override bool AddQso(FistsAwardQso qso) {
        bool valid = true;

        DateTime date = qso.StartTime.Date;

        DayDetails dayDetails = null;
        if (days.ContainsKey(date)) {
          dayDetails = days[date];
        } else {
          dayDetails = new DayDetails(date);
          days.Add(date, dayDetails);
        }

        // The band entry is created from this QSO before any check, so its join window is fixed by
        // the first QSO on that band even when that QSO is then rejected. The first band created
        // on a day becomes the team-forming band.
        BandDetails bandDetails = null;
        if (dayDetails.Bands.ContainsKey(bandToInteger(qso.Band))) {
          bandDetails = dayDetails.Bands[bandToInteger(qso.Band)];
        } else {
          bandDetails = new BandDetails(bandToInteger(qso.Band), dayDetails.Bands.Count == 0, qso.StartTime, qso.StartTime.AddMinutes(TimeWindowMinutes));
          dayDetails.Bands.Add(bandToInteger(qso.Band), bandDetails);
        }

        // Every Bobsleigh QSO must be with a FISTS member with a positive number that passes
        // validateMemberNo.
        if (qso.MemberNo <= 0) {
          AddError(qso, string.Format("{0} is not a FISTS member", qso.Callsign.ToString()));
          valid = false;
        }
        if (valid) {
          string message = null;
          valid = validateMemberNo(qso.StartTime, qso.Callsign, qso.MemberNo, out message);
          if (!valid) {
            AddError(qso, message);
          }
        }

        if (valid) {
          // Claiming THIS QSO - Requirements are
          // 1. First QSO sets Start/End Net time
          // 2. Subsequent Team QSOs must have:
          //    i. callsign part in Team list
          //    ii. be inside the Start/End times

          if (bandDetails.FirstBand) {
            // On the first band a base callsign can join only once; a fresh base callsign inside
            // the window joins the team and is recorded on the band.
            if (dayDetails.Team.ContainsKey(qso.Callsign.BaseCallsign)) {
              AddError(qso, string.Format("{0} has already joined the {1} net today", qso.Callsign.ToString(), qso.Band));
              valid = false;
            } else {
              if (qso.StartTime < bandDetails.NetJoinStart ||
                qso.StartTime > bandDetails.NetJoinEnd) {
                AddError(qso, string.Format("The QSO start time {0} is not within today's {1} net start time period {2} to {3}",
                  qso.StartTime.ToString(WinterSportsConverter_2019.timeFormat),
                  qso.Band,
                  bandDetails.NetJoinStart.ToString(WinterSportsConverter_2019.timeFormat),
                  bandDetails.NetJoinEnd.ToString(WinterSportsConverter_2019.timeFormat)));
                valid = false;
              } else {
                // The team is only added to here, so it is complete once the first band's window
                // has passed.
                dayDetails.Team.Add(qso.Callsign.BaseCallsign, qso.Callsign);
                bandDetails.BaseCallsigns.Add(qso.Callsign.BaseCallsign, qso.Callsign);
                bandDetails.Qsos.Add(qso);
              }
            }
          } else {
            // Later bands accept only base callsigns already on the team, each once per band and
            // inside that band's window.
            if (!dayDetails.Team.ContainsKey(qso.Callsign.BaseCallsign)) {
              AddError(qso, string.Format("{0} is not a team member today", qso.Callsign.ToString()));
              valid = false;
            } else {
              if (bandDetails.BaseCallsigns.ContainsKey(qso.Callsign.BaseCallsign)) {
                AddError(qso, string.Format("{0} has already joined the {1} net on this dasy", qso.Callsign.ToString(), qso.Band));
                valid = false;
              }
              if (valid) {
                if (qso.StartTime < bandDetails.NetJoinStart ||
                  qso.StartTime > bandDetails.NetJoinEnd) {
                  AddError(qso, string.Format("The QSO start time {0} is not within today's {1} net start time period {2} to {3}",
                    qso.StartTime.ToString(WinterSportsConverter_2019.timeFormat),
                    qso.Band,
                    bandDetails.NetJoinStart.ToString(WinterSportsConverter_2019.timeFormat),
                    bandDetails.NetJoinEnd.ToString(WinterSportsConverter_2019.timeFormat)));
                  valid = false;
                }
              }

              if (valid) {
                bandDetails.BaseCallsigns.Add(qso.Callsign.BaseCallsign, qso.Callsign);
                bandDetails.Qsos.Add(qso);
              }
            }
          }
        }

        return valid;
      } //AddQso
      /// <summary>
      /// Finds the best day first, then writes every band's QSOs, notes incomplete bands and days
      /// below three complete bands, and adds only the best day's score to Points.
      /// </summary>
      public override void CreateReport() {
        if (reportFinalized) {
          System.Diagnostics.Debug.Assert(false, "Report already finalized");
        } else {
          reportFinalized = true;

          AddReport(this.ReportTitle);

          // Strictly greater wins, so the earliest of equal-scoring days is chosen; a day scoring
          // 0 can never become the best day.
          DayDetails dayDetailsHighestPoints = null;
          foreach (DayDetails dayDetails in days.Values) {
            int points = dayDetails.Points();
            if (points > this.HighestScoringPoints) {
              this.HighestScoringPoints = points;
              dayDetailsHighestPoints = dayDetails;
            }
          }

          // Days are listed in date order and bands in ascending band integer order, not in the
          // order the bands were worked.
          foreach (DayDetails dayDetails in days.Values) {
            foreach (BandDetails bandDetails in dayDetails.Bands.Values) {
              foreach (FistsAwardQso qso in bandDetails.Qsos) {
                AddReport(string.Format("QSO: {0} {1} {2}\r\n",
                  qso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat),
                  qso.Callsign,
                  qso.Band
                ));
              }
              if (!dayDetails.IsCompleteBand(bandDetails)) {
                AddReport(string.Format("------------ No points for the {0} band net because not all team members joined in today\r\n",
                  integerToBand(bandDetails.Band)));
              }
            }
            // Days below three complete bands show no score line.
            if (!dayDetails.IsAtLeastThreeCompleteBands()) {
              AddReport(string.Format("------------ No points because there were fewer than three completed nets today\r\n"));
            } else {
              string highestScoringText = string.Empty;
              // HighestScoringDate is only set here, after the best day is known, because this
              // section tracks no best day during AddQso.
              if (dayDetails == dayDetailsHighestPoints) {
                this.HighestScoringDate = dayDetails.Date;
                highestScoringText = WinterSportsConverter_2019.EventDetails.HighestScoringText;
                this.AddPoints(dayDetails.Points());
              }
              AddReport(string.Format("------------ {0} points{1}\r\n",
                dayDetails.Points().ToString(),
                highestScoringText
              ));
            }
            AddReport("\r\n");
          }

          if (this.Points == 0) {
            AddReport("No points\r\n\r\n");
          }
        }
      } //CreateReport
    } //EventDetailsBobsleigh

    /// <summary>
    /// Each day maps DXCC numbers to QSOs, and each accepted QSO after the first must follow a
    /// listed route from the previous accepted country. A day scores one point per accepted
    /// country.
    /// </summary>
    public class EventDetailsCrossCountrySkiing : EventDetails {
      // https://www.iaru-region1.org/six-skills-contest-rules-revised-for-2013/
      // Single operator cross country skiing, skiing from country to country along valid routes.
      // The day scores one point per country contacted

      public SortedDictionary<DateTime, SortedDictionary<int, FistsAwardQso>> days =
        new SortedDictionary<DateTime, SortedDictionary<int, FistsAwardQso>>();

      /// <summary>
      /// The last accepted QSO, shared across days; the first QSO of each day replaces it before
      /// any route check uses it.
      /// </summary>
      private FistsAwardQso previousQso = null;

      public EventDetailsCrossCountrySkiing(EventDetails.TypeOfSection typeOfSection)
        : base("Cross Country Skiing", typeOfSection, 3) {
      } //EventDetailsCrossCountrySkiing
      /// <summary>
      /// The first QSO of a day may come from any country that has its own route list; each later
      /// one must be a new DXCC reachable from the previous accepted country.
      /// </summary>
      public override bool AddQso(FistsAwardQso qso) {
        bool valid = true;

        DateTime day = qso.StartTime.Date;

        SortedDictionary<int, FistsAwardQso> destination;
        if (days.ContainsKey(day)) {
          destination = days[day];
        } else {
          destination = new SortedDictionary<int, FistsAwardQso>();
          days.Add(day, destination);
        }

        if (qso.Dxcc < 0) {
          AddError(qso, string.Format("The DXCC is unknown for this QSO"));
          valid = false;
        } else {

          // Checking a country against itself can only give FromInvalid or ToInvalid, since no
          // route list contains its own key; ToInvalid means the start country has routes and is
          // accepted. For example England maps to WSP_UK, which has a list, so it is a valid
          // start.
          if (destination.Count == 0) {
            // This is the first QSO of the day, so any country in the routing table can be the starting point

            EventDetailsCrossCountrySkiing.RoutingTable.RouteValidity validity = EventDetailsCrossCountrySkiing.RoutingTable.CheckRoute((DxccEntity)qso.Dxcc, (DxccEntity)qso.Dxcc);
            if (validity == EventDetailsCrossCountrySkiing.RoutingTable.RouteValidity.FromInvalid) {
              AddError(qso, string.Format("The first QSO on a day is with {0}, which is not a valid starting country", EventDetailsCrossCountrySkiing.RoutingTable.DxccDisplayName((DxccEntity)qso.Dxcc)));
              valid = false;
            }
            // The first QSO counts as one point, so a one-country day can already become the best
            // day here.
            if (valid) {
              destination.Add(qso.Dxcc, qso);
              previousQso = qso;
              if (destination.Count > this.HighestScoringPoints) {
                this.HighestScoringQso = qso;
                this.HighestScoringPoints = destination.Count;
                this.HighestScoringDate = qso.StartTime.Date;
              }
            }

          } else {
            // There are already QSOs recorded today

            if (destination.ContainsKey(qso.Dxcc)) {
              AddError(qso, string.Format("The country {0} has already been contacted today", EventDetailsCrossCountrySkiing.RoutingTable.DxccDisplayName((DxccEntity)qso.Dxcc)));
              valid = false;
            }

            // The duplicate test uses the raw DXCC while routes use compound entities, so England
            // then Scotland are different DXCCs but give a WSP_UK to WSP_UK route, which is
            // ToInvalid.
            if (valid) {
              // Check that the route from the previous country to this one is valid.
              EventDetailsCrossCountrySkiing.RoutingTable.RouteValidity validity = EventDetailsCrossCountrySkiing.RoutingTable.CheckRoute((DxccEntity)previousQso.Dxcc, (DxccEntity)qso.Dxcc);
              // CheckRoute returns FromInvalid only when the previous country has no route list,
              // which cannot happen for a QSO already accepted, so that case is reported as an
              // internal error.
              switch (validity) {
                case EventDetailsCrossCountrySkiing.RoutingTable.RouteValidity.Valid:
                  destination.Add(qso.Dxcc, qso);
                  previousQso = qso;
                  break;
                case EventDetailsCrossCountrySkiing.RoutingTable.RouteValidity.ToInvalid:
                  AddError(qso, string.Format("Skiing from {0} to {1} is not valid", EventDetailsCrossCountrySkiing.RoutingTable.DxccDisplayName((DxccEntity)previousQso.Dxcc), EventDetailsCrossCountrySkiing.RoutingTable.DxccDisplayName((DxccEntity)qso.Dxcc)));
                  valid = false;
                  break;
                case EventDetailsCrossCountrySkiing.RoutingTable.RouteValidity.FromInvalid:
                default:
                  AddError(qso, string.Format("Internal program error: unexpected RouteValidity value of '{0}'", validity.ToString()));
                  valid = false;
                  break;
              }
            }

            // For all QSOs, they must not be to the same DXCC as the previous QSO, and the combination of previous DXCC and current
            // DXCC must be valid under crossCountryRoutingTable

            if (valid) {
              // The score is the day's country count, for example 3 after Belgium, France and
              // Spain; only a strictly higher count moves the best day.
              if (destination.Count > this.HighestScoringPoints) {
                this.HighestScoringQso = qso;
                this.HighestScoringPoints = destination.Count;
                this.HighestScoringDate = qso.StartTime.Date;
              }
            }
          }
        }

        return valid;
      } //AddQso
      /// <summary>
      /// Same layout as AlpineSkiing's report: each day is re-sorted by time and the last QSO
      /// carries the day's country count, which is added to Points only on the best day.
      /// </summary>
      public override void CreateReport() {
        int uniqueTimeIncrement = 0;
        if (reportFinalized) {
          System.Diagnostics.Debug.Assert(false, "Report already finalized");
        } else {
          reportFinalized = true;

          AddReport(this.ReportTitle);

          foreach (SortedDictionary<int, FistsAwardQso> day in days.Values) {
            // Iterate over each day's QSOs.  Add a millisecond to any duplicate startTime to make it unique

            int count = 0;
            SortedDictionary<DateTime, FistsAwardQso> dailySortedByTime = new SortedDictionary<DateTime, FistsAwardQso>();

            // Create a time-sorted dictionary of qsos of startTime (with unique time added in case two or more
            // QSOs have the exact same time. This will maintain the correct order even if some HC logs have
            // some stop/start times 'before' their preceding start time

            foreach (FistsAwardQso qso in day.Values) {
              if (dailySortedByTime.ContainsKey(qso.StartTime)) {
                dailySortedByTime.Add(qso.StartTime.AddMilliseconds(++uniqueTimeIncrement), qso);
              } else {
                dailySortedByTime.Add(qso.StartTime, qso);
              }
            }

            foreach (FistsAwardQso qso in dailySortedByTime.Values) {
              string highestScoringText = string.Empty;
              // On a day with one QSO that QSO is also the last, so it prints with 1 point.
              int points = dailySortedByTime.Count;
              if (++count < dailySortedByTime.Count) {
                AddReport(string.Format("QSO: {0} {1} {2}\r\n",
                  qso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat),
                  qso.Callsign,
                  RoutingTable.DxccDisplayName((DxccEntity)qso.Dxcc)
                ));
              } else {
                if (qso.StartTime.Date == this.HighestScoringDate) {
                  highestScoringText = WinterSportsConverter_2019.EventDetails.HighestScoringText;
                  qso.Points += points;
                  this.AddPoints(points);
                }
                AddReport(string.Format("QSO: {0} {1} {2}: Points: {3}{4}\r\n",
                  qso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat),
                  qso.Callsign,
                  RoutingTable.DxccDisplayName((DxccEntity)qso.Dxcc),
                  points.ToString("##,###,##0"),
                  highestScoringText
                ));
              }
            }

            AddReport("\r\n");
          }

          if (this.Points == 0) {
            AddReport("No points\r\n\r\n");
          }
        }
      } //CreateReport

      /// <summary>
      /// Static routing data, built on first use: compound entities such as WSP_UK and WSP_RUSSIA
      /// stand for several DXCC entities when checking routes.
      /// </summary>
      public class RoutingTable {

        /// <summary>
        /// Members of each compound entity; dxccToCompoundDxcc and compoundDxccToList read these.
        /// </summary>
        private static Dictionary<DxccEntity, DxccEntity> UkDxccList;
        private static Dictionary<DxccEntity, DxccEntity> RussiaDxccList;
        // The Winter Sports XC table uses a funny set of constatns to make the checking of valid/invalid
        // combinations easier.  This dictionary is a table of compound DXCC values (like WSP_UK, WSP_RUSSIA)
        // along with a list of the required from/to combinations
        private static Dictionary<DxccEntity, DxccEntity[]> routingTable;
        /// <summary>
        /// Builds the member lists and the routing table together. routingTable is the test for
        /// having been built, and every public helper calls this first.
        /// </summary>
        private static void initialiseRoutingTable() {
          if (routingTable == null) {
            // United Kingdom (Wspr file) - entry is DXCCs of England, IoM, Jersey, Guernsey, Wales, Scotland
            UkDxccList = new Dictionary<DxccEntity, DxccEntity>();
            UkDxccList.Add(DxccEntity.England, DxccEntity.England);
            UkDxccList.Add(DxccEntity.ISLE_OF_MAN, DxccEntity.ISLE_OF_MAN);
            UkDxccList.Add(DxccEntity.Jersey, DxccEntity.Jersey);
            UkDxccList.Add(DxccEntity.Guernsey, DxccEntity.Guernsey);
            UkDxccList.Add(DxccEntity.Wales, DxccEntity.Wales);
            UkDxccList.Add(DxccEntity.Scotland, DxccEntity.Scotland);
            RussiaDxccList = new Dictionary<DxccEntity, DxccEntity>();
            RussiaDxccList.Add(DxccEntity.EUROPEAN_RUSSIA, DxccEntity.EUROPEAN_RUSSIA);
            RussiaDxccList.Add(DxccEntity.ASIATIC_RUSSIA, DxccEntity.ASIATIC_RUSSIA);

            // Routes are one-way entries: a pair is valid only if the target is in the source's
            // list. Keys use compound entities, so a UK member or Russia must be written as WSP_UK
            // or WSP_RUSSIA here.
            routingTable = new Dictionary<DxccEntity, DxccEntity[]>();
            routingTable.Add(DxccEntity.WSP_UK, new DxccEntity[] {
              DxccEntity.BELGIUM, DxccEntity.DENMARK, DxccEntity.France, DxccEntity.FEDERAL_REPUBLIC_OF_GERMANY,
              DxccEntity.NETHERLANDS, DxccEntity.NORWAY, DxccEntity.Ireland});

            routingTable.Add(DxccEntity.Ireland, new DxccEntity[] {
              DxccEntity.NORTHERN_IRELAND, DxccEntity.WSP_UK});

            routingTable.Add(DxccEntity.BELGIUM, new DxccEntity[] {
              DxccEntity.France, DxccEntity.FEDERAL_REPUBLIC_OF_GERMANY, DxccEntity.LUXEMBOURG,
              DxccEntity.NETHERLANDS});

            routingTable.Add(DxccEntity.DENMARK, new DxccEntity[] {
              DxccEntity.FAROE_IS, DxccEntity.GREENLAND, DxccEntity.Canada, DxccEntity.ICELAND,
              DxccEntity.NORWAY, DxccEntity.POLAND, DxccEntity.SWEDEN, DxccEntity.WSP_UK});

            routingTable.Add(DxccEntity.FEDERAL_REPUBLIC_OF_GERMANY, new DxccEntity[] {
              DxccEntity.DENMARK, DxccEntity.POLAND, DxccEntity.CZECH_REPUBLIC, DxccEntity.SWITZERLAND,
              DxccEntity.France, DxccEntity.BELGIUM, DxccEntity.LUXEMBOURG, DxccEntity.NETHERLANDS});

            routingTable.Add(DxccEntity.NETHERLANDS, new DxccEntity[] {
              DxccEntity.FEDERAL_REPUBLIC_OF_GERMANY, DxccEntity.BELGIUM, DxccEntity.France, DxccEntity.WSP_UK});

            routingTable.Add(DxccEntity.NORWAY, new DxccEntity[] {
              DxccEntity.SWEDEN, DxccEntity.FINLAND, DxccEntity.WSP_RUSSIA});

            routingTable.Add(DxccEntity.France, new DxccEntity[] {
              DxccEntity.BELGIUM, DxccEntity.FEDERAL_REPUBLIC_OF_GERMANY, DxccEntity.ITALY, DxccEntity.NETHERLANDS,
              DxccEntity.SPAIN});

            routingTable.Add(DxccEntity.NORTHERN_IRELAND, new DxccEntity[] {
              DxccEntity.Ireland, DxccEntity.WSP_UK});

            routingTable.Add(DxccEntity.SPAIN, new DxccEntity[] {
              DxccEntity.France, DxccEntity.PORTUGAL});

            routingTable.Add(DxccEntity.AUSTRIA, new DxccEntity[] {
              DxccEntity.CZECH_REPUBLIC, DxccEntity.FEDERAL_REPUBLIC_OF_GERMANY, DxccEntity.HUNGARY, DxccEntity.ITALY, DxccEntity.LIECHTENSTEIN,
              DxccEntity.SLOVAK_REPUBLIC, DxccEntity.SLOVENIA, DxccEntity.SWITZERLAND});

            routingTable.Add(DxccEntity.CZECH_REPUBLIC, new DxccEntity[] {
              DxccEntity.SLOVAK_REPUBLIC, DxccEntity.POLAND, DxccEntity.AUSTRIA, DxccEntity.HUNGARY});

            routingTable.Add(DxccEntity.HUNGARY, new DxccEntity[] {
              DxccEntity.SLOVAK_REPUBLIC, DxccEntity.UKRAINE, DxccEntity.ROMANIA, DxccEntity.SERBIA, DxccEntity.CROATIA, DxccEntity.SLOVENIA,
              DxccEntity.AUSTRIA});

            routingTable.Add(DxccEntity.ITALY, new DxccEntity[] {
              DxccEntity.France, DxccEntity.SWITZERLAND, DxccEntity.AUSTRIA, DxccEntity.SLOVENIA, DxccEntity.SAN_MARINO, DxccEntity.VATICAN});

            routingTable.Add(DxccEntity.LIECHTENSTEIN, new DxccEntity[] {
              DxccEntity.AUSTRIA, DxccEntity.SWITZERLAND});

            routingTable.Add(DxccEntity.SLOVAK_REPUBLIC, new DxccEntity[] {
              DxccEntity.FEDERAL_REPUBLIC_OF_GERMANY, DxccEntity.CZECH_REPUBLIC, DxccEntity.UKRAINE, DxccEntity.BELARUS, DxccEntity.LITHUANIA,
              DxccEntity.POLAND});

            routingTable.Add(DxccEntity.SLOVENIA, new DxccEntity[] {
              DxccEntity.AUSTRIA, DxccEntity.CROATIA, DxccEntity.HUNGARY, DxccEntity.ITALY});

            routingTable.Add(DxccEntity.WSP_RUSSIA, new DxccEntity[] {
              DxccEntity.NORWAY, DxccEntity.FINLAND, DxccEntity.ESTONIA, DxccEntity.LATVIA, DxccEntity.LITHUANIA,
              DxccEntity.POLAND, DxccEntity.BELARUS, DxccEntity.UKRAINE, DxccEntity.GEORGIA, DxccEntity.AZERBAIJAN,
              DxccEntity.KAZAKHSTAN, DxccEntity.MONGOLIA, DxccEntity.DEMOCRATIC_PEOPLES_REP_OF_KOREA, DxccEntity.China});

            routingTable.Add(DxccEntity.LATVIA, new DxccEntity[] {
              DxccEntity.WSP_RUSSIA, DxccEntity.BELARUS, DxccEntity.ESTONIA, DxccEntity.LITHUANIA});

            routingTable.Add(DxccEntity.LITHUANIA, new DxccEntity[] {
              DxccEntity.BELARUS, DxccEntity.LATVIA, DxccEntity.POLAND, DxccEntity.WSP_RUSSIA});

            routingTable.Add(DxccEntity.POLAND, new DxccEntity[] {
              DxccEntity.FEDERAL_REPUBLIC_OF_GERMANY, DxccEntity.CZECH_REPUBLIC, DxccEntity.SLOVAK_REPUBLIC,
              DxccEntity.UKRAINE, DxccEntity.BELARUS, DxccEntity.LITHUANIA, DxccEntity.WSP_RUSSIA});

            routingTable.Add(DxccEntity.ESTONIA, new DxccEntity[] {
              DxccEntity.LATVIA, DxccEntity.WSP_RUSSIA});

            routingTable.Add(DxccEntity.BELARUS, new DxccEntity[] {
              DxccEntity.LATVIA, DxccEntity.LITHUANIA, DxccEntity.POLAND, DxccEntity.WSP_RUSSIA, DxccEntity.UKRAINE});

            // Scan for any destinations that have the same value as the 'from' country.  That's not allowed

            foreach (DxccEntity fromDxcc in routingTable.Keys) {
              // Debug-only check that no country lists itself; the first-QSO test in AddQso relies
              // on this to tell a valid start from an invalid one.
              foreach (DxccEntity toDxcc in routingTable[fromDxcc]) {
                if (toDxcc == fromDxcc) {
                  System.Diagnostics.Debug.Assert(false, "Winter Sports routing table entry for " + fromDxcc.ToString() + " contains the 'from' DXCC");
                }
              }
            }
          }
        } //initialiseRoutingTable

        /// <summary>
        /// Folds any UK member (England, Isle of Man, Jersey, Guernsey, Wales, Scotland) into
        /// WSP_UK and either Russia into WSP_RUSSIA; other entities pass through unchanged.
        /// </summary>
        public static DxccEntity dxccToCompoundDxcc(DxccEntity dxcc) {
          DxccEntity compoundDxcc;
          initialiseRoutingTable();
          if (UkDxccList.ContainsKey(dxcc)) {
            compoundDxcc = DxccEntity.WSP_UK;
          } else if (RussiaDxccList.ContainsKey(dxcc)) {
            compoundDxcc = DxccEntity.WSP_RUSSIA;
          } else {
            compoundDxcc = dxcc;
          }

          return compoundDxcc;
        } //dxccToCompoundDxcc

        /// <summary>
        /// For a compound entity the shared static dictionary is returned, so callers that change
        /// it change the table for every later call; any other entity gets a new one-entry
        /// dictionary.
        /// </summary>
        public static Dictionary<DxccEntity, DxccEntity> compoundDxccToList(DxccEntity compoundDxcc) {
          Dictionary<DxccEntity, DxccEntity> list;

          initialiseRoutingTable();
          switch (compoundDxcc) {
            case DxccEntity.WSP_UK: list = UkDxccList; break;
            case DxccEntity.WSP_RUSSIA: list = RussiaDxccList; break;
            default:
              list = new Dictionary<DxccEntity, DxccEntity>();
              list.Add(compoundDxcc, compoundDxcc);
              break;
          }

          return list;
        } //compoundDxccToList

        /// <summary>
        /// FromInvalid means the source has no route list, and ToInvalid means it has one that does
        /// not contain the target.
        /// </summary>
        public enum RouteValidity {
          Valid = 0,
          FromInvalid = 1,
          ToInvalid = 2
        }

        /// <summary>
        /// Both ends are folded to compound entities before lookup, so England to Ireland is
        /// checked as WSP_UK to Ireland, which is listed, and is Valid.
        /// </summary>
        public static RouteValidity CheckRoute(DxccEntity from, DxccEntity to) {
          RouteValidity status = RouteValidity.Valid;

          initialiseRoutingTable();

          DxccEntity webSkDxccFrom = dxccToCompoundDxcc(from);
          DxccEntity webSkDxccTo = dxccToCompoundDxcc(to);

          // Cheesy way to prevent the original from/to values being used afterwards

          from = (DxccEntity)7654321;
          to = (DxccEntity)7654321;

          // From is first parameter
          if (!routingTable.ContainsKey(webSkDxccFrom)) {
            status = RouteValidity.FromInvalid;
          } else {
            bool found = false;
            // Linear search of the source's list; the lists hold at most fourteen entries.
            DxccEntity[] foundValues = routingTable[webSkDxccFrom];
            foreach (DxccEntity value in foundValues) {
              if (webSkDxccTo == value) {
                found = true;
                break;
              }
            }
            if (!found) {
              status = RouteValidity.ToInvalid;
            } else {
              status = RouteValidity.Valid;
            }
          }

          return status;
        } //CheckRoute

        /// <summary>
        /// Shows the compound name, so any UK member displays as the same name.
        /// </summary>
        public static String DxccDisplayName(DxccEntity dxcc) {
          DxccEntity compoundDxcc = dxccToCompoundDxcc(dxcc);
          // Removes the WSP_ prefix and turns underscores into spaces, then capitalizes only the
          // first letter of each word. For example FEDERAL_REPUBLIC_OF_GERMANY becomes "Federal
          // Republic Of Germany" and WSP_UK becomes "Uk".
          string compoundDxccName = compoundDxcc.ToString().Replace("WSP_", "").Replace("_", " ");
          string[] parts = compoundDxccName.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
          StringBuilder sb = new StringBuilder(64);
          foreach (string part in parts) {
            sb.Append(Char.ToUpper(part[0])).Append(part.Length > 1 ? part.Substring(1).ToLower() : string.Empty).Append(' ');
          }
          // Drops the trailing space left after the last word.
          if (sb[sb.Length - 1] == ' ') {
            sb.Length = sb.Length - 1;
          }
          return sb.ToString();
        } //DxccDisplayName
      } //RoutingTable
    } //EventDetailsCrossCountrySkiing

    /// <summary>
    /// Each day maps band integers to QSOs, so each band counts once per day. The day's score
    /// depends on how many bands were worked and how many minutes separate the first and last QSO.
    /// </summary>
    public class EventDetailsSpeedSkating : EventDetails {
      // https://www.iaru-region1.org/six-skills-contest-rules-revised-for-2013/
      // Single operator speed skating.  Each day, one QSO per HF band.  If the first QSO is with a member,
      // all QSOs must be with members; otherwise all QSOs must be with the same callsign.

      public SortedDictionary<DateTime, SortedDictionary<int, FistsAwardQso>> days =
        new SortedDictionary<DateTime, SortedDictionary<int, FistsAwardQso>>();

      public EventDetailsSpeedSkating(EventDetails.TypeOfSection typeOfSection)
        : base("Speed Skating", typeOfSection, 12) {
      } //EventDetailsSpeedSkating

      /// <summary>
      /// Points are 10,000,000 × bands ÷ minutes from first to last QSO, truncated. For example 3
      /// bands over 30 minutes gives 1,000,000, and the same 3 bands over 60 minutes gives 500,000.
      /// </summary>
      private static int calculateDayPoints(int bandCount, FistsAwardQso firstQso, FistsAwardQso lastQso) {
        TimeSpan ts = lastQso.StartTime - firstQso.StartTime;
        int points = (int)(1e7 * bandCount / ts.TotalMinutes);

        return points;
      } //calculateDayPoints

      /// <summary>
      /// The first QSO of a day is stored without any check; each later one needs an unused band, a
      /// start time different from the latest so far, and a match with the first QSO's rule.
      /// </summary>
      public override bool AddQso(FistsAwardQso qso) {
        bool valid = true;

        int bandFreqInt = bandToInteger(qso.Band);
        DateTime day = qso.StartTime.Date;

        SortedDictionary<int, FistsAwardQso> destination;
        if (days.ContainsKey(day)) {
          destination = days[day];
        } else {
          destination = new SortedDictionary<int, FistsAwardQso>();
          days.Add(day, destination);
        }

        // The day is re-sorted by time because its dictionary order is by band.
        if (destination.Count >= 1) {
          // Have Some QSOs already recorded today
          List<FistsAwardQso> sorted = sortQsosByStartTime(destination);
          FistsAwardQso firstQso = sorted[0];
          FistsAwardQso lastQso = sorted[sorted.Count - 1];

          // Whether the first QSO was with a member decides the rule for the rest of the day: all
          // members, or all the same base callsign.
          bool firstQsoIsMember = firstQso.MemberNo > 0;

          if (destination.ContainsKey(bandFreqInt)) {
            // This band is already claimed
            FistsAwardQso existing = destination[bandFreqInt];
            AddError(qso, string.Format("The band {0} has already been claimed in a previous QSO ({1} {2})", qso.Band, existing.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat), existing.Callsign.ToString()));
            valid = false;
          }

          // Rows arrive in ascending time with seconds removed, so an equal time here means the
          // same minute as the latest QSO. Rejecting it keeps the span from being zero for a
          // two-QSO day.
          if (valid) {
            // Check that the last QSO was not at the same time as this one!
            if (qso.StartTime == lastQso.StartTime) {
              AddError(qso, string.Format("The QSO start time cannot be the same time as the previous QSO today ({0} {1})", lastQso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat), lastQso.Callsign.ToString()));
              valid = false;
            }
          }

          if (valid) {
            // After a member first QSO, this QSO's number must pass validateMemberNo and be
            // positive.
            if (firstQsoIsMember) {
              if (valid) {
                // Validate that this QSO is also with a member
                string message = null;
                valid = validateMemberNo(qso.StartTime, qso.Callsign, qso.MemberNo, out message);
                if (!valid) {
                  AddError(qso, message);
                }
              }
              if (valid) {
                if (qso.MemberNo <= 0) {
                  AddError(qso, string.Format("{0} is not a FISTS member (the first QSO today ({1} {2}) was with a member, so all QSOs must be with members)", qso.Callsign.ToString(), firstQso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat), firstQso.Callsign.ToString()));
                  valid = false;
                }
              }
            } else {
              // Validate that this QSO is to the same callsign as the previous ones
              if (qso.Callsign.BaseCallsign != firstQso.Callsign.BaseCallsign) {
                AddError(qso, string.Format("{0} is not the same callsign as the previous QSO(s) today (the first QSO today was with a non-member ({1} {2}), so all QSOs must be with {2})", qso.Callsign.ToString(), firstQso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat), firstQso.Callsign.ToString()));
                valid = false;
              }
            }
          }
        }

        // The running score assumes this QSO is the day's latest, which holds for rows read in
        // ascending time; CreateReport recomputes each day from its sorted QSOs anyway.
        if (valid) {
          destination.Add(bandFreqInt, qso);
          // Now we have two or more QSOs today, we can calculate the points
          if (destination.Count >= 2) {
            List<FistsAwardQso> sorted = sortQsosByStartTime(destination);
            int points = calculateDayPoints(sorted.Count, sorted[0], qso);
            if (points > this.HighestScoringPoints) {
              this.HighestScoringQso = qso;
              this.HighestScoringPoints = points;
              this.HighestScoringDate = qso.StartTime.Date;
            }
          }
        } //if

        return valid;
      } //AddQso
      /// <summary>
      /// Recomputes every day's score from its sorted QSOs, picks the best day again, then writes
      /// each day and adds the best day's score to Points.
      /// </summary>
      public override void CreateReport() {
        if (reportFinalized) {
          System.Diagnostics.Debug.Assert(false, "Report already finalized");
        } else {
          reportFinalized = true;

          AddReport(this.ReportTitle);

          // The highest scoring day is chosen from each day's final score.
          this.HighestScoringPoints = 0;
          // The values from AddQso are cleared so that the best day is chosen only from the
          // recomputed totals; the earliest of equal days is kept.
          this.HighestScoringDate = DateTime.MinValue;
          foreach (SortedDictionary<int, FistsAwardQso> day in days.Values) {
            if (day.Count >= 2) {
              List<FistsAwardQso> daySorted = sortQsosByStartTime(day);
              int dayPoints = calculateDayPoints(daySorted.Count, daySorted[0], daySorted[daySorted.Count - 1]);
              if (dayPoints > this.HighestScoringPoints) {
                this.HighestScoringQso = daySorted[daySorted.Count - 1];
                this.HighestScoringPoints = dayPoints;
                this.HighestScoringDate = daySorted[daySorted.Count - 1].StartTime.Date;
              }
            }
          }

          // The last QSO of each day carries that day's score; for a one-QSO day it is also the
          // first, so it prints with zero points.
          foreach (SortedDictionary<int, FistsAwardQso> day in days.Values) {
            int count = 0;
            List<FistsAwardQso> sorted = sortQsosByStartTime(day);
            foreach (FistsAwardQso qso in sorted) {
              if (++count < sorted.Count) {
                AddReport(string.Format("QSO: {0} {1} {2}\r\n",
                  qso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat),
                  qso.Callsign,
                  qso.Band
                ));
              } else if (sorted.Count == 1) {
                AddReport(string.Format("QSO: {0} {1} {2}: Points: 0 - there must be at least 2 QSOs\r\n",
                  qso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat),
                  qso.Callsign,
                  qso.Band
                ));
              } else {
                // The same formula as in the best-day pass, so the best day's printed score equals
                // what is added to Points.
                int points = calculateDayPoints(sorted.Count, sorted[0], sorted[sorted.Count - 1]);
                string highestScoringText = string.Empty;
                if (qso.StartTime.Date == this.HighestScoringDate) {
                  highestScoringText = WinterSportsConverter_2019.EventDetails.HighestScoringText;
                  qso.Points += points;
                  this.AddPoints(points);
                }
                AddReport(string.Format("QSO: {0} {1} {2}: Points: {3}{4}\r\n",
                  qso.StartTime.ToString(WinterSportsConverter_2019.dateTimeFormat),
                  qso.Callsign,
                  qso.Band,
                  points.ToString("##,###,##0"),
                  highestScoringText
                ));
              }
            }

            AddReport("\r\n");
          }

          if (this.Points == 0) {
            AddReport("No points\r\n\r\n");
          }
        }
      } //CreateReport
    } //EventDetailsSpeedSkating
  } //WinterSportsConverter_2019
} //QuavaVan.FistsActivities
