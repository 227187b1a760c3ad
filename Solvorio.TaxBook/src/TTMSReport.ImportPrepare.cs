/*
 * Prepares the list of import rows for the report. A first pass checks each row for person errors
 * and incomplete data and flips the amount fields of returned rows to negative. Rows above the
 * small-transaction limit can then be flagged as large, and rows can be merged into one row per
 * counterparty. A final pass limits the lengths of text fields. Error flags from the first pass
 * are added to the shared chapter error counters.
 */
namespace Solvorio.TaxBook
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Solvorio.Common;
    using Solvorio.Kernel;
    using Solvorio.Purchase;
    using Solvorio.Sale;
    using NHibernate;
    using NHibernate.Criterion;
    using Solvorio.AccessControl;
    using Solvorio.Resource;
    using Solvorio.Book;
    using Solvorio.Person;

    public partial class TTMSReport
    {
        /// <summary>
        /// The list is passed by ref because aggregation by person replaces it with a new list, and
        /// the caller must get that new list.
        /// </summary>
        private void RptImportPrepare(
            bool IsAggregateByPerson,
            bool IsAggregateLargeAmounts,
            FileInfo ttmsSrcFile,
            ref List<CTTMSImport> ImportList)
        {
            // These flags gather results over all rows, so one bad row marks the whole import
            // chapter.
            var isPersonError = false;
            var isIncomplateImport = false;
            foreach (var item in ImportList)
            {
                // Each check runs for every row, even after a flag is set, so that every row is
                // checked.
                if (DetectImportPersonErrors(item, ttmsSrcFile, ""))
                    isPersonError = true;

                if (DetectImportErrors(item, ttmsSrcFile))
                    isIncomplateImport = true;

                // Returned rows get negative amounts so that later per-person sums subtract them.
                if (item.IsReturned)
                {
                    item.AmountAccordingLicence *= -1;
                    item.AmountAccordingOffice *= -1;
                    item.AmountOfDiscount *= -1;
                    item.Tax *= -1;
                    item.Toll *= -1;
                    item.OtherToll *= -1;
                }
                // A zero office amount counts as incomplete whatever DetectImportErrors returned.
                if (item.AmountAccordingOffice == 0)
                    isIncomplateImport = true;

            }
            // The comparison is strict, so a row whose Amount equals LargeAmountAggregate is not
            // flagged as large.
            if (IsAggregateLargeAmounts)
            {
                var largeAmounts = ImportList
                            .Where(c => c.Amount > LargeAmountAggregate);

                foreach (var item in largeAmounts)
                {
                    item.ReportSegmentTitle = "مبالغ بزرگتر از حد نصاب معاملات كوچك به تفكيك فاكتور";
                    item.IsLargeAmount = true;
                }
            }

            // The large rows are copied to their own list before the grouping below reassigns
            // ImportList.
            if (IsAggregateByPerson)
            {
                //------------ includes aggregate report from big bill numbers;
                var largeChapter21Items = ImportList.Where(c => c.IsLargeAmount == true).ToList();

                // Rows are grouped by SSN when ValidateSSN(false) accepts it, otherwise by
                // economic code when it is valid, otherwise by "ID=" plus the person ID.
                // Descriptive fields come from the first row with the group's largest Amount, so
                // for amounts 100, 300 and 300 the first 300 row is used. Money fields are summed,
                // and SubAggregatedTTMS keeps the merged row IDs. When large rows are aggregated
                // separately, they are kept out of this grouping and are appended unmerged
                // afterwards.
                ImportList = ImportList
                            .Where(c => !IsAggregateLargeAmounts || c.IsLargeAmount != true)
                            .GroupBy(c => (c.Person?.ValidateSSN(false) ?? false) ?
                                c.Person.SSN :
                                ((c.Person?.ValidateEconomyCode() ?? false) ? c.Person.EconomicalCode : $"ID={c.Person?.ID}"))
                            .Select(x => new CTTMSImport
                            {
                                Person = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).Person,
                                GoodType = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).GoodType,
                                TTMSGoodCode = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).TTMSGoodCode,
                                TTMSGoodTitle = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).TTMSGoodTitle,
                                City = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).City,
                                CountryCode = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).CountryCode,
                                CuretageDate = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).CuretageDate,
                                CuretageNO = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).CuretageNO,
                                DeliverAddress = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).DeliverAddress,
                                ImportPurchaseType = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).ImportPurchaseType,
                                InputOutputCustomsCode = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).InputOutputCustomsCode,
                                EvaluationCustomsCode = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).EvaluationCustomsCode,
                                LCDate = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).LCDate,
                                LCNO = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).LCNO,
                                State = x.First(c1 => c1.Amount == x.Max(m => m.Amount)).State,
                                AmountAccordingOffice = x.Sum(c => c.AmountAccordingOffice),
                                AmountAccordingLicence = x.Sum(c => c.AmountAccordingLicence),
                                AmountOfDiscount = x.Sum(c => c.AmountOfDiscount),
                                Tax = x.Sum(c => c.Tax),
                                Toll = x.Sum(c => c.Toll),
                                OtherToll = x.Sum(c => c.OtherToll),
                                ReportSegmentTitle = "معاملات تجميع شده بر اساس طرف معامله",
                                SubAggregatedTTMS = x.Select(c => c.ID).ToList()
                            }).ToList();

                //------------ includes aggregate report from big bill numbers;
                if (IsAggregateLargeAmounts && largeChapter21Items != null)
                    ImportList.AddRange(largeChapter21Items);
            }

            // This runs after aggregation, so merged rows and appended large rows also get length
            // limits. Null text becomes an empty string.
            ImportList.ForEach(x =>
            {
                if (x.Person != null)
                {
                    x.Person.CompanyName = x.Person?.CompanyName?.MaxLen(50) ?? "";
                    x.Person.FName = x.Person?.FName?.MaxLen(50) ?? "";
                    x.Person.LName = x.Person?.LName?.MaxLen(50) ?? "";
                }
                x.TTMSGoodTitle = x.TTMSGoodTitle?.MaxLen(100) ?? "";
                // Separator characters are removed before the length limit is applied, so the
                // limit counts only the characters that remain.
                x.BillNo = (x.BillNo?.RemoveSeperatorChars())?.MaxLen(50) ?? "";
                x.BillDate = x.BillDate?.MaxLen(10) ?? "";
            });

            // The import chapter's enum value is added to the shared counter.
            if (isPersonError)
                ChapterWithPersonError += (int)ETTMSChapter.Import;
            if (isIncomplateImport)
                ChapterWithIncomplateError += (int)ETTMSChapter.Import;
        }
    }
}
