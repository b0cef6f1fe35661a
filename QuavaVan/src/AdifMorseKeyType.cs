using System;
using System.Collections.Generic;

namespace QuavaVan
{
    /// <summary>
    /// ADIF enumeration for Morse key types - simply a list of string values we accept and ignore anything else
    /// SK - straight key
    /// SS - Sideswiper
    /// BUG - Semi-automatic key plunger
    /// FAB - Fully automatic key plunger
    /// SP - Manual keyer Single Paddle
    /// DP - Manual keyer Dual Paddle
    /// CPU - Computer driven key
    /// </summary>
    public class AdifMorseKeyType
    {
        /// <summary>
        /// Referencing the constants declared below is allowed because consts are compile-time
        /// values, so declaration order does not matter.
        /// </summary>
        private static readonly string[] values = new string[] { MorseKeyTypeSK, MorseKeyTypeSS, MorseKeyTypeBUG, MorseKeyTypeFAB, MorseKeyTypeSP, MorseKeyTypeDP, MorseKeyTypeCPU };
        public const string MorseKeyTypeSK = "SK";
        public const string MorseKeyTypeSS = "SS";
        public const string MorseKeyTypeBUG = "BUG";
        public const string MorseKeyTypeFAB = "FAB";
        public const string MorseKeyTypeSP = "SP";
        public const string MorseKeyTypeDP = "DP";
        public const string MorseKeyTypeCPU = "CPU";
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

            // Trimmed and upper-cased before the ordinal match, e.g. " bug " becomes "BUG";
            // anything else becomes empty. Null throws.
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
            adifValues = new Dictionary<string, string>(values.Length, StringComparer.OrdinalIgnoreCase);
            displayValues = new Dictionary<string, string>(values.Length * 2, StringComparer.OrdinalIgnoreCase);
            // There is one combo slot per entry in values, so the ui table must have exactly as
            // many rows.
            comboValues = new string[values.Length];

            // UI          ADIF Code
            var ui = new string[][]
            {
                new string[] {MorseKeyTypeSK, "Straight Key"},
                new string[] {MorseKeyTypeSS, "Sideswiper"},
                new string[] {MorseKeyTypeBUG, "Mechanical semi-automatic key (bug)"},
                new string[] {MorseKeyTypeFAB, "Mechanical fully-automatic key (bug)"},
                new string[] {MorseKeyTypeSP, "Single Paddle"},
                new string[] {MorseKeyTypeDP, "Dual Paddle"},
                new string[] {MorseKeyTypeCPU, "Computer Driven"},
            };

            int i = 0;
            foreach (string[] pair in ui)
            {
                string val = pair[0];
                string disp = pair[1];
                // Each pair adds one display-text key here and two keys, code and text, in
                // displayValues, which is why that capacity is doubled. Duplicates throw
                // ArgumentException.
                adifValues.Add(disp, val);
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

            // Only display text is accepted: "straight key" gives "SK", but "SK" gives empty.
            return adifValues.ContainsKey(value) ? adifValues[value] : string.Empty;
        }

        public static string[] GetComboItems()
        {
            if (comboValues == null)
            {
                InitialiseDisplayValues();
            }
            // Returns the shared static array, not a copy.
            return comboValues;
        }
    }
}
