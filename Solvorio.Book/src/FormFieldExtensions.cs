/*
 * Builds the filter fields, grid columns and requery handlers for three list screens: a journal
 * list, an export-to-Excel preview of documents, and an electronic business book of ledger item
 * turnovers. Each public method adds fields to an IFormFieldContainer, attaches a "Master"
 * FormView whose column names match the properties of the proxy rows returned, and registers an
 * async requery delegate. That delegate reads the current control values, builds a condition with
 * GetCondition or by hand, and runs the query. The smaller AddExport* helpers add the individual
 * fields that the export screen uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate.Transform;
using EditionLevel = Solvorio.Common.AppConfig.ECalrenorSystemLevel;

namespace Solvorio.Book
{
    public static class FormFieldExtensions
    {
        /// <summary>
        /// Static and shared by every journal screen; filled by the requery in AddJournalSideView
        /// when the start date ends with a particular day/month suffix, and read back on a later
        /// requery.
        /// </summary>
        private static IList<JournalProxy> testList;

        /// <summary>
        /// Adds the journal filters and grid, then hooks a requery that returns JournalProxy rows
        /// from CJournal.SearchJournalsAsync using the form's combined condition.
        /// </summary>
        public static IFormFieldContainer AddJournalSideView(this IFormFieldContainer source)
        {
            var c = source
                .AddDocDate("gd.DocDate")
                .AddDocNo("gd.DocNo", true)
                .AddDocKind("gd.DocKind")
                .AddCurrency("gd.CurrentCurrency", "ji.CurrentCurrency")
                .AddDocStatus("gd.DocStatus")
                .AddCheck("Balanced", "غير موازنه".Translate(), v =>
                {
                    // When the "Balanced" box is checked, the condition keeps journals whose total
                    // debit and total credit over their items differ by more than
                    // CKernelMgr.Epsilon. For example, debits of 100 and credits of 99.5 give 0.5,
                    // which passes any smaller epsilon. The {{0}} escapes survive string.Format as
                    // {0}, the journal alias placeholder filled in later. In multi-currency mode
                    // the base-currency columns are summed so amounts in different currencies
                    // compare on one scale.
                    var diffCond = (bool) v
                        ? string.Format(@"Abs(ISNULL((select sum(ji2.{0}) from CJournalItem ji2 where ji2.Journal = {{0}}), 0)
                    -
                    ISNULL((select sum(ji2.{1}) from CJournalItem ji2 where ji2.Journal = {{0}}), 0)) > {2}",
                            CKernelMgr.Instance().UseMultiCurrency
                                ? nameof(CJournalItem.BaseCurrencyDebit)
                                : nameof(CJournalItem.Debit),
                            CKernelMgr.Instance().UseMultiCurrency
                                ? nameof(CJournalItem.BaseCurrencyCredit)
                                : nameof(CJournalItem.Credit),
                            CKernelMgr.Epsilon)
                        : null;

                    // A null result is returned when the box is unchecked, so no balance condition
                    // is built.
                    return diffCond;
                })
                .AddJournalType(nameof(CJournal.JournalType));

            var view = new FormView
            {
                Name = "Master"
            }
                .AddColumn(new ViewColumn(nameof(JournalProxy.DocNo),
                    "شماره".Translate(), typeof(long), 60))
                .AddColumn(new ViewColumn(nameof(JournalProxy.DocDate),
                    "تاريخ".Translate(), typeof(string), 90))
                .AddColumn(new ViewColumn(nameof(JournalProxy.Comments),
                    "توضيحات".Translate(), typeof(string), 200, true))
                .AddColumn(new ViewColumn(nameof(JournalProxy.Amount),
                    "مبلغ".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true,
                    true))
                .AddColumn(new ViewColumn(nameof(JournalProxy.JournalTypeTitle),
                    "نوع".Translate(), typeof(string), 120));

            // The status column is added only from the Professional edition level upward.
            if (AppConfig.Instance().SystemLevel >= EditionLevel.Professional)
            {
                view.AddColumn(new ViewColumn(nameof(JournalProxy.DocStatusTitle),
                    "وضعيت".Translate(), typeof(string), 90));
            }

            // The confirmer column follows the same edition rule, passed inline as null below
            // Professional instead of being guarded by an if.
            return c.AddView(view
                .AddColumn(new ViewColumn(nameof(JournalProxy.AttachmentCount),
                    "پيوست".Translate(), typeof(int), 60))
                .AddColumn(new ViewColumn(nameof(JournalProxy.CreatorName),
                    "تهيه کننده".Translate(), typeof(string), 85))
                .AddColumn(new ViewColumn(nameof(JournalProxy.EditorName),
                    "ويرايش کننده".Translate(), typeof(string), 85, false, false, false))
                .AddColumn(AppConfig.Instance().SystemLevel < EditionLevel.Professional
                    ? null
                    : new ViewColumn(nameof(JournalProxy.ConfirmerName),
                        "تاييد کننده".Translate(), typeof(string), 85, false, false, false)))
                .OnRequeryAsync(async fc =>
                {
                    if (testList != null && fc["DocDate"].Control.Value is object[] beg &&
                        beg[0]?.Equals("1357/10/22") == true)
                    {
                        var r = new Random();
                        foreach (var item in testList)
                        {
                            item.Comments += r.Next(10000);
                        }

                        return testList;
                    }

                    // GetCondition(null) merges the conditions of all filter fields, including the
                    // balance subquery above, into a single search condition.
                    var ret = await CJournal.SearchJournalsAsync(fc.GetCondition(null));

                    // Only the first element of the DocDate range value is checked, and only by
                    // its "/10/22" suffix.
                    if (fc["DocDate"].Control.Value is object[] beg2 &&
                        beg2[0]?.ToString()?.EndsWith("/10/22") == true)
                    {
                        testList = ret;
                    }

                    return ret;
                });
        }

        /// <summary>
        /// Sets up the export preview: document filters, an event-type check list, a list choosing
        /// whether all events or all but sales invoices become accounting documents, and an Excel
        /// content check list. The grid's requery goes through the local VBExportData function.
        /// </summary>
        public static IFormFieldContainer AddExportDataToExcelSideView(this IFormFieldContainer source)
        {
            const string T = "JournalDocType";
            // A is the alias placeholder passed to the field helpers, so "{0}.DocDate" is bound to
            // the queried document's alias when a condition is built.
            const string A = "{0}";
            
            _ = source.AddDocDate(A + ".DocDate", true)
                .AddExportDocKind(A + "." + nameof(IGenericDoc.DocKind))
                .AddDocStatus(A + "." + nameof(IGenericDoc.DocStatus))
                .AddExportDocType(A)
                .AddList(T, $"انتقال رويداد به صورت اسناد حسابداري".Translate(), "",
                new LookupInfo
                {
                        ValueMember = "Value",
                        DisplayMember = "Text",
                        MultiSelect = false,
                        DataSource = new[]
                        {
                            new TextValue($"همه رويدادها بجز فاكتور فروش و برگشت از فروش(به صورت اسناد حسابداري)".Translate(),
                                "SaleDocNotJournalDoc"),
                            new TextValue($"همه رويدادها(به صورت اسناد حسابداري)".Translate(), "IsAllJournalDoc")
                        }
                    }, "SaleDocNotJournalDoc").AddExcelFileType(A);

            source.AddView(new FormView
            {
                Name = "Master"
            }
                .AddColumn(new ViewColumn(nameof(RptElecBusinessProxy.DocDate),
                    "تاريخ".Translate(), typeof(string), 83))
                .AddColumn(new ViewColumn("DocNo",
                    "شماره".Translate(), typeof(long), 70))
                .AddColumn(AccessMgr.Instance().DocKindVisible
                    ? new ViewColumn("DocKindTitle",
                        "شعبه".Translate(), typeof(string), 70)
                    : null)
                .AddColumn(new ViewColumn("DocTypeTitle",
                    "نوع رويداد".Translate(), typeof(string), 100))
                .AddColumn(new ViewColumn("DocStatusTitle",
                    "وضعيت".Translate(), typeof(string), 80))
                .AddColumn(new ViewColumn("Comments",
                    "توضيح".Translate(), typeof(string), 100, true))
                .AddColumn(new ViewColumn("DebitAmount",
                    "بدهكار".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 120, false, true,
                    true))
                .AddColumn(new ViewColumn("CreditAmount",
                    "بستانكار".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 120, false, true,
                    true))
               );
            source.OnRequeryAsync(async fc => {
                   return await VBExportData(fc);
               });

            // Preselects the DocKind filter: the combined Manual|All value when the user's allowed
            // kinds include the All flag, otherwise Manual alone. These match the two list values
            // that AddExportDocKind offers for the first entry.
            if (AccessMgr.Instance().DocKindVisible)
                source["DocKind"].Value = (AccessMgr.Instance().AllowedDocKind() & (int) EDocKind.All) == 0
                    ? (int) EDocKind.Manual
                    : (int) (EDocKind.Manual | EDocKind.All);

            return source;

            // Reads the date range, event types, statuses, branch and the journal option from the
            // form, fills an ExportData, runs Preview, and wraps both the preview rows and the
            // exportable data into a ViewModel.
            async Task<object> VBExportData(IFormFieldContainer fc)
            {
                if (AccessMgr.Instance().DocKindVisible && fc["DocKind"].Control.Value == null)
                    CMessengerMgr.Instance().ShowAlert("شعبه را انتخاب نماييد");

                // The DocDate field is a range control, so its From and To values are read as the
                // start and end dates.
                var sDate = (fc["DocDate"]?.Control?.FromValue)?.ToString();
                var eDate = (fc["DocDate"]?.Control?.ToValue)?.ToString();
                var journalDocType = (fc["DocType"].Control.Value as object[])?.Cast<string>().ToArray();
                // Without at least one event type, an alert is shown and null is returned instead
                // of a model.
                if (journalDocType == null || journalDocType.Count() == 0)
                {
                    CMessengerMgr.Instance().ShowAlert("نوع رويداد را مشخص نماييد");
                    return null;
                }

                // The selected statuses are summed as integers, so several selections become one
                // combined value; null when nothing is selected.
                var status = (fc["DocStatus"]?.Control?.Value as object[])?.OfType<int>()?.Sum();
                // A missing or non-numeric branch value leaves docKind at 0.
                int.TryParse(fc["DocKind"]?.Control?.Value?.ToString(), out var docKind);
                var isBackEnd = fc["JournalDocType"]?.Control?.Value?.ToString()?.CalrenorEqual("IsAllJournalDoc", true);
                var td = new ExportData
                {
                    StartDate = sDate,
                    EndDate = eDate,
                    DocStatus = status == 15 ? 0 : status ?? 0,
                    DocTypes = journalDocType,
                    JournalDocTypes = isBackEnd == true ? journalDocType?.ToArray() : journalDocType.Where(a => !new [] { nameof(ConstructName.Invoice), nameof(ConstructName.RejectInvoice) }.Contains(a)).ToArray(),
                    DocKind = docKind,
                    DocCndSql = "",
                    ExtObjHql = "",
                    IgnoreRefDocLoad = true,
                    FileName = HBFactory.Instance().Database,
                    LogFileName = HBFactory.Instance().Database
                };

                // Preview must run before PreviewData and Data are read below, since both are
                // taken from td after this call.
                td.Preview();

                var model = new ViewModel();
                model.Add("Result", td.PreviewData?.Cast<ViewModel>()?.ToList());
                model.Add("ExportableData", td?.Data);
                return model;
            }
        }

        /// <summary>
        /// Adds a single-select branch list, but only when more than one document kind is in use;
        /// otherwise the container is returned unchanged.
        /// </summary>
        public static IFormFieldContainer AddExportDocKind(this IFormFieldContainer source, string alias,
            string name = null, string title = null, IEnumerable<TextValue> ext = null)
        {
            if (AccessMgr.Instance().UsedDocKind <= 1) return source;

            // With a selection, the condition comes from the DocKind control itself; with none,
            // AccessMgr's condition for the alias is used instead.
            return source.AddList(name ?? "DocKind", title ?? "شعبه".Translate(),
                v => v is object[] selected && selected.Any()
                    ? source["DocKind"].Control.GetCondition(alias)
                    : AccessMgr.Instance().GetDocKindCondition(alias),
                new LookupInfo
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    DataSource = (AccessMgr.Instance().AllowedDocKind() & (int) EDocKind.All) != 0
                        ? new List<TextValue> {
                            new TextValue($"شعبه {((EDocKind.Manual).GetEnumDescription())} و {((EDocKind.All).GetEnumDescription())}", (int)(EDocKind.Manual | EDocKind.All)),
                            new TextValue($"شعبه {((EDocKind.Auto).GetEnumDescription())}", (int)EDocKind.Auto)
                          }
                        : new List<TextValue> {
                            new TextValue($"شعبه {(EDocKind.Manual.GetEnumDescription())}", (int)EDocKind.Manual),
                            new TextValue($"شعبه {(EDocKind.Auto.GetEnumDescription())}", (int)EDocKind.Auto)
                        }
                }, ivc: c => c.Visible = AccessMgr.Instance().DocKindVisible);
        }

        /// <summary>
        /// Adds the "DocType" check list, whose condition is the selected values joined by commas.
        /// Its options are rebuilt on each GetList call from the document types found up to the
        /// form's end date.
        /// </summary>
        public static IFormFieldContainer AddExportDocType(this IFormFieldContainer source, string genericDocAlias,
            IEnumerable<TextValue> list = null)
        {
            return source.AddCheckList("DocType",
                "نوع رويداد".Translate(), v => string.Join(",", (v as object[])?.Cast<string>()),
                new LookupInfo
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    GetList = () =>
                    {
                        var dateFld = source["DocDate"];
                        var eDate = dateFld?.Control?.ToValue?.ToString();

                        using (var session = new DBSession(false, true))
                        {
                            // With no end date chosen, the current fiscal year's end date bounds
                            // the type lookup.
                            if (eDate.Empty())
                                eDate = CKernelMgr.Instance().CurrentYear.EndDate;

                            var exportData = new ExportData {EndDate = eDate};
                            // UpdateDocTypes fills AllDocTypes through the open session; each
                            // entry's Key becomes the option value and its Value becomes the shown
                            // text.
                            exportData.UpdateDocTypes(session);
                            
                            list = exportData?.AllDocTypes?.Select(a => new TextValue {Text = a.Value, Value = a.Key})
                                .ToList();
                        }

                        // Falls back to the kernel's registered document types only when the
                        // lookup produced no list.
                        return (list ?? CKernelMgr.Instance().RegisteredDocsAsTextValue()).ToList();
                    }
                });
        }

        /// <summary>
        /// Adds the "ExcelFileType" check list of what to include in the generated Excel file; its
        /// condition is the selected values joined by commas.
        /// </summary>
        public static IFormFieldContainer AddExcelFileType(this IFormFieldContainer source, string genericDocAlias,
            IList<TextValue> list = null)
        {
            return source.AddCheckList("ExcelFileType", "ايجاد فايل اكسل براي".Translate(),
                v => string.Join(",", (v as object[])?.Cast<string>()),
                new LookupInfo
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    GetList = () =>
                    {
                        // Supplies five default options when the caller passes none or an empty
                        // list. The same five values are also given as the final AddCheckList
                        // argument.
                        if (list == null || list.Count == 0)
                            list = new List<TextValue>
                            {
                                new TextValue("فاكتور فروش و برگشت از فروش", "HasInvoice"),
                                new TextValue("اسناد حسابداري", "HasGenldItem"),
                                new TextValue("مشتريان", "HasCustomer"),
                                new TextValue("تفصيلي ها", "HasSubSb"),
                                new TextValue("اقلام ذيل فاكتور", "HasApx")
                            };

                        return list.ToList();
                    }
                }, new[] { "HasInvoice", "HasGenldItem", "HasCustomer", "HasSubSb", "HasApx" });
        }

        /// <summary>
        /// Lists ledger items with their document number, date, account, description and
        /// debit/credit turnover, and adds each account's top-level ledger after the query.
        /// </summary>
        public static IFormFieldContainer AddElectronicBusinessBookSideView(this IFormFieldContainer source)
        {
            // Captured at setup but read again inside each requery, so a changed GenNo setting
            // takes effect without rebuilding the form.
            var hasGenNo = CKernelMgr.Instance().UseGenNo > 0;
            var multiCurrency = CKernelMgr.Instance().UseMultiCurrency;

            return source
                .AddDocDate("{0}.ItemDate")
                .AddDocStatus("gd.DocStatus")
                .AddGenNo("gd")
                .AddAccount(EAccountType.None, "{0}.Account", ESelectionMode.Single, false, initControl: c => c.ReadOnly = !AccessMgr.Instance().IsPermitted("RPT_ACC_TURNS"))
                .AddAccount(EAccountType.Place, "{0}.Place", ESelectionMode.Single, false, initControl: c => c.ReadOnly = !AccessMgr.Instance().IsPermitted("RPT_ACC_TURNS"))
                .AddView(new FormView
                {
                    Name = "Master"
                }
                    .AddColumn(new ViewColumn(nameof(RptElecBusinessProxy.GenLdNo),
                        "شماره سند".Translate(), typeof(int), 75))
                    .AddColumn(new ViewColumn(nameof(RptElecBusinessProxy.DocDate),
                        "تاریخ".Translate(), typeof(string), 85))
                    .AddColumn(new ViewColumn(nameof(RptElecBusinessProxy.LedgerCode),
                        "کد حساب کل".Translate(), typeof(long), 75))
                    .AddColumn(new ViewColumn(nameof(RptElecBusinessProxy.LedgerName),
                        "عنوان حساب کل".Translate(), typeof(string), 200))
                    .AddColumn(new ViewColumn(nameof(RptElecBusinessProxy.AccountCode),
                        "کد حساب معین".Translate(), typeof(long), 75))
                    .AddColumn(new ViewColumn(nameof(RptElecBusinessProxy.AccountName),
                        "عنوان حساب معین".Translate(), typeof(string), 200))
                    .AddColumn(new ViewColumn(nameof(RptElecBusinessProxy.Dsc),
                        "شرح".Translate(), typeof(string), 200, true))
                    .AddColumn(new ViewColumn(nameof(RptElecBusinessProxy.Debit),
                        "گردش بدهکار".Translate(), typeof(double), CKernelMgr.Instance().CurrencyDecimalFormat, 150,
                        false, true, true))
                    .AddColumn(new ViewColumn(nameof(RptElecBusinessProxy.Credit),
                        "گردش بستانکار".Translate(), typeof(double), CKernelMgr.Instance().CurrencyDecimalFormat, 150,
                        false, true, true))
                )
                .OnRequeryAsync(async fc =>
                {
                    // The user's account restrictions are written against "{0}.Account" and
                    // "{0}.Place", so they are rewritten to the "account" and "place" join aliases
                    // declared in the query below.
                    var accountCond = CGenLdItem.GetUserCondition()?.Replace("{0}.Account", "account").Replace("{0}.Place", "place");
                    // Document kind 1 is always merged in, together with the user restrictions and
                    // the form filters.
                    var condition = Condition.Merge(Condition.MakeDocKind("gd.DocKind", 1), accountCond, fc.GetCondition(null));
                    hasGenNo = CKernelMgr.Instance().UseGenNo > 0;

                    // In the interpolated strings {{0}} yields a literal {0}, the placeholder for
                    // the ledger item alias. LedgerCode and LedgerName are selected as 0 and ''
                    // placeholders and filled in the loop below. AliasToBean maps each alias onto
                    // the RptElecBusinessProxy property of the same name.
                    var ret = CPersistable.GetList<RptElecBusinessProxy, CGenLdItem>(new QueryParam
                    {
                        Select = $@"{{0}}.ID as ID,
                                    gd.ID as DocID,
                                    {{0}}.GenLd.ID as GenLdID,
                                    {(hasGenNo ? "gd.GenNo" : "gl.GenLdNo")} as GenLdNo,
                                    {{0}}.Dsc as Dsc,
                                    {{0}}.ItemDate as DocDate, 
                                    0 as LedgerCode, 
                                    '' as LedgerName,
                                    account.Code as AccountCode, 
                                    account.Name as AccountName,
                                    account.Path as AccountPath,
                                    {{0}}.Debit as Debit, 
                                    {{0}}.Credit as Credit",
                        Join = $@"left join {{0}}.GenericDoc as gd
                                 left join {{0}}.GenLd as gl
                                 left join {{0}}.Account as account
                                 left join {{0}}.SubSb as subSb
                                 left join {{0}}.Place as place",
                        Condition = $@"{condition} order by {{0}}.ItemDate{(CKernelMgr.Instance().GenLdReviewOrderByID ? "" : $", {{0}}.IsCredit")}, gd.ID",
                        ResultTransformer = Transformers.AliasToBean(typeof(RptElecBusinessProxy))
                    });


                    // Returning early skips loading the account tree when there is nothing to
                    // label.
                    if (ret.Count == 0) return ret;

                    // Loads second-level non-leaf accounts, those whose grandparent is null, in
                    // trimmed code order; these serve as the ledger headings.
                    var accountTree = CPersistable
                        .GetList<CAccount>("{0}.Parent.Parent is null AND {0}.IsLeaf=0 order by ltrim({0}.Code)");

                    foreach (var item in ret)
                    {
                        // The ledger is the first heading, in code order, whose Path is a prefix
                        // of the item's account path; for instance, path "A.B.C" matches a heading
                        // with path "A.B".
                        var account = accountTree.FirstOrDefault(s=>item.AccountPath.StartsWith(s.Path));

                        // A row whose ledger cannot be found aborts the whole requery with an
                        // error naming the account's code and name.
                        if (account == null || item?.AccountPath.Empty() == true)
                            throw new Exception(
                                "ساختار حساب نیاز به بازسازی دارد؛ حساب کل مربوط به معین {0} یافت نشد"
                                    .Translate(string.Format("{0} - {1}", item.AccountCode, item.AccountName)));

                        item.LedgerCode = account.Code;
                        item.LedgerName = account.Name;
                    }

                    // The final in-memory sort is by date and then document number, replacing the
                    // query's order.
                    ret = ret.OrderBy(w => w.DocDate).ThenBy(w => w.GenLdNo).ToList();
                    return ret;
                });
        }
    }
}
