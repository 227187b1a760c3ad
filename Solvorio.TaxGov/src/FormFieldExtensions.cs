/*
 * Builds the filter panels, grid columns and loading callbacks for three tax-system side views,
 * plus a send-status check list they can share. Each builder adds filter fields to the container,
 * then a Master view whose column keys name the fields of the loaded rows, then an OnRequeryAsync
 * callback that merges the form's filters into a query condition and loads the rows. Filter
 * conditions use aliases such as {0}, g, rg, p and pc, which only resolve against the joins
 * declared in the matching requery. The AddSendStatus overloads all forward to the ConditionParam
 * version.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using Solvorio.Market;
using Solvorio.Person;
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Resource;

namespace Solvorio.TaxGov
{
    public static class FormFieldExtensions
    {
        /// <summary>
        /// Lists sale invoices and sale returns that still need a tax-system document; the
        /// SaleDocType check list chooses which of the two kinds are loaded.
        /// </summary>
        public static IFormFieldContainer AddSaleInvoicesToTaxGovSideView(this IFormFieldContainer source)
        {
            IFormFieldContainer container = source
                    .AddDocDate($"{{0}}.GenericDoc.DocDate", true)
                    .AddDocNo($"{{0}}.GenericDoc.DocNo", true)
                    .AddDocStatus($"{{0}}.GenericDoc.DocStatus")

                    .AddCheckList("SaleDocType", "نوع".Translate(), _ => null, new LookupInfo
                    {
                        ValueMember = nameof(TextValue.Value),
                        DisplayMember = nameof(TextValue.Text),
                        DataSource = new List<TextValue>
                        {
                            new TextValue("فروش".Translate(), (object) "Invoice"),
                            new TextValue("برگشت از فروش".Translate(), (object) "RejectInvoice")
                        }
                    })

                    .AddView(new FormView { Name = "Master" }
                            .AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), 60))
                            .AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), 90))
                            .AddColumn(new ViewColumn("DocTypeTitle", "موضوع".Translate(), typeof(string), 90))
                            .AddColumn(new ViewColumn("TaxInpTitle", "الگو".Translate(), typeof(string), 70))
                            .AddColumn(new ViewColumn("CustomerName", "مشتري".Translate(), typeof(string), 120, true, true))
                            .AddColumn(new ViewColumn("CustomerSSN", "شناسه ملي".Translate(), typeof(string), 90))
                            .AddColumn(new ViewColumn("CustomerEcoCode", "كد اقتصادي".Translate(), typeof(string), 90))
                            .AddColumn(new ViewColumn("CustomerPostalCode", "كد پستي".Translate(), typeof(string), 90))
                            .AddColumn(new ViewColumn("Amount", "اقلام".Translate(), typeof(double),
                                CKernelMgr.Instance().DecimalFormat, 90, isNumeric: true))

                            .AddColumn(new ViewColumn("TaxAndTollAmount", "ماليات".Translate(), typeof(double),
                                CKernelMgr.Instance().DecimalFormat, 90, isNumeric: true))

                            .AddColumn(new ViewColumn("AmountWithTax", "جمع".Translate(), typeof(double),
                                CKernelMgr.Instance().DecimalFormat, 90, isNumeric: true))

                            .AddColumn(new ViewColumn("RemainWithoutApx", "مانده اصل".Translate(), typeof(double),
                                CKernelMgr.Instance().DecimalFormat, 90, false, false, true))

                            .AddColumn(new ViewColumn("ApxAmount", "ذيل فاكتور".Translate(), typeof(double),
                                CKernelMgr.Instance().DecimalFormat, 90, false, false, true))

                            .AddColumn(new ViewColumn("Remain", "مانده".Translate(), typeof(double),
                                CKernelMgr.Instance().DecimalFormat, 90, isNumeric: true))
                    );

            return container.OnRequeryAsync(async (fc) =>
            {
                // The as-cast gives null when the field holds anything other than an object array,
                // and the next lines treat null as no selection.
                object[] docType = fc.GetValues("SaleDocType")["SaleDocType"] as object[];
                // An empty or missing selection loads both kinds; otherwise a kind loads only if
                // its value is checked. Example: checking only RejectInvoice gives isInvoice false
                // and isRejectinvoice true, so invoices becomes an empty list and only returns are
                // queried.
                bool isInvoice = docType == null || docType.Length == 0 || docType.Any(x => x.Equals("Invoice"));
                bool isRejectinvoice = docType == null || docType.Length == 0 || docType.Any(x => x.Equals("RejectInvoice"));

                // Active sale documents whose DocKind is not 2 (a null DocKind counts as 1, so it
                // passes). Documents that already have a CTaxGovDoc linked through
                // GenericDoc.RefDoc are excluded unless that record's SendStatus is Failed, so a
                // failed submission lets the document be prepared again. The user's filters are
                // merged in last.
                string conditionSale = Condition.Merge(Condition.GetActiveCondition("{0}"),
                    "isnull({0}.GenericDoc.DocKind,1) <> 2",
                    Condition.NotExists<CTaxGovDoc>("{0}.GenericDoc.RefDoc",
                        Condition.MakeNotInNumeric("{0}.SendStatus", (int)ETaxGovDocSendStatus.Failed),
                        "{0}"),
                    fc.GetCondition());
                var invoices = isInvoice ?
                    CMarketMgr.SaleDocFactory.GetInvoiceModelsToPrepareTaxGovDoc(conditionSale) : new List<CViewModel>();

                // Returns keep every sale rule. They are also dropped when a CRefDoc pointing at
                // them belongs to a document that already has a non-Failed CTaxGovDoc.
                string conditionReject = Condition.Merge(conditionSale, Condition.NotExists<CRefDoc>("{0}.RefDoc",
                    Condition.Exists<CTaxGovDoc>("{0}",
                        Condition.MakeNotInNumeric("{0}.SendStatus", (int)ETaxGovDocSendStatus.Failed),
                        "{0}.Doc"), "{0}"), true);

                var rejectInvoices = isRejectinvoice ?
                    CMarketMgr.SaleDocFactory.GetRejectInvoiceModelsToPrepareTaxGovDoc(conditionReject) : new List<CViewModel>();

                // Union drops items the default equality comparer treats as equal, and the
                // combined list is sorted by date, then type, then number. With no returns, the
                // invoice list is returned in the order the factory produced it.
                return rejectInvoices.Any() ? invoices.Union(rejectInvoices)
                .OrderBy(x => x["DocDate"])
                .ThenBy(x => x["DocType"])
                .ThenBy(x => x["DocNo"])
                .ToList() : invoices;

            });
        }

        /// <summary>
        /// Lists existing tax-system documents, with filters on workspace date and number, invoice
        /// date and number, unique tax id, send status and, for admins, the seller.
        /// </summary>
        public static IFormFieldContainer AddTaxGovDocsSideView(this IFormFieldContainer source)
        {
            // The g and rg prefixes are the aliases that the requery's join gives to the
            // GenericDoc and its RefDoc, so these fields and that join must change together. The
            // send-status filter starts with the statuses the predicate accepts, which is all but
            // Success.
            source
                .AddDocDate("g.DocDate", true, "DocDate", "تاریخ کارپوشه".Translate())
                .AddDocNo("g.DocNo", true, "DocNo", "شماره کارپوشه".Translate())
                .AddDocDate("rg.DocDate", true, "RefDocDate", "تاریخ صورتحاسب".Translate(), new DateRange("", ""))
                .AddRefDocNo("rg.DocNo", true, "RefDocNo", "شماره صورتحساب".Translate())
                .AddText("Taxid", "شناسه يكتا".Translate(), v => Condition.MakeLike("{0}.Taxid", v?.ToString()))
                .AddSendStatus($"{{0}}.SendStatus", CalrenorOther.EnumSelectItems((ETaxGovDocSendStatus x) => x != ETaxGovDocSendStatus.Success).ToArray());
            // Seller filtering is offered only when UseMarketAsVasetUserIsAdmin is set.
            if (AccessMgr.UseMarketAsVasetUserIsAdmin)
                source.AddSaleAgent(v =>
                   {
                       // Only int entries of the selected array are kept; a value that is not an
                       // object array yields null ids.
                       var ids = (v as object[])?.OfType<int>().ToList();
                       // Keeps documents whose Tins equals the EconomicalCode of one of the
                       // selected persons.
                       return Condition.Exists<IPerson>("{0}.EconomicalCode", Condition.MakeInNumeric("{0}", ids), "{0}.Tins");
                   });

            // The Tins column is supplied only when UseMarketAsVasetUserIsAdmin is set; otherwise
            // null is passed to AddColumn in its place.
            source.AddView(new FormView { Name = "Master" }
                .AddColumn(new ViewColumn("RefDocNo", "شماره".Translate(), typeof(long), 60))
                .AddColumn(new ViewColumn("RefDocDate", "تاريخ".Translate(), typeof(string), 90))
                .AddColumn(new ViewColumn("DocNo", "شماره کارپوشه".Translate(), typeof(long), 60))
                .AddColumn(new ViewColumn("DocDate", "تاريخ كارپوشه".Translate(), typeof(string), 90))
                .AddColumn(new ViewColumn("InsTitle", "موضوع".Translate(), typeof(string), 80))
                .AddColumn(new ViewColumn("Taxid", "شناسه يكتا".Translate(), typeof(string), 120))
                .AddColumn(new ViewColumn("Irtaxid", "مرجع".Translate(), typeof(string), 120, false, false))
                .AddColumn(new ViewColumn("Tvam", "مالیات".Translate(), typeof(double),
                    CKernelMgr.Instance().DecimalFormat, 110, false, false, true))
                .AddColumn(new ViewColumn("Tbill", "مبلغ".Translate(), typeof(double),
                    CKernelMgr.Instance().DecimalFormat, 110, false, false, true))
                .AddColumn(AccessMgr.UseMarketAsVasetUserIsAdmin ? new ViewColumn("Tins", "كد اقتصادي فرشنده".Translate(), typeof(string), 90, true, false) : null)
                .AddColumn(new ViewColumn("IntyTitle", "نوع".Translate(), typeof(string), 80))
                .AddColumn(new ViewColumn("RcvTypeTitle", "پرداختي".Translate(), typeof(string), 80))
                .AddColumn(new ViewColumn("SendStatusTitle", "وضعيت".Translate(), typeof(string), 80))
                .AddColumn(new ViewColumn("InqData", "پاسخ سامانه".Translate(), typeof(string), 90, true, true))
                .AddColumn(new ViewColumn("SndUID", "UID".Translate(), typeof(string), 90, false, false))
                .AddColumn(new ViewColumn("SndRID", "RID".Translate(), typeof(string), 90, false, false))
                );

            source
                .OnRequeryAsync(async fc =>
                {
                    string condition =
                    Condition.Merge(CTaxGovDoc.UserCondition(), fc.GetCondition(), true);

                        // The ORDER BY is appended to the condition text, so the merged condition
                        // must be a plain predicate with no ordering of its own. Rows come newest
                        // first, with DocNo descending breaking ties within a date.
                        var resultList = await CPersistable.GetListAsync<CTaxGovDoc>(new QueryParam()
                        {
                            Join = "join {0}.GenericDoc g left join g.RefDoc rg",
                            Condition = $"{condition} order by g.DocDate desc, g.DocNo desc "
                        });
                    return resultList;
                });

            return source;
        }
        /// <summary>
        /// Lists tax memories with their linked person and certificate, filtered by certificate id
        /// and, for admins, by seller.
        /// </summary>
        public static IFormFieldContainer AddTaxMemoriesSideView(this IFormFieldContainer source)
        {
            IFormFieldContainer container = source;

            if (AccessMgr.UseMarketAsVasetUserIsAdmin)
            {
                // The alias p, like the pc alias in the CertId filter below, refers to a join
                // declared in the requery, so renaming either side breaks the filter.
                container.AddSaleAgent("p");
            }

            container = container.AddText("CertId", "شناسه گواهی شامل".Translate(), v => Condition.MakeLike("pc.CertId", v?.ToString()))
                    .AddView(new FormView { Name = "Master" }
                                .AddColumn(new ViewColumn("TaxMemoryId", "شناسه حافظه مالیاتی".Translate(), typeof(string), 90))
                                .AddColumn(new ViewColumn("Name", "نام پرونده".Translate(), typeof(string), 200))
                                .AddColumn(new ViewColumn("EconomicalCode", "کداقتصادی".Translate(), typeof(string), 150))
                                .AddColumn(new ViewColumn("PersonType", "نوع پرونده".Translate(), typeof(string), 70))
                                .AddColumn(new ViewColumn("PostalCode", "کدپستی".Translate(), typeof(string), 100))
                                .AddColumn(new ViewColumn("CertId", "شناسه گواهی".Translate(), typeof(string), 200, true))
                                .AddColumn(new ViewColumn("IsTaxMemoryActive", "وضعیت".Translate(), typeof(bool), 60))
                                .AddColumn(new ViewColumn("SendToSandbox", "سندباکس".Translate(), typeof(bool), 60))
                                .AddColumn(new ViewColumn("SeedInvoiceNum", "شماره فاکتور از".Translate(), typeof(int), 80))
                                .AddColumn(new ViewColumn("ValidationResult", "نتیجه اعتبارسنجی".Translate(), typeof(string), 250))
                        );

            return container.OnRequeryAsync(async (fc) =>
            {
                string condition = fc.GetCondition();
                // The user condition is built against the p alias, which the left join below binds
                // to the CSR's person.
                string csrCondition = CPersonCSR.GetUserCondition("p", null);
                // Both joins are left joins, so a tax memory without a CSR or person can still be
                // selected with empty person and certificate columns. IsTaxMemoryActive is 1 only
                // when IsIdle is exactly 0, so a null IsIdle reads as inactive. PersonType 0 and 1
                // get their own labels, and any other value, null included, gets the third. Rows
                // come highest ID first.
                var tbId = await CPersistable.GetListAsync<Solvorio.Common.ViewModel, CTaxMemory>(
                new QueryParam()
                {
                    Select = @"{0}.ID as ID, 
                                    {0}.TaxMemoryId as TaxMemoryId, 
                                    {0}.IsIdle as IsIdle, 
                                    CASE 
                                        WHEN {0}.IsIdle = 0 THEN 1
                                        ELSE 0
                                    END AS IsTaxMemoryActive,
                                    {0}.SendToSandbox AS SendToSandbox, 
                                    {0}.ValidationResult AS ValidationResult, 
                                    {0}.SeedInvoiceNum AS SeedInvoiceNum, 
                                    p.Name AS Name, 
                                    p.EconomicalCode AS EconomicalCode,
                                    p.PostalCode AS PostalCode,
                                    CASE p.PersonType
                                        WHEN 0 THEN 'حقیقی'
                                        WHEN 1 THEN 'حقوقی'
                                        ELSE 'همه'
                                    END AS PersonType,
                                    pc.CertId AS CertId",
                    Join = "left join {0}.PersonCSR pc left join pc.Person p",
                    Condition = Condition.Merge(condition, csrCondition, true) + " ORDER BY {0}.ID DESC"
                });

                return tbId;
            });
        }
        /// <summary>
        /// The alias and function overloads wrap their argument in a ConditionParam and forward to
        /// the version below.
        /// </summary>
        public static IFormFieldContainer AddSendStatus(this IFormFieldContainer source,
            string alias, ETaxGovDocSendStatus[] initValue = null)
        {
            return source.AddSendStatus(new ConditionParam(alias), initValue);
        }
        public static IFormFieldContainer AddSendStatus(this IFormFieldContainer source,
            Func<object, string> condition, ETaxGovDocSendStatus[] initValue = null)
        {
            return source.AddSendStatus(new ConditionParam(condition), initValue);
        }
        /// <summary>
        /// When no condition function is given, one is built that passes the selected statuses to
        /// MakeBitMask on the alias. Because each status is its own bit, checking Pending and
        /// Failed corresponds to 0x4 | 0x8 = 0xC. The assignment changes the caller's
        /// ConditionParam instance in place.
        /// </summary>
        public static IFormFieldContainer AddSendStatus(this IFormFieldContainer source,
            ConditionParam condition, ETaxGovDocSendStatus[] initValue = null)
        {
            if (condition.Condition == null)
                condition.Condition = v => Condition.MakeBitMask(condition.Alias, (v as object[])?.Cast<ETaxGovDocSendStatus>().ToArray());
            var sts = CalrenorOther.EnumToTextValue<ETaxGovDocSendStatus>();
            // The check list offers whatever EnumToTextValue returns for the enum; initValue, when
            // given, is passed as the preselected values, and null passes null.
            return source.AddCheckList("SendStatus", "وضعيت".Translate(), condition,
                    new LookupInfo { ValueMember = nameof(TextValue.Value), DisplayMember = nameof(TextValue.Text), DataSource = sts },
                    initValue?.Cast<object>()
                    );
        }
    }
}
