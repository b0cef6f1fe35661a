namespace AdifUtilities
{
	/// <summary>
	/// Reads ADIF from a database
	/// </summary>
	internal class AdifDbReader : AdifReader
	{
		protected internal AdifDbReader(string version, AdifRules rules, ErrorHandlerDelegate errorHandler, AdifContainerType containerType, string database)
			: base(version, rules, errorHandler)
		{
			// The database reader is not available: constructing one always throws, so the other
			// members are never reached through a built instance.
			throw new AdifWriterException("The method or operation is not implemented.");
		}

		public override bool ReadHeaderStartComment(out string comment)
		{
			throw new AdifWriterException("The method or operation is not implemented.");
		}

		/// <summary>
		/// Reads an ADIF field or non header comment from a database
		/// </summary>
		/// <param name="field">Set to the field name and value, or null if the returned tag is a comment</param>
		/// <returns>ADIF field</returns>
		public override Field.TagType ReadField(out Field field)
		{
			// The comment tag type is returned when field is set to null.
			throw new AdifWriterException("The method or operation is not implemented.");
		}

		public override void Close()
		{
			throw new AdifWriterException("The method or operation is not implemented.");
		}
	} // class AdifDbReader
} // namespace AdifUtilities
