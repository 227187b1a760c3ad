using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using static Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Human
{
    /// <summary>
    /// One employee's pay row in a wage cycle (a group's month): the month's assignment (work shop, place, center,
    /// project, tax branch, title, insurance job and flags), the item values in Values and the tax-list values in
    /// TaxValues. Calculate runs the cycle's formulas in their order, each giving its item's value, then the tax formula
    /// set of the year, each row giving TaxValues[PNo - 7].
    /// </summary>
    public class CEmployeeCycle : CEmployeeValues, ILoggable, IWageReportRow
    {
        /// <summary>
        /// A value of the row by name: an item or a built-in name as GetValue reads it, else a property of the row or
        /// of its employee (EmployeeNo, AccountNo, SSN ...).
        /// </summary>
        public object this[string varName]
        {
            get
            {
                double value;
                if (CBaseItemHelper.GetItem(varName) != null || getBuiltIn(varName.Trim(), null, out value))
                    return GetValue(varName);
                var property = GetType().GetProperty(varName) ?? typeof(CEmployee).GetProperty(varName);
                if (property == null)
                    return GetValue(varName);
                return property.GetValue(property.DeclaringType.IsInstanceOfType(this) ? (object)this : Employee);
            }
        }

        public static CEmployeeCycle New()
        {
            return new CEmployeeCycle { HasInsure = true, HasTax = true, WageDues = new BindingSet<CWageDue>() };
        }

        #region props
        public CEmployee Employee { get; set; }
        public CWageCycle WageCycle { get; set; }
        public CEmployeeDoc EmployeeDoc { get; set; }
        public CWorkShop WorkShop { get; set; }
        public CPlace Place { get; set; }
        public CCenter Center { get; set; }
        public CProject Project { get; set; }
        public CTaxBranch Branch { get; set; }
        public CEmployeeTitle EmployeeTitle { get; set; }
        public CInsureJob InsureJob { get; set; }
        public bool HasTax { get; set; }
        public bool HasInsure { get; set; }
        public bool IsAdviser { get; set; }
        public double TaxExemptionPercent { get; set; }
        public string Comments { get; set; }
        public ISet<CWageDue> WageDues { get; set; }
        // The web's batch entry sheet: a description and a whole number of the month's row
        public string Description { get; set; }
        public int GenericInteger1 { get; set; }

        public int EmployeeID => Employee?.ID ?? 0;
        public int EmployeeNo => Employee?.EmployeeNo ?? 0;
        public string EmployeeName => Employee?.Person?.Name ?? "";
        public string EmployeeNoName => Employee?.EmployeeNoName ?? "";
        public int WageCycleID => WageCycle?.ID ?? 0;
        public string WageDocTitle => WageCycle?.WageDocTitle ?? "";
        public string EmployeeGroupTitle => WageCycle?.EmployeeGroupTitle ?? "";
        public string EmployeeInsureNo => Employee?.InsureNo ?? "";
        public int DocYear => WageCycle?.DocYear ?? 0;
        public EMonth DocMonth => WageCycle?.DocMonth ?? 0;
        public int WorkShopID { get => WorkShop?.ID ?? 0; set => WorkShop = Get<CWorkShop>(value); }
        public string WorkShopName => WorkShop?.WorkShopName ?? "";
        public int PlaceID { get => Place?.ID ?? 0; set => Place = Get<CPlace>(value); }
        public string PlaceName => Place?.Name ?? "";
        public int CenterID { get => Center?.ID ?? 0; set => Center = Get<CCenter>(value); }
        public int ProjectID { get => Project?.ID ?? 0; set => Project = Get<CProject>(value); }
        public int BranchID { get => Branch?.ID ?? 0; set => Branch = Get<CTaxBranch>(value); }
        public string BranchName => Branch?.Name ?? "";
        public int EmployeeTitleID { get => EmployeeTitle?.ID ?? 0; set => EmployeeTitle = Get<CEmployeeTitle>(value); }
        public string EmployeeTitleText => EmployeeTitle?.Title ?? "";
        public int InsureJobID { get => InsureJob?.ID ?? 0; set => InsureJob = Get<CInsureJob>(value); }
        public string InsureJobCode => InsureJob?.Code ?? "";
        public string InsureJobDsc => InsureJob?.CodeName ?? "";
        public string WorkShopTitle => WorkShop?.Title ?? "";
        public string CenterName => Center?.Name ?? "";
        public string ProjectName => Project?.Name ?? "";
        public int ExperienceYears => Employee?.ExperienceYears ?? 0;
        /// <summary>The last value a report's expression gave for this row (not stored).</summary>
        public object TempResult { get => lastResult; set => lastResult = value; }
        private object lastResult;

        /// <summary>Empties every value of the row before a sheet's columns fill it.</summary>
        public void InitializeValues() => Array.Clear(Values, 0, Values.Length);

        /// <summary>Sets the value of the item named xVarName from its text (digits, as dates are kept).</summary>
        public void SetValueByVariableName(string xVarName, string xValue) =>
            Values[CBaseItemHelper.GetIndex(xVarName, true)] = CalrenorOther.ValDouble(xValue, true);

        /// <summary>
        /// Saves a row entered on the web's batch sheet (xEdited, not loaded) into the employee's stored row of that
        /// month: the sheet's non-calculative items (xBaseItems), flags and the references it names. A row that fails
        /// is not saved and comes back with false.
        /// </summary>
        public (CEmployeeCycle, bool) SaveDirectEditedItem(CEmployeeCycle xEdited, IList<CBaseItem> xBaseItems)
        {
            try
            {
                var stored = GetList(Condition.Merge(Condition.MakeNumeric("{0}.WageCycle.ID", xEdited.WageCycleID),
                    Condition.MakeNumeric("{0}.Employee.ID", xEdited.EmployeeID))).FirstOrDefault()
                    ?? throw new CException("پرسنل با شماره پرسنلي " + xEdited.EmployeeNo + " در ماه جاري يافت نشد");
                foreach (var item in xBaseItems)
                    stored.Values[item.ValueIndex] = xEdited.Values[item.ValueIndex];
                stored.HasTax |= xEdited.HasTax;
                stored.HasInsure |= xEdited.HasInsure;
                stored.Comments = xEdited.Comments ?? stored.Comments;
                stored.Description = xEdited.Description ?? stored.Description;
                stored.GenericInteger1 = xEdited.GenericInteger1 != 0 ? xEdited.GenericInteger1 : stored.GenericInteger1;
                stored.InsureJob = xEdited.InsureJob ?? stored.InsureJob;
                stored.EmployeeTitle = xEdited.EmployeeTitle ?? stored.EmployeeTitle;
                stored.Place = xEdited.Place ?? stored.Place;
                stored.Branch = xEdited.Branch ?? stored.Branch;
                stored.WorkShop = xEdited.WorkShop ?? stored.WorkShop;
                stored.Center = xEdited.Center ?? stored.Center;
                stored.Project = xEdited.Project ?? stored.Project;
                stored.Validate(xBaseItems);
                stored.Save();
                return (stored, true);
            }
            catch (Exception)
            {
                return (xEdited, false);
            }
        }

        /// <summary>Logs a batch of the web's sheet: how many of its rows were saved.</summary>
        public static void AfterBatchSaveDirectEditedItem(string xPrompt, int xTotal, int xSaved) =>
            Log.AddLog("WAGE", null, null, null, CHumanMgr.Instance().CurrentWageCycleTitle + "؛ " + xPrompt,
                "ثبت مستقيم {0} نفر از {1} نفر".Translate(xSaved, xTotal), null);
        #endregion

        /// <summary>
        /// The employee's document in force (the latest confirmed one).
        /// </summary>
        public void SetEmployeeDoc()
        {
            if (Employee == null)
                return;
            EmployeeDoc = Get<CEmployeeDoc>(Condition.Merge(Condition.MakeNumeric("{0}.Employee", Employee.ID),
                "{0}.EmployeeDocStatus = " + (int)EEmployeeDocStatus.Confirm) + " order by {0}.ID desc");
        }

        #region values
        /// <summary>
        /// The value of a name of a formula: an item of this row, a built-in name (see BaseItemFunctionGuide) or an
        /// item name with a prefix (B4, Year, Prev, Diff) or a yyyymm suffix. With xWithDiff an item adds its value in
        /// the back-pay rows of this cycle. Anything else is read as an expression.
        /// </summary>
        public double GetValue(string xVarName, bool xWithDiff = false)
        {
            var item = CBaseItemHelper.GetItem(xVarName);
            if (item != null)
                return Values[item.ValueIndex] + (xWithDiff ? GetDifMonthValue(xVarName) : 0);
            double value;
            if (getBuiltIn(xVarName.Trim(), null, out value))
                return value;
            return Calculate(xVarName, WageCycle?.GetTaxTable());
        }

        public object GetValue(string xExpr, IList xTaxTable, CRedemption xRedemption)
        {
            return evaluate(new Function(this, xTaxTable, xRedemption), xExpr, xTaxTable);
        }

        /// <summary>
        /// The item's value in the back-pay (diff) rows made for this row.
        /// </summary>
        public double GetDifMonthValue(string xVarName)
        {
            var item = CBaseItemHelper.GetItem(xVarName, true);
            if (ID == 0)
                return 0;
            return GetList<CDiffEmployeeCycle>(Condition.MakeNumeric("{0}.EmployeeCycle", ID)).Sum(x => x.Values[item.ValueIndex]);
        }

        private bool getBuiltIn(string xName, IList xTaxTable, out double xValue)
        {
            xValue = 0;
            var name = xName.ToLower();
            var doc = WageCycle?.WageDoc;
            int ym = CalrenorDateTime.ToYearMonthNumber(DocYear, (int)DocMonth);
            int prevYM = CalrenorDateTime.AddMonthToYearMonthNumber(ym, -1);
            // The insured days worked (Bmrk) in this employee's rows before this month (of this work shop).
            double insureDays(bool xWorkShop) => !(CBaseItemHelper.GetItem("Bmrk") is CBaseItem bmrk) ? 0 : sumOfMonths(bmrk, 0, prevYM, false, Condition.Merge("{0}.HasInsure = 1",
                !xWorkShop ? "" : WorkShop == null ? "{0}.WorkShop is null" : Condition.MakeNumeric("{0}.WorkShop", WorkShopID)));
            // The daily seniority base: the whole years of the days times the year's daily base (Param PayeSanavat<year>).
            double payeSanavat(double xDays) => Math.Floor(xDays / 365) * CalrenorOther.ValDouble(Param.GetParam("PayeSanavat" + DocYear), false);
            switch (name)
            {
                case "hasinsure": xValue = HasInsure ? 1 : 0; return true;
                case "hastax": xValue = HasTax ? 1 : 0; return true;
                case "year": xValue = DocYear; return true;
                case "month": xValue = (int)DocMonth; return true;
                case "monthdays":
                    xValue = doc == null ? 0 : CalrenorDateTime.DayOfYear(doc.EndDate) - CalrenorDateTime.DayOfYear(doc.StartDate) + 1; return true;
                case "today": xValue = dateNumber(CalrenorDateTime.ShamsiToday()); return true;
                case "startdate": xValue = dateNumber(Employee?.StartDate); return true;
                case "enddate": xValue = dateNumber(Employee?.EndDate); return true;
                case "debtsremain": xValue = Employee?.GetDebtsRemain() ?? 0; return true;
                case "debtscount": xValue = Employee?.GetDebtsCount() ?? 0; return true;
                case "emptaxmpt": xValue = TaxExemptionPercent; return true;
                case "taxmpt":
                    // The tax-free band of the month's table: the upper bound of its 0% row.
                    xValue = (xTaxTable ?? WageCycle?.GetTaxTable())?.Cast<CTaxTable>().Where(x => x.TaxPercent == 0).Select(x => x.ToSalary).DefaultIfEmpty(0).Max() ?? 0;
                    return true;
                case "tax":
                    xValue = CalcMonthTax(xTaxTable ?? WageCycle?.GetTaxTable(), GetValue("DMM"));
                    return true;
                case "insuredays": xValue = insureDays(false) + (Employee?.OldInsureHistoryDays ?? 0); return true;
                case "insuretype": xValue = Employee?.InsuranceTypeCode ?? 0; return true;
                case "nmonth": xValue = Employee?.StartYearMonth > 0 ? CalrenorDateTime.DiffMonth(ym, Employee.StartYearMonth) + 1 : 0; return true;
                case "isstartmonth": xValue = Employee?.StartYearMonth == ym ? 1 : 0; return true;
                case "isendmonth": xValue = Employee?.EndYearMonth == ym ? 1 : 0; return true;
                case "startday": xValue = Employee?.StartDay ?? 0; return true;
                case "payesanavat": xValue = payeSanavat(insureDays(false)); return true;
                case "payesanavatkol": xValue = payeSanavat(insureDays(false) + (Employee?.OldInsureHistoryDays ?? 0)); return true;
                case "payesanavatkargah": xValue = payeSanavat(insureDays(true)); return true;
            }
            // Longer prefixes first (B4C before B4); AB4 from the first month, B4 from the year's or the start's month.
            foreach (var prefix in new[] { "ab4ins", "ab4c", "ab4", "b4c", "empcount", "empsum", "b4", "year", "prev", "diff" })
            {
                if (!name.StartsWith(prefix))
                    continue;
                var item = CBaseItemHelper.GetItem(xName.Substring(prefix.Length));
                if (item == null)
                    continue;
                switch (prefix)
                {
                    case "diff": xValue = GetDifMonthValue(item.VarName); break;
                    case "prev": xValue = sumOfMonths(item, prevYM, prevYM); break;
                    case "ab4ins": xValue = sumOfMonths(item, 0, prevYM, false, "{0}.HasInsure = 1"); break;
                    case "ab4c": xValue = sumOfMonths(item, 0, prevYM, true); break;
                    case "ab4": xValue = sumOfMonths(item, 0, prevYM); break;
                    case "b4c": xValue = sumOfMonths(item, DocYear * 100 + 1, prevYM, true); break;
                    case "b4": xValue = sumOfMonths(item, Math.Max(DocYear * 100 + 1, Employee?.StartYearMonth ?? 0), prevYM); break;
                    case "year": xValue = sumOfMonths(item, DocYear * 100 + 1, prevYM); break;
                    // The month's rows of this cycle, this one included.
                    default: xValue = sumOf(item, prefix == "empcount", Condition.MakeNumeric("{0}.WageCycle", WageCycleID, false)); break;
                }
                return true;
            }
            // {item}yyyymm: the item's value in that month.
            if (xName.Length > 6 && xName.Substring(xName.Length - 6).All(char.IsDigit))
            {
                var item = CBaseItemHelper.GetItem(xName.Substring(0, xName.Length - 6));
                if (item != null)
                {
                    int month = int.Parse(xName.Substring(xName.Length - 6));
                    xValue = sumOfMonths(item, month, month);
                    return true;
                }
            }
            return false;
        }

        private static double dateNumber(string xDate) => xDate.Empty() ? 0 : CalrenorOther.ValDouble(xDate.Replace("/", ""), false);

        /// <summary>
        /// The sum of an item (with xCount, its count of non-zero values) over this employee's other rows of normal
        /// (not back-pay) months between two year-months (0: from the first), of a further condition when given.
        /// </summary>
        private double sumOfMonths(CBaseItem xItem, int xFromYM, int xToYM, bool xCount = false, string xCondition = "")
        {
            if (Employee == null || xFromYM > xToYM)
                return 0;
            return sumOf(xItem, xCount, Condition.Merge(Condition.MakeNumeric("{0}.Employee", Employee.ID), "wd.IsDiff = 0",
                Condition.MakeNumeric("wd.Year * 100 + wd.Month", xFromYM, xToYM), Condition.MakeNumericNotEqual("{0}", ID), xCondition));
        }

        private static double sumOf(CBaseItem xItem, bool xCount, string xCondition)
        {
            var value = "{0}.Value" + xItem.ValueIndex;
            var sum = GetList<object, CEmployeeCycle>(new QueryParam
            {
                Select = xCount ? "count(*)" : "sum(" + value + ")",
                Join = "join {0}.WageCycle wc join wc.WageDoc wd",
                Condition = Condition.Merge(xCondition, xCount ? value + " <> 0" : "")
            }).FirstOrDefault();
            return sum == null ? 0 : Convert.ToDouble(sum);
        }
        #endregion

        #region calculation
        /// <summary>
        /// Evaluates an expression over this row's values.
        /// </summary>
        public double Calculate(string xExpr, IList xTaxTable)
        {
            return Convert.ToDouble(evaluate(new Function(this, xTaxTable), xExpr, xTaxTable));
        }

        private double evaluate(Function xFunction, string xExpr, IList xTaxTable)
        {
            if (xExpr.Empty())
                return 0;
            xFunction.Parse(xExpr);
            xFunction.Infix2Postfix();
            var vars = new ArrayList();
            foreach (Symbol s in xFunction.Variables)
            {
                var v = s;
                var item = CBaseItemHelper.GetItem(s.m_name);
                if (item != null)
                    v.m_value = Values[item.ValueIndex];
                else if (!getBuiltIn(s.m_name, xTaxTable, out v.m_value))
                    throw new CException(D("متغير {0} در عبارت {1} تعريف نشده است", s.m_name, xExpr));
                vars.Add(v);
            }
            xFunction.Variables = vars;
            xFunction.EvaluatePostfix();
            if (xFunction.Error)
                throw new CException(D("خطا در عبارت {0}: {1}", xExpr, xFunction.ErrorDescription));
            return xFunction.Result;
        }

        /// <summary>
        /// The month's payroll of this row: the instalments due this month (the JmA item), the formulas in their run
        /// order, then the tax formula set.
        /// </summary>
        public void Calculate(IList<CFormula> xFormulas, IList xTaxFormulas, IList xTaxTable, CBaseItem xJmaItem)
        {
            if (xJmaItem != null)
                Values[xJmaItem.ValueIndex] = GetDueAmount(0);
            foreach (var formula in xFormulas)
                SetResult(formula.UnaryItem, Calculate(formula.Expression, xTaxTable));
            if (xTaxFormulas == null)
                return;
            for (int i = 0; i < TaxValues.Length; i++)
                TaxValues[i] = 0;
            foreach (ITaxFormula taxFormula in xTaxFormulas)
            {
                taxFormula.TempResult = evaluate(new Function(this, xTaxTable, xTaxFormulas), taxFormula.Expression, xTaxTable);
                if (taxFormula.PNo >= 7 && taxFormula.PNo - 7 < TaxValues.Length)
                    TaxValues[taxFormula.PNo - 7] = taxFormula.TempResult;
            }
        }

        /// <summary>
        /// The item takes the value, kept within its bounds when it has them.
        /// </summary>
        public void SetResult(CBaseItem xBaseItem, double xValue)
        {
            if (xBaseItem.MaxValue > xBaseItem.MinValue)
                xValue = Math.Max(xBaseItem.MinValue, Math.Min(xBaseItem.MaxValue, xValue));
            Values[xBaseItem.ValueIndex] = xValue;
        }

        /// <summary>
        /// The tax of a month's taxable amount by the table: each band's percent of the part of the amount within it.
        /// </summary>
        public double CalcMonthTax(IList xTaxTable, double xAmount)
        {
            double tax = 0;
            if (xTaxTable == null)
                return 0;
            foreach (CTaxTable row in xTaxTable)
            {
                if (xAmount < row.FromSalary)
                    continue;
                var part = Math.Min(xAmount, row.ToSalary) - Math.Max(row.FromSalary - 1, 0);
                if (part > 0)
                    tax += part * row.TaxPercent / 100;
            }
            return tax;
        }

        /// <summary>
        /// The instalments of this employee's loans due in this row's month (of the loan titles with that code, or of
        /// all when 0); the dues are marked paid by this row when the row is saved.
        /// </summary>
        public double GetDueAmount(int xDebtTitleCode)
        {
            if (Employee == null || WageCycle == null)
                return 0;
            var dues = CWageDue.GetList(Employee.ID, DocYear, (int)DocMonth)
                .Where(x => xDebtTitleCode == 0 || x.Debt?.DebtTitle?.Code == xDebtTitleCode).ToList();
            foreach (var due in dues.Where(x => x.EmployeeCycle == null))
            {
                due.EmployeeCycle = this;
                takenDues[due.ID] = due;
            }
            return dues.Sum(x => x.Amount);
        }

        // The dues this row took in its calculation, saved with it.
        private readonly Dictionary<int, CWageDue> takenDues = new Dictionary<int, CWageDue>();

        public override async Task SaveAsync(NHibernate.ISession s, object xParam = null)
        {
            await base.SaveAsync(s, xParam);
            foreach (var due in takenDues.Values)
                await s.SaveOrUpdateAsync(due);
            takenDues.Clear();
        }
        #endregion

        #region validation
        /// <summary>
        /// Each entered item (of xBaseItems, or of the row's cycle when null) must lie within its bounds, and a
        /// required item must have a value.
        /// </summary>
        public void Validate(IList<CBaseItem> xBaseItems)
        {
            string err = "";
            foreach (var item in (xBaseItems ?? CBaseItemHelper.GetWageCycleItemsList(WageCycle)).Where(x => x.ItemType != EItemType.Calculative))
            {
                var value = Values[item.ValueIndex];
                if (item.Required && value == 0)
                    err += D("{0} وارد نشده است", item.Title) + CalrenorOther.newline;
                else if (item.MaxValue > item.MinValue && (value < item.MinValue || value > item.MaxValue))
                    err += D("{0} بايد بين {1} و {2} باشد", item.Title, item.MinValue, item.MaxValue) + CalrenorOther.newline;
            }
            if (!err.Empty())
                throw new CException(EmployeeNoName + CalrenorOther.newline + err.Trim());
        }

        /// <summary>
        /// What the tax list needs of the month's row.
        /// </summary>
        public void ValidateTax3()
        {
            if (HasTax && Branch == null)
                throw new Exception("شعبه مالياتي نامشخص است");
            if (EmployeeTitle == null)
                throw new Exception("سمت نامشخص است");
        }
        #endregion

        #region display
        public static object GetDisplayValue(CBaseItem xBaseItem, double xValue)
        {
            if (xBaseItem == null)
                return xValue;
            switch (xBaseItem.ItemType)
            {
                case EItemType.HM:
                    return string.Format("{0}:{1}", GetHour(xValue), GetMinute(xValue));
                case EItemType.DHM:
                    return string.Format("{0}:{1}:{2}", GetD(xValue), GetH(xValue), GetM(xValue));
                case EItemType.Selective:
                    return xBaseItem.ValueSelections?.FirstOrDefault(x => x.Value == xValue)?.Title ?? (object)xValue;
                default:
                    return xValue;
            }
        }

        public static object GetDisplayValue(int xBaseItemID, double xValue)
        {
            return GetDisplayValue(CBaseItemHelper.GetItemByID(xBaseItemID), xValue);
        }

        public static object GetDisplayValue(string xBaseItemID, double xValue)
        {
            return GetDisplayValue(CalrenorOther.Val(xBaseItemID), xValue);
        }

        public object GetDisplayValue(CBaseItem xBaseItem)
        {
            return GetDisplayValue(xBaseItem, Values[xBaseItem.ValueIndex]);
        }

        /// <summary>
        /// The items of the cycle with this row's values, in the items' display order.
        /// </summary>
        public IList<CItemValue> GetSortedItemValues()
        {
            return CBaseItemHelper.GetList(EBaseItemOrder.DisplayOrder)
                .Select(x => new CItemValue { BaseItem = x, Value = Values[x.ValueIndex] }).ToList();
        }
        #endregion

        #region lists
        private static QueryParam listParam(string xCondition, string xOrderBy, bool xFetch)
        {
            var fetch = xFetch ? "fetch " : "";
            return new QueryParam
            {
                Join = $"left join {fetch}{{0}}.Employee emp left join {fetch}emp.Person prs left join {fetch}{{0}}.WageCycle wc " +
                       "left join wc.WageDoc wd left join wc.EmployeeGroup eg left join {0}.EmployeeTitle et",
                Condition = (xCondition ?? "") + (xOrderBy.Empty() ? "" : " order by " + xOrderBy)
            };
        }

        /// <summary>
        /// Rows by a condition that may name the employee (emp), person (prs), wage cycle (wc), wage document (wd),
        /// group (eg) and title (et); with xFetch the employee, person and cycle come loaded, and so do the row's
        /// instalments with their loans.
        /// </summary>
        public static IList<CEmployeeCycle> GetList(string xCondition, string xOrderBy = "", bool xFetch = false, bool xCache = false)
        {
            var dbs = new DBSession(true);
            try
            {
                var list = GetList<CEmployeeCycle>(dbs, listParam(xCondition, xOrderBy, xFetch), xCache);
                if (xFetch)
                    foreach (var row in list)
                        foreach (var due in row.WageDues ?? Enumerable.Empty<CWageDue>())
                            NHibernate.NHibernateUtil.Initialize(due.Debt?.Dues);
                return list;
            }
            finally
            {
                dbs.Close();
            }
        }

        public static Task<IList<CEmployeeCycle>> GetListAsync(string xCondition, string xOrderBy = "", bool xFetch = false, bool xCache = false)
        {
            return Task.Run(() => GetList(xCondition, xOrderBy, xFetch, xCache));
        }
        #endregion

        #region ILoggable Members
        public virtual string LogSystem => "WAGE";
        public virtual string LogDocTitle => "مشخصات ماهانه پرسنل";
        public string LogDocDate => null;
        public virtual long LogDocNo => EmployeeNo;
        public override string LogDescription => EmployeeNoName;
        #endregion
    }
}
