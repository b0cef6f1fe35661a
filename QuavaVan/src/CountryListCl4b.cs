/*
 * Resolves a callsign and a date to a numeric entity code and a country name, using three tables
 * (entities, exceptions, prefixes) in a local database file reached over OLE DB. A lookup first
 * checks the exceptions table for the whole callsign. It then tries ever shorter leading parts of
 * the callsign against the prefixes table. Last, it maps the matched prefix's code to an entities
 * row whose start/end range must contain the date. The three table adapters are static, so every
 * instance shares them; each is created and opened on first use. Callsign and entity results are
 * cached per instance, and the combo-box arrays are cached statically. Serialize empties the
 * tables and refills them from an XML file, so lookups find rows only after the database has been
 * filled.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace QuavaVan {
    /// <summary>
    /// Database-backed CountryList. Lookups go through the typed table adapters below, and their
    /// results feed the per-instance caches and the static combo arrays.
    /// </summary>
    class CountryListCl4b : CountryList {
        /// <summary>
        /// Lower bound given to rows with no start date, so date-range filters treat a missing
        /// start as open-ended.
        /// </summary>
        static readonly private DateTime accessMinDateTime = new DateTime(1899, 12, 30);
        /// <summary>
        /// Upper bound given to rows with no end date, the counterpart of accessMinDateTime for
        /// missing ends.
        /// </summary>
        static readonly private DateTime accessMaxDateTime = new DateTime(9999, 12, 31, 23, 59, 59);
        /// <summary>
        /// Joined to the product folder in CountriesAppPath and to the installation folder in
        /// DeSerialize, to build the two paths that DeSerialize copies between.
        /// </summary>
        const string CountriesFileName = "cty.tsv";

        /// <summary>
        /// Filled on the first get of CountriesAppPath and reused afterward.
        /// </summary>
        static string _countriesAppPath = null;
        /// <summary>
        /// The database file lives in the product folder. The connection string below embeds this
        /// path in single quotes.
        /// </summary>
        static readonly private string ctyDatabasePath = Utilities.ProductNameAppPath + "\\cty.mdb";
        static readonly private string ctyDbConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source='" + ctyDatabasePath + "'";
        /// <summary>
        /// The three adapters are static, so one set of open connections serves all instances. They
        /// are created by the Cty*DataAdapter properties and disposed and reset to null by the
        /// finalizer.
        /// </summary>
        static ctyEntitiesDataSetTableAdapters.entitiesTableAdapter _ctyEntitiesDataAdapter = null;
        static ctyExceptionsDataSetTableAdapters.exceptionsTableAdapter _ctyExceptionsDataAdapter = null;
        static ctyPrefixesDataSetTableAdapters.prefixesTableAdapter _ctyPrefixesDataAdapter = null;
        /// <summary>
        /// Built on the first GetComboArray call and returned unchanged on later calls.
        /// </summary>
        static DxccEntry[] comboArray;
        /// <summary>
        /// Built on the first GetComboArrayNewLogSheet call and returned unchanged on later calls.
        /// </summary>
        static string[] comboArrayNewLogSheet;

        /// <summary>
        /// Set by Initialize. Each public lookup calls Initialize first while this is still false.
        /// </summary>
        bool initialized = false;
        /// <summary>
        /// Keyed by callsign and date as built in LookupCallsign. Only non-null prefix rows are
        /// stored, so a miss queries the database again next time.
        /// </summary>
        readonly Dictionary<string, ctyPrefixesDataSet.prefixesRow> callsignCache = new Dictionary<string, ctyPrefixesDataSet.prefixesRow>(16384);
        /// <summary>
        /// Keyed by entity number. Only found rows are stored, and no date check applies to the
        /// cached row.
        /// </summary>
        readonly Dictionary<int, ctyEntitiesDataSet.entitiesRow> entitiesByIdCache = new Dictionary<int, ctyEntitiesDataSet.entitiesRow>(1024);

        /// <summary>
        /// Does no work. Adapters, paths and caches are all filled in lazily on first use.
        /// </summary>
        internal CountryListCl4b() {
        }

        /// <summary>
        /// Each shared adapter is disposed in its own try, so an exception from one does not stop
        /// the others from being disposed. Because the adapters are static, finalizing any one
        /// instance disposes them for all instances. The next property get then creates and opens a
        /// fresh adapter.
        /// </summary>
        ~CountryListCl4b() {
            try {
                if (_ctyEntitiesDataAdapter != null) {
                    if (_ctyEntitiesDataAdapter.Connection.State == ConnectionState.Open) {
                    }

                    _ctyEntitiesDataAdapter.Dispose();
                    _ctyEntitiesDataAdapter = null;
                }
            } catch {
            }

            try {
                if (_ctyExceptionsDataAdapter != null) {
                    if (_ctyExceptionsDataAdapter.Connection.State == ConnectionState.Open) {
                    }

                    _ctyExceptionsDataAdapter.Dispose();
                    _ctyExceptionsDataAdapter = null;
                }
            } catch {
            }

            try {
                if (_ctyPrefixesDataAdapter != null) {
                    if (_ctyPrefixesDataAdapter.Connection.State == ConnectionState.Open) {
                    }

                    _ctyPrefixesDataAdapter.Dispose();
                    _ctyPrefixesDataAdapter = null;
                }
            } catch {
            }
        }

        /// <summary>
        /// Builds the path once, from the product folder and CountriesFileName, and caches it in
        /// _countriesAppPath.
        /// </summary>
        public override string CountriesAppPath {
            get {
                if (_countriesAppPath == null) {
                    _countriesAppPath = Utilities.ProductNameAppPath + "\\" + CountriesFileName;
                }
                return _countriesAppPath;
            }
        }

        /// <summary>
        /// Does nothing when the file is absent. The read-only attribute is cleared first because
        /// FileInfo.Delete refuses a read-only file. The XOR only clears the bit here, since the
        /// surrounding check has just confirmed it is set.
        /// </summary>
        public override void DeleteCountriesFile() {
            FileInfo fi = new FileInfo(CountriesAppPath);
            if (fi.Exists) {
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
                    fi.Attributes = fi.Attributes ^ FileAttributes.ReadOnly;
                }

                fi.Delete();
            }
        }

        /// <summary>
        /// Fills every null column of an entities row so later reads of its typed properties do not
        /// throw on DBNull. A missing zone becomes -1. Missing text becomes empty. Missing start
        /// and end dates become the open bounds, so the row matches any date. A missing whitelist
        /// becomes 0, with an open whitelist range.
        /// </summary>
        static private void SetCtyRowDefaults(ctyEntitiesDataSet.entitiesRow row) {
            if (row.IscqzNull()) {
                row.cqz = -1;
            }
            if (row.IscontNull()) {
                row.cont = string.Empty;
            }
            if (row.Is_longNull()) {
                row._long = string.Empty;
            }
            if (row.IslatNull()) {
                row.lat = string.Empty;
            }
            if (row.IsstartNull()) {
                row.start = accessMinDateTime;
            }
            if (row.IsendNull()) {
                row.end = accessMaxDateTime;
            }
            if (row.IswhitelistNull()) {
                row.whitelist = 0;
            }
            if (row.Iswhitelist_startNull()) {
                row.whitelist_start = accessMinDateTime;
            }
            if (row.Iswhitelist_endNull()) {
                row.whitelist_end = accessMaxDateTime;
            }
        }

        /// <summary>
        /// Same defaults as the entities overload, for an exceptions row, which has no whitelist
        /// columns.
        /// </summary>
        static private void SetCtyRowDefaults(ctyExceptionsDataSet.exceptionsRow row) {
            if (row.IscqzNull()) {
                row.cqz = -1;
            }
            if (row.IscontNull()) {
                row.cont = string.Empty;
            }
            if (row.Is_longNull()) {
                row._long = string.Empty;
            }
            if (row.IslatNull()) {
                row.lat = string.Empty;
            }
            if (row.IsstartNull()) {
                row.start = accessMinDateTime;
            }
            if (row.IsendNull()) {
                row.end = accessMaxDateTime;
            }
        }

        /// <summary>
        /// Same defaults as the exceptions overload, for a prefixes row.
        /// </summary>
        static private void SetCtyRowDefaults(ctyPrefixesDataSet.prefixesRow row) {
            if (row.IscqzNull()) {
                row.cqz = -1;
            }
            if (row.IscontNull()) {
                row.cont = string.Empty;
            }
            if (row.Is_longNull()) {
                row._long = string.Empty;
            }
            if (row.IslatNull()) {
                row.lat = string.Empty;
            }
            if (row.IsstartNull()) {
                row.start = accessMinDateTime;
            }
            if (row.IsendNull()) {
                row.end = accessMaxDateTime;
            }
        }

        /// <summary>
        /// Replaces the contents of all three tables with rows built from the three XML elements.
        /// Each child element of a list becomes one row, and that element's children name its
        /// columns. Rows are collected in detached in-memory tables and written by each adapter's
        /// Update, entities first, then exceptions, then prefixes.
        /// </summary>
        void LoadDatabaseFromXml(XmlElement clEntities, XmlElement clExceptions, XmlElement clPrefixes) {
            int affected = 0;   // debugging who killed the data

            ctyEntitiesDataSetTableAdapters.entitiesTableAdapter entitiesAdapter = CtyEntitiesDataAdapter;
            ctyEntitiesDataSet.entitiesDataTable entitiesTable = new ctyEntitiesDataSet.entitiesDataTable();
            ctyEntitiesDataSet.entitiesRow entity;

            ctyExceptionsDataSetTableAdapters.exceptionsTableAdapter exceptionsAdapter = CtyExceptionsDataAdapter;
            ctyExceptionsDataSet.exceptionsDataTable exceptionsTable = new ctyExceptionsDataSet.exceptionsDataTable();
            ctyExceptionsDataSet.exceptionsRow exception;

            ctyPrefixesDataSetTableAdapters.prefixesTableAdapter prefixesAdapter = CtyPrefixesDataAdapter;
            ctyPrefixesDataSet.prefixesDataTable prefixesTable = new ctyPrefixesDataSet.prefixesDataTable();
            ctyPrefixesDataSet.prefixesRow prefix;

            // All three tables are emptied before any XML is read, so the inserts below replace
            // the old data instead of adding to it. One command on the entities adapter's
            // connection reaches all three tables because every adapter uses the same connection
            // string.
            OleDbCommand cmd = entitiesAdapter.Connection.CreateCommand();
            cmd.CommandText = "DELETE FROM entities";
            affected = cmd.ExecuteNonQuery();
            cmd.CommandText = "DELETE FROM exceptions";
            affected = cmd.ExecuteNonQuery();
            cmd.CommandText = "DELETE FROM prefixes";
            affected = cmd.ExecuteNonQuery();

            // An unknown child name or an unparsable value throws inside the try. The catch logs
            // the whole element, and its break skips that element's remaining children. The row is
            // still added, with whatever columns were set plus the defaults.
            foreach (XmlElement xmlEntity in clEntities) {
                entity = entitiesTable.NewentitiesRow();
                foreach (XmlElement xmlEntityChild in xmlEntity.ChildNodes) {
                    try {
                        switch (xmlEntityChild.Name) {
                            case "adif":
                                // Parsed as Int16, so a value outside -32768..32767 throws and is
                                // handled by the catch below.
                                entity.adif = XmlConvert.ToInt16(xmlEntityChild.InnerText);
                                break;
                            case "name":
                                entity.name = xmlEntityChild.InnerText;
                                break;
                            case "prefix":
                                entity.prefix = xmlEntityChild.InnerText;
                                break;
                            case "deleted":
                                // The XML boolean is stored as byte 1 or 0.
                                entity.deleted = XmlConvert.ToBoolean(xmlEntityChild.InnerText) ? (byte)1 : (byte)0;
                                break;
                            case "cqz":
                                entity.cqz = XmlConvert.ToInt16(xmlEntityChild.InnerText);
                                break;
                            case "cont":
                                entity.cont = xmlEntityChild.InnerText;
                                break;
                            case "long":
                                entity._long = xmlEntityChild.InnerText;
                                break;
                            case "lat":
                                entity.lat = xmlEntityChild.InnerText;
                                break;
                            case "start":
                                // Dates are read as UTC.
                                entity.start = XmlConvert.ToDateTime(xmlEntityChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "end":
                                entity.end = XmlConvert.ToDateTime(xmlEntityChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "whitelist":
                                entity.whitelist = XmlConvert.ToBoolean(xmlEntityChild.InnerText) ? (byte)1 : (byte)0;
                                break;
                            case "whitelist_start":
                                entity.whitelist_start = XmlConvert.ToDateTime(xmlEntityChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "whitelist_end":
                                entity.whitelist_end = XmlConvert.ToDateTime(xmlEntityChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            default:
                                // Thrown only to reach the catch just below, which logs it
                                // together with the offending element.
                                throw new ArgumentException("CountryListCl4b.LoadDatabaseFromXml: Unexpected entity child element " + xmlEntityChild.Name + "=" + xmlEntityChild.InnerXml);
                        } // switch
                    } catch (Exception ex) {
                        Logger.Log2("Exception processing entities element " + xmlEntity.OuterXml, ex);
                        break;
                    } // try
                } // for each element
                // Defaults must be applied before the row is added so no nullable column is left
                // unset.
                SetCtyRowDefaults(entity);
                entitiesTable.AddentitiesRow(entity);
            } // for each entity element

            // insert a final entity for NoCountry
            entity = entitiesTable.NewentitiesRow();
            // This entity is appended after all XML entities with code 0. GetDxccCountryByNumber,
            // GetDxccContinentByNumber and both combo builders treat code 0 specially.
            entity.adif = 0;
            entity.name = NoCountry;
            entity.prefix = "ZQZ"; entity.deleted = 0;
            SetCtyRowDefaults(entity);
            entitiesTable.AddentitiesRow(entity);

            // Update writes every row in the Added state as an INSERT.
            entitiesAdapter.Update(entitiesTable);

            // Reads the stored entities back and writes each code and name to the debug output.
            // Debug.WriteLine is compiled in because DEBUG is defined at the top.
            ctyEntitiesDataSet.entitiesDataTable table2 = entitiesAdapter.GetData();
            foreach (ctyEntitiesDataSet.entitiesRow entitiesRow in table2.Rows) {
                System.Diagnostics.Debug.WriteLine(string.Format("{0} {1}", entitiesRow.adif, entitiesRow.name));
            }

            // The record attribute is read outside the try. A missing or non-numeric value makes
            // XmlConvert.ToInt32 throw out of the whole method, after the tables have already been
            // emptied.
            foreach (XmlElement xmlException in clExceptions) {
                exception = exceptionsTable.NewexceptionsRow();
                exception.record = XmlConvert.ToInt32(xmlException.GetAttribute("record"));
                foreach (XmlElement xmlExceptionChild in xmlException.ChildNodes) {
                    try {
                        switch (xmlExceptionChild.Name) {
                            case "call":
                                exception.call = xmlExceptionChild.InnerText;
                                break;
                            case "entity":
                                exception.entity = xmlExceptionChild.InnerText;
                                break;
                            case "adif":
                                exception.adif = XmlConvert.ToInt16(xmlExceptionChild.InnerText);
                                break;
                            case "cqz":
                                exception.cqz = XmlConvert.ToInt16(xmlExceptionChild.InnerText);
                                break;
                            case "cont":
                                exception.cont = xmlExceptionChild.InnerText;
                                break;
                            case "long":
                                exception._long = xmlExceptionChild.InnerText;
                                break;
                            case "lat":
                                exception.lat = xmlExceptionChild.InnerText;
                                break;
                            case "start":
                                exception.start = XmlConvert.ToDateTime(xmlExceptionChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "end":
                                exception.end = XmlConvert.ToDateTime(xmlExceptionChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            default:
                                throw new ArgumentException("CountryListCl4b.LoadDatabaseFromXml: Unexpected exception child element " + xmlExceptionChild.Name + "=" + xmlExceptionChild.InnerXml);
                        } // switch
                    } catch (Exception ex) {
                        Logger.Log2("Exception processing exceptions element " + xmlException.OuterXml, ex);
                        break;
                    } // try
                } // for each element
                SetCtyRowDefaults(exception);
                // Rows.Add does the same as the typed AddentitiesRow used for entities.
                exceptionsTable.Rows.Add(exception);
            } // for each exception element

            exceptionsAdapter.Update(exceptionsTable);

            // Prefixes follow the exceptions pattern, including reading the record attribute
            // outside the try.
            foreach (XmlElement xmlPrefix in clPrefixes) {
                prefix = prefixesTable.NewprefixesRow();
                prefix.record = XmlConvert.ToInt32(xmlPrefix.GetAttribute("record"));
                foreach (XmlElement xmlPrefixChild in xmlPrefix.ChildNodes) {
                    try {
                        switch (xmlPrefixChild.Name) {
                            case "call":
                                prefix.call = xmlPrefixChild.InnerText;
                                break;
                            case "entity":
                                prefix.entity = xmlPrefixChild.InnerText;
                                break;
                            case "adif":
                                prefix.adif = XmlConvert.ToInt16(xmlPrefixChild.InnerText);
                                break;
                            case "cqz":
                                prefix.cqz = XmlConvert.ToInt16(xmlPrefixChild.InnerText);
                                break;
                            case "cont":
                                prefix.cont = xmlPrefixChild.InnerText;
                                break;
                            case "long":
                                prefix._long = xmlPrefixChild.InnerText;
                                break;
                            case "lat":
                                prefix.lat = xmlPrefixChild.InnerText;
                                break;
                            case "start":
                                prefix.start = XmlConvert.ToDateTime(xmlPrefixChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "end":
                                prefix.end = XmlConvert.ToDateTime(xmlPrefixChild.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            default:
                                throw new ArgumentException("CountryListCl4b.LoadDatabaseFromXml: Unexpected prefix child element " + xmlPrefixChild.Name + "=" + xmlPrefixChild.InnerXml);
                        } // switch
                    } catch (Exception ex) {
                        Logger.Log2("Exception processing prefixes element " + xmlPrefix.OuterXml, ex);
                        break;
                    } // try
                } // for each element
                SetCtyRowDefaults(prefix);
                prefixesTable.Rows.Add(prefix);
            } // for each prefix element

            prefixesAdapter.Update(prefixesTable);
        }

        /// <summary>
        /// On first use, creates the adapter, points it at the database file and opens its
        /// connection. The connection then stays open for every later query through this property.
        /// </summary>
        static QuavaVan.ctyEntitiesDataSetTableAdapters.entitiesTableAdapter CtyEntitiesDataAdapter {
            get {
                if (_ctyEntitiesDataAdapter == null) {
                    _ctyEntitiesDataAdapter = new QuavaVan.ctyEntitiesDataSetTableAdapters.entitiesTableAdapter();
                    _ctyEntitiesDataAdapter.Connection.ConnectionString = ctyDbConnectionString;
                    _ctyEntitiesDataAdapter.Connection.Open();
                }

                return _ctyEntitiesDataAdapter;
            }
        }

        /// <summary>
        /// Same lazy create-and-open pattern as CtyEntitiesDataAdapter.
        /// </summary>
        static QuavaVan.ctyExceptionsDataSetTableAdapters.exceptionsTableAdapter CtyExceptionsDataAdapter {
            get {
                if (_ctyExceptionsDataAdapter == null) {
                    _ctyExceptionsDataAdapter = new QuavaVan.ctyExceptionsDataSetTableAdapters.exceptionsTableAdapter();
                    _ctyExceptionsDataAdapter.Connection.ConnectionString = ctyDbConnectionString;
                    _ctyExceptionsDataAdapter.Connection.Open();
                }

                return _ctyExceptionsDataAdapter;
            }
        }

        /// <summary>
        /// Same lazy create-and-open pattern as CtyEntitiesDataAdapter.
        /// </summary>
        static QuavaVan.ctyPrefixesDataSetTableAdapters.prefixesTableAdapter CtyPrefixesDataAdapter {
            get {
                if (_ctyPrefixesDataAdapter == null) {
                    _ctyPrefixesDataAdapter = new QuavaVan.ctyPrefixesDataSetTableAdapters.prefixesTableAdapter();
                    _ctyPrefixesDataAdapter.Connection.ConnectionString = ctyDbConnectionString;
                    _ctyPrefixesDataAdapter.Connection.Open();
                }

                return _ctyPrefixesDataAdapter;
            }
        }

        /// <summary>
        /// Only sets the flag. No data is loaded here, because the lookups query the database
        /// directly.
        /// </summary>
        internal override void Initialize() {
            initialized = true;
        }

        /// <summary>
        /// An exceptions row for the decomposed callsign wins outright, and its name is found by
        /// number without checking the entity's date range. Otherwise the longest matching prefix
        /// gives a code, whose entity must also be valid on qsoDate. A miss at either later step
        /// yields -1 and an empty country.
        /// </summary>
        void FindCallsign(string rawCallsign, DateTime qsoDate, out int dxcc, out string country) {
            ctyPrefixesDataSet.prefixesRow prefixesRow = null;
            string callsign, dummy, suffix;

            // decompose callsign
            callsign = Callsign.DecomposeCallsign(rawCallsign, out dummy, out dummy, out suffix);

            // find exceptions
            ctyExceptionsDataSet.exceptionsRow exceptionsRow = LookupException(callsign, qsoDate);
            // Exception rows have their cqz defaulted but not adif, so this branch relies on the
            // XML having supplied adif.
            if (exceptionsRow != null) {
                dxcc = exceptionsRow.adif;
                country = NormalizeCountryCase(GetDxccCountryByNumber(dxcc));
            } else {
                // find prefixes
                prefixesRow = LookupCallsign(callsign, qsoDate, suffix);
                if (prefixesRow == null) {
                    dxcc = -1;
                    country = string.Empty;
                } else {
                    // find entities
                    ctyEntitiesDataSet.entitiesRow entitiesRow = LookupEntity(prefixesRow, qsoDate);
                    if (entitiesRow == null) {
                        dxcc = -1;
                        country = string.Empty;
                    } else {
                        string entity = entitiesRow.name;
                        dxcc = entitiesRow.adif;
                        country = NormalizeCountryCase(entity);
                    }
                }
            }
        }

        /// <summary>
        /// Public entry point: returns the entity code and sets country from FindCallsign, with -1
        /// and an empty string when nothing matches.
        /// </summary>
        public override int GetDxccCountryByCallsign(string callsign, DateTime date, out string country) {
            if (!initialized) {
                Initialize();
            }

            int dxcc;

            FindCallsign(callsign, date, out dxcc, out country);
            return dxcc;
        }

        /// <summary>
        /// Code 0 returns NoCountry without touching the database. An unknown code, or an entity
        /// whose name is empty, returns -1 with an empty country. Otherwise the name is normalized
        /// and the same code is returned.
        /// </summary>
        public override int GetDxccCountryByNumber(int dxcc, out string country) {
            if (!initialized) {
                Initialize();
            }

            if (dxcc == 0) {
                country = CountryList.NoCountry;
                return dxcc;
            }

            ctyEntitiesDataSet.entitiesRow row = LookupEntity(dxcc);
            country = (row != null) ? row.name : null;
            if (string.IsNullOrEmpty(country)) {
                country = string.Empty;
                return -1;
            }
            country = NormalizeCountryCase(country);

            return dxcc;
        }

        /// <summary>
        /// Returns the continent and also sets it through the out parameter. The result is empty
        /// for code 0, for an unknown code, or when the row's cont was defaulted to empty.
        /// </summary>
        public override string GetDxccContinentByNumber(int dxcc, out string continent) {
            if (!initialized) {
                Initialize();
            }

            continent = string.Empty;
            if (dxcc == 0) {
                return continent;
            }

            ctyEntitiesDataSet.entitiesRow row = LookupEntity(dxcc);
            if (row == null) { return continent; }
            continent = row.cont;

            return continent;
        }

        /// <summary>
        /// The name is uppercased, and the date is passed as both bounds of the query, so only rows
        /// whose range contains it match. The first row wins. With no match the result is
        /// AdifDxcc.UnknownDxcc, and nothing is cached.
        /// </summary>
        public override int GetDxccCountryByName(string country, DateTime date) {
            if (!initialized) {
                Initialize();
            }

            int dxcc = AdifDxcc.UnknownDxcc;
            ctyEntitiesDataSet.entitiesRow row;
            using (ctyEntitiesDataSet.entitiesDataTable table = CtyEntitiesDataAdapter.GetDataByNameDate(country.ToUpper(), date, date)) {
                row = (table.Count > 0) ? table[0] : null;
            }
            if (row != null) { dxcc = row.adif; }
            return dxcc;
        }

        /// <summary>
        /// Loads the XML file whose name is derived from the TSV path by swapping the extension, in
        /// a fixed folder. The file is fed into LoadDatabaseFromXml, and the sample lookups run
        /// once the tables have been refilled.
        /// </summary>
        public override void Serialize() {
            string debugPath = @"D:\developer\source\repos\projects\QuavaVan\QuavaVan";
            string ctyTsvPath = debugPath + @"\cty.tsv";
            string ctyXmlPath = Path.ChangeExtension(ctyTsvPath, ".xml");
            string ctyOldTsvPath = Path.ChangeExtension(ctyTsvPath, ".old.tsv");
            XmlDocument xmlDoc;
            XmlElement xmlEntities;
            XmlElement xmlExceptions;
            XmlElement xmlPrefixes;

            xmlDoc = new XmlDocument();
            xmlDoc.Load(ctyXmlPath);

            // Each list is the first element of that name anywhere under the document root.
            xmlEntities = (XmlElement)xmlDoc.DocumentElement.GetElementsByTagName("entities")[0];
            xmlExceptions = (XmlElement)xmlDoc.DocumentElement.GetElementsByTagName("exceptions")[0];
            xmlPrefixes = (XmlElement)xmlDoc.DocumentElement.GetElementsByTagName("prefixes")[0];

            LoadDatabaseFromXml(xmlEntities, xmlExceptions, xmlPrefixes);

            // Sample lookups run against the freshly loaded tables.
            TestLookup("G3XQT");
            TestLookup("GM3XQT/P");
            TestLookup("GW3/G3XQT/MM");
            TestLookup("KD6XQT");
            TestLookup("ZC4XQT");
            TestLookup("4U1ITU");
            TestLookup("4U1UN");
            TestLookup("GB3BUX");
        }

        /// <summary>
        /// Copies the countries file from the installation folder into the product folder only when
        /// it is not already there, so an existing copy is kept. A failed copy is logged and
        /// reported in a message box instead of being thrown to the caller.
        /// </summary>
        void DeSerialize() {
            try {
                if (!File.Exists(CountriesAppPath)) {
                    File.Copy(Utilities.InstallationPath + "\\" + CountriesFileName, CountriesAppPath);
                }
            } catch (Exception e) {
                Logger.Log("CountryListCl4b.DeSerialize", string.Format("Unable to set up Countries from file {0} to file {1}", Utilities.InstallationPath + "\\" + CountriesFileName, CountriesAppPath), e);
                MessageBox.Show("Unable to set up Countries" + "\r\n\r\n" + e.Message, "Unable to Set Up Countries", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// On first call, reads every entity and sorts all except code 0 by DxccEntry's own
        /// ordering. The code-0 entry is then put at index 0. Later calls return the cached array,
        /// even after the tables have been reloaded.
        /// </summary>
        public override DxccEntry[] GetComboArray() {
            ctyEntitiesDataSet.entitiesDataTable table;
            DxccEntry entry = null;
            List<DxccEntry> comboList;
            string name;
            int dxcc;
            DxccEntry dentry;

            if (comboArray == null) {
                if (!initialized) {
                    Initialize();
                }

                comboList = new List<DxccEntry>(CountryList.maxEntities);
                table = CtyEntitiesDataAdapter.GetData();
                foreach (ctyEntitiesDataSet.entitiesRow row in table) {
                    name = row.name;
                    dxcc = row.adif;

                    dentry = (new DxccEntry(NormalizeCountryCase(name), dxcc));
                    // The code-0 entry is held back from the sort so it ends up first rather than
                    // at its sorted position.
                    if (dxcc == 0) { // move to top
                        entry = dentry;
                    } else {
                        comboList.Add(dentry);
                    }
                }
                comboList.Sort();
                comboList.Insert(0, entry);
                comboArray = comboList.ToArray();
            }

            return comboArray;
        }

        /// <summary>
        /// Builds a sorted list of normalized names. NoCountry is filtered out by comparing the raw
        /// row name, and then inserted once at index 0. The array is cached statically, like
        /// comboArray.
        /// </summary>
        public override string[] GetComboArrayNewLogSheet() {
            ctyEntitiesDataSet.entitiesDataTable table;
            List<string> comboList;
            string name;

            if (comboArrayNewLogSheet == null) {
                if (!initialized) {
                    Initialize();
                }

                comboList = new List<string>(CountryList.maxEntities);
                table = CtyEntitiesDataAdapter.GetData();
                foreach (ctyEntitiesDataSet.entitiesRow row in table) {
                    name = row.name;

                    if (name != CountryList.NoCountry) {
                        comboList.Add(NormalizeCountryCase(name));
                    }
                }
                comboList.Sort();
                comboList.Insert(0, CountryList.NoCountry);
                comboArrayNewLogSheet = comboList.ToArray();
            }

            return comboArrayNewLogSheet;
        }

        /// <summary>
        /// When the suffix is recognized as a USA or Canada suffix, the suffix alone is looked up
        /// first. The full callsign is tried only when that gives no row.
        /// </summary>
        ctyPrefixesDataSet.prefixesRow LookupCallsign(string callsign, DateTime qsoDate, string callsignSuffix) {
            ctyPrefixesDataSet.prefixesRow prefixesRow = null;

            if (Callsign.IsUsaSuffix(callsignSuffix) || Callsign.IsCanadaSuffix(callsignSuffix)) {
                prefixesRow = LookupCallsign(callsignSuffix, qsoDate);
            }

            if (prefixesRow == null) {
                prefixesRow = LookupCallsign(callsign, qsoDate);
            }

            return prefixesRow;
        }

        /// <summary>
        /// Longest-prefix match: the uppercased callsign loses one trailing character per failed
        /// query until a row is found or nothing is left. For example, ABC12 tries ABC12, ABC1,
        /// ABC, AB and A in that order.
        /// </summary>
        ctyPrefixesDataSet.prefixesRow LookupCallsign(string callsign, DateTime qsoDate) {
            ctyPrefixesDataSet.prefixesRow prefixesRow = null;
            string callsignToLookup = callsign.ToUpper();
            bool cacheHit = false;

            // check cache
            string key = string.Format("{0}\t{1:yyyyMMddHHmmss}", callsign, qsoDate);
            if (callsignCache.TryGetValue(key, out prefixesRow)) {
                cacheHit = true;
            }

            // lookup in database
            while (prefixesRow == null && callsignToLookup.Length >= 1) {
                prefixesRow = LookupPrefix(callsignToLookup, qsoDate);
                callsignToLookup = callsignToLookup.Substring(0, callsignToLookup.Length - 1);
            }

            // cache result
            if (prefixesRow != null && !cacheHit) {
                callsignCache.Add(key, prefixesRow);
            }

            return prefixesRow;
        }

        /// <summary>
        /// The date is passed as both bounds, so only rows whose start/end range contains it match.
        /// When several match, the first returned row is used.
        /// </summary>
        ctyPrefixesDataSet.prefixesRow LookupPrefix(string callsignPrefix, DateTime qsoDate) {
            ctyPrefixesDataSet.prefixesRow row;
            using (ctyPrefixesDataSet.prefixesDataTable table = CtyPrefixesDataAdapter.GetDataByCallDate(callsignPrefix, qsoDate, qsoDate)) {
                row = (table.Count > 0) ? table[0] : null;
            }
            return row;
        }

        /// <summary>
        /// Fetches the entity for the prefix row's code, then discards it when qsoDate falls
        /// outside the entity's inclusive start-end range. Defaulted bounds make that range open.
        /// </summary>
        ctyEntitiesDataSet.entitiesRow LookupEntity(ctyPrefixesDataSet.prefixesRow prefixesRow, DateTime qsoDate) {
            ctyEntitiesDataSet.entitiesRow entitiesRow;
            DateTime entityStartDate, entityEndDate;

            using (ctyEntitiesDataSet.entitiesDataTable table = CtyEntitiesDataAdapter.GetDataByAdif(prefixesRow.adif)) {
                entitiesRow = (table.Count > 0) ? table[0] : null;
            }
            if (entitiesRow == null) {
                return null;
            }
            entityStartDate = entitiesRow.start;
            entityEndDate = entitiesRow.end;
            if (qsoDate < entityStartDate || qsoDate > entityEndDate) {
                entitiesRow = null;
            }

            return entitiesRow;
        }

        /// <summary>
        /// Checks the cache before querying by code. Codes above 32767 wrap when cast to short; for
        /// example, 32768 becomes -32768.
        /// </summary>
        ctyEntitiesDataSet.entitiesRow LookupEntity(int dxcc) {
            bool cacheHit = false;

            ctyEntitiesDataSet.entitiesRow row;

            // check cache
            if (entitiesByIdCache.TryGetValue(dxcc, out row)) {
                cacheHit = true;
            } else {
                using (ctyEntitiesDataSet.entitiesDataTable table = CtyEntitiesDataAdapter.GetDataByAdif((short)dxcc)) {
                    row = (table.Count > 0) ? table[0] : null;
                }
            }

            // cache result
            if (row != null && !cacheHit) {
                entitiesByIdCache.Add(dxcc, row);
            }

            return row;
        }

        /// <summary>
        /// Matches the exact decomposed callsign on qsoDate, with no prefix trimming and no
        /// caching. The first matching row wins.
        /// </summary>
        ctyExceptionsDataSet.exceptionsRow LookupException(string call, DateTime qsoDate) {
            ctyExceptionsDataSet.exceptionsRow row;
            using (ctyExceptionsDataSet.exceptionsDataTable table = CtyExceptionsDataAdapter.GetDataByCallDate(call, qsoDate, qsoDate)) {
                row = (table.Count > 0) ? table[0] : null;
            }
            return row;
        }
    }
}
