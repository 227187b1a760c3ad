// 009.12: objects copied between databases: ExportData previews them and writes them to a JSON file, ImportData reads
// the file back, matches each object against the database and saves the new ones.
using MySqlConnector;
using Solvorio.Common;
using Solvorio.Kernel;
using Xunit;

namespace Solvorio.Tests.P009;

[Collection("Program")]
public class Job009_12Tests
{
    [Fact]
    public void Job009_12()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        // The settings travel with the export; with one at least, the import ends with their update.
        Param.SetParam("Job009_12", "1");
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
        Assert.Equal(ETransferDataProgressStatus.Preview, export.ProgressStatus);
        Assert.True(export.Data.ContainsKey(key));
        // Commit writes the file after a preview; Save, which keeps a record of the export, stops at its log entry
        // (Log's NewObjectID procedure), as 009.2's confirm does.
        export.Commit(new DBSession());
        Assert.True(export.Succeed);
        Assert.Contains(key, File.ReadAllText(export.FileName));

        rate.Delete();
        var import = new ImportData
        {
            FileName = export.FileName, LogFileName = Path.Combine(dir, "import.log"),
            ConflictsFileName = Path.Combine(dir, "conflicts.csv")
        };
        import.Preview();
        var dbs = new DBSession();
        try
        {
            import.Prepare(dbs);
            Assert.True(import.Objects[key].IsNew);
            Assert.Equal(5, ((CTaxTollRate)import.Objects[key]).TaxPercent);
            // The objects are saved, then the export's Param update (T-SQL "cast(... as nvarchar)", "Top 1") stops it.
            var ex = Assert.ThrowsAny<Exception>(() => import.Save(dbs));
            Assert.Contains("nvarchar", Assert.IsType<MySqlException>(ex.InnerException).Message);
        }
        finally
        {
            dbs.Close();
            Directory.Delete(dir, true);
        }
    }
}
