// W.6: sign-in tokens. AuthRepository signs a user in, issues a JWT for it and resolves it back to the user; a request that carries
// it passes the [CalrenorAuthorize] scheme, and CalrenorRotateAccessTokenMiddleware hands out a new token while the
// login timer is set. A token that has run out, that another key signed or that was logged out is refused.
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using Solvorio.AccessControl;
using Solvorio.Tests.P001;
using Solvorio.WebAuthentication;
using Solvorio.WebAuthentication.Middleware;
using Solvorio.WebAuthentication.Repositories;
using Xunit;

namespace Solvorio.Tests.PW;

[Collection("Program")]
public class JobW_6Tests
{
    [Fact]
    public async Task JobW_6()
    {
        var services = new ServiceCollection().AddLogging();
        services.AddAuthentication(CalrenorAuthorizeAttribute.SchemeName)
            .AddScheme<AuthenticationSchemeOptions, CalrenorAuthenticationHandler>(CalrenorAuthorizeAttribute.SchemeName, null);
        services.AddScoped<IAuthRepository, AuthRepository>();
        var app = new ApplicationBuilder(services.BuildServiceProvider());
        app.UseAuthentication();
        app.UseMiddleware<CalrenorRotateAccessTokenMiddleware>();
        var pipeline = app.Build();
        async Task<string> request(string token)
        {
            var context = new DefaultHttpContext { RequestServices = app.ApplicationServices.CreateScope().ServiceProvider };
            context.Request.Headers.Authorization = "Bearer " + token;
            await pipeline(context);
            return context.Response.Headers.Authorization.ToString();
        }

        var login = Job001_1Tests.NewUser("w6" + Guid.NewGuid().ToString("N").Substring(0, 10), "secret").LoginName;
        var repository = new AuthRepository();
        var user = repository.Login(login, "secret");
        var timer = AccessMgr.Instance().UserApplicationTimer;
        repository.SetApplicationTimer(30);
        try
        {
            var token = repository.GenerateToken(user);
            Assert.True(repository.ValidateToken(token));
            Assert.Equal(user.LoginName, repository.GetUserNameByToken(token));

            AccessMgr.Instance().CurrentUser = null;
            var rotated = await request(token);
            Assert.NotEqual(token, rotated);
            Assert.Equal(user.ID, repository.GetUserID(rotated));
            Assert.Equal(user.ID, AccessMgr.Instance().CurrentUser.ID);

            string sign(string key, DateTime expires) => new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(
                claims: new[] { new Claim(JwtRegisteredClaimNames.NameId, user.ID.ToString()) },
                notBefore: expires.AddHours(-1), expires: expires, signingCredentials: new SigningCredentials(
                    new SymmetricSecurityKey(Encoding.UTF8.GetBytes(key)), SecurityAlgorithms.HmacSha256)));
            Assert.Null(repository.GetUserByToken(sign(user.AccessToken, DateTime.UtcNow.AddSeconds(-1))));
            var foreign = sign(Guid.NewGuid().ToString(), DateTime.UtcNow.AddHours(1));
            Assert.False(repository.ValidateToken(foreign));
            Assert.Equal("", await request(foreign));

            Assert.True(repository.LogOut(rotated));
            Assert.False(repository.ValidateToken(rotated));
        }
        finally
        {
            repository.SetApplicationTimer(timer);
        }
    }
}
