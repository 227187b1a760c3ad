// 004.2: entities. CReportFooter, 004's own stored class, goes through CPersistable's save, validation, change tracking,
// idle flag, version check and delete; CTree's import matching (GetOrNew) is read from its class attribute.
using NHibernate;
using Solvorio.Common;
using Solvorio.Tree;
using Xunit;

namespace Solvorio.Tests.P004;

[Collection("Program")]
public class Job004_2Tests
{
    static string Report() => "Job004_2_" + Guid.NewGuid().ToString("N");

    static void DeleteAll(string report)
    {
        foreach (var f in CPersistable.GetList<CReportFooter>(Condition.Make("{0}.ReportName", report)))
            f.Delete();
    }

    // Saved, read back, changed (IsDirty tells what), set idle (left out of the active list) and deleted.
    [Fact]
    public void Job004_2()
    {
        var report = Report();
        try
        {
            var footer = new CReportFooter { SubSystem = "Job004_2", ReportName = report, FooterName = "امضا", Text = "x" };
            Assert.True(footer.IsDirty());
            footer.Save();
            Assert.True(footer.ID > 0);

            var loaded = CPersistable.Get<CReportFooter>(footer.ID);
            Assert.Equal("x", loaded.Text);
            Assert.False(loaded.IsDirty());
            loaded.Text = "y";
            Assert.True(loaded.IsDirty("Text"));
            Assert.False(loaded.IsDirty("Title"));
            loaded.SetDirty(false);
            Assert.False(loaded.IsDirty());
            loaded.SetDirty(null);
            Assert.True(loaded.IsDirty());
            loaded.Save();
            Assert.Equal(footer.ObjVer + 1, loaded.ObjVer);

            loaded.SetIdle();
            var active = Condition.Merge(Condition.Make("{0}.ReportName", report), Condition.GetActiveCondition());
            Assert.Empty(CPersistable.GetList<CReportFooter>(active));
            Assert.True(CPersistable.Get<CReportFooter>(footer.ID).IsIdle);

            CPersistable.Get<CReportFooter>(footer.ID).Delete();
            Assert.Null(CPersistable.Get<CReportFooter>(footer.ID));
        }
        finally
        {
            DeleteAll(report);
        }
    }

    // A footer needs a name, unique within its report (another report may use it); a refused footer is not stored.
    [Fact]
    public void Job004_2_Validate()
    {
        var report = Report();
        var other = Report();
        try
        {
            Assert.Throws<ValidationException>(() => new CReportFooter { SubSystem = "Job004_2", ReportName = report }.Save());
            new CReportFooter { SubSystem = "Job004_2", ReportName = report, FooterName = "امضا" }.Save();
            var twin = new CReportFooter { SubSystem = "Job004_2", ReportName = report, FooterName = "امضا" };
            Assert.Contains("تكراري", Assert.Throws<ValidationException>(() => twin.Save()).Message);
            Assert.Single(CPersistable.GetList<CReportFooter>(Condition.Make("{0}.ReportName", report)));
            new CReportFooter { SubSystem = "Job004_2", ReportName = other, FooterName = "امضا" }.Save();
        }
        finally
        {
            DeleteAll(report);
            DeleteAll(other);
        }
    }

    // Two copies read at once: the second save after the first is refused as stale, and ValidateObjectVersion refuses a
    // version read before the last save.
    [Fact]
    public void Job004_2_ObjVer()
    {
        var report = Report();
        try
        {
            var footer = new CReportFooter { SubSystem = "Job004_2", ReportName = report, FooterName = "امضا" };
            footer.Save();
            var a = CPersistable.Get<CReportFooter>(footer.ID);
            var b = CPersistable.Get<CReportFooter>(footer.ID);
            a.Text = "a";
            a.Save();
            b.Text = "b";
            Assert.Throws<StaleObjectStateException>(() => b.Save());
            Assert.Equal("a", CPersistable.Get<CReportFooter>(footer.ID).Text);

            Assert.Throws<ValidationException>(() => CPersistable.ValidateObjectVersion(a.ObjVer, b.ObjVer, "امضا"));
            CPersistable.ValidateObjectVersion(a.ObjVer, a.ObjVer, "امضا");
        }
        finally
        {
            DeleteAll(report);
        }
    }

    // A tree record is matched on import by its class attribute (RootTags, Code, Name), or by Code alone when the source
    // has one, with a different Name an error.
    [Fact]
    public void Job004_2_GetOrNew()
    {
        var byClass = new CTreeProxy().GetOrNewAttribute(new Dictionary<string, object> { ["Code"] = 0L, ["Name"] = "a" });
        Assert.Equal(new[] { "RootTags", "Code", "Name" }, byClass.IndexFieldArray);
        var byCode = new CTreeProxy().GetOrNewAttribute(new Dictionary<string, object> { ["Code"] = 12L });
        Assert.Equal(new[] { "Code" }, byCode.IndexFieldArray);
        Assert.Equal(new[] { "Name" }, byCode.ConflictFieldArray);
        Assert.Equal(EGetOrNewConflictOptions.ErrorOnConflicts, byCode.ConflictOptions);
        Assert.Null(new CReportFooter().GetOrNewAttribute(new Dictionary<string, object>()));
    }
}
