/*
 * Treats an incoming contract bill as a treasury subject and turns it into general ledger lines.
 * GenerateSubjectGenLds starts with one line for the confirmed bill amount. It then adds one line
 * for each deduction or tax amount that is positive. In the normal case the bill amount, Tax, Toll
 * and OtherToll are credits and the deductions are debits. IsReturned swaps both sides. Accounts
 * come from TTMSAccounts, and the dimension fields of every line come from SbjItem. Payed only
 * rejects Branch2 documents, and UnPayed detaches this item from its generic document.
 */
using Solvorio.AccessControl;
using Solvorio.Kernel;
using NHibernate;
using System;
using System.Collections.Generic;

namespace Solvorio.Treasury
{
    public class CTTMSContractInTreasury: CTTMSContractIn,
                                             ITTMSTreasury,
                                             ISubjectDoc
    {
        /// <summary>
        /// IsReturned sets the direction of every ledger line built later. A returned bill swaps
        /// debit and credit on each line.
        /// </summary>
        public static CTTMSContractInTreasury New(bool isReturned = false)
        {
            return new CTTMSContractInTreasury() 
            {
                IsReturned = isReturned
            };
        }
        #region IBaseForTreasuryItem Members
        /// <summary>
        /// This is null when SbjItem is unset. The ledger builder reads SbjItem without a null
        /// check, so SbjItem must be set before lines are generated.
        /// </summary>
        public CPlace Place => SbjItem?.Place;
        public string Date { get; set; }
        public double SbjAmount { get; set; }
        public ISbjItem SbjItem { get; set; }
        #endregion

        #region ISubjectDoc
        public bool GetXOnLoadAsSubject { get { return false; } }
        public string SbjComments { get { return ""; } }
        public CSubSb SubSb
        {
            get
            {
                // Reaches SubSb through the contract's person side and returns null only when
                // ContractObj is null.
                return ((this.ContractObj != null) ? this.ContractObj.PersonSide.SubSb : null);
            }
        }


        /// <summary>
        /// Each line copies SubSb, Center, Place and Project from SbjItem. Every block after the
        /// first adds a line only for an amount above zero, so zero or negative amounts add
        /// nothing. Example: not returned, ConfimedBillAmount 1000, Insure 50 and Tax 90 give a
        /// credit of 1000 on SbjItem.Account, a debit of 50 on the insure account and a credit of
        /// 90 on the tax account.
        /// </summary>
        public List<CGenLdItem> GenerateSubjectGenLds(ISession s)
        {
            List<CGenLdItem> list = new List<CGenLdItem>()
            {
                new CGenLdItem()
                {
                    Dsc = string.Format("بابت ناخالص صورت وضعيت شماره {0}", BillNo) + " " + Comment,
                    Credit = IsReturned ? 0 : ConfimedBillAmount,
                    Debit = IsReturned ? ConfimedBillAmount : 0,
                    Account = SbjItem.Account,
                    SubSb = SbjItem.SubSb,
                    Center = SbjItem.Center,
                    Place = SbjItem.Place,
                    Project = SbjItem.Project
                },
            };

            if (Insure > 0)
            {
                // The insure percent appears in the description only when Insure equals the
                // contract's own CalcInsure result for the confirmed amount. An edited amount gets
                // a description with no percent. ContractObj is cast with as, so a contract of
                // another type gives null and then throws.
                var insPercAppline = (Insure == (this.ContractObj as CTTMSContract).CalcInsure(ConfimedBillAmount)) ?
                                        "" + (this.ContractObj as CTTMSContract).InsurePercent : "";
                var insureAccount = TTMSAccounts.GetContractInInsureAccount(s);
                list.Add(new CGenLdItem()
                {
                    Dsc = string.Format("کسر بابت " + insPercAppline + " بيمه صورت وضعيت شماره {0}", BillNo) + " " + Comment,
                    Credit = this.IsReturned ? Insure : 0,
                    Debit = this.IsReturned ? 0 : Insure,
                    Account = insureAccount,
                    SubSb = SbjItem.SubSb,
                    Center = SbjItem.Center,
                    Place = SbjItem.Place,
                    Project = SbjItem.Project
                });
            }

            if (PerformanceDeposit > 0)
            {
                // Applies the same rule as the insure block: PerformancePercent is shown only when
                // the deposit matches CalcPerformanceDeposit for the confirmed amount.
                var perfPercAppline = (PerformanceDeposit == (this.ContractObj as CTTMSContract).CalcPerformanceDeposit(ConfimedBillAmount)) ?
                                      "" + (this.ContractObj as CTTMSContract).PerformancePercent : "";
                var performanceAccount = TTMSAccounts.GetContractInPerformanceAccount(s);
                list.Add(new CGenLdItem()
                {
                    Dsc = string.Format("کسر بابت " + perfPercAppline + " سپرده حسن انجام کار صورت وضعيت شماره {0}", BillNo) + " " + Comment,
                    Credit = this.IsReturned ? PerformanceDeposit : 0,
                    Debit = this.IsReturned ? 0 : PerformanceDeposit,
                    Account = performanceAccount,
                    SubSb = SbjItem.SubSb,
                    Center = SbjItem.Center,
                    Place = SbjItem.Place,
                    Project = SbjItem.Project
                });
            }

            // Prepayment, Alalhesab and other deductions are posted on the same side as insure: a
            // debit normally and a credit when returned. Each uses its own account looked up
            // through the session.
            if (PreReceive > 0)
            {
                var preReceiveAccount = TTMSAccounts.GetContractPreRcvAccount(s);
                list.Add(new CGenLdItem()
                {
                    Dsc = string.Format("کسر بابت پيش دريافت صورت وضعيت شماره {0}", BillNo) + " " + Comment,
                    Credit = this.IsReturned ? PreReceive : 0,
                    Debit = this.IsReturned ? 0 : PreReceive,
                    Account = preReceiveAccount,
                    SubSb = SbjItem.SubSb,
                    Center = SbjItem.Center,
                    Place = SbjItem.Place,
                    Project = SbjItem.Project
                });
            }

            if (Alalhesab > 0)
            {
                var alalhesabAccount = TTMSAccounts.GetContractInAlalhasabAccount(s);
                list.Add(new CGenLdItem()
                {
                    Dsc = string.Format("کسر بابت علي الحساب صورت وضعيت شماره {0}", BillNo) + " " + Comment,
                    Credit = this.IsReturned ? Alalhesab : 0,
                    Debit = this.IsReturned ? 0 : Alalhesab,
                    Account = alalhesabAccount,
                    SubSb = SbjItem.SubSb,
                    Center = SbjItem.Center,
                    Place = SbjItem.Place,
                    Project = SbjItem.Project
                });
            }

            if (OtherDeductions > 0)
            {
                var otherDeductionAccount = TTMSAccounts.GetContractInOtherDeductionsAccount(s);
                list.Add(new CGenLdItem()
                {
                    Dsc = string.Format("کسر بابت ساير کسورات صورت وضعيت شماره {0}", BillNo) + " " + Comment,
                    Credit = this.IsReturned ? OtherDeductions : 0,
                    Debit = this.IsReturned ? 0 : OtherDeductions,
                    Account = otherDeductionAccount,
                    SubSb = SbjItem.SubSb,
                    Center = SbjItem.Center,
                    Place = SbjItem.Place,
                    Project = SbjItem.Project
                });
            }


            // Tax, Toll and OtherToll are posted on the side of the gross line, not the
            // deductions. Their accounts are fetched without the session.
            if (Tax > 0)
            {
                var taxAccount = TTMSAccounts.GetTaxCreditAccount();
                list.Add(new CGenLdItem()
                {
                    Dsc = string.Format("ماليات بر ارزش افزوده فاکتور شماره {0} ", this.BillNo) + " " + Comment,
                    Credit = this.IsReturned ? 0 : Tax,
                    Debit = this.IsReturned ? Tax : 0,
                    Account = taxAccount,
                    SubSb = SbjItem.SubSb,
                    Center = SbjItem.Center,
                    Place = SbjItem.Place,
                    Project = SbjItem.Project
                });
            }

            if (Toll > 0)
            {
                var tollAccount = TTMSAccounts.GetTollCreditAccount();
                list.Add(new CGenLdItem()
                {
                    Dsc = string.Format("عوارض ارزش افزوده فاکتور شماره {0} ", this.BillNo) + " " + Comment,
                    Credit = this.IsReturned ? 0 : Toll,
                    Debit = this.IsReturned ? Toll : 0,
                    Account = tollAccount,
                    SubSb = SbjItem.SubSb,
                    Center = SbjItem.Center,
                    Place = SbjItem.Place,
                    Project = SbjItem.Project
                });
            }

            if (OtherToll > 0)
            {
                list.Add(new CGenLdItem()
                {
                    Dsc = string.Format("ساير عوارض فاکتور شماره {0} ", this.BillNo) + " " + Comment,
                    Credit = this.IsReturned ? 0 : OtherToll,
                    Debit = this.IsReturned ? OtherToll : 0,
                    Account = TTMSAccounts.GetOtherTollCreditAccount(),
                    SubSb = SbjItem.SubSb,
                    Center = SbjItem.Center,
                    Place = SbjItem.Place,
                    Project = SbjItem.Project
                });
            }

            // Returns the lines in a fixed order: gross, insure, performance, prepayment,
            // Alalhesab, other deductions, tax, toll, other toll.
            return list;
        }
        #endregion


        #region ITTMSTreasury
        public void Payed(ISession s)
        {
            // This is the only check Payed makes: a FinDoc of kind Branch2 throws, and any other
            // kind does nothing.
            if (FinDoc.DocKind == EDocKind.Branch2)
                throw new InvalidOperationException("در شعبه 2  نميشود تي تي ام اس داشت");
        }
        public int UnPayed(ISession s)
        {
            // Removes this item from the TTMS items of the generic document reached through
            // SbjItem.RcvPay. The method always returns 0.
            SbjItem.RcvPay.GenericDoc.TTMSItems.Remove(this);
            return 0;
        }
        #endregion
    }
}
