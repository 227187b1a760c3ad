// Notification: a message shown to the user, with its title, icon and actions (base of Alert).
using System.Drawing;

namespace Solvorio.Common
{
    public class Notification : INotification
    {
        private ViewActionCollection actions;
        /// <summary>
        /// Made on first use: its actions are WinForms-bound, which a web host can't load.
        /// </summary>
        public ViewActionCollection Actions => actions ?? (actions = new ViewActionCollection());
        public bool Alert { get; set; }
        public bool AutoClose { get; set; }
        public bool HasTitle { get; set; }
        public Image Icon { get; set; }
        public Image Image { get; set; }
        public bool IsPeriodic { get; set; }
        public string Key { get; set; }
        public string Message { get; set; }
        public string ShowTitle { get; set; }
        public string System { get; set; }
        public string Title { get; set; }
        public object BizObject { get; set; }

        /// <summary>
        /// Called by the host that shows the notification, when set.
        /// </summary>
        public ShowDelegate Show { get; set; }
    }
}
