// Replacement for the SqlTableDependency package on MariaDB: Start puts AFTER INSERT/UPDATE/DELETE triggers on the
// model's table that write each changed row as JSON into a change table of this watcher, and a poller reads that table
// and raises OnChanged with the row mapped to T. Stop drops the triggers and the change table; so does a later Start,
// in any process, for a watcher that has not been seen for its watchdog time.
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using MySqlConnector;
using TableDependency.SqlClient.Base;
using TableDependency.SqlClient.Base.Abstracts;
using TableDependency.SqlClient.Base.Enums;
using TableDependency.SqlClient.Base.EventArgs;
using TableDependency.SqlClient.Where;
using ErrorEventArgs = TableDependency.SqlClient.Base.EventArgs.ErrorEventArgs;

namespace TableDependency.SqlClient;

public class SqlTableDependency<T> : ITableDependency where T : class, new()
{
    // The running watchers and when each was last seen.
    private const string Registry = "TableDependency";
    private static readonly ChangeType[] kinds = { ChangeType.Insert, ChangeType.Update, ChangeType.Delete };

    private readonly string connectionString;
    private readonly string tableName;
    private readonly IDictionary<string, string> mapper;
    private readonly UpdateOfModel<T> updateOf;
    private readonly SqlTableDependencyFilter<T> filter;
    private readonly DmlTriggerType notifyOn;
    private readonly string name = "td_" + Guid.NewGuid().ToString("N");
    private readonly Dictionary<string, string> columns = new();
    private CancellationTokenSource polling;

    public event EventHandler<RecordChangedEventArgs<T>> OnChanged;
    public event EventHandler<ErrorEventArgs> OnError;

    /// <summary>
    /// The table is the model's name unless tableName is given; MariaDB has no schemas, so the connection's database
    /// holds it and schemaName is not read. mapper names the column of a property whose column has another name;
    /// a property with no column stays at its default.
    /// </summary>
    public SqlTableDependency(string connectionString, string tableName = null, string schemaName = null,
        IDictionary<string, string> mapper = null, UpdateOfModel<T> updateOf = null,
        SqlTableDependencyFilter<T> filter = null, DmlTriggerType notifyOn = DmlTriggerType.All)
    {
        this.connectionString = connectionString;
        this.tableName = tableName ?? typeof(T).Name;
        this.mapper = mapper;
        this.updateOf = updateOf;
        this.filter = filter;
        this.notifyOn = notifyOn;
    }

    /// <summary>
    /// timeOut: seconds a read of the changes may take; watchDogTimeOut: seconds after which a watcher that is no
    /// longer seen (its process ended without Stop) is removed.
    /// </summary>
    public void Start(int timeOut = 120, int watchDogTimeOut = 180)
    {
        using var cn = open();
        exec(cn, $"create table if not exists {Registry} (Name varchar(64) primary key, Seen datetime not null)");
        foreach (var stale in list(cn, $"select Name from {Registry} where Seen < now() - interval @w second", ("@w", watchDogTimeOut)))
            drop(cn, stale);

        var table = list(cn, "select table_name from information_schema.tables where table_schema = database() and lower(table_name) = lower(@t)",
            ("@t", tableName)).FirstOrDefault() ?? throw new InvalidOperationException($"Table {tableName} does not exist.");
        var tableColumns = list(cn, "select column_name from information_schema.columns where table_schema = database() and table_name = @t", ("@t", table));
        foreach (var property in typeof(T).GetProperties().Where(p => p.CanWrite))
        {
            var column = mapper != null && mapper.TryGetValue(property.Name, out var mapped) ? mapped : property.Name;
            column = tableColumns.FirstOrDefault(c => c.Equals(column, StringComparison.OrdinalIgnoreCase));
            if (column != null)
                columns[property.Name] = column;
        }
        if (columns.Count == 0)
            throw new InvalidOperationException($"No property of {typeof(T).Name} names a column of {table}.");

        var changed = updateOf?.Members.Select(m => $"OLD.{quote(columns[m])} <=> NEW.{quote(columns[m])}").ToList();
        exec(cn, $"create table {name} (Seq bigint auto_increment primary key, ChangeType int not null, Entity longtext not null)");
        exec(cn, $"insert into {Registry} (Name, Seen) values (@name, now())", ("@name", name));
        foreach (var kind in kinds.Where(k => notifyOn.HasFlag(Enum.Parse<DmlTriggerType>(k.ToString()))))
        {
            var row = kind == ChangeType.Delete ? "OLD" : "NEW";
            var values = string.Join(", ", columns.Select(c => $"'{c.Key}', {row}.{quote(c.Value)}"));
            var condition = kind == ChangeType.Update && changed?.Count > 0 ? $" where not ({string.Join(" and ", changed)})" : "";
            exec(cn, $"create trigger {name}_{kind} after {kind} on {quote(table)} for each row " +
                     $"insert into {name} (ChangeType, Entity) select {(int)kind}, json_object({values}) from dual{condition}");
        }

        polling = new CancellationTokenSource();
        var token = polling.Token;
        Task.Run(() => poll(token, timeOut, watchDogTimeOut));
    }

    public void Stop()
    {
        if (polling == null)
            return;
        polling.Cancel();
        polling = null;
        using var cn = open();
        drop(cn, name);
    }

    public void Dispose() => Stop();

    private async Task poll(CancellationToken token, int timeOut, int watchDogTimeOut)
    {
        var seen = DateTime.UtcNow;
        while (!token.IsCancellationRequested)
        {
            try
            {
                using var cn = open();
                var rows = new List<(long Seq, ChangeType Kind, string Entity)>();
                using (var cmd = new MySqlCommand($"select Seq, ChangeType, Entity from {name} order by Seq", cn) { CommandTimeout = timeOut })
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        rows.Add((reader.GetInt64(0), (ChangeType)reader.GetInt32(1), reader.GetString(2)));
                if (rows.Count > 0)
                    exec(cn, $"delete from {name} where Seq <= @seq", ("@seq", rows[^1].Seq));
                if ((DateTime.UtcNow - seen).TotalSeconds > watchDogTimeOut / 3.0)
                {
                    exec(cn, $"update {Registry} set Seen = now() where Name = @name", ("@name", name));
                    seen = DateTime.UtcNow;
                }
                foreach (var row in rows)
                {
                    var entity = toEntity(row.Entity);
                    if (filter == null || filter.Condition(entity))
                        OnChanged?.Invoke(this, new RecordChangedEventArgs<T>(row.Kind, entity));
                }
            }
            catch (Exception ex)
            {
                OnError?.Invoke(this, new ErrorEventArgs(ex));
            }
            try
            {
                await Task.Delay(500, token);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }

    private static T toEntity(string json)
    {
        var entity = new T();
        foreach (var value in JsonDocument.Parse(json).RootElement.EnumerateObject().Where(v => v.Value.ValueKind != JsonValueKind.Null))
        {
            var property = typeof(T).GetProperty(value.Name);
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            var text = value.Value.ValueKind == JsonValueKind.String ? value.Value.GetString() : value.Value.GetRawText();
            property.SetValue(entity,
                type.IsEnum ? (long.TryParse(text, out var number) ? Enum.ToObject(type, number) : Enum.Parse(type, text, true))
                : type == typeof(bool) ? text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase)
                : Convert.ChangeType(text, type, CultureInfo.InvariantCulture));
        }
        return entity;
    }

    private void drop(MySqlConnection cn, string watcher)
    {
        foreach (var kind in kinds)
            exec(cn, $"drop trigger if exists {watcher}_{kind}");
        exec(cn, $"drop table if exists {watcher}");
        exec(cn, $"delete from {Registry} where Name = @name", ("@name", watcher));
    }

    private MySqlConnection open()
    {
        var cn = new MySqlConnection(connectionString);
        cn.Open();
        return cn;
    }

    private static string quote(string identifier) => "`" + identifier.Replace("`", "``") + "`";

    private static MySqlCommand command(MySqlConnection cn, string sql, (string Name, object Value)[] parameters)
    {
        var cmd = new MySqlCommand(sql, cn);
        foreach (var (parameter, value) in parameters)
            cmd.Parameters.AddWithValue(parameter, value);
        return cmd;
    }

    private static void exec(MySqlConnection cn, string sql, params (string, object)[] parameters)
    {
        using var cmd = command(cn, sql, parameters);
        cmd.ExecuteNonQuery();
    }

    private static List<string> list(MySqlConnection cn, string sql, params (string, object)[] parameters)
    {
        using var cmd = command(cn, sql, parameters);
        using var reader = cmd.ExecuteReader();
        var result = new List<string>();
        while (reader.Read())
            result.Add(reader.GetString(0));
        return result;
    }
}
