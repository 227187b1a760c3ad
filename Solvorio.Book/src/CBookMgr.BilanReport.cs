/*
 * Builds a trial-balance report definition (a CReport2) from a ViewModel of row data and
 * precomputed totals. If the caller passes no data, the method fetches it first through
 * RptBilanData using the same filter arguments. It reads and rounds the footer sums, then lets
 * EBilanSize pick one of four layouts that set page orientation, columns and footer totals. It
 * then adds centred header lines describing the filters and binds the row list as the data source,
 * so the caller receives a ready report object rather than rendered output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using System.Transactions;

using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.AccessControl;
using Solvorio.Resource;

namespace Solvorio.Book
{
    public partial class CBookMgr
    {
        #region "گزارش"
 
        /// <summary>
        /// Returns a configured but unrendered report. Only the filter arguments that feed the
        /// header text (dates, document numbers, status, included journal types, account condition
        /// title) and xBilanSize affect the layout. The rest matter only when xData is null and
        /// must be fetched.
        /// </summary>
        public CReport2 RptBilan(
            //--
            string xTitle
            //--
            , string xIncludeJournalTypesText
            , string xAccountsCndTitle
            //--
            , int xStartGenNo
            , int xEndGenNo
            , string xDocKindCnd
            , string xStartDocDate
            , string xEndDocDate
            , bool xCurrentYearOnly
            , EBilanSize xBilanSize
            , int xAccountLevel
            , string xAccountCnd
            , int xDocStatus
            , string xAccDetailCnd
            , int? xExcludeJournalTypes
            , bool xOrderByCode
            , bool xNonZeroRemain
            //--
            , ViewModel xData = null)

        {
            // With a precomputed ViewModel the query is skipped. The data must then already
            // contain the field names the chosen xBilanSize layout binds to, such as CurDebit or
            // OldRemainDebit, otherwise those columns find no values.
            if (xData == null)
            {
                xData = this.RptBilanData(
                    xStartGenNo
                    , xEndGenNo
                    , xDocKindCnd
                    , xStartDocDate
                    , xEndDocDate
                    , xCurrentYearOnly
                    , xBilanSize
                    , xAccountLevel
                    , xAccountCnd
                    , xDocStatus
                    , xAccDetailCnd
                    , xExcludeJournalTypes
                    , xOrderByCode
                    , xNonZeroRemain
                    );
            };

            // The heading is built from the description of EAccountLevel for xAccountLevel and
            // replaces whatever was passed in xTitle. A level of 2, for example, puts the
            // description of enum value 2 into the format placeholder.
            xTitle = ("تراز آزمايشي {0}".Translate(CalrenorOther.GetEnumDescriptions<EAccountLevel>(xAccountLevel))).Translate();


            string xAccountsCnd = xAccountsCndTitle;

            // FromToStr combines the caption with the start and end values into one filter
            // description line for the header block below.
            string xDateCnd = CalrenorString.FromToStr("تاريخ".Translate(), xStartDocDate, xEndDocDate);
            string xGenNoCnd = CalrenorString.FromToStr("سند".Translate(), xStartGenNo, xEndGenNo);
            // A positive status overrides the document-number range text entirely, so the header
            // shows either the number range or the status, never both. Zero or negative keeps the
            // range text.
            if (xDocStatus > 0)
            {
                xGenNoCnd = "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);
            };

            // The included journal types text is appended to whichever line was chosen above,
            // range or status, and only when it is not empty.
            string xExcludeJournalTypesText = xIncludeJournalTypesText;
            if (!CalrenorOther.Empty(xExcludeJournalTypesText))
                xGenNoCnd += " شامل: " + xExcludeJournalTypesText;

            // Every footer total is rounded to the kernel's DecimalDigits before display, while
            // DecimalFormat separately controls how the rounded value is printed.
            int xDecimalDigits = CKernelMgr.Instance().DecimalDigits;

			double xSumOldDebit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumOldDebit"] ?? 0)), xDecimalDigits);
			double xSumOldCredit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumOldCredit"] ?? 0)), xDecimalDigits);
            double xSumOldRemainDebit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumOldRemainDebit"] ?? 0)), xDecimalDigits);
            double xSumOldRemainCredit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumOldRemainCredit"] ?? 0)), xDecimalDigits);

            // Debit and Credit, together with RemainDebit and RemainCredit further down, feed the
            // small layout's footer. The Cur* sums feed the large and landscape layouts.
            double xSumDebit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumDebit"] ?? 0)), xDecimalDigits);
            double xSumCredit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumCredit"] ?? 0)), xDecimalDigits);

            double xSumCurDebit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumCurDebit"] ?? 0)), xDecimalDigits);
            double xSumCurCredit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumCurCredit"] ?? 0)), xDecimalDigits);
            double xSumRemainDebit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumRemainDebit"] ?? 0)), xDecimalDigits);
            double xSumRemainCredit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumRemainCredit"] ?? 0)), xDecimalDigits);
            double xSumCurRemainDebit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumCurRemainDebit"] ?? 0)), xDecimalDigits);
            double xSumCurRemainCredit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumCurRemainCredit"] ?? 0)), xDecimalDigits);
            // The Fin sums appear only in the با_جمع layout, under its to-date turnover group.
            double xSumFinDebit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumFinDebit"] ?? 0)), xDecimalDigits);
            double xSumFinCredit = Math.Round(Convert.ToDouble(string.Format("{0}", xData["SumFinCredit"] ?? 0)), xDecimalDigits);

            string xLevel1Key = string.Format("{0}", xData["Level1Key"]);
            string xLevel2Key = string.Format("{0}", xData["Level2Key"]);
            string xOldListLevel1Key = string.Format("{0}", xData["OldListLevel1Key"]);
            string xOldListLevel2Key = string.Format("{0}", xData["OldListLevel2Key"]);

            // The report is created under the name RptBooks and gets its title and header font
            // before any layout is applied.
            CReport2 br = new CReport2("RptBooks");
            br.ReportTitle = xTitle;
            br.SetHeaderFont();
            // Each case adds the columns and footer cells together. The footer offsets must match
            // the column widths, so a width changed in one place must be changed in the other.
            switch (xBilanSize)
            {
                // Portrait with four amount columns bound to period turnover (CurDebit, CurCredit)
                // and period remainders (CurRemainDebit, CurRemainCredit).
                case EBilanSize.بزرگ:
                    {
                        br.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;
                        br.SetBodyFont();

                        // The ledger code and name columns are added with width 0, while the
                        // account code and name take 16 and 53.
                        br.AddColumn(EReportCellType.RowNo, "", "رديف".Translate(), 8, false, "RowNo");
                        br.AddColumn(EReportCellType.Code, "", "كد كل".Translate(), 0, false, "LedgerCode");
                        br.AddColumn(EReportCellType.String, "", "حساب كل".Translate(), 0, false, "LedgerName");
                        br.AddColumn(EReportCellType.Code, "", "كد حساب".Translate(), 16, false, "AccountCode");
                        br.AddColumn(EReportCellType.String, "", "عنوان حساب".Translate(), 53, true, "AccountName");
                        // Footer cells are placed by offset and the last-added column sits at
                        // offset 0. With four 27-wide amount columns, 4 × 27 = 108, so the sum
                        // label starts at 108 and fills the remaining PageWidth − 108.
                        br.AddText("reportFooter", EReportCellType.String, ("جمع".Translate()), 108, 1, br.PageWidth - 108, ETextAnchor.Left, ContentAlignment.TopRight, false);

                        br.AddColumn(EReportCellType.Decimal, "گردش طي دوره".Translate(), "بدهكار".Translate(), 27, false, "CurDebit");
                        br.AddColumn(EReportCellType.Decimal, "گردش طي دوره".Translate(), "بستانكار".Translate(), 27, false, "CurCredit");
                        br.AddColumn(EReportCellType.Decimal, "مانده".Translate(), "بدهكار".Translate(), 27, false, "CurRemainDebit");
                        br.AddColumn(EReportCellType.Decimal, "مانده".Translate(), "بستانكار".Translate(), 27, false, "CurRemainCredit");
                        // Offsets 81, 54, 27 and 0 put the four totals under the four amount
                        // columns in the order they were added, each 27 wide.
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumCurDebit.ToString(CKernelMgr.Instance().DecimalFormat), 81, 1, 27).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumCurCredit.ToString(CKernelMgr.Instance().DecimalFormat), 54, 1, 27).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumCurRemainDebit.ToString(CKernelMgr.Instance().DecimalFormat), 27, 1, 27).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumCurRemainCredit.ToString(CKernelMgr.Instance().DecimalFormat), 0, 1, 27).Font = br.ValueFont;
                        break;
                    }
                // Same geometry as the large layout, but bound to whole-range Debit, Credit,
                // RemainDebit and RemainCredit instead of the period-only fields.
                case EBilanSize.کوچک:
                    {
                        br.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;
                        br.SetBodyFont();

                        br.AddColumn(EReportCellType.RowNo, "", "رديف".Translate(), 8, false, "RowNo");
                        br.AddColumn(EReportCellType.Code, "", "كد كل".Translate(), 0, false, "LedgerCode");
                        br.AddColumn(EReportCellType.String, "", "حساب كل".Translate(), 0, false, "LedgerName");
                        br.AddColumn(EReportCellType.Code, "", "كد حساب".Translate(), 16, false, "AccountCode");
                        br.AddColumn(EReportCellType.String, "", "عنوان حساب".Translate(), 53, true, "AccountName");
                        br.AddText("reportFooter", EReportCellType.String, ("جمع".Translate()), 108, 1, br.PageWidth - 108, ETextAnchor.Left, ContentAlignment.TopRight, false);

                        br.AddColumn(EReportCellType.Decimal, "گردش".Translate(), "بدهكار".Translate(), 27, false, "Debit");
                        br.AddColumn(EReportCellType.Decimal, "گردش".Translate(), "بستانكار".Translate(), 27, false, "Credit");
                        br.AddColumn(EReportCellType.Decimal, "مانده".Translate(), "بدهكار".Translate(), 27, false, "RemainDebit");
                        br.AddColumn(EReportCellType.Decimal, "مانده".Translate(), "بستانكار".Translate(), 27, false, "RemainCredit");
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumDebit.ToString(CKernelMgr.Instance().DecimalFormat), 81, 1, 27).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumCredit.ToString(CKernelMgr.Instance().DecimalFormat), 54, 1, 27).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumRemainDebit.ToString(CKernelMgr.Instance().DecimalFormat), 27, 1, 27).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumRemainCredit.ToString(CKernelMgr.Instance().DecimalFormat), 0, 1, 27).Font = br.ValueFont;
                        break;
                    }
                // Landscape with six 32-wide amount columns: remainder before the period, turnover
                // during the period, and final remainder.
                case EBilanSize.مانده:
                    {
                        br.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
                        br.SetBodyFont();

                        br.AddColumn(EReportCellType.RowNo, "", "رديف".Translate(), 8, false, "RowNo");
                        br.AddColumn(EReportCellType.Code, "", "كد كل".Translate(), 0, false, "LedgerCode");
                        br.AddColumn(EReportCellType.String, "", "حساب كل".Translate(), 0, false, "LedgerName");
                        br.AddColumn(EReportCellType.Code, "", "كد حساب".Translate(), 16, false, "AccountCode");
                        br.AddColumn(EReportCellType.String, "", "عنوان حساب".Translate(), 54, true, "AccountName");
                        br.AddColumn(EReportCellType.Decimal, "مانده قبل از دوره".Translate(), "بدهكار".Translate(), 32, false, "OldRemainDebit");
                        br.AddColumn(EReportCellType.Decimal, "مانده قبل از دوره".Translate(), "بستانكار".Translate(), 32, false, "OldRemainCredit");
                        br.AddColumn(EReportCellType.Decimal, "گردش طي دوره".Translate(), "بدهكار".Translate(), 32, false, "CurDebit");
                        br.AddColumn(EReportCellType.Decimal, "گردش طي دوره".Translate(), "بستانكار".Translate(), 32, false, "CurCredit");
                        br.AddColumn(EReportCellType.Decimal, "مانده".Translate(), "بدهكار".Translate(), 32, false, "RemainDebit");
                        br.AddColumn(EReportCellType.Decimal, "مانده".Translate(), "بستانكار".Translate(), 32, false, "RemainCredit");
                        // Six columns of 32 give 6 × 32 = 192 as the label's start. Here the label
                        // is anchored Right, where the portrait layouts use Left.
                        br.AddText("reportFooter", EReportCellType.String, ("جمع".Translate()), 192, 1, br.PageWidth - 192, ETextAnchor.Right, ContentAlignment.TopRight, false);
                        // Totals step down by 32 from 160 to 0, matching the six amount columns
                        // from OldRemainDebit through RemainCredit.
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumOldRemainDebit.ToString(CKernelMgr.Instance().DecimalFormat), 160, 1, 32).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumOldRemainCredit.ToString(CKernelMgr.Instance().DecimalFormat), 128, 1, 32).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumCurDebit.ToString(CKernelMgr.Instance().DecimalFormat), 96, 1, 32).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumCurCredit.ToString(CKernelMgr.Instance().DecimalFormat), 64, 1, 32).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumRemainDebit.ToString(CKernelMgr.Instance().DecimalFormat), 32, 1, 32).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumRemainCredit.ToString(CKernelMgr.Instance().DecimalFormat), 0, 1, 32).Font = br.ValueFont;
                        break;
                    }
                // The widest layout has eight 26-wide amount columns, adding the to-date turnover
                // pair FinDebit and FinCredit. The account name narrows to 50.
                case EBilanSize.با_جمع:
                    {
                        br.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
                        // A smaller body font size is passed here, unlike the other three layouts,
                        // which use the default from SetBodyFont().
                        br.SetBodyFont(FontSize.Size1);

                        br.AddColumn(EReportCellType.RowNo, "", "رديف".Translate(), 8, false, "RowNo");
                        br.AddColumn(EReportCellType.Code, "", "كد كل".Translate(), 0, false, "LedgerCode");
                        br.AddColumn(EReportCellType.String, "", "حساب كل".Translate(), 0, false, "LedgerName");
                        br.AddColumn(EReportCellType.Code, "", "كد حساب".Translate(), 16, false, "AccountCode");
                        br.AddColumn(EReportCellType.String, "", "عنوان حساب".Translate(), 50, true, "AccountName");
                        br.AddColumn(EReportCellType.Decimal, "مانده قبل از دوره".Translate(), "بدهكار".Translate(), 26, false, "OldRemainDebit");
                        br.AddColumn(EReportCellType.Decimal, "مانده قبل از دوره".Translate(), "بستانكار".Translate(), 26, false, "OldRemainCredit");
                        br.AddColumn(EReportCellType.Decimal, "گردش طي دوره".Translate(), "بدهكار".Translate(), 26, false, "CurDebit");
                        br.AddColumn(EReportCellType.Decimal, "گردش طي دوره".Translate(), "بستانكار".Translate(), 26, false, "CurCredit");
                        br.AddColumn(EReportCellType.Decimal, "گردش تا كنون".Translate(), "بدهكار".Translate(), 26, false, "FinDebit");
                        br.AddColumn(EReportCellType.Decimal, "گردش تا كنون".Translate(), "بستانكار".Translate(), 26, false, "FinCredit");
                        br.AddColumn(EReportCellType.Decimal, "مانده".Translate(), "بدهكار".Translate(), 26, false, "RemainDebit");
                        br.AddColumn(EReportCellType.Decimal, "مانده".Translate(), "بستانكار".Translate(), 26, false, "RemainCredit");

                        // Eight columns of 26 give 8 × 26 = 208 as the label's start, with totals
                        // at 182, 156, 130, 104, 78, 52, 26 and 0.
                        br.AddText("reportFooter", EReportCellType.String, ("جمع".Translate()), 208, 1, br.PageWidth - 208, ETextAnchor.Right, ContentAlignment.TopRight, false);
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumOldRemainDebit.ToString(CKernelMgr.Instance().DecimalFormat), 182, 1, 26).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumOldRemainCredit.ToString(CKernelMgr.Instance().DecimalFormat), 156, 1, 26).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumCurDebit.ToString(CKernelMgr.Instance().DecimalFormat), 130, 1, 26).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumCurCredit.ToString(CKernelMgr.Instance().DecimalFormat), 104, 1, 26).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumFinDebit.ToString(CKernelMgr.Instance().DecimalFormat), 78, 1, 26).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumFinCredit.ToString(CKernelMgr.Instance().DecimalFormat), 52, 1, 26).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumRemainDebit.ToString(CKernelMgr.Instance().DecimalFormat), 26, 1, 26).Font = br.ValueFont;
                        br.AddText("reportFooter", EReportCellType.Decimal, xSumRemainCredit.ToString(CKernelMgr.Instance().DecimalFormat), 0, 1, 26).Font = br.ValueFont;
                        break;
                    }
                // An unlisted EBilanSize adds no layout-specific columns or footer, but the report
                // still gets its header lines and data source below.
                default:
                    break;
            }

            // The tagged colours are applied after the switch so that they cover every column the
            // chosen layout added.
            foreach (CReportColumn2 c in br.Columns)
            {
                c.TagedBackColor = Color.DarkGray;
                c.TagedForeColor = Color.White;
            }

            int xLineNo = 0;

            // The date line is always added as the first header line and spans the full page
            // width, centred.
            br.AddText("columnHeader", EReportCellType.String, xDateCnd, 0, ++xLineNo, br.PageWidth, ETextAnchor.Width, ContentAlignment.TopCenter, false);
            if (!CalrenorOther.Empty(xAccountsCnd))
                br.AddText("columnHeader", EReportCellType.String, xAccountsCnd, 0, ++xLineNo, br.PageWidth, ETextAnchor.Width, ContentAlignment.TopCenter, false);
            if (!CalrenorOther.Empty(xGenNoCnd))
                br.AddText("columnHeader", EReportCellType.String, xGenNoCnd, 0, ++xLineNo, br.PageWidth, ETextAnchor.Width, ContentAlignment.TopCenter, false);

            // The `as` cast yields null if the DataSource entry is missing or is not an IList, in
            // which case the report is returned without row data.
            br.DataSource = xData["DataSource"] as System.Collections.IList;

            return br;
        }
        #endregion
 
    }
}
