// 007.3: a month's payroll computed for two employees by the cycle's formulas and tax table, and the back pay of a
// diff month.
using Solvorio.Common;
using Solvorio.Human;
using Xunit;

namespace Solvorio.Tests.P007;

[Collection("Program")]
public class Job007_3Tests
{
    /// <summary>
    /// A month of a new group with a 10% band over 100,000,000, the formulas below (or the default ones with every
    /// item) and two employees working 30 days at 5,000,000 a day, the second without tax.
    /// </summary>
    internal static (CWageCycle, CEmployee, CEmployee) Setup(string tag, bool defaults = false)
    {
        Job007_1Tests.SignIn();
        var cycle = Job007_1Tests.NewMonth("j73" + tag);
        CFormula.CopyFrom(defaults ? CHumanMgr.GetDefaultFormulae() : CImportFormula.GetImportFormulaeFor(new[]
        {
            "Bmdm;Round(Bmrk*Bmdr);1", "DMM;HasTax*Bmdm;2", "Maliat;Round(TAX);3", "JmP;Bmdm-Maliat-JmA;4"
        }), true, true);
        cycle = cycle.GetWithBaseItems();
        cycle.ResetBaseItems(CBaseItemHelper.AllBaseItems.Where(x => defaults || new[] { "Bmrk", "Bmdr", "Bmdm", "DMM", "Maliat", "JmP", "JmA" }.Contains(x.VarName))
            .Select(x => { x.Tag = true; return x; }).ToList());
        new CTaxTable { WageCycle = cycle, FromSalary = 0, ToSalary = 100000000, TaxPercent = 0 }.Save();
        new CTaxTable { WageCycle = cycle, FromSalary = 100000001, ToSalary = 100000000000, TaxPercent = 10 }.Save();
        var first = Job007_1Tests.NewEmployee(cycle, "A" + tag);
        var second = Job007_1Tests.NewEmployee(cycle, "B" + tag);
        foreach (var row in cycle.GetEmployeeCycles())
        {
            row.Values[CBaseItemHelper.GetIndex("Bmrk")] = 30;
            row.Values[CBaseItemHelper.GetIndex("Bmdr")] = 5000000;
            row.HasTax = row.Employee.ID == first.ID;
            row.Save();
        }
        return (cycle, first, second);
    }

    internal static double Value(CWageCycle cycle, CEmployee employee, string item)
        => cycle.GetEmployeeCycles().Single(x => x.Employee.ID == employee.ID).Values[CBaseItemHelper.GetIndex(item)];

    internal static void Compute(CWageCycle cycle)
    {
        cycle.StartCalc().Wait();
        Assert.True(cycle.CalcPercentage == 100, cycle.CalcStatusText);
    }

    [Fact]
    public void Job007_3()
    {
        var (cycle, first, second) = Setup(Guid.NewGuid().ToString("N")[..6]);
        Compute(cycle);
        Assert.Equal(150000000, Value(cycle, first, "Bmdm"));
        Assert.Equal(5000000, Value(cycle, first, "Maliat"));
        Assert.Equal(145000000, Value(cycle, first, "JmP"));
        Assert.Equal(0, Value(cycle, second, "Maliat"));
        Assert.Equal(150000000, Value(cycle, second, "JmP"));
    }

    // The default items and formulas (as a new database gets them) compute the month: the tax of the taxable income
    // (DMM), the net pay.
    [Fact]
    public void DefaultFormulas()
    {
        var (cycle, first, second) = Setup(Guid.NewGuid().ToString("N")[..6], true);
        Compute(cycle);
        Assert.Equal(150000000, Value(cycle, first, "Bmdm"));
        Assert.True(Value(cycle, first, "DMM") >= Value(cycle, first, "BmJmkm"));
        Assert.Equal(Math.Round(CEmployeeCycle.New().CalcMonthTax(cycle.GetTaxTable(), Value(cycle, first, "DMM"))), Value(cycle, first, "Maliat"));
        Assert.Equal((0.0, 0.0), (Value(cycle, second, "DMM"), Value(cycle, second, "Maliat")));
        Assert.Equal(Value(cycle, first, "JmM") - Value(cycle, first, "JmK"), Value(cycle, first, "JmP"));
    }

    // The guide's names over the employee's history, read in the month after one of 30 insured days: the insured days
    // with the earlier history and their seniority base by the year's Param row, months of service, sums and counts of
    // the earlier months, and sums and counts over the month's rows.
    [Fact]
    public void HistoryNames()
    {
        var (cycle, first, _) = Setup(Guid.NewGuid().ToString("N")[..6]);
        Compute(cycle);
        var employee = CPersistable.Get<CEmployee>(first.ID);
        employee.OldInsureHistoryDays = 700;
        employee.Save();
        var next = Job007_1Tests.NextMonth(cycle);
        Param.SetParam("PayeSanavat" + next.WageDoc.Year, "1000");
        var row = next.GetEmployeeCycles().Single(x => x.Employee.ID == first.ID);
        double v(string name) => row.Calculate(name, null);
        Assert.Equal((730.0, 0.0, 2000.0, 0.0), (v("InsureDays"), v("PayeSanavat"), v("PayeSanavatKol"), v("PayeSanavatKargah")));
        Assert.Equal((2.0, 0.0, 0.0, 1.0, 2.0), (v("NMonth"), v("IsStartMonth"), v("IsEndMonth"), v("StartDay"), v("InsureType")));
        Assert.Equal((30.0, 150000000.0, 1.0), (v("AB4INSBmrk"), v("AB4Bmdm"), v("AB4CBmrk")));
        Assert.Equal(cycle.WageDoc.Year == next.WageDoc.Year ? 1 : 0, v("B4CBmrk"));
        var earlier = cycle.GetEmployeeCycles().First();
        Assert.Equal((2.0, 300000000.0), (earlier.Calculate("EmpCountBmrk", null), earlier.Calculate("EmpSumBmdm", null)));
    }

    // The tax of a month by the table's bands: each band's percent of the part of the amount within it, nothing up to
    // the tax-free band's end.
    [Fact]
    public void MonthTaxByBands()
    {
        var table = new System.Collections.ArrayList
        {
            new CTaxTable { FromSalary = 0, ToSalary = 100, TaxPercent = 0 },
            new CTaxTable { FromSalary = 101, ToSalary = 200, TaxPercent = 10 },
            new CTaxTable { FromSalary = 201, ToSalary = 1000, TaxPercent = 20 }
        };
        var row = CEmployeeCycle.New();
        Assert.Equal(0, row.CalcMonthTax(table, 100));
        Assert.Equal(5, row.CalcMonthTax(table, 150));
        Assert.Equal(10 + 20, row.CalcMonthTax(table, 300));
    }

    // Formulas: a name that is no item nor built-in stops the month's calculation with its message and leaves the
    // month as it was; iif, round and the built-in names evaluate over the row.
    [Fact]
    public void FormulaNamesAndErrors()
    {
        var (cycle, first, _) = Setup(Guid.NewGuid().ToString("N")[..6]);
        var row = cycle.GetEmployeeCycles().Single(x => x.Employee.ID == first.ID);
        Assert.Equal(1, row.Calculate("iif(HasTax=1,1,2)", null));
        Assert.Equal(150000000, row.Calculate("Round(Bmrk*Bmdr/1000)*1000", null));
        Assert.Equal((int)cycle.WageDoc.Month, row.Calculate("Month", null));
        Assert.Throws<CException>(() => row.Calculate("NoSuchItem+1", null));

        CFormula.CopyFrom(CImportFormula.GetImportFormulaeFor(new[] { "JmP;NoSuchItem*2;5" }), false, true);
        cycle.StartCalc().Wait();
        Assert.NotEqual(100, cycle.CalcPercentage);
        Assert.Contains("NoSuchItem", cycle.CalcStatusText);
    }

    // Back pay: a raise of the daily wage in the last month, paid for the month before through the last month's diff
    // month: the recalculated month less what it paid.
    [Fact]
    public void BackPayOfDiffMonth()
    {
        var tag = Guid.NewGuid().ToString("N")[..6];
        // A last month with no diff month and a month before it (opened here when earlier tests left none).
        static int before(CWageDoc doc) => CalrenorDateTime.AddMonthToYearMonthNumber(doc.YearMonth, -1);
        for (var i = 0; i < 2; i++)
        {
            var lastDoc = CWageDoc.GetLast();
            if (lastDoc != null && CWageDoc.Get(lastDoc.Year, (int)lastDoc.Month, true) == null
                && CWageDoc.Get(before(lastDoc) / 100, before(lastDoc) % 100) != null)
                break;
            Job007_1Tests.NewMonth("n" + tag + i, true);
        }
        var (cycle, first, _) = Setup(tag);
        var last = cycle.WageDoc;
        var earlierDoc = CWageDoc.Get(before(last) / 100, before(last) % 100);
        var earlier = CWageCycle.New(earlierDoc);
        earlier.EmployeeGroup = cycle.EmployeeGroup;
        earlier.Save();
        earlier = CWageCycle.Get(earlierDoc.ID, cycle.EmployeeGroupID).GetWithBaseItems();
        earlier.ResetBaseItems(cycle.GetWithBaseItems().BaseItems.Select(x => { x.Tag = true; return x; }).ToList());
        foreach (var f in cycle.GetSortedFormulas())
            new CFormula { WageCycle = earlier, UnaryItem = f.UnaryItem, Expression = f.Expression, RunOrder = f.RunOrder }.Save();
        CPersistable.Get<CEmployee>(first.ID).Save(); // its row in the earlier month
        var bmdr = CBaseItemHelper.GetItem("Bmdr");
        foreach (var (c, wage) in new[] { (earlier, 5000000), (cycle, 6000000) })
        {
            var row = c.GetEmployeeCycles().Single(x => x.Employee.ID == first.ID);
            row.Values[CBaseItemHelper.GetIndex("Bmrk")] = 30;
            row.Values[bmdr.ValueIndex] = wage;
            row.Save();
            Compute(c);
        }

        Assert.True(CWageDoc.SaveNewDiffInLastMonth());
        var diff = CWageCycle.Get(CWageDoc.Get(last.Year, (int)last.Month, true).ID, cycle.EmployeeGroupID);
        CHumanMgr.Instance().CurrentWageCycle = diff;
        diff.StartCalc(new List<CBaseItem> { bmdr }, first.EmployeeNo, first.EmployeeNo, earlierDoc.YearMonth, earlierDoc.YearMonth).Wait();
        Assert.True(diff.CalcPercentage == 100, diff.CalcStatusText);
        var back = CPersistable.GetList<CDiffEmployeeCycle>(Condition.MakeNumeric("{0}.WageCycle", diff.ID)).Single();
        Assert.Equal(30000000, back.Values[CBaseItemHelper.GetIndex("Bmdm")]);
    }
}
