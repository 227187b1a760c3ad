using Solvorio.Resource;

namespace Solvorio.Common {
    /// <summary>
    /// مدیریت پیغام هشدار
    /// </summary>
    public class Alert : Notification {
        /// <summary>
        /// The alert type also sets the icon and, when no title exists, the default title.
        /// </summary>
        private EAlertType alertType;

        /// <summary>
        /// سازنده
        /// </summary>
        public Alert() {
            // The defaults are to show a title and not close by itself; the parameter constructor
            // overwrites both.
            this.HasTitle = true;
            this.AutoClose = false;
        }

        /// <summary>
        /// سازنده
        /// </summary>
        /// <param name="type">نوع هشدار</param>
        /// <param name="message">متن پیغام</param>
        /// <param name="showDelegate">متد نمایش</param>
        /// <param name="showTitle">عنوان نمایش</param>
        /// <param name="autoClose">مشخص کننده بسته شدن پس از زمان معینی</param>
        /// <param name="hasTitle">مشخص کننده نمایش عنوان</param>
        public Alert(
            EAlertType type,
            string message,
            ShowDelegate showDelegate = null,
            string showTitle = null,
            bool autoClose = false,
            bool hasTitle = true
        ) : this() {
            // Setting AlertType first fills the title from the enum description before the other
            // values are assigned.
            this.AlertType = type;
            this.Message = message;
            this.Show = showDelegate;
            this.ShowTitle = showTitle;
            this.AutoClose = autoClose;
            this.HasTitle = hasTitle;
        }

        #region PROPERTIES

        /// <summary>
        /// نوع هشدار
        /// </summary>
        public EAlertType AlertType {
            get {
                return this.alertType;
            }
            set {
                this.alertType = value;
                // A title that is already set is never replaced when the type changes.
                if (this.Title == null)
                    this.Title = CalrenorOther.GetEnumDescription<EAlertType>(this.AlertType);

                this.Image = ResourceMgr.Instance().GetIcon(this.AlertType.ToString());
            }
        }
        #endregion

    }
}
