// CalrenorDialect: the NHibernate dialect for the program's MariaDB: the MySQL 5.7 dialect plus the HQL functions the
// code's queries use in their SQL Server spelling, and schema reading that the MySqlConnector driver supports; and the
// query translator factory that turns the HQL's SQL Server string '+' into concat.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using NHibernate;
using NHibernate.Dialect;
using NHibernate.Dialect.Function;
using NHibernate.Dialect.Schema;
using NHibernate.Engine;
using NHibernate.Engine.Query;
using NHibernate.Hql;
using NHibernate.Hql.Ast.ANTLR;
using NHibernate.Hql.Ast.ANTLR.Tree;
using NHibernate.SqlCommand;
using NHibernate.Type;

namespace Solvorio.Common
{
    public class CalrenorDialect : MySQL57Dialect
    {
        public CalrenorDialect()
        {
            // Unbounded strings (nvarchar(max)) are LONGTEXT.
            RegisterColumnType(DbType.String, int.MaxValue, "LONGTEXT");
            RegisterFunction("isnull", new StandardSQLFunction("ifnull"));
            RegisterFunction("iif", new SQLFunctionTemplate(NHibernateUtil.Int32, "case when ?1 then ?2 else ?3 end"));
            RegisterFunction("len", new StandardSQLFunction("char_length", NHibernateUtil.Int32));
            RegisterFunction("datalength", new StandardSQLFunction("length", NHibernateUtil.Int32));
            RegisterFunction("charindex", new SQLFunctionTemplate(NHibernateUtil.Int32, "locate(?1, ?2)"));
            RegisterFunction("getdate", new NoArgSQLFunction("now", NHibernateUtil.DateTime));
            RegisterFunction("str", new SQLFunctionTemplate(NHibernateUtil.String, "cast(?1 as char)"));
            RegisterFunction("convert", new ConvertFunction());
            // T-SQL isnumeric for the plain numbers the code tests with it (a subscription number).
            RegisterFunction("isnumeric", new SQLFunctionTemplate(NHibernateUtil.Int32, "(?1 regexp '^ *[-+]?[0-9]+([.][0-9]*)? *$')"));
            // MariaDB 10.11 returns a grouped longtext column already replaced when HAVING also takes replace() of it.
            RegisterFunction("replace", new SQLFunctionTemplate(NHibernateUtil.String, "replace(concat(?1, ''), ?2, ?3)"));
        }

        public override IDataBaseSchema GetDataBaseSchema(DbConnection connection)
        {
            return new DataBaseSchema(connection);
        }

        /// <summary>
        /// T-SQL convert(type, value[, style]) as MariaDB convert(value, type); style 111 and 112 format a date as
        /// yyyy/mm/dd and yyyymmdd.
        /// </summary>
        private class ConvertFunction : ISQLFunction
        {
            public bool HasArguments => true;
            public bool HasParenthesesIfNoArguments => true;

            public IType ReturnType(IType columnType, IMapping mapping) => columnType ?? NHibernateUtil.String;

            public SqlString Render(IList args, ISessionFactoryImplementor factory)
            {
                var type = args[0].ToString().Trim().ToLower();
                var value = args[1];
                var style = args.Count > 2 ? args[2].ToString().Trim() : null;
                if (style == "111" || style == "112")
                    return new SqlString("date_format(", value, style == "111" ? ", '%Y/%m/%d')" : ", '%Y%m%d')");
                string target;
                if (type.Contains("char") || type.Contains("text"))
                    target = "char";
                else if (type.StartsWith("decimal") || type.StartsWith("numeric"))
                    target = "decimal" + type.Substring(type.IndexOf('(') < 0 ? type.Length : type.IndexOf('('));
                else if (type == "float" || type == "real")
                    target = "double";
                else if (type.StartsWith("date"))
                    target = "datetime";
                else if (type == "bit")
                    target = "unsigned";
                else
                    target = "signed";
                return new SqlString("convert(", value, ", " + target + ")");
            }
        }

        /// <summary>
        /// Reads tables, columns, keys and indexes of the connection's database from information_schema.
        /// </summary>
        private class DataBaseSchema : MySQLDataBaseSchema
        {
            public DataBaseSchema(DbConnection connection) : base(connection)
            {
            }

            private DataTable query(string sql, params string[] values)
            {
                using (var cmd = Connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    for (int i = 0; i < values.Length; i++)
                    {
                        var p = cmd.CreateParameter();
                        p.ParameterName = "@p" + i;
                        p.Value = values[i] ?? "%";
                        cmd.Parameters.Add(p);
                    }
                    var table = new DataTable();
                    using (var reader = cmd.ExecuteReader())
                        table.Load(reader);
                    return table;
                }
            }

            public override DataTable GetTables(string catalog, string schemaPattern, string tableNamePattern, string[] types)
                => query("select TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE from information_schema.TABLES where TABLE_SCHEMA = database() and TABLE_NAME like @p0", tableNamePattern);

            public override DataTable GetColumns(string catalog, string schemaPattern, string tableNamePattern, string columnNamePattern)
                => query("select * from information_schema.COLUMNS where TABLE_SCHEMA = database() and TABLE_NAME like @p0 and COLUMN_NAME like @p1", tableNamePattern, columnNamePattern);

            public override DataTable GetForeignKeys(string catalog, string schema, string table)
                => query("select CONSTRAINT_NAME from information_schema.TABLE_CONSTRAINTS where CONSTRAINT_SCHEMA = database() and TABLE_NAME = @p0 and CONSTRAINT_TYPE = 'FOREIGN KEY'", table);

            public override DataTable GetIndexInfo(string catalog, string schemaPattern, string tableName)
                => query("select distinct INDEX_NAME from information_schema.STATISTICS where TABLE_SCHEMA = database() and TABLE_NAME = @p0", tableName);

            public override DataTable GetIndexColumns(string catalog, string schemaPattern, string tableName, string indexName)
                => query("select COLUMN_NAME from information_schema.STATISTICS where TABLE_SCHEMA = database() and TABLE_NAME = @p0 and INDEX_NAME = @p1 order by SEQ_IN_INDEX", tableName, indexName);
        }
    }

    /// <summary>
    /// Translates HQL as NHibernate's own factory does, after turning each chain of '+' that holds a string literal
    /// ('a' + x + 'b', SQL Server's string joining; MariaDB's '+' only adds numbers) into concat(...).
    /// </summary>
    public class CalrenorQueryTranslatorFactory : IQueryTranslatorFactory
    {
        private readonly ASTQueryTranslatorFactory translatorFactory = new ASTQueryTranslatorFactory();

        public IQueryTranslator[] CreateQueryTranslators(IQueryExpression queryExpression, string collectionRole, bool shallow, IDictionary<string, IFilter> filters, ISessionFactoryImplementor factory)
            => translatorFactory.CreateQueryTranslators(new ConcatExpression(queryExpression), collectionRole, shallow, filters, factory);

        /// <summary>
        /// Replaces, under node, each outermost '+' whose chain of operands (a + b + c, brackets aside) holds a string
        /// literal by concat over those operands, as HQL's a || b || c is parsed.
        /// </summary>
        private static void rewrite(IASTNode node)
        {
            for (int i = 0; i < node.ChildCount; i++)
            {
                var child = node.GetChild(i);
                if (child.Type != HqlParser.PLUS)
                {
                    rewrite(child);
                    continue;
                }
                var operands = new List<IASTNode>();
                addOperands(child, operands);
                if (!operands.Any(o => o.Type == HqlParser.QUOTED_String))
                    continue;
                var call = child.DupNode();
                call.Type = HqlParser.METHOD_CALL;
                call.Text = "||";
                var name = child.DupNode();
                name.Type = HqlParser.IDENT;
                name.Text = "concat";
                var list = child.DupNode();
                list.Type = HqlParser.EXPR_LIST;
                list.Text = "concatList";
                list.AddChildren(operands);
                call.AddChildren(name, list);
                node.SetChild(i, call);
            }
        }

        private static void addOperands(IASTNode plus, List<IASTNode> operands)
        {
            foreach (var operand in plus.ToList())
            {
                if (operand.Type == HqlParser.PLUS)
                    addOperands(operand, operands);
                else
                {
                    rewrite(operand);
                    operands.Add(operand);
                }
            }
        }

        private class ConcatExpression : IQueryExpression
        {
            private readonly IQueryExpression expression;

            public ConcatExpression(IQueryExpression expression)
            {
                this.expression = expression;
            }

            public string Key => expression.Key;
            public System.Type Type => expression.Type;
            public IList<NamedParameterDescriptor> ParameterDescriptors => expression.ParameterDescriptors;

            public IASTNode Translate(ISessionFactoryImplementor factory, bool filter)
            {
                var ast = expression.Translate(factory, filter);
                rewrite(ast);
                return ast;
            }
        }
    }
}