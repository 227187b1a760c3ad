// W.8 (Treasury, Human, TaxBook, TaxGov, TaxGovInfoService, CSRService): each resolved from the started program's
// services, one real call of it. The receipt is posted as a client posts it (a view model of JSON), through the
// receipt converter (W.7's, which the program registers once the treasury's command set is on).
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Human;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Sale;
using Solvorio.TaxBook;
using Solvorio.TaxGov;
using Solvorio.Tests.P002;
using Solvorio.Tests.P003;
using Solvorio.Tests.P009;
using Solvorio.Tests.P016;
using Solvorio.Tests.P018;
using Solvorio.Tests.P007;
using Solvorio.Tests.P021;
using Solvorio.Treasury;
using Solvorio.Tree;
using Solvorio.WebData.Repositories;
using Solvorio.WebData.Services;
using WebCommon;
using WebSolvorio.Services;
using Xunit;

namespace Solvorio.Tests.PW;

public partial class JobW_8Tests
{
    // Treasury: a receipt of a subject line and a cash line made from JSON, saved, read back with its ledger lines.
    [Fact]
    public async Task JobW_8_TreasuryRepository()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var date = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(date);
        var (account, party) = Job018_1Tests.Party(tag);
        var (cash, _) = Job003_1Tests.Accounts(tag);
        var sbj = Job018_1Tests.RcvSubject(tag, account);
        var method = Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, cash);
        var vm = JsonSerializer.Deserialize<ViewModel>($$"""
            {"DocNo": "", "DocDate": "{{date}}", "ObjVer": 0, "Comments": "W.8", "SubSb": {"ID": {{party.ID}} },
             "RcvSbjItems": [{"ID": 0, "Amount": 700, "Comments": "", "Sbj": {"ID": {{sbj.ID}} }, "SubSb": {"ID": {{party.ID}} } }],
             "PaySbjItems": [],
             "DocItems": [{"ID": 0, "Amount": 700, "Comments": "", "DocNo": "", "Method": {"ID": {{method.ID}} } }]}
            """);

        using var scope = program.Services.CreateScope();
        var treasury = scope.ServiceProvider.GetRequiredService<ITreasuryRepository>();
        // Through the converter the program registered at its start for receipts (W.7), which calls ConvertViewModelToRcv.
        var rcv = (CRcv)CKernelMgr.Instance().ConvertVmToEntity(await treasury.GetRcv(0, true), vm);
        treasury.SaveRcvPay(rcv);

        var saved = await treasury.GetRcv(rcv.ID);
        Assert.Contains(saved.GenLdItems, l => l.Account.ID == account.ID && l.SubSb.ID == party.ID && l.Credit == 700);
        var back = treasury.ConvertRcvPayToViewModel(saved);
        Assert.Equal("W.8", back["Comments"]);
        Assert.Equal(700.0, Assert.Single((ViewModel[])back["DocItems"])["Amount"]);
    }

    // Treasury rule: a receipt edited on the screen keeps the lines sent by their IDs (with the amounts sent) and drops the
    // saved lines not sent; a form read before another save is refused.
    [Fact]
    public async Task JobW_8_TreasuryRepository_EditedLines()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var date = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(date);
        var (account, party) = Job018_1Tests.Party(tag);
        var (cash, _) = Job003_1Tests.Accounts(tag);
        var sbj = Job018_1Tests.RcvSubject(tag, account);
        var method = Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, cash);
        var (rcv, _) = Job018_1Tests.NewReceipt(party, sbj, method, 300);
        var second = rcv.NewRcvSbjItem(sbj, party);
        second.Amount = 400;
        rcv.AddSbjItem(second);
        rcv.DocItems.Single().Amount = 700;
        rcv.Save();

        using var scope = program.Services.CreateScope();
        var treasury = scope.ServiceProvider.GetRequiredService<ITreasuryRepository>();
        var saved = await treasury.GetRcv(rcv.ID);
        var kept = saved.RcvSbjItems.First(i => i.Amount == 300).ID;
        string form(int objVer) => $$"""
            {"DocNo": "", "DocDate": "{{date}}", "ObjVer": {{objVer}}, "Comments": "edited", "SubSb": {"ID": {{party.ID}} },
             "RcvSbjItems": [{"ID": {{kept}}, "Amount": 700, "Sbj": {"ID": {{sbj.ID}} }, "SubSb": {"ID": {{party.ID}} } }], "PaySbjItems": [],
             "DocItems": [{"ID": {{saved.DocItems.Single().ID}}, "Amount": 700, "Method": {"ID": {{method.ID}} } }]}
            """;
        await treasury.ConvertViewModelToRcv(saved, JsonSerializer.Deserialize<ViewModel>(form(saved.ObjVer)));
        treasury.SaveRcvPay(saved);

        var edited = await treasury.GetRcv(rcv.ID);
        Assert.Equal((kept, 700.0), (edited.RcvSbjItems.Single().ID, edited.RcvSbjItems.Single().Amount));
        await Assert.ThrowsAsync<ValidationException>(() => treasury.ConvertViewModelToRcv(edited, JsonSerializer.Deserialize<ViewModel>(form(saved.ObjVer - 1))));
    }

    // Treasury cheques: a payment posted as the client posts it, with a paid cheque from a deck (its payee) and a line
    // spending a received cheque, is saved; read back as the client receives it, the cheque has its deck, number and
    // payee, and the spent line its received cheque, of that cheque's amount and spent.
    [Fact]
    public async Task JobW_8_TreasuryRepository_Cheques()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var date = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(date);
        Job009_8Tests.BankLedger(tag);
        var deck = CPersistable.GetX<CBankAccount>(Job009_8Tests.NewBankAccount(tag).ID).ChqDecks.Single();
        var (account, party) = Job018_1Tests.Party(tag);
        var (chqAccount, _) = Job003_1Tests.Accounts(tag);
        var (_, rcvChq) = Job018_3Tests.Receipt<CChq>(party, Job018_1Tests.RcvSubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.Chq, chqAccount), 400);
        var payChq = Job018_1Tests.Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.Chq, chqAccount);
        var spent = Job018_1Tests.Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.SpentChq, chqAccount);
        var vm = JsonSerializer.Deserialize<ViewModel>($$"""
            {"DocNo": "", "DocDate": "{{date}}", "ObjVer": 0, "Comments": "W.8", "SubSb": {"ID": {{party.ID}} },
             "RcvSbjItems": [], "PaySbjItems": [{"ID": 0, "Amount": 700, "Sbj": {"ID": {{Job018_2Tests.PaySubject(tag, account).ID}} }, "SubSb": {"ID": {{party.ID}} } }],
             "DocItems": [{"ID": 0, "Amount": 300, "DocNo": "101", "DueDate": "{{date}}", "Reciever": "Payee {{tag}}", "WasDelivered": true,
                           "Method": {"ID": {{payChq.ID}} }, "ChqDeck": {"ID": {{deck.ID}} } },
                          {"ID": 0, "Amount": 0, "Method": {"ID": {{spent.ID}} }, "RcvChq": {"ID": {{rcvChq.ID}} } }]}
            """);

        using var scope = program.Services.CreateScope();
        var treasury = scope.ServiceProvider.GetRequiredService<ITreasuryRepository>();
        var pay = await treasury.ConvertViewModelToPay(await treasury.GetPay(0, true), vm);
        Assert.Equal("", treasury.SaveRcvPay(pay).Message);

        var lines = JsonSerializer.SerializeToElement(treasury.ConvertRcvPayToViewModel(await treasury.GetPay(pay.ID))).GetProperty("DocItems");
        var chq = lines.EnumerateArray().Single(l => l.TryGetProperty("ChqDeck", out _));
        Assert.Equal((deck.ID, "101", "Payee " + tag), (chq.GetProperty("ChqDeck").GetProperty("ID").GetInt32(),
            chq.GetProperty("DocNo").GetString(), chq.GetProperty("Reciever").GetString()));
        var received = lines.EnumerateArray().Single(l => l.TryGetProperty("RcvChq", out _)).GetProperty("RcvChq");
        Assert.Equal((rcvChq.ID, 400.0, (int)ERcvPayDocDueableStatus.Spend), (received.GetProperty("ID").GetInt32(),
            received.GetProperty("Amount").GetDouble(), received.GetProperty("Status").GetInt32()));
    }

    // Treasury note books, listed as the client lists them (filters posted as JSON, rows serialised): a received note
    // with its due date, status, usage and related party, and a paid note with its due date, status, payee and delivery.
    [Fact]
    public async Task JobW_8_TreasuryRepository_NoteBooks()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var date = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(date);
        var (account, party) = Job018_1Tests.Party(tag);
        var (noteAccount, _) = Job003_1Tests.Accounts(tag);
        var related = Job018_1Tests.Party(tag + "r").Item2;
        var usage = new CBondUsage { Title = "U" + tag };
        usage.Save();
        var (rcv, received) = Job018_1Tests.NewReceipt(party, Job018_1Tests.RcvSubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.PromissoryNote, noteAccount), 200);
        var rcvNote = (CRcvPayDocDueable)received;
        (rcvNote.DueDate, rcvNote.Usage, rcvNote.SubSb2) = (date, usage, related);
        rcv.Save();
        var (pay, paid) = Job018_2Tests.NewPayment(party, Job018_2Tests.PaySubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.PromissoryNote, noteAccount), 350);
        var payNote = (CRcvPayDocDueable)paid;
        (payNote.DueDate, payNote.Reciever, payNote.WasDelivered) = (date, "Payee " + tag, true);
        pay.Save();

        using var scope = program.Services.CreateScope();
        var treasury = scope.ServiceProvider.GetRequiredService<ITreasuryRepository>();
        var filter = JsonSerializer.Deserialize<ViewModel>($$"""{"SubSb": [{{party.ID}}]}""");
        var rcvRow = Assert.Single(JsonSerializer.SerializeToElement(await treasury.GetRcvBondBooks(filter).GetMasterDataAsync()).EnumerateArray());
        Assert.Equal((date, (await treasury.GetRcvBondBook(received.ID)).StatusText, usage.Title, related.Name),
            (rcvRow.GetProperty("DueDate").GetString(), rcvRow.GetProperty("StatusText").GetString(),
             rcvRow.GetProperty("UsageTitle").GetString(), rcvRow.GetProperty("SubSb2Name").GetString()));
        var payRow = Assert.Single(JsonSerializer.SerializeToElement(await treasury.GetPayBondBooks(filter).GetMasterDataAsync()).EnumerateArray());
        Assert.Equal((date, (await treasury.GetPayBondBook(paid.ID)).StatusText, "Payee " + tag, true),
            (payRow.GetProperty("DueDate").GetString(), payRow.GetProperty("StatusText").GetString(),
             payRow.GetProperty("Reciever").GetString(), payRow.GetProperty("WasDelivered").GetBoolean()));
    }

    // Treasury guarantee cheques: a receipt posted as the client posts it, with a guarantee-cheque line (amount, number,
    // due date, bank), is saved; read back as the client receives it, the line keeps them, and the received note book lists it.
    [Fact]
    public async Task JobW_8_TreasuryRepository_GuaranteeCheque()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var date = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(date);
        var (account, party) = Job018_1Tests.Party(tag);
        var (noteAccount, _) = Job003_1Tests.Accounts(tag);
        var method = Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.ChqNote, noteAccount);
        var vm = JsonSerializer.Deserialize<ViewModel>($$"""
            {"DocNo": "", "DocDate": "{{date}}", "ObjVer": 0, "Comments": "W.8", "SubSb": {"ID": {{party.ID}} },
             "RcvSbjItems": [{"ID": 0, "Amount": 900, "Sbj": {"ID": {{Job018_1Tests.RcvSubject(tag, account).ID}} }, "SubSb": {"ID": {{party.ID}} } }],
             "PaySbjItems": [],
             "DocItems": [{"ID": 0, "Amount": 900, "DocNo": "G{{tag}}", "DueDate": "{{date}}", "Bank": "Bank {{tag}}", "Method": {"ID": {{method.ID}} } }]}
            """);

        using var scope = program.Services.CreateScope();
        var treasury = scope.ServiceProvider.GetRequiredService<ITreasuryRepository>();
        var rcv = await treasury.ConvertViewModelToRcv(await treasury.GetRcv(0, true), vm);
        Assert.Equal("", treasury.SaveRcvPay(rcv).Message);

        var line = Assert.Single(JsonSerializer.SerializeToElement(treasury.ConvertRcvPayToViewModel(await treasury.GetRcv(rcv.ID))).GetProperty("DocItems").EnumerateArray());
        Assert.Equal((900.0, "G" + tag, date, "Bank " + tag), (line.GetProperty("Amount").GetDouble(), line.GetProperty("DocNo").GetString(),
            line.GetProperty("DueDate").GetString(), line.GetProperty("Bank").GetString()));
        var row = Assert.Single(JsonSerializer.SerializeToElement(await treasury.GetRcvBondBooks(
            JsonSerializer.Deserialize<ViewModel>($$"""{"SubSb": [{{party.ID}}]}""")).GetMasterDataAsync()).EnumerateArray());
        Assert.Equal(("G" + tag, 900.0), (row.GetProperty("DocNo").GetString(), row.GetProperty("Amount").GetDouble()));
    }

    // Treasury notes, as the client receives them (serialised after the call): a received and a paid promissory note with
    // no event give their receipt and payment with its lines; the paid note's endorsement, posted from its event's view
    // model and saved through the repository, is its last event, with the note cancelled; cancelling that event stores it again.
    [Fact]
    public async Task JobW_8_TreasuryRepository_Notes()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        var (account, party) = Job018_1Tests.Party(tag);
        var (noteAccount, _) = Job003_1Tests.Accounts(tag);
        var (_, received) = Job018_3Tests.Receipt<CPromissoryNote>(party, Job018_1Tests.RcvSubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.PromissoryNote, noteAccount), 200);
        var (pay, paid) = Job018_2Tests.NewPayment(party, Job018_2Tests.PaySubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.PromissoryNote, noteAccount), 350);
        pay.Save();

        using var scope = program.Services.CreateScope();
        var treasury = scope.ServiceProvider.GetRequiredService<ITreasuryRepository>();
        var rcv = JsonSerializer.SerializeToElement(treasury.ConvertRcvPayToViewModel((CRcvPay)await treasury.GetRcvBondLastEvent(received.ID)));
        Assert.Equal(200, Assert.Single(rcv.GetProperty("RcvSbjItems").EnumerateArray()).GetProperty("Amount").GetDouble());
        var payVm = JsonSerializer.SerializeToElement(treasury.ConvertRcvPayToViewModel((CRcvPay)await treasury.GetPayBondLastEvent(paid.ID)));
        Assert.Equal(350, Assert.Single(payVm.GetProperty("PaySbjItems").EnumerateArray()).GetProperty("Amount").GetDouble());
        var endorse = await treasury.GetPayBondEventFactory(paid.ID, ERcvPayDocDueableStatus.Endorsed);
        var endorsed = await treasury.SavePayBondEvent(await treasury.ConvertViewModelToPayBondEvent(endorse,
            JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(treasury.ConvertPayBondEventToViewModel(endorse)))));
        var last = JsonSerializer.SerializeToElement(treasury.ConvertPayBondEventToViewModel((CBankNoteEvent)await treasury.GetPayBondLastEvent(paid.ID)));
        Assert.Equal((endorsed.ID, paid.ID, ERcvPayDocDueableStatus.Canceled), (last.GetProperty("ID").GetInt32(),
            last.GetProperty("Chq").GetProperty("ID").GetInt32(), (ERcvPayDocDueableStatus)last.GetProperty("Chq").GetProperty("Status").GetInt32()));
        Assert.Equal(ERcvPayDocDueableStatus.Stored, (await treasury.CancelPayBondLastEvent(paid.ID)).Status);
    }

    // Treasury lists narrowed by a row's field, posted as the client posts them (JSON read by System.Text.Json): with
    // several currencies on, pay permits by their row's currency and pay subject, and receipts by their rows' place.
    [Fact]
    public void JobW_8_TreasuryRepository_RowFilters() => Job002_3Tests.WithParams(new() { ["UsePlace"] = "1" }, () => Job009_5Tests.MultiCurrency(() =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        var (account, party) = Job018_1Tests.Party(tag);
        account.HasMultiCurrency = true;
        account.Save();
        var paySbjs = new[] { Job018_2Tests.PaySubject(tag, account), Job018_2Tests.PaySubject(tag + "b", account) };
        var permits = new[] { ECurrency.IRR, ECurrency.USD }.Select((currency, i) =>
        {
            var line = Job018_2Tests.Permit(party, paySbjs[i], 100);
            line.CurrentCurrency = currency;
            line.PayPermit.CurrencyAgreementRate = CurrencyUtility.SetCurrencyRate(null, ECurrency.USD, 500000);
            line.PayPermit.Save();
            return line.PayPermit.ID;
        }).ToList();
        var (cash, _) = Job003_1Tests.Accounts(tag);
        var (rcvSbj, method) = (Job018_1Tests.RcvSubject(tag, account), Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, cash));
        var receipts = new[] { "A", "B" }.Select(name =>
        {
            var place = CPlaceFactory.Instance().NewLeaf(null);
            place.Name = name + tag;
            place.Save();
            var (rcv, line) = Job018_1Tests.NewReceipt(party, rcvSbj, method, 100);
            rcv.RcvSbjItems.Single().Place = line.Place = place;
            rcv.Save();
            return (ID: rcv.ID, Place: place.ID);
        }).ToList();

        using var scope = program.Services.CreateScope();
        var treasury = scope.ServiceProvider.GetRequiredService<ITreasuryRepository>();
        bool[] listed(object rows, IEnumerable<int> ids) => ids.Select(((IEnumerable<GenericDocProxy>)rows).Select(r => r.ID).Contains).ToArray();
        Assert.Equal(new[] { false, true }, listed(treasury.GetPayPermitsList(JsonSerializer.Deserialize<ViewModel>("""{"CurrencyType": [840]}"""))
            .GetMasterDataAsync().Result, permits));
        Assert.Equal(new[] { true, false }, listed(treasury.GetPayPermitsList(JsonSerializer.Deserialize<ViewModel>($$"""{"CPaySbj": [{{paySbjs[0].ID}}]}"""))
            .GetMasterDataAsync().Result, permits));
        var form = (IFormFieldContainer)treasury.GetRcvPaysList(true, JsonSerializer.Deserialize<ViewModel>($$"""{"Place": [{{receipts[0].Place}}]}""")).Result["FormContainer"];
        Assert.Equal(new[] { true, false }, listed(form.GetMasterDataAsync().Result, receipts.Select(r => r.ID)));
    }));

    // The received note book narrowed by a bank, posted as the client posts it: the value that the Bank filter's lookup
    // offers the client (serialised) for one note's bank lists that note and not the note of another bank.
    [Fact]
    public async Task JobW_8_TreasuryRepository_BondBookBank()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        var (account, party) = Job018_1Tests.Party(tag);
        var (noteAccount, _) = Job003_1Tests.Accounts(tag);
        var (sbj, method) = (Job018_1Tests.RcvSubject(tag, account), Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.PromissoryNote, noteAccount));
        var notes = new[] { "A", "B" }.Select(name =>
        {
            new CBank { Name = name + tag }.Save();
            var (rcv, note) = Job018_1Tests.NewReceipt(party, sbj, method, 100);
            ((CRcvPayDocDueable)note).Bank = name + tag;
            rcv.Save();
            return note.ID;
        }).ToList();

        using var scope = program.Services.CreateScope();
        var treasury = scope.ServiceProvider.GetRequiredService<ITreasuryRepository>();
        var offered = JsonSerializer.SerializeToElement(treasury.GetRcvBondBooks()["Bank"].Lookup.ToViewModel())
            .EnumerateArray().Single(b => b.GetProperty("Text").GetString() == "A" + tag).GetProperty("Value").GetRawText();
        var rows = (IEnumerable<RcvPayDocProxy>)await treasury.GetRcvBondBooks(JsonSerializer.Deserialize<ViewModel>($$"""{"Bank": [{{offered}}]}""")).GetMasterDataAsync();
        Assert.Equal(new[] { true, false }, notes.Select(rows.Select(r => r.ID).Contains).ToArray());
    }

    // Treasury cheque events as the client posts and reads them: two received cheques collected into a bank through
    // events made at once (so under one number) are both saved, the second under the next number; each event, and a
    // paid cheque's drawing, is read back by its cheque and by its own ID (serialised after the call).
    [Fact]
    public async Task JobW_8_TreasuryRepository_ChqEvents()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var date = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(date);
        Job009_8Tests.BankLedger(tag);
        var bank = CPersistable.GetX<CBankAccount>(Job009_8Tests.NewBankAccount(tag).ID);
        var (account, party) = Job018_1Tests.Party(tag);
        var (chqAccount, _) = Job003_1Tests.Accounts(tag);
        var (sbj, method) = (Job018_1Tests.RcvSubject(tag, account), Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.Chq, chqAccount));
        var chqs = new[] { 100, 200 }.Select(amount => Job018_3Tests.Receipt<CChq>(party, sbj, method, amount).Item2.ID).ToList();
        var pay = CTreasuryMgr.Instance().NewPay(date);
        pay.SubSb = party;
        var payChq = (CPayChq)CKernelMgr.Instance().RcvPayDocFactory(pay, Job018_1Tests.Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.Chq, chqAccount));
        (payChq.ChqDeck, payChq.DocNo, payChq.DueDate, payChq.Amount) = (bank.ChqDecks.Single(), "101", date, 300);
        pay.AddDocItem(payChq);
        pay.Save();

        using var scope = program.Services.CreateScope();
        var treasury = scope.ServiceProvider.GetRequiredService<ITreasuryRepository>();
        var events = new List<CRcvChqEvent>();
        foreach (var chq in chqs)
            events.Add(await treasury.GetRcvChqEventFactory(chq, ERcvPayDocDueableStatus.Collected));
        foreach (var e in events)
        {
            var vm = JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(treasury.ConvertRcvChqEventToViewModel(e)));
            (vm["DocDate"], vm["SubSb"]) = (JsonSerializer.SerializeToElement(date), JsonSerializer.SerializeToElement(new { bank.ID }));
            await treasury.ConvertViewModelToRcvChqEvent(e, vm);
            await treasury.SaveRcvChqEvent(e);
        }
        var saved = new List<(int, int, int)>();
        foreach (var chq in chqs)
        {
            var read = JsonSerializer.SerializeToElement(treasury.ConvertRcvChqEventToViewModel(await treasury.GetRcvChqEvent(xChqID: chq)));
            var id = read.GetProperty("ID").GetInt32();
            saved.Add((id, read.GetProperty("DocNo").GetInt32(), (await treasury.GetRcvChqEvent(id)).Chq.ID));
        }
        Assert.Equal(new[] { (events[0].ID, events[0].DocNo, chqs[0]), (events[1].ID, events[0].DocNo + 1, chqs[1]) }, saved);
        var draw = await treasury.SavePayChqEvent(await treasury.GetPayChqEventFactory(payChq.ID, ERcvPayDocDueableStatus.Drawed));
        Assert.Equal((draw.ID, draw.ID), ((await treasury.GetPayChqEvent(xChqID: payChq.ID)).ID, (await treasury.GetPayChqEvent(draw.ID)).ID));
    }

    // Treasury: a received cheque on a confirmed receipt, transferred to a bank by a confirmed transfer, is listed for
    // collecting with the bank it went to.
    [Fact]
    public async Task JobW_8_TreasuryRepository_CollectTransferred()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        Job009_8Tests.BankLedger(tag);
        var bank = Job009_8Tests.NewBankAccount(tag);
        var (account, party) = Job018_1Tests.Party(tag);
        var (chqAccount, _) = Job003_1Tests.Accounts(tag);
        var (rcv, chq) = Job018_3Tests.Receipt<CChq>(party, Job018_1Tests.RcvSubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.Chq, chqAccount), 500);
        rcv.UpToConfirm();
        var transfer = CTreasuryMgr.Instance().RcvChqEventFactory(ERcvPayDocDueableStatus.Transferred, CPersistable.GetX<CChq>(chq.ID));
        transfer.SubSb = bank;
        transfer.Save();
        transfer.UpToConfirm();

        using var scope = program.Services.CreateScope();
        var list = await scope.ServiceProvider.GetRequiredService<ITreasuryRepository>().ChqsCollectableList(new[] { chq.ID });
        Assert.Equal((chq.ID, bank.ID), (list.Item1.Single().ID, list.Item3?.ID));
    }

    // Treasury: the receipts' lines of a party moved to another party, the filter posted as the client posts it (JSON read
    // by System.Text.Json) with the documents' kind among its numbers.
    [Fact]
    public async Task JobW_8_TreasuryRepository_ChangeAccounts()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var date = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(date);
        var (account, party) = Job018_1Tests.Party(tag);
        var other = Job003_1Tests.Party("TQ" + tag, account);
        var (cash, _) = Job003_1Tests.Accounts(tag);
        var (rcv, _) = Job018_1Tests.NewReceipt(party, Job018_1Tests.RcvSubject(tag, account), Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, cash), 100);
        rcv.Save();

        using var scope = program.Services.CreateScope();
        var treasury = scope.ServiceProvider.GetRequiredService<ITreasuryRepository>();
        Assert.True(await treasury.ChangeRcvPayAccounts(JsonSerializer.Deserialize<ViewModel>($$"""
            {"FromDate": "{{date}}", "ToDate": "{{date}}", "DocKind": {{(int)rcv.DocKind}}, "AccountIDs": "{{account.ID}}", "RcvSbj": true, "PaySbj": false,
             "SrcSubSbID": {{party.ID}}, "DestSubSbID": {{other.ID}} }
            """)));
        Assert.Equal(other.ID, CPersistable.GetX<CRcv>(rcv.ID).RcvSbjItems.Single().SubSb.ID);
    }

    // Human: an employee title made from JSON, saved, read back; a month's pay row saved from the screen.
    [Fact]
    public async Task JobW_8_HumanRepository()
    {
        var title = "W8T" + Guid.NewGuid().ToString("N")[..8];
        var code = Random.Shared.Next(100_000, 999_999);
        using var scope = program.Services.CreateScope();
        var human = scope.ServiceProvider.GetRequiredService<IHumanRepository>();
        var saved = human.SaveEmployeeTitle(human.ConvertViewModelToEmployeeTitle(new CEmployeeTitle(),
            JsonSerializer.Deserialize<ViewModel>($$"""{"ID": 0, "Title": "{{title}}", "Code": "{{code}}"}""")));
        var back = human.ConvertEmployeeTitleToViewModel(await human.GetEmployeeTitle(saved.ID));
        Assert.Equal(title, back["Title"]);

        // 007.2: an employee's pay row of the month edited on the screen (its days worked) and saved.
        Job007_1Tests.SignIn();
        var cycle = Job007_1Tests.NewMonth(title);
        var row = CPersistable.Get<CEmployee>(Job007_1Tests.NewEmployee(cycle, title).ID).GetEmployeeCycle(cycle);
        var values = (double[])row.Values.Clone();
        values[CBaseItemHelper.GetIndex("Bmrk")] = 30;
        human.SaveEmployeeCycle(await human.ConvertViewModelToEmployeeCycle(await human.GetEmployeeCycle(row.ID),
            JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(new { row.ObjVer, HasTax = true, HasInsure = true, Values = values }))));
        // Read back with its items (the employee's pay rows) as the client receives it, serialised after the call.
        var read = JsonSerializer.SerializeToElement(human.ConvertEmployeeCycleToViewModel(await human.GetEmployeeCycle(row.ID, true), true));
        Assert.Equal(30, read.GetProperty("Values")[CBaseItemHelper.GetIndex("Bmrk")].GetDouble());
        Assert.Equal(row.ID, Assert.Single(read.GetProperty("Employee").GetProperty("EmployeeCycles").EnumerateArray()).GetProperty("ID").GetInt32());
    }

    // Human: a new pay month got from the repository (GetWageDoc(0)) and posted back from the screen is saved.
    [Fact]
    public async Task JobW_8_HumanRepository_NewMonth()
    {
        Job007_1Tests.SignIn();
        using var scope = program.Services.CreateScope();
        var human = scope.ServiceProvider.GetRequiredService<IHumanRepository>();
        var vm = JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(human.ConvertWageDocToViewModel(await human.GetWageDoc(0))));
        var saved = human.SaveWageDoc(human.ConvertViewModelToWageDoc(await human.GetWageDoc(0), vm));
        var back = await human.GetWageDoc(saved.ID);
        Assert.Equal($"{vm["YearMonth"]}", $"{back.YearMonth}");
        Assert.False(back.IsDiff);
    }

    // Human: a new wage disk got from the repository, named, given fixed widths and a column on the screen, is saved;
    // read back, its own view model posted with the column's width changed saves again.
    [Fact]
    public async Task JobW_8_HumanRepository_WageDisk()
    {
        Job007_1Tests.SignIn();
        var name = "W8D" + Guid.NewGuid().ToString("N")[..8];
        using var scope = program.Services.CreateScope();
        var human = scope.ServiceProvider.GetRequiredService<IHumanRepository>();
        var vm = human.ConvertWageDiskToViewModel(await human.GetWageDisk(0), false);
        vm["Name"] = name;
        vm["FixedColumnWidth"] = true;
        vm["Columns"] = new[] { new { ID = 0, Title = "Net", ColumnNo = 1, DueType = 0, Expression = "Khales", PrintType = 0, Op = 0, IsHmd = false } };
        vm = JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(vm));
        var disk = await human.SaveWageDisk(await human.ConvertViewModelToWageDisk(await human.GetWageDisk(0), vm), []);
        var back = await human.GetWageDisk(disk.ID);
        Assert.Equal((name, true), (back.Name, back.FixedColumnWidth));
        var column = Assert.Single(back.Columns);
        Assert.Equal(("Net", "Khales"), (column.Title, column.VarName));
        vm = JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(human.ConvertWageDiskToViewModel(back, false)));
        var columns = JsonSerializer.Deserialize<ViewModel[]>($"{vm["Columns"]}");
        columns[0]["Width"] = 25;
        vm["Columns"] = columns;
        vm = JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(vm));
        await human.SaveWageDisk(await human.ConvertViewModelToWageDisk(await human.GetWageDisk(disk.ID), vm), []);
        var again = Assert.Single((await human.GetWageDisk(disk.ID)).Columns);
        Assert.Equal((column.ID, "Khales", 1, 25), (again.ID, again.VarName, again.OrderNo, again.Width));
        // A new disk posted with no columns saves with none.
        vm = JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(human.ConvertWageDiskToViewModel(await human.GetWageDisk(0), false)));
        vm["Name"] = name + "N";
        vm.Remove("Columns");
        var bare = await human.SaveWageDisk(await human.ConvertViewModelToWageDisk(await human.GetWageDisk(0), vm), []);
        Assert.Empty((await human.GetWageDisk(bare.ID)).Columns);
    }

    // Human: a settlement form made on the screen, its first item's column number left empty and its days:hours:minutes box
    // unchecked (no ColumnNo, no IsDHM), is saved.
    [Fact]
    public async Task JobW_8_HumanRepository_Redemption()
    {
        Job007_1Tests.SignIn();
        using var scope = program.Services.CreateScope();
        var human = scope.ServiceProvider.GetRequiredService<IHumanRepository>();
        var vm = JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(human.ConvertRedemptionToViewModel(await human.GetRedemption(0), false)));
        vm["Title"] = "W8R" + Guid.NewGuid().ToString("N")[..8];
        vm["Items"] = new[] { new { ID = 0, Title = "Days", Expression = "Bmrk" } };
        vm = JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(vm));
        var saved = human.SaveRedemption(human.ConvertViewModelToRedemption(await human.GetRedemption(0), vm));
        var item = Assert.Single((await human.GetRedemption(saved.ID)).Items);
        Assert.Equal(("Days", 0, false), (item.Title, item.ColumnNo, item.IsDHM));
    }

    // Human: the employees' general-account reviews (place, project, center) of a computed month, each employee's code of
    // the month in the month's column (T-SQL's PIVOT through SQL Server's replacement).
    [Fact]
    public async Task JobW_8_HumanRepository_GenAccountReview()
    {
        var tag = Guid.NewGuid().ToString("N")[..6];
        var (cycle, first, second) = Job007_3Tests.Setup(tag);
        var place = CPlaceFactory.Instance().NewLeaf(null);
        var project = CProjectFactory.Instance().NewLeaf(null);
        var center = CCenterFactory.Instance().NewLeaf(null);
        foreach (var account in new CPersistable[] { place, project, center })
        {
            ((ITreeNode)account).Name = "W8" + tag;
            account.Save();
        }
        foreach (var row in cycle.GetEmployeeCycles())
        {
            (row.Place, row.Project, row.Center) = (place, project, center);
            row.Save();
        }
        Job007_3Tests.Compute(cycle);
        using var scope = program.Services.CreateScope();
        var human = scope.ServiceProvider.GetRequiredService<IHumanRepository>();
        foreach (var (type, code) in new[] { ("Place", place.Code), ("Project", project.Code), ("Center", center.Code) })
        {
            var rows = (IList<ViewModel>)await human.GetRptEmpsGenAccountReview(null, type).GetMasterDataAsync();
            Assert.Equal(new[] { (first.EmployeeNo, code), (second.EmployeeNo, code) }, rows.Where(r => new[] { first.ID, second.ID }.Contains(Convert.ToInt32(r["Employeeid"])))
                .Select(r => (Convert.ToInt32(r["EmployeeNo"]), Convert.ToInt64(r[$"{type}Code{cycle.WageDoc.ID}"]))));
        }
    }

    // Human: a pay item's choice saved as the screen sends it, and the item read back with its choices.
    [Fact]
    public async Task JobW_8_HumanRepository_BaseItem()
    {
        Job007_1Tests.SignIn();
        var item = CBaseItemHelper.GetItem("VN");
        var value = Random.Shared.Next(1000, 1_000_000);
        using var scope = program.Services.CreateScope();
        var human = scope.ServiceProvider.GetRequiredService<IHumanRepository>();
        var choices = human.GetValueSelections(item).Select(s => new { s.ID, s.Value, s.Title }).Append(new { ID = 0, Value = value, Title = "W8" + value });
        var saved = await human.SaveBaseItemWithValueSelection(item.ID, JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(new { ValueSelections = choices })));
        Assert.Contains((IEnumerable<ViewModel>)saved["ValueSelections"], s => (int)s["Value"] == value);
        var back = human.ConvertBaseItemToViewModel(await human.GetBaseItem(item.ID));
        Assert.Contains((IEnumerable<ViewModel>)back["ValueSelections"], s => (int)s["Value"] == value);
    }

    // Human: a new formula got from the repository (GetFormula(0)) is shown with no item, and posted back from the screen
    // with its item and expression is saved.
    [Fact]
    public async Task JobW_8_HumanRepository_Formula()
    {
        Job007_1Tests.SignIn();
        using var scope = program.Services.CreateScope();
        var human = scope.ServiceProvider.GetRequiredService<IHumanRepository>();
        var vm = human.ConvertFormulaToViewModel(await human.GetFormula(0));
        Assert.Null(vm["UnaryVarName"]);
        (vm["UnaryItem"], vm["Expression"], vm["Tag"]) = (new ViewModel { { "ID", CBaseItemHelper.GetItem("JmP").ID } }, "Bmrk*2", false);
        vm = JsonSerializer.Deserialize<ViewModel>(JsonSerializer.Serialize(vm));
        var saved = human.SaveFormula(await human.ConvertViewModelToFormula(await human.GetFormula(0), vm));
        Assert.Equal("JmP = Bmrk*2", (await human.GetFormula(saved.ID)).Text);
    }

    // Human: the month's batch sheet (its group's columns) posted as the client posts it saves every row without an error.
    [Fact]
    public async Task JobW_8_HumanRepository_BatchSheet()
    {
        var (cycle, first, second) = Job007_3Tests.Setup(Guid.NewGuid().ToString("N")[..6]);
        var group = CHumanMgr.Instance().CurrentWageCycle.EmployeeGroup;
        group.WagePrmeter = "Days=Bmrk";
        group.Save();
        using var scope = program.Services.CreateScope();
        var human = scope.ServiceProvider.GetRequiredService<IHumanRepository>();
        string row(CEmployee e, int days) => $$"""
            {"data": {"Bmrk": {{days}} }, "WageCycle": {"ID": {{cycle.ID}} }, "EmployeeCycle": {"Employee": {"ID": {{e.ID}}, "EmployeeNo": {{e.EmployeeNo}} } } }
            """;
        var rows = await human.ConvertBatchViewModelToEmployeeCyclesWageParams(JsonSerializer.Deserialize<ViewModel[]>($"[{row(first, 20)}, {row(second, 25)}]"));
        human.BatchSaveEmployeeCycles(rows.ToArray());
        Assert.Equal((20, 25), (Job007_3Tests.Value(cycle, first, "Bmrk"), Job007_3Tests.Value(cycle, second, "Bmrk")));
    }

    // Human: a bank wage file's row posted with a fractional amount keeps it under the program's Persian culture, whose
    // decimal separator is not a dot.
    [Fact]
    public void JobW_8_HumanRepository_BankWageFile()
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");
        try
        {
            using var scope = program.Services.CreateScope();
            var human = scope.ServiceProvider.GetRequiredService<IHumanRepository>();
            var file = human.ConvertViewModelToBankWageFile(human.GetBankWageFile(),
                JsonSerializer.Deserialize<ViewModel>("""{"DataSource": [{"FName": "F", "LName": "L", "AccountNo": "1", "Amount": 1500.5}]}"""));
            Assert.Equal(1500.5, Assert.Single(file.DataSource).Amount);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    // TaxBook: a vehicle's rental contract of the tax book listed, then deleted.
    [Fact]
    public async Task JobW_8_TaxBookRepository()
    {
        var name = "W8R" + Guid.NewGuid().ToString("N")[..8];
        CPersonMgr.Instance();
        var person = Job021_1Tests.NewPerson(CPersonMgr.CustomerFactory, name);
        person.Save();
        var (rentAccount, _) = Job003_1Tests.Accounts(name[3..]);
        var rental = new CTTMSRental
        {
            ContractNo = name, ContractDate = CalrenorDateTime.ShamsiToday(), RentAmount = 900, Person = person.BizRef, RentAccount = rentAccount,
            RentSideType = ECTTMSRentSideType.Landlord, KarbariType = ECTTMSRentKarbariType.VasaielNaghlie,
        };
        rental.Save();

        using var scope = program.Services.CreateScope();
        var taxBook = scope.ServiceProvider.GetRequiredService<ITaxBookRepository>();
        var row = Assert.Single(await taxBook.GetTTMSTTMSRentalList(), r => $"{r["ContractNo"]}" == name);
        Assert.Equal(900.0, Convert.ToDouble(row["RentAmount"]));
        Assert.True(await taxBook.DeleteTTMSRental(rental.ID));
        Assert.DoesNotContain(await taxBook.GetTTMSTTMSRentalList(), r => $"{r["ContractNo"]}" == name);
    }

    // TaxBook: the sale records' list screen lists a person's sale recorded on a journal line; its filter offers the
    // document types that the program's start hands the tax book.
    [Fact]
    public async Task JobW_8_TaxBookRepository_TTMSList()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Job016_1Tests.Customer(tag);
        var (_, sale) = Job016_1Tests.SaleJournal(tag, person, 2500);
        using var scope = program.Services.CreateScope();
        var rows = (IEnumerable<TTMSBaseProxy>)await scope.ServiceProvider.GetRequiredService<ITaxBookRepository>().GetTTMSList("SaleTTMSList",
            CPersonMgr.CustomerFactory, CPersonMgr.VendorFactory, new ViewModel { { "Person", new object[] { person.ID } } }).GetMasterDataAsync();
        var row = Assert.Single(rows);
        Assert.Equal((sale.ID, sale.BillNo, 2500.0), (row.ID, row.BillNo, row.Amount));
    }

    // TaxBook: the tax-and-toll control with an account chosen lists the document whose credit on that account differs from
    // its sale record's tax and toll, and not the one where they agree.
    [Fact]
    public async Task JobW_8_TaxBookRepository_ControlTaxToll()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Job016_1Tests.Customer(tag);
        var docs = new[] { 90.0, 50.0 }.Select(tax => Job016_1Tests.SaleJournal(tag, person, 90, s => s.Tax = tax).Item1).ToList();
        using var scope = program.Services.CreateScope();
        var form = scope.ServiceProvider.GetRequiredService<ITaxBookRepository>().GetRptControlTTMS("ControlTaxToll",
            JsonSerializer.Deserialize<ViewModel>($"{{\"Account\": [{string.Join(",", docs.Select(d => d.Items.Single(i => i.Credit > 0).Account.ID))}]}}"));
        var ids = ((IEnumerable<CViewModel>)await form.GetMasterDataAsync()).Select(r => r.ID).ToList();
        Assert.Equal(new[] { false, true }, docs.Select(d => ids.Contains(d.GenericDoc.ID)));
    }

    // TaxBook: the sale records' list filtered by the legal person type that its lookup offers the client lists the legal
    // person's record and not the real person's.
    [Fact]
    public async Task JobW_8_TaxBookRepository_TTMSList_PersonType()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var persons = new[] { Job016_1Tests.Customer(tag), Job016_1Tests.Customer(tag[..7] + "L") };
        var sales = persons.Select(p => Job016_1Tests.SaleJournal(tag, p, 800).Item2).ToList();
        CPersonMgr.ConvertPersonType(persons[1].ID.ToString());
        using var scope = program.Services.CreateScope();
        var taxBook = scope.ServiceProvider.GetRequiredService<ITaxBookRepository>();
        var lookup = JsonSerializer.Serialize(taxBook.GetTTMSList("SaleTTMSList", CPersonMgr.CustomerFactory, CPersonMgr.VendorFactory)["PersonType"].Lookup.ToViewModel());
        var legal = JsonDocument.Parse(lookup).RootElement.EnumerateArray().Single(v => v.GetProperty("Text").GetString() == "حقوقي".Translate()).GetProperty("Value");
        var rows = (IEnumerable<TTMSBaseProxy>)await taxBook.GetTTMSList("SaleTTMSList", CPersonMgr.CustomerFactory, CPersonMgr.VendorFactory,
            JsonSerializer.Deserialize<ViewModel>($"{{\"Person\": [{persons[0].ID},{persons[1].ID}], \"PersonType\": [{legal.GetRawText()}]}}")).GetMasterDataAsync();
        Assert.Equal(sales[1].ID, Assert.Single(rows).ID);
    }

    // TaxBook: the contracts' list gives each contract's other side (projects off, as on a new database).
    [Fact]
    public async Task JobW_8_TaxBookRepository_ContractList()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (account, _) = Job003_1Tests.Accounts(tag);
        var contract = CTTMSContract.New(ETTMSContractType.ContractOut);
        (contract.Title, contract.ContractNo, contract.ContractDate, contract.Amount, contract.PersonSide, contract.ContractAccount) =
            ("C" + tag, "K" + tag, CalrenorDateTime.ShamsiToday(), 90000, Job016_1Tests.Customer(tag), account);
        contract.Save();
        using var scope = program.Services.CreateScope();
        var list = await scope.ServiceProvider.GetRequiredService<ITaxBookRepository>().GetTTMSContractList(ETTMSContractType.ContractOut);
        var row = JsonDocument.Parse(JsonSerializer.Serialize(list)).RootElement.EnumerateArray().Single(r => r.GetProperty("ID").GetInt32() == contract.ID);
        Assert.Equal(contract.PersonSide.ID, row.GetProperty("PersonSide").GetProperty("ID").GetInt32());
    }

    // TaxBook: the person of an estate record is the one that keeps the sub-ledger chosen.
    [Fact]
    public async Task JobW_8_TaxBookRepository_EstatePerson()
    {
        var person = Job016_1Tests.Customer(Guid.NewGuid().ToString("N")[..8]);
        using var scope = program.Services.CreateScope();
        var found = await scope.ServiceProvider.GetRequiredService<ITaxBookRepository>().GetTTMSPerson(ETTMSChapter.Estate, person.SubSb.ID);
        Assert.Equal(person.ID, found?.ID);
    }

    // TaxBook: the seasonal report in export mode, as the web asks for it: a person's sale of this season listed in its
    // chapter, written into the Access file that the answer names (a copy of TTMS.mdb) and marked as reported.
    [Fact]
    public async Task JobW_8_TaxBookRepository_TaxReport()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Job016_1Tests.Customer(tag);
        var (journal, sale) = Job016_1Tests.SaleJournal(tag, person, 6000, s => s.Tax = 540);
        using var scope = program.Services.CreateScope();
        var result = await scope.ServiceProvider.GetRequiredService<ITaxBookRepository>().GetRptTaxReport(journal.DocDate[..4],
            (int.Parse(journal.DocDate.Substring(5, 2)) - 1) / 3 + 1, new[] { ETTMSChapter.Sale }, person.ID.ToString(),
            Directory.CreateTempSubdirectory().FullName, xExportTTMS: true, xMarkAsReported: true);
        var row = Assert.Single((IEnumerable<ViewModel>)Assert.Single(result, r => $"{r["TTMSName"]}" == "Sale")["DataSource"]);
        Assert.Equal((sale.BillNo, 6000.0), (row["BillNo"], row["Amount"]));
        var file = $"{result.Last()["FileFullName"]}";
        try
        {
            Assert.Equal(new object[] { "6000", "540" }, Assert.Single(OleDBOpr.ExecuteQuery(file, "Select [Price], [MaliatArzeshAfzoodeh] From Foroush_Detail")));
        }
        finally
        {
            File.Delete(file);
        }
        Assert.True(CPersistable.Get<CTTMSSale>(sale.ID).IsReported);
    }

    // TaxBook: the seasonal report's pre-sale chapter in export mode lists a person's pre-sale of this season with its
    // contract and amount.
    [Fact]
    public async Task JobW_8_TaxBookRepository_TaxReport_Estate()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Job016_1Tests.Customer(tag);
        var (debit, credit) = Job003_1Tests.Accounts(tag);
        var journal = Job003_1Tests.NewJournal(debit, credit, 9000);
        journal.TTMSItems.Add(new CTTMSEstateActivity
        {
            FinDoc = journal, Person = person, ContractNo = "E" + tag, ContractDate = journal.DocDate, PaymentDate = journal.DocDate,
            Address = "Estate street " + tag, Amount = 9000
        });
        journal.Save();
        var row = Assert.Single(Section(await ExportTaxReport(journal.DocDate, person, ETTMSChapter.Estate), "EstateActivity"));
        Assert.Equal(("E" + tag, 9000.0), (row["ContractNo"], row["Amount"]));
    }

    // TaxBook: the seasonal report split into rent and deposit sections answers for a rent adjustment, whose event text is
    // neither: it stands in neither section, beside a rent of the same person in the rent section.
    [Fact]
    public async Task JobW_8_TaxBookRepository_TaxReport_RentSplit()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Job016_1Tests.Customer(tag);
        var (account, other) = Job003_1Tests.Accounts(tag);
        var journal = Job003_1Tests.NewJournal(account, other, 1500);
        var rental = new CTTMSRental { ContractNo = "R" + tag, ContractDate = journal.DocDate, RentAmount = 1200, Person = person, RentAccount = account,
            RentSideType = ECTTMSRentSideType.Landlord, KarbariType = ECTTMSRentKarbariType.VasaielNaghlie };
        rental.Save();
        journal.TTMSItems.Add(new CTTMSRent { FinDoc = journal, Rental = rental, Amount = 1200, PaymentSubject = ECTTMSPaymentSubject.Rent });
        journal.TTMSItems.Add(new CTTMSRent { FinDoc = journal, Rental = rental, Amount = 300, PaymentSubject = ECTTMSPaymentSubject.AdjustmentOfPrev });
        journal.Save();
        var result = await ExportTaxReport(journal.DocDate, person, ETTMSChapter.Rent, apartByRentType: true);
        Assert.Equal(1200.0, Assert.Single(Section(result, "Rent"))["Amount"]);
        Assert.Empty(Section(result, "Rent2"));
    }

    // The seasonal report of one chapter and person, in export mode, for the season of the date given; its Access file is
    // deleted once made.
    async Task<IList<ViewModel>> ExportTaxReport(string date, IPerson person, ETTMSChapter chapter, bool apartByRentType = false)
    {
        using var scope = program.Services.CreateScope();
        var result = await scope.ServiceProvider.GetRequiredService<ITaxBookRepository>().GetRptTaxReport(date[..4],
            (int.Parse(date.Substring(5, 2)) - 1) / 3 + 1, new[] { chapter }, person.ID.ToString(),
            Directory.CreateTempSubdirectory().FullName, xExportTTMS: true, xApartByRentType: apartByRentType);
        File.Delete($"{result.Last()["FileFullName"]}");
        return result;
    }

    static IEnumerable<ViewModel> Section(IList<ViewModel> result, string name) =>
        (IEnumerable<ViewModel>)Assert.Single(result, r => $"{r["TTMSName"]}" == name)["DataSource"];

    // TaxGov: a signing certificate of a company generated, saved for a person, found by its certificate id and valid, and
    // offered by the picker with its person.
    [Fact]
    public async Task JobW_8_TaxGovRepository()
    {
        using var scope = program.Services.CreateScope();
        var (csr, _) = await PersonCsr(scope.ServiceProvider, "W8G");
        var taxGov = scope.ServiceProvider.GetRequiredService<ITaxGovRepository>();
        var found = await taxGov.GetPersonCsrByCertIdAsync(csr.CertId);
        Assert.Equal(csr.ID, found.ID);
        Assert.Null(taxGov.ValidatePersonCSR(found.CSR, found.PublicKey, found.PrivateKey));
        Assert.Equal($"{csr.PersonId}", $"{Assert.Single(await taxGov.GetPersonCSRsForPickerAsync(), r => $"{r["ID"]}" == $"{csr.ID}")["PersonId"]}");
    }

    // TaxGovInfoService: the active tax memory of a person's economic code, found through its signing certificate.
    [Fact]
    public async Task JobW_8_TaxGovInfoService()
    {
        using var scope = program.Services.CreateScope();
        var (csr, economicCode) = await PersonCsr(scope.ServiceProvider, "W8M");
        var taxGov = scope.ServiceProvider.GetRequiredService<ITaxGovRepository>();
        var memory = await taxGov.ConvertViewModelToTaxMemory(new CTaxMemory(), JsonSerializer.Deserialize<ViewModel>(
            $$"""{"TaxMemoryId": "{{Guid.NewGuid().ToString("N")[..6].ToUpperInvariant()}}", "SendToSandbox": true, "PersonCSRId": {{csr.ID}} }"""));
        await taxGov.SaveTaxMemoryAsync(memory);
        var found = await scope.ServiceProvider.GetRequiredService<ITaxGovInfoService>().GetTaxMemoryByEcoCodeAsync(economicCode);
        Assert.Equal(memory.ID, found.ID);
    }

    // CSRService: the key pair of a person's certificate request belongs together; another pair's public key does not. A
    // public key is no certificate request.
    [Fact]
    public async Task JobW_8_CSRService()
    {
        using var scope = program.Services.CreateScope();
        var csrService = scope.ServiceProvider.GetRequiredService<ICSRService>();
        var (privateKey, publicKey, csr) = await csrService.GenUnaffiliatedCertAsync("Unaffiliated", "W8 person", "0012345678", "Tehran", "Tehran", "Ali", "Rezaei");
        var other = await csrService.GenUnaffiliatedCertAsync("Unaffiliated", "W8 other", "0012345679", "Tehran", "Tehran", "Reza", "Alavi");
        Assert.True(csrService.CheckKeyPairCorrespondence(privateKey, publicKey));
        Assert.False(csrService.CheckKeyPairCorrespondence(privateKey, other.publicKey));
        Assert.False(csrService.VerifyCsr(publicKey));
        Assert.Contains("CERTIFICATE REQUEST", csrService.ConvertBase64CsrToPem(csr));
    }

    // A company with an economic code, and its signing certificate generated and saved through the repository.
    private static async Task<(CPersonCSR, string)> PersonCsr(IServiceProvider services, string prefix)
    {
        var name = prefix + Guid.NewGuid().ToString("N")[..8];
        var economicCode = "1" + Random.Shared.NextInt64(1_000_000_000_000, 9_999_999_999_999);
        CPersonMgr.Instance();
        var person = Job021_1Tests.NewPerson(CPersonMgr.CustomerFactory, name);
        person.BizRef.EconomicalCode = economicCode;
        person.Save();

        var taxGov = services.GetRequiredService<ITaxGovRepository>();
        var (privateKey, publicKey, csr) = await taxGov.GenerateCertificateAsync(JsonSerializer.Deserialize<ViewModel>(
            $$"""{"affiliationType": "Non-Governmental", "commonName": "{{name}}", "nationalId": "{{economicCode[..11]}}", "organizationName": "{{name}}"}"""));
        var personCsr = await taxGov.ConvertViewModelToPersonCSR(await taxGov.GetPersonCSRAsync(0), JsonSerializer.Deserialize<ViewModel>(
            $$"""{"privateKey": "{{privateKey}}", "publicKey": "{{publicKey}}", "csr": "{{csr}}", "personId": {{person.BizRef.ID}} }"""));
        await taxGov.SavePersonCSRAsync(personCsr);
        return (personCsr, economicCode);
    }
}
