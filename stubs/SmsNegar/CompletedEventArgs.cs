// Plain stand-ins for the SmsNegar gateway's completion-event arguments that Reference.cs's delegates name; nothing raises or reads them.
using System.ComponentModel;

namespace Solvorio.Messenger.com.smsnegar.sms.www
{
    public abstract class CompletedEventArgs : AsyncCompletedEventArgs
    {
        protected CompletedEventArgs() : base(null, false, null) { }
    }

    public class ActivateCentralCompletedEventArgs : CompletedEventArgs { }
    public class ApikeyActivateCentralCompletedEventArgs : CompletedEventArgs { }
    public class ApikeyChangeReceiveNoCompletedEventArgs : CompletedEventArgs { }
    public class ApikeyDeleteReceivedMessagesCompletedEventArgs : CompletedEventArgs { }
    public class ApikeyGetDeliveryCompletedEventArgs : CompletedEventArgs { }
    public class ApikeyGetDeliveryWithGetidCompletedEventArgs : CompletedEventArgs { }
    public class ApikeyGetMessageDelivery1to1CompletedEventArgs : CompletedEventArgs { }
    public class ApikeyGetMessageDelivery1to1V2CompletedEventArgs : CompletedEventArgs { }
    public class ApikeyGetNumberCompletedEventArgs : CompletedEventArgs { }
    public class ApikeyGetReciveMessagein7arrayCompletedEventArgs : CompletedEventArgs { }
    public class ApikeyGetuserInfoCompletedEventArgs : CompletedEventArgs { }
    public class ApikeyReceiveSmsCompletedEventArgs : CompletedEventArgs { }
    public class ApikeyReceivesmsLowLevelCompletedEventArgs : CompletedEventArgs { }
    public class ApikeySENDVERIFICATIONCODECompletedEventArgs : CompletedEventArgs { }
    public class ApikeySantralConfigCompletedEventArgs : CompletedEventArgs { }
    public class ApikeySendSms1To1CompletedEventArgs : CompletedEventArgs { }
    public class ApikeySendSmsCompletedEventArgs : CompletedEventArgs { }
    public class ApikeySendsmsphonebookCompletedEventArgs : CompletedEventArgs { }
    public class ApikeyaddinphonebookCompletedEventArgs : CompletedEventArgs { }
    public class ApikeychargeuserCompletedEventArgs : CompletedEventArgs { }
    public class ApikeygetMessageIds1to1CompletedEventArgs : CompletedEventArgs { }
    public class ChangePasswordCompletedEventArgs : CompletedEventArgs { }
    public class ChangeReceiveNoCompletedEventArgs : CompletedEventArgs { }
    public class CheckDeliverFromServerCompletedEventArgs : CompletedEventArgs { }
    public class CreateLinkLoginCompletedEventArgs : CompletedEventArgs { }
    public class DeleteReceivedMessagesCompletedEventArgs : CompletedEventArgs { }
    public class ForgetPasswordCompletedEventArgs : CompletedEventArgs { }
    public class GenerateApiKeyCompletedEventArgs : CompletedEventArgs { }
    public class GetDeliveryCompletedEventArgs : CompletedEventArgs { }
    public class GetDeliveryWithGetidCompletedEventArgs : CompletedEventArgs { }
    public class GetMessageDelivery1to1CompletedEventArgs : CompletedEventArgs { }
    public class GetMessageDelivery1to1V2CompletedEventArgs : CompletedEventArgs { }
    public class GetMessageLengthCompletedEventArgs : CompletedEventArgs { }
    public class GetNumberCompletedEventArgs : CompletedEventArgs { }
    public class GetReciveMessagein7arrayCompletedEventArgs : CompletedEventArgs { }
    public class GetUnicodeMessageCompletedEventArgs : CompletedEventArgs { }
    public class GetuserInfoCompletedEventArgs : CompletedEventArgs { }
    public class GetuserInfooldCompletedEventArgs : CompletedEventArgs { }
    public class ReceiveSmsCompletedEventArgs : CompletedEventArgs { }
    public class ReceivesmsLowLevelCompletedEventArgs : CompletedEventArgs { }
    public class SENDVERIFICATIONCODECompletedEventArgs : CompletedEventArgs { }
    public class SantralConfigCompletedEventArgs : CompletedEventArgs { }
    public class SantralDataCompletedEventArgs : CompletedEventArgs { }
    public class SendSms1To1CompletedEventArgs : CompletedEventArgs { }
    public class SendSmsCompletedEventArgs : CompletedEventArgs { }
    public class SendSmsShortCompletedEventArgs : CompletedEventArgs { }
    public class SendsmsphonebookCompletedEventArgs : CompletedEventArgs { }
    public class ShowErrorCompletedEventArgs : CompletedEventArgs { }
    public class addinphonebookCompletedEventArgs : CompletedEventArgs { }
    public class chargeuserCompletedEventArgs : CompletedEventArgs { }
    public class getMessageIds1to1CompletedEventArgs : CompletedEventArgs { }
    public class mehrafrazDeliveryCompletedEventArgs : CompletedEventArgs { }
}
