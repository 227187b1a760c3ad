/*
 * Builds `CReport2` layouts for four wage reports: a per-employee wage slip, a one-item listing
 * over employees, a per-document comparison of one item, and a per-document monthly total of
 * items. Each method creates a `CReport2`, sets paper, fonts and title, places header cells and
 * bound columns by page-width coordinates, then assigns the rows as `DataSource` and returns the
 * report for the caller to render. Layout choices come from shared settings on `Instance()`, such
 * as the wage slip title mode, the print flags and `CurrentWageCycle`. In the two comparison
 * reports, page size and orientation grow with the number of selected wage documents.
 */
using Solvorio.Common;
using Solvorio.Person;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Solvorio.Resource;

namespace Solvorio.Human
{
    public partial class CHumanMgr
    {
        #region Rpt

        /// <summary>
        /// Lays out one wage slip per `GroupNo` group. Header rows are stacked by `lineCounter`,
        /// and each label/value pair is placed right to left, with x measured from the left edge of
        /// the page.
        /// </summary>
        public CReport2 RptFish(bool xIsA4, IList<CRptWageFish> xData)
        {
            // An empty or null list throws instead of giving an empty report, so callers must
            // catch this.
            if (xData == null || xData.Count == 0)
                throw new Exception("موردي يافت نشد".Translate());

            var rpt = new CReport2("RptWageFish");
            rpt.SetHeaderFont(FontSize.Default - 1);
            rpt.SetBodyFont(FontSize.Default - 2);
            rpt.Alignment = EAlignment.Right;

            rpt.ReportTitle = "فيش حقوق".Translate();
            rpt.HasReportTitle = false;
            rpt.DefaultCellHeight = 6;

            if (xIsA4)
            {
                rpt.PaperKind = PaperKind.A4;
                rpt.Orientation = StiPageOrientation.Portrait;
            }
            else
            {
                rpt.PaperKind = PaperKind.A5;
                rpt.Orientation = StiPageOrientation.Landscape;
            }

            rpt.HasDateTime = false;
            rpt.HasPageNumber = false;
            rpt.IgnoreShrinkFont = true;

            rpt.AddGroup("GroupNo", "", true, true);
            rpt.PagingGroupIndex = 0;

            // Reserves space at the right edge for the logo. Without a logo it stays 0, and the
            // right-hand labels move flush to the edge; with one, the employee number label starts
            // at `PageWidth - 20 - 18`.
            var picAreaWidth = (float)0;
            var logo = Attachment.GetImage("OwnerLogo");
            if (logo != null)
            {
                picAreaWidth = 20;
                var pic = rpt.AddPicture(logo, "groupHeader1", rpt.PageWidth - picAreaWidth, -2, false);
                pic.Height = picAreaWidth;
                pic.Width = picAreaWidth;
            }

            var lineCounter = 0;

            // `Enum.Parse` throws if the stored setting is null or is not a member name of
            // `EWageFishTitle`.
            var wageFishTitle = (EWageFishTitle)Enum.Parse(typeof(EWageFishTitle), Instance().WageFishTitle);
            rpt.HasOwnerName = wageFishTitle == EWageFishTitle.OwnerName;

            // Only the `WorkShopName` mode adds a centered header row. It pushes every later
            // header row down by one.
            if (wageFishTitle == EWageFishTitle.WorkShopName)
            {
                lineCounter++;
                rpt.AddValue("groupHeader1", EReportCellType.Column, "WorkShopName", 0, lineCounter, rpt.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter, false, true).Font = rpt.HeaderFont;
            }

            lineCounter++;
            // First row: employee number at the right, date at the middle, account number at the
            // left. Each value sits directly left of its label, for example the 22-wide value at
            // `PageWidth - picAreaWidth - 18 - 22`.
            rpt.AddText("groupHeader1", EReportCellType.Column, "كد پرسنلي :".Translate(), rpt.PageWidth - picAreaWidth - 18, lineCounter, 18, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            rpt.AddValue("groupHeader1", EReportCellType.Column, "EmployeeNo", rpt.PageWidth - picAreaWidth - 18 - 22, lineCounter, 22, ETextAnchor.Left, ContentAlignment.MiddleRight, false, true);
            rpt.AddText("groupHeader1", EReportCellType.Column, "ماه حقوقي:".Translate(), rpt.PageWidth / 2, lineCounter, 16, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            rpt.AddValue("groupHeader1", EReportCellType.Column, "Date", rpt.PageWidth / 2 - 50, lineCounter, 50, ETextAnchor.Left, ContentAlignment.MiddleRight, false, true);
            rpt.AddText("groupHeader1", EReportCellType.Column, "شماره حساب :".Translate(), 33, lineCounter, 20, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            rpt.AddValue("groupHeader1", EReportCellType.Column, "AccountNo", 0, lineCounter, 33, ETextAnchor.Left, ContentAlignment.MiddleRight, false, true);

            lineCounter++;
            rpt.AddText("groupHeader1", EReportCellType.Column, "نام و نام خانوادگي :".Translate(), rpt.PageWidth - picAreaWidth - 30, lineCounter, 30, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            rpt.AddValue("groupHeader1", EReportCellType.Column, "EmployeeName", rpt.PageWidth - picAreaWidth - 80, lineCounter, 50, ETextAnchor.Left, ContentAlignment.MiddleRight, false, true).Font = rpt.TextFont;
            // The place is printed only when places are in use and the slip flag is also set.
            if (Instance().UsePlace && Instance().PrintPlaceInFish)
            {
                rpt.AddText("groupHeader1", EReportCellType.Column, "محل:".Translate(), rpt.PageWidth / 2, lineCounter, 16, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
                rpt.AddValue("groupHeader1", EReportCellType.Column, "PlaceName", rpt.PageWidth / 2 - 65, lineCounter, 70, ETextAnchor.Left, ContentAlignment.MiddleRight, false, true);
            }
            rpt.AddText("groupHeader1", EReportCellType.Column, "شماره بيمه :".Translate(), 35, lineCounter, 18, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
            rpt.AddValue("groupHeader1", EReportCellType.Column, "InsureNo", 0, lineCounter, 35, ETextAnchor.Left, ContentAlignment.MiddleRight, false, true);

            // The third row is opened only if the title or the comments are printed, and both
            // share that row.
            if (Instance().PrintEmpTitleInFish || Instance().PrintCommentsInFish)
                lineCounter++;
            if (Instance().PrintEmpTitleInFish)
            {
                rpt.AddText("groupHeader1", EReportCellType.Column, "سمت :".Translate(), 35, lineCounter, 18, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
                rpt.AddValue("groupHeader1", EReportCellType.Column, "Title", 0, lineCounter, 35, ETextAnchor.Left, ContentAlignment.MiddleRight, false, true);
            }
            if (Instance().PrintCommentsInFish)
            {
                rpt.AddText("groupHeader1", EReportCellType.Column, "توضيحات :".Translate(), rpt.PageWidth - 16 - picAreaWidth, lineCounter, 16, ETextAnchor.Left, ContentAlignment.MiddleRight, false);
                // The comments value stretches from x 43 up to the comments label. With
                // `PageWidth` 190 and no logo, the width is 190-18-25-16 = 131, so it ends at 174,
                // where the 16-wide label begins.
                rpt.AddValue("groupHeader1", EReportCellType.Column, "Comments", 43, lineCounter, rpt.PageWidth - picAreaWidth - 18 - 25 - 16, ETextAnchor.Left, ContentAlignment.MiddleRight, false, true);
            }

            // Six body columns in three Text/Value pairs, bound to the `Incomes`, `Outcomes` and
            // `Other` members of each row.
            rpt.AddColumn(EReportCellType.Column, "", "حقوق و مزايا".Translate(), 30, true, "Incomes.Text", ContentAlignment.TopRight);
            rpt.AddColumn(EReportCellType.DeltaColumn, "", "مبلغ".Translate(), 23, false, "Incomes.Value", ContentAlignment.TopRight);
            rpt.AddColumn(EReportCellType.Column, "", "كسورات".Translate(), 30, true, "Outcomes.Text", ContentAlignment.TopRight);
            rpt.AddColumn(EReportCellType.DeltaColumn, "", "مبلغ".Translate(), 23, false, "Outcomes.Value", ContentAlignment.TopRight);
            rpt.AddColumn(EReportCellType.Column, "", "ساير اطلاعات".Translate(), 30, true, "Other.Text", ContentAlignment.TopRight);
            rpt.AddColumn(EReportCellType.Column, "", "", 23, false, "Other.Value", ContentAlignment.TopRight);

            // Footer rows restart at 1. The page is cut into thirds, and each third holds a
            // 23-wide total at its left edge with its label filling the rest. With `PageWidth`
            // 189, the middle total sits at 63 and its label at 86 with width 40.
            lineCounter = 1;
            rpt.AddText("groupFooter1", EReportCellType.Column, "مانده قابل پرداخت".Translate(), 23, lineCounter, rpt.PageWidth / 3 - 23, ETextAnchor.Left, ContentAlignment.MiddleLeft, true);
            // The left third shows `TotalOther` next to the payable balance label, the middle
            // shows `TotalOutcomes`, and the right shows `TotalIncomes`.
            rpt.AddValue("groupFooter1", EReportCellType.Detail, "TotalOther", 0, lineCounter, 23, ETextAnchor.Left, ContentAlignment.MiddleRight, true, true);

            rpt.AddText("groupFooter1", EReportCellType.Column, "جمع كسورات".Translate(), rpt.PageWidth / 3 + 23, lineCounter, rpt.PageWidth / 3 - 23, ETextAnchor.Left, ContentAlignment.MiddleLeft, true);
            rpt.AddValue("groupFooter1", EReportCellType.Detail, "TotalOutcomes", rpt.PageWidth / 3, lineCounter, 23, ETextAnchor.Left, ContentAlignment.MiddleRight, true, true);

            rpt.AddText("groupFooter1", EReportCellType.Column, "جمع حقوق و مزايا".Translate(), 2 * rpt.PageWidth / 3 + 23, lineCounter, rpt.PageWidth / 3 - 23, ETextAnchor.Left, ContentAlignment.MiddleLeft, true);
            rpt.AddValue("groupFooter1", EReportCellType.Detail, "TotalIncomes", 2 * rpt.PageWidth / 3, lineCounter, 23, ETextAnchor.Left, ContentAlignment.MiddleRight, true, true);

            lineCounter++;
            // Every column gets a detail height of 5, below the default cell height of 6 set
            // earlier.
            foreach (var col in rpt.Columns)
            {
                col.DetailHeight = 5;
            }

            // The data source is assigned only after all layout steps are done.
            rpt.DataSource = xData;
            return rpt;
        }

        /// <summary>
        /// Lists one base item for employees. When rows are passed in, the range, filter and
        /// condition arguments are not used for loading, and only `xBaseItem` and the title
        /// arguments still shape the report.
        /// </summary>
        public CReport2 RptFastWageItem(int xStartNo, int xEndNo, CBaseItem xBaseItem, bool xHasDataOnly, string xExtraCondition, string[] xExtraConditionTitles, string xUserCondition, string xUserConditionTitle, IList<CEmployeeCycle> xData)
        {
            // Null or empty input is replaced by rows loaded from the current wage cycle with the
            // same range and conditions.
            if (xData == null || xData.Count == 0)
                xData = Instance().CurrentWageCycle.GetFastWageItemList(xStartNo, xEndNo, xBaseItem, xHasDataOnly, xExtraCondition, xUserCondition);
            var rpt = new CReport2("WageReports");
            rpt.ReportTitle = "گزارش " + xBaseItem.Title + " در " + Instance().CurrentWageDocTitle;
            // The user condition title is added to the report title only when `xUserCondition` is
            // not empty.
            if (!xUserCondition.Empty())
                rpt.ReportTitle += " شرط: " + xUserConditionTitle;
            var lineCounter = 0;
            // Each extra condition title gets its own centered column-header row. The
            // pre-increment puts the first one on row 1.
            if (xExtraConditionTitles != null && xExtraConditionTitles.Length > 0)
                foreach (var s in xExtraConditionTitles)
                    rpt.AddText("columnHeader", EReportCellType.Column, s, 0, ++lineCounter, rpt.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter, false);

            rpt.AddColumn(EReportCellType.Line, "", "رديف", 12, false, "LineNumber");
            rpt.AddColumn(EReportCellType.Line, "", "شماره", 15, false, "EmployeeNo");
            rpt.AddColumn(EReportCellType.Column, "", "نام و نام خانوادگي", 40, false, "Employee.Name");

            // The report evaluates this text per row. For example, `VarName` "X" gives
            // "GetValue(X)".
            var expression = "GetValue(" + xBaseItem.VarName + ")";
            var columnNo = rpt.AddColumn(xBaseItem.ReportType, "", xBaseItem.Title, 30, false, expression, ContentAlignment.TopRight, false, xBaseItem.HasSum);
            // For HM and DHM items, the total is worked out here from the raw `Values[index]` of
            // every row. It is then turned into display form by `GetDisplayValue` and stored as
            // fixed text in place of an engine-computed sum.
            if (xBaseItem.ItemType == EItemType.HM || xBaseItem.ItemType == EItemType.DHM)
            {
                var index = CBaseItemHelper.GetIndex(xBaseItem.VarName, false);
                var sum = xData.Sum(x => x.Values[index]);
                rpt.Columns[columnNo].TotalSumExpression = CEmployeeCycle.GetDisplayValue(xBaseItem, sum).ToString();
            }

            rpt.DataSource = xData;
            return rpt;
        }

        /// <summary>
        /// Compares one item across the selected wage documents, one column each. It returns null
        /// when no documents are selected, so callers must check for null.
        /// </summary>
        public CReport2 RptItemHistory(int xStartNo, int xEndNo, CBaseItem xBaseItem, string xConditionText, IList<CWageDoc> xSelectedWageDocs, IList<CRptItemHistory> xData)
        {
            if (xSelectedWageDocs == null || xSelectedWageDocs.Count == 0)
                return null;
            var rpt = new CReport2("WageReports");
            rpt.SetHeaderFont(FontSize.Default - 1);
            rpt.SetBodyFont(FontSize.Default - 2);
            rpt.Alignment = EAlignment.Right;

            rpt.ReportTitle = "گزارش مقايسه ماهانه " + xBaseItem.Title + " گروه ".Translate() + Instance().CurrentWageCycle.EmployeeGroupTitle;
            rpt.AddText("pageHeader", EReportCellType.Column, xConditionText, 0, 1, rpt.PageWidth, ETextAnchor.Center, ContentAlignment.TopCenter, false);

            rpt.AddColumn(EReportCellType.Line, "", "رديف", 10, false, "LineNumber");
            rpt.AddColumn(EReportCellType.Line, "", "شماره", 15, false, "EmployeeNo");
            rpt.AddColumn(EReportCellType.Column, "", "نام و نام خانوادگي", 30, true, "EmployeeName");
            // Sizing by document count: more than 6 switches to landscape; exactly 12 also shrinks
            // the body font and uses width 18; more than 12 switches to A3. For example, 8
            // documents give landscape at width 20, and 13 give landscape A3 at width 20 with the
            // normal font.
            var width = System.Convert.ToDouble(20);
            if (xSelectedWageDocs != null && xSelectedWageDocs.Count > 6)
                rpt.Orientation = StiPageOrientation.Landscape;
            if (xSelectedWageDocs != null && xSelectedWageDocs.Count == 12)
            {
                rpt.SetBodyFont(FontSize.Default - 3);
                width = System.Convert.ToDouble(18);
            }
            if (xSelectedWageDocs != null && xSelectedWageDocs.Count > 12)
                rpt.PaperKind = PaperKind.A3;
            foreach (CWageDoc wageDoc in xSelectedWageDocs)
            {
                // The expression carries the document ID, so ID 5 gives "GetItem(5)". The header
                // text drops every "13" and the month word from the document title.
                var expression = "GetItem(" + System.Convert.ToString(wageDoc.ID) + ")";
                var columnNo = rpt.AddColumn(xBaseItem.ReportType, "", wageDoc.Title.Replace("13", "").Replace("ماه ", ""), width, false, expression, ContentAlignment.TopRight, false, xBaseItem.HasSum);
                if (xBaseItem.ItemType == EItemType.HM || xBaseItem.ItemType == EItemType.DHM)
                {
                    // HM/DHM cells hold "h:m" text, and each one is converted to minutes as
                    // hours*60+minutes, so "2:30" adds 150. Empty cells are skipped, and the
                    // minute total is converted back by `GetDisplayValue`.
                    double sum = 0;
                    foreach (var s in xData)
                    {
                        if (!System.Convert.ToString(s[wageDoc.ID]).Empty())
                            sum += System.Convert.ToDouble(System.Convert.ToString(s[wageDoc.ID]).Split(':')[0]) * 60 + System.Convert.ToDouble(System.Convert.ToString(s[wageDoc.ID]).Split(':')[1]);
                    }
                    rpt.Columns[columnNo].TotalSumExpression = CEmployeeCycle.GetDisplayValue(xBaseItem, sum).ToString();
                }
            }
            rpt.DataSource = xData;
            return rpt;
        }

        /// <summary>
        /// Shows each item's value per selected wage document plus a final `Sum` column. It uses
        /// the same sizing rules by document count as `RptItemHistory`.
        /// </summary>
        public CReport2 RptItemMonthly(int xStartNo, int xEndNo, string xConditionText, IList<CWageDoc> xSelectedWageDocs, IList<CRptItemMonthly> xData)
        {
            var rpt = new CReport2("WageReports");
            rpt.SetHeaderFont(FontSize.Default - 1);
            rpt.SetBodyFont(FontSize.Default - 2);
            rpt.Alignment = EAlignment.Right;

            rpt.ReportTitle = "گزارش تجميعي ماهانه آيتمها گروه پرسنلي " + Instance().CurrentWageCycle.EmployeeGroupTitle;
            rpt.AddText("pageHeader", EReportCellType.Column, xConditionText, 0, 1, rpt.PageWidth, ETextAnchor.Center, ContentAlignment.TopCenter, false);

            rpt.AddColumn(EReportCellType.Line, "", "رديف", 10, false, "LineNumber");
            rpt.AddColumn(EReportCellType.Column, "", "عنوان", 30, true, "BaseItem.Title");
            var width = System.Convert.ToDouble(20);
            if (xSelectedWageDocs != null && xSelectedWageDocs.Count > 6)
                rpt.Orientation = StiPageOrientation.Landscape;
            if (xSelectedWageDocs != null && xSelectedWageDocs.Count == 12)
            {
                rpt.SetBodyFont(FontSize.Default - 3);
                width = System.Convert.ToDouble(18);
            }
            if (xSelectedWageDocs != null && xSelectedWageDocs.Count > 12)
                rpt.PaperKind = PaperKind.A3;
            foreach (CWageDoc wageDoc in xSelectedWageDocs)
            {
                // Each document column asks the row for its display value, for example
                // "GetDisplayValue(5)" for ID 5.
                var expression = "GetDisplayValue(" + System.Convert.ToString(wageDoc.ID) + ")";
                rpt.AddColumn(EReportCellType.DeltaNumber, "", wageDoc.Title.Replace("13", "").Replace("ماه ", ""), width, false, expression, ContentAlignment.TopRight, false);
            }
            // The 22-wide total column is bound to the row's own `Sum` and is not computed here.
            rpt.AddColumn(EReportCellType.DeltaNumber, "", "جمع", 22, false, "Sum", ContentAlignment.TopRight, false);
            rpt.DataSource = xData;
            return rpt;
        }
        #endregion Rpt
    }
}
