/*
 * Transfers a received cheque for collection. The ledger lines debit the collecting account and
 * credit the cheque method's account, or the receivable-document account when this transfer refers
 * to a ChqReject. Both sides use the party of the cheque's originating generic document. Line
 * building is split into GenerateGenLdItemsFor so that CChqReject can have these same lines
 * written into itself and then reverse them.
 */
namespace Solvorio.Kernel
{
    using Solvorio.AccessControl;
    using Solvorio.Common;
    using Solvorio.Resource;
    using NHibernate;
    using NHibernate.Classic;
    using System;

    public class CChqTransfer : CRcvChqEvent
    {
        public override string DocType => "ChqTransfer";

        public override string DocTypeTitle => "واگذاري چك".Translate();

        public override bool UserAllowConfirm() => AccessMgr.Instance().IsPermitted("CONFIRM_CHQ");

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

            // The title and cheque number are prefixed only when the comment lacks the number, and
            // Comments itself is left unchanged.
            var xComments = this.Comments;
            if (!xComments.Contains(this.Chq.DocNo))
            {
                xComments = this.DocTypeTitle + " " + this.Chq.DocNo + " " + xComments;
            }

            this.GenerateGenLdItemsFor(s, this, xComments);
        }

        /// <summary>
        /// Lines are added to doc rather than to this, so the caller chooses which document
        /// receives them. Accounts and amounts always come from this transfer's cheque and its
        /// RefDoc, whatever document is passed.
        /// </summary>
        public void GenerateGenLdItemsFor(ISession s, CFinDoc doc, string comments)
        {
            if (CKernelMgr.Instance().ProjectIsRequired)
            {
                // A transfer made after a rejection credits ReciveableDocAccount rather than the
                // method account. RefDoc is read without a null check here.
                this.ProcessGenLdItemsForProject(s, CKernelMgr.Instance().CollectingAccount,
                    this.RefDoc.DocType == "ChqReject" ? CKernelMgr.Instance().ReciveableDocAccount : this.Chq.Method.Account, comments, this.Chq.GenericDoc.SubSb,
                    this.Chq.GenericDoc.SubSb, doc);
            }
            else
            {
                doc.AddGenLdItem(s, CKernelMgr.Instance().CollectingAccount, this.Chq.Place, null, null, this.Chq.GenericDoc.SubSb,
                    this.ChqAmount, 0, comments, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
                doc.AddGenLdItem(s, this.RefDoc.DocType == "ChqReject" ? CKernelMgr.Instance().ReciveableDocAccount : this.Chq.Method.Account, this.Chq.Place, null, null,
                    this.Chq.GenericDoc.SubSb, 0, this.ChqAmount, comments, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
            }
        }

        public override string Validate(DBSession dbs, bool asException = true)
        {
            // Passes if the cheque is transferable or already marked Transfer.
            string result = CalrenorString.ConcatNonEmpty(", ", base.Validate(dbs, false),
                this.Chq.IsTransferable == false && this.Chq.Status != ERcvPayDocDueableStatus.Transfer
                    ? "وضعيت چك بايد نزد صندوق، واگذاري يا برگشت شده باشد".Translate()
                    : null);
            if (string.IsNullOrWhiteSpace(result) == false && asException)
            {
                throw new Exception(result);
            }

            return result;
        }

        public override void Save(DBSession xDbs)
        {
            // Status is set before base.Save, which stores Chq with this document.
            this.Chq.Status = ERcvPayDocDueableStatus.Transfer;
            base.Save(xDbs);
        }
    }
}
