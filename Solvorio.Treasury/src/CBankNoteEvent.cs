/*
 * Ties a financial document to one CRcvPayDocDueable held in Chq and exposes that item's number,
 * amount and bank for display. Saving first checks that this document is not dated before its
 * RefDoc. It then generates ledger items, saves Chq and finally saves the document itself;
 * deleting puts Chq back to Stored. CBankNoteCancel marks Chq as Canceled before that save and
 * builds ledger items that reverse the related CRcvPay's posting.
 */
using System;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;
using NHibernate.Classic;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Print;

namespace Solvorio.Treasury
{
    public class CBankNoteEvent : CFinDoc
    {
        public CRcvPayDocDueable Chq { get; set; }

        /// <summary>
        /// Chq must already be set here, because its own data is loaded right after the base
        /// document's.
        /// </summary>
        public override void OnGetX(ISession s)
        {
            base.OnGetX(s);
            Chq.OnGetX(s);
        }
        public string ChqDsc
        {
            get { return Chq.Title + " " + "شماره".Translate() + " " + Chq.DocNo; }
        }

        public string Bank
        {
            get { return SubSb?.Name ?? ""; }
        }
        public string ChqNo
        {
            get { return Chq?.DocNo; }
            set { Chq.DocNo = value; }
        }

        public string FullChqNo
        {
            get
            {
                // A CPayChq supplies its own ChqNo; any other item type falls back to its DocNo.
                return (Chq as CPayChq)?.ChqNo ?? ChqNo;
            }
        }

        public double ChqAmount
        {
            get { return Chq?.Amount ?? 0; }
            set { Chq.Amount = value; }
        }

        public string ChqPayBank
        {
            get { return (Chq as CPayChq)?.ChqDeck.DscChq ?? Chq.BankDsc; }
        }

        public override string LogSystem
        {
            get { return "Treasury"; }
        }

        /// <summary>
        /// Gives Canceled for a CBankNoteCancel and Stored for any other instance.
        /// </summary>
        internal ERcvPayDocDueableStatus GetChqStatus()
        {
            var s =ERcvPayDocDueableStatus.Stored;
            if (this is CBankNoteCancel)
            {
                s = ERcvPayDocDueableStatus.Canceled;
            }
            return s;
        }
        public override string Validate(DBSession dbs, bool asException = true)
        {
            // The dates are compared as strings, so this check follows date order only when the
            // stored text sorts the same way the dates do.
            if (string.Compare(RefDoc.DocDate, DocDate) > 0)
                throw new CException("تاريخ اين رويداد از رويداد قبلي چك نمي تواند كمتر باشد.".Translate());

            base.Validate(dbs);
            return null;
        }
        public override void Save(DBSession xDbs)
        {
            Validate(xDbs);
            // This base-qualified call binds to CFinDoc's overload that takes the DBSession, not
            // to the ISession override declared in CBankNoteCancel.
            base.GenerateGenLdItems(xDbs);
            // Chq is saved before the document, so a status that a subclass set on it, as
            // CBankNoteCancel does, is written in the same save.
            xDbs.Save(Chq);
            base.Save(xDbs);
        }

        public override LifecycleVeto OnDelete(ISession s)
        {
            // Deleting the event returns the item to Stored and writes it through the same session
            // before the base delete runs.
            Chq.Status = ERcvPayDocDueableStatus.Stored;
            s.SaveOrUpdate(Chq);
            return base.OnDelete(s);
        }
    }
    public class CBankNoteCancel : CBankNoteEvent
    {
        public override string DocType
        {
            get { return "BankNoteCancel"; }
        }
        public override string DocTypeTitle
        {
            get { return "ابطال تضامين پرداختي".Translate(); }
        }
        public override bool UserAllowConfirm()
        {
            return AccessControl.AccessMgr.Instance().IsPermitted("CONFIRM_CHQ");
        }

        public override void GenerateGenLdItems(ISession s)
        {
            try
            {
                // Items already generated on a document past Confirmed are kept as they are;
                // otherwise the list is cleared, so rebuilding never doubles the entries.
                if (GenLdItems.Count > 0 && DocStatus > EDocStatus.Confirmed)
                    return; //Nothing to do because it has been confirmed!
                GenLdItems.Clear();
                var pay = GetX<CRcvPay>(Chq.RcvPayID);
                var dsc = "ابطال {0} {1}".Translate(ChqDsc, pay.SubSbName);
                // With a single doc item, the payment generates its own entries into this
                // document. Each entry is then reversed and renumbered starting from the highest
                // RowNo, so old rows 1, 2 and 3 become 3, 2 and 1.
                if (pay.DocItems.Count == 1)
                {
                    pay.GenerateGenLdItemsFor(s, this);
                    var i = 1;
                    foreach (var genLdItem in GenLdItems.OrderByDescending(x => x.RowNo))
                    {
                        genLdItem.Reverse();
                        genLdItem.Dsc = dsc;
                        genLdItem.RowNo = i++;
                    }
                }
                else
                {
                    // With several doc items, the offset account is the account of the payment's
                    // subject item when there is exactly one. Otherwise it is the system
                    // CanceledChqAccount, and saving throws when neither exists.
                    var acc = (pay?.PaySbjItems?.Count == 1) ? pay.PaySbjItems.First().Account : CKernelMgr.Instance().CanceledChqAccount;
                    if (acc == null) throw new CException("معين ابطال چک در پارامترهاي سيستم دريافت پرداخت  تعيين نشده است");

                    // Two entries are taken from Chq, both with the cancel description: the first
                    // is moved to that account and the second is reversed.
                    var item = Chq.AddGenLdItems(s, this)[0];
                    item.Account = acc;
                    item.Dsc = dsc;

                    var item2nd = Chq.AddGenLdItems(s, this)[0];
                    item2nd.Dsc = dsc;
                    item2nd.Reverse();
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        public override void Save(DBSession xDbs)
        {
            // Set before base.Save, so the Chq saved there already carries Canceled.
            Chq.Status = ERcvPayDocDueableStatus.Canceled;
            base.Save(xDbs);
        }
    }
}
