/*
 * Builds report definitions for the inventory manager. PrintInvReq lays out a header of label and
 * value pairs for one inventory request, adds item columns according to manager settings, and
 * binds the request's items. RptInvDocTabular adds a stock grouping and an optional second
 * grouping, then runs one of three HQL queries on a new DBSession: a per-good summary, a per-group
 * priced summary, or a detailed item list. It binds the resulting rows as the data source. Column
 * and value bindings are member paths, so they must match the members of the row objects each
 * branch builds.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using Stimulsoft.Report.Components;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Kernel;
using Solvorio.Good;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
        // GoodFactory and the InvRpt*/InvReqPrintSupply flags: CInventoryMgr.Settings.cs holds them.

        public CReport2 PrintInvReq(CInvReqBase xInvReq, string xReportName, string xFooterName, PaperKind xPaperKind, bool xIsLandscape)
        {
            CReport2 R = new CReport2(xReportName) { ReportTitle = xInvReq.DocTypeTitle };
            R.DoublePass = true;
            R.FooterName = xFooterName;
            R.PaperKind = xPaperKind;
            R.Orientation = xIsLandscape ? StiPageOrientation.Landscape : StiPageOrientation.Portrait;
            // The page width is read only after PaperKind and Orientation are assigned. Every
            // header x-coordinate below is computed from this cached value.
            double vPW = R.PageWidth;
            // Counts header rows. Rows 1 and 2 are fixed, and each optional field may add a row
            // before the comments row.
            int vRow = 1;
            var xIHRectangle = R.AddText("columnHeader", EReportCellType.Text, "", 0, 1, R.PageWidth, ETextAnchor.TopRight, ContentAlignment.TopRight, true);

            // X is measured from the left edge. The right pair puts the label in the last 12 units
            // and the value in the 28 before it. For example, with vPW = 190 the label starts at
            // 178 and the value spans 150 to 178. The left pair uses fixed offsets 35 and 7.
            R.AddText("columnHeader", EReportCellType.Text, "شماره:".Translate(), vPW - 12, 1, 12, xTextAlign: ContentAlignment.MiddleRight);
            R.AddValue("columnHeader", EReportCellType.Value, "InvReq.DocNo", vPW - 12 - 28, 1, 28, xTextAlign: ContentAlignment.MiddleRight);
            R.AddText("columnHeader", EReportCellType.Text, "انبار:".Translate(), 35, 1, 12, xTextAlign: ContentAlignment.MiddleRight);
            R.AddValue("columnHeader", EReportCellType.Text, "InvReq.StockName", 7, 1, 28, xTextAlign: ContentAlignment.MiddleRight);

            // vRow becomes 2 here, matching the literal row 2 used by the four cells that follow.
            vRow++;
            R.AddText("columnHeader", EReportCellType.Text, "تاريخ:".Translate(), vPW - 12, 2, 12, xTextAlign: ContentAlignment.MiddleRight);
            R.AddValue("columnHeader", EReportCellType.Text, "InvReq.DocDate", vPW - 12 - 28, 2, 28, xTextAlign: ContentAlignment.MiddleRight);
            R.AddText("columnHeader", EReportCellType.Text, "وضعيت:".Translate(), 35, 2, 12, xTextAlign: ContentAlignment.MiddleRight);
            R.AddValue("columnHeader", EReportCellType.Text, "InvReq.DocStatusTitle", 7, 2, 28, xTextAlign: ContentAlignment.MiddleRight);

            // Optional fields alternate between the right and left halves of a row. A new row
            // starts only when the next field goes to the right half. Example: SubSb, Project and
            // Center present, Place absent. SubSb goes right on row 3, Project left on row 3, and
            // Center right on row 4.
            var vRightAlign = true;
            //Show SubSb
            if (xInvReq.SubSb != null)
            {
                if (vRightAlign) vRow++;
                // On the right half the label sits at vPW - 14; on the left half it sits at vPW/2
                // - 14. The value fills the rest of that half, starting at vPW/2 or 0. With vPW =
                // 190, a right-half value spans 95 to 176.
                R.AddText("columnHeader", EReportCellType.Text, "تفصيلي:".Translate(), (vRightAlign ? vPW : vPW / 2) - 14, vRow, 14, xTextAlign: ContentAlignment.TopRight);
                R.AddValue("columnHeader", EReportCellType.Text, "InvReq.SubSb.CodeName", vRightAlign ? vPW / 2 : 0, vRow, vPW / 2 - 14, xTextAlign: ContentAlignment.TopRight);
                vRightAlign = !vRightAlign;
            }
            //Show Project
            if (CKernelMgr.Instance().UseProject && xInvReq.Project != null)
            {
                if (vRightAlign) vRow++;
                R.AddText("columnHeader", EReportCellType.Text, "پروژه:".Translate(), (vRightAlign ? vPW : vPW / 2) - 14, vRow, 14, xTextAlign: ContentAlignment.MiddleRight);
                R.AddValue("columnHeader", EReportCellType.Text, "InvReq.Project.CodeName", vRightAlign ? vPW / 2 : 0, vRow, vPW / 2 - 14, xTextAlign: ContentAlignment.MiddleRight);
                vRightAlign = !vRightAlign;
            }
            //Show Place
            if (CKernelMgr.Instance().UsePlace && xInvReq.Place != null)
            {
                if (vRightAlign) vRow++;
                R.AddText("columnHeader", EReportCellType.Text, "محل:".Translate(), (vRightAlign ? vPW : vPW / 2) - 14, vRow, 14, xTextAlign: ContentAlignment.MiddleRight);
                R.AddValue("columnHeader", EReportCellType.Text, "InvReq.Place.CodeName", vRightAlign ? vPW / 2 : 0, vRow, vPW / 2 - 14, xTextAlign: ContentAlignment.MiddleRight);
                vRightAlign = !vRightAlign;
            }
            //show center
            if (CKernelMgr.Instance().UseCenter && xInvReq.Center != null)
            {
                if (vRightAlign) vRow++;
                // The cost-center label is 16 units wide instead of 14, so its value cell is
                // narrowed by the same amount.
                R.AddText("columnHeader", EReportCellType.Text, "مركزهزينه:".Translate(), (vRightAlign ? vPW : vPW / 2) - 16, vRow, 16, xTextAlign: ContentAlignment.MiddleRight);
                R.AddValue("columnHeader", EReportCellType.Text, "InvReq.Center.CodeName", vRightAlign ? vPW / 2 : 0, vRow, vPW / 2 - 16, xTextAlign: ContentAlignment.MiddleRight);
                vRightAlign = !vRightAlign;
            }
            //Comments
            if (!xInvReq.Comments.Empty())
            {
                // Comments always take a full-width row of their own, whatever the current
                // alternation side.
                vRow++;
                R.AddText("columnHeader", EReportCellType.Text, "توضيحات:".Translate(), vPW - 16, vRow, 16, xTextAlign: ContentAlignment.MiddleRight);
                R.AddValue("columnHeader", EReportCellType.Text, "InvReq.Comments", 0, vRow, vPW - 16, xTextAlign: ContentAlignment.MiddleRight);
            }

            vRow++;
            // Row 1 is the first row, so after this final increment the height is (vRow + 2)
            // cells. With no optional fields and no comments, vRow is 3 and the rectangle is 5
            // cells high.
            xIHRectangle.Height = (vRow + 2) * R.DefaultCellHeight;

            // The row-number column carries a Count aggregate.
            R.AddColumn(EReportCellType.Value, "", "رديف".Translate(), 9, false, "RowNo", xAggType: EAggType.Count);
            // The code column width scales with GoodFactory.CodeMaxLen. A maximum code length of
            // 10 gives a width of 25.
            R.AddColumn(EReportCellType.Value, "", "شماره كالا".Translate(), 2.5 * GoodFactory.CodeMaxLen, false, $"Good.Code", xAlignment: ContentAlignment.TopRight, xAggType: EAggType.Count);
            R.AddColumn(EReportCellType.Text, "", "شرح كالا".Translate(), 20, true, $"GoodName");
            R.AddColumn(EReportCellType.Text, "", "مقدار".Translate(), 19, false, $"QtyUnitTitle");
            // The two supply columns share one group caption. LoadGoodSupplyes is called so the
            // items have stock and total supply values before the report binds to them.
            if (InvReqPrintSupply)
            {
                R.AddColumn(EReportCellType.TextNum, "موجودي", "انبار".Translate(), 16, false, $"GoodSupplyInStock");
                R.AddColumn(EReportCellType.TextNum, "موجودي", "كل".Translate(), 16, false, $"GoodSupply");
                xInvReq.LoadGoodSupplyes();
            }
            // Bound to an empty field, so its cells print blank.
            R.AddColumn(EReportCellType.TextNum, "", "تصويبي".Translate(), 19, false, "");
            // These flags come from the shared manager returned by Instance(), not necessarily
            // from this object.
            var vHasLocation = Instance().InvRptInvReqHasLocation;
            var vHasComment = Instance().InvRptInvReqHasComment;
            var vHasTechnicalCode = Instance().InvRptInvReqHasTechnicalCode;
            var vHasBrand = Instance().InvRptInvReqHasBrand;
            var vPrintItemDsc = Instance().InvRptControlPrintItemDsc;
            if (vHasLocation) R.AddColumn(EReportCellType.Text, "", "محل كالا".Translate(), 20, true, $"GoodLocationTitle");
            // Exactly one comment column is always added. With the comment option on, it shows
            // DscComments or Good.Comments depending on vPrintItemDsc. Otherwise it shows the
            // item's Dsc.
            if (vHasComment) R.AddColumn(EReportCellType.Text, "", "توضيح".Translate(), 20, true, vPrintItemDsc ? $"DscComments" : $"Good.Comments");
            else R.AddColumn(EReportCellType.Text, "", "توضيح".Translate(), 20, true, $"Dsc");
            if (vHasTechnicalCode) R.AddColumn(EReportCellType.Text, "", "شماره فني".Translate(), 20, false, $"Good.TechnicalCode");
            if (vHasBrand) R.AddColumn(EReportCellType.Text, "", "برند".Translate(), 20, false, $"Good.Brand");

            R.DataSource = xInvReq.Items;
            return R;
        }

        /// <summary>
        /// Picks one of three modes. xIsSummary wins over xIsSummaryPriced, and if both are false
        /// the detailed list is built. xCnd, xOrderBy, xGroupTitleSqlExp and xGroupSqlExp are HQL
        /// fragments written against the aliases declared in vHql. xGroupExp and xGroupTitleExp are
        /// report binding paths, and xCndSt is printed as the report header text.
        /// </summary>
        public CReport2 RptInvDocTabular(EInvDocType xInvDocType
            , bool xPricedDoc = false, string xReportTitle = "", bool xIsSummary = false
            , bool xIsSummaryPriced = false, int StockID = 0, string xCndSt = ""
            , string xCnd = "", string xOrderBy = "", string xGroupExp = ""
            , string xGroupTitle = "", string xGroupTitleExp = "", string xGroupTitleSqlExp = ""
            , bool xIsItemAccount = false, bool xIsItemSubSb = false, string xGroupSqlExp = "")
        {
            CReport2 R = new CReport2 { ReportTitle = xReportTitle };
            R.SetBodyFont(FontSize.Smaller);
            var vAllowAmendment = false;

            // Summary rows group on their StockName string, which already carries the translated
            // stock prefix. Detail rows group on the stock ID and show InvDoc.Stock.TitleName as
            // the caption. PagingGroupIndex points at this first group.
            R.AddGroup(xIsSummary || xIsSummaryPriced ? "StockName" : "InvDoc.Stock.ID", xIsSummary || xIsSummaryPriced ? "StockName" : "InvDoc.Stock.TitleName");
            R.PagingGroupIndex = 0;

            // This is a case-sensitive match on "Good", unlike the lower-cased checks further
            // down. The result is passed as the flag argument of the document-kind column.
            vAllowAmendment = xGroupExp?.Contains("Good") ?? false;
            // A second group is added only outside the priced summary and only when a grouping
            // expression is given. In summary mode it binds to the Group member of the summary
            // rows, which is filled from xGroupTitleSqlExp.
            if (!xIsSummaryPriced && !xGroupExp.Empty())
            {
                R.AddGroup(xIsSummary ? "Group" : xGroupExp);
                R.AddText("columnHeader", EReportCellType.Text, xGroupTitle + " :", R.PageWidth - 35, 1, 35, xTextAlign: ContentAlignment.TopRight);
                R.AddValue("columnHeader", EReportCellType.Text, xIsSummary ? "Group" : xGroupTitleExp, R.PageWidth - 35 - 100, 1, 100, xTextAlign: ContentAlignment.TopRight);
            }
            // The condition description spans the full page width at the bottom of the report
            // header.
            R.AddText("reportHeader", EReportCellType.Text, xCndSt, 0, 1, R.PageWidth, ETextAnchor.Bottom, xTextAlign: ContentAlignment.MiddleCenter);

            // Shared FROM clause that declares every alias the caller's fragments may use. All
            // joins are left joins. The account alias comes from Account when xIsItemAccount is
            // true and from Account2 otherwise; subsb comes from the item or the document
            // depending on xIsItemSubSb.
            var vHql = "From CInvDocItem invDocItem left join invDocItem.InvDoc invDoc \r\n                        left join invDoc.GenericDoc gDoc\r\n                        left join invDoc.InvDocKind invDocKind \r\n                        left join invDoc.Stock stock \r\n                        left join gDoc.RefDoc refDoc \r\n                        left join invDocItem.Good good\r\n                        left join invDocItem.Unit unt\r\n                        left join invDocItem.Packing packing\r\n                        left join " +
            (xIsItemAccount ? "invDocItem.Account" : "invDocItem.Account2") +
            " account \r\n                        left join " +
            (xIsItemSubSb ? "invDocItem.SubSb" : "invDoc.SubSb") +
            " subsb  \r\n                        left join invDoc.Receiver rv\r\n                        left join invDoc.Place place\r\n                        left join invDoc.Center center\r\n                        left join invDoc.Project project";
            IList vData;
            if (xIsSummary)
            {
                R.AddColumn(EReportCellType.Value, "", "رديف".Translate(), 9, false, "LineNumber");
                R.AddColumn(EReportCellType.Value, "", "شماره كالا".Translate(), 2 * GoodFactory.CodeMaxLen, false, $"GoodCode", xAggType: EAggType.Count);
                R.AddColumn(EReportCellType.Text, "", "شرح كالا".Translate(), 20, true, $"GoodName");
                R.AddColumn(EReportCellType.TextNum, "", "مقدار".Translate(), 20, false, $"TotalQty");
                R.AddColumn(EReportCellType.Text, "", "واحد".Translate(), 20, false, $"UnitName");
                if (xPricedDoc)
                {
                    R.AddColumn(EReportCellType.Num, "", "مبلغ".Translate(), 25, false, "TotalAmount", ContentAlignment.TopRight, true, true);
                }
                var vDBSession1 = new DBSession();
                // The same list serves as GROUP BY and ORDER BY, so rows come back sorted by stock
                // first, then by the group expression, which matches the report grouping.
                var vHql1Grp = $"stock.Name, ({xGroupTitleSqlExp}), ltrim(good.Code), good.Name,  unt.Name";
                var vHql1 = $"Select stock.Name, ({xGroupTitleSqlExp}), ltrim(good.Code), good.Name,  Sum(invDocItem.Qty), unt.Name, Sum(invDocItem.Amount) \r\n                        {vHql}{(xCnd.Empty() ? "" : " where " + xCnd)} Group By {vHql1Grp} order by {vHql1Grp}";
                // The session is closed as soon as the list has been fetched; the later conversion
                // touches only plain values.
                var vDocListToFill = vDBSession1.GetList(vHql1); vDBSession1.Close();
                // With no rows, the report is returned with its columns and groups but without a
                // DataSource.
                if (vDocListToFill.Count <= 0) { return R; }
                // The trimmed good code goes through Convert.ToInt64, so a non-numeric code raises
                // FormatException. A null sum converts to 0.
                vData = new ArrayList(); foreach (Array v in vDocListToFill) { var vInvDoc = new CRptInvDocSummary { StockName = "انبار: ".Translate() + Convert.ToString(v.GetValue(0)), Group = Convert.ToString(v.GetValue(1)), GoodCode = Convert.ToInt64(v.GetValue(2)), GoodName = Convert.ToString(v.GetValue(3)), TotalQty = Convert.ToDouble(v.GetValue(4)), UnitName = Convert.ToString(v.GetValue(5)), TotalAmount = Convert.ToDouble(v.GetValue(6)) }; vData.Add(vInvDoc); }
            }
            else if (xIsSummaryPriced)
            {
                R.AddColumn(EReportCellType.Value, "", "رديف".Translate(), 10, false, "LineNumber");
                // The group column is at least 17 units wide and otherwise grows with the title. A
                // 5-character title gives 17; a 14-character title gives 21.
                R.AddColumn(EReportCellType.Text, "", xGroupTitle, Math.Max(xGroupTitle.Length + 7, 17), true, $"Group");
                R.AddColumn(EReportCellType.Num, "", "مبلغ".Translate(), 25, false, "TotalAmount", ContentAlignment.TopRight, true, true);
                var vDBSession1 = new DBSession();
                var vHql1Grp = $"stock.Name, ({xGroupTitleSqlExp})";
                // Only stock, group and summed amount are selected, and they are read back at
                // indexes 0 to 2.
                var vHql1 = $"Select stock.Name, ({xGroupTitleSqlExp}), Sum(invDocItem.Amount) \r\n                   {vHql}{(xCnd.Empty() ? "" : " where " + xCnd)} Group By {vHql1Grp} order by {vHql1Grp}";
                var vDocListToFill = vDBSession1.GetList(vHql1); vDBSession1.Close();
                if (vDocListToFill.Count <= 0) { return R; }
                vData = new ArrayList(); foreach (Array v in vDocListToFill) { var vInvDoc = new CRptInvDocSummary { StockName = "انبار: ".Translate() + Convert.ToString(v.GetValue(0)), Group = Convert.ToString(v.GetValue(1)), TotalAmount = Convert.ToDouble(v.GetValue(2)), }; vData.Add(vInvDoc); }
            }
            else
            {
                var vHasLocation = Instance().InvRptGoodInOutHasLocation;
                var vHasComment = Instance().InvRptGoodInOutHasComment;
                var vHasTechnicalCode = Instance().InvRptGoodInOutHasTechnicalCode;
                var vHasBrand = Instance().InvRptGoodInOutHasBrand;
                var vPrintItemDsc = Instance().InvRptControlPrintItemDsc;
                // The SubSb column is left out when the grouping expression already mentions subsb
                // in any letter case.
                var vIsShowSubSbCol = !xIsSummaryPriced && !xIsSummary && !(xGroupExp?.ToLower().Contains("subsb") ?? false);
                if (vHasLocation || vHasComment || vPrintItemDsc || vHasTechnicalCode || vHasBrand || vIsShowSubSbCol)
                    R.Orientation = StiPageOrientation.Landscape;

                // The document number is hidden only when grouping on exactly "InvDoc.ID". The
                // date, reference, kind and good columns below are hidden on a lower-cased
                // substring match instead. For example, grouping on "InvDoc.DocDate" drops the
                // date column.
                if (!xIsSummaryPriced && !xIsSummary && xGroupExp != "InvDoc.ID") R.AddColumn(EReportCellType.Value, "", "شماره".Translate(), 10, false, $"InvDoc.DocNo");
                if (!xIsSummaryPriced && !xIsSummary && (!(xGroupExp?.ToLower().Contains("docdate") == true))) { R.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 18, false, $"InvDoc.DocDate"); }
                if (!xIsSummaryPriced && !xIsSummary && (!(xGroupExp?.ToLower().Contains("refdoc") == true))) R.AddColumn(EReportCellType.Value, "", "مرجع".Translate(), 10, false, $"InvDoc.RefDocNo");
                if (!xIsSummaryPriced && !xIsSummary && (!(xGroupExp?.ToLower().Contains("invdockind") == true))) R.AddColumn(EReportCellType.Text, "", "نوع".Translate(), 20, vAllowAmendment, $"InvDoc.InvDocKindTitle");
                // Chooses the item-level or document-level SubSb, consistent with the subsb alias
                // chosen in vHql.
                if (vIsShowSubSbCol) R.AddColumn(EReportCellType.Text, "", "تفصيلي".Translate(), 17, true, xIsItemSubSb ? "SubSbCodeName" : "InvDoc.SubSb.CodeName");
                if (!xIsSummaryPriced && !xIsSummary && (!(xGroupExp?.ToLower().Contains("good") == true)))
                {
                    R.AddColumn(EReportCellType.Value, "", "شماره كالا".Translate(), 2 * GoodFactory.CodeMaxLen, false, $"Good.Code");
                    R.AddColumn(EReportCellType.Text, "", "شرح كالا".Translate(), 25, true, $"Good.Name");
                    if (vHasLocation) R.AddColumn(EReportCellType.Text, "", "محل كالا".Translate(), 20, true, $"GoodLocationTitle");
                    // Unlike PrintInvReq, no Dsc column is added when both the comment option and
                    // vPrintItemDsc are off.
                    if (vHasComment) R.AddColumn(EReportCellType.Text, "", "توضيح".Translate(), 20, true, vPrintItemDsc ? $"DscComments" : $"Good.Comments");
                    else if (vPrintItemDsc) R.AddColumn(EReportCellType.Text, "", "توضيح".Translate(), 20, true, $"Dsc");
                    if (vHasTechnicalCode) R.AddColumn(EReportCellType.Text, "", "شماره فني".Translate(), 20, false, $"Good.TechnicalCode");
                    if (vHasBrand) R.AddColumn(EReportCellType.Text, "", "برند".Translate(), 20, false, $"Good.Brand");
                }
                R.AddColumn(EReportCellType.TextNum, "", "مقدار".Translate(), 15, false, $"InputQty");
                R.AddColumn(EReportCellType.Text, "", "واحد".Translate(), 18, false, $"Unit.Name");
                if (CGoodMgr.Instance().UsePacking) R.AddColumn(EReportCellType.Text, "", "بسته بندي".Translate(), 20, false, $"PackingName");
                // Priced output adds unit and total amounts plus account and SubSb code columns,
                // and switches to landscape.
                if (xPricedDoc)
                {
                    R.Orientation = StiPageOrientation.Landscape;
                    R.AddColumn(EReportCellType.Num, "", "بهاي واحد".Translate(), 25, false, "UnitAmount");
                    R.AddColumn(EReportCellType.Num, "", "بهاي كل".Translate(), 25, false, "Amount");
                    {
                        R.AddColumn(EReportCellType.Text, "", "معين".Translate(), 17, false, $"AccountCode");
                        R.AddColumn(EReportCellType.Text, "", "تفصيلي".Translate(), 17, false, $"SubSbCode");
                    }
                }
                else if (CGoodMgr.Instance().UsePacking)
                {
                    // The container and pack counts are shown only for unpriced reports with
                    // packing enabled.
                    R.AddColumn(EReportCellType.Num, "", "ظرف".Translate(), 9, false, "VaseCount");
                    R.AddColumn(EReportCellType.Num, "", "بسته".Translate(), 9, false, "PackCount");
                }

                var vDBSession = new DBSession();
                // goodLeaf is joined through the WHERE clause, not a left join. Items whose good
                // has no matching leaf row, or that have no good at all, are therefore dropped.
                // Each row pairs the item with its leaf's parent node.
                var vHql1 = $"Select invDocItem, goodLeaf.Parent \r\n                    {vHql},{GoodFactory.LeafType} goodLeaf\r\n                    where goodLeaf.BizRef = good";
                // The caller's condition is joined with AND because a WHERE clause already exists.
                vHql1 += xCnd.Empty() ? "" : " and " + xCnd;
                
                // Ordering starts with stock.ID to match the first report group. The group
                // expression and the caller's order are appended unless already present as
                // substrings, then document date and document ID are added as tie-breakers. With
                // xGroupSqlExp "good.Code" and no xOrderBy, the result is "stock.ID , good.Code,
                // gDoc.DocDate, invDoc.ID".
                var vOrderBy = "stock.ID";
                if (!xGroupSqlExp.Empty() && !vOrderBy.Contains(xGroupSqlExp)) vOrderBy += " , " + xGroupSqlExp;
                if (!xOrderBy.Empty() && !vOrderBy.Contains(xOrderBy)) vOrderBy += " , " + xOrderBy;
                if (!vOrderBy.Contains("gDoc.DocDate")) vOrderBy += ", gDoc.DocDate";
                if (!vOrderBy.Contains("invDoc.ID")) vOrderBy += ", invDoc.ID";
                
                vHql1 += $" order by {vOrderBy}";
                var vListToFill = vDBSession.GetList(vHql1); vDBSession.Close();
                vData = new ArrayList();
                foreach (Array v in vListToFill)
                {
                    // Each row array holds the item entity at index 0 and the leaf's parent tree
                    // node at index 1.
                    var vInvDocItem = (CInvDocItem)v.GetValue(0);
                    var vGoodDelegater = (Tree.ITreeNode)v.GetValue(1);
                    // The anonymous row exposes exactly the members the columns bind to, such as
                    // InvDoc.DocNo, Good.Code, Unit.Name and InputQty. SubSbCodeName is read
                    // null-safely, so an item without a SubSb yields null.
                    var vInvDoc = new
                    {
                        vInvDocItem.InvDoc, vInvDocItem.Good,
                        vInvDocItem.GoodName, vInvDocItem.DscComments, vInvDocItem.Dsc,
                        vInvDocItem.GoodLocationTitle,
                        GoodDelegater = vGoodDelegater,
                        vInvDocItem.QtyTitle, vInvDocItem.PackingName,
                        vInvDocItem.InputQty, vInvDocItem.Unit,
                        vInvDocItem.UnitAmount, vInvDocItem.Amount,
                        vInvDocItem.AccountCode, vInvDocItem.SubSb,
                        vInvDocItem.SubSbCode, SubSbCodeName = vInvDocItem.SubSb?.CodeName,
                        vInvDocItem.InvDoc.CenterCode,
                        vInvDocItem.VaseCount, vInvDocItem.PackCount,
                        vInvDocItem.InvDoc.ProjectCode
                    };
                    vData.Add(vInvDoc);
                }
                // As in the summary branches, an empty result returns the report with no
                // DataSource assigned.
                if (vData.Count <= 0) { return R; }
            }
            R.DataSource = vData; return R;
        }

    }
}
