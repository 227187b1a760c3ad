/*
 * Startup wiring for the web host. Extension methods on IServiceCollection register SignalR, the
 * table-change subscription singletons, the entity caches and the business repositories. Extension
 * methods on IApplicationBuilder add the messenger middleware and start those subscriptions and
 * caches, naming the same subscription and cache types that the Add methods register.
 * AddCalrenorBizServices also resolves repositories from a temporary provider and, for each module
 * AppConfig enables, registers with the kernel manager a function that turns a view model into a
 * document entity. It also adds a handler that lists the default properties a DTO should carry.
 */
using System;
using System.Collections.Generic;
using Solvorio.AccessControl;
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Human;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Purchase;
using Solvorio.Sale;
using Solvorio.Treasury;
using Solvorio.WebData;
using Solvorio.WebData.Factories;
using Solvorio.WebData.Repositories;
using Solvorio.WebData.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using WebSolvorio.Infrastracture.SubscribeTableDependencies;
using WebSolvorio.Infrastracture.SubscribeTableDependencies.Model;
using WebSolvorio.Services;
using WebSolvorio.SubscribeTableDependencies;
using WebCommon;
using WebCommon.Cache;

namespace WebSolvorio.Infrastracture
{
    public static class ApplicationBuilderExtension
    {
        /// <summary>
        /// Adds MessengerMiddleware at the point in the pipeline where this is called, so where it
        /// sits among the other Use calls decides which requests reach it and in what order.
        /// </summary>
        public static void UseCalrenorMessanger(this IApplicationBuilder applicationBuilder)
        {
            applicationBuilder.UseMiddleware<MessengerMiddleware>();
        }

        public static void AddCalrenorSignalR(this IServiceCollection services)
        {
            // EnableDetailedErrors makes SignalR send exception details from hub methods back to
            // the calling client instead of a generic error message.
            services.AddSignalR(s => { s.EnableDetailedErrors = true; });
        }

        /// <summary>
        /// Singletons, so each table subscription exists once and is shared by
        /// UseCalrenorTableDependency and the caches.
        /// </summary>
        public static void AddCalrenorTableDependencyServices(this IServiceCollection services)
        {
            // Each type registered here is passed to UseSqlTableDependency below, and five of them
            // are also paired with a cache in UseCalrenorCacheServices.
            services.AddSingleton<SubscribeGenericDocTableDependency>();
            services.AddSingleton<SubscribeParamTableDependency>();
            services.AddSingleton<SubscribeUserParamTableDependency>();
            services.AddSingleton<SubscribeFYearTableDependency>();
            services.AddSingleton<SubscribeAppUserTableDependency>();
            services.AddSingleton<SubscribeRcvPayTableDependency>();
            services.AddSingleton<SubscribeTreeTableDependency>();
            services.AddSingleton<SubscribeStockTableDependency>();
            services.AddSingleton<SubscribeWageDocTableDependency>();
            services.AddSingleton<SubscribeWageCycleTableDependency>();
            services.AddSingleton<SubscribeEmployeeTableDependency>();
        }

        public static void UseCalrenorTableDependency(this IApplicationBuilder app)
        {
            try
            {
                // The connection string is read once from the HBFactory singleton and the same
                // value goes to every subscription.
                var xConnectionString = HBFactory.Instance().ConnectionString();
                app.UseSqlTableDependency<SubscribeGenericDocTableDependency>(xConnectionString);
                app.UseSqlTableDependency<SubscribeParamTableDependency>(xConnectionString);
                app.UseSqlTableDependency<SubscribeUserParamTableDependency>(xConnectionString);
                app.UseSqlTableDependency<SubscribeFYearTableDependency>(xConnectionString);
                app.UseSqlTableDependency<SubscribeAppUserTableDependency>(xConnectionString);
                app.UseSqlTableDependency<SubscribeTreeTableDependency>(xConnectionString);
                app.UseSqlTableDependency<SubscribeRcvPayTableDependency>(xConnectionString);
                app.UseSqlTableDependency<SubscribeStockTableDependency>(xConnectionString);
                app.UseSqlTableDependency<SubscribeWageDocTableDependency>(xConnectionString);
                app.UseSqlTableDependency<SubscribeWageCycleTableDependency>(xConnectionString);
                app.UseSqlTableDependency<SubscribeEmployeeTableDependency>(xConnectionString);
            }
            catch (Exception e)
            {
                // Only the prefixed message is carried over, e.g. a failure reading "Login failed"
                // surfaces as "TableDependency Error: Login failed", with no inner exception
                // attached; subscriptions started before the failing call have already run.
                throw new Exception("TableDependency Error: " + e.Message);
            }
        }

        public static void AddCalrenorCacheServices(this IServiceCollection services)
        {
            services.AddSingleton<CalrenorCacheService<CFYear>>();
            // The only cache built eagerly from an instance, because it needs the xIncludeDeleted:
            // true constructor argument; the container builds the other five itself.
            services.AddSingleton(new CalrenorCacheService<CAppUser>(xIncludeDeleted: true));
            services.AddSingleton<CalrenorCacheService<CStock>>();
            services.AddSingleton<CalrenorCacheService<CWageDoc>>();
            services.AddSingleton<CalrenorCacheService<CWageCycle>>();
            services.AddSingleton<CalrenorCacheService<IPerson>>();
        }

        public static void UseCalrenorCacheServices(this IApplicationBuilder app)
        {
            // Each cache is tied to the subscription for its table, and each type named here must
            // come from the registrations in AddCalrenorCacheServices and
            // AddCalrenorTableDependencyServices.
            app.UseCalrenorCache<CFYear, SubscribeFYearTableDependency, CalrenorCacheService<CFYear>>();
            app.UseCalrenorCache<CAppUser, SubscribeAppUserTableDependency, CalrenorCacheService<CAppUser>>();
            app.UseCalrenorCache<CStock, SubscribeStockTableDependency, CalrenorCacheService<CStock>>();
            app.UseCalrenorCache<CWageDoc, SubscribeWageDocTableDependency, CalrenorCacheService<CWageDoc>>();
            app.UseCalrenorCache<CWageCycle, SubscribeWageCycleTableDependency, CalrenorCacheService<CWageCycle>>();
            // IPerson is paired with the tree subscription, not with a person-named one.
            app.UseCalrenorCache<IPerson, SubscribeTreeTableDependency, CalrenorCacheService<IPerson>>();
        }

        /// <summary>
        /// Registers repositories, services and factories, then registers view-model-to-entity
        /// converters for each enabled module and a default-DTO-property handler; AppConfig flags
        /// decide which converters exist.
        /// </summary>
        public static void AddCalrenorBizServices(this IServiceCollection services)
        {
            // Called only for its side effect; the returned instance is discarded.
            WebDataMgr.Instance();

            // Makes IHttpContextAccessor available to the scoped repositories and services.
            services.AddHttpContextAccessor();

            // Scoped, so the application's provider gives each request its own repository
            // instances.
            services.AddScoped<IKernelRepository, KernelRepository>();
            services.AddScoped<IBookRepository, BookRepository>();
            services.AddScoped<ISaleRepository, SaleRepository>();
            services.AddScoped<IInventoryRepository, InventoryRepository>();
            services.AddScoped<ITreasuryRepository, TreasuryRepository>();
            services.AddScoped<ITaxBookRepository, TaxBookRepository>();
            services.AddScoped<IPersonRepository, PersonRepository>();
            services.AddScoped<IPurchaseRepository, PurchaseRepository>();
            services.AddScoped<IGoodRepository, GoodRepository>();
            services.AddScoped<IHumanRepository, HumanRepository>();
            services.AddScoped<ITaxGovRepository, TaxGovRepository>();

            services.AddScoped<ITaxGovInfoService, TaxGovInfoService>();

            // The document-type factories and the CSR service are singletons, one per application
            // provider.
            services.AddSingleton<IWebSaleDocTypeFactory, WebSaleDocTypeFactory>();
            services.AddSingleton<IWebPurchaseDocTypeFactory, WebPurchaseDocTypeFactory>();
            services.AddSingleton<IWebTreeTypeFactory, WebTreeTypeFactory>();

            services.AddSingleton<ICSRService, CSRService>();

            // BuildServiceProvider creates a separate provider from the registrations made so far.
            // The converters below close over repository instances resolved from this scope, so
            // every later conversion of a given document type goes through that one instance
            // rather than a per-request one.
            using (var scope = services.BuildServiceProvider().CreateScope())
            {
                var kernelRepository = scope.ServiceProvider.GetRequiredService<IKernelRepository>();

                #region Book

                if (AppConfig.Instance().UseBook)
                {
                    var bookService = scope.ServiceProvider.GetRequiredService<IBookRepository>();

                    // The key is the DocType of a fresh CJournal. The converter casts with "as",
                    // so a document of another type reaches the repository as null. "?.Result"
                    // blocks until the returned task completes and yields null if the call returns
                    // null.
                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(new CJournal().DocType, (vm, doc) => bookService
                            .ConvertViewModelToJournal(doc as CJournal, vm)
                            ?.Result);
                }

                #endregion

                #region Sale

                if (AppConfig.Instance().UseSale)
                {
                    var saleService = scope.ServiceProvider.GetRequiredService<ISaleRepository>();

                    // Four sale document types share one conversion method; unlike the other
                    // modules, these converters return the call's result directly without
                    // unwrapping Result.
                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(CSaleMgr.SaleDocTypeFactory.InvoiceType,
                            (vm, doc) => saleService.ConvertViewModelToSaleDoc(doc as CAbstractSaleDoc, vm));
                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(CSaleMgr.SaleDocTypeFactory.ProformaType,
                            (vm, doc) => saleService.ConvertViewModelToSaleDoc(doc as CAbstractSaleDoc, vm));
                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(CSaleMgr.SaleDocTypeFactory.RejectInvoiceType,
                            (vm, doc) => saleService.ConvertViewModelToSaleDoc(doc as CAbstractSaleDoc, vm));
                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(CSaleMgr.SaleDocTypeFactory.SaleOrderType,
                            (vm, doc) => saleService.ConvertViewModelToSaleDoc(doc as CAbstractSaleDoc, vm));

                    // Delivery permits and delivery sheets get converters only when their sale
                    // flags are on.
                    if (CSaleMgr.UseSaleDeliveryPermit)
                    {
                        CKernelMgr.Instance()
                            .RegisterConvertVmToEntityInDocInfo(CSaleMgr.SaleDocTypeFactory.DeliveryPermitType,
                                (vm, doc) => saleService.ConvertViewModelToSaleDoc(doc as CAbstractSaleDoc, vm));
                    }

                    if (CSaleMgr.UseSaleDeliverySheet)
                    {
                        CKernelMgr.Instance()
                            .RegisterConvertVmToEntityInDocInfo(CSaleMgr.SaleDocTypeFactory.DeliverySheetType,
                                (vm, doc) => saleService.ConvertViewModelToSaleDoc(doc as CAbstractSaleDoc, vm));
                    }
                }

                #endregion

                #region Inventory

                // Resolved outside the UseInventory check because the CPurchaseReq converter in
                // the Purchase region also uses it, even when inventory is disabled.
                var invService = scope.ServiceProvider.GetRequiredService<IInventoryRepository>();
                if (AppConfig.Instance().UseInventory)
                {
                    // Keys for the in-house documents come from the DocType of a CInvDoc whose
                    // InvDocType is set first, and the same EInvDocType is passed to the
                    // converter, so In and Out map to different keys and calls.
                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(new CInvDoc { InvDocType = EInvDocType.InHouseIn }.DocType,
                            (vm, doc) =>
                                invService.ConvertViewModelToInvDoc(doc as CInvDoc, vm, EInvDocType.InHouseIn)?.Result);

                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(new CInvDoc { InvDocType = EInvDocType.InHouseOut }.DocType,
                            (vm, doc) =>
                                invService.ConvertViewModelToInvDoc(doc as CInvDoc, vm, EInvDocType.InHouseOut)
                                    ?.Result);

                    // Incoming and outgoing requests share one method that takes no direction
                    // argument.
                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(CInventoryMgr.InvDocTypeFactory.InvReqInType,
                            (vm, doc) => invService.ConvertViewModelToInvRequest(doc as CInvReqBase, vm)?.Result);

                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(CInventoryMgr.InvDocTypeFactory.InvReqOutType,
                            (vm, doc) => invService.ConvertViewModelToInvRequest(doc as CInvReqBase, vm)?.Result);
                }

                #endregion

                #region Treasury

                if (AppConfig.Instance().UseTreasury)
                {
                    var treasuryService = scope.ServiceProvider.GetRequiredService<ITreasuryRepository>();

                    // Treasury converters are keyed by the CLR type itself rather than a DocType
                    // value.
                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(typeof(CRcv),
                            (vm, doc) => treasuryService.ConvertViewModelToRcv(doc as CRcv, vm)?.Result);

                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(typeof(CPay),
                            (vm, doc) => treasuryService.ConvertViewModelToPay(doc as CPay, vm)?.Result);

                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(typeof(CPayPermit),
                            (vm, doc) => treasuryService.ConvertViewModelToPayPermit(doc as CPayPermit, vm)?.Result);
                }

                #endregion

                #region Purchase

                if (AppConfig.Instance().UsePurchase)
                {
                    var purchaseService = scope.ServiceProvider.GetRequiredService<IPurchaseRepository>();

                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType,
                            (vm, doc) => purchaseService.ConvertViewModelToPurchaseDoc(doc as CAbstractPurchaseDoc, vm));
                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInquiryType,
                            (vm, doc) => purchaseService.ConvertViewModelToPurchaseDoc(doc as CAbstractPurchaseDoc, vm));
                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(
                            CPurchaseMgr.PurchaseDocTypeFactory.PurchaseRejectInvoiceType,
                            (vm, doc) => purchaseService.ConvertViewModelToPurchaseDoc(doc as CAbstractPurchaseDoc, vm));
                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseOrderType,
                            (vm, doc) => purchaseService.ConvertViewModelToPurchaseDoc(doc as CAbstractPurchaseDoc, vm)
                        );

                    // Purchase request complements get a converter only when both purchase and
                    // inventory are enabled.
                    if (AppConfig.Instance().UseInventory)
                    {
                        CKernelMgr.Instance()
                            .RegisterConvertVmToEntityInDocInfo(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseReqCompliment,
                                (vm, doc) => purchaseService.ConvertViewModelToPurchaseReqCompliment(
                                    doc as CPurchaseReqCompliment, vm)?.Result);
                    }

                    // One converter keyed by CPurchaseReq dispatches on the runtime type of the
                    // document it receives.
                    CKernelMgr.Instance()
                        .RegisterConvertVmToEntityInDocInfo(typeof(CPurchaseReq), (vm, doc) =>
                        {
                            // Tested first, so a document that matches both this type and
                            // CInvReqBase takes the purchase path.
                            if (doc is CPurchaseReq)
                            {
                                return purchaseService.ConvertViewModelToPurchaseRequest(doc as CPurchaseReq, vm)
                                    ?.Result;
                            }
                            else if (doc is CInvReqBase)
                            {
                                return invService.ConvertViewModelToInvRequest(doc as CInvReqBase, vm)?.Result;
                            }
                            else
                            {
                                // Anything else is treated as an in-house incoming inventory
                                // document; the cast yields null for objects that are not CInvDoc.
                                return invService.ConvertViewModelToInvDoc(doc as CInvDoc, vm, EInvDocType.InHouseIn)
                                    ?.Result;
                            }
                        });
                }

                #endregion

                // "+=" adds to any handlers already attached, so calling AddCalrenorBizServices
                // twice attaches this handler twice. A null xData throws on GetType.
                CalrenorWebExtensions.AddDefaultPropertiesToDtoMethod += xData =>
                {
                    var xType = xData.GetType();
                    var xProperties = new List<string>();
                    // Both checks can match: a type that is IPersistable and a GenericDocProxy
                    // yields ["ID", "DocStatus"].
                    if (xType.IsAssignableTo(typeof(IPersistable)))
                    {
                        xProperties.AddRange(new[] { "ID" });
                    }

                    if (xType.IsAssignableTo(typeof(GenericDocProxy)))
                    {
                        xProperties.AddRange(new[] { "DocStatus" });
                    }

                    // An empty array is returned when neither check matches.
                    return xProperties.ToArray();
                };
            }
        }
    }
}
