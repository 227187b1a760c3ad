// Plain stand-in for an OLE DB command on an Access file (Jet/ACE provider, Windows only), over the JSON tables that
// OleDbConnection keeps in the file (see there). It runs the two forms the program sends: "Insert Into T (c, ...)
// Values (v, ...)", whose values are parameters (@name or ?, bound by position as the provider does), 'text', numbers,
// null or true/false; and "Select c, ... From T" (or *), which reads the table's rows kept in the file.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        static readonly Regex insert = new Regex(@"^\s*insert\s+into\s+\[?(\w+)\]?\s*\(([^)]*)\)\s*values\s*\((.*)\)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex select = new Regex(@"^\s*select\s+(.+?)\s+from\s+\[?(\w+)\]?\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex item = new Regex(@"\s*('(?:[^']|'')*'|[^,]+)");

        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get; set; }
        protected override DbConnection DbConnection { get => Connection; set => Connection = (OleDbConnection)value; }
        public new OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();
        protected override DbParameterCollection DbParameterCollection => Parameters;
        public new OleDbTransaction Transaction { get; set; }
        protected override DbTransaction DbTransaction { get => Transaction; set => Transaction = (OleDbTransaction)value; }
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => new OleDbParameter();

        public override int ExecuteNonQuery()
        {
            var m = insert.Match(CommandText ?? "");
            if (!m.Success)
                throw new NotSupportedException("The Access stand-in runs Insert Into and Select only: " + CommandText);
            var table = Connection.Table(m.Groups[1].Value);
            var columns = Columns(table, m.Groups[2].Value.Split(','));
            var values = item.Matches(m.Groups[3].Value).Select(v => v.Groups[1].Value.Trim()).ToList();
            if (values.Count != columns.Length)
                throw new InvalidOperationException("The Insert Into names " + columns.Length + " columns and gives " + values.Count + " values.");
            var row = new JsonObject(OleDbConnection.Names);
            foreach (var c in (JsonArray)table["Columns"])
                row[(string)c] = null;
            var next = 0;
            for (var i = 0; i < columns.Length; i++)
                row[columns[i]] = Node(Value(values[i], ref next));
            if (Connection.Pending != null)
                Connection.Pending.Rows.Add(((JsonArray)table["Rows"], row));
            else
            {
                ((JsonArray)table["Rows"]).Add(row);
                Connection.Save();
            }
            return 1;
        }

        public new OleDbDataReader ExecuteReader()
        {
            var m = select.Match(CommandText ?? "");
            if (!m.Success)
                throw new NotSupportedException("The Access stand-in runs Insert Into and Select only: " + CommandText);
            var table = Connection.Table(m.Groups[2].Value);
            var columns = m.Groups[1].Value.Trim() == "*" ? ((JsonArray)table["Columns"]).Select(c => (string)c).ToArray()
                : Columns(table, m.Groups[1].Value.Split(','));
            var data = new DataTable(m.Groups[2].Value);
            foreach (var c in columns)
                data.Columns.Add(c, typeof(object));
            foreach (JsonObject row in (JsonArray)table["Rows"])
                data.Rows.Add(columns.Select(c => Value(row[c])).ToArray());
            return new OleDbDataReader(data.CreateDataReader());
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader();

        public override object ExecuteScalar()
        {
            using var reader = ExecuteReader();
            return reader.Read() ? reader.GetValue(0) : null;
        }

        // The table's own names of the columns named (case aside, as Access compares them).
        static string[] Columns(JsonObject table, IEnumerable<string> names)
        {
            var columns = ((JsonArray)table["Columns"]).Select(c => (string)c).ToList();
            return names.Select(n => n.Trim().Trim('[', ']')).Select(n => columns.FirstOrDefault(c => string.Equals(c, n, StringComparison.OrdinalIgnoreCase))
                ?? throw new InvalidOperationException("No column " + n + " in the table.")).ToArray();
        }

        object Value(string text, ref int next)
        {
            if (text.StartsWith("@") || text == "?")
                return next < Parameters.Count ? Parameters[next++].Value
                    : throw new InvalidOperationException("No value given for the parameter " + text + ".");
            if (text.StartsWith("'"))
                return text.Substring(1, text.Length - 2).Replace("''", "'");
            if (text.Equals("null", StringComparison.OrdinalIgnoreCase))
                return null;
            return bool.TryParse(text, out var b) ? b : decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        // An enum is kept as its number, as the provider takes it.
        static JsonNode Node(object value) => value == null || value is DBNull ? null
            : value is Enum ? JsonValue.Create(Convert.ToInt64(value))
            : JsonSerializer.SerializeToNode(value, value.GetType());

        static object Value(JsonNode node)
        {
            if (node == null)
                return DBNull.Value;
            var text = node.ToJsonString();
            switch (node.GetValueKind())
            {
                case JsonValueKind.String: return node.GetValue<string>();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default:
                    return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i
                        : long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l) ? l
                        : (object)double.Parse(text, CultureInfo.InvariantCulture);
            }
        }
    }
}
