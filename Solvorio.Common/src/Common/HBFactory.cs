// HBFactory: the program's NHibernate session factory. It maps every CPersistable class of the Solvorio assemblies by
// one convention (below), brings the MariaDB schema up to date and runs the registered query tasks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using MySqlConnector;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Cfg.MappingSchema;
using NHibernate.Mapping.ByCode;
using NHibernate.Tool.hbm2ddl;

namespace Solvorio.Common
{
    /// <summary>
    /// The mapping convention, one for every class:
    /// - Entities are the non-generic CPersistable classes of the mapped assemblies. A class that would be a root and
    ///   that another assembly extends (CFinDoc, CTree, CBasePerson) is a shared base, not a table: its subclasses are
    ///   roots, and HQL on it queries them all. CBasePerson, which the program also saves as it is (the owner company),
    ///   stays the root of its subclasses, in the table Person that the code's SQL names; so does 006's CGood.
    /// - A root and its subclasses share one table named after the root class without its C and Abstract prefixes
    ///   (CJournal: Journal, CAbstractSaleDoc: SaleDoc); column Dscrm holds the class name when it has subclasses
    ///   (or the column that the code's SQL reads, as named below).
    /// - ID comes from CObjectID; ObjVer is the version. A reference marked [Loggable(true, true)] is part of its
    ///   owner: a one-to-one sharing the owner's ID (CFinDoc.GenericDoc).
    /// - Stored properties are the auto or field-backed ones with a setter; columns are named as the properties,
    ///   references as the property plus ID. A reference to an interface maps to the one hierarchy that implements it
    ///   (or to the class named for it, below).
    /// - An ISet or IList of entities is the children that refer back to the owner (one-to-many, saved and deleted with
    ///   it), or else a link table; a set of values has its own table.
    /// Param, UserParam, Translate and IDGuide are mapped as the code's SQL names their columns, and so are the reports:
    /// report views are registered in memory (their table was dropped), a report has the table ReportInfo and keeps its
    /// view's name in ViewName.
    /// </summary>
    public class HBFactory
    {
        private static HBFactory instance;
        private static readonly object instanceLock = new object();

        private readonly Dictionary<string, IQueryTask> queryTasks = new Dictionary<string, IQueryTask>();
        private TimeSpan? serverTimeOffset;
        private HashSet<Type> entities = new HashSet<Type>();

        public static HBFactory Instance()
        {
            lock (instanceLock)
                return instance ?? (instance = new HBFactory());
        }

        public string Server { get; private set; }
        public string Database { get; private set; }
        public string UserId { get; private set; }
        public string Password { get; private set; }
        public string BackupPath { get; private set; }

        /// <summary>
        /// The assemblies whose classes are mapped; when not set, the loaded Solvorio assemblies.
        /// </summary>
        public ArrayList AssemblyNames { get; set; }
        public ISessionFactory Factory { get; private set; }
        public Configuration Config { get; private set; }
        public bool Connected => Factory != null;

        /// <summary>
        /// The MariaDB database is utf8mb4.
        /// </summary>
        public bool UseSqlUTF8 => true;
        public bool UseStandardKeyboard => Param.GetParam("UseStandardKeyboard") == "1";

        public void Initialize(string server, string database, string userId, string password, string backupPath)
        {
            Server = server;
            Database = database;
            UserId = userId;
            Password = password;
            BackupPath = backupPath;
        }

        public string ConnectionString() => ConnectionString(Database);

        public string ConnectionString(string database)
        {
            return new MySqlConnectionStringBuilder
            {
                Server = Server,
                Database = database ?? "",
                UserID = UserId,
                Password = Password,
                CharacterSet = "utf8mb4",
                ConvertZeroDateTime = true,
                AllowUserVariables = true,
                DefaultCommandTimeout = 1000
            }.ConnectionString;
        }

        /// <summary>
        /// Makes the database when missing, maps the classes, updates the schema and opens the session factory.
        /// </summary>
        public void Connect(string connectionString)
        {
            var csb = new MySqlConnectionStringBuilder(connectionString);
            Initialize(csb.Server, csb.Database, csb.UserID, csb.Password, BackupPath);
            var cfg = new Configuration();
            cfg.DataBaseIntegration(db =>
            {
                db.Dialect<CalrenorDialect>();
                db.Driver<SqlServerDriver>();
                db.ConnectionString = ConnectionString();
                db.KeywordsAutoImport = Hbm2DDLKeyWords.None;
            });
            cfg.SetProperty(NHibernate.Cfg.Environment.QuerySubstitutions, "true 1, false 0");
            cfg.SetProperty(NHibernate.Cfg.Environment.QueryTranslator, typeof(CalrenorQueryTranslatorFactory).AssemblyQualifiedName);
            addMappings(cfg);

            DBOpr.DoNonQuerySQL("", "CREATE DATABASE IF NOT EXISTS `" + Database.Replace("`", "``") + "` CHARACTER SET utf8mb4");
            var update = new SchemaUpdate(cfg);
            update.Execute(false, true);
            foreach (var ex in update.Exceptions)
                Trace.TraceWarning("Schema update: " + ex.Message);

            Factory = cfg.BuildSessionFactory();
            Config = cfg;
            serverTimeOffset = null;
            AttDatabase.UpdateSchema();
        }

        public string GetTableName(Type type)
        {
            var entity = type == null ? null : entityOf(type);
            return entity == null ? null : Config?.GetClassMapping(entity)?.Table?.Name;
        }

        public string GetTableName(string className)
        {
            return Config?.GetClassMapping(className)?.Table?.Name;
        }

        /// <summary>
        /// The database server's time. With cache, the server's offset from this machine's clock is read once.
        /// </summary>
        public DateTime GetSQLDateTime(bool cache = true)
        {
            if (cache && serverTimeOffset != null)
                return DateTime.Now + serverTimeOffset.Value;
            try
            {
                var now = Convert.ToDateTime(DBOpr.GetSqlScaler("Select Now()"));
                serverTimeOffset = now - DateTime.Now;
                return now;
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Registers a named query task, run when its result is asked for; a second task of the same name replaces the
        /// first.
        /// </summary>
        public void RegisterQueryTask(IQueryTask task)
        {
            lock (queryTasks)
                queryTasks[task.Name] = task;
        }

        public object GetQueryTaskResult(string name)
        {
            IQueryTask task;
            lock (queryTasks)
                queryTasks.TryGetValue(name, out task);
            return task?.GetResult();
        }

        #region Mapping

        /// <summary>
        /// The classes of the named assemblies and of the Solvorio assemblies they use.
        /// </summary>
        private IEnumerable<Type> mappedTypes()
        {
            var names = new Queue<string>((AssemblyNames?.Cast<object>().Select(Convert.ToString)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name).Where(n => n.StartsWith("Solvorio.")))
                .Concat(new[] { typeof(CPersistable).Assembly.GetName().Name }));
            var assemblies = new List<Assembly>();
            while (names.Count > 0)
            {
                var name = names.Dequeue();
                if (assemblies.Any(a => a.GetName().Name == name))
                    continue;
                try
                {
                    var assembly = Assembly.Load(name);
                    assemblies.Add(assembly);
                    foreach (var used in assembly.GetReferencedAssemblies().Where(a => a.Name.StartsWith("Solvorio.")))
                        names.Enqueue(used.Name);
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning("Assembly " + name + " is not mapped: " + ex.Message);
                }
            }
            return assemblies.SelectMany(a =>
            {
                try { return a.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); }
            });
        }

        /// <summary>
        /// The nearest entity among a class's bases, skipping generic and shared bases.
        /// </summary>
        private Type entityBase(Type type, ICollection<Type> set)
        {
            for (var b = type.BaseType; b != null; b = b.BaseType)
                if (set.Contains(b))
                    return b;
            return null;
        }

        private Type rootOf(Type type)
        {
            var root = type;
            for (var b = entityBase(type, entities); b != null; b = entityBase(b, entities))
                root = b;
            return root;
        }

        /// <summary>
        /// The entity a property of this type refers to: the type itself, or the one mapped class that all the
        /// entities implementing or extending it have in common.
        /// </summary>
        private Type entityOf(Type type)
        {
            Type result;
            if (!entityCache.TryGetValue(type, out result))
                entityCache[type] = result = findEntity(type);
            return result;
        }

        private Dictionary<Type, Type> entityCache = new Dictionary<Type, Type>();

        /// <summary>
        /// The entity a stored property refers to; a tree's node interface that several trees implement (IGoodNode) is,
        /// for the tree's own reference to it (Parent, typed TNode of CTree&lt;TNode&gt;), that tree's hierarchy.
        /// </summary>
        private Type entityOf(PropertyInfo p)
            => referenceClasses.TryGetValue(nameOf(p), out var named) ? entities.FirstOrDefault(e => e.FullName == named) : entityOf(p.PropertyType) ?? (p.PropertyType.IsInterface && p.DeclaringType.IsGenericType
                && p.DeclaringType.GetGenericArguments().Contains(p.PropertyType)
                ? findEntity(p.PropertyType, entities.Where(e => p.DeclaringType.IsAssignableFrom(e)).ToList()) : null);

        private Type findEntity(Type type, ICollection<Type> among = null)
        {
            if (entities.Contains(type))
                return type;
            if (!type.IsInterface && !type.IsAbstract && !typeof(CPersistable).IsAssignableFrom(type))
                return null;
            var implementors = (among ?? entities).Where(e => type.IsAssignableFrom(e)).ToList();
            if (implementors.Count == 0)
                return null;
            for (var common = implementors[0]; common != null; common = entityBase(common, entities))
                if (implementors.All(e => common.IsAssignableFrom(e)))
                    return common;
            return null;
        }

        private static string tableName(Type type)
        {
            if (ownTables.TryGetValue(type.FullName, out var own))
                return own;
            var name = type.Name;
            if (name.Length > 1 && name[0] == 'C' && char.IsUpper(name[1]))
                name = name.Substring(1);
            if (name.StartsWith("Abstract") && name.Length > 8 && char.IsUpper(name[8]))
                name = name.Substring(8);
            if (savedBases.Contains(type.FullName) && name.StartsWith("Base"))
                name = name.Substring(4);
            // A tree whose root class is its node (CPersonNode) keeps its rows in the table the code's SQL names XTree.
            if (name.EndsWith("Node") && name.Length > 4)
                name = name.Substring(0, name.Length - 4) + "Tree";
            return name;
        }

        private static string quote(string name) => "`" + name + "`";

        private static bool isSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(TimeSpan) || type == typeof(byte[]);
        }

        /// <summary>
        /// The element type of a collection property; typeof(object) for a plain IEnumerable, whose elements are of the
        /// owner's own class (a tree's Childs).
        /// </summary>
        private static Type elementOf(Type type)
        {
            if (type == typeof(IEnumerable) || type == typeof(ICollection) || type == typeof(IList))
                return typeof(object);
            if (!type.IsGenericType || !type.IsInterface)
                return null;
            var def = type.GetGenericTypeDefinition();
            return def == typeof(ISet<>) || def == typeof(IList<>) || def == typeof(ICollection<>) ? type.GetGenericArguments()[0] : null;
        }

        private const BindingFlags declaredOnly = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Whether the property keeps its value: an auto property, or one backed by a field named after it in its class
        /// or a base class.
        /// </summary>
        private static bool hasStorage(PropertyInfo p)
        {
            if (p.GetGetMethod(true).IsDefined(typeof(CompilerGeneratedAttribute)))
                return true;
            var name = char.ToLower(p.Name[0]) + p.Name.Substring(1);
            var names = new[] { name, "_" + name, "_" + p.Name };
            for (var t = p.DeclaringType; t != null; t = t.BaseType)
                if (names.Any(n => t.GetField(n, declaredOnly)?.FieldType.IsAssignableFrom(p.PropertyType) == true))
                    return true;
            return false;
        }

        /// <summary>
        /// A stored property: public getter, a setter, not an override (but of an abstract one), of a type that maps, and either keeping its
        /// value or narrowing the type of a base property of the same name that keeps it (new IPerson BizRef over
        /// ITreeBiz BizRef). A base property that is stored itself wins over the ones that hide it.
        /// </summary>
        private bool isStored(MemberInfo member)
        {
            var p = member as PropertyInfo;
            if (p == null)
                return false;
            bool result;
            if (stored.TryGetValue(p, out result))
                return result;
            if (storedWithoutField.Contains(nameOf(p)) || storedSlots.Contains(nameOf(p)) || formulas.ContainsKey(nameOf(p)))
                return stored[p] = true;
            if (notStored.Contains(nameOf(p)))
                return stored[p] = false;
            stored[p] = false;
            var get = p.GetGetMethod(true);
            PropertyInfo hidden = null;
            for (var b = p.DeclaringType.BaseType; hidden == null && b != null; b = b.BaseType)
                hidden = b.GetProperty(p.Name, declaredOnly);
            var element = elementOf(p.PropertyType);
            result = p.GetIndexParameters().Length == 0 && get != null && p.GetSetMethod(true) != null && !get.IsStatic && get.IsPublic
                && (get.GetBaseDefinition().DeclaringType == get.DeclaringType || get.GetBaseDefinition().IsAbstract)
                && (hidden == null || !isStored(hidden))
                && (hasStorage(p) || hidden?.GetGetMethod(true) != null && hidden.PropertyType.IsAssignableFrom(p.PropertyType) && keepsValue(hidden))
                && (isSimple(p.PropertyType) || entityOf(p) != null
                    || element != null && (element == typeof(object) || isSimple(element) || entityOf(element) != null))
                // The ID of a stored reference (ParentID beside Parent) is that reference's column.
                && !(p.Name.EndsWith("ID") && p.DeclaringType.GetProperty(p.Name.Substring(0, p.Name.Length - 2)) is PropertyInfo r && isReference(r));
            return stored[p] = result;
        }

        /// <summary>
        /// Whether the property keeps its value itself or through the base properties of the same name that it hides
        /// (CTree&lt;TNode, TLeaf, TBiz&gt;.BizRef over CTree.BizRef).
        /// </summary>
        private static bool keepsValue(PropertyInfo p)
        {
            for (var t = p.DeclaringType; t != null; t = t.BaseType)
                if (t.GetProperty(p.Name, declaredOnly) is PropertyInfo b && hasStorage(b))
                    return true;
            return false;
        }

        private Dictionary<PropertyInfo, bool> stored = new Dictionary<PropertyInfo, bool>();

        /// <summary>
        /// The member's full name, as the lists below name it (Solvorio.Kernel.CGenericDoc.DocStatus).
        /// </summary>
        private static string nameOf(MemberInfo member) => member.DeclaringType.FullName + "." + member.Name;

        // No tables: the report bases (reports are kept in ReportInfo), and bases whose subclasses each keep the table the
        // code's SQL names (AssetGood and AssetGoodHistory; AssetTrans, AssetSale ...).
        private static readonly string[] notEntities = { "Solvorio.Report.AbstractReport", "Solvorio.Report.ReportView",
            "Solvorio.Asset.CAssetGoodBase", "Solvorio.Asset.CAssetTrace", "Solvorio.Human.CEmployeeValues" };
        // Stored without a field too: an asset's property values, one a slot of its group's properties.
        private static readonly string[] storedSlots = Enumerable.Range(0, 30).Select(i => "Solvorio.Asset.CAssetGood.Value" + i)
            // A pay row's item values and tax-list values (EmployeeCycle, DiffEmployeeCycle, EmployeeDoc).
            .Concat(Enumerable.Range(0, 200).Select(i => "Solvorio.Human.CEmployeeValues.Value" + i))
            .Concat(Enumerable.Range(0, 33).Select(i => "Solvorio.Human.CEmployeeValues.TaxValue" + i)).ToArray();
        // Read from other columns, as the code's HQL queries them: a person's name (first and last name, or the company's),
        // its full address (its city, where the address doesn't start with it, before the address) and whether it is real.
        private static readonly Dictionary<string, string> formulas = new Dictionary<string, string> { { "Solvorio.Kernel.CBasePerson.Name",
            "case when PersonType = 0 then trim(concat(ifnull(FName, ''), ' ', ifnull(LName, ''))) else trim(ifnull(CompanyName, '')) end" },
            { "Solvorio.Kernel.CBasePerson.FullAddress", "case when trim(ifnull(City, '')) <> '' and left(ltrim(ifnull(Address, '')), char_length(trim(City))) <> trim(City)"
                + " then concat_ws(' - ', City, case when trim(ifnull(Address, '')) <> '' then Address end) else Address end" },
            { "Solvorio.Kernel.CBasePerson.IsReal", "case when PersonType = 0 then 1 else 0 end" } };

        // Kept in memory only: a person's leaf, which the leaf's BizRef setter points back to (the code's SQL writes persons
        // without a leaf column, and saves a person before its leaf); an import's export, read from a file made in another
        // database; what the UI may be offered (CanEdit, ...), the year check's once-only flag and a report's merged IDs; a
        // sub-ledger's current currency and its symbol, read from its list of currencies (CurrencyType).
        private static readonly string[] notStored = { "Solvorio.Kernel.CBasePerson.Leaf", "Solvorio.Kernel.ImportData.ExportData",
            "Solvorio.Common.CPersistable.CanEdit", "Solvorio.Common.CPersistable.CanDelete", "Solvorio.Common.CPersistable.CanIdle",
            "Solvorio.Kernel.CFinDoc.IgnoreCurrentYearValidation", "Solvorio.Kernel.CTTMSBase.SubAggregatedTTMS",
            "Solvorio.Kernel.CSubSb.CurrentCurrency", "Solvorio.Kernel.CSubSb.CurrentCurrencySymbol" };
        // CGood too: 006's goods tree saves it as it is beside the trade parts' goods (Solvorio.SibGood's CSibGood).
        private static readonly string[] savedBases = { "Solvorio.Kernel.CBasePerson", "Solvorio.Good.CGood" };
        // Stored although the convention passes them over: no backing field that it sees, or an override the code's HQL
        // reads (the class of a generic document's own document).
        private static readonly string[] storedWithoutField = { "Solvorio.Report.ReportInfo.ViewName", "Solvorio.Kernel.CGenericDoc.ClassName", "Solvorio.Kernel.CAccount.Name", "Solvorio.Kernel.CGenLdItem.IsCredit",
            "Solvorio.Kernel.CTaxTollRate.Date", "Solvorio.Kernel.CGenericDoc.GenLdItems", "Solvorio.Kernel.CCashRegister.Vals0",
            "Solvorio.Kernel.CGenericDoc.DocStatus", "Solvorio.Kernel.CGenericDoc.TTMSItems", "Solvorio.Book.CJournalItem.TTMS", "Solvorio.Contract.CContract.BOMItems",
            "Solvorio.Kernel.CGenericDoc.IsIdle", "Solvorio.Sale.CAbstractSaleDoc.TaxAndTollAmount", "Solvorio.Purchase.CAbstractPurchaseDoc.TaxAndTollAmount", "Solvorio.Book.CJournalItem.IsCredit",
            "Solvorio.TaxGov.CPersonCSR.PrivateKey", "Solvorio.Kernel.CTTMSBase.IncludeTaxToll",
            "Solvorio.Sale.CSaleDocItem.TotalWeight", "Solvorio.Sale.CSaleDocItem.QtyUnitAmount", "Solvorio.Sale.CSaleDocItem.GoodNameDsc" };

        // Read and written through their field: the getter adds what it reads elsewhere (a document's multi-currency flag
        // reads its parent document's, which a generic document holding only TTMS records has not).
        private static readonly string[] fieldAccess = { "Solvorio.Kernel.CGenericDoc.HasMultiCurrency" };

        // Hierarchies whose class the code's SQL reads from a column of its own, as the class name less the given prefix
        // (TTMS_Type = 'Sale' for CTTMSSale, RcvPayType = 'Rcv' for 018's CRcv).
        // A hierarchy of its own class column is kept whole (one table) though other parts extend it: the inventory's
        // requisitions (InvReq_Type = 'PurchaseReq' for 012's CPurchaseReq), in the table the code's SQL names InvReq.
        private static readonly Dictionary<string, Tuple<string, string>> discriminators = new Dictionary<string, Tuple<string, string>>
            { { "Solvorio.Kernel.CTTMSBase", Tuple.Create("TTMS_Type", "CTTMS") }, { "Solvorio.Inventory.CInvReqBase", Tuple.Create("InvReq_Type", "C") },
              { "Solvorio.Kernel.CRcvChqEvent", Tuple.Create("EventType", "C") }, { "Solvorio.Kernel.CPayChqEvent", Tuple.Create("EventType", "C") },
              { "Solvorio.Treasury.CRcvPay", Tuple.Create("RcvPayType", "C") } };
        // Classes whose class column holds a code of the code's SQL: the cheque events' EventType, the sub-ledgers' Dscrm.
        private static readonly Dictionary<string, string> discriminatorCodes = new Dictionary<string, string> { { "Solvorio.Kernel.CChqTransfer", "T" },
            { "Solvorio.Kernel.CChqCollect", "C" }, { "Solvorio.Kernel.CChqCashCollect", "CC" }, { "Solvorio.Kernel.CChqReject", "R" },
            { "Solvorio.Kernel.CChqRefund", "RF" }, { "Solvorio.Kernel.CChqReturn", "RE" }, { "Solvorio.Kernel.CPayChqDraw", "D" }, { "Solvorio.Kernel.CPayChqCancel", "C" },
            { "Solvorio.Kernel.CSubSb", "ss" }, { "Solvorio.Kernel.CBankAccount", "ba" }, { "Solvorio.Kernel.CCash", "ca" } };
        // Tables that the code's SQL names otherwise: a class's by its full name, a link table by the convention's name.
        private static readonly Dictionary<string, string> ownTables = new Dictionary<string, string> { { "Solvorio.Inventory.CInvReqBase", "InvReq" },
            { "AccountSubSbs", "AccountSubsb" } };

        private string discriminatorValue(Type type) => discriminatorCodes.TryGetValue(type.FullName, out var code) ? code
            : discriminators.TryGetValue(rootOf(type).FullName, out var own) && type.Name.StartsWith(own.Item2) ? type.Name.Substring(own.Item2.Length) : type.FullName;

        // References whose column the code's SQL names otherwise than the property plus ID.
        private static readonly Dictionary<string, string> referenceColumns = new Dictionary<string, string> { { "Solvorio.Kernel.CGenLdItem.GenericDoc", "DocID" },
            { "Solvorio.Kernel.CRcvPayDoc.GenericDoc", "DocID" }, { "Solvorio.Kernel.CTTMSBase.GenericDoc", "DocID" } };
        // References to an interface that unrelated hierarchies implement, mapped to the class that the code stores there: a
        // contract bill's contract (009's CTTMSContract; 005's CContract goes only into the bill's unstored slot).
        private static readonly Dictionary<string, string> referenceClasses = new Dictionary<string, string> { { "Solvorio.Kernel.CTTMSContractIn.Contract", "Solvorio.Kernel.CTTMSContract" },
            { "Solvorio.Kernel.CTTMSContractOut.Contract", "Solvorio.Kernel.CTTMSContract" } };

        // References that their owner makes and that are saved and deleted with it: a month's documents, an office's or a
        // payroll group's user group, an employee's person.
        private static readonly string[] savedWithOwner = { "Solvorio.Asset.CAssetMonth.DepreciationDoc", "Solvorio.Asset.CAssetMonth.ReEvaluationDoc",
            "Solvorio.Asset.CAssetMonth.WastedDoc", "Solvorio.Asset.CAssetMonth.PurchaseDoc", "Solvorio.Asset.CAssetMonth.AssetSaleDoc",
            "Solvorio.Asset.COrganization.UserGroup", "Solvorio.Human.CEmployeeGroup.UserGroup",
            "Solvorio.Human.CEmployee.Person" };
        // References saved with their owner when new, and not deleted with it: a goods tree leaf's good (006's tree and the
        // trade parts'), a journal line's TTMS record, which other lines may share.
        private static readonly string[] savedNotDeletedWithOwner = { "Solvorio.Good.CGoodLeaf.BizRef", "Solvorio.SibGood.CSaleGoodLeaf.BizRef",
            "Solvorio.SibGood.CPurchaseGoodLeaf.BizRef", "Solvorio.SibGood.CInvGoodLeaf.BizRef", "Solvorio.Book.CJournalItem.TTMS" };

        // Many-to-many sides that own the link table, as the code's SQL names it (WageCycleBaseItems).
        private static readonly string[] linkOwners = { "Solvorio.Human.CWageCycle.BaseItems" };

        // Collections loaded with their owner, which the code reads after the session that loaded the owner has closed: a
        // sub-ledger's accounts, an inventory kind's reference types, a document's ledger and payment lines, a sale's lines
        // and annexes, a pay item's value choices, a good's packings and batches, a user's roles.
        private static readonly string[] loadedWithOwner = { "Solvorio.Kernel.CSubSb.Accounts", "Solvorio.Inventory.CInvDocKind.RefBizTypes",
            "Solvorio.Kernel.CGenericDoc.GenLdItems", "Solvorio.Kernel.CGenericDoc.DocItems", "Solvorio.Sale.CAbstractSaleDoc.Items",
            "Solvorio.Sale.CAbstractSaleDoc.Apxes", "Solvorio.Human.CBaseItem.ValueSelections",
            "Solvorio.Good.CGood.Packings", "Solvorio.Good.CGood.Batches", "Solvorio.AccessControl.CAppUser.Roles" };

        // References that name no owner of a collection: the good that a pack itself is, beside the goods that the pack's
        // link table gives.
        private static readonly string[] notBackReferences = { "Solvorio.Good.CPacking.PackingGood" };

        private bool isReference(MemberInfo member) => isStored(member) && !isSimple(((PropertyInfo)member).PropertyType) && elementOf(((PropertyInfo)member).PropertyType) == null;

        private static bool isPart(MemberInfo member) => member.GetCustomAttribute<LoggableAttribute>()?.Deep == true;

        /// <summary>
        /// The entity class of a stored collection's elements, or null.
        /// </summary>
        private Type elementEntity(MemberInfo member)
        {
            var element = isStored(member) ? elementOf(((PropertyInfo)member).PropertyType) : null;
            return element == null || element == typeof(object) ? null : entityOf(element);
        }

        /// <summary>
        /// The element type of a collection of the owner's own class: the type argument of the owner's generic base
        /// that the owner is (TNode of CTree&lt;TNode&gt;).
        /// </summary>
        private static Type selfElement(Type owner)
        {
            for (var b = owner.BaseType; b != null; b = b.BaseType)
                if (b.IsGenericType)
                    foreach (var arg in b.GetGenericArguments())
                        if (arg.IsAssignableFrom(owner))
                            return arg;
            return owner;
        }

        private static bool related(Type a, Type b) => a != null && b != null && (a.IsAssignableFrom(b) || b.IsAssignableFrom(a));

        /// <summary>
        /// The reference of a child class back to a collection's owner, or null when it has none.
        /// </summary>
        private PropertyInfo backReference(Type owner, Type child)
        {
            var refs = child.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => isReference(p) && !isPart(p) && related(entityOf(p.PropertyType), owner) && !notBackReferences.Contains(nameOf(p))).ToList();
            return refs.FirstOrDefault(p => p.Name == tableName(owner)) ?? refs.FirstOrDefault();
        }

        private void addMappings(Configuration cfg)
        {
            var candidates = new HashSet<Type>(mappedTypes().Where(t => t.IsClass && !t.IsGenericType && typeof(CPersistable).IsAssignableFrom(t) && t != typeof(CPersistable)
                && !notEntities.Contains(t.FullName)));
            // A would-be root that a class of another assembly extends is a shared base.
            bool removed = true;
            while (removed)
            {
                var shared = candidates.Where(t => entityBase(t, candidates) == null && !savedBases.Contains(t.FullName) && !discriminators.ContainsKey(t.FullName)
                    && candidates.Any(s => entityBase(s, candidates) == t && s.Assembly != t.Assembly)).ToList();
                foreach (var t in shared)
                    candidates.Remove(t);
                removed = shared.Count > 0;
            }
            entities = candidates;
            entityCache.Clear();
            stored.Clear();
            var roots = new HashSet<Type>(entities.Where(t => entityBase(t, entities) == null));
            var withSubclasses = new HashSet<Type>(entities.Select(rootOf).Where(r => entities.Any(e => e != r && rootOf(e) == r)));
            var tables = new Dictionary<Type, string>();
            foreach (var t in roots.OrderBy(t => t.FullName))
            {
                var name = tableName(t);
                tables[t] = tables.ContainsValue(name) ? t.Namespace.Split('.').Last() + name : name;
            }

            var mapper = new ConventionModelMapper();
            mapper.IsEntity((t, declared) => entities.Contains(t));
            mapper.IsRootEntity((t, declared) => roots.Contains(t));
            mapper.IsTablePerClassHierarchy((t, declared) => withSubclasses.Contains(rootOf(t)));
            mapper.IsTablePerClass((t, declared) => false);
            mapper.IsTablePerConcreteClass((t, declared) => false);
            mapper.IsComponent((t, declared) => false);
            mapper.IsPersistentId((m, declared) => m.Name == "ID" && m.DeclaringType == typeof(CPersistable));
            mapper.IsVersion((m, declared) => m.Name == "ObjVer" && m.DeclaringType == typeof(CPersistable));
            mapper.IsPersistentProperty((m, declared) => isStored(m) && elementOf(((PropertyInfo)m).PropertyType) != typeof(object));
            mapper.IsOneToOne((m, declared) => isReference(m) && isPart(m));
            mapper.IsManyToOne((m, declared) => isReference(m) && !isPart(m));
            mapper.IsSet((m, declared) => isStored(m) && elementOf(((PropertyInfo)m).PropertyType) != null
                && ((PropertyInfo)m).PropertyType.GetGenericTypeDefinition() == typeof(ISet<>));
            mapper.IsBag((m, declared) => isStored(m) && elementOf(((PropertyInfo)m).PropertyType) != null
                && ((PropertyInfo)m).PropertyType.IsGenericType && ((PropertyInfo)m).PropertyType.GetGenericTypeDefinition() != typeof(ISet<>));
            mapper.IsList((m, declared) => false);
            mapper.IsOneToMany((m, declared) => elementEntity(m) != null && backReference(m.DeclaringType, elementEntity(m)) != null);
            mapper.IsManyToMany((m, declared) => elementEntity(m) != null && backReference(m.DeclaringType, elementEntity(m)) == null);

            mapper.BeforeMapClass += (inspector, type, map) =>
            {
                map.Table(quote(tables[type]));
                map.Lazy(false);
                map.Abstract(type.IsAbstract);
                var part = type.GetProperties().FirstOrDefault(p => isReference(p) && isPart(p));
                map.Id(id =>
                {
                    id.Column(quote("ID"));
                    id.Generator(part == null ? (IGeneratorDef)new ObjectIDGeneratorDef() : new ForeignGeneratorDef(part));
                    // New objects have ID 0 (IsNew); given here, NHibernate makes no object of the class to find it.
                    id.UnsavedValue(0);
                });
                map.Version(typeof(CPersistable).GetProperty("ObjVer"), v => v.Column(quote("ObjVer")));
                if (withSubclasses.Contains(type))
                {
                    map.Discriminator(d => { d.Column(quote(discriminators.TryGetValue(type.FullName, out var own) ? own.Item1 : "Dscrm")); d.Length(255); });
                    map.DiscriminatorValue(discriminatorValue(type));
                }
            };
            mapper.BeforeMapSubclass += (inspector, type, map) =>
            {
                map.DiscriminatorValue(discriminatorValue(type));
                map.Lazy(false);
                map.Abstract(type.IsAbstract);
            };
            mapper.BeforeMapProperty += (inspector, member, map) =>
            {
                var type = ((PropertyInfo)member.LocalMember).PropertyType;
                map.Column(quote(member.LocalMember.Name));
                if (fieldAccess.Contains(nameOf(member.LocalMember)))
                    map.Access(Accessor.Field);
                if (type == typeof(string) || type == typeof(byte[]))
                    map.Length(int.MaxValue);
                else if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
                    map.NotNullable(true);
                // Last: a length or not-null set after it maps the column again in the formula's place.
                if (formulas.TryGetValue(nameOf(member.LocalMember), out var formula))
                {
                    map.Formula(formula);
                    map.Access(Accessor.ReadOnly);
                }
            };
            mapper.BeforeMapManyToOne += (inspector, member, map) =>
            {
                map.Column(quote(referenceColumns.TryGetValue(nameOf(member.LocalMember), out var column)
                    ? column : member.LocalMember.Name + "ID"));
                map.Class(entityOf((PropertyInfo)member.LocalMember));
                map.Lazy(LazyRelation.NoLazy);
                if (savedWithOwner.Contains(nameOf(member.LocalMember)))
                    map.Cascade(Cascade.All);
                if (savedNotDeletedWithOwner.Contains(nameOf(member.LocalMember)))
                    map.Cascade(Cascade.Persist);
            };
            mapper.BeforeMapOneToOne += (inspector, member, map) =>
            {
                map.Class(entityOf(((PropertyInfo)member.LocalMember).PropertyType));
                map.Constrained(true);
                map.Cascade(Cascade.All);
                map.Lazy(LazyRelation.NoLazy);
            };
            mapper.BeforeMapSet += (inspector, member, map) => mapCollection(member.GetContainerEntity(inspector), member, map, true);
            mapper.BeforeMapBag += (inspector, member, map) => mapCollection(member.GetContainerEntity(inspector), member, map, false);
            mapper.BeforeMapOneToMany += (inspector, member, map) => map.Class(entityOf(elementOf(((PropertyInfo)member.LocalMember).PropertyType)));
            mapper.BeforeMapManyToMany += (inspector, member, map) =>
            {
                var owner = member.GetContainerEntity(inspector);
                var element = entityOf(elementOf(((PropertyInfo)member.LocalMember).PropertyType));
                map.Class(element);
                map.Column(quote(linkColumns(owner, element, member.LocalMember.Name).Item2));
            };
            mapper.BeforeMapElement += (inspector, member, map) =>
            {
                map.Column(quote("Value"));
                if (elementOf(((PropertyInfo)member.LocalMember).PropertyType) == typeof(string))
                    map.Length(255);
            };

            var hbm = mapper.CompileMappingFor(entities);
            hbm.autoimport = false;
            // A plain IEnumerable of the owner's own class (a tree's Childs) is the set of rows whose back reference
            // (Parent) names the owner.
            foreach (var cls in hbm.RootClasses)
            {
                var type = roots.First(r => cls.Name == r.Name || cls.Name == r.FullName || cls.Name.StartsWith(r.FullName + ","));
                foreach (var p in type.GetProperties().Where(p => isStored(p) && elementOf(p.PropertyType) == typeof(object)))
                {
                    var back = backReference(type, type);
                    if (back != null)
                        cls.Items = cls.Items.Concat(new object[] { new HbmSet
                        {
                            name = p.Name,
                            inverse = true,
                            collectiontype = typeof(BindingSetType<>).MakeGenericType(selfElement(type)).AssemblyQualifiedName,
                            key = new HbmKey { column1 = quote(back.Name + "ID") },
                            Item = new HbmOneToMany { @class = type.AssemblyQualifiedName }
                        } }).ToArray();
                }
            }
            cfg.AddMapping(hbm);
            cfg.AddMapping(plainMappings());
            // Classes that are no CPersistable keep the hbm.xml mappings that their assembly embeds.
            foreach (var assembly in entities.Select(t => t.Assembly).Distinct())
                cfg.AddAssembly(assembly);

            // HQL names classes, interfaces and shared bases by their short and full names.
            var mappings = cfg.CreateMappings();
            var named = entities.Concat(entities.SelectMany(e => e.GetInterfaces().Concat(baseTypes(e))))
                .Where(t => t.Namespace?.StartsWith("Solvorio") == true && !t.IsGenericType).Distinct().ToList();
            foreach (var t in named.Where(t => !entities.Contains(t)))
                mappings.AddImport(t.AssemblyQualifiedName, t.FullName);
            foreach (var group in named.GroupBy(t => t.Name).Where(g => g.Count() == 1))
                mappings.AddImport(entities.Contains(group.First()) ? group.First().FullName : group.First().AssemblyQualifiedName, group.Key);
        }

        private static IEnumerable<Type> baseTypes(Type type)
        {
            for (var b = type.BaseType; b != null && b != typeof(CPersistable); b = b.BaseType)
                yield return b;
        }

        /// <summary>
        /// A link table's columns: the owner's and the element's class names plus ID.
        /// </summary>
        private static Tuple<string, string> linkColumns(Type owner, Type element, string propertyName)
        {
            var key = tableName(owner) + "ID";
            var value = tableName(element) + "ID";
            return Tuple.Create(key, value == key ? propertyName + "ID" : value);
        }

        private void mapCollection(Type owner, PropertyPath member, ICollectionPropertiesMapper map, bool set)
        {
            var property = (PropertyInfo)member.LocalMember;
            if (loadedWithOwner.Contains(nameOf(property)))
                map.Lazy(CollectionLazy.NoLazy);
            var elementType = elementOf(property.PropertyType);
            var element = entityOf(elementType);
            if (element == null)
            {
                map.Table(quote(tableName(owner) + property.Name));
                map.Key(k => k.Column(quote(tableName(owner) + "ID")));
                return;
            }
            var back = backReference(owner, element);
            if (back != null)
            {
                map.Key(k => k.Column(quote(referenceColumns.TryGetValue(nameOf(back), out var column) ? column : back.Name + "ID")));
                map.Inverse(true);
                map.Cascade(Cascade.All | Cascade.DeleteOrphans);
                if (set)
                    map.Type(typeof(BindingSetType<>).MakeGenericType(elementType));
                // Children of one class of a table that holds other classes referring back too (a waybill's invoices beside
                // its orders) are told apart by the class column.
                var root = rootOf(element);
                if (root != element && back.DeclaringType == element)
                    map.Where(quote(discriminators.TryGetValue(root.FullName, out var own) ? own.Item1 : "Dscrm") + " in ("
                        + string.Join(", ", entities.Where(e => element.IsAssignableFrom(e)).Select(e => "'" + discriminatorValue(e) + "'")) + ")");
                return;
            }
            // Both sides of a many-to-many share the table named after the first of them; the other side is inverse and
            // hands its elements on, so that a link added from that side (CSubSb.AddAccount) is saved by the owning side.
            var table = tableName(owner) + property.Name;
            var partner = element.GetProperties().FirstOrDefault(p => isStored(p) && entityOf(elementOf(p.PropertyType) ?? typeof(object))?.IsAssignableFrom(owner) == true);
            if (partner != null && (linkOwners.Contains(nameOf(partner)) || !linkOwners.Contains(nameOf(property)) && string.CompareOrdinal(tableName(element) + partner.Name, table) < 0))
            {
                table = tableName(element) + partner.Name;
                map.Inverse(true);
                map.Cascade(Cascade.Persist);
            }
            map.Table(quote(ownTables.TryGetValue(table, out var named) ? named : table));
            map.Key(k => k.Column(quote(linkColumns(owner, element, property.Name).Item1)));
            if (set)
                map.Type(typeof(BindingSetType<>).MakeGenericType(elementType));
        }

        private static HbmMapping plainMappings()
        {
            var mapper = new ModelMapper();
            mapper.Class<Param>(m =>
            {
                m.Table(quote("Param"));
                m.Lazy(false);
                m.Id(x => x.Key, id => { id.Column(quote("PKey")); id.Length(255); id.Generator(Generators.Assigned); });
                m.Property(x => x.Value, p => { p.Column(quote("PValue")); p.Length(int.MaxValue); });
                m.Property(x => x.User, p => { p.Column(quote("PUser")); p.Length(255); });
            });
            mapper.Class<UserParam>(m =>
            {
                m.Table(quote("UserParam"));
                m.Lazy(false);
                m.Id(x => x.ID, id => { id.Column(quote("ID")); id.Generator(Generators.Identity); });
                m.Property(x => x.Key, p => { p.Column(quote("Key")); p.Length(255); });
                m.Property(x => x.User, p => { p.Column(quote("User")); p.Length(255); });
                m.Property(x => x.Value, p => { p.Column(quote("Value")); p.Length(int.MaxValue); });
            });
            mapper.Class<Translate>(m =>
            {
                m.Table(quote("Translate"));
                m.Lazy(false);
                m.Id(x => x.Key, id => { id.Column(quote("Key")); id.Length(255); id.Generator(Generators.Assigned); });
                m.Property(x => x.Value, p => { p.Column(quote("Value")); p.Length(int.MaxValue); });
            });
            mapper.Class<IDGuide>(m =>
            {
                m.Table(quote("IDGuide"));
                m.Lazy(false);
                m.Id(x => x.ID, id => { id.Column(quote("ID")); id.Generator(Generators.Identity); });
                m.Property(x => x.ClassName, p => { p.Column(quote("ClassName")); p.Length(255); });
                m.Property(x => x.CreateDate, p => p.Column(quote("CreateDate")));
            });
            return mapper.CompileMappingForAllExplicitlyAddedEntities();
        }

        /// <summary>
        /// NHibernate's MySqlConnector driver handing out SQL Server's replacement (stubs/SqlServer), so that the T-SQL
        /// of the code's native queries and of the commands made on a session's connection runs on MariaDB.
        /// </summary>
        public class SqlServerDriver : NHibernate.Driver.MySqlConnector.MySqlConnectorDriver
        {
            public override DbConnection CreateConnection() => new SqlServer.SqlConnection();
            public override DbCommand CreateCommand() => new SqlServer.SqlCommand();
        }

        private class ObjectIDGeneratorDef : IGeneratorDef
        {
            public string Class => typeof(CObjectID).AssemblyQualifiedName;
            public object Params => null;
            public Type DefaultReturnType => typeof(int);
            public bool SupportedAsCollectionElementId => false;
        }
        #endregion
    }
}
