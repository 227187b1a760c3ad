/*
 * Persists an employee group and links it to a built-in role in the WAGE subsystem, which decides
 * who may see the group. Save creates or updates that role, validates the title, stores the group
 * and then makes sure a first wage cycle exists for it. GetPermittedList returns the groups whose
 * role the current or given user holds, or every group for a WAGE admin. GetPermittedIDs and
 * UserCondition turn that list into an ID string and an IN condition for queries.
 * GetLastWageCycleX loads the latest regular wage cycle with its collections before closing its
 * session.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using NHibernate.Criterion;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.AccessControl;
using CalrenorExtensionMethods = Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Human
{
    [GetOrNew("Title", "UserGroup", EGetOrNewConflictOptions.PickOnConflict, EGetOrNewMatchOptions.Exact)]
	public class CEmployeeGroup 
        : CPersistable
        , ILoggable
	{
        public EDocKind DocKind { get; set; }
        public string WageExportBaseItems { get; set; }
        public string WageImportBaseItems { get; set; }
        /// <summary>The columns of the web's batch entry sheet: "title=variable" pairs split by ';'.</summary>
        public string WagePrmeter { get; set; }
        public static CEmployeeGroup New()
        {
            // Starts both collections empty, so code adding employees or cycles to a new group has
            // sets to add to.
            return new CEmployeeGroup() { Employees = new BindingSet<CEmployee>(), WageCycles = new BindingSet<CWageCycle>() };
        }

        public override void OnGetX(NHibernate.ISession dbs)
        {
            base.OnGetX(dbs);
            // Asks the role's member and permission sets for an enumerator after the base load.
            // The null checks let a group without a role, or a role without these sets, pass.
            UserGroup?.Members?.GetEnumerator()?.Reset();
            UserGroup?.Permissions?.GetEnumerator()?.Reset();
        }

		#region Persistent Properties
        public string Title { get; set; }
        public ISet<CEmployee> Employees { get; set; }

        [Exportable(false)]
        public ISet<CWageCycle> WageCycles { get; set; }

        public CRole UserGroup { get; set; }
		#endregion Persistent Properties

		#region Public Properties
        #endregion Public Properties

		#region Private Methods
		#endregion Private Methods
		#region Interface Implementations
		#endregion Interface Implementations

        #region Static Methods
        public static IList<CEmployeeGroup> GetList()
        {
            return GetList<CEmployeeGroup>("order by {0}.Title", true);
        }
        public static List<TextValue> Get2ItemList()
        {
            // The first entry has empty text and a null value; when the user may see no group, it
            // is the only entry.
            List<TextValue> list = new List<TextValue>() { new TextValue("", null) };
            var lst = GetPermittedList();
            if (lst != null && lst.Any())
                list.AddRange(lst.Select(x => new TextValue(x.Title, x.ID)));
            return list;
        }
        public static IList<CEmployeeGroup> GetPermittedList(CAppUser usr = null)
        {
            usr = usr ?? AccessMgr.Instance().CurrentUser;
            // A missing, unsaved or idle user gets no groups.
            if (usr == null || usr.IsNew || usr.IsIdle)
                return null;
            if (usr.IsAdminOf("WAGE"))
                return GetList();
            QueryParam param = new QueryParam();
            param.Select = "r.ID";
            param.Join = "join {0}.Roles r";
            // Selects the IDs of this user's active roles that are built-in and in WAGE, which is
            // how Save marks group roles.
            param.Condition = Condition.Merge(Condition.GetActiveCondition(), Condition.MakeNumeric("{0}", usr.ID), "r.IsBuiltIn=1", Condition.Make("r.SubSystem", "WAGE")); 
            IList<int> lst = GetList<int, CAppUser>(param);
            if (lst != null && lst.Any())
                return GetList<CEmployeeGroup>(Condition.MakeInNumeric("{0}.UserGroup", lst) + " order by {0}.Title");
            return null;
        }
        public static string GetPermittedIDs(CAppUser usr = null)
        {
            var groups = GetPermittedList(usr)?.Select(x => x.ID);
            // groups is null when GetPermittedList returned null; the result is then "0", an ID no
            // group has, so that UserCondition matches no group rather than every group.
            return groups == null ? "0" : string.Join(",", groups);
        }
        public CWageCycle GetLastWageCycleX()
        {
            DBSession dbs = new DBSession();
            string hql = "from CWageCycle c where c.EmployeeGroup.ID = " + this.ID.ToString();
            // Skips documents flagged IsDiff and sorts by Year*100+Month descending, so the first
            // row is the latest month. For example, year Y month 12 scores Y*100+12 and comes
            // before Y*100+11.
            hql += " and c.WageDoc.IsDiff = 0";
            hql += " order by c.WageDoc.Year*100+c.WageDoc.Month desc";
            IList list = dbs.GetList(hql);
            CWageCycle wageCycle = null;
            if (list.Count > 0)
            {
                wageCycle = (CWageCycle)list[0];
                int x;
                // Each Count read makes NHibernate load that collection while the session is open.
                // Callers can then use the cycle, its reports, disks and employee cycles after
                // Close below.
                x = wageCycle.TaxTable.Count; x = wageCycle.BaseItems.Count; x = wageCycle.Formulas.Count; x = wageCycle.TaxFormulas.Count; x = wageCycle.TaxFormulas2.Count; x = wageCycle.TaxFormulas3.Count;
                x = wageCycle.DocItems.Count;
                x = wageCycle.WageDoc.WageReports.Count;
                foreach (Human.CWageReport wr in wageCycle.WageDoc.WageReports)
                    x = wr.Columns.Count;
                x = wageCycle.WageDisks.Count;
                foreach (Human.CWageDisk wd in wageCycle.WageDisks)
                    x = wd.Columns.Count;
                x = wageCycle.EmployeeCycles.Count;
                foreach (Human.CEmployeeCycle ec in wageCycle.EmployeeCycles)
                    x = ec.WageDues.Count;
            }
            dbs.Close();
            return wageCycle;
        }

        #region Validation Methods
        /// <summary>
        /// Returns the EEmployeeGroupError flags as an int, where 0 means valid; only the title is
        /// checked.
        /// </summary>
        public int Validate()
        {
            EEmployeeGroupError ret = EEmployeeGroupError.None;
            if (CalrenorOther.Empty(Title))
                ret |= EEmployeeGroupError.InvalidTitle;
            return (int)ret;
        }
        #endregion Validation Methods

        #region Persistence Methods
        public override void Save()
        {
            // A new group gets a new role. An existing group has its role's fields rewritten, so a
            // title change renames the role on the next save.
            if(UserGroup == null)
                UserGroup = new CRole();
            UserGroup.SubSystem = "WAGE";
            UserGroup.Name = CalrenorExtensionMethods.Translate("گروه کاربران {0} - حقوق دستمزد", Title);
            UserGroup.IsBuiltIn = true;
            UserGroup.Description = CalrenorExtensionMethods.Translate($"ايجاد شده بوسيله سيستم حقوق و دستمزد");
            // Validation comes after the role setup, so a failed save still leaves the role fields
            // changed in memory.
            EEmployeeGroupError ec = (EEmployeeGroupError)Validate();
            if (ec != EEmployeeGroupError.None)
                throw new Exception(GetErrorMessage(ec));
            base.Save();
            // Runs after base.Save, which gives the group the ID it passes.
            CWageCycle.CreateFirstIfNotExists(this.ID);
        }
        public static string GetErrorMessage(EEmployeeGroupError xErrorCode)
        {
            string s = "";
            if ((xErrorCode & EEmployeeGroupError.InvalidTitle) != 0)
                s += Environment.NewLine + "عنوان نامشخص است";
            return s.Trim();
        }
        #endregion Persistence Methods
        #region Helpers
        public static string UserCondition(string alias = "{0}", CAppUser usr = null)
        {
            // A user with no permitted group gets the ID list "0", which matches no group.
            return Condition.MakeIn(alias, GetPermittedIDs(usr));
        }
        #endregion Helpers
        #endregion

        #region ILoggable 
        public virtual string LogSystem => "WAGE";
        public virtual string LogDocTitle => "گروه پرسنل";
        public string LogDocDate => null;
        public virtual long LogDocNo => ID;
        public override string LogDescription => Title;
        #endregion
    }
}
