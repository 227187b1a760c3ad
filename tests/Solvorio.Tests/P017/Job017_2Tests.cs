// 017.2: a taxpayer's credentials (signing certificate and fiscal memory) checked with the tax service, and tax invoices
// sent to it and polled: one that succeeds, and one the service refuses.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.TaxGov;
using Solvorio.Tests.P014;
using TaxCollectData.Library.Business;
using Xunit;

namespace Solvorio.Tests.P017;

[Collection("Program")]
public class Job017_2Tests
{
    // The owner's certificate (its CSR and key pair) with one sandbox memory, saved.
    private static CTaxMemory Credentials(string memoryId)
    {
        using var rsa = RSA.Create(2048);
        var csr = CPersonCSR.New();
        csr.Person = CKernelMgr.OwnerPerson;
        csr.CSR = Convert.ToBase64String(new CertificateRequest("CN=" + Job017_1Tests.Seller(), rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSigningRequest());
        csr.PublicKey = Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo());
        csr.PrivateKey = Convert.ToBase64String(rsa.ExportPkcs8PrivateKey());
        csr.Save();
        var memory = new CTaxMemory { TaxMemoryId = memoryId, SendToSandbox = true, PersonCSR = csr };
        memory.Save();
        return memory;
    }

    // The memory's check fails while the service doesn't know it and passes once it is registered for the owner's
    // economic code; an invoice sent with its key is taken (uid and reference number), and the program's inquiry marks
    // it successful with the service's confirmation.
    [Fact]
    public void Job017_2() => Job014_1Tests.WithSale(_ =>
    {
        var seller = Job017_1Tests.Seller();
        var memory = Credentials(Job017_1Tests.NewMemoryId());
        var mgr = CTaxGovMgr.Instance();
        mgr.ValidateTaxMemoryAsync(memory).GetAwaiter().GetResult();
        Assert.EndsWith("ناموفق|اطلاعات مربوط به حافظه خالی است.", memory.ValidationResult);

        TaxServer.At(memory.API_URL).RegisterMemory(memory.TaxMemoryId, seller);
        mgr.ValidateTaxMemoryAsync(memory).GetAwaiter().GetResult();
        Assert.EndsWith("موفق|حافظه فعال است.", CPersistable.GetX<CTaxMemory>(memory.ID).ValidationResult);

        UserParam.SetDefaultParam("TaxGov", "." + memory.TaxMemoryId + ":" + memory.PersonCSR.PrivateKey);
        var invoice = Job017_1Tests.Invoice(Guid.NewGuid().ToString("N")[..8], 2);
        var doc = mgr.GenerateTaxGovDoc(invoice.ID, null, ETaxGovDocInty.Type2);
        mgr.SendTaxGovDocs(new[] { doc.ID });
        var sent = CPersistable.GetX<CTaxGovDoc>(doc.ID);
        Assert.NotEmpty(sent.SndUID);
        Assert.NotEmpty(sent.SndRID);
        Assert.Equal(22, sent.Taxid.Length);

        var done = Job017_1Tests.Inquired(sent);
        Assert.Equal(ETaxGovDocSendStatus.Success, done.SendStatus);
        Assert.NotEmpty(done.ConRID);
        Assert.Equal(0, done.SndErrs);
        mgr.Inquery(done.SndUID).GetAwaiter().GetResult();
        Assert.Equal(ETaxGovDocSendStatus.Success, CPersistable.GetX<CTaxGovDoc>(doc.ID).SendStatus);
        Assert.ThrowsAny<Exception>(() => mgr.DeleteTaxGovDocs(new[] { doc.ID }));
    });

    // Refused: a memory id that isn't six capitals or digits; sending with a memory registered for another economic
    // code, which the service fails with its error kept on the document, which may then be deleted.
    [Fact]
    public void Job017_2_Refused() => Job014_1Tests.WithSale(_ =>
    {
        Assert.ThrowsAny<Exception>(() => Credentials("ab12"));
        var seller = Job017_1Tests.Seller();
        Job017_1Tests.Memory(seller == "11111111111111" ? "22222222222222" : "11111111111111");
        var invoice = Job017_1Tests.Invoice(Guid.NewGuid().ToString("N")[..8], 1);
        var mgr = CTaxGovMgr.Instance();

        var failed = Job017_1Tests.Sent(mgr.GenerateTaxGovDoc(invoice.ID, null, ETaxGovDocInty.Type2));
        Assert.Equal(ETaxGovDocSendStatus.Failed, failed.SendStatus);
        Assert.Equal(1, failed.SndErrs);
        Assert.Contains("is not the fiscal memory's", failed.InqData);
        mgr.DeleteTaxGovDocs(new[] { failed.ID });
        Assert.Null(CPersistable.Get<CTaxGovDoc>(failed.ID));
    });
}
