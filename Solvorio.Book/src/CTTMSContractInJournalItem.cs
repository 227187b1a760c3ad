/*
 * Keeps the journal lines posted for the TTMS object in step with its amounts. SetTTMSJournalItems
 * is the entry point. For each amount type it looks up the existing line, removes it when the
 * amount is zero, and otherwise passes it to a private Set helper. That helper creates the line if
 * it is missing, then rewrites its description, credit or debit, account, SubSb and project. When
 * IsNotForReport is set, the TTMS's lines are detached by ClearTTMSAllJournalItems instead. TTMS
 * must be assigned before either public method runs, because every member reads it.
 */
using System.Collections.Generic;

using Solvorio.Kernel;
using Solvorio.Common;

namespace Solvorio.Book
{
    /// <summary>
    /// Works on one TTMS at a time. It holds no state of its own beyond that reference, the
    /// description flag and the project setting captured at construction.
    /// </summary>
    public class CTTMSContractInJournalItem
    {
        /// <summary>
        /// The owner whose journal lines are synced. Its FinDoc must be a CJournal, or both public
        /// methods return without doing anything.
        /// </summary>
        public CTTMSContractIn TTMS { get; set; }
        /// <summary>
        /// Returns null when ContractObj is not a CTTMSContract. The helpers read Project, the
        /// deduction calculators and the contract account from it.
        /// </summary>
        private CTTMSContract Contract
        {
            get
            {
                return TTMS.ContractObj as CTTMSContract;
            }
        }

        /// <summary>
        /// Read only by SetContractIn. When false, the ContractIn line keeps whatever description
        /// it already had, or the default of a freshly created item.
        /// </summary>
        public bool TaxBookGenerateJournalItemHelper { get; set; }

        /// <summary>
        /// Does work only when IsNotForReport is true, so calling it on a reportable TTMS is a
        /// no-op. The lines are not removed from the journal. Each line is detached from the TTMS
        /// and its use type is reset to None.
        /// </summary>
        public void ClearTTMSAllJournalItems()
        {
            if (!TTMS.IsNotForReport)
                return;

            CJournal journal = TTMS.FinDoc as CJournal;
            if (journal == null)
                return;

            List<CJournalItem> jis = journal.GetAllItemsOfTTMS(TTMS);
            foreach (CJournalItem ji in jis)
            {
                ji.TTMS = null;
                // Only the former ContractIn line is marked NoTTMS. Every other detached line just
                // loses its link and its use type.
                if (ji.TTMSUseType == ETTMSJournalItemsUseType.ContractIn)
                    ji.NoTTMS = true;
                ji.TTMSUseType = ETTMSJournalItemsUseType.None;
            }
        }

        /// <summary>
        /// Syncs every amount type in a fixed order. The TaxToll, Tax and Toll lines are handled as
        /// one mutually exclusive group. The method is idempotent: running it again finds the lines
        /// the helpers tagged and updates them in place instead of adding duplicates.
        /// </summary>
        public void SetTTMSJournalItems()
        {
            CJournal journal = TTMS.FinDoc as CJournal;
            if (journal == null)
                return;

            // A TTMS that is not for report gets no lines. Its existing ones are detached and the
            // sync stops here.
            if (TTMS.IsNotForReport)
            {
                ClearTTMSAllJournalItems();
                return;
            }

            CJournalItem ji;

            // Unlike the sections below, a zero confirmed amount leaves any existing ContractIn
            // line as it is instead of removing it.
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.ContractIn);
            if (TTMS.ConfimedBillAmount != 0)
                ji = SetContractIn(journal, ji);

            // Each amount follows the same pattern. The lookup may return null; a zero amount
            // removes the line; a non-zero amount creates or updates it.
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Insure);
            if (TTMS.Insure == 0)                
                journal.RemoveItem(ji, false);
            else
                ji = SetInsure(journal, ji);
            
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.PerformanceDeposit);
            if (TTMS.PerformanceDeposit == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetPerformance(journal, ji);
            
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.PreReceive);
            if (TTMS.PreReceive == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetPreRecive(journal, ji);

            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Alalhesab);
            if (TTMS.Alalhesab == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetAlalhesab(journal, ji);

            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.OtherDeductions);
            if (TTMS.OtherDeductions == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetOtherDeduction(journal, ji);

            // When tax and toll post to the same account they are combined into one TaxToll line.
            // Otherwise they get separate Tax and Toll lines. The lines of the other form are
            // removed first, so changing the accounts never leaves both forms in the journal.
            // Example: Tax 900, Toll 600, same account gives one TaxToll line with credit 1500. If
            // either amount is non-zero, the line is kept.
            if (TTMS.TaxCreditAccount == TTMS.TollCreditAccount)
            {
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Tax), false);
                journal.RemoveItem(journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Toll), false);

                ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.TaxToll);
                if (TTMS.Tax + TTMS.Toll == 0)
                    journal.RemoveItem(ji, false);
                else
                    ji = SetTaxToll(journal, ji);
            }
            else
            {
                // Drops a combined line left over from when the two accounts matched.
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

            // OtherToll always gets its own line, whichever tax and toll branch ran, because it
            // posts to OtherTollCreditAccount.
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.OtherToll);
            if (TTMS.OtherToll == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetOtherToll(journal, ji);
        }

        /// <summary>
        /// Like the other additions (ContractIn, Tax, Toll, TaxToll), this posts a credit normally
        /// and a debit when IsReturned. Example: OtherToll 200 gives credit 200 and debit 0;
        /// returned, it gives credit 0 and debit 200.
        /// </summary>
        private CJournalItem SetOtherToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                // A new line is tagged with its use type and owner, the same pair the lookups in
                // SetTTMSJournalItems search by. It is added to the journal before its fields are
                // filled.
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.OtherToll;
                ji.TTMS = TTMS;
                journal.AddItem(ji, false, false);
            }
            ji.Dsc = "بابت ساير عوارض  " + "وضعيت شماره " + TTMS.BillNo + " " + TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.OtherToll;
            ji.Debit = TTMS.IsReturned ? TTMS.OtherToll : 0;

            ji.Account = TTMS.OtherTollCreditAccount;
            // When the manager's IgnoreMatchTTMSPersonSubsb is set, SubSb is left untouched.
            // Otherwise it is copied from the TTMS only if the account takes one, and cleared if
            // it does not.
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            // With projects disabled, Project is left as it was. Otherwise it takes the contract's
            // project when the account takes one, and is cleared when it does not.
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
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
            ji.Dsc = @"بابت عوارض ارزش افزوده صورت وضعيت شماره " + TTMS.BillNo + " " + TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.Toll;
            ji.Debit = TTMS.IsReturned ? TTMS.Toll : 0;

            // Separate toll line, reached only when TollCreditAccount differs from
            // TaxCreditAccount.
            ji.Account = TTMS.TollCreditAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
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
            ji.Dsc = @"بابت ماليات بر ارزش افزوده صورت وضعيت شماره " + TTMS.BillNo + " " + TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.Tax;
            ji.Debit = TTMS.IsReturned ? TTMS.Tax : 0;

            ji.Account = TTMS.TaxCreditAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;            
        }

        /// <summary>
        /// Combined line carrying Tax plus Toll as one amount.
        /// </summary>
        private CJournalItem SetTaxToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.TaxToll;
                ji.TTMS = TTMS;
                journal.AddItem(ji, false, false);
            }
            ji.Dsc = @"بابت ماليات و عوارض بر ارزش افزوده صورت وضعيت شماره " + TTMS.BillNo + " " + TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.Tax + TTMS.Toll;
            ji.Debit = TTMS.IsReturned ? TTMS.Tax + TTMS.Toll : 0;

            // On this path TaxCreditAccount equals TollCreditAccount, so either account would post
            // to the same place.
            ji.Account = TTMS.TaxCreditAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        /// <summary>
        /// Deductions (OtherDeductions, Alalhesab, PreReceive, PerformanceDeposit, Insure) post the
        /// opposite way to the additions: a debit normally and a credit when IsReturned. This
        /// offsets the credited gross amount.
        /// </summary>
        private CJournalItem SetOtherDeduction(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.OtherDeductions;
                ji.TTMS = TTMS;                
                journal.AddItem(ji, false, false);
            }
            ji.Dsc = @"کسر بابت ساير کسورات صورت وضعيت شماره " + TTMS.BillNo + " " + TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? TTMS.OtherDeductions : 0;
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.OtherDeductions;

            ji.Account = TTMS.OtherDeductionsAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        private CJournalItem SetAlalhesab(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Alalhesab;
                ji.TTMS = TTMS;
                journal.AddItem(ji, false, false);
            }
            ji.Dsc = @"کسر بابت علي الحساب صورت وضعيت شماره " + TTMS.BillNo + " " + TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? TTMS.Alalhesab : 0;
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.Alalhesab;

            ji.Account = TTMS.AlalhasabAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        private CJournalItem SetPreRecive(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.PreReceive;
                ji.TTMS = TTMS;                
                journal.AddItem(ji, false, false);
            }
            ji.Dsc = @"کسر بابت پيش دريافت صورت وضعيت شماره " + TTMS.BillNo + " " + TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? TTMS.PreReceive : 0;
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.PreReceive;

            ji.Account = TTMS.PreReciveAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        private CJournalItem SetPerformance(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.PerformanceDeposit;
                ji.TTMS = TTMS;
                journal.AddItem(ji, false, false);
            }

            // The contract's percent appears in the description only when the stored deposit
            // equals what the contract computes from the confirmed amount. Example: if
            // CalcPerformanceDeposit(10000) returns 500 and PerformanceDeposit is 500, the percent
            // is shown. If the deposit was changed to 450, the percent is left out.
            string percentStr = TTMS.PerformanceDeposit == Contract.CalcPerformanceDeposit(TTMS.ConfimedBillAmount) ? (Contract.PerformancePercent.ToString() ?? "") : "";
            ji.Dsc = "کسر بابت " + percentStr + " سپرده حسن انجام کار" + " صورت وضعيت شماره " + TTMS.BillNo + " " + TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? TTMS.PerformanceDeposit : 0;
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.PerformanceDeposit;

            ji.Account = TTMS.PerformanceAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        private CJournalItem SetInsure(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Insure;
                ji.TTMS = TTMS;                
                journal.AddItem(ji, false, false);
            }

            // Same rule as the performance deposit: the insure percent is shown only while Insure
            // still equals CalcInsure of the confirmed amount.
            string percentStr = TTMS.Insure == Contract.CalcInsure(TTMS.ConfimedBillAmount) ? (Contract.InsurePercent.ToString() ?? "") : "";
            ji.Dsc = "کسر بابت " + percentStr + " بيمه" + " صورت وضعيت شماره " + TTMS.BillNo + " " + TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? TTMS.Insure : 0;
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.Insure;

            ji.Account = TTMS.InsureAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        /// <summary>
        /// Posts the gross confirmed amount. SetTTMSJournalItems calls it only when that amount is
        /// non-zero.
        /// </summary>
        private CJournalItem SetContractIn(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.ContractIn;
                ji.TTMS = TTMS;
                journal.AddItem(ji, false, false);
            }
            // The description is written only when the helper flag is set; otherwise the line's
            // current description stays.
            if (TaxBookGenerateJournalItemHelper)
                ji.Dsc = "بابت ناخالص " + "صورت وضعيت شماره " + TTMS.BillNo + " " + TTMS.Comment;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.ConfimedBillAmount;
            ji.Debit = TTMS.IsReturned ? TTMS.ConfimedBillAmount : 0;

            // The account is fetched through CPersistable.GetX by the ID of the contract's
            // account, not taken from the contract's reference directly.
            ji.Account = CPersistable.GetX<CAccount>(Contract.ContractAccount.ID);
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        /// <summary>
        /// Captured once, when the instance is created. A later change to the kernel's UseProject
        /// setting does not affect an existing instance.
        /// </summary>
        private bool useProject { get; set; } = CKernelMgr.Instance().UseProject;

    }
}
