using static QuavaVan.ActivityCore;
using System;
using System.Collections.Generic;
using System.Data;

namespace QuavaVan {
  internal class EucwSnakesAndLaddersConverter_2025 : FistsActivities.EucwSnakesAndLaddersConverter {
    /// <summary>
    /// Details of the exchange requirements
    /// </summary>
    private FistsActivity.ExchangeDetails exchange;
    private TransmittedCallsignList myCalls;

    public override void Convert(Callsign entrantCallsign,
                            LogbookDataSet.LOGBOOKDataTable tbl,
                            MessageReporting reporter,
                            int monthNumber,
                            int monthNumberNext,
                            string monthName,
                            int yearNumber,
                            int yearNumberNext,
                            bool includeYearInDates,
                            FistsActivity activity,
                            out FistsActivityResultSet results) {
      System.DateTime start, end, lastEntryDate;

      myCalls = new TransmittedCallsignList(entrantCallsign);

      // Get the first session
      List<ActivitySession> activitySessionsForMonth = activity.GetActivitySessionsForMonth(monthNumber);
      // With no session in the month, a placeholder result set is returned and no records are
      // read.
      if (activitySessionsForMonth.Count == 0) {
        results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                                activity.Title,
                                string.Empty,
                                "There is no " + activity.Title + " in " + monthName + " " + yearNumber.ToString(),
                                0,
                                0);
        reporter.ReportMessage(string.Concat("There are no details available for ", activity.Title, " in ", monthName, " ", yearNumber.ToString()));
        return;
      }
      // Only the first session of the month bounds the row filter.
      start = activitySessionsForMonth[0].Start;
      end = activitySessionsForMonth[0].End;
      // Get the last entry date, which is at the end of the last session
      lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);

      // Static, so it is built on the first call only and shared by every instance. Each entry
      // gives the lower and upper edge, in MHz, of the band's dedicated segment.
      if (highScoringFreqs == null) {
        highScoringFreqs = new Dictionary<string, HighScoringFreqPair>() {
          {"160m", new HighScoringFreqPair("160m", 1.828, 1.838) },
          {"80m", new HighScoringFreqPair("80m", 3.560, 3.570) },
          {"40m", new HighScoringFreqPair("40m", 7.030, 7.040) },
          {"30m", new HighScoringFreqPair("30m", 10.120, 10.130) },
          {"20m", new HighScoringFreqPair("20m", 14.060, 14.070) },
          {"17m", new HighScoringFreqPair("17m", 18.085, 18.095) },
          {"15m", new HighScoringFreqPair("15m", 21.060, 21.070) },
          {"12m", new HighScoringFreqPair("12m", 24.905, 24.915) },
          {"10m", new HighScoringFreqPair("10m", 28.060, 28.070) },
          {"6m", new HighScoringFreqPair("6m", 50.090, 50.100) },
          {"2m", new HighScoringFreqPair("2m", 144.100, 144.110) }
        };
      }

      reporter.Title = "Report on " + activity.Title;

      // The request for a single callsign distribution export can give us a table of QSOs which have not been selected by
      //  date.

      exchange = activity.Exchange;

      DataView dataView;
      string rowFilter;

      if (tbl != null) {

        // A) Data is supplied in a log book dataset and needs to be selected
        rowFilter = activity.GetRowFilter2015(start, end, false);

        // We sort by start time (could've used end time...)
        string sort = "COL_TIME_ON ASC";

        // Ascending start time makes records reach ConvertRecord, and so the repeat test, in the
        // order they were made.
        dataView = new DataView(tbl, rowFilter, sort, DataViewRowState.CurrentRows);
        foreach (DataRowView dataRow in dataView) {
          LogbookDataSet.LOGBOOKRow myRow = (LogbookDataSet.LOGBOOKRow)dataRow.Row;
          Utilities.RemoveNulls(myRow);

          DateTime startTime = myRow.COL_TIME_ON;
          DateTime endTime = myRow.COL_TIME_OFF;
          Callsign callsign = Callsign.GetCallsign(myRow.COL_CALL);
          string name = myRow.COL_NAME.Trim();
          string qth = myRow.COL_QTH;
          string gridSquare = myRow.COL_GRIDSQUARE;
          string band = myRow.COL_BAND;
          double freq = myRow.COL_FREQ;
          string rstSent = myRow.COL_RST_SENT;
          string rstRcvd = myRow.COL_RST_RCVD;
          bool qsoComplete = Utilities.GetQsoComplete(myRow.COL_QSO_COMPLETE);
          string operater = myRow.COL_OPERATOR;
          string stationCallsign = myRow.COL_STATION_CALLSIGN;
          string ownerCallsign = myRow.COL_OWNER_CALLSIGN;
          int srx = myRow.COL_SRX;
          int stx = myRow.COL_STX;
          string propMode = myRow.COL_PROP_MODE;
          string comment = Utilities.CombineCommentFields(myRow);
          int dxcc = myRow.COL_DXCC;

          ConvertRecord(startTime, endTime, callsign, name, qth, gridSquare, band, freq, rstSent, rstRcvd, dxcc, qsoComplete, operater, ownerCallsign, stationCallsign, srx, stx, propMode, comment, reporter);
        }
      } else {
        results = null;
        throw new ApplicationException("EucwSnakesAndLaddersConverter.Convert: No data table supplied");
      }

      // Need to generate the results object
      results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                                activity.Title + ' ' + monthName + ' ' + yearNumber.ToString(),
                                string.Format("{0} {1}", monthName, yearNumber.ToString()),
                                activity.EntryUrl,
                                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                new DateTime(yearNumber, monthNumber, 1),
                                myCalls);
      results.LastEntryDate = lastEntryDate;
      results.Results.Add(new FistsActivityResult(qsoList));

      // The no-contacts text is reported only when nothing was accepted and nothing else was
      // reported, so it never hides a rejection message. An empty text is skipped.
      if (qsoList.Count > 0 || reporter.HasMessages) {
        reporter.CombineMessages(false);
      } else {
        // Report something!
        string text = activity.NoQsosFoundText(yearNumber, monthNumber);
        if (!string.IsNullOrEmpty(text)) {
          reporter.ReportMessage(text);
        }
      }
    }

    private Utilities utils = new Utilities();

    /// <summary>
    /// Individual QSO list
    /// </summary>
    private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

    /// <summary>
    /// List of locators operated from.  We need this so we can report whenever someone operates from
    /// more than one locator.
    /// </summary>
    private Dictionary<string, FistsAwardQso> highScoringLocators = new Dictionary<string, FistsAwardQso>(64);
    private Dictionary<string, FistsAwardQso> lowScoringLocators = new Dictionary<string, FistsAwardQso>(64);

    /// <summary>
    /// Band name with the lower and upper edge, in MHz, of its dedicated CW segment.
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
    private static Dictionary<string, HighScoringFreqPair> highScoringFreqs;

    /// <summary>
    /// Process one QSO record, determining what type of QSO it is and adding it to the list
    /// </summary>
    /// <param name="startTime">Start time of the QSO</param>
    /// <param name="endTime">End time of the QSO</param>
    /// <param name="callsign">Callsign, taken from the log</param>
    /// <param name="name">Name</param>
    /// <param name="qth">QTH</param>
    /// <param name="gridSquare">Grid square</param>
    /// <param name="band"></param>
    /// <param name="freq" />
    /// <param name="rstSent">RST sent</param>
    /// <param name="rstRcvd">RST received</param>
    /// <param name="qsoComplete"></param>
    /// <param name="operater">Operator callsign (should be the same as the Callsign... I think)</param>
    /// <param name="stationCallsign">Station callsign (should be the same as the Callsign... I think)</param>
    /// <param name="ownerCallsign"> </param>
    /// <param name="srx"></param>
    /// <param name="stx"></param>
    /// <param name="propMode"></param>
    /// <param name="comment"></param>
    /// <param name="reporter">Error messages</param>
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
                              string propMode,
                              string comment,
                              MessageReporting reporter) {
      // Parsed up front, but used only to fill an empty name, QTH or locator.
      QsoCommentValues commentValues = new QsoCommentValues(comment, false);
      bool invalid;

      // The out parameter overwrites invalid, so this call must come before anything else sets it;
      // the other conditions are then ORed onto the exclude flag.
      Utilities.ExtractEucwSnakesAndLaddersExcludeFromComment(comment, out invalid);
      invalid = invalid ||
                (!qsoComplete) ||
                (!Utilities.IsAcceptablePropMode(propMode)) ||
                callsign.IsCallsignCQ;
      if (!invalid) {
        // Some QSOs have no name, QTH or locator.  Attempt to get that from the comment
        if (name.Length == 0) {
          name = commentValues.Name;
        }
        if (qth.Length == 0) {
          qth = commentValues.Qth;
        }
        if (gridSquare.Length == 0) {
          gridSquare = commentValues.Locator;
        }
        // Need to know if the grid corner is 4-character or 6-character.  Truncate to 4 for now.
        if (gridSquare.Length > 4) {
          // Example: IO91wm is kept as IO91, and the shortened value is what the exchange check
          // and the stored QSO see.
          gridSquare = gridSquare.Substring(0, 4);
        }
        // Attempt to fix up the dxcc if necessary
        if (dxcc < 0) {
          // A negative dxcc means the country is unknown. The lookup is given the start time, so
          // its result can depend on the date of the contact.
          dxcc = callsign.GetDxcc(startTime);
        }
        if (dxcc < 0) {
          reporter.AddGeneral(startTime, callsign, "QSO ignored: Unable to determine the country");
          invalid = true;
        }
        // Is the QSO with someone outside of Europe?
        if (!FistsActivities.EucwDxccEntities.IsEuropean(dxcc, callsign.ToString())) {
          invalid = true;
        }
      }
      if (!invalid) {
        // Get the band from the frequency, if necessary
        if (freq == 0.0) {
          // A zero frequency is replaced by one derived from the logged band, so a log holding
          // only the band can still be checked.
          freq = Utilities.AdifBandToFrequency(band);
        }

        // Fix up the band.  The logger's band and frequencies do not always agree.
        string msg;
        // band is passed by ref and may be rewritten to agree with freq; every later lookup in
        // highScoringFreqs uses the rewritten value.
        if (!Utilities.ValidateBandWithMessage(freq, ref band, out msg)) {
          reporter.AddGeneral(startTime, callsign, "QSO ignored: " + msg);
          invalid = true;
        }

        // Is the QSO in the dedicated frequency range?
        if (!invalid) {
          // NOTE: Band is updated by the ValidateBandWithMessage, so we can just use it.
          if (!highScoringFreqs.ContainsKey(band)) {
            reporter.AddGeneral(startTime, callsign,
                                string.Format("QSO ignored: Band '{0}' has no dedicated CW section", band));
            invalid = true;
          } else if (freq > highScoringFreqs[band].highFreq) {
            reporter.AddGeneral(startTime, callsign,
                                string.Format("QSO ignored: Frequency '{0} MHz' is above the dedicated CW section upper frequency '{1} MHz' for band '{2}'",
                                              freq.ToString(),
                                              highScoringFreqs[band].highFreq.ToString("0.000"),
                                              band)
                                );
            invalid = true;
          }
        }

        // Is the exchange OK?
        if (!invalid) {
          // Check the exchanges.
          // Note that we pass the log datasets side 2 sent and side 2 received values as the received and sent parameters
          // here.  This use of the ADIF spec is mentioned towards the end of the "usage" section on page 5 which currently
          // reads:
          //   Notes:
          //   - serial numbers, SRX and STX are handled with numbers but converted to string representation. Consider it
          //     a special exception for SRX/STX only with no need to propagate to other fields.
          string errormsg = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, gridSquare, String.Empty);

          if (errormsg.Length != 0) {
            invalid = true;
            reporter.AddGeneral(startTime, callsign, "QSO ignored: " + errormsg);
          }
        }

        // QSO time must be 5 minutes or more
        if (!invalid) {
          // Some EUCW S&L logs have zero time on/off values because time zone problems create negative durations.  They
          // usually add the time in the comment field, so try to use that value.  Only decode it if the 
          // times are the same.
          if (startTime == endTime) {
            TimeSpan commentEndTimeSpan;
            Utilities.ExtractEucwSnakesAndLaddersTimeOffFromComment(comment, out commentEndTimeSpan);
            // If we got something better from the comment field, use it.  Make sure we
            // wrap to the next day if necessary.
            if (commentEndTimeSpan < TimeSpan.MaxValue) {
              // The comment holds only a time of day, so it is placed on the start date, and a
              // result earlier than the start means the contact crossed midnight. Example: start
              // 23:58 with time off 00:05 gives 00:05 the same day, which is earlier, so a day is
              // added, making 7 minutes.
              endTime = startTime.Date.Add(commentEndTimeSpan);
              if (endTime < startTime) {
                endTime = endTime.AddDays(1.0);
              }
            }
          }
          // Strip the seconds to prevent:
          //   1) 5 minute time checks failing if one series starts at 12:01:17 and the next at 12:06:17.  Sounds daft, but
          //      it happened!
          //   2) Accidental duplicate contact detection if the times are for example 12:07:35 and 12:07:21
          // Needs to be done here as some data may come only from the comment field, avoiding the strip in GetRecordFromString.
          startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
          endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

          TimeSpan durationTest = new TimeSpan(0, 5, 0);
          // A time off earlier than the time on gives a negative duration, which also fails here.
          if ((endTime - startTime) < durationTest) {
            reporter.AddGeneral(startTime, callsign, "QSO ignored: QSO is shorter than 5 minutes");
            invalid = true;
          }
          // Over 12 hours is only a note; invalid is left unchanged and the contact is kept.
          if ((endTime - startTime).TotalHours > 12.0) {
            reporter.AddGeneral(startTime, callsign, "Comment: The QSO appears to have lasted more than 12 hours");
          }
        }
        if (!invalid) {
          // Only an exact 10.0 is replaced. This happens after the band and segment checks, and
          // the replaced value is what is stored and compared with lowFreq below.
          if (freq == 10.0) {
            freq = 10.1;
          }

          // Add to the list
          FistsAwardQso qso = new FistsAwardQso(
                                  callsign,
                                  startTime,
                                  endTime,
                                  new TimeSpan(0, 0, 0),
                                  band,
                                  freq,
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
                                  String.Empty,
                                  String.Empty,
                                  stationCallsign,
                                  operater,
                                  ownerCallsign,
                                  gridSquare,
                                  String.Empty,
                                  0,
                                  null
                          );

          // Frequencies from lowFreq upward score as high; anything above highFreq was already
          // rejected, so the dedicated segment runs from lowFreq to highFreq inclusive. For 20m,
          // 14.065 MHz scores 3, 14.050 MHz scores 1 and 14.075 MHz never reaches this line.
          bool highScoringFreq = (freq >= highScoringFreqs[band].lowFreq);

          // Check for duplicates
          int points;
          // The repeat test comes before the frequency test, so a repeat inside the dedicated
          // segment still scores 0.
          if (utils.WorkedCallsignOrMemberMaxOncePerDay2022(callsign, -1, startTime)) {
            points = 0;
            qso.Explain = "Duplicate QSO";
          } else if (highScoringFreq) {
            points = 3;
            qso.Explain = "QSO on high-scoring frequency";
          } else {
            points = 1;
            qso.Explain = "QSO on low-scoring frequency";
          }
          qso.Points = points;

          // The EUCW Snakes and Ladders competition is non adjudicated - all QSOs have to be transmitted regardless of the points
          // awarded.  duplicate QSO, strange frequencies, whatever - it all has to be transmitted.
          myCalls.AddCallsign(qso);
          qsoList.Add(qso);
        }
      }
    }
  }
}
