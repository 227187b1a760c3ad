/*
 * Prepares the sale rows of the TTMS report in a fixed sequence of passes over the list passed by
 * reference. Lines sharing document, person, return flag, sum-total flag, bill number and bill
 * date are merged first; each merged row is then checked for person and information errors, and
 * returned rows are negated. Depending on the flags, rows above LargeAmountAggregate are marked
 * large, the remaining rows are merged per counterparty, and sum-total rows of non-legal persons
 * are folded into one sale summary row and one return summary row at the top. Finally the list may
 * be regrouped by person, and the Sale chapter is added to the error chapter totals when a check
 * failed.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Sale;
using Solvorio.Treasury;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        /// <summary>
        /// Most passes assign a new list to list, so callers must read the result through the ref
        /// argument rather than keep the reference they passed in.
        /// </summary>
        private void RptSalePrepare(bool IsAggregateSmallAmounts, bool IsAggregateByPerson, bool IsNotAggregateLargeAmounts, System.IO.FileInfo ttmsSrcFile, ref List<CTTMSSale> list)
        {
            var hasIncompleteInfoError = false;

            var hasPersonError = false;

            // Merges the detail rows of one bill. The good type, code and title come from the
            // first row holding the largest Amount, and the five money fields are summed. For
            // example, rows of 300 and 700 on one bill become one row of 1000 that uses the good
            // of the 700 row. SubAggregatedTTMS records the IDs of the source rows, and fields not
            // set here, such as ErrorText, keep the CTTMSSale defaults.
            list = (from x in list.GroupBy(c => new
                                           {
                                               c.GenericDoc, c.Person, c.IsReturned, c.IsSumTotal, c.BillNo, c.BillDate
                                           })
                    select new CTTMSSale {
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

            // The checks run on the merged rows before negation, so the detectors see returns with
            // positive amounts.
            for (var i = 0; i < list.Count; i++)
            {
                var c = list[i];

                if (DetectSalePersonErrors(c, IsAggregateSmallAmounts))
                    hasPersonError = true;

                if (DetectSalePurchaseTTMSInfoError(c, false))
                    hasIncompleteInfoError = true;

                if (!c.IsSumTotal)
                {
                    // A row that is not a sum-total row, belonging to a real person, gets an error
                    // text when any row with the same person ID is a sum-total row. This reports a
                    // counterparty that appears both itemised and inside a summary.
                    if (c.Person?.IsReal == true && list.Any(y => y.Person?.ID == c.Person.ID && y.IsSumTotal))
                        c.AddErrorText("براي اين شخص معاملاتي با تيك زير حد نصاب در اين فصل ثبت شده!");
                }

                // Returns are negated after the merge, so a returned row with Amount 1000 becomes
                // -1000, never exceeds LargeAmountAggregate below, and is written so to the Access file.
                if (c.IsReturned)
                {
                    c.Amount *= -1;

                    c.AmountOfDiscount *= -1;

                    c.Tax *= -1;

                    c.Toll *= -1;

                    c.OtherToll *= -1;
                }
            }
            // Only amounts strictly greater than LargeAmountAggregate are marked; a row equal to
            // it stays small.
            if (IsNotAggregateLargeAmounts)
            {
                foreach (var item in from c in list
                                     where c.Amount > LargeAmountAggregate
                                     select c)
                {
                    CTTMSBase obj = item;

                    obj.ReportSegmentTitle = "مبالغ بزرگتر از حد نصاب معاملات كوچك به تفكيك فاكتور";
                    obj.IsLargeAmount = true;
                }
            }
            if (IsAggregateByPerson)
            {
                // Large rows are set aside so the per-person grouping below cannot absorb them.
                var largeRows = list.Where(c => c.IsLargeAmount).ToList();

                // The group key is a valid SSN if there is one, otherwise a valid economic code,
                // otherwise "ID=" plus the person ID. Rows of different person records that share
                // an SSN therefore still merge. Rows with no person all share the key "ID=".
                list = (from x in (from c in list
                                   where !c.IsLargeAmount
                                   select c).GroupBy(delegate (CTTMSSale c)
                                   {
                                       var person = c.Person;
                                       if (!(person != null && person.ValidateSSN(false)))
                                       {
                                           person = c.Person;
                                           if (!(person != null && person.ValidateEconomyCode()))
                                           {
                                               return string.Format("ID={0}", c.Person?.ID);
                                           }
                                           return c.Person.EconomicalCode;
                                       }
                                       return c.Person.SSN;
                                   })
                        select new CTTMSSale
                        {
                            // Person, sum-total flag and good fields come from the first row
                            // holding the group's largest Amount. Bill number, bill date and
                            // document are not carried over. ErrorText joins the distinct texts
                            // with each later text placed before the earlier ones, so their order
                            // is reversed.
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
                            ErrorText = x.Select(c => c.ErrorText).Distinct().Aggregate("", (cur, ag) => ag + " " + cur).Trim()
                        }).ToList();
                // Large rows come back only when IsNotAggregateLargeAmounts is set, and they
                // follow the aggregated rows.
                if (IsNotAggregateLargeAmounts && largeRows != null)
                {
                    list.AddRange(largeRows);
                }
            }
            // Positions of the single sale summary row and the single return summary row; each is
            // -1 until that summary is created.
            var saleSummaryIndex = -1;

            var returnSummaryIndex = -1;

            var j = 0;
            // A while loop is used because rows are inserted and removed during the walk; j
            // advances only when the current row stays in place.
            while (j < list.Count)
            {
                if (IsAggregateSmallAmounts && list[j].IsSumTotal)
                {
                    var person = list[j].Person;

                    // Sum-total rows of legal persons are left in place here and are merged per
                    // person in the final grouping.
                    if (person == null || !person.IsLegal)
                    {
                        // The summary row for the row's kind, sale or return, is created the first
                        // time that kind is needed.
                        if (list[j].IsReturned ? returnSummaryIndex == -1 : saleSummaryIndex == -1)
                        {
                            var summaryRow = new CTTMSSale { 
                                Person = new CPerson(), 
                                IsSumTotal = true 
                            };

                            summaryRow.Person.Name = "سر جمع " + (list[j].IsReturned ? " برگشتي" : "");

                            summaryRow.Person.Address = "";

                            summaryRow.Person.Tel = "";

                            summaryRow.Person.EconomicalCode = "";

                            summaryRow.Person.SSN = "";

                            summaryRow.TTMSGoodTitle = "";

                            summaryRow.DocDate = "";

                            summaryRow.DocNo = 0;

                            summaryRow.ReportSegmentTitle = "معاملات كوچكتر از 5 درصد حد نصاب به صورت تجميعي ";

                            summaryRow.IsReturned = list[j].IsReturned;


                            // The first summary goes to index 0 and the second to index 1, so the
                            // two summaries hold indexes 0 and 1 and neither insert moves the
                            // other. For example, a return summary created after the sale summary
                            // is inserted at 1.
                            if (list[j].IsReturned)
                                list.Insert(saleSummaryIndex != -1 ? 1 : 0, summaryRow);
                            else
                                list.Insert(returnSummaryIndex != -1 ? 1 : 0, summaryRow);

                            // The insert lies at or before j, so the current row moved one place
                            // down and j follows it.
                            j++;

                            // list[j] is again the current row, whose return flag matches the new
                            // summary, so the matching index is recorded.
                            if (list[j].IsReturned)
                                returnSummaryIndex = list.IndexOf(summaryRow);
                            else
                                saleSummaryIndex = list.IndexOf(summaryRow);
                        }

                        // Folding a row removes it after its amounts are added, so each small row
                        // is counted once.
                        var summaryIndex = list[j].IsReturned ? returnSummaryIndex : saleSummaryIndex;
                        // Guards the fold when no summary index is recorded for the row's kind.
                        if (summaryIndex == -1)
                            continue;

                        list[summaryIndex].Amount += list[j].Amount;

                        list[summaryIndex].AmountOfDiscount += list[j].AmountOfDiscount;

                        list[summaryIndex].Tax += list[j].Tax;

                        list[summaryIndex].Toll += list[j].Toll;

                        // Only sum-total rows reach this point, so the summary stays a sum-total
                        // row.
                        list[summaryIndex].IsSumTotal = list[j].IsSumTotal;

                        list[summaryIndex].OtherToll += list[j].OtherToll;

                        // The summary collects the source IDs of every folded row.
                        list[summaryIndex].AddSubAggregatedTTMS(list[j].SubAggregatedTTMS.ToArray());

                        list.RemoveAt(j);

                        continue;
                    }
                }

                // Trimming applies only to rows that are not sum-total rows; summary rows and any
                // sum-total rows left in the list pass unchanged.
                if (!list[j].IsSumTotal)
                {
                    if (list[j].TTMSGoodTitle != null && list[j].TTMSGoodTitle.Length > 100)
                        list[j].TTMSGoodTitle = list[j].TTMSGoodTitle.MaxLen(100);

                    // A missing good code becomes "0". Separators are stripped before the cut to
                    // 20 characters, so the limit counts only the characters that are kept.
                    list[j].TTMSGoodCode = list[j].TTMSGoodCode?.RemoveSeperatorChars().MaxLen(20) ?? "0";

                    list[j].BillNo = (list[j].BillNo?.RemoveSeperatorChars().MaxLen(50) ?? "");

                    list[j].BillDate = list[j].BillDate?.MaxLen(10) ?? "";

                    if (list[j].Person != null)
                    {
                    list[j].Person.Address = (list[j].Person?.Address.MaxLen(80) ?? "");

                    list[j].Person.Tel = (list[j].Person?.Tel?.RemoveSeperatorChars().MaxLen(20) ?? "");

                    list[j].Person.Mobile = (list[j].Person?.Mobile?.RemoveSeperatorChars().MaxLen(20) ?? "");

                    list[j].Person.PostalCode = (list[j].Person?.PostalCode?.RemoveSeperatorChars().MaxLen(10) ?? "");

                    // An empty phone number falls back to the mobile number, which was already
                    // trimmed to 20 characters above.
                    if (CalrenorOther.Empty(list[j].Person?.Tel))
                        list[j].Person.Tel = list[j].Person?.Mobile;

                    // CompanyName is filled from Name, cut to 50 characters.
                    list[j].Person.CompanyName = (list[j].Person?.Name.MaxLen(50) ?? "");

                    list[j].Person.FName = (list[j].Person?.FName.MaxLen(50) ?? "");

                    list[j].Person.LName = (list[j].Person?.LName.MaxLen(50) ?? "");
                    }
                }

                j++;
            }
            // The final grouping merges every row sharing Person, as compared by its equality, and
            // the sum-total flag, and sums the five money fields.
            if (IsAggregateSmallAmounts)
            {
                List<CTTMSSale> val = (from p in from s in list
                                       group s by new
                                       {
                                           Person = s.Person,
                                           IsSumTotal = s.IsSumTotal
                                       }
                    select new
                    {
                        // For a sum-total group of a legal person, the bill fields are blanked,
                        // the segment title names the person and the IDs of all rows are merged.
                        // Other groups keep the first row's bill data, title and IDs.
                        Person = p.Key.Person,
                        IsSumTotal = p.Key.IsSumTotal,
                        Amount = p.Sum(c => c.Amount),
                        AmountOfDiscount = p.Sum(c => c.AmountOfDiscount),
                        Toll = p.Sum(c => c.Toll),
                        OtherToll = p.Sum(c => c.OtherToll),
                        Tax = p.Sum(c => c.Tax),
                        PersonNameComments = ((p.Key.IsSumTotal && p.Key.Person.IsLegal) ? " (سرجمع) " : ""),
                        GenericDoc = ((p.Key.Person.IsLegal && p.Key.IsSumTotal) ? null : p.FirstOrDefault()?.GenericDoc),
                        BillDate = ((p.Key.Person.IsLegal && p.Key.IsSumTotal) ? "" : p.FirstOrDefault()?.BillDate),
                        BillNo = ((p.Key.Person.IsLegal && p.Key.IsSumTotal) ? "" : p.FirstOrDefault()?.BillNo),
                        TTMSGoodTitle = p.FirstOrDefault()?.TTMSGoodTitle,
                        TTMSGoodCode = p.FirstOrDefault()?.TTMSGoodCode,
                        ReportSegmentTitle = ((p.Key.Person.IsLegal && p.Key.IsSumTotal) ? ("معاملات كوچكتر از 5 درصد حد نصاب " + p.Key?.Person?.Name + " به صورت تجميعي ") : p.FirstOrDefault()?.ReportSegmentTitle),
                        SubAggregatedTTMS = ((p.Key.Person.IsLegal && p.Key.IsSumTotal) ? p.SelectMany(c => c.SubAggregatedTTMS.Select(v => v)).ToList() : p.FirstOrDefault().SubAggregatedTTMS),

                        ErrorText = p.Select(c => c.ErrorText).Distinct().Aggregate("", (cur, ag) => ag + " " + cur).Trim()
                    }
                    into t
                    select new CTTMSSale
                    {
                        // LINQ OrderBy is stable, so rows with equal DocNo and DocDate keep their
                        // group order.
                        IsSumTotal = t.IsSumTotal,
                        Person = t.Person,
                        BillDate = t.BillDate,
                        BillNo = t.BillNo,
                        TTMSGoodCode = t.TTMSGoodCode,
                        TTMSGoodTitle = t.TTMSGoodTitle,
                        ReportSegmentTitle = t.ReportSegmentTitle,
                        Toll = t.Toll,
                        Amount = t.Amount,
                        AmountOfDiscount = t.AmountOfDiscount,
                        Tax = t.Tax,
                        OtherToll = t.OtherToll,
                        PersonNameComments = t.PersonNameComments,
                        GenericDoc = t.GenericDoc,
                        SubAggregatedTTMS = t.SubAggregatedTTMS,
                        ErrorText = t.ErrorText
                    }).OrderBy(p => p.DocNo).ThenBy(p => p.DocDate).ToList();
                list = val;
            }
            // The Sale chapter value is added to each total at most once per call, however many
            // rows failed.
            if (hasPersonError)
                ChapterWithPersonError += (int)ETTMSChapter.Sale;
            if (hasIncompleteInfoError)
                ChapterWithIncomplateError += (int)ETTMSChapter.Sale;
        }
    }
}
