/*
 * Implements a distribution reject invoice tied to a bijak. Its payable amount is adjusted by the
 * landing discount and round amount, which it takes from the referenced document's parent invoice
 * when that parent is an IDistribInvoice. Cash and cheque payments and the summed reject amount
 * are each queried once and then cached, and they feed PayableRemainAmount. A status change from
 * Issued to Draft is refused once the bijak has reached Observing.
 */
using System;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Treasury;
using NHibernate;
using NHibernate.Criterion;
using Solvorio.Kernel;
using NHibernate.Collection.Generic;
using Solvorio.Sale;

namespace Solvorio.Distrib
{
    public class CDistribRejectInvoice : CRejectInvoice, IDistribInvoice, IDistribSaleDoc
    {
        private double landingDiscount;
        private double roundAmount;
        /// <summary>
        /// مبلغ قابل پرداخت فاکتور از جمع خالص عمليات كسر شود
        /// </summary>
        public override double PayableAmount
        {
            // Example: base 1000, landing discount 50, round 10 gives 1000 + 50 − 10 = 1040.
            get { return base.PayableAmount + LandingDiscount - RoundAmount; }
        }
        /// <summary>
        /// Both payment totals are filled by one CalcRcvPayAmounts call on the Pay side, whichever
        /// property is read first, and are then kept for the life of this object.
        /// </summary>
        private double? rcvCashAmount;
        public double RcvCashAmount
        {
            get
            {
                if (!rcvCashAmount.HasValue)
                    CDistribMgr.CalcRcvPayAmounts(ID, ERcvPayMethodSide.Pay, ref rcvCashAmount, ref rcvChqAmount);
                return rcvCashAmount.Value;
            }
        }
        private double? rcvChqAmount;
        public double RcvChqAmount
        {
            get
            {
                if (!rcvChqAmount.HasValue)
                    CDistribMgr.CalcRcvPayAmounts(ID, ERcvPayMethodSide.Pay, ref rcvCashAmount, ref rcvChqAmount);
                return rcvChqAmount.Value;
            }
        }
        private double? rejectAmount;
        public double RejectAmount
        {
            get
            {
                // Sums PersistPayableAmount over every CRejectInvoice with the same bijak and
                // customer, this one included. Bijak and Customer must be set, and the total is
                // cached after the first read.
                if (!rejectAmount.HasValue)
                {
                    DBSession dbs = new DBSession(false, true);
                    rejectAmount = Convert.ToDouble(dbs.GetFirstResult(
                        "Select Sum(c.PersistPayableAmount)" +
                        " From CRejectInvoice c" +
                        " Where c.Bijak.ID=" + Bijak.ID.ToString() +
                        " And c.Customer.ID=" + Customer.ID.ToString())
                        );
                    dbs.Close();
                }
                return Convert.ToDouble(rejectAmount);
            }
        }
        /// <summary>
        /// Reads the totals through their properties, so any total not yet fetched is queried
        /// first. Example: payable −500, cash 200, cheque 100, rejects 0 gives 500 − 300 = 200.
        /// </summary>
        public double PayableRemainAmount
        {
            get
            {
                return ID == 0 || Bijak == null ? -PersistPayableAmount : -PersistPayableAmount - (
                RcvCashAmount + RcvChqAmount + RejectAmount);
            }
        }
        public virtual CBijak Bijak { get; set; }
        [PrintableFooter("کسر بارنامه")]
        public double LandingDiscount
        {
            get
            {
                // When the parent invoice of RefDoc is an IDistribInvoice, its value is returned
                // and the local field is ignored. The setter writes only the local field.
                return (RefDoc?.ParentDoc as IDistribInvoice)?.LandingDiscount ?? landingDiscount;
            }
            set { landingDiscount = value; }
        }
        [PrintableFooter("رند")]
        public double RoundAmount
        {
            get
            {
                return (RefDoc?.ParentDoc as IDistribInvoice)?.RoundAmount ?? roundAmount;
            }
            set { roundAmount = value; }
        }
       
        public void ForcedDownToDraft(DBSession dbs)
        {
            base.DownToDraft(dbs, false);
        }

        /// <summary>
        /// The base status change runs first, and the bijak check only runs after it has succeeded.
        /// </summary>
        public override void OnChangeStatus(ISession s, EDocStatus fromStatus, EDocStatus toStatus, bool generateGenldItems = false)
        {
            base.OnChangeStatus(s, fromStatus, toStatus, generateGenldItems);
            if (fromStatus == EDocStatus.Issued && toStatus == EDocStatus.Draft
                && Bijak != null &&
                Bijak.BijakStatus >= EBijakStatus.Observing)
            {
                throw new Exception("{0} در وضعيت {1} ميباشد بنابراين امكان پيش نويس كردن {2} نمي باشد!".R(Bijak.DocDescription,
                    Bijak.BijakStatusTitle, DocDescription));
            }
        }
    }
}
