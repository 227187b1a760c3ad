/*
 * Builds two purchase reports and copies goods documents into new purchase documents.
 * RptOrderGoodIn runs one of two SQL statements, maps each row to an anonymous record and lays out
 * a grouped report over those records. PrintPurchaseReqCompliment takes a loaded
 * request-compliment document and builds a printable form whose header rows depend on which
 * optional fields are set and which kernel and inventory settings are on. The CopyGoodDoc
 * overloads form a chain. The first opens a database session, the second creates the destination
 * document, and the third delegates the item copy to the goods manager.
 */
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Treasury;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;

namespace Solvorio.Purchase
{
    public partial class CPurchaseMgr
    {
        #region Reports
        /// <summary>
        /// Returns null when the query yields no rows, so callers must check before showing the
        /// report. xByRequest picks which document drives each row: purchase requests or purchase
        /// orders. The other document kinds linked to it are summed per good. xCnd is a format
        /// string whose {0} is replaced by the driving alias. For example, "{0}.id = 5" becomes
        /// "req.id = 5" in request mode and "ord.id = 5" in order mode.
        /// </summary>
        public CReport2 RptOrderGoodIn(string xCnd, bool xByRequest, string xConditionTitle, string xReportTitle, int xStockID)
        {
            // The stock filter is merged only into the request subquery in both modes, so orders,
            // invoices and receipts are not filtered by stock themselves.
            string xCndStock = Condition.MakeNumeric("d.StockID", xStockID);
            // The session is closed right after the rows are read. Everything after that works on
            // the in-memory list.
            DBSession dbs = new DBSession(false, true);
            // In request mode, requests come first and the other kinds are left-joined onto them.
            // An invoice is credited to a request whether it refers to the request directly or to
            // an order that refers to the request. A receipt may reach its request through up to
            // three reference hops: invoice, then order, then request. In order mode, requests are
            // right-joined, so orders with no request still appear with an empty requested amount.
            // Invoices must refer to an order, and receipts may refer to an order directly or to
            // an invoice of that order.
            string SQLStr = xByRequest ?
                $@"
            -- وقتي درخواست مبناي محاسبات است
            -- يعني ميخواهيم ببينيم چقدر از درخواست سفارش و فاكتور و رسيد شده است
            select 
            req.id as docID, req.docno as docNo, req.docdate as docDate, ltrim(good.code) as goodcode, good.name as goodName, unit.name as unitName, sum(req.qty) as req, sum(ord.qty) as ord, sum(inv.qty) as inv, sum(pur.qty) as pur
            from 
            --درخواست ها
            (select d.id, g.DocNo, g.DocDate, di.GoodID, sum(di.qty) qty from InvReq d join GenericDoc g on d.id=g.id join InvReqItem di on di.InvReqID=d.id 
	            where {Condition.Merge("d.InvReq_Type='PurchaseReq'", xCndStock)}
                group by d.id, g.DocNo, g.DocDate, di.GoodID
            ) req
            left outer join
            -- سفارشهاي با مرجعيت درخواست
            (select g.RefDocID, di.GoodID, sum(di.qty) qty from PurchaseDoc d join GenericDoc g on d.id=g.id join PurchaseDocItem di on di.PurchaseDocID=d.id 
	            where g.DocType='PurchaseOrder' 
	            group by g.RefDocID, di.GoodID
            ) ord
            on ord.RefDocID=req.id and ord.GoodID=req.GoodID
            left join
            -- فاكتور خريد كه ممكن است مرجع ان درخواست يا مرجع ان سفارش  از درخواست  باشد
            (select case when grr.DocType='InvReqIn' then grr.id else g.RefDocID end RefDocID, di.GoodID, sum(di.qty) qty from PurchaseDoc d join GenericDoc g on d.id=g.id join PurchaseDocItem di on di.PurchaseDocID=d.id 
	            join GenericDoc gr on g.RefDocID=gr.id and gr.DocType in ('InvReqIn', 'PurchaseOrder')
	            left join GenericDoc grr on gr.RefDocID=grr.id and gr.DocType='PurchaseOrder' and grr.DocType='InvReqIn'
	            where g.DocType='PurchaseInvoice' 
	            group by case when grr.DocType='InvReqIn' then grr.id else g.RefDocID end, di.GoodID
            ) pur
            on pur.RefDocID = req.id and pur.GoodID = req.GoodID
            left join
            --رسيد انبار كه ممكن است مرجع ان درخواست يا مرجع ان سفارش  از درخواست يا مرجع ان فاكتور سفارش درخواست باشد
            (select case when grrr.DocType='InvReqIn' then grrr.id when grr.DocType='InvReqIn' then grr.id else g.RefDocID end RefDocID, di.GoodID, sum(di.qty) qty from InvDoc d join GenericDoc g on d.id=g.id join InvDocItem di on di.InvDocID=d.id 
	            join GenericDoc gr on g.RefDocID=gr.id and gr.DocType in ('InvReqIn', 'PurchaseOrder', 'PurchaseInvoice')
	            left join GenericDoc grr on gr.RefDocID=grr.id and gr.DocType in ('PurchaseOrder', 'PurchaseInvoice') and grr.DocType in ('InvReqIn', 'PurchaseOrder')
	            left join GenericDoc grrr on grr.RefDocID=grrr.id and gr.DocType='PurchaseInvoice' and grr.DocType='PurchaseOrder' and grrr.DocType = 'InvReqIn'
	            where g.DocType='GoodIn' 
	            group by case when grrr.DocType='InvReqIn' then grrr.id when grr.DocType='InvReqIn' then grr.id else g.RefDocID end, di.GoodID
            ) inv
            on inv.RefDocID = req.id and inv.GoodID = req.GoodID
            left join good good on req.goodid=good.id
            left join goodunit unit on good.unitid=unit.id
            where {(CalrenorOther.Empty(xCnd) ? "1=1" : string.Format(xCnd, "req"))} 
            group by req.id, req.docno, req.docdate, good.id, unit.id, good.code, good.name, unit.name
            order by req.docdate, req.docno, req.id, ltrim(good.code), good.id
            " :
                $@"select 
            ord.id as docID, ord.docno as docNo, ord.docdate as docDate, ltrim(good.code) as goodcode, good.name as goodName, unit.name as unitName, sum(req.qty) as req, sum(ord.qty) as ord, sum(inv.qty) as inv, sum(pur.qty) as pur
            from 
            --درخواست ها
            (select d.id, di.GoodID, sum(di.qty) qty from InvReq d join GenericDoc g on d.id=g.id join InvReqItem di on di.InvReqID=d.id 
	            where {Condition.Merge("d.InvReq_Type='PurchaseReq'", xCndStock)}
	            group by d.id, di.GoodID
            ) req
            right outer join
            -- سفارشهاي با مرجعيت درخواست
            (select d.id, g.DocNo, g.DocDate,  g.RefDocID, di.GoodID, sum(di.qty) qty from PurchaseDoc d join GenericDoc g on d.id=g.id join PurchaseDocItem di on di.PurchaseDocID=d.id 
	            where g.DocType='PurchaseOrder' 
	            group by d.id, g.DocNo, g.DocDate, g.RefDocID, di.GoodID
            ) ord
            on ord.RefDocID=req.id and ord.GoodID=req.GoodID
            left join
            -- فاكتور خريد كه ممكن است مرجع ان سفارش  از درخواست  باشد
            (select g.RefDocID , di.GoodID, sum(di.qty) qty from PurchaseDoc d join GenericDoc g on d.id=g.id join PurchaseDocItem di on di.PurchaseDocID=d.id 
	            join GenericDoc gr on g.RefDocID=gr.id and gr.DocType ='PurchaseOrder'
	            where g.DocType='PurchaseInvoice' 
	            group by g.RefDocID, di.GoodID
            ) pur
            on pur.RefDocID = ord.id and pur.GoodID = ord.GoodID
            left join
            --رسيد انبار كه ممكن است مرجع ان سفارش  از درخواست يا مرجع ان فاكتور سفارش درخواست باشد
            (select case when grr.DocType='PurchaseOrder' then grr.id else g.RefDocID end RefDocID, di.GoodID, sum(di.qty) qty from InvDoc d join GenericDoc g on d.id=g.id join InvDocItem di on di.InvDocID=d.id 
	            join GenericDoc gr on g.RefDocID=gr.id and gr.DocType in ('PurchaseOrder', 'PurchaseInvoice')
	            left join GenericDoc grr on gr.RefDocID=grr.id and gr.DocType ='PurchaseInvoice' and grr.DocType ='PurchaseOrder'
	            where g.DocType='GoodIn' 
	            group by case when grr.DocType='PurchaseOrder' then grr.id else g.RefDocID end, di.GoodID
            ) inv
            on inv.RefDocID = ord.id and inv.GoodID = ord.GoodID
            left join good good on ord.goodid=good.id
            left join goodunit unit on good.unitid=unit.id
            where {(CalrenorOther.Empty(xCnd) ? "1=1" : string.Format(xCnd, "ord"))}
            group by ord.id, ord.docno, ord.docdate, good.id, unit.id, good.code, good.name, unit.name
            order by ord.docdate, ord.docno, ord.id, ltrim(good.code), good.id
            ";
            // Column positions follow the SELECT list: requested, ordered, receipt, invoiced. So
            // x[8] is the receipt sum and x[9] the invoice sum, not the other way round. The
            // description text gets the document date as {0} and the number as {1}.
            var data = dbs.Session.CreateSQLQuery(SQLStr).List<object[]>().Select(
            x => new {
                DocID = Convert.ToInt32(x[0]),
                DocDescription = xByRequest ? "درخواست خريد {0} شماره {1}".Translate(x[2], x[1]) : "سفارش خريد {0} شماره {1}".Translate(x[2], x[1]),
                GoodCode = Convert.ToString(x[3]),
                GoodName = Convert.ToString(x[4]),
                GoodUnit = Convert.ToString(x[5]),
                Requested = Convert.ToDouble(x[6]),
                Ordered = Convert.ToDouble(x[7]),
                GoodIn = Convert.ToDouble(x[8]),
                Invoiced = Convert.ToDouble(x[9]),
            }).ToList();
            dbs.Close();
            // An empty result gives null, not an empty report.
            if (data.Count == 0)
                return null;
            CReport2 report = new CReport2();
            int i = 1;
            // The optional condition title takes the first header row across the full page width.
            // When the title is present, i is advanced so a later header row would start below it.
            string cndText = xConditionTitle;
            if (!cndText.Empty())
            {
                report.AddText("columnHeader", EReportCellType.Label, cndText, 0, i, report.PageWidth, ETextAnchor.BeginningEndingCenter, ContentAlignment.TopCenter, false);
                i++;
            }
            report.ReportTitle = xReportTitle;
            // Rows are grouped under one header per driving document, and that header shows
            // DocDescription.
            report.AddGroup("ID", "DocDescription", true);
            report.PagingGroupIndex = -1;

            report.AddColumn(EReportCellType.Value, "", "رديف".Translate(), 10, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Count);
            // The code column width scales with the longest possible good code: 2.5 units per
            // character. For example, a 10-character maximum gives 25.
            report.AddColumn(EReportCellType.Value, "", "شماره كالا".Translate(), 2.5 * GoodFactory.CodeMaxLen, false, "GoodCode", ContentAlignment.TopRight, false, false, EAggType.Count);
            report.AddColumn(EReportCellType.Label, "", "شرح كالا".Translate(), 50, true, "GoodName", ContentAlignment.TopRight, false, false, EAggType.Count);
            report.AddColumn(EReportCellType.Label, "", "واحد".Translate(), 20, false, "GoodUnit", ContentAlignment.TopRight, false, false, EAggType.Count);
            // The four quantity columns share one upper header, so they print as sub-columns under
            // a single heading.
            report.AddColumn(EReportCellType.Value, "مقدار".Translate(), "درخواست".Translate(), 20, false, "Requested", ContentAlignment.TopRight, false, false, EAggType.Count);
            report.AddColumn(EReportCellType.Value, "مقدار".Translate(), "سفارش".Translate(), 20, false, "Ordered", ContentAlignment.TopRight, false, false, EAggType.Count);
            report.AddColumn(EReportCellType.Value, "مقدار".Translate(), "رسيد".Translate(), 20, false, "GoodIn", ContentAlignment.TopRight, false, false, EAggType.Count);
            report.AddColumn(EReportCellType.Value, "مقدار".Translate(), "فاكتور".Translate(), 20, false, "Invoiced", ContentAlignment.TopRight, false, false, EAggType.Count);
            report.DataSource = data;
            return report;
        }

        /// <summary>
        /// The header is laid out on a grid of rows, tracked by i, in right-to-left order. Fixed
        /// rows 1 to 3 hold number, date and action on the right side and stock and status on the
        /// left side. Optional fields after that alternate between the right and left halves of a
        /// row. The outer header cell's height is set afterwards from the final row count, so every
        /// header value must be added before that point. Calling this also loads supply figures
        /// into the document's items when the inventory setting asks for them.
        /// </summary>
        public CReport2 PrintPurchaseReqCompliment(CPurchaseReqCompliment xInvReq, string xReportName, string xFooterName, System.Drawing.Printing.PaperKind xPaperKind, bool xIsLandscape)
        {
            CReport2 report = new CReport2(xReportName);
            report.ReportTitle = xInvReq.DocTypeTitle;
            report.DoublePass = true;
            report.FooterName = xFooterName;
            report.PaperKind = xPaperKind;
            report.Orientation = xIsLandscape ? Stimulsoft.Report.Components.StiPageOrientation.Landscape : Stimulsoft.Report.Components.StiPageOrientation.Portrait;
            var width = report.PageWidth;
            var i = 1;
            // This empty cell spans the whole page and frames the header. It is created first so
            // its height can be set once the number of rows is known.
            var textHeaderCell = report.AddText("columnHeader", EReportCellType.Label, "", 0, 1, report.PageWidth, ETextAnchor.BeginningEndingCenter, ContentAlignment.TopRight, true);

            // The number label sits at the far right, 12 units wide, and its value takes the 28
            // units to its left. The stock pair sits near the left edge at x=35 and x=7.
            report.AddText("columnHeader", EReportCellType.Label, "شماره:".Translate(), width - 12, 1, 12, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false);
            report.AddValue("columnHeader", EReportCellType.Value, "InvReq.DocNo", width - 12 - 28, 1, 28, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false, true);
            report.AddText("columnHeader", EReportCellType.Label, "انبار:".Translate(), 35, 1, 12, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false);
            report.AddValue("columnHeader", EReportCellType.Label, "InvReq.StockName", 7, 1, 28, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false, true);
            i++;
            report.AddText("columnHeader", EReportCellType.Label, "تاريخ:".Translate(), width - 12, 2, 12, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false);
            report.AddValue("columnHeader", EReportCellType.Label, "InvReq.DocDate", width - 12 - 28, 2, 28, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false, true);
            report.AddText("columnHeader", EReportCellType.Label, "وضعيت:".Translate(), 35, 2, 12, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false);
            report.AddValue("columnHeader", EReportCellType.Label, "InvReq.DocStatusTitle", 7, 2, 28, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false, true);
            i++;
            report.AddText("columnHeader", EReportCellType.Label, "اقدام:".Translate(), 35, 3, 12, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false);
            report.AddValue("columnHeader", EReportCellType.Label, "InvReq.PurchaseReqComplimentStatusTitle", 7, 3, 28, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false, true);
            // twoSides true means the next optional field starts a new row on the right half.
            // After each field is placed the flag flips, so the following field goes on the left
            // half of the same row. For example, with both a sub-ledger and a project set, the
            // sub-ledger is placed on row 4 right and the project on row 4 left.
            var twoSides = true;
            // The label is drawn at width minus 14 on the right half or at width/2 minus 14 on the
            // left half. The value fills the rest of that half.
            if (xInvReq.SubSb != null)
            {
                if (twoSides)
                    i++;
                report.AddText("columnHeader", EReportCellType.Label, "تفصيلي:".Translate(), (twoSides ? width : width / 2) - 14, i, 14, ETextAnchor.BeginningEndingCenter, ContentAlignment.TopRight, false);
                report.AddValue("columnHeader", EReportCellType.Label, "InvReq.SubSb.CodeName", (twoSides ? width / 2 : 0), i, width / 2 - 14, ETextAnchor.BeginningEndingCenter, ContentAlignment.TopRight, false, true);
                twoSides = !twoSides;
            }

            // Project, place and cost center print only when their kernel feature is switched on
            // and the document has a value. A disabled feature leaves no gap in the alternation.
            if (CKernelMgr.Instance().UseProject && xInvReq.Project != null)
            {
                if (twoSides)
                    i++;
                report.AddText("columnHeader", EReportCellType.Label, "پروژه:".Translate(), (twoSides ? width : width / 2) - 14, i, 14, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false);
                report.AddValue("columnHeader", EReportCellType.Label, "InvReq.Project.CodeName", (twoSides ? width / 2 : 0), i, width / 2 - 14, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false, true);
                twoSides = !twoSides;
            }
            if (CKernelMgr.Instance().UsePlace && xInvReq.Place != null)
            {
                if (twoSides)
                    i++;
                report.AddText("columnHeader", EReportCellType.Label, "محل:".Translate(), (twoSides ? width : width / 2) - 14, i, 14, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false);
                report.AddValue("columnHeader", EReportCellType.Label, "InvReq.Place.CodeName", (twoSides ? width / 2 : 0), i, width / 2 - 14, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false, true);
                twoSides = !twoSides;
            }
            if (CKernelMgr.Instance().UseCenter && xInvReq.Center != null)
            {
                if (twoSides)
                    i++;
                // This label is 16 units wide instead of 14, so the value width shrinks by the
                // same amount to keep the half-row total.
                report.AddText("columnHeader", EReportCellType.Label, "مركزهزينه:".Translate(), (twoSides ? width : width / 2) - 16, i, 16, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false);
                report.AddValue("columnHeader", EReportCellType.Label, "InvReq.Center.CodeName", (twoSides ? width / 2 : 0), i, width / 2 - 16, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false, true);
                twoSides = !twoSides;
            }
            // Comments always start a fresh row and span the full width, whatever side the
            // previous field used.
            if (!xInvReq.Comments.Empty())
            {
                i++;
                report.AddText("columnHeader", EReportCellType.Label, "توضيحات:".Translate(), report.PageWidth - 16, i, 16, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false);
                report.AddValue("columnHeader", EReportCellType.Label, "InvReq.Comments", 0, i, report.PageWidth - 16, ETextAnchor.BeginningEndingCenter, ContentAlignment.MiddleRight, false, true);
            }
            // Worked example for the height: with no optional fields and no comments, i is 3 here
            // and becomes 4, so the frame is 6 default cell heights tall. A sub-ledger alone
            // raises i to 4, then 5, giving 7 cells.
            i = i + 1;
            textHeaderCell.Height = (i + 2) * report.DefaultCellHeight;
            report.AddColumn(EReportCellType.Value, "", "رديف".Translate(), 9, false, "RowNo", ContentAlignment.TopRight, false, false, EAggType.Count);
            report.AddColumn(EReportCellType.Value, "", "شماره كالا".Translate(), 2.5 * Inventory.CInventoryMgr.GoodFactory.CodeMaxLen, false, "Good.Code", ContentAlignment.TopRight, false, false, EAggType.Count);
            report.AddColumn(EReportCellType.Label, "", "شرح كالا".Translate(), 20, true, "GoodName", ContentAlignment.TopRight, false, false, EAggType.Count);
            report.AddColumn(EReportCellType.Label, "", "مقدار".Translate(), 19, false, "QtyUnitTitle", ContentAlignment.TopRight, true, false, EAggType.Count);
            // The two supply columns and the call that loads their figures are both gated on the
            // same setting, so the columns have data only when that setting is on.
            if (CInventoryMgr.Instance().InvReqPrintSupply)
            {
                report.AddColumn(EReportCellType.SummaryExpression, "موجودي", "انبار".Translate(), 16, false, "GoodSupplyInStock", ContentAlignment.TopRight, true, false, EAggType.Count);
                report.AddColumn(EReportCellType.SummaryExpression, "موجودي", "كل".Translate(), 16, false, "GoodSupply", ContentAlignment.TopRight, true, false, EAggType.Count);
                xInvReq.LoadGoodSupplyes();
            }
            // This column is bound to no data field.
            report.AddColumn(EReportCellType.SummaryExpression, "", "تصويبي".Translate(), 19, false, "", ContentAlignment.TopRight, true, false, EAggType.Count);
            bool hasLocation = CInventoryMgr.Instance().InvRptInvReqHasLocation;
            bool hasComment = CInventoryMgr.Instance().InvRptInvReqHasComment;
            bool hasTechnicalCode = CInventoryMgr.Instance().InvRptInvReqHasTechnicalCode;
            bool hasBrand = CInventoryMgr.Instance().InvRptInvReqHasBrand;
            bool isControlPrintItemDsc = CInventoryMgr.Instance().InvRptControlPrintItemDsc;
            #region تنظیم نمودن عرض ستون ها
            if (hasLocation)
                report.AddColumn(EReportCellType.Label, "", "محل كالا".Translate(), 20, true, "GoodLocationTitle", ContentAlignment.TopRight, false, false, EAggType.Count);
            // With the comment setting on, the description column reads either the item's
            // description comments or the good's own comments, depending on a second setting. With
            // it off, the column still appears but reads the item's Dsc.
            if (hasComment)
            {
                if (isControlPrintItemDsc)
                    report.AddColumn(EReportCellType.Label, "", "توضيح".Translate(), 20, true, "DscComments", ContentAlignment.TopRight, false, false, EAggType.Count);
                else
                    report.AddColumn(EReportCellType.Label, "", "توضيح".Translate(), 20, true, "Good.Comments", ContentAlignment.TopRight, false, false, EAggType.Count);
            }
            else
            {
                report.AddColumn(EReportCellType.Label, "", "توضيح".Translate(), 20, true, "Dsc", ContentAlignment.TopRight, false, false, EAggType.Count);
            }
            if (hasTechnicalCode)
                report.AddColumn(EReportCellType.Label, "", "شماره فني".Translate(), 20, false, "Good.TechnicalCode", ContentAlignment.TopRight, false, false, EAggType.Count);
            if (hasBrand)
                report.AddColumn(EReportCellType.Label, "", "برند".Translate(), 20, false, "Good.Brand", ContentAlignment.TopRight, false, false, EAggType.Count);
            #endregion جزئیات مربوط به هر ستون در بالا


            // Items are the detail rows. The header values are read through the InvReq.* paths
            // bound above.
            report.DataSource = xInvReq.Items;
            return report;
        }
        #endregion
        #region کپی کردن سند
        /// <summary>
        /// Runs the session-taking overload inside a session supplied by the helper and returns
        /// whatever it creates.
        /// </summary>
        public static Solvorio.Good.IGoodDocRef CopyGoodDoc(Solvorio.Good.IGoodDocRef src, Type dstType, bool asRefDoc = true)
        {
            return CalrenorOther.RunWithDBSession<Solvorio.Good.IGoodDocRef>(dbs => CopyGoodDoc(dbs, src, dstType, asRefDoc));
        }

        /// <summary>
        /// When the destination type is a request compliment (or derives from one) and the source
        /// is a purchase request, the new document takes the source's stock, today's Shamsi date
        /// and a comment naming the source. Its number and date are then assigned. In every other
        /// case, including a compliment destination with a non-request source, a purchase document
        /// of dstType is created with the source's kind. A null src passes a null kind on. Items
        /// are copied into the new document in both cases.
        /// </summary>
        public static Solvorio.Good.IGoodDocRef CopyGoodDoc(DBSession dbs, Solvorio.Good.IGoodDocRef src, Type dstType, bool asRefDoc = true)
        {
            Solvorio.Good.IGoodDocRef result = null;
            if (typeof(Purchase.CPurchaseReqCompliment).IsAssignableFrom(dstType))
            {
                if (src is CPurchaseReq reqFrom)
                {
                    var reqCompliment = Inventory.CInvReqBase.New(dstType, reqFrom.Stock, false) as CPurchaseReqCompliment;
                    reqCompliment.DocDate = CalrenorDateTime.ShamsiToday();
                    reqCompliment.Comments = "تعديل {0}".Translate(reqFrom.DocDescriptionDate);
                    // The date is set before this call, which assigns number and date.
                    reqCompliment.SetDocNoDocDate();
                    result = reqCompliment;
                }
            }
            if (result == null)
            {
                result = CAbstractPurchaseDoc.NewPurchaseDoc(dstType, dbs, src?.DocKind, false);
            }
            CopyGoodDoc(dbs, src, result, asRefDoc);
            return result;
        }

        public static void CopyGoodDoc(DBSession dbs, Solvorio.Good.IGoodDocRef src, Solvorio.Good.IGoodDocRef dst, bool asRefDoc = true)
        {
            // The destination is checked against the purchase inquiry type. For an inquiry, the
            // flag passed after asRefDoc is forced false even when asRefDoc is true. For every
            // other destination it equals asRefDoc.
            bool asRefType = PurchaseDocTypeFactory.PurchaseInquiryType.IsAssignableFrom(dst.GetType());
            // The goods manager does the copy. The class's document-level and item-level extra
            // actions are passed along as callbacks.
            Solvorio.Good.CGoodMgr.CopyGoodDoc(dbs, src, dst, asRefDoc, asRefDoc && !asRefType, true, true, CopyDocExraAction, CopyItemExraAction);
        }
        #endregion
    }
}
