/*
 * Builds a receipts-and-payments report per subject. Its amount columns are either consecutive
 * date periods or sub-account codes, chosen by the runtime type of xColumnGrouping. A local query
 * builder runs once for receipt subject items and once for payment subject items, and the two
 * object[] result sets are then folded into ViewModel rows. The rows come in a fixed order:
 * opening balance, one row per receipt subject, receipt total, available, one row per payment
 * subject, payment total, surplus and remaining. Optional scaling to millions and the report
 * layout come last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;

using NHibernate;
using NHibernate.Criterion;
using NHibernate.Type;
using NHibernate.SqlCommand;
using NHibernate.Transform;

using Solvorio.Resource;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Treasury;
using Solvorio.AccessControl;
using Solvorio.Messenger;
using System.Data.Common;
using DateTime = System.DateTime;
using Solvorio.Report;

namespace Solvorio.Treasury
{
    //*CTreasuryMgr{
    public partial class CTreasuryMgr
    {
        //RptRcvPaySbjTurnDurations{
        public CReport2 RptRcvPaySbjTurnDurations(string xConditionText, string xFromDate, string xToDate, string xRcvPayCnd, bool xIsTahator, bool xIsSbj, string xRcvDocCnd, string xPayDocCnd, string xRcvSbjCnd, string xPaySbjCnd, object xColumnGrouping, bool xShortAmount = false)
        {
            // Only the cast that matches the boxed enum's type gives a value, and the other stays
            // null. A non-null subAcc selects sub-account columns. Anything else, including null,
            // takes the date-period path, with dtDur passed to Range.
            EDateDuration? dtDur = xColumnGrouping as EDateDuration?;
            EAccountType? subAcc = xColumnGrouping as EAccountType?;

            // For date periods this list is filled inside MakeQueryParam, and each of the two
            // calls rebuilds it from the same range. For sub-accounts it is filled after the
            // queries. Its Value strings Col0, Col1, ... are the ViewModel keys of the amount
            // columns.
            List<TextValue> rptCols = new List<TextValue>();
            // When true, amounts are grouped under root parent subjects matched by path prefix
            // instead of under each item's own subject.
            var sbjGroupByParent = false;



            // Both sides produce the same column layout, so the later index-based reads (x[2],
            // x[colIndex + 3], x[4], x[5]) work on either result set.
            QueryParam MakeQueryParam(bool forRcv)
            {
                var docClass = forRcv ? "CRcv" : "CPay";
                var docCnd = forRcv ? xRcvDocCnd : xPayDocCnd;
                // Only documents up to xToDate are read, and earlier ones feed the opening
                // amounts. The document-condition branch limits rows to this side's class and to
                // generic docs that docCnd matches.
                var condition = Condition.Merge(Condition.MakeLessThanOrEqual("g.DocDate", xToDate),
                           xRcvPayCnd.Format("g"),
                           (forRcv ? xRcvSbjCnd : xPaySbjCnd).Format("sbj"),
                           CalrenorOther.Empty(docCnd) ? null :
                               Condition.Merge("rp.class=" + docClass, Condition.Exists<CRcvPayDoc>("{0}.GenericDoc.ID", docCnd, "g", ""), withAnd: true),
                           xIsSbj && !xIsTahator ? "rp.class=" + docClass : null,
                           sbjGroupByParent ? "prntSbj.Parent is null and sbj.Sbj.Path like prntSbj.Path+'%'" : null
                           );
                var fromClause = forRcv ? (sbjGroupByParent ? "CRcvSbjItem sbj, CRcvSbj prntSbj" : "CRcvSbjItem sbj" ) : (sbjGroupByParent ? "CPaySbjItem sbj, CPaySbj prntSbj" : "CPaySbjItem sbj");
                var sbjPrefix = sbjGroupByParent ? "prntSbj" : "sbj.Sbj";
                List<string> selectCols = new List<string> { sbjPrefix + ".ID", sbjPrefix + ".Name" };
                if (subAcc != null)
                {
                    // xFromDate is inlined into the query text, so single quotes are doubled
                    // before it is compared with g.DocDate.
                    var fromDateLiteral = (xFromDate ?? "").Replace("'", "''");
                    selectCols.Add(string.Format("sbj.{0}.Code", subAcc));
                    selectCols.Add(string.Format("sbj.{0}.Name", subAcc));
                    // Row layout here is [0] ID, [1] name, [2] sub-account code, [3] sub-account
                    // name, [4] amount before xFromDate, and [5] amount from xFromDate on.
                    selectCols.Add("sum(case when g.DocDate < '" + fromDateLiteral + "' then sbj.Amount else 0 end) as oldAmt");
                    selectCols.Add("sum(case when g.DocDate >= '" + fromDateLiteral + "' then sbj.Amount else 0 end) as Amt");
                }
                else
                {
                    // With no periods there is nothing to report, so no query is built.
                    var durations = xFromDate.Range(xToDate, dtDur);
                    if (durations == null || !durations.Any())
                        return null;

                    rptCols = durations.Select((x, index) => new TextValue(x.Item2, string.Format("Col{0}", index)))
                        .ToList();
                    // A bucket from the empty start up to the day before the first period is put
                    // in front. Rows are then [0] ID, [1] name, [2] amount before the range, and
                    // [3+i] the amount of period i, which is why later reads use colIndex + 3.
                    durations.Insert(0, Tuple.Create("", durations[0].Item1.AddDay(-1)));
                    selectCols.AddRange(durations.Select(x => "sum(case when " + Condition.Make("g.DocDate", x.Item1, x.Item2) + " then sbj.Amount else 0 end)"));
                }

                QueryParam queryParam = new QueryParam()
                {
                    Select = string.Join(", ", selectCols),
                    From = fromClause,
                    Join = "join sbj.RcvPay rp join rp.GenericDoc g",
                    Condition = condition + " Group By " + string.Join(", ", selectCols.Take(subAcc != null ? 4 : 2)) + " order by " + string.Join(", ", selectCols.Take(subAcc != null ? 4 : 2))
                };

                return queryParam;
            }

            var rcvDt = CPersistable.GetList<object[], CRcvSbjItem>(MakeQueryParam(forRcv: true), false);
            var payDt = CPersistable.GetList<object[], CPaySbjItem>(MakeQueryParam(forRcv: false), false);
            // No report is produced when neither side has rows.
            if (rcvDt.Count == 0 && payDt.Count == 0)
                return null;
            // Distinct compares the anonymous objects by value, so a subject that appears in
            // several sub-account rows yields a single report row.
            var rcvSbjs = rcvDt.Select(x => new { ID = Convert.ToInt32(x.GetValue(0)), Name = Convert.ToString(x.GetValue(1)) }).Distinct().OrderBy(x => x.Name).ToList();
            var paySbjs = payDt.Select(x => new { ID = Convert.ToInt32(x.GetValue(0)), Name = Convert.ToString(x.GetValue(1)) }).Distinct().OrderBy(x => x.Name).ToList();
            var rptData = new List<ViewModel>();
            // Union drops duplicate code/name pairs. Receipt codes keep their row order, and
            // payment-only codes follow in code order. Report column i matches accCodes[i].
            var accCodes = subAcc != null ? rcvDt.Select(x => new { Code = Convert.ToInt64(x.GetValue(2)), Name = Convert.ToString(x.GetValue(3)) })
                               .Union(payDt.Select(x => new { Code = Convert.ToInt64(x.GetValue(2)), Name = Convert.ToString(x.GetValue(3)) }).Distinct().OrderBy(x => x.Code)).ToList() : null;
            if (subAcc != null)
            {
                // Each column header shows the sub-account name above its code.
                rptCols = accCodes.Select((x, index) => new TextValue(string.Format("{0}{1}{2}", x.Name, Environment.NewLine, x.Code), string.Format("Col{0}", index)))
                    .ToList();
            }


            // Summary rows are flagged Taged, and the subject column's TagedBackColor set below
            // applies to them.
            var oldRemainRow = new ViewModel { ["SbjName"] = "مانده قبل".Translate(), ["Taged"] = true };
            var rcvSumRow = new ViewModel { ["SbjName"] = "جمع دريافت".Translate(), ["Taged"] = true };
            var availableRow = new ViewModel { ["SbjName"] = "در اختيار".Translate(), ["Taged"] = true };
            var paySumRow = new ViewModel { ["SbjName"] = "جمع پرداخت".Translate(), ["Taged"] = true };
            var surplusRow = new ViewModel { ["SbjName"] = "مازاد و كسري دريافت".Translate(), ["Taged"] = true };
            var remainRow = new ViewModel { ["SbjName"] = "مانده".Translate(), ["Taged"] = true };
            // In the sub-account path, s1 accumulates the opening balance over all columns for the
            // ColSum cell.
            double s1 = 0;
            var key = "Colx";

            if (subAcc != null)
            {
                for (var i = 0; i < rptCols.Count; i++)
                {
                    key = rptCols[i].Value.ToString();
                    var subAccCodeName = accCodes[i];
                    // A sub-account's opening balance is receipts minus payments before xFromDate,
                    // summed over every subject.
                    var v1 = rcvDt.Where(x => Convert.ToInt64(x[2]) == subAccCodeName.Code).Sum(x => Convert.ToDouble(x[4]));
                    var v2 = payDt.Where(x => Convert.ToInt64(x[2]) == subAccCodeName.Code).Sum(x => Convert.ToDouble(x[4]));
                    var v3 = v1 - v2;
                    oldRemainRow[key] = v3;
                    availableRow[key] = v3;
                    rcvSumRow[key] = 0.0;
                    paySumRow[key] = 0.0;
                    surplusRow[key] = 0.0;
                    remainRow[key] = 0.0;
                    s1 += v3;
                }
            }
            else
            {
                // The date path carries a running balance. It starts at receipts minus payments
                // before the range, and each column's opening is the balance after all earlier
                // periods. Example: 100 in and 40 out before the range gives a Col0 opening of 60;
                // if Col0 has 30 in and 10 out, the Col1 opening is 80.
                var runningRemain = Convert.ToDouble(rcvDt.Sum(x => Convert.ToDouble(x[2])) - payDt.Sum(x => Convert.ToDouble(x[2])));
                for (int colIndex = 0; colIndex < rptCols.Count; colIndex++)
                {
                    key = rptCols[colIndex].Value.ToString();
                    var oldRcvAmount = rcvDt.Sum(x => Convert.ToDouble(x[colIndex + 3]));
                    var oldPayAmount = payDt.Sum(x => Convert.ToDouble(x[colIndex + 3]));
                    oldRemainRow[key] = runningRemain;
                    availableRow[key] = runningRemain;
                    runningRemain += oldRcvAmount - oldPayAmount;
                    rcvSumRow[key] = 0.0;
                    paySumRow[key] = 0.0;
                    surplusRow[key] = 0.0;
                    remainRow[key] = 0.0;
                }
            }
            key = "ColSum";
            // For dates the overall opening is the first period's opening. For sub-accounts it is
            // the sum of every column's opening.
            oldRemainRow[key] = subAcc != null ? s1 : oldRemainRow["Col0"];
            rptData.Add(oldRemainRow);

            rcvSumRow[key] = 0.0;
            // Available starts as the opening balance, and each receipt is added to it below.
            availableRow[key] = oldRemainRow[key];
            paySumRow[key] = 0.0;
            surplusRow[key] = 0.0;
            remainRow[key] = 0.0;

            foreach (var sbjIDName in rcvSbjs)
            {
                s1 = 0;
                var row = new ViewModel
                {
                    ["SbjName"] = sbjIDName.Name
                };
                for (int colIndex = 0; colIndex < rptCols.Count; colIndex++)
                {
                    key = rptCols[colIndex].Value.ToString();
                    double v1 = 0;
                    if (subAcc != null)
                    {
                        var subAccCode = accCodes[colIndex].Code;
                        v1 = Convert.ToDouble(rcvDt.FirstOrDefault(x => Convert.ToInt32(x[0]) == sbjIDName.ID && Convert.ToInt64(x[2]) == subAccCode)?[5]);
                    }
                    else
                        v1 = Convert.ToDouble(rcvDt.FirstOrDefault(x => Convert.ToInt32(x[0]) == sbjIDName.ID)?[colIndex + 3]);

                    row[key] = v1;
                    s1 += v1;
                    // Totals are updated before the s1 > 0 check, so a subject whose row is
                    // dropped still counts in the receipt total and available rows.
                    rcvSumRow[key] = Convert.ToDouble(rcvSumRow[key]) + v1;
                    availableRow[key] = Convert.ToDouble(availableRow[key]) + v1;
                }
                // Only subjects with a positive row total get a row and a ColSum cell.
                if (s1 > 0)
                {
                    key = "ColSum";
                    row[key] = s1;
                    rcvSumRow[key] = Convert.ToDouble(rcvSumRow[key]) + s1;
                    availableRow[key] = Convert.ToDouble(availableRow[key]) + s1;
                    rptData.Add(row);
                }
            }
            rptData.Add(rcvSumRow);
            rptData.Add(availableRow);

            // Payment rows mirror the receipt rows but feed only paySumRow, leaving available
            // unchanged.
            foreach (var sbjIDName in paySbjs)
            {
                s1 = 0;
                var row = new ViewModel
                {
                    ["SbjName"] = sbjIDName.Name
                };
                for (int colIndex = 0; colIndex < rptCols.Count; colIndex++)
                {
                    key = rptCols[colIndex].Value.ToString();
                    double v1 = 0;
                    if (subAcc != null)
                    {
                        var subAccCode = accCodes[colIndex].Code;
                        v1 = Convert.ToDouble(payDt.FirstOrDefault(x => Convert.ToInt32(x[0]) == sbjIDName.ID && Convert.ToInt64(x[2]) == subAccCode)?[5]);
                    }
                    else
                        v1 = Convert.ToDouble(payDt.FirstOrDefault(x => Convert.ToInt32(x[0]) == sbjIDName.ID)?[colIndex + 3]);

                    row[key] = v1;
                    s1 += v1;
                    paySumRow[key] = Convert.ToDouble(paySumRow[key]) + v1;
                }
                if (s1 > 0)
                {
                    key = "ColSum";
                    row[key] = s1;
                    paySumRow[key] = Convert.ToDouble(paySumRow[key]) + s1;
                    rptData.Add(row);
                }
            }
            rptData.Add(paySumRow);

            double s3 = 0;
            s1 = 0;
            // Union adds ColSum once to the per-column keys. Surplus is receipts minus payments,
            // and remaining is available minus payments.
            foreach (var colName in rptCols.Select(x => x.Value.ToString()).Union(new[] { "ColSum" }))
            {
                key = colName;
                var v3 = Convert.ToDouble(rcvSumRow[key]) - Convert.ToDouble(paySumRow[key]);
                surplusRow[key] = v3;
                s3 += v3;

                v3 = Convert.ToDouble(availableRow[key]) - Convert.ToDouble(paySumRow[key]);
                remainRow[key] = v3;
                s1 += v3;
            }
            rptData.Add(surplusRow);
            rptData.Add(remainRow);

            if (xShortAmount)
            {
                foreach (var col in rptCols.Select(x => x.Value.ToString()).Union(new[] { "ColSum" }))
                {
                    foreach (var rptRow in rptData)
                    {
                        // Every row, summary rows included, is divided by one million and rounded
                        // to whole units.
                        rptRow[col] = Math.Round(Convert.ToDouble(rptRow[col]) / 1000000);
                    }
                }
            }

            var rpt = new CReport2("RcvPayRpts");
            rpt.Alignment = EAlignment.Center;
            rpt.ReportTitle = "تجزيه سني موضوعات دريافت پرداخت {0}".Translate(xShortAmount ? "مبالغ به ميليون ريال".Translate() : "");
            var rowIndex = 0;
            // Each line of the condition text becomes a centered header label on its own row,
            // starting at row 1.
            foreach (var caption in xConditionText.Split('\n'))
                rpt.AddText("columnHeader", EReportCellType.Label, caption, 0, ++rowIndex, rpt.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter);
            rpt.SetHeaderFont();
            rpt.SetBodyFont();
            rpt.AddColumn(EReportCellType.Field, "", "رديف".Translate(), 10, false, "dataBand.LineNumber", ContentAlignment.TopRight);
            // This is the width reserved for the row-number column plus 30 per amount column, plus
            // one more when there is a sum column. For example, 4 columns give 10 + 30 * 5 = 160,
            // and the subject column gets the rest of the page but at least 40.
            var w = 10 + 30 * (rptCols.Count + (rptCols.Count == 1 ? 0 : 1));

            var rptColIndex = rpt.AddColumn(EReportCellType.Label, "", "موضوع".Translate(), Math.Max(40, rpt.PageWidth - w), false, "SbjName");
            rpt.Columns[rptColIndex].TagedBackColor = Color.Gray;
            foreach (var tv in rptCols)
            {
                rpt.AddColumn(EReportCellType.Cheque, "", tv.Text, 30, false, tv.Value.ToString());
            }
            // A single amount column gets no sum column, which matches the width formula above.
            if (rptCols.Count > 1)
                rpt.AddColumn(EReportCellType.Cheque, "", "جمع", 30, false, "ColSum");

            rpt.SetPageOrientationByColumnsSize();
            rpt.DataSource = rptData;
            return rpt;


        }
        //RptRcvPaySbjTurnDurations}
    }
    //*CTreasuryMgr}
}
