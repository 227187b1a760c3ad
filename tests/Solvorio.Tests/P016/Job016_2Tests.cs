// 016.2: the season's VAT review and its declaration: taxable sales net of their returns by good, and the declaration
// form laid out from them. The export into the tax office's Access file needs the Windows-only ACE OLE DB provider; the
// rows it writes are the ones RptTTMS lists (016.1).
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.TaxBook;
using Xunit;

namespace Solvorio.Tests.P016;

[Collection("Program")]
public class Job016_2Tests
{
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
}
