// Replacement for the SMS.IR gateway's client IPE.SmsIrClient (not served): keeps each message it takes in SmsIr.Sent
// instead of calling the gateway, and answers from what it kept.
using System.Collections.Generic;
using IPE.SmsIrClient.Models.Results;

namespace IPE.SmsIrClient
{
    /// <summary>
    /// The panel of the API key it is made with. Lines (the panel's sender lines) and Sent (its outbox) are shared by
    /// every client.
    /// </summary>
    public class SmsIr
    {
        public static readonly List<long> Lines = new List<long>();
        public static readonly List<SentSms> Sent = new List<SentSms>();
        private readonly string apiKey;

        public SmsIr(string apiKey)
        {
            this.apiKey = apiKey;
        }

        /// <summary>
        /// Takes one message for all the mobiles, to go at sendDateTime (Unix seconds) or now when null. A line that is
        /// not one of the panel's is refused with status 0 and nothing is kept; otherwise the status is 1.
        /// </summary>
        public SmsIrResult<SendResult> BulkSend(long lineNumber, string messageText, string[] mobiles, int? sendDateTime)
        {
            lock (Sent)
            {
                if (!Lines.Contains(lineNumber))
                {
                    return new SmsIrResult<SendResult> { Status = 0, Message = "Line " + lineNumber + " is not on the panel" };
                }
                Sent.Add(new SentSms { ApiKey = apiKey, LineNumber = lineNumber, MessageText = messageText, Mobiles = mobiles, SendDateTime = sendDateTime });
                return new SmsIrResult<SendResult> { Status = 1, Message = "Message " + Sent.Count + " taken", Data = new SendResult() };
            }
        }

        /// <summary>
        /// The panel's lines, in the order they were added.
        /// </summary>
        public SmsIrResult<long[]> GetLines()
        {
            lock (Sent)
            {
                return new SmsIrResult<long[]> { Status = 1, Data = Lines.ToArray() };
            }
        }
    }

    /// <summary>
    /// One message the gateway took.
    /// </summary>
    public class SentSms
    {
        public string ApiKey { get; set; }
        public long LineNumber { get; set; }
        public string MessageText { get; set; }
        public string[] Mobiles { get; set; }
        public int? SendDateTime { get; set; }
    }
}
