// 011.1: alerts and confirmations reach whichever UI subscribed to CMessengerMgr's UserMessage, as a host does.
using Solvorio.Common;
using Solvorio.Messenger;
using Xunit;

namespace Solvorio.Tests.P011;

[Collection("Program")]
public class Job011_1Tests
{
    // app.config's Assembly line loaded CMessengerMgr (its settings are registered); each message reaches the subscriber,
    // whose answer is the result, and CloseAlerts closes what was shown once.
    [Fact]
    public void Job011_1()
    {
        Assert.True(Param.ParamConfigs.ContainsKey("SMSProvider"));
        var mgr = CMessengerMgr.Instance();
        var shown = new List<UserMessageEventArgs>();
        var answer = UserMessageResult.Yes;
        var closed = 0;
        EventHandler<UserMessageEventArgs> ui = (sender, e) =>
        {
            shown.Add(e);
            e.Result = answer;
            e.Close = () => closed++;
        };
        mgr.UserMessage += ui;
        try
        {
            mgr.ShowAlert("Saved");
            Assert.Equal(UserMessageType.Alert, shown[0].Type);
            Assert.Equal(AlertCloseOptions.AutoClose, shown[0].AlertOptions);

            answer = UserMessageResult.No;
            Assert.False(mgr.ShowConfirm("Delete the row?"));
            answer = UserMessageResult.Yes;
            Assert.True(mgr.ShowConfirm("Delete the row?"));
            Assert.False(shown[1].Cancelable);

            answer = UserMessageResult.Cancel;
            Assert.Equal(UserMessageResult.Cancel, mgr.ShowConfirm3State("Save the changes?"));
            Assert.True(shown[3].Cancelable);
            Assert.Equal(UserMessageType.Confirm, shown[3].Type);

            // An empty message is not shown.
            Assert.Equal(UserMessageResult.Cancel, mgr.ShowUserMessage("", UserMessageType.Confirm, false));
            Assert.Equal(4, shown.Count);

            mgr.CloseAlerts();
            Assert.Equal(4, closed);
            mgr.CloseAlerts();
            Assert.Equal(4, closed);
        }
        finally
        {
            mgr.UserMessage -= ui;
        }
    }
}
