namespace AdifUtilities {
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;

    // IgnoreException
    //
    // If an exception deriving from this type is thrown during a call to ReadField it will be ignored and
    // ReadField called again.  This will collapse the stack used when processing large field counts
    //
    public class IgnoreException : Exception {
        // Constructors
        public IgnoreException() {}
    }

    // AdifWriter - Writer
    //
    // Semantics:
    // WriteComment: Used between fields typically
    //
    public abstract class AdifWriter {
        // Public State
        protected bool csvEmbedCarriageReturns = false;
        /// <summary>
        /// These settings are set only by Create after construction; writers built another way keep
        /// these defaults.
        /// </summary>
        protected bool csvExcelFormat = false;
        protected bool excelNativeFormat = false;
        protected bool overWrite = false;         // Purge any existing file
        protected bool writeTypeIndicators = true;
        protected GeneralSettings.Case writeEohUsingCase = GeneralSettings.Case.Original;
        protected GeneralSettings.Case writeEorUsingCase = GeneralSettings.Case.Original;
        protected GeneralSettings.Case writeFieldNamesUsingCase = GeneralSettings.Case.Original;
        protected bool writeOneFieldPerLine = false;
        /// <summary>
        /// Goes after every field that uses the short overloads, so fields are separated by a
        /// space.
        /// </summary>
        public string DefaultFieldComment = " ";

        // Internal State
        private bool flushAtEor;
        private bool lowerCaseEndOf;
        private bool inHeader;

        // Constant class data members
        public static readonly NumberFormatInfo AdifNumberFormatInfo =
            CultureInfo.GetCultureInfo("en-US").NumberFormat;

        // Methods implemented in the derived classes
        public abstract void Flush();
        public abstract void WriteComment(string comment);
        protected abstract void DoWriteField(string name, bool includeLength, string dataTypeIndicator, string data, string comment,
                                             AdifField adifField);
        protected abstract void DoWriteHeaderEnd(string data, string comment);
        protected abstract void DoWriteRecordEnd(string data, string comment);
        protected abstract void DoClose();

        // AdifWriter
        //
        protected internal AdifWriter() {
            // Defaults: flush at every end tag, lower-case invariant end tags, start in header.
            this.flushAtEor = true;
            this.lowerCaseEndOf = true;
            this.inHeader = true;
        }

        // Create - basic Factory
        //
        public static AdifWriter Create(AdifContainerType containerType,
                                        TextWriter writer, string fileName,
                                        bool csvEmbedCarriageReturns,
                                        bool csvExcelFormat, bool excelNativeFormat,
                                        bool writeTypeIndicators,
                                        GeneralSettings.Case writeEohUsingCase, GeneralSettings.Case writeEorUsingCase,
                                        GeneralSettings.Case writeFieldNamesUsingCase,
                                        GeneralSettings.YesNo writeOneFieldPerLine) {
            AdifWriter theWriter = null;

            switch (containerType) {
                case (AdifContainerType.CsvFile):
                    theWriter = new AdifCsvWriter(writer);
                    break;

                case (AdifContainerType.ExcelFile):
                    theWriter = new AdifExcelWriter(fileName);
                    break;

                case (AdifContainerType.AdiFile):
                    theWriter = new AdifTextWriter(writer);
                    break;

                case (AdifContainerType.AdxFile):
                    theWriter = new AdifAdxWriter(writer);
                    break;

                default:
                    // Unknown container types fail here, before any writer setting is applied.
                    throw new AdifWriterException("AdifWriter: Container type '"
                                                  + containerType.ToString() + "' not supported");
            }
            theWriter.csvEmbedCarriageReturns = csvEmbedCarriageReturns;
            theWriter.csvExcelFormat = csvExcelFormat;
            theWriter.excelNativeFormat = excelNativeFormat;
            theWriter.writeTypeIndicators = writeTypeIndicators;
            theWriter.writeEohUsingCase = writeEohUsingCase;
            theWriter.writeEorUsingCase = writeEorUsingCase;
            theWriter.writeFieldNamesUsingCase = writeFieldNamesUsingCase;
            // Only an explicit Yes turns it on; any other YesNo value means off.
            theWriter.writeOneFieldPerLine = writeOneFieldPerLine == GeneralSettings.YesNo.Yes;

            return theWriter;
        } // Create

        // DeleteExistingFile - Free standing utility since it needs to happen before either an AdifReader or AdifWriter
        // is created
        //
        public static void DeleteExistingFile(string fileName, bool overWrite) {
            // See if the file already exists
            if (File.Exists(fileName)) {
                if (overWrite) {
                    File.Delete(fileName);
                }
                else {
                    throw new AdifWriterFileExistsException("File already exists: '" + fileName + "'");
                }
            }
        }

        // FlushAtEor
        //
        public bool FlushAtEor {
            get { return this.flushAtEor; }
            set { flushAtEor = value; }
        }

        // LowerCaseEndOf
        //
        public bool LowerCaseEndOf {
            get { return lowerCaseEndOf; }
            set { lowerCaseEndOf = value; }
        }

        // InHeader - Readable by derived classes but this class determines the transition
        //
        protected bool InHeader {
            get { return inHeader; }
        }


        // --- Write methods - External stimulus - 
        //
        // String fields with no data are not written.  Numeric fields that are zero are still written.
        //
        public void WriteField(string name, string data, AdifField adifField = null) {
            // An empty string is skipped, but a null one throws here.
            if (data.Length > 0) {
                WriteField(name, true, string.Empty, data, DefaultFieldComment, adifField);
            }
        }

        public void WriteField(string name, int data, AdifField adifField) {
            WriteField(name, true, string.Empty, data.ToString(AdifNumberFormatInfo), DefaultFieldComment, adifField);
        }

        public void WriteField(string name, double data, AdifField adifField) {
            // At most nine decimal places with no trailing zeros, so 14.0740 gives "14.074" and
            // 7.0 gives "7".
            WriteField(name, true, string.Empty, data.ToString("0.#########", AdifNumberFormatInfo), DefaultFieldComment, adifField);
        }

        public void WriteField(string name, DateTime data, AdifField adifField) {
            WriteField(name, true, string.Empty, data.ToString("yyyyMMdd", CultureInfo.InvariantCulture), DefaultFieldComment, adifField);
        }

        public void WriteField(string name, TimeSpan data, AdifField adifField) {
            // Only the time of day is formatted, so a span of a day or more wraps: 25 hours gives
            // "010000".
            WriteField(name, true, string.Empty, (DateTime.Now.Date + data).ToString("HHmmss"), DefaultFieldComment,
                       adifField);
        }

        // WriteField - general method
        //
        public void WriteField(string name, bool includeLength, string dataTypeIndicator,
                               string data, string comment, AdifField adifField) {
            switch (writeFieldNamesUsingCase) {
                case GeneralSettings.Case.Original:
                    break;
                case GeneralSettings.Case.Lower:
                    name = name.ToLowerInvariant();
                    break;
                case GeneralSettings.Case.Upper:
                    name = name.ToUpperInvariant();
                    break;
            }
            if (writeOneFieldPerLine) {
                // A comment that already has a newline is left alone so the line break is not
                // doubled; null becomes "\r\n".
                if (comment == null || !comment.Contains("\n")) {
                    comment += "\r\n";
                }
            }
            DoWriteField(name, includeLength, dataTypeIndicator, data, comment, adifField);
        }

        // WriteFieldFlc - Variants that write the field without an AdifField
        //
        public void WriteFieldFlc(string name, string data) {
            WriteField(name, true, string.Empty, data, DefaultFieldComment, null);
        }

        /// <summary>
        /// These skip the empty-string check, so an empty string is written with length 0.
        /// </summary>
        public virtual void WriteFieldFlc(string name, int data) {
            WriteField(name, true, string.Empty, data.ToString(AdifNumberFormatInfo), DefaultFieldComment, null);
        }

        public virtual void WriteFieldFlc(string name, double data) {
            WriteField(name, true, string.Empty, data.ToString("0.#########", AdifNumberFormatInfo), DefaultFieldComment, null);
        }

        public virtual void WriteFieldFlc(string name, DateTime data) {
            WriteField(name, true, string.Empty, data.ToString("yyyyMMdd", CultureInfo.InvariantCulture), DefaultFieldComment, null);
        }

        public virtual void WriteFieldFlc(string name, TimeSpan data) {
            WriteField(name, true, string.Empty, (DateTime.Now.Date + data).ToString("HHmmss"), DefaultFieldComment,
                       null);
        }

        // RecordEnded
        //
        // Used by the derived classes to indicate that a QSO has been at least partially written and
        // can also trigger a flush
        //
        protected void RecordEnded() {
            // A debug-only check; release builds do not enforce that the header has ended.
            System.Diagnostics.Debug.Assert(!(inHeader), "Call to WriteRecordEnd while in header");

            if (flushAtEor) {
                Flush();
            }
        }

        // StartBody
        //
        public void StartBody() {
            // Moves out of the header without writing <eoh>, for files that have no header.
            inHeader = false;
            DoStartBody();
        }

        // DoStartBody - default implementation lets us bolt one in without having to redo all writers
        //
        protected virtual void DoStartBody() { }

        // HeaderEnded
        //
        // Used by the derived classes to indicate that a header has either been started or just completed.  The class
        // isn't building the header fully (the writer into the tool is) so it can't assert this by arriving at the
        // terminating "EOH"
        //
        protected void HeaderEnded() {
            System.Diagnostics.Debug.Assert(inHeader, "Call to WriteHeaderEnd while not in header");

            // The flush comes before inHeader is cleared, so derived Flush code still sees the
            // header state.
            if (flushAtEor) {
                Flush();
            }
            inHeader = false;
        }

        // WriteHeaderEnd
        //
        // Since syntax is only a matter of case it's easier to just write it out here
        //
        public void WriteHeaderEnd(string data, string comment) {
            switch (writeEohUsingCase) {
                case GeneralSettings.Case.Original:
                    break;
                case GeneralSettings.Case.Lower:
                    data = data.ToLowerInvariant();
                    break;
                case GeneralSettings.Case.Upper:
                    data = data.ToUpperInvariant();
                    break;
            }
            if (writeOneFieldPerLine) {
                if (comment == null || !comment.Contains("\n")) {
                    comment += "\r\n";
                }
            }
            DoWriteHeaderEnd(data, comment);
            HeaderEnded();
        } // WriteHeaderEnd

        // Header End version using the Invariant tag <EOH> with the provided comment
        // Useful for fixing up truncated comments and such
        //
        public void WriteHeaderEnd(string comment) {
            // Gives "eoh" when LowerCaseEndOf is true, else "EOH"; the case setting applied next
            // can still change it.
            WriteHeaderEnd((lowerCaseEndOf) ? AdifReader.EOH : "EOH", comment);
        }

        // WriteRecordEnd
        //
        // Since syntax is only a matter of case it's easier to just write it out here
        //
        public void WriteRecordEnd(string data, string comment) {
            switch (writeEorUsingCase) {
                case GeneralSettings.Case.Original:
                    break;
                case GeneralSettings.Case.Lower:
                    data = data.ToLowerInvariant();
                    break;
                case GeneralSettings.Case.Upper:
                    data = data.ToUpperInvariant();
                    break;
            }
            if (writeOneFieldPerLine) {
                if (comment == null || !comment.Contains("\n")) {
                    comment += "\r\n";
                }
            }
            DoWriteRecordEnd(data, comment);
            // RecordEnded can flush, so with FlushAtEor each record reaches the stream as soon as
            // it ends.
            RecordEnded();
        } // WriteRecordEnd

        // Record End version using the Invariant tag <EOR> with the specified comment
        //
        public void WriteRecordEnd(string comment) {
            WriteRecordEnd((lowerCaseEndOf) ? AdifReader.EOR : "EOR", comment);
        }

        // Close
        //
        public void Close() {
            DoClose();
        }
    } // AdifWriter
} // AdifUtilities namespace
