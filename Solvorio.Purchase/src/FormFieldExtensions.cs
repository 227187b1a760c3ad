/*
 * Builds the filter side panels for purchase document lists. Each method chains filter fields onto
 * an IFormFieldContainer, attaches one or more FormView column layouts, and registers an async
 * requery callback that turns the fields' conditions into a proxy list. Conditions are query-text
 * strings in which "{0}" stands for the alias of the queried entity. Field names set here, such as
 * "Good", "DocDate", "WithReject" and "Remined", are read back by name inside condition lambdas
 * and requery callbacks, so a renamed field silently breaks those lookups. The Good and agent
 * overloads all funnel into ConditionParam, and the agent field is skipped when UsePurchaseAgent
 * is off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using static Solvorio.Common.ViewColumn;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Tree;
using Solvorio.Treasury;

namespace Solvorio.Purchase
{
	/// <summary>
	/// Stateless extension methods. Every method returns a container so that calls can be chained,
	/// but some return source unchanged when a feature flag turns the field off.
	/// </summary>
	public static class FormFieldExtensions
	{
		/// <summary>
		/// Used for inquiries, orders, invoices and reject invoices. Type tests on purchaseDocType
		/// decide which fields, columns and payment totals appear. The status-field tests use
		/// purchaseDocType.BaseType, while the column tests use purchaseDocType itself.
		/// </summary>
		public static IFormFieldContainer AddPurchaseDocSideView(this IFormFieldContainer source, Type purchaseDocType)
		{
			// The idle status is shown only when the base type does not derive from
			// CPurchaseInvoiceBase. Idle is allowed only when all three hold: the manager setting
			// is on, the base type is an invoice base, and the base type is not a reject invoice.
			var sideView = source.AddDocDate("{0}.GenericDoc.DocDate")
								 .AddDocNo("{0}.GenericDoc.DocNo")
								 .AddDocKind("{0}.GenericDoc.DocKind")
								 .AddCurrency("{0}.GenericDoc.CurrentCurrency")
								 .AddDocStatus("{0}.GenericDoc.DocStatus", showIdleDocStatus: !typeof(CPurchaseInvoiceBase).IsAssignableFrom(purchaseDocType.BaseType),
												allowIdle: CPurchaseMgr.PurchaseDocAllowIdle && typeof(CPurchaseInvoiceBase).IsAssignableFrom(purchaseDocType.BaseType) && !typeof(CPurchaseRejectInvoice).IsAssignableFrom(purchaseDocType.BaseType))
								 .AddVendor()
								 .AddCity("{0}.Vendor.City")
								 .AddAccount(EAccountType.Cost, "place", multiselect: true)
								 .AddAccount(EAccountType.Project, "project", multiselect: true);

			// Adds the vendor's own invoice date and number. Each falls back to the document's
			// date or number when the vendor value is empty or zero. DocNo is cast to Int64 so
			// that both branches of the case expression yield the same type.
			if (typeof(CPurchaseInvoiceBase).IsAssignableFrom(purchaseDocType.BaseType))
			{
				sideView.AddDocDate("case when IsNull({0}.SaleInvoiceDate, '')='' then {0}.GenericDoc.DocDate else {0}.SaleInvoiceDate end", endOfDate: null, name: "SellerDocDate", title: "تاريخ فاکتور فروشنده".Translate())
						.AddDocNo("case when IsNull({0}.SaleInvoiceNo, 0)=0 then Cast({0}.GenericDoc.DocNo As Int64) else {0}.SaleInvoiceNo end", name: "SellerDocNo", title: "شماره فاکتور فروشنده".Translate());
			}
			// The agent field is added only when UsePurchaseAgent is on. Otherwise
			// AddPurchaseAgent returns the container unchanged and the chain continues.
			sideView.AddPurchaseAgent("{0}.PurchaseAgent", default(ESelectionMode), true)
					.AddPurchaseGood(c =>
					{
						// The lambda runs at query time, so it reads whichever view is current
						// then. In any view other than "Detail", rows are documents, so the good
						// filter is wrapped in an Exists over that document's CPurchaseDocItem
						// rows.
						if(!(sideView?.IsCurrentView("Detail") ?? false))
						{
							return Condition.Exists<CPurchaseDocItem>("{0}.PurchaseDoc", sideView["Good"].Control.GetCondition("{0}.Good", multi: true, like: false), "{0}");
						}
						// In the Detail view each row is an item, so the good filter applies
						// directly to the item's "good" alias, with no Exists.
						return sideView["Good"]?.Control.GetCondition("good", multi: true, like: false);
					}, default(ESelectionMode), true)
					.AddText("Dsc", "شرح شامل".Translate(),
					 v => Condition.MergeOr(
						Condition.MakeLike("{0}.GenericDoc.Comments", v?.ToString()), 
						Condition.MakeLike("{0}.Hint", v?.ToString()),
						Condition.Exists<CPurchaseDocItem>("{0}.PurchaseDoc", 
											  Condition.MakeLike("{0}.Dsc", v?.ToString()), 
											  "{0}")))
					.AddDocDate("isnull(refDoc.DocDate,0)", endOfDate: null, name: "RefDocDate", title: "تاريخ مرجع".Translate())
					.AddRefDocNo("isnull(refDoc.DocNo,0)")
					.AddDocKind("isnull(refDoc.DocKind,1)", name: "RefDocKind", title: "شعبه مرجع".Translate())
					.AddCurrency("refDoc.CurrentCurrency", name: "RefDocCurrency", title: "ارز مرجع".Translate())
					;
			// The Master view holds one row per document. Optional columns are appended below
			// according to the document type and the configuration flags.
			var view = new FormView { Name = "Master", Title = "اصلي" }
						.AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), 70))
						.AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), 90))
						.AddColumn(new ViewColumn("VendorName", "فروشنده".Translate(), typeof(string), 100, redundant: true))
						.AddColumn(new ViewColumn("VendorCity", "شهر".Translate(), typeof(string), 50, hidden: true))
						.AddColumn(new ViewColumn("VendorAddress", "آدرس".Translate(), typeof(string), 60, hidden: true));
			// The vendor invoice number and date columns are added only when the type itself is a
			// CPurchaseInvoice or derives from it. Both start hidden.
			if (typeof(CPurchaseInvoice).IsAssignableFrom(purchaseDocType))
			{
				view.AddColumn(new ViewColumn("SaleInvoiceNo", "شماره فاكتور فروشنده".Translate(), typeof(long), 70, hidden: true))
					.AddColumn(new ViewColumn("SaleInvoiceDate", "تاريخ فاكتور فروشنده".Translate(), typeof(string), 83, hidden: true));
			}
			if(CPurchaseMgr.UsePurchaseAgent)
			{
				view.AddColumn(new ViewColumn("PurchaseAgentName", "كارپرداز".Translate(), typeof(string), 100, redundant: true));
			}
			view.AddColumn(new ViewColumn("Comments", "توضيح".Translate(), typeof(string), 50, redundant: true));
			// The status column is left out when the UseChabok configuration flag is set. The
			// Detail view below follows the same rule.
			if (!AppConfig.Instance(false).UseChabok)
				view.AddColumn(new ViewColumn("DocStatusTitle", "وضعيت".Translate(), typeof(string), 85));
			if(typeof(CPurchaseInquiry).IsAssignableFrom(purchaseDocType))
			{
				// Each space in the title is replaced with U+200C (zero-width non-joiner), so the
				// column header contains no space characters.
				view.AddColumn(new ViewColumn("RefDocNoTitle", "شماره درخواست".Translate().Replace(" ", "\u200C"), typeof(string), 90))
					.AddColumn(new ViewColumn("DerivedPurchaseOrderCount", CPurchaseMgr.PurchaseOrderTitle.Replace(" ", "\u200C"), typeof(string), 75))
					.AddColumn(new ViewColumn("DerivedPurchaseInvoiceCount", CPurchaseMgr.PurchaseInvoiceTitle.Replace(" ", "\u200C"), typeof(string), 75));
			}
			// Orders and every invoice-base type show their reference document. Inquiries get
			// their own reference column in the block above.
			if (typeof(CPurchaseOrder).IsAssignableFrom(purchaseDocType) || typeof(CPurchaseInvoiceBase).IsAssignableFrom(purchaseDocType))
			{
				view.AddColumn(new ViewColumn("RefDocNoTitle", "شماره مرجع".Translate(), typeof(string), 75))
					.AddColumn(new ViewColumn("RefDocDate", "تاريخ مرجع".Translate(), typeof(string), 83));
			}
			// An order shows how many invoices were derived from it. A plain invoice instead shows
			// its derived reject invoices and hidden account-code columns.
			if (typeof(CPurchaseOrder).IsAssignableFrom(purchaseDocType))
			{
				view.AddColumn(new ViewColumn("DerivedPurchaseInvoiceCount", CPurchaseMgr.PurchaseInvoiceTitle.Replace(" ", "\u200C"), typeof(string), 75));
			}
			else if(typeof(CPurchaseInvoice).IsAssignableFrom(purchaseDocType))
			{
				view.AddColumn(new ViewColumn("DerivedRejectInvoiceCount", CPurchaseMgr.PurchaseRejectInvoiceTitle.Replace(" ", "\u200C"), typeof(string), 85))
					.AddColumn(new ViewColumn("VendorSubSbCode", "تفصيلي".Translate(), typeof(string), 85, hidden: true))
					.AddColumn(CKernelMgr.Instance().UseCenter ? new ViewColumn("CenterCode", "مركزهزينه".Translate(), typeof(string), 85, hidden: true) : null)
					.AddColumn(CKernelMgr.Instance().UsePlace ? new ViewColumn("PlaceCode", "محل".Translate(), typeof(string), 85, hidden: true) : null)
					.AddColumn(CKernelMgr.Instance().UseProject ? new ViewColumn("ProjectCode", "پروژه".Translate(), typeof(string), 85, hidden: true) : null);
			}
			// Gives a customization hook the chance to add columns. Because it runs here, its
			// columns land after the type-specific ones and before the totals.
			CKernelMgr.HandleBizCustomization.Handle(null, "ucPurchaseDocs.GenerateCustomColumns", view);
			// The total-quantity column is optional and hidden by default. Its type is string, yet
			// it is still marked sumable.
			if (CPurchaseMgr.ShowFactorTotalQty)
			{
				view.AddColumn(new ViewColumn("TotalQty", "جمع مقدار".Translate(), typeof(string), sumable: true, format: CKernelMgr.Instance().QtyDecimalFormat, width: 90, hidden: true));
			}
			view.AddColumn(new ViewColumn("TotalWeight", "وزن".Translate(), typeof(double), format: CKernelMgr.Instance().QtyDecimalFormat, width: 90, sumable: true))
				.AddColumn(new ViewColumn("AttachmentCount", "پيوست".Translate(), typeof(int), width: 60))
				.AddColumn(CKernelMgr.Instance().UseMultiCurrency
						   ? new ViewColumn("CurrentCurrencySymbol", "ارز".Translate(), typeof(string), 60)
						   : null)
				.AddColumn(new ViewColumn("Amount", "مبلغ".Translate(), typeof(double), width: 110, format: CKernelMgr.Instance().DecimalFormat, sumable: true, hidden: true))
				.AddColumn(AppConfig.Instance(false).CultureIsFa
						   ? new ViewColumn("TaxAndTollAmount", "ماليات و عوارض".Translate(), typeof(double), format: CKernelMgr.Instance().DecimalFormat, width: 110, sumable: true, hidden: true)
						   : null)
				.AddColumn(new ViewColumn("PurchaseDocAmount", "مبلغ کل".Translate(), typeof(double), width: 110, format: CKernelMgr.Instance().DecimalFormat, sumable: true));
			// Because && binds tighter than ||, this reads (reject invoice AND starred receive
			// subject) OR starred pay subject. Any type with a starred pay subject therefore gets
			// the payable, paid and remain columns.
			if (typeof(CPurchaseRejectInvoice).IsAssignableFrom(purchaseDocType) && CTreasuryMgr.HasStaredRcvSbj(purchaseDocType) ||
				CTreasuryMgr.HasStaredPaySbj(purchaseDocType))
			{
				view.AddColumn(new ViewColumn("CreditPayable", "قابل پرداخت".Translate(), typeof(double), sumable: true, width: 110, format: CKernelMgr.Instance().DecimalFormat))
					.AddColumn(new ViewColumn("Paid", "پرداخت شده".Translate(), typeof(double), sumable: true, width: 110, format: CKernelMgr.Instance().DecimalFormat))
					.AddColumn(new ViewColumn("Remain", "مانده".Translate(), typeof(double), sumable: true, width: 110, format: CKernelMgr.Instance().DecimalFormat));
			}
			sideView.AddView(view);

			// The Detail view holds one row per item line. It repeats the document number, date
			// and vendor so that each line can be identified.
			var sideView2 = new FormView { Name = "Detail", Title = "سطرها" }
							.AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), 70))
							.AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), 90))
							.AddColumn(!AppConfig.Instance(false).UseChabok ? new ViewColumn("DocStatusTitle", "وضعيت".Translate(), typeof(string), 70) : null)
							.AddColumn(new ViewColumn("VendorName", "فروشنده".Translate(), typeof(string), 100, redundant: true))
							.AddColumn(new ViewColumn("ItemRowNo", "رديف".Translate(), typeof(long), 60))
							.AddColumn(new ViewColumn("ItemGoodName", "كالا".Translate(), typeof(string), 90, redundant: true))
							.AddColumn(new ViewColumn("ItemWeight", "وزن".Translate(), typeof(double), 60))
							.AddColumn(new ViewColumn("ItemInputQtyOrPackCount", "مقدار/تعداد".Translate(), typeof(double), format: CKernelMgr.Instance().QtyDecimalFormat, sumable: true, width: 60))
							.AddColumn(new ViewColumn("ItemUnitOrPackingName", "واحد".Translate(), typeof(string), 60))
							.AddColumn(new ViewColumn("ItemUnitAmount", "في".Translate(), typeof(double), format: CKernelMgr.Instance().QtyDecimalFormat, sumable: true, width: 60))
							.AddColumn(new ViewColumn("ItemDiscountAmount", "تخفيف".Translate(), typeof(double), format: CKernelMgr.Instance().DecimalFormat, sumable: true, width: 60))
							.AddColumn(new ViewColumn("ItemAmount", "مبلغ".Translate(), typeof(double), format: CKernelMgr.Instance().DecimalFormat, sumable: true, width: 120))
							.AddColumn(CKernelMgr.Instance().UseMultiCurrency
									   ? new ViewColumn("CurrentCurrencySymbol", "ارز".Translate(), typeof(string), 60)
									   : null)
							.AddColumn(new ViewColumn("ItemDsc", "شرح سطر".Translate(), typeof(string), 200, redundant: true))
							.AddColumn(new ViewColumn("Comments", "توضيح".Translate(), typeof(string), 50, redundant: true))
							.AddColumn(CPurchaseMgr.UsePurchaseAgent ? new ViewColumn("PurchaseAgentName", "كارپرداز".Translate(), typeof(string), 70, hidden: true) : null);
			sideView.AddView(sideView2);

			// The Detail flag tells the loader to return item-level proxies. The fields' own
			// condition is merged with CAbstractPurchaseDoc.UserCondition before loading.
			sideView.OnRequeryAsync(async (fc) =>
			{
				var detail = sideView?.IsCurrentView("Detail") ?? false;
				var condition = Condition.Merge(fc.GetCondition(), CAbstractPurchaseDoc.UserCondition("{0}"), true);
				return await CAbstractPurchaseDoc.GetPurchaseDocProxiesAsync(purchaseDocType, condition, detail);
			});
			return sideView;
		}

		/// <summary>
		/// Builds the filter side view for purchase requests. It has a single Master view, and its
		/// requery passes the merged field condition to CPurchaseReq.GetPurchaseReqProxies.
		/// </summary>
		public static IFormFieldContainer AddPurchaseReqSideView(this IFormFieldContainer source, Type purchaseReqType, ITreeFactory purchaseAgentFactory)
		{
			// The DocDate field starts with an empty DateRange. The Unrefed lambda below reads
			// this field's FromValue.
			var sideView = source.AddDocDate("gd.DocDate", defaultValue: new DateRange("",""))
								 .AddDocDate("gd.ConfirmDate", name: "ConfirmDate", title: "تاريخ تاييد".Translate(), endOfDate: true)
								 .AddDocNo("gd.DocNo")
								 .AddCheck("Confirmed", "تاييد شده".Translate(), v => "gd.DocStatus > " + 1, true, c => c.Enabled = false)
								 .AddCheck("Unrefed", "اقدام نشده".Translate(),
									v =>
									{
										// Builds the inner filter before v is checked. It selects
										// referenced request IDs from documents that have a
										// reference and whose own date passes the From value of
										// the DocDate field.
										var cnd = Condition.Merge("IsNull(rdd.ID, 0)<>0",
																 Condition.Make("dd.DocDate", source["DocDate"].Control.FromValue?.ToString()));
                                        // When the box is unchecked, no condition is added.
                                        if (!(bool)v)
											return null;
                                        // Keeps requests that are referenced by neither an order
                                        // nor an inquiry. Inside the interpolated string, "{{0}}"
                                        // produces a literal "{0}" for the outer alias.
                                        return Condition.Merge(
										$"{{0}}.ID Not In (Select rdd.ID From CPurchaseOrder oo left join oo.GenericDoc dd left join dd.RefDoc rdd Where {cnd})",
										$"{{0}}.ID Not In (Select rdd.ID From CPurchaseInquiry oo left join oo.GenericDoc dd left join dd.RefDoc rdd Where {cnd})"
										);
									}
									)
								 .AddPurchaseAgent("{0}.PurchaseAgent", default(ESelectionMode), true)
								 .AddAccount(EAccountType.Cost, "{0}.Place", multiselect: true)
								 .AddAccount(EAccountType.Project, "{0}.Project", multiselect: true)
								 ;
			// One row per request. The place, project and agent columns appear only when their
			// flags are on. The derived-count columns show how far each request has progressed.
			var view = new FormView { Name = "Master" }
						.AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), width: 70))
						.AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), width: 85))
						.AddColumn(new ViewColumn("ConfirmDate", "تاييد".Translate(), typeof(string), width: 85))
						.AddColumn(new ViewColumn("StockName", "انبار".Translate(), typeof(string), 85))
						.AddColumn(CPurchaseMgr.UsePurchaseAgent
									? new ViewColumn("PurchaseAgentName", "كارپرداز".Translate(), typeof(string), 100, redundant: true)
									: null)
						.AddColumn(CKernelMgr.Instance().UsePlace 
						           ? new ViewColumn("PlaceName", "محل".Translate(), typeof(string), 60, redundant: true) 
						           : null)
						.AddColumn(CKernelMgr.Instance().UseProject 
						           ? new ViewColumn("ProjectName", "پروژه".Translate(), typeof(string), 90, redundant: true) 
						           : null)
						.AddColumn(new ViewColumn("Comments", "توضيح".Translate(), typeof(string), 200, redundant: true))
						.AddColumn(new ViewColumn("DerivedPurchaseInquiryCount", CPurchaseMgr.PurchaseInquiryTitle.Replace(" ", "\u200C"), typeof(int), 75))
						.AddColumn(new ViewColumn("DerivedPurchaseOrderCount", CPurchaseMgr.PurchaseOrderTitle.Replace(" ", "\u200C"), typeof(int), 75))
						.AddColumn(new ViewColumn("DerivedPurchaseInvoiceCount", CPurchaseMgr.PurchaseInvoiceTitle.Replace(" ", "\u200C"), typeof(int), 75))
						.AddColumn(new ViewColumn("DocStatusTitle", "وضعيت".Translate(), typeof(string), 80))
						.AddColumn(new ViewColumn("RefDocNo", "شماره مرجع".Translate(), typeof(long), 90))
						.AddColumn(new ViewColumn("AttachmentCount", "پيوست".Translate(), typeof(int), width: 60))
						.AddColumn(new ViewColumn("CreatorName", "تهيه کننده".Translate(), typeof(int), width: 85))
						.AddColumn(new ViewColumn("ConfirmerName", "تاييد كننده کننده".Translate(), typeof(int), width: 85))
						.AddColumn(new ViewColumn("EditorName", "ويرايش کننده".Translate(), typeof(int), width: 85))
						;
			sideView.AddView(view);
			// The first argument is passed as null, and the filter comes only from the fields'
			// merged condition.
			sideView.OnRequeryAsync(async (fc) =>
			{
				return await CPurchaseReq.GetPurchaseReqProxies(purchaseReqType, null, fc.GetCondition());
			});
			return sideView;
		}

		/// <summary>
		/// Builds the filter side view for request compliments. The date field contributes no
		/// condition, because its lambda returns null. Instead, its From and To values are passed
		/// to the loader as strings.
		/// </summary>
		public static IFormFieldContainer AddPurchaseReqComplimentSideView(this IFormFieldContainer source, ITreeFactory purchaseAgentFactory)
		{
			var sideView = source.AddDocDate(name => null)
								 .AddAccount(EAccountType.Cost, "{0}.Place", multiselect: true)
								 .AddAccount(EAccountType.Project, "{0}.Project", multiselect: true)
								 .AddDocStatus("gd.DocStatus", true, false)
								 .AddPurchaseReqComplimentStatus("childRef")
								 ;
			// The status column sits next to the action column, which shows the status computed by
			// the compliment loader.
			var view = new FormView { Name = "Master" }
						.AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), width: 70))
						.AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), width: 85))
						.AddColumn(CKernelMgr.Instance().UsePlace 
						           ? new ViewColumn("PlaceName", "محل".Translate(), typeof(string), 60, redundant: true) 
						           : null)
						.AddColumn(CKernelMgr.Instance().UseProject 
						           ? new ViewColumn("ProjectName", "پروژه".Translate(), typeof(string), 90, redundant: true) 
						           : null)
						.AddColumn(new ViewColumn("Comments", "توضيح".Translate(), typeof(string), 200, redundant: true))
						.AddColumn(new ViewColumn("DocStatusTitle", "وضعيت".Translate(), typeof(string), 80))
						.AddColumn(new ViewColumn("PurchaseReqComplimentStatus", "اقدام".Translate(), typeof(string), 80))
						.AddColumn(new ViewColumn("RefDocNo", "شماره مرجع".Translate(), typeof(long), 90))
						.AddColumn(new ViewColumn("AttachmentCount", "پيوست".Translate(), typeof(int), width: 60))
						.AddColumn(new ViewColumn("CreatorName", "تهيه کننده".Translate(), typeof(int), width: 85))
						.AddColumn(new ViewColumn("EditorName", "ويرايش کننده".Translate(), typeof(int), width: 85))

						;
			sideView.AddView(view);
			sideView.OnRequeryAsync(async (fc) =>
			{
				// Reads the DocDate range directly from the container, because that field adds
				// nothing to GetCondition.
				return await CPurchaseReqCompliment.GetPurchaseReqComplimentProxies(null, fc["DocDate"].Control.FromValue?.ToString(), fc["DocDate"].Control.ToValue?.ToString(), fc.GetCondition());
			});
			return sideView;
		}

		/// <summary>
		/// Adds the action check-list only when UseInventory is on. Otherwise the container is
		/// returned unchanged. refDocAlias names the reference column that the terms test.
		/// </summary>
		public static IFormFieldContainer AddPurchaseReqComplimentStatus(this IFormFieldContainer source, string refDocAlias, string name = null, string title = null)
		{
			if (AppConfig.Instance(false).UseInventory)
			{
				return source.AddCheckList(name ?? "PurchaseReqComplimentStatus", title ?? "اقدام".Translate(),
#pragma warning disable IDE0011 // Add braces
					v =>
					{
						// When nothing is checked, or the value is not an object array, the result
						// is an empty string and no filter is applied.
						if (!(v is object[] opts && opts.Any())) return "";
						// Sums the checked option values as bit flags. This equals a bitwise OR
						// only while each enum value is a distinct bit. For example, checking 1
						// and 4 gives 5, which selects the first and third terms.
						int optValue = (v is object[] opts2 && opts2.Any()) ? opts2.Sum(s => Convert.ToInt16($"{s}")) : 0;
						// The meanings are: 0x01 is open and unreferenced, 0x02 is referenced
						// through refDocAlias, and 0x04 is closed without a reference.
						string extraCondition = "";
						// Each set bit in the order 0x01, 0x02, 0x04 adds its own term, and the
						// terms of all checked options are joined with MergeOr.
						if ((optValue & 0x01) != 0)
							extraCondition = Condition.Merge("{0}.IsClosed = 0", $"IsNull({refDocAlias}, 0) = 0");
						// Referenced rows match whether or not they are closed.
						if ((optValue & 0x02) != 0)
							extraCondition = Condition.MergeOr(
												$"IsNull({refDocAlias}, 0) != 0",
												extraCondition
											);
						// For 5, this yields MergeOr(closed-unreferenced, open-unreferenced), so
						// every unreferenced request matches.
						if ((optValue & 0x04) != 0)
							extraCondition = Condition.MergeOr(
												Condition.Merge($"IsNull({refDocAlias}, 0) = 0", "{0}.IsClosed = 1"),
												extraCondition
						    					);
						return extraCondition;
					},
#pragma warning restore IDE0011 // Add braces
					new LookupInfo
					{
						ValueMember = "Value",
						DisplayMember = "Text",
						DataSource = CalrenorOther.EnumToTextValue<EPurchaseReqComplimentStatus, int>(0)
					},
					null,
					c => c.Visible = AppConfig.Instance(false).UseInventory);
			}
			else return source;
		}

		/// <summary>
		/// Builds a review side view. The filter state is copied into reviewInfo.Master.ParamDic by
		/// a BuildDicParam handler, and requery then calls GetListAsync with that dictionary.
		/// </summary>
		public static IFormFieldContainer AddPurchaseReviewSideView(this IFormFieldContainer source, ReviewInfo reviewInfo, Action<Dictionary<string, object>> setOtherDicReviewParam)
		{
			var sideView = source
							.AddDocDate("{0}.GenericDoc.DocDate", name: "DocDate", title: "تاريخ فاکتور".Translate())
							.AddDocNo("{0}.GenericDoc.DocNo", name: "DocNo", title: "شماره فاکتور".Translate())
							.AddDocKind("{0}.GenericDoc.DocKind")
							.AddCheck("WithReject", "شامل برگشت از خريد".Translate(),
								v => null)
							;
			// The vendor filter appears only when the review master is not "Good".
			if (reviewInfo.Master.Name == "Good")
				sideView.AddVendor();
			sideView.AddDocStatus("{0}.GenericDoc.DocStatus", showIdleDocStatus: false, allowIdle: true)
					.AddCheck("WithTurn", "گردش دار".Translate(), v => null)
					;
			if (reviewInfo.Master.Name != "Good")
			{
				sideView.AddCheck("Remined", "مانده دار".Translate(),
								v => null);
			}
			// Registered on source rather than on sideView.
			source.OnRequeryAsync(async v =>
			{
				// BuildDicParam must run first, so that ParamDic reflects the current field values
				// before the list is fetched.
				reviewInfo.Master.BuildDicParam();
				return await reviewInfo.Master.GetListAsync?.Invoke(reviewInfo.Master.ParamDic);
			});
			// The handler clears and refills the shared dictionary on every requery, so values
			// left over from an earlier run never linger.
			reviewInfo.Master.BuildDicParam += () =>
			{
				var docCondition = source.GetCondition();

				var filterDict = source.GetValues("WithReject", "WithTurn", "Remined");
				// A null field value becomes false. withReject and withTurn stay boxed objects,
				// while remined is cast to bool.
				object withReject = ((filterDict["WithReject"])??false),
				     withTurn = ((filterDict["WithTurn"])??false);
				bool remined = filterDict.ContainsKey("Remined") && (bool)((filterDict["Remined"])??false);
				var dic = reviewInfo.Master.ParamDic;
				dic.Clear();
				// Consumers read these exact keys. Note that the field "Remined" is stored under
				// the key "remained".
				dic["factory"] = reviewInfo.TreeFactory;
				dic["docCnd"] = docCondition;
				dic["withReject"] = withReject;
				dic["withTurn"] = withTurn;
				dic["remained"] = remined;
				// Runs last, so callers can add keys or overwrite the ones set above.
				setOtherDicReviewParam?.Invoke(dic);
			};
			return source;
		}

		/// <summary>
		/// Wraps the alias string in a ConditionParam and forwards the call to the ConditionParam
		/// overload.
		/// </summary>
		public static IFormFieldContainer AddPurchaseGood(this IFormFieldContainer source, string alias, ESelectionMode selectionMode, bool multiselect, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
		{
			return source.AddPurchaseGood(new ConditionParam(alias), selectionMode, multiselect, name, title, initControl);
		}

		/// <summary>
		/// Wraps a condition lambda in a ConditionParam, so the filter can be computed from the
		/// field value at query time.
		/// </summary>
		public static IFormFieldContainer AddPurchaseGood(this IFormFieldContainer source, Func<object, string> condition, ESelectionMode selectionMode, bool multiselect, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
		{
			return source.AddPurchaseGood(new ConditionParam(condition), selectionMode, multiselect, name, title, initControl);
		}

		public static IFormFieldContainer AddPurchaseGood(this IFormFieldContainer source, ConditionParam condition, ESelectionMode selectionMode, bool multiselect, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
		{
			// The default name "Good" is what AddPurchaseDocSideView looks up with
			// sideView["Good"]. The lookup list comes from CPurchaseMgr.GoodFactory.
			return source.Add(new FormField { Name = name ?? "Good", Type = FormFieldType.List, Title = title ?? "کالا".Translate(), Condition = condition, 
                              Lookup = new LookupInfo { Factory = CPurchaseMgr.GoodFactory, SelectionMode = selectionMode, MultiSelect = multiselect }, InitControl = initControl});
		}

		public static IFormFieldContainer AddPurchaseAgent(this IFormFieldContainer source, string alias, ESelectionMode selectionMode, bool multiselect, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
		{
			return source.AddPurchaseAgent(new ConditionParam(alias), selectionMode, multiselect, name, title, initControl);
		}
		
		public static IFormFieldContainer AddPurchaseAgent(this IFormFieldContainer source, Func<object, string> condition, ESelectionMode selectionMode, bool multiselect, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
		{
			return source.AddPurchaseAgent(new ConditionParam(condition), selectionMode, multiselect, name, title, initControl);
		}

		public static IFormFieldContainer AddPurchaseAgent(this IFormFieldContainer source, ConditionParam condition, ESelectionMode selectionMode, bool multiselect, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
		{
			// When agents are disabled, the container comes back unchanged, so callers can chain
			// without checking the flag.
			if (!CPurchaseMgr.UsePurchaseAgent)
				return source;
			// The agent is added as a person field, using the IPurchaseAgent factory cast to
			// ITreeFactory. Its default name is "PurchaseAgent".
			return source.AddPerson(condition, selectionMode, multiselect, (ITreeFactory)CPersonMgr.GetFactory<IPurchaseAgent>(), name: name ?? "PurchaseAgent", title: title ?? "کارپرداز".Translate(),  initControl: initControl);
		}
	}
	}
