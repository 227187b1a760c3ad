/*
 * Returns a spent cheque, taking it back from the party it was paid to. The recipient party is
 * taken from the referenced document, and the credit account is inferred from that document's
 * debit lines, falling back to the payable account. The cheque method's account is debited under
 * the cheque's party. Saving marks the cheque Refund, and deleting always restores Spend through
 * the base.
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

    public class CChqRefund : CRcvChqEvent
    {
        public override string DocType => "ChqRefund";

        public override string DocTypeTitle => "استرداد چك".Translate();

        public override bool UserAllowConfirm() => AccessMgr.Instance().IsPermitted("CONFIRM_CHQ");

        public override void GenerateGenLdItems(ISession s)
        {
            if (this.GenLdItems.Count > 0 && this.DocStatus > EDocStatus.Confirmed)
            {
                return;
            }

            this.GenLdItems.Clear();
            // This runs before SubSb is replaced below, so the "from" part uses the party the
            // document held at that moment.
            if (this.Comments.Empty())
            {
                this.Comments = "{0} {1} {2} از {3}".Translate(this.DocTypeTitle, this.Chq.DocNo, this.Chq.SubSbName,
                    this.SubSbName).Trim();
            }

            // The referenced document is reloaded and its parent loaded so that its party and
            // ledger lines are current. A missing party stops generation with an exception.
            this.RefDoc = this.RefDoc.Reload(s) as CGenericDoc;
            this.RefDoc.LoadParentDoc(s, false);
            this.SubSb = this.RefDoc.SubSb;
            if (this.SubSb == null)
            {
                throw new Exception("دريافت كننده چك در {0} مشخص نمي باشد ".Translate(this.RefDoc.DocDescription));
            }

            // The account found here is placed on the credit side below. Default is payable; it is
            // replaced only when the referenced lines show a single debit account.
            CAccount xDebitAccount = CKernelMgr.Instance().PayableAccount;
            var xAccount = this.RefDoc.GenLdItems.Where(gi => !gi.IsCredit).Select(gi => gi.AccountID).Distinct().ToList();
            // With several debit accounts, only lines of this party count. Example: the referenced
            // lines debit accounts 10 and 20, and only 20 is for this party, so 20 is used. If
            // zero or several accounts still remain, the payable account is kept.
            if (xAccount.Count > 1)
            {
                xAccount = this.RefDoc.GenLdItems.Where(gi => gi.SubSbID == this.SubSb.ID && !gi.IsCredit)
                    .Select(gi => gi.AccountID).Distinct().ToList();
            }

            if (xAccount.Count == 1)
            {
                xDebitAccount = Get<CAccount>(s, xAccount.First());
            }

            if (CKernelMgr.Instance().ProjectIsRequired)
            {
                this.ProcessGenLdItemsForProject(s, this.Chq.Method.Account, xDebitAccount, this.Comments, this.Chq.SubSb,
                    this.SubSb);
            }
            else
            {
                this.AddGenLdItem(s, this.Chq.Method.Account, this.Chq.Place, null, null, this.Chq.SubSb,
                    this.ChqAmount, 0, this.Comments, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
                this.AddGenLdItem(s, xDebitAccount, this.Chq.Place, null, null, this.SubSb, 0, this.ChqAmount,
                    this.Comments, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
            }
        }

        /// <summary>
        /// Passes if the cheque is refundable or its status is already Refund or InCash.
        /// </summary>
        public override string Validate(DBSession dbs, bool asException = true)
        {
            string result = CalrenorString.ConcatNonEmpty(", ", base.Validate(dbs, false),
                this.Chq.IsRefundable == false && this.Chq.Status != ERcvPayDocDueableStatus.Refund &&
                this.Chq.Status != ERcvPayDocDueableStatus.InCash
                    ? "وضعيت چك بايد خرج شده يا نزد صندوق باشد".Translate()
                    : null);
            if (string.IsNullOrWhiteSpace(result) == false && asException)
            {
                throw new Exception(result);
            }

            return result;
        }

        public override void Save(DBSession xDbs)
        {
            // base.Save validates, regenerates the lines and stores Chq with this status.
            this.Chq.Status = ERcvPayDocDueableStatus.Refund;
            base.Save(xDbs);
        }
    }
}
