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

    // The sale chapter of the day of journal for person, as the web asks for it (no export, marking asked); the row that
    // holds sale.
    static CTTMSSale Report(TTMSReport report, CJournal journal, IPerson person, CTTMSSale sale)
    {
        report.StartDate = report.EndDate = journal.DocDate;
        report.OnlyNotReported = true;
        report.PersonCnd = person?.ID.ToString();
        var dbs = new DBSession();
        try
        {
            var row = report.RptTTMS(dbs, null, true, null, false, new[] { ETTMSChapter.Sale }, false, false, false, "",
                false, false, false, false, false, false, false, false).Cast<List<CTTMSSale>>().Single()
                .Single(s => s.SubAggregatedTTMS.Contains(sale.ID));
            dbs.Commit();
            return row;
        }
        finally
        {
            dbs.Close();
        }
    }

    [Fact]
    public void Job016_1()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Customer(tag);
        var (journal, sale) = SaleJournal(tag, person, 5000);
        var report = new TTMSReport();
        Assert.Equal(5000, Report(report, journal, person, sale).Amount);
        Assert.False(report.PersonError);
        Assert.True(CPersistable.Get<CTTMSSale>(sale.ID).IsReported);
    }

    // A sale to a buyer of a category that must give province, city and address, with none of them, is flagged in the
    // person's error text, the chapter counts an error, and the report leaves the sale unmarked.
    [Fact]
    public void Job016_1_PersonError()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        CPersonMgr.Instance();
        var leaf = Job021_1Tests.NewPerson(CPersonMgr.CustomerFactory, "F" + tag);
        leaf.BizRef.LName = "L" + tag;
        leaf.BizRef.HCKharidarType1Code = EHCKharidarType1Code.Untaxable;
        leaf.Save();
        var (journal, sale) = SaleJournal(tag, leaf.BizRef, 7000);
        var report = new TTMSReport();
        var errors = Report(report, journal, leaf.BizRef, sale).Person.ErrorText;
        Assert.Contains("آدرس", errors);
        Assert.Contains("استان", errors);
        Assert.True(report.PersonError && report.chapterHasError(ETTMSChapter.Sale));
        Assert.False(CPersistable.Get<CTTMSSale>(sale.ID).IsReported);
    }

    // A sale recorded without its buyer is listed with a person error; the chapter's preparation does not stop on it.
    [Fact]
    public void Job016_1_NoPerson()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (journal, sale) = SaleJournal(tag, null, 3000);
        var report = new TTMSReport { FromDocNo = journal.DocNo.ToString(), ToDocNo = journal.DocNo.ToString() };
        Assert.Equal(3000, Report(report, journal, null, sale).Amount);
        Assert.True(report.PersonError);
    }

    // Rows of a sheet become sale records, each on a document of its bill's date and number, its person found by name; a
    // journal line of the sale chapter gets a new sale record of the sale use.
    [Fact]
    public void Job016_1_Import()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Customer(tag);
        var date = CalrenorDateTime.ShamsiToday();
        var row = new object[15];
        row[3] = person.Name;
        row[6] = date;
        row[7] = "77" + tag[..4];
        row[8] = "G" + tag;
        row[9] = "1001";
        row[10] = 9000.0;
        row[11] = 100.0;
        row[12] = 810.0;
        row[13] = 0.0;
        row[14] = 0.0;
        Assert.Equal(1, CTaxBookMgr.Instance().ImportTTMSFromFile(typeof(CTTMSSale), new List<object[]> { row }, false, false, false, false));
        var sale = Assert.Single(CPersistable.GetList<CTTMSSale>(Condition.Make("{0}.TTMSGoodTitle", "G" + tag)));
        Assert.Equal((person.ID, 9000.0, 810.0, date, row[7]), (sale.Person.ID, sale.Amount, sale.Tax, sale.DocDate, (object)sale.BillNo));
        Assert.True(sale.PayTaxToll);

        var item = new CJournalItem();
        CTaxBookMgr.Instance().NewTTMS(ref item, ETTMSChapter.Sale);
        Assert.IsType<CTTMSSale>(item.TTMS);
        Assert.Equal(ETTMSJournalItemsUseType.Sale, item.TTMSUseType);
    }
}
