// Replacement for the ExcelDataReader.DataSet package: reads every sheet of an ExcelDataReader into a DataTable of a DataSet.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelDataReader
{
    public class ExcelDataSetConfiguration
    {
        /// <summary>
        /// Types each column by its values when they all share one type; otherwise columns hold objects.
        /// </summary>
        public bool UseColumnDataType { get; set; } = true;

        /// <summary>
        /// Gives the settings of each sheet's table; called with the reader at that sheet.
        /// </summary>
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
    }

    public class ExcelDataTableConfiguration
    {
        /// <summary>
        /// Takes the column names from the first row instead of reading it as data.
        /// </summary>
        public bool UseHeaderRow { get; set; }
    }

    public static class ExcelDataReaderExtensions
    {
        /// <summary>
        /// One table a sheet, named after the sheet. Columns are "Column0", "Column1"... unless the
        /// header row gives a name; empty cells become DBNull.
        /// </summary>
        public static DataSet AsDataSet(this IExcelDataReader reader, ExcelDataSetConfiguration configuration = null)
        {
            configuration = configuration ?? new ExcelDataSetConfiguration();
            reader.Reset();
            var result = new DataSet();
            do
            {
                var tableConfiguration = configuration.ConfigureDataTable?.Invoke(reader) ?? new ExcelDataTableConfiguration();
                result.Tables.Add(readTable(reader, tableConfiguration, configuration.UseColumnDataType));
            }
            while (reader.NextResult());
            result.AcceptChanges();
            return result;
        }

        static DataTable readTable(IExcelDataReader reader, ExcelDataTableConfiguration configuration, bool useColumnDataType)
        {
            var rows = new List<object[]>();
            object[] header = null;
            while (reader.Read())
            {
                var values = new object[reader.FieldCount];
                for (int i = 0; i < values.Length; i++)
                    values[i] = reader.GetValue(i);
                if (configuration.UseHeaderRow && header == null)
                    header = values;
                else
                    rows.Add(values);
            }

            var table = new DataTable(reader.Name);
            int columnCount = Math.Max(header?.Length ?? 0, rows.Count == 0 ? 0 : rows.Max(x => x.Length));
            for (int i = 0; i < columnCount; i++)
            {
                string name = i < (header?.Length ?? 0) ? Convert.ToString(header[i]) : null;
                if (string.IsNullOrEmpty(name) || table.Columns.Contains(name))
                    name = "Column" + i;
                var types = rows.Where(x => i < x.Length && x[i] != null).Select(x => x[i].GetType()).Distinct().ToList();
                table.Columns.Add(name, useColumnDataType && types.Count == 1 ? types[0] : typeof(object));
            }
            foreach (var values in rows)
                table.Rows.Add(values.Select(x => x ?? DBNull.Value).ToArray());
            return table;
        }
    }
}
