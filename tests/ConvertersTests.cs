/*
 * Each activity converter is run on small generated logs, and the tests check which QSOs are
 * scored, the messages the reporter collects and the entry's title or score. Log builds one
 * five-minute CW QSO per call at ten-minute steps, Move shifts or shortens one row to push it out
 * of a session or under a time limit, and Convert picks the converter by activity key. The
 * calendar and own callsign are static and shared by every test, while each conversion gets a
 * fresh reporter so its messages cover only that run.
 */
using System;
using System.Linq;
using QuavaVan;
using QuavaVan.FistsActivities;
using Xunit;

// The activity converters, called as the main form's ConvertTo<Activity> methods call them
public class ConvertersTests
{
    /// <summary>
    /// This field initializer runs before the static constructor body, so the calendar loads before
    /// ProgramStart.Ensure, while Me is set after it.
    /// </summary>
    private static readonly ActivityCalendar Calendar = ActivityCalendar.LoadCalendar();
    private static readonly Callsign Me;

    static ConvertersTests()
    {
        ProgramStart.Ensure();
        Me = Callsign.GetCallsign("M0XYZ");
    }

    /// <summary>
    /// One CW QSO per call, 10 minutes apart from the start, with a full exchange and the activity's comment tag
    /// </summary>
    private static LogbookDataSet.LOGBOOKDataTable Log(DateTime start, string band, string comment, params string[] calls)
    {
        LogbookDataSet.LOGBOOKDataTable tbl = new LogbookDataSet.LOGBOOKDataTable();
        // Row i runs from start plus 10i to start plus 10i+5 minutes, so five calls from 12:00 end
        // with one from 12:40 to 12:45.
        for (int i = 0; i < calls.Length; i++)
        {
            LogbookDataSet.LOGBOOKRow row = tbl.NewLOGBOOKRow();
            row.COL_CALL = calls[i];
            row.COL_TIME_ON = start.AddMinutes(10 * i);
            row.COL_TIME_OFF = start.AddMinutes(10 * i + 5);
            row.COL_BAND = band;
            // Every band but 2m gets 7.028, so a test on another band sets its own frequency, as
            // the 50 MHz test does.
            row.COL_FREQ = band == "2m" ? 144.06 : 7.028;
            row.COL_MODE = "CW";
            row.COL_NAME = "Alan";
            row.COL_QTH = "York";
            row.COL_RST_SENT = "599";
            row.COL_RST_RCVD = "579";
            // Row 0 gets IO93ax and row 1 IO93bx; the contest test measures its distance to
            // IO93ax.
            row.COL_GRIDSQUARE = "IO93" + (char)('a' + i) + "x";
            row.COL_MY_MORSE_KEY_TYPE = "SK";
            // -1 is the member number the sign-in test expects for a non-member.
            row.COL_FISTS = -1;
            row.COL_COMMENT = comment;
            tbl.AddLOGBOOKRow(row);
        }
        return tbl;
    }

    /// <summary>
    /// The converter call that the main form's ConvertTo method makes for the activity and month picked
    /// </summary>
    private static FistsActivityResultSet Convert(string key, int year, int month, LogbookDataSet.LOGBOOKDataTable log, MessageReporting reporter)
    {
        FistsActivity activity = Calendar.GetActivity(key, year, false);
        // December wraps to January of the next year: month 12 gives next 1 and nextYear year+1,
        // while month 4 gives 5 and the same year.
        int next = month == 12 ? 1 : month + 1, nextYear = year + (month == 12 ? 1 : 0);
        string name = Utilities.MonthNameEnglishLocal(new DateTime(year, month, 1));
        FISTSLogConv.SourceDetails source = new FISTSLogConv.SourceDetails();
        FistsActivityResultSet entry;
        // Keys not listed here, FistsWhat3Words among them, take the default branch; FistsLadder
        // and FistsSprint are converted directly by their own tests.
        switch (key)
        {
            case "EucwQrsWeek":
                EucwQrsWeekConverter.Create(year).Convert(Me, log, reporter, activity, out entry);
                break;
            case "FistsStraightKeyWeek":
                StraightKeyWeekConverter.Create(year).Convert(Me, log, source, reporter, activity, out entry);
                break;
            case "FistsMechanicalKeyDays":
                MechanicalKeyDaysConverter.Create(year).Convert(Me, log, source, reporter, activity, out entry);
                break;
            case "FistsThreeHourSprint":
                ThreeHourSprintConverter.Create(year).Convert(Me, log, source, reporter, activity, out entry);
                break;
            case "FistsStraightKey24HourSprints":
                StraightKey24HourSprintsConverter.Create(year).Convert(Me, log, source, reporter, month, activity, out entry);
                break;
            case "EucwSnakesAndLadders":
                EucwSnakesAndLaddersConverter.Create(new DateTime(year, month, 1)).Convert(Me, log, reporter, month, next, name, year, nextYear, false, activity, out entry);
                break;
            case "FistsTwoMetre":
                TwoMetreConverter.Create(year).Convert(Me, "IO91wm", log, source, reporter, month, next, name, year, nextYear, false, activity, out entry);
                break;
            case "FistsCumulatives":
                CumulativesConverter.Create(year).Convert(Me, log, source, reporter, month, next, name, year, nextYear, activity, out entry);
                break;
            case "FistsFifthSundays":
                FifthSundaysConverter.Create(year).Convert(Me, log, source, reporter, month, next, name, year, nextYear, false, activity, out entry);
                break;
            default:
                What3WordsConverter.Create(year).Convert(Me, log, source, reporter, month, next, name, year, nextYear, false, activity, out entry);
                break;
        }
        return entry;
    }

    /// <summary>
    /// A fresh reporter per conversion keeps each test's Messages to its own run.
    /// </summary>
    private static MessageReporting Reporter()
    {
        return new MessageReporting("Activity", true, MessageReporting.ReportType.Activity);
    }

    /// <summary>
    /// Each row takes the month's first session, logs five calls from ten minutes after its start
    /// (on 2m for the two-metre activity), moves the fifth to the day before, and expects the other
    /// four to be scored.
    /// </summary>
    [Theory]
    [InlineData("EucwQrsWeek", 2024, 4, "")]            // month overload reached through the year-only call
    [InlineData("EucwQrsWeek", 2025, 4, "")]
    [InlineData("FistsStraightKeyWeek", 2017, 6, "SKW")] // month overload reached through the year-only call
    [InlineData("FistsStraightKeyWeek", 2025, 6, "")]
    [InlineData("FistsMechanicalKeyDays", 2021, 11, "MKD")] // sessions looked up by the first session's month
    [InlineData("FistsThreeHourSprint", 2025, 2, "")]
    [InlineData("FistsStraightKey24HourSprints", 2025, 5, "")]
    [InlineData("EucwSnakesAndLadders", 2025, 3, "")]
    [InlineData("FistsTwoMetre", 2019, 6, "")]
    [InlineData("FistsCumulatives", 2016, 3, "")]
    [InlineData("FistsFifthSundays", 2016, 5, "QRS")]
    [InlineData("FistsWhat3Words", 2021, 10, "W3W \"index.home.raft\"")]
    public void ActivityLogInsideTheSessionsIsScored(string key, int year, int month, string comment)
    {
        FistsActivity activity = Calendar.GetActivity(key, year, false);
        ActivitySession session = activity.GetActivitySessionsForMonth(month).First();
        LogbookDataSet.LOGBOOKDataTable log = Log(session.Start.AddMinutes(10), key == "FistsTwoMetre" ? "2m" : "40m", comment,
            "G3AAA", "DL1BBB", "F5CCC", "ON4DDD", "PA3EEE");
        // Moving the last row leaves the other four at their original times inside the session.
        Move(log, 4, session.Start.AddDays(-1), 10);   // the day before the session: left out by the row filter

        FistsActivityResultSet entry = Convert(key, year, month, log, Reporter());
        // The count sums every result, so QSOs split across several results still add up to four.
        Assert.Equal(4, entry.Results.Sum(r => r.QsoList.Count));
        Assert.DoesNotContain(entry.Results.SelectMany(r => r.QsoList), q => q.Callsign.ToString() == "PA3EEE");
        Assert.StartsWith(activity.Title, entry.Title);
        // IndexOf equals LastIndexOf when the year appears once or not at all, both being -1 in
        // the latter case.
        Assert.Equal(entry.Title.IndexOf(year.ToString()), entry.Title.LastIndexOf(year.ToString()));   // the year at most once
    }

    /// <summary>
    /// Sets the row's start and an end that many minutes later, so minutes is the QSO's length.
    /// </summary>
    private static void Move(LogbookDataSet.LOGBOOKDataTable log, int index, DateTime on, int minutes)
    {
        LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)log.Rows[index];
        row.COL_TIME_ON = on;
        row.COL_TIME_OFF = on.AddMinutes(minutes);
    }

    [Fact]
    public void QrsWeekTakesOneQsoPerCallBandAndDayOfAtLeastFiveMinutesWithTheExchange()
    {
        FistsActivity activity = Calendar.GetActivity("EucwQrsWeek", 2025, false);
        DateTime day = activity.Sessions[0].Start.AddHours(10);
        // Row 1 repeats row 0's call, band and day, row 2 lacks the received report, row 3 lasts
        // three minutes, and row 4 repeats the call a day later; only rows 0 and 4 are expected to
        // be kept.
        LogbookDataSet.LOGBOOKDataTable log = Log(day, "40m", "", "G3AAA", "G3AAA", "DL1BBB", "F5CCC", "G3AAA");
        ((LogbookDataSet.LOGBOOKRow)log.Rows[2]).COL_RST_RCVD = "";
        Move(log, 3, day.AddMinutes(30), 3);
        Move(log, 4, day.AddDays(1), 10);
        MessageReporting reporter = Reporter();

        FistsActivityResultSet entry = Convert("EucwQrsWeek", 2025, 4, log, reporter);
        // Only the first and last rows' starts are expected, in that order.
        Assert.Equal(new[] { day, day.AddDays(1) }, entry.FirstResult.QsoList.Select(q => q.StartTime));
        Assert.Contains("G3AAA: QSO ignored: Already worked once on 40m", reporter.Messages);
        Assert.Contains("DL1BBB: QSO ignored: ", reporter.Messages);
        Assert.Contains("F5CCC: QSO ignored: duration is less than 5 minutes", reporter.Messages);
    }

    [Fact]
    public void SnakesAndLaddersIgnoresAQsoOnABandWithNoDedicatedSectionAndScoresTheRest()
    {
        FistsActivity activity = Calendar.GetActivity("EucwSnakesAndLadders", 2025, false);
        // The second row is then moved to 60m at 5.355 MHz, which the converter is expected to
        // reject while the first row stays scored.
        LogbookDataSet.LOGBOOKDataTable log = Log(activity.GetActivitySessionsForMonth(3).First().Start.AddMinutes(10), "40m", "", "G3AAA", "DL1BBB");
        ((LogbookDataSet.LOGBOOKRow)log.Rows[1]).COL_BAND = "60m";
        ((LogbookDataSet.LOGBOOKRow)log.Rows[1]).COL_FREQ = 5.355;
        MessageReporting reporter = Reporter();

        FistsActivityResultSet entry = Convert("EucwSnakesAndLadders", 2025, 3, log, reporter);
        Assert.Equal(new[] { "G3AAA" }, entry.FirstResult.QsoList.Select(q => q.Callsign.ToString()));
        Assert.Contains("DL1BBB: QSO ignored: Band '60m' has no dedicated CW section", reporter.Messages);
    }

    [Fact]
    public void QrsWeekCountsAValidQsoAfterARejectedOneWithTheSameCallBandAndDay()
    {
        FistsActivity activity = Calendar.GetActivity("EucwQrsWeek", 2016, false);
        DateTime day = activity.Sessions[0].Start.AddHours(10);
        LogbookDataSet.LOGBOOKDataTable log = Log(day, "40m", "", "G3AAA", "G3AAA");
        ((LogbookDataSet.LOGBOOKRow)log.Rows[0]).COL_RST_RCVD = "";
        // The first contact lacks the received report, so the same call ten minutes later is
        // expected to count with no repeat message: a rejected QSO does not count as worked.
        MessageReporting reporter = Reporter();

        // The month is taken from the session start so the conversion covers that session.
        FistsActivityResultSet entry = Convert("EucwQrsWeek", 2016, activity.Sessions[0].Start.Month, log, reporter);
        Assert.Equal(new[] { day.AddMinutes(10) }, entry.FirstResult.QsoList.Select(q => q.StartTime));
        Assert.DoesNotContain("Already worked once", reporter.Messages);
    }

    [Fact]
    public void Ladder2015ScoresAQsoThatEndsInsideASessionInThatSession()
    {
        // March 2015: the second Sunday is the 8th and the fourth the 22nd
        FistsActivity activity = Calendar.GetActivity("FistsLadder", 2015, false);
        // The first QSO runs 18:10 to 18:15 on the second Sunday; Move makes the second start two
        // minutes before the fourth Sunday's 14:00 session and end three minutes into it.
        LogbookDataSet.LOGBOOKDataTable log = Log(new DateTime(2015, 3, 8, 18, 10, 0), "40m", "", "G3AAA", "G3AAA");
        Move(log, 1, new DateTime(2015, 3, 22, 13, 58, 0), 5);   // ends inside the fourth Sunday's 14:00 session

        FistsActivityResultSet entry;
        // Called directly with March as the month and April as the next.
        LadderConverter.Create(2015).Convert(Me, log, new FISTSLogConv.SourceDetails(), Reporter(), 3, 4, "March", 2015, 2015, activity, out entry);
        Assert.Equal(2, entry.FirstResult.QsoList.Count);
    }

    [Fact]
    public void ThreeHourSprintScoresAMemberOnceInThePeriodUnderEitherCall()
    {
        FistsActivity activity = Calendar.GetActivity("FistsThreeHourSprint", 2025, false);
        // Rows 0 and 1 are then given different calls but the same member number 1234, so the
        // second is expected to be rejected while the unrelated third is kept.
        LogbookDataSet.LOGBOOKDataTable log = Log(activity.Sessions[0].Start.AddMinutes(10), "40m", "", "G3AAA", "M0AAA", "F5CCC");
        ((LogbookDataSet.LOGBOOKRow)log.Rows[0]).COL_FISTS = 1234;
        ((LogbookDataSet.LOGBOOKRow)log.Rows[1]).COL_FISTS = 1234;
        MessageReporting reporter = Reporter();

        FistsActivityResultSet entry = Convert("FistsThreeHourSprint", 2025, 2, log, reporter);
        Assert.Equal(new[] { "G3AAA", "F5CCC" }, entry.FirstResult.QsoList.Select(q => q.Callsign.ToString()));
        Assert.Contains("M0AAA: QSO ignored: Only one QSO with an operator", reporter.Messages);
    }

    [Fact]
    public void Rsgb50MHzCwContestPickedFromTheContestsListScoresAContactOnItsDay()
    {
        // The list's entry carries the 2015 contest, Sunday 28 June, and its date makes the cover sheet
        RsgbContest contest = RsgbContest.Contests.Single(c => c.ContestId == RsgbContestId.C50MHzContestCW);
        // The cover sheet takes its contest, section, start date and band from the listed contest,
        // and the scorer then scores against that sheet.
        RsgbVhfContestCoverSheet coverSheet = new RsgbVhfContestCoverSheet
        {
            ContestId = contest.ContestId, Section = contest.Sections["SF"], Date = new RsgbContestDate { StartDate = contest.StartDate },
            Band = new RsgbContestBand(RsgbContestBandId.B50MHz), PCall = "M0XYZ", PWWLo = "IO91WM", RName = "Sam", SPowe = 10,
        };
        RsgbContestScorer scorer = new RsgbContestScorer(coverSheet);
        // The 6m row gets the non-2m frequency from Log, so the next lines set 50.09 MHz and a
        // received report with a number after it.
        LogbookDataSet.LOGBOOKDataTable log = Log(new DateTime(2015, 6, 28, 9, 10, 0), "6m", "", "G4ABC");
        ((LogbookDataSet.LOGBOOKRow)log.Rows[0]).COL_FREQ = 50.09;
        ((LogbookDataSet.LOGBOOKRow)log.Rows[0]).COL_RST_RCVD = "599 001";

        FistsActivityResultSet entry;
        new RsgbVhfContestConverter().Convert(Me, log, Reporter(), contest.StartDate, scorer, "CW", out entry);
        // The entry text, split on CRLF, is expected to hold the line [QSORecords;1] for the
        // single contact.
        Assert.Contains("[QSORecords;1]", entry.Text.Split(new[] { "\r\n" }, StringSplitOptions.None));
        // The score is the distance from the sheet's locator to the row's IO93ax rounded up, so
        // 123.2 would give 124.
        Assert.Equal((int)Math.Ceiling(MaidenheadLocator.Distance("IO91WM", "IO93ax")), entry.Score);
    }

    [Fact]
    public void SprintCountsAStateOrProvinceAsANewMultiplierOnItsFirstContactThatIsKept()
    {
        FistsActivity activity = Calendar.GetActivity("FistsSprint", 2025, false);
        LogbookDataSet.LOGBOOKDataTable log = Log(activity.Sessions[0].Start.AddMinutes(10), "40m", "", "K1AAA", "VE3CCC", "W1BBB", "VE3DDD");
        // VE calls get state ON and the others MD, all with received power 5. Row 0 is rejected
        // for its exchange and row 1 for zero power, so row 2 is the first kept MD contact and row
        // 3 the first kept ON one, each expected as a new multiplier.
        foreach (LogbookDataSet.LOGBOOKRow row in log)
        {
            row.COL_STATE = row.COL_CALL.StartsWith("VE") ? "ON" : "MD";
            row.COL_RX_PWR = 5;
        }
        ((LogbookDataSet.LOGBOOKRow)log.Rows[0]).COL_RST_RCVD = "";   // rejected for the exchange
        ((LogbookDataSet.LOGBOOKRow)log.Rows[1]).COL_RX_PWR = 0;      // rejected for the missing power
        MessageReporting reporter = Reporter();

        FistsActivityResultSet entry;
        // Called directly with April as the month and May as the next.
        new AmericasContestConverter().Convert(Me, log, reporter, 4, 5, "April", 2025, 2025, activity, out entry);
        Assert.Equal(new[] { "W1BBB", "VE3DDD" }, entry.FirstResult.QsoList.Select(q => q.Callsign.ToString()));
        Assert.Equal(new[] { "Yes", "Yes" }, entry.FirstResult.QsoList.Select(q => q.Explain));
    }

    [Fact]
    public void SprintCountsAValidContactAfterOneRejectedForTheExchangeWithTheSameCallAndDay()
    {
        FistsActivity activity = Calendar.GetActivity("FistsSprint", 2025, false);
        // Both rows share one call ten minutes apart; only the second, at start plus 20 minutes,
        // is expected to be kept, and no repeat message should follow the rejected first.
        LogbookDataSet.LOGBOOKDataTable log = Log(activity.Sessions[0].Start.AddMinutes(10), "40m", "", "K1AAA", "K1AAA");
        foreach (LogbookDataSet.LOGBOOKRow row in log)
        {
            row.COL_STATE = "MD";
            row.COL_RX_PWR = 5;
        }
        ((LogbookDataSet.LOGBOOKRow)log.Rows[0]).COL_RST_RCVD = "";
        MessageReporting reporter = Reporter();

        FistsActivityResultSet entry;
        new AmericasContestConverter().Convert(Me, log, reporter, 4, 5, "April", 2025, 2025, activity, out entry);
        Assert.Equal(new[] { activity.Sessions[0].Start.AddMinutes(20) }, entry.FirstResult.QsoList.Select(q => q.StartTime));
        Assert.DoesNotContain("Already worked once", reporter.Messages);
    }
}
