/*
 * Watches the Employee table and, for each insert, update or delete, calls
 * ChangedEmployeeMethodsNotify on every connected SignalR client and then raises OnChanged with
 * the changed row. The hub context comes in through the constructor. SubscribeTableDependency must
 * be called with a connection string to create and start the watcher, after which
 * SqlTableDependency exposes it.
 */
using WebSolvorio.Infrastracture.SubscribeTableDependencies.Model;
using Microsoft.AspNetCore.SignalR;
using TableDependency.SqlClient;
using TableDependency.SqlClient.Base.Enums;
using WebCommon.SubscribeTableDependencies;

namespace WebSolvorio.Infrastracture.SubscribeTableDependencies
{
    public class SubscribeEmployeeTableDependency : ISubscribeTableDependency
    {
        private readonly IHubContext<SignalRHub, ISignalRHub> _signalRHub;

        public SubscribeEmployeeTableDependency(IHubContext<SignalRHub, ISignalRHub> signalRHub)
        {
            _signalRHub = signalRHub;
        }
        public TableDependency.SqlClient.Base.Abstracts.ITableDependency SqlTableDependency { get; set; }

        public void SubscribeTableDependency(string connectionString)
        {
            try
            {
                var sqlTableDependency = new SqlTableDependency<Employee>(connectionString, null, null, null, null, null, DmlTriggerType.All);

                sqlTableDependency.OnChanged += delegate (object _, TableDependency.SqlClient.Base.EventArgs.RecordChangedEventArgs<Employee> e)
                {
                    // Notifications with ChangeType.None are ignored; the broadcast to all clients
                    // carries no data, while OnChanged receives the Employee entity.
                    if (e.ChangeType != TableDependency.SqlClient.Base.Enums.ChangeType.None)
                    {
                        _signalRHub.Clients.All.ChangedEmployeeMethodsNotify();
                        OnChanged?.Invoke(e.Entity);
                    }
                };

                sqlTableDependency.OnError += (s, e) =>
                {
                    Console.WriteLine($"CEmployee SqlTableDependency error: {e.Error.Message}");
                };

                sqlTableDependency.Start();
                SqlTableDependency = sqlTableDependency;
            }
            catch (Exception ex)
            {
                // Failures while building or starting the watcher are rethrown as a plain
                // Exception with the same message, and SqlTableDependency is left unset.
                throw new Exception(ex.Message);
            }
        }
        public event CalrenorChangedEventHandler OnChanged;
    }

}
