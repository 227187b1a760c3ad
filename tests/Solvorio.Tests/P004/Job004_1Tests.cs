// 004.1: sessions and queries. A DBSession is one transaction from its opening to Commit or Rollback; CPersistable's
// lookups build their HQL from a condition or a QueryParam; a QueryTask keeps its rows until an object of its type is saved.
using Solvorio.Common;
using Xunit;

namespace Solvorio.Tests.P004;

[Collection("Program")]
public class Job004_1Tests
{
    const string Value = "Select p.Value From Param p Where p.Key = 'Job004_1'";

    // A session sees its own SQL at once; Rollback drops it, Commit keeps it, and each close counts the session down.
    [Fact]
    public void Job004_1()
    {
        Param.DelParam("Job004_1");
        var open = DBSession.OpenSessionCount;
        try
        {
            var dbs = new DBSession();
            dbs.ExecuteNonQuerySQL("Insert Into Param (PKey, PValue) Values ('Job004_1', 'first')");
            Assert.Equal("first", dbs.GetFirstResult(Value));
            dbs.Rollback();
            Assert.Null(DBSession.GetFirstResult(null, Value));

            dbs = new DBSession();
            dbs.ExecuteNonQuerySQL("Insert Into Param (PKey, PValue) Values ('Job004_1', 'second')");
            dbs.Commit();
            Assert.Equal(new[] { "second" }, DBSession.GetList<string>(null, Value));
            Assert.Equal(open, DBSession.OpenSessionCount);
        }
        finally
        {
            Param.DelParam("Job004_1");
        }
    }

    // Select, Condition, Sort, Start and Limit of a QueryParam make one HQL query; a condition may carry its own order by.
    [Fact]
    public void Job004_1_QueryParam()
    {
        var report = "Job004_1_" + Guid.NewGuid().ToString("N");
        var dbs = new DBSession();
        foreach (var name in new[] { "a", "b", "c" })
            new CReportFooter { SubSystem = "Job004_1", ReportName = report, FooterName = name }.Save(dbs);
        dbs.Commit();
        try
        {
            var qp = new QueryParam { Select = "{0}.FooterName", Condition = Condition.Make("{0}.ReportName", report), Sort = "{0}.FooterName desc", Start = 1, Limit = 1 };
            Assert.Equal(new[] { "b" }, CPersistable.GetList<string, CReportFooter>(qp));
            var ac = Condition.Merge(Condition.Make("{0}.ReportName", report), Condition.MakeIn("{0}.FooterName", new[] { "a", "c", "" }), "order by {0}.FooterName desc");
            Assert.Equal(new[] { "c", "a" }, CPersistable.GetList<CReportFooter>(ac).Select(x => x.FooterName));
            Assert.True(CPersistable.Exist<CReportFooter>(qp.Merge(Condition.Make("{0}.FooterName", "c"))));
            Assert.Equal(Condition.Make("{0}.ReportName", report), qp.Condition);
        }
        finally
        {
            foreach (var f in CPersistable.GetList<CReportFooter>(Condition.Make("{0}.ReportName", report)))
                f.Delete();
        }
    }

    // A registered task keeps its result while nothing of its type is saved, and runs again after a save.
    [Fact]
    public void Job004_1_QueryTask()
    {
        var report = "Job004_1_" + Guid.NewGuid().ToString("N");
        new CReportFooter { SubSystem = "Job004_1", ReportName = report, FooterName = "a" }.Save();
        try
        {
            HBFactory.Instance().RegisterQueryTask(new QueryTask<CReportFooter>(report, new QueryParam { Condition = Condition.Make("{0}.ReportName", report) }));
            var first = HBFactory.Instance().GetQueryTaskResult(report);
            Assert.Single((IEnumerable<CReportFooter>)first);
            Assert.Same(first, HBFactory.Instance().GetQueryTaskResult(report));
            new CReportFooter { SubSystem = "Job004_1", ReportName = report, FooterName = "b" }.Save();
            Assert.Equal(2, ((IEnumerable<CReportFooter>)HBFactory.Instance().GetQueryTaskResult(report)).Count());
        }
        finally
        {
            foreach (var f in CPersistable.GetList<CReportFooter>(Condition.Make("{0}.ReportName", report)))
                f.Delete();
        }
    }

    // A task registered again under a name whose rows are cached, as each session start does, runs once for its own rows.
    [Fact]
    public void Job004_1_QueryTaskAgain()
    {
        var report = "Job004_1_" + Guid.NewGuid().ToString("N");
        new CReportFooter { SubSystem = "Job004_1", ReportName = report, FooterName = "a" }.Save();
        try
        {
            var param = new QueryParam { Condition = Condition.Make("{0}.ReportName", report) };
            HBFactory.Instance().RegisterQueryTask(new QueryTask<CReportFooter>(report, param));
            Assert.Single((IEnumerable<CReportFooter>)HBFactory.Instance().GetQueryTaskResult(report));
            HBFactory.Instance().RegisterQueryTask(new QueryTask<CReportFooter>(report, param));
            var again = Task.Run(() => HBFactory.Instance().GetQueryTaskResult(report));
            Assert.True(again.Wait(TimeSpan.FromMinutes(1)));
            Assert.Single((IEnumerable<CReportFooter>)again.Result);
        }
        finally
        {
            foreach (var f in CPersistable.GetList<CReportFooter>(Condition.Make("{0}.ReportName", report)))
                f.Delete();
        }
    }

    // A text value is quoted with its quotes doubled, unless it is already one quoted literal.
    [Theory]
    [InlineData("O'Neil", "(n = 'O''Neil')")]
    [InlineData("'a''b'", "(n = 'a''b')")]
    [InlineData("'a'b'", "(n = '''a''b''')")]
    public void Job004_1_Quote(string value, string condition)
    {
        Assert.Equal(condition, Condition.Make("n", value));
    }

    // Two bounds give a range: equal bounds an equality, one bound a comparison, reversed bounds are swapped, and a zero
    // numeric bound counts as missing.
    [Fact]
    public void Job004_1_Range()
    {
        Assert.Equal("(n = '5')", Condition.Make("n", "5", "5"));
        Assert.Equal("(n <= '9')", Condition.Make("n", "", "9"));
        Assert.Equal("(n Between 'a' And 'b')", Condition.Make("n", "b", "a"));
        Assert.Equal("(n <= 10)", Condition.MakeNumeric("n", "0", "10"));
        Assert.Equal("(n Between 2 And 10)", Condition.MakeNumeric("n", "10", "2"));
    }

    // Numbers typed with spaces or commas become an in-list without zeros; one number is an equality, and text that is no
    // number gives no condition.
    [Fact]
    public void Job004_1_Numeric()
    {
        Assert.Equal("n in (3, 7)", Condition.MakeNumeric("n", "3, 0 7"));
        Assert.Equal("(n = 12)", Condition.MakeNumeric("n", "12"));
        Assert.Equal("", Condition.MakeNumeric("n", "3 x"));
        Assert.Equal("(n = 5)", Condition.MakeInNumeric("n", 5, 0, 5));
        Assert.Equal("n in (5,6)", Condition.MakeInNumeric("n", 5, 0, 6, 5));
        Assert.Equal("", Condition.MakeBitMask("n", (int?)-1));
        Assert.Equal("(n & 4 <> 0)", Condition.MakeBitMask("n", (int?)4));
    }

    // Merge drops empty parts, puts the order-by parts of both sides once at the end, and takes an ID for {0}.ID.
    [Fact]
    public void Job004_1_Merge()
    {
        Assert.Equal("(a=1 And b=2) Order By x,y", Condition.Merge("a=1 order by x", "b=2 Order By y"));
        Assert.Equal("b=2", Condition.Merge("", "b=2"));
        Assert.Equal("(({0}.ID = 7) OR b=2)", Condition.MergeOr(7, null, "b=2"));
    }
}
