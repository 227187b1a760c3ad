// 010.2: card payment on the register's PC-POS terminal (SSP1126.PcPos stand-in) and the thermal receipt (Stimulsoft
// stand-in; the printer keeps what it is sent).
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Tests.P006;
using Solvorio.Tests.P009;
using Solvorio.Tests.P014;
using SSP1126.PcPos.BaseClasses;
using Stimulsoft.Report;
using Stimulsoft.Report.BarCodes;
using Xunit;

namespace Solvorio.Tests.P010;

[Collection("Program")]
public class Job010_2Tests
{
    // Runs test with this computer's register (ClientID in the local app.config) set to a new register, and puts the
    // file and the terminal's answer back afterwards.
    internal static void AtRegister(Action<CCashRegister, string> test)
    {
        var file = Path.Combine(AppConfig.AppPath, "app.config");
        var xml = File.ReadAllText(file);
        var tag = Guid.NewGuid().ToString("N")[..8];
        try
        {
            var register = CCashRegister.NewCash();
            register.Name = "Reg" + tag;
            register.Save();
            ClientParam.SetParam("ClientID", register.ClientID.ToString());
            test(register, tag);
        }
        finally
        {
            File.WriteAllText(file, xml);
            PcPosFactory.ResponseCode = "-1";
        }
    }

    // A card reader of the register, of the bank named, connected over the network when connected is set.
    internal static CPosDevice Device(CCashRegister register, string tag, string bankName, bool connected)
    {
        Job009_8Tests.BankLedger(tag);
        var bank = CPersistable.Get<CBank>(Condition.Make("{0}.Name", bankName)) ?? new CBank { Name = bankName };
        bank.Save();
        var device = new CPosDevice { TerminalID = 7, CashRegister = register, Bank = bank, BankAccount = Job009_8Tests.NewBankAccount(tag),
            IsConnected = connected, Protocol = "SSP1126", ResponseLanguage = "Persian", MediaType = "EthernetRJ45", IP = "127.0.0.1", Timeout = 30 };
        device.Save();
        return device;
    }

    // The register's terminal is picked from its devices, asked for the amount with the document number to print, and
    // the payment stands once the card is accepted.
    [Fact]
    public void Job010_2() => AtRegister((register, tag) =>
    {
        var mgr = new CMarketMgr();
        var device = Device(register, tag, "سامان", true);
        mgr._PosDevice = Assert.Single(mgr.GetPOSDevice());
        Assert.Equal(device.ID, mgr._PosDevice.ID);
        PcPosFactory.ResponseCode = "00";
        var paid = mgr.StartPurchasePOSDevice(125000, 17);

        Assert.True((bool)paid[0]);
        var asked = PcPosFactory.Purchases[^1];
        Assert.Equal(("LAN:127.0.0.1", "125000"), (asked.Connection, asked.Amount));
        Assert.Contains("<value>17</value>", asked.PrintItems);
    });

    // A card the terminal declines fails the payment; a bank the program can't reach through its terminal lets the sale
    // go on without asking it; a register with no device says so.
    [Fact]
    public void Job010_2_Refused() => AtRegister((register, tag) =>
    {
        var mgr = new CMarketMgr();
        Assert.Equal(register.ClientID.ToString(), mgr.ClientID);
        Assert.Empty(mgr.GetPOSDevice());
        Assert.False((bool)mgr.ConfigurationPcPOS().Value);
        mgr._PosDevice = Device(register, tag, "سامان", true);
        var asked = PcPosFactory.Purchases.Count;
        var declined = mgr.StartPurchasePOSDevice(5000);
        Assert.False((bool)declined[0]);
        Assert.Equal(asked + 1, PcPosFactory.Purchases.Count);
        Assert.Equal("", PcPosFactory.Purchases[^1].PrintItems);

        mgr._PosDevice = Device(register, "O" + tag, "Other" + tag, false);
        Assert.True((bool)mgr.StartPurchasePOSDevice(5000)[0]);
        Assert.Equal(asked + 1, PcPosFactory.Purchases.Count);
    });

    // The receipt of an invoice goes to the register's thermal printer as many times as set, with the invoice's ID in
    // its barcode and its number and amount in its text; a second printer with no name gets nothing.
    [Fact]
    public Task Job010_2_Receipt() => Job006_3Tests.WithUser(messages =>
    {
        AtRegister((register, tag) => Job014_1Tests.WithSale(receivable =>
        {
            var invoice = Job010_1Tests.Invoice(tag, 2);
            CalrenorPrintSetting.ThermalPrinter = "Thermal" + tag;
            CalrenorPrintSetting.ThermalPrinterCount = 2;
            var before = StiReport.Printed.Count;
            CMarketMgr.RptPrintFactor(invoice);

            var printed = StiReport.Printed.Skip(before).ToList();
            Assert.Equal(new[] { "Thermal" + tag, "Thermal" + tag }, printed.Select(p => p.PrinterName));
            var receipt = printed[0].Report;
            Assert.Equal(invoice.ID.ToString(), ((StiBarCode)receipt.GetComponentByName("Barcode")).Code.Value);
            var text = new MemoryStream();
            receipt.ExportDocument(StiExportFormat.Pdf, text);
            var content = System.Text.Encoding.UTF8.GetString(text.ToArray());
            Assert.Contains(invoice.DocNo.ToString(), content);
            Assert.Contains("24000", content);
        }));
        return Task.CompletedTask;
    });
}
