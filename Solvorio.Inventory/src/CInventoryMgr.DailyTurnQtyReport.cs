/*
 * Builds the daily summary report of goods quantity turnover. GetGoodTurn supplies the rows, and
 * an empty result makes the method return null instead of a report. A header line is built from
 * the date range, status, stock, packing, goods, subsidiary and document-kind filters. Row groups
 * and columns are then added according to the grouping flags. The in, out and remain column
 * indices are recorded on the report before the turn rows are bound as its data source.
 */
using System;
using System.Linq;
using NHibernate.Criterion;
using NHibernate;
using Solvorio.Good;
using Solvorio.Common;
using Solvorio.Kernel;
using System.Drawing;
using Solvorio.AccessControl;
using Solvorio.Resource;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
        public CReport2 GetGoodTurnQtySummaryDailyReport(string xStartDate, string xEndDate, int xStatus, CStock xStock,
                                                          string xSubSbCnd, bool xItemSubSbSensitive,
                                                          bool xGroupPerPage, bool xShowOldRemain, bool xNoZeroTurn,
                                                          bool xGroupBySubSb = false, string xSubSbTitles = "",
                                                          string xGoodCnd = "", string xGoodNames = "", string exCnd = "",
                                                          string xInvDocKindName = "", bool xWithNoEffectInSupply = false,
                                                          bool xPrc = false, bool xGroupByPacking = false, string xPackingCnd = "", string xPackingTitle="")
        {
            // GetGoodTurn is called with positional arguments, so the order of the many boolean
            // flags here must match its parameter list exactly; moving one silently changes a
            // different filter.
            var turns = GetGoodTurn(xGoodCnd, xStartDate, xEndDate, false, xShowOldRemain, false, xGroupBySubSb, xNoZeroTurn, 
                                    false, xWithNoEffectInSupply, xPrc, xItemSubSbSensitive, xStatus, xStock, xSubSbCnd, null, exCnd, false, true, xGroupByPacking, xPackingCnd);
            // Callers must handle a null result when no turn rows match the filters.
            if (turns.Count() == 0)
                return null;
            string headerTitle = "";
            if (!xStartDate.Empty())
            {
                headerTitle += " از ".Translate() + xStartDate;
            }
            if (!xEndDate.Empty())
            {
                headerTitle += " تا ".Translate() + xEndDate;
            }
            // Status values 0 and -1 both mean no status filter, so only other values add the
            // status text to the header.
            if (xStatus != 0 && xStatus != -1)
            {
                headerTitle += " وضعيت: ".Translate() + CInvDoc.GetFarsiBitwiseInvDocStatus(xStatus);
            }            
            if(!xPackingTitle.Empty())
            {
                headerTitle += xPackingTitle;
            }
            if (xStock != null)
            {
                headerTitle += " انبار: ".Translate() + xStock.Name;
            }
            // The header shows the caller-supplied display names, not the raw condition, and only
            // when the matching condition string is non-empty.
            if (!xGoodCnd.Empty())
            {
                headerTitle += " " + xGoodNames;
            }
            if (!xSubSbCnd.Empty())
            {
                headerTitle += " " + xSubSbTitles;
            }
            if (!xInvDocKindName.Empty())
            {
                headerTitle += " نوع: ".Translate() + xInvDocKindName;
            }
            // Location grouping needs both a specific stock and the InvRptGoodTurnHasLocation
            // setting; with no stock it is never used.
            bool hasLoc = xStock != null && InvRptGoodTurnHasLocation;
            CReport2 report2 = new CReport2 { ReportTitle = "گزارش خلاصه روزانه گردش مقداري كالا".Translate() };            
            if (xWithNoEffectInSupply)
                report2.ReportTitle += " بدون كنترل ”تغيير در موجودي“ ".Translate();
            // Groups are added in the order subsidiary, packing, good, location, each only when
            // its flag applies, so the index of any group depends on which earlier flags are set.
            if (xGroupBySubSb)
                report2.AddGroup("SubSbID", "SubSbCodeName", true, true);            

            if (xGroupByPacking)
                report2.AddGroup("PackingID", "PackingTitleName", true, true);

            report2.AddGroup("GoodID", "GoodCodeNameUnit", true, true);
            if (hasLoc)
                report2.AddGroup("GoodLocationTitle", "\"" + "محل كالا : ".Translate() + "\" + GetData(\"GoodLocationTitle\")", true, true);

            // Index 0 is the first group added. That is SubSbID when grouping by subsidiary,
            // otherwise PackingID or GoodID.
            report2.PagingGroupIndex = (xGroupPerPage ? 0 : -1);
            report2.AddText("reportHeader", EReportCellType.Text, headerTitle, 0.0, 1, report2.PageWidth, ETextAnchor.CenterColumn, ContentAlignment.TopCenter, false);
            report2.SetHeaderFont(FontSize.Small, null);
            report2.SetBodyFont(FontSize.Small, null);
            report2.SetHeaderFont(FontSize.VSmall, null);
            report2.SetBodyFont(FontSize.VSmall, null);
            // With subsidiary grouping the date column narrows from 25 to 20 to make room for a
            // good-name column.
            if (xGroupBySubSb)
            {
                report2.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 20, false, 
                    "DocDate", ContentAlignment.TopRight, false, false, EAggType.Sum);
                report2.AddColumn(EReportCellType.Text, "", "كالا".Translate(), 25, true, 
                    "GoodName", ContentAlignment.TopRight, false, false, EAggType.Sum);                

                if (hasLoc)
                    report2.AddColumn(EReportCellType.Text, "", "محل كالا".Translate(), 40, true, 
                        "GoodLocationTitle", ContentAlignment.TopRight, false, false, EAggType.Sum);
            }
            else
                report2.AddColumn(EReportCellType.Text, "", "تاريخ".Translate(), 25, true, 
                    "DocDate", ContentAlignment.TopRight, false, false, EAggType.Sum);

            // With packing grouping, each of in, out and remain gets a count column followed by a
            // quantity column. The in/out/remain word becomes the shared caption and the columns
            // are titled count and quantity. Without packing, that word is the column title
            // itself.
            if (xGroupByPacking)
                report2.AddColumn(EReportCellType.Numeral, "وارده".Translate(), "تعداد".Translate(), 19, false,
                    "PackCountIn", ContentAlignment.TopRight, true, true, EAggType.Sum);
            // IncRemainColumnIndex points at the quantity-in column.
            report2.IncRemainColumnIndex = report2.AddColumn(EReportCellType.Numeral, xGroupByPacking ? "وارده".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "وارده".Translate(), 29, false,
                "QtyIn", ContentAlignment.TopRight, true, false, EAggType.Sum);
            if (xGroupByPacking)
                report2.DecRemainColumnIndex = report2.AddColumn(EReportCellType.Numeral, "صادره".Translate(), "تعداد".Translate(), 19, false,
                    "PackCountOut", ContentAlignment.TopRight, true, false, EAggType.Sum);
            // This assignment replaces the one made for the pack-count-out column, so
            // DecRemainColumnIndex ends on the quantity-out column.
            report2.DecRemainColumnIndex = report2.AddColumn(EReportCellType.Numeral, xGroupByPacking ? "صادره".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "صادره".Translate(), 29, false,
                "QtyOut", ContentAlignment.TopRight, true, false, EAggType.Sum);
            // The secondary-unit text column appears only when CGoodMgr has secondary units
            // enabled.
            if (CGoodMgr.Instance().UseSecondaryUnit)
                report2.AddColumn(EReportCellType.Text, "", "واحد فرعي".Translate(), 22, false,
                    "SecondaryQtyTitle", ContentAlignment.TopRight, false, false);

            if (xGroupByPacking)
                report2.RemainColumnIndex = report2.AddColumn(EReportCellType.Numeral, "مانده".Translate(), "تعداد".Translate(), 19, false,
                "RemainPackCount", ContentAlignment.TopRight, true);
            // As with the out columns, RemainColumnIndex ends on the quantity remain column even
            // when a pack-count remain column was added first.
            report2.RemainColumnIndex = report2.AddColumn(EReportCellType.Numeral, xGroupByPacking ? "مانده".Translate() : "", xGroupByPacking ? "مقدار".Translate() : "مانده".Translate(), 29, false,
                "Remain", ContentAlignment.TopRight, false);
            report2.DataSource = turns;            
            return report2;
         }
    }
}
