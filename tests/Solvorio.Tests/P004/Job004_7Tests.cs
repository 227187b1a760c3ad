// Job 004.7: reports over the Stimulsoft stand-in (CReport2, CChartReport, CReportFooter, CReportHelper2) and printers
// (CPrinter). The report object model is built and checked; nothing is drawn.
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using Solvorio.Common;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Xunit;

namespace Solvorio.Tests.P004;

[Collection("Program")]
public class Job004_7Tests
{
    public class Doc { public string CreatorName { get; set; } }
    public class Row
    {
        public string Kind { get; set; }
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public Doc Doc { get; set; }
    }

    static readonly List<Row> rows = new()
    {
        new Row { Kind = "A", Name = "n1", Amount = 10, Doc = new Doc { CreatorName = "Ali" } },
        new Row { Kind = "B", Name = "n2", Amount = 5, Doc = new Doc { CreatorName = "Sara" } },
    };

    public Job004_7Tests()
    {
        // The kernel's manager hands the owner's name to AppConfig when the program starts.
        AppConfig.OwnerName ??= () => "Owner";
    }

    static string cellText(CReport2 rpt, string name) => rpt.GetTextCell(name)?.Text.Value;

    [Fact]
    public void Job004_7()
    {
        var rpt = new CReport2 { ReportTitle = "Sales", DataSource = rows };
        rpt.AddGroup("Kind", "", true, true);
        rpt.AddColumn(EReportCellType.Text, null, "Name", 40, true, "Name", ContentAlignment.MiddleRight, false, false);
        rpt.AddColumn(EReportCellType.Currency, null, "Amount", 30, false, "Amount", ContentAlignment.MiddleLeft, true, true);
        StiReport report = rpt.GenerateReport();

        // A4 portrait less 10 mm margins is 190 wide: the growable column takes what the fixed one leaves.
        Assert.Equal(190, rpt.PageWidth);
        Assert.Equal(160, rpt.Columns[0].Width);
        Assert.Equal("{Item.Kind}", rpt.Groups[0].Header.Condition.Value);
        Assert.Equal("{Item.Name}", cellText(rpt, "column1"));
        Assert.Equal("{Sum(dataBand, Item.Amount)}", cellText(rpt, "column2Grp0Sum"));
        Assert.Equal("{Sum(Item.Amount)}", cellText(rpt, "column2TotalSum"));
        Assert.Equal("Sales", rpt.GetTextCell("ReportTitle").Text.Value);
        Assert.Same(report.GetComponentByName("dataBand"), rpt.GetTextCell("column2").Parent);
        // Columns are laid out from the right edge: Name (160) is at 30, Amount (30) at 0.
        Assert.Equal(30, rpt.GetTextCell("column1").Left);
        Assert.Equal(0, rpt.GetTextCell("column2").Left);

        var item = report.Dictionary.DataSources.Items.Single(x => x.Name == "Item");
        Assert.Equal(new[] { "Kind", "Name", "Amount", "Taged", "DataBoundItem" }, item.Columns.Items.Select(x => x.Name));
        var excel = rpt.GetExcelData();
        Assert.Equal(new object[] { "رديف", "Kind", "Name", "Amount" }, Enumerable.Range(0, 4).Select(j => excel[0, j]));
        Assert.Equal(new object[] { 2, "B", "n2", 5m }, Enumerable.Range(0, 4).Select(j => excel[2, j]));
    }

    [Fact]
    public void Job004_7_ExcelDataSkipsLineNumber()
    {
        var rpt = new CReport2 { HasOwnerName = false, DataSource = rows };
        rpt.AddColumn(EReportCellType.Number, null, "No", 10, false, "LineNumber", ContentAlignment.MiddleCenter, false, false);
        rpt.AddColumn(EReportCellType.Text, null, "Creator", 40, false, "Doc.CreatorName", ContentAlignment.MiddleRight, false, false);
        rpt.AddColumn(EReportCellType.Currency, null, "Amount", 30, false, "Amount", ContentAlignment.MiddleLeft, false, false);
        rpt.GenerateReport();

        Assert.Equal("{Line}", cellText(rpt, "column1"));
        Assert.Equal("{Item.Doc_CreatorName}", cellText(rpt, "column2"));
        var excel = rpt.GetExcelData();
        Assert.Equal(new object[] { "رديف", "Creator", "Amount" }, Enumerable.Range(0, 3).Select(j => excel[0, j]));
        Assert.Equal(new object[] { 1, "Ali", 10m }, Enumerable.Range(0, 3).Select(j => excel[1, j]));
    }

    // A report handed in to generate into gets the page, its bands and cells, in millimetres.
    [Fact]
    public void Job004_7_InitReport()
    {
        var rpt = new CReport2 { HasOwnerName = false, DataSource = rows };
        rpt.AddColumn(EReportCellType.Text, null, "Name", 40, true, "Name", ContentAlignment.MiddleRight, false, false);
        var init = new StiReport();
        StiReport report = rpt.GenerateReport(init);

        Assert.Same(init, report);
        Assert.Same(report.GetComponentByName("dataBand"), rpt.GetTextCell("column1").Parent);
        Assert.IsType<Stimulsoft.Report.Units.StiMillimetersUnit>(report.Unit);
    }

    [Theory]
    [InlineData(150, StiPageOrientation.Portrait, 190)]
    [InlineData(230, StiPageOrientation.Landscape, 277)]
    public void Job004_7_OrientationByColumns(double amountWidth, StiPageOrientation orientation, double pageWidth)
    {
        var rpt = new CReport2();
        rpt.AddColumn(EReportCellType.Text, null, "Date", 20, false, "DocDate", ContentAlignment.MiddleCenter, false, false);
        rpt.AddColumn(EReportCellType.Currency, null, "Amount", amountWidth, false, "Amount", ContentAlignment.MiddleLeft, false, false);
        rpt.SetPageOrientationByColumnsSize();

        Assert.Equal(orientation, rpt.Orientation);
        Assert.Equal(pageWidth, rpt.PageWidth);
        // Date columns keep their width; the others fill the rest of the page.
        Assert.Equal(20, rpt.Columns[0].Width);
        Assert.Equal(pageWidth - 20, rpt.Columns[1].Width, 6);
    }

    [Fact]
    public void Job004_7_Paper()
    {
        var rpt = new CReport2();
        rpt.SetPaper(EPaperKind2.A5);
        Assert.Equal(PaperKind.A5, rpt.PaperKind);
        Assert.Equal(128, rpt.PageWidth);
        rpt.SetPaper(EPaperKind2.UsStdFanfold);
        Assert.Equal(PaperKind.Custom, rpt.PaperKind);
        Assert.Equal(37.75, rpt.Page.PageWidth);
        // A paging group must exist before it is chosen.
        Assert.Throws<Exception>(() => rpt.PagingGroupIndex = 0);
    }

    [Fact]
    public void Job004_7_Footer()
    {
        const string name = "Job004_7Rpt";
        CReportFooter.Register("Job004_7", name, "Report", "Registered {Cr}", CReportFooter.GeneralFooterItems("Doc"));
        CReportFooter.Register("Job004_7", name + "Other", "Other", "Other {Cr}");
        foreach (var old in CPersistable.GetList<CReportFooter>(Condition.Make("{0}.SubSystem", "Job004_7")))
            old.Delete();
        var stored = new CReportFooter
        {
            SubSystem = "Job004_7", ReportName = name, FooterName = "F1", Text = "Line1\nBy {Cr}",
            CrItems = EDocFooterItems.Name, CrItemsAlign = EAlignment.Left, ReportFooterLocation = EReportFooterLocation.EndOfReport,
        };
        stored.Save();
        try
        {
            // The stored footer wins over the registered one; the other report keeps its registered default.
            Assert.Equal("F1", CReportFooter.Get(name).FooterName);
            Assert.Equal(new[] { "F1", "زيرنويس Other" }, CReportFooter.GetList("Job004_7", null).Select(x => x.FooterName));
            // A second footer of the same name for the report is refused.
            var twin = new CReportFooter { SubSystem = "Job004_7", ReportName = name, FooterName = "F1" };
            Assert.NotNull(twin.Validate(false));

            var rpt = new CReport2(name) { HasOwnerName = false, DataSource = rows };
            rpt.AddColumn(EReportCellType.Text, null, "Name", 40, true, "Name", ContentAlignment.MiddleRight, false, false);
            rpt.GenerateReport();
            Assert.Equal("Line1", cellText(rpt, "reportFooterText0"));
            Assert.Equal("By {Item.Doc_CreatorName}", cellText(rpt, "reportFooterText1"));
            var signer = rpt.TextCells.Single(x => x.BandName == "textFooter" && x.LineNo == 3);
            Assert.Equal("{Item.Doc_CreatorName}", signer.Text.Value);
            Assert.Equal("Ali", rpt.GetExcelData()[1, 2]);

            stored.Text = "By {Zz}";
            stored.Save();
            var bad = new CReport2(name) { HasOwnerName = false, DataSource = rows };
            bad.AddColumn(EReportCellType.Text, null, "Name", 40, true, "Name", ContentAlignment.MiddleRight, false, false);
            Assert.Throws<Exception>(() => bad.GenerateReport());
        }
        finally
        {
            stored.Delete();
        }
    }

    [Theory]
    [InlineData(CChartReport.EReportType.Bar, new[] { "ParentID", "Text", "Value1", "Value2" }, new[] { "Child.Value1", "Child.Value2" })]
    [InlineData(CChartReport.EReportType.Pie, new[] { "ParentID", "Value1", "Text1", "Value2", "Text2" }, new[] { "Child.Value1" })]
    public void Job004_7_Chart(CChartReport.EReportType type, string[] childColumns, string[] series)
    {
        var chart = new CChartReport("Sales", 2) { eReportType = type, ValueTitles = new[] { "1402", "1403" } };
        var data = new CChartData("Goods");
        data.AddItem("g1", new[] { 1.0, 2.0 });
        chart.AddChartData(data);
        var report = chart.GenerateReport();

        var child = report.Dictionary.DataSources.Items.Single(x => x.Name == "Child");
        Assert.Equal(childColumns, child.Columns.Items.Select(x => x.Name));
        var sti = (StiChart)report.GetComponentByName("Chart 1");
        Assert.Equal(series, sti.Series.Items.Select(x => x.ValueDataColumn));
        Assert.Equal(297, report.Pages[0].PageWidth);
    }

    [Fact]
    public void Job004_7_Helper()
    {
        var rpt = new CReport2 { HasOwnerName = false };
        rpt.AddColumn(EReportCellType.Text, null, "Name", 40, true, "Name", ContentAlignment.MiddleRight, false, false);
        var report = rpt.GenerateReport();

        var txt = CReportHelper2.AddTextBox(report, "reportFooter", "sum", "Item.Amount", 1, 2, 30, 6, ContentAlignment.MiddleLeft, true, null, true, false, null);
        Assert.Same(report.GetComponentByName("reportFooter"), txt.Parent);
        Assert.Equal("Item.Amount", txt.Text.Value);
        Assert.Equal(StiTextHorAlignment.Left, txt.HorAlignment);
        Assert.Equal("#,#.##;-#,#.##;0", ((StiCustomFormatService)txt.TextFormat).StringFormat);
        Assert.Null(CReportHelper2.AddTextBox(report, "noBand", "x", "1", 0, 0, 1, 1, ContentAlignment.MiddleLeft, true, null, false, false, null));
        Assert.Equal("Total", CReportHelper2.SetTextBox(report, "sum", "Total").Text.Value);
        CReportHelper2.SetTextBoxVisible(report, "sum", false);
        Assert.Equal(0, txt.Width);
    }

    [Fact]
    public void Job004_7_PrinterMissing()
    {
        // This machine has no printer; a missing one is reported as absent, and asking it for paper fails by name.
        Assert.False(CPrinter.PrinterExist("Job004_7 printer"));
        var ex = Assert.Throws<CException>(() => CPrinter.GetPrinterPaper("Job004_7 printer", 80, 297));
        Assert.Contains("Job004_7 printer", ex.Message);
    }
}
