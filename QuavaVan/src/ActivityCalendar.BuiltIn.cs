/*
 * Builds the activity calendar in code and moves calendars to and from XML with XmlSerializer.
 * InitializeCalendar assembles one ActivityGroup per activity, each holding one FistsActivity for
 * every year from the group's first year to lastCalendarYear, with an optional gap. Session times
 * come from weekday rules computed by NthDay and turned into sessions by Once, Repeating and
 * Monthly. Both InitializeCalendar and LoadCalendar(string) finish by pointing each activity back
 * at its group, and SerializeCalendar writes the built-in calendar in the format
 * LoadCalendar(string) reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace QuavaVan
{
    public partial class ActivityCalendar
    {
        #region Fields and Properties

        public static readonly int FistsCalendarVersionInt = 0;
        private static readonly string vssCalendarVersion = " $Revision: 222 $";
        private static int intCalendarVersion = 0;

        private static Dictionary<string, int> _activityDisables = null;
        #endregion

        #region Static Methods

        /// <summary>
        /// Used as a utility function to create the activity calendar file.
        /// </summary>
        public static void SerializeCalendar()
        {
            // Writes the calendar built by InitializeCalendar, so the file always matches the
            // built-in calendar. The writer is disposed even if serialization throws.
            using (StreamWriter streamWrtr = new StreamWriter
                (@"C:\Documents and Settings\Beldatra\My Documents\Visual Studio 2005\Projects\QuavaVan\QuavaVan\" + Utilities.CalendarFileName))
            {
                ActivityCalendar calendar = InitializeCalendar();
                // XmlSerializer accepts only public types with parameterless constructors, so
                // ActivityCalendar and the types it contains must keep to that.
                XmlSerializer serializer = new XmlSerializer(typeof(ActivityCalendar));
                serializer.Serialize(streamWrtr, calendar);
            }
        }

        /// <summary>
        /// Deserializes an activity calendar XML file.
        /// </summary>
        /// <returns></returns>
        public static ActivityCalendar LoadCalendar(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ActivityCalendar));
            ActivityCalendar calendar = null;

            try
            {
                using (StreamReader streamRdr = new StreamReader(fileName))
                {
                    // A file whose root element does not match ActivityCalendar makes Deserialize
                    // throw InvalidOperationException.
                    calendar = (ActivityCalendar)serializer.Deserialize(streamRdr);
                }

                // Iterate through the activities and set the Group property in each FistsActivity object.
                foreach (ActivityGroup group in calendar.Groups)
                {
                    foreach (FistsActivity activity in group.Activities)
                    {
                        // The back-link from each activity to its group is set here after loading,
                        // not read from the file. Code that uses activity.Group relies on this
                        // loop having run.
                        activity.Group = group;
                    }
                }
            }
            catch
            {
                // Errors from a missing file or bad XML reach the caller unchanged, and no partial
                // calendar is returned.
                throw;
            }
            // Reached only when both loading and linking succeeded.
            return calendar;
        }


        /// <summary>
        /// This overload reads no file. It returns the built-in calendar from InitializeCalendar.
        /// </summary>
        public static ActivityCalendar LoadCalendar()
        {
            // Each call builds new objects, so a caller can change the result without affecting
            // later calls.
            return ActivityCalendar.InitializeCalendar();
        }
        #endregion

        #region Built-in calendar

        /// <summary>
        /// Group adds activities from each group's first year up to lastCalendarYear, and the
        /// finished calendar is given 1 January of lastCalendarYear.
        /// </summary>
        private const int firstCalendarYear = 2013;
        private const int lastCalendarYear = 2026;
        /// <summary>
        /// Entry address and web page shared by every activity built through Fists; EUCW activities
        /// pass their own.
        /// </summary>
        private const string fistsEntryUrl = "entries@radio-club.example";
        private const string fistsWebUrl = "https://club.example/activities";
        // Exchanges: the fields each converter passes to ActivityCore.ValidateExchange
        private const FistsActivity.ExchangeDetails nameRstExchange = FistsActivity.ExchangeDetails.Name | FistsActivity.ExchangeDetails.RstRcvd;
        /// <summary>
        /// stdExchange adds RstSent to nameRstExchange, and several groups switch between the two
        /// by year; for example, y &lt;= 2015 selects nameRstExchange.
        /// </summary>
        private const FistsActivity.ExchangeDetails stdExchange = nameRstExchange | FistsActivity.ExchangeDetails.RstSent;
        /// <summary>
        /// The numbered placeholders index the arguments supplied when the text is formatted, so
        /// moving a label means moving its number, not renumbering the others.
        /// </summary>
        private const string fistsHeader = "{0}\r\nCallsign: {1}\r\nName: {2}\r\nE-mail: {3}\r\nMember number: {5}\r\nStart: {9}\r\nLog: {6}\r\nComments: {4}\r\n\r\n";
        /// <summary>
        /// Chadburn Cup and Word Search Crossword pass their own column line in its place, and
        /// every other Fists activity uses this one.
        /// </summary>
        private const string fistsColumns = "Date,Time,Callsign,Name,QTH,Frequency,RST received,RST sent,Member,Points,Explanation\r\n";
        /// <summary>
        /// Eleven placeholders, one for each column of fistsColumns in the same order; {16} fills
        /// the RST sent column.
        /// </summary>
        private const string fistsRecord = "{0},{6},{1},{2},{3},{4},{5},{16},{7},{8},{9}\r\n";
        /// <summary>
        /// Fists appends each activity's own footer text after this one, so both share one set of
        /// placeholder numbers.
        /// </summary>
        private const string fistsFooter = "\r\nQSOs: {0}\r\nPoints: {3}\r\n";

        /// <summary>
        /// Date of the nth (1-5) given weekday of a month at the given hour; MinValue when the month has no such day
        /// </summary>
        private static DateTime NthDay(int year, int month, DayOfWeek day, int n, int hour = 0)
        {
            // Starting at the requested hour on the 1st means the returned date already carries
            // the start time.
            DateTime d = new DateTime(year, month, 1, hour, 0, 0);
            // Adds the days from the 1st to the first wanted weekday, kept in 0 to 6 by adding 7
            // before the modulo, plus whole weeks for n. If the 1st is a Wednesday and Sunday is
            // wanted, (0 - 3 + 7) % 7 = 4, so the first Sunday is the 5th; n = 5 adds 28 more days
            // and lands past the month's end.
            d = d.AddDays(((int)day - (int)d.DayOfWeek + 7) % 7 + 7 * (n - 1));
            // Overshooting carries into the next month, and this check turns it into MinValue; n
            // of 4 or less always fits, because the latest such day is the 28th.
            return d.Month == month ? d : DateTime.MinValue;
        }

        /// <summary>
        /// Session of an activity held once: entries are due 14 days after the end
        /// </summary>
        private static ActivitySession Once(int number, DateTime start, double hours)
        {
            // One second is taken off so the session ends inside its last hour; a 24-hour session
            // from midnight ends at 23:59:59 the same day.
            DateTime end = start.AddHours(hours).AddSeconds(-1);
            // The deadline is the end's date plus 14 days at 23:59:59, so the end's time of day
            // does not move it.
            return new ActivitySession(number, start, end, end.Date.AddDays(14).AddHours(23).AddMinutes(59).AddSeconds(59));
        }

        /// <summary>
        /// Session of a repeating activity: entries are due on the 10th of the next month
        /// </summary>
        private static ActivitySession Repeating(int number, DateTime start, double hours, ActivitySession.InternationalDays day = ActivitySession.InternationalDays.None)
        {
            // Uses the same end-minus-one-second rule as Once, but gives the deadline as a
            // LastEntrySpan instead of a fixed date; the international day defaults to None.
            return new ActivitySession(number, start, start.AddHours(hours).AddSeconds(-1), new ActivitySession.LastEntrySpan(1, 10), day);
        }

        /// <summary>
        /// One session per month where the rule gives a start (MinValue = none that month)
        /// </summary>
        private static ActivitySession[] Monthly(int year, Func<int, DateTime> start, double hours, bool repeating)
        {
            List<ActivitySession> sessions = new List<ActivitySession>(12);
            for (int month = 1; month <= 12; month++)
            {
                // The rule is asked once per month, and a MinValue answer skips that month.
                DateTime d = start(month);
                if (d != DateTime.MinValue)
                {
                    // Numbers come from sessions.Count, so they run 0, 1, 2 without gaps even when
                    // months are skipped; the m % 3 == 1 sprint rule below gives January, April,
                    // July and October the numbers 0 to 3.
                    sessions.Add(repeating ? Repeating(sessions.Count, d, hours) : Once(sessions.Count, d, hours));
                }
            }
            return sessions.ToArray();
        }

        /// <summary>
        /// Calls the activity factory with each included year and the title for that year, then
        /// wraps the results in one group.
        /// </summary>
        private static ActivityGroup Group(string key, string title, int firstYear, int lastYear, Func<int, string, FistsActivity> activity, int resumeYear = 0)
        {
            // Years from firstYear to lastYear, and again from resumeYear (if given) to the last calendar year
            // From 2025 the title carries the year, except Snakes and Ladders, whose converters add month and year to it
            List<FistsActivity> activities = new List<FistsActivity>();
            // The loop always runs to the last calendar year, so a group whose lastYear is earlier
            // still gets its resumed years.
            for (int year = firstYear; year <= lastCalendarYear; year++)
            {
                // With resumeYear 0 only firstYear to lastYear is kept. Exchange Your Age passes
                // 2013 to 2016 and resumes at 2023, giving 2013 to 2016 and then 2023 to the last
                // calendar year.
                if (year <= lastYear || (resumeYear > 0 && year >= resumeYear))
                {
                    activities.Add(activity(year, year >= 2025 && key != ActivityGroup.EucwSnakesAndLaddersKey ? title + " " + year.ToString() : title));
                }
            }
            // The {month} and {year} markers are joined in as plain text here, not filled as
            // format arguments, so they stay in the message as written.
            return new ActivityGroup(key, title, activities.ToArray(), "There are no QSOs in the log for " + title + " in {month} {year}.");
        }

        private static FistsActivity Fists(int year, string title, string displayDates, string fileName, ActivitySession[] sessions,
            FistsActivity.ExchangeDetails exchange = stdExchange, string footer = "", FistsActivity.BandSetType bandSet = FistsActivity.BandSetType.AllBands, string[] bands = null,
            string columns = fistsColumns)
        {
            // One header per result: activities with several results per entry (one per day or session) take the next one
            string header = string.Join("&", Enumerable.Repeat(fistsHeader + columns, 8));
            // The file name gets literal {month} and {year} markers and a .txt extension, and
            // every activity built here reports monthly.
            return new FistsActivity(year, title, displayDates, fistsWebUrl, fistsEntryUrl, fileName + " {month} {year}.txt",
                FistsActivity.ReportingInterval.Monthly, bandSet, bands, header, fistsRecord, fistsFooter + footer, exchange, sessions);
        }

        private static FistsActivity Eucw(int year, string title, string displayDates, string entryUrl, string fileName, ActivitySession[] sessions)
        {
            // EUCW activities take the file name as given, have empty header and record formats,
            // and exchange only the two RST reports.
            return new FistsActivity(year, title, displayDates, "https://eucw.example/activities", entryUrl, fileName,
                FistsActivity.ReportingInterval.Monthly, FistsActivity.BandSetType.AllBands, null, string.Empty, string.Empty,
                FistsActivity.ExchangeDetails.RstRcvd | FistsActivity.ExchangeDetails.RstSent, sessions);
        }

        /// <summary>
        /// The built-in activity calendar: every activity group of the Activities tab, with its activity for each
        /// year its converter handles, up to the last calendar year.
        /// </summary>
        private static ActivityCalendar InitializeCalendar()
        {
            // A local copy of lastCalendarYear keeps the many year ranges below short.
            const int last = lastCalendarYear;
            // Display-date texts for one-day and week-long activities; activities with several
            // sessions pass their own text, such as "[s:0] and [s:1]" for the two Sprint groups.
            const string oneDay = "[s:0]", week = "[s:0] - [e:0]";
            // Appended after fistsFooter for Bug Key Week, Mechanical Key Days and Straight Key
            // Week. From 2023 Mechanical Key Days becomes a seven-day Mechanical Key Week instead
            // of 48 hours, and Straight Key Week runs eight days in 2023 and 2024 and seven in
            // other years.
            const string keyFooter = "Unique callsigns: {34}\r\n";
            // Shorthands for the NthDay calls: Dot Dot Dash falls on the second Saturday of August
            // and G3ZQS Straight Key on the fourth Saturday of September. The three 24-hour sprint
            // series split the months by m % 3, so each month belongs to exactly one series.
            DayOfWeek sat = DayOfWeek.Saturday, sun = DayOfWeek.Sunday;
            // intDays and intDates are parallel arrays: International Days builds session i from
            // entry i of intDays and row i of intDates (month, then day of month), so both must
            // keep the same length and order.
            ActivitySession.InternationalDays[] intDays = { ActivitySession.InternationalDays.Wales, ActivitySession.InternationalDays.Ireland,
                ActivitySession.InternationalDays.England, ActivitySession.InternationalDays.Europe, ActivitySession.InternationalDays.IsleOfMan,
                ActivitySession.InternationalDays.France, ActivitySession.InternationalDays.Germany, ActivitySession.InternationalDays.Scotland };
            // Each row becomes a 24-hour Repeating session starting at midnight on that day of
            // year y.
            int[,] intDates = { { 3, 1 }, { 3, 17 }, { 4, 23 }, { 5, 9 }, { 7, 5 }, { 7, 14 }, { 10, 3 }, { 11, 30 } };

            // Each Group call takes a factory (y = year, t = title) that returns that year's
            // activity, so rules that change over time are year tests inside it. FISTS Ladder and
            // Fifth Sundays drop RstSent up to 2015. Two Metre Activity runs every Tuesday evening
            // before 2019, with sessions numbered by position after the MinValue filter, then
            // moves to three June Tuesdays. Cumulatives number the second and fourth Wednesdays of
            // month m as 2m-2 and 2m-1, giving 0 to 23. Snakes and Ladders has one session per
            // month lasting DaysInMonth x 24 hours.
            ActivityGroup[] groups =
            {
                Group(ActivityGroup.FistsLadderKey, "FISTS Ladder", firstCalendarYear, last, (y, t) => Fists(y, t, "2nd and 4th Sundays, 14:00-16:00 and 18:00-20:00", "FISTS Ladder",
                    new[] { Repeating(0, new DateTime(y, 1, 1, 14, 0, 0), 2), Repeating(1, new DateTime(y, 1, 1, 18, 0, 0), 2) }, y <= 2015 ? nameRstExchange : stdExchange)),
                Group(ActivityGroup.EucwSnakesAndLaddersKey, "EUCW Snakes and Ladders", 2014, last, (y, t) => Eucw(y, t, "Every month", "snakesandladders@eucw.example", "EUCW Snakes and Ladders {month} {year}.adi",
                    Enumerable.Range(1, 12).Select(m => Repeating(m - 1, new DateTime(y, m, 1), 24 * DateTime.DaysInMonth(y, m))).ToArray())),
                Group(ActivityGroup.EucwQrsWeekKey, "EUCW QRS Week", firstCalendarYear, last, (y, t) => Eucw(y, t, week, "qrsweek@eucw.example", "EUCW QRS Week {year}.txt",
                    new[] { Once(0, NthDay(y, 4, DayOfWeek.Monday, 3), 24 * 7) })),
                Group(ActivityGroup.FistsFifthSundaysKey, "FISTS Fifth Sundays", firstCalendarYear, last, (y, t) => Fists(y, t, "Fifth Sundays", "FISTS Fifth Sundays",
                    Monthly(y, m => NthDay(y, m, sun, 5), 24, true), y <= 2015 ? nameRstExchange : stdExchange)),
                Group(ActivityGroup.FistsInternationalDaysKey, "FISTS International Days", firstCalendarYear, last, (y, t) => Fists(y, t, "National days", "FISTS International Days",
                    Enumerable.Range(0, intDays.Length).Select(i => Repeating(i, new DateTime(y, intDates[i, 0], intDates[i, 1]), 24, intDays[i])).ToArray(), nameRstExchange)),
                Group(ActivityGroup.FistsCumulativesKey, "FISTS Cumulatives", 2016, last, (y, t) => Fists(y, t, "2nd and 4th Wednesdays, 19:00-21:00", "FISTS Cumulatives",
                    Enumerable.Range(1, 12).SelectMany(m => new[] { Once(2 * m - 2, NthDay(y, m, DayOfWeek.Wednesday, 2, 19), 2), Once(2 * m - 1, NthDay(y, m, DayOfWeek.Wednesday, 4, 19), 2) }).ToArray())),
                Group(ActivityGroup.FistsTwoMetreKey, "FISTS Two Metre Activity", firstCalendarYear, last, (y, t) => Fists(y, t, y < 2019 ? "Tuesdays, 19:00-21:00" : "[s:0], [s:1] and [s:2]", "FISTS Two Metre",
                    y < 2019 ? Enumerable.Range(1, 12).SelectMany(m => Enumerable.Range(1, 5).Select(n => NthDay(y, m, DayOfWeek.Tuesday, n, 19))).Where(d => d != DateTime.MinValue).Select((d, i) => Repeating(i, d, 2)).ToArray()
                        : new[] { Repeating(0, NthDay(y, 6, DayOfWeek.Tuesday, 1, 19), 2), Repeating(1, NthDay(y, 6, DayOfWeek.Tuesday, 2, 19), 2), Repeating(2, NthDay(y, 6, DayOfWeek.Tuesday, 3, 19), 2) },
                    y < 2016 ? FistsActivity.ExchangeDetails.Name | FistsActivity.ExchangeDetails.RstRcvd | FistsActivity.ExchangeDetails.Locator4 : y < 2019 ? stdExchange | FistsActivity.ExchangeDetails.Locator4 : stdExchange,
                    "Maximum distance: {4}\r\nSession 1: {21} QSOs x {22} points x {23} countries = {24}\r\nSession 2: {25} QSOs x {26} points x {27} countries = {28}\r\nSession 3: {29} QSOs x {30} points x {31} countries = {32}\r\nTotal: {33}\r\n",
                    FistsActivity.BandSetType.UserDefined, new[] { "2m" })),
                Group(ActivityGroup.FistsDotDotDashKey, "FISTS Dot Dot Dash Day", firstCalendarYear, last, (y, t) => Fists(y, t, oneDay, "FISTS Dot Dot Dash",
                    new[] { Once(0, NthDay(y, 8, sat, 2), 24) }, FistsActivity.ExchangeDetails.Name)),
                Group(ActivityGroup.FistsExchangeYourAgeWeekKey, "FISTS Exchange Your Age Week", firstCalendarYear, 2016, (y, t) => Fists(y, t, week, "FISTS Exchange Your Age Week",
                    new[] { Once(0, new DateTime(y, 3, 1), 24 * 7) }, y == 2016 ? stdExchange : (y < 2016 ? nameRstExchange : stdExchange) | FistsActivity.ExchangeDetails.Age, "Age points: {2}\r\nTotal: {3}\r\n"), 2023),
                Group(ActivityGroup.FistsTopGunKey, "FISTS Top Gun", 2024, last, (y, t) => Fists(y, t, oneDay, "FISTS Top Gun", new[] { Once(0, NthDay(y, 4, sat, 3, 12), 12) })),
                Group(ActivityGroup.FistsEuropeanTourKey, "FISTS European Tour", 2024, last, (y, t) => Fists(y, t, week, "FISTS European Tour", new[] { Once(0, new DateTime(y, 5, 1), 24 * 31) })),
                Group(ActivityGroup.FistsG0aydMemorialKey, "FISTS G0AYD Memorial", 2024, last, (y, t) => Fists(y, t, oneDay, "FISTS G0AYD Memorial", new[] { Once(0, NthDay(y, 9, sun, 1), 24) })),
                Group(ActivityGroup.FistsBonfireNightValvesKey, "FISTS Bonfire Night Valves", 2024, last, (y, t) => Fists(y, t, oneDay, "FISTS Bonfire Night Valves", new[] { Once(0, new DateTime(y, 11, 5), 24) })),
                Group(ActivityGroup.FistsBugKeyWeekKey, "FISTS Bug Key Week", 2025, last, (y, t) => Fists(y, t, week, "FISTS Bug Key Week", new[] { Once(0, NthDay(y, 10, DayOfWeek.Monday, 2), 24 * 7) }, footer: keyFooter)),
                Group(ActivityGroup.FistsThreeHourSprintKey, "FISTS Three Hour Sprint", 2025, last, (y, t) => Fists(y, t, oneDay, "FISTS Three Hour Sprint", new[] { Once(0, NthDay(y, 2, sat, 3), 24) }, FistsActivity.ExchangeDetails.RstRcvd | FistsActivity.ExchangeDetails.RstSent)),
                Group(ActivityGroup.FistsMechanicalKey24HourSprintsKey, "FISTS Mechanical Key 24 Hour Sprints", 2025, last, (y, t) => Fists(y, t, "[ss:0], [ss:1], [ss:2], [ss:3]", "FISTS Mechanical Key 24 Hour Sprint",
                    Monthly(y, m => m % 3 == 1 ? NthDay(y, m, sat, 2) : DateTime.MinValue, 24, false))),
                Group(ActivityGroup.FistsStraightKey24HourSprintsKey, "FISTS Straight Key 24 Hour Sprints", 2025, last, (y, t) => Fists(y, t, "[ss:0], [ss:1], [ss:2], [ss:3]", "FISTS Straight Key 24 Hour Sprint",
                    Monthly(y, m => m % 3 == 2 ? NthDay(y, m, sat, 2) : DateTime.MinValue, 24, false))),
                Group(ActivityGroup.FistsBugKey24HourSprintsKey, "FISTS Bug Key 24 Hour Sprints", 2025, last, (y, t) => Fists(y, t, "[ss:0], [ss:1], [ss:2], [ss:3]", "FISTS Bug Key 24 Hour Sprint",
                    Monthly(y, m => m % 3 == 0 ? NthDay(y, m, sat, 2) : DateTime.MinValue, 24, false))),
                Group(ActivityGroup.FistsMechanicalKeyDaysKey, "FISTS Mechanical Key Days", 2016, last, (y, t) => Fists(y, t, week, y >= 2023 ? "FISTS Mechanical Key Week" : "FISTS Mechanical Key Days",
                    new[] { Once(0, NthDay(y, 11, sat, 2), y >= 2023 ? 24 * 7 : 48) }, footer: keyFooter)),
                Group(ActivityGroup.FistsStraightKeyWeekKey, "FISTS Straight Key Week", firstCalendarYear, last, (y, t) => Fists(y, t, week, "FISTS Straight Key Week",
                    new[] { Once(0, NthDay(y, 6, DayOfWeek.Monday, 2), 24 * (y == 2023 || y == 2024 ? 8 : 7)) }, y <= 2015 ? nameRstExchange : stdExchange, keyFooter)),
                Group(ActivityGroup.FistsAccuracyChallengeKey, "FISTS Accuracy Challenge", 2016, last, (y, t) => Fists(y, t, "[s:0] and [s:1]", "FISTS Accuracy Challenge",
                    new[] { Once(0, NthDay(y, 1, sat, 2), 24), Once(1, NthDay(y, 1, sun, 2), 24) }, footer: "Bonus points: {5}\r\nBonus: {6}\r\n")),
                Group(ActivityGroup.FistsListenForLearnersKey, "FISTS Listen For Learners", 2018, last, (y, t) => Fists(y, t, week, "FISTS Listen For Learners", new[] { Once(0, NthDay(y, 9, DayOfWeek.Monday, 2), 24 * 7) })),
                Group(ActivityGroup.FistsWordSearchKey, "FISTS Word Search", 2018, 2021, (y, t) => Fists(y, t, week, "FISTS Word Search", new[] { Once(0, new DateTime(y, 1, 1), 24 * 31) },
                    footer: "Open letters: {7}, final QSO {8}\r\nQRP letters: {9}, final QSO {10}\r\n")),
                Group(ActivityGroup.FistsWinterSportsKey, "FISTS Winter Sports", 2019, last, (y, t) => Fists(y, t, week, "FISTS Winter Sports", new[] { Once(0, new DateTime(y, 2, 1), 24 * 14) },
                    footer: "Ski jump QRP {11} Open {12}\r\nAlpine skiing QRP {13} Open {14}\r\nCross-country skiing QRP {15} Open {16}\r\nBobsleigh QRP {17} Open {18}\r\nSpeed skating QRP {19} Open {20}\r\n")),
                Group(ActivityGroup.FistsDunkirkMemorialKey, "FISTS Dunkirk Memorial", 2020, last, (y, t) => Fists(y, t, week, "FISTS Dunkirk Memorial", new[] { Once(0, new DateTime(y, 5, 26), 24 * 10) }, FistsActivity.ExchangeDetails.Locator4)),
                Group(ActivityGroup.FistsAnniversaryKey, "FISTS Anniversary", 2022, last, (y, t) => Fists(y, t, week, "FISTS Anniversary", new[] { Once(0, new DateTime(y, 4, 1), 24 * 30) })),
                Group(ActivityGroup.FistsChadburnCupKey, "FISTS Chadburn Cup", 2022, last, (y, t) => Fists(y, t, week, "FISTS Chadburn Cup", new[] { Once(0, NthDay(y, 3, sat, 2), 48) },
                    columns: "Date,Time,Callsign,Station callsign,Operator,Frequency,RST received,RST sent,Member,Points,Explanation\r\n")),
                Group(ActivityGroup.FistsRoyalPlatinumJubileeKey, "FISTS Royal Platinum Jubilee", 2022, last, (y, t) => Fists(y, t, week, "FISTS Royal Platinum Jubilee", new[] { Once(0, new DateTime(y, 6, 2), 24 * 4) })),
                Group(ActivityGroup.FistsWinterWarmerKey, "FISTS Winter Warmer", 2023, 2023, (y, t) => Fists(y, t, week, "FISTS Winter Warmer", new[] { Once(0, new DateTime(y, 1, 9), 24 * 7) })),
                Group(ActivityGroup.FistsBigBenKey, "FISTS Big Ben", 2023, 2023, (y, t) => Fists(y, t, week, "FISTS Big Ben", new[] { Once(0, new DateTime(y, 7, 10), 24 * 7) })),
                Group(ActivityGroup.FistsWinYearbookKey, "FISTS Win a Yearbook", 2023, 2023, (y, t) => Fists(y, t, week, "FISTS Win a Yearbook", new[] { Once(0, new DateTime(y, 12, 1), 24 * 31) })),
                Group(ActivityGroup.FistsWinRogerSoFarKey, "FISTS Win Roger So Far", 2024, 2024, (y, t) => Fists(y, t, week, "FISTS Win Roger So Far", new[] { Once(0, new DateTime(y, 3, 4), 24 * 7) })),
                Group(ActivityGroup.FistsCallThatAnAerialKey, "FISTS Call That An Aerial", 2024, last, (y, t) => Fists(y, t, week, "FISTS Call That An Aerial", new[] { Once(0, NthDay(y, 8, DayOfWeek.Monday, 3), 24 * 7) })),
                Group(ActivityGroup.FistsWordSearchCrosswordKey, "FISTS Word Search Crossword", 2025, last, (y, t) => Fists(y, t, week, "FISTS Word Search Crossword", new[] { Once(0, new DateTime(y, 1, 1), 24 * 31) },
                    footer: "Crossword words: {35}\r\nCrossword time: {36}\r\n", columns: "Date,Callsign,Band,Time,Mode,Points,Comment\r\n")),
                Group(ActivityGroup.FistsWhat3WordsKey, "FISTS What3Words", 2021, last, (y, t) => Fists(y, t, week, "FISTS What3Words", new[] { Once(0, new DateTime(y, 10, 1), 24 * 31) })),
                Group(ActivityGroup.FistsSprintKey, "Sprint", firstCalendarYear, last, (y, t) => Fists(y, t, "[s:0] and [s:1]", "FISTS Sprint",
                    new[] { Once(0, NthDay(y, 4, sat, 2, 17), 4), Once(1, NthDay(y, 10, sat, 2, 17), 4) })),
                Group(ActivityGroup.FistsSprintQrsKey, "Sprint QRS", firstCalendarYear, last, (y, t) => Fists(y, t, "[s:0] and [s:1]", "FISTS Sprint QRS",
                    new[] { Once(0, NthDay(y, 2, sat, 2, 17), 4), Once(1, NthDay(y, 8, sat, 2, 17), 4) })),
                Group(ActivityGroup.FistsG3zqsStraightKeyKey, "G3ZQS Straight Key Contest", firstCalendarYear, last, (y, t) => Fists(y, t, oneDay, "FISTS G3ZQS Straight Key",
                    new[] { Once(0, NthDay(y, 9, sat, 4), 24) })),
            };

            // Sets the same activity-to-group back-link that LoadCalendar(string) sets, so
            // built-in and loaded calendars behave alike for code that reads activity.Group.
            foreach (ActivityGroup group in groups)
            {
                foreach (FistsActivity activity in group.Activities)
                {
                    activity.Group = group;
                }
            }
            // The groups are passed in array order, together with 1 January of lastCalendarYear.
            return new ActivityCalendar(FistsCalendarVersion, new DateTime(lastCalendarYear, 1, 1), groups);
        }
        #endregion
    }
}
