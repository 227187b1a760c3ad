using TableDependency.SqlClient.Base.Enums;

namespace WebSolvorio.Infrastracture
{
    /// <summary>
    /// The calls SignalRHub makes on its clients: change notices, and the user messages of the messenger relay, whose
    /// answer (Ok, Cancel, Yes or No) the client returns.
    /// </summary>
    public interface ISignalRHub
    {
        Task<string> ChangedUserMessagesNotify(string message, string type, string result, string title, string alertOptions);
        Task ChangedDocsNotify(string DocType = "", int ID = 0, int RefDocID = 0, string ClassName = "");
        Task ChangedAccountsNotify(int id, ChangeType changeType);
        Task ChangedSubSbsNotify(int id, ChangeType changeType);
        Task ChangedGoodsNotify(object goods);
        Task ChangedRcvSbjItemWithSubjDocNotify(int subjDocId, int id);
        Task ChangedPaySbjItemWithSubjDocNotify(int subjDocId, int id);
        Task ChangedWageCycle(int id);
        Task ChangedBanksNotify();
        Task ChangedCentersNotify();
        Task ChangedPlacesNotify();
        Task ChangedProjectsNotify();
        Task ChangedStocksNotify();
        Task ChangedCustomersNotify();
        Task ChangedVendorsNotify();
        Task ChangedSaleAgentsNotify();
        Task ChangedPurchaseAgentsNotify();
        Task ChangedRcvSbjsNotify();
        Task ChangedPaySbjsNotify();
        Task ChangedRcvMethodsNotify();
        Task ChangedPayMethodsNotify();
        Task ChangedEmployeeMethodsNotify();
    }
}
