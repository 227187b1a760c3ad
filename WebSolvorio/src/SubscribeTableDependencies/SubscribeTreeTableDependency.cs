/*
 * Watches seven database tables through SqlTableDependency and turns each row change into a
 * SignalR broadcast to every connected client. SubscribeTableDependency is called with a
 * connection string and creates and starts all the watchers. Their handlers then run on change
 * notifications and share only the injected hub context. Goods and person-tree changes go to named
 * handlers, and the person one also raises OnChanged with the changed row; the other tables use
 * inline lambdas. Account and SubSb broadcasts carry the row ID and change type, while the rest
 * are bare signals.
 */
using Microsoft.AspNetCore.SignalR;
using TableDependency.SqlClient.Base.Enums;
using TableDependency.SqlClient;
using WebSolvorio.Infrastracture;
using WebSolvorio.Infrastracture.SubscribeTableDependencies.Model;
using Solvorio.Common;
using WebCommon.SubscribeTableDependencies;
using Solvorio.Person;
using System;
namespace WebSolvorio.SubscribeTableDependencies;

public class SubscribeTreeTableDependency : ISubscribeTableDependency
{
    private readonly IHubContext<SignalRHub, ISignalRHub> _signalRHub;
    /// <summary>
    /// Raised only by the person-tree handler, after its hub broadcasts, with the changed
    /// PersonTree row.
    /// </summary>
    public event CalrenorChangedEventHandler OnChanged;
    public SubscribeTreeTableDependency(IHubContext<SignalRHub, ISignalRHub> signalRHub)
    {
        _signalRHub = signalRHub;
    }
    public void SubscribeTableDependency(string connectionString)
    {
        // The mapper binds the GoodTree property Node_Type to the table column Dscrm, whose name
        // differs.
        var goodTreeDependency = new SqlTableDependency<GoodTree>(connectionString, mapper: new Dictionary<string, string> { ["Node_Type"] = "Dscrm" });
        goodTreeDependency.OnChanged += TableGoodDependency_OnChanged;
        goodTreeDependency.OnError += (s, e) => { };
        // The first argument is a timeout and the second a watchdog timeout, both in seconds;
        // every table here uses the same 120/180 pair.
        goodTreeDependency.Start(120, 180);

        var personTreeDependency = new SqlTableDependency<PersonTree>(connectionString);
        personTreeDependency.OnChanged += TablePersonDependency_OnChanged;
        personTreeDependency.OnError += (s, e) => { };
        personTreeDependency.Start(120, 180);
        var accountDependency = new SqlTableDependency<Account>(connectionString);
        accountDependency.OnChanged += (s, e) =>
        {
            // ChangeType.None is skipped so only inserts, updates and deletes reach clients; every
            // handler in this class applies the same guard.
            if (e.ChangeType != ChangeType.None)
                _signalRHub.Clients.All.ChangedAccountsNotify(e.Entity.ID, e.ChangeType);
        };
        accountDependency.OnError += (s, e) => { };
        accountDependency.Start(120, 180);

        var subSbDependency = new SqlTableDependency<SubSb>(connectionString);
        subSbDependency.OnChanged += (s, e) =>
        {
            if (e.ChangeType != ChangeType.None)
                _signalRHub.Clients.All.ChangedSubSbsNotify(e.Entity.ID, e.ChangeType);
        };
        subSbDependency.OnError += (s, e) => { };
        subSbDependency.Start(120, 180);

        var bankDependency = new SqlTableDependency<Bank>(connectionString);
        bankDependency.OnChanged += (s, e) =>
        {
            // Bank, center, place and project broadcasts carry no ID or change type, so a client
            // learns only that something in that table changed.
            if (e.ChangeType != ChangeType.None)
                _signalRHub.Clients.All.ChangedBanksNotify();
        };
        bankDependency.OnError += (s, e) => { };
        bankDependency.Start(120, 180);

        var centerDependency = new SqlTableDependency<Center>(connectionString);
        centerDependency.OnChanged += (s, e) =>
        {
            if (e.ChangeType != ChangeType.None)
                _signalRHub.Clients.All.ChangedCentersNotify();
        };
        centerDependency.OnError += (s, e) => { };
        centerDependency.Start(120, 180);

        var placeDependency = new SqlTableDependency<Place>(connectionString);
        placeDependency.OnChanged += (s, e) =>
        {
            if (e.ChangeType != ChangeType.None)
                _signalRHub.Clients.All.ChangedPlacesNotify();
        };
        placeDependency.OnError += (s, e) => { };
        placeDependency.Start(120, 180);
        
        var projectDependency = new SqlTableDependency<Project>(connectionString);
        projectDependency.OnChanged += (s, e) =>
        {
            if (e.ChangeType != ChangeType.None)
                _signalRHub.Clients.All.ChangedProjectsNotify();
        };
        projectDependency.OnError += (s, e) => { };
        projectDependency.Start(120, 180);
       
    }
    /// <summary>
    /// Broadcasts ChangedGoodsNotify with a null argument for each real change to a goods tree row.
    /// </summary>
    private void TableGoodDependency_OnChanged(object sender, TableDependency.SqlClient.Base.EventArgs.RecordChangedEventArgs<GoodTree> e)
    {
        if (e.ChangeType != ChangeType.None)
        {
            if (e.Entity.Node_Type.Contains("Inv"))
                _signalRHub.Clients.All.ChangedGoodsNotify(null);
            else
                _signalRHub.Clients.All.ChangedGoodsNotify(null);
        }
    }

    private void TablePersonDependency_OnChanged(object sender, TableDependency.SqlClient.Base.EventArgs.RecordChangedEventArgs<PersonTree> e)
    {
        if (e.ChangeType != ChangeType.None)
        {
            // The tag found for the row's path falls back to an empty string, so a missing tag
            // sends none of the four notifies instead of throwing on Contains.
            var tag = CPersonMgr.Instance().GetTagsByPath(e.Entity.Path) ?? "";
            // These checks are independent rather than else-if: a tag containing both ICustomer
            // and IVendor sends both the customer and the vendor notify.
            if (tag.Contains("ICustomer"))
                _signalRHub.Clients.All.ChangedCustomersNotify();
            if (tag.Contains("IVendor"))
                _signalRHub.Clients.All.ChangedVendorsNotify();
            if (tag.Contains("ISaleAgent"))
                _signalRHub.Clients.All.ChangedSaleAgentsNotify();
            if (tag.Contains("IPurchaseAgent"))
                _signalRHub.Clients.All.ChangedPurchaseAgentsNotify();
            // Fires for every real change, even when no tag matched.
            OnChanged?.Invoke(e.Entity);
        }
    }
    public TableDependency.SqlClient.Base.Abstracts.ITableDependency SqlTableDependency { get; set; }
}
