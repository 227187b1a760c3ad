/*
 * Manages person records (customers, vendors, agents, cashiers and plain persons) stored as leaves
 * and nodes of one shared person tree. The static constructor registers one tree factory per role,
 * and the singleton's constructor hooks kernel callbacks that turn SubSb accounts into persons,
 * then registers a Persian report view. Settings are read and written through Param keys exposed
 * as properties. State and city codes and tax office rows come from a local TTMS.mdb file and are
 * cached in static lists; GetCityByOstan reads that cache without loading it, so a loader must run
 * first. PreUpdateSchema and UpdateSchema migrate older table layouts into the Person and
 * PersonTree tables, and ImportPersons and the SubSb generators add persons to a tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Report;
using Solvorio.Resource;
using Solvorio.Tree;
using Solvorio.Messenger;
using System.IO;
using System.Data.OleDb;
using System.Collections;

namespace Solvorio.Person
{
    public class CPersonMgr
    {
        /// <summary>
        /// The singleton returned by Instance(); null until the first call.
        /// </summary>
        static CPersonMgr instance = null;

        /// <summary>
        /// Cache of rows shaped [state name, state code, city name, city code] read from the Zone
        /// table. It starts as an empty, non-null list and also serves as the lock for loading. An
        /// empty list is what tells LoadOstanCitiesFromTTMS to read the file.
        /// </summary>
        static List<string[]> ttmsOstanCities = new List<string[]>();
        /// <summary>
        /// Distinct states as [state name, state code], built from ttmsOstanCities after a load. It
        /// stays null until a load gets past reading the rows, and GetTTMSOstanList treats null as
        /// "not loaded yet".
        /// </summary>
        static List<string[]> ttmsOstan;
        /// <summary>
        /// Rows shaped [office code, office name, state code] from the EdareKol table. It stays
        /// null until the TtmsMaliatOffice getter first creates and fills it.
        /// </summary>
        static List<string[]> ttmsMaliatOffice;  //اداره ها با کد
        /// <summary>
        /// Declares the parameter keys this module uses, each with a Persian description. Where a
        /// fourth argument is given, it is the stored default, here "0". The keys match those read
        /// by the properties further down, such as SSNRequired and TaxDebitAccountID.
        /// </summary>
        public static Solvorio.Common.ParamConfig[] GetParams()
        {
            return new Solvorio.Common.ParamConfig[]
            {
                new Solvorio.Common.ParamConfig("CodingIncPerson", "کددهی اشخاص بصورت اينکرمنتال در گروههايی که فرزند دارند"),
                new Solvorio.Common.ParamConfig("SSNRequired", "الزامي بودن كد و شناسه ملي اشخاص", "", "0"),
                new Solvorio.Common.ParamConfig("CustomerGrpSubSbID", "تفصيلي پيش فرض مشتريان"),
                new Solvorio.Common.ParamConfig("VendorGrpSubSbID", "تفصيلي پيش فرض فروشندگان"),
                new Solvorio.Common.ParamConfig("TaxDebitAccountID", "حساب بدهكار ماليات ارزش افزوده"),
                new Solvorio.Common.ParamConfig("TaxCreditAccountID", "حساب بستانکار ماليات ارزش افزوده"),
                new Solvorio.Common.ParamConfig("TollDebitAccountID", "حساب بدهكار عوارض ارزش افزوده"),
                new Solvorio.Common.ParamConfig("TollCreditAccountID", "حساب بستانكار عوارض ارزش افزوده"),
                new Solvorio.Common.ParamConfig("OtherTollDebitAccountID", "حساب بدهكار ساير عوارض"),
                new Solvorio.Common.ParamConfig("OtherTollCreditAccountID", "حساب بستانکار ساير عوارض"),
                new Solvorio.Common.ParamConfig("RemainIgnoreAccountIDs", "معين هايي که در مانده حساب فروشنده و مشتري نبايد حساب شوند"),
                new Solvorio.Common.ParamConfig("ALLOW_INVALID_ECO_CODE", "كد اقتصادي نامعتبر را نيز سيستم قبول كند","براي تست زماني كه قواعد سامانه موديان تغيير ميكند"),
                new Solvorio.Common.ParamConfig("ICustomerMobileNoRequired", "الزامي بودن شماره همراه براي مشتري", "", "0"),
                new Solvorio.Common.ParamConfig("IVendorMobileNoRequired", "الزامي بودن شماره همراه براي فروشنده", "", "0"),
                new Solvorio.Common.ParamConfig("ISaleAgentUseUser", "براي عامل فروش كاربر سيستم در نظر گرفته ميشود", "", "0"),
                new Solvorio.Common.ParamConfig("ICashierUseUser", "براي صندوقدار كاربر سيستم در نظر گرفته ميشود", "", "0"),

            };
        }


        /// <summary>
        /// Public method for accessing singleton instance
        /// </summary>
        /// <returns></returns>
        public static CPersonMgr Instance()
        {
            // Fast path: once the instance exists, it is returned without taking the lock.
            if (instance != null)
                return instance;
            // The constructor runs inside the shared lock. It installs kernel callbacks and
            // registers report views.
            lock (CalrenorOther.CalrenorLockObject)
            {
                instance = new CPersonMgr();
            }
            // The session hook is attached only after the field holds the new instance. Its
            // handler calls this object's SetCurrentSaleAgent and SetCurrentCasheir.
            instance.AfterInstanceCreated();
            return instance;
        }

        void AfterInstanceCreated()
        {
            // Before every session starts, the current sale agent and cashier are looked up again
            // from the user's login name and stored for that session. A value left from a previous
            // user is replaced, possibly with null.
            AccessMgr.Instance().SessionBeforeStarted += (s, e) =>
            {
                SetCurrentSaleAgent();
                SetCurrentCasheir();
            };
        }


        /// <summary>
        /// A cached value of the UseSinglePersonTree parameter. Null means it has not been read
        /// yet, and the setter overrides the cache without storing anything.
        /// </summary>
        private static bool? useSingleTree = null;

        /// <summary>
        /// Runs once, before first use of the class. It registers one person factory for each role
        /// interface, so GetFactory&lt;T&gt;() can find them later. It then chains PersonBizHandler
        /// into the kernel's business customization handlers.
        /// </summary>
        static CPersonMgr()
        {
            RegisterFactory<IPerson>();
            RegisterFactory<ICustomer>();
            RegisterFactory<IVendor>();
            RegisterFactory<ISaleAgent>();
            RegisterFactory<IVisitor>();
            RegisterFactory<IDistributor>();
            RegisterFactory<ICoDistributor>();
            RegisterFactory<ISeller>();
            RegisterFactory<ICashier>();
            RegisterFactory<IShippingAgent>();
            RegisterFactory<IPurchaseAgent>();

            CKernelMgr.SetNextBizCustomizeHandler(new PersonBizHandler());
        }

        /// <summary>
        /// Installs kernel callbacks according to the enabled systems. With Sale, customers are
        /// created from SubSb lists; with Purchase, vendors. A plain-person callback is set only
        /// when one of the two other named systems is present and neither Sale nor Purchase is. For
        /// example, with Sale alone only SubSbToCustomer is set. Report views are registered last.
        /// </summary>
        public CPersonMgr() : base()
        {
            if (AppConfig.Instance().UseSale)
                CKernelMgr.Instance().SubSbToCustomer = sblist => GeneratePersonFromSubSb(GetFactory<ICustomer>(), sblist);
            if (AppConfig.Instance().UsePurchase)
                CKernelMgr.Instance().SubSbToVendor = sblist => GeneratePersonFromSubSb(GetFactory<IVendor>(), sblist);
            if (AppConfig.Instance().HasAnySystems("Chabok", "TaxBook") &&
                !AppConfig.Instance().HasAnySystems("Sale", "Purchase"))
                CKernelMgr.Instance().SubSbToPerson = sblist => GeneratePersonFromSubSb(GetFactory<IPerson>(), sblist);

            RegisterReportViews();
        }



        /// <summary>
        /// Returns null when sale agents are off, when agents are not linked to users, when no one
        /// is logged in, or when the user is a system admin. Otherwise it returns the per-session
        /// value stored by SessionCurrentSaleAgent.
        /// </summary>
        public ISaleAgent CurrentSaleAgent
        {
            get
            {
                if (!UseSaleAgent || !AccessMgr.SaleAgentUseUser || AccessMgr.Instance().CurrentUser == null || AccessMgr.Instance().CurrentUser.IsSystemAdmin)
                    return null;
                return AccessMgr.Instance().GetCurrent<ISaleAgent>("CurrentSaleAgent");
            }
        }
        // sessionCurrentSaleAgent
        public void SessionCurrentSaleAgent(ISaleAgent sessionPerson)
        {
            AccessMgr.Instance().SetCurrent("CurrentSaleAgent", sessionPerson);
        }
        // setCurrentSaleAgent
        public void SetCurrentSaleAgent()
        {
            // Uses the same guard as CurrentSaleAgent. Otherwise it finds the agent whose
            // LoginName equals the user's login, where {0} stands for the entity alias and single
            // quotes are doubled to keep the SQL literal intact. The result is null if the factory
            // is missing or no agent matches, and that null is still stored for the session.
            ISaleAgent agent = (!UseSaleAgent || !AccessMgr.SaleAgentUseUser || AccessMgr.Instance().CurrentUser == null || AccessMgr.Instance().CurrentUser.IsSystemAdmin) ? null
                : AgentFactory?.GetBiz("{0}.LoginName='" + AccessMgr.Instance().CurrentUser.LoginName?.Replace("'", "''") + "'") as ISaleAgent;
            this.SessionCurrentSaleAgent(agent);
        }



        /// <summary>
        /// Unlike the sale agent, this is gated only on a logged-in user, not on any parameter.
        /// </summary>
        public ICashier CurrentCashier
        {
            get
            {
                if (AccessMgr.Instance().CurrentUser == null)
                    return null;
                return AccessMgr.Instance().GetCurrent<ICashier>("CurrentCashier");
            }
        }
        public void SessionCurrentCashier(ICashier sessionPerson)
        {
            AccessMgr.Instance().SetCurrent("CurrentCashier", sessionPerson);
        }
        public void SetCurrentCasheir()
        {
            // Looks up the cashier by login name the same way as the sale agent, with quotes
            // doubled. The result is stored for the session even when it is null, so the previous
            // session's cashier does not carry over.
            ICashier cashier = (AccessMgr.Instance().CurrentUser == null) ? null
                : CashierFactory?.GetBiz("{0}.LoginName='" + AccessMgr.Instance().CurrentUser.LoginName?.Replace("'", "''") + "'") as ICashier;
            SessionCurrentCashier(cashier);
        }





        #region --- Utils ---


        /// <summary>
        /// Delegates to CPersonFactory, which builds and registers the factory for role T; rootName
        /// is passed through unchanged. The overload below registers an already-built factory in
        /// the shared tree-factory registry keyed by T.
        /// </summary>
        public static void RegisterFactory<T>(string rootName = null)
        {
            CPersonFactory.RegisterFactory<T>(rootName);
        }
        public static void RegisterFactory<T>(IPersonFactory fac)
        {
            AbstractTreeFactory<IPersonNode, IPerson>.RegisterFactory<T>(fac);
        }
        /// <summary>
        /// The explicit cast throws InvalidCastException if the factory registered for T is not an
        /// IPersonFactory.
        /// </summary>
        public static IPersonFactory GetFactory<T>()
        {
            return (IPersonFactory)AbstractTreeFactory<IPersonNode, IPerson>.GetFactory<T>();
        }
        /// <summary>
        /// These shortcuts look up the registry on every access and cache nothing here.
        /// </summary>
        public static IPersonFactory PersonFactory { get { return GetFactory<IPerson>(); } }
        public static IPersonFactory CustomerFactory { get { return GetFactory<ICustomer>(); } }
        public static IPersonFactory VendorFactory { get { return GetFactory<IVendor>(); } }
        public static IPersonFactory AgentFactory { get { return GetFactory<ISaleAgent>(); } }
        public static IPersonFactory CashierFactory { get { return GetFactory<ICashier>(); } }



        /// <summary>
        /// Runs only under a Persian culture with the report assembly loaded. The FROM text uses
        /// {0} as the person alias and left-joins SubSb as subSb, so persons without a SubSb still
        /// appear, with null SubSb columns. Columns in Selected are shown by default, while those
        /// in Unselected are offered for the user to add.
        /// </summary>
        public void RegisterReportViews()
        {
            if (!AppConfig.Instance().CultureIsFa || !AppConfig.Instance().Assemblies.Any(i => i.Name == "Solvorio.Report"))
                return;
            ReportView v;
            v = ReportView.New("REPORT_VIEW_PERSON", "اشخاص".Translate(), "", "CPerson {0} left join {0}.SubSb subSb");
            v.Columns.Selected.Add(new ColumnField("{RowNo}", "", "رديف".Translate(), EFieldType.Num, 10));
            v.Columns.Selected.Add(new ColumnField("Name", "{0}.Name", "نام".Translate(), EFieldType.Str, 25, true));
            v.Columns.Selected.Add(new ColumnField("SubSbCode", "subSb.Code", "كد تفصيلي".Translate(), EFieldType.Num, 15, false));
            v.Columns.Unselected.Add(new ColumnField("SubSbName", "subSb.Name", "عنوان تفصيلي".Translate(), EFieldType.Str, 25, true));
            // Shows '-' when the person has no SubSb; otherwise it joins code and name with one
            // space. For example, code 1020 with name X gives "1020 X".
            v.Columns.Unselected.Add(new ColumnField("SubSbCodeName", "case when subSb.Code is null then '-' else convert(nvarchar,subSb.Code) + ' ' + subSb.Name end", "تفصيلي".Translate(), EFieldType.Str, 35, true));
            v.Columns.Selected.Add(new ColumnField("SSN", "{0}.SSN", "شماره ملي".Translate()));
            v.Columns.Unselected.Add(new ColumnField("EconomicalCode", "{0}.EconomicalCode", "كد اقتصادي".Translate()));
            v.Columns.Unselected.Add(new ColumnField("BirthDate", "{0}.BirthDate", "تولد".Translate(), EFieldType.Date));
            v.Columns.Selected.Add(new ColumnField("Tel", "{0}.Tel", "تلفن".Translate()));
            v.Columns.Selected.Add(new ColumnField("Mobile", "{0}.Mobile", "همراه".Translate()));
            v.Columns.Unselected.Add(new ColumnField("Mobile2", "{0}.Mobile2", "همراه دوم".Translate()));
            v.Columns.Unselected.Add(new ColumnField("Fax", "{0}.Fax", "نمابر".Translate()));
            v.Columns.Unselected.Add(new ColumnField("City", "{0}.City", "شهر".Translate()));
            v.Columns.Unselected.Add(new ColumnField("State", "{0}.State", "استان".Translate()));
            v.Columns.Unselected.Add(new ColumnField("PostalCode", "{0}.PostalCode", "كدپستي".Translate()));
            v.Columns.Selected.Add(new ColumnField("Address", "{0}.Address", "نشاني".Translate(), EFieldType.Str, 100, true));
            v.Columns.Unselected.Add(new ColumnField("Comments", "{0}.Comments", "توضيحات".Translate(), EFieldType.Str, 100, true));
            v.Columns.Unselected.Add(new ColumnField("AccountNo", "{0}.AccountNo", "شماره حساب".Translate(), EFieldType.Str, 25));
            v.Columns.Unselected.Add(new ColumnField("IBNO", "{0}.IBNO", "شماره شبا".Translate(), EFieldType.Str, 30));
            v.Columns.Unselected.Add(new ColumnField("BDCNO", "{0}.BDCNO", "شماره كارت".Translate(), EFieldType.Str, 30));
            v.Columns.Unselected.Add(new ColumnField("Vals0", "{0}.Vals0", "ويژه 1".Translate(), EFieldType.Str, 25));
            v.Columns.Unselected.Add(new ColumnField("Vals1", "{0}.Vals1", "ويژه 2".Translate(), EFieldType.Str, 25));
            v.Columns.Unselected.Add(new ColumnField("Vals2", "{0}.Vals2", "ويژه 3".Translate(), EFieldType.Str, 25));
            v.Columns.Unselected.Add(new ColumnField("Vals3", "{0}.Vals3", "ويژه 4".Translate(), EFieldType.Str, 25));
            v.Columns.Unselected.Add(new ColumnField("Vals4", "{0}.Vals4", "ويژه 5".Translate(), EFieldType.Str, 25));
            v.Columns.Unselected.Add(new ColumnField("CustomField", "{0}.CustomField", "ستون سفارشي".Translate(), EFieldType.Str, 100, false, false, null, default(AggregateType), true));

            // Two tree filters are added: the person among the customer tree's clusters, and subSb
            // within the SubSb tree. Each lookup names a static factory property by its full path
            // as a string, so renaming CustomerFactory or SubSbFactory must be matched in these
            // strings.
            v.Conditions.Add(new ConditionField("{0}", "مشتري".Translate(), EFieldType.ITreeable, new ConditionLookup("Solvorio.Person.CPersonMgr.CustomerFactory")), EConditionType.InClusterOf);
            v.Conditions.Add(new ConditionField("subSb", "تفصيلي".Translate(), EFieldType.ITreeable, new ConditionLookup("Solvorio.Kernel.CKernelMgr.SubSbFactory")), EConditionType.InClusterOf);

            v.Groups.Unselected.Add(new GroupField("City", "شهر".Translate(), "City", "{0}.City"));

            v.Orders.Selected.Add(new OrderField("Name", "نام".Translate(), "{0}.Name"));
            // Sorts by the trimmed SubSb code as text, so code 100 comes before code 20.
            v.Orders.Unselected.Add(new OrderField("SubSbCodeName", "تفصيلي".Translate(), "ltrim(subSb.Code)"));

            ReportView.RegisterReportView(v);
        }

        #endregion


        #region ---- TaxTollValue ----


        /// <summary>
        /// Creates the list and fills it from "TTMS.mdb", a relative path that FileInfo resolves
        /// against the current directory, not the application base directory used for cities. Once
        /// the list exists this getter does not load it again, even if it stayed empty.
        /// </summary>
        public static List<string[]> TtmsMaliatOffice
        {
            get
            {
                if (ttmsMaliatOffice == null)
                {
                    ttmsMaliatOffice = new List<string[]>();
                    SetMaliatOfficeList("TTMS.mdb");
                }
                return ttmsMaliatOffice;
            }
        }

        /// <summary>
        /// Switches the listed persons between real (0) and legal (1). The ID string is split on
        /// commas, each token trimmed, and only tokens that parse as long are kept. For example,
        /// "12, x,7" becomes "12,7" before it is placed in the SQL.
        /// </summary>
        public static void ConvertPersonType(string xPersonIDs = "")
        {
            xPersonIDs = string.Join(",", (xPersonIDs ?? "").Split(',').Select(x => x.Trim()).Where(x => long.TryParse(x, out _)));
            // In a SQL Server UPDATE, every right-hand side sees the values from before the
            // update. Going from legal to real, FName takes the old CompanyName and CompanyName is
            // emptied. Going the other way, CompanyName becomes the trimmed "FName LName" and
            // FName is emptied. LName is always cleared. The next two statements raise objver on
            // the Person rows and on their PersonTree rows.
            DBOpr.DoNonQuerySQL(@"begin
	                    update Person set PersonType  = case when PersonType=1 then 0 else 1 end, CompanyName  = case when PersonType=1 then '' else ltrim(rtrim(isnull(fname,'')+' '+isnull(lname,''))) end, FName  = case when PersonType=1 then CompanyName else '' end, LName  = '' where id  In ("
                + xPersonIDs + @")
	                    update c set objver=c.objver+1 from Person c inner join PersonTree t on t.BizRefID=c.id where c.ID In (" + xPersonIDs + @")
	                    update ct set objver=ct.objver+1 from Person c inner join PersonTree ct on ct.BizRefID=c.id where c.ID In (" + xPersonIDs + @")
                        end");
        }

        #endregion



        /// <summary>
        /// Stored as "1" or "0"; any positive stored integer reads as true.
        /// </summary>
        public static bool SSNRequired
        {
            get { return Param.GetIntParam("SSNRequired") > 0; }
            set { Param.SetParam("SSNRequired", value ? "1" : "0"); }
        }

        /// <summary>
        /// Reads the parameter only once per process. Assigning the property changes only the
        /// cached value, not the stored parameter.
        /// </summary>
        public static bool UseSingleTree
        {
            get
            {
                if (useSingleTree == null)
                    useSingleTree = Param.GetIntParam("UseSinglePersonTree") > 0;
                return useSingleTree.Value;
            }
            set { useSingleTree = value; }
        }
        /// <summary>
        /// Is true whenever AccessMgr.UseMarketAsVaset is set, whatever the parameter says, so
        /// writing false may still leave the getter returning true.
        /// </summary>
        public static bool UseSaleAgent
        {
            get { return AccessMgr.UseMarketAsVaset || Param.GetIntParam("UseSaleAgent") > 0; }
            set { Param.SetParam("UseSaleAgent", (value ? 1 : 0).ToString()); }
        }




        /// <summary>
        /// Collects the six tax and toll account IDs in the order tax, toll, other toll, debit
        /// before credit, dropping unset (0 or negative) ones. For example, tax debit 5 with the
        /// rest 0 gives [5].
        /// </summary>
        public int[] TaxTollAccountIDs
        {
            get { return new int[] { TaxDebitAccountID, TaxCreditAccountID, TollDebitAccountID, TollCreditAccountID, OtherTollDebitAccountID, OtherTollCreditAccountID }.Where(x => x > 0).ToArray(); }
        }
        /// <summary>
        /// In each pair the account getter reads the cached parameter object. Its setter stores the
        /// account's ID, or 0 for null, which TaxTollAccountIDs then skips.
        /// </summary>
        public CAccount TaxDebitAccount { get { return Param.GetCachedParam<CAccount>("TaxDebitAccountID"); } set { TaxDebitAccountID = value == null ? 0 : value.ID; } }
        public int TaxDebitAccountID { get { return Param.GetIntParam("TaxDebitAccountID"); } set { Param.SetParam("TaxDebitAccountID", value.ToString()); } }
        public CAccount TaxCreditAccount { get { return Param.GetCachedParam<CAccount>("TaxCreditAccountID"); } set { TaxCreditAccountID = value == null ? 0 : value.ID; } }
        public int TaxCreditAccountID { get { return Param.GetIntParam("TaxCreditAccountID"); } set { Param.SetParam("TaxCreditAccountID", value.ToString()); } }
        public CAccount TollDebitAccount { get { return Param.GetCachedParam<CAccount>("TollDebitAccountID"); } set { TollDebitAccountID = value == null ? 0 : value.ID; } }
        public int TollDebitAccountID { get { return Param.GetIntParam("TollDebitAccountID"); } set { Param.SetParam("TollDebitAccountID", value.ToString()); } }
        public CAccount TollCreditAccount { get { return Param.GetCachedParam<CAccount>("TollCreditAccountID"); } set { TollCreditAccountID = value == null ? 0 : value.ID; } }
        public int TollCreditAccountID { get { return Param.GetIntParam("TollCreditAccountID"); } set { Param.SetParam("TollCreditAccountID", value.ToString()); } }

        public CAccount OtherTollDebitAccount { get { return Param.GetCachedParam<CAccount>("OtherTollDebitAccountID"); } set { OtherTollDebitAccountID = value == null ? 0 : value.ID; } }
        public int OtherTollDebitAccountID { get { return Param.GetIntParam("OtherTollDebitAccountID"); } set { Param.SetParam("OtherTollDebitAccountID", value.ToString()); } }
        public CAccount OtherTollCreditAccount { get { return Param.GetCachedParam<CAccount>("OtherTollCreditAccountID"); } set { OtherTollCreditAccountID = value == null ? 0 : value.ID; } }
        public int OtherTollCreditAccountID { get { return Param.GetIntParam("OtherTollCreditAccountID"); } set { Param.SetParam("OtherTollCreditAccountID", value.ToString()); } }



        /// <summary>
        /// The customer and vendor default SubSb nodes are kept under the keys CustomerGrpSubSbID
        /// and VendorGrpSubSbID. A null node is stored as 0.
        /// </summary>
        public static CSubSb CustomerDefaultSubSbNode { get { return Param.GetCachedParam<CSubSb>("CustomerGrpSubSbID", false); } set { CustomerDefaultSubSbNodeID = value == null ? 0 : value.ID; } }
        public static int CustomerDefaultSubSbNodeID { get { return Param.GetIntParam("CustomerGrpSubSbID"); } set { Param.SetParam("CustomerGrpSubSbID", value.ToString()); } }
        public static CSubSb VendorDefaultSubSbNode { get { return Param.GetCachedParam<CSubSb>("VendorGrpSubSbID", false); } set { VendorDefaultSubSbNodeID = value == null ? 0 : value.ID; } }
        public static int VendorDefaultSubSbNodeID { get { return Param.GetIntParam("VendorGrpSubSbID"); } set { Param.SetParam("VendorGrpSubSbID", value.ToString()); } }
        /// <summary>
        /// Comma-separated account ID lists. RptTurn parses them to decide which accounts a
        /// remainder report includes and which it excludes.
        /// </summary>
        public string RemainAccountIDs { get { return Param.GetParam("RemainAccountIDs"); } set { Param.SetParam("RemainAccountIDs", value); } }
        public string RemainIgnoreAccountIDs { get { return Param.GetParam("RemainIgnoreAccountIDs"); } set { Param.SetParam("RemainIgnoreAccountIDs", value); } }

        /// <summary>
        /// Loads only while ttmsOstan is null, so xBaseDirectory matters only on the first
        /// successful load. It returns state names in sorted order, with "" placed first when
        /// xFirstNull is set. The result is null when the load did not get as far as building
        /// ttmsOstan.
        /// </summary>
        public static List<string> GetTTMSOstanList(bool xFirstNull = true, string xBaseDirectory = "")
        {

            if (ttmsOstan == null)
                LoadOstanCitiesFromTTMS(xBaseDirectory);

            var res = ttmsOstan?.Select(c => c[0]).OrderBy(c => c).ToList();


            if (xFirstNull)
                res?.Insert(0, "");

            return res;
        }

        /// <summary>
        /// Reads the city cache as it stands and never loads it, so an empty cache yields a list
        /// holding only "". It drops the row whose city name is the state name preceded by the same
        /// prefix that the loader strips from state names. Matching on the state name is exact.
        /// </summary>
        public static List<string> GetCityByOstan(string OstanName)
        {
            var res = ttmsOstanCities.Where(c => c[0] == OstanName && c[2] != "استان " + OstanName)?.Select(d => d[2])?.OrderBy(c => c).ToList();
            if (res == null)
                return res;
            res.Insert(0, "");
            return res;
        }

        /// <summary>
        /// Ensures the cache is loaded, then resolves both codes; stateCode is always overwritten
        /// on return. When both names are blank, both default to one fixed name. The local copy sc
        /// exists because a ref parameter cannot be used inside a lambda.
        /// </summary>
        public static string GetTTMSCityCode(string stateName, string cityName, ref string stateCode)
        {
            LoadOstanCitiesFromTTMS();

            if (cityName.Empty() && stateName.Empty())
            {
                stateName = "تهران";
                cityName = "تهران";
            }
            // With no state name, the state code comes from the rows whose city matches, and it is
            // used only if exactly one distinct code is found. A city found under two states gives
            // null. With a state name, the first state whose name matches supplies the code.
            stateCode = stateName.Empty() ? ttmsOstanCities
                                                .Where(o => cityName.CalrenorEqual(o[2], false))
                                                .Select(o => o[1]).Distinct()?.ToList()
                                                is List<string> ll && ll.Count == 1 ? ll[0] : null
                                 : ttmsOstan?.FirstOrDefault(o => stateName.CalrenorEqual(o[0], false))?[1];
            string sc = stateCode;
            string[] cityResult = ttmsOstanCities?.FirstOrDefault(o => !cityName.Empty() && sc == o[1] && cityName.CalrenorEqual(o[2]));
            // If no state code was found, it comes from the first two characters of the city code;
            // failing that, "10".
            stateCode = stateCode ?? cityResult?[3].Substring(0, 2) ?? "10";
            // When no city row matched, it falls back to stateCode plus "01000", except for state
            // "49", which has its own fixed code. For example, state "23" with an unknown city
            // returns "2301000".
            return cityResult?[3] ?? (stateCode == "49" ? "4900021" : stateCode + "01000");
        }

        /// <summary>
        /// Resolves TTMS.mdb under the application base directory unless a directory is given. It
        /// loads under a lock, and only while the cache is empty. It returns the shared cache
        /// itself, not a copy, so changes made by a caller change the cache. Any exception,
        /// including a missing file, is swallowed here.
        /// </summary>
        public static List<string[]> LoadOstanCitiesFromTTMS(string xBaseDirectory = "")
        {
            if (xBaseDirectory.Empty())
                xBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var xPath = Path.Combine(xBaseDirectory, "TTMS.mdb");
            lock (ttmsOstanCities)
            {
                try
                {
                    if (ttmsOstanCities.Count == 0)
                    {
                        FileInfo fi = new FileInfo(xPath);
                        if (!File.Exists(xPath))
                        {
                            throw new Exception("فايل TTMS.mdb در پوشه برنامه وجود ندارد");
                        }
                        OleDbConnection Conn = new OleDbConnection(
                            @"Provider = Microsoft.Jet.OLEDB.4.0; " +
                            @"Data Source = " + fi.FullName);

                        // Tries the Jet OLE DB provider first. If opening throws, it reopens with
                        // the ACE provider, and a second failure reaches the outer catch.
                        try { Conn?.Open(); }
                        catch (Exception)
                        {
                            Conn = new OleDbConnection(
                                "Provider=Microsoft.ACE.OLEDB.12.0;" +
                                " Data Source = " + fi.FullName);
                            Conn?.Open();
                        }

                        OleDbCommand Cmd = new OleDbCommand();
                        Cmd.Connection = Conn;
                        try
                        {
                            Cmd.CommandText =
                                " SELECT [Ostan], [OstanCode], [Shahr], [ShahrCode]"
                                + " FROM [Zone]";
                            OleDbDataReader DR = Cmd.ExecuteReader();
                            while (DR.Read())
                            {
                                // Normalizes names before storing them. The state name loses its
                                // prefix word, then Persian characters are normalized and the text
                                // trimmed. The city name is normalized, loses one word and is
                                // trimmed. Codes are kept as read.
                                ttmsOstanCities.Add(new string[] {
                            DR["Ostan"].ToString().Replace("استان","").CalrenorPersianCharNormalization().Trim(), DR["OstanCode"].ToString(),
                            DR["Shahr"].ToString().CalrenorPersianCharNormalization().Replace("مركزي","").Trim(), DR["ShahrCode"].ToString() });
                            }
                            DR.Close();

                            ttmsOstan = new List<string[]>();
                            // Builds the distinct state list keyed by state code. The first name
                            // seen for each code wins.
                            foreach (var item in ttmsOstanCities)
                                if (!ttmsOstan.Any(c => c[1] == item[1]))
                                    ttmsOstan.Add(new string[] { item[0], item[1] });
                        }
                        finally
                        {
                            // The connection is closed even when reading throws; the exception
                            // then goes on to the swallowing catch.
                            Conn.Close();
                        }
                    }
                }
                catch { }
                return ttmsOstanCities;
            }
        }

        /// <summary>
        /// Same pattern as the city loader, but with the Jet provider only. It requires
        /// ttmsMaliatOffice to exist already, which the TtmsMaliatOffice getter ensures. If it is
        /// null, the NullReferenceException is swallowed and nothing loads.
        /// </summary>
        public static void SetMaliatOfficeList(string ttmsFileName)
        {
            try
            {
                if (ttmsMaliatOffice.Count == 0)
                {
                    FileInfo fi = new FileInfo(ttmsFileName);
                    if (!fi.Exists)
                    {
                        throw new Exception("فايل TTMS.mdb در پوشه برنامه وجود ندارد");
                    }
                    OleDbConnection Conn = new OleDbConnection(
                        @"Provider = Microsoft.Jet.OLEDB.4.0; " +
                        @"Data Source = " + fi.FullName);
                    OleDbCommand Cmd = new OleDbCommand();
                    Cmd.Connection = Conn;
                    Conn.Open();
                    try
                    {
                        Cmd.CommandText =
                            " SELECT [EdareKolCode], [EdareKolName], [OstanCode]"
                            + " FROM [EdareKol]";
                        OleDbDataReader DR = Cmd.ExecuteReader();
                        while (DR.Read())
                        {
                            ttmsMaliatOffice.Add(new string[] { DR["EdareKolCode"].ToString(), DR["EdareKolName"].ToString(), DR["OstanCode"].ToString() });
                        }
                        DR.Close();

                    }
                    finally
                    {
                        Conn.Close();
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Migrates older layouts before the main schema update. Each step is guarded by a table or
        /// column existence check, so a step already done is skipped when this runs again. The
        /// order matters: columns are added to Person before data is moved into them, and old
        /// tables are renamed only after their rows have been copied into Person and PersonTree.
        /// </summary>
        public void PreUpdateSchema()
        {
            // Copies economic codes into Person, first from Vendor and then from Customer,
            // dropping each source column afterwards. For a person in both tables, the Customer
            // value is written last and remains.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "Person") && !DBOpr.FieldExist(HBFactory.Instance().Database, "Person", "EconomicalCode"))
            {
                DBOpr.AddColumn("Person", "EconomicalCode", "nvarchar(20)");
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Vendor", "EconomicalCode"))
                {
                    DBOpr.DoNonQuerySQL("update p set p.EconomicalCode = v.EconomicalCode from person as p join Vendor as v on (p.id = v.PersonID)");
                    DBOpr.DoNonQuerySQL("alter table Vendor drop column EconomicalCode");
                }
                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Customer", "EconomicalCode"))
                {
                    DBOpr.DoNonQuerySQL("update p set p.EconomicalCode = c.EconomicalCode from person as p join Customer as c on (p.id = c.PersonID)");
                    DBOpr.DoNonQuerySQL("alter table Customer drop column EconomicalCode");
                }
            }
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Person", "PersonType"))
            {
                DBOpr.AddColumn("Person", "PersonType", "int");
                // PersonType is computed from the old discriminator before that discriminator is
                // overwritten. 'RealPerson' gives 0, and anything else, NULL included, gives 1.
                // Only then are the real and legal discriminators collapsed to 'Person'.
                DBOpr.DoNonQuerySQL("Update Person Set PersonType=case Person_Type when 'RealPerson' then 0 else 1 end");
                DBOpr.DoNonQuerySQL("Update Person Set Person_Type='Person' Where Person_Type in ('RealPerson', 'LegalPerson')");
            }
            if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Person", "Valb6"))
            {
                DBOpr.AddColumn("Person", "Valb6", "bit");
                DBOpr.DoNonQuerySQL("Update Person Set Valb6=0");
            }
            // With a PersonTree present, the old per-role trees are merged into the single person
            // tree, each under a root node whose Tags name the role.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "PersonTree"))
            {
                if (DBOpr.TableExist(HBFactory.Instance().Database, "CustomerWorkType") && !DBOpr.TableExist(HBFactory.Instance().Database, "PersonWorkType"))
                {
                    DBOpr.DoNonQuerySQL("EXEC sp_rename    @objname = 'CustomerWorkType',    @newname = 'PersonWorkType'");
                }
                // move Customer and Vendor trees first
                try
                {
                    // Set when any subtree was reparented, so that BuildPath recomputes the stored
                    // tree paths once at the end.
                    bool deleteTree = false;
                    if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PersonTree", "Tags"))
                        DBOpr.AddColumn("PersonTree", "Tags", "nvarchar(255)");



                    // Customer trees: discriminators become 'Person', and a root tagged
                    // 'ICustomer' is found or created. A new root takes the ID one above the
                    // highest IDGuide ID and is also registered in IDGuide with identity_insert
                    // switched on. For example, a max IDGuide ID of 500 gives root 501. Top-level
                    // customer nodes then move under the root and are renamed PersonNode or
                    // PersonLeaf.
                    if (DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Node_Type in ('CustomerNode', 'CustomerLeaf')") != null)
                    {
                        DBOpr.DoNonQuerySQL("Update Person Set Person_Type='Person' Where Person_Type='Customer' Or Person_Type='DistribCustomer'");
                        var id = DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Tags = 'ICustomer'");
                        if (id == null)
                        {
                            DBOpr.DoNonQuerySQL(@"
                            declare @id int
                            set @id=(Select Max(ID) From IDGuide)+1
                            Insert Into PersonTree(id, node_type, objver, name, tags) values(@id, 'PersonNode', 1, 'مشتري', 'ICustomer')
                            set identity_insert idguide on
                            insert into idguide(id, classname, createdate) values (@id, 'Solvorio.Person.IPersonNode', GetDate())
                            set identity_insert idguide off
                        ");
                            id = DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Tags = 'ICustomer'");
                        }

                        DBOpr.DoNonQuerySQL($@"
                        Update PersonTree Set ParentID={id} Where ParentID is Null And Node_Type In ('CustomerNode', 'CustomerLeaf')
                        Update PersonTree Set Node_Type='PersonNode' Where Node_Type='CustomerNode'
                        Update PersonTree Set Node_Type='PersonLeaf' Where Node_Type='CustomerLeaf'
                    ");
                        deleteTree = true;
                    }

                    // Vendor trees follow the same steps under a root tagged 'IVendor'.
                    if (DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Node_Type in ('VendorNode', 'VendorLeaf')") != null)
                    {
                        DBOpr.DoNonQuerySQL("Update Person Set Person_Type='Person' Where Person_Type='Vendor'");
                        var id = DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Tags = 'IVendor'");
                        if (id == null)
                        {
                            DBOpr.DoNonQuerySQL(@"
                        declare @id int
                        set @id=(Select Max(ID) From IDGuide)+1
                        Insert Into PersonTree(id, node_type, objver, name, tags) values(@id, 'PersonNode', 1, 'فروشنده', 'IVendor')
                        set identity_insert idguide on
                        insert into idguide(id, classname, createdate) values (@id, 'Solvorio.Person.IPersonNode', GetDate())
                        set identity_insert idguide off
                    ");
                            id = DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Tags = 'IVendor'");
                        }

                        DBOpr.DoNonQuerySQL($@"
                        Update PersonTree Set ParentID={id} Where ParentID is Null And Node_Type In ('VendorNode', 'VendorLeaf')
                        Update PersonTree Set Node_Type='PersonNode' Where Node_Type='VendorNode'
                        Update PersonTree Set Node_Type='PersonLeaf' Where Node_Type='VendorLeaf'
                    ");
                        deleteTree = true;
                    }

                    //For Sib And Chabok
                    if (DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Node_Type in ('SibPersonNode', 'SibPersonLeaf', 'ChabokPersonNode', 'ChabokPersonLeaf')") != null)
                    {
                        // The two other per-system person trees are merged the same way, under one
                        // root tagged with a person tag, 'ICustomer' and 'IVendor'.
                        DBOpr.DoNonQuerySQL("Update Person Set Person_Type='Person' Where Person_Type In ('SibPerson', 'ChabokPerson')");
                        var id = DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Tags Like '%ISibPerson%' And Tags Like '%ICustomer%' And Tags Like 'IVendor'");
                        if (id == null)
                        {
                            DBOpr.DoNonQuerySQL(@"
                            declare @id int
                            set @id=(Select Max(ID) From IDGuide)+1
                            Insert Into PersonTree(id, node_type, objver, name, tags) values(@id, 'PersonNode', 1, 'شخص', 'ISibPerson,ICustomer,IVendor')
                            set identity_insert idguide on
                            insert into idguide(id, classname, createdate) values (@id, 'Solvorio.Person.IPersonNode', GetDate())
                            set identity_insert idguide off
                        ");
                            id = DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Tags Like '%ICustomer%' And Tags Like '%IVendor%'");
                        }

                        DBOpr.DoNonQuerySQL($@"
                        Update PersonTree Set ParentID={id} Where ParentID is Null And Node_Type In ('SibPersonNode', 'SibPersonLeaf', 'ChabokPersonNode', 'ChabokPersonLeaf')
                        Update PersonTree Set Node_Type='PersonNode' Where Node_Type In ('SibPersonNode', 'ChabokPersonNode')
                        Update PersonTree Set Node_Type='PersonLeaf' Where Node_Type In ('SibPersonLeaf', 'ChabokPersonLeaf')
                    ");
                        deleteTree = true;
                    }

                    if (deleteTree)
                        DBOpr.BuildPath("PersonTree");
                }
                catch (Exception ex) { throw new PreUpdateErrorException("خطا در تبديل مشتري و فروشنده در جدول PersonTree", ex); }

                // move agents
                try
                {
                    // Agents are migrated only while Agent still has PersonID. RatioPercent,
                    // IsDebited and LoginName are copied onto Person, with LoginName taken from
                    // the base user given by Agent.UserID. Foreign keys in the document tables are
                    // then rewritten, and Agent is retired.
                    if (DBOpr.FieldExist(HBFactory.Instance().Database, "Agent", "PersonID"))
                    {
                        if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Person", "RatioPercent"))
                            DBOpr.AddColumn("Person", "RatioPercent", "float");
                        DBOpr.DoNonQuerySQL("Update p Set p.RatioPercent=a.RatioPercent From Person p, Agent a Where a.PersonID=p.ID");

                        if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Person", "IsDebited"))
                        {
                            if (DBOpr.FieldExist(HBFactory.Instance().Database, "Agent", "IsDebited"))
                            {
                                DBOpr.AddColumn("Person", "IsDebited", "bit");
                                DBOpr.DoNonQuerySQL("Update p Set p.IsDebited=a.IsDebited From Person p, Agent a Where a.PersonID=p.ID");
                            }
                        }
                        if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Person", "LoginName"))
                        {
                            if (DBOpr.FieldExist(HBFactory.Instance().Database, "Agent", "UserID"))
                            {
                                DBOpr.AddColumn("Person", "LoginName", "nvarchar(50)");
                                DBOpr.DoNonQuerySQL("Update p Set p.LoginName=(select loginname from baseuser u where id=a.UserID) From Person p, Agent a Where a.PersonID=p.ID");
                            }
                        }

                        // Update SaleDoc and Agent AgentID->PersonID
                        if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleDoc"))
                        {
                            // Each document table has its constraints dropped before its agent
                            // columns are rewritten from Agent IDs to Person IDs. For example, a
                            // SaleDoc.AgentID of 40, where Agent 40 has PersonID 900, becomes 900.
                            DBOpr.DropConstraints(HBFactory.Instance().Database, "SaleDoc");
                        }
                        if (DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "AgentID"))
                        {
                            DBOpr.DoNonQuerySQL("Update d Set d.AgentID=p.ID From SaleDoc d, Agent a, Person p Where d.AgentID=a.ID And a.PersonID=p.ID");
                        }
                        if (DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "VisitorID"))
                        {
                            DBOpr.DoNonQuerySQL("Update d Set d.VisitorID=p.ID From SaleDoc d, Agent a, Person p Where d.VisitorID=a.ID And a.PersonID=p.ID");
                        }
                        if (DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "DistributorID"))
                        {
                            DBOpr.DoNonQuerySQL("Update d Set d.DistributorID=p.ID From SaleDoc d, Agent a, Person p Where d.DistributorID=a.ID And a.PersonID=p.ID");
                        }
                        if (DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "CoDistributorID"))
                        {
                            DBOpr.DoNonQuerySQL("Update d Set d.CoDistributorID=p.ID From SaleDoc d, Agent a, Person p Where d.CoDistributorID=a.ID And a.PersonID=p.ID");
                        }
                        if (DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "SellerID"))
                        {
                            DBOpr.DoNonQuerySQL("Update d Set d.SellerID=p.ID From SaleDoc d, Agent a, Person p Where d.SellerID=a.ID And a.PersonID=p.ID");
                        }
                        // Update Bijak and Agent AgentID->PersonID
                        if (DBOpr.TableExist(HBFactory.Instance().Database, "Bijak"))
                        {
                            DBOpr.DropConstraints(HBFactory.Instance().Database, "Bijak");
                        }
                        if (DBOpr.FieldExist(HBFactory.Instance().Database, "Bijak", "DistributorID"))
                        {
                            DBOpr.DoNonQuerySQL("Update d Set d.DistributorID=p.ID From Bijak d, Agent a, Person p Where d.DistributorID=a.ID And a.PersonID=p.ID");
                        }
                        if (DBOpr.FieldExist(HBFactory.Instance().Database, "Bijak", "CoDistributorID"))
                        {
                            DBOpr.DoNonQuerySQL("Update d Set d.CoDistributorID=p.ID From Bijak d, Agent a, Person p Where d.CoDistributorID=a.ID And a.PersonID=p.ID");
                        }

                        // Update InvReq and Agent AgentID->PersonID
                        if (DBOpr.TableExist(HBFactory.Instance().Database, "InvReq"))
                        {
                            DBOpr.DropConstraints(HBFactory.Instance().Database, "InvReq");
                        }
                        if (DBOpr.FieldExist(HBFactory.Instance().Database, "InvReq", "PurchaseAgentID"))
                        {
                            DBOpr.DoNonQuerySQL("Update d Set d.PurchaseAgentID=p.ID From InvReq d, Agent a, Person p Where d.PurchaseAgentID=a.ID And a.PersonID=p.ID");
                        }
                        // Update PurchaseDoc and Agent AgentID->PersonID
                        if (DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDoc"))
                        {
                            DBOpr.DropConstraints(HBFactory.Instance().Database, "PurchaseDoc");
                        }
                        if (DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDoc", "PurchaseAgentID"))
                        {
                            DBOpr.DoNonQuerySQL("Update d Set d.PurchaseAgentID=p.ID From PurchaseDoc d, Agent a, Person p Where d.PurchaseAgentID=a.ID And a.PersonID=p.ID");
                        }

                        // Each role root parameter holds the ID of an old Agent tree node. If
                        // PersonTree has no children under that ID yet, every Agent row whose path
                        // starts with "ID/" is copied into PersonTree with the same ID. It becomes
                        // a PersonLeaf when isleaf is set, and its BizRefID is the agent's
                        // PersonID. Then the root is tagged with the role. The parameter value is
                        // placed into the SQL text as it is.
                        var xVisitorRootID = Solvorio.Common.Param.GetParam("VisitorRoot");
                        if (!xVisitorRootID.Empty() && DBOpr.GetSqlScaler("Select top 1 id From PersonTree Where ParentID=" + xVisitorRootID) == null)
                        {
                            // Old Visitor Tree Node --> Person Node
                            DBOpr.DoNonQuerySQL($@"
                            insert into persontree (id, node_type, objver, name, isidle, comments, parentid, code, subsbid, bizrefid)
                            select id, case when isnull(isleaf, 0)=0 then 'PersonNode' else 'PersonLeaf' end, 1, name, isidle, comments, parentid, code, subsbid, personid from agent
                            where path like '{xVisitorRootID}/%'
                            Update PersonTree Set Tags='IVisitor' Where ID={xVisitorRootID}
                        ");
                        }

                        var xDistributorRootID = Solvorio.Common.Param.GetParam("DistributorRoot");
                        if (!xDistributorRootID.Empty() && DBOpr.GetSqlScaler("Select top 1 id From PersonTree Where ParentID=" + xDistributorRootID) == null)
                        {
                            // Old Distributor Tree Node --> Person Node
                            DBOpr.DoNonQuerySQL($@"
                            insert into persontree (id, node_type, objver, name, isidle, comments, parentid, code, subsbid, bizrefid)
                            select id, case when isnull(isleaf, 0)=0 then 'PersonNode' else 'PersonLeaf' end, 1, name, isidle, comments, parentid, code, subsbid, personid from agent
                            where path like '{xDistributorRootID}/%'
                            Update PersonTree Set Tags='IDistributor' Where ID={xDistributorRootID}
                        ");
                        }

                        var xCoDistributorRootID = Solvorio.Common.Param.GetParam("CoDistributorRoot");
                        if (!xCoDistributorRootID.Empty() && DBOpr.GetSqlScaler("Select top 1 id From PersonTree Where ParentID=" + xCoDistributorRootID) == null)
                        {
                            // Old CoDistributor Tree Node --> Person Node
                            DBOpr.DoNonQuerySQL($@"
                            insert into persontree (id, node_type, objver, name, isidle, comments, parentid, code, subsbid, bizrefid)
                            select id, case when isnull(isleaf, 0)=0 then 'PersonNode' else 'PersonLeaf' end, 1, name, isidle, comments, parentid, code, subsbid, personid from agent
                            where path like '{xCoDistributorRootID}/%'
                            Update PersonTree Set Tags='ICoDistributor' Where ID={xCoDistributorRootID}
                        ");
                        }

                        var xSellerRootID = Solvorio.Common.Param.GetParam("SellerRoot");
                        if (!xSellerRootID.Empty() && DBOpr.GetSqlScaler("Select top 1 id From PersonTree Where ParentID=" + xSellerRootID) == null)
                        {
                            // Old Seller Tree Node --> Person Node
                            DBOpr.DoNonQuerySQL($@"
                            insert into persontree (id, node_type, objver, name, isidle, comments, parentid, code, subsbid, bizrefid)
                            select id, case when isnull(isleaf, 0)=0 then 'PersonNode' else 'PersonLeaf' end, 1, name, isidle, comments, parentid, code, subsbid, personid from agent
                            where path like '{xSellerRootID}/%'
                            Update PersonTree Set Tags='ISeller' Where ID={xSellerRootID}
                        ");
                        }

                        //Unknown Agents
                        if (DBOpr.GetSqlScaler("select top 1 id from agent where id not in (select id from persontree)") != null)
                        {
                            var xIsSaleAgent = DBOpr.TableExist(HBFactory.Instance().Database, "SaleDoc")
                                && DBOpr.GetSqlScaler("Select Top 1 ID From SaleDoc Where AgentID is Not Null") != null;
                            var xIsPurchaseAgent = DBOpr.TableExist(HBFactory.Instance().Database, "PurchaseDoc")
                                && DBOpr.GetSqlScaler("Select Top 1 ID From PurchaseDoc Where PurchaseAgentID is Not Null") != null;
                            string AgentType = xIsSaleAgent & xIsPurchaseAgent ? "IPurchaseAgent,ISaleAgent" :
                                Param.GetIntParam("UsePurchaseAgent") > 0 ? "IPurchaseAgent" : "ISaleAgent";

                            var id = DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Tags = '" + AgentType + "'");
                            if (id == null)
                            {
                                DBOpr.DoNonQuerySQL(@"
                                declare @id int
                                set @id=(Select Max(ID) From IDGuide)+1
                                Insert Into PersonTree(id, node_type, objver, name, tags) values(@id, 'PersonNode', 1, 'کارپرداز', '" + AgentType + @"')
                                set identity_insert idguide on
                                insert into idguide(id, classname, createdate) values (@id, 'Solvorio.Person.IPersonNode', GetDate())
                                set identity_insert idguide off
                            ");
                                id = DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Tags = '" + AgentType + "'");
                            }

                            DBOpr.DoNonQuerySQL($@"
                        insert into persontree (id, node_type, objver, name, isidle, comments, parentid, code, subsbid, bizrefid)
                        select id, case when isnull(isleaf, 0)=0 then 'PersonNode' else 'PersonLeaf' end, 1, name, isidle, comments, case when parentid is null then {id} else parentid end, code, subsbid, personid from agent
                        where id not in (select id from persontree)
                    ");
                        }

                        // deleting Agent schema
                        DBOpr.DropConstraints(HBFactory.Instance().Database, "Agent");

                        // Agent is renamed rather than dropped, so its rows stay available under
                        // the new name, and the renamed table no longer passes the guards above.
                        DBOpr.DoNonQuerySQL("EXEC sp_rename    @objname = 'Agent',    @newname = 'XxOldAgent'");
                        DBOpr.BuildPath("PersonTree");
                    }
                }
                catch (Exception ex) { throw new PreUpdateErrorException("خطا در تبديل جدول Agent", ex); }

                try
                {
                    // When DeliveryAgent has rows, a new root tagged 'IShippingAgent' is added.
                    // Each delivery agent becomes a leaf whose tree ID and BizRefID both equal the
                    // delivery agent's ID, so it points at the Person row with that same ID. The
                    // table is then renamed.
                    if (DBOpr.TableExist(HBFactory.Instance().Database, "DeliveryAgent"))
                    {
                        if (DBOpr.GetSqlScaler("Select Top 1 ID From DeliveryAgent") != null)
                        {
                            DBOpr.DoNonQuerySQL("Update Person Set Person_Type='Person' Where Person_Type='DAgent'");
                            DBOpr.DoNonQuerySQL(@"
                            declare @id int
                            set @id=(Select Max(ID) From IDGuide)+1
                            Insert Into PersonTree(id, node_type, objver, name, tags) values(@id, 'PersonNode', 1, 'پيک', 'IShippingAgent')
                            set identity_insert idguide on
                            insert into idguide(id, classname, createdate) values (@id, 'Solvorio.Person.IPersonNode', GetDate())
                            set identity_insert idguide off
                        ");
                            var id = DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Tags = 'IShippingAgent'");
                            DBOpr.DoNonQuerySQL($@"
                            insert into persontree (id, node_type, objver, name, isidle, parentid, code, bizrefid)
                            select id, 'PersonLeaf', 1, name, isidle, {id}, code, id from deliveryagent
                            where id not in (select id from persontree)
                        ");
                        }

                        DBOpr.DropConstraints(HBFactory.Instance().Database, "DeliveryAgent");

                        DBOpr.DoNonQuerySQL("EXEC sp_rename    @objname = 'DeliveryAgent',    @newname = 'XxOldDeliveryAgent'");
                        DBOpr.BuildPath("PersonTree");
                    }
                }
                catch (Exception ex) { throw new PreUpdateErrorException("خطا در تبديل جدول DeliveryAgent", ex); }

                try
                {
                    // Each cashier first becomes a Person row with the same ID. It is typed as a
                    // real person, with its name in FName and its login taken from the linked base
                    // user. Then it becomes a leaf under a new 'ICashier' root, with its ID also
                    // used as the code.
                    if (DBOpr.TableExist(HBFactory.Instance().Database, "Casheir"))
                    {
                        if (!DBOpr.FieldExist(HBFactory.Instance().Database, "Person", "LoginName"))
                        {
                            DBOpr.AddColumn("Person", "LoginName", "nvarchar(50)");
                        }
                        DBOpr.DoNonQuerySQL(@"Insert Into Person(id, person_type, objver, fname, subsbid, loginname, persontype) 
                        Select id, 'Person', 1, name, subsbid, (select loginname from baseuser u where u.id=appuserid), 0 From Casheir");
                        DBOpr.DoNonQuerySQL(@"
                            declare @id int
                            set @id=(Select Max(ID) From IDGuide)+1
                            Insert Into PersonTree(id, node_type, objver, name, tags) values(@id, 'PersonNode', 1, 'صندوقدار', 'ICashier')
                            set identity_insert idguide on
                            insert into idguide(id, classname, createdate) values (@id, 'Solvorio.Person.IPersonNode', GetDate())
                            set identity_insert idguide off
                        ");
                        var id = DBOpr.GetSqlScaler("Select top 1 ID From PersonTree Where Tags = 'ICashier'");
                        DBOpr.DoNonQuerySQL($@"
                            insert into persontree (id, node_type, objver, name, parentid, code, bizrefid)
                            select id, 'PersonLeaf', 1, name, {id}, id, id from Casheir
                            where id not in (select id from persontree)
                        ");
                        DBOpr.DropConstraints(HBFactory.Instance().Database, "Casheir");

                        DBOpr.DoNonQuerySQL("EXEC sp_rename    @objname = 'Casheir',    @newname = 'XxOldCashier'");
                        DBOpr.BuildPath("PersonTree");
                    }
                }
                catch (Exception ex) { throw new PreUpdateErrorException("خطا در تبديل جدول Cashier", ex); }
            }
            // The old sale tax table is renamed only if the new name is free. The old sale tax and
            // toll account parameters then move to the credit-side keys, and only when they are
            // set.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "SaleTaxTable"))
            {
                if (!DBOpr.TableExist(HBFactory.Instance().Database, "TaxTollRate"))
                {
                    DBOpr.DoNonQuerySQL("EXEC sp_rename    @objname = 'SaleTaxTable',    @newname = 'TaxTollRate'");
                    if (Param.GetIntParam("SaleTaxAccountID") > 0)
                        TaxCreditAccountID = Param.GetIntParam("SaleTaxAccountID");
                    if (Param.GetIntParam("SaleTollAccountID") > 0)
                        TollCreditAccountID = Param.GetIntParam("SaleTollAccountID");
                }
            }
            // Existing work types are marked as taxed when the HasTax column is first added.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "PersonWorkType"))
            {
                if (!DBOpr.FieldExist(HBFactory.Instance().Database, "PersonWorkType", "HasTax"))
                {
                    DBOpr.AddColumn("PersonWorkType", "HasTax", "bit");
                    DBOpr.DoNonQuerySQL("update PersonWorkType set HasTax=1");
                }
            }
        }


        /// <summary>
        /// Applies data fixes after the schema update. For a role whose factory does not use codes,
        /// Code is set to 0 in both Person and PersonTree for rows matched by that factory's root
        /// condition, with "t" substituted as the alias. A missing factory makes ?.UseCode null
        /// rather than false, so that role is skipped.
        /// </summary>
        public void UpdateSchema()
        {
            // if not UseCode --> Code=0
            if (GetFactory<IVendor>()?.UseCode == false)
            {
                Solvorio.Common.DBOpr.ExecuteQuery(
                    @"update Person set Code=0 Where ID In (Select t.BizRefID From PersonTree t Where " + string.Format(GetFactory<IVendor>().RootCondition, "t") + ")", false);
                Solvorio.Common.DBOpr.ExecuteQuery(
                    @"update t set Code=0 From PersonTree t Where " + string.Format(GetFactory<IVendor>().RootCondition, "t"), false);
            }
            if (GetFactory<ICustomer>()?.UseCode == false)
            {
                Solvorio.Common.DBOpr.ExecuteQuery(
                    @"update Person set Code=0 Where ID In (Select t.BizRefID From PersonTree t Where " + string.Format(GetFactory<ICustomer>().RootCondition, "t") + ")", false);
                Solvorio.Common.DBOpr.ExecuteQuery(
                    @"update t set Code=0 From PersonTree t Where " + string.Format(GetFactory<ICustomer>().RootCondition, "t"), false);
            }


            // Forces the buyer type code into 5..8 and the seller type code into 5..7. NULL is
            // treated as 0 and so becomes 5; for example, 9 becomes 5, while 6 is kept.
            DBOpr.DoNonQuerySQL(@"update Person set HCKharidarType1Code=5 where ISNULL(HCKharidarType1Code, 0) not between 5 and 8
            update Person set HCForoushandeType1Code = 5 where ISNULL(HCForoushandeType1Code, 0) not between 5 and 7");
            // In each document table that has the columns, sarfasltype outside 1..8 becomes 6 and
            // VajhType outside 1..5 becomes 4, with NULL counted as out of range.
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "SaleDoc", "sarfasltype"))
            {
                DBOpr.DoNonQuerySQL(@"update SaleDoc set sarfasltype = 6 where ISNULL(sarfasltype, 0) not between 1 and 8
            update SaleDoc set VajhType = 4 where ISNULL(VajhType, 0) not between 1 and 5");
            }
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "PurchaseDoc", "sarfasltype"))
            {
                DBOpr.DoNonQuerySQL(@"update purchasedoc set sarfasltype = 6 where ISNULL(sarfasltype, 0) not between 1 and 8
            update purchasedoc set VajhType = 4 where ISNULL(VajhType, 0) not between 1 and 5");
            }

            // The old single TaxAccountID is copied to the four tax and toll keys, but only while
            // TaxCreditAccountID is still unset. The two other-toll keys are left as they are.
            if (Param.GetIntParam("TaxAccountID") != 0 && Param.GetIntParam("TaxCreditAccountID") == 0)
            {
                Param.SetParam("TaxDebitAccountID", Param.GetIntParam("TaxAccountID").ToString());
                Param.SetParam("TaxCreditAccountID", Param.GetIntParam("TaxAccountID").ToString());
                Param.SetParam("TollDebitAccountID", Param.GetIntParam("TaxAccountID").ToString());
                Param.SetParam("TollCreditAccountID", Param.GetIntParam("TaxAccountID").ToString());
            }

            // RealPerson columns are folded into Person as type 0, and Sex is mapped to Gender.
            // Constraints on RealPerson and on Employee, when present, are dropped before
            // RealPerson itself is dropped.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "RealPerson"))
            {
                DBOpr.DoNonQuerySQL(@"update p set 
                    p.Person_Type='Person',
                    p.PersonType=0,
                    p.BirthDate=pr.BirthDate, 
                    p.DadName=pr.DadName, 
                    p.FName=isnull(pr.FName, ''), 
                    p.LName=isnull(pr.LName, ''), 
                    p.Gender=pr.Sex, 
                    p.SSN=pr.SSN, 
                    p.Title=pr.Title, 
                    p.IdNo=pr.IdNo, 
                    p.RegisterPlace=pr.RegisterPlace, 
                    p.IsForeign=pr.IsForeign 
                from Person p, RealPerson pr where p.ID=pr.PersonID");
                DBOpr.DropConstraints(HBFactory.Instance().Database, "RealPerson");
                if (DBOpr.TableExist(HBFactory.Instance().Database, "Employee"))
                {
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "Employee");
                }
                DBOpr.DoNonQuerySQL("drop table RealPerson");
            }

            // LegalPerson columns are folded into Person as type 1, with CompName becoming
            // CompanyName and NULL turned into ''. The table is then dropped.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "LegalPerson"))
            {
                DBOpr.DoNonQuerySQL(@"update p set 
                    p.Person_Type='Person',
                    p.PersonType=1,
                    p.CompanyName=isnull(pl.CompName,''), 
                    p.OrgType=pl.OrgType, 
                    p.Activity=pl.Activity, 
                    p.RegisterDate=pl.RegisterDate, 
                    p.RegisterNo=pl.RegisterNo, 
                    p.ChiefName=pl.ChiefName, 
                    p.ChiefTel=pl.ChiefTel, 
                    p.CommercialManagerName=pl.CommercialManagerName, 
                    p.CommercialManagerTel=pl.CommercialManagerTel, 
                    p.OperationManagerName=pl.OperationManagerName, 
                    p.OperationManagerTel=pl.OperationManagerTel, 
                    p.FinancialManagerName=pl.FinancialManagerName, 
                    p.FinancialManagerTel=pl.FinancialManagerTel 
                from Person p, LegalPerson pl where p.ID=pl.PersonID");
                DBOpr.DropConstraints(HBFactory.Instance().Database, "LegalPerson");
                DBOpr.DoNonQuerySQL("drop table LegalPerson");
            }

            DBOpr.DoNonQuerySQL(@"Update Person Set HCForoushandeType1Code=5 Where HCForoushandeType1Code is null");
            DBOpr.DoNonQuerySQL(@"Update Person Set HCKharidarType1Code=5 Where HCKharidarType1Code is null");
            // Address1 is filled from Address only when all three address slots are empty.
            // Address2 is filled from DeliveryAddress, when that column exists, only if slots 2
            // and 3 are empty.
            DBOpr.DoNonQuerySQL(@"Update Person Set Address1=Address Where Address1 is Null And Address2 is Null And Address3 is Null");
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "Person", "DeliveryAddress"))
                DBOpr.DoNonQuerySQL(@"Update Person Set Address2=DeliveryAddress Where Address2 is Null And Address3 is Null");
        }



        /// <summary>
        /// Fails at once on an empty table. The whole tree is loaded once, ordered by name, and
        /// passed by reference, so leaves created for earlier rows count as matches for later rows.
        /// It returns (created, updated). Rows are saved one by one, so when a row fails the
        /// earlier ones stay saved, and the rethrown message begins with those counts; for example,
        /// three new persons then a failure gives a message starting with 3.
        /// </summary>
        public Tuple<int, int> ImportPersons<PNode, PLeaf>(IPersonFactory Factory, List<string[]> PersonTable, IPersonNode MainNode, bool useCode = true) where PNode : IPersonNode where PLeaf : IPersonLeaf
        {
            if (PersonTable == null || PersonTable.Count == 0)
            {
                throw new CException("هيچ اطلاعاتي وجود ندارد!".Translate());
            }
            int savedItemCount = 0, savedUpdateItemCount = 0;
            try
            {
                IList<IPersonNode> allPersonNodes = Factory.GetTreeList("Order by {0}.Name", true);
                for (int i = 0; i < PersonTable.Count; i++)
                {
                    if (SaveNewPerson(Factory, PersonTable[i], MainNode, ref allPersonNodes, useCode) > 0)
                        savedItemCount++;
                    else
                        savedUpdateItemCount++;
                }
                return new Tuple<int, int>(savedItemCount, savedUpdateItemCount);
            }
            catch (Exception ex)
            {
                string sRet = "";
                if (savedItemCount > 0 || savedUpdateItemCount > 0)
                {
                    sRet = string.Format($"{savedItemCount.ToString() + " شخص جديد اضافه شد"}  {(savedUpdateItemCount > 0 ? savedUpdateItemCount.ToString() + " شخص موجود بروزرساني شد" : "")} ");
                }
                throw new CException(sRet + " " + ex.Message);
            }

        }

        /// <summary>
        /// Row layout: 1 father name, 2 parent, 3 group, 4 payee name, 5 group code, 6 payee code,
        /// 7 name, 8 last name, 9 national code, 10 economic code, 11 state, 12 city, 13 address,
        /// 14 postal code, 15 phone. It returns 0 after updating a matching leaf and 1 after
        /// creating one.
        /// </summary>
        private static int SaveNewPerson(IPersonFactory Factory, string[] PersonData, IPersonNode MainNode, ref IList<IPersonNode> allPersonNodes, bool useCode = true)
        {
            string fatherName = PersonData[1]?.ToString(), parentName = PersonData[2]?.ToString(), groupName = PersonData[3]?.ToString();
            string payeName = PersonData[4]?.ToString();
            // A code that fails to parse stays 0, which the code below treats as "no code given".
            long is_group_Id = 0; long.TryParse(PersonData[5]?.ToString(), out is_group_Id);
            long is_payename_Id = 0; long.TryParse(PersonData[6]?.ToString(), out is_payename_Id);
            string name = PersonData[7]?.ToString(), lastname = PersonData[8]?.ToString();
            string nationalCode = PersonData[9]?.ToString(), ecumeCode = PersonData[10]?.ToString(), stateName = PersonData[11]?.ToString(), cityName = PersonData[12]?.ToString(),
                address = PersonData[13]?.ToString(), postalCode = PersonData[14]?.ToString(), phoneNumber = PersonData[15]?.ToString();

            IPersonNode qqqSubGroup = null;

            IPersonLeaf leaf = null;
            // A match is a leaf whose name, with spaces removed, equals name plus last name with
            // spaces removed, and whose stored SSN equals the national code, both also stripped of
            // spaces. The first match wins.
            foreach (IPersonNode node in allPersonNodes)
            {
                if (node.IsLeaf && node.Name.Replace(" ", "") == (name + lastname).Replace(" ", ""))
                {
                    IPersonLeaf cLeaf = (IPersonLeaf)node;
                    if (cLeaf.BizRef.SSN?.Replace(" ", "") == nationalCode?.Replace(" ", ""))
                    {
                        leaf = cLeaf;
                        break;
                    }
                }
            }
            if (leaf != null)
            {
                // National and economic codes replace the stored values only when they pass
                // ValidateSSN under the leaf's legal or real rule. Other fields are overwritten
                // whenever the row supplies a non-null value.
                if (CalrenorOther.ValidateSSN(nationalCode, leaf.PersonType == EPersonType.Legal))
                {
                    leaf.BizRef.SSN = nationalCode;
                }
                if (CalrenorOther.ValidateSSN(ecumeCode, leaf.PersonType == EPersonType.Legal))
                {
                    leaf.BizRef.EconomicalCode = ecumeCode;
                }
                if (stateName != null)
                    leaf.BizRef.State = stateName;
                if (cityName != null)
                    leaf.BizRef.City = cityName;
                if (phoneNumber != null)
                    leaf.BizRef.Tel = phoneNumber;
                if (address != null)
                    leaf.BizRef.Address = address;
                if (postalCode != null)
                    leaf.BizRef.PostalCode = postalCode;


                // The group code is applied after the payee code, so when both are set and useCode
                // is true, the group code wins; for example, payee 101 and group 7 leave Code 7.
                if (is_payename_Id != 0)
                    leaf.BizRef.Code = useCode ? is_payename_Id : leaf.BizRef.Code;
                if (is_group_Id != 0 & useCode)
                    leaf.BizRef.Code = is_group_Id;

                leaf.Save();
                return 0;
            }
            else
            {
                // MainNode is fetched again from the factory by its ID; if no node matches, the
                // [0] index throws.
                qqqSubGroup = Factory.GetNodeList("{0}.ID =" + MainNode.ID.ToString(), true)[0];
                IPersonLeaf newleaf = Factory.NewLeaf(qqqSubGroup);
                // DetectPersonType may return the out-of-range value -1, which falls to the last
                // branch below and fills both the person names and the company name.
                newleaf.PersonType = DetectPersonType(lastname, nationalCode, ecumeCode);
                if (is_payename_Id != 0)
                    newleaf.Code = useCode ? is_payename_Id : 0;
                IPerson newPrs = Factory.NewBiz(newleaf);
                newPrs.PersonType = newleaf.PersonType;
                if (is_payename_Id != 0)
                    newPrs.Code = useCode ? is_payename_Id : 0;
                if (newleaf.PersonType == EPersonType.Person)
                {
                    if (lastname.Empty())
                    {
                        // With no last name, the name splits at its first space only; for example,
                        // "A B C" gives FName "A" and LName "B C".
                        string[] xfullName = name.Split(new char[] { ' ' }, 2);
                        newPrs.FName = xfullName[0];
                        if (xfullName.Length > 1)
                            newPrs.LName = xfullName[1];
                    }
                    else
                    {
                        newPrs.FName = name;
                        newPrs.LName = lastname;
                    }
                }
                else if (newleaf.PersonType == EPersonType.Legal)
                {
                    newPrs.CompanyName = (name + " " + lastname).Trim(); ;
                }
                else
                {
                    newPrs.FName = name;
                    newPrs.LName = lastname;
                    newPrs.CompanyName = (name + " " + lastname).Trim();
                }
                newPrs.EconomicalCode = ecumeCode;
                // The economic code is always stored. The national code is stored only if
                // ValidateSSN accepts it under its default rule.
                if (CalrenorOther.ValidateSSN(nationalCode))
                {
                    newPrs.SSN = nationalCode;
                }
                newPrs.State = stateName;
                newPrs.City = cityName;
                newPrs.Address = address;
                newPrs.PostalCode = postalCode;
                newPrs.Tel = phoneNumber;

                // BizRef is linked before GetNewSubSb is called. The SubSb name gets today's
                // Shamsi date and the time appended to the leaf name. The new leaf is added to
                // allPersonNodes so later rows in the same import can match it.
                newleaf.BizRef = newPrs;
                newPrs.SubSb = ((CPersonLeaf)newleaf).GetNewSubSb();
                if (is_group_Id != 0)
                    newPrs.SubSb.Code = useCode ? is_group_Id : 0;
                newPrs.SubSb.Name = newleaf.Name + " " + CalrenorDateTime.ShamsiToday() + " " + CalrenorDateTime.Time();
                ((CPersonLeaf)newleaf).Save();
                allPersonNodes.Add(newleaf);
                return 1;
            }
        }




        /// <summary>
        /// Checks run in order and the first hit decides. A last name gives Person, a 10-character
        /// SSN gives Person and an 11-character SSN gives Legal. An economic code valid under the
        /// legal rule gives Legal, and one valid under the other rule gives Person. If nothing
        /// matches the result is (EPersonType)(-1). For example, no last name with an 11-character
        /// SSN gives Legal.
        /// </summary>
        private static EPersonType DetectPersonType(string LastName, string sSN, string economicalCode)
        {
            EPersonType result = (EPersonType)(-1);
            if (!LastName.Empty())
            {
                result = EPersonType.Person;
            }
            else if (!sSN.Empty() && sSN.Length == 10)
            {
                result = EPersonType.Person;
            }
            else if (!sSN.Empty() && sSN.Length == 11)
            {
                result = EPersonType.Legal;
            }
            else if (!economicalCode.Empty() && CalrenorOther.ValidateEconomyCode(economicalCode, true))
            {
                result = EPersonType.Legal;
            }
            else if (!economicalCode.Empty() && CalrenorOther.ValidateEconomyCode(economicalCode, false))
            {
                result = EPersonType.Person;
            }
            return result;
        }

        /// <summary>
        /// Processes SubSbs in list order. The first exception stops the loop and is shown as an
        /// alert instead of being thrown, and persons created before it remain.
        /// </summary>
        public void GeneratePersonFromSubSb(IPersonFactory factory, IList<CSubSb> subsbList)
        {
            if (subsbList == null || subsbList.Count == 0)
                return;
            try
            {
                foreach (var subSb in subsbList)
                {
                    CreatPersonTreeFromSubSb(factory, subSb);
                }
            }
            catch (Exception ex)
            {
                CMessengerMgr.Instance().ShowAlert("خطا ".Translate() + ex.Message, AlertCloseOptions.CloseOk);
            }
        }
        /// <summary>
        /// The parent person node is the one whose SubSb is this SubSb's parent; if there is none,
        /// null is passed. A leaf SubSb becomes a person leaf. Any other SubSb becomes a node,
        /// found or created, and then each child SubSb is handled recursively, each finding its own
        /// parent node the same way.
        /// </summary>
        public static void CreatPersonTreeFromSubSb(IPersonFactory factory, CSubSb subSb)
        {
            IPersonNode parentNode = subSb.Parent == null ? null : factory.GetNodeList(Condition.MakeNumeric("{0}.SubSb", subSb.Parent.ID), true)?.FirstOrDefault();

            if (subSb.IsLeaf)
            {
                CreatePersonLeafFromSubSb(factory, subSb, parentNode);
                return;
            }
            parentNode = CreatePersonNodeFromSubSb(factory, subSb, parentNode);
            {
                foreach (var item in CSubSb.GetList<CSubSb>(Condition.MakeNumeric("{0}.Parent", subSb.ID)))
                {
                    CreatPersonTreeFromSubSb(factory, item);
                }
            }
        }
        private static IPersonNode CreatePersonNodeFromSubSb(IPersonFactory factory, CSubSb subSb, IPersonNode Parent = null, bool IsLegal = false)
        {
            // Looks for an existing node with the same trimmed name anywhere in the factory's
            // tree, not by SubSb. A match is returned unchanged, even if it sits under a different
            // parent.
            IPersonNode node = factory.GetNodeList(Condition.Merge(Condition.Make("LTrim(RTrim({0}.Name))", subSb.Name.Trim())))?.FirstOrDefault();
            if (node != null)
                return node;

            node = factory.NewNode(Parent);
            if (IsLegal)
                node.PersonType = EPersonType.Legal;
            else
                node.PersonType = EPersonType.Person;
            node.SubSb = subSb;

            node.Name = subSb.Name;
            node.Save();

            return node;
        }
        private static IPersonLeaf CreatePersonLeafFromSubSb(IPersonFactory factory, CSubSb subSb, IPersonNode Parent = null, bool? IsLegal = null)
        {
            // Looks for an existing leaf by trimmed person name; a match is returned without
            // copying any SubSb data.
            IPersonLeaf leaf = factory.GetLeafList(Condition.Merge(Condition.Make("LTrim(RTrim({0}.BizRef.Name))", subSb.Name.Trim())))?.FirstOrDefault();
            if (leaf != null)
                return leaf;

            leaf = factory.NewLeaf(Parent);
            leaf.BizRef = factory.NewBiz(leaf);

            // When the caller gives no answer, the person counts as legal if the SubSb is marked
            // as a legal person or its SSN passes the legal-rule check.
            if (IsLegal == null)
                IsLegal = subSb.PersonType == ESubSbPersonType.LegalPerson
                || CalrenorOther.ValidateSSN(subSb.SSN, isLegal: true);

            if (IsLegal.Value)
            {
                leaf.PersonType = EPersonType.Legal;
                leaf.BizRef.PersonType = EPersonType.Legal;
                leaf.BizRef.CompanyName = subSb.Name;
            }
            else // person
            {
                leaf.PersonType = EPersonType.Person;
                leaf.BizRef.PersonType = EPersonType.Person;
                leaf.BizRef.FName = subSb.FName;
                leaf.BizRef.LName = subSb.LName;
                // If first and last name leave Name empty, the whole SubSb name is used as the
                // first name.
                if (leaf.BizRef.Name.Empty())
                    leaf.BizRef.FName = subSb.Name;
            }
            leaf.BizRef.SubSb = subSb;
            leaf.BizRef.EconomicalCode = subSb.EcoCode;
            leaf.BizRef.SSN = subSb.SSN;
            // A positive IncludeTaxType is cast straight into both the buyer and the seller type
            // code, so the two enums must share its numbering; for example, 6 sets both codes to
            // 6.
            if (subSb.IncludeTaxType > 0)
            {
                leaf.BizRef.HCKharidarType1Code = (EHCKharidarType1Code)subSb.IncludeTaxType;
                leaf.BizRef.HCForoushandeType1Code = (EHCForoushandeType1Code)subSb.IncludeTaxType;
            }
            leaf.BizRef.Address = subSb.Address;
            leaf.BizRef.PostalCode = subSb.PostalCode;
            leaf.BizRef.State = subSb.State;
            leaf.BizRef.City = subSb.City;
            leaf.BizRef.Tel = subSb.Tel;
            leaf.BizRef.Fax = subSb.Fax;
            leaf.BizRef.Mobile = subSb.Mobile;
            // With UseAsia, a CPerson gets the first work type in the list; no work type is set if
            // the list is empty.
            if (AppConfig.Instance().UseAsia)
            {
                var person = leaf.BizRef as CPerson;
                if (person != null)
                {
                    person.WorkType = CPersonWorkType.GetList().FirstOrDefault();
                }
            }

            leaf.Save();

            return leaf;
        }
        /// <summary>
        /// Distinct non-blank trimmed values of one Person column. The Persian letter correction
        /// can merge spellings, hence the second Distinct. Each value is wrapped as { Name }, the
        /// member that the City lookup reads. The fld argument goes into the query text as is.
        /// </summary>
        public static System.Collections.IList GetPersonFieldDistinct(string fld = "City")
        {
            QueryParam q = new QueryParam();
            q.Select = "distinct ''+ltrim(rtrim({0}." + fld + "))";
            // The condition text also carries the ORDER BY, so the non-blank filter and the sort
            // go together in one string.
            q.Condition = "ltrim(isnull({0}." + fld + ",'')) > '' order by ''+ltrim(rtrim({0}." + fld + "))";
            var ls = CPersistable.GetList<string, IPerson>(q, true);
            return (ls ?? new List<string>()).Select(x => x.CorrectPersianLetter()).Distinct().Select(x => new { Name = x}).ToList();
        }




        /// <summary>
        /// Each ID list is split on commas, and tokens that are not positive integers are dropped;
        /// for example, "12,ab,0,30" gives 12 and 30. The account condition keeps accounts inside
        /// trees rooted at the remainder accounts and outside the ignore list. It is then aliased
        /// as genLdItem for the detailed report or as g for the brief one.
        /// </summary>
        public CReport2 RptTurn(string xSubSbCnd = "", string xSubSbCndTitle = "", int xDocStatus = -1, string xFromDate = "", string xToDate = "", bool xDetailed = false, bool xShowZeroRemain = false, bool xShowOldRemain = false)
        {
            IEnumerable<int> xAccounts = Instance().RemainAccountIDs?.Split(',')?.Select(x => int.TryParse(x, out int result) ? result : 0)?.Where(x => x > 0);
            IEnumerable<int> xExceptAccounts = Instance().RemainIgnoreAccountIDs?.Split(',')?.Select(x => int.TryParse(x, out int result) ? result : 0)?.Where(x => x > 0);
            // --- set account cnd ---
            string xAccountCnd = Condition.Merge(
                    CKernelMgr.AccountFactory.GetTreeCondition(
                        ETreePart.Root
                        , "{0}.Account"
                        , Condition.MakeInNumeric("{0}", xAccounts))
                    , Condition.MakeNotInNumeric("{0}.Account", xExceptAccounts));
            if (xDetailed)
                return CKernelMgr.Instance().RptAccountTurningDetail(0, 0, xFromDate, xToDate, xDocStatus, null, null, xSubSbCnd, null, null, null, xSubSbCndTitle, "", "", EAccountType.SubSb.ToString(), EAccountType.Account.ToString(), "genLdItem.ItemDate, genLdItem.GenericDoc.DocNo", xShowOldRemain, xAccountCnd.Format("genLdItem"));
            else
                return CKernelMgr.Instance().RptAccountTurningBrief(0, 0, xFromDate, xToDate, xDocStatus, null, null, xSubSbCnd, null, null, null, xSubSbCndTitle, EAccountType.SubSb.ToString(), "", EAccountType.Account.ToString(), "", xShowZeroRemain, xShowOldRemain, xAccountCnd.Format("g"));
        }


        /// <summary>
        /// Returns the Tags of a node whose non-empty Tags are set and whose Path is a prefix of
        /// the given path, meaning the node itself or one of its ancestors. A node with Path "P"
        /// matches any path that starts with "P". Quotes in the path are doubled, and a blank path
        /// returns null without a query.
        /// </summary>
        public string GetTagsByPath(string path)
        {
            if (path.Empty())
                return null;
            return CPersistable.Get<string, IPersonNode>(
                   new QueryParam()
                   {
                       Select = "{0}.Tags as Tags",
                       Condition = "{0}.Tags <> '' and '" + path.Replace("'", "''") + @"' like {0}.Path +  '%'"
                   });
        }
    }
}
