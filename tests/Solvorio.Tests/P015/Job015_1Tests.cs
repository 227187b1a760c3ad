// 015.1: the merge of the legacy Customer/Vendor/WheatSupplier tables into Person/PersonTree, through the manager that
// AppConfig loads, with its hooks in a schema upgrade's order. The given T-SQL runs through SQL Server's replacement
// (stubs/SqlServer); the upgrade reads columns of the legacy tables that a database made by HBFactory never has (README).
using MySqlConnector;
using Solvorio.Common;
using Solvorio.SibPerson;
using Xunit;

namespace Solvorio.Tests.P015;

[Collection("Program")]
public class Job015_1Tests
{
    // No legacy table: every existence check is false and PreUpdateSchema has nothing to merge. UpdateSchema always
    // looks for persons that are both vendor and customer leaves by the legacy tree's Node_Type column.
    [Fact]
    public void Job015_1()
    {
        var mgr = CSibPersonMgr.Instance();
        mgr.PreUpdateSchema();
        var ex = Assert.Throws<MySqlException>(() => mgr.UpdateSchema());
        Assert.Equal(MySqlErrorCode.BadFieldError, ex.ErrorCode);
        Assert.Contains("'Node_Type'", ex.Message);
        mgr.PostUpdateSchema();
        mgr.CreateSchema();
    }

    // With a legacy customer table and its tree, PreUpdateSchema finds them, drops the tree's foreign key and joins
    // the tree to the persons; UpdateSchema stops at the legacy Person_Type column, and the legacy table is not renamed.
    [Fact]
    public void Job015_1_LegacyCustomer()
    {
        const string drop = "drop table if exists CustomerTree, Customer";
        var db = HBFactory.Instance().Database;
        DBOpr.DoNonQuerySQL(drop);
        try
        {
            DBOpr.DoNonQuerySQL("create table Customer (ID int primary key, PersonID int)");
            DBOpr.DoNonQuerySQL("create table CustomerTree (ID int primary key, BizRefID int, foreign key (BizRefID) references Customer (ID))");
            Assert.Single(DBOpr.GetPKeys(db, "Customer"));

            CSibPersonMgr.Instance().PreUpdateSchema();
            Assert.Empty(DBOpr.GetPKeys(db, "Customer"));

            var ex = Assert.Throws<MySqlException>(() => CSibPersonMgr.Instance().UpdateSchema());
            Assert.Contains("'p.Person_Type'", ex.Message);
            Assert.True(DBOpr.TableExist(db, "Customer"));
        }
        finally
        {
            DBOpr.DoNonQuerySQL(drop);
        }
    }
}
