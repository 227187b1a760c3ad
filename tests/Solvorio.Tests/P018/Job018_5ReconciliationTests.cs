// 018.5: a bank statement's lines saved through the started program's treasury repository and reconciled with the
// bank's receipts, payments and collected cheques.
using Microsoft.Extensions.DependencyInjection;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using Solvorio.Tests.P009;
using Solvorio.Tests.PW;
using Solvorio.Treasury;
using Solvorio.WebData.Repositories;
using Xunit;

namespace Solvorio.Tests.P018;

[Collection("WebProgram")]
public class Job018_5ReconciliationTests(WebProgramFixture program)
{
    // A receipt (700) and a payment (300) through the bank and a cheque collected into it (800) are matched
    // automatically with the statement's lines of their amounts; two lines (200 and 250) are matched by hand with a
    // receipt of 450. Each document lists as not passed before and as passed, by its kind of match, after.
    [Fact]
    public async Task Job018_5_Reconciliation()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var today = CalrenorDateTime.ShamsiToday();
        Job003_1Tests.Open(today);
        var bankLedger = Job009_8Tests.BankLedger(tag);
        var bank = Job009_8Tests.NewBankAccount(tag);
        var (account, party) = Job018_1Tests.Party(tag);
        var (chqAccount, _) = Job003_1Tests.Accounts(tag);
        var sbj = Job018_1Tests.RcvSubject(tag, account);
        var rcvMethod = Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, bankLedger);
        int Receipt(double amount)
        {
            var (rcv, line) = Job018_1Tests.NewReceipt(party, sbj, rcvMethod, amount);
            line.SubSb = bank;
            rcv.Save();
            return line.ID;
        }
        var (pay, payLine) = Job018_2Tests.NewPayment(party, Job018_2Tests.PaySubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Pay, ERcvPayMethodType.General, bankLedger), 300);
        payLine.SubSb = bank;
        pay.Save();
        var (_, chq) = Job018_3Tests.Receipt<CChq>(party, sbj, Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.Chq, chqAccount), 800);
        var collect = CTreasuryMgr.Instance().RcvChqEventFactory(ERcvPayDocDueableStatus.Collected, CPersistable.GetX<CChq>(chq.ID), today);
        collect.SubSb = bank;
        collect.Save();
        int[] auto = { Receipt(700), payLine.ID, collect.ID }, manual = { Receipt(450) };

        using var scope = program.Services.CreateScope();
        var treasury = scope.ServiceProvider.GetRequiredService<ITreasuryRepository>();
        CBankTransactionItem Line(double debit, double credit) => new() { BankAccount = bank, ItemDate = today, Debit = debit, Credit = credit };
        await treasury.SaveBankTransactionItems(new[] { Line(700, 0), Line(0, 300), Line(800, 0), Line(200, 0), Line(250, 0) });
        async Task<int[]> Listed(EBankTransactionDiffrenceStatus status) =>
            (await treasury.GetBankRcvPays(bank.ID, today, today, status)).Select(r => r.ID).Order().ToArray();
        Assert.Equal(auto.Concat(manual).Order(), await Listed(EBankTransactionDiffrenceStatus.NotPassed));

        Assert.Equal(3, await treasury.AutoSetTransactinDiffrence(bank.ID, today, today));
        var left = await treasury.GetBankTransactionItems(bank.ID, today, today, EBankTransactionDiffrenceStatus.NotSet);
        Assert.Equal(new[] { 200.0, 250.0 }, left.Select(l => l.Debit).Order());
        Assert.True(await treasury.ManualSetTransactinDiffrence(bank.ID, await treasury.GetBankRcvPays(bank.ID, today, today, EBankTransactionDiffrenceStatus.NotPassed), left));
        Assert.Empty(await Listed(EBankTransactionDiffrenceStatus.NotPassed));
        Assert.Equal(auto.Order(), await Listed(EBankTransactionDiffrenceStatus.DiffrenceClored));
        Assert.Equal(manual, await Listed(EBankTransactionDiffrenceStatus.MapedToAnotherItem));
    }
}
