/*
 * Watches the GenericDoc table through SqlTableDependency. On each real change it broadcasts to
 * every connected SignalR client which document changed, then raises OnChanged with the changed
 * row. SubscribeTableDependency must be called with a connection string before any change is
 * heard. It attaches both handlers before Start and stores the running dependency in
 * SqlTableDependency only afterwards.
 */
using Solvorio.Kernel;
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

public class SubscribeGenericDocTableDependency: ISubscribeTableDependency
{
    public ITableDependency SqlTableDependency { get; set; }
    private readonly IHubContext<SignalRHub, ISignalRHub> _signalRHub;

    public event CalrenorChangedEventHandler? OnChanged;
    public SubscribeGenericDocTableDependency(IHubContext<SignalRHub, ISignalRHub> signalRHub)
    {
        _signalRHub = signalRHub;
    }

    public void SubscribeTableDependency(string connectionString)
    {
        var updateOfModel = new UpdateOfModel<GenericDoc>();
        // Only updates that touch ObjVer are reported; edits to other columns of an existing row
        // send nothing. The object is needed only to name the column.
        updateOfModel.Add( new GenericDoc { ObjVer = 1 }, i => i.ObjVer);

        SqlTableDependency<GenericDoc> sqlTableDependency = new(connectionString, updateOf: updateOfModel);
        sqlTableDependency.OnChanged += TableDependency_OnChanged;
        sqlTableDependency.OnError += TableDependency_OnError;
        // Start begins listening, so the handlers are attached first; 120 and 180 are the
        // library's timeout and watchdog timeout in seconds.
        sqlTableDependency.Start(120, 180);

        // Set only after Start returns; if construction or Start throws, the property keeps its
        // previous value.
        SqlTableDependency = sqlTableDependency;
    }

    void TableDependency_OnChanged(object sender, RecordChangedEventArgs<GenericDoc> e)
    {
        // A None change carries no row change, so neither clients nor OnChanged hear of it.
        if ((e.ChangeType == ChangeType.None))
            return;

        // The broadcast goes to all clients with no filtering by user or document type.
        _signalRHub.Clients.All.ChangedDocsNotify(e.Entity.DocType, e.Entity.ID, e.Entity.RefDocID, e.Entity.ClassName);
        
        OnChanged?.Invoke(e.Entity);
    }

    /// <summary>
    /// Errors are only written to the console; nothing is rethrown and OnChanged is not raised.
    /// </summary>
    void TableDependency_OnError(object sender, ErrorEventArgs e) =>
     Console.WriteLine("GenericDoc SqlTableDependency error: " + e.Error.Message);
}
