// W.4: the messenger relay. A confirmation that the program asks during a user's request (CMessengerMgr.ShowConfirm)
// reaches that user's SignalR connection of the window the request names, and the client's answer is what the program
// gets back.
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR.Client;
using Solvorio.Messenger;
using Xunit;

namespace Solvorio.Tests.PW;

[Collection("WebProgram")]
public class JobW_4Tests(WebProgramFixture program)
{
    [Fact]
    public async Task JobW_4()
    {
        var token = program.SignIn().Token;
        string asked = null;
        await using var hub = program.Hub(token);
        hub.On<string, string, string, string, string, string>("ChangedUserMessagesNotify", (message, type, result, title, options) =>
        {
            asked = message + " " + type;
            return "Yes";
        });
        await hub.StartAsync();
        await hub.InvokeAsync<string>("SetConnected", "w4");

        program.OnRequest = context => context.Response.WriteAsync(CMessengerMgr.Instance().ShowConfirm("W.4?").ToString());
        try
        {
            using var http = new HttpClient { BaseAddress = program.BaseAddress };
            using var request = new HttpRequestMessage(HttpMethod.Get, "/w4");
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            request.Headers.Add("CurrentWindowsName", "w4");
            Assert.Equal("True", await (await http.SendAsync(request)).Content.ReadAsStringAsync());
            Assert.Equal("W.4? Confirm", asked);
        }
        finally
        {
            program.OnRequest = null;
        }
    }
}
