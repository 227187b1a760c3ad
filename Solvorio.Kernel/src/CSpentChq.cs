/*
 * Records a received cheque being spent on a payment document. Number, bank, due date, status,
 * sub-ledger and amount are all read through to the received cheque. The description combines the
 * payee, the method and the cheque's own description. Saving or updating marks the received cheque
 * Spend in the same session, deleting puts it back InCash, and the static Get finds the latest
 * spend record for a cheque.
 */
using System;
using System.Linq;
using NHibernate;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Kernel
{

    public class CSpentChq : CRcvPayDoc
    {
        public override CRcvPayDoc Clone()
        {
            // Shallow copy sharing RcvChq with the source.
            return (CSpentChq)MemberwiseClone();
        }

        public CChq RcvChq { get; set; }

        public string DueDate
        {
            get { return RcvChq.DueDate; }
        }

        public string StatusText
        {
            get { return RcvChq.StatusText; }
        }

        public string Bank
        {
            get { return RcvChq.Bank; }
        }

        public string DocNo
        {
            get { return RcvChq.DocNo; }
        }

        public string Branch
        {
            get { return RcvChq.Branch; }
        }

        public string BranchCode
        {
            get { return RcvChq.BranchCode; }
        }

        public string AccountNo
        {
            get { return RcvChq.AccountNo; }
        }

        public string RcvName
        {
            get { return GenericDoc.SubSb?.Name ?? GenericDoc.DocDescription; }
        }

        public override CSubSb SubSb
        {
            get => RcvChq?.SubSb;
        }

        public override double Amount
        {
            // The amount mirrors the received cheque, or is 0 without one; assignments are
            // ignored.
            get { return RcvChq?.Amount ?? 0; }
            set { /*do nothing*/}
        }

        public override string MethodDsc
        {
            get { return Method.Dsc + " " + DocNo; }
        }

        public override string Dsc
        {
            get
            {
                if (!CalrenorOther.Empty(CustomDsc))
                    return CustomDsc;

                string vSupplier = "";
                // The payee phrase is omitted when the document has no party name.
                if (!CalrenorOther.Empty(GenericDoc.SubSbName))
                    vSupplier = " به ".Translate() + GenericDoc.SubSbName;
                string vChqDesp = RcvChq.Dsc;
                // The cheque number and source party are appended only when the cheque's
                // description does not already contain them, so they are not repeated. Trim
                // removes the leading space when the payee phrase is empty.
                if (!vChqDesp.Contains(RcvChq.DocNo))
                    vChqDesp += " شماره {0}".Translate(RcvChq.DocNo);
                if (!CalrenorOther.Empty(RcvChq.GenericDoc?.SubSbName) && !vChqDesp.Contains(RcvChq.GenericDoc.SubSbName))
                    vChqDesp += "  دريافتي از {0}".Translate(RcvChq.GenericDoc.SubSbName);
                return "{0} {1} {2}".Translate(vSupplier, Method.Dsc, vChqDesp).Trim();
            }
        }

        #region Observer Methods

        public override NHibernate.Classic.LifecycleVeto OnSave(ISession s)
        {
            // The received cheque is updated in the same session, so its Spend status is stored
            // with this record; CChq.IsRefundable relies on that status.
            RcvChq.Status = ERcvPayDocDueableStatus.Spend;
            s.Update(RcvChq);
            return base.OnSave(s);
        }

        public override NHibernate.Classic.LifecycleVeto OnUpdate(ISession s)
        {
            RcvChq.Status = ERcvPayDocDueableStatus.Spend;
            s.Update(RcvChq);
            return base.OnUpdate(s);
        }

        public override NHibernate.Classic.LifecycleVeto OnDelete(ISession s)
        {
            // Deleting the spend record makes the cheque available in hand again.
            RcvChq.Status = ERcvPayDocDueableStatus.InCash;
            s.Update(RcvChq);
            return base.OnDelete(s);
        }
        #endregion

        #region Static Methodss

        public static CSpentChq Get(CChq xChq)
        {
            // Opens its own session and closes it in finally, even when the lookup throws.
            var dbs = new DBSession(true, true);
            CSpentChq sc;
            try
            {
                sc = Get(dbs, xChq);
            }
            finally
            {
                dbs.Close();
            }

            return sc;
        }

        public static CSpentChq Get(DBSession dbs, CChq xChq)
        {
            if (xChq == null)
                return null;

            // Picks the newest spend record by document date, then document ID. A cheque without
            // one raises an error naming its number.
            CSpentChq sc = CPersistable.Get<CSpentChq>(dbs, "{0}.RcvChq.ID=" + xChq.ID.ToString() + " order by {0}.GenericDoc.DocDate desc, {0}.GenericDoc.ID desc");
            if (sc == null)
                throw new Exception("رسيد پرداخت خرج چك {0} وجود ندارد!".Translate(xChq.DocNo));

            return sc;
        }
        #endregion
    }
}
