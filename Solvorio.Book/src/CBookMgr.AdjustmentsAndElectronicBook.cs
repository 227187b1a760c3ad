/*
 * Builds three kinds of accounting output: an offsetting journal between two accounts that have
 * detail (SubSb) ledgers, pre-checks before year-end closing and opening entries, and a row table
 * for the electronic business book. AdjustAccounts reads per-SubSb net balances up to a date for
 * each account, keeps the SubSbs whose two balances have opposite signs, and adds a balanced
 * debit/credit pair for each. It then renumbers rows, may set the journal's DocKind, and
 * regenerates its GenLd items. The two Validate methods are independent and signal failure only by
 * throwing CException. GetRptElectronicBusinessBook optionally aggregates proxy rows, writes them
 * under a header row, and throws if any row has no number or the dates are out of order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Solvorio.Kernel;
using Solvorio.Common;
using NHibernate;
using Solvorio.Tree;
using Solvorio.AccessControl;
using Solvorio.Resource;
using Stimulsoft.Report;
using Solvorio.Messenger;

namespace Solvorio.Book
{
    public partial class CBookMgr
    {

        #region تهاتر

        /// <summary>
        /// Both accounts must be leaves with detail ledgers, otherwise a plain Exception is thrown
        /// before the journal is touched. The journal is then filled in place. Worked case: for one
        /// SubSb, account 1 nets 500 and account 2 nets -300. The product is negative, so the SubSb
        /// is kept and a 300 pair is posted: account 2 is debited and account 1 is credited.
        /// Account 1 is left at 200 and account 2 at 0.
        /// </summary>
        public void AdjustAccounts(ref CJournal xJournal, CAccount xAcc1, CAccount xAcc2, string xSubSbCond, string xRemainDate)
        {
            if (xAcc1 == null || !xAcc1.IsLeaf)
                throw new Exception("حساب اول انتخاب نشده است".Translate());

            if (!xAcc1.HasSubSb)
                throw new Exception("حساب اول تفصيلي ندارد".Translate());

            if (xAcc2 == null || !xAcc2.IsLeaf)
                throw new Exception("حساب دوم انتخاب نشده است".Translate());

            if (!xAcc2.HasSubSb)
                throw new Exception("حساب دوم تفصيلي ندارد".Translate());

            xJournal.Comments = "تهاتر حسابها".Translate();
            xJournal.DocStatus = EDocStatus.Reconciled;
            xJournal.JournalType = EJournalType.GeneralJournal;

            // One condition is shared by both queries. It joins access-control DocKind filtering,
            // ItemDate up to xRemainDate, and the caller's SubSb filter.
            string aCnd = Condition.Merge(AccessMgr.Instance().GetDocKindCondition("g.DocKind"), 
                Condition.MakeLessThanOrEqual("{0}.ItemDate", xRemainDate), xSubSbCond);

            // Each query groups one account's GenLd items by SubSb. It returns the ID, the net
            // debit minus credit, and the min and max of a flag that is 2 for DocKind 2 and 1 for
            // any other kind. Groups whose absolute net is not above CKernelMgr.Epsilon are
            // dropped in SQL.
            QueryParam[] initRemainQuery = {
                new QueryParam {
                    Select = @"{0}.SubSb.ID, sum({0}.Debit) - sum({0}.Credit),
                    min(case g.DocKind when 2 then 2 else 1 end), 
                    max(case g.DocKind when 2 then 2 else 1 end)",
                    Join = "join {0}.GenericDoc g",
                    Condition = Condition.Merge(aCnd,
                        Condition.MakeNumeric("{0}.Account", xAcc1.ID))
                    + @" group by {0}.SubSb.ID
                    having abs(sum({0}.Debit) - sum({0}.Credit)) > " + CKernelMgr.Epsilon + " order by {0}.SubSb.ID"
                },
                new QueryParam {
                    Select = @"{0}.SubSb.ID, sum({0}.Debit) - sum({0}.Credit),
                    min(case g.DocKind when 2 then 2 else 1 end), 
                    max(case g.DocKind when 2 then 2 else 1 end)",
                    Join = "join {0}.GenericDoc g",
                    Condition = Condition.Merge(aCnd,
                        Condition.MakeNumeric("{0}.Account", xAcc2.ID))
                    + @" group by {0}.SubSb.ID
                    having abs(sum({0}.Debit) - sum({0}.Credit)) > " + CKernelMgr.Epsilon + " order by {0}.SubSb.ID"
                }
            };

            // Each row is object[] indexed as [0] SubSb ID, [1] net balance, [2] min flag, [3] max
            // flag; the casts below depend on this column order.
            var remains1 = CPersistable.GetList<object[], CGenLdItem>(initRemainQuery[0], false);

            var remains2 = CPersistable.GetList<object[], CGenLdItem>(initRemainQuery[1], false);

            // These flags are taken over all returned groups, including ones filtered out below.
            // hasRealDocKind means some group holds a non-2 document, and hasRegular means some
            // group holds a DocKind 2 document.
            bool hasRealDocKind = remains1.Any(x => (int)x[2] == 1) || remains2.Any(x => (int)x[2] == 1);
            bool hasRegular = remains1.Any(x => (int)x[3] == 2) || remains2.Any(x => (int)x[3] == 2);

            // A SubSb found in only one list sums to 0 on the other side. Its product is then 0
            // and it is dropped, so only SubSbs whose balances have strictly opposite signs
            // produce entries.
            var itemInfo = remains1.Select(x => (int)x[0]).Union(remains2.Select(x => (int)x[0])).Distinct()
                .Select(subsbid => new CAccAdjustItem
                {
                    SubSbID = subsbid,
                    Remain1 = remains1.Where(y => (int)y[0] == subsbid).Sum(x => (double)x[1]),
                    Remain2 = remains2.Where(y => (int)y[0] == subsbid).Sum(x => (double)x[1])
                }).Where(x => x.Remain1 * x.Remain2 < 0).ToList();

            string dsc = "بابت تهاتر حساب".Translate();

            foreach (var eachInfo in itemInfo)
            {
                // The debit goes to whichever account has the negative (credit-side) balance. The
                // amount is the smaller absolute balance, so neither account changes sign.
                var item1 = new CJournalItem
                {
                    Account = eachInfo.Remain1 < 0 ? xAcc1 : xAcc2,
                    SubSbID = eachInfo.SubSbID,
                    Dsc = dsc,
                    Debit = Math.Min(Math.Abs(eachInfo.Remain1), Math.Abs(eachInfo.Remain2))
                };
                xJournal.AddItem(item1);

                // The credit goes to the account with the positive balance and copies item1's
                // debit, so each pair sums to zero.
                var item2 = new CJournalItem
                {
                    Account = eachInfo.Remain1 > 0 ? xAcc1 : xAcc2,
                    SubSb = item1.SubSb,
                    Dsc = dsc,
                    Credit = item1.Debit
                };
                xJournal.AddItem(item2);
            }

            // چون ممکن است آیتم‌هایی به سند افزوده شده باشد
            xJournal.UpdateRowNos();

            // The journal is marked Regular only when DocKind 2 documents occur and no group
            // contains any other kind. Otherwise the DocKind set by the caller is kept.
            if (hasRegular && !hasRealDocKind)
            {
                xJournal.SetDocKind(EDocKind.Regular);
            }

            // GenLd items are generated last, after row numbers and DocKind are final.
            xJournal.GenerateGenLdItems();
        }

        #endregion


        #region أسناد افتتاحی و اختتامی

        /// <summary>
        /// Null years are rejected first. The duplicate checks run only when the access manager's
        /// used DocKind is Temporary, and they refuse a second closing entry in the current year or
        /// opening entry in the next year. For other DocKinds nothing beyond the null checks is
        /// enforced.
        /// </summary>
        public void Validate1OpenClosingJournal(CFYear currentYear, CFYear nextYear)
        {

            if (currentYear == null)
                throw new CException("سال مالي جاري نامشخص است".Translate());

            if (nextYear == null)
                throw new CException("سال مالي جديد براي ثبت افتتاحيه (سال مالي بعد از تاريخ {0} ) تعريف نشده است!".Translate(currentYear.EndDate));

            if (AccessMgr.Instance().UsedDocKind == (int)EDocKind.Temporary)
            {
                if (CJournal.GetJournalsList(currentYear.StartDate, currentYear.EndDate,
                    EJournalType.JournCloseEntry).Count > 0)
                    throw new CException("سند اختتاميه سال جاري قبلا ايجاد شده است".Translate());

                if (CJournal.GetJournalsList(nextYear.StartDate, nextYear.EndDate,
                    EJournalType.JournOpenEntry).Count > 0)
                    throw new CException("سند افتتاحيه سال بعد قبلا ايجاد شده است".Translate());
            }
        }

        /// <summary>
        /// The caller's DocKind condition is formatted with the GenericDoc path and merged with the
        /// access-control condition. This combined filter is applied to every query below.
        /// </summary>
        public void Validate2OpenClosingJournal(DBSession xDbs, CFYear currentYear, string xDocKindCnd)
        {
            string aCnd = Condition.Merge(CalrenorOther.Format(xDocKindCnd, new string[] { "{0}.GenericDoc.DocKind" }), AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind"));

            {
                // This query counts distinct documents dated up to year end whose DocStatus is
                // below Spam, along with their earliest and latest item dates.
                var unobserved = CPersistable.Get<object[], CGenLdItem>(new QueryParam
                {
                    Select = "min({0}.ItemDate), max({0}.ItemDate), count(distinct {0}.GenericDoc.ID) ",
                    Condition = Condition.Merge(
                    aCnd,
                    Condition.MakeLessThanOrEqual("{0}.ItemDate", currentYear.EndDate),
                    Condition.MakeNumericLessThan("{0}.GenericDoc.DocStatus", (int)EDocStatus.Spam))
                });

                // A null result converts to 0 and passes. Any count above 0 throws and reports the
                // date range and the count.
                if (Convert.ToInt32(unobserved?[2]) > 0)
                    throw new CException("در محدوده زماني {0} الي {1} تعداد {2} رويداد رسيدگي نشده وجود دارد".Translate(
                        Convert.ToString(unobserved[0]), Convert.ToString(unobserved[1]), Convert.ToInt32(unobserved[2])));
            }

            // A missing revenue, expense or cost account is treated as a zero balance. Each
            // balance is taken up to the year end under the same filter.
            double revenueRemain = CKernelMgr.Instance().RevenueAccount?.GetRemain(xDbs,
                Condition.Merge(aCnd, Condition.MakeLessThanOrEqual("{0}.ItemDate", currentYear.EndDate))) ?? 0;

            double expenseRemain = CKernelMgr.Instance().ExpenseAccount?.GetRemain(xDbs,
                Condition.Merge(aCnd, Condition.MakeLessThanOrEqual("{0}.ItemDate", currentYear.EndDate))) ?? 0;

            double costRemain = CKernelMgr.Instance().CostAccount?.GetRemain(xDbs,
                Condition.Merge(aCnd, Condition.MakeLessThanOrEqual("{0}.ItemDate", currentYear.EndDate))) ?? 0;

            // Rounding to DecimalDigits first lets residue below the display precision pass. For
            // example, with 2 digits, 0.004 rounds to 0. The checks run in order (revenue,
            // expense, cost), so only the first non-zero balance is reported.
            revenueRemain = Math.Round(revenueRemain, CKernelMgr.Instance().DecimalDigits);
            expenseRemain = Math.Round(expenseRemain, CKernelMgr.Instance().DecimalDigits);
            costRemain = Math.Round(costRemain, CKernelMgr.Instance().DecimalDigits);

            if (!CKernelMgr.IsEqual(revenueRemain, 0))
                throw new CException("حساب درآمد ها مانده دارد".Translate());

            if (!CKernelMgr.IsEqual(expenseRemain, 0))
                throw new CException("حساب هزينه ها مانده دارد".Translate());

            if (!CKernelMgr.IsEqual(costRemain, 0))
                throw new CException("حساب بهاي تمام شده مانده دارد".Translate());
        }
        #endregion


        #region دفتر الکترونیک
        /// <summary>
        /// The two chained OrderBy calls are stable, so the effective sort is GenLdNo with DocDate
        /// as the tiebreak. A null xData passes through as null and yields a header-only table.
        /// </summary>
        public object[,] GetRptElectronicBusinessBook(bool xHasAccountCode = true, bool xHasAccountName = true, bool xHasDsc = true, ERptElcBookAggreateType xAggregateType = ERptElcBookAggreateType.None, RptElecBusinessProxy[] xData = null)
        {

            xData =
                xData
                    ?.OrderBy(o => o.DocDate)
                    .OrderBy(oo => oo.GenLdNo)
                    .ToArray();

            // Aggregation levels above GenLdNo group rows by date and account. Daily grouping uses
            // the full date. Any other level keeps the first two '/' parts, so "Y/M/D" becomes
            // "Y/M", and dates the group to the month's last day. The account key is AccountCode
            // when code or name is shown, otherwise LedgerCode.
            if (xAggregateType > ERptElcBookAggreateType.GenLdNo)
            {
                // These locals are captured and changed inside SelectMany, so they depend on the
                // single in-order pass made by ToArray. Consecutive groups with the same output
                // date share a number, and each change of date increments it.
                int genLdNo = 0;
                string lastGroupDate = "";
                xData = xData
                     ?.GroupBy(x => new { DocDate = xAggregateType == ERptElcBookAggreateType.Daily ? x.DocDate : x.DocDate.Split('/')[0] + "/" + x.DocDate.Split('/')[1], AccCode = xHasAccountCode | xHasAccountName ? x.AccountCode : x.LedgerCode })
                     .SelectMany(g =>
                     {
                         var i = g.FirstOrDefault();
                         // Description, ledger code and ledger name are kept only when every row
                         // in the group agrees on them. Otherwise they are blanked to "" or 0.
                         string dsc = xHasDsc && g.GroupBy(x => x.Dsc).Count() == 1 ? i.Dsc : "";
                         long lCode = g.GroupBy(x => x.LedgerCode).Count() == 1 ? i.LedgerCode : 0;
                         string lName = g.GroupBy(x => x.LedgerName).Count() == 1 ? i.LedgerName : "";
                         string docDate = xAggregateType == ERptElcBookAggreateType.Daily ? g.Key.DocDate : g.Key.DocDate.getLastDayOfMonth();
                         if (lastGroupDate != docDate)
                         {
                             genLdNo++;
                             lastGroupDate = docDate;
                         }
                         // Each group produces one debit-total row and one credit-total row. For
                         // debits 100 and 50 with a credit of 30, the rows are (150, 0) and (0,
                         // 30). A side that totals zero is removed by the Where below.
                         RptElecBusinessProxy[] records
                             = {
                                            new RptElecBusinessProxy{
                                                DocDate = docDate,
                                                Debit = g.Sum(x => x?.Debit ?? 0),
                                                Credit = 0,
                                                AccountCode = xHasAccountCode | xHasAccountName ? i.AccountCode : 0,
                                                AccountName = xHasAccountCode | xHasAccountName ? i.AccountName : "",
                                                AccountPath = xHasAccountCode | xHasAccountName ? i.AccountPath : "",
                                                Dsc = dsc,
                                                GenLdNo = genLdNo,
                                                LedgerCode = lCode,
                                                LedgerName = lName
                                            },
                                            new RptElecBusinessProxy{
                                                DocDate = xAggregateType == ERptElcBookAggreateType.Daily ? g.Key.DocDate : g.Key.DocDate.getLastDayOfMonth(),
                                                Debit = 0,
                                                Credit = g.Sum(x => x?.Credit ?? 0),
                                                AccountCode = xHasAccountCode | xHasAccountName ? i.AccountCode : 0,
                                                AccountName = xHasAccountCode | xHasAccountName ? i.AccountName : "",
                                                AccountPath = xHasAccountCode | xHasAccountName ? i.AccountPath : "",
                                                Dsc = dsc,
                                                GenLdNo = genLdNo,
                                                LedgerCode = lCode,
                                                LedgerName = lName
                                            }
                                        };

                         // Because the sorts are stable, the final key order is GenLdNo, then
                         // DocDate, then Debit descending, then Credit descending. Within a
                         // number, debit rows therefore come before credit rows.
                         return records;
                     })
                     .Where(x => (x.Debit ?? 0) != 0 || (x.Credit ?? 0) != 0)
                     .OrderByDescending(o => o.Credit)
                     .OrderByDescending(o => o.Debit)
                     .OrderBy(o => o.DocDate)
                     .OrderBy(o => o.GenLdNo)
                     .ToArray();
            }
            else if (xAggregateType == ERptElcBookAggreateType.GenLdNo)
            {
                // Here each document's rows are merged per account. If a group mixes GenLdNo
                // values, its number becomes 0, which makes the check at the end throw.
                xData = xData
                     ?.GroupBy(x => new { x.GenLdID, AccCode = xHasAccountCode | xHasAccountName ? x.AccountCode : x.LedgerCode })
                     .SelectMany(g =>
                     {
                         var i = g.FirstOrDefault();
                         string dsc = xHasDsc && g.GroupBy(x => x.Dsc).Count() == 1 ? i.Dsc : "";
                         int genLdNo = g.GroupBy(x => x.GenLdNo).Count() == 1 ? i.GenLdNo : 0;
                         long lCode = g.GroupBy(x => x.LedgerCode).Count() == 1 ? i.LedgerCode : 0;
                         string lName = g.GroupBy(x => x.LedgerName).Count() == 1 ? i.LedgerName : "";
                         RptElecBusinessProxy[] records
                             = {
                                            new RptElecBusinessProxy{
                                                DocDate = i.DocDate,
                                                Debit = g.Sum(x => x?.Debit ?? 0),
                                                Credit = 0,
                                                AccountCode = xHasAccountCode | xHasAccountName ? i.AccountCode : 0,
                                                AccountName = xHasAccountCode | xHasAccountName ? i.AccountName : "",
                                                AccountPath = xHasAccountCode | xHasAccountName ? i.AccountPath : "",
                                                Dsc = dsc,
                                                GenLdNo = genLdNo,
                                                LedgerCode = lCode,
                                                LedgerName = lName
                                            },
                                            new RptElecBusinessProxy{
                                                DocDate = i.DocDate,
                                                Debit = 0,
                                                Credit = g.Sum(x => x?.Credit ?? 0),
                                                AccountCode = xHasAccountCode | xHasAccountName ? i.AccountCode : 0,
                                                AccountName = xHasAccountCode | xHasAccountName ? i.AccountName : "",
                                                AccountPath = xHasAccountCode | xHasAccountName ? i.AccountPath : "",
                                                Dsc = dsc,
                                                GenLdNo = genLdNo,
                                                LedgerCode = lCode,
                                                LedgerName = lName
                                            }
                                        };

                         return records;
                     })
                     .Where(x => (x.Debit ?? 0) != 0 || (x.Credit ?? 0) != 0)
                     .OrderByDescending(o => o.Credit)
                     .OrderByDescending(o => o.Debit)
                     .OrderBy(o => o.DocDate)
                     .OrderBy(o => o.GenLdNo)
                     .ToArray();
            }


            // The table has a header in row 0 and one row per entry after it, nine columns wide.
            var data = new object[(xData?.Length ?? 0) + 1, 9];

            data[0, 0] = "ردیف".Translate();
            data[0, 1] = "تاریخ".Translate();
            data[0, 2] = "کد حساب کل".Translate();
            data[0, 3] = "عنوان حساب کل".Translate();
            data[0, 4] = "کد حساب معین".Translate();
            data[0, 5] = "عنوان حساب معین".Translate();
            data[0, 6] = "شرح".Translate();
            data[0, 7] = "مبلغ بدهکار (ریال)".Translate();
            data[0, 8] = "مبلغ بستانکار (ریال)".Translate();

            string lastDate = "";
            List<string> wrongDateOrder = new List<string>();
            // The loop stops at once when xData is null, because the comparison with a null length
            // is false.
            for (int i = 0; i < xData?.Length; i++)
            {
                RptElecBusinessProxy item = xData[i];
                int row = i + 1;
                data[row, 0] = item.GenLdNo;
                data[row, 1] = item.DocDate;
                data[row, 2] = item.LedgerCode;
                data[row, 3] = item.LedgerName;
                // Hidden account columns are written as null or "". Ledger code and name are
                // always written.
                data[row, 4] = xHasAccountCode ? item.AccountCode : (long?)null;
                data[row, 5] = xHasAccountName ? item.AccountName : "";
                data[row, 6] = xHasDsc ? item.Dsc : "";
                // Each amount is shown only when the opposite amount is exactly 0. Aggregated rows
                // always meet this because they carry only one side.
                data[row, 7] = item.Credit == 0 ? item.Debit : null;
                data[row, 8] = item.Debit == 0 ? item.Credit : null;
                // The date-order check runs only for unaggregated data. It compares DocDate as
                // text, so it relies on the date strings sorting the same way as the dates.
                if (xAggregateType == ERptElcBookAggreateType.None && item.DocDate.CompareTo(lastDate) < 0)
                    wrongDateOrder.Add($"{item.GenLdNo}- {item.DocDate}");
                lastDate = item.DocDate;
            }
            // Rows numbered 0 are also collected. All collected entries are joined as "number-
            // date" into one exception message, so no partial table is returned.
            wrongDateOrder.AddRange(xData?.Where(w => w.GenLdNo == 0).Select(s => $"{s.GenLdNo}- {s.DocDate}") ?? Enumerable.Empty<string>());
            if (wrongDateOrder.Count() != 0)
                throw new Exception("توالی تاریخی سند(های): {0} رعایت نشده است".Translate(string.Join(",", wrongDateOrder.Select(s => s ?? ""))));
            return data;
        }
        #endregion
    }

}
