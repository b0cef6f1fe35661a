using System;
using QuavaVan;
using static QuavaVan.ActivityCore;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// This is the base of the per-year QRS Week converters. Create picks the subclass. The base
    /// month overload only throws; the overload without a month hands on to it.
    /// </summary>
    class EucwQrsWeekConverter
    {
        #region Class constructors
        /// <summary>
        /// The constructor is protected, so instances come only from Create or a subclass.
        /// </summary>
        protected EucwQrsWeekConverter()
        {
        }
        #endregion

        #region Static methods
        public static EucwQrsWeekConverter Create(int year)
        {
            EucwQrsWeekConverter returnValue;

            // The year bands are: up to 2016, 2017 to 2021, 2022, 2023, 2024, and 2025 onward. The
            // tests run in ascending order, so each year lands in the first band it fits.
            if (year <= 2016)
            {
                returnValue = new EucwQrsWeekConverter_2016();
            }
            else if (year <= 2021)
            {
                returnValue = new EucwQrsWeekConverter_2017();
            } 
            else if (year <= 2022)
            {
                returnValue = new EucwQrsWeekConverter_2022();
            } 
            else if (year <= 2023)
            {
                returnValue = new EucwQrsWeekConverter_2023();
            } else if (year <= 2024)
            {
                returnValue = new EucwQrsWeekConverter_2024();
            } else
            {
                returnValue = new EucwQrsWeekConverter_2025();
            }
            return returnValue;
        }
        #endregion
        #region Inherited methods

        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter,
                                     int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, 
                                     bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            throw new ApplicationException("QuavaVan.FistsActivities.EucwQrsWeekConverter.Convert base method should never be called");
        }

        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter, 
                                     FistsActivity activity, out FistsActivityResultSet results)
        {
            // The years before 2025 override only the month overload, so this hands on to it with the month
            // and year of the activity's first session.
            DateTime start = activity.Sessions[0].Start, next = start.AddMonths(1);
            Convert(entrantCallsign, tbl, reporter, start.Month, next.Month, Utilities.MonthNameEnglishLocal(start), start.Year, next.Year, false, activity, out results);
        }
        #endregion

        #region Class private and protected variables
        /// <summary>
        /// The list of club names
        /// </summary>
        private static string[] eucwClubs = null;

        /// <summary>
        /// The full list of clubs, each with its callsign prefixes and country
        /// </summary>
        private static readonly string euCwClubs2024 = @"
DL:AGCW-DL (Germany)
ON PA LX:BQC (The Netherlands)
ON: CFT (Belgium)
9A:CTC (Croatia)
DL Eur.:EHSC (Germany)
G:ESSEX CW CLUB (U.K.)
G:FISTS (U.K.)
G:FOC (U.K.)
G:G-QRP (U.K.)
CT: GPCW (Portugal)
SV:GTC(SV-CW-C) (Greece)
HA:HACWG (Hungary)
DL Eur.:HSC (Germany)
HB:HTC (Switzerland)
I:INORC (Italy)
I: I-QRP (Italy)
I:ITC (Italy)
Z3:MCWG (North Macedonia)
I: Marconi (Italy)
NL: NTC (The Nethetlands) (since 2021-Sep-15)
OE: OE-CW-G (Austria)
OK: OK-QRP (Czechia)
SM OZ LA OH: SCAG (Scandinavia)
DL Eur.:SHSC (Germany)
SP:SPCWC (Poland)
RU:RU-QRP (Russia)
UR:UCWC (Ukraine)
F:UFT (France)
R UR:U-QRQ-C (Russia/Ukraine)
PA Eur.:VHSC (The Netherlands)

LU:GACW (Argentina)
US:LICW (U.S.A.)
";
        #endregion

        #region Class internal constants, enumerations, interfaces and structures
        /// <summary>
        /// The numbers of the details on each line of the source data
        /// </summary>
        public enum Details
        {
            /// <summary>
            /// The reference number of the listed club
            /// </summary>
            Club,
            /// <summary>
            /// The membership number of the listed club
            /// </summary>
            MemberNo,
            /// <summary>
            /// If present, this is an "*" representing the most readable Morse Callsigns. 
            /// If absent, may be substituted for with a default
            /// </summary>
            MostReadAbleMorseCallsigns
        }
        #endregion

        /// <summary>
        /// The list is parsed on first use and cached in a static field. Each non-blank line must
        /// contain a ':' and a '(' or the index reads throw. RemoveEmptyEntries drops the blank
        /// separator line, so the array holds one entry per club.
        /// </summary>
        internal static string[] EucwClubs
        {
            get
            {
                if (eucwClubs == null)
                {
                    string[] source = euCwClubs2024.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    eucwClubs = new string[source.Length];
                    // Keep only the club name from each
                    int clubIndex = 0;
                    foreach (string line in source)
                    {
                        // The prefixes sit before the first ':' and the club name and country
                        // after it. Only the first two parts are read.
                        string[] lineParts = line.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                        string callsign = lineParts[0].Trim();
                        string remainder = lineParts[1].Trim();
                        // Get the club name
                        string[] remainderParts = remainder.Split(new char[] { '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
                        // Splitting on both brackets makes the name everything before the first
                        // bracket. "GTC(SV-CW-C) (Greece)" gives "GTC", and "NTC (...) (since
                        // ...)" gives "NTC".
                        string clubName = remainderParts[0].Trim();
                        string country = remainderParts[1].Trim();
                        eucwClubs[clubIndex++] = clubName;
                    }
                }
                return eucwClubs;
            }
        }
    }
}
