// 004.8: Excel / CSV / Access files. ExportToCsv writes what ReadFile (ExcelDataReader) reads back, as the wage imports
// do; CSVDataAdapter fills and writes a DataSet; ConvertToExcel names Excel columns; OleDBOpr writes and reads a table of
// an Access file (the System.Data.OleDb stand-in).
using System.Data;
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P004;

[Collection("Program")]
public class Job004_8Tests
{
    private static string tempFile(string ext) => Path.Combine(Path.GetTempPath(), "job004_8_" + Guid.NewGuid().ToString("N") + ext);

    [Fact]
    public void Job004_8()
    {
        var file = tempFile(".csv");
        var data = new object[,] { { "رديف", "نام", "مبلغ" }, { 1, "علي, رضا", 1500 }, { 2, "سارا", 2.5 } };
        try
        {
            CalrenorExcel.ExportToCsv(file, 3, 3, data);
            var table = CalrenorExcel.ReadFile(file, useHeaderRow: true);
            Assert.Equal(new[] { "رديف", "نام", "مبلغ" }, table.Columns.Cast<DataColumn>().Select(x => x.ColumnName));
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("علي, رضا", table.Rows[0][1]);
            Assert.Equal(1500, CalrenorExcel.DataRowVal<int>(table.Rows[0], 2));
            Assert.Equal(2.5, CalrenorExcel.DataRowVal<double>(table.Rows[1], 2));
        }
        finally
        {
            File.Delete(file);
        }
    }

    // An XML 2003 workbook is known by its content: ss:Index skips cells, short rows are padded with DBNull, and blank or
    // repeated header names get ColumnN / _1 names.
    [Fact]
    public void Job004_8_XmlSpreadsheet2003()
    {
        var file = tempFile(".xls");
        File.WriteAllText(file,
            "<?xml version=\"1.0\"?><Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" " +
            "xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"S1\"><Table>" +
            "<Row><Cell><Data ss:Type=\"String\">Name</Data></Cell><Cell/><Cell><Data ss:Type=\"String\">Name</Data></Cell><Cell><Data ss:Type=\"String\">Paid</Data></Cell></Row>" +
            "<Row><Cell><Data ss:Type=\"String\">علي</Data></Cell><Cell ss:Index=\"3\"><Data ss:Type=\"Number\">12.5</Data></Cell><Cell><Data ss:Type=\"Boolean\">1</Data></Cell></Row>" +
            "<Row><Cell><Data ss:Type=\"String\">سارا</Data></Cell></Row>" +
            "</Table></Worksheet></Workbook>");
        try
        {
            var table = CalrenorExcel.ReadFile(file, useHeaderRow: true);
            Assert.Equal(new[] { "Name", "Column2", "Name_1", "Paid" }, table.Columns.Cast<DataColumn>().Select(x => x.ColumnName));
            Assert.Equal(new object[] { "علي", DBNull.Value, "12.5", "True" }, table.Rows[0].ItemArray);
            Assert.Equal(new object[] { "سارا", DBNull.Value, DBNull.Value, DBNull.Value }, table.Rows[1].ItemArray);
            Assert.Throws<IndexOutOfRangeException>(() => CalrenorExcel.ReadFile(file, 1));
        }
        finally
        {
            File.Delete(file);
        }
    }

    // Fill splits quoted fields at their commas only; Update rewrites the file (header, edits, deletions) so a new Fill
    // reads the same table back.
    [Fact]
    public void Job004_8_CsvDataAdapter()
    {
        var file = tempFile(".csv");
        File.WriteAllLines(file, new[] { "Code,Name", "1,\"Ali, Reza\"", "2,Sara", "3,Omid" });
        try
        {
            var ds = new DataSet();
            var adapter = new CSVDataAdapter(file, true);
            Assert.Equal(3, adapter.Fill(ds));
            var table = ds.Tables[Path.GetFileNameWithoutExtension(file)];
            Assert.Equal("Ali, Reza", table.Rows[0]["Name"]);
            Assert.Equal(0, adapter.Update(ds));

            table.Rows[1]["Name"] = "Sara Ahmadi";
            table.Rows[2].Delete();
            table.Rows.Add("4", "Nima");
            Assert.Equal(3, adapter.Update(ds));

            var again = new DataSet();
            Assert.Equal(3, new CSVDataAdapter(file, true).Fill(again));
            Assert.Equal(new[] { "1|Ali, Reza", "2|Sara Ahmadi", "4|Nima" },
                again.Tables[0].Rows.Cast<DataRow>().Select(r => r["Code"] + "|" + r["Name"]));
        }
        finally
        {
            File.Delete(file);
        }
    }

    // A row inserted into the Zone table of a copy of the shipped TTMS.mdb (text with a quote and a comma, numbers, null)
    // is read back by a Select of some of its columns, in their order.
    [Fact]
    public void Job004_8_OleDBOpr()
    {
        var file = tempFile(".mdb");
        File.Copy(Path.Combine(AppContext.BaseDirectory, "TTMS.mdb"), file);
        try
        {
            OleDBOpr.DoNonQuerySQL(file, "Insert Into Zone ([Ostan], [OstanCode], [Shahr], [ShahrCode]) Values ('استان ''البرز'', كرج', 30, 'كرج', 3001)");
            OleDBOpr.DoNonQuerySQL(file, "Insert Into Zone ([Ostan], [Shahr]) Values ('تهران', null)");
            var rows = OleDBOpr.ExecuteQuery(file, "SELECT [ShahrCode], [Ostan], [Shahr] FROM [Zone]").Cast<object[]>().ToList();
            Assert.Equal(new object[] { 3001, "استان 'البرز', كرج", "كرج" }, rows[0]);
            Assert.Equal(new object[] { DBNull.Value, "تهران", DBNull.Value }, rows[1]);
            Assert.Empty(OleDBOpr.ExecuteQuery(file, "Select * From EdareKol"));
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Theory]
    [InlineData(26, "Z")]
    [InlineData(28, "AB")]
    [InlineData(703, "AAA")]
    public void Job004_8_ColumnName(int column, string name)
    {
        Assert.Equal(name, ConvertToExcel.GetStandardExcelColumnName(column));
    }

    // Text cells: a date keeps its first 10 characters and is corrected (invalid gives ""), a number keeps its digits
    // without left zeros and is padded to fixLen.
    [Theory]
    [InlineData("1402/05/09 10:20", true, false, 0, "1402/05/09")]
    [InlineData("1402/12/30", true, false, 0, "")]
    [InlineData("No. 0042", false, true, 6, "000042")]
    public void Job004_8_DataRowVal(string cell, bool isDate, bool isNumeric, int fixLen, string expected)
    {
        var table = new DataTable();
        table.Columns.Add("A");
        table.Rows.Add(cell);
        Assert.Equal(expected, CalrenorExcel.DataRowVal<string>(table.Rows[0], 0, isDate: isDate, isNumeric: isNumeric, fixLen: fixLen));
    }
}
