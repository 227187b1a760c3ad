/*
 * Models a saved, runnable report that is built on a registered report view. The query parts
 * (select, condition, order by, SQL mode and runtime condition) are read through from the assigned
 * view, and their setters discard input; BaseFrom and BaseUserCondition keep local values. Page
 * layout properties forward to the report body. Setting ViewName looks the view up in the registry
 * and calls Reset, which copies the name, title, hint and body from that view. Saving validates
 * required and unique fields, and the persistence hooks update the associated action and serialize
 * the report before delegating to the base class.
 */
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.AccessControl;
using System.Drawing.Printing;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System;
using NHibernate.Classic;


namespace Solvorio.Report 
{
	public class ReportInfo: AbstractReport
	{
	    #region Constructors and factories
        public ReportInfo()
		{
		}
		public static ReportInfo New(string name=null, string title=null, ReportView view=null)
		{
		    // The object initializer sets View directly, so Reset does not run and the body is not
		    // copied from the view.
		    ReportInfo ret = new ReportInfo { Name = name, Title = title, View = view };
		    ret.InitNew();
            return ret;
		}
		/// <summary>
		/// Both sides are trimmed and lowercased, so names that differ only in case or surrounding
		/// spaces still match.
		/// </summary>
		public static new ReportInfo Load(string name)
		{
		    return CPersistable.Get<ReportInfo>(Solvorio.Common.Condition.Make("Lower(LTrim(RTrim({0}.Name)))", name.Trim().ToLower()));
		}
		public static IList<TextValue> GetRunPermittedReportTextValues()
		{
			// Applies AccessCondition to the report's Name column and returns title/name pairs
			// sorted by title.
			string condition = CalrenorOther.Format(AccessCondition, "{0}.Name");
            return CPersistable.GetList<TextValue,ReportInfo>(new QueryParam{Select="{0}.Title, {0}.Name", Condition=condition + " Order By {0}.Title"});
		}
		public static IList<ReportInfo> GetDesignPermittedReports()
		{
            // Here the access filter is applied to ViewName, so design access depends on the view
            // rather than on the report.
            return CPersistable.GetList<ReportInfo>(CalrenorOther.Format(AccessCondition, "{0}.ViewName") + " Order By {0}.Title");
		}
		#endregion

		#region Properties
		public override string RootActionName { get { return "REPORT_RUN"; } }
		private ReportView view;
		/// <summary>
		/// The view is not serialized directly; ViewName carries it, and the ViewName setter
		/// reattaches the view on load.
		/// </summary>
		[JsonIgnore][XmlIgnore] public ReportView View
		{
			get { return this.view; }
			set { this.view = value; }
		}
		public string ViewName
		{
			get { return View?.Name; }
			set
			{
				// Get returns null for a null or unregistered name, in which case Reset only
				// deserializes the current body.
				View = ReportView.Get(value);
				Reset();
			}
		}
		public bool Landscape
		{
			get { return this.ReportBody.Landscape; }
			set { this.ReportBody.Landscape=value; }
		}
		/// <summary>
		/// The inverse of Landscape; it is excluded from XML because Landscape already holds the
		/// same bit.
		/// </summary>
		[XmlIgnore] public bool Portrate
		{
			get { return !Landscape; }
			set { Landscape = !value; }
		}
		public PaperKind PaperKind
		{
			get { return this.ReportBody.PaperKind; }
			set { this.ReportBody.PaperKind = value; }
		}
        /// <summary>
        /// Setting A2 to true selects that paper size, while setting it to false does nothing; A3,
        /// A4 and A5 follow the same pattern, and PaperKind carries the size in XML.
        /// </summary>
        [XmlIgnore]
		public bool A2
		{
			get { return this.ReportBody.PaperKind == PaperKind.A2; }
			set { if (value) this.ReportBody.PaperKind = PaperKind.A2; }
		}
        [XmlIgnore]
		public bool A3
		{
			get { return this.ReportBody.PaperKind == PaperKind.A3; }
			set { if (value) this.ReportBody.PaperKind = PaperKind.A3; }
		}
        [XmlIgnore]
		public bool A4
		{
			get { return this.ReportBody.PaperKind == PaperKind.A4; }
			set { if (value) this.ReportBody.PaperKind = PaperKind.A4; }
		}
        [XmlIgnore]
		public bool A5
		{
			get { return this.ReportBody.PaperKind == PaperKind.A5; }
			set { if (value) this.ReportBody.PaperKind = PaperKind.A5; }
		}
		public float FontSize
		{
			get { return ReportBody.FontSize; }
			set { ReportBody.FontSize = value; }
		}
	    [XmlIgnore]
	    public override string BaseSelect
	    {
	        get { return View?.BaseSelect; }
	        // The setter is empty, so assignments made during CopyTo or deserialization are
	        // accepted but the value is always read from View.
	        set { }
	    }
	    [XmlIgnore] private string baseFrom;
	    public override string BaseFrom
	    {
	        get { return CalrenorOther.IfEmpty(baseFrom, View?.BaseFrom); }
	        set { baseFrom = value; }
	    }
	    [XmlIgnore]
	    public override string BaseCondition
	    {
	        get { return View?.BaseCondition;}
	        set { }
	    }
	    public override string BaseUserCondition { get; set; }
	    [XmlIgnore]
	    public override bool UseSql
	    {
	        // Without a view, UseSql reports false.
	        get { return View?.UseSql ?? false; }
	        set { }
	    }
	    [XmlIgnore]
	    public override string RuntimeCondition
	    {
	        get { return View?.RuntimeCondition; }
	        set { }
	    }
	    [XmlIgnore]
	    public override Delegate GetRuntimeCondition
	    {
	        get{ return View?.GetRuntimeCondition; }
	        set { }
	    }
	    [XmlIgnore]
	    public override string BaseOrderBy
	    { 
            get { return View?.BaseOrderBy; }
	        set { }
	    }
        #endregion

        public void Reset()
		{
			if(View!=null)
			{
				// Generates a unique name from the highest report ID plus one. For example, view
				// "Sales" with a maximum ID of 41 gives "Sales_REPORT42". An empty table yields a
				// null result, which Convert.ToInt32 turns into 0, giving suffix 1.
				if (Name == null)
				{
				    DBSession dbs = new DBSession(false, true);
				    int i = Convert.ToInt32(dbs.GetFirstResult("Select Max(ri.ID) From ReportInfo ri")) + 1;
				    dbs.Close();
                    Name = View.Name + "_REPORT" + i;
				}
                if (Title == null)
                {
                    // The default title is a fixed prefix followed by the view's title.
                    Title = "گزارش " + View.Title;                        
                }
				// Hint and Body are always overwritten from the view, so any body the report
				// already had is replaced.
				Hint = View.Hint;
				Body = View.Body;
			}
			// Runs even without a view, so the parsed body always matches the current Body text.
			DeserializeBody();
		}
		/// <summary>
		/// ViewName is assigned first because its setter runs Reset on the destination. The casts
		/// require the destination to be a ReportInfo.
		/// </summary>
		public override void CopyTo(AbstractReport dst)
		{
			((ReportInfo) dst).ViewName = View.Name;
			((ReportInfo) dst).PaperKind= PaperKind;
			((ReportInfo) dst).Landscape = Landscape;
			((ReportInfo) dst).Portrate = Portrate;
			base.CopyTo(dst);
		}
		public override LifecycleVeto OnSave(NHibernate.ISession s)
		{
			// The action record is updated and the report is serialized before the base save.
			UpdateAction(s);
			OnSerialize();
			return base.OnSave(s);
		}
		public override LifecycleVeto OnUpdate(NHibernate.ISession s)
		{
			UpdateAction(s);
			OnSerialize();
			return base.OnUpdate(s);
		}
		public override LifecycleVeto OnDelete(NHibernate.ISession s)
		{
			// The base hook runs first, and its result is returned after the action is deleted.
			LifecycleVeto ret = base.OnDelete(s);
			DeleteAction(s);
			return ret;
		}
        /// <summary>
        /// Checks run in order and the first failure throws: a view must be set, the title and name
        /// must be non-empty, the name must contain no spaces, and no other report (a different ID)
        /// may have the same trimmed, case-insensitive name or title.
        /// </summary>
        public void Validate(DBSession dbs)
        {
            if(View == null)
                throw new Exception("ويو گزارش انتخاب نشده است");
            if (Title.Empty())
            {
                throw new Exception("عنوان وارد نشده است");
            }
            if (Name.Empty())
            {
                throw new Exception("نام لاتين وارد نشده است");
            }
            if(Name.Contains(" "))
                throw new Exception("نام لاتين حاوي كاراكتر فاصله است");
            if (CPersistable.Exist<ReportInfo>(dbs,Solvorio.Common.Condition.MakeNumericNotEqual("{0}", ID, true).Merge(Solvorio.Common.Condition.Make("Lower(LTrim(RTrim({0}.Name)))", Name.Trim().ToLower()), true)))
            {
                throw new Exception("نام متعلق به يك گزارش ديگر است");
            }
            if (CPersistable.Exist<ReportInfo>(dbs, Solvorio.Common.Condition.MakeNumericNotEqual("{0}", ID, true).Merge(Solvorio.Common.Condition.Make("Lower(LTrim(RTrim({0}.Title)))", Title.Trim().ToLower()), true)))
            {
                throw new Exception("گزارش ديگري با عنوان داده شده موجود است");
            }
        }
        public override void Save(DBSession dbs)
        {
            // Validation runs before every save, so a report that fails a check never reaches
            // base.Save.
            Validate(dbs);
            base.Save(dbs);        
        }   

		public static ReportInfo Deserialize(string jSon)
		{
			// Because View is ignored in JSON, the view is restored through the ViewName setter,
			// which also runs Reset during deserialization.
			return JsonConvert.DeserializeObject<ReportInfo>(jSon);
        }         
    }
}
