/*
 * Keeps the journal items of a purchase-side TTMS import record in step with its amounts,
 * mirroring the export class with the debit and credit sides swapped. SetTTMSJournalItems finds
 * the CJournal through TTMS.FinDoc and walks the use types in order: the main Import item, the
 * discount, tax and toll (combined or separate), then other toll. For each step it looks up the
 * record's existing item and removes it when the governing amount is zero. Otherwise it hands the
 * item to a Set helper, which creates and tags a new one if none exists, then rewrites its
 * description, amounts and account. TTMS must be set before any call.
 */
using Solvorio.Kernel;

namespace Solvorio.Book
{
    public class CTTMSImportJournalItem
    {
        //============================================
        public CTTMSImport TTMS { get; set; }
        /// <summary>
        /// Account for the main Import item; every other item takes its account from TTMS.
        /// </summary>
        public CAccount ImportAccount { get; set; }
        /// <summary>
        /// Decides only whether SetImport rewrites the description of the Import item.
        /// </summary>
        public bool TaxBookGenerateJournalItemHelper { get; set; }
        //============================================
        public void ClearTTMSAllJournalItems()
        {
            // A reportable record is left alone; only not-for-report records get their items
            // unlinked.
            if (!TTMS.IsNotForReport)
                return;

            if (!(TTMS.FinDoc is CJournal journal))
                return;

            // Items are kept but detached, with their link and use type cleared; only the former
            // Import item is also flagged NoTTMS.
            foreach (CJournalItem ji in journal.GetAllItemsOfTTMS(TTMS))
            {
                ji.TTMS = null;
                if (ji.TTMSUseType == ETTMSJournalItemsUseType.Import)
                    ji.NoTTMS = true;
                ji.TTMSUseType = ETTMSJournalItemsUseType.None;
            }
        }

        public void SetTTMSJournalItems()
        {
            if (!(TTMS.FinDoc is CJournal journal))
                return;

            // A not-for-report record has its items unlinked rather than refreshed.
            if (TTMS.IsNotForReport)
            {
                ClearTTMSAllJournalItems();
                return;
            }

            var ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Import);
            // When AmountAccordingOffice is zero, any existing Import item is kept as it is rather
            // than removed.
            if (TTMS.AmountAccordingOffice != 0)
                ji = SetImport(journal, ji);

            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.ImportDiscount);
            if (TTMS.AmountOfDiscount == 0)
                journal.RemoveItem(ji);
            else
                ji = SetDiscountImport(journal, ji);

            // When both debit accounts have the same ID, or both are null, tax and toll merge into
            // one TaxAndToll item. For example, tax 500 and toll 300 on a purchase give one debit
            // of 800, and any separate Tax and Toll items are removed.
            if (TTMS.TaxDebitAccount?.ID == TTMS.TollDebitAccount?.ID)
            {
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Tax));
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Toll));

                ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.TaxAndToll);
                if (TTMS.Tax + TTMS.Toll == 0)
                    journal.RemoveItem(ji);
                else
                    ji = SetTaxToll(journal, ji);
            }
            else
            {
                // With separate accounts, any combined item left from an earlier same-account
                // state is cleared first.
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.TaxAndToll));

                ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Tax);
                if (TTMS.Tax == 0)
                    journal.RemoveItem(ji);
                else
                    ji = SetTax(journal, ji);

                ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Toll);
                if (TTMS.Toll == 0)
                    journal.RemoveItem(ji);
                else
                    ji = SetToll(journal, ji);
            }

            // Other toll is handled the same way whichever branch ran above.
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.OtherToll);
            if (TTMS.OtherToll == 0)
                journal.RemoveItem(ji);
            else
                ji = SetOtherToll(journal, ji);
        }

        //============================================
        private CJournalItem SetImport(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Import;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }

            if (TaxBookGenerateJournalItemHelper)
            {
                // The description wording follows ImportPurchaseType, while the debit and credit
                // sides below follow IsReturned.
                ji.Dsc = TTMS.ImportPurchaseType == ECTTMSImportPurchaseType.PurchaseReturn
                    ? $"برگشت از خريد طي فاکتور شماره {TTMS.BillNo} از {TTMS.PersonName}"
                    : $"خريد طي فاکتور شماره {TTMS.BillNo} از {TTMS.PersonName}";
                ji.Dsc = $"{ji.Dsc} {TTMS.Comment}";
            }
            // A purchase debits ImportAccount with the rial amount and a return credits it, so an
            // amount of 10000 on a return gives Credit 10000 and Debit 0.
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.GetRialAmount();
            ji.Credit = TTMS.IsReturned ? TTMS.GetRialAmount() : 0;
            ji.Account = ImportAccount;
            return ji;
        }

        private CJournalItem SetDiscountImport(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.ImportDiscount;
                ji.TTMS = TTMS;
                journal.AddItem(ji);
            }

            // The description text carries the bill number, followed by the comment.
            ji.Dsc = TTMS.ImportPurchaseType == ECTTMSImportPurchaseType.Purchase
                ? $"تخفيف بابت فاکتور خريد شماره {TTMS.BillNo} "
                : $"تخفيف بابت فاکتور خريد شماره {TTMS.BillNo} ";
            ji.Dsc = $"{ji.Dsc} {TTMS.Comment}";
            // The discount lies opposite the purchase: credit normally and debit on a return, so
            // it offsets the debited Import amount.
            ji.Debit = TTMS.IsReturned ? TTMS.GetRialDiscount() : 0;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.GetRialDiscount();
            ji.Account = TTMS.PurchaseDiscountAccount;
            return ji;
        }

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
            // A purchase debits the tax-plus-toll sum and a return credits it.
            ji.Credit = TTMS.IsReturned ? TTMS.GetRialTax() + TTMS.GetRialToll() : 0;
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.GetRialTax() + TTMS.GetRialToll();
            ji.Account = TTMS.TaxDebitAccount;
            // With the setting off, SubSb follows TTMS.SubSb when the account supports one; a null
            // account counts as not supporting it, so SubSb is cleared.
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account?.HasSubSb == true ? TTMS.SubSb : null;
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

            ji.Dsc = $"ماليات بر ارزش افزوده فاکتور شماره {TTMS.BillNo}  {TTMS.Comment}";
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.GetRialTax();
            ji.Credit = TTMS.IsReturned ? TTMS.GetRialTax() : 0;
            ji.Account = TTMS.TaxDebitAccount;
            // Unlike the combined item, the separate Tax and Toll items set SubSb whatever the
            // IgnoreMatchTTMSPersonSubsb setting is.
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

            ji.Dsc = $"عوارض ارزش افزوده فاکتور شماره {TTMS.BillNo}  {TTMS.Comment}";
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.GetRialToll();
            ji.Credit = TTMS.IsReturned ? TTMS.GetRialToll() : 0;
            ji.Account = TTMS.TollDebitAccount;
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

            ji.Dsc = $"ساير عوارض فاکتور خريد شماره {TTMS.BillNo}  {TTMS.Comment}";
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.GetRialOtherToll();
            ji.Credit = TTMS.IsReturned ? TTMS.GetRialOtherToll() : 0;
            // The other-toll item posts to OtherTollDebitAccount and leaves SubSb as it was.
            ji.Account = TTMS.OtherTollDebitAccount;
            return ji;
        }
        //============================================
    }
}
