/*
 * Builds three inventory reports from inventory document items: a per-good comparison of summed
 * quantity and amount broken down by one chosen document column, a goods supply list, and a good
 * turnover control report. The comparison method builds a query condition from optional filters
 * and runs one grouped query in a short-lived DBSession. It then folds consecutive rows of the
 * same good into one result object. The two CReport2 builders fetch their rows through the
 * singleton manager and return null when nothing matches; otherwise they compose a subtitle from
 * the given filters, add columns according to flags and manager settings, and bind the rows as the
 * data source.
 */
namespace Solvorio.Inventory
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Solvorio.Good;
    using Solvorio.Common;
    using Solvorio.Resource;

    public partial class CInventoryMgr : IMgr
    {
        // Compare GoodTurn
        List<CRptCompareGoodTurn> RptCompareGoodTurn(string xStartDate, string xEndDate, int xInvDocStatus,
            EInvDocType xInvDocType, bool xPrice, string xStockCondition, string xInvDocKindCondition,
            string xGoodCondition, string xSubSbCondition, string xColumn)
        {
            // The condition starts by keeping only items whose document kind affects supply. Each
            // later filter is merged in with Condition.Merge only when its argument is set, so
            // with every filter empty the query still keeps this clause and the document type
            // clause.
            string stCnd = "i.InvDoc.InvDocKind.EffectInSupply = 1";
            if (xPrice)
            {
                // When xPrice is set, the result narrows further to document kinds that also
                // affect pricing.
                stCnd = Condition.Merge(stCnd, "i.InvDoc.InvDocKind.EffectInPricing = 1");
            }
            // A date clause is added when either bound is given, so an open-ended range works;
            // both strings are passed to Condition.Make whether empty or not.
            if (!CalrenorOther.Empty(xStartDate) || !CalrenorOther.Empty(xEndDate))
            {
                stCnd = Condition.Merge(stCnd, Condition.Make("i.InvDoc.GenericDoc.DocDate", xStartDate, xEndDate));
            }
            // xInvDocStatus is treated as a bit mask tested against the combined status flags. For
            // example, a mask of 6 keeps a document whose DocStatus|QtyStatus is 4, because 4 & 6
            // = 4 > 0, but drops one whose value is 1.
            if (xInvDocStatus > 0)
            {
                stCnd = Condition.Merge(stCnd, "(i.InvDoc.GenericDoc.DocStatus | i.InvDoc.QtyStatus) & " +
                    xInvDocStatus.ToString() + " > 0");
            }
            // The document type filter is always applied, using the enum's integer value.
            stCnd = Condition.Merge(stCnd, "i.InvDoc.InvDocType = " + ((int) xInvDocType).ToString());
            if (!CalrenorOther.Empty(xStockCondition))
            {
                // Each condition argument is a format template whose {0} is replaced by the path
                // being filtered. For example, a template "{0} = 5" becomes "i.InvDoc.Stock.ID =
                // 5".
                stCnd = Condition.Merge(stCnd, string.Format(xStockCondition, "i.InvDoc.Stock.ID"));
            }
            if (!CalrenorOther.Empty(xInvDocKindCondition))
            {
                stCnd = Condition.Merge(stCnd, string.Format(xInvDocKindCondition, "i.InvDoc.InvDocKind.ID"));
            }
            if (!CalrenorOther.Empty(xGoodCondition))
            {
                stCnd = Condition.Merge(stCnd, string.Format(xGoodCondition, "i.Good.ID"));
            }
            if (!CalrenorOther.Empty(xSubSbCondition))
            {
                stCnd = Condition.Merge(stCnd, string.Format(xSubSbCondition, "i.InvDoc.SubSb.ID"));
            }
            // The same field list is used for select, group by and order by. xColumn names an
            // InvDoc property whose ID becomes the breakdown key; with "Stock", the fifth field is
            // i.InvDoc.Stock.ID. Because the list begins with the trimmed good code, ordering
            // keeps all rows of one good adjacent, and the loop below depends on that.
            string flds = "ltrim(i.Good.Code), i.Good.ID, i.Good.Name, i.Good.Unit.Name, " +
                "i.InvDoc." + xColumn + ".ID";
            string st = "select " + flds + ", sum(i.Qty), sum(i.Amount) from CInvDocItem i";
            if (!CalrenorOther.Empty(stCnd))
            {
                st = st + " where " + stCnd;
            }
            st = st + " group by " + flds;
            st = st + " order by " + flds;

            // The session is opened only for this query and closed before the rows are processed;
            // everything needed afterwards is in lst.
            var xSession = new DBSession(true, true);
            var lst = xSession.GetList(st);
            xSession.Close();

            var ret = new List<CRptCompareGoodTurn>();
            int krGoodId = 0;
            CRptCompareGoodTurn xGoodTurn = null;
            // Each row holds one good and breakdown value with its two sums. A new
            // CRptCompareGoodTurn starts whenever the good ID differs from the previous row's, so
            // rows of one good that were not adjacent would produce separate entries.
            foreach (Array ar in lst)
            {
                int nGoodId = CalrenorOther.GetIntArrayValue(ar, 1); // i.Good.ID
                if (krGoodId != nGoodId)
                {
                    xGoodTurn = new CRptCompareGoodTurn();
                    xGoodTurn.GoodCode = CalrenorOther.GetLongArrayValue(ar, 0);
                    xGoodTurn.GoodName = CalrenorOther.GetStringArrayValue(ar, 2);
                    xGoodTurn.UnitName = CalrenorOther.GetStringArrayValue(ar, 3);
                    ret.Add(xGoodTurn);
                    krGoodId = nGoodId;
                }
                var nStockId = CalrenorOther.GetIntArrayValue(ar, 4); // i.InvDoc.<xColumn>.ID
                var nQty = CalrenorOther.GetDoubleArrayValue(ar, 5); // sum(i.Qty)
                var nAmount = CalrenorOther.GetDoubleArrayValue(ar, 6); // sum(i.Amount)
                // Quantity and amount share one value store. The quantity is keyed by the
                // breakdown ID and the amount by its negation; for example, ID 7 puts the quantity
                // sum under 7 and the amount sum under -7.
                xGoodTurn.AddItemValue(nStockId, nQty);
                xGoodTurn.AddItemValue(-nStockId, nAmount);
            }
            return ret;
        }

        /// <summary>
        /// Returns null when the supply list is empty; otherwise returns a CReport2 bound to that
        /// list. When xSummary is false, the report adds opening, incoming and outgoing columns and
        /// unit weight. When xGroupByPacking is set, each quantity column is paired with a pack
        /// count column under a shared header.
        /// </summary>
        public CReport2 RptGoodSupplyList(string xStartDate, string xEndDate, CStock xStock,
                                          double xFromValue, double xToValue, string xInvDocKindCondition,
                                          bool xNonZeroRemain, bool xGroup, string xGoodCnd,
                                          bool xActiveGoodOnly, string xGoodNames, string xInvDocKindNames,
                                          bool xSummary, string xReportTitle, bool xGroupByPacking = false,
                                          string xPackingCnd = "", string xPackingTitle = "")
        {
            // The active-goods restriction is built with a "{0}" placeholder, so the merged good
            // condition stays a template for GetGoodSupplyList to fill.
            if (xActiveGoodOnly)
                xGoodCnd = Condition.Merge(Condition.GetActiveCondition("{0}"), xGoodCnd);
            var xItems = CInventoryMgr.Instance().GetGoodSupplyList(xGoodCnd, xStartDate, xEndDate, xStock,
                xFromValue, xToValue, xInvDocKindCondition, xNonZeroRemain, false, xGroup, false,
                xGroupByPacking, xPackingCnd);
            if (xItems.Count() <= 0)
            {
                return null;
            }
            
            // Subtitle pieces are appended in a fixed order: stock, good names, dates, remain
            // range, document kind names, then packing title. A " - " separator is inserted before
            // the good names and the remain label only when something already precedes them.
            string strSubTitle = "";
            if (xStock != null)
            {
                strSubTitle = strSubTitle + "انبار : ".Translate() + xStock.Name;
            }
            if (!CalrenorOther.Empty(xGoodNames))
            {
                strSubTitle = strSubTitle + (strSubTitle == "" ? "" : " - ") + xGoodNames;
            }
            if (!CalrenorOther.Empty(xStartDate))
            {
                strSubTitle = strSubTitle + " از تاريخ : ".Translate() + xStartDate;
            }
            if (!CalrenorOther.Empty(xEndDate))
            {
                strSubTitle = strSubTitle + " تا تاريخ : ".Translate() + xEndDate;
            }
            // A bound of 0 counts as unset. For example, xFromValue 0 and xToValue 10 add the
            // remain label and only the upper bound.
            if (xFromValue != 0 || xToValue != 0)
            {
                strSubTitle = strSubTitle + (strSubTitle == "" ? "" : " - ") + " موجودي".Translate();
            }
            if (xFromValue != 0)
            {
                strSubTitle = strSubTitle + " از : ".Translate() + xFromValue.ToString();
            }
            if (xToValue != 0)
            {
                strSubTitle = strSubTitle + " تا : ".Translate() + xToValue.ToString();
            }
            if (!CalrenorOther.Empty(xInvDocKindNames))
            {
                strSubTitle = strSubTitle + " - نوع: ".Translate() + xInvDocKindNames;
            }
            if (!CalrenorOther.Empty(xPackingTitle))
            {
                strSubTitle += xPackingTitle;
            }

            var rep = new CReport2();
            // These four manager settings decide which optional good columns appear; they are read
            // once here.
            bool bHasLocation = CInventoryMgr.Instance().InvRptSupplyHasLocation;
            bool bHasComment = CInventoryMgr.Instance().InvRptSupplyHasComment;
            bool bHasTechnicalCode = CInventoryMgr.Instance().InvRptSupplyHasTechnicalCode;
            bool bHasBrand = CInventoryMgr.Instance().InvRptSupplyHasBrand;
            // Portrait is chosen when both location and comment columns are present, or when the
            // detail columns are included; otherwise CReport2 keeps its own orientation.
            if ((bHasLocation && bHasComment) || !xSummary)
            {
                rep.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;
            }
            rep.SetHeaderFont(FontSize.Large);
            rep.SetBodyFont(FontSize.Medium);
            rep.ReportTitle = xReportTitle;
            rep.Alignment = EAlignment.CENTER;
            // The subtitle sits on row 1 spanning the full page width, rendered right to left.
            var txt = rep.AddText("columnHeader", EReportCellType.TYPE_TEXT_CHECK_SUPPRESS,
                strSubTitle, 0, 1, rep.PageWidth, ETextAnchor.AFTER_CENTER, ContentAlignment.MiddleCenter, false);
            txt.RightToLeft = true;

            rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "رديف".Translate(), 10, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Sum);
            rep.AddColumn(EReportCellType.TYPE_CODE, "", "شماره".Translate(), (double) 2.5 * GoodFactory.CodeMaxLen, false, "GoodCode", ContentAlignment.TopRight, false, false, EAggType.Sum);
            rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "شرح كالا".Translate(), 60, true, "GoodName", ContentAlignment.TopRight, false, false, EAggType.Sum);
            if (bHasComment)
                rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "توضيحات".Translate(), 50, true, "GoodComments", ContentAlignment.TopRight, true, false, EAggType.Sum);
            if (bHasTechnicalCode)
                rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "شماره فني".Translate(), 20, false, "GoodTechnicalCode", ContentAlignment.TopRight, true, false, EAggType.Sum);
            if (bHasBrand)
                rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "برند".Translate(), 20, false, "GoodBrand", ContentAlignment.TopRight, true, false, EAggType.Sum);
            // The location column also requires a specific stock, so it is left out when xStock is
            // null even if the setting is on.
            if (bHasLocation && xStock != null)
                rep.AddColumn(EReportCellType.TYPE_COLUMN,"" , "محل كالا".Translate(), 40, true, "GoodLocationTitle", ContentAlignment.TopRight, false, false, EAggType.Sum);
            // Grouping by stock relies on the items exposing StockId and StockName.
            if (xGroup)
            {
                rep.AddGroup("StockId", "StockName", true, false);
                rep.PagingGroupIndex = -1;
            }
            if (xGroupByPacking)
            {
                rep.AddGroup("PackingID", "PackingTitleName", true, true);
            }
            if (!xSummary)
            {
                // The opening-balance column is added only when a start date is given.
                if (!CalrenorOther.Empty(xStartDate))
                {
                    if (xGroupByPacking)
                    {
                        rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, "اول\u200Cدوره".Translate(), "تعداد".Translate(), 15, false, "OldRemainPackCount", ContentAlignment.TopRight, true, true, EAggType.Sum);
                    }
                    // With packing grouping, the label goes in the shared group header and this
                    // column is headed as the quantity, next to its count column. Without packing
                    // grouping, the group header is empty and this single column carries the label
                    // itself. The in, out and remain columns follow the same pattern.
                    rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, xGroupByPacking ? "اول\u200Cدوره".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "اول\u200Cدوره".Translate(), 20, false, "OldRemain", ContentAlignment.TopRight, true, true, EAggType.Sum);
                }
                if (xGroupByPacking)
                {
                    rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, "وارده".Translate(), "تعداد".Translate(), 15, false, "PackCountIn", ContentAlignment.TopRight, true, true, EAggType.Sum);
                }
                rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, xGroupByPacking ? "وارده".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "وارده".Translate(), 20, false, "QtyIn", ContentAlignment.TopRight, true, true, EAggType.Sum);
                if (xGroupByPacking)
                {
                    rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, "صادره".Translate(), "تعداد".Translate(), 15, false, "PackCountOut", ContentAlignment.TopRight, true, true, EAggType.Sum);
                }
                rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, xGroupByPacking ? "صادره".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "صادره".Translate(), 20, false, "QtyOut", ContentAlignment.TopRight, true, true, EAggType.Sum);
            }
            if (xGroupByPacking)
            {
                rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, "موجودي".Translate(), "تعداد".Translate(), 15, false, "RemainPackCount", ContentAlignment.TopRight, true, true, EAggType.Sum);
            }
            rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, xGroupByPacking ? "موجودي".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "موجودي".Translate(), 20, false, "Remain", ContentAlignment.TopRight, true, true, EAggType.Sum);
            rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "واحد".Translate(), 20, false, "UnitName", ContentAlignment.TopRight, false, false, EAggType.Sum);
            if (!xSummary)
            {
                rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "وزن\u200Cواحد".Translate(), 20, false, "GoodWeight", ContentAlignment.TopRight, false, false, EAggType.Sum);
            }

            // Columns bind to item properties by the field names given above, so every item must
            // expose each name used.
            rep.DataSource = xItems;
            return rep;
        }

        /// <summary>
        /// Returns null when there are no turnover rows. When xIsDetail is true, the report lists
        /// each document row with in, out and remain. When it is false, the rows collapse to one
        /// per good, batch and barcode, showing the lowest remain.
        /// </summary>
        public CReport2 RptCtrlGoodTurn(string xTitle, string xStartDate, string xEndDate, int xStatus,
                                        CStock xStock, string xGoodCnd, bool xShowBatch, bool xPrc,
                                        bool xIsDetail = true, bool xGroupByPacking = false, string xPackingCnd = "", string xPackingCndTitle = "")
        {
            // The result is materialised as a list so it can be checked for emptiness and then
            // re-sorted and rebuilt in summary mode.
            var xItems = CInventoryMgr.Instance().GetCtrlGoodTurn(xStartDate, xEndDate, xStatus,
                                    xStock, xGoodCnd, xPrc, xShowBatch, false, null, xGroupByPacking, xPackingCnd).ToList<CGoodTurn>();
            if (!xItems.Any())
            {
                return null;
            }
                
            if (!xIsDetail)
            {
                // Sorting makes each good, batch and barcode combination contiguous, with its
                // earliest document first, so the row kept for a combination is its earliest
                // document.
                xItems = xItems.OrderBy(i => i.GoodID).ThenBy(i => i.BatchID).ThenBy(i => i.Barcode).ThenBy(i => i.DocDate).ThenBy(i => i.DocNo).ToList();
                List<CGoodTurn> itemsUnequal = xItems.ToList<CGoodTurn>();
                xItems = new List<CGoodTurn>();
                // A blank item serves as the previous row for the first comparison.
                CGoodTurn xPrevItem = new CGoodTurn();
                foreach (CGoodTurn xItem in itemsUnequal)
                {
                    if (xPrevItem.GoodID != xItem.GoodID ||
                        xPrevItem.BatchID != xItem.BatchID ||
                        xPrevItem.Barcode != xItem.Barcode)
                    {
                        xPrevItem = xItem;
                        xItems.Add(xItem);
                    }
                    // xPrevItem is the same object already added to xItems, so lowering its Remain
                    // changes the reported row. For example, remains 5, -3 and 2 within one
                    // combination leave -3. The first item of each combination is compared with
                    // itself here.
                    xPrevItem.Remain = Math.Min(xPrevItem.Remain, xItem.Remain);                        
                }
             }

            var rep = new CReport2();
            // xPrc selects which of the two translated suffixes is appended to the title.
            rep.ReportTitle = xTitle + " - " + (xPrc ? "كنترل ريالي".Translate() : "كنترل مقداري".Translate());
            rep.SetHeaderFont(FontSize.Large);
            rep.SetBodyFont(FontSize.Medium);

            string strSubTitle = "";
            if (!CalrenorOther.Empty(xStartDate))
            {
                strSubTitle = " از تاريخ ".Translate() + xStartDate;
            }
            if (!CalrenorOther.Empty(xEndDate))
            {
                strSubTitle = strSubTitle + " تا تاريخ ".Translate() + xEndDate;
            }
            if (!CalrenorOther.Empty(xPackingCndTitle))
            {
                strSubTitle += xPackingCndTitle;
            }

            // nY counts text rows; the pre-increment below places the subtitle on row 1.
            int nY = 0;
            if (xGroupByPacking)
            {
                rep.AddGroup("PackingID", "PackingTitleName", true, true);
            }
            // Subtitle text is added only when a date or packing title contributed to it.
            if (!CalrenorOther.Empty(strSubTitle))
                rep.AddText(@"columnHeader", EReportCellType.TYPE_TEXT_CHECK_SUPPRESS, 
                    strSubTitle, 0, ++nY, rep.PageWidth, 
                    ETextAnchor.IN_TOP_LEFT, ContentAlignment.MiddleCenter, false);
            if (xIsDetail)
            {
                rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "تاريخ".Translate(), 18, false, "DocDate", ContentAlignment.TopRight, false, false, EAggType.Sum);
                rep.AddColumn(EReportCellType.TYPE_CODE, "", "رويداد".Translate(), 10, false, "DocNo", ContentAlignment.TopRight, false, false, EAggType.Sum);
                rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "نوع".Translate(), 20, false, "DocKindTitle", ContentAlignment.TopRight, false, false, EAggType.Sum);
                rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "وضعيت".Translate(), 15, false, "InvDocStatusTitle", ContentAlignment.TopRight, false, false, EAggType.Sum);
                rep.AddColumn(EReportCellType.TYPE_CODE, "", "كالا".Translate(), (double) 2.5 * GoodFactory.CodeMaxLen, false, "GoodCode", ContentAlignment.TopRight, false, false, EAggType.Sum);
                // The barcode column depends on the goods manager setting in both layouts.
                if (CGoodMgr.Instance().UseBarcode)
                {
                    rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "باركد".Translate(), 22, false, "Barcode", ContentAlignment.TopRight, false, false, EAggType.Sum);
                }
                rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "نام كالا".Translate(), 50, true, "GoodName", ContentAlignment.TopRight, false, false, EAggType.Sum);
                if (xShowBatch)
                    rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "سري".Translate(), 35, false, "BatchNo", ContentAlignment.TopRight, false, false, EAggType.Sum);

                if (xGroupByPacking)
                {
                    rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, "وارده".Translate(), "تعداد".Translate(), 10, false, "PackCountIn", ContentAlignment.TopRight, true, false, EAggType.Sum);
                }
                rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, xGroupByPacking ? "وارده".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "وارده".Translate(), 15, false, "QtyIn", ContentAlignment.TopRight, true, false, EAggType.Sum);
                if (xGroupByPacking)
                {
                    rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, "صادره".Translate(), "تعداد".Translate(), 10, false, "PackCountOut", ContentAlignment.TopRight, true, false, EAggType.Sum);
                }
                rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, xGroupByPacking ? "صادره".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "صادره".Translate(), 15, false, "QtyOut", ContentAlignment.TopRight, true, false, EAggType.Sum);
                if (xGroupByPacking)
                {
                    rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, "مانده".Translate(), "تعداد".Translate(), 10, false, "RemainPackCount", ContentAlignment.TopRight, true, false, EAggType.Sum);
                }
                rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, xGroupByPacking ? "مانده".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "مانده".Translate(), 15, false, "Remain", ContentAlignment.TopRight, true, false, EAggType.Sum);
            }
            else
            {
                // The collapsed layout shows line number, good, optional barcode, name and batch,
                // then Remain, which now holds the minimum remain of each combination.
                rep.AddColumn(EReportCellType.TYPE_CODE, "","رديف".Translate(), 10, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Sum);
                rep.AddColumn(EReportCellType.TYPE_CODE, "", "كالا".Translate(), (double) 2.5 * GoodFactory.CodeMaxLen, false, "GoodCode", ContentAlignment.TopRight, false, false, EAggType.Sum);
                if (CGoodMgr.Instance().UseBarcode)
                {
                    rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "باركد".Translate(), 30, false, "Barcode", ContentAlignment.TopRight, false, false, EAggType.Sum);
                }
                rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "نام كالا".Translate(), 50, true, "GoodName", ContentAlignment.TopRight, false, false, EAggType.Sum);
                if (xShowBatch)
                    rep.AddColumn(EReportCellType.TYPE_COLUMN, "", "سري".Translate(), 35, false, "BatchNo", ContentAlignment.TopRight, false, false, EAggType.Sum);
                rep.AddColumn(EReportCellType.TYPE_PMASK_RIGHT, "", "بيشترين مانده منفي".Translate(), 30, false, "Remain", ContentAlignment.TopRight, false, false, EAggType.Sum);
            }

            // The data source is either the raw turnover rows or the collapsed list built above,
            // matching the column layout chosen by xIsDetail.
            rep.DataSource = xItems;
            return rep;
        }
    }
}
