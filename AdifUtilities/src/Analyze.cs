/*
 * Validates an ADIF log file and writes it out again. AnalyzeAdif opens the input, output and
 * report files and builds a reader and writer for the chosen container types. It then pulls fields
 * one at a time through Field, which gathers them into the current record until an end-of-record,
 * end-of-header or end-of-file tag makes WriteRecord write that record. Rule violations raised by
 * AdifRules or the reader come back through RulesError into HandleError, which counts them and
 * sends them where the options say. CacheGeneralSettings copies the general settings into static
 * fields before reading starts, so every instance shares them. Duplicate QSOs are found by date,
 * time and callsign within one run, and missing QSL fields can be filled with defaults.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

namespace AdifUtilities
{
    public class Analyze: IDisposable
    {
        /// <summary>
        /// Flags that can be combined; for example 0x0003 sends each error both to the report and
        /// to a message box. The client error callback is called whatever these flags are.
        /// </summary>
        [Flags]
        public enum AnalyzeOptions
        {
            WriteErrorsToReport     = 0x0001,
            WriteErrorsToMessageBox = 0x0002
        }

        #region General Settings

                //
                // One section per general setting that needs to be cached
                //

                static internal bool allowPowerToBeNonNumeric;
                static internal bool allowLatAndLongToBeNumeric;
                static internal bool allowAccentedCharacters;
                static internal bool allowAdifVersAsWellAsAdifVer;
                static internal bool allowUsbAndLsbAsWellAsSsb;
                static internal bool allowUnknownFields;
                static internal bool writePowerAsNonNumeric;
                static internal bool writeAdifVerAsAdifVers;
                static internal bool writeUsbAndLsb;
                static internal bool writeLatAndLongAsNumber;
                static internal bool writeUnknownFields;
                static internal bool writeQslDefaults;
                static internal bool removeAppFields;
                static internal bool removeUserdefNFields;
                static internal bool removeDuplicateQsos;

                /// <summary>
                /// Copies the YES/NO general settings into the static booleans that Field and
                /// WriteRecord read for each field, so AnalyzeAdif calls this before reading the
                /// header or body. Because the fields are static, a later call from any instance
                /// replaces the values that every instance sees. writeQslDefaults is set to true
                /// whatever the settings hold, so default QSL fields are added whenever a record
                /// has QSO_DATE data.
                /// </summary>
                static internal void CacheGeneralSettings(GeneralSettings gs)
                {
                    allowPowerToBeNonNumeric = (gs.AllowPowerToBeNonNumeric == GeneralSettings.YesNo.Yes);
                    allowLatAndLongToBeNumeric = (gs.AllowLatAndLongToBeNumeric == GeneralSettings.YesNo.Yes);
                    allowAccentedCharacters = (gs.AllowAccentedCharacters == GeneralSettings.YesNo.Yes);
                    allowAdifVersAsWellAsAdifVer = (gs.AllowAdifVersAsWellAsAdifVer == GeneralSettings.YesNo.Yes);
                    allowUsbAndLsbAsWellAsSsb = (gs.AllowUsbAndLsbAsWellAsSsb == GeneralSettings.YesNo.Yes);
                    allowUnknownFields =        (gs.AllowUnknownFields == GeneralSettings.YesNo.Yes);
                    writePowerAsNonNumeric =    (gs.WritePowerAsNonNumeric == GeneralSettings.YesNo.Yes);
                    writeAdifVerAsAdifVers =    (gs.WriteAdifVerAsAdifVers == GeneralSettings.YesNo.Yes);
                    writeUsbAndLsb =            (gs.WriteUsbAndLsb == GeneralSettings.YesNo.Yes);
                    writeLatAndLongAsNumber =   (gs.WriteLatAndLongAsNumber == GeneralSettings.YesNo.Yes);
                    writeUnknownFields =        (gs.WriteUnknownFields == GeneralSettings.YesNo.Yes);
                    writeQslDefaults =          true;
                    removeAppFields =           (gs.RemoveAppFields == GeneralSettings.YesNo.Yes);
                    removeUserdefNFields =      (gs.RemoveUserdefNFields == GeneralSettings.YesNo.Yes);
                    removeDuplicateQsos     =   (gs.RemoveDuplicateQsos == GeneralSettings.YesNo.Yes);
                }
                #endregion





        public AdifRules rules;
        AdifWriter adifWriter = null;
        AdifReader adifReader = null;
        StreamWriter reportWriter;
        /// <summary>
        /// Starts as report-only, but the constructor always replaces it with the caller's flags.
        /// </summary>
        private readonly AnalyzeOptions analyzeOptions = AnalyzeOptions.WriteErrorsToReport;
        /// <summary>
        /// Set by RequestCancelProcessing, read by Body after each record, and cleared by
        /// AnalyzeAdif at the start of every run.
        /// </summary>
        private bool requestCancelProcessing = false;
        private int numberOfErrors = 0;
        /// <summary>
        /// Fields of the record being read: Field appends to it, and WriteRecord writes and then
        /// clears it, so it holds at most one record at a time.
        /// </summary>
        private readonly List<Field> record = new List<Field>(256);
        /// <summary>
        /// Maps the tab-separated date, time and upper-case call to the line number recorded for
        /// the first QSO with that key. It is cleared at the start of each run, so duplicates are
        /// only found within one file.
        /// </summary>
        private readonly Dictionary<string, string> qsos = new Dictionary<string, string>(100);
        private readonly ErrorHandlerDelegate clientErrorHandler;
        private readonly ProgressHandlerDelegate clientProgressHandler;

        private bool disposed = false;

        #region "Errror handling"
        /// <summary>
        /// Error callback given to AdifRules and AdifReader. It tags each message with the reader's
        /// current line and character position, so it needs adifReader to exist.
        /// </summary>
        private void RulesError(string message)
            {
                HandleError(message, adifReader.LineNumber, adifReader.CharPositionInLine);
            }

        /// <summary>
        /// Each error increments the count whatever the options are, then goes to each enabled
        /// sink. The report entry holds the location, the indented message and the reader's text of
        /// the current line so far, separated by blank lines, and writing it needs reportWriter to
        /// be open. The client handler is passed the reader's current line and character position.
        /// </summary>
        private void HandleError(string message, int lineNumber, int characterPosition)
        {
            numberOfErrors++;
            string locationMessage = "Error on line " + lineNumber.ToString() + " at character position " + characterPosition.ToString();
            if ((analyzeOptions & AnalyzeOptions.WriteErrorsToReport) == AnalyzeOptions.WriteErrorsToReport)
                reportWriter.Write("***** " + locationMessage + "\r\n      " + message + "\r\n\r\n" + adifReader.LineSoFar + "\r\n\r\n");
            if ((analyzeOptions & AnalyzeOptions.WriteErrorsToMessageBox) == AnalyzeOptions.WriteErrorsToMessageBox)
                MessageBox.Show(locationMessage + "\r\n\r\n" + message, "ADIF Analyzer");
            if (clientErrorHandler != null)
                clientErrorHandler(message, adifReader.LineNumber, adifReader.CharPositionInLine);
        }

        public delegate void ErrorHandlerDelegate(string message, int lineNumber, int characterPosition);

        /// <summary>
        /// Errors counted since the last AnalyzeAdif began. Removed duplicates and the no-records
        /// message are included, since both go through RulesError.
        /// </summary>
        public int NumberOfErrors { get {return numberOfErrors;} }
        #endregion


        #region "Miscellaneous things"

                /// <summary>
                /// Called with the reader's position and size, so a client can show position/size
                /// as progress, together with the number of records processed so far.
                /// </summary>
                public delegate void ProgressHandlerDelegate(long position, long size, long recordsProcessed);


                /// <summary>
                /// Builds an output or report name beside the input by appending a suffix to the
                /// name without its extension. For example, logs\my.adi gives logs\myOut.csv for
                /// CSV output and logs\myReport.txt for the report, and a bare my.adi gives
                /// myOut.csv. For Input or any other use it asserts in debug builds and returns the
                /// directory and base name with no extension.
                /// </summary>
                public static string GetRecommendedFileName(string inputName, AdifContainerType type, FileUse use)
                {
                    string pathPart = Path.GetDirectoryName(inputName);
                    string filePart = Path.GetFileNameWithoutExtension(inputName);
                    string retval = (string.IsNullOrEmpty(pathPart) ? string.Empty : pathPart + Path.DirectorySeparatorChar) + filePart;
                    switch (use)
                        {
                            case FileUse.Output:
                                // GetExtensionForContainerType throws AnalyzeException for
                                // container types it does not map, so such a type cannot yield an
                                // output name.
                                retval = retval + "Out" + GetExtensionForContainerType(type);
                                break;
                            case FileUse.Report:
                                retval = retval + "Report.txt";
                                break;
                            case FileUse.Input:
                            default:
                                Debug.Assert(false, "Analyze.GetRecommendedFileName: Being asked for other than output or report file name");
                                break;
                        }
                    return retval;
                }
                #endregion

        /// <summary>
        /// The rules object gets RulesError as its error callback, so validation messages are
        /// counted and routed the same way as reader errors. A null errorHandler leaves
        /// clientErrorHandler null, which HandleError checks. progressHandler is stored as given
        /// and is always invoked through a null check.
        /// </summary>
        public Analyze(string version, AnalyzeOptions _analyzeOptions, ErrorHandlerDelegate errorHandler, ProgressHandlerDelegate progressHandler)
        {
            rules = new AdifRules(version, RulesError);
            analyzeOptions = _analyzeOptions;
            if (errorHandler != null)
                clientErrorHandler = new ErrorHandlerDelegate(errorHandler);
            clientProgressHandler = progressHandler;

        }


        /// <summary>
        /// Bands as a name with lower and upper frequency limits, searched in order by
        /// AdifFrequencyToBand. Both limits are inclusive, and frequencies that fall between
        /// entries belong to no band.
        /// </summary>
        static private readonly BandEntry[] bandTable =
            { new BandEntry( "2190m",	0.136,		0.137),
              new BandEntry( "560m",    0.501,		0.504),
              new BandEntry( "160m",	1.8,		2.0),
              new BandEntry( "80m",	    3.5,		4.0),
              new BandEntry( "60m",	    5.06,		5.45),
              new BandEntry( "40m",	    7.0,		7.3),
              new BandEntry( "30m",	    10.1,		10.15),
              new BandEntry( "20m",	    14.0,		14.35),
              new BandEntry( "17m",	    18.068,		18.168),
              new BandEntry( "15m",	    21.0,		21.45),
              new BandEntry( "12m",	    24.89,		24.99),
              new BandEntry( "10m",     28.0,		29.7),
              new BandEntry( "6m",      50.0,		54.0),
              new BandEntry( "4m",	    70.0,		71.0),
              new BandEntry( "2m",	    144.0,		148.0),
              new BandEntry( "1.25m",	222.0,		225.0),
              new BandEntry( "70cm",	420.0,		450.0),
              new BandEntry( "33cm",	902.0,		928.0),
              new BandEntry( "23cm",	1240.0,		1300.0),
              new BandEntry( "13cm",	2300.0,		2450.0),
              new BandEntry( "9cm",	    3300.0,		3500.0),
              new BandEntry( "6cm",	    5650.0,		5925.0),
              new BandEntry( "3cm",	    10000.0,	10500.0),
              new BandEntry( "1.25cm",	24000.0,	24250.0),
              new BandEntry( "6mm",	    47000.0,	47200.0),
              new BandEntry( "4mm",	    75500.0,	81000.0),
              new BandEntry( "2.5mm",	119980.0,	120020.0),
              new BandEntry( "2mm",	    142000.0,	149000.0),
              new BandEntry( "1mm",	    241000.0,	250000.0),
              new BandEntry( "submm",	300000.0,	7500000.0)

            };

        /// <summary>
        /// Returns the first band whose inclusive range contains the frequency, or an empty string
        /// if none does. For example, 14.074 lies within 14.0 to 14.35 and gives 20m, and 14.35 on
        /// the limit still gives 20m. 5.0 lies between the 80m and 60m ranges and gives an empty
        /// string.
        /// </summary>
        public static string AdifFrequencyToBand(double frequency)
            {
                string band = "";
                foreach (BandEntry entry in bandTable)
                {
                    if (frequency >= entry.lowerFrequency && frequency <= entry.upperFrequency)
                    {
                        band = entry.band;
                        break;
                    }
                }
                return band;
            }

            /// <summary>
            /// One row of the band table; its public fields are set only by the constructor.
            /// </summary>
            private struct BandEntry
            {
                public BandEntry(string band, double lowerFrequency, double upperFrequency)
                {
                    this.band = band;
                    this.lowerFrequency = lowerFrequency;
                    this.upperFrequency = upperFrequency;
                }

                public string band;
                public double lowerFrequency;
                public double upperFrequency;
            }

            /// <summary>
            /// Chooses a container type by extension, ignoring case, so MY.ADX and my.adx both give
            /// AdxFile. Any unlisted or missing extension falls back to AdiFile. If the extension
            /// lookup throws, the message is written to debug output and AdiFile is returned as
            /// well.
            /// </summary>
            public static AdifContainerType GetContainerTypeForFile(string fileName)
            {
                try
                {
                    string theExt = Path.GetExtension(fileName).ToLowerInvariant();
                    switch (theExt)
                    {
                        case ".mdb":
                            return AdifContainerType.AccessDatabase;
                        case ".csv":
                            return AdifContainerType.CsvFile;
                        case ".xls":
                        case ".xlsx":
                            return AdifContainerType.ExcelFile;
                        case ".adx":
                        case ".adix":
                            return AdifContainerType.AdxFile;
                        case ".adi":
                        case ".adif":
                        default:
                            return AdifContainerType.AdiFile;
                    }
                }
                catch (System.Exception e)
                {
                    Debug.WriteLine("Analyze.GetContainerTypeForFile exception " + e.Message);
                }
                return AdifContainerType.AdiFile;
            }

            /// <summary>
            /// Maps a container type back to an extension. ExcelFile always gives .xls, although
            /// .xlsx is also read as Excel. Any other enum value throws AnalyzeException.
            /// </summary>
            public static string GetExtensionForContainerType(AdifContainerType container)
            {
                switch (container)
                {
                    case AdifContainerType.AccessDatabase:
                        return ".mdb";
                    case AdifContainerType.CsvFile:
                        return ".csv";
                    case AdifContainerType.ExcelFile:
                        return ".xls";
                    case AdifContainerType.AdiFile:
                        return ".adi";
                    case AdifContainerType.AdxFile:
                        return ".adx";
                    default:
                        throw new AnalyzeException("GetExtensionForContainerType: Inapplicable AdifContainerType '" + container.ToString() + "'");
                }
            }

        /// <summary>
        /// Only sets a flag. Body checks it after each complete record, so the current record is
        /// finished and written before the run stops.
        /// </summary>
        public void RequestCancelProcessing()
        {
                requestCancelProcessing = true;
        }

            /// <summary>
            /// Runs one full pass: opens the input and output by container type, builds the reader
            /// and writer, opens the report, caches the settings, then processes the header and the
            /// body. Returns true when the pass finishes, including after a cancel. Any failure
            /// propagates as an exception after the finally block has closed whatever was opened.
            /// The report is opened after the output, so a failure opening the output creates no
            /// report.
            /// </summary>
            public bool AnalyzeAdif(string inFileName, AdifContainerType inContainerType, Encoding inEncoding, string outFileName, AdifContainerType outContainerType, Encoding outEncoding, string reportFileName)
            {
                bool retval = false;

                // The error count and the cancel request are per run and are reset at the start
                // of each analysis.
                numberOfErrors = 0;   
                requestCancelProcessing = false;
                StreamReader reader = null;
                StreamWriter writer = null;
                // Runs before the try, so an exception here leaves nothing to close.
                rules.Initialize();
                try // outer, so we can clean up readers, writeres, etc.
                {
                    switch (inContainerType)
                    {
                        case AdifContainerType.AdiFile:
                        case AdifContainerType.CsvFile:
                        case AdifContainerType.AdxFile:
                            try
                            {
                                reader = new StreamReader(inFileName, inEncoding);
                            }
                            catch (System.Exception e)
                            {
                                throw new FileOpenException("Unable to open input file: '" + inFileName + "'", e);
                            }
                            break;

                        case AdifContainerType.ExcelFile:
                            // don't do anything.  Assume the Excel Writer will open the file
                            break;
                        case AdifContainerType.AccessDatabase:
                        default:
                            throw new AnalyzeException("Container type '" + inContainerType.ToString() + "' is not supported");
                    }
                    // Created after the input stream so it can read from it. For Excel input the
                    // stream is null and only the file name is passed.
                    adifReader = AdifReader.Create(inContainerType, "2_2_3", rules, RulesError, reader, inFileName, "", true);

                    
                    switch (outContainerType)
                    {
                        case AdifContainerType.AdiFile:
                        case AdifContainerType.CsvFile:
                        case AdifContainerType.AdxFile:
                            try
                            {
                                // delete any existing file.  We throw an exception if we're not allow to write over the existing file.
                                // The AdifWriter.DeleteExistingFile() throws the exception.
                                AdifWriter.DeleteExistingFile(outFileName, (rules.GeneralSettings.WriteOverFilesWithoutAsking == GeneralSettings.YesNo.Yes));
                                // ADX output is always written as UTF-8 whatever outEncoding is,
                                // while other text outputs use outEncoding. Passing false makes
                                // the stream overwrite the file instead of appending to it.
                                writer = new StreamWriter(outFileName, false, ((outContainerType == AdifContainerType.AdxFile) ? Encoding.UTF8 : outEncoding));
                            }
                            catch (AdifWriterFileExistsException)
                            {
                                // Rethrown unchanged so a caller can tell a refused overwrite
                                // apart from other open failures, which are wrapped in
                                // FileOpenException.
                                throw; // just rethrow it
                            }
                            catch (System.Exception e)
                            {
                                throw new FileOpenException("Unable to open output file: '" + outFileName + "'", e);
                            }
                            break;
                        case AdifContainerType.ExcelFile:
                            // An existing Excel output file is deleted or refused by the same rule
                            // as text outputs, but the file itself is opened by the writer.
                            AdifWriter.DeleteExistingFile(outFileName, (rules.GeneralSettings.WriteOverFilesWithoutAsking == GeneralSettings.YesNo.Yes));
                            // don't do anything.  Assume the Excel Writer will open the file
                            break;
                        case AdifContainerType.AccessDatabase:
                        default:
                            throw new AnalyzeException("Container type '" + outContainerType.ToString() + "' is not supported");
                    }

                    bool csvWriteCrs;
                    bool csvWriteCrsUseQuotes;
                    bool excelDataFormatNative = (rules.GeneralSettings.WriteExcelDataAs == GeneralSettings.ExcelDataFormat.Native_Excel_types);
                    // Turns the CSV format setting into two switches. Plain writes neither
                    // embedded carriage returns nor quotes, and the embedded-carriage-return
                    // format writes returns without quotes. Excel-compatible, or any other value,
                    // writes both.
                    switch (rules.GeneralSettings.WriteCsvUsingFormat)
                    {
                        case GeneralSettings.CsvFormat.Plain:
                            csvWriteCrs = false;
                            csvWriteCrsUseQuotes = false;
                            break;
                        case GeneralSettings.CsvFormat.Plain_with_embedded_carriage_returns:
                            csvWriteCrs = true;
                            csvWriteCrsUseQuotes = false;
                            break;
                        default:
                        case GeneralSettings.CsvFormat.Excel_compatible:
                            csvWriteCrs = true;
                            csvWriteCrsUseQuotes = true;
                            break;
                    }
                    // The writer wraps the stream opened above, which is null for Excel output.
                    adifWriter = AdifWriter.Create(outContainerType, writer, outFileName, csvWriteCrs, csvWriteCrsUseQuotes, excelDataFormatNative, true, 
                                rules.GeneralSettings.WriteEohUsingCase, rules.GeneralSettings.WriteEorUsingCase, rules.GeneralSettings.WriteFieldNamesUsingCase, rules.GeneralSettings.WriteOneFieldPerLine);

                    

                    // The report follows the same overwrite rule as the output. It is written in
                    // the system default encoding, not in the input or output encoding.
                    AdifWriter.DeleteExistingFile(reportFileName, (rules.GeneralSettings.WriteOverFilesWithoutAsking == GeneralSettings.YesNo.Yes));
                    try
                    {
                        reportWriter = new StreamWriter(reportFileName, false, Encoding.Default);
                    }
                    catch (System.Exception e)
                    {
                        throw new FileOpenException("Unable to open report file: '" + reportFileName + "'", e);
                    }

                    // First progress callback, made with zero records before any field is read.
                    clientProgressHandler?.Invoke(adifReader.Position, adifReader.Size, 0);

                    // Must run before Header and Body, which read the cached static settings.
                    // Clearing qsos stops keys from an earlier run on this instance from marking
                    // QSOs as duplicates.
                    CacheGeneralSettings(rules.GeneralSettings);
                    qsos.Clear();
                    // Write header blurb
                    reportWriter.Write( "ADIFVal version 1.0.0.0\r\n" +
                                        "Source ADIF: " + inFileName + "\r\n" +
                                        "Output ADIF: " + outFileName + "\r\n" +
                                        "Report:      " + reportFileName + "\r\n\r\n\r\n");

                    bool noHeader = false;
                    int recordCount = 0;

                    // When Header returns true, its text has been written as a comment and the
                    // body is skipped entirely.
                    if (adifReader.IsHeaderPresent)
                        noHeader = Header();
                    if (!noHeader)
                        Body(out recordCount);

                    // A file with no records is reported as an error, but the method still returns
                    // true.
                    if (adifReader.NumberOfRecords == 0)
                        RulesError("No records (QSOs) read from file");
                    retval = true;
                }
                finally
                {
                    // Each close is null-checked because an exception may have stopped setup
                    // part-way. The reader and writer wrappers are closed before the raw streams
                    // that were passed to them.
                    reportWriter?.Close();
                    adifReader?.Close();
                    adifWriter?.Close();
                    reader?.Close();
                    writer?.Close();
                }
                return retval;
            }

            /// <summary>
            /// Returns true only when ReadHeaderStartComment fails but gives non-empty text; that
            /// text is written as a comment, and AnalyzeAdif then skips the body. When
            /// ReadHeaderStartComment succeeds, its text is written and header fields are read
            /// until Field sees an end tag or the end of the file. Header fields go through the
            /// same record list and WriteRecord as QSO fields.
            /// </summary>
            private bool Header()
            {
                string headerStart;

                if (adifReader.ReadHeaderStartComment(out headerStart))
                    {
                        adifWriter.WriteComment(headerStart);
                        while (!adifReader.Eof && Field())
                            ;
                    }
                    else if (headerStart.Length != 0)
                        {
                            adifWriter.WriteComment(headerStart);
                            return true;
                        }
                return false;
            }

            /// <summary>
            /// Reads one record per outer loop: the inner loop keeps calling Field until it returns
            /// false at an EOR, an EOH or the end of the file. The report is flushed after each
            /// record so the errors found so far reach the disk, and progress is reported with the
            /// running count. recordCount counts loops, not written records, so removed duplicates
            /// are counted too.
            /// </summary>
            private void Body(out int recordCount)
            {
                recordCount = 0;
                adifWriter.StartBody();
                while (!adifReader.Eof)
                {
                    while (Field());

                    reportWriter.Flush();
                    recordCount++;
                    clientProgressHandler?.Invoke(adifReader.Position, adifReader.Size, recordCount);
                    // Cancellation is checked only between records, and the run still returns
                    // true. The flag is cleared at the start of each run.
                    if (requestCancelProcessing)
                    {
                        break;
                    }
                }
            }

            /// <summary>
            /// Duplicate-check values for the current record. Field sets them only when duplicate
            /// removal is on, and WriteRecord resets them after each record.
            /// </summary>
            string timeOn;
            string qsoDate;
            string call;

            /// <summary>
            /// Returns true if the current record's date, time and call were already seen in this
            /// run. A new key is stored with the reader's line number at the time the record is
            /// written, and that is the line later given as the original. If any of the three is
            /// missing, the record is never a duplicate and is not remembered.
            /// </summary>
            private bool IsRepeatQso()
            {
                bool recordOk = false;
                bool retval = false;
                if (!String.IsNullOrEmpty(timeOn) && !String.IsNullOrEmpty(qsoDate) && !String.IsNullOrEmpty(call))
                {
                    recordOk = true;
                }
                if (recordOk)
                {
                    string key = qsoDate + "\t" + timeOn + "\t" + call.ToUpperInvariant();
                    retval = qsos.ContainsKey(key);
                    if (!retval)
                    {
                        qsos.Add(key, adifReader.LineNumber.ToString());
                    }
                }
                return retval;
            }

            /// <summary>
            /// Reads one field and returns false when it ends a record or the input (EOR, EOH or
            /// end of file), and true otherwise, so callers loop until false. Each terminating or
            /// invalid tag first writes the pending record through WriteRecord, then writes the tag
            /// or its comment. Invalid EOH and EOR tags also write the pending record but return
            /// true, so the caller's loop keeps reading.
            /// </summary>
            private bool Field()
            {
                Field.TagType tagType;
                Field field;

                tagType = adifReader.ReadField(out field);
                switch (tagType)
                {
                    case AdifUtilities.Field.TagType.Eof:
                        WriteRecord();
                        adifWriter.WriteComment(field.Comment);
                        break;
                    case AdifUtilities.Field.TagType.EohTag:
                        WriteRecord();
                        adifWriter.WriteHeaderEnd(field.Name, field.Comment);
                        break;
                    case AdifUtilities.Field.TagType.EohTagInvalid:
                        WriteRecord();
                        adifWriter.WriteComment(field.Comment);
                        break;
                    case AdifUtilities.Field.TagType.EorTag:
                        // A valid EOR is written only if the record was written. For an empty
                        // record or a removed duplicate only its comment is kept, so the output
                        // gets no stray EOR.
                        if (WriteRecord())
                            adifWriter.WriteRecordEnd(field.Name, field.Comment);
                        else
                            adifWriter.WriteComment(field.Comment);
                        break;
                    case AdifUtilities.Field.TagType.EorTagInvalid:
                        WriteRecord();
                        adifWriter.WriteComment(field.Comment);
                        break;
                    case AdifUtilities.Field.TagType.FieldTag:
                    case AdifUtilities.Field.TagType.FieldTagUnknown:
                        record.Add(field);
                        // Names are compared in upper case, and if a field appears twice the later
                        // value is used. A four-character TIME_ON gets 00 appended, so 0915
                        // becomes 091500 and matches a six-character 091500. Calls are
                        // upper-cased, so abc and ABC match.
                        if (removeDuplicateQsos)
                        {
                            switch (field.Name.ToUpperInvariant())
                            {
                                case "TIME_ON":
                                    timeOn = field.Data + (((field.Data.Length == 4) ? "00":""));
                                    break;
                                case "QSO_DATE":
                                    qsoDate = field.Data;
                                    break;
                                case "CALL":
                                    call = field.Data.ToUpperInvariant();
                                    break;
                            }
                        }
                        break;
                }

                return ((tagType == AdifUtilities.Field.TagType.EorTag) || (tagType == AdifUtilities.Field.TagType.EohTag) || (tagType == AdifUtilities.Field.TagType.Eof)) ? false : true;
            }

            /// <summary>
            /// Writes the pending record and returns whether it was written. An empty list returns
            /// false. A duplicate is reported through RulesError, which counts it as an error, and
            /// is dropped. The list and the duplicate-check values are cleared in every case, so
            /// the next record starts empty.
            /// </summary>
            private bool WriteRecord()
            {
                bool recordWritten;

                if (record.Count == 0)
                    recordWritten = false;
                else if (removeDuplicateQsos && IsRepeatQso())
                {
                    // The key is built exactly as IsRepeatQso built it, so the lookup finds the
                    // line number stored for the first occurrence.
                    string thisQsoDateTimeCall = qsoDate + "\t" + timeOn + "\t" + call.ToUpperInvariant(); ;
                    string lineNumberOfOriginal = qsos[thisQsoDateTimeCall];

                    RulesError("Removed duplicate QSO with date " + qsoDate + ", time " + timeOn + " and callsign " + call + ".  Original was at line " + lineNumberOfOriginal);
                    recordWritten = false;
                }
                else
                    {
                        //
                        // If no data in QSO_DATE, can't write default QSLRDATE or QSLSDATE fields
                        //
                        string qsoDateVal = "";
                        bool qsoDateSpecified = false;

                        bool qsoRcvdViaSpecified = false;
                        bool qsoSentViaSpecified = false;
                        bool qslRdateSpecified = false;
                        bool qslSdateSpecified = false;

                        // Every field is inspected even if it is not written. A QSO_DATE or QSL
                        // field with ShouldWrite false therefore still supplies the date, or still
                        // stops the matching default from being added.
                        foreach (Field f in record)
                        {
                            
                            //
                            // Write "standard" fields
                            //
                            if (f.Name.Equals("QSO_DATE", StringComparison.InvariantCultureIgnoreCase))
                                qsoDateVal = f.Data;

                            // The QSL names are matched case-insensitively, like QSO_DATE above, so
                            // a field spelled in any case is seen and no default is added
                            // alongside it.
                            if (writeQslDefaults)
                                switch (f.Name.ToUpperInvariant())
                                {
                                    case "QSLRDATE":
                                        qslRdateSpecified = true;
                                        break;
                                    case "QSLSDATE":
                                        qslSdateSpecified = true;
                                        break;
                                    case "QSL_RCVD_VIA":
                                        qsoRcvdViaSpecified = true;
                                        break;
                                    case "QSL_SENT_VIA":
                                        qsoSentViaSpecified = true;
                                        break;
                                }

                            if (f.ShouldWrite)
                            {
                                string data = f.Data;

                                // A length of zero or more is passed as true, and a negative
                                // length as false.
                                adifWriter.WriteField(f.Name, (f.Length >= 0), f.TypeIndicator, data, f.Comment, f.AdifField);
                            }
                        }
                        //
                        // If requested, write QSLRDATE, QSLSDATE, QSL_RCVD_VIA and QSL_SENT_VIA if not present
                        //
                        if (writeQslDefaults && qsoDateVal.Length != 0)
                        {
                            if (!qslRdateSpecified)
                                adifWriter.WriteField("QSLRDATE", true, "", qsoDateVal, " ", rules.GetField("QSLRDATE"));
                            if (!qslSdateSpecified)
                                adifWriter.WriteField("QSLSDATE", true, "", qsoDateVal, " ", rules.GetField("QSLSDATE"));
                            if (!qsoRcvdViaSpecified)
                            {
                                adifWriter.WriteField("QSL_RCVD_VIA", true, "", "B", " ", rules.GetField("QSL_RCVD_VIA"));
                            }
                            if (!qsoSentViaSpecified)
                            {
                                adifWriter.WriteField("QSL_SENT_VIA", true, "", "B", " ", rules.GetField("QSL_SENT_VIA"));
                            }
                        }

                    recordWritten = true;
                }
                // Get rid of Fields we can
                record.Clear();
                if (removeDuplicateQsos)
                {
                    qsoDate = null;
                    timeOn = null;
                    call = null;
                }
                return recordWritten;
            }

            #region "Destructor stuff"
                    /// <summary>
                    /// Disposes the rules and the report writer. AnalyzeAdif normally closes the
                    /// report writer already, and disposing a closed StreamWriter has no further
                    /// effect.
                    /// </summary>
                    public void Dispose()
                    {	
                        Dispose (true);
                        GC.SuppressFinalize(this);			
                    }

                    /// <summary>
                    /// The disposed flag makes the work run only once. From the finalizer,
                    /// disposing is false and nothing is released, because other managed objects
                    /// may already have been finalized.
                    /// </summary>
                    private void Dispose(bool disposing)
                    {
                        if (!disposed)
                        {
                            // If disposing equals true, dispose all managed 
                            // and unmanaged resources.
                            if (disposing)
                            {
                                // Dispose managed resources.
                                if (rules != null)
                                    rules.Dispose();
                                if (reportWriter != null) 
                                    reportWriter.Dispose();
                            }
                            disposed = true;         
                        }
                    }

                    ~Analyze()      
                    {
                        Dispose(false);
                    }
            #endregion

        }
}
