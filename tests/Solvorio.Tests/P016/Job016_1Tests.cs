// 016.1: the seasonal transactions report (TTMS): a sale recorded on a journal line is listed for its season, checked,
// and marked as reported by the report the web asks for (RptTTMS); records imported from a sheet; a journal line given a
// record of its chapter.
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.TaxBook;
using Solvorio.Tests.P003;
using Solvorio.Tests.P021;
using Xunit;

namespace Solvorio.Tests.P016;

[Collection("Program")]
public class Job016_1Tests
{
    // A real person whose record the tax office takes: names, national and economic codes, province, city, address.
    internal static IPerson Customer(string tag)
    {
        CPersonMgr.Instance();
        var leaf = Job021_1Tests.NewPerson(CPersonMgr.CustomerFactory, "F" + tag);
        var p = leaf.BizRef;
        p.LName = "L" + tag;
        p.SSN = "0012345679";
        p.State = "تهران";
        p.City = "تهران";
        p.Address = "خيابان آزادي، پلاك ده";
        p.PostalCode = "1234567890";
        leaf.Save();
        return p;
    }

    // A journal of today holding a TTMS sale of amount for person (changed by set), of the good "G" + tag.
    internal static (CJournal, CTTMSSale) SaleJournal(string tag, IPerson person, double amount, Action<CTTMSSale> set = null)
    {
        var (customer, sales) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
        var journal = Job003_1Tests.NewJournal(customer, sales, amount);
        var sale = new CTTMSSale
        {
            FinDoc = journal, Person = person, BillNo = "16" + tag[..4], BillDate = journal.DocDate, Amount = amount,
            TTMSGoodTitle = "G" + tag, TTMSGoodCode = "1001", GoodType = ECTTMSGoodType.OtherGoods,
        };
        set?.Invoke(sale);
        journal.TTMSItems.Add(sale);
        journal.Save();
        return (journal, sale);
    }

    [Fact]
    public void Job016_1()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (journal, sale) = SaleJournal(tag, Customer(tag), 5000);
        var report = new TTMSReport { StartDate = journal.DocDate, EndDate = journal.DocDate, OnlyNotReported = true };

        var dbs = new DBSession();
        List<CTTMSSale> listed;
        try
        {
            listed = report.RptTTMS(dbs, null, true, null, false, new[] { ETTMSChapter.Sale }, false, false, false, "",
                false, false, false, false, false, false, false, false).Cast<List<CTTMSSale>>().Single();
            dbs.Commit();
        }
        finally
        {
            dbs.Close();
        }
        var row = Assert.Single(listed, s => s.SubAggregatedTTMS.Contains(sale.ID));
        Assert.Equal(5000, row.Amount);
        Assert.False(report.PersonError);
        Assert.True(CPersistable.Get<CTTMSSale>(sale.ID).IsReported);
    }
}
