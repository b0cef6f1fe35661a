// Sign-in and downloads, the version check, and sending activity entries and award applications, through the program's own code,
// against the club web-service stand-in stubs/ClubService, started here on https://localhost:44344/ with
// a copy of its data folder.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using QuavaVan;
using QuavaVan.FistsActivities;
using Xunit;

/// <summary>
/// Created once for the ClubServiceTests class through IClassFixture. The constructor copies the
/// service's data files into a new temp folder, starts the service on that copy and waits for its
/// first output line before setting the program's host and TLS state; Dispose stops the process and
/// deletes the copy.
/// </summary>
public sealed class ClubServiceFixture : IDisposable
{
    /// <summary>
    /// The GUID in "N" format gives each fixture its own folder name of 32 hex digits.
    /// </summary>
    public readonly string Data = Path.Combine(Path.GetTempPath(), "clubservice-" + Guid.NewGuid().ToString("N"));
    private readonly Process server;

    public ClubServiceFixture()
    {
        // Walks up one parent at a time until the folder holds stubs/ClubService; trimming a
        // trailing '/' makes each step reach the parent rather than only drop the slash.
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "stubs", "ClubService")))
            dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        string stub = Path.Combine(dir, "stubs", "ClubService");
        Directory.CreateDirectory(Data);
        foreach (string file in Directory.GetFiles(Path.Combine(stub, "data")))
            File.Copy(file, Path.Combine(Data, Path.GetFileName(file)));
        // The quotes keep paths with spaces as single script arguments; redirecting output needs
        // UseShellExecute false and lets the next line wait for the service.
        server = Process.Start(new ProcessStartInfo("sh", "\"" + stub + "/start.sh\" \"" + Data + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
        // ReadLine blocks until the script writes a line; null means its output closed first,
        // which the test takes as a failed start.
        Assert.True(server.StandardOutput.ReadLine() != null, "The stand-in did not start (is port 44344 in use?)");

        ProgramStart.Ensure();

        // What the program's start and its setting webServiceHost = 2 (localhost) do
        QuavaVan.Properties.Settings.Default.webServiceHost = 2;
        // These come after ProgramStart.Ensure so they are the values in force for the tests; the
        // protocol setting applies to the whole process.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        Utilities.Tls12ProtocolSelected = true;
    }

    /// <summary>
    /// An absent submitted folder gives an empty array, so a test can assert that nothing was
    /// stored.
    /// </summary>
    public string[] Submitted(string prefix)
    {
        string dir = Path.Combine(Data, "submitted");
        return Directory.Exists(dir) ? Directory.GetFiles(dir, prefix + "*") : new string[0];
    }

    public void Dispose()
    {
        // Kill then WaitForExit so the process has ended before its data folder is deleted.
        server.Kill();
        server.WaitForExit();
        Directory.Delete(Data, true);
    }
}

/// <summary>
/// The tests share one server and one data copy, so a test that changes a server file must restore
/// it afterwards.
/// </summary>
public class ClubServiceTests : IClassFixture<ClubServiceFixture>
{
    private readonly ClubServiceFixture service;

    public ClubServiceTests(ClubServiceFixture service)
    {
        this.service = service;
    }

    // Sign in, download the member, entries and country lists
    [Fact]
    public void SignInDownloadsTheListsAndRefusesAWrongPassword()
    {
        Download download = new Download();
        // A callsign the service refuses; its refusal text is expected back unchanged.
        Assert.False(download.DownloadFile("K1XAD", out string refused));
        Assert.Equal("Logon failed: Username/password is incorrect", refused);

        // The installed list lacks the member looked up next, so the -1 proves the later number
        // came from the download.
        File.Copy(Utilities.FistsMembersPathInstalled, Utilities.FistsMembersPath, true);   // the list shipped with the program
        Callsign.ResetFistsLookup();
        Assert.Equal(-1, Callsign.GetCallsign("M0XAI").FistsMemberNo);
        Assert.True(download.DownloadFile("G0XAA", out string message), message);
        Assert.Equal("Success", message);
        Callsign.ResetFistsLookup();   // what the main form does for MemberListUpdated
        Assert.Equal(22002, Callsign.GetCallsign("M0XAI").FistsMemberNo);
        Assert.Equal(1002, Callsign.GetCallsign("G0XAB/P").FistsMemberNo);
        // The downloaded country list is expected to match the service's country.xml as text.
        Assert.Equal(File.ReadAllText(Path.Combine(service.Data, "country.xml")), File.ReadAllText(new CountryListCl2b().CountriesAppPath));
        Assert.True(File.Exists(Utilities.FistsEntriesPath));
    }

    // A member list with lapsed club rows (four fields, no callsign; here one listed twice) is imported and loads
    [Fact]
    public void MemberListWithLapsedClubRowsIsImportedAndLoads()
    {
        string list = Path.Combine(service.Data, "memberlist.csv");
        string original = File.ReadAllText(list);
        // The finally block writes the saved text back so later tests see the original list even
        // when an assertion fails.
        try
        {
            File.AppendAllText(list, "1010,,Lapsed Club,Hull\r\n1010,,Lapsed Club,Hull\r\n");
            Assert.True(new Download().DownloadFile("G0XAA", out string message), message);
            Assert.Equal("Success", message);
            Callsign.ResetFistsLookup();
            // A member from the original rows still resolving shows the added rows did not stop
            // the list from loading.
            Assert.Equal(22002, Callsign.GetCallsign("M0XAI").FistsMemberNo);
        }
        finally
        {
            File.WriteAllText(list, original);
        }
    }

    // Once the entries file is installed, a download adds only the records the server has beyond the local count
    [Fact]
    public void LaterDownloadsAddOnlyTheNewEntries()
    {
        Download download = new Download();
        Assert.True(download.DownloadFile("G0XAA", out string message), message);
        // Append writes after the existing records; the new record stays in the shared data copy
        // for later tests.
        using (FileStream entries = new FileStream(Path.Combine(service.Data, "entries.bin"), FileMode.Append))
            entries.Write(HashStore.CreateRecord(1004, 104), 0, HashStore.RecordSize);
        Assert.True(download.DownloadFile("G0XAA", out message), message);
        // Equal lengths mean the second download brought the local file exactly level with the
        // server's.
        Assert.Equal(new FileInfo(Path.Combine(service.Data, "entries.bin")).Length, new FileInfo(Utilities.FistsEntriesPath).Length);
        Assert.Equal(HashStore.ExistsState.FoundCorrect, Utilities.FistsEntries.Exists(1004, 104));
    }

    // The start-up version check (the main form's background worker)
    [Fact]
    public void VersionCheckReadsTheServersVersion()
    {
        DoWorkEventArgs e = new DoWorkEventArgs(null);
        // No constructor runs, so no window is built; SuppressFinalize keeps the finalizer off
        // this half-built object.
        object mainForm = FormatterServices.GetUninitializedObject(typeof(FISTSLogConv));   // the handler uses no instance state
        GC.SuppressFinalize(mainForm);
        // As in a BackgroundWorker, the handler hands its answer back through e.Result.
        typeof(FISTSLogConv).GetMethod("BgwVersionCheck_DoWork", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mainForm, new object[] { null, e });
        Utilities.ProgramVersionInfo available = Assert.IsType<Utilities.ProgramVersionInfo>(e.Result);
        Assert.Equal("4.10.0", available.Version);
        Assert.Equal(new DateTime(2026, 12, 1), available.ReleaseDate);
        Assert.True(Utilities.ShowNewProgramVersion(available.UpdatedFeatures));
    }

    // The entry window submits an activity entry
    [Fact]
    public void ActivityEntryIsSubmittedFromTheEntryWindow()
    {
        DateTime now = DateTime.UtcNow, next = now.AddMonths(1), first = new DateTime(now.Year, now.Month, 1);
        FistsActivity activity = Utilities.Calendar.GetActivity("FistsLadder", now.Year, false);
        LogbookDataSet.LOGBOOKDataTable log = new LogbookDataSet.LOGBOOKDataTable();
        LogbookDataSet.LOGBOOKRow row = log.NewLOGBOOKRow();
        row.COL_CALL = "G0XAB";
        // (7 - DayOfWeek) % 7 is the offset to the first Sunday, 0 when the 1st is one; adding 7
        // gives the second. A 1st on a Wednesday gives 4, so the 12th.
        row.COL_TIME_ON = first.AddDays((7 - (int)first.DayOfWeek) % 7 + 7).AddHours(14.5);   // 2nd Sunday, 14:30
        row.COL_TIME_OFF = row.COL_TIME_ON.AddMinutes(10);
        row.COL_BAND = "40m";
        row.COL_FREQ = 7.028;
        row.COL_MODE = "CW";
        row.COL_NAME = "Bruce";
        row.COL_QTH = "Glasgow";
        row.COL_RST_SENT = "599";
        row.COL_RST_RCVD = "579";
        row.COL_FISTS = 1002;
        log.AddLOGBOOKRow(row);
        MessageReporting reporter = new MessageReporting("Ladder", true, MessageReporting.ReportType.Activity);
        LadderConverter.Create(now.Year).Convert(Callsign.GetCallsign("G0XAA"), log, new FISTSLogConv.SourceDetails(), reporter,
            now.Month, next.Month, now.ToString("MMMM"), now.Year, next.Year, activity, out FistsActivityResultSet entry);
        // Reset before the window is built so values saved by earlier runs don't carry into this
        // one.
        FistsActivitySubmitEntrySettings.Default.EmailCount = 0;
        FistsActivitySubmitEntrySettings.Default.FistsLadderPreviousEntries = string.Empty;

        using (FistsActivitySubmitEntry window = new FistsActivitySubmitEntry(entry, Callsign.GetCallsign("G0XAA"), activity, reporter, null))
        {
            window.Show();
            Fill(window, "txtFistsCallsign", "G0XAA", "txtFistsName", "Alan", "txtFistsEmail", "alan@example.org");
            // Run inside Answering so the boxes the handler opens are closed; exactly one with
            // this caption is expected.
            Assert.Equal(new[] { "Activity Entry Submitted" }, Answering(() => window.GetType()
                .GetMethod("btnUserTextSubmit_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, EventArgs.Empty })));
        }
        // Single fails on zero or several matching files.
        string stored = File.ReadAllText(Assert.Single(service.Submitted("activity-G0XAA")));
        Assert.Contains("title: " + entry.Title, stored);
        Assert.Contains("G0XAB", stored);
    }

    // The award application window submits an application; one the club approved
    // before (the stand-in's approved.csv) is answered as such and not stored
    [Fact]
    public void AwardApplicationIsSubmittedFromItsWindow()
    {
        FistsAward award = Utilities.FistsAwards.Awards.First(a => a.Title == "Century Basic");
        Assert.Equal(new[] { "Award Application Submitted" }, SubmitAwardApplication(award, "G0XAA", "1001"));
        string stored = File.ReadAllText(Assert.Single(service.Submitted("award-G0XAA")));
        Assert.Contains("awardTitle: Century Basic", stored);
        Assert.Contains("memberNo: 1001", stored);
        Assert.Equal(new[] { "Award Approved Previously" }, SubmitAwardApplication(award, "DL1XAC", "1003"));
        Assert.Empty(service.Submitted("award-DL1XAC"));
    }

    /// <summary>
    /// Show is needed because PerformClick raises Click only when the button is visible and
    /// enabled.
    /// </summary>
    private static string[] SubmitAwardApplication(FistsAward award, string callsign, string memberNo)
    {
        using (FistsAwardCreateApplication form = new FistsAwardCreateApplication(award, Callsign.GetCallsign(callsign), new FISTSLogConv.SourceDetails()))
        {
            form.Show();
            Fill(form, "txtCallsign", callsign, "txtMemberNo", memberNo, "txtName", "Alan", "txtEmailAddress", "alan@example.org", "txtEmailAddressConfirm", "alan@example.org");
            ((RadioButton)form.Controls.Find("rbSendAwardByEmail", true)[0]).Checked = true;
            form.chkAgreeToRules.Checked = true;
            return Answering(() => form.btnSubmit.PerformClick());
        }
    }

    /// <summary>
    /// Pairs of control name then text; Find searches nested controls, and [0] throws when no
    /// control has the name.
    /// </summary>
    private static void Fill(Control form, params string[] nameText)
    {
        for (int i = 0; i < nameText.Length; i += 2)
            form.Controls.Find(nameText[i], true)[0].Text = nameText[i + 1];
    }

    // Runs action while closing each message box it opens; returns their captions
    private static string[] Answering(Action action)
    {
        var captions = new System.Collections.Generic.List<string>();
        // This timer ticks through the UI thread's message loop, which a modal box keeps pumping,
        // so ticks run while the action waits on a box.
        using (Timer timer = new Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                // ToArray copies the matches first because closing a form removes it from
                // OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().FullName.Contains("MessageBox") && !f.InvokeRequired).ToArray())
                {
                    captions.Add(box.Text);
                    box.Close();
                }
            };
            timer.Start();
            action();
        }
        return captions.ToArray();
    }
}
