/*
 * Turns an outgoing contractor bill into ledger lines for the treasury subject flow.
 * GenerateSubjectGenLds first writes the confirmed bill amount to the subject item's account. It
 * then adds one line for each positive deduction (insurance, performance deposit, prepayment,
 * on-account, other) and one for each positive tax or toll. Each line takes its dimension fields
 * from SbjItem, which must be an ISbjItemBase. IsReturned mirrors every line's debit and credit.
 * Payed only rejects BRANCH2 documents, and UnPayed detaches the item from its generic document.
 */
using System;
using System.Collections.Generic;


using Solvorio.Kernel;
using Solvorio.AccessControl;

namespace Solvorio.Treasury
{
    public class CTTMSContractOutTreasury : CTTMSContractOut, ITTMSTreasury
    {
        /// <summary>
        /// Only IsReturned is set here. Every other field, including Contract and SbjItem, must be
        /// assigned before GenerateSubjectGenLds runs.
        /// </summary>
        public static CTTMSContractOutTreasury New(bool isReturned = false) =>
           new CTTMSContractOutTreasury() { IsReturned = isReturned  };
        /// <summary>
        /// The null-conditional gives null when SbjItem is null or is not an ISbjItemBase.
        /// GenerateSubjectGenLds uses plain casts instead and would throw in that case.
        /// </summary>
        public CPlace Place => (SbjItem as ISbjItemBase)?.Place;

        public string Date { get; set; }
        public double SbjAmount { get; set; }

        public ISbjItem SbjItem { get; set; }

        public bool GetXOnLoadAsSubject => false;

        public string SbjComments => "";

        /// <summary>
        /// This comes from the contract's person side. It is null when Contract is null, but a null
        /// PersonSide throws. The ledger lines below take SubSb from SbjItem, not from this
        /// property.
        /// </summary>
        public CSubSb SubSb => Contract?.PersonSide.SubSb;
        public ECurrency CurrentCurrency => throw new NotImplementedException();

        public double CurrentCurrencyRate => throw new NotImplementedException();

        public List<CGenLdItem> GenerateSubjectGenLds(NHibernate.ISession s)
        {
            // The gross line always comes first. With ConfimedBillAmount 1000 and IsReturned
            // false, it is Debit 1000 and Credit 0 on the subject item's account. A returned bill
            // gives Credit 1000 and Debit 0.
            List<CGenLdItem> toReturn = new List<CGenLdItem>()
            {
                    new CGenLdItem()
                    {
                        Dsc = string.Format("بابت ناخالص صورت وضعيت شماره {0}", BillNo)+" "+Comment,
                        Credit = IsReturned ? ConfimedBillAmount: 0,
                        Debit= IsReturned ? 0:ConfimedBillAmount,
                        Account = (SbjItem as ISbjItemBase).Account,
                        SubSb = (SbjItem as ISbjItemBase).SubSb,
                        Center = (SbjItem as ISbjItemBase).Center,
                        Place = (SbjItem as ISbjItemBase).Place,
                        Project = (SbjItem as ISbjItemBase).Project
                    }
            };


            // Deduction lines use the opposite side from the gross line. Insure 50 on a normal
            // bill gives Credit 50 to the contract-out insurance account. A returned bill debits
            // it instead.
            if (Insure > 0)
            {
                // Contract must be a CTTMSContract here, or the as-cast yields null and the call
                // throws. The percent appears in the description only if recomputing insurance
                // from ConfimedBillAmount gives exactly Insure. If the contract yields 50 on 1000
                // but Insure was entered as 45, the percent text is left empty.
                var insurePercent = ((Contract as CTTMSContract).CalcInsure(ConfimedBillAmount) == Insure
                    ? (Contract as CTTMSContract).InsurePercent.ToString() : "");
                toReturn.Add(new CGenLdItem()
                {
                    Dsc = string.Format("کسر بابت " + insurePercent + " بيمه صورت وضعيت شماره {0}", BillNo) + " " + Comment,
                    Credit = IsReturned ? 0 : Insure,
                    Debit = IsReturned ? Insure : 0,
                    Account = TTMSAccounts.GetContractOutInsureAccount(s),
                    SubSb = (SbjItem as ISbjItemBase).SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project
                });
            }
                // The performance deposit follows the insurance pattern. The percent text is shown
                // only on an exact match with CalcPerformanceDeposit, and the amount goes on the
                // credit side unless the bill is returned.
                if (PerformanceDeposit > 0)
            {
                var performancePercent
                    = (Contract as CTTMSContract).CalcPerformanceDeposit(ConfimedBillAmount) == PerformanceDeposit
                    ? (Contract as CTTMSContract).PerformancePercent.ToString() :
                    "";
                toReturn.Add(new CGenLdItem()
                {
                    Dsc = string.Format("کسر بابت "+performancePercent+ " سپرده حسن انجام کار صورت وضعيت شماره {0}", BillNo) + " " + Comment,
                    Credit = IsReturned ? 0 : PerformanceDeposit,
                    Debit = IsReturned ? PerformanceDeposit : 0,
                    Account = TTMSAccounts.GetContractOutPerformanceAccount(s),
                    SubSb = (SbjItem as ISbjItemBase).SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project
                });
            }
            // No percent text is built for prepayment, on-account or other deductions. Each is
            // credited to its own account from TTMSAccounts when positive, or debited on a return.
            // A zero or negative value adds no line.
            if (PrePay > 0)
            {
                toReturn.Add(new CGenLdItem()
                {
                    Dsc = string.Format("کسر بابت پيش پرداخت صورت وضعيت شماره {0}", BillNo) + " " + Comment,
                    Credit = IsReturned ? 0 : PrePay,
                    Debit = IsReturned ? PrePay : 0,
                    Account = TTMSAccounts.GetContractPrePayAccount(s),
                    SubSb = (SbjItem as ISbjItemBase).SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project
                });
            }
            if (Alalhesab > 0)
            {
                toReturn.Add(new CGenLdItem()
                {
                    Dsc = string.Format("کسر بابت علي الحساب صورت وضعيت شماره {0}", BillNo) + " " + Comment,
                    Credit = IsReturned ? 0 : Alalhesab,
                    Debit = IsReturned ? Alalhesab : 0,
                    Account = TTMSAccounts.GetContractOutAlalhasabAccount(s),
                    SubSb = (SbjItem as ISbjItemBase).SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project
                });
            }
            if (OtherDeductions > 0)
            {
                toReturn.Add(new CGenLdItem()
                {
                    Dsc = string.Format("کسر بابت ساير کسورات صورت وضعيت شماره {0}", BillNo) + " " + Comment,
                    Credit = IsReturned ? 0 : OtherDeductions,
                    Debit = IsReturned ? OtherDeductions : 0,
                    Account = TTMSAccounts.GetContractOutOtherDeductionsAccount(s),
                    SubSb = (SbjItem as ISbjItemBase).SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project
                });
            }
            // Tax uses the same side as the gross line: debit normally, credit on a return. Its
            // account comes from TTMSAccounts without the session. Project is not assigned on this
            // line.
            if (Tax > 0)
            {
                var taxAccount = TTMSAccounts.GetTaxDebitAccount(); 
                toReturn.Add(new CGenLdItem()
                {
                    Dsc = string.Format("ماليات بر ارزش افزوده فاکتور شماره {0} ", BillNo) + " " + Comment,
                    Credit = IsReturned ? Tax : 0,
                    Debit = IsReturned ? 0:Tax,
                    Account = taxAccount,
                    SubSb = (SbjItem as ISbjItemBase).SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                });
            }
            // Toll mirrors tax. It is debited to the toll debit account unless the bill is
            // returned, and Project is not assigned on this line either.
            if (Toll > 0)
            {
                var tollAccount = TTMSAccounts.GetTollDebitAccount();
                toReturn.Add(new CGenLdItem()
                {
                    Dsc = string.Format("عوارض ارزش افزوده فاکتور شماره {0} ", BillNo) + " " + Comment,
                    Credit = IsReturned ? Toll : 0,
                    Debit = IsReturned ? 0:Toll,
                    Account = tollAccount,
                    SubSb = (SbjItem as ISbjItemBase).SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                });
            }
            // Unlike tax and toll, this line also carries Project. Its side follows the gross
            // line.
            if (OtherToll > 0)
            {
                toReturn.Add(new CGenLdItem()
                {
                    Dsc = string.Format("ساير عوارض فاکتور شماره {0} ", BillNo) + " " + Comment,
                    Credit = IsReturned ? OtherToll : 0,
                    Debit = IsReturned ? 0 : OtherToll,
                    Account = TTMSAccounts.GetOtherTollDebitAccount(),
                    SubSb = (SbjItem as ISbjItemBase).SubSb,
                    Center = (SbjItem as ISbjItemBase).Center,
                    Place = (SbjItem as ISbjItemBase).Place,
                    Project = (SbjItem as ISbjItemBase).Project
                });
            }
            return toReturn;
        }

        /// <summary>
        /// The only check made when the item is paid is the document kind. A BRANCH2 financial
        /// document throws, and any other kind returns without changes. FinDoc must be non-null.
        /// </summary>
        public void Payed(NHibernate.ISession s)
        {
            if (FinDoc.DocKind == EDocKind.BRANCH2)
                throw new InvalidOperationException("در شعبه 2  نميشود تي تي ام اس داشت");
        }

        /// <summary>
        /// Reaches the generic document through SbjItem.RcvPay and removes this item from its
        /// TTMSItems list. It always returns 0, and the session is not used.
        /// </summary>
        public int UnPayed(NHibernate.ISession s)
        {
            this.SbjItem.RcvPay.GenericDoc.TTMSItems.Remove(this);
            return 0;
        }
    }
    
}
