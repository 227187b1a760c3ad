// Plain stand-in for the Excel COM interop: a workbook object model that keeps what is set on it; no Excel runs and nothing is saved.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlReadingOrder { xlRTL }

    /// <summary>
    /// The Excel program; a new one opens no window.
    /// </summary>
    public class Application
    {
        public bool Visible { get; set; }
        public bool UserControl { get; set; }
        public int DefaultSheetDirection { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
    }

    public class Workbooks
    {
        /// <summary>
        /// A new workbook with one sheet named "Sheet1".
        /// </summary>
        public Workbook Add(object template)
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        public Sheets Sheets { get; } = new Sheets();

        /// <summary>
        /// There is no Excel to write the file: nothing is saved.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, object AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
        }
    }

    public class Sheets
    {
        readonly Worksheet sheet1 = new Worksheet { Name = "Sheet1" };

        /// <summary>
        /// The sheet of that name, or null.
        /// </summary>
        public object this[object index] => Equals(index, sheet1.Name) ? sheet1 : null;
    }

    public class Worksheet
    {
        public string Name { get; set; }
        public Range Range { get; } = new Range();
        public Range Columns { get; } = new Range();
    }

    /// <summary>
    /// A block of cells: indexing it, Resize and EntireColumn give another block; values and
    /// formats set on a block are kept on it.
    /// </summary>
    public class Range
    {
        public Range this[object cell1, object cell2 = null] => new Range();
        public Range Resize => new Range();
        public Range EntireColumn => new Range();
        public object Value { get; set; }
        public object Value2 { get; set; }
        public object NumberFormat { get; set; }
        public int ReadingOrder { get; set; }
    }
}
