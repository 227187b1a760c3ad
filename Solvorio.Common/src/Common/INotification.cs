/*
 * Describes a notification's content and display settings: message, title texts, system, key,
 * icon, image, alert, auto-close and periodic flags, a get-only action collection and an attached
 * business object.
 */
using System.Drawing;

namespace Solvorio.Common
{
    public interface INotification
    {
        ViewActionCollection Actions { get; }
        bool Alert { get; set; }
        bool AutoClose { get; set; }
        bool HasTitle { get; set; }
        Image Icon { get; set; }
        Image Image { get; set; }
        bool IsPeriodic { get; set; }
        string Key { get; set; }
        string Message { get; set; }
        string ShowTitle { get; set; }
        string System { get; set; }
        string Title { get; set; }

        object BizObject { get; set; }
    }
}
