/*
 * Static helpers shared across the program, plus one per-instance duplicate counter. They cover
 * lazily cached per-user and install paths and settings, and a band table that converts and
 * cross-checks frequencies in MHz against band names. They also include parsers that pull
 * keyword/value pairs such as FISTS numbers, power, age and exclusion flags out of free-text QSO
 * comments, WinForms text-box filters, data-protection helpers for stored settings, scoring
 * helpers, and web-service host selection and logon. Most cached values live in private static
 * fields that start empty, null or without a value and are filled on first read, so a failed read
 * is usually retried on the next access. Logbook rows are expected to go through RemoveNulls
 * before code such as CombineCommentFields reads their typed columns. Scoring code creates a
 * Utilities instance and calls the Worked* methods once per contact, because each call both tests
 * and records its key in the shared count dictionary.
 */
using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using System.Net;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Security.Cryptography;
using QuavaVan.QsoLogging;

namespace QuavaVan
{
    public class Utilities
    {
        /// <summary>
        /// Describes one release; Compare orders two releases by their dotted Version strings only,
        /// ignoring ReleaseDate, Description and UpdatedFeatures.
        /// </summary>
        public struct ProgramVersionInfo
        {
            public string Version;
            public DateTime ReleaseDate;
            public string Description;
            public string UpdatedFeatures;

            public ProgramVersionInfo(string version, DateTime releaseDate, string description, string updatedFeatures)
            {
                Version = version;
                ReleaseDate = releaseDate;
                Description = description;
                UpdatedFeatures = updatedFeatures;
            }

            /// <summary>
            /// Packs a version of at least three dotted numeric parts into one integer so versions
            /// compare numerically, e.g. "3.6.12" gives 3*1000000 + 6*1000 + 12 = 3006012. A fourth
            /// part is ignored. Fewer than three parts, or a non-numeric part, makes Split indexing
            /// or int.Parse throw.
            /// </summary>
            private static int VersionToInt(string version)
            {
                string[] parts = version.Split(new char[] { '.' },
                    StringSplitOptions.RemoveEmptyEntries);
                return (int.Parse(parts[0]) * 1000000) + (int.Parse(parts[1]) * 1000) + int.Parse(parts[2]);
            }

            private int VersionToInt()
            {
                return VersionToInt(Version);
            }

            /// <summary>
            /// Returns -1, 0 or 1 like a comparer, so "3.10.0" sorts after "3.9.5" (3010000 against
            /// 3009005), which a plain string comparison would get the other way round.
            /// </summary>
            public int Compare(ProgramVersionInfo info)
            {
                int thisVersionInt = VersionToInt();
                int infoVersionInt = info.VersionToInt();
                return (thisVersionInt < infoVersionInt) ? -1 : ((thisVersionInt > infoVersionInt) ? 1 : 0);
            }
        }

        /// <summary>
        /// One row of BandTable: a band name with inclusive lower and upper edges in MHz. The table
        /// below is kept in ascending frequency order and every lookup method stops at the first
        /// matching row, so where two rows touch, the earlier band wins.
        /// </summary>
        public struct BandEntry
        {
            public string band;
            public double lowerFrequency;
            public double upperFrequency;

            public BandEntry(string band, double lowerFrequency, double upperFrequency)
            {
                this.band = band;
                this.lowerFrequency = lowerFrequency;
                this.upperFrequency = upperFrequency;
            }
        }

        // These are used for checking user input only
        public static BandEntry[] BandTable =
        {
            new BandEntry("2190m",	0.1357,	    0.1378),
            new BandEntry("630m",	0.472,	    0.479),
            new BandEntry("560m",	0.501,	    0.504),
            new BandEntry("160m",	1.8,	    2),
            new BandEntry("80m",	3.5,	    4.0),
            new BandEntry("60m",	5.06,	    5.45),
            new BandEntry("40m",	7,	        7.3),
            new BandEntry("30m",	10.1,	    10.15),
            new BandEntry("20m",	14,	        14.35),
            new BandEntry("17m",	18.068,	    18.168),
            new BandEntry("15m",	21,	        21.45),
            new BandEntry("12m",	24.89,	    24.99),
            new BandEntry("10m",	28,	        29.7),
            new BandEntry("8m",	    40,	        45.0),
            new BandEntry("6m",	    50,	        54),
            new BandEntry("5m",	    54.000001,	69.9),  // Allow < 54 to find match for 50, so 54 changed to 54.000001
            new BandEntry("4m",	    70,	        71.0),
            new BandEntry("2m",	    144,	    148),
            new BandEntry("1.25m",	222,	    225),
            new BandEntry("70cm",	420,	    450),
            new BandEntry("33cm",	902,	    928),
            new BandEntry("23cm",	1240,	    1300),
            new BandEntry("13cm",	2300,	    2450),
            new BandEntry("9cm",	3300,	    3500),
            new BandEntry("6cm",	5650,	    5925),
            new BandEntry("3cm",	10000,	    10500),
            new BandEntry("1.25cm",	24000,	    24250),
            new BandEntry("6mm",	47000,	    47200),
            new BandEntry("4mm",	75500,	    81000),
            new BandEntry("2.5mm",	119980,	    123000),
            new BandEntry("2mm",	134000,	    149000),
            new BandEntry("1mm",	241000,	    250000),
            new BandEntry("submm",  300000,	    7.5E6)  //  300 GHz to 7.5 THz
        };

        /// <summary>
        /// Result of WindowsVersionNumber; Windows8OrLater is the catch-all for any platform and
        /// version pair the switch does not list.
        /// </summary>
        public enum WindowsVersion
        {
            Unknown,
            Windows95,
            Windows98,
            WindowsME,
            WindowsNT,
            Windows2000,
            WindowsXP,
            WindowsVista,
            Windows7,
            Windows8OrLater
        }

        /// <summary>
        /// Split separators: SPACE_SEPARATOR for RST reports, COMMENT_SEPARATORS for most comment
        /// keyword scans, COMMENT_SEPARATORS2 additionally breaks on ':' and ';' so "QTH: X" splits
        /// cleanly, and the awards set additionally breaks on '.'.
        /// </summary>
        public static readonly char[] SPACE_SEPARATOR = new char[] { ' ' };
        public static readonly char[] COMMENT_SEPARATORS = new char[] { ' ', '\t', ',', '=' };
        public static readonly char[] COMMENT_SEPARATORS2 = new char[] { ' ', '\t', ',', '=', ':', ';' };
        private static readonly char[] COMMENT_SEPARATORS_AWARDS_DOT = new char[] { ' ', '\t', ',', '=', '.' };
        /// <summary>
        /// Comment keywords are compared with upper-cased words, so these constants must stay upper
        /// case; FIST and FISTS are accepted alike.
        /// </summary>
        private const string COMMENT_FIST = "FIST";
        private const string COMMENT_FISTS = "FISTS";
        private const string COMMENT_CC = "CC";
        // Logbook column names used in activity row filters
        public const string ColfBand = "COL_BAND", ColfMode = "COL_MODE", ColfTimeOn = "COL_TIME_ON", ColfTimeOff = "COL_TIME_OFF";
        /// <summary>
        /// Keyword markers recognised in QSO comments, each normally followed by its value as the
        /// next word, e.g. "RXPOWER 5w" or "AREACODE 123".
        /// </summary>
        public const string COMMENT_RXPOWER = "RXPOWER";
        public const string COMMENT_AREACODE = "AREACODE";
        private const string COMMENT_AGE = "AGE";
        private const string COMMENT_XXX = "XXX";
        public const string COMMENT_EUCW_CLUB = "EUCWCLUB";
        public const string COMMENT_EUCW_MEMBER = "EUCWMEMBER";
        /// <summary>
        /// The FIST-prefixed spellings are still matched when parsing comments, alongside the FISTS
        /// forms, so comments written with either spelling are handled.
        /// </summary>
        private const string COMMENT_FIST_AWARDS = "FISTAWARDS"; // Deprecated
        public const string COMMENT_FISTS_AWARDS = "FISTSAWARDS";
        private const string COMMENT_FIST_ACTIVITIES = "FISTACTIVITIES"; // Deprecated
        public const string COMMENT_FISTS_ACTIVITIES = "FISTSACTIVITIES";
        public const string COMMENT_RSGB_VHF_CONTESTS = "RSGBVHFCONTESTS";
        private const string COMMENT_QTH = "QTH";
        private const string COMMENT_EUCW_SL = "EUCWSL";
        private const string COMMENT_EUCW_QRS = "EUCWQRS";
        private const string COMMENT_TEMP = "TEMP";
        private const string COMMENT_TIMEOFF = "TIMEOFF";
        private const string COMMENT_MYKEY = "MYKEY";
        public const string COMMENT_QSO_NOPOINTS = "NOPOINTS";
        public const string COMMENT_QSO_EXCLUDE = "EXCLUDE";
        public static readonly DateTime FistsFormedDate = new DateTime(1987, 9, 1);
        public static bool AlwaysEnableFistsAwardCreateApplicationButtons = false;
        /// <summary>
        /// The characters 0xD8 and 0xF8, upper- and lower-case o with stroke, are treated as a
        /// typed zero: the text filters and number parsers below replace them with '0'.
        /// </summary>
        private const char oWithStrokeUc = (char)(0xd8);
        private const char oWithStrokeLc = (char)(0xf8);
        /// <summary>
        /// Cached encoding, created on first use by Windows1252Encoding.
        /// </summary>
        private static Encoding windows1252Encoding = null;

        /// <summary>
        /// Inclusive limits used by the validators below, e.g. ages outside 1..120 are rejected.
        /// </summary>
        public const int MinAge = 1;
        public const int MaxAge = 120;
        public const int MaxFistsCcNo = 10000;
        /// <summary>
        /// Area code limits: at least three characters and a numeric value from 1 to 99999999.
        /// </summary>
        private const int MinAreaCodeLength = 3;
        private const int MinAreaCode = 1;
        private const int MaxAreaCode = 99999999;
        /// <summary>
        /// Temperature limits in both scales; MinValidTemperature and MaxValidTemperature take the
        /// Fahrenheit pair, the wider of the two, so a value in either scale inside its own range
        /// passes IsReasonableTemperature.
        /// </summary>
        public const double MaxValidTemperatureC = 60;
        public const double MaxValidTemperatureF = 140;
        public const double MinValidTemperatureC = -90;
        public const double MinValidTemperatureF = -130;
        public const double MinValidTemperature = MinValidTemperatureF;
        public const double MaxValidTemperature = MaxValidTemperatureF;
        /// <summary>
        /// Custom format strings with '/' and ':' escaped, so they come out as those literal
        /// characters instead of the current culture's date and time separators.
        /// </summary>
        public const string ExcelyyyyMMdd = "yyyy\\/MM\\/dd";
        public const string ExcelHHmmss = "HH\\:mm\\:ss";
        public const string ExcelHHmm = "HH\\:mm";

        /// <summary>
        /// Cached result of WindowsVersionNumber; Unknown means it has not been worked out yet.
        /// </summary>
        private static WindowsVersion windowsVersionNumber = WindowsVersion.Unknown;
        /// <summary>
        /// Capacity of the buffers handed to GetWineHostVersion for the native side to fill.
        /// </summary>
        private const int MapiLibStringBuilderSize = 128;

        /// <summary>
        /// Native entry points in MapiLib.DLL; if the DLL or the entry point cannot be loaded the
        /// call throws, and the callers below catch and log that.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MapiLib.DLL")]
        private static extern string GetWineVersion();

        [System.Runtime.InteropServices.DllImport("MapiLib.DLL")]
        private static extern int GetWineHostVersion(StringBuilder name, StringBuilder release);

        /// <summary>
        /// Created on first read and then shared by every caller.
        /// </summary>
        public static Encoding Windows1252Encoding
        {
            get
            {
                // CodePage 1252, Windows 1252 character code (Latin I, Western European - Windows)
                // This is the default coding used in the Cabrillo Format Specification 3.0
                if (windows1252Encoding == null)
                {
                    windows1252Encoding = Encoding.GetEncoding("Windows-1252");
                }
                return windows1252Encoding;
            }
        }

        /// <summary>
        /// Builds a key from platform and major/minor version, e.g. Win32NT 6.1 gives "Win32NT.6.1"
        /// and maps to Windows7, while any unlisted key such as "Win32NT.10.0" maps to
        /// Windows8OrLater. The mapping is cached after it first succeeds; if reading the OS
        /// version throws, the error is logged and the cached value, Unknown on a first call, is
        /// returned.
        /// </summary>
        public static WindowsVersion WindowsVersionNumber
        {
            get
            {
                try
                {
                    // Read on every call even when a cached value exists; only the switch is
                    // skipped.
                    OperatingSystem OS = Environment.OSVersion;

                    if (windowsVersionNumber == WindowsVersion.Unknown)
                    {
                        string versionCode = OS.Platform.ToString() + "." + OS.Version.Major.ToString() + "." + OS.Version.Minor.ToString();

                        switch (versionCode)
                        {
                            case "Win32Windows.4.0":
                                windowsVersionNumber = WindowsVersion.Windows95;
                                break;

                            case "Win32Windows.4.10":
                                windowsVersionNumber = WindowsVersion.Windows98;
                                break;

                            case "Win32Windows.4.90":
                                windowsVersionNumber = WindowsVersion.WindowsME;
                                break;

                            case "Win32NT.3.0":
                            case "Win32NT.4.0":
                                windowsVersionNumber = WindowsVersion.WindowsNT;
                                break;

                            case "Win32NT.5.0":
                                windowsVersionNumber = WindowsVersion.Windows2000;
                                break;

                            case "Win32NT.5.1":
                            case "Win32NT.5.2":
                                windowsVersionNumber = WindowsVersion.WindowsXP;
                                break;

                            case "Win32NT.6.0":
                                windowsVersionNumber = WindowsVersion.WindowsVista;
                                break;

                            case "Win32NT.6.1":
                                windowsVersionNumber = WindowsVersion.Windows7;
                                break;

                            default:
                                windowsVersionNumber = WindowsVersion.Windows8OrLater;
                                break;
                        }
                    }
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }

                return windowsVersionNumber;
            }
        }

        /// <summary>
        /// Cache for WineVersion; empty means either not yet read or the last read failed.
        /// </summary>
        private static string wineVersion = string.Empty;

        /// <summary>
        /// Asks the native library for its version string on first read. A failure is logged and
        /// leaves the cache empty, so the next read tries the native call again, and an empty
        /// result likewise leads to another attempt.
        /// </summary>
        public static string WineVersion
        {
            get
            {
                try
                {
                    if (wineVersion.Length == 0)
                    {
                        wineVersion = GetWineVersion();
                    }
                }
                catch (Exception err)
                {
                    Logger.Log("Utilities.WineVersion.Get", err);
                    wineVersion = "";
                }
                return wineVersion;
            }
        }

        /// <summary>
        /// Both out values stay empty unless the native call returns 0; any other result is logged
        /// with its code, and an exception such as a missing DLL is logged without being rethrown.
        /// </summary>
        public static void GetWineInformation(out string wineHostName, out string wineHostVersion)
        {
            wineHostName = string.Empty;
            wineHostVersion = string.Empty;
            try
            {
                // The native side writes the host name and release into these pre-sized buffers.
                StringBuilder sysname = new StringBuilder(MapiLibStringBuilderSize);
                StringBuilder release = new StringBuilder(MapiLibStringBuilderSize);

                int result = GetWineHostVersion(sysname, release);
                if (result == 0)
                {
                    wineHostName = sysname.ToString();
                    wineHostVersion = release.ToString();
                }
                else
                {
                    Logger.Log("Utilities.GetWineInformation", string.Format("Getting Wine information: Failed: Result: {0}", result));
                }
            }
            catch (Exception err)
            {
                Logger.Log("Utilities.GetWineInformation", err);
            }
        }

        private static string installationPath = string.Empty;

        /// <summary>
        /// Folder of the running executable, worked out on first read and cached; the help file,
        /// issued member list, issued entries file and ADIF profile are all resolved against it.
        /// </summary>
        public static string InstallationPath
        {
            get
            {
                if (installationPath.Length == 0)
                {
                    installationPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                }
                return installationPath;
            }
        }

        internal static string UpgradeVersionIntToString(int version)
        {
            try
            {
                string versionString = version.ToString("000000");
                int major = int.Parse(versionString.Substring(0, 2));
                int minor = int.Parse(versionString.Substring(2, 2));
                int patch = int.Parse(versionString.Substring(4, 2));
                return string.Format("{0}.{1}.{2}.0", major, minor, patch);
            }
            catch
            {
                return "version";
            }
        }

        private static string helpPath = string.Empty;

        /// <summary>
        /// Help file path inside the installation folder, cached after the first read.
        /// </summary>
        public static string HelpPath
        {
            get
            {
                if (helpPath.Length == 0)
                {
                    helpPath = InstallationPath + "\\help\\QuavaVan.chm";
                }
                return helpPath;
            }
        }

        /// <summary>
        /// Per-user folder under local application data named after the company, created on first
        /// read if missing; later reads use the cached string and do not check the folder again.
        /// </summary>
        public static string CompanyAppPath
        {
            get
            {
                if (companyAppPath.Length == 0)
                {
                    companyAppPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + Application.CompanyName;
                    if (!System.IO.Directory.Exists(companyAppPath))
                    {
                        System.IO.Directory.CreateDirectory(companyAppPath);
                    }
                }
                return companyAppPath;
            }
        }

        private static string companyAppPath = "";

        /// <summary>
        /// Nested under CompanyAppPath, so reading it also ensures the parent exists; it holds the
        /// per-user copies of the member list, the entries file and the calendar.
        /// </summary>
        public static string ProductNameAppPath
        {
            get
            {
                if (productNameAppPath.Length == 0)
                {
                    productNameAppPath = CompanyAppPath + "\\" + Application.ProductName;
                    if (!System.IO.Directory.Exists(productNameAppPath))
                    {
                        System.IO.Directory.CreateDirectory(productNameAppPath);
                    }
                }
                return productNameAppPath;
            }
        }

        private static string productNameAppPath = "";

        /// <summary>
        /// Issued copy of the member list beside the executable, as opposed to FistsMembersPath,
        /// the per-user copy.
        /// </summary>
        public static string FistsMembersPathInstalled
        {
            get
            {
                if (fistsMembersPathInstalled.Length == 0)
                {
                    fistsMembersPathInstalled = InstallationPath + "\\" + FistsMembersFileName;
                }
                return fistsMembersPathInstalled;
            }
        }

        private static string fistsMembersPathInstalled = "";

        public static string FistsMembersFileName { get { return "fistsmembersv4.tsv"; } }

        /// <summary>
        /// Per-user member list path; GetMembersListInfo compares file paths against this exact
        /// string to decide how to read a file.
        /// </summary>
        public static string FistsMembersPath
        {
            get
            {
                if (fistsMembersPath.Length == 0)
                {
                    fistsMembersPath = ProductNameAppPath + "\\" + FistsMembersFileName;
                }
                return fistsMembersPath;
            }
        }

        private static string fistsMembersPath = "";

        /// <summary>
        /// Issued entries file beside the executable, used as the source whenever FistsEntries has
        /// to create or refresh the per-user copy.
        /// </summary>
        public static string FistsEntriesPathInstalled
        {
            get
            {
                if (fistsEntriesPathInstalled.Length == 0)
                {
                    fistsEntriesPathInstalled = InstallationPath + "\\" + HashStore.FileName;
                }
                return fistsEntriesPathInstalled;
            }
        }

        private static string fistsEntriesPathInstalled = "";

        /// <summary>
        /// Per-user entries file path, cached after the first read.
        /// </summary>
        public static string FistsEntriesPath
        {
            get
            {
                if (fistsEntriesPath.Length == 0)
                {
                    fistsEntriesPath = ProductNameAppPath + "\\" + HashStore.FileName;
                }
                return fistsEntriesPath;
            }
        }

        private static string fistsEntriesPath = "";

        /// <summary>
        /// Field separators for GetMembersListInfo: tab for files named FistsMembersFileName, comma
        /// for any other name.
        /// </summary>
        private static readonly char[] comma = new char[] { ',' };
        private static readonly char[] tab = new char[] { '\t' };

        /// <summary>
        /// Result of GetMembersListInfo, telling which layout a member list file has.
        /// </summary>
        public enum FistsMembersListType
        {
            FistsCoUk,      // Club list version 145 onwards
            K4ukObsolete,   // Older list up to version 144 inclusive, parsable but not downloadable any more
            Application,    // Application's own list version
            Unknown
        }

        /// <summary>
        /// Reads only the first two lines of the file. When the first field of line one contains
        /// the club site name and line two has exactly five fields, the file is the club list, with
        /// version and last update (stored as a DateTime binary value) in fields two and three.
        /// Otherwise the per-user and issued paths are recognised by exact string comparison and
        /// read as the application's own list, and anything else is Unknown. version stays -1 when
        /// not found, and lastUpdated falls back to the file's last write time.
        /// </summary>
        public static FistsMembersListType GetMembersListInfo(string filePath, out int version, out DateTime lastUpdated)
        {
            string fists = string.Empty;
            string m3u = string.Empty;
            version = -1;
            lastUpdated = DateTime.MinValue;

            // The reader is closed before any parsing; an empty file leaves both lines as empty
            // strings, which match neither test.
            using (System.IO.StreamReader sr = new System.IO.StreamReader(filePath))
            {
                if (!sr.EndOfStream)
                {
                    fists = sr.ReadLine();
                    m3u = sr.ReadLine();
                }
            };

            // The separator is chosen from the file name, not the content, so a renamed file is
            // split differently.
            char[] sep = System.IO.Path.GetFileName(filePath).Equals(FistsMembersFileName, StringComparison.OrdinalIgnoreCase) ? tab : comma;
            string[] s1 = fists.Split(sep);
            bool match1 = s1[0].ToLower().Contains("fists.co.uk");

            string[] s2 = m3u.Split(sep);
            bool match2 = (s2.Length == 5);

            FistsMembersListType type;

            if (match1 & match2)
            {
                type = FistsMembersListType.FistsCoUk;
                // Header values are read only when line one has at least three fields; a failed
                // TryParse leaves version 0 and a date made from binary 0, which the cut-off check
                // below then resets.
                if (s1.Length >= 3)
                {
                    int.TryParse(s1[1], out version);

                    long dw;
                    long.TryParse(s1[2], out dw);
                    lastUpdated = DateTime.FromBinary(dw);

                    // Club lists older than version 145, or stamped before a fixed cut-off date,
                    // are treated as having no usable header: version -1 and MinValue, so the
                    // last-write-time fallback below applies.
                    if (version < 145 || lastUpdated < new DateTime(2010, 9, 3))
                    {
                        version = -1;
                        lastUpdated = DateTime.MinValue;
                    }
                }
            }
            else
            {
                // Exact, case-sensitive string comparison against the cached path; an equivalent
                // path spelled differently falls through to Unknown.
                if (filePath == FistsMembersPath)
                {
                    long size;
                    int memberCount;
                    DateTime appSupplied;
                    // Version details for the per-user file come from FistsLookup.OpenMembersFile,
                    // which opens the file itself; only its out values are used and the returned
                    // reader is closed straight away.
                    System.IO.StreamReader sr = FistsLookup.OpenMembersFile(out version, out lastUpdated, out size, out memberCount, out appSupplied);
                    sr.Close();
                    type = FistsMembersListType.Application;
                }
                else if (filePath == FistsMembersPathInstalled)
                {
                    // The issued file's header is parsed directly with Parse, so a malformed
                    // header throws out of this method.
                    version = int.Parse(s1[1]);
                    lastUpdated = DateTime.FromBinary(long.Parse(s1[2]));
                    type = FistsMembersListType.Application;
                }
                else
                {
                    type = FistsMembersListType.Unknown;
                }
            }

            // Any branch that left no date falls back to the file's modification time; an error
            // there is ignored and MinValue is returned.
            if (lastUpdated == DateTime.MinValue)
            {
                try
                {
                    lastUpdated = System.IO.File.GetLastWriteTime(filePath);
                }
                catch { }
            }

            return type;
        }

        private static string adifProfilePath = "";
        public static string AdifProfileFileName { get { return "adifprofile.xml"; } }

        /// <summary>
        /// ADIF profile path inside the installation folder, cached after the first read.
        /// </summary>
        public static string AdifProfilePath
        {
            get
            {
                if (adifProfilePath.Length == 0)
                {
                    adifProfilePath = InstallationPath + "\\" + AdifProfileFileName;
                }
                return adifProfilePath;
            }
        }

        /// <summary>
        /// Makes every listed column of a logbook row readable through its typed property by
        /// replacing DBNull with a sentinel, and cleans non-null text columns with CleanDbString.
        /// Sentinels: DateTime.MaxValue for time on/off, empty string for text, -1 for frequency,
        /// serial numbers, age and ids, 0 for powers and FISTS numbers, and Year1900 for QSL and
        /// upload dates. Typed DataRow properties throw on DBNull, so callers such as
        /// CombineCommentFields need this to have run first.
        /// </summary>
        public static void RemoveNulls(LogbookDataSet.LOGBOOKRow typedRow)
        {
            // With DateTime.MaxValue, a missing time compares later than every real time.
            if (typedRow.IsCOL_TIME_ONNull())
            {
                typedRow.COL_TIME_ON = DateTime.MaxValue;
            }
            if (typedRow.IsCOL_TIME_OFFNull())
            {
                typedRow.COL_TIME_OFF = DateTime.MaxValue;
            }
            if (typedRow.IsCOL_BANDNull())
            {
                typedRow.COL_BAND = string.Empty;
            }
            else
            {
                // Written back only when CleanDbString reports a change, so text columns that are
                // already clean are never assigned; every text column below follows this pattern.
                string clean;
                if (CleanDbString(typedRow.COL_BAND, out clean))
                {
                    typedRow.COL_BAND = clean;
                }
            }
            // Frequency -1 marks unknown; ValidateFreqWithMessage and ValidateBandWithMessage
            // treat any frequency of 0 or less as missing.
            if (typedRow.IsCOL_FREQNull())
            {
                typedRow.COL_FREQ = -1;
            }
            if (typedRow.IsCOL_MODENull())
            {
                typedRow.COL_MODE = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_MODE, out clean))
                {
                    typedRow.COL_MODE = clean;
                }
            }
            if (typedRow.IsCOL_CALLNull())
            {
                typedRow.COL_CALL = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_CALL, out clean))
                {
                    typedRow.COL_CALL = clean;
                }
            }
            if (typedRow.IsCOL_RST_RCVDNull())
            {
                typedRow.COL_RST_RCVD = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_RST_RCVD, out clean))
                {
                    typedRow.COL_RST_RCVD = clean;
                }
            }
            if (typedRow.IsCOL_NAMENull())
            {
                typedRow.COL_NAME = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_NAME, out clean))
                {
                    typedRow.COL_NAME = clean;
                }
            }
            if (typedRow.IsCOL_QTHNull())
            {
                typedRow.COL_QTH = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_QTH, out clean))
                {
                    typedRow.COL_QTH = clean;
                }
            }
            if (typedRow.IsCOL_GRIDSQUARENull())
            {
                typedRow.COL_GRIDSQUARE = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_GRIDSQUARE, out clean))
                {
                    typedRow.COL_GRIDSQUARE = clean;
                }
            }
            // Powers default to 0, the same value as UndefinedPower.
            if (typedRow.IsCOL_TX_PWRNull())
            {
                typedRow.COL_TX_PWR = 0;
            }
            if (typedRow.IsCOL_COMMENTNull())
            {
                typedRow.COL_COMMENT = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_COMMENT, out clean))
                {
                    typedRow.COL_COMMENT = clean;
                }
            }
            if (typedRow.IsCOL_RX_PWRNull())
            {
                typedRow.COL_RX_PWR = 0;
            }
            if (typedRow.IsCOL_STATENull())
            {
                typedRow.COL_STATE = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_STATE, out clean))
                {
                    typedRow.COL_STATE = clean;
                }
            }
            if (typedRow.IsCOL_STATION_CALLSIGNNull())
            {
                typedRow.COL_STATION_CALLSIGN = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_STATION_CALLSIGN, out clean))
                {
                    typedRow.COL_STATION_CALLSIGN = clean;
                }
            }
            if (typedRow.IsCOL_RST_SENTNull())
            {
                typedRow.COL_RST_SENT = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_RST_SENT, out clean))
                {
                    typedRow.COL_RST_SENT = clean;
                }
            }
            // Serial numbers, like age, DXCC and IOTA island ids further down, use -1 for missing.
            if (typedRow.IsCOL_SRXNull())
            {
                typedRow.COL_SRX = -1;
            }
            if (typedRow.IsCOL_STXNull())
            {
                typedRow.COL_STX = -1;
            }
            if (typedRow.IsCOL_SRX_STRINGNull())
            {
                typedRow.COL_SRX_STRING = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_SRX_STRING, out clean))
                {
                    typedRow.COL_SRX_STRING = clean;
                }
            }
            if (typedRow.IsCOL_STX_STRINGNull())
            {
                typedRow.COL_STX_STRING = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_STX_STRING, out clean))
                {
                    typedRow.COL_STX_STRING = clean;
                }
            }
            if (typedRow.IsCOL_AGENull())
            {
                typedRow.COL_AGE = -1;
            }
            if (typedRow.IsCOL_NOTESNull())
            {
                typedRow.COL_NOTES = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_NOTES, out clean))
                {
                    typedRow.COL_NOTES = clean;
                }
            }
            if (typedRow.IsCOL_DXCCNull())
            {
                typedRow.COL_DXCC = -1;
            }
            if (typedRow.IsCOL_MY_COUNTRYNull())
            {
                typedRow.COL_MY_COUNTRY = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_MY_COUNTRY, out clean))
                {
                    typedRow.COL_MY_COUNTRY = clean;
                }
            }
            if (typedRow.IsCOL_OPERATORNull())
            {
                typedRow.COL_OPERATOR = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_OPERATOR, out clean))
                {
                    typedRow.COL_OPERATOR = clean;
                }
            }
            if (typedRow.IsCOL_OWNER_CALLSIGNNull())
            {
                typedRow.COL_OWNER_CALLSIGN = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_OWNER_CALLSIGN, out clean))
                {
                    typedRow.COL_OWNER_CALLSIGN = clean;
                }
            }
            if (typedRow.IsCOL_MY_GRIDSQUARENull())
            {
                typedRow.COL_MY_GRIDSQUARE = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_MY_GRIDSQUARE, out clean))
                {
                    typedRow.COL_MY_GRIDSQUARE = clean;
                }
            }
            if (typedRow.IsCOL_COUNTRYNull())
            {
                typedRow.COL_COUNTRY = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_COUNTRY, out clean))
                {
                    typedRow.COL_COUNTRY = clean;
                }
            }
            if (typedRow.IsCOL_CNTYNull())
            {
                typedRow.COL_CNTY = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_CNTY, out clean))
                {
                    typedRow.COL_CNTY = clean;
                }
            }
            if (typedRow.IsCOL_QSL_RCVDNull())
            {
                typedRow.COL_QSL_RCVD = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_QSL_RCVD, out clean))
                {
                    typedRow.COL_QSL_RCVD = clean;
                }
            }
            if (typedRow.IsCOL_QSL_SENTNull())
            {
                typedRow.COL_QSL_SENT = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_QSL_SENT, out clean))
                {
                    typedRow.COL_QSL_SENT = clean;
                }
            }
            // QSL sent/received dates share the Year1900 floor with the ClubLog, eQSL and LoTW
            // dates below: a null or any earlier date becomes exactly Year1900, so every unset
            // date reads as the same value.
            if (typedRow.IsCOL_QSLRDATENull() || (typedRow.COL_QSLRDATE < Year1900))
            {
                typedRow.COL_QSLRDATE = Year1900;
            }
            if (typedRow.IsCOL_QSLSDATENull() || (typedRow.COL_QSLSDATE < Year1900))
            {
                typedRow.COL_QSLSDATE = Year1900;
            }
            if (typedRow.IsCOL_CLUBLOG_QSO_UPLOAD_DATENull() || (typedRow.COL_CLUBLOG_QSO_UPLOAD_DATE < Year1900))
            {
                typedRow.COL_CLUBLOG_QSO_UPLOAD_DATE = Year1900;
            }
            if (typedRow.IsCOL_CLUBLOG_QSO_UPLOAD_STATUSNull())
            {
                typedRow.COL_CLUBLOG_QSO_UPLOAD_STATUS = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_CLUBLOG_QSO_UPLOAD_STATUS, out clean))
                {
                    typedRow.COL_CLUBLOG_QSO_UPLOAD_STATUS = clean;
                }
            }
            if (typedRow.IsCOL_CLUBLOG_QSO_UPLOAD_DETAILSNull())
            {
                typedRow.COL_CLUBLOG_QSO_UPLOAD_DETAILS = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_CLUBLOG_QSO_UPLOAD_DETAILS, out clean))
                {
                    typedRow.COL_CLUBLOG_QSO_UPLOAD_DETAILS = clean;
                }
            }
            if (typedRow.IsCOL_EQSL_QSLRDATENull() || (typedRow.COL_EQSL_QSLRDATE < Year1900))
            {
                typedRow.COL_EQSL_QSLRDATE = Year1900;
            }
            if (typedRow.IsCOL_EQSL_QSLSDATENull() || (typedRow.COL_EQSL_QSLSDATE < Year1900))
            {
                typedRow.COL_EQSL_QSLSDATE = Year1900;
            }
            if (typedRow.IsCOL_EQSL_QSL_RCVDNull())
            {
                typedRow.COL_EQSL_QSL_RCVD = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_EQSL_QSL_RCVD, out clean))
                {
                    typedRow.COL_EQSL_QSL_RCVD = clean;
                }
            }
            if (typedRow.IsCOL_EQSL_QSL_SENTNull())
            {
                typedRow.COL_EQSL_QSL_SENT = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_EQSL_QSL_SENT, out clean))
                {
                    typedRow.COL_EQSL_QSL_SENT = clean;
                }
            }
            if (typedRow.IsCOL_EQSL_QSL_DETAILSNull())
            {
                typedRow.COL_EQSL_QSL_DETAILS = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_EQSL_QSL_DETAILS, out clean))
                {
                    typedRow.COL_EQSL_QSL_DETAILS = clean;
                }
            }
            // FISTS and CC numbers default to 0; the comment parsers treat 0 or less as not known
            // and then look in the comment text instead.
            if (typedRow.IsCOL_FISTSNull())
            {
                typedRow.COL_FISTS = 0;
            }
            if (typedRow.IsCOL_FISTS_CCNull())
            {
                typedRow.COL_FISTS_CC = 0;
            }
            if (typedRow.IsCOL_IOTANull())
            {
                typedRow.COL_IOTA = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_IOTA, out clean))
                {
                    typedRow.COL_IOTA = clean;
                }
            }
            if (typedRow.IsCOL_IOTA_ISLAND_IDNull())
            {
                typedRow.COL_IOTA_ISLAND_ID = -1;
            }
            if (typedRow.IsCOL_LOTW_QSLRDATENull() || (typedRow.COL_LOTW_QSLRDATE < Year1900))
            {
                typedRow.COL_LOTW_QSLRDATE = Year1900;
            }
            if (typedRow.IsCOL_LOTW_QSLSDATENull() || (typedRow.COL_LOTW_QSLSDATE < Year1900))
            {
                typedRow.COL_LOTW_QSLSDATE = Year1900;
            }
            if (typedRow.IsCOL_LOTW_QSL_RCVDNull())
            {
                typedRow.COL_LOTW_QSL_RCVD = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_LOTW_QSL_RCVD, out clean))
                {
                    typedRow.COL_LOTW_QSL_RCVD = clean;
                }
            }
            if (typedRow.IsCOL_LOTW_QSL_SENTNull())
            {
                typedRow.COL_LOTW_QSL_SENT = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_LOTW_QSL_SENT, out clean))
                {
                    typedRow.COL_LOTW_QSL_SENT = clean;
                }
            }
            if (typedRow.IsCOL_LOTW_QSL_DETAILSNull())
            {
                typedRow.COL_LOTW_QSL_DETAILS = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_LOTW_QSL_DETAILS, out clean))
                {
                    typedRow.COL_LOTW_QSL_DETAILS = clean;
                }
            }
            if (typedRow.IsCOL_MY_ANTENNANull())
            {
                typedRow.COL_MY_ANTENNA = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_MY_ANTENNA, out clean))
                {
                    typedRow.COL_MY_ANTENNA = clean;
                }
            }
            if (typedRow.IsCOL_MORSE_KEY_INFONull())
            {
                typedRow.COL_MORSE_KEY_INFO = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_MORSE_KEY_INFO, out clean))
                {
                    typedRow.COL_MORSE_KEY_INFO = clean;
                }
            }
            if (typedRow.IsCOL_MORSE_KEY_TYPENull())
            {
                typedRow.COL_MORSE_KEY_TYPE = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_MORSE_KEY_TYPE, out clean))
                {
                    typedRow.COL_MORSE_KEY_TYPE = clean;
                }
            }
            if (typedRow.IsCOL_MY_MORSE_KEY_INFONull())
            {
                typedRow.COL_MY_MORSE_KEY_INFO = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_MY_MORSE_KEY_INFO, out clean))
                {
                    typedRow.COL_MY_MORSE_KEY_INFO = clean;
                }
            }
            if (typedRow.IsCOL_MY_MORSE_KEY_TYPENull())
            {
                typedRow.COL_MY_MORSE_KEY_TYPE = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_MY_MORSE_KEY_TYPE, out clean))
                {
                    typedRow.COL_MY_MORSE_KEY_TYPE = clean;
                }
            }
            if (typedRow.IsCOL_MY_DXCCNull())
            {
                typedRow.COL_MY_DXCC = -1;
            }
            if (typedRow.IsCOL_MY_FISTSNull())
            {
                typedRow.COL_MY_FISTS = 0;
            }
            if (typedRow.IsCOL_MY_IOTANull())
            {
                typedRow.COL_MY_IOTA = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_MY_IOTA, out clean))
                {
                    typedRow.COL_MY_IOTA = clean;
                }
            }
            if (typedRow.IsCOL_MY_IOTA_ISLAND_IDNull())
            {
                typedRow.COL_MY_IOTA_ISLAND_ID = -1;
            }
            if (typedRow.IsCOL_MY_RIGNull())
            {
                typedRow.COL_MY_RIG = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_MY_RIG, out clean))
                {
                    typedRow.COL_MY_RIG = clean;
                }
            }
            if (typedRow.IsCOL_PROP_MODENull())
            {
                typedRow.COL_PROP_MODE = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_PROP_MODE, out clean))
                {
                    typedRow.COL_PROP_MODE = clean;
                }
            }
            if (typedRow.IsCOL_MY_SOTA_REFNull())
            {
                typedRow.COL_MY_SOTA_REF = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_MY_SOTA_REF, out clean))
                {
                    typedRow.COL_MY_SOTA_REF = clean;
                }
            }
            if (typedRow.IsCOL_QSLMSGNull())
            {
                typedRow.COL_QSLMSG = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_QSLMSG, out clean))
                {
                    typedRow.COL_QSLMSG = clean;
                }
            }
            if (typedRow.IsCOL_QSO_COMPLETENull())
            {
                typedRow.COL_QSO_COMPLETE = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_QSO_COMPLETE, out clean))
                {
                    typedRow.COL_QSO_COMPLETE = clean;
                }
            }
            if (typedRow.IsCOL_SKCCNull())
            {
                typedRow.COL_SKCC = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_SKCC, out clean))
                {
                    typedRow.COL_SKCC = clean;
                }
            }
            if (typedRow.IsCOL_SOTA_REFNull())
            {
                typedRow.COL_SOTA_REF = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_SOTA_REF, out clean))
                {
                    typedRow.COL_SOTA_REF = clean;
                }
            }
            if (typedRow.IsCOL_SUBMODENull())
            {
                typedRow.COL_SUBMODE = string.Empty;
            }
            else
            {
                string clean;
                if (CleanDbString(typedRow.COL_SUBMODE, out clean))
                {
                    typedRow.COL_SUBMODE = clean;
                }
            }
        }

        /// <summary>
        /// Cuts the string at its first NUL character and trims white space, returning true only
        /// when the result differs from the input. Examples: "40M\0xyz" gives "40M", "\0abc" gives
        /// an empty string, " 20m " gives "20m", and "20m" returns false with the same text.
        /// </summary>
        private static bool CleanDbString(string data, out string cleaned)
        {
            bool flag = false;
            int posn = data.IndexOf('\x0');
            if (posn == 0)
            {
                cleaned = string.Empty;
                flag = true;
            }
            else if (posn > 0)
            {
                flag = true;
                cleaned = data.Substring(0, posn).Trim();
            }
            else
            {
                cleaned = data.Trim();
                if (cleaned != data)
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Combines and flattens Comment and Notes fields
        /// </summary>
        /// <param name="typedRow"></param>
        /// <returns></returns>
        public static string CombineCommentFields(LogbookDataSet.LOGBOOKRow typedRow)
        {
            // Joins the two fields with one space and maps CR, LF and tab to spaces so the keyword
            // scanners see a single line; two empty fields give a single space. Both typed
            // properties throw on DBNull, so the row must have been through RemoveNulls.
            return ((typedRow.COL_COMMENT + " " + typedRow.COL_NOTES)
                .Replace('\r', ' ')
                .Replace('\n', ' ')
                .Replace('\t', ' '));
        }

        /// <summary>
        /// Case-insensitive: "Y" and an empty value count as complete, and any other value, such as
        /// "N" or "NIL", does not. A null argument throws at ToUpper.
        /// </summary>
        public static bool GetQsoComplete(string qsoComplete)
        {
            qsoComplete = qsoComplete.ToUpper();
            return ((qsoComplete == "Y") || (qsoComplete.Length == 0));
        }

        /// <summary>
        /// Per-instance record of how many times each key has been passed to GetWorkedMaxOnce;
        /// every Worked* method shares it, so one instance covers one counting pass and a fresh
        /// instance starts every key at zero.
        /// </summary>
        private readonly Dictionary<string, int> workedMaxOnceCounts = new Dictionary<string, int>(100);

        /// <summary>
        /// Replaces the 30m row in the shared static BandTable with one whose lower edge is 10.0
        /// MHz, so from then on every lookup in the process accepts 10.0 to 10.15 MHz as 30m. The
        /// whole struct value is stored at the index found by the scan, and calling it again just
        /// writes the same values.
        /// </summary>
        public static void Relax30mLowerLimit()
        {
            int posn = -1;
            for (int i = 0; i < Utilities.BandTable.Length; i++)
            {
                if (Utilities.BandTable[i].band == "30m")
                {
                    posn = i;
                    break;
                }
            }

            Utilities.BandTable[posn] = new BandEntry(Utilities.BandTable[posn].band, 10.0, Utilities.BandTable[posn].upperFrequency);
        }

        /// <summary>
        /// Converts band to it's lower limit frequency
        /// </summary>
        public static double AdifBandToFrequency(string band)
        {
            // Case-insensitive name match that returns the band's lower edge, e.g. "40M" gives
            // 7.0; a name not in the table gives 0.
            double frequency = 0;
            foreach (BandEntry bandEntry in Utilities.BandTable)
            {
                if (band.Equals(bandEntry.band, StringComparison.InvariantCultureIgnoreCase))
                {
                    frequency = bandEntry.lowerFrequency;
                    break;
                }
            }

            return frequency;
        }

        /// <summary>
        /// Converts frequency to Band
        /// </summary>
        public static string AdifFrequencyToBand(double frequency)
        {
            // Inclusive on both edges, first match wins: 14.2 gives "20m", 54.0 gives "6m" because
            // the 6m row comes before 5m, and 9.0 falls between rows and gives an empty string.
            string band = "";
            foreach (BandEntry bandEntry in Utilities.BandTable)
            {
                if ((frequency >= bandEntry.lowerFrequency) && (frequency <= bandEntry.upperFrequency))
                {
                    band = bandEntry.band;
                    break;
                }
            }

            return band;
        }

        /// <summary>
        /// Returns true if user supplied Band and Frequency agree with each other
        /// </summary>
        public static bool ValidateFreqBand(string band, double frequency)
        {
            // Finds the band that contains the frequency and compares its name case-insensitively;
            // a frequency in no band, or a different band name, gives false, e.g. ("40m", 14.028)
            // is false.
            bool valid = false;
            foreach (BandEntry bandEntry in Utilities.BandTable)
            {
                if ((frequency >= bandEntry.lowerFrequency) && (frequency <= bandEntry.upperFrequency))
                {
                    valid = band.Equals(bandEntry.band, StringComparison.InvariantCultureIgnoreCase);
                    break;
                }
            }

            return valid;
        }

        /// <summary>
        /// Returns true if Band is in the band table
        /// </summary>
        public static bool IsValidBand(string band)
        {
            // Case-insensitive scan of the band names; a null band throws because Equals is called
            // on it.
            bool isValid = false;

            foreach (BandEntry bandEntry in Utilities.BandTable)
            {
                if (band.Equals(bandEntry.band, StringComparison.InvariantCultureIgnoreCase))
                {
                    isValid = true;
                    break;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Returns true if frequency is within
        /// a band of the band table
        /// </summary>
        public static bool IsValidFreq(double freq)
        {
            // True for any frequency inside some row; 0 and negative values are never inside one,
            // which ValidateFreqWithMessage relies on to spot an unknown band.
            bool isValid = false;

            foreach (BandEntry bandEntry in Utilities.BandTable)
            {
                if ((freq >= bandEntry.lowerFrequency) && (freq <= bandEntry.upperFrequency))
                {
                    isValid = true;
                    break;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Self-check of both validators over matching, missing and mismatching inputs;
        /// Debug.Assert only fires in builds with DEBUG defined, so in other builds this method
        /// just makes the calls.
        /// </summary>
        public static void TestFreqBandValidation()
        {
            // Band matches frequency.2
            string band = "40m";
            double frequency = 7.028;
            string message;
            bool ok = ValidateBandWithMessage(frequency, ref band, out message);
            Debug.Assert(ok);

            // Has frequency but no band
            band = "40m";
            frequency = 0;
            ok = ValidateBandWithMessage(frequency, ref band, out message);
            Debug.Assert(ok);

            // The band is derived from the frequency: 7.028 falls in the 40m row.
            band = "";
            frequency = 7.028;
            ok = ValidateBandWithMessage(frequency, ref band, out message);
            Debug.Assert(ok);

            // Fail scnearios
            band = "40m";
            frequency = 14.028;
            ok = ValidateBandWithMessage(frequency, ref band, out message);
            Debug.Assert(!ok);

            band = "40x";
            frequency = 0;
            ok = ValidateBandWithMessage(frequency, ref band, out message);
            Debug.Assert(!ok);

            // 19.028 MHz lies between the 17m and 15m rows, so no band can be derived.
            band = "";
            frequency = 19.028;
            ok = ValidateBandWithMessage(frequency, ref band, out message);
            Debug.Assert(!ok);

            band = "";
            frequency = 0;
            ok = ValidateBandWithMessage(frequency, ref band, out message);
            Debug.Assert(!ok);

            // Band matches frequency.2
            band = "40m";
            frequency = 7.028;
            ok = ValidateFreqWithMessage(band, ref frequency, out message);
            Debug.Assert(ok);

            // Has band but no frequency
            band = "40m";
            // With no frequency, 40m supplies its lower edge of 7.0 MHz through the ref argument.
            frequency = 0;
            ok = ValidateFreqWithMessage(band, ref frequency, out message);
            Debug.Assert(ok);

            band = "";
            frequency = 7.028;
            ok = ValidateFreqWithMessage(band, ref frequency, out message);
            Debug.Assert(ok);

            // Fail scnearios
            band = "40m";
            frequency = 14.028;
            ok = ValidateFreqWithMessage(band, ref frequency, out message);
            Debug.Assert(!ok);

            // The unknown band "40x" yields frequency 0, which IsValidFreq rejects.
            band = "40x";
            frequency = 0;
            ok = ValidateFreqWithMessage(band, ref frequency, out message);
            Debug.Assert(!ok);

            band = "";
            frequency = 19.028;
            ok = ValidateFreqWithMessage(band, ref frequency, out message);
            Debug.Assert(!ok);

            band = "";
            frequency = 0;
            ok = ValidateFreqWithMessage(band, ref frequency, out message);
            Debug.Assert(!ok);
        }

        /// <summary>
        /// Checks a band against a frequency, where a frequency of 0 or less means none was given.
        /// The band is lower-cased and, when empty, filled in from the frequency through the ref
        /// argument, so the caller receives the band actually used. Returns false with a message
        /// when neither value is usable, when no band can be derived, when the two disagree, or
        /// when a band given alone is not in the table.
        /// </summary>
        public static bool ValidateBandWithMessage(double freq, ref string band, out string message)
        {
            bool ok = true;
            message = string.Empty;
            // The lower-cased band is written back to the caller even when validation fails.
            band = band.ToLower();

            // We don't have a band
            if (band.Length == 0)
            {
                // And no frequency to use for the band
                if (freq <= 0)
                {
                    ok = false;
                    message = "No band provided and unable to determine band from frequency";
                }
                else // We have a frequency to use for the band
                {
                    // The derived band comes back in the table's own spelling, e.g. "40m", through
                    // the ref argument.
                    band = Utilities.AdifFrequencyToBand(freq);
                    if (band.Length == 0)
                    {
                        ok = false;
                        message = string.Format("No band provided and unable to determine band from frequency '{0} MHz'", freq.ToString());
                    }
                }
            }
            else // We have a band
            {
                // A band given with a frequency must contain it; a band given alone only needs to
                // be in the table.
                if (freq > 0)
                {
                    if (!Utilities.ValidateFreqBand(band, freq))
                    {
                        ok = false;
                        // {0:0.0} rounds to one decimal in the current culture, so 14.028 shows as
                        // 14.0 in the message.
                        message = string.Format("Frequency {0:0.0} MHz is not in the {1} band", freq, band);
                    }
                }
                else if (!Utilities.IsValidBand(band))
                {
                    ok = false;
                    message = string.Format("Band '{0}' is invalid", band);
                }
            }

            return ok;
        }

        /// <summary>
        /// Mirror of ValidateBandWithMessage for the frequency: a missing frequency (0 or less) is
        /// replaced through the ref argument with the band's lower edge, e.g. "20m" gives 14.0. The
        /// band itself is not changed and may be in any case, since every table comparison ignores
        /// case.
        /// </summary>
        public static bool ValidateFreqWithMessage(string band, ref double freq, out string message)
        {
            bool ok = true;
            message = string.Empty;

            // We don't have a frequency
            if (freq <= 0)
            {
                // And nothing useful to determine a frequency
                if (band.Length == 0)
                {
                    ok = false;
                    message = "No frequency provided and unable to determine frequency from band";
                }
                else // We have a band to determine frequency
                {
                    // An unknown band gives 0 here, which is written back to the caller before
                    // IsValidFreq reports the failure.
                    freq = Utilities.AdifBandToFrequency(band);
                    if (!Utilities.IsValidFreq(freq))
                    {
                        ok = false;
                        message = string.Format("No frequency provided and unable to determine frequency from band '{0}'", band);
                    }
                }
            }
            else // We have a frequency to use to check the band is valid
            {
                if (band.Length > 0)
                {
                    if (!Utilities.ValidateFreqBand(band, freq))
                    {
                        ok = false;
                        message = string.Format("Frequency {0:0.0} MHz is not in the {1} band", freq, band);
                    }
                }
                else
                {
                    // With no band, only the frequency's presence in some table row is checked.
                    if (!Utilities.IsValidFreq(freq))
                    {
                        ok = false;
                        message = string.Format("Frequency '{1} MHz' is invalid", band, freq.ToString());
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// Removes the character four places from the end and parses the rest with a dot decimal,
        /// e.g. "14.070.000" becomes "14.070000" and gives 14.07. Strings shorter than four
        /// characters, or text that still fails to parse, give 0.
        /// </summary>
        public static double Hrd4FrequencyToDouble(string frequency)
        {
            double freq;

            try
            {
                string exp6 = frequency.Substring(0, (frequency.Length - 4)) + frequency.Substring(frequency.Length - 3);
                freq = double.Parse(exp6, AdifNumberFormatInfo);
            }
            catch
            {
                freq = 0;
            }
            return freq;
        }

        /// <summary>
        /// Returns only the first space-separated token of a report; the serial and exchange parts
        /// are parsed and dropped.
        /// </summary>
        public static string ExtractRstV4(string report)
        {
            string rst;
            int sxx;
            string sxxString;
            ExtractRstSxxSxxStringV4(report, out rst, out sxx, out sxxString);
            return rst;
        }

        /// <summary>
        /// Splits "RST serial exchange…" on spaces: "599 12 AB CD" gives rst "599", sxx 12 and
        /// sxxString "ABCD", since the later tokens are joined with no separator. A non-numeric
        /// second token leaves sxx at 0, the value TryParse writes on failure; an empty report
        /// gives empty strings and 0.
        /// </summary>
        private static void ExtractRstSxxSxxStringV4(string report, out string rst, out int sxx, out string sxxString)
        {
            string[] parts = report.Split(SPACE_SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
            rst = string.Empty;
            sxx = 0;
            sxxString = string.Empty;
            if (parts.Length >= 1)
            {
                rst = parts[0];
            }
            if (parts.Length >= 2)
            {
                int.TryParse(parts[1], out sxx);
            }
            if (parts.Length >= 3)
            {
                for (int i = 2; i < parts.Length; i++)
                {
                    sxxString = sxxString + parts[i];
                }
            }
        }

        /// <summary>
        /// Same layout without the leading RST: "12 AB CD" gives 12 and "ABCD".
        /// </summary>
        public static void ExtractSxxSxxInfoV5(string sxxStringV5, out int sxx, out string sxxString)
        {
            string[] parts = sxxStringV5.Split(SPACE_SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
            sxx = 0;
            sxxString = string.Empty;
            if (parts.Length >= 1)
            {
                int.TryParse(parts[0], out sxx);
            }
            if (parts.Length >= 2)
            {
                for (int i = 1; i < parts.Length; i++)
                {
                    sxxString = sxxString + parts[i];
                }
            }
        }

        /// <summary>
        /// Accepts two or three digits where the first is 1 to 5 and the others 1 to 9, so "59" and
        /// "599" pass while "5NN", "509" and "5999" fail.
        /// </summary>
        public static bool IsValidContestRsOrRst(string rst)
        {
            bool valid = false;
            if ((rst.Length == 2) && rst[0] >= '1' && rst[0] <= '5' && rst[1] >= '1' && rst[1] <= '9')
            {
                valid = true;
            }
            else if ((rst.Length == 3) && rst[0] >= '1' && rst[0] <= '5' && rst[1] >= '1' && rst[1] <= '9' && rst[2] >= '1' && rst[2] <= '9')
            {
                valid = true;
            }
            return valid;
        }

        /// <summary>
        /// Needs at least three characters and checks only the first three, so "599" and "599C"
        /// pass but two-digit "59" fails.
        /// </summary>
        public static bool IsValidRst(string rst)
        {
            return (rst.Length >= 3)
                && (rst[0] >= '1' && rst[0] <= '5')
                && (rst[1] >= '1' && rst[1] <= '9')
                && (rst[2] >= '1' && rst[2] <= '9');
        }

        /// <summary>
        /// Any integer above zero: "007" parses to 7 and passes, while "0" and "-3" fail.
        /// </summary>
        public static bool IsValidSerial(string serial)
        {
            int contestSerial;
            return (int.TryParse(serial, out contestSerial) && contestSerial > 0);
        }

        /// <summary>
        /// True means the contact is to be dropped. That is when it is excluded,
        /// not complete, made by an unacceptable propagation mode, or the callsign is a CQ call.
        /// </summary>
        public static bool IsQsoToIgnore(bool excludeContact, bool qsoComplete, string propMode, Callsign callsign)
        {
            // Evaluated left to right with short-circuiting, so IsAcceptablePropMode and the
            // callsign's IsCallsignCQ are consulted only when the earlier tests have not already
            // decided.
            return excludeContact || !qsoComplete || !IsAcceptablePropMode(propMode) || callsign.IsCallsignCQ;
        }

        /// <summary>
        /// Looks for an AGE word followed by a number anywhere in the upper-cased comment, e.g.
        /// "age=72 thanks" gives 72 because '=' is a separator. The loop stops one word early so
        /// AGE always has a next word, and the first AGE that parses ends the search; age stays -1
        /// for an empty comment or one without AGE.
        /// </summary>
        public static void ExtractAgeFromComment(string comment, out int age)
        {
            age = -1;
            if (comment.Length > 0)
            {
                string[] words = comment.ToUpperInvariant().Split(COMMENT_SEPARATORS, StringSplitOptions.RemoveEmptyEntries);
                int wordsLen = words.Length;
                for (int wordsCount = 0; wordsCount <= wordsLen - 2; wordsCount++)
                {
                    if (words[wordsCount].ToUpperInvariant() == COMMENT_AGE)
                    {
                        if (int.TryParse(words[wordsCount + 1], out age) == true)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the single upper-cased word after QTH; ':' and ';' also separate, so "qth: home"
        /// gives "HOME". The split drops empty entries, so the next word is never empty and the
        /// first QTH with a following word wins; a place of several words keeps only its first.
        /// </summary>
        public static void ExtractQthFromComment(string comment, out string qth)
        {
            qth = string.Empty;
            if (comment.Length > 0)
            {
                string[] words = comment.ToUpperInvariant().Split(COMMENT_SEPARATORS2, StringSplitOptions.RemoveEmptyEntries);
                int wordsLen = words.Length;
                for (int wordsCount = 0; wordsCount <= wordsLen - 2; wordsCount++)
                {
                    if (words[wordsCount].ToUpperInvariant() == COMMENT_QTH)
                    {
                        qth = words[wordsCount + 1];
                        if (qth.Length > 0)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads TIMEOFF followed by hhmm or hhmmss, e.g. "TIMEOFF 1430" is padded to "143000" and
        /// gives 14:30:00. Other lengths, and characters that int.Parse rejects, are logged and the
        /// scan moves on to any later TIMEOFF; the first one that parses wins, and timeOff stays
        /// TimeSpan.MaxValue when none does.
        /// </summary>
        public static void ExtractEucwSnakesAndLaddersTimeOffFromComment(string comment, out TimeSpan timeOff)
        {
            timeOff = TimeSpan.MaxValue;
            if (comment.Length > 0)
            {
                string[] words = comment.ToUpperInvariant().Split(COMMENT_SEPARATORS, StringSplitOptions.RemoveEmptyEntries);
                int wordsLen = words.Length;
                for (int wordsCount = 0; wordsCount <= wordsLen - 1; wordsCount++)
                {
                    string word = words[wordsCount];
                    // The last word has no successor, so it is paired with an empty string rather
                    // than indexing past the end.
                    string nextWord = (wordsCount == wordsLen - 1) ? string.Empty : words[wordsCount + 1];
                    if (word == COMMENT_TIMEOFF)
                    {
                        string value = nextWord;
                        // Allow entries of hhmm as well as hhmmss
                        if (value.Length == 4)
                        {
                            value = value + "00";
                        }
                        if (value.Length == 6)
                        {
                            try
                            {
                                timeOff = new TimeSpan(
                                    int.Parse(value.Substring(0, 2)),
                                    int.Parse(value.Substring(2, 2)),
                                    int.Parse(value.Substring(4, 2)));
                                break;
                            }
                            catch (Exception err)
                            {
                                Logger.Log2("Failed to read TIMEOFF from COMMENT: " + nextWord, err);
                            }
                        }
                        else
                        {
                            Logger.Log2("Failed to read TIMEOFF from COMMENT: " + nextWord);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets excludeContact when the pair EUCWSL EXCLUDE appears, e.g. "eucwsl=exclude" after
        /// upper-casing; once set it is never cleared, and the matched EXCLUDE word is skipped.
        /// </summary>
        public static void ExtractEucwSnakesAndLaddersExcludeFromComment(string comment, out bool excludeContact)
        {
            excludeContact = false;
            if (comment.Length > 0)
            {
                string[] words = comment.ToUpperInvariant().Split(COMMENT_SEPARATORS, StringSplitOptions.RemoveEmptyEntries);
                int wordsLen = words.Length;
                for (int wordsCount = 0; wordsCount <= wordsLen - 1; wordsCount++)
                {
                    string word = words[wordsCount];
                    string nextWord = (wordsCount == wordsLen - 1) ? string.Empty : words[wordsCount + 1];
                    if (word == COMMENT_EUCW_SL)
                    {
                        if (nextWord == COMMENT_QSO_EXCLUDE)
                        {
                            excludeContact = true;
                            wordsCount++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scan as ExtractEucwSnakesAndLaddersExcludeFromComment, for the pair EUCWQRS
        /// EXCLUDE.
        /// </summary>
        public static void ExtractEucwQrsWeekExcludeFromComment(string comment, out bool excludeContact)
        {
            excludeContact = false;
            if (comment.Length > 0)
            {
                string[] words = comment.ToUpperInvariant().Split(COMMENT_SEPARATORS, StringSplitOptions.RemoveEmptyEntries);
                int wordsLen = words.Length;
                for (int wordsCount = 0; wordsCount <= wordsLen - 1; wordsCount++)
                {
                    string word = words[wordsCount];
                    string nextWord = (wordsCount == wordsLen - 1) ? string.Empty : words[wordsCount + 1];
                    if (word == COMMENT_EUCW_QRS)
                    {
                        if (nextWord == COMMENT_QSO_EXCLUDE)
                        {
                            excludeContact = true;
                            wordsCount++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the database member number when it is above 0, otherwise the number already parsed
        /// into commentValues; anything still 0 or below is reported as -1. The exclude flag always
        /// comes from commentValues, whichever source gave the number.
        /// </summary>
        public static void ExtractFistsFromComment2016(QsoCommentValues commentValues, int dbFistsMemberNo, out int fistsNo, out bool excludeContact)
        {
            fistsNo = dbFistsMemberNo;
            if (fistsNo <= 0)
            {
                fistsNo = commentValues.FistsNo;
            }

            excludeContact = commentValues.FistsActivitiesExclude;

            if (fistsNo <= 0)
            {
                fistsNo = -1;
            }
        }

        /// <summary>
        /// rxPower starts from the database value and is taken from RXPOWER words in the comment
        /// only while it is still 0 or less, so the first positive reading sticks; the last TEMP
        /// word wins for temperature. TemperatureNumberStringToDouble strips a unit suffix, so
        /// "TEMP 68F" gives 68, a TEMP with nothing after it gives UndefinedTemperature and an
        /// unreadable value InvalidTemperature.
        /// </summary>
        public static void ExtractTemperaturePowerFromComment(string comment, double dbRxPower, out double rxPower, out double temperature)
        {
            rxPower = dbRxPower;
            temperature = UndefinedTemperature;
            if (comment.Length > 0)
            {
                string[] words = comment.ToUpperInvariant().Split(COMMENT_SEPARATORS, StringSplitOptions.RemoveEmptyEntries);
                int wordsLen = words.Length;
                for (int wordsCount = 0; wordsCount <= wordsLen - 1; wordsCount++)
                {
                    string word = words[wordsCount];
                    string nextWord = (wordsCount == wordsLen - 1) ? string.Empty : words[wordsCount + 1];
                    if ((word == COMMENT_RXPOWER) && (rxPower <= 0))
                    {
                        rxPower = Utilities.PowerStringToDouble(nextWord);
                    }
                    else if (word == COMMENT_TEMP)
                    {
                        temperature = Utilities.TemperatureNumberStringToDouble(nextWord);
                    }
                }
            }
        }

        /// <summary>
        /// Every AREACODE word overwrites the result, so the last one wins, and an AREACODE that
        /// ends the comment sets it to empty. No numeric check is made here, unlike
        /// ExtractAndRemoveParametersFromComment.
        /// </summary>
        public static void ExtractAreaCodeFromComment(string comment, out string areaCode)
        {
            areaCode = string.Empty;
            if (comment.Length > 0)
            {
                string[] words = comment.ToUpperInvariant().Split(COMMENT_SEPARATORS, StringSplitOptions.RemoveEmptyEntries);
                int wordsLen = words.Length;
                for (int wordsCount = 0; wordsCount <= wordsLen - 1; wordsCount++)
                {
                    string word = words[wordsCount];
                    string nextWord = (wordsCount == wordsLen - 1) ? string.Empty : words[wordsCount + 1];
                    if (word == COMMENT_AREACODE)
                    {
                        areaCode = nextWord;
                    }
                }
            }
        }

        /// <summary>
        /// Fills FISTS number, CC number, RX power, time off and the awards exclude flag,
        /// preferring database numbers above 0 over values parsed by QsoCommentValues with the
        /// separator set that also includes '.'. Time off is taken only when readTimeOff is set,
        /// and rxPower ignores any database value. Numbers still 0 or below come back as -1,
        /// rxPower as 0 and timeOff as TimeSpan.MaxValue when absent.
        /// </summary>
        public static void ExtractFistsAwardsDetailsFromComment(string comment, int dbFistsMemberNo, int dbFistsCcNo, bool readTimeOff,
            out int fistsNo, out int ccNo, out double rxPower, out TimeSpan timeOff, out bool excludeContact)
        {
            fistsNo = dbFistsMemberNo;
            ccNo = dbFistsCcNo;
            rxPower = 0;
            timeOff = TimeSpan.MaxValue;
            excludeContact = false;

            if (comment.Length > 0)
            {
                QsoCommentValues commentValues = new QsoCommentValues(comment, COMMENT_SEPARATORS_AWARDS_DOT);

                if (commentValues.ContainsRxPower)
                {
                    // Different due to potential for 'mW' in string
                    QsoCommentValues commentValuesCs = new QsoCommentValues(comment, false);
                    rxPower = commentValuesCs.RxPower;
                }
                if (fistsNo <= 0)
                {
                    fistsNo = commentValues.FistsNo;
                }
                if (ccNo <= 0)
                {
                    ccNo = commentValues.FistsCcNo;
                }
                if (readTimeOff)
                {
                    timeOff = commentValues.TimeOff;
                }

                // The exclude flag comes from the comment only; there is no database counterpart.
                excludeContact = commentValues.FistsAwardsExclude;
            }

            if (fistsNo <= 0)
            {
                fistsNo = -1;
            }
            if (ccNo <= 0)
            {
                ccNo = -1;
            }
        }

        /// <summary>
        /// Looks for RSGBVHFCONTESTS followed by NOPOINTS or EXCLUDE; '.' separates words here but
        /// tab does not. Different pairs can set both flags, and neither is ever cleared.
        /// </summary>
        public static void ExtractContestFromComment(string comment,
            out bool excludeContact, out bool incompleteContact)
        {
            excludeContact = false;
            incompleteContact = false;

            if (comment.Length > 0)
            {
                string[] words = comment.ToUpperInvariant().Split(new char[] { ' ', '.', ',', '=' },
                    StringSplitOptions.RemoveEmptyEntries);
                int wordsLen = words.Length;

                // The loop stops one word early so every keyword it tests has a next word.
                for (int wordsCount = 0; wordsCount <= wordsLen - 2; wordsCount++)
                {
                    if (words[wordsCount] == COMMENT_RSGB_VHF_CONTESTS)
                    {
                        switch (words[wordsCount + 1].ToUpperInvariant())
                        {
                            case COMMENT_QSO_NOPOINTS:
                                incompleteContact = true;
                                break;
                            case COMMENT_QSO_EXCLUDE:
                                excludeContact = true;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// How a contact counts for a scheme: fully, logged without points, or left out; the
        /// comment parsers start every scheme at Include.
        /// </summary>
        public enum QsoInclusion
        {
            Include,
            NoPoints,
            Exclude
        }

        /// <summary>
        /// Convenience overload with no stored key type, so a MYKEY value in the comment is always
        /// eligible; the parsed key type is discarded.
        /// </summary>
        public static string ExtractAndRemoveParametersFromComment(string comment, int dbFistsMemberNo, int dbFistsCcNo, double dbRxPower, int dbAge,
            out int fistsNo, out int ccNo, out double rxPower, out string areaCode, out string eucwClubName, out string eucwClubMemberNo, out int age,
            out QsoInclusion fistsAwardsInclusion, out QsoInclusion fistsActivitiesInclusion, out QsoInclusion rsgbVhfContestsInclusion)
        {
            string dummyMyMorseKeyType;
            return ExtractAndRemoveParametersFromComment(comment, dbFistsMemberNo, dbFistsCcNo, dbRxPower, dbAge, string.Empty,
                out fistsNo, out ccNo, out rxPower, out areaCode, out eucwClubName, out eucwClubMemberNo, out age,
                out fistsAwardsInclusion, out fistsActivitiesInclusion, out rsgbVhfContestsInclusion, out dummyMyMorseKeyType);
        }

        /// <summary>
        /// Parses keyword/value pairs from a free-text comment and returns the comment with every
        /// consumed keyword and value cut out and the ends trimmed. Database values are normalised
        /// first and, when above 0 or non-empty, win over the comment in the results, but the
        /// comment pairs are still parsed and removed, except MYKEY, which is left in the text when
        /// a key type is stored. Area code, EUCW club details and the three inclusion settings come
        /// only from the comment.
        /// </summary>
        public static string ExtractAndRemoveParametersFromComment(string comment, int dbFistsMemberNo, int dbFistsCcNo, double dbRxPower, int dbAge, string dbMyMorseKeyType,
            out int fistsNo, out int ccNo, out double rxPower, out string areaCode, out string eucwClubName, out string eucwClubMemberNo, out int age,
            out QsoInclusion fistsAwardsInclusion, out QsoInclusion fistsActivitiesInclusion, out QsoInclusion rsgbVhfContestsInclusion, out string myMorseKeyType)
        {
            // Normalised before use so the "above 0" tests at the end work on normalised database
            // values.
            dbFistsMemberNo = AdifFists.Normalize(dbFistsMemberNo);
            dbFistsCcNo = AdifFistsCc.Normalize(dbFistsCcNo);
            dbRxPower = AdifPwr.Normalize(dbRxPower);
            dbAge = AdifAge.Normalize(dbAge);

            fistsNo = 0;
            ccNo = 0;
            rxPower = 0;
            areaCode = string.Empty;
            eucwClubName = string.Empty;
            eucwClubMemberNo = string.Empty;
            age = -1;
            fistsAwardsInclusion = Utilities.QsoInclusion.Include;
            fistsActivitiesInclusion = Utilities.QsoInclusion.Include;
            rsgbVhfContestsInclusion = Utilities.QsoInclusion.Include;
            myMorseKeyType = string.Empty;

            if (comment.Length > 0)
            {
                // A comment of n characters holds at most about n/2 words, which sets the starting
                // capacity.
                List<CommentKeyword> keywords = new List<CommentKeyword>(comment.Length / 2);

                // Find the separators ' ', '\t', ',', '='
                int start = 0;
                // Tokens are built by hand rather than with Split so each keeps its start offset
                // in the original comment, which the removal pass needs; char.ToUpper maps one
                // char to one char, so offsets and lengths of the upper-cased token still match
                // the original text.
                StringBuilder sb = new StringBuilder(comment.Length);
                int sbStart = -1;

                foreach (char c in comment)
                {
                    // The same four separators as COMMENT_SEPARATORS.
                    if (" \t,=".IndexOf(c) >= 0)
                    {
                        if (sbStart >= 0)
                        {
                            keywords.Add(new CommentKeyword(sb.ToString(), sbStart));
                            sb.Length = 0;
                            sbStart = -1;
                        }
                    }
                    else
                    {
                        sb.Append(char.ToUpper(c));
                        if (sbStart == -1)
                            sbStart = start;
                    }
                    start++;
                }
                // Flushes a word that runs to the end of the comment.
                if (sbStart >= 0)
                {
                    keywords.Add(new CommentKeyword(sb.ToString(), sbStart));
                }

                int keywordsLen = keywords.Count;
                for (int wordCount = 0; wordCount <= keywordsLen - 1; wordCount++)
                {
                    string word = keywords[wordCount].Keyword;
                    string nextWord = (wordCount == keywordsLen - 1) ? string.Empty : keywords[wordCount + 1].Keyword;
                    // Only the first FISTS/FIST value that parses is used, with '#' stripped, so
                    // "FISTS #1234" gives 1234. A failed TryParse sets fistsNo to 0, so a later
                    // FISTS keyword can still be tried.
                    if (((word == COMMENT_FISTS) || (word == COMMENT_FIST)) && (fistsNo <= 0))
                    {
                        if (int.TryParse(nextWord.Replace("#", ""), out fistsNo))
                        {
                            // Marks the keyword and, when there is one, its value, and steps the
                            // index onto the value so the loop increment moves past it; every
                            // branch below repeats this pattern.
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                    }
                    else if ((word == COMMENT_CC) && (ccNo <= 0))
                    {
                        if (int.TryParse(nextWord.Replace("#", ""), out ccNo))
                        {
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                    }
                    else if ((word == COMMENT_RXPOWER) && (rxPower <= 0))
                    {
                        // A value PowerStringToDouble cannot read gives 0, so the pair is left in
                        // the text and a later RXPOWER can still be tried.
                        rxPower = Utilities.PowerStringToDouble(nextWord);
                        if (rxPower > 0)
                        {
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                    }
                    else if (word == COMMENT_AREACODE)
                    {
                        int value;
                        // The area code must parse as an integer, but the token is kept as text,
                        // so leading zeros survive.
                        if (int.TryParse(nextWord, out value))
                        {
                            areaCode = nextWord;
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                    }
                    else if (word == COMMENT_EUCW_CLUB)
                    {
                        // The club name is taken unchecked; when EUCWCLUB is the last word the
                        // name is empty and only the keyword is removed.
                        eucwClubName = nextWord;
                        keywords[wordCount++].Remove = true;
                        if (wordCount != keywordsLen)
                            keywords[wordCount].Remove = true;
                    }
                    else if (word == COMMENT_EUCW_MEMBER)
                    {
                        // '#' is removed from the member number, which is kept as a string.
                        eucwClubMemberNo = nextWord.Replace("#", "");
                        keywords[wordCount++].Remove = true;
                        if (wordCount != keywordsLen)
                            keywords[wordCount].Remove = true;
                    }
                    else if ((word == COMMENT_AGE) && (age <= 0))
                    {
                        // A number outside 1..MaxAge is not removed from the text; age keeps that
                        // number, so later AGE words are skipped, and it goes through
                        // AdifAge.Normalize at the end.
                        if (int.TryParse(nextWord, out age))
                        {
                            if ((age >= 1) && (age <= MaxAge))
                            {
                                keywords[wordCount++].Remove = true;
                                if (wordCount != keywordsLen)
                                    keywords[wordCount].Remove = true;
                            }
                        }
                    }
                    else if (word == COMMENT_XXX)
                    {
                        // XXX is a single-word marker with no value; it excludes the contact from
                        // FISTS activities.
                        fistsActivitiesInclusion = Utilities.QsoInclusion.Exclude;
                        keywords[wordCount].Remove = true;
                    }
                    else if ((word == COMMENT_FISTS_AWARDS) || (word == COMMENT_FIST_AWARDS))
                    {
                        // Only EXCLUDE is honoured after the awards keyword; any other next word
                        // leaves both words in the text.
                        if (nextWord == COMMENT_QSO_EXCLUDE)
                        {
                            fistsAwardsInclusion = Utilities.QsoInclusion.Exclude;
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                    }
                    else if ((word == COMMENT_FISTS_ACTIVITIES) || (word == COMMENT_FIST_ACTIVITIES))
                    {
                        if (nextWord == COMMENT_QSO_EXCLUDE)
                        {
                            fistsActivitiesInclusion = Utilities.QsoInclusion.Exclude;
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                    }
                    else if (word == COMMENT_RSGB_VHF_CONTESTS)
                    {
                        // EXCLUDE and NOPOINTS are both recognised here; a later RSGBVHFCONTESTS
                        // pair overwrites an earlier setting.
                        if (nextWord == COMMENT_QSO_EXCLUDE)
                        {
                            rsgbVhfContestsInclusion = Utilities.QsoInclusion.Exclude;
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                        else if (nextWord == COMMENT_QSO_NOPOINTS)
                        {
                            rsgbVhfContestsInclusion = Utilities.QsoInclusion.NoPoints;
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                    }
                    else if ((word == COMMENT_MYKEY) && (dbMyMorseKeyType.Length == 0))
                    {
                        // The value is accepted only when AdifMorseKeyType knows a display value
                        // for it, and is stored upper-cased as tokenised.
                        if (AdifMorseKeyType.GetDisplayValue(nextWord).Length > 0)
                        {
                            myMorseKeyType = nextWord;
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                    }
                }

                // Now remove what we've handled
                StringBuilder sb1 = new StringBuilder(comment);
                // Removal runs from the last token back to the first so cutting one token never
                // shifts the offsets of those still to be cut. Separators around removed tokens
                // stay, e.g. "Nice QSO FISTS 1234 chat" becomes "Nice QSO   chat" with three inner
                // spaces; only the ends are trimmed.
                for (int wordCount = keywords.Count - 1; wordCount >= 0; wordCount--)
                {
                    if (keywords[wordCount].Remove)
                    {
                        sb1.Remove(keywords[wordCount].Start, keywords[wordCount].Keyword.Length);
                    }
                }
                comment = sb1.ToString().Trim();
            }

            // Resulting values
            fistsNo = (dbFistsMemberNo > 0) ? dbFistsMemberNo : AdifFists.Normalize(fistsNo);
            // A database value above 0 wins; otherwise the parsed number goes through the matching
            // Adif Normalize helper. The same rule applies to rxPower and age, and a stored key
            // type replaces any MYKEY value.
            ccNo = (dbFistsCcNo > 0) ? dbFistsCcNo : AdifFistsCc.Normalize(ccNo);
            rxPower = (dbRxPower > 0) ? dbRxPower : AdifPwr.Normalize(rxPower);
            age = (dbAge > 0) ? dbAge : AdifAge.Normalize(age);
            myMorseKeyType = (dbMyMorseKeyType.Length > 0) ? dbMyMorseKeyType : myMorseKeyType;

            return comment;
        }

        /// <summary>
        /// Overload with no stored key type, so MYKEY in the comment is always eligible; the parsed
        /// key type is discarded.
        /// </summary>
        public static string ExtractAndRemoveParametersFromCommentForUpgrade(string comment, int dbFistsMemberNo, int dbFistsCcNo, double dbRxPower, int dbAge, bool readTimeOff,
            out int fistsNo, out int ccNo, out double rxPower, out int age, out TimeSpan timeOff)
        {
            string dummyMyMorseKeyType;
            return ExtractAndRemoveParametersFromCommentForUpgrade(comment, dbFistsMemberNo, dbFistsCcNo, dbRxPower, dbAge, readTimeOff, string.Empty,
                out fistsNo, out ccNo, out rxPower, out age, out timeOff, out dummyMyMorseKeyType);
        }

        /// <summary>
        /// Cut-down form of ExtractAndRemoveParametersFromComment that handles FISTS/FIST, CC,
        /// RXPOWER, AGE, MYKEY and, when readTimeOff is set, TIMEOFF, leaving every other keyword
        /// in the text. age starts at 0 rather than -1, and myMorseKeyType starts as the stored
        /// value, so it comes back unchanged whenever one is stored.
        /// </summary>
        public static string ExtractAndRemoveParametersFromCommentForUpgrade(string comment, int dbFistsMemberNo, int dbFistsCcNo, double dbRxPower, int dbAge, bool readTimeOff, string dbMyMorseKeyType,
            out int fistsNo, out int ccNo, out double rxPower, out int age, out TimeSpan timeOff, out string myMorseKeyType)
        {
            dbFistsMemberNo = AdifFists.Normalize(dbFistsMemberNo);
            dbFistsCcNo = AdifFistsCc.Normalize(dbFistsCcNo);
            dbRxPower = AdifPwr.Normalize(dbRxPower);
            dbAge = AdifAge.Normalize(dbAge);

            fistsNo = 0;
            ccNo = 0;
            rxPower = 0;
            age = 0;
            timeOff = TimeSpan.MaxValue;
            myMorseKeyType = dbMyMorseKeyType;

            if (comment.Length > 0)
            {
                List<CommentKeyword> keywords = new List<CommentKeyword>(comment.Length / 2);

                // Find the separators ' ', '\t', ',', '='
                int start = 0;
                StringBuilder sb = new StringBuilder(comment.Length);
                int sbStart = -1;

                foreach (char c in comment)
                {
                    if (" \t,=".IndexOf(c) >= 0)
                    {
                        if (sbStart >= 0)
                        {
                            keywords.Add(new CommentKeyword(sb.ToString(), sbStart));
                            sb.Length = 0;
                            sbStart = -1;
                        }
                    }
                    else
                    {
                        sb.Append(char.ToUpper(c));
                        if (sbStart == -1)
                            sbStart = start;
                    }
                    start++;
                }
                if (sbStart >= 0)
                {
                    keywords.Add(new CommentKeyword(sb.ToString(), sbStart));
                }

                int keywordsLen = keywords.Count;
                for (int wordCount = 0; wordCount <= keywordsLen - 1; wordCount++)
                {
                    string word = keywords[wordCount].Keyword;
                    string nextWord = (wordCount == keywordsLen - 1) ? string.Empty : keywords[wordCount + 1].Keyword;
                    if (((word == COMMENT_FISTS) || (word == COMMENT_FIST)) && (fistsNo <= 0))
                    {
                        if (int.TryParse(nextWord.Replace("#", ""), out fistsNo))
                        {
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                    }
                    else if ((word == COMMENT_CC) && (ccNo <= 0))
                    {
                        if (int.TryParse(nextWord.Replace("#", ""), out ccNo))
                        {
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                    }
                    else if ((word == COMMENT_RXPOWER) && (rxPower <= 0))
                    {
                        rxPower = Utilities.PowerStringToDouble(nextWord);
                        if (rxPower > 0)
                        {
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                    }
                    else if ((word == COMMENT_AGE) && (age <= 0))
                    {
                        if (int.TryParse(nextWord, out age))
                        {
                            if ((age >= 1) && (age <= MaxAge))
                            {
                                keywords[wordCount++].Remove = true;
                                if (wordCount != keywordsLen)
                                    keywords[wordCount].Remove = true;
                            }
                        }
                    }
                    else if (readTimeOff && (word == COMMENT_TIMEOFF))
                    {
                        // Same hhmm/hhmmss rule as ExtractEucwSnakesAndLaddersTimeOffFromComment,
                        // but the pair is removed only when the time parses, and a later TIMEOFF
                        // overwrites timeOff since nothing guards it.
                        string value = nextWord;
                        // Allow entries of hhmm as well as hhmmss
                        if (value.Length == 4)
                        {
                            value = value + "00";
                        }
                        if (value.Length == 6)
                        {
                            try
                            {
                                timeOff = new TimeSpan(
                                    int.Parse(value.Substring(0, 2)),
                                    int.Parse(value.Substring(2, 2)),
                                    int.Parse(value.Substring(4, 2)));
                                keywords[wordCount++].Remove = true;
                                if (wordCount != keywordsLen)
                                    keywords[wordCount].Remove = true;
                            }
                            catch (Exception err)
                            {
                                Logger.Log2("Failed to read TIMEOFF from COMMENT: " + nextWord, err);
                            }
                        }
                        else
                        {
                            Logger.Log2("Failed to read TIMEOFF from COMMENT: " + nextWord);
                        }
                    }
                    else if ((word == COMMENT_MYKEY) && (dbMyMorseKeyType.Length == 0))
                    {
                        if (AdifMorseKeyType.GetDisplayValue(nextWord).Length > 0)
                        {
                            myMorseKeyType = nextWord;
                            keywords[wordCount++].Remove = true;
                            if (wordCount != keywordsLen)
                                keywords[wordCount].Remove = true;
                        }
                    }
                }

                // Now remove what we've handled
                StringBuilder sb1 = new StringBuilder(comment);
                // Same back-to-front cut as in ExtractAndRemoveParametersFromComment, so earlier
                // offsets stay valid.
                for (int wordCount = keywords.Count - 1; wordCount >= 0; wordCount--)
                {
                    if (keywords[wordCount].Remove)
                    {
                        sb1.Remove(keywords[wordCount].Start, keywords[wordCount].Keyword.Length);
                    }
                }
                comment = sb1.ToString().Trim();
            }

            // Resulting values
            fistsNo = (dbFistsMemberNo > 0) ? dbFistsMemberNo : AdifFists.Normalize(fistsNo);
            // Database values above 0 win, as in the full version; myMorseKeyType was already
            // settled by its starting value and the MYKEY branch.
            ccNo = (dbFistsCcNo > 0) ? dbFistsCcNo : AdifFistsCc.Normalize(ccNo);
            rxPower = (dbRxPower > 0) ? dbRxPower : AdifPwr.Normalize(rxPower);
            age = (dbAge > 0) ? dbAge : AdifAge.Normalize(age);
            return comment;
        }

        /// <summary>
        /// One token of a comment: its upper-cased text, its start offset in the original comment,
        /// and whether the parser consumed it so it must be cut out.
        /// </summary>
        private class CommentKeyword
        {
            public string Keyword;
            public int Start;
            public bool Remove;

            public CommentKeyword(string keyword, int start)
            {
                Keyword = keyword;
                Start = start;
                Remove = false;
            }
        }

        /// <summary>
        /// Counts the key and reports whether it had been seen before: the first call for
        /// "CALL|40m" stores 1 and returns false, the second raises it to 2 and returns true. Each
        /// call records a sighting, so calling twice for one contact marks it as a duplicate.
        /// </summary>
        private bool GetWorkedMaxOnce(string key)
        {
            if (workedMaxOnceCounts.ContainsKey(key))
            {
                workedMaxOnceCounts[key]++;
            }
            else
            {
                workedMaxOnceCounts.Add(key, 1);
            }
            return workedMaxOnceCounts[key] > 1;
        }

        /// <summary>
        /// Once ever per instance, keyed on the base callsign alone.
        /// </summary>
        public bool WorkedCallsignOnce(Callsign callsign)
        {
            return GetWorkedMaxOnce(callsign.BaseCallsign.ToString());
        }

        /// <summary>
        /// The session key is the date plus "14" when afternoon is set, "18" otherwise. The
        /// callsign key is tested first; only if it is new and the member number is above 0 is the
        /// member key tested, so the same member under another callsign in the session counts as a
        /// repeat, while a repeat callsign never touches the member count.
        /// </summary>
        public bool WorkedCallsignOrMemberMaxOncePerLadderSession(Callsign callsign, int fistsMemberNo, DateTime date, bool afternoon)
        {
            // The key text uses the current culture's DateTime format; it only has to match other
            // keys built the same way in the same run.
            string key = date.Date + "|" + (afternoon ? "14" : "18");
            bool worked = GetWorkedMaxOnce(callsign.BaseCallsign + "|" + key);
            if (worked == false && fistsMemberNo > 0) // If not FISTS Member then don't include to stop dross skewing the 'bragging' lists, as it would be cosmetic only.
            {
                worked = GetWorkedMaxOnce(fistsMemberNo + "|" + key);
            }
            return worked;
        }

        /// <summary>
        /// Same rule as WorkedCallsignOrMemberMaxOncePerLadderSession, keyed on CanonicalCallsign
        /// instead of BaseCallsign.
        /// </summary>
        public bool WorkedCallsignOrMemberMaxOncePerLadderSession2022(Callsign callsign, int fistsMemberNo, DateTime date, bool afternoon)
        {
            string key = date.Date + "|" + (afternoon ? "14" : "18");
            bool worked = GetWorkedMaxOnce(callsign.CanonicalCallsign + "|" + key);
            if (worked == false && fistsMemberNo > 0) // If not FISTS Member then don't include to stop dross skewing the 'bragging' lists, as it would be cosmetic only.
            {
                worked = GetWorkedMaxOnce(fistsMemberNo + "|" + key);
            }
            return worked;
        }

        /// <summary>
        /// Per calendar day: date.Date drops the time, so all contacts on one day share a key. The
        /// member key is tested only for a new callsign with a member number above 0.
        /// </summary>
        public bool WorkedCallsignOrMemberMaxOncePerDay(Callsign callsign, int fistsMemberNo, DateTime date)
        {
            bool worked = GetWorkedMaxOnce(callsign.BaseCallsign + "|" + date.Date);
            if (worked == false && fistsMemberNo > 0) // If not FISTS Member then don't include to stop dross skewing the 'bragging' lists, as it would be cosmetic only.
            {
                worked = GetWorkedMaxOnce(fistsMemberNo + "|" + date.Date);
            }
            return worked;
        }

        /// <summary>
        /// Per-day check keyed on CanonicalCallsign; the default member number of -1 skips the
        /// member key.
        /// </summary>
        public bool WorkedCallsignOrMemberMaxOncePerDay2024(Callsign callsign, DateTime date, int fistsMemberNo = -1)
        {
            bool worked = GetWorkedMaxOnce($"{callsign.CanonicalCallsign}|{date.Date}");
            if (worked == false && fistsMemberNo > 0) // If not FISTS Member then don't include to stop dross skewing the 'bragging' lists, as it would be cosmetic only.
            {
                worked = GetWorkedMaxOnce($"{fistsMemberNo}|{date.Date}");
            }
            return worked;
        }

        /// <summary>
        /// Same per-day rule keyed on CanonicalCallsign, with the member number required.
        /// </summary>
        public bool WorkedCallsignOrMemberMaxOncePerDay2022(Callsign callsign, int fistsMemberNo, DateTime date)
        {
            bool worked = GetWorkedMaxOnce(callsign.CanonicalCallsign + "|" + date.Date);
            if (worked == false && fistsMemberNo > 0) // If not FISTS Member then don't include to stop dross skewing the 'bragging' lists, as it would be cosmetic only.
            {
                worked = GetWorkedMaxOnce(fistsMemberNo + "|" + date.Date);
            }
            return worked;
        }

        /// <summary>
        /// Per band for the base callsign; the member key ends in '|'. Because of the ||
        /// short-circuit, the member key is counted only when the callsign key was new.
        /// </summary>
        public bool WorkedCallsignOrMemberMaxOncePerBand(Callsign callsign, string band, int fistsMemberNo)
        {
            bool worked = GetWorkedMaxOnce(callsign.BaseCallsign + "|" + band);
            if (fistsMemberNo > 0) // If not FISTS Member then don't include to stop dross skewing the 'bragging' lists, as it would be cosmetic only.
            {
                worked = worked || GetWorkedMaxOnce(fistsMemberNo + "|" + band + "|");
            }
            return worked;
        }

        /// <summary>
        /// Per band and day; as in the per-band form, the member key is counted only when the
        /// callsign key was new.
        /// </summary>
        public bool WorkedCallsignOrMemberMaxOncePerBandPerDay(Callsign callsign, string band, int fistsMemberNo, DateTime date)
        {
            bool worked = GetWorkedMaxOnce(callsign.BaseCallsign + "|" + band + "|" + date.Date);
            if (fistsMemberNo > 0) // If not FISTS Member then don't include to stop dross skewing the 'bragging' lists, as it would be cosmetic only.
            {
                worked = worked || GetWorkedMaxOnce(fistsMemberNo + "|" + band + "|" + date.Date);
            }
            return worked;
        }

        /// <summary>
        /// Canonical-callsign form of the per band per day rule; the worked check and the || both
        /// make the member test run only for a new callsign.
        /// </summary>
        public bool WorkedCallsignOrMemberMaxOncePerBandPerDay2022(Callsign callsign, string band, int fistsMemberNo, DateTime date)
        {
            string key = callsign.CanonicalCallsign;
            bool worked = GetWorkedMaxOnce(key + "|" + band + "|" + date.Date);
            if (worked == false && fistsMemberNo > 0) // If not FISTS Member then don't include to stop dross skewing the 'bragging' lists, as it would be cosmetic only.
            {
                worked = worked || GetWorkedMaxOnce(fistsMemberNo + "|" + band + "|" + date.Date);
            }
            return worked;
        }

        /// <summary>
        /// Callsign-only check with no member fallback; it builds the same key as the callsign part
        /// of WorkedCallsignOrMemberMaxOncePerBand, so calling both on one instance for a contact
        /// counts it twice.
        /// </summary>
        public bool WorkedMaxOncePerBand(Callsign callsign, string band)
        {
            return GetWorkedMaxOnce(callsign.BaseCallsign + "|" + band);
        }

        /// <summary>
        /// Builds the same key as the callsign part of WorkedCallsignOrMemberMaxOncePerBandPerDay,
        /// so the two must not both be called on one instance for a contact.
        /// </summary>
        public bool WorkedMaxOncePerBandPerDay(Callsign callsign, string band, DateTime date)
        {
            return GetWorkedMaxOnce(callsign.BaseCallsign + "|" + band + "|" + date.Date);
        }

        public bool WorkedMaxOncePerBandPerDay2022(Callsign callsign, string band, DateTime date)
        {
            return GetWorkedMaxOnce(callsign.CanonicalCallsign + "|" + band + "|" + date.Date);
        }

        /// <summary>
        /// Once ever per instance, keyed on CanonicalCallsign alone.
        /// </summary>
        public bool WorkedMaxOnce2024(Callsign callsign)
        {
            return GetWorkedMaxOnce(callsign.CanonicalCallsign);
        }

        /// <summary>
        /// Year/month/day and 24-hour time with literal '/' and ':' in any culture.
        /// </summary>
        public static string DateTimeToDbDateTime(DateTime dateTime)
        {
            return dateTime.ToString(ExcelyyyyMMdd + " " + ExcelHHmmss);
        }

        public static string DateTimeToDbDate(DateTime date)
        {
            return date.ToString(ExcelyyyyMMdd);
        }

        public static string DateTimeToDbTime(DateTime time)
        {
            return time.ToString(ExcelHHmmss);
        }

        /// <summary>
        /// Points by the contacted station's standing: 1 without a member number above 0, otherwise
        /// 5 for an international or national HQ club, 3 for an associated club and 2 for any other
        /// member. The club checks are reached only with a member number, so a club callsign
        /// without one scores 1.
        /// </summary>
        public static int FistsPoints_1_2_3_5(Callsign callsign, int fistsMemberNo)
        {
            int points;
            if (fistsMemberNo <= 0)
            {
                points = 1;
            }
            else
            {
                if (callsign.IsFistsInternationalHqClub || callsign.IsFistsNationalHqClub)
                {
                    points = 5;
                }
                else if (callsign.IsFistsAssociatedClub)
                {
                    points = 3;
                }
                else
                {
                    points = 2;
                }
            }
            return points;
        }

        /// <summary>
        /// Same tiers as FistsPoints_1_2_3_5, scored 1, 3, 5 and 10.
        /// </summary>
        public static int FistsPoints_1_3_5_10(Callsign callsign, int fistsMemberNo)
        {
            int points;
            if (fistsMemberNo <= 0)
            {
                points = 1;
            }
            else
            {
                if (callsign.IsFistsInternationalHqClub || callsign.IsFistsNationalHqClub)
                {
                    points = 10;
                }
                else if (callsign.IsFistsAssociatedClub)
                {
                    points = 5;
                }
                else
                {
                    points = 3;
                }
            }
            return points;
        }

        /// <summary>
        /// Same tiers as FistsPoints_1_2_3_5, scored 1, 3, 5 and 8.
        /// </summary>
        public static int FistsPoints_1_3_5_8(Callsign callsign, int fistsMemberNo)
        {
            int points;
            if (fistsMemberNo <= 0)
            {
                points = 1;
            }
            else
            {
                if (callsign.IsFistsInternationalHqClub || callsign.IsFistsNationalHqClub)
                {
                    points = 8;
                }
                else if (callsign.IsFistsAssociatedClub)
                {
                    points = 5;
                }
                else
                {
                    points = 3;
                }
            }
            return points;
        }

        /// <summary>
        /// Variant where only the international HQ club scores 8; national HQ clubs fall into the
        /// associated-club tier of 5.
        /// </summary>
        public static int FistsPoints_1_3_5_8_Americas(Callsign callsign, int fistsMemberNo)
        {
            int points;
            if (fistsMemberNo <= 0)
            {
                points = 1;
            }
            else
            {
                if (callsign.IsFistsInternationalHqClub)
                {
                    points = 8;
                }
                else if (callsign.IsFistsAssociatedClub || callsign.IsFistsNationalHqClub)
                {
                    points = 5;
                }
                else
                {
                    points = 3;
                }
            }
            return points;
        }

        /// <summary>
        /// 1 for a non-member, 2 for any member number above 0.
        /// </summary>
        public static int FistsPoints_1_2_2_2(int fistsMemberNo)
        {
            return (fistsMemberNo <= 0) ? 1 : 2;
        }

        /// <summary>
        /// Copies over destFileName while keeping one backup: an existing destination is renamed to
        /// destFileName + ".old" after any earlier .old is deleted, with read-only flags cleared
        /// first. If that fails the destination is deleted instead, and if even that fails,
        /// File.Copy, which does not overwrite, throws because the destination still exists. A
        /// missing source throws ApplicationException before anything is touched.
        /// </summary>
        public static void SafeCopyFile(string sourceFileName, string destFileName)
        {
            if (!System.IO.File.Exists(sourceFileName))
            {
                throw new ApplicationException(string.Format("{0}: sourceFileName does not exist: \"{1}\"", "Utilities.SafeCopyFile", sourceFileName));
            }

            try
            {
                string oldDestFileName = destFileName + ".old";

                if (System.IO.File.Exists(destFileName))
                {
                    if (System.IO.File.Exists(oldDestFileName))
                    {
                        Utilities.ClearReadOnlyFlag(oldDestFileName);
                        System.IO.File.Delete(oldDestFileName);
                    }
                    Utilities.ClearReadOnlyFlag(destFileName);
                    System.IO.File.Move(destFileName, oldDestFileName);
                }
            }
            catch (Exception err)
            {
                Trace.WriteLine("SafeCopyFile: Error preserving old file: " + err.Message + " ");
                try
                {
                    Utilities.ClearReadOnlyFlag(destFileName);
                    System.IO.File.Delete(destFileName);
                }
                catch (Exception err2)
                {
                    Trace.WriteLine("SafeCopyFile: Error deleting old file: " + err2.Message);
                }
            }

            System.IO.File.Copy(sourceFileName, destFileName);
        }

        /// <summary>
        /// Clears only the ReadOnly bit and keeps the other attributes; returns the name for
        /// chaining. GetAttributes throws for a missing file, so callers here check existence
        /// first.
        /// </summary>
        public static string ClearReadOnlyFlag(string fileName)
        {
            FileAttributes fileAttributes = System.IO.File.GetAttributes(fileName);

            if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                System.IO.File.SetAttributes(fileName, fileAttributes & ~FileAttributes.ReadOnly);
            }
            return fileName;
        }

        public static string CalendarFileName { get { return "fistscalendar.xml"; } }

        private static string calendarAppPath = "";

        /// <summary>
        /// Per-user calendar path, cached after the first read.
        /// </summary>
        private static string CalendarAppPath
        {
            get
            {
                if (calendarAppPath.Length == 0)
                {
                    calendarAppPath = ProductNameAppPath + "\\" + CalendarFileName;
                }
                return calendarAppPath;
            }
        }

        /// <summary>
        /// Deletes the per-user calendar file, if any, and then calls
        /// ActivityCalendar.SerializeCalendar.
        /// </summary>
        public static void DevCreateCalendarFile()
        {
            string appDataPath = CalendarAppPath;
            if (System.IO.File.Exists(appDataPath))
            {
                System.IO.File.Delete(appDataPath);
            }

            ActivityCalendar.SerializeCalendar();
        }

        private static ActivityCalendar calendar = null;

        /// <summary>
        /// Loaded on first read and reused; a null result from LoadCalendar is not kept, so the
        /// load runs again on the next read.
        /// </summary>
        public static ActivityCalendar Calendar
        {
            get
            {
                if (calendar == null)
                {
                    calendar = ActivityCalendar.LoadCalendar();
                }
                return calendar;
            }
        }

        public static readonly string DefaultAwardBand = "40m";

        private static FistsAwardListBase fistsAwards = null;

        private static string FistsAwardsFileName { get { return "fistsawards.xml"; } }

        /// <summary>
        /// Serializes a freshly initialised award list to XML at a fixed absolute path with
        /// FistsAwardsFileName appended; the StreamWriter throws if that folder does not exist.
        /// </summary>
        public static void DevCreateAwardsFile()
        {
            FistsAwardListBase list = FistsAwardListBase.InitializeAwards();
            XmlSerializer serializer = new XmlSerializer(typeof(FistsAwardListBase));
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter("C:\\Documents and Settings\\Developer\\My Documents\\Visual Studio 2005\\Projects\\QuavaVan\\QuavaVan\\" + FistsAwardsFileName))
            {
                serializer.Serialize(writer, list);
            }
        }

        /// <summary>
        /// Built on first read; on failure the error is logged and shown in a message box and null
        /// is returned. The field stays null, so the next read tries again and shows the box again
        /// if it fails.
        /// </summary>
        public static FistsAwardListBase FistsAwards
        {
            get
            {
                if (fistsAwards == null)
                {
                    try
                    {
                        fistsAwards = FistsAwardListBase.InitializeAwards();
                    }
                    catch (Exception err)
                    {
                        string summary = "Unable to set up FistsAwards";
                        Logger.Log("Utilities.FistsAwards.get", summary, err);
                        MessageBox.Show("Unable to set up FistsAwards" + Environment.NewLine + Environment.NewLine + err.Message, "Unable to Set Up FistsAwards", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                return fistsAwards;
            }
        }

        /// <summary>
        /// Limits for the QRP transmit-power setting in milliwatts: 1 mW to 5000 mW inclusive.
        /// </summary>
        public const uint FduFiveDayQrpQsosMinTxPowerMilliwatt = 1;
        public const uint FduFiveDayQrpQsosMaxTxPowerMilliwatt = 5000;
        private static uint? fduFiveDayQrpQsosTxPowerLimit = new uint?();

        /// <summary>
        /// Cached after the first read. A stored value outside the limits is logged and replaced in
        /// the cache, not in the saved settings, by the 5000 mW maximum. The setter logs and
        /// ignores out-of-range values, leaving cache and settings unchanged, and saves accepted
        /// values at once.
        /// </summary>
        public static uint FduFiveDayQrpQsosTxPowerLimit
        {
            get
            {
                if (!fduFiveDayQrpQsosTxPowerLimit.HasValue)
                {
                    fduFiveDayQrpQsosTxPowerLimit = Settings.FduFiveDayQrpQsosTxPowerLimit;
                    if (fduFiveDayQrpQsosTxPowerLimit < FduFiveDayQrpQsosMinTxPowerMilliwatt ||
                        fduFiveDayQrpQsosTxPowerLimit > FduFiveDayQrpQsosMaxTxPowerMilliwatt)
                    {
                        Logger.Log2(string.Format(
                            "Utilities.get_FduFiveDayQrpQsosTxPowerLimit: Invalid value of {0} milliWatts (must be between {1} and {2} inclusive)",
                            fduFiveDayQrpQsosTxPowerLimit, FduFiveDayQrpQsosMinTxPowerMilliwatt.ToString(), FduFiveDayQrpQsosMaxTxPowerMilliwatt.ToString()));
                        fduFiveDayQrpQsosTxPowerLimit = FduFiveDayQrpQsosMaxTxPowerMilliwatt;
                    }
                }
                return fduFiveDayQrpQsosTxPowerLimit.Value;
            }
            set
            {
                if (value >= FduFiveDayQrpQsosMinTxPowerMilliwatt && value <= FduFiveDayQrpQsosMaxTxPowerMilliwatt)
                {
                    fduFiveDayQrpQsosTxPowerLimit = value;
                    Settings.FduFiveDayQrpQsosTxPowerLimit = value;
                    Settings.Save();
                }
                else
                {
                    Logger.Log2(string.Format(
                        "Utilities.set_FduFiveDayQrpQsosTxPowerLimit: Invalid value of {0} milliWatts (must be between {1} and {2} inclusive)",
                        value, FduFiveDayQrpQsosMinTxPowerMilliwatt.ToString(), FduFiveDayQrpQsosMaxTxPowerMilliwatt.ToString()));
                }
            }
        }

        private static bool? fduFiveDayQrpQsosTxPowerExact = new bool?();

        /// <summary>
        /// Cached on first read; the setter updates cache and settings together and saves
        /// immediately.
        /// </summary>
        public static bool FduFiveDayQrpQsosTxPowerExact
        {
            get
            {
                if (!fduFiveDayQrpQsosTxPowerExact.HasValue)
                {
                    fduFiveDayQrpQsosTxPowerExact = Settings.FduFiveDayQrpQsosTxPowerExact;
                }
                return fduFiveDayQrpQsosTxPowerExact.Value;
            }
            set
            {
                fduFiveDayQrpQsosTxPowerExact = value;
                Settings.FduFiveDayQrpQsosTxPowerExact = value;
                Settings.Save();
            }
        }

        private static bool? fduFiveDayQrpQsosDxOnly = new bool?();

        /// <summary>
        /// Same cache-then-save pattern as FduFiveDayQrpQsosTxPowerExact.
        /// </summary>
        public static bool FduFiveDayQrpQsosDxOnly
        {
            get
            {
                if (!fduFiveDayQrpQsosDxOnly.HasValue)
                {
                    fduFiveDayQrpQsosDxOnly = Settings.FduFiveDayQrpQsosDxOnly;
                }
                return fduFiveDayQrpQsosDxOnly.Value;
            }
            set
            {
                fduFiveDayQrpQsosDxOnly = value;
                Settings.FduFiveDayQrpQsosDxOnly = value;
                Settings.Save();
            }
        }

        private static HashStore fistsEntries = null;
        /// <summary>
        /// Shared lock object handed out through FistsEntriesLock; the FistsEntries getter does not
        /// take it itself.
        /// </summary>
        private static readonly object fistsEntriesLock = new object();

        public static object FistsEntriesLock { get { return fistsEntriesLock; } }

        /// <summary>
        /// Loads the entries store on first read. The per-user copy is created from the issued file
        /// if missing, and replaced when the issued file is larger or the user copy's length is not
        /// a whole number of 24-byte records. The store is sized at the record count plus 10, e.g.
        /// a 2400-byte file gives 100 records and Create(110). Any failure is logged and leaves the
        /// field null, so the next read tries again.
        /// </summary>
        public static HashStore FistsEntries
        {
            get
            {
                if (fistsEntries == null)
                {
                    try
                    {
                        if (!System.IO.File.Exists(FistsEntriesPath))
                        {
                            Logger.Log2(string.Format("{0}: Copying from issued file to '{1}' (file did not exist)", "Utilities.FistsEntries.get", FistsEntriesPath));
                            SafeCopyFile(FistsEntriesPathInstalled, FistsEntriesPath);
                        }

                        FileInfo installedInfo = new FileInfo(FistsEntriesPathInstalled);
                        FileInfo entriesInfo = new FileInfo(FistsEntriesPath);
                        // Size comparison only: an issued file of the same size or smaller does
                        // not replace the user copy, whatever its contents.
                        if (installedInfo.Length > entriesInfo.Length || entriesInfo.Length % 24 != 0)
                        {
                            Logger.Log2(string.Format("{0}: Copying from issued file to '{1}' (file was out-of-date or invalid size)", "Utilities.FistsEntries.get", FistsEntriesPath));
                            SafeCopyFile(FistsEntriesPathInstalled, FistsEntriesPath);
                            entriesInfo = new FileInfo(FistsEntriesPath);
                        }

                        HashStore store = HashStore.Create(10 + (int)(entriesInfo.Length / 24));
                        // A result of 0 from DeSerialize is turned into an exception, so an empty
                        // load also leaves fistsEntries null.
                        if (store.DeSerialize(FistsEntriesPath) == 0)
                        {
                            throw new ApplicationException("fistsEntries.Count == 0");
                        }
                        fistsEntries = store;
                    }
                    catch (Exception err)
                    {
                        fistsEntries = null;
                        Logger.Log2("Utilities.FistsEntries.get: Failed to set up FistsEntries", err);
                    }
                }
                return fistsEntries;
            }
        }

        /// <summary>
        /// Sentinels: UndefinedHeight is int.MaxValue, UndefinedPower is 0 (also what
        /// PowerStringToDouble returns when it cannot read a value), and IsValidPowerCurrentLocale
        /// rejects powers above MaxValidPower watts.
        /// </summary>
        public const int UndefinedHeight = int.MaxValue;
        public const double UndefinedPower = 0;
        public const double InvalidPower = -1;
        public const double MaxValidPower = 10000;

        /// <summary>
        /// Unit table for PowerStringToDouble, filled on its first call.
        /// </summary>
        private static readonly List<PowerUnit> powerUnits = new List<PowerUnit>(16);

        /// <summary>
        /// A lower-case power unit suffix and the factor that converts it to watts.
        /// </summary>
        internal class PowerUnit
        {
            public string Unit;
            public double Multiplier;

            public PowerUnit(string unit, double multiplier)
            {
                Unit = unit;
                Multiplier = multiplier;
            }
        }

        /// <summary>
        /// A lower-case temperature unit suffix and the scale it names.
        /// </summary>
        private class TemperatureUnit
        {
            public string Unit;
            public TemperatureScale Scale;

            public TemperatureUnit(string unit, TemperatureScale scale)
            {
                Unit = unit;
                Scale = scale;
            }

            /// <summary>
            /// Fahrenheit uses (F - 32) / 1.8, e.g. 212 gives 100; Kelvin subtracts 273, e.g. 300
            /// gives 27; Celsius passes through unchanged.
            /// </summary>
            public static double ConvertToCelsius(double temperature, TemperatureScale scale)
            {
                switch (scale)
                {
                    case TemperatureScale.Fahrenheit:
                        temperature = (temperature - 32) / (9.0 / 5.0);
                        break;
                    case TemperatureScale.Kelvin:
                        temperature -= 273;
                        break;
                }
                return temperature;
            }
        }

        private enum TemperatureScale
        {
            Celsius,
            Fahrenheit,
            Kelvin
        }

        // https://en.wikipedia.org/wiki/Orders_of_magnitude_(temperature)
        public const double UndefinedTemperature = double.MinValue;
        /// <summary>
        /// Returned by TemperatureNumberStringToDouble when a non-empty value cannot be read, while
        /// UndefinedTemperature (double.MinValue) means no value at all; both fail
        /// IsReasonableTemperature.
        /// </summary>
        public const double InvalidTemperature = -273.15;	// Absolute zero, can't go any colder

        /// <summary>
        /// Suffix table for TemperatureNumberStringToDouble, filled the first time a value needs
        /// its suffix stripped.
        /// </summary>
        private static readonly List<TemperatureUnit> temperatureUnits = new List<TemperatureUnit>(16);

        /// <summary>
        /// Tests PowerStringToDouble and Asserts underlying logic is giving correct result
        /// </summary>
        internal static void TestPowerStringToDouble()
        {
            // Each string is paired with the watts expected, e.g. "40kw." splits on '.' to "40kw"
            // and gives 40 * 1000 = 40000, and "3.5milliwatt.blah.blah" takes digits 3, decimals 5
            // and unit milliwatt from the second chunk, giving 0.0035. Debug.Assert checks only in
            // DEBUG builds.
            string[] powerString = { "40",
                                        "40watts",
                                        "3.5",
                                        "3.5watts",
                                        "40.",
                                        "40kw.",
                                        "3.5.",
                                        "3.5watts.",
                                        "40.blah.blah",
                                        "40,watts.blah.blah",
                                        "3.5.blah.blah",
                                        "3.5milliwatt.blah.blah"};

            double[] power = { 40,
                                    40,
                                    3.5,
                                    3.5,
                                    40,
                                    40000,
                                    3.5,
                                    3.5,
                                    40,
                                    40,
                                    3.5,
                                    0.0035};

            for (int i = 0; i < powerString.Length; i++)
            {
                double result = PowerStringToDouble(powerString[i]);
                Debug.Assert(result == power[i]);
            }
        }

        /// <summary>
        /// Takes the leading run of digits, then the run of letters straight after it, and ignores
        /// the rest: "40kw" gives "40" and "kw", while "40,watts" gives "40" and no unit because
        /// ',' stops the letters. Returns whether any digits were found.
        /// </summary>
        private static bool SplitPower(string source, out string digits, out string units)
        {
            int len = source.Length;
            int posn = 0;
            digits = string.Empty;
            units = string.Empty;
            while (posn < len && char.IsDigit(source[posn]))
            {
                digits += source[posn];
                posn++;
            }
            while (posn < len && char.IsLetter(source[posn]))
            {
                units += source[posn];
                posn++;
            }
            return digits.Length > 0;
        }

        /// <summary>
        /// Permits transmitted power as XXX, XXXwatts, XXX.xxx, XXX.xxxwatts, XXX.xxxkw, 
        /// XXXkilowatts or XXX.xxxkilowatts, XXXmw, XXXmilliwatt, XXX.xxxmw, XXX.xxxmilliwatt
        /// as double. Converts everything to Watts.
        /// </summary>
        /// <param name="powerString">{string} Power</param>
        /// <returns>{double} Watts</returns>
        public static double PowerStringToDouble(string powerString)
        {
            // Splits the lower-cased value on '.', reads digits and unit from the first chunk and,
            // when that chunk has no unit, decimals and unit from the second, e.g. "3.5watts"
            // gives 3.5 from "3" and "5watts". The number is parsed with the ADIF dot format; a
            // known unit scales it and an unknown unit leaves it as watts. A value without leading
            // digits, such as "-5" or "QRP", gives 0.
            if (powerUnits.Count == 0)
            {
                powerUnits.Add(new PowerUnit("uw", 1.0 / 1000000.0));
                powerUnits.Add(new PowerUnit("microwatt", 1.0 / 1000000.0));
                powerUnits.Add(new PowerUnit("microwatts", 1.0 / 1000000.0));
                powerUnits.Add(new PowerUnit("mw", 1.0 / 1000.0));
                powerUnits.Add(new PowerUnit("milliwatt", 1.0 / 1000.0));
                powerUnits.Add(new PowerUnit("milliwatts", 1.0 / 1000.0));
                powerUnits.Add(new PowerUnit("kw", 1000.0));
                powerUnits.Add(new PowerUnit("kilowatt", 1000.0));
                powerUnits.Add(new PowerUnit("kilowatts", 1000.0));
                powerUnits.Add(new PowerUnit("w", 1.0));
                powerUnits.Add(new PowerUnit("watt", 1.0));
                powerUnits.Add(new PowerUnit("watts", 1.0));
            }

            double watts = 0;
            // Ø and ø typed for zero become '0' before parsing.
            powerString = powerString.Trim().ToLower().Replace(oWithStrokeUc, '0').Replace(oWithStrokeLc, '0');

            string[] chunks = powerString.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (chunks.Length >= 1)
            {
                string decimalDigits = string.Empty;
                string digits;
                string units;
                SplitPower(chunks[0], out digits, out units);
                if (digits.Length > 0)
                {
                    // Decimals are read only when the first chunk ended without a unit, so
                    // "40kw.5" ignores the ".5" and gives 40000.
                    if (chunks.Length >= 2 && units.Length == 0)
                    {
                        SplitPower(chunks[1], out decimalDigits, out units);
                    }
                    string value = digits;
                    if (decimalDigits.Length > 0)
                    {
                        value += "." + decimalDigits;
                    }
                    if (double.TryParse(value, AdifNumberStyle, AdifNumberFormatInfo, out watts))
                    {
                        if (units.Length > 0)
                        {
                            foreach (PowerUnit unit in powerUnits)
                            {
                                if (units == unit.Unit)
                                {
                                    watts *= unit.Multiplier;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return watts;
        }

        /// <summary>
        /// Tries a plain current-culture parse first; otherwise removes spaces, maps Ø/ø to '0',
        /// strips the first matching unit suffix and parses again, e.g. "20 C" becomes "20c", then
        /// "20". Empty input gives UndefinedTemperature and an unreadable remainder gives
        /// InvalidTemperature. The suffix only decides what is stripped; the number is returned as
        /// written.
        /// </summary>
        private static double TemperatureNumberStringToDouble(string temperatureString)
        {
            temperatureString = temperatureString.Trim().ToLower();
            double temperature;
            if (temperatureString.Length == 0)
            {
                temperature = UndefinedTemperature;
            }
            else if (!double.TryParse(temperatureString, out temperature))
            {
                if (temperatureUnits.Count == 0)
                {
                    temperatureUnits.Add(new TemperatureUnit("celsius", TemperatureScale.Celsius));
                    temperatureUnits.Add(new TemperatureUnit("celcius", TemperatureScale.Celsius));
                    temperatureUnits.Add(new TemperatureUnit("c", TemperatureScale.Celsius));
                    temperatureUnits.Add(new TemperatureUnit("fahrenheit", TemperatureScale.Fahrenheit));
                    temperatureUnits.Add(new TemperatureUnit("f", TemperatureScale.Fahrenheit));
                    temperatureUnits.Add(new TemperatureUnit("kelvin", TemperatureScale.Kelvin));
                    temperatureUnits.Add(new TemperatureUnit("k", TemperatureScale.Kelvin));
                }

                int len = temperatureString.Length;
                StringBuilder destStr = new StringBuilder(temperatureString.Length);
                for (int i = 0; i < len; i++)
                {
                    char c = temperatureString[i];
                    if (c == oWithStrokeUc || c == oWithStrokeLc)
                    {
                        c = '0';
                    }
                    if (c != ' ')
                    {
                        destStr.Append(c);
                    }
                }
                temperatureString = destStr.ToString();
                foreach (TemperatureUnit unit in temperatureUnits)
                {
                    // Suffixes are tried in table order and the first match is stripped; both
                    // "celsius" and "celcius" are accepted.
                    if (temperatureString.EndsWith(unit.Unit))
                    {
                        temperatureString = temperatureString.Substring(0, temperatureString.Length - unit.Unit.Length);
                        break;
                    }
                }

                if (!double.TryParse(temperatureString, out temperature))
                {
                    temperature = InvalidTemperature;
                }
            }

            return temperature;
        }

        /// <summary>
        /// Anything containing '@' or starting with "http" is opened as given; other text is
        /// treated as a path on the club site and prefixed with its host. Process.Start hands the
        /// string to the shell, which picks the handler; failures are shown in a message box and
        /// logged with the url.
        /// </summary>
        public static void OpenBrowserWindow(string url)
        {
            try
            {
                if (url.Contains("@") || url.ToLower().StartsWith("http"))
                {
                }
                else
                {
                    url = fistsCoUk + url;
                }
                Process.Start(url);
            }
            catch (Exception err)
            {
                MessageBox.Show("Unable to open a browser window for" + Environment.NewLine +
                    "\"" + url + "\"" + Environment.NewLine + Environment.NewLine + err.Message, "Unable to Open Browser Window", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.Log("Utilities.OpenBrowserWindow", "url: \"" + url + "\"");
            }
        }

        /// <summary>
        /// Drops the first seven characters (the scheme prefix), splits the rest on '?', uses the
        /// part before it as recipients and the text after the first '=' of the query as subject,
        /// so "&lt;scheme&gt;recipients?subject=Hello" gives subject "Hello". A malformed query is
        /// logged and the mail opens with no subject; other errors are logged and shown.
        /// </summary>
        public static void StartEmail(IntPtr handle, string url)
        {
            try
            {
                string subject = string.Empty;
                string[] args = url.Substring(7).Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
                string recipients = args[0];
                try
                {
                    if (args.Length > 1)
                    {
                        // Takes the second '='-separated piece, so a query with nothing after '='
                        // throws on the index, which is caught and logged.
                        subject = args[1].Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries)[1];
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }

                SendEmail email = new SendEmail();
                email.Handle = handle;
                email.Subject = subject;
                email.ToRecipients = recipients;
                email.Send(false);
            }
            catch (Exception err)
            {
                Logger.Log2Box(err);
            }
        }

        /// <summary>
        /// Fixed optional entropy passed to every ProtectedData call here; data protected with it
        /// can be unprotected only with the same bytes by the same Windows user.
        /// </summary>
        private static readonly byte[] additionalData = new byte[] { 1, 2, 3, 4, 5, 6 };

        /// <summary>
        /// Encrypts a string for the current Windows user with ProtectedData and returns Base64.
        /// The UTF-16 bytes are padded with UTF-16 spaces to the next multiple of 16, always adding
        /// 2 to 16 bytes, e.g. "abc" is 6 bytes and gets five spaces to reach 16. SettingDecode
        /// trims them off, which also removes any real leading or trailing spaces of the value.
        /// </summary>
        public static string SettingEncode(string value)
        {
            // Convert data from string to a byte array
            byte[] arrayUnProtectedBytes = Encoding.Unicode.GetBytes(value);
            int ilen = arrayUnProtectedBytes.Length;
            int newlen = ilen + (16 - (ilen % 16));
            Array.Resize(ref arrayUnProtectedBytes, newlen);
            for (int i = ilen; i < newlen; i += 2)
            {
                arrayUnProtectedBytes[i] = 32; // Blank
                arrayUnProtectedBytes[i + 1] = 0;
            }

            // Now protect the data
            byte[] arrayProtectedBytes = ProtectedData.Protect(arrayUnProtectedBytes, additionalData, DataProtectionScope.CurrentUser);

            // Encode bytes to string
            return Convert.ToBase64String(arrayProtectedBytes);
        }

        /// <summary>
        /// Reverses SettingEncode: Base64 decode, unprotect for the current user, read as UTF-16
        /// and trim the padding. Empty input returns empty; data protected for another user makes
        /// Unprotect throw, which is not caught here.
        /// </summary>
        public static string SettingDecode(string value)
        {
            string stringResult = string.Empty;
            if (value.Length > 0)
            {
                // Decrypt the bytes
                byte[] arrayReadBackBytes1 = ProtectedData.Unprotect(Convert.FromBase64String(value), additionalData, DataProtectionScope.CurrentUser);

                // Convert data from a byte array to string
                stringResult = Encoding.Unicode.GetString(arrayReadBackBytes1).Trim();
            }
            return stringResult;
        }

        /// <summary>
        /// Same as SettingDecode but reads the decrypted bytes as ASCII, one byte per character,
        /// for values protected from single-byte text.
        /// </summary>
        public static string SettingDecodePre_3_6_3(string value)
        {
            string stringResult = string.Empty;
            if (value.Length > 0)
            {
                // Decrypt the bytes
                byte[] arrayReadBackBytes1 = ProtectedData.Unprotect(Convert.FromBase64String(value), additionalData, DataProtectionScope.CurrentUser);

                // Convert data from a byte array to string
                stringResult = Encoding.ASCII.GetString(arrayReadBackBytes1).Trim();
            }
            return stringResult;
        }

        /// <summary>
        /// Same padding and protection as SettingEncode, returning the protected bytes without
        /// Base64.
        /// </summary>
        public static byte[] Encode(string value)
        {
            // Convert data from string to a byte array
            byte[] arrayUnProtectedBytes = Encoding.Unicode.GetBytes(value);
            int ilen = arrayUnProtectedBytes.Length;
            int newlen = ilen + (16 - (ilen % 16));
            Array.Resize(ref arrayUnProtectedBytes, newlen);
            for (int i = ilen; i < newlen; i += 2)
            {
                arrayUnProtectedBytes[i] = 32; // Blank
                arrayUnProtectedBytes[i + 1] = 0;
            }

            // Now protect the data
            return ProtectedData.Protect(arrayUnProtectedBytes, additionalData, DataProtectionScope.CurrentUser);
        }

        /// <summary>
        /// Counterpart of Encode; trims the space padding from the UTF-16 text.
        /// </summary>
        public static string Decode(byte[] value)
        {
            // Decrypt the bytes
            byte[] arrayReadBackBytes1 = ProtectedData.Unprotect(value, additionalData, DataProtectionScope.CurrentUser);

            // Convert data from a byte array to string
            return Encoding.Unicode.GetString(arrayReadBackBytes1).Trim();
        }

        /// <summary>
        /// Keeps ASCII letters and digits and '/', turns Ø/ø into '0' and '\' into '/', and drops
        /// everything else, including accented letters, which lie above 'z'. The caret goes one
        /// place before where it was, matching one character just removed, and is clamped to the
        /// new length: "G4-" with the caret at 3 leaves "G4" with the caret at 2. Nothing is
        /// assigned when the text is already clean.
        /// </summary>
        public static void RemoveNonCallsignCharacters(System.Windows.Forms.TextBox txt)
        {
            string destStr = "";
            int posn = txt.SelectionStart - 1;

            string srcStr = txt.Text;
            foreach (char c in srcStr)
            {
                if ((c <= 'z') && (Char.IsLetterOrDigit(c) || c == '/'))
                {
                    destStr += c.ToString();
                }
                else if (c == Utilities.oWithStrokeUc || c == Utilities.oWithStrokeLc)
                {
                    destStr += "0";
                }
                else if (c == '\\') // Allows a backslash to be typed in place of a slash
                {
                    destStr += "/";
                }
            }

            if (txt.Text != destStr)
            {
                txt.Text = destStr;
                if (posn > txt.Text.Length)
                {
                    posn = txt.Text.Length;
                }
                if (posn >= 0)
                {
                    txt.SelectionStart = posn;
                }
            }
        }

        /// <summary>
        /// Same filter and caret handling as RemoveNonCallsignCharacters but letters and digits
        /// only; '/' and '\' are dropped too.
        /// </summary>
        public static void RemoveNonLocatorCharacters(System.Windows.Forms.TextBox txt)
        {
            string destStr = "";
            int posn = txt.SelectionStart - 1;

            string srcStr = txt.Text;
            foreach (char c in srcStr)
            {
                if ((c <= 'z') && Char.IsLetterOrDigit(c))
                {
                    destStr += c.ToString();
                }
                else if (c == Utilities.oWithStrokeUc || c == Utilities.oWithStrokeLc)
                {
                    destStr += "0";
                }
            }

            if (txt.Text != destStr)
            {
                txt.Text = destStr;
                if (posn > txt.Text.Length)
                {
                    posn = txt.Text.Length;
                }
                if (posn >= 0)
                {
                    txt.SelectionStart = posn;
                }
            }
        }

        /// <summary>
        /// Digits only, with Ø/ø kept as '0'; same caret handling as RemoveNonCallsignCharacters.
        /// </summary>
        public static void RemoveNonDigitCharacters(System.Windows.Forms.TextBox txt)
        {
            string destStr = "";
            int posn = txt.SelectionStart - 1;

            string srcStr = txt.Text;
            foreach (char c in srcStr)
            {
                if ((c <= 'z') && Char.IsDigit(c))
                {
                    destStr += c.ToString();
                }
                else if (c == Utilities.oWithStrokeUc || c == Utilities.oWithStrokeLc)
                {
                    destStr += "0";
                }
            }

            if (txt.Text != destStr)
            {
                txt.Text = destStr;
                if (posn > txt.Text.Length)
                {
                    posn = txt.Text.Length;
                }
                if (posn >= 0)
                {
                    txt.SelectionStart = posn;
                }
            }
        }

        /// <summary>
        /// Upper-cases only the first character with the current culture and puts the caret back,
        /// since assigning Text moves it.
        /// </summary>
        public static void CapitalizeFirstCharacter(System.Windows.Forms.TextBox txt)
        {
            if (txt.Text.Length > 0)
            {
                char first = char.ToUpper(txt.Text[0]);
                if (txt.Text[0] != first)
                {
                    int selectionStart = txt.SelectionStart;
                    txt.Text = first + (txt.Text.Length > 1 ? txt.Text.Substring(1, txt.Text.Length - 1) : string.Empty);
                    txt.SelectionStart = selectionStart;
                }
            }
        }

        /// <summary>
        /// First character of the current culture's decimal separator, read once when the class is
        /// initialised; a later culture change on the thread is not picked up.
        /// </summary>
        private static readonly char DecimalSep = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

        public static readonly NumberFormatInfo AdifNumberFormatInfo = NumberFormatInfo.InvariantInfo; // ADIF numbers use a dot as decimal separator.
        /// <summary>
        /// Allows a leading sign and a decimal point only: no thousands separators, exponents or
        /// surrounding white space, so " 7.0" or "1e3" fail to parse.
        /// </summary>
        private static readonly NumberStyles AdifNumberStyle = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;

        /// <summary>
        /// Keeps digits and the culture's decimal separator, with Ø/ø as '0'; '-' is dropped, so
        /// only non-negative numbers can be typed.
        /// </summary>
        public static void RemoveNonPositiveDecimalNumberCharacters(System.Windows.Forms.TextBox txt)
        {
            string destStr = "";
            int posn = txt.SelectionStart - 1;

            string srcStr = txt.Text;
            foreach (char c in srcStr)
            {
                if ((c <= 'z') && (Char.IsDigit(c) || c == DecimalSep))
                {
                    destStr += c.ToString();
                }
                else if (c == Utilities.oWithStrokeUc || c == Utilities.oWithStrokeLc)
                {
                    destStr += "0";
                }
            }

            if (txt.Text != destStr)
            {
                txt.Text = destStr;
                if (posn > txt.Text.Length)
                {
                    posn = txt.Text.Length;
                }
                if (posn >= 0)
                {
                    txt.SelectionStart = posn;
                }
            }
        }

        /// <summary>
        /// ASCII letters only; unlike the other filters, Ø/ø are dropped rather than turned into
        /// '0'.
        /// </summary>
        public static void RemoveNonLetterCharacters(System.Windows.Forms.TextBox txt)
        {
            string destStr = "";
            int posn = txt.SelectionStart - 1;

            string srcStr = txt.Text;
            foreach (char c in srcStr)
            {
                if ((c <= 'z') && Char.IsLetter(c))
                {
                    destStr += c.ToString();
                }
            }

            if (txt.Text != destStr)
            {
                txt.Text = destStr;
                if (posn > txt.Text.Length)
                {
                    posn = txt.Text.Length;
                }
                if (posn >= 0)
                {
                    txt.SelectionStart = posn;
                }
            }
        }

        /// <summary>
        /// ASCII letters and digits with Ø/ø as '0', the same rule as RemoveNonLocatorCharacters.
        /// </summary>
        public static void RemoveNonLetterDigitCharacters(System.Windows.Forms.TextBox txt)
        {
            string destStr = "";
            int posn = txt.SelectionStart - 1;

            string srcStr = txt.Text;
            foreach (char c in srcStr)
            {
                if ((c <= 'z') && (Char.IsDigit(c) || Char.IsLetter(c)))
                {
                    destStr += c.ToString();
                }
                else if (c == Utilities.oWithStrokeUc || c == Utilities.oWithStrokeLc)
                {
                    destStr += "0";
                }
            }

            if (txt.Text != destStr)
            {
                txt.Text = destStr;
                if (posn > txt.Text.Length)
                {
                    posn = txt.Text.Length;
                }
                if (posn >= 0)
                {
                    txt.SelectionStart = posn;
                }
            }
        }

        /// <summary>
        /// True when every character is an ASCII letter, digit or '/'; an empty string passes.
        /// </summary>
        public static bool IsValidCallsign(string value)
        {
            bool valid = true;
            foreach (char c in value)
            {
                if ((c > 'z') || (!Char.IsLetterOrDigit(c) && (c != '/')))
                {
                    valid = false;
                    break;
                }
            }
            return valid;
        }

        /// <summary>
        /// Checks character pairs after upper-casing: letters A to R, then digits, then letters A
        /// to X, then digits, then A to X, then digits. The length must be even and not zero, so
        /// "RR99XX" passes, "SS00" fails on the first pair and "AA0" fails on length.
        /// </summary>
        public static bool IsValidLocator(string locator)
        {
            bool valid = true;

            locator = locator.ToUpper();
            if ((locator.Length == 0) || (locator.Length % 2 != 0))
            {
                valid = false;
            }
            else
            {
                int i = 0;
                // Anything beyond the first 12 characters is not checked.
                if (locator.Length > 12)
                {
                    locator = locator.Substring(0, 12);
                }
                char c1 = locator[i++];
                char c2 = locator[i++];
                if ((c1 < 'A') || (c1 > 'R') || (c2 < 'A') || (c2 > 'R'))
                {
                    valid = false;
                }
                else if (locator.Length > i)
                {
                    c1 = locator[i++];
                    c2 = locator[i++];
                    if ((c1 < '0') || (c1 > '9') || (c2 < '0') || (c2 > '9'))
                    {
                        valid = false;
                    }
                    else if (locator.Length > i)
                    {
                        c1 = locator[i++];
                        c2 = locator[i++];
                        if ((c1 < 'A') || (c1 > 'X') || (c2 < 'A') || (c2 > 'X'))
                        {
                            valid = false;
                        }
                        else if (locator.Length > i)
                        {
                            c1 = locator[i++];
                            c2 = locator[i++];
                            if ((c1 < '0') || (c1 > '9') || (c2 < '0') || (c2 > '9'))
                            {
                                valid = false;
                            }
                            else if (locator.Length > i)
                            {
                                c1 = locator[i++];
                                c2 = locator[i++];
                                if ((c1 < 'A') || (c1 > 'X') || (c2 < 'A') || (c2 > 'X'))
                                {
                                    valid = false;
                                }
                                else if (locator.Length > i)
                                {
                                    c1 = locator[i++];
                                    c2 = locator[i++];
                                    if ((c1 < '0') || (c1 > '9') || (c2 < '0') || (c2 > '9'))
                                    {
                                        valid = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Parses in the current culture, so "5,5" is 5.5 under a comma-decimal culture; accepts
        /// values above 0 up to MaxValidPower.
        /// </summary>
        public static bool IsValidPowerCurrentLocale(string power)
        {
            double value;
            return double.TryParse(power, out value) && (value > 0) && (value <= MaxValidPower);
        }

        /// <summary>
        /// minValue is exclusive and maxValue inclusive: (value, 0, 10) accepts 1 to 10.
        /// </summary>
        public static bool IsValidInteger(string value, int minValue, int maxValue)
        {
            int contestSerial;
            return (int.TryParse(value, out contestSerial) && (contestSerial > minValue) && (contestSerial <= maxValue));
        }

        /// <summary>
        /// MinAge - 1 as the exclusive bound gives the same 1..MaxAge range as the int overload.
        /// </summary>
        public static bool IsValidAge(string age)
        {
            return IsValidInteger(age, MinAge - 1, MaxAge);
        }

        public static bool IsValidAge(int age)
        {
            return ((age >= 1) && (age <= MaxAge));
        }

        /// <summary>
        /// Accepts 1 to FistsLookup.MaxMemberNo inclusive.
        /// </summary>
        public static bool IsValidFistsMemberNo(string memberNo)
        {
            return IsValidInteger(memberNo, 0, FistsLookup.MaxMemberNo);
        }

        public static bool IsValidFistsMemberNo(int memberNo)
        {
            return ((memberNo > 0) && (memberNo <= FistsLookup.MaxMemberNo));
        }

        /// <summary>
        /// Accepts 1 to MaxFistsCcNo inclusive.
        /// </summary>
        public static bool IsValidFistsCcNo(string ccNo)
        {
            return IsValidInteger(ccNo, 0, MaxFistsCcNo);
        }

        public static bool IsValidAreaCode(string areaCode)
        {
            // https://www.ofcom.org.uk/phones-telecoms-and-internet/information-for-industry/numbering/how-to-navigate-the-numbering-plan
            int value;
            // Length is tested on the text, so leading zeros count: "020" has three characters and
            // its value 20 passes, while "20" fails.
            return ((areaCode.Length >= MinAreaCodeLength) && int.TryParse(areaCode, out value) && (value >= MinAreaCode) && (value <= MaxAreaCode));
        }

        /// <summary>
        /// Uses the Fahrenheit limits for every scale, so e.g. 100 passes whether meant as Celsius
        /// or Fahrenheit; UndefinedTemperature and InvalidTemperature both fail.
        /// </summary>
        public static bool IsReasonableTemperature(double temperature)
        {
            return temperature != InvalidTemperature && temperature >= MinValidTemperature && temperature <= MaxValidTemperature;
        }

        /// <summary>
        /// Exactly two ASCII letters after upper-casing, e.g. "ab" passes and "A1" fails.
        /// </summary>
        public static bool IsValidRsgbVhfContestPostCode(string postCode)
        {
            bool valid = true;
            postCode = postCode.ToUpper();
            if (postCode.Length != 2)
            {
                valid = false;
            }
            else
            {
                char p0 = postCode[0];
                char p1 = postCode[1];
                if ((p0 < 'A') || (p0 > 'Z') || (p1 < 'A') || (p1 > 'Z'))
                {
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// Trims, then lets MailAddressCollection parse the text; it throws on bad syntax and
        /// splits comma-separated lists, so the count check rejects more than one address. Any
        /// failure is logged with the input and returns false.
        /// </summary>
        public static bool IsValidEmAdr(string emadr)
        {
            bool valid = true;

            try
            {
                emadr = emadr.Trim();
                if (emadr.Length == 0)
                {
                    valid = false;
                }
                else
                {
                    System.Net.Mail.MailAddressCollection mac = new System.Net.Mail.MailAddressCollection();
                    mac.Add(emadr);
                    if (mac.Count != 1)
                    {
                        throw new ApplicationException("Invalid email address");
                    }
                }
            }
            catch (Exception err)
            {
                Logger.Log("Utilities.IsValidEmailAddress", string.Format("{0}, Exception: {1}", emadr, err.Message));
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Case-insensitive; only ECH, INTERNET and IRL are rejected, so an empty or unrecognised
        /// mode is acceptable.
        /// </summary>
        public static bool IsAcceptablePropMode(string propMode)
        {
            bool valid = true;
            switch (propMode.ToUpper())
            {
                case "ECH":
                case "INTERNET":
                case "IRL":
                    valid = false;
                    break;
            }
            return valid;
        }

        /// <summary>
        /// Quotes a field only when it holds a comma, a quote or LF; inner quotes are doubled and
        /// CRLF shortened to LF, e.g. say "hi" becomes "say ""hi""" in quotes. A lone CR does not
        /// trigger quoting.
        /// </summary>
        public static string EscapeCsvField(string field)
        {
            if ((field.IndexOf(',') < 0) &&
                (field.IndexOf('"') < 0) &&
                (field.IndexOf('\n') < 0))
            {
                return field;
            }

            return '"' + field.Replace("\"", "\"\"").Replace("\r\n", "\n") + '"';
        }

        /// <summary>
        /// Replaces tab, CRLF, CR and LF with spaces so the field stays on one line and in one
        /// column; CRLF is replaced before lone CR and LF, so it becomes one space, not two.
        /// </summary>
        public static string EscapeTsvField(string field)
        {
            if ((field.IndexOf('\t') < 0) &&
                (field.IndexOf('\r') < 0) &&
                (field.IndexOf('\n') < 0))
            {
                return field;
            }

            return field.Replace('\t',' ').Replace("\r\n", " ").Replace('\r', ' ').Replace('\n',' ');
        }

        /// <summary>
        /// Parses with the dot format and, if that fails and the text has a comma, retries with
        /// commas turned into dots, so "7,028" gives 7.028, while "1,234.5" becomes "1.234.5" and
        /// fails.
        /// </summary>
        public static bool AdifNumberTryParse(string s, out double result)
        {
            bool ok = double.TryParse(s, AdifNumberStyle, AdifNumberFormatInfo, out result);
            if (!ok)
            {
                if (s.IndexOf(',') >= 0)
                {
                    ok = double.TryParse(s.Replace(',', '.'), AdifNumberStyle, AdifNumberFormatInfo, out result);
                }
            }
            return ok;
        }

        private static readonly string[] englishMonthNames = { "January", "February", "March", "April", "May",
            "June", "July", "August", "September", "October", "November", "December" };

        /// <summary>
        /// English name for stable sorting and searching, plus the current culture's name in
        /// brackets when it differs ignoring case, e.g. "March (mars)" under a French culture and
        /// just "March" under English.
        /// </summary>
        public static string MonthNameEnglishLocal(DateTime date)
        {
            // Format the month name (for consisten sorting/searching) and optional local
            string monthName = englishMonthNames[date.Month - 1];
            string local = date.ToString("MMMM");

            return string.Format("{0}{1}", monthName, (string.Compare(monthName, local, true) == 0 ? string.Empty : string.Format(" ({0})", local)));
        }

        public static string MonthNameEnglish(DateTime date)
        {
            return englishMonthNames[date.Month - 1];
        }

        // -----------------------------------------------------------------------------------------

        private static QuavaVan.Properties.Settings _settings = null;

        /// <summary>
        /// Takes the default settings instance on first read; every setting-backed property below
        /// goes through it.
        /// </summary>
        private static QuavaVan.Properties.Settings Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = QuavaVan.Properties.Settings.Default;
                }
                return _settings;
            }
        }

        /// <summary>
        /// Reads and writes through to settings each time with no cache; a read error is logged and
        /// gives true, and the setter saves immediately.
        /// </summary>
        public static bool DisplayUtc
        {
            get
            {
                bool utc = true; // Standard/backwards compatible behaviour
                try
                {
                    utc = Settings.DisplayUtc;
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
                return utc;
            }
            set
            {
                try
                {
                    Settings.DisplayUtc = value;
                    Settings.Save();
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
            }
        }

        /// <summary>
        /// Same read-through pattern as DisplayUtc, giving false when the setting cannot be read.
        /// </summary>
        public static bool Allow30mFrequenciesBelow10x1MHz
        {
            get
            {
                bool allow = false; // Standard/backwards compatible behaviour
                try
                {
                    allow = Settings.Allow30mFrequenciesBelow10x1MHz;
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
                return allow;
            }
            set
            {
                try
                {
                    Settings.Allow30mFrequenciesBelow10x1MHz = value;
                    Settings.Save();
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
            }
        }

        internal static bool LoggingUpdateCountryIfCallsignChanged { get; } = true; // Standard/backwards compatible behaviour

        /// <summary>
        /// Stored as an int in the logging settings; the numeric values follow this declaration
        /// order.
        /// </summary>
        public enum DxccConflictOption
        {
            UsePreviousQso,
            UseCallsignLookup,
            Ask
        }

        /// <summary>
        /// Casts the stored int straight to the enum; a read error is logged and gives Ask.
        /// </summary>
        internal static DxccConflictOption DxccConflictAction
        {
            get
            {
                DxccConflictOption useClOnly = DxccConflictOption.Ask; // Standard/backwards compatible behaviour
                try
                {
                    useClOnly = (DxccConflictOption)(QsoLogging.LoggingSettings.Default.DxccConflictAction);
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
                return useClOnly;
            }
            set
            {
                try
                {
                    QsoLogging.LoggingSettings.Default.DxccConflictAction = (int)value;
                    QsoLogging.LoggingSettings.Default.Save();
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
            }
        }

        /// <summary>
        /// When true, GetWebServiceHost uses the https club host whatever UseHttpsWebServices says,
        /// and Logon changes the password it sends.
        /// </summary>
        public static bool Tls12ProtocolSelected { get; set; }

        /// <summary>
        /// Gives true when the setting cannot be read; GetWebServiceHost falls back to plain http
        /// only when this is false and TLS 1.2 is not selected.
        /// </summary>
        public static bool UseHttpsWebServices
        {
            get
            {
                bool useHttpsWebServices = true; // Standard/backwards compatible behaviour
                try
                {
                    useHttpsWebServices = Settings.UseHttpsWebServices;
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
                return useHttpsWebServices;
            }

            set
            {
                try
                {
                    Settings.UseHttpsWebServices = value;
                    Settings.Save();
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
            }
        }

        /// <summary>
        /// Bit flags: All covers the three feature bits, and Override uses the top bit, outside
        /// All. ShowNewProgramVersion looks for these names as text inside a release's
        /// UpdatedFeatures string.
        /// </summary>
        [FlagsAttribute]
        internal enum FeatureUpdates : uint
        {
            None = 0,
            EucwActivities = 1 << 0,
            FistsActivities = 1 << 1,
            FistsAwards = 1 << 2,
            All = EucwActivities | FistsActivities | FistsAwards,
            Override = 1u << 31
        }

        /// <summary>
        /// Stored as a uint in settings; falls back to All when it cannot be read.
        /// </summary>
        internal static FeatureUpdates ShowFeatureUpdates
        {
            get
            {
                FeatureUpdates featureUpdates = FeatureUpdates.All;
                try
                {
                    featureUpdates = (FeatureUpdates)Settings.ShowFeatureUpdates;
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
                return featureUpdates;
            }

            set
            {
                try
                {
                    Settings.ShowFeatureUpdates = (uint)value;
                    Settings.Save();
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
            }
        }

        /// <summary>
        /// Shows a new release when its UpdatedFeatures text names a feature the user still
        /// follows, or names Override, which shows it whatever the flags; e.g. "FistsAwards" with
        /// only FistsActivities set gives false. Matching is a case-sensitive substring test on the
        /// enum names, and any exception, such as null text, gives true.
        /// </summary>
        internal static bool ShowNewProgramVersion(string updatedFeatures)
        {
            bool show;
            try
            {
                if (updatedFeatures.Contains(FeatureUpdates.EucwActivities.ToString()) && ((ShowFeatureUpdates & FeatureUpdates.EucwActivities) != 0))
                {
                    show = true;
                }
                else if (updatedFeatures.Contains(FeatureUpdates.FistsActivities.ToString()) && ((ShowFeatureUpdates & FeatureUpdates.FistsActivities) != 0))
                {
                    show = true;
                }
                else if (updatedFeatures.Contains(FeatureUpdates.FistsAwards.ToString()) && ((ShowFeatureUpdates & FeatureUpdates.FistsAwards) != 0))
                {
                    show = true;
                }
                else if (updatedFeatures.Contains(FeatureUpdates.Override.ToString()))
                {
                    show = true;
                }
                else
                {
                    show = false;
                }
            }
            catch (Exception err)
            {
                show = true;
                Logger.Log2(err);
            }
            return show;
        }

        /// <summary>
        /// Replacing CRLF with LF shortens the text before the link by one character per line
        /// break, so the link start is moved back by linkAreaAdjustment to keep it on the intended
        /// words; pass 0 to leave LinkArea alone.
        /// </summary>
        public static void LinkLabelWorkaround(LinkLabel linkLabel, int linkAreaAdjustment)
        {
            linkLabel.Text = linkLabel.Text.Replace("\r\n", "\n");
            if (linkAreaAdjustment != 0)
            {
                linkLabel.LinkArea = new LinkArea(linkLabel.LinkArea.Start - linkAreaAdjustment, linkLabel.LinkArea.Length); // Hack to correct hack
            }
        }

        /// <summary>
        /// Gives true when the setting cannot be read; the setter saves immediately.
        /// </summary>
        public static bool PromptForEucwSnakesAndLaddersEntry
        {
            get
            {
                bool promptForEntry = true; // Standard/backwards compatible behaviour
                try
                {
                    promptForEntry = Settings.PromptForEucwSnakesAndLaddersEntry;
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
                return promptForEntry;
            }
            set
            {
                try
                {
                    Settings.PromptForEucwSnakesAndLaddersEntry = value;
                    Settings.Save();
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
            }
        }

        /// <summary>
        /// 12-hour times use a one-letter a/p suffix in QSO lists and am/pm in long date-time
        /// strings.
        /// </summary>
        private static readonly string ShortTime12HourFormat = "h:mm";
        private static readonly string ShortTime24HourFormat = "HH:mm";
        private static readonly string shortAm = "a";
        private static readonly string shortPm = "p";
        private static readonly string longAm = "am";
        private static readonly string longPm = "pm";

        private static bool? showTimesIn24HourFormat = null;

        /// <summary>
        /// Cached after the first read; the setter updates the cache before saving, so the new
        /// value is used even if saving fails.
        /// </summary>
        public static bool ShowTimesIn24HourFormat
        {
            get
            {
                try
                {
                    if (!showTimesIn24HourFormat.HasValue)
                    {
                        showTimesIn24HourFormat = Settings.ShowTimesIn24HourFormat;
                    }
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
                return showTimesIn24HourFormat.Value;
            }
            set
            {
                try
                {
                    showTimesIn24HourFormat = value;
                    Settings.ShowTimesIn24HourFormat = showTimesIn24HourFormat.Value;
                    Settings.Save();
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
            }
        }

        /// <summary>
        /// Converts to local time unless DisplayUtc is set; ToLocalTime treats a time of
        /// unspecified kind as UTC. 12-hour output appends a or p from the 24-hour clock, e.g.
        /// 14:05 gives "2:05 p" and 09:30 gives "9:30 a".
        /// </summary>
        public static string ToQsoListTimeString(DateTime time)
        {
            if (!DisplayUtc)
            {
                time = time.ToLocalTime();
            }
            if (ShowTimesIn24HourFormat)
            {
                return time.ToString(ShortTime24HourFormat);
            }
            else
            {
                return (time.ToString(ShortTime12HourFormat) + " " + (time.Hour < 12 ? shortAm : shortPm));
            }
        }

        /// <summary>
        /// Same formatting as the settings-driven overload, with both choices passed in rather than
        /// read from settings.
        /// </summary>
        public static string ToQsoListTimeString(DateTime time, bool displayUtc, bool showTimesIn24HourFormat)
        {
            if (!displayUtc)
            {
                time = time.ToLocalTime();
            }
            if (showTimesIn24HourFormat)
            {
                return time.ToString(ShortTime24HourFormat);
            }
            else
            {
                return (time.ToString(ShortTime12HourFormat) + " " + (time.Hour < 12 ? shortAm : shortPm));
            }
        }

        public static string ToLongDateTimeString(DateTime time)
        {
            return ToLongDateTimeString(time, DisplayUtc, ShowTimesIn24HourFormat);
        }

        /// <summary>
        /// Date as "dd MMM yyyy " followed by the time; in 12-hour mode, hours 0 to 9 on the
        /// 24-hour clock get an extra leading space, e.g. 09:05 gives " 9:05 am" after the date.
        /// </summary>
        public static string ToLongDateTimeString(DateTime time, bool displayUtc, bool showTimesIn24HourFormat)
        {
            if (!displayUtc)
            {
                time = time.ToLocalTime();
            }
            StringBuilder result = new StringBuilder(time.ToString("dd MMM yyyy "));
            if (showTimesIn24HourFormat)
            {
                result.Append(time.ToString(ShortTime24HourFormat));
            }
            else
            {
                if (time.Hour < 10)
                {
                    result.Append(' ');
                }
                result.Append(time.ToString(ShortTime12HourFormat) + " " + (time.Hour < 12 ? longAm : longPm));
            }
            return result.ToString();
        }

        /// <summary>
        /// Short date in the current culture, converted to local time first unless DisplayUtc is
        /// set.
        /// </summary>
        public static string ToQsoListDateString(DateTime date) => DisplayUtc ? date.ToShortDateString() : date.ToLocalTime().ToShortDateString();

        /// <summary>
        /// Gives true when the setting cannot be read; the setter saves at once.
        /// </summary>
        public static bool CheckFistsMemberListAge
        {
            get
            {
                bool checkAge = true; // Standard/backwards compatible behaviour
                try
                {
                    checkAge = Settings.CheckFistsMemberListAge;
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
                return checkAge;
            }
            set
            {
                try
                {
                    Settings.CheckFistsMemberListAge = value;
                    Settings.Save();
                }
                catch (Exception err)
                {
                    Logger.Log2(err);
                }
            }
        }

        /// <summary>
        /// Floor used by RemoveNulls for QSL and upload dates: missing or earlier dates are set to
        /// this value.
        /// </summary>
        public static readonly DateTime Year1900 = new DateTime(1900, 1, 1);

        private static bool? development = null;

        /// <summary>
        /// Read from settings on first access and kept for the rest of the process; there is no
        /// setter.
        /// </summary>
        public static bool Development
        {
            get
            {
                if (!development.HasValue)
                {
                    development = Settings.Development;
                }
                return development.Value;
            }
        }

        public static string ShortProductNameVersion
        {
            get
            {
                string[] parts = Application.ProductVersion.Split(new char[] { '.' });
                return string.Format("FISTS Log Converter {0}.{1}.{2}", parts[0], parts[1], parts[2]);
            }
        }

        /// <summary>
        /// Base addresses for the web services; SetServiceUrlHost swaps the localHost base in a
        /// proxy's URL for the host chosen by GetWebServiceHost.
        /// </summary>
        private static readonly string localHost = "https://localhost:44344/";
        private static readonly string dulcian = "https://devhost.example/";
        private static readonly string fistsCoUk = "https://club.example/";
        private static readonly string fistsCoUkHttp = "http://club.example/";

        /// <summary>
        /// Chooses the base from the webServiceHost setting: 1 selects dulcian, 2 selects
        /// localHost, and any other value the club host, which is plain http only when TLS 1.2 is
        /// not selected and https web services are turned off.
        /// </summary>
        private static string GetWebServiceHost()
        {
            string host;
            switch (Settings.webServiceHost)
            {
                case 1: host = dulcian; break;
                case 2: host = localHost; break;
                default: host = (!Tls12ProtocolSelected && !UseHttpsWebServices) ? fistsCoUkHttp : fistsCoUk; break;
            }
            return host;
        }

        public static string WebServiceHost { get { return GetWebServiceHost(); } }

        /// <summary>
        /// Plain string replace, so the URL changes only when it contains the localHost base
        /// exactly; the path after it is kept.
        /// </summary>
        private static void SetServiceUrlHost(System.Web.Services.Protocols.SoapHttpClientProtocol service)
        {
            service.Url = service.Url.Replace(localHost, GetWebServiceHost());
        }

        /// <summary>
        /// A new proxy on each call, already pointed at the current host; GetPrivateService does
        /// the same for the private service.
        /// </summary>
        public static PublicService.PublicService GetPublicService()
        {
            PublicService.PublicService service = new PublicService.PublicService();
            SetServiceUrlHost(service);
            return service;
        }

        public static PrivateService.PrivateService GetPrivateService()
        {
            PrivateService.PrivateService service = new PrivateService.PrivateService();
            SetServiceUrlHost(service);
            return service;
        }

        /// <summary>
        /// Mirrors the integer Logon3 returns; the numeric values follow declaration order, Success
        /// being 0.
        /// </summary>
        public enum ValidationResult
        {
            Success,
            InvalidUserPassword,
            NotCurrentMember,
            NotAdministrator,
            NeedsSsl,
            Club,
            ChangePassword
        }

        /// <summary>
        /// Calls Logon3 on a fresh proxy with its own cookie container, so the server's auth cookie
        /// can be picked out afterwards. Success needs both a Success result and an .ASPXAUTH
        /// cookie for the service's scheme and host, and every path sets message. Any exception,
        /// such as a network failure, is logged and returns false with the exception text.
        /// </summary>
        public static bool Logon(string userName, string password, out string message, out Cookie credentialsCookie)
        {
            bool success = false;
            credentialsCookie = null;
            PublicService.PublicService service = GetPublicService();
            service.CookieContainer = new CookieContainer();
            if (Tls12ProtocolSelected)
            {
                // With TLS 1.2 selected, the supplied password is replaced by this fixed string
                // before the call.
                password = "PASSWORD_PLACEHOLDER";
            }
            try
            {
                // The password is trimmed, and the product name and version are sent with the
                // call.
                ValidationResult result = (ValidationResult)service.Logon3(userName, password.Trim(), "APP_ID_PLACEHOLDER", Application.ProductName + " " + Application.ProductVersion);

                switch (result)
                {
                    case ValidationResult.Success:

                        Uri uri = new Uri(service.Url);
                        // Cookies are looked up by scheme and host only, without the service path,
                        // so a cookie set for the site root is found.
                        CookieCollection coockies = service.CookieContainer.GetCookies(new Uri(uri.Scheme + @"://" + uri.Host));
                        foreach (Cookie coockie in coockies)
                        {
                            if (coockie.Name == ".ASPXAUTH")
                            {
                                credentialsCookie = coockie;
                                break;
                            }
                        }
                        // A Success result without the auth cookie is still reported as a failure.
                        if (credentialsCookie == null)
                        {
                            message = "Logon failed: Credentials not returned by server";
                        }
                        else
                        {
                            message = "Logon success";
                            success = true;
                        }
                        break;

                    case ValidationResult.NeedsSsl:
                        message = "Logon failed: Secure connection required";
                        break;

                    case ValidationResult.InvalidUserPassword:
                        message = "Logon failed: Username/password is incorrect";
                        break;

                    case ValidationResult.NotCurrentMember:
                        message = "Logon failed: Not a current FISTS member";
                        break;

                    case ValidationResult.Club:
                        message = "Logon failed: Callsign is for a club station";
                        break;

                    case ValidationResult.ChangePassword:
                        message = "Logon failed: You need to change your password on the website";
                        break;

                    // NotAdministrator and any unlisted value end up here.
                    default:
                        message = "Logon failed: Unknown cause";
                        break;
                }

                return success;
            }
            catch (Exception err)
            {
                Logger.Log("Download.Logon", "Logon failed: " + err);
                message = "Logon failed: " + err.Message;
                return false;
            }
        }
    }
}
