/*
 * Cancels a paid cheque by posting ledger lines that undo its original receipt or payment entry.
 * Save marks the cheque cancelled before calling the base Save. That base Save validates, calls
 * GenerateGenLdItems and saves the cheque, so the new status is persisted with it. Lines come from
 * one of three routes: mirroring a single-item source document, per-project lines through
 * ProcessGenLdItemsForProject, or one debit and one credit for the cheque amount.
 */
using NHibernate;
using Solvorio.Common;
using System;
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Resource;


namespace Solvorio.Kernel
{
    /// <summary>
    /// ابطال چک
    /// </summary>
    public class CPayChqCancel : CPayChqEvent
    {
        public override String DocType => "ChqCancel";
        public override String DocTypeTitle => "ابطال چك پرداختي".Translate();

        public override bool UserAllowConfirm()
        {
            return AccessMgr.Instance().IsPermitted("CONFIRM_CHQ");
        }

        public override void GenerateGenLdItems(ISession s)
        {
            try
            {
                // In any other case the lines are rebuilt from scratch, so repeated saves do not
                // stack duplicate entries.
                if (this.GenLdItems.Count > 0 && this.DocStatus > EDocStatus.Confirm) return;
                this.GenLdItems.Clear();

                // The cheque's original receipt or payment document supplies the accounts to
                // reverse. The title joins the cheque description and the comments, skipping empty
                // parts.
                var rcvPay = CPersistable.GetX<CGenericDoc>(this.Chq.RcvPayID);
                var title = CalrenorString.ConcatNonEmpty(" : ", this.Chq.GetDsc(true, false, false), this.Comments);
                //for drects
                if (rcvPay.DocItems.Count == 1)
                {
                    // With a single document item, every original line is copied with debit and
                    // credit swapped. This exactly reverses that entry and keeps its account,
                    // place, center, project and SubSb.
                    foreach (var item in rcvPay.GenLdItems)
                    {
                        this.AddGenLdItem(s, item.Account, item.Place, item.Center, item.Project, item.SubSb, item.Credit, item.Debit, title, item.DocRefNo, item.SubjectID, item.CurrentCurrency, false);
                    }
                    return;
                }

                // The credit side goes back to the account of the original debit lines only when
                // all of them share one account and SubSb. Otherwise, including when there are no
                // debit lines, the configured cancelled-cheque account is used.
                var sbjGenld = rcvPay.GenLdItems.FirstOrDefault(x => x.Debit > 0);
                if (CKernelMgr.Instance().ProjectIsRequired)//اگر پروژه فعال است
                {
                    //فقط مبدا تنظيمات در حالت پروژه استفاده مي شوند
                    if (sbjGenld is not null && rcvPay.GenLdItems.Where(x => x.Debit > 0).All(x => x.AccountID == sbjGenld.AccountID && x.SubSbID == sbjGenld.SubSbID))
                    {
                        ProcessGenLdItemsForProject(
                            s,
                            this.Chq.Method.Account,
                            sbjGenld.Account,
                            title,
                            title,
                            rcvPay.SubSb,
                            sbjGenld.SubSb
                        );
                        return;
                    }

                    //حساب مبدا
                    var canceledAcc = CKernelMgr.Instance().CanceledChqAccount;
                    // Without that account configured the cancel cannot be posted, so an exception
                    // stops the save.
                    if (canceledAcc == null)
                        throw new CException("معين ابطال چک در پارامترهاي سيستم دريافت پرداخت  تعيين نشده است".Translate());

                    ProcessGenLdItemsForProject(
                        s,
                        this.Chq.Method.Account,
                        canceledAcc,
                        title,
                        title,
                        rcvPay.SubSb,
                        rcvPay.SubSb
                    );
                    return;
                }

                //حساب مبدا
                this.AddGenLdItem(s,
                    this.Chq.Method.Account,
                    this.Chq.Place,
                    null,
                    null,
                    rcvPay.SubSb,
                    this.ChqAmount,
                    0,
                    title,
                    Chq.DocNo,
                    0,
                    Chq.CurrentCurrency,
                    false
                 );

                if (sbjGenld is not null && rcvPay.GenLdItems.Where(x => x.Debit > 0).All(x => x.AccountID == sbjGenld.AccountID && x.SubSbID == sbjGenld.SubSbID))
                {
                    //حساب مقصد
                    this.AddGenLdItem(s,
                        sbjGenld.Account,
                        this.Chq.Place,
                        null,
                        null,
                        sbjGenld.SubSb,
                        0,
                        this.ChqAmount,
                        title,
                        Chq.DocNo,
                        0,
                        Chq.CurrentCurrency,
                        false
                     );
                    return;
                }

                //حساب مقصد
                var canceledAcc2 = CKernelMgr.Instance().CanceledChqAccount;
                if (canceledAcc2 == null)
                    throw new CException("معين ابطال چک در پارامترهاي سيستم دريافت پرداخت  تعيين نشده است".Translate());

                this.AddGenLdItem(s,
                    canceledAcc2,
                    this.Chq.Place,
                    null,
                    null,
                    rcvPay.SubSb,
                    0,
                    this.ChqAmount,
                    title,
                    Chq.DocNo,
                    0,
                    Chq.CurrentCurrency,
                    false
                 );
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override void Save(DBSession xDbs)
        {
            Chq.Status = ERcvPayDocDueableStatus.Cancel;
            base.Save(xDbs);
        }
    }
}
