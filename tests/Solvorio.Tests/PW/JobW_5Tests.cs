// W.5: a cache is cleared when its table changes. The started program ties CalrenorCacheService<CFYear> to 024's FYear
// subscription (UseCalrenorTableDependency, UseCalrenorCacheServices); saving the fiscal year's row reaches it through the
// SqlTableDependency replacement, which empties the cached list, and the next read has the saved value. The IPerson cache
// is tied to the tree subscription, whose person rows clear it in the same way.
using Microsoft.Extensions.DependencyInjection;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Tests.P021;
using WebCommon.Cache;
using Xunit;

namespace Solvorio.Tests.PW;

[Collection("WebProgram")]
public class JobW_5Tests(WebProgramFixture program)
{
    [Fact]
    public async Task JobW_5()
    {
        var cache = program.Services.GetRequiredService<CalrenorCacheService<CFYear>>();
        var year = CKernelMgr.Instance().GetLastFYear();
        if (year == null)
        {
            year = CKernelMgr.Instance().NewFYear();
            year.Save();
        }
        var cached = cache.GetAll();
        Assert.Contains(cached, y => y.ID == year.ID);

        year.Dsc = "W.5 " + Guid.NewGuid();
        year.Save();
        for (var i = 0; i < 100 && cached.Count > 0; i++)
            await Task.Delay(100);
        Assert.Empty(cached);
        Assert.Equal(year.Dsc, cache.GetByID(year.ID).Dsc);
    }

    // A new customer is in the next full read, a renamed person is read with its new name.
    [Fact]
    public async Task JobW_5_Person()
    {
        var cache = program.Services.GetRequiredService<CalrenorCacheService<IPerson>>();
        CPersonMgr.Instance();
        var leaf = Job021_1Tests.NewPerson(CPersonMgr.CustomerFactory, "W5" + Guid.NewGuid().ToString("N")[..8]);
        leaf.Save();
        // The cache hands out its live list, which the watcher's thread may be clearing meanwhile.
        bool cached() { try { return cache.GetAll().Any(p => p?.ID == leaf.BizRef.ID); } catch (InvalidOperationException) { return false; } }
        for (var i = 0; i < 100 && !cached(); i++)
            await Task.Delay(100);
        Assert.True(cached());

        leaf.BizRef.FName += " 2";
        leaf.Save();
        // A clear that lands while GetByID reads or reloads the live list leaves it nothing (or a null) to find; the next read reloads.
        string read() { try { return cache.GetByID(leaf.BizRef.ID)?.FName; } catch (NullReferenceException) { return null; } }
        var name = read();
        for (var i = 0; i < 100 && name != leaf.BizRef.FName; i++)
        {
            await Task.Delay(100);
            name = read();
        }
        Assert.Equal(leaf.BizRef.FName, name);
    }
}
