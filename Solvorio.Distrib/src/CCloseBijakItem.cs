/*
 * Settles one distribution invoice when a Bijak is closed. Money received is held in the owned
 * Rcv, and every amount is recomputed on each read from Rcv.DocItems and RejectItems. Setting
 * Invoice copies its customer, and setting a customer passes SubSb on to Rcv.
 */
using System;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Treasury;
using System.ComponentModel;
using Solvorio.Sale;
namespace Solvorio.Distrib
{
    public partial class CCloseBijakItem : IPersistable, IBizObject
    {
        /// <summary>
        /// Rcv is created here so that CashAmount and the Customer setter have a receipt to write
        /// into.
        /// </summary>
        public CCloseBijakItem()
        {
            RejectItems = new BindingList<CRejectGoodItem>();
            Rcv = new CRcv() { IsSystemObj = true };
        }
        public CRcv Rcv { get; set; }
        public CDistribInvoice Invoice
        {
            get => _invoice;
            set
            {
                _invoice = value;
                if (_invoice == null) return;
                IsIdle = _invoice.IsIdle;
                Customer = _invoice.Customer;
                // Only when Rcv.SumDocs is 0 does this reset the receipt to a single zero cash
                // document.
                if (Rcv.SumDocs == 0) CashAmount = 0;
            }
        }
        public CInvoiceBase SaleDoc => Invoice;
        public IPerson Customer
        {
            // An invoice's customer wins, and _customer is only seen while no invoice is set.
            get => SaleDoc != null ? SaleDoc.Customer : _customer;
            set
            {
                _customer = value;
                if (_customer != null) Rcv.SubSb = _customer.SubSb;
            }
        }
        public string CustomerName => Customer?.Name;
        public int SaleDocNo => SaleDoc?.DocNo ?? 0;
        public double SaleDocAmount => SaleDoc?.PayableAmount ?? 0;
        public double CashAmount
        {
            get
            {
                double s = 0;
                foreach (CRcvPayDoc z in Rcv.DocItems)
                    s += (z is CChq) ? 0 : z.Amount;
                return s;
            }
            set
            {
                // Cheques are dropped too. With 300 in cash and a 200 cheque, setting 500 leaves
                // one cash document of 500 and ChqAmount becomes 0.
                Rcv.DocItems.Clear();
                CRcvPayDoc rp = CKernelMgr.Instance().RcvPayDocFactory(Rcv, CDistribMgr.Instance().RcvCashMethod);
                rp.Amount = value;
                rp.Comments = rp.Dsc;
                Rcv.DocItems.Add(rp);
            }
        }
        public double ChqAmount
        {
            get
            {
                double s = 0;
                foreach (CRcvPayDoc z in Rcv.DocItems)
                    s += (z is CChq) ? z.Amount : 0;
                return s;
            }
        }
        public double RejectAmount
        {
            get
            {
                double s = 0;
                foreach (CRejectGoodItem z in RejectItems)
                    s += z.Amount;
                return s;
            }
        }
        /// <summary>
        /// The setter works back to ExtraPay, which then clamps it, so reading InvoicePay can
        /// differ from what was set.
        /// </summary>
        public double InvoicePay { get => CashAmount + ChqAmount - ExtraPay; set => ExtraPay = CashAmount + ChqAmount - value; }
        double _extraPay;
        CDistribInvoice _invoice;
        IPerson _customer;

        public double ExtraPay
        {
            // The floor is any overpayment and the cap is the total received. With 800 received
            // against a 500 invoice, storing 100 still reads 300.
            get => Math.Max(Math.Max(0, CashAmount + ChqAmount - SaleDocAmount), Math.Min(CashAmount + ChqAmount, _extraPay));
            set => _extraPay = Math.Max(Math.Max(0, CashAmount + ChqAmount - SaleDocAmount), Math.Min(CashAmount + ChqAmount, value));
        }

        /// <summary>
        /// With an invoice of 1000, 600 cash, a 200 cheque and 100 rejected, the result is 100.
        /// With no invoice, it is the negated total received.
        /// </summary>
        public double RemainAmount => (Invoice == null ? 0 : SaleDocAmount) - (CashAmount + ChqAmount + RejectAmount);
        public int GoodOutBaskets { get; set; }
        public int GoodInBaskets { get; set; }
        // *** Basket 
        public double[,] Qty
        {
            get
            {
                // A new 5x2 array is built on each read, so writing into it changes nothing. Row i
                // holds basket pair i+1, with out first and in second.
                return new double[,] { { GoodOutBaskets1, GoodInBaskets1 }, { GoodOutBaskets2, GoodInBaskets2 }, { GoodOutBaskets3, GoodInBaskets3 }, { GoodOutBaskets4, GoodInBaskets4 }, { GoodOutBaskets5, GoodInBaskets5 } };

            }
        }
        public int GoodOutBaskets1 { get; set; }
        public int GoodInBaskets1 { get; set; }
        public int GoodOutBaskets2 { get; set; }
        public int GoodInBaskets2 { get; set; }
        public int GoodOutBaskets3 { get; set; }
        public int GoodInBaskets3 { get; set; }
        public int GoodOutBaskets4 { get; set; }
        public int GoodInBaskets4 { get; set; }
        public int GoodOutBaskets5 { get; set; }
        public int GoodInBaskets5 { get; set; }


        public BindingList<CRejectGoodItem> RejectItems { get; }

        public CRejectGoodItem NewRejectItem()
        {
            // The item is not added to RejectItems, so callers must add it before creating
            // another, or row numbers repeat.
            return new CRejectGoodItem() { Parent = this, RowNo = RejectItems.Count + 1 };
        }

        /// <summary>
        /// These are fixed values, and the setters ignore what is assigned.
        /// </summary>
        public int ID { get => 1; set { } }
        public bool IsActive { get => true; set { } }
        public bool IsIdle { get => false; set { } }

        public bool HasAnyItem(bool deep = true)
        {
            // Returns false whatever deep is.
            return false;
        }
    }
}
