/*
 * Validates purchase invoices and builds the one tax-book entry that TTMSItems holds for them.
 * Validate runs the base checks first. It then requires a place when the kernel uses places. For
 * purchase invoices it also requires the vendor's invoice number and date and, under a Persian
 * culture, a defined SarfaslType. SetTTMSItems picks a representative good and copies the
 * invoice's amounts, vendor and bill data into a CTTMSPurchase, or into a CTTMSImport for imports,
 * whose customs fields come from the TTMSImport property.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Person;
using Solvorio.Resource;

namespace Solvorio.Purchase
{
    public class CPurchaseInvoiceBase : CPurchaseDocBase, IFinDoc, IGoodDocRef
    {
        /// <summary>
        /// Explicit implementation that hands the typed Items collection to IGoodDocRef callers as
        /// a plain IEnumerable.
        /// </summary>
        IEnumerable IGoodDocRef.Items => Items;
        public bool InSeasonRpt { get; set; } // 𪀢 مورد مربوط به فصل
        public bool IsSumTotal { get; set; } // به صورت جمع كل كارگزاري
        public ESarfaslType SarfaslType { get; set; } // سر فصل
        public EVajhType VajhType { get; set; } // وجه
        private CTTMSImport ttmsImport { get; set; }
        /// <summary>
        /// Resolved once and then cached in ttmsImport, so changes made to TTMSItems after the
        /// first read are not picked up.
        /// </summary>
        public CTTMSImport TTMSImport
        {
            get
            {
                if (ttmsImport == null)
                    ttmsImport = TTMSItems?.FirstOrDefault(c => c.TTMSChapterType == ETTMSChapter.Import) as CTTMSImport;
                if (ttmsImport == null)
                    ttmsImport = new CTTMSImport { ImportPurchaseType = ECTTMSImportPurchaseType.Commercial };
                return ttmsImport;
            }
        }

        protected override void InitializeNewPurchaseDoc(DBSession dbs, EDocKind? docKind = null,
            bool setUserDefaults = false, ECurrency? currentCurrency = null)
        {
            base.InitializeNewPurchaseDoc(dbs, docKind, setUserDefaults, currentCurrency);
            // Runs after the base call, so this default replaces any SarfaslType the base set.
            SarfaslType = CPurchaseMgr.PurchaseDocDefaultSarfaslType;
        }

        public override string Validate(DBSession dbs, bool asException = true)
        {
            // Every failure is raised as an exception, and the method returns null only when all
            // checks pass.
            base.Validate(dbs);
            if (CKernelMgr.Instance().UsePlace && Place == null)
                throw new Exception("محل انتخاب نشده است!");
            if (DocKind == EDocKind.PurchaseInvoice)
            {
                if (SaleInvoiceNo.Empty())
                    throw new Exception("شماره فاكتور فروشنده در {0} مشخص نشده است".Translate(DocDescription));
                if (SaleInvoiceDate.Empty())
                    throw new Exception("تاريخ فاكتور فروشنده در {0} مشخص نشده است".Translate(DocDescription));
                // Enum.IsDefined rejects any numeric value that is not a declared ESarfaslType
                // member.
                if (AppConfig.Instance().CultureIsFa && !Enum.IsDefined(typeof(ESarfaslType), SarfaslType))
                    throw new Exception("سر فصل در {0} مشخص نشده است".Translate(DocDescription));
            }
            return null;
        }

        public void SetTTMSItems()
        {
            if (!IsIdle && DocKind == EDocKind.PurchaseInvoice && AppConfig.Instance().UseTaxBook)
            {
                // Takes the TTMSGoodType group with the largest PureAmount total, then the largest
                // item within it. For example, X:100 against Y:70+50 picks group Y (120), then its
                // 70 item. With no items the good is null.
                IGood good = Items.GroupBy(i => i.Good.TTMSGoodType).OrderByDescending(g => g.Sum(i => i.PureAmount)).FirstOrDefault()
                    ?.OrderByDescending(i => i.PureAmount).FirstOrDefault()?.Good;
                bool payTaxToll = TaxAndTollAmount > 0;
                // A null good gives false through the == true comparison.
                bool includeTaxToll = payTaxToll || good?.HasTax == true;

                if (IsImport == false)
                {
                    // The exact type check reuses a matching entry in place and replaces anything
                    // else, including a CTTMSImport left from an import, with a fresh object.
                    if (TTMSItems.Count == 0 || TTMSItems.ElementAt(0).GetType() != typeof(CTTMSPurchase))
                    {
                        TTMSItems.Clear();
                        TTMSItems.Add(new CTTMSPurchase());
                    }
                    var ttmsSale = (TTMSItems.ElementAt(0) as CTTMSPurchase);
                    var itemsAmount = Items.Sum(item => item.PureAmount);
                    ttmsSale.IsSystemObj = true;
                    ttmsSale.GenericDoc = GenericDoc;
                    ttmsSale.Person = Vendor;
                    ttmsSale.Amount = itemsAmount;
                    ttmsSale.AmountOfDiscount = ItemsDiscountAmount;
                    ttmsSale.PayTaxToll = payTaxToll; // ρ دارای حق تمبر
                    ttmsSale.IncludeTaxToll = includeTaxToll; // λ درشمول مالياتها و عوارض
                    ttmsSale.Tax = TaxAmount; // □ مبلغ ماليات
                    ttmsSale.Toll = TollAmount;
                    ttmsSale.OtherToll = 0;
                    ttmsSale.IsViaAgent = false; // ρ دارای حق كارمزد كارگزار
                    // An invoice without a vendor is always reported as a summed total.
                    ttmsSale.IsSumTotal = IsSumTotal || Vendor == null; // خلاصه فاكتور به صورت ادغام شده
                    // Falls back to the document number as text when the vendor invoice number is
                    // empty, and to DocDate when the vendor invoice date is missing.
                    ttmsSale.BillNo = SaleInvoiceNo.IfEmpty(DocNo.ToString());
                    ttmsSale.BillDate = SaleInvoiceDate ?? DocDate;
                    ttmsSale.IsReported = InSeasonRpt;
                    // Only reject invoices are flagged as returned.
                    ttmsSale.IsReturned = this is CPurchaseRejectInvoice; // خالص فاكتور
                    ttmsSale.Comment = Comments;
                    ttmsSale.TTMSGoodTitle = good?.Name;
                    // Concatenating with an empty string turns a null code into an empty string
                    // rather than null.
                    ttmsSale.TTMSGoodCode = good?.Code + "";
                    ttmsSale.GoodType = good?.TTMSGoodType ?? default;
                }
                else
                {
                    if (TTMSItems.Count == 0 || TTMSItems.ElementAt(0).GetType() != typeof(CTTMSImport))
                    {
                        TTMSItems.Clear();
                        TTMSItems.Add(new CTTMSImport());
                    }
                    var ttmsSale = (TTMSItems.ElementAt(0) as CTTMSImport);
                    ttmsSale.IsSystemObj = true;
                    ttmsSale.GenericDoc = GenericDoc;
                    ttmsSale.Person = Vendor;
                    ttmsSale.Amount = Items.Sum(item => item.PureAmount);
                    ttmsSale.AmountOfDiscount = ItemsDiscountAmount;
                    ttmsSale.PayTaxToll = payTaxToll; // ρ دارای حق تمبر
                    ttmsSale.IncludeTaxToll = includeTaxToll; // λ درشمول مالياتها و عوارض
                    ttmsSale.Tax = TaxAmount; // □ مبلغ ماليات
                    ttmsSale.Toll = TollAmount;
                    ttmsSale.OtherToll = 0;
                    ttmsSale.BillNo = SaleInvoiceNo.IfEmpty(DocNo.ToString());
                    ttmsSale.BillDate = SaleInvoiceDate ?? DocDate;
                    ttmsSale.IsReported = InSeasonRpt;
                    ttmsSale.IsReturned = this is CPurchaseRejectInvoice; // خالص فاكتور
                    ttmsSale.Comment = Comments;
                    ttmsSale.TTMSGoodTitle = good?.Name;
                    ttmsSale.TTMSGoodCode = good?.Code + "";
                    ttmsSale.GoodType = good?.TTMSGoodType ?? default;
                    // These customs fields are read from the cached TTMSImport. If that property
                    // was read before the entry at 104 was created, it still refers to the earlier
                    // object or to a default with the Commercial purchase type.
                    ttmsSale.AmountAccordingLicence = TTMSImport.AmountAccordingLicence;
                    ttmsSale.CountryCode = TTMSImport.CountryCode;
                    ttmsSale.City = TTMSImport.City;
                    ttmsSale.CuretageDate = TTMSImport.CuretageDate;
                    ttmsSale.CuretageNO = TTMSImport.CuretageNO;
                    ttmsSale.DeliverAddress = TTMSImport.DeliverAddress;
                    ttmsSale.EvaluationCustomsCode = TTMSImport.EvaluationCustomsCode;
                    ttmsSale.ImportPurchaseType = TTMSImport.ImportPurchaseType;
                    ttmsSale.InputOutputCustomsCode = TTMSImport.InputOutputCustomsCode;
                    ttmsSale.LCDate = TTMSImport.LCDate;
                    ttmsSale.LCNO = TTMSImport.LCNO;
                    ttmsSale.State = TTMSImport.State;
                }
            }
            else TTMSItems.Clear();
        }
    }
}
