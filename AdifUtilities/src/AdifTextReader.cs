/*
 * Reads an ADIF text (ADI) stream field by field. It uses a character reader that tracks position,
 * line number and the text of the current line as it goes. Each ReadField call scans one tag
 * between '<' and '>', then reads the data either by the declared length or up to the next '<'. It
 * then takes any text before the following tag as the field's comment. A pending flag remembers
 * that fields have been read without a closing end-of-header or end-of-record tag, so one can be
 * synthesized when the input runs out.
 */
namespace AdifUtilities {
    using System;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    internal class AdifTextReader : AdifReader {
        // Internal State
        private StreamReader inReader;
        /// <summary>
        /// Reused buffer for the text between '&lt;' and '&gt;', cleared at the start of each
        /// ScanTag call.
        /// </summary>
        private StringBuilder tagContent = new StringBuilder(64);
        private StringBuilder fieldDataBuilder = new StringBuilder(128);
        /// <summary>
        /// Set once field data or leading header text has been read, and cleared by an eoh or eor
        /// tag; when the input ends while it is set, ReadField returns a synthesized end tag
        /// instead of Eof.
        /// </summary>
        private bool pendingEohOrEor = false;

        protected internal AdifTextReader(string version, AdifRules rules,
                                          AdifReader.ErrorHandlerDelegate errorHandler,
                                          StreamReader reader)
            : base(version, rules, errorHandler) {

            this.inReader = reader;

            // Set if there is a header before the first QSO based on whether the next positioned
            // character is a '<' indicating it's a tag
            this.headerPresent = !inReader.EndOfStream && ((ushort)reader.Peek() != '<');
            this.inHeader = this.headerPresent;

            this.sizeVar = reader.BaseStream.Length;

            this.lineNumberVar = 1;
            return;
        }

        // Close
        //
        public override void Close() {
            inReader.Close();
        }

        // ReadHeaderStartComment
        //
        // Must not hit EOF
        public override bool ReadHeaderStartComment(out string comment) {
            bool found;
            // Consumes everything before the first '<' and leaves the '<' unread for ScanTag.
            found = ScanToLeftChevron(out comment);

            if (comment.Length > 0 && !found) {
                handleError("End of file has been reached without an <eoh> tag");
                // Makes the next ReadField, which will hit end of file, return a synthesized eoh
                // or eor so callers still see the section closed.
                pendingEohOrEor = true;
            }
            return found;
        }

        // ReadField
        //
        public override Field.TagType ReadField(out Field theField) {
            bool adifTag = true;

            string tagContent;
            // False both at end of file and when the reader is not positioned at '<'; either case
            // ends reading here.
            bool eofFound = !ScanTag(out tagContent);
            if (eofFound) {
                if (pendingEohOrEor) {
                    pendingEohOrEor = false;
                    if (inHeader) {
                        handleError("The end of file has been reached but there is a missing <eoh> tag");
                        theField = Field.CreateField("eoh", rules);
                        return theField.Tag = Field.TagType.HeaderEnd;
                    } else {
                        handleError("The end of file has been reached but there is a missing <eor> tag");
                        this.numberOfRecordsVar++;
                        theField = Field.CreateField("eor", rules);
                        return theField.Tag = Field.TagType.RecordEnd;
                    }
                } else {
                    theField = Field.CreateField("eof", rules);
                    return theField.Tag = Field.TagType.Eof;
                }
            }

            // We have a tag.  First separate the tag name progressively from the length followed by optional type indicator
            // First split on the ":"
            //
            string[] fields = tagContent.Split(AdifReader.colonSplitter);
            // For "call:4:S" the parts are "call", "4" and "S"; for a bare "eor" only the name is
            // present.
            string tagName = fields[0];
            switch (tagName.ToLowerInvariant()) {
            case AdifReader.EOH:
                theField = Field.CreateField(tagContent, rules);
                // Text after the end tag, up to the next '<', becomes the end tag's comment.
                ScanToLeftChevron(out theField.Comment);
                pendingEohOrEor = false;

                if (!inHeader) {
                    handleError("You can't have more than one <eoh> (end of header) in a file");
                    return theField.Tag = Field.TagType.HeaderEndError;
                } else {
                    inHeader = false;
                    return theField.Tag = Field.TagType.HeaderEnd;
                }

            case AdifReader.EOR:
                theField = Field.CreateField(tagContent, rules);
                ScanToLeftChevron(out theField.Comment);
                pendingEohOrEor = false;

                if (inHeader) {
                    handleError("You can't have an <eor> (end of record) before an <eoh> (end of header) in a file");
                    return theField.Tag = Field.TagType.RecordEndError;
                } else {
                    this.numberOfRecordsVar++;
                    return theField.Tag = Field.TagType.RecordEnd;
                }
            }

            //using len:type
            string restOfTag = fields.Length > 1 ? fields[1] : "";
            string fieldName = tagName;
            string dataLengthText = restOfTag;

            string dataTypeIndicator = fields.Length > 2 ? fields[2] : "";

            int dataLength = -1;
            // A data field has been read, so an eoh or eor is now owed before the input ends.
            pendingEohOrEor = true;
            if (dataLengthText.Length > 0) {
                // NumberStyles.None rejects signs and surrounding spaces, so "-1" or " 4" is
                // reported and treated as having no length.
                if (!int.TryParse(dataLengthText, System.Globalization.NumberStyles.None, null, out dataLength)) {
                    handleError("The " + fieldName + " field contains an invalid length of '" + dataLengthText + "'.  If it's included, length must be a whole number that is greater than or equal to 0");
                    dataLength = -1;
                }
            }

            string dataContent = "";
            // With a length, exactly that many characters are taken, even if they include '<'; for
            // "<call:4>W1AW x" the data is "W1AW" and " x" becomes the comment. Without a length,
            // the data runs to the next '<'.
            if (dataLength >= 0) {
                fieldDataBuilder.Length = 0;
                for (int i = 0; i < dataLength; i++) {
                    char nextChar = NextChar();
                    // End of file inside declared data ends reading with Eof; the partial field is
                    // discarded.
                    if (nextChar == '\uffff') {
                        if (inHeader)
                            handleError("End of file reached without an <EOH>.  The header section must have an "
                                        + "<EOH> (end of header) after it");
                        else
                            handleError("End of file reached without an <EOR>.  A record (QSO) must have an "
                                        + "<EOR> (end of record) after it");
                        theField = Field.CreateField("eof", rules);
                        return theField.Tag = Field.TagType.Eof;
                    }
                    fieldDataBuilder.Append(nextChar);
                }
                dataContent = fieldDataBuilder.ToString(); 
            } else
                ScanToLeftChevron(out dataContent);

            if (!rules.ValidateDataTypeIndicator(fieldName, dataTypeIndicator)) {
                // An indicator the rules reject is dropped, and the field is kept as if it had
                // none.
                dataTypeIndicator = "";
            }

            theField = Field.CreateField(fieldName, dataContent,
                                            dataLength, dataTypeIndicator, inHeader, rules);
            if (theField.AdifField == null) {
                // A name the rules do not know as an ADIF field is returned as CommentOnly rather
                // than Adif.
                adifTag = false;
            } else {
                if (theField.AdifField.Write) {
                    theField.Validate();
                }
            }

            string comment;
            ScanToLeftChevron(out comment);
            theField.Comment = comment;

            return theField.Tag = adifTag ? Field.TagType.Adif : Field.TagType.CommentOnly;
        }

        // NextChar()
        //
        private char NextChar() {
            char nextChar = (char)inReader.Read();
            if (nextChar == '\uffff') {
                eofVar = true;
            } else {
                positionVar++;
                lineSoFarVar.Append(nextChar);
                // Only '\n' starts a new line and resets the column to 1; '\r' is kept in the line
                // text but does not advance the column.
                if (nextChar == '\r' || nextChar == '\n') {
                    if (nextChar == '\n') {
                        lineNumberVar++;
                        charPositionInLineVar = 1;
                        lineSoFarVar.Length = 0;
                    }
                }
                else {
                    charPositionInLineVar++;
                }
            }
            return nextChar;
        }

        //--- Scan-to- methods
        private bool ScanToLeftChevron(out string content) {
            bool found = false;
            // Peek is used so the '<' that stops the loop stays in the stream for the next
            // ScanTag.
            char nextChar = (char)inReader.Peek();
            content = "";
            if (inReader.EndOfStream) {
                found = false;
            }
            else {
                while (nextChar != '<' && nextChar != '\uffff') {
                    nextChar = NextChar();
                    content += nextChar;
                    nextChar = (char)inReader.Peek();
                }
                // True only when the scan stopped at a '<'; running into end of file gives false
                // with whatever text was gathered.
                found = nextChar != '\uffff';
            }
            return found;
        }

        private bool ScanTag(out string content) {
            content = "";
            char nextChar = (char)inReader.Peek();
            tagContent.Length = 0;
            if (nextChar == '\uffff') {
                eofVar = true;
                return false;
            }
            else if (nextChar != '<') {
                // Not positioned at a tag; return false so a pending end of header or record is
                // handled as at the end of file
                return false;
            }
            // Consumes the '<'. The loop then gathers characters up to '>', which is consumed but
            // not kept in the tag text.
            NextChar();
            nextChar = NextChar();
            while (nextChar != '>' && !eofVar) {
                tagContent.Append(nextChar);
                nextChar = NextChar();
            }
            content = tagContent.ToString();
            // False when end of file is reached before the closing '>'.
            return !eofVar;
        }
    } // AdifTextReader
} // AdifUtilities
