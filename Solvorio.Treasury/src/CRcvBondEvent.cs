/*
 * Follows the same pattern for received items: a financial document linked to a CRcvPayDocDueable
 * in Chq, with display properties read from it. Saving checks the date order against RefDoc,
 * generates ledger items through the session, saves Chq and then saves the document; deleting
 * resets Chq to Stored. CRcvBondCancel marks Chq as Canceled before saving and reverses the
 * related CRcvPay's entries, taking the offset account from its received subject items.
 */
using System;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using NHibernate;
using NHibernate.Classic;

namespace Solvorio.Treasury
{
    public class CRcvBondEvent : CFinDoc
    {
        public CRcvPayDocDueable Chq { get; set; }

        /// <summary>
        /// Chq must be set before loading, since its data is loaded right after the base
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

        public double ChqAmount
        {
            // Reads Chq with no null check, so Chq must be set.
            get { return Chq.Amount; }
        }

        public string ChqBank
        {
            get { return Chq.Bank; }
        }

        public override string LogSystem
        {
            get { return "Treasury"; }
        }

        /// <summary>
        /// Returns Canceled only for a CRcvBondCancel and Stored otherwise.
        /// </summary>
        internal ERcvPayDocDueableStatus GetChqStatus()
        {
            var s = ERcvPayDocDueableStatus.Stored;
            if (this is CRcvBondCancel)
            {
                s = ERcvPayDocDueableStatus.Canceled;
            }
            return s;
        }

        public override string Validate(DBSession dbs, bool asException = true)
        {
            // The dates are compared as text, so this check follows date order only if the stored
            // format sorts that way.
            if (string.Compare(RefDoc.DocDate, DocDate) > 0)
                throw new CException("تاريخ اين رويداد از رويداد قبلي چك نمي تواند كمتر باشد.".Translate());

            base.Validate(dbs);
            return null;
        }
        public override void Save(DBSession xDbs)
        {
            Validate(xDbs);
            // Called through virtual dispatch with the ISession, so a CRcvBondCancel runs its own
            // override here.
            GenerateGenLdItems(xDbs.Session);
            xDbs.Save(Chq);
            base.Save(xDbs);
        }
        public override LifecycleVeto OnDelete(ISession s)
        {
            // Deletion puts the item back to Stored and saves it before the base delete.
            Chq.Status = ERcvPayDocDueableStatus.Stored;
            s.SaveOrUpdate(Chq);
            return base.OnDelete(s);
        }
    }
    public class CRcvBondCancel : CRcvBondEvent
    {
        public override string DocType
        {
            get { return "RcvBondCancel"; }
        }
        public override string DocTypeTitle
        {
            get { return "ابطال تضامين دريافتي".Translate(); }
        }
        public override bool UserAllowConfirm()
        {
            return AccessControl.AccessMgr.Instance().IsPermitted("CONFIRM_CHQ");
        }
        public override void GenerateGenLdItems(ISession s)
        {
            try
            {
                // A document past Confirmed keeps its existing entries; otherwise they are cleared
                // and rebuilt, so entries are never duplicated.
                if (GenLdItems.Count > 0 && DocStatus > EDocStatus.Confirmed)
                    return; //Nothing to do because it has been confirmed!
                GenLdItems.Clear();
                var rcv = GetX<CRcvPay>(Chq.RcvPayID);
                var dsc = "ابطال {0} {1}".Translate(ChqDsc, rcv.SubSbName);
                // With one doc item, the receipt writes its own entries here. They are then
                // reversed and renumbered from the highest RowNo down, so rows 1, 2 and 3 become
                // 3, 2 and 1.
                if (rcv.DocItems.Count == 1)
                {
                    rcv.GenerateGenLdItemsFor(s, this);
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
                    // The account of a single received subject item is used when there is exactly
                    // one; otherwise the system CanceledChqAccount is used, and a missing account
                    // throws.
                    var acc = (rcv?.RcvSbjItems?.Count == 1) ? rcv.RcvSbjItems.First().Account : CKernelMgr.Instance().CanceledChqAccount;
                    if (acc == null) throw new CException("معين ابطال چک در پارامترهاي سيستم دريافت پرداخت  تعيين نشده است");

                    // Two entries come from Chq: the first is redirected to that account and the
                    // second is reversed.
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
            // Set before base.Save, so the Chq saved there is written as Canceled.
            Chq.Status = ERcvPayDocDueableStatus.Canceled;
            base.Save(xDbs);
        }
    }
}
