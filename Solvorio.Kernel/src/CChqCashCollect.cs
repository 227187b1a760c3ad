/*
 * Records that a received cheque was collected in cash. Saving sets the cheque's status to
 * CashCollect and hands off to the shared cheque-event save, which validates, rebuilds the ledger
 * lines and stores the cheque with the document. The ledger lines debit the kernel's cash account
 * and credit the cheque method's account for the cheque amount, split per project when projects
 * are required. Deleting raises the bank-info-changed notification before the base puts the cheque
 * back to its previous status.
 */
namespace Solvorio.Kernel
{
    using System;
    using Solvorio.AccessControl;
    using Solvorio.Common;
    using Solvorio.Resource;
    using NHibernate;
    using NHibernate.Classic;

    public class CChqCashCollect : CRcvChqEvent
    {
        public override string DocType => "ChqCashCollect";

        public override string DocTypeTitle => "دريافت نقدي".Translate();

        public override bool UserAllowConfirm() => AccessMgr.Instance().IsPermitted("CONFIRM_CHQ");

        /// <summary>
        /// Once the document is past Confirmed and already has lines, they are kept as they are;
        /// otherwise they are rebuilt from scratch.
        /// </summary>
        public override void GenerateGenLdItems(ISession s)
        {
            if (this.GenLdItems.Count > 0 && this.DocStatus > EDocStatus.Confirmed)
            {
                return;
            }

            this.GenLdItems.Clear();
            if (this.Comments.Empty())
            {
                this.Comments = (this.DocTypeTitle + " " + this.Chq.DocNo + " " + this.Chq.SubSbName).Trim();
            }

            // The title and cheque number are added only when the stored comment lacks the number.
            // A user-written comment then still identifies the cheque, and Comments itself is left
            // unchanged.
            var xComments = this.Comments;
            if (!xComments.Contains(this.Chq.DocNo))
            {
                xComments = this.DocTypeTitle + " " + this.Chq.DocNo + " " + xComments;
            }

            if (CKernelMgr.Instance().ProjectIsRequired)
            {
                this.ProcessGenLdItemsForProject(s, CKernelMgr.Instance().CashAccount, this.Chq.Method.Account, xComments, this.SubSb,
                    this.Chq.SubSb);
            }
            else
            {
                // Cash is debited under this document's party and the method account is credited
                // under the cheque's party. Both lines use the cheque's place and currency.
                this.AddGenLdItem(s, CKernelMgr.Instance().CashAccount, this.Chq.Place, null, null, this.SubSb,
                    this.ChqAmount, 0, xComments, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
                this.AddGenLdItem(s, this.Chq.Method.Account, this.Chq.Place, null, null, this.Chq.SubSb,
                    0, this.ChqAmount, xComments, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
            }
        }

        public override string Validate(DBSession dbs, bool asException = true)
        {
            // Passes if the cheque is cash-collectable or is already marked CashCollect.
            string result = CalrenorString.ConcatNonEmpty(", ", base.Validate(dbs, false),
                this.Chq.IsCashCollectable == false && this.Chq.Status != ERcvPayDocDueableStatus.CashCollect
                    ? "وضعيت چك بايد نزد صندوق و يا وصول نقدي باشد".Translate()
                    : null);
            if (string.IsNullOrWhiteSpace(result) == false && asException)
            {
                throw new Exception(result);
            }

            return result;
        }

        public override void Save(DBSession xDbs)
        {
            // base.Save then validates, regenerates the lines and saves Chq, so the new status is
            // stored with the document.
            this.Chq.Status = ERcvPayDocDueableStatus.CashCollect;
            base.Save(xDbs);
        }

        public override LifecycleVeto OnDelete(ISession s)
        {
            // The notification is raised with this document's ID before the base restores the
            // cheque's status.
            CKernelMgr.Instance().BankInfoChanged.Invoke(s, this.ID);
            return base.OnDelete(s);
        }
    }
}
