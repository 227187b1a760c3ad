/*
 * Defines report views, which are query definitions kept in a static registry keyed by name and
 * used as the basis for saved reports. Views are created with New, added with RegisterReportView
 * (only under the Persian culture, and the first registration of a name wins), and fetched with
 * Get. UpdateActions and GetPermittedViews connect the registry to action rows in the database.
 * SaveOrUpdate uses CopyTo to transfer a registered view onto its stored row and saves only when
 * something has changed. RegisterPredefinedReport installs or refreshes a ReportInfo from an
 * embedded text resource, and the file also declares the aggregate kinds.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using Solvorio.Common;
using Solvorio.AccessControl;
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using NHibernate.Classic;
using System.Reflection;
using System.Drawing.Printing;
using System.IO;

namespace Solvorio.Report 
{
	public class ReportView: AbstractReport
	{
		#region Constructors and factories
		/// <summary>
		/// A single process-wide registry with case-sensitive name keys, which Get,
		/// RegisterReportView and GetPermittedViews all share.
		/// </summary>
		public static Dictionary<string,ReportView> views=new Dictionary<string, ReportView>();

		public static ReportView New()
		{
			ReportView ret=new ReportView();
			ret.InitNew();
			return ret;
		}
		/// <summary>
		/// Writes the backing fields directly instead of going through the property setters;
		/// getUserCondition becomes GetRuntimeCondition.
		/// </summary>
		public static ReportView New(string name, string title, string baseSelect,string baseFrom, 
							string baseCondition=null, string baseUserCondition=null, GetValueDelegate<AbstractReport,EventArgs> getUserCondition=null,
							string baseGroupBy=null, string baseOrderBy=null, bool useSql=false)
		{
			ReportView rv=ReportView.New();
            rv.Name = name;
            rv.Title = title;
            rv.baseSelect=baseSelect;
			rv.baseFrom=baseFrom;
			rv.baseCondition=baseCondition;
			rv.baseUserCondition=baseUserCondition;
			rv.GetRuntimeCondition=getUserCondition;
			rv.baseGroupBy=baseGroupBy;
			rv.baseOrderBy=baseOrderBy;
			rv.UseSql=useSql;
			return rv;
		}
		public static void RegisterReportView(ReportView rv)
		{
			// Under any other culture nothing is registered, so Get returns null for every name.
			if (!AppConfig.Instance().CultureIsFa)
				return;
			if (!views.ContainsKey(rv.Name))
			{
				// A view is serialized once, when it enters the registry; a second registration
				// with the same name is ignored.
				rv.OnSerialize();
				views.Add(rv.Name, rv);
			}
		}
		public static void UpdateActions()
		{
			// All views are processed in one session and committed together at the end.
			DBSession dbs = new DBSession(false, true);
			foreach (ReportView rv in views.Values)
			{
				rv.UpdateAction(dbs.Session);
			}
			dbs.Commit();
		}
		public static ReportView Get(string name)
		{
			// Returns null for both a null name and an unregistered name.
			if (name == null)
				return null;
			else if (!ReportView.views.ContainsKey(name))
				return null;
			else
				return ReportView.views[name];
		}
		public static bool HasPermittedView()
		{
			return GetPermittedViews().Any();
		}
		public static IList<ReportView> GetPermittedViews()
		{
			// Administrators and administrators of "REPORT" get every registered view, in
			// dictionary order.
			if(AccessMgr.Instance().CurrentUser.IsAdmin || AccessMgr.Instance().CurrentUser.IsAdminOf("REPORT"))
                return views.Values.ToList();

            // An empty registry returns an empty list without querying the database.
            if (views.Count == 0)
                return views.Values.ToList();

			var where = AbstractReport.AccessCondition;
            // When AccessCondition is null, no Where clause is added and every action name is
            // read.
            if (where != null)
                where = " Where " + string.Format(where, "a.Name");
            var dbs = new DBSession(false,true);
            IList<string> list = dbs.GetList<string>("Select a.Name From CAction a " + where);
            dbs.Close();
            // Keeps only action names that have a registered view and sorts the result by title.
            var ret = list.Where(i => views.ContainsKey(i)).Select(i => views[i]).OrderBy(i => i.Title);
            return ret.ToList();
		}
        public static new ReportView Load(string name)
        {
            // Single quotes are doubled before the name is embedded in the query text.
            return CPersistable.Get<ReportView>("{0}.Name='" + name?.Replace("'", "''") + "'");
        }
        public static void Delete(string name, bool force=false)
		{
			DBSession dbs = new DBSession(false, true);
            string quotedName = name?.Replace("'", "''");
            // With force, the reports built on this view are deleted before the view itself; the
            // permissions and actions with the same name are deleted afterwards. Everything
            // commits in one session.
            if (force)
			    dbs.Session.Delete("Select ri From ReportInfo ri Where ri.View.ID In (Select rv From ReportView rv Where rv.Name='" + quotedName + "')");
            dbs.Session.Delete("Select rv From ReportView rv Where rv.Name='" + quotedName + "'");            
            if (force)
            {
                dbs.Session.Delete("Select p From CPermission p Where p.Action.Name.Name='" + quotedName + "'");
                dbs.Session.Delete("Select a From CAction a Where a.Name.Name='" + quotedName + "'");
            }
            dbs.Commit();
		}
		#endregion

		#region Properties
		public override string RootActionName { get { return "REPORT_DESIGN"; } }
		private string baseSelect;
		public override string BaseSelect
		{
			// Falls back to "{0}" when no select has been set.
			get {if (baseSelect != null) return baseSelect; return "{0}";}
			set { this.baseSelect=value;}	
		}
		private string baseFrom;
		public override string BaseFrom
		{
			get { return baseFrom; }
			set { this.baseFrom=value;}
		}
		private string baseCondition;
		public override string BaseCondition
		{
			get { return baseCondition; }
			set { this.baseCondition=value;}
		}
		private string baseUserCondition;
		public override string BaseUserCondition
		{
			get { return baseUserCondition; }
			set { this.baseUserCondition=value;}
		}
		private string baseGroupBy;

		public override Delegate GetRuntimeCondition { get; set; }
		public override string RuntimeCondition { get; set;}
		private string baseOrderBy;
		public override string BaseOrderBy
		{
			get { return this.baseOrderBy; }
			set { this.baseOrderBy=value;}
		}
		#endregion

		public override void CopyTo(AbstractReport dst)
		{
			dst.Name = Name;
			dst.Title= Title;
			dst.BaseSelect=BaseSelect;
			dst.BaseFrom=BaseFrom;
			dst.BaseCondition=BaseCondition;
			dst.BaseUserCondition=BaseUserCondition;
			// The delegate itself is not copied: the runtime condition is serialized to text on
			// this view, copied, and rebuilt on the destination. The casts require a ReportView
			// destination.
			SerializeRuntimeCondition();
			((ReportView) dst).RuntimeCondition=RuntimeCondition;
			((ReportView) dst).DeserializeRuntimeCondition();
			dst.BaseGroupBy=BaseGroupBy;
			dst.BaseHaving=BaseHaving;
			dst.BaseOrderBy=BaseOrderBy;
			dst.UseSql=UseSql;
			base.CopyTo (dst);
        }
        public void SaveOrUpdate()
        {
            ReportView dst = null;
            dst = ReportView.Load(Name);
            // When no stored view has this name, this instance is saved itself; otherwise its
            // values are copied onto the stored row, which keeps that row's identity.
            if (dst == null)
                dst = this;
            else
                CopyTo(dst); 
            // Skips the database entirely when the copy changed nothing.
            if (!dst.IsDirty(false, true))
                return;
            DBSession dbs = new DBSession(false, true);
            dst.Save(dbs);
            dbs.Commit();
        }
        /// <summary>
        /// Installs or refreshes a report from the embedded resource
        /// "Solvorio.Report.Resources.&lt;name&gt;.txt"; a missing resource is skipped silently.
        /// Runs only under the Persian culture.
        /// </summary>
        public static void RegisterPredefinedReport(string reportName)
		{
			if (!AppConfig.Instance().CultureIsFa)
				return;
            // The existing report is looked up first, because that result decides between insert
            // and update.
            var ri = ReportInfo.Load(reportName);
			var asm = Assembly.GetExecutingAssembly();
			var file = "Solvorio.Report.Resources." + reportName + ".txt";
            using (Stream fs = asm.GetManifestResourceStream(file))
            {		
            	if (fs != null)
            	{
            	    using (StreamReader reader = new StreamReader(fs))
            	    {
            	        String s = reader.ReadToEnd();
            	        if (ri == null)
            	        {
            	            var nri = ReportInfo.Deserialize(s);
            	            // On a title collision, the current time is appended with slashes and
            	            // spaces removed.
            	            if(CPersistable.Exist<ReportInfo>("{0}.Title='" + nri.Title?.Replace("'", "''") + "'"))
            	                nri.Title += DateTime.Now.ToString().Replace("/", "").Replace(" ", "");
            	            nri.IsSystemObj = true;
            	            nri.DeserializeBody();
            	            // A new report is inserted as a system object with its body already
            	            // parsed.
            	            nri.Save();
            	        }
            	        else
            	        {
            	            var nri = ReportInfo.Deserialize(s);
            	            // In the update branch, the title changes only on a collision;
            	            // otherwise the stored title is kept rather than taken from the
            	            // resource.
            	            if (CPersistable.Exist<ReportInfo>("{0}.Title='" + nri.Title?.Replace("'", "''") + "'"))
            	                ri.Title = nri.Title + DateTime.Now.ToString().Replace("/", "").Replace(" ", "");
                            ri.IsSystemObj = true;
            	            // An existing report keeps its ID but takes name, body and view from
            	            // the resource; ViewName is set before Body, since its Reset replaces the
            	            // body with the view's.
            	            ri.Name = nri.Name;
                            ri.ViewName = nri.ViewName;
                            ri.Body = nri.Body;
                            ri.DeserializeBody();
                            ri.Save();
                        }
                    }
            	}
            }
		}
    }

    /// <summary>
    /// The Description attributes hold the display labels for each aggregate kind.
    /// </summary>
    public enum AggregateType
    {
        [Description("ندارد")]
        None,
        [Description("جمع")]
        Sum,
        [Description("تعداد")]
        Count,
        [Description("میانگین")]
        Average
    }
}
