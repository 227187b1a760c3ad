// 023.1: TaxGovInfo sends the documents of each tax memory to the tax service (the TaxCollectData replacement) and
// inquires them; TaxCalrenorTools imports taxpayer packages. Nothing in the program calls either class (024 registers
// 020's own TaxGovInfoService), so the test runs their members.
using System.Text;
using SharpCompress.Common;
using SharpCompress.Writers;
using TaxGovWinCore;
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

    [Fact]
    public void Job023_1()
    {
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

        var info = TaxCalrenorTools.GetRARInfo(Path.Combine(dir, "good.rar"));
        Assert.Equal("14001234567", info["SSN"]);
        Assert.Equal("شرکت نمونه علی رضایی", info["Name"]);
        Assert.Equal("A1B2C3", info["MEM"]);
        Assert.Equal("CSR", info["csr"]);
        Assert.Equal("PUB", info["pub"]);
        Assert.StartsWith("-----BEGIN PRIVATE KEY-----", (string)info["prv"]);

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
}
