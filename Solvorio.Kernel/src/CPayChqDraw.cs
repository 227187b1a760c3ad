/*
 * Records the bank drawing of a paid cheque. The cheque method's account is debited and the
 * configured bank account is credited for the cheque amount, with the deck's bank account as
 * SubSb. Save marks the cheque collected before the base Save persists it together with these
 * lines. Deleting notifies the bank information first and then lets the base delete reset the
 * cheque.
 */
using NHibernate;
using NHibernate.Classic;
using Solvorio.Common;
using System;
using Solvorio.AccessControl;
using Solvorio.Tree;
using Solvorio.Resource;


namespace Solvorio.Kernel
{
    /// <summary>
    /// برداشت چک
    /// </summary>
    public class CPayChqDraw : CPayChqEvent, IBankTransaction
    {
        public override String DocType { get { return "ChqDraw"; } }
        public override String DocTypeTitle { get { return "برداشت چک".Translate(); } }

        public override bool UserAllowConfirm()
        {
            return AccessMgr.Instance().IsPermitted("CONFIRM_CHQ");
        }

        public override void GenerateGenLdItems(ISession s)
        {
            // Once lines exist and the document is past Confirm, they are kept as they are;
            // otherwise they are rebuilt from scratch.
            if (this.GenLdItems.Count > 0 && this.DocStatus > EDocStatus.Confirm) return;
            this.GenLdItems.Clear();

            // The credit account comes from kernel settings, not from the deck; the deck's bank
            // account only supplies the SubSb.
            var bankAcc = CKernelMgr.Instance().BankAccount;

            // Support funding applies only when the configured bank account uses SubSbs and the
            // deck's bank account has a support SubSb. It adds a transfer of the cheque amount
            // from the support SubSb to the deck's bank account ahead of the draw lines.
            var hasSupport = bankAcc.HasSubSb && Chq.ChqDeck.BankAccount.Support is not null;

            if (CKernelMgr.Instance().ProjectIsRequired)
            {
                // In project mode the same pairs are produced for each project line of the
                // referenced document, and the support transfer is passed on through hasSupport.
                ProcessGenLdItemsForProject(
                    s,
                    Chq.Method.Account,
                    bankAcc,
                    "برداشت چك ".Translate() + Chq.DocNo.ToString() + " " + (Chq.GenericDoc.SubSb != null ? Chq.GenericDoc.SubSb.Name : "شماره رسيد پرداخت :".Translate() + Chq.GenericDoc.DocNo.ToString()),
                    "برداشت چك ".Translate() + Chq.DocNo.ToString() + " " + (Chq.GenericDoc.SubSb != null ? Chq.GenericDoc.SubSb.Name : "شماره رسيد پرداخت :".Translate() + Chq.GenericDoc.DocNo.ToString()),
                    Chq.GenericDoc.SubSb ?? Chq.ChqDeck.BankAccount,
                    Chq.ChqDeck.BankAccount,
                    hasSupport
                  );
            }
            else
            {
                //تامين حساب اعتبار از پشتيبان در صورت داشتن پشتيبان حساب
                //با توجه به اسناد موجود تامين حساب باعث جابجايي حسابهاي وصول نشده مانند چک شده و در حسابها خطايي جاري گرديده است
                if (hasSupport)
                {
                    // Credit the support SubSb, then debit the deck's bank account, both on the
                    // configured bank account, so the two lines net to zero on that account.
                    this.AddGenLdItem(s,
                         bankAcc,
                        this.Chq.Place, null,
                        null,
                        Chq.ChqDeck.BankAccount.Support,
                        0,
                        ChqAmount,
                         "تامين موجودي از پشتيبان جهت برداشت چك ".Translate() + Chq.DocNo.ToString() + " " + (Chq.GenericDoc.SubSb != null ? Chq.GenericDoc.SubSb.Name : "شماره رسيد پرداخت :".Translate() + Chq.GenericDoc.DocNo.ToString()),
                        Chq.DocNo,
                        0,
                        Chq.CurrentCurrency,
                        false
                        );

                    this.AddGenLdItem(s,
                         bankAcc,
                        this.Chq.Place, null,
                        null,
                        Chq.ChqDeck.BankAccount,
                        ChqAmount,
                        0,
                         "تامين موجودي از پشتيبان جهت برداشت چك ".Translate() + Chq.DocNo.ToString() + " " + (Chq.GenericDoc.SubSb != null ? Chq.GenericDoc.SubSb.Name : "شماره رسيد پرداخت :".Translate() + Chq.GenericDoc.DocNo.ToString()),
                        Chq.DocNo,
                        0,
                        Chq.CurrentCurrency,
                        false
                      );
                }

                //حساب مبدا
                this.AddGenLdItem(s,
                    Chq.Method.Account,
                    this.Chq.Place, null,
                    null,
                    Chq.GenericDoc.SubSb ?? Chq.ChqDeck.BankAccount,
                    this.ChqAmount,
                    0,
                    "برداشت چك ".Translate() + Chq.DocNo.ToString() + " " + (Chq.GenericDoc.SubSb != null ? Chq.GenericDoc.SubSb.Name : "شماره رسيد پرداخت :".Translate() + Chq.GenericDoc.DocNo.ToString()),
                    Chq.DocNo,
                    0,
                    Chq.CurrentCurrency,
                    false
                    );

                //حساب مقصد
                this.AddGenLdItem(s,
                    bankAcc,
                    this.Chq.Place, null,
                    null,
                    Chq.ChqDeck.BankAccount,
                    0,
                    this.ChqAmount,
                    "برداشت چك ".Translate() + Chq.DocNo.ToString() + " " + (Chq.GenericDoc.SubSb != null ? Chq.GenericDoc.SubSb.Name : "شماره رسيد پرداخت :".Translate() + Chq.GenericDoc.DocNo.ToString()),
                    Chq.DocNo,
                    0,
                    Chq.CurrentCurrency,
                    false
                    );
            }
        }

        public override void Save(DBSession xDbs)
        {
            Chq.Status = ERcvPayDocDueableStatus.Collect;
            base.Save(xDbs);
        }

        public override LifecycleVeto OnDelete(ISession s)
        {
            // Bank information is told about the removed ID before the base delete resets the
            // cheque to in-cash and saves it.
            CKernelMgr.Instance().BankInfoChanged(s, this.ID);
            return base.OnDelete(s);
        }
    }
}
