using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace QuavaVan
{
    /// <summary>
    /// A collection of UI exposable values written to be compatible with ADIF MODE and SUBMODE
    /// </summary>
    public class AdifMode
    {
        /// <summary>
        /// Key is a MODE name. The value is true when the name is deprecated as a mode and must
        /// also exist as a SUBMODE key, and false for a current mode. The default comparer is
        /// case-sensitive, so lookups need upper-case keys.
        /// </summary>
        private static Dictionary<string, bool> modes;
        /// <summary>
        /// Maps each SUBMODE name to its parent MODE, which must be a current (false) key in modes.
        /// </summary>
        private static Dictionary<string, string> submodes;

        /// <summary>
        /// Encapsulates the hardcoded MODE and SUBMODE values we support for ADIF 3.1, as well as making them case insensitve.
        /// </summary>
        private static void LoadValues()
        {
            // Both initializers call Add, so a duplicate key throws ArgumentException on first use
            // of the class.
            modes = new Dictionary<string, bool>(100)
            {
                { "AM", false },
                { "ARDOP", false },
                { "ATV", false },
                { "CHIP", false },
                { "CLO", false },
                { "CONTESTI", false },
                { "CW", false },
                { "DIGITALVOICE", false },
                { "DOMINO", false },
                { "DYNAMIC", false },
                { "FAX", false },
                { "FM", false },
                { "FSK441", false },
                { "FSK", false },
                { "FT8", false },
                { "HELL", false },
                { "ISCAT", false },
                { "JT4", false },
                { "JT6M", false },
                { "JT9", false },
                { "JT44", false },
                { "JT65", false },
                { "MFSK", false },
                { "MSK144", false },
                { "MTONE", false },
                { "MT63", false },
                { "OLIVIA", false },
                { "OPERA", false },
                { "PAC", false },
                { "PAX", false },
                { "PKT", false },
                { "PSK", false },
                { "PSK2K", false },
                { "Q15", false },
                { "QRA64", false },
                { "ROS", false },
                { "RTTY", false },
                { "RTTYM", false },
                { "SSB", false },
                { "SSTV", false },
                { "T10", false },
                { "THOR", false },
                { "THRB", false },
                { "TOR", false },
                { "V4", false },
                { "VOI", false },
                { "WINMOR", false },
                { "WSPR", false },

                // deprecated modes - it's easier to handle modes AND submodes in the same logic code
                { "AMTORFEC", true },
                { "ASCI", true },
                { "C4FM", true },
                { "CHIP64", true },
                { "CHIP128", true },
                { "DOMINOF", true },
                { "DSTAR", true },
                { "FMHELL", true },
                { "FSK31", true },
                { "GTOR", true },
                { "HELL80", true },
                { "HFSK", true },
                { "JT4A", true },
                { "JT4B", true },
                { "JT4C", true },
                { "JT4D", true },
                { "JT4E", true },
                { "JT4F", true },
                { "JT4G", true },
                { "JT65A", true },
                { "JT65B", true },
                { "JT65C", true },
                { "MFSK8", true },
                { "MFSK16", true },
                { "PAC2", true },
                { "PAC3", true },
                { "PAX2", true },
                { "PCW", true },
                { "PSK10", true },
                { "PSK31", true },
                { "PSK63", true },
                { "PSK63F", true },
                { "PSK125", true },
                { "PSKAM10", true },
                { "PSKAM31", true },
                { "PSKAM50", true },
                { "PSKFEC31", true },
                { "PSKHELL", true },
                { "QPSK31", true },
                { "QPSK63", true },
                { "QPSK125", true },
                { "THRBX", true }
            };

            /* generate a fully populated submode to mode dictionary from the table at https://www.adif.org/312/ADIF_312.htm#QSO_Fields
             */
            submodes = new Dictionary<string, string>(200)
            {
                { "8PSK125", "PSK" },
                { "8PSK125F", "PSK" },
                { "8PSK125FL", "PSK" },
                { "8PSK250", "PSK" },
                { "8PSK250F", "PSK" },
                { "8PSK250FL", "PSK" },
                { "8PSK500", "PSK" },
                { "8PSK500F", "PSK" },
                { "8PSK1000", "PSK" },
                { "8PSK1000F", "PSK" },
                { "8PSK1200F", "PSK" },
                { "AMTORFEC", "TOR" },
                { "ASCI", "RTTY" },
                { "C4FM", "DIGITALVOICE" },
                { "CHIP64", "CHIP" },
                { "CHIP128", "CHIP" },
                { "DMR", "DIGITALVOICE" },
                { "DOM-M", "DOMINO" },
                { "DOM4", "DOMINO" },
                { "DOM5", "DOMINO" },
                { "DOM8", "DOMINO" },
                { "DOM11", "DOMINO" },
                { "DOM16", "DOMINO" },
                { "DOM22", "DOMINO" },
                { "DOM44", "DOMINO" },
                { "DOM88", "DOMINO" },
                { "DOMINOEX", "DOMINO" },
                { "DOMINOF", "DOMINO" },
                { "DSTAR", "DIGITALVOICE" },
                { "FMHELL", "HELL" },
                { "FREEDV", "DIGITALVOICE" },
                { "FSK31", "PSK" },
                { "FSKH105", "HELL" },
                { "FSKH245", "HELL" },
                { "FSKHELL", "HELL" },
                { "FSQCALL", "MFSK" },
                { "FST4", "MFSK" },
                { "FST4W", "MFSK" },
                { "FT4", "MFSK" },
                { "GTOR", "TOR" },
                { "HELL80", "HELL" },
                { "HELLX5", "HELL" },
                { "HELLX9", "HELL" },
                { "HFSK", "HELL" },
                { "ISCAT-A", "ISCAT" },
                { "ISCAT-B", "ISCAT" },
                { "JS8", "MFSK" },
                { "JT4A", "JT4" },
                { "JT4B", "JT4" },
                { "JT4C", "JT4" },
                { "JT4D", "JT4" },
                { "JT4E", "JT4" },
                { "JT4F", "JT4" },
                { "JT4G", "JT4" },
                { "JT9-1", "JT9" },
                { "JT9-2", "JT9" },
                { "JT9-5", "JT9" },
                { "JT9-10", "JT9" },
                { "JT9-30", "JT9" },
                { "JT9A", "JT9" },
                { "JT9B", "JT9" },
                { "JT9C", "JT9" },
                { "JT9D", "JT9" },
                { "JT9E", "JT9" },
                { "JT9E FAST", "JT9" },
                { "JT9F", "JT9" },
                { "JT9F FAST", "JT9" },
                { "JT9G", "JT9" },
                { "JT9G FAST", "JT9" },
                { "JT9H", "JT9" },
                { "JT9H FAST", "JT9" },
                { "JT65A", "JT65" },
                { "JT65B", "JT65" },
                { "JT65B2", "JT65" },
                { "JT65C", "JT65" },
                { "JT65C2", "JT65" },
                { "JTMS", "MFSK" },
                { "LSB", "SSB" },
                { "M17", "DIGITALVOICE" },
                { "MFSK4", "MFSK" },
                { "MFSK8", "MFSK" },
                { "MFSK11", "MFSK" },
                { "MFSK16", "MFSK" },
                { "MFSK22", "MFSK" },
                { "MFSK31", "MFSK" },
                { "MFSK32", "MFSK" },
                { "MFSK64", "MFSK" },
                { "MFSK64L", "MFSK" },
                { "MFSK128", "MFSK" },
                { "MFSK128L", "MFSK" },
                { "NAVTEX", "TOR" },
                { "OLIVIA 4/125", "OLIVIA" },
                { "OLIVIA 4/250", "OLIVIA" },
                { "OLIVIA 8/250", "OLIVIA" },
                { "OLIVIA 8/500", "OLIVIA" },
                { "OLIVIA 16/500", "OLIVIA" },
                { "OLIVIA 16/1000", "OLIVIA" },
                { "OLIVIA 32/1000", "OLIVIA" },
                { "OPERA-BEACON", "OPERA" },
                { "OPERA-QSO", "OPERA" },
                { "PAC2", "PAC" },
                { "PAC3", "PAC" },
                { "PAC4", "PAC" },
                { "PAX2", "PAX" },
                { "PCW", "CW" },
                { "PSK10", "PSK" },
                { "PSK31", "PSK" },
                { "PSK63", "PSK" },
                { "PSK63F", "PSK" },
                { "PSK63RC10", "PSK" },
                { "PSK63RC20", "PSK" },
                { "PSK63RC32", "PSK" },
                { "PSK63RC4", "PSK" },
                { "PSK63RC5", "PSK" },
                { "PSK125", "PSK" },
                { "PSK125RC10", "PSK" },
                { "PSK125RC12", "PSK" },
                { "PSK125RC16", "PSK" },
                { "PSK125RC4", "PSK" },
                { "PSK125RC5", "PSK" },
                { "PSK250", "PSK" },
                { "PSK250RC2", "PSK" },
                { "PSK250RC3", "PSK" },
                { "PSK250RC5", "PSK" },
                { "PSK250RC6", "PSK" },
                { "PSK250RC7", "PSK" },
                { "PSK500", "PSK" },
                { "PSK500RC2", "PSK" },
                { "PSK500RC3", "PSK" },
                { "PSK500RC4", "PSK" },
                { "PSK800RC2", "PSK" },
                { "PSK1000", "PSK" },
                { "PSK1000RC2", "PSK" },
                { "PSKAM10", "PSK" },
                { "PSKAM31", "PSK" },
                { "PSKAM50", "PSK" },
                { "PSKFEC31", "PSK" },
                { "PSKHELL", "HELL" },
                { "QPSK31", "PSK" },
                { "Q65", "MFSK" },
                { "QPSK63", "PSK" },
                { "QPSK125", "PSK" },
                { "QPSK250", "PSK" },
                { "QPSK500", "PSK" },
                { "QRA64A", "QRA64" },
                { "QRA64B", "QRA64" },
                { "QRA64C", "QRA64" },
                { "QRA64D", "QRA64" },
                { "QRA64E", "QRA64" },
                { "ROS-EME", "ROS" },
                { "ROS-HF", "ROS" },
                { "ROS-MF", "ROS" },
                { "SCAMP_FAST", "FSK" },
                { "SCAMP_OO", "MTONE" },
                { "SCAMP_OO_SLW", "MTONE" },
                { "SCAMP_SLOW", "FSK" },
                { "SCAMP_VSLOW", "FSK" },
                { "SIM31", "PSK" },
                { "SITORB", "TOR" },
                { "SLOWHELL", "HELL" },
                { "THOR-M", "THOR" },
                { "THOR4", "THOR" },
                { "THOR5", "THOR" },
                { "THOR8", "THOR" },
                { "THOR11", "THOR" },
                { "THOR16", "THOR" },
                { "THOR22", "THOR" },
                { "THOR25X4", "THOR" },
                { "THOR50X1", "THOR" },
                { "THOR50X2", "THOR" },
                { "THOR100", "THOR" },
                { "THRBX", "THRB" },
                { "THRBX1", "THRB" },
                { "THRBX2", "THRB" },
                { "THRBX4", "THRB" },
                { "THROB1", "THRB" },
                { "THROB2", "THRB" },
                { "THROB4", "THRB" },
                { "USB", "SSB" },
                { "VARA HF", "DYNAMIC" },
                { "VARA SATELLITE", "DYNAMIC" },
                { "VARA FM 1200", "DYNAMIC" },
                { "VARA FM 9600", "DYNAMIC" }
            };
        }

        /// <summary>
        /// Debug self-check of the tables and of StringToDb. Debug.Assert calls are removed from
        /// Release builds, but the indexer reads below still run and throw KeyNotFoundException on
        /// a broken table.
        /// </summary>
        public static void VerifyModeSubmodeDictionaries()
        {
            // Every public entry point loads the tables on first use, so no separate
            // initialisation call is needed.
            if (modes == null) LoadValues();

            // verify that any recursive dictionary codes are identical due to deprecated modes
            foreach (string modeKey in modes.Keys)
            {
                // A deprecated mode must also be a submode key; the indexer read below throws
                // KeyNotFoundException if it is not.
                if (modes[modeKey])
                {
                    // see if there's a submodes entry by the same name
                    _ = submodes[modeKey];
                }
                else
                {
                    // A current mode must never also be a submode key.
                    // GetModeSubmodeFromCombinedEntry checks modes first, so such a name would
                    // never be treated as a submode.
                    Debug.Assert(!submodes.ContainsKey(modeKey));
                }
            }
            foreach (string submodeKey in submodes.Keys)
            {
                string parentMode = submodes[submodeKey];
                // Every parent must be a current mode. A deprecated parent fails the assert, and a
                // parent missing from modes throws KeyNotFoundException.
                Debug.Assert(!modes[parentMode]);
            }

            /* some basic testing of the code
             */
            var mode = "AMTORFEC";
            // A deprecated mode with an empty submode becomes its parent mode, with the old name
            // as submode.
            var submode = "";
            StringToDb(ref mode, ref submode);
            Debug.Assert((mode == "TOR") && (submode == "AMTORFEC"));
            mode = "SSB";
            submode = "";
            StringToDb(ref mode, ref submode);
            Debug.Assert((mode == "SSB") && (submode == ""));
            mode = "SSB";
            submode = "USB";
            StringToDb(ref mode, ref submode);
            Debug.Assert((mode == "SSB") && (submode == "USB"));
            mode = "CW";
            submode = "CW 15 wpm";
            StringToDb(ref mode, ref submode);
            // A submode not in the table is kept, only trimmed and upper-cased.
            Debug.Assert((mode == "CW") && (submode == "CW 15 wpm".ToUpper()));
            mode = "JUNK1";
            submode = "JUNK2";
            StringToDb(ref mode, ref submode);
            // An unknown mode clears both fields, whatever the submode.
            Debug.Assert((mode == "") && (submode == ""));
            mode = "CW";
            submode = "USB";
            StringToDb(ref mode, ref submode);
            // A known submode of another mode is cleared: USB belongs to SSB, not CW.
            Debug.Assert((mode == "CW") && (submode == ""));
        }

        /// <summary>
        /// Given an entry, returns the mode/submode as needed by ADIF.
        /// If the entry is a mode (not a submode), return the mode and an empty submode string.
        /// </summary>
        /// <param name="entry">mode or submode name</param>
        /// <param name="mode">ADIF MODE value</param>
        /// <param name="submode">ADIF SUBMODE value</param>
        public static void GetModeSubmodeFromCombinedEntry(string entry, out string mode, out string submode)
        {
            // Lookups are exact and case-sensitive, so entry must already be upper-case. A null
            // entry throws ArgumentNullException.
            if (modes == null) LoadValues();

            mode = string.Empty;
            submode = string.Empty;
            // Deprecated names fail this test and fall through to the submode branch, e.g. "PSK31"
            // gives mode "PSK" and submode "PSK31".
            if (modes.ContainsKey(entry) && !modes[entry])
            {
                mode = entry;
            }
            else if (submodes.ContainsKey(entry))
            {
                submode = entry;
                mode = submodes[entry];
            }

            // else not found, both already string.empty
        }

        /// <summary>
        /// Given a mode and a submode (as generated by GetModeSubmodeFromCombinedEntry or the database),
        /// return a "mixed" string that can be sent to external applications, such as LotW and eQSL.  
        /// If submode is found in the dictionary, return it, otherwise return the mode.
        /// </summary>
        /// <param name="mode">Confirmed mode string</param>
        /// <param name="submode">Confirmed submode string</param>
        /// <returns>string</returns>
        public static string GetCombinedEntryFromModeSubmode(string mode, string submode)
        {
            if (modes == null) LoadValues();

            // A submode outside the table falls back to the mode. For example, ("CW", "CW 15 WPM")
            // returns "CW", while ("SSB", "USB") returns "USB". A null submode throws.
            if (!submodes.ContainsKey(submode))
            {
                submode = string.Empty;
            }
            return submode.Length > 0 ? submode : mode;
        }

        /// <summary>
        /// Return a list of all modes and submodes.  The modes are defined
        /// as the keys where the value is false, followed by all submodes.
        /// </summary>
        /// <returns>list of strings</returns>
        public static List<string> GetCombinedList()
        {
            if (modes == null) LoadValues();

            var list = new List<string>(modes.Count + submodes.Count);
            // Deprecated names are skipped here but still listed once through the submode keys,
            // since each is also a submode.
            foreach(string m in modes.Keys)
            {
                if (!modes[m])
                {
                    list.Add(m);
                }
            }
            list.AddRange(submodes.Keys);
            // A new list is built on each call.
            return list;
        }

        /// <summary>
        /// Normalizes database strings to be compatible with ADIF
        /// </summary>
        /// <param name="mode">Existing submode or mode, at return it is the normalized value, or String.Empty if not found</param>
        /// <param name="submode">Existing submode, turned to string.empty if not valid for the mode.  If mode is deprecated, set to the old mode value</param>
        public static void StringToDb(ref string mode, ref string submode)
        {
            if (modes == null) LoadValues();

            // Neither argument may be null. Upper-casing is needed because the dictionaries
            // compare case-sensitively.
            mode = mode.Trim().ToUpper();
            submode = submode.Trim().ToUpper();
            // These two names are rewritten before the lookup and replace any submode the caller
            // supplied. The result matches the deprecated-mode path below: DIGITALVOICE with the
            // old name as submode.
            if ((mode == "C4FM") || (mode == "DSTAR"))
            {
                submode = mode;
                mode = "DIGITALVOICE";
            }
            // For a current mode, a submode absent from the table is kept as given; only a known
            // submode of a different parent is cleared.
            if (modes.TryGetValue(mode, out bool isDeprecated))
            {
                // mode is from our list
                if (isDeprecated) // must be a submode
                {
                    // Any submode the caller passed is discarded in favour of the deprecated name.
                    submode = mode;
                    // On a miss TryGetValue leaves mode null; the fallback below restores it from
                    // submode.
                    if (!submodes.TryGetValue(submode, out mode))
                    {
                        // just set it to whatever the submode is
                        mode = submode;
                        submode = string.Empty;
                        // mode now holds the deprecated name, which is what the message reports.
                        Logger.Log2(string.Format("Internal error: Unable to locate deprecated MODE {0} in SUBMODE dictionary",mode));
                    }
                }
                else
                {
                    // it's a currently defined mode, see if there's a currently defined submode
                    if (submodes.ContainsKey(submode) && submodes[submode] != mode)
                    {
                        // clear the submode - not a valid submode for this mode
                        submode = string.Empty;
                    }
                }
            }
            else
            {
                // what we got from the database isn't in our dictionary, so clean it out
                mode = String.Empty;
                submode = String.Empty;
            }
        }
    }
}
