// Stands in for the Jet OLE DB provider (System.Data.OleDb with Provider=Microsoft.Jet.OLEDB.4.0 on an
// Access .mdb file), which Mono does not implement ("OleDb is not implemented"). Compiled into the
// program, these types take the place of Mono's (CS0436). The database file is a SQLite file, used
// through System.Data.SQLite; the Jet SQL the program sends is translated by JetSql.cs. Values come
// back in Jet's CLR types: AutoNumber/Long Int32, Integer Int16, Single float, Double double, Yes/No
// bool, Date/Time DateTime, Text/Memo string, Currency decimal. Only the members the program calls.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.IO;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        string connectionString, file;
        SQLiteConnection db;

        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                connectionString = value;
                var b = new DbConnectionStringBuilder { ConnectionString = value };
                file = b.TryGetValue("Data Source", out object f) ? (string)f : "";
                if (Path.DirectorySeparatorChar == '/') file = file.Replace('\\', '/');
            }
        }
        public override string Database => "";
        public override string DataSource => file;
        public override string ServerVersion => "04.00.0000";
        public override ConnectionState State => db == null ? ConnectionState.Closed : db.State;
        internal SQLiteConnection Db => db != null && db.State == ConnectionState.Open ? db
            : throw new InvalidOperationException("The connection is not open.");

        public override void Open()
        {
            if (db != null) throw new InvalidOperationException("The connection is already open.");
            if (!File.Exists(file)) throw new OleDbException("Could not find file '" + file + "'.");
            var b = new SQLiteConnectionStringBuilder { DataSource = file, FailIfMissing = true, ForeignKeys = true };
            var c = new SQLiteConnection(b.ConnectionString);
            c.Open();
            db = c;
        }

        public override void Close()
        {
            db?.Dispose();
            db = null;
        }

        // Only OleDbSchemaGuid.Views is asked for: the saved queries that are plain SELECTs.
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != OleDbSchemaGuid.Views) throw new ArgumentException("Only OleDbSchemaGuid.Views is supported.", nameof(schema));
            // The restrictions argument is ignored and the table has only TABLE_NAME and
            // VIEW_DEFINITION. The OleDb provider filters rows by the restrictions and returns
            // further columns such as TABLE_CATALOG and DESCRIPTION.
            var t = new DataTable("Views");
            t.Columns.Add("TABLE_NAME", typeof(string));
            t.Columns.Add("VIEW_DEFINITION", typeof(string));
            using (var cmd = new SQLiteCommand("SELECT name, sql FROM sqlite_master WHERE type = 'view' ORDER BY name", Db))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                {
                    string sql = r.GetString(1);
                    int at = sql.IndexOf(" AS ", StringComparison.OrdinalIgnoreCase);
                    t.Rows.Add(r.GetString(0), at < 0 ? sql : sql.Substring(at + 4).Trim());
                }
            return t;
        }

        protected override DbCommand CreateDbCommand() => new OleDbCommand("", this);
        /// <summary>
        /// OleDbConnection starts a transaction here, but this class always throws
        /// NotSupportedException.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException("The program uses no transactions.");
        public override void ChangeDatabase(string databaseName) => throw new NotSupportedException("A Jet connection has one database.");
    }

    public sealed class OleDbCommand : DbCommand
    {
        OleDbConnection connection;

        public OleDbCommand() { }
        public OleDbCommand(string cmdText) { CommandText = cmdText; }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; this.connection = connection; }

        public override string CommandText { get; set; } = "";
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override int CommandTimeout { get; set; } = 30;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get => connection; set => connection = value; }
        public new OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();
        protected override DbConnection DbConnection { get => connection; set => connection = (OleDbConnection)value; }
        protected override DbTransaction DbTransaction { get; set; }
        /// <summary>
        /// The base Parameters and CreateParameter throw here, while OleDbCommand returns its
        /// OleDbParameterCollection and a new OleDbParameter. Only the typed Parameters property
        /// and its AddWithValue work in this class.
        /// </summary>
        protected override DbParameterCollection DbParameterCollection => throw new NotSupportedException("Use Parameters.AddWithValue.");
        protected override DbParameter CreateDbParameter() => throw new NotSupportedException("Use Parameters.AddWithValue.");
        /// <summary>
        /// Cancel and Prepare always throw here, while OleDbCommand accepts both calls.
        /// </summary>
        public override void Cancel() => throw new NotSupportedException("The program cancels no command.");
        public override void Prepare() => throw new NotSupportedException("The program prepares no command.");

        public override int ExecuteNonQuery()
        {
            JetSql.Statement st = JetSql.Translate(CommandText);
            if (st.Constraint != null) { AddConstraint(st); return 0; }
            // SQLite's check of the saved queries after DROP COLUMN fails on Jet's nested joins,
            // "a JOIN (b JOIN c ON ..) ON ..", which it runs well; Jet makes no such check.
            if (st.DropColumn) Run(connection.Db, "PRAGMA writable_schema = ON");
            try
            {
                using (SQLiteCommand c = Bind(st)) return c.ExecuteNonQuery();
            }
            finally { if (st.DropColumn) Run(connection.Db, "PRAGMA writable_schema = OFF"); }
        }

        public override object ExecuteScalar()
        {
            using (SQLiteCommand c = Bind(JetSql.Translate(CommandText))) return JetSql.ClrValue(c.ExecuteScalar());
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SQLiteCommand c = Bind(JetSql.Translate(CommandText));
            return new JetDataReader(c.ExecuteReader(behavior), c);
        }

        SQLiteCommand Bind(JetSql.Statement st)
        {
            if (connection == null) throw new InvalidOperationException("The command has no connection.");
            if (st.Parameters > Parameters.Count) throw new OleDbException("No value given for one or more required parameters.");
            var c = new SQLiteCommand(st.Sql, connection.Db);
            for (int i = 0; i < st.Parameters; i++) c.Parameters.AddWithValue("@p" + i, JetSql.Value(Parameters[i].Value));
            return c;
        }

        // SQLite adds no constraint to a table that exists: the table is made again with it.
        void AddConstraint(JetSql.Statement st)
        {
            SQLiteConnection db = connection.Db;
            string sql = null;
            foreach (DataRow r in Query(db, "SELECT name, sql FROM sqlite_master WHERE type = 'table'").Rows)
            {
                if (string.Equals((string)r[0], st.ConstraintTable, StringComparison.OrdinalIgnoreCase)) sql = (string)r[1];
                if (((string)r[1]).IndexOf("CONSTRAINT \"" + st.ConstraintName + "\"", StringComparison.OrdinalIgnoreCase) >= 0)
                    throw new OleDbException("Relationship '" + st.ConstraintName + "' already exists.");
            }
            if (sql == null) throw new OleDbException("Table '" + st.ConstraintTable + "' not found.");
            string temp = st.ConstraintTable + "_jet_new";
            int open = sql.IndexOf('(');
            string create = "CREATE TABLE \"" + temp + "\" " + sql.Substring(open, sql.LastIndexOf(')') - open) + ", " + st.Constraint + ")";
            Run(db, "PRAGMA foreign_keys = OFF; PRAGMA legacy_alter_table = ON;");
            try
            {
                using (var tx = db.BeginTransaction())
                {
                    Run(db, create + "; INSERT INTO \"" + temp + "\" SELECT * FROM \"" + st.ConstraintTable + "\"; DROP TABLE \"" + st.ConstraintTable
                        + "\"; ALTER TABLE \"" + temp + "\" RENAME TO \"" + st.ConstraintTable + "\";");
                    if (Query(db, "PRAGMA foreign_key_check(\"" + st.ConstraintTable + "\")").Rows.Count > 0)
                        throw new OleDbException("The relationship '" + st.ConstraintName + "' cannot be made: the data breaks it.");
                    tx.Commit();
                }
            }
            finally { Run(db, "PRAGMA legacy_alter_table = OFF; PRAGMA foreign_keys = ON;"); }
        }

        static void Run(SQLiteConnection db, string sql) { using (var c = new SQLiteCommand(sql, db)) c.ExecuteNonQuery(); }
        static DataTable Query(SQLiteConnection db, string sql)
        {
            var t = new DataTable();
            using (var a = new SQLiteDataAdapter(sql, db)) a.Fill(t);
            return t;
        }
    }

    // Jet binds ? parameters by position; the names given are not used.
    public sealed class OleDbParameterCollection
    {
        readonly List<OleDbParameter> list = new List<OleDbParameter>();
        public int Count => list.Count;
        public OleDbParameter this[int index] => list[index];
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            var p = new OleDbParameter { ParameterName = parameterName, Value = value };
            list.Add(p);
            return p;
        }
        public void Clear() => list.Clear();
    }

    public sealed class OleDbParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter() { }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) { SelectCommand = new OleDbCommand(selectCommandText, selectConnection); }
        public new OleDbCommand SelectCommand { get => (OleDbCommand)base.SelectCommand; set => base.SelectCommand = value; }
        public new OleDbCommand InsertCommand { get => (OleDbCommand)base.InsertCommand; set => base.InsertCommand = value; }
        public new OleDbCommand UpdateCommand { get => (OleDbCommand)base.UpdateCommand; set => base.UpdateCommand = value; }
        public new OleDbCommand DeleteCommand { get => (OleDbCommand)base.DeleteCommand; set => base.DeleteCommand = value; }
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Views = new Guid("c8b522df-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message) : base(message) { }
    }

    // Hands SQLite's rows on with Jet's types (see JetSql.ClrType).
    sealed class JetDataReader : DbDataReader
    {
        readonly SQLiteDataReader r;
        readonly SQLiteCommand command;
        public JetDataReader(SQLiteDataReader r, SQLiteCommand command) { this.r = r; this.command = command; }

        public override Type GetFieldType(int i) => JetSql.ClrType(r.GetFieldType(i));
        public override object GetValue(int i) => JetSql.ClrValue(r.GetValue(i));
        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, r.FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }
        /// <summary>
        /// Any value that Convert can turn into an int is accepted here. OleDbDataReader throws
        /// InvalidCastException when the column is not Int32.
        /// </summary>
        public override int GetInt32(int i) => Convert.ToInt32(r.GetValue(i), CultureInfo.InvariantCulture);
        public override object this[int i] => GetValue(i);
        public override object this[string name] => GetValue(r.GetOrdinal(name));
        public override void Close() { r.Close(); command.Dispose(); }

        public override int Depth => r.Depth;
        public override int FieldCount => r.FieldCount;
        public override bool HasRows => r.HasRows;
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => r.RecordsAffected;
        public override bool GetBoolean(int i) => r.GetBoolean(i);
        public override byte GetByte(int i) => r.GetByte(i);
        public override long GetBytes(int i, long o, byte[] b, int bo, int n) => r.GetBytes(i, o, b, bo, n);
        public override char GetChar(int i) => r.GetChar(i);
        public override long GetChars(int i, long o, char[] b, int bo, int n) => r.GetChars(i, o, b, bo, n);
        public override string GetDataTypeName(int i) => r.GetDataTypeName(i);
        public override DateTime GetDateTime(int i) => r.GetDateTime(i);
        public override decimal GetDecimal(int i) => r.GetDecimal(i);
        public override double GetDouble(int i) => r.GetDouble(i);
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override float GetFloat(int i) => r.GetFloat(i);
        public override Guid GetGuid(int i) => r.GetGuid(i);
        public override short GetInt16(int i) => r.GetInt16(i);
        public override long GetInt64(int i) => r.GetInt64(i);
        public override string GetName(int i) => r.GetName(i);
        public override int GetOrdinal(string name) => r.GetOrdinal(name);
        public override string GetString(int i) => r.GetString(i);
        public override bool IsDBNull(int i) => r.IsDBNull(i);
        public override bool NextResult() => r.NextResult();
        public override bool Read() => r.Read();
    }
}
