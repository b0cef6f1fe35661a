/*
 * Loads a country database from an XML file into three in-memory tables and answers DXCC lookups
 * by callsign, number, name and continent. Entities are keyed by ADIF number, while exception
 * calls and prefixes are keyed by call string, each holding a sorted list of date-bounded records.
 * Initialize copies the file from the installation folder into the application folder if it is
 * missing, then parses it; the public lookups call Initialize while the entity table is empty, so
 * the first lookup triggers loading. A callsign is resolved by first trying an exact exception
 * call valid on the QSO date, then the longest matching prefix, and the prefix's entity must also
 * be valid on that date. Sorted name lists for combo boxes are built once and cached in static
 * fields shared by all instances.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace QuavaVan
{
    internal class CountryListCl2 : CountryList
    {
        #region public CountryListCl2 Class declarations

        /// <summary>
        /// One entity record. Unset numbers stay -1, and the default validity window
        /// MinValue..MaxValue means a record with no start or end element is valid on every date.
        /// </summary>
        public class ClEntity
        {
            public int ClAdif { get; set; } = -1;
            public string ClName { get; set; } = string.Empty;
            public string ClPrefix { get; set; } = string.Empty;
            public bool ClDeleted { get; set; } = false;
            public int ClCqz { get; set; } = -1;
            public string ClCont { get; set; } = string.Empty;
            public string ClLong { get; set; } = string.Empty;
            public string ClLat { get; set; } = string.Empty;
            public DateTime ClStart { get; set; } = DateTime.MinValue;
            public DateTime ClEnd { get; set; } = DateTime.MaxValue;
            public bool ClWhitelist { get; set; } = false;
            public DateTime ClWhitelistStart { get; set; } = DateTime.MinValue;
            public DateTime ClWhitelistEnd { get; set; } = DateTime.MaxValue;
        }

        /// <summary>
        /// A record for one exact call with its own validity window. ClEntity holds the entity as
        /// text, and AddToDictionaries compares it against "INVALID" when loading.
        /// </summary>
        public class ClException
        {
            public string ClCall { get; set; } = string.Empty;
            public string ClEntity { get; set; } = string.Empty;
            public int ClAdif { get; set; } = -1;
            public int ClCqz { get; set; } = -1;
            public string ClCont { get; set; } = string.Empty;
            public string ClLong { get; set; } = string.Empty;
            public string ClLat { get; set; } = string.Empty;
            public DateTime ClStart { get; set; } = DateTime.MinValue;
            public DateTime ClEnd { get; set; } = DateTime.MaxValue;
        }

        /// <summary>
        /// Adds no members: prefix records have the same fields as exception records, but they get
        /// a separate type for the prefix table.
        /// </summary>
        public class ClPrefix : ClException
        {
        }

        #endregion public CountryListCl2 Class declarations

        #region private CountryListCl2 Class vars and constants

        /// <summary>
        /// Joined both to the application path and to the installation path, so both copies must
        /// use this same name.
        /// </summary>
        private const string CountriesFileName = "cty.xml";
        /// <summary>
        /// Static, so the path is built once and shared by every instance.
        /// </summary>
        private static string _countriesAppPath;

        /// <summary>
        /// Keyed by ClAdif. The numbers must be unique in the file, and 0 is reserved for the
        /// no-country entry that is added after parsing.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, ClEntity> _entities =
            new System.Collections.Generic.Dictionary<int, ClEntity>(maxEntities);

        /// <summary>
        /// The outer key is the exact call. The inner key is call plus start plus end, each
        /// formatted as yyyyMMddHHmmss, so within one call the records sort by start and then by
        /// end. Two records with the same call and identical start and end give the same key, and
        /// SortedList.Add throws on that.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.SortedList<string, ClException>>
            _exceptionCalls = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.SortedList<string, ClException>>(maxExceptionCalls);

        /// <summary>
        /// Uses the same keying scheme as the exception table, for prefix strings. LookupPrefix
        /// returns the first record in this sorted order whose window covers the date.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.SortedList<string, ClPrefix>>
            _prefixCalls = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.SortedList<string, ClPrefix>>(
                maxPrefixCalls);

        /// <summary>
        /// Filled on first use by GetComboArray and GetComboArrayNewLogSheet. No shown code resets
        /// them, so they keep the entities that were loaded when they were first built.
        /// </summary>
        private static DxccEntry[] comboArray;
        private static string[] comboArrayNewLogSheet;

        #endregion private CountryListCl2 Class vars and constants

        #region public CountryListCl2 Class Properties

        /// <summary>
        /// Built lazily from Utilities.ProductNameAppPath on first access and then reused.
        /// </summary>
        public override string CountriesAppPath =>
            _countriesAppPath ?? (_countriesAppPath = Utilities.ProductNameAppPath + "\\" + CountriesFileName);

        #endregion public CountryListCl2 Class Properties

        #region public CountryListCl2 Class Methods

        internal CountryListCl2()
        {
        }

        /// <summary>
        /// FileInfo.Delete fails on a read-only file, so the read-only bit is cleared first. The
        /// guard makes the XOR only ever clear that bit, never set it.
        /// </summary>
        public override void DeleteCountriesFile()
        {
            var fi = new FileInfo(CountriesAppPath);

            if (fi.Exists)
            {
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fi.Attributes ^= FileAttributes.ReadOnly;
                }

                fi.Delete();
            }
        }

        #endregion public CountryListCl2 Class Methods

        #region private CountryListCl2 Class Methods

        /// <summary>
        /// Parses the whole file and fills the three tables. A child element that is unknown or
        /// fails to convert discards its whole record, which is logged, and the next record is
        /// processed. The tables are not cleared first, so this relies on running once per
        /// instance; a second run would hit duplicate keys.
        /// </summary>
        private void AddToDictionaries()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(CountriesAppPath);
            // Only the first element of each section name is used. If a section is absent, the
            // indexer yields null and the foreach below throws, so all three sections must exist.
            XmlElement nlEntities = (XmlElement)doc.DocumentElement.GetElementsByTagName("entities")[0];
            XmlElement nlExceptions = (XmlElement)doc.DocumentElement.GetElementsByTagName("exceptions")[0];
            XmlElement nlPrefixes = (XmlElement)doc.DocumentElement.GetElementsByTagName("prefixes")[0];

            // The foreach casts every child node to XmlElement, so a section must contain only
            // elements; a comment or text node would fail the cast.
            foreach (XmlElement el in nlEntities)
            {
                ClEntity entry = new ClEntity();

                foreach (XmlElement e in el.ChildNodes)
                {
                    // The try wraps each field, so one bad value rejects only the record being
                    // parsed.
                    try
                    {
                        switch (e.Name)
                        {
                            case "adif":
                                // XmlConvert.ToInt32 throws on text that is not an integer, which
                                // sends control to the catch below.
                                entry.ClAdif = XmlConvert.ToInt32(e.InnerText);

                                break;

                            case "name":
                                entry.ClName = e.InnerText;

                                break;

                            case "prefix":
                                entry.ClPrefix = e.InnerText;

                                break;

                            case "deleted":
                                // XmlConvert.ToBoolean accepts true, false, 1 and 0; any other
                                // text rejects the entity.
                                entry.ClDeleted = XmlConvert.ToBoolean(e.InnerText);

                                break;

                            case "cqz":
                                entry.ClCqz = XmlConvert.ToInt32(e.InnerText);

                                break;

                            case "cont":
                                entry.ClCont = e.InnerText;

                                break;

                            case "long":
                                entry.ClLong = e.InnerText;

                                break;

                            case "lat":
                                entry.ClLat = e.InnerText;

                                break;

                            case "start":
                                // With XmlDateTimeSerializationMode.Utc the parsed time is
                                // converted to UTC, so stored windows are compared in UTC.
                                entry.ClStart = XmlConvert.ToDateTime(e.InnerText, XmlDateTimeSerializationMode.Utc);

                                break;

                            case "end":
                                entry.ClEnd = XmlConvert.ToDateTime(e.InnerText, XmlDateTimeSerializationMode.Utc);

                                break;

                            case "whitelist":
                                entry.ClWhitelist = XmlConvert.ToBoolean(e.InnerText);

                                break;

                            case "whitelist_start":
                                entry.ClWhitelistStart = XmlConvert.ToDateTime(e.InnerText, XmlDateTimeSerializationMode.Utc);

                                break;

                            case "whitelist_end":
                                entry.ClWhitelistEnd = XmlConvert.ToDateTime(e.InnerText, XmlDateTimeSerializationMode.Utc);

                                break;

                            // The throw goes to the catch below, so an unrecognised tag rejects
                            // the whole entity instead of being skipped.
                            default:
                                throw new ArgumentException("CountryListCl2.AddToDictionaries: Unexpected entity child element " + e.Name + "=" + e.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Setting entry to null and breaking stops reading the remaining fields
                        // and keeps the partial record out of the table.
                        entry = null;
                        Logger.Log2("Exception processing entities element " + el.OuterXml, ex);

                        break;
                    }
                }

                if (entry != null)
                {
                    // This Add is outside the try, so a duplicate ADIF number is not logged here
                    // but throws out of the method.
                    _entities.Add(entry.ClAdif, entry);
                }
            }

            // The reserved no-country entry has default dates, so LookupEntity accepts it for any
            // QSO date. It is added after the file loop, so a file entity numbered 0 would make
            // this Add throw.
            _entities.Add(0, new ClEntity { ClAdif = 0, ClName = NoCountry });

            foreach (XmlElement el in nlExceptions)
            {
                ClException entry = new ClException();

                foreach (XmlElement e in el.ChildNodes)
                {
                    try
                    {
                        switch (e.Name)
                        {
                            case "call":
                                entry.ClCall = e.InnerText;

                                break;

                            case "entity":
                                entry.ClEntity = e.InnerText;

                                break;

                            case "adif":
                                entry.ClAdif = XmlConvert.ToInt32(e.InnerText);

                                break;

                            case "cqz":
                                entry.ClCqz = XmlConvert.ToInt32(e.InnerText);

                                break;

                            case "cont":
                                entry.ClCont = e.InnerText;

                                break;

                            case "long":
                                entry.ClLong = e.InnerText;

                                break;

                            case "lat":
                                entry.ClLat = e.InnerText;

                                break;

                            case "start":
                                entry.ClStart = XmlConvert.ToDateTime(e.InnerText, XmlDateTimeSerializationMode.Utc);

                                break;

                            case "end":
                                entry.ClEnd = XmlConvert.ToDateTime(e.InnerText, XmlDateTimeSerializationMode.Utc);

                                break;

                            default:
                                throw new ArgumentException("CountryListCl2.AddToDictionaries: Unexpected exception child element " + e.Name + "=" + e.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        entry = null;
                        Logger.Log2("Exception processing exceptions element " + el.OuterXml, ex);

                        break;
                    }
                }

                if (entry != null)
                {
                    // Exceptions whose entity text is INVALID are dropped, so LookupException
                    // never returns them.
                    if (entry.ClEntity != "INVALID")
                    {
                        // For example, call K1ABC with default dates gives the key
                        // K1ABC0001010100000099991231235959. The fixed-width digits keep string
                        // order equal to date order.
                        string key = string.Format("{0}{1:yyyyMMddHHmmss}{2:yyyyMMddHHmmss}", entry.ClCall, entry.ClStart, entry.ClEnd);
                        // Records for the same call are collected under one outer key, each under
                        // its own dated key.
                        if (_exceptionCalls.ContainsKey(entry.ClCall))
                        {
                            _exceptionCalls[entry.ClCall].Add(key, entry);
                        }
                        else
                        {
                            _exceptionCalls.Add(entry.ClCall, new System.Collections.Generic.SortedList<string, ClException>(maxExceptionPerCall) { { key, entry } });
                        }
                    }
                }
            }

            // Prefixes are parsed the same way as exceptions, but without the INVALID filter.
            foreach (XmlElement el in nlPrefixes)
            {
                ClPrefix entry = new ClPrefix();

                foreach (XmlElement e in el.ChildNodes)
                {
                    try
                    {
                        switch (e.Name)
                        {
                            case "call":
                                entry.ClCall = e.InnerText;

                                break;

                            case "entity":
                                entry.ClEntity = e.InnerText;

                                break;

                            case "adif":
                                entry.ClAdif = XmlConvert.ToInt32(e.InnerText);

                                break;

                            case "cqz":
                                entry.ClCqz = XmlConvert.ToInt32(e.InnerText);

                                break;

                            case "cont":
                                entry.ClCont = e.InnerText;

                                break;

                            case "long":
                                entry.ClLong = e.InnerText;

                                break;

                            case "lat":
                                entry.ClLat = e.InnerText;

                                break;

                            case "start":
                                entry.ClStart = XmlConvert.ToDateTime(e.InnerText, XmlDateTimeSerializationMode.Utc);

                                break;

                            case "end":
                                entry.ClEnd = XmlConvert.ToDateTime(e.InnerText, XmlDateTimeSerializationMode.Utc);

                                break;

                            default:
                                throw new ArgumentException("CountryListCl2.AddToDictionaries: Unexpected prefix child element " + e.Name + "=" + e.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        entry = null;
                        Logger.Log2("Exception processing prefixes element " + el.OuterXml, ex);

                        break;
                    }
                }

                if (entry != null)
                {
                    string key = string.Format("{0}{1:yyyyMMddHHmmss}{2:yyyyMMddHHmmss}", entry.ClCall, entry.ClStart, entry.ClEnd);
                    if (_prefixCalls.ContainsKey(entry.ClCall))
                    {
                        _prefixCalls[entry.ClCall].Add(key, entry);
                    }
                    else
                    {
                        _prefixCalls.Add(entry.ClCall, new System.Collections.Generic.SortedList<string, ClPrefix>(maxPrefixPerCall) { { key, entry } });
                    }
                }
            }

            // ReSharper disable once RedundantAssignment
            nlExceptions = null;

            // ReSharper disable once RedundantAssignment
            nlEntities = null;

            // ReSharper disable once RedundantAssignment
            nlPrefixes = null;
        }

        /// <summary>
        /// If the copy fails, the failure is logged and a warning is shown, but parsing still runs.
        /// doc.Load then throws if the application copy does not exist.
        /// </summary>
        internal override void Initialize()
        {
            try
            {
                // File.Copy runs only when no application copy exists, so an existing copy is
                // never overwritten.
                if (!File.Exists(CountriesAppPath))
                {
                    File.Copy(Utilities.InstallationPath + "\\" + CountriesFileName, CountriesAppPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("CountryListCl2.Initialize", "Unable to set up Countries from file " + Utilities.InstallationPath + "\\" + CountriesFileName + " to file " + CountriesAppPath, ex);
                MessageBox.Show("Unable to set up Countries\r\n\r\n" + ex.Message, "Unable to Set Up Countries", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            AddToDictionaries();
        }

        /// <summary>
        /// The value DecomposeCallsign returns in prefix is passed to LookupCallsign as its
        /// callsignSuffix. Exceptions are checked first, so an exact call overrides any prefix
        /// match. No match gives dxcc -1 and an empty country.
        /// </summary>
        private void FindCallsign(string rawCallsign, DateTime qsoDate, out int dxcc, out string country)
        {
            var callsign = Callsign.DecomposeCallsign(rawCallsign, out _, out _, out var prefix);

            var clExc = LookupException(callsign, qsoDate);
            if (clExc != null)
            {
                dxcc = clExc.ClAdif;
                // The country name comes from the entity table by number, not from the exception
                // record.
                country = NormalizeCountryCase(GetDxccCountryByNumber(dxcc));
            }
            else
            {
                var clPref = LookupCallsign(callsign, qsoDate, prefix);

                if (clPref == null)
                {
                    dxcc = -1;
                    country = string.Empty;
                }
                else
                {
                    // A prefix valid on the date is not enough: its entity must also be valid on
                    // that date, or the result is -1.
                    var clEnt = LookupEntity(clPref, qsoDate);
                    if (clEnt == null)
                    {
                        dxcc = -1;
                        country = string.Empty;
                    }
                    else
                    {
                        dxcc = clEnt.ClAdif;
                        country = NormalizeCountryCase(clEnt.ClName);
                    }
                }
            }
        }

        /// <summary>
        /// Count == 0 is the load trigger. A successful load always adds entry 0, so after that the
        /// count is at least 1 and Initialize is not repeated.
        /// </summary>
        public override int GetDxccCountryByCallsign(string callsign, DateTime date, out string country)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }

            FindCallsign(callsign, date, out var dxcc, out country);

            return dxcc;
        }

        /// <summary>
        /// 0 returns NoCountry without a table lookup. An unknown number, or an entity with an
        /// empty name, returns -1 with an empty country.
        /// </summary>
        public override int GetDxccCountryByNumber(int dxcc, out string country)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }

            int ret;

            if (dxcc == 0)
            {
                country = NoCountry;
                ret = dxcc;
            }
            else
            {
                var clEntity = LookupEntity(dxcc);

                // The null-conditional operator gives null for an unknown number, which the empty
                // check below turns into string.Empty.
                country = clEntity?.ClName;

                if (string.IsNullOrEmpty(country))
                {
                    country = string.Empty;
                    ret = -1;
                }
                else
                {
                    ret = dxcc;
                }

                country = NormalizeCountryCase(country);
            }

            return ret;
        }

        /// <summary>
        /// The continent is given both as the return value and through the out parameter. It is
        /// empty for 0, for an unknown number, or when the entity has no cont element.
        /// </summary>
        public override string GetDxccContinentByNumber(int dxcc, out string continent)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }

            continent = string.Empty;

            if (dxcc == 0)
            {
                return continent;
            }

            var clEntity = LookupEntity(dxcc);

            if (clEntity == null)
            {
                return continent;
            }

            continent = clEntity.ClCont;

            return continent;
        }

        /// <summary>
        /// A linear scan comparing lowercased names. It returns the first matching entity whose
        /// inclusive window covers the date, otherwise AdifDxcc.UnknownDxcc. A null country throws
        /// at ToLower.
        /// </summary>
        public override int GetDxccCountryByName(string country, DateTime date)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }

            int dxcc = AdifDxcc.UnknownDxcc;

            foreach (var entity in _entities.Values)
            {
                if (entity.ClName.ToLower() == country.ToLower())
                {
                    var start = entity.ClStart;
                    var end = entity.ClEnd;

                    if (date >= start && date <= end)
                    {
                        dxcc = entity.ClAdif;

                        break;
                    }
                }
            }

            return dxcc;
        }

        /// <summary>
        /// Nothing is written back, so the file on disk changes only through DeleteCountriesFile or
        /// the copy in Initialize.
        /// </summary>
        public override void Serialize()
        {
            // Don't do anything
        }

        /// <summary>
        /// Entity 0 is kept out of the sort, and a fresh NoCountry entry is placed at index 0
        /// afterwards. The no-country option therefore always comes first, whatever order DxccEntry
        /// sorts in.
        /// </summary>
        public override DxccEntry[] GetComboArray()
        {
            if (comboArray == null)
            {
                if (_entities.Count == 0)
                {
                    Initialize();
                }

                var tmpComboArray = new System.Collections.Generic.List<DxccEntry>(maxEntities);
                DxccEntry noCountry = null;

                foreach (var entity in _entities.Values)
                {
                    var entityName = entity.ClName;
                    var entityAdif = entity.ClAdif;

                    var entry = new DxccEntry(NormalizeCountryCase(entityName), entityAdif);

                    if (entityAdif == 0)
                    {
                        noCountry = entry;
                    }
                    else
                    {
                        tmpComboArray.Add(entry);
                    }
                }

                tmpComboArray.Sort();

                tmpComboArray.Insert(0, new DxccEntry(NoCountry, 0));

                comboArray = tmpComboArray.ToArray();
            }

            return comboArray;
        }

        /// <summary>
        /// Builds plain normalised names. The entity 0 name, normalised, is inserted at index 0
        /// after a default string sort of the others.
        /// </summary>
        public override string[] GetComboArrayNewLogSheet()
        {
            if (comboArrayNewLogSheet == null)
            {
                if (_entities.Count == 0)
                {
                    Initialize();
                }

                var tmpComboArrayNewLogSheet = new System.Collections.Generic.List<string>(maxEntities);
                string noCountry = null;

                foreach (var entity in _entities.Values)
                {
                    var entityName = NormalizeCountryCase(entity.ClName);
                    var entityAdif = entity.ClAdif;

                    if (entityAdif == 0)
                    {
                        noCountry = entityName;
                    }
                    else
                    {
                        tmpComboArrayNewLogSheet.Add(entityName);
                    }
                }

                tmpComboArrayNewLogSheet.Sort();
                tmpComboArrayNewLogSheet.Insert(0, noCountry);

                comboArrayNewLogSheet = tmpComboArrayNewLogSheet.ToArray();
            }

            return comboArrayNewLogSheet;
        }

        /// <summary>
        /// A USA or Canada suffix is looked up as a prefix first. A maritime mobile suffix gives a
        /// made-up prefix with ClAdif 0, which LookupEntity maps to the no-country entry. Any other
        /// case, or a failed suffix lookup, falls back to the callsign.
        /// </summary>
        private ClPrefix LookupCallsign(string callsign, DateTime qsoDate, string callsignSuffix)
        {
            ClPrefix prefFound = null;

            if (Callsign.IsUsaSuffix(callsignSuffix) || Callsign.IsCanadaSuffix(callsignSuffix))
            {
                prefFound = LookupCallsign(callsignSuffix, qsoDate);
            }
            else if (Callsign.IsMaritimeMobileSuffix(callsignSuffix))
            {
                prefFound = new ClPrefix { ClAdif = 0 };
            }

            if (prefFound == null)
            {
                prefFound = LookupCallsign(callsign, qsoDate);
            }

            return prefFound;
        }

        /// <summary>
        /// Longest-prefix match by trimming one trailing character at a time. For example, DL1ABC
        /// tries DL1ABC, DL1AB, DL1A, DL1, DL and then D, stopping at the first key with a record
        /// valid on the date. An empty callsign returns null.
        /// </summary>
        private ClPrefix LookupCallsign(string callsign, DateTime qsoDate)
        {
            ClPrefix prefFound = null;
            // Dictionary keys are matched exactly, so the input is uppercased to match the prefix
            // strings as stored.
            var remainder = callsign.ToUpper();

            while (prefFound == null && remainder.Length >= 1)
            {
                prefFound = LookupPrefix(remainder, qsoDate);
                remainder = remainder.Substring(0, remainder.Length - 1);
            }

            return prefFound;
        }

        /// <summary>
        /// Returns the first record, in sorted key order, whose inclusive start-to-end window
        /// contains the date, or null if none does.
        /// </summary>
        private ClPrefix LookupPrefix(string callsignPrefix, DateTime qsoDate)
        {
            ClPrefix entPrefixClassFound = null;

            ClPrefix entry;

            if (_prefixCalls.TryGetValue(callsignPrefix, out var entrySortedList))
            {
                foreach (var val in entrySortedList.Values)
                {
                    entry = val;

                    var start = entry.ClStart;
                    var end = entry.ClEnd;

                    if (qsoDate >= start && qsoDate <= end)
                    {
                        entPrefixClassFound = entry;

                        break;
                    }
                }
            }

            return entPrefixClassFound;
        }

        /// <summary>
        /// Returns null when the ADIF number has no entity or the date falls outside the entity's
        /// inclusive window.
        /// </summary>
        private ClEntity LookupEntity(ClPrefix clPrefix, DateTime qsoDate)
        {
            ClEntity clEntity;

            if (_entities.TryGetValue(clPrefix.ClAdif, out clEntity))
            {
                var start = clEntity.ClStart;
                var end = clEntity.ClEnd;

                if ((qsoDate < start) || (qsoDate > end))
                {
                    clEntity = null;
                }
            }

            return clEntity;
        }

        /// <summary>
        /// Looks up by number only, with no date check, so entities outside their validity window
        /// are still found.
        /// </summary>
        private ClEntity LookupEntity(int dxcc)
        {
            ClEntity clEntity;

            _entities.TryGetValue(dxcc, out clEntity);

            return clEntity;
        }

        /// <summary>
        /// Matches only the exact call. Among that call's records, the first in key order whose
        /// inclusive window covers the date wins.
        /// </summary>
        private ClException LookupException(string call, DateTime qsoDate)
        {
            ClException clExcFound = null;

            if (_exceptionCalls.TryGetValue(call, out var exceptionCalls))
            {
                foreach (var value in exceptionCalls.Values)
                {
                    var clExc = value;
                    var start = DateTime.MinValue;
                    var end = DateTime.MaxValue;
                    start = clExc.ClStart;
                    end = clExc.ClEnd;

                    if (qsoDate >= start && qsoDate <= end)
                    {
                        clExcFound = clExc;

                        break;
                    }
                }
            }

            return clExcFound;
        }

        #endregion private CountryListCl2 Class Methods
    }
}
