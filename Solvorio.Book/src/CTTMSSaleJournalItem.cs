/*
 * Keeps the journal items produced from one CTTMSSale in step with its amounts.
 * SetTTMSJournalItems is the entry point. It finds the sale's CJournal and handles each kind of
 * line in turn: sale, discount, tax, toll, combined tax-toll and other toll. For each kind it
 * looks up the existing item by its use type, then either removes it when the amount is zero or
 * passes it to a Set helper. The helper creates the item if it is missing and rewrites its text,
 * debit or credit, and account. A sale flagged IsNotForReport instead has its items unlinked by
 * ClearTTMSAllJournalItems.
 */
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Book
{
    public class CTTMSSaleJournalItem
    {
        /// <summary>
        /// The sale whose items are maintained. Every method reads it without a null check, so it
        /// must be set before any call.
        /// </summary>
        public CTTMSSale TTMS { get; set; }
        /// <summary>
        /// Account for the sale line. Unlike the other lines, this account comes from this object
        /// rather than from the sale.
        /// </summary>
        public CAccount SaleAccount { get; set; }
        /// <summary>
        /// When false, SetSale leaves the sale item's Dsc as it is. When true, Dsc is rebuilt, and
        /// the next flag decides whether the goods title goes into that text.
        /// </summary>
        public bool TaxBookTTMSJournalItemText { get; set; }
        public bool TaxBookTTMSJournalItemTextGoodTitle { get; set; }

        /// <summary>
        /// Unlinks items rather than deleting them: they stay in the journal but lose their TTMS
        /// link and use type, and former sale items get NoTTMS set. It does nothing unless the sale
        /// is IsNotForReport and belongs to a CJournal.
        /// </summary>
        public void ClearTTMSAllJournalItems()
        {
            if (!TTMS.IsNotForReport) return;
            var journal=TTMS.FinDoc as CJournal;
            if (journal == null) return;

            foreach (var ji in journal.GetAllItemsOfTTMS(TTMS))
            {
                if(ji.TTMSUseType == ETTMSJournalItemsUseType.Sale)
                    ji.NoTTMS = true;
                ji.TTMSUseType = ETTMSJournalItemsUseType.None;
                ji.TTMS = null;
            }
        }


        /// <summary>
        /// Each kind is looked up fresh right before its decision. If nothing is found, the Set
        /// helper creates the item; if the amount is zero, that lookup result goes to RemoveItem.
        /// </summary>
        public void SetTTMSJournalItems()
        {
            var journal = TTMS.FinDoc as CJournal;
            if (journal == null) return;
            if(TTMS.IsNotForReport)
            {
                ClearTTMSAllJournalItems();
                return;
            }

            var ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Sale);
            // Only a non-zero Amount writes the sale item. With a zero Amount, an existing sale
            // item stays as it was.
            if(TTMS.Amount != 0)
            ji = SetSale(journal, ji);
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.SaleDiscount);
            if (TTMS.AmountOfDiscount == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetDiscountSale(journal, ji);
            // When tax and toll share one credit account, the separate items are dropped and one
            // combined item carries both; for example, Tax 90 and Toll 30 give a single 120 line.
            // Otherwise the combined item is dropped, and tax and toll are each kept or removed on
            // their own amount.
            if (TTMS.TaxCreditAccount == TTMS.TollCreditAccount)
            {
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Tax), false);
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Toll), false);
                ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.TaxTall);
                if (TTMS.Tax + TTMS.Toll == 0) 
                    journal.RemoveItem(ji, false);
                else
                    ji = SetTaxToll(journal, ji);
            }
            else
            {
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.TaxTall), false);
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
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.OtherToll);
            if (TTMS.OtherToll == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetOtherToll(journal, ji);
        }
        /// <summary>
        /// Follows the pattern shared by the Set helpers. A missing item is created and tagged with
        /// its use type and the sale before AddItem, so later GetItemOfTTMS lookups find it. After
        /// that, its fields are overwritten on every call.
        /// </summary>
        private CJournalItem SetOtherToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.OtherToll;
                ji.TTMS = TTMS;
                journal.AddItem(ji, false, false);
            }
            // The bill number and date parts appear only when non-empty, so a sale without them
            // still gets text, just with extra spaces before the comment.
            ji.Dsc = "ساير عوارض فاکتور فروش " +
                (!TTMS.BillNo.Empty() ? "شماره " + TTMS.BillNo : "") + " " +
                (!TTMS.BillDate.Empty() ? "مورخ " + TTMS.BillDate : "") + "  " +
                TTMS.Comment;
            // A normal sale credits this account and a return debits it, so one side is always
            // zero. For example, OtherToll 50 on a return gives Debit 50 and Credit 0.
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.OtherToll;
            ji.Debit = TTMS.IsReturned ? TTMS.OtherToll : 0;
            ji.Account = TTMS.OtherTollCreditAccount;
            // With IgnoreMatchTTMSPersonSubsb set, the item's SubSb is left untouched. Otherwise
            // SubSb follows the sale for accounts that have one and is cleared for accounts that
            // do not.
            if(!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
            ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            return ji;
        }
        private CJournalItem SetToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Toll;
                ji.TTMS = TTMS;
                journal.AddItem(ji, false, false);
            }
            ji.Dsc = "عوارض ارزش افزوده فاکتور فروش " +
                (!TTMS.BillNo.Empty() ? "شماره " + TTMS.BillNo : "") + " " +
                (!TTMS.BillDate.Empty() ? "مورخ " + TTMS.BillDate : "") + " " +
                TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.Toll;
            ji.Debit = TTMS.IsReturned ? TTMS.Toll : 0;
            // Posts to TollCreditAccount, the account SetTTMSJournalItems compares with
            // TaxCreditAccount to pick this helper.
            ji.Account = TTMS.TollCreditAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            return ji;
        }
        private CJournalItem SetTax(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Tax;
                ji.TTMS = TTMS;
                journal.AddItem(ji, false, false);
            }
            ji.Dsc = "ماليات بر ارزش افزوده فاکتور فروش " +
                (!TTMS.BillNo.Empty() ? "شماره " + TTMS.BillNo : "") + " " +
                (!TTMS.BillDate.Empty() ? "مورخ " + TTMS.BillDate : "") + " " +
                TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.Tax;
            ji.Debit = TTMS.IsReturned ? TTMS.Tax : 0;
            ji.Account = TTMS.TaxCreditAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;

            return ji;
        }
        private CJournalItem SetTaxToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.TaxTall;
                ji.TTMS = TTMS;
                journal.AddItem(ji, false, false);
            }
            ji.Dsc = "ماليات و عوارض بر ارزش افزوده فاکتور فروش " +
                (!TTMS.BillNo.Empty() ? "شماره " + TTMS.BillNo : "") + " " +
                (!TTMS.BillDate.Empty() ? "مورخ " + TTMS.BillDate : "") + " " +
                TTMS.Comment;
            // Posts the sum of both amounts to TaxCreditAccount. That account equals
            // TollCreditAccount whenever this helper is reached.
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.Tax + TTMS.Toll;
            ji.Debit = TTMS.IsReturned ? TTMS.Tax + TTMS.Toll : 0;
            ji.Account = TTMS.TaxCreditAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            return ji;
        }
        /// <summary>
        /// The discount runs opposite to the sale: it is debited on a normal sale and credited on a
        /// return, so AmountOfDiscount 20 on a return gives Credit 20. Its text adds the person
        /// name when present, and SubSb is not set here.
        /// </summary>
        private CJournalItem SetDiscountSale(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.SaleDiscount;
                ji.TTMS = TTMS;
                journal.AddItem(ji, false, false);
            }
            ji.Dsc = "تخفيف بابت فاکتور فروش " +
                (!TTMS.BillNo.Empty() ? "شماره " + TTMS.BillNo : "") + " " +
                (!TTMS.BillDate.Empty() ? "مورخ " + TTMS.BillDate : "") + " " +
                (!TTMS.PersonName.Empty() ? "به " + TTMS.PersonName : "") + " " +
                TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? TTMS.AmountOfDiscount : 0;
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.AmountOfDiscount;
            ji.Account = TTMS.SaleDiscountAccount;
            return ji;
        }
        private CJournalItem SetSale(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMS = TTMS;
                ji.TTMSUseType =  ETTMSJournalItemsUseType.Sale;
                journal.AddItem(ji, false, false);
            }
            // The text is rebuilt only under TaxBookTTMSJournalItemText. Otherwise an existing
            // item keeps its Dsc, and a new item keeps whatever NewItem gave it.
            if (TaxBookTTMSJournalItemText)
            { 
                ji.Dsc = "فروش " + (TaxBookTTMSJournalItemTextGoodTitle ? TTMS.TTMSGoodTitle : "")+ " طي فاکتور " +
                (!TTMS.BillNo.Empty() ? "شماره " + TTMS.BillNo : "") + " " +
                (!TTMS.BillDate.Empty() ? "مورخ " + TTMS.BillDate : "") + " " +
                (!TTMS.PersonName.Empty() ? "به " + TTMS.PersonName : "") + " " +
                TTMS.Comment;
            }
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.Amount;
            ji.Debit = TTMS.IsReturned ? TTMS.Amount : 0;
            // Uses this object's SaleAccount and, unlike the tax lines, never sets SubSb.
            ji.Account = SaleAccount;
            return ji;
        }
    }
}
