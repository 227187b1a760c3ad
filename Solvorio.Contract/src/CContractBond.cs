/*
 * Defines a contract bank-bond document and three contract bill kinds: initial, final and reject.
 * Each bill rebuilds its GenLdItems in GenerateGenLdItems, gated by document status, idle state
 * and CContractMgr settings. The initial bill posts one balanced pair for its PayableAmount. The
 * final bill can first reverse the initial bill's entries, then posts receivable, deduction, tax,
 * toll, item and appendix legs under the initial bill's place, center and project. The reject bill
 * mirrors whichever bill it is based on with the amount sides swapped. The final and reject bills
 * also convert into unsaved invoices through CopyToInvoice, which needs a configured tax credit
 * account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Sale;
using NHibernate.Linq;

namespace Solvorio.Contract
{
    /// <summary>
    /// Bank bond tied to a contract document. It also satisfies ILoggable, giving a fixed system
    /// code and title plus the bond's own Date and ID for log entries.
    /// </summary>
    public class CContractBond : CSaleBond, ILoggable
    {
        /// <summary>
        /// Factory for a new bond. Usage is the first CBondUsage returned by a Get query ordered by
        /// Title. The type is fixed to TenderBond and the status starts Idle, with refDoc linked as
        /// RefDoc.
        /// </summary>
        public static CContractBond New(CGenericDoc refDoc)
         {
             return new CContractBond
                        {
                            Usage = Get<CBondUsage>("Order By {0}.Title"),
                            BondType = ESaleBondType.TenderBond,
                            Status = ERcvPayDocDueableStatus.Idle,
                            RefDoc = refDoc,
                        };
         }
        public override string DocDescription
        {
            get
            {
                // Joins Usage.Title, Bank and BankBranch with single spaces after a fixed prefix.
                // Usage is dereferenced, so a bond whose Usage is null throws here.
                return "ضمانت نامه بانکي قرارداد " + Usage.Title + " " + Bank + " " + BankBranch;
            }
        }


        #region ILoggable Members

        public string LogSystem
        {
            get { return "CONTRACT"; }
        }

        public string LogDocTitle
        {
            get { return "ضمانت نامه بانکي قرارداد"; }
        }

        public string LogDocDate
        {
            get
            {
                return Date;
            }
        }

        public long LogDocNo
        {
            // The log number is the persisted ID, so a bond that has not been saved logs whatever
            // ID holds at that moment.
            get { return ID; }
        }

        #endregion
    }

    /// <summary>
    /// First-stage contract bill. Its titles come from CContractMgr settings, and it posts a single
    /// debit/credit pair for its payable amount.
    /// </summary>
    public class CContractInitialBill : CContractBillBase
    {

        public override string DocTypeTitle
        {
            get
            {
                  return CContractMgr.Instance().ContractInitialBillTitle;
           }
        }

        public override string PluralDocTypeTitle
        {
            get
            {
                return "فهرست ".Translate() + CContractMgr.Instance().ContractInitialBillTitle;
            }
        }

        public override string LatinDocTypeTitle
        {
            get
            {
                return "ContractInitialBill";
            }
        }

        /// <summary>
        /// Rebuilds this bill's GenLdItems. If items already exist and the status is past
        /// ToBeChecked, the method returns at once, so entries of a checked or later bill are never
        /// regenerated.
        /// </summary>
        public override void GenerateGenLdItems(NHibernate.ISession s)
        {
            if (this.GenLdItems.Count > 0 && this.DocStatus > EDocStatus.ToBeChecked)
                return;

            // Clearing comes before the idle and setting checks, so an idle bill or a disabled
            // setting ends with an empty list rather than stale entries.
            this.GenLdItems.Clear();

            if (this.IsIdle)
                return;


             if (!CContractMgr.Instance().GenerateType1ContractBillGenldItems)
                return;

            // Place is used only when the kernel has UsePlace on. The bill's own Place wins and
            // DefaultPlace fills in when it is null; with UsePlace off the entry carries no place.
            CPlace place = CKernelMgr.Instance().UsePlace ? this.Place ?? CKernelMgr.Instance().DefaultPlace : null;
            // Project follows a similar rule, but a missing project falls back to DefaultProject
            // only when ProjectIsRequired is set. Otherwise it stays null. With UseProject off it
            // is always null.
            CProject project = CKernelMgr.Instance().UseProject ? this.Project ?? (CKernelMgr.Instance().ProjectIsRequired ? CKernelMgr.Instance().DefaultProject : null) : null;
            // Debit leg on the configured Type1 debit account. PayableAmount is rounded away from
            // zero before posting, so 1250.5 becomes 1251 and 1250.4 becomes 1250.
            this.AddGenLdItem(s,
                              Get<CAccount>(s,
                                            CContractMgr.Instance().
                                                ContractBillType1DebitAccountID),
                              place,
                              this.Center,
                              project,
                              this.SubSb,
                              Math.Round(PayableAmount, MidpointRounding.AwayFromZero),
                               0,
                              "بابت ".Translate() + this.Dsc,
                              null);
            // Matching credit leg with the same rounded amount on the Type1 credit account, so the
            // pair balances. The final bill's reversal and the reject bill's first branch reuse
            // these two accounts.
            this.AddGenLdItem(s,
                        Get<CAccount>(s,
                                            CContractMgr.Instance().
                                                ContractBillType1CreditAccountID),
                              place,
                              this.Center,
                              project,
                              this.SubSb,
                              0,
                              Math.Round(PayableAmount, MidpointRounding.AwayFromZero),
                              "بابت ".Translate() + this.Dsc,
                              null);
        }
    }

    public class CContractFinalBill : CContractBillBase
    {
        /// <summary>
        /// Null when BaseBill is missing or is not an initial bill. Most members below use
        /// null-conditional access to tolerate that.
        /// </summary>
        public CContractInitialBill InitialBill
        {
            get { return this.BaseBill as CContractInitialBill; }
        }

        public override string DocTypeTitle
        {
            get
            {
                return CContractMgr.Instance().ContractFinalBillTitle;
            }
        }

        public override string PluralDocTypeTitle
        {
            get
            {
                return "فهرست ".Translate() + CContractMgr.Instance().ContractFinalBillTitle;
            }
        }

        public override string LatinDocTypeTitle
        {
            get
            {
                return "ContractFinalBill";
            }
        }

        /// <summary>
        /// Reads InitialBill.Amount directly and throws when there is no initial bill. EditedAmount
        /// is simply this bill's own Amount.
        /// </summary>
        public double InitialAmount
        {
            get { return InitialBill.Amount; }
        }
         public double EditedAmount
        {
            get
            {
                return Amount;
            }
        }

         /// <summary>
         /// A final bill keeps no place of its own. Reading returns the initial bill's place, and a
         /// write changes the initial bill object. With no initial bill, the getter yields null and
         /// the setter discards the value.
         /// </summary>
         public override CPlace Place
         {
             get
             {
                 return this.InitialBill?.Place;
            }
             set
             {
                 if (this.InitialBill != null)
                     this.InitialBill.Place = value;
            }
         }

        /// <summary>
        /// Adds pre-receive depreciation, performance deposit and contract tax to the base ignored
        /// amount. For example, a base of 100 with 50, 30 and 20 gives 200.
        /// </summary>
        public override double IgnorePayableAmount
        {
            get
            {
                return base.IgnorePayableAmount + this.PreRcvDepreciation + this.PerformanceDeposit + ContractTaxAmount;
            }
        }

        public override void InitNew(NHibernate.ISession s, CContract xRefContract)
        {
            base.InitNew(s, xRefContract);
            // Runs after base.InitNew so these three flags end up true regardless of what the base
            // initialisation set.
            this.HasPerformanceDeposit = this.HasPreRcvDepreciation = this.HasContractTaxAmount = true;
        }

        public bool HasInvoice()
        {
            // A new bill never reports an invoice. Otherwise the method looks for an active
            // CInvoice whose GenericDoc.RefDoc equals this bill's ID, which is the link
            // CopyToInvoice writes through x.RefDoc.
            return !this.IsNew &&
                Exist<CInvoice>(Condition.GetActiveCondition("{0}")
                                                                    .Merge(
                                                                        Condition.
                                                                            MakeNumeric("{0}.GenericDoc.RefDoc",
                                                                                        this.ID, true), true), null);
        }

        /// <summary>
        /// Builds an invoice from this bill after validating status and uniqueness. The invoice is
        /// created in a short-lived session and returned without being saved by this method.
        /// </summary>
        public virtual CInvoice CopyToInvoice()
        {

            // Idle or draft bills cannot be converted. The message is formatted with the bill's
            // description and status title.
            if (this.IsIdle || this.DocStatus == EDocStatus.Draft)
                throw new CException("{0} {1} است و قابل تبدیل به فاکتور نیست.".Translate(this.DocDescription, this.DocStatusTitle));

            // At most one invoice per bill: conversion stops if HasInvoice finds an active one.
            if (this.HasInvoice())
                throw new CException("فاکتور اين " + CContractMgr.Instance().ContractFinalBillTitle + " قبلا ايجاد شده است");

            // An ID of zero means no tax credit account is configured. This raises a plain
            // Exception rather than a CException.
            int xTaxCreditID = CPersonMgr.Instance().TaxCreditAccountID;
            if (xTaxCreditID == 0)
                throw new Exception("حساب بستانكار ماليات ارزش افزده تعيين نشده است!");

            // Ensures a CContractApxRef exists for the tax credit account. If none does, a hidden,
            // negative, system-owned invoice appendix is created and saved right away. It is
            // therefore saved even if the invoice building below fails, and the reject bill's
            // conversion reuses it.
            if (CContractApxRef.GetByAccountID(xTaxCreditID) == null)
            {

                CContractApxRef r = CContractApxRef.NewApxRef();
                r.Title = "ماليات بر\u200Cارزش\u200Cافزوده";
                r.Account = Get<CAccount>(xTaxCreditID);
                r.IsSystemObj = true;
                r.Invisible = true;
                r.IsNegative = true;
                r.Type = EApxType.InvApx;
                r.Save();
            }

            // This session exists only for NewSaleDoc. The finally block closes it whether the
            // invoice is returned or an exception escapes.
            DBSession s = new DBSession(false, true);
            try
            {

                CContractInvoice x = (CContractInvoice)NewSaleDoc(typeof(CContractInvoice),
                                                                  s, null, null);
                x.CurrentCurrency = this.CurrentCurrency;
                x.CurrencyAgreementRate = this.CurrencyAgreementRate;
                x.DocDate = this.DocDate;
                x.Customer = this.Customer;
                x.Place = this.Place;
                x.Project = this.Project;
                x.Center = this.Center;
                x.RefDoc = this.GenericDoc;
                // RefContract is dereferenced here, so a bill without a contract throws at this
                // point.
                x.Comments = this.DocDescription + " - " + this.RefContract.Comments;
                x.Hint = DocDescription + " - " + this.Hint;
                // Each bill item is copied into a fresh sale item, back-linked to the invoice and
                // appended, keeping the same order as the bill.
                foreach (CContractBillItem item in this.Items)
                {
                    CSaleDocItem v = x.NewItem();
                    item.CopyTo(v);
                    v.SaleDoc = x;
                    x.Items.Add(v);
                }
                // Discount and HasTax must be set before CalcTotalTaxAmount, so the totals are
                // computed with tax switched on and the bill's discount applied.
                x.Discount = this.Discount;
                x.HasTax = true;
                x.CalcTotalTaxAmount();
                return x;
            }
            finally
            {
                s.Close();
            }
        }

        /// <summary>
        /// Status gating matches the initial bill. Here TTMSItems are cleared as well, so both
        /// lists are rebuilt together.
        /// </summary>
        public override void GenerateGenLdItems(NHibernate.ISession s)
        {
            if (this.GenLdItems.Count > 0 && this.DocStatus > EDocStatus.ToBeChecked)
                return;

            this.GenLdItems.Clear();
            this.TTMSItems.Clear();

            if (this.IsIdle)
                return;

              // The Type2 setting governs both final and reject bill entries; when it is off, the
              // bill keeps no entries.
              if (!CContractMgr.Instance().GenerateType2ContractBillGenldItems)
                return;

            CPlace place = CKernelMgr.Instance().UsePlace ? this.Place ?? CKernelMgr.Instance().DefaultPlace : null;
            CProject project = CKernelMgr.Instance().UseProject ? this.Project ?? (CKernelMgr.Instance().ProjectIsRequired ? CKernelMgr.Instance().DefaultProject : null) : null;

            // When the inverse setting is on and the initial bill has entries, each one is
            // re-added with its Credit value passed as the debit amount and its Debit value as the
            // credit amount. This cancels the initial posting. For example, a 1251 debit on the
            // Type1 debit account becomes a 1251 credit. From here on, every leg takes place,
            // center and project from the initial bill and SubSb from the contract.
            if (CContractMgr.Instance().GenerateInverseType1ContractBillGenldItems)
                if (this.InitialBill?.GenLdItems != null)
                    if (this.InitialBill?.GenLdItems.Any() == true)
                        foreach (var x in this.InitialBill.GenLdItems)
                        {
                            // Replace rewrites the description prefix to mark the reversal. The
                            // null-conditional call keeps a null description null instead of
                            // throwing.
                            this.AddGenLdItem(s,
                                          x.Account,
                                          x.Place,
                                          x.Center,
                                          x.Project,
                                          x.SubSb,
                                          x.Credit,
                                          x.Debit,
                                          x.Dsc?.Replace("بابت", "بابت تاييد"),
                                          null);
                        }


            ////Contract Bill Rcv Acc
             this.AddGenLdItem(s,
                              Get<CAccount>(s,
                                            CContractMgr.Instance().ContractBillRcvAccountID),
                               this.InitialBill?.Place,
                              this.InitialBill?.Center,
                              this.InitialBill?.Project,
                              this.RefContract?.SubSb,
                              this.PayableAmount,
                               0,
                              "بابت {0}".Translate(this.Dsc),
                              null);

            ////Contract Tax Acc
            if (this.ContractTaxAmount > 0)
                this.AddGenLdItem(s,
                              Get<CAccount>(s,
                                            CContractMgr.Instance().
                                                ContractTaxAccountID),
                              this.InitialBill?.Place,
                              this.InitialBill?.Center,
                              this.InitialBill?.Project,
                               this.RefContract?.SubSb,
                              Math.Round(this.ContractTaxAmount, MidpointRounding.AwayFromZero),
                               0,
                              "بابت ماليات ".Translate() + this.Dsc,
                              null);
            ////Insure Acc
            if (this.InsureAmount > 0)
                this.AddGenLdItem(s,
                              Get<CAccount>(s,
                                            CContractMgr.Instance().
                                                ContractInsureAccountID),
                              this.InitialBill?.Place,
                              this.InitialBill?.Center,
                              this.InitialBill?.Project,
                              this.RefContract?.SubSb,

                              Math.Round(InsureAmount, MidpointRounding.AwayFromZero),
                               0,
                              "بابت بيمه ".Translate() + this.Dsc,
                              null);


            ////Performance Deposit Acc
            this.AddGenLdItem(s,
                              Get<CAccount>(s,
                                            CContractMgr.Instance().
                                                ContractPerformanceAccountID),
                              this.InitialBill?.Place,
                              this.InitialBill?.Center,
                              this.InitialBill?.Project,
                              this.RefContract?.SubSb,
                              Math.Round(this.PerformanceDeposit, MidpointRounding.AwayFromZero),
                               0,
                              "بابت سپرده حسن انجام کار ".Translate() + this.Dsc,
                              null);

            ////PreReceive Depreciation Acc
            this.AddGenLdItem(s,
                              Get<CAccount>(s,
                                            CContractMgr.Instance().
                                                ContractPreRcvAccountID),
                              this.InitialBill?.Place,
                              this.InitialBill?.Center,
                              this.InitialBill?.Project,
                              this.RefContract?.SubSb,
                              Math.Round(this.PreRcvDepreciation, MidpointRounding.AwayFromZero),
                               0,
                              "بابت پيش دريافت ".Translate() + this.Dsc,
                              null);

            ////Tax Credit Acc
            if (this.TaxAmount > 0)
            {
                // The receivable, contract tax, insurance, performance deposit and pre-receive
                // legs above are debits, with tax and insurance added only when positive. The
                // receivable leg posts PayableAmount unrounded, while the others are rounded away
                // from zero. VAT is a credit and needs a configured leaf account; otherwise the
                // whole generation throws.
                CAccount xTaxCreditAcc = CPersonMgr.Instance().TaxCreditAccount;

                if (xTaxCreditAcc == null || !xTaxCreditAcc.IsLeaf)
                    throw new CException("معين ماليات بر ارزش افزوده نامشخص است".Translate());

                this.AddGenLdItem(s,
                             xTaxCreditAcc
                              ,
                              this.InitialBill?.Place,
                              this.InitialBill?.Center,
                              this.InitialBill?.Project,
                              this.RefContract?.SubSb,
                              0,
                              Math.Round(this.TaxAmount, MidpointRounding.AwayFromZero),
                              "بابت ماليات بر ارزش افزوده ".Translate() + this.Dsc,
                              null);
            }

            ////Toll Credit Acc
            if (this.TollAmount > 0)
            {
                // Toll is credited only when positive, with the same leaf-account requirement as
                // VAT, and throws the same way when it is missing.
                CAccount xTollCreditAcc = CPersonMgr.Instance().TollCreditAccount;

                if (xTollCreditAcc == null || !xTollCreditAcc.IsLeaf)
                    throw new CException("معين عوارض نامشخص است ".Translate());

                this.AddGenLdItem(s,
                             xTollCreditAcc
                              ,
                              this.InitialBill?.Place,
                              this.InitialBill?.Center,
                              this.InitialBill?.Project,
                              this.RefContract?.SubSb,
                              0,
                              Math.Round(this.TollAmount, MidpointRounding.AwayFromZero),
                              "بابت عوارض ".Translate() + this.Dsc,
                              null);
            }

            ////Items
            foreach (CAbstractContractItem item in this.Items)
            {
                // Each item is credited to the sale account that CContractMgr returns for its
                // good. Index 0 supplies the account, and index 1 supplies an optional SubSb that
                // falls back to the contract's SubSb.
                double amt = item.Amount;
                // Items whose amount IsPosetive rejects produce no entry. After this loop, each
                // appendix is posted unconditionally on its own account: negative appendices as a
                // debit of the absolute value, others as a credit. For example, a ValueAmount of
                // -300 on a negative appendix debits 300.
                if (CKernelMgr.IsPosetive(amt))
                    this.AddGenLdItem(s,
                                      CContractMgr.Instance().GetContractSaleAcconutFor(s, item.Good as ISaleGood)?[0] as CAccount,
                                      this.InitialBill?.Place,
                                      this.InitialBill?.Center,
                                      this.InitialBill?.Project,
                                      (CContractMgr.Instance().GetContractSaleAcconutFor(s, item.Good as ISaleGood)?[1] as CSubSb) ??
                                        this.RefContract?.SubSb,

                                      0,
                                      amt,
                                      this.Dsc,
                                      null);
            }

            ////Apxes
            foreach (CAbstractContractApx apx in this.Apxes)
                this.AddGenLdItem(s,
                apx.Account,
                              this.InitialBill?.Place,
                              this.InitialBill?.Center,
                              this.InitialBill?.Project,
                              this.RefContract?.SubSb,
                              apx.IsNegative ? Math.Abs(apx.ValueAmount) : 0,
                              apx.IsNegative ? 0 : Math.Abs(apx.ValueAmount),
                               "بابت  ".Translate() + apx.Title + " طي ".Translate() + this.Dsc,
                              null);
        }
    }

    /// <summary>
    /// Bill that reverses an earlier bill. Its entries and invoice mirror the base bill, which may
    /// be an initial or a final bill.
    /// </summary>
    public class CContractRejectBill : CContractBillBase
    {

        public override string DocTypeTitle
        {
            get
            {
                return CContractMgr.Instance().ContractRejectBillTitle;
            }
        }

        public override string PluralDocTypeTitle
        {
            get
            {
                return "فهرست ".Translate() + CContractMgr.Instance().ContractRejectBillTitle;
            }
        }

        public override string LatinDocTypeTitle
        {
            get
            {
                return "ContractRejectBill";
            }
        }

        /// <summary>
        /// Uses BaseBill.Amount whatever the base type is, and throws when BaseBill is null.
        /// </summary>
        public double FinalAmount
        {
            get { return this.BaseBill.Amount; }
        }
         public override void CalcTotalTaxAmount()
        {
            base.CalcTotalTaxAmount();
        }

         /// <summary>
         /// Same composition as the final bill: base ignored amount plus depreciation, performance
         /// deposit and contract tax.
         /// </summary>
         public override double IgnorePayableAmount
        {
            get
            {
                return base.IgnorePayableAmount + this.PreRcvDepreciation + this.PerformanceDeposit + ContractTaxAmount;
            }
        }

        public override void InitNew(NHibernate.ISession s, CContract xRefContract)
        {
            base.InitNew(s, xRefContract);
            // As in the final bill, the three flags are forced on after base initialisation.
            this.HasPerformanceDeposit = this.HasPreRcvDepreciation = this.HasContractTaxAmount = true;
        }

        /// <summary>
        /// The same lookup as the final bill's, but against active CRejectInvoice records that
        /// reference this bill's ID.
        /// </summary>
        public bool HasInvoice()
        {
            return !this.IsNew &&
                Exist<CRejectInvoice>(Condition.GetActiveCondition("{0}")
                                                                    .Merge(
                                                                        Condition.
                                                                            MakeNumeric("{0}.GenericDoc.RefDoc",
                                                                                        this.ID, true), true), null);
        }

        /// <summary>
        /// Only Draft status blocks conversion here. The duplicate check and the tax appendix setup
        /// then follow the final bill's sequence.
        /// </summary>
        public virtual CRejectInvoice CopyToInvoice()
        {

            if (this.DocStatus == EDocStatus.Draft)
                throw new CException(CContractMgr.Instance().ContractFinalBillTitle + " پيش نويس است");

            if (this.HasInvoice())
                throw new CException("فاکتور اين " + CContractMgr.Instance().ContractFinalBillTitle + " قبلا ايجاد شده است");

            int xTaxCreditID = CPersonMgr.Instance().TaxCreditAccountID;
            if (xTaxCreditID == 0)
                throw new Exception("حساب معين ماليات در تنظيمات سيستم قرارداد تعريف نشده است");

            // Reuses or creates the same hidden tax-credit appendix as the final bill, saved
            // before the invoice is built.
            if (CContractApxRef.GetByAccountID(xTaxCreditID) == null)
            {
                CContractApxRef r = CContractApxRef.NewApxRef();
                r.Title = "ماليات بر\u200Cارزش\u200Cافزوده";
                r.Account = Get<CAccount>(xTaxCreditID);
                r.IsSystemObj = true;
                r.Invisible = true;
                r.IsNegative = true;
                r.Type = EApxType.InvApx;
                r.Save();
            }

            // A temporary session for NewSaleDoc, always closed in finally. The returned reject
            // invoice is not saved by this method.
            DBSession s = new DBSession(false, true);
            try
            {
                CContractRejectInvoice x = (CContractRejectInvoice)NewSaleDoc(typeof(CContractRejectInvoice),
                                                                  s, null, null);
                x.CurrentCurrency = this.CurrentCurrency;
                x.CurrencyAgreementRate = this.CurrencyAgreementRate;
                x.DocDate = this.DocDate;
                x.Customer = this.Customer;
                x.Place = this.Place;
                x.Project = this.Project;
                x.Center = this.Center;
                x.RefDoc = this.GenericDoc;
                // Hint is copied unchanged and no Comments are set, unlike the final bill's
                // conversion, which prefixes both with the description.
                x.Hint = this.Hint;
                foreach (CContractBillItem item in this.Items)
                {
                    CSaleDocItem v = x.NewItem();
                    item.CopyTo(v);
                    v.SaleDoc = x;
                    x.Items.Add(v);
                }

                // Discount and HasTax are set before the tax recalculation, so the totals include
                // tax.
                x.Discount = this.Discount;
                x.HasTax = true;
                x.CalcTotalTaxAmount();
                return x;
            }
            finally
            {
                s.Close();
            }
        }

        /// <summary>
        /// Same status, idle and Type2 setting gates as the final bill. The entries then depend on
        /// which kind of bill BaseBill is.
        /// </summary>
        public override void GenerateGenLdItems(NHibernate.ISession s)
        {
            if (this.GenLdItems.Count > 0 && this.DocStatus > EDocStatus.ToBeChecked)
                return;

            this.GenLdItems.Clear();
            this.TTMSItems.Clear();

            if (this.IsIdle)
                return;

              if (!CContractMgr.Instance().GenerateType2ContractBillGenldItems)
                return;

            // Against an initial bill, the Type1 pair is posted with its accounts swapped relative
            // to the initial bill. The credit account is debited and the debit account credited,
            // with the same rounded PayableAmount, so the pair cancels.
            var initialBill = this.BaseBill as CContractInitialBill;
            if (initialBill != null)
            {
                this.AddGenLdItem(s,
                             Get<CAccount>(s,
                                            CContractMgr.Instance().
                                                ContractBillType1CreditAccountID),
                              initialBill?.Place,
                              initialBill?.Center,
                              initialBill?.Project,
                              this.RefContract?.SubSb,
                              Math.Round(PayableAmount, MidpointRounding.AwayFromZero),
                               0,
                              "بابت ".Translate() + this.Dsc,
                              null);
                this.AddGenLdItem(s,
                            Get<CAccount>(s,
                                            CContractMgr.Instance().
                                                ContractBillType1DebitAccountID),
                              initialBill?.Place,
                              initialBill?.Center,
                              initialBill?.Project,
                              this.RefContract?.SubSb,
                              0,
                              Math.Round(PayableAmount, MidpointRounding.AwayFromZero),
                              "بابت ".Translate() + this.Dsc,
                              null);
                // Stops here so the final-bill branch never runs for an initial base.
                return;
            }

            // With a final base, every final-bill leg is mirrored. The receivable and deduction
            // legs become credits, and tax and toll become debits, all located through the final
            // bill's initial bill.
            var x = this.BaseBill as CContractFinalBill;

            // When BaseBill is neither kind, nothing is posted and the bill is left with the empty
            // lists cleared above.
            if (x != null)
            {
                ////Contract Bill Rcv Acc
                this.AddGenLdItem(s,
                                  Get<CAccount>(s,
                                                CContractMgr.Instance().
                                                    ContractBillRcvAccountID),
                                   x?.InitialBill?.Place,
                                  x?.InitialBill?.Center,
                                  x?.InitialBill?.Project,
                                  this.RefContract?.SubSb,
                                  0,
                                  Math.Round(this.PayableAmount, MidpointRounding.AwayFromZero),
                                  "بابت ".Translate() + this.Dsc,
                                  null);

                ////Contract Tax Acc
                if (this.ContractTaxAmount > 0)
                    this.AddGenLdItem(s,
                                  Get<CAccount>(s,
                                                CContractMgr.Instance().
                                                    ContractTaxAccountID),
                                  x?.InitialBill?.Place,
                                  x?.InitialBill?.Center,
                                  x?.InitialBill?.Project,
                                     this.RefContract?.SubSb,
                                  0,
                                  Math.Round(this.ContractTaxAmount, MidpointRounding.AwayFromZero),
                                  "بابت ماليات ".Translate() + this.Dsc,
                                  null);
                ////Insure Acc
                if (this.InsureAmount > 0)
                    this.AddGenLdItem(s,
                                  Get<CAccount>(s,
                                                CContractMgr.Instance().
                                                    ContractInsureAccountID),
                                  x?.InitialBill?.Place,
                                  x?.InitialBill?.Center,
                                  x?.InitialBill?.Project,
                                  this.RefContract?.SubSb,
                                  0,
                                  Math.Round(InsureAmount, MidpointRounding.AwayFromZero),
                                  "بابت بيمه ".Translate() + this.Dsc,
                                  null);


                ////Performance Deposit Acc
                this.AddGenLdItem(s,
                                  Get<CAccount>(s,
                                                CContractMgr.Instance().
                                                    ContractPerformanceAccountID),
                                  x?.InitialBill?.Place,
                                  x?.InitialBill?.Center,
                                  x?.InitialBill?.Project,
                                  this.RefContract?.SubSb,
                                  0,
                                  Math.Round(this.PerformanceDeposit, MidpointRounding.AwayFromZero),
                                   "بابت سپرده حسن انجام کار ".Translate() + this.Dsc,
                                  null);

                ////PreReceive Depreciation Acc
                this.AddGenLdItem(s,
                                  Get<CAccount>(s,
                                                CContractMgr.Instance().
                                                    ContractPreRcvAccountID),
                                  x?.InitialBill?.Place,
                                  x?.InitialBill?.Center,
                                  x?.InitialBill?.Project,
                                  this.RefContract?.SubSb,
                                  0,
                                  Math.Round(this.PreRcvDepreciation, MidpointRounding.AwayFromZero),
                                   "بابت پيش دريافت ".Translate() + this.Dsc,
                                  null);


                ////Tax Credit Acc
                this.AddGenLdItem(s,
                                  Get<CAccount>(s,
                                                CPersonMgr.Instance().TaxCreditAccountID),
                                  x?.InitialBill?.Place,
                                  x?.InitialBill?.Center,
                                  x?.InitialBill?.Project,
                                  this.RefContract?.SubSb,
                                   Math.Round(this.TaxAmount, MidpointRounding.AwayFromZero),
                                  0,
                                  "بابت ماليات بر ارزش افزوده ".Translate() + this.Dsc,
                                  null);

 ////Toll Credit Acc
                this.AddGenLdItem(s,
                                  Get<CAccount>(s,
                                                CPersonMgr.Instance().TollCreditAccountID),
                                  x?.InitialBill?.Place,
                                  x?.InitialBill?.Center,
                                  x?.InitialBill?.Project,
                                  this.RefContract?.SubSb,
                                   Math.Round(this.TollAmount, MidpointRounding.AwayFromZero),
                                  0,
                                  "بابت عوارض ".Translate() + this.Dsc,
                                  null);

                ////Items
                foreach (CAbstractContractItem item in this.Items)
                {
                    // Each item is debited to the reject account that CContractMgr returns for its
                    // good. SubSb uses the same index 1 fallback to the contract.
                    double amt = item.Amount;
                    // Amounts that IsPosetive rejects are skipped. The appendix loop below then
                    // reverses the final bill's sides: negative appendices are credited and the
                    // others debited, by absolute value.
                    if (CKernelMgr.IsPosetive(amt))
                        this.AddGenLdItem(s,
                                          CContractMgr.Instance().GetContractRejectAcconutFor(s, item.Good as ISaleGood)?[0] as CAccount,
                                          x?.InitialBill?.Place,
                                          x?.InitialBill?.Center,
                                          x?.InitialBill?.Project,
                                          (CContractMgr.Instance().GetContractRejectAcconutFor(s, item.Good as ISaleGood)?[1] as CSubSb) ??
                                            this.RefContract?.SubSb,

                                          amt,
                                          0,
                                          this.Dsc,
                                          null);
                }

                ////Apxes
                foreach (CAbstractContractApx apx in this.Apxes)
                    this.AddGenLdItem(s,
                    apx.Account,
                                  x?.InitialBill?.Place,
                                  x?.InitialBill?.Center,
                                  x?.InitialBill?.Project,
                                  this.RefContract?.SubSb,
                                  apx.IsNegative ? 0 : Math.Abs(apx.ValueAmount),
                                  apx.IsNegative ? Math.Abs(apx.ValueAmount) : 0,
                                   "بابت  ".Translate() + apx.Title + " طي ".Translate() + this.Dsc,
                                  null);
            }
        }
    }
}
