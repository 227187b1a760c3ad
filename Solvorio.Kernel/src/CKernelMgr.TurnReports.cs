/*
 * Builds the data and layouts for three account-turnover reports and for printing accounting
 * documents. RptAccountTurnDurationsData produces one remainder column per date range as a single
 * grouped query, and RptAccountTurnDurations turns those columns into report columns by index.
 * PrintDocument chooses how documents are matched from the UseGenNo setting and passes the
 * resulting condition to RptGenLdDetail. RptAccountTurningDetail lays out a report over rows it
 * fetches or is given. RptAccountTurningBriefData runs a period query and an optional
 * prior-remainder query, then merges them by group codes in memory.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.Resource;
using Solvorio.Report;
using NHibernate;
using NHibernate.Cfg;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        public async Task<Tuple<IList<string>, IList<ViewModel>>> RptAccountTurnDurationsData(
            int xStartGenNo, int xEndGenNo, string xStartDocDate, string xEndDocDate, int xDocStatus,
            string xDocKindCnd, string xCnd, EAccountType xGroupBy1, EAccountType xGroupBy2, EDateDuration xDuration,
            bool xShowOldRemain, bool xRemPreDuration, bool xNonZeroRemain, bool xDurationNonZeroRemain)
        {
            // When xShowOldRemain is set, the start date is left out of the base condition so rows
            // dated before the period can still reach the leading remainder column. The
            // document-kind filter falls back to the access manager's condition when xDocKindCnd
            // formats to empty.
            string tmpcnd = Condition.Merge(
                    xCnd,
                    Condition.Make("{0}.ItemDate", xShowOldRemain ? null : xStartDocDate, xEndDocDate),
                    Condition.MakeBitMask<EDocStatus>("gd.DocStatus", xDocStatus),
                    CGenLdItem.GetUserCondition("{0}"),
                    CalrenorOther.IfEmpty(CalrenorOther.Format(xDocKindCnd, "gd.DocKind"), AccessMgr.Instance().GetDocKindCondition("gd.DocKind"))
                );

            List<Tuple<string, string>> dateRanges = CalrenorDateTime.Range(xStartDocDate, xEndDocDate, xDuration);

            // No ranges means no columns can be built, so the caller gets null rather than an
            // empty tuple.
            if (dateRanges?.Any() != true) return null;

            IList<string> colTitle = dateRanges.Select(x => x.Item2).ToList();
            // The extra leading column has an empty start and ends at the first range's start.
            // When no start document number is given, it ends one day earlier so the first
            // period's first day is not counted twice.
            if (xShowOldRemain)
            {
                colTitle.Insert(0, "مانده قبل".Translate());
                dateRanges.Insert(0, Tuple.Create("", xStartGenNo > 0 ? dateRanges[0].Item1 : CalrenorDateTime.AddDay(dateRanges[0].Item1, -1)));
            }

            var values = dateRanges.Select((val, Index) =>
            {
                // With xRemPreDuration, each column sums only its own range. Otherwise the lower
                // date bound is empty, so each column sums everything up to its range end that the
                // base condition admits, giving a running remainder.
                var ltmpcnd = Condition.Make("{0}.ItemDate", xRemPreDuration ? val.Item1 : "", val.Item2);
                // With xStartGenNo 100 and an opening column, Rem0 takes GenNo < 100. The first
                // real period column, Rem1 (or Rem0 when there is no opening column), takes GenNo
                // >= 100.
                if (xStartGenNo > 0 & xShowOldRemain && Index == 0)
                {
                    ltmpcnd = Condition.Merge(ltmpcnd,
                        Condition.MakeNumericLessThan("gd.GenNo", xStartGenNo), true);
                }
                else if (
                    (xStartGenNo > 0) && (xShowOldRemain && Index == 1 || Index == 0))
                {
                    ltmpcnd = Condition.Merge(ltmpcnd,
                        Condition.MakeNumericGreaterThanOrEqual("gd.GenNo", xStartGenNo), true);
                }
                // Only the last column gets the upper document bound. For example, xEndGenNo 250
                // becomes GenNo < 251.
                if (xEndGenNo > 0 && Index == dateRanges.Count - 1)
                {
                    ltmpcnd = Condition.Merge(ltmpcnd,
                        Condition.MakeNumericLessThan("gd.GenNo", xEndGenNo + 1), true);
                }

                // The doubled braces leave a literal {0} placeholder, the same one used in Join
                // and in the conditions, for the item alias. The column index in RemN is what
                // RptAccountTurnDurations later binds each title to.
                return $"sum(case when {ltmpcnd} then {{0}}.Debit-{{0}}.Credit else 0 end) as Rem{Index}";
            }).ToList();
            // The G1/G2 code and name aliases are the field names the report's group and columns
            // read.
            values.Add($"{xGroupBy1}.Code as G1Code, {xGroupBy1}.Name as G1Name, {xGroupBy2}.Code as G2Code, {xGroupBy2}.Name as G2Name");
            var Select = CalrenorString.ConcatNonEmpty(", ", values);
            // The group-by and order-by clauses are appended after the where text inside
            // Condition, because QueryParam is given no separate fields for them here.
            var order = $" order by LTRIM({xGroupBy1}.Code), LTRIM({xGroupBy2}.Code)";

            IList<ViewModel> retVal = await CPersistable.GetListAsync<ViewModel, CGenLdItem>(new QueryParam
            {
                Select = Select ?? "",
                Join = @"join {0}.GenericDoc as gd
                    left join {0}.Account as Account
                    left join {0}.SubSb as SubSb
                    left join {0}.Place as Place
                    left join {0}.Center as Center 
                    left join {0}.Project as Project",
                Condition = string.Format("{0} group by {1}.Code, {2}.Name, {3}.Code, {4}.Name {5}",
                tmpcnd, xGroupBy1, xGroupBy1, xGroupBy2, xGroupBy2, order)
            });

            // RemSum is computed before the key is added, so it sums only the RemN values. Those
            // values must box as double, or the cast throws.
            if (xRemPreDuration)
            {
                foreach (var l in retVal)
                {
                    l["RemSum"] = l.Sum(x => x.Key.StartsWith("Rem") ? (double)x.Value : 0.0);
                }
            }

            if (xNonZeroRemain)
            {
                // colTitle counts the opening column too. With an opening column and three
                // periods, the final column is Rem3.
                string finlRemCol = xRemPreDuration ? "RemSum" : $"Rem{colTitle.Count - 1}";
                if (retVal.Any(x => (double)x[finlRemCol] == 0))
                {
                    retVal = retVal.Where(x => (double)x[finlRemCol] != 0).ToList();
                }
            }

            // This keeps a row when any single column, the opening one included, is non-zero, even
            // if its final remainder is zero.
            if (xDurationNonZeroRemain)
            {
                var cols = Enumerable.Range(0, colTitle.Count).Select(x => $"Rem{x}").ToList();
                retVal = retVal.Where(x => cols.Any(c => (double)x[c] != 0)).ToList();
            }
            // Item1 holds the column titles and Item2 the rows. Title i matches field Rem{i}.
            return Tuple.Create(colTitle, retVal);
        }

        public async Task<CReport2> RptAccountTurnDurations(
            int xStartGenNo, int xEndGenNo, string xStartDocDate, string xEndDocDate, int xDocStatus,
            string xDocKindCnd, string xCnd, EAccountType xGroupBy1, EAccountType xGroupBy2, EDateDuration xDuration,
            bool xShowOldRemain, bool xRemPreDuration, bool xNonZeroRemain, bool xDurationNonZeroRemain,
            string xCndTitle, string xGroupByTitle1, string xGroupByTitle2, Tuple<IList<string>, IList<ViewModel>> xData = null)
        {

            // A caller that already holds the data can pass it in xData to skip the query. Its
            // titles and Rem fields must still line up by index.
            Tuple<IList<string>, IList<ViewModel>> dtItems = xData ?? await RptAccountTurnDurationsData(
                    xStartGenNo, xEndGenNo, xStartDocDate, xEndDocDate, xDocStatus,
                    xDocKindCnd, xCnd, xGroupBy1, xGroupBy2, xDuration,
                    xShowOldRemain, xRemPreDuration, xNonZeroRemain, xDurationNonZeroRemain);

            // An empty result yields no report, which matches the null returned by the data
            // method.
            if (dtItems?.Item2 == null || dtItems.Item2.Count == 0) return null;

            string title = "تجزيه سني {0}".Translate(CalrenorOther.GetEnumDescription(xDuration));
            string subTitle = "از تاريخ ".Translate() + xStartDocDate + " تا ".Translate() + xEndDocDate;
            string subTitle2 = "";

            // Document numbers are shown only when set. A zero start or end is omitted from the
            // subtitle.
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                subTitle += (xStartGenNo > 0 ? " از سند ".Translate() + xStartGenNo.ToString() : "") + (xEndGenNo > 0 ? " تا سند ".Translate() + xEndGenNo.ToString() : "");
            }

            if (xDocStatus > 0)
                subTitle2 = " وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);


            subTitle2 += xCndTitle;

            var reportMgr = new CReport2("RptBooks");
            reportMgr.SetHeaderFont();
            reportMgr.SetBodyFont();

            reportMgr.ReportTitle = title;

            // Rows are grouped by the first grouping. The second grouping's code and name become
            // the row's columns.
            reportMgr.AddGroup("G1Code", "G1Name", true, true);

            reportMgr.AddText("pageHeader", EReportCellType.Data, subTitle, 0, 1, reportMgr.PageWidth);
            if (!CalrenorOther.Empty(subTitle2))
                reportMgr.AddText("pageHeader", EReportCellType.Data, subTitle2, 0, 2, reportMgr.PageWidth);


            reportMgr.AddColumn(EReportCellType.Group, "", "رديف".Translate(), 8, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.Count);

            reportMgr.AddColumn(EReportCellType.Group, "", "كد".Translate() + xGroupByTitle2, 16, false, "G2Code", ContentAlignment.TopRight, false, false, EAggType.Count);

            reportMgr.AddColumn(EReportCellType.Data, "", "شرح ".Translate() + xGroupByTitle2, 50, true, "G2Name", ContentAlignment.TopRight, false, false, EAggType.Count);


            // Each title is paired with its position so that the column binds to Rem0, Rem1, and
            // so on, in the same order the query produced them.
            foreach (var res in dtItems.Item1.Select((colTitle, Index) => new[] { colTitle, Index.ToString() }))
            {
                reportMgr.AddColumn(EReportCellType.Number, "", res[0], 27, false, "Rem" + res[1], ContentAlignment.TopRight, true, true, EAggType.Count);
            }

            // A sum column is added only with more than one title. RemSum exists only when
            // xRemPreDuration built it.
            if (xRemPreDuration && dtItems.Item1.Count() > 1)
            {
                reportMgr.AddColumn(EReportCellType.Number, "", "جمع".Translate(), 27, false, "RemSum", ContentAlignment.TopRight, true, true, EAggType.Count);
            }

            reportMgr.DataSource = dtItems.Item2;
            // Orientation is chosen after all columns are added, since the number of period
            // columns varies.
            reportMgr.SetPageOrientationByColumnsSize();
            return reportMgr;
        }

        public CReport2 PrintDocument(IList<IDocumentSummury> docs)
        {
            CReport2 report = null;
            if (docs == null || !docs.Any())
                return null;

            // UseGenNo decides how a document is identified. 0 uses the ledger ID, 1 and 3 use
            // GenNo, 2 uses GenNo, and 4 and 5 use GenLdRefNo. Every choice except 0 also requires
            // the item date and document kind.
            var UseGenNo = Instance().UseGenNo;
            string cnd = null;
            if (UseGenNo == 0)
            {
                // Cast throws InvalidCastException on enumeration if an element is not a
                // CGenLdSummary. The other branches likewise expect CGenDocSummary.
                cnd = Condition.MakeInNumeric("genLdItem.GenLd.ID", docs.Cast<CGenLdSummary>().Select(x => x.GenLdID));
            }
            else if (UseGenNo == 1 || UseGenNo == 3)
            {
                // Each document becomes its own parenthesised group, and the groups are joined
                // with or, so several documents print in one report.
                cnd = string.Join(" or ", docs.Cast<CGenDocSummary>().Select(g => "(" + Condition.Merge($"genLdItem.GenericDoc.GenNo = {g.GenNo}",
                        Condition.Make("genLdItem.ItemDate", g.Date),
                        Condition.MakeDocKind("genLdItem.GenericDoc.DocKind", (int)g.DocKind)) + ")"));
            }

            else if (UseGenNo == 2 || UseGenNo == 4 || UseGenNo == 5)
            {
                cnd = string.Join(" or ", docs.Cast<CGenDocSummary>().Select(g => "(" + Condition.Merge((UseGenNo == 4 || UseGenNo == 5) ?
                        $"genLdItem.GenericDoc.GenLdRefNo = {g.GenLdRefNo}" : $"genLdItem.GenericDoc.GenNo = {g.GenNo}",
                        Condition.Make("genLdItem.ItemDate", g.Date),
                        Condition.MakeDocKind("genLdItem.GenericDoc.DocKind", (int)g.DocKind)) + ")"));
            }
            // A UseGenNo value outside 0–5 leaves cnd null, and the method returns null without
            // building a report.
            if (cnd != null)
                report = RptGenLdDetail("چاپ سند حسابداري".Translate(), cnd, null, true, false, false);

            return report;
        }

        public CReport2 PrintDocument(CGenLdItem genLdItem)
        {
            CReport2 report = null;
            if (genLdItem == null)
                return report;

            var UseGenNo = Instance().UseGenNo;
            string cnd = null;
            // This overload matches the single item's own document. Under 1 and 3 it matches by
            // the generic document ID instead of number, date and kind.
            if (UseGenNo == 0)
            {
                if (genLdItem != null)
                    cnd = "genLdItem.GenLd.ID = " + genLdItem.GenLd.ID.ToString();
            }
            else if (UseGenNo == 1 || UseGenNo == 3)
                cnd = "genLdItem.GenericDoc.ID = " + genLdItem.GenericDoc.ID.ToString();
            else
            if (UseGenNo == 2 || UseGenNo == 4 || UseGenNo == 5)
            {
                cnd = Condition.Merge((UseGenNo == 4 || UseGenNo == 5) ?
                        "genLdItem.GenericDoc.GenLdRefNo = " + genLdItem.GenericDoc.GenLdRefNo.ToString() :
                        "genLdItem.GenericDoc.GenNo = " + genLdItem.GenericDoc.GenNo.ToString(),
                        Condition.Make("genLdItem.ItemDate", genLdItem.ItemDate),
                        Condition.MakeDocKind("genLdItem.GenericDoc.DocKind", (int)genLdItem.GenericDoc.DocKind));
            }
            if (cnd != null)
                report = RptGenLdDetail("چاپ سند حسابداري".Translate(), cnd, null, true, false, false);

            return report;
        }

        public CReport2 RptAccountTurningDetail(int xStartGenNo, int xEndGenNo, string xStartDocDate,
            string xEndDocDate, int xDocStatus, string xDocKindCnd, string xAccountCnd, string xSubSbCnd,
            string xCenterCnd, string xPlaceCnd, string xProjectCnd, string xAccountsCndTitle, string xDisplay,
            string xDisplayTitle, string xGroupBy1, string xGroupBy2, string xOrderBy, bool xShowOldRemain, string xtraCnd = "",
            IList<CTurningItem> xData = null, bool xShortAmount = false)
        {

            // Rows are fetched only when the caller did not supply them.
            if (xData == null)
            {
                xData = RptAccountTurningDetailData(xStartGenNo, xEndGenNo, xStartDocDate,
                xEndDocDate, xDocStatus, xDocKindCnd, xAccountCnd, xSubSbCnd, xCenterCnd,
                xPlaceCnd, xProjectCnd, xDisplay, xGroupBy1, xGroupBy2, xOrderBy, xShowOldRemain, xtraCnd);
            }

            if (xData == null || xData.Count == 0)
                return null;

            // This changes the Debit, Credit and Remain fields of the supplied items themselves.
            // Math.Round defaults to banker's rounding, so 2,499,999 becomes 2 and 2,500,000 (2.5)
            // also becomes 2.
            if (xShortAmount)
            {
                foreach (var x in xData)
                {
                    x.Debit = Math.Round(x.Debit / 1000000);
                    x.Credit = Math.Round(x.Credit / 1000000);
                    x.Remain = Math.Round(x.Remain / 1000000);
                }
            }

            string title = "گردش حساب  {0}".Translate(xShortAmount ? "مبالغ به ميليون ريال".Translate() : "");
            string subTitle = "از تاريخ ".Translate() + xStartDocDate + " تا ".Translate() + xEndDocDate;
            string subTitle2 = "";
            // Here UseGenNo only chooses between the GenNo and GenLdNo field for the document
            // column.
            var UseGenNo = Instance().UseGenNo > 0;
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                subTitle += (xStartGenNo > 0 ? " از سند ".Translate() + xStartGenNo.ToString() : "") + (xEndGenNo > 0 ? " تا سند ".Translate() + xEndGenNo.ToString() : "");
            }

            if (xDocStatus > 0)
                subTitle2 = " وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);


            subTitle2 += xAccountsCndTitle;

            var reportMgr = new CReport2("RptBooks");
            reportMgr.ReportTitle = title;


            // The report has two grouping levels, fed by the GroupID/GroupTitle fields of each
            // item.
            reportMgr.AddGroup("GroupID1", "GroupTitle1", true, true);
            reportMgr.AddGroup("GroupID2", "GroupTitle2", true, true);


            reportMgr.PagingGroupIndex = 0;


            reportMgr.AddText("pageHeader", EReportCellType.Data, subTitle, 0, 1, reportMgr.PageWidth);
            if (!CalrenorOther.Empty(subTitle2))
                reportMgr.AddText("pageHeader", EReportCellType.Data, subTitle2, 0, 2, reportMgr.PageWidth);


            if (Instance().PrintGenLdNo)
            {
                reportMgr.AddColumn(EReportCellType.Group, "", "سند".Translate(), 12, false, UseGenNo ? "GenNo" : "GenLdNo", ContentAlignment.TopRight, false, false, EAggType.Count);
            }
            reportMgr.AddColumn(EReportCellType.Group, "", "رويداد".Translate(), 12, false, "DocNo", ContentAlignment.TopRight, false, false, EAggType.Count);

            reportMgr.AddColumn(EReportCellType.Data, "", "نوع رويداد".Translate(), 15, false, "DocTypeTitle", ContentAlignment.TopRight, false, false, EAggType.Count);

            reportMgr.AddColumn(EReportCellType.Data, "", "تاريخ".Translate(), 18, false, "Date", ContentAlignment.TopRight, false, false, EAggType.Count);


            // The width of the three amount columns depends on whether a display column is added.
            // Without it, the amounts get 27 and a smaller body font. With it, the extra column
            // takes 45 and the page turns landscape, so the amounts get 30.
            int w;
            if (CalrenorOther.Empty(xDisplay))
            {
                reportMgr.SetHeaderFont();
                reportMgr.SetBodyFont(FontSize.Small);
                w = 27;
            }
            else
            {
                reportMgr.AddColumn(EReportCellType.Data, "", xDisplayTitle, 45, false, "GenAccountTitle", ContentAlignment.TopRight, false, false, EAggType.Count);
                reportMgr.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
                w = 30;
            }

            reportMgr.AddColumn(EReportCellType.Data, "", "شرح".Translate(), 47, true, "Dsc", ContentAlignment.TopRight, false, false, EAggType.Count);
            if (Instance().UseDocRefNo)
                reportMgr.AddColumn(EReportCellType.Data, "", "عطف".Translate(), 12, false, "DocRefNo", ContentAlignment.TopRight, false, false, EAggType.Count);

            // AddColumn returns the new column's index, and it is stored as the debit, credit and
            // remainder column indexes of the report. Debit and credit carry the true/true flags
            // that the remainder column does not.
            reportMgr.IncRemainColumnIndex = reportMgr.AddColumn(EReportCellType.Number, "", "بدهكار".Translate(), w, false,
                "Debit", ContentAlignment.TopRight, true, true, EAggType.Count);
            reportMgr.DecRemainColumnIndex = reportMgr.AddColumn(EReportCellType.Number, "", "بستانكار".Translate(), w, false,
                "Credit", ContentAlignment.TopRight, true, true, EAggType.Count);
            reportMgr.RemainColumnIndex = reportMgr.AddColumn(EReportCellType.Number, "", "مانده".Translate(), w, false,
                "Remain", ContentAlignment.TopRight, false, false, EAggType.Count);


            reportMgr.DataSource = xData;

            return reportMgr;
        }

        public IList<CBriefTurnItem> RptAccountTurningBriefData(int xStartGenNo, int xEndGenNo, string xStartDocDate,
            string xEndDocDate, int xDocStatus, string xDocKindCnd, string xAccountCnd, string xSubSbCnd,
            string xCenterCnd, string xPlaceCnd, string xProjectCnd, string xGroupBy1, string xGroupByTitle1,
            string xGroupBy2, string xGroupByTitle2, bool xNonZeroRemain, bool xShowOldRemain, string xtraCnd = "", bool xMatrix = false)

        {

            // This filter applies to both queries. The document-kind part falls back to the access
            // manager's condition when xDocKindCnd is empty.
            string selectCnd = Condition.Merge(
                Condition.MakeBitMask<EDocStatus>("g.GenericDoc.DocStatus", xDocStatus),
                CalrenorOther.Format(xAccountCnd, "g.Account"),
                CalrenorOther.Format(xSubSbCnd, "g.SubSb"),
                CalrenorOther.Format(xPlaceCnd, "g.Place"),
                CalrenorOther.Format(xCenterCnd, "g.Center"),
                CalrenorOther.Format(xProjectCnd, "g.Project"),
                xtraCnd,
                CGenLdItem.GetUserCondition("g"),
                CalrenorOther.IfEmpty(CalrenorOther.Format(xDocKindCnd, "g.GenericDoc.DocKind"),
                AccessMgr.Instance().GetDocKindCondition("g.GenericDoc.DocKind")));

            string itemDateCondition = Condition.Make("g.ItemDate", xStartDocDate, xEndDocDate);
            string remainCondition;
            // With document numbers, the period takes the date range and GenNo within start..end,
            // and the prior remainder takes the same date range with GenNo below start. Without
            // them, the prior remainder is every item dated before xStartDocDate.
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                remainCondition =
                Condition.Merge(itemDateCondition,
                    Condition.MakeNumericLessThan("g.GenericDoc.GenNo", xStartGenNo), true);

                itemDateCondition = Condition.Merge(itemDateCondition,
                    Condition.MakeNumeric("g.GenericDoc.GenNo", xStartGenNo, xEndGenNo), true);
            }
            else
            {

                remainCondition = Condition.MakeLessThan("g.ItemDate", xStartDocDate);
            }

            remainCondition = Condition.Merge(remainCondition, selectCnd, true);
            remainCondition = CalrenorOther.Empty(remainCondition) ? "" : " where " + remainCondition;

            itemDateCondition = Condition.Merge(itemDateCondition, selectCnd, true);
            itemDateCondition = CalrenorOther.Empty(itemDateCondition) ? "" : " where " + itemDateCondition;

            var group = xGroupBy1 + ".Code, " + xGroupBy1 + ".Name, " + xGroupBy2 + ".Code, " + xGroupBy2 + ".Name";
            var order = "LTRIM(" + xGroupBy1 + ".Code), LTRIM(" + xGroupBy2 + ".Code)";
            // The select order fixes the array indexes read below. They are debit sum, credit sum,
            // group-1 code, group-1 name, group-2 code and group-2 name.
            var param = new QueryParam
            {
                From = "CGenLdItem g",
                Select = "sum(g.Debit), sum(g.Credit), " + group,
                Join = @"left join g.Account as Account
                left join g.SubSb as SubSb
                left join g.Place as Place
                left join g.Center as Center
                left join g.Project as Project ",
                Condition = itemDateCondition + " group by " + group + " order by " + order
            };

            var retVal1 = CPersistable.GetList<object[]>(param);
            param.Condition = remainCondition + " group by " + group + " order by " + order;
            // The prior-remainder query runs only when xShowOldRemain is set. Otherwise the empty
            // list leaves every OldRemain at its default.
            var retVal2 = xShowOldRemain ? CPersistable.GetList<object[]>(param) : new List<object[]>();

            var retVal = new List<CBriefTurnItem>();
            foreach (var rec1 in retVal1)
            {
                var rec = new CBriefTurnItem
                {
                    Debit = CalrenorOther.GetDoubleArrayValue(rec1, 0),
                    Credit = CalrenorOther.GetDoubleArrayValue(rec1, 1),
                    AccountCode1 = CalrenorOther.GetLongArrayValue(rec1, 2),
                    AccountName1 = (xMatrix ? "" : xGroupByTitle1 + " : " + CalrenorOther.GetLongArrayValue(rec1, 2).ToString().Trim() + " - ") + CalrenorOther.GetStringArrayValue(rec1, 3),
                    AccountCode2 = CalrenorOther.GetLongArrayValue(rec1, 4),
                    AccountName2 = CalrenorOther.GetStringArrayValue(rec1, 5),
                };

                // A matched prior row is removed so that, after this loop, retVal2 holds only
                // groups that have a prior balance but no movement in the period.
                for (int i = 0; i < retVal2.Count; i++)
                {
                    var rec2 = retVal2[i];
                    long accountCode1 = CalrenorOther.GetLongArrayValue(rec2, 2);
                    long accountCode2 = CalrenorOther.GetLongArrayValue(rec2, 4);
                    if (rec.AccountCode1 == accountCode1 && rec.AccountCode2 == accountCode2)
                    {
                        rec.OldRemain = CalrenorOther.GetDoubleArrayValue(rec2, 0) - CalrenorOther.GetDoubleArrayValue(rec2, 1);
                        retVal2.RemoveAt(i);
                        break;
                    }
                }

                // For example, a prior remainder of 500 with a period debit of 200 and a credit of
                // 300 gives 400. With xNonZeroRemain, only rows whose total is not zero are kept.
                rec.Remain = rec.OldRemain + rec.Debit - rec.Credit;
                if (!xNonZeroRemain || rec.Remain != 0)
                    retVal.Add(rec);
            }

            // Leftover prior rows become rows whose remainder is their old balance. Rows whose
            // debit and credit sums are both zero are skipped.
            foreach (var rec2 in retVal2)
            {
                long accountCode1 = CalrenorOther.GetLongArrayValue(rec2, 2);
                long accountCode2 = CalrenorOther.GetLongArrayValue(rec2, 4);
                double debit = CalrenorOther.GetDoubleArrayValue(rec2, 0);
                double credit = CalrenorOther.GetDoubleArrayValue(rec2, 1);

                if (debit != 0 || credit != 0)
                {
                    CBriefTurnItem accRecord = new CBriefTurnItem
                    {
                        AccountCode1 = accountCode1,
                        AccountName1 = (xMatrix ? "" : xGroupByTitle1 + " : " + accountCode1.ToString().Trim() + " - ") + CalrenorOther.GetStringArrayValue(rec2, 3),
                        AccountCode2 = accountCode2,
                        AccountName2 = CalrenorOther.GetStringArrayValue(rec2, 5),
                        OldRemain = debit - credit,
                        Remain = debit - credit
                    };

                    if (!xNonZeroRemain || accRecord.Remain != 0)
                    {
                        // This finds the first row whose first code, compared as trimmed text, is
                        // greater, or whose first code is equal and second code greater, and
                        // inserts before it. Otherwise the row is appended. Because this compares
                        // text, code 100 sorts before 20, and a new 20 goes before an existing 30.
                        var insertPoint = -1;
                        for (var i = 0; i < retVal.Count; i++)
                        {
                            var rec = retVal[i];
                            var comp1 = rec.AccountCode1.ToString().Trim().CompareTo(accRecord.AccountCode1.ToString().Trim());
                            var comp2 = rec.AccountCode2.ToString().Trim().CompareTo(accRecord.AccountCode2.ToString().Trim());
                            
                            if ((comp1 == 0 && comp2 > 0) || comp1 > 0)
                            {
                                insertPoint = i;
                                break;
                            }
                        }
                        insertPoint = insertPoint == -1 ? retVal.Count : insertPoint;
                        retVal.Insert(insertPoint, accRecord);
                    }
                }
            }

            return retVal;
        }
    }
}
