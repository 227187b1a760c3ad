// 011.3: an e-mail with an inline image and an attachment goes to the SMTP server that the SMTPHOST/SMTPPORT settings
// name, here one on this machine (netDumbster).
using System.Text;
using System.Text.RegularExpressions;
using netDumbster.smtp;
using Solvorio.Common;
using Solvorio.Messenger;
using Xunit;

namespace Solvorio.Tests.P011;

[Collection("Program")]
public class Job011_3Tests
{
    [Fact]
    public void Job011_3()
    {
        using var server = SimpleSmtpServer.Start();
        Param.SetParam("SMTPHOST", "127.0.0.1");
        Param.SetParam("SMTPPORT", server.Configuration.Port.ToString());
        // The kernel (009) hands in the owner's name when it starts.
        AppConfig.OwnerName ??= () => "Test owner";

        var subject = "Job011_3 " + Guid.NewGuid();
        var mail = new CEmailMessage { Sender = "notifier@solvorio.test", Receiver = "user@solvorio.test", Subject = subject, MessageBody = "Monthly report" };
        mail.AttachmentList.Add(new Attachment { Name = "chart.png", FileExtension = ".png", Data = new byte[] { 137, 80, 78, 71 } });
        mail.AttachmentList.Add(new Attachment { Name = "note.txt", FileExtension = ".txt", Data = Encoding.UTF8.GetBytes("note") });
        mail.Send();

        var received = Assert.Single(server.ReceivedEmail);
        Assert.Equal("user@solvorio.test", received.ToAddresses.Single().Address);
        Assert.Equal("notifier@solvorio.test", received.FromAddress.Address);
        Assert.Contains(subject, received.Headers["Subject"]);
        // The HTML part is quoted-printable: its soft line breaks and "=3D" are undone here.
        var html = Regex.Replace(received.Data, "=\r?\n", "").Replace("=3D", "=");
        Assert.Contains("<div>Monthly report</div>", html);
        Assert.Contains("<img src =\"cid:content0\">", html);
        Assert.Contains("Content-ID: <content0>", received.Data);
        Assert.Equal("note", Assert.Single(received.MessageParts).BodyData);
    }
}
