using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Collections;

namespace Solvorio.Common
{
    #region Imports

    using Solvorio.Common;
        

    #endregion

    #region Refrences
    #endregion

    /// <summary>
    /// A System.Data.IDataAdapter implementation for csv files
    /// </summary>
    public class CSVDataAdapter : IDataAdapter
    {
        private readonly string m_tablename;
        /// <summary>
        /// Name of CSV file to read/write
        /// </summary>
        public string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether the file has a header row
        /// </summary>
        public bool HasHeaderRow
        {
            get;
            set;
        }

        /// <summary>
        /// Creates a new CSVDataAdapter
        /// </summary>
        /// <param name="filename">Name of CSV file to read/write</param>
        /// <param name="hasHeader">True if first line of file contains header information</param>
        public CSVDataAdapter(string filename, bool hasHeader)
        {
            FileName = filename;
            FileInfo fi = new FileInfo(FileName);
            // The default table name is the file name without its extension, so "orders.csv" gives
            // "orders"; both Fill and Update use this name when none is passed.
            m_tablename = CalrenorOther.Empty(fi.Extension)? fi.Name : fi.Name.Replace(fi.Extension, "");
            this.HasHeaderRow = hasHeader;
        }

        /// <summary>
        /// Creates a new CSVDataAdapter
        /// </summary>
        /// <param name="filename">Name of CSV file to read/write</param>
        public CSVDataAdapter(string filename) : this(filename, false)
        {
        }

        /// <summary>
        /// Override of <see cref="System.Data.IDataAdapter.Fill"/>
        /// </summary>
        /// <param name="dataSet">DataSet to fill</param>
        /// <returns>Number or rows read</returns>
        public int Fill(DataSet dataSet)
        {
            return Fill(dataSet, m_tablename);
        }
        
        /// <summary>
        /// Override of <see cref="System.Data.IDataAdapter.Fill"/>
        /// </summary>
        /// <param name="dataSet">DataSet to fill</param>
        /// <param name="tableName">Name of table to write</param>
        /// <returns>Number or rows read</returns>
        public int Fill(DataSet dataSet, string tableName)
        {
            // Tables.Add throws if the DataSet already holds a table with this name.
            DataTable dt = dataSet.Tables.Add(tableName);
            
            string[] columns = new string[0];
            bool validRow = true;

            var fileEncoding = CalrenorOther.GetFileEncoding(FileName);
            string[] rows = File.ReadAllLines(FileName, fileEncoding);
            int rowNums = 0;
            if (HasHeaderRow)
            {
                m_headers = SplitRow(rows[rowNums++]);
                foreach (string header in m_headers)
                {
                    DataColumn dc = dt.Columns.Add(header);
                    dc.DataType = typeof(String);
                    dc.AllowDBNull = true;
                }
                if (rows.Length <= rowNums)
                    validRow = false;
                else
                    columns = SplitRow(rows[rowNums++]);
            }
            else
            {
                if (rows.Length <= rowNums)
                    validRow = false;
                else
                    columns = SplitRow(rows[rowNums++]);

                // Without a header, the column count comes from the first line, named "Column 0",
                // "Column 1", and so on; an empty file yields a table with no columns and no rows.
                for (int i = 0; i < columns.Length; i++)
                {
                    DataColumn dc = dt.Columns.Add("Column " + i.ToString());
                    dc.DataType = typeof(String);
                    dc.AllowDBNull = true;
                }
            }

            // On entry, columns holds a parsed line that has not been added yet; each pass adds
            // it, then reads the next line, if there is one.
            while (validRow)
            {
                // DataRow.Add with an object array fills columns by position; a row with fewer
                // fields leaves the rest null, and a row with more fields than columns throws.
                dt.Rows.Add(columns);
                if (rows.Length <= rowNums)
                    validRow = false;
                else
                    columns = SplitRow(rows[rowNums++]);
            }

            // Accepting changes marks the loaded rows Unchanged, so a later Update with no edits
            // in between returns 0 and leaves the file as it is.
            dataSet.AcceptChanges();
            return dt.Rows.Count;
        }

        ITableMappingCollection IDataAdapter.TableMappings
        {
            get { return null; }
        }

        MissingSchemaAction IDataAdapter.MissingSchemaAction
        {
            // This adapter only reports Add and Passthrough; the setters ignore any value
            // assigned.
            get { return MissingSchemaAction.Add; }
            set { }
        }

        MissingMappingAction IDataAdapter.MissingMappingAction
        {
            get { return MissingMappingAction.Passthrough; }
            set { }
        }

        IDataParameter[] IDataAdapter.GetFillParameters()
        {
            return null;
        }

        DataTable[] IDataAdapter.FillSchema(DataSet dataSet, SchemaType schemaType)
        {
            return null;
        }

        private StreamReader m_reader;
        private StreamWriter m_writer;
        private string[] m_headers;

        /// <summary>
        /// Override of <see cref="System.Data.IDataAdapter.Update"/>
        /// </summary>
        /// <param name="dataSet">DataSet to write</param>
        /// <returns>Number or rows successfully written</returns>
        public int Update(DataSet dataSet)
        {
            return Update(dataSet, m_tablename);
        }

        /// <summary>
        /// Override of <see cref="System.Data.IDataAdapter.Update"/>
        /// </summary>
        /// <param name="dataSet">DataSet to write</param>
        /// <param name="srcTable">Name of table to write</param>
        /// <returns>Number or rows successfully written</returns>
        public int Update(DataSet dataSet, string srcTable)
        {
            return Update(dataSet, srcTable, false);
        }

        /// <summary>
        /// Override of <see cref="System.Data.IDataAdapter.Update"/>
        /// </summary>
        /// <param name="dataSet">DataSet to write</param>
        /// <param name="srcTable">Name of table to write</param>
        /// <param name="inclHeader">contains whether header lin to be written to csv</param>
        /// <returns>Number or rows successfully written</returns>
        public int Update(DataSet dataSet, string srcTable, bool inclHeader)
        {
            // Passing true turns the header on for this and later writes; passing false keeps
            // whatever HasHeaderRow already was.
            if (inclHeader)
                this.HasHeaderRow = inclHeader;

            if (dataSet.HasChanges())
            {
                DataTable dataTable;

                try
                {
                    dataTable = dataSet.Tables[srcTable];
                }
                catch
                {
                    throw new ArgumentException("srcTable does not exist in specified dataSet");
                }
                if (dataTable == null)
                    throw new ArgumentException("srcTable does not exist in specified dataSet");

                // The file is overwritten, not appended to, and every row that is not deleted is
                // rewritten, not only the changed ones.
                m_writer = new StreamWriter(this.FileName, false);
                if (this.HasHeaderRow)
                {
                    string headerStr = "";
                    foreach (DataColumn dc in dataTable.Columns)
                        headerStr = headerStr + dc.ColumnName + ",";
                    m_writer.WriteLine(headerStr.TrimEnd(',')); 
                }
                int rowsAdded = 0;
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Deleted rows are skipped because reading ItemArray on a deleted row throws.
                    if (dataRow.RowState != DataRowState.Deleted)
                    {
                        m_writer.WriteLine(BuildRow(dataRow.ItemArray));
                        rowsAdded++;
                    }
                }
                m_writer.Close();

                try
                {
                    // After the write, the DataSet reports no changes until the next edit.
                    dataSet.AcceptChanges();
                }
                catch
                { }

                return rowsAdded;
            }
            else
                return 0;
        }

        private static string QuoteString(object inString)
        {
            // Values holding a space, a comma or a quote are wrapped in quotes, with any quote
            // doubled, so "a b" is written as "a b" in quotes and plain text stays bare.
            if (inString.ToString().IndexOf(' ') > -1 || 
                inString.ToString().IndexOf(',') > -1 ||
                inString.ToString().IndexOf('"') > -1)
                return "\"" + inString.ToString().Replace("\"", "\"\"") + "\"";
            else
                return inString.ToString();
        }

        /// <summary>
        /// Builds a CSV line
        /// </summary>
        /// <param name="values">Array of values which should be turned into a line</param>
        /// <returns>string containing the comma delimited object</returns>
        public static string BuildRow(object[] values)
        {
            string returnString = "";

            foreach (object o in values)
            {
                // A null value writes an empty field between commas, so {1, null, "x y"} becomes
                // 1,,"x y" with the last value quoted.
                if (o != null)
                    returnString += QuoteString(o);
                returnString += ",";
            }
            // Removes last ','
            returnString = returnString.Remove(returnString.Length - 1, 1);

            return returnString;
        }

        /// <summary>
        /// Splits and returns array of string from a Line
        /// </summary>
        /// <param name="row">string to be splitted</param>
        /// <returns>Array of string</returns>
        private static string[] SplitRow(string row)
        {
            // The line is split on every comma first, including commas inside quotes; quoted
            // fragments are then rejoined with the commas put back, so a,"b,c",d gives a / b,c /
            // d.
            string[] rowValues = row.Split(',');

            ArrayList arRow = new ArrayList();

            bool multiPart = false;
            string multiPartStr = "";

            for (int i = 0; i < rowValues.Length; i++)
            {
                // If they start with " (quotes) then
                if (!multiPart && rowValues[i].StartsWith("\""))
                {
                    // Single Part starting and finishin with a quote
                    if (rowValues[i].EndsWith("\"") && rowValues[i].Count(c => c == '"') % 2 == 0)
                        arRow.Add(rowValues[i].Substring(1, rowValues[i].Length - 2).Replace("\"\"", "\""));
                    else // Multipart, store a buffer, and don't add to table (yet)
                    {
                        // An opening quote with no closing quote in the same fragment starts
                        // buffering; if no later fragment ends with a quote, the buffered text is
                        // never added to the row.
                        multiPartStr = rowValues[i];
                        multiPart = true;
                    }
                }
                else if (multiPart) // If was multipart
                {
                    // check to see if multipart is now finishing and strip, and append the final bit and add to array
                    multiPartStr = multiPartStr + "," + rowValues[i];
                    if (multiPartStr.EndsWith("\"") && multiPartStr.Count(c => c == '"') % 2 == 0)
                    {
                        arRow.Add(multiPartStr.Substring(1, multiPartStr.Length - 2).Replace("\"\"", "\""));
                        multiPart = false;
                    }
                }
                else //Normal this, add and don't do anything else
                {
                    arRow.Add(rowValues[i]);
                }
            }

            return (string[])arRow.ToArray(typeof(string));
        }
    }
}
