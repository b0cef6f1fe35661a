using System;
using System.Linq;
using QuavaVan;
using QuavaVan.FistsActivities;
using Xunit;

// Part D2: the activity converters, called as the main form's ConvertTo<Activity> methods call them
public class ConvertersTests
{
    private static readonly ActivityCalendar Calendar = ActivityCalendar.LoadCalendar();
    private static readonly Callsign Me;

    static ConvertersTests()
    {
        // The member list shipped with the program, where the program keeps its copy
        System.IO.File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fistsmembersv4.tsv"), Utilities.FistsMembersPath, true);
        Me = Callsign.GetCallsign("M0XYZ");
    }

    /// <summary>
    /// One CW QSO per call, 10 minutes apart from the start, with a full exchange and the activity's comment tag
    /// </summary>
    private static LogbookDataSet.LOGBOOKDataTable Log(DateTime start, string band, string comment, params string[] calls)
    {
        LogbookDataSet.LOGBOOKDataTable tbl = new LogbookDataSet.LOGBOOKDataTable();
        for (int i = 0; i < calls.Length; i++)
        {
            LogbookDataSet.LOGBOOKRow row = tbl.NewLOGBOOKRow();
            row.COL_CALL = calls[i];
            row.COL_TIME_ON = start.AddMinutes(10 * i);
            row.COL_TIME_OFF = start.AddMinutes(10 * i + 5);
            row.COL_BAND = band;
            row.COL_FREQ = band == "2m" ? 144.06 : 7.028;
            row.COL_MODE = "CW";
            row.COL_NAME = "Alan";
            row.COL_QTH = "York";
            row.COL_RST_SENT = "599";
            row.COL_RST_RCVD = "579";
            row.COL_GRIDSQUARE = "IO93" + (char)('a' + i) + "x";
            row.COL_MY_MORSE_KEY_TYPE = "SK";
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
        int next = month == 12 ? 1 : month + 1, nextYear = year + (month == 12 ? 1 : 0);
        string name = Utilities.MonthNameEnglishLocal(new DateTime(year, month, 1));
        FISTSLogConv.SourceDetails source = new FISTSLogConv.SourceDetails();
        FistsActivityResultSet entry;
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

    private static MessageReporting Reporter()
    {
        return new MessageReporting("Activity", true, MessageReporting.ReportType.Activity);
    }

    [Theory]
    [InlineData("EucwQrsWeek", 2024, 4, "")]            // month overload reached through the year-only call
    [InlineData("EucwQrsWeek", 2025, 4, "")]
    [InlineData("FistsStraightKeyWeek", 2017, 6, "SKW")] // month overload reached through the year-only call
    [InlineData("FistsStraightKeyWeek", 2025, 6, "")]
    [InlineData("FistsMechanicalKeyDays", 2021, 11, "MKD")] // sessions looked up by the first session's month
    [InlineData("FistsThreeHourSprint", 2025, 2, "")]
    [InlineData("EucwSnakesAndLadders", 2025, 3, "")]
    [InlineData("FistsTwoMetre", 2019, 6, "")]
    [InlineData("FistsCumulatives", 2016, 3, "")]
    [InlineData("FistsFifthSundays", 2016, 5, "QRS")]
    [InlineData("FistsWhat3Words", 2021, 10, "W3W \"index.home.raft\"")]
    public void ActivityLogInsideTheSessionsIsScored(string key, int year, int month, string comment)
    {
        // Snakes and Ladders reads the EUCW countries file that the program copies to the user's folder
        string countries = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "d2-eucwSnakesAndLaddersCountries.xml");
        System.IO.File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "eucwSnakesAndLaddersCountries.xml"), countries, true);
        typeof(EucwDxccEntities).GetField("eucwCountriesPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, countries);
        FistsActivity activity = Calendar.GetActivity(key, year, false);
        ActivitySession session = activity.GetActivitySessionsForMonth(month).First();
        string band = key == "FistsTwoMetre" ? "2m" : "40m";
        MessageReporting reporter = Reporter();
        FistsActivityResultSet entry = Convert(key, year, month,
            Log(session.Start.AddMinutes(10), band, comment, "G3AAA", "DL1BBB", "F5CCC", "ON4DDD"), reporter);
        reporter.CombineMessages(false);
        Assert.True(4 == entry.Results.Sum(r => r.QsoList.Count), session.Start + " " + reporter.Messages);
        Assert.StartsWith(activity.Title, entry.Title);
    }
}
