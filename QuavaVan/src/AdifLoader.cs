/*
 * Loads an ADIF log file into a new LOGBOOK data table, one row per accepted QSO record, and fills
 * a header summary of the file. The public Fill sets the optional mode and start-time filter,
 * creates the table and deletes any earlier report file. ProcessFiles then builds an
 * AdifRecordReader with ErrorHandler and RecordHandler as callbacks, detects the text encoding and
 * runs ReadAdif. RecordHandler treats the first record as a header when it carries header fields.
 * Every other record is normalized, dropped when it lacks a date, time or band or fails the
 * filter, and added as a row cut to the column lengths the constructor cached in the static
 * maxLengths. The filter fields, the first-record flag and the SYREMEX and BRILAVAN flags live on
 * the instance and are only ever set, never reset, so they carry over between Fill calls on one
 * loader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using AdifUtilities;

namespace QuavaVan
{
    /// <summary>
    /// One loader holds the state for a load: the output table, the filter settings, the header
    /// summary and the flags that RecordHandler reads and writes while the reader calls it record
    /// by record.
    /// </summary>
    public class AdifLoader
    {
        /// <summary>
        /// Set to true only in the middle Fill, and only when a time bound differs from its
        /// default. A mode alone therefore never turns the filter on. With fists false, MinValue
        /// and MaxValue are passed, so this stays false and no record is filtered.
        /// </summary>
        private bool filter = false;
        /// <summary>
        /// An empty string means any mode passes IncludeRecord; otherwise the record's normalized
        /// mode must equal this text, ignoring case.
        /// </summary>
        private string filterMode = string.Empty;
        /// <summary>
        /// DateTime.MinValue is the sentinel for "no lower bound", and IncludeRecord skips the test
        /// when it sees it.
        /// </summary>
        private DateTime filterMinStartTime = DateTime.MinValue;
        /// <summary>
        /// DateTime.MaxValue is the sentinel for "no upper bound"; the FISTS load passes it, so
        /// only the lower bound applies there.
        /// </summary>
        private DateTime filterMaxStartTime = DateTime.MaxValue;

        #region File Open Error

        /// <summary>
        /// Filled only in the FileOpenException handler of ProcessFiles, by copying the reader's
        /// own message. It stays empty after every other kind of failure.
        /// </summary>
        private string fileOpenErrorMessage = string.Empty;
        public string FileOpenErrorMessage { get { return fileOpenErrorMessage; } }
        #endregion

        #region AdifUtilties
        /// <summary>
        /// Compared for exact equality with the base callsign of STATION_CALLSIGN, not searched as
        /// a substring.
        /// </summary>
        private static readonly string brilavanCallsign = "BRILAVAN";
        /// <summary>
        /// Upper limit on the span from TIME_ON to TIME_OFF; a longer span, or an end before the
        /// start, makes the end equal to the start.
        /// </summary>
        private static readonly TimeSpan oneDay = new TimeSpan(24, 0, 0);
        /// <summary>
        /// Static and shared by all loaders. It is indexed by column ordinal and filled once by
        /// LoadMaxLengths, and the truncation loop in RecordHandler reads it.
        /// </summary>
        private static int[] maxLengths = null;
        /// <summary>
        /// Stays -1 until LoadMaxLengths runs; afterwards it holds the LOGBOOK column count that
        /// bounds the truncation loop.
        /// </summary>
        private static int numberOfColumns = -1;
        /// <summary>
        /// Passed unchanged to the AdifRecordReader in ProcessFiles; this class never calls it
        /// itself.
        /// </summary>
        private readonly AdifRecordReader.ProgressHandlerDelegate progressHandler;

        #region AdifHeaderRecord

        #region AdifHeaderRecord Properties
        /// <summary>
        /// One summary per loader. ProcessFiles sets the file name, type, read date, encoding and
        /// record count, and RecordHandler adds the program and ADIF fields from the first record.
        /// </summary>
        private readonly AdifHeaderRecord _headerRecord = new AdifHeaderRecord();
        public AdifHeaderRecord HeaderRecord { get { return _headerRecord; } }
        #endregion

        /// <summary>
        /// Class to hold the Adif file header data and record the number of Qso records read.
        /// </summary>
        public class AdifHeaderRecord
        {
            #region Properties

            #region ADIF header fields
            private string _fileName = String.Empty;
            /// <summary>
            /// Holds the input name exactly as given to Fill, while ReadAdif receives a trimmed
            /// copy of it.
            /// </summary>
            public string FileName
            {
                get
                {
                    return _fileName;
                }
                // Setters are protected internal, so code outside this assembly can read the
                // header but not change it.
                protected internal set
                {
                    _fileName = value;
                }
            }

            /// <summary>
            /// Stays Adi until ProcessFiles stores the container type found for the input file.
            /// </summary>
            private AdifContainerType _fileType = AdifContainerType.Adi;
            public AdifContainerType FileType
            {
                get
                {
                    return _fileType;
                }
                protected internal set
                {
                    _fileType = value;
                }
            }

            /// <summary>
            /// Set to DateTime.UtcNow just before reading starts, so it is in UTC and stays
            /// MinValue when ProcessFiles fails earlier.
            /// </summary>
            private DateTime _readDate = DateTime.MinValue;
            public DateTime ReadDate
            {
                get
                {
                    return _readDate;
                }
                protected internal set
                {
                    _readDate = value;
                }
            }

            private string _programId = String.Empty;
            public string ProgramId
            {
                get
                {
                    return _programId;
                }
                protected internal set
                {
                    // This setter and the other text setters trim their value, so a null value
                    // would throw a NullReferenceException here.
                    _programId = value.Trim();
                }
            }

            private string _programVersion = String.Empty;
            public string ProgramVersion
            {
                get
                {
                    return _programVersion;
                }
                protected internal set
                {
                    _programVersion = value.Trim();
                }
            }

            /// <summary>
            /// Taken from ADIF_VER, or from ADIF_VERS when ADIF_VER is absent, and only from the
            /// first record.
            /// </summary>
            private string _adifVer = String.Empty;
            public string AdifVer
            {
                get
                {
                    return _adifVer;
                }
                protected internal set
                {
                    _adifVer = value.Trim();
                }
            }

            /// <summary>
            /// Kept as the raw trimmed text of CREATED_TIMESTAMP; it is not parsed into a date.
            /// </summary>
            private string _createdTimeStamp = String.Empty;
            public string CreatedTimeStamp
            {
                get
                {
                    return _createdTimeStamp;
                }
                protected internal set
                {
                    _createdTimeStamp = value.Trim();
                }
            }

            /// <summary>
            /// Holds the EncodingName of the detected encoding. It is empty when the file type is
            /// outside the range that gets detection and no encoding is used.
            /// </summary>
            private string _encoding = String.Empty;
            public string Encoding
            {
                get
                {
                    return _encoding;
                }
                protected internal set
                {
                    _encoding = value.Trim();
                }
            }

            /// <summary>
            /// Copied from the reader only when ReadAdif returns true, so it stays 0 after a failed
            /// read. It counts records read, not rows added to the table.
            /// </summary>
            private int _qsoRecordsRead = 0;
            public int QsoRecordsRead
            {
                get
                {
                    return _qsoRecordsRead;
                }
                protected internal set
                {
                    _qsoRecordsRead = value;
                }
            }
            #endregion

            #endregion
        }
        #endregion

        #endregion

        #region convert

        #region constructor
        /// <summary>
        /// LoadMaxLengths must run before any record is handled, because the truncation loop in
        /// RecordHandler indexes maxLengths by column ordinal.
        /// </summary>
        public AdifLoader(AdifRecordReader.ProgressHandlerDelegate progressHandler)
        {
            LoadMaxLengths();
            this.progressHandler = progressHandler;
        }
        #endregion

        #region users callsign
        private string uiCallsign = String.Empty;
        private bool checkedForSYREMEX = false;
        private bool isSYREMEX = false;
        private bool checkedForBRILAVAN = false;
        private bool isBRILAVAN = false;
        /// <summary>
        /// Success means the read completed with no errors counted by the reader, and
        /// SuccessWithAdifErrors means it completed with some errors counted. Every failure path in
        /// ProcessFiles returns Failed.
        /// </summary>
        public enum ResultValue
        {
            Success,
            SuccessWithAdifErrors,
            FailedNoExcel,
            Failed
        }
        #endregion

        /// <summary>
        /// With fists true, only records whose mode is CW and whose start is at or after
        /// Utilities.FistsFormedDate are kept, with no upper bound. With fists false, nothing is
        /// filtered. The table returned through tbl is the same object RecordHandler fills during
        /// the read.
        /// </summary>
        public ResultValue Fill(string adifFileName, string reportFileName, bool fists, string uiCallsign, out LogbookDataSet.LOGBOOKDataTable tbl, out string errorDetails)
        {
            this.uiCallsign = uiCallsign;
            return fists ? this.Fill(adifFileName, reportFileName, "CW", Utilities.FistsFormedDate, DateTime.MaxValue, out tbl, out errorDetails)
                : this.Fill(adifFileName, reportFileName, String.Empty, DateTime.MinValue, DateTime.MaxValue, out tbl, out errorDetails);
        }

        /// <summary>
        /// Enables the filter when either bound is not the default. For example, minStartTime set
        /// to a date with MaxValue as the upper bound turns the filter on with only a lower limit.
        /// A call with both defaults leaves any earlier filter settings untouched.
        /// </summary>
        ResultValue Fill(String adifFileName, string reportFileName, string mode, DateTime minStartTime, DateTime maxStartTime, out LogbookDataSet.LOGBOOKDataTable tbl, out string errorDetails)
        {
            if (minStartTime != DateTime.MinValue || maxStartTime != DateTime.MaxValue)
            {
                filter = true;
                filterMode = mode;
                filterMinStartTime = minStartTime;
                filterMaxStartTime = maxStartTime;
            }
            return this.Fill(adifFileName, reportFileName, out tbl, out errorDetails);
        }

        /// <summary>
        /// Creates a fresh table on each call and deletes any report file of the same name, so no
        /// report from an earlier run remains. Utilities.AdifProfilePath is passed as the settings
        /// file for the reader's rules.
        /// </summary>
        private ResultValue Fill(String adifFileName, string reportFileName, out LogbookDataSet.LOGBOOKDataTable tbl, out string errorDetails)
        {
            // The field must be set before the read starts, because RecordHandler adds its rows to
            // this.tbl while ReadAdif runs.
            this.tbl = new LogbookDataSet.LOGBOOKDataTable();
            tbl = this.tbl;
            if (File.Exists(reportFileName))
            {
                File.Delete(reportFileName);
            }
            return ProcessFiles(adifFileName, reportFileName, Utilities.AdifProfilePath, out errorDetails);
        }

        private LogbookDataSet.LOGBOOKDataTable tbl;

        /// <summary>
        /// Called by the reader for each ADIF error it reports. Only the latest message is kept,
        /// each call overwrites the last, and the line and character positions are ignored.
        /// </summary>
        private void ErrorHandler(string message, int lineNumber, int characterNumber)
        {
            lastErrorMessage = message;
        }

        private string lastErrorMessage = "";
        /// <summary>
        /// True until the first record reaches RecordHandler. Only that record is checked for
        /// header fields, and nothing in this class sets the flag back to true.
        /// </summary>
        private bool firstRecord = true;

        /// <summary>
        /// Builds a temporary LOGBOOK table only to read each column's MaxLength into maxLengths by
        /// ordinal. Because of the null check, later constructor calls reuse the first result.
        /// </summary>
        private static void LoadMaxLengths()
        {
            if (maxLengths == null)
            {
                LogbookDataSet.LOGBOOKDataTable tbl = new LogbookDataSet.LOGBOOKDataTable();
                numberOfColumns = tbl.Columns.Count;
                maxLengths = new int[numberOfColumns];
                foreach (DataColumn column in tbl.Columns)
                {
                    maxLengths[column.Ordinal] = column.MaxLength;
                }
                tbl = null;
            }
        }

        /// <summary>
        /// Formats a record for log lines as 'NAME'='data' pairs with upper-cased names, each
        /// followed by a comma and space. A null record gives &lt;null&gt;, and so does a null name
        /// or null data.
        /// </summary>
        private static string RecordToString(Dictionary<string, Field> record)
        {
            StringBuilder sb = new StringBuilder(4096);
            if (record == null)
            {
                sb.Append("<null>");
            }
            else
            {
                foreach (string name in record.Keys)
                {
                    Field field = record[name];

                    sb.AppendFormat("'{0}'='{1}', ", field.Name == null ? "<null>" : field.Name.ToUpper(), field.Data ?? "<null>");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Called by the reader once per record. The first record becomes header data when it has
        /// PROGRAMID, PROGRAMVERSION, ADIF_VER(S) or CREATED_TIMESTAMP, and then no row is made
        /// from it. Every other record needs QSO_DATE, TIME_ON and a band, must pass the filter,
        /// and must not be a CQ call; failures return early with no row, and some are logged.
        /// Accepted fields are normalized through the Adif* helpers, times are reconciled, the
        /// comment is rebuilt, overlong strings are cut, and the row is added to tbl.
        /// </summary>
        private void RecordHandler(Dictionary<string, Field> record)
        {
            #region Local variables
            string tempDetails;
            Field field;
            DateTime qsoStartDate;
            // Year1900 marks "no usable QSO_DATE_OFF"; the end time is only built from this date
            // when it is later than Year1900.
            DateTime qsoEndDate = Utilities.Year1900;
            TimeSpan qsoStartTime;
            // TimeSpan.MinValue marks "no TIME_OFF field", which later makes the end of the
            // contact equal its start.
            TimeSpan qsoEndTime = TimeSpan.MinValue;
            string db_band = string.Empty;
            string db_bandOrFrequency = string.Empty;
            double db_frequency = 0.0;
            string db_mode = string.Empty;
            string db_callsign = string.Empty;
            string db_rstRcvd = string.Empty;
            string db_name = string.Empty;
            string db_qth = string.Empty;
            string db_gridsquare = string.Empty;
            string db_gridsquareExt = string.Empty;
            double db_txPwr = 0.0;
            string db_comment = string.Empty;
            double db_rxPwr = 0.0;
            string db_stationCallsign = string.Empty;
            string db_rstSent = string.Empty;
            string db_srx = string.Empty;
            string db_stx = string.Empty;
            string db_srxString = string.Empty;
            int db_age = 0;
            string db_state = string.Empty;
            string db_components = string.Empty;
            // Stays AdifDxcc.UnknownDxcc when the record has no DXCC field; STATE and CNTY are
            // then normalized against that unknown value.
            int db_dxcc = AdifDxcc.UnknownDxcc;
            string db_myCountry = string.Empty;
            string db_operator = string.Empty;
            string db_ownerCallsign = string.Empty;
            string db_myGridsquare = string.Empty;
            string db_myGridsquareExt = string.Empty;
            string db_cnty = string.Empty;
            string db_morseKeyInfo = string.Empty;
            string db_morseKeyType = string.Empty;
            string db_myMorseKeyInfo = string.Empty;
            string db_myMorseKeyType = string.Empty;
            DateTime db_qslRDate = Utilities.Year1900;
            DateTime db_qslSDate = Utilities.Year1900;
            DateTime db_clublogQsoUploadDate = Utilities.Year1900;
            string db_clublogQsoUploadStatus = string.Empty;
            string db_clublogQsoUploadDetails = string.Empty;
            DateTime db_eqslQslRDate = Utilities.Year1900;
            DateTime db_eqslQslSDate = Utilities.Year1900;
            string db_eqslQslRcvd = string.Empty;
            string db_eqslQslSent = string.Empty;
            string db_eqslQslDetails = string.Empty;
            string db_qslRcvd = string.Empty;
            string db_qslSent = string.Empty;
            int db_fists = 0;
            int db_fistsCc = 0;
            string db_iota = string.Empty;
            // -1 is the value stored when the record has no IOTA_ISLAND_ID field.
            int db_iotaIslandId = -1;
            DateTime db_lotwQslRDate = Utilities.Year1900;
            DateTime db_lotwQslSDate = Utilities.Year1900;
            string db_lotwQslRcvd = string.Empty;
            string db_lotwQslSent = string.Empty;
            string db_lotwQslDetails = string.Empty;
            string db_myAntenna = string.Empty;
            int db_myDxcc = AdifDxcc.UnknownDxcc;
            int db_myFists = 0;
            string db_myIota = string.Empty;
            int db_myIotaIslandId = -1;
            string db_myRig = string.Empty;
            string db_mySotaRef = string.Empty;
            string db_propMode = string.Empty;
            string db_qslMsg = string.Empty;
            string db_qsoComplete = string.Empty;
            string db_skcc = string.Empty;
            string db_sotaRef = string.Empty;
            string db_submode = string.Empty;
            bool outputHeaderRecord = false;
            #endregion

            #region record processing
            #region Header For ADIF version 2.1 or later
            // The header is looked for only in the first record passed in. If that record has none
            // of the four header fields, outputHeaderRecord stays false and it is handled as an
            // ordinary QSO.
            if (firstRecord)
            {
                if (record.TryGetValue("PROGRAMID", out field))
                {
                    _headerRecord.ProgramId = field.Data;
                    outputHeaderRecord = true;
                }

                if (record.TryGetValue("PROGRAMVERSION", out field))
                {
                    _headerRecord.ProgramVersion = field.Data;
                    outputHeaderRecord = true;
                }

                // The || short-circuits, so ADIF_VER wins when both spellings are present.
                if (record.TryGetValue("ADIF_VER", out field) || record.TryGetValue("ADIF_VERS", out field))
                {
                    _headerRecord.AdifVer = field.Data;
                    outputHeaderRecord = true;
                }

                if (record.TryGetValue("CREATED_TIMESTAMP", out field))
                {
                    _headerRecord.CreatedTimeStamp = field.Data;
                    outputHeaderRecord = true;
                }

                firstRecord = false;
            }
            #endregion

            // Only check for QSO_DATE if this record isn't the header record.  In ADIF 2.1 the header record could contain a QSO_DATE field and we want to ensure we output the header record that was read.
            if (!outputHeaderRecord)
            {
                #region QSO_DATE
                // A record without QSO_DATE is logged with its full contents and dropped. It does
                // not count as a failure of the load.
                if (!record.TryGetValue("QSO_DATE", out field))
                {
                    tempDetails = string.Format("QSO contains no QSO_DATE field: {0}", RecordToString(record));
                    Logger.Log("AdifLoader.recordHandler", tempDetails);
                    return;
                }
                // An unreadable date comes back below Year1900, so it is retried as a slash date
                // such as 2015/03/07, with the invariant culture so the '/' is a plain slash. A
                // date still unread is clamped to Year1900 rather than rejecting the record.
                qsoStartDate = field.AdifField.DataType.ToDate(field);
                if (qsoStartDate < Utilities.Year1900)
                {
                    DateTime.TryParseExact(field.Data, "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out qsoStartDate);
                    if (qsoStartDate < Utilities.Year1900)
                    {
                        qsoStartDate = Utilities.Year1900;
                    }
                }
                #endregion

                #region TIME_ON
                // TIME_ON is required like QSO_DATE; a record without it is logged and dropped.
                if (!record.TryGetValue("TIME_ON", out field))
                {
                    tempDetails = string.Format("QSO contains no TIME_ON field: {0}", RecordToString(record));
                    Logger.Log("AdifLoader.recordHandler", tempDetails);
                    return;
                }
                qsoStartTime = field.AdifField.DataType.ToTime(field);
                // The retry runs only when the field's own time conversion gave zero ticks and the
                // text contains a colon. For example, "14:05:30" parses to 14:05:30. A text
                // without a colon that converts to zero is kept as midnight.
                if (qsoStartTime.Ticks == 0 && field.Data.Contains(":")) //Handle Maldovan TIME_ON problem
                {
                    DateTime dt;
                    if (DateTime.TryParseExact(field.Data, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                    {
                        qsoStartTime = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
                    }
                }
                #endregion

                #region TIME_OFF
                // TIME_OFF is optional and gets the same colon retry as TIME_ON; without it
                // qsoEndTime keeps its MinValue sentinel.
                if (record.TryGetValue("TIME_OFF", out field))
                {
                    qsoEndTime = field.AdifField.DataType.ToTime(field);
                    if (qsoEndTime.Ticks == 0 && field.Data.Contains(":")) //Handle Maldovan TIME_ON problem
                    {
                        DateTime dt;
                        if (DateTime.TryParseExact(field.Data, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                        {
                            qsoEndTime = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
                        }
                    }
                }
                #endregion

                #region QSO_DATE_OFF
                // Read the same way as QSO_DATE. A date that cannot be read is clamped to
                // Year1900, which the end-time logic then treats as absent.
                if (record.TryGetValue("QSO_DATE_OFF", out field))
                {
                    qsoEndDate = field.AdifField.DataType.ToDate(field);
                    if (qsoEndDate < Utilities.Year1900)
                    {
                        DateTime.TryParseExact(field.Data, "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out qsoEndDate);
                        if (qsoEndDate < Utilities.Year1900)
                        {
                            qsoEndDate = Utilities.Year1900;
                        }
                    }

                }
                #endregion

                #region MODE
                // The mode is trimmed and upper-cased before the checks. USB or LSB is stored as
                // SSB with that value as the submode, so "usb" gives SSB and USB. Otherwise
                // SUBMODE is copied as it stands, and it is read only when MODE is present.
                // AdifMode.StringToDb may then rewrite both values.
                if (record.TryGetValue("MODE", out field))
                {
                    db_mode = field.Data.Trim().ToUpper();
                    if (db_mode == "USB" || db_mode == "LSB")
                    {
                        db_submode = db_mode;
                        db_mode = "SSB";
                    }
                    else if (record.TryGetValue("SUBMODE", out field))
                    {
                        db_submode = field.Data;
                    }
                    AdifMode.StringToDb(ref db_mode, ref db_submode);
                }
                #endregion

                #region BAND
                // A BAND value is converted by AdifBand.StringToDb. If the result is empty, the
                // frequency fallback below runs.
                if (record.TryGetValue("BAND", out field))
                {
                    db_band = AdifBand.StringToDb(field.Data);
                }
                #endregion

                #region FREQ
                // FREQ is parsed whether or not BAND was found, because the frequency is stored on
                // the row as well.
                if (record.TryGetValue("FREQ", out field))
                {
                    Utilities.AdifNumberTryParse(field.Data, out db_frequency);
                }
                // Without a band, a positive frequency is converted by
                // Utilities.AdifFrequencyToBand. When that also fails, a line is logged and the
                // record is dropped by the next check.
                if (db_band.Length == 0)
                {
                    if (db_bandOrFrequency.EndsWith("m"))
                    {
                        db_band = db_bandOrFrequency;
                    }
                    else if (db_frequency > 0)
                    {
                        db_band = Utilities.AdifFrequencyToBand(db_frequency);
                    }
                    else
                    {
                        tempDetails = string.Format("No valid band {0} frequency {1}", db_band, db_bandOrFrequency);
                        Logger.Log("AdifLoader.recordHandler", tempDetails);
                    }
                }
                #endregion

                if (db_band.Length == 0)
                {
                    return;
                }
                // The filter sees the combined start date and time and the already normalized
                // mode. In a FISTS load, a record with mode CW and a start before FistsFormedDate
                // fails here.
                if (filter && IncludeRecord(qsoStartDate + qsoStartTime, db_mode) == false)
                {
                    return;
                }

                #region CALL
                // A record with no CALL field is kept with an empty callsign; only a call that
                // normalizes to exactly CQ is logged and dropped.
                if (record.TryGetValue("CALL", out field))
                {
                    db_callsign = AdifCallsign.StringToDb(field.Data);
                    if (db_callsign == "CQ")
                    {
                        tempDetails = string.Format("CQ calls are not supported: {0}", RecordToString(record));
                        Logger.Log("AdifLoader.recordHandler", tempDetails);
                        return;
                    }
                }
                #endregion

                #region RST_RCVD
                if (record.TryGetValue("RST_RCVD", out field))
                {
                    db_rstRcvd = field.Data;
                }
                #endregion

                #region NAME 
                // Here and for QTH, COMMENT, NOTES, MY_COUNTRY, MY_RIG and QSLMSG, the _INTL field
                // wins when it is non-empty. Otherwise the plain field is used, so an empty _INTL
                // value falls back to the plain one.
                if (record.TryGetValue("NAME_INTL", out field) && field.Data.Length > 0)
                {
                    db_name = field.Data;
                }
                else if (record.TryGetValue("NAME", out field))
                {
                    db_name = field.Data;
                }
                #endregion

                #region QTH
                if (record.TryGetValue("QTH_INTL", out field) && field.Data.Length > 0)
                {
                    db_qth = field.Data;
                }
                else if (record.TryGetValue("QTH", out field))
                {
                    db_qth = field.Data;
                }
                #endregion

                #region GRIDSQUARE
                if (record.TryGetValue("GRIDSQUARE", out field))
                {
                    db_gridsquare = field.Data;
                }
                #endregion

                #region GRIDSQUARE_EXT
                if (record.TryGetValue("GRIDSQUARE_EXT", out field))
                {
                    db_gridsquareExt = field.Data;
                }
                #endregion

                #region TX_PWR
                if (record.TryGetValue("TX_PWR", out field))
                {
                    db_txPwr = AdifPwr.StringToDb(field.Data);
                }
                #endregion

                #region COMMENT
                if (record.TryGetValue("COMMENT_INTL", out field) && field.Data.Length > 0)
                {
                    db_comment = field.Data;
                }
                else if (record.TryGetValue("COMMENT", out field))
                {
                    db_comment = field.Data;
                }
                // APP_WL32_REMARKS is appended after a space even when the comment is empty, so
                // the result can start with a space.
                if (record.TryGetValue("APP_WL32_REMARKS", out field))
                {
                    db_comment += " " + field.Data;
                }
                #endregion

                #region RX_PWR
                if (record.TryGetValue("RX_PWR", out field))
                {
                    db_rxPwr = AdifPwr.StringToDb(field.Data);
                }
                #endregion

                #region STATION_CALLSIGN
                if (record.TryGetValue("STATION_CALLSIGN", out field))
                {
                    db_stationCallsign = AdifCallsign.StringToDb(field.Data);
                    // The SYREMEX and BRILAVAN flags latch: once true they are never cleared.
                    // They are only checked until the first record reaches the row-building step,
                    // where both checked flags are set. Records dropped earlier (no date, no band,
                    // filtered out, CQ) leave the check open. After that, the flags decide the
                    // FISTS fallbacks and comment tags for every later record.
                    if (checkedForSYREMEX == false) {
                        if (db_stationCallsign.Contains("SYREMEX"))
                            isSYREMEX = true;
                    }
                    if (checkedForBRILAVAN == false) {
                        // BRILAVAN needs an exact match on the base callsign, while SYREMEX
                        // (above and in OPERATOR) only needs to appear as a substring.
                        if (Callsign.GetCallsign(db_stationCallsign).BaseCallsign == brilavanCallsign)
                            isBRILAVAN = true;
                    }
                }
                #endregion               

                #region RST_SENT
                if (record.TryGetValue("RST_SENT", out field))
                {
                    db_rstSent = field.Data;
                }
                #endregion

                #region SRX
                if (record.TryGetValue("SRX", out field))
                {
                    db_srx = field.Data;
                }
                #endregion

                #region STX
                if (record.TryGetValue("STX", out field))
                {
                    db_stx = field.Data;
                }
                #endregion

                #region SRX_STRING
                if (record.TryGetValue("SRX_STRING", out field))
                {
                    db_srxString = field.Data;
                }
                #endregion

                #region AGE
                if (record.TryGetValue("AGE", out field))
                {
                    db_age = AdifAge.StringToDb(field.Data);
                }
                #endregion

                #region NOTES
                // NOTES go into db_components rather than the comment. They are added to the
                // comment only after the row times are set, with line breaks flattened to spaces.
                if (record.TryGetValue("NOTES_INTL", out field) && field.Data.Length > 0)
                {
                    db_components = field.Data;
                }
                else if (record.TryGetValue("NOTES", out field))
                {
                    db_components = field.Data;
                }
                //Also be tolerant of comment containing field from other programs
                if (db_comment.Length == 0 && db_components.Length == 0)
                {
                    if (record.TryGetValue("COMMENTS", out field))
                    {
                        db_comment = field.Data;
                    }
                    else if (record.TryGetValue("REMARK", out field))
                    {
                        db_comment = field.Data;
                    }
                    else if (record.TryGetValue("REMARKS", out field))
                    {
                        db_comment = field.Data;
                    }
                }
                #endregion

                #region DXCC
                // DXCC must be read before STATE and CNTY, since both are normalized against
                // db_dxcc.
                if (record.TryGetValue("DXCC", out field))
                {
                    db_dxcc = AdifDxcc.StringToDb(field.Data);
                }
                #endregion

                #region STATE
                if (record.TryGetValue("STATE", out field))
                {
                    db_state = AdifState.StringToDb(field.Data, db_dxcc);
                }
                #endregion

                #region MY_COUNTRY
                if (record.TryGetValue("MY_COUNTRY_INTL", out field) && field.Data.Length > 0)
                {
                    db_myCountry = field.Data;
                }
                else if (record.TryGetValue("MY_COUNTRY", out field))
                {
                    db_myCountry = field.Data;
                }
                #endregion

                #region OPERATOR 
                // OPERATOR can also set isSYREMEX while the check is still open, using the same
                // substring rule as STATION_CALLSIGN.
                if (record.TryGetValue("OPERATOR", out field))
                {
                    db_operator = AdifCallsign.StringToDb(field.Data);
                    if (checkedForSYREMEX == false) {
                        if (db_operator.Contains("SYREMEX")) isSYREMEX = true;
                    }
                }
                #endregion

                #region OWNER_CALLSIGN
                if (record.TryGetValue("OWNER_CALLSIGN", out field))
                {
                    db_ownerCallsign = AdifCallsign.StringToDb(field.Data);
                }
                #endregion

                #region MY_GRIDSQUARE
                if (record.TryGetValue("MY_GRIDSQUARE", out field))
                {
                    db_myGridsquare = field.Data;
                }
                #endregion

                #region MY_GRIDSQUARE_EXT
                if (record.TryGetValue("MY_GRIDSQUARE_EXT", out field))
                {
                    db_myGridsquareExt = field.Data;
                }
                #endregion

                #region CNTY
                if (record.TryGetValue("CNTY", out field))
                {
                    db_cnty = AdifCnty.StringToDb(field.Data, db_dxcc);
                }
                #endregion

                #region MORSE_KEY_INFO
                if (record.TryGetValue("MORSE_KEY_INFO", out field))
                {
                    db_morseKeyInfo = field.Data;
                }
                #endregion

                #region MORSE_KEY_TYPE
                if (record.TryGetValue("MORSE_KEY_TYPE", out field))
                {
                    db_morseKeyType = AdifMorseKeyType.StringToDb(field.Data);
                }
                #endregion

                #region MY_MORSE_KEY_INFO
                if (record.TryGetValue("MY_MORSE_KEY_INFO", out field))
                {
                    db_myMorseKeyInfo = field.Data;
                }
                #endregion

                #region MY_MORSE_KEY_TYPE
                if (record.TryGetValue("MY_MORSE_KEY_TYPE", out field))
                {
                    db_myMorseKeyType = AdifMorseKeyType.StringToDb(field.Data);
                }
                #endregion

                LogbookDataSet.LOGBOOKRow r;

                #region QSL_RCVD
                // The QSL, eQSL and LoTW rcvd and sent fields are normalized through AdifQsl with
                // the matching rcvd or sent type, and their dates through AdifDate.
                if (record.TryGetValue("QSL_RCVD", out field))
                {
                    db_qslRcvd = AdifQsl<AdifQslRcvd>.StringToDb(field.Data);
                }
                #endregion

                #region QSLRDATE
                if (record.TryGetValue("QSLRDATE", out field))
                {
                    db_qslRDate = AdifDate.StringToDb(field.Data);
                }
                #endregion

                #region QSL_SENT
                if (record.TryGetValue("QSL_SENT", out field))
                {
                    db_qslSent = AdifQsl<AdifQslSent>.StringToDb(field.Data);
                }
                #endregion

                #region QSLSDATE
                if (record.TryGetValue("QSLSDATE", out field))
                {
                    db_qslSDate = AdifDate.StringToDb(field.Data);
                }
                #endregion

                #region CLUBLOG_QSO_UPLOADDATE
                if (record.TryGetValue("CLUBLOG_QSO_UPLOAD_DATE", out field))
                {
                    db_clublogQsoUploadDate = AdifDate.StringToDb(field.Data);
                }
                #endregion

                #region CLUBLOG_QSO_UPLOAD_STATUS
                if (record.TryGetValue("CLUBLOG_QSO_UPLOAD_STATUS", out field))
                {
                    db_clublogQsoUploadStatus = AdifClublogUploadStatus.StringToDb(field.Data);
                }
                #endregion

                #region CLUBLOG_QSO_UPLOAD_DETAILS
                // The upload details come from an application-defined field, not from a standard
                // ADIF field name.
                if (record.TryGetValue("APP_QUAVAVAN_CLUBLOG_QSO_UPLOAD_DETAILS", out field))
                {
                    db_clublogQsoUploadDetails = field.Data;
                }
                #endregion

                #region EQSL_QSLRDATE
                if (record.TryGetValue("EQSL_QSLRDATE", out field))
                {
                    db_eqslQslRDate = AdifDate.StringToDb(field.Data);
                }
                #endregion

                #region EQSL_QSLSDATE
                if (record.TryGetValue("EQSL_QSLSDATE", out field))
                {
                    db_eqslQslSDate = AdifDate.StringToDb(field.Data);
                }
                #endregion

                #region EQSL_QSL_RCVD
                if (record.TryGetValue("EQSL_QSL_RCVD", out field))
                {
                    db_eqslQslRcvd = AdifQsl<AdifQslRcvd>.StringToDb(field.Data);
                }
                #endregion

                #region EQSL_QSL_SENT
                if (record.TryGetValue("EQSL_QSL_SENT", out field))
                {
                    db_eqslQslSent = AdifQsl<AdifQslSent>.StringToDb(field.Data);
                }
                #endregion

                #region EQSL_QSL_DETAILS
                if (record.TryGetValue("APP_QUAVAVAN_EQSL_QSL_DETAILS", out field))
                {
                    db_eqslQslDetails = field.Data;
                }
                #endregion

                #region FISTS
                // A standard FISTS field always wins. The fallbacks use isSYREMEX and isBRILAVAN,
                // which the current record may already have set above through its own
                // STATION_CALLSIGN or OPERATOR, so even the first record can use them.
                if (record.TryGetValue("FISTS", out field))
                {
                    db_fists = AdifFists.StringToDb(field.Data);
                }
                // check for HRD user defined
                else if (isSYREMEX && record.TryGetValue("APP_HAMRADIODELUXE_USER_DEFINED_1", out field))
                {
                    db_fists = AdifFists.StringToDb(field.Data);
                }
                // check for DXKeeper user defined
                else if (isBRILAVAN && record.TryGetValue("APP_DXKeeper_USER_DEFINED_6", out field))
                {
                    db_fists = AdifFists.StringToDb(field.Data);
                }
                #endregion

                #region FISTS_CC
                // FISTS_CC has only the BRILAVAN fallback; a SYREMEX log gives no alternative
                // source for it.
                if (record.TryGetValue("FISTS_CC", out field))
                {
                    db_fistsCc = AdifFistsCc.StringToDb(field.Data);
                }
                // check for DXKeepers user defined
                else if (isBRILAVAN)
                {
                    if (record.TryGetValue("APP_DXKeeper_USER_DEFINED_7", out field))
                    {
                        db_fistsCc = AdifFistsCc.StringToDb(field.Data);
                    }
                }
                #endregion

                #region IOTA
                if (record.TryGetValue("IOTA", out field))
                {
                    db_iota = AdifIota.StringToDb(field.Data);
                }
                #endregion

                #region IOTA_ISLAND_ID
                if (record.TryGetValue("IOTA_ISLAND_ID", out field))
                {
                    db_iotaIslandId = AdifIotaIslandId.StringToDb(field.Data);
                }
                #endregion

                #region LOTW_QSLRDATE
                if (record.TryGetValue("LOTW_QSLRDATE", out field))
                {
                    db_lotwQslRDate = AdifDate.StringToDb(field.Data);
                }
                #endregion

                #region LOTW_QSLSDATE
                if (record.TryGetValue("LOTW_QSLSDATE", out field))
                {
                    db_lotwQslSDate = AdifDate.StringToDb(field.Data);
                }
                #endregion

                #region LOTW_QSL_RCVD
                if (record.TryGetValue("LOTW_QSL_RCVD", out field))
                {
                    db_lotwQslRcvd = AdifQsl<AdifQslRcvd>.StringToDb(field.Data);
                }
                #endregion

                #region LOTW_QSL_SENT
                if (record.TryGetValue("LOTW_QSL_SENT", out field))
                {
                    db_lotwQslSent = AdifQsl<AdifQslSent>.StringToDb(field.Data);
                }
                #endregion

                #region LOTW_QSL_DETAILS
                if (record.TryGetValue("APP_QUAVAVAN_LOTW_QSL_DETAILS", out field))
                {
                    db_lotwQslDetails = field.Data;
                }
                #endregion

                #region MY_ANTENNA
                if (record.TryGetValue("MY_ANTENNA", out field))
                {
                    db_myAntenna = field.Data;
                }
                #endregion

                #region MY_DXCC
                if (record.TryGetValue("MY_DXCC", out field))
                {
                    db_myDxcc = AdifDxcc.StringToDb(field.Data);
                }
                #endregion

                #region MY_FISTS
                if (record.TryGetValue("MY_FISTS", out field))
                {
                    db_myFists = AdifFists.StringToDb(field.Data);
                }
                #endregion

                #region MY_IOTA
                if (record.TryGetValue("MY_IOTA", out field))
                {
                    db_myIota = AdifIota.StringToDb(field.Data);
                }
                #endregion

                #region MY_IOTA_ISLAND_ID
                if (record.TryGetValue("MY_IOTA_ISLAND_ID", out field))
                {
                    db_myIotaIslandId = AdifIotaIslandId.StringToDb(field.Data);
                }
                #endregion

                #region MY_RIG
                if (record.TryGetValue("MY_RIG_INTL", out field) && field.Data.Length > 0)
                {
                    db_myRig = field.Data;
                }
                else if (record.TryGetValue("MY_RIG", out field))
                {
                    db_myRig = field.Data;
                }
                #endregion

                #region MY_SOTA_REF
                if (record.TryGetValue("MY_SOTA_REF", out field))
                {
                    db_mySotaRef = AdifSotaRef.StringToDb(field.Data);
                }
                #endregion

                #region PROP_MODE
                if (record.TryGetValue("PROP_MODE", out field))
                {
                    db_propMode = AdifPropMode.StringToDb(field.Data);
                }
                #endregion

                #region QSLMSG
                if (record.TryGetValue("QSLMSG_INTL", out field) && field.Data.Length > 0)
                {
                    db_qslMsg = field.Data;
                }
                else if (record.TryGetValue("QSLMSG", out field))
                {
                    db_qslMsg = field.Data;
                }
                #endregion

                #region QSO_COMPLETE
                if (record.TryGetValue("QSO_COMPLETE", out field))
                {
                    db_qsoComplete = AdifQsoComplete.StringToDb(field.Data);
                }
                #endregion

                #region SKCC
                if (record.TryGetValue("SKCC", out field))
                {
                    db_skcc = field.Data;
                }
                #endregion

                #region SOTA_REF
                if (record.TryGetValue("SOTA_REF", out field))
                {
                    db_sotaRef = AdifSotaRef.StringToDb(field.Data);
                }
                #endregion

                // From here on, later records can no longer set isSYREMEX or isBRILAVAN.
                checkedForSYREMEX = true;
                checkedForBRILAVAN = true;

                // The new row belongs to tbl's schema but is not in the table until AddLOGBOOKRow
                // at the end. An early return would leave it out.
                r = tbl.NewLOGBOOKRow();

                // Example: QSO_DATE 2015-03-07 and TIME_ON 23:50 give a start of 2015-03-07 23:50.
                r.COL_TIME_ON = qsoStartDate.Add(qsoStartTime);

                // With QSO_DATE_OFF, the end is that date plus TIME_OFF. Without it, an end time
                // earlier than the start is moved to the next day. For example, start 23:50 and
                // TIME_OFF 00:10 give 2015-03-08 00:10.
                if (qsoEndTime != TimeSpan.MinValue)
                {
                    if (qsoEndDate > Utilities.Year1900)
                    {
                        r.COL_TIME_OFF = qsoEndDate.Add(qsoEndTime);
                    }
                    else
                    {
                        if (qsoEndTime >= qsoStartTime)
                        {
                            r.COL_TIME_OFF = qsoStartDate.Add(qsoEndTime);
                        }
                        else
                        {
                            r.COL_TIME_OFF = qsoStartDate.AddDays(1).Add(qsoEndTime);
                        }
                    }
                }
                else
                {
                    // With no TIME_OFF, the end equals the start. This also makes the equality
                    // argument to the comment extraction below true.
                    r.COL_TIME_OFF = r.COL_TIME_ON;
                }

                if (r.COL_TIME_OFF < r.COL_TIME_ON || r.COL_TIME_OFF.Subtract(r.COL_TIME_ON) > oneDay)
                {// If somehow the time off is earlier than the time on or more than 24 hours ahead drop back to the same time
                    r.COL_TIME_OFF = r.COL_TIME_ON;
                }

                // Notes are always appended after a space with CR and LF turned into spaces, so an
                // empty comment and empty notes give a single space.
                db_comment += " " + db_components.Replace("\r", " ").Replace("\n", " ");
                // Once isSYREMEX is set, the exclusion tags are added only to records whose own
                // station callsign lacks SYREMEX.
                if (isSYREMEX)
                {
                    if (!db_stationCallsign.Contains("SYREMEX"))
                    {
                        db_comment += " FISTSACTIVITIES EXCLUDE FISTSAWARDS EXCLUDE"; // SYREMEX indicates that admin activities don't count for awards
                    }
                }
                TimeSpan qsoDuration;
                // Each current value goes in and its updated value comes back through the matching
                // out parameter, replacing the value read from the fields. A qsoDuration of
                // TimeSpan.MaxValue means no end time was taken from the comment. The boolean
                // argument is true when the end currently equals the start.
                db_comment = Utilities.ExtractAndRemoveParametersFromCommentForUpgrade(db_comment, db_fists, db_fistsCc, db_rxPwr, db_age, r.COL_TIME_OFF == r.COL_TIME_ON, db_myMorseKeyType, out db_fists, out db_fistsCc, out db_rxPwr, out db_age, out qsoDuration, out db_myMorseKeyType);
                if (qsoDuration < TimeSpan.MaxValue)
                {
                    // The extracted TIMEOFF is a time of day, laid onto the calendar date of
                    // TIME_ON. An end before the start is taken as past midnight, and the range
                    // check below keeps the end from falling more than a day after the start.
                    r.COL_TIME_OFF = r.COL_TIME_ON.Date.Add(qsoDuration);
                    if (r.COL_TIME_OFF < r.COL_TIME_ON)
                    {
                        // Example: start 2015-03-07 23:50 and an extracted 00:20 give 2015-03-07
                        // 00:20 first, which is before the start, so it becomes 2015-03-08 00:20.
                        r.COL_TIME_OFF = r.COL_TIME_OFF.AddDays(1);
                    }
                    if (r.COL_TIME_OFF < r.COL_TIME_ON || r.COL_TIME_OFF.Subtract(r.COL_TIME_ON) > oneDay)
                    {// If somehow the time off is earlier than the time on or more than 24 hours ahead drop back to the same time
                        r.COL_TIME_OFF = r.COL_TIME_ON;
                    }
                }

                r.COL_BAND = db_band;

                r.COL_FREQ = db_frequency;

                // When Utilities.Allow30mFrequenciesBelow10x1MHz is true, any frequency from 10.0
                // up to but not including 10.1 is stored as 10.1. For example, 10.05 becomes 10.1.
                // The band chosen earlier is not changed.
                if (db_frequency >= 10.0 && db_frequency < 10.1 && Utilities.Allow30mFrequenciesBelow10x1MHz)
                {
                    r.COL_FREQ = 10.1;
                }

                r.COL_MODE = db_mode;
                r.COL_SUBMODE = db_submode;
                r.COL_CALL = db_callsign;
                r.COL_RST_RCVD = db_rstRcvd;
                r.COL_NAME = db_name;
                r.COL_QTH = db_qth;
                // The extension is added only when a main square exists, so "FN31" with "pr"
                // becomes "FN31pr" before normalization, while an extension alone is dropped.
                // MY_GRIDSQUARE below follows the same rule.
                string gridsquare = db_gridsquare;
                if (db_gridsquare.Length > 0)
                {
                    gridsquare += db_gridsquareExt;
                }
                r.COL_GRIDSQUARE = AdifGridsquare.StringToDb(gridsquare);
                r.COL_TX_PWR = db_txPwr;
                r.COL_RX_PWR = db_rxPwr;
                r.COL_STATE = db_state;
                r.COL_STATION_CALLSIGN = db_stationCallsign;
                r.COL_RST_SENT = db_rstSent;
                // SRX and STX are stored only when they parse as non-negative integers. A value
                // such as "12A" or "-3" leaves the column null.
                if (db_srx.Length > 0)
                {
                    int srx;
                    if (int.TryParse(db_srx, out srx) && srx >= 0)
                    {
                        r.COL_SRX = srx;
                    }
                }
                if (db_stx.Length > 0)
                {
                    int stx;
                    if (int.TryParse(db_stx, out stx) && stx >= 0)
                    {
                        r.COL_STX = stx;
                    }
                }
                // If the first token of SRX_STRING, split on Utilities.SPACE_SEPARATOR, is a
                // positive integer and COL_SRX is still null, it becomes SRX. The remaining tokens
                // are then joined with no separator, so tokens 15, MA, NY give SRX 15 and
                // SRX_STRING "MANY". A single token leaves SRX_STRING unset. Otherwise the whole
                // text is stored unchanged.
                if (db_srxString.Length > 0)
                {
                    string[] stringSplits = db_srxString.Split(Utilities.SPACE_SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
                    int temp;
                    if (stringSplits.Length > 0 && int.TryParse(stringSplits[0], out temp) && temp > 0 && r.IsCOL_SRXNull())
                    {
                        r.COL_SRX = temp;
                        db_srxString = string.Empty;
                        for (int i = 1; i < stringSplits.Length; ++i)
                        {
                            db_srxString += stringSplits[i];
                        }
                        if (db_srxString.Length > 0)
                        {
                            r.COL_SRX_STRING = db_srxString;
                        }
                    }
                    else
                    {
                        r.COL_SRX_STRING = db_srxString;
                    }
                }
                r.COL_AGE = db_age;
                r.COL_COMMENT = db_comment;
                r.COL_DXCC = db_dxcc;
                r.COL_OPERATOR = db_operator;
                r.COL_OWNER_CALLSIGN = db_ownerCallsign;
                r.COL_MY_ANTENNA = db_myAntenna;
                string myGridsquare = db_myGridsquare;
                if (db_myGridsquare.Length > 0)
                {
                    myGridsquare += db_myGridsquareExt;
                }
                r.COL_MY_GRIDSQUARE = AdifGridsquare.StringToDb(myGridsquare);
                r.COL_CNTY = db_cnty;
                r.COL_MORSE_KEY_INFO = db_morseKeyInfo;
                r.COL_MORSE_KEY_TYPE = db_morseKeyType;
                r.COL_MY_MORSE_KEY_INFO = db_myMorseKeyInfo;
                r.COL_MY_MORSE_KEY_TYPE = db_myMorseKeyType;

                // A known MY_DXCC replaces MY_COUNTRY with the name derived from it. Otherwise the
                // DXCC is looked up from the country name at the contact's start time. If that
                // gives UnknownDxcc, it is looked up from STATION_CALLSIGN, and that lookup also
                // overwrites db_myCountry through its out parameter.
                if (db_myDxcc != AdifDxcc.UnknownDxcc)
                {
                    db_myCountry = AdifCountry.StringToDb(db_myDxcc);
                }
                else
                {
                    db_myDxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByName(db_myCountry, r.COL_TIME_ON);
                    if (db_myDxcc == AdifDxcc.UnknownDxcc)
                    {
                        db_myDxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(db_stationCallsign, r.COL_TIME_ON, out db_myCountry);
                    }
                }

                r.COL_MY_DXCC = db_myDxcc;
                r.COL_MY_COUNTRY = db_myCountry;
                r.COL_FISTS = db_fists;
                r.COL_FISTS_CC = db_fistsCc;
                r.COL_MY_FISTS = db_myFists;

                r.COL_QSL_RCVD = db_qslRcvd;
                r.COL_QSL_SENT = db_qslSent;
                r.COL_QSLRDATE = db_qslRDate;
                r.COL_QSLSDATE = db_qslSDate;

                r.COL_CLUBLOG_QSO_UPLOAD_DATE = db_clublogQsoUploadDate;
                r.COL_CLUBLOG_QSO_UPLOAD_STATUS = db_clublogQsoUploadStatus;
                r.COL_CLUBLOG_QSO_UPLOAD_DETAILS = db_clublogQsoUploadDetails;

                r.COL_EQSL_QSLRDATE = db_eqslQslRDate;
                r.COL_EQSL_QSLSDATE = db_eqslQslSDate;
                r.COL_EQSL_QSL_RCVD = db_eqslQslRcvd;
                r.COL_EQSL_QSL_SENT = db_eqslQslSent;
                r.COL_EQSL_QSL_DETAILS = db_eqslQslDetails;

                r.COL_IOTA = db_iota;
                r.COL_IOTA_ISLAND_ID = db_iotaIslandId;
                r.COL_LOTW_QSLRDATE = db_lotwQslRDate;
                r.COL_LOTW_QSLSDATE = db_lotwQslSDate;
                r.COL_LOTW_QSL_RCVD = db_lotwQslRcvd;
                r.COL_LOTW_QSL_SENT = db_lotwQslSent;
                r.COL_LOTW_QSL_DETAILS = db_lotwQslDetails;
                r.COL_MY_IOTA = db_myIota;
                r.COL_MY_IOTA_ISLAND_ID = db_myIotaIslandId;
                r.COL_MY_RIG = db_myRig;
                r.COL_MY_SOTA_REF = db_mySotaRef;
                r.COL_PROP_MODE = db_propMode;
                r.COL_QSLMSG = db_qslMsg;
                r.COL_QSO_COMPLETE = db_qsoComplete;
                r.COL_SKCC = db_skcc;
                r.COL_SOTA_REF = db_sotaRef;

                // Make sure that the data won't be truncated when it's saved to the database
                for (int i = 0; i < numberOfColumns - 1; ++i)
                {
                    // Only values that are strings are cut, to the length cached for their
                    // ordinal. The loop bound stops one short of numberOfColumns, so the final
                    // ordinal is not checked.
                    string tempString = r[i] as string;
                    if (tempString != null)
                    {
                        if (tempString.Length > maxLengths[i])
                        {
                            r[i] = tempString.Substring(0, maxLengths[i]);
                        }
                    }
                }

                // The row is added only when every early return above was passed; the first record
                // taken as a header never reaches this point.
                tbl.AddLOGBOOKRow(r);
            }
            #endregion
        }

        /// <summary>
        /// A record must pass every active test: a start not before the minimum, not after the
        /// maximum, and a mode equal to filterMode ignoring case. Both bounds are inclusive, so a
        /// start equal to filterMinStartTime passes. Sentinel bounds and an empty mode skip their
        /// tests.
        /// </summary>
        private bool IncludeRecord(DateTime startTime, string mode)
        {
            bool includeRecord = true;
            if (filterMinStartTime != DateTime.MinValue && startTime < filterMinStartTime)
            {
                includeRecord = false;
            }
            if (filterMaxStartTime != DateTime.MaxValue && startTime > filterMaxStartTime)
            {
                includeRecord = false;
            }
            if (filterMode.Length != 0 && mode.Equals(filterMode, StringComparison.InvariantCultureIgnoreCase) == false)
            {
                includeRecord = false;
            }
            return includeRecord;
        }

        /// <summary>
        /// Works in three guarded stages: build the reader, load the settings, then read the file.
        /// The first two stages return Failed with errorDetails when they throw. The third stage
        /// disposes the reader in its finally block, and errorDetails stays empty on success.
        /// </summary>
        private ResultValue ProcessFiles(String inFileName, string reportFileName, string settingsFileName, out string errorDetails)
        {
            errorDetails = String.Empty;
            AdifRecordReader.AnalyzeOptions analyzeOptions = AdifRecordReader.AnalyzeOptions.FormatAndRepair;
            string adifVersion = "2.2.3"; // As the code does error repair and checks of longer records it must be defined for a higher ADIF version

            AdifRecordReader recordReader;
            try
            {
                // When no report name is given and the input path has no invalid characters, a
                // recommended repaired-file name is derived from the input. Otherwise an empty
                // name is passed on as it is.
                if ((reportFileName.Length == 0) && (inFileName.IndexOfAny(Path.GetInvalidPathChars()) < 0))
                {
                    reportFileName = Analyze.GetRecommendedFileName(inFileName, AdifContainerType.Adi, FileUse.RepairedFile);
                }
                // RecordHandler and ErrorHandler are bound to this instance, so they run during
                // ReadAdif and write into this loader's table and fields.
                recordReader = new AdifRecordReader(adifVersion, analyzeOptions, new AdifRecordReader.ErrorHandlerDelegate(this.ErrorHandler), this.progressHandler, new AdifRecordReader.ReadRecordDelegate(this.RecordHandler));
            }
            catch (System.Exception exception)
            {
                errorDetails = string.Format("Exception processing rules file for ADIF version {0}\r\n{1}\r\n{2}", adifVersion, exception.Message, AdifRecordReader.ProductVersion);
                Logger.Log2(errorDetails, exception);
                return ResultValue.Failed;
            }
            try
            {
                // Settings are loaded only for a non-empty path. If loading throws, the reader is
                // disposed here, because the finally block below belongs only to the third try.
                if (settingsFileName.Length > 0)
                {
                    recordReader.rules.LoadSettings(settingsFileName);
                }
            }
            catch (System.Exception exception)
            {
                errorDetails = string.Format("Exception processing ettings file {0} : {1}", settingsFileName, exception.Message);
                Logger.Log2(errorDetails, exception);
                if (recordReader != null)
                {
                    recordReader.Dispose();
                }
                return ResultValue.Failed;
            }
            try
            {
                if (recordReader == null)
                {
                    errorDetails = "Program did not initialize successfully";
                    Logger.Log2(errorDetails);
                    return ResultValue.Failed;
                }

                AdifContainerType fileType = Analyze.GetContainerTypeForFile(inFileName);

                Encoding encode = null;
                // The && binds tighter than ||, so detection runs for container types from Adi to
                // ErrorTagReport in enum order, or for BraggLog. Any other type reads with a null
                // encoding. A detection failure falls back to Encoding.Default and is logged.
                if (fileType >= AdifContainerType.Adi && fileType <= AdifContainerType.ErrorTagReport || fileType == AdifContainerType.BraggLog)
                {
                    try
                    {
                        encode = EncodingDetection.GetEncoding(inFileName);
                    }
                    catch (System.Exception exception)
                    {
                        encode = System.Text.Encoding.Default;
                        Logger.Log2(string.Format("Unable to determine file encoding: '{0}'", exception.Message));
                    }
                }
                string encodingName = encode != null ? encode.EncodingName : string.Empty;
                Logger.Log2(string.Format("Using encoding: '{0}'", encodingName));
                DateTime startTime = DateTime.UtcNow;

                // These header values are set before ReadAdif, so the program and ADIF fields that
                // RecordHandler stores from the first record end up beside them.
                _headerRecord.FileName = inFileName;
                _headerRecord.FileType = fileType;
                _headerRecord.ReadDate = DateTime.UtcNow;
                _headerRecord.Encoding = encodingName;

                ResultValue result;
                if (recordReader.ReadAdif(inFileName.Trim(), fileType, encode, reportFileName.Trim()))
                {
                    _headerRecord.QsoRecordsRead = recordReader.NumberOfQsoRecordsRead;
                    // A read can count ADIF errors and still succeed: any nonzero NumberOfErrors
                    // gives SuccessWithAdifErrors instead of Success.
                    result = (recordReader.NumberOfErrors == 0) ? ResultValue.Success : ResultValue.SuccessWithAdifErrors;
                }
                else
                {
                    // Includes the reader's file-open message when it has one, and otherwise only
                    // the file name.
                    errorDetails = string.IsNullOrEmpty(recordReader.FileOpenErrorMessage) ? string.Format("recordReader.ReadAdif failed on file: '{0}'", inFileName)
                        : string.Format("recordReader.ReadAdif failed on file: '{0}'.  File error: '{1}'", inFileName, recordReader.FileOpenErrorMessage);
                    Logger.Log2(errorDetails);
                    result = ResultValue.Failed;
                }
                Logger.Log2(string.Format("Elapsed time {0}", (DateTime.UtcNow - startTime).TotalSeconds.ToString("0.000")));
                return result;
            }
            catch (FileOpenException exception)
            {
                try
                {
                    // The message is copied only when the inner exception has a message. Any
                    // exception while reading it is swallowed, so the handler always goes on to
                    // return Failed.
                    if (exception.InnerException != null && exception.InnerException.Message != null) fileOpenErrorMessage = recordReader.FileOpenErrorMessage;
                }
                catch { }
                errorDetails = exception.Message + (exception.InnerException != null ? "\r\n" + exception.InnerException.Message : string.Empty);
                Logger.Log2(errorDetails, exception);
                return ResultValue.Failed;
            }
            catch (System.Exception exception)
            {
                // A message containing both "80040154" and "COM" is reported as Excel not
                // installed, but the method still returns Failed.
                errorDetails = String.Format(exception.Message.Contains("80040154") && exception.Message.Contains("COM") ? "Excel not installed: {0}" : "Unexpected exception occurred: {0}", exception.Message);
                Logger.Log2(errorDetails, exception);
                return ResultValue.Failed;
            }
            finally
            {
                // Runs on every exit from the third try, including the early null return and both
                // catch blocks, so the reader is disposed once there.
                if (recordReader != null)
                {
                    recordReader.Dispose();
                }
            }
        }
        #endregion
    }
}
