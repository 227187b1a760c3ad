// 016.2: the season's VAT review and its declaration: taxable sales net of their returns by good, and the declaration
// form laid out from them; the export of the season's chapters into the tax office's Access file (a copy of TTMS.mdb,
// through the System.Data.OleDb stand-in).
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.TaxBook;
using Solvorio.Tests.P003;
using Xunit;

namespace Solvorio.Tests.P016;

[Collection("Program")]
public class Job016_2Tests
{
    // The report's chapters exported into file as the web asks for them (marked as reported when asked); its rows' count.
    static int Export(TTMSReport report, FileInfo file, bool mark, params ETTMSChapter[] chapters)
    {
        var dbs = new DBSession();
        try
        {
            var count = report.RptTTMS(dbs, null, mark, file, true, chapters, false, false, false, "", false, false, false, false, false, false, false, false).Count();
            dbs.Commit();
            return count;
        }
        finally
        {
            dbs.Close();
        }
    }

    [Fact]
    public void Job016_2()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Job016_1Tests.Customer(tag);
        var (journal, sale) = Job016_1Tests.SaleJournal(tag, person, 5000, s => { s.Tax = 450; s.PayTaxToll = true; });
        Job016_1Tests.SaleJournal(tag, person, 500, s => { s.Tax = 45; s.PayTaxToll = true; s.IsReturned = true; });

        var year = int.Parse(journal.DocDate[..4]);
        var season = (ETTMSSeason)((int.Parse(journal.DocDate.Substring(5, 2)) - 1) / 3 + 1);
        var review = new TaxReview();
        review.Fill(year, season);
        review.FillSaleDetailList(review.SaleList.First(r => r.RowNo == 1));
        var line = Assert.Single(review.SaleDetailList, d => d.GoodName == "G" + tag);
        Assert.Equal((4500.0, 405.0), (line.Amount, line.TaxAmount));

        var declaration = review.TaxDecleration();
        Assert.NotNull(declaration);
    }

    // A person's sale and purchase of the season, each with a return, exported into the Access file: the owner's row, each
    // chapter's rows read back with their buyer or seller, amounts and bill (returns negative once), and records marked as reported.
    [Fact]
    public void Job016_2_AccessFile()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Job016_1Tests.Customer(tag);
        var (journal, sale) = Job016_1Tests.SaleJournal(tag, person, 5000, s => s.Tax = 450);
        Job016_1Tests.SaleJournal(tag, person, 500, s => { s.Tax = 45; s.IsReturned = true; });
        var (vendor, purchases) = Job003_1Tests.Accounts(tag);
        var purchaseJournal = Job003_1Tests.NewJournal(vendor, purchases, 3000);
        var purchase = new CTTMSPurchase
        {
            FinDoc = purchaseJournal, Person = person, BillNo = "P" + tag[..4], BillDate = purchaseJournal.DocDate, Amount = 3000,
            Tax = 270, TTMSGoodTitle = "H" + tag, TTMSGoodCode = "1002", GoodType = ECTTMSGoodType.OtherGoods,
        };
        purchaseJournal.TTMSItems.Add(purchase);
        purchaseJournal.TTMSItems.Add(new CTTMSPurchase
        {
            FinDoc = purchaseJournal, Person = person, BillNo = "P" + tag[..4], BillDate = purchaseJournal.DocDate, Amount = 300,
            Tax = 27, TTMSGoodTitle = "H" + tag, TTMSGoodCode = "1002", GoodType = ECTTMSGoodType.OtherGoods, IsReturned = true,
        });
        purchaseJournal.Save();

        var file = new FileInfo(Path.Combine(Path.GetTempPath(), "TTMS_" + tag + ".mdb"));
        var report = new TTMSReport { StartDate = journal.DocDate, EndDate = journal.DocDate, PersonCnd = person.ID.ToString() };
        Assert.Equal(2, Export(report, file, true, ETTMSChapter.Sale, ETTMSChapter.Purchase));
        try
        {
            Assert.Single(OleDBOpr.ExecuteQuery(file.FullName, "Select [companyNameField] From Moshakhasat"));
            Assert.Equal(new[] { new object[] { "F" + tag, "L" + tag, "-500", "-45", "16" + tag[..4], true },
                new object[] { "F" + tag, "L" + tag, "5000", "450", "16" + tag[..4], false } }, OleDBOpr.ExecuteQuery(file.FullName,
                "Select [KharidarName], [KharidarLastNameSherkatName], [Price], [MaliatArzeshAfzoodeh], [FactorNo], [BargashtType] From Foroush_Detail")
                .Cast<object[]>().OrderBy(r => (string)r[2], StringComparer.Ordinal));
            Assert.Equal(new[] { new object[] { "L" + tag, "-300", "-27", "P" + tag[..4] }, new object[] { "L" + tag, "3000", "270", "P" + tag[..4] } },
                OleDBOpr.ExecuteQuery(file.FullName, "Select [ForoushandeLastNameSherkatName], [Price], [MaliatArzeshAfzoodeh], [FactorNo] From Kharid_Detail")
                .Cast<object[]>().OrderBy(r => (string)r[1], StringComparer.Ordinal));
        }
        finally
        {
            file.Delete();
        }
        Assert.True(CPersistable.Get<CTTMSSale>(sale.ID).IsReported && CPersistable.Get<CTTMSPurchase>(purchase.ID).IsReported);
    }

    // A sale of large Rial amounts, its tax past the int range, is written to the Access file with its whole tax.
    [Fact]
    public void Job016_2_LargeTax()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Job016_1Tests.Customer(tag);
        var (journal, _) = Job016_1Tests.SaleJournal(tag, person, 40_000_000_000, s => s.Tax = 3_600_000_000);
        var file = new FileInfo(Path.Combine(Path.GetTempPath(), "TTMS_" + tag + ".mdb"));
        Export(new TTMSReport { StartDate = journal.DocDate, EndDate = journal.DocDate, PersonCnd = person.ID.ToString() }, file, false, ETTMSChapter.Sale);
        try
        {
            Assert.Equal(new object[] { "3600000000" }, Assert.Single(OleDBOpr.ExecuteQuery(file.FullName, "Select [MaliatArzeshAfzoodeh] From Foroush_Detail")));
        }
        finally
        {
            file.Delete();
        }
    }

    // An incoming (returned) and an outgoing contract bill of the season keep their contracts and the contracts' persons,
    // and their chapters are exported into the Access file: each row with its contract and person, the return negative once.
    [Fact]
    public void Job016_2_Contracts()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (account, other) = Job003_1Tests.Accounts(tag);
        var journal = Job003_1Tests.NewJournal(account, other, 2000);
        CTTMSContract contract(ETTMSContractType type, string no, IPerson person)
        {
            var k = CTTMSContract.New(type);
            (k.Title, k.ContractNo, k.ContractDate, k.Amount, k.PersonSide, k.ContractAccount) = ("C" + tag, no + tag[..4], journal.DocDate, 90000, person, account);
            k.Save();
            return k;
        }
        var contractIn = contract(ETTMSContractType.ContractIn, "K-101", Job016_1Tests.Customer("I" + tag[..6]));
        var contractOut = contract(ETTMSContractType.ContractOut, "K-201", Job016_1Tests.Customer("O" + tag[..6]));
        journal.TTMSItems.Add(new CTTMSContractIn { FinDoc = journal, Contract = contractIn, BillNo = "B1", BillDate = journal.DocDate, ContractBillConfrimDate = journal.DocDate,
            ConfimedBillAmount = 2000, Tax = 180, IsReturned = true, ContractReportType = EContractReportType.ContracIn });
        journal.TTMSItems.Add(new CTTMSContractOut { FinDoc = journal, Contract = contractOut, BillNo = "B2", BillDate = journal.DocDate, ContractBillConfrimDate = journal.DocDate,
            ConfimedBillAmount = 5000, Tax = 450 });
        journal.Save();

        Assert.Equal(new (int?, int?)[] { (contractIn.ID, contractIn.PersonSide.ID), (contractOut.ID, contractOut.PersonSide.ID) },
            CPersistable.GetX<CJournal>(journal.ID).TTMSItems.OrderBy(t => t.Amount)
                .Select(t => (((t as CTTMSContractIn)?.Contract ?? (t as CTTMSContractOut)?.Contract)?.ID, t.Person?.ID)));

        var file = new FileInfo(Path.Combine(Path.GetTempPath(), "TTMS_" + tag + ".mdb"));
        var report = new TTMSReport { StartDate = journal.DocDate, EndDate = journal.DocDate, PersonCnd = contractIn.PersonSide.ID + "," + contractOut.PersonSide.ID };
        Assert.Equal(2, Export(report, file, false, ETTMSChapter.ContractIn, ETTMSChapter.ContractOut));
        try
        {
            Assert.Equal(new object[] { "K-101" + tag[..4], "FI" + tag[..6], -2000, -180, true }, Assert.Single(OleDBOpr.ExecuteQuery(file.FullName,
                "Select [GharardadNumber], [K_Name], [KhalesPrice], [MaliatArzeshAfzoodeh], [BargashtType] From Daryaft_Detail")));
            Assert.Equal(new object[] { "K-201" + tag[..4], "FO" + tag[..6], 5000, 450, false }, Assert.Single(OleDBOpr.ExecuteQuery(file.FullName,
                "Select [GharardadNumber], [P_Name], [KhalesPrice], [MaliatArzeshAfzoodeh], [BargashtType] From Pardakht_Detail")));
        }
        finally
        {
            file.Delete();
        }
    }

    // A rent of the season flagged large stays in the rent chapter when rows are grouped by counterparty and large amounts
    // are not kept apart.
    [Fact]
    public void Job016_2_RentLarge()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Job016_1Tests.Customer(tag);
        var (account, other) = Job003_1Tests.Accounts(tag);
        var journal = Job003_1Tests.NewJournal(account, other, 1200);
        var rental = new CTTMSRental { ContractNo = "R" + tag, ContractDate = journal.DocDate, RentAmount = 1200, Person = person, RentAccount = account,
            RentSideType = ECTTMSRentSideType.Landlord, KarbariType = ECTTMSRentKarbariType.VasaielNaghlie };
        rental.Save();
        journal.TTMSItems.Add(new CTTMSRent { FinDoc = journal, Rental = rental, Amount = 1200, PaymentSubject = ECTTMSPaymentSubject.Rent, IsLargeAmount = true });
        journal.Save();

        var report = new TTMSReport { StartDate = journal.DocDate, EndDate = journal.DocDate, PersonCnd = person.ID.ToString() };
        var dbs = new DBSession();
        try
        {
            var rows = report.RptTTMS(dbs, null, false, null, false, new[] { ETTMSChapter.Rent }, false, true, false, "",
                false, false, false, false, false, false, false, false).Cast<List<CTTMSRent>>().Single();
            Assert.Equal(1200.0, Assert.Single(rows).Amount);
        }
        finally
        {
            dbs.Close();
        }
    }

    // The export chapter's rows, checked before the Access file takes them: an export through customs without its
    // declaration's number and date is flagged, the chapter counts as incomplete, and its rows are not marked as reported.
    [Fact]
    public void Job016_2_Export()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var person = Job016_1Tests.Customer(tag);
        var (customer, sales) = Job003_1Tests.Accounts(tag);
        var journal = Job003_1Tests.NewJournal(customer, sales, 8000);
        var export = new CTTMSExport
        {
            FinDoc = journal, Person = person, BillNo = "E" + tag[..4], BillDate = journal.DocDate, Amount = 8000,
            AmountAccordingOffice = 8000, ExportSaleType = ECTTMSExportSaleType.Export, EvaluationCustomsCode = 10101,
            InputOutputCustomsCode = 10102, TTMSGoodTitle = "G" + tag, TTMSGoodCode = "1001",
        };
        journal.TTMSItems.Add(export);
        journal.Save();

        var report = new TTMSReport { StartDate = journal.DocDate, EndDate = journal.DocDate, PersonCnd = person.ID.ToString() };
        var dbs = new DBSession();
        try
        {
            var row = report.RptTTMS(dbs, null, true, null, false, new[] { ETTMSChapter.Export }, false, false, false, "",
                false, false, false, false, false, false, false, false).Cast<List<CTTMSExport>>().Single().Single(e => e.ID == export.ID);
            dbs.Commit();
            Assert.Contains("کوتاژ", row.ErrorText);
        }
        finally
        {
            dbs.Close();
        }
        Assert.True(report.InComplateError);
        Assert.False(CPersistable.Get<CTTMSExport>(export.ID).IsReported);
    }
}
