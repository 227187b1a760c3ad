/*
 * Sets up treasury search forms on an IFormFieldContainer: each builder adds filter fields,
 * usually one or more named grid views, and an async requery handler that merges the filters into
 * one condition and calls a search or list method. A field either carries a condition template (an
 * alias string, often with a {0} placeholder) or a delegate that turns the control value into a
 * fragment; fields whose delegate returns null add nothing to the form's own condition, and where
 * a handler needs them it reads them by name. Smaller helpers such as bank, bank account, cheque
 * deck, status, subject and method fields are reused by the larger builders, and their string and
 * delegate overloads wrap the condition in ConditionParam and forward. Field names given at build
 * time must match the names the handlers look up later. Many columns and fields depend on global
 * settings that are read once, when the builder runs.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Tree;
using System;
using System.Collections.Generic;
using System.Linq;
using CalrenorExtensionMethods = Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Treasury
{
    /// <summary>
    /// Holds the treasury form builders and the small field helpers they share; every method is a
    /// public static extension on IFormFieldContainer.
    /// </summary>
    public static class FormFieldExtensions
    {
        /// <summary>
        /// Adds a date range, an Unsaved check and, when AccessMgr.UseMarketAsVaset is off, a check
        /// list with values 1 and 2. Every condition delegate here returns null, so none of these
        /// fields narrows a merged form condition; their values only reach a query through code
        /// that reads them by name. No view and no requery handler are registered.
        /// </summary>
        public static IFormFieldContainer AddReadBillBankFile(this IFormFieldContainer source)
        {
            #region Master

            // The date field is built directly as a FormField with IsRange set, not through the
            // AddDocDate helper used elsewhere. The chain's result is kept so the optional check
            // list below is added to it.
            IFormFieldContainer result =  source
                .Add(new FormField
                {
                    Type = FormFieldType.Date,
                    Name = "DocDate",
                    Condition = new ConditionParam(v => { return null; }),
                    IsRange = true,
                    Title = CalrenorExtensionMethods.Translate("تاريخ"),
                })
                .AddCheck("Unsaved", CalrenorExtensionMethods.Translate("ثبت نشده ها"), v => { return null; });

            // The transaction type list is added only when UseMarketAsVaset is off.
            if (!AccessMgr.UseMarketAsVaset)
                result.AddCheckList("TransactionType", CalrenorExtensionMethods.Translate("تراكنش")
                        , v => { return null; }
                        , new LookupInfo
                        {
                            ValueMember = "Value",
                            DisplayMember = "Text",
                            DataSource = new TextValue[]
                            {
                                new TextValue(CalrenorExtensionMethods.Translate("واريز"), 1)
                                ,new TextValue(CalrenorExtensionMethods.Translate("برداشت"), 2)
                            }
                        }
                        , AccessMgr.UseMarketAsVaset ? (object)1 : null);

            #endregion

            // The caller gets back the container it passed in.
            return source;
        }
        /// <summary>
        /// Builds the bank transaction search: account, date, amount, comment, transaction type and
        /// derived-document status filters, one Master grid, and a requery handler that loads
        /// CBankTransactionItem rows. Date, amount and comment carry null condition delegates
        /// because the handler maps them itself onto the item columns ItemDate, Debit and Comment.
        /// </summary>
        public static IFormFieldContainer AddCheckBankTransaction(this IFormFieldContainer source)
        {
            #region Master

            // The bank account field keeps its {0}.BankAccount alias, the transaction type list is
            // generated from EBankTransactionType ordered by numeric value, and Status is a
            // single-select list whose delegate writes its own condition text, which the handler
            // fetches without a template.
            IFormFieldContainer result =  source
                .AddBankAccount("{0}.BankAccount")
                .AddDocDate(new ConditionParam(v => { return null; }), true)
                .AddAmount(new ConditionParam(v => { return null; }), true)
                .AddText("Comment", CalrenorExtensionMethods.Translate("شامل"), new ConditionParam(v => { return null; }))
                .AddCheckList("TransactionType", CalrenorExtensionMethods.Translate("نوع تراكنش")
                    , v => { return null; }
                    , new LookupInfo
                    {
                        ValueMember = "Value",
                       
                        DisplayMember = "Text",
                        DataSource = CalrenorOther.EnumToTextValue<EBankTransactionType, int>(0).OrderBy(x => x.Value).ToList().Union(new TextValue[0]).ToList()
                    }
                    , null)
                .AddList("Status", "وضعيت فاكتور", v => {
                    // Because Status is single-select, v is one value rather than an array, so
                    // ToString gives the chosen value string directly; a null v gives a null
                    // string.
                    string value = v?.ToString();
                    // An empty value or "All" adds no condition, while the other two choices test
                    // whether a derived document exists.
                    if (value.Empty() || value == "All") return "";
                    // Any non-empty value other than WithFactor and All falls to the is-null
                    // branch. For example, choosing WithFactor yields a condition that
                    // {0}.DerivedDoc is set, so only transactions that have a derived document are
                    // listed, and WithNoFactor lists the rest.
                    return value == "WithFactor"
                        ? Condition.Merge("{0}.DerivedDoc is not null")
                        : Condition.Merge("{0}.DerivedDoc is null ");
                }
                , new LookupInfo()
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    MultiSelect = false,
                    DataSource = new TextValue[]
                    {
                        new TextValue(CalrenorExtensionMethods.Translate("فاكتور شده"), "WithFactor"),
                        new TextValue(CalrenorExtensionMethods.Translate("بدون فاكتور"), "WithNoFactor"),
                        new TextValue(CalrenorExtensionMethods.Translate("همه"), "All"),
                    }
                }
                , null);

            // The grid shows account number, date, document number, deposit amount in the currency
            // decimal format, comment and derived document number. The transaction type title
            // column is created only when the app runs on the web and UseMarketAsVaset is on;
            // otherwise null is handed to AddColumn. Both settings are read once, when the form is
            // built.
            result.AddView(new FormView { Name = "Master" }
                .AddColumn(new ViewColumn("BankAccountNo", CalrenorExtensionMethods.Translate("حساب بانكي"), typeof(long), 110))
                .AddColumn(new ViewColumn("ItemDate", CalrenorExtensionMethods.Translate("تاريخ"), typeof(string), 90))
                .AddColumn(new ViewColumn("DocNo", CalrenorExtensionMethods.Translate("شماره"), typeof(string), 100))
                .AddColumn(new ViewColumn("Debit", CalrenorExtensionMethods.Translate("واريز"), typeof(double), CKernelMgr.Instance().CurrencyDecimalFormat, 110))
                .AddColumn(new ViewColumn("Comment", CalrenorExtensionMethods.Translate("توضيحات"), typeof(string), 150, true, true, false))
                .AddColumn(new ViewColumn("DerivedDocNo", CalrenorExtensionMethods.Translate("شماره فاكتور"), typeof(string), 100))
                .AddColumn(AppConfig.Instance(false).UseWeb && AccessMgr.UseMarketAsVaset
                    ? new ViewColumn("TransactionTypeTitle", CalrenorExtensionMethods.Translate("نوع تراكنش"), typeof(long), 110)
                    : null));

            // On each requery the handler turns every filter into a condition on
            // CBankTransactionItem columns and merges them into one query, reading the current
            // controls through fc.
            result.OnRequeryAsync(async fc =>
                {
                    // The DocDate field is applied to the item's ItemDate column; if the control
                    // is missing, the null-conditional call leaves dateCnd null.
                    string dateCnd = fc["DocDate"].Control?.GetCondition("{0}.ItemDate");
                    // The check list's selected values are matched against the item's
                    // {0}.TransactionType column.
                    string transactionTypeCnd = fc["TransactionType"].Control?.GetCondition("{0}.TransactionType");
                    // The comment is taken as raw text from the container captured when the form
                    // was built, not from fc. Because its field delegate returns null, the only
                    // comment filter is the LIKE built from this text further down.
                    string comment = source["Comment"]?.Control?.Value?.ToString();
                    // The handler never calls fc.GetCondition(), so the alias given to
                    // AddBankAccount is not used here; the template passed in this call decides
                    // the column.
                    string bankAccountCnd = fc["BankAccount"].Control?.GetCondition("{0}.BankAccount");
                    // No account chosen means the search is limited to the accounts returned by
                    // GetBankAccounts, not to every account.
                    if (bankAccountCnd.Empty())
                    {
                        // The ID list comes from every account GetBankAccounts(null) returns, the
                        // same call that fills the bank account lookup, so the default scope
                        // equals the choices offered in the list. If the call returns null, the
                        // list is null too.
                        List<int> bankAccountIds = CKernelMgr.Instance().GetBankAccounts(null)?.Cast<CBankAccount>().Select(o => o.ID).ToList();
                        // For example, accounts with IDs 4 and 9 give one IN condition on
                        // {0}.BankAccount covering both, so transactions of any other account are
                        // left out.
                        bankAccountCnd = Condition.MakeInNumeric("{0}.BankAccount", bankAccountIds);
                    }
                    // The Amount range is compared with the Debit column, the column shown as the
                    // deposit amount in the grid.
                    string amountCnd = fc["Amount"].Control?.GetCondition("{0}.Debit");
                    // No template is passed because the Status delegate already writes its own
                    // {0}.DerivedDoc text; an empty or All choice gives an empty fragment.
                    string statusCnd = fc["Status"].Control?.GetCondition(null, false);

                    // The six fragments are merged into one condition, and the {0} placeholders in
                    // them stay in place for the list call that loads CBankTransactionItem.
                    return await CPersistable.GetListAsync<CBankTransactionItem>(
                        Condition.Merge(
                            dateCnd,
                            amountCnd,
                            statusCnd,
                            transactionTypeCnd,
                            bankAccountCnd,
                            Condition.MakeLike("{0}.Comment", comment, false)),
                        false);
                });

            #endregion

            return result;
        }

        /// <summary>
        /// Builds the payment permit search. Document fields filter the generic document alias gd
        /// and the remain filter uses the permit alias pp, while item-level fields (subject, row
        /// account, place, center, project, currency, description) carry null delegates and are
        /// assembled by the requery handler. Master lists permits and PaySbj lists their item rows,
        /// and the handler switches the shape of the item conditions on which view is current.
        /// </summary>
        public static IFormFieldContainer AddPayPermitSideView(this IFormFieldContainer source)
        {
            #region Master

            // gd.DocDate, gd.DocNo, gd.DocKind and gd.DocStatus are fixed aliases rather than {0}
            // templates, so they only work in a query that names the generic document gd; the
            // DocRefNo delegate likewise writes pp.DocRefNo directly, and SubSb filters pp.SubSb.
            IFormFieldContainer result = source
                .AddDocDate("gd.DocDate", true)
                .AddDocNo("gd.DocNo")
                .AddDocKind("gd.DocKind")
                .AddCurrency(v => null)
                .AddCheckList("RemainType", CalrenorExtensionMethods.Translate("وضعيت مانده")
                    , v => {
                        // Each flag is true only if every selected value matches it, so an empty
                        // selection makes both true. When both flags are equal (none selected, or
                        // both selected) the filter adds nothing.
                        bool incRemained = v is object[] remainedValues && remainedValues.All(i => i?.ToString() == "Remained");
                        // The pattern check also guards non-array values: if v is not an object
                        // array both flags are false, they are equal, and no filter is added.
                        bool incPayed = v is object[] payedValues && payedValues.All(i => i?.ToString() == "Payed");

                        // For example, with only the Remained value ticked, a permit with
                        // SaveAmount 100 and SavePaidAmount null passes, since isNull turns the
                        // paid amount into 0 and 100 > 0. With only Payed ticked, 100 saved and
                        // 100 paid passes because 100 <= 100.
                        if (incRemained == incPayed) return "";
                        else if (incRemained) return "pp.SaveAmount > isNull(pp.SavePaidAmount, 0)";
                        else return "pp.SaveAmount <= isNull(pp.SavePaidAmount, 0)";    // SavePaidAmount Nullable Is
                    }
                    , new LookupInfo
                    {
                        ValueMember = "Value",
                        DisplayMember = "Text",
                        DataSource = new TextValue[]
                        {
                            new TextValue(CalrenorExtensionMethods.Translate("مانده دار"), @"Remained"),
                            new TextValue(CalrenorExtensionMethods.Translate("تسويه"), @"Payed"),
                        },
                    }
                    , null)
                .AddDocStatus("gd.DocStatus", true)
                .AddAccount(EAccountType.@SubSb, "pp.SubSb", ESelectionMode.Multi, true, "SubSb", CalrenorExtensionMethods.Translate("دريافت کننده"))
                .AddAccount(EAccountType.@SubSb, v => { return null; }, ESelectionMode.Multi, true, "ItemSubSb", CalrenorExtensionMethods.Translate("تفصيلي سطر"))
                .AddAccount(EAccountType.@Place, v => { return null; }, ESelectionMode.Multi)
                .AddAccount(EAccountType.@Center, v => { return null; }, ESelectionMode.Multi)
                .AddAccount(EAccountType.@Project, v => { return null; }, ESelectionMode.Multi)
                .AddRcvPaySbj<CPaySbj>(v => { return null; })
                .AddText("DocRefNo", CalrenorExtensionMethods.Translate("عطف"), v => { return Condition.MakeLike("pp.DocRefNo", v?.ToString(), false); })
                .AddText("Dsc", CalrenorExtensionMethods.Translate("شرح شامل"), v => { return null; });

            #endregion

            #region Master

            // The Master view lists one row per permit with amount, paid and remaining totals. The
            // status and confirmer columns are left out when UseChabok is on, and that flag is
            // read when the form is built.
            result =result.AddView(new FormView() { Name = "Master", Title = "اصلي" }
                .AddColumn(new ViewColumn("DocNo", CalrenorExtensionMethods.Translate("شماره"), typeof(long), 60))
                .AddColumn(new ViewColumn("DocDate", CalrenorExtensionMethods.Translate("تاريخ"), typeof(string), 90))
                .AddColumn(new ViewColumn("SubSbName", CalrenorExtensionMethods.Translate("گيرنده"), typeof(string), 120))
                .AddColumn(new ViewColumn("DocRefNo", CalrenorExtensionMethods.Translate("عطف"), typeof(string), 90))
                .AddColumn(AppConfig.Instance(false).UseChabok ? null : new ViewColumn("DocStatusTitle", CalrenorExtensionMethods.Translate("وضعيت"), typeof(string), 90))
                .AddColumn(new ViewColumn("SaveAmount", CalrenorExtensionMethods.Translate("مبلغ"), typeof(double), CKernelMgr.Instance().DecimalFormat, 90))
                .AddColumn(new ViewColumn("SavePaidAmount", CalrenorExtensionMethods.Translate("پرداختي"), typeof(double), CKernelMgr.Instance().DecimalFormat, 90))
                .AddColumn(new ViewColumn("RemainedAmount", CalrenorExtensionMethods.Translate("مانده"), typeof(double), CKernelMgr.Instance().DecimalFormat, 90))
                .AddColumn(new ViewColumn("LastPayDocDate", CalrenorExtensionMethods.Translate("آخرين پرداختي"), typeof(string), 90, false, false))
                .AddColumn(new ViewColumn("Comments", CalrenorExtensionMethods.Translate("توضيحات"), typeof(string), 200, true, true, false))
                .AddColumn(new ViewColumn("AttachmentCount", CalrenorExtensionMethods.Translate("پيوست"), typeof(int), 60))
                .AddColumn(new ViewColumn("CreatorName", CalrenorExtensionMethods.Translate("تهيه کننده"), typeof(int), 85, false, false))
                .AddColumn(new ViewColumn("EditorName", CalrenorExtensionMethods.Translate("ويرايش کننده"), typeof(int), 85, false, false))
                .AddColumn(AppConfig.Instance(false).UseChabok ? null : new ViewColumn("ConfirmerName", CalrenorExtensionMethods.Translate("تاييد کننده"), typeof(int), 85)));

            #endregion

            #region PaySbj

            // The PaySbj view lists one row per permit item. The currency column appears only with
            // multi-currency on, and center, place and project columns only when the kernel uses
            // them; each setting is read at build time.
            result = result.AddView(new FormView() { Name = "PaySbj", Title = "سطرها" }
                .AddColumn(new ViewColumn("DocNo", CalrenorExtensionMethods.Translate("شماره"), typeof(long), 60))
                .AddColumn(new ViewColumn("DocDate", CalrenorExtensionMethods.Translate("تاريخ"), typeof(string), 90))
                .AddColumn(new ViewColumn("ItemNo", CalrenorExtensionMethods.Translate("رديف"), typeof(long), 50))
                .AddColumn(new ViewColumn("SubSbName", CalrenorExtensionMethods.Translate("گيرنده"), typeof(string), 120))
                .AddColumn(new ViewColumn("SbjName", CalrenorExtensionMethods.Translate("موضوع پرداخت"), typeof(string), 90, false, !AppConfig.Instance(false).UseChabok))
                .AddColumn(new ViewColumn("Amount", CalrenorExtensionMethods.Translate("مبلغ"), typeof(double), CKernelMgr.Instance().DecimalFormat, 90))
                .AddColumn(CKernelMgr.Instance().UseMultiCurrency ? new ViewColumn("CurrentCurrencySymbol", CalrenorExtensionMethods.Translate("ارز"), typeof(string), CKernelMgr.Instance().DecimalFormat, 50) : null)
                .AddColumn(new ViewColumn("SavePaidAmount", CalrenorExtensionMethods.Translate("پرداختي"), typeof(double), CKernelMgr.Instance().DecimalFormat, 90))
                .AddColumn(new ViewColumn("RemainedAmount", CalrenorExtensionMethods.Translate("مانده"), typeof(double), CKernelMgr.Instance().DecimalFormat, 90))
                .AddColumn(new ViewColumn("LastPayDocDate", CalrenorExtensionMethods.Translate("آخرين پرداختي"), typeof(string), 90, false, false))
                .AddColumn(new ViewColumn("ItemSubSbName", CalrenorExtensionMethods.Translate("تفصيلي سطر"), typeof(string), 120))
                .AddColumn(CKernelMgr.Instance().UseCenter ? new ViewColumn("CenterName", CalrenorExtensionMethods.Translate("مرکزهزينه"), typeof(string), 120) : null)
                .AddColumn(CKernelMgr.Instance().UsePlace ? new ViewColumn("PlaceName", CalrenorExtensionMethods.Translate("محل"), typeof(string), 120) : null)
                .AddColumn(CKernelMgr.Instance().UseProject ? new ViewColumn("ProjectName", CalrenorExtensionMethods.Translate("پروژه"), typeof(string), 120) : null)
                .AddColumn(new ViewColumn("Comments", CalrenorExtensionMethods.Translate("شرح"), typeof(string), 200, true, true, false)));

            #endregion

            // The handler runs on each requery and returns the rows found by
            // CPayPermit.SearchPayPermitsAsync.
            return result
                .OnRequeryAsync(async fc =>
                {
                    // isPaySbj decides the shape of the item filters below: direct conditions on
                    // the joined item alias i, or EXISTS subqueries from each permit.
                    bool isPaySbj = fc?.IsCurrentView("PaySbj") ?? false;

                    // The search starts from the form's own condition, to which fields with an
                    // alias or a non-null delegate contribute.
                    string sqlCnd = fc.GetCondition();
                    // In custom query mode the stored condition is only given the pp alias, and
                    // the item and description filters are skipped.
                    if (fc.CustomQueryMode)
                        sqlCnd = sqlCnd.Format("pp");
                    else
                    {
                        // The description text is read raw because the Dsc field's delegate
                        // returns null. Control is dereferenced without a null check, so the Dsc
                        // field must exist.
                        string dsc = fc["Dsc"].Control.Value?.ToString();
                        // Each item fragment keeps a {0} placeholder, so the same itemCnd can
                        // either be formatted to alias i or handed to Condition.Exists as a
                        // condition on CPayPermitItem. The subject field is looked up as CPaySbj,
                        // which has to match the name AddRcvPaySbj takes from the payment subject
                        // factory's business type.
                        string itemCnd = Condition.Merge(
                            fc["CPaySbj"]?.Control.GetCondition("{0}.Sbj"),
                            fc["ItemSubSb"]?.Control.GetCondition("{0}.SubSb"),
                            fc["Place"]?.Control.GetCondition("{0}.Place"),
                            fc["Center"]?.Control.GetCondition("{0}.Center"),
                            fc["Project"]?.Control.GetCondition("{0}.Project"),
                            fc["CurrencyType"]?.Control?.GetCondition("{0}.CurrentCurrency"));

                        // In the PaySbj view the item criteria apply to the joined row i itself.
                        // In Master a permit is kept when at least one CPayPermitItem linked
                        // through PayPermit to pp meets all item criteria together. The
                        // description matches when either the permit comments or item comments
                        // contain the text.
                        sqlCnd = Condition.Merge(
                            sqlCnd,
                            fc.GetCondition(),
                            isPaySbj ? itemCnd.Format("i") : Condition.Exists<CPayPermitItem>("{0}.PayPermit", itemCnd, "pp"),
                            Condition.MergeOr(
                                Condition.MakeLike("gd.Comments", dsc, false),
                                isPaySbj ? Condition.MakeLike("i.Comments", dsc, false) : Condition.Exists<CPayPermitItem>("{0}.PayPermit", Condition.MakeLike("{0}.Comments", dsc, false), "pp")));
                    }
                    // The same isPaySbj flag goes to the search, and in that case the condition
                    // already refers to alias i, so the flag and the condition shape must agree.
                    return await CPayPermit.SearchPayPermitsAsync(sqlCnd, isPaySbj);
                })
            ;
        }
        /// <summary>
        /// Builds the receipt (xIsRcv true) or payment search over CRcvPay documents. Fields with
        /// null delegates are read by name in the requery handler, which builds different
        /// conditions for the Master view, the Method view and the two subject views.
        /// getExtBizObjects supplies the documents for the SubjDocWindow filter and is only called
        /// when that box is ticked.
        /// </summary>
        public static IFormFieldContainer AddRcvPaySideView(this IFormFieldContainer source, bool xIsRcv, Func<IEnumerable<IBizObject>> getExtBizObjects)
        {
            // Sign used by the UnBalanced check: the method-document total counts positive for a
            // receipt and negative for a payment. For example, a receipt with 100 in receipt
            // subjects, 0 in payment subjects and 100 in methods gives 100 - 0 = 1 * 100, so it is
            // not listed.
            int side = xIsRcv ? 1 : -1;

            #region Reciever

            // Document fields use the fixed gd alias, and SubSb filters the document party through
            // {0}.SubSb, with a title naming the payer on receipts and the payee on payments. The
            // row account, place, center, project and method fields have null delegates and are
            // handled in the requery.
            source
                .AddDocDate("gd.DocDate", true)
                .AddDocNo("gd.DocNo")
                .AddDocKind("gd.DocKind")
                .AddCurrency(v => null)
                .AddCheck("UnBalanced", CalrenorExtensionMethods.Translate("غير موازنه"), v =>
                {
                    // The hard cast assumes the check control always passes a bool, and unchecked
                    // adds no condition.
                    bool b = (bool)v;
                    // For example, a payment with 0 in receipt subjects, 80 in payment subjects
                    // and 80 in methods gives 0 - 80 = -80 against -1 * 80 = -80, so it is
                    // balanced and not listed; with 70 in methods, -80 <> -70 and it is listed.
                    if (!b) return null;
                    // The three correlated sums compare receipt-subject minus payment-subject base
                    // amounts with the signed method total. A document is listed when they differ,
                    // and a missing side counts as 0 through ISNULL.
                    return string.Format(
                          @"ISNULL((SELECT SUM(ps.BaseCurrencyAmount) FROM CRcvSbjItem ps WHERE ps.RcvPay.ID = gd.ID), 0)
                  -
                      ISNULL((SELECT SUM(rs.BaseCurrencyAmount) FROM CPaySbjItem rs WHERE rs.RcvPay.ID = gd.ID), 0)
                      <> {0} *
                      ISNULL((SELECT SUM(d.BaseCurrencyAmount) FROM CRcvPayDoc d WHERE d.GenericDoc.ID = gd.ID),0)", side);
                })
                .AddDocStatus("gd.DocStatus", false)
                .AddAccount(EAccountType.@SubSb, "{0}.SubSb", ESelectionMode.Multi, true, "SubSb", xIsRcv ? CalrenorExtensionMethods.Translate("پرداخت کننده") : CalrenorExtensionMethods.Translate("دريافت کننده"))
                .AddAccount(EAccountType.@SubSb, v => { return null; }, ESelectionMode.Multi, true, "ItemSubSb", CalrenorExtensionMethods.Translate("تفصيلي سطر"))
                .AddAccount(EAccountType.@Place, v => { return null; }, ESelectionMode.Multi)
                .AddAccount(EAccountType.@Center, v => { return null; }, ESelectionMode.Multi)
                .AddAccount(EAccountType.@Project, v => { return null; }, ESelectionMode.Multi)
                .AddRcvPayMethod(xIsRcv, v => { return null; })
                ;
            #endregion
            #region Subject

            // Adding the subject matching the side first decides the order in which the two
            // subject fields appear.
            if (xIsRcv)
            {
                // Both subject fields are always added, because the requery handler looks up
                // CRcvSbj and CPaySbj on either side; their names come from the factory chosen in
                // AddRcvPaySbj.
                source
                    .AddRcvPaySbj<CRcvSbj>(v => { return null; })
                    .AddRcvPaySbj<CPaySbj>(v => { return null; })
                    ;
            }
            else
            {
                // On the payment side the payment subject field comes first and the receipt
                // subject field second.
                source
                    .AddRcvPaySbj<CPaySbj>(v => { return null; })
                    .AddRcvPaySbj<CRcvSbj>(v => { return null; })
                    ;
            }

            #endregion
            #region Other
            // The description and related-document fields carry null delegates and are read in the
            // handler. SubjDocDate and SubjDocNo are shown only while starred payment subjects
            // exist, the same test the handler applies before using them. Visibility is decided
            // when each control is initialized, while the handler tests again on every requery.
            IFormFieldContainer result = source
                .AddText("Dsc", CalrenorExtensionMethods.Translate("شرح شامل"), v => { return null; })
                .AddDocDate(v => { return null; }, null, "SubjDocDate", CalrenorExtensionMethods.Translate("تاريخ رويدادهاي مرتبط با موضوع"), null,
                    c => c.Visible = CTreasuryMgr.GetStaredPaySubjects().Any())
                .AddDocNo(
                    v => { return null; },
                    name: "SubjDocNo",
                    title: CalrenorExtensionMethods.Translate("شماره رويدادهاي مرتبط با موضوع"),
                    initControl: c => c.Visible = CTreasuryMgr.GetStaredPaySubjects().Any())
                .AddCheck("SubjDocWindow", CalrenorExtensionMethods.Translate("رويدادهاي مرتبط با موضوع در ساير پنجره ها"), v => { return null; });

            #endregion

            #region Master

            // The Master view shows one row per document, with the party code and name columns
            // titled by side.
            result = result.AddView(new FormView() { Name = "Master", Title = "اصلي" }
                .AddColumn(new ViewColumn("DocNo", CalrenorExtensionMethods.Translate("شماره"), typeof(long), 60))
                .AddColumn(new ViewColumn("DocDate", CalrenorExtensionMethods.Translate("تاريخ"), typeof(string), 90))
                .AddColumn(new ViewColumn("SubSbCode", xIsRcv ? CalrenorExtensionMethods.Translate("پرداخت كننده") : CalrenorExtensionMethods.Translate("دريافت کننده"), typeof(string), 80, false, false))
                .AddColumn(new ViewColumn("SubSbName", xIsRcv ? CalrenorExtensionMethods.Translate("پرداخت كننده") : CalrenorExtensionMethods.Translate("دريافت کننده"), typeof(string), 200))
                .AddColumn(new ViewColumn("Comments", CalrenorExtensionMethods.Translate("توضيحات"), typeof(string), 200, true, true, false))
                .AddColumn(new ViewColumn("DocAmount", CalrenorExtensionMethods.Translate("مبلغ"), typeof(double), CKernelMgr.Instance().DecimalFormat, 140))
                .AddColumn(AppConfig.Instance(false).UseChabok ? null : new ViewColumn("DocStatusTitle", CalrenorExtensionMethods.Translate("وضعيت"), typeof(string), 90))
                .AddColumn(new ViewColumn("AttachmentCount", CalrenorExtensionMethods.Translate("پيوست"), typeof(int), 60))
                .AddColumn(new ViewColumn("CreatorName", CalrenorExtensionMethods.Translate("تهيه کننده"), typeof(int), 85))
                .AddColumn(new ViewColumn("EditorName", CalrenorExtensionMethods.Translate("ويرايش کننده"), typeof(int), 85))
                .AddColumn(AppConfig.Instance(false).UseChabok ? null : new ViewColumn("ConfirmerName", CalrenorExtensionMethods.Translate("تاييد کننده"), typeof(int), 85))
            );
            #endregion
            #region Method

            // The Method view shows one row per payment method line. Its title fills {0} with the
            // side word, and the place code and name columns appear only when the kernel uses
            // places.
            result = result.AddView(new FormView { Name = "Method", Title = CalrenorExtensionMethods.Translate("سطرهاي روش هاي {0}", xIsRcv ? "دريافت" : "پرداخت") }
                .AddColumn(new ViewColumn("DocNo", CalrenorExtensionMethods.Translate("شماره"), typeof(long), 60))
                .AddColumn(new ViewColumn("DocDate", CalrenorExtensionMethods.Translate("تاريخ"), typeof(string), 90))
                .AddColumn(AppConfig.Instance(false).UseChabok ? null : new ViewColumn("DocStatusTitle", CalrenorExtensionMethods.Translate("وضعيت"), typeof(string), 90))
                .AddColumn(new ViewColumn("SubSbCode", xIsRcv ? CalrenorExtensionMethods.Translate("پرداخت كننده") : CalrenorExtensionMethods.Translate("دريافت کننده"), typeof(string), 80, false, false))
                .AddColumn(new ViewColumn("SubSbName", xIsRcv ? CalrenorExtensionMethods.Translate("پرداخت كننده") : CalrenorExtensionMethods.Translate("دريافت کننده"), typeof(string), 200))
                .AddColumn(new ViewColumn("ItemNo", CalrenorExtensionMethods.Translate("رديف"), typeof(long), 50))
                .AddColumn(new ViewColumn("MethodName", CalrenorExtensionMethods.Translate(xIsRcv ? "روش دريافت" : "روش پرداخت"), typeof(string), 200))
                .AddColumn(new ViewColumn("ISubSbCode", CalrenorExtensionMethods.Translate("تفصيلي"),typeof(string), 80))
                .AddColumn(new ViewColumn("ISubSbName", CalrenorExtensionMethods.Translate("تفصيلي"), typeof(string), 120, false, false))
                .AddColumn(CKernelMgr.Instance().UsePlace ? new ViewColumn("PlaceCode", CalrenorExtensionMethods.Translate("محل") ,typeof(string), 80) : null)
                .AddColumn(CKernelMgr.Instance().UsePlace ? new ViewColumn("PlaceName", CalrenorExtensionMethods.Translate("محل") ,typeof(string), 120, false, false) : null)
                .AddColumn(new ViewColumn("Comments", CalrenorExtensionMethods.Translate("توضيحات"), typeof(string), 200, true, true, false))
                .AddColumn(new ViewColumn("Amount", CalrenorExtensionMethods.Translate("مبلغ"), typeof(double), CKernelMgr.Instance().DecimalFormat, 140))
                );
            #endregion
            #region Item        
            // The subject view for the form's own side is named RcvSbj on receipts and PaySbj on
            // payments, so the handler's IsCurrentView checks follow the side.
            result = result.AddView(new FormView() { Name = xIsRcv ? "RcvSbj" : "PaySbj", Title = CalrenorExtensionMethods.Translate("سطرهاي موضوعات {0}", xIsRcv ? "دريافت" : "پرداخت") }
                .AddColumn(new ViewColumn("DocNo", CalrenorExtensionMethods.Translate("شماره"), typeof(long), 60))
                .AddColumn(new ViewColumn("DocDate", CalrenorExtensionMethods.Translate("تاريخ"), typeof(string), 90))
                .AddColumn(AppConfig.Instance(false).UseChabok ? null : new ViewColumn("DocStatusTitle", CalrenorExtensionMethods.Translate("وضعيت"), typeof(string), 90))
                .AddColumn(new ViewColumn("SubSbCode", xIsRcv ? CalrenorExtensionMethods.Translate("پرداخت كننده") : CalrenorExtensionMethods.Translate("دريافت کننده") ,typeof(string), 80, false, false))
                .AddColumn(new ViewColumn("SubSbName", xIsRcv ? CalrenorExtensionMethods.Translate("پرداخت كننده") : CalrenorExtensionMethods.Translate("دريافت کننده"), typeof(string), 200))
                .AddColumn(new ViewColumn("SbjName", xIsRcv ? CalrenorExtensionMethods.Translate("موضوع دريافت") : CalrenorExtensionMethods.Translate("موضوع پرداخت"), typeof(string), 200))
                .AddColumn(new ViewColumn("ItemNo", CalrenorExtensionMethods.Translate("رديف"), typeof(long), 50))
                .AddColumn(new ViewColumn("ISubSbCode", CalrenorExtensionMethods.Translate("تفصيلي") , typeof(string), 80))
                .AddColumn(new ViewColumn("ISubSbName", CalrenorExtensionMethods.Translate("تفصيلي"), typeof(string), 120, false, false))
                .AddColumn(CKernelMgr.Instance().UseCenter ? new ViewColumn("CenterCode",CalrenorExtensionMethods.Translate("مركزهزينه") , typeof(string), 80) : null)
                .AddColumn(CKernelMgr.Instance().UseCenter ? new ViewColumn("CenterName", CalrenorExtensionMethods.Translate("مركزهزينه"), typeof(string), 120, false, false) : null)
                .AddColumn(CKernelMgr.Instance().UseProject ? new ViewColumn("ProjectCode",CalrenorExtensionMethods.Translate("پروژه") ,typeof(string), 80) : null)
                .AddColumn(CKernelMgr.Instance().UseProject ? new ViewColumn("ProjectName", CalrenorExtensionMethods.Translate("پروژه"), typeof(string), 120, false, false) : null)
                .AddColumn(CKernelMgr.Instance().UsePlace ? new ViewColumn("PlaceCode",CalrenorExtensionMethods.Translate("محل") , typeof(string), 80) : null)
                .AddColumn(CKernelMgr.Instance().UsePlace ? new ViewColumn("PlaceName", CalrenorExtensionMethods.Translate("محل"), typeof(string), 120, false, false) : null)
                .AddColumn(new ViewColumn("Comments",CalrenorExtensionMethods.Translate("توضيحات") , typeof(string), 200, true, true, false))
                .AddColumn(new ViewColumn("Amount", CalrenorExtensionMethods.Translate("مبلغ"), typeof(double), CKernelMgr.Instance().DecimalFormat, 140))
                );

            #endregion
            #region Offsetting

            // The offsetting view takes the other subject name: on a receipt form it is PaySbj, on
            // a payment form RcvSbj. Both subject views go through the same filter branch in the
            // handler, so offset rows are filtered with the same joined aliases as own-side rows.
            result = result.AddView(
                new FormView { Name = xIsRcv ? "PaySbj" : "RcvSbj", Title = CalrenorExtensionMethods.Translate("سطرهاي تهاتر") }
                .AddColumn(new ViewColumn("DocNo", CalrenorExtensionMethods.Translate("شماره"),typeof(long), 60))
                .AddColumn(new ViewColumn("DocDate", CalrenorExtensionMethods.Translate("تاريخ"), typeof(string), 90))
                .AddColumn(AppConfig.Instance(false).UseChabok ? null : new ViewColumn("DocStatusTitle", CalrenorExtensionMethods.Translate("وضعيت"), typeof(string), 90))
                .AddColumn(new ViewColumn("SubSbCode", xIsRcv ? CalrenorExtensionMethods.Translate("پرداخت كننده") : CalrenorExtensionMethods.Translate("دريافت کننده") ,typeof(string), 80, false, false))
                .AddColumn(new ViewColumn("SubSbName", xIsRcv ? CalrenorExtensionMethods.Translate("پرداخت كننده") : CalrenorExtensionMethods.Translate("دريافت کننده"), typeof(string), 200))
                .AddColumn(new ViewColumn("SbjName", xIsRcv ? CalrenorExtensionMethods.Translate("موضوع پرداخت") : CalrenorExtensionMethods.Translate("موضوع دريافت"), typeof(string), 200))
                .AddColumn(new ViewColumn("ItemNo", CalrenorExtensionMethods.Translate("رديف"), typeof(long), 50))
                .AddColumn(new ViewColumn("ISubSbCode", CalrenorExtensionMethods.Translate("تفصيلي") , typeof(string), 80))
                .AddColumn(new ViewColumn("ISubSbName", CalrenorExtensionMethods.Translate("تفصيلي"), typeof(string), 120, false, false))
                .AddColumn(CKernelMgr.Instance().UseCenter ? new ViewColumn("CenterCode", CalrenorExtensionMethods.Translate("مركزهزينه") ,typeof(string), 80) : null)
                .AddColumn(CKernelMgr.Instance().UseCenter ? new ViewColumn("CenterName", CalrenorExtensionMethods.Translate("مركزهزينه"), typeof(string), 120, false, false) : null)
                .AddColumn(CKernelMgr.Instance().UseProject ? new ViewColumn("ProjectCode", CalrenorExtensionMethods.Translate("پروژه") ,typeof(string), 80) : null)
                .AddColumn(CKernelMgr.Instance().UseProject ? new ViewColumn("ProjectName", CalrenorExtensionMethods.Translate("پروژه"), typeof(string), 120, false, false) : null)
                .AddColumn(CKernelMgr.Instance().UsePlace ? new ViewColumn("PlaceCode",CalrenorExtensionMethods.Translate("محل") , typeof(string), 80) : null)
                .AddColumn(CKernelMgr.Instance().UsePlace ? new ViewColumn("PlaceName", CalrenorExtensionMethods.Translate("محل"), typeof(string), 120, false, false) : null)
                .AddColumn(new ViewColumn("Comments", CalrenorExtensionMethods.Translate("توضيحات"), typeof(string), 200, true, true, false))
                .AddColumn(new ViewColumn("Amount", CalrenorExtensionMethods.Translate("مبلغ"), typeof(double), CKernelMgr.Instance().DecimalFormat, 140))
                ); 
            #endregion

            // Each requery turns the named fields into fragments, adds the conditions for the
            // current view and calls CRcvPay.SearchRcvPaysAsync for CRcv or CPay.
            return result.OnRequeryAsync(async fc =>
                {
                    string currViewName = fc.CurrentView?.Name ?? "Master";
                    // Most fragments use the bare {0} template so they can later be aimed at
                    // different targets. A fragment for {0} becomes one for mMethod after
                    // Format("mMethod"), or one for {0}.Method after Format("{0}.Method"), which
                    // still keeps a placeholder for Exists.
                    string methodCnd = fc["Method"]?.Control.GetCondition("{0}");
                    // The subject fields are looked up by the names AddRcvPaySbj derived from the
                    // factories; the ?. after the indexer yields null if the indexer returns null.
                    string rcvSbjCnd = fc["CRcvSbj"]?.Control.GetCondition("{0}");
                    string paySbjCnd = fc["CPaySbj"]?.Control.GetCondition("{0}");
                    string itemSubSbCnd = fc["ItemSubSb"]?.Control.GetCondition("{0}");
                    string placeCnd = fc["Place"]?.Control.GetCondition("{0}");
                    // Currency is written against {0}.CurrentCurrency directly, so it can go
                    // straight into an EXISTS or be formatted to a row alias such as rpsi or rpd.
                    string currencyTypeCnd = fc["CurrencyType"]?.Control?.GetCondition("{0}.CurrentCurrency");
                    // The description LIKE keeps {0}.Comments, so each Format or Exists below
                    // chooses whose comments are searched. Control is not null-checked, so the Dsc
                    // field must exist.
                    string dscCnd = Condition.MakeLike("{0}.Comments", fc["Dsc"].Control.Value?.ToString(), false);
                    string centerCnd = fc["Center"]?.Control.GetCondition("{0}");
                    string projectCnd = fc["Project"]?.Control.GetCondition("{0}");
                    // In the Method view the method rows are joined directly (filtered later
                    // through mMethod), so the EXISTS on method documents is added only for the
                    // other views.
                    string sqlCnd = Condition.Merge(
                        fc.GetCondition(),
                        fc?.IsCurrentView("Method") ?? false ? null : Condition.Exists<CRcvPayDoc>("{0}.GenericDoc", methodCnd.Format("{0}.Method")));

                    // The subject views filter their own joined row aliases (sbjSb, sbjPlc,
                    // sbjCenter, sbjProject, rpsi, sbj). The subject table not shown in the view
                    // is reached through EXISTS instead.
                    if ((fc?.IsCurrentView("PaySbj") ?? false) || (fc?.IsCurrentView("RcvSbj") ?? false))
                    {
                        // Own-side subject criteria apply to the joined subject row sbj, while the
                        // other side's subjects have to exist through an EXISTS. A subject view
                        // also passes through the else branch of the Method test below, so those
                        // EXISTS conditions are merged on top of these.
                        sqlCnd = Condition.Merge(
                            sqlCnd,
                            itemSubSbCnd.Format("sbjSb"),
                            placeCnd.Format("sbjPlc"),
                            centerCnd.Format("sbjCenter"),
                            projectCnd.Format("sbjProject"),
                            currencyTypeCnd.Format("rpsi"),
                            fc.IsCurrentView("RcvSbj") ? rcvSbjCnd.Format("sbj") : Condition.Exists<CRcvSbjItem>("{0}.RcvPay", rcvSbjCnd.Format("{0}.Sbj")),
                            fc.IsCurrentView("PaySbj") ? paySbjCnd.Format("sbj") : Condition.Exists<CPaySbjItem>("{0}.RcvPay", paySbjCnd.Format("{0}.Sbj")),
                            Condition.MergeOr(
                                dscCnd.Format("gd"),
                                dscCnd.Format("rpsi"),
                                fc.IsCurrentView("RcvSbj") ? Condition.Exists<CPaySbjItem>("{0}.RcvPay", dscCnd) : Condition.Exists<CRcvSbjItem>("{0}.RcvPay", dscCnd),
                                Condition.Exists<CRcvPayDoc>("{0}.GenericDoc", dscCnd)));
                    }
                    // The Method view filters the joined method row (mSb, mPlc, rpd, mMethod).
                    // Center and project exist only on subject rows, so they match if either
                    // subject table has them.
                    if (fc?.IsCurrentView("Method") ?? false)
                    {
                        // Subject criteria can only be checked through EXISTS here, one for each
                        // subject table, and both must hold when both subject fields have
                        // selections.
                        sqlCnd = Condition.Merge(
                            sqlCnd,
                            itemSubSbCnd.Format("mSb"),
                            placeCnd.Format("mPlc"),
                            currencyTypeCnd.Format("rpd"),
                            methodCnd.Format("mMethod"),
                            Condition.Exists<CRcvSbjItem>("{0}.RcvPay", rcvSbjCnd.Format("{0}.Sbj")),
                            Condition.Exists<CPaySbjItem>("{0}.RcvPay", paySbjCnd.Format("{0}.Sbj")),
                            Condition.MergeOr(
                                Condition.Exists<CRcvSbjItem>("{0}.RcvPay", centerCnd.Format("{0}.Center")),
                                Condition.Exists<CPaySbjItem>("{0}.RcvPay", centerCnd.Format("{0}.Center"))),
                            Condition.MergeOr(
                                Condition.Exists<CRcvSbjItem>("{0}.RcvPay", projectCnd.Format("{0}.Project")),
                                Condition.Exists<CPaySbjItem>("{0}.RcvPay", projectCnd.Format("{0}.Project"))),
                            Condition.MergeOr(
                                dscCnd.Format("gd"),
                                dscCnd.Format("rpd"),
                                Condition.Exists<CRcvSbjItem>("{0}.RcvPay", dscCnd),
                                Condition.Exists<CPaySbjItem>("{0}.RcvPay", dscCnd))
                            );

                    }
                    else
                    {
                        // The Master view has no joined rows, so each criterion matches when at
                        // least one child row (receipt subject, payment subject or method
                        // document) satisfies it.
                        sqlCnd = Condition.Merge(
                            sqlCnd,
                            Condition.Exists<CRcvSbjItem>("{0}.RcvPay", rcvSbjCnd.Format("{0}.Sbj")),
                            Condition.Exists<CPaySbjItem>("{0}.RcvPay", paySbjCnd.Format("{0}.Sbj")),
                            Condition.MergeOr(
                                Condition.Exists<CRcvSbjItem>("{0}.RcvPay", itemSubSbCnd.Format("{0}.SubSb")),
                                Condition.Exists<CPaySbjItem>("{0}.RcvPay", itemSubSbCnd.Format("{0}.SubSb")),
                                Condition.Exists<CRcvPayDoc>("{0}.GenericDoc", itemSubSbCnd.Format("{0}.SubSb"))),
                            Condition.MergeOr(
                                Condition.Exists<CRcvSbjItem>("{0}.RcvPay", placeCnd.Format("{0}.Place")),
                                Condition.Exists<CPaySbjItem>("{0}.RcvPay", placeCnd.Format("{0}.Place")),
                                Condition.Exists<CRcvPayDoc>("{0}.GenericDoc", placeCnd.Format("{0}.Place"))),
                            Condition.MergeOr(
                                Condition.Exists<CRcvSbjItem>("{0}.RcvPay", currencyTypeCnd),
                                Condition.Exists<CPaySbjItem>("{0}.RcvPay", currencyTypeCnd),
                                Condition.Exists<CRcvPayDoc>("{0}.GenericDoc", currencyTypeCnd)),
                            Condition.MergeOr(
                                dscCnd.Format("gd"),
                                Condition.Exists<CRcvSbjItem>("{0}.RcvPay", dscCnd),
                                Condition.Exists<CPaySbjItem>("{0}.RcvPay", dscCnd),
                                Condition.Exists<CRcvPayDoc>("{0}.GenericDoc", dscCnd)),
                            Condition.MergeOr(
                                Condition.Exists<CRcvSbjItem>("{0}.RcvPay", centerCnd.Format("{0}.Center")),
                                Condition.Exists<CPaySbjItem>("{0}.RcvPay", centerCnd.Format("{0}.Center"))),
                            Condition.MergeOr(
                                Condition.Exists<CRcvSbjItem>("{0}.RcvPay", projectCnd.Format("{0}.Project")),
                                Condition.Exists<CPaySbjItem>("{0}.RcvPay", projectCnd.Format("{0}.Project"))));
                    }

                    // The related-document filter applies only when starred payment subjects
                    // exist.
                    if (CTreasuryMgr.GetStaredPaySubjects().Any())
                    {
                        // scnd stays empty unless the window box is ticked.
                        string scnd = "";
                        // The hard cast assumes the SubjDocWindow check always holds a bool.
                        if ((bool)fc["SubjDocWindow"].Control.Value)
                        {
                            // These IDs come from the documents open in other windows, supplied by
                            // the caller.
                            List<string> items = getExtBizObjects().Select(x => x.ID.ToString()).ToList();
                            // Aggregate throws on an empty list, so "-1" keeps the IN list
                            // non-empty when no other windows supply documents.
                            scnd = Condition.MakeIn("g", items.Any() ? items.Aggregate((str, x) => str + "," + x) : "-1");
                        }

                        // The date range uses the SubjDocDate control's From and To values and the
                        // number range uses SubjDocNo's; both target the generic document alias g
                        // of the subquery below.
                        string cnd = Condition.Merge(
                            Condition.Make("g.DocDate", fc["SubjDocDate"].Control.FromValue?.ToString(), fc["SubjDocDate"].Control.ToValue?.ToString()),
                            Condition.MakeNumeric("g.DocNo", fc["SubjDocNo"].Control.FromValue?.ToString(), fc["SubjDocNo"].Control.ToValue?.ToString(), true),
                            scnd);
                        // The subquery is added only when some date, number or window criterion
                        // was given. Otherwise the query would end with an empty WHERE clause.
                        if (!cnd.Empty())
                            sqlCnd = Condition.Merge(
                                sqlCnd,
                                 Condition.MergeOr(
                                    Condition.Exists<CRcvSbjItem>("{0}.RcvPay", "{0}.SubjDocID in (select g.ID from CGenericDoc g where " + cnd + ")"),
                                    Condition.Exists<CPaySbjItem>("{0}.RcvPay", "{0}.SubjDocID in (select g.ID from CGenericDoc g where " + cnd + ")")));
                    }

                    // The current view name tells the search which rows to join, and it falls back
                    // to "Master" when no view is current.
                    return xIsRcv ? await CRcvPay.SearchRcvPaysAsync<CRcv>(sqlCnd, currViewName) : await CRcvPay.SearchRcvPaysAsync<CPay>(sqlCnd, currViewName);
                })
            ;
        }
        /// <summary>
        /// Builds the credit document search: generic document fields addressed through
        /// {0}.GenericDoc, a party filter read in the handler, and a requery that loads CCreditDoc
        /// rows newest first. No view is added here.
        /// </summary>
        public static IFormFieldContainer AddCreditDocSideView(this IFormFieldContainer source)
        {
            #region Sender

            // Each document field reaches the generic document through {0}.GenericDoc, so its
            // condition applies from the CCreditDoc alias directly. SubSb's delegate returns null,
            // and the handler adds it against {0}.SubSb.
            IFormFieldContainer result = source
                .AddDocDate("{0}.GenericDoc.DocDate", true)
                    .AddDocNo("{0}.GenericDoc.DocNo")
                    .AddDocKind("{0}.GenericDoc.DocKind")
                    .AddCurrency(v => null)
                .AddDocStatus("{0}.GenericDoc.DocStatus", true)
                .AddAccount(EAccountType.@SubSb, v => { return null; }, ESelectionMode.Multi, name: "SubSb", title: CalrenorExtensionMethods.Translate("دريافت کننده"))
            ;
            #endregion

            #region query

            result = result.OnRequeryAsync(async fc =>
            {
                // The party filter is built against the credit document's own SubSb column.
                string subSbCnd = fc["SubSb"]?.Control.GetCondition("{0}.SubSb");

                // The form condition covers the generic document fields that carry aliases above.
                string sqlCnd = fc.GetCondition();
                sqlCnd = Condition.Merge(sqlCnd, subSbCnd);
                // The user access condition is merged only if the condition does not already
                // contain it, so it is never applied twice.
                sqlCnd = Condition.MergeIfNotContains(sqlCnd, CCreditDoc.UserCondition("{0}", null));

                // The doubled braces keep a literal {0} after interpolation, so the list call can
                // still fill in the entity alias. The doc-kind condition is added before the ORDER
                // BY clause.
                sqlCnd = $"{sqlCnd.AddDocKindCondition("{0}.GenericDoc.DocKind")} Order By {{0}}.GenericDoc.DocDate Desc, {{0}}.GenericDoc.DocNo Desc";

                // The finished text is the merged filters, the doc-kind condition, then Order By
                // document date and number, both descending, so the newest document with the
                // highest number comes first.
                return await CPersistable.GetListAsync<CCreditDoc>(sqlCnd, false);
            });

            #endregion

            return result;
        }
        /// <summary>
        /// Builds the search for paid notes: note statuses with 1 preselected, note method types,
        /// delivery status, number, due date, amount, bank account, cheque deck, payee, payment
        /// date, kind and place. Every field here has an alias or a delegate, so the form condition
        /// holds every filter.
        /// </summary>
        public static IFormFieldContainer AddPayBankNoteSideView(this IFormFieldContainer source)
        {
            #region Master

            // The cheque deck lookup is passed the current bank account condition each time its
            // list loads, and it reads that field from source, so the BankAccount field is added
            // first. Due dates go through isnull(...,'') so a missing due date is compared as an
            // empty string, and the range starts empty.
            IFormFieldContainer result = source
                .AddRcvPayDocStatus(false, false, "{0}.Status")
                .AddRcvPayDocNoteMethods("{0}.Method.MethodType")
                .AddChqDeliveryStatus("{0}.WasDelivered")
                .AddDocNo(
                    v => { return Condition.MakeLike("{0}.DocNo", v?.ToString(), true); },
                    false,
                    "ChqDocNo", CalrenorExtensionMethods.Translate("شماره چك")
                    )
                .AddDocDate("isnull({0}.DueDate,'')", true, "DueDate", CalrenorExtensionMethods.Translate("تاريخ سررسيد"), new DateRange("", ""))
                .AddAmount("{0}.Amount", false)
                .AddBankAccount("{0}.ChqDeck.BankAccount")
                .AddChqCeck("{0}.ChqDeck",
                    () => source["BankAccount"].Control.GetCondition("{0}.BankAccount", false))
                .AddAccount(EAccountType.@SubSb, "gd.SubSb", ESelectionMode.Multi, true, "SubSb", "دريافت کننده")
                .AddDocDate("gd.DocDate", null, "PayDocDate", "تاريخ رسيد پرداخت")
                .AddDocKind("gd.DocKind")
                .AddAccount(EAccountType.@Place, "{0}.Place", ESelectionMode.Multi);
            #endregion

            #region Master

            // The Master view lists one row per note with payment and due dates, cheque details,
            // amount, status, number, account, comments, receiver and the delivered flag.
            result = result.AddView(new FormView { Name = "Master" }
                .AddColumn(new ViewColumn("RcvPayDate", CalrenorExtensionMethods.Translate("تاريخ پرداخت"), typeof(string), 90))
                .AddColumn(new ViewColumn("DueDate", CalrenorExtensionMethods.Translate("سررسيد"), typeof(string), 90))
                .AddColumn(new ViewColumn("MethodDsc", CalrenorExtensionMethods.Translate("مشخصات چك"), typeof(string), 180))
                .AddColumn(new ViewColumn("Amount", CalrenorExtensionMethods.Translate("مبلغ"), typeof(double), CKernelMgr.Instance().DecimalFormat, 110))
                .AddColumn(new ViewColumn("StatusText", CalrenorExtensionMethods.Translate("وضعيت"), typeof(string), 100))
                .AddColumn(new ViewColumn("DocNo", CalrenorExtensionMethods.Translate("شماره چك"), typeof(string), 100))
                .AddColumn(new ViewColumn("AccountNo", CalrenorExtensionMethods.Translate("شماره حساب"), typeof(string), 100, false, CTreasuryMgr.Instance().ShowDeliveryOfChq))
                .AddColumn(new ViewColumn("Comments", CalrenorExtensionMethods.Translate("توضيحات"), typeof(string), 150, true, true, false))
                .AddColumn(new ViewColumn("Reciever", CalrenorExtensionMethods.Translate("گيرنده"), typeof(string), 150))
                .AddColumn(new ViewColumn("WasDelivered", CalrenorExtensionMethods.Translate("تحويل شد"), typeof(bool), 80))
            );
            #endregion
            return result
                .OnRequeryAsync(async fc =>
                {
                    // All filters here reach the query through the form condition, so the handler
                    // passes it unchanged to SearchPayBondsAsync.
                    string sqlCnd = fc.GetCondition();
                    return await CTreasuryMgr.SearchPayBondsAsync(sqlCnd);
                });
        }

        /// <summary>
        /// Builds the paid cheque book: pay-cheque statuses with 1 preselected, due type, delivery
        /// status, a cheque number range, due date, amount, bank account, deck, payee, payment
        /// date, place, kind, and a cheque book date whose delegate returns null and is read by the
        /// handler.
        /// </summary>
        public static IFormFieldContainer AddPayChqBookSideView(this IFormFieldContainer source)
        {
            #region Master

            // Unlike the note searches, the cheque number filter is a range: the number field's
            // value array is read as from and to.
            IFormFieldContainer result = source
                .AddRcvPayDocStatus(false, true, "{0}.Status")
                .AddChqDueType()
                .AddChqDeliveryStatus()
                .AddDocNo(
                    v => {
                        // With a two-value range array the first value is the lower bound and the
                        // last the upper. A single value makes both bounds equal, and a non-array
                        // value leaves both null.
                        object[] values = (v as object[]);
                        string min = values?.FirstOrDefault()?.ToString();
                        string max = values?.LastOrDefault()?.ToString();
                        return Condition.Make("{0}.DocNo", min, max);
                    },
                    true,
                    "ChqDocNo", CalrenorExtensionMethods.Translate("شماره چك")
                    )
                .AddDocDate("isnull({0}.DueDate,'')", true, "DueDate", CalrenorExtensionMethods.Translate("تاريخ سررسيد"), new DateRange("", ""))
                .AddAmount("{0}.Amount", false)
                .AddBankAccount("{0}.ChqDeck.BankAccount")
                .AddChqCeck("{0}.ChqDeck",
                    () => source["BankAccount"].Control.GetCondition("{0}.BankAccount", false))
                .AddAccount(EAccountType.@SubSb, "{0}.GenericDoc.SubSb", ESelectionMode.Multi, true, "SubSb", "دريافت کننده")
                .AddDocDate("{0}.GenericDoc.DocDate", null, "PayDocDate", CalrenorExtensionMethods.Translate("تاريخ رسيد پرداخت"))
                .AddAccount(EAccountType.@Place, "{0}.Place", ESelectionMode.Multi)
                .AddDocKind("{0}.GenericDoc.DocKind")
                .AddDocDate(v => { return null; }, range: false, "ChqBookDate", CalrenorExtensionMethods.Translate("تا تاريخ دفتر چک"));
            #endregion

            #region Master

            // The Master view lists one row per cheque with dates, amount, status, number,
            // account, details, comments, receiver, delivered flag and method.
            result = result.AddView(new FormView { Name = "Master" }
                .AddColumn(new ViewColumn("RcvPayDate", CalrenorExtensionMethods.Translate("تاريخ پرداخت"), typeof(string), 90))
                .AddColumn(new ViewColumn("DueDate", CalrenorExtensionMethods.Translate("سررسيد"), typeof(string), 90))
                .AddColumn(new ViewColumn("Amount", CalrenorExtensionMethods.Translate("مبلغ"), typeof(double), CKernelMgr.Instance().DecimalFormat, 100))
                .AddColumn(new ViewColumn("StatusText", CalrenorExtensionMethods.Translate("وضعيت"), typeof(string), 70))
                .AddColumn(new ViewColumn("ChqNo", CalrenorExtensionMethods.Translate("شماره چك"), typeof(string), 80))
                .AddColumn(new ViewColumn("AccountNo", CalrenorExtensionMethods.Translate("شماره حساب"), typeof(string), 100))
                .AddColumn(new ViewColumn("MethodDsc", CalrenorExtensionMethods.Translate("مشخصات چك"), typeof(string), 180))
                .AddColumn(new ViewColumn("Comments", CalrenorExtensionMethods.Translate("توضيح"), typeof(string), 150, true, true, false))
                .AddColumn(new ViewColumn("Reciever", CalrenorExtensionMethods.Translate("گيرنده"), typeof(string), 150))
                .AddColumn(new ViewColumn("WasDelivered", CalrenorExtensionMethods.Translate("تحويل شد"), typeof(bool), 60, false, CTreasuryMgr.Instance().ShowDeliveryOfChq))
                .AddColumn(new ViewColumn("MethodName", CalrenorExtensionMethods.Translate("روش"), typeof(string), 150))
            );
            #endregion

            // The handler merges the status bitmask with the form condition unless a cheque book
            // date is set, then passes the condition, the date and the bitmask to GetPayChqAsync.
            return result
                .OnRequeryAsync(async fc =>
                {
                    // Raw int values are mapped to the status enum so OfType below can pick them
                    // up. Values of any other type are kept but ignored by the sum.
                    List<object> status = (fc["Status"].Control.Value as object[])?.Select(s => s is int t ? (object)(ERcvPayDocDueableStatus)t : s).ToList();
                    // Summing the selected flag values builds a bitmask. For example, 1 + 2 + 8
                    // gives 11. This equals a bitwise OR only while each selected value is a
                    // distinct flag, and an empty selection gives 0.
                    int chqStatus = status?.OfType<ERcvPayDocDueableStatus>().Cast<int>().Sum() ?? 0;

                    // A non-empty cheque book date turns off the SQL status filter, while
                    // chqStatus is still passed to the search in both cases.
                    string chqBookDate = fc["ChqBookDate"].Control.Value?.ToString();

                    // When chqBookDate is empty the bitmask condition on {0}.Status is merged in;
                    // otherwise an empty string is passed in its place.
                    string sqlCnd = Condition.Merge(
                        fc.GetCondition(),
                        chqBookDate.Empty() ? Condition.MakeBitMask<ERcvPayDocDueableStatus>("{0}.Status", chqStatus) : ""
                        );
                    return await CKernelMgr.Instance().GetPayChqAsync(sqlCnd, chqBookDate, chqStatus);
                });
        }

        /// <summary>
        /// Builds the received notes search: note statuses with 1 preselected, method types, due
        /// date, amount, number LIKE, bank, usage, receipt date, kind, payer, place and a related
        /// party SubSb2. The form condition goes straight to SearchRcvBondsAsync.
        /// </summary>
        public static IFormFieldContainer AddRcvBondBookSideView(this IFormFieldContainer source)
        {
            #region Master

            // Bank values are bank names because AddBank's lookup uses Name as its value member,
            // and usage is a single-select list of IDs.
            IFormFieldContainer result = source
                .AddRcvPayDocStatus(true, false, "{0}.Status")
                .AddRcvPayDocNoteMethods("{0}.Method.MethodType")
                .AddDocDate("isnull({0}.DueDate,'')", true, "DueDate", CalrenorExtensionMethods.Translate("تاريخ سررسيد"), new DateRange("", ""))
                .AddAmount("{0}.Amount", false)
                .AddDocNo(v => { return Condition.MakeLike("{0}.DocNo", v?.ToString(), true); },
                    false,
                    "ChqDocNo", CalrenorExtensionMethods.Translate("شماره چك"))
                .AddBank("{0}.Bank")
                .AddBondUsage("{0}.Usage")
                .AddDocDate("gd.DocDate", null, "RcvDate", CalrenorExtensionMethods.Translate("تاريخ رسيد دريافت"))
                .AddDocKind("gd.DocKind")
                .AddAccount(EAccountType.@SubSb, "gd.SubSb", ESelectionMode.Multi, true, "SubSb", "پرداخت کننده")
                .AddAccount(EAccountType.@Place, "{0}.Place", ESelectionMode.Multi)
                .AddAccount(EAccountType.@SubSb, "{0}.SubSb2", ESelectionMode.Multi, true, "SubSb2", "مرتبط با");

            #endregion

            #region Master

            // The Master view lists one row per note with dates, amount, status, number, bank and
            // branch, usage, related party, comments and payer.
            result = result.AddView(new FormView { Name = "Master" }
                .AddColumn(new ViewColumn("RcvPayDate", CalrenorExtensionMethods.Translate("تاريخ دريافت"), typeof(string), 90))
                .AddColumn(new ViewColumn("DueDate", CalrenorExtensionMethods.Translate("سررسيد"), typeof(string), 70))
                .AddColumn(new ViewColumn("Amount", CalrenorExtensionMethods.Translate("مبلغ"), typeof(double), CKernelMgr.Instance().DecimalFormat, 110))
                .AddColumn(new ViewColumn("StatusText", CalrenorExtensionMethods.Translate("وضعيت"), typeof(string), 80))
                .AddColumn(new ViewColumn("DocNo", CalrenorExtensionMethods.Translate("شماره چك"), typeof(string), 80))
                .AddColumn(new ViewColumn("BankBranch", CalrenorExtensionMethods.Translate("بانك و شعبه"), typeof(string), 100))
                .AddColumn(new ViewColumn("UsageTitle", CalrenorExtensionMethods.Translate("كاربرد"), typeof(string), 100))
                .AddColumn(new ViewColumn("SubSb2Name", CalrenorExtensionMethods.Translate("مرتبط"), typeof(string), 100))
                .AddColumn(new ViewColumn("Comments", CalrenorExtensionMethods.Translate("توضيحات"), typeof(string), 100, true, true, false))
                .AddColumn(new ViewColumn("SubSbName", CalrenorExtensionMethods.Translate("پرداخت كننده"), typeof(string), 150))
                );
            #endregion

            return result
                .OnRequeryAsync(async fc =>
                {
                    // Every field here has an alias or its own delegate, so the form condition
                    // alone carries the filters.
                    string sqlCnd = fc.GetCondition();
                    return await CTreasuryMgr.SearchRcvBondsAsync(sqlCnd);
                });
        }

        /// <summary>
        /// Builds the received cheque book: receipt cheque statuses with 1, 2, 512 and 8
        /// preselected, due date, amount, number, bank name text, transfer account and date,
        /// receipt date, kind, payer, place and a cheque book date. The transfer filters test
        /// CChqTransfer rows pointing at the cheque.
        /// </summary>
        public static IFormFieldContainer AddRcvChqBookSideView(this IFormFieldContainer source)
        {
            #region Master

            // The bank filter here is free text matched with LIKE against {0}.Bank. The bank
            // account overload used takes a title and a delegate: selected account IDs are cast to
            // int and a cheque passes when it has a transfer whose SubSb is one of them. The
            // transfer date likewise matches a transfer's document date.
            IFormFieldContainer result = source
                .AddRcvPayDocStatus(true, true, "{0}.Status")
                .AddDocDate("isnull({0}.DueDate,'')", true, "DueDate", CalrenorExtensionMethods.Translate("تاريخ سررسيد"), new DateRange("", ""))
                .AddAmount("{0}.Amount", false)
                .AddDocNo(v => { return Condition.MakeLike("{0}.DocNo", v?.ToString(), true); },
                    false,
                    "ChqDocNo", CalrenorExtensionMethods.Translate("شماره چك"))
                .AddText("Bank", CalrenorExtensionMethods.Translate("بانك"), v => { return Condition.MakeLike("{0}.Bank", v?.ToString(), false); })
                .AddBankAccount(CalrenorExtensionMethods.Translate("حساب بانکي واگذاري"),
                    v => Condition.Exists<CChqTransfer>("{0}.Chq", Condition.MakeInNumeric("{0}.SubSb", (v as object[])?.Cast<int>())))
                .AddDocDate(v => Condition.Exists<CChqTransfer>("{0}.Chq", Condition.Make("{0}.GenericDoc.DocDate", v, true)), true, "TransDate", CalrenorExtensionMethods.Translate("تاريخ واگذاري"), new DateRange("", ""))
                .AddDocDate("{0}.GenericDoc.DocDate", null, "RcvDate", CalrenorExtensionMethods.Translate("تاريخ رسيد دريافت"))
                .AddDocKind("{0}.GenericDoc.DocKind")
                .AddAccount(EAccountType.@SubSb, "{0}.GenericDoc.SubSb", ESelectionMode.Multi, true, "SubSb", CalrenorExtensionMethods.Translate("پرداخت کننده"))
                .AddAccount(EAccountType.@Place, "{0}.Place", ESelectionMode.Multi)
                .AddDocDate(v => { return null; }, range: false, "ChqBookDate", CalrenorExtensionMethods.Translate("تاريخ دفتر چک"));

            #endregion

            #region Master

            // The Master view lists one row per cheque, with its last event information shown in
            // the comments column titled as description.
            result = result.AddView(new FormView { Name = "Master" }
                .AddColumn(new ViewColumn("RcvPayDate", CalrenorExtensionMethods.Translate("تاريخ دريافت"), typeof(string), 90))
                .AddColumn(new ViewColumn("DueDate", CalrenorExtensionMethods.Translate("سررسيد"), typeof(string), 90))
                .AddColumn(new ViewColumn("Amount", CalrenorExtensionMethods.Translate("مبلغ"), typeof(double), CKernelMgr.Instance().DecimalFormat, 100))
                .AddColumn(new ViewColumn("StatusText", CalrenorExtensionMethods.Translate("وضعيت"), typeof(string), 70))
                .AddColumn(new ViewColumn("DocNo", CalrenorExtensionMethods.Translate("شماره چك"), typeof(string), 80))
                .AddColumn(new ViewColumn("AccountNo", CalrenorExtensionMethods.Translate("شماره حساب"), typeof(string), 100))
                .AddColumn(new ViewColumn("Comments", CalrenorExtensionMethods.Translate("توضيحات چك"), typeof(string), 150))
                .AddColumn(new ViewColumn("ChqEventInfo", CalrenorExtensionMethods.Translate("توضيحات"), typeof(string), 150, true, true, false))
                .AddColumn(new ViewColumn("MethodDsc", CalrenorExtensionMethods.Translate("مشخصات چك"), typeof(string), 180))
                .AddColumn(new ViewColumn("SubSbName", CalrenorExtensionMethods.Translate("پرداخت كننده"), typeof(string), 150))
                .AddColumn(new ViewColumn("MethodName", CalrenorExtensionMethods.Translate("روش"), typeof(string), 150))
                );
            #endregion

            return result
                .OnRequeryAsync(async fc =>
                {
                    // fStatus is null when the status value is not an array; raw ints become enum
                    // values before OfType keeps only the enum entries.
                    ERcvPayDocDueableStatus[] fStatus = (fc["Status"].Control.Value as object[])?.Select(s => s is int t ? (object)(ERcvPayDocDueableStatus)t : s).OfType<ERcvPayDocDueableStatus>().ToArray();
                    // chqStatus is computed from the selected flags by GetEnumOrValue and used
                    // both in the SQL bitmask and in the search call.
                    int chqStatus = fStatus.GetEnumOrValue();

                    // A non-empty cheque book date leaves status out of the SQL condition.
                    string chqBookDate = fc["ChqBookDate"].Control.Value?.ToString();

                    string sqlCnd = "";
                    // As in the pay cheque book, the status bitmask is applied in SQL only without
                    // a cheque-book date.
                    if (chqBookDate.Empty())
                    {
                        // Only the bitmask is merged here, since sqlCnd is still empty at this
                        // point.
                        sqlCnd = Condition.Merge(
                            sqlCnd,
                            Condition.MakeBitMask<ERcvPayDocDueableStatus>("{0}.Status", chqStatus)
                        );
                    }
                    // The form condition is merged after the status condition, and both go to the
                    // query together with the status and date.
                    sqlCnd = Condition.Merge(sqlCnd, fc.GetCondition());
                    // GetRcvChqWithLastEventAsync receives the condition, the status value and the
                    // cheque book date, the same inputs the pay cheque book passes, in a different
                    // order.
                    return await CKernelMgr.GetRcvChqWithLastEventAsync(sqlCnd, chqStatus, chqBookDate);
                });
        }

        /// <summary>
        /// Takes an alias template, wraps it in ConditionParam and forwards.
        /// </summary>
        public static IFormFieldContainer AddBank(this IFormFieldContainer source, string alias, string title = null)
        {
            return AddBank(source, new ConditionParam(alias), title);
        }

        /// <summary>
        /// Takes a delegate that builds the condition from the control value, wraps it and
        /// forwards.
        /// </summary>
        public static IFormFieldContainer AddBank(this IFormFieldContainer source, Func<object, string> condition, string title = null)
        {
            return AddBank(source, new ConditionParam(condition), title);
        }
        /// <summary>
        /// Adds a multi-select field named Bank whose lookup lists CBank records ordered by name.
        /// Value and display are both Name, so the selected values are bank names, not IDs; a null
        /// title falls back to the translated default.
        /// </summary>
        public static IFormFieldContainer AddBank(this IFormFieldContainer source, ConditionParam condition, string title = null)
        {
            #region Bank

            return source.Add(new FormField
            {
                Name = "Bank",
                Type = FormFieldType.Bank,
                Title = title ?? CalrenorExtensionMethods.Translate("بانک"),
                Condition = condition,
                Lookup = new LookupInfo
                {
                    Columns = new ViewColumnCollection(
                        new ViewColumn("Name", CalrenorExtensionMethods.Translate("بانک"), typeof(string), true, true)
                    ),
                    MultiSelect = true,
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    GetList = () => CPersistable.GetList<CBank>("order by {0}.Name", true)
                }
            });
            #endregion
        }

        /// <summary>
        /// The first string here is the alias; the other two overloads take the title first, and
        /// this one swaps the order when forwarding.
        /// </summary>
        public static IFormFieldContainer AddBankAccount(this IFormFieldContainer source, string alias, string title = null)
        {
            return AddBankAccount(source, title, new ConditionParam(alias));
        }
        /// <summary>
        /// A delegate condition is wrapped and forwarded with the title.
        /// </summary>
        public static IFormFieldContainer AddBankAccount(this IFormFieldContainer source, string title, Func<object, string> condition)
        {
            return AddBankAccount(source, title, new ConditionParam(condition));
        }
        /// <summary>
        /// Adds the multi-select BankAccount list whose values are account IDs and whose display
        /// text is the account number; a null title falls back to the translated default.
        /// </summary>
        public static IFormFieldContainer AddBankAccount(this IFormFieldContainer source, string title, ConditionParam condition)
        {
            #region BankAccount

            // The lookup loads accounts through GetBankAccounts(null), the same call
            // AddCheckBankTransaction uses to scope an empty selection.
            return source.AddList(
                name: "BankAccount",
                title: title ?? CalrenorExtensionMethods.Translate("حساب بانکي"),
                condition: condition,
                lookup: new LookupInfo
                {
                    Columns =
                        new ViewColumnCollection(new ViewColumn("BankAccountNo", CalrenorExtensionMethods.Translate("حساب بانكي"), typeof(string), true, true)),
                    SelectionMode = ESelectionMode.Multi,
                    MultiSelect = true,
                    ValueMember = "ID",
                    DisplayMember = "BankAccountNo",
                    GetList = () => CKernelMgr.Instance().GetBankAccounts(null)
                });
            #endregion
        }

        /// <summary>
        /// Adds the ChqDeck list. listCnd is invoked each time the deck list loads, so the decks
        /// follow whatever the caller's condition returns at that moment, and a null listCnd passes
        /// null to GetChqDecks.
        /// </summary>
        public static IFormFieldContainer AddChqCeck(this IFormFieldContainer source, string alias, Func<string> listCnd)
        {
            #region ChqDeck

            return source.AddList(
                name: "ChqDeck",
                title: CalrenorExtensionMethods.Translate("دسته چک"),
                condition: new ConditionParam(alias),
                lookup: new LookupInfo
                {
                    Columns =
                        new ViewColumnCollection(new ViewColumn("Dsc", CalrenorExtensionMethods.Translate("دسته چك"), typeof(string), true, true)),
                    MultiSelect = true,
                    ValueMember = "ID",
                    DisplayMember = "Dsc",
                    GetList = () => CKernelMgr.Instance().GetChqDecks(listCnd?.Invoke())
                });
            #endregion
        }

        /// <summary>
        /// Adds the multi-select Status enum field; the offered statuses and the default selection
        /// depend on whether it is for cheques and whether it is for receipts.
        /// </summary>
        public static IFormFieldContainer AddRcvPayDocStatus(this IFormFieldContainer source, bool? isRcv, bool isChq,
            string alias = "{0}.Status")
        {
            #region RcvPayDocStatus

            // Chooses which statuses are offered: one set for received cheques, one for paid
            // cheques, and one for notes whenever isChq is false. A null isRcv is treated as
            // false.
            Func<ERcvPayDocDueableStatus, bool> selectEnum = isChq
                ? (isRcv == true)
                    ? CRcvPayDoc.SelectRcvPayStatusForRcvChq
                    : CRcvPayDoc.SelectRcvPayStatusForPayChq
                : CRcvPayDoc.SelectRcvPayStatusForNotes;
            // For each enum value convert yields whether it is offered and its display text, which
            // Status2Text picks with the receipt flag.
            Func<ERcvPayDocDueableStatus, Tuple<bool, string>> convert = x =>
                Tuple.Create(selectEnum(x), CRcvPayDoc.Status2Text(x, isRcv == true));
            // Default statuses selected on open: 1, 2, 512 and 8 for received cheques, and 1
            // otherwise.
            object[] values = isChq && isRcv == true
                ? new object[] {1, 2, 512, 8}
                : new object[] {1};
            // The field is named Status, the name the cheque book handlers use to read its value.
            return source
                .AddEnum<ERcvPayDocDueableStatus>("Status", CalrenorExtensionMethods.Translate("وضعيت"), alias, convert, true, values);
            #endregion
        }

        /// <summary>
        /// Adds a MethodType enum field that offers only the method types
        /// SelectRcvPayMethodForNotes accepts, filtered through alias.
        /// </summary>
        public static IFormFieldContainer AddRcvPayDocNoteMethods(this IFormFieldContainer source, string alias)
        {
            #region RcvPayDocCheqMethods

            return source
                .AddEnum<ERcvPayMethodType>("MethodType", CalrenorExtensionMethods.Translate("نوع ضمانت"), alias, CRcvPayDoc.SelectRcvPayMethodForNotes);

            #endregion
        }

        /// <summary>
        /// Adds the single-select BondUsage list of CBondUsage records ordered by title; its values
        /// are IDs and the alias string becomes the condition.
        /// </summary>
        public static IFormFieldContainer AddBondUsage(this IFormFieldContainer source, string alias, object value = null)
        {
            #region BondUsage

            return source.AddList(
                "BondUsage", CalrenorExtensionMethods.Translate("کاربرد"),
                alias,
                new LookupInfo
                {
                    Columns =
                        new ViewColumnCollection(new ViewColumn("Title", CalrenorExtensionMethods.Translate("کاربرد"), typeof(string), true, true)),
                    MultiSelect = false,
                    ValueMember = "ID",
                    DisplayMember = "Title",
                    GetList = () => CPersistable.GetList<CBondUsage>("Order By {0}.Title", true)
                },
                value);

            #endregion
        }

        /// <summary>
        /// Adds the DueType check list. alias is the prefix for the method account column, so the
        /// default {0} gives {0}.Method.Account.
        /// </summary>
        public static IFormFieldContainer AddChqDueType(this IFormFieldContainer source, string alias = "{0}", object value = null)
        {
            #region ChqDueType

            return source.AddCheckList(
               "DueType", CalrenorExtensionMethods.Translate("نوع"),
                new ConditionParam(v =>
                {
                    // The hard Cast<int> assumes the check list values are ints.
                    List<int> values = (v as object[])?.Cast<int>().ToList();
                    // Only a single selection filters. Value 0 keeps cheques whose method account
                    // equals the kernel's bank account, and 1 keeps those that differ. None or
                    // both selected means no filter.
                    if (values?.Count == 1)
                        if (values[0] == 0)
                            return Condition.MakeNumeric(alias + ".Method.Account", CKernelMgr.Instance().BankAccountID, true);
                        else return Condition.MakeNumericNotEqual(alias + ".Method.Account", CKernelMgr.Instance().BankAccountID, true);
                    // For example, ticking both values gives Count 2, so the nested ifs are
                    // skipped and no condition is added; a non-array value gives a null list and
                    // also ends here.
                    return null;
                }),
                new LookupInfo
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    DataSource = new TextValue[]
                    {
                        new TextValue(CalrenorExtensionMethods.Translate("مدت دار"), 1),
                        new TextValue(CalrenorExtensionMethods.Translate("روز"), 0),
                    }
                },
                value);
            #endregion
        }

        /// <summary>
        /// Adds the ChqDeliveryStatus check list with values 1 and 0, shown only when
        /// ShowDeliveryOfChq is on when the control is initialized.
        /// </summary>
        public static IFormFieldContainer AddChqDeliveryStatus(this IFormFieldContainer source, string alias = "{0}.WasDelivered", object value = null)
        {
            #region ChqDeliveryStatus

            return source.AddCheckList(
               "ChqDeliveryStatus", CalrenorExtensionMethods.Translate("وضعيت تحويل"),
                new ConditionParam(v =>
                {
                    // The Cast<int> assumes integer values. A non-array v gives a null list, and
                    // Count through ?. is then null, which is not 1, so no condition is added.
                    List<int> values = (v as object[])?.Cast<int>().ToList();
                    // None or both selected means no filter, and a single value (1 or 0) is
                    // compared with WasDelivered.
                    if (values?.Count != 1) return null;
                    // For example, ticking only the first entry gives the list [1] and a numeric
                    // equality of alias with 1.
                    return Condition.MakeNumeric(alias, values[0], false);
                }),
                new LookupInfo
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    DataSource = new TextValue[]
                    {
                        new TextValue(CalrenorExtensionMethods.Translate("تحويل شده"), 1),
                        new TextValue(CalrenorExtensionMethods.Translate("تحويل نشده"), 0),
                    }
                },
                value,
                c => c.Visible = CTreasuryMgr.Instance().ShowDeliveryOfChq);
            #endregion
        }

        /// <summary>
        /// A null or empty alias falls back to {0}.Sbj before forwarding.
        /// </summary>
        public static IFormFieldContainer AddRcvPaySbj<ItemType>(this IFormFieldContainer source, string alias = null)
        {
            // A null or empty alias defaults to the Sbj property of the entity.
            if (alias.Empty()) alias = "{0}.Sbj";
            ConditionParam condition = new ConditionParam(alias);
            return AddRcvPaySbj<ItemType>(source, condition);
        }
        /// <summary>
        /// A delegate condition is wrapped and forwarded.
        /// </summary>
        public static IFormFieldContainer AddRcvPaySbj<ItemType>(this IFormFieldContainer source, Func<object, string> condition)
        {
            return AddRcvPaySbj<ItemType>(source, new ConditionParam(condition));
        }
        /// <summary>
        /// Adds a multi-select subject document field backed by the receipt or payment subject tree
        /// factory.
        /// </summary>
        public static IFormFieldContainer AddRcvPaySbj<ItemType>(this IFormFieldContainer source, ConditionParam condition)
        {
            #region RcvPaySbj

            // ItemType picks the tree factory. The receipt-subject type gets the receipt factory,
            // and every other type falls back to the payment factory.
            ITreeFactory factory = (typeof(ItemType).Equals(CTreasuryMgr.RcvSbjFactory.BizType))
                ? (ITreeFactory)CTreasuryMgr.RcvSbjFactory
                : CTreasuryMgr.PaySbjFactory;

            // The field is named after the factory's business type, the name the requery handlers
            // use to find it, so adding both subject types gives two fields named after the two
            // factories' types.
            return source.Add(new FormField()
            {
                Type = FormFieldType.Document,
                Name = factory.BizType.Name,
                Title = factory.BizTitle,
                Lookup = new LookupInfo
                {
                    Factory = factory,
                    MultiSelect = true,
                    SelectionMode = ESelectionMode.Multi
                },
                Condition = condition,
                InitControl = null
            });
            #endregion
        }

        /// <summary>
        /// A null or empty alias falls back to {0}.Method before forwarding.
        /// </summary>
        public static IFormFieldContainer AddRcvPayMethod(this IFormFieldContainer source, bool rcv, string alias = null)
        {
            // A null or empty alias defaults to the Method property of the entity.
            if (alias.Empty()) alias = "{0}.Method";
            ConditionParam condition = new ConditionParam(alias);
            return AddRcvPayMethod(source, rcv, condition);
        }
        /// <summary>
        /// A delegate condition is wrapped and forwarded.
        /// </summary>
        public static IFormFieldContainer AddRcvPayMethod(this IFormFieldContainer source, bool rcv, Func<object, string> condition)
        {
            return AddRcvPayMethod(source, rcv, new ConditionParam(condition));
        }
        /// <summary>
        /// Adds the Method check list of receipt or payment methods for the chosen side.
        /// </summary>
        public static IFormFieldContainer AddRcvPayMethod(this IFormFieldContainer source, bool rcv, ConditionParam condition)
        {
            #region RcvPayMethod

            ERcvPayMethodSide side = rcv ? ERcvPayMethodSide.Rcv : ERcvPayMethodSide.Pay;

            // The title is the side enum's description. The lookup is rebuilt from
            // GetRcvPayMethods on each load, mapping each method's ID to the value and Dsc to the
            // text, so selected values are method IDs.
            return source.AddCheckList(
                "Method", side.GetEnumDescription<ERcvPayMethodSide>(),
                condition,
                new LookupInfo
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    GetList = () => CRcvPayMethod.GetRcvPayMethods(side, null, false, true).Select(x => new TextValue { Value = x.ID, Text = x.Dsc }).ToList()
                });
            #endregion
        }


        /// <summary>
        /// Builds a review form for receipt or payment subject items. Instead of building SQL
        /// itself, it fills reviewInfo.Master.ParamDic through a BuildDicParam handler and calls
        /// reviewInfo.Master.GetListAsync with that dictionary on each requery.
        /// setOtherDicReviewParam lets the caller add entries, and getExtBizObjects feeds the
        /// document type field.
        /// </summary>
        public static IFormFieldContainer AddRcvSbjPaySbjReviewSideView(this IFormFieldContainer source, ReviewInfo reviewInfo, Action<Dictionary<string, object>> setOtherDicReviewParam, Func<IEnumerable<IBizObject>> getExtBizObjects, bool isRcv)
        {
            // Fields here use {0}.RcvPay.GenericDoc paths because the queried rows are subject
            // items. DocDate and the two turnover lists have null delegates and are read in
            // BuildDicParam instead, and both turnover lists start with value 1 ticked.
            source
                 .AddDocDate(new ConditionParam(v => null), true)
                 .AddDocNo("{0}.RcvPay.GenericDoc.DocNo")
                 .AddDocType("{0}.RcvPay.GenericDoc", getExtBizObjects)
                 .AddDocKind("{0}.RcvPay.GenericDoc.DocKind")
                 .AddCurrency("{0}.RcvPay.GenericDoc.CurrentCurrency")
                 .AddDocStatus("{0}.RcvPay.GenericDoc.DocStatus", false)
                 .AddCheckList("SbjTurning", CalrenorExtensionMethods.Translate("نوع گردش"),
                    v => null,
                    new LookupInfo
                    {
                        ValueMember = "Value",
                        DisplayMember = "Text",
                        DataSource = new TextValue[]
                        {
                            new TextValue(CalrenorExtensionMethods.Translate("گردش قبل"), 1),
                            new TextValue(CalrenorExtensionMethods.Translate("گردش دار"), 2),
                        }
                    },
                    new object[] { 1 })
                 .AddAccount(EAccountType.@SubSb, "{0}.SubSb", ESelectionMode.Multi)
                 .AddAccount(EAccountType.@Place, "{0}.Place", ESelectionMode.Multi)
                 .AddAccount(EAccountType.@Center, "{0}.Center", ESelectionMode.Multi)
                 .AddAccount(EAccountType.@Project, "{0}.Project", ESelectionMode.Multi)
                 .AddCheckList("DetailSbjTurning", CalrenorExtensionMethods.Translate("نوع گردش تفكيكي"),
                    v => null,
                    new LookupInfo
                    {
                        ValueMember = "Value",
                        DisplayMember = "Text",
                        DataSource = new TextValue[]
                        {
                            new TextValue(CalrenorExtensionMethods.Translate("گردش قبل"), 1),
                            new TextValue(CalrenorExtensionMethods.Translate("گردش دار"), 2),
                        }
                    },
                    new object[] { 1 })
                .OnRequeryAsync(async fc =>
                {
                    // The parameter dictionary must be rebuilt from the current field values
                    // before the list delegate reads it.
                    reviewInfo.Master.BuildDicParam();
                    // The dictionary is cast and handed to GetListAsync, whose result becomes the
                    // requery's rows.
                    return await reviewInfo.Master.GetListAsync?.Invoke((Dictionary<string, object>)reviewInfo.Master.ParamDic);
                });

            // The handler is attached with +=, so it runs along with any handlers already on the
            // delegate, after them in order of attachment. It only runs when BuildDicParam is
            // invoked, as the requery handler above does.
            reviewInfo.Master.BuildDicParam += () =>
            {
                // GetValues reads the three fields from the container captured when the form was
                // built.
                ViewModel values = source.GetValues("DocDate", "SbjTurning", "DetailSbjTurning");
                // The first and last values of the date range become from and to. A missing range
                // gives empty strings, not null.
                string from = (values["DocDate"] as object[])?.FirstOrDefault()?.ToString() ?? "";
                // For example, a range array of two dates gives from as the first and to as the
                // second, and a single date gives the same value for both.
                string to = (values["DocDate"] as object[])?.LastOrDefault()?.ToString() ?? "";

                // The (int) cast assumes the turnover check list holds ints. Value 1 is prior
                // turnover and 2 is turnover within the period.
                bool withOldTurn = (values["SbjTurning"] as object[])?.Any(i => (int)i == 1) ?? false;
                // For example, ticking both values gives [1, 2], so withOldTurn and withTurn are
                // both true; ticking none gives false for both.
                bool withTurn = (values["SbjTurning"] as object[])?.Any(i => (int)i == 2) ?? false;

                // The detail flags are read the same way from DetailSbjTurning.
                bool detailWithOldTurn = (values["DetailSbjTurning"] as object[])?.Any(i => (int)i == 1) ?? false;
                bool detailWithTurn = (values["DetailSbjTurning"] as object[])?.Any(i => (int)i == 2) ?? false;

                // When prior turnover is requested, the date filter is left out of the item
                // condition so earlier rows are included. from and to are still passed separately.
                string turnDatedCnd = withOldTurn ? "" : Condition.Make("{0}.RcvPay.GenericDoc.DocDate", from, to);
                // The item condition merges the date range, the user's access condition for the
                // item type with its {0} column references rewritten to the bare names subsb,
                // place, center and project, and the form's own condition. The ?. before the first
                // Replace skips the whole chain when the user condition is null, and Replace
                // rewrites only these exact spellings.
                string itemCnd = Condition.Merge(
                    turnDatedCnd,
                    (isRcv
                        ? new CRcvSbjItem().GetUserCondition("{0}", null)
                        : new CPaySbjItem().GetUserCondition("{0}", null))
                        ?.Replace("{0}.Subsb", "subsb").Replace("{0}.Place", "place").Replace("{0}.Center", "center").Replace("{0}.Project", "project"),
                    source.GetCondition());

                // The same dictionary object is refilled on every run, so the list delegate always
                // reads it through ParamDic.
                Dictionary<string, object> dic = reviewInfo.Master.ParamDic;
                // Clearing first drops keys from the previous run, and the caller's callback runs
                // last so it can add or override entries.
                dic.Clear();
                // The tree factory from reviewInfo travels with the conditions.
                dic["factory"] = reviewInfo.TreeFactory;
                dic["itemCnd"] = itemCnd;
                // The raw from and to strings are passed even when withOldTurn left the dates out
                // of itemCnd.
                dic["fromDate"] = from;
                dic["toDate"] = to;
                dic["withTurn"] = withTurn;
                dic["withOldTurn"] = withOldTurn;
                dic["detailWithOldTurn"] = detailWithOldTurn;
                dic["detailWithTurn"] = detailWithTurn;

                // Runs only if the caller supplied a callback.
                setOtherDicReviewParam?.Invoke(dic);
            };

            // The container passed in is returned.
            return source;
        }

    }
}
