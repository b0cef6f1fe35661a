using System.Text;
using System.IO;

namespace AdifUtilities
{
	/// <summary>
	/// Base class that processes ADIF files, returning one ADIF field per call to ReadField().
	/// </summary>
	abstract public class AdifReader
	{
		#region Constants

		/// <summary>
		/// Marks end of input in character streams; 0xFFFF is not a valid Unicode character, so it
		/// can't clash with real text.
		/// </summary>
		protected const char EofCh = (char)0xFFFF;

		/// <summary>End of header and end of record tag names, in lower case.</summary>
		public const string EOH = "eoh";
		public const string EOR = "eor";

		#endregion

		#region Delegates

		/// <summary>
		/// Error handling callback delegate for AdiFileReader objects.
		/// </summary>
		/// <param name="message">
		/// "Message" parameter will contain the diagnostic message.
		/// </param>
		public delegate void ErrorHandlerDelegate(string message);

		#endregion

		#region Protected Class Members

		/// <summary>
		/// The rules object is stored as given and shared with the caller, not copied.
		/// </summary>
		public AdifRules rules;
		protected string version;
		protected ErrorHandlerDelegate clientErrorHandler;

		protected bool headerPresent = false;
		public bool readTypeIndicators = true;
		/// <summary>
		/// Counts only records actually returned to the caller, not those skipped or still being
		/// read.
		/// </summary>
		protected int numberOfRecordsVar = 0;
		protected int charPositionInLineVar;

		#endregion

		#region Protected Instance State Variables

		/// <summary>
		/// Reading starts in the header state; derived readers clear this once the header has
		/// ended.
		/// </summary>
		protected bool inHeader = true;
		protected bool eofVar = false;
		protected int lineNumberVar = 0;
		/// <summary>
		/// The starting capacity of 1024 avoids regrowing the buffer for typical line lengths;
		/// longer lines still fit.
		/// </summary>
		protected StringBuilder lineSoFarVar = new StringBuilder(/*capacity*/1024);

		/// <summary>
		/// A value of -1 means the size is unknown; derived constructors replace it with the input
		/// length.
		/// </summary>
		protected long sizeVar = -1;            // will have been initialized to length of input file in derived class constructors
		protected long positionVar = 0;         // initially, before any bytes have been read

		#endregion

		#region Constructor

		protected internal
		AdifReader(string version, AdifRules rules, ErrorHandlerDelegate errorHandler)
		{
			this.version = version;
			this.rules = rules;
			// Only keep a handler if one is given; handleError checks for a missing handler.
			if (errorHandler != null)
			{
				// Making a new delegate of the same type prevents the user from controlling this delegate down the road.
				this.clientErrorHandler = new AdifReader.ErrorHandlerDelegate(errorHandler);
			}
		}

		#endregion

		#region Factory

		public static AdifReader Create(AdifContainerType containerType, string version,
						AdifRules rules, ErrorHandlerDelegate errorHandler, StreamReader reader,
						string inFileName, string database, bool readTypeIndicators)
		{
			AdifReader aReader;

			// Access and ODBC sources share one database reader, which is told the container type;
			// the StreamReader argument is unused for Excel and database sources.
			switch (containerType)
			{
				case AdifContainerType.CsvFile:
					aReader = new AdifCsvReader(version, rules, errorHandler, reader);
					break;

				case AdifContainerType.ExcelFile:
					aReader = new AdifExcelReader(version, rules, errorHandler, inFileName);
					break;

				case AdifContainerType.AdiFile:
					aReader = new AdifTextReader(version, rules, errorHandler, reader);
					break;

				case AdifContainerType.AdxFile:
					aReader = new AdifAdxReader(version, rules, errorHandler, reader);
					break;

				case AdifContainerType.AccessDatabase:
				case AdifContainerType.OdbcDatabase:
					aReader = new AdifDbReader(version, rules, errorHandler, containerType, database);
					break;

				default:
					// Any container type without a case here is rejected, so a new type must get a
					// case before it can be read.
					throw new AdifReaderException("AdifReader: Container type '" + containerType.ToString() + "' not supported");
			}
			// Set after construction because the constructors don't take this flag; the public
			// field's initial value of true applies until this line runs.
			aReader.readTypeIndicators = readTypeIndicators;
			return aReader;
		}

		#endregion

		#region Abstract Methods

		/// <summary>
		/// Returns the next ADIF field.
		/// </summary>
		/// <param name="field">ADIF field to be returned.</param>
		/// <returns>Returns tag type of field.</returns>
		abstract public Field.TagType ReadField(out Field field);

		/// <summary>
		/// Reads the comment that comes before the header.
		/// </summary>
		/// <param name="comment">to contain the header comment, if found</param>
		/// <returns>false if the header start delimiter '&lt;adif_ver' is not found before the end-of-file</returns>
		abstract public bool
		ReadHeaderStartComment(out string comment);

		/// <summary>
		/// Releases the underlying file, workbook or database connection; the reader should not be
		/// used after this call.
		/// </summary>
		abstract public void Close();

		#endregion

		#region Protected Methods

		protected void
		handleError(string message)
		{
			// With no handler given, errors are dropped silently here and never thrown.
			if (clientErrorHandler != null) clientErrorHandler(message);
		}

		#endregion

		#region Public Properties

		/// <summary>Returns an integer equal to the number of ADIF records actually returned.</summary>
		public int NumberOfRecords { get { return numberOfRecordsVar; } }

		/// <summary>Indicates whether there is a header in this file or stream.</summary>
		public bool IsHeaderPresent { get { return headerPresent; } }

		/// <summary>Returns a boolean value indicating whether the reader is past the end of the input.</summary>
		public bool Eof { get { return eofVar; } }

		/// <summary>Returns the line number where the last field was found in this file or stream.</summary>
		public int LineNumber { get { return lineNumberVar; } }

		/// <summary>Returns the character position in line where the last field was found in this file or stream.</summary>
		public int CharPositionInLine { get { return charPositionInLineVar; } }

		/// <summary>Returns file's nominal size in bytes; "nominal" due to possible character conversions.</summary>
		public long Size { get { return sizeVar; } }

		/// <summary>Returns current reading position in file.</summary>
		public long Position { get { return positionVar; } }

		/// <summary>Returns a copy of the text read so far on the current line.</summary>
		public string LineSoFar { get { return lineSoFarVar.ToString(); } }

		// This is referenced by two subclasses, so it is shared here.
		protected static readonly char[] colonSplitter = { ':' };

		#endregion
	}
}
