// 007.1: pay items and formulas (the defaults, an import), a new pay month with its group's cycle, copied from the
// month before.
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Human;
using Solvorio.Messenger;
using Solvorio.Tests.P001;
using Xunit;

namespace Solvorio.Tests.P007;

[Collection("Program")]
public class Job007_1Tests
{
    /// <summary>
    /// A signed-in payroll administrator whose questions are answered yes, and the default pay items.
    /// </summary>
    internal static void SignIn()
    {
        _ = CHumanMgr.Instance();
        var mgr = AccessMgr.Instance();
        var id = Guid.NewGuid().ToString("N")[..8];
        Job001_1Tests.NewUser("w" + id, "secret", mgr.CreateAdminRole("WAGE", "Wage admins " + id));
        CMessengerMgr.Instance().UserMessage -= yes;
        CMessengerMgr.Instance().UserMessage += yes;
        foreach (var item in CHumanMgr.GetDefaultBaseItems())
            item.Save();
        CBaseItemHelper.Refresh();
    }

    private static void yes(object sender, UserMessageEventArgs e) => e.Result = UserMessageResult.Yes;

    /// <summary>
    /// A group of its own and its cycle in the last pay month (a new month when there is none), which becomes the
    /// current one.
    /// </summary>
    internal static CWageCycle NewMonth(string tag, bool newMonth = false)
    {
        var group = CEmployeeGroup.New();
        group.Title = "G" + tag;
        group.Save();
        var doc = newMonth ? null : CWageDoc.GetLast();
        if (doc == null)
        {
            doc = CWageDoc.GetNewWageDoc();
            doc.Save();
        }
        else
        {
            var added = CWageCycle.New(doc);
            added.EmployeeGroup = group;
            added.ImportLastWageCycle();
            added.Save();
        }
        var cycle = CWageCycle.Get(doc.ID, group.ID);
        CHumanMgr.Instance().CurrentWageCycle = cycle;
        return cycle;
    }

    /// <summary>
    /// The group's cycle of the next pay month.
    /// </summary>
    internal static CWageCycle NextMonth(CWageCycle cycle)
    {
        var doc = CWageDoc.GetNewWageDoc();
        doc.Save();
        return CWageCycle.Get(doc.ID, cycle.EmployeeGroupID);
    }

    internal static int lastNo = (int)(DateTime.Now.Ticks / 10000000 % 100000000);

    /// <summary>
    /// A national code of ten digits with its check digit.
    /// </summary>
    internal static string NationalCode(int seed)
    {
        var digits = (Math.Abs(seed) % 1000000000).ToString("D9");
        int sum = digits.Select((c, i) => (c - '0') * (10 - i)).Sum() % 11;
        return digits + (sum < 2 ? sum : 11 - sum);
    }

    /// <summary>
    /// An employee of the cycle's group, which gives it a pay row in each of the group's months.
    /// </summary>
    internal static CEmployee NewEmployee(CWageCycle cycle, string name)
    {
        var employee = CEmployee.New();
        employee.EmployeeNo = ++lastNo;
        employee.EmployeeGroup = cycle.EmployeeGroup;
        employee.FName = name;
        employee.LName = "L" + name;
        employee.DadName = "D" + name;
        employee.SSN = NationalCode(lastNo);
        employee.IdNo = "12";
        employee.BirthDate = "1370/01/01";
        employee.BirthPlace = "تهران";
        employee.Person.Address = "تهران";
        employee.StartDate = cycle.WageDoc.StartDate;
        employee.Save();
        return employee;
    }

    [Fact]
    public void Job007_1()
    {
        SignIn();
        Assert.True(CBaseItem.ExistVarName("Bmdm"));
        var cycle = NewMonth("j71" + Guid.NewGuid().ToString("N")[..6], true);
        Assert.NotNull(cycle);
        Assert.Equal(cycle.ID, CHumanMgr.Instance().CurrentWageCycle.ID);

        // The default formulas go into the current cycle, in their order, with their items.
        CFormula.CopyFrom(CHumanMgr.GetDefaultFormulae(), true, true);
        var formulas = CWageCycle.Get(cycle.WageDoc.ID, cycle.EmployeeGroupID).GetSortedFormulas();
        Assert.Equal("Round(Bmrk*Bmdr)", formulas.Single(f => f.UnaryItem.VarName == "Bmdm").Expression);
        Assert.True(formulas.Select(f => f.RunOrder).SequenceEqual(formulas.Select(f => f.RunOrder).OrderBy(x => x)));

        // An import by "item;expression;order" rows replaces an expression when told to.
        var imported = CImportFormula.GetImportFormulaeFor(new[] { "Bmdm;Bmrk*Bmdr*2;1" });
        CFormula.CopyFrom(imported, false, true);
        Assert.Equal("Bmrk*Bmdr*2", CWageCycle.Get(cycle.WageDoc.ID, cycle.EmployeeGroupID).GetSortedFormulas().Single(f => f.UnaryItem.VarName == "Bmdm").Expression);

        // The next month's cycle of the group copies the formulas and the tax formula set.
        var copied = NextMonth(cycle);
        Assert.Equal(formulas.Count, copied.GetSortedFormulas().Count);
    }
}
