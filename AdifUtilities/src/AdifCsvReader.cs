using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace AdifUtilities
{
    /// <summary>
    /// A class for reading ADIF data from a CSV file.
    /// </summary>
    /// 
    internal class AdifCsvReader : AdifReader
    {
        /// <summary>
        /// A structure to hold information about a field.
        /// </summary>
        private struct fieldInfo
        {
            /// <summary>
            /// The field name as lower case.
            /// </summary>
            public string fieldNameLC;
            /// <summary>
            /// The field name as originally found.
            /// </summary>
            public string fieldNameOriginal;
            /// <summary>
            /// The ADIF 3 data type indicator on the field.
            /// </summary>
            public string typeIndicator;
        }

        // The StreamReader containing the CSV.
        private StreamReader inReader;
        // An indicator that the stream has been read to the end.
        private bool internalEof = false;
        // A StringBuilder for building fields.
        private StringBuilder fieldBuilder = new StringBuilder(256);
        // A list of field names. Is also used for a row of cells.
        private List<fieldInfo> fieldNameList = new List<fieldInfo>(256);
        // A list of cells in a row.
        private List<string> rowList = new List<string>(256);
        // A list of the positions within the line for a row of cells.
        private List<int> charPositionList = new List<int>(256);
        // A buffer containing the most recently read line.
        private string lineBuffer = null;
        // The index of the current column (cell)
        private int currentColumnIndex = 0;
        // A private flag to indicate whether the EOR or EOH is still pending.
        private bool pendingEohEor = false;

        /// <summary>
        /// Constructs an AdifCsvReader (genuinely internal constructor).
        /// </summary>
        /// <param name="version">The string containing the ADIF version number.</param>
        /// <param name="rules">The AdifRules in force.</param>
        /// <param name="errorHandler">A delegate containing an error handler.</param>
        /// <param name="reader">The StreamReader containing the CSV.</param>
        /// <seealso cref="AdifUtilities.AdifReaderWriter"/>
        /// <seealso cref="AdifUtilities.AdifReader"/>
        protected internal AdifCsvReader(string version, AdifRules rules, ErrorHandlerDelegate errorHandler, StreamReader reader)
            : base(version, rules, errorHandler)
        {
            // The whole first line is taken as column names, and the second line as the first row
            // of data, before any call to ReadField.
            inReader = reader;
            // Needs a seekable stream, since BaseStream.Length throws otherwise.
            sizeVar = reader.BaseStream.Length;

            // Read the first line of the file. This time, we populate the
            // fieldNameList from the top line (first row) of the CSV.
            // Also, the first row might have type indicators for each field,
            // so we gather the type indicators too if there are any.
            readLineIntoCells(rowList);
            foreach (string cell in rowList)
            {
                fieldInfo fInfo = new fieldInfo();
                
                // An empty heading cell becomes the column name _ignore, keeping later columns
                // lined up with their names.
                if (cell == null)
                {
                    fInfo.fieldNameLC = "_ignore";
                    fInfo.fieldNameOriginal = fInfo.fieldNameLC;
                    fInfo.typeIndicator = string.Empty;
                }
                else
                {
                    // A heading such as FREQ::N splits on the colon into FREQ, an empty part and
                    // N, so the type indicator is the third part.
                    string[] splitString = cell.Split(AdifReader.colonSplitter);
                    fInfo.fieldNameLC = splitString[0].ToLowerInvariant();
                    fInfo.fieldNameOriginal = splitString[0];
                    fInfo.typeIndicator = readTypeIndicators && splitString.Length > 2 ? splitString[2] : "";
                }
                fieldNameList.Add(fInfo);
            }

            // Read the first line of actual data. This will be a header and needs to be positioned
            // in the first cell of data. To do that, we need to drop empty cells, recording the
            // positions as we do so.
            // Also, we need to work out whether we're in header or data, based on whether this
            // first row contains left field names which are header-only or not.
            // Moves to the first non-empty cell of the first data row so ReadField starts on real
            // data; blank lines are skipped.
            do
            {
                readLineIntoCells(rowList);
            } while (!skipToNoneBlankCell() && !internalEof);
            inHeader = false;
            int rowOffset = 0;
            // The first non-empty cell with a known field name decides the starting mode: a
            // header-only field means the first row is a header.
            foreach (string cell in rowList)
            {
                if (rowOffset >= fieldNameList.Count)
                    break;
                if (cell != null && cell.Trim().Length > 0)
                {
                    // Indexed by cell position; cells beyond the heading row are not examined.
                    string fieldName = fieldNameList[rowOffset].fieldNameLC;
                    AdifField fieldInformation = rules.GetField(fieldName, "", "");
                    if (fieldInformation != null)
                    {
                        inHeader = fieldInformation.HeaderOnly;
                        break;
                    }
                }
                ++rowOffset;
            }
            headerPresent = inHeader;
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public override void Close()
        {
            inReader.Close();
        }

        /// <summary>
        /// Reads any optional comment at the start of the HEADER.
        /// </summary>
        /// <param name="comment">The out parameter which will receive any comment found.</param>
        /// <returns>Returns true, if the start of the ADIF data was found, or,
        /// false if no data was found and it is safe to end.</returns>
        public override bool ReadHeaderStartComment(out string comment)
        {
            comment = "";
            // Returns false only when the input ran out before any data cell was found.
            return (!internalEof || rowList.Count > 0);
        }

        /// <summary>
        /// Reads the next ADIF field from the CSV stream.
        /// </summary>
        /// <param name="theField">An out parameter which is an AdifField.</param>
        /// <returns>Returns the Field.TagType value indicating whether the
        /// returned field was data, EOH, EOR or end of input.</returns>
        public override Field.TagType ReadField(out Field theField)
        {
            bool fieldNameKnown = true;

            // Check we don't need to read a further line of input data.
            if (rowList.Count == 0)
            {
                // We need to read a further line of input data.
                // Wind the offset pointer back to start again at the start of this line.
                charPositionInLineVar = 0;
                do
                {
                    readLineIntoCells(rowList);
                } while (!skipToNoneBlankCell() && !internalEof);
                // End of input is reported only after any pending EOH or EOR for the last data
                // line has been returned.
                if (internalEof && rowList.Count == 0 && !pendingEohEor)
                {
                    // Signal that we're finished reading the CSV.
                    theField = Field.CreateField("eof", rules);
                    eofVar = true;
                    return theField.Tag = Field.TagType.Eof;
                }
                else
                {
                    // Skip blank cells; this won't skip over a whole line unless the whole line is blank.
                    skipToNoneBlankCell();

                    // Return an EOR or EOH tag.

                    pendingEohEor = false;
                    if (inHeader)
                    {
                        inHeader = false;
                        theField = Field.CreateField("eoh", rules);
                        // The line break as comment keeps one header or record per line when the
                        // output format writes comments.
                        theField.Comment = "\r\n";
                        return theField.Tag = Field.TagType.EohTag;
                    }
                    else
                    {
                        numberOfRecordsVar += 1;
                        theField = Field.CreateField("eor", rules);
                        theField.Comment = "\r\n";
                        return theField.Tag = Field.TagType.EorTag;
                    }
                }
            }


            // We have data cells waiting to be processed from a previous line input.
            pendingEohEor = true;

            // Get the left-hand cell of the waiting line.
            // This becomes the field name and data.
            fieldInfo fieldInformation = fieldNameList[currentColumnIndex];
            string fieldName = fieldInformation.fieldNameOriginal; // warning: must not be null
            string data = rowList[currentColumnIndex];
            // The length is taken before date or time normalisation, so it reflects the cell as
            // read.
            int length = data.Length;
            // The dataTypeIndicator stuff is complex when multiple
            // types are allowed on a Date.
            string dataTypeIndicator = fieldInformation.typeIndicator;

            AdifField theAdifField = rules.GetField(fieldName);
            if (theAdifField != null)
            {
                if (theAdifField.DataType.DataType == "Date")
                {
                    try
                    {
                        // Dates with slashes are normalised: 2012/10/22 becomes 20121022. Any
                        // parse failure leaves the value unchanged.
                        if (data.Contains("/"))
                        {
                            //2012/10/22
                            data = DateTime.ParseExact(data.ToString(),
                                "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                    catch { }
                }
                else if (theAdifField.DataType.DataType == "Time")
                {
                    try
                    {
                        // Times with colons are normalised: 14:05 becomes 140500 and 14:05:30
                        // becomes 140530. Failures leave the value unchanged.
                        if (data.Contains(":"))
                        {

                            data = DateTime.ParseExact(data, new string[]
                                { "HH:mm:ss", "HH:mm" },
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    System.Globalization.DateTimeStyles.None).ToString("HHmmss");


                        }
                    }
                    catch { }
                }

            }

            charPositionInLineVar = charPositionList[currentColumnIndex];
            theField = Field.CreateField(fieldName, data, length, dataTypeIndicator, inHeader, rules);
            if (theField.AdifField == null)
                fieldNameKnown = false;
            else
            {
                // Special case where the first row contains some header-only fields
                // then all the other fields are data-only.
                if (theField.AdifField.HeaderOnly == false)
                {
                    // When the first row mixes header-only and record fields, the first non-header
                    // field switches to record mode, and that field is marked as record data.
                    if (inHeader)
                    {
                        inHeader = false;
                        theField.InHeader = inHeader;
                    } 
                }
                if (theField.AdifField.Write)
                    theField.Validate();
            }

            // Position to the next field.
            ++currentColumnIndex;

            // Skip empty cells.
            if (skipToNoneBlankCell())
            {
            }

            // A single-space comment separates fields when the output format writes comments.
            theField.Comment = " ";
            theField.Tag = fieldNameKnown ? Field.TagType.StartOfField : Field.TagType.IgnoredField;
            return theField.Tag;
        }

        /// <summary>
        /// A private method to increment an index into the cells (columns)
        /// of the current row of input from the CSV file, skipping cells
        /// which contain null.
        /// 
        /// The current postion is either reset to 0 if this method returns false,
        /// indicating relative end of the row, or set to the location of the next
        /// none-blank cell if this method returns true.
        /// </summary>
        /// <returns>False if the end of the row has been reached,
        /// true if there are more none-blank cells to process.</returns>
        private bool skipToNoneBlankCell()
        {
            bool EndOfRow = false;
            // Cells beyond the heading columns are never read, because there is no name to give
            // them.
            while (currentColumnIndex < rowList.Count && currentColumnIndex < fieldNameList.Count)
            {
                if (rowList[currentColumnIndex] == null)
                    ++currentColumnIndex;
                else
                    break;
            }

            // At the end of the row, the index is reset and the row emptied, which makes the next
            // ReadField read a new line and send EOR or EOH.
            if (currentColumnIndex >= rowList.Count || currentColumnIndex >= fieldNameList.Count)
            {
                currentColumnIndex = 0;
                rowList.Clear();
                EndOfRow = true;
            }

            return !EndOfRow;
        }

        /// <summary>
        /// This private method reads a line from the CSV input, parses 
        /// it into individual row of cells as per comma-delimited rules.
        /// </summary>
        /// <param name="row">A List of strings (a row of data columns) built from the CVS input.</param>
        private void readLineIntoCells(List<string> row)
        {
            // readLine always ends a non-empty line with a comma, so every cell, including the
            // last, is closed by a comma.
            int item = 0;
            row.Clear();
            ++lineNumberVar;
            currentColumnIndex = 0;
            charPositionList.Clear();

            string l = readLine();
            if (l == null)
                return;

            int lengthOfLine = l.Length;
            if (lengthOfLine == 0)
                return;

            // A line holding a single character, which can only be a lone comma, adds no cells.
            char c = l[item++];
            while (item < lengthOfLine)
            {
                // This handles = at the start of a field (Excel for example).
                bool isQuoted = false;
                // A leading = (as written by Excel formula-style cells, and by this writer's own
                // Excel format) is dropped before the optional opening quote.
                if (c == '=')
                    if (item < lengthOfLine)
                        c = l[item++];
                    else
                        return;

                if (c == '"')
                {
                    isQuoted = true;
                    if (item < lengthOfLine)
                        c = l[item++];
                    else
                        return;
                }

                while (true)
                {
                    if (c == '"')
                    {
                        // A doubled quote "" inside a field gives one literal quote character.
                        if (item < lengthOfLine && (c = l[item]) == '"')
                        {
                            fieldBuilder.Append('"');
                            if (item < lengthOfLine)
                                c = l[item++];
                            else
                                break;
                            if (item < lengthOfLine)
                                c = l[item++];
                            else
                                break;
                        }
                        else
                        {
                            // Found a closing quote: end of field
                            if (isQuoted)
                            {
                                // The recorded position is item + 1, used later as the character
                                // position reported for the field.
                                charPositionList.Add(item + 1);
                                row.Add(fieldBuilder.ToString());
                                fieldBuilder.Length = 0;
                                // After a closing quote, the comma and the first character of the
                                // next field are read; text between the closing quote and the next
                                // comma starts a new field.
                                if (item < lengthOfLine && (c = l[item]) == ',')
                                {
                                    if (item < lengthOfLine)
                                        c = l[item++];
                                    else
                                        break;
                                    if (item < lengthOfLine)
                                        c = l[item++]; // start of next field
                                    else
                                        break;
                                }
                                else if (item < lengthOfLine)
                                    ++item;
                                break;
                            }
                            fieldBuilder.Append('"');
                            if (item < lengthOfLine)
                                c = l[item++];
                            else
                                break;
                        }
                    }
                    else if (c == ',' && !isQuoted)
                    {
                        charPositionList.Add(item + 1);
                        // Unquoted empty cells become null, so they are skipped as blank. Quoted
                        // empty cells "" become empty strings and are kept as data.
                        row.Add(fieldBuilder.Length == 0 ? null : fieldBuilder.ToString());
                        fieldBuilder.Length = 0;
                        if (item < lengthOfLine)
                            c = l[item++];
                        else
                            break;
                        break;
                    }
                    else if (item == lengthOfLine)
                    {
                        // Add the final character which is outside of quotes
                        charPositionList.Add(item + 1);
                        fieldBuilder.Append(c);
                        row.Add(fieldBuilder.Length == 0 ? null : fieldBuilder.ToString());
                        fieldBuilder.Length = 0;
                        break;
                    }
                    else
                    {
                        // A bare LF inside a quoted cell becomes CRLF. A CR that is already
                        // present is appended too, so CRLF becomes CR CR LF.
                        if (c == '\n')
                            fieldBuilder.Append('\r');
                        fieldBuilder.Append(c);
                        if (item < lengthOfLine)
                            c = l[item++];
                        else
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A private method to read the next line from the CSV input into a buffer.
        /// Accepts either NL or CR or CRLF.
        /// </summary>
        /// <returns>A string containing the next line of the CSV input.</returns>
        private string readLine()
        {
            StringBuilder currentLineBuilder = new StringBuilder(2048);
            bool isDone = false;
            // Tracks whether the text so far is inside a quoted cell. A quote opens one only at the
            // start of a cell (after any =); a doubled quote inside one closes and reopens it.
            bool inQuotes = false;
            while (!isDone)
            {
                // Read returns -1 at end of input; cast to char this becomes 0xFFFF, which is used
                // as the end marker, so a real U+FFFF character also ends the input.
                char c = (char)inReader.Read();
                ++positionVar;
                isDone = (c == EofCh);
                if (!isDone)
                {
                    if (c == '\r')
                    {
                        // Check next character
                        char cNext = (char)inReader.Peek();
                        // CRLF, or a CR at the very end of input, ends the line. A CR followed by
                        // anything else is kept in the text, so lines end on CRLF, not on a bare
                        // CR. A bare LF ends the line only outside quotes, so a quoted cell can
                        // hold line breaks.
                        if (cNext == EofCh || cNext == '\n')
                        {
                            // Found CRLF or CR with nothing else left in the buffer.
                            // If CRLF, we need to advance past the \n
                            if (cNext == '\n')
                            {
                                inReader.Read();
                                ++positionVar;
                            }
                            break;
                        }
                        currentLineBuilder.Append(c);
                        continue;
                    }
                    else if (c == '\n' && !inQuotes)
                    {
                        // A file saved with LF-only line endings.
                        break;
                    }
                    else
                    {
                        if (c == '"' && (inQuotes || currentLineBuilder.Length == 0 || ",=\"".IndexOf(currentLineBuilder[currentLineBuilder.Length - 1]) >= 0))
                            inQuotes = !inQuotes;
                        currentLineBuilder.Append(c);
                    }
                }
                else
                {
                    internalEof = true;
                }
            }
            lineSoFarVar.Length = 0;
            // Null is returned only when input ended with nothing read; a final line without a
            // line break is still returned.
            if (isDone && currentLineBuilder.Length == 0)
                lineBuffer = null;
            else
            {
                // A trailing comma is added so the cell parser always finds a delimiter after the
                // last cell.
                if (currentLineBuilder.Length > 0 && currentLineBuilder[currentLineBuilder.Length - 1] != ',')
                    currentLineBuilder.Append(',');
                lineBuffer = currentLineBuilder.ToString();
                lineSoFarVar.Append(lineBuffer);
            }
            return lineBuffer;
        }
    }
}
