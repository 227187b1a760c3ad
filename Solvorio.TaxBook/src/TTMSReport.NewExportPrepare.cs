/*
 * Collects the report period's documents, from StartTime to EndTime, into per-type lists ordered
 * by ID. Rent documents are also normalized and checked before they are added. PrepareData reads
 * each document type in turn, and rents are cleaned in parallel before being filtered by amount.
 * The lists and the period bounds are shared with the rest of the partial class.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        #region Prepare

        /// <summary>
        /// Appends to the existing lists and never clears them first, so calling it twice for the
        /// same period adds every document twice.
        /// </summary>
        public void PrepareData()
        {
            bool inComplateError = false;
            bool personError = false;

            // Main Sale
            var mainSaleData = Context.T.D.GetDocuments(Context.T.DocTypeSale, StartTime, EndTime).Cast<CTTMSSale>()
                .GroupBy(s => new { s.Person, s.IsDraftDoc }).SelectMany(gr => gr).OrderBy(s => s.ID);

            // Every sale in each person and draft-flag group is kept. Ordering by ID is
            // applied after grouping, so the final order does not depend on the order
            // GetDocuments returns.
            sales.AddRange(mainSaleData);

            // Main Purchase
            var mainPurchaseData = Context.T.D.GetDocuments(Context.T.DocTypePurchase, StartTime, EndTime).Cast<CTTMSPurchase>()
                .OrderBy(s => s.ID);

            purchases.AddRange(mainPurchaseData);

            // Main Export
            var exportData = Context.T.D.GetDocuments(Context.T.DocTypeExport, StartTime, EndTime).Cast<CTTMSExport>()
                .OrderBy(s => s.ID);

            exports.AddRange(exportData);

            // Main Import
            var importData = Context.T.D.GetDocuments(Context.T.DocTypeImport, StartTime, EndTime).Cast<CTTMSImport>()
                .OrderBy(s => s.ID);

            importes.AddRange(importData);

            // Main ContractIn
            var contractInData = Context.T.D.GetDocuments(Context.T.DocTypeContractIn, StartTime, EndTime)
                .Cast<CTTMSContractIn>().OrderBy(s => s.ID);

            contractsIn.AddRange(contractInData);

            // Main ContractOut
            var contractOutData = Context.T.D.GetDocuments(Context.T.DocTypeContractOut, StartTime, EndTime)
                .Cast<CTTMSContractOut>().OrderBy(s => s.ID);

            contractsOut.AddRange(contractOutData);

            // EstatActivity
            var estateActivityData = Context.T.D.GetDocuments(Context.T.DocTypeEstateActivity, StartTime, EndTime)
                .Cast<CTTMSEstateActivity>().OrderBy(s => s.ID);

            estateActivities.AddRange(estateActivityData);

            // Rent
            var rentData = Context.T.D.GetDocuments(Context.T.DocTypeRent, StartTime, EndTime).Cast<CTTMSRent>();


            // اصلاح پارامترهای اضافی
            Parallel.ForEach(rentData, x =>
            {
                // Both flags are only ever set to true inside the loop, so concurrent writes from
                // parallel iterations cannot undo each other.
                if (DetectRentError(x) == true)
                    inComplateError = true;

                // The address is checked only when it is non-empty. Under 10 characters it is
                // flagged, and over 80 the cleaned value is stored on Rental.Address, so a
                // 95-character address goes through MaxLen(80).
                if (!x.Address.Empty())
                {
                    if (x.Address.Length < 10)
                        personError = true;
                    else if (x.Address.Length > 80)
                        x.Rental.Address = x.Address.MaxLen(80);
                }
                // حذف خط تیره جدا کننده
                x.Rental.Tel = x.Rental.Tel?.RemoveSeperatorChars().MaxLen(20) ?? "";
                // Each field has its separator characters removed and is then passed to MaxLen
                // with its own limit, and a null becomes an empty string.
                x.Rental.TelCode = x.Rental.TelCode?.RemoveSeperatorChars().MaxLen(4) ?? "";
                x.Rental.PostalCode = x.Rental.PostalCode?.RemoveSeperatorChars().MaxLen(10) ?? "";
                x.Rental.PartRegistration = x.Rental.PartRegistration?.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Rental.MainRegistedPlak = x.Rental.MainRegistedPlak?.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Rental.SubRegistedPlak = x.Rental.SubRegistedPlak?.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Rental.BuildingID = x.Rental.BuildingID?.RemoveSeperatorChars().MaxLen(20) ?? "";
                // Person fields are cleaned only when a person is attached, because this block
                // dereferences Rental.Person directly.
                if (x.Rental.Person != null)
                {
                x.Rental.Person.Address = x.Rental?.Person?.Address?.MaxLen(80) ?? "";
                x.Rental.Person.CompanyName = x.Rental?.Person?.CompanyName?.MaxLen(50) ?? "";
                x.Rental.Person.FName = x.Rental?.Person?.FName?.MaxLen(50) ?? "";
                x.Rental.Person.LName = x.Rental?.Person?.LName?.MaxLen(50) ?? "";
                x.Rental.Person.Tel = x.Rental?.Person?.Tel?.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Rental.Person.Mobile = x.Rental?.Person?.Mobile?.RemoveSeperatorChars().MaxLen(20) ?? "";
                x.Rental.Person.PostalCode = x.Rental?.Person?.PostalCode?.RemoveSeperatorChars().MaxLen(10) ?? "";
                // This runs after both phones are cleaned, so an empty Tel takes the
                // already-cleaned Mobile.
                if ((x.Rental?.Person?.Tel).Empty()) x.Rental.Person.Tel = x.Rental?.Person?.Mobile;
                }
            });

            // A rent is kept only when Amount is strictly greater than LargeAmountAggregate, so
            // with a threshold of 1000 an amount of exactly 1000 is dropped.
            rents.AddRange(rentData.Where(x => x.Amount > LargeAmountAggregate)
                .OrderBy(s => s.ID));
        }

        #endregion
    }
}
