/*
 * Sale invoice base that adds point-of-sale integration, data-binding notifications and tax-report
 * upkeep on top of the shared sale document. UI-facing setters raise PropertyChanged, and setting
 * the customer or saving re-raises every derived customer property through updateBindings. A
 * private binding set mirrors Items as IMarketSaleDocItem, and the AddItem and RemoveItem
 * overloads keep the two in step. Save retries document numbering until the base save succeeds.
 * ValidateMarketSaleDoc compares the in-memory invoice with its stored copy. SetTTMSItems rebuilds
 * a single sale or export report entry from the current totals.
 */
using System;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Treasury;
using NHibernate.Criterion;
using Solvorio.Kernel;
using Solvorio.Person;
using NHibernate;
using System.Linq;
using Solvorio.Good;
using Solvorio.AccessControl;
using Solvorio.Inventory;
using Solvorio.Market;
using Solvorio.Resource;

namespace Solvorio.Sale
{
    /// <summary>
    /// Serves both the ordinary sale pipeline inherited from CSaleDocBase and the market plugin
    /// through IMarketSaleDoc; several interface members are implemented explicitly so they can
    /// return base values or the binding mirror.
    /// </summary>
    public class CInvoiceBase : CSaleDocBase,
        System.ComponentModel.INotifyPropertyChanged,
        IMarketSaleDoc
    {
        /// <summary>
        /// Tax identifier checked by CanIdle; only a non-empty value matching the tax-ID pattern
        /// can trigger the customization lookup there.
        /// </summary>
        public string Taxid { get; set; }

        /// <summary>
        /// Always reads as null here and discards assignments; being virtual, derived invoice types
        /// may store a real value.
        /// </summary>
        public virtual string ContractTaxId
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Copied into the report entry's IsReported flag by SetTTMSItems.
        /// </summary>
        public bool InSeasonRpt
        {
            get;
            set;
        }

        /// <summary>
        /// When set, SetTTMSItems marks the report entry as a summed total; a missing customer has
        /// the same effect.
        /// </summary>
        public bool IsSumTotal
        {
            get;
            set;
        }

        public ESarfaslType SarfaslType
        { get; set; }

        public EVajhType VajhType
        { get; set; }

        /// <summary>
        /// Cache behind TTMSExport, so the lookup or creation happens once per instance.
        /// </summary>
        private CTTMSExport ttmsExport
        {
            get;
            set;
        }

        /// <summary>
        /// Looks for an entry in TTMSItems whose chapter type is CExport; if none is found or
        /// TTMSItems is null, a new entry with Direct sale type is created and cached but not added
        /// to TTMSItems. SetTTMSItems copies its export fields into the list entry.
        /// </summary>
        public CTTMSExport TTMSExport
        {
            get
            {
                if (ttmsExport == null)
                    ttmsExport = (CTTMSExport)TTMSItems?.FirstOrDefault(c => c.TTMSChapterType == ETTMSChapter.CExport);
                return ttmsExport ?? (ttmsExport = new CTTMSExport() { ExportSaleType = ECTTMSExportSaleType.Direct });
            }
        }

        /// <summary>
        /// The sarfasl and vajh types and, in WPF mode, IgnoreCurrentYearValidation are set before
        /// the base initializer runs; ClientID and Cashier are set only in WPF mode and after it,
        /// so the market client and current person are the final values.
        /// </summary>
        protected override void InitializeNewSaleDoc(ISession s, EDocKind? docKind = null, ECurrency? currentCurrency = null, ETaxGovDocInp? xTaxGovInp = null)
        {
            SarfaslType = CSaleMgr.SaleDocDefaultSarfaslType;
            // semidefault setting is too important for this document 
            VajhType = EVajhType.Credit;
            //مگر نه اینکه آغاز کار همیشه باید فروش باشه
            if (CMarketMgr.UseWpfForm)
            {
                IgnoreCurrentYearValidation = true;
            }
            base.InitializeNewSaleDoc(s, docKind, currentCurrency, xTaxGovInp);
            if (!CMarketMgr.UseWpfForm)
            {
                return;
            }
            ClientID = CMarketMgr.Instance().ClientID;
            Cashier = CBasePerson.GetCurrent();
        }

        /// <summary>
        /// In WPF mode appends a translated label and the record ID, so base text "Invoice 12" with
        /// ID 345 gains the label and "345"; otherwise the base text is returned unchanged.
        /// </summary>
        public override string DocDescription
        {
            get
            {
                return base.DocDescription +
                    (!CMarketMgr.UseWpfForm ? "" : " باركد ".Translate() + ID);
            }
        }

        /// <summary>
        /// Payable minus paid: 1000 payable with 600 paid gives 400, and overpayment gives a
        /// negative value.
        /// </summary>
        public override double Remained
        {
            get
            {
                return PayableAmount - Paid;
            }
        }

        /// <summary>
        /// The setter notifies bindings; Save assigns fresh numbers through it, so a renumbered
        /// invoice updates on screen.
        /// </summary>
        public override int DocNo
        {
            get
            {
                return base.DocNo;
            }

            set
            {
                base.DocNo = value;
                OnPropertyChanged("DocNo");
            }
        }

        /// <summary>
        /// Held only in this object's own field, not passed to the base document.
        /// </summary>
        public virtual string PagerNo
        {
            get
            {
                return pagerNo;
            }

            set
            {
                pagerNo = value;
                OnPropertyChanged("PagerNo");
            }
        }

        private string pagerNo = null;

        public override ESaleOrderType OrderType
        {
            get
            {
                return base.OrderType;
            }

            set
            {
                base.OrderType = value;
                OnPropertyChanged("OrderType");
            }
        }

        public override string ReleaseDate
        {
            get
            {
                return base.ReleaseDate;
            }

            set
            {
                base.ReleaseDate = value;
                OnPropertyChanged("ReleaseDate");
            }
        }

        public IPerson DeliveryAgent
        {
            get
            {
                return deliveryAgent;
            }
            set
            {
                deliveryAgent = value;
                OnPropertyChanged("DeliveryAgent");
            }
        }

        /// <summary>
        /// Reads 0 when no agent is set. The setter loads the person by ID and assigns it through
        /// DeliveryAgent, so both DeliveryAgent and DeliveryAgentID notifications fire.
        /// </summary>
        public int DeliveryAgentID
        {
            get
            {
                return DeliveryAgent?.ID ?? 0;
            }

            set
            {
                DeliveryAgent = CPersistable.Get<IPerson>(value);
                OnPropertyChanged("DeliveryAgentID");
            }
        }

        private IPerson deliveryAgent;

        public override string Hint
        {
            get
            {
                return base.Hint;
            }
            set
            {
                base.Hint = value;
                OnPropertyChanged("Hint");
            }
        }

        /// <summary>
        /// Returns empty with no subject item and the stored text for a saved one; a new item keeps
        /// non-empty text, otherwise a translated default built from DocDescription is shown. The
        /// setter writes straight to SbjItem, so it needs SbjItem to exist.
        /// </summary>
        public override string SbjComments
        {
            get
            {
                if (SbjItem == null)
                    return "";
                if (!SbjItem.IsNew)
                    return SbjItem.Comments;
                if (!SbjItem.Comments.Empty())
                    return SbjItem.Comments;
                return "بابت {0}".Translate(DocDescription);
            }
            set
            {
                SbjItem.Comments = value;
            }
        }

        //برای جلوگیری از تکرار چند باره سطر ، در فراخونی نیازی به صدازدن این فانکشن به صورت جداگانه نیست به علاوه اینکه از ابتدای باز کردن فرم پلاگین فروشگاهی هم می داریم
        public override IPerson Customer
        {
            get
            {
                return base.Customer;
            }
            // Every Market* property is computed from Customer, so updateBindings re-raises them
            // all after the base assignment.
            set
            {
                base.Customer = value;
                updateBindings();
            }
        }

        #region Plug-In integration
        /// <summary>
        /// Null while the customer is the store's default customer, so the Market* properties below
        /// treat that customer as having no editable details.
        /// </summary>
        public IPerson MarketCustomer
        {
            get
            {
                return HasDefaultCustomer ? null : Customer;
            }
        }

        /// <summary>
        /// A missing customer counts as ID 0 in the comparison with the configured market customer
        /// ID.
        /// </summary>
        public bool HasDefaultCustomer
        {
            get
            {
                return (Customer?.ID ?? 0) == CMarketMgr.Instance().MarketCustomerID;
            }
        }

        public bool HasMarketCustomer
        {
            get
            {
                return !HasDefaultCustomer;
            }
        }

        /// <summary>
        /// Write-only: 0 maps to the default market customer, so 0 sets CustomerID to
        /// MarketCustomerID while 57 sets it to 57.
        /// </summary>
        public int MarketCustomerID
        {
            set
            {
                CustomerID = value == 0 ? CMarketMgr.Instance().MarketCustomerID : value;
            }
        }

        public string MarketCustomerName
        {
            get
            {
                return MarketCustomer?.Name;
            }

            // With no market customer, a new customer is built before naming: the customer
            // factory's node type loads the market customer node, a new leaf is created under it,
            // a business object is made from the leaf, SubSb is copied from the default market
            // customer (null if that one is not found) and the leaf is linked back. Customer must
            // be assigned first because SubSb and Name are written through it.
            set
            {
                //ما داریم شخص بازار ایجاد می کنیم باید کنترل کنیم در مورد فروشدگاهی که فروشدگاهی نباشه
                if (MarketCustomer == null)
                {
                    var nodeFac = CPersonMgr.GetFactory<ICustomer>().NodeType;
                    var node = CPersistable.Get(nodeFac, CMarketMgr.MarketCustomerNodeID);
                    IPersonLeaf personLeaf = CPersonMgr.GetFactory<ICustomer>().NewLeaf(node);
                    Customer = CPersonMgr.GetFactory<ICustomer>().NewBiz(personLeaf);
                    Customer.SubSb = CPersonMgr.GetFactory<ICustomer>().GetBiz( CMarketMgr.Instance().MarketCustomerID)?.SubSb;
                    personLeaf.BizRef = Customer;
                }
                MarketCustomer.Name = value;
            }
        }

        public string MarketCustomerNo
        {
            get
            {
                return MarketCustomer?.SubscriptionNo ?? "";
            }

            // Ignored when there is no market customer, as is the mobile setter below.
            set
            {
                if (MarketCustomer != null)
                    MarketCustomer.SubscriptionNo = value;
            }
        }

        public string MarketCustomerMobile
        {
            get
            {
                return MarketCustomer?.Mobile;
            }

            set
            {
                if (MarketCustomer != null)
                    MarketCustomer.Mobile = value;
            }
        }

        /// <summary>
        /// Shows the customer's titled address until a delivery address is entered; the setter
        /// writes only DeliveryAddress, never the customer record.
        /// </summary>
        public string MarketCustomerAddress
        {
            get
            {
                //برای نمایش اولیه مفید هستند
                return DeliveryAddress.Empty() ? MarketCustomer?.AddressWithTitle : DeliveryAddress;
            }

            set
            {
                DeliveryAddress = value;
            }
        }

        public bool MarketCustomerIsNew
        {
            get
            {
                return MarketCustomer?.IsNew ?? false;
            }
        }

        public bool MarketCustomerIsNotNew
        {
            get
            {
                return !MarketCustomerIsNew;
            }
        }

        /// <summary>
        /// Default customer gives false, a new customer gives false, and a saved non-default
        /// customer gives true.
        /// </summary>
        public bool MarketCustomerIsReadOnly
        {
            get
            {
                //مشتری نقدی نباشه و مشتری جدید هم نباشه سرفصل می کوبیم قرار نیست تغییر کنه
                return !HasDefaultCustomer && MarketCustomerIsNotNew;
            }
        }

        /// <summary>
        /// Sums receipt lines paid with the market cash method; a null GenericDoc or DocItems gives
        /// 0. Receipts of 300 cash and 200 card give 300 here and 200 in CardAmount.
        /// </summary>
        public virtual double CashAmount
        {
            get
            {
                return GenericDoc?.DocItems?.Sum(
                    i => i.IsRcv && i.MethodID == CMarketMgr.MarketRcvCashMethodID ?
                    i.Amount : 0) ?? 0;
            }
        }

        public virtual double CardAmount
        {
            get
            {
                return GenericDoc?.DocItems?.Sum(
                    i => i.IsRcv && i.MethodID == CMarketMgr.MarketRcvCardMethodID ?
                    i.Amount : 0) ?? 0;
            }
        }

        /// <summary>
        /// Counts payment lines rather than receipts, using the market's cash pay method.
        /// </summary>
        public virtual double RefundAmount
        {
            get
            {
                return GenericDoc?.DocItems?.Sum(
                    i => i.IsPay && i.MethodID == CMarketMgr.MarketPayCashMethodID ?
                    i.Amount : 0) ?? 0;
            }
        }

        public override double Discount
        {
            get
            {
                return base.Discount;
            }

            set
            {
                base.Discount = value;
                OnPropertyChanged("Discount");
            }
        }

        /// <summary>
        /// Adds raw quantities whatever their units, so 2 and 3.5 give 5.5.
        /// </summary>
        public double SumQty
        {
            get
            {
                return Items.Sum(i => i.Qty);
            }
        }

        /// <summary>
        /// In WPF mode the binding mirror is rebuilt from the new set so it matches the assigned
        /// items.
        /// </summary>
        public override ISet<CSaleDocItem> Items
        {
            get
            {
                return base.Items;
            }

            set
            {
                base.Items = value;
                if (CMarketMgr.UseWpfForm)
                {
                    items = new BindingSet<IMarketSaleDocItem>(Items.Cast<IMarketSaleDocItem>().ToArray());
                }
                OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// Mirror of Items for the market interface; it stays null until first read or a WPF-mode
        /// Items assignment, and the null-conditional calls in AddItem and RemoveItem skip it until
        /// then.
        /// </summary>
        private ISet<IMarketSaleDocItem> items;

        ISet<IMarketSaleDocItem> IMarketSaleDoc.Items
        {
            get
            {
                // Built lazily; Cast throws InvalidCastException if any item does not implement
                // IMarketSaleDocItem.
                return items ?? (items = new BindingSet<IMarketSaleDocItem>(Items.Cast<IMarketSaleDocItem>().ToArray()));
            }
        }

        ISet<CRcvPayDoc> IMarketSaleDoc.DocItems
        {
            get
            {
                // Exposes the receipt and payment lines of GenericDoc directly rather than a copy.
                return GenericDoc.DocItems;
            }
        }

        public bool UseApx
        {
            get
            {
                return true;
            }
        }
        #endregion

        /// <summary>
        /// New documents, reject invoices and users holding the edit permission, for example
        /// "EDIT_INVOICE" for title "Invoice", pass unchecked. Otherwise the stored copy is
        /// reloaded in a separate session, and for each of its goods a missing good, a smaller
        /// total quantity or a smaller payable amount throws. Stored 3 units of a good against 2
        /// now throws the smaller-quantity message. Goods added only in memory are not compared,
        /// and the session is closed in finally.
        /// </summary>
        public void ValidateMarketSaleDoc()
        {
            if (this.IsNew || this is CRejectInvoice)
                return;
            if (AccessMgr.Instance().IsPermitted("EDIT_" + LatinDocTypeTitle.ToUpper()))
                return;
            DBSession dbs = new DBSession(false, true);
            try
            {
                var insideInv = CPersistable.Get<CInvoiceBase>(dbs, ID);
                // Grouping by good ID and taking the first item's Good yields one Good per
                // distinct ID.
                foreach (var good in insideInv.Items.GroupBy(g => g.Good.ID).Select(s => s.FirstOrDefault().Good).ToList())
                {
                    double innerqty = insideInv.Items.Where(w => w.GoodID == good.ID).Sum(s => s.Qty) + 0;
                    double outerqty = Items.Where(w => w.GoodID == good.ID).Sum(s => s.Qty) + 0;
                    // A zero sum means the good no longer appears in the current items.
                    if (outerqty == 0)
                        throw new Exception(ResourceMgr.Instance().GetString(" {1} : \"{0}\" از فاكتور حذف شده!",
                            good.CodeName, good.IsService ? "خدمت" : "كالا"));
                    if (outerqty < innerqty)
                        throw new Exception(ResourceMgr.Instance().GetString("مقدار {1} : \"{0}\" از مقدار چاپ شده كمتر است!",
                            good.CodeName, good.IsService ? "خدمت" : "كالا"));
                    // Sits inside the loop, so it runs only when the stored copy has at least one
                    // item.
                    if (PayableAmount < insideInv.PayableAmount)
                        throw new Exception(ResourceMgr.Instance().GetString("مبلغ فاكتور از مبلغ چاپ شده كمتر است"));
                }
            }
            finally
            {
                dbs.Close();
            }
        }

        public bool AllowEdit
        {
            get
            {
                return AccessMgr.Instance().IsPermitted("EDIT_" + LatinDocTypeTitle.ToUpper());
            }
        }

        public bool AllowAddItem
        {
            get
            {
                return AccessMgr.Instance().IsPermitted("ADDITEM_" + LatinDocTypeTitle.ToUpper());
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Any exception thrown by a handler is swallowed, so notifying never aborts the setter
        /// that raised it.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            try
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
                }
            }
            catch (Exception)
            {
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised after a customer change and after Save, covering properties whose values are
        /// derived rather than set directly.
        /// </summary>
        private void updateBindings()
        {
            OnPropertyChanged("DocNo");
            OnPropertyChanged("HasDefaultCustomer");
            OnPropertyChanged("HasMarketCustomer");
            OnPropertyChanged("MarketCustomerName");
            OnPropertyChanged("MarketCustomerMobile");
            OnPropertyChanged("MarketCustomerNo");
            OnPropertyChanged("MarketCustomerAddress");
            OnPropertyChanged("MarketCustomerIsNew");
            OnPropertyChanged("MarketCustomerIsNotNew");
            OnPropertyChanged("MarketCustomerIsReadOnly");
            OnPropertyChanged("Hint");
        }

        #endregion

        IMarketSaleDocApx IMarketSaleDoc.GetApx(int apxRefID)
        {
            return GetApx(apxRefID);
        }

        /// <summary>
        /// An unknown ID returns without adding anything.
        /// </summary>
        public void AddApx(int apxRefID, double amount)
        {
            CApxRef apx = CPersistable.Get<CApxRef>(apxRefID);
            if (apx == null)
                return;
            base.AddApx(apx, amount);
        }

        IMarketSaleDocItem IMarketSaleDoc.NewItem()
        {
            return NewItem();
        }

        /// <summary>
        /// Builds an item with quantity 1 and the good's unit, then prices it from SalePrice, which
        /// must be set. For goods with an expiry date the barcode is matched against the batch ID
        /// as text, so "42" picks batch 42; other goods match the batch barcode, and no match
        /// leaves the batch null. The discount type is set only when the price list returns one,
        /// and a zero unit price throws.
        /// </summary>
        public IMarketSaleDocItem NewItem(int goodID, String Barcode)
        {
            CSaleDocItem item = NewItem();
            item.GoodID = goodID;
            item.Unit = item.Good.Unit;
            item.InputQtyForBinding = 1;
            if (SalePrice == null)
                throw new Exception("ليست قيمت فاکتور تعيين نشده است");
            item.Batch = item.Good.Batches.Where(i => i.Good.HasExpireDate ? Convert.ToString(i.ID) == Barcode : i.Barcode == Barcode).FirstOrDefault();
            item.UnitAmount = SalePrice.GetUnitPrice(item.Good, item.DocDate, item.Batch);
            EDiscountType? discType = SalePrice.GetGoodDiscountType(item.Good, item.DocDate, item.Batch);
            if (discType.HasValue) item.DiscountType = discType.Value;
            item.ItemDiscount = SalePrice.GetGoodDiscountAmoutn(item.Good, item.DocDate, item.Batch);
            if (item.UnitAmount == 0)
                throw new Exception("قيمت واحد كالا در ليست قيمت وجود ندارد");

            return item;
        }

        /// <summary>
        /// Items that do not implement IMarketSaleDocItem reach only the base set.
        /// </summary>
        public override void AddItem(CSaleDocItem item)
        {
            base.AddItem(item);
            IMarketSaleDocItem mItem = item as IMarketSaleDocItem;
            if (mItem != null)
                items?.Add(mItem);
        }

        public override void RemoveItem(CSaleDocItem item)
        {
            base.RemoveItem(item);
            IMarketSaleDocItem mItem = item as IMarketSaleDocItem;
            if (mItem != null)
                items?.Remove(mItem);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the item is not a CSaleDocItem.
        /// </summary>
        public void AddItem(IMarketSaleDocItem item)
        {
            base.AddItem((CSaleDocItem)item);
            items?.Add(item);
        }

        public void RemoveItem(IMarketSaleDocItem item)
        {
            base.RemoveItem((CSaleDocItem)item);
            items?.Remove(item);
        }

        /// <summary>
        /// A zero number, or one that ExistDocNo reports as taken, is replaced before saving. If
        /// the base save throws DocNoExistException, the loop runs again and rechecks the number;
        /// any other exception leaves the loop. A new invoice gets, say, 101; if that number is
        /// taken meanwhile, the next pass fetches another. updateBindings then pushes the final
        /// number to the UI.
        /// </summary>
        public override void Save(DBSession dbs)
        {
            bool done = false;
            string s = "";
            while (!done)
            {
                try
                {
                    if (DocNo == 0 || ExistDocNo(dbs, ref s))
                        DocNo = GetNewDocNo(dbs);
                    base.Save(dbs);
                    done = true;
                }
                catch (DocNoExistException) { }

            }
            updateBindings();
        }

        /// <summary>
        /// Idle or new documents cannot be idled. The base answer stands unless it is false, the
        /// status is not beyond Deleted, tax reporting is on and Taxid matches the tax-ID pattern;
        /// then the "TaxGov.ExistIdle" customization decides when it returns a bool.
        /// </summary>
        public override bool CanIdle
        {
            get
            {
                if (IsIdle || IsNew)
                    return false;
                bool baseCanIdle = base.CanIdle;
                if (baseCanIdle ||
                   DocStatus > EDocStatus.Deleted ||
                   !AppConfig.Instance(false).UseTaxGov ||
                   Taxid.Empty() ||
                   !CalrenorOther._regexpTaxGovTaxID.IsMatch(Taxid))
                    return baseCanIdle;
                object result = CKernelMgr.HandleBizCustomization.Handle(this, "TaxGov.ExistIdle");
                if (result is bool boolResult)
                    return boolResult;
                return baseCanIdle;
            }
            set
            {
                base.CanIdle = value;
            }
        }

        /// <summary>
        /// Keeps exactly one report item at index 0, a sale or an export entry, and refills it from
        /// the document. Idle documents, non-sale kinds, documents without items, or a disabled
        /// tax book leave the list empty.
        /// </summary>
        public virtual void SetTTMSItems()
        {
            // The list is cleared so no stale report entry remains for documents that do not
            // qualify.
            if (IsIdle || DocKind != EDocKind.Sale || !AppConfig.Instance(false).UseTaxBook || Items.Count == 0)
            {
                TTMSItems.Clear();
                return;
            }
            // Groups items by report good type, takes the group with the largest pure-amount
            // total, then its largest item. Types A (100, 50) and B (120) pick A, since 150 beats
            // 120, and then the 100 item's good. Items is non-empty here, so both lookups find a
            // value.
            var firstGood = Items.
                GroupBy(i => i.Good.TTMSGoodType).OrderByDescending(g => g.Sum(i => i.PureAmount)).
                FirstOrDefault().OrderByDescending(i => i.PureAmount).FirstOrDefault().Good;
            // Tax and toll count as paid when any amount exists, and as included also when the
            // dominant good is taxable.
            bool PayTaxToll = TaxAndTollAmount > 0;
            bool IncludeTaxToll = PayTaxToll || firstGood.HasTax;
            if (!IsExport)
            {
                // An entry is reused only if its exact type is CTTMSSale; anything else is
                // replaced, so the list ends with one entry at index 0.
                if (!(TTMSItems.Count > 0 && TTMSItems.ElementAt(0).GetType() == typeof(CTTMSSale)))
                {
                    TTMSItems.Clear();
                    TTMSItems.Add(new CTTMSSale());
                }
                CTTMSSale ttms = TTMSItems.ElementAt(0) as CTTMSSale;
                double amount = Items.Sum(item => item.PureAmount);
                ttms.IsSystemObj = true;
                ttms.GenericDoc = GenericDoc;
                ttms.Person = Customer;
                ttms.Amount = amount;
                ttms.AmountOfDiscount = ItemsDiscountAmount;
                ttms.PayTaxToll = PayTaxToll;
                ttms.IncludeTaxToll = IncludeTaxToll;
                ttms.Tax = TaxAmount;
                ttms.Toll = TollAmount;
                ttms.OtherToll = 0;
                ttms.IsViaAgent = false;
                // A missing customer forces a summed-total entry.
                ttms.IsSumTotal = IsSumTotal || Customer == null;
                ttms.BillNo = DocNo.ToString();
                ttms.BillDate = DocDate;
                ttms.IsReported = InSeasonRpt;
                ttms.IsReturned = this is CRejectInvoice;
                ttms.Comment = Comments;
                ttms.TTMSGoodTitle = firstGood.Name;
                ttms.TTMSGoodCode = firstGood.Code.ToString();
                ttms.GoodType = firstGood.TTMSGoodType;
            }
            else
            {
                // Mirrors the sale branch for export documents and then copies licence, customs,
                // LC and delivery fields from TTMSExport, the cached export entry, into the list
                // entry.
                if (!(TTMSItems.Count > 0 && TTMSItems.ElementAt(0).GetType() == typeof(CTTMSExport)))
                {
                    TTMSItems.Clear();
                    TTMSItems.Add(new CTTMSExport());
                }
                CTTMSExport ttms = TTMSItems.ElementAt(0) as CTTMSExport;
                ttms.IsSystemObj = true;
                ttms.GenericDoc = GenericDoc;
                ttms.Person = Customer;
                ttms.Amount = Items.Sum(item => item.PureAmount);
                ttms.AmountOfDiscount = ItemsDiscountAmount;
                ttms.PayTaxToll = PayTaxToll;
                ttms.IncludeTaxToll = IncludeTaxToll;
                ttms.Tax = TaxAmount;
                ttms.Toll = TollAmount;
                ttms.OtherToll = 0;
                ttms.BillNo = DocNo.ToString();
                ttms.BillDate = DocDate;
                ttms.IsReported = InSeasonRpt;
                ttms.IsReturned = this is CRejectInvoice;
                ttms.Comment = Comments;
                ttms.TTMSGoodTitle = firstGood.Name;
                ttms.TTMSGoodCode = firstGood.Code.ToString();
                ttms.GoodType = firstGood.TTMSGoodType;
                ttms.AmountAccordingLicence = TTMSExport.AmountAccordingLicence;
                ttms.CountryCode = TTMSExport.CountryCode;
                ttms.City = TTMSExport.City;
                ttms.CuretageDate = TTMSExport.CuretageDate;
                ttms.CuretageNO = TTMSExport.CuretageNO;
                ttms.DeliverAddress = TTMSExport.DeliverAddress;
                ttms.EvaluationCustomsCode = TTMSExport.EvaluationCustomsCode;
                ttms.ExportSaleType = TTMSExport.ExportSaleType;
                ttms.InputOutputCustomsCode = TTMSExport.InputOutputCustomsCode;
                ttms.LCDate = TTMSExport.LCDate;
                ttms.LCNO = TTMSExport.LCNO;
                ttms.State = TTMSExport.State;
            }

        }

        /// <summary>
        /// Both explicit members pass the base sums through unchanged to the market interface.
        /// </summary>
        double IMarketSaleDoc.SumRcvDocAmount
        {
            get
            {
                return base.SumRcvDocAmount;
            }
        }

        double IMarketSaleDoc.SumPayDocAmount
        {
            get
            {
                return base.SumPayDocAmount;
            }
        }
    }
}
