/*
 * Converts a country list between an XML source and a compact binary file, and answers callsign,
 * country-name and number lookups from three in-memory tables. The tables are entities keyed by
 * ADIF number, plus exception and prefix entries grouped by call, with each group sorted by call,
 * start date and end date. Serialize reads the XML into those tables, writes them as
 * length-prefixed records in the order header, entities, exceptions, prefixes, footer, and then
 * empties them. Each public lookup loads the binary file through Initialize when the entity table
 * is empty, walking a static buffer with a static read index while each loader peeks at the next
 * record's type. Callsign lookup tries an exact exception first, then the longest matching prefix,
 * and accepts only entries whose date range contains the given date.
 */
namespace QuavaVan
{
    using Microsoft.Win32;

    using System;
    using System.Globalization;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Processes the Club Log country list held in a binary file (cty.bin) of entities, exceptions and prefixes
    /// </summary>
    internal class CountryListCl3e : CountryList
    {
        /// <summary>
        /// Record Types
        /// </summary>
        public enum RecordTypeExport
        {
            None = -1,
            Header = 0,
            Entity = 1,
            Exception = 2,
            Prefix = 3,
            /// <summary>
            /// Written as the byte 99 in a record's type position. The read loop in DeSerialize
            /// stops as soon as a loader peeks this value, so the footer record itself is never
            /// consumed.
            /// </summary>
            Footer = 99
        }

        /// <summary>
        /// Has the same values as RecordTypeExport, because readers cast the raw type byte to this
        /// enum. A byte gives only 0 to 255, so None (-1) is never read from the file and serves
        /// only as a starting value.
        /// </summary>
        public enum RecordTypeImport
        {
            None = -1,
            Header = 0,
            Entity = 1,
            Exception = 2,
            Prefix = 3,
            Footer = 99
        }

        /// <summary>
        /// One entity with its ADIF number, name, prefix, zone, continent, coordinates and validity
        /// dates. ClStart at MinValue and ClEnd at MaxValue mean the range is open on that side,
        /// which the date checks in the lookups treat as always satisfied.
        /// </summary>
        public class ClEntity
        {
            /// <summary>
            /// These static fields only receive the out values from LoaderReadEntity before a new
            /// ClEntity is built from them. They are shared by every instance and hold whatever the
            /// last record read left in them.
            /// </summary>
            private static int adif;
            private static int cqz;
            private static DateTime start;
            private static DateTime end;
            private static DateTime whitelistStart;
            private static bool deleted;
            private static bool whitelist;
            private static string name;
            private static string prefix;
            private static string cont;
            private static float @long;
            private static float lat;

            public int ClAdif { get; set; } = -1;

            public string ClName { get; set; } = string.Empty;

            public string ClPrefix { get; set; } = string.Empty;

            public bool ClDeleted { get; set; } = false;

            public int ClCqz { get; set; } = -1;

            public string ClCont { get; set; } = string.Empty;

            public float ClLong { get; set; } = 0.0f;

            public float ClLat { get; set; } = 0.0f;

            public DateTime ClStart { get; set; } = DateTime.MinValue;

            public DateTime ClEnd { get; set; } = DateTime.MaxValue;

            public bool ClWhitelist { get; set; } = false;

            public DateTime ClWhitelistStart { get; set; } = DateTime.MinValue;

            public DateTime ClWhitelistEnd { get; set; } = DateTime.MaxValue;

            /// <summary>
            /// The field order must match the case indexes 0 to 11 in LoaderReadEntity, because the
            /// reader picks fields by position. An open start or end date becomes a zero-length
            /// field, which the reader sees as length byte 1 and so keeps its default. This saves 8
            /// bytes per open date.
            /// </summary>
            public byte[][] Serialize()
            {
                return new[]
                {
                    BitConverter.GetBytes(this.ClAdif),
                    this.ClStart == DateTime.MinValue ? new byte[0] : BitConverter.GetBytes(this.ClStart.ToBinary()),
                    this.ClEnd == DateTime.MaxValue ? new byte[0] : BitConverter.GetBytes(this.ClEnd.ToBinary()),
                    Encoding.ASCII.GetBytes(this.ClName),
                    Encoding.ASCII.GetBytes(this.ClPrefix),
                    BitConverter.GetBytes(this.ClDeleted),
                    BitConverter.GetBytes(this.ClCqz),
                    Encoding.ASCII.GetBytes(this.ClCont),
                    BitConverter.GetBytes(this.ClLong),
                    BitConverter.GetBytes(this.ClLat),
                    BitConverter.GetBytes(this.ClWhitelist),
                    this.ClWhitelistStart == DateTime.MinValue ? new byte[0] : BitConverter.GetBytes(this.ClWhitelistStart.ToBinary())
                };
            }

            /// <summary>
            /// Reads the record at the current fileIndex, leaves fileIndex on the following record
            /// and reports that record's type through nextRecordType. Callers must therefore
            /// already know that the record at fileIndex is an entity.
            /// </summary>
            public static ClEntity DeSerialize(out RecordTypeImport nextRecordType)
            {
                LoaderReadEntity(out adif, out start, out end, out name, out prefix, out deleted, out cqz, out cont, out @long, out lat, out whitelist, out whitelistStart, out nextRecordType);

                ClEntity e = new ClEntity
                {
                    ClAdif = adif,
                    ClStart = start,
                    ClEnd = end,
                    ClName = name,
                    ClPrefix = prefix,
                    ClDeleted = deleted,
                    ClCqz = cqz,
                    ClCont = cont,
                    ClLong = @long,
                    ClLat = lat,
                    ClWhitelist = whitelist,
                    ClWhitelistStart = whitelistStart
                };

                return e;
            }
        }

        /// <summary>
        /// An override for one exact callsign, carrying its own ADIF number, zone, continent,
        /// coordinates and date range. ClEntity here is text, and the XML loader compares it with
        /// "INVALID" to drop entries.
        /// </summary>
        public class ClException
        {
            public string ClCall { get; set; } = string.Empty;

            public string ClEntity { get; set; } = string.Empty;           

            public int ClAdif { get; set; } = -1;

            public int ClCqz { get; set; } = -1;

            public string ClCont { get; set; } = string.Empty;

            public float ClLong { get; set; } = 0.0f;

            public float ClLat { get; set; } = 0.0f;

            public DateTime ClStart { get; set; } = DateTime.MinValue;

            public DateTime ClEnd { get; set; } = DateTime.MaxValue;

            /// <summary>
            /// Sorts the entries of one call by start and then end date, because the call prefix is
            /// the same within a group and both dates are fixed-width digits. For example, call
            /// K1ABC with open dates gives K1ABC0001010100000099991231235959.
            /// </summary>
            public string PrimaryKey => string.Format("{0}{1:yyyyMMddHHmmss}{2:yyyyMMddHHmmss}", this.ClCall, this.ClStart, this.ClEnd);

            /// <summary>
            /// These are scratch out targets for LoaderReadException. They are protected and static
            /// so that ClPrefix.DeSerialize can fill and read the same fields.
            /// </summary>
            protected static string call;
            protected static string entity;
            protected static string cont;
            protected static DateTime start;
            protected static DateTime end;
            protected static int adif;
            protected static int cqz;
            protected static float @long;
            protected static float lat;

            /// <summary>
            /// The field order must match the case indexes 0 to 8 in LoaderReadException. ClPrefix
            /// inherits this method, so prefix records have the same layout as exception records
            /// and differ only in the record type byte.
            /// </summary>
            public byte[][] Serialize()
            {
                return new[]
                {
                    Encoding.ASCII.GetBytes(this.ClCall),
                    this.ClStart == DateTime.MinValue ? new byte[0] : BitConverter.GetBytes(this.ClStart.ToBinary()),
                    this.ClEnd == DateTime.MaxValue ? new byte[0] : BitConverter.GetBytes(this.ClEnd.ToBinary()),
                    Encoding.ASCII.GetBytes(this.ClEntity),
                    BitConverter.GetBytes(this.ClAdif),
                    BitConverter.GetBytes(this.ClCqz),
                    Encoding.ASCII.GetBytes(this.ClCont),
                    BitConverter.GetBytes(this.ClLong),
                    BitConverter.GetBytes(this.ClLat)
                };
            }

            /// <summary>
            /// Consumes one exception record at the current fileIndex and reports the type of the
            /// record that follows it.
            /// </summary>
            public static ClException DeSerialize(out RecordTypeImport nextRecordType)
            {
                CountryListCl3e.LoaderReadException(out call, out start, out end, out entity, out adif, out cqz, out cont, out @long, out lat, out nextRecordType);

                ClException e = new ClException
                {
                    ClCall = call,
                    ClStart = start,
                    ClEnd = end,
                    ClEntity = entity,
                    ClAdif = adif,
                    ClCqz = cqz,
                    ClCont = cont,
                    ClLong = @long,
                    ClLat = lat
                };

                return e;
            }
        }

        /// <summary>
        /// Has exactly the fields of ClException. It goes into the prefix table and is matched
        /// against leading parts of a callsign rather than the whole call.
        /// </summary>
        public class ClPrefix : ClException
        {
            /// <summary>
            /// Declared with new so that it hides the base method and returns a ClPrefix. It reads
            /// into the base class's static scratch fields.
            /// </summary>
            public new static ClPrefix DeSerialize(out RecordTypeImport nextRecordType)
            {
                CountryListCl3e.LoaderReadException(out CountryListCl3e.ClException.call, out CountryListCl3e.ClException.start, out CountryListCl3e.ClException.end, out CountryListCl3e.ClException.entity, out CountryListCl3e.ClException.adif, out CountryListCl3e.ClException.cqz, out CountryListCl3e.ClException.cont, out CountryListCl3e.ClException.@long, out CountryListCl3e.ClException.lat, out nextRecordType);

                ClPrefix e = new ClPrefix
                {
                    ClCall = CountryListCl3e.ClException.call.ToString(),
                    ClStart = CountryListCl3e.ClException.start,
                    ClEnd = CountryListCl3e.ClException.end,
                    ClEntity = CountryListCl3e.ClException.entity.ToString(),
                    ClAdif = CountryListCl3e.ClException.adif,
                    ClCqz = CountryListCl3e.ClException.cqz,
                    ClCont = CountryListCl3e.ClException.cont.ToString(),
                    ClLong = CountryListCl3e.ClException.@long,
                    ClLat = CountryListCl3e.ClException.lat
                };

                return e;
            }
        }

        /// <summary>
        /// Keyed by ClAdif. Dictionary.Add throws on a second entity with the same number, both
        /// when loading from XML and when loading from the binary file.
        /// </summary>
        private readonly Dictionary<int, ClEntity> _entities = new Dictionary<int, ClEntity>(maxEntities);

        /// <summary>
        /// Maps a call to all its exceptions. Each SortedList is keyed by PrimaryKey, so
        /// LookupException meets the earliest start date first.
        /// </summary>
        private readonly Dictionary<string, SortedList<string, ClException>> _exceptionCalls = new Dictionary<string, SortedList<string, ClException>>(maxExceptionCalls);
        
        /// <summary>
        /// Maps a prefix string to its dated entries, sorted the same way as the exception groups.
        /// </summary>
        private readonly Dictionary<string, SortedList<string, ClPrefix>> _prefixCalls = new Dictionary<string, SortedList<string, ClPrefix>>(maxPrefixCalls);

        public override string CountriesAppPath
        {
            get
            {
                // Built once on first use and kept in a static field, so every instance shares the
                // same path.
                if (_countriesAppPath is null)
                {
                    _countriesAppPath = Utilities.ProductNameAppPath + "\\" + CountriesFileName;
                }

                return _countriesAppPath;
            }
        }

        private const string CountriesFileName = "cty.bin";

        /// <summary>
        /// Static cache behind CountriesAppPath. A null value means the path has not been built
        /// yet.
        /// </summary>
        private static string _countriesAppPath;

        /// <summary>
        /// Holds the whole binary file between LoaderOpen and LoaderClose. Every loader reads from
        /// it.
        /// </summary>
        private static byte[] rBuff;

        /// <summary>
        /// Read position in rBuff. Each loader advances it past one record. Only LoaderClose sets
        /// it back to 0, so every load must end with LoaderClose for the next load to start at the
        /// first byte.
        /// </summary>
        private static int fileIndex;

        /// <summary>
        /// Static cache for GetComboArray, shared by all instances and built on the first call.
        /// </summary>
        private static DxccEntry[] comboArray;

        /// <summary>
        /// Static cache for GetComboArrayNewLogSheet, built on the first call.
        /// </summary>
        private static string[] comboArrayNewLogSheet;

        /// <summary>
        /// Initializes a new instance of the CountryListCl3e class.
        /// </summary>
        internal CountryListCl3e()
        {
        }      

        /// <summary>
        /// Removes the local copy of the binary file, if there is one. DeSerialize then copies the
        /// installed file back on the next load.
        /// </summary>
        public override void DeleteCountriesFile()
        {
            // delete downloaded file if it exists
            FileInfo f = new FileInfo(this.CountriesAppPath);
            if (f.Exists)
            {
                // remove read-only attribute if it exists
                if ((f.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // This XOR only runs when the read-only bit is set, so it always clears the
                    // bit. Without this step, FileInfo.Delete would fail on a read-only file.
                    f.Attributes ^= FileAttributes.ReadOnly;
                }

                f.Delete();
            }
        }

        /// <summary>
        /// Empties all three tables and refills them from the children of the entities, exceptions
        /// and prefixes elements. Each child is one entry, and its child element names select the
        /// field being set.
        /// </summary>
        private void AddToDictionariesFromXml(XmlElement clEntities, XmlElement clExceptions, XmlElement clPrefixes)
        {
            this._entities.Clear();
            this._exceptionCalls.Clear();
            this._prefixCalls.Clear();

            foreach (XmlElement entityElement in clEntities)
            {
                var entity = new ClEntity();
                // Fields with no matching element keep the class defaults: ADIF -1, an open date
                // range and empty text.
                foreach (XmlElement entityChildElement in entityElement.ChildNodes)
                {
                    try
                    {
                        // An unknown element name throws on purpose, so the catch below drops the
                        // whole entity just as it does when a value fails to parse.
                        switch (entityChildElement.Name)
                        {
                            case "adif":
                                entity.ClAdif = XmlConvert.ToInt32(entityChildElement.InnerText);
                                break;
                            case "name":
                                entity.ClName = entityChildElement.InnerText;
                                break;
                            case "prefix":
                                entity.ClPrefix = entityChildElement.InnerText;
                                break;
                            case "deleted":
                                entity.ClDeleted = XmlConvert.ToBoolean(entityChildElement.InnerText);
                                break;
                            case "cqz":
                                entity.ClCqz = XmlConvert.ToInt32(entityChildElement.InnerText);
                                break;
                            case "cont":
                                entity.ClCont = entityChildElement.InnerText;
                                break;
                            case "long":
                                entity.ClLong = XmlConvert.ToSingle(entityChildElement.InnerText);
                                break;
                            case "lat":
                                entity.ClLat = XmlConvert.ToSingle(entityChildElement.InnerText);
                                break;
                            case "start":
                                // Parsing in Utc mode keeps these dates comparable with the other
                                // dates converted the same way in this class.
                                entity.ClStart = XmlConvert.ToDateTime(entityChildElement.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "end":
                                entity.ClEnd = XmlConvert.ToDateTime(entityChildElement.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "whitelist":
                                entity.ClWhitelist = XmlConvert.ToBoolean(entityChildElement.InnerText);
                                break;
                            case "whitelist_start":
                                entity.ClWhitelistStart = XmlConvert.ToDateTime(entityChildElement.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "whitelist_end":
                                entity.ClWhitelistEnd = XmlConvert.ToDateTime(entityChildElement.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            default:
                                throw new ArgumentException("CountryListCl3e.AddToDictionaries: Unexpected entity child element " + entityChildElement.Name + "=" + entityChildElement.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Setting entity to null drops the whole entry, not just the bad field.
                        // The break skips its remaining children, and the entry is logged with its
                        // XML.
                        entity = null;
                        Logger.Log2("Exception processing entities element " + entityElement.OuterXml, ex);
                        break;
                    }
                }
                if (entity != null)
                {
                    // Any duplicate ADIF throws here, outside the try. This includes an entity
                    // with ADIF 0, because the fixed entry added just after this loop also uses
                    // key 0.
                    this._entities.Add(entity.ClAdif, entity);
                }
            }

            //  all countries with ADIF 0 -- but should not happen
            this._entities.Add(0, new ClEntity { ClAdif = 0, ClName = NoCountry, ClPrefix = "ZQZ" });

            // Uses the same per-field parsing as the entities loop. A failing field also discards
            // the whole exception.
            foreach (XmlElement exceptionElement in clExceptions)
            {
                var exception = new ClException();
                foreach (XmlElement exceptionChildElement in exceptionElement.ChildNodes)
                {
                    try
                    {
                        switch (exceptionChildElement.Name)
                        {
                            case "call":
                                exception.ClCall = exceptionChildElement.InnerText;
                                break;
                            case "entity":
                                exception.ClEntity = exceptionChildElement.InnerText;
                                break;
                            case "adif":
                                exception.ClAdif = XmlConvert.ToInt32(exceptionChildElement.InnerText);
                                break;
                            case "cqz":
                                exception.ClCqz = XmlConvert.ToInt32(exceptionChildElement.InnerText);
                                break;
                            case "cont":
                                exception.ClCont = exceptionChildElement.InnerText;
                                break;
                            case "long":
                                exception.ClLong = XmlConvert.ToSingle(exceptionChildElement.InnerText);
                                break;
                            case "lat":
                                exception.ClLat = XmlConvert.ToSingle(exceptionChildElement.InnerText);
                                break;
                            case "start":
                                exception.ClStart = XmlConvert.ToDateTime(exceptionChildElement.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "end":
                                exception.ClEnd = XmlConvert.ToDateTime(exceptionChildElement.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            default:
                                throw new ArgumentException("CountryListCl3e.AddToDictionaries: Unexpected exception child element " + exceptionChildElement.Name + "=" + exceptionChildElement.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Discards the exception, logs its XML and stops reading its remaining
                        // children.
                        exception = null;
                        Logger.Log2("Exception processing exceptions element " + exceptionElement.OuterXml, ex);
                        break;
                    }
                }
                if (exception != null)
                {
                    // do not add exceptions that are marked invalid
                    if (exception.ClEntity != "INVALID")
                    {
                        // add to iteration dictionary (for expiration date checking)
                        var primaryKey = exception.PrimaryKey;
                        // Groups exceptions by call. SortedList.Add throws if the same call
                        // repeats with the same start and end dates, because PrimaryKey would then
                        // collide, and this throw is not caught here.
                        if (this._exceptionCalls.ContainsKey(exception.ClCall))
                        {
                            this._exceptionCalls[exception.ClCall].Add(primaryKey, exception);
                        }
                        else
                        {
                            // A new group starts with room for one entry, because most calls have
                            // a single exception.
                            this._exceptionCalls.Add(exception.ClCall, new SortedList<string, ClException>(1) { { primaryKey, exception } });
                        }
                    }
                }
            }

            // Uses the same per-field parsing as the exceptions loop. A prefix with ClEntity
            // "INVALID" is skipped below.
            foreach (XmlElement prefixElement in clPrefixes)
            {
                var prefix = new ClPrefix();
                foreach (XmlElement prefixChildElement in prefixElement.ChildNodes)
                {
                    try
                    {
                        switch (prefixChildElement.Name)
                        {
                            case "call":
                                prefix.ClCall = prefixChildElement.InnerText;
                                break;
                            case "entity":
                                prefix.ClEntity = prefixChildElement.InnerText;
                                break;
                            case "adif":
                                prefix.ClAdif = XmlConvert.ToInt32(prefixChildElement.InnerText);
                                break;
                            case "cqz":
                                prefix.ClCqz = XmlConvert.ToInt32(prefixChildElement.InnerText);
                                break;
                            case "cont":
                                prefix.ClCont = prefixChildElement.InnerText;
                                break;
                            case "long":
                                prefix.ClLong = XmlConvert.ToSingle(prefixChildElement.InnerText);
                                break;
                            case "lat":
                                prefix.ClLat = XmlConvert.ToSingle(prefixChildElement.InnerText);
                                break;
                            case "start":
                                prefix.ClStart = XmlConvert.ToDateTime(prefixChildElement.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "end":
                                prefix.ClEnd = XmlConvert.ToDateTime(prefixChildElement.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            default:
                                throw new ArgumentException("CountryListCl3e.AddToDictionaries: Unexpected prefix child element " + prefixChildElement.Name + "=" + prefixChildElement.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        prefix = null;
                        Logger.Log2("Exception processing prefixes element " + prefixElement.OuterXml, ex);
                        break;
                    }
                }
                if (prefix != null)
                {
                    // do not add prefixes that are marked invalid
                    if (prefix.ClEntity != "INVALID")
                    {
                        // add to iteration dictionary (for expiration date checking)
                        var primaryKey = prefix.PrimaryKey;
                        // Groups entries under their prefix string. As with exceptions, a repeated
                        // prefix with identical dates throws on Add.
                        if (this._prefixCalls.ContainsKey(prefix.ClCall))
                        {
                            this._prefixCalls[prefix.ClCall].Add(primaryKey, prefix);
                        }
                        else
                        {
                            this._prefixCalls.Add(prefix.ClCall, new SortedList<string, ClPrefix>(1) { { primaryKey, prefix } });
                        }
                    }
                }
            }

            clExceptions = null;
            clEntities = null;
            clPrefixes = null;
        }

        /// <summary>
        /// Initialize lists of entities, exceptions and prefixes
        /// </summary>
        internal override void Initialize()
        {
            // DeSerialize adds to the tables with Dictionary.Add and never clears them, so this
            // must only run while the tables are empty. The public lookups ensure this by checking
            // the entity count first.
            this.DeSerialize();
        }

        /// <summary>
        /// Look up the DXCC for a callsign on a particular date
        /// </summary>
        /// <param name="rawCallsign">callsign to search</param>
        /// <param name="qsoDate">date of interest</param>
        /// <param name="dxcc">returns the DXCC list value for the country</param>
        /// <param name="country">returns the country name as it appears in the DXCC list</param>
        private void FindCallsign(string rawCallsign, DateTime qsoDate, out int dxcc, out string country)
        {
            // get base callsign
            string suffix;
            string stateSuffix;
            string prefix;
            // The returned base callsign is the key for both the exception and prefix lookups.
            // stateSuffix selects the suffix rules in LookupCallsign.
            var callsign = Callsign.DecomposeCallsign(rawCallsign, out prefix, out suffix, out stateSuffix);

            // if exception is found, it has priority over prefix
            ClException exception = this.LookupException(callsign, qsoDate);
            // An exception that is valid on qsoDate wins over any prefix match, even when a prefix
            // would also match the callsign.
            if (exception != null)
            {
                dxcc = exception.ClAdif;
                // The country name is looked up by the exception's ADIF number, not taken from the
                // exception's own entity text.
                country = NormalizeCountryCase(GetDxccCountryByNumber(dxcc));
            }
            else
            {
                // Tries the suffix rules and then the longest leading part of the callsign that is
                // valid on qsoDate.
                ClPrefix prefixEntry = this.LookupCallsign(callsign, qsoDate, stateSuffix);
                if (prefixEntry != null)
                {
                    // The prefix's ADIF number must also name an entity whose own range contains
                    // qsoDate. Otherwise the result is -1 and an empty country, the same as when
                    // no prefix is found.
                    var prefEntity = this.LookupEntity(prefixEntry, qsoDate);
                    if (prefEntity != null)
                    {
                        var foundCountry = prefEntity.ClName;
                        var foundDxcc = prefEntity.ClAdif;
                        dxcc = foundDxcc;
                        country = NormalizeCountryCase(foundCountry);
                    }
                    else
                    {
                        dxcc = -1;
                        country = string.Empty;
                    }
                }
                else
                {
                    dxcc = -1;
                    country = string.Empty;
                }
            }
        }

        /// <summary>
        /// Get the DXCC Number for a callsign
        /// </summary>
        /// <param name="callsign">callsign</param>
        /// <param name="date">date of interest</param>
        /// <returns>the DXCC number for the entity</returns>
        public override int GetDxccCountryByCallsign(string callsign, DateTime date, out string country)
        {
            // Loads the binary file on first use. An empty entity table is the only sign checked,
            // so a file with no entity records would be re-read on every call.
            if (this._entities.Count == 0)
            {
                this.Initialize();
            }

            int dxcc;
            this.FindCallsign(callsign, date, out dxcc, out country);
            return dxcc;
        }

        /// <summary>
        /// Get the country name for a DXCC number
        /// </summary>
        /// <param name="dxcc">DXCC number</param>
        /// <param name="country">returns the country name</param>
        /// <returns>the DXCC number</returns>
        public override int GetDxccCountryByNumber(int dxcc, out string country)
        {
            // Loads on first use, in the same way as the other public lookups.
            if (this._entities.Count == 0)
            {
                this.Initialize();
            }

            int result;
            // 0 is answered with NoCountry without touching the entity list. Any other number
            // missing from the list gives -1 and an empty country.
            if (dxcc == 0)
            {
                country = NoCountry;
                result = dxcc;
            }
            else
            {
                ClEntity entity = this.LookupEntity(dxcc);
                // Handles both a missing entity and an entity without a name by turning them into
                // an empty string before case normalization. For example, a number that is in the
                // table returns itself together with its normalized name.
                country = entity?.ClName;
                if (string.IsNullOrEmpty(country))
                {
                    country = string.Empty;
                }

                country = NormalizeCountryCase(country);
                result = (entity == null) ? -1 : dxcc;
            }

            return result;
        }

        /// <summary>
        /// Get the continent for a DXCC number
        /// </summary>
        /// <param name="dxcc">DXCC number</param>
        /// <param name="continent">returns the continent abbreviation</param>
        /// <returns>the continent abbreviation</returns>
        public override string GetDxccContinentByNumber(int dxcc, out string continent)
        {
            // Loads on first use, as the other lookups do.
            if (this._entities.Count == 0)
            {
                this.Initialize();
            }

            continent = string.Empty;
            // ADIF 0 and any number missing from the table both leave the result empty. The same
            // value is returned and also passed out through continent.
            if (dxcc != 0)
            {
                this._entities.TryGetValue(dxcc, out ClEntity entity);
                if (entity != null)
                {
                    continent = entity.ClCont;
                }
            }

            return continent;
        }

        /// <summary>
        /// Get the DXCC Number for a country name valid on a date
        /// </summary>
        /// <param name="country">country name</param>
        /// <param name="date">date of interest</param>
        /// <returns>the DXCC number for the entity</returns>
        public override int GetDxccCountryByName(string country, DateTime date)
        {
            if (this._entities.Count == 0)
            {
                this.Initialize();
            }

            // Stays at AdifDxcc.UnknownDxcc when no entity matches both the name and the date.
            int dxcc = AdifDxcc.UnknownDxcc;
            foreach (ClEntity entity in this._entities.Values)
            {
                // Compares names case-insensitively by lowering both sides, and walks every entity
                // because the table is keyed by number, not by name.
                if (entity.ClName.ToLower() == country.ToLower())
                {
                    var s = entity.ClStart;
                    var e = entity.ClEnd;
                    // The date bounds are inclusive. The first entity, in dictionary order, whose
                    // range contains the date wins, so the number chosen depends on the date when
                    // several entities share a name.
                    if (date >= s && date <= e)
                    {
                        dxcc = entity.ClAdif;
                        break;
                    }
                }
            }

            return dxcc;
        }

        /// <summary>
        /// Creates a binary record from an array of fields.
        /// The record holds its total length, the record type and the field count,
        /// followed by each field preceded by its length plus one.
        /// </summary>
        /// <param name="recordType">Record Type</param>
        /// <param name="fields">Field data</param>
        /// <returns>Record bytes</returns>
        private byte[] CreateRecord(RecordTypeExport recordType, string[] fields)
        {
            // Byte 0 is a placeholder for the total length, byte 1 is the type and byte 2 is the
            // field count. For example, the footer has no fields and becomes the three bytes 3,
            // 99, 0.
            var tl = new List<byte>(maxExceptionPerCall) { 0, (byte)recordType, (byte)fields.Length };
            foreach (var f in fields)
            {
                var ba = Encoding.ASCII.GetBytes(f);
                // Each field's length byte counts itself, so readers skip a field by adding this
                // value to their index and read its data as this value minus 1 bytes.
                tl.Add((byte)(ba.Length + 1));
                tl.AddRange(ba);
            }

            // The whole record must fit a one-byte length. This check also covers single fields,
            // because any field over 254 bytes pushes the total past 255 before its own length
            // byte could wrap.
            if (tl.Count > 255)
            {
                throw new ApplicationException(string.Format("CreateRecord: Record too long: {0} bytes", tl.Count));
            }

            // The real total is written only after all fields are added. For example, a header
            // with two 8-byte dates is 3 + 9 + 9 = 21 bytes.
            tl[0] = (byte)tl.Count;
            return tl.ToArray();
        }

        /// <summary>
        /// Same layout as the string overload, but the fields are already-encoded byte arrays, as
        /// produced by the entity and exception Serialize methods.
        /// </summary>
        private byte[] CreateRecord(RecordTypeExport recordType, byte[][] fields)
        {
            var tl = new List<byte>(maxExceptionPerCall) { 0, (byte)recordType, (byte)fields.Length };
            foreach (var f in fields)
            {
                tl.Add((byte)(f.Length + 1));
                tl.AddRange(f);
            }

            if (tl.Count > 255)
            {
                throw new ApplicationException(string.Format("CreateRecord: Record too long: {0} bytes", tl.Count));
            }

            tl[0] = (byte)tl.Count;
            return tl.ToArray();
        }

        /// <summary>
        /// Builds the binary file from the XML and backs up the previous binary first. It then
        /// removes the local copy and empties the tables so that the next lookup reloads from a
        /// binary file.
        /// </summary>
        public override void Serialize()
        {
            // Both the source XML and the output binary are in this fixed folder, which is
            // separate from CountriesAppPath.
            string filepath = @"D:\user\source\repos\projects\QuavaVan\QuavaVan";
            // The XML source has the binary file's name with an .xml extension, in the same
            // folder.
            string xmlPath = Path.ChangeExtension(Path.Combine(filepath, CountriesFileName), ".xml");
            string appPath = Path.Combine(filepath, CountriesFileName);
            // The backup has the same name with an .old.bin extension. File.Copy overwrites any
            // earlier backup.
            string oldAppPath = Path.ChangeExtension(appPath, ".old.bin");

            XmlDocument xdoc = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external DTDs or entities while
            // loading.
            xdoc.XmlResolver = null;
            xdoc.Load(xmlPath);
            // Uses the first element with each tag name anywhere under the root.
            XmlElement xClEntities = (XmlElement)xdoc.DocumentElement.GetElementsByTagName("entities")[0];
            XmlElement xClExceptions = (XmlElement)xdoc.DocumentElement.GetElementsByTagName("exceptions")[0];
            XmlElement xClPrefixes = (XmlElement)xdoc.DocumentElement.GetElementsByTagName("prefixes")[0];

            AddToDictionariesFromXml(xClEntities, xClExceptions, xClPrefixes);

            // Only a non-empty existing file is backed up, so an empty file never replaces an
            // earlier good backup.
            if (File.Exists(appPath) && new FileInfo(appPath).Length > 0)
            {
                File.Copy(appPath, oldAppPath, true);
            }

            // FileMode.Create truncates any existing file. FileShare.None keeps other readers out
            // until the footer has been written.
            using (var fs = new FileStream(appPath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                DateTime now = DateTime.UtcNow;
                // The root element's date attribute becomes the second header date, next to the
                // time of this write.
                var createdDate = XmlConvert.ToDateTime(xdoc.DocumentElement.Attributes["date"].Value, XmlDateTimeSerializationMode.Utc);

                var headerFields = new[] { BitConverter.GetBytes(now.ToBinary()), BitConverter.GetBytes(createdDate.ToBinary()) };
                var ssHeader = CreateRecord(RecordTypeExport.Header, headerFields);
                fs.Write(ssHeader, 0, ssHeader.Length);

                // Entities come before exceptions, and exceptions before prefixes. Within each
                // call, records follow SortedList order, so all records of one call are adjacent,
                // which DeSerialize needs in order to rebuild its groups.
                foreach (var e in this._entities.Values)
                {
                    var entFields = e.Serialize();
                    var ssEntities = CreateRecord(RecordTypeExport.Entity, entFields);
                    fs.Write(ssEntities, 0, ssEntities.Length);
                }

                foreach (var key1 in this._exceptionCalls.Keys)
                {
                    var exceptions = this._exceptionCalls[key1];
                    foreach (var exception in exceptions.Values)
                    {
                        var exFields = exception.Serialize();
                        var ssException = CreateRecord(RecordTypeExport.Exception, exFields);
                        fs.Write(ssException, 0, ssException.Length);
                    }
                }

                foreach (var key1 in this._prefixCalls.Keys)
                {
                    var prefixCalls = this._prefixCalls[key1];
                    foreach (var prefix in prefixCalls.Values)
                    {
                        var exFields = prefix.Serialize();
                        var ssException = CreateRecord(RecordTypeExport.Prefix, exFields);
                        fs.Write(ssException, 0, ssException.Length);
                    }
                }

                // The footer has no fields, so it is the three bytes 3, 99, 0, which end the read
                // loop in DeSerialize.
                var footer = new string[0];
                var ssFooter = CreateRecord(RecordTypeExport.Footer, footer);
                fs.Write(ssFooter, 0, ssFooter.Length);
            }

            // Removes the local copy so that the next DeSerialize copies the installed file to
            // CountriesAppPath again.
            if (File.Exists(this.CountriesAppPath))
            {
                File.Delete(this.CountriesAppPath);
            }

            // be sure no partial data
            this._entities.Clear();
            // With the entity table empty, the next lookup's count check calls Initialize, which
            // reloads the tables from a binary file.
            this._prefixCalls.Clear();
            this._exceptionCalls.Clear();
        }

        /// <summary>
        /// Reads the whole file into rBuff and returns its size. FileInfo.Length throws for a
        /// missing file before any read takes place.
        /// </summary>
        private static int LoaderOpen(string path)
        {
            var fi = new FileInfo(path);
            int fileSize = (int)fi.Length;

            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                rBuff = new byte[fileSize];

                // Read the source file into a byte array.
                var bytesRead = fs.Read(rBuff, 0, fileSize);
            }

            // The returned size comes from FileInfo, not from the number of bytes actually read.
            return fileSize;
        }
        private enum HeaderRecordField
        {
            RecordType = 0,
            CreatedDate = 1,
            ClubLogDate = 2,
            Count = 3
        }

        /// <summary>
        /// Drops the buffer and sets the read index back to 0, so the next LoaderOpen and header
        /// read start at the first byte.
        /// </summary>
        public static int LoaderClose()
        {
            fileIndex = 0;
            rBuff = null;
            return 0;
        }

        /// <summary>
        /// Reads the header record at fileIndex. It yields the file's write time and the source
        /// list's date, each left at MinValue when its field is empty. It returns the raw type
        /// byte.
        /// </summary>
        private static int LoaderReadHeader(out DateTime createdDate, out DateTime clubLogDate, out RecordTypeImport nextRecordType)
        {
            // The record length is read only to step past it. Each field is skipped by its own
            // length byte instead.
            var length = rBuff[fileIndex++];
            var type = rBuff[fileIndex++];
            var field = rBuff[fileIndex++];

            createdDate = DateTime.MinValue;
            clubLogDate = DateTime.MinValue;

            // Fields are taken by position. Fields beyond the known ones are skipped by their
            // length, and fields that are absent leave their defaults.
            for (var i = 0; i < field; i++)
            {
                var l = rBuff[fileIndex];
                switch (i)
                {
                    case 0:
                        // A date field holds 8 bytes, so its length byte is 9. An empty field has
                        // length byte 1, so any value over 8 means a date is present.
                        if (l > 8)
                        {
                            createdDate = DateTime.FromBinary(BitConverter.ToInt64(rBuff, fileIndex + 1));
                        }
                        break;
                    case 1:
                        if (l > 8)
                        {
                            clubLogDate = DateTime.FromBinary(BitConverter.ToInt64(rBuff, fileIndex + 1));
                        }
                        break;
                }

                // Adding the length byte, which counts itself, moves fileIndex to the next field's
                // length byte.
                fileIndex += l;
            }

            // fileIndex now points at the next record's length byte, so +1 peeks at its type
            // without consuming it.
            nextRecordType = (RecordTypeImport)rBuff[fileIndex + 1];
            return type;
        }

        /// <summary>
        /// Decodes one entity record field by field, using the order written by ClEntity.Serialize.
        /// </summary>
        private static int LoaderReadEntity(out int adif, out DateTime start, out DateTime end, out string name, out string prefix, out bool deleted, out int cqz, out string cont, out float _long, out float lat, out bool whitelist, out DateTime whitelistStart, out RecordTypeImport nextRecordType)
        {
            var length = rBuff[fileIndex++];
            var type = rBuff[fileIndex++];
            var field = rBuff[fileIndex++];

            // These defaults apply to any field the record omits. A dropped date keeps the range
            // open on that side.
            adif = -1;
            start = DateTime.MinValue;
            end = DateTime.MaxValue;
            name = null;
            prefix = null;
            deleted = false;
            cont = null;
            cqz = -1;
            whitelist = false;
            _long = 1;
            lat = 1;
            whitelistStart = DateTime.MinValue;

            // The switch has no default, so extra trailing fields are stepped over by their length
            // without being read.
            for (var i = 0; i < field; i++)
            {
                var l = rBuff[fileIndex];
                switch (i)
                {
                    case 0:
                        adif = BitConverter.ToInt32(rBuff, fileIndex + 1);
                        break;
                    case 1:
                        if (l > 8)
                        {
                            start = DateTime.FromBinary(BitConverter.ToInt64(rBuff, fileIndex + 1));
                        }
                        break;
                    case 2:
                        if (l > 8)
                        {
                            end = DateTime.FromBinary(BitConverter.ToInt64(rBuff, fileIndex + 1));
                        }
                        break;
                    case 3:
                        // Text fields are ASCII. The length byte counts itself, so the text is l -
                        // 1 bytes starting just after it. An empty name has l = 1 and gives an
                        // empty string.
                        name = Encoding.ASCII.GetString(rBuff, fileIndex + 1, l - 1);
                        break;
                    case 4:
                        prefix = Encoding.ASCII.GetString(rBuff, fileIndex + 1, l - 1);
                        break;
                    case 5:
                        deleted = BitConverter.ToBoolean(rBuff, fileIndex + 1);
                        break;
                    case 6:
                        cqz = BitConverter.ToInt32(rBuff, fileIndex + 1);
                        break;
                    case 7:
                        cont = Encoding.ASCII.GetString(rBuff, fileIndex + 1, l - 1);
                        break;
                    case 8:
                        _long = BitConverter.ToSingle(rBuff, fileIndex + 1);
                        break;
                    case 9:
                        lat = BitConverter.ToSingle(rBuff, fileIndex + 1);
                        break;
                    case 10:
                        whitelist = BitConverter.ToBoolean(rBuff, fileIndex + 1);
                        break;
                    case 11:
                        if (l > 8)
                        {
                            whitelistStart = DateTime.FromBinary(BitConverter.ToInt64(rBuff, fileIndex + 1));
                        }
                        break;
                }

                // Skipping by l keeps fileIndex aligned even for fields the switch ignores.
                fileIndex += l;
            }

            // Peeks at the type byte of the following record, exactly as LoaderReadHeader does.
            nextRecordType = (RecordTypeImport)rBuff[fileIndex + 1];
            return type;
        }

        /// <summary>
        /// Decodes one exception or prefix record in the order written by ClException.Serialize.
        /// Both record types share this layout.
        /// </summary>
        private static int LoaderReadException(out string call, out DateTime start, out DateTime end, out string entity, out int adif, out int cqz, out string cont, out float _long, out float lat, out RecordTypeImport nextRecordType)
        {
            var length = rBuff[fileIndex++];
            var type = rBuff[fileIndex++];
            var field = rBuff[fileIndex++];

            // Missing text fields stay null, and missing dates keep the range open.
            call = null;
            start = DateTime.MinValue;
            end = DateTime.MaxValue;
            entity = null;
            adif = -1;
            cqz = -1;
            cont = null;
            _long = 0;
            lat = 0;

            for (var i = 0; i < field; i++)
            {
                var l = rBuff[fileIndex];
                switch (i)
                {
                    case 0:
                        // Reads the call as ASCII, using the length byte minus itself.
                        call = Encoding.ASCII.GetString(rBuff, fileIndex + 1, l - 1);
                        break;
                    case 1:
                        if (l > 8)
                        {
                            start = DateTime.FromBinary(BitConverter.ToInt64(rBuff, fileIndex + 1));
                        }
                        break;
                    case 2:
                        if (l > 8)
                        {
                            end = DateTime.FromBinary(BitConverter.ToInt64(rBuff, fileIndex + 1));
                        }
                        break;
                    case 3:
                        entity = Encoding.ASCII.GetString(rBuff, fileIndex + 1, l - 1);
                        break;
                    case 4:
                        adif = BitConverter.ToInt32(rBuff, fileIndex + 1);
                        break;
                    case 5:
                        cqz = BitConverter.ToInt32(rBuff, fileIndex + 1);
                        break;
                    case 6:
                        cont = Encoding.ASCII.GetString(rBuff, fileIndex + 1, l - 1);
                        break;
                    case 7:
                        _long = BitConverter.ToSingle(rBuff, fileIndex + 1);
                        break;
                    case 8:
                        lat = BitConverter.ToSingle(rBuff, fileIndex + 1);
                        break;
                }

                fileIndex += l;
            }

            nextRecordType = (RecordTypeImport)rBuff[fileIndex + 1];
            return type;
        }

        /// <summary>
        /// Fills the three tables from the binary file: first the header, then the records in file
        /// order until the footer is peeked. Exceptions and prefixes are gathered into one
        /// SortedList per call and stored when the call changes or when the record type changes.
        /// </summary>
        private void DeSerialize()
        {
            // if file does not exist, copy it to the application path
            try
            {
                // On first use, the installed copy is placed at CountriesAppPath, so Serialize and
                // DeleteCountriesFile can remove the local file without losing the list.
                if (!File.Exists(this.CountriesAppPath))
                {
                    File.Copy(Utilities.InstallationPath + @"\" + CountriesFileName, this.CountriesAppPath);
                }
            }
            catch (Exception ex)
            {
                // A failed copy is logged and shown to the user, but loading still goes on.
                // LoaderOpen then throws if no file is at the path.
                Logger.Log("CountryListCl3e.DeSerialize", string.Format("Unable to set up Countries from file {0} to file {1}", Utilities.InstallationPath + @"\" + CountriesFileName, this.CountriesAppPath), ex);
                MessageBox.Show("Unable to set up Countries\r\n\r\n" + ex.Message, "Unable to Set Up Countries", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            var fileSize = LoaderOpen(this.CountriesAppPath);

            // Only an empty file reaches this check, because a missing file already throws inside
            // LoaderOpen.
            if (fileSize <= 0)
            {
                throw new ApplicationException(string.Format("{0}: Error {1} opening {2}", "CountryListCl3e.DeSerialize", fileSize, this.CountriesAppPath));
            }

            string call = string.Empty;
            // Collects consecutive exception records that have the same call. It is stored in
            // _exceptionCalls when the call changes or when the exception records end.
            SortedList<string, ClException> exColl = new SortedList<string, ClException>(maxExceptionPerCall);
            string keyCall = string.Empty;
            SortedList<string, ClPrefix> prefColl = new SortedList<string, ClPrefix>(maxPrefixPerCall);
            var type = RecordTypeImport.None;
            // Holds the call of the group still being collected. The exception and prefix branches
            // share it, but each starts with an empty list, so its stale value is not compared
            // when a new section begins.
            string previouskey = string.Empty;

            // Only the type of the first record after the header is kept here. The header dates
            // are not used further in this method.
            LoaderReadHeader(out DateTime createdDate, out DateTime clubLogDate, out type);

            while (true)
            {
                switch (type)
                {
                    case RecordTypeImport.Header:
                        break;
                    case RecordTypeImport.Entity:
                        // Reading the entity also yields the next type, which drives the next pass
                        // of the loop.
                        var entity = ClEntity.DeSerialize(out type);
                        this._entities.Add(entity.ClAdif, entity);
                        break;
                    case RecordTypeImport.Exception:
                        var exception = ClException.DeSerialize(out type);
                        var exKey = exception.ClCall;
                        // Trace for records A1, A2, B1, then a prefix record. A1 starts the list.
                        // A2 has the same key and joins it. B1 has a new key, so A's list is
                        // stored and a fresh list takes B1. The following prefix record then makes
                        // the branch below store B's list.
                        if (exColl.Count > 0 && exKey != previouskey)
                        {
                            this._exceptionCalls.Add(previouskey, exColl);
                            exColl = new SortedList<string, ClException>(maxExceptionPerCall);
                        }

                        exColl.Add(exception.PrimaryKey, exception);
                        // The last exception in the file stores its group at once, because the
                        // next record belongs to another section and will not trigger the
                        // call-change check above.
                        if (type != RecordTypeImport.Exception)
                        {
                            this._exceptionCalls.Add(exKey, exColl);
                            exColl = null; // flag we have added to the master _exceptionCalls list
                        }
                        else
                        {
                            previouskey = exKey;
                        }

                        break;
                    case RecordTypeImport.Prefix:
                        var prefix = ClPrefix.DeSerialize(out type);
                        var prefKey = prefix.ClCall;
                        // Same grouping as for exceptions. A call whose records are not adjacent
                        // would be added twice and make Dictionary.Add throw.
                        if (prefColl.Count > 0 && prefKey != previouskey)
                        {
                            this._prefixCalls.Add(previouskey, prefColl);
                            prefColl = new SortedList<string, ClPrefix>(maxPrefixPerCall);
                        }

                        prefColl.Add(prefix.PrimaryKey, prefix);
                        // The last prefix record stores its group here, normally just before the
                        // footer.
                        if (type != RecordTypeImport.Prefix)
                        {
                            this._prefixCalls.Add(prefKey, prefColl);
                            prefColl = null; // flag we have added to the master _prefixCalls list
                        }
                        else
                        {
                            previouskey = prefKey;
                        }

                        break;
                    default:
                        var m2 = string.Format(CultureInfo.InvariantCulture, "{0}: Unexpected record type: {1}", "CountryListCl3e.DeSerialize", type);
                        Logger.Log2(m2);
                        break;
                }

                // The loop ends only when a loader has peeked the footer type.
                if (type == RecordTypeImport.Footer)
                {
                    break;
                }
            }

            // Must run so that fileIndex is back at 0 for any later load.
            LoaderClose();
        }

        /// <summary>
        /// Builds, once per process, the list of entities with the ADIF-0 entry first and the
        /// others sorted by DxccEntry's own ordering. Within this class, nothing rebuilds the array
        /// afterwards.
        /// </summary>
        public override DxccEntry[] GetComboArray()
        {
            if (comboArray == null)
            {
                if (this._entities.Count == 0)
                {
                    this.Initialize();
                }

                var l = new List<DxccEntry>(maxEntities);
                DxccEntry noCountry = null;
                // The ADIF-0 entity is held apart so that sorting cannot move it. If there is
                // none, null is inserted at the front.
                foreach (var v in this._entities.Values)
                {
                    var countryName = v.ClName;
                    var dxcc = v.ClAdif;
                    var e = new DxccEntry(NormalizeCountryCase(countryName), dxcc);

                    if (dxcc == 0)
                    {
                        noCountry = e;
                    }
                    else
                    {
                        l.Add(e);
                    }
                }

                // sort
                l.Sort();

                // insert no country at beginning of sorted list
                l.Insert(0, noCountry);

                // This array is cached in a static field and shared by every instance.
                comboArray = l.ToArray();
            }
            return comboArray;
        }

        /// <summary>
        /// Same as GetComboArray, but with normalized names only, sorted with the default string
        /// comparer, and the ADIF-0 name placed first.
        /// </summary>
        public override string[] GetComboArrayNewLogSheet()
        {
            if (comboArrayNewLogSheet == null)
            {
                if (this._entities.Count == 0)
                {
                    this.Initialize();
                }

                var l = new List<string>(maxEntities);
                string noCountry = null;
                foreach (var v in this._entities.Values)
                {
                    var countryName = NormalizeCountryCase(v.ClName);
                    var dxcc = v.ClAdif;

                    if (dxcc == 0)
                    {
                        noCountry = countryName;
                    }
                    else
                    {
                        l.Add(countryName);
                    }
                }

                // sort
                l.Sort();

                // insert no country at beginning of sorted list
                l.Insert(0, noCountry);

                // This array is also static and built only once.
                comboArrayNewLogSheet = l.ToArray();
            }
            return comboArrayNewLogSheet;
        }

        /// <summary>
        /// Lookup the callsign for a country 
        /// </summary>
        /// <param name="callsign">callsign to search for</param>
        /// <param name="qsoDate">Date of callsign</param>
        /// <param name="callsignSuffix">suffix of the callsign</param>
        /// <returns>PrefixEntry for the callsign or the associated country</returns>
        private ClPrefix LookupCallsign(string callsign, DateTime qsoDate, string callsignSuffix)
        {
            // Chooses the entry by suffix rules first and falls back to longest-prefix matching on
            // the callsign.
            ClPrefix entry = null;
            // For a USA or Canada suffix, the suffix itself is looked up as a prefix and decides
            // the entry whenever it matches on qsoDate.
            if (Callsign.IsUsaSuffix(callsignSuffix) || Callsign.IsCanadaSuffix(callsignSuffix))
            {
                entry = this.LookupCallsign(callsignSuffix, qsoDate);
            }
            else
            {
                if (Callsign.IsMaritimeMobileSuffix(callsignSuffix))
                {
                    // A maritime mobile suffix yields a made-up entry with ADIF 0, which maps to
                    // the no-country entity. That entity has an open date range, so it passes the
                    // date check.
                    entry = new ClPrefix
                    {
                        ClAdif = 0,
                    };
                }
            }

            // Also covers a USA or Canada suffix with no valid prefix entry, in which case the
            // callsign itself is used.
            if (entry == null)
            {
                entry = this.LookupCallsign(callsign, qsoDate);
            }

            return entry;
        }

        /// <summary>
        /// Tries the whole upper-cased callsign and then drops one character at a time. For
        /// example, VP2MXX tries VP2MXX, VP2MX, VP2M, VP2, VP and V, and stops at the first one
        /// valid on qsoDate.
        /// </summary>
        private ClPrefix LookupCallsign(string callsign, DateTime qsoDate)
        {
            ClPrefix entry = null;

            var rawCallsigm = callsign.ToUpper();
            // An empty callsign skips the loop and gives null.
            while (entry == null && rawCallsigm.Length >= 1)
            {
                entry = this.LookupPrefix(rawCallsigm, qsoDate);
                rawCallsigm = rawCallsigm.Substring(0, rawCallsigm.Length - 1);
            }

            return entry;
        }

        /// <summary>
        /// Returns the first entry for this exact prefix whose inclusive range contains qsoDate,
        /// checking in SortedList order and so from the earliest start date.
        /// </summary>
        private ClPrefix LookupPrefix(string callsignPrefix, DateTime qsoDate)
        {
            ClPrefix entry = null;
            if (this._prefixCalls.TryGetValue(callsignPrefix, out SortedList<string, ClPrefix> prefixCollection))
            {
                foreach (ClPrefix ce in prefixCollection.Values)
                {
                    var s = ce.ClStart;
                    var e = ce.ClEnd;
                    if (qsoDate >= s && qsoDate <= e)
                    {
                        entry = ce;
                        break;
                    }
                }
            }

            return entry;
        }

        /// <summary>
        /// Takes the entity by the prefix's ADIF number and drops it when qsoDate is outside the
        /// entity's inclusive range. A missing number also gives null.
        /// </summary>
        private ClEntity LookupEntity(ClPrefix clPrefix, DateTime qsoDate)
        {
            if (this._entities.TryGetValue(clPrefix.ClAdif, out ClEntity cl))
            {
                var s = cl.ClStart;
                var e = cl.ClEnd;
                if (qsoDate < s || qsoDate > e)
                {
                    cl = null;
                }
            }

            return cl;
        }

        /// <summary>
        /// Returns the entity without any date check, unlike the overload that takes a prefix.
        /// </summary>
        private ClEntity LookupEntity(int dxcc)
        {
            // An unknown number gives null.
            this._entities.TryGetValue(dxcc, out ClEntity cl);
            return cl;
        }

        /// <summary>
        /// Look up exception and check the date
        /// </summary>
        private ClException LookupException(string call, DateTime qsoDate)
        {
            ClException entry = null;
            // Matches the base callsign exactly with the dictionary's default case-sensitive
            // comparison, without the trimming used for prefixes.
            if (this._exceptionCalls.TryGetValue(call, out SortedList<string, ClException> exceptionCollection))
            {
                // Entries are checked in PrimaryKey order. The first one whose inclusive range
                // contains qsoDate wins, so an exception open on both sides matches any date.
                foreach (ClException ce in exceptionCollection.Values)
                {
                    var s = DateTime.MinValue;
                    var e = DateTime.MaxValue;
                    s = ce.ClStart;
                    e = ce.ClEnd;
                    if (qsoDate >= s && qsoDate <= e)
                    {
                        entry = ce;
                        break;
                    }
                }
            }

            return entry;
        }
    }
}
