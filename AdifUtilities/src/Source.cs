using System;
using System.IO;
using System.Text;

namespace AdifUtilities
{
    #region Source

    /// <summary>Performs read and write level IO to the files used for input, output and reporting.</summary>
    internal class Source
    {
        internal enum OpenResult { Success, // The operation was successful
                                   UnableToOpenInputFile, // Unable to open the input file
                                   UnableToOpenReportFile // Unable to open the report file
                                 }

        // Private fields

        private StreamReader adifIn; // ADIF input file
        private StreamWriter adifReport; // ADIF reader exception report

        private string adifInFile; // ADIF input file name.
        private string adifReportFile; // ADIF reader exception report file name

        private char ch; // Character read by NextChar
        private int lineNumber; // Line number of the ADIF input file.
        private int charPosition; // The 1-based position of the last character read from the current line.
        private StringBuilder lineSoFar; // Builds a string of all of the ADIF input file read so far on the current line.
        private string inFileName; // Full path name of the input file.
        private string reportFileName; // Full path name of the report file.

        /// <summary>True if we are at the end of the ADIF input stream. Otherwise, False.</summary>
        internal bool EOF { get { return adifIn.EndOfStream; } }

        /// <summary>The line number of the ADIF input file/stream.</summary>
        internal int LineNumber { get { return lineNumber; } }

        /// <summary>The character position within the current line of the ADIF input file/stream.</summary>
        internal int CharPosition { get { return charPosition; } }

        /// <summary>A string of all of the input read on the current line of the ADIF input file/stream.</summary>
        internal string LineSoFar { get { return lineSoFar.ToString(); } }

        /// <summary>The full path name of the input ADIF file.</summary>
        internal string InFileName { get { return inFileName; } }

        /// <summary>The full path name of the report file.</summary>
        internal string ReportFileName { get { return reportFileName; } }

        /// <summary>The length in bytes of the ADIF input stream, or 0 if it is not open.</summary>
        internal long Size { get { return adifIn == null ? 0L : adifIn.BaseStream.Length; } }

        /// <summary>The byte position within the ADIF input stream, or 0 if it is not open.</summary>
        internal long Position { get { return adifIn == null ? 0L : adifIn.BaseStream.Position; } }

        #region Implementation

        /// <summary>Construct and initialize the class.</summary>
        internal Source()
        {
        }

        #region Open

        /// <summary>Opens the ADIF input file and the report file.</summary>
        /// <param name="adifInFileName">ADIF input file name.</param>
        /// <param name="adifReportFileName">ADIF reader exception report file.</param>
        /// <param name="exception">Returns the Exception thrown by the runtime if unable to open a file.</param>
        /// <returns>An OpenResult value indicating success or which file could not be opened.</returns>
        internal OpenResult Open(string adifInFileName,
                                          string adifReportFileName, out Exception exception)
        {
            OpenResult openResult = OpenResult.Success;

            // Position and line counters are reset on every Open, so a Source can be reopened on a
            // new file.
            charPosition = 1;
            lineNumber = 1;
            lineSoFar = new StringBuilder(1024);

            // Cleared first so Close and Size see null for any file that fails to open.
            adifIn = null;
            adifReport = null;

            exception = null;

            try
            {
                inFileName = Path.GetFullPath(adifInFileName);
                adifInFile = adifInFileName;
                // Encoding.Default is the system ANSI code page, not UTF-8.
                adifIn = new StreamReader(adifInFileName, Encoding.Default);
            }
            catch (Exception ex)
            {
                exception = ex;
                openResult = OpenResult.UnableToOpenInputFile;
            }

            // The report file is only attempted once the input file has opened; on input failure
            // the report file stays unopened and reportFileName keeps its previous value.
            if (openResult == OpenResult.Success)
            {
                if (openResult == OpenResult.Success)
                {
                    try
                    {
                        reportFileName = Path.GetFullPath(adifReportFileName);
                        adifReportFile = adifReportFileName;
                        // false truncates any existing report file rather than appending.
                        adifReport = new StreamWriter(adifReportFileName, false);
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                        openResult = OpenResult.UnableToOpenReportFile;
                    }
                }

            }

            // If the report file fails, the input file stays open, so callers should still call
            // Close.
            return openResult;
        }

        #endregion

        #region Next Char

        /// <summary>Returns the next character of input, but does not advance to it.</summary>
        internal char PeekChar()
        {
            return (char)adifIn.Peek();
        }

        /// <summary>Read the next character of input from the ADIF input file.</summary>
        internal char NextChar()
        {
            // Read returns -1 at end of input; in that case ch keeps the last character read and
            // nothing is appended, so repeated calls at end of file return that character again.
            int c = adifIn.Read();
            if (c == -1) { } // At end of file
            else
            {
                ch = (char)c;
                lineSoFar.Append(ch);
            }

            // A carriage return is appended to lineSoFar but leaves charPosition unchanged, so a
            // CR LF pair advances the line only once, on the line feed.
            if ((ch == '\r') || (ch == '\n'))
            {
                if (ch == '\n')
                {
                    // Only a line feed starts a new line, so a file using bare carriage returns
                    // stays on line 1 and its lineSoFar keeps growing.
                    ++lineNumber;
                    // charPosition is reset to 1 here and is then incremented for every following
                    // non-newline character, so after reading the first character of a line it
                    // already reads 2.
                    charPosition = 1; // Beginning of next line .
                    lineSoFar.Remove(0, lineSoFar.Length);
                }
            }
            else ++charPosition;

            return ch;
        }

        #endregion

        #region Write Report

        /// <summary>Flush the file write buffer after writing a report line to the file.</summary>
        internal void Flush()
        {
            // Throws if the report file was never opened.
            adifReport.Flush();
        }

        /// <summary>Write content to the report file.</summary>

        internal void WriteReport(string content)
        {
            adifReport.Write(content);
        }

        #endregion

        #region Close

        /// <summary>Close the ADIF input and report files.</summary>
        internal void Close()
        {
            try
            {
                if (adifIn != null)
                    adifIn.Close();
                if (adifReport != null)
                    adifReport.Close();
            }
            catch(Exception ex)
            {
                // Wrapping here loses the original exception as an inner exception and keeps only
                // its message text.
                throw new ApplicationException("Unable to close file(s) " + ex.Message);
            }
        }
        #endregion

        #endregion // Implementation
    }

    #endregion

}
