/*
 * Converts a week's logbook entries for key-type activities into scored QSO lists. The static
 * Create picks a converter per year, counting down from the newest. Each concrete converter
 * follows the same path: Convert filters the logbook to the first session's dates, sorts rows by
 * time and feeds each row's fields to ConvertRecord. ConvertRecord runs ordered skip checks,
 * reports problems through MessageReporting and adds accepted QSOs to lists held by the instance.
 * The two age-exchange converters also remember the first age logged per callsign and compare
 * later QSOs against it.
 */
namespace QuavaVan.FistsActivities
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    class StraightKeyWeekConverter : KeyTypeConverter
    {

        /// <summary>
        /// Protected constructor to enforce use of Create () static method
        /// </summary>
        protected StraightKeyWeekConverter()
        {
        }

        /// <summary>
        /// Tests run from 2025 downward, so each branch covers its own year plus any later years
        /// not caught above. 2025 onward builds a KeyTypeConverter_2025 with the key codes SK and
        /// SS. 2024 and 2023 get the straight-eight converters, 2017 to 2021 share the 2017
        /// converter, and 2015 and earlier use the 2015 one.
        /// </summary>
        public static KeyTypeConverter Create(int year)
        {
            KeyTypeConverter converter;
            if (year >= 2025)
            {
                converter = new KeyTypeConverter_2025(new string[] { "SK", "SS" });
            }
            else if (year >= 2024)
            {
                converter = new StraightEightConverter_2024();
            }
            else if (year >= 2023)
            {
                converter = new StraightEightConverter_2023();
            }
            else if (year >= 2022)
            {
                converter = new StraightKeyWeekConverter_2022();
            }
            else if (year >= 2017)
            {
                converter = new StraightKeyWeekConverter_2017();
            }
            else if (year >= 2016)
            {
                converter = new StraightKeyWeekConverter_2016();
            }
            else if (year <= 2015)
            {
                converter = new StraightKeyWeekConverter_2015();
            }
            else
            {
                converter = null;
            }
            return converter;
        }
    }

    /// <summary>
    /// Scores the straight-key week from 2016 on. Its fields are filled by Convert and shared with
    /// ConvertRecord, and qsoList keeps growing across calls on the same instance.
    /// </summary>
    class StraightKeyWeekConverter_2016 : StraightKeyWeekConverter
    {
        FistsActivity.ExchangeDetails exchange;
        ActivityCore.TransmittedCallsignList myCalls;
        Utilities utils = new Utilities();
        List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);


        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

            //! Get data ranges from the sessions
            DateTime sessionStart = activity.Sessions[0].Start;
            DateTime sessionEnd = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;

            exchange = activity.Exchange;

            if (tbl != null)
            {
                // The 2016 row filter takes only the session bounds, and the sort by COL_TIME_ON
                // makes the once-per-day check see each day's QSOs earliest first.
                string rowFilter = activity.GetRowFilter2016(sessionStart, sessionEnd);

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
                    // Only the name is trimmed; QTH, state and the RST strings pass on as read.
                    string qthName = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string state = row.COL_STATE;
                    string band = row.COL_BAND;
                    double freq = row.COL_FREQ;
                    string rstRcvd = row.COL_RST_RCVD;
                    string rstSent = row.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string operater = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
                    string comment = Utilities.CombineCommentFields(row);
                    ConvertRecord(dtQso, callsign, qthName, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo, comment, reporter);
                }
            }
            else
            {
                results = null;
                // A null table is an error rather than an empty result.
                throw new ApplicationException("StraightKeyWeekConverter.Convert: No data table supplied");
            }

            // Unlike the 2015-style converters, this result set also receives sourceDetails.
            results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                                                        activity.Title,
                                                        string.Format("{0} {1}", monthName, yearNumber.ToString()),
                                                        activity.EntryUrl,
                                                        activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                                        new DateTime(yearNumber, monthNumber, 1),
                                                        myCalls,
                                                        sourceDetails);
            results.LastEntryDate = lastEntryDate;
            results.Results.Add(new FistsActivityResult(qsoList));
            reporter.CombineMessages(false);
        }

        public void ConvertRecord(DateTime startTime, Callsign callsign, String name, String qth, String state, string band, double freq, string rstRcvd, string rstSent, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string comment, MessageReporting reporter)
        {

            int memberNo;
            bool skipIt;
            QsoCommentValues commentValues = new QsoCommentValues(comment, false);

            // skipIt may come back already set from the comment parse; the incomplete-QSO test
            // below can only add to it, never clear it.
            Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out memberNo, out skipIt);
            skipIt |= !qsoComplete;
            if (!skipIt)
            {
                // A QSO must also carry the comment's Skw flag; without it the QSO is dropped with
                // no message.
                skipIt = !commentValues.Skw;
            }

            if (!skipIt)
            {
                string freqMessage;
                // freq is passed by ref, so any adjustment made during validation is what gets
                // stored.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out freqMessage))
                {
                    reporter.AddGeneral(startTime, callsign, freqMessage);
                    skipIt = true;
                }
            }

            if (!skipIt)
            {
                // Must have one of MemberNo or Name
                ActivityCore.ValidateMemberNo_2016(startTime, callsign, memberNo, reporter, out skipIt);
            }

            if (!skipIt)
            {
                // The per-day limit applies to the callsign or the member number; the message
                // tells the user how to drop the unwanted duplicate from their own log.
                if (utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, memberNo, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
                    skipIt = true;
                }
            }

            if (!skipIt)
            {
                // Gaps in the exchange are filled in order: the name from the comment, then the
                // QTH from the comment, then the QTH from the state field. For example, an empty
                // QTH with no QTH in the comment and state "OH" validates and stores "OH" as the
                // QTH.
                if (name.Length == 0)
                {
                    name = commentValues.Name;
                }
                if (qth.Length == 0)
                {
                    qth = commentValues.Qth;
                }
                if ((qth.Length == 0) && (state.Length != 0))
                {
                    qth = state;
                }
                // Both RSTs take part in this check, and any non-empty message drops the QSO.
                string badExchangeMsg = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
                if (badExchangeMsg.Length != 0)
                {
                    skipIt = true;
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: " + badExchangeMsg);
                }
            }

            if (!skipIt)
            {
                // Points come only from the callsign and member number; the exchange contents add
                // nothing.
                int points = Utilities.FistsPoints_1_3_5_8(callsign, memberNo);

                // The stored name and QTH are the filled-in values, not the raw columns.
                FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign, rstRcvd, rstSent, 0, 0, name, qth, -1, string.Empty, state, memberNo, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null);
                qso.Points = points;
                myCalls.AddCallsign(qso);
                qsoList.Add(qso);
            }

        }
    }

    /// <summary>
    /// Scores the age-exchange week from 2016 on. Each accepted QSO earns its base points plus the
    /// age logged, and ages keeps the first accepted age for each callsign text so later QSOs can
    /// be checked against it.
    /// </summary>
    class ExchangeYourAgeWeekConverter_2016 : ExchangeYourAgeWeekConverter
    {
        FistsActivity.ExchangeDetails exchange;
        ActivityCore.TransmittedCallsignList myCalls;
        Utilities utils = new Utilities();
        Dictionary<string, int> ages = new Dictionary<string, int>(100);
        List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

            //! Get data ranges from the sessions
            DateTime sessionStart = activity.Sessions[0].Start;
            DateTime sessionEnd = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;

            if (tbl != null)
            {
                // This uses the same 2016 filter and time sort as the straight-key converter, so
                // each day's QSOs reach ConvertRecord earliest first.
                string rowFilter = activity.GetRowFilter2016(sessionStart, sessionEnd);

                string sortOrder = "COL_TIME_ON ASC";
                DataView dv = new DataView(tbl, rowFilter, sortOrder, DataViewRowState.CurrentRows);

                foreach (DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;
                    Utilities.RemoveNulls(row);

                    DateTime dtQso = row.COL_TIME_ON;
                    Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
                    string qthName = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string state = row.COL_STATE;
                    string band = row.COL_BAND;
                    double freq = row.COL_FREQ;
                    string rstRcvd = row.COL_RST_RCVD;
                    string rstSent = row.COL_RST_SENT;
                    // ConvertRecord treats a COL_AGE of 0 or below as missing and then looks for
                    // an age in the comment.
                    int age = row.COL_AGE; 
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);

                    string operater = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
                    string comment = Utilities.CombineCommentFields(row);
                    ConvertRecord(dtQso, callsign, qthName, qth, state, band, freq, rstRcvd, rstSent, age, qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("ExchangeYourAgeWeekConverter.Convert: No data table supplied");
            }

            results = new FistsActivityResultSet(ActivityClass.FistsActivity,
                                                        activity.Title,
                                                        string.Format("{0} {1}", monthName, yearNumber.ToString()),
                                                        activity.EntryUrl,
                                                        activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                                                        new DateTime(yearNumber, monthNumber, 1),
                                                        myCalls,
                                                        sourceDetails);
            results.LastEntryDate = lastEntryDate;
            results.Results.Add(new FistsActivityResult(qsoList));
            reporter.CombineMessages(false);
        }

        public void ConvertRecord(DateTime startTime, Callsign callsign, String name, String qth, String state, string band, double freq, string rstRcvd, string rstSent, int age, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string comment, MessageReporting reporter)
        {

            int memberNo;
            bool skipIt;
            QsoCommentValues commentValues = new QsoCommentValues(comment, false);

            // The skip checks below match the straight-key converter's in content and order,
            // except that no Skw flag is required.
            Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out memberNo, out skipIt);
            skipIt |= !qsoComplete;

            if (!skipIt)
            {
                string freqMessage;
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out freqMessage))
                {
                    reporter.AddGeneral(startTime, callsign, freqMessage);
                    skipIt = true;
                }
            }

            if (!skipIt)
            {
                // Must have one of MemberNo or Name
                ActivityCore.ValidateMemberNo_2016(startTime, callsign, memberNo, reporter, out skipIt);
            }

            if (!skipIt)
            {
                if (utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, memberNo, startTime))
                {
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
                    skipIt = true;
                }
            }

            if (!skipIt)
            {
                if (name.Length == 0)
                {
                    name = commentValues.Name;
                }
                if (qth.Length == 0)
                {
                    qth = commentValues.Qth;
                }
                if ((qth.Length == 0) && (state.Length != 0))
                {
                    qth = state;
                }
                string badExchangeMsg = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
                if (badExchangeMsg.Length != 0)
                {
                    skipIt = true;
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: " + badExchangeMsg);
                }
            }

            if (!skipIt)
            {
                // Validate the age in the age field or the comment field
                if (age <= 0)
                {
                    int commentAge;
                    commentAge = commentValues.Age;
                    if (commentAge > 0)
                    {
                        age = commentAge;
                    }
                }
                // An invalid age produces a message and is set to 0; the contact is still accepted. A value
                // of -1 is reported as not provided.
                if (!Utilities.IsValidAge(age))
                {
                    reporter.AddGeneral(startTime, callsign, (age == -1) ? "Age not provided" : "Age " + age.ToString() + " is invalid");
                    age = 0;
                }
                // Catches any negative value that IsValidAge lets through, so the age added to the
                // points is not below 0.
                if (age < 0)
                {
                    age = 0; // Set to zero if not a valid age
                }
            }

            if (!skipIt)
            {
                // Calculate Basic FISTS points
                int points = Utilities.FistsPoints_1_3_5_8(callsign, memberNo);

                int prevAge;
                // Later QSOs are compared with the first stored age, which is never updated. With
                // 60 stored, an age of 59 or 62 is reported and cleared to 0, 61 is reported as a
                // possible birthday but kept, and 60 passes quietly. A first QSO with no valid age
                // stores 0, so any later age of 2 or more for that callsign is reported as a jump
                // and cleared.
                if (ages.TryGetValue(callsign.ToString(), out prevAge))
                {// Already worked this guy - check the ages are valid
                    if (age < prevAge)
                    {
                        reporter.AddGeneral(startTime, callsign, "Age was recorded earlier in the week as " + prevAge.ToString() + " but has gone backwards to " + age.ToString());
                        age = 0; // Clear the age
                    }
                    else if (age > (prevAge + 1))
                    {
                        reporter.AddGeneral(startTime, callsign, "Age was recorded earlier in the week as " + prevAge.ToString() + " but has jumped to " + age.ToString());
                        age = 0; // Clear the age
                    }
                    else if (age == (prevAge + 1))
                    {
                        reporter.AddGeneral(startTime, callsign, "Age was recorded earlier in the week as " + prevAge.ToString() + " but is now " + age.ToString() + ". This might be correct if they have had a birthday during the week");
                    }
                    else
                    { // Do nothing good
                    }
                }
                else
                {// First time - add the age to tbe dictionary
                    ages.Add(callsign.ToString(), age);
                }

                FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign, rstRcvd, rstSent, 0, 0, name, qth, -1, string.Empty,  state, memberNo, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, age, null);
                // The age adds one point per year: base points of 3 with age 45 give 48, while a
                // cleared age adds nothing.
                qso.Points = points + age;
                myCalls.AddCallsign(qso);
                qsoList.Add(qso);
            }
        }
    }


    /// <summary>
    /// Age-exchange converter for 2015 and earlier years. Here the age counts toward the exchange
    /// check but not toward the points, and age conflicts are only reported, never corrected.
    /// </summary>
    class ExchangeYourAgeWeekConverter_2015 : ExchangeYourAgeWeekConverter
    {
        FistsActivity.ExchangeDetails exchange;
        ActivityCore.TransmittedCallsignList myCalls;
        Utilities utils = new Utilities();
        Dictionary<string, int> ages = new Dictionary<string, int>(100);
        List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

            //! Get data ranges from the sessions
            DateTime sessionStart = activity.Sessions[0].Start;
            DateTime sessionEnd = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;
            exchange = activity.Exchange;

            if (tbl != null)
            {
                // The 2015 filter is called with true, and no RST-sent column is read for this
                // version.
                string rowFilter = activity.GetRowFilter2015(sessionStart, sessionEnd, true);

                string sortOrder = "COL_TIME_ON ASC";
                DataView dv = new DataView(tbl, rowFilter, sortOrder, DataViewRowState.CurrentRows);

                foreach (DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;
                    Utilities.RemoveNulls(row);

                    DateTime dtQso = row.COL_TIME_ON;
                    Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
                    string qthName = row.COL_NAME.Trim();
                    string qth = row.COL_QTH;
                    string state = row.COL_STATE;
                    string band = row.COL_BAND;
                    double freq = row.COL_FREQ;
                    string rstRcvd = row.COL_RST_RCVD;
                    int age = row.COL_AGE;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);

                    string operater = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
                    string comment = Utilities.CombineCommentFields(row);
                    ConvertRecord(dtQso, callsign, qthName, qth, state, band, freq, rstRcvd, age, qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("ExchangeYourAgeWeekConverter.Convert: No data table supplied");
            }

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

        public void ConvertRecord(DateTime startTime, Callsign callsign, String name, String qth, String state, string band, double freq, string rstRcvd, int age, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string comment, MessageReporting reporter)
        {

            int memberNo = -1;
            bool skipIt = false;
            QsoCommentValues commentValues = new QsoCommentValues(comment, false);
            Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out memberNo, out skipIt);
            skipIt |= !qsoComplete;

            if (!skipIt)
            {
                string freqMessage;
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out freqMessage))
                {
                    reporter.AddGeneral(startTime, callsign, freqMessage);
                    skipIt = true;
                }
                // A valid field age is appended to the comment as " AGE n", and the age is then
                // re-read from the comment text, so from here on age is whatever
                // ExtractAgeFromComment returns. These lines run even when the frequency check has
                // just set skipIt.
                if (Utilities.IsValidAge(age))
                {
                    comment += " AGE " + age.ToString();
                }
                Utilities.ExtractAgeFromComment(comment, out age);
            }

            if (!skipIt)
            {
                int points = 0;
                // These membership checks only warn and never set skipIt, just as in the
                // face-to-face converter.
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
                    if (utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, memberNo, startTime))
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Already worked once on " + startTime.ToString("yyyy/MM/dd"));
                        skipIt = true;
                    }
                }

                if (!skipIt)
                {
                    // The QTH comes from the comment, which may by now include the appended age
                    // text, and then from the state; the name is not filled from the comment in
                    // this version.
                    if (qth.Length == 0)
                    {
                        Utilities.ExtractQthFromComment(comment, out qth);
                    }
                    if ((qth.Length == 0) && (state.Length != 0))
                    {
                        qth = state;
                    }
                    // The age is validated as part of the exchange, and no RST sent is passed.
                    string badExchangeMsg = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, string.Empty, age, string.Empty, string.Empty);
                    if (badExchangeMsg.Length != 0)
                    {
                        skipIt = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + badExchangeMsg);
                    }
                }

                if (!skipIt)
                {
                    // Uses the 1_2_3_5 scale rather than 1_3_5_8, and the age adds no points.
                    points = Utilities.FistsPoints_1_2_3_5(callsign, memberNo);

                    int prevAge;
                    if (ages.TryGetValue(callsign.ToString(), out prevAge))
                    {// Already worked this guy - check the ages are valid
                        // Mismatches with the first stored age are reported only; the age is kept
                        // unchanged and stored on the QSO.
                        if (age < prevAge)
                        {
                            reporter.AddGeneral(startTime, callsign, "Age was recorded earlier in the week as " + prevAge.ToString() + " but has gone backwards to " + age.ToString());
                        }
                        else if (age > (prevAge + 1))
                        {
                            reporter.AddGeneral(startTime, callsign, "Age was recorded earlier in the week as " + prevAge.ToString() + " but has jumped to " + age.ToString());
                        }
                        else if (age == (prevAge + 1))
                        {
                            reporter.AddGeneral(startTime, callsign, "Age was recorded earlier in the week as " + prevAge.ToString() + " but is now " + age.ToString() + ". This might be correct if they have had a birthday during the week");
                        }
                        else
                        { // Do nothing good
                        }
                    }
                    else
                    {// First time - add the age to tbe dictionary
                        ages.Add(callsign.ToString(), age);
                    }

                    FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign, rstRcvd, string.Empty, 0, 0, name, qth, -1, string.Empty, state, memberNo, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, age, null);
                    qso.Points = points;
                    myCalls.AddCallsign(qso);
                    qsoList.Add(qso);
                }
            }

        }
    }
} // End of namespace
