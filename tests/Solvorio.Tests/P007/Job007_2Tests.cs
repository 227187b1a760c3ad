// 007.2: employees with their title and job, their month's pay rows, the places tree, a group change and a decree.
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Human;
using Solvorio.Tests.P001;
using Xunit;

namespace Solvorio.Tests.P007;

[Collection("Program")]
public class Job007_2Tests
{
    [Fact]
    public void Job007_2()
    {
        Job007_1Tests.SignIn();
        var tag = Guid.NewGuid().ToString("N")[..6];
        var cycle = Job007_1Tests.NewMonth("j72" + tag);
        var title = new CEmployeeTitle { Code = CEmployeeTitle.GetMaxCode() + 1, Title = "T" + tag };
        title.Validate();
        title.Save();
        var job = new CEmployeeJob { Code = "J" + tag, Title = "Job" + tag };
        job.Save();
        var place = CEmployeePlace.New(null, true);
        place.Name = "P" + tag;
        place.Save();

        var employee = Job007_1Tests.NewEmployee(cycle, "E" + tag);
        employee.EmployeeJob = job;
        employee.EmployeePlace = place;
        employee.Save();
        var row = CPersistable.Get<CEmployee>(employee.ID).GetEmployeeCycle(cycle);
        Assert.NotNull(row);
        Assert.Equal(cycle.ID, row.WageCycle.ID);
        Assert.Equal(job.ID, CPersistable.Get<CEmployee>(employee.ID).EmployeeJob.ID);

        // A second employee with the same number is refused.
        var twin = CEmployee.New();
        twin.EmployeeNo = employee.EmployeeNo;
        Assert.ThrowsAny<Exception>(() => twin.Save());

        // Moved to another group, the employee's row of the month moves to that group's cycle.
        var other = CEmployeeGroup.New();
        other.Title = "G2" + tag;
        other.Save();
        CHumanMgr.Instance().ChangeEmployeeGroup(CPersistable.Get<CEmployee>(employee.ID), other);
        var moved = CPersistable.Get<CEmployee>(employee.ID);
        Assert.Equal(other.ID, moved.EmployeeGroup.ID);
        Assert.Equal(other.ID, moved.GetSortedEmployeeCycles().Single(x => x.WageCycle.WageDoc.ID == cycle.WageDoc.ID).WageCycle.EmployeeGroup.ID);

        // A decree is confirmed and set back to draft.
        var decree = new CEmployeeDoc { Employee = moved, DocNo = 1, DocDate = cycle.WageDoc.StartDate, ApplyDate = cycle.WageDoc.StartDate };
        decree.Validate();
        decree.UpToConfirm();
        Assert.Equal(EEmployeeDocStatus.Confirm, CPersistable.Get<CEmployeeDoc>(decree.ID).EmployeeDocStatus);
        decree.DownToDraft();
        Assert.Equal(EEmployeeDocStatus.Draft, CPersistable.Get<CEmployeeDoc>(decree.ID).EmployeeDocStatus);

        // Asked for a month other than the current one, the employee gives that month's row.
        var month = CWageCycle.Get(cycle.WageDoc.ID, other.ID);
        CHumanMgr.Instance().CurrentWageCycle = Job007_1Tests.NextMonth(month);
        Assert.Equal(month.ID, CPersistable.Get<CEmployee>(employee.ID).GetEmployeeCycle(month).WageCycle.ID);

        // A user without a payroll role is permitted no group.
        var admin = AccessMgr.Instance().CurrentUser;
        var clerk = Job001_1Tests.NewUser("c" + tag, "secret");
        AccessMgr.Instance().CurrentUser = admin;
        Assert.Empty(CPersistable.GetList<CEmployeeGroup>(CEmployeeGroup.UserCondition("{0}", clerk)));
    }
}
