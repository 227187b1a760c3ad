/*
 * Builds two reports for the book manager: a detail trial-balance report and the data behind a
 * journals listing. RptDtlBilan takes ready rows or loads them through RptDtlBilanData, then sets
 * up a CReport2. It writes a one-line header summarising the filters and adds one column layout
 * per EBilanSize. GetRptJournalsData joins the caller's filter with the user's journal,
 * document-kind and place restrictions, adds a sort order, and returns matching journal items.
 */
using System.Drawing;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Stimulsoft.Report.Components;
using System;
using System.Collections.Generic;

namespace Solvorio.Book
{
    public partial class CBookMgr
    {
        public CReport2 RptDtlBilan(String xTitle, int xStartGenNo, int xEndGenNo, string xDocDateFrom, string xDocDateTo,
            int xDocStatus, string xDocKindCondition, string xAccountCondition, string xAccountCndTitle,
            string xSubSbCondition, string xSubSbCndTitle, string xPlaceCondition, bool xNonZeroRemain,
            int? xExcludeJournalTypes, bool xCurrentYearOnly, bool xSummarizeAccounts, EBilanSize xBilanSize = EBilanSize.Jeryan, System.Collections.IList xData = null)
        {
            // Rows are loaded only when the caller passes none, using the same filters as the
            // header. xTitle, xAccountCndTitle and xSubSbCndTitle never reach the data query; they
            // only label the report.
            if (xData == null)
                xData = RptDtlBilanData(xStartGenNo, xEndGenNo, xDocDateFrom, xDocDateTo,
                    xDocStatus, xDocKindCondition, xAccountCondition, xSubSbCondition, xPlaceCondition, xNonZeroRemain,
                    xExcludeJournalTypes, xCurrentYearOnly, xSummarizeAccounts);

            // A range bound that is an empty string is left out of the header. When only
            // xDocDateTo is given, the text is just the translated " to " word and that value.
            var vDateCnd = (xDocDateFrom != "" ? "تاريخ از ".Translate() + xDocDateFrom : "") +
                           (xDocDateTo != "" ? " تا ".Translate() + xDocDateTo : "");

            // Zero means no bound in the header text. For example, xStartGenNo = 0 and xEndGenNo =
            // 50 gives only the " to 50" part.
            var vGenNoCnd = (xStartGenNo != 0 ? "شماره از ".Translate() + xStartGenNo : "") +
                            (xEndGenNo != 0 ? " تا ".Translate() + xEndGenNo : "");
            // Zero or a negative status adds nothing; a positive value is spelled out by
            // AccountLib.GetFarsiBitwiseStatus.
            var vStatusCnd = xDocStatus > 0 ? "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus) : "";

            var vAccountCnd = xAccountCndTitle;
            var vSubSbCnd = xSubSbCndTitle;

            CReport2 vReport = new CReport2("RptBooks"); //<-----report type name
            vReport.ReportTitle = xTitle;

            vReport.Orientation = StiPageOrientation.Landscape;
            // When accounts are not summarised, rows are grouped by account code with the account
            // name as the group caption. PagingGroupIndex 0 points at that first and only group.
            // Summarised reports get no group at all.
            if (!xSummarizeAccounts)
            {
                vReport.AddGroup("AccountCode", "AccountName", true, true); //-- سر گروه حسابهاي تفصيلي            
                vReport.PagingGroupIndex = 0;
            }

            //-- Setting Column Fonts ----------------
            vReport.SetHeaderFont();
            // These default fonts may be replaced inside the switch below. The Normal layout
            // resets both header and body fonts, and the other layouts reset only the body font.
            vReport.SetBodyFont();

            // The header line spans the full page width, so the portrait layouts turn the page
            // before it is measured.
            if (xBilanSize == EBilanSize.Normal || xBilanSize == EBilanSize.Jeryan)
                vReport.Orientation = StiPageOrientation.Portrait;
            // The header joins the five filter texts with single spaces, so empty parts leave
            // extra spaces rather than being removed. Its width is read from PageWidth after the
            // orientation above, so it spans a landscape width only for Turnover and Kol.
            vReport.AddText("pageHeader", EReportCellType.Text,
                vDateCnd + " " + vGenNoCnd + " " + vStatusCnd + " " + vAccountCnd + " " + vSubSbCnd,
                Convert.ToDouble(0), 1, vReport.PageWidth, ETextAnchor.Top, ContentAlignment.TopCenter);

            // Each layout sets the orientation again and adds its own columns. An EBilanSize value
            // that has no case here leaves the report with no data columns. Total widths grow with
            // the number of amount columns: Normal 9+18+50+32+32 = 141, Jeryan 8+16+53+4×27 = 185,
            // Turnover 8+16+54+6×32 = 270, Kol 8+16+50+8×26 = 282.
            switch (xBilanSize)
            {
                // Normal shows only the final debit or credit remainder per row, with normal-size
                // header and body fonts.
                case EBilanSize.Normal:
                    vReport.Orientation = StiPageOrientation.Portrait;
                    vReport.SetHeaderFont(FontSize.Normal);
                    vReport.SetBodyFont(FontSize.Normal);
                    vReport.AddColumn(EReportCellType.Number, "", "رديف".Translate(), Convert.ToDouble(9), false, "LineNumber", ContentAlignment.TopRight);
                    vReport.AddColumn(EReportCellType.Number, "", "شماره".Translate(), Convert.ToDouble(18), false, "SubSbCode", ContentAlignment.TopRight);
                    vReport.AddColumn(EReportCellType.Text, "", "شرح تفصيلي".Translate(), Convert.ToDouble(50), true, "SubSbName", ContentAlignment.TopRight);
                    vReport.AddColumn(EReportCellType.Money, "", "مانده بدهكار".Translate(), Convert.ToDouble(32), false, "RemainDebit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "", "مانده بستانكار".Translate(), Convert.ToDouble(32), false, "RemainCredit", ContentAlignment.TopRight, true, true);
                    break;

                // Jeryan shows turnover within the period and the period remainder. The remainder
                // comes from CurRemainDebit and CurRemainCredit, not from RemainDebit and
                // RemainCredit.
                case EBilanSize.Jeryan:
                    vReport.Orientation = StiPageOrientation.Portrait;
                    vReport.SetBodyFont(FontSize.Small);
                    vReport.AddColumn(EReportCellType.Number, "", "رديف".Translate(), Convert.ToDouble(8), false, "LineNumber", ContentAlignment.TopRight);
                    vReport.AddColumn(EReportCellType.Number, "", "شماره".Translate(), Convert.ToDouble(16), false, "SubSbCode", ContentAlignment.TopRight);
                    vReport.AddColumn(EReportCellType.Text, "", "شرح تفصيلي".Translate(), Convert.ToDouble(53), true, "SubSbName", ContentAlignment.TopRight);
                    vReport.AddColumn(EReportCellType.Money, "گردش طي دوره".Translate(), "بدهكار".Translate(), Convert.ToDouble(27), false, "CurDebit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "گردش طي دوره".Translate(), "بستانكار".Translate(), Convert.ToDouble(27), false, "CurCredit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "مانده دوره".Translate(), "بدهكار".Translate(), Convert.ToDouble(27), false, "CurRemainDebit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "مانده دوره".Translate(), "بستانكار".Translate(), Convert.ToDouble(27), false, "CurRemainCredit", ContentAlignment.TopRight, true, true);
                    break;

                // Turnover shows amounts before the period (Old*), within the period (Cur*) and
                // the remainder (Remain*). Each pair shares one upper caption, with debit and
                // credit beneath it.
                case EBilanSize.Turnover:
                    vReport.Orientation = StiPageOrientation.Landscape;
                    vReport.SetBodyFont(FontSize.Small);
                    vReport.AddColumn(EReportCellType.Number, "", "رديف".Translate(), Convert.ToDouble(8), false, "LineNumber", ContentAlignment.TopRight);
                    vReport.AddColumn(EReportCellType.Number, "", "شماره".Translate(), Convert.ToDouble(16), false, "SubSbCode", ContentAlignment.TopRight);
                    vReport.AddColumn(EReportCellType.Text, "", "شرح تفصيلي".Translate(), Convert.ToDouble(54), true, "SubSbName", ContentAlignment.TopRight);
                    vReport.AddColumn(EReportCellType.Money, "قبل از دوره".Translate(), "بدهكار".Translate(), Convert.ToDouble(32), false, "OldDebit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "قبل از دوره".Translate(), "بستانكار".Translate(), Convert.ToDouble(32), false, "OldCredit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "گردش طي دوره".Translate(), "بدهكار".Translate(), Convert.ToDouble(32), false, "CurDebit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "گردش طي دوره".Translate(), "بستانكار".Translate(), Convert.ToDouble(32), false, "CurCredit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "مانده".Translate(), "بدهكار".Translate(), Convert.ToDouble(32), false, "RemainDebit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "مانده".Translate(), "بستانكار".Translate(), Convert.ToDouble(32), false, "RemainCredit", ContentAlignment.TopRight, true, true);
                    break;

                // Kol adds the FinDebit and FinCredit pair to the Turnover set, giving eight
                // amount columns. That is why it uses the smallest body font and 26-unit columns.
                case EBilanSize.Kol:
                    vReport.Orientation = StiPageOrientation.Landscape;
                    vReport.SetBodyFont(FontSize.VerySmall);
                    vReport.AddColumn(EReportCellType.Number, "", "رديف".Translate(), Convert.ToDouble(8), false, "LineNumber", ContentAlignment.TopRight);
                    vReport.AddColumn(EReportCellType.Number, "", "شماره".Translate(), Convert.ToDouble(16), false, "SubSbCode", ContentAlignment.TopRight);
                    vReport.AddColumn(EReportCellType.Text, "", "شرح تفصيلي".Translate(), Convert.ToDouble(50), true, "SubSbName", ContentAlignment.TopRight);
                    vReport.AddColumn(EReportCellType.Money, "قبل از دوره".Translate(), "بدهكار".Translate(), Convert.ToDouble(26), false, "OldDebit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "قبل از دوره".Translate(), "بستانكار".Translate(), Convert.ToDouble(26), false, "OldCredit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "گردش طي دوره".Translate(), "بدهكار".Translate(), Convert.ToDouble(26), false, "CurDebit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "گردش طي دوره".Translate(), "بستانكار".Translate(), Convert.ToDouble(26), false, "CurCredit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "گردش تا كنون".Translate(), "بدهكار".Translate(), Convert.ToDouble(26), false, "FinDebit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "گردش تا كنون".Translate(), "بستانكار".Translate(), Convert.ToDouble(26), false, "FinCredit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "مانده".Translate(), "بدهكار".Translate(), Convert.ToDouble(26), false, "RemainDebit", ContentAlignment.TopRight, true, true);
                    vReport.AddColumn(EReportCellType.Money, "مانده".Translate(), "بستانكار".Translate(), Convert.ToDouble(26), false, "RemainCredit", ContentAlignment.TopRight, true, true);
                    break;
            }

            vReport.DataSource = xData;//------------------- <<<<<<<<<<< بايد اينجا باشد
            return vReport;
        }
        //---------------------------------------------------------------
        public IList<IGenLdItem> GetRptJournalsData(string xCnd)
        {
            // The caller's condition is merged with the user's journal condition and the
            // document-kind access condition. When the kernel uses places, it also requires a
            // journal item of the same journal whose Place is in the user's "UserPlaces"
            // parameter. Otherwise an empty string is merged for that part.
            string vCnd = Condition.Merge(xCnd, new CJournal().GetUserCondition("{0}.Journal"),
                AccessMgr.Instance().GetDocKindCondition("{0}.Journal.GenericDoc.DocKind"),
                CKernelMgr.Instance().UsePlace
                    ? Condition.Exists<CJournalItem>("{0}.Journal",
                        Condition.MakeIn("{0}.Place", UserParam.GetUserParam("UserPlaces")), "{0}.Journal")
                    : "");
            // Items are always sorted by document date, then document number. The tail below
            // decides the order of lines within one document.
            string vOrder = " order by {0}.Journal.GenericDoc.DocDate ,{0}.Journal.GenericDoc.DocNo ";
            // BySerial keeps the entry order through RowNo. Any other print order groups lines by
            // IsCredit and then by account code with leading spaces trimmed.
            if (CKernelMgr.Instance().DocPrintOrder == EPrintOrder.BySerial)
                vOrder += " ,{0}.RowNo";
            else
                vOrder += ",{0}.IsCredit,  ltrim({0}.Account.Code)";
            // The order clause is appended straight after the merged condition, so the condition
            // must not carry its own order by. Results come back as IGenLdItem views of
            // CJournalItem.
            return
                CPersistable.GetList<IGenLdItem, CJournalItem>(vCnd + vOrder, false);
        }
    }
}
