// Typed DataSet for the old TABLE_HRD_CONTACTS_V01 table inside logbook.mdb, read only by the 2.6.0
// logbook upgrade. Written by hand in the style of the Visual Studio DataSet generator with only the
// members the upgrade uses.
using System;
using System.Data;
using System.Data.OleDb;

namespace QuavaVan
{
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    public partial class HRD_LogbookDataSet : DataSet
    {
        [Serializable]
        public partial class TABLE_HRD_CONTACTS_V01DataTable : DataTable, System.Collections.IEnumerable
        {
            /// <summary>
            /// Pairs of column name and one-letter type code, 32 columns in all. Even positions
            /// hold names and odd positions hold the codes passed with them to
            /// LogbookDataSet.InitColumns. The codes line up with the row getters below; for
            /// example, COL_FREQ is D and read as double, and COL_TIME_ON is T and read as
            /// DateTime. GetData builds its SELECT list from the same array, so a column added here
            /// is both created and queried, but it needs its own getter and null test on the row to
            /// be read.
            /// </summary>
            internal static readonly string[] ColumnSpecs = new string[]
            {
                "COL_AGE", "I",
                "COL_BAND", "S",
                "COL_CALL", "S",
                "COL_CNTY", "S",
                "COL_COMMENT", "S",
                "COL_COUNTRY", "S",
                "COL_DXCC", "S",
                "COL_FREQ", "D",
                "COL_GRIDSQUARE", "S",
                "COL_MODE", "S",
                "COL_MY_COUNTRY", "S",
                "COL_MY_GRIDSQUARE", "S",
                "COL_NAME", "S",
                "COL_OPERATOR", "S",
                "COL_OWNER_CALLSIGN", "S",
                "COL_QSLRDATE", "T",
                "COL_QSLSDATE", "T",
                "COL_QSL_RCVD", "S",
                "COL_QSL_SENT", "S",
                "COL_QTH", "S",
                "COL_RST_RCVD", "S",
                "COL_RST_SENT", "S",
                "COL_RX_PWR", "D",
                "COL_SRX", "I",
                "COL_SRX_STRING", "S",
                "COL_STATE", "S",
                "COL_STATION_CALLSIGN", "S",
                "COL_STX", "I",
                "COL_STX_STRING", "S",
                "COL_TIME_OFF", "T",
                "COL_TIME_ON", "T",
                "COL_TX_PWR", "D",
            };

            /// <summary>
            /// Creates an empty table with its name set and its columns added in ColumnSpecs order.
            /// </summary>
            public TABLE_HRD_CONTACTS_V01DataTable()
            {
                this.TableName = "TABLE_HRD_CONTACTS_V01";
                // BeginInit and EndInit bracket the column setup, so the table finishes
                // initialising once, after all columns are added.
                this.BeginInit();
                LogbookDataSet.InitColumns(this, ColumnSpecs);
                this.EndInit();
            }

            /// <summary>
            /// Lets foreach run over the table directly, yielding its rows, which are
            /// TABLE_HRD_CONTACTS_V01Row instances because of NewRowFromBuilder.
            /// </summary>
            public virtual System.Collections.IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
            /// <summary>
            /// DataTable calls this when cloning or copying, so a copy is again this typed table
            /// with the same columns.
            /// </summary>
            protected override DataTable CreateInstance() { return new TABLE_HRD_CONTACTS_V01DataTable(); }
            /// <summary>
            /// Every row the table creates, including those added by Fill, is built as the typed
            /// row class, so rows can be cast to it.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TABLE_HRD_CONTACTS_V01Row(builder); }
            protected override Type GetRowType() { return typeof(TABLE_HRD_CONTACTS_V01Row); }
        }

        public partial class TABLE_HRD_CONTACTS_V01Row : DataRow
        {
            /// <summary>
            /// Internal, so code outside this assembly gets rows only from the table, through
            /// NewRowFromBuilder.
            /// </summary>
            internal TABLE_HRD_CONTACTS_V01Row(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Each property reads its column through LogbookDataSet.Get, with the type matching
            /// that column's code. How a null field is read is decided there, so callers can test
            /// with the matching IsCOL_...Null method first.
            /// </summary>
            public int COL_AGE { get { return LogbookDataSet.Get<int>(this, "COL_AGE"); } }
            public string COL_BAND { get { return LogbookDataSet.Get<string>(this, "COL_BAND"); } }
            public string COL_CALL { get { return LogbookDataSet.Get<string>(this, "COL_CALL"); } }
            public string COL_CNTY { get { return LogbookDataSet.Get<string>(this, "COL_CNTY"); } }
            public string COL_COMMENT { get { return LogbookDataSet.Get<string>(this, "COL_COMMENT"); } }
            public string COL_COUNTRY { get { return LogbookDataSet.Get<string>(this, "COL_COUNTRY"); } }
            public string COL_DXCC { get { return LogbookDataSet.Get<string>(this, "COL_DXCC"); } }
            public double COL_FREQ { get { return LogbookDataSet.Get<double>(this, "COL_FREQ"); } }
            public string COL_GRIDSQUARE { get { return LogbookDataSet.Get<string>(this, "COL_GRIDSQUARE"); } }
            public string COL_MODE { get { return LogbookDataSet.Get<string>(this, "COL_MODE"); } }
            public string COL_MY_COUNTRY { get { return LogbookDataSet.Get<string>(this, "COL_MY_COUNTRY"); } }
            public string COL_MY_GRIDSQUARE { get { return LogbookDataSet.Get<string>(this, "COL_MY_GRIDSQUARE"); } }
            public string COL_NAME { get { return LogbookDataSet.Get<string>(this, "COL_NAME"); } }
            public string COL_OPERATOR { get { return LogbookDataSet.Get<string>(this, "COL_OPERATOR"); } }
            public string COL_OWNER_CALLSIGN { get { return LogbookDataSet.Get<string>(this, "COL_OWNER_CALLSIGN"); } }
            public DateTime COL_QSLRDATE { get { return LogbookDataSet.Get<DateTime>(this, "COL_QSLRDATE"); } }
            public DateTime COL_QSLSDATE { get { return LogbookDataSet.Get<DateTime>(this, "COL_QSLSDATE"); } }
            public string COL_QSL_RCVD { get { return LogbookDataSet.Get<string>(this, "COL_QSL_RCVD"); } }
            public string COL_QSL_SENT { get { return LogbookDataSet.Get<string>(this, "COL_QSL_SENT"); } }
            public string COL_QTH { get { return LogbookDataSet.Get<string>(this, "COL_QTH"); } }
            public string COL_RST_RCVD { get { return LogbookDataSet.Get<string>(this, "COL_RST_RCVD"); } }
            public string COL_RST_SENT { get { return LogbookDataSet.Get<string>(this, "COL_RST_SENT"); } }
            public double COL_RX_PWR { get { return LogbookDataSet.Get<double>(this, "COL_RX_PWR"); } }
            public int COL_SRX { get { return LogbookDataSet.Get<int>(this, "COL_SRX"); } }
            public string COL_SRX_STRING { get { return LogbookDataSet.Get<string>(this, "COL_SRX_STRING"); } }
            public string COL_STATE { get { return LogbookDataSet.Get<string>(this, "COL_STATE"); } }
            public string COL_STATION_CALLSIGN { get { return LogbookDataSet.Get<string>(this, "COL_STATION_CALLSIGN"); } }
            public int COL_STX { get { return LogbookDataSet.Get<int>(this, "COL_STX"); } }
            public string COL_STX_STRING { get { return LogbookDataSet.Get<string>(this, "COL_STX_STRING"); } }
            public DateTime COL_TIME_OFF { get { return LogbookDataSet.Get<DateTime>(this, "COL_TIME_OFF"); } }
            public DateTime COL_TIME_ON { get { return LogbookDataSet.Get<DateTime>(this, "COL_TIME_ON"); } }
            public double COL_TX_PWR { get { return LogbookDataSet.Get<double>(this, "COL_TX_PWR"); } }

            /// <summary>
            /// Each test uses DataRow.IsNull by column name, which is true when the field holds
            /// DBNull.
            /// </summary>
            public bool IsCOL_AGENull() { return this.IsNull("COL_AGE"); }
            public bool IsCOL_BANDNull() { return this.IsNull("COL_BAND"); }
            public bool IsCOL_CALLNull() { return this.IsNull("COL_CALL"); }
            public bool IsCOL_CNTYNull() { return this.IsNull("COL_CNTY"); }
            public bool IsCOL_COMMENTNull() { return this.IsNull("COL_COMMENT"); }
            public bool IsCOL_COUNTRYNull() { return this.IsNull("COL_COUNTRY"); }
            public bool IsCOL_DXCCNull() { return this.IsNull("COL_DXCC"); }
            public bool IsCOL_FREQNull() { return this.IsNull("COL_FREQ"); }
            public bool IsCOL_GRIDSQUARENull() { return this.IsNull("COL_GRIDSQUARE"); }
            public bool IsCOL_MODENull() { return this.IsNull("COL_MODE"); }
            public bool IsCOL_MY_COUNTRYNull() { return this.IsNull("COL_MY_COUNTRY"); }
            public bool IsCOL_MY_GRIDSQUARENull() { return this.IsNull("COL_MY_GRIDSQUARE"); }
            public bool IsCOL_NAMENull() { return this.IsNull("COL_NAME"); }
            public bool IsCOL_OPERATORNull() { return this.IsNull("COL_OPERATOR"); }
            public bool IsCOL_OWNER_CALLSIGNNull() { return this.IsNull("COL_OWNER_CALLSIGN"); }
            public bool IsCOL_QSLRDATENull() { return this.IsNull("COL_QSLRDATE"); }
            public bool IsCOL_QSLSDATENull() { return this.IsNull("COL_QSLSDATE"); }
            public bool IsCOL_QSL_RCVDNull() { return this.IsNull("COL_QSL_RCVD"); }
            public bool IsCOL_QSL_SENTNull() { return this.IsNull("COL_QSL_SENT"); }
            public bool IsCOL_QTHNull() { return this.IsNull("COL_QTH"); }
            public bool IsCOL_RST_RCVDNull() { return this.IsNull("COL_RST_RCVD"); }
            public bool IsCOL_RST_SENTNull() { return this.IsNull("COL_RST_SENT"); }
            public bool IsCOL_RX_PWRNull() { return this.IsNull("COL_RX_PWR"); }
            public bool IsCOL_SRXNull() { return this.IsNull("COL_SRX"); }
            public bool IsCOL_SRX_STRINGNull() { return this.IsNull("COL_SRX_STRING"); }
            public bool IsCOL_STATENull() { return this.IsNull("COL_STATE"); }
            public bool IsCOL_STATION_CALLSIGNNull() { return this.IsNull("COL_STATION_CALLSIGN"); }
            public bool IsCOL_STXNull() { return this.IsNull("COL_STX"); }
            public bool IsCOL_STX_STRINGNull() { return this.IsNull("COL_STX_STRING"); }
            public bool IsCOL_TIME_OFFNull() { return this.IsNull("COL_TIME_OFF"); }
            public bool IsCOL_TIME_ONNull() { return this.IsNull("COL_TIME_ON"); }
            public bool IsCOL_TX_PWRNull() { return this.IsNull("COL_TX_PWR"); }
        }
    }
}

namespace QuavaVan.HRD_LogbookDataSetTableAdapters
{
    [System.ComponentModel.DesignerCategory("code")]
    public partial class TABLE_HRD_CONTACTS_V01TableAdapter : System.ComponentModel.Component
    {
        /// <summary>
        /// Held for the adapter's lifetime; the Connection getter creates it on first use.
        /// </summary>
        private OleDbConnection _connection;

        /// <summary>
        /// Created with no connection string; code in this assembly must set one before GetData,
        /// which runs its query through this same connection.
        /// </summary>
        internal OleDbConnection Connection
        {
            get
            {
                if (this._connection == null)
                {
                    this._connection = new OleDbConnection();
                }
                return this._connection;
            }
        }

        /// <summary>
        /// Runs a SELECT of every column named in ColumnSpecs, in that order, against this table
        /// and returns a newly filled typed table. Fill opens the connection if it is closed,
        /// closes it again afterwards, and matches result columns to table columns by name.
        /// </summary>
        public virtual HRD_LogbookDataSet.TABLE_HRD_CONTACTS_V01DataTable GetData()
        {
            string[] specs = HRD_LogbookDataSet.TABLE_HRD_CONTACTS_V01DataTable.ColumnSpecs;
            string columns = string.Empty;
            // Steps by 2 over the name entries only; the first three give "COL_AGE, COL_BAND,
            // COL_CALL", with a separator before every name but the first.
            for (int i = 0; i < specs.Length; i += 2)
            {
                columns += (i == 0 ? string.Empty : ", ") + specs[i];
            }
            OleDbDataAdapter adapter = new OleDbDataAdapter();
            adapter.SelectCommand = new OleDbCommand("SELECT " + columns + " FROM TABLE_HRD_CONTACTS_V01", this.Connection);
            HRD_LogbookDataSet.TABLE_HRD_CONTACTS_V01DataTable dataTable = new HRD_LogbookDataSet.TABLE_HRD_CONTACTS_V01DataTable();
            // Each fetched record becomes a typed row through NewRowFromBuilder.
            adapter.Fill(dataTable);
            return dataTable;
        }
    }
}
