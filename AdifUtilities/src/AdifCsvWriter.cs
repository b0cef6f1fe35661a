using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace AdifUtilities
{
    /// <summary>
    /// A class for writing ADIF data to a CSV file.
    /// 
    /// This version buffers up the output until close() time because
    /// the header information is not available until the data has been
    /// written and because two different formats are allowed - simple and
    /// "Excel".
    /// 
    /// With the "Excel" format it is important that the tool recognize how
    /// "Excel" thinks about data because the csv we produce will be opened in "Excel".
    /// 
    /// The way I can best describe it is that if "Excel" sees data that LOOKS like a number
    /// then the resulting cell is a number format cell rather than a general format cell.
    /// 
    /// Other application programs can get tricked as well if the data values hold their "real"
    /// format equivalents. For example QSL Sorting Assistant will then sort by date rather than 
    /// as a string - "2010/10/10" versus "2010/9/9".
    /// </summary>
    internal class AdifCsvWriter : AdifWriter
    {
        /// <summary>
        /// A private enum to indicate the native data type of a field's value
        /// </summary>
        protected enum WriterDataType
        {
            stringType,
            intType,
            doubleType,
            dateType,
            timeType
        }

        // A private dictionary of field names and positions recorded so far in the output CSV
        private Dictionary<string, int> fieldHeaderList;

        // An internal variable to keep track of where the next new field goes in the output
        private int newFieldHeaderPosition;

        // A private list of data values recorded so far in the current record
        private List<string> recordBuffer;

        // A list of the original field names in their original order (case is important)
        private List<string> originalHeaderNameList = new List<string>(256);

        // The output TextWriter.
        private TextWriter outWriter;

        // A secondary TextWriter for in memory data.
        private TextWriter tmpWriter;

        // The file path to the secondary output file.
        private string tmpFilePath;

        // The current record being written
        private StringBuilder record = new StringBuilder(1024);

        /// <summary>
        /// Constructs an AdifCsvWriter( genuinely internal constructor).
        /// </summary>
        /// <param name="writer">The TextWriter containing the CSV.</param>
        /// <seealso cref="AdifUtilities.AdifReaderWriter"/>
        /// <seealso cref="AdifUtilities.AdifWriter"/>
        protected internal AdifCsvWriter(TextWriter writer)
        {
            // Rows go to a temporary file first, because the heading row depends on every field
            // name seen, and it is known only at close.
            outWriter = writer;
            fieldHeaderList = new Dictionary<string, int>(128);
            recordBuffer = new List<string>(1024);
            tmpFilePath = Path.GetTempFileName();
            // The temporary file uses the output encoding and is read back with that same
            // encoding.
            tmpWriter = new StreamWriter(tmpFilePath, false, writer.Encoding);
        }

        /// <summary>
        /// Flushes the output buffer to the file, or as necessary according
        /// to the implementation of the AdifTextWriter.
        /// </summary>
        public override void Flush()
        {
        }

        /// <summary>
        /// Starts the body by deferring to the base implementation.
        /// </summary>
        protected override void DoStartBody()
        {
            base.DoStartBody();
        }

        /// <summary>
        /// Writes a comment in the output ADIF.
        /// </summary>
        /// <param name="comment">The (ADIF 3.1.0) comment text.</param>
        public override void WriteComment(string comment)
        {
        }

        /// <summary>
        /// Performs the work of writing an ADIF field to the Buffer.
        /// 
        /// The Buffer has two separate purposes. First, it can hold the current record
        /// where the index of where the data sits in the buffer is based on the order of
        /// other fields written out in the current record. Second, the fields order in
        /// the current record determine the order of columns in the output, so we also
        /// keep track of the field names and data positions in the buffer.
        /// </summary>
        /// <param name="name">The field name.</param>
        /// <param name="includeLength">Whether the length is to be included in the ADIF output.</param>
        /// <param name="dataTypeIndicator">The data type indicator (an element of AdifDataType.AdifDataTypes).</param>
        /// <param name="data">The field data.</param>
        /// <param name="comment">The (ADIF 3.1.0) comment.</param>
        /// <param name="adifField">The corresponding field object from the Rules.</param>
        protected override void DoWriteField(string name, bool includeLength, string dataTypeIndicator, string data, string comment, AdifField adifField)
        {
            int index;
            string keyLC = name.ToLowerInvariant();
            int oldIndex;
            // Field names are matched without regard to case; the first spelling seen (plus any
            // ::type suffix) becomes the column heading.
            if (fieldHeaderList.TryGetValue(keyLC, out oldIndex)) // O(1)
            {
                // This field name has been seen before.
                index = oldIndex;
            }
            else
            {
                // This is a new field name.
                index = newFieldHeaderPosition++;
                fieldHeaderList.Add(keyLC, index); // O(1)
                // For example name FREQ with indicator N gives the heading FREQ::N when type
                // indicators are being written.
                originalHeaderNameList.Add(name + (writeTypeIndicators && !string.IsNullOrEmpty(dataTypeIndicator) ? "::" + dataTypeIndicator : ""));
            }

            // We have to account for new purposely empty cells for columns we've never seen.
            // That means we always want to wipe out the record entry.
            if (index == recordBuffer.Count)
                recordBuffer.Add(formatCell(data));
            else
                recordBuffer[index] = formatCell(data);
        }

        /// <summary>
        /// Performs the work of writing an ADIF field to the Buffer.
        /// 
        /// The Buffer has two separate purposes. First, it can hold the current record
        /// where the index of where the data sits in the buffer is based on the order of
        /// other fields written out in the current record. Second, the fields order in
        /// the current record determine the order of columns in the output, so we also
        /// keep track of the field names and data positions in the buffer.
        /// </summary>
        /// <param name="name">The field name.</param>
        /// <param name="includeLength">Whether the length is to be included in the ADIF output.</param>
        /// <param name="dataTypeIndicator">The data type indicator (an element of AdifDataType.AdifDataTypes).</param>
        /// <param name="data">The field data.</param>
        /// <param name="intData">The field data value in its native type.</param>
        /// <param name="doubleData">The field data value in its native type.</param>
        /// <param name="dateData">The field data value in its native type.</param>
        /// <param name="timeData">The field data value in its native type.</param>
        /// <param name="comment">The optional ADIF 3.1.0 comment.</param>
        /// <param name="writerDataType">The native type for the field's value.</param>
        private void DoWriteFieldFlc(
            string name, bool includeLength,
            string dataTypeIndicator,
            string data,
            int intData,
            double doubleData,
            DateTime dateData,
            TimeSpan timeData,
            string comment,
            WriterDataType writerDataType)
        {
            // The case setting here changes the heading text; column matching still ignores case.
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

            switch (writerDataType)
            {
                case WriterDataType.intType:
                    data = intData.ToString(AdifNumberFormatInfo);
                    break;
                case WriterDataType.doubleType:
                    // Up to nine decimals, with trailing zeros dropped: 14.07 stays 14.07 and 7.0
                    // becomes 7.
                    data = doubleData.ToString("0.#########", AdifNumberFormatInfo);
                    break;
                case WriterDataType.dateType:
                    // A slash date such as 2012/10/22 is the form the CSV reader turns back into
                    // 20121022.
                    data = dateData.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case WriterDataType.timeType:
                    DateTime tempDT = DateTime.Now;
                    // Only the time of day is used; a TimeSpan of a day or more rolls over, for
                    // example 25 hours prints as 01:00:00.
                    tempDT = tempDT.Date + timeData;
                    data = tempDT.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case WriterDataType.stringType:
                    // Use data as given.
                    break;
            }

            int index;
            string keyLC = name.ToLowerInvariant();
            int oldIndex;
            if (fieldHeaderList.TryGetValue(keyLC, out oldIndex)) // O(1)
            {
                // This field name has been seen before.
                index = oldIndex;
            }
            else
            {
                // This is a new field name.
                index = newFieldHeaderPosition++;
                fieldHeaderList.Add(keyLC, index); // O(1)
                originalHeaderNameList.Add(name + (writeTypeIndicators && !string.IsNullOrEmpty(dataTypeIndicator) ? "::" + dataTypeIndicator : ""));
            }

            // We have to account for new purposely empty cells for columns we've never seen.
            // That means we always want to wipe out the record entry.
            if (index == recordBuffer.Count)
                recordBuffer.Add(formatCell(data));
            else
                recordBuffer[index] = formatCell(data);
        }

        /// <summary>
        /// Performs the work of writing an ADIF field.
        /// </summary>
        /// <param name="name">The field name.</param>
        /// <param name="data">The field data value in its native type.</param>
        public override void WriteFieldFlc(string name, int data)
        {
            // The null data is replaced in DoWriteFieldFlc from the typed argument before it is
            // formatted.
            DoWriteFieldFlc(name, true, string.Empty, null,
                    data, 0F, DateTime.MinValue, TimeSpan.MinValue,
                    string.Empty, WriterDataType.intType);
        }

        /// <summary>
        /// Performs the work of writing an ADIF field.
        /// </summary>
        /// <param name="name">The field name.</param>
        /// <param name="data">The field data value in its native type.</param>
        public override void WriteFieldFlc(string name, double data)
        {
            DoWriteFieldFlc(name, true, string.Empty, null,
                    0, data, DateTime.MinValue, TimeSpan.MinValue,
                    string.Empty, WriterDataType.doubleType);
        }

        /// <summary>
        /// Performs the work of writing an ADIF field.
        /// </summary>
        /// <param name="name">The field name.</param>
        /// <param name="data">The field data value in its native type.</param>
        public override void WriteFieldFlc(string name, DateTime data)
        {
            DoWriteFieldFlc(name, true, string.Empty, null,
                    0, 0F, data, TimeSpan.MinValue,
                    string.Empty, WriterDataType.dateType);
        }

        /// <summary>
        /// Performs the work of writing an ADIF field.
        /// </summary>
        /// <param name="name">The field name.</param>
        /// <param name="data">The field data value in its native type.</param>
        public override void WriteFieldFlc(string name, TimeSpan data)
        {
            DoWriteFieldFlc(name, true, string.Empty, null,
                    0, 0F, DateTime.MinValue, data,
                    string.Empty, WriterDataType.timeType);
        }

        /// <summary>
        /// A private method to format the given cell value appropriately
        /// according to the ADIF options in play.
        /// The output is surrounded by quotes and special characters are quoted.
        /// </summary>
        /// <param name="data">The data value for the cell.</param>
        /// <returns>A string containing the formatted cell, including the quotes.</returns>
        private string formatCell(string data)
        {
            string cell;
            if (csvExcelFormat)
            {
                double discardDoubleValue;
                // Number-like cells get a leading =, giving ="14.074", so a spreadsheet keeps them
                // as text; the reader drops the =. Embedded quotes are doubled, and CRLF becomes
                // LF.
                cell = (AdifDataType.TryParseNumber(data, out discardDoubleValue) ? "=" : "") + "\"" + data.Replace("\r\n", "\n").Replace("\"", "\"\"") + "\"";
            }
            else
            {
                if (csvEmbedCarriageReturns)
                    cell = "\"" + data.Replace("\r\n", "\n").Replace("\"", "\"\"") + "\"";
                else
                    cell = "\"" + data.Replace("\r\n", " ").Replace("\"", "\"\"") + "\"";
            }
            return cell;
        }

        /// <summary>
        /// Performs the work of writing the header-end indicator.
        /// </summary>
        /// <param name="data">The data after the header-end indicator (usually comment text).</param>
        /// <param name="comment">The optional (ADIF 3.1.0) comment for the header-end indicator.</param>
        protected override void DoWriteHeaderEnd(string data, string comment)
        {
            writeEndOfHeaderOrRecord();
        }

        /// <summary>
        /// Performs the work of writing the record-end indicator.
        /// </summary>
        /// <param name="data">The data after the record-end indicator (usually comment text).</param>
        /// <param name="comment">The optional (ADIF 3.1.0) comment for the record-end indicator.</param>
        protected override void DoWriteRecordEnd(string data, string comment)
        {
            writeEndOfHeaderOrRecord();
        }

        /// <summary>
        /// A private method to take actions necessary to close off
        /// the CSV structure.
        /// </summary>
        private void writeEndOfHeaderOrRecord()
        {
            record.Length = 0;
            // A header or record with no fields writes no row. The header's values share the same
            // columns as the records.
            if (recordBuffer.Count > 0)
            {
                for (int i = 0; i < recordBuffer.Count; ++i)
                {
                    record.Append(recordBuffer[i]);
                    if (i < recordBuffer.Count - 1)
                        record.Append(",");
                }
                // This is the CRLF as per the RFC.
                record.Append("\r\n");
                tmpWriter.Write(record.ToString());

                // We have to wipe the record entry OR just use Clear() which wipes out the entire
                // list of fields we've seen and worked so hard to build up.
                for (int i = 0; i < recordBuffer.Count; ++i)
                    recordBuffer[i] = "";
            }
        }

        /// <summary>
        /// A private method to take actions necessary to close off
        /// the CSV structure.
        /// </summary>
        protected override void DoClose()
        {
            // The temporary file must be closed before it is reopened for reading.
            tmpWriter.Close();
            TextReader reader = new StreamReader(tmpFilePath, outWriter.Encoding);
            int count = 0;
            record.Length = 0;
            foreach (string s in originalHeaderNameList)
            {
                record.Append(formatCell(s));
                // Separators follow the buffer length, not the heading count; the two match
                // because every new column is added to both.
                if (count++ < recordBuffer.Count - 1)
                    record.Append(",");
            }

            // This is the CRLF as per the RFC.
            record.Append("\r\n");
            outWriter.Write(record.ToString());
            char[] buffer = new char[2048];
            int charCount = 0;
            do
            {
                charCount = reader.ReadBlock(buffer, 0, 2048);
                if (charCount > 0)
                    outWriter.Write(buffer, 0, charCount);
            } while (charCount > 0);
            // The output is closed before the temporary file is deleted; if deletion fails it is
            // only logged, and the file stays behind.
            outWriter.Close();
            reader.Close();
            try
            {
                File.Delete(tmpFilePath);
            }
            catch
            {
                System.Diagnostics.Debug.WriteLine("Unable to delete file " + tmpFilePath);
            }
        }
    }
}
