/*
 * Turns purchase documents into data for the web layer: it lists the distinct hints used by one
 * document type, loads or creates a document, and flattens a document into a nested ViewModel.
 * GetHints and GetPurchaseDoc pass their work to CalrenorOther.RunAsync and return its task, so
 * the database work happens inside that delegate. ConvertPurchaseDocToViewModel is synchronous. It
 * hands each child collection to a converter for that kind of child:
 * ConvertPurchaseDocItemToViewModel for items, _treasuryRepository.ConvertDocItemToViewModel for
 * accounting doc items and ConvertApxToViewModel for apxes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Purchase;
using Solvorio.Treasury;

namespace Solvorio.WebData.Repositories
{
    public partial class PurchaseRepository : IPurchaseRepository
    {
        /// <summary>
        /// Returns the sorted, distinct, non-null Hint values stored for the given document type.
        /// The type check runs before RunAsync, so a wrong type throws when the method is called,
        /// not when the task is awaited. IsAssignableFrom returns false for a null type, so a null
        /// argument throws here too.
        /// </summary>
        public Task<IList<string>> GetHints(System.Type xPurchaseDoc)
        {
            if (!typeof(CAbstractPurchaseDoc).IsAssignableFrom(xPurchaseDoc)) throw new System.Exception("PurchaseDoc is not assignable to CAbstractPurchaseDoc");
            return CalrenorOther.RunAsync(() => 
            {
                // Each call opens its own session and closes it once the list has been read, so no
                // session outlives the call.
                DBSession s = new DBSession(false, true);
                // The entity name in the FROM clause is the type's full name from ToString. For
                // example, passing CPurchaseOrder queries the Solvorio.Purchase.CPurchaseOrder
                // entity and returns each distinct hint once, in alphabetical order.
                var hints = s.GetList<string>("Select distinct sd.Hint From " + xPurchaseDoc?.ToString() + " sd Where sd.Hint is not Null Order by sd.Hint");
                s.Close();
                return hints;
            });
        }

        /// <summary>
        /// An ID of 0, which is also the default, asks for a new unsaved document of the given
        /// type. Any other ID loads the existing document of that type.
        /// </summary>
        public Task<CAbstractPurchaseDoc> GetPurchaseDoc(System.Type xPurchaseDocType, int xID = 0)
            => CalrenorOther.RunAsync(() => xID == 0 ? 
                CAbstractPurchaseDoc.NewPurchaseDoc(xPurchaseDocType) : 
                CAbstractPurchaseDoc.GetPurchaseDocByID(xPurchaseDocType, xID));

        /// <summary>
        /// A null document is not supported, because ID, GenericDoc and GenLdItems are read without
        /// null checks and would throw first.
        /// </summary>
        public ViewModel ConvertPurchaseDocToViewModel(CAbstractPurchaseDoc xPurchaseDoc)
        {
            // Each lookup (Vendor, PurchaseAgent and their SubSb, Center, Place, Project,
            // CustomSubSb) becomes a nested ViewModel marked IsLeaf, or null when the lookup is
            // absent. A Code of 0 is sent as an empty string, so Code 1203 gives "1203" and Code 0
            // gives "". RefDoc.ID falls back to -1 when there is no RefDocID. DocStatus is sent as
            // its integer value, Readonly is the inverse of CanEdit, and RefDoc.DocTypeTitle
            // interpolates RefDocNo and RefDocDate into a fixed display label.
            var vm = new ViewModel
            {
                { "ID", xPurchaseDoc.ID },
                { "CurrentCurrency", xPurchaseDoc?.CurrentCurrency },
                { "CurrencyAgreementRate", xPurchaseDoc?.CurrencyAgreementRate ?? "" },
                { "CurrentCurrencyTitle", xPurchaseDoc?.CurrentCurrencySymbol + " - " + xPurchaseDoc?.CurrentCurrencyTitle },
                { "DocNo", xPurchaseDoc.DocNo },
                { "DocType", xPurchaseDoc.DocType },
                { "ObjVer", xPurchaseDoc.ObjVer },
                { "IsIdle", xPurchaseDoc.IsIdle },
                { "UserAllowConfirm", xPurchaseDoc?.UserAllowConfirm() ?? false },
                { "Comments", xPurchaseDoc.Comments },
                { "DocDate", xPurchaseDoc.DocDate },
                { "DocKind", xPurchaseDoc.DocKind },
                { "DocStatus", (int)xPurchaseDoc.DocStatus },
                { "DocStatusTitle", xPurchaseDoc.DocStatusTitle },
                { "DocDescription", xPurchaseDoc.DocDescription },
                { "Readonly", !xPurchaseDoc.CanEdit },
                { "HasGenLdItems", xPurchaseDoc.GenLdItems.Any() },
                { "RefDoc", new ViewModel
                    {
                        { "ID", xPurchaseDoc?.RefDocID ?? -1 },
                        { "DocDate", xPurchaseDoc?.RefDocDate },
                        { "DocNo", xPurchaseDoc?.RefDocNo },
                        { "DocTypeTitle", $"درخواست شماره {xPurchaseDoc?.RefDocNo} - تاريخ {xPurchaseDoc?.RefDocDate}" },
                        { "Comments", xPurchaseDoc?.RefDoc?.Comments ?? "" }
                    }
                },
                { "GenericDoc", new ViewModel
                    {
                        { "GenLdRefNo", xPurchaseDoc.GenericDoc.GenLdRefNo },
                        { "RefDocID", xPurchaseDoc.RefDocID },
                        { "RefDocType", xPurchaseDoc.RefDoc?.DocType ?? "" }
                    }
                },
                { "Vendor", xPurchaseDoc.Vendor != null ? new ViewModel
                    {
                        { "ID", xPurchaseDoc.Vendor.ID },
                        { "Name", xPurchaseDoc.Vendor.Name },
                        { "IsLeaf", true },
                        { "IsReal", xPurchaseDoc.Vendor.IsReal },
                        { "Address", xPurchaseDoc.Vendor.Address },
                        { "SubSb", xPurchaseDoc.Vendor.SubSb != null ? new ViewModel
                            {
                                { "ID", xPurchaseDoc.Vendor.SubSb.ID },
                                { "Code", xPurchaseDoc.Vendor.SubSb.Code != 0 ? xPurchaseDoc.Vendor.SubSb.Code.ToString() : "" },
                                { "CodeName", xPurchaseDoc.Vendor.SubSb.CodeName },
                                { "Name", xPurchaseDoc.Vendor.SubSb?.Name },
                                { "IsLeaf", true }
                            }: null
                        }
                    }: null
                },
                { "PurchaseAgent", xPurchaseDoc.PurchaseAgent != null ? new ViewModel
                    {
                        { "ID", xPurchaseDoc.PurchaseAgent.ID },
                        { "Name", xPurchaseDoc.PurchaseAgent.Name },
                        { "IsLeaf", true },
                        { "SubSb", xPurchaseDoc.PurchaseAgent.SubSb != null ? new ViewModel
                            {
                                { "ID", xPurchaseDoc.PurchaseAgent.SubSb.ID },
                                { "Code", xPurchaseDoc.PurchaseAgent.SubSb.Code != 0 ? xPurchaseDoc.PurchaseAgent.SubSb.Code.ToString() : "" },
                                { "CodeName", xPurchaseDoc.PurchaseAgent.SubSb.CodeName },
                                { "Name", xPurchaseDoc.PurchaseAgent.SubSb?.Name },
                                { "IsLeaf", true }
                            } : null
                        }
                    }: null
                },
                { "DeliveryAddress", xPurchaseDoc.DeliveryAddress },
                { "IsImport", xPurchaseDoc.IsImport },
                { "HasTax", xPurchaseDoc.HasTax },
                { "Discount", xPurchaseDoc.Discount },
                { "TotalDiscount", xPurchaseDoc.TotalDiscount },
                { "PersistTotalQty", xPurchaseDoc.PersistTotalQty },
                { "PersistTotalWeight", xPurchaseDoc.PersistTotalWeight },
                { "PersistPayableAmount", xPurchaseDoc.PersistPayableAmount },
                { "PayableAmount", xPurchaseDoc.PayableAmount },
                { "IgnorePayableAmount", xPurchaseDoc.IgnorePayableAmount },
                { "MainPayableAmount", xPurchaseDoc.MainPayableAmount },
                { "Hint", xPurchaseDoc.Hint },
                { "AttachmentCount", xPurchaseDoc.AttachmentCount },
                { "Center", xPurchaseDoc.Center != null ? new ViewModel
                    {
                        { "ID", xPurchaseDoc.Center.ID },
                        { "Code", xPurchaseDoc.Center.Code != 0 ? xPurchaseDoc.Center.Code.ToString() : "" },
                        { "CodeName", xPurchaseDoc.Center.CodeName },
                        { "Name", xPurchaseDoc.Center.Name },
                        { "IsLeaf", true },
                    }: null
                },
                { "Place", xPurchaseDoc.Place != null ? new ViewModel
                    {
                        { "ID", xPurchaseDoc.Place.ID },
                        { "Code", xPurchaseDoc.Place.Code != 0 ? xPurchaseDoc.Place.Code.ToString() : "" },
                        { "CodeName", xPurchaseDoc.Place.CodeName },
                        { "Name", xPurchaseDoc.Place.Name },
                        { "IsLeaf", true },
                    }: null
                },
                { "Project", xPurchaseDoc.Project != null ? new ViewModel
                    {
                        { "ID", xPurchaseDoc.Project.ID },
                        { "Code", xPurchaseDoc.Project.Code != 0 ? xPurchaseDoc.Project.Code.ToString() : "" },
                        { "CodeName", xPurchaseDoc.Project.CodeName },
                        { "Name", xPurchaseDoc.Project.Name },
                        { "IsLeaf", true },
                    }: null
                },
                { "CustomSubSb", xPurchaseDoc.CustomSubSb != null ? new ViewModel
                    {
                        { "ID", xPurchaseDoc.CustomSubSb.ID },
                        { "Code", xPurchaseDoc.CustomSubSb.Code != 0 ? xPurchaseDoc.CustomSubSb.Code.ToString() : "" },
                        { "CodeName", xPurchaseDoc.CustomSubSb.CodeName },
                        { "Name", xPurchaseDoc.CustomSubSb.Name },
                        { "IsLeaf", true },
                    }: null
                },
                { "PersistApxAmount", xPurchaseDoc.PersistApxAmount },
                { "TaxAmount", xPurchaseDoc.TaxAmount },
                { "TollAmount", xPurchaseDoc.TollAmount },
                { "TaxAndTollAmount", xPurchaseDoc.TaxAndTollAmount },
                { "TaxEffectiveDate", xPurchaseDoc.TaxEffectiveDate },
                { "VendorRemainAmount", xPurchaseDoc.VendorRemainAmount },
                { "VendorRemainAmountBefore", xPurchaseDoc.VendorRemainAmountBefore },
                { "Vald0", xPurchaseDoc.Vald0 },
                { "Vald1", xPurchaseDoc.Vald1 },
                { "Valb0", xPurchaseDoc.Valb0 }
            };

            // Only the first matching branch of this chain runs, so its order decides which
            // subtype's fields are used. Paid is added for the four listed types and CreditPayable
            // only for CPurchaseInvoice. For any other type these keys are absent from the model,
            // not null.
            if (xPurchaseDoc is CPurchaseInquiry _xPurchaseInquiry)
            {
                vm["Paid"] = _xPurchaseInquiry.Paid;
            }
            else if (xPurchaseDoc is CPurchaseOrder _xPurchaseOrder)
            {
                vm["Paid"] = _xPurchaseOrder.Paid;
            }
            else if (xPurchaseDoc is CPurchaseInvoice _xPurchaseInvoice)
            {
                vm["CreditPayable"] = _xPurchaseInvoice.CreditPayable;
                vm["Paid"] = _xPurchaseInvoice.Paid;
            }
            else if (xPurchaseDoc is CPurchaseRejectInvoice _xPurchaseRejectInvoice)
            {
                vm["Paid"] = _xPurchaseRejectInvoice.Paid;
            }

            // This check stands apart from the chain above, so an invoice-base document gets these
            // fields in addition to any fields added there. SaleInvoiceDate and SaleInvoiceNo are
            // read through the base reference.
            if (xPurchaseDoc is CPurchaseInvoiceBase _xPurchaseInvoiceBase)
            {
                vm["InSeasonRpt"] = _xPurchaseInvoiceBase.InSeasonRpt;
                vm["IsSumTotal"] = _xPurchaseInvoiceBase.IsSumTotal;
                vm["SarfaslType"] = _xPurchaseInvoiceBase.SarfaslType;
                vm["VajhType"] = _xPurchaseInvoiceBase.VajhType;
                vm["SaleInvoiceDate"] = xPurchaseDoc.SaleInvoiceDate;
                vm["SaleInvoiceNo"] = xPurchaseDoc.SaleInvoiceNo;
            }

            // The count is read once and sizes the array. A null or empty Items collection yields
            // an empty array, so the Items key is always set to an array.
            var itemCount = xPurchaseDoc?.Items?.Count ?? 0;
            var itemModels = new ViewModel[itemCount];
            for (var i = 0; i < itemCount; i++)
            {
                // Items are converted in the collection's enumeration order, so index i in the
                // output matches position i of Items.
                var item = xPurchaseDoc.Items?.ToList()[i];
                itemModels[i] = ConvertPurchaseDocItemToViewModel(item);
            }

            // Assigned after the header fields, so the Items key overwrites any Items entry set
            // earlier.
            vm["Items"] = itemModels;

            // Doc items come from the document's GenericDoc. Each one is converted by the treasury
            // repository, so its shape matches what that repository produces elsewhere. A missing
            // GenericDoc or DocItems collection yields an empty array.
            var docItemCount = xPurchaseDoc?.GenericDoc?.DocItems?.Count ?? 0;
            var docModels = new ViewModel[docItemCount];
            for (var i = 0; i < docItemCount; i++)
            {
                var docItem = xPurchaseDoc?.GenericDoc?.DocItems?.ToList()[i];
                docModels[i] = _treasuryRepository.ConvertDocItemToViewModel(docItem);
            }

            vm["DocItems"] = docModels;

            // Apxes are indexed with ElementAt, which keeps their enumeration order. A null Apxes
            // collection gives a count of 0, so the loop never runs.
            var apxCount = xPurchaseDoc?.Apxes?.Count ?? 0;
            var apxModels = new ViewModel[apxCount];
            for (var i = 0; i < apxCount; i++)
            {
                var apx = xPurchaseDoc?.Apxes.ElementAt(i);
                apxModels[i] = ConvertApxToViewModel(apx);
            }

            // DocItems and Apxes, like Items, are always arrays, possibly empty, so the client
            // never receives null for these keys.
            vm["Apxes"] = apxModels;

            return vm;
        }
    }
}
