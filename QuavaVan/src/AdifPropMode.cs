/*
 * Checks and translates ADIF propagation mode codes. StringToDb tests a raw string against the
 * fixed code list. The three getters share static lookups that InitialiseDisplayValues builds
 * together on the first call to any of them. A code or its description resolves to the
 * description, but only a description resolves back to a code, and the combo array keeps the
 * table's order.
 */
using System;
using System.Collections.Generic;

namespace QuavaVan
{
    /// <summary>
    /// ADIF enumeration for propagation modes
    /// </summary>
    public class AdifPropMode
    {
        /// <summary>
        /// Whitelist for StringToDb; its length also sizes the lookups, so the table below must not
        /// have more rows than this array holds.
        /// </summary>
        private static readonly string[] values = new string[] { "AS", "AUE", "AUR", "BS", "ECH", "EME", "ES", "F2", "FAI", "GWAVE", "INTERNET", "ION", "IRL", "LOS", "MS", "RPT", "RS", "SAT", "TEP", "TR" };
        /// <summary>
        /// These codes are also used inside the table below, so the table and any comparison
        /// against these constants share the same text.
        /// </summary>
        public const string Ech = "ECH";
        public const string Internet = "INTERNET";
        public const string Irl = "IRL";
        public const string Rpt = "RPT";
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

            // Normalises before the exact, case-sensitive comparison; a null value throws here,
            // and " sat " becomes "SAT".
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
                // Unknown codes are blanked rather than rejected, so "XYZ" is stored as an empty
                // string.
                value = string.Empty;
            }
            return value;
        }

        private static void InitialiseDisplayValues()
        {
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
                new string[] {Ech, "EchoLink"},
                new string[] {"EME", "Earth-Moon-Earth"},
                new string[] {"ES", "Sporadic E"},
                new string[] {"F2", "F2 Reflection"},
                new string[] {"FAI", "Field Aligned Irregularities"},
                new string[] {"GWAVE", "Ground Wave"},
                new string[] {Internet, "Internet-assisted"},
                new string[] {"ION", "Ionoscatter"},
                new string[] {Irl, "IRLP"},
                new string[] {"LOS", "Line of Sight (includes transmission through obstacles such as walls)"},
                new string[] {"MS", "Meteor scatter"},
                new string[] {Rpt, "Terrestrial or atmospheric repeater or transponder"},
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
                // Add throws on a duplicate key, so every code and every description must be
                // unique when compared without case.
                adifValues.Add(disp, val);
                displayValues.Add(val, disp);
                // The description maps to itself so an already displayed value passes through:
                // "ech" and "echolink" both give "EchoLink".
                displayValues.Add(disp, disp);
                comboValues[i++] = disp;
            }
        }

        public static string GetDisplayValue(string value)
        {
            // Each getter tests only its own field, which works because one initialisation fills
            // all three.
            if (displayValues == null) InitialiseDisplayValues();

            return displayValues.ContainsKey(value) ? displayValues[value] : string.Empty;
        }

        public static string GetAdifValue(string value)
        {
            if (adifValues == null) InitialiseDisplayValues();

            // Only descriptions are keys here, so "Satellite" gives "SAT" but "SAT" gives an empty
            // string.
            return adifValues.ContainsKey(value) ? adifValues[value] : string.Empty;
        }

        public static string[] GetComboItems()
        {
            if (comboValues == null)
            {
                InitialiseDisplayValues();
            }
            // Returns the shared array itself, so a change made by one caller shows up in every
            // later call.
            return comboValues;
        }
    }
}
