// 009.5: currencies and exchange rates: rates kept as JSON on a rate document and read back for a date, and the
// revaluation that a rate document posts for foreign balances.
using Solvorio.AccessControl;
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_5Tests
{
    // Financial documents are saved by a signed-in user.
    internal static void SignIn()
        => AccessMgr.Instance().CurrentUser ??= Job009_8Tests.User("t" + Guid.NewGuid().ToString("N")[..10], null);

    // Runs test with multi-currency on and the rial as base, then puts the settings back.
    internal static void MultiCurrency(Action test)
    {
        SignIn();
        var multi = Param.GetParam("UseMultiCurrency");
        var baseCurrency = Param.GetParam("BaseCurrencyType");
        Param.SetParam("UseMultiCurrency", "1");
        Param.SetParam("BaseCurrencyType", ((int)ECurrency.IRR).ToString());
        try
        {
            test();
        }
        finally
        {
            Param.SetParam("UseMultiCurrency", multi);
            Param.SetParam("BaseCurrencyType", baseCurrency);
        }
    }

    // Rates are kept in date order: a new rate document goes after the last one, and not before the given date.
    internal static string NextRateDate(string from)
    {
        var last = CPersistable.Get<CCurrencyRate>("order by {0}.GenericDoc.DocDate desc")?.FromDate;
        return string.CompareOrdinal(last, from) >= 0 ? CalrenorDateTime.AddDay(last, 1) : from;
    }

    // A rate set twice keeps one entry, the stored rate document answers for its date, the base currency is always 1,
    // and a second rate document on the same date is refused.
    [Fact]
    public void Job009_5() => MultiCurrency(() =>
    {
        var rate = new CCurrencyRate();
        try
        {
            var json = CurrencyUtility.SetCurrencyRate(null, ECurrency.USD, 500000);
            json = CurrencyUtility.SetCurrencyRate(json, ECurrency.USD, 520000);
            json = CurrencyUtility.SetCurrencyRate(json, ECurrency.EUR, 600000);
            Assert.Equal(2, CurrencyUtility.ReadCurrencyRateFromJson(json).Count);
            var date = NextRateDate(CalrenorDateTime.ShamsiToday());
            rate.FromDate = date;
            rate.Rates = json;
            rate.Save();

            Assert.Equal(520000, CurrencyUtility.GetCurrencyRate("", ECurrency.USD, date));
            Assert.Equal(1, CurrencyUtility.GetCurrencyRate("", ECurrency.IRR, date));
            var second = new CCurrencyRate { FromDate = date, Rates = json };
            Assert.ThrowsAny<Exception>(() => second.Save());
        }
        finally
        {
            if (!rate.IsNew)
                CCurrencyRate.DeleteLast();
        }
    });

    // 10 dollars booked at 500000 and revalued at 520000: the revaluation debits the party's foreign balance with
    // 200000 and balances on the rate-change account.
    [Fact]
    public void Job009_5_Revaluation() => MultiCurrency(() =>
    {
        Job009_2Tests.OpenYear(CalrenorDateTime.ShamsiToday());
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (account, party) = Job009_6Tests.Party(tag);
        account.HasMultiCurrency = true;
        account.Save();
        var ledger = CKernelMgr.AccountFactory.NewNode(null);
        ledger.Name = "RL" + tag;
        ledger.Save();
        var change = CKernelMgr.AccountFactory.NewLeaf(ledger);
        change.Name = "RA" + tag;
        change.Save();
        CKernelMgr.Instance().CurrencyRateChangeAccount = change;
        // The foreign balance is booked by a journal voucher (003), whose lines post as the ledger lines.
        var doc = CBookMgr.Instance().GetNewJournal();
        doc.CurrencyAgreementRate = CurrencyUtility.SetCurrencyRate(null, ECurrency.USD, 500000);
        foreach (var (a, sb, currency, amount) in new[] { (account, party, ECurrency.USD, 10.0), (change, null, ECurrency.IRR, -5000000.0) })
        {
            var item = doc.NewItem(false);
            item.Account = a;
            item.SubSb = sb;
            item.CurrentCurrency = currency;
            item.Debit = amount;
            item.Dsc = currency + " " + tag;
            doc.AddItem(item);
        }
        doc.Save();
        var rate = new CCurrencyRate { IsExchange = true, FromDate = NextRateDate(CalrenorDateTime.AddDay(doc.DocDate, 1)),
            Rates = CurrencyUtility.SetCurrencyRate(null, ECurrency.USD, 520000) };
        try
        {
            rate.Save();
            Assert.Contains(rate.GenLdItems, l => l.Account.ID == account.ID && l.SubSb.ID == party.ID && l.Debit == 200000 && l.CurrentCurrency == ECurrency.USD);
            Assert.Equal(rate.GenLdItems.Sum(l => l.Debit), rate.GenLdItems.Sum(l => l.Credit), 2);
        }
        finally
        {
            if (!rate.IsNew)
                CCurrencyRate.DeleteLast();
            doc.Delete();
        }
    });
}
