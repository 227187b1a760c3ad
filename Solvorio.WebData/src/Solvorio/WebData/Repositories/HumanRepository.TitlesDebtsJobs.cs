/*
 * Converts human-resources records (bank wage file settings, employee titles, wage debts with
 * their dues, debt titles, employee jobs and workshops) between persisted objects and ViewModel
 * dictionaries, and wraps their load, save and delete calls. Most record types follow one pattern:
 * a Get method returns a fresh object for ID 0 or loads one by ID, a ToViewModel method flattens
 * it into named keys, a ViewModel-to-object method copies posted keys onto a given instance, and a
 * Save method persists it. Wage debts are the most involved: posted dues are matched to existing
 * dues by ID, new ones are added, and the collected IDs go to RemoveRemainedDues. Posted amounts
 * are parsed with the invariant culture.
 */
namespace Solvorio.WebData.Repositories;

using Solvorio.Common;
using Solvorio.Human;
using System.Linq;
using Solvorio.Kernel;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using System.Collections;
using System.Globalization;
using System.Threading.Tasks;

public partial class HumanRepository : IHumanRepository
{
    #region CBankWageFile

    /// <summary>
    /// Returns null for a null input; otherwise each setting is stored under a key of the same name
    /// and the rows go under "DataSource", each converted by ConvertRptBankFileDataToViewModel.
    /// </summary>
    public ViewModel ConvertBankWageFileToViewModel(CBankWageFile xBankWageFile)
    {
        if (xBankWageFile is null) return null;

        var rc = new ViewModel{
            {"GoldenOfficeAccountNo", xBankWageFile.GoldenOfficeAccountNo},
            {"MehrIranAccountNo", xBankWageFile.MehrIranAccountNo},
            {"IsMelatJam", xBankWageFile.IsMelatJam},
            {"IsSepah", xBankWageFile.IsSepah},
            {"MeliBranchCode", xBankWageFile.MeliBranchCode},
            {"MeliOrganCode", xBankWageFile.MeliOrganCode},
            {"MeliSettleDate", xBankWageFile.MeliSettleDate},
            {"MeliStageCode", xBankWageFile.MeliStageCode},
            {"MellatSettleDate", xBankWageFile.MellatSettleDate},
            {"PasargadAccountName", xBankWageFile.PasargadAccountName},
            {"PasargadAccountNo", xBankWageFile.PasargadAccountNo},
            {"Path", xBankWageFile.Path},
            {"ReportTitle", xBankWageFile.ReportTitle},
            {"SaderatAccountNo", xBankWageFile.SaderatAccountNo},
            {"SaderatPayNo", xBankWageFile.SaderatPayNo},
            {"SamanOfficeAccountNo", xBankWageFile.SamanOfficeAccountNo},
            {"SepahBranchCode", xBankWageFile.SepahBranchCode},
            {"TejaratChqDate", xBankWageFile.TejaratChqDate},
            {"TejaratOfficeAccountNo", xBankWageFile.TejaratOfficeAccountNo},
            {"TejaratSettleDate", xBankWageFile.TejaratSettleDate},
            {"BanksSelectedTab", xBankWageFile.BanksSelectedTab}
        };

        // Sized to the row count, or zero when DataSource is null, so the loop below fills every
        // slot.
        var dataSource = new ViewModel[xBankWageFile?.DataSource?.Count ?? 0];

        if (xBankWageFile?.DataSource?.Count > 0)
        {
            for (int i = 0; i < xBankWageFile?.DataSource?.Count; i++)
            {
                // The row at position i is taken from a list built from DataSource, so DataSource
                // itself need not support indexing.
                var rptBankFile = xBankWageFile?.DataSource?.ToList()[i];
                dataSource[i] = ConvertRptBankFileDataToViewModel(rptBankFile);
            }
        }

        // The key is only added when there is at least one row; with a null or empty source the
        // returned model has no "DataSource" entry at all.
        if (dataSource?.Count() > 0) rc["DataSource"] = dataSource;

        return rc;
    }

    /// <summary>
    /// Persists and returns the same instance; unlike the other Save methods here, no Validate call
    /// comes first.
    /// </summary>
    public CBankWageFile SaveBankWageFile(CBankWageFile xBankWageFile) 
    {
        xBankWageFile.Save();
        return xBankWageFile;
    }

    /// <summary>
    /// Throws when the target is null. The two flags fall back to false, and each text setting
    /// becomes null when its posted value is null.
    /// </summary>
    public CBankWageFile ConvertViewModelToBankWageFile(CBankWageFile xBankWageFile, ViewModel xModel)
    {
        if (xBankWageFile is null) throw new NullReferenceException("xBankWageFile is Null");

        // A null value becomes "False" through the ?? fallback; other text must read true or false
        // in any letter case, or Convert.ToBoolean throws FormatException.
        xBankWageFile.IsMelatJam = Convert.ToBoolean($"{xModel["IsMelatJam"] ?? false}");  
        xBankWageFile.IsSepah = Convert.ToBoolean($"{xModel["IsSepah"] ?? false}");

        xBankWageFile.GoldenOfficeAccountNo = xModel["GoldenOfficeAccountNo"]?.ToString();
        xBankWageFile.MehrIranAccountNo = xModel["MehrIranAccountNo"]?.ToString();
        xBankWageFile.MeliBranchCode = xModel["MeliBranchCode"]?.ToString();
        xBankWageFile.MeliOrganCode = xModel["MeliOrganCode"]?.ToString();
        xBankWageFile.MeliSettleDate = xModel["MeliSettleDate"]?.ToString();
        xBankWageFile.MeliStageCode = xModel["MeliStageCode"]?.ToString();
        xBankWageFile.MellatSettleDate = xModel["MellatSettleDate"]?.ToString();
        xBankWageFile.PasargadAccountName = xModel["PasargadAccountName"]?.ToString();
        xBankWageFile.PasargadAccountNo = xModel["PasargadAccountNo"]?.ToString();
        xBankWageFile.Path = xModel["Path"]?.ToString();
        xBankWageFile.ReportTitle = xModel["ReportTitle"]?.ToString();
        xBankWageFile.SaderatAccountNo = xModel["SaderatAccountNo"]?.ToString();
        xBankWageFile.SaderatPayNo = xModel["SaderatPayNo"]?.ToString();
        xBankWageFile.SamanOfficeAccountNo = xModel["SamanOfficeAccountNo"]?.ToString();
        xBankWageFile.SepahBranchCode = xModel["SepahBranchCode"]?.ToString();
        xBankWageFile.TejaratChqDate = xModel["TejaratChqDate"]?.ToString();
        xBankWageFile.TejaratOfficeAccountNo = xModel["TejaratOfficeAccountNo"]?.ToString();
        xBankWageFile.TejaratSettleDate = xModel["TejaratSettleDate"]?.ToString();
        xBankWageFile.TejaratChqDate = xModel["TejaratChqDate"]?.ToString();
        xBankWageFile.BanksSelectedTab = xModel["BanksSelectedTab"]?.ToString();

        // The posted rows are read back as JSON text and parsed into ViewModels; the list assigned
        // next replaces all earlier rows rather than merging with them.
        ViewModel[] dataSource = JsonDocument.Parse(xModel["DataSource"].ToString())?.RootElement.Deserialize<ViewModel[]>();

        xBankWageFile.DataSource =new List<CRptBankFile>();

        foreach (var item in dataSource)
        {
            var newItem = new CRptBankFile();
            {
                // Interpolation turns a null value into an empty string, so these four fields are
                // never null.
                newItem.FName = (string)$"{item["FName"]}";
                newItem.LName = (string)$"{item["LName"]}";
                newItem.AccountType = (string)$"{item["AccountType"]}";
                newItem.AccountNo = (string)$"{item["AccountNo"]}";
                // The invariant culture makes a dot the decimal separator, as for the due amounts.
                newItem.Amount = Convert.ToDouble($"{item["Amount"]}", CultureInfo.InvariantCulture); 
            }
            xBankWageFile.DataSource.Add(newItem);
        }

        return xBankWageFile;
    }

    #endregion CBankWageFile

    #region CEmployeeTitle

    /// <summary>
    /// ID 0 gives an unsaved title whose Code is one above the current maximum, e.g. a maximum of
    /// 17 yields 18; any other ID is loaded asynchronously.
    /// </summary>
    public Task<CEmployeeTitle> GetEmployeeTitle(int xId) =>
        xId == 0 ? Task.FromResult(new CEmployeeTitle() {Code = CEmployeeTitle.GetMaxCode() + 1}) : CPersistable.GetAsync<CEmployeeTitle>(xId);

    public IList<CEmployeeTitle> GetEmployeeTitles() =>
        CEmployeeTitle.GetList().Cast<CEmployeeTitle>().ToList();

    public CEmployeeTitle SaveEmployeeTitle(CEmployeeTitle xEmployeeTitle)
    {
        xEmployeeTitle.Validate();
        xEmployeeTitle.Save();
        return xEmployeeTitle;
    }

    /// <summary>
    /// For ID 0 the getter returns a new unsaved title, and that object is passed to Delete; false
    /// is returned only when loading yields null.
    /// </summary>
    public async Task<bool> DeleteEmployeeTitle(int xId)
    {
        var employeeTitle = await GetEmployeeTitle(xId);
        if (employeeTitle is null) return false;
        employeeTitle.Delete();
        return true;
    }

    public ViewModel ConvertEmployeeTitleToViewModel(CEmployeeTitle xEmployeeTitle)
    {
        if (xEmployeeTitle is null) return null;

        var rc = new ViewModel{
            {"ID", xEmployeeTitle.ID},
            {"Title", xEmployeeTitle.Title},
            {"Code", xEmployeeTitle.Code}
        };

        return rc;
    }

    public CEmployeeTitle ConvertViewModelToEmployeeTitle(CEmployeeTitle xEmployeeTitle, ViewModel xModel)
    {
        if (xEmployeeTitle is null) throw new NullReferenceException("xEmployee is Null");

        // A missing ID becomes 0, but Title and Code are required: ToString on a null value
        // throws, and long.Parse throws on text that is not a whole number.
        xEmployeeTitle.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");  
        xEmployeeTitle.Title = xModel["Title"].ToString();
        xEmployeeTitle.Code = long.Parse(xModel["Code"].ToString());
        return xEmployeeTitle;
    }

    #endregion CEmployeeTitle

    #region CWageDebt

    /// <summary>
    /// The default ID of 0 creates a new debt through CWageDebt.New(); any other ID is loaded with
    /// GetXAsync.
    /// </summary>
    public async Task<CWageDebt> GetWageDebt(int xID = 0)
    {
        CWageDebt rc;

        if (xID == 0)
            rc = CWageDebt.New();
        else
            rc = await CPersistable.GetXAsync<CWageDebt>(xID);

        return rc;
    }
    public async Task<bool> DeleteWageDebt(int xId)
    {
        CWageDebt wageDebt = await GetWageDebt(xId);
        if (wageDebt is null) return false;
        wageDebt.Delete();
        return true;
    }
    public CWageDebt SaveWageDebt(CWageDebt xWageDebt)
    {
        xWageDebt.Validate();
        xWageDebt.Save();
        return xWageDebt;
    }
    /// <summary>
    /// Builds the wage-debt side-view field collection, resets it and builds its controls before
    /// any posted filter values are applied to them.
    /// </summary>
    public IFormFieldContainer GetWageDebtList(ViewModel xFiltersValue = null)
    {
        var container = new FormFieldCollection();
        var rc = container.AddWageDebtsSideView()?.Reset();
        rc.BuildControls();
        if (xFiltersValue != null) rc.SetValues(xFiltersValue);

        return rc;
    }

    /// <summary>
    /// Only the related objects and the dues are refreshed here: the employee and debt title are
    /// reloaded from the IDs in EmployeeMsr and DebtTitleMsr, and scalar debt fields are not read
    /// from the model.
    /// </summary>
    public async Task<CWageDebt> ConvertViewModelToWageDebt(CWageDebt xWageDebt, ViewModel xModel)
    {

        if (xWageDebt.EmployeeMsr != null)
            xWageDebt.Employee = await CPersistable.GetAsync<CEmployee>(xWageDebt.EmployeeMsr.ID);

        if (xWageDebt.DebtTitleMsr != null)
            xWageDebt.DebtTitle = await CPersistable.GetAsync<CWageDebtTitle>(xWageDebt.DebtTitleMsr.ID);

        // Dues must arrive as a JsonElement, or the cast throws. Every nonzero posted due ID is
        // collected and passed to RemoveRemainedDues only after all dues are applied; e.g. saved
        // dues 5, 6, 7 posted back as 5 plus one new row give the list [5].
        if (xModel["Dues"] != null)
        {
            var editedDueIds = new List<int>();

            JsonElement jsonElement = (JsonElement)xModel["Dues"];
            var dues = JsonSerializer.Deserialize<List<ViewModel>>(jsonElement);

            foreach (var item in dues)
            {
                await convertJsonElementToDueItem(item, xWageDebt, editedDueIds);
            }
            xWageDebt.RemoveRemainedDues(editedDueIds);
        }

        return xWageDebt;
    }
        
    /// <summary>
    /// Adds each nonzero ID to xEditedIds even when no matching due exists; in that case, as for ID
    /// 0 or a new debt, a fresh due from NewDue is filled instead.
    /// </summary>
    private async Task<CWageDue> convertJsonElementToDueItem(
        ViewModel xInput, 
        CWageDebt xWageDebt, 
        List<int> xEditedIds)
    {
        var id = Convert.ToInt32($"{xInput["ID"]}");
        if (id != 0) xEditedIds.Add(id);

        var existedItem = xWageDebt.IsNew || id == 0 ? null :
            xWageDebt.Dues.Where(w => w.ID == id).FirstOrDefault();

        var newItem = existedItem ?? xWageDebt.NewDue();

        // The cycle is replaced only when posted as a JSON object; an object without an ID loads
        // ID 0.
        if (xInput["EmployeeCycle"] is JsonElement jsEmployeeCycle
            && JsonSerializer.Deserialize<ViewModel>(jsEmployeeCycle) is ViewModel vmEmployeeCycle)
        {
            newItem.EmployeeCycle =
            await CPersistable.GetAsync<CEmployeeCycle>(Convert.ToInt32($"{vmEmployeeCycle["ID"] ?? 0}"));
        }

        // A missing value interpolates to an empty string, which Convert.ToInt32 rejects with
        // FormatException, so DueNo, DueDate and Amount are required.
        newItem.DueNo = Convert.ToInt32($"{xInput["DueNo"]}");
        newItem.DueDate = Convert.ToInt32($"{xInput["DueDate"]}");
        // Posted "1250.5" gives 1250.5 whatever the server culture is.
        newItem.Amount = Convert.ToDouble($"{xInput["Amount"]}", CultureInfo.InvariantCulture);
        newItem.Validate();

        // Existing dues are edited in place, so only newly created dues need adding to the
        // collection.
        if (newItem.IsNew)
            xWageDebt.Dues.Add(newItem);

        return newItem;
    }

    /// <summary>
    /// Returns null for a null debt. Unlike the bank file conversion, "Dues" is always set, to an
    /// empty array when there are none.
    /// </summary>
    public ViewModel ConvertWageDebtToViewModel(CWageDebt xWageDebt)
    {
        if (xWageDebt is null) return null;

        var rc = new ViewModel{
            { "ID",  xWageDebt.ID},
            { "Amount",  xWageDebt.Amount},
            { "IsActive",  xWageDebt.IsActive},
            { "FileNo",  xWageDebt.FileNo},
            { "DebtGroup",  ConvertDebtGroupToViewModel(xWageDebt?.DebtGroup) },
            { "IsPayed",  xWageDebt.IsPayed},
            { "PayDate",  xWageDebt.PayDate},
            { "PayedAmount",  xWageDebt.PayedAmount},
            { "RemainAmount",  xWageDebt.RemainAmount},
            { "StartDate",  xWageDebt.StartDate},
            { "StartYearMonth",  xWageDebt.StartYearMonth},
            { "Status",  xWageDebt.Status},
            {"Dsc", xWageDebt.Dsc},
            { "EmployeeName",  xWageDebt.EmployeeName},
            {"Employee", ConvertEmployeeToViewModel(xWageDebt.Employee, false)},
            { "DebtTitle",  ConvertWageDebtTitleToViewModel(xWageDebt.DebtTitle)}
        };

        var dataSource = new ViewModel[xWageDebt?.Dues?.Count ?? 0];

        if (xWageDebt?.Dues?.Count > 0)
        {
            for (int i = 0; i < xWageDebt?.Dues?.Count; i++)
            {
                var debt = xWageDebt?.Dues?.ToList()[i];
                dataSource[i] = ConvertWageDueToViewModel(debt);
            }
        }

        rc["Dues"] = dataSource;
        return rc;
    }

    /// <summary>
    /// With a null debt the due comes from a new, unsaved CWageDebt that is not kept.
    /// </summary>
    public async Task<CWageDue> GetNewDue(CWageDebt xWageDebt) =>
        xWageDebt == null ? new CWageDebt().NewDue() : xWageDebt.NewDue();

    /// <summary>
    /// Accepts null: every value is then null and the cycle is converted from null.
    /// </summary>
    public ViewModel ConvertWageDueToViewModel(CWageDue xWageDue)
    {
        var rc = new ViewModel {
            {"ID",  xWageDue?.ID},
            {"DueNo", xWageDue?.DueNo},
            {"DueDate", xWageDue?.DueDate},
            {"Amount", xWageDue?.Amount},
            {"Title", xWageDue?.Title},
            {"ReadOnly", xWageDue?.ReadOnly},
            {"IsPayed", xWageDue?.IsPayed},
            {"IsPayedTitle", xWageDue?.IsPayedTitle},
            {"Year", xWageDue?.Year},
            {"Month", xWageDue?.Month},
            {"MonthTitle", xWageDue?.MonthTitle},
            {"EmployeeCycle", ConvertEmployeeCycleToViewModel(xWageDue?.EmployeeCycle, false)}
        };

        return rc;
    }

    #endregion CWageDebt

    #region WageDebtTitle

    /// <summary>
    /// Delegates to the CHumanMgr instance rather than to CWageDebtTitle.GetList.
    /// </summary>
    public IList<CWageDebtTitle> GetWageDebtTitles()
    {
        return CHumanMgr.Instance().GetDebtTitles();
    }

    /// <summary>
    /// ID 0 gives an unsaved title whose Code is the current maximum plus one; other IDs are
    /// loaded.
    /// </summary>
    public Task<CWageDebtTitle> GetWageDebtTitle(int xID)
    {
        return xID == 0 ? Task.FromResult(new CWageDebtTitle() {Code = CWageDebtTitle.GetMaxCode() + 1}) : CPersistable.GetAsync<CWageDebtTitle>(xID);
    }

    /// <summary>
    /// A null title gives a model with all three values null rather than a null model.
    /// </summary>
    public ViewModel ConvertWageDebtTitleToViewModel(CWageDebtTitle xWageDebt)
    {
        var rc = new ViewModel {
            {"ID",  xWageDebt?.ID},
            {"Code", xWageDebt?.Code},
            {"Title", xWageDebt?.Title},
        };

        return rc;
    }

    /// <summary>
    /// Returns null for a null target, where the employee-title version throws. Code is not copied
    /// here; SaveWageDebtTitle settles it.
    /// </summary>
    public CWageDebtTitle ConvertViewModelToWageDebtTitle(CWageDebtTitle xWageDebtTitle, ViewModel xModel)
    {
        if (xWageDebtTitle is null) return null;

        xWageDebtTitle.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");  
        xWageDebtTitle.Title = $"{xModel["Title"]}".CalrenorPersianCharNormalization() ?? "";
        return xWageDebtTitle;
    }

    public CWageDebtTitle SaveWageDebtTitle(CWageDebtTitle xWageDebtTitle)
    {
        // Validate returns error flags. When the DuplicateCode bit is set, the code is moved past
        // the current maximum, e.g. code 12 already taken with maximum 30 becomes 31, then
        // validation runs again.
        var err = (EWageDebtTitleError)xWageDebtTitle.Validate();

        if (((int)err & (int)EWageDebtTitleError.DuplicateCode) != 0)
            xWageDebtTitle.Code = CWageDebtTitle.GetMaxCode() + 1;

        // Check for any other errors
        err = (EWageDebtTitleError)xWageDebtTitle.Validate();
        // Any error left after the second check throws with the message from GetErrorMessage, and
        // nothing is saved.
        if (err != EWageDebtTitleError.None)
            throw new Exception(CWageDebtTitle.GetErrorMessage(err));


        xWageDebtTitle.Save();
        return xWageDebtTitle;
    }

    /// <summary>
    /// Throws when loading yields null; ID 0 yields a new unsaved title, which is then passed to
    /// DeleteAsync.
    /// </summary>
    public async Task DeleteWageDeptTitle(int xID)
    {
        var wageDept = await GetWageDebtTitle(xID);

        if (wageDept is null) throw new Exception("وام مربوطه پيدا نشد");

        await wageDept?.DeleteAsync();
    }

    #endregion WageDebtTitle

    #region CEmployeeJob

    /// <summary>
    /// Returns null when GetList returns null.
    /// </summary>
    public IList<CEmployeeJob> GetEmployeeJobs()
    {
        IList<CEmployeeJob> ls = CEmployeeJob.GetList();
        return ls?.Cast<CEmployeeJob>()?.ToList();
    }

    public Task<CEmployeeJob> GetEmployeeJob(int xID)
    {
        // Unlike titles, a new job gets no preset Code.
        return xID == 0 ? Task.FromResult(new CEmployeeJob()) : CPersistable.GetAsync<CEmployeeJob>(xID);
    }

    public ViewModel ConvertEmployeeJobToViewModel(CEmployeeJob xWageDebt)
    {
        if (xWageDebt is null) return null;

        var rc = new ViewModel {
            {"ID",  xWageDebt.ID},
            {"Code", xWageDebt.Code},
            {"Title", xWageDebt.Title},
            {"DisplayName", xWageDebt.DisplayName},
        };

        return rc;
    }

    /// <summary>
    /// Returns null for a null target. A missing Code is stored as the text "0", and Title is
    /// normalized by CalrenorPersianCharNormalization.
    /// </summary>
    public CEmployeeJob ConvertViewModelToEmployeeJob(CEmployeeJob xWageDebtTitle, ViewModel xModel)
    {
        if (xWageDebtTitle is null) return null;

        xWageDebtTitle.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");
        xWageDebtTitle.Code = $"{xModel["Code"] ?? 0}";
        xWageDebtTitle.Title = $"{xModel["Title"]}".CalrenorPersianCharNormalization() ?? "";
        return xWageDebtTitle;
    }

    /// <summary>
    /// A null job is passed through: both calls are skipped and null is returned.
    /// </summary>
    public CEmployeeJob SaveEmployeeJob(CEmployeeJob xEmployeeJob)
    {
        xEmployeeJob?.Validate();
        xEmployeeJob?.Save();
        return xEmployeeJob;
    }

    /// <summary>
    /// Same pattern as DeleteWageDeptTitle: a null load throws, and ID 0 deletes a new unsaved job.
    /// </summary>
    public async Task DeleteEmployeeJob(int xID)
    {
        var wageDept = await GetEmployeeJob(xID);

        if (wageDept is null) throw new Exception("وام مربوطه پيدا نشد");

        await wageDept?.DeleteAsync();
    }

    #endregion CEmployeeJob

    #region WorkShop

    public IList<CWorkShop> GetWorkShops()
    {
        IList<CWorkShop> ls = CWorkShop.GetList();
        return ls?.Cast<CWorkShop>()?.ToList();
    }

    public Task<CWorkShop> GetWorkShop(int xID)
    {
        return xID == 0 ? Task.FromResult(new CWorkShop()) : CPersistable.GetAsync<CWorkShop>(xID);
    }

    /// <summary>
    /// SubSb is nested only when it is a CSubSb, otherwise null, and its IsLeaf flag is always
    /// true.
    /// </summary>
    public ViewModel ConvertWorkShopToViewModel(CWorkShop xWorkShop)
    {
        if (xWorkShop is null) return null;

        var rc = new ViewModel {
            {"ID",  xWorkShop.ID},
            {"WorkShopNo",  xWorkShop.WorkShopNo},
            {"WorkShopName",  xWorkShop.WorkShopName},
            {"WorkShopNoName",  xWorkShop.WorkShopNoName},
            {"EmployerName", xWorkShop.EmployerName},
            {"WorkShopAddress", xWorkShop.WorkShopAddress},
            {"InsurerBranchName", xWorkShop.InsurerBranchName},
            {"PeymanNo", xWorkShop.PeymanNo},
            {"Title", xWorkShop.Title},
            {"SubSb", xWorkShop?.SubSb is not CSubSb subSb ? null : new ViewModel {
                {"ID", subSb.ID},
                {"Code", subSb.Code},
                {"CodeName", subSb.CodeName},
                {"Name", subSb.Name},
                {"IsLeaf", true}
            }}
        };

        return rc;
    }

    #endregion WorkShop
}
