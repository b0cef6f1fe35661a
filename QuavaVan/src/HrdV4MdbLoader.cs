/*
 * Reads the contact table of an Access file through OleDb and copies each record into a new
 * LOGBOOK DataTable. The first constructor call builds a static column map and two SELECT texts,
 * and every later instance reuses them. Fill picks one text by the fists flag, reads each reader
 * row by position in map order, and converts each non-null value according to its target column
 * name. String values are cut to the target column's maximum length, and an empty band is derived
 * from the frequency. One specific OleDb error code makes Fill return false; any other exception
 * leaves Fill after the connection is closed.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;
using QuavaVan.LogbookDataSetTableAdapters;

namespace QuavaVan
{
    class HrdV4MdbLoader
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
        private static readonly string tableName = "TBL_LOGBOOK";
        private static readonly string modeColumnName = "Mode";
        private static readonly string timeOnColumnName = "StartTime";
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

        public HrdV4MdbLoader()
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

                map.AddColumnMapEntry("PrimaryKey", "COL_PRIMARY_KEY");
                // In each pair the second name is the LOGBOOK column that Fill's switch dispatches
                // on, so every second name needs a case there or loading throws.
                map.AddColumnMapEntry("Station", "COL_CALL");
                map.AddColumnMapEntry("EndTime", "COL_TIME_OFF");
                map.AddColumnMapEntry("StartTime", "COL_TIME_ON");
                map.AddColumnMapEntry("ReportRecv", "COL_RST_RCVD");
                map.AddColumnMapEntry("ReportSent", "COL_RST_SENT");
                map.AddColumnMapEntry("BandMHz", "COL_BAND");
                map.AddColumnMapEntry("Mode", "COL_MODE");
                map.AddColumnMapEntry("Frequency", "COL_FREQ");
                map.AddColumnMapEntry("Locator", "COL_GRIDSQUARE");
                map.AddColumnMapEntry("Name", "COL_NAME");
                map.AddColumnMapEntry("QTH", "COL_QTH");
                map.AddColumnMapEntry("MyCallsign", "COL_STATION_CALLSIGN");
                map.AddColumnMapEntry("MyPower", "COL_TX_PWR");
                map.AddColumnMapEntry("LocationState", "COL_STATE");
                map.AddColumnMapEntry("StationAge", "COL_AGE");
                map.AddColumnMapEntry("Remark", "COL_COMMENT");
                map.AddColumnMapEntry("DXCC", "COL_DXCC");
                map.AddColumnMapEntry("MyCountry", "COL_MY_COUNTRY");
                map.AddColumnMapEntry("MyOperator", "COL_OPERATOR");
                map.AddColumnMapEntry("MyOwner", "COL_OWNER_CALLSIGN");
                map.AddColumnMapEntry("LocationCounty", "COL_CNTY");
                map.AddColumnMapEntry("MyLocator", "COL_MY_GRIDSQUARE");

                // The statements are built only after the last entry, since they come from the
                // finished map.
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
        /// A start-time bound other than the full range throws an ApplicationException before the
        /// connection is opened. That exception is not an OleDbException, so it leaves this method.
        /// </summary>
        private bool Fill(string hrdFileName, string reportFileName, bool fists, string mode, DateTime minStartTime, DateTime maxStartTime, out LogbookDataSet.LOGBOOKDataTable tbl)
        {
            bool success = false;
            // The adapter supplies only its Connection. Rows are read with a hand-built command
            // and copied field by field, as the comment below explains.
            LOGBOOKTableAdapter tableAdapter = new LOGBOOKTableAdapter();
            tbl = null;
            OleDbDataReader dataReader = null;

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

                // The connection stays open until the explicit close after the loop, or until the
                // finally block on an error path.
                command.Connection.Open();

                // SingleResult asks the provider for only the one result set of the SELECT.
                dataReader = command.ExecuteReader(System.Data.CommandBehavior.SingleResult);
                tbl = new LogbookDataSet.LOGBOOKDataTable();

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
                        if (obj.GetType() != typeDbNull)
                        {
                            string str = null;

                            // str is set only for string-typed targets, and the cases that read
                            // obj use the raw value instead. Example: a 12-character value with a
                            // maximum of 10 keeps its first 10 characters, and the cut is logged.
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

                            // Dispatch is by the target name from the map entry, not by position.
                            switch (dsColumnName)
                            {

                                case "COL_PRIMARY_KEY":

                                    row.COL_PRIMARY_KEY = (int)obj;
                                    break;

                                case "COL_CALL":

                                    row.COL_CALL = str;
                                    break;

                                case "COL_TIME_OFF":

                                    row.COL_TIME_OFF = (System.DateTime)obj;
                                    break;

                                case "COL_TIME_ON":

                                    row.COL_TIME_ON = (System.DateTime)obj;
                                    break;

                                case "COL_RST_RCVD":

                                    // The raw string goes to Utilities.ExtractRstV4, not the
                                    // truncated str.
                                    row.COL_RST_RCVD = Utilities.ExtractRstV4((string)obj);
                                    break;

                                case "COL_RST_SENT":

                                    row.COL_RST_SENT = Utilities.ExtractRstV4((string)obj);
                                    break;

                                case "COL_BAND":

                                    row.COL_BAND = str;
                                    break;

                                case "COL_MODE":

                                    row.COL_MODE = str;
                                    break;

                                case "COL_FREQ":

                                    // HRD text is converted to a double. A result from 10.0 up to
                                    // but not including 10.1, e.g. 10.05, is raised to 10.1 when
                                    // Utilities.Allow30mFrequenciesBelow10x1MHz is set.
                                    row.COL_FREQ = Utilities.Hrd4FrequencyToDouble((string)obj);
                                    if (row.COL_FREQ >= 10.0 && row.COL_FREQ < 10.1 && Utilities.Allow30mFrequenciesBelow10x1MHz)
                                    {
                                        row.COL_FREQ = 10.1;
                                    }
                                    break;

                                case "COL_GRIDSQUARE":

                                    row.COL_GRIDSQUARE = str;
                                    break;

                                case "COL_NAME":

                                    row.COL_NAME = str;
                                    break;

                                case "COL_QTH":

                                    row.COL_QTH = str;
                                    break;

                                case "COL_STATION_CALLSIGN":

                                    row.COL_STATION_CALLSIGN = str;
                                    break;

                                case "COL_TX_PWR":

                                    // Power text is converted by Utilities.PowerStringToDouble
                                    // rather than cast.
                                    row.COL_TX_PWR = Utilities.PowerStringToDouble((string)obj);
                                    break;

                                case "COL_STATE":

                                    row.COL_STATE = str;
                                    break;

                                case "COL_AGE":

                                    int age;
                                    // Text that does not parse gives 0. That, like any value of 0
                                    // or less, leaves COL_AGE unset. Example: '35' sets 35, and
                                    // 'n/a' sets nothing.
                                    int.TryParse((string)obj, out age);
                                    if (age > 0) { row.COL_AGE = age; }
                                    break;

                                case "COL_COMMENT":

                                    row.COL_COMMENT = str;
                                    break;

                                case "COL_DXCC":

                                    int dxcc;
                                    // A DXCC of 0, or text that cannot be parsed, is stored as
                                    // UnknownDxcc, so the column is never left unset for a
                                    // non-null value. The column may hold text or a number.
                                    try { dxcc = int.Parse(obj.ToString()); if (dxcc == 0) { dxcc = AdifDxcc.UnknownDxcc; } }
                                    catch { dxcc = AdifDxcc.UnknownDxcc; }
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

                                case "COL_CNTY":

                                    row.COL_CNTY = str;
                                    break;

                                case "COL_MY_GRIDSQUARE":

                                    row.COL_MY_GRIDSQUARE = str;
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

                // These closes run on success. The finally block repeats them for every path.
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
                // dataReader is still null when the error came before ExecuteReader returned.
                if (dataReader != null)
                    dataReader.Close();
                tableAdapter.Connection.Close();
            }

            return success;
        }
        #endregion
    }
}
