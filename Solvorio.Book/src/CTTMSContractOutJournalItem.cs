/*
 * Keeps the journal lines of an outsourced-contract bill in step with the bill's amounts.
 * SetTTMSJournalItems is the entry point: it finds the bill's journal and either detaches every
 * line tied to the bill or, for each amount kind, finds the existing line tagged with that use
 * type. A line is then updated or created when its amount is non-zero and removed when it is zero.
 * Each Set helper creates a missing line tagged with its use type and the bill, then rewrites its
 * description, debit/credit side, account, sub-ledger and project. Tax and toll share one line
 * whenever both point to the same debit account.
 */
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Book
{
    public class CTTMSContractOutJournalItem
    {
        public CTTMSContractOut TTMS { get; set; }

        /// <summary>
        /// Null when the bill's contract is not a CTTMSContract; the Set helpers then fail when
        /// they read the project or the contract account.
        /// </summary>
        CTTMSContract Contract => TTMS.Contract as CTTMSContract;

        public bool TaxBookGenerateJournalItemHelper { get; set; }

        /// <summary>
        /// Runs only for bills flagged as not for report. It leaves the lines in the journal but
        /// unlinks them from the bill: each line loses its bill and use type, and only the
        /// ContractOut line is also marked NoTTMS.
        /// </summary>
        public void ClearTTMSAllJournalItems()
        {
            if (!TTMS.IsNotForReport)
                return;
            var journal = TTMS.FinDoc as CJournal;

            if (journal == null) return;

            foreach (var journalItemsOfTTMS in journal.GetAllItemsOfTTMS(TTMS))
            {
                journalItemsOfTTMS.TTMS = null;
                if (journalItemsOfTTMS.TTMSUseType == ETTMSJournalItemsUseType.ContractOut)
                    journalItemsOfTTMS.NoTTMS = true;
                journalItemsOfTTMS.TTMSUseType = ETTMSJournalItemsUseType.None;
            }
        }

        // تابع درج  سطر های مربوط به صورت وضعیت پیمانکار قرارداد برون سپاری می باشد 
        // حتی در صورت عدم وجود صورت وضعیت تایید شده اما وجوه نقد عدد 
        // تولید می نماید 
        public void SetTTMSJournalItems()
        {
            // Without a CJournal as the bill's financial document there is nothing to update, so
            // the call does nothing.
            var journal = TTMS.FinDoc as CJournal;
            if (journal == null)
                return;
            if (TTMS.IsNotForReport)
            {
                ClearTTMSAllJournalItems();
                return;
            }
            var ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.ContractOut);
            // When the confirmed amount is zero, an existing ContractOut line is neither rewritten
            // nor removed, unlike the other kinds below.
            if (TTMS.ConfimedBillAmount != 0)
                ji = SetContractOut(journal, ji);
            
            // Each kind below follows the same lookup-then-remove-or-upsert pattern, so a line
            // whose amount was cleared on the bill disappears from the journal on the next call.
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Insure);
            if (TTMS.Insure == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetInsure(journal,ji);

            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.PerformanceDeposit);
            if (TTMS.PerformanceDeposit == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetPerformanceDeposit(journal, ji);

            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.PrePay);
            if (TTMS.PrePay == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetPrePay(journal, ji);
            
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.Alalhesab);
            if (TTMS.Alalhesab == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetAlalhesab(journal, ji);
            
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.OtherDeductions);
            if (TTMS.OtherDeductions == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetOtherDeductions(journal, ji);
            
            // Both accounts missing also counts as equal, since null equals null here. Equal IDs
            // give one combined line, e.g. Tax 90 and Toll 10 give a single TaxToll debit of 100;
            // the separate Tax and Toll lines are removed first so they are not counted twice.
            if (TTMS.TaxDebitAccount?.ID == TTMS.TollDebitAccount?.ID)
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
                // In the separate-accounts case the combined line from an earlier call is removed
                // instead, so switching accounts never leaves both layouts in the journal.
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
            
            ji = journal.GetItemOfTTMS(TTMS, ETTMSJournalItemsUseType.OtherToll);
            if (TTMS.OtherToll == 0)
                journal.RemoveItem(ji, false);
            else
                ji = SetOtherToll(journal, ji);
        }

        /// <summary>
        /// Every Set helper creates a missing line, tags it with its use type and the bill, and
        /// adds it to the journal before writing its fields. So a line found later by GetItemOfTTMS
        /// is reused and not duplicated.
        /// </summary>
        CJournalItem SetOtherToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.OtherToll;
                ji.TTMS = TTMS;
                journal.AddItem(ji,false,false);
            }
            ji.Dsc = string.Format("بابت ساير عوارض  وضعيت شماره {0}", TTMS.BillNo) + " " + TTMS.Comment;
            // For charges such as this one, a normal bill debits the amount and a returned bill
            // credits it, reversing the entry.
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.OtherToll;
            ji.Credit = TTMS.IsReturned ? TTMS.OtherToll : 0;
            ji.Account = TTMS.OtherTollDebitAccount;
            // Sub-ledger matching can be switched off globally; then the line keeps whatever SubSb
            // it already had. Tax, toll and other-toll lines take the sub-ledger from the bill's
            // person, while the other lines take the bill's own SubSb.
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.Person?.SubSb : null;
            // The project is only written when projects are enabled, and only accounts that track
            // projects get the contract's project.
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        CJournalItem SetToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Toll;
                ji.TTMS = TTMS;
                journal.AddItem(ji,false,false);
            }
            ji.Dsc = string.Format("بابت عوارض ارزش افزوده صورت وضعيت شماره {0}", TTMS.BillNo) + " " + TTMS.Comment;
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.Toll;
            ji.Credit = TTMS.IsReturned ? TTMS.Toll : 0;
            ji.Account = TTMS.TollDebitAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.Person?.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        CJournalItem SetTax(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Tax;
                ji.TTMS = TTMS;
                journal.AddItem(ji,false,false);
            }
            ji.Dsc = string.Format("بابت ماليات بر ارزش افزوده صورت وضعيت شماره {0}", TTMS.BillNo) + " " + TTMS.Comment;
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.Tax;
            ji.Credit = TTMS.IsReturned ? TTMS.Tax : 0;
            ji.Account = TTMS.TaxDebitAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.Person?.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        CJournalItem SetTaxToll(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.TaxToll;
                ji.TTMS = TTMS;
                journal.AddItem(ji,false,false);
            }
            // The tax account is used for both amounts because this line exists only when the tax
            // and toll accounts match.
            ji.Dsc = string.Format("بابت ماليات و عوارض بر ارزش افزوده صورت وضعيت شماره {0}", TTMS.BillNo) + " " +
                     TTMS.Comment;
            // The sum follows the same side rule as the separate tax and toll lines.
            ji.Credit = TTMS.IsReturned ? TTMS.Tax + TTMS.Toll : 0;
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.Tax + TTMS.Toll;
            ji.Account = TTMS.TaxDebitAccount;
            // Unlike the other helpers, this one tolerates a missing account and then clears SubSb
            // and Project instead of failing.
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account?.HasSubSb == true ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account?.HasProject == true ? Contract.Project : null;
            return ji;
        }

        CJournalItem SetOtherDeductions(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.OtherDeductions;
                ji.TTMS = TTMS;
                journal.AddItem(ji,false,false);
            }
            ji.Dsc = string.Format("کسر بابت ساير کسورات صورت وضعيت شماره {0}", TTMS.BillNo) + " " + TTMS.Comment;
            // Deductions use the opposite sides from charges: a normal bill credits the deducted
            // amount and a returned bill debits it.
            ji.Debit = TTMS.IsReturned ? TTMS.OtherDeductions : 0;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.OtherDeductions;
            ji.Account = TTMS.OtherDeductionsAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        CJournalItem SetAlalhesab(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Alalhesab;
                ji.TTMS = TTMS;
                journal.AddItem(ji,false,false);
            }
            ji.Dsc = string.Format("کسر بابت علي الحساب صورت وضعيت شماره {0}", TTMS.BillNo) + " " + TTMS.Comment;
            ji.Debit = TTMS.IsReturned ? TTMS.Alalhesab: 0;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.Alalhesab;
            ji.Account = TTMS.AlalhasabAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        CJournalItem SetPrePay(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.PrePay;
                ji.TTMS = TTMS;
                journal.AddItem(ji,false,false);
            }
            ji.Dsc = string.Format("کسر بابت پيش پرداخت صورت وضعيت شماره {0}", TTMS.BillNo) + " " + TTMS.Comment;
            ji.Debit = TTMS.IsReturned ? TTMS.PrePay : 0;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.PrePay;
            ji.Account = TTMS.PrePayAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        CJournalItem SetPerformanceDeposit(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.PerformanceDeposit;
                ji.TTMS = TTMS;
                journal.AddItem(ji,false,false);
            }
            // The contract's percentage is shown in the description only when the deposit equals
            // the contract's own calculation for the confirmed amount. A manually changed deposit
            // gets no percentage, so the text never states a rate that does not match the figure.
            var performancePercent =
                TTMS.PerformanceDeposit == Contract.CalcPerformanceDeposit(TTMS.ConfimedBillAmount)
                    ? Contract.PerformancePercent.ToString()
                    : "";
            ji.Dsc = string.Format("کسر بابت " + performancePercent + " سپرده حسن انجام کار صورت وضعيت شماره {0}", TTMS.BillNo) + " " + TTMS.Comment;
            ji.Debit = TTMS.IsReturned ? TTMS.PerformanceDeposit : 0;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.PerformanceDeposit;
            ji.Account = TTMS.PerformanceAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        CJournalItem SetInsure(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.Insure;
                ji.TTMS = TTMS;
                journal.AddItem(ji,false,false);
            }
            // Same check as for the performance deposit: the insurance percentage is printed only
            // when the amount matches Contract.CalcInsure for the confirmed amount.
            var insurePercent =
                TTMS.Insure == Contract.CalcInsure(TTMS.ConfimedBillAmount)
                    ? Contract.InsurePercent.ToString()
                    : "";
            ji.Dsc = string.Format("کسر بابت " + insurePercent + " بيمه صورت وضعيت شماره {0}", TTMS.BillNo) + " " + TTMS.Comment;
            ji.Debit = TTMS.IsReturned ? TTMS.Insure : 0;
            ji.Credit = TTMS.IsReturned ? 0 : TTMS.Insure;
            ji.Account = TTMS.InsureAccount;
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        CJournalItem SetContractOut(CJournal journal, CJournalItem ji)
        {
            if (ji == null)
            {
                ji = journal.NewItem(true);
                ji.TTMSUseType = ETTMSJournalItemsUseType.ContractOut;
                ji.TTMS = TTMS;
                journal.AddItem(ji, false, false);
            }
            // The description is only written when the helper flag is set; otherwise an existing
            // line keeps its current description and a new one keeps whatever NewItem gave it.
            if(TaxBookGenerateJournalItemHelper)
                ji.Dsc = string.Format("بابت ناخالص صورت وضعيت شماره {0}", TTMS.BillNo) + " " + TTMS.Comment;
            ji.Debit = TTMS.IsReturned ? 0 : TTMS.ConfimedBillAmount;
            ji.Credit = TTMS.IsReturned ? TTMS.ConfimedBillAmount : 0;
            // The account is loaded by the ID of the contract account rather than by taking the
            // contract's reference directly.
            ji.Account = CPersistable.GetX<CAccount>(Contract.ContractAccount.ID);
            if (!CBookMgr.Instance().IgnoreMatchTTMSPersonSubsb)
                ji.SubSb = ji.Account.HasSubSb ? TTMS.SubSb : null;
            if (useProject)
                ji.Project = ji.Account.HasProject ? Contract.Project : null;
            return ji;
        }

        /// <summary>
        /// Read once when the instance is created, so a later change to the kernel's project
        /// setting does not affect an existing instance.
        /// </summary>
        bool useProject { get; } = CKernelMgr.Instance().UseProject;
    }
}
