/*
 * Keeps the journal lines of a purchase record's financial document in step with its amounts,
 * posting one line for each of purchase, discount, tax, toll, a merged tax-and-toll amount and
 * other tolls. SetTTMSJournalItems is the entry point: it finds each line by the record and a
 * use-type tag, then creates, refreshes or removes it. The private Set helpers share one pattern:
 * create and tag the line if it is missing, then rewrite its description, amounts, account and
 * sub-ledger. A returned purchase swaps every debit and credit. When the record is marked not for
 * report, its lines are released instead of posted.
 */
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Common;
using Solvorio.AccessControl;
using AC = Solvorio.AccessControl;

namespace Solvorio.Book
{
    /// <summary>
    /// Caller must set TTMS, and for the purchase line PurchaseAccount and the two text flags,
    /// before calling SetTTMSJournalItems.
    /// </summary>
    public  class  CTTMSPurchaseJournalItem
    {
        /// <summary>
        /// Purchase record whose amounts and accounts drive every line; its FinDoc must be a
        /// CJournal or nothing is changed.
        /// </summary>
        public CTTMSPurchase TTMS { get;set; }
        /// <summary>
        /// Account for the main purchase line only; the other lines take their accounts from TTMS.
        /// </summary>
        public CAccount PurchaseAccount { get; set; }
       /// <summary>
       /// When false, SetPurchase keeps whatever description the purchase line already has; the
       /// other lines always get a generated description.
       /// </summary>
       public bool TaxBookTTMSJournalItemText { get; set; }
      /// <summary>
      /// Adds the record's good title to the purchase description; it has effect only when
      /// TaxBookTTMSJournalItemText is true.
      /// </summary>
      public   bool TaxBookTTMSJournalItemTextGoodTitle { get; set; }


        #region CTTMSPurchase


        /// <summary>
        /// Detaches every line tagged with this record so the lines stay in the journal but no
        /// longer belong to it.
        /// </summary>
        public void ClearTTMSAllJournalItems()
        {

            // Acts only on records marked not for report, so a direct call on a reportable record
            // changes nothing.
            if (!TTMS.IsNotForReport)
                return;
            CJournal journal = TTMS.FinDoc as CJournal;
            if (journal == null)
                return;
            // Only the main purchase line is flagged NoTTMS; the tax, toll and discount lines are
            // just untagged.
            foreach (var item in journal.GetAllItemsOfTTMS(TTMS))
            {
                item.TTMS = null;
               if(item.TTMSUseType==ETTMSJournalItemsUseType.Purchase)
                item.NoTTMS = true;
                item.TTMSUseType = ETTMSJournalItemsUseType.None;

            }
        }
       /// <summary>
       /// Rebuilds all of the record's lines; lines it finds are updated in place, so repeated
       /// calls do not duplicate them.
       /// </summary>
       public  void SetTTMSJournalItems()
        {
           CJournal journal = TTMS.FinDoc as CJournal;
            if (journal == null)
                return;

            // A record not for report gets no postings, so its existing lines are released
            // instead.
            if (TTMS.IsNotForReport)
            {
                ClearTTMSAllJournalItems();
                return;
            }
            
       
            // The purchase line is written only for a non-zero amount; at zero the line found here
            // is left as it is.
            CJournalItem ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Purchase);
            if (TTMS.Amount!=0)
            ji = SetPurchase(journal, ji);


            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.PurchaseDiscount);
            // A zero discount removes any previous discount line, so lowering the discount to zero
            // clears the posting.
            if (TTMS.AmountOfDiscount == 0)
            {
                journal.RemoveItem(ji,false);

            }
            else
                ji = SetDiscount(journal, ji);



            
            // Tax and toll are posted as one line when both go to the same debit account; the
            // comparison is also true when both accounts are null. For example, tax 90 and toll 10
            // on one account give one TaxToll line of 100, and any separate Tax and Toll lines are
            // removed first.
            if (TTMS.TaxDebitAccount?.ID == TTMS.TollDebitAccount?.ID)
            {
                
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS,ETTMSJournalItemsUseType.Tax), false);
            
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Toll), false);




                ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.TaxToll);
                if (TTMS.Tax + TTMS.Toll == 0)
                    journal.RemoveItem(ji, false);
                else
                    ji = SetTaxToll(journal, ji);
            }
            else
            {
                // With different accounts, any merged line left from an earlier call is removed so
                // the amount is not posted twice.
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.TaxToll), false);


                ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Tax);
                if (TTMS.Tax == 0)
                    journal.RemoveItem(ji, false);
                else
                    ji = SetTax(journal, ji);


                ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Toll);
                if (TTMS.Toll == 0)
                    journal.RemoveItem(ji, false);
                else
                    ji = SetToll(journal, ji);
            }
            // Other tolls are never merged; they keep their own line and account in both branches.
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.OtherToll);
            if (TTMS.OtherToll == 0)
                journal.RemoveItem(ji,false);
            else
                ji = SetOtherToll(journal, ji);
        }










        /// <summary>
        /// Receives the line found by SetTTMSJournalItems, or null, and returns the line it created
        /// or updated.
        /// </summary>
        private CJournalItem SetPurchase(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMS = TTMS;
                ji.TTMSUseType = ETTMSJournalItemsUseType.Purchase;
                journal.AddItem(ji);
            }
            // The bill number, date and person parts are each added only when present, so missing
            // values leave just spaces.
            if (TaxBookTTMSJournalItemText)
                ji.Dsc = "خريد "+(TaxBookTTMSJournalItemTextGoodTitle? TTMS.TTMSGoodTitle:"")+" طي فاکتور " + (!TTMS.BillNo.Empty() ?"شماره " + TTMS.BillNo:"" ) + " " +
              (!TTMS.BillDate.Empty() ?"مورخ "+ TTMS.BillDate:"") +" "+
                (!TTMS.PersonName.Empty()? "از " + TTMS.PersonName:"") + " " +
              TTMS.Comment;
           
            // Normal purchase: Amount 500 gives Debit 500 and Credit 0; a returned one gives
            // Credit 500 and Debit 0.
            ji.Credit = TTMS.IsReturned?TTMS.Amount:0;
          ji.Debit = TTMS.IsReturned?0: TTMS.Amount;
            ji.Account = PurchaseAccount;
            // The record's sub-ledger is copied only when the account uses sub-ledgers; otherwise
            // it is cleared to null. With the global ignore setting on, SubSb is not changed.
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb =  ji.Account?.HasSubSb == true ? TTMS.SubSb : null;


            return ji;
        }


        /// <summary>
        /// Discount lines take the opposite side to the purchase, credited for a normal purchase
        /// and debited for a return.
        /// </summary>
        private CJournalItem SetDiscount(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.PurchaseDiscount;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }
            ji.Dsc = "تخفيف فاکتور خريد "+ (!TTMS.BillNo.Empty() ? "شماره " + TTMS.BillNo : "") + " " +
              (!TTMS.BillDate.Empty() ? "مورخ " + TTMS.BillDate : "") +"  "+
              TTMS.Comment;

            ji.Credit = TTMS.IsReturned? 0 : TTMS.AmountOfDiscount;
            ji.Debit = TTMS.IsReturned? TTMS.AmountOfDiscount: 0;
            ji.Account = TTMS.PurchaseDiscountAccount;

            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            return ji;
        }

        /// <summary>
        /// Posts the sum of tax and toll on the tax debit account; SetTTMSJournalItems calls it
        /// only when both accounts match.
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
              ji.Dsc = "ماليات و عوارض بر ارزش افزوده فاکتور خريد "+ (!TTMS.BillNo.Empty() ? "شماره " + TTMS.BillNo : "") + " " +
              (!TTMS.BillDate.Empty() ? "مورخ " + TTMS.BillDate : "") +" "+
              TTMS.Comment;

            // Tax 90 and toll 10 on a return give Credit 100 and Debit 0; otherwise Debit 100 and
            // Credit 0.
            ji.Credit = TTMS.IsReturned? TTMS.Tax+ TTMS.Toll: 0;
            ji.Debit = TTMS.IsReturned? 0: TTMS.Tax+ TTMS.Toll;
            ji.Account = TTMS.TaxDebitAccount;

            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb =  ji.Account?.HasSubSb == true? TTMS.SubSb : null;
            return ji;
        }

        /// <summary>
        /// Separate tax line on the tax debit account; debited normally and credited on a return.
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
                ji.Dsc = "ماليات بر ارزش افزوده فاکتور خريد " +( !TTMS.BillNo.Empty() ? "شماره " + TTMS.BillNo : "") + " " +
              (!TTMS.BillDate.Empty() ? "مورخ " + TTMS.BillDate : "") + " "+
              TTMS.Comment;

            ji.Credit = TTMS.IsReturned? TTMS.Tax: 0;
            ji.Debit = TTMS.IsReturned? 0: TTMS.Tax;
            ji.Account = TTMS.TaxDebitAccount;


            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;

            return ji;
        }

        /// <summary>
        /// Separate toll line on the toll debit account, with the same return rule as tax.
        /// </summary>
        private CJournalItem SetToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Toll;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }
           ji.Dsc = "عوارض ارزش افزوده فاکتور خريد " + (!TTMS.BillNo.Empty() ? "شماره " + TTMS.BillNo : "") + " " +
              (!TTMS.BillDate.Empty() ? "مورخ " + TTMS.BillDate : "")  +
              TTMS.Comment;

            ji.Credit = TTMS.IsReturned? TTMS.Toll:0;
            ji.Debit = TTMS.IsReturned?0:  TTMS.Toll;
            ji.Account = TTMS.TollDebitAccount;

            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            return ji;
        }

        /// <summary>
        /// Other tolls always post to their own account, whatever the tax and toll accounts are.
        /// </summary>
        private CJournalItem SetOtherToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.OtherToll;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }
           ji.Dsc = "ساير عوارض فاکتور خريد " + (!TTMS.BillNo.Empty() ? "شماره " + TTMS.BillNo : "") + " " +
              (!TTMS.BillDate.Empty() ? "مورخ " + TTMS.BillDate : "") +" "+
              TTMS.Comment;

            ji.Credit = TTMS.IsReturned? TTMS.OtherToll: 0;
            ji.Debit = TTMS.IsReturned? 0:  TTMS.OtherToll;
            ji.Account = TTMS.OtherTollDebitAccount;

            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            return ji;
        }
    }

        #endregion

}
