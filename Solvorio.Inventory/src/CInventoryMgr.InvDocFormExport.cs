/*
 * Builds a printable form for inventory document items and returns it as exported file bytes.
 * RptInvDocForm loads the item rows with an HQL query ordered by document ID and row number. It
 * lays out a page header of label and value cells grouped by document, then adds body columns
 * chosen from the document type, its status and manager settings. Finally it binds the rows to the
 * report and exports the result through Stimulsoft into a memory buffer. The header layout keeps a
 * running row counter and a left/right flag, so optional fields pair up two per row.
 */
using System;
using System.IO;
using System.Resources;
using System.Collections;
using System.Drawing;

using Solvorio.Tree;
using Solvorio.Person;
using Solvorio.Kernel;
using Solvorio.Common;
using Solvorio.Report;
using Solvorio.Good;
using Solvorio.AccessControl;
using Solvorio.Resource;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr
        : IMgr
    {
        /// <summary>
        /// Returns the rendered bytes. "html" in printOptions["format"] gives HTML and "excel"
        /// gives Excel; any other value, including a missing one converted to an empty string,
        /// gives PDF. Throws when no item rows are found.
        /// </summary>
        public byte[] RptInvDocForm(ViewModel printOptions, CInvDoc invDoc, DBSession dbs)
        {
            int invDocID = invDoc.ID;
            EInvDocType invDocType = invDoc.InvDocType;
            // riali is true once DocStatus reaches Confirm or any later value in enum order. It
            // drives the title suffix, the price and account columns, and the smaller fonts.
            bool riali = invDoc.DocStatus >= EDocStatus.Confirm;
            string format = Convert.ToString(printOptions["format"]);
            CReport2 report = new CReport2();
            // The title joins a translated prefix, the name GetFarsiInvDocType returns for the
            // type, one of two suffixes chosen by riali, and a translated ending.
            string title = ("گزارش ".Translate() + CInvDoc.GetFarsiInvDocType((int)invDocType)) +
                (riali ? " ريالي".Translate() : " مقداري".Translate()) + " انبار".Translate();
            string condition = "";
            // Ordering by document ID first keeps each document's items contiguous, which the
            // InvDoc.ID report group below depends on.
            string groupCondition = "invDocItem.InvDoc.ID, invDocItem.RowNo";
            // With an ID of zero no condition is built, so items of every document are loaded,
            // each forming its own group.
            if (invDocID != 0)
            { // in case of a single invDoc
                condition = Condition.MakeNumeric("invDocItem.InvDoc.ID", invDocID.ToString(), true);
            }
            report.ReportTitle = title.Replace("چاپ".Translate(), "");
            IList resultSet;
            string hql = "from CInvDocItem invDocItem";
            // An empty condition leaves the query without a where clause.
            hql += CalrenorOther.Empty(condition) ? "" : " where " + condition;
            hql += " order by " + groupCondition;
            resultSet = dbs.GetList(hql);
            // Only an entirely empty result set raises the not-found exception, before any layout
            // work is done.
            if (resultSet.Count <= 0) // checks for having at least one good in each invDoc
                throw new Exception("موردي يافت نشد".Translate());
            report.SetBodyFont(FontSize.Medium);
            // This is the only group added, so PagingGroupIndex 0 refers to it.
            report.AddGroup("InvDoc.ID", "", true, true);
            report.PagingGroupIndex = 0;
            // Header cells take x position, row and width. The right pair is a 12-wide label at
            // PageWidth-12 with a 28-wide value to its left; for PageWidth 190 the label sits at
            // 178 and the value at 150. The left pair is a label at 36 with a 36-wide value at 0.
            report.AddText("columnHeader", EReportCellType.HeaderDetail, "شماره:".Translate(),
                report.PageWidth - 12, 1, 12);
            report.AddValue("columnHeader", EReportCellType.Body, "InvDoc.DocNo",
                report.PageWidth - 12 - 28, 1, 28);
            report.AddText("columnHeader", EReportCellType.HeaderDetail, "انبار:".Translate(), 36, 1,
                12, ETextAnchor.MiddleRight);
            report.AddValue("columnHeader", EReportCellType.HeaderDetail, "InvDoc.StockName", 0, 1, 36, ETextAnchor.MiddleRight)
                .CanGrow = false;
            report.AddText("columnHeader", EReportCellType.HeaderDetail, "تاريخ:".Translate(), report.PageWidth - 12, 2, 12);
            report.AddValue("columnHeader", EReportCellType.HeaderDetail, "InvDoc.DocDate",
                report.PageWidth - 12 - 28, 2, 28);
            report.AddText("columnHeader", EReportCellType.HeaderDetail, "وضعيت:".Translate(), 36, 2, 12, ETextAnchor.MiddleRight);
            report.AddValue("columnHeader", EReportCellType.HeaderDetail, "InvDoc.InvDocStatusTitle", 0, 2, 36, ETextAnchor.MiddleRight);

            // A middle column restarts at row 1, with kind and reference labels at x 100 and
            // values at x 50.
            int row = 1;
            report.AddText("columnHeader", EReportCellType.HeaderDetail, "نوع:".Translate(), 100, row,
                12, ETextAnchor.TopRight);
            report.AddValue("columnHeader", EReportCellType.HeaderDetail,
                "InvDoc.InvDocKindTitle", 50, row, 50).CanGrow = false;
            row++;
            report.AddText("columnHeader", EReportCellType.HeaderDetail, "مرجع:".Translate(), 100, row,
                12, ETextAnchor.MiddleRight);
            report.AddValue("columnHeader", EReportCellType.HeaderDetail, "InvDoc.RefDocDesc", 50, row, 50, ETextAnchor.MiddleRight);
            // While left is true, the next optional field opens a new row on the right half;
            // otherwise it fills the left half of the current row. Example: if sub-ledger, project
            // and place all apply, sub-ledger takes row 3 right, project row 3 left, and place row
            // 4 right.
            bool left = true;
            double pw = report.PageWidth;
            // The sub-ledger field appears on riali forms, on GoodOut documents, or whenever
            // InvGoodInPrcSubSb is off.
            if (riali || invDocType == EInvDocType.GoodOut || !Instance().InvGoodInPrcSubSb)
            {
                if (left) row++;
                report.AddText("columnHeader", EReportCellType.HeaderDetail, "تفصيلي:".Translate(), (left ? pw : pw / 2) - 14, row, 14,
                    ETextAnchor.TopRight);
                report.AddValue("columnHeader", EReportCellType.HeaderDetail, "InvDoc.SubSbName", left ? pw / 2 : 0, row, pw / 2 - 14, ETextAnchor.TopRight);
                left = !left;
            }
            if (CKernelMgr.Instance().UseProject)
            {
                if (left) row++;
                report.AddText("columnHeader", EReportCellType.HeaderDetail, "پروژه:".Translate(), (left ? pw : pw / 2) - 14, row, 14,
                    ETextAnchor.TopRight, ContentAlignment.MiddleRight);
                report.AddValue("columnHeader", EReportCellType.HeaderDetail, "InvDoc.ProjectName", left ? pw / 2 : 0, row, pw / 2 - 14, ETextAnchor.TopRight, ContentAlignment.MiddleRight);
                left = !left;
            }
            if (CKernelMgr.Instance().UsePlace)
            {
                if (left) row++;
                report.AddText("columnHeader", EReportCellType.HeaderDetail, "محل:".Translate(), (left ? pw : pw / 2) - 14, row, 14,
                    ETextAnchor.TopRight, ContentAlignment.MiddleRight);
                report.AddValue("columnHeader", EReportCellType.HeaderDetail, "InvDoc.PlaceName", left ? pw / 2 : 0, row, pw / 2 - 14, ETextAnchor.TopRight, ContentAlignment.MiddleRight);
                left = !left;
            }
            if (CKernelMgr.Instance().UseCenter)
            {
                if (left) row++;
                // The cost-center label is 16 wide instead of 14, so its value cell shrinks by the
                // same amount.
                report.AddText("columnHeader", EReportCellType.HeaderDetail, "مركزهزينه:".Translate(), (left ? pw : pw / 2) - 16, row, 16,
                    ETextAnchor.TopRight, ContentAlignment.MiddleRight);
                report.AddValue("columnHeader", EReportCellType.HeaderDetail, "InvDoc.CenterName", left ? pw / 2 : 0, row, pw / 2 - 16, ETextAnchor.TopRight, ContentAlignment.MiddleRight);
                left = !left;
            }

            // On the monetary form, the comments line always starts a new row. It is followed by a
            // full-width price-comments row.
            if (riali)
            {
                // row is increased without checking left, so comments begin a fresh row even when
                // the left half of the previous row is empty.
                row++;
                report.AddText("columnHeader", EReportCellType.HeaderDetail, "توضيحات:".Translate(), pw - 14, row, 14,
                    ETextAnchor.TopRight);
                report.AddValue("columnHeader", EReportCellType.HeaderDetail, "InvDoc.Comments", 0, row, pw - 14, ETextAnchor.TopRight);
                row++;
                report.AddText("columnHeader", EReportCellType.HeaderDetail, "توضيحات ريالي:".Translate(), pw - 22, row, 22,
                    ETextAnchor.TopRight);
                report.AddValue("columnHeader", EReportCellType.HeaderDetail, "InvDoc.PriceComments", 0, row, pw - 22, ETextAnchor.TopRight);
                // SuperSmall replaces the Medium body font set earlier, and applies to the header
                // font as well.
                report.SetBodyFont(FontSize.SuperSmall);
                report.SetHeaderFont(FontSize.SuperSmall);
            }
            else
            {
                // comment for quantity document
                row++;
                report.AddText("columnHeader", EReportCellType.HeaderDetail, "توضيحات:".Translate(), pw - 16, row, 16,
                    ETextAnchor.TopRight);
                report.AddValue("columnHeader", EReportCellType.HeaderDetail, "InvDoc.Comments", 0, row, pw - 16, ETextAnchor.TopRight);
            }
            // An empty full-width cell anchored at row 1 is sized to span the whole header block.
            // With row ending at 6, its height is 7 default cell heights.
            var rec = report.AddText("columnHeader", EReportCellType.HeaderDetail, "", 0, 1, pw, ETextAnchor.TopRight, ContentAlignment.TopRight, true);
            rec.Height = (row + 1) * report.DefaultCellHeight;


            // The good-code width scales with GoodFactory.CodeMaxLen at 2.5 units per character; a
            // limit of 10 gives 25.
            report.AddColumn(EReportCellType.Body, "", "رديف".Translate(), 9, false, "RowNo", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.Body, "", "شماره كالا".Translate(), 2.5 * GoodFactory.CodeMaxLen, false, "Good.Code", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.HeaderDetail, "", "شرح كالا".Translate(), 30, true, "GoodName", ContentAlignment.TopRight);
            // With packing, quantity is shown as QtyTitle plus a packing name. Otherwise InputQty
            // is shown as a quantity cell with the unit name.
            if (CGoodMgr.Instance().UsePacking)
            {
                report.AddColumn(EReportCellType.HeaderDetail, "", "مقدار".Translate(), 15, false, "QtyTitle", ContentAlignment.TopRight);
                report.AddColumn(EReportCellType.HeaderDetail, "", "بسته بندي".Translate(), 20, false, "PackingName", ContentAlignment.TopRight);
            }
            else
            {
                report.AddColumn(EReportCellType.QuantityBody, "", "مقدار".Translate(), 15, false, "InputQty", ContentAlignment.TopRight, true);
                report.AddColumn(EReportCellType.HeaderDetail, "", "واحد".Translate(), 13, false, "Unit.Name", ContentAlignment.TopRight);
            }
            if (riali)
            {
                report.AddColumn(EReportCellType.CurrencyBody, "", "بهاي واحد".Translate(), 15, false, "UnitAmount", ContentAlignment.TopRight);
                // The tax column appears only on GoodIn documents when UseInvTax is on.
                if (Instance().UseInvTax && invDocType == EInvDocType.GoodIn)
                {
                    report.AddColumn(EReportCellType.CurrencyBody, "", "ماليات".Translate(), 20, false, "TaxAndTollAmount", ContentAlignment.TopRight, true);
                }
                report.AddColumn(EReportCellType.CurrencyBody, "", "بهاي كل".Translate(), 20, false, "AmountWithTax", ContentAlignment.TopRight, true);
                // The two account columns swap fields by type. GoodIn puts AccountCode under the
                // first label and Account2Code under the second; every other type reverses them.
                if (invDocType == EInvDocType.GoodIn)
                {
                    report.AddColumn(EReportCellType.HeaderDetail, "", "بدهكار".Translate(), 14, false, "AccountCode", ContentAlignment.TopRight);
                    report.AddColumn(EReportCellType.HeaderDetail, "", "بستانكار".Translate(), 14, false, "Account2Code", ContentAlignment.TopRight);
                }
                else
                {
                    report.AddColumn(EReportCellType.HeaderDetail, "", "بدهكار".Translate(), 14, false, "Account2Code", ContentAlignment.TopRight);
                    report.AddColumn(EReportCellType.HeaderDetail, "", "بستانكار".Translate(), 14, false, "AccountCode", ContentAlignment.TopRight);
                }
                report.AddColumn(EReportCellType.HeaderDetail, "", "تفصيلي".Translate(), 14, false, "SubSbCode", ContentAlignment.TopRight);
            }
            else if (CGoodMgr.Instance().UsePacking)
            {
                report.AddColumn(EReportCellType.CurrencyBody, "", "ظرف".Translate(), 9, false, "VaseCount", ContentAlignment.TopRight, true);
                report.AddColumn(EReportCellType.CurrencyBody, "", "بسته".Translate(), 9, false, "PackCount", ContentAlignment.TopRight, true);
            }
            if (CGoodMgr.Instance().UseBatch)
            {
                report.AddColumn(EReportCellType.HeaderDetail, "", "سري ساخت".Translate(), 20, false, "BatchNo", ContentAlignment.TopRight);
            }
            // The column settings are read once into locals before the optional columns are added.
            bool locationColumn = Instance().InvRptGoodInOutHasLocation;
            bool commentColumn = Instance().InvRptGoodInOutHasComment;
            bool technicalCodeColumn = Instance().InvRptGoodInOutHasTechnicalCode;
            bool brandColumn = Instance().InvRptGoodInOutHasBrand;
            bool rptControlPrintItemDsc = Instance().InvRptControlPrintItemDsc;
            if (locationColumn)
            {
                report.AddColumn(EReportCellType.HeaderDetail, "", "محل كالا".Translate(), 20, true,
                    "GoodLocationTitle", ContentAlignment.TopRight);
            }
            // At most one description column is added. With the comment column on, it reads
            // DscComments when InvRptControlPrintItemDsc is set and Good.Comments otherwise. With
            // the comment column off, InvRptControlPrintItemDsc alone adds a column bound to Dsc.
            if (commentColumn)
            {
                report.AddColumn(EReportCellType.HeaderDetail, "", "توضيح".Translate(), 25, true, rptControlPrintItemDsc ? "DscComments": "Good.Comments",
                    ContentAlignment.TopRight);
            }else if (rptControlPrintItemDsc)
            {
                report.AddColumn(EReportCellType.HeaderDetail, "", "توضيح".Translate(), 25, true, "Dsc",
                    ContentAlignment.TopRight);
            }
            if (technicalCodeColumn)
            {
                report.AddColumn(EReportCellType.HeaderDetail, "", "شماره فني".Translate(), 20, false, "Good.TechnicalCode",
                    ContentAlignment.TopRight);
            }
            if (brandColumn)
            {
                report.AddColumn(EReportCellType.HeaderDetail, "", "برند".Translate(), 20, false, "Good.Brand",
                    ContentAlignment.TopRight);
            }

            // Column field names resolve against the CInvDocItem objects in resultSet.
            report.DataSource = resultSet;
            MemoryStream buffMemory = new MemoryStream();
            // The report is generated and then exported straight into buffMemory, in the format
            // chosen from the format string.
            report.GenerateReport(false, null, false, false).ExportDocument(format == "html" ? Stimulsoft.Report.StiExportFormat.HtmlSpan :
                                                                                                            format == "excel" ? Stimulsoft.Report.StiExportFormat.Excel : Stimulsoft.Report.StiExportFormat.Pdf, buffMemory);
            // ToArray copies the written bytes out, so the returned array is still usable after
            // the stream is closed.
            byte[] buff = buffMemory.ToArray();
            buffMemory.Close();
            return buff;
        }
    }
}
