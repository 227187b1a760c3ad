// 014.2: retail market invoices through the market's document factory (014's MarketSaleDocFactory): a line made from a
// good and its barcode takes the invoice's price list's unit price; a bank deposit turned into an invoice of the goods of a
// group at their list prices.
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.Market;
using Solvorio.Sale;
using Solvorio.Person;
using Solvorio.Tests.P001;
using Solvorio.Tests.P003;
using Solvorio.Tests.P006;
using Solvorio.Tests.P009;
using Solvorio.Tests.P021;
using Xunit;

namespace Solvorio.Tests.P014;

[Collection("Program")]
public class Job014_2Tests
{
    // A market invoice priced from a list at 1000 less 10%: the line of 1 costs 900 and the invoice is found again by the
    // factory; a good that the list does not hold is refused.
    [Fact]
    public Task Job014_2() => Job006_3Tests.WithUser(messages =>
    {
        Job014_1Tests.WithSale(receivable =>
        {
            var old = Param.GetParam("SaleDiscountAccountID");
            Param.SetParam("SaleDiscountAccountID", Job003_1Tests.Accounts("D" + Guid.NewGuid().ToString("N")[..6]).debit.ID.ToString());
            try
            {
                Sell(messages);
            }
            finally
            {
                Param.SetParam("SaleDiscountAccountID", old);
            }
        });
        return Task.CompletedTask;
    });

    static void Sell(List<string> messages)
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = Job014_1Tests.Customer(tag);
        var good = Job014_1Tests.Good(tag);
        var list = Job006_3Tests.NewList("L" + tag);
        Assert.True(CSalePrice.SaveItemsAsync(new List<CSalePriceItem> { Job006_3Tests.Item(list, good, "1400/01/01", 1000, EDiscountType.Percent, 10) },
            new List<CSalePriceItem>()).GetAwaiter().GetResult());

        var doc = (CInvoice)CMarketMgr.SaleDocFactory.NewInvoice();
        doc.Customer = customer;
        doc.SalePrice = list;
        var item = (CSaleDocItem)doc.NewItem(good.ID, null);
        doc.AddItem(item);
        doc.Save();

        Assert.Equal(1000, item.UnitAmount);
        var found = (CInvoice)CMarketMgr.SaleDocFactory.GetInvoice(doc.ID);
        Assert.Equal(900, found.PayableAmount);
        var other = Job014_1Tests.Good("X" + tag);
        Assert.Throws<Exception>(() => doc.NewItem(other.ID, null));
    }

    // A deposit of 3000 on a bank account turned into an invoice of a group whose good is listed at 1000: the invoice of
    // the market's customer, by the signed-in sale agent, sells 3 at 1000 and the transaction refers to it.
    [Fact]
    public Task Job014_2_BankTransaction() => Job006_3Tests.WithUser(messages =>
    {
        Job014_1Tests.WithSale(receivable =>
        {
            var tag = Guid.NewGuid().ToString("N")[..8];
            var customer = Job014_1Tests.Customer(tag);
            var list = Job006_3Tests.NewList("L" + tag);
            var agent = Job021_1Tests.NewPerson(CPersonMgr.AgentFactory, "A" + tag);
            agent.BizRef.LoginName = Job001_1Tests.NewUser("a" + tag, "p" + tag).LoginName;
            agent.Save();
            AccessMgr.Instance().Login("a" + tag, "p" + tag, true);
            Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
            Job009_8Tests.BankLedger(tag);
            var bank = Job009_8Tests.NewBankAccount(tag);
            var names = new[] { "UseMarketAsVaset", "MarketCustomerID", "DefaultSalePriceID" };
            var old = names.Select(n => Param.GetParam(n)).ToList();
            Param.SetParam("UseMarketAsVaset", "1");
            Param.SetParam("MarketCustomerID", customer.ID.ToString());
            Param.SetParam("DefaultSalePriceID", list.ID.ToString());
            try
            {
                Deposit(tag, customer, list, bank, agent.BizRef);
            }
            finally
            {
                for (var i = 0; i < names.Length; i++)
                    Param.SetParam(names[i], old[i]);
            }
        });
        return Task.CompletedTask;
    });

    static void Deposit(string tag, IPerson customer, CSalePrice list, CBankAccount bank, IPerson agent)
    {
        var group = CSaleMgr.GoodFactory.NewNode(null);
        group.Name = "N" + tag;
        group.Save();
        var leaf = CSaleMgr.GoodFactory.NewLeaf(group);
        var good = (ISaleGood)leaf.BizRef;
        good.Name = "G" + tag;
        good.Unit = Job006_1Tests.Unit("U" + tag);
        good.SaleAccount = Job003_1Tests.Accounts("S" + tag).credit;
        ((CPersistable)good).Save();
        leaf.Save();
        Assert.True(CSalePrice.SaveItemsAsync(new List<CSalePriceItem> { Job006_3Tests.Item(list, good, "1400/01/01", 1000, EDiscountType.Percent, 0) },
            new List<CSalePriceItem>()).GetAwaiter().GetResult());
        var deposit = new CBankTransactionItem
        {
            BankAccount = bank, ItemDate = CalrenorDateTime.ShamsiToday(), DocNo = tag, Debit = 3000,
            TransactionType = EBankTransactionType.DEBIT
        };
        Assert.True(CBankTransactionItem.SaveItems(new List<CBankTransactionItem> { deposit }, new List<CBankTransactionItem>()));

        var type = CSaleMgr.SaleDocTypeFactory.InvoiceType;
        CAbstractSaleDoc.ConvertBankTransactionToInvoice(type, new List<CBankTransactionItem> { deposit }, group.ID, false, 0, 0);

        var derived = CPersistable.Get<CBankTransactionItem>(deposit.ID).DerivedDoc;
        Assert.NotNull(derived);
        var invoice = CPersistable.GetX<CInvoice>(Assert.Single(CPersistable.GetList<CInvoice>(Condition.MakeNumeric("{0}.GenericDoc.ID", derived.ID), false)).ID);
        Assert.Equal(customer.ID, invoice.Customer.ID);
        Assert.Equal(agent.ID, invoice.Agent.ID);
        var item = Assert.Single(invoice.Items);
        Assert.Equal(good.ID, item.Good.ID);
        Assert.Equal(3, item.Qty);
        Assert.Equal(1000, item.UnitAmount);
        Assert.Contains(tag, invoice.Comments);
    }

    // With the tax book's command set, a posted invoice keeps one TTMS sale for its customer and its main good, of its
    // lines' amount, and a return invoice one returned sale.
    [Fact]
    public void Job014_2_TTMS() => Job014_1Tests.WithSale(receivable =>
    {
        Assert.True(AppConfig.Instance().UseTaxBook);
        var tag = Guid.NewGuid().ToString("N")[..8];
        var customer = Job014_1Tests.Customer(tag);
        var good = Job014_1Tests.Good(tag);
        var types = CSaleMgr.SaleDocTypeFactory;
        var invoice = Job014_1Tests.Doc(types.InvoiceType, customer, good, 3, 200);
        CKernelMgr.Instance().UpToConfirm(invoice, true);
        var sale = Assert.IsType<CTTMSSale>(Assert.Single(CPersistable.GetX<CInvoice>(invoice.ID).TTMSItems));
        Assert.Equal((600.0, customer.ID, "G" + tag, false), (sale.Amount, sale.Person.ID, sale.TTMSGoodTitle, sale.IsReturned));

        var reject = Job014_1Tests.Doc(types.RejectInvoiceType, customer, good, 1, 200);
        CKernelMgr.Instance().UpToConfirm(reject, true);
        var returned = Assert.IsType<CTTMSSale>(Assert.Single(CPersistable.GetX<CRejectInvoice>(reject.ID).TTMSItems));
        Assert.Equal((200.0, true), (returned.Amount, returned.IsReturned));
    });
}
