// 023.1: TaxGovInfo sends the documents of each tax memory to the tax service (the TaxCollectData replacement) and
// inquires them; TaxCalrenorTools imports taxpayer packages. Nothing in the program calls either class (024 registers
// 020's own TaxGovInfoService), so the test runs their members.
using System.Text;
using SharpCompress.Common;
using SharpCompress.Writers;
using Solvorio.Common;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.TaxGov;
using Solvorio.Tests.P003;
using Solvorio.Tests.P021;
using TaxCollectData.Library.Business;
using TaxGovWinCore;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace Solvorio.Tests.P023;

[Collection("Program")]
public class Job023_1Tests
{
    private static uint Crc32(byte[] data)
    {
        uint crc = ~0u;
        foreach (var b in data)
        {
            crc ^= b;
            for (int bit = 0; bit < 8; bit++)
                crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
        }
        return ~crc;
    }

    // One block of a RAR 4 archive: its header's CRC, then type, flags, size and the rest of the header.
    private static void RarBlock(Stream s, byte type, ushort flags, byte[] rest)
    {
        var head = new byte[5 + rest.Length];
        head[0] = type;
        BitConverter.GetBytes(flags).CopyTo(head, 1);
        BitConverter.GetBytes((ushort)(head.Length + 2)).CopyTo(head, 3);
        rest.CopyTo(head, 5);
        s.Write(BitConverter.GetBytes((ushort)Crc32(head)));
        s.Write(head);
    }

    // A taxpayer package: a RAR 4 archive of stored files. SharpCompress reads RAR but writes none, so its blocks are
    // laid out here; the keys inside come as a zip that SharpCompress writes.
    internal static void Package(string path, params (string Name, byte[] Data)[] files)
    {
        using var s = File.Create(path);
        s.Write(new byte[] { 0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x00 });
        RarBlock(s, 0x73, 0, new byte[6]);
        foreach (var (name, data) in files)
        {
            var h = new MemoryStream();
            var w = new BinaryWriter(h);
            w.Write((uint)data.Length);
            w.Write((uint)data.Length);
            w.Write((byte)2);
            w.Write(Crc32(data));
            w.Write(0x5A210000u);
            w.Write((byte)20);
            w.Write((byte)0x30);
            w.Write((ushort)name.Length);
            w.Write(0x20u);
            w.Write(Encoding.ASCII.GetBytes(name));
            RarBlock(s, 0x74, 0x8000, h.ToArray());
            s.Write(data);
        }
        RarBlock(s, 0x7B, 0x4000, Array.Empty<byte>());
    }

    internal static byte[] Zip(params (string Name, string Text)[] files)
    {
        var ms = new MemoryStream();
        using (var writer = WriterFactory.Open(ms, ArchiveType.Zip, new WriterOptions(CompressionType.Deflate) { LeaveStreamOpen = true }))
            foreach (var (name, text) in files)
                writer.Write(name, new MemoryStream(Encoding.UTF8.GetBytes(text)));
        return ms.ToArray();
    }

    // A PDF of one page holding the given lines, one under the other.
    internal static byte[] Pdf(params string[] lines)
    {
        var builder = new PdfDocumentBuilder();
        var font = builder.AddStandard14Font(Standard14Font.Helvetica);
        var page = builder.AddPage(PageSize.A4);
        for (var i = 0; i < lines.Length; i++)
            page.AddText(lines[i], 12, new PdfPoint(50, 780 - 20 * i), font);
        return builder.Build();
    }

    // A taxpayer (a person with an economic code of 14 digits) with its certificate and an active tax memory that sends
    // to the sandbox; the service registers the memory as the authority's portal does.
    internal static (string Eco, CTaxMemory Memory) Memory(string tag)
    {
        var eco = "1" + Random.Shared.NextInt64(1_000_000_000_000, 10_000_000_000_000);
        var leaf = Job021_1Tests.NewPerson(CPersonMgr.CustomerFactory, "T23" + tag + " " + eco);
        leaf.BizRef.EconomicalCode = eco;
        leaf.Save();
        var csr = CPersonCSR.New();
        csr.Person = leaf.BizRef;
        csr.CSR = "CSR " + eco;
        csr.PublicKey = "PUB " + eco;
        csr.PrivateKey = "PRV " + eco;
        csr.Save();
        var memory = new CTaxMemory { TaxMemoryId = "T" + Guid.NewGuid().ToString("N")[..5].ToUpperInvariant(), SendToSandbox = true, PersonCSR = csr };
        memory.Save();
        TaxServer.At(memory.API_URL).RegisterMemory(memory.TaxMemoryId, eco);
        return (eco, memory);
    }

    // An original tax invoice of the taxpayer of eco (type 2: no buyer), not sent yet, saved by a signed-in user: one line of amount and its 10% tax,
    // and the invoice's total bill.
    internal static CTaxGovDoc Invoice(string eco, decimal amount, decimal bill)
    {
        Job003_1Tests.Open(CalrenorDateTime.ShamsiToday());
        var doc = new CTaxGovDoc
        {
            Tins = eco, Ins = ETaxGovDocIns.InsOrigin, Inty = ETaxGovDocInty.Type2, Inp = ETaxGovDocInp.Sale, Setm = ETaxGovDocSetm.Paid,
            SendStatus = ETaxGovDocSendStatus.OutBox, DocDate = CalrenorDateTime.ShamsiToday(), Indatim = DateTimeOffset.Now.ToUnixTimeMilliseconds(),
            Items = new BindingSet<CTaxGovDocItem>(), PayItems = new BindingSet<CTaxGovDocPayItem>(),
            Tprdis = amount, Tadis = amount, Tdis = 0, Tvam = amount / 10, Todam = 0, Tbill = bill
        };
        doc.DocNo = doc.GetNewDocNo();
        doc.Inno = doc.DocNo.ToString("X10");
        doc.Items.Add(new CTaxGovDocItem
        {
            TaxGovDoc = doc, RowNo = 1, Ssid = "2330000000001", Sstt = "G23", Mu = "164", Am = 1, Fee = amount, Prdis = amount,
            Adis = amount, Vra = 10, Vam = amount / 10, Tsstam = amount + amount / 10
        });
        doc.Save();
        return doc;
    }

    // Sends the memory's documents and waits until the inquiry that follows each send has written its status.
    internal static CTaxGovDoc SendAndInquire(TaxGovInfo info, int docID)
    {
        info.InitAPI();
        info.StartSend();
        for (var wait = 0; wait < 100; wait++)
        {
            var doc = CPersistable.Get<CTaxGovDoc>(docID);
            if (!info.Working && doc.SendStatus != ETaxGovDocSendStatus.OutBox && doc.SendStatus != ETaxGovDocSendStatus.Sent)
                return doc;
            Thread.Sleep(200);
        }
        throw new TimeoutException("no inquiry of " + docID + ": " + info.InitError);
    }

    // Each active tax memory of the database is a TaxGovInfo that holds its own documents to send; each sends them signed
    // with its tax id and inquires them, and the service's answer is written back.
    [Fact]
    public void Job023_1()
    {
        var (ecoA, memoryA) = Memory("A");
        var (ecoB, memoryB) = Memory("B");
        var docA = Invoice(ecoA, 1000, 1100);
        var docB = Invoice(ecoB, 2000, 2200);
        var infos = TaxGovInfo.GetDBTaxGovInfos(AppConfig.Instance().Databases[0]);
        foreach (var (memory, doc) in new[] { (memoryA, docA), (memoryB, docB) })
        {
            var info = infos.Single(x => x.ClientID == memory.TaxMemoryId);
            Assert.Equal(new[] { doc.ID }, info.IDsToSend);
            var sent = SendAndInquire(info, doc.ID);
            Assert.Equal(ETaxGovDocSendStatus.Success, sent.SendStatus);
            Assert.StartsWith(memory.TaxMemoryId, sent.Taxid);
            Assert.Equal(22, sent.Taxid.Length);
            Assert.False(sent.SndUID.Empty() || sent.SndRID.Empty() || sent.ConRID.Empty());
            Assert.Equal(0, sent.SndErrs);
            Assert.Equal(new[] { doc.ID }, info.IDsSuccess);
            Assert.Empty(info.IDsToSend);
        }

        // Packages: a manager's folder holds the scanned folder and its bad and todb siblings.
        var root = Path.Combine(Path.GetTempPath(), "p023-" + Guid.NewGuid().ToString("N"), "Karimi");
        var dir = Path.Combine(root, "scan");
        Directory.CreateDirectory(dir);
        Directory.CreateDirectory(Path.Combine(root, "bad"));
        Directory.CreateDirectory(Path.Combine(root, "todb"));
        var inf = Encoding.UTF8.GetBytes("eco: ۱۴۰۰۱۲۳۴۵۶۷\nname: علی رضایی\ncmp: ﺷﺮﻛﺖ نمونه\nmem: A1B2C3\n");
        Package(Path.Combine(dir, "good.rar"), ("pkg\\inf.txt", inf),
            ("pkg\\keys.zip", Zip(("private.key", "-----BEGIN PRIVATE KEY-----\nMIIB\n-----END PRIVATE KEY-----"),
                ("public.key", "PUB"), ("req.csr", "CSR"))));
        Package(Path.Combine(dir, "nokey.rar"), ("inf.txt", inf));

        var package = TaxCalrenorTools.GetRARInfo(Path.Combine(dir, "good.rar"));
        Assert.Equal("14001234567", package["SSN"]);
        Assert.Equal("شرکت نمونه علی رضایی", package["Name"]);
        Assert.Equal("A1B2C3", package["MEM"]);
        Assert.Equal("CSR", package["csr"]);
        Assert.Equal("PUB", package["pub"]);
        Assert.StartsWith("-----BEGIN PRIVATE KEY-----", (string)package["prv"]);

        // A package whose taxpayer is given by its PDF: the name beside the national code, then the memory.
        Package(Path.Combine(root, "pdf.rar"), ("pkg\\form.pdf", Pdf("Taxpayer form", "Ali Rezaei (1234567890)", "A9B8C7")));
        var fromPdf = TaxCalrenorTools.GetRARInfo(Path.Combine(root, "pdf.rar"));
        Assert.Equal(("1234567890", "Ali Rezaei", "A9B8C7"), ((string)fromPdf["SSN"], (string)fromPdf["Name"], (string)fromPdf["MEM"]));

        TaxCalrenorTools.GetDirInfo(dir);
        Assert.True(File.Exists(Path.Combine(root, "todb", "good.rar")));
        Assert.True(File.Exists(Path.Combine(root, "bad", "nokey.rar")));
        var script = File.ReadAllText(Path.Combine(dir, "_all.txt"));
        Assert.Contains("'14001234567'", script);
        Assert.Contains("'A1B2C3'", script);
        Assert.Contains("کریمی؟؟؟ good.rar", script);
        Assert.DoesNotContain("nokey", script);
        Directory.Delete(Path.GetDirectoryName(root), true);
    }

    // A send reads the memory's documents again, so it takes one made after the memory was loaded. The service refuses
    // an invoice whose bill is not the sum of its lines: the inquiry marks it failed and keeps the service's error.
    [Fact]
    public void RefusedInvoiceIsFailedWithTheServiceErrors()
    {
        var (eco, memory) = Memory("C");
        var info = TaxGovInfo.GetDBTaxGovInfos(AppConfig.Instance().Databases[0]).Single(x => x.ClientID == memory.TaxMemoryId);
        Assert.Empty(info.IDsToSend);
        var doc = Invoice(eco, 1000, 1500);
        var sent = SendAndInquire(info, doc.ID);
        Assert.Equal(ETaxGovDocSendStatus.Failed, sent.SendStatus);
        Assert.Equal(1, sent.SndErrs);
        Assert.Contains("0113", sent.InqData);
        Assert.Equal(new[] { doc.ID }, info.IDsFailed);
    }

    // A tax memory whose certificate names no taxpayer loads beside the others, with no economic code; an inquiry whose
    // database can't be reached keeps the error in InitError instead of ending the process.
    [Fact]
    public void MemoryWithoutTaxpayerAndUnreachableInquiry()
    {
        var csr = CPersonCSR.New();
        (csr.CSR, csr.PublicKey, csr.PrivateKey) = ("CSR", "PUB", "PRV");
        csr.Save();
        var memory = new CTaxMemory { TaxMemoryId = "T" + Guid.NewGuid().ToString("N")[..5].ToUpperInvariant(), PersonCSR = csr };
        memory.Save();
        var db = AppConfig.Instance().Databases[0];
        var config = new DatabaseConfig { ServerName = db.ServerName, DatabaseName = db.DatabaseName, UserId = db.UserId, Password = db.Password };
        var info = TaxGovInfo.GetDBTaxGovInfos(config).Single(x => x.ClientID == memory.TaxMemoryId);
        Assert.Equal(("PRV", null), (info.PrivateKey, info.OwenrEcoCode));

        config.DatabaseName += "_gone";
        info.Inquery(1);
        Assert.Contains("_gone", info.InitError);
    }
}
