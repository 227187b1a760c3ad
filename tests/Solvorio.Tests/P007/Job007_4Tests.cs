// 007.4: the year's standard tax table and the tax formula set of the year, whose rows fill the tax list's columns.
using Solvorio.Common;
using Solvorio.Human;
using Xunit;

namespace Solvorio.Tests.P007;

[Collection("Program")]
public class Job007_4Tests
{
    [Fact]
    public void Job007_4()
    {
        var (cycle, first, _) = Job007_3Tests.Setup(Guid.NewGuid().ToString("N")[..6]);
        // The standard table of 1404: tax-free up to 240,000,000 a month, then 10% and up.
        var rates = CTaxTable.GetSandardRateFor(1404);
        Assert.Equal(240000001, rates[0].Item1);

        // The 1403-on formula set: 33 rows for the columns 7 to 39.
        cycle = cycle.GetWithTaxFormulas();
        cycle.TaxFormulas3.Clear();
        cycle.CreateTaxFormulas3();
        cycle.Save();
        var rows = cycle.GetSortedTaxFormulas3();
        Assert.Equal(31, rows.Count); // 9 and 11 carry codes, not amounts
        Assert.Equal(7, rows.Min(x => x.PNo));
        Assert.Equal(39, rows.Max(x => x.PNo));

        // A row reading an earlier one: column 8 takes the tax of row 1 (column 7) plus 1.
        var eighth = rows.Single(x => x.PNo == 8);
        eighth.Expression = "row(1)+1";
        eighth.Save();
        Job007_3Tests.Compute(cycle);
        var row = cycle.GetEmployeeCycles().Single(x => x.Employee.ID == first.ID);
        Assert.Equal(150000000, row.TaxValues[0]);
        Assert.Equal(150000001, row.TaxValues[1]);
        Assert.Equal(5000000, row.TaxValues[32]);

        // The tax list sums the rows' columns.
        CHumanMgr.Instance().CurrentWageCycle = cycle;
        var list = CHumanMgr.Instance().GetTaxFormula3ListForUcTaxFile3(cycle.GetEmployeeCycles(), null, false);
        Assert.Equal(150000000, list.Single(x => x.PNo == 7).Amount); // the second employee has no tax
    }
}
