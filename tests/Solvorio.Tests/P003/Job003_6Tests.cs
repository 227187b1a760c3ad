// 003.6: journal lines linked to a TTMS sale record: its sale, discount, tax and toll lines are made in the record's
// journal and found again by use type; they follow the record's changes, and a record not for report lets go of them.
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P003;

[Collection("Program")]
public class Job003_6Tests
{
    static CAccount[] Accounts(int count)
    {
        var list = new List<CAccount>();
        while (list.Count < count)
        {
            var (a, b) = Job003_1Tests.Accounts(Guid.NewGuid().ToString("N")[..8]);
            list.AddRange(new[] { a, b });
        }
        return list.Take(count).ToArray();
    }

    static CTTMSSale Sale(CJournal journal, CAccount tax, CAccount toll, CAccount discount) => new CTTMSSale
    {
        FinDoc = journal, BillNo = "55", BillDate = journal.DocDate, Amount = 1000, AmountOfDiscount = 100, Tax = 63, Toll = 18,
        TaxCreditAccount = tax, TollCreditAccount = toll, SaleDiscountAccount = discount,
    };

    [Fact]
    public void Job003_6()
    {
        var (customer, sales, tax, toll, discount) = Accounts(5) is var a ? (a[0], a[1], a[2], a[3], a[4]) : default;
        var journal = Job003_1Tests.NewJournal(customer, sales, 0);
        journal.Items.Clear();
        var receivable = journal.NewItem(false);
        receivable.Account = customer;
        receivable.Debit = 981;
        journal.AddItem(receivable);
        var sale = Sale(journal, tax, toll, discount);
        journal.TTMSItems.Add(sale);
        new CTTMSSaleJournalItem { TTMS = sale, SaleAccount = sales }.SetTTMSJournalItems();

        Assert.Equal((sales.ID, 1000.0), (journal.GetItemOfTTMS(sale, ETTMSJournalItemsUseType.Sale).Account.ID, journal.GetItemOfTTMS(sale, ETTMSJournalItemsUseType.Sale).Credit));
        Assert.Equal(100, journal.GetItemOfTTMS(sale, ETTMSJournalItemsUseType.SaleDiscount).Debit);
        Assert.Equal(63, journal.GetItemOfTTMS(sale, ETTMSJournalItemsUseType.Tax).Credit);
        Assert.Equal(18, journal.GetItemOfTTMS(sale, ETTMSJournalItemsUseType.Toll).Credit);
        Assert.True(journal.Balanced);
        journal.Save();

        var saved = CPersistable.GetX<CJournal>(journal.ID);
        var savedSale = Assert.IsType<CTTMSSale>(Assert.Single(saved.TTMSItems));
        Assert.Equal(4, saved.GetAllItemsOfTTMS(savedSale).Count);
        Assert.Equal(tax.ID, saved.GetItemOfTTMS(savedSale, ETTMSJournalItemsUseType.Tax).Account.ID);
        Assert.Contains(saved.GenLdItems, l => l.Account.ID == sales.ID && l.Credit == 1000);
        saved.Delete();
        Assert.False(CPersistable.Exist<CTTMSSale>(Condition.MakeNumeric("{0}.ID", savedSale.ID)));
    }

    // Tax and toll of one account make one line, a zero discount has none, and a record not for report leaves its
    // lines in the journal without it, its sale line marked as having lost its record.
    [Fact]
    public void Job003_6_Changes()
    {
        var (customer, sales, tax, discount) = Accounts(4) is var a ? (a[0], a[1], a[2], a[3]) : default;
        var journal = Job003_1Tests.NewJournal(customer, sales, 0);
        journal.Items.Clear();
        var sale = Sale(journal, tax, tax, discount);
        var lines = new CTTMSSaleJournalItem { TTMS = sale, SaleAccount = sales };
        lines.SetTTMSJournalItems();
        Assert.Equal(81, journal.GetItemOfTTMS(sale, ETTMSJournalItemsUseType.TaxToll).Credit);
        Assert.Null(journal.GetItemOfTTMS(sale, ETTMSJournalItemsUseType.Tax));

        sale.AmountOfDiscount = 0;
        lines.SetTTMSJournalItems();
        Assert.Null(journal.GetItemOfTTMS(sale, ETTMSJournalItemsUseType.SaleDiscount));
        Assert.Equal(2, journal.GetAllItemsOfTTMS(sale).Count);

        sale.IsNotForReport = true;
        lines.SetTTMSJournalItems();
        Assert.Empty(journal.GetAllItemsOfTTMS(sale));
        Assert.Equal(2, journal.Items.Count);
        Assert.Contains(journal.Items, i => i.Account.ID == sales.ID && i.NoTTMS && i.TTMSUseType == ETTMSJournalItemsUseType.None);
    }
}
