/*
 * Keeps the journal items of a sales-side TTMS export record in step with its amounts, so a
 * journal holds at most one item per use type for the record. SetTTMSJournalItems is the entry
 * point. It reaches the journal through TTMS.FinDoc, then for each use type looks up the existing
 * item and either rewrites it through a private Set helper or removes it when the amount is zero.
 * Each helper follows the same shape: if the item is missing it creates and tags one, then fills
 * the description, picks the debit or credit side by IsReturned and sets the account. TTMS must be
 * assigned before any call.
 */
using Solvorio.Kernel;

namespace Solvorio.Book
{
    public class CTTMSExportJournalItem
    {
        //============================================
        public CTTMSExport TTMS { get; set; }
        /// <summary>
        /// Account for the main Export item only; the discount, tax and toll items take their
        /// accounts from TTMS instead.
        /// </summary>
        public CAccount ExportAccount { get; set; }
        /// <summary>
        /// When false, SetExport keeps whatever description the Export item already has.
        /// </summary>
        public bool TaxBookGenerateJournalItemHelper { get; set; }
        //============================================
        public void ClearTTMSAllJournalItems()
        {
            // Only records marked not-for-report get their items unlinked; on a reportable record
            // a direct call does nothing.
            if (!TTMS.IsNotForReport)
                return;

            if (!(TTMS.FinDoc is CJournal journal))
                return;

            // Items are detached, not deleted: each loses its link and use type, and only the
            // former Export item is also flagged NoTTMS, so the journal keeps its amounts.
            foreach (CJournalItem ji in journal.GetAllItemsOfTTMS(TTMS))
            {
                ji.TTMS = null;
                if (ji.TTMSUseType == ETTMSJournalItemsUseType.Export)
                    ji.NoTTMS = true;
                ji.TTMSUseType = ETTMSJournalItemsUseType.None;
            }
        }

        public void SetTTMSJournalItems()
        {
            // A record that is not posted to a CJournal has no items to manage.
            if (!(TTMS.FinDoc is CJournal journal))
                return;

            if (TTMS.IsNotForReport)
            {
                ClearTTMSAllJournalItems();
                return;
            }

            // A zero amount leaves any existing Export item untouched, whereas the use types below
            // are removed when their amount is zero.
            var ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Export);
            if (TTMS.GetRialAmount() != 0)
                ji = SetExport(journal, ji);

            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.ExportDiscount);
            if (TTMS.GetRialDiscount() == 0)
                journal.RemoveItem(ji);
            else
                SetDiscountExport(journal, ji);

            // Tax and toll share one combined item when both accounts have the same ID, which
            // includes the case where both are null, since ?. yields null on each side. For
            // example, tax 900 and toll 600 on the same account give one TaxAndToll item of 1500,
            // and any separate Tax and Toll items are removed.
            if (TTMS.TaxCreditAccount?.ID == TTMS.TollCreditAccount?.ID)
            {
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Tax));
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Toll));

                ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.TaxAndToll);
                if (TTMS.GetRialTax() + TTMS.GetRialToll() == 0)
                    journal.RemoveItem(ji);
                else
                    ji = SetTaxToll(journal, ji);
            }
            else
            {
                // With separate accounts, a combined item left over from an earlier same-account
                // state is dropped before Tax and Toll are maintained one by one.
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.TaxAndToll));

                ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Tax);
                if (TTMS.GetRialTax() == 0)
                    journal.RemoveItem(ji);
                else
                    ji = SetTax(journal, ji);

                ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Toll);
                if (TTMS.GetRialToll() == 0)
                    journal.RemoveItem(ji);
                else
                    ji = SetToll(journal, ji);
            }

            // Other toll always gets its own item, whatever the tax and toll accounts are.
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.OtherToll);
            if (TTMS.GetRialOtherToll() == 0)
                journal.RemoveItem(ji);
            else
                ji = SetOtherToll(journal, ji);
        }

        //============================================
        private void SetDiscountExport(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.ExportDiscount;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }

            // The description carries the bill number and whether this is a return, with the
            // comment appended after a space.
            ji.Dsc = $"تخفيف بابت فاکتور {(TTMS.IsReturned ? "برگشت از فروش" : "فروش")} شماره {TTMS.BillNo} ";
            ji.Dsc = $"{ji.Dsc} {TTMS.Comment}";
            // The discount sits on the side opposite the sale: debit for a sale and credit for a
            // return, so it offsets the credited Export amount.
            ji.Credit = TTMS.IsReturned ? TTMS.GetRialDiscount() : 0;
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.GetRialDiscount();
            ji.Account = TTMS.SaleDiscountAccount;
        }

        //============================================
        private CJournalItem SetTaxToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.TaxAndToll;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }

            ji.Dsc = $"ماليات و عوارض بر ارزش افزوده فاکتور شماره {TTMS.BillNo}  {TTMS.Comment}";
            // A sale credits the sum of tax and toll, and a return debits it, matching SetExport.
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.GetRialTax() + TTMS.GetRialToll();
            ji.Debit = TTMS.IsReturned ? TTMS.GetRialTax() + TTMS.GetRialToll() : 0;
            ji.Account = TTMS.TaxCreditAccount;
            // The sub-ledger link is touched only when the global setting allows it; it then takes
            // TTMS.SubSb if the account supports one and is cleared otherwise.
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
                journal.AddItem(ji);
            }

            ji.Dsc = $"ماليات بر ارزش افزوده فاکتور فروش شماره {TTMS.BillNo}  {TTMS.Comment}";
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.GetRialTax();
            ji.Debit = TTMS.IsReturned ? TTMS.GetRialTax() : 0;
            ji.Account = TTMS.TaxCreditAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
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
                journal.AddItem(ji);
            }

            ji.Dsc = $"عوارض ارزش افزوده فاکتور فروش شماره {TTMS.BillNo}  {TTMS.Comment}";
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.GetRialToll();
            ji.Debit = TTMS.IsReturned ? TTMS.GetRialToll() : 0;
            ji.Account = TTMS.TollCreditAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            return ji;
        }

        private CJournalItem SetOtherToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.OtherToll;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }

            ji.Dsc = $"ساير عوارض فاکتور فروش شماره {TTMS.BillNo}  {TTMS.Comment}";
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.GetRialOtherToll();
            ji.Debit = TTMS.IsReturned ? TTMS.GetRialOtherToll() : 0;
            // Unlike the tax and toll items, the other-toll item never has SubSb set.
            ji.Account = TTMS.OtherTollCreditAccount;
            return ji;
        }

        private CJournalItem SetExport(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Export;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }

            if (TaxBookGenerateJournalItemHelper)
                ji.Dsc = $"{(TTMS.IsReturned ? "برگشت از فروش" : "فروش")}طي فاکتور شماره {TTMS.BillNo} به {TTMS.PersonName} {TTMS.Comment}";
            // A sale credits ExportAccount with the rial amount and a return debits it, so an
            // amount of 10000 on a return gives Debit 10000 and Credit 0.
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.GetRialAmount();
            ji.Debit = TTMS.IsReturned ? TTMS.GetRialAmount() : 0;
            ji.Account = ExportAccount;
            return ji;
        }
        //============================================
    }
}
