/*
 * Builds the filter panels (side views) that search and review forms chain together: each Add
 * method appends a field to the container and returns the same container, so calls read as one
 * fluent expression. Each field carries a condition that turns the user's chosen value into a
 * query fragment, in which {0} stands for the queried entity's alias. Many fields are added only
 * when a kernel, access or application setting enables them, so the set of fields differs between
 * installations. The composite side views add a result view and register a requery callback that
 * reads fields back by name, such as DocDate, DocNo, Amount and OldRemain. The review side views
 * turn the query result into rows with a running balance, optionally headed by an opening-balance
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Report;
using Solvorio.Resource;
using Solvorio.Tree;
using Solvorio.Kernel.Properties;
using NHibernate.Transform;
using Solvorio.Kernel.Currency;
using Solvorio.Messenger;


namespace Solvorio.Kernel
{
    /// <summary>
    /// Holds only extension methods on IFormFieldContainer and keeps no state of its own; settings
    /// are read from the kernel, access and config singletons each time a method runs.
    /// </summary>
    public static class FormFieldExtensions
    {
        /// <summary>
        /// Sets up the search panel for a document list: a date range preset to the valid view
        /// range, a document number range, and branch filtering through the GenericDoc's DocKind.
        /// On requery, the raw from/to values of the date and number controls go straight to
        /// GetGenldList instead of through the merged field conditions, and only DocKind
        /// contributes a built condition.
        /// </summary>
        public static IFormFieldContainer AddDocumentSideView(this IFormFieldContainer source)
        {
            // Optional columns are chosen with ternaries that hand AddColumn null when the setting
            // is off: DocKindNum needs DocKindVisible, and GenLdRefNo needs UseGenNo 4 or 5.
            // GetGenldList runs synchronously and Task.FromResult only wraps its result for the
            // async callback. The null-conditional on fc["DocKind"] covers the case where
            // AddDocKind added no field because at most one branch is in use.
            return source.AddDocDate("{0}.DocDate", true).AddDocNo("{0}.DocNo", true).AddDocKind("{0}.GenericDoc.DocKind").AddView(new FormView
            {
                Name = "Master",
            }.AddColumn(AccessMgr.Instance().DocKindVisible ? new ViewColumn("DocKindNum", "شعبه".Translate(), typeof(string), 60) : null)
            .AddColumn(new ViewColumn("GNO", "شماره".Translate(), typeof(long), 60))
            .AddColumn(CKernelMgr.Instance().UseGenNo == 4 || CKernelMgr.Instance().UseGenNo == 5 ? new ViewColumn("GenLdRefNo", "عطف سند".Translate(), typeof(int), 100) : null)
            .AddColumn(new ViewColumn("Date", "تاريخ".Translate(), typeof(string), 100))
            .AddColumn(new ViewColumn("Comments", " ", typeof(string), 200, true))
            .AddColumn(new ViewColumn("DebitSum", "جمع بدهكار".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 120, false, true, true))
            .AddColumn(new ViewColumn("CreditSum", "جمع بستانكار".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 120, false, true, true))
            ).OnRequeryAsync(async fc => await Task.FromResult(
            CKernelMgr.Instance().GetGenldList(fc["DocDate"].Control.FromValue?.ToString(), fc["DocDate"].Control.ToValue?.ToString(),
                fc["DocNo"].Control.FromValue?.ToString(), fc["DocNo"].Control.ToValue?.ToString(), fc["DocKind"]?.Control.GetCondition())));

        }
        /// <summary>
        /// Sets up the search panel for general-ledger documents. Its requery returns
        /// GenericDocProxy rows, and in normal mode it keeps only documents that have at least one
        /// CGenLdItem line. getExtBizObjects is passed to AddDocType, where it supplies the IDs
        /// behind the "window" choice.
        /// </summary>
        public static IFormFieldContainer AddGenLdSideView(this IFormFieldContainer source, Func<IEnumerable<IBizObject>> getExtBizObjects)
        {
            // The free-text Dsc field filters on the document's Comments with a LIKE condition.
            // The remaining fields each add their own condition against the {0} alias.
            return source.AddDocDate("{0}.DocDate", true).AddDocNo("{0}.DocNo", true).AddDocKind("{0}.DocKind").AddCurrency("", "{0}.CurrentCurrency").AddDocStatus("{0}.DocStatus", addIdle: false).AddDocType("{0}", getExtBizObjects).AddGenLdRefNo("{0}.GenLdRefNo")
                .Add(new FormField { Type = FormFieldType.TextBox, Name = "Dsc", Title = "شرح شامل", Condition = new ConditionParam(v => Condition.MakeLike("{0}.Comments", v?.ToString())) })
                .AddView(new FormView
                {
                    Name = "Master",
                }.AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), 60)).AddColumn(AccessMgr.Instance().DocKindVisible ? new ViewColumn("DocKindNum", "شعبه".Translate(), typeof(string), 60) : null).
                AddColumn(CKernelMgr.Instance().UseGenNo == 0 ? null : new ViewColumn("GenNo", "سند".Translate(), typeof(long), 60)).
                AddColumn(CKernelMgr.Instance().UseGenNo == 4 || CKernelMgr.Instance().UseGenNo == 5 ? new ViewColumn("GenLdRefNo", "عطف سند".Translate(), typeof(long), 60) : null).
                AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), 90)).
                AddColumn(new ViewColumn("Comments", "توضيحات".Translate(), typeof(string), 200, true)).
                AddColumn(new ViewColumn("DocTypeKindTitle", "نوع".Translate(), typeof(string), 120)).
                AddColumn(AppConfig.Instance().UseChabok ? null : new ViewColumn("DocStatusTitle", "وضعيت".Translate(), typeof(string), 90)).
                AddColumn(new ViewColumn("CreatorName", "تهيه کننده".Translate(), typeof(int), 85, false, false)).
                AddColumn(new ViewColumn("EditorName", "ويرايش کننده".Translate(), typeof(int), 85, false, false)).
                AddColumn(AppConfig.Instance().UseChabok ? null : new ViewColumn("ConfirmerName", "تاييد کننده".Translate(), typeof(int), 85)).
                AddColumn(AppConfig.Instance().UseChabok ? null : new ViewColumn("ObserverName", "رسيدگی کننده".Translate(), typeof(int), 85))
                ).OnRequeryAsync(async fc =>
                {
                    // Starts from the condition merged from all the fields' values.
                    var condition = fc.GetCondition();

                    // In custom query mode the condition is used as built. Otherwise the user's
                    // access condition is merged in, with its {0}.Account, {0}.Subsb, {0}.Place,
                    // {0}.Center and {0}.Project references rewritten to bare lowercase names. An
                    // exists clause is also added, which drops documents with no ledger line.
                    if (!fc.CustomQueryMode)
                    {
                        condition = Condition.Merge(condition,
                            CGenericDoc.UserCondition()?.Replace("{0}.Account", "account").Replace("{0}.Subsb", "subsb").Replace("{0}.Place", "place").Replace("{0}.Center", "center").Replace("{0}.Project", "project"),
                            "exists(select gii.ID from CGenLdItem gii where gii.GenericDoc.ID={0}.ID)"
                        );
                    }
                    // The Select aliases must match GenericDocProxy property names, because
                    // AliasToBean maps result columns to properties by alias. Left joins keep
                    // documents whose creator, editor, confirmer or observer is unset, and those
                    // names come back null.
                    return await CGenericDoc.GetListAsync<GenericDocProxy>(new QueryParam
                    {
                        Select = @"{0}.ID as ID, {0}.DocNo as DocNo, {0}.DocDate as DocDate, {0}.DocStatus as DocStatus, {0}.Comments as Comments,
                                    {0}.DocType as DocType, {0}.DocKind as DocKind, {0}.ClassName as ClassName, {0}.GenNo as GenNo, {0}.GenLdRefNo as GenLdRefNo,
                                    creator.Name as CreatorName, editor.Name as EditorName, confirmer.Name as ConfirmerName, observer.Name as ObserverName",
                        Join = @"left join {0}.Creator creator left join {0}.Editor editor
                                    left join {0}.Confirmer confirmer left join {0}.Observer observer",
                        Condition = condition,
                        ResultTransformer = Transformers.AliasToBean(typeof(GenericDocProxy))
                    }, true);
                });
        }
        /// <summary>
        /// Sets up the ledger-line review panel. Its requery loads the matching CGenLdItem rows as
        /// CGenLdReview, ordered by item date, optionally puts an opening-balance row first, and
        /// then fills Remain on each row as a running total of debit minus credit.
        /// </summary>
        public static IFormFieldContainer AddGenLdReviewSideView(this IFormFieldContainer source, Func<IEnumerable<IBizObject>> getExtBizObjects)
        {
            // Read once and captured by the column expressions and the requery callback, so a
            // later change to the setting does not affect a panel that is already built.
            var useMultiCurrency = CKernelMgr.Instance().UseMultiCurrency;

            // Without multi-currency, the Debit and Credit shown are the base-currency amounts.
            var debitCol = "{0}.Debit";
            var creditCol = "{0}.Credit";

            if (useMultiCurrency)
            {
                // The doubled braces leave a literal {0} in the SQL while the base currency number
                // is interpolated. For example, if the base currency type is 1, a row with
                // currency 3 shows DebitCurrencyAmount, while a row with currency 1, 0 or null
                // shows 0.0. The base-currency amounts stay available through the
                // DebitAsBaseCurrency and CreditAsBaseCurrency aliases in the select list.
                debitCol = $"case isnull({{0}}.CurrentCurrency,0) when 0 then 0.0 when {(int)CKernelMgr.Instance().BaseCurrencyType} then 0.0 else {{0}}.DebitCurrencyAmount end + 0.0";
                creditCol = $"case isnull({{0}}.CurrentCurrency,0) when 0 then 0.0 when {(int)CKernelMgr.Instance().BaseCurrencyType} then 0.0 else {{0}}.CreditCurrencyAmount end + 0.0";
            }

            // Date filtering uses the line's ItemDate, while number, branch, status, type and
            // generation number go through gd, the GenericDoc join alias declared in the requery's
            // Join. The closing-journal condition reads the DocDate control's current value each
            // time the condition is built, not when the panel is set up.
            return source.AddDocDate("{0}.ItemDate", true).AddDocNo("gd.DocNo", true).AddDocKind("gd.DocKind").AddCurrency("", "{0}.CurrentCurrency").AddDocStatus("gd.DocStatus", addIdle: false).AddDocType("gd", getExtBizObjects).AddClosingJournalType(v => CKernelMgr.Instance().GetJournalTypeConditionByFormFieldValues(v, source["DocDate"].Control?.Value, "gd", false)).AddGenNo("gd")
               .AddCheck("OldRemain", "مانده قبل".Translate(), v => null, true)
               .AddCheckList("RemainType", "نوع گردش".Translate(), v =>
               {
                   // A null or non-array value becomes an empty selection, so nothing is filtered.
                   var selectedItems = (v as object[])?.ToList() ?? new List<object>();
                   bool hasDebit = selectedItems.Any(i => (int)i == (int)ERemainType.debitTurnOnly);
                   bool hasCredit = selectedItems.Any(i => (int)i == (int)ERemainType.creditTurnOnly);

                   // Checking both boxes or neither gives an empty condition. Checking only credit
                   // gives {0}.Credit > 0, and checking only debit gives {0}.Debit > 0, so each
                   // box keeps lines on one side of the ledger.
                   return hasDebit == hasCredit ? "" : Condition.MakeNumericGreaterThan(hasCredit ? "{0}.Credit" : "{0}.Debit", 0);

               }, new LookupInfo { ValueMember = "Value", DisplayMember = "Text", DataSource = new TextValue[] {
                       new TextValue("بدهکار".Translate(), (int)ERemainType.debitTurnOnly),
                       new TextValue("بستانکار".Translate(), (int)ERemainType.creditTurnOnly),
               }})
               .AddAccount(EAccountType.Account, "{0}.Account", ESelectionMode.MostNodeWithSiblings
                    , true, null, null, null, null, c =>
                    {
                        // The five account-tree fields can be seen without the RPT_ACC_TURNS
                        // permission but cannot be edited; multiselect is on and selection uses
                        // MostNodeWithSiblings.
                        c.ReadOnly = !AccessMgr.Instance().IsPermitted("RPT_ACC_TURNS");
                    }
               )
               .AddAccount(EAccountType.SubSb, "{0}.SubSb", ESelectionMode.MostNodeWithSiblings
                , true, null, null, null, null, c =>
                {
                    c.ReadOnly = !AccessMgr.Instance().IsPermitted("RPT_ACC_TURNS");
                }
              )
               .AddAccount(EAccountType.Place, "{0}.Place", ESelectionMode.MostNodeWithSiblings
                    , true, null, null, null, null, c =>
                    {
                        c.ReadOnly = !AccessMgr.Instance().IsPermitted("RPT_ACC_TURNS");
                    }
               )
               .AddAccount(EAccountType.Center, "{0}.Center", ESelectionMode.MostNodeWithSiblings
                    , true, null, null, null, null, c =>
                    {
                        c.ReadOnly = !AccessMgr.Instance().IsPermitted("RPT_ACC_TURNS");
                    }
               )
               .AddAccount(EAccountType.Project, "{0}.Project", ESelectionMode.MostNodeWithSiblings
                    , true, null, null, null, null, c =>
                    {
                        c.ReadOnly = !AccessMgr.Instance().IsPermitted("RPT_ACC_TURNS");
                    }
               )
               .AddDocRefNo("{0}.DocRefNo")
               .AddAmount(v => Condition.MakeNumeric(useMultiCurrency
                        ? $"case isnull({{0}}.CurrentCurrency,0) when 0 then {{0}}.Debit + {{0}}.Credit when {(int)CKernelMgr.Instance().BaseCurrencyType} then {{0}}.Debit + {{0}}.Credit else {{0}}.DebitCurrencyAmount + {{0}}.CreditCurrencyAmount end"
                        : "{0}.Debit + {0}.Credit",
                    (v as object[])?.FirstOrDefault()?.ToString(), (v as object[])?.LastOrDefault()?.ToString(), true), true)
               .AddText("Dsc", "شرح شامل".Translate(), v => Condition.MakeLike("{0}.Dsc", v?.ToString()))
               .OnRequeryAsync(async fc =>
               {
                   if (!(fc["Dsc"].Control.Value?.ToString()).Empty() || Convert.ToDouble(fc["Amount"].Control.FromValue) != 0 || Convert.ToDouble(fc["Amount"].Control.ToValue) != 0)
                   {
                       fc["OldRemain"].Control.Value = false;
                   }

                   // The user's access condition, with dimension references rewritten to the join
                   // aliases used below.
                   var itemCondition = CGenLdItem.GetUserCondition()?.Replace("{0}.Account", "account").Replace("{0}.Subsb", "subsb").Replace("{0}.Place", "place").Replace("{0}.Center", "center")
                       .Replace("{0}.Project", "project");

                   var itemCnd = Condition.Merge(itemCondition, fc.GetCondition());

                   // Runs synchronously inside the async callback. The Select aliases map onto
                   // CGenLdReview properties, and the base-currency and display-currency amounts
                   // are fetched side by side.
                   var reviewList = CGenLdItem.GetList<CGenLdReview>(new QueryParam
                   {
                       Select = $@"gd.ID as ID, {{0}}.ID as GenLdItemID, gd.DocNo as DocNo, gd.DocType as DocType, gd.DocKind as DocKind,
                            {{0}}.ItemDate as ItemDate, 
                            account.Code as AccountCode, account.Name as AccountName,
                            subSb.Code as SubSbCode, subSb.Name as SubSbName, 
                            place.Code as PlaceCode, place.Name as PlaceName,
                            center.Code as CenterCode, center.Name as CenterName, 
                            project.Code as ProjectCode, project.Name as ProjectName, 
                            {{0}}.DocRefNo as DocRefNo, {{0}}.Dsc as Dsc, 
                            gl.GenLdNo as GenLdNo, gd.GenNo as GenNo, gd.ID as DocID, gd.GenLdRefNo as GenLdRefNo,
                            {{0}}.Debit as DebitAsBaseCurrency, {{0}}.Credit as CreditAsBaseCurrency, {debitCol} as Debit, {creditCol} as Credit",
                       Join = $@"left join {{0}}.GenericDoc as gd
                            left join {{0}}.GenLd as gl
                            left join {{0}}.Account as account
                            left join {{0}}.SubSb as subSb
                            left join {{0}}.Place as place
                            left join {{0}}.Center as center
                            left join {{0}}.Project as project ",
                       Condition = itemCnd + " order by {0}.ItemDate" + (CKernelMgr.Instance().GenLdReviewOrderByID ? "" : ", {0}.IsCredit") + ", gd.ID",
                       ResultTransformer = Transformers.AliasToBean(typeof(CGenLdReview))
                   }, true);

                   // Direct cast to bool; the checkbox is expected to hold a boolean at this
                   // point.
                   if ((bool)fc["OldRemain"].Control.Value)
                   {
                       var fromDateControl = fc["DocDate"].Control;
                       var fromDocNoControl = fc["DocNo"].Control;
                       // AddGenNo adds this field only when UseGenNo > 0, hence the
                       // null-conditional access.
                       var fromGenNoControl = fc["GenNo"]?.Control;
                       var fromDateLiteral = ToStringLiteral(fromDateControl.FromValue);
                       // The opening balance reuses every field condition except the ones that
                       // slice the period or the text: DocDate, DocNo, DocRefNo, Dsc, GenNo,
                       // RemainType and Amount. So account, branch, status, type, currency and
                       // journal filters still apply. Its rows are the lines before the start
                       // point: an earlier ItemDate, or the same date as the from-date with a
                       // lower DocNo or GenNo. For example, with a from-number of 50, lines on the
                       // from-date from documents numbered below 50 are counted.
                       var oldRemainCondition = Condition.Merge(CGenLdItem.GetUserCondition()?.Replace("{0}.Account", "account").Replace("{0}.Subsb", "subsb").Replace("{0}.Place", "place").Replace("{0}.Center", "center")
                           .Replace("{0}.Project", "project"),
                           fc.GetCondition(null, fc.Fields.Select(i => i.Name).Except(new[] { "DocDate", "DocNo", "DocRefNo", "Dsc", "GenNo", "RemainType", "Amount" }).ToArray()),
                           Condition.MergeOr($"{{0}}.ItemDate < {fromDateLiteral}",
                                             Condition.MakeNumericLessThan($"gd.DocDate={fromDateLiteral} and gd.DocNo", fromDocNoControl.FromValue?.ToString()),
                                             Condition.MakeNumericLessThan($"gd.DocDate={fromDateLiteral} and gd.GenNo", fromGenNoControl?.FromValue?.ToString())
                           ));

                       // The select has only SUM aggregates, so the query returns a single totals
                       // row, and FirstOrDefault takes it.
                       var oldRemain = CGenLdItem.GetList<CGenLdReview>(new QueryParam
                       {
                           Select = $"sum({debitCol}-{creditCol}) as Debit, sum({{0}}.Debit-{{0}}.Credit) as DebitAsBaseCurrency ",
                           Join = $@"left join {{0}}.GenericDoc as gd
                                left join {{0}}.GenLd as gl
                                left join {{0}}.Account as account
                                left join {{0}}.SubSb as subSb
                                left join {{0}}.Place as place
                                left join {{0}}.Center as center
                                left join {{0}}.Project as project ",
                           Condition = oldRemainCondition,
                           ResultTransformer = Transformers.AliasToBean(typeof(CGenLdReview))
                       }, true).FirstOrDefault();

                       if (oldRemain.Debit < 0) { oldRemain.Credit = Math.Abs(oldRemain.Debit); oldRemain.Debit = 0; }
                       if (useMultiCurrency && oldRemain.DebitAsBaseCurrency < 0) { oldRemain.CreditAsBaseCurrency = Math.Abs(oldRemain.DebitAsBaseCurrency); oldRemain.DebitAsBaseCurrency = 0; }

                       // The description comes from the translated template filled with the
                       // from-date, and the number phrases are appended only when a from-number is
                       // entered.
                       oldRemain.Dsc = "مانده قبل از {0}".Translate(fromDateControl.FromValue) + ((fromDocNoControl.FromValue?.ToString()).Empty() ? "" : " و رويداد شماره {0}".Translate(fromDocNoControl.FromValue)) +
                                           ((fromGenNoControl?.FromValue?.ToString()).Empty() ? "" : " و رويداد شماره {0}".Translate(fromDocNoControl.FromValue));
                       // Placed first so that the running balance below starts from the opening
                       // amount.
                       reviewList.Insert(0, oldRemain);
                   }

                   // Running balance in display currency; the base-currency total is tracked
                   // alongside it only in multi-currency mode.
                   double remain = 0;
                   double remainAsBaseCurrency = 0;

                   foreach (var row in reviewList)
                   {
                       // Each row's Remain is the cumulative debit minus credit up to and
                       // including that row. For example, opening debit 100, then a debit of 50,
                       // then a credit of 200 give Remain values of 100, 150 and -50.
                       remain = remain + (row.Debit - row.Credit); row.Remain = remain;

                       if (useMultiCurrency)
                       {
                           remainAsBaseCurrency = remainAsBaseCurrency + (row.DebitAsBaseCurrency - row.CreditAsBaseCurrency); row.remainAsBaseCurrency = remainAsBaseCurrency;
                       }
                   }
                   return reviewList;

               });
        }
        /// <summary>
        /// Quotes a value as a SQL string literal by doubling embedded single quotes, so O'Neil
        /// becomes 'O''Neil'. Convert.ToString turns null into an empty string, so null yields ''.
        /// </summary>
        private static string ToStringLiteral(object value)
        {
            return "'" + Convert.ToString(value).Replace("'", "''") + "'";
        }
        /// <summary>
        /// The string overload treats its argument as the column alias the condition targets; like
        /// the Func overload, it wraps it in a ConditionParam and delegates to the core overload
        /// below.
        /// </summary>
        public static IFormFieldContainer AddAmount(this IFormFieldContainer source, string alias, bool range = false,
            string name = null, string title = null)
        {
            return source.AddAmount(new ConditionParam(alias), range, name, title);
        }
        public static IFormFieldContainer AddAmount(this IFormFieldContainer source, Func<object, string> condition, bool range = false,
            string name = null, string title = null)
        {
            return source.AddAmount(new ConditionParam(condition), range, name, title);
        }
        /// <summary>
        /// Core overload for amount fields: the name defaults to Amount, which the review requery
        /// looks up by that name, and range makes the field take a from/to pair.
        /// </summary>
        public static IFormFieldContainer AddAmount(this IFormFieldContainer source, ConditionParam condition, bool range = false,
           string name = null, string title = null)
        {
            return source.Add(new FormField
            {
                Name = name ?? "Amount",
                Type = FormFieldType.Amount,
                Title = title ?? "مبلغ".Translate(),
                IsRange = range,
                Condition = condition
            });
        }

        /// <summary>
        /// The alias overload wraps the column in a ConditionParam. Note that range is a nullable
        /// bool: false, true or null.
        /// </summary>
        public static IFormFieldContainer AddDocDate(this IFormFieldContainer source, string alias,
            bool? range = false, string name = null, string title = null, DateRange dateRange = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddDocDate(new ConditionParam(alias), range, name, title, dateRange, initControl);
        }
        public static IFormFieldContainer AddDocDate(this IFormFieldContainer source, Func<object, string> condition,
            bool? range = false, string name = null, string title = null, DateRange dateRange = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddDocDate(new ConditionParam(condition), range, name, title, dateRange, initControl);
        }
        /// <summary>
        /// range null or true both make the field a range, but only true presets it to the valid
        /// view range's start and end. False gives a single-value field with no preset. The view
        /// range is fetched even when it is not used.
        /// </summary>
        public static IFormFieldContainer AddDocDate(this IFormFieldContainer source, ConditionParam condition,
            bool? range = false, string name = null, string title = null, DateRange dateRange = null, Action<IFormFieldControl> initControl = null)
        {
            dateRange = dateRange ?? CKernelMgr.Instance().GetValidViewRange();

            return source.Add(new FormField
            {
                Type = FormFieldType.DateFromTo,
                Name = name ?? "DocDate",
                Condition = condition,
                IsRange = range != false,
                Title = title ?? "تاريخ".Translate(),
                Value = range == true ? new object[] { dateRange?.StartDate, dateRange?.EndDate } : null,
                InitControl = initControl
            });
        }
        /// <summary>
        /// Document number fields use the TextFromTo type; range decides whether both bounds are
        /// used, and the default name is DocNo, which the side-view requeries read by that name.
        /// </summary>
        public static IFormFieldContainer AddDocNo(this IFormFieldContainer source, string alias, bool range = false,
            string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddDocNo(new ConditionParam(alias), range, name, title, initControl);
        }
        public static IFormFieldContainer AddDocNo(this IFormFieldContainer source, Func<object, string> condition, bool range = false,
            string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddDocNo(new ConditionParam(condition), range, name, title, initControl);
        }
        public static IFormFieldContainer AddDocNo(this IFormFieldContainer source, ConditionParam condition, bool range = false,
            string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.Add(new FormField
            {
                Type = FormFieldType.TextFromTo,
                Name = name ?? "DocNo",
                Condition = condition,
                IsRange = range,
                Title = title ?? "شماره".Translate(),
                InitControl = initControl
            });
        }
        /// <summary>
        /// Same shape as AddDocNo, but with the default name RefDocNo and its own title, so both
        /// can sit on one panel.
        /// </summary>
        public static IFormFieldContainer AddRefDocNo(this IFormFieldContainer source, string alias, bool range = false,
            string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddRefDocNo(new ConditionParam(alias), range, name, title, initControl);
        }
        public static IFormFieldContainer AddRefDocNo(this IFormFieldContainer source, Func<object, string> condition, bool range = false,
            string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddRefDocNo(new ConditionParam(condition), range, name, title, initControl);
        }
        public static IFormFieldContainer AddRefDocNo(this IFormFieldContainer source, ConditionParam condition, bool range = false,
            string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.Add(new FormField
            {
                Type = FormFieldType.TextFromTo,
                Name = name ?? "RefDocNo",
                Condition = condition,
                IsRange = range,
                Title = title ?? "شماره مرجع".Translate(),
                InitControl = initControl
            });
        }
        /// <summary>
        /// Added only when UseGenNo is above zero, so readers must allow it to be absent. The range
        /// matches either GenNo or GenLdRefNo. For example, alias gd and bounds [10, 20] give
        /// "gd.GenNo in 10..20 OR gd.GenLdRefNo in 10..20"; a null alias falls back to {0}.
        /// </summary>
        public static IFormFieldContainer AddGenNo(this IFormFieldContainer source, string alias)
        {
            if (CKernelMgr.Instance().UseGenNo > 0)
            {
                source.Add(new FormField
                {
                    Type = FormFieldType.TextFromTo,
                    Name = "GenNo",
                    IsRange = true,
                    Title = "شماره سند".Translate(),
                    Condition = new ConditionParam(v => Condition.MergeOr(Condition.MakeNumeric((alias ?? "{0}") + ".GenNo", (v as object[])?.FirstOrDefault()?.ToString(), (v as object[])?.LastOrDefault()?.ToString(), true),
                        Condition.MakeNumeric((alias ?? "{0}") + ".GenLdRefNo", (v as object[])?.FirstOrDefault()?.ToString(), (v as object[])?.LastOrDefault()?.ToString(), true))
                    )
                });
            }
            return source;
        }
        /// <summary>
        /// Added only when UseGenNo is exactly 4; the range condition applies to GenLdRefNo alone.
        /// </summary>
        public static IFormFieldContainer AddGenLdRefNo(this IFormFieldContainer source, string alias)
        {
            if (CKernelMgr.Instance().UseGenNo == 4)
            {
                source.Add(new FormField
                {
                    Type = FormFieldType.TextFromTo,
                    Name = "GenLdRefNo",
                    IsRange = true,
                    Title = "عطف سند".Translate(),
                    Condition = new ConditionParam(v => Condition.MakeNumeric((alias ?? "{0}") + ".GenLdRefNo", (v as object[])?.FirstOrDefault()?.ToString(),
                        (v as object[])?.LastOrDefault()?.ToString(), true))
                });
            }
            return source;
        }

        /// <summary>
        /// Added only when the UseDocRefNo parameter is positive. The value is compared against
        /// DocRefNo with leading and trailing spaces trimmed, and an empty alias falls back to {0}.
        /// </summary>
        public static IFormFieldContainer AddDocRefNo(this IFormFieldContainer source, string alias)
        {
            if (Param.GetIntParam("UseDocRefNo", true) > 0)
            {
                source.Add(new FormField
                {
                    Type = FormFieldType.TextBox,
                    Name = "DocRefNo",
                    Title = "عطف",
                    Condition = new ConditionParam(v => Condition.Make($"LTRIM(RTRIM({(alias.Empty() ? "{0}" : alias)}.DocRefNo))", Convert.ToString(v)))
                });
            }
            return source;
        }

        public static IFormFieldContainer AddDocStatus(this IFormFieldContainer source, string alias, bool draftConfirm = false, bool addIdle = false,
            IEnumerable<TextValue> ext = null)
        {
            return source.AddDocStatus(new ConditionParam(alias), draftConfirm, addIdle, ext);
        }

        public static IFormFieldContainer AddDocStatus(this IFormFieldContainer source, Func<object, string> condition, bool draftConfirm = false, bool addIdle = false,
         IEnumerable<TextValue> ext = null)
        {
            return source.AddDocStatus(new ConditionParam(condition), draftConfirm, addIdle, ext);
        }
        /// <summary>
        /// Below system level 20 no status field is added at all, and the method returns the
        /// container unchanged.
        /// </summary>
        public static IFormFieldContainer AddDocStatus(this IFormFieldContainer source, ConditionParam condition, bool draftConfirm = false, bool addIdle = false,
            IEnumerable<TextValue> ext = null)
        {
            if ((int)AppConfig.Instance().SystemLevel < 20)
            {
                return source;
            }

            // Sums the selected integer statuses into one bit mask and flags whether the Idle item
            // is checked. For example, checking two statuses passes the sum of their two enum
            // values as the mask. Non-integer items such as "Idle" are skipped by OfType<int> and
            // so never reach the sum.
            Func<object, string> ccnd = v =>

            {

                return Condition.MakeBitMaskOrIdle<EDocStatus>(condition.Alias, (v as object[])?.OfType<int>().Sum() ?? 0, (v as object[])?.Any(i => i?.ToString() == "Idle") ?? false, "");
            };

            // Only when Idle is offered and the caller gave no condition lambda, as with the alias
            // overload, is the bit-mask condition installed. This assigns into the caller's
            // ConditionParam.
            if (addIdle && condition.Condition == null) condition.Condition = ccnd;

            // draftConfirm restricts the choices to Draft and Confirm; otherwise every EDocStatus
            // value is listed.
            var list = draftConfirm ? new List<TextValue>() { new TextValue(CalrenorOther.GetEnumDescription<EDocStatus>(EDocStatus.Draft), (int)EDocStatus.Draft), new TextValue(CalrenorOther.GetEnumDescription<EDocStatus>(EDocStatus.Confirm), (int)EDocStatus.Confirm) } :
                    CalrenorOther.EnumToTextValue<EDocStatus, int>(0);

            // && binds tighter than ||, so this is addIdle || (ext non-empty). In that case every
            // status is preselected. The snapshot is taken before Idle and the ext items are
            // appended, so those extras start unchecked; otherwise no preselection is passed.
            var lastSelectValue = addIdle || ext != null && ext.Any()
                 ? list.Select(x => (object)x.Value).ToArray() : null;

            if (addIdle)
            {
                list.Add(new TextValue("باطل".Translate(), "Idle"));
            }

            if (ext != null && ext.Any())
            {
                foreach (var item in ext)
                {
                    list.Add(item);
                }
            }

            return source.AddCheckList("DocStatus", "وضعيت".Translate(), condition,
            new LookupInfo { ValueMember = "Value", DisplayMember = "Text", DataSource = list }, lastSelectValue);
        }
        /// <summary>
        /// Skipped when at most one branch is in use. Because of the Visible setting, the field may
        /// be added but hidden; in that case it still contributes its condition.
        /// </summary>
        public static IFormFieldContainer AddDocKind(this IFormFieldContainer source, string alias, string name = null, string title = null, IEnumerable<TextValue> ext = null)
        {
            if (AccessMgr.Instance().UsedDocKind <= 1)
            {
                return source;
            }
            else
            {
                // With nothing selected, the condition falls back to the user's permitted branches
                // from AccessMgr, so an empty choice never widens access. With a selection, the
                // control builds its own condition on alias.
                return source.AddCheckList(name ?? "DocKind", title ?? "شعبه".Translate(), v =>
                {
                    return (v as object[])?.Any() != true
                        ? AccessMgr.Instance().GetDocKindCondition(alias)
                       : source[name ?? "DocKind"].Control.GetCondition(alias, true, false);
                }
                 , new LookupInfo { ValueMember = "Value", DisplayMember = "Text", DataSource = ((AccessMgr.Instance().AllowedDocKind() & 4) != 0 ? CalrenorOther.EnumToTextValue<EDocKind, int>(0) : new List<TextValue>() { new TextValue(CalrenorOther.GetEnumDescription<EDocKind>(EDocKind.Personel), (int)EDocKind.Personel), new TextValue(CalrenorOther.GetEnumDescription<EDocKind>(EDocKind.Organization), (int)EDocKind.Organization) }).Union(ext ?? new TextValue[0]).ToList() }
                 , null, c => { c.Visible = AccessMgr.Instance().DocKindVisible; });
            }
        }
        /// <summary>
        /// Lists registered document types. The extra "window" item, offered only when
        /// getExtBizObjects is given, adds the IDs of the externally listed objects as an OR
        /// alternative to the type match.
        /// </summary>
        public static IFormFieldContainer AddDocType(this IFormFieldContainer source, string genericDocAlias, Func<IEnumerable<IBizObject>> getExtBizObjects, IEnumerable<TextValue> list = null)
        {
            return source.AddCheckList("DocType", "نوع رويداد".Translate(),
                new ConditionParam(v =>
                {
                    // The selected values must be strings; the items come from
                    // RegisteredDocsAsTextValue plus the "window" entry.
                    var selectedItems = (v as object[])?.Cast<string>();
                    var condition = Condition.MakeIn(genericDocAlias + ".DocType", selectedItems);

                    if (selectedItems != null && selectedItems.Contains("window"))
                    {
                        // IDs are de-duplicated before the numeric IN test on the GenericDoc
                        // alias, so a type match or a listed ID is enough.
                        condition = Condition.MergeOr(condition, new object[] { Condition.MakeInNumeric(genericDocAlias, getExtBizObjects?.Invoke()?.Select(x => x.ID).Distinct()) });
                    }

                    return condition;
                }),
                new LookupInfo
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    GetList = () =>
                    {
                        if (list?.Any() == true) return list;
                        list = CKernelMgr.Instance().RegisteredDocsAsTextValue() ?? new TextValue[0];
                        if (getExtBizObjects != null)
                        {
                            list = list.Concat(new[] { new TextValue("رويدادهاي ليست شده در ساير پنجره ها".Translate(), "window") });
                        }
                        return list;
                    }
                });
        }

        public static IFormFieldContainer AddJournalType(this IFormFieldContainer source, string alias)
        {
            // A single-choice enum field, added only at system level 20 or above.
            return (int)AppConfig.Instance().SystemLevel < 20 ? source : source.AddEnum<EJournalType>("JournalType", "نوع".Translate(), alias);
        }

        /// <summary>
        /// Lists the closing journal types allowed by SelectClosingJournalType and, unless the
        /// caller passes value, preselects the items EnumSelectItems gives for that setting.
        /// </summary>
        public static IFormFieldContainer AddClosingJournalType(this IFormFieldContainer source, Func<object, string> condition = null, object value = null)
        {
            return source.AddCheckList("JournalType", "نوع بستن حساب".Translate(), condition,
                new LookupInfo { ValueMember = "Value", DisplayMember = "Text", DataSource = CalrenorOther.EnumToTextValue<EJournalType>(CKernelMgr.SelectClosingJournalType) },
                value ?? CalrenorOther.EnumSelectItems<EJournalType>(CKernelMgr.SelectClosingJournalType)
                );
        }

        public static IFormFieldContainer AddCurrency(this IFormFieldContainer source, string alias, string rowAlias = null, string name = null, string title = null)
        {
            // An empty value gives a null condition. Otherwise the selected codes become an IN
            // expression over {0}, which is then formatted once with alias and once with rowAlias;
            // an empty alias is left out, and the two results are OR-ed. For example, with alias
            // "" and rowAlias {0}.CurrentCurrency, only the row currency is tested.
            return source.AddCurrency(new ConditionParam(value =>
            {
                if (Convert.ToString(value).Empty()) return null;
                var exp = Condition.MakeIn("{0}", string.Join(",", (value as IList<object>)?.Select(i => Convert.ToString(i))));
                return Condition.MergeOr(alias.Empty() ? "" : string.Format(exp, alias), rowAlias.Empty() ? "" : string.Format(exp, rowAlias));
            })
            { Alias = alias }, name, title);

        }

        /// <summary>
        /// Added only in multi-currency mode. Each available currency is wrapped in a
        /// CurrencyPickerType, whose CurrentCurrencyNumber is the stored value and whose symbol and
        /// title form the lookup columns.
        /// </summary>
        public static IFormFieldContainer AddCurrency(this IFormFieldContainer source, ConditionParam cnd, string name = null, string title = null)
        {
            if (!CKernelMgr.Instance().UseMultiCurrency)
            {
                return source;
            }
            var field = new FormField
            {
                Type = FormFieldType.Combo,
                Name = name ?? "CurrencyType",
                Title = title ?? "ارز".Translate(),
                Image = Resources.Currency,
                Lookup = new LookupInfo
                {
                    ValueMember = "CurrentCurrencyNumber",
                    DisplayMember = "CurrencyTitle",
                    DataSource = CKernelMgr.Instance().AvailableCurrencyTypes
                    .Select(c => new CurrencyPickerType { CurrentCurrency = c }).ToList()
                }
            };
            field.Lookup.Columns.AddRange(new[]{new ViewColumn("CurrentCurrencySymbol", "", typeof(string), 100, false, true, false, false),
                new ViewColumn("CurrencyTitle", "ارز".Translate(), typeof(string), 100, true, true, false, false)
            });
            field.Condition = cnd;
            return source.Add(field);
        }

        public static IFormFieldContainer AddCurrency(this IFormFieldContainer source, Func<object, string> condition, string name = null, string title = null)
        {
            return source.AddCurrency(new ConditionParam(condition), name, title);
        }

        public static IFormFieldContainer AddFYear(this IFormFieldContainer source, Func<object, string> condition)
        {
            return source.AddFYear(new ConditionParam(condition));
        }
        public static IFormFieldContainer AddFYear(this IFormFieldContainer source, string alias)
        {
            return source.AddFYear(new ConditionParam(alias));
        }
        /// <summary>
        /// A multi-select list of fiscal years from CFYear, preselected with the current year's ID.
        /// </summary>
        public static IFormFieldContainer AddFYear(this IFormFieldContainer source, ConditionParam condition)
        {
            return source.AddCheckList("FYear", "سال مالي".Translate(), condition, new LookupInfo { Columns = new ViewColumnCollection { new ViewColumn("Title", "سال مالي".Translate(), typeof(string), 100, true, true, false, false) }, ValueMember = "ID", DisplayMember = "Title", DataSource = CFYear.GetList() }
            , new[] { CKernelMgr.Instance().CurrentYear.ID });
        }

        public static IFormFieldContainer AddAccount(this IFormFieldContainer source, EAccountType type, string alias
            , ESelectionMode selectionMode, bool multiselect = false, string name = null, string title = null, Func<object> getList = null, object value = null, Action<IFormFieldControl> initControl = null, object xParam = null)
        {
            return source.AddAccount(type, new ConditionParam(alias), selectionMode, multiselect, name, title, getList, value, initControl, xParam);
        }

        public static IFormFieldContainer AddAccount(this IFormFieldContainer source, EAccountType type, Func<object, string> condition
           , ESelectionMode selectionMode, bool multiselect = false, string name = null, string title = null, Func<object> getList = null, object value = null, Action<IFormFieldControl> initControl = null, object xParam = null)
        {
            return source.AddAccount(type, new ConditionParam(condition), selectionMode, multiselect, name, title, getList, value, initControl);
        }
        /// <summary>
        /// Place, Center and Project fields are skipped when that dimension is turned off. The name
        /// defaults to the type's enum name and the title to the factory's BizTitle, and the tree
        /// lookup uses the factory for that account type.
        /// </summary>
        public static IFormFieldContainer AddAccount(this IFormFieldContainer source, EAccountType type, ConditionParam condition
            , ESelectionMode selectionMode, bool multiselect, string name = null, string title = null, Func<object> getList = null, object value = null, Action<IFormFieldControl> initControl = null, object xParam = null)
        {
            if ((type == EAccountType.Place && !CKernelMgr.Instance().UsePlace) || (type == EAccountType.Center && !CKernelMgr.Instance().UseCenter) || (type == EAccountType.Project && !CKernelMgr.Instance().UseProject))
            {
                return source;
            }

            var factory = CKernelMgr.GetAccountFactory(type);

            return source.AddTree(name ?? type.ToString(), title ?? factory.BizTitle, condition,
                new LookupInfo { Factory = factory, MultiSelect = multiselect, SelectionMode = selectionMode, GetList = getList }, value, initControl);
        }

        /// <summary>
        /// Sets up the account-review panel. Here the fields mostly feed reviewInfo.Master.ParamDic
        /// through the BuildDicParam handler, and requery passes that dictionary to
        /// Master.GetListAsync. DocDate and the two remain-type lists have null conditions, so they
        /// act only through the dictionary.
        /// </summary>
        public static IFormFieldContainer AddAccountReviewSideView(this IFormFieldContainer source, ReviewInfo reviewInfo, Action<Dictionary<string, object>> setOtherDicReviewParam, Func<IEnumerable<IBizObject>> getExtBizObjects, object xParam = null)
        {
            source.AddDocDate(v => null, true).AddDocNo("gd.DocNo", true).AddDocKind("gd.DocKind").AddCurrency("", "{0}.CurrentCurrency").AddDocStatus("gd.DocStatus", addIdle: false).AddDocType("gd", getExtBizObjects).AddClosingJournalType(v => CKernelMgr.Instance().GetJournalTypeConditionByFormFieldValues(v, source["DocDate"].Control?.Value, "gd", false)).AddGenNo("gd")
               .AddCheckList("RemainType", "نوع گردش و مانده".Translate(), v => null, new LookupInfo { ValueMember = "Value", DisplayMember = "Text", DataSource = new TextValue[] {
                       new TextValue("مانده دار".Translate(), (int)ERemainType.withRemain),
                       new TextValue("گردش دار".Translate(), (int)ERemainType.withTurn),
                       new TextValue("بدهکار".Translate(), (int)ERemainType.debitTurnOnly),
                       new TextValue("بستانکار".Translate(), (int)ERemainType.creditTurnOnly),
                       new TextValue("مانده قبل".Translate(), (int)ERemainType.oldRemain)
               }}, new object[] { (int)ERemainType.oldRemain }
               )
               .AddAccount(EAccountType.Account, "{0}.Account", ESelectionMode.MostNodeWithSiblings
                    , true, null, null, null, null, c =>
                    {
                        // The tree of the kind under review is hidden, since the review is already
                        // per that tree. Edit rights follow RPT_ACC_TURNS as in the ledger review.
                        c.Visible = !(reviewInfo.TreeFactory is CAccountFactory);
                        c.ReadOnly = !AccessMgr.Instance().IsPermitted("RPT_ACC_TURNS");
                    }
               )
               .AddAccount(EAccountType.SubSb, "{0}.SubSb", ESelectionMode.MostNodeWithSiblings
                , true, null, null, null, null, c =>
                {
                    c.Visible = !(reviewInfo.TreeFactory is CSubSbFactory);
                    c.ReadOnly = !AccessMgr.Instance().IsPermitted("RPT_ACC_TURNS");
                }, xParam
              )
               .AddAccount(EAccountType.Place, "{0}.Place", ESelectionMode.MostNodeWithSiblings
                    , true, null, null, null, null, c =>
                    {
                        c.Visible = !(reviewInfo.TreeFactory is CPlaceFactory);
                        c.ReadOnly = !AccessMgr.Instance().IsPermitted("RPT_ACC_TURNS");
                    }
               )
               .AddAccount(EAccountType.Center, "{0}.Center", ESelectionMode.MostNodeWithSiblings
                    , true, null, null, null, null, c =>
                    {
                        c.Visible = !(reviewInfo.TreeFactory is CCenterFactory);
                        c.ReadOnly = !AccessMgr.Instance().IsPermitted("RPT_ACC_TURNS");
                    }
               )
               .AddAccount(EAccountType.Project, "{0}.Project", ESelectionMode.MostNodeWithSiblings
                    , true, null, null, null, null, c =>
                    {
                        c.Visible = !(reviewInfo.TreeFactory is CProjectFactory);
                        c.ReadOnly = !AccessMgr.Instance().IsPermitted("RPT_ACC_TURNS");
                    }
               )
               .AddCheckList("DetailRemainType", "نوع گردش و مانده تفكيكي".Translate(), v => null, new LookupInfo { ValueMember = "Value", DisplayMember = "Text", DataSource = new TextValue[] {
                       new TextValue("مانده دار".Translate(), (int)ERemainType.withRemain),
                       new TextValue("گردش دار".Translate(), (int)ERemainType.withTurn),
                       new TextValue("بدهکار".Translate(), (int)ERemainType.debitTurnOnly),
                       new TextValue("بستانکار".Translate(), (int)ERemainType.creditTurnOnly)
               }}, new object[] { (int)ERemainType.oldRemain }
               )
               .OnRequeryAsync(async fc =>
               {
                   // BuildDicParam must run first so that ParamDic reflects the current field
                   // values before the list provider reads it.
                   reviewInfo.Master.BuildDicParam();
                   return await reviewInfo.Master.GetListAsync?.Invoke(reviewInfo.Master.ParamDic);
               });

            // Appends a handler with +=, so adding this side view twice to the same ReviewInfo
            // runs two handlers, each clearing and refilling the same dictionary.
            reviewInfo.Master.BuildDicParam += () =>
            {
                var lstCondition = source.GetCondition();
                var lstValues = source.GetValues("DocDate", "RemainType", "DetailRemainType");

                // fromDate is the first element of the date range and toDate the last, with "" for
                // a missing array, an empty one or a null element.
                var fromDate = lstValues["DocDate"] as object[] is object[] x && x.Any() ? ((IEnumerable<object>)(lstValues["DocDate"] as object[])).FirstOrDefault() ?? "" : "";
                var toDate = lstValues["DocDate"] as object[] is object[] y && y.Any() ? ((IEnumerable<object>)(lstValues["DocDate"] as object[])).LastOrDefault() ?? "" : "";

                // Each flag is true when its enum value is among the checked items; a missing
                // selection counts as false.
                var withRemain = (lstValues["RemainType"] as object[])?.Any(i => (int)i == (int)ERemainType.withRemain) ?? false;
                var withTurn = (lstValues["RemainType"] as object[])?.Any(i => (int)i == (int)ERemainType.withTurn) ?? false;
                var debitRemain = (lstValues["RemainType"] as object[])?.Any(i => (int)i == (int)ERemainType.debitTurnOnly) ?? false;
                var creditRemain = (lstValues["RemainType"] as object[])?.Any(i => (int)i == (int)ERemainType.creditTurnOnly) ?? false;
                var oldRemain = (lstValues["RemainType"] as object[])?.Any(i => (int)i == (int)ERemainType.oldRemain) ?? false;

                var detailWithRemain = (lstValues["DetailRemainType"] as object[])?.Any(i => (int)i == (int)ERemainType.withRemain) ?? false;
                var detailWithTurn = (lstValues["DetailRemainType"] as object[])?.Any(i => (int)i == (int)ERemainType.withTurn) ?? false;
                var detailDebitRemain = (lstValues["DetailRemainType"] as object[])?.Any(i => (int)i == (int)ERemainType.debitTurnOnly) ?? false;
                var detailCreditRemain = (lstValues["DetailRemainType"] as object[])?.Any(i => (int)i == (int)ERemainType.creditTurnOnly) ?? false;

                // Without an opening balance, the period range is merged into the condition on
                // ItemDate. With it, the range reaches the list provider only through fromDate and
                // toDate.
                if (!oldRemain)
                {
                    lstCondition = Condition.Merge(Condition.Make("{0}.ItemDate", fromDate?.ToString(), toDate?.ToString()), lstCondition);
                }
                var paramDic = reviewInfo.Master.ParamDic;
                // Cleared before refilling so that keys from an earlier run do not linger.
                // setOtherDicReviewParam runs last, so the caller can add or override entries.
                paramDic.Clear();
                paramDic["factory"] = reviewInfo.TreeFactory;
                paramDic["itemCnd"] = lstCondition;
                paramDic["fromDate"] = fromDate;
                paramDic["toDate"] = toDate;
                paramDic["withTurn"] = withTurn;
                paramDic["oldRemain"] = oldRemain;
                paramDic["debitRemain"] = debitRemain;
                paramDic["creditRemain"] = creditRemain;
                paramDic["withRemain"] = withRemain;
                paramDic["detailWithTurn"] = detailWithTurn;
                paramDic["detailDebitRemain"] = detailDebitRemain;
                paramDic["detailCreditRemain"] = detailCreditRemain;
                paramDic["detailWithRemain"] = detailWithRemain;
                setOtherDicReviewParam?.Invoke(paramDic);
            };
            return source;
        }
    }
}
