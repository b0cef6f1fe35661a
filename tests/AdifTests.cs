/*
 * Checks the AdifUtilities reader, writer, analyzer and rules, and the program's loader and
 * export, by writing small logs to disk and reading them back. Each test instance gets its own
 * temporary directory from the constructor, and Dispose removes it, so tests share no files. Most
 * tests write text with WriteFile, read it through Read into one field dictionary per record, and
 * compare records in the fixed string form built by Qsos. The Log constant is the common input.
 * The Profile XML is loaded into the reader's rules when a test wants the non-numeric power and
 * undefined fields accepted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AdifUtilities;
using Xunit;

namespace QuavaVan.Tests
{
    // The AdifUtilities library through its public calls.
    public class AdifTests : IDisposable
    {
        /// <summary>
        /// Runs once for the type, before any test instance is created, so every test here runs
        /// after ProgramStart.Ensure.
        /// </summary>
        static AdifTests()
        {
            ProgramStart.Ensure();
        }

        /// <summary>
        /// The GUID in "N" form has no hyphens and is new for each instance; xUnit creates an
        /// instance per test, so each test writes into a directory of its own.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "adiftests-" + Guid.NewGuid().ToString("N"));

        // Three QSOs; TX_PWR "100 watts" is faulty (not a Number) and is repaired by the profile below.
        private const string Log = "Test log\r\n<ADIF_VER:5>2.2.3<PROGRAMID:5>Tests<EOH>\r\n" +
            "<CALL:4>G3AB<QSO_DATE:8>20240105<TIME_ON:6>143000<MODE:2>CW<FREQ:5>14.06<TX_PWR:9>100 watts<NAME:3>Bob<EOR>\r\n" +
            "<CALL:5>DL1XY<QSO_DATE:8>20240106<TIME_ON:6>080500<MODE:3>SSB<FREQ:3>3.7<TX_PWR:2>50<EOR>\r\n" +
            "<CALL:4>K1ZZ<QSO_DATE:8>20240107<TIME_ON:6>235959<MODE:2>CW<FREQ:6>7.0235<TX_PWR:1>5<NAME:3>Ann<EOR>\r\n";

        /// <summary>
        /// Sets allowPowerToBeNonNumeric, allowUnknownFields and writeUnknownFields to Yes. With
        /// it, "100 watts" passes without an error, and COMMENTS, which the missing-profile test
        /// shows 2.2.3 does not define, is kept.
        /// </summary>
        private const string Profile = "<?xml version=\"1.0\"?>\r\n<AdifProfile>\r\n<GeneralSettings>\r\n" +
            "<allowPowerToBeNonNumeric>Yes</allowPowerToBeNonNumeric>\r\n<allowUnknownFields>Yes</allowUnknownFields>\r\n" +
            "<writeUnknownFields>Yes</writeUnknownFields>\r\n</GeneralSettings>\r\n</AdifProfile>\r\n";

        public AdifTests()
        {
            // Runs before each test body; WriteFile and the writers need the directory to exist.
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Deletes recursively, so the outputs and the .report.txt files that Read leaves
            // beside its inputs go as well.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Overwrites any file of the same name and returns the full path, ready to pass to a
        /// reader.
        /// </summary>
        private string WriteFile(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        // Reads a file as the program does; returns the QSO records (the header record is left out).
        private List<Dictionary<string, Field>> Read(string file, string profile, List<string> errors)
        {
            List<Dictionary<string, Field>> records = new List<Dictionary<string, Field>>();
            // The error callback keeps only the message text and drops the line and position, so
            // tests match on message content. Every finished record, the header included, arrives
            // through the last callback.
            using (AdifRecordReader reader = new AdifRecordReader("2.2.3", AdifRecordReader.AnalyzeOptions.FormatAndRepair,
                (message, line, position) => errors.Add(message), null, record => records.Add(record)))
            {
                // The profile must be loaded before ReadAdif for its settings to apply. The
                // missing-profile test passes a path to no file and expects default rules.
                reader.rules.LoadSettings(profile);
                // The report path comes from the input path, so a report from an earlier read of
                // the same file would still be there; File.Delete does not throw when the file is
                // absent.
                File.Delete(file + ".report.txt");
                // The container type comes from the file's extension, so this one helper reads
                // .adi, .adx, .csv and Excel output. A false return fails the test.
                Assert.True(reader.ReadAdif(file, Analyze.GetContainerTypeForFile(file), Encoding.UTF8, file + ".report.txt"));
            }
            // The header also comes through the record callback. Keeping only records that have
            // CALL drops the header, and it would also drop any QSO without a CALL.
            return records.Where(r => r.ContainsKey("CALL")).ToList();
        }

        private static string[] Qsos(List<Dictionary<string, Field>> records)
        {
            // Fixed order, so two records compare equal only when the same fields hold the same
            // text.
            string[] names = { "CALL", "QSO_DATE", "TIME_ON", "MODE", "FREQ", "TX_PWR", "NAME" };
            // A missing field adds an empty string between the joining spaces. For example, FREQ
            // and TX_PWR both absent leave three spaces between MODE=CW and NAME=, as the CSV
            // expectations show.
            return records.Select(r => string.Join(" ", names.Select(n => r.ContainsKey(n) ? n + "=" + r[n].Data : ""))).ToArray();
        }

        [Fact]
        public void ReadRepairWriteEachContainerAndReadBack()
        {
            // One list collects the errors of every read in this test, so each Assert.Empty below
            // covers all reads made so far.
            List<string> errors = new List<string>();
            List<Dictionary<string, Field>> qsos = Read(WriteFile("log.adi", Log), WriteFile("adifprofile.xml", Profile), errors);
            Assert.Empty(errors);
            Assert.Equal(3, qsos.Count);
            // The profile turns "100 watts" into the number 100 rather than reporting it, which is
            // why errors stays empty.
            Assert.Equal("100", qsos[0]["TX_PWR"].Data);
            // ToDate converts through the field's ADIF data type, so this checks that the 8-digit
            // text parses to a calendar date, not just that the text matches.
            Assert.Equal(new DateTime(2024, 1, 5), qsos[0]["QSO_DATE"].AdifField.DataType.ToDate(qsos[0]["QSO_DATE"]));

            // Writes the repaired QSOs once in each container. Each output is read back with no
            // profile, and it must produce the same Qsos strings and no errors.
            foreach (string extension in new[] { ".adi", ".adx", ".csv", ".xlsx", ".xls" })
            {
                string file = Path.Combine(dir, "out" + extension);
                AdifContainerType type = Analyze.GetContainerTypeForFile(file);
                // The Excel container gets no StreamWriter and works from the file name. The text
                // containers write through a UTF-8 stream.
                StreamWriter sw = type == AdifContainerType.ExcelFile ? null : new StreamWriter(file, false, Encoding.UTF8);
                AdifWriter writer = AdifWriter.Create(type, sw, file, true, true, true, true, GeneralSettings.Case.Original,
                    GeneralSettings.Case.Original, GeneralSettings.Case.Original, GeneralSettings.YesNo.No);
                // The header steps come in this order: comment, header field, header end, then
                // StartBody before any QSO field is written.
                writer.WriteComment(" ");
                writer.WriteField("PROGRAMID", "Tests");
                writer.WriteHeaderEnd("\r\n");
                writer.StartBody();
                foreach (Dictionary<string, Field> qso in qsos)
                {
                    foreach (Field f in qso.Values)
                        writer.WriteField(f.Name, true, "", f.Data, " ", f.AdifField);
                    writer.WriteRecordEnd("\r\n");
                }
                writer.Close();

                // No profile here. A non-numeric power would be an error, as the analyzer test
                // shows, so a clean read proves that the repaired value 100 was written.
                List<Dictionary<string, Field>> again = Read(file, "", errors);
                Assert.Empty(errors);
                Assert.Equal(Qsos(qsos), Qsos(again));
            }
        }

        [Fact]
        public void AnalyzeConvertsAdiToAdxWithReport()
        {
            // Adds a QSO_DATE_OFF with an invalid date value to K1ZZ, the last QSO.
            string input = WriteFile("log.adi", Log.Replace("<NAME:3>Ann", "<NAME:3>Ann<QSO_DATE_OFF:8>20241332"));
            string output = Path.Combine(dir, "log.adx"), report = Path.Combine(dir, "report.txt");
            List<string> errors = new List<string>();
            using (Analyze analyze = new Analyze("2.2.3", Analyze.AnalyzeOptions.WriteErrorsToReport, (m, l, p) => errors.Add(m), null))
            {
                Assert.True(analyze.AnalyzeAdif(input, AdifContainerType.AdiFile, Encoding.UTF8, output, AdifContainerType.AdxFile, Encoding.UTF8, report));
                // Two errors: the non-numeric TX_PWR, because no profile is loaded, and the
                // invalid QSO_DATE_OFF.
                Assert.Equal(2, analyze.NumberOfErrors);
            }
            // Without the profile the non-numeric power is an error; the bad date is reported with its line
            Assert.Contains(errors, e => e.Contains("TX_PWR") && e.Contains("100 watts"));
            Assert.Contains(errors, e => e.Contains("QSO_DATE_OFF") && e.Contains("not a valid date"));
            Assert.Contains("Error on line 5", File.ReadAllText(report));

            // Reassigns errors to a fresh list so this read does not reuse the analyzer's
            // messages; the list is not checked afterwards.
            List<Dictionary<string, Field>> converted = Read(output, "", errors = new List<string>());
            Assert.Equal(new[] { "G3AB", "DL1XY", "K1ZZ" }, converted.Select(q => q["CALL"].Data));
            Assert.Equal("20240105", converted[0]["QSLSDATE"].Data);    // QSL defaults are added by the analyzer
        }

        [Fact]
        public void MissingProfileGivesDefaultsAndUnknownFieldsAreDropped()
        {
            // Replaces Bob's NAME with COMMENTS and APP_X_NOTE. The test expects the first to be
            // dropped under default rules and the application-defined second to be kept.
            string file = WriteFile("log.adi", Log.Replace("<NAME:3>Bob", "<COMMENTS:3>hi!<APP_X_NOTE:2>ok"));
            List<string> errors = new List<string>();
            // A profile path that points at no file: the read still succeeds, and COMMENTS is
            // dropped and reported.
            List<Dictionary<string, Field>> qsos = Read(file, Path.Combine(dir, "none.xml"), errors);
            Assert.False(qsos[0].ContainsKey("COMMENTS"));
            Assert.Equal("ok", qsos[0]["APP_X_NOTE"].Data);
            Assert.Contains(errors, e => e.Contains("COMMENTS field is not defined in ADIF 2.2.3"));

            // With the profile, unknown fields are allowed, so COMMENTS keeps its value and
            // nothing is reported.
            qsos = Read(file, WriteFile("p.xml", Profile), errors = new List<string>());
            Assert.Equal("hi!", qsos[0]["COMMENTS"].Data);
            Assert.Empty(errors);
        }

        [Fact]
        public void RulesCheckEnumerationsRangesIndicatorsAndUserDefinedFields()
        {
            List<string> errors = new List<string>();
            // errors.Add is the message callback. Initialize runs before any field is created
            // against these rules.
            AdifRules rules = new AdifRules("2.2.3", errors.Add);
            rules.Initialize();
            Field.CreateField("MODE", "XYZ", 3, "", false, rules).Validate();
            Field.CreateField("CQZ", "41", 2, "", false, rules).Validate();
            Field.CreateField("PROGRAMID", "x", 1, "", false, rules).Validate();
            Assert.False(rules.ValidateDataTypeIndicator("QSO_DATE", "N"));
            Assert.True(rules.ValidateDataTypeIndicator("QSO_DATE", "d"));
            // Four messages come from the three Validate calls and the rejected "N" indicator, so
            // errors[4] below is the first message after this point.
            Assert.Equal(4, errors.Count);

            // A USERDEF1 field whose value defines a field SIZE limited to S, M and L, with
            // indicator E. The field created next as lowercase "size" is then treated as
            // user-defined.
            Field.CreateField("USERDEF1", "SIZE,{S,M,L}", 12, "E", true, rules);
            Field size = Field.CreateField("size", "XL", 2, "", false, rules);
            Assert.True(size.AdifField.UserOrAppDefined);
            size.Validate();
            Assert.Contains("not one of the SIZE values", errors[4]);
            // An unknown version is rejected by the constructor itself, before the callback is
            // ever needed.
            Assert.Throws<ArgumentException>(() => new AdifRules("9.9.9", null));
        }

        // CSV: a blank line or a line of empty cells between QSOs ends no extra record, and a quote inside a plain cell is kept once.
        [Fact]
        public void CsvBlankLinesAndAQuoteInsideACellGiveEachQsoOnce()
        {
            List<Dictionary<string, Field>> records = new List<Dictionary<string, Field>>();
            // One record count for each variant, so the counts can be compared after the loop.
            int[] counts = new int[2];
            for (int i = 0; i < 2; i++)
            {
                // Variant 0 has no gap between the QSOs. Variant 1 adds a blank line and a row of
                // empty cells, and both variants must read as the same two QSOs. The first row's
                // slashed date and colon time are expected back as plain digits.
                string file = WriteFile("log" + i + ".csv", "CALL,QSO_DATE,TIME_ON,MODE,NAME\r\n" +
                    "G3AB,2024/01/05,14:30:00,CW,O\"Neil\r\n" + (i == 0 ? "" : "\r\n,,,,\r\n") + "DL1XY,20240106,080500,CW,Udo\r\n");
                records.Clear();
                using (AdifRecordReader reader = new AdifRecordReader("2.2.3", AdifRecordReader.AnalyzeOptions.FormatAndRepair, (m, l, p) => { }, null, records.Add))
                {
                    Assert.True(reader.ReadAdif(file, AdifContainerType.Csv, Encoding.UTF8, file + ".report.txt"));
                    // The reader's own QSO count must not count the blank or empty-cell lines as
                    // records.
                    counts[i] = reader.NumberOfQsoRecordsRead;
                }
            }
            Assert.Equal(counts[0], counts[1]);
            // The quote in O"Neil is kept once. With no FREQ or TX_PWR columns, each record has
            // three spaces before NAME.
            Assert.Equal(new[] { "CALL=G3AB QSO_DATE=20240105 TIME_ON=143000 MODE=CW   NAME=O\"Neil", "CALL=DL1XY QSO_DATE=20240106 TIME_ON=080500 MODE=CW   NAME=Udo" },
                Qsos(records));
        }

        // A TIMEOFF in the comment is the end's time of day: one before TIME_ON ends the QSO after midnight.
        [Fact]
        public void CommentTimeOffBeforeTimeOnEndsTheQsoAfterMidnight()
        {
            string file = WriteFile("late.adi", "<ADIF_VER:5>2.2.3<EOH>\r\n" +
                "<CALL:4>G3AB<QSO_DATE:8>20240105<TIME_ON:6>235000<MODE:2>CW<FREQ:5>14.06<COMMENT:12>TIMEOFF 0005<EOR>\r\n");
            LogbookDataSet.LOGBOOKDataTable loaded;
            string details;
            // Any result other than Failed passes here, so only the loaded time is really checked.
            Assert.NotEqual(AdifLoader.ResultValue.Failed, new AdifLoader(null).Fill(file, Path.Combine(dir, "report.txt"), false, "", out loaded, out details));
            // TIME_ON is 23:50 and the comment gives TIMEOFF 0005. Since 0005 is earlier than
            // 2350, the QSO ends at 00:05 on the following day.
            Assert.Equal(new DateTime(2024, 1, 6, 0, 5, 0), ((LogbookDataSet.LOGBOOKRow)loaded.Rows[0]).COL_TIME_OFF);
        }

        // Export and source log: the program's export in each container type is loaded back as the source log.
        [Fact]
        public void ProgramExportLoadsBackFromAdxCsvAndExcel()
        {
            LogbookDataSet.LOGBOOKDataTable table = new LogbookDataSet.LOGBOOKDataTable();
            foreach (string call in new[] { "G3AB", "DL1XY" })
            {
                LogbookDataSet.LOGBOOKRow row = table.NewLOGBOOKRow();
                Utilities.RemoveNulls(row);
                row.COL_CALL = call;
                // The day of the month is the call's length, 4 or 5, so the two rows fall on
                // different days.
                row.COL_TIME_ON = new DateTime(2024, 1, call.Length, 14, 30, 0);
                row.COL_TIME_OFF = row.COL_TIME_ON.AddMinutes(5);
                row.COL_MODE = "CW";
                row.COL_FREQ = 14.06;
                row.COL_BAND = "20m";
                row.COL_TX_PWR = 50;
                row.COL_NAME = "Op " + call;
                row.COL_FISTS = 1234;
                row.COL_MY_DXCC = 223;
                table.AddLOGBOOKRow(row);
            }
            foreach (AdifContainerType type in new[] { AdifContainerType.Adx, AdifContainerType.Csv, AdifContainerType.Excel })
            {
                // Excel is named without extension, as the export dialog does; the workbook gets .xlsx
                string file = Path.Combine(dir, "export" + (type == AdifContainerType.Excel ? "" : Analyze.GetExtensionForContainerType(type)));
                // Excel gets no StreamWriter and the name without extension. The other containers
                // write through a UTF-8 stream opened on the full name.
                Adif.Export(type, type == AdifContainerType.Excel ? null : new StreamWriter(file, false, Encoding.UTF8), file, "QuavaVan", "1.0",
                    Adif.Dialect.Pure, null, new System.Data.DataView(table));
                if (type == AdifContainerType.Excel)
                    file += ".xlsx";

                LogbookDataSet.LOGBOOKDataTable loaded;
                string details;
                // Requires Success, which is stricter than the midnight test.
                Assert.Equal(AdifLoader.ResultValue.Success, new AdifLoader(null).Fill(file, Path.Combine(dir, "report.txt"), false, "", out loaded, out details));
                Assert.Equal(2, loaded.Rows.Count);
                for (int i = 0; i < 2; i++)
                    foreach (string column in new[] { "COL_CALL", "COL_TIME_ON", "COL_TIME_OFF", "COL_MODE", "COL_FREQ", "COL_BAND", "COL_TX_PWR", "COL_NAME", "COL_FISTS", "COL_MY_DXCC" })
                        Assert.Equal(table.Rows[i][column], loaded.Rows[i][column]);
            }
        }

        // ADX: an empty field element such as <NAME/> takes no value from the field after it.
        [Fact]
        public void AdxEmptyFieldElementKeepsTheNextField()
        {
            string file = WriteFile("log.adx", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<ADX><HEADER><ADIF_VER>2.2.3</ADIF_VER></HEADER><RECORDS>\r\n" +
                "<RECORD><CALL>G3AB</CALL><QSO_DATE>20240105</QSO_DATE><NAME/><MODE>CW</MODE></RECORD>\r\n" +
                "<RECORD><CALL>DL1XY</CALL><QSO_DATE>20240106</QSO_DATE><MODE>SSB</MODE></RECORD>\r\n</RECORDS></ADX>\r\n");
            List<string> errors = new List<string>();
            List<Dictionary<string, Field>> qsos = Read(file, "", errors);
            // <NAME/> gives an empty NAME and leaves MODE=CW in place. The second record has no
            // NAME at all, which is why it ends in spaces and not "NAME=".
            Assert.Equal(new[] { "CALL=G3AB QSO_DATE=20240105  MODE=CW   NAME=", "CALL=DL1XY QSO_DATE=20240106  MODE=SSB   " },
                Qsos(qsos));
            // An empty element is not reported as an error.
            Assert.Empty(errors);
        }

        // CSV saved with LF-only line endings: each line is its own QSO; a line break inside a quoted cell stays in the cell
        // and a quote inside a plain cell starts no quoted text.
        [Fact]
        public void CsvWithLfLineEndingsGivesOneQsoPerLine()
        {
            List<Dictionary<string, Field>> records = new List<Dictionary<string, Field>>();
            string file = WriteFile("lf.csv", "CALL,QSO_DATE,TIME_ON,MODE,NAME,NOTES\n" +
                "G3AB,20240105,143000,CW,O\"Neil,\"first\nsecond\"\n" + "DL1XY,20240106,080500,SSB,Udo,\n");
            using (AdifRecordReader reader = new AdifRecordReader("2.2.3", AdifRecordReader.AnalyzeOptions.FormatAndRepair, (m, l, p) => { }, null, records.Add))
                Assert.True(reader.ReadAdif(file, AdifContainerType.Csv, Encoding.UTF8, file + ".report.txt"));
            // The line break inside the quoted NOTES cell does not split the first QSO, so there
            // are exactly two records.
            Assert.Equal(new[] { "CALL=G3AB QSO_DATE=20240105 TIME_ON=143000 MODE=CW   NAME=O\"Neil", "CALL=DL1XY QSO_DATE=20240106 TIME_ON=080500 MODE=SSB   NAME=Udo" },
                Qsos(records));
            // The LF inside the quoted cell comes back as CRLF.
            Assert.Equal("first\r\nsecond", records[0]["NOTES"].Data);
        }

        // Excel written without native types: typed FLC fields are written as their ADIF text.
        [Fact]
        public void ExcelWithoutNativeTypesWritesTypedFlcFields()
        {
            string file = Path.Combine(dir, "typed.xlsx");
            // The third flag is false here and true in the native-type test below; the other
            // settings are the same.
            AdifWriter writer = AdifWriter.Create(AdifContainerType.ExcelFile, null, file, true, false, false, false, GeneralSettings.Case.Original,
                GeneralSettings.Case.Original, GeneralSettings.Case.Original, GeneralSettings.YesNo.No);
            writer.StartBody();
            writer.WriteFieldFlc("CALL", "G3AB");
            // Typed values: the DateTime, TimeSpan, double and int must come back as ADIF text,
            // for example the TimeSpan as 143000.
            writer.WriteFieldFlc("QSO_DATE", new DateTime(2024, 1, 5));
            writer.WriteFieldFlc("TIME_ON", new TimeSpan(14, 30, 0));
            writer.WriteFieldFlc("FREQ", 14.06);
            writer.WriteFieldFlc("TX_PWR", 50);
            writer.WriteRecordEnd("\r\n");
            writer.Close();

            List<string> errors = new List<string>();
            // MODE and NAME were never written, so those slots are empty. Every typed field reads
            // back as its ADIF text.
            Assert.Equal(new[] { "CALL=G3AB QSO_DATE=20240105 TIME_ON=143000  FREQ=14.06 TX_PWR=50 " }, Qsos(Read(file, "", errors)));
            Assert.Empty(errors);
        }

        // Excel with native types under a culture whose decimal separator is a comma: an ADIF number keeps its dot decimal
        // when written and when read back.
        [Fact]
        public void ExcelNativeNumberInACommaCultureKeepsItsValue()
        {
            string file = Path.Combine(dir, "native.xlsx");
            AdifRules rules = new AdifRules("2.2.3", null);
            rules.Initialize();
            // Saved so the finally block can restore it; the rest of the thread's work must not
            // run under de-DE.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // de-DE uses a comma as the decimal separator, so culture-based formatting would
                // turn 14.06 into "14,06".
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                AdifWriter writer = AdifWriter.Create(AdifContainerType.ExcelFile, null, file, true, false, true, false, GeneralSettings.Case.Original,
                    GeneralSettings.Case.Original, GeneralSettings.Case.Original, GeneralSettings.YesNo.No);
                writer.StartBody();
                foreach (string[] field in new[] { new[] { "CALL", "G3AB" }, new[] { "QSO_DATE", "20240105" }, new[] { "FREQ", "14.06" } })
                    writer.WriteField(field[0], true, "", field[1], " ", Field.CreateField(field[0], field[1], field[1].Length, "", false, rules).AdifField);
                writer.WriteRecordEnd("\r\n");
                writer.Close();

                List<string> errors = new List<string>();
                // FREQ must read back as "14.06" with a dot. Between QSO_DATE and FREQ, the empty
                // TIME_ON and MODE slots leave three spaces.
                Assert.Equal(new[] { "CALL=G3AB QSO_DATE=20240105   FREQ=14.06  " }, Qsos(Read(file, "", errors)));
                Assert.Empty(errors);
            }
            finally
            {
                // Restored even when an assertion fails.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
