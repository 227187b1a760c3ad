// 017.1: a tax invoice built from an approved sale invoice and sent; then its correction built (and deleted unsent), and
// its cancellation built.
using System.Security.Cryptography;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Sale;
using Solvorio.TaxGov;
using Solvorio.Tests.P014;
using TaxCollectData.Library.Business;
using Xunit;

namespace Solvorio.Tests.P017;

[Collection("Program")]
public class Job017_1Tests
{
    // The owner's economic code, the seller on every tax invoice (a valid one is set when it has none).
    internal static string Seller()
    {
        if (!CalrenorOther.ValidateEconomyCode(CKernelMgr.OwnerEconomicalCode))
            CKernelMgr.OwnerEconomicalCode = "1" + Random.Shared.NextInt64(1_000_000_000_000, 9_999_999_999_999);
        return CKernelMgr.OwnerEconomicalCode;
    }

    internal static string NewMemoryId() => Guid.NewGuid().ToString("N")[..6].ToUpperInvariant();

    internal static string NewPrivateKey() => Convert.ToBase64String(RSA.Create(2048).ExportPkcs8PrivateKey());

    // The program's tax setting ("memory:key", a leading '.' for the sandbox), with the memory registered at the sandbox
    // service for the economic code given.
    internal static string Memory(string economicCode)
    {
        var id = NewMemoryId();
        UserParam.SetDefaultParam("TaxGov", "." + id + ":" + NewPrivateKey());
        TaxServer.At(new CTaxMemory { SendToSandbox = true }.API_URL).RegisterMemory(id, economicCode);
        return id;
    }

    // A sale invoice of qty at 200 of a good with its tax codes, confirmed and made final.
    internal static CAbstractSaleDoc Invoice(string tag, double qty)
    {
        var good = Job014_1Tests.Good(tag);
        good.IranCode = "2710000" + tag[..6].GetHashCode().ToString("D6")[^6..];
        ((CPersistable)good).Save();
        good.Unit.IranCode = 1627;
        good.Unit.Save();
        return Final(Job014_1Tests.Doc(CSaleMgr.SaleDocTypeFactory.InvoiceType, Job014_1Tests.Customer(tag), good, qty, 200));
    }

    private static CAbstractSaleDoc Final(CAbstractSaleDoc doc)
    {
        CKernelMgr.Instance().UpToConfirm(doc, true);
        var approved = (CAbstractSaleDoc)CPersistable.GetX(doc.GetType(), doc.ID);
        approved.DocStatus = EDocStatus.Approved;
        approved.Save();
        return approved;
    }

    // Sent by the program, whose inquiry follows a second later: the document as it stands once inquired.
    internal static CTaxGovDoc Sent(CTaxGovDoc doc)
    {
        CTaxGovMgr.Instance().SendTaxGovDocs(new[] { doc.ID });
        return Inquired(doc);
    }

    internal static CTaxGovDoc Inquired(CTaxGovDoc doc)
    {
        for (var i = 0; i < 50; i++)
        {
            var found = CPersistable.GetX<CTaxGovDoc>(doc.ID);
            if (found.SendStatus is ETaxGovDocSendStatus.Success or ETaxGovDocSendStatus.Failed) return found;
            Thread.Sleep(200);
        }
        throw new TimeoutException("not inquired: " + doc.ID);
    }

    // A sale of 3 at 200 gives an original tax invoice of one line (600) for the owner, numbered in hex, and only one; once
    // sent and successful, a correction and a cancellation refer to its tax id, the cancellation only while no other
    // tax invoice of the sale is unsent.
    [Fact]
    public void Job017_1() => Job014_1Tests.WithSale(_ =>
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var seller = Seller();
        var memory = Memory(seller);
        var invoice = Invoice(tag, 3);
        var mgr = CTaxGovMgr.Instance();

        var origin = mgr.GenerateTaxGovDoc(invoice.ID, null, ETaxGovDocInty.Type2);
        var saved = CPersistable.GetX<CTaxGovDoc>(origin.ID);
        Assert.Equal(ETaxGovDocIns.InsOrigin, saved.Ins);
        Assert.Equal(ETaxGovDocSendStatus.OutBox, saved.SendStatus);
        Assert.Equal(seller, saved.Tins);
        Assert.Equal(invoice.ID, saved.RefDocID);
        Assert.Equal(saved.DocNo.ToString("X10"), saved.Inno);
        var line = Assert.Single(saved.Items);
        Assert.Equal(3, line.Am);
        Assert.Equal(600m, line.Tsstam);
        Assert.Equal(600m, saved.Tbill);
        Assert.ThrowsAny<Exception>(() => mgr.GenerateTaxGovDoc(invoice.ID, null, ETaxGovDocInty.Type2));

        var sent = Sent(saved);
        Assert.Equal(ETaxGovDocSendStatus.Success, sent.SendStatus);
        Assert.StartsWith(memory, sent.Taxid);

        var today = CalrenorDateTime.ShamsiToday();
        var correction = mgr.GenerateTaxGovDocModification(sent.ID, null, 0, today);
        Assert.Equal(ETaxGovDocIns.InsModify, correction.Ins);
        Assert.Equal(sent.Taxid, correction.Irtaxid);
        Assert.Equal(600m, correction.Tbill);
        Assert.Throws<Exception>(() => mgr.GenerateTaxGovDocIdle(null, sent.ID, today));
        mgr.DeleteTaxGovDocs(new[] { correction.ID });
        Assert.Null(CPersistable.Get<CTaxGovDoc>(correction.ID));

        var cancellation = mgr.GenerateTaxGovDocIdle(null, sent.ID, today);
        Assert.Equal(ETaxGovDocIns.InsIdle, cancellation.Ins);
        Assert.Equal(sent.Taxid, cancellation.Irtaxid);
        Assert.Empty(CPersistable.GetX<CTaxGovDoc>(cancellation.ID).Items);
    });

    // A return of 1 of the sale's 3 gives a return tax invoice of what remains (2 at 200) that refers to the original's
    // tax id, and the service takes it.
    [Fact]
    public void Job017_1_Return() => Job014_1Tests.WithSale(_ =>
    {
        Memory(Seller());
        var invoice = Invoice(Guid.NewGuid().ToString("N")[..8], 3);
        var mgr = CTaxGovMgr.Instance();
        var origin = Sent(mgr.GenerateTaxGovDoc(invoice.ID, null, ETaxGovDocInty.Type2));
        var good = invoice.Items.First().Good;
        var reject = Final(Job014_1Tests.Doc(CSaleMgr.SaleDocTypeFactory.RejectInvoiceType, invoice.Customer, good, 1, 200, d => d.RefDoc = invoice.GenericDoc));

        var doc = CPersistable.GetX<CTaxGovDoc>(mgr.GenerateTaxGovDoc(reject.ID, null, ETaxGovDocInty.Type2).ID);
        Assert.Equal(ETaxGovDocIns.InsReject, doc.Ins);
        Assert.Equal(origin.Taxid, doc.Irtaxid);
        Assert.Equal(2, Assert.Single(doc.Items).Am);
        Assert.Equal(400m, doc.Tbill);
        Assert.Equal(ETaxGovDocSendStatus.Success, Sent(doc).SendStatus);
    });
}
