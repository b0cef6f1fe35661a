/*
 * Maps callsigns, DXCC numbers and country names to one another using three tables, entities,
 * exceptions and prefixes, held in a database file in the application folder and reached through
 * static table adapters that are opened on first use. A callsign lookup first tries the exceptions
 * table with the whole decomposed call. It then tries the prefixes table with ever shorter leading
 * parts of the call, and finally the entities table to turn the matched ADIF number into a name
 * valid on the QSO date. LoadDatabaseFromXml empties the three tables and refills them from XML
 * elements. The combo-box lists are built once from the entities table and cached in static fields
 * shared by every instance. An instance counter kept by the constructor and finalizer decides when
 * the shared adapters are closed.
 */
namespace QuavaVan
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using QuavaVan.Properties;
    using static CountryList;

    internal class CountryListCl4 : CountryList
    {
        #region Private Fields

        /// <summary>
        /// Name of the countries file. CountriesAppPath joins it to the application folder, and
        /// DeSerialize copies it there from the installation folder when it is missing.
        /// </summary>
        private const string CountriesFileName = "cty.tsv";

        /// <summary>
        /// Date/Time boundaries for MS Access
        /// </summary>
        private static readonly DateTime accessMinDateTime = new DateTime(1899, 12, 30);
        /// <summary>
        /// SetCtyRowDefaults writes these into null date columns, giving an undated row the widest
        /// validity window the columns hold.
        /// </summary>
        private static readonly DateTime accessMaxDateTime = new DateTime(9999, 12, 31, 23, 59, 59);

        /// <summary>
        /// Full path to country file in application folder
        /// </summary>
        private static string _countriesAppPath = null;

        /// <summary>
        /// Every adapter getter uses the connection string built from this path, so all three
        /// adapters reach the same database file. The path sits inside single quotes in Data
        /// Source.
        /// </summary>
        private static readonly string ctyDatabasePath = Utilities.ProductNameAppPath + @"\cty.mdb";
        private static readonly string ctyDbConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source='" + ctyDatabasePath + @"'";

        /// <summary>
        /// Each adapter is created by its static property on first use, which also opens that
        /// adapter's own connection. The finalizer releases them once the last instance is gone.
        /// </summary>
        private static ctyEntitiesDataSetTableAdapters.entitiesTableAdapter _ctyEntitiesDataAdapter = null;
        private static ctyExceptionsDataSetTableAdapters.exceptionsTableAdapter _ctyExceptionsDataAdapter = null;
        private static ctyPrefixesDataSetTableAdapters.prefixesTableAdapter _ctyPrefixesDataAdapter = null;

        /// <summary>
        /// Sorted array of DXCC entries
        /// </summary>
        private static DxccEntry[] comboArray;

        /// <summary>
        /// Cached names for a new log sheet. Unlike comboArray it holds plain strings, with
        /// NoCountry first.
        /// </summary>
        private static string[] comboArrayNewLogSheet;

        /// <summary>
        /// Per instance, while the caches and adapters are static. Each public lookup calls
        /// Initialize first when this is false.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// Number of live instances sharing the static adapters.
        /// </summary>
        private static int instanceCount = 0;

        #endregion Private Fields

        #region Internal Constructors

        internal CountryListCl4()
        {
            // Counts live instances so the finalizer knows when the static adapters have no user
            // left. Interlocked keeps the count right, because finalizers run on the finalizer
            // thread while constructors run elsewhere.
            System.Threading.Interlocked.Increment(ref instanceCount);
        }

        #endregion Internal Constructors

        #region Destructors

        /// <summary>
        /// The adapters are static, so they are disposed only when the last live instance is
        /// finalized. Resetting the fields to null lets the getters build fresh ones on next use.
        /// </summary>
        ~CountryListCl4()
        {
            // Example: with three instances created, the first two finalizers drop the count to 2
            // and then 1 and return. Only the third sees 0, and only it closes and disposes the
            // adapters.
            if (System.Threading.Interlocked.Decrement(ref instanceCount) > 0)
            {
                return;
            }

            // Each adapter is released in its own try block, so a failure on one still lets the
            // others be closed and disposed. Exceptions are swallowed because a finalizer has no
            // caller to report to.
            try
            {
                if (_ctyEntitiesDataAdapter != null)
                {
                    if (_ctyEntitiesDataAdapter.Connection.State == System.Data.ConnectionState.Open)
                    {
                        _ctyEntitiesDataAdapter.Connection.Close();
                    }

                    _ctyEntitiesDataAdapter.Dispose();
                    _ctyEntitiesDataAdapter = null;
                }
            }
            catch
            {
            }// Not interested

            try
            {
                if (_ctyExceptionsDataAdapter != null)
                {
                    if (_ctyExceptionsDataAdapter.Connection.State == System.Data.ConnectionState.Open)
                    {
                        _ctyExceptionsDataAdapter.Connection.Close();
                    }

                    _ctyExceptionsDataAdapter.Dispose();
                    _ctyExceptionsDataAdapter = null;
                }
            }
            catch
            {
            }// Not interested

            try
            {
                if (_ctyPrefixesDataAdapter != null)
                {
                    if (_ctyPrefixesDataAdapter.Connection.State == System.Data.ConnectionState.Open)
                    {
                        _ctyPrefixesDataAdapter.Connection.Close();
                    }

                    _ctyPrefixesDataAdapter.Dispose();
                    _ctyPrefixesDataAdapter = null;
                }
            }
            catch
            {
            }// Not interested
        }

        #endregion Destructors
        #region Public Properties

        /// <summary>
        /// Built on first read and reused afterwards. The value depends only on the application
        /// folder and the fixed file name.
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
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Does nothing when the file is absent.
        /// </summary>
        public override void DeleteCountriesFile()
        {
            // Remove the file
            FileInfo fi = new FileInfo(CountriesAppPath);
            if (fi.Exists)
            {
                // FileInfo.Delete fails on a read-only file, so the flag is cleared first. The XOR
                // turns the bit off only because the test has just shown it is set.
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // Remove read-only
                    fi.Attributes ^= FileAttributes.ReadOnly;
                }
                fi.Delete();
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Fills the null columns of an entity row before the row is added, so later reads of these
        /// typed properties don't throw on DBNull. cqz becomes -1, the text columns become empty,
        /// start and end widen to the Access limits, and whitelist becomes 0 with the same wide
        /// window.
        /// </summary>
        private static void SetCtyRowDefaults(ctyEntitiesDataSet.entitiesRow row)
        {
            if (row.IscqzNull())
            {
                row.cqz = -1;
            }

            if (row.IscontNull())
            {
                row.cont = string.Empty;
            }

            if (row.Is_longNull())
            {
                row._long = string.Empty;
            }

            if (row.IslatNull())
            {
                row.lat = string.Empty;
            }

            if (row.IsstartNull())
            {
                row.start = accessMinDateTime;
            }

            if (row.IsendNull())
            {
                row.end = accessMaxDateTime;
            }
            // The whitelist columns exist only on entity rows, which is why this overload has
            // three checks more than the exceptions and prefixes overloads.
            if (row.IswhitelistNull())
            {
                row.whitelist = 0;
            }
            if (row.Iswhitelist_startNull())
            {
                row.whitelist_start = accessMinDateTime;
            }
            if (row.Iswhitelist_endNull())
            {
                row.whitelist_end = accessMaxDateTime;
            }
        }

        /// <summary>
        /// Gives exception rows the same defaults as the entity overload for the columns they
        /// share: cqz -1, empty text, and the full date window.
        /// </summary>
        private static void SetCtyRowDefaults(ctyExceptionsDataSet.exceptionsRow row)
        {
            if (row.IscqzNull())
            {
                row.cqz = -1;
            }

            if (row.IscontNull())
            {
                row.cont = string.Empty;
            }

            if (row.Is_longNull())
            {
                row._long = string.Empty;
            }

            if (row.IslatNull())
            {
                row.lat = string.Empty;
            }

            if (row.IsstartNull())
            {
                row.start = accessMinDateTime;
            }

            if (row.IsendNull())
            {
                row.end = accessMaxDateTime;
            }
        }

        /// <summary>
        /// Prefix rows get defaults identical to exception rows. Their start and end are then the
        /// dates sent with LookupPrefix's query.
        /// </summary>
        private static void SetCtyRowDefaults(ctyPrefixesDataSet.prefixesRow row)
        {
            if (row.IscqzNull())
            {
                row.cqz = -1;
            }

            if (row.IscontNull())
            {
                row.cont = string.Empty;
            }

            if (row.Is_longNull())
            {
                row._long = string.Empty;
            }

            if (row.IslatNull())
            {
                row.lat = string.Empty;
            }

            if (row.IsstartNull())
            {
                row.start = accessMinDateTime;
            }

            if (row.IsendNull())
            {
                row.end = accessMaxDateTime;
            }
        }

        /// <summary>
        /// Replaces the whole content of the three tables. It deletes every row, builds new typed
        /// tables from the XML children, and pushes each table through its adapter's Update:
        /// entities first, then exceptions, then prefixes. Each child element of a record sets the
        /// column it names. An unexpected name or an unparsable value is logged and stops the
        /// reading of that record, but the row is still defaulted and added with whatever columns
        /// were already set.
        /// </summary>
        private void LoadDatabaseFromXml(XmlElement clEntities,
                                          XmlElement clExceptions,
                                          XmlElement clPrefixes)
        {
            int rows = 0;

            // entities
            ctyEntitiesDataSetTableAdapters.entitiesTableAdapter entitiesTA = CtyEntitiesDataAdapter;
            ctyEntitiesDataSet.entitiesDataTable entitiesData = new ctyEntitiesDataSet.entitiesDataTable();
            ctyEntitiesDataSet.entitiesRow entitiesRow;

            // exceptions
            ctyExceptionsDataSetTableAdapters.exceptionsTableAdapter exceptionsTA = CtyExceptionsDataAdapter;
            ctyExceptionsDataSet.exceptionsDataTable exceptionsData = new ctyExceptionsDataSet.exceptionsDataTable();
            ctyExceptionsDataSet.exceptionsRow exceptionsRow;

            // prefixes
            ctyPrefixesDataSetTableAdapters.prefixesTableAdapter prefixesTA = CtyPrefixesDataAdapter;
            ctyPrefixesDataSet.prefixesDataTable prefixesData = new ctyPrefixesDataSet.prefixesDataTable();
            ctyPrefixesDataSet.prefixesRow prefixesRow;

            // Entities
            // Delete all existing records
            System.Data.OleDb.OleDbCommand c_cmd = entitiesTA.Connection.CreateCommand();
            // The command runs on the entities adapter's connection. Because every adapter opens
            // the same database file, the three DELETE statements also empty the exceptions and
            // prefixes tables.
            c_cmd.CommandText = "DELETE FROM entities";
            rows = c_cmd.ExecuteNonQuery();
            // Exceptions
            // Delete all existing records
            c_cmd.CommandText = "DELETE FROM exceptions";
            rows = c_cmd.ExecuteNonQuery();
            // Prefixes
            // Delete all existing records
            c_cmd.CommandText = "DELETE FROM prefixes";
            rows = c_cmd.ExecuteNonQuery();

            // Now insert the entities
            foreach (XmlElement clEntity in clEntities)
            {
                // The new row stays detached until AddentitiesRow. Columns that no child element
                // names remain null until SetCtyRowDefaults fills them.
                entitiesRow = entitiesData.NewentitiesRow();

                foreach (XmlElement ele in clEntity.ChildNodes)
                {
                    // The try wraps the whole switch, so the ArgumentException from the default
                    // case and any FormatException from XmlConvert land in the same catch.
                    try
                    {
                        switch (ele.Name)
                        {
                            case "adif":
                                entitiesRow.adif = XmlConvert.ToInt16(ele.InnerText);
                                break;

                            case "name":
                                entitiesRow.name = ele.InnerText;
                                break;

                            case "prefix":
                                entitiesRow.prefix = ele.InnerText;
                                break;

                            case "deleted":
                                // XmlConvert.ToBoolean accepts "true", "false", "1" and "0", and
                                // the result is stored as byte 1 or 0. For example, "true" gives 1
                                // and "0" gives 0.
                                entitiesRow.deleted = XmlConvert.ToBoolean(ele.InnerText) == true ? (byte)1 : (byte)0;
                                break;

                            case "cqz":
                                entitiesRow.cqz = XmlConvert.ToInt16(ele.InnerText);
                                break;

                            case "cont":
                                entitiesRow.cont = ele.InnerText;
                                break;

                            case "long":  // 'long' is a C# keyword
                                entitiesRow._long = ele.InnerText;
                                break;

                            case "lat":
                                entitiesRow.lat = ele.InnerText;
                                break;

                            case "start":
                                // Utc mode converts a value that carries an offset into UTC. For
                                // example, 12:00+02:00 is stored as 10:00.
                                entitiesRow.start = XmlConvert.ToDateTime(ele.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            case "end":
                                entitiesRow.end = XmlConvert.ToDateTime(ele.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            case "whitelist":
                                entitiesRow.whitelist = XmlConvert.ToBoolean(ele.InnerText) == true ? (byte)1 : (byte)0;
                                break;

                            case "whitelist_start":
                                entitiesRow.whitelist_start = XmlConvert.ToDateTime(ele.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            case "whitelist_end":
                                entitiesRow.whitelist_end = XmlConvert.ToDateTime(ele.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            default:
                                // An element this switch does not know counts as bad data. The
                                // message names the element and its content, so the log shows what
                                // was skipped.
                                throw new ArgumentException("CountryListCl4.LoadDatabaseFromXml: Unexpected entity child element " + ele.Name + "=" + ele.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        // break leaves the child loop, so later children of this record are not
                        // read. The partly filled row still goes through SetCtyRowDefaults and is
                        // added below.
                        Logger.Log2("Exception processing entities element " + clEntity.OuterXml, ex);
                        break;
                    }
                }
                // Set some defaults
                SetCtyRowDefaults(entitiesRow);

                // Add to table
                entitiesData.AddentitiesRow(entitiesRow);
            }

            // Add the "no country" entity
            entitiesRow = entitiesData.NewentitiesRow();
            // Added after the XML entities so that adif 0 has a row. GetComboArray takes that row
            // for the first combo entry, and LookupEntity by number can find it.
            entitiesRow.adif = 0; // NoCountry
            entitiesRow.name = NoCountry;
            entitiesRow.prefix = "ZQZ";
            entitiesRow.deleted = 0;
            SetCtyRowDefaults(entitiesRow);
            entitiesData.AddentitiesRow(entitiesRow);

            // Update sends each row in Added state through the adapter's insert command.
            entitiesTA.Update(entitiesData);

            // Debug check of all entities
            ctyEntitiesDataSet.entitiesDataTable entitiesData2 = entitiesTA.GetData();
            // Reads the entities back and writes each adif and name to debug output.
            // Debug.WriteLine calls are compiled only into builds that define DEBUG.
            foreach (ctyEntitiesDataSet.entitiesRow er in entitiesData2.Rows)
            {
                System.Diagnostics.Debug.WriteLine(string.Format("{0} {1}", er.adif, er.name));
            }

            // Exceptions
            // Now insert the exceptions
            foreach (XmlElement clException in clExceptions)
            {
                exceptionsRow = exceptionsData.NewexceptionsRow();
                // The record number comes from an attribute, not a child element, and is parsed
                // outside the try. GetAttribute gives an empty string for a missing attribute, and
                // ToInt32 then throws out of this method instead of the error being logged.
                exceptionsRow.record = XmlConvert.ToInt32(clException.GetAttribute("record"));

                foreach (XmlElement ele in clException.ChildNodes)
                {
                    try
                    {
                        switch (ele.Name)
                        {
                            case "call":
                                exceptionsRow.call = ele.InnerText;
                                break;

                            case "entity":
                                exceptionsRow.entity = ele.InnerText;
                                break;

                            case "adif":
                                exceptionsRow.adif = XmlConvert.ToInt16(ele.InnerText);
                                break;

                            case "cqz":
                                exceptionsRow.cqz = XmlConvert.ToInt16(ele.InnerText);
                                break;

                            case "cont":
                                exceptionsRow.cont = ele.InnerText;
                                break;

                            case "long":  // 'long' is a C# keyword
                                exceptionsRow._long = ele.InnerText;
                                break;

                            case "lat":
                                exceptionsRow.lat = ele.InnerText;
                                break;

                            case "start":
                                exceptionsRow.start = XmlConvert.ToDateTime(ele.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            case "end":
                                exceptionsRow.end = XmlConvert.ToDateTime(ele.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            default:
                                throw new ArgumentException("CountryListCl4.LoadDatabaseFromXml: Unexpected exception child element " + ele.Name + "=" + ele.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log2("Exception processing exceptions element " + clException.OuterXml, ex);
                        break;
                    }
                }
                // Set some defaults
                SetCtyRowDefaults(exceptionsRow);

                // Add to table
                exceptionsData.Rows.Add(exceptionsRow);
            }

            // Exception rows are committed only after the entities Update has finished.
            exceptionsTA.Update(exceptionsData);

            // Prefixes
            // Now insert the prefixes
            foreach (XmlElement clPrefix in clPrefixes)
            {
                prefixesRow = prefixesData.NewprefixesRow();
                // Same rule as for exceptions: a missing or non-numeric record attribute throws
                // out of LoadDatabaseFromXml, because the parse sits outside the try.
                prefixesRow.record = XmlConvert.ToInt32(clPrefix.GetAttribute("record"));

                foreach (XmlElement ele in clPrefix.ChildNodes)
                {
                    try
                    {
                        switch (ele.Name)
                        {
                            case "call":
                                prefixesRow.call = ele.InnerText;
                                break;

                            case "entity":
                                prefixesRow.entity = ele.InnerText;
                                break;

                            case "adif":
                                prefixesRow.adif = XmlConvert.ToInt16(ele.InnerText);
                                break;

                            case "cqz":
                                prefixesRow.cqz = XmlConvert.ToInt16(ele.InnerText);
                                break;

                            case "cont":
                                prefixesRow.cont = ele.InnerText;
                                break;

                            case "long":  // 'long' is a C# keyword
                                prefixesRow._long = ele.InnerText;
                                break;

                            case "lat":
                                prefixesRow.lat = ele.InnerText;
                                break;

                            case "start":
                                prefixesRow.start = XmlConvert.ToDateTime(ele.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            case "end":
                                prefixesRow.end = XmlConvert.ToDateTime(ele.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            default:
                                throw new ArgumentException("CountryListCl4.LoadDatabaseFromXml: Unexpected prefix child element " + ele.Name + "=" + ele.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log2("Exception processing prefixes element " + clPrefix.OuterXml, ex);
                        break;
                    }
                }
                // Set some defaults
                SetCtyRowDefaults(prefixesRow);

                // Add to table
                prefixesData.Rows.Add(prefixesRow);
            }

            // The last of the three updates. The entities and exceptions have already been
            // committed by their own Update calls.
            prefixesTA.Update(prefixesData);
        }

        /// <summary>
        /// Sets the connection string and opens the connection when the adapter is first built, so
        /// callers get an adapter that is already open. The adapter stays cached in the static
        /// field until the finalizer sets it back to null.
        /// </summary>
        private static ctyEntitiesDataSetTableAdapters.entitiesTableAdapter CtyEntitiesDataAdapter
        {
            get
            {
                if (_ctyEntitiesDataAdapter == null)
                {
                    _ctyEntitiesDataAdapter = new ctyEntitiesDataSetTableAdapters.entitiesTableAdapter();
                    _ctyEntitiesDataAdapter.Connection.ConnectionString = ctyDbConnectionString;
                    // Open is called here and nowhere else in this class. If it throws, the field
                    // keeps the unopened adapter, and the next call returns that adapter without
                    // trying again.
                    _ctyEntitiesDataAdapter.Connection.Open();
                }
                return _ctyEntitiesDataAdapter;
            }
        }

        private static ctyExceptionsDataSetTableAdapters.exceptionsTableAdapter CtyExceptionsDataAdapter
        {
            get
            {
                if (_ctyExceptionsDataAdapter == null)
                {
                    _ctyExceptionsDataAdapter = new ctyExceptionsDataSetTableAdapters.exceptionsTableAdapter();
                    _ctyExceptionsDataAdapter.Connection.ConnectionString = ctyDbConnectionString;
                    _ctyExceptionsDataAdapter.Connection.Open();
                }
                return _ctyExceptionsDataAdapter;
            }
        }

        private static ctyPrefixesDataSetTableAdapters.prefixesTableAdapter CtyPrefixesDataAdapter
        {
            get
            {
                if (_ctyPrefixesDataAdapter == null)
                {
                    _ctyPrefixesDataAdapter = new ctyPrefixesDataSetTableAdapters.prefixesTableAdapter();
                    _ctyPrefixesDataAdapter.Connection.ConnectionString = ctyDbConnectionString;
                    _ctyPrefixesDataAdapter.Connection.Open();
                }
                return _ctyPrefixesDataAdapter;
            }
        }

        /// <summary>
        /// Returns at once. The first real database work happens in the adapter getters when a
        /// lookup needs them.
        /// </summary>
        internal override void Initialize()
        {
            // No need to explicitly deserialize this for CL4
            // The CL4 data is stored in a database accessed by the table adapters

            initialized = true;
            return;
        }

        /// <summary>
        /// Find a callsign on the date of the QSO
        /// </summary>
        /// <param name="rawCallsign">Callsign to find</param>
        /// <param name="qsoDate">Date of the QSO</param>
        /// <param name="dxcc">DXCC number found, -1 if not found</param>
        /// <param name="country">Country found</param>
        private void FindCallsign(string rawCallsign, DateTime qsoDate, out int dxcc, out string country)
        {
            string lookupCallsign;
            string callsignPortablePrefixOrSuffix;
            string callsignSuffix;
            string callsignMmPortableOperationSuffix;
            ctyExceptionsDataSet.exceptionsRow exceptionRow;
            ctyPrefixesDataSet.prefixesRow prefixRow;
            ctyEntitiesDataSet.entitiesRow entityRow;

            bool gotOne;

            // Not-found values, left in place when neither table matches.
            dxcc = -1;
            country = string.Empty;

            // Decompose the callsign into:
            // callsign without portable prefix and suffix and "/MM, /QRP etc,
            // portable callsign prefix if present,
            // callsign suffix if present
            lookupCallsign = Callsign.DecomposeCallsign(rawCallsign,
                                                        out callsignPortablePrefixOrSuffix,
                                                        out callsignSuffix,
                                                        out callsignMmPortableOperationSuffix);

            // Look up call in exceptions
            exceptionRow = LookupException(lookupCallsign, qsoDate);
            // An exceptions match wins over any prefix match. Its adif is used as the answer, and
            // the country text comes from the entities table through that number, not from the
            // exception row. For example, an exception row with adif 223 yields dxcc 223 and the
            // entity name stored for 223.
            if (exceptionRow != null)
            {
                // Found in exceptions what we want to lookup against
                dxcc = exceptionRow.adif;
                country = CountryList.NormalizeCountryCase(GetDxccCountryByNumber(dxcc));

                gotOne = true;
            }
            else
            {
                gotOne = false;
            }

            // Prefix path: longest prefix match first, then the entity for the matched adif, which
            // must be valid on qsoDate. If either step fails, the result is dxcc -1 and an empty
            // country.
            if (!gotOne)
            {
                // Look up call in prefixes
                prefixRow = LookupCallsign(lookupCallsign,
                                           qsoDate,
                                           callsignMmPortableOperationSuffix);
                if (prefixRow == null)
                {
                    dxcc = -1;
                    country = string.Empty;
                    return;
                }

                // Look up entity
                entityRow = LookupEntity(prefixRow, qsoDate);
                // Also null when the entity exists but qsoDate falls outside its start to end
                // window.
                if (entityRow == null)
                {
                    dxcc = -1;
                    country = string.Empty;
                    return;
                }

                string prefixCountry = entityRow.name;
                int prefixDxcc = entityRow.adif;

                // Normalize the case of country
                prefixCountry = CountryList.NormalizeCountryCase(prefixCountry);

                country = prefixCountry;
                dxcc = prefixDxcc;
            }

            return;
        }

        /// <summary>
        /// dxcc comes back as -1 with an empty country when no table matches.
        /// </summary>
        public override int GetDxccCountryByCallsign(string callsign, DateTime date, out string country)
        {
            if (!initialized)
                Initialize();

            int dxcc;

            FindCallsign(callsign, date, out dxcc, out country);

            return dxcc;
        }

        public override int GetDxccCountryByNumber(int dxcc, out string country)
        {
            if (!initialized)
                Initialize();

            int returnDxcc;

            // Number 0 is answered without a query and gives (0, NoCountry). A number with no row,
            // or whose name is empty, gives (-1, ""). Otherwise the result is the number with its
            // name in normalized case. No date check is made here.
            if (dxcc == 0)
            {
                // "", No country provided
                country = CountryList.NoCountry;
                returnDxcc = dxcc;
            }
            else
            {
                ctyEntitiesDataSet.entitiesRow ctyDataRow = LookupEntity(dxcc);
                country = ctyDataRow != null ? ctyDataRow.name : null;

                // Also catches a null name, which is what country holds when the lookup found no
                // row.
                if (string.IsNullOrEmpty(country))
                {
                    country = string.Empty;
                    returnDxcc = -1;
                }
                else
                {
                    country = CountryList.NormalizeCountryCase(country);
                    returnDxcc = dxcc;
                }
            }

            return returnDxcc;
        }

        public override string GetDxccContinentByNumber(int dxcc, out string continent)
        {
            if (!initialized)
                Initialize();

            continent = string.Empty;
                        
            // The continent comes straight from the cont column, which SetCtyRowDefaults leaves
            // empty when the XML gave none. Number 0 and unknown numbers also give an empty
            // string. The value is both returned and passed out.
            if (dxcc == 0)
            {
                // "", No country provided
                return continent;
            }
            else
            {
                ctyEntitiesDataSet.entitiesRow ctyDataRow = LookupEntity(dxcc);
                if (ctyDataRow == null)
                {
                   return continent;
                }

                continent = ctyDataRow.cont;
                return continent;
            }
        }

        public override int GetDxccCountryByName(string country, DateTime date)
        {
            if (!initialized)
                Initialize();

            int dxcc = AdifDxcc.UnknownDxcc;

            ctyEntitiesDataSet.entitiesRow ctyDataRow;

            // The name is upper-cased before the query, and the date is sent for both date
            // parameters. Only the first returned row is used. With no row, the method returns
            // AdifDxcc.UnknownDxcc.
            using (ctyEntitiesDataSet.entitiesDataTable entitiesTable = CtyEntitiesDataAdapter.GetDataByNameDate(country.ToUpper(), date, date))
            {
                ctyDataRow = entitiesTable.Count > 0 ? entitiesTable[0] : null;
            }

            if (ctyDataRow != null)
            {
                dxcc = ctyDataRow.adif;
            }

            return dxcc;
        }

        /// <summary>
        /// Reloads the database from an XML file under a fixed source folder, then runs sample
        /// callsign lookups against the new data.
        /// </summary>
        public override void Serialize()
        {
            // Test routine to exercise the CountryListCl4 and load the cty database from cty.xml
            string sourcePath = @"D:\dralevel\source\repos\projects\QuavaVan";
            // ChangeExtension replaces only the final extension, so cty.tsv becomes cty.xml next
            // to it.
            string ctyXmlFile = System.IO.Path.ChangeExtension(sourcePath + @"\QuavaVan\cty.tsv", ".xml");
            string inputCtyTsvFile = sourcePath + @"\QuavaVan\cty.tsv";
            string outputCtyTsvFile = System.IO.Path.ChangeExtension(inputCtyTsvFile, ".old.tsv");

            // Load XML from file
            System.Xml.XmlDocument doc = new XmlDocument();
            doc.Load(ctyXmlFile);

            XmlElement el;
            // Takes the first element with each name found anywhere under the root, and ignores
            // any further elements with the same name.
            el = (XmlElement)doc.DocumentElement.GetElementsByTagName("entities")[0];
            XmlElement clEntities = el;
            el = (XmlElement)doc.DocumentElement.GetElementsByTagName("exceptions")[0];
            XmlElement clExceptions = el;
            el = (XmlElement)doc.DocumentElement.GetElementsByTagName("prefixes")[0];
            XmlElement clPrefixes = el;

            // Empties and rewrites the three tables, so the lookups below see only the freshly
            // loaded data.
            LoadDatabaseFromXml(clEntities, clExceptions, clPrefixes);

            // Test only
            TestLookup("DRALEVEL");
            TestLookup("GM0ZZZ/P");
            TestLookup("GW3/DRALEVEL/MM");
            TestLookup("KD6ZZZ");
            TestLookup("ZC4ZZZ");
            TestLookup("4U1ITU");
            TestLookup("4U1UN");
            TestLookup("GB3BUX");
        }

        /// <summary>
        /// Only makes sure the countries file exists in the application folder, by copying the
        /// installed one; it reads nothing. An existing file is left as it is. If the copy fails,
        /// the error is logged and shown to the user, and the method returns without the file.
        /// </summary>
        private void DeSerialize()
        {
            if (!File.Exists(CountriesAppPath))
            {
                try
                {
                    File.Copy(Utilities.InstallationPath + @"\" + CountriesFileName, CountriesAppPath);
                }
                catch (Exception ex)
                {
                    Logger.Log("CountryListCl4.DeSerialize",
                               string.Format("Unable to set up Countries from file {0} to file {1}", Utilities.InstallationPath + @"\" + CountriesFileName, CountriesAppPath),
                               ex);

                    MessageBox.Show("Unable to set up Countries" + "\r\n\r\n" + ex.Message,
                                    "Unable to Set Up Countries",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                    return;
                }
            }

            return;
        }

        /// <summary>
        /// Built on the first call and cached statically, so later calls return the same array even
        /// after the database is reloaded. maxEntities only sets the initial capacity, and the list
        /// grows past it as needed.
        /// </summary>
        public override CountryList.DxccEntry[] GetComboArray()
        {
            // Lookup list required for EditQsoForm and options form
            if (comboArray == null)
            {
                if (!initialized)
                    Initialize();

                List<CountryList.DxccEntry> list = new List<CountryList.DxccEntry>(maxEntities);
                CountryList.DxccEntry emptyDxccEntry = null;

                foreach (ctyEntitiesDataSet.entitiesRow er in CtyEntitiesDataAdapter.GetData())
                {
                    string name = er.name;
                    int adif = er.adif;
                    CountryList.DxccEntry dxccEntry = new CountryList.DxccEntry(CountryList.NormalizeCountryCase(name), adif);
                    // Held aside so the adif 0 entry is not sorted in with the real names and can
                    // be put at index 0 after the sort.
                    if (adif == 0)
                    {
                        emptyDxccEntry = dxccEntry;
                    }
                    else
                    {
                        list.Add(dxccEntry);
                    }
                }

                // Sorting uses DxccEntry's own comparison.
                list.Sort();
                list.Insert(0, emptyDxccEntry);

                comboArray = list.ToArray();
            }

            return comboArray;
        }

        /// <summary>
        /// Works like GetComboArray but yields strings. The no-country row is recognized by its
        /// name rather than by adif 0.
        /// </summary>
        public override string[] GetComboArrayNewLogSheet()
        {
            // Lookup list required for EditQsoForm and options form
            if (comboArrayNewLogSheet == null)
            {
                if (!initialized)
                    Initialize();

                List<string> list = new List<string>(maxEntities);

                foreach (ctyEntitiesDataSet.entitiesRow er in CtyEntitiesDataAdapter.GetData())
                {
                    // Compared against the stored name before case normalization, so the row
                    // skipped is the one whose name equals NoCountry exactly as loaded.
                    if (er.name != CountryList.NoCountry)
                    {
                        list.Add(CountryList.NormalizeCountryCase(er.name));
                    }
                }

                list.Sort();
                list.Insert(0, CountryList.NoCountry);

                comboArrayNewLogSheet = list.ToArray();
            }

            return comboArrayNewLogSheet;
        }

        /// <summary>
        /// Look up a callsign, searching progressively through shorter and shorter versions of the callsign.
        /// </summary>
        /// <param name="callsign">Callsign to lokup</param>
        /// <param name="qsoDate">Date of the QSO</param>
        /// <param name="callsignSuffix">Suffix of the callsign</param>
        /// <returns>Row containing the longest, and presumably most specific, prefix match</returns>
        private ctyPrefixesDataSet.prefixesRow LookupCallsign(string callsign, DateTime qsoDate, string callsignSuffix)
        {
            ctyPrefixesDataSet.prefixesRow prefixRow = null;

            // See if the callsign suffix exists, and is a USA or Canada suffix (K/W or VO/VE)
            if (Callsign.IsUsaSuffix(callsignSuffix) || Callsign.IsCanadaSuffix(callsignSuffix))
            {
                // Use the suffix
                prefixRow = LookupCallsign(callsignSuffix, qsoDate);
            }

            // Falls back to the whole call when the suffix is not a USA or Canada one, or when
            // looking up the suffix finds nothing.
            if (prefixRow == null)
            {
                // Use the entire callsign
                prefixRow = LookupCallsign(callsign, qsoDate);
            }

            return prefixRow;
        }

        /// <summary>
        /// Longest prefix match. It upper-cases the call, tries it whole, and drops the last
        /// character each round until a row is found or nothing is left. For example, AB1CD tries
        /// AB1CD, AB1C, AB1, AB, A; a hit on AB1 ends the loop. An empty call returns null without
        /// any query.
        /// </summary>
        private ctyPrefixesDataSet.prefixesRow LookupCallsign(string callsign, DateTime qsoDate)
        {
            ctyPrefixesDataSet.prefixesRow prefixRow = null;

            string callsignPrefix = callsign.ToUpper();
            while (prefixRow == null && callsignPrefix.Length >= 1)
            {
                prefixRow = LookupPrefix(callsignPrefix, qsoDate);

                // Nothing found this time so try again with one less character
                callsignPrefix = callsignPrefix.Substring(0, callsignPrefix.Length - 1);
            }

            return prefixRow;
        }

        /// <summary>
        /// Look up a row in the prefixes table
        /// </summary>
        /// <param name="callsignPrefix">Callsign prefix to search for</param>
        /// <param name="qsoDate">Date/Time of the search</param>
        /// <returns>DataRow containing the ADIF DXCC number for the callsign prefix</returns>
        private ctyPrefixesDataSet.prefixesRow LookupPrefix(string callsignPrefix, DateTime qsoDate)
        {
            ctyPrefixesDataSet.prefixesRow prefixRow;

            // The date goes into both date parameters of the query. When several rows come back,
            // only the first is used.
            using (ctyPrefixesDataSet.prefixesDataTable prefixesTable = CtyPrefixesDataAdapter.GetDataByCallDate(callsignPrefix, qsoDate, qsoDate))
            {
                prefixRow = prefixesTable.Count > 0 ? prefixesTable[0] : null;
            }

            return prefixRow;
        }

        /// <summary>
        /// Finds the entity for the prefix's adif and accepts it only when qsoDate lies within the
        /// entity's start and end, both ends inclusive. A QSO exactly at end passes; one a second
        /// later gets null. Only the first row for the adif is checked.
        /// </summary>
        private ctyEntitiesDataSet.entitiesRow LookupEntity(ctyPrefixesDataSet.prefixesRow prefixesRow, DateTime qsoDate)
        {
            ctyEntitiesDataSet.entitiesRow ctyDataRow;

            using (ctyEntitiesDataSet.entitiesDataTable entitiesTable = CtyEntitiesDataAdapter.GetDataByAdif(prefixesRow.adif))
            {
                ctyDataRow = entitiesTable.Count > 0 ? entitiesTable[0] : null;
            }

            if (ctyDataRow == null)
            {
                return null;
            }

            DateTime date_start = ctyDataRow.start;
            DateTime date_end = ctyDataRow.end;

            // SetCtyRowDefaults gave null dates the Access limits, so an entity loaded without
            // start or end passes this check for any date between them.
            if (qsoDate < date_start || qsoDate > date_end)
            {
                ctyDataRow = null;
            }

            return ctyDataRow;
        }

        /// <summary>
        /// No date check, unlike the overload that takes a prefix row. The number is cast to short
        /// for the Int16 column, and the cast truncates without checking, so 65537 becomes 1.
        /// </summary>
        private ctyEntitiesDataSet.entitiesRow LookupEntity(int dxcc)
        {
            ctyEntitiesDataSet.entitiesRow ctyDataRow;

            using (ctyEntitiesDataSet.entitiesDataTable entitiesTable = CtyEntitiesDataAdapter.GetDataByAdif((short)dxcc))
            {
                ctyDataRow = entitiesTable.Count > 0 ? entitiesTable[0] : null;
            }

            return ctyDataRow;
        }

        /// <summary>
        /// Look up a row in the cty exceptions table
        /// </summary>
        /// <param name="call">Callsign to find</param>
        /// <param name="qsoDate">Date/Time of the search</param>
        /// <returns>DataRow containing the ADIF DXCC number for the Callsign</returns>
        private ctyExceptionsDataSet.exceptionsRow LookupException(string call, DateTime qsoDate)
        {
            ctyExceptionsDataSet.exceptionsRow exceptionsRow;

            // Exact match on the decomposed call, with no shortening. The call is passed as given,
            // without the upper-casing that LookupCallsign applies.
            using (ctyExceptionsDataSet.exceptionsDataTable exceptionsTable = CtyExceptionsDataAdapter.GetDataByCallDate(call, qsoDate, qsoDate))
            {
                exceptionsRow = exceptionsTable.Count > 0 ? exceptionsTable[0] : null;
            }

            return exceptionsRow;
        }

        #endregion Private Methods
    }
}
