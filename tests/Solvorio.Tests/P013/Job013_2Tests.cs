// 013.2: report permissions and lists. Saving a report makes its action; a user who is no admin runs the reports whose
// action he is permitted and designs the reports on the views he is permitted. The condition model a report gets from
// its view: design values, ranges, yes/no fields.
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Report;
using Xunit;

namespace Solvorio.Tests.P013
{
    [Collection("Program")]
    public class Job013_2Tests
    {
        static ReportInfo NewReport(string name, ReportView view)
        {
            var report = ReportInfo.New(name, name + " گزارش");
            report.ViewName = view.Name;
            report.Save();
            return report;
        }

        static void AsUser(CAppUser user, Action action)
        {
            var access = AccessMgr.Instance();
            var current = access.CurrentUser;
            access.CurrentUser = user;
            try
            {
                action();
            }
            finally
            {
                access.CurrentUser = current;
            }
        }

        // Saving a report makes its action under its name and a new title renames it; deleting it drops them. A user
        // runs the reports whose action he holds and designs those on the views whose action he holds.
        [Fact]
        public void Job013_2()
        {
            var id = Guid.NewGuid().ToString("N");
            var view = ReportView.New("Job013_2_" + id, "گزارشها", "", "ReportInfo {0}");
            ReportView.RegisterReportView(view);
            ReportView.UpdateActions();
            var run = NewReport("P" + id, view);
            var other = NewReport("O" + id, view);
            run.Title = "P" + id + " تازه";
            run.Save();
            Assert.Equal(run.Title, CAction.GetByName(run.Name).Caption);

            var user = CAppUser.New();
            user.LoginName = "u" + id;
            user.AddPermission(new CPermission { Action = CAction.GetByName(run.Name) });
            user.Save();
            try
            {
                AsUser(user, () =>
                {
                    Assert.Equal(new object[] { run.Name }, ReportInfo.GetRunPermittedReportTextValues().Select(t => t.Value).Where(v => v.ToString().EndsWith(id)));
                    Assert.DoesNotContain(ReportInfo.GetDesignPermittedReports(), r => r.Name.EndsWith(id));
                });
                user.AddPermission(new CPermission { Action = CAction.GetByName(view.Name) });
                user.Save();
                AsUser(user, () => Assert.Equal(new[] { other.Name, run.Name },
                    ReportInfo.GetDesignPermittedReports().Select(r => r.Name).Where(n => n.EndsWith(id))));
            }
            finally
            {
                run.Delete();
                other.Delete();
            }
            Assert.Null(CAction.GetByName(run.Name));
        }

        // An administrator of REPORT needs no permission: he runs and designs every report.
        [Fact]
        public void Job013_2_Admin()
        {
            var id = Guid.NewGuid().ToString("N");
            var view = ReportView.New("Job013_2A_" + id, "گزارشها", "", "ReportInfo {0}");
            ReportView.RegisterReportView(view);
            var report = NewReport("A" + id, view);
            var user = CAppUser.New();
            user.LoginName = "a" + id;
            user.AddRole(AccessMgr.Instance().CreateAdminRole("REPORT", "مدير گزارش"));
            user.Save();
            try
            {
                AsUser(user, () =>
                {
                    Assert.Contains(ReportInfo.GetRunPermittedReportTextValues(), t => report.Name.Equals(t.Value));
                    Assert.Contains(ReportInfo.GetDesignPermittedReports(), r => r.Name == report.Name);
                });
            }
            finally
            {
                report.Delete();
            }
        }

        // What a report takes from its view's conditions: a registered design value is worked out when the body is read,
        // a range with only its start is ">=", a range whose start passes its end is refused, a yes/no field is 0/1.
        [Fact]
        public void Job013_2_Conditions()
        {
            var id = Guid.NewGuid().ToString("N");
            DesignValues.RegisterDesignValue(new DesignValue("Job013_2_Database", EFieldType.Text, "Solvorio.Common.HBFactory.Instance().Database", "پايگاه"));
            var view = ReportView.New("Job013_2C_" + id, "گزارشها", "", "ReportInfo {0}");
            view.Conditions.Add(new ConditionField("{0}.Hint", "شرح", EFieldType.Text), EConditionType.Equals, DesignValues.Get("Job013_2_Database"));
            view.Conditions.Add(new ConditionField("{0}.ObjVer", "نسخه", EFieldType.Numeric), EConditionType.Between, "2");
            view.Conditions.Add(new ConditionField("{0}.IsIdle", "بيكار", EFieldType.Boolean), EConditionType.Equals, false);
            ReportView.RegisterReportView(view);
            var report = ReportInfo.New("C" + id, "C " + id);
            report.ViewName = view.Name;

            var database = HBFactory.Instance().Database;
            Assert.Equal("({0}.Hint = '" + database + "') And ({0}.ObjVer >= 2) And ({0}.IsIdle = 0)", report.Condition);
            Assert.Equal("(شرح : '" + database + "') و (از نسخه 2) و (بيكار : خير)", report.ConditionTitle);
            report.Conditions["B"].MaxValue = "1";
            Assert.Equal("شروع محدوده از مقدار پايان بيشتر است", Assert.Throws<Exception>(() => report.Conditions["B"].Validate()).Message);
        }
    }
}
