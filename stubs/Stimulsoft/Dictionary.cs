// Plain stand-in for the Stimulsoft report engine: the report's data dictionary (registered data, data sources, variables).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    public class StiDataColumn
    {
        public string Name { get; set; }
        public Type Type { get; set; }

        public StiDataColumn(string name, Type type)
        {
            Name = name;
            Type = type;
        }
    }

    public class StiDataSource
    {
        public string Name { get; set; }
        public StiCollection<StiDataColumn> Columns { get; } = new StiCollection<StiDataColumn>();

        public StiDataSource(string name)
        {
            Name = name;
        }
    }

    public class StiVariable
    {
        public string Name { get; set; }
        public Type Type { get; set; }
    }

    public class StiVariablesCollection : StiCollection<StiVariable>
    {
        public void Add(string name, Type type)
        {
            Add(new StiVariable { Name = name, Type = type });
        }
    }

    public class StiDictionary
    {
        readonly Dictionary<string, object> data = new Dictionary<string, object>();

        public StiVariablesCollection Variables { get; } = new StiVariablesCollection();
        public StiCollection<StiDataSource> DataSources { get; } = new StiCollection<StiDataSource>();

        internal void RegData(string name, object value)
        {
            data[name] = value;
        }

        /// <summary>
        /// Adds a data source, with its columns, for each table of the registered data that has none
        /// of its name yet. A DataSet gives one per table.
        /// </summary>
        public void Synchronize()
        {
            foreach (object value in data.Values)
            {
                IEnumerable<DataTable> tables = value is DataSet ds ? ds.Tables.Cast<DataTable>()
                    : value is DataTable dt ? new[] { dt } : Enumerable.Empty<DataTable>();
                foreach (DataTable table in tables)
                {
                    if (DataSources.Items.Any(x => x.Name == table.TableName))
                        continue;
                    var source = new StiDataSource(table.TableName);
                    foreach (DataColumn column in table.Columns)
                        source.Columns.Add(new StiDataColumn(column.ColumnName, column.DataType));
                    DataSources.Add(source);
                }
            }
        }
    }
}
