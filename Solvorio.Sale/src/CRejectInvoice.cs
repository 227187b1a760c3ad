/*
 * Implements a sales return invoice. Its customer and agent come from the referenced parent sale
 * document when it has them. GenerateGenLdItems rebuilds the general ledger entries: item returns
 * and positive additions are debited, negative additions credited, and the agent share moved
 * between the payable and sale agent accounts. The net receivable, discount, tax and toll lines
 * follow. The cash, card and refund amounts are summed from the generic document's items by
 * pay/receive flag and method ID.
 */
using Solvorio.Kernel;
using System;
using System.Linq;
using Solvorio.Common;
using Solvorio.Good;
using Stimulsoft.Report.Components;
using Solvorio.AccessControl;
using Solvorio.Market;
using Solvorio.Inventory;
using NHibernate;
using Solvorio.Treasury;
using Solvorio.Person;
using Solvorio.Messenger;
using Solvorio.Resource;
using Solvorio.Report;

namespace Solvorio.Sale
{
   using Solvorio.Common;
   using Solvorio.Kernel;
   using System;
   using System.Linq;

   public class CRejectInvoice : CInvoiceBase
   {
      /// <summary>
      /// A null or empty DocKindTitle leaves only a trailing space, which TrimEnd removes, so the
      /// title is just RejectInvoiceTitle.
      /// </summary>
      public override string DocTypeTitle { get { return CSaleMgr.RejectInvoiceTitle + 
               (" " +   base.DocKindTitle).TrimEnd(); } }
      public override string PluralDocTypeTitle { get { return CSaleMgr.RejectInvoicesTitle; } }
      public static new string DOC_TYPE { get { return "RejectInvoice"; } }
      public override string LatinDocTypeTitle { get { return DOC_TYPE; } }
      /// <summary>
      /// Falls back to the document's own customer when there is no reference, the parent is not a
      /// CAbstractSaleDoc, or its customer is null; Agent below follows the same rule.
      /// </summary>
      public override IPerson Customer { get { return (RefDoc?.ParentDoc as CAbstractSaleDoc)?.Customer ?? base.Customer; } }
      public override IPerson Agent { get { return (RefDoc?.ParentDoc as CAbstractSaleDoc)?.Agent ?? base.Agent; } }

      public override void GenerateGenLdItems(ISession s)
      {
         // Once ledger items exist and the status is past Confirmed, they are left untouched.
         if (GenLdItems.Count > 0 && DocStatus > EDocStatus.Confirmed) return; // in case of update, don't alter
         // Runs before the list is cleared and before the skip checks, so it happens even when no
         // ledger items are produced.
         SetTTMSItems();

         GenLdItems.Clear();

         // Idle documents, kind-3 documents when kind-3 ledger generation is disabled, and the
         // global ignore setting all leave the ledger list empty.
         if (IsIdle || (DocKind == EDocKind.SALE_DOC_KIND_3 && !CSaleMgr.HasSaleDocKindThreeGenld) || CSaleMgr.IgnoreSaleDocGenld) return;

         // Export documents use the export receivable account when one is configured; otherwise,
         // or for non-export, the kernel receivable account.
         CAccount reciveableAccount = (IsExport ? CSaleMgr.ExportRcvAccount : null)
             ?? CKernelMgr.Instance().ReciveableAccount;
         CPlace place = (CKernelMgr.Instance().UsePlace ? (Place ?? CKernelMgr.Instance().DefaultPlace) : null);
         // A project is used only when projects are enabled; the default project fills in only
         // when a project is required.
         CProject project = (CKernelMgr.Instance().UseProject ?
            (Project ?? (CKernelMgr.Instance().ProjectIsRequired ? CKernelMgr.Instance().DefaultProject : null)) : null);
         CSubSb debitorSubSb = DebitedSubSb;
         string documentDesc = DocDescription + " به ".Translate() + CustomerName + " " + Comments;

         // With reverse items enabled, document-item entries are posted against the receivable
         // account; otherwise no account is passed.
         if ((CKernelMgr.Instance().UseReverseGenldItemForDocItem))
            GenerateDocItemsGenLdItemsFor(s, this, reciveableAccount, debitorSubSb);
         else
            GenerateDocItemsGenLdItemsFor(s, this, null, debitorSubSb);

         foreach (CSaleDocItem item in base.Items)
         {
            // Element 0 supplies the return account and element 1 the sub-ledger, falling back to
            // the debited sub-ledger; the rounded item amount is a debit.
            IGenericAccount[] gACs = CSaleMgr.Instance().GetSaleRejectAcconutFor(s, (ISaleGood)item.Good, IsExport);
            AddGenLdItem(s, gACs?[0] as CAccount, place, null, project, gACs?[1] as CSubSb ?? debitorSubSb,
               Math.Round(item.PureAmount, CKernelMgr.Instance().DecimalDigits), 0,
               "برگشت فروش طي {0} به {1}".Translate( documentDesc, CustomerName));
         }

         foreach (CAbstractSaleDocApx item in base.Apxes)
         {
            // The absolute value is used: negative additions are credited, others debited, and
            // non-positive values are skipped.
            double value = Math.Abs(item.ValueAmount);
            if (!CKernelMgr.IsPosetive(value)) continue;
            AddGenLdItem(s, item.Account, place, null, project, debitorSubSb, item.IsNegative ? 0 : value, item.IsNegative ? value : 0,
               "بابت {0} طي {1} به {2}".Translate(item.Title,  documentDesc, CustomerName));
         }

         // Agent share is the rounded percentage of PureAmount, e.g. 1000 at 5% gives 50, debited
         // to payable and credited to the sale agent account.
         double margin = (Agent != null && ((ISaleAgent)Agent).Percent > 0) ? Math.Round(base.PureAmount * ((ISaleAgent)Agent).Percent / 100,
            CKernelMgr.Instance().DecimalDigits) : 0;
         if (Agent != null && ((ISaleAgent)Agent).Percent > 0)
         {
            AddGenLdItem(s, CKernelMgr.Instance().PayableAccount, place, null, project, AgentSubSb, margin, 0,
                        "بابت درصد عامل ".Translate() + documentDesc);

            AddGenLdItem(s, CMarketMgr.SaleAgentAccount, place, null, project, AgentSubSb, 0, margin,
               "بابت درصد عامل ".Translate() + documentDesc);
         }

         // Without reverse items, net settled payments are removed first: payable 1000, paid 300,
         // received 0, rate 1 gives a receivable credit of 700.
         double value1 = PayableAmount - (CKernelMgr.Instance().UseReverseGenldItemForDocItem ? 0 :
            (base.SumPayDocAmount - SumRcvDocAmount) / CurrentCurrencyRate);
         // The customization hook runs before the receivable, discount, tax and toll lines are
         // added.
         CKernelMgr.HandleBizCustomization.Handle(this, "CRejectInvoice.GenerateGenldItems", null, s);

         // A zero net amount produces no receivable line.
         if (!value1.Equals(0))
            AddGenLdItem(s, reciveableAccount, place, null, project, debitorSubSb, 0, value1,
               "بابت ".Translate() + documentDesc);

         double sumDiscount = Math.Round(TotalDiscount, CKernelMgr.Instance().DecimalDigits);
         if (CKernelMgr.IsPosetive(sumDiscount))
            AddGenLdItem(s, CSaleMgr.SaleDiscountAccount, place, null,
               project, debitorSubSb, 0, sumDiscount,
               "بابت تخفيفات {0} به {1}".Translate(documentDesc, CustomerName));

         if (CKernelMgr.IsPosetive(TaxAmount))
            AddGenLdItem(s, CPersonMgr.Instance().TaxCreditAccount, place, null, project, debitorSubSb, TaxAmount, 0,
               "بابت ماليات بر ارزش افزوده ".Translate() + documentDesc);

         if (CKernelMgr.IsPosetive(TollAmount))
            AddGenLdItem(s, CPersonMgr.Instance().TollCreditAccount, place, null, project, debitorSubSb, TollAmount, 0,
               "بابت عوارض ".Translate() + documentDesc);

         // Runs last, after every line has been added.
         BrfGenLdItems(s);
      }

      /// <summary>
      /// Yields 0 when GenericDoc or its DocItems is null; CardAmount and RefundAmount behave the
      /// same, and RefundAmount counts receive items with the cash-receive method.
      /// </summary>
      public override double CashAmount { get => base.GenericDoc?.DocItems?.Sum(i => i.IsPay
               && i.MethodID == CMarketMgr.MarketPayCashMethodID ? i.Amount : 0d) ?? 0d; }
      public override double CardAmount { get => base.GenericDoc?.DocItems?.Sum(i => i.IsPay
               && i.MethodID == CMarketMgr.MarketPayCardMethodID ? i.Amount : 0d) ?? 0d; }
      public override double RefundAmount { get => base.GenericDoc?.DocItems?.Sum(i => i.IsRcv
               && i.MethodID == CMarketMgr.MarketRcvCashMethodID ? i.Amount : 0d) ?? 0d; }
   }
}
