// SQL Server's replacement (client side): the T-SQL forms that the program's given SQL sends, rewritten into MariaDB's
// SQL (run with sql_mode MSSQL and SIMULTANEOUS_ASSIGNMENT, scripts/db.sh), one small rule a form. SQL that MariaDB
// reads as it is passes unchanged.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServer
{
    public static class TSql
    {
        /// <summary>
        /// A piece of the text: a word (name, keyword, [name], `name`, "name", @parameter, #table), a string literal
        /// ('..', N'..'), a number, a symbol, a blank (spaces and comments), or a group: the pieces between brackets.
        /// </summary>
        private class Token
        {
            public char Kind;
            public string Text;
            public List<Token> Items;
            public bool Closed = true;

            public Token(char kind, string text, List<Token> items = null)
            {
                Kind = kind;
                Text = text;
                Items = items;
            }

            public bool Is(string word) => Kind == 'w' && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
            public bool IsAny(params string[] words) => Kind == 'w' && words.Any(Is);
            public bool IsSymbol(params string[] symbols) => Kind == 'p' && symbols.Contains(Text);
        }

        private static readonly string[] keywords = { "select", "from", "where", "and", "or", "not", "on", "when", "then", "else",
            "as", "set", "values", "by", "in", "like", "between", "is", "distinct", "top", "having", "into", "join", "union",
            "exists", "escape", "asc", "desc", "order", "group", "limit", "update", "delete", "insert", "return" };

        // The names of the command's parameters that hold strings: '+' with one of them joins strings, as with a literal.
        [ThreadStatic]
        private static HashSet<string> stringParameters;

        public static string ToMariaDb(string sql, IEnumerable<string> stringParameterNames = null)
        {
            if (string.IsNullOrEmpty(sql))
                return sql;
            stringParameters = new HashSet<string>(stringParameterNames ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
            var result = new StringBuilder();
            foreach (var statement in statements(tokens(sql)))
            {
                rewrite(statement, true);
                if (result.Length > 0)
                    result.Append(';');
                render(statement, result);
            }
            return result.ToString();
        }

        #region Reading and writing the text

        private static List<Token> parse(string sql, ref int i, bool inGroup, out bool closed)
        {
            closed = false;
            var list = new List<Token>();
            while (i < sql.Length)
            {
                char c = sql[i], next = i + 1 < sql.Length ? sql[i + 1] : '\0';
                int start = i;
                char kind;
                if (c == '(')
                {
                    i++;
                    var group = new Token('g', "(", parse(sql, ref i, true, out var groupClosed));
                    group.Closed = groupClosed;
                    list.Add(group);
                    continue;
                }
                if (c == ')' && inGroup)
                {
                    i++;
                    closed = true;
                    return list;
                }
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                    kind = 'b';
                }
                else if (c == '-' && next == '-')
                {
                    // --comment to the line's end: dropped, as MariaDB reads "--" as a comment only before a blank.
                    while (i < sql.Length && sql[i] != '\n') i++;
                    list.Add(new Token('b', " "));
                    continue;
                }
                else if (c == '/' && next == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                    kind = 'b';
                }
                else if (c == '\'' || (c == 'N' || c == 'n') && next == '\'')
                {
                    i = quoted(sql, c == '\'' ? i : i + 1, '\'');
                    kind = 's';
                }
                else if (c == '[' || c == '`' || c == '"')
                {
                    i = quoted(sql, i, c == '[' ? ']' : c);
                    kind = 'w';
                }
                else if (char.IsDigit(c) || c == '.' && char.IsDigit(next))
                {
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    kind = 'n';
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || "_@#$".IndexOf(sql[i]) >= 0)) i++;
                    kind = 'w';
                }
                else
                {
                    i += new[] { "<=", ">=", "<>", "!=", "||" }.Contains(sql.Substring(i, Math.Min(2, sql.Length - i))) ? 2 : 1;
                    kind = 'p';
                }
                list.Add(new Token(kind, sql.Substring(start, i - start)));
            }
            return list;
        }

        /// <summary>
        /// The index after a quoted piece that starts at i; a doubled closing quote stands for itself.
        /// </summary>
        private static int quoted(string sql, int i, char close)
        {
            for (i++; i < sql.Length; i++)
                if (sql[i] == close)
                {
                    if (i + 1 < sql.Length && sql[i + 1] == close && close != ']')
                        i++;
                    else
                        return i + 1;
                }
            return i;
        }

        private static void render(List<Token> list, StringBuilder sb)
        {
            foreach (var t in list)
            {
                sb.Append(t.Text);
                if (t.Kind == 'g')
                {
                    render(t.Items, sb);
                    if (t.Closed)
                        sb.Append(')');
                }
            }
        }

        private static string text(IEnumerable<Token> list)
        {
            var sb = new StringBuilder();
            render(list.ToList(), sb);
            return sb.ToString().Trim();
        }

        private static List<Token> tokens(string sql)
        {
            int i = 0;
            return parse(sql, ref i, false, out _);
        }

        private static Token at(List<Token> list, int i) => i >= 0 && i < list.Count ? list[i] : null;

        /// <summary>
        /// The index of the next piece from i on that is not blank, or list.Count.
        /// </summary>
        private static int next(List<Token> list, int i)
        {
            while (i < list.Count && list[i].Kind == 'b') i++;
            return i;
        }

        private static int previous(List<Token> list, int i)
        {
            while (i >= 0 && list[i].Kind == 'b') i--;
            return i;
        }

        /// <summary>
        /// The list cut at its symbols of the given text (arguments at commas).
        /// </summary>
        private static List<List<Token>> split(List<Token> list, string symbol)
        {
            var parts = new List<List<Token>> { new List<Token>() };
            foreach (var t in list)
                if (t.IsSymbol(symbol))
                    parts.Add(new List<Token>());
                else
                    parts.Last().Add(t);
            return parts;
        }

        #endregion

        #region Batches

        /// <summary>
        /// The statements of a batch: a begin ... end around the whole batch is dropped, and the batch is cut at ';' and
        /// where a line starts with insert, update or delete, outside compound statements and case expressions.
        /// </summary>
        private static List<List<Token>> statements(List<Token> list)
        {
            int first = next(list, 0), last = previous(list, list.Count - 1);
            if (first < last && list[first].Is("begin") && list[last].Is("end")
                && !list[next(list, first + 1)].IsAny("tran", "transaction", "not"))
                list = list.GetRange(first + 1, last - first - 1);
            var result = new List<List<Token>> { new List<Token>() };
            int blocks = 0, cases = 0;
            for (int i = 0; i < list.Count; i++)
            {
                var t = list[i];
                if (t.Is("begin")) blocks++;
                else if (t.Is("case")) cases++;
                else if (t.Is("end") && cases > 0) cases--;
                else if (t.Is("end")) blocks--;
                bool cut = blocks == 0 && cases == 0 && (t.IsSymbol(";")
                    || t.Kind == 'b' && t.Text.Contains("\n") && i + 1 < list.Count && list[i + 1].IsAny("insert", "update", "delete")
                        && result.Last().Any(s => s.Kind != 'b'));
                if (cut)
                    result.Add(new List<Token>());
                if (!t.IsSymbol(";") || !cut)
                    result.Last().Add(t);
            }
            return result.Where(s => s.Any(t => t.Kind != 'b')).DefaultIfEmpty(list).ToList();
        }

        #endregion

        #region Rules

        /// <summary>
        /// Rewrites the pieces of one level, the groups in them first; a statement also gets the statement rules.
        /// </summary>
        private static void rewrite(List<Token> list, bool statement)
        {
            foreach (var t in list.Where(t => t.Kind == 'g'))
                rewrite(t.Items, false);
            if (statement)
            {
                temporaryTable(list);
                updateFrom(list);
                deleteWithoutFrom(list);
                ifExists(list);
            }
            sysColumns(list);
            xmlNodes(list);
            pivot(list);
            for (int i = 0; i < list.Count; i++)
            {
                var t = list[i];
                int g = next(list, i + 1);
                var group = g < list.Count && list[g].Kind == 'g' ? list[g] : null;
                // dbo.T, [dbo].[T], X.[dbo].[T]: MariaDB has no schemas inside a database.
                if (t.IsAny("dbo", "[dbo]") && i + 1 < list.Count && list[i + 1].IsSymbol("."))
                    list.RemoveRange(i--, 2);
                // ##name (a temporary table) is name.
                else if (t.Kind == 'w' && t.Text.StartsWith("#"))
                    t.Text = t.Text.TrimStart('#');
                else if (t.Is("getdate") && group != null && group.Items.All(x => x.Kind == 'b'))
                    t.Text = "now";
                // isnull(x, y): T-SQL's two-argument isnull is ifnull (MariaDB's isnull takes one).
                else if (t.Is("isnull") && group != null && split(group.Items, ",").Count == 2)
                    t.Text = "ifnull";
                // len(x): the characters of x without its trailing spaces.
                else if (t.Is("len") && group != null && split(group.Items, ",").Count == 1)
                {
                    t.Text = "char_length";
                    group.Items = tokens("rtrim(" + text(group.Items) + ")");
                }
                // str(x): the number rounded to a whole one, right-aligned in ten characters.
                else if (t.Is("str") && group != null && split(group.Items, ",").Count == 1)
                {
                    t.Text = "lpad";
                    group.Items = tokens("round(" + text(group.Items) + "), 10, ' '");
                }
                else if (t.Is("convert") && group != null)
                    convert(t, group);
                // checksum_agg(binary_checksum(*)), a table's checksum (an int): over the rows' IDs and versions (ObjVer),
                // which every save of a table made by HBFactory changes.
                else if (t.Is("checksum_agg") && group != null && text(group.Items).Replace(" ", "").Equals("binary_checksum(*)", StringComparison.OrdinalIgnoreCase))
                {
                    t.Text = "mod";
                    group.Items = tokens("bit_xor(crc32(concat_ws(',', ID, ObjVer))), 2147483647");
                }
                // cast(x as nvarchar[(n)]) is cast(x as char[(n)]).
                else if (t.Is("cast") && group != null)
                {
                    int a = group.Items.FindLastIndex(x => x.Is("as"));
                    int type = next(group.Items, a + 1);
                    if (a >= 0 && type < group.Items.Count && group.Items[type].IsAny("nvarchar", "varchar"))
                        group.Items[type].Text = "char";
                }
                else if (t.Is("select"))
                    top(list, i);
            }
            concat(list);
        }

        /// <summary>
        /// convert(nvarchar[(n)], x) is cast(x as char[(n)]); convert(nvarchar[(n)], x, 111) is x as yyyy/mm/dd;
        /// convert(decimal(p, s), x) is cast(x as decimal(p, s)).
        /// </summary>
        private static void convert(Token word, Token group)
        {
            var args = split(group.Items, ",");
            var type = args[0].Where(x => x.Kind != 'b').ToList();
            if (type.Count > 0 && type[0].IsAny("decimal", "numeric") && args.Count == 2)
            {
                word.Text = "cast";
                group.Items = args[1].Concat(tokens(" as ")).Concat(args[0]).ToList();
                return;
            }
            if (type.Count == 0 || !type[0].IsAny("nvarchar", "varchar") || args.Count > 3 || args.Count == 3 && text(args[2]) != "111")
                return;
            if (args.Count == 3)
            {
                word.Text = "date_format";
                group.Items = args[1].Concat(tokens(", '%Y/%m/%d'")).ToList();
            }
            else
            {
                word.Text = "cast";
                group.Items = args[1].Concat(tokens(" as char")).Concat(type.Skip(1)).ToList();
            }
        }

        /// <summary>
        /// select [distinct] top N | top (N) ...: the rows are limited at the end of the select's level.
        /// </summary>
        private static void top(List<Token> list, int select)
        {
            int t = next(list, select + 1);
            if (t < list.Count && list[t].IsAny("distinct", "all"))
                t = next(list, t + 1);
            int n = next(list, t + 1);
            if (t >= list.Count || !list[t].Is("top") || n >= list.Count)
                return;
            var count = list[n].Kind == 'g' ? text(list[n].Items) : list[n].Text;
            if (!int.TryParse(count, out _))
                return;
            list.RemoveRange(t, next(list, n + 1) - t);
            int end = previous(list, list.Count - 1) + 1;
            list.InsertRange(end, tokens(" limit " + count));
        }

        /// <summary>
        /// a + 'b' + c: a chain of '+' with a string (or a string parameter) among its operands, or compared with a string, joins strings:
        /// concat(a, 'b', c).
        /// </summary>
        private static void concat(List<Token> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].IsSymbol("+"))
                    continue;
                int start = operandStart(list, i - 1);
                var operands = new List<List<Token>> { list.GetRange(start, i - start) };
                int end = i;
                while (at(list, end)?.IsSymbol("+") == true)
                {
                    int after = operandEnd(list, end + 1);
                    operands.Add(list.GetRange(end + 1, after - end - 1));
                    end = at(list, next(list, after))?.IsSymbol("+") == true ? next(list, after) : after;
                }
                int before = previous(list, start - 1), following = next(list, end);
                bool strings = operands.Any(o => o.Count(x => x.Kind != 'b') == 1 && o.Any(x => x.Kind == 's' || x.Kind == 'w' && stringParameters.Contains(x.Text)))
                    || at(list, before)?.IsSymbol("=", "<>", "!=") == true && at(list, previous(list, before - 1))?.Kind == 's'
                    || at(list, following)?.IsSymbol("=", "<>", "!=") == true && at(list, next(list, following + 1))?.Kind == 's';
                if (!strings)
                {
                    i = end - 1;
                    continue;
                }
                var joined = tokens("concat()");
                joined[1].Items = tokens(string.Join(", ", operands.Select(text)));
                list.RemoveRange(start, end - start);
                list.InsertRange(start, joined);
                i = start;
            }
        }

        private static bool bounds(Token t) => t.IsSymbol(",", "=", "<", ">", "<=", ">=", "<>", "!=", ";", "+") || t.IsAny(keywords);

        /// <summary>
        /// The index of the first piece of the operand that ends at i (a case ... end is one operand).
        /// </summary>
        private static int operandStart(List<Token> list, int i)
        {
            int cases = 0;
            for (; i >= 0; i--)
            {
                if (list[i].Is("end")) cases++;
                else if (list[i].Is("case") && cases > 0) cases--;
                else if (cases == 0 && (bounds(list[i]) || list[i].Is("case"))) break;
            }
            return next(list, i + 1);
        }

        /// <summary>
        /// The index after the last piece of the operand that starts at i.
        /// </summary>
        private static int operandEnd(List<Token> list, int i)
        {
            int cases = 0;
            for (; i < list.Count; i++)
            {
                if (list[i].Is("case")) cases++;
                else if (list[i].Is("end") && cases > 0) cases--;
                else if (cases == 0 && (bounds(list[i]) || list[i].Is("end"))) break;
            }
            return previous(list, i - 1) + 1;
        }

        /// <summary>
        /// create table ##name: a temporary table.
        /// </summary>
        private static void temporaryTable(List<Token> list)
        {
            int create = next(list, 0), table = next(list, create + 1), name = next(list, table + 1);
            if (name < list.Count && list[create].Is("create") && list[table].Is("table") && list[name].Text.StartsWith("#"))
                list.Insert(table, new Token('w', "temporary "));
        }

        /// <summary>
        /// update a set x = ... from T a join U b on ... [where ...] is update T a join U b on ... set a.x = ... [where ...].
        /// </summary>
        private static void updateFrom(List<Token> list)
        {
            int update = next(list, 0), target = next(list, update + 1), set = next(list, target + 1);
            int from = list.FindIndex(t => t.Is("from"));
            if (from < 0 || set >= from || !list[update].Is("update") || list[target].Kind != 'w' || !list[set].Is("set"))
                return;
            int where = list.FindIndex(from, t => t.Is("where"));
            if (where < 0)
                where = list.Count;
            var items = split(list.GetRange(set + 1, from - set - 1), ",").Select(item =>
            {
                int column = next(item, 0);
                if (column < item.Count && at(item, next(item, column + 1))?.IsSymbol(".") == false)
                    item.Insert(column, new Token('w', list[target].Text + "."));
                return text(item);
            });
            var result = new List<Token> { list[update], new Token('b', " ") };
            result.AddRange(tokens(text(list.GetRange(from + 1, where - from - 1)) + " set " + string.Join(", ", items) + " "));
            result.AddRange(list.Skip(where));
            list.Clear();
            list.AddRange(result);
        }

        /// <summary>
        /// delete T where ...: delete from T where ....
        /// </summary>
        private static void deleteWithoutFrom(List<Token> list)
        {
            int delete = next(list, 0), table = next(list, delete + 1), after = next(list, table + 1);
            if (table < list.Count && list[delete].Is("delete") && list[table].Kind == 'w' && !list[table].IsAny("from", "top")
                && (after == list.Count || list[after].Is("where")))
                list.Insert(table, new Token('w', "from "));
        }

        /// <summary>
        /// if exists (q) select a else select b: select case when exists (q) then a else b end.
        /// </summary>
        private static void ifExists(List<Token> list)
        {
            int @if = next(list, 0), exists = next(list, @if + 1), query = next(list, exists + 1), select = next(list, query + 1);
            int @else = list.FindIndex(t => t.Is("else")), select2 = next(list, @else + 1);
            if (@else < select || !list[@if].Is("if") || !list[exists].Is("exists") || list[query].Kind != 'g' || !list[select].Is("select")
                || at(list, select2)?.Is("select") != true)
                return;
            var result = tokens("select case when exists (" + text(list[query].Items) + ") then " + text(list.GetRange(select + 1, @else - select - 1))
                + " else " + text(list.Skip(select2 + 1)) + " end");
            list.Clear();
            list.AddRange(result);
        }

        /// <summary>
        /// from sys.columns where object_id = object_id('T') and name = 'C': a column of a table of this database, from
        /// information_schema.columns where table_schema = database() and table_name = ('T') and column_name = 'C'.
        /// </summary>
        private static void sysColumns(List<Token> list)
        {
            int sys = list.FindIndex(t => t.Is("sys")), where = next(list, sys + 3);
            if (sys < 0 || at(list, sys + 1)?.IsSymbol(".") != true || at(list, sys + 2)?.Is("columns") != true
                || at(list, where)?.Is("where") != true || at(list, next(list, where + 1))?.Is("object_id") != true)
                return;
            list.RemoveRange(sys, 2);
            list[sys].Text = "information_schema.columns";
            for (int i = sys + 1; i < list.Count; i++)
            {
                var after = at(list, next(list, i + 1));
                if (list[i].Is("object_id") && after?.Kind == 'g')
                    list[i].Text = "";
                else if (list[i].Is("object_id") && after?.IsSymbol("=") == true)
                    list[i].Text = "table_schema = database() and table_name";
                else if (list[i].Is("name") && after?.IsSymbol("=") == true)
                    list[i].Text = "column_name";
            }
        }

        /// <summary>
        /// A list split into rows through XML, select S.a.value('.', T) from (select cast(x's items tagged M as xml) as D
        /// from F where W) as A cross apply D.nodes('/M') as S(a): x's items as a JSON array, whose items json_table gives as
        /// rows, select S.a from F cross join json_table(concat('["', replace(x, ',', '","'), '"]'), '$[*]' columns (a T path '$')) as S
        /// where W (W may name the outer query's columns, which MariaDB does not see from a derived table).
        /// </summary>
        private static void xmlNodes(List<Token> list)
        {
            int apply = list.FindIndex(t => t.Is("apply")), cross = previous(list, apply - 1), source = next(list, apply + 1);
            int path = next(list, source + 3), alias = next(list, next(list, path + 1) + 1), columns = next(list, alias + 1);
            int value = list.FindIndex(t => t.Is("value")), args = next(list, value + 1);
            int derived = cross > 0 ? list.FindLastIndex(cross - 1, t => t.Kind == 'g') : -1;
            var select = derived < 0 ? null : list[derived].Items;
            int cast = select?.FindIndex(t => t.Is("cast")) ?? -1, from = select?.FindIndex(t => t.Is("from")) ?? -1;
            var xml = cast < 0 ? null : at(select, next(select, cast + 1))?.Items;
            if (apply < 0 || at(list, cross)?.Is("cross") != true || at(list, source + 2)?.Is("nodes") != true || at(list, path)?.Kind != 'g'
                || at(list, columns)?.Kind != 'g' || value < 1 || value > cross || at(list, args)?.Kind != 'g' || xml == null || from < cast
                || at(xml, previous(xml, xml.Count - 1))?.Is("xml") != true)
                return;
            var tag = text(list[path].Items).Trim('\'', '/');
            void json(List<Token> items) => items.ForEach(t =>
            {
                if (t.Kind == 'g') json(t.Items);
                else if (t.Kind == 's') t.Text = t.Text.Replace($"</{tag}><{tag}>", "\",\"").Replace($"<{tag}>", "[\"").Replace($"</{tag}>", "\"]");
            });
            json(xml);
            int where = select.FindIndex(t => t.Is("where"));
            where = where < 0 ? select.Count : where;
            var rows = tokens(text(select.GetRange(from + 1, where - from - 1)) + " cross join json_table("
                + text(xml.Take(xml.FindLastIndex(t => t.Is("as")))) + ", '$[*]' columns (" + text(list[columns].Items) + " "
                + text(split(list[args].Items, ",")[1]).Trim('\'') + " path '$')) as " + list[alias].Text + " " + text(select.Skip(where)));
            list.RemoveRange(derived, columns - derived + 1);
            list.InsertRange(derived, rows);
            list.RemoveRange(value - 1, args - value + 2);
        }

        /// <summary>
        /// (q) s pivot (f(v) for c in ([a], [b])) p: q's rows grouped by its other columns, each value of c a column,
        /// (select o, f(case when c = 'a' then v end) as [a], f(case when c = 'b' then v end) as [b] from (q) s group by o) p,
        /// o being q's columns other than v and c.
        /// </summary>
        private static void pivot(List<Token> list)
        {
            int pivot = list.FindIndex(t => t.Is("pivot")), spec = next(list, pivot + 1), alias = next(list, spec + 1);
            int source = pivot < 0 ? -1 : list.FindLastIndex(pivot, t => t.Kind == 'g');
            if (source < 0 || at(list, spec)?.Kind != 'g')
                return;
            if (at(list, alias)?.Is("as") == true)
                alias = next(list, alias + 1);
            var items = list[spec].Items;
            int f = next(items, 0), v = next(items, f + 1), @for = next(items, v + 1), c = next(items, @for + 1), @in = next(items, c + 1);
            int values = next(items, @in + 1);
            var query = list[source].Items;
            int select = query.FindIndex(t => t.Is("select")), from = query.FindIndex(t => t.Is("from"));
            string name(string word) => word?.Trim('[', ']', '`', '"');
            var others = select < 0 || from < select ? null
                : split(query.GetRange(select + 1, from - select - 1), ",").Select(o => name(o.LastOrDefault(t => t.Kind == 'w')?.Text)).ToList();
            if (at(items, v)?.Kind != 'g' || at(items, @for)?.Is("for") != true || at(items, @in)?.Is("in") != true || at(items, values)?.Kind != 'g'
                || at(list, alias)?.Kind != 'w' || others == null || others.Contains(null))
                return;
            string value = text(items[v].Items), column = items[c].Text;
            others.RemoveAll(o => o.Equals(name(value), StringComparison.OrdinalIgnoreCase) || o.Equals(name(column), StringComparison.OrdinalIgnoreCase));
            var columns = split(items[values].Items, ",").Select(text)
                .Select(a => $"{items[f].Text}(case when {column} = '{name(a)}' then {value} end) as {a}");
            var result = tokens($"(select {string.Join(", ", others.Concat(columns))} from ({text(query)}) {text(list.GetRange(source + 1, pivot - source - 1))}"
                + $" group by {string.Join(", ", others)}) {list[alias].Text}");
            list.RemoveRange(source, alias - source + 1);
            list.InsertRange(source, result);
        }

        #endregion
    }
}
