/*
 * Builds the filter side panels and result views for the sale screens, each as a fluent extension
 * on an IFormFieldContainer. Each method adds filter fields whose lambdas turn the user's
 * selections into query condition text using "{0}" as the alias placeholder, then registers an
 * OnRequeryAsync callback that merges those conditions and runs the search. AddSaleDocSideView
 * also builds a "Master" view with one row per document and a "Detail" view with one row per item,
 * choosing columns from the document type and from global settings. The two review methods do not
 * search directly: their requery callback first invokes the master's BuildDicParam delegate, which
 * fills the shared ParamDic, and then passes that dictionary to GetListAsync.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Good;
using Solvorio.Tree;
using Solvorio.Treasury;
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Resource;
using Solvorio.AccessControl;

namespace Solvorio.Sale
{
    public static class FormFieldExtensions
    {
        /// <summary>
        /// Sets up the sale bond panel, which has a document date range and a payment status
        /// filter; its requery callback reads both fields directly and passes them to
        /// CSaleBond.GetListAsync.
        /// </summary>
        public static IFormFieldContainer AddSaleBondSideView(this IFormFieldContainer source) =>
            source.
            AddDocDate("").
            AddRcvPayDocStatus(null, false, "{0}.Status").
            OnRequeryAsync(async fc =>
            {
                // The Status control's value is an object[] when one or more statuses are
                // selected; every element is cast to int.
                object s = ((ICalrenorControl)fc["Status"].Control).Value;

                // The selected status values are added together into one state number, so with
                // values 1 and 4 selected the state is 5. The summing step is only meaningful when
                // each status value is a separate bit.
                int state;
                if (s is object[]) {
                    state = (s as object[]).Sum(i => (int)i);
                }  
                else
                {
                    // When nothing is selected, or the value is not an array, state 0 is passed.
                    state = 0;
                }

                // Each bound of the date range is passed as a string, or as null when the bound is
                // empty; the dates are not checked here.
                string fromValue = ((object)fc["DocDate"].Control.FromValue)?.ToString();
                string toValue = ((object)fc["DocDate"].Control.ToValue)?.ToString();

                return await CSaleBond.GetListAsync(fromValue, toValue, state);
            });

        /// <summary>
        /// Builds the full search panel for one kind of sale document. xSaleDocType decides which
        /// filters and columns appear, extraJoin and extraColumns are passed unchanged to the
        /// search, and processor is handed to SearchSaleDocsAsync for the proxies it returns. The
        /// container that is returned holds the filters, a Master view and a Detail view.
        /// </summary>
        public static IFormFieldContainer AddSaleDocSideView(
            this IFormFieldContainer source,
            Type xSaleDocType,
            string extraJoin,
            IList<string> extraColumns = null,
            bool countDrivedDocs = true,
            SaleDocProxyProcessor processor = null)
        {
            // IsAssignableFrom also matches subclasses, so more than one of these flags can be
            // true for a single type. The else-if chain near the end checks them in a fixed order
            // and uses only the first flag that matches.
            bool isOrder = typeof(CProforma).IsAssignableFrom(xSaleDocType);
            bool withDelvSheet = typeof(CSaleOrder).IsAssignableFrom(xSaleDocType);
            bool isInvoice = typeof(CInvoice).IsAssignableFrom(xSaleDocType);
            bool isRejInv = typeof(CRejectInvoice).IsAssignableFrom(xSaleDocType);
            bool isDelSheet = typeof(CDeliverySheet).IsAssignableFrom(xSaleDocType);
            bool isDelPermit = typeof(CDeliveryPermit).IsAssignableFrom(xSaleDocType);
            bool deliveryAgentAllowed = isInvoice && CMarketMgr.UseDeliveryAgent;
            // The Detail view shows the wage and benefit columns only when the tax document
            // patterns include the solitary wage-and-benefit setting. A null pattern list counts
            // as false.
            bool showWageAndBenefit = CMarketMgr.Instance().TaxGovDocPatterns?.Any(x => x == ETaxGovDocInp.SaleDocWageBenefitSolitarySetting) ?? false;

            // Extra status choices are added on top of the usual statuses. NonFactor is offered
            // for every type except invoices and reject invoices. Remained and NoRemained are
            // offered only when the type has a starred receive subject, which is the same test
            // that adds the Paid and Remain columns further down.
            IEnumerable<TextValue> extraStatusItems =
                (isInvoice || isRejInv
                    ? new TextValue[0]
                    : new[] { new TextValue("بدون فاکتور".Translate(), "NonFactor") })
                .Union(CTreasuryMgr.HasStaredRcvSbj(xSaleDocType)
                    ? new[]
                    {
                        new TextValue("مانده دار".Translate(), "Remained"),
                        new TextValue("تسويه".Translate(), "NoRemained")
                    }
                    : new TextValue[0]);

            // Each filter field below contributes its own condition, and fc.GetCondition()
            // combines them at requery time.
            IFormFieldContainer sideView = source.AddDocDate()
                .AddDocNo()
                .AddDocKind()
                .AddCurrency()
                .AddDocStatus(n =>
                {
                    // Anything that is not an object[] means nothing was selected, and the empty
                    // string adds no status filter.
                    if (!(n is object[] s))
                        return "";

                    // The remaining balance is the payable amount minus Paid. Invoices use
                    // DebitPayable and every other type uses PersistPayableAmount, so for an
                    // invoice the expression is "(({0}.DebitPayable) - ({0}.Paid))".
                    string remained = isInvoice ? "DebitPayable" : "PersistPayableAmount";
                    remained = "(({0}." + remained + ") - ({0}.Paid))";

                    // Selected string items that start with "::" are raw condition fragments. The
                    // prefix is removed and the fragments are joined with AND, so "::a" and "::b"
                    // become "a AND b".
                    string rawConditions = CalrenorString.ConcatNonEmpty(" AND ",
                        s.OfType<string>().Where(x => x.StartsWith("::")).Select(x => x.Substring(2)));

                    // NonFactor keeps only documents that no CInvoice refers to through
                    // GenericDoc.RefDoc. Remained and NoRemained are joined with OR, so selecting
                    // both adds "> 0 OR <= 0" and the balance stops filtering anything. The result
                    // is then merged with the raw fragments.
                    string conditions = Condition.Merge(
                        s.Any(i => i.ToString() == "NonFactor") ? "not exists (Select sdi.ID From CInvoice sdi where sdi.GenericDoc.RefDoc={0})" : "",
                        Condition.MergeOr(
                            s.Any(i => i.ToString() == "Remained") ? remained + " > 0" : "",
                            s.Any(i => i.ToString() == "NoRemained") ? remained + " <= 0" : ""),
                        rawConditions);

                    // The integer items are combined by CalrenorOther.GetOrValue into a value for
                    // the DocStatus mask. The Idle flag and the extra conditions are passed to
                    // MakeBitMaskOrIdle together with it.
                    bool isIdle = s.Any(x => x.ToString() == "Idle");
                    return Condition.MakeBitMaskOrIdle<EDocStatus>("{0}.GenericDoc.DocStatus",
                        CalrenorOther.GetOrValue(s.OfType<int>()), isIdle, conditions);
                },
                !isInvoice && !isRejInv,
                CSaleMgr.SaleDocAllowIdle || CPersistable.Exist(xSaleDocType, Condition.GetInActiveCondition("{0}"), null),
                extraStatusItems)
                .AddCustomer(tree: () => CSaleMgr.Instance().GetCustomerTree(false))
            ;

            // In this mode the start of the DocDate range is set to today's Shamsi date. It is
            // written into source["DocDate"].Value, not sideView.
            if (AccessMgr.UseMarketAsVasetUserIsAdmin)
                (source["DocDate"].Value as object[])[0] = CalrenorDateTime.ShamsiToday();

            if (!AccessMgr.UseMarketAsVaset)
                sideView.AddPersonWorkType("{0}.Customer.WorkType");

            sideView.AddCity("{0}.Customer.City")
                .AddAccount(EAccountType.Place, "plc", ESelectionMode.Single, true)
                .AddAccount(EAccountType.Project, "prj", ESelectionMode.Single, true);

            // The sale agent filter is left out for delivery sheets and for users who are a sale
            // agent themselves, meaning CurrentSaleAgent is not null.
            if (!isDelSheet && CPersonMgr.Instance().CurrentSaleAgent == null)
                sideView.AddSaleAgent("agent");

            if (AccessMgr.UseMarketAsVaset)
            {
                if (CPersonMgr.Instance().CurrentSaleAgent == null)
                    sideView.AddPersonWorkType("{0}.Agent.WorkType");

                sideView.AddCheck("MonthlyFirstLastInvoice", "اولين و آخرين هر ماه".Translate(), v => (bool)v ? "" : "", false);
            }

            // In Master view a document matches when any of its items has a selected good, through
            // Exists on CSaleDocItem. In Detail view the good condition applies to the "good"
            // alias on each item row, so only the matching rows appear.
            sideView.AddSaleGood(v =>
                !sideView.IsCurrentView("Detail")
                    ? Condition.Exists<CSaleDocItem>("{0}.SaleDoc", sideView["Good"].Control.GetCondition("{0}.Good", true, false))
                    : sideView["Good"]?.Control.GetCondition("good", true, false));

            if (AppConfig.Instance().UseSalePOS)
            {
                // The barcode field is compared with the document ID, which is why the Master view
                // shows an ID column when barcodes are used.
                sideView.AddNumber("FactorBarcode", "بارکد فاکتور".Translate(), "{0}.ID")
                    .AddPerson("{0}.Cashier", ESelectionMode.None, true, CPersonMgr.GetFactory<ICashier>(), null, "Cashier", "صندوقدار".Translate());

                // The delivery order type and delivery agent filters exist only for invoices when
                // CMarketMgr.UseDeliveryAgent is on, and only in POS mode.
                if (deliveryAgentAllowed)
                    sideView.AddEnum<ESaleOrderType>("DeliveryOrderType", "نحوه تحويل".Translate(), "{0}.OrderType", true)
                        .AddPerson("{0}.DeliveryAgent", ESelectionMode.None, true, CPersonMgr.GetFactory<IShippingAgent>(), null, "DeliveryAgent", "پيک".Translate());
            }

            // Dsc matches when the comments, the hint or any item description is like the text
            // (OR). Dsc2 needs all three to be unlike it, and no item may match (AND with
            // NotExists).
            sideView.AddText("Dsc", "شرح شامل".Translate(), v =>
                    Condition.MergeOr(
                        Condition.MakeLike("{0}.GenericDoc.Comments", v?.ToString()),
                        Condition.MakeLike("{0}.Hint", v?.ToString()),
                        Condition.Exists<CSaleDocItem>("{0}.SaleDoc", Condition.MakeLike("{0}.Dsc", v?.ToString()))))
                .AddText("Dsc2", "شرح شامل نباشد".Translate(), v =>
                    Condition.Merge(
                        Condition.MakeNotLike("{0}.GenericDoc.Comments", v?.ToString()),
                        Condition.MakeNotLike("{0}.Hint", v?.ToString()),
                        Condition.NotExists<CSaleDocItem>("{0}.SaleDoc", Condition.MakeLike("{0}.Dsc", v?.ToString()))))
                .AddDocDate(isOrder ? "{0}.ExpirationDate" : "{0}.ReleaseDate", true, "ExtDate", "تاريخ " + (isOrder ? "اعتبار".Translate() : "تحويل".Translate()), new DateRange("", ""));

            // These reference filters use a refDoc alias. The search must therefore include a join
            // that defines it; in AddEditSaleDocItemsSideView that join is "left join
            // {0}.GenericDoc.RefDoc refDoc".
            sideView.AddRefDocNo("isnull(refDoc.DocNo,0)", true)
                .AddDocKind("isnull(refDoc.DocKind,1)", "RefDocKind", "شعبه مرجع".Translate())
                .AddCurrency("refDoc.CurrentCurrency", propName: "RefDocCurrency", label: "ارز مرجع".Translate())
                .OnRequeryAsync(async fc =>
                {
                    // The view that is active when the search runs decides whether
                    // SearchSaleDocsAsync returns item rows (Detail) or document rows.
                    bool detailView = sideView.IsCurrentView("Detail");
                    // The user's filters are merged with CAbstractSaleDoc.UserCondition, so the
                    // results are always limited by that condition as well.
                    string condition = Condition.Merge(fc.GetCondition(), CAbstractSaleDoc.UserCondition("{0}"), true);
                    // The check field exists only in Vaset mode, so the flag is false in all other
                    // modes. A missing field or a null value also counts as false.
                    bool monthlyFirstLast = AccessMgr.UseMarketAsVaset && (bool)(sideView["MonthlyFirstLastInvoice"]?.Control?.Value ?? false);
                    // The date condition is also passed on its own, next to the merged condition,
                    // so the search gets it separately.
                    string dateCondition = sideView["DocDate"]?.Control?.GetCondition(null, false, false);

                    // The newest documents come first: date descending, then number descending.
                    IList<SaleDocProxy> list = await CSaleMgr.SaleDocTypeFactory.SearchSaleDocsAsync(xSaleDocType, condition, extraJoin,
                        countDrivedDocs, extraColumns,
                        "{0}.GenericDoc.DocDate Desc, {0}.GenericDoc.DocNo Desc", processor,
                        true, detailView, monthlyFirstLast, dateCondition);

                    return list;
                });

            bool showTaxNos = (isInvoice || isRejInv) && CKernelMgr.Instance().ShowTaxID;

            // Conditional columns below pass null to AddColumn instead of a ViewColumn when their
            // setting is off.
            IFormView master = new FormView
            {
                Name = "Master",
                Title = "اصلي",
            }.AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), 70, false, true, false, false))
            .AddColumn(CGoodMgr.Instance().UseBarcode ? new ViewColumn("ID", "باركد".Translate(), typeof(long), 70, false, true, false, false) : null)
            .AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), 90, false, true, false, false))
            .AddColumn(AccessMgr.UseMarketAsVaset ? null : new ViewColumn(isOrder ? "ExpirationDate" : "ReleaseDate", isOrder ? "اعتبار".Translate() : "تحويل".Translate(), typeof(string), 85, false, false, false, false))
            .AddColumn(new ViewColumn("CustomerName", "مشتري".Translate(), typeof(string), 100, true, !AccessMgr.UseMarketAsVaset, false, false))
            .AddColumn(!showTaxNos ? new ViewColumn("CustomerSSN", "كد/شناسه ملي", typeof(string), 90, false, false, false, false) : null)
            .AddColumn(new ViewColumn("CustomerCity", "شهر".Translate(), typeof(string), 50, false, false, false, false))
            .AddColumn(new ViewColumn("CustomerAddress", "آدرس".Translate(), typeof(string), 60, false, false, false, false))
            .AddColumn(CKernelMgr.Instance().UsePlace ? new ViewColumn("PlaceCodeName", "محل".Translate(), typeof(string), 70, false, false, false, false) : null)
            .AddColumn(CKernelMgr.Instance().UseProject ? new ViewColumn("ProjectCodeName", "پروژه".Translate(), typeof(string), 70, false, false, false, false) : null)
            .AddColumn(new ViewColumn("Comments", "توضيح".Translate(), typeof(string), 50, true, true, false, false))
            .AddColumn(AccessMgr.UseMarketAsVasetUserIsAdmin || (!AccessMgr.UseMarketAsVaset && CSaleMgr.UseSaleAgent) ? new ViewColumn("AgentName", "عامل فروش".Translate(), typeof(string), 70, false, false, false, false) : null)
            .AddColumn(!AppConfig.Instance().UseChabok ? new ViewColumn("DocStatusTitle", "وضعيت".Translate(), typeof(string), 70, false, !AccessMgr.UseMarketAsVaset, false, false) : null)
            ;

            // One count or reference column is added for each related document type, depending on
            // the flags checked in order. Spaces in the titles are replaced with U+200C, the
            // zero-width non-joiner, so the header text contains no ordinary spaces.
            if (isOrder)
            {
                master.AddColumn(new ViewColumn("DerivedSaleOrderCount", CSaleMgr.SaleOrderTitle.Replace(" ", "\u200C"), typeof(int), 75, false, true, false, false))
                    .AddColumn(new ViewColumn("DerivedDeliverySheetCount", CSaleMgr.DeliverySheetTitle.Replace(" ", "\u200C"), typeof(int), 75, false, true, false, false))
                    .AddColumn(new ViewColumn("DerivedInvoiceCount", CSaleMgr.InvoiceTitle.Replace(" ", "\u200C"), typeof(int), 75, false, true, false, false));
            }
            else if (withDelvSheet)
            {
                // Sale orders show whether they have a Proforma reference and how many invoices,
                // plus delivery sheets when those are in use, were derived from them.
                master.AddColumn(new ViewColumn("HasRefSaleDocTitle", CSaleMgr.ProformaTitle.Replace(" ", "\u200C"), typeof(string), 75, false, true, false, false))
                    .AddColumn(CSaleMgr.UseSaleDeliverySheet ? new ViewColumn("DerivedDeliverySheetCount", CSaleMgr.DeliverySheetTitle.Replace(" ", "\u200C"), typeof(int), 75, false, true, false, false) : null)
                    .AddColumn(new ViewColumn("DerivedInvoiceCount", CSaleMgr.InvoiceTitle.Replace(" ", "\u200C"), typeof(int), 75, false, true, false, false));
            }
            else if (isDelSheet)
            {
                master.AddColumn(new ViewColumn("HasRefSaleDocTitle", CSaleMgr.SaleOrderTitle.Replace(" ", "\u200C"), typeof(string), 75, false, true, false, false))
                    .AddColumn(new ViewColumn("DerivedInvoiceCount", CSaleMgr.InvoiceTitle.Replace(" ", "\u200C"), typeof(int), 75, false, true, false, false));
            }
            else if (isInvoice && !AccessMgr.UseMarketAsVaset)
            {
                // For an invoice, the referenced document is a delivery sheet when delivery sheets
                // are in use and otherwise a sale order.
                master.AddColumn(new ViewColumn("HasRefSaleDocTitle", CSaleMgr.UseSaleDeliverySheet ? CSaleMgr.DeliverySheetTitle.Replace(" ", "\u200C") : CSaleMgr.SaleOrderTitle.Replace(" ", "\u200C"), typeof(string), 75, false, true, false, false))
                    .AddColumn(new ViewColumn("DerivedRejectInvoiceCount", CSaleMgr.RejectInvoiceTitle.Replace(" ", "\u200C"), typeof(int), 75, false, true, false, false));
            }

            if (showTaxNos)
            {
                master.AddColumn(new ViewColumn("Taxid", "شناسه مالياتي", typeof(string), 120, false, true, false, false))
                    .AddColumn(new ViewColumn("CustomerSSN", "شناسه ملي", typeof(string), 90, false, false, false, false))
                    .AddColumn(new ViewColumn("CustomerEcoCode", "كد اقتصادي", typeof(string), 90, false, false, false, false))
                    .AddColumn(new ViewColumn("CustomerPostalCode", "كد پستي", typeof(string), 90, false, false, false, false));
            }

            // This customization hook receives the Master view and the document type. It runs
            // after the tax columns and before the total columns, so any columns it adds appear
            // between them.
            CKernelMgr.HandleBizCustomization.Handle(null, "ucSaleDocs.GenerateCustomColumns", master, null, new object[] { xSaleDocType });

            master.AddColumn(CSaleMgr.ShowFactorTotalQty ? new ViewColumn("TotalQty", "جمع مقدار".Translate(), typeof(double), CKernelMgr.Instance().QtyDecimalFormat, 70, false, false, true, false) : null)
                .AddColumn(CSaleMgr.ShowSaleWeight ? new ViewColumn("TotalWeight", "وزن".Translate(), typeof(double), CKernelMgr.Instance().QtyDecimalFormat, 70, false, false, true, false) : null)
                .AddColumn(AccessMgr.UseMarketAsVaset ? null : new ViewColumn("AttachmentCount", "پيوست".Translate(), typeof(int), 60, false, true, false, false))
                .AddColumn(deliveryAgentAllowed ? new ViewColumn("DeliveryAgentName", "پيک".Translate(), typeof(string), 80, true, false, false, false) : null)
                .AddColumn(CKernelMgr.Instance().UseMultiCurrency ? new ViewColumn("CurrentCurrencySymbol", "ارز".Translate(), typeof(string), 36, false, true, false, false) : null);

            // Delivery sheets and delivery permits carry no prices, so the money columns are left
            // out for them.
            if (!isDelSheet && !isDelPermit)
            {
                master.AddColumn(AccessMgr.UseMarketAsVaset ? null : new ViewColumn("ItemsPureAmount", "مبلغ".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, false, true, false))
                    .AddColumn(AccessMgr.UseMarketAsVaset ? null : new ViewColumn("TotalDiscount", "تخفيف".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, false, true, false))
                    .AddColumn(AppConfig.Instance().CultureIsFa ? new ViewColumn("TaxAndTollAmount", "ماليات و عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, false, true, false) : null)
                    .AddColumn(new ViewColumn("SaleDocAmount", "مبلغ کل".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true, false));
            }

            master.AddColumn(AccessMgr.UseMarketAsVaset || !isInvoice ? null : new ViewColumn("DebitPayable", "قابل پرداخت".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true, false));

            // && binds tighter than ||, so this reads (not Vaset AND reject invoice AND starred
            // pay subject) OR starred receive subject. Any type with a starred receive subject
            // therefore gets Paid and Remain, even in Vaset mode.
            if (!AccessMgr.UseMarketAsVaset && isRejInv && CTreasuryMgr.HasStaredPaySbj(xSaleDocType) || CTreasuryMgr.HasStaredRcvSbj(xSaleDocType))
            {
                master.AddColumn(new ViewColumn("Paid", "پرداخت شده".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true, false))
                    .AddColumn(new ViewColumn("Remain", "مانده".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true, false));
            }

            sideView.AddView(master);

            // In Vaset mode the item-level view opens by default.
            IFormView detail = new FormView
            {
                Name = "Detail",
                Title = "سطرها",
                IsDefault = AccessMgr.UseMarketAsVaset,
            }.AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), 70, false, true, false, false))
            .AddColumn(CGoodMgr.Instance().UseBarcode ? new ViewColumn("ID", "باركد".Translate(), typeof(long), 70, false, true, false, false) : null)
            .AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), 90, false, true, false, false))
            .AddColumn(CKernelMgr.Instance().ShowTaxID ? new ViewColumn("Taxid", "شناسه مالياتي", typeof(string), 120, false, true, false, false) : null)
            .AddColumn(!AccessMgr.UseMarketAsVaset && !AppConfig.Instance().UseChabok ? new ViewColumn("DocStatusTitle", "وضعيت".Translate(), typeof(string), 70, false, true, false, false) : null)
            .AddColumn(new ViewColumn("CustomerName", "مشتري".Translate(), typeof(string), 150, false, !AccessMgr.UseMarketAsVaset, false, false))
            .AddColumn(new ViewColumn("CustomerSSN", "كد/شناسه ملي", typeof(string), 90, false, !AccessMgr.UseMarketAsVaset, false, false))
            .AddColumn(CSaleMgr.UseSaleAgent ? new ViewColumn("AgentName", "عامل فروش".Translate(), typeof(string), 70, false, false, false, false) : null)
            .AddColumn(new ViewColumn("Comments", "توضيح".Translate(), typeof(string), 50, true, false, false, false))
            .AddColumn(AccessMgr.UseMarketAsVaset ? null : new ViewColumn("ItemRowNo", "رديف".Translate(), typeof(long), 60, false, false, false, false))
            .AddColumn(new ViewColumn("ItemGoodName", "كالا".Translate(), typeof(string), 90, true, true, false, false))
            .AddColumn(new ViewColumn("ItemDsc", "شرح سطر".Translate(), typeof(string), 200, true, true, false, false))
            .AddColumn(AccessMgr.UseMarketAsVaset ? null : new ViewColumn("ItemWeight", "وزن".Translate(), typeof(double), 60, false, false, false, false))
            .AddColumn(new ViewColumn("ItemInputQtyOrPackCount", "مقدار".Translate(), typeof(double), CKernelMgr.Instance().QtyDecimalFormat, 60, false, true, true, false))
            .AddColumn(new ViewColumn("ItemUnitOrPackingName", "واحد".Translate(), typeof(string), 60, false, !AccessMgr.UseMarketAsVaset, true, false))
            .AddColumn(new ViewColumn("ItemPackOrUnitAmount", "في".Translate(), typeof(double), CKernelMgr.Instance().QtyDecimalFormat, 60, false, !AccessMgr.UseMarketAsVaset, false, false))
            .AddColumn(new ViewColumn("ItemDiscountAmount", "تخفيف".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 60, false, !AccessMgr.UseMarketAsVaset, true, false))
            .AddColumn(showWageAndBenefit ? new ViewColumn("ItemPureAmount", "مبلغ", typeof(double), CKernelMgr.Instance().DecimalFormat, 120, false, true, true, false) : null)
            .AddColumn(showWageAndBenefit ? new ViewColumn("MakingAmount", "اجرت", typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, false, true, false) : null)
            .AddColumn(showWageAndBenefit ? new ViewColumn("BenefitAmount", "سود", typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, false, true, false) : null)
            .AddColumn(showWageAndBenefit ? new ViewColumn("MakingAndBenefitAmount", "سود و اجرت", typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false) : null)
            .AddColumn(new ViewColumn("ItemAmountWithoutTax", "خالص".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 120, false, true, true, false))
            .AddColumn(new ViewColumn("ItemTaxAmount", "ماليات".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 80, false, true, true, false))
            .AddColumn(new ViewColumn("ItemAmount", "مبلغ نهايي".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 120, false, true, true, false))
            .AddColumn(CKernelMgr.Instance().UseMultiCurrency ? new ViewColumn("CurrentCurrencySymbol", "ارز".Translate(), typeof(string), 36, false, true, false, false) : null)
            ;

            // Both views are added to sideView. Requery checks which one is current through
            // IsCurrentView("Detail").
            sideView.AddView(detail);
            return sideView;
        }

        /// <summary>
        /// Builds a panel that searches only invoices, using the invoice type from
        /// SaleDocTypeFactory. It has no status filter, and its good filter always uses the Exists
        /// form, so a document matches when any of its items does.
        /// </summary>
        public static IFormFieldContainer AddEditSaleDocItemsSideView(this IFormFieldContainer source)
        {
            return source.AddDocDate()
                .AddDocNo()
                .AddDocKind()
                .AddCurrency()
                .AddCustomer(tree: () => CSaleMgr.Instance().GetCustomerTree(false))
                .AddCity("{0}.Customer.City")
                .AddAccount(EAccountType.Place, "plc", ESelectionMode.Single, true)
                .AddAccount(EAccountType.Project, "prj", ESelectionMode.Single, true)
                .AddSaleGood(v => Condition.Exists<CSaleDocItem>("{0}.SaleDoc", source["Good"].Control.GetCondition("{0}.Good", true, false)))
                .AddText("Dsc", "شرح شامل".Translate(),
                    v =>
                        Condition.MergeOr(
                            Condition.MakeLike("{0}.GenericDoc.Comments", v?.ToString()),
                            Condition.MakeLike("{0}.Hint", v?.ToString()),
                            Condition.Exists<CSaleDocItem>("{0}.SaleDoc", Condition.MakeLike("{0}.Dsc", v?.ToString()))))
                .AddText("Dsc2", "شرح شامل نباشد".Translate(),
                    v =>
                        Condition.Merge(
                            Condition.MakeNotLike("{0}.GenericDoc.Comments", v?.ToString()),
                            Condition.MakeNotLike("{0}.Hint", v?.ToString()),
                            Condition.NotExists<CSaleDocItem>("{0}.SaleDoc", Condition.MakeLike("{0}.Dsc", v?.ToString()))))
                .AddRefDocNo("isnull(refDoc.DocNo,0)", true)
                .AddDocKind("isnull(refDoc.DocKind,1)", "RefDocKind", "شعبه مرجع".Translate())
                .AddCurrency("refDoc.CurrentCurrency", propName: "RefDocCurrency", label: "ارز مرجع".Translate())
                .OnRequeryAsync(async fc => {
                    // The results are limited by UserCondition in the same way as in
                    // AddSaleDocSideView.
                    string condition = Condition.Merge(fc.GetCondition(), CAbstractSaleDoc.UserCondition("{0}"), true);
                    // The date condition is sent separately, just as in AddSaleDocSideView.
                    String sideCondition = fc["DocDate"]?.Control?.GetCondition(null, false, false);
                    return await CSaleMgr.SaleDocTypeFactory.SearchSaleDocsAsync(
                        CSaleMgr.SaleDocTypeFactory.InvoiceType, condition, 
                        "left join {0}.GenericDoc.RefDoc refDoc", false, null,
                        "{0}.GenericDoc.DocDate , {0}.GenericDoc.DocNo", null, false, true, false, sideCondition);
                });
        }

        /// <summary>
        /// Sets up the customer review filters. The three checks have conditions that return null,
        /// so they add nothing to GetCondition. Their values reach the review only through
        /// ParamDic, which the BuildDicParam handler fills.
        /// </summary>
        public static IFormFieldContainer AddCustomerReviewSideView(this IFormFieldContainer source, 
            ReviewInfo reviewInfo, Action<Dictionary<string, object>> setOtherDicReviewParam)
        {
            source
                .AddDocDate("{0}.GenericDoc.DocDate", true, "DocDate", "تاريخ فاکتور".Translate())
                .AddDocNo("{0}.GenericDoc.DocNo", true, "DocNo", "شماره فاکتور".Translate())
                .AddDocKind()
                .AddCheck("WithReject", "شامل برگشت از فروش".Translate(), v => null, false)
                .AddDocStatus("{0}.GenericDoc.DocStatus", false, true)
                .AddCheck("WithTurn", "گردش دار".Translate(), v => null, false)
                .AddCheck("Remined", "مانده دار".Translate(), v => null, false)
                .OnRequeryAsync(async fc => {
                                    // BuildDicParam has to run before GetListAsync, because it
                                    // fills ParamDic with the current filter values.
                                    reviewInfo.Master.BuildDicParam(); 
                                    return await reviewInfo.Master.GetListAsync(reviewInfo.Master.ParamDic);
                                });

            // The handler is added with +=, so every call to this method on the same Master adds
            // one more handler.
            reviewInfo.Master.BuildDicParam += () =>
            {
                // The check conditions return null, so this condition contains only the date,
                // number, kind and status filters.
                string condition = source.GetCondition();
                // Remined is requested along with the other check values. Any missing value falls
                // back to false.
                ViewModel vm = source.GetValues("WithReject", "WithTurn", "Remined");
                object withReject = vm["WithReject"] ?? false;
                object withTurn = vm["WithTurn"] ?? false;
                object remined = vm["Remined"] ?? false;

                var dic = reviewInfo.Master.ParamDic;

                // The dictionary is cleared first, so keys from an earlier query are not kept.
                // setOtherDicReviewParam runs last and can add keys or overwrite these.
                dic.Clear();
                dic["factory"] = reviewInfo.TreeFactory;
                dic["docCnd"] = condition;
                dic["withReject"] = withReject;
                dic["withTurn"] = withTurn;
                // The field is named "Remined" but is stored under the key "remained". Any value
                // other than null is passed through as it is.
                dic["remained"] = remined;

                setOtherDicReviewParam?.Invoke(dic);
            };

            return source;
        }

        /// <summary>
        /// Works like AddCustomerReviewSideView, but the filters depend on the master's name. A
        /// "Good" master gets a customer filter and no Remined check, while any other master gets
        /// Remined. extraFormFields are added only when the list is not empty.
        /// </summary>
        public static IFormFieldContainer AddSaleReviewSideView(this IFormFieldContainer source,
            ReviewInfo reviewInfo, Action<Dictionary<string, object>> setOtherDicReviewParam,
            List<FormField> extraFormFields = null)
        {
            source
                .AddDocDate("{0}.GenericDoc.DocDate", true, "DocDate", "تاريخ فاکتور".Translate())
                .AddDocNo("{0}.GenericDoc.DocNo", true, "DocNo", "شماره فاکتور".Translate())
                .AddDocKind()
                .AddCheck("WithReject", "شامل برگشت از فروش".Translate(), v => null, false);

            if (reviewInfo.Master.Name == "Good")
                source.AddCustomer();

            source.AddDocStatus("{0}.GenericDoc.DocStatus", false, true)
                .AddCheck("WithTurn", "گردش دار".Translate(), v => null, false);

            if (reviewInfo.Master.Name != "Good")
                source.AddCheck("Remined", "مانده دار".Translate(), v => null, false);

            if ((extraFormFields?.Count ?? 0) > 0)
                source.AddRange(extraFormFields);

            // As in the customer review, the parameters are rebuilt right before each fetch.
            source.OnRequeryAsync(async fc => {
                reviewInfo.Master.BuildDicParam();
                return await reviewInfo.Master.GetListAsync(reviewInfo.Master.ParamDic);
            });

            reviewInfo.Master.BuildDicParam += () => {
                string condition = source.GetCondition();
                ViewModel vm = source.GetValues("WithReject", "WithTurn", "Remined");
                object withReject = vm["WithReject"] ?? false;
                object withTurn = vm["WithTurn"] ?? false;
                // The Remined check does not exist for a "Good" master, so the key is checked
                // first and a missing key gives false. Unlike the customer review, remained is
                // stored here as a bool.
                bool remined = vm.ContainsKey("Remined") && ((bool)(vm["Remined"] ?? false) == true);

                var dic = reviewInfo.Master.ParamDic;

                dic.Clear();
                dic["factory"] = reviewInfo.TreeFactory;
                dic["docCnd"] = condition;
                dic["withReject"] = withReject;
                dic["withTurn"] = withTurn;
                dic["remained"] = remined;

                // The caller's callback runs after the standard keys are set, so it can add to
                // them or replace them.
                setOtherDicReviewParam?.Invoke(dic);
            };

            return source;
        }
    }
}
