/*
 * Queries sale bonds with optional filters on date, reference number, usage, type and status, and
 * renders them as a portrait report. RptSaleBondData builds an HQL condition in which {0} stands
 * for the bond alias, formats it with "b", and runs it in a short-lived DBSession. It then turns
 * each result array into an anonymous row whose property names match the fields the report binds.
 * RptSaleBond fetches those rows unless given them, writes the chosen filters into one caption
 * line, and leaves out the usage column when a usage filter is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using System.Drawing;
using Solvorio.AccessControl;
using Solvorio.Good;
using Solvorio.Market;
using Solvorio.Report;
using Solvorio.Resource;
using Solvorio.Treasury;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Tree;

namespace Solvorio.Sale
{
    public partial class CSaleMgr 
    {
        /// <summary>
        /// Zero for any numeric filter means no filter. xBondType and xBondStatus are bit masks,
        /// and a bond matches when its stored value shares any bit with the mask.
        /// </summary>
        public IList RptSaleBondData(string xStartDocDate, string xEndDocDate, int xStartRefDocNo, int xEndRefDocNo, int xUsageID, int xBondType, 
            int xBondStatus)
        {
            var cnd = (string)null;
            if (!CalrenorOther.Empty(xStartDocDate) || !CalrenorOther.Empty(xEndDocDate))
            {
                // Entered when either date is set. Both bounds go to Condition.Make together, even
                // when one of them is empty.
                cnd = Condition.Merge(cnd, Condition.Make("{0}.Date", xStartDocDate, xEndDocDate), true);
            }

            // A zero bound is passed on as empty when only the other bound is set, which gives
            // an open range on that side.
            if (xStartRefDocNo != 0 || xEndRefDocNo != 0)
            {
                cnd = Condition.Merge(cnd, 
                    Condition.Make("{0}.RefDoc.DocNo", xStartRefDocNo != 0 ? string.Format("{0}",xStartRefDocNo) : "", xEndRefDocNo != 0 ? string.Format("{0}",xEndRefDocNo) : ""), true);
            }
            // The document-kind restriction from AccessMgr is merged on every call and applies to
            // the DocKind of the bond's reference document.
            cnd = Condition.Merge(cnd, AccessControl.AccessMgr.Instance().GetDocKindCondition("{0}.RefDoc.DocKind"), true);

            if (xUsageID != 0)
            {
                cnd = Condition.Merge(cnd, "{0}.Usage.ID=" + xUsageID.ToString(), true);
            }

            if (xBondType != 0)
            {
                // A match needs a shared bit. For example, filter 6 keeps a bond whose BondType is
                // 2 (2&6=2) and drops one whose BondType is 1 (1&6=0).
                cnd = Condition.Merge(cnd, "{0}.BondType&" + xBondType.ToString() + "<>0", true);
            }

            if (xBondStatus != 0)
            {
                cnd = Condition.Merge(cnd, "{0}.BondStatus&" + xBondStatus.ToString() + "<>0", true);
            }
            // Where is added only for a non-empty condition, while the ordering clause is always
            // appended. With no filters at all, the query ends as From CSaleBond b Order By
            // b.Date.
            if (!CalrenorOther.Empty(cnd))
            {
                cnd = " Where " + cnd;
            }

            cnd += " Order By {0}.Date";

            var dbSession = new DBSession(false, true);
            var columns1 = @"{0}.BondNo,
                {0}.Date,
                {0}.RefDoc.DocNo,
                {0}.Status, 
                {0}.BondType,
                {0}.Usage.Title,
                {0}.Amount";

            // string.Format replaces every {0} in the column list and in the condition with b, the
            // alias that the From clause declares.
            var result = dbSession.GetList("Select " + string.Format(columns1, "b")
                + " From CSaleBond b " + string.Format(cnd, "b"));

            // The session is closed as soon as the rows are read; the loop below works only on the
            // returned arrays.
            dbSession.Close();
            
            // A null or empty result is returned as is, so a caller may get null rather than an
            // empty list.
            if (result == null || result.Count == 0)
            {
                return result;
            }
            var arrList = new ArrayList();
            foreach (object[] item in result)
            {
                // The indexes follow the select list: 0 BondNo, 1 Date, 2 RefDoc.DocNo, 3 Status,
                // 4 BondType, 5 Usage.Title, 6 Amount. The status and type numbers become enum
                // descriptions for display.
                arrList.Add(new
                {
                    BondNo = Convert.ToString(item[0]),
                    Date = Convert.ToString(item[1]),
                    RefDocNo = Convert.ToInt32(item[2]),
                    StatusText = CalrenorOther.GetEnumDescription(typeof(ERcvPayDocDueableStatus), item[3]),
                    BondTypeTitle = CalrenorOther.GetEnumDescription(typeof(ESaleBondType), item[4]),
                    UsageTitle = Convert.ToString(item[5]),
                    Amount = Convert.ToDouble(item[6])
                });
            }
            return arrList;
        }
        /// <summary>
        /// The filter arguments are needed even when xData is given, because they also write the
        /// caption and decide whether the usage column appears.
        /// </summary>
        public CReport2 RptSaleBond(string xStartDocDate, string xEndDocDate, int xStartRefDocNo, int xEndRefDocNo, int xUsageID, int xBondType, int xBondStatus, IList xData = null)
        {
            if (xData == null)
            {
                xData = RptSaleBondData(xStartDocDate, xEndDocDate, xStartRefDocNo, xEndRefDocNo, xUsageID, 
                xBondType, xBondStatus);
            }

            // Starts as null so the caption is added only when at least one filter is set. += on a
            // null string treats it as empty, so a caption with only an end date starts with the
            // to-date phrase.
            var periodTitle = (string)null;
            var bondUsage = xUsageID != 0
                ? CPersistable.Get<CBondUsage>(xUsageID)
                : null;
            if (!CalrenorOther.Empty(xStartDocDate))
            {
                periodTitle = "از تاريخ: ".Translate() + xStartDocDate;
            }
            if (!CalrenorOther.Empty(xEndDocDate))
            {
                periodTitle += " تا تاريخ: ".Translate() + xEndDocDate;
            }
            if (xStartRefDocNo != 0)
            {
                periodTitle += "از شماره مرجع: ".Translate() + xStartRefDocNo.ToString();
            }
            if (xEndRefDocNo != 0)
            {
                periodTitle += " تا شماره مرجع: ".Translate() + xEndRefDocNo.ToString();
            }
            if (xBondStatus != 0)
            {
                // The whole mask is passed here, which matches the bitwise status test in the
                // query.
                periodTitle += " وضعيت: ".Translate() +
                              CalrenorOther.GetEnumDescriptions<ERcvPayDocDueableStatus>(xBondStatus);
            }
            if (xBondType != 0)
            {
                periodTitle += " نوع: ".Translate() + CalrenorOther.GetEnumDescriptions<ESaleBondType>(xBondType);
            }
            if (xUsageID != 0)
            {
                periodTitle += " كاربرد: ".Translate() + bondUsage?.Title;
            }
            var report = new CReport2()
            {
                ReportTitle = "گزارش ضمانت نامه ها",
                Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait
            };
            if (periodTitle != null)
                report.AddText("columnHeader", Common.EReportCellType.CalrenorText, periodTitle, 0, 1,
                    report.PageWidth, ETextAnchor.West, ContentAlignment.MiddleCenter, false);

            report.AddColumn(Common.EReportCellType.NumberColumn, "", "رديف".Translate(), 9, false, "LineNumber",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            report.AddColumn(Common.EReportCellType.CalrenorColumn, "", "شماره".Translate(), 20, false,
                "BondNo",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            report.AddColumn(Common.EReportCellType.CalrenorColumn, "", "تاريخ".Translate(), 20, false,
                "Date",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            report.AddColumn(Common.EReportCellType.NumberColumn, "", "شماره مرجع".Translate(), 20, false,
                "RefDocNo",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            report.AddColumn(Common.EReportCellType.CalrenorColumn, "", "وضعيت".Translate(), 20, false, "StatusText",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            report.AddColumn(Common.EReportCellType.CalrenorColumn, "", "نوع".Translate(), 20, true, "BondTypeTitle",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            // With a usage filter every row has the same usage, which the caption already names,
            // so the column is left out. If the ID finds no CBondUsage, bondUsage stays null and
            // the column is kept.
            if (bondUsage == null)
            {
                report.AddColumn(Common.EReportCellType.CalrenorColumn, "", "كاربرد".Translate(), 20, true, "UsageTitle",
                    ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            }

            report.AddColumn(Common.EReportCellType.MonetaryColumn, "", "مبلغ".Translate(), 27, false, "Amount",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);

            // The binding is by name: BondNo, Date, RefDocNo, StatusText, BondTypeTitle,
            // UsageTitle and Amount match the members of the anonymous rows built in
            // RptSaleBondData.
            report.DataSource = xData;
            return report;

        }
    }
}
