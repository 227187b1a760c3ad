/*
 * Builds a report that checks reference documents of one chosen type against the inventory
 * documents and inventory requests that point back to them. It first limits the stock filter to
 * the user's permitted stocks and lays out header cells. The header has one layout for printing
 * per reference document and another for list or all-open summaries. It then loads the matching
 * reference documents and, in the same session, the linked inventory documents and requests. It
 * either pairs each reference document with one linked document or compares quantities per good,
 * and can merge rows by good or by SubSb and good. Null is returned when nothing qualifies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Solvorio.Common;
using Solvorio.Good;

using Solvorio.Kernel;
using Solvorio.Resource;
using NHibernate;
using NHibernate.Linq;
using Solvorio.Tree;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
        /// <summary>
        /// xDocControlReport selects document mode and otherwise quantity mode is used.
        /// xGoodListReport and xAllOpenReport choose the header layout and the later aggregation,
        /// and xAllOpenByRef chooses how all-open rows are grouped.
        /// </summary>
        public CReport2 RptRefControl(
            string xReportTitle,
            string xStartDate, string xEndDate,
            string xStartRefDate, string xEndRefDate,
            string xRefDocType, string xRefDocCnd,
            string xStockCnd, string xStockCndTitle,
            string xGoodCnd, string xGoodCndTitle,
            string xSubSbCnd,
            string xPlaceCnd, string xPlaceCndTitle,
            string xCenterCnd, string xCenterCndTitle,
            string xProjectCnd, string xProjectCndTitle,
            bool xAllOpenReport,
            bool xAllOpenByRef,
            bool xGoodListReport,
            bool xDocControlReport)
        {
            // Fails before any query is run when the user has no permitted stock.
            if (CalrenorOther.Empty(CStock.GetPermittedIDs()))
            {
                throw (new Exception("كاربري شما دسترسي به هيچ يك از انبارها را ندارد".Translate()));
            }

            // The caller's stock condition is merged with an IN list of the permitted stock IDs on
            // the {0} placeholder. It is then reformatted with "{0}.Stock", so it applies to the
            // Stock property of whatever entity a later query uses as {0}.
            xStockCnd = Condition.Merge(xStockCnd, Condition.MakeIn("{0}", CStock.GetPermittedIDs()), true);
            xStockCnd = CalrenorOther.Format(xStockCnd, "{0}.Stock");

            var rReport = new CReport2
            {
                ReportTitle = xReportTitle,
                Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait
            };

            var value = string.Empty;
            var iRowNumber = 0;

            // The date range text is built once and placed on row 1 in both layouts.
            value = CalrenorString.FromToStr("تاريخ".Translate(), xStartDate, xEndDate);
            // Summary layout for good list and all-open reports. The other branch prints one
            // reference document's fields per group.
            if (xGoodListReport || xAllOpenReport)
            {
                iRowNumber = 1;
                // The stock title sits at the left edge of row 1 (x 0 to 48). The type label and
                // value are right-aligned from PageWidth, so the type value spans PageWidth-55 to
                // PageWidth-15.
                if (!CalrenorOther.Empty(xStockCndTitle))
                {
                    rReport.AddText("columnHeader", EReportCellType.Normal, "انبار:".Translate(), 36, iRowNumber, 12, ETextAnchor.West);
                    rReport.AddText("columnHeader", EReportCellType.Normal, xStockCndTitle, 0, iRowNumber, 36, ETextAnchor.West).TextFont =
                        rReport.ValueFont;
                }

                rReport.AddText("columnHeader", EReportCellType.Normal, "نوع مرجع:".Translate(), rReport.PageWidth - 15, iRowNumber, 15, ETextAnchor.East);
                rReport.AddValue("columnHeader", EReportCellType.Normal, "RefDoc.DocTypeTitle", rReport.PageWidth - 15 - 40, iRowNumber, 40, ETextAnchor.East, false, true).TextFont =
                    rReport.ValueFont;

                rReport.AddText("columnHeader", EReportCellType.Normal, value, rReport.PageWidth - 15 - 40 - 60, iRowNumber, 60, ETextAnchor.East);

                iRowNumber++;
                // The good title goes on row 2 without advancing the row, so a place title at
                // PageWidth-100 shares that row on the right. Each following title uses
                // iRowNumber++, so it takes a new row only when it is present.
                if (!CalrenorOther.Empty(xGoodCndTitle))
                {
                    rReport.AddText("columnHeader", EReportCellType.Normal, xGoodCndTitle, 0, iRowNumber, 100, ETextAnchor.East);
                }

                if (!CalrenorOther.Empty(xPlaceCndTitle))
                {
                    rReport.AddText("columnHeader", EReportCellType.Normal, xPlaceCndTitle, rReport.PageWidth - 100, iRowNumber++, 100, ETextAnchor.East);
                }

                if (!CalrenorOther.Empty(xCenterCndTitle))
                {
                    rReport.AddText("columnHeader", EReportCellType.Normal, xCenterCndTitle, rReport.PageWidth - 100, iRowNumber++, 100, ETextAnchor.East);
                }

                if (!CalrenorOther.Empty(xProjectCndTitle))
                {
                    rReport.AddText("columnHeader", EReportCellType.Normal, xProjectCndTitle, rReport.PageWidth - 100, iRowNumber++, 100, ETextAnchor.East);
                }

                // All-open reports group either per reference document or per SubSb code with
                // PagingGroupIndex -1, whereas the per-document layout sets 0.
                if (xAllOpenReport)
                {
                    if (xAllOpenByRef)
                    {
                        rReport.AddGroup("RefDoc.ID", "RefDocTitle");
                    }
                    else
                    {
                        rReport.AddGroup("SubSbCode", "SubSbTitleName");
                    }

                    rReport.PagingGroupIndex = -1;
                }
                else
                {
                    // Good list only: the SubSbName value is shown on the next free header row.
                    rReport.AddText("columnHeader", EReportCellType.Normal, "تفصيلي:".Translate(), rReport.PageWidth - 14, iRowNumber, 14, ETextAnchor.East);
                    rReport.AddValue("columnHeader", EReportCellType.Normal, "SubSbName", rReport.PageWidth - 14 - 90, iRowNumber, 90, ETextAnchor.East, false, true).TextFont =
                        rReport.ValueFont;

                    iRowNumber++;
                }
            }
            else
            {
                // Per-document layout: rows 1 to 3 hold number, date, type, status, SubSb and
                // comments. Grouping by RefDoc.ID gives each group one document's header.
                iRowNumber = 1;
                rReport.AddText("columnHeader", EReportCellType.Normal, "شماره:".Translate(), 173, 1, 12, ETextAnchor.East);
                rReport.AddValue("columnHeader", EReportCellType.MemoWYS, "RefDoc.DocNo", 145, 1, 28, ETextAnchor.East, false, true).TextFont =
                    rReport.ValueFont;

                if (!CalrenorOther.Empty(xStockCndTitle))
                {
                    rReport.AddText("columnHeader", EReportCellType.Normal, "انبار:".Translate(), 36, 1, 12, ETextAnchor.West);
                    rReport.AddText("columnHeader", EReportCellType.Normal, xStockCndTitle, 0, 1, 36, ETextAnchor.West).TextFont =
                        rReport.ValueFont;
                }

                rReport.AddText("columnHeader", EReportCellType.Normal, value, rReport.PageWidth - 15 - 40 - 60, iRowNumber, 60, ETextAnchor.East);

                iRowNumber++;
                rReport.AddText("columnHeader", EReportCellType.Normal, "تاريخ:".Translate(), 173, iRowNumber, 12, ETextAnchor.East);
                rReport.AddValue("columnHeader", EReportCellType.Normal, "RefDoc.DocDate", 145, 2, 28, ETextAnchor.East, false, true).TextFont =
                    rReport.ValueFont;

                rReport.AddText("columnHeader", EReportCellType.Normal, "نوع مرجع:".Translate(), rReport.PageWidth - 15 - 60 - 15, iRowNumber, 15, ETextAnchor.East);
                rReport.AddValue("columnHeader", EReportCellType.Normal, "RefDoc.DocTypeTitle", 0, iRowNumber, rReport.PageWidth - 15 - 60 - 15, ETextAnchor.East, false, true).TextFont =
                    rReport.ValueFont;

                rReport.AddText("columnHeader", EReportCellType.Normal, "وضعيت:".Translate(), 36, iRowNumber, 15, ETextAnchor.West);
                rReport.AddValue("columnHeader", EReportCellType.Normal, "RefDoc.DocStatusTitle", 0, iRowNumber, 36, ETextAnchor.West, false, true).TextFont =
                    rReport.ValueFont;

                iRowNumber++;
                rReport.AddText("columnHeader", EReportCellType.Normal, "تفصيلي:".Translate(), rReport.PageWidth - 14, iRowNumber, 14, ETextAnchor.East);
                rReport.AddValue("columnHeader", EReportCellType.Normal, "SubSbName", rReport.PageWidth - 14 - 90, iRowNumber, 90, ETextAnchor.East, false, true).TextFont =
                    rReport.ValueFont;

                rReport.AddText("columnHeader", EReportCellType.Normal, "توضيحات:".Translate(), rReport.PageWidth - 15 - 90 - 15, iRowNumber, 15, ETextAnchor.East);
                rReport.AddValue("columnHeader", EReportCellType.Normal, "RefDoc.Comments", 0, iRowNumber, rReport.PageWidth - 15 - 90 - 15, ETextAnchor.East, false, true).TextFont =
                    rReport.ValueFont;

                // Optional place, center and project titles follow from row 4, each taking a row
                // only when present.
                iRowNumber++;
                if (!CalrenorOther.Empty(xPlaceCndTitle))
                {
                    rReport.AddText("columnHeader", EReportCellType.Normal, xPlaceCndTitle, rReport.PageWidth - 100, iRowNumber++, 100, ETextAnchor.East);
                }

                if (!CalrenorOther.Empty(xCenterCndTitle))
                {
                    rReport.AddText("columnHeader", EReportCellType.Normal, xCenterCndTitle, rReport.PageWidth - 100, iRowNumber++, 100, ETextAnchor.East);
                }

                if (!CalrenorOther.Empty(xProjectCndTitle))
                {
                    rReport.AddText("columnHeader", EReportCellType.Normal, xProjectCndTitle, rReport.PageWidth - 100, iRowNumber++, 100, ETextAnchor.East);
                }

                rReport.AddGroup("RefDoc.ID", "");
                rReport.PagingGroupIndex = 0;
            }

            // Metadata for the chosen type supplies the mapped entity type and its default
            // condition. Its NHibernate class mapping is used for the property checks below.
            var rRefDocInfo = CGoodMgr.Instance().DocInfoCollection.FirstOrDefault(i => i.DocType == xRefDocType);
            var rRefDocType = HBFactory.Instance().Config.GetClassMapping(rRefDocInfo.Type);

            // The reference filter uses the caller's condition, or the type's default when that is
            // empty, plus the reference date range on gd.DocDate and the good condition on alias
            // good. The stock condition is added only for the four listed types, and the SubSb,
            // Place, Center and Project conditions are passed with rRefDocType so they can depend
            // on the mapped class having that property.
            var rRefCond = Condition.Merge(
                CalrenorOther.IfEmpty(xRefDocCnd, rRefDocInfo?.DocTypeCondition),
                Condition.Make("gd.DocDate", xStartRefDate, xEndRefDate),
                CalrenorOther.Format(xGoodCnd, "good"),
                (new[] { "GoodOut", "GoodIn", "InvReqIn", "InvReqOut" }.Contains(xRefDocType)) ? xStockCnd : null,
                Condition.MakeIfPropertyExists(rRefDocType, "SubSb", xSubSbCnd, "{0}"),
                Condition.MakeIfPropertyExists(rRefDocType, "Place", xPlaceCnd, "{0}"),
                Condition.MakeIfPropertyExists(rRefDocType, "Center", xCenterCnd, "{0}"),
                Condition.MakeIfPropertyExists(rRefDocType, "Project", xProjectCnd, "{0}"));


            // Sums quantity per reference document and good. Grouping by both IDs keeps the keys
            // unique, so the ToDictionary below sees no duplicates.
            var rParam = new QueryParam
            {
                Select = "{0}.ID, good.ID, Sum(i.Qty)",
                Join = @"join {0}.GenericDoc gd
                        join {0}.Items i
                        join i.Good good",
                Condition = rRefCond + " group by {0}.ID, good.ID"
            };

            var zRefSession = new DBSession(true, true);
            try
            {
            var rRefDocGoodQtyDic = CPersistable.GetList<object[]>(zRefSession, rRefDocInfo.Type, rParam)
                .ToDictionary(a => new { RefDocID = Convert.ToInt32(a[0]), GoodID = Convert.ToInt32(a[1]) }, a => Convert.ToDouble(a[2]));

            // The same join and filter are reused with Select "{0}" to load whole reference
            // entities, and only the ordering differs by mode. For all-open by SubSb, subsb is
            // left-joined so documents without a SubSb stay, and they are ordered by the trimmed
            // code.
            rParam.Select = "{0}";
            if (xAllOpenReport && !xAllOpenByRef)
            {
                rParam.Join += $" left join gd.SubSb subsb";
                rParam.Condition = rRefCond + " Order By ltrim(subsb.Code)";
            }
            else
            {
                rParam.Condition = rRefCond + " Order By gd.DocDate,gd.DocNo";
            }

            var rRefDocList = CPersistable.GetList<CFinDoc>(zRefSession, rRefDocInfo.Type, rParam);

            // With no matching reference document the report ends with null, and the finally block
            // still closes the session.
            if (rRefDocList.Count < 1)
            {
                return null;
            }

            // The inventory filter combines the stock condition, the main date range on the
            // inventory document's gd.DocDate, the good condition, and rd limited to the loaded
            // reference documents. Under 100 documents the IDs are inlined. From 100 on, the
            // reference query is embedded as a subquery selecting gd.ID, reusing rParam.Join
            // (which includes subsb in SubSb mode) and rRefCond.
            var rCond = Condition.Merge(xStockCnd, Condition.Make("gd.DocDate", xStartDate, xEndDate),
                    CalrenorOther.Format(xGoodCnd, "good"),
                    rRefDocList.Count < 100
                        ? Condition.MakeInNumeric("rd", rRefDocList)
                        : $"rd in ({CPersistable.MakeQuery(rRefDocInfo.Type, rParam.Join, rRefCond, "gd.ID")} )");

            // Here {0} is the inventory entity chosen by each GetList call, rd is its reference
            // document and subSb is left-joined for ordering.
            rParam = new QueryParam
            {
                Select = "{0}",
                Join = @"join {0}.GenericDoc gd
                    join gd.RefDoc rd
                    left join gd.SubSb subSb
                    join {0}.Items i
                    join i.Good good",
                Condition = rCond
            };

            var value2 = new List<CRptRefControl>();
            // Document mode: one row per reference document that has at least one linked inventory
            // document or request.
            if (xDocControlReport)
            {
                // This ordering decides which linked document First() keeps below: the earliest by
                // date and number, or the lowest trimmed SubSb code in SubSb mode.
                rParam.Condition += " Order By " + ((xAllOpenReport && !xAllOpenByRef) ? "ltrim(subSb.Code)" : "gd.DocDate,gd.DocNo");
                // Only the first inventory document and the first request per reference document
                // are kept. The item join can also repeat a document once per item row.
                var rInvDocByRef = CPersistable.GetList<CInvDoc>(zRefSession, rParam).GroupBy(d => d.RefDoc.ID).ToDictionary(g => g.Key, g => g.First());
                var rInvReqByRef = CPersistable.GetList<CInvReqBase>(zRefSession, rParam).GroupBy(d => d.RefDoc.ID).ToDictionary(g => g.Key, g => g.First());

                value2.AddRange(rRefDocList
                    .Select(rd =>
                    {
                        // An inventory document takes precedence over a request. Reference
                        // documents with neither yield null and are removed by the Where below.
                        IGoodDocRef rDoc = null;
                        if (rInvDocByRef.TryGetValue(rd.ID, out var rInvDoc))
                        {
                            rDoc = rInvDoc;
                        }

                        if (rDoc == null && rInvReqByRef.TryGetValue(rd.ID, out var rInvReq))
                        {
                            rDoc = rInvReq;
                        }

                        return rDoc == null ? null : new CRptRefControl((IGoodDocRef)rd, rDoc);
                    })
                    .Where(i => i != null));
                // These columns read from the linked document (Doc.*), not from the reference
                // document.
                rReport.AddColumn(EReportCellType.MemoWYS, string.Empty, "رديف".Translate(), 9, false, "LineNumber");
                rReport.AddColumn(EReportCellType.MemoWYS, string.Empty, "شماره".Translate(), 17, false, "Doc.DocNo");
                rReport.AddColumn(EReportCellType.Normal, string.Empty, "نوع".Translate(), 26, false, "Doc.DocTypeTitle");
                rReport.AddColumn(EReportCellType.Normal, string.Empty, "تاريخ".Translate(), 20, false, "Doc.DocDate");
                rReport.AddColumn(EReportCellType.Normal, string.Empty, "توضيحات".Translate(), 50, true, "Doc.Comments");
            }
            else
            {
                // Quantity mode aggregates the same filter per reference document and good, once
                // over inventory documents and once over requests. The group by keeps the
                // dictionary keys unique.
                rParam.Select = "rd.ID, good.ID, Sum(i.Qty)";
                rParam.Condition += " Group By rd.ID, good.ID";
                var rInvDocGoodQtyByRefGood = CPersistable.GetList<object[], CInvDoc>(zRefSession, rParam).ToDictionary(a => new { RefDocID = Convert.ToInt32(a[0]), GoodID = Convert.ToInt32(a[1]) }, a => Convert.ToDouble(a[2]));
                var rInvReqGoodQtyByRefGood = CPersistable.GetList<object[], CInvReqBase>(zRefSession, rParam).ToDictionary(a => new { RefDocID = Convert.ToInt32(a[0]), GoodID = Convert.ToInt32(a[1]) }, a => Convert.ToDouble(a[2]));
                foreach (var rRefDoc in rRefDocList)
                {
                    var rd = (IGoodDocRef)rRefDoc;
                    // Each reference document's items are grouped by good, so repeated lines for
                    // one good become one row and Qty is their sum. For example, good 7 on two
                    // lines of 3 and 2 gives Qty 5.
                    value2.AddRange(rd.Items.Cast<IGoodDocRefItem>()
                        .GroupBy(i => i.Good.ID)
                        .Select(i =>
                        {
                            var a = i.FirstOrDefault();
                            var r = new CRptRefControl(rd, a) { Qty = i.Sum(ii => ii.Qty) };
                            // TryGetValue leaves z at 0 when no key matches. TotalQty takes the
                            // inventory document total and falls back to the request total only
                            // when that is 0. In the example, inventory documents totalling 4 give
                            // TotalQty 4. With none but a request for 5, TotalQty is 5. An
                            // inventory total that nets to exactly 0 also falls back.
                            rInvDocGoodQtyByRefGood.TryGetValue(new { RefDocID = rd.ID, GoodID = a.Good.ID }, out var z);
                            r.TotalQty = z;
                            if (r.TotalQty == 0)
                            {
                                rInvReqGoodQtyByRefGood.TryGetValue(new { RefDocID = rd.ID, GoodID = a.Good.ID }, out z);
                                r.TotalQty = z;
                            }

                            return r;
                        })
                        .OrderBy(i => i.Good.Code.ToString()));
                }

                if (xGoodListReport)
                {
                    // Good list: rows from all reference documents collapse to one per good. The
                    // first row of each group is reused and overwritten with the summed Qty and
                    // TotalQty, so its other fields come from that first document.
                    value2 = value2.GroupBy(i => i.Good.ID)
                        .Select(i =>
                        {
                            var a = i.FirstOrDefault();
                            a.Qty = i.Sum(ii => ii.Qty);
                            a.TotalQty = i.Sum(ii => ii.TotalQty);
                            return a;
                        })
                        .OrderBy(i => i.Good.Code.ToString())
                        .ToList();
                }

                if (xAllOpenReport && !xAllOpenByRef)
                {
                    // All-open by SubSb merges rows per SubSb and good, with 0 standing for
                    // documents without a SubSb. It keeps only rows whose RemainQty is farther
                    // than CKernelMgr.Epsilon from zero, ordered by SubSb code and then good code.
                    value2 = value2.GroupBy(i => new { SubSbID = i.RefDoc.SubSb?.ID ?? 0, GoodID = i.Good.ID })
                        .Select(i =>
                        {
                            var a = i.FirstOrDefault();
                            a.Qty = i.Sum(ii => ii.Qty);
                            a.TotalQty = i.Sum(ii => ii.TotalQty);
                            return a;
                        })
                        .Where(i => Math.Abs(i.RemainQty) > CKernelMgr.Epsilon)
                        .OrderBy(i => i.SubSbCode.ToString())
                        .ThenBy(i => i.Good.Code.ToString())
                        .ToList();
                }

                // All-open by reference document keeps the per-document rows and applies only the
                // same Epsilon filter. With two bools, & gives the same result as &&.
                if (xAllOpenReport & xAllOpenByRef)
                {
                    value2 = value2.Where(i => Math.Abs(i.RemainQty) > CKernelMgr.Epsilon).ToList();
                }

                rReport.AddColumn(EReportCellType.MemoWYS, string.Empty, "رديف".Translate(), 9, false, "LineNumber");
                // The good code column width scales with GoodFactory.CodeMaxLen at 2.5 per
                // character, so 10 gives 25.
                rReport.AddColumn(EReportCellType.MemoWYS, string.Empty, "شماره كالا".Translate(), 2.5 * GoodFactory.CodeMaxLen, false, "Good.Code");
                rReport.AddColumn(EReportCellType.Normal, string.Empty, "شرح كالا".Translate(), 20, true, "Good.Name");
                rReport.AddColumn(EReportCellType.Normal, string.Empty, "واحد".Translate(), 17, false, "Unit.Name");
                rReport.AddColumn(EReportCellType.Money, string.Empty, "مقدار مرجع".Translate(), 20, false, "Qty", ContentAlignment.TopRight, true);
                rReport.AddColumn(EReportCellType.Money, string.Empty, "جمع رويداد".Translate(), 20, false, "TotalQty", ContentAlignment.TopRight, true);
                rReport.AddColumn(EReportCellType.Money, string.Empty, "مانده".Translate(), 20, false, "RemainQty", ContentAlignment.TopRight, true);
            }

            // When no rows are left, for example after the Epsilon filters removed every row, null
            // is returned as in the no-reference case.
            if (value2.Count > 0)
            {
                rReport.DataSource = value2;
                return rReport;
            }

            return null;
            }
            finally
            {
                // The session is closed only after every lazy property used above has been read, such
                // as Items, Good and SubSb. It is also closed if an exception is thrown earlier, or on
                // the early return when no reference document is found.
                zRefSession.Close();
            }
        }
    }

}
