/*
 * Prepares contract-out and contract-in rows for the report. Each method makes a validation pass
 * over its list, negates the money fields of returned rows, optionally marks large-amount rows and
 * regroups the others by counterparty, then shortens and cleans the counterparty text fields. Both
 * methods take the list by ref and, when grouping by person, replace it with a new list, so
 * callers must read the list after the call. Findings are recorded by adding the chapter's enum
 * value to the shared ChapterWithPersonError, ChapterWithIncomplateError and ChapterWithDateError
 * fields.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using System.Data;
using System.IO;
using NHibernate;
using Solvorio.Kernel;
using Solvorio.Book;
using Stimulsoft.Report;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Resources;
using NHibernate.Criterion;
using static System.Net.Mime.MediaTypeNames;
#endregion




namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        /// <summary>
        /// Contract-out rows reach their contract through Contract. The steps run in a fixed order:
        /// validate and flip signs, mark large amounts, group by person, then clean text fields.
        /// </summary>
        private void RptContractOutPrepare(bool IsAggregateByPerson, bool IsAggregateLargeAmounts, FileInfo ttmsSrcFile, ref List<CTTMSContractOut> contractOutList)
        {
            // These flags gather results over the whole list, so a chapter is added at most once
            // per call however many rows fail.
            bool errorFound = false;
            bool errorFoundInAmount = false;
            bool errorFoundInPeriod = false;

            foreach (var newDataItem in contractOutList)
            {
                if (DetectContractInPersonErrors(newDataItem.Contract))
                {
                    errorFound = true;
                }

                // Returned rows get every money field negated so that later per-person sums net
                // them out. For example, a 1000 bill and a 300 return in one group sum to 700.
                if (newDataItem.IsReturned)
                {
                    newDataItem.ConfimedBillAmount = newDataItem.ConfimedBillAmount * -1;
                    newDataItem.Deductible = newDataItem.Deductible * -1;
                    newDataItem.Tax = newDataItem.Tax * -1;
                    newDataItem.Toll = newDataItem.Toll * -1;
                    newDataItem.OtherToll = newDataItem.OtherToll * -1;

                }
                // This check runs after the sign flip, so a zero amount is caught whether or not
                // the row is returned.
                if (newDataItem.ConfimedBillAmount == 0)
                {
                    errorFoundInAmount = true;
                }

                // The quarter number is the month divided by 3 and rounded up: month 5 gives
                // ceil(1.67) = 2 and month 7 gives 3. The row is flagged when the document date
                // and the confirm date fall in different quarters.
                double docDateTrimester = Math.Ceiling(CalrenorDateTime.ToMonth(newDataItem.DocDate) / 3.0);
                double confirmDateTrimester = Math.Ceiling(CalrenorDateTime.ToMonth(newDataItem.ContractBillConfrimDate) / 3.0);

                if (docDateTrimester != confirmDateTrimester)
                {
                    errorFoundInPeriod = true;

                }
            }
            // Only rows with Amount strictly above LargeAmountAggregate are marked. A row equal to
            // the limit stays with the small deals.
            if (IsAggregateLargeAmounts)
            {
                foreach (var item in contractOutList.Where(c => c.Amount > this.LargeAmountAggregate))
                {
                    CTTMSBase newItem = item as CTTMSBase;
                    newItem.ReportSegmentTitle = "مبالغ بزرگتر از حد نصاب معاملات كوچك به تفكيك فاكتور";
                    newItem.IsLargeAmount = true;
                }
            }

            if (IsAggregateByPerson)
            {
                // This copy of the marked rows is taken before the list is replaced, so those rows
                // can be added back as single invoices after grouping.
                var largeAmountSalesInvoices = contractOutList.Where(c => c.IsLargeAmount && c.IsLargeAmount == true).ToList();

                // The group key is the valid SSN, else the valid economic code, else "ID=" plus
                // the person ID. A row with no person gets the key "ID=". Each grouped row takes
                // its contract from the first row with the group's largest Amount and sums the
                // money fields. SubAggregatedTTMS keeps the IDs of the source rows. When
                // large-amount marking is off, the filter lets every row through.
                contractOutList = contractOutList.Where(c => !IsAggregateLargeAmounts || c.IsLargeAmount == false).GroupBy(c => c.Person?.ValidateSSN() == true ? c.Person.SSN :
                  (c.Person?.ValidateEconomyCode() == true ? c.Person.EconomicalCode : "ID=" + c.Person?.ID)).Select(x => new CTTMSContractOut
                  {
                      Contract = x.First(c => c.Amount == x.Max(m => m.Amount)).Contract,
                      ConfimedBillAmount = x.Sum(c => c.ConfimedBillAmount),
                      Deductible = x.Sum(c => c.Deductible),
                      Tax = x.Sum(c => c.Tax),
                      Toll = x.Sum(c => c.Toll),
                      OtherToll = x.Sum(c => c.OtherToll),
                      ReportSegmentTitle = "معاملات تجميع شده بر اساس طرف معامله",
                      SubAggregatedTTMS = x.Select(v => v.ID).ToList()

                  }).ToList();

                // Large deals are put back only when large-amount marking was on; without it
                // they were grouped with the rest.
                if (IsAggregateLargeAmounts && largeAmountSalesInvoices != null)
                {
                    contractOutList.AddRange(largeAmountSalesInvoices);
                }
            }
            // Cleanup runs over the final list, including grouped and re-added rows. Title is
            // capped at 50 characters, address at 80, phone and mobile at 20 after separators are
            // removed, and postal code at 10. A null phone or postal field becomes an empty
            // string.
            contractOutList.ForEach(x =>
            {
                x.Contract.Title = x.Contract.Title.MaxLen(50);
                x.Contract.PersonSide.Address = x.Contract.PersonSide?.Address.MaxLen(80) ?? "";
                x.Contract.PersonSide.Tel = x.Contract.PersonSide.Tel?.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Contract.PersonSide.Mobile = x.Contract.PersonSide.Mobile?.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Contract.PersonSide.PostalCode = x.Contract.PersonSide.PostalCode?.RemoveSeperatorChars().MaxLen(10) ?? "";
                // An empty phone falls back to the mobile number, which has already been cleaned
                // and may itself be empty.
                if (CalrenorOther.Empty(x.Contract.PersonSide.Tel))
                {
                    x.Contract.PersonSide.Tel = x.Contract.PersonSide.Mobile;
                }
                // Name parts are shortened only when Name is over 50 characters. A non-real person
                // gets CompanyName cut to 50.
                if (x.Contract.PersonSide?.Name.Length > 50)
                {
                    if (x.Contract.PersonSide.PersonType != EPersonType.Real)
                    {
                        x.Contract.PersonSide.CompanyName = x.Contract.PersonSide?.CompanyName.MaxLen(50) ?? "";
                    }
                    else
                    {
                        // LName is filled from Name, limited to 50 minus the length of FName. For
                        // example, a 12-character FName leaves room for 38. Both parts are then
                        // capped at 50.
                        x.Contract.PersonSide.LName = x.Contract.PersonSide?.Name.MaxLen(50 - x.Contract.PersonSide.FName.Length) ?? "";
                        x.Contract.PersonSide.FName = x.Contract.PersonSide?.FName.MaxLen(50) ?? "";
                        x.Contract.PersonSide.LName = x.Contract.PersonSide?.LName.MaxLen(50) ?? "";
                    }

                }
            });


            // The chapter value is added once per call, for each kind of error found.
            if (errorFound)
            {
                ChapterWithPersonError += (int)ETTMSChapter.ContractOut;
            }
            if (errorFoundInAmount)
            {
                ChapterWithIncomplateError += (int)ETTMSChapter.ContractOut;
            }
            if (errorFoundInPeriod)
            {
                ChapterWithDateError += (int)ETTMSChapter.ContractOut;
            }

        }


        /// <summary>
        /// Does the same work for contract-in rows, which reach their contract through ContractObj,
        /// in the same order of steps.
        /// </summary>
        private void RptContractInPrepare(bool IsAggregateByPerson, bool IsAggregateLargeAmounts, FileInfo ttmsSrcFile, ref List<CTTMSContractIn> contractInList)
        {

            bool errorFound = false;
            bool errorFoundInAmount = false;
            bool errorFoundInPeriod = false;

            // Person errors, sign flipping for returned rows and the quarter comparison follow the
            // same rules as for contract-out rows.
            foreach (var newDataItem in contractInList)
            {
                if (DetectContractInPersonErrors(newDataItem.ContractObj))
                {
                    errorFound = true;
                }
                if (newDataItem.IsReturned)
                {
                    newDataItem.ConfimedBillAmount = newDataItem.ConfimedBillAmount * -1;
                    newDataItem.Deductible = newDataItem.Deductible * -1;
                    newDataItem.Tax = newDataItem.Tax * -1;
                    newDataItem.Toll = newDataItem.Toll * -1;
                    newDataItem.OtherToll = newDataItem.OtherToll * -1;

                }

                double docDateTrimester = Math.Ceiling(CalrenorDateTime.ToMonth(newDataItem.DocDate) / 3.0);
                double confirmDateTrimester = Math.Ceiling(CalrenorDateTime.ToMonth(newDataItem.ContractBillConfrimDate) / 3.0);

                if (docDateTrimester != confirmDateTrimester)
                {
                    errorFoundInPeriod = true;

                }


            }
            // Rows with Amount strictly above LargeAmountAggregate get the large-amount title and
            // flag.
            if (IsAggregateLargeAmounts)
            {
                foreach (var item in contractInList.Where(c => c.Amount > this.LargeAmountAggregate))
                {
                    CTTMSBase newItem = item as CTTMSBase;
                    newItem.ReportSegmentTitle = "مبالغ بزرگتر از حد نصاب معاملات كوچك به تفكيك فاكتور";
                    newItem.IsLargeAmount = true;
                }
            }

            if (IsAggregateByPerson)
            {
                // The marked rows are saved before the list is replaced, so they can be appended
                // unchanged after grouping.
                var largeAmountSalesInvoices = contractInList.Where(c => c.IsLargeAmount && c.IsLargeAmount == true).ToList();

                // Uses the same key order as for contract-out rows: SSN, then economic code, then
                // "ID=" plus the person ID. Grouped rows take the ContractObj of the first row
                // with the largest Amount and hold the summed money fields.
                contractInList = contractInList.Where(c => !IsAggregateLargeAmounts || c.IsLargeAmount == false).GroupBy(c => c.Person?.ValidateSSN() == true ? c.Person.SSN :
                  (c.Person?.ValidateEconomyCode() == true ? c.Person.EconomicalCode : "ID=" + c.Person?.ID)).Select(x => new CTTMSContractIn
                  {
                      ContractObj = x.First(c => c.Amount == x.Max(m => m.Amount)).ContractObj,
                      ConfimedBillAmount = x.Sum(c => c.ConfimedBillAmount),
                      Deductible = x.Sum(c => c.Deductible),
                      Tax = x.Sum(c => c.Tax),
                      Toll = x.Sum(c => c.Toll),
                      OtherToll = x.Sum(c => c.OtherToll),
                      ReportSegmentTitle = "معاملات تجميع شده بر اساس طرف معامله",
                      SubAggregatedTTMS = x.Select(v => v.ID).ToList()

                  }).ToList();

                if (IsAggregateLargeAmounts && largeAmountSalesInvoices != null)
                {
                    contractInList.AddRange(largeAmountSalesInvoices);
                }
            }
            // The same length limits and phone fallback as for contract-out rows apply to every
            // final row.
            contractInList.ForEach(x =>
            {
                x.ContractObj.Title = x.ContractObj.Title.MaxLen(50);
                x.ContractObj.PersonSide.Address = x.ContractObj.PersonSide?.Address.MaxLen(80) ?? "";
                x.ContractObj.PersonSide.Tel = x.ContractObj.PersonSide.Tel?.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.ContractObj.PersonSide.Mobile = x.ContractObj.PersonSide.Mobile?.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.ContractObj.PersonSide.PostalCode = x.ContractObj.PersonSide.PostalCode?.RemoveSeperatorChars().MaxLen(10) ?? "";
                if (CalrenorOther.Empty(x.ContractObj.PersonSide.Tel))
                {
                    x.ContractObj.PersonSide.Tel = x.ContractObj.PersonSide.Mobile;
                }
                if (x.ContractObj.PersonSide?.Name.Length > 50)
                {
                    if (x.ContractObj.PersonSide.PersonType != EPersonType.Real)
                    {
                        x.ContractObj.PersonSide.CompanyName = x.ContractObj.PersonSide?.CompanyName.MaxLen(50) ?? "";
                    }
                    else
                    {
                        x.ContractObj.PersonSide.LName = x.ContractObj.PersonSide?.Name.MaxLen(50 - x.ContractObj.PersonSide.FName.Length) ?? "";
                        x.ContractObj.PersonSide.FName = x.ContractObj.PersonSide?.FName.MaxLen(50) ?? "";
                        x.ContractObj.PersonSide.LName = x.ContractObj.PersonSide?.LName.MaxLen(50) ?? "";
                    }

                }
            });
            // The ContractIn chapter value is added to each shared error field whose flag was set
            // during this call.
            if (errorFound)
            {
                ChapterWithPersonError += (int)ETTMSChapter.ContractIn;
            }
            if (errorFoundInAmount)
            {
                ChapterWithIncomplateError += (int)ETTMSChapter.ContractIn;
            }
            if (errorFoundInPeriod)
            {
                ChapterWithDateError += (int)ETTMSChapter.ContractIn;
            }

        }


    }
}
