/*
 * Singleton manager for the wage and human-resources module. Its first use runs the static
 * constructor, which fills the insured-job list, builds the instance, and then hands the
 * employee-place factory to RegisterFactories. The constructor registers a CWageCycle document
 * factory with the kernel and the wage report footers. Confirming and Drafting let subscribers
 * veto a wage cycle state change through OnConfirming and OnDrafting. PreUpdateSchema migrates an
 * existing database to the current table layout step by step, and DefineActions creates the
 * access-control actions for the wage menu.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Human
{
    public partial class CHumanMgr : IMgr
    {
        private static CHumanMgr instance;

        private int dailyWorkMinutes;

        /// <summary>
        /// Protected so that instances come only from Instance(), which the static constructor
        /// calls once the job list is set.
        /// </summary>
        protected CHumanMgr()
        {
            // The kernel gets a delegate rather than an object, so each call produces a new, empty
            // CWageCycle.
            CKernelMgr.Instance().RegisterDocInfo(
                () => CWageCycle.New()
            );
            RegisterReportFooter();

            // The empty handler means the delegate already has one subscriber from construction
            // on, so it is non-null.
            CurrentWageCycleChanged +=
                (s, e) =>
                {
                };
        }

        /// <summary>
        /// Runs before any static member is used, so EmployeePlaceFactory is always assigned by the
        /// time outside code reads it. Instance() is called here after addedInsureJobs is filled,
        /// so the constructor already sees the list.
        /// </summary>
        static CHumanMgr()
        {
            // Each entry pairs a code and a title, separated by the first colon.
            addedInsureJobs = new List<string>()
            {
                "LB360:گارگر توزين 3",
                "LB361:اپراتوربيدواير1",
                "LB369:اپراتوربنبوري1",
                "LB381:پرسکار 3",
                "LB391:مسئول شيفت پروفايلينگ",
                "LB399:سرپرست ساخت تيوب",
                "LB363:سايزر و هواگير تيوب 2",
                "LB364:کارگر توزين4",
                "LB367:اپراتور اکسترودر2",
                "LB376:دستکش ساز 3",
                "LB393:مسئول شيفت اکسترودر",
                "LB397:مسئول شيفت پخت تاير",
                "JB462:کارمند ارشد امور عمومي",
                "LB370:اپراتور پروفايلينگ 3",
                "LB371:اپراتور اسپردينگ2",
                "LB379:تاير ساز 3",
                "LB358:سايزر و هواگير تيوب1",
                "LB362:بسته بند 3",
                "LB365:اپراتور پروفايلينگ2",
                "LB368:لايه گير و لايع پيچ2",
                "LB383:کنترل کيفيت 2",
                "LB385:ميل من 4",
                "LB388:پرسکار4",
                "LB395:مسئول شيفت کنترل کيفيت",
                "LB398:مسئول شيفت پخت تيوب",
                "LB356:کارگر آزمايشگاه",
                "LB366:اپراتور اکسترودرتيوب 1",
                "LB373:اپراتور اسپلايسر2",
                "LB374:کيورمن3",
                "LB377:اپراتور بنبوري 2",
                "LB378:ميل من 3",
                "LB382:آهنگر و ورقکار 3",
                "LB386:اپراتور کلندر3",
                "LB392:مسئول شيفت بيد واير",
                "LB396:مسئول شيفت بنبوري",
                "LB359:بسته بند 2",
                "LB389:مسئول تکميل و بسته بندي فراورد",
                "LB357:گارگر توزين2",
                "LB372:اپراتور بيد واير3",
                "LB375:اپراتور اکسترودر 3",
                "LB380:متصدي مرکزتاسيسات 3",
                "LB384:اپراتوري بنبوري 3",
                "LB387:تاير ساز 4",
                "LB390:مسئول شيفت بسته بندي تاير",
                "LB394:مسئول شيفت اسپلايسر",
                "LB400:رئيس ساخت و آماده سازي مواد"
            };

            Instance().RegisterFactories(CEmployeePlaceFactory.Instance());
        }
        public event CancelEventHandler Confirming;
        public event CancelEventHandler Drafting;
        /// <summary>
        /// Returns the cached instance without locking. Only the first creation goes through the
        /// shared lock object, and the new instance is stored and returned in the same statement.
        /// </summary>
        public static CHumanMgr Instance()
        {
            if (instance != null)
            {
                return instance;
            }
            lock (CalrenorOther.CalrenorLockObject)
            {
                return instance = new CHumanMgr();
            }
        }
        /// <summary>
        /// Registers five footers under the "WAGE" group, each keyed by a report name. The caption
        /// and signature text are passed through Translate before they are stored.
        /// </summary>
        public void RegisterReportFooter()
        {
            CReportFooter.Register("WAGE", "WageReports", "گزارشات حقوق".Translate(), "مدير مالي اداري".Translate());
            CReportFooter.Register("WAGE", "RptWageFish", "فيش حقوق".Translate(), "مدير مالي اداري".Translate());
            CReportFooter.Register("WAGE", "RptEmpDoc", "حکم کارگزيني".Translate(), "مدير مالي اداري".Translate());
            CReportFooter.Register("WAGE", "RptInsureList", "ليست بيمه".Translate(), "مهر و امضاي كارفرما يا نماينده قانوني وي".Translate());
            CReportFooter.Register("WAGE", "RptRedemption", "گزارشات ".Translate(), "مهر و امضاي كارفرما يا نماينده قانوني وي".Translate());
        }

        /// <summary>
        /// Builds a new array on every call, so callers may change it freely. Most entries pass an
        /// empty caption.
        /// </summary>
        public static ParamConfig[] GetParams()
        {
            return new ParamConfig[] {
				new ParamConfig("CurrentWageDocID", "ماه حقوقي جاري"),
				new ParamConfig("CurrentWageCycleID", "دوره حقوقي جاري"),
				new ParamConfig("UseEmployeeDoc", "امكان استفاده از حكم حقوقي", "حكم حقوقي مجموعه ايتم هاي مستمر با تاريخ موثر است و در صورت فعال شدن نيازي ماه مياني براي تعديل نمي باشد"),
				new ParamConfig("WageDocAccountDetailType", "نوع جزئيات حساب در سند حقوق: 0 = مركز هزينه يا 1 = پروژه", "", "0"),
				new ParamConfig("DeleteCommentsInNewMonth", ""),
				new ParamConfig("PrintStartDateInInsureList", ""),
				new ParamConfig("PrintEmpTitleInFish", ""),
				new ParamConfig("PrintCommentsInFish", ""),
				new ParamConfig("RequireEmployeeSubSb", ""),
				new ParamConfig("GenerateWageGenLd", ""),
				new ParamConfig("DailyWorkMinutes", ""),
				new ParamConfig("WageCenterGenLdMethod", "نحوه اعمال مركز هزينه يا پروژه در سند حقوق", "سه روش : 1-از مشخصات ماهانه كه پيش فرض است 2- از مركزهزينه و پروژه تعيين شده در سطر تنظيم سند 3- از مشخصات ماهانه اما سطري از تنظيم سند مورد استفاده براي هر پرسنل است كه در صورت تعيين مركز هزينه يا پروژه در سطر تنظيم سند مشخصات ماهانه پرسنل ذيل ان قرارگيرد", "1"),
				new ParamConfig("UseDefaultPlaceInWageDoc", "استفاده از محل پيش فرض در سند حقوق و گرنه پارامتر نحوه استفاده محل در حقوق ملاك ميشود"),
				new ParamConfig("EmpSubSbGroupID", ""),
				new ParamConfig("IgnoreBriefWageDoc", ""),
				new ParamConfig("TaxExemptionByBmrk", ""),
				new ParamConfig("WageDocRoundAccountID", ""),
				new ParamConfig("WageFishSmtpServerHost", ""),
				new ParamConfig("WageFishSmtpServerPort", ""),
				new ParamConfig("WageFishEmailID", ""),
				new ParamConfig("WageFishEmailPassword", ""),
				new ParamConfig("WageDocMaxRoundAmount", ""),
				new ParamConfig("WageProjectRequired", "پروژه در سيستم حقوق دستمزد", "استفاده از پروژه، (در صورت فعال بودن پروژه)، در سيستم حقوق دستمزد، اجباري است", "1"),
			};
        }

        /// <summary>
        /// Stores the factory in a static property, so every caller shares one factory no matter
        /// which instance registered it.
        /// </summary>
        public void RegisterFactories(ITreeFactory<CEmployeePlace> xEmployeePlaceFactory)
        {
            EmployeePlaceFactory = xEmployeePlaceFactory;
        }

        public static ITreeFactory<CEmployeePlace> EmployeePlaceFactory { get; private set; }
        /// <summary>
        /// Returns true when the change may go ahead. With no subscribers the result is true. All
        /// handlers share one CancelEventArgs, so the value left by the last handler wins; a later
        /// handler can set Cancel back to false.
        /// </summary>
        public bool OnConfirming(CWageCycle xWageCycle)
        {
            bool xCancel = false;
            if (Confirming != null)
            {
                CancelEventArgs e = new CancelEventArgs(xCancel);
                Confirming(xWageCycle, e);
                xCancel = e.Cancel;
            }
            return !xCancel;
        }

        /// <summary>
        /// Same veto rules as OnConfirming, raised on the Drafting event.
        /// </summary>
        public bool OnDrafting(CWageCycle xWageCycle)
        {
            bool xCancel = false;
            if (Drafting != null)
            {
                CancelEventArgs e = new CancelEventArgs(xCancel);
                Drafting(xWageCycle, e);
                xCancel = e.Cancel;
            }
            return !xCancel;
        }

        /// <summary>
        /// Locking on the singleton makes concurrent refreshes of the base-item cache run one after
        /// another.
        /// </summary>
        public static void WageItemsModified()
        {
            lock (Instance())
            {
                CBaseItemHelper.Refresh();
            }
        }
        /// <summary>
        /// When nothing has been set, a new call to CHumanKernelHelper.Instance() is made on each
        /// read and its result is not cached. Setting null brings back that fallback.
        /// </summary>
        public static CHumanKernelHelper KernelHelper
        {
            get
            {
                if (kernelHelper == null)
                {
                    return CHumanKernelHelper.Instance();
                }
                return kernelHelper;
            }
            set
            {
                kernelHelper = value;
            }
        }
        /// <summary>
        /// Each step checks for a table or column first, or runs only when AddColumn returns true.
        /// This keeps steps from re-running their data copies on a database that already has them.
        /// The final DocDate step is the exception and runs every time, limited to rows with a null
        /// date.
        /// </summary>
        public static void PreUpdateSchema()
        {
            string xDbName = HBFactory.Instance().Database;
            // Moves wage cycles onto generic documents. The guard below skips the whole block once
            // any wagecycle id already exists in genericdoc.
            if (DBOpr.TableExist(xDbName, "WageDoc"))
            {
                DBOpr.DropConstraints(xDbName, "WageDoc");
                if ((int)DBOpr.GetSqlScaler("select count(*) from wagecycle where id in (select id from genericdoc)") == 0)
                {
                    // Columns: 0 is the cycle id, 1 the date, 2 the status, 3 the comments, and 4
                    // the id of the old wage document. The rows are read before the insert below,
                    // which adds rows keyed by cycle id.
                    string xSqlA = $"select c.id,d.docdate,d.docstatus,d.comments,d.id";
                    xSqlA += " from wagecycle c join genericdoc d on c.wagedocid=d.id order by c.id";
                    ArrayList arlstA = DBOpr.ExecuteQuery(xSqlA);
                    SqlSession xSession = new SqlSession();
                    // A genericdoc row is created for every cycle before the loop, so the per-row
                    // updates find their target.
                    xSqlA = "insert into genericdoc(id,objver)";
                    xSqlA += "select id,objver from wagecycle";
                    xSession.ExecuteNonQuerySQL(xSqlA);
                    int xDocNo = 0;
                    int xPrevYear = 0;
                    foreach (object[] arrElement in arlstA)
                    {
                        // The year is the first four characters of the date; an empty date gives
                        // year 0. The rows come ordered by cycle id, and numbering restarts
                        // whenever the year differs from the previous row. Example: years 1399,
                        // 1399, 1400 get numbers 1, 2, 1. Interleaved years restart each time they
                        // change.
                        int xYear = CalrenorOther.Empty(arrElement.GetValue(1).ToString()) ? 0 : CalrenorOther.Val(arrElement.GetValue(1).ToString().Substring(0, 4));
                        if (xPrevYear != xYear)
                        {
                            xDocNo = 0;
                            xPrevYear = xYear;
                        }
                        xDocNo++;
                        xSqlA = "update genericdoc set ";
                        xSqlA += $" docno = {xDocNo}";
                        // Single quotes are doubled so the text stays inside its SQL literal. Null
                        // comments become an empty string.
                        xSqlA += $", docdate = '{arrElement.GetValue(1).ToString().Replace("'", "''")}'";
                        xSqlA += $", docstatus = {arrElement.GetValue(2).ToString()}";
                        xSqlA += $", comments = '{(arrElement.GetValue(3) is DBNull ? "" : arrElement.GetValue(3).ToString().Replace("'", "''"))}'";
                        xSqlA += $" where id = {arrElement.GetValue(0).ToString()}";
                        xSession.ExecuteNonQuerySQL(xSqlA);
                        // Ledger items move from the old wage document id (column 4) to the cycle
                        // id.
                        xSqlA = "update genlditem set ";
                        xSqlA += $" docid = {arrElement.GetValue(0).ToString()}";
                        xSqlA += $" where docid = {arrElement.GetValue(4).ToString()}";
                        xSession.ExecuteNonQuerySQL(xSqlA);
                    }
                    // Old wage-document rows are removed only after all references to them have
                    // moved. The commit makes every change in the session permanent together.
                    xSqlA = "delete from genericdoc";
                    xSqlA += " where id in (select id from wagedoc)";
                    xSession.ExecuteNonQuerySQL(xSqlA);
                    xSession.Commit();
                }
            }
            if (DBOpr.TableExist(xDbName, "BaseItem"))
            {
                // Runs only when ValueIndex was just added. In that case the item settings and
                // values still live in WageItem and WageValue.
                if (DBOpr.AddColumn("BaseItem", "ValueIndex", "int"))
                {
                    // The {0} placeholder is the column name. For each base item, the value comes
                    // from its WageItem row with the highest id.
                    string xSqlCopyField = "update baseItem set {0}=tt.{0} from baseItem,(select BaseItemID,{0} from wageItem where id in (select idcol from (select baseitemid,max(id) as idcol from wageitem group by baseitemid) as t1)) as tt where tt.baseitemid=baseitem.id";
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "WageItem");
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "WageValue");
                    DBOpr.DropConstraints(HBFactory.Instance().Database, "Formula");
                    // Formulas pointed at WageItem ids; they now point at the base item that owns
                    // the row.
                    DBOpr.DoNonQuerySQL("update formula set UnaryItemID=BaseItemID from formula, wageitem where UnaryItemID=wageitem.ID");
                    if (DBOpr.AddColumn("BaseItem", "MinValue", "float"))
                    {
                        DBOpr.DoNonQuerySQL(string.Format(xSqlCopyField, "MinValue"));
                    }
                    if (DBOpr.AddColumn("BaseItem", "MaxValue", "float"))
                    {
                        DBOpr.DoNonQuerySQL(string.Format(xSqlCopyField, "MaxValue"));
                    }
                    if (DBOpr.AddColumn("BaseItem", "DefaultValue", "float"))
                    {
                        DBOpr.DoNonQuerySQL(string.Format(xSqlCopyField, "DefaultValue"));
                    }
                    if (DBOpr.AddColumn("BaseItem", "Visible", "bit"))
                    {
                        DBOpr.DoNonQuerySQL(string.Format(xSqlCopyField, "Visible"));
                    }
                    if (DBOpr.AddColumn("BaseItem", "[Required]", "bit"))
                    {
                        DBOpr.DoNonQuerySQL(string.Format(xSqlCopyField, "[Required]"));
                    }
                    if (DBOpr.AddColumn("BaseItem", "ResetOnNextMonth", "bit"))
                    {
                        DBOpr.DoNonQuerySQL(string.Format(xSqlCopyField, "ResetOnNextMonth"));
                    }
                    if (DBOpr.AddColumn("BaseItem", "BillDisplay", "int"))
                    {
                        DBOpr.DoNonQuerySQL(string.Format(xSqlCopyField, "BillDisplay"));
                    }
                    // The xi-th base item in ID order becomes column Value{xi}. Example: base
                    // items 5 and 9 fill Value0 and Value1 and get ValueIndex 0 and 1. Slots past
                    // the last base item get a column but no data.
                    string xSqlValue = "update employeecycle set {0} = v.Value from employeecycle ,wagevalue v where employeecycle.id = v.employeecycleid and v.wageitemid in(select id from wageitem where baseitemid={1})";
                    ArrayList arlstBaseItems = DBOpr.ExecuteQuery("Select ID From BaseItem Order By ID", false);
                    // The slot count is the length of a new CEmployeeCycle's Values array.
                    int xCount = Instance().BaseItemCount;
                    for (int xi = 0; xi < xCount; xi++)
                    {
                        if (DBOpr.AddColumn("EmployeeCycle", "Value" + xi.ToString(), "float") && xi < arlstBaseItems.Count)
                        {
                            int xBaseItemID = Convert.ToInt32(((object[])arlstBaseItems[xi])[0]);
                            DBOpr.DoNonQuerySQL(string.Format(xSqlValue, "Value" + xi.ToString(), Convert.ToString(xBaseItemID)));
                            DBOpr.DoNonQuerySQL("Update BaseItem set ValueIndex=" + xi.ToString() + " Where ID=" + Convert.ToString(xBaseItemID));
                        }
                    }
                }
                // Dropped after the copy above, which reads WageValue. This step runs whenever the
                // table exists, even when ValueIndex was already present.
                if (DBOpr.TableExist(HBFactory.Instance().Database, "WageValue"))
                {
                    DBOpr.DoNonQuerySQL("drop table WageValue");
                }
            }
            // The following blocks copy each employee's current field onto all of its cycle rows,
            // so history starts from today's value.
            if (DBOpr.AddColumn("EmployeeCycle", "EmployeeTitleID", "int"))
            {
                DBOpr.DoNonQuerySQL("Update ec Set ec.EmployeeTitleID=e.EmployeeTitleID From EmployeeCycle ec, Employee e Where ec.EmployeeID=e.ID");
            }
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "Employee", "BranchID") && DBOpr.AddColumn("EmployeeCycle", "BranchID", "int"))
            {
                DBOpr.DoNonQuerySQL("Update ec Set ec.BranchID=e.BranchID From EmployeeCycle ec, Employee e Where ec.EmployeeID=e.ID");
            }
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "Employee", "HasTax") && DBOpr.AddColumn("EmployeeCycle", "HasTax", "bit"))
            {
                DBOpr.DoNonQuerySQL("Update ec Set ec.HasTax=e.HasTax From EmployeeCycle ec, Employee e Where ec.EmployeeID=e.ID");
            }
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "Employee", "HasInsure") && DBOpr.AddColumn("EmployeeCycle", "HasInsure", "bit"))
            {
                // HasInsure is derived, not copied: a null or blank insurance number gives 0,
                // anything else gives 1.
                DBOpr.DoNonQuerySQL("Update ec Set ec.HasInsure= CAST(CASE rtrim(ltrim(ISNULL(insureno,''))) WHEN '' THEN 0 ELSE 1 END as bit) From EmployeeCycle ec, Employee e Where ec.EmployeeID=e.ID");
            }
            // Every old paper kind value is translated through mapPaperKind into the new column.
            if (DBOpr.TableExist(xDbName, "WageReport") && !DBOpr.FieldExist(xDbName, "WageReport", "PaperKind2"))
            {
                DBOpr.AddColumn("WageReport", "PaperKind2", "int");
                foreach (EPaperKind xPaperKind in Enum.GetValues(typeof(EPaperKind)))
                {
                    DBOpr.DoNonQuerySQL("update WageReport" + " set PaperKind2 = " + ((int)mapPaperKind(xPaperKind)).ToString() + " where PaperKind = " + ((int)xPaperKind).ToString());
                }
            }
            if (DBOpr.AddColumn("EmployeeGroup", "WageExportBaseItems", "nvarchar(1000)"))
            {
                // A scalar subquery yields NULL when no such param row exists, so groups then get
                // NULL.
                DBOpr.DoNonQuerySQL("Update EmployeeGroup Set WageExportBaseItems = (select pvalue from param where pkey = 'WageExportBaseItems')");
            }
            if (DBOpr.AddColumn("EmployeeGroup", "WageImportBaseItems", "nvarchar(1000)"))
            {
                DBOpr.DoNonQuerySQL("Update EmployeeGroup Set WageImportBaseItems = (select pvalue from param where pkey = 'WageImportBaseItems')");
            }
            if (DBOpr.AddColumn("WageDocItem", "WageDocSubSbType", "int"))
            {
                // Every row starts at 0. It is set to 1 where the account has HasSubSb but the row
                // has no SubSbID.
                DBOpr.DoNonQuerySQL("Update WageDocItem Set WageDocSubSbType = 0");
                DBOpr.DoNonQuerySQL("Update WageDocItem Set WageDocSubSbType = 1 from Account where AccountID = Account.ID and isnull(Account.HasSubSb,0)=1 and SubSbID is null");
            }
            if (DBOpr.AddColumn("Employee", "WorkPlaceID", "int"))
            {
                WageParam xWorkPlaceParam = WageParam.Get("WorkPlace", 0);
                // The index comes from the "WorkPlace" param and defaults to 1 when that param is
                // missing. Every employee gets the ID of the "WorkPlaces" entry at that index.
                int xWorkPlaceIndex = xWorkPlaceParam == null ? 1 : CalrenorOther.Val32(xWorkPlaceParam.Value, false);
                DBOpr.DoNonQuerySQL("Update Employee Set WorkPlaceID = " + WageParam.Get("WorkPlaces", xWorkPlaceIndex).ID.ToString());
            }
            if (DBOpr.AddColumn("EmployeeCycle", "InsureJobID", "int"))
            {
                DBOpr.DoNonQuerySQL("update EmployeeCycle set InsureJobID = Employee.InsureJobID from Employee where EmployeeID = Employee.ID");
            }
            string xSqlDocDate = "update g  Set g.DocDate =";
            // Builds year/MM/day, with day 31 for months 1–6, 30 for months 7–11, and 29 for month
            // 12. Example: year 1399, month 8 gives "1399/08/30".
            xSqlDocDate += " ltrim(rtrim(str(d.[year]))) + '/' + iif(d.[month] < 10, '0', '') + ltrim(rtrim(str(d.[month]))) + '/' + iif(d.[month] < 7, '31', iif(d.[month] < 12, '30', '29'))";
            xSqlDocDate += " from GenericDoc g, WageCycle c, WageDoc d";
            xSqlDocDate += " where g.id = c.id and c.WageDocID = d.id and g.DocDate is null";
            DBOpr.DoNonQuerySQL(xSqlDocDate);
        }

        /// <summary>
        /// Paper kinds not listed, and any new enum values, fall back to A4.
        /// </summary>
        private static EPaperKind2 mapPaperKind(EPaperKind xPaperKind)
        {
            switch (xPaperKind)
            {
                case EPaperKind.A2:
                    return EPaperKind2.A2;
                case EPaperKind.A3:
                    return EPaperKind2.A3;
                case EPaperKind.A4:
                    return EPaperKind2.A4;
                case EPaperKind.A5:
                    return EPaperKind2.A5;
                case EPaperKind.A6:
                    return EPaperKind2.A6;
                case EPaperKind.B4:
                    return EPaperKind2.B4;
                case EPaperKind.B5:
                    return EPaperKind2.B5;
                case EPaperKind.Folio:
                    return EPaperKind2.Folio;
                case EPaperKind.Legal:
                    return EPaperKind2.Legal;
                case EPaperKind.Letter:
                    return EPaperKind2.Letter;
                case EPaperKind.UsStdFanfold:
                    return EPaperKind2.UsStdFanfold;
                default:
                    return EPaperKind2.A4;
            }
        }

        private static List<string> addedInsureJobs;

        static CHumanKernelHelper kernelHelper;
        /// <summary>
        /// Tied to the Values array size rather than to the row count in BaseItem. PreUpdateSchema
        /// uses it as the number of Value columns.
        /// </summary>
        public int BaseItemCount
        {
            get
            {
                return CEmployeeCycle.New().Values.Length;
            }
        }
        /// <summary>
        /// The first call creates the "WAGE" action, and every later action is a child of it.
        /// </summary>
        void DefineActions()
        {
            AccessMgr.Instance().CreateAdminRole("WAGE", "حقوق و دستمزد");

            AccessMgr xActionMgr = AccessMgr.Instance();
            CAction xActWage = xActionMgr.CreateAction("WAGE", "WAGE", "حقوق و دستمزد", null, false, "");
            xActionMgr.CreateAction("WAGE", "DEF_WAGE_PARAMS", "تعريف پارامترهاي حقوقي", xActWage, true, "");
            xActionMgr.CreateAction("WAGE", "DEF_EMPLOYEE", "تعريف پرسنل", xActWage, true, "");
            xActionMgr.CreateAction("WAGE", "EDIT_WAGE_VALUES", "ورود و محاسبه اطلاعات حقوقي", xActWage, true, "");
            xActionMgr.CreateAction("WAGE", "EDIT_WAGE_MONTHLY_VALUES", "ويرايش مشخصات ماهانه پرسنل", xActWage, true, "");
            xActionMgr.CreateAction("WAGE", "DEF_WAGE_REPORTS", "پيكربندي گزارشات حقوق", xActWage, true, "");
            xActionMgr.CreateAction("WAGE", "DEF_REDEMPTION_REPORTS", "پيكربندي گزارشات فرمي كاربر", xActWage, true, "");
            xActionMgr.CreateAction("WAGE", "GET_WAGE_REPORTS", "استخراج گزارشات حقوق", xActWage, true, "");
            xActionMgr.CreateAction("WAGE", "GET_WAGE_GROUP_REPORTS", "استخراج گزارشات گروهها", xActWage, true, "");
            // The combined close/open action is deleted when present; separate CLOSE_WAGECYCLE and
            // OPEN_WAGECYCLE actions are created below.
            var xCloseOpen = CAction.GetByName("CLOSEOPEN_WAGECYCLE");
            if (xCloseOpen != null)
                xCloseOpen.Delete();
            xActionMgr.CreateAction("WAGE", "CLOSE_WAGECYCLE", "بستن اطلاعات گروه جاري", xActWage, true, "");
            xActionMgr.CreateAction("WAGE", "OPEN_WAGECYCLE", "باز كردن اطلاعات گروه جاري", xActWage, true, "");
            xActionMgr.CreateAction("WAGE", "WAGE_REARRANGEDOCNO", "مرتب سازي شماره رويدادها", xActWage, true, "");
            xActionMgr.CreateAction("WAGE", "DEFINE_WAGE_REPORT_FOOTER", "تعريف زيرنويس گزارشات حقوق", xActWage, true, "");

            //امر فعال کردن قابلیت های جدید در هنگام آپدیت سیستم جاری
            if (CAction.GetByName("EDIT_WAGE_CONTINUOUS_ITEMS") == null)
            {
                // Runs only when the action does not exist yet. Every user who already has
                // EDIT_WAGE_VALUES is granted the new action, so existing editors keep access to
                // continuous items. The session commit saves those permissions together.
                CAction xAct = xActionMgr.CreateAction("WAGE", "EDIT_WAGE_CONTINUOUS_ITEMS", "ويرايش آيتمهاي مستمر", xActWage, true, "");
                DBSession xSessionA = new DBSession(false, true);
                IList lstUsers = xSessionA.GetList("from CAppUser");
                foreach (CAppUser xUser in lstUsers)
                {
                    if (xUser.IsPermitted("EDIT_WAGE_VALUES"))
                    {
                        CPermission xPerm = new CPermission();
                        xPerm.Action = xAct;
                        xUser.AddPermission(xPerm);
                    }
                }
                xSessionA.Commit();
            }
        }
    }
}
