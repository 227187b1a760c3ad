/*
 * Watches the FYear table and raises OnChanged with the changed FYear row for each insert, update
 * or delete. SubscribeTableDependency creates and starts the watcher, then stores it in
 * SqlTableDependency. No SignalR broadcast happens here, so subscribers must act on the event
 * themselves.
 */
using WebSolvorio.Infrastracture.SubscribeTableDependencies.Model;
using TableDependency.SqlClient;
using TableDependency.SqlClient.Base.Enums;
using WebCommon.SubscribeTableDependencies;

namespace WebSolvorio.Infrastracture.SubscribeTableDependencies
{
    public class SubscribeFYearTableDependency : ISubscribeTableDependency
    {
        public TableDependency.SqlClient.Base.Abstracts.ITableDependency SqlTableDependency { get; set; }
        public event CalrenorChangedEventHandler OnChanged;

        public void SubscribeTableDependency(string connectionString)
        {
            var sqlTableDependency = new SqlTableDependency<FYear>(connectionString, null, null, null, null, null, DmlTriggerType.All);

            sqlTableDependency.OnChanged += delegate (object _, TableDependency.SqlClient.Base.EventArgs.RecordChangedEventArgs<FYear> e)
            {
                // ChangeType.None carries no actual row change, so it is not forwarded.
                if (e.ChangeType == TableDependency.SqlClient.Base.Enums.ChangeType.None)
                {
                    return;
                }
                OnChanged?.Invoke(e.Entity);
            };

            // Errors are logged to the console only and are not raised to subscribers.
            sqlTableDependency.OnError += (s, e) =>
            {
                Console.WriteLine($"FYear SqlTableDependency error: {e.Error.Message}");
            };

            sqlTableDependency.Start();
            // Assigned only after Start succeeds, so a failed start leaves the property null.
            SqlTableDependency = sqlTableDependency;
        }
    }

}
