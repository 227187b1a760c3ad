// 003.3: year end. Temporary accounts are closed to profit and loss, the year's closing journal and the next year's
// opening journal are issued, remains are rounded, moved to another account, offset between two accounts and given
// their missing sub-ledger. The vouchers of these tests are kind three, observed, so that the year-end steps (given a
// kind condition) see only them.
using Solvorio.AccessControl;
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Tests.P009;
using Xunit;

namespace Solvorio.Tests.P003;

[Collection("Program")]
public class Job003_3Tests
{
    const string KindThree = "{0} = 4";

    // A new node of the tests' group (the temporary accounts' roots), or a leaf account under parent or a new node.
    static CAccount Root(string name) => Job003_1Tests.Ledger(name);

    static CAccount Leaf(string name, CAccount parent = null, bool hasSubSb = false)
    {
        var account = CKernelMgr.AccountFactory.NewLeaf(parent ?? Root(name));
        account.Name = name + " " + Guid.NewGuid().ToString("N")[..8];
        account.HasSubSb = hasSubSb;
        account.Save();
        return account;
    }

    // A kind-three journal of the given lines (a positive amount debits, a negative one credits), observed and saved.
    static CJournal Post(string date, params (CAccount account, CSubSb subSb, double amount)[] lines)
    {
        var journal = CBookMgr.Instance().GetNewJournal(date, EDocKind.Three);
        foreach (var (account, subSb, amount) in lines)
        {
            var item = journal.NewItem(false);
            item.Account = account;
            item.SubSb = subSb;
            item.Debit = amount;
            journal.AddItem(item);
        }
        return Keep(journal);
    }

    static CJournal Keep(CJournal journal)
    {
        journal.DocKind = EDocKind.Three;
        journal.DocStatus = EDocStatus.Observed;
        journal.IgnoreCurrentYearValidation = true;
        journal.Save();
        return journal;
    }

    // Runs test with the given settings (an account stands for its ID) and a host that answers yes, then puts the
    // settings back.
    static void WithSettings(Dictionary<string, object> settings, Action test)
    {
        var old = settings.Keys.ToDictionary(k => k, k => Param.GetParam(k));
        foreach (var s in settings)
            Param.SetParam(s.Key, s.Value is CAccount a ? a.ID.ToString() : s.Value.ToString());
        var alerts = new List<string>();
        EventHandler<UserMessageEventArgs> ui = (sender, e) => { alerts.Add(e.Message); e.Result = UserMessageResult.Yes; };
        CMessengerMgr.Instance().UserMessage += ui;
        try
        {
            test();
        }
        finally
        {
            CMessengerMgr.Instance().UserMessage -= ui;
            foreach (var s in old)
                Param.SetParam(s.Key, s.Value);
        }
    }

    static double Side(CJournal journal, CAccount account, bool credit)
        => journal.Items.Where(i => i.Account?.ID == account.ID).Sum(i => credit ? i.Credit : i.Debit);

    // Revenue 1000 and expense 300 are closed to profit and loss; the year's balances (cash 700, profit 700) are
    // closed against the closing account and opened in the next year against the opening account.
    [Fact]
    public void Job003_3()
    {
        var today = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(today);
        Job009_2Tests.OpenYear(CalrenorDateTime.AddYear(today, 1));
        var year = CFYear.Get(today);
        var next = CFYear.Get(CalrenorDateTime.AddDay(year.EndDate, 1));
        var revenue = Root("Rev");
        var expense = Root("Exp");
        var cost = Root("Cost");
        var books = Root("Y");
        var (sales, wages, cash) = (Leaf("Sales", revenue), Leaf("Wages", expense), Leaf("Cash", books));
        var (profit, closing, opening) = (Leaf("PL", books), Leaf("Closing", books), Leaf("Opening", books));
        WithSettings(new() { ["RevenueAccountID"] = revenue, ["ExpenseAccountID"] = expense, ["CostAccountID"] = cost,
            ["BenefitLossAccountID"] = profit, ["ClosingAccountID"] = closing, ["OpeningAccountID"] = opening }, () =>
        {
            Post(today, (cash, null, 1000), (sales, null, -1000));
            Post(today, (wages, null, 300), (cash, null, -300));

            var ending = CBookMgr.Instance().GetNewJournal(year.EndDate, EDocKind.Three);
            CBookMgr.Instance().EndingTempAccounts(ref ending, KindThree);
            Assert.Equal((1000, 0), (Side(ending, sales, false), Side(ending, sales, true)));
            Assert.Equal(300, Side(ending, wages, true));
            Assert.Equal((300, 1000), (Side(ending, profit, false), Side(ending, profit, true)));
            Keep(ending);

            CBookMgr.Instance().Validate1OpenClosingJournal(year, next);
            var closingJournal = CBookMgr.Instance().CreateOpenClosingJournal(year, KindThree, false, null, false, null, false, null, false, next);
            var saved = CPersistable.GetX<CJournal>(closingJournal.ID);
            Assert.Equal(EJournalType.Closing, saved.JournalType);
            Assert.Equal(year.EndDate, saved.DocDate);
            Assert.Equal(700, Side(saved, cash, true));
            Assert.Equal(700, Side(saved, profit, false));
            var openingJournal = CPersistable.GetX<CJournal>(Condition.Merge(Condition.Make("{0}.GenericDoc.DocDate", next.StartDate),
                Condition.MakeNumeric("{0}.JournalType", (int)EJournalType.Opening)) + " order by {0}.ID desc");
            Assert.Equal(700, Side(openingJournal, cash, false));
            Assert.Equal(700, Side(openingJournal, profit, true));
        });
    }

    // The year cannot be closed while a temporary account keeps a remain.
    [Fact]
    public void Job003_3_TemporaryRemain()
    {
        var today = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(today);
        var year = CFYear.Get(today);
        var revenue = Root("Rev");
        var (sales, cash) = (Leaf("Sales", revenue), Leaf("Cash"));
        WithSettings(new() { ["RevenueAccountID"] = revenue, ["ExpenseAccountID"] = Root("Exp"), ["CostAccountID"] = Root("Cost") }, () =>
        {
            Post(today, (cash, null, 50), (sales, null, -50));
            var dbs = new DBSession(false, true);
            try
            {
                var ex = Assert.Throws<CException>(() => CBookMgr.Instance().Validate2OpenClosingJournal(dbs, year, KindThree));
                Assert.Equal("حساب درآمد ها مانده دارد".Translate(), ex.Message);
            }
            finally
            {
                dbs.Close();
            }
        });
    }

    // Fractions of remains are rounded away; the rest of the round goes to the round account.
    [Fact]
    public void Job003_3_Round()
    {
        var today = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(today);
        var (a, b, c) = (Leaf("RA"), Leaf("RB"), Leaf("RC"));
        var round = Leaf("Round");
        WithSettings(new() { ["RoundAccountID"] = round, ["DecimalDigits"] = 2 }, () =>
        {
            Post(today, (a, null, 100.25), (b, null, -100), (c, null, -0.25));
            var journal = CBookMgr.Instance().GetNewJournal(today, EDocKind.Three);
            CBookMgr.Instance().RoundAccountsRemain(ref journal, KindThree);
            Assert.Equal(0.25, Side(journal, a, true), 6);
            Assert.Equal(0.25, Side(journal, c, false), 6);
            Assert.DoesNotContain(journal.Items, i => i.Account.ID == b.ID);
            Keep(journal);
        });
    }

    // A remain moved to another account, and a party's opposite remains on two accounts offset against each other.
    [Fact]
    public void Job003_3_EndingAndAdjust()
    {
        var today = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(today);
        var (from, to, other) = (Leaf("From"), Leaf("To"), Leaf("Other"));
        Post(today, (from, null, 400), (other, null, -400));
        var journal = CBookMgr.Instance().GetNewJournal(today);
        CBookMgr.Instance().EndingAccounts(ref journal, "{0}.Account.ID = " + from.ID, to, null, null, null, null);
        Assert.Equal((400, 400), (Side(journal, from, true), Side(journal, to, false)));

        var party = Job003_1Tests.Party("Adj");
        var (first, second) = (Leaf("Adj1", hasSubSb: true), Leaf("Adj2", hasSubSb: true));
        Post(today, (first, party, -300), (second, party, 500), (other, null, -200));
        journal = CBookMgr.Instance().GetNewJournal(today);
        CBookMgr.Instance().AdjustAccounts(ref journal, first, second, null, today);
        Assert.Equal((300, 300), (Side(journal, first, false), Side(journal, second, true)));
        Assert.All(journal.Items, i => Assert.Equal(party.ID, i.SubSb.ID));
    }

    // Remains posted without the sub-ledger their account now needs are moved onto the given sub-ledger.
    [Fact]
    public void Job003_3_DetailCorrection()
    {
        var today = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(today);
        var (account, other) = (Leaf("NoSb"), Leaf("Other"));
        // Kind one: the closing of the kind-three vouchers would carry the remain without its sub-ledger.
        Job003_1Tests.NewJournal(account, other, 250, today).Save();
        account.HasSubSb = true;
        account.Save();
        var party = Job003_1Tests.Party("Corr", account);

        var journal = CBookMgr.Instance().CreateAccountRemainDetailCorrectionJournal(today, today, 0, EDocKind.One, "{0}.ID = " + account.ID, party.ID, 0, 0, 0);
        Assert.Contains(journal.Items, i => i.Account.ID == account.ID && i.SubSb == null && i.Credit == 250);
        Assert.Contains(journal.Items, i => i.Account.ID == account.ID && i.SubSb?.ID == party.ID && i.Debit == 250);
    }
}
