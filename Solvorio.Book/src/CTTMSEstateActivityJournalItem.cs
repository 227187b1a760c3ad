/*
 * Keeps a single journal line in step with an estate-activity record. SetTTMSJournalItems either
 * unlinks all the record's lines, for records not meant for reporting, or finds the record's
 * EstateActivity line and passes it to SetEstateActivity, which creates it if missing and then
 * writes the account and amount. The debit/credit side depends on whether the person is a creditor
 * and whether the record is a return.
 */
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Book
{
    public class CTTMSEstateActivityJournalItem
    {
        public CTTMSEstateActivity TTMS { get; set; }

        /// <summary>
        /// Must be set before SetTTMSJournalItems, because the line's account is taken from it on
        /// every call.
        /// </summary>
        public CAccount IncomeAccount { get; set; }

        public bool TaxBookGenerateJournalItemHelper { get; set; }

        /// <summary>
        /// Does nothing unless the record is flagged as not for report. Lines stay in the journal
        /// but lose their link; only the EstateActivity line is marked NoTTMS.
        /// </summary>
        void ClearTTMSAllJournalItems()
        {
            if (!TTMS.IsNotForReport)
                return;
            var journal = TTMS.FinDoc as CJournal;

            if (journal == null) return;

            foreach (var journalItemsOfTTMS in journal.GetAllItemsOfTTMS(TTMS))
            {
                journalItemsOfTTMS.TTMS = null;
                if (journalItemsOfTTMS.TTMSUseType == ETTMSJournalItemsUseType.EstateActivity)
                    journalItemsOfTTMS.NoTTMS = true;
                journalItemsOfTTMS.TTMSUseType = ETTMSJournalItemsUseType.None;
            }
        }

        public void SetTTMSJournalItems()
        {
            var journal = TTMS.FinDoc as CJournal;
            if (journal == null) return;
            if (TTMS.IsNotForReport)
            {
                ClearTTMSAllJournalItems();
                return;
            }
            // Unlike the contract-out case, the line is written even when the amount is zero and
            // is never removed here.
            var ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.EstateActivity);
            ji = SetEstateActivity(journal, ji);
        }


        CJournalItem SetEstateActivity(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.EstateActivity;
                ji.TTMS = TTMS;
                journal.AddItem(ji, false, false);
            }
            if (TaxBookGenerateJournalItemHelper)
            {
                // A Debtor person gets the sale wording; any other side gets the purchase wording.
                // Both include the contract number and the person's name.
                ji.Dsc =TTMS.PersonSideType == ECTTMSPersonSideType.Debtor ? string.Format("فروش طي قرارداد شماره {0} به {1} ", TTMS.ContractNo, TTMS.PersonName) :
                string.Format("خريد طي قرارداد شماره {0} از {1} ", TTMS.ContractNo, TTMS.PersonName);
                ji.Dsc = ji.Dsc+" " + TTMS.Comment;
            }
            ji.Account = IncomeAccount;
            // A creditor puts the amount on the debit side, e.g. 500 gives debit 500 and credit 0.
            // A returned record swaps the sides, and every non-creditor case uses the mirror
            // image.
            if (TTMS.PersonSideType == ECTTMSPersonSideType.Creditor)
            {
                ji.Debit = TTMS.IsReturned ? 0 : TTMS.Amount;
                ji.Credit = TTMS.IsReturned ? TTMS.Amount : 0;
            }
            else
            {
                ji.Debit = TTMS.IsReturned ? TTMS.Amount : 0;
                ji.Credit = TTMS.IsReturned ? 0 : TTMS.Amount;
            }
            return ji;
        }
    }
}
