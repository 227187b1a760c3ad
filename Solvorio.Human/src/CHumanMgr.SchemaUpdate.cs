/*
 * Runs a long, ordered series of data migrations and default-filling steps over the wage,
 * employee, tax and report tables, mixing session-based entity updates (DBSession, CPersistable)
 * with direct SQL through DBOpr. Most steps are guarded by a check such as a table or column
 * existing, a table being empty or a parameter being unset, so a repeated call skips work already
 * done. Some steps run on every call with no guard. Later steps depend on earlier ones: tax
 * branches exist before tax summaries are created per branch, and WageParam lists are loaded from
 * Wage.xml before employee lookup columns are mapped onto them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.IO;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Tree;
using Solvorio.Resource;
using Solvorio.AccessControl;
using NHibernate;
using NHibernate.Criterion;
using Solvorio.Messenger;

namespace Solvorio.Human
{
	public partial class CHumanMgr : IMgr
	{
        /// <summary>
        /// Returns nothing. Each step writes on its own, so if a later step throws, the steps
        /// before it stay applied. Only the wage-cycle renumbering catches its own exception; a
        /// failure anywhere else propagates to the caller.
        /// </summary>
        public void UpdateSchema()
        {
            // These two calls run before any data step touches the database.
            DefineActions();
            CreateInsureJobs();
            DBSession dbs;
            try
            {
                dbs = new DBSession(false, true);
                // Renumbers DocNo from 1 within each year, in ID order. Example: cycles with IDs
                // 7, 12 and 30 in one year get DocNo 1, 2 and 3, and the counter restarts for the
                // next year. The entities are changed without an explicit Save; dbs.Commit writes
                // them.
                foreach (int Year in dbs.GetList("select distinct d.Year from CWageDoc d order by d.Year"))
                {
                    IList li = dbs.GetList(
                        "from CWageCycle wc where wc.WageDoc.Year = " + Year.ToString() + " order by wc.ID");
                    int docNo = 0;
                    foreach (CWageCycle wc in li)
                    {
                        wc.DocNo = ++docNo;
                    }
                }
                dbs.Commit();
            }
            catch (Exception ex)
            {
                // A failure here is only shown as an alert. The method then carries on with the
                // remaining steps.
                CMessengerMgr.Instance().ShowAlert(
                    "set docno for CWageCycle error: " + ex.Message, AlertCloseOptions.Close);
            }
            // Only groups whose UserGroup is null are saved again. Groups that already have one
            // are left untouched.
            foreach (CEmployeeGroup eg in GetEmpGroups())
            {
                if (eg.UserGroup == null)
                {
                    eg.Save();
                }
            }

            string database = HBFactory.Instance().Database;
            // The link rows are copied only while the old WageItem table exists and
            // WageCycleBaseItems is still empty, so once they have been copied a later call does
            // nothing.
            if (DBOpr.TableExist(database, "WageItem")
                && DBOpr.GetRecordCount(database, "WageCycleBaseItems") == 0)
            {
                DBOpr.DoNonQuerySQL(
                    "insert into WageCycleBaseItems(WageCycleID, BaseItemID)"
                    + " select i.WageCycleID, i.BaseItemID from WageItem i");
            }

            // Renumbering runs only when at least one DisplayOrder value is shared by two or more
            // base items. It then renumbers every item 1..n, ordered by DisplayOrder and then ID.
            // Example: orders 1, 2, 2, 5 on IDs 10, 11, 12, 13 become 1, 2, 3, 4.
            if (DBOpr.ExecuteQuery(
                "select displayorder from baseitem group by displayorder having count(displayorder)>1")
                .Count > 0)
            {
                IList baseItems = DBOpr.ExecuteQuery("Select ID From BaseItem Order By DisplayOrder, ID");
                for (int i = 1; i <= baseItems.Count; i++)
                {
                    // Each row returned by ExecuteQuery is an Array whose element 0 holds the ID.
                    DBOpr.DoNonQuerySQL("Update BaseItem Set DisplayOrder=" + i.ToString()
                        + " Where ID=" + Convert.ToString(((Array)baseItems[i - 1]).GetValue(0)));
                }
            }

            DBOpr.DoNonQuerySQL("Update WageReport Set FontSize=10 Where FontSize is Null");

            IList<CTaxBranch> taxBranches = CTaxBranch.GetList();
            // With no tax branch yet and an Employee.BranchID column present, one branch with code
            // 1 and "?" placeholders is created, and every employee is pointed at it. Otherwise
            // the branch fields that are missing are filled in.
            if (taxBranches.Count == 0 && DBOpr.FieldExist(HBFactory.Instance().Database, "Employee", "BranchID"))
            {
                CTaxBranch taxBranch = new CTaxBranch() { Code = 1, Name = "دفتر مركزي",
                    Tel = "?", PostalCode = "?", Address = "?" };
                taxBranch.Save();
                DBOpr.DoNonQuerySQL("Update Employee Set BranchID = " + taxBranch.ID.ToString());
            }
            else
            {
                foreach (CTaxBranch taxBranch in taxBranches)
                {
                    // Replace strips the "?" placeholders, so a value such as "??" is tested as an
                    // empty string and refilled from the matching WageParam, falling back to "?"
                    // when that is empty. Each branch is saved whether or not anything changed.
                    if (CalrenorOther.Empty(taxBranch.Tel?.Replace("?", "")))
                    {
                        taxBranch.Tel = CalrenorOther.IfEmpty(WageParam.GetParam("Tel"), "?");
                    }
                    if (CalrenorOther.Empty(taxBranch.PostalCode?.Replace("?", "")))
                    {
                        taxBranch.PostalCode = CalrenorOther.IfEmpty(WageParam.GetParam("PostalCode"), "?");
                    }
                    if (CalrenorOther.Empty(taxBranch.Address?.Replace("?", "")))
                    {
                        taxBranch.Address = CalrenorOther.IfEmpty(WageParam.GetParam("Address"), "?");
                    }
                    taxBranch.Save();
                }
            }
            // Fills a default Length of 13 on account types that have none.
            DBOpr.DoNonQuerySQL("Update AccountType Set [Length]=13 Where [Length] is Null");

            // Copies an employee's WorkShopID onto those of the employee's cycles that have no
            // workshop yet, but only while Employee still has that column.
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "Employee", "WorkShopID"))
            {
                DBOpr.DoNonQuerySQL(
                    "update ec set ec.WorkShopID = emp.WorkShopID"
                    + " from Employee emp, EmployeeCycle ec"
                    + " Where emp.ID = ec.EmployeeID and ec.WorkShopID is null");
            }

            dbs = new DBSession(false, true);
            string query = "select ec.id";
            query += " from employeecycle ec, wagecycle wc";
            // The derived table tt lists every (employee, wage doc) pair that has more than one
            // EmployeeCycle. The outer query returns all the cycle IDs of those pairs.
            query += " ,(select employeeid,wagedocid,count(wagedocid) as repeatCount from employeecycle,wagecycle,wagedoc" +
                " where wagecycle.id=wagecycleid And wagedoc.id=wagedocid group by employeeid,wagedocid having count(wagedocid)>1) as tt";
            query += " where tt.employeeid=ec.employeeid and ec.wagecycleid=wc.id and tt.wagedocid=wc.wagedocid";
            // This ordering puts duplicates next to each other with the lowest ID first, which the
            // loop below depends on.
            query += " order by ec.employeeid, wc.wagedocid, ec.id";
            IList list = dbs.GetSQLList(query, new string[] { "id" }, new NHibernate.Type.IType[] { NHibernateUtil.Int32 });
            dbs.Close();
            if (list.Count > 0)
            {
                string lastDocKey = "";
                dbs = new DBSession(false, true);
                foreach (int ID in list)
                {
                    CEmployeeCycle ec = (CEmployeeCycle)CPersistable.Get(typeof(CEmployeeCycle), ID);
                    // The key combines the employee ID and the wage doc ID, so consecutive rows
                    // with the same key belong to the same employee and doc. Example: IDs 5, 9 and
                    // 14 for one pair keep 5 and remove 9 and 14.
                    string docKey = CalrenorString.StrZero(ec.Employee.ID, 10) + CalrenorString.StrZero(ec.WageCycle.WageDoc.ID, 10);
                    if (docKey == lastDocKey)
                    {
                        // WageDue rows are unlinked first so that none still points at the cycle
                        // deleted on the next line.
                        dbs.ExecuteNonQuerySQL("update WageDue set EmployeeCycleID = null where EmployeeCycleID = " + ID.ToString());
                        dbs.ExecuteNonQuerySQL("delete from EmployeeCycle where id = " + ID.ToString());
                    }
                    lastDocKey = docKey;
                }
                dbs.Commit();
            }

            // Sets the method only when the parameter is empty. If either UseCenter or UseProject
            // is on, it becomes "2" when GetCenterFromFormula is 1 and "3" otherwise. If neither
            // is on, it becomes "0". Each else binds to the nearest if, as the indentation shows.
            if (Param.GetParam("WageCenterGenLdMethod", true) == "")
            {
                if (CKernelMgr.Instance().UseCenter || CKernelMgr.Instance().UseProject)
                    if (Param.GetIntParam("GetCenterFromFormula", true) == 1)
                        Param.SetParam("WageCenterGenLdMethod", "2");
                    else
                        Param.SetParam("WageCenterGenLdMethod", "3");
                else
                    Param.SetParam("WageCenterGenLdMethod", "0");
            }

            // Seeds the user-level default from the global parameter only when the default is
            // empty. An existing user value is kept.
            if (string.IsNullOrEmpty(UserParam.GetDefaultParam("CurrentWageDocID")))
            {
                UserParam.SetDefaultParam(
                    "CurrentWageDocID", Param.GetParam("CurrentWageDocID", true));
            }

            if (string.IsNullOrEmpty(UserParam.GetDefaultParam("CurrentWageCycleID")))
            {
                UserParam.SetDefaultParam(
                    "CurrentWageCycleID", Param.GetParam("CurrentWageCycleID", true));
            }

            // Applies only when diff wage docs exist. If no current user is set, the "admin" login
            // is made current before the saves below.
            if (CWageDoc.GetDiffList(false).Count > 0)
            {
                if (AccessMgr.Instance().CurrentUser == null)
                    AccessMgr.Instance().CurrentUser = CAppUser.GetByLoginName("admin", false);
                DBSession dbs1 = new DBSession(false, true);
                // Selects cycles of diff docs that have no CWageDocItem yet.
                IList diffWageCycles = dbs1.GetList("from CWageCycle c where c.WageDoc.IsDiff = 1 and not exists" +
                    "(select i.ID from CWageDocItem i where i.WageCycle = c)");
                // The counts are read while dbs1 is still open, so DocItems and GenLdItems are
                // initialised before the session is closed and the cycles are used afterwards.
                foreach (CWageCycle wageCycle1 in diffWageCycles)
                {
                    int cntItems = wageCycle1.DocItems.Count;
                    int cntGenLds = wageCycle1.GenLdItems.Count;
                }
                dbs1.Close();
                foreach (CWageCycle wageCycle in diffWageCycles)
                {
                    dbs1 = new DBSession(false, true);
                    query = "from CWageCycle c";
                    // The partner cycle is matched on Year*100+Month. Example: Year 1402 and Month
                    // 11 give 140211, which must equal wageCycle.WageDoc.YearMonth. The partner
                    // must also be in the same employee group and in a non-diff doc.
                    query += " where c.WageDoc.Year*100+c.WageDoc.Month = " + wageCycle.WageDoc.YearMonth.ToString();
                    query += " and c.EmployeeGroup.ID = " + wageCycle.EmployeeGroupID.ToString();
                    query += " and c.WageDoc.IsDiff = 0";
                    CWageCycle assoc = (CWageCycle)dbs1.GetFirstResult(query);
                    // Items are imported only when a partner exists and has items. Otherwise the
                    // diff cycle is left empty.
                    if (assoc != null && assoc.DocItems.Count > 0)
                    {
                        wageCycle.ImportWageDocItems(assoc);
                        wageCycle.IgnoreCurrentYearValidation = true;
                        wageCycle.Save();
                    }
                    dbs1.Close();
                }
            }

            // Gives WageParam rows a version of 1 where ObjVer is missing.
            DBOpr.DoNonQuerySQL("Update WageParam Set ObjVer=1 Where ObjVer is null");


            // Runs only while TaxFormula is empty. Formulas are created for every cycle in ID
            // order in one session and committed once at the end, so an exception before Commit
            // leaves this step uncommitted.
            if (DBOpr.GetRecordCount("TaxFormula") == 0)
            {
                DBSession dbs1 = new DBSession(false, true);
                IList wcycles = dbs1.GetList("select c from CWageCycle c order by c.ID");
                foreach (CWageCycle wageCycle in wcycles)
                {
                    wageCycle.CreateTaxFormulas();
                    wageCycle.IgnoreCurrentYearValidation = true;
                    wageCycle.Save(dbs1);
                }
                dbs1.Commit();
            }

            // Same pattern for TaxFormula2, limited to cycles of docs with Year >= 1395.
            if (DBOpr.GetRecordCount("TaxFormula2") == 0)
            {
                DBSession dbs1 = new DBSession(false, true);
                IList wcycles = dbs1.GetList("select c from CWageCycle c where c.WageDoc.ID in (select d.ID from CWageDoc d where d.Year>=1395) order by c.ID");
                foreach (CWageCycle wageCycle in wcycles)
                {
                    wageCycle.CreateTaxFormulas2();
                    wageCycle.IgnoreCurrentYearValidation = true;
                    wageCycle.Save(dbs1);
                }
                dbs1.Commit();
            }

            // Same pattern for TaxFormula3, limited to Year >= 1403, passing 1 to
            // CreateTaxFormulas3.
            if (DBOpr.GetRecordCount("TaxFormula3") == 0)
            {
                DBSession dbs1 = new DBSession(false, true);
                IList wcycles = dbs1.GetList("select c from CWageCycle c where c.WageDoc.ID in (select d.ID from CWageDoc d where d.Year>=1403) order by c.ID");
                foreach (CWageCycle wageCycle in wcycles)
                {
                    wageCycle.CreateTaxFormulas3(1);
                    wageCycle.IgnoreCurrentYearValidation = true;
                    wageCycle.Save(dbs1);
                }
                dbs1.Commit();
            }

            // Unlike the three steps above, this one has no guard. Every call updates the formulas
            // of all cycles of docs with Year >= 1404.
            DBSession dbs2 = new DBSession(false, true);
            IList wcycles2 = dbs2.GetList("select c from CWageCycle c where c.WageDoc.ID in (select d.ID from CWageDoc d where d.Year>=1404) order by c.ID");
            foreach (CWageCycle wageCycle in wcycles2)
            {
                wageCycle.UpdateTaxFormulas3_1404();
                wageCycle.IgnoreCurrentYearValidation = true;
                wageCycle.Save(dbs2);
            }
            dbs2.Commit();

            // Moves reports off the per-cycle columns WageCycleID and AllMonths. The block runs
            // only while both columns exist, and it drops them at the end.
            if (DBOpr.FieldExist(HBFactory.Instance().Database,
                "WageReport", "WageCycleID")
                && DBOpr.FieldExist(HBFactory.Instance().Database,
                "WageReport", "AllMonths"))
            {
                dbs = new DBSession(false, true);
                // For reports not flagged AllMonths, takes WageDocID from the report's wage cycle.
                DBOpr.DoNonQuerySQL("Update wr Set wr.WageDocID=(Select wc.WageDocID From WageCycle wc Where ID=wr.WageCycleID) From WageReport wr Where IsNull(wr.AllMonths,0)=0");
                // Selects the IDs of reports whose Name appears exactly once among the rows not
                // flagged AllMonths.
                ArrayList unpresentedWs = DBOpr.ExecuteQuery("Select ID From WageReport Where Name In (select Name from WageReport where isnull(AllMonths,0)=0 group by Name having count(Name)=1)");
                string filter = null;
                foreach (Array row in unpresentedWs)
                {
                    if (filter != null)
                        filter += ",";
                    // Builds a comma list such as "3,8,15" for the HQL In clause. An empty result
                    // skips the query on the next line, so an empty "In ()" is never sent.
                    filter += row.GetValue(0).ToString();
                }
                IList wageRs = unpresentedWs.Count == 0 ? new ArrayList() : dbs.GetList("Select r From CWageReport r Where r.ID In (" + filter + ")");
                foreach (CWageReport wageR in wageRs)
                    wageR.Columns.Count.ToString();
                dbs.Close();

                dbs = new DBSession(false, true);
                IList allWageDocs = dbs.GetList("Select wd From CWageDoc wd");
                foreach (CWageReport wageR in wageRs)
                {
                    foreach (CWageDoc wageDoc in allWageDocs)
                    {
                        // A report receives a copy for every wage doc except its own. Example:
                        // with docs 1, 2 and 3, a report on doc 2 gets copies for docs 1 and 3,
                        // and a report with no WageDoc gets copies for all three.
                        if (wageR.WageDoc == null || wageR.WageDoc.ID != wageDoc.ID)
                        {
                            // The columns are copied into a list first because newWageR.Columns is
                            // replaced with an empty set before the cloned columns are added back.
                            IList<CWageReportColumn> columns = new List<CWageReportColumn>(wageR.Columns);
                            CWageReport newWageR = Serializer.XmlClone(wageR);
                            newWageR.WageDoc = null;
                            // Setting ID and ObjVer to 0 makes the clone and its columns saved as
                            // new rows instead of overwriting the source rows.
                            newWageR.ID = 0;
                            newWageR.ObjVer = 0;
                            newWageR.Columns = new BindingSet<CWageReportColumn>();
                            foreach (CWageReportColumn column in columns)
                            {
                                CWageReportColumn newWageRColumn = Serializer.XmlClone(column);
                                newWageRColumn.ID = 0;
                                newWageRColumn.ObjVer = 0;
                                newWageRColumn.WageReport = null;
                                newWageR.Columns.Add(newWageRColumn);
                                newWageRColumn.WageReport = newWageR;
                            }
                            wageDoc.AddWageReport(newWageR);
                            wageDoc.Save(dbs);
                        }
                    }
                }
                // A source report with no WageDoc has by now been copied to every doc, so the
                // original row is deleted.
                foreach (CWageReport wageR in wageRs)
                    if (wageR.WageDoc == null)
                        ((CWageReport)dbs.Get(typeof(CWageReport), wageR.ID)).Delete(dbs);

                // Dropping these columns makes the FieldExist guard above false on later calls, so
                // this migration runs only once.
                DBOpr.DoNonQuerySQL("alter table wagereport drop column wagecycleid");
                DBOpr.DoNonQuerySQL("alter table wagereport drop column allmonths");

                dbs.Commit();

            }
            // Renumbers orderno 1..n within each report, ordered by the existing orderno and then
            // id. Example: orders 5, 5, 9 become 1, 2, 3. This runs on every call.
            DBOpr.ExecuteQuery("update tt set orderno=cc from (select row_number() over" +
                " (partition by wagereportid order by orderno,id) as cc,orderno from wagereportcolumn) as tt");

            dbs = new DBSession(false, true);
            // Cycles whose generic doc is below Confirm but already has GenLd items are raised to
            // the confirmed state inside one session.
            string hql = "from CWageCycle wc where wc.GenericDoc.DocStatus < "
                + ((int)EDocStatus.Confirm).ToString();
            hql += " and size(wc.GenericDoc.GenLdItems) > 0";
            foreach (CWageCycle wageCycle in dbs.GetList(hql))
                wageCycle.UpToConfirm(dbs, false);
            dbs.Commit();

            // GenerateWageGenLd is derived only when its parameter is unset. It is true if any
            // CGenLdItem belongs to a generic doc whose ID is also a wage cycle ID.
            string param = Param.GetParam("GenerateWageGenLd", true);
            if (param == null || param == "")
            {
                dbs = new DBSession(false, true);
                GenerateWageGenLd = dbs.GetList("select g.ID from CGenLdItem g where g.GenericDoc.ID in (select wc.ID from CWageCycle wc)").Count > 0;
                dbs.Close();
            }

            // For docs with Year < 1395, ensures one CTaxSummary exists for each doc and branch
            // pair. The lists are loaded once and new summaries are not added back to them, but
            // each pair is visited only once, so no duplicates are made.
            IList<CWageDoc> wageDocs3 = CWageDoc.GetList("{0}.Year < 1395", false);
            taxBranches = CTaxBranch.GetList();
            IList<CTaxSummary> taxSumms = CPersistable.GetList<CTaxSummary>("", false);
            foreach (CWageDoc wageDoc in wageDocs3)
            {
                foreach (CTaxBranch taxBranch in taxBranches)
                {
                    CTaxSummary taxSumm = null;
                    foreach (CTaxSummary ts in taxSumms)
                    {
                        if (ts.WageDoc.ID == wageDoc.ID
                            && ts.TaxBranch != null && ts.TaxBranch.ID == taxBranch.ID)
                        {
                            taxSumm = ts;
                            break;
                        }
                    }
                    if (taxSumm == null)
                    {
                        taxSumm = new CTaxSummary() { WageDoc = wageDoc, TaxBranch = taxBranch };
                        taxSumm.Save();
                    }
                }
            }

            // For docs with Year >= 1395, one summary per doc is enough and its branch is ignored.
            // The summaries are reloaded so that those created above are seen.
            IList<CWageDoc> wageDocs = CWageDoc.GetList("{0}.Year >= 1395", false);
            taxSumms = CPersistable.GetList<CTaxSummary>("", false);
            foreach (CWageDoc wageDoc in wageDocs)
            {
                CTaxSummary taxSumm = null;
                foreach (CTaxSummary ts in taxSumms)
                {
                    if (ts.WageDoc.ID == wageDoc.ID)
                    {
                        taxSumm = ts;
                        break;
                    }
                }
                if (taxSumm == null)
                {
                    taxSumm = new CTaxSummary() { WageDoc = wageDoc };
                    taxSumm.Save();
                }
            }

            // When the Banks2 list is empty, WageParam is reloaded from Wage.xml in the
            // application base directory. CException is thrown if the file is missing or still
            // lacks Banks2 after loading.
            if (WageParam.GetParamList(ETaxParam.Banks2.ToString()).Count == 0)
            {
                if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Wage.xml")))
                    throw new CException("فايل Wage.xml يافت نشد");

                WageParam.SaveFromXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Wage.xml"));

                if (WageParam.GetParamList(ETaxParam.Banks2.ToString()).Count == 0)
                    throw new CException("فايل Wage.xml بروز نيست");

                if (DBOpr.FieldExist(HBFactory.Instance().Database, "Employee", "StudyDegreeID"))
                {
                    // Each statement maps an old StudyDegrees index to a new Degrees index: 1 and
                    // 2 go to 1, and 3 through 8 go to 2 through 7. Rows are matched by Key and
                    // Index, not by ID. If a subquery finds no row, nothing is updated.
                    DBOpr.DoNonQuerySQL("update Employee set DegreeID = (select ID from WageParam where [Key]='Degrees' and [Index]=1) where StudyDegreeID = (select ID from WageParam where [Key]='StudyDegrees' and [Index]=1)");
                    DBOpr.DoNonQuerySQL("update Employee set DegreeID = (select ID from WageParam where [Key]='Degrees' and [Index]=1) where StudyDegreeID = (select ID from WageParam where [Key]='StudyDegrees' and [Index]=2)");
                    DBOpr.DoNonQuerySQL("update Employee set DegreeID = (select ID from WageParam where [Key]='Degrees' and [Index]=2) where StudyDegreeID = (select ID from WageParam where [Key]='StudyDegrees' and [Index]=3)");
                    DBOpr.DoNonQuerySQL("update Employee set DegreeID = (select ID from WageParam where [Key]='Degrees' and [Index]=3) where StudyDegreeID = (select ID from WageParam where [Key]='StudyDegrees' and [Index]=4)");
                    DBOpr.DoNonQuerySQL("update Employee set DegreeID = (select ID from WageParam where [Key]='Degrees' and [Index]=4) where StudyDegreeID = (select ID from WageParam where [Key]='StudyDegrees' and [Index]=5)");
                    DBOpr.DoNonQuerySQL("update Employee set DegreeID = (select ID from WageParam where [Key]='Degrees' and [Index]=5) where StudyDegreeID = (select ID from WageParam where [Key]='StudyDegrees' and [Index]=6)");
                    DBOpr.DoNonQuerySQL("update Employee set DegreeID = (select ID from WageParam where [Key]='Degrees' and [Index]=6) where StudyDegreeID = (select ID from WageParam where [Key]='StudyDegrees' and [Index]=7)");
                    DBOpr.DoNonQuerySQL("update Employee set DegreeID = (select ID from WageParam where [Key]='Degrees' and [Index]=7) where StudyDegreeID = (select ID from WageParam where [Key]='StudyDegrees' and [Index]=8)");

                    // Maps EmploymentTypes index to EmploymentTypes2 index as 1 to 4, 2 to 3, 4 to
                    // 1, 7 to 5 and 0 to 6. The null fill runs last, so it reaches only unmapped
                    // employees.
                    DBOpr.DoNonQuerySQL("update Employee set EmploymentType2ID = (select ID from WageParam where [Key]='EmploymentTypes2' and [Index]=4) where EmploymentTypeID = (select ID from WageParam where [Key]='EmploymentTypes' and [Index]=1)");
                    DBOpr.DoNonQuerySQL("update Employee set EmploymentType2ID = (select ID from WageParam where [Key]='EmploymentTypes2' and [Index]=3) where EmploymentTypeID = (select ID from WageParam where [Key]='EmploymentTypes' and [Index]=2)");
                    DBOpr.DoNonQuerySQL("update Employee set EmploymentType2ID = (select ID from WageParam where [Key]='EmploymentTypes2' and [Index]=1) where EmploymentTypeID = (select ID from WageParam where [Key]='EmploymentTypes' and [Index]=4)");
                    DBOpr.DoNonQuerySQL("update Employee set EmploymentType2ID = (select ID from WageParam where [Key]='EmploymentTypes2' and [Index]=5) where EmploymentTypeID = (select ID from WageParam where [Key]='EmploymentTypes' and [Index]=7)");
                    DBOpr.DoNonQuerySQL("update Employee set EmploymentType2ID = (select ID from WageParam where [Key]='EmploymentTypes2' and [Index]=6) where EmploymentTypeID = (select ID from WageParam where [Key]='EmploymentTypes' and [Index]=0)");
                    DBOpr.DoNonQuerySQL("update Employee set EmploymentType2ID = (select ID from WageParam where [Key]='EmploymentTypes2' and [Index]=1) where EmploymentType2ID is null");

                    // Maps EmploymentTypes 1 to ContractTypes 4 and 8 to 3, then fills 1 where
                    // ContractTypeID is still null.
                    DBOpr.DoNonQuerySQL("update Employee set ContractTypeID = (select ID from WageParam where [Key]='ContractTypes' and [Index]=4) where EmploymentTypeID = (select ID from WageParam where [Key]='EmploymentTypes' and [Index]=1)");
                    DBOpr.DoNonQuerySQL("update Employee set ContractTypeID = (select ID from WageParam where [Key]='ContractTypes' and [Index]=3) where EmploymentTypeID = (select ID from WageParam where [Key]='EmploymentTypes' and [Index]=8)");
                    DBOpr.DoNonQuerySQL("update Employee set ContractTypeID = (select ID from WageParam where [Key]='ContractTypes' and [Index]=1) where ContractTypeID is null");

                    // Maps TaxExemptions index to EmployeeStatuses index as 2 to 4, 3 to 2, 4 to 5
                    // and 0 to 1, then fills 1 where the status is still null.
                    DBOpr.DoNonQuerySQL("update Employee set EmployeeStatusID = (select ID from WageParam where [Key]='EmployeeStatuses' and [Index]=4) where TaxExemptionID = (select ID from WageParam where [Key]='TaxExemptions' and [Index]=2)");
                    DBOpr.DoNonQuerySQL("update Employee set EmployeeStatusID = (select ID from WageParam where [Key]='EmployeeStatuses' and [Index]=2) where TaxExemptionID = (select ID from WageParam where [Key]='TaxExemptions' and [Index]=3)");
                    DBOpr.DoNonQuerySQL("update Employee set EmployeeStatusID = (select ID from WageParam where [Key]='EmployeeStatuses' and [Index]=5) where TaxExemptionID = (select ID from WageParam where [Key]='TaxExemptions' and [Index]=4)");
                    DBOpr.DoNonQuerySQL("update Employee set EmployeeStatusID = (select ID from WageParam where [Key]='EmployeeStatuses' and [Index]=1) where TaxExemptionID = (select ID from WageParam where [Key]='TaxExemptions' and [Index]=0)");
                    DBOpr.DoNonQuerySQL("update Employee set EmployeeStatusID = (select ID from WageParam where [Key]='EmployeeStatuses' and [Index]=1) where EmployeeStatusID is null");
                }

                // Unlike the null-only fills later on, these two statements set Furniture and
                // Vehicle index 1 on every employee.
                DBOpr.DoNonQuerySQL("update Employee set FurnitureID = (select ID from WageParam where [Key]='Furnitures' and [Index]=1)");
                DBOpr.DoNonQuerySQL("update Employee set VehicleID = (select ID from WageParam where [Key]='Vehicles' and [Index]=1)");

                WageParam.SetParam(EWageParam.WorkPlace, "1");
            }

            // Same Wage.xml reload and check as above, keyed on ServiceTypes2. Its mappings read
            // EmployeeStatusID and EmploymentType2ID, which the Banks2 block may have set earlier
            // in the same call.
            if (WageParam.GetParamList(ETaxParam.ServiceTypes2.ToString()).Count == 0)
            {
                if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Wage.xml")))
                    throw new CException("فايل Wage.xml يافت نشد");

                WageParam.SaveFromXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Wage.xml"));

                if (WageParam.GetParamList(ETaxParam.ServiceTypes2.ToString()).Count == 0)
                    throw new CException("فايل Wage.xml بروز نيست");

                // EmployeeStatuses 1 to 5 and 7 map to the same index in ExemptionType. Anything
                // left null then gets index 1.
                DBOpr.DoNonQuerySQL("update Employee set ExemptionTypeID = (select ID from WageParam where [Key]='ExemptionType' and [Index]=1) where EmployeeStatusID = (select ID from WageParam where [Key]='EmployeeStatuses' and [Index]=1)");
                DBOpr.DoNonQuerySQL("update Employee set ExemptionTypeID = (select ID from WageParam where [Key]='ExemptionType' and [Index]=2) where EmployeeStatusID = (select ID from WageParam where [Key]='EmployeeStatuses' and [Index]=2)");
                DBOpr.DoNonQuerySQL("update Employee set ExemptionTypeID = (select ID from WageParam where [Key]='ExemptionType' and [Index]=3) where EmployeeStatusID = (select ID from WageParam where [Key]='EmployeeStatuses' and [Index]=3)");
                DBOpr.DoNonQuerySQL("update Employee set ExemptionTypeID = (select ID from WageParam where [Key]='ExemptionType' and [Index]=4) where EmployeeStatusID = (select ID from WageParam where [Key]='EmployeeStatuses' and [Index]=4)");
                DBOpr.DoNonQuerySQL("update Employee set ExemptionTypeID = (select ID from WageParam where [Key]='ExemptionType' and [Index]=5) where EmployeeStatusID = (select ID from WageParam where [Key]='EmployeeStatuses' and [Index]=5)");
                DBOpr.DoNonQuerySQL("update Employee set ExemptionTypeID = (select ID from WageParam where [Key]='ExemptionType' and [Index]=7) where EmployeeStatusID = (select ID from WageParam where [Key]='EmployeeStatuses' and [Index]=7)");
                DBOpr.DoNonQuerySQL("update Employee set ExemptionTypeID = (select ID from WageParam where [Key]='ExemptionType' and [Index]=1) where ExemptionTypeID is null");

                // EmploymentTypes2 1 to 5 map to the same index in EmploymentTypes3, and 6 maps to
                // 12. Anything left null then gets 1.
                DBOpr.DoNonQuerySQL("update Employee set EmploymentType3ID = (select ID from WageParam where [Key]='EmploymentTypes3' and [Index]=1) where EmploymentType2ID = (select ID from WageParam where [Key]='EmploymentTypes2' and [Index]=1)");
                DBOpr.DoNonQuerySQL("update Employee set EmploymentType3ID = (select ID from WageParam where [Key]='EmploymentTypes3' and [Index]=2) where EmploymentType2ID = (select ID from WageParam where [Key]='EmploymentTypes2' and [Index]=2)");
                DBOpr.DoNonQuerySQL("update Employee set EmploymentType3ID = (select ID from WageParam where [Key]='EmploymentTypes3' and [Index]=3) where EmploymentType2ID = (select ID from WageParam where [Key]='EmploymentTypes2' and [Index]=3)");
                DBOpr.DoNonQuerySQL("update Employee set EmploymentType3ID = (select ID from WageParam where [Key]='EmploymentTypes3' and [Index]=4) where EmploymentType2ID = (select ID from WageParam where [Key]='EmploymentTypes2' and [Index]=4)");
                DBOpr.DoNonQuerySQL("update Employee set EmploymentType3ID = (select ID from WageParam where [Key]='EmploymentTypes3' and [Index]=5) where EmploymentType2ID = (select ID from WageParam where [Key]='EmploymentTypes2' and [Index]=5)");
                DBOpr.DoNonQuerySQL("update Employee set EmploymentType3ID = (select ID from WageParam where [Key]='EmploymentTypes3' and [Index]=12) where EmploymentType2ID = (select ID from WageParam where [Key]='EmploymentTypes2' and [Index]=6)");
                DBOpr.DoNonQuerySQL("update Employee set EmploymentType3ID = (select ID from WageParam where [Key]='EmploymentTypes3' and [Index]=1) where EmploymentType3ID is null");

                // Maps WorkPlaces 1 to 1, 2 to 2 and 4 to 3 in WorkPlaces2, with 1 as the null
                // default.
                DBOpr.DoNonQuerySQL("update Employee set WorkPlace2ID = (select ID from WageParam where [Key]='WorkPlaces2' and [Index]=1) where WorkPlaceID = (select ID from WageParam where [Key]='WorkPlaces' and [Index]=1)");
                DBOpr.DoNonQuerySQL("update Employee set WorkPlace2ID = (select ID from WageParam where [Key]='WorkPlaces2' and [Index]=2) where WorkPlaceID = (select ID from WageParam where [Key]='WorkPlaces' and [Index]=2)");
                DBOpr.DoNonQuerySQL("update Employee set WorkPlace2ID = (select ID from WageParam where [Key]='WorkPlaces2' and [Index]=3) where WorkPlaceID = (select ID from WageParam where [Key]='WorkPlaces' and [Index]=4)");
                DBOpr.DoNonQuerySQL("update Employee set WorkPlace2ID = (select ID from WageParam where [Key]='WorkPlaces2' and [Index]=1) where WorkPlace2ID is null");

                DBOpr.DoNonQuerySQL("update Employee set ExceptionID = (select ID from WageParam where [Key]='Exceptions' and [Index]=1) where ExceptionID is null");

                // Missing citizenship and residence countries both take the Countries entry with
                // Index 103.
                DBOpr.DoNonQuerySQL("update Employee set CitizenshipCountryID = (select ID from WageParam where [Key]='Countries' and [Index]=103) where CitizenshipCountryID is null");
                DBOpr.DoNonQuerySQL("update Employee set ResidenceCountryID = (select ID from WageParam where [Key]='Countries' and [Index]=103) where ResidenceCountryID is null");

                DBOpr.DoNonQuerySQL("update Employee set FurnitureID = (select ID from WageParam where [Key]='Furnitures' and [Index]=1) where FurnitureID is null");
                DBOpr.DoNonQuerySQL("update Employee set VehicleID = (select ID from WageParam where [Key]='Vehicles' and [Index]=1) where VehicleID is null");
            }

            // These three null fills run on every call, whether or not any WageParam list was
            // reloaded.
            DBOpr.DoNonQuerySQL("update Employee set InsuranceTypeID = (select ID from WageParam where [Key]='InsuranceTypes' and [Index]=2) where InsuranceTypeID is null");
            DBOpr.DoNonQuerySQL("update Employee set ServiceType2ID = (select ID from WageParam where [Key]='ServiceTypes2' and [Index]=13) where ServiceType2ID is null");
            DBOpr.DoNonQuerySQL("update Employee set ExceptionID = (select ID from WageParam where [Key]='Exceptions' and [Index]=1) where ExceptionID is null");

            // Requires at least 11 ExemptionType entries. Otherwise Wage.xml is reloaded and
            // CException is thrown if there are still fewer.
            if (WageParam.GetParamList(ETaxParam.ExemptionType.ToString()).Count < 11)
            {
                if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Wage.xml")))
                    throw new CException("فايل Wage.xml يافت نشد");

                WageParam.SaveFromXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Wage.xml"));

                if (WageParam.GetParamList(ETaxParam.ExemptionType.ToString()).Count < 11)
                    throw new CException("فايل Wage.xml بروز نيست");
            }

            if (CPersistable.GetList("select p.ID from CEmployeePlace p").Count == 0)
            {   //مقدار دهي مکان هاي جديد کارکنان
                if (Instance().UsePlace
                    && CPersistable.GetList("select p.ID from CPlace p").Count > 0)
                {
                    // Copies Place rows into EmployeePlace with the same IDs. This lets each
                    // employee take the PlaceID of the cycle with the lowest WageCycleID that has
                    // a place. Employees with no such cycle end up with a null EmployeePlaceID.
                    DBOpr.DoNonQuerySQL("insert into EmployeePlace(id,objver,code,name,path,isleaf,parentid) select id,objver,code,name,path,isleaf,parentid from place");
                    DBOpr.DoNonQuerySQL("update Employee set EmployeePlaceID = (select top 1 PlaceID from EmployeeCycle"
                        + " where EmployeeID = Employee.ID and placeid is not null order by WageCycleID)");
                }
                else
                {
                    // Without places to copy, one leaf place with code 1 is created and assigned
                    // to every employee.
                    CEmployeePlace empPlace = new CEmployeePlace();
                    empPlace.Name = "دفتر مركزي";
                    empPlace.Code = 1;
                    empPlace.IsLeaf = true;
                    empPlace.Save();
                    DBOpr.DoNonQuerySQL("update Employee set EmployeePlaceID = " + empPlace.ID.ToString());
                }
            }

            dbs = new DBSession(false, true);
            IList<CEmployee> emps = CPersistable.GetList<CEmployee>(dbs, "order by {0}.EmployeeNo", false);
            // CheckEmployeeCycles runs only when there are fewer than 500 employees. The session
            // is committed either way.
            if (emps.Count < 500)
            {
                CheckEmployeeCycles(emps, dbs, false);
            }
            dbs.Commit();

            // Turns ResetOnNextMonth on for every base item where it is 0, except the GrossAid and
            // GrossTransfer types. Their enum values are written into the "not in" list as
            // integers.
            query = "update BaseItem set ResetOnNextMonth = 1";
            query += " where ResetOnNextMonth = 0 and ItemType not in "
                + "( " + ((int)EBaseItemType.GrossAid).ToString()
                + "," + ((int)EBaseItemType.GrossTransfer).ToString()
                + ")";
            DBOpr.DoNonQuerySQL(query);

            // Marks generic docs with a null or 0 DocKind as Wage when their ID is also a
            // WageCycle ID, since the two tables share IDs here.
            DBOpr.DoNonQuerySQL("update GenericDoc set DocKind = " + ((int)EDocKind.Wage).ToString()
                + " Where isnull(DocKind,0)=0 and id in (select id from WageCycle)");
            // Removes every '.' from non-null ssn values, so for example "123.45" becomes "12345".
            // This runs on every call.
            DBOpr.DoNonQuerySQL("update person set ssn=REPLACE(ssn,'" + '.'.ToString() + "','') where ssn is not null");
        }
	}
}
