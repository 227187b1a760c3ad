/*
 * Records that a received cheque was collected through the bank. The ledger lines debit the
 * kernel's bank account under this document's party and credit, under the cheque's party, either
 * the collecting account or the cheque method's account. A project-split pair is built per line
 * when projects are required. Saving marks the cheque Collect before the shared save validates,
 * posts and stores it.
 */
namespace Solvorio.Kernel
{
    using System;
    using Solvorio.AccessControl;
    using Solvorio.Common;
    using Solvorio.Resource;
    using NHibernate;
    using NHibernate.Classic;

    public class CChqCollect : CRcvChqEvent
    {
        public override string DocType => "ChqCollect";

        public override string DocTypeTitle => "وصول چك".Translate();

        public override bool UserAllowConfirm() => AccessMgr.Instance().IsPermitted("CONFIRM_CHQ");

        /// <summary>
        /// Already-generated lines are frozen once the document is past Confirmed; otherwise the
        /// list is cleared and rebuilt.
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

            // The posted comment gets the title and cheque number in front only when they are
            // missing, without changing the stored Comments.
            var xComments = this.Comments;
            if (!xComments.Contains(this.Chq.DocNo))
            {
                xComments = this.DocTypeTitle + " " + this.Chq.DocNo + " " + xComments;
            }

            if (CKernelMgr.Instance().ProjectIsRequired)
            {
                // If the referenced document is a ChqTransfer, that transfer debited the
                // collecting account, so the collecting account is credited here; otherwise the
                // method's own account is credited.
                this.ProcessGenLdItemsForProject(s, CKernelMgr.Instance().BankAccount, this.RefDoc?.DocType?.Equals("ChqTransfer") == true ? CKernelMgr.Instance().CollectingAccount : this.Chq.Method.Account, xComments, this.SubSb,
                    this.Chq.SubSb);
            }
            else
            {
                this.AddGenLdItem(s, CKernelMgr.Instance().BankAccount, this.Chq.Place, null, null, this.SubSb,
                    this.ChqAmount, 0, xComments, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
                this.AddGenLdItem(s, this.RefDoc?.DocType?.Equals("ChqTransfer") == true ? CKernelMgr.Instance().CollectingAccount : this.Chq.Method.Account, this.Chq.Place, null, null,
                    this.Chq.SubSb, 0, this.ChqAmount, xComments, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
            }
        }

        public override string Validate(DBSession dbs, bool asException = true)
        {
            // The state check passes when the cheque is collectable or already marked Collect.
            string result = CalrenorString.ConcatNonEmpty(", ", base.Validate(dbs, false),
                this.Chq.IsCollectable == false && this.Chq.Status != ERcvPayDocDueableStatus.Collect
                    ? "وضعيت چك بايد واگذاري يا وصول باشد".Translate()
                    : null);
            if (string.IsNullOrWhiteSpace(result) == false && asException)
            {
                throw new Exception(result);
            }

            return result;
        }

        public override void Save(DBSession xDbs)
        {
            // Status is set before base.Save, which stores Chq together with this document.
            this.Chq.Status = ERcvPayDocDueableStatus.Collect;
            base.Save(xDbs);
        }
    }
}
