/*
 * Builds three printable batch (lot) reports for the inventory manager. Each method loads turnover
 * or supply rows through Instance() query methods and returns null when none come back. Otherwise
 * it creates a CReport2, sets its title and an optional header line, groups rows by good ID, and
 * adds columns, some only when CGoodMgr enables batches or barcodes. It then binds the loaded list
 * as DataSource. The expiry report also flags rows that are close to expiry before binding them.
 */
using System.Data.OleDb;
using System.Drawing;

using System.Linq;

using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Report;
using Solvorio.Messenger;


using NHibernate;
using NHibernate.Cfg;
using NHibernate.Linq;
using System.Drawing.Printing;
using Solvorio.Person;
using Solvorio.Good;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
		#region گزارش دسته ای كالا
		public CReport2 RptGoodBatch(string xStartDate, string xEndDate, int xStatus, CStock xStock, IInvGood xGood,
            string xBatcheCnd, string xBatchCndTitle)
        {
            // A null good gives an empty condition. Otherwise the condition is a template holding
            // the good's ID, so ID 42 becomes "{0}.ID=42".
            var LTurns = Instance().GetBatchTurn(xGood==null ? "" : "{0}.ID="+xGood.ID.ToString(),
                xStartDate, xEndDate, xStatus, xStock, xBatcheCnd);

            // An empty result gives null, not an empty report, so callers must check for null
            // before showing it.
            if (!LTurns.Any())
                return null;

            // The subtitle lists only the filters that were actually given, in the order start
            // date, end date, status, stock, good, then batch condition.
            string subTitle = "";
            if (!xStartDate.Empty())
                subTitle += " از ".Translate() + xStartDate;
            if (!xEndDate.Empty())
                subTitle += " تا ".Translate() + xEndDate;
            // Both 0 and -1 mean no status filter. Any other value is rendered as a bitwise status
            // description.
            if (xStatus != 0 && xStatus != -1)
                subTitle += " وضعيت: ".Translate() + CInvDoc.GetFarsiBitwiseInvDocStatus(xStatus);
            if (xStock != null)
                subTitle += " انبار: ".Translate() + xStock.Name;
            if (xGood != null)
                subTitle += " كالا: ".Translate() + xGood.CodeName;
            // The batch condition title is appended with no separator, and only when batches are
            // enabled. The batch condition itself is passed to the query regardless.
            if (CGoodMgr.Instance().UseBatch)
                subTitle += xBatchCndTitle;

            var rep = new CReport2();
            rep.ReportTitle = "گزارش تشريحي گردش سري ساخت كالا".Translate();
            // The report is grouped by good ID and labelled with the good's code name.
            // PagingGroupIndex 0 points at this first and only group.
            rep.AddGroup(CGoodTurn.pnv_GoodID, CGoodTurn.pnv_GoodCodeName, true, true);
            rep.PagingGroupIndex = 0;
            rep.AddText("columnHeader", EReportCellType.pct_Label, subTitle, 0, 1, rep.PageWidth,
                    ETextAnchor.ta_Right, System.Drawing.ContentAlignment.TopCenter, false);


            rep.AddColumn(EReportCellType.pct_Label, "", "تاريخ".Translate(), 20, false, CGoodTurn.pnv_DocDate);
            rep.AddColumn(EReportCellType.pct_NumericLabel, "", "شماره".Translate(), 12, false, CGoodTurn.pnv_DocNo);
            rep.AddColumn(EReportCellType.pct_Label, "", "نوع".Translate(), 25, false, CGoodTurn.pnv_DocKindTitle);
            rep.AddColumn(EReportCellType.pct_Label, "", "وضعيت".Translate(), 18, false, CGoodTurn.pnv_InvDocStatusTitle);
            // The batch and barcode columns are optional, so the index of every later column
            // depends on these settings.
            if (CGoodMgr.Instance().UseBatch)
                rep.AddColumn(EReportCellType.pct_Label, "", "سري ساخت".Translate(), 18, false, CGoodTurn.pnv_BatchNo);
            if (CGoodMgr.Instance().UseBarcode)
                rep.AddColumn(EReportCellType.pct_Label, "", "باركد".Translate(), 18, false, CGoodTurn.pnv_Barcode);
            rep.AddColumn(EReportCellType.pct_Label, "", "شرح".Translate(), 50, true, CGoodTurn.pnv_Dsc);

            // The indexes that AddColumn returns are stored instead of fixed numbers, because the
            // optional columns shift where the in and out quantity columns land.
            rep.IncRemainColumnIndex = rep.AddColumn(EReportCellType.pct_Currency4, "", "وارده".Translate(), 20, false, CGoodTurn.pnv_QtyIn, System.Drawing.ContentAlignment.TopRight, true);
            rep.DecRemainColumnIndex = rep.AddColumn(EReportCellType.pct_Currency4, "", "صادره".Translate(), 20, false, CGoodTurn.pnv_QtyOut, System.Drawing.ContentAlignment.TopRight, true);
            rep.DataSource = LTurns;
            return rep;
        }
        #endregion

        #region RptCtrlExpireDate
        public CReport2 RptCtrlExpireDate(string xGoodCnd, bool xNonZeroOnly, int xWarningDays, string xDate)
        {
            // Rows come from the current stock's batch supply. When xNonZeroOnly is true it is
            // passed through to restrict the rows.
            var list = Instance().GetCurrentStockBatchSupplyList(xGoodCnd, null, xNonZeroOnly);
            if (!list.Any())
                return null;

            CReport2 rep = new CReport2();
            // The current stock title is appended to the report title.
            rep.ReportTitle = "گزارش كنترلي تاريخ انقضاي كالا ها ".Translate() + Instance().CurrentStockTitle;
            if (!xDate.Empty())
                rep.AddText("columnHeader", EReportCellType.pct_Label, "در تاريخ : ".Translate() + xDate, 0, 1, rep.PageWidth,
                        ETextAnchor.ta_None, System.Drawing.ContentAlignment.MiddleCenter, false);

            rep.AddGroup(CGoodTurn.pnv_GoodID, CGoodTurn.pnv_GoodCodeName, true, true);
            rep.AddColumn(EReportCellType.pct_NumericLabel, "", "رديف".Translate(), 10, false, CGoodTurn.pnv_LineNumber);
            if (CGoodMgr.Instance().UseBatch)
                rep.AddColumn(EReportCellType.pct_Label, "", "سري ساخت".Translate(), 25, false, CGoodTurn.pnv_BatchNo);
            if (CGoodMgr.Instance().UseBarcode)
                rep.AddColumn(EReportCellType.pct_Label, "", "باركد".Translate(), 18, false, CGoodTurn.pnv_Barcode);
            rep.AddColumn(EReportCellType.pct_Label, "", "شرح".Translate(), 15, true, CGoodTurn.pnv_BatchName);
            // The expiry column's index is kept so its tagged colour can be set below. Its
            // position varies with the optional columns.
            int index = rep.AddColumn(EReportCellType.pct_Label, "", "تاريخ انقضاء".Translate(), 25, false, CGoodTurn.pnv_ExpireDate);

            rep.AddColumn(EReportCellType.pct_Currency4, "", "وارده".Translate(), 20, false, CGoodTurn.pnv_QtyIn, System.Drawing.ContentAlignment.TopRight, true);
            rep.AddColumn(EReportCellType.pct_Currency4, "", "صادره".Translate(), 20, false, CGoodTurn.pnv_QtyOut, System.Drawing.ContentAlignment.TopRight, true);
            rep.AddColumn(EReportCellType.pct_Currency4, "", "موجودي".Translate(), 20, false, CGoodTurn.pnv_Remain, System.Drawing.ContentAlignment.TopRight, true);

            // Tagging runs only for a positive warning window. A row is tagged when its expiry
            // falls at most xWarningDays after xDate. For example, an expiry 10 days after xDate
            // with a 30-day window gives 10 <= 30 and is tagged. Already expired rows give
            // negative days and are tagged too.
            if (xWarningDays > 0)
            {
                rep.Columns[index].TagedForeColor = Color.Red;
                foreach (CGoodTurn turn in list)
                {
                    // Rows with no expiry date are never tagged.
                    if (!turn.ExpireDate.Empty())
                    {
                        // The flag is set on the row objects themselves, so the same list later
                        // bound as DataSource carries the tags.
                        if ((turn.ExpireDate.S2M() - xDate.S2M()).Days <= xWarningDays)
                            turn.Taged = true;
                    }
                }
            }

            rep.DataSource = list;

            return rep;
        }
        #endregion

        #region گزارش سري ساخت
        public CReport2 RptBatchSupply(string xGoodCnd, string xGoodCndTitle, CStock xStock
            , bool xNonZeroRemain, string xReportTitle)
        {
            // The caller's good condition is merged with the active-goods condition before
            // querying.
            string GoodCnd = Condition.Merge(Condition.GetActiveCondition("{0}"), xGoodCnd, true);
            // Only the merged condition, the stock and the non-zero-remain flag vary here. The
            // other arguments are fixed.
            var list = Instance().GetBatchSupplyList(GoodCnd,null, null, false, xStock, false, xNonZeroRemain, false, null);
            if (!list.Any())
                return null;

            // The header joins the stock name and the good condition title with " - " when both
            // are present. It stays empty when neither is present.
            string cnd = "";
            if (xStock != null)
                cnd += "انبار : ".Translate() + xStock.Name;
            if (!xGoodCnd.Empty())
                cnd += (cnd == "" ? "" : " - ") + xGoodCndTitle;

            var rep = new CReport2();
            // Smaller header and body fonts are used than the default.
            rep.SetHeaderFont(FontSize.fsSmall);
            rep.SetBodyFont(FontSize.fsSmaller);


            rep.ReportTitle = xReportTitle;
            rep.Alignment = EAlignment.ag_Center;

            rep.AddGroup(CGoodTurn.pnv_GoodID, CGoodTurn.pnv_GoodCodeName, true, true);
            // The header text cell is marked right-to-left after AddText returns it.
            rep.AddText("columnHeader", EReportCellType.pct_Label, cnd, 0, 1, rep.PageWidth,
                    ETextAnchor.ta_Right, System.Drawing.ContentAlignment.MiddleCenter, false).RightToLeft = true;

            rep.AddColumn(EReportCellType.pct_Label, "", "رديف".Translate(), 10, false, CGoodTurn.pnv_LineNumber);
            if (CGoodMgr.Instance().UseBatch)
                rep.AddColumn(EReportCellType.pct_Label, "", "سري ساخت".Translate(), 20, true, CGoodTurn.pnv_BatchNo);
            rep.AddColumn(EReportCellType.pct_Label, "", "تاريخ انقضاء".Translate(), 22, false, CGoodTurn.pnv_ExpireDate);

            rep.AddColumn(EReportCellType.pct_Currency4, "", "وارده".Translate(), 20, false, CGoodTurn.pnv_QtyIn, System.Drawing.ContentAlignment.TopRight, true);
            rep.AddColumn(EReportCellType.pct_Currency4, "", "صادره".Translate(), 20, false, CGoodTurn.pnv_QtyOut, System.Drawing.ContentAlignment.TopRight, true);
            rep.AddColumn(EReportCellType.pct_Currency4, "", "موجودي".Translate(), 20, false, CGoodTurn.pnv_Remain, System.Drawing.ContentAlignment.TopRight, true);
            // The unit name column closes the row, after the quantity columns.
            rep.AddColumn(EReportCellType.pct_Label, "", "واحد".Translate(), 20, false, CGoodTurn.pnv_UnitName);

            rep.DataSource = list;
            return rep;
        }
        #endregion
    }
}
