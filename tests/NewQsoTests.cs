/*
 * Tests the New QSO dialog and the log sheet against a fresh, fully upgraded logbook built with
 * LogbookTests' private helpers by reflection. Both classes share the Logbook collection because
 * they use the same QsoLogbook statics. Open shows a form without blocking and answers, on a 50 ms
 * timer, any modal box it raises, keeping the box titles so the tests can check which prompts
 * appeared. Event handlers and Save are called directly by reflection. Reread drops the cache and
 * reads the file, to prove what a restart would see.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuavaVan;
using QuavaVan.QsoLogging;
using Xunit;

// The New QSO dialog and the log sheet, and editing through the New QSO dialog.
[Collection("Logbook")]
public class NewQsoTests
{
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    /// <summary>A fresh logbook from the shipped template, upgraded as on a first start (LogbookTests' helpers).</summary>
    private static void NewLogbook()
    {
        // Called here because this class has no static constructor of its own.
        ProgramStart.Ensure();
        typeof(LogbookTests).GetMethod("NewLogbook", Any).Invoke(null, new object[] { true });
        // The upgrades run after the template copy, so the dialogs find the columns they write.
        foreach (string upgrade in (string[])typeof(LogbookTests).GetField("Upgrades", Any).GetValue(null))
            typeof(QsoLogbook.DbTable).GetMethod(upgrade).Invoke(null, null);
        // The sheet's saved file is deleted so rows from an earlier run do not reappear in the
        // grid.
        System.IO.File.Delete(Utilities.ProductNameAppPath + @"\newQsoSheet.xml"); // the sheet's unsaved rows of an earlier run
        LoggingSettings.Default.NewQsoSheetFirstUse = false;
        LoggingSettings.Default.DxccConflictAction = (int)Utilities.DxccConflictOption.UseCallsignLookup;
    }

    /// <summary>The logbook as the next start reads it: the cached table dropped and read from the file again.</summary>
    private static LogbookDataSet.LOGBOOKRow[] Reread()
    {
        // Only the table and adapter are dropped. The path set by NewLogbook stays, so the same
        // file is read.
        foreach (string name in new[] { "table", "adapter" })
            typeof(QsoLogbook.DbTable).GetField(name, Any).SetValue(null, null);
        return QsoLogbook.DbTable.Table.Cast<LogbookDataSet.LOGBOOKRow>().ToArray();
    }

    private static T Get<T>(object form, string name) { return (T)form.GetType().GetField(name, Any).GetValue(form); }

    /// <summary>
    /// Handlers are called with a null sender. Params passes the remaining arguments in their
    /// declared order.
    /// </summary>
    private static object Call(object form, string name, params object[] args) { return form.GetType().GetMethod(name, Any).Invoke(form, args); }

    /// <summary>Opens a dialog as QsoLogbook does; message boxes it raises get the given answer and their titles are kept.</summary>
    private static T Open<T>(List<string> boxes, DialogResult answer, params object[] args) where T : Form
    {
        // Any lets CreateInstance use a non-public constructor. The arguments are matched to a
        // constructor by their types.
        T form = (T)Activator.CreateInstance(typeof(T), Any, null, args, null);
        // A WinForms timer ticks on the UI thread, including inside the message loop of a modal
        // box, so it can answer boxes raised from a direct handler call.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            // Copied to an array first, because answering a modal form closes it and changes
            // OpenForms during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal).ToArray())
            {
                boxes.Add(f.Text);
                // Setting DialogResult on a modal form ends its ShowDialog with that answer.
                f.DialogResult = answer;
            }
        };
        // The timer is tied to the form's lifetime and stops when the form is disposed.
        form.Disposed += (s, e) => timer.Dispose();
        timer.Start();
        form.Show();
        return form;
    }

    private static void Cells(DataGridViewRow row, string values)
    {
        // Parses "Name=Value" pairs separated by "|", e.g. "Freq=7.028|Mode=CW" sets colFreq to
        // "7.028" and colMode to "CW". A value that holds "=" or "|" would be cut short.
        foreach (string pair in values.Split('|'))
            row.Cells["col" + pair.Split('=')[0]].Value = pair.Split('=')[1];
    }

    [Fact]
    public void QsoFromTheDialogAndTwoFromTheLogSheetAreInTheLogbookAfterRestart()
    {
        NewLogbook();
        List<string> boxes = new List<string>();
        Callsign me = Callsign.GetCallsign("G4AAA");
        // Cleared so the check after saving proves that the save wrote the key typed in the
        // dialog.
        LoggingSettings.Default.lastMyMorseKeyInfo = string.Empty;

        NewQso dialog = Open<NewQso>(boxes, DialogResult.Yes, me, QsoLogbook.DbTable.Table);
        Get<TextBox>(dialog, "txtCall").Text = "DL1ABC";
        // Runs the callsign box's Leave handler directly, which a test cannot trigger by moving
        // focus.
        Call(dialog, "txtCall_Leave", null, EventArgs.Empty);
        Get<TextBox>(dialog, "txtName").Text = "Hans";
        Get<TextBox>(dialog, "TxtMyMorseKeyInfo").Text = "Begali";
        Get<TextBox>(dialog, "TxtMorseKeyInfo").Text = "Vibroplex";
        Call(dialog, "btnSaveClose_Click", null, EventArgs.Empty);
        // No message box was raised by the save.
        Assert.Empty(boxes);
        Assert.True(dialog.IsDisposed);
        Assert.Single(dialog.NewRows);
        Assert.Equal("Begali", LoggingSettings.Default.lastMyMorseKeyInfo);

        NewQsoSheet sheet = Open<NewQsoSheet>(boxes, DialogResult.Yes, me, QsoLogbook.DbTable.Table);
        DataGridView grid = Get<DataGridView>(sheet, "dgvQsos");
        // Yesterday's date, in the format the sheet's Date column takes.
        string day = DateTime.UtcNow.AddDays(-1).ToString("dd MMM yyyy");
        Cells(grid.Rows[grid.Rows.Add()], "Date=" + day + "|Start=10:00|End=10:05|Freq=7.028|Mode=CW|Callsign=F5XYZ|StationCallsign=G4AAA");
        Cells(grid.Rows[grid.Rows.Add()], "Date=" + day + "|Start=10:10|End=10:20|Freq=14.06|Mode=CW|Callsign=I2ABC|StationCallsign=G4AAA|Name=Gino");
        Assert.True((bool)Call(sheet, "Save"));
        // The sheet asks once before adding its QSOs; the Yes answer lets both in.
        Assert.Equal(new[] { "Add QSOs to Logbook now?" }, boxes);
        Assert.Equal(2, sheet.NewRows.Count);
        sheet.Close();

        LogbookDataSet.LOGBOOKRow[] rows = Reread();
        Assert.Equal(new[] { "DL1ABC", "F5XYZ", "I2ABC" }, rows.Select(r => r.COL_CALL).OrderBy(c => c));
        LogbookDataSet.LOGBOOKRow i2abc = rows.Single(r => r.COL_CALL == "I2ABC");
        // The band comes from the frequency: 14.06 MHz gives 20m.
        Assert.Equal("20m", i2abc.COL_BAND);
        // The country comes from the callsign lookup; the row never set it.
        Assert.Equal("ITALY", i2abc.COL_COUNTRY.ToUpper());
        Assert.Equal("Hans", rows.Single(r => r.COL_CALL == "DL1ABC").COL_NAME);
    }

    [Fact]
    public void EditKeepsTheOtherStationsKeyAndTakesMyKeyFromTheComment()
    {
        NewLogbook();
        // LogbookTests' private AddQso, reached by reflection, inserts the QSO to be edited.
        LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)typeof(LogbookTests).GetMethod("AddQso", Any)
            .Invoke(null, new object[] { "DL1ABC", DateTime.UtcNow.AddDays(-2), "CW" });
        row.COL_MORSE_KEY_TYPE = "SK";
        row.COL_COMMENT = "nice fist MYKEY BUG";
        row.COL_DXCC = 230;
        QsoLogbook.DbTable.Adapter.Update(row);
        // Accepted after saving, so the dialog starts from an unchanged row.
        row.AcceptChanges();

        List<string> boxes = new List<string>();
        // Passing the row opens the dialog on that QSO for editing.
        NewQso dialog = Open<NewQso>(boxes, DialogResult.Yes, Callsign.GetCallsign("G4AAA"), QsoLogbook.DbTable.Table, row);
        Get<TextBox>(dialog, "txtName").Text = "Hans";
        Call(dialog, "btnSaveClose_Click", null, EventArgs.Empty);

        Assert.Empty(boxes);
        LogbookDataSet.LOGBOOKRow saved = Reread().Single();
        Assert.Equal("Hans", saved.COL_NAME);
        // The other station's key type stays as saved. My key type is taken from the word after
        // MYKEY in the comment.
        Assert.Equal("SK", saved.COL_MORSE_KEY_TYPE);
        Assert.Equal("BUG", saved.COL_MY_MORSE_KEY_TYPE);
    }

    [Fact]
    public void Dialog_RefusesAQsoWithoutCallsignAndKeepsTheClubLogDateForModifiedUploads()
    {
        NewLogbook();
        List<string> boxes = new List<string>();
        NewQso dialog = Open<NewQso>(boxes, DialogResult.OK, Callsign.GetCallsign("G4AAA"), QsoLogbook.DbTable.Table);

        // Saving with no callsign is refused: one message box, no new rows, and an error on the
        // callsign box.
        Call(dialog, "btnSaveClose_Click", null, EventArgs.Empty);
        Assert.Equal(new[] { "Invalid logbook fields" }, boxes);
        Assert.Empty(dialog.NewRows);
        Assert.Equal("Callsign must be supplied", Get<ErrorProvider>(dialog, "errorProvider").GetError(Get<TextBox>(dialog, "txtCall")));

        ComboBox upload = Get<ComboBox>(dialog, "cboClubLogUpload");
        // Index 2 is the modified upload status. Only then is the button that sets the Club Log
        // upload date enabled; index 0 turns it off.
        upload.SelectedIndex = 2; // QSO has been modified (M)
        Assert.True(Get<Button>(dialog, "btnSetClubLogUploadDate").Enabled);
        upload.SelectedIndex = 0;
        Assert.False(Get<Button>(dialog, "btnSetClubLogUploadDate").Enabled);
        dialog.Dispose();
    }

    [Fact]
    public void Sheet_SavesValidRowsOnlyAndReadsPowerUnits()
    {
        NewLogbook();
        List<string> boxes = new List<string>();
        NewQsoSheet sheet = Open<NewQsoSheet>(boxes, DialogResult.Yes, Callsign.GetCallsign("G4AAA"), QsoLogbook.DbTable.Table);
        DataGridView grid = Get<DataGridView>(sheet, "dgvQsos");
        string day = DateTime.UtcNow.AddDays(-1).ToString("dd MMM yyyy");
        string common = "Date=" + day + "|Start=10:00|Mode=CW|StationCallsign=G4AAA|";
        // Five rows, of which only the first is valid. Its "1.5 kW" is read as 1500 watts.
        Cells(grid.Rows[grid.Rows.Add()], common + "End=10:05|Freq=7.028|Callsign=F5XYZ|MyPower=1.5 kW");
        // Band 20m does not match 7.028 MHz, which lies in 40m.
        Cells(grid.Rows[grid.Rows.Add()], common + "End=10:05|Freq=7.028|Band=20m|Callsign=F6AAA");
        Cells(grid.Rows[grid.Rows.Add()], common + "End=10:05|Freq=7.028|Callsign=F6BBB|FistsCcNo=123");
        // 10:00 to 19:00 is nine hours, over the eight-hour limit.
        Cells(grid.Rows[grid.Rows.Add()], common + "End=19:00|Freq=7.028|Callsign=F6CCC");
        Cells(grid.Rows[grid.Rows.Add()], common + "End=10:05|Freq=7.028|Callsign=F6DDD|MyPower=20kw");

        // Save returns false because some rows are invalid, but the valid row is still saved.
        Assert.False((bool)Call(sheet, "Save"));
        Assert.Equal("F5XYZ", sheet.NewRows.Single().COL_CALL);
        Assert.Equal(1500, sheet.NewRows.Single().COL_TX_PWR);
        // The saved row leaves the grid and the invalid ones stay in order, so grid row 0 is F6AAA
        // and row 3 is F6DDD.
        Assert.Equal(new[] { "F6AAA", "F6BBB", "F6CCC", "F6DDD" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells["colCallsign"].Value));
        Assert.Contains("does not agree with Freq", grid.Rows[0].Cells["colBand"].ErrorText);
        Assert.Contains("FISTS Member not provided", grid.Rows[1].Cells["colFistsCcNo"].ErrorText);
        Assert.Contains("longer than 8 hours", grid.Rows[2].Cells["colEnd"].ErrorText);
        Assert.Contains("too large", grid.Rows[3].Cells["colMyPower"].ErrorText);
        // Only the one valid QSO reached the file.
        Assert.Single(Reread());
        sheet.Close();
    }

    [Fact]
    public void Sheet_MyKeyTypeTypedAsAdifCodeBecomesItsListText()
    {
        NewLogbook();
        NewQsoSheet sheet = Open<NewQsoSheet>(new List<string>(), DialogResult.OK, Callsign.GetCallsign("G4AAA"), QsoLogbook.DbTable.Table);
        DataGridView grid = Get<DataGridView>(sheet, "dgvQsos");
        DataGridViewCell cell = grid.Rows[grid.Rows.Add()].Cells["colMyMorseKeyType"];
        // Made visible first, because DataGridView does not let an invisible cell become the
        // current cell.
        cell.OwningColumn.Visible = true;
        grid.CurrentCell = cell;
        grid.BeginEdit(true);
        // The ADIF code is typed as a user would, through the editing control.
        grid.EditingControl.Text = "SK";
        grid.EndEdit();
        Assert.Equal(AdifMorseKeyType.GetDisplayValue("SK"), cell.Value);
        Assert.Equal(string.Empty, cell.ErrorText);
        sheet.Close();
    }

    [Fact]
    public void Sheet_FirstValueTypedIntoTheNewRowStaysWithTheRowDefaultsAndAFirstUseLogsAsTheEntrant()
    {
        NewLogbook();
        // Every remembered default is cleared, so the saved QSO can only take its station fields
        // from the entrant's callsign.
        LoggingSettings.Default.lastStationCallsign = LoggingSettings.Default.lastOwnerCallsign = LoggingSettings.Default.lastOperator = string.Empty;
        LoggingSettings.Default.lastMyDxcc = -1;
        LoggingSettings.Default.lastBand = string.Empty;
        LoggingSettings.Default.lastFreq = 0;
        NewQsoSheet sheet = Open<NewQsoSheet>(new List<string>(), DialogResult.Yes, Callsign.GetCallsign("G4AAA"), QsoLogbook.DbTable.Table);
        DataGridView grid = Get<DataGridView>(sheet, "dgvQsos");
        // Editing starts in the grid's new row, not in a row added by code.
        grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["colDate"];
        grid.BeginEdit(true);
        // A two-digit year: "13 Dec 26" becomes 13 December 2026.
        grid.EditingControl.Text = "13 Dec 26";
        grid.EndEdit();
        // Lets the grid commit the new row before its cells are checked.
        Application.DoEvents();
        Assert.Equal(new DateTime(2026, 12, 13).ToString("dd MMM yyyy"), grid.Rows[0].Cells["colDate"].Value);
        // The new row takes the QSO-complete default when its first value is typed.
        Assert.Equal(AdifQsoComplete.GetDisplayValue("Y"), grid.Rows[0].Cells["colQsoComplete"].Value);

        Cells(grid.Rows[0], "Start=10:00|End=10:05|Freq=3.558|Callsign=M0XAI");
        Assert.True((bool)Call(sheet, "Save"));
        LogbookDataSet.LOGBOOKRow saved = Reread().Single();
        // The station, owner and operator fields are the entrant's callsign, and my country is
        // what the lookup gives for it.
        Assert.Equal(new[] { "G4AAA", "G4AAA", "G4AAA", "England" }, new[] { saved.COL_STATION_CALLSIGN, saved.COL_OWNER_CALLSIGN, saved.COL_OPERATOR, saved.COL_MY_COUNTRY });
        sheet.Close();
    }

    [Fact]
    public void Sheet_LaterQsoOfTheSameDayGivesTheDefaultsForTheNextEntry()
    {
        NewLogbook();
        NewQsoSheet sheet = Open<NewQsoSheet>(new List<string>(), DialogResult.Yes, Callsign.GetCallsign("G4AAA"), QsoLogbook.DbTable.Table);
        DataGridView grid = Get<DataGridView>(sheet, "dgvQsos");
        string day = "Date=" + DateTime.UtcNow.AddDays(-1).ToString("dd MMM yyyy") + "|Mode=CW|StationCallsign=G4AAA|";
        Cells(grid.Rows[grid.Rows.Add()], day + "Start=10:00|End=10:05|Freq=7.028|Callsign=F5XYZ");
        Cells(grid.Rows[grid.Rows.Add()], day + "Start=11:00|End=11:05|Freq=14.06|Callsign=I2ABC");
        Assert.True((bool)Call(sheet, "Save"));
        // The later QSO of the day gives the defaults: an end of 11:05 and 14.06 MHz, not the
        // 10:05 and 7.028 of the first row.
        Assert.Equal(new TimeSpan(11, 5, 0), LoggingSettings.Default.lastEndTime.TimeOfDay);
        Assert.Equal(14.06, LoggingSettings.Default.lastFreq, 3);
        sheet.Close();
    }
}
