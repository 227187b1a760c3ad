/*
 * Builds filter side views for tax-reporting screens: each method chains field, grid and requery
 * calls onto a form field container. When the user requeries, the callback reads values back
 * through the container's indexer by the same names used when the fields were added, so every name
 * read in a callback must match a field added earlier in the same method. AddTaxReviewSideView
 * returns a filled TaxReview. AddTaxListSideView fits its fields, columns and data call to the
 * report type passed in and to AppConfig's UseTaxBookMini flag. The two control-report methods
 * build conditions from selected accounts and return CViewModel rows, adding DocStatusTitle when
 * UseChabok is off.
 */
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Contract;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate.Transform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Solvorio.TaxBook
{
    /// <summary>
    /// Has no fields, so every call reads the configuration and manager singletons as they are at
    /// that moment, both when the fields are built and inside each requery.
    /// </summary>
    public static class FormFieldExtensions
    {

        /// <summary>
        /// Adds a Year number field, a Season enum field and a requery that loads a TaxReview for
        /// the chosen period.
        /// </summary>
        public static IFormFieldContainer AddTaxReviewSideView(this IFormFieldContainer source)
        {

            // In mini mode both defaults come from CTaxBookMgr. Otherwise Year is the first four
            // characters of CurrentYear's StartDate converted to int, so StartDate needs at least
            // four leading digits or Substring or Convert.ToInt32 throws. Season then defaults to
            // the value of CKernelMgr's PreviuseSeassonIndex.
            return source.AddNumber("Year", "سال".Translate(), "", AppConfig.Instance().UseTaxBookMini ? CTaxBookMgr.Instance().CurrentTTMSYear : Convert.ToInt32(CKernelMgr.Instance().CurrentYear.StartDate.Substring(0, 4)))
                .AddEnum<ETTMSSeason>("Season", "فصل".Translate(), "", false, AppConfig.Instance().UseTaxBookMini ? CTaxBookMgr.Instance().CurrentTTMSSesson : (int)CKernelMgr.Instance().PreviuseSeassonIndex()).OnRequeryAsync(async (IFormFieldContainer fc) =>
                {
                    // A new TaxReview is built on each requery, so no values carry over from an
                    // earlier period.
                    TaxReview obj = new TaxReview();
                    var season = fc["Season"].Control.Value;
                    // With no season chosen, the callback returns the unfilled object and Fill is
                    // never called.
                    if (season == null) return obj;
                    // Convert.ToInt32 turns an empty Year into 0. The season object is unboxed
                    // straight to ETTMSSeason, which works for a boxed enum value or a boxed int
                    // of the enum's underlying type.
                    obj.Fill(Convert.ToInt32(fc["Year"].Control.Value), (ETTMSSeason)season);
                    return obj;
                });
        }


        /// <summary>
        /// Builds the filter panel, the Master grid and the requery for the report type given in
        /// xTTMSType. That type decides which person tree is used, whether the Contract and
        /// GoodName fields exist, which column layout the grid gets, and which list method the
        /// requery calls. AllWindowsBizObjects is only read through the DocType lambda, which is
        /// added only outside mini mode.
        /// </summary>
        public static IFormFieldContainer AddTaxListSideView(this IFormFieldContainer source, ITreeFactory customerFactory, ITreeFactory vendorFactory, Type xTTMSType, IEnumerable<IBizObject> AllWindowsBizObjects = null)
        {

            // DocDate and DocNo are range fields: the requery reads their FromValue and ToValue.
            // The two modes pass different captions and otherwise the same arguments.
            var sideView = source
                .AddDocDate("", true, "DocDate", AppConfig.Instance().UseTaxBookMini ? "تاريخ".Translate() : "تاريخ رويداد".Translate())
                .AddDocNo("", true, "DocNo", AppConfig.Instance().UseTaxBookMini ? "شماره".Translate() : "شماره رويداد".Translate());

            // DocType and DocStatus are added only outside mini mode. The requery reads them
            // through null-conditional chains, which fall back to 0 for DocStatus and to null for
            // DocTypeList when the chain yields null.
            if (!AppConfig.Instance().UseTaxBookMini)
            {
                // The lambda delays reading AllWindowsBizObjects until the field asks for it.
                // TTMSReport.GetDocTypes supplies the type list for xTTMSType.
                sideView.AddDocType("", () => AllWindowsBizObjects, TTMSReport.GetDocTypes(xTTMSType))
                    .AddDocStatus("{0}.GenericDoc.DocStatus");
            }

            // Type is a single choice that defaults to Normal. The requery maps Rejected to
            // IsReturned True, and any other value, including none, to False. The Person field
            // uses vendorFactory for ContractOut and Purchase reports and customerFactory for
            // every other type.
            sideView.AddList("Type", "نوع".Translate(), "", new LookupInfo
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    Columns = new ViewColumnCollection(new ViewColumn[]
                    {
                    new ViewColumn("Text", "نوع".Translate(), typeof(string), 100, true, true, false, false),
                    }),
                    DataSource = new TextValue[]
                    {
                        new TextValue("عادي".Translate(), "Normal"),
                        new TextValue("برگشتي".Translate(), "Rejected"),
                    }
                }, "Normal")
                .AddPerson("", ESelectionMode.Single, true, xTTMSType == typeof(CTTMSContractOut) || xTTMSType == typeof(CTTMSPurchase) ? vendorFactory : customerFactory);

            // Contract is added only for these three types. The requery reads fc["Contract"] under
            // the same three-type test, so both tests must change together.
            if (xTTMSType == typeof(CTTMSContractIn) || xTTMSType == typeof(CTTMSContractOut) || xTTMSType == typeof(CTTMSRent))
            {
                // Contract rows are keyed by ID and shown by Title. The requery converts the
                // chosen ID with Convert.ToInt32, which yields 0 when nothing is chosen.
                sideView.AddList("Contract", "قرارداد".Translate(), "", new LookupInfo
                {
                    Columns = new ViewColumnCollection(new ViewColumn[]
                    {
                    new ViewColumn("ContractDate", "تاريخ".Translate(), typeof(string), 90, false, true, false, false),
                    new ViewColumn("ContractNo", "شماره".Translate(), typeof(string), 80, false, true, false, false),
                    new ViewColumn("Title", "توضيحات".Translate(), typeof(string), true, true, false, false),
                    }),
                    ValueMember = "ID",
                    DisplayMember = "Title",
                    GetList = () =>
                    {
                        // GetList reads the Person control each time it is invoked, not when the
                        // field is built, so the contract choices follow whatever persons are
                        // selected at that moment. Every branch restricts on {0}.Person.ID with
                        // that selection.
                        if (xTTMSType == typeof(CTTMSRent))
                        {
                            // Rent reports list CTTMSRental records of the selected persons.
                            return CPersistable.GetList<CTTMSRental>(sideView["Person"].Control.GetCondition("{0}.Person.ID", true, false));
                        }
                        if (xTTMSType == typeof(CTTMSContractIn))
                        {
                            // ContractIn takes its source from UseContract: CContract records when
                            // it is on, otherwise CTTMSContract rows of type ContractIn.
                            if (AppConfig.Instance().UseContract)
                            {
                                return CPersistable.GetList<CContract>(sideView["Person"].Control.GetCondition("{0}.Person.ID", true, false));
                            }
                            return CTTMSContract.GetList(ETTMSContractType.ContractIn, sideView["Person"].Control.GetCondition("{0}.Person.ID", true, false));
                        }
                        if (xTTMSType == typeof(CTTMSContractOut))
                        {
                            // ContractOut always lists CTTMSContract rows of type ContractOut,
                            // whatever UseContract holds.
                            return CTTMSContract.GetList(ETTMSContractType.ContractOut, sideView["Person"].Control.GetCondition("{0}.Person.ID", true, false));
                        }
                        return null;
                    }
                });
            }

            // The values must stay as the ints 0 and 1 plus the exact strings HasTaxGov and
            // NotTaxGov. The requery converts the ints to EPersonType and compares the strings by
            // exact text, so any other value is silently ignored.
            sideView.AddCheckList("PersonType", "نوع شخص".Translate(), "", new LookupInfo
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    Columns = new ViewColumnCollection(new ViewColumn[]
                    {
                    new ViewColumn("Text", "نوع".Translate(), typeof(string), 100, true, true, false, false),
                    }),
                    DataSource = new TextValue[]
                    {
                        new TextValue("حقيقي".Translate(), 0),
                        new TextValue("حقوقي".Translate(), 1),
                        new TextValue("داراي كارپوشه موديان".Translate(), "HasTaxGov"),
                        new TextValue("بدون كارپوشه موديان".Translate(), "NotTaxGov"),
                    }
                });

            // Amount is a range read into FromAmount and ToAmount. For Reported, a value that is
            // not an object array, such as null, sets both IsReported and IsNotReported to true;
            // an array holding only Yes gives true and false. Others offers WithTax and
            // WithoutTax, plus Below5Percent for Sale and Purchase only; the Where removes the
            // null entry, so other types see two choices.
            sideView.AddAmount("مبلغ").AddCheckList("Reported", "اعلام در گزارش".Translate(), "", new LookupInfo
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    Columns = new ViewColumnCollection(new ViewColumn[]
                    {
                    new ViewColumn("Text", "نوع".Translate(), typeof(string), 100, true, true, false, false),
                    }),
                    DataSource = new TextValue[]
                    {
                        new TextValue("گزارش شده".Translate(), "Yes"),
                        new TextValue("گزارش نشده".Translate(), "No"),
                    }
                }).AddList("Others", "ساير".Translate(), "", new LookupInfo
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    Columns = new ViewColumnCollection(new ViewColumn[]
                    {
                    new ViewColumn("Text", "نوع".Translate(), typeof(string), 100, true, true, false, false),
                    }),
                    DataSource = new []{
                        new TextValue("داراي ماليات و عوارض".Translate(), "WithTax"),
                        new TextValue("فاقد ماليات و عوارض".Translate(), "WithoutTax"),
                        xTTMSType == typeof(CTTMSSale) || xTTMSType == typeof(CTTMSPurchase)? new TextValue("مبالغ کمتر از 5 % حد نصاب".Translate(), "Below5Percent"):null,
                    }.Where(i => i != null).ToArray()
                });

            // GoodName appears for Sale, Purchase, Import and Export. The requery copies it into
            // TTMSGoodTitle only for Sale and Purchase.
            if (xTTMSType == typeof(CTTMSSale) || xTTMSType == typeof(CTTMSPurchase) || xTTMSType == typeof(CTTMSImport) || xTTMSType == typeof(CTTMSExport))
            {
                sideView.AddText("GoodName", "نام کالا".Translate());
            }
            // The Master grid always starts with DocNo and DocDate. Each branch below appends the
            // columns for one group of types, and a type that matches no branch keeps only these
            // two.
            var detailView = new FormView() { Name = "Master"}
                .AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), 60, false, true, false, false))
                .AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), 90, false, true, false, false));

            // The Sale and Purchase layout carries bill, counterparty and goods columns, then
            // amount, discount, PayTaxToll, tax, toll, other toll and a Total. Numeric columns are
            // formatted with CKernelMgr's DecimalFormat.
            if (xTTMSType == typeof(CTTMSSale) || xTTMSType == typeof(CTTMSPurchase))
            {
                detailView.AddColumn(new ViewColumn("BillNo", "شماره صورتحساب".Translate(), typeof(string), 70, false, true, false, false))
                .AddColumn(new ViewColumn("BillDate", "تاريخ صورتحساب".Translate(), typeof(string), 90, false, true, false, false))
                .AddColumn(new ViewColumn("PersonName", "شخص طرف معامله".Translate(), typeof(string), 100, true, true, false, false))
                .AddColumn(new ViewColumn("SubSbCode", "تفصيلي".Translate(), typeof(string), 60, false, true, false, false))
                .AddColumn(new ViewColumn("SubSbName", "عنوان تفصيلي".Translate(), typeof(string), 100, false, false, false, false))
                .AddColumn(new ViewColumn("PersonSSN", "كد/شناسه ملي".Translate(), typeof(string), 90, false, true, false, false))
                .AddColumn(new ViewColumn("PersonEconomicalCode", "كد اقتصادي".Translate(), typeof(string), 90, false, true, false, false))
                .AddColumn(new ViewColumn("PersonCity", "شهر".Translate(), typeof(string), 60, false, true, false, false))
                .AddColumn(new ViewColumn("PersonAddress", "آدرس".Translate(), typeof(string), 100, false, true, false, false))
                .AddColumn(new ViewColumn("TTMSGoodTitle", "كالا".Translate(), typeof(string), 80, false, true, false, false))
                .AddColumn(new ViewColumn("Comments", "توضيحات".Translate(), typeof(string), 200, true, true, false, false))
                .AddColumn(new ViewColumn("CreatorName", "تهيه کننده".Translate(), typeof(string), 85, false, true, false, false))
                .AddColumn(new ViewColumn("Amount", "مبلغ".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                    .AddColumn(new ViewColumn("AmountOfDiscount", "تخفيف".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                    .AddColumn(new ViewColumn("PayTaxToll", "ارزش افزوده".Translate(), typeof(bool), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                .AddColumn(new ViewColumn("Tax", "ماليات".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 70, false, true, true, false))
                .AddColumn(new ViewColumn("Toll", "عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 70, false, true, true, false))
                .AddColumn(new ViewColumn("OtherToll", "ساير عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 70, false, true, true, false))
                .AddColumn(new ViewColumn("Total", "جمع".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 70, false, true, true, false));
            }
            else if (xTTMSType == typeof(CTTMSContractIn) || xTTMSType == typeof(CTTMSContractOut))
            {
                // ContractIn and ContractOut reuse the BillNo and BillDate names with their own
                // captions and add ContractTitle. In place of the sale amounts they show
                // ConfimedBillAmount, Deductible and ConfimedPureBillAmount, and they have no
                // Total column.
                detailView.AddColumn(new ViewColumn("BillNo", "شماره صورت وضعيت".Translate(), typeof(string), 70, false, true, false, false))
                .AddColumn(new ViewColumn("BillDate", "تاريخ صورت وضعيت".Translate(), typeof(string), 90, false, true, false, false))
                .AddColumn(new ViewColumn("ContractTitle", "موضوع قرارداد".Translate(), typeof(string), 80, false, true, false, false))
                .AddColumn(new ViewColumn("PersonName", "شخص طرف معامله".Translate(), typeof(string), 100, true, true, false, false))
                .AddColumn(new ViewColumn("SubSbCode", "تفصيلي".Translate(), typeof(string), 60, false, true, false, false))
                .AddColumn(new ViewColumn("SubSbName", "عنوان تفصيلي".Translate(), typeof(string), 100, false, false, false, false))
                .AddColumn(new ViewColumn("PersonSSN", "كد/شناسه ملي".Translate(), typeof(string), 90, false, true, false, false))
                .AddColumn(new ViewColumn("PersonEconomicalCode", "كد اقتصادي".Translate(), typeof(string), 90, false, true, false, false))
                .AddColumn(new ViewColumn("PersonCity", "شهر".Translate(), typeof(string), 60, false, true, false, false))
                .AddColumn(new ViewColumn("PersonAddress", "آدرس".Translate(), typeof(string), 100, false, true, false, false))
                .AddColumn(new ViewColumn("ConfimedBillAmount", "مبلغ ناخالص صورت وضعيت تاييد شده".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                .AddColumn(new ViewColumn("Deductible", "کسورات".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                .AddColumn(new ViewColumn("ConfimedPureBillAmount", "مبلغ خالص صورت وضعيت تاييد شده".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                .AddColumn(new ViewColumn("PayTaxToll", "ارزش افزوده".Translate(), typeof(bool), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                .AddColumn(new ViewColumn("Tax", "ماليات".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 70, false, true, true, false))
                .AddColumn(new ViewColumn("Toll", "عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 70, false, true, true, false))
                .AddColumn(new ViewColumn("OtherToll", "ساير عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 70, false, true, true, false));
            }
            else if (xTTMSType == typeof(CTTMSExport) || xTTMSType == typeof(CTTMSImport) || xTTMSType == typeof(CTTMSEstateActivity))
            {
                // Export, Import and EstateActivity add CountryTitle, AmountAccordingOffice, its
                // currency amount and CurrencyTitle to the bill and counterparty columns. They
                // keep tax, toll and other toll but have no Total.
                detailView.AddColumn(new ViewColumn("BillNo", "شماره صورتحساب".Translate(), typeof(string), 70, false, true, false, false))
                .AddColumn(new ViewColumn("BillDate", "تاريخ صورتحساب".Translate(), typeof(string), 90, false, true, false, false))
                .AddColumn(new ViewColumn("PersonName", "شخص طرف معامله".Translate(), typeof(string), 100, true, true, false, false))
                .AddColumn(new ViewColumn("SubSbCode", "تفصيلي".Translate(), typeof(string), 60, false, true, false, false))
                .AddColumn(new ViewColumn("SubSbName", "عنوان تفصيلي".Translate(), typeof(string), 100, false, false, false, false))
                .AddColumn(new ViewColumn("PersonSSN", "كد/شناسه ملي".Translate(), typeof(string), 90, false, true, false, false))
                .AddColumn(new ViewColumn("PersonEconomicalCode", "كد اقتصادي".Translate(), typeof(string), 90, false, true, false, false))
                .AddColumn(new ViewColumn("PersonCity", "شهر".Translate(), typeof(string), 60, false, true, false, false))
                .AddColumn(new ViewColumn("PersonAddress", "آدرس".Translate(), typeof(string), 100, false, true, false, false))
                .AddColumn(new ViewColumn("TTMSGoodTitle", "كالا".Translate(), typeof(string), 80, false, true, false, false))
                .AddColumn(new ViewColumn("CountryTitle", "کشور".Translate(), typeof(string), 80, false, true, false, false))
                .AddColumn(new ViewColumn("AmountAccordingOffice", "مبلغ مطابق دفاتر".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                .AddColumn(new ViewColumn("AmountAccordingOfficeCurrency", "مبلغ ارزي مطابق دفاتر".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                .AddColumn(new ViewColumn("CurrencyTitle", "ارز".Translate(), typeof(string), 60, false, true, false, false))
                .AddColumn(new ViewColumn("PayTaxToll", "ارزش افزوده".Translate(), typeof(bool), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                .AddColumn(new ViewColumn("Tax", "ماليات".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 70, false, true, true, false))
                .AddColumn(new ViewColumn("Toll", "عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 70, false, true, true, false))
                .AddColumn(new ViewColumn("OtherToll", "ساير عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 70, false, true, true, false));

            }
            else if (xTTMSType == typeof(CTTMSRent))
            {
                // Rent rows are labelled by contract number and date instead of a bill. They add
                // ContractTypeTitle, RentSideTypeTitle and PaymentSubjectTitle, and they show Tax
                // and Toll but no OtherToll.
                detailView.AddColumn(new ViewColumn("ContractNo", "شماره قرارداد".Translate(), typeof(string), 70, false, true, false, false))
                .AddColumn(new ViewColumn("ContractDate", "تاريخ قرارداد".Translate(), typeof(string), 90, false, true, false, false))
                .AddColumn(new ViewColumn("ContractTypeTitle", "نوع قرارداد".Translate(), typeof(string), 80, true, true, false, false))
                .AddColumn(new ViewColumn("PersonName", "شخص طرف معامله".Translate(), typeof(string), 100, true, true, false, false))
                .AddColumn(new ViewColumn("SubSbCode", "تفصيلي".Translate(), typeof(string), 60, false, true, false, false))
                .AddColumn(new ViewColumn("SubSbName", "عنوان تفصيلي".Translate(), typeof(string), 100, false, false, false, false))
                .AddColumn(new ViewColumn("PersonSSN", "كد/شناسه ملي".Translate(), typeof(string), 90, false, true, false, false))
                .AddColumn(new ViewColumn("PersonEconomicalCode", "كد اقتصادي".Translate(), typeof(string), 90, false, true, false, false))
                .AddColumn(new ViewColumn("PersonCity", "شهر".Translate(), typeof(string), 60, false, true, false, false))
                .AddColumn(new ViewColumn("PersonAddress", "آدرس".Translate(), typeof(string), 100, false, true, false, false))
                .AddColumn(new ViewColumn("RentSideTypeTitle", "نوع طرف معامله".Translate(), typeof(string), 80, false, true, false, false))
                .AddColumn(new ViewColumn("PaymentSubjectTitle", "موضوع گزارش".Translate(), typeof(string), 80, false, true, false, false))
                .AddColumn(new ViewColumn("Amount", "مبلغ".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                .AddColumn(new ViewColumn("PayTaxToll", "ارزش افزوده".Translate(), typeof(bool), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                .AddColumn(new ViewColumn("Tax", "ماليات".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 70, false, true, true, false))
                .AddColumn(new ViewColumn("Toll", "عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 70, false, true, true, false));
            }
            // The grid is attached whichever branch ran, so even a type with no matching branch
            // gets a two-column Master view.
            sideView.AddView(detailView);

            // Each requery turns the current field values into one TTMSReport and passes it to the
            // data layer. Fields that are added only for certain types are read only under the
            // same type tests.
            sideView.OnRequeryAsync(async (IFormFieldContainer fc) =>
            {
                // Selected person IDs become one comma-separated string; for example, IDs 12 and
                // 40 give "12,40". With no selection, PersonCnd stays null.
                var PersonCnd = fc["Person"].Control.Value == null ? null : string.Join(",", fc["Person"].Control.Value as object[]);

                // These defaults stand when PersonType does not hold an object array.
                var personType = EPersonType.Unknown;
                bool? PersonHasTaxGov = null;
                // The PersonType check list mixes EPersonType numbers (0 and 1, cast below) with the strings
                // "HasTaxGov" and "NotTaxGov". Each pair is resolved on its own. Ticking both
                // members of a pair, or neither, leaves that filter open: personType stays Unknown
                // and PersonHasTaxGov stays null. For example, ticking real, juridical and
                // "HasTaxGov" gives Unknown and true.
                if (fc["PersonType"].Control.Value is object[] perTypesObjs)
                {
                    // Ticked values 0 and 1 arrive as int, and only after this mapping can the `is
                    // EPersonType` tests below match them. The two string values pass through
                    // unchanged.
                    perTypesObjs = perTypesObjs.Select(x => x is int i ? (EPersonType)i : x).ToArray();
                    if (perTypesObjs.Any(x => x is EPersonType && (EPersonType)x == EPersonType.RealPerson))
                    {
                        if (!perTypesObjs.Any(x => x is EPersonType && (EPersonType)x == EPersonType.JuridicalPerson))
                            personType = EPersonType.RealPerson;
                    }
                    else if (perTypesObjs.Any(x => x is EPersonType && (EPersonType)x == EPersonType.JuridicalPerson))
                    {
                        personType = EPersonType.JuridicalPerson;
                    }
                    if (perTypesObjs.Any(x => x is string && (string)x == "HasTaxGov"))
                    {
                        if (!perTypesObjs.Any(x => x is string && (string)x == "NotTaxGov"))
                        {
                            PersonHasTaxGov = true;
                        }
                    }
                    else if (perTypesObjs.Any(x => x is string && (string)x == "NotTaxGov"))
                    {
                        PersonHasTaxGov = false;
                    }
                }
                var reportObject = new TTMSReport()
                {
                    OnlyNotReported = false,
                    DocStatus = (fc["DocStatus"]?.Control?.Value as object[])?.Cast<int>().Sum() ?? 0,
                    StartDate = fc["DocDate"].Control.FromValue?.ToString(),
                    EndDate = fc["DocDate"].Control.ToValue?.ToString(),
                    FromAmount = Convert.ToDouble(fc["Amount"].Control.FromValue),
                    ToAmount = Convert.ToDouble(fc["Amount"].Control.ToValue),
                    FromDocNo = fc["DocNo"].Control.FromValue?.ToString(),
                    ToDocNo = fc["DocNo"].Control.ToValue?.ToString(),
                    PersonCnd = PersonCnd,
                    PersonType = personType,
                    PersonHasTaxGov = PersonHasTaxGov,
                    IsReturned = fc["Type"].Control.Value?.ToString() == "Rejected" ? TripleStatus.True : TripleStatus.False,
                    DocTypeList = (fc["DocType"]?.Control?.Value as object[])?.Cast<string>(),
                    IsReported = (fc["Reported"].Control.Value as object[]) == null ? true : (fc["Reported"].Control.Value as object[]).Any(i => i?.ToString() == "Yes"),
                    IsNotReported = (fc["Reported"].Control.Value as object[]) == null ? true : (fc["Reported"].Control.Value as object[]).Any(i => i?.ToString() == "No"),
                };
                // ContractID is set only for the types that added the Contract field; an empty
                // choice gives 0.
                if (xTTMSType == typeof(CTTMSContractOut) || xTTMSType == typeof(CTTMSContractIn) || xTTMSType == typeof(CTTMSRent))
                {
                    reportObject.ContractID = Convert.ToInt32(fc["Contract"].Control.Value);
                }
                // Others maps to a TripleStatus through its number. WithTax gives 1 and WithoutTax
                // gives 0. Anything else, including Below5Percent or no choice, gives -1.
                reportObject.IsPayTaxToll = (TripleStatus)(fc["Others"].Control.Value?.ToString() == "WithTax" ? 1 : fc["Others"].Control.Value?.ToString() == "WithoutTax" ? 0 : -1);
                if (xTTMSType == typeof(CTTMSPurchase) || xTTMSType == typeof(CTTMSSale))
                {
                    // Below5Percent sets IsSmallAggrementAmount to True and leaves IsPayTaxToll at
                    // -1. Every other choice leaves IsSmallAggrementAmount as the initializer left
                    // it.
                    if (fc["Others"].Control.Value?.ToString() == "Below5Percent")
                    {
                        reportObject.IsSmallAggrementAmount = TripleStatus.True;
                    }
                    reportObject.TTMSGoodTitle = fc["GoodName"].Control.Value?.ToString();
                }
                // Types that derive from CTTMSTransaction are loaded with
                // GetTTMSTransactionProxiesAsync, and every other type with GetListTTMSAsync. Both
                // receive the same report object.
                if (typeof(CTTMSTransaction).IsAssignableFrom(xTTMSType))
                {
                    return await reportObject.GetTTMSTransactionProxiesAsync(xTTMSType);
                }

                return await reportObject.GetListTTMSAsync(xTTMSType);
            });

            return sideView;
        }



        /// <summary>
        /// Lists journal items of the chosen period and accounts for a tax control report. The
        /// three flags are independent: each one that is on adds its own conditions to the filter,
        /// and subsbDiff also adds three grid columns, extra select fields and two joins.
        /// </summary>
        public static IFormFieldContainer AddRptControlJournalItemSideView(this IFormFieldContainer source, bool noTTMS, bool hasNotTTMS, bool subsbDiff)
        {
            // The date field is named gd.DocDate, and the account fields are named account, subsb,
            // place, center and project. These names match the aliases in the requery's select and
            // join text.
            return source.AddDocDate("gd.DocDate")
                .AddAccount(EAccountType.Account, "account", ESelectionMode.Multi)
                .AddAccount(EAccountType.SubSb, "subsb", ESelectionMode.Multi)
                .AddAccount(EAccountType.Place, "place", ESelectionMode.Multi)
                .AddAccount(EAccountType.Center, "center", ESelectionMode.Multi)
                .AddAccount(EAccountType.Project, "project", ESelectionMode.Multi)
                .AddView(
                new FormView() { Name = "Master" }
                    .AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), 60, false, true, false, false))
                    .AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), 90, false, true, false, false))
                    .AddColumn(AppConfig.Instance().UseChabok ? null : new ViewColumn("DocStatusTitle", "وضعيت".Translate(), typeof(string), 90, false, true, false, false))
                    .AddColumn(new ViewColumn("AccountCode", "معين".Translate(), typeof(string), 60, false, true, false, false))
                    .AddColumn(new ViewColumn("AccountName", "عنوان معين".Translate(), typeof(string), 100, false, false, false, false))
                    .AddColumn(new ViewColumn("SubSbCode", "تفصيلي".Translate(), typeof(string), 60, false, true, false, false))
                    .AddColumn(new ViewColumn("SubSbName", "عنوان تفصيلي".Translate(), typeof(string), 100, false, false, false, false))
                    .AddColumn(subsbDiff ? new ViewColumn("PersonSubSbCode", "تفصيلي شخص".Translate(), typeof(string), 60, false, true, false, false) : null)
                    .AddColumn(subsbDiff ? new ViewColumn("PersonSubSbName", "عنوان تفصيلي شخص".Translate(), typeof(string), 100, false, false, false, false) : null)
                    .AddColumn(subsbDiff ? new ViewColumn("PersonName", "شخص طرف معامله".Translate(), typeof(string), 100, true, true, false, false) : null)
                    .AddColumn(CKernelMgr.Instance().UsePlace ? new ViewColumn("PlaceCode", "محل".Translate(), typeof(string), 60, false, true, false, false) : null)
                    .AddColumn(CKernelMgr.Instance().UsePlace ? new ViewColumn("PlaceName", "عنوان محل".Translate(), typeof(string), 100, false, false, false, false) : null)
                    .AddColumn(CKernelMgr.Instance().UseCenter ? new ViewColumn("CenterCode", "مركزهزينه".Translate(), typeof(string), 60, false, true, false, false) : null)
                    .AddColumn(CKernelMgr.Instance().UseCenter ? new ViewColumn("CenterName", "عنوان مركزهزينه".Translate(), typeof(string), 100, false, false, false, false) : null)
                    .AddColumn(CKernelMgr.Instance().UseProject ? new ViewColumn("ProjectCode", "پروژه".Translate(), typeof(string), 60, false, true, false, false) : null)
                    .AddColumn(CKernelMgr.Instance().UseProject ? new ViewColumn("ProjectName", "عنوان پروژه".Translate(), typeof(string), 100, false, false, false, false) : null)
                    .AddColumn(new ViewColumn("Debit", "بدهكار".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                    .AddColumn(new ViewColumn("Credit", "بستانكار".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                    .AddColumn(new ViewColumn("CreatorName", "تهيه کننده".Translate(), typeof(string), 85, false, true, false, false))
    .AddColumn(new ViewColumn("EditorName", "ويرايش کننده".Translate(), typeof(string), 85, false, false, false, false))
                     .AddColumn(AppConfig.Instance().UseChabok ? null : new ViewColumn("ConfirmerName", "تاييد کننده".Translate(), typeof(string), 85, false, false, false, false))
                    .AddColumn(AppConfig.Instance().UseChabok ? null : new ViewColumn("ObserverName", "رسيدگی کننده".Translate(), typeof(string), 85, false, false, false, false))
                    .AddColumn(new ViewColumn("Comments", "توضيحات".Translate(), typeof(string), 200, true, true, false, false))
                ).OnRequeryAsync(async (IFormFieldContainer fc) =>
                {
                    // The filter merges document kind 1, the field conditions and one block per
                    // flag, and flags that are off pass an empty string or null in their slot.
                    // noTTMS or hasNotTTMS limits rows to accounts with TTMSChapterType above 0.
                    // noTTMS keeps items whose NoTTMS is not 0. hasNotTTMS keeps items whose
                    // NoTTMS is null or 0 and that have no TTMS. subsbDiff keeps items whose
                    // NoTTMS is null or 0 and that have a TTMS, on accounts with HasSubSb=1, where
                    // the TTMS person's SubSb differs from the item's, with null counting as 0.
                    var cnd = Condition.Merge(
                        Condition.MakeDocKind("gd.DocKind", 1),
                        fc.GetCondition(), (noTTMS || hasNotTTMS) ? "account.TTMSChapterType > 0" : "",
                        noTTMS ? Condition.MakeNumericNotEqual("{0}.NoTTMS", 0) : "",
                        hasNotTTMS ? Condition.Merge(Condition.MakeNumeric("isNull({0}.NoTTMS, 0)", 0), "{0}.TTMS is Null") : null,
                        subsbDiff ? Condition.Merge(Condition.MakeNumeric("isNull({0}.NoTTMS, 0)", 0), "{0}.TTMS is not Null", "account.HasSubSb=1", "isnull(prsnsb,0) <> isnull(subsb,0)") : null
                    );

                    // Doubled braces in these interpolated strings leave a literal {0}, the same
                    // placeholder the condition strings use. The person columns and the prsn and
                    // prsnsb joins are added only under subsbDiff, the only case in which the
                    // condition names prsnsb. The ordering clause is appended to Condition, so
                    // rows come back by date and then by number.
                    var rows = await CPersistable.GetListAsync<CViewModel, CJournalItem>(new QueryParam()
                    {
                        Select = $@"gd.ID As ID, {{0}}.ID as DetailID, {{0}}.Debit As Debit, {{0}}.Credit As Credit, {{0}}.Dsc As Comments,
                            gd.DocNo As DocNo, gd.DocDate As DocDate, gd.DocStatus As DocStatus, 
                            creator.Name As CreatorName, 
                            editor.Name As EditorName, 
                            confirmer.Name As ConfirmerName, 
                            observer.Name As ObserverName, 
                            account.Code as AccountCode, account.Name as AccountName,  
                            subsb.Code as SubSbCode, subsb.Name as SubSbName,  
                            place.Code as PlaceCode, place.Name as PlaceName,  
                            center.Code as CenterCode, center.Name as CenterName,  
                            project.Code as ProjectCode, project.Name as ProjectName" + (subsbDiff ? @",
                            prsnsb.Code as PersonSubSbCode, prsnsb.Name as PersonSubSbName,  
                            prsn.Name as PersonName" : ""),
                        Join = $@"join {{0}}.Journal j 
                            join j.GenericDoc gd 
                            join {{0}}.Account account 
                            left join {{0}}.SubSb subsb
                            left join {{0}}.Place place
                            left join {{0}}.Center center 
                            left join {{0}}.Project project 
                            left join gd.Creator creator 
                            left join gd.Confirmer confirmer 
                            left join gd.Editor editor 
                            left join gd.Observer observer" + (subsbDiff ? " \r\n                            left join {0}.TTMS.Person prsn\r\n                            left join prsn.SubSb prsnsb" : ""),
                        Condition = cnd + " order by gd.DocDate, gd.DocNo"
                    });
                    // DocStatusTitle is filled only when UseChabok is off, the same case in which
                    // the grid has that column. Its value is the EDocStatus description of the
                    // row's DocStatus.
                    foreach (var row in rows)
                    {
                        if (!AppConfig.Instance().UseChabok)
                        {
                            row["DocStatusTitle"] = CalrenorOther.GetEnumDescription(typeof(EDocStatus), row["DocStatus"]);
                        }
                        row["ID"] = row["ID"];
                    }
                    return rows;
                });

        }

        /// <summary>
        /// Lists documents whose tax and toll total differs from the total of their ledger items on
        /// the selected accounts. The Account field starts preselected with CPersonMgr's
        /// TaxTollAccountIDs, and the other account fields narrow only the ledger side.
        /// </summary>
        public static IFormFieldContainer AddRptControlDocTTMSSideView(this IFormFieldContainer source)
        {
            // Unlike the journal report, the requery builds the ledger filter itself from each
            // control's GetCondition on gi columns.
            return source.AddDocDate("gd.DocDate")
                .AddAccount(EAccountType.Account, (v) => null, ESelectionMode.Multi, true, initControl: (c) =>
                 {
                     var taxAccountIDs = CPersonMgr.Instance().TaxTollAccountIDs;
                     // The control's value becomes the preset ID list, and its title becomes those
                     // accounts' CodeName values joined with commas, found by one query on the
                     // same IDs.
                     c.Field.Value = taxAccountIDs;
                     c.Field.ValueTitle = string.Join(",", CPersistable.GetList<CAccount>(new QueryParam() { Condition = Condition.MakeInNumeric("{0}.ID", CPersonMgr.Instance().TaxTollAccountIDs) })?.Select(a => a.CodeName));
                 })
                .AddAccount(EAccountType.SubSb, (v) => null, ESelectionMode.Multi, true)
                .AddAccount(EAccountType.Place, (v) => null, ESelectionMode.Multi, true)
                .AddAccount(EAccountType.Center, (v) => null, ESelectionMode.Multi, true)
                .AddAccount(EAccountType.Project, (v) => null, ESelectionMode.Multi, true)
                .AddView(
                new FormView() { Name = "Master" }
                    .AddColumn(new ViewColumn("DocNo", "شماره".Translate(), typeof(long), 60, false, true, false, false))
                    .AddColumn(new ViewColumn("DocDate", "تاريخ".Translate(), typeof(string), 90, false, true, false, false))
                    .AddColumn(AppConfig.Instance().UseChabok ? null : new ViewColumn("DocStatusTitle", "وضعيت".Translate(), typeof(string), 90, false, true, false, false))
                    .AddColumn(new ViewColumn("Debit", "بدهكار".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                    .AddColumn(new ViewColumn("Credit", "بستانكار".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                    .AddColumn(new ViewColumn("TTMSDebit", "بدهكار مالياتي".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                    .AddColumn(new ViewColumn("TTMSCredit", "بستانكار مالياتي".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true, false))
                    .AddColumn(new ViewColumn("Comments", "توضيحات".Translate(), typeof(string), 200, true, true, false, false))
                ).OnRequeryAsync(async (IFormFieldContainer fc) =>
                {
                    // The outer filter keeps documents of kind 1 that pass the field conditions
                    // and whose two totals differ. Each side adds debit and credit together, so a
                    // document with ledger credit 50 and tax debit 50 counts as matching and is
                    // left out, while tax 40 against ledger 50 is listed. isnull makes a missing
                    // tax row count as 0, so a document with ledger amounts and no tax rows is
                    // listed.
                    var TTMSCndTemplate = Condition.Merge(
                       Condition.MakeDocKind("gd.DocKind", 1),
                       fc.GetCondition(), "(isnull(tt.Debit,0)+isnull(tt.Credit,0)) <> (isnull(aa.Credit,0)+isnull(aa.Debit,0))");
                    // The ledger filter starts from the Account selection, applied to
                    // gi.AccountID.
                    var AdjCndTemplate = fc[EAccountType.Account.ToString()]?.Control?.GetCondition("gi.AccountID", true, false);


                    // When CalrenorOther.Empty reports no account condition, the callback returns
                    // an empty list without running the query.
                    if (Solvorio.Common.CalrenorOther.Empty(AdjCndTemplate))
                    {
                        return new List<CViewModel>();
                    }
                    // SubSb, Place, Center and Project selections are merged into the ledger
                    // filter only; the tax side is not filtered by them.
                    AdjCndTemplate = Solvorio.Common.Condition.Merge(AdjCndTemplate,
                                fc[EAccountType.SubSb.ToString()]?.Control?.GetCondition("gi.SubSbID", true, false),
                                fc[EAccountType.Place.ToString()]?.Control?.GetCondition("gi.PlaceID", true, false),
                                fc[EAccountType.Center.ToString()]?.Control?.GetCondition("gi.CenterID", true, false),
                                fc[EAccountType.Project.ToString()]?.Control?.GetCondition("gi.ProjectID", true, false)
                            );
                    // aa totals debit and credit per document over the filtered ledger items and
                    // drops documents whose combined total is 0. It is an inner join, so documents
                    // without such items never appear. tt totals tax plus toll per document:
                    // Purchase, ContractIn and Import count as debit, and Sale, ContractOut,
                    // Export and Rent as credit. Any other TTMS_Type counts in neither column but
                    // still adds to the having sum. Rows are ordered newest date first, then by
                    // type, then by number descending.
                    var rows = await CPersistable.GetSqlListAsync<CViewModel>($@"select 
                            gd.ID as ID, gd.DocDate as DocDate, gd.DocNo as DocNo,gd.DocType as DocType,gd.DocStatus,gd.Comments,
                            tt.Credit as TTMSCredit, tt.Debit as TTMSDebit, 
                            aa.Credit as Credit, aa.Debit as Debit
                        from genericdoc gd 
                        join
                        (select docid, 
                            sum(gi.debit) as Debit,
                            sum(gi.credit) as Credit 
                        from GenLdItem gi 
	                        where {AdjCndTemplate}
	                        group by docid  having sum(gi.debit+gi.credit) <> 0 
                        ) aa on aa.docid=gd.id
                        left join
                        (select docid, 
                            sum(Case when TTMS_Type IN('Purchase','ContractIn','Import') then  tax+toll else 0 end) Debit, 
                            sum(Case when TTMS_Type IN('Sale','ContractOut','Export','Rent')  then  tax+toll else 0 end)  Credit
                        from TTMSBase t   
                            group by docid having sum(tax+toll) <> 0
                        ) tt on tt.DocID=gd.id 
                        where {TTMSCndTemplate} Order by gd.DocDate desc, gd.DocType, gd.DocNo desc");

                    // As in the journal report, DocStatusTitle is filled from EDocStatus only when
                    // UseChabok is off, matching the grid column that exists only then.
                    foreach (var row in rows)
                    {
                        if (!AppConfig.Instance().UseChabok)
                        {
                            row["DocStatusTitle"] = CalrenorOther.GetEnumDescription(typeof(EDocStatus), row["DocStatus"]);
                        }
                        row["ID"] = row["ID"];
                    }
                    return rows;
                });
        }

    }
}
