/*
 * Provides one shared kernel manager for the process. The first call to Instance() creates it and
 * then wires it up: owner-info callbacks for AppConfig, receive/pay document types for three
 * method kinds, year-change and session-start handlers, report views and report footers. Most
 * settings are properties that read from or write to the Param store on every access, so changes
 * in that store take effect at once. GetParams returns the catalog of configurable parameters. The
 * class also holds static comparison tolerances, replaceable selection predicates for journal
 * types and account types and levels, and a helper that writes the attachments of a list of
 * documents to a folder.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        #region Singloton

        /// <summary>
        /// Holds the single shared instance. Instance() stores it before AfterInstanceCreated runs.
        /// </summary>
        private static CKernelMgr instance;

        public bool UseDocStatus { get; set; } = true;

        /// <summary>
        /// Starts as an empty lambda, so invoking it with no subscribers does nothing instead of
        /// throwing on a null delegate. It receives the session and an integer id.
        /// </summary>
        public Action<ISession, int> BankInfoChanged = (s, id) => { };

        /// <summary>
        /// Tolerance used when comparing quantities held as double.
        /// </summary>
        public static double QtyEpsilon = 0.001;

        /// <summary>
        /// Computed once during static initialization from QtyEpsilon. Static initializers run in
        /// textual order, so this must stay below QtyEpsilon or it would read 0. Changing
        /// QtyEpsilon later does not update this copy.
        /// </summary>
        public static decimal QtyEpsilonDecimal = Convert.ToDecimal(Kernel.CKernelMgr.QtyEpsilon);

        /// <summary>
        /// Tolerance used when comparing double values that are not quantities.
        /// </summary>
        public static double Epsilon = 0.001;

        /// <summary>
        /// Like QtyEpsilonDecimal, this is a one-time decimal copy of Epsilon. It depends on
        /// Epsilon being declared above it.
        /// </summary>
        public static decimal EpsilonDecimal = Convert.ToDecimal(Kernel.CKernelMgr.Epsilon);

        /// <summary>
        /// Public delegate fields stay null until someone outside assigns them, so they must be set
        /// before they are invoked.
        /// </summary>
        public GetBizList<CBankAccount> GetBankAccounts;
        public GetBizList<CCash> GetCashes;

        /// <summary>
        /// Maps each receive/pay method kind to an array of types. AfterInstanceCreated fills it
        /// through RegisterRcvPayDocBizMethod.
        /// </summary>
        private readonly Dictionary<ERcvPayMethodType, Type[]> rcvPayDocBizTypes = new Dictionary<ERcvPayMethodType, Type[]>();
        /// <summary>
        /// Companion map to rcvPayDocBizTypes, keyed by the same method kinds.
        /// </summary>
        private readonly Dictionary<ERcvPayMethodType, Type[]> rcvPayDocUITypes   = new Dictionary<ERcvPayMethodType, Type[]>();

        /// <summary>
        /// Registered async providers. Each takes a session, an integer and three strings, and
        /// returns a list of generic documents.
        /// </summary>
        private readonly List<Func<ISession, int, string, string, string, Task<IList<CGenericDoc>>>> extraRefDocFuncs = new List<Func<ISession, int, string, string, string, Task<IList<CGenericDoc>>>>();

        /// <summary>
        /// A second list of providers with the same signature as extraRefDocFuncs, kept separately.
        /// </summary>
        private readonly List<Func<ISession, int, string, string, string, Task<IList<CGenericDoc>>>> extraDerivedDocFuncs = new List<Func<ISession, int, string, string, string, Task<IList<CGenericDoc>>>>();

        /// <summary>
        /// Keyed by string. Each entry holds an IFinDoc instance, a factory that produces an
        /// IFinDoc, and a function that takes a ViewModel and an IFinDoc and returns an IFinDoc.
        /// </summary>
        private readonly Dictionary<string, Tuple<IFinDoc, Func<IFinDoc>, Func<ViewModel, IFinDoc, IFinDoc>>> _docInfoCollection = new Dictionary<string, Tuple<IFinDoc, Func<IFinDoc>, Func<ViewModel, IFinDoc, IFinDoc>>>();

        /// <summary>
        /// The call that finds no instance builds one under the shared lock object and then runs
        /// AfterInstanceCreated outside that lock. Later calls return the stored object directly.
        /// </summary>
        public static CKernelMgr Instance()
        {
            if (instance == null)
            {
                lock (CalrenorOther.CalrenorLockObject)
                {
                    instance = new CKernelMgr();
                }

                // Runs after the field is assigned. Any code reached from here that calls
                // Instance() therefore gets this same object instead of creating a second one.
                instance.AfterInstanceCreated();
            }

            return instance;
        }

        /// <summary>
        /// A private constructor, so the only way to obtain an object is through Instance().
        /// </summary>
        private CKernelMgr()
        {
        }

        /// <summary>
        /// One-time wiring for the new instance. It covers AppConfig callbacks, receive/pay type
        /// registration, event subscriptions and report registration.
        /// </summary>
        private void AfterInstanceCreated()
        {
            // Assigns lambdas rather than values, so AppConfig reads the current owner details
            // each time it asks instead of keeping a snapshot taken at startup.
            AppConfig.OwnerName    = () => OwnerName;
            AppConfig.OwnerComments = () => OwnerComments;
            AppConfig.OwnerAddress = () => OwnerAddress;
            AppConfig.OwnerTel     = () => OwnerTel;
            RegisterRcvPayDocBizMethod(ERcvPayMethodType.General, typeof(CRcvPayDocGeneral), typeof(CRcvPayDocGeneral));
            RegisterRcvPayDocBizMethod(ERcvPayMethodType.Chq, typeof(CChq), typeof(CPayChq));
            // Passes null for the first type, so only the second type is registered for spent
            // cheques.
            RegisterRcvPayDocBizMethod(ERcvPayMethodType.SpentChq, null, typeof(CSpentChq));
            OnCurrentYearChanged += CKernelMgr_OnCurrentYearChanged;
            // Each time AccessMgr starts a session, SetCurrentYear runs again, so the current year
            // follows the newly started session.
            AccessMgr.Instance().SessionStarted += (s, e) => SetCurrentYear();
            RegisterReportViews();
            RegisterReportFooter();
        }

        /// <summary>
        /// Registers four footers under the "BOOK" group. Only the "RptDoc" footer gets extra
        /// general footer items built for "GenericDoc". Titles and signature lines are translated
        /// here once, in the language active at registration time.
        /// </summary>
        public void RegisterReportFooter()
        {
            CReportFooter.Register("BOOK", "RptDoc", "اسناد و رويدادهاي مالي".Translate(), "حسابدار                                                       مدير مالي".Translate(), CReportFooter.GeneralFooterItems("GenericDoc"));
            CReportFooter.Register("BOOK", "RptBooks", "دفاتر، تراز و گردش حسابها".Translate(), "حسابدار                                                       مدير مالي".Translate());
            CReportFooter.Register("BOOK", "RptOpenClosing", "افتتاحيه و اختتاميه".Translate(), "حسابدار                                                       مدير مالي".Translate());
            CReportFooter.Register("BOOK", "RptFinBills", "ترازنامه و صورتهاي مالي".Translate(), "حسابدار                                                       مدير مالي".Translate());
        }


        #endregion Singloton

        #region common

        private static bool useMultiCurrency;

        public bool IgnoreCurrentYearValidation { get; set; }
        public bool IgnoreDraftDocAlarm { get; set; }
        /// <summary>
        /// Non-admin users always get false, whatever the override or the parameter says. For
        /// admins, a set override wins; otherwise the parameter decides.
        /// </summary>
        public bool UseAdvancedEdit
        {
            get
            {
                //برای کاربر عادی برگشت زدن لحاظ نشود
                if (!AccessMgr.Instance().CurrentUser.IsAdmin)
                    return false;
                // Example: an admin with no override and the "UseAdvancedEdit" parameter at 1 gets
                // true. After SetAdvancedEdit the result is true even if the parameter is 0, and
                // ResetAdvancedEdit goes back to the parameter.
                return useAdvancedEdit ?? Param.GetParam("UseAdvancedEdit").Val()>0;
            }
        }
        /// <summary>
        /// Null means no override is in place. The code here only ever assigns true or null.
        /// </summary>
        private bool? useAdvancedEdit = null;
        public void SetAdvancedEdit() { useAdvancedEdit = true; }
        public void ResetAdvancedEdit() { useAdvancedEdit = null; }

        /// <summary>
        /// Defaults to on. When the parameter is empty, the getter writes "1" to the store so the
        /// default is saved on first read.
        /// </summary>
        public bool HasDocDefaultTax
        {
            get
            {
                var hasDocTax = Param.GetParam("HasDocDefaultTax");

                // The value counts as unset only when Empty() reports it empty. A stored "0" is
                // never replaced.
                if (hasDocTax.Empty() && hasDocTax != "0")
                {
                    Param.SetParam("HasDocDefaultTax", "1");

                    hasDocTax = "1";
                }

                // Any stored value other than "0" counts as true, so "1" and "2" both enable it.
                return hasDocTax != "0";
            }
            set { Param.SetParam("HasDocDefaultTax", value ? "1" : "0"); }
        }

        public bool HasTaxAlert
        {
            // Unlike HasDocDefaultTax, only an exact "1" is true here. An unset parameter reads as
            // false and is not written back.
            get { return Param.GetParam("HasTaxAlert") == "1"; }
            set { Param.SetParam("HasTaxAlert", value ? "1" : "0"); }
        }

        public bool ShowTaxID
        {
            // Always true while AppConfig's UseTaxGov is on. In that case, setting this to false
            // stores "0" but has no visible effect until UseTaxGov is off.
            get { return AppConfig.Instance().UseTaxGov || Param.GetParam("ShowTaxID") == "1"; }
            set { Param.SetParam("ShowTaxID", value ? "1" : "0"); }
        }

        /// <summary>
        /// Reads a parameter as an integer flag. If the stored text is null or empty, the initial
        /// value is saved first and then used.
        /// </summary>
        public bool GetBoolParam(string xParamName, string xinitValue = "0")
        {
            string vStr = Param.GetParam(xParamName);
            if (string.IsNullOrEmpty(vStr))
                Param.SetParam(xParamName, vStr = xinitValue);
            // Any value above zero is true. For example, "2" gives true, while "0" and "-1" give
            // false. Text that is not numeric makes Convert.ToInt32 throw FormatException.
            return Convert.ToInt32(vStr) > 0;
        }

        /// <summary>
        /// Builds a new array on every call, including the currency text and the ShowTaxID default,
        /// so both reflect the state at the time of the call.
        /// </summary>
        public static ParamConfig[] GetParams()
        {
            // Joins each currency's text/value pair as "Text: Value " with " , " between pairs.
            // For example, two pairs X=1 and Y=2 give "X: 1  , Y: 2 ". Aggregate has no seed, so
            // it throws InvalidOperationException if the enum yields no pairs.
            string LocaleEnumToTextValue = CalrenorOther.EnumToTextValue<ECurrency, int>().Select(tv => $"{tv.Text}: {tv.Value} ").Aggregate((c, n) => c + " , " + n);

            // The currency and decimal-digit entries pass a callback that calls SetDigitsParam.
            // The ShowTaxID entry's last argument is "1" or "0", depending on AppConfig's
            // UseTaxGov when this list is built.
            return new List<ParamConfig>
            {
                new ParamConfig("UseStandardKeyboard", "صفر در صورت استفاده از كي بورد به انديش براي ديتابيس غير يوتي اف","به دليل وجود مشكل در جستجوي دو حرف ي و ك در حالت يوني كد در ديتابيس غير يو تي اف از كي بورد به انديش استفاده ميشد","1")
                ,new ParamConfig("StimulDebug","خروجي چاپ يا گزارش به صورت فايل طراحي خام","مثلا براي طراحي فاكتور فروش اگر فايل طراحي موجود باشد مي توان سفارشي سازي كرد")
                ,new ParamConfig("OwnerName","نام شرکت")
                ,new ParamConfig("OwnerType","نوع شرکت")
                ,new ParamConfig("OwnerComments","توضيحات شرکت")
                ,new ParamConfig("OwnerAddress","آدرس شرکت")
                ,new ParamConfig("OwnerTel","تلفن شرکت")
                ,new ParamConfig("OwnerTelCode","کد شرکت")
                ,new ParamConfig("OwnerFax","فکس شرکت")
                ,new ParamConfig("OwnerMobile","شماره همراه شرکت")
                ,new ParamConfig("OwnerSSN","")
                ,new ParamConfig("OwnerSSNChecked","")
                ,new ParamConfig("OwnerPostalCode","کد پستي شرکت")
                ,new ParamConfig("OwnerRegisterNo","شماره ثبت شرکت")
                ,new ParamConfig("OwnerEconomicalCode","کد اقتصادي شرکت")
                ,new ParamConfig("OwnerTaxSignStatus","")
                ,new ParamConfig("OwnerCity","شهر شرکت")
                ,new ParamConfig("OwnerState","استان شرکت")
                ,new ParamConfig("OwnerBossName","نام مدير شرکت")
                ,new ParamConfig("OwnerTaxCode","کد مالياتي شرکت")
                ,new ParamConfig("OwnerBranchNo","کد شعبه شرکت")
                ,new ParamConfig("ArmFileName","نام فايل آرم شرکت")
                ,new ParamConfig("RcvPayDocNoCtrl","كنترل شماره مدرك تكراري روش دريافت و پرداخت","0 خطا كه پيش فرض است، 1 اخطار، 2 كنترل نشود","0")
                ,new ParamConfig("CodingIncSubSb","كددهي تفصيلي بصورت اينكرمنتال در گروههايي كه فرزند دارند","","")
                ,new ParamConfig("SubSbAllowDublicatedName","عنوان تكراري تفصيلي به شرط دادن كد ملي متفاوت ممكن باشد","چون همنامي براي اشخاص اتفاق ممكن مي باشد")
                ,new ParamConfig("SubSbShowPayInfo","در انتهاي عنوان تفصيلي شماره كارت و شبا نمايش داده شود","چنانچه اطلاعات كارت يا شبا براي تفصيلي وارد شده است براي اينكه در جستجو و چاپ ها ديده شود به صورت پيش فرض در انتهاي عنوان تفصيلي نمايش داده شود","1")

                ,new ParamConfig("AddOldRemainTo4ColumnBilan","")
                ,new ParamConfig("UseCenter","استفاده از مركزهزينه","","0")
                ,new ParamConfig("UsePlace","استفاده از محل","","0")
                ,new ParamConfig("DefaultPlaceID","شناسه محل پيش فرض سيستم")
                ,new ParamConfig("UseProject","استفاده از پروژه","","0")
                ,new ParamConfig("ProjectIsRequired","استفاده از پروژه، الزامي است", ".به اين معنا كه در هر ارتيكل بايد پروژه مشخص باشد. زيرا همه چيز پروژه دارد است . (وقتي پروژه فعال باشد)","0")
                ,new ParamConfig("DefaultProjectID","شناسه پروژه پيش فرض سيستم، وقتي كه استفاده از پروژه الزامي است ، كاربرد دارد")
                ,new ParamConfig("ShowPlace","نمايش محل در هنگام ورود سند")

                ,new ParamConfig("PrintSubSb","")
                ,new ParamConfig("PrintCenter","")
                ,new ParamConfig("PrintProject","")
                ,new ParamConfig("UseEditByPencil","امكان ويرايش سفارش و فاكتور خريد/فروش با مداد".Translate())
                ,new ParamConfig("PrintPlace","")
                ,new ParamConfig("UseAdvancedEdit","امكان حذف مستندات به همراه رفرنسهاي وابسته",@"براي ديتابيس هاي قانوني اين پارامتر را فعال ميكنيم
                    تا بتوان يك مستند و وابسته هاي ان مستند را همزمان حذف كرد
                    به عنوان مثال يك دريافت و چكهاو تمام رويدادهاي چك همگي حتي در حالت تاييد قابل حذف خواهند بود
                    معمولا چنين حذف هاي از فهرست مستند مربوطه با كليد ميانبر 
                    كنترل + شيفت + دليت")
                ,new ParamConfig("CenterTitle","عنوان مركزهزينه","","مركزهزينه".Translate())
                ,new ParamConfig("CentersTitle","عنوان مراكزهزينه","","مراكزهزينه".Translate())
                ,new ParamConfig("ProjectTitle","عنوان پروژه","","پروژه".Translate())
                ,new ParamConfig("ProjectsTitle","عنوان پروژه ها","","پروژه‌ها".Translate())

                ,new ParamConfig("BaseCurrencyType", "ارز پايه سيستم", LocaleEnumToTextValue , "", ()=> SetDigitsParam())
                ,new ParamConfig("UseMultiCurrency","استفاده از چند ارزي","اگر سيستم از ارزهاي مختلف براي دريافت و پرداخت استفاده كند اين پارام دستي در ديتابيس ست شود","0",()=> SetDigitsParam())
                ,new ParamConfig("AvailableCurrencyTypes", "ارزهاي مجاز مورد استفاده در سيستم كه بايد با ويرگول از هم جدا شوند", LocaleEnumToTextValue )
                ,new ParamConfig("DecimalDigits","تعداد ارقام اعشاري مبالغ (ارز پايه)","تعداد ارقام اعشار براي نمايش و رند كردن مبالغ (ارز پايه) استفاده ميشود","",()=> SetDigitsParam())
                ,new ParamConfig("CurrencyDecimalDigits","تعداد ارقام اعشاري مبالغ ارزي","تعداد ارقام اعشار براي نمايش و رند كردن مبالغ ارزي استفاده ميشود","",()=> SetDigitsParam())
                ,new ParamConfig("UnitAmountDecimalDigits","تعداد ارقام اعشاري بهاي واحد","تعداد ارقام اعشار براي نمايش بهاي واحد اگر تنظیم نشود سه رقم بیشتر از اعشار مبالغ ارزی خواهد بود")
                ,new ParamConfig("QtyDecimalDigits","تعداد ارقام اعشاري مقدار (فروش، خرید، انبار و ...) و نه مبالغ","تعداد ارقام اعشار  نمايش و رند كردن مقادير و نه مبالغ استفاده ميشود. در سامانه مودیان حداکثر 8 رقم است","3")
                ,new ParamConfig("ReportBorderColor","رنگ خطوط جداول در چاپ","سه عدد رنگ با استاندارد ار جي بي با جدا كننده كاما ",null)
                ,new ParamConfig("ShowCurrencyRateOnStartup","با ورود به سيستم پنجره نرخ ارز باز شود")
                ,new ParamConfig("CurrencyRateChangeGenld","توليد سند تسعير ارز")
                ,new ParamConfig("CurrencyRateChangeAccountID","حساب تسعير ارز")

                //نحوه کنترل شماره سند یا عطف سند
                ,new ParamConfig("IsCheckOrderDocNo","چنانچه بين شماره رويدادها شماره خالي باشد اخطار داده شود")
                ,new ParamConfig("IgnoreDocKindForDocNoForBookAndTreasury","شماره ثبت مالي و دريافت و پرداخت  به تفكيك شعبه نباشد")
                ,new ParamConfig("IgnoreBankAccount","حذف و عدم نمايش حساب بانكي و موارد مرتبط")
                ,new ParamConfig("UseGenNo","نحوه استفاده از شماره سند و عطف سند",@"0:  هر روز يك سند در انتهاي سال چنانچه شماره اسناد مرتب نباشد از منوي مرتب سازي شماره اسناد شماره دهي مجدد انجام ميشود. فيلد شماره سند Genld.GenldNo.

1: به ازاي هر رويداد يك سند كه شش رقمي است و از 101001 شروع ميشود سه رقم اول روز سال كه از 101 شروع و سه رقم بعد  1 الي 999 شماره سند در روز است. فيلد شماره سند GenericDoc.GenNo و تخصيص با ثبت هر رويداد يا ctrl+f2 از مشاهده رويدادها

2: به انتخاب كاربر رويدادهاي مرتبط در يك روز در مشاهده رويدادها انتخاب و پس رسيدگي كردن با دكمه تخصيص شماره سند شماره دهي ميشود. ترتيب زماني بايد توسط كاربر رعايت شود و كليد كنترل شماره اسناد در مشاهده رويدادها وقتي ديده ميشود يعني خطاي وجود دارد و ميتواند موارد خطا را گزارش دهد. فيلد شماره سند GenericDoc.GenNo.

3: مانند 1 اما به جاي هر رويداد تمام رويدادهاي هم نوع در يك روز يك شماره شش رقمي ميگيرند

4: مانند 2 به موارد انتخابي كاربر به جاي شماره سند شماره عطف سند سريالي در فيلد GenericDoc.GenLdRefNo ثبت ميشود و در انتهاي سال با انتخاب از منوي مرتب سازي شماره اسناد با حفظ شماره عطف سند شماره سند دائمي به صورت سريالي در فيلد GenericDoc.GenNo قرار ميگيرد

5: مانند حالت 1 هر رويداد يك شماره اما شماره شش رقمي و به عنوان عطف سند در GenericDoc.GenLdRefNo  و در انتهاي سال با انتخاب از منوي مرتب سازي شماره اسناد با حفظ شماره عطف سند شماره سند دائمي به صورت سريالي در فيلد GenericDoc.GenNo قرار ميگيرد
","0")

                ,new ParamConfig("PrintDocRefNo","")
                ,new ParamConfig("PrintDetailLedger","")
                ,new ParamConfig("PrintDetailSubsi","")
                ,new ParamConfig("PrintDetailAmount","")
                ,new ParamConfig("PrintSummarizeItems","")
                ,new ParamConfig("PrintIgnoreSummarizeSingleItems","")
                ,new ParamConfig("PrintTabularGenLd","نحوه چاپ سند و ثبت مالي","جدولي با نمايش كد حسابها  که در این حالت افقي است وگرنه پلكاني با نمايش شرح حسابها در این حالت عمودی است\r\n",null)
                ,new ParamConfig("PrintOutlineAccounts","")

                ,new ParamConfig("DocPrintTabularGenLd","")
                ,new ParamConfig("DocPrintOutlineAccounts","")
                ,new ParamConfig("DocPrintDetailAmount","")
                ,new ParamConfig("DocPrintDetailLedger","")
                ,new ParamConfig("DocPrintDetailSubsi","")
                ,new ParamConfig("DocPrintSummarizeItems","")
                ,new ParamConfig("DocPrintIgnoreSummarizeSingleItems","")
                ,new ParamConfig("DocPrintTitle","")
                ,new ParamConfig("NotDocPrintDateTime","عدم چاپ تاريخ و زمان در حاشيه گزارشها و رويدادها")

                ,new ParamConfig("ShowReportPrintLargerText","نمايش پنل مربوط به چاپ زيرنويس با فونت بزرگتر")
                ,new ParamConfig("GenLdPrintDateTime","")
                ,new ParamConfig("DocPrintSubSb","")
                ,new ParamConfig("DocPrintOrder","ترتيب چاپ سطر ثبت مالي اگر 2 باشد مطابق ثبت و گرنه اول بدهكار و بعد بستانكار")
                ,new ParamConfig("DocPrintPlace","")

                ,new ParamConfig("DocPrintCenter","")
                ,new ParamConfig("DocPrintProject","")
                ,new ParamConfig("DocPrintDocGenldNo","")
                ,new ParamConfig("PrintGenLdNo","")
                ,new ParamConfig("UseDocRefNo","")
                ,new ParamConfig("LastStatementNo","")
                ,new ParamConfig("ViewDuration","")
                ,new ParamConfig("RoundAccountID","")
                ,new ParamConfig("RevenueAccountID", "شناسه سرگروه حساب در آمد جهت بستن حسابهاي موقت و پيش فرض گروه 6  در نظر گرفته ميشود", null, null)
                ,new ParamConfig("ExpenseAccountID", "شناسه سرگروه حساب هزينه جهت بستن حسابهاي موقت و پيش فرض گروه 7  در نظر گرفته ميشود", null, null)
                ,new ParamConfig("CostAccountID", "شناسه سرگروه حساب  بهاي تمام شده جهت بستن حسابهاي موقت و پيش فرض گروه 8  در نظر گرفته ميشود", null, null)
                ,new ParamConfig("DefaultYearID","")
                ,new ParamConfig("ApproveDate","")
                ,new ParamConfig("LockDate","")

               //کنترلهای رویدادها
                ,new ParamConfig("CheckAccountNature","كنترل ماهيت مانده حساب و تفصيلي هنگام تاييد رويدادها","","0")
                ,new ParamConfig("IsCheckOrderDocNo","چنانچه بين شماره رويدادها شماره خالي باشد اخطار داده شود")
                ,new ParamConfig("GenLdReviewOrderByID","با ورود به سيستم پنجره نرخ ارز باز شود")

                ,new ParamConfig("BankSubSbGroup_ID", "شناسه سر گروه بانك ها در ليست تفصيلي ها")
                ,new ParamConfig("CashSubSbGroup_ID","شناسه سر گروه صندوق ها در ليست تفصيلي ها")
                ,new ParamConfig("PersonSubSbGroupID","گروه تفصيلي اشخاص")
                ,new ParamConfig("HideSaveReport", "مخفي كردن دكمه اكسپورت محتواي گريدها و گزارشات")


                //پارامترهای مرتبظ با دریافت و پرداخت
                ,new ParamConfig("UseReverseGenldItemForDocItem", "گردش شخص در بدهكاران يا بستانكارن فاكتور با دريافت نقد يا پيش دريافت كامل ثبت شود","","")

                ,new ParamConfig("TaxRateGrouping", "امكان گروه بندي نرخ ها در جدول ماليات بر ارزش افزوده، و انتخاب گروه نرخ مالياتي براي كالاهاي مختلف","","0")
                ,new ParamConfig("TaxBookTradeStockID", "انبار جاري سيستم مالياتي")
                ,new ParamConfig("TaxBookPInvoiceInvDocKindID", "نوع رسيد فاكتور خريد سيستم مالياتي")
                ,new ParamConfig("TaxBookPRInvoiceInvDocKindID", "نوع حواله فاكتور برگشت از خريد سيستم مالياتي")
                ,new ParamConfig("TaxBookInvoiceInvDocKindID", "نوع حواله فاكتور فروش سيستم مالياتي")
                ,new ParamConfig("TaxBookRInvoiceInvDocKindID", "نوع رسيد فاكتور برگشت از فروش سيستم مالياتي")
                ,new ParamConfig("HasDocDefaultTax", "در سيستم مالياتي، مستند بصورت پيش فرض شامل ماليات بر ارزش افزوده باشد")
                ,new ParamConfig("HasTaxAlert", "نمايش اخطار اعتبار سنجي فرم هاي مالياتي")
                ,new ParamConfig("UseTranslation", "امكان ترجمه در هنگام اجراي برنامه با كليد كنترل و كليك موس بر روي عبارت")
                ,new ParamConfig("ShowTaxID", "نمايش شناسه مالياتي", @"برای نمایش ستون شناسه مالیاتی(در سيستم قانوني) در زمانی که سامانه مودیان در نرم افزار وجود ندارد.  این پارامتر در صورت وجود سامانه مودیان به صورت پيش فرض فعال ميشود", AppConfig.Instance().UseTaxGov ? "1" : "0")
            }.ToArray();
        }

        #endregion common

        #region کنترل گروهی دریافت و پرداخت

        /// <summary>
        /// True for exactly five journal types: Opening, Closing, EtcEnding, TempEnding and Ending.
        /// All four predicates are public static fields, so other code can replace them at run
        /// time.
        /// </summary>
        public static Func<EJournalType, bool> SelectClosingJournalType = x => x == EJournalType.Opening || x == EJournalType.Closing || x == EJournalType.EtcEnding || x == EJournalType.TempEnding || x == EJournalType.Ending;
        /// <summary>
        /// Delegates to UseAccType for each account type.
        /// </summary>
        public static Func<EAccountType, bool> SelectAccTypeFunc = x => UseAccType(x);
        /// <summary>
        /// Passes group 1 and the level to UseAccLevel.
        /// </summary>
        public static Func<EAccountLevel, bool> SelectAccLevelBialGrp1Func = x => UseAccLevel(1, x);
        /// <summary>
        /// Rejects levels whose integer value is below 4 before calling UseAccLevel. Because
        /// &amp;&amp; short-circuits, UseAccLevel is only asked about levels 4 and above. For
        /// example, level 3 returns false without calling it.
        /// </summary>
        public static Func<EAccountLevel, bool> SelectAccLevelBialGrp2Func = x => (int) x >= 4 && UseAccLevel(2, x);
        #endregion کنترل گروهی دریافت و پرداخت

        #region مدیریت پروژه و محل

        /// <summary>
        /// These titles are read from the Param store on every access and are never cached on the
        /// manager.
        /// </summary>
        public string CenterTitle => Param.GetParam("CenterTitle");
        public string CentersTitle => Param.GetParam("CentersTitle");
        public string ProjectTitle => Param.GetParam("ProjectTitle");
        public string ProjectsTitle => Param.GetParam("ProjectsTitle");

        #endregion مدیریت پروژه و محل
        private static ITreeFactory<CAccount> accountFactory;

        private static ITreeFactory<Kernel.CSubSb> subSbFactory;

        private static ITreeFactory<CPlace> placeFactory;

        private static ITreeFactory<CCenter> centerFactory;

        private static ITreeFactory<CProject> projectFactory;

        #region دقت و فرمت اعداد

        private static int decimalDigits;
        private static string decimalFormat = null;
        private static int currencyDecimalDigits;
        private static string currencyDecimalFormat = null;
        private string unitAmountDecimalFormat;
        private string qtyDecimalFormat;
        private bool? ignoreBankAccount = null;
        

        #endregion دقت و فرمت اعداد

        #region حساب پایه بانکها ، صندوقها و ... در تفضیلی ها
        private string viewStartDate;
        private string viewEndDate;
        private static ECurrency baseCurrencyType;

        #endregion حساب پایه بانکها ، صندوقها و ... در تفضیلی ها

        #region مالیاتی
        private static Dictionary<string, string> _docTypeTitle = null;

        private static List<TextValue> ttmsCountries = null;
        /// <summary>
        /// A single shared handler, created once during type initialization and never replaced.
        /// </summary>
        public static readonly CPersistableBizCustomizeHandler HandleBizCustomization = new CPersistableBizCustomizeHandler();
        /// <summary>
        /// Saves every attachment of every given document into path. It returns true if at least
        /// one file was written, and false for an empty list or for documents that have no
        /// attachments.
        /// </summary>
        public bool ExtractDocAttachment(List<CGenericDoc> Docs, string path)
        {
            bool result = false;
            //هر مدرکی تعدادی ضمیمه ممکن است داشته باشد
            //پس هر مدرک را یک بار می گیریم
            foreach (var doc in Docs)
            {
                // Loads attachments by document ID. A null or empty result skips that document.
                AttachmentList lstAtt = AttachmentList.Load(doc.ID);
                if (lstAtt != null && lstAtt.Count != 0)
                {
                    for (int i = 0; i < lstAtt.Count; i++)
                    {
                        // The folder is created only once an attachment is about to be saved, so
                        // no folder appears when nothing is written. If the folder already exists,
                        // the call just returns it.
                        DirectoryInfo directoryInfo = Directory.CreateDirectory(path);
                        // The name is the document type title, a space, the translated word and
                        // the document number, with no space before the number. A "-n" suffix is
                        // added only when the document has more than one attachment. For example,
                        // document 15 with two PDF files gives names ending "15-1.pdf" and
                        // "15-2.pdf", and with one file the name ends "15.pdf".
                        lstAtt[i].SaveToFile(Path.Combine(directoryInfo.FullName, doc.DocTypeTitle + " " + "شماره".Translate() + doc.DocNo + (lstAtt.Count > 1 ? "-" + (i + 1) : null) + lstAtt[i].FileExtension));
                        result = true;
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
