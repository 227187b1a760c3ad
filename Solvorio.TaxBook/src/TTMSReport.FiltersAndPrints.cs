/*
 * Builds four landscape, rendered tax-season reports (imports, exports, purchases and sales) from
 * lists of CTTMS row objects, and holds the filter settings and info list of the partial
 * TTMSReport class. Each static builder follows the same sequence: create a CReport2 with a
 * localized title, set header and body fonts, add columns bound by member path, attach the list as
 * data source, call Prepare, then render the inner Report. The builders share no state with each
 * other or with the instance members. They only read localized strings from the ResourceMgr
 * singleton. The purchase and sale reports also group their rows by ReportSegment.
 */
using System.Collections.Generic;
using System.Text;
using Solvorio.Kernel;
using Solvorio.Common;
using Solvorio.Purchase;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.Treasury;
using Solvorio.Contract;
using System.Drawing;

namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        /// <summary>
        /// Each filter starts at Nan until a caller assigns it. Nothing in this file reads these
        /// values; the report builders below are static and receive everything through their
        /// parameters.
        /// </summary>
        public EPersonType PersonType { get; set; } = EPersonType.Nan;
        public TripleStatus IsReturned { get; set; } = TripleStatus.Nan;
        public TripleStatus IsSmallAggrementAmount { get; set; } = TripleStatus.Nan;
        public TripleStatus IsPayTaxToll { get; set; } = TripleStatus.Nan;
        /// <summary>
        /// Public field initialised to an empty list, so it is not null unless someone assigns null
        /// to it.
        /// </summary>
        public List<string> infoList = new List<string>();




        #region RptPrint

        //1.22.11.09 Added 'SeasonText' argument:
        private static CReport2 RptImportPrint(string SeasonText , string YearText, bool ShowAddress, List<CTTMSImport> ImportList)
        {
            // The title template's {0} takes SeasonText and {1} takes YearText. For example,
            // SeasonText "S" and YearText "Y" give the template with "S" and "Y" in those slots.
            // The template is looked up through ResourceMgr first, so a translated template must
            // keep both placeholders.
            CReport2 FormattedRpt = new CReport2
            {
                Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape,
                Alignment = EAlignment.Center,
                ReportTitle = string.Format(ResourceMgr.Instance().GetString("گزارش واردات {0} سال {1}"), SeasonText, YearText),
            };

            // Fonts are set before any column is added, presumably so that the new columns pick
            // them up.
            FormattedRpt.SetHeaderFont();
            FormattedRpt.SetBodyFont();

            // Each AddColumn call binds to a member path on the row type, such as LineNumber or
            // Person.SSN. The CTTMSImport objects in ImportList must expose those members,
            // including a Person with SSN, EcoCode, Tel and Address. Columns appear in the order
            // they are added.
            FormattedRpt.AddColumn(EReportCellType.Number, "", ResourceMgr.Instance().GetString("رديف"), 9, false, "LineNumber", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Number, "", ResourceMgr.Instance().GetString("شماره"), 15, false, "DocNo", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("تاريخ"), 18, false, "DocDate", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("فروشنده"), 32, false, "PersonName", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كد/ شناسه ملي"), 20, false, "Person.SSN", ContentAlignment.TopRight);
            
            // The economic-code column is always added. With ShowAddress set, it is added with
            // three extra trailing arguments (false, false, 2); otherwise the call stops at the
            // alignment. The label, width (20) and binding are the same in both branches.
            if(ShowAddress)
            {
                FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كد اقتصادي"), 20, false, "Person.EcoCode", ContentAlignment.TopRight, false, false, 2);
            
            }
            else
            {
                FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كد اقتصادي"), 20, false, "Person.EcoCode", ContentAlignment.TopRight);
            
            }

            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("تلفن"), 18, false, "Person.Tel", ContentAlignment.TopRight);

            // The address column is added only when ShowAddress is true. With no address, the
            // widths sum to 272 (9+15+18+32+20+20+18+40+30+20+25+25). Adding the 32-wide address
            // column raises the total to 304.
            if (ShowAddress)
            {
                FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("آدرس"), 32, false, "Person.Address", ContentAlignment.TopRight);

            }

            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كالا و خدمات"), 40, false, "TTMSGoodTitle", ContentAlignment.TopRight);
            // The four currency columns pass true, true after the alignment, which the text
            // columns do not. They bind Amount, AmountOfDiscount, Tax and Toll on each row.
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("مبلغ"), 30, false, "Amount", ContentAlignment.TopRight, true, true);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("تخفيف"), 20, false, "AmountOfDiscount", ContentAlignment.TopRight, true, true);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("ماليات"), 25, false, "Tax", ContentAlignment.TopRight, true, true);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("عوارض"), 25, false, "Toll", ContentAlignment.TopRight, true, true);

            // The list is bound only after every column is defined. Prepare is then called, and
            // Render runs on the prepared Report, so the caller receives a report that is already
            // rendered. An empty list still produces the titled column layout.
            FormattedRpt.DataSource = ImportList;
            FormattedRpt.Prepare();
            FormattedRpt.Report.Render();

            return FormattedRpt;
            
        } //  End of RptImportPrint

        /// <summary>
        /// Export report: same layout as the import report except for the buyer column and the
        /// amount header text.
        /// </summary>
        private static CReport2 RptExportPrint(string SeasonText, string YearText, bool ShowAddress, List<CTTMSExport> ExportList)
        {
            // The title template differs from the import one, but SeasonText still fills {0} and
            // YearText fills {1}.
            CReport2 FormattedRpt = new CReport2
            {
                Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape,
                Alignment = EAlignment.Center,
                ReportTitle = string.Format(ResourceMgr.Instance().GetString("گزارش صادرات {0} سال {1}"), SeasonText, YearText),
            };

            FormattedRpt.SetHeaderFont();
            FormattedRpt.SetBodyFont();

            // The column order and widths match RptImportPrint, so any change here should normally
            // be mirrored there to keep the two reports aligned.
            FormattedRpt.AddColumn(EReportCellType.Number, "", ResourceMgr.Instance().GetString("رديف"), 9, false, "LineNumber", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Number, "", ResourceMgr.Instance().GetString("شماره"), 15, false, "DocNo", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("تاريخ"), 18, false, "DocDate", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("خريدار"), 32, false, "PersonName", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كد/ شناسه ملي"), 20, false, "Person.SSN", ContentAlignment.TopRight);

            // The same ShowAddress rule applies as in the import report. The economic-code call
            // carries the extra trailing arguments only when the address column will also be
            // present.
            if (ShowAddress)
            {
                FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كد اقتصادي"), 20, false, "Person.EcoCode", ContentAlignment.TopRight, false, false, 2);

            }
            else
            {
                FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كد اقتصادي"), 20, false, "Person.EcoCode", ContentAlignment.TopRight);

            }

            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("تلفن"), 18, false, "Person.Tel", ContentAlignment.TopRight);

            if (ShowAddress)
            {
                FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("آدرس"), 32, false, "Person.Address", ContentAlignment.TopRight);

            }

            // The goods and services column here binds to TTMSGoodTitle, so CTTMSExport must
            // expose that member or the cell will not resolve.
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كالا و خدمات"), 40, false, "TTMSGoodTitle", ContentAlignment.TopRight);
            // This is the only currency column whose header key differs from the import report.
            // The bound member is still Amount.
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("مبلغ طبق دفاتر"), 30, false, "Amount", ContentAlignment.TopRight, true, true);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("تخفيف"), 20, false, "AmountOfDiscount", ContentAlignment.TopRight, true, true);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("ماليات"), 25, false, "Tax", ContentAlignment.TopRight, true, true);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("عوارض"), 25, false, "Toll", ContentAlignment.TopRight, true, true);

            // ExportList rows must expose the same member paths as the import rows, since the
            // bindings are identical apart from the headers.
            FormattedRpt.DataSource = ExportList;
            FormattedRpt.Prepare();
            FormattedRpt.Report.Render();

            return FormattedRpt;

        } //  End of RptExportPrint


        /// <summary>
        /// The columns are the same as in the import report, but the rows are grouped by
        /// ReportSegment and some widths differ. Address and goods are 30 wide, and every currency
        /// column is 25.
        /// </summary>
        private static CReport2 RptPurchasePrint(string SeasonText, string YearText, bool ShowAddress, List<CTTMSPurchase> PurchaseList)
        {
            CReport2 FormattedRpt = new CReport2
            {
                Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape,
                Alignment = EAlignment.Center,
                ReportTitle = string.Format(ResourceMgr.Instance().GetString("گزارش خريد فصلي {0} سال {1}"), SeasonText, YearText ),
            };

            FormattedRpt.SetHeaderFont();
            FormattedRpt.SetBodyFont();
            // The group is added before the columns and binds to ReportSegment on each
            // CTTMSPurchase. Rows sharing a segment value are therefore printed under one group.
            // The data is not sorted here, so the order of PurchaseList decides how rows fall into
            // groups.
            FormattedRpt.AddGroup("ReportSegment", "ReportSegment", true, true);

            FormattedRpt.AddColumn(EReportCellType.Number, "", ResourceMgr.Instance().GetString("رديف"), 9, false, "LineNumber", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Number, "", ResourceMgr.Instance().GetString("شماره"), 15, false, "DocNo", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("تاريخ"), 18, false, "DocDate", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("فروشنده"), 32, false, "PersonName", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كد/ شناسه ملي"), 20, false, "Person.SSN", ContentAlignment.TopRight);
            // Same economic-code branching as in the other builders: the trailing (false, false,
            // 2) arguments accompany the address column.
            if (ShowAddress)
            {
                FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كد اقتصادي"), 20, false, "Person.EcoCode", ContentAlignment.TopRight, false, false, 2);

            }
            else
            {
                FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كد اقتصادي"), 20, false, "Person.EcoCode", ContentAlignment.TopRight);

            }
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("تلفن"), 18, false, "Person.Tel", ContentAlignment.TopRight);

            if (ShowAddress)
            {
                FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("آدرس"), 30, false, "Person.Address", ContentAlignment.TopRight);

            }

            // With the narrower goods column (30), the widths sum to 262 without the address
            // column and 292 with it.
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كالا و خدمات"), 30, false, "TTMSGoodTitle", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("مبلغ"), 25, false, "Amount", ContentAlignment.TopRight, true, true);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("تخفيف"), 25, false, "AmountOfDiscount", ContentAlignment.TopRight, true, true);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("ماليات"), 25, false, "Tax", ContentAlignment.TopRight, true, true);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("عوارض"), 25, false, "Toll", ContentAlignment.TopRight, true, true);

            // The purchase list is bound after the group and columns are defined. It is prepared
            // and rendered before being returned.
            FormattedRpt.DataSource = PurchaseList;
            FormattedRpt.Prepare();
            FormattedRpt.Report.Render();

            return FormattedRpt;
        } //  End of RptPurchasePrint

        /// <summary>
        /// Sale rows are shown under the buyer header and grouped by ReportSegment, like the
        /// purchase report. The address column is 30 wide, the goods column 40, and every currency
        /// column 25.
        /// </summary>
        private static CReport2 RptSalePrint(string SeasonText, string YearText, bool ShowAddress, List<CTTMSSale> SaleList)
        {
            CReport2 FormattedRpt = new CReport2
            {
                Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape,
                Alignment = EAlignment.Center,
                ReportTitle = string.Format(ResourceMgr.Instance().GetString("گزارش فروش فصلي {0} سال {1}"), SeasonText, YearText),
            };

            FormattedRpt.SetHeaderFont();
            FormattedRpt.SetBodyFont();
            // CTTMSSale must expose ReportSegment for this group, in addition to every member path
            // bound by the columns below.
            FormattedRpt.AddGroup("ReportSegment", "ReportSegment", true, true);

            FormattedRpt.AddColumn(EReportCellType.Number, "", ResourceMgr.Instance().GetString("رديف"), 9, false, "LineNumber", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Number, "", ResourceMgr.Instance().GetString("شماره"), 15, false, "DocNo", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("تاريخ"), 18, false, "DocDate", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("خريدار"), 32, false, "PersonName", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كد/ شناسه ملي"), 20, false, "Person.SSN", ContentAlignment.TopRight);
            if (ShowAddress)
            {
                FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كد اقتصادي"), 20, false, "Person.EcoCode", ContentAlignment.TopRight, false, false, 2);

            }
            else
            {
                FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كد اقتصادي"), 20, false, "Person.EcoCode", ContentAlignment.TopRight);

            }

            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("تلفن"), 18, false, "Person.Tel", ContentAlignment.TopRight);

            if (ShowAddress)
            {
                FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("آدرس"), 30, false, "Person.Address", ContentAlignment.TopRight);

            }

            // The goods column is 40 wide here, against 30 in the purchase report. The sale widths
            // therefore total 272 without the address column and 302 with it.
            FormattedRpt.AddColumn(EReportCellType.Default, "", ResourceMgr.Instance().GetString("كالا و خدمات"), 40, false, "TTMSGoodTitle", ContentAlignment.TopRight);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("مبلغ"), 25, false, "Amount", ContentAlignment.TopRight, true, true);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("تخفيف"), 25, false, "AmountOfDiscount", ContentAlignment.TopRight, true, true);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("ماليات"), 25, false, "Tax", ContentAlignment.TopRight, true, true);
            FormattedRpt.AddColumn(EReportCellType.Currency, "", ResourceMgr.Instance().GetString("عوارض"), 25, false, "Toll", ContentAlignment.TopRight, true, true);

            // The same binding sequence as the other builders: data source, then Prepare, then
            // Render on the inner Report.
            FormattedRpt.DataSource = SaleList;
            FormattedRpt.Prepare();
            FormattedRpt.Report.Render();

            // The returned CReport2 has already been rendered, so the caller does not need to call
            // Prepare or Render again.
            return FormattedRpt;
        } //  End of RptSalePrint

        #endregion RptPrint


    }
}
