namespace QuavaVan {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using AdifUtilities;
    using ControlLibrary;

    /// <summary>
    /// This class provides SOTA specific conversions between the format used on the
    /// SOTA web site and the format used within the ADIF log file.
    /// </summary>
    public class AdifSotaRef {
        private static readonly char[] slashSeparator = { '/' };

        /// <summary>
        /// Converts a SOTA REF from the format used on the SOTA web site
        /// to the form used in an ADIF file.
        /// 
        /// The SOTA REF on the SOTA web site is assumed to have this form:
        ///     "LM/ST-123"
        /// The REF is upper-cased and kept in that form when it is valid;
        /// an invalid REF yields an empty string.
        /// Ideally, this should have been done with a regular expression.
        /// </summary>
        /// <param name="value">the REF in the SOTA web site format</param>
        /// <returns>the ADIF string</returns>
        public static string StringToDb(string value) {
            // Upper-casing comes first, so a valid REF is returned upper-cased. A null value
            // throws here.
            value = value.ToUpper();
            string[] parts = value.Split(slashSeparator);
            // Exactly one slash is required, so "LM/ST-123" splits into "LM" and "ST-123"; no
            // slash or two slashes gives an empty string.
            if (parts.Length != 2) {
                value = string.Empty;
            } else {
                string dir = parts[0];
                string syntax = parts[1];
                // The part after the slash must be exactly six characters: two letters, a hyphen
                // and three digits, as in "ST-123".
                if (
                    syntax.Length != 6
                    || !char.IsLetter(syntax[0])
                    || !char.IsLetter(syntax[1])
                    || syntax[2] != '-'
                    || !char.IsDigit(syntax[3])
                    || !char.IsDigit(syntax[4])
                    || !char.IsDigit(syntax[5])) {
                    value = string.Empty;
                } else {
                    // The prefix before the slash may hold only letters and digits; any other
                    // character empties the result.
                    foreach (char c in dir) {
                        if (!char.IsDigit(c) && !char.IsLetter(c)) {
                            value = string.Empty;
                            break;
                        }
                    }
                }
            }

            return value;
        }


        /// <summary>
        /// This function would convert the format in the ADIF log file to the
        /// format on the SOTA web site, except there's no difference.
        /// </summary>
        /// <param name="value">the ADIF SOTA REF</param>
        /// <returns>the SOTA web site SOTA REF</returns>
        public static string DbToString(string value) {
            return value;
        }
    }


    /// <summary>
    /// This class provides USA state conversions between the format used on the
    /// ARRL web site and the format used within the ADIF log file.
    /// </summary>
    public class AdifState {
        public static string StringToDb(string value, int dxcc) {
            // Entities other than Canada, Alaska, Hawaii and the USA return the value unchanged.
            switch ((DxccEntity)dxcc) {
                case DxccEntity.Canada:
                    // The value goes through GetStateAbbreviation only when GetStateName yields an
                    // empty string for it; otherwise it is kept as given.
                    if (CanadianStates.GetStateName(value).Length == 0) {
                        value = CanadianStates.GetStateAbbreviation(value);
                    }
                    break;

                case DxccEntity.Alaska:
                case DxccEntity.Hawaii:
                case DxccEntity.Usa:
                    if (UsaStates.GetStateName(value).Length == 0) {
                        value = UsaStates.GetStateAbbreviation(value);
                    }
                    break;
            }

            return value;
        }
    }


    class LoggingDefaults {
        private static List<string> bands;
        private static List<string> modes;

        public static List<string> Bands {
            get {
                // The list is built on first use and the same instance is returned after that, so
                // changes made by a caller are seen by every later caller.
                if (bands == null) {
                    bands = new List<string>(Utilities.BandTable.Length);
                    foreach (Utilities.BandEntry entry in Utilities.BandTable) {
                        bands.Add(entry.band);
                    }
                }
                return bands;
            }
        }

        public static string DefaultBand {
            get {
                return "80m";
            }
        }

        public static List<string> Modes {
            get {
                // The combined list is fetched once and then shared in the same way as Bands.
                if (modes == null) {
                    modes = AdifMode.GetCombinedList();
                }
                return modes;
            }
        }

        public static string DefaultMode {
            get {
                return "CW";
            }
        }
    }
}
