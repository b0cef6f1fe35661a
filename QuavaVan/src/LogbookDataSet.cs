// Typed DataSet for the LOGBOOK table of the internal logbook (logbook.mdb), written by hand in the
// style of the Visual Studio DataSet generator with only the members the program uses. Column types
// and lengths follow the CREATE TABLE and the column upgrades in QsoLogBook.cs. The table adapter
// holds its own OleDbConnection (see stubs/OleDb).
using System;
using System.Data;
using System.Data.OleDb;

namespace QuavaVan
{
    [Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    public partial class LogbookDataSet : DataSet
    {
        public LogbookDataSet()
        {
            this.DataSetName = "LogbookDataSet";
            this.Tables.Add(new LOGBOOKDataTable());
        }

        /// <summary>
        /// Column specs as name, type pairs: K counter key, I long, D double, T date/time, or the
        /// text column's maximum length.
        /// </summary>
        internal static void InitColumns(DataTable table, string[] specs)
        {
            // The loop reads the specs two at a time: specs[i] is the column name and specs[i + 1]
            // its type code. For example, "COL_BAND", "10" falls to the default case and becomes a
            // string column with MaxLength 10. An array of odd length would throw
            // IndexOutOfRangeException when it reads the type of its last name.
            for (int i = 0; i < specs.Length; i += 2)
            {
                DataColumn column;
                switch (specs[i + 1])
                {
                    // A counter key counts down from -1 (seed -1, step -1), so rows created in
                    // memory get keys -1, -2, -3 and so on. These stay apart from keys of zero or
                    // more that are loaded from the database. The insert command leaves this
                    // column out, so the database assigns the stored key.
                    case "K":
                        column = new DataColumn(specs[i], typeof(int));
                        column.AutoIncrement = true;
                        column.AutoIncrementSeed = -1;
                        column.AutoIncrementStep = -1;
                        column.AllowDBNull = false;
                        column.Unique = true;
                        table.Columns.Add(column);
                        // Setting PrimaryKey lets Rows.Find look rows up by key, and it makes Fill
                        // match incoming rows on this column. If a second K spec appeared, it
                        // would replace this key, though both columns would stay unique.
                        table.PrimaryKey = new DataColumn[] { column };
                        // The continue skips the shared Add below, because this column has already
                        // been added. Adding the same DataColumn to the table a second time would
                        // throw.
                        continue;
                    case "I": column = new DataColumn(specs[i], typeof(int)); break;
                    case "D": column = new DataColumn(specs[i], typeof(double)); break;
                    case "T": column = new DataColumn(specs[i], typeof(DateTime)); break;
                    // An "S" spec gives a string column with no MaxLength limit.
                    case "S": column = new DataColumn(specs[i], typeof(string)); break;
                    default:
                        // Any other code must be an integer length, or int.Parse throws
                        // FormatException and the table cannot be built. Once MaxLength is set,
                        // assigning a longer string to the column throws.
                        column = new DataColumn(specs[i], typeof(string));
                        column.MaxLength = int.Parse(specs[i + 1]);
                        break;
                }
                table.Columns.Add(column);
            }
        }

        /// <summary>
        /// The cast unboxes the stored value. When the cell holds DBNull.Value, the cast to int,
        /// double, DateTime or string throws InvalidCastException, which is rethrown as
        /// StrongTypingException naming the column and table. An unknown column name throws from
        /// the row indexer and is not caught here. Callers that can meet nulls should test the
        /// matching IsCOL_...Null method first.
        /// </summary>
        internal static T Get<T>(DataRow row, string column)
        {
            try
            {
                return (T)row[column];
            }
            catch (InvalidCastException e)
            {
                throw new StrongTypingException("The value for column '" + column + "' in table '" + row.Table.TableName + "' is DBNull.", e);
            }
        }

        [Serializable]
        public partial class LOGBOOKDataTable : DataTable, System.Collections.IEnumerable
        {
            /// <summary>
            /// These are name and type pairs, in the form InitColumns reads. Their order sets the
            /// column order of the table and the order of the columns and positional parameters in
            /// every command InitAdapter builds. COL_PRIMARY_KEY must stay the first pair, because
            /// InitAdapter cuts the text "COL_PRIMARY_KEY, " from the front of the column list. The
            /// array is static and shared, so changing it changes every table and adapter built
            /// afterwards.
            /// </summary>
            internal static readonly string[] ColumnSpecs = new string[]
            {
                "COL_PRIMARY_KEY", "K",
                "COL_AGE", "I",
                "COL_BAND", "10",
                "COL_CALL", "32",
                "COL_CNTY", "32",
                "COL_CLUBLOG_QSO_UPLOAD_DATE", "T",
                "COL_CLUBLOG_QSO_UPLOAD_DETAILS", "255",
                "COL_CLUBLOG_QSO_UPLOAD_STATUS", "1",
                "COL_COMMENT", "536870910",
                "COL_COUNTRY", "64",
                "COL_DXCC", "I",
                "COL_EQSL_QSLRDATE", "T",
                "COL_EQSL_QSLSDATE", "T",
                "COL_EQSL_QSL_RCVD", "1",
                "COL_EQSL_QSL_SENT", "1",
                "COL_EQSL_QSL_DETAILS", "255",
                "COL_FISTS", "I",
                "COL_FISTS_CC", "I",
                "COL_FREQ", "D",
                "COL_GRIDSQUARE", "12",
                "COL_IOTA", "10",
                "COL_IOTA_ISLAND_ID", "I",
                "COL_LOTW_QSLRDATE", "T",
                "COL_LOTW_QSLSDATE", "T",
                "COL_LOTW_QSL_RCVD", "1",
                "COL_LOTW_QSL_SENT", "1",
                "COL_LOTW_QSL_DETAILS", "255",
                "COL_MODE", "20",
                "COL_MY_COUNTRY", "64",
                "COL_MY_DXCC", "I",
                "COL_MY_FISTS", "I",
                "COL_MY_GRIDSQUARE", "12",
                "COL_MY_IOTA", "10",
                "COL_MY_IOTA_ISLAND_ID", "I",
                "COL_MY_RIG", "255",
                "COL_MY_SOTA_REF", "20",
                "COL_NAME", "128",
                "COL_NOTES", "536870910",
                "COL_OPERATOR", "32",
                "COL_OWNER_CALLSIGN", "32",
                "COL_QSLMSG", "255",
                "COL_QSLRDATE", "T",
                "COL_QSLSDATE", "T",
                "COL_QSL_RCVD", "1",
                "COL_QSL_SENT", "1",
                "COL_QSO_COMPLETE", "3",
                "COL_QTH", "64",
                "COL_RST_RCVD", "32",
                "COL_RST_SENT", "32",
                "COL_RX_PWR", "D",
                "COL_SKCC", "16",
                "COL_SOTA_REF", "20",
                "COL_SRX", "I",
                "COL_SRX_STRING", "32",
                "COL_STATE", "32",
                "COL_STATION_CALLSIGN", "32",
                "COL_STX", "I",
                "COL_STX_STRING", "32",
                "COL_SUBMODE", "20",
                "COL_TIME_OFF", "T",
                "COL_TIME_ON", "T",
                "COL_TX_PWR", "D",
                "COL_PROP_MODE", "20",
                "COL_MY_ANTENNA", "128",
                "COL_MORSE_KEY_INFO", "536870910",
                "COL_MORSE_KEY_TYPE", "3",
                "COL_MY_MORSE_KEY_INFO", "536870910",
                "COL_MY_MORSE_KEY_TYPE", "3",
            };

            public LOGBOOKDataTable()
            {
                // The name LOGBOOK matches the table that the adapter's commands query.
                this.TableName = "LOGBOOK";
                this.BeginInit();
                InitColumns(this, ColumnSpecs);
                // The HRD loaders read a new row's band and frequency to derive the band, also
                // when the database gave neither.
                this.Columns["COL_BAND"].DefaultValue = string.Empty;
                // Because of these defaults, the COL_BAND and COL_FREQ getters of a newly created
                // row return an empty string and 0.0 instead of throwing StrongTypingException. A
                // row filled from the database still holds DBNull wherever the database value is
                // null.
                this.Columns["COL_FREQ"].DefaultValue = 0.0;
                this.EndInit();
            }

            /// <summary>
            /// Only some columns have accessors. Each accessor looks its column up by name on every
            /// call, so renaming a spec without renaming the accessor makes the accessor return
            /// null.
            /// </summary>
            public DataColumn COL_BANDColumn { get { return this.Columns["COL_BAND"]; } }
            public DataColumn COL_CALLColumn { get { return this.Columns["COL_CALL"]; } }
            public DataColumn COL_CNTYColumn { get { return this.Columns["COL_CNTY"]; } }
            public DataColumn COL_COMMENTColumn { get { return this.Columns["COL_COMMENT"]; } }
            public DataColumn COL_GRIDSQUAREColumn { get { return this.Columns["COL_GRIDSQUARE"]; } }
            public DataColumn COL_MODEColumn { get { return this.Columns["COL_MODE"]; } }
            public DataColumn COL_MY_GRIDSQUAREColumn { get { return this.Columns["COL_MY_GRIDSQUARE"]; } }
            public DataColumn COL_MY_RIGColumn { get { return this.Columns["COL_MY_RIG"]; } }
            public DataColumn COL_MY_SOTA_REFColumn { get { return this.Columns["COL_MY_SOTA_REF"]; } }
            public DataColumn COL_NAMEColumn { get { return this.Columns["COL_NAME"]; } }
            public DataColumn COL_OPERATORColumn { get { return this.Columns["COL_OPERATOR"]; } }
            public DataColumn COL_OWNER_CALLSIGNColumn { get { return this.Columns["COL_OWNER_CALLSIGN"]; } }
            public DataColumn COL_QSLMSGColumn { get { return this.Columns["COL_QSLMSG"]; } }
            public DataColumn COL_QTHColumn { get { return this.Columns["COL_QTH"]; } }
            public DataColumn COL_RST_RCVDColumn { get { return this.Columns["COL_RST_RCVD"]; } }
            public DataColumn COL_RST_SENTColumn { get { return this.Columns["COL_RST_SENT"]; } }
            public DataColumn COL_SOTA_REFColumn { get { return this.Columns["COL_SOTA_REF"]; } }
            public DataColumn COL_SRX_STRINGColumn { get { return this.Columns["COL_SRX_STRING"]; } }
            public DataColumn COL_STATEColumn { get { return this.Columns["COL_STATE"]; } }
            public DataColumn COL_STATION_CALLSIGNColumn { get { return this.Columns["COL_STATION_CALLSIGN"]; } }
            public DataColumn COL_MY_ANTENNAColumn { get { return this.Columns["COL_MY_ANTENNA"]; } }
            public DataColumn COL_MORSE_KEY_INFOColumn { get { return this.Columns["COL_MORSE_KEY_INFO"]; } }
            public DataColumn COL_MY_MORSE_KEY_INFOColumn { get { return this.Columns["COL_MY_MORSE_KEY_INFO"]; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder builds every row of this table as a
            /// LOGBOOKRow. The new row already has the next negative key and the defaults above,
            /// but it stays detached until AddLOGBOOKRow adds it.
            /// </summary>
            public LOGBOOKRow NewLOGBOOKRow() { return (LOGBOOKRow)this.NewRow(); }
            public void AddLOGBOOKRow(LOGBOOKRow row) { this.Rows.Add(row); }
            /// <summary>
            /// Enumerating the table enumerates its Rows collection, so a foreach over the table
            /// yields the rows themselves, each of which can be cast to LOGBOOKRow.
            /// </summary>
            public virtual System.Collections.IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
            /// <summary>
            /// Base-class operations that need a fresh table of the same kind get a
            /// LOGBOOKDataTable, with the full column set, from this method.
            /// </summary>
            protected override DataTable CreateInstance() { return new LOGBOOKDataTable(); }
            /// <summary>
            /// Every row that the table creates, including rows added by the adapter's Fill, comes
            /// through this method as a LOGBOOKRow, so the typed properties work on all of them.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LOGBOOKRow(builder); }
            protected override Type GetRowType() { return typeof(LOGBOOKRow); }
        }

        public partial class LOGBOOKRow : DataRow
        {
            /// <summary>
            /// Rows are built only by the table, through NewRowFromBuilder.
            /// </summary>
            internal LOGBOOKRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Every property reads through Get, which throws StrongTypingException on DBNull, and
            /// writes by boxing the value into the column. Setting COL_PRIMARY_KEY to a key that
            /// another row already has breaks the unique constraint and throws ConstraintException.
            /// </summary>
            public int COL_PRIMARY_KEY { get { return Get<int>(this, "COL_PRIMARY_KEY"); } set { this["COL_PRIMARY_KEY"] = value; } }
            public int COL_AGE { get { return Get<int>(this, "COL_AGE"); } set { this["COL_AGE"] = value; } }
            /// <summary>
            /// A string that is longer than the column's MaxLength (10 here) is refused when it is
            /// set, not when the row is saved.
            /// </summary>
            public string COL_BAND { get { return Get<string>(this, "COL_BAND"); } set { this["COL_BAND"] = value; } }
            public string COL_CALL { get { return Get<string>(this, "COL_CALL"); } set { this["COL_CALL"] = value; } }
            public string COL_CNTY { get { return Get<string>(this, "COL_CNTY"); } set { this["COL_CNTY"] = value; } }
            public System.DateTime COL_CLUBLOG_QSO_UPLOAD_DATE { get { return Get<System.DateTime>(this, "COL_CLUBLOG_QSO_UPLOAD_DATE"); } set { this["COL_CLUBLOG_QSO_UPLOAD_DATE"] = value; } }
            public string COL_CLUBLOG_QSO_UPLOAD_DETAILS { get { return Get<string>(this, "COL_CLUBLOG_QSO_UPLOAD_DETAILS"); } set { this["COL_CLUBLOG_QSO_UPLOAD_DETAILS"] = value; } }
            public string COL_CLUBLOG_QSO_UPLOAD_STATUS { get { return Get<string>(this, "COL_CLUBLOG_QSO_UPLOAD_STATUS"); } set { this["COL_CLUBLOG_QSO_UPLOAD_STATUS"] = value; } }
            public string COL_COMMENT { get { return Get<string>(this, "COL_COMMENT"); } set { this["COL_COMMENT"] = value; } }
            public string COL_COUNTRY { get { return Get<string>(this, "COL_COUNTRY"); } set { this["COL_COUNTRY"] = value; } }
            public int COL_DXCC { get { return Get<int>(this, "COL_DXCC"); } set { this["COL_DXCC"] = value; } }
            public System.DateTime COL_EQSL_QSLRDATE { get { return Get<System.DateTime>(this, "COL_EQSL_QSLRDATE"); } set { this["COL_EQSL_QSLRDATE"] = value; } }
            public System.DateTime COL_EQSL_QSLSDATE { get { return Get<System.DateTime>(this, "COL_EQSL_QSLSDATE"); } set { this["COL_EQSL_QSLSDATE"] = value; } }
            public string COL_EQSL_QSL_RCVD { get { return Get<string>(this, "COL_EQSL_QSL_RCVD"); } set { this["COL_EQSL_QSL_RCVD"] = value; } }
            public string COL_EQSL_QSL_SENT { get { return Get<string>(this, "COL_EQSL_QSL_SENT"); } set { this["COL_EQSL_QSL_SENT"] = value; } }
            public string COL_EQSL_QSL_DETAILS { get { return Get<string>(this, "COL_EQSL_QSL_DETAILS"); } set { this["COL_EQSL_QSL_DETAILS"] = value; } }
            public int COL_FISTS { get { return Get<int>(this, "COL_FISTS"); } set { this["COL_FISTS"] = value; } }
            public int COL_FISTS_CC { get { return Get<int>(this, "COL_FISTS_CC"); } set { this["COL_FISTS_CC"] = value; } }
            /// <summary>
            /// COL_FREQ is a double column. A new row reads 0.0 here because of the table's default
            /// value, not DBNull.
            /// </summary>
            public double COL_FREQ { get { return Get<double>(this, "COL_FREQ"); } set { this["COL_FREQ"] = value; } }
            public string COL_GRIDSQUARE { get { return Get<string>(this, "COL_GRIDSQUARE"); } set { this["COL_GRIDSQUARE"] = value; } }
            public string COL_IOTA { get { return Get<string>(this, "COL_IOTA"); } set { this["COL_IOTA"] = value; } }
            public int COL_IOTA_ISLAND_ID { get { return Get<int>(this, "COL_IOTA_ISLAND_ID"); } set { this["COL_IOTA_ISLAND_ID"] = value; } }
            public System.DateTime COL_LOTW_QSLRDATE { get { return Get<System.DateTime>(this, "COL_LOTW_QSLRDATE"); } set { this["COL_LOTW_QSLRDATE"] = value; } }
            public System.DateTime COL_LOTW_QSLSDATE { get { return Get<System.DateTime>(this, "COL_LOTW_QSLSDATE"); } set { this["COL_LOTW_QSLSDATE"] = value; } }
            public string COL_LOTW_QSL_RCVD { get { return Get<string>(this, "COL_LOTW_QSL_RCVD"); } set { this["COL_LOTW_QSL_RCVD"] = value; } }
            public string COL_LOTW_QSL_SENT { get { return Get<string>(this, "COL_LOTW_QSL_SENT"); } set { this["COL_LOTW_QSL_SENT"] = value; } }
            public string COL_LOTW_QSL_DETAILS { get { return Get<string>(this, "COL_LOTW_QSL_DETAILS"); } set { this["COL_LOTW_QSL_DETAILS"] = value; } }
            public string COL_MODE { get { return Get<string>(this, "COL_MODE"); } set { this["COL_MODE"] = value; } }
            public string COL_MY_COUNTRY { get { return Get<string>(this, "COL_MY_COUNTRY"); } set { this["COL_MY_COUNTRY"] = value; } }
            public int COL_MY_DXCC { get { return Get<int>(this, "COL_MY_DXCC"); } set { this["COL_MY_DXCC"] = value; } }
            public int COL_MY_FISTS { get { return Get<int>(this, "COL_MY_FISTS"); } set { this["COL_MY_FISTS"] = value; } }
            public string COL_MY_GRIDSQUARE { get { return Get<string>(this, "COL_MY_GRIDSQUARE"); } set { this["COL_MY_GRIDSQUARE"] = value; } }
            public string COL_MY_IOTA { get { return Get<string>(this, "COL_MY_IOTA"); } set { this["COL_MY_IOTA"] = value; } }
            public int COL_MY_IOTA_ISLAND_ID { get { return Get<int>(this, "COL_MY_IOTA_ISLAND_ID"); } set { this["COL_MY_IOTA_ISLAND_ID"] = value; } }
            public string COL_MY_RIG { get { return Get<string>(this, "COL_MY_RIG"); } set { this["COL_MY_RIG"] = value; } }
            public string COL_MY_SOTA_REF { get { return Get<string>(this, "COL_MY_SOTA_REF"); } set { this["COL_MY_SOTA_REF"] = value; } }
            public string COL_NAME { get { return Get<string>(this, "COL_NAME"); } set { this["COL_NAME"] = value; } }
            public string COL_NOTES { get { return Get<string>(this, "COL_NOTES"); } set { this["COL_NOTES"] = value; } }
            public string COL_OPERATOR { get { return Get<string>(this, "COL_OPERATOR"); } set { this["COL_OPERATOR"] = value; } }
            public string COL_OWNER_CALLSIGN { get { return Get<string>(this, "COL_OWNER_CALLSIGN"); } set { this["COL_OWNER_CALLSIGN"] = value; } }
            public string COL_QSLMSG { get { return Get<string>(this, "COL_QSLMSG"); } set { this["COL_QSLMSG"] = value; } }
            public System.DateTime COL_QSLRDATE { get { return Get<System.DateTime>(this, "COL_QSLRDATE"); } set { this["COL_QSLRDATE"] = value; } }
            public System.DateTime COL_QSLSDATE { get { return Get<System.DateTime>(this, "COL_QSLSDATE"); } set { this["COL_QSLSDATE"] = value; } }
            public string COL_QSL_RCVD { get { return Get<string>(this, "COL_QSL_RCVD"); } set { this["COL_QSL_RCVD"] = value; } }
            public string COL_QSL_SENT { get { return Get<string>(this, "COL_QSL_SENT"); } set { this["COL_QSL_SENT"] = value; } }
            public string COL_QSO_COMPLETE { get { return Get<string>(this, "COL_QSO_COMPLETE"); } set { this["COL_QSO_COMPLETE"] = value; } }
            public string COL_QTH { get { return Get<string>(this, "COL_QTH"); } set { this["COL_QTH"] = value; } }
            public string COL_RST_RCVD { get { return Get<string>(this, "COL_RST_RCVD"); } set { this["COL_RST_RCVD"] = value; } }
            public string COL_RST_SENT { get { return Get<string>(this, "COL_RST_SENT"); } set { this["COL_RST_SENT"] = value; } }
            public double COL_RX_PWR { get { return Get<double>(this, "COL_RX_PWR"); } set { this["COL_RX_PWR"] = value; } }
            public string COL_SKCC { get { return Get<string>(this, "COL_SKCC"); } set { this["COL_SKCC"] = value; } }
            public string COL_SOTA_REF { get { return Get<string>(this, "COL_SOTA_REF"); } set { this["COL_SOTA_REF"] = value; } }
            public int COL_SRX { get { return Get<int>(this, "COL_SRX"); } set { this["COL_SRX"] = value; } }
            public string COL_SRX_STRING { get { return Get<string>(this, "COL_SRX_STRING"); } set { this["COL_SRX_STRING"] = value; } }
            public string COL_STATE { get { return Get<string>(this, "COL_STATE"); } set { this["COL_STATE"] = value; } }
            public string COL_STATION_CALLSIGN { get { return Get<string>(this, "COL_STATION_CALLSIGN"); } set { this["COL_STATION_CALLSIGN"] = value; } }
            public int COL_STX { get { return Get<int>(this, "COL_STX"); } set { this["COL_STX"] = value; } }
            public string COL_STX_STRING { get { return Get<string>(this, "COL_STX_STRING"); } set { this["COL_STX_STRING"] = value; } }
            public string COL_SUBMODE { get { return Get<string>(this, "COL_SUBMODE"); } set { this["COL_SUBMODE"] = value; } }
            public System.DateTime COL_TIME_OFF { get { return Get<System.DateTime>(this, "COL_TIME_OFF"); } set { this["COL_TIME_OFF"] = value; } }
            public System.DateTime COL_TIME_ON { get { return Get<System.DateTime>(this, "COL_TIME_ON"); } set { this["COL_TIME_ON"] = value; } }
            public double COL_TX_PWR { get { return Get<double>(this, "COL_TX_PWR"); } set { this["COL_TX_PWR"] = value; } }
            public string COL_PROP_MODE { get { return Get<string>(this, "COL_PROP_MODE"); } set { this["COL_PROP_MODE"] = value; } }
            public string COL_MY_ANTENNA { get { return Get<string>(this, "COL_MY_ANTENNA"); } set { this["COL_MY_ANTENNA"] = value; } }
            public string COL_MORSE_KEY_INFO { get { return Get<string>(this, "COL_MORSE_KEY_INFO"); } set { this["COL_MORSE_KEY_INFO"] = value; } }
            public string COL_MORSE_KEY_TYPE { get { return Get<string>(this, "COL_MORSE_KEY_TYPE"); } set { this["COL_MORSE_KEY_TYPE"] = value; } }
            public string COL_MY_MORSE_KEY_INFO { get { return Get<string>(this, "COL_MY_MORSE_KEY_INFO"); } set { this["COL_MY_MORSE_KEY_INFO"] = value; } }
            public string COL_MY_MORSE_KEY_TYPE { get { return Get<string>(this, "COL_MY_MORSE_KEY_TYPE"); } set { this["COL_MY_MORSE_KEY_TYPE"] = value; } }

            /// <summary>
            /// These checks are the way to find a null value without catching an exception from the
            /// getters. COL_PRIMARY_KEY has no such check because its column does not allow DBNull.
            /// </summary>
            public bool IsCOL_AGENull() { return this.IsNull("COL_AGE"); }
            public bool IsCOL_BANDNull() { return this.IsNull("COL_BAND"); }
            public bool IsCOL_CALLNull() { return this.IsNull("COL_CALL"); }
            public bool IsCOL_CNTYNull() { return this.IsNull("COL_CNTY"); }
            public bool IsCOL_CLUBLOG_QSO_UPLOAD_DATENull() { return this.IsNull("COL_CLUBLOG_QSO_UPLOAD_DATE"); }
            public bool IsCOL_CLUBLOG_QSO_UPLOAD_DETAILSNull() { return this.IsNull("COL_CLUBLOG_QSO_UPLOAD_DETAILS"); }
            public bool IsCOL_CLUBLOG_QSO_UPLOAD_STATUSNull() { return this.IsNull("COL_CLUBLOG_QSO_UPLOAD_STATUS"); }
            public bool IsCOL_COMMENTNull() { return this.IsNull("COL_COMMENT"); }
            public bool IsCOL_COUNTRYNull() { return this.IsNull("COL_COUNTRY"); }
            public bool IsCOL_DXCCNull() { return this.IsNull("COL_DXCC"); }
            public bool IsCOL_EQSL_QSLRDATENull() { return this.IsNull("COL_EQSL_QSLRDATE"); }
            public bool IsCOL_EQSL_QSLSDATENull() { return this.IsNull("COL_EQSL_QSLSDATE"); }
            public bool IsCOL_EQSL_QSL_RCVDNull() { return this.IsNull("COL_EQSL_QSL_RCVD"); }
            public bool IsCOL_EQSL_QSL_SENTNull() { return this.IsNull("COL_EQSL_QSL_SENT"); }
            public bool IsCOL_EQSL_QSL_DETAILSNull() { return this.IsNull("COL_EQSL_QSL_DETAILS"); }
            public bool IsCOL_FISTSNull() { return this.IsNull("COL_FISTS"); }
            public bool IsCOL_FISTS_CCNull() { return this.IsNull("COL_FISTS_CC"); }
            public bool IsCOL_FREQNull() { return this.IsNull("COL_FREQ"); }
            public bool IsCOL_GRIDSQUARENull() { return this.IsNull("COL_GRIDSQUARE"); }
            public bool IsCOL_IOTANull() { return this.IsNull("COL_IOTA"); }
            public bool IsCOL_IOTA_ISLAND_IDNull() { return this.IsNull("COL_IOTA_ISLAND_ID"); }
            public bool IsCOL_LOTW_QSLRDATENull() { return this.IsNull("COL_LOTW_QSLRDATE"); }
            public bool IsCOL_LOTW_QSLSDATENull() { return this.IsNull("COL_LOTW_QSLSDATE"); }
            public bool IsCOL_LOTW_QSL_RCVDNull() { return this.IsNull("COL_LOTW_QSL_RCVD"); }
            public bool IsCOL_LOTW_QSL_SENTNull() { return this.IsNull("COL_LOTW_QSL_SENT"); }
            public bool IsCOL_LOTW_QSL_DETAILSNull() { return this.IsNull("COL_LOTW_QSL_DETAILS"); }
            public bool IsCOL_MODENull() { return this.IsNull("COL_MODE"); }
            public bool IsCOL_MY_COUNTRYNull() { return this.IsNull("COL_MY_COUNTRY"); }
            public bool IsCOL_MY_DXCCNull() { return this.IsNull("COL_MY_DXCC"); }
            public bool IsCOL_MY_FISTSNull() { return this.IsNull("COL_MY_FISTS"); }
            public bool IsCOL_MY_GRIDSQUARENull() { return this.IsNull("COL_MY_GRIDSQUARE"); }
            public bool IsCOL_MY_IOTANull() { return this.IsNull("COL_MY_IOTA"); }
            public bool IsCOL_MY_IOTA_ISLAND_IDNull() { return this.IsNull("COL_MY_IOTA_ISLAND_ID"); }
            public bool IsCOL_MY_RIGNull() { return this.IsNull("COL_MY_RIG"); }
            public bool IsCOL_MY_SOTA_REFNull() { return this.IsNull("COL_MY_SOTA_REF"); }
            public bool IsCOL_NAMENull() { return this.IsNull("COL_NAME"); }
            public bool IsCOL_NOTESNull() { return this.IsNull("COL_NOTES"); }
            public bool IsCOL_OPERATORNull() { return this.IsNull("COL_OPERATOR"); }
            public bool IsCOL_OWNER_CALLSIGNNull() { return this.IsNull("COL_OWNER_CALLSIGN"); }
            public bool IsCOL_QSLMSGNull() { return this.IsNull("COL_QSLMSG"); }
            public bool IsCOL_QSLRDATENull() { return this.IsNull("COL_QSLRDATE"); }
            public bool IsCOL_QSLSDATENull() { return this.IsNull("COL_QSLSDATE"); }
            public bool IsCOL_QSL_RCVDNull() { return this.IsNull("COL_QSL_RCVD"); }
            public bool IsCOL_QSL_SENTNull() { return this.IsNull("COL_QSL_SENT"); }
            public bool IsCOL_QSO_COMPLETENull() { return this.IsNull("COL_QSO_COMPLETE"); }
            public bool IsCOL_QTHNull() { return this.IsNull("COL_QTH"); }
            public bool IsCOL_RST_RCVDNull() { return this.IsNull("COL_RST_RCVD"); }
            public bool IsCOL_RST_SENTNull() { return this.IsNull("COL_RST_SENT"); }
            public bool IsCOL_RX_PWRNull() { return this.IsNull("COL_RX_PWR"); }
            public bool IsCOL_SKCCNull() { return this.IsNull("COL_SKCC"); }
            public bool IsCOL_SOTA_REFNull() { return this.IsNull("COL_SOTA_REF"); }
            public bool IsCOL_SRXNull() { return this.IsNull("COL_SRX"); }
            public bool IsCOL_SRX_STRINGNull() { return this.IsNull("COL_SRX_STRING"); }
            public bool IsCOL_STATENull() { return this.IsNull("COL_STATE"); }
            public bool IsCOL_STATION_CALLSIGNNull() { return this.IsNull("COL_STATION_CALLSIGN"); }
            public bool IsCOL_STXNull() { return this.IsNull("COL_STX"); }
            public bool IsCOL_STX_STRINGNull() { return this.IsNull("COL_STX_STRING"); }
            public bool IsCOL_SUBMODENull() { return this.IsNull("COL_SUBMODE"); }
            public bool IsCOL_TIME_OFFNull() { return this.IsNull("COL_TIME_OFF"); }
            public bool IsCOL_TIME_ONNull() { return this.IsNull("COL_TIME_ON"); }
            public bool IsCOL_TX_PWRNull() { return this.IsNull("COL_TX_PWR"); }
            public bool IsCOL_PROP_MODENull() { return this.IsNull("COL_PROP_MODE"); }
            public bool IsCOL_MY_ANTENNANull() { return this.IsNull("COL_MY_ANTENNA"); }
            public bool IsCOL_MORSE_KEY_INFONull() { return this.IsNull("COL_MORSE_KEY_INFO"); }
            public bool IsCOL_MORSE_KEY_TYPENull() { return this.IsNull("COL_MORSE_KEY_TYPE"); }
            public bool IsCOL_MY_MORSE_KEY_INFONull() { return this.IsNull("COL_MY_MORSE_KEY_INFO"); }
            public bool IsCOL_MY_MORSE_KEY_TYPENull() { return this.IsNull("COL_MY_MORSE_KEY_TYPE"); }
        }
    }
}

namespace QuavaVan.LogbookDataSetTableAdapters
{
    /// <summary>
    /// Reads and writes LOGBOOK: every column is selected, rows are inserted, updated and deleted by
    /// COL_PRIMARY_KEY, and GetIdentity returns the key of the last insert on the open connection.
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public partial class LOGBOOKTableAdapter : System.ComponentModel.Component
    {
        /// <summary>
        /// The adapter is built on first use through the Adapter property. All of its commands
        /// share the single connection below.
        /// </summary>
        private OleDbDataAdapter _adapter;
        /// <summary>
        /// The connection is created with no connection string. The caller must set
        /// Connection.ConnectionString before any method here opens it, or opening it fails.
        /// </summary>
        private OleDbConnection _connection;

        public LOGBOOKTableAdapter()
        {
        }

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

        private OleDbDataAdapter Adapter
        {
            get
            {
                if (this._adapter == null)
                {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }

        /// <summary>
        /// This builds all four commands from ColumnSpecs. For specs that begin "COL_PRIMARY_KEY",
        /// "K", "COL_AGE", "I", "COL_BAND", "10", the loop makes all = "COL_PRIMARY_KEY, COL_AGE,
        /// COL_BAND", values = "?, ?" and set = "COL_AGE = ?, COL_BAND = ?". OleDb binds ?
        /// placeholders by position, so each parameter is added in the same loop step as its
        /// placeholder. This keeps the parameters and placeholders in the same order.
        /// </summary>
        private void InitAdapter()
        {
            string[] specs = LogbookDataSet.LOGBOOKDataTable.ColumnSpecs;
            string all = string.Empty, values = string.Empty, set = string.Empty;
            this._adapter = new OleDbDataAdapter();
            this._adapter.InsertCommand = new OleDbCommand(string.Empty, this.Connection);
            this._adapter.UpdateCommand = new OleDbCommand(string.Empty, this.Connection);
            for (int i = 0; i < specs.Length; i += 2)
            {
                all += (i == 0 ? string.Empty : ", ") + specs[i];
                // The key is selected but never written. The insert lets the database assign it,
                // and the update uses it only in the WHERE clause.
                if (specs[i] == "COL_PRIMARY_KEY")
                {
                    continue;
                }
                values += (values.Length == 0 ? "?" : ", ?");
                set += (set.Length == 0 ? string.Empty : ", ") + specs[i] + " = ?";
                // Current-version parameters take each row's present values when the insert or
                // update runs.
                this._adapter.InsertCommand.Parameters.Add(NewParameter(specs[i], DataRowVersion.Current));
                this._adapter.UpdateCommand.Parameters.Add(NewParameter(specs[i], DataRowVersion.Current));
            }
            this._adapter.SelectCommand = new OleDbCommand("SELECT " + all + " FROM LOGBOOK", this.Connection);
            // Substring removes the leading "COL_PRIMARY_KEY, " (17 characters), leaving only the
            // non-key columns, which match the ? placeholders in values one for one.
            this._adapter.InsertCommand.CommandText = "INSERT INTO LOGBOOK (" + all.Substring("COL_PRIMARY_KEY, ".Length) + ") VALUES (" + values + ")";
            // The WHERE placeholder comes last, so its parameter is added after the loop, behind
            // all the SET parameters.
            this._adapter.UpdateCommand.CommandText = "UPDATE LOGBOOK SET " + set + " WHERE (COL_PRIMARY_KEY = ?)";
            // The Original version is used so that a row whose key was changed in memory still
            // updates the stored row under its old key.
            this._adapter.UpdateCommand.Parameters.Add(NewParameter("COL_PRIMARY_KEY", DataRowVersion.Original));
            this._adapter.DeleteCommand = new OleDbCommand("DELETE FROM LOGBOOK WHERE (COL_PRIMARY_KEY = ?)", this.Connection);
            // A deleted row has no Current version, so the delete must read the key from its
            // Original version.
            this._adapter.DeleteCommand.Parameters.Add(NewParameter("COL_PRIMARY_KEY", DataRowVersion.Original));
            // With None, nothing is read back after a command, so an inserted row keeps its
            // negative in-memory key. GetIdentity returns the stored key. Connection should stay
            // open across the Update and GetIdentity calls, because @@IDENTITY reports the last
            // insert on that connection.
            this._adapter.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
            this._adapter.UpdateCommand.UpdatedRowSource = UpdateRowSource.None;
            this._adapter.DeleteCommand.UpdatedRowSource = UpdateRowSource.None;
        }

        /// <summary>
        /// Original-version parameters are named with an Original_ prefix. With positional ?
        /// placeholders, OleDb binds the parameters by their order, so the names only tell them
        /// apart. SourceColumn tells the adapter which row column supplies each value.
        /// </summary>
        private static OleDbParameter NewParameter(string column, DataRowVersion version)
        {
            OleDbParameter parameter = new OleDbParameter();
            parameter.ParameterName = (version == DataRowVersion.Original ? "Original_" : string.Empty) + column;
            parameter.SourceColumn = column;
            parameter.SourceVersion = version;
            return parameter;
        }

        /// <summary>
        /// Each call fills a new table with every row. Fill opens a closed connection and closes it
        /// again, and it leaves an open connection open.
        /// </summary>
        public virtual LogbookDataSet.LOGBOOKDataTable GetData()
        {
            LogbookDataSet.LOGBOOKDataTable dataTable = new LogbookDataSet.LOGBOOKDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }

        /// <summary>
        /// This runs the insert, update or delete command for each added, modified or deleted row,
        /// accepts the changes of the rows that succeed, and returns the number of database rows
        /// affected.
        /// </summary>
        public virtual int Update(LogbookDataSet.LOGBOOKDataTable dataTable)
        {
            return this.Adapter.Update(dataTable);
        }

        public virtual int Update(DataRow dataRow)
        {
            // The row is read through the SourceColumn names, so it must come from a LOGBOOK
            // table. A row with no pending changes runs no command.
            return this.Adapter.Update(new DataRow[] { dataRow });
        }

        /// <summary>
        /// This deletes straight in the database by key, without touching any DataTable. A row
        /// already loaded for that key stays in memory unchanged.
        /// </summary>
        public virtual int Delete(int Original_COL_PRIMARY_KEY)
        {
            OleDbCommand command = this.Adapter.DeleteCommand;
            // The delete command has only one parameter, the key, so index 0 is that parameter.
            command.Parameters[0].Value = Original_COL_PRIMARY_KEY;
            // The earlier state is recorded so the finally block closes the connection only if
            // this method opened it from Closed. A caller that keeps the connection open keeps it
            // open afterwards.
            ConnectionState previousConnectionState = command.Connection.State;
            if (previousConnectionState != ConnectionState.Open)
            {
                command.Connection.Open();
            }
            try
            {
                // The result is the number of rows deleted, 0 when no row has that key.
                return command.ExecuteNonQuery();
            }
            finally
            {
                if (previousConnectionState == ConnectionState.Closed)
                {
                    command.Connection.Close();
                }
            }
        }

        /// <summary>
        /// This returns the key the database assigned to the last insert on Connection. It opens
        /// and closes the connection around the query in the same way as Delete.
        /// </summary>
        public virtual int? GetIdentity()
        {
            OleDbCommand command = new OleDbCommand("SELECT @@IDENTITY", this.Connection);
            ConnectionState previousConnectionState = command.Connection.State;
            if (previousConnectionState != ConnectionState.Open)
            {
                command.Connection.Open();
            }
            object returnValue;
            try
            {
                returnValue = command.ExecuteScalar();
            }
            finally
            {
                if (previousConnectionState == ConnectionState.Closed)
                {
                    command.Connection.Close();
                }
            }
            // A missing or DBNull result becomes null. Any other result goes through
            // Convert.ToInt32, which accepts whatever numeric type the provider returns.
            if (returnValue == null || returnValue is DBNull)
            {
                return null;
            }
            return Convert.ToInt32(returnValue);
        }
    }
}
