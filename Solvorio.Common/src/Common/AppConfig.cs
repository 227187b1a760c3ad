/*
 * Holds the module setup for the application: which assemblies and command sets are registered,
 * and whether a named system counts as installed. Instance builds a cached object through
 * readData. readData reads app.config for the application and database settings, starts the
 * database factory with the first database, then loads the JSON kept under the UserParam key
 * AppConfig2. Where that JSON is missing parts, it falls back to the XML entries or to the New()
 * defaults. Instance then runs PreLoadingConfig, calls RegisterParams on every assembly, and only
 * then calls CreateInstance on each. The static tables Systems, requirements, Dependencies and
 * Incompatibles drive AddSystem and the Get* lookups. The static isChanged flag records any change
 * to the loaded setup, so PreUpdateScema can write it back through Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

using Newtonsoft.Json;

#pragma warning disable CS0649

namespace Solvorio.Common
{
    public class AppConfig
    {
        /// <summary>
        /// Static delegates assigned from outside the class; because each is a Func&lt;string&gt;,
        /// its value is worked out when it is called, not when it is assigned.
        /// </summary>
        public static Func<string> OwnerID, OwnerName, OwnerComments, OwnerAddress, OwnerTel;
        
        /// <summary>
        /// Null until the first Instance call, which sets it once for the process by comparing the
        /// process name with "devenv".
        /// </summary>
        private static bool? designMode;

        /// <summary>
        /// Cached object returned by Instance. It is cleared by refresh or by a failed load, and
        /// replaced by Save.
        /// </summary>
        private static AppConfig instance;
        /// <summary>
        /// Static, so it is shared by every AppConfig object. readData, PreLoadingConfig and
        /// correctAssemblyOrder set it when they alter the loaded setup; PreUpdateScema clears it
        /// after saving.
        /// </summary>
        private static bool isChanged = false;

        public AppConfig()
        { }

        public static string VersionNo()
            => "1.25.11.1"
            .CompareTo(AppDomain.CurrentDomain.GetAssemblies().Where(x => x.GetName().Name.Contains("Solvorio"))
            .OrderByDescending(x=>x.GetName().Version).First().GetName().Version.ToString()) > 0 ? "1.25.11.1" : AppDomain.CurrentDomain.GetAssemblies().Where(x => x.GetName().Name.Contains("Solvorio"))
            .OrderByDescending(x=>x.GetName().Version).First().GetName().Version.ToString();
        
        /// <summary>
        /// Folder that holds app.config. Instance fills it from the AppDomain base directory when
        /// it is null. readXmlData and readData use it in Path.Combine, so it must be set before
        /// they are called directly.
        /// </summary>
        public static string AppPath { get; set; }

#pragma warning disable
        /// <summary>
        /// Keys are the system names that HasSystem, AddSystem and GetIncompatibles work with.
        /// Values are the titles that AddSystem stores in CommandSetConfig.Title. A new dictionary
        /// is built on each access, so edits to the returned object are lost.
        /// </summary>
        public static Dictionary<string, string> Systems
            => new Dictionary<string, string>()
            {
                { "MultiCompany", "چند شركتي" },
                { "Book", "حسابداري" },
                { "Treasury", "دريافت و پرداخت" },
                { "Inventory", "انبار" },
                { "Asset", "دارايي ثابت" },
                { "Sale", "فروش" },
                { "Purchase", "خريد" },
                { "Wage", "حقوق و دستمزد" },
                { "NexonWage", "نكسون دستمزد" },
                { "Contract", "قرارداد" },
                { "TaxBook", "حسابداري مالياتي" },
                { "TaxGov", "سامانه موديان" },
                { "Distrib", "فروش مويرگي" },
                { "Ralnoria", "سافوم" },
                { "Flour", "آسياباني" },
                { "FlourLab", "آزمايشگاه" },
                { "CalmeVia", "كيان باطري" },
                { "Shop", "سيستم فروشگاهي" },
                { "KurdishShop", "ژميرياري فروشگاه" },
                { "Chabok", "چابك" },
                { "Asan", "ئاسان" },
                { "CargoWeigh", "توزين" },
                { "CargoAsia", "آسیابار" },
                { "Refinery", "پالايشگاه" },
                { "SalePOS", "صندوق فروشگاهي" },
                { "Pasandaz", "صندوق پس انداز" },
                { "Tashrifat", "تشريفات" },
                { "Clinic", "كلينك" },
                { "HealthIns", "بيمه درمان" },
                { "Budget", "بودجه" },
                { "SMS", "پیامرسان" },
            };
#pragma warning restore
        /// <summary>
        /// Names each system's needed entries. AddSystem treats names ending in Win or Wpf as
        /// command sets and every other name as an assembly. Like the other tables, it is rebuilt
        /// on each read.
        /// </summary>
        private static Dictionary<string, string[]> requirements
            => new Dictionary<string, string[]>
            {
                {"MultiCompany", new string[] { "Solvorio.MultiCompany", "Solvorio.MultiCompanyWin" } },
                {"Book", new string[] { "Solvorio.Report", "Solvorio.Book", "Solvorio.BookWin" }},
                {"Treasury", new string[] {"Solvorio.Report", "Solvorio.Treasury", "Solvorio.TreasuryWin" } },
                {"Inventory", new string[] { "Solvorio.Report", "Solvorio.Person", "Solvorio.Good", "Solvorio.SibGood", "Solvorio.Inventory", "Solvorio.Purchase", "Solvorio.Sale", "Solvorio.SibPerson", "Solvorio.Treasury", "Solvorio.InventoryWin" }},
                {"Purchase", new string[] { "Solvorio.Report", "Solvorio.Person", "Solvorio.Good", "Solvorio.SibGood", "Solvorio.Inventory", "Solvorio.Purchase", "Solvorio.Sale", "Solvorio.SibPerson", "Solvorio.Treasury", "Solvorio.PurchaseWin" } },
                {"Asset", new string[] { "Solvorio.Report", "Solvorio.Person", "Solvorio.Good", "Solvorio.SibGood", "Solvorio.Inventory", "Solvorio.Purchase", "Solvorio.Sale", "Solvorio.SibPerson", "Solvorio.Treasury", "Solvorio.Asset", "Solvorio.AssetWin" } },
                {"Contract", new string[]{"Solvorio.Report", "Solvorio.Contract", "Solvorio.ContractWin" } },
                {"Wage", new string[]{ "Solvorio.Report", "Solvorio.Person", "Solvorio.Human", "Solvorio.HumanWin" } },
                {"NexonWage", new string[]{ "Solvorio.Report","Solvorio.Person", "Solvorio.NexonHuman", "Solvorio.NexonHumanWin" } },
                {"Distrib", new string[] { "Solvorio.Distrib" }},
                {"Ralnoria", new string[] { "Solvorio.RalnoriaSale" }},
                {"CalmeVia", new string[] { "Solvorio.CalmeVia" }},
                {"KurdishShop", new string[] { "Solvorio.KurdishShop" } },
                {"Flour", new string[] { "Solvorio.Report", "Solvorio.FlourCustomer", "Solvorio.FlourGood", "Solvorio.Flour", "Solvorio.FlourWin"}},
                {"FlourLab", new string[] { "Solvorio.FlourLabWin" }},
                {"Clinic", new string[] { "Solvorio.Clinic" }},
                {"Pasandaz", new string[]{ "Solvorio.Person", "Solvorio.Treasury", "Solvorio.Railroad", "Solvorio.RailroadWin" } },
                {"HealthIns", new string[]{ "Solvorio.Person", "Solvorio.Kernel", "Solvorio.HealthIns" } },
                {"Budget", new string[] { "Solvorio.Budget" }},
                {"Tashrifat", new string[]{ "Solvorio.Person", "Solvorio.Treasury", "Solvorio.Good", "Solvorio.SibGood", "Solvorio.QFoods", "Solvorio.QFoodsWin" } },
                {"TaxBook", new string[]{ "Solvorio.Person", "Solvorio.Kernel", "Solvorio.Book", "Solvorio.Good", "Solvorio.SibGood", "Solvorio.Inventory", "Solvorio.Purchase", "Solvorio.Sale", "Solvorio.SibPerson", "Solvorio.Treasury", "Solvorio.TaxBook", "Solvorio.TaxBookWin" }},
                {"TaxGov", new string[]{ "Solvorio.Person", "Solvorio.Kernel", "Solvorio.TaxGov", "Solvorio.TaxGovWin" } },
                {"CargoWeigh", new string[] { "Solvorio.CargoWeigh", "Solvorio.CargoWeighWin" }},
                {"CargoAsia", new string[] { "Solvorio.CargoWeigh", "Solvorio.CargoWeighWin", "Solvorio.CargoAsia", "Solvorio.CargoAsiaWin" }},
                {"Refinery", new string[] { "Solvorio.Refinery" }},
                {"Sale", new string[] { "Solvorio.Report", "Solvorio.Person", "Solvorio.Good", "Solvorio.SibGood", "Solvorio.Inventory", "Solvorio.Purchase", "Solvorio.Sale", "Solvorio.SibPerson", "Solvorio.Treasury", "Solvorio.SaleWin" } },
                {"Shop", new string[] { "Solvorio.Person", "Solvorio.Good", "Solvorio.SibGood", "Solvorio.Inventory", "Solvorio.Sale", "Solvorio.Treasury", "Solvorio.TradeCustomer", "Solvorio.TradeGood", "Solvorio.SmallKernel", "Solvorio.SmallBook", "Solvorio.Trade", "Solvorio.TradeWin"}},
                {"Chabok", new string[] { "Solvorio.Person", "Solvorio.Kernel", "Solvorio.Book", "Solvorio.Good", "Solvorio.ChabokGood", "Solvorio.ChabokPerson", "Solvorio.Treasury", "Solvorio.Chabok", "Solvorio.ChabokWin" }},
                {"Asan", new string[] { "Solvorio.Person", "Solvorio.Kernel", "Solvorio.Book", "Solvorio.Good", "Solvorio.AsanGood", "Solvorio.AsanPerson", "Solvorio.Treasury", "Solvorio.Asan", "Solvorio.AsanWin" }},
                {"SalePOS", new string[] { "Solvorio.Person", "Solvorio.Kernel", "Solvorio.Good", "Solvorio.Market", "Solvorio.SalePOS", "Solvorio.SalePOSWpf" }},
                {"SMS", new string[] { "Solvorio.SMS" }},
            };

        /// <summary>
        /// Direct dependencies only; GetDependencies follows them through further levels. For
        /// example, FlourLab needs Flour, which in turn needs Sale, Book and Treasury.
        /// </summary>
        private static Dictionary<string, string[]> Dependencies
            => new Dictionary<string, string[]>
            {
                { "Contract", new string[] { "Sale" } },
                { "Distrib", new string[] { "Sale" } },
                { "Ralnoria", new string[] { "Sale" } },
                { "CalmeVia", new string[] { "Sale","Purchase","Treasury" } },
                { "KurdishShop", new string[] { "Shop" } },
                { "Flour", new string[] { "Sale", "Book", "Treasury" } },
                { "FlourLab", new string[] { "Flour" } },
                { "Clinic", new string[] { "Sale", "Treasury" } },
                { "Pasandaz", new string[] { "Treasury" } },
                { "Budget", new string[] { "Book" } },
                { "Tashrifat", new string[] { "Treasury" } },
                { "CargoWeigh", new string[] { "Sale", "Purchase", "Inventory" } },
                { "Refinery", new string[] { "CargoWeigh" } },
                { "CargoAsia", new string[] { "CargoWeigh" } },
                { "SMS", new string[] { "Sale" } },
            };

        /// <summary>
        /// Listed in one direction only. GetIncompatibles also adds the reverse pairs and any
        /// system that depends on an incompatible one.
        /// </summary>
        private static Dictionary<string, string[]> Incompatibles
            => new Dictionary<string, string[]>
            {
                { "Distrib", new string[] { "Contract" } },
                { "Flour", new string[] { "CargoWeigh", "Contract", "Distrib", "Ralnoria", "CalmeVia", "Clinic" } },
                { "Ralnoria", new string[] { "CalmeVia", "Clinic" } },
                { "CalmeVia", new string[] { "Clinic" } },
                { "Chabok", new string[] { "Sale", "Purchase", "Inventory", "Shop", "Asan" } },
                { "Asan", new string[] { "Sale", "Purchase", "Inventory", "Shop" } },
                { "Shop", new string[] { "Sale","Purchase","Inventory" } },
                { "Wage", new string[] { "NexonWage" } },
            };

        /// <summary>
        /// With no names given this returns false, as LINQ Any does on an empty sequence.
        /// </summary>
        public bool HasAnySystems(params string[] names)
            => names.Any(x => HasSystem(x));

        /// <summary>
        /// With no names given this returns true, as LINQ All does on an empty sequence.
        /// </summary>
        public bool HasAllSystem(params string[] names)
            => names.All(x => HasSystem(x));

        /// <summary>
        /// A system counts as present when its main assembly is registered. For many systems a
        /// matching command set must also be registered. Systems built on another system check that
        /// base system first, through a recursive call.
        /// </summary>
        public bool HasSystem(string name)
        {
            // Every name gives false for an empty setup. That includes the New() result, whose
            // only command set is the default one.
            if (IsEmpty())
            {
                return false;
            }

            switch (name)
            {
                // NexonWage and Wage both look for SubLC "Wage", because AddSystem gives NexonWage
                // that SubLC. Only the assembly they check differs.
                case "NexonWage":
                    // آيا ثبت شده است NexonHuman درصورت
                    return Assemblies.Any(a => a.Name == "Solvorio.NexonHuman")
                    // Wage اما دستورات ثبت نشده است
                    && CommandSets.Any(c=>c.SubLC=="Wage");
                case "Wage":
                    // آيا ثبت شده است Human درصورت
                    return Assemblies.Any(a => a.Name == "Solvorio.Human")
                    // Wage اما دستورات ثبت نشده است
                    && CommandSets.Any(c => c.SubLC == "Wage");
                case "Distrib":
                    if (!HasSystem("Sale"))
                    {
                        return false;
                    }
                    return Assemblies.Any(a => a.Name == "Solvorio.Distrib");
                case "Refinery":
                    if (!HasSystem("CargoWeigh"))
                    {
                        return false;
                    }
                    return Assemblies.Any(a => a.Name == "Solvorio.Refinery");
                // The only requirement listed for FlourLab ends in Win, so AddSystem registers it
                // as a command set and adds no assembly. That is why this case checks the command
                // set's Assembly.
                case "FlourLab":
                    if (!HasSystem("Flour"))
                    {
                        return false;
                    }
                    return CommandSets.Any(c => c.Assembly == "Solvorio.FlourLabWin");
                case "Ralnoria":
                    if (!HasSystem("Sale"))
                    {
                        return false;
                    }
                    return Assemblies.Any(a => a.Name == "Solvorio.RalnoriaSale");
                case "CalmeVia":
                    if (!HasSystem("Sale") || !HasSystem("Purchase"))
                    {
                        return false;
                    }
                    return Assemblies.Any(a => a.Name == "Solvorio.CalmeVia");
                // There is no check for a Solvorio.Shop assembly. Shop is recognised by the Trade
                // and SmallBook assemblies together with command sets whose SubLC is Shop.
                case "Shop":
                    // آيا ثبت شده است Trade
                    return Assemblies.Any(a => a.Name == "Solvorio.Trade")
                    // آيا ثبت شده است SmallBook
                    && Assemblies.Any(a => a.Name == "Solvorio.SmallBook")
                    // Shop آيا دستورات
                    && CommandSets.Any(c => c.SubLC == "Shop");
                case "KurdishShop":
                    if (!HasSystem("Shop"))
                    {
                        return false;
                    }
                    return Assemblies.Any(a => a.Name == "Solvorio.KurdishShop");
                case "Clinic":
                    if (!HasSystem("Sale"))
                    {
                        return false;
                    }
                    return Assemblies.Any(a => a.Name == "Solvorio.Clinic");
                // AddSystem stores SubLC "Custom1" for Pasandaz and Tashrifat, so these cases
                // match on the command set's Assembly and not on its SubLC.
                case "Pasandaz":
                    // آيا ثبت شده است Railroad
                    return Assemblies.Any(a => a.Name == "Solvorio.Railroad") &&
                    // آيا دستورات ثبت شده است
                    CommandSets.Any(c => c.Assembly == "Solvorio.RailroadWin");
                case "HealthIns":
                    // آيا ثبت شده است
                    return Assemblies.Any(a => a.Name == "Solvorio.HealthIns");
                case "SMS":
                    // آيا ثبت شده است
                    return Assemblies.Any(a => a.Name == "Solvorio.SMS");
                case "Budget":
                    // آيا ثبت شده است حسابداري
                    if (!HasSystem("Book"))
                    {
                        return false;
                    }
                    return Assemblies.Any(a => a.Name == "Solvorio.Budget");
                case "Tashrifat":
                    // آیا ثبت شده
                    return Assemblies.Any(a => a.Name == "Solvorio.QFoods") &&
                    // آيا دستورات ثبت شده است
                    CommandSets.Any(c => c.Assembly == "Solvorio.QFoodsWin");
                // Market is not a key in Systems. It needs Sale or Chabok, so Asan alone does not
                // satisfy this case.
                case "Market":
                    if (!HasSystem("Sale") && !HasSystem("Chabok"))
                    {
                        return false;
                    }
                    return Assemblies.Any(a => a.Name == "Solvorio.Market");
                // Example: "Book" is present when an assembly named Solvorio.Book and a command
                // set with SubLC "Book" are both registered.
                default:
                    // By default the assembly is Solvorio.<name> and a command set must have SubLC
                    // equal to name.
                    return Assemblies.Any(a => a.Name == "Solvorio." + name) &&
                       CommandSets.Any(c => c.SubLC == name);
            }
        }

        /// <summary>
        /// Registers what a system requires, without adding its Dependencies and without checking
        /// Incompatibles. Assemblies already present by Name, and command sets already present by
        /// Assembly, are skipped. An unknown name has no requirements, so it adds nothing.
        /// </summary>
        public void AddSystem(string name)
        {
            // The default SubLC is the system name itself; the switch below replaces it for
            // systems whose commands are registered under a different SubLC.
            var subLc = name;
            switch (name)
            {
                case "NexonWage":
                    subLc = "Wage";
                    break;
                case "Pasandaz":
                case "Tashrifat":
                    subLc = "Custom1";
                    break;
                // HealthIns has no Win or Wpf requirement, so this case adds its command set here,
                // pointing at the Solvorio.HealthIns assembly itself.
                case "HealthIns":
                    subLc = "Custom1";
                    this.CommandSets.Add(new CommandSetConfig { appConfig = this, Name = name, Title = Systems[name], SubSys = name, SubLC = subLc, Assembly = "Solvorio.HealthIns" });
                    break;
            }

            // Non-window names become assemblies with no Class. For example, Sale adds Report,
            // Person, Good and the rest, except any already listed, and adds one command set for
            // SaleWin. Every command set added in one call shares the same Name, Title, SubSys and
            // SubLC and differs only in Assembly.
            this.Assemblies.AddRange(GetRequirements(name).Where(r => !r.EndsWith("Win") && !r.EndsWith("Wpf") && !this.Assemblies.Exists(a => a.Name == r)).Select(r => new AssemblyConfig { Name = r }).ToList());
            this.CommandSets.AddRange(GetRequirements(name).Where(r => (r.EndsWith("Win") || r.EndsWith("Wpf")) && !this.CommandSets.Exists(a => a.Assembly == r))
                .Select(r => new CommandSetConfig {appConfig = this, Name = name, Title = Systems[name], SubSys = name, SubLC = subLc, Assembly = r }).ToList());
            correctAssemblyOrder();
        }

        /// <summary>
        /// className must be namespace-qualified. Everything before the last dot is taken as the
        /// assembly name, for example "Solvorio.BookWin.CBookWinMgr" gives "Solvorio.BookWin". A name
        /// with no dot makes Substring throw. A missing type gives an empty list. A missing method,
        /// or a null result from it, also gives an empty list.
        /// </summary>
        public List<MenuConfig> GetMenus(string className, string method = "GetMenus")
        {
            // A null class name gives only the default File menus, with no extra menus from other
            // modules.
            if (className == null)
            {
                return GetDefaultMenus();
            }
            var assemblyName = className.Substring(0, className.LastIndexOf('.'));
            // An assembly-qualified name lets Type.GetType load the type from that assembly.
            var type = Type.GetType(className + ", " + assemblyName);
            if (type == null)
            {
                return new List<MenuConfig>();
            }
            var mi = type.GetMethod(method);
            // The method is invoked as a static one with this object as its only argument. It must
            // take a single parameter that can receive an AppConfig, and it must return a
            // List<MenuConfig> or null; otherwise the cast fails.
            var menus = (List<MenuConfig>)mi?.Invoke(null, new object[] { this }) ?? new List<MenuConfig>();

            // After the base menus, some window assemblies add menus from other modules when those
            // systems are on. Each extra call goes through this same switch again.
            switch (assemblyName)
            {
                case "Solvorio.BookWin":
                    if (HasSystem("TaxBook"))
                    {
                        menus.AddRange(GetMenus("Solvorio.TaxBookWin.CTaxBookWinMgr", "GetBookMenus"));
                    }
                    if (HasSystem("Budget"))
                    {
                        menus.AddRange(GetMenus("Solvorio.BudgetWin.CBudgetWinMgr", "GetBookMenus"));
                    }
                    break;
                // Inventory and Asset add the kernel menus only when Book is absent.
                case "Solvorio.InventoryWin":
                case "Solvorio.AssetWin":
                    if (HasSystem("Book"))
                    {
                        break;
                    }

                    menus.AddRange(GetMenus("Solvorio.KernelWin.CKernelWinMgr", "GetMenus"));
                    break;
                case "Solvorio.CargoWeighWin":
                    if (HasSystem("Refinery"))
                    {
                        menus.AddRange(GetMenus("Solvorio.Refinery.CRefineryMgr", "GetCargoMenus"));
                    }
                    break;
                case "Solvorio.SaleWin":
                    if (HasSystem("Distrib"))
                    {
                        menus.AddRange(GetMenus("Solvorio.DistribWin.CDistribWinMgr", "GetMenus"));
                    }
                    if (UseSalePOS)
                    {
                        menus.AddRange(GetMenus("Solvorio.MarketWin.CMarketWinMgr", "GetMenus"));
                    }
                    if (HasSystem("Ralnoria"))
                    {
                        menus.AddRange(GetMenus("Solvorio.RalnoriaSale.CRalnoriaSaleMgr", "GetSaleMenus"));
                    }
                    if (HasSystem("CalmeVia"))
                    {
                        menus.AddRange(GetMenus("Solvorio.CalmeVia.CCalmeViaMgr", "GetSaleMenus"));
                    }
                    break;
                case "Solvorio.PurchaseWin":
                    if (HasSystem("CalmeVia"))
                        menus.AddRange(GetMenus("Solvorio.CalmeVia.CCalmeViaMgr", "GetPurchaseMenus"));
                    break;
                case "Solvorio.ChabokWin":
                    // KurdishShop takes out the RcvPay entries that come from
                    // Solvorio.ChabokTreasury before it adds its own menus.
                    if (HasSystem("KurdishShop"))
                    {
                        menus.RemoveAll(m => m.Parent == "RcvPay" && m.Assembly == "Solvorio.ChabokTreasury");
                        menus.AddRange(GetMenus("Solvorio.KurdishShop.CKurdishShopMgr", "GetMenus"));
                    }
                    break;
            }
            return menus;
        }

        /// <summary>
        /// Keeps only Application and Databases from app.config. Any XML assemblies and command
        /// sets are replaced with four base assemblies and one default command set. By IsEmpty, the
        /// result counts as empty.
        /// </summary>
        public static AppConfig New()
        {
            var appConfig = readXmlData();
            appConfig.Assemblies = new List<AssemblyConfig>
            {
                new AssemblyConfig{ Name="Solvorio.Common" },
                new AssemblyConfig{ Name="Solvorio.AccessControl", Class="Solvorio.AccessControl.AccessMgr" },
                new AssemblyConfig{ Name="Solvorio.Messenger", Class="Solvorio.Messenger.CMessengerMgr" },
                new AssemblyConfig{ Name="Solvorio.Kernel" }
            };
            appConfig.CommandSets = new List<CommandSetConfig>
            {
                new CommandSetConfig{ appConfig=appConfig, IsDefault=true, SubLC = "Default" }
            };
            return appConfig;
        }

        /// <summary>
        /// A new list is built on each call. Parent ties each entry to the File entry by its Name.
        /// </summary>
        public static List<MenuConfig> GetDefaultMenus()
            => new List<MenuConfig>
            {
                new MenuConfig{ Name="File", Text="پرونده"},
                new MenuConfig{ Parent = "File", Assembly="Solvorio.KernelWin", Method="FileMenuItems"},
                new MenuConfig{ Parent = "File", Name="Config", Text="تنظيمات"},
                new MenuConfig{ Parent ="File", Assembly="Solvorio.AccessControlWin", Class="Solvorio.AccessControlWin.AccessWinMgr", Method="MenuItems"},
                new MenuConfig{ Parent="File", IsSeparator = true},
                new MenuConfig{ Parent = "File", Name="Backup", Text="تهيه نسخه پشتيبان از اطلاعات" },
                new MenuConfig{ Parent = "File", Name="Restore", Text="بازآوري اطلاعات از نسخه پشتيبان" },
                new MenuConfig{ Parent="File", IsSeparator = true},
                new MenuConfig{ Parent = "File", Name="Go", Text="برو به" },
                new MenuConfig{ Parent="File", IsSeparator = true},
                new MenuConfig{ Parent = "File", Name="Close", Text="بستن پنجره" },
                new MenuConfig{ Parent = "File", Name="Exit", Text="خروج" }
            };

        /// <summary>
        /// Returns an empty array for a name that has no requirements entry.
        /// </summary>
        public static string[] GetRequirements(string sys)
            => requirements.ContainsKey(sys) ? requirements[sys].Distinct().ToArray() : new string[] { };

        /// <summary>
        /// Works depth-first and keeps the first-seen order. Tracing FlourLab: Flour comes first,
        /// and GetDependencies("Flour") adds Sale, Book and Treasury, giving [Flour, Sale, Book,
        /// Treasury]. It throws when a system lists itself among its own direct dependencies.
        /// </summary>
        public static string[] GetDependencies(string sys)
        {
            Stack<string> sysStack = new Stack<string>();
            sysStack.Push(sys);
            var deps = new string[] { };
            if (Dependencies.ContainsKey(sys))
            {
                foreach (var subsys in Dependencies[sys])
                {
                    if (sysStack.Contains(subsys))
                    {
                        throw new Exception("Circular Dependecies: " + string.Join(", ", sysStack.ToArray()) + ", " + sys);
                    }
                    deps = deps.Union(new string[] { subsys }).Union(GetDependencies(subsys)).ToArray();
                }
            }
            sysStack.Pop();
            return deps.Distinct().ToArray();
        }

        /// <summary>
        /// Builds the set in three steps: the system's own Incompatibles list, then each system
        /// that lists it, then each system whose full dependencies include one already in the set.
        /// For Contract, Distrib and Flour list it, and FlourLab depends on Flour, so the result is
        /// {Distrib, Flour, FlourLab}.
        /// </summary>
        public static string[] GetIncompatibles(string sys)
        {
            var sysIncompatibles = new HashSet<string>();
            string[] incompatibles;
            if (Incompatibles.TryGetValue(sys, out incompatibles))
            {
                sysIncompatibles.AddAll(incompatibles);
            }

            foreach (var item in Incompatibles)
            {
                if (item.Key == sys || sysIncompatibles.Contains(item.Key))
                {
                    continue;
                }
                if (item.Value.Any(ee => ee == sys))
                {
                    sysIncompatibles.Add(item.Key);
                }
            }

            foreach (var s in Systems.Keys.Where(zz => zz != sys && !sysIncompatibles.Contains(zz)))
            {
                if (GetDependencies(s).Any(zd => sysIncompatibles.Contains(zd)))
                {
                    sysIncompatibles.Add(s);
                }
            }
            return sysIncompatibles.ToArray();
        }

        #region Read & Make
        /// <summary>
        /// In design mode this returns a bare AppConfig and reads nothing. refresh drops the cache,
        /// forces a reload and skips the empty-setup checks below.
        /// </summary>
        public static AppConfig Instance(bool refresh = false)
        {
            if ((AppConfig.designMode ?? (AppConfig.designMode = ("devenv" == System.Diagnostics.Process.GetCurrentProcess().ProcessName.ToLower()))).Value)
            {
                return instance ?? (instance = new AppConfig());
            }

            if (refresh)
            {
                instance = null;
            }
            if (instance == null)
            {
                try
                {
                    if (AppPath == null)
                    {
                        AppPath = AppDomain.CurrentDomain.BaseDirectory;
                    }
                    instance = readData();
                    if (!refresh)
                    {
                        // A second readData is made when the first result is empty.
                        if (instance.IsEmpty())
                        {
                            instance = readData();
                        }

                        // readData has already thrown if app.config lists no database, so
                        // Databases[0] exists here. An empty setup whose database does not exist
                        // is returned without an error.
                        if (instance.IsEmpty() && DBOpr.DatabaseExist(instance.Databases[0].DatabaseName))
                        {
                            throw new Exception("There is no configuration information in the database. Please contact the system administrator");
                        }
                    }

                    // Any duplicate Market entry this adds is removed by the GroupBy on Name in
                    // PreLoadingConfig, which keeps the first entry.
                    if (instance.HasAnySystems("Sale", "Chabok", "Asan"))
                    {
                        instance.Assemblies.Add(new AssemblyConfig { Name = "Solvorio.Market", Class = "Solvorio.Market.CMarketMgr" });
                    }
                    instance.PreLoadingConfig();
                    // RegisterParams runs on every assembly before CreateInstance runs on any of
                    // them. Both loops follow list order, in which correctAssemblyOrder has put
                    // Report right after the base four.
                    foreach (var assConfig in instance.Assemblies)
                    {
                        assConfig.RegisterParams();
                    }
                    foreach (var assConfig in instance.Assemblies)
                    {
                        assConfig.CreateInstance();
                    }
                }
                catch (Exception ex)
                {
                    // Clearing the cache lets the next call try the whole load again.
                    instance = null;
                    throw ex;
                }
            }
            return instance;
        }

        /// <summary>
        /// Only the first Application element is read; without one, Application stays null. Each
        /// Database element needs server and name attributes, or the lookup throws. A "default"
        /// attribute must parse as a boolean.
        /// </summary>
        public static AppConfig readXmlData()
        {
            var fileName = "app.config";
            var instance = new AppConfig();
            fileName = Path.Combine(AppPath, fileName);
            if (!File.Exists(fileName))
            {
                throw new Exception("Missing file: app.config");
            }
            var doc = new XmlDocument();
            doc.Load(fileName);

            var appNode = doc.DocumentElement.SelectNodes("Application").Count > 0 ? doc.DocumentElement.SelectNodes("Application")[0] : null;
            if (appNode != null)
            {
                instance.Application = new ApplicationConfig
                {
                    Server = appNode.Attributes["server"] != null ? appNode.Attributes["server"].Value : null,
                    LC = appNode.Attributes["lc"] != null ? appNode.Attributes["lc"].Value : null,
                    LCPort = appNode.Attributes["lcport"] != null ? appNode.Attributes["lcport"].Value : null,
                    ShareName = appNode.Attributes["shareName"] != null ? appNode.Attributes["shareName"].Value : null,
                    Updater = appNode.Attributes["updater"] != null ? appNode.Attributes["updater"].Value : null,
                    Updated = appNode.Attributes["updated"] != null ? appNode.Attributes["updated"].Value : null,
                    Logo = appNode.Attributes["logo"] != null ? appNode.Attributes["logo"].Value : null,
                    Culture = appNode.Attributes["culture"] != null ? appNode.Attributes["culture"].Value : null
                };
            }

            var databaseConfigs = doc.DocumentElement.SelectNodes("Database").Cast<XmlNode>().Select(x => new DatabaseConfig
            {
                ServerName = x.Attributes["server"].Value,
                DatabaseName = x.Attributes["name"].Value,
                BackupPath = x.Attributes["backupPath"] != null ? x.Attributes["backupPath"].Value : null,
                UserId = x.Attributes["userId"] != null ? x.Attributes["userId"].Value : null,
                Password = x.Attributes["password"] != null ? x.Attributes["password"].Value : null
            }).ToList();

            instance.Databases = databaseConfigs;

            var assemblyNodes = doc.DocumentElement.SelectNodes("Assembly");

            var commandNodes = doc.DocumentElement.SelectNodes("CommandSet");

            instance.Assemblies = assemblyNodes.Cast<XmlNode>().Select(x => new AssemblyConfig
            {
                Name = x.Attributes["name"].Value,
                Class = x.Attributes["class"]?.Value
            }).ToList();

            var menuNodes = doc.DocumentElement.SelectNodes("CommandSet/Menu");

            instance.CommandSets = commandNodes.Cast<XmlNode>().Select(x => new CommandSetConfig
            {
                appConfig = instance,
                Name = x.Attributes["name"]?.Value,
                Title = x.Attributes["title"]?.Value,
                Assembly = x.Attributes["assembly"]?.Value,
                Class = x.Attributes["class"]?.Value,
                SubLC = x.Attributes["subLC"]?.Value,
                SubSys = x.Attributes["subSys"]?.Value,
                IsDefault = x.Attributes["default"] != null && Boolean.Parse(x.Attributes["default"].Value)
            }).ToList();

            // Default command sets get SubLC "Default". Any command set or menu parent named
            // Opration is renamed Operation.
            foreach (var i in instance.CommandSets)
            {
                if (i.IsDefault)
                {
                    i.SubLC = "Default";
                }
                if (i.Name == "Opration")
                {
                    i.Name = "Operation";
                }
                if (i.Menus != null)
                {
                    foreach (var m in i.Menus.Where(m => m.Parent == "Opration"))
                    {
                        m.Parent = "Operation";
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// Order matters here. The factory must be initialised before DBOpr can query, and
        /// Application and Databases are not kept in the JSON, so they are copied back from the XML
        /// after it loads.
        /// </summary>
        public static AppConfig readData()
        {
            var xmlConfig = readXmlData();
            if (xmlConfig.Databases == null || xmlConfig.Databases.Count == 0)
            {
                throw new Exception("database name not found in app.config");
            }
            var dbConfig = xmlConfig.Databases[0];
            // The database password from app.config goes through Decode before it is used.
            HBFactory.Instance().Initialize(dbConfig.ServerName, dbConfig.DatabaseName, dbConfig.UserId, Decode(dbConfig.Password), dbConfig.BackupPath);

            if (!DBOpr.DatabaseExist(HBFactory.Instance().Database))
            {
                // Without a database, the XML setup is returned as it is, including any assemblies
                // and command sets listed in app.config.
                return xmlConfig;
            }

            var appConfig = new AppConfig
            {
                Application = xmlConfig.Application,
                Databases = xmlConfig.Databases
            };
            var res = DBOpr.GetSqlScaler("Select [Value] From UserParam Where [Key]='AppConfig2'");
            if (res == null)
            {
                // When AppConfig2 is missing, its value is copied from the older key AppConfig. If
                // that key is missing too, nothing is inserted and the JSON stays unread.
                DBOpr.DoNonQuerySQL("Insert Into UserParam ([Key], [Value]) Select 'AppConfig2', [Value] From UserParam Where [Key]='AppConfig'");
            }

            res = DBOpr.GetSqlScaler("Select [Value] From UserParam Where [Key]='AppConfig2'");
            if (res != null)
            {
                appConfig = AppConfig.LoadFromJson(Convert.ToString(res));
            }
            appConfig.Application = xmlConfig.Application;
            appConfig.Databases = xmlConfig.Databases;

            // Each gap left by the JSON is filled from the XML, and isChanged is set so
            // PreUpdateScema will save the result to the database.
            if ((appConfig.Assemblies?.Count ?? 0) == 0)
            {
                if (xmlConfig.Assemblies?.Count > 0)
                {
                    appConfig.Assemblies = xmlConfig.Assemblies;
                    isChanged = true;
                }
            }
            if ((appConfig.Assemblies?.Count ?? 0) == 0)
            {
                appConfig = New();
                isChanged = true;
            }
            if ((appConfig.CommandSets?.Count ?? 0) == 0)
            {
                if (xmlConfig.CommandSets?.Count > 0)
                {
                    appConfig.CommandSets = xmlConfig.CommandSets;
                    isChanged = true;
                }
            }
            // Runs only when nothing was taken from the XML and isChanged was not already set. The
            // Assembly and CommandSet elements are then removed from app.config, after it is
            // copied to app-old.config.
            if (!isChanged)//Transform xmlconfig to dbconfig
            {
                if (xmlConfig.Assemblies?.Count > 0 || xmlConfig.CommandSets?.Count > 0)
                {
                    //Delete Assemblise and CommandSets from app.config. These mast to be in dbconfig
                    var fileName = "app.config";
                    fileName = Path.Combine(AppPath, fileName);
                    File.Copy(fileName, fileName.Replace("app.config", "app-old.config"), true);
                    if (!File.Exists(fileName))
                    {
                        throw new Exception("Missing file: app.config");
                    }
                    var doc = new XmlDocument();
                    doc.Load(fileName);
                    foreach (XmlNode nn in doc.DocumentElement.SelectNodes("Assembly"))
                    {
                        nn.ParentNode.RemoveChild(nn);
                    }
                    foreach (XmlNode nn in doc.DocumentElement.SelectNodes("CommandSet"))
                    {
                        nn.ParentNode.RemoveChild(nn);
                    }
                    doc.Save(fileName);
                }
            }

            // Any setup still without assemblies gets the base four, and this step leaves
            // isChanged as it is.
            if ((appConfig.Assemblies?.Count ?? 0) == 0)
            {
                appConfig.Assemblies = New().Assemblies;
            }
            if (appConfig.CommandSets == null)
            {
                appConfig.CommandSets = new List<CommandSetConfig>();
            }
            return appConfig;
        }

        /// <summary>
        /// Default command sets are not counted. A setup with assemblies but only the default
        /// command set is therefore empty.
        /// </summary>
        public bool IsEmpty() =>
            (this.Assemblies?.Count ?? 0) == 0 || (this.CommandSets?.Where(c => !c.IsDefault)?.Count() ?? 0) == 0;

        /// <summary>
        /// Renames the Customer, Vendor and WheatSupplier assemblies to SibPerson and merges the
        /// duplicates this creates. Shop also gets the Sale assembly, and Report is moved into its
        /// place in the order. Any of these changes sets isChanged.
        /// </summary>
        public void PreLoadingConfig()
        {
            //Convert Customer to SibPerson
            foreach (var item in this.Assemblies)
            {
                if (item.Name == "Solvorio.Customer")
                {
                    item.Name = "Solvorio.SibPerson";
                    item.Class = "Solvorio.SibPerson.CSibPersonMgr";
                    isChanged = true;
                }
                if (item.Name == "Solvorio.Vendor" || item.Name == "Solvorio.WheatSupplier")
                {
                    item.Name = "Solvorio.SibPerson";
                    item.Class = "Solvorio.SibPerson.CSibPersonMgr";
                    isChanged = true;
                }
            }
            // After the renames above, several entries can share the name Solvorio.SibPerson. Only
            // the first one of each name is kept, along with its Class.
            this.Assemblies = this.Assemblies.GroupBy(x => x.Name).Select(x => x.FirstOrDefault()).ToList();

            // Shop uses the Solvorio.Sale assembly even though Incompatibles lists Sale against
            // Shop. The incompatibility is about the Sale module and its commands, not this
            // assembly.
            if (HasSystem("Shop"))
            {
                if (!this.Assemblies.Any(a => a.Name == "Solvorio.Sale"))
                {
                    this.Assemblies.Add(new AssemblyConfig
                    {
                        Name = "Solvorio.Sale",
                        Class = "Solvorio.Sale.CSaleMgr"
                    });
                    isChanged = true;
                }
            }

            this.correctAssemblyOrder();
        }

        /// <summary>
        /// Writes the setup back only when something changed and it is not empty, then clears the
        /// shared flag.
        /// </summary>
        public void PreUpdateScema()
        {
            if(isChanged && !IsEmpty())
            {
                Save();
                isChanged = false;
            }
        }

        /// <summary>
        /// A null, empty or zero input gives an empty string; text that is not a number makes
        /// Decimal.Parse throw. Each pass takes the value modulo 256, adds the character whose code
        /// is 159 minus that remainder, and divides by 256. The division keeps its fraction, and
        /// the int cast drops it. When the value falls below 256, any whole part of at least one
        /// adds one last character.
        /// </summary>
        public static string Decode(string xSt)
        {
            if (string.IsNullOrEmpty(xSt))
            {
                return "";
            }

            decimal xDec = Decimal.Parse(xSt);
            if (xDec == Decimal.Zero)
            {
                return "";
            }

            string xRes = "";
            do
            {
                xRes += char.ConvertFromUtf32(159 - (int)Decimal.Remainder(xDec, 256));
                xDec = Decimal.Divide(xDec, 256);
            }
            while (!(xDec < 256));

            if (xDec >= Decimal.One)
                xRes += char.ConvertFromUtf32(159 - Convert.ToInt32(xDec));
            return xRes;
        }

        #region Serialization and Deserialization
        /// <summary>
        /// Sets each command set's appConfig to the new object. Application and Databases are
        /// marked JsonIgnore, so Application comes back null and Databases keeps its empty default
        /// until the caller sets them.
        /// </summary>
        public static AppConfig LoadFromJson(string json)
        {
            var app = JsonConvert.DeserializeObject<AppConfig>(json);
            if (app.CommandSets?.Count > 0)
            {
                foreach (var c in app.CommandSets)
                {
                    c.appConfig = app;
                }
            }
            return app;
        }

        /// <summary>
        /// Returns null when the file does not exist.
        /// </summary>
        public static AppConfig LoadFromFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            return LoadFromJson(File.ReadAllText(fileName));
        }

        /// <summary>
        /// The JSON leaves out Application, Databases, RunTimeType and the Use* flags marked
        /// JsonIgnore.
        /// </summary>
        public void SaveToFile(string fileName)
        {
            File.WriteAllText(fileName, JsonConvert.SerializeObject(this));
        }
        #endregion
        #endregion
        [JsonIgnore]
        public ApplicationConfig Application { get; set; }

        #region Culture
        /// <summary>
        /// Unlike the CultureIs* properties, this has no null check, so it throws while Application
        /// is null.
        /// </summary>
        public string Culture => Application.Culture;

        /// <summary>
        /// Solvorio.Report is moved to index 3 when it sits later in the list. New() places four
        /// base assemblies ahead of it, so Report follows right after them. Example: found at index
        /// 7, it is removed and inserted at 3, and the entries from 3 to 6 shift down by one.
        /// </summary>
        private void correctAssemblyOrder()
        {
            var rptConfig = this.Assemblies.FirstOrDefault(i => i.Name == "Solvorio.Report");
            if (rptConfig != null)
            {
                if (this.Assemblies.IndexOf(rptConfig) > 3)
                {
                    this.Assemblies.Remove(rptConfig);
                    this.Assemblies.Insert(3, rptConfig);
                    isChanged = true;
                }
            }
        }
        
        /// <summary>
        /// With no Application, the culture is taken as Fa and the other CultureIs* checks give
        /// false.
        /// </summary>
        public bool CultureIsFa => Application?.CultureIsFa ?? true;

        public bool CultureIsEn => Application?.CultureIsEn ?? false;

        public bool CultureIsAr => Application?.CultureIsAr ?? false;

        public bool CultureIsKu => Application?.CultureIsKu ?? false;

        public void SetCultureToEnTemporary() => Application?.SetCultureToEnTemporary();

        public void ResetCultureToEnTemporary() => Application?.ResetCultureToEnTemporary();
        #endregion

        [JsonIgnore]
        public List<DatabaseConfig> Databases { get; set; } = new List<DatabaseConfig>();
        /// <summary>
        /// Assemblies and CommandSets are the parts kept in the AppConfig2 JSON that Save writes.
        /// </summary>
        public List<AssemblyConfig> Assemblies { get; set; } = new List<AssemblyConfig>();
        public List<CommandSetConfig> CommandSets { get; set; } = new List<CommandSetConfig>();
        [JsonIgnore]
        public ERunTimeType RunTimeType { get; set; }
        [JsonIgnore]
        public bool UseWeb => this.RunTimeType == ERunTimeType.Web;
        [JsonIgnore]
        public bool UseWebAPI => this.RunTimeType == ERunTimeType.API;
        [JsonIgnore]
        public bool UseDBConfig => this.RunTimeType == ERunTimeType.DBConfig;
        public enum ERunTimeType
        {
            Win,
            Web,
            API,
            DBConfig
        }
        /// <summary>
        /// Win gives an empty prefix. The other values give their first three letters in upper case
        /// plus "*", such as "WEB*", "API*" or "DBC*".
        /// </summary>
        public string LogPrefix => RunTimeType == ERunTimeType.Win ? "" : this.RunTimeType.ToString().Substring(0, 3).ToUpper() + "*";
        /// <summary>
        /// Values rise with the edition, so UseNexonPro can compare levels with &gt;=. The aliases
        /// share the numbers of the values they name.
        /// </summary>
        public enum ECalrenorSystemLevel
        {
            Chabok = 10,
            ChabokPro = 20,
            Peyvand = 30,
            Pro = 40,
            // The book's names: Chabok editions are the small ones, from Peyvand up the middle ones.
            Small = ChabokPro, Middle = Peyvand, Professional = Pro,
            // The treasury's name: editions below it get the reduced (Chabok) tree.
            e_sl_DailyWork = Peyvand,
            // The tax part's name: the simplest edition.
            Simple = Chabok,
        }

        /// <summary>
        /// Worked out once for each object from the command sets' SubSys, trimmed and compared in
        /// lower case. Later changes to CommandSets, such as AddSystem, do not update it; the same
        /// holds for the other cached Use* flags below.
        /// </summary>
        private bool? useAsset;
        public bool UseAsset
            => useAsset ?? (useAsset = CommandSets.Any(cs => (cs.SubSys ?? "").Trim().ToLower() == "asset")).Value;

        private bool? usePurchase;
        public bool UsePurchase
            => usePurchase ?? (usePurchase = CommandSets.Any(cs => (cs.SubSys ?? "").Trim().ToLower() == "purchase")).Value;

        private bool? useSale;
        public bool UseSale
            => useSale ?? (useSale = CommandSets.Any(cs => (cs.SubSys ?? "").Trim().ToLower() == "sale")).Value;

        private bool? useTreasury;
        public bool UseTreasury
            => useTreasury ?? (useTreasury = CommandSets.Any(cs => (cs.SubSys ?? "").Trim().ToLower() == "treasury")).Value;

        private bool? useInventory;
        public bool UseInventory
            => useInventory ?? (useInventory = CommandSets.Any(cs => (cs.SubSys ?? "").Trim().ToLower() == "inventory")).Value;

        private bool? useBook;
        public bool UseBook
            => useBook ?? (useBook = CommandSets.Any(cs => (cs.SubSys ?? "").Trim().ToLower() == "book")).Value;

        private bool? useContract;
        public bool UseContract
            => useContract ?? (useContract = CommandSets.Any(cs => (cs.SubSys ?? "").Trim().ToLower() == "contract")).Value;

        private bool? useHuman;
        /// <summary>
        /// Matches SubSys "wage", not "human".
        /// </summary>
        public bool UseHuman
            => useHuman ?? (useHuman = CommandSets.Any(cs => (cs.SubSys ?? "").Trim().ToLower() == "wage")).Value;

        /// <summary>
        /// The properties from here down call HasSystem on each read, so they reflect the current
        /// lists.
        /// </summary>
        public bool UseTaxBook => HasSystem("TaxBook");
        /// <summary>
        /// HasSystem("TaxBook") needs a command set with SubLC TaxBook, so that set must be the
        /// only command set.
        /// </summary>
        public bool UseTaxBookMini => this.UseTaxBook && this.CommandSets.Count == 1;
        public bool UseTaxGov => HasSystem("TaxGov");
        public bool UseSalePOS => HasSystem("SalePOS");
        public bool UseCargo => HasSystem("CargoWeigh");
        public bool UseCargoAsia => HasSystem("CargoAsia");
        public bool UseSMS => HasSystem("SMS");
        public bool UseRefinery => HasSystem("Refinery");
        public bool UseAsia => HasSystem("Flour");
        public bool UseChabok => HasSystem("Chabok");
        public bool UseAsan => HasSystem("Asan");
        /// <summary>
        /// SystemLevel gives Pro unless Chabok or Asan is present. For example, Chabok with Book
        /// gives ChabokPro (20), which is below Peyvand (30), so this is false.
        /// </summary>
        public bool UseNexonPro => SystemLevel >= ECalrenorSystemLevel.Peyvand && !CultureIsFa;
        /// <summary>
        /// Only Chabok, ChabokPro or Pro is returned: Chabok or Asan without Book gives Chabok,
        /// either one with Book gives ChabokPro, and all other setups give Pro.
        /// </summary>
        public ECalrenorSystemLevel SystemLevel
        {
            get
            {
                if (this.UseChabok || this.UseAsan)
                {
                    if (!this.UseBook)
                    {
                        return ECalrenorSystemLevel.Chabok;
                    }
                    return ECalrenorSystemLevel.ChabokPro;
                }
                return ECalrenorSystemLevel.Pro;
            }
        }

        /// <summary>
        /// Deletes and inserts the AppConfig2 row in one batch, with single quotes doubled for the
        /// SQL literal. When the database does not exist, nothing is written, but this object still
        /// becomes the cached instance.
        /// </summary>
        public void Save()
        {
            if (DBOpr.DatabaseExist(HBFactory.Instance().Database))
            {
                DBOpr.DoNonQuerySQL("Delete From UserParam Where [Key]='AppConfig2'" + "\r\n" +
                "Insert Into UserParam ([Key], [Value]) Values('AppConfig2', '" + JsonConvert.SerializeObject(this).Replace("'", "''") + "')");
            }
            instance = this;
        }
    }
}
