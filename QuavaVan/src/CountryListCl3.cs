/*
 * Loads a table of countries, dated callsign exceptions and dated prefixes from a tab-separated
 * file, and answers lookups of a DXCC number, country name or continent by callsign, number or
 * name. Serialize is a build step: AddToDictionariesFromXml fills the three dictionaries from an
 * XML source, and they are written out as a header, entity records, grouped exception records,
 * grouped prefix records and a footer. DeSerialize reads that layout back, using each group header
 * line to close the group before it, and swaps the finished dictionaries in at the end. Every
 * public lookup first calls Initialize when _entities is empty, so the first call loads the file.
 * FindCallsign tries an exception for the whole call, then the longest matching prefix, then that
 * prefix's entity, and each step keeps only records whose date range holds the QSO date.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace QuavaVan
{
    class CountryListCl3 : CountryList
    {
        /// <summary>
        /// One row of the entity table, stored in _entities under ClAdif. The -1 and empty-string
        /// defaults stand for values the source left unset.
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
            /// <summary>
            /// The MinValue start and the MaxValue end below make a record open-ended, so the range
            /// test `date &gt;= start &amp;&amp; date &lt;= end` used by every lookup passes for
            /// any date.
            /// </summary>
            public DateTime ClStart { get; set; } = DateTime.MinValue;
            public DateTime ClEnd { get; set; } = DateTime.MaxValue;
            public bool ClWhitelist { get; set; } = false;
            public DateTime ClWhitelistStart { get; set; } = DateTime.MinValue;

            public ClEntity()
            {
            }

            /// <summary>
            /// Builds one line of 13 tab-separated fields in the order ClEntity.DeSerialize reads
            /// them, with field 0 holding the Entity record type (1). Booleans become "1" or "0".
            /// An open start or end becomes an empty field, which DeSerialize turns back into
            /// MinValue or MaxValue. For example, an entity with no end date writes an empty field
            /// 10. No value may contain a tab, because the reader splits on every tab.
            /// </summary>
            public string Serialize()
            {
                // ToBinary packs both the ticks and the DateTimeKind into one long, and
                // DateTime.FromBinary restores both, so UTC times read back as UTC.
                string start = ClStart == DateTime.MinValue ? string.Empty : ClStart.ToBinary().ToString();
                string end = ClEnd == DateTime.MaxValue ? string.Empty : ClEnd.ToBinary().ToString(); ;
                string whiteListStart = ClWhitelistStart == DateTime.MinValue ? string.Empty : ClWhitelistStart.ToBinary().ToString();
                string deleted = ClDeleted ? "1" : "0";
                string whitelist = ClWhitelist ? "1" : "0";
                string str = string.Format(
                        "{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}",
                        (int)RecordTypeExport.Entity,
                        ClAdif,
                        ClName,
                        ClPrefix,
                        deleted,
                        ClCqz,
                        ClCont,
                        ClLong,
                        ClLat,
                        start,
                        end,
                        whitelist,
                        whiteListStart
                );

                return str;
            }

            /// <summary>
            /// Expects the split line of an Entity record, with at least 13 elements. A shorter
            /// array throws IndexOutOfRangeException, and a non-numeric number or date field throws
            /// FormatException from Parse. Any flag text other than "0" reads as true. Empty date
            /// fields restore the open-ended defaults.
            /// </summary>
            public static ClEntity DeSerialize(string[] fields)
            {
                ClEntity clEnt = new ClEntity
                {
                    ClAdif = int.Parse(fields[1]),
                    ClName = fields[2],
                    ClPrefix = fields[3],
                    ClDeleted = fields[4] != "0",
                    ClCqz = int.Parse(fields[5]),
                    ClCont = fields[6],
                    ClLong = fields[7],
                    ClLat = fields[8],
                    ClStart = fields[9].Length > 0 ? DateTime.FromBinary(long.Parse(fields[9])) : DateTime.MinValue,
                    ClEnd = fields[10].Length > 0 ? DateTime.FromBinary(long.Parse(fields[10])) : DateTime.MaxValue,
                    ClWhitelist = fields[11] != "0",
                    ClWhitelistStart = fields[12].Length > 0 ? DateTime.FromBinary(long.Parse(fields[12])) : DateTime.MinValue
                };

                return clEnt;
            }
        }

        /// <summary>
        /// A dated override for one whole callsign. ClEntity here is the entity's name as text, not
        /// the nested class, and ClAdif is the number the lookups actually use.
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

            public ClException()
            {
            }

            /// <summary>
            /// Call followed by start and end to the second, for example "K1ABC" with open dates
            /// gives "K1ABC" + "00010101000000" + "99991231235959". Within one call's SortedList
            /// this key orders entries by start, then end. Two entries with the same call and the
            /// same range to the second make SortedList.Add throw ArgumentException.
            /// </summary>
            public string PrimaryKey
            {
                get => string.Format("{0}{1:yyyyMMddHHmmss}{2:yyyyMMddHHmmss}", ClCall, ClStart, ClEnd);
            }

            /// <summary>
            /// Writes 10 tab-separated fields, with the Exception record type (3) in field 0 and
            /// empty fields for open dates, in the order ClException.DeSerialize reads them.
            /// </summary>
            public virtual string Serialize()
            {
                string start = ClStart == DateTime.MinValue ? string.Empty : ClStart.ToBinary().ToString();
                string end = ClEnd == DateTime.MaxValue ? string.Empty : ClEnd.ToBinary().ToString();
                string str = string.Format(
                    "{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}",
                    (int)RecordTypeImport.Exception,
                    ClCall,
                    ClEntity,
                    ClAdif,
                    ClCqz,
                    ClCont,
                    ClLong,
                    ClLat,
                    start,
                    end
                );

                return str;
            }

            /// <summary>
            /// Reads fields 1 to 9 of an Exception record. An empty field 8 or 9 gives the
            /// open-ended MinValue or MaxValue.
            /// </summary>
            public static ClException DeSerialize(string[] fields)
            {

                ClException clEx = new ClException
                {
                    ClCall = fields[1],
                    ClEntity = fields[2],
                    ClAdif = int.Parse(fields[3]),
                    ClCqz = int.Parse(fields[4]),
                    ClCont = fields[5],
                    ClLong = fields[6],
                    ClLat = fields[7],
                    ClStart = fields[8].Length > 0 ? DateTime.FromBinary(long.Parse(fields[8])) : DateTime.MinValue,
                    ClEnd = fields[9].Length > 0 ? DateTime.FromBinary(long.Parse(fields[9])) : DateTime.MaxValue
                };

                return clEx;
            }
        }

        /// <summary>
        /// A dated prefix entry with the same fields as ClException, where ClCall holds the prefix
        /// text. It writes the Prefix record type (5) and always writes both dates as binary,
        /// including the open MinValue and MaxValue, so its own DeSerialize never meets an empty
        /// date field.
        /// </summary>
        public class ClPrefix : ClException
        {
            public override string Serialize()
            {
                string str = string.Format(
                    "{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}",
                    (int)RecordTypeExport.Prefix,
                    ClCall,
                    ClEntity,
                    ClAdif,
                    ClCqz,
                    ClCont,
                    ClLong,
                    ClLat,
                    ClStart.ToBinary(),
                    ClEnd.ToBinary()
                );

                return str;
            }

            /// <summary>
            /// The `new` modifier hides the base static method, so callers must name
            /// ClPrefix.DeSerialize to get a ClPrefix, whose date fields must be non-empty numbers.
            /// </summary>
            public static new ClPrefix DeSerialize(string[] fields)
            {
                ClPrefix clEx = new ClPrefix
                {
                    ClCall = fields[1],
                    ClEntity = fields[2],
                    ClAdif = int.Parse(fields[3]),
                    ClCqz = int.Parse(fields[4]),
                    ClCont = fields[5],
                    ClLong = fields[6],
                    ClLat = fields[7],
                    ClStart = DateTime.FromBinary(long.Parse(fields[8])),
                    ClEnd = DateTime.FromBinary(long.Parse(fields[9]))
                };

                return clEx;
            }
        }

        /// <summary>
        /// Record type numbers found in field 0 of each line when reading. They match
        /// RecordTypeExport one for one, so files written with export values read back with these.
        /// Any number not listed here reaches the default branch of DeSerialize.
        /// </summary>
        public enum RecordTypeImport
        {
            None = -1,
            Header = 0,
            Entity = 1,
            ExceptionCall = 2,
            Exception = 3,
            PrefixCall = 4,
            Prefix = 5,
            Footer = 99
        }

        public enum RecordTypeExport
        {
            None = -1,
            Header = 0,
            Entity = 1,
            ExceptionCall = 2,
            Exception = 3,
            PrefixCall = 4,
            Prefix = 5,
            Footer = 99
        }

        /// <summary>
        /// Field positions within the header line. RecordType (0) is also the type position on
        /// every other line, and Count (3) is the size of the header's field array.
        /// </summary>
        private enum HeaderRecordField
        {
            RecordType = 0,
            CreatedDate = 1,
            ClubLogDate = 2,
            Count = 3
        }

        /// <summary>
        /// Entities keyed by ClAdif. The public methods treat Count == 0 as "not loaded yet".
        /// </summary>
        Dictionary<int, ClEntity> _entities = new Dictionary<int, ClEntity>(maxEntities);
        /// <summary>
        /// Whole callsign mapped to that call's exceptions, sorted by PrimaryKey so the earliest
        /// start comes first.
        /// </summary>
        Dictionary<string, SortedList<string, ClException>> _exceptionCalls = new Dictionary<string, SortedList<string, ClException>>(maxExceptionCalls);
        /// <summary>
        /// Prefix text mapped to that prefix's dated entries, sorted by PrimaryKey in the same way.
        /// </summary>
        Dictionary<string, SortedList<string, ClPrefix>> _prefixCalls = new Dictionary<string, SortedList<string, ClPrefix>>(maxPrefixCalls);

        private const string CountriesFileName = "cty.tsv";
        /// <summary>
        /// Static, so every instance shares the path, which is built once by CountriesAppPath.
        /// </summary>
        private static string _countriesAppPath;
        /// <summary>
        /// Both combo caches are static and filled on first request. They stay as built for the
        /// life of the process, even if _entities is later reloaded.
        /// </summary>
        private static DxccEntry[] comboArray;
        private static string[] comboArrayNewLogSheet;
        private readonly char[] tab = new char[] { '\t' };

        internal CountryListCl3()
        {
        }

        /// <summary>
        /// Builds the path on first use from Utilities.ProductNameAppPath, a backslash and cty.tsv,
        /// and returns the cached string after that.
        /// </summary>
        public override string CountriesAppPath
        {
            get
            {
                if (_countriesAppPath == null)
                {
                    _countriesAppPath = Utilities.ProductNameAppPath + @"\" + CountriesFileName;
                }

                return _countriesAppPath;
            }
        }

        /// <summary>
        /// Removes the working copy of the table, if it exists, so the next DeSerialize copies it
        /// again from the installation folder.
        /// </summary>
        public override void DeleteCountriesFile()
        {
            FileInfo fi = new FileInfo(CountriesAppPath);
            if (fi.Exists)
            {
                // Remove the read-only attribute
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // XOR clears the flag, and it only runs when the flag is set. FileInfo.Delete
                    // throws UnauthorizedAccessException on a read-only file.
                    fi.Attributes = fi.Attributes ^ FileAttributes.ReadOnly;
                }

                fi.Delete();
            }

        }

        /// <summary>
        /// Clears all three dictionaries, then fills them from the entities, exceptions and
        /// prefixes elements. In each record, an unknown child element or a value XmlConvert cannot
        /// parse is caught: the whole record is dropped and logged, and its remaining children are
        /// skipped. The dictionary Add calls are outside the try, so a duplicate key stops the
        /// whole load.
        /// </summary>
        private void AddToDictionariesFromXml(XmlElement clEntities, XmlElement clExceptions, XmlElement clPrefixes)
        {
            _entities.Clear();
            _exceptionCalls.Clear();
            _prefixCalls.Clear();

            foreach (XmlElement eXmlEnt in clEntities)
            {
                ClEntity entity = new ClEntity();
                foreach (XmlElement eXmlEntChild in eXmlEnt.ChildNodes)
                {
                    try
                    {
                        switch (eXmlEntChild.Name)
                        {
                            case "adif":
                                entity.ClAdif = XmlConvert.ToInt32(eXmlEntChild.InnerText);
                                break;
                            case "name":
                                entity.ClName = eXmlEntChild.InnerText;
                                break;
                            case "prefix":
                                entity.ClPrefix = eXmlEntChild.InnerText;
                                break;
                            case "deleted":
                                entity.ClDeleted = XmlConvert.ToBoolean(eXmlEntChild.InnerText);
                                break;
                            case "cqz":
                                entity.ClCqz = XmlConvert.ToInt32(eXmlEntChild.InnerText);
                                break;
                            case "cont":
                                entity.ClCont = eXmlEntChild.InnerText;
                                break;
                            case "long":
                                entity.ClLong = eXmlEntChild.InnerText;
                                break;
                            case "lat":
                                entity.ClLat = eXmlEntChild.InnerText;
                                break;
                            case "start":
                                // Utc mode converts the parsed time to UTC and marks it with
                                // DateTimeKind.Utc. The comparisons in the lookups and the binary
                                // round trip rely on this.
                                entity.ClStart = XmlConvert.ToDateTime(eXmlEntChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "end":
                                entity.ClEnd = XmlConvert.ToDateTime(eXmlEntChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "whitelist":
                                entity.ClWhitelist = XmlConvert.ToBoolean(eXmlEntChild.InnerText);
                                break;
                            case "whitelist_start":
                                entity.ClWhitelistStart = XmlConvert.ToDateTime(eXmlEntChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "whitelist_end":
                                // Not kept: the tsv record has no field for it.
                                break;
                            default:
                                throw new ArgumentException("CountryListCl3.AddToDictionaries: Unexpected entity child element " + eXmlEntChild.Name + "=" + eXmlEntChild.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A null entity marks the failed record, and the break leaves the child
                        // loop so the check below skips it.
                        entity = null;
                        Logger.Log2("Exception processing entities element " + eXmlEnt.OuterXml, ex);
                        break;
                    }
                }

                if (entity != null)
                {
                    // An entity without an adif child keeps ClAdif -1, so a second such entity
                    // makes Add throw on the duplicate key.
                    _entities.Add(entity.ClAdif, entity);
                }
            }

            // Entry 0 is the "no country" row that GetDxccCountryByNumber, the maritime-mobile
            // path and both combo arrays rely on. It has open dates, so it matches any QSO date.
            // It is added after the loop, so an XML entity with adif 0 makes this Add throw.
            _entities.Add(0, new ClEntity() { ClAdif = 0, ClName = NoCountry, ClPrefix = "ZQZ" });

            foreach (XmlElement eXmlEx in clExceptions)
            {
                ClException ex = new ClException();
                foreach (XmlElement eXmlExChild in eXmlEx.ChildNodes)
                {
                    try
                    {
                        switch (eXmlExChild.Name)
                        {
                            case "call":
                                ex.ClCall = eXmlExChild.InnerText;
                                break;
                            case "entity":
                                ex.ClEntity = eXmlExChild.InnerText;
                                break;
                            case "adif":
                                ex.ClAdif = XmlConvert.ToInt32(eXmlExChild.InnerText);
                                break;
                            case "cqz":
                                ex.ClCqz = XmlConvert.ToInt32(eXmlExChild.InnerText);
                                break;
                            case "cont":
                                ex.ClCont = eXmlExChild.InnerText;
                                break;
                            case "long":
                                ex.ClLong = eXmlExChild.InnerText;
                                break;
                            case "lat":
                                ex.ClLat = eXmlExChild.InnerText;
                                break;
                            case "start":
                                ex.ClStart = XmlConvert.ToDateTime(eXmlExChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "end":
                                ex.ClEnd = XmlConvert.ToDateTime(eXmlExChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            default:
                                throw new ArgumentException("CountryListCl3.AddToDictionaries: Unexpected exception child element " + eXmlExChild.Name + "=" + eXmlExChild.InnerXml);
                        }
                    }
                    catch (Exception ex1)
                    {
                        ex = null;
                        Logger.Log2("Exception processing exceptions element " + eXmlEx.OuterXml, ex1);
                        break;
                    }
                }

                // Records whose entity text is "INVALID" are left out. The others are grouped by
                // call and keyed by PrimaryKey.
                if (ex != null && ex.ClEntity != "INVALID")
                {
                    string key = ex.PrimaryKey;
                    if (_exceptionCalls.ContainsKey(ex.ClCall))
                    {
                        _exceptionCalls[ex.ClCall].Add(key, ex);
                    }
                    else
                    {
                        // The first record for a call starts a new list with capacity 1, filled
                        // through the collection initializer.
                        _exceptionCalls.Add(ex.ClCall, new SortedList<string, ClException>(1) { { key, ex } });
                    }
                }
            }

            foreach (XmlElement eXmlPr in clPrefixes)
            {
                ClPrefix pr = new ClPrefix();
                foreach (XmlElement eXmlPrChild in eXmlPr.ChildNodes)
                {
                    try
                    {
                        switch (eXmlPrChild.Name)
                        {
                            case "call":
                                pr.ClCall = eXmlPrChild.InnerText;
                                break;
                            case "entity":
                                pr.ClEntity = eXmlPrChild.InnerText;
                                break;
                            case "adif":
                                pr.ClAdif = XmlConvert.ToInt32(eXmlPrChild.InnerText);
                                break;
                            case "cqz":
                                pr.ClCqz = XmlConvert.ToInt32(eXmlPrChild.InnerText);
                                break;
                            case "cont":
                                pr.ClCont = eXmlPrChild.InnerText;
                                break;
                            case "long":
                                pr.ClLong = eXmlPrChild.InnerText;
                                break;
                            case "lat":
                                pr.ClLat = eXmlPrChild.InnerText;
                                break;
                            case "start":
                                pr.ClStart = XmlConvert.ToDateTime(eXmlPrChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "end":
                                pr.ClEnd = XmlConvert.ToDateTime(eXmlPrChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            default:
                                throw new ArgumentException("CountryListCl3.AddToDictionaries: Unexpected prefix child element " + eXmlPrChild.Name + "=" + eXmlPrChild.InnerXml);
                        }
                    }
                    catch (Exception ex1)
                    {
                        pr = null;
                        Logger.Log2("Exception processing prefixes element " + eXmlPr.OuterXml, ex1);
                        break;
                    }
                }

                // Applies the same "INVALID" filter and grouping to prefixes, with the prefix text
                // as the outer key.
                if (pr != null && pr.ClEntity != "INVALID")
                {
                    string key = pr.PrimaryKey;
                    if (_prefixCalls.ContainsKey(pr.ClCall))
                    {
                        _prefixCalls[pr.ClCall].Add(key, pr);
                    }
                    else
                    {
                        _prefixCalls.Add(pr.ClCall, new SortedList<string, ClPrefix>(1) { { key, pr } });
                    }
                }
            }

            clExceptions = null;
            clEntities = null;
            clPrefixes = null;
        }

        /// <summary>
        /// Loading always goes through DeSerialize, so runtime lookups read the tsv file and never
        /// the XML source.
        /// </summary>
        internal override void Initialize()
        {
            DeSerialize();
        }

        /// <summary>
        /// Callsign.DecomposeCallsign gives the call used for every lookup, and through its last
        /// out parameter a suffix used only by the prefix step. A matching exception wins outright.
        /// Its country is fetched by number, not taken from its own entity text. Failure at the
        /// prefix step or the entity step gives dxcc -1 and an empty country.
        /// </summary>
        private void FindCallsign(string rawCallsign, DateTime qsoDate, out int dxcc, out string country)
        {
            string callsignSuffix;
            string callsign = Callsign.DecomposeCallsign(rawCallsign, out _, out _, out callsignSuffix);
            ClException exception = LookupException(callsign, qsoDate);
            if (exception != null)
            {
                dxcc = exception.ClAdif;
                country = NormalizeCountryCase(GetDxccCountryByNumber(dxcc));
            }
            else
            {
                ClPrefix prefix = LookupCallsign(callsign, qsoDate, callsignSuffix);
                if (prefix == null)
                {
                    dxcc = -1;
                    country = string.Empty;
                }
                else
                {
                    // The entity has its own date range, so a prefix that matched can still give
                    // -1 when its entity's range excludes the QSO date.
                    ClEntity entity = LookupEntity(prefix, qsoDate);
                    if (entity == null)
                    {
                        dxcc = -1;
                        country = string.Empty;
                    }
                    else
                    {
                        string countryRaw = entity.ClName;
                        dxcc = entity.ClAdif;
                        country = NormalizeCountryCase(countryRaw);
                    }
                }
            }
        }

        /// <summary>
        /// Loads on first use, then returns the number from FindCallsign, which is -1 when no match
        /// is found. The country comes back through the out parameter.
        /// </summary>
        public override int GetDxccCountryByCallsign(string callsign, DateTime date, out string country)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }

            FindCallsign(callsign, date, out int dxcc, out country);
            return dxcc;
        }

        /// <summary>
        /// Number 0 returns NoCountry without a table lookup. Any other number returns itself with
        /// its normalized name, or -1 and an empty string when it is missing or its name is empty.
        /// For example, 999 with no entry gives a null entity, then a null country, then -1 and "".
        /// </summary>
        public override int GetDxccCountryByNumber(int dxcc, out string country)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }

            int dxcc1;
            if (dxcc == 0)
            {
                country = NoCountry;
                dxcc1 = dxcc;
            }
            else
            {
                // A number not in the table gives -1 and an empty country.
                ClEntity entity = LookupEntity(dxcc);
                country = entity?.ClName;
                if (String.IsNullOrEmpty(country))
                {
                    country = string.Empty;
                    dxcc1 = -1;
                }
                else
                {
                    country = NormalizeCountryCase(country);
                    dxcc1 = dxcc;
                }
            }

            return dxcc1;
        }

        /// <summary>
        /// Returns the entity's ClCont, or an empty string for 0 or an unknown number. The out
        /// parameter carries the same value as the return.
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
            }
            else
            {
                ClEntity entity = LookupEntity(dxcc);
                if (entity == null)
                {
                }
                else
                {
                    continent = entity.ClCont;
                }
            }

            return continent;
        }

        /// <summary>
        /// Compares names case-insensitively through ToLower, and returns the first entity found
        /// whose name matches and whose date range holds the date. When nothing matches it returns
        /// AdifDxcc.UnknownDxcc.
        /// </summary>
        public override int GetDxccCountryByName(string country, DateTime date)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }

            int dxcc = AdifDxcc.UnknownDxcc;
            foreach (ClEntity entity in _entities.Values)
            {
                if (entity.ClName.ToLower() == country.ToLower())
                {
                    DateTime start = entity.ClStart;
                    DateTime end = entity.ClEnd;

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
        /// Reads the XML source, fills the dictionaries, backs up the existing tsv and rewrites it.
        /// It then deletes the working copy in the application folder, reloads through DeSerialize,
        /// compares counts and runs sample lookups.
        /// </summary>
        public override void Serialize()
        {
            const string xmlFileInSolution = @"D:\operator\source\repos\projects\QuavaVan\QuavaVan";

            // ChangeExtension turns "...\cty.tsv" into "...\cty.xml", and the backup path below
            // becomes "...\cty.old.tsv".
            string xmlFilePath = Path.ChangeExtension(xmlFileInSolution + @"\" + CountriesFileName, ".xml");
            string tsvFilePath = xmlFileInSolution + @"\" + CountriesFileName;
            string backupXmlFilePath = Path.ChangeExtension(tsvFilePath, ".old.tsv");

            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFilePath);
            // GetElementsByTagName searches all descendants, and [0] takes the first match, so
            // each of the three elements must exist.
            XmlElement clEntries = (XmlElement)doc.DocumentElement.GetElementsByTagName("entities")[0];
            XmlElement clExceptions = (XmlElement)doc.DocumentElement.GetElementsByTagName("exceptions")[0];
            XmlElement clPrefixes = (XmlElement)doc.DocumentElement.GetElementsByTagName("prefixes")[0];
            AddToDictionariesFromXml(clEntries, clExceptions, clPrefixes);

            if (File.Exists(tsvFilePath))
            {
                File.Copy(tsvFilePath, backupXmlFilePath, true);
            }

            using (StreamWriter sr = new StreamWriter(tsvFilePath, append: false, encoding: Encoding.UTF8))
            {
                // The header line has three fields: type 0, the UTC time of writing, and the root
                // element's date attribute, both times formatted as yyyy/MM/dd HH:mm:ss.
                string[] fields = new string[3];
                DateTime createdDate = DateTime.UtcNow;
                DateTime clubLogDate = XmlConvert.ToDateTime(doc.DocumentElement.Attributes["date"].Value, XmlDateTimeSerializationMode.Utc);
                fields[(int)HeaderRecordField.RecordType] = ((int)RecordTypeExport.Header).ToString();
                fields[(int)HeaderRecordField.CreatedDate] = string.Format("{0:yyyy/MM/dd HH:mm:ss}", createdDate);
                fields[(int)HeaderRecordField.ClubLogDate] = string.Format("{0:yyyy/MM/dd HH:mm:ss}", clubLogDate);
                sr.WriteLine(String.Join("\t", fields));

                // The write order must be kept: entities first, then for each call a type-2 line
                // naming it followed by its type-3 records, then for each prefix a type-4 line
                // followed by its type-5 records. DeSerialize closes each group when it sees the
                // next group header.
                foreach (ClEntity entity in _entities.Values)
                {
                    sr.WriteLine(entity.Serialize());
                }

                foreach (string exceptionKey in _exceptionCalls.Keys)
                {
                    SortedList<string, ClException> exceptionCalls = _exceptionCalls[exceptionKey];
                    sr.WriteLine(string.Format("{0}\t{1}", (int)RecordTypeExport.ExceptionCall, exceptionKey));
                    foreach (ClException clException in exceptionCalls.Values)
                    {
                        sr.WriteLine(clException.Serialize());
                    }
                }

                foreach (string prefixKey in _prefixCalls.Keys)
                {
                    SortedList<string, ClPrefix> prefixCalls = _prefixCalls[prefixKey];
                    sr.WriteLine(string.Format("{0}\t{1}", (int)RecordTypeExport.PrefixCall, prefixKey));
                    foreach (ClPrefix clPrefix in prefixCalls.Values)
                    {
                        sr.WriteLine(clPrefix.Serialize());
                    }
                }

                // The footer line "99" is what makes DeSerialize store the last prefix group.
                sr.WriteLine(string.Format("{0}", (int)RecordTypeExport.Footer));
            }

            // Delete The Serialized file in AppData so that DeSerialize() creates a new one
            // In the Production client
            if (File.Exists(CountriesAppPath))
            {
                File.Delete(CountriesAppPath);
            }

            // Test the Written file
            int entityCount = _entities.Count;
            // The counts are taken before DeSerialize runs, because it replaces all three
            // dictionaries.
            int exceptionCount = _exceptionCalls.Count;
            int prefixCount = _prefixCalls.Count;

            DeSerialize();

            // Debug.Assert is compiled only into debug builds, so release builds skip these
            // checks.
            Debug.Assert(_entities.Count == entityCount);
            Debug.Assert(_exceptionCalls.Count == exceptionCount);
            Debug.Assert(_prefixCalls.Count == prefixCount);

            TestLookup("G0XYZ");
            TestLookup("GM0XYZ/P");
            TestLookup("GW3/G0XYZ/MM");
            TestLookup("KD0XYZ");
            TestLookup("ZC4XYZ");
            TestLookup("4U1ITU");
            TestLookup("4U1UN");
            TestLookup("GB3BUX");
        }

        /// <summary>
        /// Copies the installed cty.tsv into the application folder when the working copy is
        /// missing. A copy failure is logged and shown, and then opening the reader still runs. The
        /// lines are read into local collections and assigned to the fields only at the end, so an
        /// exception while parsing leaves the previous tables in place.
        /// </summary>
        private void DeSerialize()
        {
            try
            {
                if (!File.Exists(CountriesAppPath))
                {
                    File.Copy(Utilities.InstallationPath + @"\" + CountriesFileName, CountriesAppPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("CountryListCl3.DeSerialize", string.Format("Unable to set up Countries from file {0} to file {1}", Utilities.InstallationPath + @"\" + CountriesFileName, CountriesAppPath), ex);
                MessageBox.Show("Unable to set up Countries" + "\r\n\r\n" + ex.Message, "Unable to Set Up Countries", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            using (StreamReader fs = new StreamReader(CountriesAppPath, Encoding.UTF8))
            {
                Dictionary<int, ClEntity> entities = new Dictionary<int, ClEntity>(CountryList.maxEntities);
                SortedList<string, ClException> exceptionCalls = new SortedList<string, ClException>(maxExceptionPerCall);
                Dictionary<string, SortedList<string, ClException>> exceptions = new Dictionary<string, SortedList<string, ClException>>(CountryList.maxExceptionCalls);
                SortedList<string, ClPrefix> prefixCalls = new SortedList<string, ClPrefix>(maxPrefixPerCall);
                Dictionary<string, SortedList<string, ClPrefix>> prefixes = new Dictionary<string, SortedList<string, ClPrefix>>(CountryList.maxPrefixCalls);

                string exceptionCall = string.Empty;
                SortedList<string, ClException> exceptionCallList = new SortedList<string, ClException>(maxExceptionPerCall);
                string prefixCall = string.Empty;
                SortedList<string, ClPrefix> prefixCallList = new SortedList<string, ClPrefix>(maxPrefixPerCall);

                string rawLine = fs.ReadLine();
                RecordTypeImport recordTypePrevious = RecordTypeImport.None;
                // Reading stops at end of file or at the first empty line, so nothing after a
                // blank line is read.
                while (!string.IsNullOrEmpty(rawLine))
                {
                    string[] fields = rawLine.Split(tab);
                    // Field 0 of every line is its record type. A non-numeric value throws
                    // FormatException and ends the load.
                    RecordTypeImport recordTypePresent = (RecordTypeImport)int.Parse(fields[(int)HeaderRecordField.RecordType]);
                    switch (recordTypePresent)
                    {
                        case RecordTypeImport.Header:
                            string serializedCreatedDate = fields[(int)HeaderRecordField.CreatedDate];
                            string serializedClubLogDate = fields[(int)HeaderRecordField.ClubLogDate];
                            break;
                        case RecordTypeImport.Entity:
                            ClEntity entity = ClEntity.DeSerialize(fields);
                            entities.Add(entity.ClAdif, entity);
                            break;
                        case RecordTypeImport.ExceptionCall:
                            // A new call header closes the previous call's list, storing it when
                            // it has entries. For example, "2 K1A", "3 …", "2 K1B" stores one K1A
                            // entry when the second header arrives and starts a fresh list.
                            if (exceptionCallList.Count > 0)
                            {
                                exceptions.Add(exceptionCall, exceptionCallList);
                                exceptionCallList = new SortedList<string, ClException>(maxExceptionPerCall);
                            }

                            // Entity records also pass through here and are ignored by the
                            // grouping, which depends only on the ExceptionCall, Exception,
                            // PrefixCall and Prefix lines.
                            exceptionCall = fields[1];

                            break;
                        case RecordTypeImport.Exception:
                            ClException clException = ClException.DeSerialize(fields);
                            exceptionCallList.Add(clException.PrimaryKey, clException);
                            break;
                        case RecordTypeImport.PrefixCall:
                            // No call header follows the last exception group, so the first prefix
                            // header stores it. The check on the previous record type confines
                            // this to the first prefix header, because only that one directly
                            // follows an Exception record.
                            if (recordTypePrevious == RecordTypeImport.Exception)
                            {
                                exceptions.Add(exceptionCall, exceptionCallList);
                                exceptionCallList = null;
                            }

                            // On the first prefix header the list is still empty, so nothing is
                            // stored and only the prefix name is recorded.
                            if (prefixCallList.Count > 0)
                            {
                                prefixes.Add(prefixCall, prefixCallList);
                                prefixCallList = new SortedList<string, ClPrefix>(maxPrefixPerCall);
                            }

                            prefixCall = fields[1];

                            break;
                        case RecordTypeImport.Prefix:
                            ClPrefix clPrefix = ClPrefix.DeSerialize(fields);
                            prefixCallList.Add(clPrefix.PrimaryKey, clPrefix);
                            break;
                        // Stores the last prefix group under the most recent prefix header's name.
                        case RecordTypeImport.Footer:
                            prefixes.Add(prefixCall, prefixCallList);
                            prefixCallList = null;
                            break;
                        // An unknown record type is logged and skipped, and reading continues with
                        // the next line.
                        default:
                            string msg = "CountryListCl3.DeSerialize: Unexpected record type: " + rawLine;
                            Logger.Log2(msg);
                            break;
                    }

                    recordTypePrevious = recordTypePresent;
                    rawLine = fs.ReadLine();
                }

                _entities = entities;
                _exceptionCalls = exceptions;
                _prefixCalls = prefixes;
            }
        }

        /// <summary>
        /// Builds once and caches the array: every entity becomes a DxccEntry with a normalized
        /// name, the rest are sorted by DxccEntry's own ordering, and entry 0 is put first. If no
        /// entity 0 exists, the first element is null.
        /// </summary>
        public override DxccEntry[] GetComboArray()
        {
            if (comboArray == null)
            {
                if (_entities.Count == 0)
                {
                    Initialize();
                }

                List<DxccEntry> list = new List<DxccEntry>(CountryList.maxEntities);
                DxccEntry noCountryEntry = null;
                foreach (ClEntity entity in _entities.Values)
                {
                    string countryRaw = entity.ClName;
                    int dxcc = entity.ClAdif;
                    DxccEntry dxccEntry = new DxccEntry(NormalizeCountryCase(countryRaw), dxcc);
                    if (dxcc == 0)
                    {
                        noCountryEntry = dxccEntry;
                    }
                    else
                    {
                        list.Add(dxccEntry);
                    }
                }

                list.Sort();
                list.Insert(0, noCountryEntry);
                comboArray = list.ToArray();
            }

            return comboArray;
        }

        /// <summary>
        /// Does the same for plain name strings: names sorted by the default string comparer, with
        /// the entry 0 name at index 0, or null at index 0 when there is no entry 0.
        /// </summary>
        public override string[] GetComboArrayNewLogSheet()
        {
            if (comboArrayNewLogSheet == null)
            {
                if (_entities.Count == 0)
                {
                    Initialize();
                }

                List<string> list = new List<string>(CountryList.maxEntities);
                string noCountryEntry = null;
                foreach (ClEntity entity in _entities.Values)
                {
                    string country = NormalizeCountryCase(entity.ClName);
                    int dxcc = entity.ClAdif;
                    if (dxcc == 0)
                    {
                        noCountryEntry = country;
                    }
                    else
                    {
                        list.Add(country);
                    }
                }

                list.Sort();
                list.Insert(0, noCountryEntry);
                comboArrayNewLogSheet = list.ToArray();
            }

            return comboArrayNewLogSheet;
        }

        /// <summary>
        /// A USA or Canada suffix is looked up as a prefix first. A maritime-mobile suffix gives a
        /// prefix with ClAdif 0, which LookupEntity maps to the open-ended "no country" entry. When
        /// neither gives a prefix, the call itself is looked up.
        /// </summary>
        private ClPrefix LookupCallsign(string callsign, DateTime qsoDate, string callsignSuffix)
        {
            ClPrefix prefix = null;
            if (Callsign.IsUsaSuffix(callsignSuffix) || Callsign.IsCanadaSuffix(callsignSuffix))
            {
                prefix = LookupCallsign(callsignSuffix, qsoDate);
            }
            else if (Callsign.IsMaritimeMobileSuffix(callsignSuffix))
            {
                prefix = new ClPrefix { ClAdif = 0 };
            }

            if (prefix == null)
            {
                prefix = LookupCallsign(callsign, qsoDate);
            }

            return prefix;
        }

        private ClPrefix LookupCallsign(string callsign, DateTime qsoDate)
        {
            ClPrefix prefix = null;

            // Shortens the uppercased call one character at a time and stops at the first date
            // match, so the longest prefix wins. For example, "GM0XYZ" tries GM0XYZ, GM0XY, GM0X,
            // GM0, GM and G in turn. An empty call skips the loop and returns null.
            for (var pfx = callsign.ToUpper(); (prefix == null) && (pfx.Length >= 1); pfx = pfx.Substring(0, pfx.Length - 1))
            {
                prefix = LookupPrefix(pfx, qsoDate);
            }

            return prefix;
        }

        /// <summary>
        /// Returns the first entry for this exact prefix whose range holds the date. The list is
        /// sorted by PrimaryKey, so among overlapping ranges the one that starts earliest wins.
        /// </summary>
        private ClPrefix LookupPrefix(string callsignPrefix, DateTime qsoDate)
        {
            ClPrefix prefix = null;
            if (_prefixCalls.TryGetValue(callsignPrefix, out SortedList<string, ClPrefix> valueList))
            {
                foreach (ClPrefix entry in valueList.Values)
                {
                    DateTime start = entry.ClStart;
                    DateTime end = entry.ClEnd;

                    if (qsoDate >= start && qsoDate <= end)
                    {
                        prefix = entry;
                        break;
                    }
                }
            }

            return prefix;
        }

        /// <summary>
        /// Finds the entity by the prefix's ClAdif and returns null when it is missing or its range
        /// excludes the QSO date.
        /// </summary>
        private ClEntity LookupEntity(ClPrefix clPrefix, DateTime qsoDate)
        {
            ClEntity entity;
            if (_entities.TryGetValue(clPrefix.ClAdif, out entity))
            {
                DateTime start = entity.ClStart;
                DateTime end = entity.ClEnd;

                if (!(qsoDate >= start && qsoDate <= end))
                {
                    entity = null;
                }
            }

            return entity;
        }

        /// <summary>
        /// Returns null when the number has no entry, since TryGetValue leaves the out value at its
        /// default.
        /// </summary>
        private ClEntity LookupEntity(int dxcc)
        {
            _entities.TryGetValue(dxcc, out ClEntity clEntity);
            return clEntity;
        }

        /// <summary>
        /// Matches the call exactly as passed, with no case change, then returns the
        /// earliest-starting exception whose range holds the date, or null.
        /// </summary>
        private ClException LookupException(string call, DateTime qsoDate)
        {
            ClException clEx = null;
            if (_exceptionCalls.TryGetValue(call, out SortedList<string, ClException> valueList))
            {
                foreach (ClException entry in valueList.Values)
                {
                    DateTime start = DateTime.MinValue;
                    DateTime end = DateTime.MaxValue;
                    start = entry.ClStart;
                    end = entry.ClEnd;

                    if (qsoDate >= start && qsoDate <= end)
                    {
                        clEx = entry;
                        break;
                    }
                }
            }

            return clEx;
        }
    }
}
