/*
 * Builds side-panel filter forms for payroll reports on an IFormFieldContainer. Each report method
 * chains filter fields such as employee-number ranges, wage months, accounts and check lists. It
 * adds a view named Master and registers an async requery callback, which reads the filter control
 * values, merges them with the container's own condition and loads the rows. The AddWageMonth,
 * AddEmployee and AddWageItem overload groups wrap an alias or a delegate in a ConditionParam and
 * forward to the ConditionParam overload. Lookups and queries depend on the current wage cycle or
 * wage document held by CHumanMgr.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Tree;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Human
{
    /// <summary>
    /// Each method returns a container, so the field-adding calls can be chained.
    /// </summary>
    public static class FormFieldExtensions
    {
        /// <summary>
        /// Wage-debt filter form with a pay-date field, an employee-number range, a debt-title
        /// check list and a settlement check box. Its Master view has eight columns, and Status is
        /// filled after the query rather than selected.
        /// </summary>
        public static IFormFieldContainer AddWageDebtsSideView(this IFormFieldContainer source)
        {
            // The debt-title check list uses alias dbt, the same alias the requery join gives the
            // debt title. Its items are the debt titles ordered by title, with ID as value. The
            // two employee fields are read directly in the requery callback.
            return source.AddDocDate("{0}.PayDate", true, "PayDate", "تاريخ پراخت".Translate(), new DateRange("", ""))
                         .AddEmployee(v => null, "EmployeeFrom", "از شماره پرسنلي".Translate())
                         .AddEmployee(v => null, "EmployeeTo", "تا شماره پرسنلي".Translate())
                         .AddCheckList("DebtTitle", "عنوان وام".Translate(), "dbt",
                                new LookupInfo
                                {
                                    ValueMember = "Value", DisplayMember = "Text",
                                    GetList = () => CPersistable.GetList<CWageDebtTitle>(" order by {0}.Title", true).Select(x => new TextValue { Value = x.ID, Text = x.Title }).ToList()
                                })
                         .AddCheck("AllDuePayed", "تسويه".Translate(), v => null).AddView(new FormView { Name = "Master" }
                                                                               .AddColumn(new ViewColumn("EmployeeNo", "كد پرسنلي".Translate(), typeof(long), 100, false, true, false))
                                                                               .AddColumn(new ViewColumn("EmployeeName", "نام".Translate(), typeof(string), 150, false, true, false))
                                                                               .AddColumn(new ViewColumn("DebtTitleTitle", "عنوان وام".Translate(), typeof(string), 200, false, true, false))
                                                                               .AddColumn(new ViewColumn("Amount", "مبلغ".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 90, false, true, true))
                                                                               .AddColumn(new ViewColumn("FileNo", "شماره پرونده".Translate(), typeof(string), 100, false, true, false))
                                                                               .AddColumn(new ViewColumn("PayDate", "تاريخ پرداخت".Translate(), typeof(string), 90, false, true, false))
                                                                               .AddColumn(new ViewColumn("Dsc", "توضيحات".Translate(), typeof(string), 200, true, true, false))
                                                                               .AddColumn(new ViewColumn("Status", "وضعيت".Translate(), typeof(string), 85, false, true, false)))
                                .OnRequeryAsync(async fc =>
                                                {
                                                    // A zero ID means no current wage cycle is set, and
                                                    // the callback then returns null instead of a row
                                                    // list.
                                                    var iModelID = CHumanMgr.Instance().CurrentWageCycleID;
                                                    if (iModelID == 0)
                                                        return null;
                                                    // Empty controls give null here, and MakeNumeric
                                                    // receives that null as an open bound of the range.
                                                    var xEmployeeFrom = fc["EmployeeFrom"].Control.Value?.ToString();
                                                    var xEmployeeTo = fc["EmployeeTo"].Control.Value?.ToString();
                                                    // Three parts are merged: an existence test for an
                                                    // employee-cycle row in the current cycle, the
                                                    // employee-number range on em, and the container's
                                                    // own field conditions. The join below gives the
                                                    // debt's employee the alias em.
                                                    var condition = Condition.Merge(Condition.Exists<CEmployeeCycle>("{0}.Employee", Condition.MakeNumeric("{0}.WageCycle", iModelID), "em", ""),
                                                                                    Condition.MakeNumeric("em.EmployeeNo", xEmployeeFrom, xEmployeeTo), fc.GetCondition());
                                                    // The check box decides whether fully settled debts
                                                    // are kept in the result.
                                                    var allDuePayed = (bool)fc["AllDuePayed"].Control?.Value;
                                                    // Rows are grouped per debt. Each debt joins all its
                                                    // dues and left-joins each due's employee cycle, so
                                                    // min(isnull(ec.ID,0)) is 0 as soon as any due lacks
                                                    // a cycle. For example, dues linked to cycles 5 and
                                                    // 7 give 5, while dues linked to 5 and none give 0.
                                                    // When the box is unchecked, the having clause keeps
                                                    // only debts whose minimum is 0.
                                                    var viewModels = await CPersistable.GetListAsync<ViewModel, CWageDebt>(new QueryParam
                                                                                    {
                                                                                        Select = @"{0}.ID as ID, dbt.Title as DebtTitleTitle, em.EmployeeNo as EmployeeNo, pr.Name as EmployeeName, 
                            {0}.Amount as Amount, {0}.FileNo as FileNo, {0}.PayDate as PayDate, {0}.Dsc as Dsc, 
                            0+min(isnull(ec.ID,0)) as AllDuePayed",
                                                                                        Join = $@"join {{0}}.DebtTitle dbt join {{0}}.Employee em join em.Person pr join {{0}}.Dues du left join du.EmployeeCycle ec", Condition =
                                                                                            $@"{condition} group by {{0}}.ID, dbt.Title, em.EmployeeNo, pr.Name, {{0}}.Amount, {{0}}.FileNo, {{0}}.PayDate, {{0}}.Dsc {(allDuePayed ? "" : " having min(isnull(ec.ID, 0))=0")} order by em.EmployeeNo, dbt.Title"
                                                                                    });

                                                    // Status gets the fixed text only when the aggregate
                                                    // arrives as a boxed int above 0. Any other type or
                                                    // value leaves it empty.
                                                    foreach (var v in viewModels)
                                                        v["Status"] = v["AllDuePayed"] is int allDue && allDue > 0 ? "تسويه شده" : "";
                                                    return viewModels;
                                                });
        }


        /// <summary>
        /// Wraps the alias in a ConditionParam and forwards to the main overload.
        /// </summary>
        public static IFormFieldContainer AddWageMonth(this IFormFieldContainer source, string alias, string name, string title, object value = null)
        {
            return source.AddWageMonth(new ConditionParam(alias), name, title, value);
        }

        /// <summary>
        /// Wraps the condition delegate in a ConditionParam and forwards to the main overload.
        /// </summary>
        public static IFormFieldContainer AddWageMonth(this IFormFieldContainer source, Func<object, string> condition, string name, string title, object value = null)
        {
            return source.AddWageMonth(new ConditionParam(condition), name, title, value);
        }

        /// <summary>
        /// Null name and title fall back to defaults. DataSource is filled by calling
        /// CWageDoc.GetList() once, when the field is added, with ID as value and Title as display
        /// text.
        /// </summary>
        public static IFormFieldContainer AddWageMonth(this IFormFieldContainer source, ConditionParam condition, string name, string title, object value = null)
        {
            return source.AddList(name ?? "AddWageMonth", title ?? "ماه حقوقي".Translate(), condition,
                new LookupInfo { Columns = new ViewColumnCollection { new ViewColumn("Title", "عنوان") }, ValueMember = "ID", DisplayMember = "Title", DataSource = CWageDoc.GetList() }, value);
        }

        /// <summary>
        /// Forwards with the alias wrapped in a ConditionParam, keeping every option as given.
        /// </summary>
        public static IFormFieldContainer AddEmployee(this IFormFieldContainer source, string alias, string name, string title, bool allGroups = false, bool multiSelect = false, Action<IFormFieldControl> initControl = null)
        {
            return source.AddEmployee(new ConditionParam(alias), name, title, allGroups, multiSelect, initControl);
        }

        /// <summary>
        /// Forwards with the delegate wrapped in a ConditionParam, keeping every option as given.
        /// </summary>
        public static IFormFieldContainer AddEmployee(this IFormFieldContainer source, Func<object, string> condition, string name, string title, bool allGroups = false, bool multiSelect = false, Action<IFormFieldControl> initControl = null)
        {
            return source.AddEmployee(new ConditionParam(condition), name, title, allGroups, multiSelect, initControl);
        }

        /// <summary>
        /// The employee lookup stores EmployeeNo as its value and shows EmployeeNoName. The initial
        /// value passed on is always null, and initControl is handed to AddList unchanged.
        /// </summary>
        public static IFormFieldContainer AddEmployee(this IFormFieldContainer source, ConditionParam condition, string name, string title, bool allGroups = false, bool multiSelect = false, Action<IFormFieldControl> initControl = null)
        {
            return source.AddList(name ?? "Employee", title ?? "شماره پرسنلي".Translate(), condition,
                new LookupInfo
                {
                    Columns = new ViewColumnCollection { new ViewColumn("EmployeeNo", "شماره پرسنلي", typeof(int), 100), new ViewColumn("Name", "نام") },
                    ValueMember = "EmployeeNo", DisplayMember = "EmployeeNoName", MultiSelect = multiSelect,
                    GetList = () =>
                                    {
                                        // The current wage cycle is read when the GetList delegate
                                        // runs, not when the field is added. allGroups switches to
                                        // the GetEmployeeNoNames overload that takes a string
                                        // instead of the cycle.
                                        var iModel = CHumanMgr.Instance().CurrentWageCycle;
                                        return allGroups ? CEmployee.GetEmployeeNoNames("") : CEmployee.GetEmployeeNoNames(iModel);
                                    }
                }, null, initControl);
        }

        /// <summary>
        /// Forwards with the alias wrapped in a ConditionParam.
        /// </summary>
        public static IFormFieldContainer AddWageItem(this IFormFieldContainer source, string alias)
        {
            return source.AddWageItem(new ConditionParam(alias));
        }

        /// <summary>
        /// Forwards with the delegate wrapped in a ConditionParam.
        /// </summary>
        public static IFormFieldContainer AddWageItem(this IFormFieldContainer source, Func<object, string> condition)
        {
            return source.AddWageItem(new ConditionParam(condition));
        }

        /// <summary>
        /// The field is always named WageItem. With no current wage cycle, or a null item list, the
        /// null-conditional chain leaves DataSource null. Each item is an object array: its last
        /// element, as a string, is the first TextValue argument and its first element the second.
        /// For example, {7, "Overtime"} gives TextValue("Overtime", 7).
        /// </summary>
        public static IFormFieldContainer AddWageItem(this IFormFieldContainer source, ConditionParam condition)
        {
            return source.AddList("WageItem", "آيتم حقوقي".Translate(), condition,
                new LookupInfo
                {
                    Columns = new ViewColumnCollection { new ViewColumn("Text", "عنوان") },
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    DataSource = CHumanMgr.Instance().CurrentWageCycle?.Get2ItemsWageItemsList()?.Cast<object[]>()?.Select(i => new TextValue(i?.LastOrDefault()?.ToString(), i?.FirstOrDefault()))
                });
        }

        /// <summary>
        /// Review of the current cycle with one value column per base item. The base-item list is
        /// fetched once, here, and used both for the SELECT aliases in the requery and for the view
        /// columns added below. Both use VarName, so the data keys and the column names line up.
        /// </summary>
        public static IFormFieldContainer AddRptCurrentCycleReviewSideView(this IFormFieldContainer source)
        {
            var baseItems = CBaseItemHelper.GetCurrentCycleList(false, EBaseItemOrder.DisplayOrder);
            source.AddEmployee(v => null, "EmployeeFrom", "از شماره پرسنلي".Translate())
                         .AddEmployee(v => null, "EmployeeTo", "تا شماره پرسنلي".Translate())
                         .AddAccount(EAccountType.Place, "{0}.Place", ESelectionMode.Multiple, true)
                         .AddAccount(EAccountType.Center, "{0}.Center", ESelectionMode.Multiple, true)
                         .AddAccount(EAccountType.Project, "{0}.Project", ESelectionMode.Multiple, true)
                         .AddView(new FormView { Name = "Master" }
                                        .AddColumn(new ViewColumn("EmployeeNo", "شماره".Translate(), typeof(int), 80, false, true, false, true))
                                        .AddColumn(new ViewColumn("EmployeeName", "نام".Translate(), typeof(string), 120, false, true, false, true)))
                         .OnRequeryAsync(async fc =>
                                         {
                                             var xEmployeeFrom = fc["EmployeeFrom"].Control.Value?.ToString();
                                             var xEmployeeTo = fc["EmployeeTo"].Control.Value?.ToString();
                                             // Rows are limited to the current wage cycle, to the
                                             // employee-number range reached through the Employee
                                             // navigation, and to the container's conditions,
                                             // including the three account fields.
                                             var condition = Condition.Merge(Condition.MakeNumeric("{0}.WageCycle", CHumanMgr.Instance().CurrentWageCycle.ID),
                                                                             Condition.MakeNumeric("{0}.Employee.EmployeeNo", xEmployeeFrom, xEmployeeTo), fc.GetCondition());
                                             var xSelect = new System.Text.StringBuilder();
                                             for (var i = 0; i < baseItems.Count; i++)
                                             {
                                                 var xBaseItem = baseItems[i];
                                                 // Each base item reads the stored value slot at its
                                                 // ValueIndex under its VarName, e.g. ValueIndex 12
                                                 // and VarName Base gives "{0}.Value12 AS Base"; the
                                                 // escaped {{0}} stays {0}, filled later.
                                                 xSelect.AppendFormat("{{0}}.Value{1} AS " + xBaseItem.VarName, "0", xBaseItem.ValueIndex);
                                                 // The separator goes between items only, so no comma
                                                 // follows the last select expression.
                                                 if (i < baseItems.Count - 1)
                                                     xSelect.Append(", ");
                                             }
                                             var xSelStr = xSelect.ToString();

                                             // The fixed employee columns come first, then the
                                             // generated base-item expressions, with rows ordered
                                             // by employee number.
                                             return await CPersistable.GetListAsync<ViewModel, CEmployeeCycle>(new QueryParam
                                                                      {
                                                                          Select = @"{0}.Employee.EmployeeNo AS EmployeeNo, {0}.Employee.Person.Name AS EmployeeName," + xSelStr,
                                                                          Condition = $"{condition} order by {{0}}.Employee.EmployeeNo"
                                                                      });
                                         });

            // Base-item columns are appended to the view named Master, found by name. If no such
            // view exists, the null-conditional calls add nothing. Editable and Calculative items
            // are typed double and the rest string, and only items with HasSum get the decimal
            // format.
            var xMasterView = source.Views?.FirstOrDefault(s => s.Name.Equals("Master"));
            foreach (var xBaseItem in baseItems)
            {
                xMasterView?.AddColumn(new ViewColumn(xBaseItem.VarName, xBaseItem.Title, xBaseItem.ItemType == EItemType.Editable || xBaseItem.ItemType == EItemType.Calculative ? typeof(double) : typeof(string), xBaseItem.HasSum ? CKernelMgr.Instance().DecimalFormat : null, 80, false, true));
            }
            return source;
        }

        /// <summary>
        /// Per-employee, per-month report of the general account named by xGenAccType. That name is
        /// spliced into an entity class name, into SQL table and column names and into column keys.
        /// The month range defaults to the first and last month of the current wage document's
        /// year.
        /// </summary>
        public static IFormFieldContainer AddRptEmpsGenAccountsSideView(this IFormFieldContainer source, string xGenAccType)
        {
            var firstMonth = CHumanMgr.Instance().CurrentWageDoc;
            // These locals are captured by the requery closure and reassigned on every requery.
            CWageDoc startMonth;
            var endMonth = (CWageDoc)null;
            IList<CWageDoc> months = new List<CWageDoc>();
            source.AddEmployee(v => null, "EmployeeFrom", "از شماره پرسنلي".Translate(), true)
                                    .AddEmployee(v => null, "EmployeeTo", "تا شماره پرسنلي".Translate(), true)
                                    .AddWageMonth(v => null, "StartMonth", "از ماه حقوقي".Translate(), CWageDoc.GetFirstMonthOfYear(firstMonth.Year).ID)
                                    .AddWageMonth(v => null, "EndMonth", "تا ماه حقوقي".Translate(), CWageDoc.GetLastMonthOfYear(firstMonth.Year).ID)
                                    .AddView(new FormView { Name = "Master" }
                                                .AddColumn(new ViewColumn("EmployeeNo", "شماره".Translate(), typeof(int), 80, false, true, false, true))
                                                .AddColumn(new ViewColumn("EmployeeName", "نام".Translate(), typeof(string), 180, false, true, false, true)))
                                    .OnRequeryAsync(async fc =>
                                                     {
                                                         // The callback returns null unless xGenAccType is
                                                         // non-empty and made only of letters and digits,
                                                         // because the name is pasted into query text below.
                                                         if (string.IsNullOrEmpty(xGenAccType) || !xGenAccType.All(char.IsLetterOrDigit))
                                                             return null;
                                                         var xEmployeeFrom = fc["EmployeeFrom"].Control.Value?.ToString();
                                                         var xEmployeeTo = fc["EmployeeTo"].Control.Value?.ToString();
                                                         // Both month fields hold wage-document IDs, which
                                                         // are converted to int and loaded as documents.
                                                         startMonth = CPersistable.Get<CWageDoc>(Convert.ToInt32(fc["StartMonth"].Control.Value));
                                                         endMonth = CPersistable.Get<CWageDoc>(Convert.ToInt32(fc["EndMonth"].Control.Value));
                                                         // Months are compared as Year*100+Month against each
                                                         // bound's YearMonth, so the order holds across
                                                         // years. For example, month 12 of year 1402 gives
                                                         // 140212, which is below 140301.
                                                         months = CPersistable.GetList<CWageDoc>($"{{0}}.Year*100+{{0}}.Month >= {startMonth.YearMonth} and {{0}}.Year*100+{{0}}.Month <= {endMonth.YearMonth} order by {{0}}.Year*100+{{0}}.Month");

                                                         // Keeps the first two columns, EmployeeNo and
                                                         // EmployeeName, and removes the month columns from
                                                         // the previous requery, so repeated requeries do not
                                                         // pile up columns.
                                                         var xView = source.Views?.FirstOrDefault(s => s.Name.Equals("Master"));
                                                         xView?.Columns.RemoveRange(2, xView.Columns.Count - 2);
                                                         foreach (var xMonth in months)
                                                         {
                                                             // Each month column is keyed {type}Code{ID} to match
                                                             // the pivot aliases. Its tooltip reads
                                                             // {type}Name{ID}, which is filled after the query.
                                                             var col = new ViewColumn($"{xGenAccType}Code{xMonth.ID}", xMonth.SmallTitle, typeof(ITreeNode), null, 80, false, true) { ToolTipMember = $"{xGenAccType}Name{xMonth.ID}" };
                                                             xView?.AddColumn(col);
                                                         }

                                                         // months2 becomes the PIVOT IN list and months3 the
                                                         // aliased select list. For IDs 12 and 13 with type
                                                         // Acc, they become "[12],[13]" and "[12] as
                                                         // AccCode12,[13] as AccCode13".
                                                         var months2 = "[";
                                                         var months3 = "[";
                                                         foreach (var xMonth in months)
                                                         {
                                                             // Each list starts as "[", so it stays unchanged
                                                             // until the first month is appended. This test is
                                                             // how later months get a leading ",[".
                                                             if (months2 != "[")
                                                             {
                                                                 months2 += ",[";
                                                                 months3 += ",[";
                                                             }

                                                             months2 += $"{xMonth.ID}]";
                                                             months3 += $"{xMonth.ID}] as {xGenAccType}Code{xMonth.ID.ToString().Trim()}";
                                                         }

                                                         // The employee column is unqualified because the
                                                         // condition is placed inside the raw SQL WHERE
                                                         // below.
                                                         var condition = Condition.Merge(Condition.MakeNumeric("Employee.EmployeeNo", xEmployeeFrom, xEmployeeTo), fc.GetCondition());
                                                         // Maps codes to names for leaf nodes only. A
                                                         // repeated code keeps the last name seen, since the
                                                         // indexer overwrites it.
                                                         var genAccDic = new Dictionary<long, string>();
                                                         var lis = CPersistable.GetList($"select t from C{xGenAccType} t");
                                                         foreach (ITreeNode n in lis)
                                                         {
                                                             if (n.IsLeaf)
                                                                 genAccDic[n.Code] = n.Name;
                                                         }

                                                         // The inner query yields one row per employee-cycle,
                                                         // carrying the wage document and the account code.
                                                         // PIVOT turns each wage-document ID into a column,
                                                         // and min(GenCode) picks one code when an employee
                                                         // has several rows in the same month. The merged
                                                         // condition is appended only when it is not empty.
                                                         var viewModels = await CPersistable.GetSqlListAsync<ViewModel>($@"SELECT Employeeid,EmployeeNo,EmployeeName, {months3}
                          FROM (SELECT Employeeid, EmployeeNo, FName + ' ' + LName as EmployeeName, WageDocID, {xGenAccType}.Code as GenCode
                                FROM EmployeeCycle, Employee, Person, WageCycle, WageDoc, {xGenAccType}
                                where EmployeeCycle.EmployeeId = Employee.id and Employee.PersonId = Person.id
                                and EmployeeCycle.WageCycleID = WageCycle.id and WageCycle.WageDocID = WageDoc.id
                                and EmployeeCycle.{xGenAccType}ID = {xGenAccType}.ID 
                                {(condition.Empty() ? "" : " and " + condition + " ")}) src
                          PIVOT (min(GenCode) FOR WageDocID IN( {months2})) p ORDER BY EmployeeNo");

                                                         // Each positive code is replaced in its tooltip
                                                         // column by the leaf name from genAccDic. Codes of 0
                                                         // or below get no name entry.
                                                         foreach (var v in viewModels)
                                                         {
                                                             foreach (var xMonth in months)
                                                             {
                                                                 var xGenAccCode = Convert.ToInt64(v[$"{xGenAccType}Code{xMonth.ID.ToString().Trim()}"]);
                                                                 if (xGenAccCode > 0L)
                                                                 {
                                                                     v[$"{xGenAccType}Name{xMonth.ID.ToString().Trim()}"] = genAccDic[xGenAccCode];
                                                                 }
                                                             }
                                                         }

                                                         return viewModels;
                                                     });
            // The callback runs only on requery, so the Master view holds just its two employee
            // columns until the first requery runs.
            return source;
        }
    }
}
