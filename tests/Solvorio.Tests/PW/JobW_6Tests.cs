// W.6: sign-in tokens. AuthRepository signs a user in, issues a JWT for it and resolves it back to the user; a request to the
// started program that carries it passes the [CalrenorAuthorize] scheme and runs as that user, while requests of other
// users run at once, and CalrenorRotateAccessTokenMiddleware hands out a new token while the login timer is set. A token
// that has run out, that another key signed or that was logged out is refused, and its request runs as no user.
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using Solvorio.AccessControl;
using Solvorio.Tests.P001;
using Solvorio.WebAuthentication.Repositories;
using Xunit;

namespace Solvorio.Tests.PW;

[Collection("WebProgram")]
public class JobW_6Tests(WebProgramFixture program)
{
    [Fact]
    public async Task JobW_6()
    {
        using var http = new HttpClient { BaseAddress = program.BaseAddress };
        Task<HttpResponseMessage> request(string path, string token)
        {
            var message = new HttpRequestMessage(System.Net.Http.HttpMethod.Get, path);
            message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return http.SendAsync(message);
        }
        // A's request reads its user once B's request has run.
        var bDone = new TaskCompletionSource();
        program.OnRequest = async context =>
        {
            if (context.Request.Path == "/a")
                await bDone.Task;
            await context.Response.WriteAsync(AccessMgr.Instance().CurrentUser?.LoginName ?? "");
        };
        var (user, token) = program.SignIn();
        var other = program.SignIn();
        var repository = new AuthRepository();
        var timer = AccessMgr.Instance().UserApplicationTimer;
        repository.SetApplicationTimer(30);
        try
        {
            Assert.True(repository.ValidateToken(token));
            Assert.Equal(user.LoginName, repository.GetUserNameByToken(token));

            var a = request("/a", token);
            Assert.Equal(other.User.LoginName, await (await request("/b", other.Token)).Content.ReadAsStringAsync());
            bDone.SetResult();
            var response = await a;
            Assert.Equal(user.LoginName, await response.Content.ReadAsStringAsync());
            var rotated = response.Headers.GetValues("Authorization").Single();
            Assert.NotEqual(token, rotated);
            Assert.Equal(user.ID, repository.GetUserID(rotated));

            string sign(string key, DateTime expires) => new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(
                claims: new[] { new Claim(JwtRegisteredClaimNames.NameId, user.ID.ToString()) },
                notBefore: expires.AddHours(-1), expires: expires, signingCredentials: new SigningCredentials(
                    new SymmetricSecurityKey(Encoding.UTF8.GetBytes(key)), SecurityAlgorithms.HmacSha256)));
            Assert.Null(repository.GetUserByToken(sign(user.AccessToken, DateTime.UtcNow.AddSeconds(-1))));
            var foreign = sign(Guid.NewGuid().ToString(), DateTime.UtcNow.AddHours(1));
            Assert.False(repository.ValidateToken(foreign));
            response = await request("/c", foreign);
            Assert.Equal("", await response.Content.ReadAsStringAsync());
            Assert.False(response.Headers.Contains("Authorization"));

            Assert.True(repository.LogOut(rotated));
            Assert.False(repository.ValidateToken(rotated));
        }
        finally
        {
            program.OnRequest = null;
            repository.SetApplicationTimer(timer);
        }
    }

    // The users' list and a user with two roles, read through the repository and serialised after the call as the client
    // receives them; the user's roles come along when asked for.
    [Fact]
    public async Task JobW_6_Users()
    {
        var id = Guid.NewGuid().ToString("N")[..8];
        var roles = new[] { "A", "B" }.Select(n =>
        {
            var role = CRole.New();
            role.Name = n + id;
            role.SubSystem = "W6" + id;
            role.Save();
            return role;
        }).ToArray();
        var user = Job001_1Tests.NewUser("w6" + id, "secret", roles);
        using var scope = program.Services.CreateScope();
        var repository = scope.ServiceProvider.GetRequiredService<IAuthRepository>();
        var list = JsonSerializer.SerializeToElement((await repository.GetUsers()).Select(u => repository.ConvertUserToViewModel(u)));
        Assert.Contains(list.EnumerateArray(), u => u.GetProperty("LoginName").GetString() == user.LoginName);
        var read = JsonSerializer.SerializeToElement(repository.ConvertUserToViewModel(await repository.GetUser(user.ID)));
        Assert.False(read.GetProperty("IsAdmin").GetBoolean());
        read = JsonSerializer.SerializeToElement(repository.ConvertUserToViewModel(await repository.GetUser(user.ID, true), true));
        Assert.Equal(roles.Select(r => r.Name), read.GetProperty("Roles").EnumerateArray().Select(r => r.GetProperty("Name").GetString()).Order());
    }
}
