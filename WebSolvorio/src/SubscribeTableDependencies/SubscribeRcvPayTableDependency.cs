/*
 * Watches five receipt and payment tables and turns their changes into SignalR broadcasts to every
 * client. The RcvSbjItem and PaySbjItem dependencies are filtered to rows with SubjDocID > 0 and
 * report updates only when ObjVer changes; their handlers send the subject document ID and the
 * item ID. RcvSbj, PaySbj and RcvPayMethod report any change and send notices with no arguments,
 * and method changes are split by Side into receive or pay notices. SubscribeTableDependency
 * starts all five in turn, each with a 120 second timeout and a 180 second watchdog.
 */
using System.Linq.Expressions;
using Solvorio.Kernel;
using Solvorio.WebData.Model.TableDependency;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Primitives;
using TableDependency.SqlClient;
using TableDependency.SqlClient.Base.Abstracts;
using TableDependency.SqlClient.Base.EventArgs;
using TableDependency.SqlClient.Base.Enums;
using TableDependency.SqlClient.Base;
using TableDependency.SqlClient.Where;
using WebSolvorio.Infrastracture;
using WebCommon.SubscribeTableDependencies;
using WebSolvorio.Infrastracture.SubscribeTableDependencies.Model;


namespace WebSolvorio.SubscribeTableDependencies;

public class SubscribeRcvPayTableDependency: ISubscribeTableDependency
{
    public event CalrenorChangedEventHandler? OnChanged;

    private readonly IHubContext<SignalRHub, ISignalRHub> _signalRHub;
    /// <summary>
    /// The two item dependencies are kept in fields, while the other three exist only as locals
    /// held through their handlers.
    /// </summary>
    private SqlTableDependency<PaySbjItem> tableDependencyPay;
    private SqlTableDependency<RcvSbjItem> tableDependencyRcv;


    public SubscribeRcvPayTableDependency(IHubContext<SignalRHub, ISignalRHub> treasuryHub, IHubContext<SignalRHub, ISignalRHub> signalRHub)
    {
        _signalRHub = signalRHub;
    }

    public void SubscribeTableDependency(string connectionString)
    {
        // The filter restricts which rows the library reports. For example, an item with SubjDocID
        // 0 is never reported, but one with 42 is.
        var filter = new SqlTableDependencyFilter<RcvSbjItem>(p => p.SubjDocID > 0);

        var updateOfModel = new UpdateOfModel<RcvSbjItem>();
        updateOfModel.Add(new RcvSbjItem { ObjVer = 1 }, i => i.ObjVer);

        tableDependencyRcv = new SqlTableDependency<RcvSbjItem>(
            connectionString, updateOf: updateOfModel, filter: filter);
        tableDependencyRcv.OnChanged += TableRcvDependency_OnChanged;
        tableDependencyRcv.OnError += TableRcvDependency_OnError;
        // Each Start opens its own listener. If one throws, the dependencies after it are never
        // created, while those already started keep running.
        tableDependencyRcv.Start(120, 180);
        
        var filter2 = new SqlTableDependencyFilter<PaySbjItem>(p => p.SubjDocID > 0);

        var updateOfModel2 = new UpdateOfModel<PaySbjItem>();
        updateOfModel2.Add(new PaySbjItem { ObjVer = 1 }, i => i.ObjVer);

        tableDependencyPay = new SqlTableDependency<PaySbjItem>(
            connectionString, updateOf: updateOfModel2, filter: filter2);
        tableDependencyPay.OnChanged += TablePayDependency_OnChanged;
        tableDependencyPay.OnError += TablePayDependency_OnError;
        tableDependencyPay.Start(120, 180);

        // There is no updateOf list or filter here, so a change to any column of any RcvSbj row
        // sends ChangedRcvSbjsNotify.
        var tableDependencyRcvSbj = new SqlTableDependency<RcvSbj>(connectionString);
        tableDependencyRcvSbj.OnChanged += (s, e) =>
        {
            if (e.ChangeType != ChangeType.None)
                _signalRHub.Clients.All.ChangedRcvSbjsNotify();
        };
        // Errors from this dependency are discarded with no log, unlike the two item dependencies.
        tableDependencyRcvSbj.OnError += (s, e) => {};
        tableDependencyRcvSbj.Start(120, 180);

        var tableDependencyPaySbj = new SqlTableDependency<PaySbj>(connectionString);
        tableDependencyPaySbj.OnChanged += (s, e) =>
        {
            if (e.ChangeType != ChangeType.None)
                _signalRHub.Clients.All.ChangedPaySbjsNotify();
        };
        tableDependencyPaySbj.OnError += (s, e) => {};
        tableDependencyPaySbj.Start(120, 180);

        var tableDependencyPayMethod = new SqlTableDependency<RcvPayMethod>(connectionString);
        tableDependencyPayMethod.OnChanged += (s, e) =>
        {
            // The else belongs to the inner if, so a None change sends nothing. A method whose
            // Side equals ERcvPayMethodSide.Rcv refreshes receive methods, and every other Side
            // value refreshes pay methods.
            if (e.ChangeType != ChangeType.None)
                if (e.Entity.Side == (int)ERcvPayMethodSide.Rcv) // Pay-Receive For RcvPayMethod
                    _signalRHub.Clients.All.ChangedRcvMethodsNotify();
                else
                    _signalRHub.Clients.All.ChangedPayMethodsNotify();
        };
        tableDependencyPayMethod.OnError += (s, e) => {};
        tableDependencyPayMethod.Start(120, 180);

    }

    private void TableRcvDependency_OnChanged(object? sender, RecordChangedEventArgs<RcvSbjItem> e)
    {
        // This check repeats the filter condition, so a row with SubjDocID 0 is skipped here too.
        if ((e.ChangeType != ChangeType.None) && e.Entity.SubjDocID > 0)
            _signalRHub.Clients.All.ChangedRcvSbjItemWithSubjDocNotify(e.Entity.SubjDocID, e.Entity.ID);
    }

    /// <summary>
    /// Errors are only written to the console and are not rethrown.
    /// </summary>
    private void TableRcvDependency_OnError(object? sender, ErrorEventArgs e) =>
        Console.WriteLine("RcvSbjItem SqlTableDependency error: " + e.Error.Message);

    private void TablePayDependency_OnChanged(object? sender, RecordChangedEventArgs<PaySbjItem> e)
    {
        // Same rule as the receive side: a change is reported only if it is not None and SubjDocID
        // is positive.
        if ((e.ChangeType != ChangeType.None) && e.Entity.SubjDocID > 0)
            _signalRHub.Clients.All.ChangedPaySbjItemWithSubjDocNotify(e.Entity.SubjDocID, e.Entity.ID);
    }

    private void TablePayDependency_OnError(object? sender, ErrorEventArgs e) =>
        Console.WriteLine("PaySbjItem SqlTableDependency error: " + e.Error.Message);

    public ITableDependency SqlTableDependency { get; set; }
}
