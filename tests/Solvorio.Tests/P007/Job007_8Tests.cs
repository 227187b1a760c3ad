// 007.8: payslips of a computed month: the slip rows (incomes, deductions), the printed slips and the slips e-mailed
// as attachments to the SMTP server on this machine.
using netDumbster.smtp;
using Solvorio.Common;
using Solvorio.Human;
using Xunit;

namespace Solvorio.Tests.P007;

[Collection("Program")]
public class Job007_8Tests
{
    [Fact]
    public void Job007_8()
    {
        var tag = Guid.NewGuid().ToString("N")[..6];
        var (cycle, first, second) = Job007_3Tests.Setup(tag);
        first = CPersistable.Get<CEmployee>(first.ID);
        first.Person.Email = "a" + tag + "@solvorio.test";
        first.Save();
        Job007_3Tests.Compute(cycle);
        CHumanMgr.Instance().CurrentWageCycle = cycle;

        var slips = CRptWageFish.GetData(first.EmployeeNo, second.EmployeeNo, new[] { cycle.WageDoc.ID }, "", cycle.EmployeeGroupID);
        Assert.Contains(slips, x => x.EmployeeNo == first.EmployeeNo && x.Outcomes?.Text == "مالیات");
        Assert.NotNull(CHumanMgr.Instance().RptFish(true, slips).GenerateReport(false));

        using var server = SimpleSmtpServer.Start();
        var mgr = CHumanMgr.Instance();
        mgr.WageFishSmtpServerHost = "127.0.0.1";
        mgr.WageFishSmtpServerPort = server.Configuration.Port;
        mgr.WageFishEmailID = "payroll@solvorio.test";
        mgr.WageFishEmailPassword = "secret";
        mgr.WageFishEmailUseSSL = false;
        cycle.StartSendEmail(first.EmployeeNo, second.EmployeeNo, "").Wait();
        Assert.Equal(100, cycle.SendEmailPercentage);
        var mail = Assert.Single(server.ReceivedEmail);
        Assert.Equal(first.Person.Email, mail.ToAddresses.Single().Address);
        Assert.Contains(".pdf", mail.Data);
    }
}
