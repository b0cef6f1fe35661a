/*
 * Reads ADIF data through an AdifReader, gathers each record's fields, optionally drops repeated
 * QSOs, and passes each kept record to a client callback while writing errors to a text report.
 * ReadAdif is the entry point: it resets the rules, opens the input and the report, copies the
 * general settings into static flags, reads the header and then the body, and closes everything in
 * a finally block. header and body both drive field, which collects fields into the shared record
 * list and calls writeRecord whenever a record ends. Errors from AdifRules and from the reader
 * both go through rulesError to handleError. That method counts each error and sends it to the
 * report, a message box or the client, as the options say.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace AdifUtilities
{
    /// <summary>
    /// This class provides functionality to validate ADIF.
    /// </summary>
    public class AdifRecordReader : IDisposable
    {
        /// <summary>
        /// Checked by Dispose so the owned objects are released at most once.
        /// </summary>
        bool disposed = false;

        /// <summary>
        /// Replaced on each ReadAdif. rulesError and handleError read its line, character position
        /// and LineSoFar, so reporting an error depends on this having been assigned.
        /// </summary>
        AdifReader adifReader = null;

        /// <summary>
        /// Values combine bitwise. FormatAndRepair is 0x4 | 0x1 = 5, so the WriteErrorsToReport
        /// test in handleError also passes for it.
        /// </summary>
        [Flags]
        public enum AnalyzeOptions
        {
            WriteErrorsToReport = 0x1,
            WriteErrorsToMessageBox = 0x2,
            /// <summary>The program's choice: errors go to the report (fields are repaired as the general settings say on every read).</summary>
            FormatAndRepair = 0x4 | WriteErrorsToReport
            }

        /// <summary>
        /// The client receives the message plus the reader's current line and character position.
        /// </summary>
        public delegate void ErrorHandlerDelegate(string message, int lineNumber, int characterPosition);
        /// <summary>
        /// Called with the reader's byte position, total size and the number of records processed
        /// so far.
        /// </summary>
        public delegate void ProgressHandlerDelegate(long position, long size, long recordsProcessed);
        /// <summary>
        /// Receives a case-insensitive map from field name to field for each record that is kept.
        /// </summary>
        public delegate void ReadRecordDelegate(Dictionary<string, Field> record);

        /// <summary>
        /// Level of information written during analysis
        /// </summary>
        AnalyzeOptions analyzeOptions = AnalyzeOptions.WriteErrorsToReport;

        /// <summary>
        /// Opened by ReadAdif and closed in its finally block. handleError writes to it only when
        /// WriteErrorsToReport is set.
        /// </summary>
        StreamWriter reportWriter;

        public AdifRules rules;

        /// <summary>
        /// Set by RequestCancelProcessing. body checks it only after a whole record, so a cancel
        /// takes effect at a record boundary.
        /// </summary>
        bool requestCancelProcessing = false;

        /// <summary>
        /// Incremented by handleError for every reported error and reset to zero at the start of
        /// each ReadAdif.
        /// </summary>
        int numberOfErrors = 0;
        public int NumberOfErrors
        {
            get { return numberOfErrors; }
        }

        /// <summary>
        /// Incremented by writeRecord for each record that is not dropped as a repeat, even one
        /// with no writable fields.
        /// </summary>
        int numberOfQsoRecordsRead = 0;
        public int NumberOfQsoRecordsRead
        {
            get { return numberOfQsoRecordsRead; }
        }

        /// <summary>
        /// All three callbacks are optional. A null callback is simply skipped.
        /// </summary>
        private ErrorHandlerDelegate clientErrorHandler;
        private ProgressHandlerDelegate clientProgressHandler;
        private ReadRecordDelegate clientReadRecordHandler;

        /// <summary>
        /// Set only when the input stream fails to open. ReadAdif does not reset it, so it can
        /// still hold the message from an earlier failed read.
        /// </summary>
        private string fileOpenErrorMessage = string.Empty;

        /// <summary>
        /// Cached by ProductVersion on first use.
        /// </summary>
        private static string productVersion = null;

        public AdifRecordReader(string version, AnalyzeOptions _analyzeOptions, ErrorHandlerDelegate errorHandler, ProgressHandlerDelegate progressHandler, ReadRecordDelegate readRecordHandler)
        {
            // The rules report violations through rulesError, so they are counted and located like
            // reader errors.
            rules = new AdifRules(version, new AdifRules.ErrorHandlerDelegate(rulesError));
            analyzeOptions = _analyzeOptions;
            if (errorHandler != null)
            {
                clientErrorHandler = new ErrorHandlerDelegate(errorHandler);
            }
            clientProgressHandler = progressHandler;
            clientReadRecordHandler = readRecordHandler;

        }

        /// <summary>
        /// Adds the reader's current position to a message from the rules or the reader.
        /// </summary>
        private void rulesError(string message)
        {
            handleError(message, adifReader.LineNumber, adifReader.CharPositionInLine);
        }

        /// <summary>
        /// Either writes error into report file or posts error in MessageBox
        /// </summary>
        private void handleError(string message, int lineNumber, int characterPosition)
        {
            numberOfErrors++;

            string location = (lineNumber > 0) ? ("Error on line " + lineNumber.ToString() + " at character position " + characterPosition.ToString()) : "Error:";

            if ((analyzeOptions & AnalyzeOptions.WriteErrorsToReport) == AnalyzeOptions.WriteErrorsToReport)
            {
                // Each report entry has the location, the indented message and the text of the
                // current line read so far, separated by blank lines.
                reportWriter.Write("***** " + location +
                        "\r\n      " +
                        message +
                        "\r\n\r\n" +
                        adifReader.LineSoFar +
                        "\r\n\r\n");

            }

            if ((analyzeOptions & AnalyzeOptions.WriteErrorsToMessageBox) == AnalyzeOptions.WriteErrorsToMessageBox)
            {
                // The message box blocks the calling thread until the user closes it.
                MessageBox.Show(location + "\r\n\r\n" + message, "ADIF Analyzer");
            }

            if (clientErrorHandler != null)
            {
                // The client gets the reader's live position, not the lineNumber and
                // characterPosition arguments. From rulesError these are the same values.
                clientErrorHandler(message, adifReader.LineNumber, adifReader.CharPositionInLine);
            }
        }

        /// <summary>
        /// Given input file name and container type determine recommended file names for validation output (either report or improved Adif)
        /// </summary>
        public static string GetRecommendedFileName(string inputName, AdifContainerType type, FileUse use)
        {
            string result;

            string folder = Path.GetDirectoryName(inputName);
            string shortName = Path.GetFileNameWithoutExtension(inputName);

            // For example, "C:\logs\field.adi" gives the base "C:\logs\field". A name with no
            // folder gives just "field".
            result = (string.IsNullOrEmpty(folder) ? string.Empty : folder + Path.DirectorySeparatorChar) + shortName;

            switch (use)
            {
                case FileUse.Output:
                    // For example, with AdiFile the result is "C:\logs\fieldOut.adi". A container
                    // type with no mapped extension, such as AdxFile, makes
                    // GetExtensionForContainerType throw.
                    result += "Out" + GetExtensionForContainerType(type);
                    break;

                case FileUse.Report:
                    // For example, "C:\logs\field.adi" gives "C:\logs\fieldReport.txt".
                    result += "Report.txt";
                    break;

                default:
                    // For any other use, debug builds assert and the base name is returned with no
                    // suffix.
                    System.Diagnostics.Debug.Assert(false, "Analyze.GetRecommendedFileName: Being asked for other than output or report file name");
                    break;
            }

            return result;
        }

        public static string ProductVersion
        {
            get
            {
                if (productVersion == null)
                {
                    try
                    {
                        System.Reflection.AssemblyName myName = System.Reflection.Assembly.GetExecutingAssembly().GetName();
                        // The result is the assembly's simple name, a space and its full four-part
                        // version.
                        productVersion = myName.Name + " " + myName.Version.ToString();
                    }
                    catch
                    {
                        // If reflection throws, a fixed name is used and cached so the lookup is
                        // not tried again.
                        productVersion = "AdifUtilities";
                    }
                }

                return productVersion;
            }
        }
        /// <summary>
        /// Determines file output type based on ADIF file name extension
        /// Defaults to .adi if not recognized
        /// </summary>
        public static AdifContainerType GetContainerTypeForFile(string fileName)
        {
            try
            {
                // The comparison ignores case, so "log.XLSX" maps to ExcelFile. Path.GetExtension
                // returns null for a null name, and ToLowerInvariant then throws into the catch
                // below, which gives AdiFile.
                string extension = Path.GetExtension(fileName).ToLowerInvariant();

                switch (extension)
                {
                    case ".mdb":
                        return AdifContainerType.AccessDatabase;

                    case ".csv":
                        return AdifContainerType.CsvFile;

                    case ".xls":
                    case ".xlsx":
                        return AdifContainerType.ExcelFile;

                    case ".adi":
                    case ".adif":
                    // Unknown extensions such as ".txt" fall back to AdiFile, the same as ".adi"
                    // and ".adif".
                    default:
                        return AdifContainerType.AdiFile;
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Debug.WriteLine("Analyze.GetContainerTypeForFile exception " + exception.Message);
                return AdifContainerType.AdiFile;
            }
        }

        public static string GetExtensionForContainerType(AdifContainerType container)
        {
            switch (container)
            {
                case AdifContainerType.AccessDatabase:
                    return ".mdb";

                case AdifContainerType.CsvFile:
                    return ".csv";

                case AdifContainerType.ExcelFile:
                    // Excel always maps back to ".xls", so "log.xlsx" leads to an output name
                    // ending in ".xls".
                    return ".xls";

                case AdifContainerType.AdiFile:
                    return ".adi";

                default:
                    // AdxFile and any other type without an extension here end up in this
                    // exception.
                    throw new AnalyzeException("GetExtensionForContainerType: Inapplicable AdifContainerType '" + container.ToString() + "'");
            }

        }

        public void RequestCancelProcessing()
        {
            // Only sets the flag. The record being read is finished first.
            requestCancelProcessing = true;
        }

        public string FileOpenErrorMessage
        {
            get { return fileOpenErrorMessage; }
        }

        /// <summary>
        /// Analyze ADIF data source, writing report to reportFileName.  If analysis completes without uncaught errors, true is returned.  If 
        /// this is method is invoked on worker thread, use NumberOfErrors and FileOpenErrorMessage from UI thread for progress bar, etc.
        /// </summary>
        public bool ReadAdif(string inFileName, AdifContainerType inContainerType, Encoding inEncoding, string reportFileName)
        {
            // Exceptions pass out through the finally block, so a normal return always yields
            // true.
            bool completed = false;
            // Only the error count and the cancel request are reset here. NumberOfQsoRecordsRead
            // keeps accumulating across calls.
            numberOfErrors = 0;
            requestCancelProcessing = false;
            StreamReader reader = null;

            // The rules are reset before any file is opened, so state from a previous read does
            // not carry over.
            rules.Initialize();

            try
            {
                // Text containers are opened here with the caller's encoding. Excel leaves reader
                // null, and AdifReader.Create gets the file name instead. Any other type throws
                // before a file is touched.
                switch (inContainerType)
                {
                    case AdifContainerType.AdiFile:
                    case AdifContainerType.CsvFile:
                    case AdifContainerType.AdxFile:
                        {
                            try
                            {
                                reader = new StreamReader(inFileName, inEncoding);
                            }
                            catch (Exception exception)
                            {
                                try
                                {
                                    // Stored so the UI can show the cause. The FileOpenException
                                    // then carries the original exception as its inner exception.
                                    fileOpenErrorMessage = exception.Message;
                                }
                                catch
                                {
                                }
                                throw new FileOpenException("Unable to open input file: '" + inFileName + "'", exception);
                            }
                        }
                        break;

                    case AdifContainerType.ExcelFile:
                        break;

                    default:
                        throw new AnalyzeException("Container type '" + inContainerType.ToString() + "' is not supported");
                }

                // The reader shares the same rules and error route, so its errors also pass
                // through rulesError.
                adifReader = AdifReader.Create(inContainerType, "2_2_3", rules, new AdifReader.ErrorHandlerDelegate(rulesError), reader, inFileName, "", true);

                bool writeExcelNativeFormat = (rules.GeneralSettings.WriteExcelDataAs == GeneralSettings.ExcelDataFormat.Native_Excel_types);

                // The existing report is removed first. Overwriting without asking is allowed only
                // when that setting is Yes.
                AdifWriter.DeleteExistingFile(reportFileName, rules.GeneralSettings.WriteOverFilesWithoutAsking == GeneralSettings.YesNo.Yes);

                try
                {
                    // Opened with append set to false and the system default encoding.
                    reportWriter = new System.IO.StreamWriter(reportFileName, false, System.Text.Encoding.Default);
                }
                catch (Exception exception)
                {
                    throw new FileOpenException("Unable to open report file: '" + reportFileName + "'", exception);
                }


                if (clientProgressHandler != null)
                {
                    // The first progress report shows zero records, so a progress bar can start
                    // before any reading.
                    clientProgressHandler(adifReader.Position, adifReader.Size, 0);
                }

                // Must run before reading, because field and writeRecord test removeDuplicateQsos.
                CacheGeneralSettings(rules.GeneralSettings);

                // Repeat detection is per file: keys from an earlier ReadAdif are dropped.
                qsos.Clear();

                reportWriter.Write("ADIFVal version 1.0.0.0\r\nSource ADIF: " + inFileName + "\r\nReport:      " + reportFileName + "\r\n\r\n\r\n");

                bool bodyAlreadyRead = false;
                int recordCount = 0;

                if (adifReader.IsHeaderPresent)
                {
                    // header returns true when no header start comment is read. In that case the
                    // body reading is skipped.
                    bodyAlreadyRead = header();
                }

                if (!bodyAlreadyRead)
                {
                    body(out recordCount);
                }

                // Uses the reader's record count, not recordCount. An empty file still completes,
                // but it is reported and counted as an error.
                if (adifReader.NumberOfRecords == 0)
                {
                    rulesError("No records (QSOs) read from file");
                }

                completed = true;
            }
            finally
            {
                // Cleanup runs even after an exception. The AdifReader is closed before the stream
                // it reads from.
                if (reportWriter != null)
                {
                    reportWriter.Close();
                }

                if (adifReader != null)
                {
                    adifReader.Close();
                }

                if (reader != null)
                {
                    reader.Close();
                }
            }

            return completed;
        }

        /// <summary>
        /// Read and validate header section of ADIF file (everything before <EOH>)
        /// Return is true for bodyAlreadyRead; that is, for formats where Header section and Record/QSO sections are inter-mixed and header is already read (body already read)
        /// </summary>
        private bool header()
        {
            string comment;

            // When this fails, true is returned and ReadAdif skips body entirely.
            if (!adifReader.ReadHeaderStartComment(out comment))
            {
                return true;
            }

            // field returns false at EOH, EOR or end of file. The header fields collected up to
            // that point then go through writeRecord like a record, reaching the client callback
            // and the record count.
            while (!adifReader.Eof)
            {
                if (!field())
                {
                    break;
                }
            }

            return false;
        }

        /// <summary>
        /// Read records in body section up until Eof is reached or processing is cancelled
        /// </summary>
        private void body(out int recordCount)
        {
            // recordCount counts passes of the outer loop, one per terminating tag reached, not
            // only kept QSOs.
            recordCount = 0;

            while (!adifReader.Eof)
            {
                while (field()) { };

                // Flushing per record keeps the report current while a long file is processed.
                reportWriter.Flush();

                recordCount++;

                if (clientProgressHandler != null)
                {
                    clientProgressHandler(adifReader.Position, adifReader.Size, recordCount);
                }

                // Checked after the progress callback, so the last progress report includes the
                // record just finished.
                if (requestCancelProcessing)
                {
                    return;
                }

            };

        }

        private bool isRepeatQso()
        {
            bool result = false;
            // A record missing any of the three values is never treated as a repeat and is not
            // stored.
            if (!string.IsNullOrEmpty(timeOn) && !string.IsNullOrEmpty(qsoDate) && !string.IsNullOrEmpty(call))
            {
                // The key is the date, time and upper-cased call joined by tabs.
                string key = qsoDate + "\t" + timeOn + "\t" + call.ToUpperInvariant();
                result = qsos.ContainsKey(key);
                if (!result)
                {
                    // The first occurrence stores the reader's line at the time the record ends,
                    // and this line is later quoted in the repeat message.
                    qsos.Add(key, adifReader.LineNumber.ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Read field
        /// </summary>
        private bool field()
        {
            Field thisField;

            Field.TagType tagType = adifReader.ReadField(out thisField);

            switch(tagType)
            {
                // Every kind of end tag, valid or not, hands the collected fields to writeRecord.
                case Field.TagType.Eof:
                    writeRecord();
                    break;

                case Field.TagType.EohTag:
                    writeRecord();
                    break;

                case Field.TagType.EohTagInvalid:
                    writeRecord();
                    break;

                case Field.TagType.EorTag:
                    writeRecord();
                    break;

                case Field.TagType.EorTagInvalid:
                    writeRecord();
                    break;

                case Field.TagType.FieldTag:
                case Field.TagType.FieldTagUnknown:
                    // Fields, both known and unknown, are added in the order read. Only the three
                    // key fields below are remembered.
                    record.Add(thisField);
                    if (removeDuplicateQsos)
                    {
                        switch(thisField.Name.ToUpperInvariant())
                        {
                            case "TIME_ON":
                                // Four-digit times are padded with seconds, so "1230" becomes
                                // "123000" and matches a record that gives "123000".
                                timeOn = thisField.Data + ((thisField.Data.Length == 4) ? "00" : "");
                                break;

                            case "QSO_DATE":
                                qsoDate = thisField.Data;
                                break;

                            case "CALL":
                                call = thisField.Data.ToUpperInvariant();
                                break;

                            default:
                                break;
                        }

                    }
                    break;

                default:
                    break;
            }
            // Invalid EOH and EOR tags end the record but return true, so the calling loop keeps
            // reading and the next fields start a new record.
            return !(tagType == Field.TagType.EorTag || tagType == Field.TagType.EohTag || tagType == Field.TagType.Eof);
        }


        /// <summary>
        /// Write record, if it hasn't been already
        /// </summary>
        private bool writeRecord()
        {
            // Names match ignoring case, so "call" and "CALL" count as the same field.
            Dictionary<string, Field> validatedFields = new Dictionary<string, Field>(256, StringComparer.InvariantCultureIgnoreCase);
            bool result;
            // isRepeatQso is called only when repeats are being removed. For a new key, it also
            // records that key.
            bool isRepeat = removeDuplicateQsos && isRepeatQso();

            if (isRepeat)
            {
                // Rebuilds the same key to find the line of the first occurrence.
                string originalOccurance = qsos[qsoDate + "\t" + timeOn + "\t" + call.ToUpperInvariant()];
                rulesError("Removed duplicate QSO with date " + qsoDate + ", time " + timeOn + " and callsign " + call + ".  Original was at line " + originalOccurance);

                result = false;
            }

            else
            {
                foreach (Field field in record)
                {
                    // Fields whose ShouldWrite is false are left out of what the client receives.
                    if (field.ShouldWrite)
                    {
                        try
                        {
                            // Add throws on a name already present. The catch keeps the first
                            // field with that name and drops later ones.
                            validatedFields.Add(field.Name, field);
                        }
                        catch
                        {
                        }
                    }
                }

                // Records with no writable fields are not passed to the client.
                if ((clientReadRecordHandler != null) && (validatedFields.Count > 0))
                {
                    clientReadRecordHandler(validatedFields);
                }

                result = true;
            }
            // Clearing here, on both paths, keeps fields from carrying over into the next record.
            record.Clear();
            if (removeDuplicateQsos)
            {
                qsoDate = null;
                timeOn = null;
                call = null;
            }

            if (result)
            {
                numberOfQsoRecordsRead++;
            }

            return result;
        }

        /// <summary>
        /// These static flags are shared by every instance and are refreshed by each ReadAdif from
        /// its rules' settings.
        /// </summary>
        internal static bool allowPowerToBeNonNumeric;
        internal static bool allowLatAndLongToBeNumeric;
        internal static bool allowAccentedCharacters;
        internal static bool allowAdifVersAsWellAsAdifVer;
        internal static bool allowUsbAndLsbAsWellAsSsb;
        internal static bool allowUnknownFields;
        internal static bool writePowerAsNonNumeric;
        internal static bool writeAdifVerAsAdifVers;
        internal static bool writeUsbAndLsb;
        internal static bool writeLatAndLongAsNumber;
        internal static bool writeUnknownFields;
        internal static bool removeAppFields;
        internal static bool removeUserdefNFields;
        internal static bool removeDuplicateQsos;

        /// <summary>
        /// Each flag is true only when the matching setting is YesNo.Yes. Any other value gives
        /// false.
        /// </summary>
        internal static void CacheGeneralSettings(GeneralSettings gs)
        {
            allowPowerToBeNonNumeric = (gs.AllowPowerToBeNonNumeric == GeneralSettings.YesNo.Yes);
            allowLatAndLongToBeNumeric = (gs.AllowLatAndLongToBeNumeric == GeneralSettings.YesNo.Yes);
            allowAccentedCharacters = (gs.AllowAccentedCharacters == GeneralSettings.YesNo.Yes);
            allowAdifVersAsWellAsAdifVer = (gs.AllowAdifVersAsWellAsAdifVer == GeneralSettings.YesNo.Yes);
            allowUsbAndLsbAsWellAsSsb = (gs.AllowUsbAndLsbAsWellAsSsb == GeneralSettings.YesNo.Yes);
            allowUnknownFields = (gs.AllowUnknownFields == GeneralSettings.YesNo.Yes);

            writePowerAsNonNumeric = (gs.WritePowerAsNonNumeric == GeneralSettings.YesNo.Yes);
            writeAdifVerAsAdifVers = (gs.WriteAdifVerAsAdifVers == GeneralSettings.YesNo.Yes);
            writeUsbAndLsb = (gs.WriteUsbAndLsb == GeneralSettings.YesNo.Yes);
            writeLatAndLongAsNumber = (gs.WriteLatAndLongAsNumber == GeneralSettings.YesNo.Yes);
            writeUnknownFields = (gs.WriteUnknownFields == GeneralSettings.YesNo.Yes);
            removeAppFields = (gs.RemoveAppFields == GeneralSettings.YesNo.Yes);
            removeUserdefNFields = (gs.RemoveUserdefNFields == GeneralSettings.YesNo.Yes);
            removeDuplicateQsos = (gs.RemoveDuplicateQsos == GeneralSettings.YesNo.Yes);
        }

        #region IDisplosable implementation

        /// <summary>
        /// Releases the owned objects now and skips the finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing)
        {

            if (!this.disposed)
            {
                // Owned objects are released only on an explicit Dispose. The finalizer path
                // leaves them alone.
                if (disposing)
                {
                    if (rules != null)
                    {
                        rules.Dispose();
                    }

                    if (reportWriter != null)
                    {
                        reportWriter.Dispose();
                    }

                }

            }

            disposed = true;
        }

        ~AdifRecordReader()
        {
            // Passes false, so no managed objects are touched during finalization.
            Dispose(false);
        }
        #endregion

        // temporary buffer to store duplicate QSO detection
        private string timeOn;
        /// <summary>
        /// These hold the key values of the current record. writeRecord clears them after each
        /// record when repeats are being removed.
        /// </summary>
        private string qsoDate;
        private string call;

        /// <summary>
        /// Fields of the record being read, in the order read. writeRecord clears them at each
        /// record end.
        /// </summary>
        private List<Field> record = new List<Field>(256);
        /// <summary>
        /// Maps each repeat key to the line of its first occurrence. ReadAdif clears it for each
        /// file.
        /// </summary>
        private Dictionary<string, string> qsos = new Dictionary<string,string>(100);
    }

}
