/*
 * Watches the WageDoc table for inserts, updates and deletes and passes each changed row to
 * OnChanged, skipping changes of type None. Nothing is sent to clients. SubscribeTableDependency
 * builds the listener, attaches the handlers, starts it, and only then stores it in
 * SqlTableDependency.
 */
using WebSolvorio.Infrastracture.SubscribeTableDependencies.Model;
using TableDependency.SqlClient;
using TableDependency.SqlClient.Base.Enums;
using WebCommon.SubscribeTableDependencies;

namespace WebSolvorio.Infrastracture.SubscribeTableDependencies
{
    /// <summary>
    /// Listens to the WageDoc table and only raises OnChanged, with no push to clients.
    /// </summary>
    public class SubscribeWageDocTableDependency : ISubscribeTableDependency
    {
        public TableDependency.SqlClient.Base.Abstracts.ITableDependency SqlTableDependency { get; set; }

        public void SubscribeTableDependency(string connectionString)
        {
            try
            {
                var sqlTableDependency = new SqlTableDependency<WageDoc>(connectionString, null, null, null, null, null, DmlTriggerType.All);

                sqlTableDependency.OnChanged += delegate (object _, TableDependency.SqlClient.Base.EventArgs.RecordChangedEventArgs<WageDoc> e)
                {
                    if (e.ChangeType != TableDependency.SqlClient.Base.Enums.ChangeType.None)
                    {
                        OnChanged?.Invoke(e.Entity);
                    }
                };

                sqlTableDependency.OnError += (s, e) =>
                {
                    // Errors reported after Start are only printed to the console. They are not
                    // rethrown, and OnChanged is not raised for them.
                    Console.WriteLine($"CWageDoc SqlTableDependency error: {e.Error.Message}");
                };

                sqlTableDependency.Start();
                SqlTableDependency = sqlTableDependency;
            }
            catch (Exception ex)
            {
                // A construction or Start failure comes back as a new Exception carrying only the
                // original message, which Globals.LoadObjects catches and prints.
                throw new Exception(ex.Message);
            }
        }
        public event CalrenorChangedEventHandler OnChanged;
    }

}
