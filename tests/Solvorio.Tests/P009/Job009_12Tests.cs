// 009.12: objects copied between databases: ExportData previews them, keeps a record of the export and writes them to a
// JSON file; ImportData reads the file in a database that has no record of that export, matches each object against the
// database, saves the new ones and the settings it lacks.
using Solvorio.Book;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tests.P003;
using Solvorio.Tests.P018;
using Solvorio.Treasury;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_12Tests
{
    [Fact]
    public void Job009_12()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        var setting = "Job009_12_" + Guid.NewGuid().ToString("N")[..8];
        Param.SetParam(setting, "1");
        var rate = CTaxTollRate.New();
        rate.Date = "1404/01/01";
        rate.TaxPercent = 5;
        rate.Save();
        var key = typeof(CTaxTollRate) + "#" + rate.ID;

        var export = new ExportData
        {
            ExtObjHql = "Select t From CTaxTollRate t Where t.ID=" + rate.ID,
            DocTypes = new string[0], JournalDocTypes = new string[0], DocCndSql = "",
            FileName = Path.Combine(dir, "data.json"), LogFileName = Path.Combine(dir, "export.log")
        };
        export.Preview();
        Assert.True(export.Data.ContainsKey(key));
        var dbs = new DBSession();
        export.Save(dbs);
        export.Commit(dbs);
        Assert.True(export.Succeed);
        Assert.Contains(key, File.ReadAllText(export.FileName));

        // The other database: no record of the export, of the object or of the setting.
        CPersistable.Get<TransferData>(export.ID).Delete();
        rate.Delete();
        DBOpr.DoNonQuerySQL("Delete From Param Where PKey='" + setting + "'");
        var import = new ImportData
        {
            FileName = export.FileName, LogFileName = Path.Combine(dir, "import.log"),
            ConflictsFileName = Path.Combine(dir, "conflicts.csv")
        };
        import.Preview();
        dbs = new DBSession();
        try
        {
            import.Prepare(dbs);
            Assert.True(import.Objects[key].IsNew);
            import.Save(dbs);
            import.Commit(dbs);
        }
        finally
        {
            dbs.Close();
            Directory.Delete(dir, true);
        }
        var copy = CPersistable.Get<CTaxTollRate>(import.Objects[key].ID);
        Assert.Equal(5, copy.TaxPercent);
        Assert.Equal("1", Param.GetParam(setting, false));
        Assert.Contains(CPersistable.GetList<ImportDataItem>(Condition.MakeNumeric("{0}.TransferData", import.ID)), i => i.ExportID == rate.ID && i.ImportID == copy.ID);
    }

    // A document filter that no document meets leaves the preview without documents, instead of failing it.
    [Fact]
    public void Job009_12_NoMatchingDocument()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        try
        {
            var export = new ExportData
            {
                ExtObjHql = "", DocTypes = new[] { "Journal" }, JournalDocTypes = new[] { "Journal" },
                DocCndSql = "Select ID From GenericDoc Where 1=0",
                FileName = Path.Combine(dir, "data.json"), LogFileName = Path.Combine(dir, "export.log")
            };
            export.Preview();
            Assert.DoesNotContain(export.Data.Keys, k => k.StartsWith(typeof(CGenericDoc) + "#"));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    // A confirmed journal and a receipt, each written after the objects it refers to and before its lines, are read into
    // a database that has lost them (matched through what was built for their references) and post their ledger lines.
    [Fact]
    public void Job009_12_Journal()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var dir = Directory.CreateTempSubdirectory().FullName;
        var (debit, credit) = Job003_1Tests.Accounts(tag);
        var journal = Job003_1Tests.NewJournal(debit, credit, 2750);
        journal.Save();
        CKernelMgr.Instance().UpToConfirm(CPersistable.GetX<CJournal>(journal.ID));
        var (account, party) = Job018_1Tests.Party(tag);
        var (cash, _) = Job003_1Tests.Accounts(tag + "c");
        var (rcv, _) = Job018_1Tests.NewReceipt(party, Job018_1Tests.RcvSubject(tag, account),
            Job018_1Tests.Method(tag, ERcvPayMethodSide.Rcv, ERcvPayMethodType.General, cash), 640);
        rcv.Save();
        var export = new ExportData
        {
            ExtObjHql = "", DocTypes = new[] { journal.DocType, rcv.DocType }, JournalDocTypes = new string[0],
            DocCndSql = $"Select ID From GenericDoc Where ID In ({journal.ID}, {rcv.ID})", StartDate = journal.DocDate, EndDate = journal.DocDate,
            FileName = Path.Combine(dir, "data.json"), LogFileName = Path.Combine(dir, "export.log")
        };
        export.Preview();
        var dbs = new DBSession();
        export.Save(dbs);
        export.Commit(dbs);

        CPersistable.Get<TransferData>(export.ID).Delete();
        CKernelMgr.Instance().DeleteDocWithRefdocs(journal.GenericDoc);
        CKernelMgr.Instance().DeleteDocWithRefdocs(rcv.GenericDoc);
        var import = new ImportData
        {
            FileName = export.FileName, LogFileName = Path.Combine(dir, "import.log"), ConflictsFileName = Path.Combine(dir, "conflicts.csv")
        };
        import.Preview();
        dbs = new DBSession();
        try
        {
            import.Prepare(dbs);
            Assert.False(import.Objects[debit.ObjKey].IsNew);
            import.Save(dbs);
            import.GenerateGenlds(dbs.Session);
            import.Commit(dbs);
        }
        finally
        {
            dbs.Close();
            Directory.Delete(dir, true);
        }
        var copy = CPersistable.GetX<CJournal>(import.Objects[journal.ObjKey].ID);
        Assert.Equal(EDocStatus.Confirm, copy.DocStatus);
        Assert.Equal(new[] { (debit.ID, 2750.0, 0.0), (credit.ID, 0.0, 2750.0) }, copy.Items.Select(i => (i.Account.ID, i.Debit, i.Credit)).OrderBy(i => i.Credit));
        Assert.Equal(new[] { (debit.ID, 2750.0, 0.0), (credit.ID, 0.0, 2750.0) }, copy.GenLdItems.Select(i => (i.Account.ID, i.Debit, i.Credit)).OrderBy(i => i.Credit));
        var rcvCopy = CPersistable.GetX<CRcv>(import.Objects[rcv.ObjKey].ID);
        Assert.Equal((640.0, party.ID), (rcvCopy.DocAmount, rcvCopy.SubSb.ID));
        Assert.Contains(rcvCopy.GenLdItems, l => l.Account.ID == account.ID && l.SubSb.ID == party.ID && l.Credit == 640);
        Assert.Contains(rcvCopy.GenLdItems, l => l.Account.ID == cash.ID && l.Debit == 640);
    }

    // Documents (those with ledger lines, of the chosen types and dates) are previewed through a temporary table of their
    // IDs, with their debit and credit totals.
    [Fact]
    public void Job009_12_Documents()
    {
        var doc = Job009_2Tests.NewDoc();
        try
        {
            var ledger = Job009_3Tests.NewLedger();
            var dbs = new DBSession();
            doc.AddGenLdItem(dbs.Session, Job009_3Tests.NewAccount(ledger), null, null, null, null, 300, 0, "J12");
            doc.AddGenLdItem(dbs.Session, Job009_3Tests.NewAccount(ledger), null, null, null, null, 0, 300, "J12");
            doc.GenericDoc.Save(dbs.Session);
            dbs.Commit();
            var export = new ExportData
            {
                ExtObjHql = "", DocTypes = new[] { doc.DocType }, JournalDocTypes = new string[0], DocCndSql = "",
                StartDate = doc.DocDate, EndDate = doc.DocDate, LogFileName = Path.Combine(Path.GetTempPath(), "job009_12.log")
            };
            export.Preview();
            var row = Assert.Single(export.PreviewData.Cast<ViewModel>(), r => (int)r["ID"] == doc.ID);
            Assert.Equal((300.0, 300.0), ((double)row["DebitAmount"], (double)row["CreditAmount"]));
        }
        finally
        {
            CKernelMgr.Instance().DeleteDocWithRefdocs(doc.GenericDoc);
        }
    }
}
