// 009.1: the chart of accounts and the analysis trees, kept through the factories that CKernelMgr hands out.
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_1Tests
{
    // A group with a ledger under it and an account leaf, and a SubSb leaf of a SubSb group linked to the account, saved
    // and read back.
    [Fact]
    public void Job009_1()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var group = CKernelMgr.AccountFactory.NewNode(null);
        group.Name = "G" + tag;
        group.Save();
        var ledger = CKernelMgr.AccountFactory.NewNode(group);
        ledger.Name = "L" + tag;
        ledger.Save();
        var account = CKernelMgr.AccountFactory.NewLeaf(ledger);
        account.Name = "A" + tag;
        account.HasSubSb = true;
        account.Save();
        var subSbGroup = CKernelMgr.SubSbFactory.NewNode(null);
        subSbGroup.Name = "SG" + tag;
        subSbGroup.Save();
        var subSb = CKernelMgr.SubSbFactory.NewLeaf(subSbGroup);
        subSb.Name = "S" + tag;
        subSb.AddAccount(account);
        subSb.Save();

        var saved = CAccount.Get<CAccount>(account.ID);
        Assert.Equal(ledger.ID, saved.Parent.ID);
        Assert.Equal(2, saved.Depth);
        Assert.StartsWith(ledger.Path, saved.Path);
        Assert.Contains(saved.GetSubSbList(), s => s.ID == subSb.ID);
        Assert.True(saved.ValidateSubSb(subSb));
    }
}
