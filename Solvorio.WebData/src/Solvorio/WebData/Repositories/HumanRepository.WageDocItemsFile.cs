using Solvorio.Common;
using Solvorio.Human;
using Solvorio.Kernel;
using System.Text.Json;

namespace Solvorio.WebData.Repositories;

public partial class HumanRepository : IHumanRepository
{
    /// <summary>The file beside the program that keeps the current cycle's voucher rows (WageDocItems.json).</summary>
    private static string WageDocItemsFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WageDocItems.json");

    /// <summary>
    /// Checks that every employee's ledger lines of the current month balance; an unbalanced month
    /// is refused with the check's message.
    /// </summary>
    public async Task SubSbControl()
    {
        var result = await CHumanMgr.Instance().CtrlWithEmployeeSubSbAsync();
        if (!result.Item2) throw new CException(result.Item1);
    }

    /// <summary>Writes the current cycle's voucher rows to the file, by the IDs of their accounts and dimensions.</summary>
    public async Task RecordWageDocItemsToFile()
    {
        var wageCycle = await CWageCycle.GetXAsync<CWageCycle>(CHumanMgr.Instance().CurrentWageCycleID);
        var rows = wageCycle.DocItems.OrderBy(o => o.RowNo).Select(s => new Dictionary<string, object>
        {
            { nameof(CWageDocItem.RowNo), s.RowNo }, { nameof(CWageDocItem.Dsc), s.Dsc }, { nameof(CWageDocItem.Expr), s.Expr },
            { nameof(CWageDocItem.AccountNature), (int)s.AccountNature }, { nameof(CWageDocItem.AccountID), s.AccountID },
            { nameof(CWageDocItem.SubSbID), s.SubSbID }, { nameof(CWageDocItem.PlaceID), s.PlaceID },
            { nameof(CWageDocItem.CenterID), s.CenterID }, { nameof(CWageDocItem.ProjectID), s.ProjectID },
        });
        await File.WriteAllTextAsync(WageDocItemsFile, JsonSerializer.Serialize(rows));
    }

    /// <summary>Adds the file's voucher rows to the current cycle, each replacing the row of the same account and dimensions.</summary>
    public async Task ReadWageDocItemsFromFile()
    {
        if (!File.Exists(WageDocItemsFile)) throw new CException("فايل يافت نشد");
        var items = new List<CImportWageDocItem>();
        foreach (var row in JsonDocument.Parse(await File.ReadAllTextAsync(WageDocItemsFile)).RootElement.EnumerateArray())
        {
            int id(string xName) => row.GetProperty(xName).GetInt32();
            items.Add(new CImportWageDocItem
            {
                RowNo = id("RowNo"), Dsc = row.GetProperty("Dsc").GetString(), Expr = row.GetProperty("Expr").GetString(),
                AccountNature = (EAccountNature)id("AccountNature"),
                Account = await CPersistable.GetAsync<CAccount>(id("AccountID")),
                SubSb = await CPersistable.GetAsync<CSubSb>(id("SubSbID")),
                Place = await CPersistable.GetAsync<CPlace>(id("PlaceID")),
                Center = await CPersistable.GetAsync<CCenter>(id("CenterID")),
                Project = await CPersistable.GetAsync<CProject>(id("ProjectID")),
            });
        }
        CWageDocItem.CopyFrom(items, false, true);
    }
}
