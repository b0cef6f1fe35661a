// Awards, the callsign checklist, RSGB contests and the country list,
// member and CC-number rules they rest on. The member list is tests/data/e/memberlist.csv (the club's
// CSV form, imported by the program's own FistsLookup.CreateMemberList); country.xml and the CC-number
// store are the program's shipped data files.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuavaVan;
using Xunit;

/// <summary>
/// Builds small logs timed from one fixed moment, runs the program's award, checklist and contest
/// converters on them, and checks their scores and output text.
/// </summary>
public class AwardsTests
{
    /// <summary>
    /// Every QSO's TIME_ON is Day plus its minute offset; the contest test moves the times
    /// afterwards.
    /// </summary>
    private static readonly DateTime Day = new DateTime(2026, 6, 2, 10, 0, 0);
    /// <summary>
    /// The default entrant for CheckAwards, set once the member lookup is loaded.
    /// </summary>
    private static readonly Callsign Entrant;

    static AwardsTests()
    {
        // The member list is created from the CSV and the lookup loaded before GetCallsign. The
        // member-list test shows that a later list change needs ResetFistsLookup before callsigns
        // see it.
        ProgramStart.Ensure();
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        FistsLookup.CreateMemberList(Path.Combine(dir, "data", "e", "memberlist.csv"));
        Callsign.LoadFistsLookup();
        Entrant = Callsign.GetCallsign("G0XZZ");
    }

    /// <summary>
    /// Rows are filled in the order listed below. Each QSO lasts 35 minutes, and QSO_COMPLETE is Y.
    /// </summary>
    private static LogbookDataSet.LOGBOOKDataTable Log(params object[][] qsos)
    {
        // call, minutes after Day, band, mode, member no, CC no, state, grid square, received report
        LogbookDataSet.LOGBOOKDataTable tbl = new LogbookDataSet.LOGBOOKDataTable();
        foreach (object[] q in qsos)
        {
            LogbookDataSet.LOGBOOKRow row = tbl.NewLOGBOOKRow();
            row.COL_CALL = (string)q[0];
            row.COL_TIME_ON = Day.AddMinutes((int)q[1]);
            row.COL_TIME_OFF = Day.AddMinutes((int)q[1] + 35);
            row.COL_BAND = (string)q[2];
            row.COL_MODE = (string)q[3];
            row.COL_FISTS = (int)q[4];
            row.COL_FISTS_CC = (int)q[5];
            row.COL_STATE = (string)q[6];
            row.COL_GRIDSQUARE = (string)q[7];
            row.COL_RST_RCVD = (string)q[8];
            // "599 " plus the offset gives each row a different sent report.
            row.COL_RST_SENT = "599 " + q[1];
            row.COL_NAME = "Op";
            row.COL_QTH = "Town";
            row.COL_QSO_COMPLETE = "Y";
            tbl.AddLOGBOOKRow(row);
        }
        return tbl;
    }

    /// <summary>
    /// Builds a row for Log with an empty grid square and received report 599. The tests pass -1
    /// where a QSO has no member or CC number.
    /// </summary>
    private static object[] Qso(string call, int minutes, int member, int cc, string state = "", string band = "20m", string mode = "CW")
    {
        return new object[] { call, minutes, band, mode, member, cc, state, "", "599" };
    }

    /// <summary>
    /// The progress callback is ignored. Results are read from the shared
    /// Utilities.FistsAwards.Awards list, so this returns the award as scored by this Convert call.
    /// </summary>
    private static FistsAward CheckAwards(LogbookDataSet.LOGBOOKDataTable log, string title, Callsign entrant = null)
    {
        new FistsAwardsConverter((p, n, r) => { }).Convert(entrant ?? Entrant, log, new MessageReporting("Report on FISTS Awards", true, MessageReporting.ReportType.Award), false, out _);
        return Utilities.FistsAwards.Awards.First(a => a.Title == title);
    }

    /// <summary>
    /// DoEvents processes the messages that Show queued, so the form has loaded before the caller
    /// checks it.
    /// </summary>
    private static T Opened<T>(T form) where T : Form
    {
        form.Show();
        Application.DoEvents();
        return form;
    }

    [Fact]
    public void CheckAwardsScoresTheLogAndTheApplicationFileHoldsItsQsos()
    {
        LogbookDataSet.LOGBOOKDataTable log = Log(Qso("G0XAA", 0, 1001, 101), Qso("GM0XAB", 40, 1002, 102),
            Qso("DL1XAC", 80, 1003, 103), Qso("K1XAD", 120, 1004, -1, "MA"), Qso("VK2XAE", 160, 1005, -1));
        FistsAward century = CheckAwards(log, "Century Basic");
        // 1 point for a member in the entrant's own DXCC entity, 2 for one elsewhere
        Assert.Equal(1 + 2 + 2 + 2 + 2, century.PointsAchieved);
        Assert.Equal(5, century.QsoList.Count);
        Assert.Equal(3, Utilities.FistsAwards.Awards.First(a => a.Title == "Platinum").PointsAchieved);
        // K1XAD is the only QSO given a state (MA).
        Assert.Equal(1, Utilities.FistsAwards.Awards.First(a => a.Title == "USA Worked All States").PointsAchieved);

        // Every details dialog opens on its award, and the application is saved as a file
        FistsAward was = Utilities.FistsAwards.Awards.First(a => a.Title == "USA Worked All States");
        FistsAward nightmare = Utilities.FistsAwards.Awards.First(a => a.Title == "Nightmare Alpha-Numeric");
        FistsAward prefix = Utilities.FistsAwards.Awards.First(a => a.Title == "Prefix");
        FISTSLogConv.SourceDetails source = new FISTSLogConv.SourceDetails();
        Form[] forms = { new FistsAwardDetails(century, Entrant, source), new FistsAwardDetailsUsaWas(was, Entrant, source),
            new FistsAwardDetailsAlphaNumeric(nightmare, Entrant, source), new FistsAwardDetailsPrefix(prefix, Entrant, source),
            new FistsAwardQsoDetails(Entrant, century, century.QsoList[0]) };
        foreach (Form form in forms)
        {
            Opened(form);
            // Each dialog's title starts with "FISTS Award".
            Assert.StartsWith("FISTS Award", form.Text);
            form.Close();
        }
        FistsAwardCreateApplication create = Opened(new FistsAwardCreateApplication(century, Entrant, source));
        string file = Path.Combine(Path.GetTempPath(), "award-" + Guid.NewGuid().ToString("N") + ".csv");
        // SaveApplicationInFile is private, so it is reached by reflection. If it is renamed,
        // GetMethod returns null and Invoke throws.
        typeof(FistsAwardCreateApplication).GetMethod("SaveApplicationInFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(create, new object[] { file });
        create.Close();
        string application = File.ReadAllText(file);
        // The file is deleted before the assertions, so a failing assertion does not leave it
        // behind.
        File.Delete(file);
        foreach (string call in new[] { "G0XAA", "GM0XAB", "DL1XAC", "K1XAD", "VK2XAE" })
            Assert.Contains(call, application);
        Assert.Contains("Award:,Century Basic", application);
    }

    [Fact]
    public void CcNumbersCountOnlyWhenTheStoreConfirmsThem()
    {
        HashStore store = HashStore.Create(2);
        // Stores one member/CC pair, member 1001 with CC 101.
        store.DeSerialize(HashStore.CreateRecord(1001, 101), false);
        Assert.Equal(HashStore.ExistsState.FoundCorrect, store.Exists(1001, 101));
        Assert.Equal(HashStore.ExistsState.FoundIncorrect, store.Exists(1001, 102));
        // The three states: member and CC both match, the member is found with another CC, or the
        // member is absent.
        Assert.Equal(HashStore.ExistsState.NotFound, store.Exists(1004, 101));

        // A wrong CC number and a QSO that is not CW score no Platinum point
        FistsAward platinum = CheckAwards(Log(Qso("G0XAA", 0, 1001, 999), Qso("GM0XAB", 40, 1002, 102, mode: "SSB"),
            Qso("DL1XAC", 80, 1003, 103)), "Platinum");
        Assert.Equal(1, platinum.PointsAchieved);
        Assert.Equal("DL1XAC", platinum.QsoList.Single().Callsign.ToString());
    }

    [Fact]
    public void BrilavanEntrantsAwardsTakeInTheBuiltInBrilavanQsos()
    {
        // Q3CCC is the BRILAVAN entrant; its empty log still scores the four QSOs of the program's resource
        FistsAward century = CheckAwards(Log(), "Century Basic", Callsign.GetCallsign("Q3CCC"));
        // Cleared before the assertion below, so a failure there cannot leave the flag set for
        // later tests.
        Utilities.FistsAwards.IsBrilavan = false;   // latched by Convert; the other tests' entrant is not BRILAVAN
        Assert.Equal(new[] { "G0XAA", "DL1XAC", "K1XAD", "VK2XAE" }, century.QsoList.Select(q => q.Callsign.ToString()));
    }

    [Fact]
    public void CallsignChecklistForAYearListsEachCallsignAndBandOnce()
    {
        // G0XAA appears twice on 20m. DL1XAC is on 6m, which is not in the band set, and the next
        // line also moves it into the previous year.
        LogbookDataSet.LOGBOOKDataTable log = Log(Qso("G0XAA", 0, 1001, 101), Qso("G0XAA", 60, 1001, 101),
            Qso("K1XAD", 120, 1004, -1, band: "40m"), Qso("DL1XAC", 180, -1, -1, band: "6m"));
        ((LogbookDataSet.LOGBOOKRow)log.Rows[3]).COL_TIME_ON = new DateTime(2025, 12, 31);
        StringDictionary bands = new StringDictionary { { "20m", "20m" }, { "40m", "40m" } };
        new CallsignChecklistConverter().Convert(Entrant, log, new MessageReporting(MessageReporting.ReportType.Activity),
            6, 7, "June", 2026, 2026, 63, 3, bands, CallsignChecklistConverter.Period.ThisYear, out FistsActivityResultSet entry);
        // G0XAA is listed once and K1XAD once. DL1XAC is excluded by both its year and its band.
        Assert.Equal(2, entry.Qsos);
        Assert.StartsWith("Callsign Checklist for G0XZZ for 2026", entry.Title);
        Assert.Contains("!\tG0XAA\t20m\t2026/06/02", entry.Text);
        Assert.DoesNotContain("DL1XAC", entry.Text);
        // rows x columns: the second callsign goes down the first column
        Assert.Contains("\tK1XAD\t40m", entry.Text.Split('\n')[3]);
    }

    [Fact]
    public void RsgbVhfContestEntryIsAnEdiFileWithCoverSheetAndClaimedScore()
    {
        // 50 MHz UKAC of June 2026: fourth Tuesday, 19:00 to 21:30 during summer time
        RsgbVhfContestCoverSheet coverSheet = new RsgbVhfContestCoverSheet
        {
            ContestId = RsgbContestId.C50MHzUkac, Section = new RsgbContestSection("AR", "Restricted"),
            Date = new RsgbContestDate { StartDate = new DateTime(2026, 6, 1) }, Band = new RsgbContestBand(RsgbContestBandId.B50MHz),
            PCall = "G0XZZ", PWWLo = "IO91WM", RName = "Sam", SPowe = 10,
        };
        // The scorer works out the contest's start from the cover sheet's month.
        RsgbContestScorer scorer = new RsgbContestScorer(coverSheet);
        Assert.Equal(new DateTime(2026, 6, 23, 19, 0, 0), scorer.Contest.StartDate);
        DateTime start = scorer.Contest.StartDate;
        LogbookDataSet.LOGBOOKDataTable log = Log(new object[] { "G4ABC", 0, "6m", "CW", -1, -1, "", "IO92AA", "599 001" },
            new object[] { "F6ABC", 5, "6m", "CW", -1, -1, "", "JN18EU", "599 002" },
            new object[] { "G4ABC", 10, "6m", "CW", -1, -1, "", "IO92AA", "599 003" });
        foreach (LogbookDataSet.LOGBOOKRow row in log)
            row.COL_TIME_ON = start.AddMinutes(row.COL_TIME_ON.Subtract(Day).TotalMinutes);
        new RsgbVhfContestConverter().Convert(Entrant, log, new MessageReporting(MessageReporting.ReportType.Activity),
            start, scorer, "CW", out FistsActivityResultSet entry);
        int km1 = (int)Math.Ceiling(MaidenheadLocator.Distance("IO91WM", "IO92AA"));
        int km2 = (int)Math.Ceiling(MaidenheadLocator.Distance("IO91WM", "JN18EU"));
        // The claimed score adds each QSO's distance rounded up to a whole km. The repeat G4ABC
        // contact adds nothing.
        Assert.Equal(km1 + km2, entry.Score);
        string[] lines = entry.Text.Split(new[] { "\r\n" }, StringSplitOptions.None);
        Assert.Equal("[REG1TEST;1]", lines[0]);
        Assert.Contains("PCall=G0XZZ", lines);
        Assert.Contains("PWWLo=IO91WM", lines);
        // M4: squares and DXCC entities are the multipliers
        Assert.Contains("CToSc=" + ((km1 + km2) * (2 + 2)), lines);
        // The CToSc line above is the distance total times 4: two squares (IO92, JN18) plus two
        // entities. CODXC holds the farther station, F6ABC, with its km2.
        Assert.Contains("CODXC=F6ABC;JN18EU;" + km2, lines);
        // The record count includes the duplicate, so all three logged QSOs are written.
        Assert.Contains("[QSORecords;3]", lines);
        // The second G4ABC contact, at 19:10, is marked D.
        Assert.EndsWith(";D", lines.First(l => l.StartsWith("260623;1910;G4ABC")));
    }

    [Fact]
    public void RsgbUkacAfterSummerTimeEndsStartsAnHourLater()
    {
        // October 2026: summer time ends on Sunday the 25th, so the UKAC on Tuesday the 27th runs 20:00 to 22:30
        RsgbContest.GetUKACDates(new DateTime(2026, 10, 1), RsgbContestBandId.B50MHz, out DateTime start, out DateTime end);
        Assert.Equal(new DateTime(2026, 10, 27, 20, 0, 0), start);
        // The UKAC runs two and a half hours.
        Assert.Equal(new DateTime(2026, 10, 27, 22, 30, 0), end);
    }

    [Fact]
    public void Rsgb80mCabrilloFileScoresOnePointPerStation()
    {
        RsgbHfContestInstance instance = new RsgbHfContestInstance
        {
            CabrilloTitle = "RSGB-80M-CC", Contest = new RsgbHfContest { ContestId = RsgbHfContestId.Rsgb80mClubChampionship2012, Title = "80m CC" },
            Start = Day, End = Day.AddHours(2), OperatorCategory = RsgbHfContestOperatorCategory.SingleOp,
            ModeCategory = RsgbHfContestModeCategory.Cw, PowerCategory = RsgbHfContestPowerCategory.Qrp, Bands = new[] { "80m" },
            Name = "Sam", Club = "Club", Address = new[] { "Street" }, Soapbox = new string[0], EntrantCallsign = "G0XZZ",
        };
        // G4ABC is worked twice inside the window. The second G3XYZ, 200 minutes after Day, is
        // past End, which is two hours after Start.
        LogbookDataSet.LOGBOOKDataTable log = Log(new object[] { "G4ABC", 0, "80m", "CW", -1, -1, "", "", "599 001" },
            new object[] { "G4ABC", 10, "80m", "CW", -1, -1, "", "", "599 002" }, new object[] { "G3XYZ", 20, "80m", "CW", -1, -1, "", "", "599 003" },
            new object[] { "G3XYZ", 200, "80m", "CW", -1, -1, "", "", "599 004" });
        // A logged received serial (ADIF SRX) is kept
        LogbookDataSet.LOGBOOKRow srx = (LogbookDataSet.LOGBOOKRow)log.Rows[2];
        // The received serial 7 should appear as 007 after the received report 579.
        srx.COL_SRX = 7;
        srx.COL_RST_RCVD = "579";
        new RsgbCcCabrilloConverter().Convert(Entrant, log, new MessageReporting(MessageReporting.ReportType.Activity), instance, out FistsActivityResultSet entry);
        Assert.StartsWith("START-OF-LOG:", entry.Text);
        // One point for each station, G4ABC and G3XYZ; G4ABC's second contact adds nothing.
        Assert.Contains("CLAIMED-SCORE: 2", entry.Text);
        // Both G4ABC contacts and the first G3XYZ are written. The QSO outside the window is not.
        Assert.Equal(3, entry.Text.Split('\n').Count(l => l.StartsWith("QSO:")));
        Assert.Contains("G3XYZ         579 007", entry.Text);
        Assert.Contains("END-OF-LOG:", entry.Text);
    }

    [Fact]
    public void CallsignPrefixesResolveToTheirDxccEntities()
    {
        CountryList list = CountryList.GetCountryList(CountryList.ListType.Cl2b, true);
        DateTime now = DateTime.UtcNow;
        Assert.Equal(223, list.GetDxccCountryByCallsign("G3ZOD", now, out string country));
        Assert.Equal("England", country);
        Assert.Equal(279, list.GetDxccCountryByCallsign("GM4ABC", now, out _));
        // A slash suffix that is a prefix of another entity decides the entity, 1 here, over G.
        Assert.Equal(1, list.GetDxccCountryByCallsign("G3ZOD/VE3", now, out _));
        // A slash prefix decides the entity here too, 223 for M/K6DF.
        Assert.Equal(223, list.GetDxccCountryByCallsign("M/K6DF", now, out _));
        Assert.Equal(291, list.GetDxccCountryByCallsign("K6DF", now, out country));
        Assert.Equal("United States Of America", country);
        Assert.Equal(110, list.GetDxccCountryByCallsign("KH6XYZ", now, out _));
        // With two slashes, the lookup is expected to return 0.
        Assert.Equal(0, list.GetDxccCountryByCallsign("GW3/G3ZOD/MM", now, out _));
        // A deleted entity's prefix is valid only up to its end date
        Assert.Equal(2, list.GetDxccCountryByCallsign("A1ABC", new DateTime(1990, 1, 1), out _));
        Assert.Equal(-1, list.GetDxccCountryByCallsign("A1ABC", now, out _));
        Assert.Equal("EU", list.GetDxccContinentByNumber(230, out _));
        // An unknown number is -1 with an empty name
        Assert.Equal(-1, list.GetDxccCountryByNumber(999, out country));
        Assert.Equal(string.Empty, country);
        Assert.Equal(-1, list.GetDxccCountryByName("Nowhere", now));
        Assert.Equal(230, list.GetDxccCountryByName("Federal Republic Of Germany", now));
    }

    [Fact]
    public void AMemberLeftOutOfANewMemberListIsNoLongerAMember()
    {
        string full = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "e", "memberlist.csv");
        string shorter = Path.Combine(Path.GetTempPath(), "e1-" + Guid.NewGuid().ToString("N") + ".csv");
        // Writes the list without JA1XAF's line, so it drops exactly that member.
        File.WriteAllLines(shorter, File.ReadAllLines(full).Where(l => !l.Contains(",JA1XAF,")));
        // Under the full list, JA1XAF is member 1006.
        Assert.Equal(1006, Callsign.GetCallsign("JA1XAF").FistsMemberNo);
        try
        {
            FistsLookup.CreateMemberList(shorter);
            Callsign.ResetFistsLookup();   // what the main form does for MemberListUpdated
            Assert.Equal(-1, Callsign.GetCallsign("JA1XAF").FistsMemberNo);
            Assert.False(Callsign.GetCallsign("JA1XAF").IsCurrentFistsMember);
        }
        finally
        {
            // Restores the full list and the lookup even if an assertion fails, so later tests see
            // all members.
            FistsLookup.CreateMemberList(full);
            Callsign.ResetFistsLookup();
            File.Delete(shorter);
        }
    }

    [Fact]
    public void CountryListThatFailsToLoadDoesNotBlockLaterCalls()
    {
        CountryList list = CountryList.GetCountryList(CountryList.ListType.Cl2b, true);
        try
        {
            // Cl3b reads cty.tsv, which is not shipped, so its background load fails
            list.Reset();
            // Confirms the premise: the Cl3b data file is not there, so its load fails.
            Assert.False(File.Exists(new CountryListCl3b().CountriesAppPath));
            CountryList.GetCountryList(CountryList.ListType.Cl3b, true);
            // After a failed load, a second request on another thread must return within 30
            // seconds instead of waiting for ever.
            var second = System.Threading.Tasks.Task.Run(() => CountryList.GetCountryList(CountryList.ListType.Cl3b, true));
            Assert.True(second.Wait(TimeSpan.FromSeconds(30)));
        }
        finally
        {
            // Resets and reloads the Cl2b list so later tests get a loaded list.
            list.Reset();
            CountryList.GetCountryList(CountryList.ListType.Cl2b, true);
            CountryList.GetCountryList(CountryList.ListType.Cl2b, true);
        }
    }

    [Fact]
    public void LocatorDistancesAreGreatCircleKilometres()
    {
        // IO91WM (London) to JN18EU (Paris), about 340 km; one square apart is a few km
        double km = MaidenheadLocator.Distance("IO91WM", "JN18EU");
        Assert.InRange(km, 330, 350);
        // The locator is compared without regard to case: the distance is zero to 6 decimal
        // places.
        Assert.Equal(0, MaidenheadLocator.Distance("IO91WM", "io91wm"), 6);
        // Neighbouring subsquares at this latitude are between 4 and 5 km apart.
        Assert.InRange(MaidenheadLocator.Distance("IO91WM", "IO91WN"), 4, 5);
        // GetDistanceCeilingInt gives the same value as rounding the distance up.
        Assert.Equal(MLocator.GetDistanceCeilingInt("IO91WM", "JN18EU"), (int)Math.Ceiling(km));
        // An invalid locator throws ArgumentException instead of returning a distance.
        Assert.Throws<ArgumentException>(() => MaidenheadLocator.Distance("IO91", "ZZ99"));
    }
}
