/*
 * Builds two purchase reports as CReport2 objects for the partial CPurchaseMgr class. Each method
 * turns its filter strings into a query condition, runs a query through a DBSession, maps the rows
 * into report records, and then lays out the report's title, header lines, groups and columns over
 * that data. RptSomOrdersStatus compares quantities on purchase orders with quantities on purchase
 * invoices that refer to them, as a summary or a detailed listing. RptPurchaseGoodGroup totals
 * invoice amounts and taxes per vendor and per parent node of the goods tree. Both return null
 * when the query yields no rows, so callers must handle a null report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Treasury;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Solvorio.Purchase
{

    #region CPurchaseMgr
    public partial class CPurchaseMgr
    {
        /// <summary>
        /// Reports how much of each purchase order has been invoiced. In summary mode it makes one
        /// row per order and good. In detail mode it makes one row per matching invoice line,
        /// grouped by good and vendor. xHasRemain and xDelivered select rows: with both set or both
        /// clear every row is kept, with only xHasRemain rows where ordered exceeds invoiced, with
        /// only xDelivered rows where invoiced reaches the ordered amount. xVendorCnd is merged
        /// into the query text as given. xVendorCndTitle is only printed as a header line.
        /// </summary>
        public CReport2 RptSomOrdersStatus(string xFromDocDate, string xToDocDate, string xStartDocNo, string xEndDocNo, string xVendorCnd, string xVendorCndTitle,
                                                    bool xIsSummary, bool xHasRemain, bool xDelivered)
        {
            string lFromToDocNoCnd = null;
            // Caption for the report header, built from translated fragments around the raw date
            // strings. It is built whether or not the dates are empty.
            string lFromToDateCnd = "از تاريخ ".Translate() + xFromDocDate + " تا تاريخ ".Translate() + xToDocDate;
            bool lIsSummary = xIsSummary;
            // Base condition on the order's date range. The order number range and access rules
            // are merged into it below, so every query in this method filters on the purchase
            // order "o".
            string lDocCnd = Solvorio.Common.Condition.Make("o.GenericDoc.DocDate", xFromDocDate, xToDocDate);
            // Document number bounds are applied when at least one of them is given, whether or
            // not date bounds are given.
            if (!(CalrenorOther.Empty(xStartDocNo) && CalrenorOther.Empty(xEndDocNo)))
            {
                // When only the end number is given, lFromToDocNoCnd starts as null and the +=
                // yields just the "to" part.
                if (!CalrenorOther.Empty(xStartDocNo))
                    lFromToDocNoCnd = "از شماره ".Translate() + xStartDocNo;
                if (!CalrenorOther.Empty(xEndDocNo))
                    lFromToDocNoCnd += " تا شماره ".Translate() + xEndDocNo;
                lDocCnd = Solvorio.Common.Condition.Merge(lDocCnd, Solvorio.Common.Condition.Make("o.GenericDoc.DocNo", xStartDocNo, xEndDocNo), true);
            }
            // Adds the document-kind condition from AccessMgr and the caller's vendor condition,
            // so users only see the document kinds their access allows.
            lDocCnd = Condition.Merge(lDocCnd, Solvorio.AccessControl.AccessMgr.Instance().GetDocKindCondition("o.GenericDoc.DocKind"), xVendorCnd);
            // The session is closed in the finally block, including on the early null return and
            // when a query throws.
            DBSession lSS = new DBSession(false);
            // Holds the current run of detail rows that share a good and a vendor. Only the detail
            // branch uses it.
            ArrayList lAList = new ArrayList();
            CReport2 lReport = null;
            ArrayList lList = new ArrayList();
            try
            {
                if (lIsSummary)
                {
                    CRptOrderStatus lData;
                    // The correlated subquery sums the invoiced quantity of the same good over all
                    // invoices whose RefDoc is this order. Column 6 sums the ordered quantity over
                    // the order's lines for that good. Columns 0–9 are read by position below, so
                    // the select list order must not change.
                    foreach (System.Array lRow in lSS.GetList(@"Select
                        o.ID,
                        o.GenericDoc.DocNo,
                        o.GenericDoc.DocDate,
                        oi.Good.Code,
                        oi.Good.Name,
                        oi.Good.Unit.Name,
                        sum(oi.Qty),
                        o.Vendor.Name,
                        o.Vendor.ID,
                        ( 
                        select
                        sum(di.Qty)
                        from " + PurchaseDocTypeFactory.PurchaseInvoiceType?.ToString() + @" d inner join d.Items di
                        Where d.GenericDoc.RefDoc=o.ID and di.Good.ID=oi.Good.ID
                        )
                        from CPurchaseOrder o inner join o.Items oi
                        where " + lDocCnd + " group by o.GenericDoc.DocNo, o.GenericDoc.DocDate, o.ID, o.Vendor.Name, o.Vendor.ID, " +
                                        @"oi.Good.ID, oi.Good.Code, oi.Good.Name, oi.Good.Unit.Name
                        order by o.GenericDoc.DocNo, o.Vendor.Name, oi.Good.Name "))
                    {
                        lData = new CRptOrderStatus();
                        lData.GoodCode = Convert.ToInt64(lRow.GetValue(3));
                        lData.GoodName = Convert.ToString(lRow.GetValue(4));
                        lData.UnitName = Convert.ToString(lRow.GetValue(5));
                        lData.Qty = Convert.ToDouble(lRow.GetValue(6));
                        // Column 9 is the subquery result: the quantity invoiced against this
                        // order for this good.
                        lData.TotalDeliveriedQty = Convert.ToDouble(lRow.GetValue(9));
                        lData.OrderNo = Convert.ToInt32(lRow.GetValue(1));
                        lData.VendorName = Convert.ToString(lRow.GetValue(7));
                        lData.VendorID = Convert.ToInt32(lRow.GetValue(8));
                        lData.OrderDate = Convert.ToString(lRow.GetValue(2));
                        // Example: ordered 10, invoiced 4. The row is kept with only xHasRemain
                        // (10 > 4), dropped with only xDelivered, and kept when both flags are set
                        // or both are clear.
                        if ((xHasRemain && xDelivered) || (!xHasRemain && !xDelivered) || (xHasRemain && lData.Qty > lData.TotalDeliveriedQty) || (xDelivered && lData.Qty <= lData.TotalDeliveriedQty))
                            lList.Add(lData);
                    }
                }
                else
                {
                    // Joins each invoice line to the order its invoice refers to, on the same
                    // good. Each row is one invoice line with the summed order quantity for that
                    // good in column 14. Sorting is by order date and number, then invoice date,
                    // then order, vendor and good. The grouping below depends on rows for the same
                    // good and vendor coming one after another.
                    IList lOrdersList = lSS.GetList(@"Select 
                    o.ID,
                    dsi.Good.Code,
                    dsi.Good.ID, 
                    dsi.Good.Name, 
                    dsi.Good.Unit.Name,
                    dsi.UnitAmount,
                    dsi.Qty,
                    o.GenericDoc.DocNo, 
                    ds.GenericDoc.DocNo, 
                    dsi.Dsc,
                    ds.GenericDoc.DocDate, 
                    o.GenericDoc.DocDate,
                    ds.Vendor.Name,
                    ds.Vendor.ID,
                    sum(oi.Qty) From " + PurchaseDocTypeFactory.PurchaseInvoiceType.ToString() + @" ds inner join ds.Items dsi, CPurchaseOrder o inner join o.Items oi 
                    Where " + lDocCnd + @" and ds.GenericDoc.RefDoc=o and dsi.Good=oi.Good 
                    Group by o.ID, dsi.Good.Code, dsi.Good.ID, dsi.Good.Name, dsi.Good.Unit.Name, dsi.UnitAmount, dsi.Qty, o.GenericDoc.DocNo, ds.GenericDoc.DocNo, 
                                dsi.Dsc, ds.GenericDoc.DocDate, o.GenericDoc.DocDate, ds.Vendor.Name, ds.Vendor.ID, dsi.ID, dsi.Good.Unit.Name
                    order by o.GenericDoc.DocDate, o.GenericDoc.DocNo, ds.GenericDoc.DocDate, o.ID, ds.Vendor.ID, ds.Vendor.Name, dsi.Good.Name, dsi.Good.ID ");
                    
                    IList lSourceReport = new ArrayList();

                    foreach (System.Array lRow in lOrdersList)
                    {
                        CRptOrderStatus lData = new CRptOrderStatus();

                        // Column positions: 1 good code, 2 good ID, 3 name, 4 unit, 5 unit price,
                        // 6 invoice line quantity, 7 order number, 8 invoice number, 9
                        // description, 11 order date, 12–13 vendor, 14 summed order quantity.
                        lData.GoodCode = Convert.ToInt64(lRow.GetValue(1));
                        lData.GoodID = Convert.ToInt32(lRow.GetValue(2));
                        // Qty holds the ordered amount, and TotalDeliveriedQty holds only this
                        // invoice line's quantity. The run total is built up later.
                        lData.Qty = Convert.ToDouble(lRow.GetValue(14));
                        lData.GoodName = Convert.ToString(lRow.GetValue(3));
                        lData.UnitName = Convert.ToString(lRow.GetValue(4));
                        lData.UnitAmount = Convert.ToDouble(lRow.GetValue(5));
                        lData.TotalDeliveriedQty = Convert.ToDouble(lRow.GetValue(6));
                        lData.DocNo = Convert.ToInt32(lRow.GetValue(8));
                        // DocDate is taken from column 11, the order's date, not from the invoice
                        // date in column 10.
                        lData.DocDate = Convert.ToString(lRow.GetValue(11));
                        lData.Dsc = Convert.ToString(lRow.GetValue(9));
                        lData.OrderNo = Convert.ToInt32(lRow.GetValue(7));
                        lData.VendorName = Convert.ToString(lRow.GetValue(12));
                        lData.VendorID = Convert.ToInt32(lRow.GetValue(13));
                        lSourceReport.Add(lData);
                    }
                        
                    // lCurrVendorID and lCurrGoodID start at -1 so the first row always opens a
                    // new run.
                    ArrayList lFinalReport = new ArrayList();
                    int lCurrVendorID = -1;
                    int lCurrGoodID = -1;
                    double lTotalQtyDeliveried = 0;
                    // The loop goes one step past the last row on purpose. That extra pass has no
                    // item and flushes the final run.
                    for (int lIndex = 0; lIndex <= lSourceReport.Count; lIndex++)
                    {
                        // On the extra pass lDataItem is null. The checks below test for the
                        // sentinel index before reading lDataItem, so it is never dereferenced.
                        CRptOrderStatus lDataItem = (lIndex == lSourceReport.Count ? null : (CRptOrderStatus)lSourceReport[lIndex]);
                        // A run ends when the good or the vendor differs from the previous row, or
                        // at the sentinel pass.
                        if (lIndex == lSourceReport.Count || lDataItem.GoodID != lCurrGoodID || lDataItem.VendorID != lCurrVendorID)
                        {
                            if (lAList.Count > 0)
                            {
                                if ((!xHasRemain && !xDelivered) || ((xHasRemain && xDelivered) || (xHasRemain && (lAList[0] as CRptOrderStatus).Qty > lTotalQtyDeliveried) || (xDelivered && (lAList[0] as CRptOrderStatus).Qty <= lTotalQtyDeliveried)))
                                {
                                    // Each kept row's GoodName gets the ordered and the total
                                    // invoiced quantity appended, so the good group header built
                                    // later can show them.
                                    foreach (CRptOrderStatus lRow in lAList)
                                        lRow.GoodName = lRow.GoodName + " مقدار سفارش : ".Translate() +  lRow.Qty.ToString() + " مقدار فاكتور شده: ".Translate()  + lTotalQtyDeliveried.ToString();
                                    lList.AddRange(lAList);
                                }
                            }
                            // Resets the run state. At the sentinel the current IDs go back to -1.
                            lAList.Clear();
                            lTotalQtyDeliveried = 0;
                            lCurrVendorID = lDataItem == null ? -1 : lDataItem.VendorID;
                            lCurrGoodID = lDataItem == null ? -1 : lDataItem.GoodID;
                        }
                        if (lDataItem != null)
                        {
                            lAList.Add(lDataItem);
                            lTotalQtyDeliveried += lDataItem.TotalDeliveriedQty;
                        }
                    }
                    lList.AddRange(lAList);
                }
                // No matching rows means no report: the method returns null instead of an empty
                // report.
                if (lList.Count == 0)
                    return null;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                lSS.Close();
            }

            #region Designing Report

            lReport = new CReport2();
            lReport.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
            lReport.Alignment = Solvorio.Common.EAlignment.Right2Left;
            // When both flags are set, the caption for xDelivered wins over the one for
            // xHasRemain.
            string lFilterCaption = xDelivered ? " فاكتور شده ".Translate() : xHasRemain ? " مانده دار ".Translate() : "";
            if (lIsSummary)
                lReport.ReportTitle = "گزارش خلاصه وضعيت".Translate() + " " + PurchaseOrderTitle + " " + lFilterCaption;
            else
                lReport.ReportTitle = "گزارش تشريحي وضعيت".Translate() + " " + PurchaseOrderTitle + " " + lFilterCaption;
            lReport.SetHeaderFont();
            lReport.SetBodyFont();
            int lIndex2 = 0;
            // Header lines are stacked: each added text takes the next row index through
            // ++lIndex2.
            if (lFromToDateCnd != null)
                lReport.AddText("columnHeader", EReportCellType.Text, lFromToDateCnd, 0, ++lIndex2, lReport.PageWidth, ETextAnchor.CenterCenter);
            if (!CalrenorOther.Empty(xVendorCndTitle))
                lReport.AddText("columnHeader", EReportCellType.Text, xVendorCndTitle, 0, ++lIndex2, lReport.PageWidth, ETextAnchor.CenterRight);
            if (lIsSummary)
            {
                // Summary rows are grouped by order number, with a header expression that shows
                // the translated label and OrderNo.
                lReport.AddGroup("OrderNo", "\"" + "سفارش: ".Translate() + "\"" + " + GetData(\"OrderNo\")", true, true);
                lReport.AddColumn(EReportCellType.Data, "", "رديف".Translate(), 12, false, "LineNumber", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                lReport.AddColumn(EReportCellType.Data, "", "سفارش".Translate(), 15, false, "OrderNo", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                lReport.AddColumn(EReportCellType.Text, "", "تاريخ سفارش".Translate(), 20, false, "OrderDate", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                lReport.AddColumn(EReportCellType.Text, "", "فروشنده".Translate(), 60, true, "VendorName", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                // The good code column width grows with the longest allowed good code, at 2.5
                // units per character.
                lReport.AddColumn(EReportCellType.Data, "", "كد كالا".Translate(), 2.5 * GoodFactory.CodeMaxLen, false, "GoodCode", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                lReport.AddColumn(EReportCellType.Text, "", "نام كالا".Translate(), 45, true, "GoodName", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                lReport.AddColumn(EReportCellType.Text, "", "واحد".Translate(), 15, false, "UnitName", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                lReport.AddColumn(EReportCellType.Data, "", "مقدار سفارش".Translate(), 20, false, "Qty", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                // The invoiced and remaining columns are hidden only when xDelivered is set
                // without xHasRemain.
                if (!xDelivered || (xDelivered && xHasRemain))
                {
                    lReport.AddColumn(EReportCellType.Data, "", "مقدار فاكتور".Translate(), 20, false, "TotalDeliveriedQty", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                    lReport.AddColumn(EReportCellType.Data, "", "مانده".Translate(), 13, false, "RemainedQty", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                }
            }
            else
            {
                // The first three groups all break on OrderNo and differ only in caption, so order
                // number, date and vendor appear as stacked headers for one order. The DocDate
                // shown there is the order's date.
                lReport.AddGroup("OrderNo", "\"" + "سفارش: ".Translate() + "\"" + " + GetData(\"OrderNo\")", true, true);
                lReport.AddGroup("OrderNo", "\"" + "تاريخ: ".Translate() + "\"" + " + GetData(\"DocDate\")", true, true);
                lReport.AddGroup("OrderNo", "\"" + "فروشنده: ".Translate() + "\"" + " + GetData(\"VendorName\")", true, true);
                // The innermost group breaks on GoodID. Its caption shows GoodName, which was
                // extended above with the quantity totals.
                lReport.AddGroup("GoodID", "\"" + "كالا: ".Translate() + "\"" + " + GetData(\"GoodName\")", true, true);
                lReport.PagingGroupIndex = -1;
                lReport.AddColumn(EReportCellType.Data, "", "رديف".Translate(), 12, false, "LineNumber", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                lReport.AddColumn(EReportCellType.Data, "", PurchaseInvoiceTitle, 18, false, "DocNo", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                lReport.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 20, false, "DocDate", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                lReport.AddColumn(EReportCellType.Data, "", "مقدار فاكتور".Translate(), 18, false, "TotalDeliveriedQty", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                lReport.AddColumn(EReportCellType.Text, "", "واحد".Translate(), 13, false, "UnitName", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                lReport.AddColumn(EReportCellType.Money, "", "بهاي واحد".Translate(), 18, false, "UnitAmount", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
                // The description column is added only when the app configuration has UsePurchase
                // set.
                if (AppConfig.Instance(false).UsePurchase)
                    lReport.AddColumn(EReportCellType.Text, "", "توضيح".Translate(), 15, true, "Dsc", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
            }
            // Report fields bind to CRptOrderStatus properties by name, so the names in AddColumn
            // must match those properties.
            lReport.DataSource = lList;
            #endregion

            return lReport;
        }

        /// <summary>
        /// Reports purchase invoice totals per vendor and per goods-tree parent node. xStartDocNo
        /// and xEndDocNo are not read here: any number filtering must arrive through
        /// xDocNoDocKindCnd, and xRangeNo is only printed as a header line.
        /// </summary>
        public CReport2 RptPurchaseGoodGroup(string xGoodCnd, string xGoodCndTitle, string xVendorCnd, string xVendorCndTitle, string xDocNoDocKindCnd, string xDocStatusCnd, string xDocStatusTitle,
                                                    string xStartDocDate, string xEndDocDate, string xStartDocNo, string xEndDocNo, string xRangeNo)
        {
            Type lPurchaseItemType = PurchaseDocTypeFactory.PurchaseDocItemType;
            // Merges date range, vendor, good, status and number/kind filters. It adds three more
            // rules: only rows where IsIdle is 0 or null, only documents of the purchase invoice
            // class, and a join of the goods-tree leaf to the item's good through BizRef. That
            // join is needed because the leaf is listed in the FROM clause without a join
            // condition.
            string lCondition = Condition.Merge(Condition.Make("purchaseDoc.GenericDoc.DocDate", xStartDocDate, xEndDocDate), xVendorCnd, xGoodCnd, xDocStatusCnd, xDocNoDocKindCnd,
                "isnull(purchaseDoc.IsIdle, 0) = 0", String.Format("(purchaseDoc.class= {0})", PurchaseDocTypeFactory.PurchaseInvoiceType), "leaf.BizRef.ID = good.ID");
            // EconomicalCodeSSN falls back to the SSN only when the economical code is empty and
            // vendor.IsReal is 1. Tax and toll add up only for documents whose HasTax is not 0,
            // with null amounts counted as 0.
            string lSelectField =
            @"vendor.Name As VendorName,
            vendor.FullAddress,
            Case When IsNull(vendor.EconomicalCode, '')='' And vendor.IsReal=1 Then vendor.SSN Else vendor.EconomicalCode End As EconomicalCodeSSN,
            parent.Name as GoodNodeName,
            Sum(i.PureAmount-i.DiscountAmount) As Amount,
            Sum(Case purchaseDoc.HasTax When 0 Then 0 Else IsNull(i.TaxAmount,0.0)+IsNull(i.TollAmount,0.0) End) As TaxAndTollAmount
            ";

            // Placeholders: 0 select list, 1 item type, 2 goods-tree leaf type, 3 merged
            // condition. Rows come out ordered by vendor name, then parent node name.
            string lSQL = String.Format(@"Select {0} From {1} i
                         left join i.Good good left join i.PurchaseDoc purchaseDoc left join purchaseDoc.Vendor vendor,
                         {2} leaf left join leaf.Parent parent Where {3}
                          Group by parent.Name, vendor.Name, vendor.City, vendor.Address, vendor.EconomicalCode, vendor.SSN, vendor.PersonType
                          Order by vendor.Name, parent.Name ", lSelectField, lPurchaseItemType, GoodFactory.LeafType.ToString(), lCondition);

            DBSession lSS = new DBSession(false);
            IList lList = lSS.GetList(lSQL);
            lSS.Close();

            // A query with no rows makes the method return null instead of an empty report.
            if (lList != null && lList.Count == 0)
                return null;

            ArrayList lAList = new ArrayList();
            // Each row becomes an anonymous object read by position in select-list order. Example:
            // Amount 1000 and tax 90 give TotalAmount 1090.
            foreach (object[] lRow in lList)
                lAList.Add(new
                {
                    VendorName = Convert.ToString(lRow[0]),
                    FullAddress = Convert.ToString(lRow[1]),
                    EconomicalCodeSSN = Convert.ToString(lRow[2]),
                    GoodNodeName = Convert.ToString(lRow[3]),
                    Amount = Convert.ToDouble(lRow[4]),
                    TaxAndtollAmount = Convert.ToDouble(lRow[5]),
                    TotalAmount = Convert.ToDouble(lRow[4]) + Convert.ToDouble(lRow[5])
                });

            #region Designing Report

            CReport2 lReport = new CReport2();
            lReport.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;
            lReport.Alignment = Solvorio.Common.EAlignment.Right2Left;
            lReport.ReportTitle = "گزارش خريد به تفكيك گروه كالا".Translate();
            lReport.SetHeaderFont();
            lReport.SetBodyFont();
            // Each added header line moves lIndex down one row.
            int lIndex = 0;
            String lFromToDocDate = "از تاريخ ".Translate() + xStartDocDate + " تا تاريخ ".Translate() + xEndDocDate;
            if (!CalrenorOther.Empty(lFromToDocDate))
                lReport.AddText("columnHeader", EReportCellType.Text, lFromToDocDate, 0, ++lIndex, lReport.PageWidth, ETextAnchor.TopCenter, ContentAlignment.MiddleCenter, false);
            if (!CalrenorOther.Empty(xRangeNo))
                lReport.AddText("columnHeader", EReportCellType.Text, xRangeNo, 0, ++lIndex, lReport.PageWidth, ETextAnchor.TopCenter, ContentAlignment.MiddleCenter, false);
            if (!CalrenorOther.Empty(xDocStatusTitle))
                lReport.AddText("columnHeader", EReportCellType.Text, "وضعيت : ".Translate() + xDocStatusTitle, 0, ++lIndex, lReport.PageWidth, ETextAnchor.TopCenter, ContentAlignment.MiddleCenter, false);
            if (!CalrenorOther.Empty(xVendorCndTitle))
                lReport.AddText("columnHeader", EReportCellType.Text, xVendorCndTitle, 0, ++lIndex, lReport.PageWidth, ETextAnchor.CenterRight, ContentAlignment.MiddleCenter, false);
            string lGoodCndTitle = xGoodCndTitle;
            if (!CalrenorOther.Empty(lGoodCndTitle))
                lReport.AddText("columnHeader", EReportCellType.Text, lGoodCndTitle, 0, ++lIndex, lReport.PageWidth, ETextAnchor.TopCenter, ContentAlignment.MiddleCenter, false);

            // Shared width for the three money columns.
            int lDataField = 28;

            lReport.AddColumn(EReportCellType.Data, "", "رديف".Translate(), 12, false, "LineNumber", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
            lReport.AddColumn(EReportCellType.Text, "", "فروشنده".Translate(), 45, false, "VendorName", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
            lReport.AddColumn(EReportCellType.Text, "", "نشاني".Translate(), 100.0, true, "FullAddress", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
            lReport.AddColumn(EReportCellType.Text, "", "كد اقتصادي".Translate(), 24, false, "EconomicalCodeSSN", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
            lReport.AddColumn(EReportCellType.Text, "", "گروه كالا".Translate(), 10 + 2.5 * GoodFactory.CodeMaxLen, false, "GoodNodeName", ContentAlignment.TopRight, false, false, Solvorio.Common.EAggType.None);
            lReport.AddColumn(EReportCellType.Money, "", "مبلغ با تخفيف".Translate(), lDataField, false, "Amount", ContentAlignment.TopRight, false, true, Solvorio.Common.EAggType.None);
            // The binding name "TaxAndtollAmount", with a lowercase t, must match the anonymous
            // object's property exactly, or the column will not find its data.
            lReport.AddColumn(EReportCellType.Money, "", "ماليات".Translate(), lDataField, false, "TaxAndtollAmount", ContentAlignment.TopRight, false, true, Solvorio.Common.EAggType.None);
            lReport.AddColumn(EReportCellType.Money, "", "جمع مبلغ".Translate(), lDataField, false, "TotalAmount", ContentAlignment.TopRight, false, true, Solvorio.Common.EAggType.None);

            // Column bindings are resolved by property name against these anonymous objects.
            lReport.DataSource = lAList;

            #endregion

            return lReport;
        }
    }
    #endregion

}
