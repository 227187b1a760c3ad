using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using IPE.SmsIrClient;
using IPE.SmsIrClient.Models.Results;
using Solvorio.Common;

namespace Solvorio.Messenger
{
    /// <summary>
    /// پیاده‌سازی کلاینت پیامک SMS.IR با استفاده از REST API
    /// </summary>
    public class CSMSIRMessenger : CSMSMessenger
    {
        /// <summary>
        /// API Key که از پنل SMS.IR دریافت می‌شود
        /// </summary>
        public string ApiKey { get; set; }

        /// <summary>
        /// شماره خط ارسال (اختیاری - در صورت عدم ست، اولین خط فعال استفاده می‌شود)
        /// </summary>
        public long? LineNumber { get; set; }

        public override void init()
        {
        }

        /// <summary>
        /// SMS.IR accepts only a positive line number; otherwise the first active line on the panel
        /// is used. sendSince becomes Unix seconds, for example 2020-01-01 00:00 UTC is 1577836800.
        /// </summary>
        public override void Send(CSMSMessage SMSMessage, DateTime? sendSince)
        {
            if (ApiKey.Empty())
            {
                throw new Exception("کلید API در تنظیمات سیستم (appConfig) یافت نشد.");
            }

            // فعال‌سازی TLS 1.2 برای اطمینان از برقراری ارتباط (به‌ویژه در .NET Framework قدیمی)
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            var receivers = new List<string>();

            if (!SMSMessage.Receiver.Empty() && !SMSMessage.IgnoreReciver)
            {
                receivers.Add(SMSMessage.NormalizeMobileNo(SMSMessage.Receiver));
            }

            if (!SMSMessage.CC.Empty())
            {
                var ccList = SMSMessage.CC.Split(',').Select(x => SMSMessage.NormalizeMobileNo(x.Trim()));
                receivers.AddRange(ccList);
            }

            if (receivers.Count == 0)
            {
                throw new Exception("هیچ شماره معتبری برای ارسال پیامک مشخص نشده است.");
            }

            try
            {
                // مقداردهی SmsIr با API Key
                var client = new SmsIr(ApiKey);

                // تعیین شماره خط
                long lineNumber;
                // A configured value of zero or less is treated as unset.
                if (LineNumber.HasValue && LineNumber.Value > 0)
                {
                    lineNumber = LineNumber.Value;
                }
                else
                {
                    // دریافت اولین خط فعال
                    lineNumber = GetDefaultLine(client);
                }

                // تبدیل sendSince به Unix Timestamp (ثانیه‌ای)
                int? sendDateTime = null;
                if (sendSince.HasValue)
                {
                    // A local DateTime is converted using its offset; a Utc DateTime is taken as
                    // it is.
                    sendDateTime = (int)new DateTimeOffset(sendSince.Value).ToUnixTimeSeconds();
                }

                // ارسال پیام انبوه (حتی اگر یک گیرنده باشد، متد BulkSend کار می‌کند)
                SmsIrResult<SendResult> response = client.BulkSend(
                    lineNumber: lineNumber,
                    messageText: SMSMessage.MessageBody,
                    mobiles: receivers.ToArray(),
                    sendDateTime: sendDateTime
                );

                // بررسی نتیجه
                if (response == null)
                {
                    SMSMessage.MessageStatus = EMessageStatus.Retry;
                    throw new Exception("پاسخی از سرویس پیامکی دریافت نشد.");
                }
                if (response.Status != 1)
                {
                    SMSMessage.MessageStatus = EMessageStatus.Retry;
                    throw new Exception($"ارسال پیامک ناموفق بود. شرح خطا: {response.Message}");
                }

                  //اگر موفق بود
                SMSMessage.MessageStatus = EMessageStatus.Sent;
            }
            catch (Exception ex)
            {
                // Every failure, including the API key and empty-receiver checks above being
                // repeated here, ends with status Retry and a rethrow. The original stack trace is
                // lost.
                SMSMessage.MessageStatus = EMessageStatus.Retry;
                throw new Exception($"خطا در ارسال پیامک از طریق SMS.IR : {ex.Message}");
            }
        }

        /// <summary>
        /// دریافت اولین خط فعال از پنل
        /// </summary>
        private long GetDefaultLine(SmsIr client)
        {
            var lines = client.GetLines();
            if (lines == null || lines.Data == null || lines.Data.Length == 0)
            {
                throw new Exception("هیچ خط فعالی در پنل SMS.IR یافت نشد.");
            }
            // This is the first entry in whatever order the panel returns its lines.
            return lines.Data[0];
        }
    }
}
