/*
 * Central manager for sales documents, reached as a lazily created singleton. Its static
 * constructor connects the sale good factory and a sale document factory to the market module. It
 * also registers invoice, reject-invoice and sale-order subjects with treasury, installs a
 * business handler in the kernel, and hooks session start to register a customer tree query.
 * Constructing an instance installs the document type factory and registers report footers and
 * views. Most members are static properties that read and write named settings through Param,
 * whose defaults and captions are declared in GetParams, or that resolve stored account IDs to
 * CAccount objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Reflection;
using NHibernate;
using NHibernate.Criterion;

using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.AccessControl;
using Solvorio.Messenger;
using Solvorio.Good;
using Solvorio.Tree;
using Solvorio.Market;
using Solvorio.Resource;
using Solvorio.Inventory;
using Solvorio.Treasury;



namespace Solvorio.Sale
{
    public partial class CSaleMgr
    {
        /// <summary>
        /// Process-wide singleton. Read without a lock on the fast path and created under
        /// CalrenorOther.CalrenorLockObject, so at most one instance is built even when first calls race.
        /// </summary>
        private static CSaleMgr instance;
        /// <summary>
        /// Injected sale good factory. While it is null, the GoodFactory getter falls back to
        /// loading one by reflection, and that result is not stored here.
        /// </summary>
        private static ISaleGoodFactory goodFactory;
        /// <summary>
        /// Cached document type factory, built lazily by the SaleDocTypeFactory getter and replaced
        /// only through its setter.
        /// </summary>
        private static ISaleDocTypeFactory saleDocTypeFactory;
        private static Object saleDocViewFactory;




        private Dictionary<String, Object[]> cache = new Dictionary<string, object[]>();

        /// <summary>
        /// Returns the shared manager. The first call builds it, which runs the constructor's
        /// factory and report registrations.
        /// </summary>
        public static CSaleMgr Instance()
        {
            // Fast path once the instance exists, so later callers never take the lock.
            if (instance != null)
                return instance;
            lock (CalrenorOther.CalrenorLockObject)
                return instance ?? (instance = new CSaleMgr());
        }
        /// <summary>
        /// Runs once, before the first access to any static or instance member. The wiring below
        /// therefore takes effect as soon as any code touches CSaleMgr.
        /// </summary>
        static CSaleMgr()
        {
            // Reading GoodFactory here may trigger the reflection load of Solvorio.SibGood. The
            // 'as' cast leaves the market module with null if the sale factory does not also
            // implement IGoodFactory.
            CMarketMgr.GoodFactory = GoodFactory as IGoodFactory;
            CMarketMgr.SaleDocFactory = new MarketSaleDocFactory();
            // Subject titles are read from settings at this moment, so the registered title
            // reflects the InvoiceTitle and SaleOrderTitle parameter values at type
            // initialization.
            CTreasuryMgr.RegisterStaredRcvSubject(InvoiceTitle, typeof(CInvoice));
            CTreasuryMgr.RegisterStaredPaySubject(InvoiceTitle, typeof(CInvoice));
            // Reject invoices are registered only as a pay subject and sale orders only as a
            // receive subject, while invoices are registered as both.
            CTreasuryMgr.RegisterStaredPaySubject(CSaleMgr.RejectInvoiceTitle, typeof(CRejectInvoice));
            CTreasuryMgr.RegisterStaredRcvSubject(CSaleMgr.SaleOrderTitle, typeof(CSaleOrder));

            // Adds the sale document handler to the kernel's chain of business customization
            // handlers.
            CKernelMgr.SetNextBizCustomizeHandler(new SaleDocBizHandler());
            

            // Subscribes on every type initialization, so the customer tree query task is
            // registered again each time a session starts, not just once per process.
            AccessMgr.Instance().SessionStarted += (s, e) =>
            {
                // The customer factory is looked up separately for the query and for each of the
                // three types. If no factory exists, '?.' makes the query return null and puts
                // null entries into the type array.
                HBFactory.Instance().RegisterQueryTask(new QueryTask<IPersonNode>("CustomerTree", dbs => CPersonMgr.GetFactory<ICustomer>()?.GetTreeListForUser(dbs, null, null, null, false), new Type[] { CPersonMgr.GetFactory<ICustomer>()?.NodeType, CPersonMgr.GetFactory<ICustomer>()?.LeafType, CPersonMgr.GetFactory<ICustomer>()?.BizType }));
            };
        }
        /// <summary>
        /// Public, so callers can construct extra instances beside the singleton, and each one
        /// repeats the registrations below.
        /// </summary>
        public CSaleMgr()
        {
            // The setter compares against the getter's result, so this first ensures a default
            // factory exists and has registered its doc infos. A plain CSaleDocTypeFactory is not
            // a strict subclass of itself, so the setter then leaves the existing factory in
            // place.
            SaleDocTypeFactory = new CSaleDocTypeFactory();
            RegisterReportFooter();
            RegisterReportViews();
        }
        /// <summary>
        /// Registers one footer per sale report under the SALE group, using the configurable
        /// document titles. Optional reports are registered only when their feature is enabled when
        /// this runs.
        /// </summary>
        public void RegisterReportFooter()
        {
            CReportFooter.Register("SALE", "rptProforma", CSaleMgr.ProformaTitle, "--------", CReportFooter.GeneralFooterItems("SaleDoc.GenericDoc"));
            CReportFooter.Register("SALE", "rptSaleOrder", CSaleMgr.SaleOrderTitle, "--------", CReportFooter.GeneralFooterItems("SaleDoc.GenericDoc"));
            // The delivery sheet footer exists only when the UseSaleDeliverySheet setting is
            // nonzero at construction time.
            if (CSaleMgr.UseSaleDeliverySheet)
                CReportFooter.Register("SALE", "rptDeliverySheet", CSaleMgr.DeliverySheetTitle, "--------", CReportFooter.GeneralFooterItems("SaleDoc.GenericDoc"));
            CReportFooter.Register("SALE", "rptInvoice", CSaleMgr.InvoiceTitle, "--------", CReportFooter.GeneralFooterItems("SaleDoc.GenericDoc"));
            // Bit test on the enabled document kinds. A second invoice footer is added only when
            // the Kind2 flag is set, and its title is the invoice title plus a translated suffix.
            if ((AccessMgr.Instance().UsedDocKind & (int)EDocKind.Kind2) > 0)
                CReportFooter.Register("SALE", "rptInvoice2", CSaleMgr.InvoiceTitle + " " + "شعبه 2".Translate(), "--------", CReportFooter.GeneralFooterItems("SaleDoc.GenericDoc"));
            CReportFooter.Register("SALE", "rptRejectInvoice", CSaleMgr.RejectInvoiceTitle, "--------", CReportFooter.GeneralFooterItems("SaleDoc.GenericDoc"));

        }

        /// <summary>
        /// Declares every sales setting with its key, caption, optional description and default
        /// value, returning a fresh array on each call. The keys must match the strings the
        /// properties below pass to Param. For example, SaleDocGenldHasItemsInfo reads the key
        /// HasSaleDocGenldHasItemsInfo, whose default here is 1.
        /// </summary>
        public static ParamConfig[] GetParams()
        {
            List<ParamConfig> pcol = new List<ParamConfig>();
            pcol.Add(new ParamConfig("DiscountToPercent", "تخفيف دو رقمي ذيل فاكتور به صورت درصد محاسبه شود", "", "0", null));
            pcol.Add(new ParamConfig("TaxOnDiscount", "تخفيف ذيل فاكتور در محاسبه ارزش افزوده لحاظ شود", "", "0", null));
            pcol.Add(new ParamConfig("InvoiceTitle", "عنوان فاكتور فروش", "", "", null));
            pcol.Add(new ParamConfig("SaleOrderTitle", "عنوان سفارش خريد", ""));
            pcol.Add(new ParamConfig("ProformaTitle", "عنوان پيش فاكتور", ""));
            pcol.Add(new ParamConfig("DeliverySheetTitle", "عنوان برگه تحويل", ""));
            pcol.Add(new ParamConfig("DeliveryPermitTitle", "عنوان مجوز تحويل", ""));
            // Declared with the key only, so it gets no caption or default. SaleDocPrintFont then
            // falls back to other values when this one is empty.
            pcol.Add(new ParamConfig("SaleDocPrintGoodFont"));

            pcol.Add(new ParamConfig("IgnoreInvoicePrintAmounts"));
            pcol.Add(new ParamConfig("IgnoreSaleDocGenld", "رويدادهاي مالي سيستم فروش توليد سند نكنند", "", "0", null));
            pcol.Add(new ParamConfig("SaleDocGenldPerRow", "براي سطر فاكتور ارتيكل جدا ثبت شود", "", "0", null));
            pcol.Add(new ParamConfig("HasSaleDocKindThreeGenld", "رويدادهاي مالي شعبه 3 سيستم فروش توليد سند كنند", "", "0", null));
            pcol.Add(new ParamConfig("HasSaleDocGenldHasItemsInfo", "جزئيات سطر فاكتور در ارتيكل سند درج شود", "", "1", null));

            pcol.Add(new ParamConfig("UseSaleGoodAccount", "", "", "0", null));
            pcol.Add(new ParamConfig("UseSaleDeliveryPermit", "استفاده از مجوز تحويل", "", "0", null));
            pcol.Add(new ParamConfig("UseSaleDeliverySheet", "استفاده از برگه تحويل", "", "0", null));
            pcol.Add(new ParamConfig("UseSaleBond", "استفاده از ضمانت نامه", "", "0", null));
            pcol.Add(new ParamConfig("UsePOSDevice", "استفاده از دستگاه پوز", "", "0", null));
            // The account ID settings default to 0, which means none set. Reading SaleAccount or
            // SaleDiscountAccount in that state throws, while the other account properties just
            // return their lookup result.
            pcol.Add(new ParamConfig("SaleAccountID", "معين فروش  كالا", "هنگام توليد سند اگر معين فروش در درخت كالا تعريف نشده بود از اين پارامتر جهت معين فروش كالا استفاده ميشود", "0", null));
            pcol.Add(new ParamConfig("SaleRejectAccountID", "معين برگشت از فروش  كالا", "هنگام توليد سند اگر معين برگشت از فروش در درخت كالا تعريف نشده بود از اين پارامتر جهت معين برگشت از فروش كالا استفاده ميشود", "0", null));
            pcol.Add(new ParamConfig("ExportAccountID", "معين صادرات  كالا", "در صورتيكه فاكتور تيك صادرات داشته باشد از  اين پارامتر بعنوان معين فروش استفاده ميشود", "0", null));
            pcol.Add(new ParamConfig("ExportRcvAccountID", "معين حساب دريافتني صادرات  كالا", "در صورتيكه فاكتور تيك صادرات داشته باشد از  اين پارامتر بعنوان معين حساب دريافتني استفاده ميشود", "0", null));
            pcol.Add(new ParamConfig("ExportPayAccountID", "معين حساب پرداختني صادرات  كالا", "در صورتيكه فاكتور تيك صادرات داشته باشد از  اين پارامتر بعنوان معين حساب پرداختني استفاده ميشود", "0", null));
            pcol.Add(new ParamConfig("ServiceRevenueAccountID", "معين فروش خدمات", "در صورتيكه كالا از نوع خدمات ياشد و معين فروش در درخت كالا تعريف نشده باشد از اين معين بعنوان معين فروش استفاده ميشود", "0", null));
            pcol.Add(new ParamConfig("ServiceRevenueRejectAccountID", "معين برگشت از فروش خدمات", "در صورتيكه كالا از نوع خدمات ياشد و معين برگشت از فروش در درخت كالا تعريف نشده باشد از اين معين بعنوان معين برگشت از فروش استفاده ميشود", "0", null));
            pcol.Add(new ParamConfig("SaleDiscountAccountID", "معين تخفيفات فروش", "", "0", null));
            pcol.Add(new ParamConfig("SaleDocLandscapePrinting", "", "", "0", null));

            pcol.Add(new ParamConfig("ShowSaleWeight", "نمايش وزن در سيستم فروش", "", "0", null));
            pcol.Add(new ParamConfig("ShowFactorTotalQty", "جمع تعداد در فاكتور و فهرست فاكتور", "", "0", null));
            // Default credit period for proformas, 30 unless changed. ProformaCreditDays reads it.
            pcol.Add(new ParamConfig("ProformaCreditDays", "تعداد روزهاي اعتبار پيش فاكتور به صورت پيش فرض", "", "30", null));

            pcol.Add(new ParamConfig("SaleDocAllowIdle", "امكان ابطال مستندات سيستم فروش", "", "0", null));
            pcol.Add(new ParamConfig("SaleDocReadOnlyAfterPrint", "", "", "0", null));
            pcol.Add(new ParamConfig("SaleDocReadOnlyAfterConfirm", "", "", "0", null));
            pcol.Add(new ParamConfig("SaleDocItemsEditableAfterConfirm", "", "", "0", null));
            pcol.Add(new ParamConfig("UseSalePackingPrice", "نمايش بهاي بسته بجاي بهاي واحد در ستون قيمت واحد فاكتور", "", "0", null));
            pcol.Add(new ParamConfig("UseSalePrice", "استفاده از ليست قيمت", "", "0", null));
            pcol.Add(new ParamConfig("SaleDocDefaultTax", "مستندات سيستم فروش به صورت پيش فرض شامل ارزش افزده مي شوند", "", "0", null));
            pcol.Add(new ParamConfig("IgnoreCopyAddressToSaleDocDelivery", "", "", "0", null));

            pcol.Add(new ParamConfig("ForceSaleDocDate", "چنانچه مقدار اين پارامتر 1 باشد كاربر نمي تواند تاريخ فاكتور را عوض كند", "", "10", null));
            pcol.Add(new ParamConfig("DayFromCreateInvoice", "اگر تعداد روز هايي كه از صدور فاكتور گذشته است، از اين پارامتر بيشتر شود نوتيفيكشن بدهد", "", "10", null));
            pcol.Add(new ParamConfig("DayFromLastPaidonInvoice", "اگر تعداد روز هايي كه از آخرين پرداخت روي فاكتور گذشته است ،از اين پارامتر بيشتر شود نوتيفيكشن بدهد", "", "0", null));
            pcol.Add(new ParamConfig("IsRemained", "نوتيفيكشن فاكتورهاي مانده دار ريالي", "", "0", null));
            pcol.Add(new ParamConfig("IsNotificationTodayOrder", "نوتيفيكشن تعداد سفارشهاي ثبت شده امروز", "", "0", null));
            pcol.Add(new ParamConfig("SaleRowDiscountPerUnit", "", "", "0", null));

            pcol.Add(new ParamConfig("SaleRcvAccountID", "حسابهاي دريافتني", "", "0", null));
            pcol.Add(new ParamConfig("SalePayAccountID", "حسابهاي پرداختني", "", "0", null));
            pcol.Add(new ParamConfig("SaleDocDefaultKind", "پيش فرض شعبه 1 و 2 براي كليه مستندات فروش", "", "0", null));
            // The description lists the numeric codes 1 to 8 accepted for this setting. The
            // default is 6.
            pcol.Add(new ParamConfig("SaleDocDefaultSarfaslType", "پيش فرض سرفصل فروش در فاكتور فروش", "1 مواد اوليه 2 دارايي ها 3 خدمت 4 ضايعات 5 كالاي بازرگاني 6 محصول توليدي 7 ملزومات 8 ساير", "6", null));
            pcol.Add(new ParamConfig("SaleDocDefaultCurrency", "پيش فرض ارز براي كليه مستندات فروش", "", "0", null));
            pcol.Add(new ParamConfig("SaleOrderInvDocAutoGen", " توليد خودكار حواله انبار از سفارش فروش", "", "0", null));
            pcol.Add(new ParamConfig("SaleOrderInvDocKindID", "نوع حواله انبار كه از سفارش فروش به صورت خودكار توليد ميشود", "شناسه نوع رسيد و حواله", "0", null));

            // Used together with SaleOrderInvDocAutoGen and SaleOrderInvDocKindID when inventory
            // documents are generated from sale orders.
            pcol.Add(new ParamConfig("SaleInvDocStockID", "انبار مربوط به حواله كه از سفارش فروش به صورت خودكار توليد ميشود", "شناسه انبار", "0", null));
            return pcol.ToArray();

        }


        public IDoc WheatDocInfo { get; set; }
        public IDoc WheatRcvDocInfo { get; set; }
        /// <summary>
        /// Returns the injected factory if one was set. Otherwise it loads Solvorio.SibGood by
        /// reflection and calls its static Instance method. If the assembly, type or method is
        /// missing, this throws.
        /// </summary>
        public static ISaleGoodFactory GoodFactory
        {
            // Has no side effects when a factory was injected. Otherwise every read repeats
            // Assembly.Load and the reflective Instance call, and also the biz factory
            // registration when the good tree is not single.
            get
            {
                if (goodFactory != null)
                    return goodFactory;
                ISaleGoodFactory factory = (ISaleGoodFactory)Assembly.Load("Solvorio.SibGood").GetType("Solvorio.SibGood.CSaleGoodFactory").GetMethod("Instance").Invoke(null, null);
                // With separate good trees, the sale factory must be registered with the good tree
                // factory so sale-specific nodes and leaves are created.
                if (!CGoodMgr.UseSingleTree)
                    CTreeFactory<IGoodNode, IGoodLeaf, IGood>.RegisterBizFactory(factory);
                return factory;
            }
            // Accepts the value only if CanInjectOn approves it against the current factory, which
            // may be the reflected one. A rejected value is silently ignored.
            set
            {
                if (value.CanInjectOn(GoodFactory))
                {
                    goodFactory = value;
                    if (!CGoodMgr.UseSingleTree)
                        CTreeFactory<IGoodNode, IGoodLeaf, IGood>.RegisterBizFactory(goodFactory);
                }
                // Runs even when the injection was rejected, so the market module always ends up
                // pointing at whatever GoodFactory now returns.
                CMarketMgr.GoodFactory = GoodFactory as IGoodFactory;
            }
        }
        public static ISaleDocTypeFactory SaleDocTypeFactory
        {
            // Lazily builds the default factory and registers both its document infos and good
            // document reference infos before returning it, so callers always get a registered
            // factory.
            get
            {
                if (saleDocTypeFactory != null)
                    return saleDocTypeFactory;
                saleDocTypeFactory = new CSaleDocTypeFactory();
                saleDocTypeFactory.RegisterDocInfos();
                saleDocTypeFactory.RegisterGoodDocRefInfos();
                return saleDocTypeFactory;
            }
            set
            {
                // Only a strict subclass of the current factory's type may replace it. Same-type
                // or unrelated factories are ignored without error, so a replacement can only
                // specialize further.
                if (!value.GetType().IsSubclassOf(CSaleMgr.SaleDocTypeFactory.GetType()))
                    return;
                saleDocTypeFactory = value;
                value.RegisterDocInfos();
                value.RegisterGoodDocRefInfos();
            }
        }
        
        /// <summary>
        /// Maps a document class, or any class derived from it, to its type code. Checks run in
        /// order and the first match wins. Unknown types and null fall back to the invoice code,
        /// because IsAssignableFrom returns false for null.
        /// </summary>
        public static string DocType(Type type)
        {
            if (typeof(CInvoice).IsAssignableFrom(type))
                return CInvoice.DOC_TYPE;
            if (typeof(CSaleOrder).IsAssignableFrom(type))
                return CSaleOrder.DOC_TYPE;
            if (typeof(CRejectInvoice).IsAssignableFrom(type))
                return CRejectInvoice.DOC_TYPE;
            if (typeof(CDeliveryPermit).IsAssignableFrom(type))
                return CDeliveryPermit.DOC_TYPE;
            if (typeof(CDeliverySheet).IsAssignableFrom(type))
                return CDeliverySheet.DOC_TYPE;
            if (typeof(CProforma).IsAssignableFrom(type))
                return CProforma.DOC_TYPE;
            return CInvoice.DOC_TYPE;
        }
        /// <summary>
        /// Same mapping as DocType but returns the configurable display title. The check order
        /// differs from DocType, which matters only if one of these classes derives from another.
        /// </summary>
        public static string DocTypeTitle(Type type)
        {
            if (typeof(CDeliveryPermit).IsAssignableFrom(type))
                return DeliveryPermitTitle;
            if (typeof(CDeliverySheet).IsAssignableFrom(type))
                return DeliverySheetTitle;
            if (typeof(CProforma).IsAssignableFrom(type))
                return ProformaTitle;
            if (typeof(CRejectInvoice).IsAssignableFrom(type))
                return RejectInvoiceTitle;
            if (typeof(CSaleOrder).IsAssignableFrom(type))
                return SaleOrderTitle;
            return InvoiceTitle;
        }

        /// <summary>
        /// Plural list titles, built by prefixing the translated list word to the singular title.
        /// For example, a CProforma type yields that prefix followed by ProformaTitle.
        /// </summary>
        public static string PluralDocTypeTitle(Type type)
        {
            if (typeof(CDeliveryPermit).IsAssignableFrom(type))
                return DeliveryPermitsTitle;
            if (typeof(CDeliverySheet).IsAssignableFrom(type))
                return DeliverySheetsTitle;
            if (typeof(CProforma).IsAssignableFrom(type))
                return ProformasTitle;
            if (typeof(CRejectInvoice).IsAssignableFrom(type))
                return RejectInvoicesTitle;
            if (typeof(CSaleOrder).IsAssignableFrom(type))
                return SaleOrdersTitle;
            return InvoicesTitle;
        }

        public static string InvoicesTitle
        {
            get { return "فهرست ".Translate() + InvoiceTitle; }
        }

        public static string InvoiceTitle
        {
            // Uses the InvoiceTitle setting when it is nonempty, else the translated built-in
            // title. The value is read on every access, so a changed setting shows up immediately.
            get { return Param.GetParam("InvoiceTitle", true).IfEmpty("فاكتور فروش".Translate()); }
        }

        public static string RejectInvoicesTitle
        {
            get { return "فهرست ".Translate() + RejectInvoiceTitle; }
        }

        public static string RejectInvoiceTitle
        {
            // Unlike the other titles, this one has no setting behind it and is always the
            // translated built-in text.
            get { return "برگشت از فروش".Translate(); }
        }

        public static string SaleOrdersTitle
        {
            get { return "فهرست ".Translate() + SaleOrderTitle; }
        }

        public static string SaleOrderTitle
        {
            get { return Param.GetParam("SaleOrderTitle", true).IfEmpty("سفارش فروش".Translate()); }
        }

        public static string ProformasTitle
        {
            get { return "فهرست ".Translate() + ProformaTitle; }
        }

        public static string ProformaTitle
        {
            get { return Param.GetParam("ProformaTitle", true).IfEmpty("پيش فاكتور".Translate()); }
        }

        public static string DeliverySheetsTitle
        {
            get { return "فهرست ".Translate() + DeliverySheetTitle; }
        }

        public static string DeliverySheetTitle
        {
            get { return Param.GetParam("DeliverySheetTitle", true).IfEmpty("برگه تحويل".Translate()); }
        }

        public static string DeliveryPermitsTitle
        {
            get { return "فهرست ".Translate() + DeliveryPermitTitle; }
        }

        public static string DeliveryPermitTitle
        {
            get { return Param.GetParam("DeliveryPermitTitle", true).IfEmpty("مجوز تحويل".Translate()); }
        }


        /// <summary>
        /// Three-step fallback: the sale-specific font setting, then the general report header
        /// font, then a fixed font string. The setter writes only the sale-specific key, so
        /// clearing it exposes the fallbacks again.
        /// </summary>
        public static string SaleDocPrintFont
        {
            get
            {
                string var = Param.GetParam("SaleDocPrintGoodFont", true);
                if (!var.Empty())
                    return var;
                var = Param.GetParam("DefaultReportHeaderFont", true);
                if (!var.Empty())
                    return var;
                return "Badr; 10; Bold";
            }
            set
            {
                Param.SetParam("SaleDocPrintGoodFont", value);
            }
        }
        /// <summary>
        /// Convert.ToBoolean on an int is true for any nonzero value. Some other flags test '&gt;
        /// 0' instead, so a stored -1 reads as true here but false for IgnoreSaleDocGenld.
        /// </summary>
        public static bool IgnoreInvoicePrintAmounts { get { return Convert.ToBoolean(Param.GetIntParam("IgnoreInvoicePrintAmounts", true)); } }
        public static bool IgnoreSaleDocGenld
        {
            get { return Param.GetIntParam("IgnoreSaleDocGenld", true) > 0; }
            // Stores the flag as the strings 1 or 0, matching the integer parsing used by the
            // getter.
            set { Param.SetParam("IgnoreSaleDocGenld", (value ? "1" : "0")); }
        }
        public static bool SaleDocGenldPerRow
        {
            get { return Param.GetIntParam("SaleDocGenldPerRow", true) > 0; }
        }
        public static bool HasSaleDocKindThreeGenld
        {
            get { return Param.GetIntParam("HasSaleDocKindThreeGenld", true) > 0; }
            set { Param.SetParam("HasSaleDocKindThreeGenld", (value ? "1" : "0")); }
        }

        public static bool DiscountToPercent
        {
            get { return Param.GetIntParam("DiscountToPercent", true) > 0; }
        }
        /// <summary>
        /// The property name drops the Has prefix, but the setting key keeps it. Both the key here
        /// and the one in GetParams must stay in step.
        /// </summary>
        public static bool SaleDocGenldHasItemsInfo
        {
            get { return Param.GetIntParam("HasSaleDocGenldHasItemsInfo", true) > 0; }
        }
        /// <summary>
        /// Inverse view of IgnoreSaleDocGenld. The setter writes the inverted value to the same
        /// setting, so the two properties never disagree.
        /// </summary>
        public static bool HasSaleDocGenld
        {
            get { return !IgnoreSaleDocGenld; }
            set { IgnoreSaleDocGenld = (!value); }
        }
        public static bool UseSaleGoodAccount
        {
            get { return Convert.ToBoolean(Param.GetIntParam("UseSaleGoodAccount", true)); }
        }
        public static bool UseSaleDeliveryPermit
        {
            get { return Convert.ToBoolean(Param.GetIntParam("UseSaleDeliveryPermit", true)); }
        }
        public static bool UseSaleDeliverySheet
        {
            get { return Convert.ToBoolean(Param.GetIntParam("UseSaleDeliverySheet", true)); }
        }
        public static bool UseSaleBond
        {
            // Requires both a Persian culture in the application config and a nonzero UseSaleBond
            // setting. With any other culture, the setting has no effect.
            get { return AppConfig.Instance(false).CultureIsFa && Convert.ToBoolean(Param.GetIntParam("UseSaleBond", true)); }
        }

        /// <summary>
        /// Resolves the stored SaleAccountID to an account. When nothing resolves, it throws a
        /// translated message asking the user to set the sale account, so ledger code can rely on a
        /// non-null result.
        /// </summary>
        public static CAccount SaleAccount
        {
            get
            {
                CAccount result = Param.GetCachedParam<CAccount>("SaleAccountID", false);
                if (result == null)
                    throw new Exception("در تنظيمات حساب فروش را مشخص نماييد.".Translate());
                return result;
            }
            set
            {
                // Stores the account's ID, or 0 when given null, which clears the setting.
                CSaleMgr.SaleAccountID = value != null ? value.ID : 0;
            }
        }
        /// <summary>
        /// Unlike SaleAccount, returns null instead of throwing when no reject account is
        /// configured, so callers must handle null.
        /// </summary>
        public static CAccount SaleRejectAccount
        {
            get
            {
                return Param.GetCachedParam<CAccount>("SaleRejectAccountID", false);
            }
            set
            {
                CSaleMgr.SaleRejectAccountID = value != null ? value.ID : 0;
            }
        }
        /// <summary>
        /// Raw ID behind SaleAccount. Setting it writes the integer as a string setting.
        /// </summary>
        public static int SaleAccountID
        {
            get
            {
                return Param.GetIntParam("SaleAccountID", true);
            }
            set
            {
                Param.SetParam("SaleAccountID", value.ToString());
            }
        }
        public static int SaleRejectAccountID
        {
            get
            {
                return Param.GetIntParam("SaleRejectAccountID", true);
            }
            set
            {
                Param.SetParam("SaleRejectAccountID", value.ToString());
            }
        }

        /// <summary>
        /// May be null when unset. Per the setting's description, it is meant for invoices marked
        /// as exports.
        /// </summary>
        public static CAccount ExportAccount
        {
            get
            {
                return Param.GetCachedParam<CAccount>("ExportAccountID", false);
            }
            set
            {
                CSaleMgr.ExportAccountID = value != null ? value.ID : 0;
            }
        }
        public static int ExportAccountID
        {
            get
            {
                return Param.GetIntParam("ExportAccountID", true);
            }
            set
            {
                Param.SetParam("ExportAccountID", value.ToString());
            }
        }

        /// <summary>
        /// Export receivable account, resolved like the other optional accounts and null when
        /// unset.
        /// </summary>
        public static CAccount ExportRcvAccount
        {
            get
            {
                return Param.GetCachedParam<CAccount>("ExportRcvAccountID", false);
            }
            set
            {
                CSaleMgr.ExportRcvAccountID = value != null ? value.ID : 0;
            }
        }
        public static int ExportRcvAccountID
        {
            get
            {
                return Param.GetIntParam("ExportRcvAccountID", true);
            }
            set
            {
                Param.SetParam("ExportRcvAccountID", value.ToString());
            }
        }
        /// <summary>
        /// Export payable account, resolved like the other optional accounts and null when unset.
        /// </summary>
        public static CAccount ExportPayAccount
        {
            get
            {
                return Param.GetCachedParam<CAccount>("ExportPayAccountID", false);
            }
            set
            {
                CSaleMgr.ExportPayAccountID = value != null ? value.ID : 0;
            }
        }
        public static int ExportPayAccountID
        {
            get
            {
                return Param.GetIntParam("ExportPayAccountID", true);
            }
            set
            {
                Param.SetParam("ExportPayAccountID", value.ToString());
            }
        }

        /// <summary>
        /// Account for service goods, used when the good tree defines none according to the
        /// setting's description. Null when unset.
        /// </summary>
        public static CAccount ServiceRevenueAccount
        {
            get
            {
                return Param.GetCachedParam<CAccount>("ServiceRevenueAccountID", false);
            }
            set
            {
                CSaleMgr.ServiceRevenueAccountID = value != null ? value.ID : 0;
            }
        }
        
        /// <summary>
        /// Reject counterpart of ServiceRevenueAccount, also null when unset.
        /// </summary>
        public static CAccount ServiceRevenueRejectAccount
        {
            get
            {
                return Param.GetCachedParam<CAccount>("ServiceRevenueRejectAccountID", false);
            }
            set
            {
                CSaleMgr.ServiceRevenueRejectAccountID = value != null ? value.ID : 0;
            }
        }
        public static int ServiceRevenueAccountID
        {
            get
            {
                return Param.GetIntParam("ServiceRevenueAccountID", true);
            }
            set
            {
                Param.SetParam("ServiceRevenueAccountID", value.ToString());
            }
        }
        public static int ServiceRevenueRejectAccountID
        {
            get
            {
                return Param.GetIntParam("ServiceRevenueRejectAccountID", true);
            }
            set
            {
                Param.SetParam("ServiceRevenueRejectAccountID", value.ToString());
            }
        }

        /// <summary>
        /// Throws a translated message when the discount account is not configured, like
        /// SaleAccount, so discount postings never proceed without an account.
        /// </summary>
        public static CAccount SaleDiscountAccount
        {
            get
            {
                CAccount result = Param.GetCachedParam<CAccount>("SaleDiscountAccountID", false);
                if (result == null)
                    throw new Exception("در تنظيمات حساب تخفيفات فروش را مشخص نماييد.".Translate());
                return result;
            }
            set
            {
                CSaleMgr.SaleDiscountAccountID = value != null ? value.ID : 0;
            }
        }
        public static int SaleDiscountAccountID
        {
            get
            {
                return Param.GetIntParam("SaleDiscountAccountID", true);
            }
            set
            {
                Param.SetParam("SaleDiscountAccountID", value.ToString());
            }
        }
        /// <summary>
        /// Any nonzero stored value turns landscape printing on.
        /// </summary>
        public static bool SaleDocLandscapePrinting { get { return Convert.ToBoolean(Param.GetIntParam("SaleDocLandscapePrinting", true)); } }

        public static bool ShowSaleWeight
        {
            get { return Convert.ToBoolean(Param.GetIntParam("ShowSaleWeight", true)); }
            set { Param.SetParam("ShowSaleWeight", value ? "1" : "0"); }
        }
        public static bool ShowFactorTotalQty
        {
            get { return Convert.ToBoolean(Param.GetIntParam("ShowFactorTotalQty", true)); }
            set { Param.SetParam("ShowFactorTotalQty", value ? "1" : "0"); }
        }
        /// <summary>
        /// Looks up the receive subject registered for CInvoice in the static constructor.
        /// InvoicePaySbj does the same for the pay subject.
        /// </summary>
        public static CRcvSbj InvoiceRcvSbj { get { return CTreasuryMgr.GetStaredRcvSbj(typeof(CInvoice)); } }
        public static CPaySbj InvoicePaySbj { get { return CTreasuryMgr.GetStaredPaySbj(typeof(CInvoice)); } }

        /// <summary>
        /// Plain integer setting. Declared in GetParams with default 30. Any integer, including 0
        /// or negative, is stored as given.
        /// </summary>
        public static int ProformaCreditDays
        {
            get { return Param.GetIntParam("ProformaCreditDays", true); }
            set { Param.SetParam("ProformaCreditDays", value.ToString()); }
        }
        public static bool SaleDocAllowIdle
        {
            // Also true whenever the application config enables UseTaxGov. In that mode, setting
            // this to false still reads back true.
            get { return Param.GetIntParam("SaleDocAllowIdle", true) > 0 || AppConfig.Instance(false).UseTaxGov; }
            set { Param.SetParam("SaleDocAllowIdle", value ? "1" : "0"); }
        }
        public static bool SaleDocReadOnlyAfterPrint
        {
            // Read-only-after-print flag: any positive stored value turns it on, and zero or
            // negative values read as false.
            get { return Param.GetIntParam("SaleDocReadOnlyAfterPrint", true) > 0; }
            set { Param.SetParam("SaleDocReadOnlyAfterPrint", value ? "1" : "0"); }
        }
        public static bool SaleDocReadOnlyAfterConfirm
        {
            // Same '> 0' rule as the print flag. The setter stores 1 or 0.
            get { return Param.GetIntParam("SaleDocReadOnlyAfterConfirm", true) > 0; }
            set { Param.SetParam("SaleDocReadOnlyAfterConfirm", value ? "1" : "0"); }
        }

    }
}
