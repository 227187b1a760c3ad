// The web program: the services and pipeline of ApplicationBuilderExtension in their order (AddCalrenorBizServices
// reads app.config from the program's folder through AppConfig and connects the database), the sign-in scheme of
// [CalrenorAuthorize] with its token rotation, and the hub at /SignalRHub. The README's start command runs it.
using System.Text;
using Microsoft.AspNetCore.Authentication;
using Solvorio.WebAuthentication;
using Solvorio.WebAuthentication.Middleware;
using Solvorio.WebAuthentication.Repositories;
using WebSolvorio.Infrastracture;

// The code pages that ExcelDataReader reads old Excel files in.
Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddCalrenorSignalR();
builder.Services.AddCalrenorBizServices();
builder.Services.AddCalrenorTableDependencyServices();
builder.Services.AddCalrenorCacheServices();
builder.Services.AddScoped<IAuthRepository, AuthRepository>();
builder.Services.AddAuthentication(CalrenorAuthorizeAttribute.SchemeName)
    .AddScheme<AuthenticationSchemeOptions, CalrenorAuthenticationHandler>(CalrenorAuthorizeAttribute.SchemeName, null);

var app = builder.Build();
app.UseAuthentication();
app.UseAuthorization();
app.UseMiddleware<CalrenorRotateAccessTokenMiddleware>();
app.UseCalrenorMessanger();
app.UseCalrenorTableDependency();
app.UseCalrenorCacheServices();
app.MapHub<SignalRHub>("/SignalRHub");
app.Run();
