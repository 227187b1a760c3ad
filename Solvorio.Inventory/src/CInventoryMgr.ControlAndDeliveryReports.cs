/*
 * Builds the printable inventory reports of the inventory manager as CReport2 layouts. Each public
 * method gathers or receives its rows, writes a header line from the date range and filters, adds
 * the columns bound to row properties, and sets the rows as the report's DataSource.
 * RptGoodReqCtrl runs its own HQL queries and computes a running balance between purchase requests
 * and stock receipts. The other reports take ready documents or call other manager queries. The
 * goods-requests report and the goods-turnover comparison return null when nothing matches, and
 * the request-control report does so when it has neither an opening balance nor any rows.
 */
namespace Solvorio.Inventory
{
    using Solvorio.Common;
    using Solvorio.Good;
    using Solvorio.Resource;
    using Solvorio.Tree;
    using NHibernate;
    using NHibernate.Linq;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.CrossTab;
    using Stimulsoft.Report.CrossTab.Core;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    public partial class CInventoryMgr : IMgr
    {
        #region Reports
        //گزارش بستانکاري- بدهکاري درخواست خريد
        public CReport2 RptGoodReqCtrl(IGood xGood, CStock xStock, string xStartDate, string xEndDate)
        {
            // Single quotes in the start date are doubled so the date can sit inside the quoted
            // literal of the two "before" conditions, which are built by hand rather than through
            // Condition.Make.
            string xSafeStartDate = xStartDate?.Replace("'", "''");
            string xBeforeCondition = $"i.InvDoc.GenericDoc.DocDate < '{ xSafeStartDate }'";
            string xInvReqBeforeCondition = $"i.InvReq.GenericDoc.DocDate < '{ xSafeStartDate }'";
            string xDateCondition = Condition.Make("i.InvDoc.GenericDoc.DocDate", xStartDate, xEndDate);
            string xInvReqDateCondition = Condition.Make("i.InvReq.GenericDoc.DocDate", xStartDate, xEndDate);
            // Receipt items are narrowed to document type 1, the given stock and the given good;
            // request items get the same stock and good filters below.
            string xCondition = "i.InvDoc.InvDocType = 1";
            xCondition = Condition.Merge(xCondition, "i.InvDoc.Stock.ID = " + xStock.ID.ToString(), true);
            xCondition = Condition.Merge(xCondition, "i.Good.ID = " + xGood.ID.ToString(), true);


            string xInvReqCondition = "i.InvReq.class=" + InvDocTypeFactory.InvReqInType.ToString();
            xInvReqCondition = Condition.Merge(xInvReqCondition, "i.InvReq.Stock.ID = " + xStock.ID.ToString(), true);
            xInvReqCondition = Condition.Merge(xInvReqCondition, "i.Good.ID = " + xGood.ID.ToString(), true);
            // Four HQL queries are built. Two cover items inside the date range and two cover
            // items dated before the start date, which feed the opening balance.
            string q = "from CInvDocItem i where " + Condition.Merge(xCondition, xDateCondition, true);
            q += " order by i.InvDoc.GenericDoc.DocDate, i.InvDoc.ID";
            string qReq = "from CInvReqItem i where " + Condition.Merge(xInvReqCondition, xInvReqDateCondition, true);
            qReq += " order by i.InvReq.GenericDoc.DocDate, i.InvReq.ID";

            string qBefore = "from CInvDocItem i where " + Condition.Merge(xCondition, xBeforeCondition, true);
            qBefore += " order by i.InvDoc.GenericDoc.DocDate, i.InvDoc.ID";
            string qReqBefore = "from CInvReqItem i where " + Condition.Merge(xInvReqCondition, xInvReqBeforeCondition, true);
            qReqBefore += " order by i.InvReq.GenericDoc.DocDate, i.InvReq.ID";

            // All four lists are fetched on one session, and the session is closed before any
            // balance is computed, so the loops below work only on the loaded items.
            DBSession session = new DBSession(true, true);
            var xBeforeInvDocItems = session.GetList<IGoodDocRefItem>(qBefore);
            var xBeforeReqItems = session.GetList<IGoodDocRefItem>(qReqBefore);

            var xInvDocItems = session.GetList<IGoodDocRefItem>(q);
            var xReqItems = session.GetList<IGoodDocRefItem>(qReq);
            session.Close();

            // Only xRemainOpen is updated below; it starts as the opening balance and then becomes
            // the running balance.
            double xRemain = 0;
            double xRemainOpen = 0;

            // Opening balance is earlier requests minus earlier receipts. For example, requests of
            // 10 before the start date and receipts of 4 give an opening balance of 6.
            foreach (var item in xBeforeReqItems)
                xRemainOpen += item.Qty;


            foreach (var item in xBeforeInvDocItems)
                xRemainOpen -= item.Qty;

            // Receipts and requests are merged into one timeline ordered by document date and then
            // by item ID, so the running balance follows the order of the documents.
            var xItems = xInvDocItems.Union(xReqItems).OrderBy(item => item.DocDate).ThenBy(item => item.ID).ToList();

            // No report is produced when there is no opening balance and no activity in the range.
            if (xRemainOpen == 0 && xItems?.Count() == 0)
                return null;

            List<CGoodTurn> xGoodTurns = new List<CGoodTurn>();
            // The first row carries only the opening balance, under the "previous balance"
            // caption.
            xGoodTurns.Add(new CGoodTurn { Dsc = "مانده قبلي".Translate(), Remain = xRemainOpen });

            foreach (var item in xItems)
            {
                // Both kinds of item put their quantity in QtyIn. The direction of each item is
                // shown only through how it changes Remain.
                CGoodTurn g = new CGoodTurn()
                {
                    DocDate = item.DocDate,
                    DocNo = item.DocNo.ToString(),
                    DocTypeTitle = item.DocTypeTitle,
                    InvDocStatusTitle = item.DocStatusTitle,
                    Dsc = item.Dsc,
                    QtyIn = item.Qty
                };

                // A receipt reduces the outstanding request balance and a request raises it.
                // Continuing from an opening balance of 6, a receipt of 3 gives 3 and then a
                // request of 5 gives 8.
                if (item is CInvDocItem)
                    xRemainOpen -= item.Qty;
                else
                    xRemainOpen += item.Qty;

                g.Remain = xRemainOpen;
                xGoodTurns.Add(g);
            }
            // The header line is built from the from/to dates when they are present, plus the
            // good's code-name and unit name.
            string x = "";
            if (!CalrenorOther.Empty(xStartDate))
                x = x + " از ".Translate() + xStartDate;

            if (!CalrenorOther.Empty(xEndDate))
                x = x + " تا ".Translate() + xEndDate;

            if (xGood != null)
                x = x + " كالا: ".Translate() + xGood.CodeName + " واحد: ".Translate() + xGood.Unit.Name;


            CReport2 rpt = new CReport2();
            rpt.SetHeaderFont(FontSize.Large);
            rpt.SetBodyFont(FontSize.Large);
            rpt.SetHeaderFont(FontSize.Small);
            rpt.SetBodyFont(FontSize.Small);
            rpt.ReportTitle = "گزارش كنترل درخواست خريد با رسيد انبار كالا".Translate();
            // The filter header is written on row 1 across the full page width and centred.
            rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, x, 0, 1, rpt.PageWidth, ETextAnchor.Center,
                ContentAlignment.TopCenter, false);

            rpt.AddColumn(EReportCellType.PageHeaderEven, "", "تاريخ".Translate(), 18, false, "DocDate");
            rpt.AddColumn(EReportCellType.ColumnHeader, "", "شماره".Translate(), 10, false, "DocNo");
            rpt.AddColumn(EReportCellType.PageHeaderEven, "", "نوع".Translate(), 22, false, "DocTypeTitle");
            rpt.AddColumn(EReportCellType.PageHeaderEven, "", "وضعيت".Translate(), 15, false, "InvDocStatusTitle");
            rpt.AddColumn(EReportCellType.PageHeaderEven, "", "شرح".Translate(), 35, true, "Dsc");

            rpt.IncRemainColumnIndex = rpt.AddColumn(EReportCellType.Bottom, "", "مقدار".Translate(), 18, false,
                "QtyIn", ContentAlignment.TopRight, true);

            rpt.RemainColumnIndex = rpt.AddColumn(EReportCellType.Detail, "", "مانده".Translate(), 18, false,
                "Remain", ContentAlignment.TopRight, true);

            // Rows are CGoodTurn objects, so the column field names above refer to CGoodTurn
            // properties.
            rpt.DataSource = xGoodTurns;
            return rpt;
        }

        public CReport2 RptConvertToInvDoc(IList<CInvDoc> xInvDocs, string xInvDocTypeTitle, string xFromDate = "", string xToDate = "", string xSourceGoodDocInfoDsc = "")
        {
            // The date-range text has each part only when the matching date is not empty.
            string xDateRange = (!CalrenorOther.Empty(xFromDate) ? ("از تاريخ ".Translate() + xFromDate) : "") +
                (!CalrenorOther.Empty(xToDate) ? (" تا  ".Translate() + xToDate) : "");
            CReport2 rpt = new CReport2();
            rpt.ReportTitle = xInvDocTypeTitle + " انبار صادر شده براي ".Translate() + xSourceGoodDocInfoDsc + " " + xDateRange;
            // The header reads the date, kind and stock of the first document only. Callers must
            // pass at least one document, and the documents are expected to share these values.
            string xInvDocInfo = "تاريخ: ".Translate() + xInvDocs[0].DocDate + "     نوع: ".Translate() + xInvDocs[0].InvDocKindTitle +
                "     انبار: ".Translate() + xInvDocs[0].StockName;
            if (!CalrenorOther.Empty(xInvDocInfo))
                rpt.AddText("columnHeader",
                   EReportCellType.PageHeaderEven, xInvDocInfo,
                   0, 1, rpt.PageWidth, ETextAnchor.Right, ContentAlignment.MiddleCenter, false);

            // Rows are grouped by their document, and each group is headed by that document's
            // description.
            rpt.AddGroup("InvDoc.ID", "InvDoc.DocDescription");

            rpt.AddColumn(EReportCellType.ColumnHeader, "", "رديف".Translate(), 9, false, "LineNumber");
            rpt.AddColumn(EReportCellType.PageHeaderEven, "", "كالا".Translate(), 46, true, "Good.CodeName");
            rpt.AddColumn(EReportCellType.Detail, "", "مقدار".Translate(), 24, false, "InputQty");
            rpt.AddColumn(EReportCellType.PageHeaderEven, "", "واحد".Translate(), 16, false, "UnitName");

            // The data source is every item of every document, flattened into one list in document
            // order.
            rpt.DataSource = xInvDocs.SelectMany(i => i.Items).ToList();
            return rpt;
        }

        public CReport2 RptPrintDeliverySheet(CInvDoc xInvDoc)
        {
            CReport2 rpt = new CReport2();
            rpt.ReportTitle = "برگ خروج کالا".Translate();
            // xR is the header row cursor. It moves down as each line of header boxes is placed.
            int xR = 1;

            bool xIsCeAvailable = xInvDoc.CenterCode > 0;
            bool xIsPrAvailable = xInvDoc.ProjectCode > 0;

            // The first header row is split by x position. The right 130 units hold the detail
            // account name, and the remaining width is halved between the document number and the
            // date. With a page width of 190, the account name takes 60 to 190, the number takes
            // 30 to 60 and the date takes 0 to 30.
            rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, "تفصيلي : ".Translate() + xInvDoc.SubSbName, rpt.PageWidth - 130,
                xR, 130, ETextAnchor.Left);

            var xDocNoText = rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, "شماره : ".Translate() + xInvDoc.DocNo.ToString(),
                (rpt.PageWidth - 130) / 2, xR, (rpt.PageWidth - 130) / 2, ETextAnchor.Left);


            var xDocDateText = rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, "تاريخ : ".Translate() + xInvDoc.DocDate, 0, xR,
                (rpt.PageWidth - 130) / 2, ETextAnchor.Left);
            xR++;

            // Cost center and project share the right 130 units of the second row, 65 each when
            // both codes are positive and the full 130 when only one is.
            if (xIsCeAvailable || xIsPrAvailable)
            {
                if (xIsCeAvailable)
                {
                    rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, "مركزهزينه :".Translate() + xInvDoc.CenterName, rpt.PageWidth - 130, xR,
                           xIsPrAvailable ? 65 : 130, ETextAnchor.Left);
                    
                }

                if (xIsPrAvailable)
                    rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, "پروژه :".Translate() + xInvDoc.ProjectName, rpt.PageWidth - (xIsCeAvailable ? 65 : 130), xR,
                           xIsCeAvailable ? 65 : 130, ETextAnchor.Left);
                xR++;

                // The number and date boxes are made twice as tall so they span the extra cost
                // center/project row next to them.
                xDocNoText.Height = xDocNoText.Height * 2;

                xDocDateText.Height = xDocDateText.Height * 2;
            }

            rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, "توضيحات : ".Translate(), 0, xR, rpt.PageWidth,
                        ETextAnchor.Left);
            xR++;


            // Driver name, driver phone and car number share one row. Each box is made twice as
            // tall, so the cursor then moves by 2.
            var xDriverInfo = rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, "نام راننده : ".Translate(),
                rpt.PageWidth - 65, xR, 65, ETextAnchor.Left);

            xDriverInfo.Height = xDriverInfo.Height * 2;

            var xDriverTell = rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, "شماره تماس راننده : ".Translate(),
                                  rpt.PageWidth - 130, xR, 65, ETextAnchor.Left);

            xDriverTell.Height = xDriverTell.Height * 2;

            var xCarNo = rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, "شماره ماشين : ".Translate(), 0, xR,
                           rpt.PageWidth - 130, ETextAnchor.Left);

            xCarNo.Height = xCarNo.Height * 2;
            xR = xR + 2;

            // The address comes from the document's detail account comments and is empty when that
            // account is null.
            rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, "آدرس : ".Translate() + (xInvDoc.SubSb != null ? xInvDoc.SubSb.Comments : ""), 0, xR, rpt.PageWidth,
                        ETextAnchor.Left);

            xR++;

            rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, "تحويل گيرنده : ".Translate(), rpt.PageWidth - 130, xR, 130,
                        ETextAnchor.Left);

            rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, "تلفن : ".Translate(), 0, xR, rpt.PageWidth - 130,
                        ETextAnchor.Left);

            
            rpt.AddColumn(EReportCellType.ColumnHeader, "", "رديف".Translate(), 10, false, "LineNumber");
            // xHasTag is true when any item has a detail account whose code differs from the
            // document's own. The goods-name column then shrinks from 65 to 35 and a 30-wide
            // account column is added, so the two together still take 65.
            bool xHasTag = xInvDoc.Items.Any(x=> x.SubSb != null && x.SubSbCode != xInvDoc.SubSbCode);

            rpt.AddColumn(EReportCellType.PageHeaderEven, "", "شرح کالا".Translate(), xHasTag? 35 : 65, true, "GoodName");
            if(xHasTag)
                rpt.AddColumn(EReportCellType.PageHeaderEven, "", "تفصيلي".Translate(), 30, true, "SubSbName");

            // The three quantity columns share the group caption above them. Only the sent column
            // is bound to a field; the requested and remaining columns are given an empty field
            // name.
            rpt.AddColumn(EReportCellType.PageHeaderEven, "تعداد", "درخواستي".Translate(), 20, false, "");
            rpt.AddColumn(EReportCellType.PageHeaderEven, "تعداد", "ارسالي".Translate(), 27.5, false, "InputQtyTitle");
            rpt.AddColumn(EReportCellType.PageHeaderEven, "تعداد", "مانده".Translate(), 20, false, "");
            // The cursor is reset because the signature boxes go into the separate page footer,
            // starting at its own row 0.
            xR = 0;

            // Five signature boxes, each a fifth of the page width and four rows tall, are placed
            // from right to left at PageWidth minus k fifths, where k runs from 1 to 5.
            var firstXLeftText = rpt.AddText("pageFooter", EReportCellType.PageHeaderEven, "راننده : ".Translate(), rpt.PageWidth - rpt.PageWidth / 5, xR,
                rpt.PageWidth / 5, ETextAnchor.Left);

            firstXLeftText.Height = firstXLeftText.Height * 4;

            var secondXLeftText = rpt.AddText("pageFooter", EReportCellType.PageHeaderEven, "اقدام کننده : ".Translate(), rpt.PageWidth - rpt.PageWidth * 2 / 5, xR,
                rpt.PageWidth / 5, ETextAnchor.Left);

            secondXLeftText.Height = secondXLeftText.Height * 4;

            var thirdXLeftText = rpt.AddText("pageFooter", EReportCellType.PageHeaderEven, "تاييد کننده : ".Translate(), rpt.PageWidth - rpt.PageWidth * 3 / 5, xR,
                rpt.PageWidth / 5, ETextAnchor.Left);

            thirdXLeftText.Height = thirdXLeftText.Height * 4;

            var forthXLeftText = rpt.AddText("pageFooter", EReportCellType.PageHeaderEven, "تصويب کننده : ".Translate(), rpt.PageWidth - rpt.PageWidth * 4 / 5, xR,
                rpt.PageWidth / 5, ETextAnchor.Left);
            forthXLeftText.Height = forthXLeftText.Height * 4;
            var fifthXLeftText = rpt.AddText("pageFooter", EReportCellType.PageHeaderEven, "تحويل گيرنده(پروژه) : ".Translate(), rpt.PageWidth - rpt.PageWidth * 5 / 5, xR,
                rpt.PageWidth / 5, ETextAnchor.Left);
            fifthXLeftText.Height = fifthXLeftText.Height * 4;

            // Rows are the document's own items, so the column field names refer to item
            // properties.
            rpt.DataSource = xInvDoc.Items;
            return rpt;
        }

        public CReport2 RptCtrlGoodReq(string xTitle, string xStartDate, string xEndDate, CStock xStock, string xGoodCnd)
        {
            // The rows come from GetGoodReqs on the shared manager instance, filtered by dates,
            // stock and the goods condition text.
            var xGoodReqs = Instance().GetGoodReqs(xStartDate, xEndDate, xStock, xGoodCnd);

            if (xGoodReqs.Count <= 0)
            {
                return null;
            }
            CReport2 rpt = new CReport2();
            rpt.ReportTitle = xTitle;
            rpt.SetHeaderFont(FontSize.Large);
            rpt.SetBodyFont(FontSize.Small);

            // x stays null when both dates are empty, and then no header line is added. When only
            // the end date is set, concatenating it to null gives just the end-date text.
            string x = null;
            if (!CalrenorOther.Empty(xStartDate))
                x = " از تاريخ ".Translate() + xStartDate;

            if (!CalrenorOther.Empty(xEndDate))
                x += " تا تاريخ ".Translate() + xEndDate;

            int xR = 0;
            // The pre-increment puts the date header on row 1.
            if (x != null)
                rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, x, 0, ++xR, rpt.PageWidth, ETextAnchor.Left,
                    ContentAlignment.MiddleCenter, false);

            rpt.AddColumn(EReportCellType.ColumnHeader, "", "رديف".Translate(), 10, false, "LineNumber");
            // The code column width scales with the longest allowed goods code, at 2.5 units per
            // character.
            rpt.AddColumn(EReportCellType.ColumnHeader, "", "كالا".Translate(), 2.5 * GoodFactory.CodeMaxLen, false, "Good.Code");
            rpt.AddColumn(EReportCellType.PageHeaderEven, "", "نام كالا".Translate(), 50, true, "Good.Name");
            rpt.AddColumn(EReportCellType.Bottom, "", "درخواستهاي باز".Translate(), 20, false, "QtyIn",
                ContentAlignment.TopRight, true);
            rpt.AddColumn(EReportCellType.Bottom, "", "حواله هاي باز".Translate(), 18, false, "QtyOut",
                ContentAlignment.TopRight, true);
            rpt.AddColumn(EReportCellType.Bottom, "", "موجودي فعلي".Translate(), 18, false, "Supply",
                ContentAlignment.TopRight, true);
            rpt.AddColumn(EReportCellType.Bottom, "", "موجودي قابل اتكا".Translate(), 22, false, "Remain",
                ContentAlignment.TopRight, true);

            rpt.DataSource = xGoodReqs;
            return rpt;
        }

        public CReport2 RptCompareGoodTurn(
            string xStartDocDate, string xEndDocDate, int xInvDocStatus, EInvDocType xInvDocType, bool xPrice, string xColumn, string xStockCondition,
            string xInvDocKindCondition, string xGoodCondition, string xSubSbCondition, string xCndText, List<TextValue> xColumnList)
        {
            // The rows come from the overload with the same name that takes the filter strings and
            // the column selector. This method only lays out what that overload returns.
            var xItems = RptCompareGoodTurn(xStartDocDate, xEndDocDate, xInvDocStatus, xInvDocType, xPrice, xStockCondition,
                xInvDocKindCondition, xGoodCondition, xSubSbCondition, xColumn);
            if (xItems?.Count == 0)
                return null;

            // The date range is placed in front of the caller's condition text, which then becomes
            // the centred header line.
            xCndText = (!CalrenorOther.Empty(xStartDocDate) ? ("از ".Translate() + xStartDocDate) : "") +
                (!CalrenorOther.Empty(xEndDocDate) ? (" تا ".Translate() + xEndDocDate) : "") + xCndText;
            CReport2 rpt = new CReport2();
            rpt.ReportTitle = "گزارش مقايسه گردش كالا از ".Translate() + CInvDoc.GetFarsiInvDocType2((int)xInvDocType, xPrice);
            // Because && binds tighter than ||, the page turns landscape when prices are shown
            // with more than one column, or when there are more than three columns in any case.
            if (xPrice && xColumnList.Count > 1 || xColumnList.Count > 3)
                rpt.Orientation = StiPageOrientation.Landscape;
            rpt.AddText("columnHeader", EReportCellType.PageHeaderEven, xCndText, 0, 1, rpt.PageWidth, ETextAnchor.Center,
                ContentAlignment.MiddleCenter, false);

            rpt.AddColumn(EReportCellType.ColumnHeader, "", "رديف".Translate(), 12, false, "LineNumber");
            rpt.AddColumn(EReportCellType.ColumnHeader, "", "شماره".Translate(), 20, false, "GoodCode");
            rpt.AddColumn(EReportCellType.PageHeaderEven, "", "شرح كالا".Translate(), 40, true, "GoodName");
            rpt.AddColumn(EReportCellType.PageHeaderEven, "", "واحد".Translate(), 18, false, "UnitName");

            foreach (var x in xColumnList)
            {
                // Each selected column is read through GetItem with the column's value as its key.
                string xCol = $"GetItem({x.Value.ToString()})";

                rpt.AddColumn(EReportCellType.Bottom, xPrice ? x.Text : "",
                    xPrice ? "مقدار".Translate() : x.Text,
                    20, false, xCol, ContentAlignment.TopRight, false, true);

                if (xPrice)
                {
                    // The amount for the same column is read with the negated key. A column value
                    // of 3 reads quantity through GetItem(3) and amount through GetItem(-3), and
                    // both cells share the column's text as their group caption.
                    xCol = $"GetItem({(-1 * CalrenorOther.Val(x.Value)).ToString()})";
                    rpt.AddColumn(EReportCellType.Detail, x.Text, "مبلغ".Translate(), 26, false,
                    xCol, ContentAlignment.TopRight, false, true);
                }
            }

            // A quantity total is always appended after the per-column cells, and an amount total
            // is appended only when prices are shown.
            rpt.AddColumn(EReportCellType.Bottom, "", "جمع مقدار".Translate(), 20, false, "QtySum", ContentAlignment.TopRight,
                false, true);

            if (xPrice)
                rpt.AddColumn(EReportCellType.Detail, "", "جمع مبلغ".Translate(), 26, false,
                    "AmountSum", ContentAlignment.TopRight, false, true);
            rpt.DataSource = xItems;

            return rpt;
        }
        #endregion
    }
}
