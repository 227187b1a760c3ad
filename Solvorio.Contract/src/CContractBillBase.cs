using System;
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Resource;
using Solvorio.Sale;
using NHibernate;

namespace Solvorio.Contract
{
    /// <summary>
    /// A bill (statement of work) on a contract: the initial bill, the final bill that confirms it, and the reject
    /// bill that reverses either. Its document refers to the contract; a final or reject bill names its base bill.
    /// The deductions (prepayment, performance deposit, contract tax) take the contract's percents of the amount.
    /// </summary>
    public abstract class CContractBillBase : CAbstractContract
    {
        public virtual string PluralDocTypeTitle { get => "فهرست ".Translate() + DocTypeTitle; }

        public CContract RefContract
        {
            get { return RefDoc?.ParentDoc as CContract; }
            set { RefDoc = value?.GenericDoc; }
        }

        public CContractBillBase BaseBill { get; set; }

        public virtual string Dsc { get => DocDescription + " " + (RefContract?.DocDescription ?? ""); }

        public bool HasPreRcvDepreciation { get; set; }
        public bool HasPerformanceDeposit { get; set; }
        public bool HasContractTaxAmount { get; set; }

        private double percentOfAmount(bool has, Func<CContract, double> percent) =>
            has && RefContract != null ? Math.Round(percent(RefContract) * Amount / 100, MidpointRounding.AwayFromZero) : 0;

        public double PreRcvDepreciation { get => percentOfAmount(HasPreRcvDepreciation, c => c.PreRcvPercent); }
        public double PerformanceDeposit { get => percentOfAmount(HasPerformanceDeposit, c => c.PerformancePercent); }
        public double ContractTaxAmount { get => percentOfAmount(HasContractTaxAmount, c => c.ContractTaxPercent); }

        /// <summary>
        /// The insurance kept from the lines is left out of what the customer pays.
        /// </summary>
        public override double IgnorePayableAmount { get => InsureAmount; }

        public void InitNew(CContract xRefContract)
        {
            CalrenorOther.RunWithDBISession(s => InitNew(s, xRefContract));
        }

        public virtual void InitNew(ISession s, CContract xRefContract)
        {
            GenericDoc = new CGenericDoc(this);
            DocKind = xRefContract.DocKind;
            CurrentCurrency = xRefContract.CurrentCurrency;
            RefContract = xRefContract;
            Customer = xRefContract.Customer;
            SubSb = xRefContract.SubSb;
            Place = xRefContract.Place;
            Center = xRefContract.Center;
            Project = xRefContract.Project;
            HasTax = xRefContract.HasTax;
            DocDate = CalrenorDateTime.ShamsiToday();
            DocNo = GetNewDocNo(s);
            Items = new BindingSet<CAbstractContractItem>();
            Apxes = new BindingSet<CAbstractContractApx>();
        }

        public override CAbstractContractItem NewItem()
        {
            var ret = new CContractBillItem();
            InitNewItem(ret);
            return ret;
        }

        protected override CAbstractContractApx NewApx()
        {
            return new CContractBillApx() { ParentDoc = this };
        }

        public override void CopyTo(CAbstractContract dst, bool xWithItems)
        {
            base.CopyTo(dst, xWithItems);
            var bill = dst as CContractBillBase;
            if (bill != null)
                bill.RefContract = RefContract;
        }

        protected static CAbstractSaleDoc NewSaleDoc(Type type, DBSession dbs, EDocKind? docKind, ETaxGovDocInp? xTaxGovInp)
        {
            return CAbstractSaleDoc.NewSaleDoc(type, dbs, docKind, xTaxGovInp);
        }
    }

    /// <summary>
    /// A line of a bill; it becomes a line of the bill's invoice.
    /// </summary>
    public class CContractBillItem : CAbstractContractItem
    {
        public void CopyTo(CSaleDocItem DstItem)
        {
            DstItem.Good = Good;
            DstItem.Unit = Unit;
            DstItem.Qty = Qty;
            DstItem.InputQty = InputQty;
            DstItem.Packing = Packing;
            DstItem.PackCount = PackCount;
            DstItem.Volume = Volume;
            DstItem.Weight = Weight;
            DstItem.UnitAmount = UnitAmount;
            DstItem.ItemDiscount = ItemDiscount;
            DstItem.DiscountType = DiscountType;
            DstItem.Dsc = Dsc;
        }
    }

    /// <summary>
    /// An add-on of a contract or a bill.
    /// </summary>
    public class CContractBillApx : CAbstractContractApx
    {
    }

    /// <summary>
    /// The return invoice of a reject bill.
    /// </summary>
    public class CContractRejectInvoice : CRejectInvoice
    {
    }
}
