/*
 * Turns purchase rows for the tax report into their final printable form by running a fixed
 * sequence of passes over the caller's list. First, rows that share a document, person, return
 * state and bill are merged. Each merged row is then checked for person and info errors, and
 * returned rows are made negative. Depending on the flags, rows above the large-amount limit are
 * set aside, the rest are summed per party identity, and sum-total rows are folded into shared
 * summary rows before a final grouping by person. The two error flags raised along the way are
 * added to the report's chapter error counters at the end.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using NHibernate;
using NHibernate.Util;
using Stimulsoft.Base.Errors;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using NHibernate.Criterion;
using Stimulsoft.Report.Preview;

namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        /// <summary>
        /// The list is reassigned to new lists several times, which is why it is passed by ref. The
        /// first grouping merges rows that share document, person, return state, sum-total mark,
        /// bill number and bill date. For example, rows of 300 and 200 become one row of 500. Its
        /// goods fields come from the 300 row and its SubAggregatedTTMS holds both IDs. DocNo,
        /// DocDate and ErrorText are not carried into the merged rows.
        /// </summary>
        void RptPurchasePrepare(bool IsAggregateSmallAmounts, bool IsAggregateByPerson, bool IsAggregateLargeAmounts, FileInfo ttmsSrcFile, ref List<CTTMSPurchase> list)
        {
            // Set by person-error detection; when true, the Purchase chapter is counted in
            // ChapterWithPersonError at the end.
            var seriousError = false;
            // Set by info-error detection or by a merged row whose amount nets to zero; when true,
            // the Purchase chapter is counted in ChapterWithIncomplateError.
            var nonSeriousError = false;

            // --- اصلاح کردن معاملاتی که مقداری از آنها مورد برگشت قرار گرفته ا,د
            // --- و جمع مبالغ آنها نهایتا به صفر می رسیده است
            list = list.GroupBy(c =>
            new
            {
                c.GenericDoc,
                c.Person,
                c.IsReturned,
                c.IsSumTotal,
                c.BillNo,
                c.BillDate
            }).
            Select<IGrouping<dynamic, CTTMSPurchase>, CTTMSPurchase>(x =>
            new CTTMSPurchase()
            {
                GenericDoc = x.First().GenericDoc,
                BillDate = x.First().BillDate,
                BillNo = x.First().BillNo,
                Person = x.First().Person,
                GoodType = x.First(c => c.Amount == x.Max(m => m.Amount)).GoodType,
                TTMSGoodCode = x.First(c => c.Amount == x.Max(m => m.Amount)).TTMSGoodCode,
                TTMSGoodTitle = x.First(c => c.Amount == x.Max(m => m.Amount)).TTMSGoodTitle,
                Amount = x.Sum(c => c.Amount),
                AmountOfDiscount = x.Sum(c => c.AmountOfDiscount),
                Tax = x.Sum(c => c.Tax),
                Toll = x.Sum(c => c.Toll),
                OtherToll = x.Sum(c => c.OtherToll),
                IsReturned = x.First().IsReturned,
                IsSumTotal = x.First().IsSumTotal,
                SubAggregatedTTMS = x.Select(c => c.ID).ToList()
            }).ToList();

            for (int i = 0; i < list.Count; i++)
            {
                var ttms = list[i];
                // Both error checks run before returned rows are negated, so they see positive
                // amounts.
                if (DetectPurchasePersonErrors(ttms, IsAggregateSmallAmounts))
                    seriousError = true;
                if (DetectSalePurchaseTTMSInfoError(ttms, false))
                    nonSeriousError = true;

                if (!ttms.IsSumTotal)
                {
                    if (ttms.Person?.IsReal == true)
                    {
                        // A real person who has a normal row and also a sum-total row anywhere in
                        // the list gets a warning text on the normal row; legal persons are not
                        // checked here.
                        if (list.Any(y => y.Person?.ID == ttms.Person.ID && y.IsSumTotal))
                            ttms.AddErrorText("براي اين شخص معاملاتي با تيك زير حد نصاب در اين فصل ثبت شده!");
                    }
                }
                if (ttms.IsReturned) // if this is a returned item negate its values
                {
                    ttms.Amount *= -1;
                    ttms.AmountOfDiscount *= -1;
                    ttms.Tax *= -1;
                    ttms.Toll *= -1;
                    ttms.OtherToll *= -1;
                }
                // Tested after negation. A zero row only marks the chapter incomplete and stays in
                // the list.
                if (ttms.Amount == 0)
                    nonSeriousError = true;
            }
            if (IsAggregateLargeAmounts)
            {
                // The comparison uses the signed amount, so returned rows, now negative, qualify
                // only if LargeAmountAggregate is below their value.
                var largeRows = list.Where(c => c.Amount > LargeAmountAggregate);
                foreach (var largeRow in largeRows)
                {
                    largeRow.ReportSegmentTitle = "مبالغ بزرگتر از حد نصاب معاملات كوچك به تفكيك فاكتور";
                    // The by-person pass uses IsLargeAmount to keep these rows out of the
                    // per-party sums.
                    largeRow.IsLargeAmount = true;
                }
            }
            if (IsAggregateByPerson)
            {
                // Materialized before list is reassigned, so these rows survive the regrouping.
                var largeRows = list.Where(c => c.IsLargeAmount).ToList(); // these items are larger than first group
                // The party key is the SSN when it validates, else the economic code when it
                // validates, else "ID=" plus the person ID. So an unvalidated person with ID 7
                // groups under "ID=7", and all rows without a person share "ID=". Goods and person
                // fields come from the highest-amount row and IsReturned from the first row;
                // GenericDoc and bill fields are dropped. Distinct error texts are joined
                // newest-first: "a" then "b" yields "b a".
                list = list.Where(c => !c.IsLargeAmount). // get back that group (group one)
                  GroupBy(c => (c.Person?.ValidateSSN() == true ? c.Person.SSN : (c.Person?.ValidateEconomyCode() == true ? c.Person.EconomicalCode : $"ID={c.Person?.ID}"))). // group and aggregate according to identity values
                  Select<IGrouping<string, CTTMSPurchase>, CTTMSPurchase>(x =>
                    new CTTMSPurchase()
                    {
                        Person = x.First(c => c.Amount == x.Max(m => m.Amount)).Person,
                        IsSumTotal = x.First(c => c.Amount == x.Max(m => m.Amount)).IsSumTotal,
                        GoodType = x.First(c => c.Amount == x.Max(m => m.Amount)).GoodType,
                        TTMSGoodCode = x.First(c => c.Amount == x.Max(m => m.Amount)).TTMSGoodCode,
                        TTMSGoodTitle = x.First(c => c.Amount == x.Max(m => m.Amount)).TTMSGoodTitle,
                        IsReturned = x.First().IsReturned,
                        Amount = x.Sum(c => c.Amount),
                        AmountOfDiscount = x.Sum(c => c.AmountOfDiscount),
                        Tax = x.Sum(c => c.Tax),
                        Toll = x.Sum(c => c.Toll),
                        OtherToll = x.Sum(c => c.OtherToll),
                        ReportSegmentTitle = "معاملات تجميع شده بر اساس طرف معامله",
                        SubAggregatedTTMS = x.SelectMany(c => c.SubAggregatedTTMS.Select(v => v)).ToList(),
                        ErrorText = x.Select(c => c.ErrorText).Distinct().Aggregate("", (cur, ag) => ag + " " + cur).Trim(),
                    }) // sum them
                  .ToList();
                // Large rows are appended after the per-party rows, and only when large-amount
                // marking is on.
                if (IsAggregateLargeAmounts && largeRows != null)
                    list.AddRange(largeRows);
            }
            // Index of the shared summary row for returned (negative) and normal (positive)
            // sum-total rows; it stays -1 until that summary is created.
            int negativeRows = -1;
            int positiveRows = -1;
            for (int i = 0; i < list.Count; i++)
            {
                // Each sum-total row without a legal person is folded into the summary for its
                // return state and then removed; legal persons' sum-total rows are left for the
                // final grouping.
                if (IsAggregateSmallAmounts && list[i].IsSumTotal)
                {
                    if (list[i].Person != null && list[i].Person.IsLegal == true)
                        continue;


                    int k;
                    // A summary is created only the first time a row of this return state is met.
                    if (list[i].IsReturned ? negativeRows == -1 : positiveRows == -1)
                    {
                        var row = new CTTMSPurchase
                        {
                            Person = new CPerson(),
                            IsSumTotal = true,
                        };
                        // The identity fields are blanked only when the source row has a person.
                        if (list[i].Person != null)
                        {
                            row.Person.Name = "سر جمع " + (list[i].IsReturned ? " برگشتي" : "");
                            row.Person.Address = "";
                            row.Person.Tel = "";
                            row.Person.EconomicalCode = "";
                            row.Person.SSN = "";
                        }
                        row.TTMSGoodTitle = "";
                        row.DocDate = "";
                        row.DocNo = 0;
                        row.ReportSegmentTitle = "معاملات كوچكتر از 5 درصد حد نصاب به صورت تجميعي ";
                        row.IsReturned = list[i].IsReturned;

                        // The first summary created goes to index 0 and the second to index 1,
                        // after the first, so the first summary's stored index stays valid. Both
                        // land at or before i, so the loop never reaches a summary again.
                        if (list[i].IsReturned)
                            list.Insert(positiveRows == -1 ? 0 : 1, row);
                        else
                            list.Insert(negativeRows == -1 ? 0 : 1, row);
                        // The insertion shifted the current row one place right; i follows it, so
                        // the check below still reads that same row.
                        i++;
                        if (list[i].IsReturned)
                            negativeRows = list.IndexOf(row);
                        else
                            positiveRows = list.IndexOf(row);
                    }
                    k = list[i].IsReturned ? negativeRows : positiveRows;
                    // After the creation step above, the index for this return state is always
                    // set, so this skip is not taken.
                    if (k == -1)
                        continue;

                    list[k].Amount += list[i].Amount;
                    list[k].AmountOfDiscount += list[i].AmountOfDiscount;
                    list[k].IsSumTotal = list[i].IsSumTotal;
                    list[k].Tax += list[i].Tax;
                    list[k].Toll += list[i].Toll;
                    list[k].OtherToll += list[i].OtherToll;
                    list[k].AddSubAggregatedTTMS(list[i].SubAggregatedTTMS.ToArray());
                    // Removing the folded row and stepping i back makes the next pass read the row
                    // that slid into its place. Trace: [A sum, B, C sum returned] becomes [P, A,
                    // B, C]; A is added into P and removed, and B is trimmed. Then N is inserted
                    // at 1 and C is folded in, leaving [P, N, B].
                    list.RemoveAt(i);
                    i--;
                }
                else if (!list[i].IsSumTotal)
                {
                    // Normal rows get text fields clipped with MaxLen and separators stripped from
                    // numbers and codes. Nulls become empty text, or "0" for the goods code.
                    // Sum-total rows are left untouched here when small-amount aggregation is off.
                    list[i].TTMSGoodTitle = list[i].TTMSGoodTitle?.MaxLen(100) ?? "";
                    list[i].TTMSGoodCode = list[i].TTMSGoodCode?.RemoveSeperatorChars().MaxLen(20) ?? "0";
                    list[i].BillNo = list[i].BillNo?.RemoveSeperatorChars().MaxLen(50) ?? "";
                    list[i].BillDate = list[i].BillDate?.MaxLen(10) ?? "";
                    if (list[i].Person != null)
                    {
                        // Clipping writes into the Person object itself, so every row holding that
                        // same object sees the shortened values.
                        list[i].Person.Address = list[i].Person.Address?.MaxLen(80) ?? "";
                        list[i].Person.Tel = list[i].Person.Tel?.RemoveSeperatorChars().MaxLen(20) ?? "";
                        list[i].Person.Mobile = list[i].Person.Mobile?.RemoveSeperatorChars().MaxLen(20) ?? "";
                        list[i].Person.PostalCode = list[i].Person.PostalCode?.RemoveSeperatorChars().MaxLen(10) ?? "";

                        // An empty phone falls back to the mobile number, which is already clipped
                        // to the same 20 characters.
                        if (list[i].Person.Tel.Empty())
                            list[i].Person.Tel = list[i].Person.Mobile;
                        list[i].Person.CompanyName = list[i].Person.CompanyName?.MaxLen(50) ?? "";
                        list[i].Person.FName = list[i].Person.FName?.MaxLen(50) ?? "";
                        list[i].Person.LName = list[i].Person.LName?.MaxLen(50) ?? "";
                    }
                }
            }
            if (IsAggregateSmallAmounts)
            {
                // Groups by the Person value and the sum-total mark, summing amounts over all
                // rows. A legal person's sum-total group keeps every row's SubAggregatedTTMS,
                // blanks the bill and document fields, and gets a segment title naming the person.
                // Any other group takes those fields and its SubAggregatedTTMS from its first row.
                list = list.GroupBy(p => new { p.Person, p.IsSumTotal })
                  .Select(p => new CTTMSPurchase
                  {
                      Amount = p.Sum(c => c.Amount),
                      AmountOfDiscount = p.Sum(c => c.AmountOfDiscount),
                      IsSumTotal = p.Key.IsSumTotal,
                      Toll = p.Sum(c => c.Toll),
                      OtherToll = p.Sum(c => c.OtherToll),
                      Tax = p.Sum(c => c.Tax),
                      Person = p.Key.Person,
                      PersonNameComments = p.Key.IsSumTotal && p.Key.Person != null && p.Key.Person.IsLegal ? " (سرجمع) " : "",
                      GenericDoc = p.Key.Person != null && p.Key.Person.IsLegal && p.Key.IsSumTotal ? null : p.FirstOrDefault()?.GenericDoc,
                      BillDate = p.Key.Person != null && p.Key.Person.IsLegal && p.Key.IsSumTotal ? "" : p.FirstOrDefault()?.BillDate,
                      BillNo = p.Key.Person != null && p.Key.Person.IsLegal && p.Key.IsSumTotal ? "" : p.FirstOrDefault()?.BillNo,
                      TTMSGoodTitle = p.FirstOrDefault()?.TTMSGoodTitle,
                      TTMSGoodCode = p.FirstOrDefault()?.TTMSGoodCode,
                      ReportSegmentTitle = p.Key.Person != null && p.Key.Person.IsLegal && p.Key.IsSumTotal ? "معاملات كوچكتر از 5 درصد حد نصاب " + p.Key?.Person?.Name + " به صورت تجميعي " : p.FirstOrDefault()?.ReportSegmentTitle,
                      SubAggregatedTTMS = p.Key.Person != null && p.Key.Person.IsLegal && p.Key.IsSumTotal ? 
                      p.SelectMany(c => c.SubAggregatedTTMS.Select(v => v)).ToList() : 
                      p.FirstOrDefault()?.SubAggregatedTTMS,
                      ErrorText = p.Select(c => c.ErrorText).Distinct().Aggregate("", (cur, ag) => ag + " " + cur).Trim()
                  }).OrderBy(p => p.DocNo).ThenBy(p => p.DocDate).ToList();
            }
            // Adds the Purchase chapter's integer value to the counter rather than replacing it,
            // so values already added by other chapters are kept.
            if (seriousError)
                this.ChapterWithPersonError += (int)ETTMSChapter.Purchase;
            if (nonSeriousError)
                this.ChapterWithIncomplateError += (int)ETTMSChapter.Purchase;
        }
    }
}
