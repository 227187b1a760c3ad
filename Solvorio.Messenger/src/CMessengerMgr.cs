/*
 * Singleton hub for the messaging module. It exposes the SMS messenger, declares the configuration
 * keys the senders read, and routes alerts, confirmations and async tasks to whichever UI has
 * subscribed to its events. Each shown dialog's arguments are kept so that CloseAlerts can later
 * close them all. Calls that raise events throw when no handler is attached, so the UI side must
 * subscribe first.
 */
using System;
using System.Collections.Generic;

using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Messenger
{
    public class CMessengerMgr
    {
        /// <summary>
        /// Every read defers to CSMSMessenger.Instance, which returns null when SMS settings are
        /// missing or construction failed.
        /// </summary>
        public CSMSMessenger SMSMessenger {
            get {
                return CSMSMessenger.Instance();
            }
        }
        private static CMessengerMgr instance;

        private readonly List<UserMessageEventArgs> alertsOptions = new List<UserMessageEventArgs>();
        private string smscc;

        public static CMessengerMgr Instance() 
        {
            // Created on the first call and reused afterwards.
            return instance ?? (instance = new CMessengerMgr());
        }

        public CMessengerMgr() 
        {
        }
        public static void PreUpdateSchema() 
        {
        }
        public void UpdateSchema() 
        {           
        }
        /// <summary>
        /// Keys and defaults read by CSMSMessenger.Instance (the SMS keys) and CEmailMessage
        /// (SMTPHOST, SMTPPORT). The defaults point email at smtp.gmail.com on port 587.
        /// </summary>
        public static ParamConfig[] GetParams() 
        {
            return new[] 
            {
                   new ParamConfig(
                       key:"SMSUSER",
                       name:"نام كاربري ارسال پيامك",
                       description:"برای اس ام اس آی آر شماره موبايل مالك پانل بدون صفر است",
                       value:""),
                new ParamConfig(
                    key:"SMSPASS", 
                    name: "رمز ارسال پيامك"),

                  new ParamConfig(
                    key:"SMSProvider", 
                    name: "ارائه كننده پانل پيامك",
                    description:"smsir يا  smsnegar",
                    value:"smsir"),

                  new ParamConfig(
                    key:"SMSCC", 
                    name: "جهت ارسال رونوشت پيامك",
                    description:"شماره موبايلهاي مورد نظر با جدا كننده كاما", 
                    value:""),

                  new ParamConfig(
                    key:"SMSAPIKEY",
                    name:"کلید API برای SMS.IR",
                    description:"در صورت استفاده از SMS.IR (نسخه REST)، مقدار API Key دریافتی از پنل در این قسمت وارد شود.",
                    value:""),

                  new ParamConfig(
                    key:"SMSLINENUMBER",
                    name:"شماره خط ارسال در SMS.IR",
                    description:"شماره خط فعال خریداری\u200Cشده در پنل SMS.IR (در صورت خالی بودن، اولین خط فعال پنل استفاده می\u200Cشود).",
                    value:""),

                  new ParamConfig(
                    key:"SMTPHOST",
                    name:"سرور ارسال ایمیل",
                    value:"smtp.gmail.com"),

                  new ParamConfig(
                    key:"SMTPPORT",
                    name:"درگاه سرور ارسال ایمیل",
                    value:"587")
            };
        }

        public event EventHandler<UserMessageEventArgs> UserMessage;
        public event EventHandler<AsyncTask> OnRegisterAsyncTask;

        public string SMSCC
        {
            get
            {
                if (this.smscc != null) 
                {
                    return this.smscc;
                }
                // The value is cached once read. If the setting comes back null, it is read again
                // on the next access.
                return this.smscc = Param.GetParam("SMSCC");
            }
        }
        public void ShowAlert(string message, AlertCloseOptions alertOptions = AlertCloseOptions.AutoClose)
        {
            this.ShowUserMessage(message, UserMessageType.Alert, false, alertOptions);
        }

        public bool ShowConfirm(string message)
        {
            // True only for Yes. No, Cancel, and the Cancel returned for an empty message all give
            // false.
            return this.ShowUserMessage(message, UserMessageType.Confirm, false, AlertCloseOptions.AutoClose) == UserMessageResult.Yes;
        }

        public UserMessageResult ShowConfirm3State(string message)
        {
            return this.ShowUserMessage(message, UserMessageType.Confirm, true, AlertCloseOptions.AutoClose);
        }

        /// <summary>
        /// An empty message returns Cancel without raising the event. Otherwise the handler runs
        /// synchronously and must fill Result before this returns. The arguments are kept so that
        /// CloseAlerts can reach their Close action.
        /// </summary>
        public UserMessageResult ShowUserMessage(string message, UserMessageType type, bool cancelable, AlertCloseOptions alertOptions = AlertCloseOptions.AutoClose)
        {
            if (message.Empty())
            {
                return UserMessageResult.Cancel;
            }

            var args = new UserMessageEventArgs(message, type, cancelable, alertOptions);
            this.InvokeUserMessage(args);
            this.alertsOptions.Add(args);
            return args.Result;
        }

        /// <summary>
        /// An exception from one Close is swallowed, so every remaining alert still gets its Close
        /// attempt before the list is cleared.
        /// </summary>
        public void CloseAlerts()
        {
            foreach (var alertOptions in alertsOptions)
            {
                try
                {
                    alertOptions.Close?.Invoke();
                }
                catch
                {
                }
            }
            this.alertsOptions.Clear();
        }
        /// <summary>
        /// Throws when nothing has subscribed to UserMessage.
        /// </summary>
        public void InvokeUserMessage(UserMessageEventArgs e)
        {
            if(UserMessage ==null)
            {
                throw new Exception("رويداد پرسش از کاربر هندل نشده است. متد سازنده مسنجر وين بايد يک بار فراخوانی شود".Translate());
            }
            UserMessage(this, e);
        }
        /// <summary>
        /// Throws when nothing has subscribed to OnRegisterAsyncTask.
        /// </summary>
        public void RegisterAsyncTask(AsyncTask t)
        {
            if(OnRegisterAsyncTask == null)
            {
                throw new Exception("رويداد نمايش نوار پيشرفت هندل نشده است. متد سازنده مسنجر وين بايد يک بار فراخوانی شود".Translate());
            }
            OnRegisterAsyncTask(this, t);
        }

    }
    /// <summary>
    /// Carries one prompt to the UI handler. The handler writes the answer into Result and may set
    /// Close so the prompt can be dismissed later.
    /// </summary>
    public class UserMessageEventArgs:EventArgs
    {
        public UserMessageEventArgs(string message, UserMessageType type = UserMessageType.Alert, bool cancelable = false, AlertCloseOptions alertOptions = AlertCloseOptions.AutoClose, Action close = null) 
        {
            Message = message;
            Cancelable = cancelable;
            AlertOptions = alertOptions;
            Type = type;
            Close = close;
        }
        public string Title { get; set; }
        public string Message { get; set; }
        public bool Cancelable { get; set; }
        public AlertCloseOptions AlertOptions { get; set; }
        public UserMessageType Type { get; set; }
        public UserMessageResult Result { get; set; }
        public Action Close;
    }
}
