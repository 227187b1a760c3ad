/*
 * Watches the Param table. On any real change it drops the cached entry for that row's PKey
 * through Solvorio.Common.Param.ClearCache, then raises OnChanged with the row. Unlike the other
 * subscribers, it sends nothing to SignalR clients.
 */
using System;
using Solvorio.AccessControl;
using Microsoft.AspNetCore.SignalR;
using TableDependency.SqlClient;
using TableDependency.SqlClient.Base.Abstracts;
using TableDependency.SqlClient.Base.EventArgs;
using TableDependency.SqlClient.Base.Enums;
using TableDependency.SqlClient.Base;
using WebSolvorio.Infrastracture;
using WebCommon.SubscribeTableDependencies;
using WebSolvorio.Infrastracture.SubscribeTableDependencies.Model;

namespace WebSolvorio.SubscribeTableDependencies;

public class SubscribeParamTableDependency: ISubscribeTableDependency
{
    public ITableDependency SqlTableDependency { get; set; }

    public void SubscribeTableDependency(string connectionString)
    {
        // The mapper binds the Param property User to the column PUser. Without it, the library
        // would look for a column named User. There is no updateOf list, so an update to any
        // column is reported.
        SqlTableDependency<Param> sqlTableDependency = new(connectionString, mapper: new Dictionary<string, string> { ["User"] = "PUser" });
        sqlTableDependency.OnChanged += (s, e) => 
        {
            if (e.ChangeType == ChangeType.None)
                return;

            // The cache entry is dropped before OnChanged is raised, so handlers run after the
            // clear.
            Solvorio.Common.Param.ClearCache(e.Entity.PKey);

            OnChanged?.Invoke(e.Entity);
        };

        sqlTableDependency.OnError += (s, e) =>
            Console.WriteLine("Param SqlTableDependency error: " + e.Error.Message);
        // Handlers are attached before Start; the timeout is 120 seconds and the watchdog 180.
        sqlTableDependency.Start(120, 180);

        SqlTableDependency = sqlTableDependency;
    }

    public SubscribeParamTableDependency()
    {
    }

    public event CalrenorChangedEventHandler? OnChanged;    
}
