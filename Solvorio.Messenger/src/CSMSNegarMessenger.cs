/*
 * SMS sender built on a web-service proxy. Send collects the receiver and the CC numbers into one
 * list and sends them in a single call. The numeric reply is turned into a status: negative means
 * Retry, anything else means Sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Messenger.com.smsnegar.sms.www;

namespace Solvorio.Messenger
{
    public class CSMSNegarMessenger : CSMSMessenger
    {
        private com.smsnegar.sms.www.Service ws;
        public override void init()
        {
        }

        public override void Send(CSMSMessage SMSMessage, DateTime? sendSince)
        {
            // The service proxy is created on first use and reused afterwards.
            if (this.ws == null)
            {
                this.ws = new com.smsnegar.sms.www.Service();
            }

            var receivers = new List<string>();
            if (!SMSMessage.Receiver.Empty() && !SMSMessage.IgnoreReciver)
            {
                receivers.Add(SMSMessage.NormalizeMobileNo(SMSMessage.Receiver));
            }

            if (!SMSMessage.CC.Empty())
            {
                // CC entries are not trimmed here, but NormalizeMobileNo strips the spaces anyway.
                foreach (var x in SMSMessage.CC.Split(','))
                {
                    receivers.Add(SMSMessage.NormalizeMobileNo(x));
                }
            }

            if (receivers.Count == 0)
                throw new Exception("Undefined Receiver Or CC");

            // Numbers are joined with ";" and the message ID goes in as text. The reply must parse
            // as a long, or this throws.
            var res = long.Parse(this.ws.SendSms
                (
                     this.User,
                     this.Password,
                     SMSMessage.MessageBody,
                     string.Join(";", receivers),
                     "" + SMSMessage.ID,
                     1,
                     2,
                     null,
                     "yazd",
                     null,
                     1,
                     1,
                     null,
                     null
                ));

            if (res < 0)
            {
                SMSMessage.MessageStatus = EMessageStatus.Retry;
                return;
            }
            SMSMessage.MessageStatus = EMessageStatus.Sent;

        }

    }
}
