// W.5: a cache is cleared when its table changes. The started program ties CalrenorCacheService<CFYear> to 024's FYear
// subscription (UseCalrenorTableDependency, UseCalrenorCacheServices); saving the fiscal year's row reaches it through the
// SqlTableDependency replacement, which empties the cached list, and the next read has the saved value.
using Microsoft.Extensions.DependencyInjection;
using Solvorio.Kernel;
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
}
