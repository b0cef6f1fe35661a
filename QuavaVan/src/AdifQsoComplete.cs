/*
 * Normalises and translates the QSO_COMPLETE codes Y, N, NIL and ?, using the same lazily built,
 * case-insensitive code and description lookups as the other enumeration classes.
 */
using System;
using System.Collections.Generic;

namespace QuavaVan
{
	/// <summary>
	/// Provides support for the Y/N/NIL/? ADIF enumeration QSO_COMPLETE
	/// </summary>
	public class AdifQsoComplete
	{
		private static readonly string[] values = new string[] {"Y", "N", "NIL", "?"};
		private static Dictionary<string, string> adifValues;
		private static Dictionary<string, string> displayValues;
		private static string[] comboValues;

		/// <summary>
		/// Convenience method to check the validity of the string and
		/// invalidate it (set it to an empty string) if it's not valid.
		/// </summary>
		public static string StringToDb(string value)
		{
			bool valid = false;

			// Trimming and uppercasing come first, so " nil " becomes "NIL"; anything outside the
			// four codes, such as "maybe", returns empty.
			value = value.Trim().ToUpper();
			foreach (string val in values)
			{
				if (value == val)
				{
					valid = true;
					break;
				}
			}
			if (!valid)
			{
				value = string.Empty;
			}
			return value;
		}

		private static void InitialiseDisplayValues()
		{
			// All three lookups are created together, so the null test in any getter is enough to
			// trigger this once.
			adifValues = new Dictionary<string, string>(values.Length, StringComparer.OrdinalIgnoreCase);
			displayValues = new Dictionary<string, string>(values.Length * 2, StringComparer.OrdinalIgnoreCase);
			comboValues = new string[values.Length];

			// UI          ADIF Code
			var ui = new string[][]
			{
                new string[] {"Y", "Yes"},
                new string[] {"N", "No"},
                new string[] {"NIL", "Not heard"},
                new string[] {"?", "Uncertain"},
			};

			int i = 0;
			foreach(string[] pair in ui)
			{
				string val = pair[0];
				string disp = pair[1];
				adifValues.Add(disp, val);
				// Code and description both become keys, so GetDisplayValue accepts "?" or
				// "uncertain" and returns "Uncertain".
				displayValues.Add(val, disp);
			    displayValues.Add(disp, disp);
				comboValues[i++] = disp;
			}
		}

		public static string GetDisplayValue(string value)
		{
			if (displayValues == null) InitialiseDisplayValues();

			return displayValues.ContainsKey(value) ? displayValues[value] : string.Empty;
		}

        public static string GetAdifValue(string value)
		{
			if (adifValues == null) InitialiseDisplayValues();

			// This is a reverse lookup from a description only: "not heard" gives "NIL", while a
			// bare code gives an empty string.
			return adifValues.ContainsKey(value) ? adifValues[value] : string.Empty;
		}

		public static string[] GetComboItems()
		{
			if (comboValues == null)
			{
				InitialiseDisplayValues();
			}
			return comboValues;
		}
	}
}
