/*
 * Maps posted view-model data onto wage report entities and saves wage disks and default formulae.
 * It also loads employee cycles in one of two modes. A wage report's columns are merged against
 * what was posted: matched by ID, created when new, and removed when absent. The other methods
 * each convert or load their own data and then hand off to the entity's own save or copy routines.
 */
using Solvorio.Common;
using Solvorio.Human;
using NHibernate.Criterion;
using System.Security.Cryptography;
using System.Text.Json;
using Solvorio.TaxGov;
using Solvorio.Book;
using Solvorio.Person;
using Solvorio.Market;
using Solvorio.Sale;
using Solvorio.Resource;
using Solvorio.Good;

namespace Solvorio.WebData.Repositories
{
  public partial class HumanRepository : IHumanRepository
  {
    /// <summary>
    /// Fills the given report in place and returns that same instance; when the model is null the
    /// report comes back unchanged.
    /// </summary>
    public async Task<CWageReport> ConvertViewModelToWageReport(CWageReport xWageReport, ViewModel? xModel)
    {
      if (xModel != null)
      {
        xWageReport.Name = $"{xModel["Name"]}";
        // The wage document is only replaced when the posted value is a JSON element, so other
        // shapes leave the current document in place.
        if (xModel["WageDoc"] is JsonElement)
        {
          var wageDocViewModel = JsonSerializer.Deserialize<ViewModel>((JsonElement)xModel["WageDoc"]);
          if (wageDocViewModel != null)
          {
            var wageDocId = Convert.ToInt32($"{wageDocViewModel["ID"] ?? 0}");
            var wageDocRep = xWageReport;
            var wageDocM = xWageReport;
            var wageDoc = await CWageDoc.GetAsync<CWageDoc>(wageDocId);
            wageDocRep.WageDoc = wageDocM.WageDoc = wageDoc;
          }
        }
        xWageReport.AllGroups = Convert.ToBoolean($"{xModel["AllGroups"]}");
        // A missing Landscape value falls back to true, whereas a missing AllGroups value is
        // parsed from an empty string.
        xWageReport.Landscape = Convert.ToBoolean($"{xModel["Landscape"] ?? true}");
        xWageReport.PaperKind2 = (EPaperKind2)Convert.ToInt32($"{xModel["PaperKind2"]}");
        xWageReport.FontSize = Convert.ToInt32($"{xModel["FontSize"]}");

        var postedColumns = JsonDocument.Parse(xModel["Columns"].ToString())
                                  ?.Deserialize<ViewModel[]>();

        // Rejects a post with no columns before any column is touched, so an empty array never
        // wipes the report's columns.
        if (postedColumns.Count() == 0) throw new Exception("هيچ ستوني وارد نشده");

        var validColumnIDS = new List<int>();
        foreach (ViewModel postedColumn in postedColumns)
        {
          var postedId = Convert.ToInt32($"{postedColumn["ID"]}");
          // Only posted IDs other than zero are remembered; the pruning loop below keeps just
          // these saved columns.
          if (postedId != 0) validColumnIDS.Add(postedId);

          // For a new report or a posted ID of 0 there is nothing to match, so a fresh column is
          // built; an ID not found among the columns also yields a fresh column.
          var existingItem = xWageReport.IsNew || postedId == 0 ? null :
                                      xWageReport.Columns.Where(x => x.ID == postedId)
                                      .FirstOrDefault();

          var wageReportColumn = existingItem ?? xWageReport.NewColumn();
          wageReportColumn.VarName = $"{postedColumn["VarName"] ?? ""}";
          wageReportColumn.Formula = $"{postedColumn["Formula"] ?? ""}";
          wageReportColumn.Title = $"{postedColumn["Title"] ?? ""}";
          wageReportColumn.Width = Convert.ToInt32($"{postedColumn["Width"] ?? 0}");
          wageReportColumn.OrderNo = Convert.ToInt32($"{postedColumn["OrderNo"] ?? 0}");
          wageReportColumn.HasSum = Convert.ToBoolean($"{postedColumn["HasSum"] ?? false}");

          if (wageReportColumn.IsNew)
            xWageReport?.Columns?.Add(wageReportColumn);
        }

        // Iterates over a copied list so columns can be removed from the live collection during
        // the loop. For example, with saved columns 3 and 5 and posted IDs 3 and 0, column 3 is
        // updated, one column is added, and 5 is removed; the unsaved column with ID 0 survives.
        foreach (var column in xWageReport?.Columns?.ToList())
        {
          if (column.ID != 0 && !validColumnIDS.Contains(column.ID))
            xWageReport?.Columns?.Remove(column);
        }
      }

      return xWageReport;
    }

    public async Task SaveDefaultFormulae(ViewModel xModel)
    {
      // A missing flag yields a null string, which converts to false.
      bool overwriteFormulae = Convert.ToBoolean(xModel["overwriteFormulae"]?.ToString());
      bool deleteCurrentFormulae = Convert.ToBoolean(xModel["deleteCurrentFormulae"]?.ToString());

      List<CImportFormula> formulae = new List<CImportFormula>();
      var Formulae = JsonDocument.Parse(xModel["formulae"].ToString())?.Deserialize<ViewModel[]>();
      foreach(var Formula in Formulae)
        formulae.Add(await ConvertViewModelToImportFormula(Formula));

      CFormula.CopyFrom(formulae, deleteCurrentFormulae, ovrwForFormula: overwriteFormulae);
    }

    public async Task<CWageDisk> SaveWageDisk(CWageDisk wageDisk, CWageDebtTitle[]? debtTitles)
    {
      // A disk covering all groups is bound to no wage cycle; otherwise it takes the manager's
      // current cycle.
      wageDisk.WageCycle = wageDisk.AllGroups ? null
                                              : CHumanMgr.Instance().CurrentWageCycle;

      // ToList forces the lazy Select to run, so Validate is called on each column.
      wageDisk.Columns?.Select(s => {
                                      s?.Validate();
                                      return s;
                                  })?.ToList();

      // Clearing first makes the passed titles replace the existing set rather than add to it.
      wageDisk.DebtTitles?.Clear();
      wageDisk?.DebtTitles?.AddAll(debtTitles);
      await wageDisk.SaveAsync();

      return wageDisk;
    }

    public async Task<CEmployeeCycle> GetEmployeeCycleWithLazyPropertiesAsync(int xID, bool xGetx = false)
    {

      // ID 0 means a new, unsaved cycle.
      if(xID == 0)
      {
        return CEmployeeCycle.New();
      }
      else if(xGetx)
      {
        // In this mode the employee, the wage cycle and each due's debt are each reloaded by ID; a
        // missing reference is looked up with ID 0.
        var employeeCycle = await CEmployeeCycle.GetXAsync<CEmployeeCycle>(xID);

        employeeCycle.Employee = await CEmployee.GetXAsync<CEmployee>(employeeCycle?.Employee?.ID ?? 0);
        employeeCycle.WageCycle = await CWageCycle.GetXAsync<CWageCycle>(employeeCycle?.WageCycle?.ID ?? 0);

        employeeCycle?.WageDues?.Select(s => {
                                    s.Debt = (CWageDebt)typeof(CWageDebt).GetX(s.Debt.ID);
                                    return s;
                                              })?.ToList();
        return employeeCycle;
      }
      else
        return await CEmployeeCycle.GetAsync<CEmployeeCycle>(xID);
    }
  }
}
