// W.1: the program starts. Program.cs runs ApplicationBuilderExtension's services and pipeline: AppConfig has read
// app.config, HBFactory is connected, the managers of the app.config Assembly list are loaded and WebDataMgr has started
// the modules; the hub refuses a client without a token, keeps the connection of one with a token under its user and
// drops it when the client leaves.
using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.WebData;
using WebCommon.Cache;
using WebSolvorio.Infrastracture;
using WebSolvorio.SubscribeTableDependencies;
using Microsoft.AspNetCore.SignalR.Client;
using Xunit;

namespace Solvorio.Tests.PW;

[Collection("WebProgram")]
public class JobW_1Tests(WebProgramFixture program)
{
    [Fact]
    public async Task JobW_1()
    {
        Assert.True(HBFactory.Instance().Connected);
        Assert.Contains(AppConfig.Instance().Assemblies, a => a.Name == "Solvorio.Book");
        Assert.True(AppConfig.Instance().UseBook);
        Assert.NotNull(WebDataMgr.Instance());
        Assert.NotNull(CBookMgr.Instance());
        Assert.NotNull(program.Services.GetRequiredService<SubscribeGenericDocTableDependency>().SqlTableDependency);
        Assert.NotNull(program.Services.GetRequiredService<CalrenorCacheService<Solvorio.Kernel.CFYear>>());

        using var http = new HttpClient { BaseAddress = program.BaseAddress };
        Assert.Equal(HttpStatusCode.Unauthorized, (await http.PostAsync("/SignalRHub/negotiate?negotiateVersion=1", null)).StatusCode);
        var (user, token) = program.SignIn();
        var hub = program.Hub(token);
        await hub.StartAsync();
        Assert.Equal("", await hub.InvokeAsync<string>("SetConnected", ""));
        Assert.Equal(hub.ConnectionId, SignalRHub.ConnectedUsers[user.LoginName]);
        await hub.DisposeAsync();
        for (var i = 0; i < 50 && SignalRHub.ConnectedUsers.ContainsKey(user.LoginName); i++)
            await Task.Delay(100);
        Assert.False(SignalRHub.ConnectedUsers.ContainsKey(user.LoginName));
    }
}
