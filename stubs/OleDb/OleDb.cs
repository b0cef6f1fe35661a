// Stand-in for System.Data.OleDb with the Microsoft Jet / ACE OLE DB provider (Access .mdb files),
// which Mono does not implement. Only the members QuavaVan calls. The work is done on SQLite through
// Mono.Data.Sqlite: the "Data Source" of the Jet connection string names the database file, which is
// an SQLite file. The Jet SQL the program sends is translated (COUNTER, ALTER TABLE t ALTER col,
// DELETE * FROM, TOP n, @@IDENTITY, #m/d/yyyy# literals) and SQLite errors are raised as OleDbException
// carrying the Jet SQLState / HRESULT the program checks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private string connectionString = string.Empty;
        internal SqliteConnection Inner;

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { this.connectionString = connectionString; }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? string.Empty; }
        }

        public override string Database { get { return string.Empty; } }
        public override string DataSource { get { return FileName(); } }
        /// <summary>
        /// A fixed string here, even while the connection is closed, whereas OleDbConnection
        /// reports the provider's version and throws InvalidOperationException when closed.
        /// </summary>
        public override string ServerVersion { get { return "04.00.0000"; } }
        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; } }

        private string FileName()
        {
            Match m = Regex.Match(connectionString, "Data Source\\s*=\\s*(\"([^\"]*)\"|([^;]*))", RegexOptions.IgnoreCase);
            string path = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value.Trim();
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        public override void Open()
        {
            if (Inner != null)
                throw new InvalidOperationException("The connection is already open.");
            string file = FileName();
            if (!File.Exists(file))
                throw new OleDbException("Could not find file '" + file + "'.", "3044", OleDbException.E_FAIL);
            // The named file is opened as an SQLite database, so an Access .mdb file cannot be
            // read through this stub.
            SqliteConnection c = new SqliteConnection("Data Source=" + file + ";Version=3");
            try { c.Open(); }
            catch (SqliteException exc) { c.Dispose(); throw OleDbException.From(exc); }
            Inner = c;
        }

        public override void Close()
        {
            if (Inner != null) { Inner.Dispose(); Inner = null; }
        }

        protected override void Dispose(bool disposing) { if (disposing) Close(); base.Dispose(disposing); }
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        /// <summary>
        /// Transactions are not supported in this stub and throw NotSupportedException, unlike
        /// OleDbConnection, where BeginTransaction starts one on the Jet provider.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
        public new OleDbCommand CreateCommand() { return new OleDbCommand(string.Empty, this); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }
    }

    public sealed class OleDbCommand : DbCommand
    {
        private OleDbConnection connection;
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand() { CommandText = string.Empty; CommandTimeout = 30; CommandType = CommandType.Text; UpdatedRowSource = UpdateRowSource.Both; }
        public OleDbCommand(string cmdText) : this() { CommandText = cmdText; }
        public OleDbCommand(string cmdText, OleDbConnection connection) : this(cmdText) { this.connection = connection; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public new OleDbConnection Connection { get { return connection; } set { connection = value; } }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (OleDbConnection)value; } }
        public new OleDbParameterCollection Parameters { get { return parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Both do nothing here, unlike OleDbCommand, where Prepare makes a prepared version of the
        /// command on the provider; here the text is translated and sent only when executed.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new OleDbParameter(); }

        private SqliteCommand Build()
        {
            if (connection == null || connection.Inner == null)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
            SqliteCommand cmd = connection.Inner.CreateCommand();
            cmd.CommandText = JetSql.Translate(CommandText);
            cmd.CommandTimeout = CommandTimeout;
            foreach (OleDbParameter p in parameters)
                cmd.Parameters.Add(new SqliteParameter { Value = p.Value ?? DBNull.Value });
            return cmd;
        }

        public override int ExecuteNonQuery()
        {
            try
            {
                // ALTER TABLE ... ALTER [COLUMN] is matched on the untranslated text and done by
                // rebuilding the table, where Jet changes the column in place; parameters are not
                // used on this path.
                Match alter = JetSql.AlterColumn.Match(CommandText);
                if (alter.Success)
                {
                    if (connection == null || connection.Inner == null)
                        throw new InvalidOperationException("ExecuteNonQuery requires an open and available Connection.");
                    JetSql.RebuildWithColumn(connection.Inner, alter.Groups[1].Value, alter.Groups[2].Value, alter.Groups[3].Value);
                    return 0;
                }
                using (SqliteCommand cmd = Build()) return cmd.ExecuteNonQuery();
            }
            catch (SqliteException exc) { throw OleDbException.From(exc); }
        }

        public override object ExecuteScalar()
        {
            try { using (SqliteCommand cmd = Build()) return cmd.ExecuteScalar(); }
            catch (SqliteException exc) { throw OleDbException.From(exc); }
        }

        public new OleDbDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            try { return new OleDbDataReader(Build().ExecuteReader(behavior)); }
            catch (SqliteException exc) { throw OleDbException.From(exc); }
        }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(behavior); }
    }

    /// <summary>Jet's LONG and COUNTER are 32-bit, so integer values are handed on as Int32.</summary>
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly SqliteDataReader r;
        internal OleDbDataReader(SqliteDataReader reader) { r = reader; }

        private static object Jet(object v) { return v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue ? (object)(int)(long)v : v; }

        public override int Depth { get { return r.Depth; } }
        public override int FieldCount { get { return r.FieldCount; } }
        public override bool HasRows { get { return r.HasRows; } }
        public override bool IsClosed { get { return r.IsClosed; } }
        public override int RecordsAffected { get { return r.RecordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(r.GetOrdinal(name)); } }
        public override bool GetBoolean(int i) { return r.GetBoolean(i); }
        public override byte GetByte(int i) { return r.GetByte(i); }
        public override long GetBytes(int i, long o, byte[] b, int bo, int l) { return r.GetBytes(i, o, b, bo, l); }
        public override char GetChar(int i) { return r.GetChar(i); }
        public override long GetChars(int i, long o, char[] b, int bo, int l) { return r.GetChars(i, o, b, bo, l); }
        public override string GetDataTypeName(int i) { return r.GetDataTypeName(i); }
        public override DateTime GetDateTime(int i) { return r.GetDateTime(i); }
        public override decimal GetDecimal(int i) { return r.GetDecimal(i); }
        public override double GetDouble(int i) { return r.GetDouble(i); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override Type GetFieldType(int i) { Type t = r.GetFieldType(i); return t == typeof(long) ? typeof(int) : t; }
        public override float GetFloat(int i) { return r.GetFloat(i); }
        public override Guid GetGuid(int i) { return r.GetGuid(i); }
        public override short GetInt16(int i) { return r.GetInt16(i); }
        public override int GetInt32(int i) { return r.GetInt32(i); }
        public override long GetInt64(int i) { return r.GetInt64(i); }
        public override string GetName(int i) { return r.GetName(i); }
        public override int GetOrdinal(string name) { return r.GetOrdinal(name); }
        public override string GetString(int i) { return r.GetString(i); }
        public override object GetValue(int i) { return Jet(r.GetValue(i)); }
        public override int GetValues(object[] values)
        {
            int n = r.GetValues(values);
            for (int i = 0; i < n; i++) values[i] = Jet(values[i]);
            return n;
        }
        public override bool IsDBNull(int i) { return r.IsDBNull(i); }
        public override bool NextResult() { return r.NextResult(); }
        public override bool Read() { return r.Read(); }
        public override void Close() { r.Close(); }
        public override DataTable GetSchemaTable() { return r.GetSchemaTable(); }
    }

    public sealed class OleDbParameter : DbParameter
    {
        public OleDbParameter() { Direction = ParameterDirection.Input; SourceVersion = DataRowVersion.Current; }
        public OleDbParameter(string name, object value) : this() { ParameterName = name; Value = value; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> list = new List<OleDbParameter>();
        public OleDbParameter Add(OleDbParameter p) { list.Add(p); return p; }
        public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
        public new OleDbParameter this[int i] { get { return list[i]; } }
        public override int Add(object value) { list.Add((OleDbParameter)value); return list.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { list.Clear(); }
        public override bool Contains(object value) { return list.Contains((OleDbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)list).CopyTo(array, index); }
        public override int Count { get { return list.Count; } }
        public override IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        protected override DbParameter GetParameter(int index) { return list[index]; }
        protected override DbParameter GetParameter(string name) { return list[IndexOf(name)]; }
        public override int IndexOf(object value) { return list.IndexOf((OleDbParameter)value); }
        public override int IndexOf(string name) { return list.FindIndex(p => p.ParameterName == name); }
        public override void Insert(int index, object value) { list.Insert(index, (OleDbParameter)value); }
        public override void Remove(object value) { list.Remove((OleDbParameter)value); }
        public override void RemoveAt(int index) { list.RemoveAt(index); }
        public override void RemoveAt(string name) { list.RemoveAt(IndexOf(name)); }
        protected override void SetParameter(int index, DbParameter value) { list[index] = (OleDbParameter)value; }
        protected override void SetParameter(string name, DbParameter value) { list[IndexOf(name)] = (OleDbParameter)value; }
        public override object SyncRoot { get { return list; } }
    }

    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public new OleDbCommand SelectCommand { get { return (OleDbCommand)base.SelectCommand; } set { base.SelectCommand = value; } }
        public new OleDbCommand InsertCommand { get { return (OleDbCommand)base.InsertCommand; } set { base.InsertCommand = value; } }
        public new OleDbCommand UpdateCommand { get { return (OleDbCommand)base.UpdateCommand; } set { base.UpdateCommand = value; } }
        public new OleDbCommand DeleteCommand { get { return (OleDbCommand)base.DeleteCommand; } set { base.DeleteCommand = value; } }
    }

    public sealed class OleDbError
    {
        internal OleDbError(string message, string sqlState) { Message = message; SQLState = sqlState; }
        public string Message { get; private set; }
        public string SQLState { get; private set; }
        /// <summary>
        /// Always 0 in this stub, where the real error carries the provider's native error number.
        /// </summary>
        public int NativeError { get { return 0; } }
        public string Source { get { return "Microsoft JET Database Engine"; } }
    }

    public sealed class OleDbErrorCollection : IEnumerable
    {
        private readonly List<OleDbError> list = new List<OleDbError>();
        internal OleDbErrorCollection(OleDbError e) { list.Add(e); }
        public int Count { get { return list.Count; } }
        public OleDbError this[int index] { get { return list[index]; } }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    [Serializable]
    public sealed class OleDbException : DbException
    {
        internal const int E_FAIL = unchecked((int)0x80004005);
        internal const int DB_E_NOTABLE = unchecked((int)0x80040E37);
        private readonly OleDbErrorCollection errors;

        internal OleDbException(string message, string sqlState, int hresult) : base(message, hresult)
        {
            errors = new OleDbErrorCollection(new OleDbError(message, sqlState));
        }

        public OleDbErrorCollection Errors { get { return errors; } }

        /// <summary>Maps an SQLite error onto the Jet error it stands for.</summary>
        internal static OleDbException From(SqliteException exc)
        {
            // Line breaks are flattened to spaces so the patterns below can match; an SQLite error
            // matching none of them gets SQLState 3000 with E_FAIL.
            string m = exc.Message.Replace("\r", " ").Replace("\n", " ");
            if (Regex.IsMatch(m, @"\btable \S+ already exists")) return new OleDbException(m, "3010", E_FAIL);
            if (Regex.IsMatch(m, @"\bindex \S+ already exists")) return new OleDbException(m, "3375", E_FAIL);
            if (m.Contains("duplicate column name")) return new OleDbException(m, "3380", E_FAIL);
            if (m.Contains("no such table")) return new OleDbException(m, "3078", DB_E_NOTABLE);
            if (m.Contains("no such column")) return new OleDbException(m, "3265", E_FAIL);
            if (m.Contains("NOT NULL constraint")) return new OleDbException(m, "3314", E_FAIL);
            if (m.Contains("UNIQUE constraint")) return new OleDbException(m, "3022", E_FAIL);
            return new OleDbException(m, "3000", E_FAIL);
        }
    }

    /// <summary>Translation of the Jet SQL dialect into SQLite's.</summary>
    internal static class JetSql
    {
        internal static readonly Regex AlterColumn = new Regex(@"^\s*ALTER\s+TABLE\s+(\w+)\s+ALTER\s+(?:COLUMN\s+)?(\w+)\s+(.+?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s+(\d+)\s+(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex DateLiteral = new Regex(@"#(\d{1,2}/\d{1,2}/\d{4}(?:\s+\d{1,2}:\d{2}(?::\d{2})?)?)#");

        /// <summary>
        /// Only the constructs named at the top are rewritten, and any other Jet syntax reaches
        /// SQLite unchanged; for example "SELECT TOP 5 * FROM t;" becomes "SELECT * FROM t LIMIT
        /// 5", and #3/1/2026#, read as month/day/year, becomes '2026-03-01 00:00:00'.
        /// </summary>
        internal static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"^\s*DELETE\s+\*\s+FROM\b", "DELETE FROM", RegexOptions.IgnoreCase);
            // This runs before the plain COUNTER rewrite below, which would otherwise leave
            // COUNTER PRIMARY KEY as INTEGER PRIMARY KEY without AUTOINCREMENT.
            sql = Regex.Replace(sql, @"\bCOUNTER(\s+CONSTRAINT\s+\w+)?\s+PRIMARY\s+KEY\b", "INTEGER$1 PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bCOUNTER\b", "INTEGER", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"@@IDENTITY\b", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = DateLiteral.Replace(sql, m => "'" + DateTime.Parse(m.Groups[1].Value, CultureInfo.GetCultureInfo("en-US")).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'");
            Match top = Top.Match(sql);
            if (top.Success)
                sql = top.Groups[1].Value + top.Groups[3].Value + " LIMIT " + top.Groups[2].Value;
            return sql;
        }

        /// <summary>
        /// ALTER TABLE t ALTER col definition: SQLite cannot change a column, so the table is built
        /// again with the new definition of that column and its rows and indexes copied over.
        /// </summary>
        internal static void RebuildWithColumn(SqliteConnection c, string table, string column, string definition)
        {
            List<string> columns = new List<string>();
            bool found = false;
            using (SqliteCommand cmd = new SqliteCommand("PRAGMA table_info(" + table + ")", c))
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    string name = r.GetString(1), type = r.GetString(2);
                    if (string.Equals(name, column, StringComparison.OrdinalIgnoreCase))
                    {
                        columns.Add(name + " " + Translate(definition));
                        found = true;
                    }
                    else if (Convert.ToInt32(r.GetValue(5)) > 0)
                        columns.Add(name + " " + type + " PRIMARY KEY" + (type.Equals("INTEGER", StringComparison.OrdinalIgnoreCase) ? " AUTOINCREMENT" : ""));
                    else
                        columns.Add(name + " " + type + (Convert.ToInt32(r.GetValue(3)) != 0 ? " NOT NULL" : "") + (r.IsDBNull(4) ? "" : " DEFAULT " + r.GetValue(4)));
                }
            }
            if (columns.Count == 0)
                throw new OleDbException("no such table: " + table, "3078", OleDbException.DB_E_NOTABLE);
            if (!found)
                throw new OleDbException("no such column: " + column, "3265", OleDbException.E_FAIL);

            List<string> statements = new List<string> { "BEGIN",
                "CREATE TABLE " + table + "_jet_alter (" + string.Join(", ", columns) + ")",
                "INSERT INTO " + table + "_jet_alter SELECT * FROM " + table,
                "DROP TABLE " + table,
                "ALTER TABLE " + table + "_jet_alter RENAME TO " + table };
            // DROP TABLE removes the table's indexes, so their CREATE statements are read
            // beforehand and run again after the rename; sql IS NOT NULL leaves out SQLite's
            // automatic indexes, which have no stored statement.
            using (SqliteCommand cmd = new SqliteCommand("SELECT sql FROM sqlite_master WHERE type = 'index' AND tbl_name = ? COLLATE NOCASE AND sql IS NOT NULL", c))
            {
                cmd.Parameters.Add(new SqliteParameter { Value = table });
                using (SqliteDataReader r = cmd.ExecuteReader())
                    while (r.Read()) statements.Add(r.GetString(0));
            }
            statements.Add("COMMIT");
            try
            {
                foreach (string s in statements)
                    using (SqliteCommand cmd = new SqliteCommand(s, c)) cmd.ExecuteNonQuery();
            }
            catch
            {
                // On failure the open transaction is rolled back, ignoring a failing ROLLBACK, and
                // the original error is rethrown.
                using (SqliteCommand cmd = new SqliteCommand("ROLLBACK", c)) try { cmd.ExecuteNonQuery(); } catch { }
                throw;
            }
        }
    }
}
