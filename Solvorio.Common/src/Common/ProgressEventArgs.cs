namespace Solvorio.Common {
    /// <summary>
    /// رویدادهای پیشرفت
    /// </summary>
    public class ProgressEventArgs: System.ComponentModel.CancelEventArgs {
        private EProgressType progressType;
        private string typeTitle;

        /// <summary>
        /// سازنده
        /// </summary>
        public ProgressEventArgs() {
            // The parameterless constructor gives a Log event that is neither complete nor shown.
            this.Cancel = false;
            this.Complete = false;
            this.ProgressType = EProgressType.Log;
            this.ShowMessage = false;
        }

        /// <summary>
        /// سازنده
        /// </summary>
        /// <param name="message">متن پیغام</param>
        /// <param name="type">نوع پیشرفت</param>
        /// <param name="showMessage">مشخص کننده نمایش پیغام</param>
        public ProgressEventArgs(
            string message,
            EProgressType type = EProgressType.Log, 
            bool showMessage = false
        ) {
            this.Message = message;
            this.ProgressType = type;
            // Confirm events always show their message, whatever showMessage says.
            this.ShowMessage = showMessage || type == EProgressType.Confirm;
        }

        #region PROPERTIES

        /// <summary>
        /// نوع رویداد
        /// </summary>
        public EProgressType ProgressType {
            get { return this.progressType; }
            set { this.progressType = value; }
        }

        /// <summary>
        /// درصد پیشرفت
        /// 0-100
        /// </summary>
        public int ProgressValue { get; set; }

        /// <summary>
        /// عنوان وضعیت
        /// </summary>
        public string StatusTitle { get; set; }

        /// <summary>
        /// عنوان نوع
        /// </summary>
        public string TypeTitle {
                    get { 
            // With no custom title set, this falls back to the enum name, since no setter exists
            // for typeTitle.
            return string.IsNullOrEmpty(this.typeTitle) ? 
                        this.progressType.ToString() : 
                        this.typeTitle; 
                    }
        }

        /// <summary>
        /// متن پیغام
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// مشخص کننده نمایش پیغام
        /// </summary>
        public bool ShowMessage { get; set; }

        /// <summary>
        /// پیغام
        /// </summary>
        public INotification Notification { get; set; }

        /// <summary>
        /// مشخص کننده آغاز
        /// </summary>
        public bool Start { get; set; }

        /// <summary>
        /// مشخص کننده پایان
        /// </summary>
        public bool Complete { get; set; }

        /// <summary>
        /// مشخص کننده خطا
        /// </summary>
        public bool Error => this.progressType == EProgressType.Error;
        #endregion

    }
}
