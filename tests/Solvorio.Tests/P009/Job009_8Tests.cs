// 009.8: banks, cash, cash registers and bank-statement lines, kept through the kernel's bank sub-ledger settings.
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_8Tests
{
    // A sub-ledger group, and a ledger account that lists its sub-ledgers, so that a new one is added to the list.
    private static (CSubSb, CAccount) Ledger(string tag)
    {
        var group = CKernelMgr.SubSbFactory.NewNode(null);
        group.Name = "G" + tag;
        group.Save();
        var (account, _) = Job009_6Tests.Party(tag);
        return (group, account);
    }

    // The bank sub-ledger group and the bank ledger account that CBankAccount.New and Save use.
    internal static CAccount BankLedger(string tag)
    {
        var (group, account) = Ledger("B" + tag);
        CKernelMgr.Instance().BankSubSbGroup = group;
        CKernelMgr.Instance().BankAccount = account;
        return account;
    }

    // A current account of a new bank with a cheque book of ten sheets from 100, the first one idle.
    internal static CBankAccount NewBankAccount(string tag)
    {
        var bank = new CBank { Name = "Bank" + tag };
        bank.Save();
        var account = CBankAccount.New();
        account.Name = "Acc" + tag;
        account.BankType = bank;
        account.Branch = "Central";
        account.AccountNo = tag;
        account.AccountType = EBankAccountType.Current;
        var deck = account.NewChqDeck();
        deck.DeckNo = 1;
        deck.RegisterDate = CalrenorDateTime.ShamsiToday();
        deck.FirstNo = 100;
        deck.IdleSheets = "100";
        account.ChqDecks.Add(deck);
        account.Save();
        return account;
    }

    // The account is attached to the bank ledger, keeps its cheque book, and the first usable cheque number skips
    // the idle sheet.
    [Fact]
    public void Job009_8()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var ledger = BankLedger(tag);
        var account = NewBankAccount(tag);

        var saved = CPersistable.GetX<CBankAccount>(account.ID);
        Assert.Contains(CPersistable.GetX<CAccount>(ledger.ID).SubSbs, s => s.ID == account.ID);
        var deck = Assert.Single(saved.ChqDecks);
        Assert.Equal(109, deck.LastNo);
        Assert.Equal(101, deck.GetFirstUseableChqNo(null));
    }

    // A new cash box is put under the cash group and added to the cash ledger account's list.
    [Fact]
    public void Job009_8_Cash()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (group, ledger) = Ledger("C" + tag);
        CKernelMgr.Instance().CashSubSbGroup = group;
        CKernelMgr.Instance().CashAccount = ledger;
        var cash = CCash.New();
        cash.Name = "Cash" + tag;
        cash.Save();

        Assert.Equal(group.ID, CPersistable.Get<CCash>(cash.ID).Parent.ID);
        Assert.Contains(CPersistable.GetX<CAccount>(ledger.ID).SubSbs, s => s.ID == cash.ID);
    }

    // Statement lines: one with both sides is refused; a reconciled line whose amount changes loses its links and
    // goes back to not reconciled; SetStatus drops the links too.
    [Fact]
    public void Job009_8_Statement()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        BankLedger(tag);
        var account = NewBankAccount(tag);
        var item = new CBankTransactionItem { BankAccount = account, ItemDate = CalrenorDateTime.ShamsiToday(), DocNo = tag, Debit = 5, Credit = 5 };
        Assert.Throws<CException>(() => item.Validate());
        item.Debit = 0;
        item.RelatedObjectsID = new[] { 7, 8 };
        item.DiffrenceStatus = EBankTransactionDiffrenceStatus.ManulPassed;
        Assert.True(CBankTransactionItem.SaveItems(new List<CBankTransactionItem> { item }, new List<CBankTransactionItem>()));

        var saved = CPersistable.Get<CBankTransactionItem>(item.ID);
        Assert.Equal(new[] { 7, 8 }, saved.RelatedObjectsID);
        saved.Credit = 6;
        saved.Save();
        saved = CPersistable.Get<CBankTransactionItem>(item.ID);
        Assert.Equal(EBankTransactionDiffrenceStatus.NotPassed, saved.DiffrenceStatus);
        Assert.Empty(saved.RelatedObjectsID);

        saved.RelatedObjectsID = new[] { 9 };
        saved.Save();
        CBankTransactionItem.SetStatus(EBankTransactionDiffrenceStatus.EditBankWrong, new List<CBankTransactionItem> { saved });
        var listed = Assert.Single(CBankTransactionItem.GetListByDate(account.ID, EBankTransactionDiffrenceStatus.EditBankWrong));
        Assert.Empty(listed.RelatedObjectsID);
    }

    // Cash registers are numbered one after the highest, a number is not given twice, and a card reader connected to
    // the bank needs an IP when it is reached over Ethernet.
    [Fact]
    public void Job009_8_CashRegisters()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var register = CCashRegister.NewCash();
        register.Name = "Reg" + tag;
        register.Save();
        var next = CCashRegister.NewCash();
        Assert.Equal(register.ClientID + 1, next.ClientID);
        next.Name = "Reg2" + tag;
        next.ClientID = register.ClientID;
        Assert.ThrowsAny<Exception>(() => next.Save());

        var pos = new CPosDevice { TerminalID = 1, CashRegister = register, Bank = new CBank { Name = CPosDevice.GetSupportedBankList()[0].Text },
            BankAccount = new CBankAccount(), IsConnected = true, Protocol = "SSP1126", ResponseLanguage = "fa", MediaType = "EthernetRJ45" };
        Assert.NotEmpty(pos.Validate(false));
        pos.IP = "127.0.0.1";
        Assert.Empty(pos.Validate(false));
    }

    // The bank's statement column layout is shared through the drive: only an administrator uploads it, and a bank of
    // the same name downloads its columns.
    [Fact]
    public async Task Job009_8_BankFile()
    {
        Environment.SetEnvironmentVariable("DROPBOX_ROOT", Directory.CreateTempSubdirectory("j8drive").FullName);
        var tag = Guid.NewGuid().ToString("N")[..8];
        var bank = new CBank { Name = "Bank " + tag, Index_DocNo = 1, Index_DocDate = 2, Index_Comment = 3, Index_Debit = 5, Index_Credit = 6 };
        var mgr = AccessMgr.Instance();
        var current = mgr.CurrentUser;
        try
        {
            mgr.CurrentUser = User("u" + tag, null);
            Assert.ThrowsAny<Exception>(() => bank.UploadBankFile());
            var admins = CRole.New();
            admins.Name = "Admins " + tag;
            admins.SubSystem = "ACCESSCONTROL";
            admins.System = "SECURITY";
            admins.Save();
            mgr.CurrentUser = User("a" + tag, admins);
            bank.UploadBankFile();
        }
        finally
        {
            mgr.CurrentUser = current;
        }
        var copy = new CBank { Name = bank.Name };
        await copy.DownloadBankFile().StartAsync();
        Assert.Equal((1, 2, 3, 5, 6), (copy.Index_DocNo, copy.Index_DocDate, copy.Index_Comment, copy.Index_Debit, copy.Index_Credit));
    }

    internal static CAppUser User(string login, CRole role)
    {
        var user = CAppUser.New();
        user.LoginName = login;
        user.Email = login + "@example.com";
        if (role != null)
            user.AddRole(role);
        user.Save();
        return user;
    }
}
