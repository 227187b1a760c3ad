// 015.1: the merge of the legacy Customer/Vendor/WheatSupplier tables into Person/PersonTree, through the manager that
// AppConfig loads, with its hooks in a schema upgrade's order. The given T-SQL runs on MariaDB as written.
using MySqlConnector;
using Solvorio.Common;
using Solvorio.SibPerson;
using Xunit;

namespace Solvorio.Tests.P015;

[Collection("Program")]
public class Job015_1Tests
{
    // No legacy table: every existence check is false and PreUpdateSchema has nothing to merge. UpdateSchema always
    // looks for persons that are both vendor and customer leaves with "select top 1", which MariaDB can't parse.
    [Fact]
    public void Job015_1()
    {
        var mgr = CSibPersonMgr.Instance();
        mgr.PreUpdateSchema();
        var ex = Assert.Throws<MySqlException>(() => mgr.UpdateSchema());
        Assert.Equal(MySqlErrorCode.ParseError, ex.ErrorCode);
        Assert.Contains("'1 id from person where", ex.Message);
        mgr.PostUpdateSchema();
        mgr.CreateSchema();
    }

    // With a legacy customer table and its tree, PreUpdateSchema finds them, drops the tree's foreign key, then fails at
    // the join-update "Update t Set ... From CustomerTree t, Customer c"; UpdateSchema fails at its first one, and the
    // legacy table is not renamed.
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

            var ex = Assert.Throws<MySqlException>(() => CSibPersonMgr.Instance().PreUpdateSchema());
            Assert.Equal(MySqlErrorCode.ParseError, ex.ErrorCode);
            Assert.Contains("'From CustomerTree t, Customer c", ex.Message);
            Assert.Empty(DBOpr.GetPKeys(db, "Customer"));

            ex = Assert.Throws<MySqlException>(() => CSibPersonMgr.Instance().UpdateSchema());
            Assert.Contains("'From Person p, Customer c", ex.Message);
            Assert.True(DBOpr.TableExist(db, "Customer"));
        }
        finally
        {
            DBOpr.DoNonQuerySQL(drop);
        }
    }
}
