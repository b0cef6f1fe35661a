/*
 * Each test points QsoLogbook at a new temporary database and checks the internal logbook through
 * the program's own adapter, upgrade methods and loaders, with private members reached by
 * reflection. NewLogbook must run first in every test. QsoLogbook.DbTable keeps its table and
 * adapter in static fields that all tests share, and clearing them makes the next Table or Adapter
 * access read the new file. Sql and Scalar open separate SQLite connections to seed or inspect
 * that file beside the adapter. AddQso inserts rows the way the dialogs do. The Logbook collection
 * keeps these tests from running alongside NewQsoTests, which calls NewLogbook, AddQso and
 * Upgrades by reflection.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;
using QuavaVan;
using QuavaVan.LogbookDataSetTableAdapters;
using QuavaVan.QsoLogging;
using Xunit;

// The internal logbook on the Jet stand-in: creation and upgrade, editing, export, backup, HRD as the source, DXCC review.
[Collection("Logbook")]
public class LogbookTests
{
    /// <summary>
    /// Runs once, before the first test of the class, so the shared start-up step is done before
    /// any test touches QsoLogbook.
    /// </summary>
    static LogbookTests()
    {
        ProgramStart.Ensure();
    }

    /// <summary>
    /// Takes in every visibility and both static and instance members, so GetField and GetMethod
    /// can find private statics such as logbookAppPath and private methods such as
    /// CreateTable_2_6_0.
    /// </summary>
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
    /// <summary>
    /// The program assembly, used to reach types that the tests name only as strings, such as
    /// QuavaVan.CountryList and QuavaVan.Adif.
    /// </summary>
    private static readonly Assembly App = typeof(QsoLogbook).Assembly;

    /// <summary>Points QsoLogbook at a new logbook file (the template copy, or an empty file) and drops its cached table.</summary>
    private static string NewLogbook(bool fromTemplate)
    {
        // A new GUID folder on each call means no two tests share a file. The fixed file name
        // keeps the backup names that the upgrades derive from it predictable.
        string dir = Path.Combine(Path.GetTempPath(), "c1-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, "logbook.mdb");
        if (fromTemplate)
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "QuavaVan", "data", "logbook.mdb"))) d = Path.GetDirectoryName(d);
            File.Copy(Path.Combine(d, "QuavaVan", "data", "logbook.mdb"), file);
            // The ADIF loader and the DXCC review look callsigns up in the user's copy of the country list.
            string countries = new CountryListCl2b().CountriesAppPath;
            // Copied only when absent, so a user copy that is already present is kept as it is
            // between tests.
            if (!File.Exists(countries)) File.Copy(Path.Combine(d, "QuavaVan", "data", "country.xml"), countries);
            // Loaded as the main form does at start: the second call waits for the background load.
            MethodInfo get = App.GetType("QuavaVan.CountryList").GetMethod("GetCountryList", Any);
            // The enum type is read from the method's first parameter because the test has no
            // compile-time reference to it. "Cl2b" is parsed by name into that type.
            object cl2b = Enum.Parse(get.GetParameters()[0].ParameterType, "Cl2b");
            get.Invoke(null, new object[] { cl2b, true });
            get.Invoke(null, new object[] { cl2b, true });
        }
        else
        {
            // An empty SQLite file with no tables, for the tests that build their own LOGBOOK or
            // HRD tables with Sql or the program's DDL.
            SqliteConnection.CreateFile(file);
        }
        // From here on every open of the logbook by the program goes to this new file.
        typeof(QsoLogbook).GetField("logbookAppPath", Any).SetValue(null, file);
        // All four cached statics are cleared so Table and Adapter are rebuilt for the new path.
        // Left set, a test would see the previous test's rows and connection.
        foreach (string name in new[] { "table", "adapter", "oldTable", "oldAdapter" })
            typeof(QsoLogbook.DbTable).GetField(name, Any).SetValue(null, null);
        return file;
    }

    /// <summary>
    /// Runs one statement on its own connection and closes it before returning, so nothing stays
    /// open beside the program's adapter.
    /// </summary>
    private static void Sql(string file, string sql)
    {
        using (SqliteConnection c = new SqliteConnection("Data Source=" + file))
        {
            c.Open();
            using (SqliteCommand cmd = new SqliteCommand(sql, c)) cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Returns the first column of the first row. SQLite gives COUNT(*) and the notnull flag as
    /// Int64, which is why the assertions compare with 62L, 68L and 1L.
    /// </summary>
    private static object Scalar(string file, string sql)
    {
        using (SqliteConnection c = new SqliteConnection("Data Source=" + file))
        {
            c.Open();
            using (SqliteCommand cmd = new SqliteCommand(sql, c)) return cmd.ExecuteScalar();
        }
    }

    /// <summary>
    /// Read by reflection with Any, so the adapter's Connection property is found whether or not it
    /// is public.
    /// </summary>
    private static DbConnection Connection(LOGBOOKTableAdapter adapter)
    {
        return (DbConnection)typeof(LOGBOOKTableAdapter).GetProperty("Connection", Any).GetValue(adapter);
    }

    /// <summary>Adds a QSO the way the QSO dialogs do: every column filled, inserted, key read back.</summary>
    private static LogbookDataSet.LOGBOOKRow AddQso(string call, DateTime timeOn, string mode)
    {
        LogbookDataSet.LOGBOOKDataTable table = QsoLogbook.DbTable.Table;
        LOGBOOKTableAdapter adapter = QsoLogbook.DbTable.Adapter;
        LogbookDataSet.LOGBOOKRow row = table.NewLOGBOOKRow();
        Utilities.RemoveNulls(row);
        row.COL_CALL = call;
        row.COL_TIME_ON = timeOn;
        row.COL_TIME_OFF = timeOn.AddMinutes(10);
        row.COL_MODE = mode;
        row.COL_BAND = "40m";
        row.COL_FREQ = 7.028;
        row.COL_NAME = "Ann";
        // The connection is opened once around Update and GetIdentity so both run on the same
        // session and the identity read belongs to this insert. The finally block closes it even
        // when the insert throws.
        Connection(adapter).Open();
        try
        {
            // Set to 0 only so the row can be added. The real key replaces it after the insert.
            row.COL_PRIMARY_KEY = 0;
            table.Rows.Add(row);
            adapter.Update(row);
            // The key comes from the database. The edit test relies on it: a second AddQso in a
            // fresh logbook gets the first key plus one.
            row.COL_PRIMARY_KEY = adapter.GetIdentity().Value;
            // Marks the row Unchanged, so a later Adapter.Update(row) sends the later edits as an
            // UPDATE and does not insert the row a second time.
            row.AcceptChanges();
        }
        finally
        {
            Connection(adapter).Close();
        }
        return row;
    }

    /// <summary>
    /// The upgrade methods in the order they must run, oldest first. NewQsoTests reads this private
    /// field by reflection, so renaming or reordering it changes both classes.
    /// </summary>
    private static readonly string[] Upgrades = { "Upgrade_2_6_0", "Upgrade_3_4_2", "Upgrade_4_1_1", "Upgrade_4_2_3", "Upgrade_4_8_0", "Upgrade_4_8_4", "Upgrade_4_8_7" };

    [Fact]
    public void TemplateLogbookTakesEveryUpgradeOfAFreshInstall()
    {
        // Starting from the shipped template and running every upgrade in turn gives the logbook
        // of a first start.
        string file = NewLogbook(true);
        foreach (string upgrade in Upgrades)
            typeof(QsoLogbook.DbTable).GetMethod(upgrade).Invoke(null, null);

        Assert.Equal(file, QsoLogbook.LogbookAppPath);
        Assert.Empty(QsoLogbook.DbTable.Table.Rows);
        // The count after all upgrades; the 2.6.0 layout asserted in the next test has 62, so the
        // upgrades add six columns.
        Assert.Equal(68, QsoLogbook.DbTable.Table.Columns.Count);
        // The backup names are built by replacing ".mdb" in the full path. Only the file name
        // holds that text, because the temporary folder's name is "c1-" plus a GUID.
        Assert.True(File.Exists(file.Replace(".mdb", "_pre260.mdb")) && File.Exists(file.Replace(".mdb", "_pre487x2.mdb")));
    }

    [Fact]
    public void Upgrades_AddAndAlterColumnsOfA260LogbookKeepingRowsAndIndex()
    {
        // An empty file, so the 2.6.0 table below is the only one in it.
        string file = NewLogbook(false);
        // The LOGBOOK table as the 2.6.0 upgrade creates it, through the program's own Jet DDL.
        typeof(QsoLogbook.DbTable).GetField("statusWindow", Any).SetValue(null, new PreparingLogbook());
        // The private create method is called directly to build the old layout in place of a
        // shipped old file.
        typeof(QsoLogbook.DbTable).GetMethod("CreateTable_2_6_0", Any).Invoke(null, null);
        Assert.Equal(62L, Scalar(file, "SELECT COUNT(*) FROM pragma_table_info('LOGBOOK')"));
        // Fills every column of the 2.6.0 layout, because the table leaves none of them nullable
        // to omit. TIME_ON is 10:00 and TIME_OFF 10:10, which the check of TIME_ON after the
        // upgrades reads back.
        Sql(file, "INSERT INTO LOGBOOK (COL_AGE, COL_BAND, COL_CALL, COL_CNTY, COL_CLUBLOG_QSO_UPLOAD_DATE, COL_CLUBLOG_QSO_UPLOAD_DETAILS, COL_CLUBLOG_QSO_UPLOAD_STATUS, COL_COMMENT, COL_COUNTRY, COL_DXCC, COL_EQSL_QSLRDATE, COL_EQSL_QSLSDATE, COL_EQSL_QSL_RCVD, COL_EQSL_QSL_SENT, COL_EQSL_QSL_DETAILS, COL_FISTS, COL_FISTS_CC, COL_FREQ, COL_GRIDSQUARE, COL_IOTA, COL_IOTA_ISLAND_ID, COL_LOTW_QSLRDATE, COL_LOTW_QSLSDATE, COL_LOTW_QSL_RCVD, COL_LOTW_QSL_SENT, COL_LOTW_QSL_DETAILS, COL_MODE, COL_MY_COUNTRY, COL_MY_DXCC, COL_MY_FISTS, COL_MY_GRIDSQUARE, COL_MY_IOTA, COL_MY_IOTA_ISLAND_ID, COL_MY_RIG, COL_MY_SOTA_REF, COL_NAME, COL_NOTES, COL_OPERATOR, COL_OWNER_CALLSIGN, COL_QSLMSG, COL_QSLRDATE, COL_QSLSDATE, COL_QSL_RCVD, COL_QSL_SENT, COL_QSO_COMPLETE, COL_QTH, COL_RST_RCVD, COL_RST_SENT, COL_RX_PWR, COL_SKCC, COL_SOTA_REF, COL_SRX, COL_SRX_STRING, COL_STATE, COL_STATION_CALLSIGN, COL_STX, COL_STX_STRING, COL_SUBMODE, COL_TIME_OFF, COL_TIME_ON, COL_TX_PWR) "
            + "VALUES (0,'20m','G0AAA','','1900-01-01 00:00:00','','','','',223,'1900-01-01 00:00:00','1900-01-01 00:00:00','','','',0,0,14.06,'IO91','',0,'1900-01-01 00:00:00','1900-01-01 00:00:00','','','','CW','',223,0,'','',0,'','','Bob','','','','','1900-01-01 00:00:00','1900-01-01 00:00:00','','','','Town','599','599',0,'','',0,'','','',0,'','','2015-06-01 10:10:00','2015-06-01 10:00:00',5)");

        // The later upgrades run in version order against the hand-built 2.6.0 table and its
        // single row.
        foreach (string upgrade in new[] { "Upgrade_4_1_1", "Upgrade_4_2_3", "Upgrade_4_8_0", "Upgrade_4_8_4", "Upgrade_4_8_7" })
            typeof(QsoLogbook.DbTable).GetMethod(upgrade).Invoke(null, null);
        // Run again, the column upgrade meets its columns already there (Jet state 3380) and goes on.
        QsoLogbook.DbTable.Upgrade_4_8_0();

        // After the upgrades the table is read from the file again, so row 0 is the row inserted
        // above.
        LogbookDataSet.LOGBOOKRow qso = (LogbookDataSet.LOGBOOKRow)QsoLogbook.DbTable.Table.Rows[0];
        Assert.Equal("G0AAA", qso.COL_CALL);
        Assert.Equal(new DateTime(2015, 6, 1, 10, 0, 0), qso.COL_TIME_ON);
        // Columns added by the upgrades come back as empty strings on the old row, not DBNull.
        // This matches the NOT NULL flag checked for COL_MY_ANTENNA below.
        Assert.Equal("", qso.COL_MY_ANTENNA);
        Assert.Equal("", qso.COL_MORSE_KEY_INFO);
        Assert.Equal(68L, Scalar(file, "SELECT COUNT(*) FROM pragma_table_info('LOGBOOK')"));
        // An upgrade altered this column's declared type, and SQLite's table_info reports the type
        // text as declared.
        Assert.Equal("TEXT(12)", Scalar(file, "SELECT type FROM pragma_table_info('LOGBOOK') WHERE name = 'COL_GRIDSQUARE'"));
        Assert.Equal(1L, Scalar(file, "SELECT \"notnull\" FROM pragma_table_info('LOGBOOK') WHERE name = 'COL_MY_ANTENNA'"));
        // The index on COL_TIME_ON outlives the column changes.
        Assert.Equal(1L, Scalar(file, "SELECT COUNT(*) FROM sqlite_master WHERE type = 'index' AND name = 'COL_TIME_ON'"));
        // A new insert continues the key sequence: if the old row's key is k, the new QSO gets k +
        // 1.
        Assert.Equal(qso.COL_PRIMARY_KEY + 1, AddQso("G0BBB", DateTime.UtcNow, "CW").COL_PRIMARY_KEY);

        // Creating the table or index again is reported as Jet's 3010 / 3375 and passed over.
        MethodInfo ddl = typeof(QsoLogbook.DbTable).GetMethod("ExecuteCreateTableSqkStatement", Any);
        Connection(QsoLogbook.DbTable.Adapter).Open();
        try
        {
            // Both calls only have to return. An exception thrown inside would surface as a
            // TargetInvocationException and fail the test.
            ddl.Invoke(null, new object[] { "CREATE TABLE LOGBOOK(COL_X LONG NOT NULL);", QsoLogbook.DbTable.Adapter });
            ddl.Invoke(null, new object[] { "CREATE INDEX COL_TIME_ON ON LOGBOOK (COL_TIME_ON);", QsoLogbook.DbTable.Adapter });
        }
        finally
        {
            Connection(QsoLogbook.DbTable.Adapter).Close();
        }
    }

    [Fact]
    public void QsoIsAddedEditedAndDeletedAndTheFileKeepsIt()
    {
        NewLogbook(true);
        LogbookDataSet.LOGBOOKRow first = AddQso("G0AAA", new DateTime(2024, 1, 2, 3, 4, 0), "CW");
        LogbookDataSet.LOGBOOKRow second = AddQso("G0BBB", new DateTime(2024, 1, 2, 4, 4, 0), "CW");
        // The keys are read back from the database and follow each other, e.g. 1 and 2.
        Assert.True(first.COL_PRIMARY_KEY > 0 && second.COL_PRIMARY_KEY == first.COL_PRIMARY_KEY + 1);

        first.COL_NAME = "Anne";
        // AddQso already accepted the row's changes, so this sends only the changed name as an
        // UPDATE.
        QsoLogbook.DbTable.Adapter.Update(first);
        // Delete returns the number of rows affected: 1 the first time, then 0 for a key that is
        // gone, with no exception.
        Assert.Equal(1, QsoLogbook.DbTable.Adapter.Delete(second.COL_PRIMARY_KEY));
        Assert.Equal(0, QsoLogbook.DbTable.Adapter.Delete(second.COL_PRIMARY_KEY));

        // GetData reads the file again and not the cached table, so these checks prove what was
        // written.
        LogbookDataSet.LOGBOOKDataTable saved = QsoLogbook.DbTable.Adapter.GetData();
        Assert.Single(saved.Rows);
        Assert.Equal("Anne", ((LogbookDataSet.LOGBOOKRow)saved.Rows[0]).COL_NAME);
        Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 0), ((LogbookDataSet.LOGBOOKRow)saved.Rows[0]).COL_TIME_ON);
    }

    [Fact]
    public void AdifBackupRestoresIntoAnEmptyLogbookOnce()
    {
        NewLogbook(true);
        AddQso("G0AAA", new DateTime(2024, 1, 2, 3, 4, 0), "CW");
        AddQso("G0BBB", new DateTime(2024, 1, 2, 4, 4, 0), "SSB");
        string backup = Path.Combine(Path.GetTempPath(), "c1-backup-" + Guid.NewGuid().ToString("N") + ".adi");
        Type adif = App.GetType("QuavaVan.Adif");
        // Dialect is a nested enum of the Adif type, found and parsed by name.
        object pure = Enum.Parse(adif.GetNestedType("Dialect"), "Pure");
        // Export is called with positional arguments in its declared order. The view sorts the
        // cached table by COL_TIME_ON, so the QSOs are written oldest first.
        adif.GetMethod("Export").Invoke(null, new object[] { AdifUtilities.AdifContainerType.AdiFile, new StreamWriter(backup), string.Empty, "QuavaVan", "1.0", pure, null,
            new DataView(QsoLogbook.DbTable.Table, string.Empty, "COL_TIME_ON ASC", DataViewRowState.CurrentRows) });

        // A second fresh logbook, so the restore goes into an empty table.
        NewLogbook(true);
        using (RestoreQsosFromBackup restore = new RestoreQsosFromBackup())
        {
            // The first restore adds both exported QSOs. The second adds none, because the QSOs in
            // the file are now already in the logbook.
            Assert.Equal(2, restore.Restore(backup));
            Assert.Equal(0, restore.Restore(backup));
            // RestoredQsos stays true after the second call, which added nothing.
            Assert.True(restore.RestoredQsos);
        }
        LogbookDataSet.LOGBOOKDataTable saved = QsoLogbook.DbTable.Adapter.GetData();
        Assert.Equal(2, saved.Rows.Count);
        Assert.Equal("SSB", saved.Select("COL_CALL = 'G0BBB'")[0]["COL_MODE"]);
    }

    [Fact]
    public void HrdV5DatabaseLoadsAndTheClubFilterKeepsCwFrom1987()
    {
        string file = NewLogbook(false);
        // The HRD version 5 table. COL_FREQ is a LONG in hertz and COL_DXCC is text.
        string create = "CREATE TABLE TABLE_HRD_CONTACTS_V01 (COL_PRIMARY_KEY INTEGER PRIMARY KEY, COL_AGE LONG, COL_BAND TEXT, COL_CALL TEXT, COL_COMMENT TEXT, COL_FREQ LONG, COL_GRIDSQUARE TEXT, COL_MODE TEXT, COL_NAME TEXT, COL_NOTES TEXT, COL_QTH TEXT, COL_RST_RCVD TEXT, COL_RST_SENT TEXT, COL_RX_PWR DOUBLE, COL_SRX LONG, COL_SRX_STRING TEXT, COL_STATE TEXT, COL_STATION_CALLSIGN TEXT, COL_STX LONG, COL_TIME_OFF DATETIME, COL_TIME_ON DATETIME, COL_TX_PWR DOUBLE, COL_DXCC TEXT, COL_MY_COUNTRY TEXT, COL_OPERATOR TEXT, COL_OWNER_CALLSIGN TEXT, COL_MY_GRIDSQUARE TEXT, COL_COUNTRY TEXT, COL_STX_STRING TEXT, COL_CNTY TEXT, COL_USER_DEFINED_1 TEXT)";
        Sql(file, create);
        // Five QSOs with the edge cases: 14025000 Hz; an empty band with 7030000 Hz; SSB; a NULL
        // band with 3560000 Hz; and one with neither band nor frequency.
        Sql(file, "INSERT INTO TABLE_HRD_CONTACTS_V01 (COL_PRIMARY_KEY, COL_BAND, COL_CALL, COL_FREQ, COL_MODE, COL_TIME_ON, COL_DXCC, COL_TX_PWR) VALUES "
            + "(7, '20m', 'G0AAA', 14025000, 'CW', '2020-05-01 12:00:00', '223', 5), (8, '', 'G0BBB', 7030000, 'CW', '1986-05-01 12:00:00', '', 5), (9, '20m', 'G0CCC', 14250000, 'SSB', '2020-05-01 13:00:00', '223', 100), "
            + "(10, NULL, 'G0DDD', 3560000, 'CW', '1986-05-01 13:00:00', '', 5), (11, NULL, 'G0EEE', NULL, 'CW', '1986-05-01 14:00:00', '', 5)");
        // The loader's constructor is not public, so CreateInstance is told to accept non-public
        // ones.
        object loader = Activator.CreateInstance(App.GetType("QuavaVan.HrdV5MdbLoader"), true);
        // The Fill overload is picked by its full signature. Its last parameter is by reference,
        // so the filled table comes back in args[3] after Invoke.
        MethodInfo fill = loader.GetType().GetMethod("Fill", new[] { typeof(string), typeof(string), typeof(bool), typeof(LogbookDataSet.LOGBOOKDataTable).MakeByRefType() });

        object[] args = { file, file + ".txt", false, null };
        Assert.True((bool)fill.Invoke(loader, args));
        LogbookDataSet.LOGBOOKDataTable all = (LogbookDataSet.LOGBOOKDataTable)args[3];
        Assert.Equal(5, all.Rows.Count);
        LogbookDataSet.LOGBOOKRow bbb = (LogbookDataSet.LOGBOOKRow)all.Select("COL_CALL = 'G0BBB'")[0];
        // Hertz become megahertz: 7030000 / 1000000 = 7.03, compared to six decimal places.
        Assert.Equal(7.03, bbb.COL_FREQ, 6);
        Assert.Equal("40m", bbb.COL_BAND.ToLower());
        // The HRD primary key of the source row is kept, not renumbered.
        Assert.Equal(8, bbb.COL_PRIMARY_KEY);
        // A QSO without a band takes it from its frequency; one with neither loads too.
        Assert.Equal("80m", ((LogbookDataSet.LOGBOOKRow)all.Select("COL_CALL = 'G0DDD'")[0]).COL_BAND.ToLower());

        // With the third argument true, only G0AAA is left: G0CCC is SSB, and the other three are
        // dated 1986.
        args = new object[] { file, file + ".txt", true, null };
        Assert.True((bool)fill.Invoke(loader, args));
        Assert.Equal("G0AAA", ((LogbookDataSet.LOGBOOKRow)((DataTable)args[3]).Rows[0]).COL_CALL);
        Assert.Single(((DataTable)args[3]).Rows);

        // A database without the HRD contacts table gives false (DB_E_NOTABLE), not an exception.
        string empty = NewLogbook(false);
        Assert.False((bool)fill.Invoke(loader, new object[] { empty, empty + ".txt", false, null }));

        // A DXCC column that holds numbers gives the entity too, in the version 5 and the version 4 layout.
        string numeric = NewLogbook(false);
        // The same HRD layout, but with a numeric DXCC column.
        Sql(numeric, create.Replace("COL_DXCC TEXT", "COL_DXCC LONG"));
        Sql(numeric, "INSERT INTO TABLE_HRD_CONTACTS_V01 (COL_PRIMARY_KEY, COL_CALL, COL_MODE, COL_TIME_ON, COL_DXCC) VALUES (1, 'DL1ABC', 'CW', '2020-05-01 12:00:00', 230)");
        // The version 4 layout, with its own table and column names, goes into the same file, so
        // each loader finds its own table there.
        Sql(numeric, "CREATE TABLE TBL_LOGBOOK (PrimaryKey INTEGER PRIMARY KEY, Station TEXT, EndTime DATETIME, StartTime DATETIME, ReportRecv TEXT, ReportSent TEXT, BandMHz TEXT, Mode TEXT, Frequency DOUBLE, Locator TEXT, Name TEXT, QTH TEXT, "
            + "MyCallsign TEXT, MyPower DOUBLE, LocationState TEXT, StationAge LONG, Remark TEXT, DXCC LONG, MyCountry TEXT, MyOperator TEXT, MyOwner TEXT, LocationCounty TEXT, MyLocator TEXT)");
        Sql(numeric, "INSERT INTO TBL_LOGBOOK (PrimaryKey, Station, Mode, StartTime, DXCC) VALUES (1, 'DL1ABC', 'CW', '2020-05-01 12:00:00', 230)");
        foreach (string type in new[] { "QuavaVan.HrdV5MdbLoader", "QuavaVan.HrdV4MdbLoader" })
        {
            loader = Activator.CreateInstance(App.GetType(type), true);
            args = new object[] { numeric, numeric + ".txt", false, null };
            Assert.True((bool)loader.GetType().GetMethod("Fill", new[] { typeof(string), typeof(string), typeof(bool), typeof(LogbookDataSet.LOGBOOKDataTable).MakeByRefType() }).Invoke(loader, args));
            // Both loaders turn the numeric DXCC value 230 into COL_DXCC = 230.
            Assert.Equal(230, ((LogbookDataSet.LOGBOOKRow)((DataTable)args[3]).Rows[0]).COL_DXCC);
        }
    }

    [Fact]
    public void DxccReviewListsOnlyTheQsoWhoseDxccDiffersFromTheCallsignLookup()
    {
        NewLogbook(true);
        LogbookDataSet.LOGBOOKRow german = AddQso("DL1ABC", new DateTime(2024, 1, 2, 3, 4, 0), "CW");
        // Both DXCC values are changed only in the cached table passed to DxccReview, not written
        // to the file. Which row then disagrees depends on what the country list gives for each
        // callsign.
        german.COL_DXCC = 223;
        LogbookDataSet.LOGBOOKRow english = AddQso("G3XYZ", new DateTime(2024, 1, 2, 4, 4, 0), "CW");
        english.COL_DXCC = 223;
        using (DxccReview review = new DxccReview(QsoLogbook.DbTable.Table, QsoLogbook.DbTable.Adapter))
        {
            // LoadQSOs is private and returns the number of QSOs it lists for review, which here
            // must be exactly one.
            Assert.Equal(1, (int)typeof(DxccReview).GetMethod("LoadQSOs", Any).Invoke(review, null));
        }
    }
}
