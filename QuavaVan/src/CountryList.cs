/*
 * Provides one process-wide country (DXCC entity) lookup object. GetCountryList picks a subclass
 * by ListType the first time it runs and keeps it in a static field. It can queue that object's
 * Initialize on the thread pool, with a ManualResetEvent that a later GetCountryList call waits on
 * before returning the object. The base class's lookup, serialization and combo-array methods
 * return -1 or null, so real results come from overriding subclasses. The nested Callsign class
 * cleans a call sign, splits it on '/' into prefix, base and suffix, and tests suffixes, while
 * DxccEntry pairs a country name with its entity number and sorts by name.
 */
using System;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Diagnostics;

namespace QuavaVan
{
    // ==================================================================

    class CountryList
    {
        // ---------------------------------------------------------

        internal const int maxEntities = 1024;

        /// <summary>
        /// Limits shared with subclasses. In this file only maxPrefixPerCall is read, as the
        /// starting capacity of the StringBuilder in Clean, which still grows past it when needed.
        /// </summary>
        internal const int maxExceptionCalls = 32768;

        internal const int maxExceptionPerCall = 256;

        internal const int maxPrefixCalls = 8192;

        internal const int maxPrefixPerCall = 32;

        /// <summary>
        /// Values are mapped to concrete subclasses by the switch in GetCountryList.
        /// </summary>
        internal enum ListType { Hrd, Cl, Cl2, Cl2b, Cl3, Cl3b, Cl3d, Cl3e, Cl4, Cl4b };

        public static readonly string ContinentNorthAmerica = "NA";

        public static readonly string ContinentSouthAmerica = "SA";

        public static readonly string ContinentEurope = "EU";

        public static readonly string ContinentAfrica = "AF";

        public static readonly string ContinentOceania = "OC";

        public static readonly string ContinentAsia = "AS";

        public static readonly string ContinentAntarctica = "AN";

        /// <summary>
        /// Holds the same strings as the Continent fields above, so callers can iterate or index
        /// over all seven codes.
        /// </summary>
        public static readonly string[] continents = new string[] {
            ContinentNorthAmerica,
            ContinentSouthAmerica,
            ContinentEurope,
            ContinentAfrica,
            ContinentOceania,
            ContinentAsia,
            ContinentAntarctica
        };
        
        /// <summary>
        /// Country text used when no entity applies. The test table expects it for a call sign
        /// split into three parts that ends in MM.
        /// </summary>
        public const string NoCountry = "None";

        // ---------------------------------------------------------

        private static CountryList _countryList;

        // ---------------------------------------------------------

        private static readonly object _countryFileLock = new object();

        // ---------------------------------------------------------

        public CountryList()
        {}

        // ---------------------------------------------------------

        public static CountryList GetCountryList(ListType listType = ListType.Cl2b, bool asyncLoad = true)
        {
            // The list is built only once per process, or once after Reset. The listType and
            // asyncLoad arguments of later calls are ignored, and those calls instead wait for any
            // pending background load.
            if (_countryList == null)
            {
                switch (listType)
                {
                    case ListType.Hrd:
                        _countryList = new CountryListHrd();
                        break;
                    case ListType.Cl:
                        _countryList = new CountryListCl();
                        break;
                    case ListType.Cl2:
                        _countryList = new CountryListCl2();
                        break;
                    case ListType.Cl2b:
                        _countryList = new CountryListCl2b();
                        break;
                    case ListType.Cl3:
                        _countryList = new CountryListCl3();
                        break;
                    case ListType.Cl3b:
                        _countryList = new CountryListCl3b();
                        break;
                    case ListType.Cl3e:
                        _countryList = new CountryListCl3e();
                        break;
                    default:
                        Debug.Assert(false, string.Format("CountryList class not recognised: {0}", listType));
                        break;
                }

                // With asyncLoad false, nothing here calls Initialize, so the caller gets the
                // instance as its constructor left it. With true, the event is created before
                // queuing so it exists when AsyncLoader sets it, and this first call returns
                // without waiting for the load.
                if (asyncLoad)
                {
                    try
                    {
                        Logger.Log("CountryList.GetCountryList", "Asynchronous load started");
                        CountryList.loadCompleteEvent = new ManualResetEvent(false);

                        if (!ThreadPool.QueueUserWorkItem(new WaitCallback(CountryList.AsyncLoader)))
                        {
                            Logger.Log("CountryList.GetCountryList", "ThreadPool.QueueUserWorkItem returned false");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("CountryList.GetCountryList", "Exception starting thread", ex);
                    }
                }
            }
            else
            {
                // A non-null event means a background load was started and no caller has waited on
                // it yet. The first such caller blocks until AsyncLoader sets it, then closes and
                // clears it, so later calls return at once.
                if (CountryList.loadCompleteEvent != null)
                {
                    try
                    {
                        Logger.Log("CountryList.GetCountryList", "Wait for asynchronous load started");
                        CountryList.loadCompleteEvent.WaitOne();
                        CountryList.loadCompleteEvent.Close();
                        CountryList.loadCompleteEvent = null;
                        Logger.Log("CountryList.GetCountryList", "Wait for asynchronous load finished");
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("CountryList.GetCountryList", "Exception waiting for thread", ex);
                    }
                }
            }

            return _countryList;
        }

        // ---------------------------------------------------------

        protected static object CountryFileLock
        {
            // The lock is static, so every subclass instance shares this one object for file
            // access.
            get    { return _countryFileLock; }
        }

        // ---------------------------------------------------------

        private static ManualResetEvent loadCompleteEvent = null;

        /// <summary>
        /// Runs on a thread-pool thread. The argument is the null state that QueueUserWorkItem
        /// passes when given only a callback.
        /// </summary>
        private static void AsyncLoader(object a)
        {
            try
            {
                Console.WriteLine("CountryList.Asyncloader: _countryList.Initialize() started");
                _countryList.Initialize();
                // The event is set only after Initialize returns or fails, so waiters never see a
                // list that is still loading.
                a = CountryList.loadCompleteEvent.Set();
                Console.WriteLine("CountryList.Asyncloader: _countryList.Initialize() completed");
            }
            catch (Exception ex)
            {
                Logger.Log("CountryList.Asyncloader", ex);
                // Setting the event on failure as well keeps a waiting GetCountryList caller from
                // blocking forever. The list is then left as far as Initialize got.
                CountryList.loadCompleteEvent.Set();
            }
        }

        // ---------------------------------------------------------

        internal virtual void Initialize()
        {}

        // ---------------------------------------------------------

        public void Reset()
        {
            // Clears only the shared static instance, so the next GetCountryList call constructs a
            // new list, possibly of another ListType. References already handed out stay usable.
            _countryList = null;
        }

        // ---------------------------------------------------------

        public virtual string CountriesAppPath
        {
            // No value is ever assigned in the base class, so this returns null unless a subclass
            // overrides it.
            get;
        }

        public virtual void DeleteCountriesFile()
        {
        }

        /// <summary>
        /// Splits on spaces, dropping empty entries, keeps each word's first character as given and
        /// lower-cases the rest, then rejoins with single spaces. For example "UNITED  STATES"
        /// becomes "United States", while "united STATES" becomes "united States". Empty or
        /// all-space text gives an empty string.
        /// </summary>
        protected static string NormalizeCountryCase(string text)
        {
            string[] words = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < words.Length; i++)
            {
                words[i] = string.Format("{0}{1}", words[i][0], words[i].Substring(1).ToLower());
            }

            return string.Join(" ", words);
        }

        // ------------------------------------------------

        public virtual int GetDxccCountryByCallsign(
            string callsign,
            DateTime date,
            out string country)
        {
            // Base fallback for the lookups: -1 with a null country. Subclasses override these
            // methods to perform real lookups.
            country = null;
            return -1;
        }


        // ------------------------------------------------

        public virtual int GetDxccCountryByNumber(
            int dxcc,
            out string country)
        {
            country = null;
            return -1;
        }


        /// <summary>
        /// Convenience overload that discards the status returned by the virtual lookup and returns
        /// only the country text, which is null from the base class.
        /// </summary>
        public string GetDxccCountryByNumber(
            int dxcc)
        {
            string tmpCountry;
            GetDxccCountryByNumber(dxcc, out tmpCountry);
            return tmpCountry;
        }

        /// <returns>ContinentCode</returns>
        public virtual string GetDxccContinentByNumber(
            int dxcc,
            out string continent)
        {
            // The base class has no continent data, so both the out value and the result are null.
            continent = null;
            return null;
        }

        // ----------------------------------------------------

        public virtual int GetDxccCountryByName(
            string country,
            DateTime date)
        {
            return -1;
        }


        // ------------------------------------------------

        public virtual void Serialize()
        {}


        // ------------------------------------------------


        internal class TestLookupItem
        {
            /// <summary>
            /// Call sign and date fed to GetDxccCountryByCallsign, together with the entity number
            /// and country text it should produce.
            /// </summary>
            internal TestLookupItemType ItemType;
            internal string Callsign;
            internal DateTime Date;
            internal DxccEntity ExpectedDxcc;
            internal string ExpectedCountry;
        };

        internal enum TestLookupItemType { Callsign };


        protected void TestLookup(string callsign)
        {
            int dxcc;
            string country;

            // Uses local time rather than an explicit date, and only logs the outcome without
            // checking it against any expectation.
            dxcc = GetDxccCountryByCallsign(callsign, DateTime.Now, out country);

            Logger.Log("CountryList.TestLookup", string.Format("Callsign {0,-20} Dxcc {1,3} Country {2}", callsign, dxcc, country));
        }

        internal void TestLookup()
        {
            // Several rows repeat a call sign with different dates, so the lookup is expected to
            // return date-dependent results. One row expects DxccEntity.Invalid with an empty
            // country.
            TestLookupItem[] testLookupItems = new TestLookupItem[] 
            {
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "G3ZOD",             Date = DateTime.UtcNow,    ExpectedDxcc = DxccEntity.England,               ExpectedCountry = "England" },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "G3ZOD/VE3",         Date = DateTime.UtcNow,    ExpectedDxcc = DxccEntity.Canada,                ExpectedCountry = "Canada" },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "GW3/G3ZOD/MM",      Date = DateTime.UtcNow,    ExpectedDxcc = DxccEntity.None,                  ExpectedCountry = NoCountry },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "M/K6DF",             Date = DateTime.UtcNow,    ExpectedDxcc = DxccEntity.England,               ExpectedCountry = "England" },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "K6DF",               Date = DateTime.UtcNow,    ExpectedDxcc = DxccEntity.Usa,                   ExpectedCountry = "United States Of America" },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "A1ABC",              Date = new DateTime(1900, 1, 1),    ExpectedDxcc = DxccEntity.ABU_AILI,        ExpectedCountry = "Abu Ail Is" },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "A1ABC" ,             Date = DateTime.UtcNow,    ExpectedDxcc = DxccEntity.Invalid,               ExpectedCountry = "" },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "Z6ABC",              Date = DateTime.UtcNow,    ExpectedDxcc = DxccEntity.REPUBLIC_OF_KOSOVO,    ExpectedCountry = "Republic Of Kosovo" },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "VE2EDL/Z2",         Date = DateTime.UtcNow,    ExpectedDxcc = DxccEntity.Canada,                ExpectedCountry = "Canada" },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "K9EA",              Date = new DateTime(2017, 5, 22),    ExpectedDxcc = DxccEntity.Canada,                ExpectedCountry = "Canada" },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "K9EA",              Date = new DateTime(2017, 10, 9),    ExpectedDxcc = DxccEntity.Usa,                   ExpectedCountry = "United States Of America" },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "YU3ABC",            Date = new DateTime(2005, 10, 9),   ExpectedDxcc = DxccEntity.SERBIA,                ExpectedCountry = "Serbia" },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "YU3ABC",            Date = new DateTime(2006, 10, 9),   ExpectedDxcc = DxccEntity.MONTENEGRO,            ExpectedCountry = "Montenegro" },
                new TestLookupItem() { ItemType = TestLookupItemType.Callsign, Callsign = "YU3ABC",            Date = new DateTime(2008, 10, 9),   ExpectedDxcc = DxccEntity.SERBIA,                ExpectedCountry = "Serbia" },
            };

            // Each row's numeric result is cast to DxccEntity and asserted against its
            // expectation. Country text is compared after lower-casing both sides, so differences
            // in letter case do not fail a row.
            foreach (TestLookupItem testLookupItem in testLookupItems)
            {
                if (testLookupItem.ItemType == TestLookupItemType.Callsign)
                {
                    DxccEntity dxcc;
                    string country;

                    dxcc = (DxccEntity)GetDxccCountryByCallsign(
                                            testLookupItem.Callsign,
                                            testLookupItem.Date,
                                            out country);

                    Debug.Assert(dxcc == testLookupItem.ExpectedDxcc);
                    Debug.Assert(country.ToLower() == testLookupItem.ExpectedCountry.ToLower());
                }
            }
        }


        // ============================================================

        internal class Callsign
        {
            //
            // Responsibility: Parse call sign into base, prefix and suffix
            //

            private const char oWithStrokeUc = 'Ø';

            private const char oWithStrokeLc = 'ø';

            /// <summary>
            /// Only '/' separates prefix, base and suffix. Portable markers and similar parts are
            /// recognised by position and length alone.
            /// </summary>
            private static readonly char[] delimiter = { '/' };

            internal static string DecomposeCallsign(string callsign, out string callsignBase, out string callsignPrefix, out string callsignSuffix)
            {
                // Cleaning first means the split and the returned string contain only A-Z, 0-9 and
                // '/'.
                callsign = Clean(callsign);

                string[] callsignParts = callsign.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

                // Empty pieces from leading, trailing or doubled slashes were already dropped by
                // the split, so "/Q1AAA/" counts as a single part.
                if (callsignParts.Length == 0)
                {
                    callsignBase = string.Empty;
                    callsignPrefix = string.Empty;
                    callsignSuffix = string.Empty;
                }
                else if (callsignParts.Length == 1)
                {
                    callsignBase = callsignParts[0];
                    callsignPrefix = string.Empty;
                    callsignSuffix = string.Empty;
                }
                else if (callsignParts.Length == 2)
                {
                    string a = callsignParts[0];
                    string b = callsignParts[1];

                    // With two parts the longer one is taken as the base: "Q1AAA/VE3" gives base
                    // Q1AAA and suffix VE3, while "VE3/Q1AAA" gives base Q1AAA and prefix VE3.
                    // Equal lengths fall to the else branch, which treats the second part as the
                    // base and the first as the prefix.
                    if (a.Length > b.Length)
                    {
                        callsignBase = a;
                        callsignPrefix = string.Empty;
                        callsignSuffix = b;
                    }
                    else
                    {
                        callsignBase = b;
                        callsignPrefix = a;
                        callsignSuffix = string.Empty;
                    }
                }
                else if (callsignParts.Length == 3)
                {
                    // Three parts are read by position as prefix, base and suffix, so
                    // "VE3/Q1AAA/MM" gives prefix VE3, base Q1AAA and suffix MM.
                    callsignBase = callsignParts[1];
                    callsignPrefix = callsignParts[0];
                    callsignSuffix = callsignParts[2];
                }
                else
                {
                    // Four or more parts are not interpreted, and all three outputs are empty.
                    callsignBase = string.Empty;
                    callsignPrefix = string.Empty;
                    callsignSuffix = string.Empty;
                }

                // Returns the cleaned, upper-cased call sign rather than the original input.
                return callsign;
            }

            // Clean(): NOTE:
            // Danish and Finland data has extra character \r in callsign, which is subsequently used to create a file.
            // Seems a valid way to safeguard the app is to remove invalid characters from callsign and use only remainder.

            private static string Clean(string callsign)
            {
                StringBuilder builder = new StringBuilder(CountryList.maxPrefixPerCall);
                // Upper-casing first lets the range checks below accept lower-case input, so
                // "q1aaa/p\r" becomes "Q1AAA/P".
                string callsignUpper = callsign.ToUpper();

                for (int i0 = 0; i0 < callsignUpper.Length; i0++)
                {
                    char c = callsignUpper[i0];

                    if (((c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')) || c == '/')
                    {
                        builder.Append(c);
                    }
                    else if (c == oWithStrokeUc || c == oWithStrokeLc)
                    {
                        builder.Append('0');
                    }
                }

                return builder.ToString();
            }
            
            internal static bool IsMaritimeMobileSuffix(string suffix)
            {
                // This is an exact, case-sensitive match. Suffixes from DecomposeCallsign are
                // already upper case.
                return suffix == "MM";
            }

            /// <summary>
            /// True only for exactly three characters that start with "VE" and end in a digit:
            /// "VE3" passes, while "VE" and "VEX" do not.
            /// </summary>
            public static bool IsCanadaSuffix(string suffix)
            {
                //
                // Handle suffix of type "VE1".."VE7, VE8
                //
                return (suffix.Length == 3 && suffix.Substring(0, 2) == "VE" && char.IsDigit(suffix[2]));
            }

            /// <summary>
            /// Exact match against a fixed set: W0 to W9, KH0 to KH9 without KH4 and KH7, KL7, and
            /// KP1, KP2, KP4 and KP5. Anything else, including the empty string, gives false.
            /// </summary>
            public static bool IsUsaSuffix(string suffix)
            {
                bool isUsa = false;

                // NOTE: Table doesn't allow DXX or DX - but Comod allows in lookup
                // - some countries entered with suffix of DX, and lookup fails because suffix DX not in table

                if (suffix.Length > 0)
                {
                    switch (suffix)
                    {
                        case "KH0": case "KH1": case "KH2": case "KH3": case "KH5": case "KH6":
                        case "KH8": case "KH9": case "KL7": case "KP1": case "KP2": case "KP4": case "KP5":
                        case "W0": case "W1": case "W2": case "W3": case "W4": case "W5": case "W6": case "W7":
                        case "W8": case "W9":

                            isUsa = true;
                            break;

                        default:
                            break;
                    }
                }

                return isUsa;
            }
        }

        /// <summary>
        /// Sorts by country name through CompareTo, which uses string.Compare and so depends on the
        /// current culture. Comparing with an object that is not a DxccEntry throws
        /// InvalidCastException. ToString returns the name, so anything that shows the entry as
        /// text displays the country.
        /// </summary>
        public class DxccEntry : IComparable
        {
            public string Country;
            public int Dxcc;
            
            public DxccEntry(string country, int dxcc)
            {
                Country = country;
                Dxcc = dxcc;
            }

            public override string ToString()
            {
                return Country;
            }

            public int CompareTo(object compareDxccEntry)
            {
                return string.Compare(Country, ((DxccEntry)compareDxccEntry).Country);
            }
        }


        // ------------------------------------------------

        public virtual DxccEntry[] GetComboArray()
        {
            // The base class returns null from both combo-array methods. Subclasses supply the
            // actual entries.
            return null;
        }


        public virtual string[] GetComboArrayNewLogSheet()
        {
            return null;
        }
    }
}
