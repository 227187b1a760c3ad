/*
 * Handles cash boxes, bank accounts, tax and toll rate lookups, account remains, financial bill
 * pick lists, report footers and Excel import and export of tree entities. Records are loaded
 * through CPersistable's async getters, or created fresh when the requested ID is 0. They are
 * edited through string-keyed ViewModel dictionaries, with Convert methods mapping in each
 * direction, and are then persisted with Save, SaveAsync, Delete or DeleteAsync. Blocking domain
 * calls are wrapped in tasks so callers can await them. List filters are condition strings
 * carrying a "{0}" placeholder and combined with the Condition helpers.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.TaxGov;
using Solvorio.Tree;
using Solvorio.WebData.Repositories;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.TaxBook;
using Solvorio.Treasury;
using BK = Solvorio.Kernel.CKernelMgr;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Behold = Solvorio.Common.CalrenorOther;
using Solvorio.WebData.Factories;

namespace Solvorio.WebData.Repositories
{
    public partial class KernelRepository : IKernelRepository
    {
        #region Cash
        /// <summary>
        /// Returns false when no cash record has this ID and throws when CanDelete is false. Only
        /// after both checks pass is Delete called and true returned, so a refused request leaves
        /// the record untouched.
        /// </summary>
        public async Task<bool> DeleteCash(int xID)
        {
            CCash? cash = await CPersistable.GetAsync<CCash>(xID);
            if (cash == null) return false;
            if (!cash.CanDelete) throw new Exception("كاربر مربوطه دسترسي حذف ندارد");

            cash.Delete();
            return true;
        }

        /// <summary>
        /// Loads through GetCash rather than CPersistable.GetAsync. A null result gives false;
        /// otherwise SetDefault is applied to the loaded cash record and true is returned.
        /// </summary>
        public async Task<bool> UpdateCashToDefault(int xID)
        {
            CCash cash = await GetCash(xID);
            if (cash == null) return false;
            else
            {
                cash.SetDefault();
                return true;
            }
        }
        #endregion

        #region BankAccount
        /// <summary>
        /// Builds the filter step by step from an empty string. With the defaults (idle accounts
        /// included, code 0) no condition is added and every bank account is requested. Passing
        /// false adds the active-only condition. A nonzero code adds a numeric match on "{0}.Code",
        /// so xCode 12 compares Code with "12".
        /// </summary>
        public IList<CBankAccount> GetBankAccounts(bool xGetIsIdle = true, int xCode = 0)
        {
            string cnd = "";
            if (!xGetIsIdle)
                cnd = Condition.Merge(cnd, Condition.GetActiveCondition("{0}"));
            if (xCode != 0)
                cnd = Condition.Merge(cnd, Condition.MakeNumeric("{0}.Code", $"{xCode}"));

            // When GetBankAccounts yields null, the null-conditional makes this method return null
            // rather than an empty list.
            return BK.Instance().GetBankAccounts(cnd)?.Cast<CBankAccount>().ToList();
        }
        /// <summary>
        /// Follows the same rule as DeleteCash: false when not found, an exception when CanDelete
        /// is false, and only then Delete.
        /// </summary>
        public async Task<bool> DeleteBankAccount(int xID)
        {
            CBankAccount? bankAccount = await CPersistable.GetAsync<CBankAccount>(xID);
            if (bankAccount == null) return false;
            if (!bankAccount.CanDelete) throw new Exception("كاربر مربوطه دسترسي حذف ندارد");

            bankAccount.Delete();
            return true;
        }

        /// <summary>
        /// Unlike UpdateCashToDefault, this reads the account directly with CPersistable.GetAsync
        /// before calling SetDefault.
        /// </summary>
        public async Task<bool> UpdateBankAccountToDefault(int xID)
        {
            CBankAccount? bankAccount = await CPersistable.GetAsync<CBankAccount>(xID);
            if (bankAccount == null) return false;

            bankAccount.SetDefault();
            return true;
        }

        /// <summary>
        /// An ID of 0 means a new record, so an unsaved CBankAccount.New() is returned without
        /// querying. Any other ID goes through GetXAsync, whose result may be null.
        /// </summary>
        public async Task<CBankAccount?> GetBankAccount(int xID)
        {
            CBankAccount? bank = xID == 0
                ? CBankAccount.New()
                : await CPersistable.GetXAsync<CBankAccount>(xID);

            return bank;
        }

        /// <summary>
        /// Saves the given instance in place and hands the same reference back to the caller.
        /// </summary>
        public CBankAccount? SaveBankAccount(CBankAccount? xBankAccount)
        {
            xBankAccount.Save();
            return xBankAccount;
        }

        /// <summary>
        /// Limits the bank summary to the kernel's valid view range, passing its start and end
        /// dates to GetBanksInfo.
        /// </summary>
        public IList<ViewModel> GetBankTransactionsInfo()
        {
            DateRange dateRange = BK.Instance().GetValidViewRange();
            return CBankAccount.GetBanksInfo(dateRange.StartDate,dateRange.EndDate);
        }

        /// <summary>
        /// Flattens the account into a ViewModel. BankType is nested through ConvertBankToViewModel
        /// only when present. Support is always a nested object whose Name is "" when Support is
        /// null. Some keys differ from their property names: "BankName" holds Bank and
        /// "BankAccountType" holds AccountType. ConvertViewModelToBankAccount reads "AccountType"
        /// and "BankTypeID" instead, so the two mappings use different key sets.
        /// </summary>
        public ViewModel ConvertBankAccountToViewModel(CBankAccount xBankAccount)
        {
            var viewModel = new ViewModel()
            {
                { "ID", xBankAccount.ID },
                { "Code", xBankAccount.Code },
                { "Name", xBankAccount.Name },
                { "Comments", xBankAccount.Comments },
                { "DocKind", xBankAccount.DocKind },
                { "BankType", xBankAccount.BankType != null
                                ? ConvertBankToViewModel(xBankAccount.BankType) : null },
                { "Branch", xBankAccount.Branch },
                { "AccountNo", xBankAccount.AccountNo },
                { "IBNO", xBankAccount.IBNO },
                { "BDCNO", xBankAccount.BDCNO },
                { "AccountTypeText", xBankAccount.AccountTypeText },
                { "BankName", xBankAccount.Bank },
                { "BankAccountType", xBankAccount.AccountType },
                { "SupportDsc", xBankAccount.SupportDsc },
                { "Support", new ViewModel {
                     { "ID", xBankAccount.SupportID },
                     { "Name", xBankAccount.Support?.Name ?? "" },
                 }},
                { "Tel", xBankAccount.Tel },
                { "Address", xBankAccount.Address },
                { "BankAccountOwner", xBankAccount.BankAccountOwner },
                { "IsActive", xBankAccount.IsActive },
                { "IsDefault", xBankAccount.IsDefault },
            };
            return viewModel;
        }

        /// <summary>
        /// Writes into the instance passed by ref and also returns it. Text fields pass through
        /// CalrenorPersianCharNormalization. Numeric and boolean keys go through Convert on their
        /// string form, so a missing key becomes "" and makes Convert throw a FormatException.
        /// </summary>
        public CBankAccount ConvertViewModelToBankAccount(ref CBankAccount? xBankAccount, ViewModel xModel)
        {
            string? tmpCode = xModel["Code"]?.ToString();
            // Editing is restricted when AccessMgr.UseMarketAsVaset is on and a current person
            // exists. In that case the code and support fields below are left unchanged.
            bool noEditPermission = AccessMgr.UseMarketAsVaset && CBasePerson.GetCurrent() != null;
            // The existing Code is kept when the incoming text is empty or "0". For example, "105"
            // sets Code to 105, while "0" keeps the old value. Non-numeric text makes long.Parse
            // throw.
            if (!noEditPermission)
                xBankAccount.Code = !Behold.Empty(tmpCode) && tmpCode != "0"
                                    ? long.Parse(tmpCode)
                                    : xBankAccount.Code;
            xBankAccount.Name = $"{xModel["Name"]}".CalrenorPersianCharNormalization();
            xBankAccount.BankTypeID = Convert.ToInt32($"{xModel["BankTypeID"]}");
            xBankAccount.Branch = $"{xModel["Branch"]}".CalrenorPersianCharNormalization();
            xBankAccount.AccountNo = $"{xModel["AccountNo"]}".CalrenorPersianCharNormalization();
            xBankAccount.IsIdle = Convert.ToBoolean($"{xModel["IsIdle"]}");
            xBankAccount.AccountType = (EBankAccountType)Convert.ToInt32($"{xModel["AccountType"]}");
            xBankAccount.Tel = $"{xModel["Tel"]}".CalrenorPersianCharNormalization();
            xBankAccount.BankAccountOwner = $"{xModel["BankAccountOwner"]}".CalrenorPersianCharNormalization();
            xBankAccount.Address = $"{xModel["Address"]}".CalrenorPersianCharNormalization();
            xBankAccount.BDCNO = $"{xModel["BDCNO"]}".CalrenorPersianCharNormalization();
            xBankAccount.IBNO = $"{xModel["IBNO"]}".CalrenorPersianCharNormalization();
            // SupportID follows the same restriction as Code.
            if (!noEditPermission)
                xBankAccount.SupportID = Convert.ToInt32($"{xModel["SupportID"]}");
            // DocKind is read only when more than one document kind is in use; otherwise the
            // account keeps its current DocKind.
            if (AccessMgr.Instance().UsedDocKind > 1)
                xBankAccount.DocKind = (EDocKind)Convert.ToInt32($"{xModel["DocKind"]}");

            return xBankAccount;
        }
        #endregion

        #region AccountRelatedUtilities

        /// <summary>
        /// The tax and toll methods below all build a cold Task around a blocking CTaxTollRate call
        /// and Start it on the default scheduler, so the caller awaits without blocking. The Start
        /// call is required: a Task made with its constructor never runs until started, and
        /// awaiting it would never finish.
        /// </summary>
        public async Task<IList<ViewModel>?> GetTaxRateGroups()
        {
            Task<IList<ViewModel>?> tsk = new Task<IList<ViewModel>>(() => CTaxTollRate.GetRateGroupsDistinct());
            tsk.Start();
            return await tsk;
        }

        /// <summary>
        /// Returns the tax amount for the given date string and base amount, computed by
        /// CTaxTollRate.
        /// </summary>
        public async Task<double> GetTaxValue(string xDate, double xAmount)
        {
            Task<double> tsk = new Task<double>(() => CTaxTollRate.GetTaxValue(xDate, xAmount));
            tsk.Start();
            return await tsk;
        }

        /// <summary>
        /// Percent lookups take a rate group string in place of an amount.
        /// </summary>
        public async Task<double> GetTaxPercent(string xDate, string xTaxGroupRate)
        {
            Task<double> tsk = new Task<double>(() => CTaxTollRate.GetTaxPercent(xDate, xTaxGroupRate));
            tsk.Start();
            return await tsk;
        }

        /// <summary>
        /// Follows the same pattern as GetTaxValue, using toll rates.
        /// </summary>
        public async Task<double> GetTollValue(string xDate, double xAmount)
        {
            Task<double> tsk = new Task<double>(() => CTaxTollRate.GetTollValue(xDate, xAmount));
            tsk.Start();
            return await tsk;
        }

        /// <summary>
        /// Follows the same pattern as GetTaxPercent, using toll rates.
        /// </summary>
        public async Task<double> GetTollPercent(string xDate, string xTaxGroupRate)
        {
            Task<double> tsk = new Task<double>(() => CTaxTollRate.GetTollPercent(xDate, xTaxGroupRate));
            tsk.Start();
            return await tsk;
        }
        #endregion

        /// <summary>
        /// Each dimension is looked up only when its ID is nonzero. Project, place and center also
        /// need their kernel feature flag. The result holds keys only for the dimensions actually
        /// read. For example, account 5 with project 3 while UseProject is off yields just
        /// AccountRemain and AccountID.
        /// </summary>
        public async Task<ViewModel?> GetAccountsRemains(int xAccountID = 0, int xSubSbID = 0,
            int xProjectID = 0, int xPlaceID = 0, int xCenterID = 0)
        {
            Task<ViewModel?> tsk = new Task<ViewModel>(() => {
                ViewModel outVM = new ViewModel();
                if (xAccountID != 0)
                {
                    // An account that cannot be found counts as a remain of 0 before Behold.fnts
                    // formats it. The other dimensions below apply the same fallback.
                    outVM["AccountRemain"] = Behold.fnts(CAccount<CAccount>.Get<CAccount>(xAccountID)?.GetRemain()??0);
                    outVM["AccountID"] = xAccountID;
                }
                if (xSubSbID != 0)
                {
                    outVM["SubSbRemain"] = Behold.fnts(CSubSb.Get<CSubSb>(xSubSbID)?.GetRemain() ?? 0);
                    outVM["SubSbID"] = xSubSbID;
                }
                if (xProjectID != 0 && CKernelMgr.Instance().UseProject)
                {
                    outVM["ProjectRemain"] = Behold.fnts(CProject.Get<CProject>(xProjectID)?.GetRemain() ?? 0);
                    outVM["ProjectID"] = xProjectID;
                }
                if (xPlaceID != 0 && CKernelMgr.Instance().UsePlace)
                {
                    outVM["PlaceRemain"] = Behold.fnts(CPlace.Get<CPlace>(xPlaceID)?.GetRemain() ?? 0);
                    outVM["PlaceID"] = xPlaceID;
                }
                if (xCenterID != 0 && CKernelMgr.Instance().UseCenter)
                {
                    outVM["CenterRemain"] = Behold.fnts(CCenter.Get<CCenter>(xCenterID)?.GetRemain() ?? 0);
                    outVM["CenterID"] = xCenterID;
                }
                return outVM;
            });
            // Starts the cold task; without this the await below would never complete.
            tsk.Start();
            return await tsk;
        }

        /// <summary>
        /// Each row from Get2ItemsListAsync is treated as an object array: element 0 becomes ID and
        /// element 1 becomes Title. A null list from the source makes the result null.
        /// </summary>
        public async Task<IList<ViewModel>?> GetFinBillsForSelect()
        {

            var result = (await CFinBill.Get2ItemsListAsync())?
                .Cast<object[]>()?
                .Select(s => {
                    ViewModel vm = new ViewModel();
                    vm.Add("ID", s[0]);
                    vm.Add("Title", s[1]);
                    return vm;
                })
                .ToList();

            return result;
        }

        /// <summary>
        /// Maps a lookup's factory type to a key name. It returns "" when the lookup or its factory
        /// is null, or when no check matches. The checks run in order and the first match wins.
        /// </summary>
        public string GetRelatedKeyToFactory(LookupInfo xLookupInfo)
        {
            if (xLookupInfo?.Factory == null) return "";

            string saveKey = "";
            // A CSubSbFactory maps to "SubSb" only when GetList is null. With GetList set, it
            // falls through to the remaining type checks.
            if ((xLookupInfo.GetList == null)
                && (xLookupInfo.Factory is CSubSbFactory))
                saveKey = "SubSb";
            else if (xLookupInfo.Factory is CAccountFactory)
                saveKey = "Account";
            else if (xLookupInfo.Factory is CCenterFactory)
                saveKey = "Center";
            else if (xLookupInfo.Factory is CPlaceFactory)
                saveKey = "Place";
            else if (xLookupInfo.Factory is CProjectFactory)
                saveKey = "Project";
            return saveKey;
        }
        #region Report Footer

        /// <summary>
        /// Collects the configured subsystem keys the user may access and uppercases them. It then
        /// gathers each subsystem's footers and converts them to view models.
        /// </summary>
        public IList<ViewModel> GetReportFooters(){
            IEnumerable<string> HaveAccessSubSystems = AppConfig.Systems.Keys
                .Where(subSystem => AccessMgr.Instance().HaveAccess(subSystem))
                .Select(subSystem => subSystem.ToUpper())
                .ToList();

            IEnumerable<CReportFooter> reportFooters =  HaveAccessSubSystems
                .SelectMany(s => CReportFooter.GetSubSystemReportFooters(s)
                    .Where(rf => AccessMgr.Instance().DocKindVisible || !(rf.ReportName??"").Trim().EndsWith("2")))
                .DistinctBy(item => item.ReportName);
            return reportFooters.Select(item => ConvertReportFooterToViewModel(item)).ToList();
        }

        /// <summary>
        /// Passes subsystem and report name straight to CReportFooter.GetList.
        /// </summary>
        public IList<CReportFooter> GetReportFooters(string subSystem, string reportName){
            return CReportFooter.GetList(subSystem, reportName);
        }

        /// <summary>
        /// Builds the footer view model. "LargeText" holds the LargerText property, and
        /// ConvertViewModelToReportFooter reads the same key back.
        /// </summary>
        public ViewModel ConvertReportFooterToViewModel(CReportFooter reportFooter)
        {
            var viewModel = new ViewModel()
            {
                { "ID", reportFooter.ID },
                { "ReportFooterLocation", reportFooter.ReportFooterLocation },
                { "SubSystem", reportFooter.SubSystem },
                { "SubSystemAndTitle", AppConfig.Systems[ToTitleCase(reportFooter.SubSystem)]+" -- "+reportFooter.Title },
                { "ParentDocName", reportFooter.ParentDocName },
                { "ReportName", reportFooter.ReportName },
                { "Title", reportFooter.Title },
                { "FooterName", reportFooter.FooterName },
                { "Text", reportFooter.Text },
                { "LargeText", reportFooter.LargerText },
                { "CrItems", reportFooter.CrItems },
                { "QtyCfItems", reportFooter.QtyCfItems },
                { "CfItems", reportFooter.CfItems },
                { "OsItems", reportFooter.OsItems },
                { "CrItemsAlign", reportFooter.CrItemsAlign },
                { "QtyCfItemsAlign", reportFooter.QtyCfItemsAlign },
                { "CfItemsAlign", reportFooter.CfItemsAlign },
                { "OsItemsAlign", reportFooter.OsItemsAlign },
            };

            return viewModel;
        }
        /// <summary>
        /// Uppercases the first character and lowercases the rest, so "sALES" becomes "Sales". An
        /// empty string is returned as is, and the argument must not be null.
        /// </summary>
        static string ToTitleCase(string word)
        {
            return word.Length > 0
                ? char.ToUpper(word[0]) + word.Substring(1).ToLower()
                : word;
        }
        /// <summary>
        /// An ID of 0 yields a new unsaved footer; other IDs are fetched and may come back null.
        /// </summary>
        public async Task<CReportFooter?> GetReportFooter(int id){
            var reportFooter = id == 0 ? new CReportFooter() : await CPersistable.GetAsync<CReportFooter>(id);

            return reportFooter;
        }

        public ViewModel ConvertFooterItemToViewModel(FooterItem footerItem)
        {
            var viewModel = new ViewModel()
            {
                { "Title", footerItem.Title },
                { "Key", footerItem.Key },
                { "Value", footerItem.Value },
            };
            return viewModel;
        }

        /// <summary>
        /// Looks the footer up through GetReportFooter, so the not-found exception applies only to
        /// nonzero IDs with no stored record.
        /// </summary>
        public async Task DeleteReportFooter(int reportFooterId)
        {
            var wageReport = await GetReportFooter(reportFooterId);
            if (wageReport == null) throw new Exception("زیرنویس گزارش پيدا نشد");
            await wageReport?.DeleteAsync();
        }

        /// <summary>
        /// Copies every footer field from the view model onto the given instance. Both arguments
        /// must be non-null, or an exception is thrown before anything is written. Enum fields are
        /// parsed as integers from their string form, so a missing key throws a FormatException. A
        /// missing text key sets the field to "" rather than null.
        /// </summary>
        public CReportFooter? ConvertViewModelToReportFooter(CReportFooter reportFooter, ViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new Exception("The received ViewModel is null!");
            }
            if (reportFooter == null)
            {
                throw new Exception("The CReportFooter instance is null!");
            }

            // A missing ID counts as 0, and -1 is also turned into 0. A row sent with ID -1
            // therefore gets ID 0, the same value GetReportFooter uses for a new footer.
            var id = Convert.ToInt32($"{viewModel["ID"] ?? 0}");
            reportFooter.ID = id == -1 ? 0 : id;
            reportFooter.ReportFooterLocation = (EReportFooterLocation)Convert.ToInt32($"{viewModel["ReportFooterLocation"]}");
            reportFooter.SubSystem = $"{viewModel["SubSystem"]}";
            reportFooter.ParentDocName = $"{viewModel["ParentDocName"]}";
            reportFooter.ReportName = $"{viewModel["ReportName"]}";
            reportFooter.Title = $"{viewModel["Title"]}";
            reportFooter.FooterName = $"{viewModel["FooterName"]}";
            reportFooter.Text = $"{viewModel["Text"]}";
            reportFooter.LargerText = $"{viewModel["LargeText"]}";
            reportFooter.CrItems = (EDocFooterItems)Convert.ToInt32($"{viewModel["CrItems"]}");
            reportFooter.QtyCfItems = (EDocFooterItems)Convert.ToInt32($"{viewModel["QtyCfItems"]}");
            reportFooter.CfItems = (EDocFooterItems)Convert.ToInt32($"{viewModel["CfItems"]}");
            reportFooter.OsItems = (EDocFooterItems)Convert.ToInt32($"{viewModel["OsItems"]}");
            reportFooter.CrItemsAlign = (EAlignment)Convert.ToInt32($"{viewModel["CrItemsAlign"]}");
            reportFooter.QtyCfItemsAlign = (EAlignment)Convert.ToInt32($"{viewModel["QtyCfItemsAlign"]}");
            reportFooter.CfItemsAlign = (EAlignment)Convert.ToInt32($"{viewModel["CfItemsAlign"]}");
            reportFooter.OsItemsAlign = (EAlignment)Convert.ToInt32($"{viewModel["OsItemsAlign"]}");

            return reportFooter;
        }

        /// <summary>
        /// Awaits SaveAsync and returns the same instance.
        /// </summary>
        public async Task<CReportFooter> SaveReportFooter(CReportFooter reportFooter){
            await reportFooter.SaveAsync();
            return reportFooter;
        }



        #endregion

        #region TreeExcel
        /// <summary>
        /// Turns a tree type name and an optional ID list into Excel file data on the thread pool.
        /// Unknown or empty type names keep the Account default for the enum.
        /// </summary>
        public async Task<List<ExcelFileData>> PrepareExcelFilesToTreeConvert(string xTreeType = "", string xCnd = "", bool Active = false)
        {
            var treeType = TreeExcelFileData.ETreeType.Account;
            switch (xTreeType)
            {
                case "Account":
                    treeType = TreeExcelFileData.ETreeType.Account;
                    break;

                case "SubSb":
                    treeType = TreeExcelFileData.ETreeType.SubSb;
                    break;

                case "Place":
                    treeType = TreeExcelFileData.ETreeType.Place;
                    break;

                case "Project":
                    treeType = TreeExcelFileData.ETreeType.Project;
                    break;

                case "Center":
                    treeType = TreeExcelFileData.ETreeType.Center;
                    break;

                case "InventoryGood":
                    treeType = TreeExcelFileData.ETreeType.InventoryGood;
                    break;

                case "PurchaseGood":
                    treeType = TreeExcelFileData.ETreeType.PurchaseGood;
                    break;

                case "SaleGood":
                    treeType = TreeExcelFileData.ETreeType.SaleGood;
                    break;

                case "Customer":
                    treeType = TreeExcelFileData.ETreeType.Customer;
                    break;

                case "SaleAgent":
                    treeType = TreeExcelFileData.ETreeType.SaleAgent;
                    break;

                case "Vendor":
                    treeType = TreeExcelFileData.ETreeType.Vendor;
                    break;

                case "PurchaseAgent":
                    treeType = TreeExcelFileData.ETreeType.PurchaseAgent;
                    break;
            }
            // Stays null when no ID list is given, and it is then handed to MakeInNumeric as is.
            int[] idsNo = null;
            if (!Behold.Empty(xCnd))
            {
                // The ID list is comma-separated text, so "4,9" becomes [4, 9]; any non-numeric
                // part makes Convert.ToInt32 throw.
                idsNo = xCnd.Split(",").Select(s =>  Convert.ToInt32(s)).ToArray();
            }

            // The factory is resolved from the raw type string rather than from the enum chosen
            // above.
            ITreeFactory factory = _webTreeTypeFactory.GetTreeType(xTreeType);
            // The filter ANDs an optional active-only condition with an OR of the LeafTree and
            // TreeLeaf conditions, both restricted to the selected IDs.
            string cnd = Condition.Merge(
                Active?Condition.GetActiveCondition("{0}"):"",
                Condition.MergeOr(
                    factory.GetTreeCondition(ETreePart.LeafTree, "{0}", Condition.MakeInNumeric("{0}.ID",idsNo),false),
                    factory.GetTreeCondition(ETreePart.TreeLeaf, "{0}", Condition.MakeInNumeric("{0}.ID", idsNo), false)
                    )
                    );
            List<ExcelFileData>? files = await Task.Run(()=> TreeExcelFileData.PrepareTreeExcelFiles(treeType, factory, cnd, ""));
            return files;
        }

        /// <summary>
        /// Maps each row view model to a SubSbExcelItemDto by column position: columns 1 to 19 run
        /// from RootCodeStr to Email. Each row must carry an integer "RowNumber". The rows are
        /// saved through AccountExcelHandler.SaveSubSb, and the result is an anonymous object with
        /// Count, Errors and Notes.
        /// </summary>
        public async Task<object> SaveSubSbFromExcel(List<ViewModel> xModels, ESubSbPersonType xPersonType, bool xUpdateExisting)
        {
            return await Behold.RunAsync(() => {
                List<SubSbExcelItemDto>? lstFromExcel
                = xModels
            .Select(
                vm =>
                new SubSbExcelItemDto
                {
                    RowIndex = int.Parse(vm["RowNumber"].ToString()),
                    RootCodeStr = GetColumnText(vm, 1),
                    RootName = GetColumnText(vm, 2),
                    SubNodeCodeStr = GetColumnText(vm, 3),
                    SubNodeName = GetColumnText(vm, 4),
                    Code = GetColumnText(vm, 5),
                    Name = GetColumnText(vm, 6),
                    LName = GetColumnText(vm, 7),
                    Comments = GetColumnText(vm, 8),
                    BDCNO = GetColumnText(vm, 9),
                    IBNO = GetColumnText(vm, 10),
                    SSN = GetColumnText(vm, 11),
                    EcoCode = GetColumnText(vm, 12),
                    City = GetColumnText(vm, 13),
                    PostalCode = GetColumnText(vm, 14),
                    Address = GetColumnText(vm, 15),
                    Tel = GetColumnText(vm, 16),
                    Fax = GetColumnText(vm, 17),
                    Mobile = GetColumnText(vm, 18),
                    Email = GetColumnText(vm, 19),
                }
             ).ToList();
            List<string>? outErrors = new List<string>();
                List<string>? outNote = new List<string>();
                List<CSubSb>? lstSaved = AccountExcelHandler.SaveSubSb(lstFromExcel, xPersonType, out outErrors, out outNote, xUpdateExisting);

                // Count falls back to 0 when the handler returns null.
                return new
                {
                Count = lstSaved?.Count ?? 0,
                Errors = outErrors,
                Notes = outNote,
                };
            });
        }

        /// <summary>
        /// Reads only the first six columns of each row. The tree type string selects the save
        /// handler: account, place, project or center. An unrecognised type saves nothing and
        /// reports Count 0. Only Count is returned.
        /// </summary>
        public async Task<object> SaveAccountFromExcel(List<ViewModel> xModels, string xTreeType)
        {
            return await Behold.RunAsync(() =>
            {
                List<SubSbExcelItemDto>? lstFromExcel
                    = xModels
                .Select(
                    vm =>
                    new SubSbExcelItemDto
                    {
                        RowIndex = int.Parse(vm["RowNumber"].ToString()),
                        RootCodeStr = GetColumnText(vm, 1),
                        RootName = GetColumnText(vm, 2),
                        SubNodeCodeStr = GetColumnText(vm, 3),
                        SubNodeName = GetColumnText(vm, 4),
                        Code = GetColumnText(vm, 5),
                        Name = GetColumnText(vm, 6),
                    }
                 ).ToList();
                int countSaved;
                bool saved = false;
                switch (xTreeType)
                {
                    // Each branch records how many items its handler returned, using 0 when the
                    // list is null.
                    case Behold.StAccount:
                        var lstSavedAccount = AccountExcelHandler.SaveAccount(lstFromExcel, out var outErrorsAccount, out var outNoteAccount);
                        countSaved = lstSavedAccount?.Count ?? 0;
                        if (lstSavedAccount?.Count > 0)
                            saved = true;
                        break;
                    case Behold.StPlace:
                        var lstSavedPlace = AccountExcelHandler.SavePlace(lstFromExcel, out var outErrorsPlace, out var outNotePlace);
                        countSaved = lstSavedPlace?.Count ?? 0;
                        if (lstSavedPlace?.Count > 0)
                            saved = true;
                        break;
                    case Behold.StProject:
                        var lstSavedProject = AccountExcelHandler.SaveProject(lstFromExcel, out var outErrorsProject, out var outNoteProject);
                        countSaved = lstSavedProject?.Count ?? 0;
                        if (lstSavedProject?.Count > 0)
                            saved = true;
                        break;
                    case Behold.StCenter:
                        var lstSavedCenter = AccountExcelHandler.SaveCenter(lstFromExcel, out var outErrorsCenter, out var outNoteCenter);
                        countSaved = lstSavedCenter?.Count ?? 0;
                        if (lstSavedCenter?.Count > 0)
                            saved = true;
                        break;
                    default:
                        countSaved = 0;
                        break;
                }
                return new
                {
                    Count = countSaved,
                };
            });
        }

        #endregion

        /// <summary>
        /// colIndex is 1-based and picks the key at position colIndex - 1 in the view model's key
        /// enumeration. Any index outside the key range returns "", so with three keys, index 4
        /// gives "". A key holding null gives null rather than "".
        /// </summary>
        internal static string GetColumnText(ViewModel vm, int colIndex)
        {
            if (colIndex - 1 < 0 || colIndex - 1 >= vm.Keys.Count)
                return "";

            return vm[vm.Keys.ElementAt(colIndex - 1)]?.ToString();
        }
    }
}
