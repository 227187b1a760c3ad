/*
 * Base for documents that move a received cheque from one state to the next. It holds the cheque
 * and exposes its number, amount and due date as pass-through properties. Validation rejects an
 * event dated before the document it references. Saving validates, rebuilds the ledger lines,
 * saves the cheque and then the document, in that order. Deleting sets the cheque back to the
 * status left by the previous event. ProcessGenLdItemsForProject builds project-split lines by
 * copying the debit side of the referenced document.
 */
namespace Solvorio.Kernel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Solvorio.AccessControl;
    using Solvorio.Common;
    using Solvorio.Resource;
    using NHibernate;
    using NHibernate.Classic;

    public class CRcvChqEvent : CFinDoc
    {
        public CRcvChqEvent()
        {
            this.DocStatus = EDocStatus.Draft;
        }

        public CChq Chq { get; set; }

        public override void OnGetX(ISession s)
        {
            base.OnGetX(s);
            this.Chq.OnGetX(s);
        }

        public string Bank => this.SubSbName;

        /// <summary>
        /// The setter writes into the cheque itself, so editing the event changes the shared Chq;
        /// Chq must be set.
        /// </summary>
        public string ChqNo
        {
            get => this.Chq.DocNo;
            set => this.Chq.DocNo = value;
        }

        public double ChqAmount
        {
            get => this.Chq.Amount;
            set => this.Chq.Amount = value;
        }

        public string ChqRcvBank => this.Chq.Bank;

        public string ChqDueDate
        {
            get => this.Chq.DueDate;
            set => this.Chq.DueDate = value;
        }

        public string ChqSubsb => this.Chq.GenericDoc.SubSbName;

        public virtual string EventStatusText => this.Chq.StatusText;

        public override string LogSystem => "Kernel";

        /// <summary>
        /// Maps the concrete subclass to the status it leaves the cheque in. A base CRcvChqEvent
        /// and CChqRefund both map to InCash.
        /// </summary>
        internal ERcvPayDocDueableStatus GetChqStatus()
        {
            var xStatus = ERcvPayDocDueableStatus.InCash;
            if (this is CChqTransfer)
            {
                xStatus = ERcvPayDocDueableStatus.Transfer;
            }
            if (this is CChqReject)
            {
                xStatus = ERcvPayDocDueableStatus.Reject;
            }
            if (this is CChqCollect)
            {
                xStatus = ERcvPayDocDueableStatus.Collect;
            }
            if (this is CChqCashCollect)
            {
                xStatus = ERcvPayDocDueableStatus.CashCollect;
            }
            if (this is CChqRefund)
            {
                xStatus = ERcvPayDocDueableStatus.InCash;
            }
            if (this is CChqReturn)
            {
                xStatus = ERcvPayDocDueableStatus.Return;
            }

            return xStatus;
        }

        /// <summary>
        /// CChqRefund always reverts to Spend. Otherwise the status comes from the event that owns
        /// the referenced document, and this.Chq is replaced by that event's cheque object as a
        /// side effect.
        /// </summary>
        public ERcvPayDocDueableStatus GetPreviousStatus(ISession s)
        {
            if (this is CChqRefund)
            {
                return ERcvPayDocDueableStatus.Spend;
            }

            if (this.RefDoc?.LoadParentDoc(s, false) is CRcvChqEvent xRefDoc)
            {
                // Merge copies the current cheque's state onto the session's persistent instance
                // before this.Chq is pointed at the earlier event's cheque.
                s.Merge(this.Chq);
                this.Chq = xRefDoc.Chq;
                return xRefDoc.GetChqStatus();
            }

            // With no earlier cheque event, the cheque falls back to InCash.
            return ERcvPayDocDueableStatus.InCash;
        }

        public override string Validate(ISession s, bool asException = true)
        {
            // Dates are compared as strings with string.Compare, so this check holds only where
            // text order matches date order. RefDoc must not be null.
            var xRefDocDateErr = string.Compare(this.RefDoc.DocDate, this.DocDate) > 0
                ? "تاريخ {0} از تاريخ {1} مربوط به چك {2} سررسيد {3} نمي تواند كمتر باشد.".Translate(
                    this.DocDescription, this.RefDoc.DocDescription, this.ChqNo, this.ChqDueDate)
                : null;
            string result = CalrenorString.ConcatNonEmpty(", ", base.Validate(s, false), xRefDocDateErr);
            if (string.IsNullOrWhiteSpace(result) == false && asException)
            {
                throw new Exception(result);
            }

            return result;
        }

        public override void Save(DBSession xDbs)
        {
            // A failed validation throws before any lines or the cheque are saved.
            this.Validate(xDbs);
            // Lines are rebuilt before the cheque and document are stored, so the saved document
            // carries the current entry.
            this.GenerateGenLdItems(xDbs);
            xDbs.Save(this.Chq);
            base.Save(xDbs);
        }

        public override LifecycleVeto OnDelete(ISession s)
        {
            // The previous status is computed first; this may swap this.Chq, and whichever
            // instance results is the one saved.
            this.Chq.Status = this.GetPreviousStatus(s);
            s.SaveOrUpdate(this.Chq);
            return base.OnDelete(s);
        }

        public static T GetByChq<T>(int xChqID) where T : CRcvChqEvent
        {
            // An ID of 0 means no cheque and returns null without querying.
            if (xChqID == 0)
            {
                return null;
            }

            // IDs are sorted in descending order, so the latest event for the cheque comes first.
            var xCondition = Condition.MakeNumeric("{0}.Chq", xChqID) + " order by {0}.ID desc";
            return GetX<T>(xCondition);
        }

        /// <summary>
        /// Copies the referenced generic document's debit-side lines and writes one debit/credit
        /// pair per line, each carrying that line's project. For a "Rcv" document, only lines whose
        /// SubjectID is this cheque count. Example: debit 600 for project A and debit 400 for
        /// project B give two pairs, for 600 and 400. If no line matches, nothing is added.
        /// </summary>
        public void ProcessGenLdItemsForProject(ISession s, CAccount xDebitAccount, CAccount xCreditAccount, string xComment, CSubSb xDebitSubsb,
            CSubSb xCreditSubSb, CFinDoc xDoc = null)
        {
            var xRefGenericDoc = GetX<CGenericDoc>(s, this.RefDoc.ID);
            List<CGenLdItem> xLdItems = (xRefGenericDoc?.GenLdItems)?.Where(a => !a.IsCredit).ToList();
            if (xLdItems != null && xRefGenericDoc.DocType.Equals("Rcv"))
            {
                xLdItems = xLdItems.Where(a => a.SubjectID == this.Chq.ID).ToList();
            }

            if (xLdItems == null || xLdItems.Count == 0)
            {
                return;
            }

            foreach (var item in xLdItems)
            {
                // When xDoc is null the pairs go to this document; otherwise they go to xDoc, as
                // CChqTransfer does for CChqReject.
                if (xDoc == null)
                {
                    // A debit-side line with a zero Debit uses its Credit as the amount.
                    this.AddGenLdItem(s, xDebitAccount, this.Chq.Place, null, item.Project, xDebitSubsb,
                        item.Debit > 0
                            ? item.Debit
                            : item.Credit, 0, xComment, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
                    this.AddGenLdItem(s, xCreditAccount, this.Chq.Place, null, item.Project, xCreditSubSb, 0,
                        item.Debit > 0
                            ? item.Debit
                            : item.Credit, xComment, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
                }
                else
                {
                    xDoc.AddGenLdItem(s, xDebitAccount, this.Chq.Place, null, item.Project, xDebitSubsb,
                        item.Debit > 0
                            ? item.Debit
                            : item.Credit, 0, xComment, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
                    xDoc.AddGenLdItem(s, xCreditAccount, this.Chq.Place, null, item.Project, xCreditSubSb, 0,
                        item.Debit > 0
                            ? item.Debit
                            : item.Credit, xComment, this.Chq.DocNo, 0, this.Chq.CurrentCurrency);
                }
            }
        }
    }
}
