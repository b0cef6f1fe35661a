/*
 * Tests the activity calendar, loaded once into a static field, and the ladder converter and entry
 * window it feeds, reaching private members through reflection. Call and Field look members up by
 * name, so renaming a private method, field or nested enum breaks these tests only at run time.
 * Log builds an in-memory logbook whose rows LadderConverter turns into a result set, which opens
 * FistsActivitySubmitEntry to prepare, save and copy the entry. The disabling test swaps a private
 * static dictionary and sets it back to null in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuavaVan;
using QuavaVan.FistsActivities;
using Xunit;

// The activity calendar, session rules and the activity entry window (scoring, preview, save, copy; sending is in ClubServiceTests)
public class ActivitiesTests
{
    /// <summary>
    /// Reaches public and non-public, instance and static members alike, so Call and Field can
    /// invoke private handlers and read private fields.
    /// </summary>
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    private static readonly ActivityCalendar Calendar = ActivityCalendar.LoadCalendar();

    static ActivitiesTests()
    {
        ProgramStart.Ensure();
    }

    private static object Call(object target, string method, params object[] args)
    {
        // A Type as target calls a static method of that type with a null instance; any other
        // object calls a method found on its runtime type.
        Type type = target as Type ?? target.GetType();
        return type.GetMethod(method, Any).Invoke(target is Type ? null : target, args);
    }

    private static object Field(object target, string name)
    {
        return target.GetType().GetField(name, Any).GetValue(target);
    }

    [Fact]
    public void EveryActivityTypeOfTheEntryWindowHasACalendarGroupWithLinkedActivities()
    {
        // The entry window maps activity.Group.Key to its ActivityType by name, so every type needs its group
        Type activityType = typeof(FistsActivitySubmitEntry).GetNestedType("ActivityType", BindingFlags.NonPublic);
        // Each name of the private ActivityType enum is looked up as a calendar group key.
        foreach (string key in Enum.GetNames(activityType))
        {
            ActivityGroup group = Calendar.GetActivityGroup(key);
            Assert.True(group != null && group.Activities.Length > 0, key);
            Assert.All(group.Activities, a => Assert.True(a.Group == group && a.Sessions.Length > 0, key + " " + a.Year));
        }
        Assert.NotNull(Calendar.GetActivity("FistsG0aydMemorial", 2026, false));
        Assert.Null(Calendar.GetActivity("FistsExchangeYourAgeWeek", 2020, false));
    }

    [Fact]
    public void SessionsMeetTheRulesTheirConvertersRestOn()
    {
        for (int month = 1; month <= 12; month++)
        {
            Assert.Single(Calendar.GetActivity("EucwSnakesAndLadders", 2026, false).GetActivitySessionsForMonth(month));
            List<ActivitySession> cumulatives = Calendar.GetActivity("FistsCumulatives", 2026, false).GetActivitySessionsForMonth(month);
            Assert.True(cumulatives.Count >= 2 && cumulatives[0].Start.Date != cumulatives[1].Start.Date);
        }
        Assert.All(Calendar.GetActivity("FistsFifthSundays", 2026, false).Sessions, s => Assert.True(s.Start.DayOfWeek == DayOfWeek.Sunday && s.Start.Day > 28));
        Assert.True(Calendar.GetActivity("FistsTwoMetre", 2026, false).Sessions.Length >= 3);
        Assert.True(Calendar.GetActivity("FistsAccuracyChallenge", 2026, false).Sessions.Length >= 2);

        // A repeating activity's deadline follows the month asked for; a fixed date wins over an interval
        ActivitySession ladder = Calendar.GetActivity("FistsLadder", 2026, false).Sessions[0];
        // Asking for December 2026 gives 10 January 2027 at 23:59:59, so the deadline of a year's
        // last month rolls over into the next year.
        Assert.Equal(new DateTime(2027, 1, 10, 23, 59, 59), ladder.GetLastEntryDateForRepeatingActivity(2026, 12));
        ActivitySession fixedDate = new ActivitySession(0, ladder.Start, ladder.End, new DateTime(2026, 2, 1)) { LastEntryInterval = new ActivitySession.LastEntrySpan(1, 10) };
        Assert.Equal(new DateTime(2026, 2, 1), fixedDate.GetLastEntryDate());
    }

    [Fact]
    public void EntriesAreLateAfterTheDeadlineAndRefusedAWeekLater()
    {
        FistsActivity activity = Calendar.GetActivity("FistsLadder", 2026, false);
        DateTime today = DateTime.UtcNow.Date;
        // The boundary lies between seven and eight days back: seven days before today is still
        // Late, eight days is TooLate.
        Assert.Equal(FistsActivity.AllowedEntryDate.OnTime, activity.EntryPunctuality(today));
        Assert.Equal(FistsActivity.AllowedEntryDate.Late, activity.EntryPunctuality(today.AddDays(-7)));
        Assert.Equal(FistsActivity.AllowedEntryDate.TooLate, activity.EntryPunctuality(today.AddDays(-8)));
    }

    [Fact]
    public void DisabledActivitiesAreHiddenFromTheGivenYear()
    {
        FieldInfo disables = typeof(ActivityCalendar).GetField("_activityDisables", Any);
        // Disabling FistsLadder from 2025 leaves it visible in 2024 and hidden in 2025.
        disables.SetValue(null, new Dictionary<string, int> { { "FistsLadder", 2025 } });
        try
        {
            Assert.NotNull(Calendar.GetActivity("FistsLadder", 2024, false));
            Assert.Null(Calendar.GetActivity("FistsLadder", 2025, false));
        }
        finally
        {
            disables.SetValue(null, null);
        }
    }

    private static LogbookDataSet.LOGBOOKDataTable Log(params DateTime[] times)
    {
        LogbookDataSet.LOGBOOKDataTable tbl = new LogbookDataSet.LOGBOOKDataTable();
        int n = 0;
        foreach (DateTime t in times)
        {
            LogbookDataSet.LOGBOOKRow row = tbl.NewLOGBOOKRow();
            // Calls cycle through G0ABC to G9ABC, so up to ten QSOs get distinct calls; the first
            // two are G0ABC and G1ABC.
            row.COL_CALL = "G" + (n++ % 10).ToString() + "ABC";
            row.COL_TIME_ON = t;
            row.COL_TIME_OFF = t.AddMinutes(10);
            row.COL_BAND = "40m";
            row.COL_FREQ = 7.028;
            row.COL_MODE = "CW";
            row.COL_NAME = "Alan";
            row.COL_QTH = "York";
            row.COL_RST_SENT = "599";
            row.COL_RST_RCVD = "579";
            row.COL_FISTS = -1;
            tbl.AddLOGBOOKRow(row);
        }
        return tbl;
    }

    [Theory]
    [InlineData(2026)]
    [InlineData(2023)]
    public void LadderEntryOpensInTheEntryWindowAndIsSavedAndCopied(int year)
    {
        FistsActivity activity = Calendar.GetActivity("FistsLadder", year, false);
        // The second Sunday of March: (7 - day of week) % 7 reaches the first Sunday on or after 1
        // March and 7 more days the next; 2026 gives 8 March, 2023 gives 12 March.
        DateTime sunday = new DateTime(year, 3, 1).AddDays((7 - (int)new DateTime(year, 3, 1).DayOfWeek) % 7 + 7);
        MessageReporting reporter = new MessageReporting("Ladder", true, MessageReporting.ReportType.Activity);
        LadderConverter.Create(year).Convert(Callsign.GetCallsign("M0XYZ"), Log(sunday.AddHours(14.5), sunday.AddHours(18.5)), new FISTSLogConv.SourceDetails(),
            reporter, 3, 4, "March", year, year, activity, out FistsActivityResultSet entry);
        Assert.Equal(2, entry.FirstResult.QsoList.Count);

        using (FistsActivitySubmitEntry window = new FistsActivitySubmitEntry(entry, Callsign.GetCallsign("M0XYZ"), activity, reporter, null))
        {
            window.Show();
            Assert.StartsWith("Official text entry format", ((SaveFileDialog)Field(window, "saveFileDialog")).Filter);
            ((TextBox)Field(window, "txtFistsCallsign")).Text = "M0XYZ";
            Type format = typeof(FistsActivitySubmitEntry).GetNestedType("EntryFormat", BindingFlags.NonPublic);
            // The Manager format text must list both logged calls, and the file saved in the same
            // format must match it character for character.
            string text = (string)Call(window, "PrepareEntryForSubmission", Enum.Parse(format, "Manager"));
            Assert.Contains("G0ABC", text);
            Assert.Contains("G1ABC", text);

            string path = Path.Combine(Path.GetTempPath(), "d1-ladder-" + year + ".txt");
            Call(window, "SaveLogEntryInFile", path, Enum.Parse(format, "Manager"));
            Assert.Equal(text, File.ReadAllText(path));

            // Copy refuses an entry without the entrant's name and e-mail address
            Clipboard.SetText("none");
            ((TextBox)Field(window, "txtFistsName")).Text = "";
            Call(window, "btnUserTextCopyToClipboard_Click", null, EventArgs.Empty);
            Assert.Equal("none", Clipboard.GetText());
            ((TextBox)Field(window, "txtFistsName")).Text = "Ann";
            ((TextBox)Field(window, "txtFistsEmail")).Text = "ann@example.org";
            Call(window, "btnUserTextCopyToClipboard_Click", null, EventArgs.Empty);
            // The expected text is prepared again after the name and e-mail fields are filled in
            // rather than reusing the text from before.
            Assert.Equal((string)Call(window, "PrepareEntryForSubmission", Enum.Parse(format, "Manager")), Clipboard.GetText());
        }
    }

    [Fact]
    public void LadderMonthWithoutSessionQsosReportsNoQsos()
    {
        FistsActivity activity = Calendar.GetActivity("FistsLadder", 2026, false);
        MessageReporting reporter = new MessageReporting("Ladder", true, MessageReporting.ReportType.Activity);
        // The only QSO falls on Monday 2 March 2026, outside the Ladder's sessions, so the result
        // holds no QSOs and the reporter gets the month's no-QSO message.
        LadderConverter.Create(2026).Convert(Callsign.GetCallsign("M0XYZ"), Log(new DateTime(2026, 3, 2, 14, 30, 0)), new FISTSLogConv.SourceDetails(),
            reporter, 3, 4, "March", 2026, 2026, activity, out FistsActivityResultSet entry);
        Assert.Empty(entry.FirstResult.QsoList);
        Assert.Contains("There are no QSOs in the log for FISTS Ladder in March 2026.", reporter.Messages);
    }
}
