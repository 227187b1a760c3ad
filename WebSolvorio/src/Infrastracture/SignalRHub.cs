/*
 * Authorized SignalR hub that broadcasts document-change notices and keeps a map from user name
 * plus window name to connection id. Clients register and unregister themselves through
 * SetConnected and SetDisconnected. When a connection drops, the framework's disconnect callback
 * removes the entry for the bare user name.
 */
using WebSolvorio.Infrastracture;

namespace WebSolvorio.Infrastracture
{
    using Solvorio.WebAuthentication;
    using Solvorio.WebAuthentication.Repositories;
    using Microsoft.AspNetCore.SignalR;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Hub Class
    /// </summary>
    /// <seealso cref="Microsoft.AspNetCore.SignalR.Hub" />
    [CalrenorAuthorize]
    public class SignalRHub : Hub<ISignalRHub>
    {
        private readonly IAuthRepository _authRepository;

        public SignalRHub(IAuthRepository authRepository)
        {
            _authRepository = authRepository;
        }
        
        /// <summary>
        /// Static because SignalR creates a hub instance for each call, so an instance field would
        /// not outlive one invocation. Dictionary is not thread-safe, so every access, including
        /// from other classes, has to lock on it.
        /// </summary>
        public static Dictionary<string, string> ConnectedUsers = new Dictionary<string, string>();

        /// <summary>
        /// Notifies all connected clients that documents have changed
        /// </summary>
        public async Task ChangedDocsNotify(string DocType = "", int ID = 0, int RefDocID = 0, string ClassName = "")
        {
            // The arguments are ignored: every client, including the caller, receives the same
            // parameterless notice.
            await Clients.All.ChangedDocsNotify();
        }

        public void OnConnected(string xWindowsName = "")
        {
            var connectionId = Context.ConnectionId;
            // The key is the user's name, resolved from the token that the identity names, plus the window.
            var userKey = _authRepository.GetUserNameByToken(Context.User.Identity.Name) + xWindowsName;
            // The indexer overwrites, so the newest connection for a key wins; user "u1" with
            // window "W2" is stored under "u1W2".
            lock (ConnectedUsers)
            {
                ConnectedUsers[userKey] = connectionId;
            }
        }

        public string SetConnected(string xWindowsName)
        {
            OnConnected(xWindowsName);
            return "";
        }

        public string SetDisconnected()
        {
            // Passes no window name, so only the bare user-name entry is removed and
            // window-suffixed entries stay.
            OnDisconnected();
            return "";
        }

        public void OnDisconnected(string xWindowsName = "")
        {
            var connectionId = Context.ConnectionId;
            var userKey = _authRepository.GetUserNameByToken(Context.User.Identity.Name) + xWindowsName;
            lock (ConnectedUsers)
            {
                // Removal goes by key, not connection id, so it also drops an entry that a newer
                // connection has since overwritten.
                if (ConnectedUsers.ContainsKey(userKey))
                {
                    ConnectedUsers.Remove(userKey);
                }
            }
        }

        public override Task OnConnectedAsync()
        {
            // Adds no map entry; a connection is tracked only after the client calls SetConnected.
            return base.OnConnectedAsync();
        }

        public override Task OnDisconnectedAsync(Exception exception)
        {
            // Removes only the entry keyed by the bare user name.
            OnDisconnected();
            return base.OnDisconnectedAsync(exception);
        }
    }
}
