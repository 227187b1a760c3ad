// 009.10: a VAT/toll rate kept and read for a date; a TTMS sale record computes its tax and toll from it, is validated
// and saved on a financial document.
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_10Tests
{
    [Fact]
    public void Job009_10()
    {
        var doc = Job009_2Tests.NewDoc();
        var sale = CTTMSBase.NewTTMS<CTTMSSale>();
        try
        {
            var rate = CTaxTollRate.New();
            rate.Date = doc.DocDate;
            rate.TaxPercent = 7;
            rate.TollPercent = 2;
            rate.Save();
            Assert.Equal(9, CTaxTollRate.GetTaxAndTollPercent(doc.DocDate, ""));

            sale.PayTaxToll = true;
            sale.IsSumTotal = true;
            sale.BillDate = doc.DocDate;
            sale.Amount = 1000;
            sale.AmountOfDiscount = 100;
            sale.calcTax();
            sale.calcToll();
            Assert.Equal(63, sale.Tax);
            Assert.Equal(18, sale.Toll);

            // Its date is its document's: without one the record is refused.
            Assert.Throws<ValidationException>(() => sale.Validate());
            sale.FinDoc = doc;
            sale.Validate();
            sale.Save();
            Assert.Equal(981, CPersistable.Get<CTTMSSale>(sale.ID).Total);
        }
        finally
        {
            if (!sale.IsNew)
                sale.Delete();
            doc.Delete();
        }
    }

    // With the tax book alone (its mini mode), a new sale record starts from the last one saved: its good type and title,
    // its bill date, and the next bill number.
    [Fact]
    public void Job009_10_Mini()
    {
        var doc = Job009_2Tests.NewDoc();
        var sale = CTTMSBase.NewTTMS<CTTMSSale>();
        try
        {
            sale.FinDoc = doc;
            // The day after the document's, later than the other parts' sales of today.
            sale.BillDate = CalrenorDateTime.AddDay(doc.DocDate, 1);
            sale.BillNo = "1045";
            sale.GoodType = ECTTMSGoodType.Mobile;
            sale.TTMSGoodTitle = "J10 mini";
            sale.Save();
            var config = AppConfig.Instance();
            config.Assemblies.Add(new AssemblyConfig { Name = "Solvorio.TaxBook" });
            config.CommandSets = new List<CommandSetConfig> { new CommandSetConfig { Name = "TaxBook", SubSys = "TaxBook", SubLC = "TaxBook" } };
            Assert.True(config.UseTaxBookMini);

            var next = CTTMSSale.NewTTMS();
            Assert.Equal((ECTTMSGoodType.Mobile, "J10 mini", sale.BillDate, "1046"), (next.GoodType, next.TTMSGoodTitle, next.BillDate, next.BillNo));
        }
        finally
        {
            AppConfig.Instance(true);
            if (!sale.IsNew)
                sale.Delete();
            doc.Delete();
        }
    }

    // A rate needs a valid start date and a tax plus toll within 0..100.
    [Fact]
    public void Job009_10_RateRules()
    {
        var rate = CTaxTollRate.New();
        Assert.Throws<Exception>(() => rate.Save());
        rate.Date = "1403/01/01";
        rate.TaxPercent = 60;
        rate.TollPercent = 50;
        Assert.Throws<Exception>(() => rate.Save());
        Assert.True(rate.IsNew);
    }
}
