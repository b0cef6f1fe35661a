/*
 * Loads contacts from an HRD contacts table in an Access file through OleDb into a new LOGBOOK
 * DataTable, much as HrdV4MdbLoader does, but with its own static column map and with direct casts
 * for typed columns. The first constructor call builds the shared map and two SELECT texts. Fill
 * opens the file with the Jet provider and, if that open throws an OleDbException, with the ACE
 * provider. It then converts each non-null reader value by its target column name. Flags kept
 * across rows let the first non-empty station callsign switch on parsing of a user-defined field
 * into the FISTS columns. One specific OleDb error code makes Fill return false.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using QuavaVan.LogbookDataSetTableAdapters;

namespace QuavaVan
{
    class HrdV5MdbLoader
    {
        #region Fields

        /// <summary>
        /// Each value's runtime type is compared with this to skip database nulls, which leave the
        /// row's column at its default.
        /// </summary>
        private static readonly Type typeDbNull = typeof(DBNull);

        /// <summary>
        /// The source table, its mode column and its start-time column, handed to
        /// HrdMdbLoaderColumnMap when the map is built.
        /// </summary>
        private static readonly string tableName = "TABLE_HRD_CONTACTS_V01";
        private static readonly string modeColumnName = "COL_MODE";
        private static readonly string timeOnColumnName = "COL_TIME_ON";
        /// <summary>
        /// Shared by all instances and null until the first constructor runs. Its entry order gives
        /// the position of each value in a reader row.
        /// </summary>
        private static List<HrdMdbLoaderColumnMap.ColumnMapEntry> columnMap = null;

        /// <summary>
        /// Built once from the finished map. Fill uses the first when fists is true and the second
        /// otherwise.
        /// </summary>
        private static string selectStatementFistsTrue = null;
        private static string selectStatementFistsFalse = null;
        #endregion

        #region Constructors

        public HrdV5MdbLoader()
        {
            // Only the first instance builds the map. Later instances find columnMap set and reuse
            // it and both statements.
            if (columnMap == null)
            {
                HrdMdbLoaderColumnMap map = new HrdMdbLoaderColumnMap(tableName, modeColumnName, timeOnColumnName);
                // columnMap is taken before any entry is added, so the load loop depends on this
                // being the list that AddColumnMapEntry fills below, in the order written.
                columnMap = map.ColumnMap;

                // Add column map entries.

                map.AddColumnMapEntry(null, "COL_PRIMARY_KEY");
                map.AddColumnMapEntry(null, "COL_AGE");
                map.AddColumnMapEntry(null, "COL_BAND");
                map.AddColumnMapEntry(null, "COL_CALL");
                map.AddColumnMapEntry(null, "COL_COMMENT");
                map.AddColumnMapEntry(null, "COL_FREQ");
                map.AddColumnMapEntry(null, "COL_GRIDSQUARE");
                map.AddColumnMapEntry(null, "COL_MODE");
                map.AddColumnMapEntry(null, "COL_NAME");
                map.AddColumnMapEntry(null, "COL_NOTES");
                map.AddColumnMapEntry(null, "COL_QTH");
                map.AddColumnMapEntry(null, "COL_RST_RCVD");
                map.AddColumnMapEntry(null, "COL_RST_SENT");
                map.AddColumnMapEntry(null, "COL_RX_PWR");
                map.AddColumnMapEntry(null, "COL_SRX");
                map.AddColumnMapEntry(null, "COL_SRX_STRING");
                map.AddColumnMapEntry(null, "COL_STATE");
                map.AddColumnMapEntry(null, "COL_STATION_CALLSIGN");
                map.AddColumnMapEntry(null, "COL_STX");
                map.AddColumnMapEntry(null, "COL_TIME_OFF");
                map.AddColumnMapEntry(null, "COL_TIME_ON");
                map.AddColumnMapEntry(null, "COL_TX_PWR");
                map.AddColumnMapEntry(null, "COL_DXCC");
                map.AddColumnMapEntry(null, "COL_MY_COUNTRY");
                map.AddColumnMapEntry(null, "COL_OPERATOR");
                map.AddColumnMapEntry(null, "COL_OWNER_CALLSIGN");
                map.AddColumnMapEntry(null, "COL_MY_GRIDSQUARE");
                map.AddColumnMapEntry(null, "COL_COUNTRY");
                map.AddColumnMapEntry(null, "COL_STX_STRING");
                map.AddColumnMapEntry(null, "COL_CNTY");

                // User defined fields.
                map.AddColumnMapEntry(@"COL_USER_DEFINED_1", "COL_COMMENT");
                
                // The statements are built after the user-defined entry, so that entry is last in
                // map order. Its COL_COMMENT case therefore runs after both the station callsign
                // and the regular comment of the same row.
                selectStatementFistsTrue = map.GetSelectStatement(true);
                selectStatementFistsFalse = map.GetSelectStatement(false);
            }

        }
        #endregion

        #region Methods

        /// <summary>
        /// Loads the whole file by passing an empty mode and the full DateTime range. Returns true
        /// with tbl filled. Returns false with tbl null, or holding the rows read before the
        /// recognised OleDb error.
        /// </summary>
        public bool Fill(string hrdFileName, string reportFileName, bool fists, out LogbookDataSet.LOGBOOKDataTable tbl)
        {
            return Fill(hrdFileName, reportFileName, fists, string.Empty, DateTime.MinValue, DateTime.MaxValue, out tbl);
        }

        /// <summary>
        /// A start-time bound other than the full range throws an ApplicationException before any
        /// open. That exception is not an OleDbException, so it leaves this method.
        /// </summary>
        private bool Fill(string hrdFileName, string reportFileName, bool fists, string mode, DateTime minStartTime, DateTime maxStartTime, out LogbookDataSet.LOGBOOKDataTable tbl)
        {
            bool success = false;
            // The adapter supplies only its Connection. Rows are read with a hand-built command
            // and copied field by field.
            LOGBOOKTableAdapter tableAdapter = new LOGBOOKTableAdapter();
            tbl = null;

            // Connect to the Microsoft Access database.
            tableAdapter.Connection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + hrdFileName + "\"";

            try
            {
                // Execute the query, specifying filtering parameters for QSOs.
                if (minStartTime != DateTime.MinValue || maxStartTime != DateTime.MaxValue)
                    throw new ApplicationException("Not supported yet");

                // Filling the table adapter when the row set field names do not match the desired DataTable field names does not work.  The matched fields are found,
                // any un-matched fields in the row set are ignored, unmatched DataTable fields are left null (as expected).

                OleDbCommand command = tableAdapter.Connection.CreateCommand();
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = fists ? selectStatementFistsTrue : selectStatementFistsFalse;

                // The Jet provider is tried first. If its open throws an OleDbException, the
                // failure is logged, the connection string is switched to the ACE provider, and
                // the open is tried again.
                try
                {
                    command.Connection.Open();
                }
                catch(OleDbException excOleOpen)
                {
                    Logger.Log2(string.Format("Unable to open database using MDB provider {0}", hrdFileName), excOleOpen);
                    try
                    {
                        Logger.Log2("Re-trying with ACCDB provider");
                        tableAdapter.Connection.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=\"" + hrdFileName + "\"";
                        command.Connection.Open();
                    }
                    catch(InvalidOperationException excInOpt)
                    {
                        // If the ACE open throws InvalidOperationException, the Jet exception is
                        // rethrown, so the outer catch sees the first failure. An OleDbException
                        // from the ACE open is not caught here and goes to the outer catch
                        // directly.
                        Logger.Log2(string.Format("Unable to open database using ACCDB provider: {0}", hrdFileName), excInOpt);
                        throw excOleOpen;
                    }
                }

                // dataReader is local to the try block, so the finally block closes only the
                // connection.
                OleDbDataReader dataReader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                tbl = new LogbookDataSet.LOGBOOKDataTable();

                // Both flags last for the whole read, not one row. The first row with a non-empty
                // station callsign decides, once, whether later user-defined fields are parsed.
                bool stationCallFound = false;
                bool HrdV6FistsFieldsImport = false;
                while (dataReader.Read())
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)tbl.NewRow();

                    // Sized from the map, so reader column i is read as columnMap[i]. The SELECT
                    // columns must be in map order for each value to reach the right field.
                    object[] rowObjects = new object[columnMap.Count];
                    dataReader.GetValues(rowObjects);

                    for (int i = 0; i < rowObjects.Length; i++)
                    {
                        HrdMdbLoaderColumnMap.ColumnMapEntry entry = columnMap[i];
                        string dsColumnName = entry.DsColumnName;
                        int dsMaxLength = entry.DsMaxLength;
                        bool isDsTypeString = entry.DsTypeString;
                        
                        object obj = rowObjects[i];
                        Type type = obj.GetType();
                        // Database nulls skip the whole conversion, including the callsign check
                        // and the user-field parse.
                        if (type != typeDbNull)
                        {
                            string str = null;

                            // str is set only for string-typed targets. Example: a 12-character
                            // value with a maximum of 10 keeps its first 10 characters, and the
                            // cut is logged.
                            if (isDsTypeString)
                            {
                                str = (string)obj;
                                if (str.Length > dsMaxLength)
                                {
                                    int saveLength = str.Length;
                                    str = str.Substring(0, dsMaxLength);
                                    Logger.Log2(string.Format("Column truncated : Name {0} : Length {1} : MaxLength {2}", dsColumnName, saveLength.ToString(), dsMaxLength.ToString()));
                                }
                            }

                            // Dispatch is by the target name from the map entry. That lets two
                            // entries share the COL_COMMENT case.
                            switch (dsColumnName)
                            {

                                case "COL_PRIMARY_KEY":

                                    row.COL_PRIMARY_KEY = (int)obj;
                                    break;

                                case "COL_AGE":

                                    // Direct casts like this need the stored value to have exactly
                                    // the cast type. Otherwise an InvalidCastException leaves
                                    // Fill, because the outer catch handles only OleDbException.
                                    row.COL_AGE = (int)obj;
                                    break;

                                case "COL_BAND":

                                    row.COL_BAND = str;
                                    break;

                                case "COL_CALL":

                                    row.COL_CALL = str;
                                    break;

                                case "COL_COMMENT":

                                    // COL_USER_DEFINED_1 also targets COL_COMMENT and is told
                                    // apart by its source name. It is last in the map, so it
                                    // already sees a flag set by the same row. With the flag off,
                                    // the user field is skipped, so the comment read earlier in
                                    // the row stays.
                                    if (HrdV6FistsFieldsImport && entry.DbColumnName == @"COL_USER_DEFINED_1")
                                    {
                                        // The import image has Contactor's club and call string concatenated in this field, with 'CC' & a space being the separator,
                                        // e.g. '69 CC CALSANIA'. Other cases may be encountered, e.g. '69/CALSANIA', '69, CALSANIA' or just '69'.
                                        if (!string.IsNullOrEmpty(str))
                                        {
                                            try                                            
                                            {
                                                // The search ignores case, so 'cc' also splits. Only
                                                // a match after the first character splits the text.
                                                // A match at index 0, or no match, keeps the whole
                                                // text as the club part.
                                                int idx = str.IndexOf("CC", StringComparison.OrdinalIgnoreCase);
                                                string clubStr = string.Empty;
                                                string callStr = string.Empty;
                                                int clubInt = 0;
                                                int contactorInt = 0;

                                                // Example: '69 CC 1234' finds idx 3. The club part
                                                // is '69 ' and the call part is ' 1234'.
                                                if (idx > 0)
                                                {
                                                    clubStr = str.Substring(0, idx);
                                                    callStr = str.Substring(idx + 2);
                                                }
                                                else
                                                {
                                                    clubStr = str;
                                                }

                                                // Spaces and '#' are removed from both parts before
                                                // parsing, so '#69' reads as 69 and ' 1234' as 1234.
                                                clubStr = clubStr.Replace(" ", "").Replace("#", "");
                                                callStr = callStr.Replace(" ", "").Replace("#", "");

                                                // TryParse leaves 0 for text that is not a whole
                                                // number. A callsign after the separator therefore
                                                // gives no contactor number, and '69/...' with no
                                                // 'CC' gives no club number.
                                                int.TryParse(clubStr, out clubInt);
                                                int.TryParse(callStr, out contactorInt);

                                                // Only positive numbers are stored. A zero or a
                                                // failed parse leaves COL_FISTS or COL_FISTS_CC
                                                // unset.
                                                if (clubInt > 0)
                                                {
                                                    row.COL_FISTS = clubInt;
                                                }

                                                if (contactorInt > 0)
                                                {
                                                    row.COL_FISTS_CC = contactorInt;
                                                }
                                            }
                                            catch(Exception excLog)
                                            {
                                                // A failure here is logged, and the row goes on with
                                                // its remaining columns.
                                                Logger.Log2Box(excLog);
                                            }
                                        }                                    
                                    }
                                    else if (entry.DbColumnName != @"COL_USER_DEFINED_1")
                                    {
                                        // This is reached for the regular comment entry whatever
                                        // the flag is. A row with the flag on can keep this
                                        // comment and also gain FISTS values.
                                        row.COL_COMMENT = str;
                                    }
                                    break;

                                case "COL_FREQ":

                                    // The stored integer is divided by one million, e.g. 14074000
                                    // becomes 14.074. A result from 10.0 up to but not including
                                    // 10.1 is then raised to 10.1 when
                                    // Utilities.Allow30mFrequenciesBelow10x1MHz is set.
                                    row.COL_FREQ = (((int)obj) / 1000000.0);
                                    if (row.COL_FREQ >= 10.0 && row.COL_FREQ < 10.1 && Utilities.Allow30mFrequenciesBelow10x1MHz)
                                    {
                                        row.COL_FREQ = 10.1;
                                    }
                                    break;

                                case "COL_GRIDSQUARE":

                                    row.COL_GRIDSQUARE = str;
                                    break;

                                case "COL_MODE":

                                    row.COL_MODE = str;
                                    break;

                                case "COL_NAME":

                                    row.COL_NAME = str;
                                    break;

                                case "COL_NOTES":

                                    row.COL_NOTES = str;
                                    break;

                                case "COL_QTH":

                                    row.COL_QTH = str;
                                    break;

                                case "COL_RST_RCVD":

                                    // Kept as text, unlike HrdV4MdbLoader, which passes the value
                                    // through Utilities.ExtractRstV4.
                                    row.COL_RST_RCVD = str;
                                    break;

                                case "COL_RST_SENT":

                                    row.COL_RST_SENT = str;
                                    break;

                                case "COL_RX_PWR":

                                    // The stored value must be a double for this cast, as it must
                                    // for COL_TX_PWR below.
                                    row.COL_RX_PWR = (double)obj;
                                    break;

                                case "COL_SRX":

                                    row.COL_SRX = (int)obj;
                                    break;

                                case "COL_SRX_STRING":

                                    row.COL_SRX_STRING = str;
                                    break;

                                case "COL_STATE":

                                    row.COL_STATE = str;
                                    break;

                                case "COL_STATION_CALLSIGN":

                                    row.COL_STATION_CALLSIGN = str;
                                    // Only the first non-empty callsign of the whole read is
                                    // examined. ToUpper makes the marker match ignore case. Later
                                    // rows never change either flag, whatever their callsign.
                                    if (!stationCallFound && !string.IsNullOrEmpty(str))
                                    {
                                        if (str.ToUpper().Contains("CALSANIA")) { HrdV6FistsFieldsImport = true; }
                                        stationCallFound = true;
                                    }
                                    break;

                                case "COL_STX":

                                    row.COL_STX = (int)obj;
                                    break;

                                case "COL_TIME_OFF":

                                    row.COL_TIME_OFF = (System.DateTime)obj;
                                    break;

                                case "COL_TIME_ON":

                                    row.COL_TIME_ON = (System.DateTime)obj;
                                    break;

                                case "COL_TX_PWR":

                                    row.COL_TX_PWR = (double)obj;
                                    break;

                                case "COL_DXCC":

                                    // str is set only for string-typed targets, so text is taken
                                    // from the raw value here, which may be text or a number. Empty
                                    // text, and text int.Parse rejects, give UnknownDxcc. A parsed 0
                                    // is kept as 0.
                                    if (str == null) { str = obj.ToString(); }
                                    int dxcc;
                                    if (str == string.Empty) { dxcc = AdifDxcc.UnknownDxcc; }
                                    else { try { dxcc = int.Parse(str); } catch { dxcc = AdifDxcc.UnknownDxcc; } }
                                    row.COL_DXCC = dxcc;
                                    break;

                                case "COL_MY_COUNTRY":

                                    row.COL_MY_COUNTRY = str;
                                    break;

                                case "COL_OPERATOR":

                                    row.COL_OPERATOR = str;
                                    break;

                                case "COL_OWNER_CALLSIGN":

                                    row.COL_OWNER_CALLSIGN = str;
                                    break;

                                case "COL_MY_GRIDSQUARE":

                                    row.COL_MY_GRIDSQUARE = str;
                                    break;

                                case "COL_COUNTRY":

                                    row.COL_COUNTRY = str;
                                    break;
                                    
                                case "COL_STX_STRING":
                                    
                                    row.COL_STX_STRING = str;
                                    break;

                                case "COL_QSLRDATE":

                                    row.COL_QSLRDATE = (System.DateTime)obj;
                                    break;

                                case "COL_QSLSDATE":

                                    row.COL_QSLSDATE = (System.DateTime)obj;
                                    break;

                                case "COL_QSL_RCVD":

                                    row.COL_QSL_RCVD = str;
                                    break;

                                case "COL_QSL_SENT":

                                    row.COL_QSL_SENT = str;
                                    break;

                                case "COL_CNTY":

                                    row.COL_CNTY = str;
                                    break;

                                default:

                                    // A mapped target with no case here aborts the whole load. The
                                    // exception is not an OleDbException, so it leaves Fill after
                                    // the finally block closes the connection.
                                    throw new ApplicationException("Unknown database column " + dsColumnName);
                            }
                        }
                    }

                    // This runs after all columns of the row are copied, so a band read from the
                    // source is kept. Only an empty band with a positive frequency is derived
                    // through Utilities.AdifFrequencyToBand.
                    if (row.COL_BAND == string.Empty)
                    {
                        if (row.COL_FREQ > 0.0)
                            row.COL_BAND = Utilities.AdifFrequencyToBand(row.COL_FREQ);
                    }
                    
                    tbl.AddLOGBOOKRow(row);
                }

                // These closes run on success. The finally block closes the connection again on
                // every path.
                dataReader.Close();
                tableAdapter.Connection.Close();

                success = true;
            }
            catch (OleDbException excOle)
            {
                // Only this error code is turned into a false result. Any other OleDb error is
                // rethrown once finally has run.
                if (excOle.ErrorCode == -2147217865)
                {
                    success = false;
                }
                else
                    throw;
            }
            finally
            {
                tableAdapter.Connection.Close();
            }

            return success;
        }
        #endregion
    }
}
