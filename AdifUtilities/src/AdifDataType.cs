using System;
using System.Globalization;

namespace AdifUtilities
{
	/// <summary>
	/// Describes a data type as defined in an ADIF data types file
	/// </summary>
	/// <remarks>
	/// <para>Instances of this class describe ADIF data types.</para>
	/// <para>To obtain an instance of this class use <see cref="AdifRules.TryGetDataType" />.
	/// </para>
	/// <para>To validate data against a data type use the static methods of this class.</para>
	/// <para>To obtain an instance of this class you first need an instance of <see cref="AdifRules"/>, which is initialised from one of the
	/// <a href="Adif_v3.0.4_Part1_Sections1to3.pdf">ADIF specifications</a>, or a file defining extended ADIF fields.
	/// For example,<code>
	/// AdifRules rules = new AdifRules("3.0.4");
	/// AdifDataType myDataType;
	/// if (!rules.TryGetField("Boolean", out myDataType)) throw new FormatException("Unable to get datatype");
	/// </code>
	/// Once you have an instance of <see cref="AdifDataType" /> you can then obtain an instance of <see cref="AdifField"/> corresponding to this
	/// data type, or recieve a list of all <see cref="AdifField"/> using it from <see cref="AdifRules"/> as in this example:<code>
	/// AdifField myField;
	/// if (!rules.TryGetField("QSO_VALIDATED", out myField)) throw new FormatException("Unable to find the QSO_VALIDATED field");
	/// AdifDataType myDataType= myField.DataType; // Equivalent to myDataType from the first sample above
	/// AdifField[] fieldsOfMyDataType= myDataType.Fields; // An array of length 1, containing QSO_VALIDATED
	/// </code></para>
	/// </remarks>
	public class AdifDataType
	{
		internal AdifRules rules;

		/// <summary>
		/// Name of the data type
		/// </summary>
		public string DataType;

		/// <summary>
		/// Indicator character for the data type
		/// </summary>
		/// <remarks>
		/// <para>An optional indicator character may be included after the length of an ADIF data field to indicate the
		/// data type of the field.  The indicator is not currently shown in the by QSOs or QSLs in the N1MM logger
		/// export files but can be included by in files exported by im4adif if the "DataTypeIndicators" setting is added
		/// to the configuration.</para>
		/// <para>Binary data types do not have an indicator character.</para>
		/// </remarks>
		/// <example>
		/// The ADIF specification has AWARD_LIST as an "AwardList" and it represents award credit as an indicator character of "E".
		/// The award character indicators are not shown by N1MM logger export files but have been included for illustrative purposes:<code>
		/// [QSO_DATE:8:D]20050526[/QSO_DATE]
		/// [AWARD_LIST:43:E]TEMPLE_OF_HEAVEN_MODERN,QRP,WAS_USA_STATES,WAZ,WPX[/AWARD_LIST]
		/// </code>Another example is the ADIF_VER field, which is of type "Enumeration".  This shows that ADIF_VER is
		/// a closed list which can not be extended by adding to the optional data types file read by <see cref="AdifRules"/>:<code>
		/// &lt;ADIF_VER:5:E&gt;3.0.4
		/// <br /><span style="color:green">&lt;EOH&gt;</span>
		/// </code>The <span style="color:green">green</span> tag is not an ADIF header or field, but is included to make the example
		/// match what is shown in a file of QSOs exported by the N1MM logger continuous ham radio operating logging software.
		/// </example>
		/// <seealso cref="IndicatorToDataType"/>
		public string DataTypeIndicator;

		/// <summary>
		/// Data type name for binary data types
		/// </summary>
		public const string BinaryDataTypeName= "_Binary";

		/// <summary>
		/// Data type name for range data types
		/// </summary>
		public const string RangeDataTypeName= "_Range";

		/// <summary>
		/// Data type name for string data types
		/// </summary>
		public const string StringDataTypeName= "String";

		/// <summary>
		/// Data type name for multiline string data types
		/// </summary>
		public const string MultilineStringDataTypeName= "MultilineString";

		/// <summary>
		/// Data type name for enumeration data types
		/// </summary>
		public const string EnumerationDataTypeName= "Enumeration";

		/// <summary>
		/// Data type name for date data types
		/// </summary>
		public const string DateDataTypeName= "Date";

		/// <summary>
		/// Data type name for time data types
		/// </summary>
		public const string TimeDataTypeName= "Time";

		/// <summary>
		/// Data type name for number data types
		/// </summary>
		public const string NumberDataTypeName= "Number";

		/// <summary>
		/// Description of the data type, in the same format as the ADIF specification
		/// </summary>
		public string Description;

		/// <summary>
		/// True to allow accented characters in string and multiline string fields
		/// </summary>
		/// <remarks>
		/// This is intended to allow European QSO partner names or locations of QSO partners to be used in ADIF files,
		/// despite this being prevented by the ADIF specifications.
		/// <para>The best solution is to not use accented Unicode characters and instead to use an IOTA designator of "EU-nnn".</para>
		/// </remarks>
		internal bool AllowAccentedCharacters= false;

		private static readonly char[] commaSplitter= new char[] { ',' };

		public AdifDataType(string _dataType, string _dataTypeIndicator, string _description, AdifRules _rules)
		{
			DataType= _dataType;
			DataTypeIndicator= _dataTypeIndicator;
			Description= _description;
			rules= _rules;
		}

		/// <summary>
		/// Every validation failure is reported through the rules' error handler as "The FIELD
		/// field value is 'DATA' " followed by the caller's text, so each error text starts with
		/// "but" or "is" to read as one sentence.
		/// </summary>
		internal void formatError(string field, string data, string error)
		{
			rules.ErrorHandler("The " + field + " field value is '" + data + "' " + error);
		}

		internal bool ValidateDataTypeIndicator(AdifField field, string indicator)
		{
			bool b= true;
			// An empty indicator means none was given and is always accepted. The comparison
			// upper-cases only the supplied indicator, so DataTypeIndicator must be stored in
			// upper case or a matching lower-case indicator is rejected. Binary types have no
			// indicator, so any indicator is accepted for them.
			if (indicator.Length > 0 && indicator.ToUpperInvariant() != DataTypeIndicator && DataType != BinaryDataTypeName)
			{
				rules.ErrorHandler("The " + field.Name + " field data type indicator is '" + indicator
					+ "' but " + field.Name + " fields are of data type '" + DataType
					+ "' which, if specified, must have the data type indicator '" + DataTypeIndicator + "'");
				b= false;
			}
			return b;
		}

		internal bool Validate(AdifField field, string data, AdifEnumeration enumeration, AdifRange range)
		{
			bool valid= false;
			// The upper-cased copy is used only by the Boolean check, so "y" and "n" pass as well
			// as "Y" and "N".
			string d= data.ToUpperInvariant();
			string[] awards;
			double doubleValue;
			Location location;

			switch (DataType)
			{
				case "_Binary":
					valid= true;
					break;
				// Every award is checked, not just up to the first bad one, so each invalid award
				// gets its own error while valid stays false. Here the enumeration must not be
				// null. An empty string splits into one empty award, which the enumeration then
				// judges.
				case "AwardList":			// convert comma separated list of awards into returning false if any individual award is invalid
					valid= true;
					awards= data.Split(commaSplitter);
					foreach (string award in awards)
					{
						if (!enumeration.Validate(award))
						{
							formatError(field.Name, data, "but '" + award + "' is not an award allowed in ADIF " + rules.RulesVersion);
							valid= false;
						}
					}
					break;
				case "Boolean":
					valid= d == "Y" || d == "N";
					if (!valid)
						formatError(field.Name, data, "but only n, N, y or Y are allowed");
					break;
				case "Digit":
					// Only a length of exactly one can pass; "", "07" and "a" all leave valid
					// false.
					if (data.Length == 1)
					{
						char c= data[0];
						valid= c >= '0' && c <= '9';
					}
					if (!valid) formatError(field.Name, data, "but only a single digit between 0 and 9 is allowed");
					break;
				case NumberDataTypeName:
					valid= TryParseNumber(data, out doubleValue);
					if (!valid)
						formatError(field.Name, data, "but only numbers, a sign and decimal point are allowed");
					break;
				case "Character":
					valid= IsCharacter(data, false);
					if (!valid)
						formatError(field.Name, data, "but only a single printable ASCII character is allowed");
					break;
				case DateDataTypeName:
					DateTime dateTime;
					valid= TryParseDate(data, out dateTime);
					if (!valid)
						formatError(field.Name, data, "but this is not a valid date.  Dates must be in the form YYYYMMNN with leading zeroes, e.g. 20090430 for 30 April 2009");
					break;
				case TimeDataTypeName:
					TimeSpan timeSpan;
					valid= TryParseTime(data, out timeSpan);
					if (!valid)
						formatError(field.Name, data, "is not a valid time.  Times must be in the form HHMM or HHMMSS using the 24 hour clock with leading zeroes, e.g. 1545 for 3:45pm or 154530 for 3:45pm and 30 seconds");
					break;
				case StringDataTypeName:
					valid= IsString(data, AllowAccentedCharacters);
					if (!valid)
						formatError(field.Name, data, "but only printable ASCII characters are allowed");
					break;
				case MultilineStringDataTypeName:
					valid= IsMultilineString(data, AllowAccentedCharacters);
					if (!valid)
						formatError(field.Name, data, "but only printable ASCII characters, carriage returns and newlines are allowed");
					break;
				// With no enumeration any value is accepted; enumeration.Name is only read on
				// failure, which can only happen when an enumeration was given.
				case EnumerationDataTypeName:
					valid= true;
					if (enumeration != null)
					{
						valid= enumeration.Validate(data);
					}
					if (!valid)
						formatError(field.Name, data, "but it is not one of the " + enumeration.Name + " values allowed");
					break;
				case "Location":
					valid= Location.TryParse(data, out location);
					if (!valid)
						formatError(field.Name, data, "but only E, W, N or S followed by a number in the form DD.MMMMM including leading zeroes is allowed");
					break;
				// The range must not be null for this data type.
				case RangeDataTypeName:
					valid= range.Validate(data);
					if (!valid)
						formatError(field.Name, data, "but this is outside the allowed range of " + range.LowerLimit + " to " + range.UpperLimit);
					break;
			}

			return valid;
		}

		internal static bool IsCharacter(string s, bool allowAccentedCharacters)
		{
			bool isCharacter= false;
			if (s.Length == 1)
			{
				char c= s[0];
				// Without accents only space through '~' (32 to 126) pass, as in IsString.
				isCharacter= allowAccentedCharacters || (c >= ' ' && c <= '~');
			}
			return isCharacter;
		}

		internal static bool IsString(string s, bool allowAccentedCharacters)
		{
			bool isString= true;
			foreach (char c in s)
			{
				// When accents are allowed, only carriage return and newline are rejected.
				// Otherwise only space through '~' (32 to 126) pass. An empty string is always
				// valid.
				if (allowAccentedCharacters ? c == '\r' || c == '\n' : (c < ' ' || c > '~'))
				{
					isString= false;
					break;
				}
			}
			return isString;
		}

		internal static bool IsMultilineString(string s, bool allowAccentedCharacters)
		{
			bool valid= true;
			bool carriageReturn= false;
			foreach (char c in s)
			{
				// Each carriage return must be followed straight away by a newline; a newline on
				// its own passes, as do newlines when accents are allowed.
				if (carriageReturn)
				{
					if (c == '\n')
					{
						carriageReturn= false;    // Valid newline
					}
					else
					{
						valid= false;    // carriage return without \n following
						break;
					}
				}
				else if (c == '\r')
				{
					carriageReturn= true;
				}
				else if (!allowAccentedCharacters && (c < ' ' || c > '~'))
				{
					valid= false;
					break;
				}
			}
			// A trailing carriage return with no newline after it makes the value invalid.
			if (carriageReturn)
				valid= false;

			return valid;
		}

		internal static bool TryParseNumber(string s, out double result)
		{
			// Leading sign and decimal point only: no exponent, no thousands separator and no
			// surrounding white space, with '.' as the decimal point whatever the culture. For
			// example "-12.5" passes and "1e3" fails.
			return double.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out result);
		}

		internal static bool TryParseUnsignedInt(string s, out int result)
		{
			// NumberStyles.None rejects signs and white space, so only plain digits pass; for
			// example "0930" gives 930 and "-1" fails.
			return int.TryParse(s, NumberStyles.None, NumberFormatInfo.InvariantInfo, out result);
		}

		internal static bool IsName(string s)
		{
			bool result= true;
			foreach (char c in s.ToUpperInvariant())
			{
				if ("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789_".IndexOf(c) < 0)
				{
					result= false;
					break;
				}
			} // foreach (char c in s.ToUpperInvariant())
			// An empty string gets through the loop, so it is rejected here.
			result= result && s.Length > 0;
			return result;
		}

		/// <summary>
		/// Checks if a string is a valid ADIF date
		/// </summary>
		/// <param name="data">The string to be validated</param>
		/// <param name="result">Set to the equivalent DateTime value if the return value is true, otherwise <see cref="DateTime.MinValue"/></param>
		/// <returns>True if data is a valid ADIF date</returns>
		public static bool TryParseDate(string data, out DateTime result)
		{
			bool valid= false;
			result= DateTime.MinValue;
			try
			{
				if (data.Length == 8)
				{
					string year= data.Substring(0, 4);
					string month= data.Substring(4, 2);
					string day= data.Substring(6, 2);
					int intYear;
					if (AdifDataType.TryParseUnsignedInt(year, out intYear))
					{
						// Years before 1930 are rejected even when the date is otherwise valid.
						if (intYear>= 1930)
						{
							int intMonth;
												if (AdifDataType.TryParseUnsignedInt(month, out intMonth))
							{
								if (intMonth >= 1 && intMonth <= 12)
								{
									int intDay;
									if (AdifDataType.TryParseUnsignedInt(day, out intDay))
									{
										// The 1 to 31 check lets through days the month lacks; the
										// DateTime constructor rejects them, e.g. 20090230 throws
										// and is reported as invalid.
										if (intDay >= 1 && intDay <= 31)
										{
											try
											{
												result= new DateTime(intYear, intMonth, intDay);
												valid= true;
											}
											catch (ArgumentOutOfRangeException) { }
										}
									}
								}
							}
						}
					}
				}
			}
			catch
			{
				// If anything goes wrong it's an invalid date
			}
			return valid;
		}

		internal static bool TryParseTime(string data, out TimeSpan result)
		{
			bool valid= false;
			result= TimeSpan.Zero;
			try
			{
				string d= data;
				// HHMM is padded to HHMMSS with zero seconds, so "1545" is parsed as "154500".
				if (d.Length == 4) d= d + "00";
				if (d.Length == 6)
				{
					string hour= d.Substring(0, 2);
					string minute= d.Substring(2, 2);
					string second= d.Substring(4, 2);
					int intHour;
					if (AdifDataType.TryParseUnsignedInt(hour, out intHour))
					{
						if (intHour >= 0 && intHour <= 23)
						{
							int intMinute;
							if (AdifDataType.TryParseUnsignedInt(minute, out intMinute))
							{
								if (intMinute >= 0 && intMinute <= 59)
								{
									int intSecond;
									if (AdifDataType.TryParseUnsignedInt(second, out intSecond))
									{
										if (intSecond >= 0 && intSecond <= 59)
										{
											result= new TimeSpan(intHour, intMinute, intSecond);
											valid= true;
										}
									}
								}
							}
						}
					}
				}
			}
			catch { }	// If anything goes wrong it's an invalid time
			return valid;
		}

		/// <summary>
		/// Converts data in a field of type DATE to a DateTime.
		/// If the field is not a valid date a called defined error handler is called and an exception is thrown.
		/// </summary>
		/// <param name="field">The field to convert to a date</param>
		/// <returns>The date contained in the field</returns>
		public DateTime ToDate(Field field)
		{
			// The check uses the field's own data type, not this instance, so any AdifDataType
			// instance can be used to make the call.
			if (field.AdifField.DataType.DataType != AdifDataType.DateDataTypeName)
				throw new Exception("ToDate can only convert fields of type Date");

			DateTime dateTime;
			// If parsing fails the error handler is called and, should it return,
			// DateTime.MinValue is returned.
			if (!TryParseDate(field.Data, out dateTime))
				formatError(field.Name, field.Data, "but this is not a valid date.  Dates must be in the form YYYYMMNN with leading zeroes, e.g. 20090430 for 30 April 2009");
			return dateTime;
		}

		/// <summary>
		/// Converts data in a field of type TIME to a TimeSpan.
		/// If the field is not a valid time a called defined error handler is called and an exception is thrown.
		/// </summary>
		/// <param name="field">The field to convert to a time</param>
		/// <returns>The time contained in the field</returns>
		public TimeSpan ToTime(Field field)
		{
			if (field.AdifField.DataType.DataType != AdifDataType.TimeDataTypeName)
				throw new Exception("ToTime can only convert fields of type Time");

			TimeSpan timeSpan;
			// If parsing fails the error handler is called and, should it return, TimeSpan.Zero is
			// returned.
			if (!TryParseTime(field.Data, out timeSpan))
				formatError(field.Name, field.Data, "is not a valid time.  Times must be in the form HHMM or HHMMSS using the 24 hour clock with leading zeroes, e.g. 1545 for 3:45pm or 154530 for 3:45pm and 30 seconds");
			return timeSpan;
		}

	} // public class AdifDataType
} // namespace AdifUtilities
