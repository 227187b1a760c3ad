/*
 * Abstract contract base that holds the prepayment, performance and contract-tax percentages and
 * derives their amounts from Amount, rounded away from zero. It also computes an insurance
 * percentage weighted by item amounts. It initializes new documents: the bool overload opens a
 * session and calls the virtual session overload, so derived overrides run as well. CopyTo copies
 * the percentage settings onto another CContractBase.
 */
using System;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.Sale;
using Solvorio.Common;
using NHibernate;
using System.Linq;
using System.Collections.Generic;

namespace Solvorio.Contract
{
    public abstract class CContractBase : CAbstractContract
    {
        double preRcvPercent;
        /// <summary>
        /// Holds 0 when the prepayment amount is derived from the percentage; any other value
        /// overrides it.
        /// </summary>
        protected double preRcvAmount;
        double performancePercent;
        double contractTaxPercent;

        public virtual double PreRcvPercent { get => preRcvPercent; set => preRcvPercent = value; }
        public virtual double PreRcvAmount
        {
            get
            {
                // With no stored amount, 10% of 1,005 gives 100.5, which rounds away from zero to
                // 101.
                return (preRcvAmount != 0) ? preRcvAmount : Math.Round(preRcvPercent * Amount / 100, MidpointRounding.AwayFromZero);
            }
            set =>
                preRcvAmount = value;
        }

        /// <summary>
        /// Reads the loaded Items and, if that throws, falls back to a query by ParentDoc. No items
        /// gives 0, and one item gives its own percentage. Otherwise items (1,000 at 2%) and (3,000
        /// at 6%) give (2,000 + 18,000) / 4,000 = 5; a total amount of zero or less gives 0.
        /// </summary>
        public double InsurePercent
        {
            get
            {
                IList<CContractItem> en;
                try
                {
                    en = Items.ToList().OfType<CContractItem>().ToList();
                }
                catch
                {
                    en = GetList<CContractItem>("{0}.ParentDoc=" + ID);
                }
                if (en.Count == 0)
                    return 0;
                if (en.Count == 1)
                    return en.First().InsurePercent;
                var a = en.Sum(x => x.Amount);
                if (a > 0)
                    return en.Sum(x => x.InsurePercent * x.Amount) / a;
                return 0;
            }

        }

        public double PerformancePercent { get => performancePercent; set => performancePercent = value; }
        public double PerformanceAmount { get => Math.Round(performancePercent * Amount / 100, MidpointRounding.AwayFromZero); }
        public double ContractTaxAmount { get => Math.Round(contractTaxPercent * Amount / 100, MidpointRounding.AwayFromZero); }
        public double ContractTaxPercent { get => contractTaxPercent; set => contractTaxPercent = value; }

        public void InitNew(bool setUserDefaults = false, EDocKind? docKind = null, ECurrency? currentCurrency = null)
        {
            CalrenorOther.RunWithDBISession(s =>
            {
                InitNew(s, setUserDefaults, docKind, currentCurrency);
            });
        }
        /// <summary>
        /// GenericDoc is created first, and kind and currency fall back to CSaleMgr defaults. SubSb
        /// is set only when user defaults are requested. The number comes from the session after
        /// today's Shamsi date is set. Items are kept sorted by RowNo, and tax is off only for
        /// Internal documents.
        /// </summary>
        public virtual void InitNew(
            ISession s, bool setUserDefaults = false, 
            EDocKind? docKind = null, 
            ECurrency? currentCurrency = null
        )
        {
            GenericDoc = new CGenericDoc(this);
            DocKind = docKind ?? CSaleMgr.SaleDocDefaultKind;
            CurrentCurrency = currentCurrency ?? CSaleMgr.SaleDocDefaultCurrency;
            if (setUserDefaults)
                SubSb = CKernelMgr.Instance().DefaultSubSb;
            DocDate = CalrenorDateTime.ShamsiToday(); DocNo = GetNewDocNo(s);
            var itms = new BindingSet<CAbstractContractItem>();
            itms.ApplySort("RowNo", System.ComponentModel.ListSortDirection.Ascending);
            itms.AllowSorting = true;
            Items = itms;
            Apxes = new BindingSet<CAbstractContractApx>();
            HasTax = (DocKind == EDocKind.Internal) ? false : true;
        }

        public override CAbstractContractItem NewItem()
        {
            CContractItem ret = new CContractItem();
            InitNewItem(ret);
            return ret;
        }
        /// <summary>
        /// Appendices are created as CContractBillApx rows whose ParentDoc is this contract.
        /// </summary>
        protected override CAbstractContractApx NewApx()
        {
            return new CContractBillApx() { ParentDoc = this };
        }

        public override void CopyTo(CAbstractContract dst, bool xWithItems)
        {
            base.CopyTo(dst, xWithItems);
            // The percentages and a stored prepayment amount (0 when it is derived) are copied.
            if(dst is CContractBase)
            {
                ((CContractBase)dst).PreRcvPercent = PreRcvPercent;
                ((CContractBase)dst).PerformancePercent = PerformancePercent;
                ((CContractBase)dst).ContractTaxPercent = ContractTaxPercent;
                ((CContractBase)dst).preRcvAmount = preRcvAmount;
            }
        }
    }
}
