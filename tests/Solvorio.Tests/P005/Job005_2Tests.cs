// 005.2: contract bills and their invoices and posting: an initial bill, the final bill that confirms it and its
// invoice, a reject bill that reverses it.
using Solvorio.Common;
using Solvorio.Contract;
using Solvorio.Kernel;
using Solvorio.Sale;
using Solvorio.Tests.P002;
using Solvorio.Tests.P003;
using Xunit;

namespace Solvorio.Tests.P005;

[Collection("Program")]
public class Job005_2Tests
{
    static readonly string[] accountParams = { "ContractBillType1DebitAccountID", "ContractBillType1CreditAccountID",
        "ContractBillRcvAccountID", "ContractPerformanceAccountID", "ContractPreRcvAccountID", "ContractInsureAccountID",
        "ContractTaxAccountID", "ContractBillSaleAccountID", "ContractBillRejectAccountID", "TaxCreditAccountID" };

    // Runs test with every contract account set to a new leaf account (returned by setting) and bills posting.
    internal static void WithAccounts(string tag, Action<Dictionary<string, CAccount>> test)
    {
        var ledger = Job003_1Tests.Ledger("CL" + tag);
        var accounts = accountParams.ToDictionary(p => p, p =>
        {
            var account = CKernelMgr.AccountFactory.NewLeaf(ledger);
            account.Name = p + tag;
            account.Save();
            return account;
        });
        var values = accounts.ToDictionary(a => a.Key, a => a.Value.ID.ToString());
        values["GenerateType1ContractBillGenldItems"] = "1";
        values["GenerateType2ContractBillGenldItems"] = "1";
        Job002_3Tests.WithParams(values, () => test(accounts));
    }

    static (double debit, double credit) Posted(CFinDoc bill, CAccount account)
    {
        var lines = CPersistable.GetX<CFinDoc>(bill.ID).GenLdItems.Where(l => l.Account.ID == account.ID).ToList();
        return (lines.Sum(l => l.Debit), lines.Sum(l => l.Credit));
    }

    // The initial bill posts its payable amount on the provisional pair; the final bill receives it less the
    // deductions (prepayment 10%, performance 5%, contract tax 3%, insurance 5% of 2000) and credits the sale; its
    // invoice is made once; the reject bill reverses the final bill.
    [Fact]
    public void Job005_2()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        WithAccounts(tag, a =>
        {
            var contract = Job005_1Tests.NewContract(tag, out var good);
            contract.ContractStatus = EContractStatus.InProgress;
            contract.Save();

            var initial = CContractMgr.NewBill<CContractInitialBill>(contract);
            var line = initial.NewItem();
            line.Good = good;
            line.Unit = good.Unit;
            line.InputQty = 10;
            line.UnitAmount = 200;
            line.InsurePercent = 5;
            initial.Items.Add(line);
            initial.Save();
            initial.UpToConfirm(true);
            Assert.Equal((1900.0, 0.0), Posted(initial, a["ContractBillType1DebitAccountID"]));
            Assert.Equal((0.0, 1900.0), Posted(initial, a["ContractBillType1CreditAccountID"]));

            var final = CContractMgr.NewBill<CContractFinalBill>(null, CPersistable.GetX<CContractInitialBill>(initial.ID));
            Assert.Equal(initial.DocNo, final.DocNo);
            final.Save();
            final.UpToConfirm(true);
            Assert.Equal((2000 - 200 - 100 - 60 - 100.0, 0.0), Posted(final, a["ContractBillRcvAccountID"]));
            Assert.Equal((200.0, 0.0), Posted(final, a["ContractPreRcvAccountID"]));
            Assert.Equal((0.0, 2000.0), Posted(final, a["ContractBillSaleAccountID"]));
            var posted = CPersistable.GetX<CFinDoc>(final.ID).GenLdItems;
            Assert.Equal(posted.Sum(l => l.Debit), posted.Sum(l => l.Credit), 2);

            var invoice = CPersistable.GetX<CContractFinalBill>(final.ID).CopyToInvoice();
            Assert.IsType<CContractInvoice>(invoice);
            Assert.Equal(final.GenericDoc.ID, invoice.RefDoc.ID);
            invoice.Save();
            Assert.Throws<CException>(() => CPersistable.GetX<CContractFinalBill>(final.ID).CopyToInvoice());

            var reject = CContractMgr.NewBill<CContractRejectBill>(null, CPersistable.GetX<CContractFinalBill>(final.ID));
            reject.Save();
            reject.UpToConfirm(true);
            Assert.Equal((0.0, 1540.0), Posted(reject, a["ContractBillRcvAccountID"]));
            Assert.Equal((2000.0, 0.0), Posted(reject, a["ContractBillRejectAccountID"]));
        });
    }
}
