// SQL Server's replacement (client side): a command whose T-SQL text is rewritten into MariaDB's (TSql) just before it
// runs on the MySqlConnector command beneath it.
using System.Data;
using System.Linq;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using MySqlConnector;

namespace SqlServer
{
    public sealed class SqlCommand : DbCommand
    {
        private readonly MySqlCommand inner = new MySqlCommand();
        private SqlConnection connection;
        private SqlTransaction transaction;

        public SqlCommand() : this(null)
        {
        }

        public SqlCommand(string commandText, SqlConnection connection = null, SqlTransaction transaction = null)
        {
            CommandText = commandText;
            Connection = connection;
            Transaction = transaction;
        }

        /// <summary>
        /// The T-SQL text, as the program wrote it.
        /// </summary>
        public override string CommandText { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override int CommandTimeout
        {
            get => inner.CommandTimeout;
            set => inner.CommandTimeout = value;
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get => inner.UpdatedRowSource;
            set => inner.UpdatedRowSource = value;
        }

        public new SqlConnection Connection
        {
            get => connection;
            set
            {
                connection = value;
                inner.Connection = value?.Inner;
            }
        }

        protected override DbConnection DbConnection
        {
            get => Connection;
            set => Connection = (SqlConnection)value;
        }

        public new SqlTransaction Transaction
        {
            get => transaction;
            set
            {
                transaction = value;
                inner.Transaction = value?.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get => Transaction;
            set => Transaction = (SqlTransaction)value;
        }

        public new MySqlParameterCollection Parameters => inner.Parameters;
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();

        private MySqlCommand ready()
        {
            inner.CommandType = CommandType;
            inner.CommandText = TSql.ToMariaDb(CommandText, inner.Parameters.Cast<MySqlParameter>().Where(p => p.Value is string)
                .Select(p => p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName));
            return inner;
        }

        public override void Cancel() => inner.Cancel();
        public override void Prepare() => ready().Prepare();

        public override int ExecuteNonQuery() => ready().ExecuteNonQuery();
        public override object ExecuteScalar() => ready().ExecuteScalar();
        public new MySqlDataReader ExecuteReader() => ready().ExecuteReader();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ready().ExecuteReader(behavior);

        public override Task<int> ExecuteNonQueryAsync(CancellationToken cancellationToken) => ready().ExecuteNonQueryAsync(cancellationToken);
        public override Task<object> ExecuteScalarAsync(CancellationToken cancellationToken) => ready().ExecuteScalarAsync(cancellationToken);
        protected override async Task<DbDataReader> ExecuteDbDataReaderAsync(CommandBehavior behavior, CancellationToken cancellationToken)
            => await ready().ExecuteReaderAsync(behavior, cancellationToken);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
