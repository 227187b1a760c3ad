/*
 * Provides the market (point-of-sale) sales module's central services: it declares the module's
 * parameters with their defaults, wraps parameter reads and writes as typed properties, runs
 * schema migrations, drives a PC-POS card reader, searches customers and prints thermal receipts.
 * Most settings are thin wrappers over Param.GetIntParam, SetParam or GetCachedParam and keep no
 * copy of their own, except USEPOSDevice and ClientID, which keep their value after the first
 * read. A card payment runs in a fixed order: StartPurchasePOSDevice calls ConfigurationPcPOS,
 * which copies the selected _PosDevice's settings into private fields. PurchaseInitialization and
 * TransactionMediaInitialization then push those fields into the PcPosFactory before the purchase
 * call. RptPrintFactor builds a Stimulsoft report for each configured thermal printer and prints
 * it the requested number of times, capped at five.
 */
using Solvorio.AccessControl;
using Stimulsoft.Report;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Person;
using Solvorio.Good;
using SSP1126.PcPos.BaseClasses;
using SSP1126.PcPos.Infrastructure;
using NHibernate;
using NHibernate.Type;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Solvorio.Market
{
    /// <summary>
    /// Instance members such as the POS device state, ClientID and some settings are reached
    /// through the shared object returned by Instance(). Static members are used without an
    /// instance.
    /// </summary>
    public class CMarketMgr
    {
        public static bool UseWpfForm { get; set; }

        /// <summary>
        /// The value is stored as an integer under the UseImportSaleDoc parameter, and 0 means no
        /// import format. The property casts the stored integer without checking its range, so an
        /// unlisted number becomes an unnamed enum value.
        /// </summary>
        public enum EImportSaleDoc
        {
            None = 0,
            Digikala = 1,
            IELTS = 2,
        }

        /// <summary>
        /// Each entry gives a parameter key, a description, optional help text and, for some keys,
        /// a default value, for example "1" for TaxGovDocPatterns and "0" for the sale agent flags.
        /// The properties below look values up by these literal keys, so a renamed key here must
        /// also be renamed in its property.
        /// </summary>
        public static ParamConfig[] GetParams()
        {
            return new ParamConfig[]
            {
                new ParamConfig("TaxGovDocPatterns","الگوهاي صورتحساب كه پيش فرض 1 يعني فروش است و ساير را با كاما جدا كنيد","1 فروش 2 فروش ارز 3 طلا جواهر پلاتين 4 پيمانكاري 5 قبوض خدماتي 6 بليط هواپيما 7 صادرات","1"),
                new ParamConfig("TaxOnDiscount","تخفيف ذيل فاكتور در محاسبه ارزش افزوده لحاظ شود",""),
                new ParamConfig("MarketCustomerID","مشتري پيش فرض ايجاد فاكتورهاي نقدي",""), 
                new ParamConfig("MarketCustomerNodeID","گروه مشتري هايپر ماركت كه در تنظيمات انتخاب ميشود",""),
                new ParamConfig("MarketRcvCashMethodID","روش دريافت نقدي صندوق",""), 
                new ParamConfig("MarketRcvCardMethodID","روش دريافت كارت صندوق",""),
                new ParamConfig("WebApiOnlineRcvMethodID","روش دريافت اينترنتي","جهت اتصال سيستم مالي به اي پي اي ووكامرس"), 
                new ParamConfig("MarketPayCashMethodID","روش پرداخت نقدي صندوق",""),
                new ParamConfig("MarketPayCardMethodID","روش پرداخت كارت صندوق",""),
                new ParamConfig("WebApiOnlinePayMethodID","روش پرداخت اينترنتي","جهت اتصال سيستم مالي به اي پي اي ووكامرس"),
                new ParamConfig("MarketInvoiceShippingApxRefID","هزينه حمل فاكتور هايپر ماركت از اقلام ذيل فاكتور",""),
                new ParamConfig("MarketInvoiceShowApx","",""),
                new ParamConfig("MarketInvoiceShowDiscount","نمايش تخفيف در فاكتور هايپر ماركت"),
                new ParamConfig("MarketAutoPrintFactor","",""),  
                new ParamConfig("MarketInAdjust","",""),
                new ParamConfig("UseDailyDocNo","شماره فاكتور فروش و برگشت از فروش به صورت روزانه محاسبه شود","" ),
                new ParamConfig("ValidateMarketSaleDoc","وقتي فعال باشد در فاكتور ماركت اعتبار سنجي تغييرات كالاها و قيمت انجام ميشود","" ),
                new ParamConfig("ShipmentGoodID","كالاي هزينه حمل",""),
                new ParamConfig("UseDeliveryAgent","استفاده از پيك",""),
                new ParamConfig("UseImportSaleDoc","امکان اكسل فاكتور اختصاصي: 1 ديجي كالا 2 موسسه نمونه","موسسه نمونه:\r\nستونهاي فايل اكسل ( سطر اول عنوان) :  نام  ، نام خانوادگي ، همراه ، عنوان كالا / خدمت ، توضيح سطر ، مبلغ  ، تاريخ ، شماره مدرك پرداخت\r\nفاكتور ها با يك مشتري پيش فرض و كالا در صورت عدم وجود با واحد عدد ايجاد ميشود و به تعداد 1 مبلغ سطر\r\nاگر كد پرداخت تكراري باشد هم كد ها يك فاكتور ميشود\r\nاگر سطر مبلغ نداشته باشد با في 1 ريال و تخفيف يك ريال ثبت ميشد\r\nمبلغ دريافتي در خود فاكتور به صورت روش دريافت تنظيم شده ثبت ميشود لذا پارامتر هاي مشتري پيش فرض، گروه كالا، روش نقدي كه احتمالا تفصيلي بانك ان ست شود مورد نيازد است"),
                new ParamConfig("DefatltImportGoodNodeID","گروه ايجاد كالا در خواندن فايل  فاكتور ديجي كالا و موسسه نمونه",""),
                new ParamConfig("UseSaleAgent","استفاده از عامل فروش در سيستم فروش","","0"),
                new ParamConfig("SaleAgentAccountID","معين بدهكار عوامل فروش",""),
                new ParamConfig("ISaleAgentUseUser","تعريف كاربر براي عامل فروش","","0"),
                new ParamConfig("SaleAgentRequired","عامل فروش در فاكتور الزامي است","","0"),
                new ParamConfig("DigiKalaSaleAgentID","عامل فروش ديجي کالا",""),
                new ParamConfig("UseMarketPager","استفاده از پيجر در سيستم هايپرمارکت","")
            };
        }
        
        #region Tax
        /// <summary>
        /// Parses the comma-separated parameter and trims each entry. Entries that are not
        /// integers, or that are not defined ETaxGovDocInp values, are dropped, and order and
        /// duplicates are kept. For example, "1, 3,x" gives the values for 1 and 3 if both are
        /// defined, and "x" is dropped. The result is null when the parameter is absent and an
        /// empty array when no entry is valid.
        /// </summary>
        public ETaxGovDocInp[] TaxGovDocPatterns
        {
            get
            {
                string str = Param.GetParam("TaxGovDocPatterns");
                if (str == null)
                    return null;
                var items = str.Split(',').Select(x =>
                {
                    int i;
                    if (int.TryParse(x.Trim(), out i) && Enum.IsDefined(typeof(ETaxGovDocInp), i))
                        return (int?)i;
                    return null;
                }).Where(x => x != null).Select(x => (ETaxGovDocInp)x.Value);
                return items.ToArray();
            }
        }

        /// <summary>
        /// Goes through the shared instance because TaxGovDocPatterns is an instance property. A
        /// null pattern list counts as false.
        /// </summary>
        public static bool HasGoldPattern
        {
            get
            {
                var items = CMarketMgr.Instance().TaxGovDocPatterns;
                if (items == null)
                    return false;
                return items.Any(x => x == ETaxGovDocInp.Gold);
            }
        }


        #endregion

        #region SaleAgent
        /// <summary>
        /// Both accessors forward to CPersonMgr, so setting the value here also changes what the
        /// person module sees.
        /// </summary>
        public static bool UseSaleAgent
        {
            get { return CPersonMgr.UseSaleAgent; }
            set { CPersonMgr.UseSaleAgent = value; }
        }
        /// <summary>
        /// Returns false when CPersonMgr has no AgentFactory.
        /// </summary>
        public static bool SaleAgentUseUser 
        {
            get
            {
                return CPersonMgr.AgentFactory?.UseUser ?? false;
            }
        }
        /// <summary>
        /// The requirement always holds while AccessMgr.UseMarketAsVaset is true, whatever the
        /// stored value. So the setter, which writes 1 or 0, cannot turn the requirement off in
        /// that mode.
        /// </summary>
        public static bool SaleAgentRequired
        {
            get
            {
                return AccessMgr.UseMarketAsVaset ||  Param.GetIntParam("SaleAgentRequired") > 0;
            }
            set
            {
                Param.SetParam("SaleAgentRequired", (value ? 1 : 0).ToString());
            }
        }
        #endregion

        #region Factory
        /// <summary>
        /// GetCurrentUserInvoiceModels and GetInvoiceModels make the same factory calls. When
        /// reject is true, the reject-invoice list is returned instead. The condition string cnd is
        /// passed on unchanged.
        /// </summary>
        public static IList<ViewModel> GetCurrentUserInvoiceModels(string cnd, bool reject = false)
        {
            if (!reject)
                return CMarketMgr.SaleDocFactory.GetInvoiceModels(cnd);
            else
                return CMarketMgr.SaleDocFactory.GetRejectInvoiceModels(cnd);
        }

        public static IList<ViewModel> GetInvoiceModels(string cnd, bool reject = false)
        {
            if(!reject)
                return CMarketMgr.SaleDocFactory.GetInvoiceModels(cnd);
            else
                return CMarketMgr.SaleDocFactory.GetRejectInvoiceModels(cnd);
        }

        /// <summary>
        /// GoodFactory and SaleDocFactory are static and settable. They must be assigned before the
        /// invoice model methods run, or those calls fail with a null reference.
        /// </summary>
        public static IGoodFactory GoodFactory { get; set; }

        public static IMarketSaleDocFactory SaleDocFactory { get; set; }
        #endregion Factory

        /// <summary>
        /// The title is translated on every read, so it follows the active language.
        /// </summary>
        public static string InvoiceTitle
        {
            get
            {
                return "فاكتور فروش".Translate();
            }
        }

        public static string RejectInvoiceTitle
        {
            get
            {
                return "فاكتور برگشت از فروش".Translate();
            }
        }

        /// <summary>
        /// Reads the parameter only once per instance and keeps the result in usePOSDevice. Later
        /// changes to UsePOSDevice are not seen by the same instance. Convert.ToBoolean(int) makes
        /// any nonzero value true.
        /// </summary>
        public bool USEPOSDevice
        {
            get
            {              
                if (usePOSDevice == null)
                    usePOSDevice = Convert.ToBoolean(Param.GetIntParam("UsePOSDevice"));
                return usePOSDevice.Value;
            }
        }

        /// <summary>
        /// Like the other flag properties here, this is true only for a stored integer greater than
        /// zero. Zero or a negative number means off.
        /// </summary>
        public static bool TaxOnDiscount
        {
            get
            {
                return Param.GetIntParam("TaxOnDiscount") > 0;
            }
        }

        /// <summary>
        /// Returns the raw customer ID. MarketCustomer below resolves the same key into a cached
        /// IPerson object.
        /// </summary>
        public int MarketCustomerID
        {
            get
            {
                return Param.GetIntParam("MarketCustomerID");
            }
        }

        public IPerson MarketCustomer
        {
            get
            {
                // GetCachedParam resolves the ID stored under the key into the entity of the
                // requested type.
                return Param.GetCachedParam<IPerson>("MarketCustomerID");
            }
        }

        /// <summary>
        /// The setter stores the ID as its decimal string.
        /// </summary>
        public static int MarketCustomerNodeID
        {
            get
            {
                return Param.GetIntParam("MarketCustomerNodeID");
            }
            set
            {
                Param.SetParam("MarketCustomerNodeID", value.ToString());
            }
        }

        public IPersonNode MarketCustomerNode
        {
            get
            {
                return Param.GetCachedParam<IPersonNode>("MarketCustomerNodeID");
            }
        }

        public static int MarketRcvCashMethodID
        {
            get
            {
                return Param.GetIntParam("MarketRcvCashMethodID");
            }
        }

        /// <summary>
        /// Resolves the MarketRcvCashMethodID value into the cached receive-method object.
        /// </summary>
        public static CRcvPayMethod MarketRcvCashMethod
        {
            get
            {
                return Param.GetCachedParam<CRcvPayMethod>("MarketRcvCashMethodID");
            }
        }

        public static int MarketRcvCardMethodID
        {
            get
            {
                return Param.GetIntParam("MarketRcvCardMethodID");
            }
        }

        public static int WebApiOnlineRcvMethodID
        {
            get
            {
                return Param.GetIntParam("WebApiOnlineRcvMethodID");
            }
        }


        public static int MarketPayCashMethodID
        {
            get
            {
                return Param.GetIntParam("MarketPayCashMethodID");
            }
        }

        public static int WebApiOnlinePayMethodID
        {
            get
            {
                return Param.GetIntParam("WebApiOnlinePayMethodID");
            }
        }

        public static int MarketPayCardMethodID
        {
            get
            {
                return Param.GetIntParam("MarketPayCardMethodID");
            }
        }

        /// <summary>
        /// Stores and reads the ID of the appendix item used for the market invoice shipping cost.
        /// </summary>
        public static int MarketInvoiceShippingApxRefID 
        {
            get
            {
                return Param.GetIntParam("MarketInvoiceShippingApxRefID");
            }
            set
            {
                Param.SetParam("MarketInvoiceShippingApxRefID", value.ToString());
            }
        }

        public static int ShipmentGoodID
        {
            get
            {
                return Param.GetIntParam("ShipmentGoodID");
            }
        }

        /// <summary>
        /// Resolves ShipmentGoodID into a cached good object.
        /// </summary>
        public static IGood ShipmentGood
        {
            get
            {
                return Param.GetCachedParam<IGood>("ShipmentGoodID");
            }
        }

        /// <summary>
        /// The setter writes 1 or 0, matching the greater-than-zero test in the getter.
        /// </summary>
        public static bool MarketInvoiceShowApx
        {
            get
            {
                return Param.GetIntParam("MarketInvoiceShowApx") > 0;
            }
            set
            {
                Param.SetParam("MarketInvoiceShowApx", (value ? 1 : 0).ToString());
            }
        }

        public static bool UseMarketPager
        {
            get
            {
                return Param.GetIntParam("UseMarketPager") > 0;
            }
        }
        
        public static bool UseDeliveryAgent
        {
            get
            {
                return Param.GetIntParam("UseDeliveryAgent") > 0;
            }
        }

        public static bool MarketInvoiceShowDiscount
        {
            get
            {
                return Param.GetIntParam("MarketInvoiceShowDiscount") > 0;
            }
            set
            {
                Param.SetParam("MarketInvoiceShowDiscount", (value ? 1 : 0).ToString());
            }
        }

        /// <summary>
        /// The value is read through CKernelMgr.GetBoolParam with default "1", so auto-print is on
        /// until it is explicitly set to "0". The value is written through Param.SetParam.
        /// </summary>
        public bool MarketAutoPrintFactor
        {
            get
            {
                return CKernelMgr.Instance().GetBoolParam("MarketAutoPrintFactor", "1");
            }
            set
            {
                Param.SetParam("MarketAutoPrintFactor", value ? "1" : "0");
            }
        }

        /// <summary>
        /// Same pattern as MarketAutoPrintFactor, but the default is "0", so it is off until set.
        /// </summary>
        public bool MarketInAdjust
        {
            get
            {
                return CKernelMgr.Instance().GetBoolParam("MarketInAdjust", "0");
            }
            set
            {
                Param.SetParam("MarketInAdjust", value ? "1" : "0");
            }
        }

        /// <summary>
        /// Passes false as the second argument to GetCachedParam. If no account resolves, it throws
        /// a translated exception asking the user to set the sale agent debit account in settings.
        /// The setter stores the account's ID, or 0 for null.
        /// </summary>
        public static CAccount SaleAgentAccount
        {
            get
            {
                return Param.GetCachedParam<CAccount>("SaleAgentAccountID", false) ?? throw new Exception("در تنظيمات حساب بدهكار هزينه عوامل فروش را مشخص نماييد.".Translate());
            }
            set
            {
                SaleAgentAccountID = value == null ? 0 : value.ID;
            }
        }

        public static int SaleAgentAccountID
        {
            get
            {
                return Param.GetIntParam("SaleAgentAccountID");
            }
            set
            {
                Param.SetParam("SaleAgentAccountID", value.ToString());
            }
        }

        /// <summary>
        /// The setter stores the enum's integer value. The getter casts it back without validation.
        /// </summary>
        public static EImportSaleDoc UseImportSaleDoc
        {
            get
            {
                return (EImportSaleDoc)Param.GetIntParam("UseImportSaleDoc");
            }
            set
            {
                Param.SetParam("UseImportSaleDoc", ((int)value).ToString());
            }
        }

        public static int DefatltImportGoodNodeID
        {
            get
            {
                return Param.GetIntParam("DefatltImportGoodNodeID");
            }
            set
            {
                Param.SetParam("DefatltImportGoodNodeID", value.ToString());
            }
        }

        /// <summary>
        /// Resolves DefatltImportGoodNodeID into the cached good node used when imported invoices
        /// create goods.
        /// </summary>
        public static IGoodNode DefatltImportGoodNode
        {
            get
            {
                return Param.GetCachedParam<IGoodNode>("DefatltImportGoodNodeID");
            }
        }
        
        public static int DigiKalaSaleAgentID
        {
            get
            {
                return Param.GetIntParam("DigiKalaSaleAgentID");
            }
            set
            {
                Param.SetParam("DigiKalaSaleAgentID", value.ToString());
            }
        }

        /// <summary>
        /// Reads the raw string through Param.GetParam and converts it with Val(), not GetIntParam.
        /// A value greater than zero turns daily numbering on.
        /// </summary>
        public bool UseDailyDocNo
        {
            get
            {
                return Param.GetParam("UseDailyDocNo").Val() > 0;
            }
        }

        public bool ValidateMarketSaleDoc
        {
            get
            {
                return Param.GetParam("ValidateMarketSaleDoc").Val() > 0;
            }
        }
        
        /// <summary>
        /// Holds the single object returned by Instance().
        /// </summary>
        private static CMarketMgr instance;
        /// <summary>
        /// Stays null until USEPOSDevice is first read, and then holds the parsed flag.
        /// </summary>
        private bool? usePOSDevice;
        /// <summary>
        /// The selected card reader. It is set from outside this class. ConfigurationPcPOS reports
        /// an error while it is null, so it must be set before StartPurchasePOSDevice.
        /// </summary>
        public CPosDevice _PosDevice;
        public PcPosFactory _PcPosFactory;
        /// <summary>
        /// ConfigurationPcPOS fills these fields from _PosDevice, and the initialization methods
        /// read them.
        /// </summary>
        private MediaType _MediaType;
        private AccountType _AccountType;
        private ResponseLanguage _ResponseLanguage;
        private AsyncType _AsyncType;
        private string _SelectedPortName;
        private string _PosIP;
        private int _PosTimeout;
        /// <summary>
        /// Created on demand at the start of ConfigurationPcPOS.
        /// </summary>
        static Dictionary<string, string> _PrintList;
        /// <summary>
        /// Static, so it is shared by all instances. PurchaseInitialization sets it to Purchase.
        /// </summary>
        static TransactionType _TransactionType;
        /// <summary>
        /// Cached by the ClientID getter. ConfigurationPcPOS checks this field directly, not
        /// through the property.
        /// </summary>
        private string clientID;

        public CMarketMgr()
        {
        }

        /// <summary>
        /// The lock is taken only when no instance exists yet. The new instance is created and
        /// assigned inside it.
        /// </summary>
        public static CMarketMgr Instance()
        {
            if (instance != null)
                return instance;
            lock (CalrenorOther.CalrenorLockObject)
                return instance = new CMarketMgr();
        }

        /// <summary>
        /// Tries the "ClientID" key first and falls back to "clientID". A non-empty result is
        /// cached. An empty result throws unless UseWpfForm is set. In WPF mode the empty value is
        /// returned and the lookup runs again on the next read.
        /// </summary>
        public string ClientID
        {
            get
            {
                if (!CalrenorOther.Empty(clientID))
                    return clientID;
                clientID = CalrenorOther.IfEmpty(ClientParam.GetParam("ClientID"), ClientParam.GetParam("clientID"));
                if (!UseWpfForm &&  CalrenorOther.Empty(clientID))
                    throw new Exception("ClientID در app.config تعيين نشده است"); 
                return clientID;
            }
        }

        /// <summary>
        /// Adds the Vals0 and Vals1 columns to CashRegister together, using Vals0 alone as the
        /// presence check. It then sets Vals0 to 'Cash' on every existing row. When Vals0 already
        /// exists, nothing runs.
        /// </summary>
        public static void PreUpdateSchema()
        {
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "CashRegister", "Vals0"))
            {
                DBOpr.AddColumn("CashRegister", "Vals0", "nvarchar(255)");
                DBOpr.AddColumn("CashRegister", "Vals1", "nvarchar(255)");
                DBOpr.DoNonQuerySQL("Update  c Set c.Vals0='Cash' from CashRegister c");
            }
        }

        /// <summary>
        /// DefineActions runs first. The renames below change only rows that still carry the old
        /// market type and class names, so running the method again changes nothing. They run only
        /// when the SaleDoc table exists.
        /// </summary>
        public void  UpdateSchema()
        {
            this.DefineActions();

            #region update SaleDoc_Type
            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDoc"))
            {
                // Renames the SaleDoc discriminator values and the class names in GenericDoc and
                // IDGuide from the Market invoice classes to the Sale classes. All three tables
                // are moved together, so stored documents still resolve to a single class name.
                DBOpr.DoNonQuerySQL("Update SaleDoc Set SaleDoc_Type='Invoice' Where SaleDoc_Type='MarketInvoice'");
                DBOpr.DoNonQuerySQL("Update SaleDoc Set SaleDoc_Type='RejectInvoice' Where SaleDoc_Type='MarketRInvoice'");

                DBOpr.DoNonQuerySQL("update GenericDoc set ClassName = 'Solvorio.Sale.CInvoice' where ClassName = 'Solvorio.Market.CMarketInvoice'");
                DBOpr.DoNonQuerySQL("update GenericDoc set ClassName = 'Solvorio.Sale.CRejectInvoice' where ClassName = 'Solvorio.Market.CMarketRejectInvoice'");


                DBOpr.DoNonQuerySQL("update IDGuide set ClassName = 'Solvorio.Sale.CInvoice' where ClassName = 'Solvorio.Market.CMarketInvoice'");
                DBOpr.DoNonQuerySQL("update IDGuide set ClassName = 'Solvorio.Sale.CRejectInvoice' where ClassName = 'Solvorio.Market.CMarketRejectInvoice'");

            }
            #endregion

            // Drops Factor.Factor_Type only when both the table and the column exist, so a
            // database without them is left unchanged.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "Factor") &&
               DBOpr.FieldExist(HBFactory.Instance().Database, "Factor", "Factor_Type")
                )
            {
                DBOpr.DoNonQuerySQL("Alter Table Factor Drop Column Factor_Type");
            }
        }

        /// <summary>
        /// Only deletes, and creates no actions. Permission rows are removed before their Action
        /// rows, because permissions point to actions through ActionID and the join finds them only
        /// while the action still exists.
        /// </summary>
        private void DefineActions()
        {
            AccessMgr pMgr = AccessMgr.Instance();

            #region update action names before create actions 
            // First removes the single action named ADDITEM_INVOICE, whatever its subsystem, then
            // every action in the MARKET subsystem.
            DBOpr.DoNonQuerySQL("delete p from [Action] a join Permission p on a.id=p.ActionID where a.Name='ADDITEM_INVOICE'");
            DBOpr.DoNonQuerySQL("Delete Action Where Name='ADDITEM_INVOICE'");
            #endregion update action names before create actions 
            
            DBOpr.DoNonQuerySQL("delete p from [Action] a join Permission p on a.id=p.ActionID where a.SubSystem='MARKET'");
            DBOpr.DoNonQuerySQL("Delete Action Where SubSystem='MARKET'");
        }

        /// <summary>
        /// Returns an object array. Element 0 is the success flag and element 1 is a message, and
        /// some paths add a null third element. If the selected device's bank is not in the
        /// supported list, the array is returned with true and a not-supported message, and no
        /// transaction runs.
        /// </summary>
        public object[] StartPurchasePOSDevice(double xAmount, int xDocNo = 0)
        {
            if (_PosDevice != null && !CPosDevice.GetSupportedBankList().Any(x => x.Text == _PosDevice.BankName))
                return new object[] { true, "ارتباط كارت خوان با بانك  " + _PosDevice.BankName + " پشتيباني نمي شود" };

            // When _PosDevice is null the bank check above is skipped, and ConfigurationPcPOS
            // returns false here. So _PosDevice is non-null from this point on.
            var posConfig = this.ConfigurationPcPOS();
            if (!(bool)posConfig.Value)
                return new object[] { false, posConfig.Text, null };

            // Only this bank name combined with the "SSP1126" protocol talks to the device. Any
            // other configured device falls through to the final return of true with an empty
            // message.
            if (_PosDevice.BankName == "سامان" && _PosDevice.Protocol == "SSP1126")
            {
                if (_PcPosFactory == null)
                    _PcPosFactory = new PcPosFactory();
                // PurchaseInitialization returns true when the needed port or IP is empty, so true
                // here means stop with a connection error.
                if (this.PurchaseInitialization())
                    return new object[] { false, "اشكال در ارتباط با كارت خوان", null };

                PosResult aPosResult = new PosResult();
                System.Threading.Thread.Sleep(500);
                // When xDocNo is nonzero, an XML print item carrying the document number is sent
                // with the purchase. For example, xDocNo 42 puts 42 in the value element. When it
                // is 0, an empty string is sent.
                aPosResult = _PcPosFactory.PcStarterPurchase(xAmount.ToString(), string.Empty,
                    xDocNo != 0 ? string.Format("<?xml version=\"1.0\" encoding=\"utf-16\"?><List><print><item>Num</item><value>{0}</value><alignment>0</alignment><receipttype>2</receipttype></print></List>", xDocNo) : string.Empty,
                    string.Empty, null, null, null, 0, null);
                // Success requires synchronous mode and response code "00". With any other async
                // mode or a null result, false is returned with the device's description, or a
                // generic connection error message when the result is null.
                if (_AsyncType == AsyncType.None && aPosResult != null)
                {
                    return new object[] { aPosResult.ResponseCode == "00", aPosResult?.ResponseDescription };
                }
                else
                    return new object[] { false, aPosResult != null ? aPosResult.ResponseDescription : "خطا در ارتباط" };
            }
            return new object[] { true, "" };
        }

        /// <summary>
        /// Returns a TextValue whose Value is the success flag and whose Text is the message. The
        /// checks run in order: client ID, selected device, response language, media type, then a
        /// port for "Com" or an IP for "Network". Any exception is turned into a false result
        /// carrying the exception message.
        /// </summary>
        public TextValue ConfigurationPcPOS()
        {
            if (_PrintList == null)
                _PrintList = new Dictionary<string, string>();

            try
            {
                // Checks the clientID field, not the ClientID property. So the property must have
                // been read earlier, for example through GetPOSDevice, or this check fails.
                if (this.clientID == null)
                    return new TextValue("شناسه ي صندوق در اي پي پي كانفيگ مشخص نشده است", false);

                // When no device is selected, the message tells apart two cases: no active device
                // is defined for this client, or devices exist but none was chosen.
                if (_PosDevice == null)
                {
                    if (GetPOSDevice("").Count == 0)
                        return new TextValue("دستگاه كارتخوان در تنظيمات سيستم فروش تعريف نشده است", false);
                    return new TextValue("دستگاه كارتخوان انتخاب نشده است", false);
                }

                if (_PosDevice.ResponseLanguage == null)
                    return new TextValue("زبان دريافت پاسخ توسط دستگاه كارتخوان در تنظيمات سيستم فروش نامشخص است", false);

                if (_PosDevice.MediaType == null)
                    return new TextValue("نوع ارتباط با دستگاه كارتخوان در تنظيمات سيستم فروش نامشخص است", false);


                if (_PosDevice.MediaType == "Com" && _PosDevice.Port == null)
                    return new TextValue("پورت ارتباطي با دستگاه كارتخوان در تنظيمات سيستم فروش نامشخص است", false);

                // A media type other than "Com" or "Network" passes these checks and is mapped to
                // LAN below without any IP check.
                if (_PosDevice.MediaType == "Network" && _PosDevice.IP == null)
                    return new TextValue("آي پي دستگاه كارتخوان در تنظيمات سيستم فروش نامشخص است", false);

                // Async mode is always None here, which is what StartPurchasePOSDevice needs in
                // order to report success. Any response language other than "Persian" becomes
                // English.
                _AsyncType = AsyncType.None;
                _AccountType = AccountType.Default;
                _ResponseLanguage = _PosDevice.ResponseLanguage == "Persian" ? ResponseLanguage.Persian : ResponseLanguage.English;
                _MediaType = _PosDevice.MediaType == "Com" ? MediaType.Serial : MediaType.LAN;
                _SelectedPortName = _PosDevice.Port;
                _PosIP = _PosDevice.IP;
                _PosTimeout = _PosDevice.Timeout;

                return new TextValue("تنظيمات دستگاه كارتخوان در تنظيمات سيستم فروش مشخص است ", true);
            }
            catch (Exception ex)
            {
                return new TextValue(ex.Message.ToString(), false);
            }
        }

        /// <summary>
        /// Returns true on failure. The timeout is clamped: 0 or less, and 120 or more, become 120;
        /// 1 to 9 become 10; and 10 to 119 stay unchanged. For example, 0 gives 120, 5 gives 10, 45
        /// gives 45 and 150 gives 120.
        /// </summary>
        private bool PurchaseInitialization()
        {
            if (TransactionMediaInitialization()) return true;
            int iTimeOut = 10;
            _TransactionType = TransactionType.Purchase;
            if (_PosTimeout <= 0 || _PosTimeout >= 120)
            {
                iTimeOut = 120;
            }
            else if (_PosTimeout < 10)
            {
                iTimeOut = 10;
            }
            else
            {
                iTimeOut = _PosTimeout;
            }
            // TransactionMediaInitialization has already called Initialization with the raw
            // timeout. This second call applies the clamped value last.
            _PcPosFactory.Initialization(_ResponseLanguage, iTimeOut, _AsyncType);
            return false;
        }

        /// <summary>
        /// Requires _PcPosFactory to exist, and StartPurchasePOSDevice creates it. Returns true
        /// when the port (serial) or the IP (LAN) is empty; otherwise it sets the medium and
        /// initializes with the unclamped _PosTimeout.
        /// </summary>
        private bool TransactionMediaInitialization()
        {
            if (_MediaType == MediaType.Serial)
            {
                if (CalrenorOther.Empty(_SelectedPortName)) return true;
                _PcPosFactory.SetCom(_SelectedPortName);
            }

            if (_MediaType == MediaType.LAN)
            {
                if (CalrenorOther.Empty(_PosIP)) return true;
                _PcPosFactory.SetLan(_PosIP);
            }

            _PcPosFactory.Initialization(_ResponseLanguage, _PosTimeout, _AsyncType);
            return false;
        }

        /// <summary>
        /// Loads the active devices. When ClientID is empty it keeps all of them; otherwise it
        /// keeps those whose CashClientID string equals the trimmed ClientID. Reading ClientID can
        /// throw outside WPF mode, and it fills the clientID field that ConfigurationPcPOS checks.
        /// A non-empty bank filters by BankAccount.Bank; a device without a bank account yields a
        /// null bank.
        /// </summary>
        public IList<CPosDevice> GetPOSDevice(string bank = "")
        {
            var items = CPersistable.GetList<CPosDevice>(Condition.GetActiveCondition("{0}"));
            return items.Cast<CPosDevice>().Where(x =>
            {
                if (CalrenorOther.Empty(this.ClientID) || x.CashClientID.ToString().Equals(this.ClientID.Trim()))
                {
                    if (!CalrenorOther.Empty(bank))
                        return (x.BankAccount?.Bank).CalrenorEqual(bank);
                    return true;
                }
                else
                    return false;
            }).ToList();
        }

        /// <summary>
        /// Opens a session only for this search, delegates to the overload below, and closes the
        /// session before returning the list.
        /// </summary>
        public static IList<ViewModel> GetCustomerListModel(string searchText = "")
        {
            var dbs = new DBSession(false, true);
            var result = CMarketMgr.GetCustomerListModel(dbs, searchText);
            dbs.Close();
            return result;
        }
        
        /// <summary>
        /// Each space-separated word, with single quotes doubled, must match: the words are
        /// combined with AND. A word of two or more characters that parses as a long may also match
        /// SubscriptionNo or Mobile. For example, "Ali 0912" requires Name like Ali and, for 0912,
        /// a match on Name, SubscriptionNo or Mobile. An empty search splits into one empty word
        /// and gives Name Like '%%'.
        /// </summary>
        public static IList<ViewModel> GetCustomerListModel(DBSession dbs, string searchText = "")
        {
            string cond = "";
            foreach (string item in searchText.Trim().Split(' ').Select(k => k.Trim().Replace("'", "''")).ToArray())
            {
                string wordCond = "c.Name Like '%" + item + "%'";
                long number;
                if (item.Length > 1 &&  long.TryParse(item, out number))
                {
                    wordCond = Condition.MergeOr(wordCond, "cast(c.SubscriptionNo as String) Like '%" + item + "%'");
                    wordCond = Condition.MergeOr(wordCond, "c.Mobile Like '%" + item + "%'");
                }
                cond = cond.Merge(wordCond, useAnd: true);
            }
            // The query reads from the customer factory's BizType and returns view models with
            // Name, SubscriptionNo, Mobile and ID.
            var qp = new QueryParam { From = string.Format("{0} c", CPersonMgr.GetFactory<ICustomer>().BizType), Select = "c.Name As Name, c.SubscriptionNo As SubscriptionNo, c.Mobile As Mobile,c.ID As ID", Condition = cond };
            
            return CPersistable.GetList<ViewModel>(dbs, qp);
        }

        /// <summary>
        /// Prints to up to two thermal printers, and a printer with an empty name is skipped. Each
        /// printer's copy count is its base count, plus its InPlaceExt extra count when the order
        /// type is not InPlace. For example, a base of 1 and an extra of 2 give 3 copies for a
        /// non-InPlace order.
        /// </summary>
        public static void RptPrintFactor(IMarketSaleDoc factor)
        {
            string printerName = CalrenorPrintSetting.ThermalPrinter;
            int printCount = CalrenorPrintSetting.ThermalPrinterCount + (factor.OrderType == ESaleOrderType.InPlace ? 0 : CalrenorPrintSetting.ThermalPrinterInPlaceExtCount);
            int printerWidth = CalrenorPrintSetting.ThermalPrinterWidth;
            string printerName2 = CalrenorPrintSetting.ThermalPrinter2;
            int printCount2 = CalrenorPrintSetting.ThermalPrinter2Count + (factor.OrderType == ESaleOrderType.InPlace ? 0 : CalrenorPrintSetting.ThermalPrinter2InPlaceExtCount);
            int printerWidth2 = CalrenorPrintSetting.ThermalPrinter2Width;
            if (!CalrenorOther.Empty(printerName))
            {
                rptPrintFactor(factor, printerName, printCount, printerWidth);
            }
            if (!CalrenorOther.Empty(printerName2))
            {
                rptPrintFactor(factor, printerName2, printCount2, printerWidth2);
            }    
        }

        /// <summary>
        /// Returns without printing when the factor is null, the count is 0 or less, or the printer
        /// name is empty. A width below 70 selects the compact layout: no barcode, no row-number or
        /// unit-price columns, regular header fonts, and the subscription number moved into the
        /// title line.
        /// </summary>
        static void rptPrintFactor(IMarketSaleDoc factor, string printerName, int printCount, int printerWidth)
        {
            try
            {
                if (factor == null || printCount <= 0 || CalrenorOther.Empty(printerName))
                    return;
                StiLicense.Key = "YOUR_STIMULSOFT_LICENSE_KEY";
                var report = new CReport2();

                var width = printerWidth;
                var isSmallWidth = width < 70;
                report.Page.UnlimitedHeight = true;
                // Unlimited page height together with a tall custom paper size lets the receipt
                // grow with its item count on roll paper.
                report.SetCustomPaperSize(width, 3276);
                report.TopMargin = 0.5d;
                report.BottomMargin = 0.5d;
                report.LeftMargin = 0.75;
                report.RightMargin = 0.75;
                report.ReportTitle = "";
                report.HasOwnerName = false;
                report.HasDateTime = false;
                report.HasPageNumber = false;
                report.HasArm = false;
                report.ArmSize = new Size(20, 20);
                report.ValueFont = new Font("IranSansMobile", 8.0f, FontStyle.Bold);
                report.HasAlternateRowBackColor = false;
                report.DefaultCellHeight = 4;

                var borderHeader = new StiBorder(StiBorderSides.All, Color.DarkGray, 1, StiPenStyle.Solid);
                var border = new StiBorder(StiBorderSides.Top, Color.DarkGray, 1, StiPenStyle.Solid);

                report.PageHeader0.Border = borderHeader;
                report.ReportName = "rpt" + factor.DocType;
                report.FooterName = "market";

                if (!isSmallWidth)
                {
                    // Encodes the factor ID as an auto Code128 barcode in the header. Inside this
                    // block isSmallWidth is false, so the ternaries always choose PageWidth - 30
                    // and 29.5.
                    var barcode = new StiBarCode(new RectangleD(isSmallWidth ? 22.0 : report.PageWidth - 30.0, 4, isSmallWidth ? 30.0 : 29.5, 6.0))
                    {
                        BarCodeType = new StiCode128AutoBarCodeType(),
                        Code = new StiBarCodeExpression(System.Convert.ToString(factor.ID))
                    };
                    barcode.Name = "Barcode";
                    barcode.HorAlignment = StiHorAlignment.Width;
                    barcode.AutoScale = true;
                    report.PageHeader0.Components.Add(barcode);
                }
                report.PageHeader0.Height = 10; 

                var dbs = new DBSession(false, true);
                // Reads the document's creation date from IDGuide in a separate short session.
                // When no row or a null date comes back, the date text is omitted.
                var lst = dbs.GetSQLList("Select i.CreateDate cdate From IDGuide i Where ID=" + factor.ID.ToString(), new string[] { "cdate" }, new IType[] { NHibernateUtil.String });
                dbs.Close();
                if (lst.Count > 0 && lst[0] != null)
                {
                    var date = Convert.ToDateTime(lst[0].ToString());
                    // Converts the date with M2S and CorrectDate, drops the first two characters,
                    // and appends the 24-hour time.
                    string s = date.M2S().CorrectDate().Substring(2) + " " + date.ToString("HH:mm");
                    var createDateText = report.AddText(report.PageHeader0.Name, EReportCellType.Number, s, 1, 1, 30, ETextAnchor.Right, ContentAlignment.MiddleLeft);
                    createDateText.Font = new Font(report.TextFont.FontFamily, 7f, isSmallWidth ? FontStyle.Regular : FontStyle.Bold);
                }
                // Appends the order type's description to the document number only when the order
                // is not InPlace. The x position and width depend on the layout.
                var docNoText = report.AddText(report.PageHeader0.Name, EReportCellType.Number, "شماره: ".Translate() + factor.DocNo.ToString() + (factor.OrderType == ESaleOrderType.InPlace ? "" : " " + CalrenorOther.GetEnumDescription<ESaleOrderType>(factor.OrderType)), isSmallWidth ? report.PageWidth - 15 : report.PageWidth - 21, 1, isSmallWidth ? 15 : 20, ETextAnchor.Right, ContentAlignment.MiddleRight);
                docNoText.Font = new Font(report.ValueFont.FontFamily, 7f, isSmallWidth ? FontStyle.Regular : FontStyle.Bold);

                if (UseMarketPager)
                {
                    var tbPagerNo = report.AddText(report.PageHeader0.Name, EReportCellType.Number, "پيجر: ".Translate() + factor.PagerNo, isSmallWidth ? report.PageWidth - 25 : report.PageWidth - 28, 1, isSmallWidth ? 15 : 15, ETextAnchor.Right, ContentAlignment.MiddleLeft);
                    tbPagerNo.Font = new Font(report.ValueFont.FontFamily, 7f, isSmallWidth ? FontStyle.Regular : FontStyle.Bold);
                }

                // On the wide layout, the subscription number goes in the header, but only for a
                // customer who is not the default. The compact layout adds it to the title further
                // down.
                if (!isSmallWidth && !factor.HasDefaultCustomer)
                {
                    var subscriptionText = report.AddText(report.PageHeader0.Name, EReportCellType.Number, "اشتراك: ".Translate() + factor.Customer.SubscriptionNo, isSmallWidth ? 18 : 23, 1, isSmallWidth ? 30 : 40, ETextAnchor.Right, ContentAlignment.MiddleLeft);
                    subscriptionText.Font = new Font(report.ValueFont.FontFamily, 7f, isSmallWidth ? FontStyle.Regular : FontStyle.Bold);
                }

                int lines = 0; int height = isSmallWidth ? 5 : 6;
                report.PageHeader.Border = borderHeader;
                var img = Attachment.GetImage("OwnerLogo");
                if (img != null)
                {
                    var logo = report.AddPicture(img, "pageHeader", 2, 1, false);
                    logo.Width = 8;
                    logo.Height = 8;
                }
                // The owner name is added while lines is still 0, so its offset is -height - 2: -8
                // on the wide layout and -7 on the compact one. On the wide layout it is 30
                // narrower, leaving room for the logo.
                var ownerNameText = report.AddText("pageHeader", EReportCellType.String, CKernelMgr.OwnerName, isSmallWidth ? printerWidth : printerWidth - 30, ETextAnchor.Middle, ContentAlignment.MiddleCenter, false, 0, (lines - 1) * height - 2);
                ownerNameText.Font = new Font(report.TextFont.FontFamily, isSmallWidth ? 13f : 14f, FontStyle.Bold);
                ownerNameText.Height = isSmallWidth ? 6 : 7;
                var ownerComments = CKernelMgr.OwnerComments;
                if (!CalrenorOther.Empty(ownerComments))
                {
                    lines++;
                    var ownerCommentsText = report.AddText("pageHeader", EReportCellType.String, ownerComments, printerWidth - 2, ETextAnchor.Right, ContentAlignment.MiddleRight, false, 0, (lines - 1) * height - 1);
                    ownerCommentsText.TextFont = new Font(report.ValueFont.FontFamily, 7f);
                    ownerCommentsText.Margins = new StiMargins(4, 2, 0, 0);
                }

                // Builds the customer line from the name, a " - " separator and the address (the
                // separator only when a name exists), then the phone label and mobile number. On
                // the compact layout, the subscription number for a non-default customer is added
                // as well.
                var title = factor.MarketCustomerName;
                if (!CalrenorOther.Empty(factor.MarketCustomerAddress))
                {
                    title = title + (!CalrenorOther.Empty(title) ? " - " : "") + factor.MarketCustomerAddress;
                }

                if (!CalrenorOther.Empty(factor.MarketCustomerMobile))
                {
                    title = title + " تلفن: ".Translate() + factor.MarketCustomerMobile;
                }

                if (isSmallWidth && !factor.HasDefaultCustomer)
                {
                    title = title + " اشتراك: ".Translate() + factor.Customer.SubscriptionNo;
                }

                if (!CalrenorOther.Empty(title))
                {
                    lines++;
                    var titleText = report.AddText("pageHeader", EReportCellType.String, title, printerWidth, ETextAnchor.Right, ContentAlignment.MiddleRight, false, 0, (lines - 1) * height - 1);
                    titleText.TextFont = new Font(report.ValueFont.FontFamily, isSmallWidth ? 8f : 9f, FontStyle.Bold);
                    titleText.Margins = new StiMargins(0, 8, 0, 0);
                }
                if (!CalrenorOther.Empty(factor.Comments))
                {
                    lines++;
                    var commentsText = report.AddText("pageHeader", EReportCellType.String, factor.Comments, printerWidth, ETextAnchor.Right, ContentAlignment.MiddleRight, false, 0, (lines - 1) * height - 1);
                    commentsText.TextFont = new Font(report.ValueFont.FontFamily, isSmallWidth ? 9f : 10f, FontStyle.Regular);
                    commentsText.Margins = new StiMargins(0, 8, 0, 0);
                }


                // The cashier name is read here but is not placed on the receipt.
                var cashier = factor.Cashier?.Name;

                lines++;

                // When any item has a discount, a discount column is added and the title column
                // stays 21 wide. Otherwise the title column takes the 11 extra units and becomes
                // 32 wide.
                bool hasDiscount = factor.Items.Any(x => x.DiscountAmount > 0);
                int colIndex = 0;
                if (!isSmallWidth)
                {
                    colIndex = report.AddColumn(EReportCellType.String, "", "#", 3.9, false, "RowNo", ContentAlignment.TopRight, false);
                    report.Columns[colIndex].ValueFont = new Font(report.ValueFont.FontFamily, 7f, FontStyle.Bold);
                }
                colIndex = report.AddColumn(EReportCellType.String, "", "عنوان".Translate(), 21 + (hasDiscount ? 0 : 11), true, "GoodName", ContentAlignment.TopRight, false);
                if (!isSmallWidth)
                {
                    colIndex = report.AddColumn(EReportCellType.Number, "", "في".Translate(), 12d, false, "UnitAmount", ContentAlignment.TopRight);
                    report.Columns[colIndex].ValueFont = new Font(report.ValueFont.FontFamily, 7f, FontStyle.Bold);
                }
                // The quantity column is added in both layouts. Row number and unit price appear
                // only on the wide layout.
                colIndex = report.AddColumn(EReportCellType.Currency, "", "#", 6d, false, "Qty", ContentAlignment.TopRight);
                report.Columns[colIndex].ValueFont = new Font(report.ValueFont.FontFamily, 7f, FontStyle.Bold);
                if (hasDiscount)
                {
                    colIndex = report.AddColumn(EReportCellType.Number, "", "تخفيف".Translate(), isSmallWidth ? 11 : 11, false, "DiscountAmount", ContentAlignment.TopRight, false, false, 1);
                    report.Columns[colIndex].ValueFont = new Font(report.ValueFont.FontFamily, 8f, FontStyle.Bold);
                }
                colIndex = report.AddColumn(EReportCellType.Number, "", "مبلغ".Translate(), isSmallWidth ? 15.5 : 15.5, false, "Amount", ContentAlignment.TopRight);
                report.Columns[colIndex].ValueFont = new Font(report.ValueFont.FontFamily, 8f, FontStyle.Bold);

                lines++;

                // Footer totals: the grand total is Amount plus ApxAmount. Its row is shown only
                // when it differs from the payable amount, so a receipt with no adjustments shows
                // only the payable amount.
                var discount = factor.TotalDiscount;
                bool hasTotalDiscount = discount > 0;
                var apxAmount = factor.ApxAmount;
                var taxAndTollAmount = factor.TaxAndTollAmount;
                bool HasTaxAndToll = taxAndTollAmount > 0;
                bool HasCash = factor.CashAmount > 0;
                bool HasCard = factor.CardAmount > 0;
                var totalAmount = apxAmount + factor.Amount;
                var payableAmount = factor.PayableAmount;
                var showAll = payableAmount != totalAmount;

                report.ColumnFooter.Border = borderHeader;

                var footerValueFont = new Font(report.ValueFont.FontFamily, 8F, FontStyle.Bold);
                var footerLabelFont = new Font(report.TextFont.FontFamily, 8f, FontStyle.Regular);

                // The shipping row needs a nonzero appendix amount and the factor's UseApx flag.
                bool ShowApx = apxAmount != 0 && factor.UseApx;
                // Footer rows are numbered from 1 again. Each row puts its label at x 21.5, with
                // the rest of the page width, and its value at x 0, 21.5 wide. The lines++ inside
                // each value call moves to the next row only after both parts are placed.
                lines = 1;
                if (ShowApx)
                {
                    var footerLabel = report.AddText("columnFooter", EReportCellType.String, "هزينه حمل".Translate(), 21.5, lines, report.PageWidth - 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                    footerLabel.Border = borderHeader;
                    footerLabel.TextFont = footerLabelFont;
                    var footerValue = report.AddText("columnFooter", EReportCellType.Number, apxAmount.ToString(), 0, lines++, 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                    footerValue.Border = border;
                    footerValue.TextFont = footerValueFont;
                }
                if (showAll)
                {
                    var footerLabel = report.AddText("columnFooter", EReportCellType.String, "جمع كل".Translate(), 21.5, lines, report.PageWidth - 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                    footerLabel.Border = borderHeader;
                    footerLabel.TextFont = footerLabelFont;
                    var footerValue = report.AddText("columnFooter", EReportCellType.Number, totalAmount.ToString(), 0, lines++, 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                    footerValue.Border = border;
                    footerValue.TextFont = footerValueFont;
                }
                if (hasTotalDiscount)
                {
                    var footerLabel = report.AddText("columnFooter", EReportCellType.String, "تخفيف".Translate(), 21.5, lines, report.PageWidth - 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                    footerLabel.Border = borderHeader;
                    footerLabel.TextFont = footerLabelFont;
                    var footerValue = report.AddText("columnFooter", EReportCellType.Number, discount.ToString(), 0, lines++, 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                    footerValue.Border = border;
                    footerValue.TextFont = footerValueFont;
                }
                if (HasTaxAndToll)
                {
                    var footerLabel = report.AddText("columnFooter", EReportCellType.String, "ماليات".Translate(), 21.5, lines, report.PageWidth - 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                    footerLabel.Border = borderHeader;
                    footerLabel.TextFont = footerLabelFont;
                    var footerValue = report.AddText("columnFooter", EReportCellType.Number, taxAndTollAmount.ToString(), 0, lines++, 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                    footerValue.Border = border;
                    footerValue.TextFont = footerValueFont;
                }

                // The payable amount is always printed. Cash and card rows follow only for amounts
                // above zero.
                var payableLabel = report.AddText("columnFooter", EReportCellType.String, "قابل پرداخت".Translate(), 21.5, lines, report.PageWidth - 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                payableLabel.Border = borderHeader;
                payableLabel.TextFont = footerLabelFont;
                var payableValue = report.AddText("columnFooter", EReportCellType.Number, payableAmount.ToString(), 0, lines++, 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                payableValue.Border = border;
                payableValue.TextFont = footerValueFont;

                if (HasCash)
                {
                    var footerLabel = report.AddText("columnFooter", EReportCellType.String, "نقد".Translate(), 21.5, lines, report.PageWidth - 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                    footerLabel.Border = borderHeader;
                    footerLabel.TextFont = footerLabelFont;
                    var footerValue = report.AddText("columnFooter", EReportCellType.Number, System.Convert.ToString(factor.CashAmount), 0, lines++, 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                    footerValue.Border = border;
                    footerValue.TextFont = footerValueFont;
                }
                if (HasCard)
                {
                    var footerLabel = report.AddText("columnFooter", EReportCellType.String, "كارت".Translate(), 21.5, lines, report.PageWidth - 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                    footerLabel.Border = borderHeader;
                    footerLabel.TextFont = footerLabelFont;
                    var footerValue = report.AddText("columnFooter", EReportCellType.Number, System.Convert.ToString(factor.CardAmount), 0, lines++, 21.5, ETextAnchor.Right, ContentAlignment.MiddleRight, false);
                    footerValue.Border = border;
                    footerValue.TextFont = footerValueFont;
                }

                report.PageFooter.Border = borderHeader;
                // The factor's items feed the column data, and the report is generated once. It is
                // then printed printCount times, capped at 5, as separate print jobs to the named
                // printer.
                report.DataSource = factor.Items;
                report.GenerateReport(false, null);
                PrinterSettings printerSettings = new PrinterSettings();
                printCount = Math.Min(5, printCount);
                printerSettings.PrinterName = printerName;
                for (int i = 0; i < printCount; i++)
                {
                    report.Report.Print(false, printerSettings);
                }
            }
            catch (Exception ex)
            {
                // Exceptions reach the caller, so a failure on the first printer in RptPrintFactor
                // stops the second printer from printing.
                throw ex;
            }
        }
    }
}
