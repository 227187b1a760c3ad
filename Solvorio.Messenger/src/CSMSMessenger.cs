/*
 * Abstract SMS messenger. A single configured instance is chosen by the SMSProvider setting, and
 * the class validates messages and drives sending with retries. Providers implement Send and
 * report the outcome through MessageStatus. SendInstantMessage loops on that status and saves the
 * message whatever happens.
 */
using System;
using System.Text;

using Solvorio.Resource;
using Solvorio.Common;

namespace Solvorio.Messenger 
{
    public abstract class CSMSMessenger : CMessenger
    {
        private static CSMSMessenger instance;
        private static bool? hasSMSConfig;
        public string User { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// The configuration check runs once. When SMSUSER or SMSPASS is empty, Instance returns
        /// null. Once hasSMSConfig holds a value, construction is not tried again, so an exception
        /// leaves instance null for as long as the static fields last. One such exception is a
        /// non-numeric SMSLINENUMBER failing long.Parse.
        /// </summary>
        public static CSMSMessenger Instance() 
        {
            if (instance == null) 
            {

                if (CSMSMessenger.hasSMSConfig == null) 
                {
                    try 
                    {
                        CSMSMessenger.hasSMSConfig =
                                    !Param.GetParam("SMSUSER").Empty() &&
                                    !Param.GetParam("SMSPASS").Empty();

                        if (CSMSMessenger.hasSMSConfig == true) 
                        {
                            // "smsnegar" uses the user and password. Any other value, including
                            // "smsir" or an empty one, uses SMS.IR with the API key and an
                            // optional line number.
                            switch ((Param.GetParam("SMSProvider") ?? "").ToLower()) 
                            {
                                case "smsnegar":
                                    instance = new CSMSNegarMessenger
                                    {
                                        User = Param.GetParam("SMSUSER"),
                                        Password = Param.GetParam("SMSPASS")
                                    };
                                    break;

                                case "smsir":
                                default:
                                    instance = new CSMSIRMessenger
                                    {
                                        User = Param.GetParam("SMSUSER"),
                                        ApiKey = Param.GetParam("SMSAPIKEY"),
                                        LineNumber = Param.GetParam("SMSLINENUMBER").Empty()
                                            ? (long?)null
                                            : long.Parse(Param.GetParam("SMSLINENUMBER"))
                                    };
                                    break;
                            }

                            instance.init();
                        }
                    }
                    catch 
                    {
                        instance = null;
                    }
                }
            }
            return instance;
        }
        /// <summary>
        /// Builds and validates a message but does not save or send it.
        /// </summary>
        public CSMSMessage NewSMSMsg(string xReceiverName, string xReceiverNumber, string xCC, string xMessageBody, int xRefID = 0, bool xIgnoreReciver = false) 
        {
            var msg = new CSMSMessage 
            {
                Sender = User,
                ReceiverName = xReceiverName,
                Receiver = xReceiverNumber,
                CC = xCC,
                MessageBody = xMessageBody,
                RefID = xRefID,
                IgnoreReciver = xIgnoreReciver
            };
            Validate(msg);
            return msg;
        }


 
        public abstract void Send(CSMSMessage msg, DateTime? sendSince);

        /// <summary>
        /// Makes up to three attempts while the status is not Sent. For example, Retry, Retry, Sent
        /// ends with TryCount 3 and a sent time. A provider that throws leaves the loop at once:
        /// the alert is shown, the status becomes Failed and the exception is rethrown. The message
        /// is saved on every path.
        /// </summary>
        public override void SendInstantMessage(CMessengerMessage msg, object param = null) 
        {
            try
            {
                this.Validate(msg);

                msg.TryCount = 0;
                msg.MessageStatus = EMessageStatus.Sending;
                
                msg.Sender = this.User;

                while (msg.TryCount < 3 && msg.MessageStatus != EMessageStatus.Sent)
                {
                    msg.TryCount += 1;
                    // A param that is not a DateTime reaches Send as null.
                    this.Send(msg as CSMSMessage, param as DateTime? );                    
                }

                if (msg.MessageStatus != EMessageStatus.Sent)
                {
                    msg.MessageStatus = EMessageStatus.Failed;
                }
                else 
                {
                    msg.SentDateTime = CalrenorDateTime.ShamsiToday(true) + " " + CalrenorDateTime.Time();
                }

                return;
            }
            catch(Exception ex)
            {
                CMessengerMgr.Instance().ShowAlert(ex.Message);
                msg.MessageStatus = EMessageStatus.Failed;
                throw;
            }
            finally 
            {
                msg.Save();
            }
        }


        /// <summary>
        /// The receiver may be empty only when IgnoreReciver is set, and the body must never be
        /// empty.
        /// </summary>
        public override void Validate(CMessengerMessage msg) 
        {
            if (msg.Receiver.Empty() && !msg.IgnoreReciver) 
            {
                throw new Exception(
                    string.Format(
                        ResourceMgr.Instance().GetString("شماره گيرنده {0} وارد نشده است!\n"),
                        msg.ReceiverName));
            }
            if (msg.MessageBody.Empty()) 
            {
                throw new Exception(ResourceMgr.Instance().GetString("متن پيام وارد نشده است!"));
            }

        }

        
    }
}
