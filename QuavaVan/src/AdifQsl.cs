using System;
using System.Collections.Generic;

namespace QuavaVan
{
    /// <summary>
    /// Provides support for the QSL card enumerations (Sent, EqslSent, Rcvd, EqslRcvd)
    /// </summary>
    public class AdifQsl<T>
    {
        /// <summary>
        /// Static fields of a generic class exist once per closed type, so each derived class below
        /// keeps its own tables through AdifQsl of itself.
        /// </summary>
        protected static string stringToDbInit;
        protected static string needsDateInit;
        protected static Dictionary<string, string> adifValues;
        protected static Dictionary<string, string> displayValues;
        protected static string[] comboValues;
        protected static string[][] pairsInit;
        /// <summary>
        /// Set by InitialiseDisplayValues for the closed type whose Initialize ran.
        /// </summary>
        private static bool initialized = false;

        /// <summary>
        /// Convenience method to check the validity of the string and
        /// invalidate it (set it to an empty string) if it's not valid.
        /// </summary>
        public static string StringToDb(string value)
        {
            // InitialiseAll fills all four QSL types at once, so first use of any one prepares the
            // rest.
            if (!initialized)
            {
                InitialiseAll();
            }

            // A null value throws NullReferenceException.
            value = value.Trim().ToUpper();
            // Only a one-character value is checked against stringToDbInit, e.g. "x" becomes
            // empty.
            if (value.Length == 1)
            {
                // see if it's valid
                if (AdifQsl<T>.stringToDbInit.IndexOf(value[0]) == -1)
                {
                    // we didn't find this character in the list of valid ones
                    value = string.Empty;
                }
            }

            // for "QslRcvd", they allow a 'V' value
            // internally everywhere else we simply set to 'Y'
            if (value == "V")
            {
                // This runs after the check, so V survives only for the received types whose list
                // includes it: "v" gives "Y" for AdifQslRcvd but empty for AdifQslSent.
                value = "Y";
            }

            return value;
        }

        private static void InitialiseAll()
        {
            AdifQslSent.Initialize();
            AdifEqslSent.Initialize();
            AdifQslRcvd.Initialize();
            AdifEqslRcvd.Initialize();
        }

        protected static void InitialiseDisplayValues()
        {
            // Capacity doubles for displayValues because each pair adds both its code and its
            // display text there. Add throws ArgumentException on a duplicate, ignoring case.
            adifValues = new Dictionary<string, string>(AdifQsl<T>.pairsInit.Length, StringComparer.OrdinalIgnoreCase);
            displayValues = new Dictionary<string, string>(AdifQsl<T>.pairsInit.Length * 2, StringComparer.OrdinalIgnoreCase);
            comboValues = new string[AdifQsl<T>.pairsInit.Length];

            // pairs are specified in the child definition, however the code for these is identical across all types
            var ui = AdifQsl<T>.pairsInit;

            int i = 0;
            foreach (string[] pair in ui)
            {
                string val = pair[0];
                string disp = pair[1];
                adifValues.Add(disp, val);
                displayValues.Add(val, disp);
                displayValues.Add(disp, disp);
                comboValues[i++] = disp;
            }

            // The flag is set last, after all tables are filled.
            initialized = true;
        }

        public static string GetDisplayValue(string value)
        {
            if (!initialized)
            {
                InitialiseAll();
            }

            // A null or empty value returns empty without a lookup.
            return !string.IsNullOrEmpty(value) && AdifQsl<T>.displayValues.ContainsKey(value) ? AdifQsl<T>.displayValues[value] : string.Empty;
        }

        public static string GetAdifValue(string value)
        {
            if (!initialized)
            {
                InitialiseAll();
            }

            // Only display text is accepted, e.g. "QSL card sent" gives "Y" for AdifQslSent.
            return !string.IsNullOrEmpty(value) && AdifQsl<T>.adifValues.ContainsKey(value) ? AdifQsl<T>.adifValues[value] : string.Empty;
        }

        public static string[] GetComboItems()
        {
            if (!initialized)
            {
                InitialiseAll();
            }

            return AdifQsl<T>.comboValues;
        }

        public static bool NeedsDate(string value)
        {
            if (!initialized)
            {
                InitialiseAll();
            }

            // Empty becomes N, which no needsDateInit list contains, so an unset status never
            // needs a date. Null throws.
            if (value.Length == 0)
            {
                // the sent/rcvd fields in the database offical default to "no" if it's not set
                value = "N";
            }

            // The single character is matched ignoring case, e.g. "q" is true for AdifQslSent but
            // false for AdifQslRcvd. Longer values are always false.
            return (value.Length == 1) && (AdifQsl<T>.needsDateInit.IndexOf(Char.ToUpper(value[0])) >= 0);
        }

    }

    /// <summary>
    /// Handles the QslSent specific hardcoded enumeration values.
    /// </summary>
    public class AdifQslSent : AdifQsl<AdifQslSent>
    {
        // This is mostly an execution time version when we want to load an object. It allows us to wait until it's needed to load it,
        // hence eliminating some start time lag.
        internal static void Initialize()
        {
            // Y N R Q I
            stringToDbInit = "YNRQI";

            // The codes mirror stringToDbInit, and row order is the combo order.
            pairsInit = new string[][] {
                new string[] {"Y", "QSL card sent"},
                new string[] {"N", "Do not send a QSL card"},
                new string[] {"R", "Contacted station asked for a QSL card"},
                new string[] {"Q", "Send a QSL card"},
                new string[] {"I", "Ignore -or- QSL card rejected"}
            };

            // Y Q I
            needsDateInit = "YQI";

            // Must run last, after pairsInit is assigned, because it reads pairsInit.
            InitialiseDisplayValues();
        }
    }

    /// <summary>
    /// Handles the EqslSent specific hardcoded enumeration values.
    /// </summary>
    public class AdifEqslSent : AdifQsl<AdifEqslSent>
    {
        // This is mostly an execution time version when we want to load an object. It allows us to wait until it's needed to load it,
        // hence eliminating some start time lag.
        internal static void Initialize()
        {
            // Y N R Q I
            stringToDbInit = "YNRQI";

            pairsInit = new string[][] {
                new string[] {"Y", "eQSL uploaded"},
                new string[] {"N", "Do not upload to eQSL"},
                new string[] {"R", "Contacted station asked for an eQSL"},
                new string[] {"Q", "Upload an eQSL"},
                new string[] {"I", "Ignore -or- eQSL upload rejected"}
            };

            // Y Q I
            needsDateInit = "YQI";

            InitialiseDisplayValues();
        }
    }

    public class AdifQslRcvd : AdifQsl<AdifQslRcvd>
    {
        // This is mostly an execution time consideration. It allows us to wait until it's needed to load it,
        // hence eliminating some start time lag.
        internal static void Initialize()
        {
            // Y N R I V
            stringToDbInit = "YNRIV";

            pairsInit = new string[][] {
                new string[] {"Y", "QSL card received"},
                new string[] {"N", "QSL card not received"},
                new string[] {"R", "I have asked for a QSL card"},
                new string[] {"I", "Ignore -or- QSL card invalid"},
                new string[] {"V", "DXCC award credit granted for the QSL card"}
            };

            // V also needs a date here, while Q is not accepted by the received types.
            needsDateInit = "YIV";

            InitialiseDisplayValues();
        }
    }

    public class AdifEqslRcvd : AdifQsl<AdifEqslRcvd>
    {
        // This is mostly an execution time consideration. It allows us to wait until it's needed to load it,
        // hence eliminating some start time lag.
        internal static void Initialize()
        {
            // Y N R I V
            stringToDbInit = "YNRIV";

            pairsInit = new string[][] {
                new string[] {"Y", "eQSL received"},
                new string[] {"N", "eQSL not received"},
                new string[] {"R", "I have asked for an eQSL"},
                new string[] {"I", "Ignore -or- eQSL invalid"},
                new string[] {"V", "DXCC award credit granted for the eQSL"}
            };

            needsDateInit = "YIV";

            InitialiseDisplayValues();
        }
    }
}
