/*
 * Attaches a single handler to the messenger's UserMessage event that shows server-side user
 * prompts as SignalR pop-ups and writes the browser's reply back into the event args. The first
 * request through InvokeAsync attaches it, and the handler keeps the repositories from that
 * request. Every request then continues down the pipeline. The handler finds the caller's
 * connection in SignalRHub.ConnectedUsers, sends the message, waits for the reply string and maps
 * it to a UserMessageResult.
 */
using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.WebAuthentication.Repositories;
using Solvorio.WebData.Repositories;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;

namespace WebSolvorio.Infrastracture
{
    public class MessengerMiddleware
    {
        private readonly RequestDelegate _next;
        private readonly IHubContext<SignalRHub, ISignalRHub> _signalRHub;
        /// <summary>
        /// Static, so the handler is attached once per process rather than once per request; it is
        /// set before subscribing so later requests skip the block.
        /// </summary>
        private static bool IsMessengerRegistered = false;

        public MessengerMiddleware(RequestDelegate next, IHubContext<SignalRHub, ISignalRHub> signalRHub)
        {
            _next = next;
            _signalRHub = signalRHub;
        }

        public async Task InvokeAsync(HttpContext context, IKernelRepository kernelRepository, IAuthRepository authRepository)
        {
            if (!IsMessengerRegistered)
            {
                IsMessengerRegistered = true;

                CMessengerMgr.Instance().UserMessage += (s, e) =>
                {
                    var useWebApi = AppConfig.Instance().UseWebAPI;
                    if (useWebApi)
                    {
                        // In web API mode the handler returns at once and leaves e.Result
                        // unchanged.
                        return;
                    }

                    #region pop up window

                    string token = kernelRepository.GetCurrentHttpContext()?.User?.Identity?.Name ?? "";
                    string userName = authRepository.GetUserNameByToken(token);
                    string windowName = kernelRepository.GetCurrentHttpContext()?.Request?.Headers["CurrentWindowsName"].ToString();
                    string? existingUserConnectionId = "";
                    // The dictionary key is the user name followed by the window name, e.g. "u1"
                    // and "w1" give "u1w1"; the lock guards this shared dictionary.
                    lock (SignalRHub.ConnectedUsers)
                        SignalRHub.ConnectedUsers.TryGetValue(userName + windowName, out existingUserConnectionId);

                    if (string.IsNullOrEmpty(existingUserConnectionId))
                    {
                        // With no connection under that key the prompt cannot be shown, so the
                        // handler throws instead of guessing a result.
                        throw new Exception("اتصال سوكت برقرار نشده! يكبار نرم افزار را رفرش كنيد (F5) يا از در حال اجرا بودن نرم افزار روي سرور اطمينان حاصل فرماييد");
                    }
                    // Task.Run unwraps the client call, so task.Result is the reply string; Wait
                    // blocks the raising thread until it arrives.
                    var task = Task.Run(() => 
                    {
                        return _signalRHub?.Clients?.Client(existingUserConnectionId)?
                            .ChangedUserMessagesNotify(e.Message, e.Type.ToString(), e.Result.ToString(), e.Title, e.AlertOptions.ToString()); 
                    });

                    task.Wait();

                    if (e.Type == UserMessageType.Alert)
                    {
                        // Default alerts map "Ok" to Ok and any other reply to Cancel; other alert
                        // options always give Ok without reading the reply.
                        if (e.AlertOptions == AlertCloseOptions.Default)
                        {
                            e.Result = task.Result == "Ok" ? UserMessageResult.Ok : UserMessageResult.Cancel;
                            return;
                        }
                        e.Result = UserMessageResult.Ok;
                        return;
                    }
                    else if (e.Cancelable)
                    {
                        // "Cancel" and "Yes" map directly; any other reply becomes No.
                        e.Result = task.Result == "Cancel" ? UserMessageResult.Cancel : 
                            (task.Result == "Yes" ? UserMessageResult.Yes : UserMessageResult.No);
                        return;
                    }
                    else
                    {
                        e.Result = task.Result == "Yes" ? UserMessageResult.Yes : UserMessageResult.No;
                        return;
                    }
                    #endregion
                };
            }
            await _next(context);
        }
    }

}
