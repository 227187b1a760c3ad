/*
 * Builds an inventory turnover report with quantities and amounts in one of three layouts:
 * descriptive per document, daily summary, or plain summary per good. The method first fetches
 * turnover rows through GetGoodTurn, passing the layout through two flag positions. It returns
 * null when there are no rows. Otherwise it composes a header text from whichever filters were
 * given, adds groups and columns that depend on the layout and the packing, unit-amount and
 * sub-ledger switches, then fits the page orientation to the columns and binds the fetched rows as
 * the data source.
 */
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Tree;
using Newtonsoft.Json.Linq;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
        #region Report

        /// <summary>
        /// When both xIsDescriptive and xIsSummaryDaily are true, the descriptive layout wins in
        /// every branch below, because each if/else chain tests xIsDescriptive first. Callers must
        /// handle a null return, which means GetGoodTurn yielded no rows for the filters.
        /// </summary>
        public CReport2 GetGoodTurnPrcReport(string xStartDate, string xEndDate, int xStatus, CStock xStock, string xSubSbCnd, bool xIsDescriptive, bool xIsSummaryDaily,
                    bool xGroupPerPage, bool xShowOldRemain, bool xNoTurnOnly, bool xNoZeroOnly, bool xGroupBySubSb = false, string xSubSbTitles = "", string xGoodCnd = "",
                    string xGoodNames = "", string exCnd = "", string xInvDocKindName = "", bool xWithNoEffectInSupply = false, bool xPrc = true, bool xItemSubSbSensitive = false,
                    bool xShowUnitAmount = false, bool xGroupByPacking = false, string xPackingCnd = "", string xPackingTitle = "")
        {
            // The three calls pass identical arguments except two flags. The fourth argument is
            // true only for the plain summary. The nineteenth is true only for the daily summary.
            // The descriptive call passes false to both, so a call with xIsDescriptive=false and
            // xIsSummaryDaily=true sends (false, …, true).
            IEnumerable<CGoodTurn> aDB = null;
            if (xIsDescriptive)
                aDB = Instance().GetGoodTurn(xGoodCnd, xStartDate, xEndDate, false, xShowOldRemain, false, xGroupBySubSb, xNoTurnOnly, xNoZeroOnly, xWithNoEffectInSupply, xPrc,
                                             xItemSubSbSensitive, xStatus, xStock, xSubSbCnd, null, exCnd, false, false, xGroupByPacking, xPackingCnd);
            else
                if (xIsSummaryDaily)
                aDB = Instance().GetGoodTurn(xGoodCnd, xStartDate, xEndDate, false, xShowOldRemain, false, xGroupBySubSb, xNoTurnOnly, xNoZeroOnly, xWithNoEffectInSupply, xPrc,
                                             xItemSubSbSensitive, xStatus, xStock, xSubSbCnd, null, exCnd, false, true, xGroupByPacking, xPackingCnd);
            else
                aDB = Instance().GetGoodTurn(xGoodCnd, xStartDate, xEndDate, true, xShowOldRemain, false, xGroupBySubSb, xNoTurnOnly, xNoZeroOnly, xWithNoEffectInSupply, xPrc,
                                             xItemSubSbSensitive, xStatus, xStock, xSubSbCnd, null, exCnd, false, false, xGroupByPacking, xPackingCnd);
            // The emptiness check runs on the same enumerable that later becomes DataSource, so
            // the report is only built when at least one row exists.
            if (!aDB.Any())
                return null;

            // lMultiStock stays false whenever a specific stock is passed. With no stock, it
            // becomes true only when CStock.GetList() holds more than one entry. It is read only
            // by the descriptive layout, where it adds the StockCode column.
            bool lMultiStock = false;
            string aReportTopic = "";
            // The topic is built by appending pieces in a fixed order: start date, end date,
            // status, stock, goods, sub-ledger titles, document kind, packing. Each piece is
            // skipped when its source value is empty according to CalrenorOther.Empty.
            if (!CalrenorOther.Empty(xStartDate))
                aReportTopic += " از ".Translate() + xStartDate;
            if (!CalrenorOther.Empty(xEndDate))
                aReportTopic += " تا ".Translate() + xEndDate;
            // Both 0 and -1 leave the status out of the topic. Any other value is rendered through
            // CInvDoc.GetFarsiBitwiseInvDocStatus.
            if (xStatus != 0 && xStatus != -1)
                aReportTopic += " وضعيت: ".Translate() + CInvDoc.GetFarsiBitwiseInvDocStatus(xStatus);
            // A selected stock adds its name with a trailing space. Only the null case triggers
            // the stock count lookup.
            if (xStock != null)
                aReportTopic += " انبار: ".Translate() + xStock.Name + " ";
            else
                lMultiStock = (CStock.GetList().Count > 1);

            // xGoodNames is appended only when xGoodCnd is non-empty and gets no label or
            // separator here. The same holds for xSubSbTitles and xPackingTitle, so callers must
            // supply any spacing themselves.
            if (!CalrenorOther.Empty(xGoodCnd))
                aReportTopic += xGoodNames;
            if (!CalrenorOther.Empty(xSubSbCnd))
                aReportTopic += xSubSbTitles;
            if (!CalrenorOther.Empty(xInvDocKindName))
                aReportTopic += " نوع: ".Translate() + xInvDocKindName;
            if (!CalrenorOther.Empty(xPackingTitle))
                aReportTopic += xPackingTitle;
            CReport2 r = new CReport2();

            // Group setup per layout. In the descriptive layout the outer group is either the
            // sub-ledger or the good, never both. In the daily layout the good group is always
            // added, with the sub-ledger group placed outside it when requested. In both, a
            // packing group is nested innermost when xGroupByPacking is set.
            if (xIsDescriptive)
            {
                r.ReportTitle = "گزارش تشريحي گردش ريالي كالا".Translate();
                if (xGroupBySubSb)
                    r.AddGroup("SubSbID", "SubSbCodeName", true, true);
                else
                    r.AddGroup("GoodID", "GoodCodeNameUnit", true, true);
                if (xGroupByPacking)
                    r.AddGroup("PackingID", "PackingTitleName", true, true);
                // Index 0 targets the first group added, which is the outermost one. -1 is
                // assigned when xGroupPerPage is false.
                r.PagingGroupIndex = xGroupPerPage ? 0 : -1;
            }
            else if (xIsSummaryDaily)
            {
                r.ReportTitle = "گزارش خلاصه روزانه گردش ريالي كالا".Translate();
                if (xGroupBySubSb)
                    r.AddGroup("SubSbID", "SubSbCodeName", true, true);
                r.AddGroup("GoodID", "GoodCodeNameUnit", true, true);
                if (xGroupByPacking)
                    r.AddGroup("PackingID", "PackingTitleName", true, true);
                r.PagingGroupIndex = xGroupPerPage ? 0 : -1;
            }
            else
            {
                // The plain summary adds no good group, and its sub-ledger group keys on SubSbCode
                // rather than SubSbID. PagingGroupIndex is assigned only inside the sub-ledger
                // branch. A packing-only grouping therefore leaves paging at whatever CReport2
                // starts with.
                r.ReportTitle = "گزارش خلاصه گردش ريالي كالا".Translate();
                if (xGroupBySubSb)
                {
                    r.AddGroup("SubSbCode", "SubSbCodeName", true, true);
                    r.PagingGroupIndex = xGroupPerPage ? 0 : -1;
                }
                if (xGroupByPacking)
                    r.AddGroup("PackingID", "PackingTitleName", true, true);
            }
            // Portrait is only a starting value. SetPageOrientationByColumnsSize, called after all
            // columns exist, may change it.
            r.Orientation = StiPageOrientation.Portrait;

            if (xIsDescriptive)
            {
                // The descriptive and daily layouts put the topic in the band named reportHeader
                // and set both header and body fonts. The plain summary below uses pageHeader and
                // sets only the body font.
                r.AddText("reportHeader", EReportCellType.Text, aReportTopic, 0, 1, r.PageWidth, ETextAnchor.Top,
                       ContentAlignment.TopCenter);
                r.SetHeaderFont(FontSize.Default);
                r.SetBodyFont(FontSize.Default);
                // Columns are added left to right in call order. The StockCode column appears
                // between date and number only when no stock was chosen and several stocks exist.
                r.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 18, false, "DocDate", ContentAlignment.TopRight);
                if (lMultiStock)
                    r.AddColumn(EReportCellType.Auto, "", "انبار".Translate(), 10, false, "StockCode", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Auto, "", "شماره".Translate(), 12, false, "DocNo", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Text, "", "نوع".Translate(), 23, false, "DocKindTitle", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Text, "", "وضعيت".Translate(), 16, false, "InvDocStatusTitle", ContentAlignment.TopRight);
                // The detail column shows whatever the outer group does not. Under good grouping
                // it shows SubSbName. Under sub-ledger grouping it shows GoodName, since the group
                // header already names the sub-ledger.
                if (!xGroupBySubSb)
                    r.AddColumn(EReportCellType.Text, "", "تفصيلي".Translate(), 25, true, "SubSbName", ContentAlignment.TopRight);
                else
                    r.AddColumn(EReportCellType.Text, "", "كالا".Translate(), 25, true, "GoodName", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Text, "", "شرح".Translate(), 35, true, "Dsc", ContentAlignment.TopRight);
                // Each of the three bands (In, Out, Remain) repeats the same pattern: an optional
                // pack count when grouping by packing, the quantity, an optional unit amount when
                // xShowUnitAmount is set, then the amount. Columns in a band share the same first
                // caption string.
                if (xGroupByPacking)
                    r.AddColumn(EReportCellType.Number2, "وارده".Translate(), "تعداد".Translate(), 13, false, "PackCountIn", ContentAlignment.TopRight, true, false);
                r.AddColumn(EReportCellType.Number2, "وارده".Translate(), "مقدار".Translate(), 18, false, "QtyIn", ContentAlignment.TopRight, true, false);
                if (xShowUnitAmount)
                    r.AddColumn(EReportCellType.Number, "وارده".Translate(), "بهاي واحد".Translate(), 20, false, "UnitAmountIn", ContentAlignment.TopRight, false);
                r.AddColumn(EReportCellType.Number, "وارده".Translate(), "مبلغ".Translate(), 28, false, "AmountIn", ContentAlignment.TopRight, true, false);
                if (xGroupByPacking)
                    r.AddColumn(EReportCellType.Number2, "صادره".Translate(), "تعداد".Translate(), 13, false, "PackCountOut", ContentAlignment.TopRight, true, false);
                r.AddColumn(EReportCellType.Number2, "صادره".Translate(), "مقدار".Translate(), 18, false, "QtyOut", ContentAlignment.TopRight, true, false);
                if (xShowUnitAmount)
                    r.AddColumn(EReportCellType.Number, "صادره".Translate(), "بهاي واحد".Translate(), 20, false, "UnitAmountOut", ContentAlignment.TopRight, false);
                r.AddColumn(EReportCellType.Number, "صادره".Translate(), "مبلغ".Translate(), 28, false, "AmountOut", ContentAlignment.TopRight, true, false);
                // The secondary-unit column depends on the global CGoodMgr setting, not on a
                // parameter. It sits between the Out and Remain bands.
                if (CGoodMgr.Instance().UseSecondaryUnit)
                    r.AddColumn(EReportCellType.Text, "", "واحد فرعي".Translate(), 22, false, "SecondaryQtyTitle", ContentAlignment.TopRight);
                if (xGroupByPacking)
                    r.AddColumn(EReportCellType.Number2, "مانده".Translate(), "تعداد".Translate(), 13, false, "RemainPackCount", ContentAlignment.TopRight, true, false);
                // The Remain quantity and amount pass false as the first trailing flag, where the
                // In and Out quantity and amount columns pass true.
                r.AddColumn(EReportCellType.Number2, "مانده".Translate(), "مقدار".Translate(), 18, false, "Remain", ContentAlignment.TopRight, false, false);
                if (xShowUnitAmount)
                    r.AddColumn(EReportCellType.Number, "مانده".Translate(), "بهاي واحد".Translate(), 20, false, "RemainUnitAmount", ContentAlignment.TopRight, false);
                r.AddColumn(EReportCellType.Number, "مانده".Translate(), "مبلغ".Translate(), 28, false, "RemainAmount", ContentAlignment.TopRight, false, false);
            }
            else if (xIsSummaryDaily)
            {
                r.AddText("reportHeader", EReportCellType.Text, aReportTopic, 0, 1, r.PageWidth, ETextAnchor.Top,
                       ContentAlignment.TopCenter);
                r.SetHeaderFont(FontSize.Default);
                r.SetBodyFont(FontSize.Default);
                // In the daily layout the DocDate column differs only in its fifth argument: false
                // under sub-ledger grouping, true otherwise. Under sub-ledger grouping a GoodName
                // column follows, because goods are then grouped inside the sub-ledger.
                if (xGroupBySubSb)
                    r.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 17, false, "DocDate", ContentAlignment.TopRight);
                else
                    r.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 17, true, "DocDate", ContentAlignment.TopRight);
                if (xGroupBySubSb)
                    r.AddColumn(EReportCellType.Text, "", "كالا".Translate(), 25, true, "GoodName", ContentAlignment.TopRight);
                if (xGroupByPacking)
                    r.AddColumn(EReportCellType.Number2, "وارده".Translate(), "تعداد".Translate(), 13, false, "PackCountIn", ContentAlignment.TopRight, true, false);
                // Daily columns reuse the descriptive field names with wider quantity and amount
                // widths (25 and 35 instead of 18 and 28). No document number, kind or status
                // columns appear, since rows here are per date.
                r.AddColumn(EReportCellType.Number2, "وارده".Translate(), "مقدار".Translate(), 25, false, "QtyIn", ContentAlignment.TopRight, true, false);
                if (xShowUnitAmount)
                    r.AddColumn(EReportCellType.Number, "وارده".Translate(), "بهاي واحد".Translate(), 20, false, "UnitAmountIn", ContentAlignment.TopRight, false);
                r.AddColumn(EReportCellType.Number, "وارده".Translate(), "مبلغ".Translate(), 35, false, "AmountIn", ContentAlignment.TopRight, true, false);
                if (xGroupByPacking)
                    r.AddColumn(EReportCellType.Number2, "صادره".Translate(), "تعداد".Translate(), 13, false, "PackCountOut", ContentAlignment.TopRight, true, false);
                r.AddColumn(EReportCellType.Number2, "صادره".Translate(), "مقدار".Translate(), 25, false, "QtyOut", ContentAlignment.TopRight, true, false);
                if (xShowUnitAmount)
                    r.AddColumn(EReportCellType.Number, "صادره".Translate(), "بهاي واحد".Translate(), 20, false, "UnitAmountOut", ContentAlignment.TopRight, false);
                r.AddColumn(EReportCellType.Number, "صادره".Translate(), "مبلغ".Translate(), 35, false, "AmountOut", ContentAlignment.TopRight, true, false);
                if (CGoodMgr.Instance().UseSecondaryUnit)
                    r.AddColumn(EReportCellType.Text, "", "واحد فرعي".Translate(), 22, false, "SecondaryQtyTitle", ContentAlignment.TopRight);
                if (xGroupByPacking)
                    r.AddColumn(EReportCellType.Number2, "مانده".Translate(), "تعداد".Translate(), 13, false, "RemainPackCount", ContentAlignment.TopRight, true, false);
                r.AddColumn(EReportCellType.Number2, "مانده".Translate(), "مقدار".Translate(), 25, false, "Remain", ContentAlignment.TopRight, false, false);
                if (xShowUnitAmount)
                    r.AddColumn(EReportCellType.Number, "مانده".Translate(), "بهاي واحد".Translate(), 20, false, "RemainUnitAmount", ContentAlignment.TopRight,false);
                r.AddColumn(EReportCellType.Number, "مانده".Translate(), "مبلغ".Translate(), 35, false, "RemainAmount", ContentAlignment.TopRight, false, false);
            }
            else
            {
                // The plain summary lists one row per good with its own LineNumber, code, name and
                // unit columns instead of document details.
                r.AddText("pageHeader", EReportCellType.Text, aReportTopic, 0, 1, r.PageWidth, ETextAnchor.Top,
                       ContentAlignment.TopCenter);
                r.SetBodyFont(FontSize.Small);
                r.AddColumn(EReportCellType.Auto, "", "رديف".Translate(), 9, false, "LineNumber", ContentAlignment.TopRight);
                // The code column width scales with GoodFactory.CodeMaxLen. For example, a maximum
                // length of 10 gives 2.5 × 10 = 25.
                r.AddColumn(EReportCellType.Text, "", "كد كالا".Translate(), 2.5 * GoodFactory.CodeMaxLen, false, "GoodCode", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Text, "", "نام كالا".Translate(), 20, true, "GoodName", ContentAlignment.TopRight);
                r.AddColumn(EReportCellType.Text, "", "واحد".Translate(), 13, false, "UnitName", ContentAlignment.TopRight);
                // Opening-balance columns appear only in this layout, even though xShowOldRemain
                // is passed to GetGoodTurn in all three.
                if (xShowOldRemain)
                {
                    if (xGroupByPacking)
                        r.AddColumn(EReportCellType.Number2, "مانده قبلي".Translate(), "تعداد".Translate(), 13, false, "OldRemainPackCount", ContentAlignment.TopRight, true, false);
                    // In this layout the quantity and amount columns pass true as the last flag,
                    // where the other two layouts pass false for the same columns.
                    r.AddColumn(EReportCellType.Number2, "مانده قبلي".Translate(), "مقدار".Translate(), 19, false, "OldRemain", ContentAlignment.TopRight, false, true);
                    if (xShowUnitAmount)
                        r.AddColumn(EReportCellType.Number, "مانده قبلي".Translate(), "بهاي واحد".Translate(), 20, false, "OldUnitAmount", ContentAlignment.TopRight, false);
                    r.AddColumn(EReportCellType.Number, "مانده قبلي".Translate(), "مبلغ".Translate(), 25, false, "OldAmount", ContentAlignment.TopRight, false, true);
                }
                if (xGroupByPacking)
                    r.AddColumn(EReportCellType.Number2, "وارده".Translate(), "تعداد".Translate(), 13, false, "PackCountIn", ContentAlignment.TopRight, true, false);
                r.AddColumn(EReportCellType.Number2, "وارده".Translate(), "مقدار".Translate(), 19, false, "QtyIn", ContentAlignment.TopRight, true, true);
                if (xShowUnitAmount)
                    r.AddColumn(EReportCellType.Number, "وارده".Translate(), "بهاي واحد".Translate(), 20, false, "UnitAmountIn", ContentAlignment.TopRight,false);
                r.AddColumn(EReportCellType.Number, "وارده".Translate(), "مبلغ".Translate(), 25, false, "AmountIn", ContentAlignment.TopRight, true, true);
                if (xGroupByPacking)
                    r.AddColumn(EReportCellType.Number2, "صادره".Translate(), "تعداد".Translate(), 13, false, "PackCountOut", ContentAlignment.TopRight, true, false);
                r.AddColumn(EReportCellType.Number2, "صادره".Translate(), "مقدار".Translate(), 19, false, "QtyOut", ContentAlignment.TopRight, true, true);
                if (xShowUnitAmount)
                    r.AddColumn(EReportCellType.Number, "صادره".Translate(), "بهاي واحد".Translate(), 20, false, "UnitAmountOut", ContentAlignment.TopRight, false);
                r.AddColumn(EReportCellType.Number, "صادره".Translate(), "مبلغ".Translate(), 25, false, "AmountOut", ContentAlignment.TopRight, true, true);
                if (xGroupByPacking)
                    r.AddColumn(EReportCellType.Number2, "مانده".Translate(), "تعداد".Translate(), 13, false, "RemainPackCount", ContentAlignment.TopRight, false, false);
                r.AddColumn(EReportCellType.Number2, "مانده".Translate(), "مقدار".Translate(), 19, false, "Remain", ContentAlignment.TopRight, false, true);
                if (xShowUnitAmount)
                    r.AddColumn(EReportCellType.Number, "مانده".Translate(), "بهاي واحد".Translate(), 20, false, "RemainUnitAmount", ContentAlignment.TopRight, false);
                r.AddColumn(EReportCellType.Number, "مانده".Translate(), "مبلغ".Translate(), 25, false, "RemainAmount", ContentAlignment.TopRight, false, true);
            }
            // This must run after every AddColumn so the orientation decision sees the full set of
            // column widths.
            r.SetPageOrientationByColumnsSize();
            // The enumerable already checked with Any() is handed over unchanged as the report
            // data.
            r.DataSource = aDB;
            return r;
        }
        #endregion
    }
}
