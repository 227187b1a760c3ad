/*
 * Builds a trial-balance report layout around rows and totals from RptBilan2Data, or from a
 * ViewModel passed in by the caller. The ViewModel must hold the row list under "DataSource" and
 * the column totals under the "Sum…" keys. The totals are read and rounded first. A switch on
 * xBilanSize then picks the page orientation, the columns and the matching footer totals. Shared
 * styling and the centred header lines (date range, account filter, document range or status) are
 * added last, and the row list is bound as the data source.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Solvorio.AccessControl;
using NHibernate;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Solvorio.Book
{
    public partial class CBookMgr
    {
        /// <summary>
        /// Returns a configured CReport2, or null when there are no rows to print. The filter
        /// parameters do two jobs. They build the query when xData is null, and they also supply
        /// the header text. So a caller passing its own xData should pass the same filter values,
        /// or the headers will not match the data.
        /// </summary>
        public CReport2 RptBilan2(string xTitle, string xIncludeJournalTypesText, string xAccountsCndTitle, int xStartGenNo, int xEndGenNo,
                   string xDocKindCnd, string xStartDocDate, string xEndDocDate, bool xCurrentYearOnly, EBilanSize xBilanSize, int xAccountLevel,
                   string xAccountCnd, int xDocStatus, string xAccDetailCnd, int? xExcludeJournalTypes, bool xNonZeroRemain, bool xWithTurn,
                   bool xAccIsLevel3, ViewModel xData = null)
        {
            // The data is queried only when the caller did not supply it. A caller that already
            // holds the ViewModel can pass it in to avoid running the query twice.
            if (xData == null)
                xData = RptBilan2Data(xStartGenNo, xEndGenNo, xDocKindCnd, xStartDocDate, xEndDocDate,
                     xCurrentYearOnly, xBilanSize, xAccountLevel, xAccountCnd, xDocStatus, xAccDetailCnd, xExcludeJournalTypes,
                     xNonZeroRemain, xWithTurn, xAccIsLevel3);
            // The null-conditional guards against RptBilan2Data returning null. A missing key or a
            // value that is not an IList also ends as null here.
            var lstReport = xData?["DataSource"] as IList;
            // Callers must handle a null result. No report object is created at all when the list
            // is empty.
            if (lstReport == null || lstReport.Count == 0) return null;
            // The title is always rebuilt here from the translated format string and the enum
            // description of xAccountLevel. The value passed in xTitle therefore never reaches the
            // report.
            xTitle = "تراز آزمايشي {0}".Translate(CalrenorOther.GetEnumDescriptions<EAccountLevel>(xAccountLevel)).Translate();
            var filteredAccounts = xAccountsCndTitle;
            // Both ranges go through CalrenorString.FromToStr with a translated label. The
            // document-number range may be replaced on the next lines.
            var datePeriod = CalrenorString.FromToStr("تاريخ".Translate(), xStartDocDate, xEndDocDate);
            var docPeriod = CalrenorString.FromToStr("سند".Translate(), xStartGenNo, xEndGenNo);
            // A positive status filter takes the place of the document-number range in the header.
            // It is not added next to the range.
            if (xDocStatus > 0)
                docPeriod = "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);
            // The journal-type text is appended to whichever text docPeriod holds at this point,
            // either the number range or the status.
            string includeJournalTypes = xIncludeJournalTypesText;
            if (!CalrenorOther.Empty(includeJournalTypes))
                docPeriod += " شامل: " + includeJournalTypes;

            // Every total below is rounded to the kernel's configured number of decimal digits
            // before it is formatted for the footer.
            var decimalDigits = CKernelMgr.Instance().DecimalDigits;

            var oldRemainDebit =
                Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumOldRemainDebit"] ?? 0)), decimalDigits);
            var oldRemainCredit =
                Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumOldRemainCredit"] ?? 0)), decimalDigits);

            // These are the plain turnover totals. Only the Medium layout shows them in its
            // footer.
            var debit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumDebit"] ?? 0)), decimalDigits);
            var credit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumCredit"] ?? 0)), decimalDigits);
            // These are the in-period turnover totals. The Small, BigFinancial and
            // BigFinancialWithoutRemainDebit footers show them.
            var curDebit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumCurDebit"] ?? 0)), decimalDigits);
            var curCredit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumCurCredit"] ?? 0)), decimalDigits);
            var remainDebit =
                Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumRemainDebit"] ?? 0)), decimalDigits);
            var remainCredit =
                Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumRemainCredit"] ?? 0)), decimalDigits);

            // The current-remain totals are used only by the Small layout.
            var curRemainDebit =
                Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumCurRemainDebit"] ?? 0)), decimalDigits);
            var curRemainCredit =
                Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumCurRemainCredit"] ?? 0)), decimalDigits);

            // The "Fin" totals appear only in the BigFinancialWithoutRemainDebit layout.
            var finDebit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumFinDebit"] ?? 0)), decimalDigits);
            var finCredit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumFinCredit"] ?? 0)), decimalDigits);

            // Columns and footer texts are added one by one. Each footer total is placed by an
            // explicit offset, so the offsets must track the column widths chosen in each case.
            CReport2 rpt = new CReport2("RptBooks");
            rpt.ReportTitle = xTitle;
            rpt.SetHeaderFont();
            // Any value not matched below adds no columns and no footer totals. The header lines
            // and the data source are still attached afterwards.
            switch (xBilanSize)
            {
                // The Small layout is portrait. It has the row number, ledger and account identity
                // columns, and then two value pairs 27 wide each: in-period turnover and current
                // remain.
                case EBilanSize.Small:
                    rpt.Orientation = StiPageOrientation.Portrait;
                    rpt.SetBodyFont();
                    // The identity columns add up to 8 + 0 + 0 + 16 + 53 = 77 in width. The four
                    // value columns add 4 × 27 = 108.
                    rpt.AddColumn(EReportCellType.RowNo, "", "رديف".Translate(), 8, false, "RowNo", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Code, "", "كد كل".Translate(), 0, false, "LedgerCode", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Text, "", "حساب كل".Translate(), 0, false, "LedgerName", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Code, "", "كد حساب".Translate(), 16, false, "AccountCode", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Text, "", "عنوان حساب".Translate(), 53, true, "AccountName",
                        ContentAlignment.TopRight);

                    //-----------------------Footer-------------------- 
                    rpt.AddText("reportFooter", EReportCellType.Text, "جمع".Translate(), 108, 1, rpt.PageWidth - 108, ETextAnchor.FromRight, ContentAlignment.TopRight, false);

                    // Each value column is paired with a footer total at its left offset. For
                    // 27-wide columns that gives 81, 54, 27 and 0, one per column of width 27.
                    rpt.AddColumn(EReportCellType.Value, "گردش طي دوره".Translate(), "بدهكار".Translate(), 27, false, "CurDebit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "گردش طي دوره".Translate(), "بستانكار".Translate(), 27, false, "CurCredit", ContentAlignment.TopRight);
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, curDebit.ToString(CKernelMgr.Instance().DecimalFormat), 81, 1, 27, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, curCredit.ToString(CKernelMgr.Instance().DecimalFormat), 54, 1, 27, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;

                    // The remain pair in this layout binds the CurRemain fields. Medium binds the
                    // plain Remain fields instead.
                    rpt.AddColumn(EReportCellType.Value, "مانده".Translate(), "بدهكار".Translate(), 27, false, "CurRemainDebit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "مانده".Translate(), "بستانكار".Translate(), 27, false, "CurRemainCredit", ContentAlignment.TopRight);
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, curRemainDebit.ToString(CKernelMgr.Instance().DecimalFormat), 27, 1, 27, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, curRemainCredit.ToString(CKernelMgr.Instance().DecimalFormat), 0, 1, 27, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    break;

                // Medium repeats the Small layout exactly, apart from the data fields. It shows
                // plain turnover (Debit/Credit) and the plain remain totals.
                case EBilanSize.Medium:
                    rpt.Orientation = StiPageOrientation.Portrait;
                    rpt.SetBodyFont();
                    rpt.AddColumn(EReportCellType.RowNo, "", "رديف".Translate(), 8, false, "RowNo", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Code, "", "كد كل".Translate(), 0, false, "LedgerCode", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Text, "", "حساب كل".Translate(), 0, false, "LedgerName", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Code, "", "كد حساب".Translate(), 16, false, "AccountCode", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Text, "", "عنوان حساب".Translate(), 53, true, "AccountName",
                        ContentAlignment.TopRight);

                    //-----------------------Footer-------------------- 
                    rpt.AddText("reportFooter", EReportCellType.Text, "جمع".Translate(), 108, 1, rpt.PageWidth - 108, ETextAnchor.FromRight, ContentAlignment.TopRight, false);
                    // Footer offsets 81 and 54 line up with this turnover pair. Offsets 27 and 0
                    // line up with the remain pair that follows.
                    rpt.AddColumn(EReportCellType.Value, "گردش".Translate(), "بدهكار".Translate(), 27, false, "Debit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "گردش".Translate(), "بستانكار".Translate(), 27, false, "Credit", ContentAlignment.TopRight);
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, debit.ToString(CKernelMgr.Instance().DecimalFormat), 81, 1, 27, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, credit.ToString(CKernelMgr.Instance().DecimalFormat), 54, 1, 27, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;

                    rpt.AddColumn(EReportCellType.Value, "مانده".Translate(), "بدهكار".Translate(), 27, false, "RemainDebit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "مانده".Translate(), "بستانكار".Translate(), 27, false, "RemainCredit", ContentAlignment.TopRight);
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, remainDebit.ToString(CKernelMgr.Instance().DecimalFormat), 27, 1, 27, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, remainCredit.ToString(CKernelMgr.Instance().DecimalFormat), 0, 1, 27, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    break;

                // BigFinancial is landscape. After 8 + 0 + 0 + 16 + 54 = 78 of identity columns
                // come six value columns 32 wide: prior remain, in-period turnover and remain.
                case EBilanSize.BigFinancial:
                    rpt.Orientation = StiPageOrientation.Landscape;
                    rpt.SetBodyFont();
                    rpt.AddColumn(EReportCellType.RowNo, "", "رديف".Translate(), 8, false, "RowNo", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Code, "", "كد كل".Translate(), 0, false, "LedgerCode", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Text, "", "حساب كل".Translate(), 0, false, "LedgerName", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Code, "", "كد حساب".Translate(), 16, false, "AccountCode", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Text, "", "عنوان حساب".Translate(), 54, true, "AccountName",
                        ContentAlignment.TopRight);

                    // The six 32-wide columns span 6 × 32 = 192. So the footer label below starts
                    // at 192, and the totals sit at offsets 160, 128, 96, 64, 32 and 0.
                    rpt.AddColumn(EReportCellType.Value, "مانده قبل از دوره".Translate(), "بدهكار".Translate(), 32, false, "OldRemainDebit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "مانده قبل از دوره".Translate(), "بستانكار".Translate(), 32, false, "OldRemainCredit", ContentAlignment.TopRight);

                    rpt.AddColumn(EReportCellType.Value, "گردش طي دوره".Translate(), "بدهكار".Translate(), 32, false, "CurDebit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "گردش طي دوره".Translate(), "بستانكار".Translate(), 32, false, "CurCredit", ContentAlignment.TopRight);

                    rpt.AddColumn(EReportCellType.Value, "مانده".Translate(), "بدهكار".Translate(), 32, false, "RemainDebit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "مانده".Translate(), "بستانكار".Translate(), 32, false, "RemainCredit", ContentAlignment.TopRight);

                    //-----------------------Footer-------------------- 
                    rpt.AddText("reportFooter", EReportCellType.Text, "جمع".Translate(), 192, 1, rpt.PageWidth - 192,
                        ETextAnchor.FromLeft, ContentAlignment.TopRight, false);

                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, oldRemainDebit.ToString(CKernelMgr.Instance().DecimalFormat), 160, 1, 32, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, oldRemainCredit.ToString(CKernelMgr.Instance().DecimalFormat), 128, 1, 32, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;

                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, curDebit.ToString(CKernelMgr.Instance().DecimalFormat), 96, 1, 32, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, curCredit.ToString(CKernelMgr.Instance().DecimalFormat), 64, 1, 32, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;

                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, remainDebit.ToString(CKernelMgr.Instance().DecimalFormat), 32, 1, 32, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, remainCredit.ToString(CKernelMgr.Instance().DecimalFormat), 0, 1, 32, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    break;

                // This is the widest layout. It has eight value columns 26 wide, so the body font
                // is set to FontSize.XS instead of the default.
                case EBilanSize.BigFinancialWithoutRemainDebit:
                    rpt.Orientation = StiPageOrientation.Landscape;
                    rpt.SetBodyFont(FontSize.XS);
                    rpt.AddColumn(EReportCellType.RowNo, "", "رديف".Translate(), 8, false, "RowNo", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Code, "", "كد كل".Translate(), 0, false, "LedgerCode", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Text, "", "حساب كل".Translate(), 0, false, "LedgerName", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Code, "", "كد حساب".Translate(), 16, false, "AccountCode", ContentAlignment.TopRight);
                    // The account-name column shrinks to 50 here. The identity columns then total
                    // 8 + 16 + 50 = 74 beside the 8 × 26 = 208 of value columns.
                    rpt.AddColumn(EReportCellType.Text, "", "عنوان حساب".Translate(), 50, true, "AccountName",
                        ContentAlignment.TopRight);

                    rpt.AddColumn(EReportCellType.Value, "مانده قبل از دوره".Translate(), "بدهكار".Translate(), 26, false, "OldRemainDebit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "مانده قبل از دوره".Translate(), "بستانكار".Translate(), 26, false, "OldRemainCredit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "گردش طي دوره".Translate(), "بدهكار".Translate(), 26, false, "CurDebit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "گردش طي دوره".Translate(), "بستانكار".Translate(), 26, false, "CurCredit", ContentAlignment.TopRight);
                    // The extra "Fin" turnover pair sits between in-period turnover and remain. It
                    // takes footer offsets 78 and 52.
                    rpt.AddColumn(EReportCellType.Value, "گردش تا كنون".Translate(), "بدهكار".Translate(), 26, false, "FinDebit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "گردش تا كنون".Translate(), "بستانكار".Translate(), 26, false, "FinCredit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "مانده".Translate(), "بدهكار".Translate(), 26, false, "RemainDebit", ContentAlignment.TopRight);
                    rpt.AddColumn(EReportCellType.Value, "مانده".Translate(), "بستانكار".Translate(), 26, false, "RemainCredit", ContentAlignment.TopRight);

                    //-----------------------Footer-------------------- 
                    rpt.AddText("reportFooter", EReportCellType.Text, "جمع".Translate(), 208, 1, rpt.PageWidth - 208,
                        ETextAnchor.FromLeft, ContentAlignment.TopRight, false);

                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, oldRemainDebit.ToString(CKernelMgr.Instance().DecimalFormat), 182, 1, 26, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, oldRemainCredit.ToString(CKernelMgr.Instance().DecimalFormat), 156, 1, 26, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;

                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, curDebit.ToString(CKernelMgr.Instance().DecimalFormat), 130, 1, 26, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, curCredit.ToString(CKernelMgr.Instance().DecimalFormat), 104, 1, 26, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;

                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, finDebit.ToString(CKernelMgr.Instance().DecimalFormat), 78, 1, 26, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, finCredit.ToString(CKernelMgr.Instance().DecimalFormat), 52, 1, 26, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;

                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, remainDebit.ToString(CKernelMgr.Instance().DecimalFormat), 26, 1, 26, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    ((StiText)rpt.AddText("reportFooter", EReportCellType.Value, remainCredit.ToString(CKernelMgr.Instance().DecimalFormat), 0, 1, 26, ETextAnchor.FromLeft, ContentAlignment.TopRight, true)).Font = rpt.ValueFont;
                    break;
            }

            // The colours are applied after the switch so that they reach every column the chosen
            // layout added. A column added after this loop would not get them.
            foreach (CReportColumn2 column in rpt.Columns)
            {
                column.TagedBackColor = Color.DarkGray;
                column.TagedForeColor = Color.White;
            }
            // i counts the header rows as they are placed. Skipped lines leave no gap. For
            // example, with no account filter the date range goes on row 1 and docPeriod on row 2.
            var i = 0;
            // The date range is always printed, even when FromToStr produced nothing for empty
            // dates.
            rpt.AddText("columnHeader", EReportCellType.Text, datePeriod, 0, ++i, rpt.PageWidth, ETextAnchor.FromCenter, ContentAlignment.TopCenter, false);
            if (!CalrenorOther.Empty(filteredAccounts))
                rpt.AddText("columnHeader", EReportCellType.Text, filteredAccounts, 0, ++i, rpt.PageWidth, ETextAnchor.FromCenter, ContentAlignment.TopCenter, false);
            // docPeriod is checked as well, because FromToStr and the status text may come back
            // empty.
            if (!CalrenorOther.Empty(docPeriod))
                rpt.AddText("columnHeader", EReportCellType.Text, docPeriod, 0, ++i, rpt.PageWidth, ETextAnchor.FromCenter, ContentAlignment.TopCenter, false);
            // The list is attached last, after the whole layout is built. It is the same list that
            // was checked for emptiness above.
            rpt.DataSource = lstReport;
            return rpt;
        }
    }
}
