/*
 * Scores one month's log for an activity whose exchange is checked from the name alone and whose
 * points grow with optional extras. Convert filters the logbook table to the first session's dates
 * and walks the rows in time order. It hands each row's fields to ConvertRecord, which runs the
 * skip checks, reports problems through the MessageReporting object and appends each surviving QSO
 * to qsoList and myCalls. Convert then wraps qsoList in a single FistsActivityResult. The instance
 * fields carry state between the two methods, so ConvertRecord relies on Convert having set
 * exchange and myCalls first.
 */
namespace QuavaVan.FistsActivities
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    class DotDotDashConverter
    {
        /// <summary>
        /// Set by Convert from activity.Exchange and read by ConvertRecord when validating each
        /// QSO's name.
        /// </summary>
        FistsActivity.ExchangeDetails exchange;
        /// <summary>
        /// Created afresh in Convert for the entrant; ConvertRecord adds every accepted QSO to it,
        /// and it is handed to the result set.
        /// </summary>
        ActivityCore.TransmittedCallsignList myCalls;
        Utilities utils = new Utilities();
        /// <summary>
        /// Holds accepted QSOs for the lifetime of this instance; nothing here clears it, so a
        /// result holds every QSO added since the object was created.
        /// </summary>
        List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

        public void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, FistsActivity activity, out FistsActivityResultSet results)
        {
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            // Only the first session is read; its last entry date and its start and end bounds
            // drive the whole month's result.
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

            //! Get data ranges from the sessions
            DateTime sessionStart = activity.Sessions[0].Start;
            DateTime sessionEnd = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;
 
            if (tbl != null)
            {
                // The 2015-style filter limits rows to the first session's window, and the sort by
                // COL_TIME_ON makes the once-per-day check in ConvertRecord meet each day's QSOs
                // earliest first.
                string rowFilter = activity.GetRowFilter2015(sessionStart, sessionEnd, true);

                string sortOrder = "COL_TIME_ON ASC";
                DataView dv = new DataView(tbl, rowFilter, sortOrder, DataViewRowState.CurrentRows);

                foreach (DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;
                    // Called before any column is read, because typed-row properties throw on
                    // DBNull values.
                    Utilities.RemoveNulls(row);

                    DateTime dtQso = row.COL_TIME_ON;
                    Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
                    string qthName = row.COL_NAME.Trim();

                    string band = row.COL_BAND;
                    double freq = row.COL_FREQ;
                    double rxPwr = row.COL_RX_PWR;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);

                    string operater = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
                    string comment = Utilities.CombineCommentFields(row);
                    ConvertRecord(dtQso, callsign, qthName, band, freq, rxPwr, qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo, comment, reporter);
                }
            }
            else
            {
                results = null;
                // A null table is treated as an error rather than as an empty result.
                throw new ApplicationException("ExchangeYourAgeWeekConverter.Convert: No data table supplied");
            }

            // The label and date come from the month and year arguments, not from the session
            // dates: monthName "May", yearNumber 2016 and monthNumber 5 give "May 2016" and 1 May
            // 2016.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                                                        activity.Title,
                                                        string.Format("{0} {1}", monthName, yearNumber.ToString()),
                                                        activity.EntryUrl,
                                                        activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                                        new DateTime(yearNumber, monthNumber, 1),
                                                        myCalls);
            results.LastEntryDate = lastEntryDate;
            results.Results.Add(new FistsActivityResult(qsoList));
            reporter.CombineMessages(false);
        }

        public void ConvertRecord(DateTime startTime, Callsign callsign, String name, string band, double freq, double rxPwr, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string comment, MessageReporting reporter)
        {
            // A memberNo of -1 means no membership number was found; the checks below test for
            // that value.
            int memberNo = -1;
            bool skipIt = false;
            QsoCommentValues commentValues = new QsoCommentValues(comment, false);
            Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out memberNo, out skipIt);
            // A QSO already flagged by the comment parse, or not marked complete, gets no further
            // checks and no message.
            skipIt |= !qsoComplete;

            if (!skipIt)
            {
                string freqMessage;
                // freq is passed by ref and may be changed by the validation; the possibly changed
                // value is the one stored on the QSO.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out freqMessage))
                {
                    reporter.AddGeneral(startTime, callsign, freqMessage);
                    skipIt = true;
                }
            }

            if (!skipIt)
            {
                int points = 0;
                // These membership checks only add warnings and never set skipIt. They cover a
                // listed member with no number, a number that differs from the list, and a number
                // given for a call that is not listed, which is reported as not yet issued when it
                // is above MaxMemberNo.
                if (callsign.IsCurrentFistsMember)
                {
                    if (memberNo == -1)
                    {// Warn of data lookup only if no membership number in QSO comment
                        reporter.AddMemberNoListOnly(startTime, callsign);
                    }
                    else if (memberNo != callsign.FistsMemberNo)
                    {
                        reporter.AddMemberNoMismatch(startTime, callsign, memberNo);
                    }
                }
                else if (memberNo != -1)
                {
                    if (memberNo > FistsLookup.MaxMemberNo)
                    {
                        reporter.AddMemberNoNotIssuedYet(startTime, callsign, memberNo);
                    }
                    else
                    {
                        reporter.AddMemberNoLogOnly(startTime, callsign, memberNo);
                    }
                }


                if (!skipIt)
                {
                    // True when this callsign or member number has already been accepted on the
                    // same date; the message names that date in the form 2016/05/14.
                    if (utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, memberNo, startTime))
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Already worked once on " + startTime.ToString("yyyy/MM/dd"));
                        skipIt = true;
                    }
                }

                if (!skipIt)
                {
                    string badExchangeMsg = ActivityCore.ValidateExchange(exchange, name, string.Empty, string.Empty, string.Empty, -1, string.Empty, string.Empty);
                    if (badExchangeMsg.Length != 0)
                    {
                        skipIt = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + badExchangeMsg);
                    }
                }

                // Additional exchange bits of the QSO
                if (!skipIt)
                {
                    // Points build up from 1: add one for a member number above 0, one for a
                    // usable received power and one for a reasonable temperature. For example,
                    // member 1234, power 5 and a reasonable temperature give 4, while no number,
                    // power 0 and no temperature give 1.
                    points = 1; // One point for face to face
                    // Optional memberNo
                    if (memberNo > 0)
                    {
                        points++;
                    }

                    // Extract power and temperature from comment (if not in valid fields)
                    double recTemperature = 0;
                    // rxPwr is both input and output, so the field value goes in and the chosen
                    // value comes back; a temperature of double.MinValue is treated below as not
                    // given.
                    Utilities.ExtractTemperaturePowerFromComment(comment, rxPwr, out rxPwr, out recTemperature);

                    // See if Received Power exist
                    if (rxPwr != 0)
                    {
                        // A power of 0 counts as absent. A power of -1, or of 10000 and above,
                        // draws a warning, and the QSO is still kept without that point.
                        if ((rxPwr == -1) || (rxPwr >= 10000))
                        {
                            reporter.AddGeneral(startTime, callsign, "Received power level is invalid");
                        }
                        else
                        {
                            points++;
                        }
                    }
                    // See if rec temperature exists
                    if (recTemperature != double.MinValue)
                    {
                        if (!Utilities.IsReasonableTemperature(recTemperature))
                        {
                            reporter.AddGeneral(startTime, callsign, "Received temperature is invalid");
                        }
                        else
                        {
                            points++;
                        }
                    }

                    // Invalid power and temperature values are still stored on the QSO; they are
                    // kept out of the points only.
                    FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign, string.Empty, string.Empty, 0, rxPwr, name, string.Empty, -1, string.Empty, string.Empty, memberNo, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, -1, null);
                    qso.Temperature = recTemperature;
                    qso.Points = points;
                    myCalls.AddCallsign(qso);
                    qsoList.Add(qso);
                }
            }
        }
    }
} // End of namespace
