/*
 * Declares the treasury repository contract. It covers receive and pay subjects and their items,
 * receive and pay documents, and bond usages. It also covers bank transaction items matched
 * against bank receive/pay records, pay and receive cheques and bonds with their event histories,
 * and pay permits. Most areas pair Get methods, which load one record by id or a filtered list,
 * with Convert methods that map between domain objects and ViewModel or JsonElement, and Save or
 * Delete methods. Most members return Task, but SaveRcvSbj, SavePaySbj, SaveBondUsage and
 * SaveRcvPay are synchronous, so callers cannot await them.
 */
using System.Collections;
using System.Text.Json;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Treasury;
using Solvorio.WebData.RestApiResult;

namespace Solvorio.WebData.Repositories;

public interface ITreasuryRepository
{
    /// <summary>
    /// Returns the non-generic System.Collections.IList, so callers get object elements and must
    /// cast them. A bare call passes true, null and 0.
    /// </summary>
    Task<IList> GetPaySubjects(bool xGetIsIdle = true, IUser? xUser = null, int Code = 0);

    Task<IList> GetRcvSubjects(bool xGetIsIdle = true, IUser? xUser = null, int Code = 0);

    /// <summary>
    /// All three parameters are optional, so a bare call passes id 0, a null parent and true. The
    /// return type is nullable, so callers must handle null.
    /// </summary>
    Task<CRcvSbj?> GetRcvSubject(int xId = 0, CRcvSbj? xParent = null, bool xIsLeaf = true);

    Task<CPaySbj?> GetPaySubject(int xId = 0, CPaySbj? xParent = null, bool xIsLeaf = true);

    CRcvSbj SaveRcvSbj(CRcvSbj xRcv);

    CPaySbj SavePaySbj(CPaySbj xPay);

    Task<bool> DeleteRcvSbj(int xID, bool xIsLeaf);

    Task<bool> DeletePaySbj(int xID, bool xIsLeaf);

    Task<IList<CRcvSbjItem>> GetRcvForSubject(int xID);

    Task<IList<CPaySbjItem>> GetPayForSubject(int xID);

    ViewModel ConvertPaySbjItemToViewModel(CPaySbjItem xItem, bool xGetList = false);

    ViewModel ConvertRcvSbjItemToViewModel(CRcvSbjItem xItem, bool xGetList = false);

    Task<CBondUsage?> GetBondUsage(int xID);

    Task<IList<CBondUsage>> GetBondUsages();

    CBondUsage SaveBondUsage(CBondUsage xBondUsage);

    Task<bool> DeleteBondUsage(int xID);

    /// <summary>
    /// Takes the existing CBondUsage plus the ViewModel and returns a CBondUsage without a Task,
    /// unlike the async ViewModel converters elsewhere in this interface. Its result type matches
    /// the parameter of SaveBondUsage.
    /// </summary>
    CBondUsage convertViewModelToBondUsage(CBondUsage xBondUsage, ViewModel xModel);

    Task<ViewModel> GetRcvPaysList(bool xIsRcv = false, ViewModel? xFiltersValue = null);

    Task<CRcv?> GetRcv(int xDocId = 0, bool xGetNewOnZero = false);

    Task<CPay?> GetPay(int xDocId = 0, bool xGetNewOnZero = false, int[]? xPayPermitItems = null);

    /// <summary>
    /// Returns CalrenorOkResult directly rather than a Task. Both flags default to false, so a
    /// plain call passes false for xIgnoreBalance and xIsChangeState.
    /// </summary>
    CalrenorOkResult SaveRcvPay(CRcvPay xRcvPay, bool xIgnoreBalance = false, bool xIsChangeState = false);

    Task<CRcvPay?> CreatPayFor(string IDs = "");

    Task<CRcvPay?> CreatRcvFor(string IDs = "");

    ViewModel ConvertRcvPayProxyToViewModel(RcvPayProxy xRcvPayProxy);

    ViewModel ConvertRcvPayToViewModel(CRcvPay xRcvPay);

    Task<CRcvPay?> ConvertViewModelToRcv(CRcv xRcvPay, ViewModel xModel);

    Task<CRcvPay?> ConvertViewModelToPay(CPay xRcvPay, ViewModel xModel);

    ViewModel ConvertSbjDocToViewModel(ISubjectDoc xSubjectDoc);

    ViewModel ConvertDocItemToViewModel(CRcvPayDoc xRcvPayDoc);

    /// <summary>
    /// Defaults xIsRcv to true, while GetRcvPaysList defaults xIsRcv to false, so omitting the flag
    /// passes opposite values in these two calls.
    /// </summary>
    Task<CRcvPay?> ConvertViewModelToRcvPay(CRcvPay xRcvPay, ViewModel xModel, bool xIsRcv = true);

    /// <summary>
    /// A JsonElement from System.Text.Json stays readable only while its owning JsonDocument is not
    /// disposed, so the caller must keep that document alive until the returned Task completes.
    /// xEditedIds passes the caller's own list instance, not a copy.
    /// </summary>
    Task<CRcvPayDoc> ConvertJsonToDocItem(CRcvPay xRcvPay, JsonElement i, IList<int> xEditedIds, bool xIsRcv = true);

    Task<CRcvSbjItem> ConvertJsonToRcvItem(CRcvPay xRcvPay, JsonElement xRcvSbjItem,
        IList<int> xEditedIds);

    Task<CPaySbjItem> ConvertJsonToPayItem(CRcvPay xRcvPay, JsonElement xPaySbjItem, IList<int> xEditedIds);

    Task<CalrenorOkResult> CreateInvoiceOfTransaction(IList<CBankTransactionItem> xBankTransactionItems, int xGoodID,
        bool xGroupByDate, double xMakingPercent, double xBenefitPercent);

    /// <summary>
    /// xDocKind defaults to EDocKind.bankReceived even when xIsRcv is false, because each default
    /// is fixed per parameter. Pass it explicitly for any other kind.
    /// </summary>
    Task<CalrenorOkResult> SaveRcvPaysByBankTransactionItems(bool xIsRcv, IList<CBankTransactionItem> xItems,
        int xBankAccountID, int xMethodID,
        int xSbjID, EDocKind xDocKind = EDocKind.bankReceived);

    Task<IList<CBankRcvPay>> GetBankRcvPays(int xBankAccountID, string xStartDate, string xEndDate,
        EBankTransactionDiffrenceStatus xStatus);

    ViewModel ConvertBankRcvPayToViewModel(CBankRcvPay xInput);

    ViewModel ConvertRcvSbjToConvertViewModel(CRcvSbj xInput);

    ViewModel ConvertPaySbjToConvertViewModel(CPaySbj xInput);

    IList<CBankRcvPay> ConvertViewModelToBankRcvPays(IList<ViewModel> xModel);

    CBankRcvPay ConvertViewModelToBankRcvPay(ViewModel xModel);

    Task<CalrenorOkResult> SaveBankTransactionItems(IList<CBankTransactionItem> xItems);

    Task<CalrenorOkResult> GetUnsavedTransactionItems(IList<CBankTransactionItem> xItems);

    Task<CalrenorOkResult> SaveCheckBankTransactionItems(List<CBankTransactionItem> xItems,
        List<CBankTransactionItem> xDeletedItems);

    Task<CalrenorOkResult> SaveBankTransactionItem(CBankTransactionItem xTransaction, bool xIgnoreWarning = false);

    Task<bool> DeleteBankTransactionItem(IList<int> xIDs);

    IList<CBankTransactionItem> ConvertViewModelToBankTransactionItems(IList<ViewModel> xModel);

    CBankTransactionItem ConvertViewModelToBankTransactionItem(ViewModel xModel, CBankAccount? xBankAccount = null);

    ViewModel ConvertBankTransactionItemToViewModel(CBankTransactionItem xModel);

    IList<ViewModel> ConvertBankTransactionItemsToViewModel(IList<CBankTransactionItem> xItems);

    Task<IList<CBankTransactionItem>> GetBankTransactionItems(int BankAccountID, string StartDate, string EndDate,
        EBankTransactionDiffrenceStatus Status);

    IFormFieldContainer GetBankTransactionItemList(ViewModel? xFiltersValue = null);

    Task<int> AutoSetTransactinDiffrence(int xBankAccountID, string xStartDate, string xEndDate);

    /// <summary>
    /// Receives both sides as lists of already loaded objects, such as those returned by
    /// GetBankRcvPays and GetBankTransactionItems.
    /// </summary>
    Task<bool> ManualSetTransactinDiffrence(int xBankAccountID, IList<CBankRcvPay> xRcvPays,
        IList<CBankTransactionItem> xTransItems);

    Task ChangeStatusBankTransactionItems(IList<int> xIDs, EBankTransactionDiffrenceStatus xDiffrenceStatus);

    Task<ViewModel> GetCheckBanktransactionsFilter(ViewModel? xFiltersValue = null);

    Task<ViewModel> GetReadBankTransactionsFilter(ViewModel? xFiltersValue = null);

    Task<bool> ChangeRcvPayAccounts(ViewModel model);

    Task<IList<CChqDeck>> GetChqDecks(EChqDeckStatus xStatus);
    IFormFieldContainer GetPayChqBooks(ViewModel? xFiltersValue = null);

    Task<CPayChq?> GetPayChqBook(int xID);

    Task<IFinDoc?> GetLastPayEvent(int xChqID);

    /// <summary>
    /// Takes the cheque id and a target ERcvPayDocDueableStatus. Its result type matches the
    /// parameter of SavePayChqEvent and ConvertViewModelToPayChqEvent.
    /// </summary>
    Task<CPayChqEvent?> GetPayChqEventFactory(int xChqID, ERcvPayDocDueableStatus payChqStatus);

    Task<CPayChqEvent?> GetPayChqEvent(int xID = 0, int xChqID = 0);

    Task<CPayChqEvent?> SavePayChqEvent(CPayChqEvent xPayChqEvent, bool xIsChangeState = false);

    Task<CPayChq?> ChangeStatePayChqEvent(ERcvPayDocDueableStatus PayChqStatus, int ID);

    Task<CPayChq?> CancelLastPayEvent(int xChqID);

    Task<IList<CGenericDoc>> GetAllPayEvent(int xID);

    ViewModel ConvertPayBondBookToViewModel(CRcvPayDocDueable xPayBond, bool xGetX = false);

    ViewModel ConvertRcvPayDocProxyToViewModel(RcvPayDocProxy xPayBond, bool xGetX = false);

    Task<CBankNoteEvent?> ConvertViewModelToPayBondEvent(CBankNoteEvent xBankNoteEvent, ViewModel xModel,
        bool xIsChangeStatus = false);

    ViewModel ConvertPayBondEventToViewModel(CBankNoteEvent xPayChqEvent);

    ViewModel ConvertPayChqBookToViewModel(CPayChq xPayChq, bool xIsList = false);

    ViewModel ConvertPayChqEventToViewModel(CPayChqEvent xPayChqEvent);

    Task<CPayChqEvent?> ConvertViewModelToPayChqEvent(CPayChqEvent xPayChqEvent, ViewModel xModel,
        bool xIsChangeStatus = false);

    Task<CRcvPayDocDueable?> CancelPayBondLastEvent(int xChqID);

    IFormFieldContainer GetPayBondBooks(ViewModel? xFiltersValue = null);
    Task<CRcvPayDocDueable?> GetPayBondBook(int xID);

    Task<IFinDoc?> GetPayBondLastEvent(int xChqID);

    Task<CBankNoteEvent?> GetPayBondEventFactory(int xChqID, ERcvPayDocDueableStatus xPayBankNoteStatus);

    Task<CBankNoteEvent?> SavePayBondEvent(CBankNoteEvent xBankNoteEvent, bool xIsChangeState = false);

    Task<IList<ViewModel>?> GetRcvChqs(int ChqDeckStatus);

    IFormFieldContainer GetRcvChqBooks(ViewModel? xFiltersValue = null);

    Task<CChq?> GetChqBook(int xID);

    Task<IFinDoc?> GetLastRcvEvent(int xChqID);

    Task<CRcvChqEvent?> GetRcvChqEventFactory(int xChqID, ERcvPayDocDueableStatus rcvChqStatus);

    Task<CRcvChqEvent?> GetRcvChqEvent(int xID = 0, int xChqID = 0);

    /// <summary>
    /// dbs and tryAgain are optional, so a call through this interface passes null and true unless
    /// the caller supplies its own DBSession or flag.
    /// </summary>
    Task<CRcvChqEvent?> SaveRcvChqEvent(CRcvChqEvent xRcvChqEvent, bool xIsChangeState = false,DBSession? dbs=null, bool tryAgain = true);

    Task<IList<CChq>> ChqsTransferableList(IList<int> xRcvChqsID);
    /// <summary>
    /// Returns a three-item Tuple whose second and third item types, string? and CSubSb?, match the
    /// xWarnMsg and xSubSb parameters of ConvertChqToViewModel. Read them as Item1, Item2 and
    /// Item3, since Tuple has no named members.
    /// </summary>
    Task<Tuple<List<CChq>?, string?, CSubSb?>> ChqsCollectableList(IList<int> xRcvChqsID);

    Task<CChq?> CancelLastRcvEvent(int xChqID);

    Task<IList<CGenericDoc>> GetAllRcvEvent(int xID);

    ViewModel ConvertChqToViewModel(CChq xRcvChq, bool xIsList = false, CSpentChq? xSpentChq = null,
        string? xWarnMsg = "", CSubSb? xSubSb = null);

    ViewModel ConvertRcvChqEventToViewModel(CRcvChqEvent xRcvChqEvent);

    /// <summary>
    /// Returns a list of CChq rather than the event itself, unlike the other ViewModel-to-event
    /// converters here, which each return their event type.
    /// </summary>
    Task<IList<CChq>> ConvertViewModelToRcvChqEvent(CRcvChqEvent xRcvChqEvent, ViewModel xModel,
        bool xIsChangeStatus = false);

    Task<CRcvBondEvent?> GetRcvBondEventFactory(int xChqID, ERcvPayDocDueableStatus xBondStatus);

    IFormFieldContainer GetRcvBondBooks(ViewModel? xFiltersValue = null);

    Task<CRcvPayDocDueable?> GetRcvBondBook(int xID);

    Task<CRcvPayDocDueable?> CancelRcvBondLastEvent(int xChqID);

    Task<IFinDoc?> GetRcvBondLastEvent(int xChqID);

    Task<CRcvBondEvent?> SaveRcvBondEvent(CRcvBondEvent xRcvBondEvent, bool xIsChangeState = false);

    ViewModel ConvertRcvBondBookToViewModel(CRcvPayDocDueable xRcvBond, bool xGetX = false);
    
    Task<CRcvBondEvent?> ConvertViewModelToRcvBondEvent(CRcvBondEvent xRcvBondEvent, ViewModel xModel, bool xIsChangeStatus = false);
    ViewModel ConvertRcvBondEventToViewModel(CRcvBondEvent xRcvBondEvent);

    IFormFieldContainer GetPayPermitsList(ViewModel? xFiltersValue = null);

    Task<CPayPermit?> GetPayPermit(int xDocId = 0, bool xGetNewOnZero = false);

    Task<IList<CPaySbjItem>> GetPaysRelatedToPayPermit(int xPayPermitID);

    Task<CalrenorOkResult> SavePayPermit(CPayPermit xPayPermit, bool xIgnoreWarning = false, bool xIsChangeState = false);

    Task<IList<CPayPermitItem>> GetPayPermitItemsRelatedToStaredSbj(int SbjID, string xFromDate = "",
        string xToDate = "", int[]? xSubsbs = null, IUser? xCurrentUser = null);

    ViewModel ConvertPayPermitItemToViewmodel(CPayPermitItem xPayPermitItem);

    ViewModel ConvertPayPermitToViewModel(CPayPermit xPayPermit);

    Task<CPayPermit> ConvertViewModelToPayPermit(CPayPermit xPayPermit, ViewModel xModel);


    /// <summary>
    /// xDetailName, xMasterID and xMasterPath are optional, so a call with only xIsRcv passes null,
    /// 0 and null for them.
    /// </summary>
    Task<ViewModel> RptSbjReviewFactory(bool xIsRcv, ViewModel? xFiltersValue = null, string? xDetailName = null,  int xMasterID = 0, string? xMasterPath = null);
    /// <summary>
    /// Has the same signature as ITaxGovRepository.GetRelatedKeyToFactory. A class implementing
    /// both interfaces satisfies both with one public method unless it uses explicit interface
    /// implementation.
    /// </summary>
    string? GetRelatedKeyToFactory(LookupInfo xLookupInfo);
}
