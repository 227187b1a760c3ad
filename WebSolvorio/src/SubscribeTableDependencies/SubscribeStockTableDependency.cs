/*
 * Watches the Stock table. On any real change to any column, it tells every SignalR client to
 * refresh stocks with a ChangedStocksNotify call that has no arguments, then raises OnChanged with
 * the changed row. SubscribeTableDependency builds, wires and starts the dependency, and only then
 * stores it in SqlTableDependency.
 */
using System;
using Microsoft.AspNetCore.SignalR;
using TableDependency.SqlClient;
using TableDependency.SqlClient.Base.Abstracts;
using TableDependency.SqlClient.Base.EventArgs;
using TableDependency.SqlClient.Base.Enums;
using TableDependency.SqlClient.Base;
using WebSolvorio.Infrastracture.SubscribeTableDependencies.Model;
using WebSolvorio.Infrastracture;
using WebCommon.SubscribeTableDependencies;

namespace WebSolvorio.SubscribeTableDependencies;

public class SubscribeStockTableDependency : ISubscribeTableDependency
{
    private readonly IHubContext<SignalRHub, ISignalRHub> _signalRHub;

    public SubscribeStockTableDependency(IHubContext<SignalRHub, ISignalRHub> signalRHub)
    {
        _signalRHub = signalRHub;
    }

    public ITableDependency SqlTableDependency { get; set; }

    public event CalrenorChangedEventHandler? OnChanged;

    public void SubscribeTableDependency(string connectionString)
    {
        try
        {
            // There is no updateOf list or filter, so inserts, deletes and updates to any column
            // are all reported.
            var sqlTableDependency = new SqlTableDependency<Stock>(connectionString);
            sqlTableDependency.OnChanged += (s, e) =>
            {
                // A None change is dropped before either the broadcast or OnChanged.
                if (e.ChangeType == ChangeType.None)
                    return;

                // The clients are sent no row data, only a signal to refresh stocks.
                _signalRHub.Clients.All.ChangedStocksNotify();

                OnChanged?.Invoke(e.Entity);
            };
            
            sqlTableDependency.OnError += (s, e) => 
            Console.WriteLine("CStock SqlTableDependency error: " + e.Error.Message);
            
            // Handlers are attached before Start; the timeout is 120 seconds and the watchdog 180.
            sqlTableDependency.Start(120, 180);

            SqlTableDependency = sqlTableDependency;
        }
        catch (Exception e)
        {
            // A failure in construction or Start is rethrown as a plain Exception carrying only
            // the message; the original type, stack trace and inner exception are not kept.
            throw new Exception(e.Message);
        }
    }
}
