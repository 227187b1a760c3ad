// 008.5: pricing of issues: a group priced first in, first out; the run prices the issue from the receipts in order,
// and its undo takes the prices off again.
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P008;

[Collection("Program")]
public class Job008_5Tests
{
    // Receipts of 10 at 100 and 10 at 200, an issue of 15: FIFO prices it 10 x 100 + 5 x 200 = 2000.
    [Fact]
    public void Job008_5()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var stock = Job008_1Tests.Stock(tag);
        CInventoryMgr.Instance().CurrentStock = stock;
        var good = Job008_1Tests.Good(stock, tag, EPricingMethod.FIFO);
        var inKind = Job008_1Tests.Kind(EInvDocType.GoodIn, tag, true);
        // The receipts' money side is done (observed) before issues are priced from them.
        foreach (var price in new double[] { 100, 200 })
        {
            var receipt = Job008_1Tests.Doc(EInvDocType.GoodIn, stock, inKind, good, 10, price);
            receipt.UpToQtyConfirm();
            CKernelMgr.Instance().UpToObserved(CPersistable.GetX<CInvDoc>(receipt.ID));
        }
        var issue = Job008_1Tests.Doc(EInvDocType.GoodOut, stock, Job008_1Tests.Kind(EInvDocType.GoodOut, tag, true), good, 15);
        issue.UpToQtyConfirm();
        var byStock = Param.GetParam("PricingByStock");
        Param.SetParam("PricingByStock", "1");
        try
        {
            CInventoryMgr.Instance().Pricing(CalrenorDateTime.ShamsiToday(), Condition.MakeNumeric("{0}.ID", good.ID),
                new List<CInvDocItem>(), new List<CInvDocItem>(), out var errors);
            Assert.Null(errors?.ReportTitle);
            Assert.Equal(2000, CPersistable.GetX<CInvDoc>(issue.ID).Items.Single().Amount);

            CInventoryMgr.Instance().UndoPricing(CInvPricing.GetLastInvPricing(stock, false));
            Assert.Equal(0, CPersistable.GetX<CInvDoc>(issue.ID).Items.Single().Amount);
        }
        finally
        {
            Param.SetParam("PricingByStock", byStock);
        }
    }
}
