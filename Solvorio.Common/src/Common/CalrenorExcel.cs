/*
 * Moves tabular data between DataRows, object arrays and spreadsheet or CSV files. DataRowVal
 * reads one cell of a DataRow and converts it to int, long, double or string, with optional line
 * selection, date checking and numeric padding. ExportToExcel drives an Excel instance through COM
 * interop and fills a new workbook in row batches. ExportToCsv writes the same object[,] shape as
 * a quoted, comma-separated UTF-8 file. ReadFile returns one sheet as a DataTable: XML Spreadsheet
 * 2003 content goes through the XDocument parser built from ReadXmlSpreadsheet2003 and its
 * helpers, and any other file goes through ExcelDataReader.
 */
using ExcelDataReader;
using Microsoft.Office.Interop.Excel;
using Solvorio.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Globalization;
using DataTable = System.Data.DataTable;

namespace Solvorio.Common
{
    public class CalrenorExcel
    {
        /// <summary>
        /// retrieve a data that in cell
        /// </summary>
        /// <param name="row">data row</param>
        /// <param name="col">column index</param>
        /// <param name="line">row index in a cell</param>
        /// <param name="advance">persian</param>
        /// <param name="removeSpace">clear space</param>
        /// <param name="isDate">date format</param>
        /// <param name="isNumeric">numerical format</param>
        public static T DataRowVal<T>(DataRow row, int col, int line = -1, bool advance = false, bool removeSpace = false, bool isDate = false, bool isNumeric = false, int fixLen = 0)
        {
            // result stays at default (0 or null) when row is null or T is not int, long, double
            // or string; for string the block after this one still turns null into an empty
            // string.
            T result = default;
            if (row != null)
            {
                // retrieve a data that in cell
                var data = row[col].ToString();
                if (line >= 0)
                {
                    //  normalize data with new line characters
                    data = data.Split('\n').ElementAtOrDefault(line).CalrenorPersianCharNormalization(false, removeSpace);
                }
                if (typeof(T) == typeof(int))
                {
                    // A failed parse leaves n at 0, so non-numeric text becomes 0 instead of
                    // throwing; int and long use the current culture.
                    int.TryParse(data, out int n);
                    result = (T)Convert.ChangeType(n, typeof(T));
                }
                else if (typeof(T) == typeof(long))
                {
                    long.TryParse(data, out long n);
                    result = (T)Convert.ChangeType(n, typeof(T));
                }
                else if (typeof(T) == typeof(double))
                {
                    // The invariant culture is tried first so "3.5" parses whatever the machine
                    // culture is; if it fails, the current culture is tried, and text that neither
                    // accepts gives 0.
                    var st = double.TryParse(data, NumberStyles.Float, CultureInfo.InvariantCulture, out double n);
                    if (!st) double.TryParse(data, out n);
                    if (!st && !double.TryParse(data, out n)) n = 0;
                    result = (T)Convert.ChangeType(n, typeof(T));
                }
                else if (typeof(T) == typeof(string))
                    result = (T)Convert.ChangeType(data?.Trim() ?? "", typeof(T));
            }

            // This block runs even when row is null, so a string result is never null after it: an
            // absent value becomes "".
            if (typeof(T) == typeof(string))
            {
                var str = (result?.ToString() ?? "").CorrectPersianLetter().Trim();
                if (isDate)
                {
                    // A value longer than 10 characters that contains a colon is treated as a date
                    // followed by a time, and only its first 10 characters are kept.
                    if (str.Length > 10 && str.Contains(":")) str = str.Substring(0, 10);
                    // An exception from CorrectDate or ValidDate gives an empty string, and so
                    // does any value ValidDate rejects.
                    try
                    {
                        str = CalrenorDateTime.CorrectDate(str, null);
                        if (!CalrenorDateTime.ValidDate(str, null)) str = "";
                    }
                    catch (Exception) { str = ""; }
                }
                else if (isNumeric)
                {
                    str = str.ToNumberStr();
                    // Zeros are added on the left only when the numeric string is shorter than
                    // fixLen, e.g. "42" with fixLen 5 becomes "00042"; longer values are left as
                    // they are.
                    if (fixLen > 0 && fixLen > str.Length)
                        str = str.PadLeft(fixLen, '0');
                }
                result = (T)Convert.ChangeType(str, typeof(T));
            }
            return result;
        }

        /// <summary>
        /// Spread sheet data in excel file and return the workbook
        /// </summary>
        /// <param name="rowCount"></param>
        /// <param name="colCount"></param>
        /// <param name="data"></param>
        /// <param name="showWorkBook">show excel workbook in application</param>
        /// <param name="colmnFormatAsString">Format cell as string, improve compatibility with other xlsx file readers</param>
        /// <param name="ignoredColumnsAsString">ignored columns that should not format as string</param>
        public static Workbook ExportToExcel(int rowCount, int colCount, object[,] data, bool showWorkBook = true, bool colmnFormatAsString = true, List<int> ignoredColumnsAsString = null)
        {
            // Missing.Value fills the optional template argument of Workbooks.Add, so Excel
            // creates a default blank workbook.
            object missValue = Missing.Value;
            try
            {
                Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
                xlApp.Visible = showWorkBook;
                // With UserControl set, the Excel instance stays in the user's hands and is not
                // closed when the program's last reference to it is released.
                xlApp.UserControl = true;
                xlApp.DefaultSheetDirection = (int)XlReadingOrder.xlRTL;
                // Paired with ResetCultureToEnTemporary in the finally block, so that reset call
                // runs even when an interop call throws.
                AppConfig.Instance().SetCultureToEnTemporary();

                var xlWorkBook = xlApp.Workbooks.Add(missValue);
                var xlWorkSheet = (Worksheet)xlWorkBook.Sheets["Sheet1"];


                // Rows are copied in batches of at most 50,000 to bound each temporary array and
                // each COM transfer; e.g. 120,000 rows go as 50,000, 50,000 and 20,000 rows,
                // written from sheet rows 1, 50,001 and 100,001. With rowCount 0 the loop body
                // never runs.
                var batchSize = rowCount >= 50000 ? 50000 : rowCount;
                for (var startRow = 0; startRow < rowCount; startRow += batchSize)
                {
                    var currentBatchSize = Math.Min(batchSize, rowCount - startRow);
                    // Each batch gets its own array holding only its rows, because Resize needs an
                    // array exactly as large as the target range.
                    object[,] tempData = new object[currentBatchSize, colCount];
                    for (var r = 0; r < currentBatchSize; r++)
                    {
                        for (var c = 0; c < colCount; c++)
                        {
                            tempData[r, c] = data[startRow + r, c];
                        }
                    }
                    if (!colmnFormatAsString)
                    {
                        // Value2 writes the raw values; startRow is zero-based, so the batch
                        // begins at sheet row startRow + 1.
                        xlWorkSheet.Range[$"A{startRow + 1}"].Resize[currentBatchSize, colCount].Value2 = tempData;
                    }
                    else
                    {
                        // With no ignored columns, every column of the sheet gets the text format
                        // "@" and right-to-left reading order.
                        if ((ignoredColumnsAsString?.Count ?? 0) <= 0)
                        {
                            xlWorkSheet.Columns.NumberFormat = "@";
                            xlWorkSheet.Columns.EntireColumn.ReadingOrder = (int)XlReadingOrder.xlRTL;
                        }
                        else
                        {
                            // Otherwise only this batch's cells in columns not listed get the text
                            // format; listed indices are zero-based, and
                            // GetStandardExcelColumnName receives the 1-based column number j + 1.
                            for (var j = 0; j < colCount; j++)
                            {
                                if (!ignoredColumnsAsString.Contains(j))
                                {
                                    var col = ConvertToExcel.GetStandardExcelColumnName(j + 1);
                                    xlWorkSheet.Range[$"{col}{startRow + 1}", $"{col}{startRow + currentBatchSize}"].NumberFormat = "@";
                                    xlWorkSheet.Range[$"{col}{startRow + 1}", $"{col}{startRow + currentBatchSize}"].EntireColumn.ReadingOrder = (int)XlReadingOrder.xlRTL;
                                }
                            }
                        }

                        // The text format is applied before the values are written, so they land
                        // in cells that are already formatted as text.
                        xlWorkSheet.Range[$"A{startRow + 1}"].Resize[currentBatchSize, colCount].Value = tempData;
                    }
                }

                // The workbook comes back with its Excel instance still running, and the caller
                // owns both from here on.
                return xlWorkBook;
            }
            finally
            {
                AppConfig.Instance().ResetCultureToEnTemporary();
                // Forcing a collection and waiting for finalizers lets runtime wrappers for COM
                // objects that are no longer referenced be finalized, which releases their Excel
                // references.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// create data as comma separated txt file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="rowCount"></param>
        /// <param name="colCount"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static object ExportToCsv(string fileName, int rowCount, int colCount, object[,] data, bool xRemoveCommaFromData = false)
        {
            try
            {
                AppConfig.Instance().SetCultureToEnTemporary();

                // remove coma characters
                if (xRemoveCommaFromData)
                {
                    // This scans the array's full bounds, not just rowCount by colCount, and
                    // changes the caller's array in place, putting a space in place of each comma
                    // in string cells.
                    for (int r = 0; r < data.GetLength(0); r++)
                    {
                        for (int c = 0; c < data.GetLength(1); c++)
                        {
                            if (data[r, c] is string str)
                            {
                                data[r, c] = str.Replace(",", " ");
                            }
                        }
                    }
                }

                // Convert the 2D array to a 1D array with comma-separated values
                var _separator = ",";
                List<string> rows = new List<string>();
                string row = "";
                for (int i = 0; i < rowCount; i++)
                {
                    // row starts as null so that the first column gets no leading separator;
                    // string concatenation treats null as empty.
                    row = null;
                    for (int j = 0; j < colCount; j++)
                    {
                        if (row != null) row += _separator;
                        // A null cell becomes an empty field.
                        var col = System.Convert.ToString(data[i, j] ?? "");
                        // A field that holds a comma, a quote, CR or LF is wrapped in quotes with
                        // its inner quotes doubled, e.g. say "hi", becomes "say ""hi"",".
                        if (col.Contains(_separator) || col.Contains("\"") || col.Contains("\n") || col.Contains("\r")) col = '\"' + col.Replace("\"", "\"\"") + '\"';
                        row += col;
                    }
                    rows.Add(row);
                }
                // Write the rows to a UTF-8 encoded text file
                File.WriteAllLines(fileName, rows.ToArray(), Encoding.UTF8);

                // The return value is always null; failures surface as exceptions after the
                // culture reset in finally.
                return null;
            }
            finally
            {
                AppConfig.Instance().ResetCultureToEnTemporary();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Returns null when the file does not exist; otherwise returns the table at sheetIndex,
        /// counted from 0.
        /// </summary>
        public static DataTable ReadFile(string filePath, int sheetIndex = 0, bool UseColumnDataType = true, bool useHeaderRow = false, char[] specialAutodetectSeparators = null, string password = null)
        {
            if (!System.IO.File.Exists(filePath)) return null;

            // The XML Spreadsheet 2003 check looks at content, not the extension, so such a file
            // named .xls goes to the XML parser instead of ExcelDataReader.
            if (IsXmlSpreadsheet2003(filePath))
            {
                return ReadXmlSpreadsheet2003(filePath, sheetIndex, useHeaderRow);
            }

            var ext = Path.GetExtension(filePath);
            // FallbackEncoding applies when ExcelDataReader cannot find the text encoding itself,
            // which matters for CSV input; Password opens encrypted workbooks.
            var _configuration = new ExcelReaderConfiguration() { FallbackEncoding = Solvorio.Common.CalrenorOther.GetFileEncoding(filePath), Password = password };
            if (specialAutodetectSeparators != null)
                _configuration.AutodetectSeparators = specialAutodetectSeparators;
            
            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing.
            using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Only .xls and .xlsx, in any letter case, use the workbook reader; every other
                // extension goes to the CSV reader.
                using (var reader = ext.Equals(".xls", StringComparison.OrdinalIgnoreCase) || ext.Equals(".xlsx", StringComparison.OrdinalIgnoreCase) ? ExcelReaderFactory.CreateReader(stream, _configuration) : ExcelReaderFactory.CreateCsvReader(stream, _configuration))
                {
                    // UseColumnDataType keeps the cell types the reader detects, and UseHeaderRow
                    // takes column names from the first row of each sheet.
                    var _tableConfig = new ExcelDataSetConfiguration()
                    {
                        UseColumnDataType = UseColumnDataType,
                        ConfigureDataTable = (_) => new ExcelDataTableConfiguration()
                        {
                            UseHeaderRow = useHeaderRow,
                        }
                    };

                    // 2. Use the AsDataSet extension method
                    var result = reader.AsDataSet(_tableConfig);

                    // Throws when the reader produced no sheets; a sheetIndex past the table count
                    // throws from the Tables indexer.
                    if (result?.Tables?.Count == 0) throw new Exception("فايل برگه مورد نظر را ندارد!");
                    // The result of each spreadsheet is in result.Tables

                    return result.Tables[sheetIndex];
                }
            }
        }

        /// <summary>
        /// Reads only as far as the root element and returns true just when it is Workbook in the
        /// spreadsheet namespace. Non-XML content raises XmlException, and that exception, IO
        /// failures and access failures all give false, so ReadFile goes on to ExcelDataReader.
        /// </summary>
        static bool IsXmlSpreadsheet2003(string filePath)
        {
            try
            {
                using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = XmlReader.Create(stream))
                {
                    reader.MoveToContent();
                    return reader.NodeType == XmlNodeType.Element &&
                           reader.LocalName == "Workbook" &&
                           reader.NamespaceURI == "urn:schemas-microsoft-com:office:spreadsheet";
                }
            }
            catch (XmlException) { return false; }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
        }

        /// <summary>
        /// Every row is read into a list, each list is padded to the widest row, and the lists are
        /// then copied into a DataTable whose columns are added by name only, so they take the
        /// default string column type.
        /// </summary>
        static DataTable ReadXmlSpreadsheet2003(string filePath, int sheetIndex, bool useHeaderRow)
        {
            // Load the XML
            XDocument doc;
            // DTD processing is prohibited and no resolver is set, so loading the document does
            // not fetch external entities or DTDs.
            using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var xmlReader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                doc = XDocument.Load(xmlReader);

            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            // Worksheet elements are found at any depth in document order, and sheetIndex counts
            // them from 0.
            var worksheets = doc.Descendants(ss + "Worksheet").ToList();
            if (worksheets?.Count == 0) throw new Exception("فایل شامل هیچ برگه\u200Cای نیست.");

            if (sheetIndex < 0 || sheetIndex >= worksheets.Count)
            {
                throw new IndexOutOfRangeException(
                    $"شماره برگه {sheetIndex} معتبر نیست. " +
                    $"تعداد برگه\u200Cها: {worksheets.Count}"
                );
            }

            // تعیین برگه مورد نظر (می‌توانید index ثابت بگذارید یا از بیرون بگیرید)
            var targetSheet = worksheets[sheetIndex];

            // جمع‌آوری سطرها و سلول‌ها
            var rows = targetSheet.Descendants(ss + "Table").Elements(ss + "Row").ToList();
            var allData = new List<List<object>>();
            int maxColCount = 0;

            foreach (var rowElem in rows)
            {
                var rowData = new List<object>();
                var cellElems = rowElem.Elements(ss + "Cell");
                // currentIndex is the zero-based number of cells already placed in this row, while
                // ss:Index is 1-based.
                int currentIndex = 0;

                foreach (var cellElem in cellElems)
                {
                    // اگر attribute ss:Index وجود دارد و یک سلول خالی بین پیدا کردیم، null
                    var idxAttr = cellElem.Attribute(ss + "Index");
                    // ss:Index marks a cell placed after skipped ones, and nulls fill the gap:
                    // with currentIndex 1 and Index 4, two nulls go into positions 1 and 2, so the
                    // cell lands at position 3, which is column 4. An index that is not past
                    // currentIndex adds no nulls.
                    if (idxAttr != null && int.TryParse(idxAttr.Value, out int explicitIndex))
                    {
                        // اضافه‌کردن نال‌های بین
                        for (; currentIndex < (explicitIndex - 1); currentIndex++)
                            rowData.Add(null);
                    }

                    // A cell with no Data child, such as one that only carries a style, gives
                    // null.
                    var dataElem = cellElem.Element(ss + "Data");
                    object value = null;
                    if (dataElem != null)
                    {
                        // تجزیه نوع داده
                        value = ParseSpreadsheetValue(dataElem, ss);
                    }
                    rowData.Add(value);
                    currentIndex++;
                }

                maxColCount = Math.Max(maxColCount, rowData.Count);
                allData.Add(rowData);
            }

            // پر کردن خانه‌های خالی تا حداکثر عرض
            if (allData.Count == 0) return new DataTable();

            // Every row is padded with nulls to maxColCount so that AddDataRow can read one value
            // for each column.
            foreach (var rd in allData)
            {
                while (rd.Count < maxColCount)
                    rd.Add(null);
            }

            DataTable table = new DataTable();

            if (useHeaderRow)
            {
                // سطر اول باید header باشد
                var headerRow = allData[0];
                for (int c = 0; c < maxColCount; c++)
                {
                    // A missing or blank header cell gets its positional name, e.g. an empty third
                    // header becomes Column3.
                    var colName = headerRow[c]?.ToString();
                    if (string.IsNullOrWhiteSpace(colName))
                        colName = $"Column{c + 1}";
                    // اگر نام ستون تکراری باشد، یک شماره به انتهایش اضافه می‌کنیم
                    colName = MakeUniqueColumnName(table, colName);
                    table.Columns.Add(colName);
                }

                // از سطر دوم به بعد، به عنوان داده اضافه می‌کنیم
                for (int r = 1; r < allData.Count; r++)
                {
                    // The first row is used up as headers, so a sheet with a single row gives
                    // columns and no data rows.
                    AddDataRow(table, allData[r], maxColCount);
                }
            }
            else
            {
                // ساخت ستون‌های Column1..N
                for (int c = 0; c < maxColCount; c++)
                    table.Columns.Add($"Column{c + 1}");

                // اضافه کردن همهٔ سطرها به عنوان داده
                foreach (var rd in allData)
                    AddDataRow(table, rd, maxColCount);
            }

            return table;
        }

        /// <summary>
        /// اضافه کردن یک سطر جدید به DataTable بر اساس لیست مقادیر
        /// </summary>
        static void AddDataRow(DataTable table, List<object> values, int columnCount)
        {
            var row = table.NewRow();
            for (int c = 0; c < columnCount; c++)
            {
                // values must hold at least columnCount items, which the padding in
                // ReadXmlSpreadsheet2003 ensures; null becomes DBNull because that is how a
                // DataRow stores a missing value.
                row[c] = values[c] ?? DBNull.Value;
            }
            table.Rows.Add(row);
        }

        /// <summary>
        /// اگر نام ستون تکراری باشد، یک عدد به انتهایش اضافه می‌کند
        /// </summary>
        static string MakeUniqueColumnName(DataTable table, string name)
        {
            // Suffixes count up from 1 on the original name: if Name and Name_1 are already
            // present, another Name becomes Name_2.
            string baseName = name;
            int counter = 1;
            while (table.Columns.Contains(name))
            {
                name = $"{baseName}_{counter++}";
            }
            return name;
        }

        /// <summary>
        /// تجزیهٔ مقدار یک &lt;Data&gt; XML اسپردشیت به نوع .NET مناسب
        /// </summary>
        static object ParseSpreadsheetValue(XElement dataElement, XNamespace ss)
        {
            // Number, Boolean and DateTime become double, bool and DateTime, and every other type,
            // including an absent one, returns the raw text. A Number or DateTime that fails to
            // parse leaves the switch and also returns the raw text.
            string textValue = dataElement.Value;
            string typeAttr = dataElement?.Attribute(ss + "Type")?.Value;

            switch (typeAttr)
            {
                case "Number":
                    // NumberStyles.Any with the invariant culture accepts group separators, signs
                    // and exponents, e.g. "1,234.5" gives 1234.5.
                    if (double.TryParse(textValue,
                                       NumberStyles.Any,
                                       CultureInfo.InvariantCulture,
                                       out double dbl))
                        return dbl;
                    break;

                case "Boolean":
                    // XML Excel 2003 Boolean به‌صورت "1" یا "0" ذخیره می‌شود
                    if (textValue == "1") return true;
                    // After "1" and "0", bool.TryParse accepts "true" or "false" in any case; any
                    // other text is returned unchanged.
                    if (textValue == "0") return false;
                    // در بعضی مواقع ممکن است true/false نباشد، fallback = string
                    if (bool.TryParse(textValue, out bool b)) return b;
                    return textValue;

                case "DateTime":
                    // With DateTimeStyles.None no time-zone adjustment is made, and a value
                    // written without an offset gets DateTimeKind.Unspecified.
                    if (DateTime.TryParse(textValue,
                                          CultureInfo.InvariantCulture,
                                          DateTimeStyles.None,
                                          out DateTime dt))
                        return dt;
                    break;

                case "Error":
                    // ممکن است عبارت خطای Excel (مثل #REF! یا #DIV/0!) باشد
                    // فعلاً آن را به صورت String بر می‌گردانیم
                    return textValue;

                default:
                    // نوع ناشناخته یا String
                    return textValue;
            }

            // fallback نهایی: برگرداندن رشتهٔ خام
            return textValue;
        }
    }
}
