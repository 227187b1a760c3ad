// Plain stand-in for an OLE DB connection to an Access file (Jet/ACE provider, Windows only). The file that the
// connection string's Data Source names holds JSON in place of the Access database:
// {"Table": {"Columns": ["Column", ...], "Rows": [{"Column": value, ...}, ...]}, ...}.
// Open reads it; an inserted row is written back at once, or on Commit inside a transaction (Rollback drops it).
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        internal static readonly JsonNodeOptions Names = new JsonNodeOptions { PropertyNameCaseInsensitive = true };
        ConnectionState state;
        JsonObject tables;
        internal OleDbTransaction Pending;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }
        public override string DataSource => (string)new DbConnectionStringBuilder { ConnectionString = ConnectionString }["Data Source"];
        public override string Database => "";
        public override string ServerVersion => "";
        public override ConnectionState State => state;
        public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();

        // As the provider: a connection opens once until it is closed.
        public override void Open()
        {
            if (state == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already open.");
            tables = JsonNode.Parse(File.ReadAllText(DataSource), Names).AsObject();
            state = ConnectionState.Open;
        }

        // A transaction still pending is rolled back.
        public override void Close()
        {
            Pending = null;
            state = ConnectionState.Closed;
        }

        public new OleDbTransaction BeginTransaction() => (OleDbTransaction)base.BeginTransaction();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Pending != null)
                throw new InvalidOperationException("The connection has a transaction pending.");
            return Pending = new OleDbTransaction(this);
        }

        protected override DbCommand CreateDbCommand() => new OleDbCommand(null, this);

        internal JsonObject Table(string name)
        {
            if (state != ConnectionState.Open)
                throw new InvalidOperationException("The connection is not open.");
            return tables[name] as JsonObject ?? throw new InvalidOperationException("No table " + name + " in " + DataSource);
        }

        // A table's columns on one line and each row on a line of its own, text as it is.
        internal void Save()
        {
            var json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            File.WriteAllText(DataSource, "{\n" + string.Join(",\n", tables.Select(t => "  " + JsonSerializer.Serialize(t.Key, json)
                + ": {\n    \"Columns\": " + t.Value["Columns"].ToJsonString(json) + ",\n    \"Rows\": ["
                + string.Join(",", ((JsonArray)t.Value["Rows"]).Select(r => "\n      " + r.ToJsonString(json)))
                + (((JsonArray)t.Value["Rows"]).Count > 0 ? "\n    ]" : "]") + "\n  }")) + "\n}\n");
        }
    }

    public sealed class OleDbTransaction : DbTransaction
    {
        readonly OleDbConnection connection;
        internal readonly Collections.Generic.List<(JsonArray Rows, JsonObject Row)> Rows = new();

        internal OleDbTransaction(OleDbConnection connection)
        {
            this.connection = connection;
        }

        public new OleDbConnection Connection => connection;
        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => IsolationLevel.ReadCommitted;

        public override void Commit()
        {
            End();
            foreach (var (rows, row) in Rows)
                rows.Add(row);
            connection.Save();
        }

        public override void Rollback() => End();

        void End()
        {
            if (connection.Pending != this)
                throw new InvalidOperationException("The transaction has ended.");
            connection.Pending = null;
        }
    }
}
