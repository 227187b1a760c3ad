// The base of every purchase document (order, invoice, return invoice, inquiry).
// It holds the vendor and agent, the lines and the add-ons (charges and discounts), the amounts and the access rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NHibernate;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Resource;

namespace Solvorio.Purchase
{
    public abstract class CAbstractPurchaseDoc : CFinDoc, IGoodDocRef
    {
        private bool hasTax;

        #region --- New ---

        public abstract CPurchaseDocItem NewItem();
        protected abstract CAbstractPurchaseDocApx NewApx();

        public static CAbstractPurchaseDoc NewPurchaseDoc(Type type, DBSession dbs, EDocKind? docKind = null, bool setUserDefaults = true)
        {
            var doc = Activator.CreateInstance(type) as CAbstractPurchaseDoc;
            doc?.InitializeNewPurchaseDoc(dbs, docKind, setUserDefaults);
            return doc;
        }

        public static CAbstractPurchaseDoc NewPurchaseDoc(Type type, EDocKind? docKind = null)
        {
            return CalrenorOther.RunWithDBSession(dbs => NewPurchaseDoc(type, dbs, docKind));
        }

        public static CAbstractPurchaseDoc GetPurchaseDocByID(Type type, int xID)
        {
            return (CAbstractPurchaseDoc)CPersistable.GetX(type, xID);
        }

        /// <summary>
        /// Today's date (the current year's start when today is outside it), the next number of the range, the purchase
        /// invoice kind unless one is given, the base currency, the default place and project and, with
        /// setUserDefaults and agents in use, the current person as the agent.
        /// </summary>
        protected virtual void InitializeNewPurchaseDoc(DBSession dbs, EDocKind? docKind = null,
            bool setUserDefaults = false, ECurrency? currentCurrency = null)
        {
            GenericDoc = new CGenericDoc(this);
            DocKind = docKind ?? EDocKind.PurchaseInvoice;
            CurrentCurrency = currentCurrency ?? CurrencyUtility.GetBaseCurrency();
            DocDate = CalrenorDateTime.ShamsiToday();
            var year = CKernelMgr.Instance().CurrentYear;
            if (year != null && !DocDate.Between(year.StartDate, year.EndDate))
                DocDate = year.StartDate;
            DocNo = GetNewDocNo(dbs.Session);
            Place = CKernelMgr.Instance().DefaultPlace;
            Project = CKernelMgr.Instance().DefaultProject;
            Items = new BindingSet<CPurchaseDocItem>();
            Apxes = new BindingSet<CAbstractPurchaseDocApx>();
            if (setUserDefaults && CPurchaseMgr.UsePurchaseAgent)
                PurchaseAgent = CBasePerson.GetCurrent();
        }

        /// <summary>
        /// Row numbers are 1-based and follow the current count.
        /// </summary>
        protected void InitializeNewPurchaseDocItem(CPurchaseDocItem xItem)
        {
            xItem.PurchaseDoc = this;
            xItem.RowNo = (Items?.Count ?? 0) + 1;
        }

        #endregion

        #region --- Persistent Properties ---

        public virtual IPerson Vendor { get; set; }
        public int VendorID
        {
            get => Vendor?.ID ?? 0;
            set => Vendor = value > 0 ? CPersistable.Get<IPerson>(value) : null;
        }
        public string VendorName => Vendor?.Name;
        public CSubSb VendorSubSb => Vendor?.SubSb;

        /// <summary>
        /// A sub-ledger chosen on the document stands for the vendor's own in the postings.
        /// </summary>
        public CSubSb CustomSubSb { get; set; }
        public virtual CSubSb CreditedSubSb => CustomSubSb ?? VendorSubSb;
        public override CSubSb SubSb { get => CreditedSubSb; set => base.SubSb = value; }

        public IPerson PurchaseAgent { get; set; }
        public int PurchaseAgentID
        {
            get => PurchaseAgent?.ID ?? 0;
            set => PurchaseAgent = value > 0 ? CPersistable.Get<IPerson>(value) : null;
        }
        public string PurchaseAgentName => PurchaseAgent?.Name;

        public CPlace Place { get; set; }
        public string PlaceName => Place?.Name ?? "-";
        public string PlaceCodeName => Place?.CodeName ?? "-";
        public CCenter Center { get; set; }
        public string CenterName => Center?.Name ?? "-";
        public string CenterCodeName => Center?.CodeName ?? "-";
        public CProject Project { get; set; }
        public string ProjectName => Project?.Name ?? "-";
        public string ProjectCodeName => Project?.CodeName ?? "-";

        /// <summary>
        /// The vendor's own invoice number and date (the invoice that this document records).
        /// </summary>
        public string SaleInvoiceNo { get; set; }
        public string SaleInvoiceDate { get; set; }

        public string DeliveryAddress { get; set; }
        public bool IsImport { get; set; }
        public virtual string Hint { get; set; }

        public virtual ISet<CPurchaseDocItem> Items { get; set; }
        public ISet<CAbstractPurchaseDocApx> Apxes { get; set; }

        #endregion

        #region --- Amounts ---

        /// <summary>
        /// A document carries tax only under the Persian culture and a kind other than none.
        /// </summary>
        public bool HasTax
        {
            get => AppConfig.Instance().CultureIsFa && DocKind != EDocKind.NONE && hasTax;
            set => hasTax = value;
        }

        public string TaxEffectiveDate => DocDate;

        private double taxAmount;
        private double tollAmount;

        /// <summary>
        /// The lines' tax while the document carries tax. A sum that throws (lines half built) leaves the last value.
        /// </summary>
        public double TaxAmount
        {
            get
            {
                try { taxAmount = HasTax ? Items?.Sum(i => i.TaxAmount) ?? 0 : 0; } catch { }
                return taxAmount;
            }
            set => taxAmount = value;
        }

        public double TollAmount
        {
            get
            {
                try { tollAmount = HasTax ? Items?.Sum(i => i.TollAmount) ?? 0 : 0; } catch { }
                return tollAmount;
            }
            set => tollAmount = value;
        }

        public double TaxAndTollAmount { get => TaxAmount + TollAmount; set { } }

        /// <summary>
        /// Each line's tax and toll at the standard rates of the document's date for the good's rate group, rounded
        /// to the currency's digits.
        /// </summary>
        public void CalcStandardTaxAndTollAmount()
        {
            foreach (var item in Items)
            {
                item.TaxAmount = HasTax ? Math.Round(item.Amount * item.TaxPercent / 100, CKernelMgr.Instance().CurrencyDecimalDigits) : 0;
                item.TollAmount = HasTax ? Math.Round(item.Amount * item.TollPercent / 100, CKernelMgr.Instance().CurrencyDecimalDigits) : 0;
            }
        }

        public virtual double Discount { get; set; }
        public double TotalDiscount { get; set; }
        public double PersistTotalQty { get; set; }
        public double TotalQty => Items.Sum(i => i.Qty);
        public double TotalWeight => Items.Sum(i => i.TotalWeight);
        /// <summary>
        /// A purchase document keeps no weight of its own: its lines' total.
        /// </summary>
        public double PersistTotalWeight => TotalWeight;

        /// <summary>
        /// The lines' value before their discounts.
        /// </summary>
        public double ItemsPureAmount => Items.Sum(i => i.PureAmount);
        public double ItemsDiscountAmount => Items.Sum(i => i.DiscountAmount);

        /// <summary>
        /// The lines' value after their discounts, less the document's discount (what percent add-ons apply to).
        /// </summary>
        public double PureAmount => Items.Sum(i => i.Amount) - Discount;
        public double Amount => PureAmount;
        public double AmountWithTax => Amount + TaxAndTollAmount;

        /// <summary>
        /// The vendor's balance before the document's date (the printed invoice shows it).
        /// </summary>
        public double VendorRemainAmountBefore => Vendor?.GetRemain("{0}.GenericDoc.DocDate<'" + DocDate + "'") ?? 0;
        /// <summary>
        /// The vendor's balance up to the document's date, the document's own day included.
        /// </summary>
        public virtual double VendorRemainAmount => Vendor?.GetRemain("{0}.GenericDoc.DocDate<='" + DocDate + "'") ?? 0;

        /// <summary>
        /// Reading the add-ons' total also stores it in PersistApxAmount.
        /// </summary>
        public double ApxAmount => PersistApxAmount = Apxes?.Sum(a => a.ValueAmount) ?? 0;
        public double PersistApxAmount { get; set; }

        /// <summary>
        /// What the vendor is owed: the lines after all discounts, the tax and toll and the add-ons. Reading it
        /// refreshes the stored totals.
        /// </summary>
        public virtual double PayableAmount
        {
            get
            {
                PersistTotalQty = TotalQty;
                TotalDiscount = ItemsDiscountAmount;
                int round = IsBaseCurrency() ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits;
                return PersistPayableAmount = Math.Round(PureAmount + TaxAndTollAmount + ApxAmount, round);
            }
        }
        public double PersistPayableAmount { get; set; }
        /// <summary>
        /// The part of the payable amount that is not settled with the vendor (none for purchase documents), and
        /// the payable amount with it.
        /// </summary>
        public virtual double IgnorePayableAmount => 0;
        public double MainPayableAmount => PayableAmount + IgnorePayableAmount;
        public virtual double Paid { get; set; }
        public virtual double Remained => PersistPayableAmount - Paid;

        /// <summary>
        /// A purchase (order, invoice) credits the vendor; a return debits it.
        /// </summary>
        public override double DebitAmount => (this is CPurchaseRejectInvoice ? PayableAmount : 0) + SumRcvDocAmount;
        public override double CreditAmount => (this is CPurchaseRejectInvoice ? 0 : PayableAmount) + SumPayDocAmount;

        public bool IsBaseCurrency() => CurrencyUtility.IsBaseCurrency(this);

        /// <summary>
        /// Whether a line needs a unit price to be valid (CPurchaseDocItem.Validate).
        /// </summary>
        public virtual bool UseUnitAmount => true;

        #endregion

        #region --- Items ---

        IGoodDocRefItem IGoodDocRef.NewItem() => NewItem();
        void IGoodDocRef.AddItem(IGoodDocRefItem item) => Items.Add((CPurchaseDocItem)item);
        IEnumerable IGoodDocRef.Items => Items;
        public virtual IList<Type> OtherTypesForCalcRemainRefDocQTY(CGenericDoc refDoc) => null;

        public CPurchaseDocItem FindItem(IGood good, CGoodUnit unit)
        {
            return Items.FirstOrDefault(i => i.Good?.ID == good?.ID && i.Unit?.ID == unit?.ID);
        }

        /// <summary>
        /// Rows after the removed one move up one number.
        /// </summary>
        public virtual void RemoveItem(CPurchaseDocItem xItem)
        {
            int rowNo = xItem.RowNo;
            Items.Remove(xItem);
            foreach (var item in Items)
                if (item.RowNo > rowNo)
                    item.RowNo--;
        }

        public virtual void OnVendorChanged()
        {
        }

        #endregion

        #region --- Apx (charges and discounts) ---

        public CAbstractPurchaseDocApx GetApx(int xApxRefID) => Apxes.FirstOrDefault(a => a.ApxRef?.ID == xApxRefID);

        /// <summary>
        /// One add-on a reference: adding a reference again updates the one there. A variable amount of 0 removes it;
        /// none keeps the reference's amount for a new add-on.
        /// </summary>
        public virtual void AddApx(CPurchaseApxRef xApxRef, double? xVariableAmount = null)
        {
            var apx = GetApx(xApxRef.ID);
            if (xVariableAmount == 0)
            {
                if (apx != null)
                    Apxes.Remove(apx);
                return;
            }
            if (apx == null)
            {
                apx = NewApx();
                apx.PurchaseDoc = this;
                apx.ApxRef = xApxRef;
                apx.Amount = xApxRef.Amount;
                Apxes.Add(apx);
            }
            if (xVariableAmount != null)
                apx.Amount = (double)xVariableAmount;
            apx.Type = xApxRef.Type;
            apx.Title = xApxRef.Title;
            apx.Account = xApxRef.Account;
            apx.Percent = xApxRef.Percent;
            apx.IsNegative = xApxRef.IsNegative;
        }

        public virtual void RemoveApx(CPurchaseApxRef xApxRef)
        {
            var apx = GetApx(xApxRef.ID);
            if (apx != null)
                Apxes.Remove(apx);
        }

        #endregion

        /// <summary>
        /// Which of the document's changes the form asks to carry into the documents made from it.
        /// </summary>
        public bool PropagateAmountChanges { get; set; }
        public bool PropagateCurrencyChanges { get; set; }
        public bool PropagateAgentChanges { get; set; }
        public bool PropagateCustomerChanges { get; set; }
        public bool PropagateGoodChanges { get; set; }
        public bool PropagateCommentsChanges { get; set; }
        public bool PropagateUnitChanges { get; set; }

        /// <summary>
        /// The good's (and batch's, when one is given) line of the last purchase invoice dated up to xDocDate; null
        /// when it was never bought.
        /// </summary>
        public static CPurchaseDocItem GetPreInvoiceItem(string xDocDate, int xGoodID, int xBatchID)
        {
            var cnd = Condition.Merge(Condition.MakeNumeric("i.Good.ID", xGoodID, false), Condition.MakeNumeric("i.Batch.ID", xBatchID),
                Condition.Make("d.GenericDoc.DocDate", null, xDocDate));
            return Get<CPurchaseDocItem>("select i from " + CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType.FullName +
                " d join d.Items i where " + cnd + " order by d.GenericDoc.DocDate desc, d.GenericDoc.DocNo desc, i.ID desc");
        }

        #region --- Titles ---

        public virtual string PluralDocTypeTitle => "{0}ها".Translate(DocTypeTitle);
        public virtual string LatinDocTypeTitle => "PurchaseDoc";
        public override string DocType => LatinDocTypeTitle;
        public override string LogSystem => CPurchaseMgr.SUBSYSTEM;

        #endregion

        #region --- Access Control ---

        public override string GetUserCondition(string alias = "{0}", IUser usr = null) => UserCondition(alias, usr);

        public static string UserCondition(string alias = "{0}", IUser usr = null)
        {
            return Condition.Merge(
                CKernelMgr.Instance().UsePlace ? CKernelMgr.PlaceFactory.GetUserCondition(alias + ".Place", usr, false) : "",
                CKernelMgr.Instance().UseProject ? CKernelMgr.ProjectFactory.GetUserCondition(alias + ".Project", usr, false) : "");
        }

        public override bool CanEdit => base.CanEdit && (IsNew && AccessMgr.Instance().IsPermitted("INSERT_" + LatinDocTypeTitle.ToUpper()) || AccessMgr.Instance().IsPermitted("EDIT_" + LatinDocTypeTitle.ToUpper()));
        public override bool CanDelete => base.CanDelete && AccessMgr.Instance().IsPermitted("DELETE_" + LatinDocTypeTitle.ToUpper());
        public override bool UserAllowInsert() => AccessMgr.Instance().IsPermitted("INSERT_" + LatinDocTypeTitle.ToUpper());
        public override bool UserAllowConfirm() => IsSystemObj || AccessMgr.Instance().IsPermitted("CONFIRM_" + LatinDocTypeTitle.ToUpper());

        #endregion

        #region --- Lists ---

        /// <summary>
        /// The documents of a type that meet the condition ({0} the document), newest first; with detail one row a line.
        /// Each gives the count of the documents made from it that its list shows (an inquiry's orders and invoices, an
        /// order's invoices, an invoice's returns; idle ones left out) and, as what is owed, an invoice's CreditPayable
        /// and any other document's payable amount, as the sale lists do.
        /// </summary>
        public static async Task<IList<PurchaseDocProxy>> GetPurchaseDocProxiesAsync(Type type, string xCnd, bool detail = false)
        {
            string derived(string docType, string alias) =>
                $", cast((select count(d.ID) from {docType} d where d.GenericDoc.RefDoc = g and isnull(d.IsIdle, 0) = 0) as int) as {alias}";
            var derivedCounts = typeof(CPurchaseInquiry).IsAssignableFrom(type) ? derived("CPurchaseOrder", "DerivedPurchaseOrderCount") + derived("CPurchaseInvoice", "DerivedPurchaseInvoiceCount")
                : typeof(CPurchaseOrder).IsAssignableFrom(type) ? derived("CPurchaseInvoice", "DerivedPurchaseInvoiceCount")
                : typeof(CPurchaseInvoice).IsAssignableFrom(type) ? derived("CPurchaseRejectInvoice", "DerivedRejectInvoiceCount") : "";
            var creditPayable = typeof(CPurchaseInvoice).IsAssignableFrom(type) ? "CreditPayable" : "PersistPayableAmount";
            return await CPersistable.GetListAsync<PurchaseDocProxy>(type, new QueryParam
            {
                Select = @"{0}.ID as ID, g.DocNo as DocNo, g.DocDate as DocDate, g.DocStatus as DocStatus, g.DocKind as DocKind,
                           g.Comments as Comments, refDoc.DocNo as RefDocNo, refDoc.DocDate as RefDocDate,
                           {0}.SaleInvoiceNo as SaleInvoiceNo, {0}.SaleInvoiceDate as SaleInvoiceDate,
                           v.Name as VendorName, ag.Name as PurchaseAgentName, {0}.TaxAndTollAmount as TaxAndTollAmount,
                           {0}.PersistPayableAmount as PurchaseDocAmount, {0}.Paid as Paid, {0}.PersistTotalQty as TotalQty,
                           (select sum(w.Weight * w.Qty) from CPurchaseDocItem w where w.PurchaseDoc = {0}) as TotalWeight,
                           v.City as VendorCity, v.Address as VendorAddress, vsb.Code as VendorSubSbCode, place.Code as PlaceCode,
                           center.Code as CenterCode, project.Code as ProjectCode, {0}.IsIdle as IsIdle, g.CurrentCurrency as CurrentCurrency,
                           {0}.PersistPayableAmount - {0}.TaxAndTollAmount - {0}.PersistApxAmount as Amount,
                           {0}.AttachmentCount as AttachmentCount, {0}." + creditPayable + " as CreditPayable" + derivedCounts +
                    (detail ? @", str(i.RowNo) as ItemRowNo, good.Name as ItemGoodName, i.Weight * i.Qty as ItemWeight, i.InputQty as ItemInputQty,
                           i.PackCount as ItemPackCount, packing.Qty as ItemPackingQty, i.UnitAmount as ItemUnitAmount,
                           i.DiscountAmount as ItemDiscountAmount, unit.Name as ItemUnitName, packing.Name as ItemPackingName, i.Dsc as ItemDsc" : ""),
                Join = "join {0}.GenericDoc g left join g.RefDoc refDoc left join {0}.Vendor v left join {0}.PurchaseAgent ag left join {0}.Place place left join {0}.Project project left join v.SubSb vsb left join {0}.Center center" +
                    (detail ? " join {0}.Items i left join i.Good good left join i.Unit unit left join i.Packing packing" : ""),
                Condition = xCnd + " Order By g.DocDate Desc, g.DocNo Desc" + (detail ? ", i.RowNo" : ""),
                ResultTransformer = NHibernate.Transform.Transformers.AliasToBean<PurchaseDocProxy>()
            }, true);
        }

        #endregion

        #region --- Save, Validate, Delete ---

        public override void OnGetX(ISession s)
        {
            base.OnGetX(s);
            foreach (var item in Items)
                ((IPersistable)item.Good)?.OnGetX(s);
            Apxes?.GetEnumerator().Reset();
        }

        public override void ValidationExtra(ISession s)
        {
            if (Vendor == null)
                AddValidationException(new ValidationException("فروشنده وارد نشده است".Translate()));
            if (CPurchaseMgr.UsePurchaseAgent && PurchaseAgent == null)
                AddValidationException(new ValidationException("كارپرداز انتخاب نشده است".Translate()));
            if (Items == null || Items.Count == 0)
                AddValidationException(new ValidationException("اقلام وارد نشده است".Translate()));
            var dbs = new DBSession(s);
            foreach (var item in Items ?? new HashSet<CPurchaseDocItem>())
            {
                try
                {
                    item.Validate(dbs);
                }
                catch (Exception ex)
                {
                    AddValidationException(new ValidationException(ex.Message, ex));
                }
            }
        }

        /// <summary>
        /// The totals are refreshed first, then the document is validated (both forms of Validate), its ledger lines
        /// are made and it is saved.
        /// </summary>
        public override void Save(ISession s)
        {
            lock (GetLockForSave(this))
            {
                var payable = PayableAmount;
                Validate(new DBSession(s));
                GenerateGenLdItems(s);
                base.Save(s);
            }
        }

        public override int Delete(DBSession xdbs)
        {
            if (DocStatus >= EDocStatus.Confirm)
                throw new Exception(DocTypeTitle + " در وضعيت پيش نويس نيست");
            return base.Delete(xdbs);
        }

        public ViewModel ToBriefViewModel(bool xRemainedReverse = false) => CPurchaseDocBrief.ToBriefViewModel(this, xRemainedReverse);

        #endregion
    }
}
