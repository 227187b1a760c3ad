/*
 * Builds a report's query from its ReportBody (selected columns, conditions, groups and orders)
 * plus base clauses, runs it through an NHibernate session and feeds the rows into a CReport2
 * layout. Select, Condition, GroupBy and OrderBy each compute one clause. GetQuery assembles them
 * and fills the {0} placeholder with OBJECT_ALIAS. Execute runs the query and then applies
 * per-column runtime delegates, and GenerateReport lays out headers, groups and columns before
 * calling Execute. The body and the runtime condition delegate are persisted as text: OnSerialize
 * writes them, and OnLoad restores them through OnDeserialize.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Resource;
using CalrenorExtensionMethods = Solvorio.Resource.CalrenorExtensionMethods;
using NHibernate;
using NHibernate.Transform;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Solvorio.Report
{
    public abstract class AbstractReport : CPersistable
    {
        public abstract string RootActionName { get; }
        public abstract string BaseFrom { get; set; }
        public abstract string BaseUserCondition { get; set; }
        public abstract string RuntimeCondition { get; set; }
        public abstract Delegate GetRuntimeCondition { get; set; }
        public abstract string BaseOrderBy { get; set; }

        /// <summary>
        /// Returns null for system administrators and report administrators, meaning no
        /// restriction. For anyone else it returns a filter that keeps only actions the current
        /// user holds a CPermission for, with {0} left for the caller to fill with the action-name
        /// column.
        /// </summary>
        public static string AccessCondition
        {
            get
            {
                string condition = null;
                if (!AccessMgr.Instance().CurrentUser.IsAdmin && !AccessMgr.Instance().CurrentUser.IsAdminOf("REPORT"))
                    condition = "{0} In (Select p.Action.Name From CPermission p Where p.User.ID=" + AccessMgr.Instance().CurrentUser.ID.ToString() + ")";
                return condition;
            }
        }

        private string name;
        public string Name { get => name; set => name = value; }

        private string title;
        public string Title { get => title; set => title = value; }

        private string hint;
        public string Hint { get => hint; set => hint = value; }

        [XmlIgnore]
        public string Body { get; set; }

        public ReportBody ReportBody { get; set; }

        /// <summary>
        /// The getter tolerates a missing ReportBody, but this setter and most other members here
        /// dereference it directly, so InitNew or DeserializeBody must have run first.
        /// </summary>
        public bool FreezColumns
        {
            get => ReportBody?.FreezColumns ?? false;
            set => ReportBody.FreezColumns = value;
        }

        public DoubleList<ColumnField> Columns
        {
            get => ReportBody?.Columns;
            set => ReportBody.Columns = value;
        }

        public System.ComponentModel.BindingList<ConditionField> ConditionFields => ReportBody?.Conditions?.Fields;

        /// <summary>
        /// Condition fields that no entry in Conditions currently uses, in ConditionFields order. A
        /// new list is built on every read, so adding to it does not change the report.
        /// </summary>
        public System.ComponentModel.BindingList<ConditionField> UnSelectedConditionFields
        {
            get
            {
                System.ComponentModel.BindingList<ConditionField> ret = new();

                // add unselected conditions
                List<ConditionField> selectedFields = new();
                foreach (ConditionInfo c in this.Conditions)
                    selectedFields.Add(c.Field);

                foreach (ConditionField c in this.ConditionFields)
                    if (!selectedFields.Contains(c))
                        ret.Add(c);
                return ret;
            }
        }


        public virtual string BaseSelect { get; set; }

        /// <summary>
        /// Builds the select list from BaseSelect and every selected column with a non-blank
        /// SqlExpression, after GetSqlExpressionValue substitution; AggregateType picks the
        /// wrapper. For example, BaseSelect "a.ID" and a Sum column Total over "x.Amount" give
        /// "a.ID, sum(x.Amount) as Total". Count uses count(distinct ...).
        /// </summary>
        public virtual string Select
        {
            get =>
            (CalrenorOther.Empty(BaseSelect) ? "" : BaseSelect + ", ") +
            String.Join(",", (from c in Columns.Selected where !String.IsNullOrWhiteSpace(c.SqlExpression) select
               c.AggregateType == AggregateType.None ? this.GetSqlExpressionValue(c.SqlExpression) + " as " + c.Name :
               c.AggregateType == AggregateType.Sum ? "sum(" + this.GetSqlExpressionValue(c.SqlExpression) + ") as " + c.Name :
               c.AggregateType == AggregateType.Count ? "count(distinct " + this.GetSqlExpressionValue(c.SqlExpression) + ") as " + c.Name :
               c.AggregateType == AggregateType.Average ? "avg(" + this.GetSqlExpressionValue(c.SqlExpression) + ") as " + c.Name : 
               this.GetSqlExpressionValue(c.SqlExpression) + " as " + c.Name
            ));
        }
        public virtual string BaseCondition { get; set; }

        public virtual string BaseGroupBy { get; set; }

        public virtual string BaseHaving { get; set; }

        public virtual bool UseSql { get; set; }


        public string ConditionCriteria { get; set; }

        public bool FreezConditions
        {
            get => ReportBody.FreezConditions;
            set => ReportBody.FreezConditions = value;
        }

        public ConditionList Conditions
        {
            get => ReportBody.Conditions;
            set => ReportBody.Conditions = value;
        }

        public bool FreezGroups
        {
            get => ReportBody.FreezGroups;
            set => ReportBody.FreezGroups = value;
        }

        public DoubleList<GroupField> Groups
        {
            get => ReportBody.Groups;
            set => ReportBody.Groups = value;
        }

        public bool FreezOrders
        {
            get => ReportBody.FreezOrders;
            set => ReportBody.FreezOrders = value;
        }

        public DoubleList<OrderField> Orders
        {
            get => ReportBody.Orders;
            set => ReportBody.Orders = value;
        }


        /// <summary>
        /// When ConditionCriteria is blank it is generated as an And of every condition that has a
        /// value, e.g. keys k1 and k2 give "([k1]) &amp; ([k2])". Operator symbols are translated
        /// before the [key] placeholders are replaced by each condition's SQL, so &amp;, | or !
        /// inside that SQL are left intact. The result is then merged with BaseCondition,
        /// BaseUserCondition and the runtime condition's output.
        /// </summary>
        [XmlIgnore]
        public string Condition
        {
            get
            {
                string condition = ConditionCriteria;
                if (ConditionCriteria == null || ConditionCriteria.Trim() == "")
                {
                    condition = null;
                    foreach (ConditionInfo c in Conditions)
                    {
                        if (c.HasValue)
                        {
                            if (condition == null)
                                condition = "(";
                            else
                                condition += ") & (";

                            condition += "[" + c.Key + "]";
                        }
                    }
                    if (condition != null)
                        condition += ")";
                }

                if(condition != null)
                {
                    condition = condition.Replace("&", "And");
                    condition = condition.Replace("|", "OR");
                    condition = condition.Replace("!", "NOT");

                    foreach (ConditionInfo c in Conditions)
                        condition = condition.Replace("[" + c.Key + "]", c.Condition());
                }

                string baseCondition = Solvorio.Common.Condition.Merge(BaseCondition, BaseUserCondition);
                // The runtime delegate receives this report as sender and its return value is cast
                // to string, so it must return a string or null.
                if (GetRuntimeCondition != null)
                    baseCondition = Solvorio.Common.Condition.Merge(baseCondition, (string)GetRuntimeCondition.DynamicInvoke(this, EventArgs.Empty));

                condition = Solvorio.Common.Condition.Merge(baseCondition, condition);
                return condition;
            }
            set { }
        }


        /// <summary>
        /// Display counterpart of Condition: the same criteria with each [key] replaced by the
        /// condition's Title and the operators replaced by translated words. Base and runtime
        /// conditions are not included, and the result is null when no criteria apply.
        /// </summary>
        [XmlIgnore]
        public string ConditionTitle
        {
            get
            {
                string condition = ConditionCriteria;
                if (ConditionCriteria == null || ConditionCriteria.Trim() == "")
                {
                    condition = null;
                    foreach (ConditionInfo c in Conditions)
                    {
                        if (c.HasValue)
                        {
                            if (condition == null)
                                condition = "(";
                            else
                                condition += ") & (";

                            condition += "[" + c.Key + "]";
                        }
                    }
                    if (condition != null)
                        condition += ")";
                }


                if (condition != null)
                {
                    foreach (ConditionInfo c in Conditions)
                        condition = condition.Replace("[" + c.Key + "]", c.Title);

                    condition = condition.Replace("&", CalrenorExtensionMethods.Translate("و"));
                    condition = condition.Replace("|", CalrenorExtensionMethods.Translate("يا"));
                    condition = condition.Replace("!", CalrenorExtensionMethods.Translate("نقيض"));
                }
                return condition;
            }
            set { }
        }

        /// <summary>
        /// Starts from BaseOrderBy split on commas, with entries not trimmed. It then appends
        /// visible selected group expressions and visible selected order expressions, skipping any
        /// expression already present. The check runs before DESC is appended, so group "g.City"
        /// plus a descending order on "g.City" yields just "g.City". Returns null when nothing is
        /// collected.
        /// </summary>
        public string OrderBy
        {
            get
            {
                List<string> orderBy = BaseOrderBy == null ? new() : new List<string>(BaseOrderBy.Split(','));
                foreach(var g in Groups.Selected)
                {
                    if (g.Visible)
                    {
                        string s = g.SqlExpression;
                        if (!orderBy.Contains(s))
                            orderBy.Add(s);
                    }
                }

                foreach(var o in Orders.Selected)
                {
                    if (o.Visible)
                    {
                        string s = o.SqlExpression;
                        // remove order column if already exists in order & groups
                        if (!orderBy.Contains(s))
                        {
                            if (o.Descending)
                                s += " DESC";
                            orderBy.Add(s);
                        }
                    }
                }

                if (orderBy.Count == 0)
                    return null;
                return String.Join(",", orderBy.ToArray());
            }
        }

        /// <summary>
        /// Non-empty only when at least one selected column aggregates. It then lists the
        /// substituted expressions of the non-aggregated columns, and the regex strips any " As
        /// alias" tail up to the next comma, so "x.A As Foo,x.B" becomes "x.A,x.B". The match on As
        /// is case-sensitive.
        /// </summary>
        public string GroupBy
        {
            get => Regex.Replace(
                (
                    // must check existance of summerizing/aggregating columns
                    (from c in Columns.Selected where c.AggregateType != AggregateType.None select c).Any() ?
                    String.Join(",", (from c in Columns.Selected
                                      where c.AggregateType == AggregateType.None && !String.IsNullOrWhiteSpace(c.SqlExpression)
                                      select this.GetSqlExpressionValue(c.SqlExpression))) : ""), "\\s+As\\s+[^,]+", "");
        }

        /// <summary>
        /// Passes the expression through every condition's GetExpressionValue in Conditions order,
        /// each step working on the previous step's output.
        /// </summary>
        public string GetSqlExpressionValue(string exp)
        {
            string result = exp;
            foreach (ConditionInfo conditionInfo in this.Conditions)
                result = conditionInfo.GetExpressionValue(result);
            return result;
        }

        [XmlIgnore]
        public string Query => GetQuery();

        public void Prepare()
        {
            List<ConditionInfo> dateConditions = new();
            // retrive date interval conditions
            foreach (ConditionInfo c in this.Conditions)
                if (c.Field.Type == EFieldType.Date)
                    dateConditions.Add(c);
        }

        /// <summary>
        /// Fills BaseGroupBy from the computed GroupBy only when it is blank, so an explicitly set
        /// BaseGroupBy always wins.
        /// </summary>
        public void GenerateQuery()
        {
            if (String.IsNullOrWhiteSpace(this.BaseGroupBy))
                this.BaseGroupBy = GroupBy;
        }

        /// <summary>
        /// Assembles Select, From, Where, Group By, Having and Order By in that order, omitting
        /// empty clauses. Every clause goes through string.Format with OBJECT_ALIAS as argument
        /// {0}, so any other braces in expressions must be escaped as {{ or }} or a FormatException
        /// is thrown. extraCnd, when given, is merged into the Where clause.
        /// </summary>
        public string GetQuery(string extraCnd = null)
        {
            StringBuilder query = new StringBuilder();

            // GenerateQuery writes into BaseGroupBy, so the stored value is saved and restored
            // around it; the computed group-by serves this query only and is never kept.
            string baseGroupBy = this.BaseGroupBy;
            GenerateQuery();
            string groupBy = this.BaseGroupBy;
            this.BaseGroupBy = baseGroupBy;

            query.Append("Select " + string.Format(this.Select, "OBJECT_ALIAS"));
            query.Append(" From " + string.Format(GetSqlExpressionValue(this.BaseFrom), "OBJECT_ALIAS"));
            string cnd = this.Condition;
            if (!String.IsNullOrEmpty (extraCnd))
                cnd = Solvorio.Common.Condition.Merge(cnd, extraCnd, true);
            if (!String.IsNullOrEmpty(cnd))
                query.Append(" Where " + String.Format(cnd, "OBJECT_ALIAS"));
            if (!String.IsNullOrEmpty(groupBy))
                query.Append(" Group By " + String.Format(groupBy, "OBJECT_ALIAS"));
            string having = BaseHaving;
            if (!string.IsNullOrEmpty(having))
                query.Append(" Having " + string.Format(having, "OBJECT_ALIAS"));
            string orderBy = this.OrderBy;
            if (!String.IsNullOrEmpty(orderBy))
            {
                query.Append(" Order By ");
                query.Append(String.Format(orderBy, "OBJECT_ALIAS"));
            }

            return query.ToString();
        }

        /// <summary>
        /// False only when Select is exactly the bare placeholder "{0}".
        /// </summary>
        public bool IsSelectQuery => Select != "{0}";

        /// <summary>
        /// Returns null without touching the database when BaseFrom is empty. Otherwise it runs
        /// Query as native SQL or HQL depending on UseSql, with a 1000 second timeout, and maps
        /// each row to a ViewModel by alias. Each selected column with a runtime delegate is then
        /// called once per row in result order, receiving the previous row's value and a zero-based
        /// index, which allows running totals. A null result is stored as DBNull.Value.
        /// </summary>
        public object Execute()
        {
            if (String.IsNullOrEmpty(BaseFrom))
                return null;

            DBSession session = new(true);

            string query = Query;

            IList<ViewModel> result =
                (UseSql ? session.Session.CreateSQLQuery(query) : session.Session.CreateQuery(query))
                .SetTimeout(1000)
                .SetResultTransformer(new AliasToViewModelResultTransformer()).List<ViewModel>();

            if (result.Count > 0)
                // Get custom value
                foreach (ColumnField c in Columns.Selected)
                    if (c.GetRuntimeValue != null)
                    {
                        object value = null;
                        int rno = 0;
                        foreach (ViewModel row in result)
                        {
                            value = c.GetRuntimeValue.DynamicInvoke(c, new GetCellValueArgs() { Value = value, Index = rno++, Row = row });
                            row[c.Name] = value == null ? DBNull.Value : value;
                        }
                    }

            session.Close();

            return result;
        }

        /// <summary>
        /// Walks a dot-separated path such as "Customer.Name" one segment at a time: DataRowView
        /// segments are read as columns, and other objects through TypeDescriptor properties.
        /// Returns null as soon as a segment has no matching column or property.
        /// </summary>
        public static object GetValue(object o, string property)
        {
            var p = property.Split('.');
            object oLevel = o;
            foreach (string p1 in p)
                if(oLevel is DataRowView)
                {
                    if (!(oLevel as DataRowView).Row.Table.Columns.Contains(p1))
                        return null;
                    oLevel = (oLevel as DataRowView)[p1];
                }
                else
                {
                    var pi = System.ComponentModel.TypeDescriptor.GetProperties(oLevel);
                    if (pi == null) return null;
                    var prop = pi[p1];
                    if (prop == null) return null;
                    oLevel = prop.GetValue(oLevel);
                }
            return oLevel;
        }

        /// <summary>
        /// Lays out the report, then calls Execute and binds its rows as the data source, so the
        /// query runs once per call. Reconciling groups with columns changes those fields' Visible
        /// flags permanently.
        /// </summary>
        public CReport2 GenerateReport()
        {
            CReport2 report = new CReport2(this.Name) 
            {
                ReportTitle = this.Title,
                Alignment = EAlignment.Right,
                Orientation = ReportBody.Landscape ? Stimulsoft.Report.Components.StiPageOrientation.Landscape : Stimulsoft.Report.Components.StiPageOrientation.Portrait,
                PaperKind = ReportBody.PaperKind
            };

            report.SetHeaderFont(FontSize.Default, null);
            report.SetBodyFont(FontSize.Default, null);

            report.AddText("reportFooter", EReportCellType.Text, this.Hint, 0, 2, report.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter, false);

            // remove grouped columns from columns
            foreach(ColumnField c in Columns.Selected)
                foreach(GroupField g in Groups.Selected)
                {
                    // For a column City and a visible group titled City, an unfrozen column is
                    // hidden and the group stays. A frozen column stays, and the next check, which
                    // sees the updated flag, hides the group unless the group is frozen too.
                    if (c.Name == g.TitleExpression && g.Visible && !c.Freezed)
                        c.Visible = false;

                    if (c.Name == g.TitleExpression && c.Visible && !g.Freezed)
                        g.Visible = false;
                }

            // Add groups 
            foreach (GroupField g in Groups.Selected)
                if (g.Visible)
                    report.AddGroup(g.Name, g.TitleExpression);

            // cnd counts the conditions that have values, giving each header text a successive
            // position starting at 1.
            int cnd = 0;
            // Add conditions to reports
            foreach (ConditionInfo c in Conditions)
                if(c.HasValue)
                {
                    var x = report.AddText("pageHeader", EReportCellType.Text, c.Title, 0, ++cnd, report.PageWidth, ETextAnchor.Center, ContentAlignment.MiddleCenter, false);
                    x.CanGrow = false;
                }

            // Add table columns 
            foreach (ColumnField c in Columns.Selected)
            {
                if (c.Visible)
                {
                    // Row number columns are emitted as a count-aggregated LineNumber column with
                    // a translated title instead of the column's own data.
                    if (c.IsRowNo)
                        report.AddColumn(EReportCellType.Number, "", CalrenorExtensionMethods.Translate("رديف"), c.Width, false, "LineNumber", ContentAlignment.MiddleRight, false, false, EAggType.Count);
                    else
                    {
                        string name = c.Name;
                        report.AddColumn(
                            c.ReportCellType,
                            c.TopTitle,
                            c.Title,
                            c.Width,
                            c.FillWidth,
                            name,
                            ContentAlignment.MiddleRight,
                            c.HasSum,
                            c.HasSum,
                            EAggType.Count);
                    }
                }
            }
            report.SetPageOrientationByColumnsSize();
            var data = Execute();

            report.DataSource = data;
            return report;
        }

        protected AbstractReport()
        {
        }

        /// <summary>
        /// Creates an empty body and binds its fields to this report. New reports must go through
        /// this before any ReportBody-backed member is used.
        /// </summary>
        protected virtual void InitNew()
        {
            ReportBody = ReportBody.New();
            this.Initialize();
        }

        protected virtual void Initialize()
        {
            ReportBody?.Initialize(this);
        }

        public void SerializeRuntimeCondition() => RuntimeCondition = SerializeDelegate.Serialize(GetRuntimeCondition);
        public void DeserializeRuntimeCondition() => GetRuntimeCondition = SerializeDelegate.Derialize(RuntimeCondition);


        /// <summary>
        /// Only columns convert their runtime delegates to RuntimeValue text here, before the body
        /// is serialized, so the delegates can be restored after loading.
        /// </summary>
        public void SerializeBody()
        {
            foreach(ColumnField c in Columns.All)
                c.OnSerialize();
            Body = ReportBody.Serialize();
        }
        /// <summary>
        /// Replaces ReportBody with a newly deserialized instance and calls Initialize so the new
        /// body is bound to this report.
        /// </summary>
        public void DeserializeBody()
        {
            ReportBody = ReportBody.Desrialize(this.Body);
            Initialize();
        }

        public virtual void OnSerialize()
        {
            SerializeBody();
            SerializeRuntimeCondition();
        }

        public virtual void OnDeserialize()
        {
            DeserializeBody();
            DeserializeRuntimeCondition();
        }

        /// <summary>
        /// Once the persisted properties are loaded, the body and the runtime condition are rebuilt
        /// from their stored text.
        /// </summary>
        public override void OnLoad(ISession s, object id)
        {
            base.OnLoad(s, id);
            OnDeserialize();
        }

        /// <summary>
        /// Keeps a CAction named after this report. An existing one only has its caption updated to
        /// Title. Otherwise a new leaf action in the REPORT subsystem is saved under the action
        /// named RootActionName, with a null parent if none matches.
        /// </summary>
        protected void UpdateAction(ISession s)
        {
            var existActID = s.CreateQuery("Select act.ID From CAction act Where act.Name=:name").SetParameter("name", this.name).SetMaxResults(1).UniqueResult();
            if(existActID != null)
                s.CreateQuery("Update CAction act Set act.Caption=:caption Where act.Name=:name").SetParameter("caption", Title).SetParameter("name", Name).ExecuteUpdate();
            else
            {
                var newAct = new CAction();
                newAct.SubSystem = "REPORT";
                newAct.Name = Name;
                newAct.Caption = Title;
                newAct.IsLeaf = true;
                newAct.Parent = (CAction)s.CreateQuery("Select act From CAction act Where act.Name=:name").SetParameter("name", RootActionName).SetMaxResults(1).UniqueResult();
                s.SaveOrUpdate(newAct);
            }
        }

        /// <summary>
        /// Removes the permissions that refer to the action first, then clears its parent link, and
        /// only then deletes the action itself by Name.
        /// </summary>
        protected void DeleteAction(ISession s)
        {
            s.Delete("Select p From CPermission p Where p.Action.Name=?", Name, NHibernateUtil.String);
            s.CreateQuery("Update CAction act Set act.Parent.ID=NULL Where act.Name=:name").SetParameter("name", Name).ExecuteUpdate();
            s.Delete("Select act From CAction act Where act.Name=?", Name, NHibernateUtil.String);
        }

        /// <summary>
        /// The body is copied by serializing this report's body and deserializing it into dst, so
        /// dst gets its own field objects rather than shared references. Only the body text and the
        /// base clause strings are copied; Name, Title and Hint on dst stay as they are.
        /// </summary>
        public virtual void CopyTo(AbstractReport dst)
        {
            this.SerializeBody();
            dst.Body = this.Body;
            dst.DeserializeBody();

            dst.BaseSelect = this.BaseSelect;
            dst.BaseFrom = this.BaseFrom;
            dst.BaseCondition = this.BaseCondition;
            dst.BaseUserCondition = this.BaseUserCondition;
            dst.RuntimeCondition = this.RuntimeCondition;
            dst.BaseGroupBy = this.BaseGroupBy;
            dst.BaseHaving = this.BaseHaving;
            dst.BaseOrderBy = this.BaseOrderBy;
            dst.ConditionCriteria = this.ConditionCriteria;
        }
    }
}
