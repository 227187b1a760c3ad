/*
 * Builds the ledger lines for a purchase return that is copied from a purchase invoice. New copies
 * the source invoice into this type. The title and type-name properties identify the document.
 * Vendor prefers the vendor of the invoice this return refers to. GenerateGenLdItems clears and
 * rebuilds GenLdItems from the document's totals, items, extra charges, tax and toll. It posts the
 * payable and discount amounts in one amount column and the goods, tax and toll amounts in the
 * other.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Resource;

namespace Solvorio.Purchase {
  public class CPurchaseRejectInvoice : CPurchaseInvoiceBase {
    /// <summary>
    /// The `as` cast yields null when CopyGoodDoc does not return a CPurchaseRejectInvoice, so
    /// callers must check the result.
    /// </summary>
    public static CPurchaseRejectInvoice New(CPurchaseInvoice xInvoice) {
      return CPurchaseMgr.CopyGoodDoc(
        xInvoice,
        CPurchaseMgr.PurchaseDocTypeFactory.PurchaseRejectInvoiceType,
        true
      ) as CPurchaseRejectInvoice;
    }

    public override string DocTypeTitle {
      get // الزامي از واسط

      {
        return CPurchaseMgr.PurchaseRejectInvoiceTitle;
      }
    }

    public override string PluralDocTypeTitle {
      get // الزامي از واسط

      {
        return CPurchaseMgr.PurchaseRejectInvoicesTitle;
      }
    }

    public static string DOC_TYPE {
      get {
        return "PurchaseRejectInvoice";
      }
    }

    /// <summary>
    /// DOC_TYPE in upper case, giving "PURCHASEREJECTINVOICE".
    /// </summary>
    public static string DOC_NAME => DOC_TYPE.ToUpper();

    public override string LatinDocTypeTitle {
      get {
        return DOC_TYPE;
      }
    }

    /// <summary>
    /// Takes the vendor from the parent of RefDoc when that parent is a CPurchaseInvoice. Otherwise
    /// it falls back to the base vendor.
    /// </summary>
    public override IPerson Vendor => (RefDoc?.ParentDoc as CPurchaseInvoice)?.Vendor ?? base.Vendor;
    public override void GenerateGenLdItems(NHibernate.ISession s) {
      // Leaves the existing lines untouched once they have been generated and the status is past
      // Confirmed. The clear below would otherwise wipe them.
      if (GenLdItems.Count > 0 && DocStatus > EDocStatus.Confirmed) {
        return;
      }

      SetTTMSItems();
      // The lines are cleared before the idle and ignore checks, so an idle document ends up with
      // no ledger lines at all.
      GenLdItems.Clear();

      if (IsIdle) { // در تعریف
        return;
      }

      if (CPurchaseMgr.IgnorePurchaseDocGenld) {
        return;
      }

      // بستانكاران و غيره
      CAccount maccount = IsImport ? CPurchaseMgr.ImportPayAccount : null;
      // The import pay account is used for imports, with the kernel payable account as the
      // fallback when it is null.
      maccount = maccount ?? CKernelMgr.Instance().PayableAccount;

      CPlace mplace = CKernelMgr.Instance().UsePlace
?
        Place
?? CKernelMgr.Instance().DefaultPlace
:
        null;

      CCenter mcenter = CKernelMgr.Instance().UseCenter ? Center : null;

      CProject mproject = CKernelMgr.Instance().UseProject
?
        Project ?? (CKernelMgr.Instance().ProjectIsRequired ? CKernelMgr.Instance().DefaultProject : null)
:
        null;

      // With vendor numbering the text is the title plus SaleInvoiceNo, otherwise DocDescription.
      // Comments is appended and the result trimmed, so empty comments leave no trailing space.
      var receiptDescription = ((CPurchaseMgr.Instance().PurchaseDocGenldWithVendorDocNo ? $"{DocTypeTitle} {SaleInvoiceNo}" : DocDescription)
        + $" {Comments}").Trim();

      var reverseGenld = CKernelMgr.Instance().UseReverseGenldItemForDocItem;

      // The payable account is passed only in reverse mode. Otherwise null is passed.
      GenerateDocItemsGenLdItemsFor(s, this, reverseGenld ? maccount : null, CreditedSubSb);

      // Rounds the payable amount half away from zero and, outside reverse mode, subtracts net
      // receipts in the current currency. Example: 1000.5 rounds to 1001; receipts 300, payments
      // 100 and rate 2 take off 100, leaving 901.
      var drAmount = System.Math.Round(PayableAmount, System.MidpointRounding.AwayFromZero) - (reverseGenld ? 0 : (SumRcvDocAmount - SumPayDocAmount) / CurrentCurrencyRate);

      // The customization hook runs after the doc-item lines are generated but before the summary
      // lines below are added.
      CKernelMgr.HandleBizCustomization.Handle(this, "CPurchaseRejectInvoice.GenerateGenLdItems", null, s);

      if (!CKernelMgr.IsEqual(drAmount, 0)) {
        AddGenLdItem(
          s,
          maccount, mplace, mcenter, mproject,
          CreditedSubSb,
          drAmount, 0, "بابت {0}".Translate(receiptDescription),
          null,
          0,
          0,
          false
        );
      }

      // تخفیف خريد
      drAmount = System.Math.Round(Discount + ItemsDiscountAmount, System.MidpointRounding.AwayFromZero);
      // Header and item discounts are rounded together and posted in the same amount column as the
      // payable line.
      if (!CKernelMgr.IsEqual(drAmount, 0)) {
        AddGenLdItem(
          s,
          CPurchaseMgr.PurchaseDiscountAccount, mplace, mcenter, mproject,
          CreditedSubSb,
          drAmount, 0, "بابت تخفيفات خريد {0}".Translate(receiptDescription),
          null,
          0,
          0,
          false
        );
      }

      foreach (var item in Items) {
        // Each item posts its rounded pure amount to its goods account in the opposite column. An
        // item's own center, project and SubSb override the document defaults.
        var amount = System.Math.Round(item.PureAmount, System.MidpointRounding.AwayFromZero);

        if (CKernelMgr.IsEqual(amount, 0)) {
          continue;
        }

        AddGenLdItem(
          s,
          item.GoodAccount(s),
          mplace, item.Center ?? mcenter, item.Project ?? mproject,
          item.SubSb ?? CreditedSubSb,
          0, amount, "برگشت خريد طي {0} از {1}".Translate(receiptDescription, VendorName),
          null,
          0,
          0,
          false
        );
      }

      // Extra charges are posted unrounded. Negative charges go in the payable column and positive
      // charges in the goods column.
      foreach (var item in Apxes) {
        var amount = item.Amount;

        if (CKernelMgr.IsEqual(amount, 0)) {
          continue;
        }

        AddGenLdItem(
          s,
          item.Account, mplace, mcenter, mproject,
          CreditedSubSb,
          item.IsNegative ? amount : 0,
          item.IsNegative ? 0 : amount,
          " بابت {0} طي {1} از {2}".Translate(item.Title, receiptDescription, VendorName),
          null,
          0,
          0,
          false
        );
      }

      // مالیات
      var tax = TaxAmount;

      // Tax and toll use VendorSubSb instead of CreditedSubSb, and they sit in the goods column.
      if (!CKernelMgr.IsEqual(tax, 0)) {
        AddGenLdItem(
          s,
          CPersonMgr.Instance().TaxDebitAccount, mplace, mcenter, mproject,
          VendorSubSb,
          0,
          tax,
          $"{"بابت ماليات بر ارزش افزوده".Translate()} {receiptDescription} {"فاكتور فروشنده".Translate()}{SaleInvoiceNo} {SaleInvoiceDate}",
          null,
          0,
          0,
          false
        );
      }

      // عوارض
      var toll = TollAmount;

      if (!CKernelMgr.IsEqual(toll, 0)) {
        AddGenLdItem(
          s,
          CPersonMgr.Instance().TollDebitAccount, mplace, mcenter, mproject,
          VendorSubSb,
          0,
          toll,
          $"{"بابت عوارض".Translate()} {receiptDescription} {"فاكتور فروشنده".Translate()}{SaleInvoiceNo} {SaleInvoiceDate}",
          null,
          0,
          0,
          false
        );
      }

      // Runs once every line has been added.
      BrfGenLdItems(s);
    }

    public CPurchaseRejectInvoice() {
    }
  }
}
