using Solvorio.Resource;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Units;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;

namespace Solvorio.Common
{
    public class CReport2 : IDisposable
    {
        /// <summary>
        /// The first page of the report created in init; addPageBands later adds every band below
        /// to it, and its width drives all column and cell widths.
        /// </summary>
        private StiPage page;
        /// <summary>
        /// Top band that setPageHeader fills with the owner name, logo, comments, address and
        /// telephone, report title and page number, each on its own line.
        /// </summary>
        private StiPageHeaderBand pageHeader0;
        private StiPageHeaderBand pageHeader;
        /// <summary>
        /// Holds the column header cells only when there are no groups; once any group exists,
        /// ColumnHeader returns the innermost group header instead.
        /// </summary>
        private StiPageHeaderBand pageColumnHeader;
        /// <summary>
        /// Detail band bound to the Item table that CreateControls builds; each column gets one
        /// detail cell here, placed on the row given by the column's LineNo.
        /// </summary>
        private StiDataBand dataBand;
        private StiHeaderBand reportHeader;
        /// <summary>
        /// Receives the grand-total row built in CreateControls, and it is set to print even when
        /// there are no rows.
        /// </summary>
        private StiFooterBand reportFooter;
        /// <summary>
        /// Default band for the configured footer text and signatures when that footer is placed
        /// neither at the end of a group nor at the end of the page.
        /// </summary>
        private StiFooterBand textFooter;
        private StiPageFooterBand pageFooter;
        /// <summary>
        /// Used as ColumnFooter only when no group exists; with groups, the innermost group footer
        /// takes that role.
        /// </summary>
        private StiFooterBand columnFooter;
        private StiReport report;
        /// <summary>
        /// Title font for the owner name and report title; SetTitleFont rebuilds it from
        /// titleFontSize rather than from its current size.
        /// </summary>
        private Font headerFont;
        /// <summary>
        /// Font given to every static cell made through addText, including column headers and sum
        /// titles; SetHeaderFont rebuilds it from headerFontSize.
        /// </summary>
        private Font textFont;
        /// <summary>
        /// Font given to every value cell made through addValue, including detail, sum and footer
        /// value cells; SetBodyFont rebuilds it from bodyFontSize.
        /// </summary>
        private Font valueFont;
        /// <summary>
        /// Detail cells use a column's own ValueFont first, then this font, and keep ValueFont when
        /// both are null.
        /// </summary>
        private Font detailFont;
        private string reportTitle;
        /// <summary>
        /// Off by default; when off, CreateControls removes the top and bottom border sides of each
        /// detail cell, which HasDetailBorder then adds back.
        /// </summary>
        private bool hasHorizontalLines;
        /// <summary>
        /// On by default; when off, detail cells lose their left and right sides, and header and
        /// sum cells are redrawn with a single border line on a white fill.
        /// </summary>
        private bool hasVerticalLines;
        private bool hasDateTime;
        private bool hasPageNumber;
        private double defaultCellHeight;
        /// <summary>
        /// -1 means no paging group; any other value makes the header of that group and of every
        /// outer group start a new page.
        /// </summary>
        private int pagingGroupIndex;
        private EAlignment alignment;
        private bool hasAlternateRowBackColor;
        private List<CReportColumn2> columns;
        private List<CReportGroup2> groups;
        private List<CTextCell2> textCells;
        private List<CTextCell2> valueTextCells;
        private List<CPicture2> pictures;
        private Object dataSource;
        private bool hasOwnerName;
        private bool hasOwnerComments;
        private bool hasOwnerAddressTel;
        /// <summary>
        /// When set, setPageHeader places the owner logo at the top right of pageHeader0.
        /// </summary>
        private bool hasArm = false;
        /// <summary>
        /// Logo size in pixels, and also the cap used by addPicture: a wide image is limited to
        /// this width, and any other image to this height.
        /// </summary>
        private Size armSize = new Size(120, 100);
        private bool hasDetailBorder;
        private string reportName;
        private string footerName;
        private bool resetGroupPageNumber;
        private bool hasReportTitle;
        private bool hasColumnHeader;
        /// <summary>
        /// Rows per page; when it is above zero, CreateControls gives the data band a script that
        /// counts rows in the LinesPerPage report variable and starts a new page at this count.
        /// </summary>
        private int linePerPage;
        /// <summary>
        /// Any loaded assembly whose module name, in lower case, contains one of these substrings
        /// is left out of the report's ReferencedAssemblies by RegisterAssemblies.
        /// </summary>
        private static readonly string[] BAD_ASM = new string[] { ".exe", "nicepanel", "nicepanel", "unknown", "perpetuumsoft", "in memory module", "winmd" };
        private Color alternateRowBackColor;
        /// <summary>
        /// Last R,G,B text read or written by ColumnHeaderColor; the getter reloads it from the
        /// parameter on every read.
        /// </summary>
        private string columnHeaderColor;
        /// <summary>
        /// Point sizes of the three fonts as set in init; the SetTitleFont, SetHeaderFont and
        /// SetBodyFont overloads add their size offset to these bases, so repeated calls do not add
        /// up.
        /// </summary>
        private float headerFontSize;
        private float bodyFontSize;
        private float titleFontSize;
        /// <summary>
        /// One item per distinct data expression; CreateControls turns each item into a column of
        /// the Item table named by the item's Name.
        /// </summary>
        private List<CReportValueItem> reportValueItems;
        /// <summary>
        /// Built by CreateControls with the single table Item; GetExcelData reads it, so it is null
        /// until Prepare has run.
        /// </summary>
        private DataSet ds;
        /// <summary>
        /// True when the StimulDebug parameter holds any non-empty value.
        /// </summary>
        public static bool StimulDebug
                {
            get
            {
                return !CalrenorOther.Empty(Param.GetParam("StimulDebug", true));
            }
        }

        /// <summary>
        /// At 96 pixels per inch the factor is 96 / 25.4; for example, 150 pixels give about 39.69
        /// millimetres, which is the size used for footer signatures.
        /// </summary>
        public static double PixelToMilimeter(double pixel)
        {
            //1 milimetar is equal to 3.779527559055118
            return pixel / 3.779527559055118;
        }

        /// <summary>
        /// Inverse of PixelToMilimeter; for example, 10 millimetres give about 37.8 pixels.
        /// </summary>
        public static double MilimeterToPixel(double mm)
        {
            //1 milimetar is equal to 3.779527559055118
            return mm * 3.779527559055118;
        }
        public StiHeaderBand ReportHeader
                {
            get
            {
                return this.reportHeader;
            }
            set
            {
                this.reportHeader = value;
            }
        }
        public StiFooterBand ReportFooter
                {
            get
            {
                return this.reportFooter;
            }
            set
            {
                this.reportFooter = value;
            }
        }
        public StiReport Report
                {
            get
            {
                return this.report;
            }
            set
            {
                this.report = value;
            }
        }
        /// <summary>
        /// When true, numeric cells made by registerTextCell are not given ShrinkFontToFit, so long
        /// numbers keep their font size.
        /// </summary>
        public bool IgnoreShrinkFont
                {
            get;
            set;
        }
        /// <summary>
        /// Background applied through a condition to detail rows whose Line number is even, when
        /// HasAlternateRowBackColor is set and the column has no tag styling.
        /// </summary>
        public Color AlternateRowBackColor
                {
            get
            {
                return this.alternateRowBackColor;
            }
            set
            {
                this.alternateRowBackColor = value;
            }
        }
        /// <summary>
        /// Parses R,G,B text into the shared BorderColor. Text that does not split into exactly
        /// three parts is ignored, and a part that is not a number or lies outside 0 to 255 throws
        /// inside the try and leaves the colour unchanged. For example, 200,0,0 sets red and 200,0
        /// changes nothing.
        /// </summary>
        public static void SetBorderColor(String rgpStr)
        {
            if (!CalrenorOther.Empty(rgpStr))
            {
                try
                {
                    string[] arr = rgpStr.Split(',');
                    if (arr.Length == 3)
                        BorderColor = Color.FromArgb(Convert.ToInt32(arr[0]), Convert.ToInt32(arr[1]), Convert.ToInt32(arr[2]));
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Rows per page for the data band; zero or less adds no row-count script.
        /// </summary>
        public int LinePerPage
        {
            get
            {
                return this.linePerPage;
            }
            set
            {
                this.linePerPage = value;
            }
        }
        /// <summary>
        /// Fill colour for column header cells. The getter parses the ColumnHeaderColor parameter
        /// as R,G,B and falls back to LightGray; the setter stores the new value under that
        /// parameter, so later reads return it.
        /// </summary>
        public Color ColumnHeaderColor
        {
            get
            {
                columnHeaderColor = Param.GetParam("ColumnHeaderColor", true);
                if (!CalrenorOther.Empty(columnHeaderColor))
                {
                    string[] arr = columnHeaderColor.Split(',');
                    if (arr.Length == 3)
                        return Color.FromArgb(Convert.ToInt32(arr[0]), Convert.ToInt32(arr[1]), Convert.ToInt32(arr[2]));
                }
                return Color.LightGray;
            }
            set
            {
                columnHeaderColor = Convert.ToString(value.R) + "," + Convert.ToString(value.G) + "," + Convert.ToString(value.B);
                Param.SetParam("ColumnHeaderColor", columnHeaderColor);
            }
        }
        public bool HasColumnHeader
        {
            get
            {
                return this.hasColumnHeader;
            }
            set
            {
                this.hasColumnHeader = value;
            }
        }
        public bool HasReportTitle
        {
            get
            {
                return this.hasReportTitle;
            }
            set
            {
                this.hasReportTitle = value;
            }
        }

        public StiPageFooterBand PageFooter
        {
            get
            {
                return pageFooter;
            }
            set
            {
                pageFooter = value;
            }
        }

        public StiPageHeaderBand PageHeader0
        {
            get
            {
                return pageHeader0;
            }
            set
            {
                pageHeader0 = value;
            }
        }
        public StiPageHeaderBand PageHeader
        {
                get
            {
                return this.pageHeader;
            }
            set
            {
                this.pageHeader = value;
            }
        }

        public StiPage Page
        {
            get
            {
                return page;
            }
            set
            {
                page = value;
            }
        }
        /// <summary>
        /// Takes effect only when HasPageNumber is on and a paging group is set; setPageHeader then
        /// makes that group's header restart page numbering.
        /// </summary>
        public bool ResetGroupPageNumber
        {
            get
            {
                return this.resetGroupPageNumber;
            }
            set
            {
                this.resetGroupPageNumber = value;
            }
        }
        /// <summary>
        /// Maps to NumberOfPass on whichever report Report currently holds, so after GenerateReport
        /// with a given report it acts on that report.
        /// </summary>
        public bool DoublePass
        {
            get
            {
                return this.report.NumberOfPass == StiNumberOfPass.DoublePass;
            }
            set
            {
                this.report.NumberOfPass = value ? StiNumberOfPass.DoublePass : StiNumberOfPass.SinglePass;
            }
        }
        /// <summary>
        /// Passed with ReportName to CReportFooter.Get to pick the configured footer text and
        /// signature items.
        /// </summary>
        public string FooterName
        {
            get
            {
                return this.footerName;
            }
            set
            {
                this.footerName = value;
            }
        }
        /// <summary>
        /// Key of the configured footer; when it is empty, setReportFooter adds nothing and
        /// generateReport skips its footer line check.
        /// </summary>
        public string ReportName
        {
            get
            {
                return this.reportName;
            }
            set
            {
                this.reportName = value;
            }
        }
        /// <summary>
        /// On by default; after the line flags have removed sides, it adds top and bottom sides to
        /// every detail cell and the outer side to the first and last column.
        /// </summary>
        public bool HasDetailBorder
        {
            get
            {
                return this.hasDetailBorder;
            }
            set
            {
                this.hasDetailBorder = value;
            }
        }
        public bool HasOwnerName
        {
            get
            {
                return this.hasOwnerName;
            }
            set
            {
                this.hasOwnerName = value;
            }
        }
        public bool HasArm
        {
            get
            {
                return this.hasArm;
            }
            set
            {
                this.hasArm = value;
            }
        }
        public Size ArmSize
        {
            get
            {
                return this.armSize;
            }
            set
            {
                this.armSize = value;
            }
        }
        public bool HasOwnerComments
        {
            get
            {
                return this.hasOwnerComments;
            }
            set
            {
                this.hasOwnerComments = value;
            }
        }
        public bool HasOwnerAddressTel
        {
            get
            {
                return this.hasOwnerAddressTel;
            }
            set
            {
                this.hasOwnerAddressTel = value;
            }
        }

        public string ReportTitle
        {
            get
            {
                return this.reportTitle;
            }
            set
            {
                this.reportTitle = value;
            }
        }
        /// <summary>
        /// Sets where the table sits when it is narrower than the page. Prepare shifts every
        /// anchored cell by the page width minus the table width for Right, or by half of that for
        /// Center. For example, a page 190 wide and a table 150 wide shift cells by 40 or by 20.
        /// </summary>
        public EAlignment Alignment
        {
            get
            {
                return this.alignment;
            }
            set
            {
                this.alignment = value;
            }
        }
        public bool HasAlternateRowBackColor
        {
            get
            {
                return this.hasAlternateRowBackColor;
            }
            set
            {
                this.hasAlternateRowBackColor = value;
            }
        }
        /// <summary>
        /// Either a DataTable, whose matching columns are copied, or any IEnumerable, whose items
        /// are read by property path or method call; any other non-null value fails the IEnumerable
        /// cast in CreateControls.
        /// </summary>
        public Object DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                this.dataSource = value;
            }
        }

        /// <summary>
        /// Created on first use; Prepare places the cells into their bands in this order, and an
        /// unnamed cell is named tbx plus the list's count at the time it is added.
        /// </summary>
        public List<CTextCell2> TextCells
        {
            get
            {
                if (this.textCells == null)
                {
                    this.textCells = new List<CTextCell2>();
                }
                return this.textCells;
            }
            set
            {
                this.textCells = value;
            }
        }

        /// <summary>
        /// Created on first use; Prepare adds each picture to its band and grows that band to fit
        /// it.
        /// </summary>
        public List<CPicture2> Pictures
        {
            get
            {
                if (this.pictures == null)
                {
                    this.pictures = new List<CPicture2>();
                }
                return this.pictures;
            }
            set
            {
                this.pictures = value;
            }
        }
        /// <summary>
        /// Finds a cell by exact, case-sensitive name and returns null when none matches;
        /// GetTextCell is the case-insensitive, trimmed variant.
        /// </summary>
        public CTextCell2 this[string xCellName]
        {
            get
            {
                foreach (CTextCell2 textCell in this.TextCells)
                {
                    if (textCell.Name == xCellName)
                        return textCell;
                }
                return null;
            }
        }

        /// <summary>
        /// Outermost group first: addPageBands and arrangeBands lay out the headers in this order
        /// and the footers in reverse, and the footer at index 0 receives end-of-group footer text.
        /// </summary>
        public List<CReportGroup2> Groups
        {
            get
            {
                if (this.groups == null)
                {
                    this.groups = new List<CReportGroup2>();
                }
                return this.groups;
            }
            set
            {
                this.groups = value;
            }
        }
        public Font DetailFont
        {
            get
            {
                return this.detailFont;
            }
            set
            {
                this.detailFont = value;
            }
        }
        public Font HeaderFont
        {
            get
            {
                return this.headerFont;
            }
            set
            {
                this.headerFont = value;
            }
        }

        public Font TextFont
        {
            get
            {
                return this.textFont;
            }
            set
            {
                this.textFont = value;
            }
        }

        public Font ValueFont
        {
            get
            {
                return this.valueFont;
            }
            set
            {
                this.valueFont = value;
            }
        }

        public double DefaultCellHeight
        {
            get
            {
                return this.defaultCellHeight;
            }
            set
            {
                this.defaultCellHeight = value;
            }
        }
        public bool HasPageNumber
        {
            get
            {
                return this.hasPageNumber;
            }
            set
            {
                this.hasPageNumber = value;
            }
        }
        public bool HasDateTime
        {
            get
            {
                return this.hasDateTime;
            }
            set
            {
                this.hasDateTime = value;
            }
        }
        public bool HasHorizontalLines
        {
            get
            {
                return this.hasHorizontalLines;
            }
            set
            {
                this.hasHorizontalLines = value;
            }
        }
        public bool HasVerticalLines
        {
            get
            {
                return this.hasVerticalLines;
            }
            set
            {
                this.hasVerticalLines = value;
            }
        }

        /// <summary>
        /// Reads and writes the page directly, so it can be changed at any time before Prepare.
        /// </summary>
        public StiPageOrientation Orientation
        {
            get
            {
                return this.page.Orientation;
            }
            set
            {
                this.page.Orientation = value;
            }
        }
        public PaperKind PaperKind
                {
            get
            {
                return this.page.PaperSize;
            }
            set
            {
                this.page.PaperSize = value;
            }
        }

        public List<CReportColumn2> Columns
        {
            get
            {
                return this.columns = this.columns == null ? new List<CReportColumn2>() : this.columns;
            }
            set
            {
                this.columns = value;
            }
        }
        /// <summary>
        /// Always starts from portrait, switches to landscape when the column widths add up to more
        /// than the page width, and then rescales the columns to the resulting width; with no
        /// columns it only resets to portrait. For example, columns summing to 250 on a page 190
        /// wide turn the page to landscape.
        /// </summary>
        public void SetPageOrientationByColumnsSize()
        {

            this.Orientation = StiPageOrientation.Portrait;
            if (this.columns?.Any() != true)
                return;
            if ((columns?.Sum(x => x.Width) ?? 1) > PageWidth)
                this.Orientation = StiPageOrientation.Landscape;
            this.SetColumnsSizeByPageSize();
        }
        /// <summary>
        /// Columns whose Value is LineNumber or ends in Date, DocNo or Code keep their width; all
        /// other columns are scaled by one factor so that together they fill the width left over.
        /// For example, on a page 277 wide with 40 of fixed columns, two other columns of 60 and 90
        /// share 237 and become 94.8 and 142.2.
        /// </summary>
        public void SetColumnsSizeByPageSize()
        {
            if (this.columns?.Any() != true)
                return;
            // Value holds the registered name at this point, so Item.DocDate is tested as
            // Item_DocDate, which still ends in Date.
            var clnWithoutWidth = columns?.Where(x => x.Value == "LineNumber" || (x.Value?.EndsWith("Date") ?? false) || (x.Value?.EndsWith("DocNo") ?? false) || (x.Value?.EndsWith("Code") ?? false)).ToList();
            var clnWithWidth = columns.Except(clnWithoutWidth).ToList();
            double SumWidthOfColumnsWithWidth = clnWithWidth.Sum(x => x.Width);
            double SumWidthOfColumnsWithoutWidth = PageWidth - clnWithoutWidth.Sum(x => x.Width);
            // When the scalable columns have no width at all, nothing is changed, which also keeps
            // the division from running with a zero divisor.
            if (SumWidthOfColumnsWithWidth > 0)
            {
                foreach (CReportColumn2 column in clnWithWidth)
                {
                    column.Width = column.Width * SumWidthOfColumnsWithoutWidth / SumWidthOfColumnsWithWidth;
                }
            }
        }

        /// <summary>
        /// The allowed range is -1 to Groups.Count - 1, so groups must be added before this is set;
        /// any other value throws.
        /// </summary>
        public int PagingGroupIndex
        {
            get
            {
                return this.pagingGroupIndex;
            }
            set
            {
                if (value < -1 || value >= this.Groups.Count)
                    throw new Exception("Invalid PagingGroupIndex");
                this.pagingGroupIndex = value;
            }
        }
        /// <summary>
        /// Looks up a group by its stored GroupExpression, which AddGroup has replaced with the
        /// registered name, so a group added with Item.Store is found as Item_Store. An empty or
        /// unmatched expression sets and returns -1, which turns group paging off.
        /// </summary>
        public int SetPagingGroup(string xGroupExp)
        {
            CReportGroup2 currGroup = CalrenorOther.Empty(xGroupExp) ? null : Groups.FirstOrDefault(x => x.GroupExpression?.Equals(xGroupExp) ?? false);
            int indx = currGroup == null ? -1 : Groups.IndexOf(currGroup);
            return this.PagingGroupIndex = indx;
        }
        /// <summary>
        /// Page width from the page object, in the report's unit, which init sets to millimetres;
        /// all column and cell layout is measured against it.
        /// </summary>
        public double PageWidth
                {
            get
            {
                return this.page.Width;
            }
        }
        public string FormNo { get; set; }
        /// <summary>
        /// Copied from the static Decimal_Digits when the instance is created; registerTextCell
        /// uses it for any cell that gets no digits of its own.
        /// </summary>
        public int DecimalDigits { get; set; } = Decimal_Digits;

        public int QtyDecimalDigits { get; set; } = QtyDecimal_Digits;
        /// <summary>
        /// Every constructor runs init first, so a name or form number set afterwards lands on a
        /// fully built page.
        /// </summary>
        public CReport2()
        {
            init();
        }
        public CReport2(string xReportName)
        {
            init();
            this.ReportName = xReportName;
        }
        public CReport2(string xReportName, string xFormNo)
        {
            init();
            this.ReportName = xReportName;
            this.FormNo = xFormNo;
        }
        /// <summary>
        /// Loads fonts from parameters only while HBFactory reports a connection and falls back to
        /// built-in fonts otherwise. It then creates the report, its first page and every band
        /// object; the bands are attached to the page only later, by addPageBands.
        /// </summary>
        private void init()
        {
            if (HBFactory.Instance().Connected)
            {
                TextFont = CalrenorFont.getFont(Param.GetParam("DefaultReportHeaderFont", true));
                ValueFont = CalrenorFont.getFont(Param.GetParam("DefaultReportBodyFont", true));
                HeaderFont = CalrenorFont.getFont(Param.GetParam("DefaultReportTitleFont", true));
            }
            if (TextFont == null)
                TextFont = new Font("Nazanin", 10, FontStyle.Bold);
            if (ValueFont == null)
                ValueFont = new Font("Badr", 11, FontStyle.Bold);
            if (HeaderFont == null)
                HeaderFont = new Font("Nazanin", 12, FontStyle.Bold);
            // The base sizes are read after the fallbacks, so they never come from a null font.
            this.headerFontSize = TextFont.SizeInPoints;
            this.bodyFontSize = ValueFont.SizeInPoints;
            this.titleFontSize = HeaderFont.SizeInPoints;
            this.DefaultCellHeight = 6;
            // The date and time stamp is shown unless the NotDocPrintDateTime parameter is above
            // zero.
            this.HasDateTime = Param.GetIntParam("NotDocPrintDateTime", true) <= 0;
            this.HasPageNumber = true;
            this.HasHorizontalLines = false;
            this.HasVerticalLines = true;
            this.HasDetailBorder = true;
            this.HasOwnerName = true;
            // With a connection, alternate row colouring is on only when the
            // IgnoreReportAlternateRowBackColor parameter is zero; without a connection it is on.
            if (HBFactory.Instance().Connected)
                hasAlternateRowBackColor = Param.GetIntParam("IgnoreReportAlternateRowBackColor", true) == 0;
            else
                this.HasAlternateRowBackColor = true;
            this.HasReportTitle = true;
            this.HasColumnHeader = true;
            // -1 passes the setter check even while no group exists.
            this.PagingGroupIndex = -1;
            this.Alignment = EAlignment.Right;
            this.AlternateRowBackColor = Color.WhiteSmoke;
            this.report = new StiReport();
            this.report.ScriptLanguage = StiReportLanguageType.CSharp;
            // Declares the counter that the rows-per-page script from CreateControls increments
            // and that each group header's script from AddGroup resets.
            this.report.Dictionary.Variables.Add("LinesPerPage", typeof(Int32));
            this.Report.Unit = new StiMillimetersUnit();
            this.page = this.report.Pages.Items[0];
            this.page.Name = "page";
            this.page.RightToLeft = true;
            PaperKind = PaperKind.A4;
            this.Orientation = StiPageOrientation.Portrait;
            this.pageHeader0 = new StiPageHeaderBand();
            this.pageHeader0.Name = "pageHeader0";
            this.pageHeader = new StiPageHeaderBand();
            this.pageHeader.Name = "pageHeader";
            this.pageColumnHeader = new StiPageHeaderBand();
            this.pageColumnHeader.Name = "pageColumnHeader";
            this.dataBand = new StiDataBand();
            this.dataBand.Name = "dataBand";
            this.dataBand.DataSourceName = "Item";
            this.dataBand.CanGrow = true;
            this.reportHeader = new StiHeaderBand();
            this.reportHeader.Name = "reportHeader";
            this.columnFooter = new StiFooterBand();
            this.columnFooter.Name = "columnFooter";
            this.reportFooter = new StiFooterBand();
            this.reportFooter.Name = "reportFooter";
            this.reportFooter.PrintIfEmpty = true;
            this.textFooter = new StiFooterBand();
            this.textFooter.Name = "textFooter";
            this.pageFooter = new StiPageFooterBand();
            this.pageFooter.Name = "pageFooter";
            // -1 in any of the three indexes keeps Prepare from calling setRemainColumn.
            IncRemainColumnIndex = DecRemainColumnIndex = RemainColumnIndex = -1;
            this.ResetGroupPageNumber = false;
            IgnoreShrinkFont = false;
        }
        /// <summary>
        /// Builds the size from the base titleFontSize plus the enum's integer value and keeps the
        /// current style unless one is given. For example, an offset of 2 on a 12-point base gives
        /// 14 however often it is called.
        /// </summary>
        public void SetTitleFont(FontSize size, FontStyle? style = null)
        {
            this.headerFont = new Font(headerFont.FontFamily, this.titleFontSize + (int)size, style ?? headerFont.Style);
        }
        /// <summary>
        /// Keeps the current family and size and changes only the style.
        /// </summary>
        public void SetTitleFont(FontStyle style)
        {
            this.headerFont = new Font(this.headerFont, style);
        }
        /// <summary>
        /// Same rule as SetTitleFont, applied to TextFont with headerFontSize as the base.
        /// </summary>
        public void SetHeaderFont(FontSize size = FontSize.Default, FontStyle? style = null)
        {
            this.textFont = new Font(textFont.FontFamily, this.headerFontSize + (int)size, style ?? textFont.Style);
        }
        public void SetHeaderFont(FontStyle style)
        {
            this.textFont = new Font(this.textFont, style);
        }
        /// <summary>
        /// Same rule as SetTitleFont, applied to ValueFont with bodyFontSize as the base.
        /// </summary>
        public void SetBodyFont(FontSize size = FontSize.Default, FontStyle? style = null)
        {
            this.valueFont = new Font(valueFont.FontFamily, this.bodyFontSize + (int)size, style ?? valueFont.Style);
        }
        public void SetBodyFont(FontStyle style)
        {
            this.valueFont = new Font(this.valueFont, style);
        }
        /// <summary>
        /// Each margin setter rebuilds the whole margins object and keeps the other three sides;
        /// arrangeBands starts stacking bands at the top margin.
        /// </summary>
        public double TopMargin
        {
            get
            {
                return this.page.Margins.Top;
            }
            set
            {
                StiMargins margins = this.page.Margins;
                this.page.Margins = new StiMargins(margins.Left, margins.Right, value, margins.Bottom);
            }
        }
        public double BottomMargin
        {
            get
            {
                return this.page.Margins.Bottom;
            }
            set
            {
                StiMargins margins = this.page.Margins;
                this.page.Margins = new StiMargins(margins.Left, margins.Right, margins.Top, value);
            }
        }
        public double LeftMargin
        {
            get
            {
                return this.page.Margins.Left;
            }
            set
            {
                StiMargins margins = this.page.Margins;
                this.page.Margins = new StiMargins(value, margins.Right, margins.Top, margins.Bottom);
            }
        }
        public double RightMargin
        {
            get
            {
                return this.page.Margins.Right;
            }
            set
            {
                StiMargins margins = this.page.Margins;
                this.page.Margins = new StiMargins(margins.Left, value, margins.Top, margins.Bottom);
            }
        }
        /// <summary>
        /// Adds the bands in print order: the page headers, the report header, the group headers
        /// outermost first, the data band, the group footers innermost first, then the column
        /// footer, report footer, text footer and page footer. Prepare calls it before
        /// CreateControls.
        /// </summary>
        private void addPageBands()
        {
            this.page.Components.Add(this.pageHeader0);
            this.page.Components.Add(this.pageHeader);
            this.page.Components.Add(this.pageColumnHeader);
            this.page.Components.Add(this.reportHeader);
            if (this.Groups.Count > 0)
            {
                for (int groupIndx = 0; groupIndx < Groups.Count; groupIndx++)
                {
                    CReportGroup2 group = Groups[groupIndx];
                    this.page.Components.Add(group.Header);
                }
                this.page.Components.Add(this.dataBand);
                for (int groupIndx = Groups.Count - 1; groupIndx >= 0; groupIndx--)
                {
                    CReportGroup2 group = Groups[groupIndx];
                    this.page.Components.Add(group.Footer);
                }
            }
            else
            {
                this.page.Components.Add(this.dataBand);
            }
            this.page.Components.Add(this.columnFooter);
            this.page.Components.Add(this.reportFooter);
            this.page.Components.Add(this.textFooter);
            this.page.Components.Add(this.pageFooter);
        }

        /// <summary>
        /// Sets each band's top in the same order addPageBands used, starting at the top margin and
        /// adding each band's height. For example, a top margin of 10 and a pageHeader0 of 24 put
        /// pageHeader at 34. It runs last in Prepare, after the band heights have grown to fit
        /// their cells.
        /// </summary>
        private void arrangeBands()
        {
            double top = this.page.Margins.Top;
            this.setLocation(this.pageHeader0, 0, top);
            top += pageHeader0.Height;
            this.setLocation(this.pageHeader, 0, top);
            top += pageHeader.Height;
            this.setLocation(this.pageColumnHeader, 0, top);
            top += pageColumnHeader.Height;
            this.setLocation(this.reportHeader, 0, top);
            top += reportHeader.Height;
            if (this.Groups.Count > 0)
            {
                for (int groupIndx = 0; groupIndx < Groups.Count; groupIndx++)
                {
                    CReportGroup2 group = Groups[groupIndx];
                    this.setLocation(group.Header, 0, top);
                    top += group.Header.Height;
                }
                this.setLocation(this.dataBand, 0, top);
                top += dataBand.Height;
                for (int groupIndx = Groups.Count - 1; groupIndx >= 0; groupIndx--)
                {
                    CReportGroup2 group = Groups[groupIndx];
                    this.setLocation(group.Footer, 0, top);
                    top += group.Footer.Height;
                }
            }
            else
            {
                this.setLocation(this.dataBand, 0, top);
                top += dataBand.Height;
            }
            this.setLocation(this.columnFooter, 0.0, top);
            top += this.columnFooter.Height;
            this.setLocation(this.reportFooter, 0.0, top);
            top += this.reportFooter.Height;
            this.setLocation(this.textFooter, 0.0, top);
            top += this.textFooter.Height;
            this.setLocation(this.pageFooter, 0.0, top);
            top += this.pageFooter.Height;
        }

        /// <summary>
        /// True when any column wants a grand total; CreateControls then builds the total row in
        /// reportFooter.
        /// </summary>
        public bool HasTotalAgg => Columns?.Any(x => x.HasTotalAgg) == true;
        /// <summary>
        /// True when any column wants group totals; CreateControls then builds a sum row in every
        /// group footer.
        /// </summary>
        public bool HasGroupAgg => Columns?.Any(x => x.HasGroupAgg) == true;
        /// <summary>
        /// Writes the footer configured for ReportName and FooterName: first its text lines as
        /// value cells, then its name and signature items on one line, then its larger text lines
        /// in a bigger bold font. Nothing is added when the name is empty or no footer is found.
        /// </summary>
        private void setReportFooter()
        {
            if (CalrenorOther.Empty(ReportName))
                return;
            CReportFooter reportFooter = CReportFooter.Get(ReportName, FooterName);
            if (reportFooter == null)
                return;
            string ReportFooterText = reportFooter.Text;
            string tmpReportFooterText = reportFooter.LargerText;
            ContentAlignment textAlign = ContentAlignment.TopRight;
            StiBand repFooter1 = textFooter;
            double width = PageWidth;
            // End-of-group footers go to the outermost group's footer when groups exist,
            // end-of-page footers go to the page footer, and all others go to textFooter.
            if (reportFooter.ReportFooterLocation == EReportFooterLocation.EndOfGroup && Groups.Count > 0)
                repFooter1 = Groups[0].Footer;
            else if (reportFooter.ReportFooterLocation == EReportFooterLocation.EndOfPage)
                repFooter1 = PageFooter;
            // New lines start after the last line already used on the chosen band, so the footer
            // follows any sum row there.
            int line = getBandLines(repFooter1.Name);

            if (!CalrenorOther.Empty(ReportFooterText))
            {
                string tmpExpr = ReportFooterText;
                // Each placeholder key is replaced with the expression of its registered value. A
                // copy with the keys removed is checked for leftover braces, which mark a
                // placeholder that is not configured, and those throw.
                foreach (FooterItem footer in reportFooter.GetFooterItems())
                {
                    CReportValueItem itm = RegisterReportValueItem(footer.Value);
                    ReportFooterText = ReportFooterText.Replace(footer.Key, itm.Expression);
                    tmpExpr = tmpExpr.Replace(footer.Key, "");
                }
                if (tmpExpr.Contains("{") || tmpExpr.Contains("}"))
                    throw new Exception("در زيرنويس گزارش کاراکتر غير مجاز '{' يا '}' وجود دارد");
                // Each line of the text becomes one full-page-width value cell on the next free
                // line; carriage returns are dropped so that CR LF line ends split cleanly.
                string[] texts = ReportFooterText.Split('\n');
                for (int indx = 0; indx < texts.Length; indx++)
                {
                    texts[indx] = texts[indx].Replace("\r", "");
                    this.addValue("reportFooterText" + indx.ToString(), repFooter1.Name, EReportCellType.Text, texts[indx], 0.0, ++line, width, ETextAnchor.Justify, textAlign, false, false, true).Font = this.ValueFont;
                }
            }
            // All four signature and name items share the line after the footer text.
            ++line;
            if (reportFooter.CrItems != 0)
            {
                // Each item's field name is the value of the matching placeholder key, and
                // addFooterItem does nothing when that key has no value.
                addFooterItem(reportFooter.GetFooterItems()?.FirstOrDefault(x => x.Key == "{Cr}")?.Value, reportFooter.CrItems, reportFooter.CrItemsAlign, repFooter1.Name, line);
            }
            if (reportFooter.QtyCfItems != 0)
            {
                addFooterItem(reportFooter.GetFooterItems()?.FirstOrDefault(x => x.Key == "{QtyCf}")?.Value, reportFooter.QtyCfItems, reportFooter.QtyCfItemsAlign, repFooter1.Name, line);
            }
            if (reportFooter.CfItems != 0)
            {
                addFooterItem(reportFooter.GetFooterItems()?.FirstOrDefault(x => x.Key == "{Cf}")?.Value, reportFooter.CfItems, reportFooter.CfItemsAlign, repFooter1.Name, line);
            }
            if (reportFooter.OsItems != 0)
            {
                addFooterItem(reportFooter.GetFooterItems()?.FirstOrDefault(x => x.Key == "{Os}")?.Value, reportFooter.OsItems, reportFooter.OsItemsAlign, repFooter1.Name, line);
            }

            // Follows the same placeholder rules as the text above, but these lines are added as
            // text cells after the item line, in the body font 3 points larger and bold.
            if (!CalrenorOther.Empty(tmpReportFooterText))
            {
                string tmpExpr = tmpReportFooterText;
                foreach (FooterItem footer in reportFooter.GetFooterItems())
                {
                    CReportValueItem itm = RegisterReportValueItem(footer.Value);
                    tmpReportFooterText = tmpReportFooterText.Replace(footer.Key, itm.Expression);
                    tmpExpr = tmpExpr.Replace(footer.Key, "");
                }
                if (tmpExpr.Contains("{") || tmpExpr.Contains("}"))
                    throw new Exception("در زيرنويس گزارش کاراکتر غير مجاز '{' يا '}' وجود دارد".Translate());
                string[] texts = tmpReportFooterText.Split('\n');
                for (int indx = 0; indx < texts.Length; indx++)
                {
                    texts[indx] = texts[indx].Replace("\r", "");
                    this.addText("reportFooter" + indx.ToString(), repFooter1.Name, EReportCellType.Text, texts[indx], 0.0, ++line, width, ETextAnchor.Justify, textAlign, false).Font = new Font(this.valueFont.FontFamily, this.valueFont.Size + 3f, FontStyle.Bold);
                }
            }
        }

        /// <summary>
        /// Adds a signature picture, a name cell or both for one footer item. The signature is read
        /// from the field whose name has Name replaced by Sign, registered as an Image column, and
        /// shown as a 150-pixel square, about 39.69 mm.
        /// </summary>
        private void addFooterItem(string xDocUser, EDocFooterItems xFooterItems, EAlignment xAlign, string xFooterName, int xLine)
        {
            if (CalrenorOther.Empty(xDocUser))
                return;
            ContentAlignment alignment = ContentAlignment.MiddleCenter;
            if (xAlign == EAlignment.Left)
                alignment = ContentAlignment.MiddleLeft;
            else if (xAlign == EAlignment.Right)
                alignment = ContentAlignment.MiddleRight;
            if (xFooterItems == EDocFooterItems.Signature || xFooterItems == EDocFooterItems.NameSignature)
            {
                double left = 0;
                string signExpr = RegisterReportValueItem(xDocUser.Replace("Name", "Sign"), typeof(Image))?.Expression;
                // The picture binds to a data column, so the braces are stripped from the
                // registered expression to leave the column reference.
                signExpr = signExpr.Replace("{", "").Replace("}", "");
                int pixelSize = 150;
                double mmSize = CReport2.PixelToMilimeter(pixelSize);
                // On a page 190 wide, a right-aligned signature starts at about 150.31 and a
                // centred one at about 75.16, while left alignment keeps 0. Its top is the line
                // number times DefaultCellHeight, one line lower than a text cell with the same
                // line number.
                if (xAlign == EAlignment.Right)
                    left = PageWidth - mmSize;
                else if (xAlign == EAlignment.Center)
                    left = (PageWidth - mmSize) / 2;
                this.AddPicture(signExpr, xFooterName, left, (xLine * DefaultCellHeight), pixelSize, pixelSize);
            }
            // The name is a full-width value cell on the same line, in the body font.
            if (xFooterItems == EDocFooterItems.Name || xFooterItems == EDocFooterItems.NameSignature)
            {
                string docUserExpr = RegisterReportValueItem(xDocUser)?.Expression;
                this.addValue("", xFooterName, EReportCellType.Text, docUserExpr, 0.0, xLine, PageWidth, ETextAnchor.Justify, alignment, false, false, true).Font = this.ValueFont;
            }
        }
        private void setPageHeader()
        {
            int lineNo = 0;
            if (this.HasOwnerName)
            {
                // On the web, the owner name is 25 narrower when a page number is shown, which
                // leaves room for the 25-wide page number cell on the same line.
                CTextCell2 textCell = this.addText("OwnerName", pageHeader0.Name, EReportCellType.Text, AppConfig.OwnerName(), 0.0, ++lineNo, PageWidth - ((AppConfig.Instance(false).UseWeb && HasPageNumber) ? 25 : 0), ETextAnchor.Justify, ContentAlignment.TopCenter, false);
                textCell.Font = this.HeaderFont;
                textCell.GrowToBottom = false;
                textCell.RightToLeft = true;
            }
            if (this.HasArm)
            {
                // The logo sits at the top right edge of the band, with its width converted from
                // ArmSize pixels.
                Image image = Attachment.GetImage("OwnerLogo");
                if (image != null)
                    this.AddPicture(image, this.pageHeader0.Name, PageWidth - CReport2.PixelToMilimeter(ArmSize.Width), 0.0);
            }
            if (this.HasOwnerComments)
            {
                string txt = AppConfig.OwnerComments()?.Trim();
                if (!string.IsNullOrEmpty(txt))
                {
                    CTextCell2 textCell = this.addText("OwnerComments", this.pageHeader0.Name, EReportCellType.Text, txt, 0.0, ++lineNo, PageWidth, ETextAnchor.Justify, ContentAlignment.TopCenter, false);
                    textCell.GrowToBottom = false;
                    textCell.RightToLeft = true;
                }
            }
            if (this.HasOwnerAddressTel)
            {
                string txt = AppConfig.OwnerAddress()?.Trim();
                // Address and telephone each get a translated label; when both exist they are
                // joined with a dash, and either one alone is shown alone.
                txt = string.IsNullOrEmpty(txt) ? "" : "آدرس : ".Translate() + txt;
                string tmp = AppConfig.OwnerTel()?.Trim();
                if (!string.IsNullOrEmpty(tmp))
                    txt += (string.IsNullOrEmpty(txt) ? "" : " - ") + "تلفن : ".Translate() + tmp;
                if (!string.IsNullOrEmpty(txt))
                {
                    CTextCell2 textCell = this.addText("ownerAddressTel", this.pageHeader0.Name, EReportCellType.Text, txt, 0.0, ++lineNo, PageWidth, ETextAnchor.Justify, ContentAlignment.TopCenter, false);
                    textCell.GrowToBottom = false;
                    // Uses TextFont's family one point smaller, in regular style.
                    textCell.Font = new Font(this.TextFont.FontFamily, this.TextFont.Size - 1);
                    textCell.RightToLeft = true;
                }
            }
            if (this.HasReportTitle && !string.IsNullOrEmpty(this.ReportTitle))
            {
                CTextCell2 textCell = this.addText("ReportTitle", this.pageHeader0.Name, EReportCellType.Text, this.ReportTitle, 0.0, ++lineNo, PageWidth, ETextAnchor.Justify, ContentAlignment.TopCenter, false);
                textCell.Font = this.HeaderFont;
                textCell.GrowToBottom = false;
                textCell.RightToLeft = true;
            }
            if (this.HasPageNumber)
            {
                // The translated format receives the engine's PageNumber and TotalPageCount
                // expressions as its two arguments.
                string tmpval = "صفحه {0} از {1}".Translate("{PageNumber}", "{TotalPageCount}");
                if (this.ResetGroupPageNumber && this.pagingGroup != null)
                    pagingGroup.Header.ResetPageNumber = true;
                // On the web, the page number is a justified text cell. Elsewhere it is a value
                // cell pinned to the left margin, a position Prepare keeps because it skips this
                // cell by name.
                if (AppConfig.Instance(false).UseWeb)
                {
                    CTextCell2 lblPageNumber = this.addText("GroupPageNumber", this.pageHeader0.Name, EReportCellType.Text, tmpval, 0.0, 1, 25.0, ETextAnchor.Justify, ContentAlignment.TopCenter, false);
                    lblPageNumber.GrowToBottom = false;
                    lblPageNumber.Font = new Font(this.valueFont.FontFamily, this.valueFont.Size, FontStyle.Bold);
                    lblPageNumber.RightToLeft = true;
                }
                else
                {
                    CTextCell2 lblPageNumber = this.addValue("GroupPageNumber", this.pageHeader0.Name, EReportCellType.Text, tmpval, 0.0, 1, 25.0, ETextAnchor.Right, ContentAlignment.TopRight, false, true, true);
                    lblPageNumber.Left = this.page.Margins.Left;
                    lblPageNumber.Font = new Font(this.valueFont.FontFamily, this.valueFont.Size, FontStyle.Bold);
                    lblPageNumber.CanGrow = false;
                }
            }
            if (this.HasDateTime)
            {
                string tmpval = CalrenorDateTime.ShamsiToday() + "-" + CalrenorDateTime.Time();
                // The date and time and the form number are placed on the page rather than on a
                // band, turned 90 degrees in a 5 by 30 cell just left of the printable area.
                // Prepare skips both by name, so these positions are kept: the date sits at the
                // page bottom and the form number at the top.
                CTextCell2 lblDateTime = this.addText("DateTime", this.page.Name, EReportCellType.Text, tmpval, 0.0, 0, 0.0, ETextAnchor.Left, ContentAlignment.TopLeft, false);
                lblDateTime.Width = 5;
                lblDateTime.Height = 30;
                lblDateTime.Left = AppConfig.Instance(false).UseWeb ? -3 : -lblDateTime.Width;
                lblDateTime.Top = this.page.Height - lblDateTime.Height;
                lblDateTime.RightToLeft = true;
                lblDateTime.Font = new Font(this.TextFont?.FontFamily, 8, FontStyle.Regular);
                lblDateTime.Angle = 90;
                lblDateTime.VertAlignment = StiVertAlignment.Bottom;
                lblDateTime.TextBrush = new StiSolidBrush(Color.Gray);
            }
            if (!CalrenorOther.Empty(FormNo))
            {
                CTextCell2 lblFormNo = this.addText("FormNo", this.page.Name, EReportCellType.Text, CalrenorExtensionMethods.CalrenorPersianCharNormalization(this.FormNo, false, false), 0.0, 0, 0.0, ETextAnchor.Left, ContentAlignment.TopLeft, false);
                lblFormNo.Width = 5;
                lblFormNo.Height = 30;
                lblFormNo.Left = -lblFormNo.Width;
                lblFormNo.Top = 0;
                lblFormNo.RightToLeft = true;
                lblFormNo.Font = new Font(this.TextFont?.FontFamily, 8, FontStyle.Regular);
                lblFormNo.Angle = 90;
                lblFormNo.VertAlignment = StiVertAlignment.Bottom;
                lblFormNo.TextBrush = new StiSolidBrush(Color.Black);
            }
        }
        /// <summary>
        /// True when any column has a TopTitle.
        /// </summary>
        private bool hasColumnTopTitle
        {
            get
            {
                bool b = false;
                foreach (CReportColumn2 reportColumn in Columns)
                {
                    if (!string.IsNullOrEmpty(reportColumn.TopTitle))
                    {
                        b = true;
                        break;
                    }
                }
                return b;
            }
        }
        /// <summary>
        /// Text cells register their data as string, and every other cell type as double.
        /// </summary>
        private Type getColumnType(EReportCellType xCellType)
        {
            if (xCellType == EReportCellType.Text)
                return typeof(string);
            return typeof(double);
        }
        /// <summary>
        /// Calls a public method of o that takes one string, given as text such as GetField(Price).
        /// The name is the part before the first parenthesis, and the argument is everything
        /// between that parenthesis and the last character; for the example, 15 - 8 - 2 gives the 5
        /// characters of Price. Returns null when no such method exists.
        /// </summary>
        private object GetMethodValue(object o, String method)
        {
            string methodName = method.Substring(0, method.IndexOf("("));
            string parameter = method.Substring(method.IndexOf("(") + 1, method.Length - methodName.Length - 2);
            object[] args = new object[] { parameter };
            Type[] types = new Type[] { typeof(string) };
            MethodInfo m = o.GetType().GetMethod(methodName, types);
            if (m == null)
                return null;
            return m.Invoke(o, args);
        }

        public List<CReportValueItem> ReportValueItems
        {
            get
            {
                if (this.reportValueItems == null)
                    this.reportValueItems = new List<CReportValueItem>();
                return this.reportValueItems;
            }
            set
            {
                this.reportValueItems = value;
            }
        }

        /// <summary>
        /// Returns the existing item for an identical expression, so each expression maps to one
        /// data column, with the type of its first registration. Otherwise the name is the
        /// expression with every character that is not a letter or digit replaced by an underscore,
        /// and the printed expression comes from GetExpression on that name. For example,
        /// Item.Price becomes Item_Price and {Item.Item_Price}, while LineNumber becomes {Line}.
        /// </summary>
        private CReportValueItem registerReportValueItem(string xValue, Type xType = null)
        {
            foreach (CReportValueItem item in ReportValueItems)
            {
                if (item.PrimaryExpression == xValue)
                    return item;
            }
            CReportValueItem newItem = new CReportValueItem();
            newItem.PrimaryExpression = xValue;
            foreach (char c in xValue)
            {
                newItem.Name += char.IsLetterOrDigit(c) ? c.ToString() : "_";
            }
            newItem.Expression = this.GetExpression(newItem.Name);
            newItem.DataType = xType == null ? typeof(object) : xType;
            ReportValueItems.Add(newItem);
            return newItem;
        }
        /// <summary>
        /// Rewrites expressions that contain GetData calls: each quoted field inside is registered
        /// on its own, and the call is replaced by Item. plus its name. The result is returned as a
        /// new item that is not added to ReportValueItems. For example, a GetData call for Price
        /// followed by * 2 registers Price and gives {Item.Price * 2}, while a lone call gives
        /// {Price}. Any other expression is registered directly, and xValue must not be null.
        /// </summary>
        public CReportValueItem RegisterReportValueItem(string xValue, Type xType = null)
        {
            CReportValueItem itm = null;
            string reqMark = "GetData(\"";
            if (xValue.Contains(reqMark))
            {
                string expr = xValue;
                int indx = -1;
                while ((indx = expr.IndexOf(reqMark)) != -1)
                {
                    // An opening GetData(" with no closing ") ends the rewriting, and the rest of
                    // the text is kept as it is.
                    int indx1 = expr.IndexOf("\")", indx);
                    if (indx1 != -1)
                    {
                        string fldName = expr.Substring(indx + reqMark.Length, indx1 - indx - reqMark.Length);
                        CReportValueItem itm1 = this.registerReportValueItem(fldName, xType);
                        string firstPart = expr.Substring(0, indx);
                        string lastPart = expr.Substring(indx1 + 2);
                        // When the call is the whole expression, only the bare name is kept;
                        // otherwise the text around it is kept and the name is prefixed with Item.
                        expr = CalrenorOther.Empty(firstPart) && CalrenorOther.Empty(lastPart) ? itm1.Name : firstPart + "Item." + itm1.Name + lastPart;
                    }
                    else
                        break;
                }
                itm = new CReportValueItem();
                itm.PrimaryExpression = xValue;
                itm.Name = expr;
                itm.Expression = "{" + expr + "}";
            }
            else
                itm = this.registerReportValueItem(xValue, xType);
            return itm;
        }
        /// <summary>
        /// Static, so any report can use it; it sets ReferencedAssemblies to the manifest module
        /// names of every assembly loaded in the application domain, minus those matched by
        /// BAD_ASM.
        /// </summary>
        public static void RegisterAssemblies(StiReport xReport)
        {
            IEnumerable<string> asm = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.ManifestModule.Name).Where(a => BAD_ASM.All(b => !a.ToLower().Contains(b)));
            xReport.ReferencedAssemblies = asm.ToArray();
        }
        /// <summary>
        /// Creates every generated cell and the data: the page header, group titles, one header,
        /// detail and optional group and total sum cell per column, borders and conditions, the
        /// rows-per-page script and the footer text. It then builds the Item table from the
        /// registered values and registers it with the report. It must run after the bands are on
        /// the page and before Prepare places the cells.
        /// </summary>
        private void CreateControls()
        {
            this.page.PaperSize = this.PaperKind;
            this.page.Orientation = this.Orientation;
            RegisterAssemblies(report);
            this.setPageHeader();
            for (int groupIndx = 0; groupIndx < this.Groups.Count; groupIndx++)
            {
                // Every group header repeats on each page.
                Groups[groupIndx].Header.PrintOnAllPages = true;
            }
            // With a paging group set, that group and every outer group start on a new page.
            if (this.pagingGroup != null)
            {
                for (int index = 0; index <= PagingGroupIndex; index++)
                    this.Groups[index].Header.NewPageBefore = true;
            }
            for (var groupIndx = 0; groupIndx < this.Groups.Count; groupIndx++)
            {
                CReportGroup2 reportGroup = this.Groups[groupIndx];
                // A group's title expression goes on the first free line of its header, at full
                // page width.
                int line = this.getBandLines(reportGroup.Header.Name) + 1;
                if (!string.IsNullOrEmpty(reportGroup.TitleExpression))
                    this.addValue("GroupTitleExprGrp" + groupIndx.ToString().Trim(), reportGroup.Header.Name, EReportCellType.Text, reportGroup.TitleExpression, 0.0, line, PageWidth, ETextAnchor.Justify, ContentAlignment.BottomRight, false, true, true).GrowToBottom = false;
            }
            // Grow columns are resized before any left position is computed, because the positions
            // depend on their widths.
            setCanGrowWidths();

            bool[] groupsHasSum = new bool[this.Groups.Count];
            for (int index = 0; index < groupsHasSum.Length; index++)
                groupsHasSum[index] = false;
            bool totalHasSum = false;
            // Columns run right to left: leftOfDetail starts at the table width, and each line-1
            // column subtracts its own width before it is placed. For example, widths 30, 50 and
            // 20 give lefts 70, 20 and 0. A column with LineNo above 1 subtracts nothing, so it
            // sits under the column before it.
            double leftOfDetail = this.tableWidth;
            // Computed after the group titles are added, so in a grouped report the column headers
            // start below the innermost group's title.
            int headerLine = this.getBandLines(this.ColumnHeader.Name);
            int tmpColIndx = 0;
            CTextCell2 headerCell = null;
            string topTitle = null;
            CTextCell2 headerTopFake = null;
            for (int colIndx = 0; colIndx < this.Columns.Count; colIndx++)
            {
                CReportColumn2 column = this.Columns[colIndx];
                // A stacked column needs a column before it and cannot be combined with a top
                // title on itself or on the previous column. The previous header cell is realigned
                // to top centre.
                if (column.LineNo > 1)
                {
                    if (tmpColIndx == 0)
                        throw new Exception("Can not use LineNo in first column");
                    if (!string.IsNullOrEmpty(column.TopTitle) || (tmpColIndx > 0 && !string.IsNullOrEmpty(this.Columns[tmpColIndx - 1].TopTitle)))
                        throw new Exception("Can not use TopTitle with LineNo > 1");
                    if (headerCell != null)
                    {
                        headerCell.HorAlignment = StiTextHorAlignment.Center;
                        headerCell.VertAlignment = StiVertAlignment.Top;
                    }
                }
                tmpColIndx++;
                if (column.LineNo == 1)
                    leftOfDetail -= column.Width;
                if (column.HeaderVisible)
                {
                    if (headerTopFake != null && topTitle != column.TopTitle)
                    {
                        headerTopFake = null;
                        topTitle = null;
                    }
                    // Consecutive columns with the same TopTitle share one top cell: the first
                    // creates it, and each following column widens it by its own width and moves
                    // its left to the newer, smaller position. For example, columns of 30 and 40
                    // under one title give a single cell 70 wide that starts at the second
                    // column's left.
                    if (!string.IsNullOrEmpty(column.TopTitle))
                    {
                        if (headerTopFake != null && topTitle == column.TopTitle)
                        {
                            headerTopFake.Width += column.Width;
                            double leftOfDetail1 = leftOfDetail;
                            headerTopFake.Left = headerTopFake.Left > leftOfDetail1 ? leftOfDetail1 : headerTopFake.Left;
                        }
                        else
                        {
                            topTitle = column.TopTitle;
                            headerTopFake = this.addText(column.HeaderCellName + "Top", this.ColumnHeader.Name, EReportCellType.Text, column.TopTitle, leftOfDetail, headerLine + 1, column.Width, ETextAnchor.Left, ContentAlignment.TopCenter, true);
                            headerTopFake.Brush = new StiSolidBrush(this.ColumnHeaderColor);
                            headerTopFake.GrowToBottom = true;
                            headerTopFake.GrowToHeight = true;
                            headerTopFake.RightToLeft = true;
                        }
                    }
                    int line = headerLine + column.LineNo + (!string.IsNullOrEmpty(column.TopTitle) ? 1 : 0);
                    headerCell = this.addText(column.HeaderCellName, this.ColumnHeader.Name, EReportCellType.Text, column.Title, leftOfDetail, line, column.Width, ETextAnchor.Left, ContentAlignment.TopCenter, true);
                    headerCell.Brush = new StiSolidBrush(this.ColumnHeaderColor);
                    headerCell.GrowToBottom = true;
                    headerCell.GrowToHeight = true;
                    headerCell.HorAlignment = StiTextHorAlignment.Center;
                    headerCell.VertAlignment = StiVertAlignment.Center;
                    headerCell.RightToLeft = true;
                }
                CTextCell2 detailCell = this.addValue(column.DetailCellName, this.dataBand.Name, column.CellType, column.Value, leftOfDetail, column.LineNo, column.Width, ETextAnchor.Left, column.Alignment, true, true, true, column.DecimalDigits, column.DisplayFormat);
                // A positive DetailHeight fixes the detail cell's height and stops it from
                // growing.
                if(column.DetailHeight > 0)
                {
                    detailCell.CanGrow = false;
                    detailCell.GrowToHeight = false;
                    detailCell.Height = column.DetailHeight;
                }
                // When the next column stacks below this one, this column's header and detail
                // cells are kept from shrinking.
                if (colIndx + 1 < this.Columns.Count && this.Columns[colIndx + 1].LineNo > 1)
                {
                    CTextCell2 headerCell1 = this.GetTextCell(column.HeaderCellName);
                    if (headerCell1 != null)
                    {
                        headerCell1.GrowToBottom = true;
                        headerCell1.CanShrink = false;
                    }
                    detailCell.GrowToBottom = true;
                    detailCell.CanShrink = false;
                }
                else
                    detailCell.GrowToBottom = true;
                if (column.ValueFont != null)
                    detailCell.Font = column.ValueFont;
                else if (this.DetailFont != null)
                    detailCell.Font = this.DetailFont;

                // Tag styling takes precedence over row shading: any tag font or non-default tag
                // colour adds a condition on Item.Taged, which CreateControls registers as bool.
                // The tag font defaults to ValueFont.
                if (column.TagedFont != null || column.TagedForeColor != Color.Black || column.TagedBackColor != Color.White)
                {
                    if (column.TagedFont == null)
                        column.TagedFont = this.ValueFont;
                    StiCondition cnd1 = new StiCondition("{Item.Taged}", column.TagedForeColor, column.TagedBackColor, column.TagedFont, true);
                    detailCell.Conditions.Add(cnd1);
                }
                else if (HasAlternateRowBackColor)
                {
                    // Rows with an even Line number get the alternate background.
                    StiCondition cnd = new StiCondition("{Line % 2 == 0}", Color.Black, AlternateRowBackColor, detailCell.Font ?? this.ValueFont, true);
                    detailCell.Conditions.Add(cnd);
                }
                if (this.HasGroupAgg)
                {
                    for (int groupIndx = 0; groupIndx < this.Groups.Count; groupIndx++)
                    {
                        if (!groupsHasSum[groupIndx])
                        {
                            this.addText("GroupSumTitleGrp" + groupIndx.ToString().Trim(), this.Groups[groupIndx].Footer.Name, EReportCellType.Text, "جمع".Translate(), 0.0, 1, PageWidth, ETextAnchor.Justify, ContentAlignment.MiddleRight, false);
                            groupsHasSum[groupIndx] = true;
                        }
                        string groupSumExp = "";
                        if (column.HasGroupAgg)
                        {
                            if (!CalrenorOther.Empty(column.GroupSumExpression))
                                groupSumExp = column.GroupSumExpression;
                            else
                            {
                                // The default group sum aggregates the column over the data band;
                                // for example, AggType Sum on a column registered as Item_Qty
                                // gives {Sum(dataBand, Item.Item_Qty)}. A GroupSumExpression, when
                                // set, is used instead.
                                string column1 = column.Value;
                                if (!column.Value.Contains("Item."))
                                    column1 = "Item." + column1;
                                groupSumExp = "{" + column.AggType.ToString() + "(dataBand, " + column1 + ")}";
                            }
                            this.addValue(column.GetGroupSumCellName(groupIndx), this.Groups[groupIndx].Footer.Name, column.CellType, groupSumExp, leftOfDetail, column.LineNo, column.Width, ETextAnchor.Left, column.Alignment, true, true, true);
                        }
                        else
                        {
                            // Columns without a group total get an empty bordered cell, so the sum
                            // row keeps the table's grid.
                            if (column.CellType != EReportCellType.Text && !column.Value.ToLower().Contains("linenumber"))
                                groupSumExp = "";
                            this.addText(column.GetGroupSumCellName(groupIndx), this.Groups[groupIndx].Footer.Name, column.CellType, groupSumExp, leftOfDetail, column.LineNo, column.Width, ETextAnchor.Left, ContentAlignment.TopCenter, true).Font = this.ValueFont;
                        }
                    }
                }

                if (this.HasTotalAgg)
                {
                    CTextCell2 TotalCell = null;
                    // The first column also adds the full-width title, which uses a different
                    // translated word when group sums are also shown.
                    if (!totalHasSum)
                    {
                        TotalCell = this.addText("TotalSumTitle", this.reportFooter.Name, EReportCellType.Text, this.HasGroupAgg && this.Groups.Count > 0 ? "جمع كل".Translate() : "جمع".Translate(), 0.0, 1, PageWidth, ETextAnchor.Justify, ContentAlignment.MiddleRight, false);
                        TotalCell.CanShrink = false;
                        totalHasSum = true;
                    }
                    string totalSumExp = "";
                    if (column.HasTotalAgg)
                    {
                        if (column.TotalSumExpression != null && column.TotalSumExpression.Trim() != "")
                            totalSumExp = column.TotalSumExpression;
                        else
                        {
                            // The default total has no band argument; for example, AggType Sum on
                            // Item_Qty gives {Sum(Item.Item_Qty)}.
                            string column1 = column.Value;
                            if (!column.Value.Contains("Item."))
                                column1 = "Item." + column1;
                            totalSumExp = "{" + column.AggType.ToString() + "(" + column1 + ")}";
                        }
                        TotalCell = this.addValue(column.TotalSumCellName, this.reportFooter.Name, column.CellType, totalSumExp, leftOfDetail, column.LineNo, column.Width, ETextAnchor.Left, column.Alignment, true, true, true);
                    }
                    else
                    {
                        // Columns without a total get an empty bordered cell in the same position.
                        if (column.CellType != EReportCellType.Text)
                        {
                            if (!(column.Value?.ToLower().Contains("linenumber") ?? false))
                                totalSumExp = "";
                        }
                        TotalCell = this.addText(column.TotalSumCellName, this.reportFooter.Name, column.CellType, totalSumExp, leftOfDetail, column.LineNo, column.Width, ETextAnchor.Left, ContentAlignment.TopCenter, true);
                        TotalCell.Font = this.ValueFont;
                    }
                    TotalCell.CanShrink = false;
                }


                // Detail cells start with all four border sides from addValue, in the shared
                // BorderColor, and the line flags then take sides away.
                detailCell.Border.Color = BorderColor;
                if (!this.HasHorizontalLines)
                {
                    detailCell.Border.Side -= (int)StiBorderSides.Top;
                    detailCell.Border.Side -= (int)StiBorderSides.Bottom;
                }
                if (!this.HasVerticalLines)
                {
                    detailCell.Border.Side -= (int)StiBorderSides.Left;
                    detailCell.Border.Side -= (int)StiBorderSides.Right;
                    // Without vertical lines, every cell whose name contains this column's header
                    // name keeps only a bottom line and a white fill, and every sum cell keeps
                    // only a top line.
                    foreach (CTextCell2 textCell in this.TextCells)
                    {
                        if (textCell.Name.Contains(column.HeaderCellName))
                        {
                            textCell.Border.Side = StiBorderSides.Bottom;
                            textCell.Border.Color = BorderColor;
                            textCell.Brush = new StiSolidBrush(Color.White);
                        }
                        else if (textCell.Name.Contains("Sum"))
                        {
                            textCell.Border.Side = StiBorderSides.Top;
                            textCell.Border.Color = BorderColor;
                            textCell.Brush = new StiSolidBrush(Color.White);
                        }
                    }
                }
                // Runs after the line flags, so the top and bottom sides come back; column 1, the
                // rightmost, also gets its right side, and the last column gets its left side.
                if (this.HasDetailBorder)
                {
                    detailCell.Border.Side |= StiBorderSides.Bottom | StiBorderSides.Top;
                    detailCell.Border.Color = BorderColor;
                    if (column.No == 1)
                        detailCell.Border.Side |= StiBorderSides.Right;
                    else if (column.No == this.Columns.Count)
                        detailCell.Border.Side |= StiBorderSides.Left;
                }
                // Conditions supplied by the column come after the built-in tag or row-shading
                // condition.
                foreach (StiCondition condition in (CollectionBase)column.Conditions)
                {
                    detailCell.Conditions.Add(condition);
                }
            }


            // The row counter is a report variable. With LinePerPage 20, rows 1 to 20 print, and
            // the 21st row's before-print script sees 20, resets the counter and starts a new
            // page; group headers reset the counter too.
            if (this.LinePerPage > 0)
                this.dataBand.BeforePrintEvent = new StiBeforePrintEvent("if (LinesPerPage >= " + LinePerPage + ") { LinesPerPage = 0; this.Engine.NewPage(); } LinesPerPage++;");
            // Without a column header, the band is collapsed to zero height, but its cells are
            // still created.
            if (!this.HasColumnHeader)
                this.ColumnHeader.Height = 0;
            // The footer is written after the sum rows, so its lines follow them when they share a
            // band.
            this.setReportFooter();
            this.reportFooter.MoveBackward();
            this.RegisterReportValueItem("Taged", typeof(bool));
            // The Item table gets one column per registered value, named by the sanitised name and
            // captioned with the original expression; only bool items keep their type, and all
            // others are typed object.
            this.ds = new DataSet();
            this.ds.DataSetName = "ds";
            DataTable dataTable = new DataTable();
            this.ds.Tables.Add(dataTable);
            dataTable.TableName = "Item";
            foreach (CReportValueItem reportValueItem in this.ReportValueItems)
            {
                DataColumn dataColumn = new DataColumn();
                dataColumn.ColumnName = reportValueItem.Name;
                dataColumn.DataType = reportValueItem.DataType == typeof(bool) ? typeof(bool) : typeof(object);
                dataColumn.Caption = reportValueItem.PrimaryExpression;
                dataTable.Columns.Add(dataColumn);
            }
            // DataBoundItem keeps a reference to the source row or object for each generated row.
            if (!dataTable.Columns.Contains("DataBoundItem"))
            {
                dataTable.Columns.Add("DataBoundItem", typeof(object));
            }
            // From a DataTable, only columns whose names exactly equal a registered name are
            // copied. A source column Price fills a value registered as Price, but not one
            // registered as Item.Price, whose column is Item_Price.
            if (DataSource is DataTable)
            {
                DataTable dataTable1 = (DataTable)DataSource;
                foreach (DataRow dataRow1 in dataTable1.Rows)
                {
                    DataRow dataRow = dataTable.NewRow();
                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                        if (dataTable1.Columns.Contains(dataColumn.ColumnName))
                            dataRow[dataColumn.ColumnName] = dataRow1[dataColumn.ColumnName];

                    }
                    dataRow["DataBoundItem"] = dataRow1;
                    dataTable.Rows.Add(dataRow);
                }
                report.RegData("Item", this.ds);
            }
            else if (DataSource != null)
            {
                // For other sources, each item is read once per column: a caption with a
                // parenthesis is called as a method through GetMethodValue, anything else is read
                // as a property path, and a null result leaves the cell as DBNull.
                foreach (object item in (IEnumerable)DataSource)
                {
                    DataRow record = dataTable.NewRow();
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        object val = null;
                        if (column.Caption.Contains("("))
                            val = this.GetMethodValue(item, column.Caption);
                        else
                            val = CalrenorOther.GetPropertyValue(item, column.Caption);
                        if (val != null)
                        {
                            record[column.ColumnName] = val;
                        }
                    }
                    record["DataBoundItem"] = item;
                    dataTable.Rows.Add(record);
                }
                report.RegData("Item", this.ds);
            }
            // When DataSource is null, no data is registered and only the dictionary is
            // synchronised.
            report.Dictionary.Synchronize();
        }
        /// <summary>
        /// Prepares the report and sends it to direct printing through generateReport.
        /// </summary>
        public StiReport PrintReport(string xPrinterName = null, bool xShowPrintDialog = true)
        {
            return generateReport(true, xPrinterName, xShowPrintDialog);
        }
        /// <summary>
        /// Prepares the report without direct printing, optionally moving the built page into a
        /// given report first.
        /// </summary>
        public StiReport GenerateReport(StiReport xInitReport = null)
        {
            if (xInitReport != null)
            {
                // The layout is built on the constructor's page, in millimetres, so that page and its
                // unit move into the given report.
                xInitReport.Pages[0] = this.page;
                xInitReport.Unit = this.report.Unit;
                this.Report = xInitReport;
            }
            return generateReport(false);
        }
        public StiReport GenerateReport(bool xDirectPrint, string xPrinterName = null, bool xShowPrintDialog = true, bool xShowProgress = true)
        {
            return generateReport(xDirectPrint, xPrinterName, xShowPrintDialog, xShowProgress);
        }

        /// <summary>
        /// Hook that receives the report, the direct-print flag, the printer name and the dialog
        /// flag; generateReport renders the report itself only when the hook exists and returns
        /// false. With no hook, the null result is not false, so the report is returned prepared
        /// but not rendered.
        /// </summary>
        public static Func<StiReport, bool, string, bool, bool> OnGenerateReportDelegate = null;

        /// <summary>
        /// Runs the whole build: bands on the page, generated cells and data, and the
        /// remaining-balance sums when all three indexes are set. Each text cell and picture is
        /// then put on its band, the band grows to fit, cells are re-anchored and shifted by
        /// Alignment, and finally the bands are stacked.
        /// </summary>
        public void Prepare()
        {
            this.addPageBands();
            this.CreateControls();
            if (this.IncRemainColumnIndex != -1 && DecRemainColumnIndex != -1 && RemainColumnIndex != -1)
                this.setRemainColumn();
            // Anchoring uses the table width, or the page width when no line-1 column exists.
            double width = tableWidth;
            if (width == 0)
                width = PageWidth;
            foreach (CTextCell2 textCell in this.TextCells)
            {
                StiContainer itm = this.GetBand(textCell.BandName);
                if (itm == null)
                    throw new Exception("Invalid BandName value : " + textCell.BandName);
                // Any component with the same name already on the band is removed before the cell
                // is added.
                foreach (StiComponent comp in (System.Collections.CollectionBase)itm.Components)
                {
                    if (comp.Name == textCell.Name)
                    {
                        itm.Components.Remove(comp);
                        break;
                    }
                }
                itm.Components.Add(textCell);
                // A band only grows: its height becomes the bottom of its lowest cell when that is
                // lower.
                if (itm.Height < textCell.Top + textCell.Height)
                    this.setHeight(itm, textCell.Top + textCell.Height);
                // The page number, date and form number keep the positions setPageHeader gave
                // them.
                if (textCell.Name == "GroupPageNumber" || textCell.Name == "DateTime" || textCell.Name == "FormNo")
                    continue;
                // CalrenorRight, stored at creation against the full page, re-anchors cells to the
                // table: Right cells keep their distance from the right edge, and Justify cells
                // stretch to it. For example, a cell registered at Left 0 and Width 190 on a page
                // 190 wide has CalrenorRight 0, so with a table 150 wide it becomes 150 wide, and
                // Right alignment then shifts it by 40.
                if (textCell.TextAnchor == ETextAnchor.Right)
                    textCell.Left = width - textCell.CalrenorRight - textCell.Width;
                else if (textCell.TextAnchor == ETextAnchor.Justify)
                    textCell.Width = width - textCell.CalrenorRight - textCell.Left;
                if (this.tableWidth > 0)
                {
                    if (this.Alignment == EAlignment.Right)
                        textCell.Left += PageWidth - this.tableWidth;
                    else if (this.Alignment == EAlignment.Center)
                        textCell.Left += (PageWidth - this.tableWidth) / 2;
                }
                // A cell left with no width is kept from growing.
                if (textCell.Width <= 0)
                    textCell.CanGrow = false;
            }
            // Pictures are placed like cells but are neither re-anchored nor shifted by Alignment.
            foreach (CPicture2 pic in this.Pictures)
            {
                StiContainer itm = this.GetBand(pic.BandName);
                if (itm == null)
                    throw new Exception("Invalid BandName value : " + pic.BandName);
                foreach (StiComponent comp in (System.Collections.CollectionBase)itm.Components)
                {
                    if (comp.Name == pic.Name)
                    {
                        itm.Components.Remove(comp);
                        break;
                    }
                }
                itm.Components.Add(pic);
                if (itm.Height < pic.Top + pic.Height)
                    this.setHeight(itm, pic.Top + pic.Height);
            }
            this.arrangeBands();
        }
        /// <summary>
        /// Prepares the report and lets the print hook run, rendering here only when the hook
        /// returns false, with the culture switched to English for the whole run; the finally block
        /// switches it back even on failure.
        /// </summary>
        private StiReport generateReport(bool xDirectPrint, string xPrinterName = null, bool xShowPrintDialog = true, bool xShowProgress = true)
        {
            try
            {
                try
                {
                    AppConfig.Instance(false).SetCultureToEnTemporary();
                    this.Prepare();
                    if (OnGenerateReportDelegate?.Invoke(report, xDirectPrint, xPrinterName, xShowPrintDialog) == false)
                    {
                        this.report.Render(xShowProgress);
                    }
                    return this.report;
                }
                finally
                {
                    AppConfig.Instance(false).ResetCultureToEnTemporary();
                }
            }
            catch (Exception ex)
            {
                // On failure, an end-of-page footer with more text lines than (page height - 90) /
                // 8.3 replaces the error with a translated message about footer length. For a page
                // 297 high, that limit is about 24.9, so 25 lines trigger it. Any other failure is
                // thrown again.
                CReportFooter reportFooter = CalrenorOther.Empty(ReportName) ? null : CReportFooter.Get(ReportName, FooterName);
                if (reportFooter != null && reportFooter.ReportFooterLocation == EReportFooterLocation.EndOfPage && !CalrenorOther.Empty(reportFooter.Text) && reportFooter.Text.Split('\n').Length > (this.Page.Height - 90) / 8.3)
                    throw new Exception("اشکال در اجراي گزارش. تعداد خطوط در زيرنويس گزارش بيشتر از حد مجاز است".Translate());
                throw ex;
            }
        }
        /// <summary>
        /// Sum of the widths of the line-1 columns after the grow columns are resized; stacked
        /// columns add no width.
        /// </summary>
        private double tableWidth
        {
            get
            {
                setCanGrowWidths();
                double width = 0;
                foreach (CReportColumn2 column in this.Columns)
                {
                    if (column.LineNo == 1)
                        width += column.Width;
                }
                return width;
            }
        }
        /// <summary>
        /// Fixed line-1 columns keep their width, and every column marked CanGrowWidth shares what
        /// remains of the page: a zero width gets an equal share, and a positive width a
        /// proportional share. For example, on a page 190 wide with 100 fixed, grow columns of 10
        /// and 20 become 30 and 60, and a second call leaves them there because they already sum to
        /// the remainder.
        /// </summary>
        private void setCanGrowWidths()
        {
            double fixedWidth = 0;
            int canGrow = 0;
            double canGrowWidth = 0;
            foreach (CReportColumn2 column in this.Columns)
            {
                if (column.LineNo == 1)
                {
                    if (!column.CanGrowWidth)
                        fixedWidth += column.Width;
                    else
                    {
                        canGrow++;
                        canGrowWidth += column.Width;
                    }
                }
            }
            double remWidth = PageWidth - fixedWidth;
            foreach (CReportColumn2 column in this.Columns)
            {
                if (column.CanGrowWidth)
                {
                    if (column.Width <= 0)
                        column.Width = remWidth / canGrow;
                    else
                        column.Width = (column.Width * remWidth) / canGrowWidth;
                }
            }
        }
        /// <summary>
        /// Creates a header and footer band pair named groupHeader and groupFooter with a 1-based
        /// index, registers the group and title expressions, and stores their registered names in
        /// the group. The header resets the LinesPerPage counter and sorts descending. Its
        /// condition takes the Expression of the last item registered: the title's when a title is
        /// given, otherwise the group expression's.
        /// </summary>
        public void AddGroup(string xGroupExpression, string xTitleExpression = null, bool xShowHeader = true, bool xShowFooter = true)
        {
            CReportGroup2 newGroup = new CReportGroup2();
            int index = this.Groups.Count + 1;
            var itm1 = new StiGroupHeaderBand();
            itm1.Name = "groupHeader" + index.ToString().Trim();
            itm1.BeforePrintEvent = new StiBeforePrintEvent("LinesPerPage = 0;");
            itm1.SortDirection = StiGroupSortDirection.Descending;
            newGroup.Header = itm1;
            var itm2 = new StiGroupFooterBand();
            itm2.Name = "groupFooter" + index.ToString().Trim();
            newGroup.Footer = itm2;
            newGroup.GroupExpression = xGroupExpression;
            newGroup.TitleExpression = xTitleExpression;
            newGroup.ShowHeader = xShowHeader;
            newGroup.ShowFooter = xShowFooter;
            this.Groups.Add(newGroup);
            CReportValueItem itm = this.RegisterReportValueItem(xGroupExpression);
            newGroup.GroupExpression = itm.Name;
            if (!CalrenorOther.Empty(xTitleExpression))
            {
                itm = this.RegisterReportValueItem(xTitleExpression);
                newGroup.TitleExpression = itm.Name;
            }
            newGroup.Header.Condition.Value = itm.Expression;
        }
        public int AddColumn(EReportCellType xCellType, string xTopTitle, string xTitle, double xWidth, bool xCanGrowWidth = false, string name = null, ContentAlignment xAlignment = ContentAlignment.TopRight, bool xHasGroupAgg = false, bool xHasTotalAgg = false, EAggType xAggType = EAggType.Sum)
        {
            return this.AddColumn(xCellType, xTopTitle, xTitle, xWidth, xCanGrowWidth, name, xAlignment, xHasGroupAgg, xHasTotalAgg, 1, xAggType);
        }
        /// <summary>
        /// Titles are normalised with CalrenorPersianCharNormalization when not null, and the
        /// column number is the column's 1-based position.
        /// </summary>
        public int AddColumn(EReportCellType xCellType, string xTopTitle, string xTitle, double xWidth, bool xCanGrowWidth, string xValue, ContentAlignment xAlignment, bool xHasGroupAgg, bool xHasTotalAgg, int xLineNo, EAggType xAggType = EAggType.Sum)
        {
            CReportColumn2 column = new CReportColumn2(xCellType, xTopTitle != null ? CalrenorExtensionMethods.CalrenorPersianCharNormalization(xTopTitle, false, false) : null, xTitle != null ? CalrenorExtensionMethods.CalrenorPersianCharNormalization(xTitle, false, false) : null, xWidth, xCanGrowWidth, xValue, xAlignment, xHasGroupAgg, xHasTotalAgg, xLineNo, this.Columns.Count + 1, xAggType);
            return this.AddColumn(column);
        }
        /// <summary>
        /// A column with No 0 takes its 1-based position. Its Value is registered with a type from
        /// getColumnType and then replaced by the registered name, which the detail, sum and
        /// remaining-balance cells use. Returns the column's 0-based index.
        /// </summary>
        public int AddColumn(CReportColumn2 xColumn)
        {
            this.Columns.Add(xColumn);
            if (xColumn.No == 0)
                xColumn.No = this.Columns.Count;
            CReportValueItem itm = this.RegisterReportValueItem(xColumn.Value, this.getColumnType(xColumn.CellType));
            xColumn.Value = itm.Name;
            return this.Columns.Count - 1;
        }
        /// <summary>
        /// Looks bands up case-insensitively. Names starting with groupheader or groupfooter are
        /// matched against the groups first, columnheader and columnfooter resolve through
        /// ColumnHeader and ColumnFooter, and an unknown name gives null.
        /// </summary>
        public StiContainer GetBand(string xBandName)
        {
            xBandName = xBandName.ToLower();
            if (xBandName.StartsWith("groupheader") || xBandName.StartsWith("groupfooter"))
            {
                foreach (var grp in this.Groups)
                {
                    if (grp.Header.Name.ToLower() == xBandName)
                        return grp.Header;
                    else if (grp.Footer.Name.ToLower() == xBandName)
                        return grp.Footer;
                }
            }
            switch (xBandName)
            {
                case "page":
                    return this.page;
                case "pageheader0":
                    return this.pageHeader0;
                case "pageheader":
                    return this.pageHeader;
                case "pagecolumnheader":
                    return this.pageColumnHeader;
                case "reportheader":
                    return this.reportHeader;
                case "columnheader":
                    return this.ColumnHeader;
                case "databand":
                    return this.dataBand;
                case "reportfooter":
                    return this.reportFooter;
                case "pagefooter":
                    return this.pageFooter;
                case "columnfooter":
                    return this.ColumnFooter;
                case "textfooter":
                    return this.textFooter;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Adds each text on the next line, advancing xLineNo through the ref so the caller can
        /// continue below; blank texts are skipped by default and use no line. For example,
        /// starting at 2 with a, a blank and b puts a on 3 and b on 4 and leaves xLineNo at 4. Null
        /// or empty input returns null and leaves the line unchanged.
        /// </summary>
        public List<CTextCell2> AddText(string xBandName, EReportCellType xReportCellType, string[] xTexts, double xLeft, ref int xLineNo, double xWidth, ETextAnchor xTextAnchor = ETextAnchor.Left, ContentAlignment xTextAlign = ContentAlignment.MiddleRight, bool xHasBorder = false, bool exclueBlankText = true)
        {
            if (xTexts == null || xTexts.Length == 0)
                return null;
            List<CTextCell2> lst = new List<CTextCell2>();
            foreach (string txt in xTexts)
            {
                if (!exclueBlankText || !CalrenorOther.Empty(txt))
                    lst.Add(this.AddText(xBandName, xReportCellType, txt, xLeft, ++xLineNo, xWidth, xTextAnchor, xTextAlign, xHasBorder));
            }
            return lst;
        }
        /// <summary>
        /// Public text cells get an automatic name and do not shrink.
        /// </summary>
        public CTextCell2 AddText(string xBandName, EReportCellType xReportCellType, string xText, double xLeft, int xLineNo, double xWidth, ETextAnchor xTextAnchor = ETextAnchor.Left, ContentAlignment xTextAlign = ContentAlignment.MiddleRight, bool xHasBorder = false)
        {
            var cellColl = this.addText("", xBandName, xReportCellType, xText, xLeft, xLineNo, xWidth, xTextAnchor, xTextAlign, xHasBorder);
            cellColl.CanShrink = false;
            return cellColl;
        }
        public CTextCell2 AddText(string xBandName, EReportCellType xReportCellType, string xText, double xWidth, ETextAnchor xTextAnchor, ContentAlignment xTextAlign, bool xHasBorder, double xLeft, double xTop)
        {
            int xLineNo = 0;
            var cellColl = this.addText("", xBandName, xReportCellType, xText, xLeft, xLineNo, xWidth, xTextAnchor, xTextAlign, xHasBorder);
            cellColl.CanShrink = false;
            cellColl.Top = xTop;
            return cellColl;
        }

        /// <summary>
        /// Static text is normalised, uses TextFont and is always treated as an expression.
        /// </summary>
        private CTextCell2 addText(string xName, string xBandName, EReportCellType xReportCellType, string xText, double xLeft, int xLineNo, double xWidth, ETextAnchor xTextAnchor, ContentAlignment xTextAlign, bool xHasBorder)
        {
            return this.registerTextCell(xName, xBandName, xReportCellType, xText != null ? CalrenorExtensionMethods.CalrenorPersianCharNormalization(xText, false, false) : null, "", xLeft, xLineNo, xWidth, xTextAnchor, xTextAlign, this.TextFont, xHasBorder, true, true);
        }
        /// <summary>
        /// Public value cells get an automatic name and do not shrink; isExpression false prints
        /// the value as a literal string.
        /// </summary>
        public CTextCell2 AddValue(string xBandName, EReportCellType xReportCellType, string xValue, double xLeft, int xLineNo, double xWidth, ETextAnchor xTextAnchor = ETextAnchor.Left, ContentAlignment xTextAlign = ContentAlignment.MiddleRight, bool xHasBorder = false, bool isExpression = true)
        {
            var cellColl = this.addValue("", xBandName, xReportCellType, xValue, xLeft, xLineNo, xWidth, xTextAnchor, xTextAlign, xHasBorder, isExpression);
            cellColl.CanShrink = false;
            return cellColl;
        }
        /// <summary>
        /// The inventory reports' form, with the text aligned as the other forms' default.
        /// </summary>
        public CTextCell2 AddValue(string xBandName, EReportCellType xReportCellType, string xValue, double xLeft, int xLineNo, double xWidth, ETextAnchor xTextAnchor, bool xHasBorder, bool isExpression = true)
            => AddValue(xBandName, xReportCellType, xValue, xLeft, xLineNo, xWidth, xTextAnchor, ContentAlignment.MiddleRight, xHasBorder, isExpression);

        /// <summary>
        /// Absolute-top form of AddValue; with xIgnoreAddValueItem, the value goes through
        /// GetExpression directly and no data column is registered for it.
        /// </summary>
        public CTextCell2 AddValue(string xBandName, EReportCellType xReportCellType, string xValue, double xWidth, ETextAnchor xTextAnchor, ContentAlignment xTextAlign, bool xHasBorder, double xLeft, double xTop, bool isExpression = true, bool xIgnoreAddValueItem = false)
        {
            int xLineNo = 0;
            var cellColl = this.addValue("", xBandName, xReportCellType, xValue, xLeft, xLineNo, xWidth, xTextAnchor, xTextAlign, xHasBorder, isExpression, xIgnoreAddValueItem);
            cellColl.CanShrink = false;
            cellColl.Top = xTop;
            return cellColl;
        }
        /// <summary>
        /// Value cells use ValueFont and pass optional decimal digits and a display format down to
        /// registerTextCell.
        /// </summary>
        private CTextCell2 addValue(string xName, string xBandName, EReportCellType xReportCellType, string xValue, double xLeft, int xLineNo, double xWidth, ETextAnchor xTextAnchor, ContentAlignment xTextAlign, bool xHasBorder, bool isExpression, bool xIgnoreAddValueItem = false, int xDecimalDigits = 0, string xDisplayFormat = null)
        {
            return this.registerTextCell(xName, xBandName, xReportCellType, "", xValue, xLeft, xLineNo, xWidth, xTextAnchor, xTextAlign, this.ValueFont, xHasBorder, isExpression, xIgnoreAddValueItem, xDecimalDigits, xDisplayFormat);
        }

        /// <summary>
        /// The image's own pixel size is the starting size, scaled down to ArmSize unless
        /// imageActualSize is set.
        /// </summary>
        public CPicture2 AddPicture(Image xImage, string xBandName, double xX, double xY, bool imageActualSize = false)
        {
            return this.addPicture(xImage, null, xBandName, xX, xY, xImage.Width, xImage.Height, imageActualSize);
        }
        /// <summary>
        /// Binds a picture to a data column; the size is taken as given, in pixels, because only
        /// images already in memory are scaled.
        /// </summary>
        public CPicture2 AddPicture(string xDataColumn, string xBandName, double xX, double xY, int xWidth, int xHeight, bool imageActualSize = false)
        {
            return this.addPicture(null, xDataColumn, xBandName, xX, xY, xWidth, xHeight, imageActualSize);
        }
        /// <summary>
        /// Positions are in millimetres, and sizes are in pixels converted to millimetres. A wide
        /// image is limited to the ArmSize width with its height scaled to match, and any other
        /// image to the ArmSize height. For example, a 400 by 200 image becomes 120 by 60 pixels,
        /// about 31.75 by 15.88 mm. With imageActualSize, the size is kept and stretching is turned
        /// off.
        /// </summary>
        private CPicture2 addPicture(Image xImage, string xDataColumn, string xBandName, double xX, double xY, int xWidth, int xHeight, bool imageActualSize = false)
        {
            CPicture2 picture = new CPicture2();
            if (!CalrenorOther.Empty(xDataColumn))
                picture.DataColumn = xDataColumn;
            else
                picture.Image = xImage;
            picture.Name = "pic" + this.Pictures.Count.ToString().Trim();
            picture.Stretch = true;
            int w = xWidth;
            int h = xHeight;
            if (picture.Image != null)
            {
                if (!imageActualSize)
                {
                    if (w > h)
                    {
                        w = Math.Min(this.ArmSize.Width, w);
                        h = (int)Math.Round(h * ((float)w / (float)picture.Image.Width));
                    }
                    else
                    {
                        h = Math.Min(this.ArmSize.Height, h);
                        w = (int)Math.Round(w * ((float)h / (float)picture.Image.Height));
                    }
                }
                else
                    picture.Stretch = false;
            }
            picture.Left = xX;
            picture.Top = xY;
            picture.Width = CReport2.PixelToMilimeter(w);
            picture.Height = CReport2.PixelToMilimeter(h);
            // Stores the band's own name as GetBand returns it; an unknown band name gives null
            // there, and this line then throws.
            picture.BandName = this.GetBand(xBandName).Name;
            Pictures.Add(picture);
            return picture;
        }

        /// <summary>
        /// Creates or reuses the cell named xName and sets its text or value, position, alignment,
        /// font, number format and border. Line numbers outside 0 to 100 throw.
        /// </summary>
        private CTextCell2 registerTextCell(string xName, string xBandName, EReportCellType xReportCellType, string xText, string xValue, double xLeft, int xLineNo, double xWidth, ETextAnchor xTextAnchor, ContentAlignment xTextAlign, Font xFont, bool xHasBorder, bool valueIsExpression, bool xIgnoreAddValueItem,int xDecimalDigits=0,string xDisplayFormat=null)
        {
            if (xLineNo < 0 || xLineNo > 100)
                throw new Exception("Invalid xLineNo value : " + xLineNo.ToString());
            CTextCell2 textCell = new CTextCell2();
            // A number given as text for a non-text cell is wrapped in braces, so the engine
            // evaluates it.
            if (!CalrenorOther.Empty(xText) && CalrenorString.IsNumber(xText) && xReportCellType != EReportCellType.Text)
                xText = "{" + xText + "}";
            if (xText == null)
                xText = "";
            if (xValue == null)
                xValue = "";
            // Only text cells whose alignment shares a bit with the fixed mask are treated as
            // right-to-left.
            bool rightToLeft = xReportCellType == EReportCellType.Text && ((int)xTextAlign & 1638) > 0;
            if (string.IsNullOrEmpty(xName))
            {
                textCell.Name = "tbx" + this.TextCells.Count.ToString().Trim();
            }
            else
            {
                textCell.Name = xName;
                // An existing cell with the same name is reused and reconfigured instead of a new
                // one being made.
                foreach (CTextCell2 tb in TextCells)
                {
                    if (tb.Name == xName)
                    {
                        textCell = tb;
                        break;
                    }
                }
            }
            // Right-to-left text that contains a slash is wrapped in a Persian() expression by
            // addPersianTag.
            if (!CalrenorOther.Empty(xText) && rightToLeft && xText.Contains("/"))
                xText = this.addPersianTag(xText);
            textCell.CanGrow = textCell.CanShrink = true;
            // Text cells wrap; other cells stay on one line and, unless IgnoreShrinkFont is set,
            // shrink their font to fit.
            if (xReportCellType == EReportCellType.Text)
                textCell.WordWrap = true;
            else
            {
                textCell.WordWrap = false;
                if (!IgnoreShrinkFont)
                    textCell.ShrinkFontToFit = true;
            }
            textCell.TextQuality = StiTextQuality.Wysiwyg;
            textCell.Text = xText;
            textCell.ValueIsExpression = valueIsExpression;
            // A value is registered and printed through its expression, or as a quoted literal
            // when it is not an expression; with xIgnoreAddValueItem, it is passed through
            // GetExpression without registering a data column.
            if (xValue != "")
            {
                if (xIgnoreAddValueItem)
                    textCell.Text.Value = valueIsExpression ? GetExpression(xValue) : xValue;
                else
                {
                    CReportValueItem itm = this.RegisterReportValueItem(xValue);
                    textCell.Text.Value = valueIsExpression ? itm.Expression : "{\"" + xValue + "\"}";
                }
            }
            textCell.Width = xWidth;
            textCell.Height = this.DefaultCellHeight;
            textCell.Left = xLeft;
            textCell.Top = (double)(xLineNo - 1) * textCell.Height;
            // Right-to-left cells swap left and right alignments, and centred ones stay as they
            // are.
            if (rightToLeft)
                switch (xTextAlign)
                {
                    case ContentAlignment.BottomLeft:
                        xTextAlign = ContentAlignment.BottomRight;
                        break;
                    case ContentAlignment.BottomRight:
                        xTextAlign = ContentAlignment.BottomLeft;
                        break;
                    case ContentAlignment.MiddleLeft:
                        xTextAlign = ContentAlignment.MiddleRight;
                        break;
                    case ContentAlignment.MiddleRight:
                        xTextAlign = ContentAlignment.MiddleLeft;
                        break;
                    case ContentAlignment.TopLeft:
                        xTextAlign = ContentAlignment.TopRight;
                        break;
                    case ContentAlignment.TopRight:
                        xTextAlign = ContentAlignment.TopLeft;
                        break;
                }
            textCell.RightToLeft = rightToLeft;
            switch (xTextAlign)
            {
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    textCell.VertAlignment = StiVertAlignment.Bottom;
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    textCell.VertAlignment = StiVertAlignment.Center;
                    break;
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    textCell.VertAlignment = StiVertAlignment.Top;
                    break;
            }
            switch (xTextAlign)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    textCell.HorAlignment = StiTextHorAlignment.Center;
                    break;
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    textCell.HorAlignment = StiTextHorAlignment.Left;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    textCell.HorAlignment = StiTextHorAlignment.Right;
                    break;
            }
            if (xFont != null)
                textCell.Font = xFont;


            // A cell's digits come from the argument, then from the instance's DecimalDigits;
            // otherwise the cell's own default is kept.
            if (xDecimalDigits > 0)
                textCell.DecimalDigits = xDecimalDigits;
            else if (this.DecimalDigits > 0)
                textCell.DecimalDigits = this.DecimalDigits;


            if (!CalrenorOther.Empty(xDisplayFormat))
                textCell.DisplayFormat = xDisplayFormat;
            // Format precedence is a display format first, then a fixed pattern for Decimal cells,
            // then a number format for other non-text cells. The NotZero kinds hide zeros, and
            // under a Persian culture the number format uses its own group and decimal separators
            // and the cell's digits.
            if (!CalrenorOther.Empty(textCell.DisplayFormat))
            {
                StiCustomFormatService itm = new StiCustomFormatService();
                itm.StringFormat = textCell.DisplayFormat;
                textCell.TextFormat = itm;
            }
            else if (xReportCellType == EReportCellType.Decimal)
            {
                StiCustomFormatService itm = new StiCustomFormatService();
                itm.StringFormat = "#,#.##;-#,#.##;0";
                textCell.TextFormat = itm;
            }
            else if (xReportCellType != EReportCellType.Text)
            {
                textCell.HideZeros = xReportCellType == EReportCellType.CurrencyNotZero || xReportCellType == EReportCellType.NumberNotZero;
                StiNumberFormatService itm = new StiNumberFormatService();
                if (AppConfig.Instance(false).CultureIsFa)
                {
                    itm.GroupSeparator = "،";
                    itm.DecimalSeparator = "/";
                    itm.UseLocalSetting = false;
                    itm.DecimalDigits = textCell.DecimalDigits;
                }
                // Currency groups thousands, Number does not, and NumberNotZero also shows null as
                // empty text.
                switch (xReportCellType)
                {
                    case EReportCellType.Currency:
                    case EReportCellType.CurrencyNotZero:
                        itm.UseGroupSeparator = true;
                        itm.NegativePattern = 0;
                        break;
                    case EReportCellType.Number:
                        itm.UseGroupSeparator = false;
                        break;
                    case EReportCellType.NumberNotZero:
                        itm.UseGroupSeparator = false;
                        itm.NegativePattern = 1;
                        itm.NullDisplay = "";
                        break;
                }
                textCell.TextFormat = itm;
            }
            // A bordered cell gets all four sides at width 1 in the shared BorderColor.
            if (xHasBorder)
            {
                StiBorder itm = new StiBorder(StiBorderSides.All, CReport2.BorderColor, 1.0, StiPenStyle.Solid);
                textCell.Border = itm;
            }
            // The distance from the cell's right edge to the page's right edge is stored so
            // Prepare can re-anchor Right and Justify cells once the real table width is known.
            // For example, a page 190 wide with a cell at Left 20 and Width 50 gives CalrenorRight 120.
            textCell.CalrenorRight = PageWidth - xLeft - xWidth;
            textCell.LineNo = xLineNo;
            textCell.TextAnchor = xTextAnchor;
            // Stores the band's own name, so later case-insensitive lookups match it; an unknown
            // band name throws here.
            textCell.BandName = this.GetBand(xBandName).Name;
            TextCells.Add(textCell);
            return textCell;
        }

        /// <summary>
        /// Wraps literal text in a call to Persian() inside a report expression, placing the text
        /// between quotes as it is.
        /// </summary>
        private String addPersianTag(String xSt)
        {
            return "{Persian((string)\"" + xSt + "\")}";
        }

        /// <summary>
        /// Turns a value into the text a cell prints, with the checks tried in order. Empty gives
        /// empty, and text with a brace is kept. Text containing linenumber gives {Line}, and text
        /// with Item. is wrapped in braces. Data band or group band references, quotes, and numbers
        /// are kept, including text that is a number once colons, spaces and underscores are
        /// removed, such as 12:30. Anything else becomes {Item.value}; for example, Item_Qty gives
        /// {Item.Item_Qty}.
        /// </summary>
        public string GetExpression(string xValue)
        {
            string s = "";
            if (CalrenorOther.Empty(xValue))
                return s;
            if (xValue.Contains("{"))
                s = xValue;
            else if (xValue.ToLower().Contains("linenumber"))
                s = "{Line}";
            else if (xValue.Contains("Item."))
                s = "{" + xValue.Trim() + "}";
            else if (xValue.ToLower().Contains("databand") || xValue.ToLower().Contains("groupband") || xValue.Contains("\""))
                s = xValue;
            else if (CalrenorString.IsNumber(xValue))
                s = xValue;
            else if (CalrenorString.IsNumber(xValue.Replace(":", "").Replace(" ", "").Replace("_", "")))
                s = xValue;
            else
                s = "{Item." + xValue.Trim() + "}";
            return s;
        }
        protected void setHeight(StiContainer xBand, double xHeight)
        {
            xBand.Height = xHeight;
        }
        protected void setLocation(StiContainer xBand, double xLeft, double xTop)
        {
            xBand.Left = xLeft;
            xBand.Top = xTop;
        }
        /// <summary>
        /// The innermost group's header when groups exist, otherwise pageColumnHeader; in grouped
        /// reports, column headers and the innermost group's title share this band.
        /// </summary>
        public StiBand ColumnHeader
        {
            get
            {
                if (Groups.Count > 0)
                    return Groups[this.Groups.Count - 1].Header;
                else
                    return pageColumnHeader;
            }
        }
        /// <summary>
        /// The innermost group's footer when groups exist, otherwise columnFooter.
        /// </summary>
        public StiBand ColumnFooter
        {
            get
            {
                if (Groups.Count > 0)
                    return Groups[Groups.Count - 1].Footer;
                else
                    return columnFooter;
            }
        }

        /// <summary>
        /// Returns the cell with this exact name, or creates an empty one tied to the parent band's
        /// name and adds it to TextCells so that Prepare places it.
        /// </summary>
        public CTextCell2 getChildTextCell(StiContainer xParent, string xTextCellName)
        {
            CTextCell2 resControl = null;
            foreach (CTextCell2 tmpControl in TextCells)
            {
                if (tmpControl.Name == xTextCellName)
                {
                    resControl = tmpControl;
                    break;
                }
            }
            if (resControl == null)
            {
                resControl = new CTextCell2();
                resControl.Name = xTextCellName;
                resControl.BandName = xParent.Name;
                TextCells.Add(resControl);
            }
            return resControl;
        }
        /// <summary>
        /// The group chosen by PagingGroupIndex, or null when the index is out of range, including
        /// -1.
        /// </summary>
        private CReportGroup2 pagingGroup
        {
            get
            {
                if (PagingGroupIndex < 0 || PagingGroupIndex >= Groups.Count)
                    return null;
                else
                    return Groups[PagingGroupIndex];
            }
        }
        /// <summary>
        /// Counts leaf components: a nested container is counted by its contents rather than as one
        /// component.
        /// </summary>
        private static int getControlsCount(StiContainer xParent)
        {
            int cnt = 0;
            foreach (StiComponent comp in (System.Collections.CollectionBase)xParent.Components)
            {
                cnt += comp is StiContainer ? CReport2.getControlsCount((StiContainer)comp) : 1;
            }
            return cnt;
        }
        /// <summary>
        /// Highest line number used by cells on the band, with names compared case-insensitively,
        /// or 0 when the band has none; callers add 1 to get the next free line.
        /// </summary>
        private int getBandLines(string xBandName)
        {
            int li = 0;
            foreach (CTextCell2 txt in TextCells)
            {
                if (txt.BandName.ToLower() == xBandName.ToLower())
                    li = li < txt.LineNo ? txt.LineNo : li;
            }
            return li;
        }
        /// <summary>
        /// The fanfold choice sets custom paper with a fixed width and height; every other value is
        /// cast straight to PaperKind, so EPaperKind2 values must share PaperKind's numbers.
        /// </summary>
        public void SetPaper(EPaperKind2 xPaperKind)
        {
            if (xPaperKind == EPaperKind2.UsStdFanfold)
            {
                this.PaperKind = PaperKind.Custom;
                page.PageWidth = 37.75;
                page.PageHeight = 27.940000534057617;
            }
            else
                this.PaperKind = (PaperKind)xPaperKind;
        }

        /// <summary>
        /// Replaces the total cell and each group sum cell of the remaining column with the sum of
        /// the increase column minus the decrease column, both cast to double. For example, Item_In
        /// and Item_Out give {Sum((double)Item.Item_In - (double)Item.Item_Out)} in the total, and
        /// the same with dataBand in the group footers. Cells that do not exist are skipped.
        /// </summary>
        private void setRemainColumn()
        {
            string incValue = Columns[IncRemainColumnIndex].Value;
            if (!incValue.Trim().Contains("Item."))
                incValue = "Item." + incValue;
            string decValue = Columns[DecRemainColumnIndex].Value;
            if (!decValue.Trim().Contains("Item."))
                decValue = "Item." + decValue;
            string sumExpr = "{Sum((double)" + incValue + " - (double)" + decValue + ")}";
            CTextCell2 remainCell = this[Columns[RemainColumnIndex].TotalSumCellName];
            if (remainCell != null)
                remainCell.Text.Value = sumExpr;
            for (int groupIndx = 0; groupIndx < Groups.Count; groupIndx++)
            {
                sumExpr = "{Sum(dataBand, (double)" + incValue + " - (double)" + decValue + ")}";
                remainCell = this[Columns[RemainColumnIndex].GetGroupSumCellName(groupIndx)];
                if (remainCell != null)
                    remainCell.Text.Value = sumExpr;
            }
        }

        /// <summary>
        /// The three indexes are column positions; all three must be set for Prepare to call
        /// setRemainColumn, and init sets them to -1.
        /// </summary>
        public int IncRemainColumnIndex { get; set; }

        public int DecRemainColumnIndex { get; set; }

        public int RemainColumnIndex { get; set; }

        /// <summary>
        /// Case-insensitive, trimmed lookup by name; returns null when no cell matches.
        /// </summary>
        public CTextCell2 GetTextCell(string xName)
        {
            foreach (CTextCell2 itm in TextCells)
            {
                if (itm.Name.ToLower().Trim() == xName.ToLower().Trim())
                    return itm;
            }
            return null;
        }
        /// <summary>
        /// Builds an array for spreadsheet export from the Item table: row 0 holds the headers,
        /// column 0 holds row numbers starting at 1, and the LineNumber, Taged and DataBoundItem
        /// columns are left out. Each header is the matching column's Title, or else the data
        /// column's caption. It needs the DataSet that Prepare builds.
        /// </summary>
        public object[,] GetExcelData()
        {
            DataTable Tab = ds.Tables[0];
            var R = Tab.Rows.Count;
            int J = 1;
            int? lineNoCol = null;
            foreach (var dtColumn in Tab.Columns)
            {
                if (((DataColumn)dtColumn).ColumnName == "LineNumber")
                    lineNoCol = Tab.Columns.IndexOf((DataColumn)dtColumn);
                else if (((DataColumn)dtColumn).ColumnName != "Taged" && ((DataColumn)dtColumn).ColumnName != "DataBoundItem")
                    J++;
            }
            object[,] arr = new object[R + 1, J + 1];
            for (var i = 0; i < R + 0; i++)
            {
                arr[i + 1, 0] = i + 1;
            }
            arr[0, 0] = "رديف".Translate();
            int j = 0;
            foreach (DataColumn dtColumn in Tab.Columns)
            {
                if (dtColumn.ColumnName != "LineNumber" && dtColumn.ColumnName != "Taged" && dtColumn.ColumnName != "DataBoundItem")
                {
                    arr[0, j + 1] = dtColumn.Caption;
                    foreach (var col in Columns)
                    {
                        if (col.Value == dtColumn.ColumnName)
                        {
                            arr[0, j + 1] = col.Title;
                            break;
                        }
                    }
                    // i1 moves the read index past the LineNumber column when that column lies at
                    // or before the current one.
                    int i1 = (lineNoCol != null && lineNoCol <= Tab.Columns.IndexOf(dtColumn)) ? 1 : 0;
                    for (var i = 0; i < Tab.Rows.Count; i++)
                    {
                        var cellVal = Tab.Rows[i][j + i1];
                        // String-typed values are written as a formula holding a quoted string,
                        // and all other values as they are.
                        arr[i + 1, j + 1] = dtColumn.DataType == typeof(string) ? "=\"" + cellVal + "\"" : cellVal;
                    }
                    j++;
                }
            }
            return arr;
        }
        /// <summary>
        /// بر حسب ميلي متر
        /// </summary>
        public void SetCustomPaperSize(double xWidth, double xHeight)
        {
            // Switches the page to custom paper and custom paper sources before setting the height
            // and width.
            this.PaperKind = PaperKind.Custom;
            this.Page.PaperSourceFirstPage = PaperSourceKind.Custom;
            this.page.PaperSourceOtherPages = PaperSourceKind.Custom;
            this.page.PageHeight = xHeight;
            this.page.PageWidth = xWidth;
        }

        /// <summary>
        /// Static default copied into DecimalDigits of each new instance; changing it later does
        /// not affect existing instances.
        /// </summary>
        public static int Decimal_Digits { get; set; } = 0;

        public static int CurrencyDecimal_Digits { get; set; } = 0;

        /// <summary>
        /// Static default copied into QtyDecimalDigits of each new instance.
        /// </summary>
        public static int QtyDecimal_Digits { get; set; } = 0;

        /// <summary>
        /// Shared by all instances and read whenever cell borders are built; SetBorderColor changes
        /// it.
        /// </summary>
        public static Color BorderColor { get; set; } = Color.DarkGray;
        /// <summary>
        /// Drops the data source and disposes the report; the instance cannot be used afterwards,
        /// because report is then null.
        /// </summary>
        public void Dispose()
        {
            DataSource = null;
            report.Dispose();
            report = null;
        }
    }
}
