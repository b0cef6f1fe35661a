/*
 * A lookup that always reports no match, with null name and number and '_', plus a helper that
 * splits a number string into digits and a letter.
 */
using System;

namespace QuavaVan
{
	internal class SkccLookup : LookupBase
	{
		public bool LookUp(string callsign, out string name, out string number, out char qualification)
		{
			name = null;
			number = null;
			qualification = '_';
			return false;
		}

		/// <summary>
		/// Initialize the internal lists.  Only applicable for the SKCC lookup
		/// </summary>
		/// <returns>Always DateTime.MinValue</returns>
		protected override DateTime initializeList()
		{
			return DateTime.MinValue;
		}

		/// <summary>
		/// Digits are joined and the last non-digit becomes the qualification, so "01234T" gives
		/// "1234" and 'T'; with no digits, Int32.Parse throws.
		/// </summary>
		public static void SplitNumber(string full, out string number, out char qualification)
		{
			number = "";
			qualification = '_';

			foreach (char ch in full.ToCharArray())
			{
				if ((ch >= '0') && (ch <= '9'))
				{
					number += ch;
				}
				else
				{
					qualification = ch;
				}
			}

			number = Int32.Parse(number).ToString();
		}
	}
}
