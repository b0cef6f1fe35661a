namespace AdifUtilities {
    using System.IO;
    using System.Text;

    // AdifTextWriter - Text writer.  Used for Text (ADI) files.
    // This maps incoming flow nicely.
    //
    // Since the class writes synchronously as calls are made, DoClose just closes the underlying stream writer
    //
    internal class AdifTextWriter : AdifWriter {
        private TextWriter outWriter;
        private StringBuilder record = new StringBuilder(1024);    // Buffer the incoming field and then write at specific points

        // Initialization
        //
        protected internal AdifTextWriter(TextWriter writer) {
            this.outWriter = writer;
        }

        // Flush
        //
        // Write out any buffered data (record)
        //
        public override void Flush() {
            if (record.Length != 0) {
                outWriter.Write(record.ToString());
                record.Length = 0;
            }
            outWriter.Flush();
        }

        public override void WriteComment(string comment) {
            record.Append(comment);
        }

        // WriteField
        //
        protected override void DoWriteField(string name, bool includeLength, string dataTypeIndicator, string data, string comment,
                                             AdifField adifField) {
            // Build the field and append in the buffer
            record.Append('<').Append(name);
            if (includeLength) {
                // Length is the count of UTF-16 chars, matching how the reader reads data by
                // count.
                record.Append(":").Append(data.Length.ToString());
            }
            if (dataTypeIndicator.Length != 0) {
                // With no length, a doubled colon keeps the indicator in the third slot the reader
                // expects, giving "<name::T>".
                if (!includeLength)
                    record.Append(':');
                record.Append(":").Append(dataTypeIndicator);
            }
            record.Append('>').Append(data);

            if (comment.Length != 0) {
                record.Append(comment);
            }
        }

        // WriteHeaderEnd
        //
        // Base class handled the config of the tag name with upper/lower case so both these classes (ADI and ADX) should
        // always be able to write out an invariant <EOR>
        //
        protected override void DoWriteHeaderEnd(string data, string comment) {
            // Writes the buffer at once, whatever FlushAtEor is set to.
            record.Append("<" + data + ">" + comment);
            outWriter.Write(record.ToString());
            record.Length = 0;
        }

        // WriteRecordEnd
        //
        protected override void DoWriteRecordEnd(string data, string comment) {
            record.Append("<" + data + ">" + comment);
            outWriter.Write(record.ToString());
            record.Length = 0;
        }

        // Close
        //
        protected override void DoClose() {
            // Writes out any partly buffered record so it is not lost when the stream closes.
            if (record.Length != 0) {
                outWriter.Write(record.ToString());
                record.Length = 0;
            }
            outWriter.Close();
        }
    } // AdifTextWriter
} // AdifUtilities
