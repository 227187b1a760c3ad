/*
 * Models a sales invoice tied to a Bijak (a distribution document) and to a customer. The payable
 * amount is adjusted by a landing discount and a rounding amount. Cash, cheque and reject totals
 * are summed from the database on first read and cached in nullable fields. OnLoad and Save clear
 * that cache so the next read queries again. Save also rewrites the Hint text with the basket
 * quantities the Bijak holds for this customer, and a status change from Approved back to Draft is
 * refused once the Bijak has moved past Draft.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Sale;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;


namespace Solvorio.Distrib
{
    public class InvoicesType : BindingSetType<CDistribInvoice>
    { }

    public class RejectInvoicesType : BindingSetType<CDistribRejectInvoice>
    { }
    
    public class CDistribInvoice : CInvoice, IDistribInvoice
    {
        public CBijak Bijak { get; set; }

        /// <summary>
        /// Null means not yet fetched; each field is filled by its property getter and reset to
        /// null in OnLoad and Save.
        /// </summary>
        private Double? rcvCashAmount, rcvChqAmount, rejectAmount;

        public override double PayableAmount
        {
            get
            {
                // For example, a base of 1000 with LandingDiscount 50 and RoundAmount 3 gives 953.
                return base.PayableAmount - LandingDiscount + RoundAmount;
            }
        }

        public double RcvCashAmount
        {
            get
            {
                if (rcvCashAmount == null)
                {
                    QueryParam q = new QueryParam();
                    q.Select = "sum({0}.Amount)";
                    // Sums payable-side amounts whose generic document refers to this Bijak and
                    // this customer's SubSb.
                    q.Condition = Condition.Merge(
                        Condition.MakeBitMask<ERcvPayMethodSide>("{0}.Method.Side", ERcvPayMethodSide.Payable),
                        Condition.MakeNumeric("{0}.GenericDoc.RefDoc", Bijak.ID, true),
                        Condition.MakeNumeric("{0}.GenericDoc.SubSb", CustomerSubSb.ID, true)
                        ); 
                    rcvCashAmount = Get<Double?, CRcvPayDocGeneral>(q);
                }

                return Convert.ToDouble(rcvCashAmount);
            }
        }

        public double RcvChqAmount
        {
            get
            {
                if (rcvChqAmount == null)
                {
                    QueryParam q = new QueryParam();
                    q.Select = "sum({0}.Amount)";
                    // Same filter as RcvCashAmount plus a cheque method-type mask, read from the
                    // dueable document type.
                    q.Condition = Condition.Merge(
                        Condition.MakeBitMask<ERcvPayMethodSide>("{0}.Method.Side", ERcvPayMethodSide.Payable),
                        Condition.MakeBitMask<ERcvPayMethodType>("{0}.Method.MethodType", ERcvPayMethodType.Cheque),
                        Condition.MakeNumeric("{0}.GenericDoc.RefDoc", Bijak.ID, true),
                        Condition.MakeNumeric("{0}.GenericDoc.SubSb", CustomerSubSb.ID, true)
                        );
                    rcvChqAmount = Get<Double?, CRcvPayDocDueable>(q);
                }

                return Convert.ToDouble(rcvChqAmount);
            }
        }

        public double RejectAmount
        {
            get
            {
                if (rejectAmount == null)
                {
                    DBSession s = new DBSession(false, true);
                    // Sums the stored payable amounts of reject invoices for the same Bijak,
                    // matched on Customer rather than CustomerSubSb.
                    rejectAmount = Convert.ToDouble(s.GetFirstResult(
                        "Select Sum(c.PersistPayableAmount) From CRejectInvoice c Where c.Bijak.ID=" + Bijak.ID.ToString() + " And c.Customer.ID=" + Customer.ID.ToString()
                    ));
                    s.Close();
                }

                return Convert.ToDouble(rejectAmount);
            }

        }

        /// <summary>
        /// For example, 1000 persisted with 300 cash, 200 cheque and 100 rejected leaves 400.
        /// </summary>
        public double PayableRemainAmount
        {
            get
            {
                // Reads the totals through their properties, so any total not yet fetched is
                // queried first.
                return Bijak == null ? PersistPayableAmount : PersistPayableAmount - (RcvCashAmount + RcvChqAmount + RejectAmount);
            }
        }

        public string OrderDate
        {
            get
            {
                return RefSaleOrder == null ? "" : RefSaleOrder.DocDate;
            }
        }

        public string OrderDocNo
        {
            get
            {
                return (RefSaleOrder == null) ? "" : RefSaleOrder.DocNo.ToString();
            }
        }

        [PrintableFooter("کسر بارنامه")]
        public double LandingDiscount { get; set; }

        [PrintableFooter("رند")]
        public double RoundAmount { get; set; }


        public void ForcedDownToDraft(DBSession dbs)
        {
            DownToDraft(dbs, false);
        }

        public override void OnLoad(ISession s, object id)
        {
            base.OnLoad(s, id);
            rcvCashAmount = null;
            rcvChqAmount = null;
            rejectAmount = null;
        }
        
        public override void CopyTo(CAbstractSaleDoc dst)
        {
            base.CopyTo(dst);
            // Only a target that also implements IDistribInvoice receives the two adjustment
            // amounts.
            if (dst is IDistribInvoice)
            {
                ((IDistribInvoice)dst).RoundAmount = RoundAmount;
                ((IDistribInvoice)dst).LandingDiscount = LandingDiscount;
            }
        }

        public override void Save(Solvorio.Common.DBSession xDbs)
        {
            if (Bijak != null)
            {
                // The basket items for this customer are used twice: first to strip their earlier
                // entries from Hint, then to append fresh ones.
                var s = Bijak.GetBasketItemsForCustomer(this);
                if (Hint != null)
                {
                    // Removes an earlier basket-count label and its number so that repeated saves
                    // do not pile up entries.
                    if (Regex.Match(Hint, @"تعداد\s*سبد:").Success)
                        Hint = Regex.Replace(Hint, @"(?:تعداد سبد:\s*\d+)", "");
                    foreach (var item in s)
                        Hint = Regex.Replace(Hint, "،تعداد \\S+ " + Regex.Escape(item.Good.Name) + "(?=،|$)", "");
                }
                foreach (var item in s)
                {
                    // One entry per item is added, each starting with the separator, so a null
                    // Hint becomes a string of such entries.
                    Hint = Hint + "،" + "تعداد " + Convert.ToString(item.Qty) + " " + item.Good.Name;
                }
            }

            base.Save(xDbs);
            // Totals are cleared after saving because the saved document can change what the
            // queries return.
            rcvCashAmount = null;
            rcvChqAmount = null;
            rejectAmount = null;
        }

        public override void OnChangeStatus(ISession s, EDocStatus fromStatus, EDocStatus toStatus, bool generateGenldItems = false)
        {
            base.OnChangeStatus(s, fromStatus, toStatus, generateGenldItems);
            // The base handling runs first; the check then throws for a Bijak past Draft.
            if (fromStatus == EDocStatus.Approved && toStatus == EDocStatus.Draft)
            {
                if (Bijak != null && Bijak.BijakStatus > EBijakStatus.Draft)
                    throw new Exception(ResourceMgr.Instance().GetString("{0} در وضعيت {1} ميباشد بنابراين امكان پيش نويس كردن {2} نمي باشد!", Bijak.DocDescription, Bijak.BijakStatusTitle, this.DocDescription));
            }
        }
    }
}
