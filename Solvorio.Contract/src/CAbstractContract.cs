using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate;

namespace Solvorio.Contract
{
    /// <summary>
    /// A contract document: the contract and its complements, and the bills issued on it. It holds the customer, the
    /// ledger dimensions, the lines and add-ons, and the amounts taken from them.
    /// </summary>
    public abstract class CAbstractContract : CFinDoc, ICurrencyable
    {
        public abstract CAbstractContractItem NewItem();
        protected abstract CAbstractContractApx NewApx();

        public virtual string LatinDocTypeTitle { get => "Contract"; }
        public override string LogSystem => "CONTRACT";
        public override string DocType => LatinDocTypeTitle;

        public virtual IPerson Customer { get; set; }
        public string CustomerName { get => Customer?.Name; }

        public virtual CPlace Place { get; set; }
        public string PlaceName { get => Place?.Name ?? "-"; }
        public string PlaceCodeName { get => Place?.CodeName ?? "-"; }
        public CCenter Center { get; set; }
        public string CenterName { get => Center?.Name ?? "-"; }
        public string CenterCodeName { get => Center?.CodeName ?? "-"; }
        public CProject Project { get; set; }
        public string ProjectName { get => Project?.Name ?? "-"; }
        public string ProjectCodeName { get => Project?.CodeName ?? "-"; }

        public virtual string Hint { get; set; }

        public ISet<CAbstractContractItem> Items { get; set; }
        public ISet<CAbstractContractApx> Apxes { get; set; }

        public bool HasTax { get; set; }
        public double Discount { get; set; }

        /// <summary>
        /// The lines' total after their own discounts, before the document's discount.
        /// </summary>
        public double Amount { get => Items?.Sum(i => i.Amount) ?? 0; }
        public double TaxAmount { get => HasTax ? Items?.Sum(i => i.TaxAmount) ?? 0 : 0; }
        public double TollAmount { get => HasTax ? Items?.Sum(i => i.TollAmount) ?? 0 : 0; }
        public double InsureAmount { get => Items?.Sum(i => i.InsureAmount) ?? 0; }
        public double ApxAmount { get => Apxes?.Sum(a => a.ValueAmount) ?? 0; }
        public double AmountWithTax { get => Amount - Discount + TaxAmount + TollAmount; }

        public double PersistPayableAmount { get; set; }

        /// <summary>
        /// Left out of what the customer pays, and posted on its own accounts.
        /// </summary>
        public virtual double IgnorePayableAmount { get => 0; }

        /// <summary>
        /// Reading it stores the full amount (before what is left out) in PersistPayableAmount.
        /// </summary>
        public virtual double PayableAmount
        {
            get
            {
                int round = this.IsBaseCurrency() ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits;
                PersistPayableAmount = Math.Round(Amount - Discount + TaxAmount + TollAmount + ApxAmount, round);
                return Math.Round(PersistPayableAmount - IgnorePayableAmount, round);
            }
        }

        public virtual void CalcTotalTaxAmount()
        {
            foreach (var item in Items)
                item.CalcTotalTaxAmount();
        }

        protected void InitNewItem(CAbstractContractItem item)
        {
            item.ParentDoc = this;
            item.RowNo = (Items != null && Items.Any() ? Items.Max(x => x.RowNo) : 0) + 1;
        }

        /// <summary>
        /// The line of the same good and unit.
        /// </summary>
        public CAbstractContractItem GetItem(CAbstractContractItem item)
        {
            return Items.FirstOrDefault(x => x.Good?.ID == item.Good?.ID && x.Unit?.ID == item.Unit?.ID);
        }

        public virtual void CopyTo(CAbstractContract dst, bool xWithItems)
        {
            dst.Customer = Customer;
            dst.SubSb = SubSb;
            dst.Place = Place;
            dst.Center = Center;
            dst.Project = Project;
            dst.CurrentCurrency = CurrentCurrency;
            dst.CurrencyAgreementRate = CurrencyAgreementRate;
            dst.HasTax = HasTax;
            dst.Discount = Discount;
            dst.Comments = Comments;
            if (!xWithItems)
                return;
            foreach (var item in Items.OrderBy(x => x.RowNo))
            {
                var dstItem = dst.NewItem();
                item.CopyTo(dstItem);
                dst.Items.Add(dstItem);
            }
            foreach (var apx in Apxes)
            {
                var dstApx = dst.NewApx();
                dstApx.ApxRef = apx.ApxRef;
                dstApx.Type = apx.Type;
                dstApx.Title = apx.Title;
                dstApx.Amount = apx.Amount;
                dstApx.Percent = apx.Percent;
                dstApx.Account = apx.Account;
                dstApx.IsNegative = apx.IsNegative;
                dst.Apxes.Add(dstApx);
            }
        }

        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            Items?.GetEnumerator()?.Reset();
            Apxes?.GetEnumerator()?.Reset();
        }

        public override void Save(ISession s)
        {
            _ = PayableAmount;
            base.Save(s);
        }
    }
}
