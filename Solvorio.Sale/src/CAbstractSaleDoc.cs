/*
 * Defines the shared base for sale documents: it holds items and appendix charges or discounts,
 * and it derives every amount from them: a per-row share of the document discount, tax and toll,
 * the appendix total and the rounded payable figure. New documents come from NewSaleDoc, which
 * builds the concrete type and runs InitializeNewSaleDoc to set kind, currency, tax input, agent,
 * date, number, price list and empty item sets. Save reads PayableAmount to refresh the persisted
 * totals, then validates, generates ledger items and persists. After saving it can push edits on
 * to derived invoices, cargo items and linked receipts. Credit checks go through
 * DebitedCreditRemain, and a static routine turns bank debit transactions into saved sale
 * documents by picking goods whose prices cover each amount.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using NHibernate;
using Solvorio.Good;
using Solvorio.Person;
using Solvorio.Market;
using Solvorio.Inventory;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Resource;
using Solvorio.AccessControl;
using System.ComponentModel;
using Solvorio.Messenger;
using System.Data;
using Solvorio.Report;
using Solvorio.Treasury;

namespace Solvorio.Sale
{
	/// <summary>
	/// Concrete subclasses supply NewItem and NewApx, and may override the virtual amount, title
	/// and initialization members; most calculated properties read Items, so Items must be set
	/// before they are used.
	/// </summary>
	public abstract class CAbstractSaleDoc : CFinDoc, IGoodDocRef, ISubjectDoc
	{
		/// <summary>
		/// Stored tax flag; the HasTax getter returns it only when culture, document kind, tax
		/// input and owner work type all allow tax.
		/// </summary>
		private bool hasTax = false;
		/// <summary>
		/// Position of the first item whose Validate threw in the last ValidationExtra run, or -1
		/// when every item passed; it is reset at the start of each run.
		/// </summary>
		public int ErrorItemIndex { get; private set; } = -1;
		/// <summary>
		/// Last tax total computed by TaxAmount; it is returned as-is if summing the items throws.
		/// </summary>
		private double _TaxAmount;
		/// <summary>
		/// Last toll total computed by TollAmount, kept for the same fallback as _TaxAmount.
		/// </summary>
		private double _TollAmount;
		/// <summary>
		/// Last value computed by TotalDiscount, returned when ItemsDiscountAmount throws.
		/// </summary>
		private double totalDiscount;
		/// <summary>
		/// Raw tax input; TaxInp maps it to ExportGoods when IsExport is set, and maps a stored
		/// ExportGoods back to NormalTax when it is not.
		/// </summary>
		private ETaxGovDocInp _taxInp = ETaxGovDocInp.NormalTax;
		/// <summary>
		/// Item snapshot that PropagateChangesToDrivedDocs reads to match derived items by good,
		/// unit and unit amount, and to find the current item through the old item's ID.
		/// </summary>
		public List<CSaleDocItem> OldItems = new List<CSaleDocItem>();

		#region --- NewItem ---

		/// <summary>
		/// Factory for a blank item of the concrete item type; it is used by the IGoodDocRef bridge
		/// and by the bank transaction import.
		/// </summary>
		public abstract CSaleDocItem NewItem();
		/// <summary>
		/// Factory for a blank appendix of the concrete type; AddApx calls it when no appendix
		/// exists yet for a reference.
		/// </summary>
		protected abstract CAbstractSaleDocApx NewApx();

		#endregion NewItem

		#region --- Static Util ---

		/// <summary>
		/// True for CSaleDocBase, CSaleOrder, CProforma and their subclasses; false for a null
		/// type, so only these documents get a tax input and a market customer during
		/// initialization.
		/// </summary>
		public static bool UseTaxGovInp(Type type)
		{
			return type != null && (typeof(CSaleDocBase).IsAssignableFrom(type) || typeof(CSaleOrder).IsAssignableFrom(type) || typeof(CProforma).IsAssignableFrom(type));
		}

		public static bool UseTaxGovInp(CAbstractSaleDoc doc)
		{
			// Uses the runtime type, so a null document yields false.
			return UseTaxGovInp(doc?.GetType());
		}


		/// <summary>
		/// Loads every document of the given type dated within the current fiscal year, ordered by
		/// date and then number, in a session it opens and closes itself; the year bounds are
		/// embedded in the query as quoted strings.
		/// </summary>
		public static IList GetSaleDocs(Type type)
		{
			string startDate = CKernelMgr.Instance().CurrentYear.StartDate;
			string endDate = CKernelMgr.Instance().CurrentYear.EndDate;
			string cond = "d.GenericDoc.DocDate Between '" + startDate + "' And '" + endDate + "'";
			DBSession dbs = new DBSession(false, true);
			IList ls = dbs.GetList("From " + type?.ToString() + " d Where " + cond + " Order By d.GenericDoc.DocDate, d.GenericDoc.DocNo");
			dbs.Close();
			return ls;
		}


		/// <summary>
		/// The type needs a parameterless constructor; if the created object is not a
		/// CAbstractSaleDoc, the as-cast yields null, initialization is skipped and null is
		/// returned.
		/// </summary>
		public static CAbstractSaleDoc NewSaleDoc(Type type, DBSession dbs, EDocKind? docKind = null, ETaxGovDocInp? xTaxGovInp = null)
		{
			CAbstractSaleDoc doc = Activator.CreateInstance(type) as CAbstractSaleDoc;
			doc?.InitializeNewSaleDoc(dbs.Session, docKind, xTaxGovInp: xTaxGovInp);
			return doc;
		}


		public static CAbstractSaleDoc NewSaleDoc(Type type, EDocKind? docKind = null, ETaxGovDocInp? xTaxGovInp = null)
		{
			// Same as the overload above, but inside a session that RunWithDBSession provides.
			return CalrenorOther.RunWithDBSession(dbs => NewSaleDoc(type, dbs, docKind, xTaxGovInp));
		}

		/// <summary>
		/// Empty hook that subclasses can override to copy their own fields to another document.
		/// </summary>
		public virtual void CopyTo(CAbstractSaleDoc dst)
		{
		}

		/// <summary>
		/// The direct cast throws if the object loaded for this type and ID is not a sale document.
		/// </summary>
		public static CAbstractSaleDoc GetSaleDocByID(Type type, int xID)
		{
			return (CAbstractSaleDoc)CPersistable.GetX(type, xID);
		}

		#endregion Static Util

		#region --- Persistent Properties ---

		public virtual string DocNoSt { get => DocNo.ToString(); }
		public virtual ESaleOrderType OrderType { get; set; }
		public virtual string ReleaseDate { get; set; }
		public bool IsPrinted { get; set; }


		[DisplayName("ليست قيمت")]
		public CSalePrice SalePrice { get; set; }
		/// <summary>
		/// Reads 0 without a price list; setting 0 or a negative value leaves the current price
		/// list unchanged, so the ID cannot clear it.
		/// </summary>
		public int SalePriceID
		{
			get => SalePrice?.ID ?? 0;
			set => SalePrice = value > 0 ? CPersistable.Get<CSalePrice>(value) : SalePrice;
		}

		public string SalePriceTitle { get => SalePrice?.Title; }


		[DisplayName("فروشنده")]
		public IPerson Owner
		{
			get
			{
				return AccessMgr.UseMarketAsVaset ? Agent : CKernelMgr.OwnerPerson;
			}
		}


		[DisplayName("مشتري")]
		public virtual IPerson Customer { get; set; }
		/// <summary>
		/// The setter looks the customer up through the customer factory with an ID condition, so
		/// whatever that lookup returns replaces Customer.
		/// </summary>
		public int CustomerID
		{
			get => Customer?.ID ?? 0;
			set => Customer = CPersonMgr.GetFactory<ICustomer>().GetBiz(Condition.MakeNumeric("{0}.ID", value, false));
		}
		public string CustomerName { get => Customer?.Name; }
		public virtual CSubSb CustomerSubSb { get => Customer?.SubSb; }

		[DisplayName("عامل فروش")]
		public virtual IPerson Agent { get; set; }
		/// <summary>
		/// Looks up any IPerson by ID, not only agents.
		/// </summary>
		public int AgentID
		{
			get => Agent?.ID ?? 0;
			set => Agent = CPersistable.Get<IPerson>(value);
		}
		public string AgentName { get => Agent?.Name; }


		/// <summary>
		/// Agent's sub-ledger, used when the agent rather than the customer is the debited party.
		/// </summary>
		public virtual CSubSb AgentSubSb { get => Agent?.SubSb; }
		public bool AgentIsDebited { get; set; }
		/// <summary>
		/// The sub-ledger that carries this document's debt: the agent's when AgentIsDebited is
		/// set, otherwise the customer's. Credit checks, cheque sums and receipts all key on it.
		/// </summary>
		public virtual CSubSb DebitedSubSb { get => AgentIsDebited ? AgentSubSb : CustomerSubSb; }
		/// <summary>
		/// The getter ignores anything written through the setter and always reports DebitedSubSb.
		/// </summary>
		public override CSubSb SubSb { get => DebitedSubSb; set => base.SubSb = value; }


		public string DeliveryAddress { get; set; }

		public virtual ISet<CSaleDocItem> Items { get; set; }
		public ISet<CAbstractSaleDocApx> Apxes { get; set; }


		/// <summary>
		/// Matches appendices by ApxRef ID rather than by reference; Apxes must be set.
		/// </summary>
		public CAbstractSaleDocApx GetApx(CApxRef apxRef)
		{
			return Apxes.FirstOrDefault(apx => apx.ApxRef.ID == apxRef.ID);
		}

		#endregion Persistent Properties

		#region Transitive Properties
		/// <summary>
		/// True only when edit-by-pencil is enabled and at least one propagation flag is set; Save
		/// checks this after the base save to decide whether PropagateChangesToDrivedDocs runs.
		/// </summary>
		public virtual bool PropagateChanges { get => CKernelMgr.Instance().UseEditByPencil && (PropagateAgentChanges || PropagateAmountChanges || PropagateCustomerChanges || PropagateGoodChanges || PropagateCommentsChanges || PropagateUnitChanges || PropagateCurrencyChanges); }
		public bool PropagateAmountChanges { get; set; }
		public bool PropagateCurrencyChanges { get; set; }
		public bool PropagateAgentChanges { get; set; }
		public bool PropagateCustomerChanges { get; set; }
		public bool PropagateGoodChanges { get; set; }
		public bool PropagateCommentsChanges { get; set; }
		public bool PropagateUnitChanges { get; set; }

		public bool UnitDirty { get; set; }

		public CPlace Place { get; set; }
		/// <summary>
		/// Display helpers show "-" when no place is set; the project helpers below do the same.
		/// </summary>
		public string PlaceName { get => Place?.Name ?? "-"; }
		public string PlaceCodeName { get => Place?.CodeName ?? "-"; }

		public CProject Project { get; set; }
		public string ProjectName { get => Project?.Name ?? "-"; }
		public string ProjectCodeName { get => Project?.CodeName ?? "-"; }


		public CCenter Center { get => null; set { } }
		/// <summary>
		/// Center always reads null, so these two helpers always show "-".
		/// </summary>
		public string CenterName { get => Center?.Name ?? "-"; }
		public string CenterCodeName { get => Center?.CodeName ?? "-"; }


		/// <summary>
		/// Live sum of item quantities; PersistTotalQty holds the copy written each time
		/// PayableAmount is read.
		/// </summary>
		public double TotalQty { get => Items.Sum(item => item.Qty); }
		public double PersistTotalQty { get; set; }


		/// <summary>
		/// Live sums over items; PersistTotalWeight is refreshed along with PersistTotalQty in
		/// PayableAmount.
		/// </summary>
		public double TotalWeight { get => Items.Sum(item => item.TotalWeight); }
		public double PackCount { get => Items.Sum(item => item.PackCount); }
		public double PersistTotalWeight { get; set; }


		public bool IsExport { get; set; }

		/// <summary>
		/// Binding wrapper: setting it also recalculates item tax, because TaxInp, and through it
		/// HasTax, depend on IsExport.
		/// </summary>
		[Loggable(false)]
		public virtual bool IsExportForBinding
		{
			get => IsExport;
			set 
			{ 
				IsExport = value;
				CalcTotalTaxAmount();
			}
		}


		/// <summary>
		/// Example: with a non-Persian culture, a NONE kind or export goods, the result is false
		/// whatever was stored. An owner that is not a CPerson, or has no work type, counts as
		/// taxable, so the stored flag decides.
		/// </summary>
		public bool HasTax
		{
			get => AppConfig.Instance().CultureIsFa && DocKind != EDocKind.NONE && TaxInp != ETaxGovDocInp.ExportGoods && ((Owner as CPerson)?.WorkType?.HasTax ?? true) ? hasTax : false;
			set => hasTax = value;
		}
			

		[Loggable(false)]
		public virtual bool HasTaxForBinding
        {
			get => HasTax;
			set
			{
				HasTax = value;
				CalcTotalTaxAmount();
			}
        }


		/// <summary>
		/// Writes are ignored; the value is always the live tax plus toll.
		/// </summary>
		public double TaxAndTollAmount { get => TaxAmount + TollAmount; set { } }


		/// <summary>
		/// Each read sums the items' TaxAmount when HasTax is true, or gives 0, and caches the
		/// result; null items add nothing. If the sum throws, the last cached value is returned.
		/// The setter only changes the cache, which the next successful read overwrites.
		/// </summary>
		public double TaxAmount
			{
			get
			{
				try
				{
					return _TaxAmount = HasTax ? Items?.Sum(x => x?.TaxAmount) ?? 0 : 0;
				}
				catch { }
				return _TaxAmount;
			}
			set => _TaxAmount = value;
		}

		/// <summary>
		/// Same pattern as TaxAmount, applied to the items' TollAmount.
		/// </summary>
		public double TollAmount
		{
			get
			{
				try
				{
					return _TollAmount = HasTax ? Items?.Sum(x => x?.TollAmount) ?? 0 : 0;
				}
				catch { }
				return _TollAmount;
			}
			set => _TollAmount = value;
		}

		/// <summary>
		/// Spreads the document Discount over the items in proportion to PureAmount, truncated to
		/// the currency's digits, and gives the last item whatever is left so the shares add up to
		/// Discount exactly. Example with Discount 10, three items of pure amount 1 and 0 digits:
		/// 3, 3, then 10-6 = 4. A single item takes the whole discount.
		/// </summary>
		private void DivDiscountInRows()
        {
			double totalAmount = ItemsPureAmount;
			double discountInRows = 0;
			// Base currency uses the kernel's DecimalDigits; other currencies use
			// CurrencyDecimalDigits. PayableAmount follows the same rule.
			int round = CurrencyUtility.IsBaseCurrency(this) ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits;
			for (int i = 0; i < Items.Count; i++)
            {
				// Relies on the set enumerating in the same order on each ElementAt call, so the
				// last index really is the item that takes the remainder.
				var item = Items.ElementAt(i);
                if (i == Items.Count - 1)
                {
					item.ItemDiscount2 = Discount - discountInRows;
                }
                else if (CKernelMgr.IsEqual(totalAmount, 0) || CKernelMgr.IsEqual(Discount, 0))
                {
					item.ItemDiscount2 = 0;
				}
                else
                {
					item.ItemDiscount2 = (Discount * item.PureAmount / totalAmount).CalrenorTruncate(round);
				}
				discountInRows += item.ItemDiscount2;
			}
        }

		/// <summary>
		/// Recomputes unit prices from the price list, for one item or for all. A computed value of
		/// 0 or less keeps the existing UnitAmount. Tax is then recalculated for the whole document
		/// either way.
		/// </summary>
		public void ApplySalePrice(CSaleDocItem xItem = null)
		{
			if(xItem == null)
            {
                foreach (var item in Items)
                {
					double unitAmount = item.CalcUnitAmount();
					if (unitAmount > 0)
						item.UnitAmount = unitAmount;
				}
			}else
            {
				double unitAmount = xItem.CalcUnitAmount();
				if (unitAmount > 0)
					xItem.UnitAmount = unitAmount;
			}

			CalcTotalTaxAmount();
		}

		/// <summary>
		/// Discount shares are set first, so each item's own tax calculation runs with its current
		/// ItemDiscount2.
		/// </summary>
		public void CalcTotalTaxAmount()
        {
			DivDiscountInRows();
			foreach (CSaleDocItem item in Items)
            {
				item.CalcTotalTaxAmount();
			}
		}

		/// <summary>
		/// Each read redistributes the discount before summing item amounts, so the result always
		/// reflects the current Discount; writes are ignored.
		/// </summary>
		public virtual double Amount 
		{
            get
            {
				DivDiscountInRows();
				return Items.Sum(item => item.Amount); 
			}
			set { } 
		}

		public double AmountWithTax { get => Amount + TaxAndTollAmount; }

		public double PureAmount { get => Amount; }

		/// <summary>
		/// Sum of the row-level discounts entered on the items themselves.
		/// </summary>
		public virtual double ItemsRowDiscountAmount { get => Items.Sum(item => item.RowDiscountAmount); }

		/// <summary>
		/// Like Amount, this redistributes the document discount first so the items' DiscountAmount
		/// includes their share.
		/// </summary>
		public virtual double ItemsDiscountAmount { 
			get
            {
				DivDiscountInRows();
				return Items.Sum(item => item.DiscountAmount); 
			}
		}

		/// <summary>
		/// Returns the live item discount total and caches it; if that throws, the cached value is
		/// returned. Written values last only until the next successful read.
		/// </summary>
		public double TotalDiscount
		{
			get
			{
				try
                {
					totalDiscount = ItemsDiscountAmount;
				}
                catch
                {

                }
				return totalDiscount;
			}
			set => totalDiscount = value;
		}

		public virtual double ItemsPureAmount { get => Items.Sum(item => item.PureAmount); }

		public virtual double ItemsRowAmount { get => Items.Sum(item => item.RowAmount); }


		/// <summary>
		/// Document-level discount amount that DivDiscountInRows spreads over the items as
		/// ItemDiscount2.
		/// </summary>
		public virtual double Discount { get; set; }

		[Loggable(false)]
		public virtual double DiscountForBinding
        {
			get => Discount;
			set
			{
				if(AppConfig.Instance().CultureIsFa && value > 0 && value <= 100 && CSaleMgr.DiscountToPercent)
                {
					foreach (var item in Items)
					{
						item.ItemDiscount2 = 0;
					}
					value = Math.Round(ItemsRowAmount * value / 100, CKernelMgr.Instance().CurrencyDecimalDigits);
				}
				Discount = value;
			}
		}

		/// <summary>
		/// Snapshot written by PayableAmount and read by Remained and by the confirm-time credit
		/// check, so PayableAmount must be read before those.
		/// </summary>
		public double PersistPayableAmount { get; set; }

		/// <summary>
		/// Refreshes the persisted quantity and weight, runs the customization hook, then stores
		/// the rounded PureAmount + tax + toll + appendix total. It returns that figure minus
		/// IgnorePayableAmount, rounded again. Example with 0 digits: 1000 + 90 + 10 stores 1100;
		/// subtracting an ignore amount of 0.4 gives 1099.6, which rounds to 1100.
		/// </summary>
		public virtual double PayableAmount
        {
			get
            {
				PersistTotalQty = TotalQty;
				PersistTotalWeight = TotalWeight;
				CKernelMgr.HandleBizCustomization.Handle(this, "CAbstractSaleDoc.PayableAmount", null);
				int round = CurrencyUtility.IsBaseCurrency(this) ? CKernelMgr.Instance().DecimalDigits : CKernelMgr.Instance().CurrencyDecimalDigits;
				PersistPayableAmount = Math.Round(PureAmount + TaxAndTollAmount + ApxAmount, round);
				return Math.Round(PersistPayableAmount - IgnorePayableAmount, round);
			} 
        }

		/// <summary>
		/// Comes from the customization hook; 0 when the hook returns null.
		/// </summary>
		public virtual double IgnorePayableAmount { get => (double?)CKernelMgr.HandleBizCustomization.Handle(this, "CAbstractSaleDoc.IgnoreAmount", null) ?? 0; }

		/// <summary>
		/// Adds the ignored part back, giving the payable amount before that deduction.
		/// </summary>
		public double MainPayableAmount { get => PayableAmount + IgnorePayableAmount; }

		/// <summary>
		/// A reject invoice puts its payable amount on the debit side; other documents put it on
		/// the credit side, as CreditAmount shows.
		/// </summary>
		public override double DebitAmount
		{ 
			get => ((this is CRejectInvoice) ? PayableAmount : 0) + SumRcvDocAmount;
		}

		public override double CreditAmount 
		{ 
			get => ((this is CRejectInvoice) ? 0 : PayableAmount) + SumPayDocAmount; 
		}

		/// <summary>
		/// Reading this also stores the appendix total in PersistApxAmount; it is 0 when Apxes is
		/// null.
		/// </summary>
		public double ApxAmount { get => PersistApxAmount = Apxes?.Sum(a => a.ValueAmount) ?? 0; }
		public double PersistApxAmount { get; set; }

		#endregion Amount

		#region Remained
		[Loggable(false)]
		public virtual double Paid { get; set; }
		[Loggable(false)]
		public virtual double Remained { get => PersistPayableAmount - Paid * (this is CRejectInvoice ? -1 : 1); }

		[Loggable(false)]
		public double DebtAmount { get
			{
				try
				{
					return CKernelMgr.Instance().ReciveableAccount.GetRemain((DBSession)null, DebitedSubSb, "", DocDate);
				}
				catch { return 0; }
			}
		}
		[Loggable(false)]
		public double RejectChqsAmount
        {
			get
            {
				var xdoc = CKernelMgr.GetRcvChqWithLastEvent(Condition.MakeNumeric("{0}.GenericDoc.SubSb", DebitedSubSb.ID), (int)EChqEventType.ChqRejected, DocDate);
				if (xdoc == null)
					return 0;
				return xdoc.Sum(x => x.Amount);
			}
        }
		[Loggable(false)]
		public double NotPassedChqsAmount
		{
			get
			{
				var xdoc = CKernelMgr.GetRcvChqWithLastEvent(Condition.MakeNumeric("{0}.GenericDoc.SubSb", DebitedSubSb.ID), (int)EChqEventType.ChqNotPassed, DocDate);
				if (xdoc == null)
					return 0;
				return xdoc.Sum(x => x.Amount);
			}
        }

		#endregion

		#region Values on Title

		public override decimal Vald0 { get => base.Vald0; set => base.Vald0 = value; }

		public override decimal Vald1 { get => base.Vald1; set => base.Vald1 = value; }

		public override decimal Vald2 { get => base.Vald2; set => base.Vald2 = value; }
		#endregion

		#region ISubjectDoc

		/// <summary>
		/// As a subject document, the ledger party is the debited sub-ledger.
		/// </summary>
		CSubSb ISubjectDoc.SubSb => DebitedSubSb;
		/// <summary>
		/// Reads PayableAmount first so PersistPayableAmount, which Remained uses, is current.
		/// Without a subject item it returns Remained. A new subject item with amount 0 is first
		/// set to Remained. The setter needs SbjItem to be non-null.
		/// </summary>
		public virtual double SbjAmount 
		{
			get
            {
				var x = PayableAmount;
				if (SbjItem == null)
					return Remained;
				else if (SbjItem.IsNew && SbjItem.Amount == 0)
					SbjItem.Amount = Remained;
				return SbjItem.Amount;
			}
			set => SbjItem.Amount = value; 
		}

		/// <summary>
		/// No subject item gives an empty string. A saved item, or a new item that already has
		/// comments, keeps its own comments. Otherwise the text is a translated prefix followed by
		/// DocDescription. The setter needs SbjItem.
		/// </summary>
		public virtual string SbjComments
		{
			get
            {
				if (SbjItem == null)
					return "";
				else if (!SbjItem.IsNew)
					return SbjItem.Comments;
				else if (!SbjItem.Comments.Empty())
					return SbjItem.Comments;
				return "بابت ".Translate() + DocDescription;
			}
			set => SbjItem.Comments = value;
		}

		/// <summary>
		/// Date of the receipt or payment that owns the subject item; null when it is missing or
		/// reading it throws. Writes are ignored.
		/// </summary>
		public string Date
		{
			get
			{
				try { return SbjItem?.RcvPay.DocDate; } catch { return null; }
			}
			set { }
		}

		/// <summary>
		/// Produces no ledger lines of its own as a subject.
		/// </summary>
		public List<CGenLdItem> GenerateSubjectGenLds(ISession s)
		{
			return null;
		}

		public virtual void Payed(ISession s)
		{
		}

		public ISbjItem SbjItem { get; set; }
		/// <summary>
		/// False, so this document is not loaded as a subject on load.
		/// </summary>
		public bool GetXOnLoadAsSubject => false;

		public virtual int UnPayed(ISession s)
		{
			return 0;
		}
		#endregion

		#region Credit/Debt

		/// <summary>
		/// It return A positive value, if debited subject has remained credit,
		/// otherwise return a negative value, so if debited subject has not remained credit,
		/// it returns debted amount with a minus sign.
		/// </summary>
		public double DebitedCreditRemain(bool excludeDoc)
		{
			// Opens its own session and closes it in the finally block, even when the calculation
			// throws.
			DBSession dbs = new DBSession(true, true);
			try
			{
				return DebitedCreditRemain(dbs, excludeDoc, out double accRemain, out double creditRemain);
			}
			finally
			{
				dbs.Close();
			}
		}

		/// <summary>
		/// It return A positive value, if debited subject has remained credit,
		/// otherwise return a negative value, so if debited subject has not remained credit,
		/// it returns debted amount with a minus sign.
		/// </summary>
		public double DebitedCreditRemain(DBSession dbs, bool excludeDoc)
		{
			// Forwards the session's ISession and drops the two out values.
			return DebitedCreditRemain(dbs.Session, excludeDoc, out double accRemain, out double creditRemain);
		}

		/// <summary>
		/// It return A positive value, if debited subject has remained credit,
		/// otherwise return a negative value, so if debited subject has not remained credit,
		/// it returns debted amount with a minus sign.
		/// </summary>
		public double DebitedCreditRemain(ISession s, bool excludeDoc)
		{
			// Drops the account and credit parts and returns only their sum.
			return DebitedCreditRemain(s, excludeDoc, out double accRemain, out double creditRemain);
		}

		/// <summary>
		/// It return A positive value, if debited subject has remained credit,
		/// otherwise return a negative value, so if debited subject has not remained credit,
		/// it returns debted amount with a minus sign.
		/// </summary>
		/// <param name="excludeDoc">It will exclude this document from debit remain calculations, and list of open documents.</param>
		public double DebitedCreditRemain(bool excludeDoc, out double accRemain, out double creditRemain)
		{
			// Like the first overload, but returns the account and credit parts through the out
			// parameters.
			DBSession dbs = new DBSession(true, true);
			try
			{
				return DebitedCreditRemain(dbs, excludeDoc, out accRemain, out creditRemain);
			}
			finally
			{
				dbs.Close();
			}
		}

		/// <summary>
		/// It return A positive value, if debited subject has remained credit,
		/// otherwise return a negative value, so if debited subject has not remained credit,
		/// it returns debted amount with a minus sign.
		/// </summary>
		/// <param name="excludeDoc">It will exclude this document from debit remain calculations, and list of open documents.</param>
		public double DebitedCreditRemain(DBSession dbs, bool excludeDoc, out double accRemain, out double creditRemain)
		{
			return DebitedCreditRemain(dbs.Session, excludeDoc, out accRemain, out creditRemain);
		}

		/// <summary>
		/// It return A positive value, if debited subject has remained credit,
		/// otherwise return a negative value, so if debited subject has not remained credit,
		/// it returns debted amount with a minus sign.
		/// </summary>
		/// <param name="excludeDoc">It will exclude this document from debit remain calculations, and list of open documents.</param>
		public double DebitedCreditRemain(ISession s, bool excludeDoc, out double accRemain, out double creditRemain)
		{
			// Both parts start at 0, so the early return below gives 0.
			accRemain = 0;
			creditRemain = 0;
			// No check applies when there is no debited sub-ledger, or when credit documents are
			// off, the customer is debited and the customer's credit amount is 0.
			if (DebitedSubSb == null || (!CTreasuryMgr.UseCreditDoc && !AgentIsDebited && ((ICustomer)Customer).CreditAmount == 0))
				return accRemain + creditRemain;

			// The sign flip turns a positive receivable balance, which the party owes, into a
			// negative remaining amount. Example: debt 300 and credit 1000 give -300 + 1000 = 700.
			const int fx = -1;
			// Confirmed balance of the debited sub-ledger in the receivable account, without this
			// document's ID when excludeDoc is set. If that account is missing, the
			// receivable-cheques account is used, and 0 when both are missing.
			CAccount acc = CTree<CAccount>.GetByCode((long)EAccountCode.ReceiveableAccount, false);
			double debt = acc != null ?
				acc.GetRemain(s, DebitedSubSb, "", "", EDocStatus.Confirm, excludeDoc ? this.ID : 0) :
				(CTree<CAccount>.GetByCode((long)EAccountCode.ReceiveableCheqesAccount, false)?.GetRemain(s, DebitedSubSb, "", "", EDocStatus.Confirm, excludeDoc ? this.ID : 0) +
				0) ?? 0;
			accRemain = fx * debt;
			// With credit documents on, the available credit comes from the treasury manager
			// instead of the customer's credit amount.
			if (CTreasuryMgr.UseCreditDoc)
            {
				creditRemain = CTreasuryMgr.Instance().GetCreditRemain(s, DebitedSubSb.ID);
				// With delivery permits, confirmed permits that are not yet invoiced also use up
				// credit.
				if (CSaleMgr.UseSaleDeliveryPermit)
                {
					//A =invoice before delivery permit = delivery permit refdoc = 0
					QueryParam q = new QueryParam
					{
						Select = "sum({0}.PersistPayableAmount)",
						Join = "join {0}.Customer.SubSb csb left join {0}.Agent agn left join agn.SubSb asb",
						Condition = Condition.Merge(
						Condition.GetActiveCondition("{0}"),
						Condition.MakeNumeric("(case when AgentIsDebited=1 then asb else csb end)", DebitedSubSb.ID),
						Condition.MakeNumericGreaterThanOrEqual("{0}.GenericDoc.DocStatus", (double)EDocStatus.Confirm),
						excludeDoc ? Condition.MakeNumericNotEqual("{0}", this.ID) : "")
					};
					// Sum of PersistPayableAmount over active permits whose debited sub-ledger
					// (the agent's when AgentIsDebited, else the customer's) matches, at Confirm
					// or later, without this document when excludeDoc is set.
					double deliverysum = Convert.ToDouble(GetList<object, CDeliveryPermit>(s, q)?[0] ?? 0);

					// Reuses the same filter for invoices and adds an OR: the invoice's RefDoc is
					// a permit, or one of its items refers to the ref document of a permit that is
					// not idle.
					q.Condition = Condition.Merge(q.Condition, Condition.MergeOr(
						"exists (select d.ID from CDeliveryPermit d where {0}.GenericDoc.RefDoc=d.GenericDoc) ",
						"exists (select d.ID from CDeliveryPermit d where d.IsIdle=0 and exists (select ivi.ID from CSaleDocItem ivi where ivi.SaleDoc={0} and ivi.RefDocID=d.GenericDoc.RefDoc.ID)) "));
					
					double invoicesum = Convert.ToDouble(GetList<object, CInvoice>(s, q)?[0] ?? 0);
					// Only permits beyond what was invoiced reduce credit. Example: permits 800
					// and invoices 500 subtract 300; if invoices exceed permits, nothing is
					// subtracted.
					creditRemain -= Math.Max(0, deliverysum - invoicesum );
				}
			}
			else
				creditRemain = AgentIsDebited ? 0 : ((ICustomer)Customer).CreditAmount;
			return accRemain + creditRemain;
		}
		#endregion

		/// <summary>
		/// Titles containing the invoice title get a fixed translated title. Titles containing the
		/// marker word are cut before its last occurrence. Other titles are returned unchanged.
		/// </summary>
		public virtual string SafeDocTypeTitle
		{
			get
			{
				if (DocTypeTitle.Contains(CSaleMgr.InvoiceTitle))
					return "صورت حساب فروش كالا و خدمات".Translate();
				else if (DocTypeTitle.Contains("نوع"))
					return DocTypeTitle.Substring(0, DocTypeTitle.LastIndexOf("نوع"));
				return DocTypeTitle;
			}
		}
		public virtual string PluralDocTypeTitle { get => "{0}ها".Translate(DocTypeTitle); }
		/// <summary>
		/// Builds the INSERT_, EDIT_, DELETE_ and CONFIRM_ permission keys and is returned as
		/// DocType; subclasses override it to get their own keys.
		/// </summary>
		public virtual string LatinDocTypeTitle { get => "SaleDoc"; }

		public virtual string Hint { get; set; }

		/// <summary>
		/// Customer balance up to and including DocDate; the Before variant uses a strict
		/// less-than. Both put the date into the condition as a quoted string.
		/// </summary>
		public virtual double CustomerRemainAmount { get => Customer.GetRemain("{0}.GenericDoc.DocDate<='" + DocDate + "'"); }
		public virtual double CustomerRemainAmountBefore { get => Customer.GetRemain("{0}.GenericDoc.DocDate<'" + DocDate + "'"); }


		#region --- POS ---
		public IPerson Cashier { get; set; }
		public String ClientID { get; set; }

		#region CPosDevice
		public CPosDevice PosDevice { get; set; }
		/// <summary>
		/// Looks the device up with a quoted ID condition; 0 gives whatever that lookup returns for
		/// ID 0.
		/// </summary>
		public int PosDeviceID
		{
			get => PosDevice?.ID ?? 0;
			set => PosDevice = CPersistable.Get<CPosDevice>("{0}.ID='" + value.ToString() + "'");
		}
		#endregion


		#endregion --- POS ---

		#region --- Access Control ---
		/// <summary>
		/// Instance entry point that delegates to the static UserCondition.
		/// </summary>
		public override string GetUserCondition(string alias = "{0}", IUser usr = null)
		{
			return UserCondition(alias, usr);
		}

		/// <summary>
		/// Merges the customer and agent access conditions with place and project conditions (only
		/// when those features are on). It adds a not-exists clause over the document's items,
		/// built from the good factory's user condition for each item's good.
		/// </summary>
		public static string UserCondition(string alias = "{0}", IUser usr = null)
		{
			return Condition.Merge(
				CPersonMgr.GetFactory<ICustomer>().GetUserCondition(alias + ".Customer", usr),
				CPersonMgr.GetFactory<ISaleAgent>().GetUserCondition(alias + ".Agent", usr),
				CKernelMgr.Instance().UsePlace ? CKernelMgr.PlaceFactory.GetUserCondition(alias + ".Place", usr, false) : "",
				CKernelMgr.Instance().UseProject ? CKernelMgr.ProjectFactory.GetUserCondition(alias + ".Project", usr, false) : "",
				Condition.NotExists<CSaleDocItem>("{0}.SaleDoc", CSaleMgr.GoodFactory.GetUserCondition(
					"{0}.Good", usr, true, true), alias, ""));
		}
		#endregion Access Control

		#region --- DocNo ---

		/// <summary>
		/// With daily numbering, the range is this document type on one date, today when xDocDate
		/// is not a valid date; otherwise the base range is used. In market-as-vaset mode numbers
		/// are also scoped by agent, so AgentID must be set before GetNewDocNo.
		/// </summary>
		public override string GetDocNoRangeCondition(string xDocDate)
		{
			string rangeCond =
				CMarketMgr.Instance().UseDailyDocNo ?
					Condition.Merge(GetDocTypeCondition(), Condition.Make("{0}.GenericDoc.DocDate", xDocDate.ValidDate() ? xDocDate : CalrenorDateTime.ShamsiToday())) :
					base.GetDocNoRangeCondition(xDocDate);

			if (AccessMgr.UseMarketAsVaset)
				rangeCond = Condition.Merge(rangeCond, Condition.MakeNumeric("{0}.Agent", AgentID));
			return rangeCond;
		}
		#endregion DocNo

		#region --- Initialize ---
		/// <summary>
		/// Runs the full initialization inside a session that RunWithDBISession provides.
		/// </summary>
		protected void InitializeNewSaleDoc(EDocKind? docKind, ECurrency? currentCurrency = null, ETaxGovDocInp? xTaxGovInp = null)
        {
			CalrenorOther.RunWithDBISession(s => InitializeNewSaleDoc( s, docKind, currentCurrency, xTaxGovInp));
        }

		/// <summary>
		/// Starts from today. When year validation applies and either market mode is on or today
		/// falls outside the current year, it uses the latest existing date in this document's
		/// number range, or the year start when no such date is found.
		/// </summary>
		protected virtual void InitializeDocDate(ISession s, EDocKind? docKind = null)
		{
			DocDate = CalrenorDateTime.ShamsiToday();
			if (!IgnoreCurrentYearValidation && CKernelMgr.Instance().CurrentYear != null)
			{
				if (AccessMgr.UseMarketAsVaset || !DocDate.Between(CKernelMgr.Instance().CurrentYear.StartDate, CKernelMgr.Instance().CurrentYear.EndDate))
				{
					DocDate = CKernelMgr.Instance().CurrentYear.StartDate;
					object dt = DBSession.GetFirstResult(s, "Select Max(OBJECT_ALIAS.GenericDoc.DocDate) From " + ClassName + " OBJECT_ALIAS Where " + string.Format(DocNoRangeCondition, "OBJECT_ALIAS"));
					if (Convert.ToString(dt).ValidDate())
						DocDate = Convert.ToString(dt);
				}
			}
		}

		/// <summary>
		/// Order matters here. The agent is set before InitializeDocDate and GetNewDocNo, because
		/// in market mode the number range filters by AgentID. DocDate is set before DocNo, because
		/// daily numbering groups by date.
		/// </summary>
		protected virtual void InitializeNewSaleDoc(ISession s, EDocKind? docKind = null, ECurrency? currentCurrency = null, ETaxGovDocInp? xTaxGovInp = null)
        {
			GenericDoc = new CGenericDoc(this);
			DocKind = docKind ?? CSaleMgr.SaleDocDefaultKind;
			CurrentCurrency = currentCurrency ?? CSaleMgr.SaleDocDefaultCurrency;

			if (UseTaxGovInp(this))
            {
				// Takes the explicit argument, else the first configured tax document pattern,
				// else NormalTax.
				xTaxGovInp = xTaxGovInp ?? CMarketMgr.Instance().TaxGovDocPatterns?.FirstOrDefault() ?? ETaxGovDocInp.NormalTax;
				TaxInp = xTaxGovInp.Value;
				// In market mode, tax-input document types start with the configured market
				// customer.
				if(AccessMgr.UseMarketAsVaset)
					CustomerID = CMarketMgr.Instance().MarketCustomerID;
			}
				
			if (CMarketMgr.SaleAgentRequired)
			{
				// Uses the current person's ID, else the user's default agent ID parsed from text,
				// else 0; an ID of 0 leaves Agent null.
				int personID = CBasePerson.GetCurrent()?.ID ?? (CPersonMgr.AgentFactory?.GetUserDefaultID()?? "0").Val();
				IPerson agent = personID > 0 ? CPersonMgr.AgentFactory?.GetBiz(personID) : null;
				Agent = agent;

			}
			InitializeDocDate(s, DocKind);
			DocNo = GetNewDocNo(s);
			SalePriceID = CGoodMgr.Instance().DefaultSalePriceID;
			Place = CKernelMgr.Instance().DefaultPlace;
			Project = CKernelMgr.Instance().DefaultProject;
			// New BindingSets keep items sorted by RowNo for display and editing.
			Items = new BindingSet<CSaleDocItem>();
			((BindingSet<CSaleDocItem>)this.Items).ApplySort("RowNo", System.ComponentModel.ListSortDirection.Ascending);
			((BindingSet<CSaleDocItem>)this.Items).AllowSorting = true;
			Apxes = new BindingSet<CAbstractSaleDocApx>();
			// Sets only the stored flag; HasTax may still read false under the conditions in its
			// getter.
			HasTax = CSaleMgr.SaleDocDefaultTax;
			OrderType = ESaleOrderType.Sale;
		}

        #endregion --- Initialize ---

        #region --- PrepareForDisplay ---
        /// <summary>
        /// After loading, runs OnGetX on each item's good and re-wraps Items as a BindingSet sorted
        /// by RowNo; a good that is not IPersistable makes the cast throw.
        /// </summary>
        public override void OnGetX(ISession dbs)
		{
			base.OnGetX(dbs);
			foreach (var item in Items)
				((IPersistable)item.Good)?.OnGetX(dbs);
			Apxes?.GetEnumerator().Reset();
			var x = BindingSet<CSaleDocItem>.ConvertFrom(Items);
			x.ApplySort("RowNo", System.ComponentModel.ListSortDirection.Ascending);
			x.AllowSorting = true;
		}
		#endregion --- PrepareForDisplay ---

		#region --- Items ---
		/// <summary>
		/// Gives the item the next row number, so it must run before the item is added. If the
		/// customer has a positive discount percent, the item starts with that percent discount.
		/// </summary>
		public virtual void InitializeNewSaleDocItem(CSaleDocItem xItem)
		{
            xItem.SaleDoc = this;
            xItem.RowNo = (Items?.Count ?? 0) + 1;
			if (Customer is ICustomer customer && customer.DiscountPercent > 0)
            {
                xItem.DiscountType = EDiscountType.Percent;
                xItem.ItemDiscount = ((ICustomer)Customer).DiscountPercent;
            }
        }
		#endregion --- Items ---

		#region IGoodsDoc

		/// <summary>
		/// Explicit IGoodDocRef bridge to the typed factory.
		/// </summary>
		IGoodDocRefItem IGoodDocRef.NewItem()
		{
			return NewItem();
		}

		/// <summary>
		/// The cast throws if the item is not a CSaleDocItem.
		/// </summary>
		void IGoodDocRef.AddItem(IGoodDocRefItem item)
		{
			Items.Add((CSaleDocItem)item);
		}

		public virtual void AddItem(CSaleDocItem xItem)
		{
			Items.Add(xItem);
		}

		/// <summary>
		/// Renumbers the rows after the removed one so RowNo stays contiguous. Example: removing
		/// row 2 of 4 turns rows 3 and 4 into 2 and 3.
		/// </summary>
		public virtual void RemoveItem(CSaleDocItem xItem)
		{
			int xRowNo = xItem.RowNo;
			Items.Remove(xItem);
			BindingSet<CSaleDocItem>.ConvertFrom(Items);
			foreach(var item in Items)
            {
				if (item.RowNo > xRowNo)
					item.RowNo--;
            }
		}

		IEnumerable IGoodDocRef.Items => Items;

		public IList<Type> OtherTypesForCalcRemainRefDocQTY(CGenericDoc refDoc)
		{
			return null;
		}

		#endregion IGoodsDoc

		#region Apx (CCharge + CDiscount)

		/// <summary>
		/// An amount of exactly 0 removes the appendix instead of adding it. A null amount keeps
		/// the existing amount, or the reference amount for a new appendix. Type, title, account,
		/// percent and sign are refreshed from the reference on every call.
		/// </summary>
		public virtual void AddApx(CApxRef xApxRef, double? xVariableAmount = null)
		{
			if(xVariableAmount == 0)
            {
				RemoveApx(xApxRef);
				return;
			}
			CAbstractSaleDocApx apx = GetApx(xApxRef.ID);
			if (apx == null)
			{
				apx = NewApx();
				apx.SaleDoc = this;
				apx.ApxRef = xApxRef;
				apx.Amount = xApxRef.Amount;
			}
			if (xVariableAmount != null)
				apx.Amount = (double)xVariableAmount;
			apx.Type = xApxRef.Type;
			apx.Title = xApxRef.Title;
			apx.Account = xApxRef.Account;
			apx.Percent = xApxRef.Percent;
			apx.IsNegative = xApxRef.IsNegative;
			// Apxes is a set, so adding an appendix instance that is already present does not add
			// it a second time.
			Apxes.Add(apx);
		}

		/// <summary>
		/// Does nothing when no appendix is linked to the reference.
		/// </summary>
		public virtual void RemoveApx(CApxRef xApxRef)
		{
			CAbstractSaleDocApx xApx = GetApx(xApxRef.ID);
			if (xApx != null)
				Apxes.Remove(xApx);
		}

		public CAbstractSaleDocApx GetApx(int xApxRefID)
		{
			return Apxes.FirstOrDefault(apx => apx.ApxRef.ID == xApxRefID);
		}

		/// <summary>
		/// Value of the appendix for the reference ID, or 0 when there is none.
		/// </summary>
		public double GetApxValueAmount(int xApxRefID)
		{
			return GetApx(xApxRefID)?.ValueAmount ?? 0;
		}
		#endregion

		#region --- Save, Validate, Delete, etc. ---
		/// <summary>
		/// Documents derived from a parent other than a proforma keep their kind. Otherwise tax is
		/// recalculated after the change, because HasTax depends on DocKind.
		/// </summary>
		public override void SetDocKind(DBSession dbs, EDocKind docKind)
		{
			var parentDoc = RefDoc?.ParentDoc;
			if (parentDoc != null && !(parentDoc is CProforma))
				return;
			base.SetDocKind(dbs, docKind);
			CalcTotalTaxAmount();
		}

		/// <summary>
		/// In market-as-vaset mode a new document may not be dated after today; dates are compared
		/// as strings.
		/// </summary>
		public override void ValidateDocDate(ISession s)
        {
			base.ValidateDocDate(s);
			if (AccessMgr.UseMarketAsVaset && IsNew)
			{
				if(string.Compare(DocDate ?? "", CalrenorDateTime.ShamsiToday()) > 0)
                {
					AddValidationException("تاريخ آتي مجاز نيست".Translate());
				}
			}
		}

		/// <summary>
		/// Runs the customization hook before the base validation.
		/// </summary>
		public override string Validate(ISession s,bool asException = true)
		{
			CKernelMgr.HandleBizCustomization.Handle(this, "ValidateSaleDoc", null, s);
			return base.Validate(s, asException);
		}

		/// <summary>
		/// Idle documents are skipped. Quantity problems against the reference document (with
		/// less-than-reference allowed) only raise an alert when the parent is a proforma;
		/// otherwise they throw, and ValidationExtra turns the throw into a validation error.
		/// </summary>
		public virtual void ValidateRefQty(ISession s)
        {
			if (IsIdle)
				return;
			var msg = CGoodMgr.CheckForRefQty(s, this, xAllowLessThanRefDocQTY: true);
			if (msg != null)
			{
				if (RefDoc?.ParentDoc is CProforma)
					CMessengerMgr.Instance().ShowAlert(msg.Item5, AlertCloseOptions.OkAfter5Sec);
				else
					throw new Exception(msg.Item5);
			}
		}

		/// <summary>
		/// Collects errors instead of stopping at the first one, so one run reports every failing
		/// rule and item.
		/// </summary>
		public override void ValidationExtra(ISession s)
		{
			ErrorItemIndex = -1;
			if (Customer == null)
				AddValidationException(new ValidationException("مشتري وارد نشده است".Translate()));
			if (CSaleMgr.UseSaleAgent && Agent == null)
			{
				if (CSaleMgr.SaleAgentRequired)
					AddValidationException(new ValidationException("عامل فروش انتخاب نشده است".Translate()));
				if (AgentIsDebited)
					AddValidationException(new ValidationException("طرف حساب عامل فروش مي باشد و تعيين نشده است".Translate()));
			}
			if (Items == null || Items.Count == 0)
				AddValidationException(new ValidationException("اقلام وارد نشده است".Translate()));
			int i = 0;

			foreach (var item in Items)
			{
				try
				{
					item.Validate(s);
					// Counts only items that passed, so when the first failure occurs the counter
					// equals that item's position.
					i++;
				}
				catch (Exception ex)
				{
					AddValidationException(new ValidationException(ex.Message, ex));
					if(ErrorItemIndex < 0)
						ErrorItemIndex = i;
				}
			}
			
			try
            {
				ValidateRefQty(s);
			}
			catch(Exception ex)
            {
				AddValidationException(new ValidationException(ex.Message, ex));
			}

			// The credit check covers only drafts that are neither reject invoices nor proformas,
			// and leaves this document out of the balance. Delivery permits fail validation when
			// credit is short; other documents only show an alert.
			if (DocStatus == EDocStatus.Draft && !(this is CRejectInvoice) && !(this is CProforma))
			{
				if (CTreasuryMgr.UseCreditDoc || (!AgentIsDebited && (Customer as ICustomer)?.CreditAmount > 0))
				{
					if (DebitedSubSb != null && DebitedCreditRemain(s, true) < PayableAmount)
					{
						string message = "اعتبار تفصيلي \"{0}\" كافي نيست".Translate(DebitedSubSb.CodeName);
						if (this is CDeliveryPermit)
							AddValidationException(new ValidationException(message));
						else
							CMessengerMgr.Instance().ShowAlert(message, AlertCloseOptions.OkAfter5Sec);
					}
				}
			}

			// Errors from market sale-document validation are recorded as validation errors, not
			// thrown.
			try
            {
				if(CMarketMgr.Instance().ValidateMarketSaleDoc)
					(this as CInvoiceBase).ValidateMarketSaleDoc();
			}
			catch(Exception ex)
            {
				AddValidationException(new ValidationException(ex.Message, ex));
			}
		}

		/// <summary>
		/// An explicit _canEdit value wins. Otherwise the base check must pass, and the user needs
		/// INSERT_ permission on a new document or EDIT_ permission on any document.
		/// </summary>
		public override bool CanEdit => (bool)(_canEdit ?? base.CanEdit && (this.IsNew && AccessMgr.Instance().IsPermitted("INSERT_" + LatinDocTypeTitle.ToUpper()) || AccessMgr.Instance().IsPermitted("EDIT_" + LatinDocTypeTitle.ToUpper())));
		/// <summary>
		/// An explicit _canDelete value wins; otherwise both the base check and the DELETE_
		/// permission are required.
		/// </summary>
		public override bool CanDelete => (bool)(_canDelete ?? base.CanDelete && AccessMgr.Instance().IsPermitted("DELETE_" + LatinDocTypeTitle.ToUpper()));

		/// <summary>
		/// Runs the customization hook, then refuses to delete documents at Confirm or a later
		/// status.
		/// </summary>
		public override int Delete(DBSession xdbs)
		{
			CKernelMgr.HandleBizCustomization.Handle(this, "DeleteSaleDoc", null, xdbs?.Session);
			if (DocStatus >= EDocStatus.Confirm)
				throw new Exception(DocTypeTitle + " در وضعيت پيش نويس نيست");
			return base.Delete(xdbs);
		}

		public override bool UserAllowInsert()
		{
			return AccessMgr.Instance().IsPermitted("INSERT_" + LatinDocTypeTitle.ToUpper());
		}

		/// <summary>
		/// System objects may always be confirmed; others need the CONFIRM_ permission for their
		/// type.
		/// </summary>
		public override bool UserAllowConfirm()
		{
			return IsSystemObj || AccessMgr.Instance().IsPermitted("CONFIRM_" + LatinDocTypeTitle.ToUpper());
		}

		/// <summary>
		/// Only invoice and sale order types qualify, only with edit-by-pencil on, and only with
		/// the type's EDIT_CONFIRMED_ permission or cargo mode.
		/// </summary>
		public static bool AllowEditConfirmed(string xDocType)
		{
			if (xDocType == CInvoice.DOC_TYPE || xDocType == CSaleOrder.DOC_TYPE)
				if (CKernelMgr.Instance().UseEditByPencil)
						if(AccessMgr.Instance().IsPermitted("EDIT_CONFIRMED_" + xDocType.ToUpper()) || AppConfig.Instance().UseCargo)
							return true;
			return false;
		}

		
		/// <summary>
		/// Requires a saved, confirmed document, no read-only-after-confirm setting, EDIT_ and
		/// confirm rights, and a type that AllowEditConfirmed accepts.
		/// </summary>
		public override bool UserAllowSomeEditOnConfirm()
		{
			return (!IsNew && DocStatus == EDocStatus.Confirm && 
				!CSaleMgr.SaleDocReadOnlyAfterConfirm && AccessMgr.Instance().IsPermitted("EDIT_" + LatinDocTypeTitle.ToUpper()) && 
				UserAllowConfirm() && AllowEditConfirmed(DocType));
		}

		/// <summary>
		/// Draft to Confirm revalidates with year validation suspended. Confirm to Draft is refused
		/// while receipts or payments use this document as a subject.
		/// </summary>
		public override void OnChangeStatus(ISession s, EDocStatus fromStatus, EDocStatus toStatus, bool generateGenldItems = false)
		{
			base.OnChangeStatus(s, fromStatus, toStatus, generateGenldItems);
			if(fromStatus == EDocStatus.Draft && toStatus == EDocStatus.Confirm)
            {
				bool oldValidate = IgnoreCurrentYearValidation;
				IgnoreCurrentYearValidation = true;
				Validate(s);
				IgnoreCurrentYearValidation = oldValidate;
				// For delivery permits under credit documents, the stored payable amount must fit
				// into the credit remaining without this document, or the confirmation throws.
				if(this is CDeliveryPermit && CTreasuryMgr.UseCreditDoc)
                {
					
					double credit = DebitedCreditRemain(s, true, out double accRemain, out double creditRemain);
					if (credit < PersistPayableAmount)
						throw new Exception("براي {0} ملبغ {1} ريال اعتبار  لازم است و تنها {2} ريال اعتبار منقضي نشده موجود است!".Translate(DocDescription, PersistPayableAmount.fnts(), credit.fnts()));
				}
				// Fixes each item's total weight as unit weight times quantity at confirmation.
				foreach (var item in Items)
				{
					item.TotalWeight = item.Weight * item.Qty;
				}
			}
			else if (fromStatus == EDocStatus.Confirm && toStatus == EDocStatus.Draft)
			{
				var condition = Condition.MergeOr(
					$"exists(select d.ID From CRcvSbjItem d where d.RcvPay.GenericDoc={{0}} and d.SubjDocID={this.ID})",
					$"exists(select d.ID From CPaySbjItem d where d.RcvPay.GenericDoc={{0}} and d.SubjDocID={this.ID})");
				var docs = CPersistable.GetList<CGenericDoc>(s, condition);
				if (docs.Any())
				{
					foreach (var doc in docs)
					{
						// Loads each referencing document's parent so its description can go into
						// the error message.
						doc.LoadParentDoc(s, false, false);
					}
					throw new CException("{0} مرجع {1} مي باشد و قابل پيش نويس شدن نيست!".Translate(DocDescription, docs.Select(x => x.DocDescription).Aggregate((str, x) => str + " ," + x)));
				}
			}
		}

		#region --- Reports ---

		public ViewModel ToBriefViewModel(bool xRemainedReverse = false)
		{
			return CSaleDocBrief.ToBriefViewModel(this, xRemainedReverse);
		}
		#endregion Reports

		#endregion Save, Validate, Delete, etc.

		#region --- Integration with External Services ---

		public virtual ETaxGovDocInp TaxInp 
		{
			// Export forces ExportGoods, and without export a stored ExportGoods falls back to
			// NormalTax, so ExportGoods only appears while IsExport is set.
			get => IsExport ? ETaxGovDocInp.ExportGoods : (_taxInp != ETaxGovDocInp.ExportGoods ? _taxInp : ETaxGovDocInp.NormalTax); 
			set => _taxInp = value; 
		}

		public override string LogSystem => "SALE";
		public override string DocType => LatinDocTypeTitle;
		/// <summary>
		/// The getter always follows the kernel setting; written values go to the base but are not
		/// read back here.
		/// </summary>
		public override bool HasMultiCurrency
        {
            get => CKernelMgr.Instance().UseMultiCurrency;
            set => base.HasMultiCurrency = value;
        }

        public override void Save(ISession s)
		{
			// Saves of the same document are serialized on the lock that GetLockForSave returns.
			lock (GetLockForSave(this))
			{
                // Reading PayableAmount refreshes the persisted quantity, weight, payable and
                // appendix totals before validation and ledger generation use them.
                var xpay = PayableAmount; // Refresh Calcualted Properties
				(this as CInvoice)?.CalcDebitPayableBeforePreRcv();


				Validate(s);

				GenerateGenLdItems(s);

				CKernelMgr.HandleBizCustomization.Handle(this, "CAbstractSaleDoc.Save", null, s);

				base.Save(s);

				// Derived documents are updated only after this document is saved.
				if (PropagateChanges)
					PropagateChangesToDrivedDocs(s);
			}
		}

		/// <summary>
		/// Runs only for sale orders and invoices, and only for users with EDIT_ permission on this
		/// type. Derived documents are selected through the exists condition over invoices that
		/// refer to this document's ID.
		/// </summary>
		public virtual void PropagateChangesToDrivedDocs(ISession s)
		{
			if (!(this is CSaleOrder) && !(this is CInvoice))
				return;
			if (!AccessMgr.Instance().IsPermitted("EDIT_" + LatinDocTypeTitle.ToUpper()))
				return;

			IList<CSaleDocBase> derivedDocs = CPersistable.GetXList<CSaleDocBase>(s, Condition.Exists<CInvoice>("{0}.ID", "isnull({0}.GenericDoc.RefDoc.ID,0) = " + this.ID.ToString(), "{0}", ""));
			if (PropagateAgentChanges || PropagateCustomerChanges || PropagateCommentsChanges)
			{
				// Derived documents with several items, some of which refer to other documents,
				// need the user's confirmation; declining stops the whole propagation.
				List<int> multiRefDocNos = derivedDocs
					.Where(a => a.Items?.Count > 1 && a.Items.Any(si => si.RefDocID != this.ID))
					.Select(a => a.DocNo)
					.ToList();
				if (multiRefDocNos.Count > 0)
				{
					if (!CMessengerMgr.Instance().ShowConfirm("فاكتور هاي شماره {0} مربوط به چند سفارش ميباشند، آيا تغييرات عامل فروش/مشتري/توضيحات و ... براي فاكتور {1} درنظر گرفته شود؟".Translate(string.Join(", ", multiRefDocNos), AppConfig.Instance().UseCargo ? "و محموله".Translate() : "")))
						return;
				}
			}

			string changedDocs = "";
			// Captures the source party values once so each derived document gets the same values.
			IPerson agent = Agent;
			bool agentIsDebited = AgentIsDebited;
			IPerson customer = Customer;
			foreach (CSaleDocBase doc in derivedDocs)
			{
				bool changed = false;
				// Any derived document beyond Confirm aborts the propagation with an exception.
				if (doc.DocStatus > EDocStatus.Confirm)
					throw new Exception("{0} در وضعيت {1} ميباشد و تغييرات امكان پذير نيست!".Translate(doc.DocDescription, doc.DocStatusTitle));

				if (PropagateAgentChanges || PropagateCustomerChanges)
				{
					if (agent != doc.Agent)
						doc.Agent = agent;
					if (agentIsDebited != doc.AgentIsDebited)
						doc.AgentIsDebited = agentIsDebited;
					if (customer != doc.Customer)
						doc.Customer = customer;
					changed = true;
				}

				// Tax flag and discount are copied. Each item that refers to this document is
				// matched to an old item by good, unit and unit amount, then to the current item
				// through that old item's ID. Where no match is found, the item keeps its own
				// values.
				if (PropagateAmountChanges || PropagateGoodChanges || doc.HasTax != HasTax || PropagateUnitChanges)
				{
					bool taxChanged = doc.HasTax != HasTax;
					doc.HasTax = HasTax;
					doc.Discount = Discount;
					foreach (CSaleDocItem item in doc.Items.Where(i => i.RefDocID == this.ID))
					{
						double qty = item.Qty;
						CSaleDocItem oldItem = OldItems.FirstOrDefault(y => item.GoodID == y.GoodID && item.UnitID == y.UnitID && item.UnitAmount == y.UnitAmount);
						CSaleDocItem newItem = Items.Where(a => a.ID == oldItem?.ID).FirstOrDefault();

						double unitAmount = newItem?.UnitAmount ?? item.UnitAmount;
						EDiscountType discountType = newItem?.DiscountType ?? item.DiscountType;
						object unitOrPacking = newItem?.UnitOrPacking ?? item.UnitOrPacking;
						double packOrUnitDiscount = newItem?.PackOrUnitDiscount ?? item.PackOrUnitDiscount;
						IGood good = newItem?.Good ?? item.Good;

						if (item.UnitAmount != unitAmount || item.UnitOrPacking != unitOrPacking || taxChanged || PropagateGoodChanges || item.PackOrUnitDiscount != packOrUnitDiscount || item.DiscountType != discountType)
						{
							// Turning tax off clears the item's stored tax and toll before the
							// recalculation.
							if (taxChanged && !HasTax)
							{
								item.TollAmount = 0;
								item.TaxAmount = 0;
							}
							item.UnitAmount = unitAmount;
							item.Good = good;
							item.DiscountType = discountType;
							item.PackOrUnitDiscount = packOrUnitDiscount;
							item.UnitOrPacking = unitOrPacking;
							if (unitOrPacking is CGoodUnit unit)
								item.Unit = unit;
							item.Qty = qty;
							// Pack count is quantity divided by packing size. Example: quantity 24
							// with a packing of 12 gives 2; without packing it equals the
							// quantity.
							item.PackCountForBinding = item.Packing != null ? qty / item.Packing.Qty : qty;
							item.SaleDoc.CalcTotalTaxAmount();
							item.calcQty(true);
							changed = true;
						}
					}

					if (PropagateAgentChanges || PropagateCustomerChanges)
					{
						// Receipts tied to the derived document move to the new party: the agent's
						// sub-ledger when the agent is debited and has one, the customer's when
						// the agent is not debited, otherwise unchanged. Receipts beyond Confirm
						// abort the propagation.
						foreach (var group in CPersistable.GetXList<CRcvSbjItem>("{0}.SubjDocID = " + doc.ID.ToString()).GroupBy(a => a.RcvPayID))
						{
							CRcvPay rcvPay = CPersistable.GetX<CRcvPay>(Condition.MakeNumeric("{0}", group.Key));
							if (rcvPay.DocStatus > EDocStatus.Confirm)
								throw new Exception("{0} در وضعيت {1} ميباشد و امكان تغيير رسيد دريافت نميباشد!".Translate(rcvPay.DocDescription, rcvPay.DocStatusTitle));
							rcvPay.SubSb = null;
							foreach (CRcvSbjItem sbjItem in rcvPay.RcvSbjItems.Where(a => a.SubjDocID == doc.ID))
							{
								if (Agent?.SubSb != null && AgentIsDebited)
									sbjItem.SubSb = Agent?.SubSb;
								else if (!AgentIsDebited)
									sbjItem.SubSb = CustomerSubSb;
							}
							rcvPay.IgnoreCurrentYearValidation = true;
							rcvPay.Save(s);
							rcvPay.IgnoreCurrentYearValidation = false;
						}
					}
				}

				if (PropagateCommentsChanges)
				{
					doc.Comments = Comments;
					changed = true;
				}

				if (PropagateCurrencyChanges && doc is CInvoice)
				{
					doc.CurrentCurrency = CurrentCurrency;
					changed = true;
				}

				// Saves with year validation ignored and collects the numbers of changed invoices
				// for the closing alert.
				if (changed)
				{
					doc.IgnoreCurrentYearValidation = true;
					doc.Save(s);
					if (doc is CInvoice)
						changedDocs = changedDocs + (changedDocs.Empty() ? "" : " ، ") + doc.DocNo.ToString();
				}
			}

			// Receipts tied directly to this document get the same sub-ledger reassignment as
			// those of the derived documents.
			if (PropagateAgentChanges || PropagateCustomerChanges)
			{
				foreach (var group in CPersistable.GetXList<CRcvSbjItem>(s, "{0}.SubjDocID = " + this.ID.ToString()).GroupBy(a => a.RcvPayID))
				{
					CRcv rcv = CPersistable.GetX<CRcv>(s, "{0}.ID ='" + group.Key.ToString() + "'");
					if (rcv.DocStatus > EDocStatus.Confirm)
						throw new Exception("{0} در وضعيت {1} ميباشد و امكان تغيير رسيد دريافت نميباشد!".Translate(rcv.DocDescription, rcv.DocStatusTitle));
					rcv.SubSb = null;
					foreach (CRcvSbjItem sbjItem in rcv.RcvSbjItems.Where(a => a.SubjDocID == this.ID))
					{
						if (Agent?.SubSb != null && AgentIsDebited)
							sbjItem.SubSb = Agent?.SubSb;
						else if (!AgentIsDebited)
							sbjItem.SubSb = CustomerSubSb;
					}
					rcv.IgnoreCurrentYearValidation = true;
					rcv.Save(s);
					rcv.IgnoreCurrentYearValidation = false;
				}
			}

			if (!changedDocs.Empty())
				changedDocs = "فاكتورهاي {0}".Translate(changedDocs);

			// In cargo mode, a raw SQL update moves cargo items of documents referring to this one
			// from each item's old good and unit to its current ones. The numbers of derived cargo
			// documents are then added to the alert text.
			if (AppConfig.Instance().UseCargo && (PropagateGoodChanges || PropagateUnitChanges))
			{
				foreach (CSaleDocItem oitem in Items)
				{
					CSaleDocItem oldItem = OldItems.FirstOrDefault(y => y.ID == oitem.ID);
					if (oldItem != null)
					{
						string cond = Condition.Merge("g.RefDocID=" + this.ID.ToString(),
							Condition.MakeNumeric("citem.GoodID", oldItem.GoodID),
							Condition.MakeNumeric("citem.UnitID", oldItem.UnitID));
						DBSession.ExecuteNonQuerySQL(s, string.Format("\r\n\t                update citem set  GoodID={0},UnitID={1}\r\n\t                from CargoDocItem citem left join CargoDoc c on citem.CargoDocID=c.id\r\n\t                left join GenericDoc g on c.id=g.id\r\n\t                where {2}\r\n                    ", oitem.GoodID, oitem.UnitID, cond));
					}
				}

				List<int> cargoDocNos = CKernelMgr.Instance().GetDerivedDocs(s, this.ID, null, null, null)?
					.Where(a => a.ClassName.Contains("Cargo"))
					.Select(a => a.DocNo)
					.ToList();
				if (cargoDocNos?.Count > 0)
					changedDocs = changedDocs + (changedDocs.Empty() ? " محموله هاي ".Translate() : " و محموله هاي ".Translate()) + string.Join(",", cargoDocNos);
			}

			if (!changedDocs.Empty())
				CMessengerMgr.Instance().ShowAlert("{0} اصلاح شدند.".Translate(changedDocs), AlertCloseOptions.OkAfter5Sec);

			// Clears the listed flags so the next save does not propagate the same changes again.
			PropagateAgentChanges = PropagateAmountChanges = PropagateCurrencyChanges = PropagateGoodChanges = PropagateCustomerChanges = PropagateUnitChanges = false;
		}
		#endregion Integration with External Services

		#region Import From BankTransaction
		/// <summary>
		/// Drops transactions already linked to a document and optionally merges them per date by
		/// summing Debit and Credit. Each DEBIT entry becomes a sale document dated on its date and
		/// filled from the chosen good and its direct children. All documents are saved in one
		/// session, their transactions are linked to them and the session is committed; any failure
		/// closes the session and throws a wrapped message.
		/// </summary>
		public static string ConvertBankTransactionToInvoice(Type type, IList<CBankTransactionItem> xBankTransactionItems, int xGoodID, bool xGroupByDate, double xMakingPercent, double xBenefitPercent)
		{
			DBSession dbs = new DBSession(false, true);
			try
			{

				// Remove transactions that are already associated with a document
				xBankTransactionItems = xBankTransactionItems?
					.Where(a => a.DerivedDoc == null)
					.ToList();

				// Group
				List<CBankTransactionItem> ls;
				if (!xGroupByDate)
					ls = xBankTransactionItems.ToList();
				else
					ls = xBankTransactionItems?
						.GroupBy(a => a.ItemDate)
						.Select(g => new CBankTransactionItem()
						{
							Debit = g.Sum(a => a.Debit),
							Credit = g.Sum(a => a.Credit),
							ItemDate = g.Key,
							TransactionType = g.FirstOrDefault().TransactionType
						}).ToList();

				Dictionary<CAbstractSaleDoc, List<CBankTransactionItem>> map = new Dictionary<CAbstractSaleDoc, List<CBankTransactionItem>>();

				foreach (CBankTransactionItem transaction in ls)
				{
					if (transaction.TransactionType == EBankTransactionType.DEBIT)
					{
						// Each new document is initialized in its own short session through
						// NewSaleDoc, separate from dbs.
						var saleDoc = NewSaleDoc(type);
						saleDoc.DocDate = transaction.ItemDate;

						// Retrieve goods based on the good ID and its children
						var goodChildNodeList = new List<IGoodNode>(
							CSaleMgr.GoodFactory.GetTreeListForUser(AccessMgr.Instance().CurrentUser,
								Condition.MergeOr(
									Condition.MakeNumeric("{0}.ID", xGoodID),
									Condition.MakeNumeric("{0}.Parent.ID", xGoodID)), null));

						// Goods whose name or path contains both normalized marker words go
						// through the weight-based path; others go through the price-based path.
						bool hasMadeGoldGoods = goodChildNodeList
							.Any(g => (g.Name.Contains("طلا".CalrenorPersianCharNormalization()) && g.Name.Contains("ساخت".CalrenorPersianCharNormalization())) ||
										 ((g.PathName).CalrenorPersianCharNormalization().Contains("طلا".CalrenorPersianCharNormalization()) && g.PathName.Contains("ساخت".CalrenorPersianCharNormalization())));

						if (hasMadeGoldGoods)
						{
							ProcessMadeGoldGoods(saleDoc, transaction, goodChildNodeList, xMakingPercent, xBenefitPercent);
						}
						else
						{
							ProcessNormalGoods(saleDoc, transaction, goodChildNodeList, xMakingPercent, xBenefitPercent);
						}

						saleDoc.CalcTotalTaxAmount();

						//Add discount to reconcile difference
						var diffrenceOfGoodTransactionAmount = transaction.Debit - saleDoc.AmountWithTax;
						// Only a document total above the transaction is corrected, by adding the
						// surplus as an amount discount on the last item. Example: debit 1,000,000
						// against 1,000,500 adds 500.
						if (Math.Abs(diffrenceOfGoodTransactionAmount) > 0.01 && diffrenceOfGoodTransactionAmount < 0)
						{
							var lastSaleDocItem = saleDoc.Items.Last();
							lastSaleDocItem.ItemDiscount = lastSaleDocItem.ItemDiscount + Math.Abs(diffrenceOfGoodTransactionAmount);
							lastSaleDocItem.DiscountType = EDiscountType.Amount;
							lastSaleDocItem.CalcUnitAmount();
						}

						// When grouped, every original transaction on that date is linked to the
						// document; otherwise only the single transaction is.
						map.Add(saleDoc, xGroupByDate ? xBankTransactionItems.Where(a => a.ItemDate == saleDoc.DocDate).ToList() : new List<CBankTransactionItem> { transaction });
					}
				}


				foreach (var item in map)
				{
					CAbstractSaleDoc doc = item.Key;
					doc.Comments += "ايجاد فاكتور فروش از تراكنش بانكي شماره " + string.Join(",", item.Value.Select(a => a.DocNo));
					item.Key.Save(dbs);

					// Associate transactions with the saved sale document
					foreach (var transActionItem in item.Value)
					{
						var tr = CPersistable.Get<CBankTransactionItem>(dbs, transActionItem.ID);
						tr.DerivedDoc = item.Key.GenericDoc;
						dbs.Save(tr);
					}
				}
				int cnt = map.Keys?.Count ?? 0;
				var str = string.Join(", ", map.Keys.Select(doc => doc.DocNo));
				dbs.Commit();
				return (cnt > 1 ? "فاکتورهای" : "فاکتور") + " " + str + " با موفقیت ثبت شد.";
			}
			catch (Exception ex)
			{
				dbs.Close();
				throw new Exception("موردي ثبت نشد : " + ex.Message);
				
			}
		}



		/// <summary>
		/// Sorts leaf goods by maximum weight, takes the unit price from the first leaf or else the
		/// second, and divides the debit by the tax factor to get a pre-tax target. It then adds
		/// items by weight until the target or the debit is used up, or until no good fits.
		/// </summary>
		private static void ProcessMadeGoldGoods(CAbstractSaleDoc saleDoc, CBankTransactionItem transaction, IList<IGoodNode> goodNodeList, double xMakingPercent, double xBenefitPercent)
		{
			// Heaviest goods first, by weight plus tolerance.
			var leafNodes = goodNodeList?.Where(g => g.IsLeaf).OrderByDescending(g => ((IGood)g.BizRef).Weight+ ((IGood)g.BizRef).WeightTolerance).ToList();
			if (leafNodes?.Count == 0)
			{
				throw new Exception("کالای طلا ساخته شده مناسبی یافت نشد");
			}


			double unitPrice = saleDoc.SalePrice.GetUnitPrice((IGood)leafNodes[0]?.BizRef, saleDoc.DocDate);
			if (unitPrice <= 0)
			{
				unitPrice = saleDoc.SalePrice.GetUnitPrice((IGood)leafNodes.ElementAtOrDefault(1)?.BizRef, saleDoc.DocDate);
				if (unitPrice <= 0)
				{
					throw new Exception("قیمت طلا برای کالا قابل دریافت نیست");
				}
			}

			var cSaleDocItem = new CSaleDocItem { SaleDoc = saleDoc, MakingPercent = xMakingPercent, BenefitPercent = xBenefitPercent };
			var saleTaxFactor = cSaleDocItem?.GetTaxFactorForGood("طلا ساخت")??0;
			
			
 
			// Target amount before tax, which the loop turns into weight.
			var totalTransactionAmount = transaction.Debit / saleTaxFactor;
			var remainingForTakhfif = transaction?.Debit??0;
			var goldWeightRequired = totalTransactionAmount;
			while (goldWeightRequired > 0)
			{

				// Weight is rounded up to two decimals. Example: a target of 49,380,000 at
				// 4,000,000 per unit gives 12.345, rounded up to 12.35.
				double goldWeightAvailable = Math.Ceiling((goldWeightRequired / unitPrice) * 100) / 100;
				if (goldWeightAvailable <= 0) break;

                // A single leaf is always used. Otherwise the heaviest good whose band of weight
                // plus or minus tolerance contains the weight is chosen; a good of 10 with
                // tolerance 0.5 covers 9.5 to 10.5. Failing that, the first good whose upper bound
                // is at or below the weight is used.
                var goodNode =leafNodes?.Count == 1? leafNodes?.FirstOrDefault():
                                    leafNodes.Where(g => ((IGood)g.BizRef) is IGood gd &&
													(gd.Weight - gd.WeightTolerance) <= goldWeightAvailable  &&
													goldWeightAvailable <= gd.Weight + gd.WeightTolerance)
									.OrderByDescending(g => ((IGood)g.BizRef).Weight - ((IGood)g.BizRef).WeightTolerance)
									.FirstOrDefault()??

									leafNodes.Where(g => ((IGood)g.BizRef).Weight + ((IGood)g.BizRef).WeightTolerance <= goldWeightAvailable).FirstOrDefault();

				if (goodNode == null)
					break;


				var good = (IGood)goodNode?.BizRef;
				if (good == null) break;

				var item = saleDoc.NewItem();
				item.Good = good;
				item.Unit = good.Unit;
				item.MakingPercent = xMakingPercent;
				item.BenefitPercent = xBenefitPercent;				
				item.InputQtyForBinding = goldWeightAvailable;
				item.calcQty();
				item.UnitAmount = unitPrice;
				item.ItemDiscount = 0;
				item.DiscountType = EDiscountType.Amount;

				// Making and benefit amounts are computed, then tax, and the item is adjusted
				// toward the transaction debit before its quantity is recalculated.
				item.CalculateMakingAndBenefitAmounts(good, item.AmountWithTax);

				item.CalcTotalTaxAmount();
				
                var difference = item.AmountWithTax - transaction.Debit;
                item.AdjustAmountsForDifference(difference, transaction.Debit);

                item.calcQty();
                saleDoc.AddItem(item);

				// The debit remainder falls by the item's amount with tax, and the weight target
				// falls by its pure amount; the loop stops when either is within 0.01.
				remainingForTakhfif -= item.AmountWithTax;
				goldWeightRequired -= item.PureAmount;
				
				if (remainingForTakhfif <= 0.01 || goldWeightRequired <= 0.01) break;
			}


			if (saleDoc.Items.Count == 0)
			{
				throw new Exception($"برای مبلغ {transaction.Debit:N0} کالای طلا ساخته شده مناسبی یافت نشد");
			}
		}

		/// <summary>
		/// Uses goods with a positive price, most expensive first, and sizes each item to cover
		/// what is left of the debit, allowing a discount up to a markup limit. The last good is
		/// stretched to cover the rest, and a final pass corrects the last item's discount so the
		/// sum matches the debit.
		/// </summary>
		private static void ProcessNormalGoods(CAbstractSaleDoc saleDoc, CBankTransactionItem transaction, IList<IGoodNode> goodNodeList, double xMakingPercent, double xBenefitPercent)
		{
			var goodNodes = goodNodeList?
				.Select(good => new { Good = good, Price = (((IGood)good?.BizRef) == null) ? 0 : saleDoc.SalePrice.GetUnitPrice((IGood)good?.BizRef, saleDoc.DocDate) })
				.Where(g => g.Price > 0)
				.OrderByDescending(g => g.Price)
				.ToList();

			var remainingTransaction = transaction?.Debit ?? 0;

			// Units with these three names are counted in whole numbers; any other unit allows two
			// decimals.
			List<string> knownUnits = new List<string>() { "عدد", "تعداد", "تخته" };


			foreach (var goodNode in goodNodes)
			{
				if (remainingTransaction <= 0)
					break;

				var price = goodNode.Price;
				var item = saleDoc.NewItem();
				item.Good = (IGood)goodNode.Good.BizRef as IGood;
				item.Unit = item.Good.Unit;


				bool unitAllowDecimal = !knownUnits.Contains(item.Unit?.Name);

				// Discount ceiling per item. Example: price 100,000 with making 5 and benefit 3
				// gives 100,000 × 9 × 0.01 = 9,000.
				var markup = price * (1 + xMakingPercent + xBenefitPercent) * .01;

				// Decimal units round up to 0.01 and whole units round down. Example: a remainder
				// of 250,000 at a price of 120,000 gives 2.09 (250,800) for a decimal unit or 2
				// for a whole unit.
				var qty = unitAllowDecimal ? Math.Ceiling((remainingTransaction / price) * 100) / 100 : Math.Floor((remainingTransaction / price));

				if (qty <= 0) continue;

				double adjustedTransaction = Math.Round(qty * price);
				double adjustedDiscount = 0;

				// On the last good the quantity grows one step at a time until it covers the
				// remainder, capped at 10,000. If the overshoot then exceeds the markup, it steps
				// back once, and throws if the overshoot is still too large.
				if (goodNode == goodNodes.Last())
				{
					while (adjustedTransaction < remainingTransaction && remainingTransaction - adjustedTransaction > 0)
					{

						qty += unitAllowDecimal ? 0.01 : 1;
						qty = Math.Round(qty, 2, MidpointRounding.AwayFromZero);
						adjustedTransaction = Math.Round(qty * price);

						if (qty > 10000)
						{
							throw new Exception("افزایش بیش از حد تعداد برای تطبیق مبلغ!");
						}
					}
					adjustedDiscount = Math.Max(0, adjustedTransaction - remainingTransaction);
					if (adjustedDiscount > markup)
					{
						qty -= unitAllowDecimal ? 0.01 : 1;
						qty = Math.Round(qty, 2, MidpointRounding.AwayFromZero);
						adjustedTransaction = Math.Round(qty * price);
						adjustedDiscount = Math.Max(0, adjustedTransaction - remainingTransaction);
						if (adjustedDiscount > markup)
						{
							throw new Exception($"تخفیف {adjustedDiscount:N0} تومان برای کالا '{item.Good.Name}' بیش از حد مجاز است. لطفاً کالا را تغییر دهید.");
						}
					}
				}
				else
				{
					// On earlier goods an overshoot becomes the item's discount when it is within
					// the markup; otherwise the good is skipped. Example: an overshoot of 800
					// under a 9,000 ceiling becomes an 800 discount.
					if (adjustedTransaction > remainingTransaction)
					{
						adjustedDiscount = adjustedTransaction - remainingTransaction;
						if (adjustedDiscount > markup)
						{
							continue; //Use the next Good Node
						}
						adjustedTransaction = remainingTransaction + adjustedDiscount;
					}
				}


				item.InputQtyForBinding = Math.Round(qty, 2, MidpointRounding.AwayFromZero); 
				item.UnitAmount = price;
				item.ItemDiscount = adjustedDiscount;
				item.DiscountType = EDiscountType.Amount;
				item.CalcUnitAmount();

				saleDoc.AddItem(item);
				// The remainder drops by the net charged amount and never goes below 0. Example:
				// 250,000 - 250,800 + 800 = 0.
				remainingTransaction = Math.Max(0, remainingTransaction - adjustedTransaction + adjustedDiscount);
			}


			// Recomputes the rounded net total from unit amount, quantity and discount, then moves
			// any difference from the debit into the last item's discount, never below 0.
			var actualSum = saleDoc.Items.Sum(i => Math.Round(i.UnitAmount * i.InputQtyForBinding - i.ItemDiscount));

			var differenceAmount = Math.Round( (transaction?.Debit??0) - actualSum);
			if (Math.Abs(differenceAmount) > 0)
			{
				var lastSaleDocItem = saleDoc.Items.LastOrDefault();

				if (lastSaleDocItem != null)
				{
					lastSaleDocItem.ItemDiscount = Math.Round(lastSaleDocItem.ItemDiscount - differenceAmount,0);
					if (lastSaleDocItem.ItemDiscount < 0)
					{
						lastSaleDocItem.ItemDiscount = 0;
					}
					lastSaleDocItem.CalcUnitAmount();
				}
			}

			// After that correction, a total more than 1 away from the debit, or a document with
			// no items, fails the import.
			if (Math.Abs(saleDoc.Items.Sum(i => Math.Round(i.UnitAmount * i.InputQtyForBinding - i.ItemDiscount)) - (transaction?.Debit??0)) > 1)
			{
				throw new Exception("مجموع مبالغ کالاها با مبلغ تراکنش تطابق ندارد.");
			}

			if ((saleDoc.Items?.Count ?? 0) == 0)
			{
				throw new Exception($"برای تراکنش با مبلغ {transaction.Debit} در تاریخ {saleDoc.DocDate} کالایی یافت نشد");

			}
		}
        #endregion


    }
}
