// The purchase invoice (the base of the tax book's purchase invoice). Its
// ledger lines are those of the return invoice (CPurchaseRejectInvoice.GenerateGenLdItems) on the other side.
using System;
using NHibernate;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Resource;

namespace Solvorio.Purchase
{
    public class CPurchaseInvoice : CPurchaseInvoiceBase
    {
        public static string DOC_TYPE => "PurchaseInvoice";
        public static string DOC_NAME => DOC_TYPE.ToUpper();
        public override string DocTypeTitle => CPurchaseMgr.PurchaseInvoiceTitle;
        public override string PluralDocTypeTitle => CPurchaseMgr.PurchaseInvoicesTitle;
        public override string LatinDocTypeTitle => DOC_TYPE;

        /// <summary>
        /// What is left owed on credit: the payable amount less what was paid with the invoice itself (payments less
        /// receipts, in the document's currency).
        /// </summary>
        public double CreditPayable { get; set; }

        public override double PayableAmount
        {
            get
            {
                var payable = base.PayableAmount;
                var rate = CurrentCurrencyRate == 0 ? 1 : CurrentCurrencyRate;
                CreditPayable = Math.Round(payable - (SumPayDocAmount - SumRcvDocAmount) / rate, MidpointRounding.AwayFromZero);
                return payable;
            }
        }

        public override double Remained => CreditPayable - Paid;

        /// <summary>
        /// The vendor (or the document's sub-ledger) is credited with what is owed and the purchase discounts; each
        /// line's purchase account is debited with its value, the add-ons' accounts with theirs (negative ones
        /// credited) and the tax and toll accounts with the tax and toll.
        /// </summary>
        public override void GenerateGenLdItems(ISession s)
        {
            if (GenLdItems.Count > 0 && DocStatus > EDocStatus.Confirmed)
                return;
            SetTTMSItems();
            GenLdItems.Clear();
            if (IsIdle || CPurchaseMgr.IgnorePurchaseDocGenld)
                return;

            CAccount maccount = (IsImport ? CPurchaseMgr.ImportPayAccount : null) ?? CKernelMgr.Instance().PayableAccount;
            CPlace mplace = CKernelMgr.Instance().UsePlace ? Place ?? CKernelMgr.Instance().DefaultPlace : null;
            CCenter mcenter = CKernelMgr.Instance().UseCenter ? Center : null;
            CProject mproject = CKernelMgr.Instance().UseProject ? Project ?? (CKernelMgr.Instance().ProjectIsRequired ? CKernelMgr.Instance().DefaultProject : null) : null;
            var description = ((CPurchaseMgr.Instance().PurchaseDocGenldWithVendorDocNo ? $"{DocTypeTitle} {SaleInvoiceNo}" : DocDescription) + $" {Comments}").Trim();
            var reverseGenld = CKernelMgr.Instance().UseReverseGenldItemForDocItem;

            GenerateDocItemsGenLdItemsFor(s, this, reverseGenld ? maccount : null, CreditedSubSb);

            var crAmount = Math.Round(PayableAmount, MidpointRounding.AwayFromZero) - (reverseGenld ? 0 : (SumPayDocAmount - SumRcvDocAmount) / (CurrentCurrencyRate == 0 ? 1 : CurrentCurrencyRate));
            CKernelMgr.HandleBizCustomization.Handle(this, "CPurchaseInvoice.GenerateGenLdItems", null, s);
            if (!CKernelMgr.IsEqual(crAmount, 0))
                AddGenLdItem(s, maccount, mplace, mcenter, mproject, CreditedSubSb, 0, crAmount, "بابت {0}".Translate(description), null, 0, 0, false);

            crAmount = Math.Round(Discount + ItemsDiscountAmount, MidpointRounding.AwayFromZero);
            if (!CKernelMgr.IsEqual(crAmount, 0))
                AddGenLdItem(s, CPurchaseMgr.PurchaseDiscountAccount, mplace, mcenter, mproject, CreditedSubSb, 0, crAmount, "بابت تخفيفات خريد {0}".Translate(description), null, 0, 0, false);

            foreach (var item in Items)
            {
                var amount = Math.Round(item.PureAmount, MidpointRounding.AwayFromZero);
                if (CKernelMgr.IsEqual(amount, 0))
                    continue;
                AddGenLdItem(s, item.GoodAccount(s), mplace, item.Center ?? mcenter, item.Project ?? mproject, item.SubSb ?? CreditedSubSb,
                    amount, 0, "خريد طي {0} از {1}".Translate(description, VendorName), null, 0, 0, false);
            }

            foreach (var apx in Apxes)
            {
                if (CKernelMgr.IsEqual(apx.Amount, 0))
                    continue;
                AddGenLdItem(s, apx.Account, mplace, mcenter, mproject, CreditedSubSb, apx.IsNegative ? 0 : apx.Amount, apx.IsNegative ? apx.Amount : 0,
                    " بابت {0} طي {1} از {2}".Translate(apx.Title, description, VendorName), null, 0, 0, false);
            }

            if (!CKernelMgr.IsEqual(TaxAmount, 0))
                AddGenLdItem(s, CPersonMgr.Instance().TaxDebitAccount, mplace, mcenter, mproject, VendorSubSb, TaxAmount, 0,
                    $"{"بابت ماليات بر ارزش افزوده".Translate()} {description} {"فاكتور فروشنده".Translate()}{SaleInvoiceNo} {SaleInvoiceDate}", null, 0, 0, false);
            if (!CKernelMgr.IsEqual(TollAmount, 0))
                AddGenLdItem(s, CPersonMgr.Instance().TollDebitAccount, mplace, mcenter, mproject, VendorSubSb, TollAmount, 0,
                    $"{"بابت عوارض".Translate()} {description} {"فاكتور فروشنده".Translate()}{SaleInvoiceNo} {SaleInvoiceDate}", null, 0, 0, false);

            BrfGenLdItems(s);
        }
    }
}
