/*
 * Undoes a cheque transfer by rejection. The transfer that owns the referenced document writes its
 * own ledger lines into this document, and those lines are then reversed and renumbered. If the
 * referenced document's parent is not a CChqTransfer, the document ends up with no lines. Saving
 * marks the cheque Reject.
 */
namespace Solvorio.Kernel
{
    using System;
    using System.Linq;
    using Solvorio.AccessControl;
    using Solvorio.Common;
    using Solvorio.Resource;
    using NHibernate;
    using NHibernate.Classic;

    public class CChqReject : CRcvChqEvent
    {
        public override string DocType => "ChqReject";

        public override string DocTypeTitle => "برگشت چك".Translate();

        public override bool UserAllowConfirm() => AccessMgr.Instance().IsPermitted("CONFIRM_CHQ");

        public override void GenerateGenLdItems(ISession s)
        {
            if (this.GenLdItems.Count > 0 && this.DocStatus > EDocStatus.Confirmed)
            {
                return;
            }

            this.GenLdItems.Clear();
            // RefDoc may be null; in that case, or when the parent is another type, the line list
            // stays empty after the Clear above.
            var xTransferCheq = this.RefDoc?.ParentDoc as CChqTransfer;
            if (xTransferCheq == null)
            {
                return;
            }

            if (this.Comments.Empty())
            {
                this.Comments = (this.DocTypeTitle + " " + this.Chq.DocNo + " " + this.Chq.SubSbName).Trim();
            }

            // The transfer's lines are added to this document, not to the transfer, because this
            // is passed as the target doc.
            xTransferCheq.GenerateGenLdItemsFor(s, this, this.Comments);
            var i = 1;
            // Swaps debit and credit, base and currency amounts, on each line and renumbers them
            // from 1 in reverse of their original order, giving a mirror image of the transfer entry.
            foreach (var xLdItem in this.GenLdItems.OrderByDescending(x => x.RowNo))
            {
                // Example: transfer rows 1 and 2 become rows 2 and 1.
                xLdItem.Reverse();
                xLdItem.RowNo = i++;
            }
        }

        public override string Validate(DBSession dbs, bool asException = true)
        {
            // Passes if the cheque is rejectable or already marked Reject.
            string result = CalrenorString.ConcatNonEmpty(", ", base.Validate(dbs, false),
                this.Chq.IsRejectable == false && this.Chq.Status != ERcvPayDocDueableStatus.Reject
                    ? "وضعيت چك بايد نزد صندوق و يا واگذاري و يا برگشتي باشد".Translate()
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
            this.Chq.Status = ERcvPayDocDueableStatus.Reject;
            base.Save(xDbs);
        }
    }
}
