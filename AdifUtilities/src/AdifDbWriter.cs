/*
 * Database-backed AdifWriter: every override here (Flush, WriteComment, DoWriteField,
 * DoWriteHeaderEnd, DoWriteRecordEnd and DoClose) throws AdifWriterException and keeps no state,
 * so any call that reaches one of them ends in that exception rather than writing, flushing or
 * closing anything.
 */
namespace AdifUtilities
{
	/// <summary>
	/// Writes ADIF to a database
	/// </summary>
	internal class AdifDbWriter : AdifWriter
	{
		public override void Flush()
		{
			throw new AdifWriterException("The method or operation is not implemented.");
		}

		public override void WriteComment(string comment)
		{
			throw new AdifWriterException("The method or operation is not implemented.");
		}

		protected override void DoWriteField(string name, bool includeLength, string dataTypeIndicator, string data, string comment, AdifField adifField)
		{
			throw new AdifWriterException("The method or operation is not implemented.");
		}

		protected override void DoWriteHeaderEnd(string data, string comment)
		{
			throw new AdifWriterException("The method or operation is not implemented.");
		}

		protected override void DoWriteRecordEnd(string data, string comment)
		{
			throw new AdifWriterException("The method or operation is not implemented.");
		}

		protected override void DoClose()
		{
			throw new AdifWriterException("The method or operation is not implemented.");
		}
	} // class AdifDbWriter
} // namespace AdifUtilities
