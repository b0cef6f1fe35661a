/*
 * Drives the main window FISTSLogConv and the Settings dialog in-process with WinForms.
 * PrepareUser writes the user settings and data files the start reads. Each test then shows the
 * form, pumps messages with DoEvents, and answers modal dialogs from Application.Idle handlers,
 * which run inside the dialog's own message loop while ShowDialog holds the caller. Settings is
 * the program's shared Settings.Default. Each test saves the values it relies on, and the RSGB
 * test puts Development back afterwards.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuavaVan;
using Xunit;

// The program's start and the Settings dialog.
[Collection("MainForm")]
public class MainFormTests
{
    /// <summary>
    /// Runs the shared start-up step once, before the first test of this class.
    /// </summary>
    static MainFormTests()
    {
        ProgramStart.Ensure();
    }

    private static readonly Assembly App = typeof(FISTSLogConv).Assembly;
    /// <summary>
    /// Reached by name through reflection, then read and written through the string indexer of
    /// ApplicationSettingsBase.
    /// </summary>
    private static readonly ApplicationSettingsBase Settings =
        (ApplicationSettingsBase)App.GetType("QuavaVan.Properties.Settings").GetProperty("Default").GetValue(null);

    /// <summary>Settings of a user who has run this version before, and the data files the start reads.</summary>
    private static void PrepareUser(bool newUser)
    {
        string d = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(d, "QuavaVan", "data", "country.xml"))) d = Path.GetDirectoryName(d);
        string data = Path.Combine(d, "QuavaVan", "data");
        // Overwrites the member list on each run, so each test starts from the shipped file.
        File.Copy(Path.Combine(data, "fistsmembersv4.tsv"), Utilities.FistsMembersPath, true);
        string countries = new CountryListCl2b().CountriesAppPath;
        if (!File.Exists(countries)) File.Copy(Path.Combine(data, "country.xml"), countries);
        // The last test sets 40902 and expects this value back after the upgrade, so this is the
        // version the start counts as current.
        Settings["Version"] = 40903;
        Settings["shownAboutDialog"] = true;
        // False makes the start open the first-run dialog; true skips it.
        Settings["shownNewUserDialog"] = !newUser;
        Settings["callsign"] = "";
        Settings["logbookInternal"] = false;
        Settings["Development"] = false;
        // Today's date as the last version check.
        Settings["LastVersionCheck"] = DateTime.UtcNow.Date;
        Settings["SettingsDownloadMethod"] = 2;   // NoCheck: no member list download at start
        Settings.Save();
    }

    private static T Find<T>(Control parent, string name) where T : Control
    {
        // Searches all descendants. Single throws when the name matches no control or more than
        // one, so a renamed or duplicated control fails the test at once.
        return (T)parent.Controls.Find(name, true).Single();
    }

    [Fact]
    public void FirstRunAsksForTheNewUserDetailsThenShowsTheMainWindowWithItsTabs()
    {
        PrepareUser(newUser: true);
        // The first-run dialog is modal inside Load: fill it in and press OK when it opens.
        bool dialogShown = false;
        EventHandler fill = (s, e) =>
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is NewUserDetails);
            if (dialog != null && !dialogShown)
            {
                dialogShown = true;
                Find<TextBox>(dialog, "txtCallsign").Text = "G4ABC";
                // The click closes the modal dialog, so Load goes on with the callsign entered.
                Find<Button>(dialog, "btnOK").PerformClick();
            }
        };
        Application.Idle += fill;
        using (FISTSLogConv form = new FISTSLogConv())
        {
            form.Show();
            // Processes the messages that Show queued, so the window has finished loading before
            // the checks.
            Application.DoEvents();
            // Unsubscribed before the checks, so this handler does not run on the Idle events of
            // later tests.
            Application.Idle -= fill;

            Assert.True(dialogShown);
            Assert.True((bool)Settings["shownNewUserDialog"]);
            Assert.Equal("G4ABC", Find<TextBox>(form, "txtCallsign").Text);
            // External logbook and no Development setting: no Logging and no RSGB VHF tab.
            TabControl tabs = Find<TabControl>(form, "tcConverter");
            // The exact tab texts in order. Any extra tab, such as Logging with the internal
            // logbook, would fail this.
            Assert.Equal(new[] { "Activities", "Awards", "Callsign Checklist" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
            // Activity buttons are named by key and sit directly on the Activities tab with their labels.
            TabPage activities = Find<TabPage>(form, "tabFISTSActivities");
            // The radio button's parent is the tab page itself, not a panel nested in it.
            Assert.Same(activities, Find<RadioButton>(form, "FistsLadder").Parent);
            Assert.EndsWith("More", Find<LinkLabel>(activities, "lblFistsLadder").Text);
            form.Close();
        }
    }

    [Fact]
    public void SettingsChangedInTheSettingsDialogAreSavedForTheNextStart()
    {
        PrepareUser(newUser: false);
        // Reads the saved value first, so the test flips whatever it is.
        bool prompt = (bool)Settings["PromptForEucwSnakesAndLaddersEntry"];
        using (FISTSLogConv form = new FISTSLogConv())
        {
            form.Show();
            Application.DoEvents();
            // The UserSettings constructor is not public. It is called with the main form and
            // false.
            Form dialog = (Form)Activator.CreateInstance(typeof(UserSettings), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { form, false }, null);
            dialog.Show();
            // The General tab is selected and messages pumped before the check box is read.
            Find<TabControl>(dialog, "tcSettings").SelectedTab = Find<TabPage>(dialog, "tabGeneral");
            Application.DoEvents();
            CheckBox box = Find<CheckBox>(dialog, "cbPromptForEucwSnakesAndLaddersEntry");
            Assert.Equal(prompt, box.Checked);
            box.Checked = !prompt;
            Find<Button>(dialog, "btnOK").PerformClick();
            Application.DoEvents();
            // OK hides the dialog.
            Assert.False(dialog.Visible);
            form.Close();
        }
        // Reload reads back what Save wrote, so the last check proves the value was saved and not
        // only held in memory.
        Settings.Reload();
        Assert.Equal(!prompt, (bool)Settings["PromptForEucwSnakesAndLaddersEntry"]);
    }

    [Fact]
    public void RsgbVhfTabOpensOnTheFirstModeWhenTheSavedModeIsEmpty()
    {
        PrepareUser(newUser: false);
        // Development true is what shows the RSGB VHF tab in this test.
        Settings["Development"] = true;
        Settings["cboRsgbVhfContestMode"] = "";   // as Mono saves a mode that was only read
        Settings.Save();
        // Utilities keeps a cached value in this static field. Clearing it makes the next read
        // take the Development setting just saved, and the finally block clears it again.
        FieldInfo development = typeof(Utilities).GetField("development", BindingFlags.NonPublic | BindingFlags.Static);
        development.SetValue(null, null);
        try
        {
            using (FISTSLogConv form = new FISTSLogConv())
            {
                form.Show();
                Application.DoEvents();
                Find<TabControl>(form, "tcConverter").SelectedTab = Find<TabPage>(form, "tabRsgbVhfContests");
                Application.DoEvents();
                // Convert reads the mode from SelectedItem
                Assert.Equal("All", Find<ComboBox>(form, "cboRsgbVhfContestMode").SelectedItem);
                form.Close();
            }
        }
        finally
        {
            Settings["Development"] = false;   // the other test classes run without it
            Settings.Save();
            development.SetValue(null, null);
        }
    }

    [Fact]
    public void ResetLayoutInTheSettingsDialogRestoresTheMainWindowsDefaultSize()
    {
        PrepareUser(newUser: false);
        // A size different from the one expected after the reset, so the reset shows in form.Size.
        Settings["QuavaVanSize"] = new System.Drawing.Size(900, 700);
        Settings.Save();
        bool resetClicked = false;
        // Drives the modal Settings dialog and its message boxes: Reset Layout on the General tab, then Yes and OK.
        EventHandler drive = (s, e) =>
        {
            // The last open form is the newest one: the message box, when one is open, or else the
            // Settings dialog.
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault();
            // Message boxes are recognised by their type name, because their type is not public.
            if (top != null && top.GetType().Name.Contains("MessageBox"))
            {
                // Strips the & that marks a mnemonic, so "&Yes" matches "Yes".
                Button answer = top.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes" || b.Text.Replace("&", "") == "OK");
                answer?.PerformClick();
            }
            else if (top is UserSettings && !resetClicked)
            {
                resetClicked = true;
                Find<TabControl>(top, "tcSettings").SelectedTab = Find<TabPage>(top, "tabGeneral");
                Application.DoEvents();
                Find<Button>(top, "btnRestoreLayout").PerformClick();
            }
        };
        using (FISTSLogConv form = new FISTSLogConv())
        {
            form.Show();
            Application.DoEvents();
            Assert.Equal(new System.Drawing.Size(900, 700), form.Size);
            Application.Idle += drive;
            // Opens the Settings dialog modally. The click returns only after the Idle handler has
            // driven and closed it.
            Find<Button>(form, "btnSettings").PerformClick();
            Application.Idle -= drive;
            Assert.True(resetClicked);
            // After the reset the window is back to 602 x 530, while the saved setting holds (-1,
            // -1).
            Assert.Equal(new System.Drawing.Size(602, 530), form.Size);
            Assert.Equal(new System.Drawing.Size(-1, -1), (System.Drawing.Size)Settings["QuavaVanSize"]);
            form.Close();
        }
    }
    [Fact]
    public void UpgradeFromBefore305KeepsTheChoiceOfCurrentTimeForANewQso()
    {
        PrepareUser(newUser: false);
        foreach (SettingsProperty p in Settings.Properties)
            if (p.Name.StartsWith("UpgradedTo_")) Settings[p.Name] = p.Name != "UpgradedTo_3_0_5";
        // One less than the version PrepareUser sets, so Upgrade treats the user as coming from an
        // older version.
        Settings["Version"] = 40902;
        Settings.Save();
        ApplicationSettingsBase logging = (ApplicationSettingsBase)App.GetType("QuavaVan.QsoLogging.LoggingSettings").GetProperty("Default").GetValue(null);
        // Sets useCurrentTime to true in the logging settings; the final check expects
        // DefaultQsoStartDateTimeSource to become Current.
        logging["useCurrentTime"] = true;
        logging.Save();
        // The About dialog shows once after an upgrade: close it when it opens.
        EventHandler closeAbout = (s, e) => Application.OpenForms.Cast<Form>().OfType<About>().FirstOrDefault()?.Close();
        Application.Idle += closeAbout;
        using (FISTSLogConv form = new FISTSLogConv())
        {
            // The step of the main window's Load that upgrades, without the member list check that follows it
            typeof(FISTSLogConv).GetField("settings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Settings);
            // A single by-reference argument. After Invoke it holds a form, which the test closes.
            object[] args = { null };
            typeof(FISTSLogConv).GetMethod("Upgrade", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
            Application.Idle -= closeAbout;
            ((Form)args[0]).Close();
            Assert.Equal(40903, (int)Settings["Version"]);
            // The logging setting now holds the value of QsoStartDateTimeSource.Current.
            Assert.Equal((int)UserSettingsLogging.QsoStartDateTimeSource.Current, (int)logging["DefaultQsoStartDateTimeSource"]);
        }
    }
}
