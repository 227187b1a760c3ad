/*
 * Defines the sale invoice document. It finds the proforma, sale order or delivery sheet the
 * invoice came from through RefDoc's parent, and computes a payable figure net of attached
 * receipts and payments. GenerateGenLdItems is the main path: it rebuilds GenLdItems and calls
 * CalcDebitPayableBeforePreRcv to seed DebitPayable. It then draws down pre-receipt balances per
 * referenced document and sub-ledger, and posts receivable or payable, discount, agent, per-item
 * sale, appendix and tax/toll lines. DebitPayable is shared state: CalcDebitPayableBeforePreRcv
 * sets it, the pre-receipt draws lower it and Remained reads it, so Remained is only current after
 * those steps. ValidateCurrency and Save add currency checks and, in WPF market mode, a customer
 * address update before calling the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using NHibernate;
using System.Data;

using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;
using Solvorio.Treasury;
using Solvorio.Person;
using Solvorio.Good;
using Solvorio.Report;
using Solvorio.Market;

namespace Solvorio.Sale
{
    public class CInvoice : CInvoiceBase
    {
        // ........................................ DocNoSt
        public override string DocNoSt
        {
            get
            {
                // For POS sales the base number gets "-" and the integer value of EDocKind.PosSale
                // appended, e.g. "120" becomes "120-N" where N is that value; every other kind
                // returns the base number unchanged.
                if (DocKind == EDocKind.PosSale)
                    return base.DocNoSt + "-" + Convert.ToString((int)EDocKind.PosSale);

                return base.DocNoSt;
            }
        }

        // ........................................ HasProforma
        public bool HasProforma
        {
            get
            {
                // The null-conditional makes this false when RefDoc is null, and only the
                // referenced document's direct parent is checked.
                return RefDoc?.ParentDoc is CProforma;
            }
        }

        // ........................................ HasProformaText
        public string HasProformaText { get { return HasProforma ? "دارد".Translate() : "ندارد".Translate(); } }


        // ........................................ RefProforma
        public CProforma RefProforma
        {
            get
            {
                // Null when there is no RefDoc or its parent is not a CProforma.
                return RefDoc?.ParentDoc as CProforma;
            }
        }

        // ........................................ HasSaleOrder
        public virtual bool HasSaleOrder
        {
            get
            {
                // Checks one level only, while RefSaleOrder also looks one reference further back,
                // so this can be false while RefSaleOrder is not null.
                return RefDoc?.ParentDoc is CSaleOrder;
            }
        }

        // ........................................ HasSaleOrderText
        public string HasSaleOrderText { get { return HasSaleOrder ? "دارد".Translate() : "ندارد".Translate(); } }

        // ........................................ RefSaleOrder
        public CSaleOrder RefSaleOrder
        {
            get
            {
                // First tries the referenced document's parent, then the parent of the document
                // that RefDoc itself references; null if neither is a CSaleOrder.
                return RefDoc?.ParentDoc as CSaleOrder 
                    ?? RefDoc?.RefDoc?.ParentDoc as CSaleOrder;
            }
        }

        // ........................................ HasDeliverySheet
        public bool HasDeliverySheet
        {
            get
            {
                // Like HasProforma, a null RefDoc gives false and only the direct parent is
                // tested.
                return RefDoc?.ParentDoc is CDeliverySheet;
            }
        }

        // ........................................ HasDeliverySheetText
        public string HasDeliverySheetText { get { return HasDeliverySheet ? "دارد".Translate() : "ندارد".Translate(); } }

        // ........................................ RefDeliverySheet
        public CDeliverySheet RefDeliverySheet
        {
            get
            {
                return RefDoc?.ParentDoc as CDeliverySheet;
            }
        }

        public override string DocTypeTitle { get { return CSaleMgr.InvoiceTitle; } }

        public override string PluralDocTypeTitle { get { return CSaleMgr.InvoicesTitle; } }

        public static string DOC_TYPE { get { return "Invoice"; } }

        public override string LatinDocTypeTitle { get { return DOC_TYPE; } }

        /// <summary>
        /// Set by CalcDebitPayableBeforePreRcv and then lowered by each pre-receipt draw in
        /// GenerateGenLdItems; Remained is derived from it.
        /// </summary>
        public double DebitPayable { get; set; }

        public void CalcDebitPayableBeforePreRcv()
        {
            // Starts from PayableAmount, subtracts each receipt and adds each payment, e.g.
            // payable 1000 with a receipt of 300 and a payment of 50 gives 750. The foreach cast
            // requires every item in GenericDoc.DocItems to be a CRcvPayDoc, or it throws.
            DebitPayable = PayableAmount;
            foreach (CRcvPayDoc rcvPay in GenericDoc.DocItems)
            {
                // Currency amounts are recalculated before DocCurrencyAmount is read, so the sum
                // is in the document's currency.
                rcvPay.CalcCurrencyAmounts();
                if (rcvPay.IsRcv)
                    DebitPayable -= rcvPay.DocCurrencyAmount;
                else
                    DebitPayable += rcvPay.DocCurrencyAmount;
            }
            // Base-currency documents round to DecimalDigits, others to CurrencyDecimalDigits.
            var decimalDigits = CurrencyUtility.IsBaseCurrency(this) ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits;
            DebitPayable = Math.Round(DebitPayable, decimalDigits);
        }

        /// <summary>
        /// Reads DebitPayable as last computed, so it is stale until CalcDebitPayableBeforePreRcv
        /// or GenerateGenLdItems has run.
        /// </summary>
        public override double Remained { get { return DebitPayable - Paid; } }

        protected override void InitializeNewSaleDoc(ISession s, EDocKind? docKind = null, ECurrency? currentCurrency = null, ETaxGovDocInp? xTaxGovInp = null)
        {
            base.InitializeNewSaleDoc(s, docKind, currentCurrency, xTaxGovInp);

            // Outside WPF market mode only the base initialization applies.
            if (!CMarketMgr.UseWpfForm)
                return;

            ReleaseDate = CalrenorDateTime.ShamsiToday();
            OrderType = ESaleOrderType.Cash;

            // The market's fixed customer is assigned; if that ID resolves to no Customer,
            // initialization fails with an exception.
            CustomerID = CMarketMgr.Instance().MarketCustomerID;

            if (Customer == null)
                throw new Exception("پارامتر MarketCustomerID تنظيم نشده است!".Translate());
        }

        public override void GenerateGenLdItems(ISession s)
        {
            // Once lines exist and the status is past Registered, the existing lines are kept
            // untouched.
            if (GenLdItems.Count > 0 && DocStatus > EDocStatus.Registered)
                return;

            // Runs before the clear and before the idle check, so it also runs for documents that
            // end up with no lines.
            SetTTMSItems();

            // Clearing happens before the early return below, so idle or ignored documents are
            // left with an empty list.
            GenLdItems.Clear();

            // No genld for canceled doc
            if (IsIdle  || (DocKind == EDocKind.ConsumerSale && !CSaleMgr.HasSaleDocKindThreeGenld)
                        || CSaleMgr.IgnoreSaleDocGenld) 
                return;

            // Export invoices use ExportRcvAccount; when that is null, or the invoice is not an
            // export, the kernel receivable account is used.
            CAccount recAcc = IsExport ? CSaleMgr.ExportRcvAccount : null;
            recAcc ??= CKernelMgr.Instance().ReciveableAccount;

            // A place is used only when places are enabled, taking the document's place or else
            // the default.
            CPlace _plc = CKernelMgr.Instance().UsePlace
                        ? Place ?? CKernelMgr.Instance().DefaultPlace
                        : null;

            // A project is used only when projects are enabled; the default project fills in only
            // when a project is required.
            CProject _prj = CKernelMgr.Instance().UseProject
                        ? Project ?? (CKernelMgr.Instance().ProjectIsRequired ? CKernelMgr.Instance().DefaultProject : null)
                        : null;

            CSubSb subsb = DebitedSubSb;

            string dsc = DocDescription + " به ".Translate() + CustomerName + " " + Comments;

            // Aggregate passes the accumulator first, so res + c prepends each item and the text
            // comes out in reverse, e.g. items A, B, C give " - C - B - A". With this option on,
            // an invoice with no items makes Aggregate throw.
            string itemsDsc = CSaleMgr.SaleDocGenldHasItemsInfo
                            ? Items.Select(item => " - " +
                                             item.InputQtyOrPackCount + " " + item.UnitOrPackingName + " " + item.GoodName)
                                   .Aggregate((c, res) => res + c)
                            : "";

            bool useReverseGenldItemForDocItem = CKernelMgr.Instance().UseReverseGenldItemForDocItem;

            // With the reverse option on, the item lines are offset against the receivable account
            // and the invoice's sub-ledger.
            GenerateDocItemsGenLdItemsFor(s, this,
                                          reverseAccount: useReverseGenldItemForDocItem ? recAcc : null,
                                          reverseSubSb: subsb);

            // Fills DebitPayable before amt is chosen, because the non-reverse branch reads it.
            CalcDebitPayableBeforePreRcv();
            // In reverse mode amt is the gross PayableAmount; otherwise it is DebitPayable,
            // already net of attached receipts and payments.
            double amt = PayableAmount;
            if (!useReverseGenldItemForDocItem)
                amt = DebitPayable;
            // Keeps the starting amount so the prepayment used can later be computed as
            // preViousAmt - amt.
            var preViousAmt = amt;

            // This hook runs after the amounts are set and before any pre-receipt or receivable
            // line is added.
            CKernelMgr.HandleBizCustomization.Handle(this, "CInvoice.GenerateGenldItems", null, s);

            CAccount preAcc = CTreasuryMgr.Instance().PreRcvAccount;
            // Maps referenced document ID to sub-ledger ID to remaining pre-receipt balance; key 0
            // at the outer level stands for balances not tied to a document.
            Dictionary<int/*IDRef*/, Dictionary</*sbsb*/int, double/*reamain*/ > /*rem2BySubsb*/ > PreRcvAccAmounts = new ();

            // ------------------ Pre-receive Account Handling

            if (preAcc != null)
            {
                // Keys are each item's RefDocID plus 0 and the invoice's own RefDocID, without
                // duplicates.
                foreach (int idref in Items.Select(x => x.RefDocID).Union( new int[]{ 0, RefDocID} ).Distinct().ToList())
                {
                    Dictionary<int, double> rem2BySubsb = new Dictionary<int, double>();
                    // GetRemain's total and its per-sub-ledger detail are both negated so balances
                    // come out positive. The invoice's sub-ledger is passed as a filter only for
                    // key 0.
                    double remain = -1 * preAcc.GetRemain(s, idref == 0 ? subsb : null, "",
                                                          "", EDocStatus.Enabled,
                                                          ID, idref, true, remDtlDic: rem2BySubsb);
                    // ToList takes a snapshot so the dictionary can be rewritten while it is
                    // walked.
                    rem2BySubsb.ToList().ForEach(x => rem2BySubsb[x.Key] = -1 * x.Value);

                    if (idref == 0)
                    {
                        Dictionary<int, double> rem1BySubsb = new Dictionary<int, double>();
                        // For key 0 a second query passes DocDate. The smaller total decides which
                        // detail map is kept, e.g. totals 500 and 300 keep the map behind 300.
                        double remain1 = -1 * preAcc.GetRemain(s, idref == 0 ? subsb : null, "",
                                                            DocDate, EDocStatus.Enabled,
                                                            ID, idref, true, remDtlDic: rem1BySubsb);
                        rem1BySubsb.ToList().ForEach(x => rem1BySubsb[x.Key] = -1 * x.Value);

                        PreRcvAccAmounts.Add(idref, remain1 < remain ? rem1BySubsb : rem2BySubsb);
                    }
                    else
                        PreRcvAccAmounts.Add(idref, rem2BySubsb);
                }

                // First pass, per item: items with no positive amount, no RefDocID or no matching
                // balances are skipped.
                foreach (CSaleDocItem item in Items)
                {
                    if (item.AmountWithTax <= 0 || item.RefDocID == 0 || !PreRcvAccAmounts.ContainsKey(item.RefDocID)) continue;

                    var itemamt = item.AmountWithTax;
                    // A fresh snapshot of positive balances is taken for each item, so amounts
                    // drawn for earlier items are already deducted.
                    foreach (KeyValuePair<int, double> rem in PreRcvAccAmounts[item.RefDocID].Where(r => r.Value > 0).ToList())
                    {
                        // Each draw takes the smaller of the item's remaining amount and the
                        // balance, e.g. an item of 400 against balances of 250 and 300 draws 250,
                        // then 150, leaving 150.
                        var drawn = Math.Min(itemamt, rem.Value);
                        if (CKernelMgr.IsPosetive(drawn))
                        {
                            DebitPayable -= drawn;

                            // Sub-ledger key 0 maps to the invoice's own sub-ledger; other keys
                            // are loaded by ID.
                            AddGenLdItem(s, preAcc, _plc, null, _prj, rem.Key == 0 ? subsb : Get<CSubSb>(s, rem.Key),
                                        drawn, 0,
                                        CSaleMgr.SaleDocGenldHasItemsInfo
                                        ? "بابت {0} - {1} {2} {3} في {4}".Translate(dsc,
                                                  item.InputQtyOrPackCount, item.UnitOrPackingName, item.GoodName,
                                                  CalrenorOther.fnts(item.PackOrUnitAmount, -1))
                                        : dsc,
                                        xSubjectID: item.RefDocID);

                            // The balance, the item's remainder and the overall amt are all
                            // lowered by the same draw, which keeps the later passes from reusing
                            // it.
                            PreRcvAccAmounts[item.RefDocID][rem.Key] -= drawn;
                            itemamt -= drawn;
                            amt -= drawn;
                        }
                    }
                }

                // Second pass: what is left is drawn from the invoice's own referenced document.
                // Balances shared with items that reference the same document were already reduced
                // in the first pass.
                if (CKernelMgr.IsPosetive(amt) && RefDocID > 0 && PreRcvAccAmounts.ContainsKey(RefDocID))
                {
                    PreRcvAccAmounts[RefDocID].Where(r => r.Value>0).ToList().ForEach(r => 
                    {
                        var drawn = Math.Min(amt, r.Value);
                        // The return leaves only this lambda call, so the next balance is still
                        // tried.
                        if (!CKernelMgr.IsPosetive(drawn)) return;

                        DebitPayable -= drawn;

                        AddGenLdItem(s, preAcc, _plc, null, _prj, r.Key == 0 ? subsb : Get<CSubSb>(s, r.Key),
                                drawn, 0,
                                "بابت ".Translate() + dsc + itemsDsc,
                                xSubjectID: RefDocID);

                        PreRcvAccAmounts[RefDocID][r.Key] -= drawn;
                        amt -= drawn;
                    });
                }

                // Third pass: any remainder comes from balances not tied to a document, and these
                // lines carry no subject ID.
                if (CKernelMgr.IsPosetive(amt) && PreRcvAccAmounts.ContainsKey(0))
                {
                    PreRcvAccAmounts[0].Where(r => r.Value > 0).ToList().ForEach(r =>
                    {
                        var drawn = Math.Min(amt, r.Value);
                        if (!CKernelMgr.IsPosetive(drawn)) return;

                        DebitPayable -= drawn;

                        AddGenLdItem(s, preAcc, _plc, null, _prj, r.Key == 0 ? subsb : Get<CSubSb>(s, r.Key),
                                    drawn, 0,
                                    "بابت ".Translate() + dsc + itemsDsc);

                        PreRcvAccAmounts[0][r.Key] -= drawn;
                        amt -= drawn;
                    });
                }
            }

            // -------------------------- Receipt by customer
            if (CKernelMgr.IsPosetive(amt) || (useReverseGenldItemForDocItem && CKernelMgr.IsPosetive(preViousAmt)))
            {
                // In reverse mode the full preViousAmt goes in the first amount column and the
                // used prepayment is offset below, e.g. 1000 with 600 drawn gives 1000 here and
                // 600 in the second column. Otherwise only the leftover amt is posted.
                AddGenLdItem(s, recAcc, _plc, null, _prj, subsb,
                        useReverseGenldItemForDocItem ? preViousAmt : amt, 0
                        , "بابت ".Translate() + dsc + itemsDsc);

                if (useReverseGenldItemForDocItem)
                {
                    var usedPrepayment = preViousAmt - amt;
                    if (CKernelMgr.IsPosetive(usedPrepayment))
                        AddGenLdItem(s, recAcc, _plc, null, _prj, subsb,
                                0, usedPrepayment
                                , "بابت پيش دريافت ".Translate() + dsc + itemsDsc);
                }
            }

            // -------------------------- our customer debit
            if (CKernelMgr.IsNegetive(amt))
            {
                CAccount payAcc = IsExport ? CSaleMgr.ExportPayAccount : null;
                payAcc ??= CKernelMgr.Instance().PayableAccount;
                AddGenLdItem(s, payAcc, _plc, null, _prj, subsb,
                             0, Math.Abs(amt)
                             , "بابت ".Translate() + dsc);
            }

            // --------------------------- Discounts
            amt = Math.Round(TotalDiscount, CKernelMgr.Instance().DecimalDigits);
            // The discount is rounded to DecimalDigits whatever the document currency.
            if (CKernelMgr.IsPosetive(amt))
                AddGenLdItem(s, CSaleMgr.SaleDiscountAccount, _plc, null, _prj, subsb,
                             amt, 0
                             , "بابت تخفيفات ".Translate() + dsc);

            // ------------------------- Sale Agent
            if (Agent is ISaleAgent saleAgent && saleAgent.Percent > 0)
            {
                // Commission is PureAmount times the percent over 100, e.g. 2000 at 5% gives 100.
                // It is posted in both columns on AgentSubSb, so the two lines balance.
                amt = Math.Round(PureAmount * saleAgent.Percent / 100, CKernelMgr.Instance().DecimalDigits);
                AddGenLdItem(s, CMarketMgr.SaleAgentAccount, _plc, null, _prj, AgentSubSb,
                            amt, 0
                            , "بابت درصد عامل ".Translate() + dsc);

                AddGenLdItem(s, CKernelMgr.Instance().PayableAccount, _plc, null, _prj, AgentSubSb,
                            0, amt
                            , "بابت درصد عامل ".Translate() + dsc);
            }
            // --------------------------- Sales
            foreach (CSaleDocItem item in Items)
            {
                amt = item.PureAmount;
                if (CKernelMgr.IsPosetive(amt))
                {
                    // Index 0 of the result is used as the account and index 1 as the sub-ledger,
                    // falling back to the invoice's sub-ledger. The cast throws if the good is not
                    // an ISaleGood.
                    IGenericAccount[] sa = CSaleMgr.Instance().GetSaleAcconutFor(s, (ISaleGood)item.Good, IsExport);
                    AddGenLdItem(s, sa?[0] as CAccount, _plc, null, _prj, sa?[1] as CSubSb ?? subsb,
                                0, amt
                                , CSaleMgr.SaleDocGenldHasItemsInfo
                                ? "بابت {0} - {1} {2} {3} في {4}".Translate(dsc, item.InputQtyOrPackCount,
                                            item.UnitOrPackingName, item.GoodName,
                                            CalrenorOther.fnts(item.PackOrUnitAmount, -1))
                                : dsc);
                }
            }

            // --------------------------- Apx
            foreach (CAbstractSaleDocApx apx in Apxes)
            {
                // The absolute value is posted, and IsNegative alone picks the column: the first
                // for negative appendices, the second for the rest.
                amt = Math.Abs(apx.ValueAmount);
                if (CKernelMgr.IsPosetive(amt))
                {
                    AddGenLdItem(s, apx.Account, _plc, null, _prj, subsb,
                                    apx.IsNegative ? amt : 0, apx.IsNegative ? 0 : amt
                                , "بابت  {0} طي {1}".Translate(apx.Title, dsc));
                }
            }

            // ------------------------- Tax and Toll
            if (CKernelMgr.IsPosetive(TaxAmount) && CKernelMgr.IsPosetive(TollAmount)
                && CPersonMgr.Instance().TaxCreditAccount.ID == CPersonMgr.Instance().TollCreditAccount.ID)
            {
                // Tax and toll share one line only when both are positive and both credit accounts
                // have the same ID; otherwise each positive amount gets its own line.
                amt = TaxAndTollAmount;
                if (CKernelMgr.IsPosetive(amt))
                {
                    AddGenLdItem(s, CPersonMgr.Instance().TaxCreditAccount, _plc, null, _prj, subsb,
                                0, amt
                                , "بابت ماليات و عوارض بر ارزش افزوده ".Translate() + dsc);
                }
            }
            else
            {
                amt = TaxAmount;
                if (CKernelMgr.IsPosetive(amt))
                {
                    AddGenLdItem(s, CPersonMgr.Instance().TaxCreditAccount, _plc, null, _prj, subsb,
                                0, amt
                                , "بابت ماليات بر ارزش افزوده ".Translate() + dsc);
                }

                amt = TollAmount;
                if (CKernelMgr.IsPosetive(amt))
                {
                    AddGenLdItem(s, CPersonMgr.Instance().TollCreditAccount, _plc, null, _prj, subsb,
                                0, amt
                                , "بابت عوارض ".Translate() + dsc);
                }
            }

            // Unless per-row posting is set, BrfGenLdItems runs last, after every line has been
            // added.
            if (!CSaleMgr.SaleDocGenldPerRow)
                BrfGenLdItems(s);
        }
        public override bool ValidateCurrency()
        {
            // Both checks apply only to multi-currency documents.
            if (HasMultiCurrency)
            {
                if (!CSaleMgr.IgnoreSaleDocGenld && CurrencyUtility.IsNonBaseCurrency(CurrentCurrency))
                {
                    CAccount recAcc = IsExport ? CSaleMgr.ExportRcvAccount : null;
                    recAcc ??= CKernelMgr.Instance().ReciveableAccount;

                    // For a non-base currency the receivable account must support multiple
                    // currencies, unless sale postings are ignored.
                    if (!recAcc.HasMultiCurrency)
                        throw new Exception("معين '{0}'، چند ارزي ندارد".Translate(recAcc.Name));
                }
                // A customer with a currency list must include the invoice's currency; an empty
                // CurrencyType allows any currency.
                if (Customer != null && !Customer.CurrencyType.Empty() && !Customer.CurrencyTypeList.Contains(CurrentCurrency))
                    throw new Exception("ارز تعيين شده، براي مشتري {0}  مجاز نيست".Translate(CustomerName));
            }

            return base.ValidateCurrency();
        }

        public override void Save(DBSession dbs)
        {
            // Outside WPF market mode the base save runs with no customer update.
            if (!CMarketMgr.UseWpfForm)
            {
                base.Save(dbs);
                return;
            }

            // The market's fixed customer is never changed. Any other customer gets
            // DeliveryAddress and is saved, along with its tree leaf when it has one, before the
            // invoice itself.
            if (Customer != null && CustomerID != CMarketMgr.Instance().MarketCustomerID)
            {
                Customer.SetAdderss(DeliveryAddress);
                ((IPersistable)Customer).Save(dbs);
                ((IPersistable)((ITreeBiz)Customer).Leaf)?.Save(dbs);
            }
            base.Save(dbs);
        }
    }
}
