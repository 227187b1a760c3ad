/*
 * Keeps the journal lines of a rent payment record's financial document in step with its amounts,
 * posting the rent or deposit amount, a withheld-tax deduction, and either merged or separate tax
 * and toll lines. SetTTMSJournalItems works out one sign from the rent side and the payment
 * subject, then passes the signed amounts to SetDebit on the rent, tax and toll lines and to
 * SetCredit on the deduction line. Each line is found by the record and a use-type tag and is
 * created or updated, so repeated calls reuse the same lines. The tax and toll helpers set only
 * description, account and sub-ledger, so their callers set the amount afterwards. A record marked
 * not for report has its lines released instead.
 */
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Common;
using Solvorio.AccessControl;
using AC = Solvorio.AccessControl;

namespace Solvorio.Book
{
	/// <summary>
	/// Caller must set TTMS, with its Rental filled in, before calling SetTTMSJournalItems.
	/// </summary>
	public  class  CTTMSRentJournalItem
	{
        #region CTTMSRent
        /// <summary>
        /// Rent payment record whose rental contract, amounts and accounts drive every line.
        /// </summary>
        public CTTMSRent TTMS { get; set; }
        /// <summary>
        /// When true, rent and deduction lines get a generated description built from the contract
        /// number, contract date and person, followed by the record comment.
        /// </summary>
        public bool TaxBookGenerateJournalItemHelper { get; set; }

        #region CTTMSRent

        /// <summary>
        /// Detaches every line tagged with this record. It acts only when the record is marked not
        /// for report, and flags only the Rent line NoTTMS.
        /// </summary>
        public void ClearTTMSAllJournalItems()
        {

            if (!TTMS.IsNotForReport)
                return;
            CJournal journal = TTMS.FinDoc as CJournal;
            if (journal == null)
                return;
            foreach (var item in journal.GetAllItemsOfTTMS(TTMS))
            {
                item.TTMS = null;
                if(item.TTMSUseType==ETTMSJournalItemsUseType.Rent)
                item.NoTTMS = true;
                item.TTMSUseType = ETTMSJournalItemsUseType.None;

            }
        }
        /// <summary>
        /// Rebuilds all lines of the record; the rent line is always created or refreshed, even
        /// when its amount is zero.
        /// </summary>
        public  void SetTTMSJournalItems()
        {
           CJournal journal = TTMS.FinDoc as CJournal;
            if (journal == null)
                return;
            
            if (TTMS.IsNotForReport)
            {
                ClearTTMSAllJournalItems();
                return;
            }


            // The sign is +1 for the credit side and -1 for the debit side, multiplied by +1 for
            // Rental or Deposit and -1 for refunds. Examples: credit side with Rental gives 1,
            // debit side with Rental gives -1, and debit side with PartialRefund gives 1.
            int x = (TTMS.Rental.RentSideType == ECTTMSRentSideType.Credit ? 1 : -1) *  (TTMS.PaymentSubject == ECTTMSPaymentSubject.Rental || TTMS.PaymentSubject == ECTTMSPaymentSubject.Deposit?1 : -1);

            SetRent(journal, x);
            // The deduction gets the same sign but goes through SetCredit, so it lands opposite to
            // the rent amount.
            SetTaxDeduction(journal, x);

            // Tax and toll are merged when the accounts for the rent side match: the debit
            // accounts on the debit side, the credit accounts on the credit side. `&&` binds
            // tighter than `||`, so each side is tested only against its own pair.
            if (TTMS.Rental.RentSideType == ECTTMSRentSideType.Debit && TTMS.TaxDebitAccount?.ID == TTMS.TollDebitAccount?.ID ||
                  TTMS.Rental.RentSideType == ECTTMSRentSideType.Credit && TTMS.TaxCreditAccount?.ID == TTMS.TollCreditAccount?.ID)
            {
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS,ETTMSJournalItemsUseType.Tax), false);
            
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Toll), false);




                // A merged line carries tax plus toll, for example 90 and 10 with sign -1 passed
                // as -100 to SetDebit.
                var ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.TaxToll);
                if (TTMS.Tax + TTMS.Toll == 0)
                    journal.RemoveItem(ji, false);
                else
                {
                    ji = SetTaxToll(journal, ji);
                    // The amount is set here and not in SetTaxToll, so the sign applies to every
                    // tax and toll line the same way.
                    ji.SetDebit((TTMS.Tax+TTMS.Toll)*x);

                }

            }
            else
            {
                // With separate accounts, any merged line left from an earlier call is removed
                // first.
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.TaxToll), false);


                var ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Tax);
                if (TTMS.Tax == 0)
                    journal.RemoveItem(ji, false);
                else
                {
                    ji = SetTax(journal, ji);
                    ji.SetDebit(TTMS.Tax*x);
                 
            }

                ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Toll);
                if (TTMS.Toll == 0)
                {
                    journal.RemoveItem(ji, false);
                   
                }
                else
                {
                    ji = SetToll(journal, ji);
                    ji.SetDebit(TTMS.Toll*x);
                    
                    }
            }
        }


        /// <summary>
        /// Picks the toll account by rent side; the caller must set the amount after this returns.
        /// </summary>
        private CJournalItem SetToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji =journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Toll;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }

           ji.Dsc = "عوارض ارزش افزوده اجاره " + TTMS.Comment;
            ji.Account = TTMS.Rental.RentSideType == ECTTMSRentSideType.Debit? TTMS.TollDebitAccount : TTMS.TollCreditAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;


            return ji;
        }

        /// <summary>
        /// Picks the tax account by rent side; the amount is applied by the caller with the same
        /// sign as the rent.
        /// </summary>
        private CJournalItem SetTax(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Tax;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }
          

            ji.Dsc = "ماليات بر ارزش افزوده اجاره " + TTMS.Comment;
            ji.Account = TTMS.Rental.RentSideType == ECTTMSRentSideType.Debit? TTMS.TaxDebitAccount : TTMS.TaxCreditAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;


            return ji;
        }

        /// <summary>
        /// The merged line uses the tax account for the rent side, since it is used only when tax
        /// and toll accounts match.
        /// </summary>
        private CJournalItem SetTaxToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.TaxToll;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }
            ji.Dsc = "ماليات و عوارض بر ارزش افزوده اجاره " + TTMS.Comment;
            ji.Account = TTMS.Rental.RentSideType == ECTTMSRentSideType.Debit? TTMS.TaxDebitAccount : TTMS.TaxCreditAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account?.HasSubSb == true ? TTMS.SubSb : null;



            return ji;
        }

        /// <summary>
        /// Finds or creates the single Rent line itself, unlike the tax helpers, which are handed
        /// the line.
        /// </summary>
        private CJournalItem SetRent(CJournal journal, int side)
        {
            var ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Rent);
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Rent;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }
            if (TaxBookGenerateJournalItemHelper)
            {
                // Subjects outside these four keep the earlier description, and the comment is
                // still appended.
                switch (TTMS.PaymentSubject)
                {
                    case ECTTMSPaymentSubject.Rental:
                        ji.Dsc = TTMS.Rental.RentSideType== ECTTMSRentSideType.Debit? $"درآمد اجاره قرارداد شماره {TTMS.Rental.ContractNo} مورخ {TTMS.Rental.ContractDate}  با {TTMS.PersonName}" : $"هزينه اجاره قرارداد شماره {TTMS.Rental.ContractNo} مورخ {TTMS.Rental.ContractDate}  با {TTMS.PersonName}";
                        break;
                    case ECTTMSPaymentSubject.Deposit:
                        ji.Dsc = TTMS.Rental.RentSideType== ECTTMSRentSideType.Debit? $"وديعه قرارداد اجاره شماره {TTMS.Rental.ContractNo} مورخ {TTMS.Rental.ContractDate}  با {TTMS.PersonName}" : $"وديعه قرارداد اجاره شماره {TTMS.Rental.ContractNo} مورخ {TTMS.Rental.ContractDate}  با {TTMS.PersonName}";
                        break;
                    case ECTTMSPaymentSubject.PartialRefund:
                        ji.Dsc = $"استرداد اجاره قرارداد اجاره شماره {TTMS.Rental.ContractNo} مورخ {TTMS.Rental.ContractDate}  از {TTMS.PersonName}" ;
                        break;
                    case ECTTMSPaymentSubject.PartialDepositRefund:
                        ji.Dsc = $"استرداد وديعه قرارداد اجاره شماره {TTMS.Rental.ContractNo} مورخ {TTMS.Rental.ContractDate}  از {TTMS.PersonName}";
                        break;
                 

                }
                ji.Dsc += " " + TTMS.Comment;
              
            }
            // Rental and PartialRefund post to the rent account; Deposit and PartialDepositRefund
            // post to the deposit account, loaded by ID through CPersistable.GetX.
            bool x = TTMS.PaymentSubject == ECTTMSPaymentSubject.Rental ||
                TTMS.PaymentSubject == ECTTMSPaymentSubject.PartialRefund ;
            ji.Account =x? CPersistable.GetX<CAccount>(TTMS.Rental.RentAccount.ID) : CPersistable.GetX<CAccount>(TTMS.Rental.RentDepositAccount.ID);
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account?.HasSubSb == true ? TTMS.Rental.RentItemSubSb ?? TTMS.SubSb : null;
            // Amount 1000 with sign -1 passes -1000 to SetDebit.
            ji.SetDebit(TTMS.Amount*side);


            return ji;
        }
        /// <summary>
        /// Returns null after removing the line when there is no deduction; callers do not use the
        /// result.
        /// </summary>
        private CJournalItem SetTaxDeduction(CJournal journal, int side)
        {
            var ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.TaxDeductin);
            if (TTMS.TaxDeductionAmount == 0)
            {

                journal.RemoveItem(ji, false);
                return null;
            }


            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.TaxDeductin;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }
            if (TaxBookGenerateJournalItemHelper)
            {
                switch (TTMS.PaymentSubject)
                {
                    case ECTTMSPaymentSubject.Rental:
                        ji.Dsc = TTMS.Rental.RentSideType ==  ECTTMSRentSideType.Debit? $"مكسوره درآمد اجاره قرارداد شماره {TTMS.Rental.ContractNo} مورخ {TTMS.Rental.ContractDate}  با {TTMS.PersonName}" : $"مكسوره هزينه اجاره قرارداد شماره {TTMS.Rental.ContractNo} مورخ {TTMS.Rental.ContractDate}  با {TTMS.PersonName}";
                        break;
                    case ECTTMSPaymentSubject.Deposit:
                        ji.Dsc = TTMS.Rental.RentSideType == ECTTMSRentSideType.Debit? $"مكسوره وديعه قرارداد اجاره شماره {TTMS.Rental.ContractNo} مورخ {TTMS.Rental.ContractDate}  با {TTMS.PersonName}" : $"مكسوره وديعه قرارداد اجاره شماره {TTMS.Rental.ContractNo} مورخ {TTMS.Rental.ContractDate}  با {TTMS.PersonName}";
                        break;
                    case ECTTMSPaymentSubject.PartialRefund:
                        ji.Dsc = $"مكسوره استرداد اجاره قرارداد اجاره شماره {TTMS.Rental.ContractNo} مورخ {TTMS.Rental.ContractDate}  از {TTMS.PersonName}";
                        break;
                    case ECTTMSPaymentSubject.PartialDepositRefund:
                        ji.Dsc = $"مكسوره استرداد وديعه قرارداد اجاره شماره {TTMS.Rental.ContractNo} مورخ {TTMS.Rental.ContractDate}  از {TTMS.PersonName}";
                        break;


                }
                ji.Dsc += " " + TTMS.Comment;
              
            }
            // Withholding goes to the debit or credit withholding account chosen by the rent
            // side.
            ji.Account = TTMS.Rental.RentSideType == ECTTMSRentSideType.Debit?TTMSAccounts.GetDebitRentTaxDeductionAccount.Invoke(): TTMSAccounts.GetCreditRentTaxDeductionAccount.Invoke();

            // The signed deduction goes to SetCredit, so with sign 1 and a deduction of 50,
            // SetCredit gets 50 while the rent line's SetDebit gets the rent amount.
            ji.SetCredit(TTMS.TaxDeductionAmount*side);
          
            // Same sub-ledger rule as the rent line: the rental item sub-ledger first, then the
            // record's.
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account?.HasSubSb == true ? TTMS.Rental.RentItemSubSb ?? TTMS.SubSb : null;

            return ji;
        }
        #endregion

        #endregion
    }
}
