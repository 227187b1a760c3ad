// W.5: a cache is cleared when its table changes. The program ties CalrenorCacheService<CFYear> to 024's FYear
// subscription (UseSqlTableDependency, UseCalrenorCache); saving the fiscal year's row reaches it through the
// SqlTableDependency replacement, which empties the cached list, and the next read has the saved value.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Solvorio.Common;
using Solvorio.Kernel;
using WebCommon;
using WebCommon.Cache;
using WebSolvorio.Infrastracture.SubscribeTableDependencies;
using Xunit;

namespace Solvorio.Tests.PW;

[Collection("Program")]
public class JobW_5Tests
{
    [Fact]
    public async Task JobW_5()
    {
        var services = new ServiceCollection();
        services.AddSingleton<SubscribeFYearTableDependency>();
        services.AddSingleton<CalrenorCacheService<CFYear>>();
        var app = new ApplicationBuilder(services.BuildServiceProvider());
        app.UseSqlTableDependency<SubscribeFYearTableDependency>(HBFactory.Instance().ConnectionString());
        app.UseCalrenorCache<CFYear, SubscribeFYearTableDependency, CalrenorCacheService<CFYear>>();
        var subscription = app.ApplicationServices.GetRequiredService<SubscribeFYearTableDependency>();
        try
        {
            var cache = app.ApplicationServices.GetRequiredService<CalrenorCacheService<CFYear>>();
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
        finally
        {
            subscription.SqlTableDependency?.Stop();
        }
    }
}
