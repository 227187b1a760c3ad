/*
 * Holds one comment read from or sent to a ticket API, plus a static map from ticket id to the
 * last chat time, stored as a string. The map is shared by every caller in the process and lives
 * as long as the process.
 */
namespace Solvorio.AccessControl
{
    using System.Collections.Generic;

    public class ApiComment
    {
        /// <summary>
        /// Keyed by ticket id; the values are kept exactly as given to SetLastChatTime.
        /// </summary>
        private static Dictionary<string, string> lastChatTime { get; set; } = new Dictionary<string, string>();
        public static string GetLastChatTime(string ticketId)
        {
            // An unknown id yields an empty string rather than an exception.
            if (!lastChatTime.ContainsKey(ticketId))
                return "";

            return lastChatTime[ticketId];
        }
        public static string SetLastChatTime(string ticketId, string time)
        {
            // The indexer adds a new entry or overwrites an existing one, and the stored time is
            // returned.
            return lastChatTime[ticketId] = time;
        }
        public string ApiId { get; set; }
        public string Messeage { get; set; }
        public string CreatedTime { get; set; }
        public string ResourceType { get; set; }
        /// <summary>
        /// مالک موجودیت
        /// </summary>
        public string OwnerPerson { get; set; }
        /// <summary>
        /// شماره مالک موجودیت
        /// </summary>
        public string OwnerID { get; set; }
        #region Constructor
        public ApiComment()
        {
        }
        #endregion

    }
}
