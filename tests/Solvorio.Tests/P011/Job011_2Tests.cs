// 011.2: an SMS goes through the gateway that Param SMSProvider picks, sent at once (three tries) or queued in the DB.
// The gateways are the replacements in stubs/, which keep what they take.
using IPE.SmsIrClient;
using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.Messenger.com.smsnegar.sms.www;
using Xunit;

namespace Solvorio.Tests.P011;

[Collection("Program")]
public class Job011_2Tests
{
    private const long PanelLine = 30004505000;

    private static string newMobile() => "912" + Random.Shared.Next(1000000, 9999999);

    // With the SMS.IR settings and no line set, the message goes from the panel's first line; a queued one is saved
    // waiting and not sent.
    [Fact]
    public void Job011_2()
    {
        Param.SetParam("SMSUSER", "9121112233");
        Param.SetParam("SMSPASS", "secret");
        Param.SetParam("SMSProvider", "smsir");
        Param.SetParam("SMSAPIKEY", "job011-key");
        Param.SetParam("SMSLINENUMBER", "");
        lock (SmsIr.Sent)
        {
            if (!SmsIr.Lines.Contains(PanelLine))
            {
                SmsIr.Lines.Insert(0, PanelLine);
            }
        }
        var sms = CSMSMessenger.Instance();
        Assert.IsType<CSMSIRMessenger>(sms);

        var mobile = newMobile();
        var text = "Job011_2 " + Guid.NewGuid();
        var msg = sms.NewSMSMsg("Test receiver", mobile, "", text);
        sms.SendInstantMessage(msg);
        Assert.Equal(EMessageStatus.Sent, msg.MessageStatus);
        Assert.Equal(1, msg.TryCount);
        var sent = Assert.Single(SmsIr.Sent, s => s.MessageText == text);
        Assert.Equal(new[] { "0" + mobile }, sent.Mobiles);
        Assert.Equal(PanelLine, sent.LineNumber);
        Assert.Equal(EMessageStatus.Sent, CPersistable.Get<CSMSMessage>(msg.ID).MessageStatus);

        var queued = sms.NewSMSMsg("Test receiver", mobile, "", text + " queued");
        sms.EnqueueMessage(queued);
        var stored = CPersistable.Get<CSMSMessage>(queued.ID);
        Assert.Equal(EMessageStatus.Waited, stored.MessageStatus);
        Assert.Equal(mobile, stored.Receiver);
        Assert.Equal("9121112233", stored.Sender);
        Assert.Equal(text + " queued", stored.MessageBody);
        Assert.DoesNotContain(SmsIr.Sent, s => s.MessageText == text + " queued");
    }

    // SmsNegar gets the receiver and the CC numbers in one message; a refused send is tried three times, then saved failed.
    [Fact]
    public void Job011_2_SmsNegar()
    {
        var mobile = newMobile();
        var text = "Job011_2 SmsNegar " + Guid.NewGuid();
        var sms = new CSMSNegarMessenger { User = "negar-user", Password = "secret" };
        var msg = sms.NewSMSMsg("Test receiver", mobile, "9120000001,09120000002", text);
        sms.SendInstantMessage(msg);
        Assert.Equal(EMessageStatus.Sent, msg.MessageStatus);
        var sent = Assert.Single(Service.Sent, s => s.Text == text);
        Assert.Equal(new[] { "0" + mobile, "09120000001", "09120000002" }, sent.Mobiles);

        var refusing = new CSMSNegarMessenger { User = "negar-user", Password = "" };
        var refused = refusing.NewSMSMsg("Test receiver", mobile, "", text + " refused");
        refusing.SendInstantMessage(refused);
        Assert.Equal(3, refused.TryCount);
        Assert.Equal(EMessageStatus.Failed, refused.MessageStatus);
        Assert.Null(refused.SentDateTime);
        Assert.Equal(EMessageStatus.Failed, CPersistable.Get<CSMSMessage>(refused.ID).MessageStatus);
        Assert.DoesNotContain(Service.Sent, s => s.Text == text + " refused");
    }

    // A gateway error on SMS.IR ends the tries at once: the UI is told, the message is saved failed and the error thrown.
    [Fact]
    public void Job011_2_SmsIrRefuses()
    {
        var alerts = new List<string>();
        EventHandler<UserMessageEventArgs> ui = (sender, e) => alerts.Add(e.Message);
        CMessengerMgr.Instance().UserMessage += ui;
        try
        {
            var sms = new CSMSIRMessenger { User = "job011-key", ApiKey = "job011-key", LineNumber = 1000 };
            var msg = sms.NewSMSMsg("Test receiver", newMobile(), "", "Job011_2 refused " + Guid.NewGuid());
            var ex = Assert.Throws<Exception>(() => sms.SendInstantMessage(msg));
            Assert.Contains("Line 1000 is not on the panel", ex.Message);
            Assert.Equal(ex.Message, Assert.Single(alerts));
            Assert.Equal(1, msg.TryCount);
            Assert.Equal(EMessageStatus.Failed, CPersistable.Get<CSMSMessage>(msg.ID).MessageStatus);
        }
        finally
        {
            CMessengerMgr.Instance().UserMessage -= ui;
        }
    }
}
