/*
 * Builds three inventory reports as CReport2 objects: a summary or detailed report of average unit
 * amounts on receipts, and detailed and summary reports of goods' quantity turnover. Each method
 * first loads rows from the inventory manager and returns null when there are none. It then builds
 * a filter caption from whichever arguments are filled in, and adds groups, a header text and
 * columns whose data names match the row fields. Finally it sets the row list as the data source.
 * Any condition string that is passed in is used only to decide whether its matching display text
 * joins the caption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Tree;
using Solvorio.Common;
using System.Drawing;
using Solvorio.Resource;
using Solvorio.Good;
using Stimulsoft.Report.Components;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
        /// <summary>
        /// Returns null when no rows match. Otherwise the report has one header caption and columns
        /// that depend on xSummary: per-good rows with first and last receipt dates, or per-receipt
        /// rows grouped by good.
        /// </summary>
        public CReport2 RptAverageUnitAmount(string xFromDate, string xToDate, string xGoodCnd, CStock xStock, bool xActiveGoodOnly, bool xSummary, string xInvDocKindCnd, string xInvDocKindNames)
        {
            // When xActiveGoodOnly is set, the good condition is merged with a filter on IsIdle =
            // 0. A null stock becomes a numeric stock condition of 0. The "{0}" placeholder is
            // left in the text for Condition.Merge or the data layer to fill.
            var iList = Instance().RptAvereageUnitAmount(xFromDate, xToDate,
                                    Condition.Merge(xGoodCnd, (xActiveGoodOnly ? "{0}.IsIdle = 0" : "")),
                                    Condition.MakeNumeric("stock", xStock == null ? 0 : xStock.ID),
                                    xInvDocKindCnd, xSummary);
            // A null return, not an empty report, tells callers there is nothing to show.
            if (iList.Count == 0)
                return null;

            string title = "";
            // Each date part is added only when that date is not empty, so a range with only an
            // end date gives just the "to" part.
            title += (!CalrenorOther.Empty(xFromDate) ? "از ".Translate() + xFromDate : "")
                    + (!CalrenorOther.Empty(xToDate) ? " تا ".Translate() + xToDate : "");

            if (xStock != null)
                title += " انبار: ".Translate() + xStock.Name;
            // The kind names are shown only when the kind condition is non-empty, so a names
            // string passed with an empty condition is ignored.
            if (!CalrenorOther.Empty(xInvDocKindCnd))
                title += " نوع: ".Translate() + xInvDocKindNames;

            CReport2 rep = new CReport2();
            // The title template takes one argument, which is a summary or a detailed label
            // depending on xSummary.
            rep.ReportTitle = "گزارش {0} ميانگين بهاي واحد رسيدهاي ريالي".Translate(
                                          xSummary ? "خلاصه".Translate() : "تشريحي".Translate());
            rep.SetHeaderFont(FontSize.Smaller);
            rep.SetBodyFont(FontSize.Smallest);
            rep.Alignment = EAlignment.RightToLeft;
            // The caption spans the full page width from offset 0 and is marked right-to-left to
            // match the report's alignment.
            rep.AddText("columnHeader", EReportCellType.TextBox, title, 0.0f, 1, rep.PageWidth,
                            ETextAnchor.Left, ContentAlignment.MiddleCenter).RightToLeft = true;

            if (xSummary)
            {
                // In summary mode each row is one good, so the good column is the widest and the
                // date columns show the first and last receipt in the range.
                rep.AddColumn(EReportCellType.TextBox, "", "كالا".Translate(), 50, true, "GoodCodeName");
                rep.AddColumn(EReportCellType.TextBox, "", "اولين رسيد".Translate(), 17, false, "FirstDocDate");
                rep.AddColumn(EReportCellType.TextBox, "", "آخرين رسيد".Translate(), 17, false, "LastDocDate");
            }
            else
            {
                // In detail mode rows are grouped by GoodID with GoodCodeName as the group
                // caption, so each receipt line shows only its own date, number and comment.
                rep.AddGroup("GoodID", "GoodCodeName", false, false);
                rep.AddColumn(EReportCellType.TextBox, "", "تاريخ".Translate(), 17, false, "DocDate");
                rep.AddColumn(EReportCellType.TextBox, "", "شماره رسيد".Translate(), 17, false, "DocNo");
                rep.AddColumn(EReportCellType.TextBox, "", "شرح".Translate(), 50, true, "Comment");
            }

            // The last argument is true only in detail mode, so this Qty column is the only one
            // here whose flag differs between the two modes.
            rep.AddColumn(EReportCellType.Qty, "", "مقدار".Translate(), 25, false, "Qty", ContentAlignment.TopRight, !xSummary);
            // The same UnitAmount field is shown under a different header in summary mode than in
            // detail mode.
            rep.AddColumn(EReportCellType.Amount, "", xSummary ? "مبلغ".Translate() : "بهاي واحد".Translate(), 35, false, "UnitAmount");
            rep.AddColumn(EReportCellType.Amount, "", "ميانگين بهاي واحد".Translate(), 35, false, "AverageWeighted");
            rep.DataSource = iList;
            return rep;
        }

        /// <summary>
        /// Builds the detailed quantity-turnover report: one row per document line with in, out and
        /// running remain columns. Rows are grouped by good or by sub-ledger, and optionally by
        /// packing. Returns null when GetGoodTurn gives no rows.
        /// </summary>
        public CReport2 GetGoodTurnQtyDetailNewReport(string xStartDate, string xEndDate, int xStatus, CStock xStock, string xSubSbCnd, bool xItemSubSbSensitive, bool xGroupPerPage, bool xShowOldRemain, bool xNoZeroTurn, bool xGroupBySubSb = false, string xSubSbTitles = "", string xGoodCnd = "", string xGoodNames = "", string exCnd = "", string xInvDocKindName = "", bool xWithNoEffectInSupply = false, bool xPrc = false, bool xGroupByPacking = false, string xPackingCnd = "", string xPackingTitle = "")
        {
            IList<CGoodTurn> iList;

            // The fourth argument is false here, while the summary report passes true for it.
            // xStatus, xStock and the sub-ledger, extra and packing conditions are all passed
            // through for filtering.
            iList = Instance().GetGoodTurn(xGoodCnd, xStartDate, xEndDate, false,
                xShowOldRemain, false, xGroupBySubSb, xNoZeroTurn, false, xWithNoEffectInSupply, xPrc, xItemSubSbSensitive, xStatus, xStock, xSubSbCnd, null, exCnd, false, false, xGroupByPacking, xPackingCnd);
            if (iList.Count() == 0)
                return null;

            // This setting controls whether a good-location group or column may appear, but
            // location is used only when a single stock is chosen.
            var hasLocation = Instance().InvRptGoodTurnHasLocation;
            string title = "";

            bool showStock = false;
            if (!CalrenorOther.Empty(xStartDate))
                title += " از ".Translate() + xStartDate;

            if (!CalrenorOther.Empty(xEndDate))
                title += " تا ".Translate() + xEndDate;

            // Status values 0 and -1 add nothing to the caption. Any other value is turned into
            // display text by CInvDoc.GetFarsiBitwiseInvDocStatus.
            if ((xStatus != 0) && (xStatus != -1))
            {
                title += " وضعيت: ".Translate() + CInvDoc.GetFarsiBitwiseInvDocStatus(xStatus);
            }

            if (!CalrenorOther.Empty(xPackingTitle))
            {
                title += xPackingTitle;
            }

            // A stock column is needed only when no stock is chosen and more than one stock
            // exists. With a single stock, every row would show the same stock code.
            if (xStock != null)
                title += " انبار: ".Translate() + xStock.Name;
            else
                showStock = (CStock.GetList().Count > 1);

            // The good names are shown only when a good condition was given, so xGoodNames on its
            // own does not affect the caption.
            if (!CalrenorOther.Empty(xGoodCnd))
                title += " " + xGoodNames;

            if (!CalrenorOther.Empty(xSubSbCnd))
            {
                title += " " + xSubSbTitles;
            }

            if (!CalrenorOther.Empty(xInvDocKindName))
            {
                title += " نوع: ".Translate() + xInvDocKindName;
            }

            CReport2 rep = new CReport2();
            rep.ReportTitle = "گزارش تشريحي گردش مقداري كالا".Translate();
            if (xWithNoEffectInSupply)
            {
                rep.ReportTitle += " بدون كنترل ”تغيير در موجودي“ ".Translate();
            }
            // Grouping by sub-ledger makes SubSbID the outer group. Otherwise goods form the outer
            // group, with an optional location subgroup whose caption is an expression joining a
            // label to the GoodLocationTitle field. A packing group, when requested, is added
            // after either of these.
            if (xGroupBySubSb)
            {
                rep.AddGroup("SubSbID", "SubSbCodeName");
            }
            else
            {
                rep.AddGroup("GoodID", "GoodCodeNameUnit");
                if (hasLocation && xStock != null)
                    rep.AddGroup("GoodLocationTitle", "\"" + "محل كالا : ".Translate() + "\" + GetData(\"GoodLocationTitle\")");
            }
            if (xGroupByPacking)
                rep.AddGroup("PackingID", "PackingTitleName");

            // Index 0 pages on the first group added above, whether that is the sub-ledger or the
            // good group. A value of -1 turns paging by group off.
            rep.PagingGroupIndex = xGroupPerPage ? 0 : -1;
            // The caption is added as the report header here, while the summary report places its
            // caption in the page header.
            rep.AddText("reportHeader", EReportCellType.TextBox, title, 0.0f, 1, rep.PageWidth,
                 ETextAnchor.Left, ContentAlignment.TopCenter);
            rep.SetHeaderFont(FontSize.Smaller);
            rep.SetBodyFont(FontSize.Smaller);
            rep.SetHeaderFont(FontSize.Smallest);
            rep.SetBodyFont(FontSize.Smallest);
            rep.AddColumn(EReportCellType.TextBox, "", "تاريخ".Translate(), 18, false, "DocDate");
            if (showStock)
                rep.AddColumn(EReportCellType.Code, "", "انبار".Translate(), 10, false, "StockCode");
            rep.AddColumn(EReportCellType.Code, "", "شماره".Translate(), 10, false, "DocNo");
            rep.AddColumn(EReportCellType.TextBox, "", "نوع".Translate(), 22, false, "DocKindTitle");
            rep.AddColumn(EReportCellType.TextBox, "", "وضعيت".Translate(), 15, false, "InvDocStatusTitle");
            // The column in each row is the opposite of the outer group. Rows grouped by good show
            // the sub-ledger name, and rows grouped by sub-ledger show the good name plus location
            // when a stock is chosen.
            if (!xGroupBySubSb)
                rep.AddColumn(EReportCellType.TextBox, "", "تفصيلي".Translate(), 25, true, "SubSbName");
            else
            {
                rep.AddColumn(EReportCellType.TextBox, "", "كالا".Translate(), 25, true, "GoodName");
                if (hasLocation && xStock != null)
                    rep.AddColumn(EReportCellType.TextBox, "", "محل كالا".Translate(), 40, true, "GoodLocationTitle");
            }
            rep.AddColumn(EReportCellType.TextBox, "", "شرح".Translate(), 35, true, "Dsc");
            // With packing grouping, each quantity column is preceded by a package-count column.
            // The quantity columns then take a two-level header: a shared upper text (in, out or
            // remain) above a quantity label.
            if (xGroupByPacking)
                rep.AddColumn(EReportCellType.Qty, "وارده", "تعداد".Translate(), 13, false, "PackCountIn", ContentAlignment.TopRight, true);
            // The index returned by AddColumn is stored so the report knows which column adds to
            // the running remain. The out and remain columns below are recorded the same way.
            rep.IncRemainColumnIndex = rep.AddColumn(EReportCellType.Qty, xGroupByPacking ? "وارده".Translate(): "", xGroupByPacking? "مقدار".Translate() : "وارده".Translate(), 18, false, "QtyIn", ContentAlignment.TopRight, true);
            if (xGroupByPacking)
                rep.AddColumn(EReportCellType.Qty, "صادره", "تعداد".Translate(), 13, false, "PackCountOut", ContentAlignment.TopRight, true);
            rep.DecRemainColumnIndex = rep.AddColumn(EReportCellType.Qty, xGroupByPacking ? "صادره".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "صادره".Translate(), 18, false, "QtyOut", ContentAlignment.TopRight, true);
            // The secondary-unit text column appears only when the goods manager has secondary
            // units enabled.
            if (CGoodMgr.Instance().UseSecondaryUnit)
                rep.AddColumn(EReportCellType.TextBox, "", "واحد فرعي".Translate(), 22, false, "SecondaryQtyTitle");
            if (xGroupByPacking)
                rep.AddColumn(EReportCellType.Qty, "مانده", "تعداد".Translate(), 13, false, "RemainPackCount");
            rep.RemainColumnIndex = rep.AddColumn(EReportCellType.Qty, xGroupByPacking ? "مانده".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "مانده".Translate(), 18, false, "Remain", ContentAlignment.TopRight, true);
            rep.DataSource = iList;
            return rep;
        }

        /// <summary>
        /// Builds the summary quantity-turnover report: one row per good with optional old remain,
        /// in, out and remain totals. Grouping by sub-ledger or packing is optional. Returns null
        /// when no rows match.
        /// </summary>
        public CReport2 GetGoodTurnQtySummaryReport(string xStartDate, string xEndDate, int xStatus, CStock xStock, bool xItemSubSbSensitive, bool xGroupPerPage, bool xShowOldRemain, bool xNoTurnOnly, bool xNoZeroOnly, bool xGroupBySubSb, string xSubSbCnd = "", string xSubSbTitles = "", string xGoodCnd = "", string xGoodNames = "", string exCnd = "", string xInvDocKindName = "", bool xWithNoEffectInSupply = false, bool xGroupByPacking = false, string xPackingCnd = "", string xPackingTitle = "")
        {
            // Unlike the detail report, this calls GetGoodTurn on the current instance with true
            // as the fourth argument. It passes xNoTurnOnly and xNoZeroOnly in the positions where
            // the detail report passes xNoZeroTurn and false.
            IList<CGoodTurn> iList = GetGoodTurn(xGoodCnd,
              xStartDate, xEndDate, true, xShowOldRemain
              , false, xGroupBySubSb
              , xNoTurnOnly, xNoZeroOnly, xWithNoEffectInSupply, false, xItemSubSbSensitive, xStatus, xStock, xSubSbCnd, null, exCnd, false, false
              , xGroupByPacking, xPackingCnd);

            if (iList.Count() == 0)
                return null;

            string title = "";
            if (!CalrenorOther.Empty(xStartDate))
                title += " از ".Translate() + xStartDate;
            if (!CalrenorOther.Empty(xEndDate))
                title += " تا ".Translate() + xEndDate;
            // Status values 0 and -1 leave the caption unchanged, as in the detail report.
            if ((xStatus != 0) && (xStatus != -1))
            {
                title += " وضعيت: ".Translate() + CInvDoc.GetFarsiBitwiseInvDocStatus(xStatus);
            }
            if (xStock != null)
            {
                title += " انبار: ".Translate() + xStock.Name;
            }
            if (!CalrenorOther.Empty(xGoodCnd))
                title += xGoodNames;

            if (!CalrenorOther.Empty(xInvDocKindName))
            {
                title += " - نوع: ".Translate() + xInvDocKindName;
            }
            if (!CalrenorOther.Empty(xSubSbCnd))
                title += xSubSbTitles;           
            if (!CalrenorOther.Empty(xPackingTitle))
                title += xPackingTitle;
            CReport2 rep = new CReport2();
            rep.ReportTitle = "گزارش خلاصه گردش مقداري كالا".Translate();
            if (xWithNoEffectInSupply)
            {
                rep.ReportTitle += " بدون كنترل ”تغيير در موجودي“ ".Translate();
            }

            // PagingGroupIndex is set only when a group exists. When both groups are added, index
            // 0 is the sub-ledger group. Without any group, the property keeps whatever CReport2
            // starts with.
            if (xGroupBySubSb)
            {
                rep.AddGroup("SubSbID", "SubSbCodeName");
                rep.PagingGroupIndex = xGroupPerPage ? 0 : -1;
            }

            if (xGroupByPacking)
            {
                rep.AddGroup("PackingID", "PackingTitleName");
                rep.PagingGroupIndex = xGroupPerPage ? 0 : -1;
            }

            rep.AddText("pageHeader", EReportCellType.TextBox, title, 0.0f, 1, rep.PageWidth,
                                 ETextAnchor.Left, ContentAlignment.TopCenter);
            rep.SetHeaderFont(FontSize.Smaller);
            rep.SetBodyFont(FontSize.Smaller);
            bool showLocation = Instance().InvRptGoodTurnHasLocation;
            bool showComment = Instance().InvRptGoodTurnHasComment;
            bool showTechnicalCode = Instance().InvRptGoodTurnHasTechnicalCode;
            bool showBrand = Instance().InvRptGoodTurnHasBrand;
            // Four flags are counted: location, comment, technical code and old remain. For
            // example, location, comment and old remain give 3, which is more than 2, so the page
            // turns landscape. Brand is not counted.
            rep.Orientation = Convert.ToInt32(showLocation) + Convert.ToInt32(showComment) + Convert.ToInt32(showTechnicalCode) + Convert.ToInt32(xShowOldRemain) > 2 ? StiPageOrientation.Landscape : StiPageOrientation.Portrait;
            // The sequence column reads LineNumber from each row.
            rep.AddColumn(EReportCellType.Code, "", "رديف".Translate(), 9, false, "LineNumber");
            // The code column width grows with GoodFactory.CodeMaxLen at 2.5 units per character.
            // For example, a maximum length of 12 gives a width of 30.
            rep.AddColumn(EReportCellType.TextBox, "", "كد كالا".Translate(), 2.5f * GoodFactory.CodeMaxLen, false, "GoodCode");
            rep.AddColumn(EReportCellType.TextBox, "", "نام كالا".Translate(), 40, true, "GoodName");
            if (showComment)
                rep.AddColumn(EReportCellType.TextBox, "", "توضيحات".Translate(), 50, true, "GoodComments");
            if (showTechnicalCode)
                rep.AddColumn(EReportCellType.TextBox, "", "شماره فني".Translate(), 20, false, "GoodTechnicalCode");
            if (showBrand)
                rep.AddColumn(EReportCellType.TextBox, "", "برند".Translate(), 20, false, "GoodBrand");
            // The location column needs both the setting and a chosen stock. The setting alone
            // only counts toward page orientation.
            if (showLocation && xStock != null)
                rep.AddColumn(EReportCellType.TextBox, "", "محل كالا".Translate(), 40, true, "GoodLocationTitle");
            rep.AddColumn(EReportCellType.TextBox, "", "واحد".Translate(), 12, false, "UnitName");
            // The old-remain columns appear only when xShowOldRemain is set. This is the same flag
            // that asks GetGoodTurn for the earlier balance.
            if (xShowOldRemain)
            {
                if (xGroupByPacking)
                    rep.AddColumn(EReportCellType.Qty, "مانده قبلي".Translate(), "تعداد".Translate(), 13, false, "OldRemainPackCount", ContentAlignment.TopRight, true);
                // Quantity columns narrow from 20 to 15 under packing grouping, which leaves room
                // for the 13-wide count column paired with each one.
                rep.AddColumn(EReportCellType.Qty, xGroupByPacking ? "مانده قبلي".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "مانده قبلي".Translate(), xGroupByPacking ? 15 : 20, false, "OldRemain", ContentAlignment.TopRight,true);
            }
            if (xGroupByPacking)
                rep.AddColumn(EReportCellType.Qty, "وارده".Translate(), "تعداد".Translate(), 13, false, "PackCountIn", ContentAlignment.TopRight, true, true);
            rep.AddColumn(EReportCellType.Qty, xGroupByPacking ? "وارده".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "وارده".Translate(), xGroupByPacking ? 15 : 20, false, "QtyIn", ContentAlignment.TopRight, true, true);
            if (xGroupByPacking)
                rep.AddColumn(EReportCellType.Qty, "صادره".Translate(), "تعداد".Translate(), 13, false, "PackCountOut", ContentAlignment.TopRight, true, true);
            rep.AddColumn(EReportCellType.Qty, xGroupByPacking ? "صادره".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "صادره".Translate(), xGroupByPacking ? 15 : 20, false, "QtyOut", ContentAlignment.TopRight, true, true);
            if (xGroupByPacking)
                rep.AddColumn(EReportCellType.Qty, "مانده".Translate(), "تعداد".Translate(), 13, false, "RemainPackCount");
            // The remain column passes the same trailing flags as the in and out columns, while
            // its packing-count column above passes neither.
            rep.AddColumn(EReportCellType.Qty, xGroupByPacking ? "مانده".Translate(): "", xGroupByPacking ? "مقدار".Translate() : "مانده".Translate(), xGroupByPacking ? 15 : 20, false, "Remain", ContentAlignment.TopRight, true, true);
            rep.DataSource = iList;
            return rep;
        }
    }
}
