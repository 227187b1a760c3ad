/*
 * Watches the WageCycle table, sends the changed row's ID to all connected clients through the
 * SignalR hub, and then raises OnChanged with the row. The constructor stores the hub context.
 * SubscribeTableDependency builds the listener, attaches the change and error handlers, and calls
 * Start. The listener is stored in SqlTableDependency only after Start returns.
 */
using WebSolvorio.Infrastracture.SubscribeTableDependencies.Model;
using Microsoft.AspNetCore.SignalR;
using TableDependency.SqlClient;
using TableDependency.SqlClient.Base.Enums;
using WebCommon.SubscribeTableDependencies;

namespace WebSolvorio.Infrastracture.SubscribeTableDependencies
{
    /// <summary>
    /// Listens to the WageCycle table and sends the changed row's ID to all clients.
    /// </summary>
    public class SubscribeWageCycleTableDependency : ISubscribeTableDependency
    {
        /// <summary>
        /// It is set in the constructor and read inside the change handler, which runs later on the
        /// library's notification.
        /// </summary>
        private readonly IHubContext<SignalRHub, ISignalRHub> _signalRHub;

        public SubscribeWageCycleTableDependency(IHubContext<SignalRHub, ISignalRHub> signalRHub)
        {
            _signalRHub = signalRHub;
        }

        public TableDependency.SqlClient.Base.Abstracts.ITableDependency SqlTableDependency { get; set; }

        public void SubscribeTableDependency(string connectionString)
        {
            try
            {
                var sqlTableDependency = new SqlTableDependency<WageCycle>(connectionString, null, null, null, null, null, DmlTriggerType.All);

                sqlTableDependency.OnChanged += delegate (object _, TableDependency.SqlClient.Base.EventArgs.RecordChangedEventArgs<WageCycle> e)
                {
                    // A change of type None triggers neither the broadcast nor OnChanged.
                    if (e.ChangeType != TableDependency.SqlClient.Base.Enums.ChangeType.None)
                    {
                        // For a delete, the ID comes from the removed row that the library
                        // supplies.
                        _signalRHub.Clients.All.ChangedWageCycle(e.Entity.ID);
                        OnChanged?.Invoke(e.Entity);
                    }
                };

                sqlTableDependency.OnError += (s, e) =>
                {
                    Console.WriteLine($"CWageCycle SqlTableDependency error: {e.Error.Message}");
                };

                sqlTableDependency.Start();
                SqlTableDependency = sqlTableDependency;
            }
            catch (Exception ex)
            {
                // Only the message is kept, so a caller that catches a specific exception type
                // sees a plain Exception instead.
                throw new Exception(ex.Message);
            }
        }
        public event CalrenorChangedEventHandler OnChanged;
    }

}
