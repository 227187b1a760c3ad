/*
 * Builds a report that lists one kind of amount for each sale document of a given type, with
 * optional document-number and date ranges shown as caption lines above the columns. The rows come
 * from RptApxData unless the caller supplies them, so a layout can be rebuilt over rows already
 * fetched. The selector argument picks which amount kind the rows hold and also sets the title of
 * the amount column. Every column binds to a row property by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using System.Text;
using System.Drawing;
using Solvorio.AccessControl;
using Solvorio.Good;
using Solvorio.Treasury;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Inventory;

namespace Solvorio.Sale
{
    public partial class CSaleMgr
    {
        public CReport2 RptApx(string xStartDocDate, string xEndDocDate, int xStartDocNo, int xEndDocNo, 
            Type xSaleDocType, int xItemTypeOrApxRefID = 0, IList xData = null)
        {
            // Rows are fetched only when the argument is null. An empty list that is passed in is
            // used as is, and no query runs.
            if (xData == null)
            {
                xData = RptApxData(xStartDocDate, xEndDocDate, xStartDocNo, xEndDocNo, 
                    xSaleDocType,xItemTypeOrApxRefID);
            }
            var start = "";
            // A zero document number means no bound. For example, 5 and 0 give only the from-part,
            // 0 and 9 give only the to-part, and two zeros leave start empty.
            if (xStartDocNo != 0) start = "از شماره ".Translate() + xStartDocNo.ToString();
            if (xEndDocNo != 0) start += " تا شماره ".Translate() + xEndDocNo.ToString();

            // The selector doubles as a kind code. A value of 0 or -1 picks one of two fixed
            // amount kinds, and a positive value is the ID of a CApxRef whose Title names the
            // amount column.
            var isNo = xItemTypeOrApxRefID == 0;
            var isFee = xItemTypeOrApxRefID == -1;
            
            var apx = xItemTypeOrApxRefID>0? CPersistable.Get<CApxRef>(xItemTypeOrApxRefID) : null;
            var rpttitle = "گزارش".Translate() + " " + "اقلام ذيل".Translate() + " " +
                GetSaleDocTitle(xSaleDocType);
            // Each date bound adds its phrase only when it is not empty, so a one-sided period
            // gives a one-sided caption.
            var periodTitle = (!CalrenorOther.Empty(xStartDocDate)) ? "از تاريخ ".Translate() + xStartDocDate : "";
            periodTitle += (!CalrenorOther.Empty(xEndDocDate)) ? " تا تاريخ ".Translate() + xEndDocDate : "";
            var report = new CReport2()
            {
                Alignment = EAlignment.Remote,
                ReportTitle = rpttitle
            };

            report.SetHeaderFont(FontSize.Normal, null);
            // r is incremented before each use, so the number caption goes on row 1 and the period
            // caption on row 2 of the columnHeader band.
            var r = 0;
            if (start != null)
                report.AddText("columnHeader", Common.EReportCellType.CalrenorText, start, 0, ++r,
                    report.PageWidth, ETextAnchor.Middle, ContentAlignment.MiddleCenter, false);
            if (periodTitle != null)
                report.AddText("columnHeader", Common.EReportCellType.CalrenorText, periodTitle, 0, ++r,
                    report.PageWidth, ETextAnchor.Middle, ContentAlignment.MiddleCenter, false);

            report.AddColumn(Common.EReportCellType.NumberColumn, "", "رديف".Translate(), 12, false, "LineNumber",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            report.AddColumn(Common.EReportCellType.NumberColumn, "", "شماره".Translate(), 20 , false, "DocNo",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            
            report.AddColumn(Common.EReportCellType.CalrenorColumn, "", "تاريخ".Translate(), 25, false,
                "DocDate",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            report.AddColumn(Common.EReportCellType.CalrenorText, "", "توضيحات".Translate(), 25, true, "Comments",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);


            // Only the caption of this column depends on the selector; it binds to Amount in every
            // case. It is also the only column here that passes true for the two flags after its
            // alignment.
            report.AddColumn(Common.EReportCellType.MonetaryColumn, "",
                ResourceMgr.Instance().GetString(isNo ? "تخفيف".Translate() : isFee ? "ماليات و عوارض".Translate() : apx?.Title), 25,
                false, "Amount",
                ContentAlignment.TopRight, true, true, EAggType.AutoNumber);

            // The columns name the row properties DocNo, DocDate, Comments and Amount, so the
            // items in the list need members with those names.
            report.DataSource = xData;
            return report;

        }

       
       
        
    }
}
