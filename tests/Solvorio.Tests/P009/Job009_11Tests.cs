// 009.11: a financial statement (CFinBill) whose line formula the Function parser evaluates, through RptFinBillData.
using System.Collections;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Report;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_11Tests
{
    // A saved statement with a formula line and a heading line: the formula's value lands in its column, signed by
    // the line's coefficient, and the heading keeps blank amounts.
    [Fact]
    public void Job009_11()
    {
        var bill = CFinBill.New();
        bill.Title = "FB" + Guid.NewGuid().ToString("N")[..8];
        var heading = bill.NewItem();
        heading.Title = "H";
        bill.Items.Add(heading);
        var line = bill.NewItem();
        line.Title = "L";
        line.Expression = "2*(3+4)-1";
        line.ColumnNo = EColumnNo.Second;
        line.LineStyle = ELineStyle.Single;
        bill.Items.Add(line);
        bill.Save();

        var data = CKernelMgr.Instance().RptFinBillData("1403/01/01", "1403/12/30", bill.ID, 0, "", "", "", "", "", false);
        var rows = ((IList)data["Data"]).Cast<CFinBillReportItem>().ToList();
        Assert.Equal(2, rows.Count);
        Assert.Null(rows[0].Amount2);
        Assert.Equal(0, rows[1].Amount1);
        Assert.Equal(13 * line.Coefficient, rows[1].Amount2);
        // The second amount column draws the bottom lines of the lines placed in it.
        var report = CKernelMgr.Instance().RptFinBill(bill.Title, "1403/01/01", "1403/12/30", bill.ID, 0, "", "", "", "", "", "", "", "", "", false, data);
        Assert.Equal(2, report.Columns[3].Conditions.Count);
    }

    // A voucher of a new group: two debit lines on one account, one credit line on another.
    static (CCurrencyRate doc, CAccount debit, CAccount credit) PostVoucher()
    {
        var group = CKernelMgr.AccountFactory.NewNode(null);
        group.Name = "V" + Guid.NewGuid().ToString("N")[..8];
        group.Save();
        var debit = CKernelMgr.AccountFactory.NewLeaf(group);
        debit.Name = group.Name + "D";
        debit.Save();
        var credit = CKernelMgr.AccountFactory.NewLeaf(group);
        credit.Name = group.Name + "C";
        credit.Save();
        var doc = Job009_2Tests.NewDoc();
        CalrenorOther.DoWithDBISession(s =>
        {
            doc.AddGenLdItem(s, credit, null, null, null, null, 0, 150, "c");
            doc.AddGenLdItem(s, debit, null, null, null, null, 100, 0, "d1");
            doc.AddGenLdItem(s, debit, null, null, null, null, 50, 0, "d2");
            doc.GenericDoc.Save(s);
        }, true);
        return (doc, debit, credit);
    }

    // A voucher printed by RptGenLdDetail: two debit lines of one account are summarised into one, the staired form
    // puts debits first and steps the credit in; the part-amount form heads each account with its total.
    [Fact]
    public void Job009_11_VoucherPrint()
    {
        var mgr = CKernelMgr.Instance();
        mgr.PrintTabularGenLd = false;
        mgr.PrintSummarizeItems = true;
        mgr.PrintIgnoreSummarizeSingleItems = true;
        mgr.PrintDetailAmount = false;
        var (doc, debit, credit) = PostVoucher();
        try
        {
            var cnd = Condition.MakeNumeric("genLdItem.GenericDoc", doc.ID);
            var rows = ((IEnumerable<IGenLdItem>)mgr.RptGenLdDetail("V", cnd, null).DataSource).ToList();
            Assert.Equal(2, rows.Count);
            Assert.Equal(150, rows[0].Debit);
            Assert.Equal(mgr.GetBriefGenLdDsc(2), rows[0].Dsc);
            Assert.Equal(debit.Code.ToString(), rows[0].StairedCode);
            Assert.StartsWith("    " + credit.Name, rows[1].StairedDsc);

            mgr.PrintDetailAmount = true;
            rows = ((IEnumerable<IGenLdItem>)mgr.RptGenLdDetail("V", cnd, null).DataSource).ToList();
            Assert.Equal(new[] { true, false, true, false }, rows.Select(r => r.Taged));
            Assert.Equal(new double[] { 150, 0, 0, 0 }, rows.Select(r => r.Debit));
            Assert.Equal(new double[] { 0, 150, 0, 150 }, rows.Select(r => r.Amount));
        }
        finally
        {
            mgr.PrintDetailAmount = false;
            doc.Delete();
        }
    }

    // The kernel's report view of ledger lines, with its account and sub-ledger list conditions, is registered when the
    // manager starts; a report on it lists the lines of the fiscal year with their accounts.
    [Fact]
    public void Job009_11_LedgerLinesView()
    {
        var (doc, debit, credit) = PostVoucher();
        try
        {
            // The view's dates default to the current year's; a later year may be open (003.3 opens the next one).
            CKernelMgr.Instance().CurrentYear = CFYear.Get(doc.DocDate);
            var report = ReportInfo.New("J911" + doc.ID, "J911 " + doc.ID);
            report.ViewName = "REPORT_VIEW_GENLDITEM";
            Assert.Contains(report.Conditions, c => c.FieldName == "account" && c.ConditionType.Type == EConditionType.In);
            var rows = (IList<ViewModel>)report.Execute();
            Assert.Equal(new[] { 50.0, 100.0 }, rows.Where(r => r["AccountCodeName"].Equals(debit.Code + " " + debit.Name))
                .Select(r => Convert.ToDouble(r["Debit"])).OrderBy(d => d));
        }
        finally
        {
            doc.Delete();
        }
    }

    // The turnovers that the balance sheet reads, per ledger-level account, on the SQL aliases g and d of its callers.
    [Fact]
    public void Job009_11_AccTurns()
    {
        var (doc, debit, credit) = PostVoucher();
        try
        {
            var turns = CKernelMgr.Instance().GetAccTurns(EAccountType.Account, Condition.MakeNumeric("d.ID", doc.ID), 0);
            Assert.Equal(150, turns.Single(t => t.AccID == debit.ID).Remain);
            Assert.Equal(-150, turns.Single(t => t.AccID == credit.ID).Remain);
        }
        finally
        {
            doc.Delete();
        }
    }

    // The turnover by periods up to a voucher number counts that voucher and none after it, also when the whole
    // range is one period: vouchers N and N+1, asked for N to N.
    [Fact]
    public async Task Job009_11_TurnDurationsUpToVoucher()
    {
        var first = PostVoucher();
        var second = PostVoucher();
        try
        {
            var n = Random.Shared.Next(100_000_000, 900_000_000);
            foreach (var (doc, genNo) in new[] { (first.doc, n), (second.doc, n + 1) })
            {
                doc.GenericDoc.GenNo = genNo;
                CalrenorOther.DoWithDBISession(s => doc.GenericDoc.Save(s), true);
            }
            var year = CFYear.Get(first.doc.DocDate);
            var (titles, rows) = await CKernelMgr.Instance().RptAccountTurnDurationsData(n, n, year.StartDate, year.EndDate, 0, "",
                Condition.MakeInNumeric("{0}.Account.ID", first.debit.ID, second.debit.ID), EAccountType.Account, EAccountType.SubSb,
                EDateDuration.Yearly, false, true, false, false);
            Assert.Single(titles);
            Assert.Equal(150, Convert.ToDouble(rows.Single(r => Convert.ToInt64(r["G1Code"]) == first.debit.Code)["Rem0"]));
            Assert.Equal(0, Convert.ToDouble(rows.Single(r => Convert.ToInt64(r["G1Code"]) == second.debit.Code)["Rem0"]));
        }
        finally
        {
            first.doc.Delete();
            second.doc.Delete();
        }
    }
}
