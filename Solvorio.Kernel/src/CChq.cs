/*
 * Models a cheque on either the receive or pay side of a receipt/payment document. Status-based
 * predicates decide which follow-up actions apply: transfer, collect, reject, return or refund.
 * Text properties build descriptions from the kernel's configured flags. GetAllEvent gathers the
 * documents that changed the cheque, and GetChqStatus turns an event document type name into the
 * status that event leaves. CanEdit locks the cheque once it leaves InCash.
 */
using System;
using System.Collections;
using System.Linq;
using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.Resource;

#pragma warning disable S3442, S2094

namespace Solvorio.Kernel
{

    public class CChq : CRcvPayDocDueable
    {
 
        public override string Title
        {
            get { return MethodName + " " + Method.SideTitle; }
        }

        public bool IsDayChq
        {
            // True only for a paying item of cheque type whose method posts to the same account
            // code as the kernel's configured bank account; CPayChq uses this to post against the
            // deck's bank sub-ledger.
            get { return IsPay && (Method.MethodType == ERcvPayMethodType.Chq && Method.AccountCode == CKernelMgr.Instance().BankAccount.Code); }
        }

        public virtual string AccountNo { get; set; }

        public override string BankDsc
        {
            get
            {
                // Placeholders fill in order: document number, BankBranch, then AccountNo.
                return "شماره {0} بانك {1}  حساب {2}".Translate(DocNo, BankBranch, AccountNo);
            }
        }

        /// <summary>
        ///برای صدور گزارش تاریخ سوابق مورد نیاز چک
        /// </summary>
        public string DateChqBook { get; set; }
        /// سوابق مورد نیاز چک
        public string ChqEventInfo { get; set; }
        /// <summary>
        /// برای صدور گزارش روش پرداخت
        /// </summary>
        public override string MethodDsc
        {
            get
            {
                return Method.Dsc + " " + DocNo + " جاري ".Translate() + AccountNo + " بانك ".Translate() + Bank;
            }
        }

        public override string Dsc
        {
            get
            {
                // Without a generic document no description is built, even when CustomDsc is set.
                if (GenericDoc == null)
                    return "";

                // A non-empty CustomDsc overrides the generated text. The RcvChqDsc setting is
                // matched by substring, so a setting containing both "Date" and "AccInfo" adds the
                // due date and also the account, bank and branch parts.
                if (CalrenorOther.Empty(CustomDsc))
                {
                    var dsc = "چك ".Translate() + DocNo;
                    if (CKernelMgr.Instance().RcvChqDsc.Contains("Date"))
                        dsc += " سررسيد ".Translate() + DueDate;
                    if (CKernelMgr.Instance().RcvChqDsc.Contains("AccInfo"))
                        dsc += " جاري ".Translate() + AccountNo +
                                " بانك ".Translate() + Bank + " شعبه ".Translate() + Branch;
                    // The party name is added only when present, and the preposition depends on
                    // whether the cheque was received or paid.
                    if (SubSb?.Name != null && CKernelMgr.Instance().RcvChqDsc.Contains("SubSb"))
                        dsc += (IsRcv ? " از ".Translate() : " به ".Translate()) + SubSb.Name;
                    return dsc;
                }
                return CustomDsc;
            }
        }

        public bool IsTransferable
        {
            get
            {
                // Transferable means a received cheque-type item with a due date that is still
                // held, bounced or back from refund. For example, a received cheque already in
                // Transfer status fails here but still passes IsCollectable.
                return Method.MethodType == ERcvPayMethodType.Chq && IsRcv && !CalrenorOther.Empty(DueDate) &&
                        (Status == ERcvPayDocDueableStatus.InCash ||
                        Status == ERcvPayDocDueableStatus.Reject ||
                        Status == ERcvPayDocDueableStatus.Refund);
            }
        }

        public virtual bool IsCollectable
        {
            get
            {
                // Received cheques are collectable while transferable or already transferred; paid
                // cheques only while InCash. Both cases need cheque type and a due date.
                return Method.MethodType == ERcvPayMethodType.Chq &&
                    !CalrenorOther.Empty(DueDate) &&
                    ((IsRcv && (IsTransferable || Status == ERcvPayDocDueableStatus.Transfer)) ||
                        (!IsRcv && Status == ERcvPayDocDueableStatus.InCash));
            }
        }

        public bool IsCashCollectable
        {
            // Cash collection, and spending through IsSpendable below, follow exactly the same
            // rule as transfer.
            get { return IsTransferable; }
        }

        public bool IsSpendable
        {
            get
            {
                return IsCashCollectable;
            }
        }

        public bool IsRejectable
        {
            get { return IsCollectable || IsCashCollectable; }
        }

        public bool IsRefundable
        {
            // Only a cheque spent on a payment can be refunded; CSpentChq sets Spend when it is
            // saved.
            get { return Status == ERcvPayDocDueableStatus.Spend; }
        }

        public bool IsReturnable
        {
            get
            {
                // Adds the case of a note still InCash, independent of the cheque-only checks
                // inside IsRejectable.
                return IsRejectable ||
                    (IsNote && Status == ERcvPayDocDueableStatus.InCash);
            }
        }

        public bool IsRejected
        {
            get { return Status == ERcvPayDocDueableStatus.Reject; }
        }

        public ERcvPayDocDueableStatus GetChqStatus(string Doctype)
        {
            // The checks run in sequence, and any unmatched name leaves InCash. A refund also maps
            // to InCash, putting the cheque back in hand.
            ERcvPayDocDueableStatus s = ERcvPayDocDueableStatus.InCash;
            if (Doctype == "CChqTransfer") s = ERcvPayDocDueableStatus.Transfer;
            if (Doctype == "CChqReject") s = ERcvPayDocDueableStatus.Reject;
            if (Doctype == "CChqCollect") s = ERcvPayDocDueableStatus.Collect;
            if (Doctype == "CChqCashCollect") s = ERcvPayDocDueableStatus.CashCollect;
            if (Doctype == "CChqRefund") s = ERcvPayDocDueableStatus.InCash;
            if (Doctype == "CChqReturn") s = ERcvPayDocDueableStatus.Return;

            return s;
        }
        public override bool CanEdit
        {
            // Editing is allowed only while the cheque is InCash; the setter still forwards to the
            // base but has no effect on this getter.
            get => (Status == ERcvPayDocDueableStatus.InCash);
            set => base.CanEdit = value;
        }
        public IList GetAllEvent()
        {
            // The doubled braces leave a literal {0} placeholder in the query text for the entity
            // alias. This query collects the generic documents of the cheque's events.
            var events = CPersistable.GetList<CGenericDoc, CRcvChqEvent>(new QueryParam()
            {
                Select = "{0}.GenericDoc",
                Condition = $"{{0}}.Chq ={ID.ToString()} Order By {{0}}.GenericDoc.DocDate Desc"
            });

            // Payment documents in which this cheque was spent are listed as well.
            var spentDocs = CPersistable.GetList<CGenericDoc, CSpentChq>(new QueryParam()
            {
                Select = "{0}.GenericDoc",
                Condition = $"{{0}}.RcvChq ={ID.ToString()}"
            });

            // Union drops duplicate documents, and the merged list is re-sorted newest first with
            // ID breaking ties on equal dates, so the per-query ordering above does not carry
            // through.
            return events.Union(spentDocs).OrderByDescending(x=>x.DocDate).ThenByDescending(x=>x.ID).ToList();
        }
    }
}
