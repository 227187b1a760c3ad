/*
 * Prepares the export transactions for the document-sending report, working in place on the
 * caller's list. Each row is first checked for person errors and missing data, and returned rows
 * have their amounts negated. Optionally, rows above LargeAmountAggregate are marked to stay per
 * invoice, and the rest are merged into one row per counterparty. Text fields are then cut to
 * fixed lengths. Any errors found set the Export chapter in the shared ChapterWithPersonError and
 * ChapterWithIncomplateError counters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using NHibernate;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Book;
using Solvorio.Sale;
using Solvorio.Purchase;
using Solvorio.Treasury;
using Solvorio.AccessControl;


using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Solvorio.Contract;

namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        // آماده سازی معاملات مشمول گزارش ارسال اسناد
        private  void RptExportPrepare(bool IsAggregateByPerson, bool IsAggregateLargeAmounts,FileInfo ttmsSrcFile, ref List<CTTMSExport> ExportList)
        {
            var HasPersonError = false;
            var HasMissingError = false;

            // Both detectors run on every row because they are separate if statements, so each row
            // gets its own error marks even once a flag is already set.
            foreach (CTTMSExport att in ExportList)
            {
                // انتقال خطای اطلاعات طرف حساب به مجموع معاملات
                if (DetectExportPersonErrors(att, ttmsSrcFile, ""))
                    HasPersonError = true;



                if (DetectExportErrors(att, ttmsSrcFile))
                    HasMissingError = true;

                // Returned rows are negated so later sums net them against sales, e.g. a 1200 sale
                // and a 500 return for the same person aggregate to 700.
                if (att.IsReturned)
                {
                    att.AmountAccordingLicence *= -1;
                    att.AmountAccordingOffice *= -1;
                    att.AmountOfDiscount *= -1;
                    att.Tax *= -1;
                    att.Toll *= -1;
                    att.OtherToll *= -1;
                }

                // This check runs after negation, and a zero office amount counts as missing data.
                if (att.AmountAccordingOffice == 0)
                    HasMissingError = true;
            }

            if (IsAggregateLargeAmounts)
            {
                // The comparison is strict, so a row whose Amount equals LargeAmountAggregate is
                // still aggregated by person.
                var LargeAmount = ExportList.Where(c => c.Amount > LargeAmountAggregate);

                // The rows are marked in place and stay in ExportList, so the grouping below must
                // exclude them explicitly.
                foreach (CTTMSBase ebb in LargeAmount as IEnumerable<CTTMSExport>)
                {
                    ebb.ReportSegmentTitle = "مبالغ بزرگتر از حد نصاب معاملات كوچك به تفكيك فاكتور";
                    ebb.IsLargeAmount = true;
                }
            }
            if (IsAggregateByPerson)
            {
                // Marked large rows are set aside before grouping and appended unchanged
                // afterwards, so they remain one row per invoice.
                List<CTTMSExport> LargeAmount = new List<CTTMSExport>();
                if (IsAggregateLargeAmounts)
                    LargeAmount = ExportList.Where(c => c.IsLargeAmount).ToList();
                // The key is the SSN if valid, else the economic code if valid, else "ID=" plus
                // the person ID. Rows with no person therefore share one group. Descriptive fields
                // come from the first row with the group's largest Amount, and amounts are summed.
                // The source IDs are kept in SubAggregatedTTMS. Because of ref, the caller's list
                // is replaced.
                ExportList =
            ExportList.Where(c => !IsAggregateLargeAmounts || !c.IsLargeAmount).GroupBy(c => c.Person?.ValidateSSN(false) ?? false ?
                c.Person.SSN : (c.Person?.ValidateEconomyCode() ?? false ?
                c.Person.EconomicalCode : string.Format("ID={0}", c.Person?.ID))).Select(x => new CTTMSExport
                {
                    Person = x.First(c => c.Amount == x.Max(m => m.Amount)).Person,
                    GoodType = x.First(c => c.Amount == x.Max(m => m.Amount)).GoodType,
                    TTMSGoodCode = x.First(c => c.Amount == x.Max(m => m.Amount)).TTMSGoodCode,
                    TTMSGoodTitle = x.First(c => c.Amount == x.Max(m => m.Amount)).TTMSGoodTitle,
                    City = x.First(c => c.Amount == x.Max(m => m.Amount)).City,
                    CountryCode = x.First(c => c.Amount == x.Max(m => m.Amount)).CountryCode,
                    CuretageDate = x.First(c => c.Amount == x.Max(m => m.Amount)).CuretageDate,
                    CuretageNO = x.First(c => c.Amount == x.Max(m => m.Amount)).CuretageNO,

                    DeliverAddress = x.First(c => c.Amount == x.Max(m => m.Amount)).DeliverAddress,
                    ExportSaleType = x.First(c => c.Amount == x.Max(m => m.Amount)).ExportSaleType,
                    InputOutputCustomsCode = x.First(c => c.Amount == x.Max(m => m.Amount)).InputOutputCustomsCode,

                    EvaluationCustomsCode = x.First(c => c.Amount == x.Max(m => m.Amount)).EvaluationCustomsCode,
                    LCDate = x.First(c => c.Amount == x.Max(m => m.Amount)).LCDate,
                    LCNO = x.First(c => c.Amount == x.Max(m => m.Amount)).LCNO,
                    State = x.First(c => c.Amount == x.Max(m => m.Amount)).State,

                    AmountAccordingOffice = x.Sum(c => c.AmountAccordingOffice),
                    AmountAccordingLicence = x.Sum(c => c.AmountAccordingLicence),
                    AmountOfDiscount = x.Sum(c => c.AmountOfDiscount),
                    Tax = x.Sum(c => c.Tax),
                    Toll = x.Sum(c => c.Toll),
                    OtherToll = x.Sum(c => c.OtherToll),

                    ReportSegmentTitle = "معاملات تجميع شده بر اساس طرف معامله",
                    SubAggregatedTTMS = x.Select(c => c.ID).ToList(),
                }).ToList();
                if (IsAggregateLargeAmounts)
                {
                    if (LargeAmount != null) ExportList.AddRange(LargeAmount);
                }
            }

            // BillNo and BillDate are not copied into aggregated rows, so here they become empty
            // strings. Person truncation changes Person objects that other rows may share.
            ExportList.ForEach(x =>
            {
                x.DeliverAddress = x.DeliverAddress?.MaxLen(80) ?? "";
                if (x.Person != null)
                {
                    x.Person.CompanyName = x.Person?.CompanyName?.MaxLen(50) ?? "";
                    x.Person.FName = x.Person?.FName?.MaxLen(50) ?? "";
                    x.Person.LName = x.Person?.LName?.MaxLen(50) ?? "";
                }
                x.TTMSGoodTitle = x.TTMSGoodTitle?.MaxLen(100) ?? "";
                x.BillNo = x.BillNo?.RemoveSeperatorChars().MaxLen(50) ?? "";
                x.BillDate = x.BillDate?.MaxLen(10) ?? "";
            });
            // The Export chapter value is added to the shared counters only when at least one row
            // had that kind of error.
            if (HasPersonError) ChapterWithPersonError += (int)ETTMSChapter.Export;
            if (HasMissingError) ChapterWithIncomplateError += (int)ETTMSChapter.Export;
        }

    }
}
