/*
 * Matches accounting receipts and payments against bank transaction items, either automatically or
 * by hand, and changes the difference status of bank items. It also handles paid cheques: it loads
 * cheque decks and cheques, checks and applies state changes, reads or cancels pay events, and
 * saves cheque events. Entities are first loaded through _kernelRepository or CPersistable, and
 * the heavier domain calls then run inside CalrenorOther.RunAsync. Saving a cheque event follows a
 * fixed order in one DBSession: save, optionally toggle the status, commit, and always close in
 * finally. The remaining methods flatten cheque or bond objects and receipt proxies into ViewModel
 * dictionaries for the views.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Tree;
using Solvorio.Treasury;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Linq;
using System.Collections;

namespace Solvorio.WebData.Repositories;

public partial class TreasuryRepository : ITreasuryRepository
{
    /// <summary>
    /// Automatic matching over a date range for one bank account. The account is loaded first, and
    /// the matching itself runs through CalrenorOther.RunAsync. Returns the int result of
    /// CBankRcvPay.AutoSetTransactinDiffrence.
    /// </summary>
    public async Task<int> AutoSetTransactinDiffrence(int xBankAccountID, string xStartDate, string xEndDate)
    {
        Solvorio.Kernel.CBankAccount bankAccount = await _kernelRepository.GetBankAccount(xBankAccountID);
        return await CalrenorOther.RunAsync(() => Solvorio.Treasury.CBankRcvPay.AutoSetTransactinDiffrence(bankAccount, xStartDate, xEndDate));
    }

    /// <summary>
    /// Manual matching: both selections must be non-empty, the bank account is loaded, and the net
    /// amounts of the two sides must agree before the relation is stored. Failures come back as
    /// CException, never as false.
    /// </summary>
    public async Task<bool> ManualSetTransactinDiffrence(int xBankAccountID, IList<Solvorio.Treasury.CBankRcvPay> xRcvPays, IList<Solvorio.Kernel.CBankTransactionItem> xTransItems)
    {
        // An empty selection on either side throws before any database read.
        if (xRcvPays.Count == 0)
            throw new CException("هيچ رسيد حسابداري انتخاب نشده است".Translate());

        if (xTransItems.Count == 0)
            throw new CException("هيچ تراكنش بانكي انتخاب نشده است".Translate());

        Solvorio.Kernel.CBankAccount bankAccount = await _kernelRepository.GetBankAccount(xBankAccountID);

        return await CalrenorOther.RunAsync(() =>
        {
            // The bank side's net amount is total debit minus total credit. For example, items
            // with debit 500 and credit 200 give 300.
            var bankDebitTotal = xTransItems.Sum(c => c.Debit);
            var bankCreditTotal = xTransItems.Sum(c => c.Credit);
            var eqBankItemsTotal = bankDebitTotal - bankCreditTotal;
            // The receipt side's net amount is BankDebit minus BankCredit summed over the
            // receipts. Receipts with BankDebit 300 and BankCredit 0 give 300, which matches the
            // bank example and passes.
            var eqRcvPaysTotal = xRcvPays.Sum(c => c.BankDebit) - xRcvPays.Sum(c => c.BankCredit);
            // A mismatch is allowed only when the account has Support, the number of items is
            // even, bank debits equal bank credits, and that debit total equals the receipt net.
            // Example: two items with debit 400 and credit 400 give a bank net of 0, and receipts
            // net 400; since 2 is even, 400 equals 400 and 400 equals 400, the call passes despite
            // 0 differing from 400.
            if (eqBankItemsTotal != eqRcvPaysTotal &&
                (bankAccount.Support == null || xTransItems.Count % 2 != 0 || bankDebitTotal != bankCreditTotal || bankDebitTotal != eqRcvPaysTotal))
            {
                // The message depends on the selection size: one for a single row on each side,
                // another for sums over several rows.
                if (xTransItems.Count <= 1 && xRcvPays.Count <= 1)
                    throw new CException("مبالغ سطرهاي انتخاب شده متناظر نيستند !".Translate());
                else
                    throw new CException("جمع جبري مبالغ سطرهاي انتخاب شده متناظر نيستند !".Translate());
            }
            // Reached only when the totals agree or the Support case above applies.
            CBankRcvPay.SetManualRelation(xRcvPays, xTransItems);
            return true;
        });
    }

    /// <summary>
    /// Starts the status change on a new task and returns it without awaiting it, so exceptions
    /// thrown inside appear only when the caller awaits the returned task.
    /// </summary>
    public Task ChangeStatusBankTransactionItems(IList<int> xIDs, EBankTransactionDiffrenceStatus xDiffrenceStatus)
    {
        var task = new TaskFactory().StartNew(() =>
        {
            // Loads every item whose ID is in xIDs, using a numeric IN condition.
            IList<CBankTransactionItem> items = CPersistable.GetList<CBankTransactionItem>(Condition.MakeInNumeric("{0}", xIDs));
            // No matching rows faults the task with a plain Exception, not a CException.
            if (items.Count == 0) throw new Exception("موردي يافت نشد");

            // Only the first item's status is checked. If it is admixture, the list grows to
            // include all related items, so the new status reaches the whole mixed group and not
            // just the selected IDs.
            if (items.FirstOrDefault().DiffrenceStatus == EBankTransactionDiffrenceStatus.admixture)
                items = CBankTransactionItem.GetAllRelatedItems(items);

            CBankTransactionItem.SetStatus(xDiffrenceStatus, items);
        });

        return task;
    }

    public Task<IList<CChqDeck>> GetChqDecks(EChqDeckStatus xStatus)
    {
        // Filters decks by Status equal to the enum's integer value. The true flag is passed
        // through as given.
        string condition = Condition.MakeNumeric("{0}.Status", (int)xStatus, true);

        return CPersistable.GetListAsync<CChqDeck>(condition, true);
    }
    public IFormFieldContainer GetPayChqBooks(ViewModel xFiltersValue = null)
    {
        // The side-view filter form is reset and its controls are built before any values are set,
        // because SetValues needs the built controls.
        var container = new FormFieldCollection().AddPayChqBookSideView().Reset();
        container.BuildControls();
        if (xFiltersValue != null)
            container.SetValues(xFiltersValue);
        return container;
    }

    public Task<CPayChq> GetPayChqBook(int xID)
    {
        return CPersistable.GetXAsync<CPayChq>(xID);
    }

    /// <summary>
    /// Validates the requested target state against the cheque's current state, then lets
    /// CTreasuryMgr create the event. Target states other than collected and canceled skip every
    /// check.
    /// </summary>
    public async Task<CPayChq> ChangeStatePayChqEvent(ERcvPayDocDueableStatus xPayChqStatus, int xID)
    {
        var chq = await GetPayChqBook(xID);
        switch (xPayChqStatus)
        {
            case ERcvPayDocDueableStatus.collected:
                // Collecting is refused when the cheque is already collected, is not collectable,
                // or belongs to a draft document, unless UseChabok is enabled.
                if (chq.Status == ERcvPayDocDueableStatus.collected)
                    throw new Exception("اين چك قبلا برداشت شده است".Translate());
                if (!chq.IsCollectable)
                    throw new Exception("اين چك قابل برداشت نمي باشد".Translate());
                if (chq.GenericDoc.DocStatus == EDocStatus.Draft && !AppConfig.Instance().UseChabok)
                    throw new Exception("رسيد پرداخت در وضعيت پيش نويس است ابتدا آنرا تاييد كنيد".Translate());
                break;
            case ERcvPayDocDueableStatus.canceled:
                // Cancelling uses the same three checks as collecting, applied to the canceled
                // state and IsCancelAble.
                if (chq.Status == ERcvPayDocDueableStatus.canceled)
                    throw new Exception("اين چك قبلا ابطال شده است".Translate());
                if (!chq.IsCancelAble)
                    throw new Exception("اين چك قابل ابطال نمي باشد".Translate());
                if (chq.GenericDoc.DocStatus == EDocStatus.Draft && !AppConfig.Instance().UseChabok)
                    throw new Exception("رسيد پرداخت در وضعيت پيش نويس است ابتدا آنرا تاييد كنيد".Translate()); break;
        }

        // The factory applies the state change. Its result carries the cheque that is returned to
        // the caller.
        var result = CTreasuryMgr.Instance().PayChqEventFactory(xPayChqStatus, chq);
        return result.Chq;
    }

    /// <summary>
    /// The cheque is loaded again after the cancel, so the caller gets its state as left by
    /// CancelLastPayEvent, not the copy loaded before it.
    /// </summary>
    public async Task<CPayChq> CancelLastPayEvent(int xChqID)
    {
        CPayChq chq = await CPersistable.GetXAsync<CPayChq>(xChqID);
        await CalrenorOther.RunAsync(() => CKernelMgr.Instance().CancelLastPayEvent(chq));
        chq = await CPersistable.GetXAsync<CPayChq>(xChqID);
        return chq;
    }

    public async Task<IList<CGenericDoc>> GetAllPayEvent(int xID)
    {
        CPayChq chq = await GetPayChqBook(xID);
        // Unlike the neighbouring methods, this call is not wrapped in CalrenorOther.RunAsync and
        // runs directly after the load.
        return CKernelMgr.Instance().GetAllPayEvent(chq);
    }

    public async Task<IFinDoc> GetLastPayEvent(int xChqID = 0)
    {
        // A zero cheque ID returns null without querying.
        if (xChqID == 0)
            return null;

        var Chq = await CPersistable.GetAsync<CPayChq>(xChqID);

        // The false flag is passed through to GetLastPayEvent as given.
        return await CalrenorOther.RunAsync(() => CKernelMgr.Instance().GetLastPayEvent(Chq, false));
    }
    /// <param name="xID"></param>
    /// <param name="xChqID"></param>
    /// <returns></returns>
    public Task<CPayChqEvent> GetPayChqEvent(int xID = 0, int xChqID = 0)
    {
        // The cheque ID is compared against Chq.ID and the event ID against ID, and the merge uses
        // the true flag. A zero argument is left out when the other one is given.
        var condition = xID == 0 ? "{0}.Chq.ID=" + xChqID
            : xChqID == 0 ? "{0}.ID=" + xID
            : Condition.Merge("{0}.Chq.ID=" + xChqID, "{0}.ID=" + xID, true);
        // Examples: xID 0 and xChqID 7 give "{0}.Chq.ID=7"; xID 5 and xChqID 0 give "{0}.ID=5";
        // both zero give "{0}.Chq.ID=0".
        return CPersistable.GetXAsync<CPayChqEvent>(condition);
    }
    /// <summary>
    /// Toggles an event between draft and final inside the caller's session. The caller commits it,
    /// as SavePayChqEvent does.
    /// </summary>
    public CPayChqEvent ChangeStatusPayChqEvent(CPayChqEvent xPayChqEvent, ISession xDbs, bool xIsSaved = true)
    {
        // Statuses at or below final flip: Draft becomes final, and any other status in that range
        // becomes Draft. Statuses above final keep their value, so OnChangeStatus then gets the
        // same old and new status.
        EDocStatus newStatus = xPayChqEvent.DocStatus <= EDocStatus.final ? (xPayChqEvent.DocStatus == EDocStatus.Draft ? EDocStatus.final : EDocStatus.Draft) : xPayChqEvent.DocStatus;
        // OnChangeStatus runs with the old and new status before the draft or confirm step is
        // applied.
        xPayChqEvent.OnChangeStatus(xDbs, xPayChqEvent.DocStatus, newStatus, false);
        // Moving to Draft always calls DownToDraft. Any other result calls UpToConfirm only when
        // xIsSaved is true, which is the default.
        if (newStatus == EDocStatus.Draft)
            xPayChqEvent.DownToDraft(xDbs, false);
        else if (xIsSaved)
            xPayChqEvent.UpToConfirm(xDbs, false);

        return xPayChqEvent;
    }
    /// <summary>
    /// Saves the event and, when asked, toggles its status, all in one session, so both changes
    /// commit together or not at all.
    /// </summary>
    public async Task<CPayChqEvent> SavePayChqEvent(CPayChqEvent xPayChqEvent, bool xIsChangeState = false)
    {
        DBSession dbs = new DBSession(false);
        try
        {
            // Save must come before the status change, which works on the event as saved in this
            // session.
            await CalrenorOther.RunAsync(() =>
            {
                xPayChqEvent.Save(dbs);
                if (xIsChangeState)
                    ChangeStatusPayChqEvent(xPayChqEvent, dbs.Session);
            });

            // Reached only if the save and the status change finished without throwing; otherwise
            // nothing is committed.
            await dbs.CommitAsync();
            return xPayChqEvent;
        }
        finally
        {
            // Closes the session whether or not the commit happened.
            await dbs.CloseAsync();
        }
    }
    /// <summary>
    /// Returns the event to show for a cheque. A zero ID returns null.
    /// </summary>
    public async Task<CPayChqEvent> GetPayChqEventFactory(int xChqID, ERcvPayDocDueableStatus payChqStatus)
    {
        if (xChqID == 0)
            return null;
        CPayChq Chq = await CPersistable.GetAsync<CPayChq>(xChqID);
        CPayChqEvent doc = new CPayChqEvent();
        // An Active cheque gets a new, unsaved event built by the factory for the requested
        // status. Any other cheque gets its stored event, looked up by cheque ID.
        if (Chq.Status == ERcvPayDocDueableStatus.Active)
            doc = CTreasuryMgr.Instance().PayChqEventFactory(payChqStatus, Chq);
        else
            doc = await CPersistable.GetXAsync<CPayChqEvent>("{0}.Chq.ID=" + xChqID);
        return doc;
    }

    /// <summary>
    /// Builds one of two shapes. The summary shape (xGetX false) carries ObjVer and an account
    /// converted through _kernelRepository. The detail shape adds currency fields, an inline
    /// account, the cheque deck for cheques, and the list of events. A null input returns null.
    /// </summary>
    public ViewModel ConvertPayBondBookToViewModel(CRcvPayDocDueable xPayBond, bool xGetX = false)
    {
        // A null bond returns null, not an empty ViewModel.
        if (xPayBond == null)
            return null;
        ViewModel pbVM = new ViewModel();
        if (!xGetX)
        {

            pbVM = new ViewModel()
            {
                { "ID", xPayBond.ID },
                { "ObjVer", xPayBond.ObjVer },
                { "RcvPayDate", xPayBond.RcvPayDate },
                { "RcvPayNo", xPayBond.RcvPayNo },
                { "DueDate", xPayBond.DueDate },
                { "Comments", xPayBond.Comments },
                { "Status", xPayBond.Status },
                { "StatusText", xPayBond.StatusText },
                { "Amount", xPayBond.Amount },
                { "DocNo", xPayBond.DocNo },
                { "Bank", xPayBond.Bank },
                { "Branch", xPayBond.Branch },
                { "UsageTitle", xPayBond.UsageTitle },
                { "BankBranch", xPayBond.BankBranch },
                { "RcvPayID", xPayBond.RcvPayID },
                { "SubSbName", xPayBond.SubSbName },
                { "SubSb2Name", xPayBond.SubSb2Name },
                {"SubSb", new ViewModel(){
                            {"ID",xPayBond.SubSbID},
                            {"Code",xPayBond.SubSbCode},
                            {"CodeText",xPayBond.SubSbCodeText},
                            {"Name",xPayBond.SubSbName} }
                },
                {"SubSb2", new ViewModel(){
                            {"ID",xPayBond.SubSb2?.ID},
                            {"Code",xPayBond.SubSb2Code},
                            {"CodeText",xPayBond.SubSb2CodeText},
                            {"Name",xPayBond.SubSb2Name} }
                },
                {"GenericDoc", new ViewModel(){
                            {"ID",xPayBond.GenericDoc.ID},
                            {"DocDate", xPayBond.GenericDoc.DocDate},
                            {"DocNo", xPayBond.GenericDoc.DocNo},
                            {"SubSbCode", xPayBond.GenericDoc.SubSbCode},
                            {"SubSbName", xPayBond.GenericDoc.SubSbName},
                            {"DocStatusTitle", xPayBond.GenericDoc.DocStatusTitle},
                            {"DocDescription", xPayBond.GenericDoc.DocDescription},
                            {"DocStatus" ,xPayBond.GenericDoc.DocStatus},
                            {"Comments" , xPayBond.GenericDoc.Comments} }
                },
                { "Account", (_kernelRepository.ConvertAccountToViewModel(xPayBond.Account, true)) }
            };
        }
        else
        {
            // Detail shape. ActiveText holds the same StatusText value as StatusText, and Account
            // fields read through null-conditionals, so a missing account gives null entries.
            pbVM = new ViewModel()
            {
                { "ID", xPayBond.ID },
                { "RcvPayDate", xPayBond.RcvPayDate },
                { "RcvPayNo", xPayBond.RcvPayNo },
                { "DueDate", xPayBond.DueDate },
                { "Comments", xPayBond.Comments },
                { "Status", xPayBond.Status },
                { "StatusText", xPayBond.StatusText },
                { "Amount", xPayBond.Amount },
                { "DocNo", xPayBond.DocNo },
                { "BankBranch", xPayBond.BankBranch },
                { "Bank", xPayBond.Bank },
                { "Branch", xPayBond.Branch },
                { "UsageTitle", xPayBond.UsageTitle },
                { "CreditCurrencyAmount", xPayBond.CreditCurrencyAmount },
                { "DebitCurrencyAmount", xPayBond.DebitCurrencyAmount },
                { "CurrencyDsc", xPayBond.CurrencyDsc },
                { "IsNote", xPayBond.IsNote },
                { "RcvPayID", xPayBond.RcvPayID },
                { "ActiveText", xPayBond.StatusText },
                { "BankDsc", xPayBond.BankDsc },
                { "SubSbName", xPayBond.SubSbName },
                { "SubSb2Name", xPayBond.SubSb2Name },
                {"SubSb", new ViewModel(){
                            {"ID",xPayBond.SubSbID},
                            {"Code",xPayBond.SubSbCode},
                            {"CodeText",xPayBond.SubSbCodeText},
                            {"Name",xPayBond.SubSbName} }
                },
                {"SubSb2", new ViewModel(){
                            {"ID",xPayBond.SubSb2?.ID},
                            {"Code",xPayBond.SubSb2Code},
                            {"CodeText",xPayBond.SubSb2CodeText},
                            {"Name",xPayBond.SubSb2Name} }
                },
                {"GenericDoc", new ViewModel(){
                            {"ID",xPayBond.GenericDoc.ID},
                            {"DocDate", xPayBond.GenericDoc.DocDate},
                            {"DocNo", xPayBond.GenericDoc.DocNo},
                            {"SubSbCode", xPayBond.GenericDoc.SubSbCode},
                            {"SubSbName", xPayBond.GenericDoc.SubSbName},
                            {"DocStatusTitle", xPayBond.GenericDoc.DocStatusTitle},
                            {"DocDescription", xPayBond.GenericDoc.DocDescription},
                            {"DocStatus" ,xPayBond.GenericDoc.DocStatus},
                            {"Comments" , xPayBond.GenericDoc.Comments} }
                             },
                {"Account", new ViewModel() {
                                {"ID",xPayBond.Account?.ID },
                                {"Code",xPayBond.Account?.Code },
                                {"CodeName",xPayBond.Account?.CodeName },
                                {"Name",xPayBond.Account?.Name }
                                }
                }
            };
            // Only a CPayChq gets a ChqDeck entry, built from its deck's properties.
            if (xPayBond is CPayChq payChq)
            {
                pbVM["ChqDeck"] = new ViewModel()
                    {
                        {"ID" , payChq.ChqDeckID},
                        {"IsActive",payChq.ChqDeck.IsActive},
                        {"ChqConfigID",payChq.ChqDeck.ChqConfigID},
                        {"ChqDeckIssueText",payChq.ChqDeck.ChqDeckIssueText},
                        {"Bank",payChq.ChqDeck.Bank},
                        {"DeckNo",payChq.ChqDeck.DeckNo},
                        {"Dsc",payChq.ChqDeck.Dsc},
                        {"DscChq",payChq.ChqDeck.DscChq},
                        {"FirstNo",payChq.ChqDeck.FirstNo},
                        {"IdleSheets",payChq.ChqDeck.IdleSheets},
                        {"LastNo",payChq.ChqDeck.LastNo},
                        {"PreChqDocNo",payChq.ChqDeck.PreChqDocNo},
                        {"RegisterDate",payChq.ChqDeck.RegisterDate},
                        {"Status",payChq.ChqDeck.Status}
                };
            }
            // The events come from CTreasuryMgr as ViewModels and are copied into an array. A null
            // list gives an empty array, so Items is always present in the detail shape.
            IList<ViewModel> payChqEvents = CTreasuryMgr.Instance().GetAllPayChqNoteEvent(xPayBond);
            var items = new ViewModel[payChqEvents?.Count ?? 0];
            for (var i = 0; i < (payChqEvents?.Count ?? 0); i++)
                items[i] = payChqEvents[i];
            pbVM["Items"] = items;
        }

        return pbVM;
    }

    /// <summary>
    /// Copies every listed proxy property into a ViewModel under the same key name, with no nesting
    /// or conversion.
    /// </summary>
    public ViewModel ConvertRcvPayDocProxyToViewModel(RcvPayDocProxy xPayBond, bool xGetX = false)
    {
        return new ViewModel
                {
                    {"AccountName", xPayBond.AccountName },
                    {"AccountNo", xPayBond.AccountNo },
                    {"Amount", xPayBond.Amount },
                    {"AmountAsBaseCurrency", xPayBond.AmountAsBaseCurrency },
                    {"Bank", xPayBond.Bank },
                    {"BankBranch", xPayBond.BankBranch },
                    {"BaseCurrencyAmount", xPayBond.BaseCurrencyAmount },
                    {"Branch", xPayBond.Branch },
                    {"Comments", xPayBond.Comments },
                    {"CreditCurrencyAmount", xPayBond.CreditCurrencyAmount },
                    {"CurrencyAgreementRate", xPayBond.CurrencyAgreementRate },
                    {"CurrencyAmountSymbol", xPayBond.CurrencyAmountSymbol },
                    {"CurrencyDsc", xPayBond.CurrencyDsc },
                    {"CustomDsc", xPayBond.CustomDsc },
                    {"DebitCurrencyAmount", xPayBond.DebitCurrencyAmount },
                    {"DocDate", xPayBond.DocDate },
                    {"DocDescription", xPayBond.DocDescription },
                    {"DocKind", xPayBond.DocKind },
                    {"DocNo", xPayBond.DocNo },
                    {"DocStatus", xPayBond.DocStatus },
                    {"DocTypeTitle", xPayBond.DocTypeTitle },
                    {"Dsc", xPayBond.Dsc },
                    {"DueDate", xPayBond.DueDate },
                    {"GenericDocID", xPayBond.GenericDocID },
                    {"HasMultiCurrency", xPayBond.HasMultiCurrency },
                    {"ID", xPayBond.ID },
                    {"IsPay", xPayBond.IsPay },
                    {"IsRcv", xPayBond.IsRcv },
                    {"ItemNo", xPayBond.ItemNo },
                    {"MethodAccountName", xPayBond.MethodAccountName },
                    {"MethodDsc", xPayBond.MethodDsc },
                    {"MethodName", xPayBond.MethodName },
                    {"ObjVer", xPayBond.ObjVer },
                    {"PayAmount", xPayBond.PayAmount },
                    {"PlaceName", xPayBond.PlaceName },
                    {"RcvAmount", xPayBond.RcvAmount },
                    {"RcvPayComments", xPayBond.RcvPayComments },
                    {"RcvPayDate", xPayBond.RcvPayDate },
                    {"RcvPayID", xPayBond.RcvPayID },
                    {"RcvPayNo", xPayBond.RcvPayNo },
                    {"RcvPaySubSbName", xPayBond.RcvPaySubSbName },
                    {"Reciever", xPayBond.Reciever },
                    {"Side", xPayBond.Side },
                    {"Status", xPayBond.Status },
                    {"StatusText", xPayBond.StatusText },
                    {"SubSb2Name", xPayBond.SubSb2Name },
                    {"SubSbName", xPayBond.SubSbName },
                    {"UsageTitle", xPayBond.UsageTitle },
                    {"WasDelivered", xPayBond.WasDelivered }
                };
    }
}
