// 004.3: settings. Param rows (with the defaults that parts register), UserParam rows per user, ClientParam in the local
// app.config, and AppConfig: app.config plus the AppConfig2 row, whose Assembly lines start the parts' managers.
using Solvorio.Common;
using Solvorio.Resource;
using Xunit;

namespace Solvorio.Tests.P004
{
    [Collection("Program")]
    public class Job004_3Tests
    {
        // app.config of the test run, put back after a test that writes it.
        static void KeepAppConfig(Action action)
        {
            var file = Path.Combine(AppConfig.AppPath, "app.config");
            var xml = File.ReadAllText(file);
            try
            {
                action();
            }
            finally
            {
                File.WriteAllText(file, xml);
            }
        }

        // A stored value wins over a registered default, an empty one does not; GetCachedParam reads the object whose ID
        // the parameter holds and keeps it until ClearCachedObject.
        [Fact]
        public void Job004_3()
        {
            var footer = new CReportFooter { SubSystem = "Job004_3", ReportName = "Job004_3_" + Guid.NewGuid().ToString("N"), FooterName = "امضا" };
            footer.Save();
            try
            {
                Param.RegisterParams(new[] { new ParamConfig("Job004_3_Width", "عرض", null, "70") });
                Assert.Equal(70, Param.GetIntParam("Job004_3_Width"));
                Assert.Equal("", Param.GetParam("Job004_3_Width", false));
                Param.SetParam("Job004_3_Width", "");
                Assert.Equal("70", Param.GetParam("Job004_3_Width"));
                Param.SetParam("Job004_3_Width", "58");
                Assert.Equal(58, Param.GetIntParam("Job004_3_Width"));

                Param.SetParam("Job004_3_Footer", footer.ID.ToString());
                var cached = Param.GetCachedParam<CReportFooter>("Job004_3_Footer");
                Assert.Equal(footer.ReportName, cached.ReportName);
                Assert.Same(cached, Param.GetCachedParam<CReportFooter>("Job004_3_Footer"));
                Param.ClearCachedObject(footer.ID);
                Assert.NotSame(cached, Param.GetCachedParam<CReportFooter>("Job004_3_Footer"));
                Assert.Null(Param.GetCachedParam<CReportFooter>("Job004_3_None"));
            }
            finally
            {
                Param.DelParam("Job004_3_Width");
                Param.DelParam("Job004_3_Footer");
                footer.Delete();
            }
        }

        // Each user reads their own value, the default row is the one without a user, and setting a value again keeps
        // one row; a delete for one user, or for the default, leaves the other rows.
        [Fact]
        public void Job004_3_UserParam()
        {
            try
            {
                UserParam.SetUserParam("Job004_3", "a", "user1");
                UserParam.SetUserParam("Job004_3", "b", "user2");
                UserParam.SetDefaultParam("Job004_3", "d");
                UserParam.SetUserParam("Job004_3", "a2", "user1");
                Assert.Equal("a2", UserParam.GetUserParam("Job004_3", "user1"));
                Assert.Equal("b", UserParam.GetUserParam("Job004_3", "user2"));
                Assert.Equal("d", UserParam.GetDefaultParam("Job004_3"));
                Assert.Equal(3L, DBOpr.GetSqlScaler("Select count(*) From UserParam Where [Key] = 'Job004_3'"));
                UserParam.DeleteUserParam("Job004_3", "user1");
                UserParam.DeleteUserParam("Job004_3", (string)null);
                Assert.Equal("b", DBOpr.GetSqlScaler("Select group_concat([Value]) From UserParam Where [Key] = 'Job004_3'"));
            }
            finally
            {
                UserParam.DeleteUserParam("Job004_3", false);
            }
            Assert.Null(DBOpr.GetSqlScaler("Select [Value] From UserParam Where [Key] = 'Job004_3'"));
        }

        // The thermal printer width lives in the Application element of the local app.config, 70 until set.
        [Fact]
        public void Job004_3_ClientParam()
        {
            KeepAppConfig(() =>
            {
                Assert.Equal("fa-IR", ClientParam.GetParam("culture"));
                Assert.Equal(70, CalrenorPrintSetting.ThermalPrinterWidth);
                CalrenorPrintSetting.ThermalPrinterWidth = 58;
                Assert.Equal(58, CalrenorPrintSetting.ThermalPrinterWidth);
            });
        }

        // A stored AppConfig2 row gives the assemblies and command sets; app.config still gives Application and Database.
        // An Assembly line without a class starts Solvorio.<X>.C<X>Mgr: its parameters are registered and Instance() is
        // called. Save stores the settings in that row again, in place of the old one.
        [Fact]
        public void Job004_3_AppConfig2()
        {
            KeepAppConfig(() =>
            {
                try
                {
                    UserParam.SetDefaultParam("AppConfig2", Newtonsoft.Json.JsonConvert.SerializeObject(new
                    {
                        Assemblies = new[] { new { Name = "Solvorio.Common" }, new { Name = "Solvorio.Tests" } },
                        CommandSets = new[] { new { Name = "Book", SubSys = "Book" } }
                    }));
                    var config = AppConfig.Instance(true);
                    Assert.Same(config, AppConfig.Instance());
                    Assert.Equal(new[] { "Solvorio.Common", "Solvorio.Tests" }, config.Assemblies.Select(a => a.Name));
                    Assert.Equal("Solvorio.Tests.CTestsMgr", config.Assemblies[1].Class);
                    Assert.True(config.UseBook);
                    Assert.Equal("fa-ir", config.Culture);
                    Assert.True(CTestsMgr.Started);
                    Assert.Equal("3", Param.GetParam("Job004_3_Started"));
                    config.Assemblies.RemoveAt(1);
                    config.Save();
                    Assert.Equal(1L, DBOpr.GetSqlScaler("Select count(*) From UserParam Where [Key] = 'AppConfig2'"));
                    Assert.Equal(new[] { "Solvorio.Common" }, AppConfig.Instance(true).Assemblies.Select(a => a.Name));
                }
                finally
                {
                    UserParam.DeleteUserParam("AppConfig2", false);
                }
            });
            Assert.DoesNotContain(AppConfig.Instance(true).Assemblies, a => a.Name == "Solvorio.Tests");
        }

        // The culture is kept in lower case and defaults to fa-IR; English needs "us", Arabic "sy" and Kurdish "iq".
        [Theory]
        [InlineData(null, true, false, false, false)]
        [InlineData("EN-US", false, true, false, false)]
        [InlineData("en-GB", false, false, false, false)]
        [InlineData("ar-SY", false, false, true, false)]
        [InlineData("ku-IQ", false, false, false, true)]
        public void Job004_3_Culture(string culture, bool fa, bool en, bool ar, bool ku)
        {
            var before = ResourceMgr.Instance().Culture;
            try
            {
                var app = new ApplicationConfig { Culture = culture };
                Assert.Equal((fa, en, ar, ku), (app.CultureIsFa, app.CultureIsEn, app.CultureIsAr, app.CultureIsKu));
                Assert.Equal(culture?.ToLower() ?? "fa-IR", app.Culture);
            }
            finally
            {
                ResourceMgr.Instance().SetCulture(before);
            }
        }
    }
}

namespace Solvorio.Tests
{
    // The manager that AppConfig starts for the Assembly line "Solvorio.Tests", as each part's C<Part>Mgr.
    public class CTestsMgr
    {
        public static bool Started;
        public static ParamConfig[] GetParams() => new[] { new ParamConfig("Job004_3_Started", "آزمون", null, "3") };

        public static CTestsMgr Instance()
        {
            Started = true;
            return new CTestsMgr();
        }
    }
}
