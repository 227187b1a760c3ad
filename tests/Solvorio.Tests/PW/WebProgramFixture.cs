// Starts the web program itself (024's Program, as the README's command does) on a free port of 127.0.0.1, through
// WebApplicationFactory with Kestrel. It runs in this test process, so AppConfig, HBFactory and the parts' managers are
// the singletons that ProgramFixture starts: whichever fixture comes first connects and loads them, once. The program
// maps no page of its own; a request that no endpoint takes runs OnRequest, as a page of the program would run.
// The "WebProgram" collection runs after the others, alone: its table watchers and messenger relay stay for the run.
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using MySqlConnector;
using Solvorio.AccessControl;
using Solvorio.Tests.P001;
using Solvorio.WebAuthentication.Repositories;
using WebCommon.SubscribeTableDependencies;
using Xunit;

namespace Solvorio.Tests.PW;

public sealed class WebProgramFixture : IDisposable
{
    private readonly WebApplicationFactory<Program> factory;

    public IServiceProvider Services { get; }
    public Uri BaseAddress { get; }
    public Func<HttpContext, Task> OnRequest { get; set; }

    public WebProgramFixture()
    {
        // Sessions that earlier tests left open go back to the pool once collected, so the table watchers' triggers
        // don't wait for their table locks (as in 009.14).
        GC.Collect();
        GC.WaitForPendingFinalizers();
        MySqlConnection.ClearAllPools();
        factory = new WebApplicationFactory<Program>().WithWebHostBuilder(b =>
            b.ConfigureServices(s => s.AddSingleton<IStartupFilter>(new Requests(this))));
        factory.UseKestrel(o => o.Listen(IPAddress.Loopback, 0));
        factory.StartServer();
        Services = factory.Services;
        BaseAddress = new Uri(Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First());
    }

    /// <summary>A new user signed in, and a token of it.</summary>
    public (CAppUser User, string Token) SignIn()
    {
        var login = Job001_1Tests.NewUser("web" + Guid.NewGuid().ToString("N").Substring(0, 12), "secret").LoginName;
        using var scope = Services.CreateScope();
        var repository = scope.ServiceProvider.GetRequiredService<IAuthRepository>();
        var user = repository.Login(login, "secret");
        return (user, repository.GenerateToken(user));
    }

    /// <summary>A SignalR client of the program's hub, not yet started.</summary>
    public HubConnection Hub(string token) => new HubConnectionBuilder()
        .WithUrl(new Uri(BaseAddress, "/SignalRHub"), o => o.AccessTokenProvider = () => Task.FromResult(token))
        .Build();

    public void Dispose()
    {
        foreach (var type in typeof(Program).Assembly.GetTypes().Where(t => typeof(ISubscribeTableDependency).IsAssignableFrom(t)))
            (Services.GetService(type) as ISubscribeTableDependency)?.SqlTableDependency?.Stop();
        factory.Dispose();
    }

    private sealed class Requests(WebProgramFixture fixture) : IStartupFilter
    {
        public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next) => app =>
        {
            next(app);
            app.Run(context => fixture.OnRequest?.Invoke(context) ?? Task.CompletedTask);
        };
    }
}

[CollectionDefinition("WebProgram", DisableParallelization = true)]
public class WebProgramCollection : ICollectionFixture<WebProgramFixture>
{
}
