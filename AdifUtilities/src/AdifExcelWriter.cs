using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace AdifUtilities
{
    /// <summary>
    /// Write packets that comply with the Amateur Data Interchange Format (ADIF) to an Excel spreadsheet.
    /// </summary>
    class AdifExcelWriter: AdifWriter, IDisposable

    {
        /// <summary>
        /// Passed for optional COM parameters so Excel applies its own defaults.
        /// </summary>
        private static readonly object missing = System.Type.Missing;   // Useful for things like adding worksheets, etc

        /// <summary>
        /// The next zero-based column to assign, which is also the number of distinct fields seen
        /// so far.
        /// </summary>
        private int fieldHeaderPosition;
        private Dictionary<string, int> fieldHeaderList;
        private List<object> recordBuffer;
        /// <summary>
        /// The index in this list equals the field's column position.
        /// </summary>
        private List<string> originalHeaderNameList = new List<string>(256);
        private string outFileName;

        private List<int> fieldDateColumnPositions = new List<int>(256);
        private List<int> fieldTimeColumnPositions = new List<int>(256);
        private List<int> fieldNumberColumnPositions = new List<int>(256);

        private Excel.Application excelApp = null;
        private Excel.Workbook excelWorkbook = null;
        private Excel.Worksheet excelWorksheet = null;

        // To preserve settings
        private int preserveSheetsInNewWorkbook = 0;
        /// <summary>
        /// A placeholder until the constructor reads the real setting.
        /// </summary>
        private Excel.XlCalculation preserveCalculation = (Excel.XlCalculation)0;
        private bool preserveCalculateBeforeSave = false;
        private bool preserveScreenUpdating = false;
        private bool preserveNumberAsText = false;
        /// <summary>
        /// Buffered rows are written to rowNumber + 1, because row 1 holds the headers.
        /// </summary>
        private int rowNumber = 1;
        /// <summary>
        /// Set once any header field is buffered, so DoStartBody leaves row 2 to the header fields.
        /// </summary>
        private bool writtenAtLeastOneHeaderField = false;


        // Track whether Dispose has been called.
        private bool disposed = false;

        /// <summary>
        /// The kind of data passed to DoWriteFieldFlc().
        /// </summary>
        protected enum WriterDataType
        {
            stringType = 0,
            intType = 1,
            doubleType = 2,
            dateType = 3,
            timeType = 4,
        }

        /// <summary>
        /// Construct an instance of AdifExcelWriter that will write to the specified file.
        /// </summary>
        /// <param name="fileName">The name of the Excel spreadsheet file to be written.</param>
        /// <exception cref="AdifWriterException">thrown if an error occurs while accessing the spreadsheet file.</exception>
        protected internal AdifExcelWriter(string fileName)
        {
            try
            {
                outFileName = fileName;

                fieldHeaderList = new Dictionary<string, int>(128);
                recordBuffer = new List<object>(256);

                // Any failure from here on quits this Excel instance through CloseExcel before the
                // exception is wrapped and rethrown.
                excelApp = new Excel.ApplicationClass();

                // Save the sheets in a new workbook setting
                preserveSheetsInNewWorkbook = excelApp.SheetsInNewWorkbook;
                // Set sheets in new workbook to 1 since we only need to 
                //  process one worksheet for now.
                excelApp.SheetsInNewWorkbook = 1;
                // Open a new workbook
                excelWorkbook = excelApp.Workbooks.Add(missing);
                // Make the worksheet the first one
                excelWorksheet = (Excel.Worksheet)excelWorkbook.Worksheets[1];

                // Save current calcualation and calculate before save 
                //  settings (reset in Dispose()) in case they are changed. 
                preserveCalculation = excelApp.Calculation;
                // Manual calculation, together with screen updating switched off below, avoids
                // recalculating and redrawing on every row written. CloseExcel restores the saved
                // values.
                excelApp.Calculation = Excel.XlCalculation.xlCalculationManual;

                preserveCalculateBeforeSave = excelApp.CalculateBeforeSave;
                excelApp.CalculateBeforeSave = false;

                preserveScreenUpdating = excelApp.ScreenUpdating;
                excelApp.ScreenUpdating = false;

                preserveNumberAsText = excelApp.ErrorCheckingOptions.NumberAsText;
                // Every cell is set to text format below, so numbers entered as text would
                // otherwise be flagged by this error check. CloseExcel puts the saved value back.
                excelApp.ErrorCheckingOptions.NumberAsText = false;

                // Set all cells to the format "Text" to preserve
                //  leading zeros
                excelWorksheet.Cells.NumberFormat = "@";
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // Shut down Excel just in case
                CloseExcel(true);

                // Excel is shut down before rethrowing, so a failed construction leaves no running
                // instance behind.
                throw new AdifWriterException("AdifExcelWriter: " + e.Message + "\r\n" + e.Source, e);
            }
            catch (Exception e)
            {
                // Shut down Excel just in case
                CloseExcel(true);

                throw new AdifWriterException("AdifExcelWriter: " + e.Message + "\r\n" + e.Source, e);
            }
        }

        // Must override Flush(),
        //  but Flush() has no purpose for Excel, so just return. 
        /// <summary>
        /// Flush any pending output (no-op).
        /// </summary>
        public override void Flush()
        {
            return;
        }

        // Must override WriteComment(),
        //  but ADIF comments have no equivalent in spreadsheets, so just return
        //  (no-op). 
        /// <summary>
        /// Ignored (there is no equivalent for an ADIF comment in Excel).
        /// </summary>
        /// <param name="comment">the text of ADIF comment to be written (ignored).</param>
        public override void WriteComment(string comment)
        {
            return;
        }

        /// <summary>
        /// Write an ADIF field to Excel.
        /// </summary>
        /// <param name="name">The name of the field to be written.</param>
        /// <param name="includeLength">Ignored (field will always include length).</param>
        /// <param name="dataTypeIndicator">The data type indicator of the field to be written.</param>
        /// <param name="data">The data content of the field to be written.</param>
        /// <param name="comment">Ignored (there is no support for ADIF comments in Excel).</param>
        /// <remarks>A header row is written automatically the first time fields are written for ADIF header
        /// or ADIF record without a matching previously-written header.</remarks>
        /// <exception cref="AdifWriterException">thrown if an error occurs while writing the field.</exception>
        protected override void DoWriteField(string name, bool includeLength, string dataTypeIndicator, string data, string comment, AdifField adifField)
        {

            int headerPosition;

            // Use the lower case version for comparison purposes
            // Note: by design, field names in the header are treated as case-insensitive in this software
            string comparisonName = name.ToLowerInvariant();

            bool numberTypeFormatted = false;  // Indicates if a field was formatted as a number type for Excel
            bool dateTypeFormatted = false;    // Indicates if a field was formatted as a date type for Excel
            bool timeTypeFormatted = false;    // Indicates if a field was formatted as a time type for Excel

            object recordData;

            // Special formatting of various ADIF types
            if ((excelNativeFormat == true) && (adifField != null) && (adifField.DataType.DataType == "Date"))
            {
                try
                {
                    // Expects YYYYMMDD: characters 0-3 are the year, 4-5 the month and 6-7 the
                    // day. Shorter or non-numeric text, or an out-of-range part such as month 13,
                    // throws, and the raw text is stored instead.
                    recordData = new DateTime(
                        int.Parse(data.Substring(0, 4)),
                        int.Parse(data.Substring(4, 2)),
                        int.Parse(data.Substring(6, 2)));

                    dateTypeFormatted = true;
                }
                catch
                {
                    recordData = data;
                }
            }
            else if ((excelNativeFormat == true) && (adifField != null) && (adifField.DataType.DataType == "Time"))
            {
                try
                {
                    // Four-digit HHMM values get zero seconds so the six-character slicing below
                    // works. Shorter text throws and is kept as text.
                    if (data.Length == 4)
                    {
                        data = data + "00";
                    }

                    // Excel holds a time of day as a fraction of a day. For example, "1230" is
                    // padded to "123000", giving 12/24 + 30/1440 + 0/86400 = 0.5 + 0.0208333 =
                    // 0.5208333.
                    recordData = (
                        (double.Parse(data.Substring(0, 2)) / 24.0) +
                        (double.Parse(data.Substring(2, 2)) / 1440.0) +
                        (double.Parse(data.Substring(4, 2)) / 86400.0));

                    timeTypeFormatted = true;
                }
                catch
                {
                    recordData = data;
                }
            }
            else if ((excelNativeFormat) && (adifField != null) && (adifField.DataType.DataType == "Number"))
            {
                try
                {
                    // ADIF numbers always use a dot decimal, whatever the current culture. Text it
                    // rejects is stored unchanged as a string.
                    recordData = double.Parse(data, AdifNumberFormatInfo);

                    numberTypeFormatted = true;
                }
                catch
                {
                    recordData = data;
                }
            }
            else
            {
                // Carriage return and line feed pairs are reduced to line feeds, so a multi-line
                // value keeps single line breaks inside the cell.
                if (data.Contains("\r\n"))
                {
                    data = data.Replace("\r\n", "\n");
                }

                recordData = data;
            }

            // The lookup is case-insensitive because every key is stored in lower case.
            if (fieldHeaderList.TryGetValue(comparisonName, out headerPosition))
            {

                // Get the column position from the slot number assigned when this field was
                //  previously written

            }
            else
            {
                // Header has not been written, so assign it a column number
                headerPosition = fieldHeaderPosition++;

                // Save the lower case version name and its column 
                //  position, and the original name for use later when writing header
                fieldHeaderList.Add(comparisonName,
                    headerPosition
                    );

                // The header text comes from the first occurrence of a field only, so its letter
                // case and any type indicator are fixed by that first write. For example, "FREQ"
                // with indicator "N" gives "FREQ::N".
                originalHeaderNameList.Add(name + ((writeTypeIndicators && (String.IsNullOrEmpty(dataTypeIndicator) == false)) ? "::" + dataTypeIndicator : ""));

                // Is this a special case numeric type field?
                //  (if so, remember it so we can add this formatting to the column
                //   when saving)
                if (dateTypeFormatted == true)
                {
                    // A column's native format is decided by the first value seen for that field.
                    // If that value fell back to text, the column gets no date, time or number
                    // format, even when later values parse.
                    fieldDateColumnPositions.Add(headerPosition);
                }
                else if (timeTypeFormatted == true)
                {
                    fieldTimeColumnPositions.Add(headerPosition);
                }
                else if (numberTypeFormatted == true)
                {
                    fieldNumberColumnPositions.Add(headerPosition);
                }
            }
                        
            // If this slot has been assigned, update its contents
            if ((headerPosition) == recordBuffer.Count)
            {
                recordBuffer.Add(recordData);
            }
            else
            {
                recordBuffer[headerPosition] = recordData;
            }

            // Remember that we've written a field in this header
            if (InHeader)
            {
                writtenAtLeastOneHeaderField = true;
            }
        }

        /// <summary>
        /// Write an ADIF field with FLC format to Excel, where the data is supplied as a native type.
        /// </summary>
        /// <param name="name">The name of the field to be written.</param>
        /// <param name="includeLength">Ignored (field will always include length).</param>
        /// <param name="dataTypeIndicator">The data type indicator of the field to be written.</param>
        /// <param name="data">The string data content of the field to be written.</param>
        /// <param name="intData">The Int data content of the field to be written.</param>
        /// <param name="doubleData">The Double data content of the field to be written.</param>
        /// <param name="dateData">The DateTime data content of the field to be written.</param>
        /// <param name="timeData">The TimeSpan data content of the field to be written.</param>
        /// <param name="comment">Ignored (there is no support for ADIF comments in Excel).</param>
        /// <param name="writerDataType">Indicates which of the data parameters holds the content.</param>
        private void DoWriteFieldFlc(string name, bool includeLength, string dataTypeIndicator, string data, int intData, double doubleData, DateTime dateData, TimeSpan timeData, string comment, AdifExcelWriter.WriterDataType writerDataType)
        {
            // The case setting changes only the header text. Matching still uses the lower-case
            // form, so "Call" and "CALL" share one column.
            switch (writeFieldNamesUsingCase)
            {
                case GeneralSettings.Case.Original:
                    break;

                case GeneralSettings.Case.Lower:
                    name = name.ToLowerInvariant();
                    break;

                case GeneralSettings.Case.Upper:
                    name = name.ToUpperInvariant();
                    break;
            }

            int headerPosition;

            // Use the lower case version for comparison purposes
            string comparisonName = name.ToLowerInvariant();

            bool numberTypeFormatted = false;  // Indicates if a field was formatted as a number type for Excel
            bool dateTypeFormatted = false;    // Indicates if a field was formatted as a date type for Excel
            bool timeTypeFormatted = false;    // Indicates if a field was formatted as a time type for Excel

            object recordData;

            if (excelNativeFormat && writerDataType == AdifExcelWriter.WriterDataType.dateType)
            {
                recordData = dateData;

                dateTypeFormatted = true;
            }
            else if (excelNativeFormat && writerDataType == AdifExcelWriter.WriterDataType.timeType)
            {
                try
                {
                    // Only hours, minutes and seconds are carried over; whole days and fractions
                    // of a second are dropped. Negative components make the constructor throw, and
                    // the string data is used instead.
                    recordData = new DateTime(1, 1, 1, timeData.Hours, timeData.Minutes, timeData.Seconds);

                    timeTypeFormatted = true;
                }
                catch
                {
                    recordData = data;
                }
            }
            else if (excelNativeFormat && writerDataType == AdifExcelWriter.WriterDataType.intType)
            {
                recordData = intData;

                numberTypeFormatted = true;
            }
            else if (excelNativeFormat && writerDataType == AdifExcelWriter.WriterDataType.doubleType)
            {
                recordData = doubleData;

                numberTypeFormatted = true;
            }
            else
            {
                if (data.Contains("\r\n"))
                {
                    data = data.Replace("\r\n", "\n");
                }

                recordData = data;
            }

            if (!fieldHeaderList.TryGetValue(comparisonName, out headerPosition))
            {
                // Header has not been written, so assign it a column number
                headerPosition = fieldHeaderPosition++;

                fieldHeaderList.Add(comparisonName, headerPosition);

                originalHeaderNameList.Add(name + ((writeTypeIndicators && (String.IsNullOrEmpty(dataTypeIndicator) == false)) ? "::" + dataTypeIndicator : ""));

                // Remember special formatting so it can be applied to the column when saving
                if (dateTypeFormatted)
                {
                    fieldDateColumnPositions.Add(headerPosition);
                }
                else if (timeTypeFormatted)
                {
                    fieldTimeColumnPositions.Add(headerPosition);
                }
                else if (numberTypeFormatted)
                {
                    fieldNumberColumnPositions.Add(headerPosition);
                }
            }

            // A new position always equals the buffer's count, so it is appended. A known one is
            // overwritten in place.
            if (headerPosition == recordBuffer.Count)
            {
                recordBuffer.Add(recordData);
            }
            else
            {
                recordBuffer[headerPosition] = recordData;
            }

            if (InHeader)
            {
                writtenAtLeastOneHeaderField = true;
            }
        }

        /// <summary>
        /// Write an ADIF field (with FLC format), where the field is an Int (integer), to the spreadsheet.
        /// </summary>
        /// <param name="name">The name of the field to be written.</param>
        /// <param name="data">The Int data content, as an Int,  of the field to be written.</param>
        /// <exception cref="AdifWriterException">thrown if an error occurs while writing the field.</exception>
        public override void WriteFieldFlc(string name, int data)
        {
            // The int value goes in as ADIF text, used when native types are off, and as an int.
            // The other data arguments are placeholders that DoWriteFieldFlc ignores for this type.
            DoWriteFieldFlc(
                name,
                true,                   // FLC always includes length
                string.Empty,           // No type indicators with FLC
                data.ToString(AdifNumberFormatInfo),    // String data, used when not writing native types
                data,                   // Int data
                0,                      // No double data
                System.DateTime.MinValue,        // No date data
                System.TimeSpan.MinValue,        // No time data
                string.Empty,           // No comment
                AdifExcelWriter.WriterDataType.intType  // Int
                );
        }

        /// <summary>
        /// Write an ADIF field with FLC format, where the field is a Double (floating point), to the spreadsheet.
        /// </summary>
        /// <param name="name">The name of the field to be written.</param>
        /// <param name="data">The Double data content, as a Double,  of the field to be written.</param>
        /// <exception cref="AdifWriterException">thrown if an error occurs while writing the field.</exception>
        public override void WriteFieldFlc(string name, double data)
        {
            // The double value goes in as ADIF text and as a double. The other data arguments are
            // ignored for this type.
            DoWriteFieldFlc(
                name,
                true,                   // FLC always includes length
                string.Empty,           // No type indicators with FLC
                data.ToString("0.#########", AdifNumberFormatInfo),    // String data, used when not writing native types
                0,                      // No Int data
                data,                   // Double data
                System.DateTime.MinValue,        // No date data
                System.TimeSpan.MinValue,        // No time data
                string.Empty,           // No comment
                AdifExcelWriter.WriterDataType.doubleType   // Double
                );
        }

        /// <summary>
        /// Write an ADIF field with FLC format, where the field is a DateTime, to the spreadsheet.
        /// </summary>
        /// <param name="name">The name of the field to be written.</param>
        /// <param name="data">The DateTime data content, as a DateTime,  of the field to be written.</param>
        /// <exception cref="AdifWriterException">thrown if an error occurs while writing the field.</exception>
        public override void WriteFieldFlc(string name, DateTime data)
        {
            // The DateTime value goes in as ADIF text and as a DateTime.
            DoWriteFieldFlc(
                name,
                true,                   // FLC always includes length
                string.Empty,           // No type indicators with FLC
                data.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture),    // String data, used when not writing native types
                0,                      // No Int data
                0,                      // No Double data
                data,                   // Date data
                System.TimeSpan.MinValue,        // No time data
                string.Empty,           // No comment
                AdifExcelWriter.WriterDataType.dateType     // Date
                );
        }

        /// <summary>
        /// Write an ADIF field with FLC format, where the field is a TimeSpan, to the spreadsheet.
        /// </summary>
        /// <param name="name">The name of the field to be written.</param>
        /// <param name="data">The TimeSpan data content, as a TimeSpan,  of the field to be written.</param>
        /// <exception cref="AdifWriterException">thrown if an error occurs while writing the field.</exception>
        public override void WriteFieldFlc(string name, TimeSpan data)
        {
            // The TimeSpan value goes in as ADIF text and as a TimeSpan. Its days and milliseconds
            // are not written.
            DoWriteFieldFlc(
                name,
                true,                   // FLC always includes length
                string.Empty,           // No type indicators with FLC
                (DateTime.Now.Date + data).ToString("HHmmss"),    // String data, used when not writing native types
                0,                      // No Int data
                0,                      // No Double data
                System.DateTime.MinValue,        // No date data
                data,                   // Time data
                string.Empty,           // No comment
                AdifExcelWriter.WriterDataType.timeType     // Time
                );
        }

        /// <summary>
        /// Prepare to write an ADIF record to the spreadsheet by initializing variables.
        /// </summary>
        protected override void DoStartBody()
        {
            // The body starts a row further down only when ADIF header fields have taken row 2.
            if (writtenAtLeastOneHeaderField)
            {
                rowNumber++;
            }
        }

        private void writeEndOfHeaderOrRecord()
        {
            if (recordBuffer.Count > 0)
            {
                // Row 1 is kept for the field-name headers that DoClose writes, so each buffered
                // row goes one row below rowNumber. When the ADIF header has fields, they land on
                // row 2 and the first record on row 3. Otherwise the first record lands on row 2.
                Excel.Range rowRange = (Excel.Range)excelWorksheet.Cells[rowNumber + 1, 1];
                rowRange = rowRange.get_Resize(1, recordBuffer.Count);
  
                rowRange.Value2 = recordBuffer.ToArray();

                for (int i = 0; i < recordBuffer.Count; i++)
                {
                    // Slots are blanked rather than removed so every field keeps its column. A
                    // field missing from the next record leaves an empty cell instead of shifting
                    // later values left.
                    recordBuffer[i] = "";
                }
            }
        }

        /// <summary>
        /// Complete writing ADIF header by writing any trailing data.
        /// </summary>
        /// <param name="data">The text to be written after the last field of the ADIF record
        /// but before the end of header indicator.</param>
        /// <param name="comment">Ignored (there is no support for ADIF comments in Excel).</param>
        /// <exception cref="AdifWriterException">thrown if an error occurs while writing the trailing data.</exception>
        protected override void DoWriteHeaderEnd(string data, string comment)
        {
            writeEndOfHeaderOrRecord();

            // Reset so that DoStartBody's increment puts the first record one row below the
            // header-field row: 1 + 1 = 2, written at row 3.
            rowNumber = 1;
        }

        /// <summary>
        /// Complete writing ADIF record by writing any trailing data.
        /// </summary>
        /// <param name="data">The text to be written after the last field of the ADIF record
        /// but before the end of record indicator.</param>
        /// <param name="comment">Ignored (there is no support for ADIF comments in Excel).</param>
        /// <exception cref="AdifWriterException">thrown if an error occurs while writing the trailing data.</exception>
        protected override void DoWriteRecordEnd(string data, string comment)
        {
            writeEndOfHeaderOrRecord();

            rowNumber++;
        }

        /// <summary>
        /// Complete writing ADIF output by writing the header row, formatting the columns and saving the spreadsheet.
        /// </summary>
        /// <exception cref="AdifWriterException">thrown if an error occurs while saving the spreadsheet.</exception>
        protected override void DoClose()
        {

            // First, write the header row
            Excel.Range headerRange = (Excel.Range)excelWorksheet.Cells[1, 1];

            // The header row is written last because the full set of columns is known only after
            // every header and record has been seen. There is one name per column, in position
            // order.
            headerRange = headerRange.get_Resize(1, originalHeaderNameList.Count);

            headerRange.Value2 = originalHeaderNameList.ToArray();

            // Properly format the header row
            // Top row is bold
            headerRange = excelWorksheet.get_Range("A1", missing);
            headerRange = headerRange.EntireRow;
            headerRange.Font.Bold = true;
            // Autofit columns
            excelWorksheet.Cells.Columns.AutoFit();
            // Freeze header
            headerRange = excelWorksheet.get_Range("A2", missing);
            // FreezePanes freezes the rows above the active cell, so selecting A2 keeps row 1 in
            // view while scrolling.
            headerRange.Select();
            // This needs an active window, which exists once the workbook has been added.
            excelApp.ActiveWindow.FreezePanes = true;

            headerRange = null;

            foreach (int position in fieldDateColumnPositions)
            {
                // Stored positions are zero-based, while Excel columns start at 1.
                headerRange = (Excel.Range)excelWorksheet.Cells[1, position+1];
                headerRange = headerRange.EntireColumn;
                // Applied to the whole column, so it also covers the header cell in row 1.
                headerRange.NumberFormat = "yyyy/mm/dd";
            }

            foreach (int position in fieldTimeColumnPositions)
            {
                headerRange = (Excel.Range)excelWorksheet.Cells[1, position + 1];
                headerRange = headerRange.EntireColumn;
                headerRange.NumberFormat = "hh:mm:ss";
            }

            foreach (int position in fieldNumberColumnPositions)
            {
                headerRange = (Excel.Range)excelWorksheet.Cells[1, position + 1];
                headerRange = headerRange.EntireColumn;
                // "General" overrides the sheet-wide text format, so parsed numbers display as
                // numbers.
                headerRange.NumberFormat = "General";
            }

            // Save spreadsheet
            try
            {

                // This suppresses Excel's prompts, including the one shown when SaveAs would
                // replace an existing file.
                excelApp.DisplayAlerts = false;

                excelWorkbook.SaveAs(
                    outFileName,
                    missing,                                   //object fileFormat,
                    missing,                                   //object password,
                    missing,                                   //object writeResPassword,
                    missing,                                   //object readOnlyRecommended,
                    missing,                                   //object createBackup,
                    Excel.XlSaveAsAccessMode.xlNoChange,       //Excel.XlSaveAsAccessMode accessMode,
                    missing,                                   //object conflictResolution,
                    missing,                                   //object addToMru,
                    missing,                                   //object textCodePage,
                    missing,                                   //object textVisualLayout,
                    missing);                                  //object local

                // Close the workbook
                CloseExcel(true);
            }
            catch (Exception e)
            {
                throw new AdifWriterException("AdifExcelWriter.DoClose: " + e.Message, e);
            }
        }

        /// <summary>
        /// Closes the workbook, quits Excel, and restores any preserved settings.
        /// </summary>
        /// <param name="garbageCollect">if true, call the garbage collector in attempt to release Excel COM object memory</param>
        private void CloseExcel(bool garbageCollect)
        {
            try
            {
                if (excelApp != null)
                {
                    // Settings are restored only when the constructor got as far as the worksheet.
                    // Otherwise not all of the saved values have been read yet.
                    if (excelWorksheet != null)
                    {
                        excelApp.SheetsInNewWorkbook = preserveSheetsInNewWorkbook;

                        excelApp.Calculation = preserveCalculation;

                        excelApp.CalculateBeforeSave = preserveCalculateBeforeSave;

                        excelApp.ScreenUpdating = preserveScreenUpdating;

                        excelApp.ErrorCheckingOptions.NumberAsText = preserveNumberAsText;

                        // Nulling these fields makes a later call skip this block, so a Dispose
                        // after DoClose does not touch Excel again.
                        excelWorksheet = null;
                        // In DoClose the workbook has already been written by SaveAs. On the
                        // constructor's failure path there is nothing to keep.
                        excelWorkbook.Close(false, missing, missing);   // Don't save
                        excelWorkbook = null;

                    }

                    excelApp.Quit();
                    // With excelApp null, any further CloseExcel call does nothing but the
                    // optional collection.
                    excelApp = null;
                }
            }
            catch
            {
                // Offending object cannot be freed hint (from documentation sample)
            }
            finally
            {
                // Attempt to free any memory held by Excel COM objects.
                if (garbageCollect == true)
                {
                    // Collecting lets unreachable wrappers release the COM references they still
                    // hold on Excel objects.
                    GC.Collect();
                }
            }

        }

        // Implement IDisposable. 
        // Do not make this method virtual. 
        //  A derived class should not be able to override this method.
        /// <summary>
        /// Close the Excel spreadsheet file by Disposing the workbook, Quitting Excel, and releasing all memory.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }


        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects. Only unmanaged resources can be disposed.
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {

                    // Dispose of managed resources.

                    CloseExcel(false);
                }
            }
            // Marked as disposed on the finalizer path as well, where Excel is deliberately not
            // touched.
            disposed = true;
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method 
        // does not get called.
        /// <summary>
        /// Finalizer for AdifExcelWriter (expected to be called already after Dispose()).
        /// </summary>
        ~AdifExcelWriter()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }
    }
}
