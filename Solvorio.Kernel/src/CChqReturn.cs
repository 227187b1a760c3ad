/*
 * Hands a received cheque back to its issuer. The ledger lines debit the receivable account and
 * credit either the collecting account or the cheque method's account, both under the cheque's own
 * party. Unlike the sibling events, the comment is not prefixed with the cheque number. Saving
 * marks the cheque Return.
 */
namespace Solvorio.Kernel
{
    using System;
    using Solvorio.AccessControl;
    using Solvorio.Common;
    using Solvorio.Resource;
    using NHibernate;
    using NHibernate.Classic;

    public class CChqReturn : CRcvChqEvent
    {
        public override string DocType => "ChqReturn";

        public override string DocTypeTitle => "عودت چك".Translate();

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

            // Both sides use Chq.SubSb, so this document's own party does not appear in the entry.
            if (CKernelMgr.Instance().ProjectIsRequired)
            {
                // After a ChqTransfer, the cheque sits in the collecting account, so that account
                // is credited instead of the method account.
                this.ProcessGenLdItemsForProject(s, CKernelMgr.Instance().ReciveableAccount, this.RefDoc?.DocType?.Equals("ChqTransfer") == true ? CKernelMgr.Instance().CollectingAccount : this.Chq.Method.Account, this.Comments, this.Chq.SubSb,
                    this.Chq.SubSb);
            }
            else
            {
                this.AddGenLdItem(s, CKernelMgr.Instance().ReciveableAccount, this.Chq.Place, null, null, this.Chq.SubSb,
                    this.ChqAmount, 0, this.Comments, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
                this.AddGenLdItem(s, this.RefDoc?.DocType?.Equals("ChqTransfer") == true ? CKernelMgr.Instance().CollectingAccount : this.Chq.Method.Account, this.Chq.Place, null, null,
                    this.Chq.SubSb, 0, this.ChqAmount, this.Comments, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
            }
        }

        /// <summary>
        /// This overrides the ISession overload of Validate, the one the base declares, instead of
        /// the DBSession overload its siblings override.
        /// </summary>
        public override string Validate(ISession s, bool asException = true)
        {
            // Passes if the cheque is returnable or already marked Return.
            string result = CalrenorString.ConcatNonEmpty(", ", base.Validate(s, false),
                this.Chq.IsReturnable == false && this.Chq.Status != ERcvPayDocDueableStatus.Return
                    ? "وضعيت چك بايد نزد صندوق برگشت شده يا عودت باشد".Translate()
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
            this.Chq.Status = ERcvPayDocDueableStatus.Return;
            base.Save(xDbs);
        }
    }
}
