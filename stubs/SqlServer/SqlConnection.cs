// SQL Server's replacement (client side): a connection to the MariaDB database, and its transaction, that hand out
// commands which run the given T-SQL there (SqlCommand).
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using MySqlConnector;

namespace SqlServer
{
    public sealed class SqlConnection : DbConnection
    {
        internal readonly MySqlConnection Inner;

        public SqlConnection() : this(null)
        {
        }

        public SqlConnection(string connectionString)
        {
            Inner = new MySqlConnection(mariaDb(connectionString));
        }

        /// <summary>
        /// A connection string of SQL Server's form (Data Source, Initial Catalog, User ID, Password) serves MariaDB's
        /// client too, less SQL Server's Encrypt, which that client refuses.
        /// </summary>
        private static string mariaDb(string connectionString)
        {
            if (connectionString == null || connectionString.IndexOf("Encrypt", System.StringComparison.OrdinalIgnoreCase) < 0)
                return connectionString;
            var csb = new DbConnectionStringBuilder { ConnectionString = connectionString };
            csb.Remove("Encrypt");
            return csb.ConnectionString;
        }

        public override string ConnectionString
        {
            get => Inner.ConnectionString;
            set => Inner.ConnectionString = mariaDb(value);
        }

        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;

        public override void Open() => Inner.Open();
        public override Task OpenAsync(CancellationToken cancellationToken) => Inner.OpenAsync(cancellationToken);
        public override void Close() => Inner.Close();
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void EnlistTransaction(System.Transactions.Transaction transaction) => Inner.EnlistTransaction(transaction);

        public override DataTable GetSchema() => Inner.GetSchema();
        public override DataTable GetSchema(string collectionName) => Inner.GetSchema(collectionName);
        public override DataTable GetSchema(string collectionName, string[] restrictionValues) => Inner.GetSchema(collectionName, restrictionValues);

        public new SqlTransaction BeginTransaction() => BeginTransaction(IsolationLevel.Unspecified);
        public new SqlTransaction BeginTransaction(IsolationLevel isolationLevel) => new SqlTransaction(this, Inner.BeginTransaction(isolationLevel));
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => BeginTransaction(isolationLevel);

        public new SqlCommand CreateCommand() => new SqlCommand(null, this);
        protected override DbCommand CreateDbCommand() => CreateCommand();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlTransaction : DbTransaction
    {
        internal readonly MySqlTransaction Inner;
        private readonly SqlConnection connection;

        internal SqlTransaction(SqlConnection connection, MySqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        public new SqlConnection Connection => connection;
        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;

        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
