/*
 * Persistable base message shared by the email and SMS types. It holds the sender, receiver, CC,
 * body, retry count and status.
 */
using System.Text;
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Messenger
{
    public abstract class CMessengerMessage : CPersistable
    {
        private string _CreateDateTime;

        public string Sender { get; set; }
        public string ReceiverName { get; set; }
        public string Receiver { get; set; }
        public string CC { get; set; }
        public string MessageBody { get; set; }
        public int TryCount { get; set; }
        public string CreateDateTime { 
            get 
            {
                // On first read, when the date has not been set, the creation date is stamped from
                // the current Shamsi date and time. It then stays fixed unless it is assigned.
                return this._CreateDateTime ?? (this._CreateDateTime = CalrenorDateTime.ShamsiToday() + " " + CalrenorDateTime.Time());
            }
            set 
            {
                this._CreateDateTime = value;
            }
        }
        public string SentDateTime { get; set; }

        public EMessageStatus MessageStatus { get; set; }

        public string MessageStatusTitle { 
            get 
            {
                return GetFarsiMessageStatus((int)MessageStatus);
            }            
        }

        public int RefID { get; set; }
        /// <summary>
        /// When true, the SMS validation and senders skip Receiver and deliver only to CC.
        /// </summary>
        public bool IgnoreReciver { get;  set; }

        /// <summary>
        /// Maps a status to its localized title through ResourceMgr. Any value outside the five
        /// handled statuses yields an empty string.
        /// </summary>
        public static string GetFarsiMessageStatus(int i)
        {
            switch ((EMessageStatus)i)
            {
                case EMessageStatus.Sending:
                    return ResourceMgr.Instance().GetString("در حال ارسال");   
                case EMessageStatus.Retry:
                    return ResourceMgr.Instance().GetString("ارسال مجدد ");
                case EMessageStatus.Sent:
                    return ResourceMgr.Instance().GetString("ارسال موفق");
                case EMessageStatus.Failed:
                    return ResourceMgr.Instance().GetString("ارسال ناموفق");
                case EMessageStatus.Waited:
                    return ResourceMgr.Instance().GetString("در صف انتظار");

            }
            return "";
        }

        public abstract string NormalizeReceiver { get; }

    }
}
