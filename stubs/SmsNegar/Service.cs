// Replacement for the SmsNegar gateway's SOAP client (an outside server): keeps each message it takes in Service.Sent
// instead of calling the gateway, and answers from what it kept.
using System.Collections.Generic;

namespace Solvorio.Messenger.com.smsnegar.sms.www
{
    /// <summary>
    /// The gateway's web service. Sent is the gateway's outbox, shared by every client.
    /// </summary>
    public class Service
    {
        public static readonly List<SentSms> Sent = new List<SentSms>();

        /// <summary>
        /// Takes one message for the ";"-separated mobiles and answers its number in Sent, from 1. An empty user name
        /// or password is refused with -1 and nothing is kept. The options are taken and not used.
        /// </summary>
        public string SendSms(string user, string password, string text, string mobiles, string checkId, int option1, int option2,
            string option3, string option4, string option5, int option6, int option7, string option8, string option9)
        {
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
            {
                return "-1";
            }
            lock (Sent)
            {
                Sent.Add(new SentSms { User = user, Mobiles = mobiles.Split(';'), Text = text, CheckId = checkId });
                return Sent.Count.ToString();
            }
        }
    }

    /// <summary>
    /// One message the gateway took.
    /// </summary>
    public class SentSms
    {
        public string User { get; set; }
        public string[] Mobiles { get; set; }
        public string Text { get; set; }
        public string CheckId { get; set; }
    }
}
