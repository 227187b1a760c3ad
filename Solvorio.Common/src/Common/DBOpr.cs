// DBOpr: raw SQL on the program's MariaDB database (or on its attachments database) outside NHibernate, and the
// schema lookups and changes that the modules' schema upgrades use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using SqlServer;

namespace Solvorio.Common
{
    public static class DBOpr
    {
        private static SqlConnection open(string database = null)
        {
            var cnn = new SqlConnection(HBFactory.Instance().ConnectionString(database ?? HBFactory.Instance().Database));
            cnn.Open();
            return cnn;
        }

        private static SqlCommand command(SqlConnection cnn, string sql, params object[] values)
        {
            var cmd = cnn.CreateCommand();
            cmd.CommandText = sql;
            cmd.CommandTimeout = 1000;
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return cmd;
        }

        private static string quote(string name) => "`" + name.Trim('[', ']', '`').Replace("`", "``") + "`";

        public static int DoNonQuerySQL(string sql) => DoNonQuerySQL(null, sql);

        /// <summary>
        /// Values are passed as the parameters @p0, @p1 and so on.
        /// </summary>
        public static int DoNonQuerySQL(string database, string sql, params object[] values)
        {
            using (var cnn = open(database))
                return command(cnn, sql, values).ExecuteNonQuery();
        }

        /// <summary>
        /// The first value of the first row, or null when there is none.
        /// </summary>
        public static object GetSqlScaler(string sql)
        {
            using (var cnn = open())
            {
                var value = command(cnn, sql).ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        public static object ExecuteScalar(string sql) => GetSqlScaler(sql);

        /// <summary>
        /// The rows of a query, each an object[] of its values; attDatabase runs it on the attachments database.
        /// </summary>
        public static ArrayList ExecuteQuery(string sql, bool attDatabase = false) => ExecuteQuery(attDatabase ? AttDatabase.Database : null, sql);

        public static ArrayList ExecuteQuery(string database, string sql)
        {
            var rows = new ArrayList();
            using (var cnn = open(database))
            using (var reader = command(cnn, sql).ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            return rows;
        }

        public static async Task<IList<T>> ExecuteQueryAsync<T>(string sql, Func<DbDataReader, T> read, bool attDatabase = false)
        {
            var result = new List<T>();
            using (var cnn = new SqlConnection(HBFactory.Instance().ConnectionString(attDatabase ? AttDatabase.Database : HBFactory.Instance().Database)))
            {
                await cnn.OpenAsync();
                using (var reader = await command(cnn, sql).ExecuteReaderAsync())
                    while (await reader.ReadAsync())
                        result.Add(read(reader));
            }
            return result;
        }

        public static bool DatabaseExist(string database)
        {
            using (var cnn = open(""))
                return command(cnn, "select count(*) from information_schema.SCHEMATA where SCHEMA_NAME = @p0", database).ExecuteScalar() is long n && n > 0;
        }

        public static bool TableExist(string database, string table)
        {
            using (var cnn = open(""))
                return Convert.ToInt32(command(cnn, "select count(*) from information_schema.TABLES where TABLE_SCHEMA = @p0 and TABLE_NAME = @p1", database, table.Trim('[', ']')).ExecuteScalar()) > 0;
        }

        public static bool FieldExist(string database, string table, string field)
        {
            using (var cnn = open(""))
                return Convert.ToInt32(command(cnn, "select count(*) from information_schema.COLUMNS where TABLE_SCHEMA = @p0 and TABLE_NAME = @p1 and COLUMN_NAME = @p2",
                    database, table.Trim('[', ']'), field.Trim('[', ']')).ExecuteScalar()) > 0;
        }

        public static ArrayList GetTableFields(string table)
        {
            var fields = new ArrayList();
            using (var cnn = open())
            using (var reader = command(cnn, "select COLUMN_NAME from information_schema.COLUMNS where TABLE_SCHEMA = database() and TABLE_NAME = @p0 order by ORDINAL_POSITION", table.Trim('[', ']')).ExecuteReader())
                while (reader.Read())
                    fields.Add(reader.GetString(0));
            return fields;
        }

        public static int GetRecordCount(string table) => GetRecordCount(null, table);

        public static int GetRecordCount(string database, string table, string condition = null)
        {
            using (var cnn = open(database))
                return Convert.ToInt32(command(cnn, "select count(*) from " + quote(table) + (condition.Empty() ? "" : " where " + condition)).ExecuteScalar());
        }

        /// <summary>
        /// Adds a column; the type may be written as in SQL Server ([nvarchar](255) NULL, ntext, bit...). True once it is added.
        /// </summary>
        public static bool AddColumn(string table, string field, string type)
        {
            var t = type.Replace("[", "").Replace("]", "").Trim();
            var lower = t.ToLower();
            foreach (var pair in new[] { new[] { "nvarchar(max)", "longtext" }, new[] { "varchar(max)", "longtext" }, new[] { "ntext", "longtext" },
                new[] { "nvarchar", "varchar" }, new[] { "nchar", "char" }, new[] { "uniqueidentifier", "char(36)" }, new[] { "image", "longblob" },
                new[] { "money", "decimal(19,4)" }, new[] { "datetime2", "datetime" }, new[] { "bit", "tinyint(1)" } })
            {
                var i = lower.IndexOf(pair[0]);
                if (i >= 0)
                {
                    t = t.Substring(0, i) + pair[1] + t.Substring(i + pair[0].Length);
                    break;
                }
            }
            using (var cnn = open())
                command(cnn, "alter table " + quote(table) + " add column " + quote(field) + " " + t).ExecuteNonQuery();
            return true;
        }

        public static void DropColumn(string table, string field) => DropColumn(HBFactory.Instance().Database, table, field);

        /// <summary>
        /// Drops a column with the foreign keys on it.
        /// </summary>
        public static void DropColumn(string database, string table, string field)
        {
            using (var cnn = open(database))
            {
                var names = new List<string>();
                using (var reader = command(cnn, "select CONSTRAINT_NAME from information_schema.KEY_COLUMN_USAGE where TABLE_SCHEMA = database() and TABLE_NAME = @p0 and COLUMN_NAME = @p1 and REFERENCED_TABLE_NAME is not null",
                    table.Trim('[', ']'), field.Trim('[', ']')).ExecuteReader())
                    while (reader.Read())
                        names.Add(reader.GetString(0));
                foreach (var name in names)
                    command(cnn, "alter table " + quote(table) + " drop foreign key " + quote(name)).ExecuteNonQuery();
                command(cnn, "alter table " + quote(table) + " drop column " + quote(field)).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The foreign keys that refer to the table.
        /// </summary>
        public static SFKey[] GetPKeys(string database, string table)
        {
            var keys = new List<SFKey>();
            using (var cnn = open(database))
            using (var reader = command(cnn, @"select k.TABLE_NAME, k.COLUMN_NAME, k.REFERENCED_TABLE_NAME, k.CONSTRAINT_NAME, r.DELETE_RULE
                from information_schema.KEY_COLUMN_USAGE k join information_schema.REFERENTIAL_CONSTRAINTS r
                on r.CONSTRAINT_SCHEMA = k.TABLE_SCHEMA and r.CONSTRAINT_NAME = k.CONSTRAINT_NAME and r.TABLE_NAME = k.TABLE_NAME
                where k.TABLE_SCHEMA = database() and k.REFERENCED_TABLE_NAME = @p0", table.Trim('[', ']')).ExecuteReader())
                while (reader.Read())
                    keys.Add(new SFKey
                    {
                        table = mappedName(reader.GetString(0)),
                        field = reader.GetString(1),
                        reference = reader.GetString(2),
                        fk_name = reader.GetString(3),
                        delete_rule = (short)(reader.GetString(4) == "CASCADE" ? 1 : 0)
                    });
            return keys.ToArray();
        }

        // A table's name as the mapping spells it: MariaDB keeps table names in lower case (lower_case_table_names=1),
        // while the code compares them as they are declared.
        private static string mappedName(string table) => HBFactory.Instance().Config?.ClassMappings.Select(m => m.Table.Name)
            .FirstOrDefault(n => string.Equals(n, table, StringComparison.OrdinalIgnoreCase)) ?? table;

        /// <summary>
        /// Drops the foreign keys of the table and those of other tables that refer to it.
        /// </summary>
        public static void DropConstraints(string database, string table)
        {
            using (var cnn = open(database))
            {
                var keys = new List<Tuple<string, string>>();
                using (var reader = command(cnn, "select distinct TABLE_NAME, CONSTRAINT_NAME from information_schema.KEY_COLUMN_USAGE where TABLE_SCHEMA = database() and REFERENCED_TABLE_NAME is not null and (TABLE_NAME = @p0 or REFERENCED_TABLE_NAME = @p0)",
                    table.Trim('[', ']')).ExecuteReader())
                    while (reader.Read())
                        keys.Add(Tuple.Create(reader.GetString(0), reader.GetString(1)));
                foreach (var key in keys)
                    command(cnn, "alter table " + quote(key.Item1) + " drop foreign key " + quote(key.Item2)).ExecuteNonQuery();
            }
        }

        public static void DropTriger(string table)
        {
            using (var cnn = open())
            {
                var names = new List<string>();
                using (var reader = command(cnn, "select TRIGGER_NAME from information_schema.TRIGGERS where TRIGGER_SCHEMA = database() and EVENT_OBJECT_TABLE = @p0", table.Trim('[', ']')).ExecuteReader())
                    while (reader.Read())
                        names.Add(reader.GetString(0));
                foreach (var name in names)
                    command(cnn, "drop trigger " + quote(name)).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Points every reference to row srcId of the table at row dstId; a reference that row dstId already has under the
        /// same key (a link row of both) is dropped, so one stays. Row srcId, merged into dstId, is then deleted; in a tree
        /// table (one with a Path) the paths are rebuilt, so the rows moved under dstId lie under its path. The classes of
        /// these tables count as changed, so lists kept of them (a goods tree) are read again.
        /// </summary>
        public static void MergeKeys(string table, int srcId, int dstId)
        {
            var keys = GetPKeys(HBFactory.Instance().Database, table);
            using (var cnn = open())
            {
                foreach (var key in keys)
                {
                    command(cnn, "update ignore " + quote(key.table) + " set " + quote(key.field) + " = @p0 where " + quote(key.field) + " = @p1", dstId, srcId).ExecuteNonQuery();
                    command(cnn, "delete from " + quote(key.table) + " where " + quote(key.field) + " = @p0", srcId).ExecuteNonQuery();
                }
                command(cnn, "delete from " + quote(table) + " where `ID` = @p0", srcId).ExecuteNonQuery();
            }
            if (FieldExist(HBFactory.Instance().Database, table, "Path"))
                BuildPath(table);
            foreach (var mapping in HBFactory.Instance().Config.ClassMappings.Where(m => m.Table.Name == table || keys.Any(k => k.table == m.Table.Name)))
                CPersistable.changed(mapping.MappedClass);
        }

        /// <summary>
        /// Rebuilds the Path column of a tree table: the IDs from the root down to the row, each followed by '/'.
        /// </summary>
        public static void BuildPath(string table)
        {
            var t = quote(table);
            using (var cnn = open())
            {
                command(cnn, "update " + t + " set `Path` = concat(`ID`, '/') where `ParentID` is null").ExecuteNonQuery();
                while (command(cnn, "update " + t + " c join " + t + " p on c.`ParentID` = p.`ID` set c.`Path` = concat(p.`Path`, c.`ID`, '/') "
                    + "where p.`Path` is not null and (c.`Path` is null or c.`Path` <> concat(p.`Path`, c.`ID`, '/'))").ExecuteNonQuery() > 0)
                {
                }
            }
        }
    }
}
