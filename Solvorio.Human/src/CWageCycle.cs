/*
 * Represents one monthly payroll run for one employee group, stored as a financial document whose
 * status, number, date and ledger lines come from CFinDoc. ImportLastWageCycle seeds a new run
 * from the cycle returned by EmployeeGroup.GetLastWageCycleX. It needs WageDoc and EmployeeGroup
 * set first, and it copies base items before formulas because formulas are matched against them.
 * StartCalc recalculates the employee cycles on a background task; for a difference month it
 * instead replays earlier months and sums the changes into difference rows. GenerateGenLdItems
 * turns the calculated values into ledger lines through the document setting items, and
 * StartSendEmail renders pay slips to PDF and mails them. Each background process keeps its
 * progress, status text and cancellation source on the instance, and a non-null source marks it as
 * running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Resource;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using static Solvorio.Resource.CalrenorExtensionMethods;
using Attachment = System.Net.Mail.Attachment;

namespace Solvorio.Human
{
    /// <summary>
    /// Members work in one of two ways: some query the database by this instance's ID in a
    /// short-lived DBSession, others work on the in-memory collections below. The two views can
    /// differ until the instance is saved.
    /// </summary>
    public class CWageCycle: CFinDoc, ILoggable
    {
        /// <summary>
        /// Gives the year, month, date range and IsDiff flag that import, tax-formula selection and
        /// calculation depend on. DocYear, DocMonth and Title2 read it without a null check, while
        /// MonthTitle, WageDocTitle and GetSortedCalcTaxFormulas fall back when it is null.
        /// </summary>
        public CWageDoc WageDoc { get; set; }
        /// <summary>
        /// Per-employee rows of the month. Values is indexed by each base item's ValueIndex and
        /// TaxValues holds the tax results. Calculation overwrites both arrays, and import resets
        /// parts of them.
        /// </summary>
        public ISet<CEmployeeCycle> EmployeeCycles { get; set; }
        /// <summary>
        /// Filled only by the difference branch of StartCalc. There is one row per employee cycle
        /// of a recalculated earlier month, holding the summed differences of calculative values
        /// and tax values.
        /// </summary>
        public ISet<CDiffEmployeeCycle> DiffEmployeeCycles { get; set; }
        /// <summary>
        /// The base items active in this month. AddBaseItem and ImportBaseItems add item objects
        /// without setting an owner on them, and queries reach them through elements(wc.BaseItems),
        /// so one item can be linked to several cycles.
        /// </summary>
        [Exportable(false)]
        public ISet<CBaseItem> BaseItems { get; set; }
        /// <summary>
        /// Calculation formulas, each writing one base item through UnaryItem. GetSortedFormulas
        /// returns them in RunOrder for the calculation.
        /// </summary>
        public ISet<CFormula> Formulas { get; set; }
        /// <summary>
        /// Three generations of tax formulas are kept side by side. GetSortedCalcTaxFormulas picks
        /// one set by the wage document's year, and the first cycle of a group gets generations 2
        /// and 3 created together.
        /// </summary>
        public ISet<CTaxFormula> TaxFormulas { get; set; }
        public ISet<CTaxFormula2> TaxFormulas2 { get; set; }
        public ISet<CTaxFormula3> TaxFormulas3 { get; set; }
        /// <summary>
        /// Tax brackets with FromSalary and ToSalary. Every query here reads them ordered by
        /// ToSalary, and UpdateTaxTable derives each FromSalary from the bracket before it.
        /// </summary>
        public ISet<CTaxTable> TaxTable { get; set; }
        public ISet<CWageDisk> WageDisks { get; set; }
        /// <summary>
        /// Document setting items. Each names an account, an expression evaluated per employee, a
        /// debit or credit side and how the detail account is chosen.
        /// GenerateGenLdItemsForSomeEmployees walks them in RowNo order to build ledger lines.
        /// </summary>
        public ISet<CWageDocItem> DocItems { get; set; }

        /// <summary>
        /// Creates a cycle only when the database holds no CWageCycle at all. It pairs the group
        /// with the given ID and a wage document fetched with ordering by year then month. Returns
        /// null when any cycle already exists or when either lookup finds nothing; otherwise saves
        /// the new cycle and returns it.
        /// </summary>
        public static CWageCycle CreateFirstIfNotExists(int xEmployeeGroupID = 0)
        {
            if (!Exist<CWageCycle>())
            {
                var xEmployeeGroup = Get<CEmployeeGroup>(Condition.MakeNumeric("{0}", xEmployeeGroupID));
                var xWageDoc = Get<CWageDoc>("order by {0}.Year, {0}.Month");
                if (xEmployeeGroup != null && xWageDoc != null)
                {
                    // New sets DocDate to the wage document's end date. The group is assigned
                    // afterwards because New does not take one.
                    var o = CWageCycle.New(xWageDoc);
                    o.EmployeeGroup = xEmployeeGroup;
                    o.Save();
                    return o;
                }
            }

            return null;
        }
        /// <summary>
        /// Leaves every collection null. New is the factory that creates empty sets, so code that
        /// calls the Add methods needs a cycle built by New.
        /// </summary>
        public CWageCycle()
        {

        }

        /// <summary>
        /// All collections start as empty BindingSet instances. DocDate is null when no wage
        /// document is passed, and EmployeeGroup is left for the caller to set before
        /// ImportLastWageCycle, which reads it first.
        /// </summary>
        public static CWageCycle New(CWageDoc xWageDoc = null)
        {
            var o = new CWageCycle
            {
                WageDoc = xWageDoc,
                DocDate = xWageDoc?.EndDate,
                EmployeeCycles = new BindingSet<CEmployeeCycle>(),
                DiffEmployeeCycles = new BindingSet<CDiffEmployeeCycle>(),
                BaseItems = new BindingSet<CBaseItem>(),
                Formulas = new BindingSet<CFormula>(),
                TaxFormulas = new BindingSet<CTaxFormula>(),
                TaxFormulas2 = new BindingSet<CTaxFormula2>(),
                TaxFormulas3 = new BindingSet<CTaxFormula3>(),
                TaxTable = new BindingSet<CTaxTable>(),
                DocItems = new BindingSet<CWageDocItem>(),
                WageDisks = new BindingSet<CWageDisk>()
            };

            return o;
        }

        public CEmployeeGroup EmployeeGroup { get; set; }
        /// <summary>
        /// EmployeeCycles, DiffEmployeeCycles and WageDisks are not enumerated here, so they stay
        /// lazy. GetWithEmployeeCyclesValues is the loader that fills EmployeeCycles.
        /// </summary>
        public override void OnGetX(NHibernate.ISession dbs)
        {
            base.OnGetX(dbs);
            // Enumerating each collection while the session is open loads the lazy collections so
            // they can be used after it closes.
            BaseItems.GetEnumerator().Reset();
            DocItems.GetEnumerator().Reset();
            TaxTable.GetEnumerator().Reset();
            Formulas.GetEnumerator().Reset();
            TaxFormulas.GetEnumerator().Reset();
            TaxFormulas2.GetEnumerator().Reset();
            TaxFormulas3.GetEnumerator().Reset();
        }
        /// <summary>
        /// Both read WageDoc directly, so they throw when it is null.
        /// </summary>
        public int DocYear => WageDoc.Year;
        public EMonth DocMonth => WageDoc.Month;
        public bool Editable
        {
            get
            {
                // Only documents below Confirmed can be recalculated or edited.
                return DocStatus < EDocStatus.Confirmed;
            }
        }

        /// <summary>
        /// Both parts fall back to an empty string, so a cycle with no group or wage document still
        /// yields a title made of the localized connector alone.
        /// </summary>
        public string Title => EmployeeGroupTitle + " در " + WageDocTitle;
        /// <summary>
        /// The caption follows Editable. For a locked cycle, D fills {0} with the delete-document
        /// phrase only when ledger lines exist. For an open one, it fills {0} with the generate
        /// phrase only when GenerateWageGenLd is on. With an empty {0} the text starts with a
        /// space, which Trim removes.
        /// </summary>
        public string CloseOpenTitle
        {
            get
            {
                if (!Editable)
                    return D("{0} باز كردن اطلاعات گروه جاري", HasGenldItems ? D("حذف سند و ") : "").Trim();
                else
                    return D("{0} بستن اطلاعات گروه جاري", CHumanMgr.Instance().GenerateWageGenLd ? D("صدور سند و ") : "").Trim();
            }
        }
        /// <summary>
        /// Every other transition runs only the base handler.
        /// </summary>
        public override void OnChangeStatus(NHibernate.ISession s, EDocStatus fromStatus, EDocStatus toStatus, bool generateGenldItems = false)
        {
            base.OnChangeStatus(s, fromStatus, toStatus, generateGenldItems);
            // Moving between Placed and Confirmed must also succeed in the external system.
            // Otherwise the exception aborts the status change after the base handler has run.
            if (fromStatus == EDocStatus.Placed && toStatus == EDocStatus.Confirmed && !CHumanMgr.Instance().OnConfirming(this))
                throw new Exception(D("تاييد كردن در سيستم بيروني (اي ار پي نت سيس) انجام نشد!"));
            if (fromStatus == EDocStatus.Confirmed && toStatus == EDocStatus.Placed && !CHumanMgr.Instance().OnDrafting(this))
                throw new Exception(D("پيش نويس كردن در سيستم بيروني (اي ار پي نت سيس) انجام نشد!"));
        }
        /// <summary>
        /// Setting WageCycle before adding gives the child the back-reference that ties it to this
        /// cycle. Values already held by the employee cycle are kept, unlike AddNewEmployeeCycle.
        /// </summary>
        public void AddEmployeeCycle(CEmployeeCycle xEmployeeCycle)
        {
            xEmployeeCycle.WageCycle = this;
            EmployeeCycles.Add(xEmployeeCycle);
        }
        public void AddWageDocItem(CWageDocItem xWageDocItem)
        {
            xWageDocItem.WageCycle = this;
            DocItems.Add(xWageDocItem);
        }

        /// <summary>
        /// Refresh reloads the helper's base-item list so defaults match the current definitions.
        /// Every slot named by a base item's ValueIndex then gets that item's DefaultValue,
        /// overwriting whatever the object held there.
        /// </summary>
        public void AddNewEmployeeCycle(CEmployeeCycle xEmployeeCycle)
        {
            CBaseItemHelper.Refresh();
            foreach (var baseItem in CBaseItemHelper.AllBaseItems)
            {
                xEmployeeCycle.Values[baseItem.ValueIndex] = baseItem.DefaultValue;
            }
            xEmployeeCycle.WageCycle = this;
            EmployeeCycles.Add(xEmployeeCycle);
        }

        /// <summary>
        /// Duplicates are found by ID rather than by reference. An item loaded separately, with the
        /// same ID in another object, is therefore not added a second time.
        /// </summary>
        public void AddBaseItem(CBaseItem xBaseItem)
        {
            if (!BaseItems.Any(w => w.ID == xBaseItem.ID))
                BaseItems.Add(xBaseItem);
        }
        /// <summary>
        /// This and the Add methods below set the back-reference first and then add to the set,
        /// with no ID check like the one in AddBaseItem.
        /// </summary>
        public void AddFormula(CFormula xFormula)
        {
            xFormula.WageCycle = this;
            Formulas.Add(xFormula);
        }
        public void AddTaxFormula(CTaxFormula xTaxFormula)
        {
            xTaxFormula.WageCycle = this;
            TaxFormulas.Add(xTaxFormula);
        }

        public void AddTaxFormula2(CTaxFormula2 xTaxFormula2)
        {
            xTaxFormula2.WageCycle = this;
            TaxFormulas2.Add(xTaxFormula2);
        }
        public void AddTaxFormula3(CTaxFormula3 xTaxFormula3)
        {
            xTaxFormula3.WageCycle = this;
            TaxFormulas3.Add(xTaxFormula3);
        }

        public void AddTaxTable(CTaxTable xTaxTable)
        {
            xTaxTable.WageCycle = this;
            TaxTable.Add(xTaxTable);
        }
        /// <summary>
        /// Fetch-joining UnaryItem loads each formula's target item in the same query. Ordering by
        /// RunOrder gives the sequence that StartCalc passes to Calculate.
        /// </summary>
        public IList<CFormula> GetSortedFormulas()
        {
            return GetList<CFormula>(new QueryParam
            {
                Join = "left join fetch {0}.UnaryItem",
                Condition = "{0}.WageCycle=" + ID + " order by {0}.RunOrder"
            }, true);
        }

        /// <summary>
        /// The return type is the untyped IList because the three formula sets have different
        /// element types.
        /// </summary>
        public IList GetSortedCalcTaxFormulas()
        {
            if (WageDoc == null)
                return new ArrayList();
            // The tax formula set is chosen by the wage document's year: CTaxFormula before 1395,
            // CTaxFormula2 up to 1402, and CTaxFormula3 from 1403 on.
            if (WageDoc.Year < 1395)
                return GetSortedTaxFormulas();
            else
            if (WageDoc.Year < 1403)
                return GetSortedTaxFormulas2();
            else
                return GetSortedTaxFormulas3() as System.Collections.IList;
        }

        /// <summary>
        /// Runs its query in a session opened and closed inside the call and returns the formulas
        /// in PNo order, with no row excluded.
        /// </summary>
        public IList GetSortedTaxFormulas()
        {
            var dbs = new DBSession(false, true);
            var list = dbs.GetList("select f from CTaxFormula f where f.WageCycle.ID = " + ID + " order by f.PNo");
            dbs.Close();
            return list;
        }
        public IList GetSortedTaxFormulas2()
        {
            var dbs = new DBSession(false, true);
            // Rows with PNo 13 and 15 are excluded from calculation. CTaxFormula3 likewise
            // excludes 9 and 11.
            var list = dbs.GetList("select f from CTaxFormula2 f where f.WageCycle.ID = " + ID + " and f.PNo not in (13,15) order by f.PNo");
            dbs.Close();
            return list;
        }

        /// <summary>
        /// Unlike the other two getters, it returns a typed list and accepts an extra condition
        /// xCnd, merged with the cycle and PNo filters. In the interpolated string {{0}} yields a
        /// literal {0}, the alias placeholder that GetList fills.
        /// </summary>
        public IList<CTaxFormula3> GetSortedTaxFormulas3(string xCnd = null)
        {
            return GetList<CTaxFormula3>($"{Condition.Merge(Condition.MakeNumeric("{0}.WageCycle", ID), "{0}.PNo not in (9,11)", xCnd)} order by {{0}}.PNo", true);
        }

        /// <summary>
        /// Ascending ToSalary lists brackets from lowest to highest. The same query appears in each
        /// GetTaxTable overload and in UpdateTaxTable.
        /// </summary>
        public IList GetSortedTaxTable()
        {
            var dbs = new DBSession(false, true);
            var l = dbs.Session.CreateQuery("from CTaxTable t where t.WageCycle=? order by t.ToSalary")
                .SetEntity(0, this)
                .List();
            dbs.Close();
            return l;
        }
        /// <summary>
        /// Reports linked to this cycle, ordered by title. Get2ItemsReportList returns the same
        /// rows as ID and title pairs.
        /// </summary>
        public IList GetSortedReports()
        {
            var dbs = new DBSession();
            var l = dbs.Session.CreateQuery("from CReport r where r.WageCycle=? order by r.Title")
                .SetEntity(0, this)
                .List();
            dbs.Close();
            return l;
        }
        /// <summary>
        /// The select-new projection builds CEmployeeCycleNoName objects from four columns, so full
        /// employee cycles are not loaded. Rows come in employee-number order.
        /// </summary>
        public IList<CEmployeeCycleNoName> GetSortedEmployeeCycleNoNames()
        {
            var dbs = new DBSession();
            var l = dbs.Session.CreateQuery("select new CEmployeeCycleNoName(c.ID, c.Employee.EmployeeNo, c.Employee.Person.FName , c.Employee.Person.LName) from CEmployeeCycle c where c.WageCycle=? order by c.Employee.EmployeeNo")
                .SetEntity(0, this)
                .List<CEmployeeCycleNoName>();
            dbs.Close();
            return l;
        }

        /// <summary>
        /// Loads every employee cycle of this cycle. StartCalc and CheckSubSbGenerateGenLd iterate
        /// this list.
        /// </summary>
        public IList<CEmployeeCycle> GetSortedEmployeeCyclesX()
        {
            return CEmployeeCycle.GetList(Condition.MakeNumeric("{0}.WageCycle", ID), "", true);
        }

        public IList<CEmployeeNoName> GetSortedEmployeeNoNames()
        {
            return CEmployee.GetEmployeeNoNames(this);
        }

        public IList<CEmployeeNoName> GetActiveSortedEmployeeNoNames()
        {
            return CEmployee.GetActiveEmployeeNoNames(this);
        }

        /// <summary>
        /// Each Get2Items method returns rows as object arrays of an ID and one display column.
        /// This one keeps only calculative items linked to this cycle through the subquery on
        /// wc.BaseItems, ordered by VarName.
        /// </summary>
        public IList Get2ItemsCalculativeWageItemsList()
        {
            var dbs = new DBSession(true, true);
            var l = dbs.GetList("select i.ID,i.VarName from CBaseItem i where i in (select elements(wc.BaseItems) from CWageCycle wc where wc.ID = " + ID + ") and i.ItemType = " + (int)EItemType.Calculative + " order by i.VarName");
            dbs.Close();
            return l;
        }
        /// <summary>
        /// Same shape for all linked items, ordered by title.
        /// </summary>
        public IList Get2ItemsWageItemsList()
        {
            var dbs = new DBSession();
            var l = dbs.GetList("select i.ID,i.Title from CBaseItem i where i in (select elements(wc.BaseItems) from CWageCycle wc where wc.ID = " + ID + ")  order by i.Title");
            dbs.Close();
            return l;
        }
        public IList Get2ItemsReportList()
        {
            var dbs = new DBSession();
            var l = dbs.Session.CreateQuery("select r.ID,r.Title from CReport r where r.WageCycle=? order by r.Title")
                .SetEntity(0, this)
                .List();
            dbs.Close();
            return l;
        }
        /// <summary>
        /// Pairs each employee cycle ID with its employee number, in number order.
        /// </summary>
        public IList Get2ItemsEmployeeList()
        {
            var dbs = new DBSession();
            var l = dbs.Session.CreateQuery("select c.ID,c.Employee.EmployeeNo from CEmployeeCycle c where c.WageCycle=? order by c.Employee.EmployeeNo")
                .SetEntity(0, this)
                .List();
            dbs.Close();
            return l;
        }
        public string EmployeeGroupTitle
        {
            get
            {
                if (EmployeeGroup != null)
                    return EmployeeGroup.Title;
                else
                    return "";
            }
        }

        /// <summary>
        /// The getter gives 0 when there is no group. The setter replaces the group with the one
        /// loaded for the given ID.
        /// </summary>
        public int EmployeeGroupID
        {
            get { return EmployeeGroup == null ? 0 : EmployeeGroup.ID; }
            set { EmployeeGroup = (CEmployeeGroup)Get(typeof(CEmployeeGroup), value); }
        }

        /// <summary>
        /// An aggregate over no rows returns a single null, so a cycle without formulas reports 0.
        /// </summary>
        public int GetMaxFormulaRunOrder()
        {
            var dbs = new DBSession();
            var l = dbs.Session.CreateQuery("select max(f.RunOrder) from CFormula f where f.WageCycle=?")
                .SetEntity(0, this)
                .List();
            dbs.Close();
            if (l[0] == null)
                return 0;
            else
                return (int)l[0];
        }
        public string MonthTitle => WageDoc == null ? "" : WageDoc.MonthTitle;
        public string WageDocTitle => WageDoc == null ? "" : WageDoc.Title;

        /// <summary>
        /// The items added are the previous cycle's own objects, so both cycles end up linked to
        /// the same base items.
        /// </summary>
        void ImportBaseItems(CWageCycle prev)
        {
            // Each import step is a no-op when the target collection already has rows, so
            // rerunning ImportLastWageCycle does not duplicate data.
            if (BaseItems.Count > 0)
                return;
            foreach (CBaseItem item in prev.BaseItems)
            {
                // A diff month takes only calculative base items from the previous month.
                if (!WageDoc.IsDiff || item.ItemType == EItemType.Calculative)
                {
                    AddBaseItem(item);
                }
            }
        }

        void ImportFormulas(CWageCycle prev)
        {
            if (Formulas.Count > 0)
                return;
            foreach (CFormula f in prev.Formulas)
            {
                // A formula is carried over only if its target base item was imported, so diff
                // months drop formulas of non-calculative items.
                foreach (CBaseItem b in BaseItems)
                {
                    // For example, a previous formula whose UnaryItem has ID 12 moves over only
                    // when this cycle's BaseItems holds an item with ID 12. Otherwise the inner
                    // loop ends without adding it.
                    if (b.ID == f.UnaryItem.ID)
                    {
                        // Imported rows have their ID and version reset so they are saved as new
                        // rows owned by this cycle. The previous cycle's loaded objects are
                        // reused, not copied.
                        f.ID = 0;
                        f.ObjVer = 0;
                        // UnaryItem is re-pointed to the object found in BaseItems, so the formula
                        // and the base-item list share one instance for that ID.
                        f.UnaryItem = b;
                        AddFormula(f);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The tax formula sets and the tax table are moved whole, with no filter. Only ID and
        /// ObjVer are reset before the objects join this cycle through the Add methods.
        /// </summary>
        void ImportTaxFormulas(CWageCycle prev)
        {
            if (TaxFormulas.Count > 0)
                return;
            foreach (CTaxFormula tf in prev.TaxFormulas)
            {
                tf.ID = 0;
                tf.ObjVer = 0;
                AddTaxFormula(tf);
            }
        }

        void ImportTaxFormulas2(CWageCycle prev)
        {
            if (TaxFormulas2.Count > 0)
                return;
            foreach (CTaxFormula2 tf in prev.TaxFormulas2)
            {
                tf.ID = 0;
                tf.ObjVer = 0;
                AddTaxFormula2(tf);
            }
        }

        void ImportTaxFormulas3(CWageCycle prev)
        {
            if (TaxFormulas3.Count > 0)
                return;
            foreach (CTaxFormula3 tf in prev.TaxFormulas3)
            {
                tf.ID = 0;
                tf.ObjVer = 0;
                AddTaxFormula3(tf);
            }
        }

        void ImportTaxTable(CWageCycle prev)
        {
            if (TaxTable.Count > 0)
                return;
            foreach (CTaxTable t in prev.TaxTable)
            {
                t.ID = 0;
                t.ObjVer = 0;
                AddTaxTable(t);
            }
        }
        /// <summary>
        /// Public, unlike its sibling import steps, and it keeps the same rule of skipping when the
        /// collection is already filled.
        /// </summary>
        public void ImportWageDocItems(CWageCycle prev)
        {
            if (DocItems.Count > 0)
                return;
            foreach (CWageDocItem di in prev.DocItems)
            {
                di.ID = 0;
                di.ObjVer = 0;
                AddWageDocItem(di);
            }
        }

        void ImportEmployeeCycles(CWageCycle prev)
        {
            if (EmployeeCycles.Count > 0)
                return;
            // Loads the current base-item definitions that the value loop below walks.
            CBaseItemHelper.Refresh();
            foreach (CEmployeeCycle ec in prev.EmployeeCycles)
            {
                // Only employees still eligible in this month's date range are carried over.
                if (ec.Employee.HavingEmployeeCycle(WageDoc.StartDate, WageDoc.EndDate))
                {
                    // empc and ec are the same object, so the assignments below change the
                    // previous cycle's loaded instance. Carried values stay in their slots, and
                    // only the slots set to zero change.
                    CEmployeeCycle empc = ec;
                    empc.ID = 0;
                    empc.ObjVer = 0;
                    empc.WageDues = null;
                    empc.WorkShop = ec.WorkShop;
                    empc.Place = ec.Place;
                    empc.Center = ec.Center;
                    if (CHumanMgr.Instance().DeleteCommentsInNewMonth)
                        empc.Comments = "";
                    if (CHumanMgr.Instance().UseEmployeeDoc)
                        empc.SetEmployeeDoc();
                    if (!WageDoc.IsDiff)
                    {
                        foreach (var baseItem in CBaseItemHelper.AllBaseItems)
                        {
                            // Calculative items and items flagged ResetOnNextMonth start at zero.
                            // Other inputs carry the previous month's value. In diff months the
                            // values are not touched.
                            empc.Values[baseItem.ValueIndex] = (baseItem.ItemType == EItemType.Calculative || baseItem.ResetOnNextMonth) ? 0 : ec.Values[baseItem.ValueIndex];
                        }
                    }
                    // Tax results never carry over.
                    for (int i = 0; i < empc.TaxValues.Length; i++)
                        empc.TaxValues[i] = 0;
                    AddEmployeeCycle(empc);
                }
            }
        }

        /// <summary>
        /// ImportLastWageCycle does not call this method; it seeds only the second and third
        /// generations.
        /// </summary>
        public void CreateTaxFormulas()
        {
            // Rows 17–34 become tax formulas numbered 1–18, each keeping its source number.
            for (int i = 17; i <= 34; i++)
            {
                var tf = new CTaxFormula(CTaxFormula.GetExpr(i), i - 16, i);
                tf.ID = 0;
                tf.ObjVer = 0;
                AddTaxFormula(tf);
            }
        }

        public void CreateTaxFormulas2()
        {
            var j = 10;
            // Rows 1–24 get PNo 11–34.
            for (int i = 1; i <= 24; i++)
            {
                // j is raised before each construction, so the third argument is the row number
                // plus ten, starting at 11 for row 1.
                j = j + 1;
                var tf = new CTaxFormula2(CTaxFormula2.GetExpr(i), i, j);
                tf.ID = 0;
                tf.ObjVer = 0;
                AddTaxFormula2(tf);
            }
        }

        public void CreateTaxFormulas3(int xfrom_row_no = 1)
        {
            // PNo starts at 6 + xfrom_row_no, so PNo is always the row number plus 5. For example,
            // row 30 gets PNo 35.
            var j = 5 + xfrom_row_no;
            for (int i = xfrom_row_no; i <= 33; i++)
            {
                // j is raised before each construction, so the third argument is the row number
                // plus six. The default run passes 7 to 39 for rows 1 to 33, and a start of 30
                // passes 36 to 39 for rows 30 to 33.
                j = j + 1;
                var tf = new CTaxFormula3(CTaxFormula3.GetExpr(i), i, j);
                tf.ID = 0;
                tf.ObjVer = 0;
                AddTaxFormula3(tf);
            }
        }
        /// <summary>
        /// Returns at once for years below 1404. The count comes back from raw SQL as an object,
        /// and only a boxed int equal to 29 triggers creation, so any other count or result type
        /// leaves the set as it is. New rows are only added to the in-memory set here.
        /// </summary>
        public void UpdateTaxFormulas3_1404()
        {
            if (WageDoc.Year < 1404)
                return;
            var formulaCount = DBOpr.GetSqlScaler("SELECT count(*) from TaxFormula3 where WageCycleID = " + ID);
            // A year-1404-or-later cycle that holds exactly 29 rows gets rows 30–33 appended. Any
            // other count is left alone.
            if (formulaCount != null && formulaCount is int && ((int)formulaCount) == 29)
            {
                CreateTaxFormulas3(30);
            }
        }
        /// <summary>
        /// Requires EmployeeGroup and WageDoc. Base items are imported first because ImportFormulas
        /// keeps only formulas whose target item is already in BaseItems. Every other step checks
        /// its own collection, so their relative order does not change what they copy.
        /// </summary>
        public void ImportLastWageCycle()
        {
            var last_wc = EmployeeGroup.GetLastWageCycleX();
            // The first cycle of a group has nothing to import, so default tax formulas are
            // generated instead.
            if (last_wc == null)
            {
                // For a first cycle, both later tax-formula generations are created whatever the
                // year. Base items, formulas, document items, employees and the tax table stay
                // empty.
                if (TaxFormulas2.Count == 0)
                    CreateTaxFormulas2();
                if (TaxFormulas3.Count == 0)
                    CreateTaxFormulas3();
                return;
            }

            ImportBaseItems(last_wc);
            // Diff months keep no formulas of their own. Their calculation uses each historic
            // month's formulas.
            if (!WageDoc.IsDiff)
            {
                ImportFormulas(last_wc);
                ImportTaxFormulas(last_wc);
                ImportTaxFormulas2(last_wc);
                ImportTaxFormulas3(last_wc);
            }
            ImportWageDocItems(last_wc);
            ImportEmployeeCycles(last_wc);
            ImportTaxTable(last_wc);
            WageDoc.ImportReports(last_wc.WageDoc);
        }

        /// <summary>
        /// The short title, built from the wage document's own fields. It reads WageDoc without a
        /// null check.
        /// </summary>
        public string Title2 => GetTitle(WageDoc.IsDiff, WageDoc.Year, (int)WageDoc.Month, EmployeeGroupTitle, true);

        /// <summary>
        /// Appends the group title after the wage document title built by CWageDoc.GetTitle,
        /// passing shortTtile through.
        /// </summary>
        public static string GetTitle(bool isDiff, int year, int month, string groupTitle, bool shortTtile = false)
        {
            return CWageDoc.GetTitle(isDiff, year, month, shortTtile) + " " + groupTitle;
        }
        /// <summary>
        /// Returns an empty list when nobody is logged in. Otherwise each entry's Text is the title
        /// and its Value is the cycle ID. Entries run newest month first, with the difference run
        /// before the normal run of the same month, then by group title.
        /// </summary>
        public static IList<TextValue> GetMothGroupList()
        {
            if (AccessMgr.Instance().CurrentUser == null)
                return new List<TextValue>();
            // When any employee exists, an existence test on CEmployeeCycle linked through
            // WageCycle is added. Users who are not WAGE admins see only groups whose UserGroup is
            // among their roles. A part that does not apply is passed to Merge as an empty string.
            string cnd = Condition.Merge(
                Exist<CEmployee>() ? Condition.Exists<CEmployeeCycle>("{0}.WageCycle", "1=1") : "",
                AccessMgr.Instance().CurrentUser.IsAdminOf("WAGE") ? "" : "eg.UserGroup In (Select elements(u.Roles) From CAppUser u Where u.ID =" + AccessMgr.Instance().CurrentUser.ID + ")");
            var l = GetList<object[], CWageCycle>(new QueryParam
            {
                Select = "{0}.ID as ID, w.Year as Year, w.Month as Month, w.IsDiff as IsDiff, eg.Title as GroupTitle",
                Join = "join {0}.WageDoc w join {0}.EmployeeGroup eg",
                Condition = cnd + " order by w.Year desc, w.Month desc, w.IsDiff desc, eg.Title"
            }, true);
            // Row columns are read by position: 0 ID, 1 year, 2 month, 3 IsDiff, 4 group title,
            // matching the aliases in Select.
            var result = l.Select(x => new TextValue { Text = CWageCycle.GetTitle((bool)x[3], (int)x[1], (int)x[2], (string)x[4]), Value = x[0] }).ToList();
            // When an admin sees no cycles, a first cycle is created. It is not in the returned
            // list, so it shows up only on the next call.
            if ((!result.Any()) && AccessMgr.Instance().CurrentUser.IsAdmin)
            {
                CWageCycle.CreateFirstIfNotExists();
            }
            return result;
        }

        public static CWageCycle GetWithEmployeeCyclesValues(int xID)
        {
            var dbs = new DBSession();
            var wageCycle = (CWageCycle)dbs.Get(typeof(CWageCycle), xID);
            // Reading Count loads the employee cycles before the session is closed.
            var n = wageCycle.EmployeeCycles.Count;
            dbs.Close();
            return wageCycle;
        }

        /// <summary>
        /// Bounds are multiplied by xMonth, so a monthly table becomes one for that many months.
        /// For example, a 100–250 row with xMonth=12 becomes 1200–3000. The entities belong to a
        /// session that is closed without commit.
        /// </summary>
        public IList GetTaxTable(int xMonth)
        {
            var dbs = new DBSession();
            var l = dbs.Session.CreateQuery("from CTaxTable t where t.WageCycle=? order by t.ToSalary")
                .SetEntity(0, this)
                .List();
            foreach (CTaxTable t in l)
            {
                t.FromSalary = t.FromSalary * xMonth;
                t.ToSalary = t.ToSalary * xMonth;
            }
            dbs.Close();
            return l;
        }

        /// <summary>
        /// The session comes from CalrenorOther.RunWithDBISession, and the bounds are returned as
        /// stored, not scaled.
        /// </summary>
        public IList GetTaxTable()
        {
            return CalrenorOther.RunWithDBISession(s => GetTaxTable(s));
        }
        public IList GetTaxTable(DBSession xDbs) { return GetTaxTable(xDbs?.Session); }
        /// <summary>
        /// The caller owns the session, and the rows come back as stored.
        /// GenerateGenLdItemsForSomeEmployees uses this overload so the table is read in the
        /// posting session.
        /// </summary>
        public IList GetTaxTable(NHibernate.ISession s)
        {
            return s.CreateQuery("from CTaxTable t where t.WageCycle=? order by t.ToSalary")
                .SetEntity(0, this)
                .List();
        }

        /// <summary>
        /// Only FromSalary is written, so ToSalary alone decides both the row order and where the
        /// next row starts. The changes are committed in this call's session.
        /// </summary>
        public IList UpdateTaxTable()
        {
            var dbs = new DBSession();
            var l = dbs.Session.CreateQuery("from CTaxTable t where t.WageCycle=? order by t.ToSalary")
                .SetEntity(0, this)
                .List();
            // The lower bounds are rebuilt from the previous row's upper bound plus one, with rows
            // ordered by ToSalary. For example, rows ending at 100 and 250 get FromSalary 0 and
            // 101.
            double fromSalary = -1;
            foreach (CTaxTable t in l)
            {
                t.FromSalary = fromSalary + 1;
                fromSalary = t.ToSalary;
            }
            dbs.Commit();
            return l;
        }

        /// <summary>
        /// Each pair shows the item's full title and carries its VarName as the value. The pairs
        /// cover this cycle's items, sorted by title.
        /// </summary>
        public List<TextValue> GetColumnTypes()
        {
            return CBaseItemHelper.GetWageCycleItemsList(this, false, EBaseItemOrder.Title).Select(x => new TextValue(x.FullTitle, x.VarName)).ToList();
        }

        /// <summary>
        /// یک متغیر پایه را با نام لاتین جستجو می کند
        /// </summary>
        /// <param name="xVarName"></param>
        public CBaseItem GetBaseItemByVarName(string xVarName)
        {
            // All of the cycle's base items are loaded and matched in memory. The first item whose
            // lowercased VarName equals the normalized input wins, and empty input returns null.
            if (xVarName.Empty())
                return null;
            // Spaces are removed and the name is lowercased, so "Jm A" matches VarName "JmA".
            xVarName = xVarName.Replace(" ", "").ToLower();
            return GetList<CBaseItem, CWageCycle>(new QueryParam
            {
                Select = "bi",
                Join = "join {0}.BaseItems bi",
                Condition = "{0}=" + ID
            }, true).FirstOrDefault(x => x.VarName.ToLower().Equals(xVarName));
        }

        /// <summary>
        /// Gives 0 when the cycle has no employee cycles, because min over no rows is null.
        /// MaxEmployeeNo below follows the same rule.
        /// </summary>
        public int MinEmployeeNo
        {
            get
            {
                var dbs = new DBSession(false, true);
                var l = dbs.GetList("select min(c.Employee.EmployeeNo) from CEmployeeCycle c where c.WageCycle.ID = " + ID);
                dbs.Close();
                if (l.Count <= 0 || l[0] == null)
                    return 0;
                else
                    return (int)l[0];
            }
        }
        public int MaxEmployeeNo
        {
            get
            {
                var dbs = new DBSession(false, true);
                var l = dbs.GetList("select max(c.Employee.EmployeeNo) from CEmployeeCycle c where c.WageCycle.ID = " + ID);
                dbs.Close();
                if (l.Count <= 0 || l[0] == null)
                    return 0;
                else
                    return (int)l[0];
            }
        }
        /// <summary>
        /// Wraps the session overload in a session it opens and closes itself.
        /// </summary>
        public static CWageCycle Get(int xWageDocID, int xEmployeeGroupID)
        {
            var dbs = new DBSession(false, true);
            var wageCycle = Get(dbs, xWageDocID, xEmployeeGroupID);
            dbs.Close();
            return wageCycle;
        }

        /// <summary>
        /// Returns the first cycle matching both IDs, or null. The caller's session is left open.
        /// </summary>
        public static CWageCycle Get(DBSession xDbs, int xWageDocID, int xEmployeeGroupID)
        {
            var l = xDbs.GetList("from CWageCycle c where c.WageDoc.ID = " + xWageDocID + " and c.EmployeeGroup.ID = " + xEmployeeGroupID);
            if (l.Count > 0)
                return (CWageCycle)l[0];
            else
                return null;
        }

        public IList<CEmployeeCycle> GetFastWageItemList(int xStartNo, int xEndNo, CBaseItem xBaseItem, bool xHasDataOnly, string xExtraCondition, string xUserCondition)
        {
            var dbs = new DBSession(false, true);
            // Filters are added one at a time with Condition.Merge. The number range applies only
            // when either bound is positive. xExtraCondition is a format string whose {0} becomes
            // the alias, so "{0}.Place.ID = 3" turns into "ec.Place.ID = 3".
            string cnd = "";
            cnd = Condition.MakeNumeric("ec.WageCycle.ID", ID.ToString());
            if (xStartNo > 0 || xEndNo > 0)
                cnd = Condition.Merge(cnd, Condition.MakeNumeric("ec.Employee.EmployeeNo", xStartNo.ToString(), xEndNo.ToString()));
            if (!xExtraCondition.Empty())
                cnd = Condition.Merge(cnd, String.Format(xExtraCondition, "ec"));
            // The column name is built from the item's ValueIndex, so index 7 gives
            // IsNull(ec.Value7, 0) <> 0 and a null column counts as zero.
            if (xHasDataOnly)
                cnd = Condition.Merge(cnd, "IsNull(ec.Value" + xBaseItem.ValueIndex.ToString().Trim() + ", 0) <> 0");
            IList<CEmployeeCycle> l = dbs.GetList<CEmployeeCycle>("from CEmployeeCycle ec where " + cnd + " order by ec.Employee.EmployeeNo");
            // The manager applies the user condition to the loaded list, using the same session
            // before it closes.
            l = CHumanMgr.Instance().ApplyUserCondition(l, xUserCondition, dbs);
            dbs.Close();
            return l;
        }

        /// <summary>
        /// For each employee cycle in the number range, xExpr is evaluated with the tax table and
        /// the result is stored into xBaseItem through SetResult. All saves share one transaction.
        /// With no matching employees only an empty commit happens.
        /// </summary>
        public void ReplaceValues(int xFromNo, int xToNo, CBaseItem xBaseItem, string xExpr, string xCndTitle)
        {
            var cnd = Condition.Merge(Condition.MakeNumeric("{0}.WageCycle", ID), Condition.MakeNumeric("{0}.Employee.EmployeeNo", xFromNo, xToNo));
            var dbs = new DBSession(false, true);
            IList<CEmployeeCycle> empCycles = CPersistable.GetList<CEmployeeCycle>(dbs, cnd, false);
            try
            {
                if (empCycles.Any())
                {
                    var taxTable = GetTaxTable();
                    CBaseItemHelper.Refresh();
                    foreach (var ec in empCycles)
                    {
                        ec.SetResult(xBaseItem, ec.Calculate(xExpr, taxTable));
                        dbs.Save(ec);
                    }
                }

                dbs.Commit();
            }
            finally
            {
                // Rollback runs after Commit as well, so it must be harmless on an already
                // committed session. Without a commit it discards every saved employee.
                dbs.Rollback();
            }
            // Written only when no exception leaves the try block. xCndTitle goes into the log
            // entry.
            Log.AddLog("WAGE", "آيتم حقوقي", null, null, xCndTitle, "جايگزيني دسته جمعي آيتم حقوقي");
        }

        /// <summary>
        /// Reads saved items from the database in RowNo order. GetSortedDocItems sorts the
        /// in-memory set instead, so unsaved items appear there but not here.
        /// </summary>
        public IList<CWageDocItem> GetDBSortedDocItems()
        {
            return GetList<CWageDocItem>($"{{0}}.WageCycle = {ID} order by {{0}}.RowNo", false);
        }
        public IList<CWageDocItem> GetSortedDocItems()
        {
            // ConvertFrom wraps DocItems in a BindingSet, and ApplySort orders it by RowNo
            // ascending.
            var dbBindingList = BindingSet<CWageDocItem>.ConvertFrom(DocItems);
            dbBindingList.ApplySort("RowNo", System.ComponentModel.ListSortDirection.Ascending);
            return dbBindingList;
        }


        /// <summary>
        /// Gives 0 when the cycle has no document items.
        /// </summary>
        public int GetMaxDocItemRowNo()
        {
            var dbs = new DBSession(false, true);
            var l = dbs.GetList("select max(i.RowNo) from CWageDocItem i where i.WageCycle.ID = " + ID);
            dbs.Close();
            if (l[0] == null)
                return 0;
            else
                return (int)l[0];
        }

        /// <summary>
        /// The static values let callers use the document type, title and log system without an
        /// instance, and the overrides return the same values. LOG_SYSTEM equals the "WAGE" literal
        /// that ReplaceValues logs under.
        /// </summary>
        public static string DOC_TYPE { get { return "WageCycle"; } }
        public override string DocType { get { return DOC_TYPE; } }
        public static string DOC_TYPE_TITLE { get { return D("سند حقوق"); } }
        public override string DocTypeTitle { get { return DOC_TYPE_TITLE; } }
        public static string LOG_SYSTEM { get { return "WAGE"; } }
        public override string LogSystem { get { return LOG_SYSTEM; } }

        /// <summary>
        /// Posts every employee cycle of the group, then balances small differences. Unless
        /// IgnoreBriefWageDoc is set, it finally runs BrfGenLdItems on the generic document.
        /// </summary>
        public override void GenerateGenLdItems(NHibernate.ISession s)
        {
            // Once the document is beyond Confirmed and already has lines, it is not regenerated.
            if (GenLdItems.Count > 0 && DocStatus > EDocStatus.Confirmed)
                return;
            GenLdItems.Clear();
            //سند حقوق باید نوع حسابداری جاری را بگیرد تا به حسابهای مدیریت وصل نشود
            this.DocKind = EmployeeGroup.DocKind;
            // A group without a document kind falls back to Personel.
            if (DocKind == EDocKind.Unknown)
                DocKind = EDocKind.Personel;
            GenerateGenLdItemsForSomeEmployees(s, EmployeeCycles.ToList());

            var place = CKernelMgr.Instance().DefaultPlace;
            // Any imbalance up to the configured maximum is posted to the rounding account on the
            // lighter side. For example, debit 1,000,003 and credit 1,000,000 gives a 3 credit on
            // that account. Larger differences are left unbalanced.
            var diff = Math.Abs(GenericDoc.CreditAmount - GenericDoc.DebitAmount);
            if (diff > 0)
            {
                var maxAmount = CHumanMgr.Instance().WageDocMaxRoundAmount;
                if (diff <= maxAmount)
                {
                    // The rounding account is looked up by the ID in the settings. When none is
                    // found an exception is thrown instead of leaving the document unbalanced.
                    CAccount rndAcc = Get<CAccount>(s, CHumanMgr.Instance().WageDocRoundAccountID);
                    if (rndAcc == null)
                        throw new Exception("حساب روند در تنظيمات سند حقوق مشخص نشده است\nسند توليد شده موازنه نيست");
                    // The rounding line carries the default project only when projects are
                    // required, and the default place only when UsePlace is on.
                    CProject project = CKernelMgr.Instance().ProjectIsRequired ? CKernelMgr.Instance().DefaultProject : null;
                    AddGenLdItem(s, rndAcc, CHumanMgr.Instance().UsePlace ? place : null, null, project, null,
                        GenericDoc.CreditAmount < GenericDoc.DebitAmount ? 0 : diff,
                        GenericDoc.CreditAmount > GenericDoc.DebitAmount ? 0 : diff, "بابت روند سند حقوق شماره " + this.DocNo);
                }
            }
            if (!CHumanMgr.Instance().IgnoreBriefWageDoc)
                GenericDoc.BrfGenLdItems(s);
        }

        /// <summary>
        /// The result lists lines only for employees whose single-employee posting is unbalanced.
        /// After the loop, GenLdItems is left holding the last employee's lines, not the full
        /// document.
        /// </summary>
        public IList<CRptChkEmpGenLdItem> CheckSubSbGenerateGenLd()
        {
            IList<CEmployeeCycle> eCycles = GetSortedEmployeeCyclesX();
            var res = new List<CRptChkEmpGenLdItem>();
            foreach (var empc in eCycles)
            {
                // Each employee is posted alone into a cleared document. An unbalanced result pins
                // the imbalance on that employee's lines.
                this.GenLdItems.Clear();
                // Each employee's posting runs in its own session from RunWithDBISession. A
                // validation exception from the posting method propagates and ends the whole
                // check.
                CalrenorOther.RunWithDBISession(s =>
                {
                    GenerateGenLdItemsForSomeEmployees(s, new List<CEmployeeCycle> { empc });
                    return;
                }, false);
                if (!Balanced)
                {
                    foreach (CGenLdItem item in GenericDoc.GetSortedItems())
                    {
                        var newRow = new CRptChkEmpGenLdItem
                        {
                            Employee = empc.Employee,
                            GenLdItem = item
                        };
                        res.Add(newRow);
                    }
                }
            }
            return res;
        }



        /// <summary>
        /// The required dimensions of the given employees are validated first, and any failure
        /// throws before a line is built. The method then sets date, number and draft status,
        /// clears the lines, and evaluates each document item's expression per employee. Lines are
        /// posted per employee or summed per place, center and project.
        /// </summary>
        public void GenerateGenLdItemsForSomeEmployees(NHibernate.ISession s, IList<CEmployeeCycle> emps)
        {
            bool wCen = CKernelMgr.Instance().UseCenter;
            // wProj needs both project use in the kernel settings and WageProjectRequired in the
            // human settings.
            bool wProj = CKernelMgr.Instance().UseProject && CHumanMgr.Instance().WageProjectRequired;
            bool wPlace = CHumanMgr.Instance().UsePlace;
            CPlace place = null;

            // The in-memory sorted items are used, so setting items not yet saved take part too.
            IList<CWageDocItem> wDocItems = GetSortedDocItems();

            // The value selects where center and project come from. 1 takes them from monthly
            // employee records, 2 from the document settings items, 3 from items filtered by the
            // employee's tree path.
            var gm = CHumanMgr.Instance().WageCenterProjectGenLdMethod;

            //بررسی موارد الزامی
            var withShop = wDocItems.Any(x => x.WageDocSubSbType == EWageDocSubSbType.WorkShop);
            var withTaxBr = wDocItems.Any(x => x.WageDocSubSbType == EWageDocSubSbType.TaxBranch);
            if (withShop)
            {
                var empcs = emps.Where(x => x.HasInsure && x.WorkShop == null);
                if (empcs.Count() > 0)
                    throw new CException($"کارگاه بيمه براي {empcs.First().EmployeeNoName} نامشخص است");
                empcs = emps.Where(x => x.WorkShop != null && x.WorkShop.SubSb == null);
                if (empcs.Count() > 0)
                    throw new CException($"حساب تفصيلي براي کارگاه بيمه  {empcs.First().WorkShopName} تعيين نشده است");
            }
            if (withTaxBr)
            {
                var empcs = emps.Where(x => x.HasTax && x.Branch == null);
                if (empcs.Count() > 0)
                    throw new CException($"شعبه ماليات براي {empcs.First().EmployeeNoName} نامشخص است");
                empcs = emps.Where(x => x.Branch != null && x.Branch.SubSb == null);
                if (empcs.Count() > 0)
                    throw new CException($"حساب تفصيلي براي شعبه ماليات  {empcs.First().BranchName} تعيين نشده است");
            }
            if (wPlace)
            {
                // With UseDefaultPlaceInWageDoc, every line built from the items uses the default
                // place, and employee places are not checked.
                if (CHumanMgr.Instance().UseDefaultPlaceInWageDoc)
                {
                    place = CKernelMgr.Instance().DefaultPlace;
                    if (place == null)
                        throw new CException(D("محل پيش فرض در تنظيمات سيستم حسابداري مشخص نشده است"));
                }
                else
                {
                    // Without that setting every employee needs a place, and all employees lacking
                    // one are listed in a single message.
                    var empcsWithoutPlace = emps.Where(x => x.Place == null).ToList();
                    if (empcsWithoutPlace.Any())
                        throw new Exception(D("در مشخصات ماهانه پرسنل محل مشخص نشده است: {0}", string.Join(", ", empcsWithoutPlace.Select(x => x.EmployeeNoName))));
                    var itemsWithPalce = wDocItems.Where(x => x.Place != null).ToList();
                    if (itemsWithPalce.Any())
                    {
                        //کنترل ساختار درختی
                        if (itemsWithPalce.Any(x => x.Place.Path.Empty()) || emps.Any(x => x.Place.Path.Empty()))
                            CKernelMgr.PlaceFactory.CheckTreeStructure();

                        //کنترل تنظیمات محل
                        var rs = emps
                            .Select(x => new { Path = x.Place.Path, CodeName = x.Place.CodeName })
                            .Distinct()
                            .Where(x => !itemsWithPalce.Any(y => x.Path.StartsWith(y.Place.Path)))
                            .ToList();
                        if (rs.Any())
                            throw new Exception(D("در {0} براي محل تنظيم سند انجام نشده است: {1}", Title, string.Join(", ", rs.Select(x => x.CodeName))));
                    }
                }
            }
            if (wCen || wProj)
            {
                string ec = "", ep = "";
                // Values other than 1, 2 and 3 skip these checks.
                switch (gm)
                {
                    case 2: //مرکز هزینه و هزینه زا در تنظیم سند
                        if (wCen)
                        {
                            // For example, if rows 3 and 8 have accounts needing a center but no
                            // leaf center, the message reports 2 rows with numbers 3,8.
                            var failItems = wDocItems
                                .Where(x => (x.Account?.HasCenter ?? false) && !(x.Center?.IsLeaf ?? false))
                                .Select(x => x.RowNo)
                                .ToList();
                            // Errors for center and project are collected and thrown together, so
                            // the user sees both lists at once.
                            if (failItems.Any())
                                ec = D("نامشخص بودن مركز هزينه براي در تنظيم سند براي {0} سطر با شماره: {1}", failItems.Count(), string.Join(",", failItems));
                        }
                        if (wProj)
                        {
                            var failItems = wDocItems
                                .Where(x => (x.Account?.HasProject ?? false) && !(x.Project?.IsLeaf ?? false))
                                .Select(x => x.RowNo)
                                .ToList();
                            if (failItems.Any())
                                ep = D("نامشخص بودن پروژه براي در تنظيم سند براي {0} سطر با شماره: {1}", failItems.Count(), string.Join(",", failItems));
                        }
                        break;

                    case 1: //مرکز هزینه و هزینه زا در مشخصات ماهانه
                    case 3: //مرکز هزینه و هزینه زا در تنظیم سند و در صورت نبودن در مشخصات ماهانه
                        if (wCen)
                        {
                            var itemsWithCenter = wDocItems.Where(x => x.Center != null).ToList();
                            // Method 1 demands employee centers as soon as any item's account
                            // takes a center. Method 3 demands them only when some item names a
                            // center.
                            if ((gm == 1 && wDocItems.Any(x => x.Account.HasCenter)) || (gm == 3 && itemsWithCenter.Any()))
                            {
                                var empcsWithoutCenter = emps
                                    .Where(x => x.Center == null)
                                    .Select(x => x.EmployeeNo).ToList();
                                if (empcsWithoutCenter.Any())
                                    ec = D("نامشخص مشخص بودن مركزهزينه در مشخصات ماهانه {0} پرسنل با شماره: {1}", empcsWithoutCenter.Count, string.Join(",", empcsWithoutCenter));
                                if (gm == 3)
                                {
                                    //کنترل ساختار درختی
                                    if (itemsWithCenter.Any(x => x.Center != null && x.Center.Path.Empty()) || emps.Any(x => x.Center != null && x.Center.Path.Empty()))
                                        CKernelMgr.CenterFactory.CheckTreeStructure();

                                    //کنترل تنظیمات مرکزهزینه
                                    var rs = emps
                                        .Where(x => x.Center != null)
                                        .Select(x => new { Path = x.Center.Path, CodeName = x.Center.CodeName })
                                        .Distinct()
                                        .Where(x => !itemsWithCenter.Any(y => x.Path.StartsWith(y.Center.Path)))
                                        .ToList();
                                    if (rs.Any())
                                        throw new Exception(D("در {0} براي مركزهزينه تنظيم سند انجام نشده است: {1}", Title, string.Join(", ", rs.Select(x => x.CodeName))));
                                }
                            }
                        }
                        if (wProj)
                        {
                            var itemsWithProject = wDocItems.Where(x => x.Project != null).ToList();
                            // Projects follow the same rules as centers: method 1 keys on account
                            // flags, and method 3 keys on items that name a project.
                            if ((gm == 1 && wDocItems.Any(x => x.Account.HasProject)) || (gm == 3 && itemsWithProject.Any()))
                            {
                                var empcsWithoutProject = emps.Where(x => x.Project == null).Select(x => x.EmployeeNo).ToList();
                                if (empcsWithoutProject.Any())
                                    ep = D("نامشخص مشخص بودن پروژه در مشخصات ماهانه {0} پرسنل با شماره: {1}", empcsWithoutProject.Count, string.Join(",", empcsWithoutProject));
                                if (gm == 3)
                                {
                                    //کنترل ساختار درختی
                                    if (itemsWithProject.Any(x => x.Project != null && x.Project.Path.Empty()) || emps.Any(x => x.Project != null && x.Project.Path.Empty()))
                                        CKernelMgr.ProjectFactory.CheckTreeStructure();

                                    //کنترل تنظیمات پروژه
                                    var rs = emps
                                        .Where(x => x.Project != null)
                                        .Select(x => new { Path = x.Project.Path, CodeName = x.Project.CodeName })
                                        .Distinct()
                                        .Where(x => !itemsWithProject.Any(y => x.Path.StartsWith(y.Project.Path)))
                                        .ToList();
                                    if (rs.Any())
                                        throw new Exception(D("در {0} براي پروژه تنظيم سند انجام نشده است: {1}", Title, string.Join(", ", rs.Select(x => x.CodeName))));
                                }
                            }
                        }
                        break;
                }
                // Non-empty messages are joined by a newline, so missing centers and missing
                // projects appear in one exception.
                var er = CalrenorString.ConcatNonEmpty(CalrenorOther.newline, ec, ep);
                if (!er.Empty()) throw new Exception(er);
            }

            // An unset date becomes today's date in the Shamsi calendar.
            if (DocDate.Empty()) DocDate = CalrenorDateTime.ShamsiToday();
            // The number is assigned on first generation as one more than the largest number known
            // to the wage document. An existing positive number is kept.
            if (DocNo <= 0) DocNo = WageDoc.GetMaxNo(s) + 1;
            // وضعیت سند را پیش نویس میکنیم
            DocStatus = EDocStatus.Placed;
            GenLdItems?.Clear();
            // The tax table, base-item definitions and decimal digits are loaded once and reused
            // for every item and employee.
            IList taxTable = GetTaxTable(s);
            CBaseItemHelper.Refresh(s);
            int decDigits = CKernelMgr.Instance().DecimalDigits;
            foreach (CWageDocItem wi in wDocItems)
            {
                // An item without a description uses a default text. The group title, and then the
                // month title and year, are appended to it.
                string dsc = (wi.Dsc.Empty() ? "بابت حقوق" : wi.Dsc) + " " + EmployeeGroupTitle;
                string dsc2 = " " + MonthTitle + " " + DocYear;
                // A fresh table for each item keeps the sums of different accounts apart.
                var ht = new Hashtable();
                foreach (CEmployeeCycle ec in emps)
                {
                    // In method 3 an item bound to a center applies only to employees whose center
                    // lies under that center's tree path. The project and place checks below work
                    // the same way.
                    if (wCen && gm == 3 && wi.Center != null && !CheckEmployeeCenter(ec, wi))
                        continue;
                    if (wProj && gm == 3 && wi.Project != null && !CheckEmployeeProject(ec, wi))
                        continue;
                    // Place filtering applies only when place mode is on and no default place was
                    // chosen.
                    if (wPlace && place == null && wi.Place != null && !CheckEmployeePlace(ec, wi))
                        continue;

                    string dsc3 = "";
                    CSubSb sb = null;
                    // A fixed SubSb on the item wins; otherwise WageDocSubSbType decides. The
                    // continue statements inside the switch move on to the next employee, not just
                    // out of the switch.
                    if (wi.Account.HasSubSb)
                        if (wi.SubSb != null)
                            sb = wi.SubSb;
                        else
                        {
                            switch (wi.WageDocSubSbType)
                            {
                                case EWageDocSubSbType.Employee:
                                    sb = ec.Employee.SubSb;
                                    break;
                                case EWageDocSubSbType.WorkShop:
                                    // An employee without a work shop or tax branch is skipped for
                                    // this item instead of being posted without a detail account.
                                    if (ec.WorkShop == null) continue;
                                    sb = ec.WorkShop.SubSb;
                                    dsc3 = " کارگاه " + ec.WorkShopName;
                                    break;
                                case EWageDocSubSbType.TaxBranch:
                                    if (ec.Branch == null) continue;
                                    sb = ec.Branch.SubSb;
                                    dsc3 = " شعبه " + ec.BranchName;
                                    break;
                                default:
                                    sb = ec.Employee.SubSb;
                                    break;
                            }
                        }

                    // When the account needs a detail account and none was resolved, the employee
                    // is skipped. No unbalanced-looking line with an empty detail account is
                    // created.
                    if (wi.Account.HasSubSb && sb == null)
                        continue;
                    // Calculate evaluates the item's expression against this employee's values and
                    // the tax table.
                    double amount = ec.Calculate(wi.Expr, taxTable);
                    // Rounding happens before the zero check, so amounts that round to zero
                    // produce no line. The aggregated sums are rounded again after adding.
                    amount = Math.Round(amount, decDigits);
                    if (amount == 0)
                        continue;
                    CPlace pl = place ?? ec.Place; 
                    // Method 2 takes center and project from the item, and any other method takes
                    // the employee's. With the dimension switched off they are null.
                    CCenter cen = wCen ? gm == 2 ? wi.Center : ec.Center : null;
                    CProject proj = wProj ? gm == 2 ? wi.Project : ec.Project : null;
                    // Lines whose detail account varies by employee, work shop or branch are
                    // posted per employee. Lines with a fixed detail account or none are
                    // aggregated in the hashtable.
                    if (wi.Account.HasSubSb && wi.SubSb == null)
                        AddGenLdItem(s, wi.Account, wPlace ? pl : null, cen, proj, sb, wi.AccountNature == EAccountNature.Debit ? amount : 0, wi.AccountNature == EAccountNature.Credit ? amount : 0, dsc + dsc3 + dsc2);
                    else
                    {
                        // The key is three 12-digit zero-padded IDs, place, center and project,
                        // for example place 7, center 0, project 15 →
                        // "000000000007000000000000000000000015". Amounts sharing the same
                        // combination collapse into one ledger line. A missing part is stored as
                        // 0.
                        string htKey = CalrenorString.StrZero(pl?.ID ?? 0, 12) + CalrenorString.StrZero(cen?.ID ?? 0, 12) + CalrenorString.StrZero(proj?.ID ?? 0, 12);
                        if (ht.ContainsKey(htKey))
                        {
                            var htValue = (double)ht[htKey];
                            ht[htKey] = htValue + amount;
                        }
                        else
                        {
                            ht.Add(htKey, amount);
                        }
                    }
                }
                foreach (string key in ht.Keys)
                {
                    // The key is split back at offsets 0, 12 and 24. ID 0 comes back as no entity,
                    // which posts the line without that dimension.
                    var xPlace = Get<CPlace>(s, CalrenorOther.Val(key.Substring(0, 12)));
                    var xCenter = Get<CCenter>(s, CalrenorOther.Val(key.Substring(12, 12)));
                    var xProject = Get<CProject>(s, CalrenorOther.Val(key.Substring(24)));
                    double htAmount = (double)ht[key];
                    htAmount = Math.Round(htAmount, decDigits);
                    // Summed lines use the item's own SubSb.
                    AddGenLdItem(s, wi.Account, xPlace, xCenter, xProject, wi.SubSb, wi.AccountNature == EAccountNature.Debit ? htAmount : 0, wi.AccountNature == EAccountNature.Credit ? htAmount : 0, dsc + dsc2);
                }
            }

        }

        /// <summary>
        /// For example, item path 01 with employee path 0105 gives true, and employee path 02 gives
        /// false. An item whose path is null compares against an empty prefix, so it matches any
        /// employee that has a path.
        /// </summary>
        private bool CheckEmployeePlace(CEmployeeCycle xEmployeeCycle, CWageDocItem xWageDocItem)
        {
            // A prefix match on the tree path means the employee's node equals the item's node or
            // is a descendant of it. If either path is null the result is false.
            return xEmployeeCycle?.Place?.Path?.StartsWith(xWageDocItem?.Place?.Path ?? "") ?? false;
        }

        /// <summary>
        /// The same prefix rule as CheckEmployeePlace, applied to centers. CheckEmployeeProject
        /// applies it to projects.
        /// </summary>
        private bool CheckEmployeeCenter(CEmployeeCycle xEmployeeCycle, CWageDocItem xWageDocItem)
        {
            return xEmployeeCycle?.Center?.Path?.StartsWith(xWageDocItem?.Center?.Path ?? "") ?? false;
        }

        private bool CheckEmployeeProject(CEmployeeCycle xEmployeeCycle, CWageDocItem xWageDocItem)
        {
            return xEmployeeCycle?.Project?.Path?.StartsWith(xWageDocItem?.Project?.Path ?? "") ?? false;
        }

        public override void ValidateDocDate(NHibernate.ISession s)
        {
            // Date and number are validated only after the draft stage, so drafts may keep an
            // unset or duplicate number.
            if (DocStatus > EDocStatus.Placed)
                base.ValidateDocDate(s);
        }

        /// <summary>
        /// The same draft exemption as ValidateDocDate.
        /// </summary>
        public override void ValidateDocNo(NHibernate.ISession s)
        {
            if (DocStatus > EDocStatus.Placed)
                base.ValidateDocNo(s);
        }

        /// <summary>
        /// Returns a new instance loaded by this cycle's ID, not this object. Its generic document
        /// data, base items and document items are loaded before its session closes.
        /// </summary>
        public CWageCycle GetWithBaseItems()
        {
            var dbs = new DBSession(true);
            var wc = Get<CWageCycle>(dbs, ID);
            wc.GenericDoc.OnGetX(dbs.Session);
            wc.BaseItems.GetEnumerator().Reset();
            wc.DocItems.GetEnumerator().Reset();
            dbs.Close();
            return wc;
        }

        /// <summary>
        /// Only IDs are selected through the join, so no base-item objects are loaded.
        /// </summary>
        public IList<int> GetBaseItemIDs()
        {
            return CPersistable.GetList<int, CWageCycle>(new QueryParam
            {
                Select = "bi.ID",
                Join = "join {0}.BaseItems bi",
                Condition = Condition.MakeNumeric("{0}", ID),
            }, true);
        }

        public CWageCycle GetWithTaxFormulas()
        {
            return GetX<CWageCycle>(ID);
        }

        /// <summary>
        /// With fetchExtraInfo, the employee, the person and the person's SubSb come in the same
        /// query. Otherwise the plain join still provides the emp alias, used for ordering and
        /// usable in xCnd.
        /// </summary>
        public IList<CEmployeeCycle> GetEmployeeCycles(string xCnd = "", bool fetchExtraInfo = true)
        {
            return GetList<CEmployeeCycle>(new QueryParam
            {
                Join =
                    fetchExtraInfo
                        ? @"left join fetch {0}.Employee emp
                         left join fetch emp.Person prs
                         left join fetch prs.SubSb psb"
                        : "left join {0}.Employee emp",
                Condition =
                    Condition.Merge(Condition.MakeNumeric("{0}.WageCycle", ID), xCnd) +
                    " order by emp.EmployeeNo "
            }, true);
        }
        /// <summary>
        /// Searches the in-memory collection. Returns null when the collection is null or holds no
        /// cycle for that employee.
        /// </summary>
        public CEmployeeCycle GetEmployeeCycle(int xEmployeeID)
        {
            return EmployeeCycles?.FirstOrDefault(x => x.Employee.ID == xEmployeeID);
        }

        /// <summary>
        /// True when another cycle of the same wage-document year already uses the number. This
        /// cycle is left out by its ID.
        /// </summary>
        public bool ExistsDocNo(int xDocNo)
        {
            var dbs = new DBSession();
            var q = "select wc.ID from CWageCycle wc";
            q = q + " where wc.ID != " + ID;
            q = q + " and wc.GenericDoc.DocNo = " + xDocNo;
            q = q + " and wc.WageDoc.Year = " + WageDoc.Year;
            var ret = dbs.GetList(q).Count > 0;
            dbs.Close();
            return ret;
        }

        /// <summary>
        /// Keeps the items whose Tag converts to true. Notification and saving happen only when
        /// ReFill returns true.
        /// </summary>
        public void ResetBaseItems(IList<CBaseItem> xItems)
        {
            var sels = xItems?.Where(x => Convert.ToBoolean(x.Tag)).ToList();
            if (BaseItems.ReFill(sels))
            {
                CHumanMgr.WageItemsModified();
                Save();
            }
        }

        #region محاسبه حقوق

        /// <summary>
        /// The cast truncates, so 37.9 reads as 37.
        /// </summary>
        public int CalcPercentage => (int)CalcPrcn;
        private double CalcPrcn { get; set; }
        public string CalcStatusText { get; private set; }
        /// <summary>
        /// Non-null only while a calculation runs. CalcIsRunning reads it.
        /// </summary>
        private CancellationTokenSource CalcToken { get; set; }

        public bool CalcIsRunning => CalcToken != null;

        /// <summary>
        /// The running and Editable checks throw to the caller before the task starts, and
        /// everything later is reported through CalcStatusText. The base-item list and both ranges
        /// are read only by the difference branch.
        /// </summary>
        public async Task StartCalc(IList<CBaseItem> xBaseItems = null, int xFromEmpNo = 0, int xToEmpNo = 0, int xFromYM = 0, int XToYM = 0)
        {
            if (CalcIsRunning)
                throw new Exception(D("{0} در حال انجام محاسبه است: {1}% : {2}", Title2, CalcPrcn, CalcStatusText));
            if (!Editable)
                throw new CException(CHumanMgr.ReadOnlyMessage);
            // CalcToken doubles as the running flag. The finally block sets it to null, so
            // CalcIsRunning turns false even on cancellation or error. Errors are reported only
            // through CalcStatusText and are never rethrown to the caller.
            using (CalcToken = new CancellationTokenSource())
                await Task.Run(() =>
                {
                    try
                    {
                        if (WageDoc.IsDiff)
                        {
                            // A difference run needs at least one base item whose current values
                            // are copied in.
                            if (!(xBaseItems?.Any() ?? false))
                                throw new Exception(D("ايتم هاي پايه جهت محاسبه تفاوت حقوق انتخاب نشده است!"));
                            // Declared outside the try so the finally block can roll it back. It
                            // stays null when the range check throws.
                            DBSession dbs = null;
                            try
                            {
                                // The range is given as Year*100+Month, for example 140301 to
                                // 140306. It must end no later than the adjustment month and start
                                // before it.
                                if (xFromYM == 0 || XToYM == 0 || xFromYM >= WageDoc.YearMonth || XToYM > WageDoc.YearMonth)
                                    throw new Exception(D("از ماه يا تا ماه براي محاسبه تعيين نشده است يا قبل از ماه تعديل نمي باشند!"));
                                dbs = new DBSession();
                                // All base-item definitions in display order. They drive the
                                // zeroing below and select the calculative items whose differences
                                // are summed.
                                var baseItems = CBaseItemHelper.GetList(EBaseItemOrder.DisplayOrder);
                                // The diff rows are loaded from the manager's current wage cycle,
                                // not from this instance, so this runs against whatever cycle is
                                // current.
                                var diffWageCycle = CPersistable.Get<CWageCycle>(dbs, new QueryParam { Join = "left JOIN FETCH {0}.DiffEmployeeCycles", Condition = Condition.MakeNumeric("{0}", CHumanMgr.Instance().CurrentWageCycle.ID) });
                                // Existing rows are reset rather than removed, so a row for an
                                // employee not met again keeps zeros.
                                foreach (var diffEmployeeCycle in diffWageCycle.DiffEmployeeCycles)
                                {
                                    foreach (var baseItem in baseItems)
                                    {
                                        diffEmployeeCycle.Values[baseItem.ValueIndex] = 0;
                                    }
                                    for (int i = 0; i < diffEmployeeCycle.TaxValues.Length; i++) diffEmployeeCycle.TaxValues[i] = 0;
                                }
                                CalcStatusText = D("بارگذاري دوره هاي حقوقي مورد محاسبه تفاوت حقوق");
                                // The normal cycle of the same year-month and group is the source
                                // of current values. Its employee cycles are limited to the
                                // employee-number range.
                                var simWageCycle = CPersistable.Get<CWageCycle>(dbs, new QueryParam
                                {
                                    Join = "left JOIN FETCH {0}.EmployeeCycles ec",
                                    Condition = Condition.Merge("{0}.WageDoc.IsDiff = 0",
                                                Condition.MakeNumeric("{0}.WageDoc.Year * 100 + {0}.WageDoc.Month", diffWageCycle.WageDoc.YearMonth),
                                                Condition.MakeNumeric("{0}.EmployeeGroup", diffWageCycle.EmployeeGroupID),
                                                Condition.MakeNumeric("ec.Employee.EmployeeNo", xFromEmpNo, xToEmpNo)),
                                });
                                // Normal cycles of the group within the month range, excluding
                                // that source cycle. The fetch join brings their employee cycles,
                                // limited to the same number range.
                                var prevWageCycles = CPersistable.GetList<CWageCycle>(dbs, new QueryParam
                                {
                                    Join = "JOIN FETCH {0}.EmployeeCycles ec",
                                    Condition = Condition.Merge("{0}.WageDoc.IsDiff = 0",
                                                Condition.MakeNumeric("{0}.WageDoc.Year * 100 + {0}.WageDoc.Month", xFromYM, XToYM),
                                                Condition.MakeNumeric("{0}.EmployeeGroup", diffWageCycle.EmployeeGroupID),
                                                Condition.MakeNumeric("ec.Employee.EmployeeNo", xFromEmpNo, xToEmpNo),
                                                Condition.MakeNumericNotEqual("{0}", simWageCycle.ID))
                                }, false);
                                CalcPrcn = 5.0;
                                CalcToken.Token.ThrowIfCancellationRequested();
                                if (!prevWageCycles.Any())
                                    throw new Exception(D("دوره حقوقي براي محاسبه تفاوت حقوق يافته نشد"));
                                // The 5%–95% band is split evenly across the historic cycles.
                                // Within each cycle, 5% of the share goes to loading and 95% is
                                // split across its employees.
                                double prcn = 90.0 / prevWageCycles.Count;
                                foreach (var prevWageCycle in prevWageCycles)
                                {
                                    CalcStatusText = D("بارگذاري فرمولهاي محاسباتي {0}", prevWageCycle.Title2);
                                    // Each earlier month is recalculated with its own formulas,
                                    // tax formulas, tax table and JmA item, loaded through that
                                    // cycle's methods.
                                    var formulas = prevWageCycle.GetSortedFormulas();
                                    var taxFormulas = prevWageCycle.GetSortedCalcTaxFormulas();
                                    var taxTable = prevWageCycle.GetTaxTable();
                                    var jmaItem = prevWageCycle.GetBaseItemByVarName("JmA");
                                    CalcToken.Token.ThrowIfCancellationRequested();
                                    CalcPrcn += 0.05 * prcn;
                                    double prcn2 = prcn * 0.95 / prevWageCycle.EmployeeCycles.Count;
                                    foreach (CEmployeeCycle oEC in prevWageCycle.EmployeeCycles)
                                    {
                                        // Current values come from the same employee in the source
                                        // cycle.
                                        var sEC = simWageCycle.GetEmployeeCycle(oEC.Employee.ID);
                                        // Employees absent from the current month's cycle get no
                                        // difference row.
                                        if (sEC == null) continue; //نا موجود در حقوق تفاوت
                                        // Difference rows are matched by the earlier employee
                                        // cycle's ID, so a rerun updates the same row instead of
                                        // adding one.
                                        var diffEC = diffWageCycle.DiffEmployeeCycles.FirstOrDefault(x => x.EmployeeCycle.ID == oEC.ID);
                                        CalcStatusText = D("{0} : {1}", prevWageCycle.Title2, oEC.EmployeeNoName);
                                        CalcToken.Token.ThrowIfCancellationRequested();
                                        if (diffEC == null)
                                        {
                                            // New rows are added to the difference cycle's
                                            // collection, which is saved with it.
                                            diffEC = new CDiffEmployeeCycle { WageCycle = diffWageCycle, EmployeeCycle = oEC };
                                            diffWageCycle.DiffEmployeeCycles.Add(diffEC);
                                        }
                                        // Snapshot the stored results before overwriting inputs.
                                        // The difference is recalculated result minus stored
                                        // result, for example 12,500,000 − 12,000,000 = 500,000
                                        // added to the diff row.
                                        var oValues = (double[])oEC.Values.Clone();
                                        var oTaxValues = (double[])oEC.TaxValues.Clone();
                                        foreach (var bi in xBaseItems)
                                        {
                                            // Only the selected base items take the current
                                            // month's values. Every other input keeps the historic
                                            // month's value, so the difference reflects just the
                                            // chosen changes.
                                            oEC.Values[bi.ValueIndex] = sEC.Values[bi.ValueIndex];
                                        }
                                        oEC.Calculate(formulas, taxFormulas, taxTable, jmaItem);
                                        foreach (var calcBI in baseItems.Where(x => x.ItemType == EItemType.Calculative))
                                        {
                                            // Accumulates rather than assigns, so a back-pay run
                                            // covering several months sums each month's difference
                                            // into one diff row per original employee cycle.
                                            // Values were zeroed before the loop, so a rerun
                                            // starts from zero instead of adding to the last
                                            // result.
                                            diffEC.Values[calcBI.ValueIndex] += oEC.Values[calcBI.ValueIndex] - oValues[calcBI.ValueIndex];
                                        }
                                        // Tax values follow the same subtract-and-sum rule as the
                                        // calculative items.
                                        for (int i = 0; i < oEC.TaxValues.Length; i++) diffEC.TaxValues[i] += oEC.TaxValues[i] - oTaxValues[i];
                                        CalcToken.Token.ThrowIfCancellationRequested();
                                        CalcPrcn += prcn2;
                                    }
                                    // Evicting keeps the recalculated historic cycles out of the
                                    // session, so the later commit does not persist their
                                    // overwritten Values and TaxValues. Only diffWageCycle is
                                    // saved.
                                    dbs.Session.Evict(prevWageCycle);
                                }
                                Log.SuspendLogging();
                                // The current-month cycle is evicted for the same reason. Its
                                // employee cycles were only read as the source of the new values.
                                dbs.Session.Evict(simWageCycle);
                                CalcStatusText = D("ثبت تفاوت حقوق");
                                CalcToken.Token.ThrowIfCancellationRequested();
                                // Only the difference cycle is saved, in the run's session, and
                                // then committed.
                                diffWageCycle.Save(dbs);
                                dbs.Commit();
                                Log.AddLog(CWageCycle.LOG_SYSTEM, null, null, null, CHumanMgr.Instance().CurrentWageCycleTitle + "؛ " + CHumanMgr.Instance().CurrentWageDocTitle + " محاسبه تعديل ", "محاسبه تعديل", CHumanMgr.Instance().CurrentWageCycle.ID);
                            }
                            finally
                            {
                                Log.ResumeLogging();
                                // Null-conditional because dbs is still null when the month-range
                                // check throws.
                                dbs?.Rollback();
                            }
                        }
                        else
                        {
                            // In a normal month, progress steps 0, 2, 4, 5 and 6 mark the loading
                            // stages and 20 marks the employee list. The remaining 80 points are
                            // split across employees.
                            CalcPrcn = 0;
                            CalcStatusText = D("بارگذاري فرمولهاي محاسباتي");
                            CalcToken.Token.ThrowIfCancellationRequested();
                            var formulas = GetSortedFormulas();
                            CalcPrcn = 2;
                            CalcStatusText = D("بارگذاري فرمولهاي مالياتي");
                            CalcToken.Token.ThrowIfCancellationRequested();
                            var taxFormulas = GetSortedCalcTaxFormulas();
                            CalcPrcn = 4;
                            CalcStatusText = D("بارگذاري جدول مالياتي");
                            CalcToken.Token.ThrowIfCancellationRequested();
                            var taxTable = GetTaxTable();
                            CalcPrcn = 5;
                            CalcStatusText = D("بارگذاري ايتم هاي پايه ماه");
                            CalcToken.Token.ThrowIfCancellationRequested();
                            var baseItems = CBaseItemHelper.GetWageCycleItemsList(this, false, EBaseItemOrder.DisplayOrder);
                            var jmaItem = GetBaseItemByVarName("JmA");
                            CalcPrcn = 6;
                            CalcStatusText = D("بارگذاري اطلاعات حقوقي كليه پرسنل");
                            CalcToken.Token.ThrowIfCancellationRequested();
                            var empCycles = GetSortedEmployeeCyclesX();
                            CalcPrcn = 20;
                            // With no employee cycles this divides by zero in double arithmetic
                            // and gives infinity. The loop then never runs, so nothing breaks.
                            double prcn = 80.0 / empCycles.Count;
                            // For example, 40 employees add 2 points each, so 20 plus 80 reaches
                            // 100.
                            foreach (var empc in empCycles)
                            {
                                CalcToken.Token.ThrowIfCancellationRequested();
                                CalcStatusText = empc.EmployeeNoName;
                                // Each employee is validated against this month's base items
                                // before calculating. They are saved one at a time, so a failure
                                // partway leaves earlier employees saved.
                                empc.Validate(baseItems);
                                empc.Calculate(formulas, taxFormulas, taxTable, jmaItem);
                                empc.Save();
                                CalcPrcn += prcn;
                            }
                            Log.AddLog(LOG_SYSTEM, null, null, null, CHumanMgr.Instance().CurrentWageCycleTitle + "؛ " + CHumanMgr.Instance().CurrentWageDocTitle, "محاسبه حقوق گروه پرسنلي جاري", CHumanMgr.Instance().CurrentWageDoc.ID);
                        }
                        // Reached only when the branch finished without an exception. The
                        // manager's change event then asks listeners to refresh.
                        CalcPrcn = 100;
                        CalcStatusText = D("محاسبه حقوق گروه پرسنلي جاري انجام شد");
                        CHumanMgr.Instance().InvokeCurrentWageCycleChanged(this, new CommonEventArgs(new TextValue("Refresh", true)));
                    }
                    catch (OperationCanceledException)
                    {
                        // In a normal month, employees saved before cancellation stay saved. A
                        // difference run is rolled back.
                        CalcStatusText = D("محاسبات متوقف شد");
                        return;
                    }
                    catch (Exception e)
                    {
                        CalcStatusText = D("محاسبات با خطا مواجه شد: {0}", e.Message);
                        return;
                    }
                    finally
                    {
                        // The using statement holds its own reference to the source, so clearing
                        // the property here does not prevent its disposal once the task completes.
                        CalcToken = null;
                    }
                });
        }

        /// <summary>
        /// Only requests cancellation. Work stops at the next ThrowIfCancellationRequested check,
        /// so the current employee can finish first. Does nothing when no calculation is running.
        /// </summary>
        public void StopCalc()
        {
            CalcToken?.Cancel();
        }

        #endregion

        #region ارسال ایمیل فیش حقوق

        /// <summary>
        /// Truncates like CalcPercentage.
        /// </summary>
        public int SendEmailPercentage => (int)SendEmailPrcn;
        private double SendEmailPrcn { get; set; }
        public string SendEmailStatusText { get; private set; }
        private CancellationTokenSource SendEmailToken { get; set; }
        /// <summary>
        /// Like CalcIsRunning, tied to whether the token is present.
        /// </summary>
        public bool SendEmailIsRunning => SendEmailToken != null;

        /// <summary>
        /// The checks before the task throw to the caller. Inside the task, results and failures go
        /// to SendEmailStatusText and to alerts. Slip rows come from CRptWageFish.GetData for this
        /// wage document and group, within the number range and extra condition.
        /// </summary>
        public async Task StartSendEmail(int xStartEmployeeNo, int xEndEmployeeNo, string xExtraCondition)
        {
            if (SendEmailIsRunning)
                throw new Exception(D("{0} در حال ارسال ايميل: {1}% : {2}", Title2, SendEmailPrcn, this.SendEmailStatusText));
            // Host and sender ID are checked before starting. Port 0 keeps the SmtpClient default.
            if (CHumanMgr.Instance().WageFishSmtpServerHost.Empty())
                throw new Exception(D("Smtp Server Host در تنظيمات سيستم نامشخص است"));
            if (CHumanMgr.Instance().WageFishEmailID.Empty())
                throw new Exception(D("Email ID در تنظيمات سيستم نامشخص است"));
            using (SendEmailToken = new CancellationTokenSource())
                await Task.Run(() =>
                {
                    try
                    {
                        SendEmailPrcn = 0.0;
                        SendEmailStatusText = D("بارگذاري اطلاعات فيش حقوقي پرسنل");
                        SendEmailToken.Token.ThrowIfCancellationRequested();
                        var data = CRptWageFish.GetData(xStartEmployeeNo, xEndEmployeeNo, new[] { WageDoc.ID }, xExtraCondition, EmployeeGroupID, false);
                        SendEmailToken.Token.ThrowIfCancellationRequested();
                        // Records are grouped by whether the email is valid. Keys true and false
                        // give the employee numbers to send to and to warn about.
                        var employeeObj = data.GroupBy(x => x.Email.ValidateEmail()).ToDictionary(g => g.Key, g => g.Select(y => y.EmployeeNo).Distinct().ToList());
                        // With no valid address the run ends after an alert, leaving the status
                        // text at the loading message.
                        if (!employeeObj.TryGetValue(true, out List<int> employees) || !employees.Any())
                        {
                            CMessengerMgr.Instance().ShowAlert(D("ايميل معتبري براي ارسال وجود ندارد"));
                            return;
                        }
                        SendEmailPrcn = 10.0;
                        // When some employees lack a valid address the user must confirm before
                        // continuing. Declining ends the run with nothing sent.
                        if (employeeObj.TryGetValue(false, out List<int> invalidEmpNos) && invalidEmpNos.Any() && !CMessengerMgr.Instance().ShowConfirm(D("براي {0} نفر از پرسنل آدرس ايميل تعيين نشده است. آيا عمليات ادامه يابد؟", invalidEmpNos.Count)))
                            return;
                        // The step divides by the number of fish rows, not by the number of
                        // employees, so the progress percentage can stay well below 90 before it
                        // is set to 100.
                        double prcn = 90.0 / data.Count;
                        // For example, 10 employees with 3 slip rows each give 30 rows and a
                        // 3-point step, so progress runs from 10 to 40 before jumping to 100.
                        foreach (var empNo in employees)
                        {
                            SendEmailToken.Token.ThrowIfCancellationRequested();
                            // All rows of one employee feed one report. The first row provides the
                            // number, name, period, date and address.
                            var fishItems = data.Where(x => x.EmployeeNo == empNo).ToList();
                            var fishObj = fishItems.First();
                            var fisEmpTitle = D("\"{0} - {1}\"", fishObj.EmployeeNo, fishObj.EmployeeName);
                            SendEmailStatusText = D("ارسال فيش {0}", fisEmpTitle);
                            var fishReport = CHumanMgr.Instance().RptFish(false, fishItems.Cast<CRptWageFish>().ToList());
                            SendEmailToken.Token.ThrowIfCancellationRequested();
                            // The built report is exported below to an in-memory PDF with 150 dpi
                            // image resolution.
                            StiReport report = fishReport.GenerateReport(false);
                            SendEmailToken.Token.ThrowIfCancellationRequested();
                            // The attachment name is YYYYMM-EmployeeNo.pdf, for example
                            // 140305-42.pdf.
                            string fishPDFAttachmentName = fishObj.Year.ToString().Trim() + (fishObj.Month < 10 ? "0" : "") + fishObj.Month.ToString().Trim();
                            fishPDFAttachmentName += "-" + fishObj.EmployeeNo.ToString().Trim() + ".pdf";
                            SendEmailToken.Token.ThrowIfCancellationRequested();
                            Stream stream = new MemoryStream();
                            StiPdfExportSettings pdfSettings = new StiPdfExportSettings();
                            pdfSettings.ImageResolution = 150;
                            report.ExportDocument(StiExportFormat.Pdf, stream, pdfSettings);
                            SendEmailToken.Token.ThrowIfCancellationRequested();
                            // The stream is rewound after export so the attachment reads the PDF
                            // from its start.
                            stream.Seek(0, System.IO.SeekOrigin.Begin);
                            // Subject and body are the same text, with the slip date filled in.
                            var subject = D("فيش حقوق {0}", fishObj.Date);
                            var emailFrom = CHumanMgr.Instance().WageFishEmailID;
                            var emailPassword = CHumanMgr.Instance().WageFishEmailPassword;
                            var emailTo = fishObj.Email;
                            var emailSmtpServerHost = CHumanMgr.Instance().WageFishSmtpServerHost;
                            var emailSmtpServerPort = CHumanMgr.Instance().WageFishSmtpServerPort;
                            var emailSmtpServerUseSSL = CHumanMgr.Instance().WageFishEmailUseSSL;
                            SendEmailToken.Token.ThrowIfCancellationRequested();
                            try
                            {
                                MailMessage mail = new MailMessage(emailFrom, emailTo, subject, subject);
                                // UTF-8 body encoding keeps non-ASCII text intact.
                                mail.BodyEncoding = UTF8Encoding.UTF8;
                                Attachment attach = new Attachment(stream, fishPDFAttachmentName, "application/pdf");
                                mail.Attachments.Add(attach);
                                SendEmailToken.Token.ThrowIfCancellationRequested();
                                // Server settings are read again for each message. Credentials use
                                // the sender ID with the configured password, and SSL follows the
                                // setting.
                                SmtpClient sc = new SmtpClient(emailSmtpServerHost);
                                if (emailSmtpServerPort > 0)
                                    sc.Port = emailSmtpServerPort;
                                sc.EnableSsl = emailSmtpServerUseSSL;
                                sc.UseDefaultCredentials = false;
                                sc.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                                sc.Credentials = new System.Net.NetworkCredential(emailFrom, emailPassword);
                                SendEmailToken.Token.ThrowIfCancellationRequested();
                                sc.Send(mail);
                                // Disposing the message also disposes its attachments.
                                mail.Dispose();
                                stream.Dispose();
                                SendEmailPrcn += prcn;
                                SendEmailToken.Token.ThrowIfCancellationRequested();
                                // Batches of more than 10 recipients pause one second between
                                // messages, except after the last.
                                if (employees.Count > 10 && empNo != employees.Last())
                                {
                                    SendEmailStatusText += D(" ... تاخير در ارسال ...");
                                    Thread.Sleep(1000);
                                }

                            }
                            catch (Exception ex)
                            {
                                CMessengerMgr.Instance().ShowAlert(D("ارسال ايميل فيش {0} با خطا مواجه شد: {1}", fisEmpTitle, ex.Message));
                                // The first failed send stops the whole run. Messages already sent
                                // are not retried.
                                return;
                            }
                        }
                        // Reached only after every employee with a valid address has been sent a
                        // message.
                        SendEmailPrcn = 100;
                        SendEmailStatusText = D("ارسال ايميل فيش حقوق گروه پرسنلي جاري انجام شد");
                    }
                    catch (OperationCanceledException)
                    {
                        SendEmailStatusText = D("ارسال ايميل فيش حقوق متوقف شد");
                        return;
                    }
                    catch (Exception e)
                    {
                        SendEmailStatusText = D("ارسال ايميل فيش حقوق با خطا مواجه شد: {0}", e.Message);
                        return;
                    }
                    finally
                    {
                        // Clearing the token ends SendEmailIsRunning even after cancellation or
                        // error, as in StartCalc.
                        SendEmailToken = null;
                    }
                });
        }

        public void StopSendEmail()
        {
            // Like StopCalc, only requests cancellation. A message already inside SmtpClient.Send
            // completes first.
            SendEmailToken?.Cancel();
        }

        #endregion

    }

}
