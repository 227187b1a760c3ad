// 009.14: the kernel's schema hooks, through the manager that AppConfig loads, in a schema upgrade's order, on the
// schema that HBFactory made. Each upgrade hook of a legacy database runs until its first given T-SQL that SQL Server's
// replacement (stubs/SqlServer) does not take (README).
using MySqlConnector;
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_14Tests
{
    [Fact]
    public void Job009_14()
    {
        // Calls of earlier tests that threw left their sessions open (the code closes them on success only); their
        // connections go back to the pool once collected, so the upgrade's DDL does not wait for their table locks.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        MySqlConnection.ClearAllPools();
        var mgr = CKernelMgr.Instance();
        // No old table or column: every guarded step is skipped, then a step reads SQL Server's catalog (sys.columns).
        var ex = Assert.Throws<MySqlException>(() => mgr.PreUpdateSchema());
        Assert.Contains("sys.columns", ex.Message);

        // UpdateSchema sets its defaults and defines its actions and reports, then stops at "IF OBJECT_ID(...)".
        Param.SetParam("PrintSubSb", "");
        ex = Assert.Throws<MySqlException>(() => mgr.UpdateSchema());
        Assert.Contains("DROP FUNCTION ShamsiDayOfYear", ex.Message);
        Assert.Equal("1", Param.GetParam("PrintSubSb", true));

        // A new database gets the root of the chart from Solvorio.Kernel.xml; its code then stands, so a second
        // run is refused.
        const string root = "{0}.Code=1 And {0}.Parent Is Null";
        if (CPersistable.Exist<CAccount>(root))
            Assert.ThrowsAny<Exception>(() => mgr.CreateSchema());
        else
        {
            mgr.CreateSchema();
            Assert.True(CPersistable.Exist<CAccount>(root));
        }
    }
}
