using System;
using System.Collections.Generic;

namespace QuavaVan
{
	/// <summary>
	/// Provides support for the most simple string based ADIF Value types (strings) by using a
	/// hash table of legal values, each keyed by a legal value string.
	/// </summary>
	public abstract class AdifEnumeration
	{
		private readonly string[] values = { "AS", "AUE", "AUR", "BS", "ECH", "EME", "ES", "F2", "FAI", "GWAVE",
			"INTERNET", "ION", "IRL", "LOS", "MS", "RPT", "RS", "SAT", "TEP", "TR" };
		/// <summary>
		/// These are static, so every subclass shares one set of tables.
		/// </summary>
		private static Dictionary<string, string> adifValues;
		private static Dictionary<string, string> displayValues;
		private static string[] comboValues;

		protected AdifEnumeration() { }

		/// <summary>
		/// Convenience method to check the validity of the string and
		/// invalidate it (set it to an empty string) if it's not valid.
		/// </summary>
		public string StringToDb(string value)
		{
			bool valid = false;

			// The match below is ordinal, so the value is trimmed and upper-cased first. Null
			// throws NullReferenceException.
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

        // This dictionary maps the adif code to a string that includes a more descriptive full name for the code.
        // Both the code and the descriptive name are accepted as inputs.
        private void InitialiseDisplayValues()
        {
            // Both dictionaries ignore case. adifValues is keyed by display text only.
            // displayValues holds each code and each display text, hence twice the capacity.
            adifValues = new Dictionary<string, string>(values.Length, StringComparer.OrdinalIgnoreCase);
            displayValues = new Dictionary<string, string>(values.Length * 2, StringComparer.OrdinalIgnoreCase);
            comboValues = new string[values.Length];

            // UI          ADIF Code
            var ui = new string[][]
            {
                new string[] {"AS", "Aircraft Scatter"},
                new string[] {"AUE", "Aurora-E"},
                new string[] {"AUR", "Aurora"},
                new string[] {"BS", "Back scatter"},
                new string[] {"ECH", "EchoLink"},
                new string[] {"EME", "Earth-Moon-Earth"},
                new string[] {"ES", "Sporadic E"},
                new string[] {"F2", "F2 Reflection"},
                new string[] {"FAI", "Field Aligned Irregularities"},
                new string[] {"GWAVE", "Ground Wave"},
                new string[] {"INTERNET", "Internet-assisted"},
                new string[] {"ION", "Ionoscatter"},
                new string[] {"IRL", "IRLP"},
                new string[] {"LOS", "Line of Sight (includes transmission through obstacles such as walls)"},
                new string[] {"MS", "Meteor scatter"},
                new string[] {"RPT", "Terrestrial or atmospheric repeater or transponder"},
                new string[] {"RS", "Rain scatter"},
                new string[] {"SAT", "Satellite"},
                new string[] {"TEP", "Trans-equatorial"},
                new string[] {"TR", "Tropospheric ducting"},
            };

            int i = 0;
            foreach (string[] pair in ui)
            {
                string val = pair[0];
                string disp = pair[1];
                // Add throws ArgumentException on a duplicate, so no display text may equal a code
                // or another text, ignoring case.
                adifValues.Add(disp, val);
                displayValues.Add(val, disp);
                displayValues.Add(disp, disp);
                // comboValues keeps the table order for the selection list.
                comboValues[i++] = disp;
            }
        }

        public string GetDisplayValue(string value)
        {
            if (displayValues == null) InitialiseDisplayValues();

            // Unknown values give an empty string; a null value throws ArgumentNullException.
            return displayValues.ContainsKey(value) ? displayValues[value] : string.Empty;
        }

        public string GetAdifValue(string value)
        {
            if (adifValues == null) InitialiseDisplayValues();

            return adifValues.ContainsKey(value) ? adifValues[value] : string.Empty;
        }

        public string[] GetComboItems()
        {
            if (comboValues == null)
            {
                InitialiseDisplayValues();
            }
            return comboValues;
        }
    }
}
