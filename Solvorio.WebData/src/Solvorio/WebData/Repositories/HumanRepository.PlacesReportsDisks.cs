/*
 * Gives controllers load, save, delete and conversion calls for employee places, value selections,
 * function guides, insurance jobs, debt groups, wage parameters, wage reports and wage disks. Most
 * entities follow one pattern: a Get method returns a fresh unsaved object when the ID is 0 and
 * loads from storage otherwise, a Save method persists it, and Convert methods map it to or from a
 * ViewModel key/value dictionary for the client. Several calls read shared state from
 * CHumanMgr.Instance(), mainly the current wage cycle and wage document, so their results depend
 * on what is current when they run. Report column conversion fills and reuses the columnTypes
 * field across calls.
 */
using System.Collections;
using System.Text.Json;
using Solvorio.Human;
using Solvorio.Tree;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.TaxGov;

namespace Solvorio.WebData.Repositories
{

    /// <summary>
    /// Implements IHumanRepository interface.  Contains methods used by HR controllers and 
    /// other controllers for management of businiess logic.
    ///
    /// EmployeePlace is a derivate of CTree class and represents an employee's place of work.
    /// </summary>
    public partial class HumanRepository : IHumanRepository
    {
        /// <summary>
        /// Fetches a list of EmployeePlace.
        /// </summary>
        /// <param name="xShowIdle">If false, excludes inactive items</param>
        /// <returns>List of EmployeePlace objects</returns>
        public async Task<IList<CEmployeePlace>> GetEmployeePlaces(bool xShowIdle = true, int xCode = 0)
        {
            string bizCnd = "";
            var factory = CHumanMgr.EmployeePlaceFactory;
            // The parent condition limits the tree to branches under the current user's root IDs.
            // The conditions are built as templates around "{0}", which the factory fills in.
            string parentcnd = factory.GetTreeCondition(ETreePart.Parent, "{0}", Condition.MakeIn("{0}",factory.GetUserRootIDs(AccessMgr.Instance().CurrentUser)), false);

            // With xShowIdle false, the active filter goes on both the business and the parent
            // condition, so inactive items and inactive parents are both excluded.
            if (!xShowIdle)
            {
                bizCnd = Condition.Merge(bizCnd, Condition.GetActiveCondition("{0}"), true);
                parentcnd = Condition.Merge(parentcnd, Condition.GetActiveCondition("{0}"), true);
            }
            // A code of 0 means no code filter; for example, xCode 12 adds a numeric match of 12
            // on "{0}.Code".
            if(xCode!=0) parentcnd = Condition.Merge(parentcnd, Condition.MakeNumeric("{0}.Code", $"{xCode}"), true);
            // The untyped result is cast item by item and sorted by CodeName; a null list from the
            // factory gives null instead of an empty list.
            return ((IList)await factory.GetTreeListForUserAsync(null, parentcnd, bizCnd))?.Cast<CEmployeePlace>()?.OrderBy(a => a.CodeName)?.ToList();
        }

        /// <summary>
        /// Fetches a single item of EmployeePlace or new one if xId==0.
        /// </summary>
        /// <param name="xId">ID</param>
        /// <param name="xParent">Parent</param>
        /// <param name="xIsLeaf">IsLeaf</param>
        /// <returns>EmployeePlace</returns>
        public async Task<CEmployeePlace> GetEmployeePlace(int xId = 0, CEmployeePlace xParent = null, bool xIsLeaf = true)
        {
            // ID 0 yields a new unsaved place under xParent. This is how the create form gets its
            // initial object.
            if (xId == 0) return CEmployeePlace.New(xParent, xIsLeaf);
            // Leaves and nodes are looked up with different factory calls, so xIsLeaf must match
            // the stored kind or the lookup finds nothing and null is returned.
            return xIsLeaf ? (await CHumanMgr.EmployeePlaceFactory?.GetLeafListAsync(Condition.Make("{0}", $"{xId}")))?.Cast<CEmployeePlace>()?.FirstOrDefault() 
                        : (await CHumanMgr.EmployeePlaceFactory?.GetNodeListAsync(Condition.Make("{0}", $"{xId}")))?.Cast<CEmployeePlace>()?.FirstOrDefault();
        }

        /// <summary>
        /// Saves an EmployeePlace.
        /// </summary>
        /// <param name="xEmployeePlace">EmployeePlace</param>
        /// <returns>EmployeePlace</returns>
        public CEmployeePlace SaveEmployeePlace(CEmployeePlace xEmployeePlace)
        {
            if (xEmployeePlace == null) return null;
            xEmployeePlace.Save();
            return xEmployeePlace;
        }

        /// <summary>
        /// Deletes an EmployeePlace.
        /// </summary>
        /// <param name="xID">ID</param>
        /// <returns>IsSuccess</returns>
        public async Task<bool> DeleteEmployeePlace(int xID, bool xIsLeaf)
        {
            // The existence check runs before the permission check, so a missing ID returns false
            // even for a user without delete rights.
            var employeePlace = await this.GetEmployeePlace(xID, null, xIsLeaf);
            if (employeePlace == null) return false;
            var factory = CHumanMgr.EmployeePlaceFactory;
            // Throws with a fixed message when the factory disallows deletion for the current
            // user.
            if (!factory.AllowDelete) throw new Exception("كاربر مربوطه دسترسي حذف ندارد");
            // Leaves are removed through DeleteLeafWithBizRef together with their business
            // reference; nodes use their own Delete.
            if (employeePlace?.IsLeaf == true) CTree<ITreeNode, ITreeLeaf, ITreeBiz>.DeleteLeafWithBizRef(factory, employeePlace, false);
            else employeePlace?.Delete();
            return true;
        }

        /// <summary>
        /// Converts an EmployeePlace to a ViewModel.
        /// </summary>
        /// <param name="xEmployeePlace">EmployeePlace</param>
        /// <param name="xGetPath">GetPath</param>
        /// <returns>ViewModel</returns>
        public ViewModel ConvertEmployeePlaceToViewModel(CEmployeePlace xEmployeePlace, bool xGetPath = false)
        {
            if (xEmployeePlace == null) return null;
            // Missing BizRef or Parent are sent as 0. Path is filled only when xGetPath is true
            // and is null otherwise.
            ViewModel d = new()
            {
                { "ID", xEmployeePlace.ID },
                { "BizRefID", xEmployeePlace.BizRef?.ID??0 },
                { "ParentID", xEmployeePlace.Parent?.ID??0 },
                { "IsActive", xEmployeePlace.IsActive },
                { "IsIdle", xEmployeePlace.IsIdle },
                { "Code", xEmployeePlace.Code },
                { "CodeName", xEmployeePlace.CodeName },
                { "DisplayName", xEmployeePlace.DisplayName },
                { "Name", xEmployeePlace.Name },
                { "Path", xGetPath ? xEmployeePlace.Path : null},
                { "IsLeaf", xEmployeePlace.IsLeaf },
            };
            return d;
        }

        /// <summary>
        /// Converts ViewModel EmployeePlace to an EmployeePlace.
        /// </summary>
        /// <param name="xEmployeePlace">EmployeePlace</param>
        /// <param name="xModel">ViewModel</param>
        /// <returns>EmployeePlace</returns>
        public CEmployeePlace ConvertViewModelToEmployeePlace(CEmployeePlace xEmployeePlace, ViewModel xModel)
        {
            if (xEmployeePlace == null) return null;
            // Only Code, IsIdle and Name are copied; ID, parent and other fields keep their
            // current values. A missing Code becomes 0, "15" becomes 15, and non-numeric text
            // throws FormatException.
            xEmployeePlace.Code = long.Parse($"{xModel["Code"] ?? 0}");
            // Convert.ToBoolean on the text accepts "True" or "false" in any case; values such as
            // "1" throw FormatException.
            xEmployeePlace.IsIdle = Convert.ToBoolean($"{xModel["IsIdle"] ?? false}");
            xEmployeePlace.Name = $"{xModel["Name"] ?? ""}";
            return xEmployeePlace;
        }

        public IList<CValueSelection> GetValueSelections(CBaseItem xBaseItem)
        {
            return CValueSelection.GetList(xBaseItem).Cast<CValueSelection>().ToList();
        }

        public Task<CValueSelection> GetValueSelection(int xID)
        {
            // ID 0 returns a new unsaved selection without touching storage.
            return xID == 0 ? Task.FromResult(new CValueSelection()) : CValueSelection.GetAsync<CValueSelection>(xID);
        }

        /// <summary>
        /// To get value selections for dynamic elements
        /// </summary>
        public async Task<IList<CValueSelection>> GetValueSelectionByBaseItemForDataSource(int xBaseItemID) {

            // Each row from Get2ItemList is an object array holding the value at index 0 and the
            // title at index 1; for example, a row {3, "A"} becomes Value 3, Title "A". Values
            // that are not integers throw on conversion.
            return CValueSelection.Get2ItemList(await this.GetBaseItem(xBaseItemID),false)?.Cast<object[]>()?.Select(s => new CValueSelection { Value = Convert.ToInt32($"{s[0]}"), Title = $"{s[1]}" })?.ToList();
        }


        public async Task DeleteValueSelection(int xID)
        {
            var valueSelection = await this.GetValueSelection(xID);
            // Throws with a fixed message when no selection was returned.
            if (valueSelection == null) throw new Exception("انتخاب آیتم پایه پيدا نشد");
            await valueSelection?.DeleteAsync();
        }

        public CValueSelection SaveValueSelection(CValueSelection xValueSelection)
        {
            EValueSelectionError error;
            // Validation runs before the save; any non-zero error code is turned into its message
            // and thrown, so an invalid selection is never saved.
            if ((error = (EValueSelectionError)xValueSelection?.Validate()) != 0)
            {
                throw new Exception(CValueSelection.GetErrorMessage(error));
            }

            if (xValueSelection == null) return null;
            xValueSelection.Save();
            return xValueSelection;
        }

        /// <summary>
        /// Converts ViewModel ValueSelection to a ValueSelection.
        /// </summary>
        /// <param name="xValueSelction">ValueSelection</param>
        /// <param name="xModel">ViewModel</param>
        /// <returns>ValueSelection</returns>
        public async Task<CValueSelection> ConvertViewModelToValueSelection(CValueSelection xValueSelction, ViewModel xModel)
        {
            if (xValueSelction == null) return null;
            // ID is also taken from the model. A missing ID or Value becomes 0, and a missing
            // Title stays null.
            xValueSelction.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");
            xValueSelction.Value = Convert.ToInt32($"{xModel["Value"] ?? 0}");
            xValueSelction.Title = xModel["Title"]?.ToString();

            // BaseItem is replaced only when the model entry is a JsonElement, as System.Text.Json
            // produces for untyped values. That element is read as a ViewModel and its ID loads
            // the base item. Otherwise the existing BaseItem is kept.
            if (xModel["BaseItem"] is JsonElement jBaseItem &&
                System.Text.Json.JsonSerializer.Deserialize<ViewModel>(jBaseItem) is { } vmBaseItem)
                xValueSelction.BaseItem = await CPersistable.GetAsync<CBaseItem>(Convert.ToInt32($"{vmBaseItem["ID"] ?? 0}"));

            return xValueSelction;
        }

        /// <summary>
        /// Converts ValueSelection to a ViewModel.
        /// </summary>
        /// <param name="xValueSelection">ValueSelection</param>
        /// <param name="GetRelatedBaseItem">GetVmBaseItem</param>
        /// <returns>ViewModel</returns>
        public ViewModel ConvertValueSelectionToViewModel(CValueSelection xValueSelection, bool GetRelatedBaseItem = true)
        {
            if (xValueSelection == null) return null;
            ViewModel d = new()
            {
                { "ID", xValueSelection.ID },
                { "Title", xValueSelection.Title },
                { "Value", xValueSelection.Value },
                { "BaseItem", GetRelatedBaseItem ? ConvertBaseItemToViewModel(xValueSelection.BaseItem) : null },
                { "FullTitle", xValueSelection.FullTitle },
                { "ObjVer", xValueSelection.ObjVer },
            };
            return d;
        }

        /// <summary>
        /// Fetchs a list of all BaseItem function guides
        /// </summary>
        /// <returns>BaseItem function guides</returns>
        public IList<BaseItemFunctionGuide> GetBaseItemFunctionGuide()
        {
            return BaseItemFunctionGuide.GetList();
        }

        /// <summary>
        /// Converts BaseItemFunctionGuide to a ViewModel.
        /// </summary>
        /// <param name="xFunctionGuide">BaseItemFunctionGuide</param>
        /// <returns>ViewModel</returns>
        public ViewModel ConvertFunctionGuideToViewModel(BaseItemFunctionGuide xFunctionGuide)
        {
            ViewModel d = new()
            {
                { "ID", xFunctionGuide?.ID },
                { "Title", xFunctionGuide?.Title },
                { "Description", xFunctionGuide?.Description },
                { "ParamDescription", string.Join("<br>", xFunctionGuide?.ParamDescription) },
                { "Instance", xFunctionGuide?.Instance },
            };
            return d;
        }

        /// <summary>
        /// Fetches a list of all InsureJobs.
        /// </summary>
        /// <returns>InsureJobs</returns>
        public IList<CInsureJob> GetInsureJobs()
        {
            return CInsureJob.GetList();
        }

        /// <summary>
        /// Converts InsureJob to a ViewModel.
        /// </summary>
        /// <param name="xInsureJob">InsureJob</param>
        /// <returns>ViewModel</returns>
        public ViewModel ConvertInsureJobToViewModel(CInsureJob xInsureJob)
        {
            if (xInsureJob == null) return null;
            ViewModel d = new()
            {
                { "ID", xInsureJob.ID },
                { "Dsc", xInsureJob.Dsc },
                { "Code", xInsureJob.Code },
            };
            return d;
        }

        /// <summary>
        /// Converts WageDebtGroup to a ViewModel.
        /// </summary>
        /// <returns>ViewModel</returns>
        public ViewModel ConvertDebtGroupToViewModel(CWageDebtGroup xDebtGroup)
        {
            if (xDebtGroup == null) return null;
            ViewModel d = new()
            {
                { "ID", xDebtGroup.ID },
                { "Title", xDebtGroup.Title },
                { "IsActive", xDebtGroup.IsActive },
            };
            return d;
        }

        /// <summary>
        /// Fetches a list of all Base Items Of Current Wage Cycle
        /// </summary>
        /// <returns>BaseItems</returns>
        public IList<CBaseItem> GetNonCalculativeBaseItemsOfCurrentWageCycle(bool xEditableOnly = true)
        {

            // Returns the items of the current wage cycle, ordered by member display order;
            // xEditableOnly passes straight through to the helper.
            return CBaseItemHelper.GetWageCycleItemsList(CHumanMgr.Instance().CurrentWageCycle, xEditableOnly, EBaseItemOrder.ByMemberDisplayOrder, false, false);

        }

        // To store replaced values in the current wage cycle
        public async Task SaveReplaceValues(ViewModel xModel) {

            // Convert.ToInt32 turns a missing (null) bound into 0, and 0 means that end of the
            // personnel code range is left open.
            int startNo = Convert.ToInt32(xModel["StartPersonnelCode"]?.ToString());
            int endNo = Convert.ToInt32(xModel["EndPersonnelCode"]?.ToString());
            int baseItemID = Convert.ToInt32(xModel["BaseItemID"]?.ToString());
            string newExpression = xModel["Expression"]?.ToString();

            var baseItem = await GetBaseItem(baseItemID);

            // Builds a readable description of the replacement from the current cycle and document
            // titles, appending only the parts given. For example, start 100 with end 0 appends
            // only the start fragment.
            string cnd = CHumanMgr.Instance().CurrentWageCycleTitle + " " + CHumanMgr.Instance().CurrentWageDocTitle;
            if(startNo!=0) cnd = cnd + " از شماره پرسنلي " + startNo.ToString();
            if(endNo!=0) cnd = cnd + " تا شماره پرسنلي " + endNo.ToString();
            if (baseItem!=null) cnd = cnd + " آيتم حقوقي " + baseItem.Title;
            if (newExpression!=null) cnd = cnd + " مقدار جديد: " + newExpression;

            CWageCycle wageCycle = CHumanMgr.Instance().CurrentWageCycle;
            // The range, base item, new expression and description all go to the current wage
            // cycle, which carries out the replacement.
            wageCycle.ReplaceValues(startNo, endNo, baseItem, newExpression, cnd);

            return;

        }

        // Convert WageParam  to a ViewModel.
        public ViewModel ConvertWageParamToViewModel(WageParam xWageParam)
        {
            if (xWageParam == null) return null;
            ViewModel d = new()
            {
                { "ID", xWageParam.ID },
                { "IsActive", xWageParam.IsActive },
                { "ExtraVals", xWageParam.ExtraVals },
                { "ExtraValsObject", xWageParam.ExtraValsObject },
                { "Key", xWageParam.Key },
                { "Index", xWageParam.Index },
                { "Value", xWageParam.Value },
                { "IndexValue", xWageParam.IndexValue },
                { "BriefValue", xWageParam.BriefValue },
                { "ObjVer", xWageParam.ObjVer },
            };
            return d;
        }

        /// <summary>
        /// Fetches Wage parameters list
        /// </summary>
        public IList<WageParam> GetWageParams(ETaxParam xTaxParam)
        {
            return WageParam.GetParamList(xTaxParam);
        }

        /// <summary>
        /// Fetches an Wage parameter
        /// </summary>
        public Task<WageParam> GetWageParam(int xID)
        {
            return xID == 0 ? Task.FromResult(new WageParam()) : WageParam.GetAsync<WageParam>(xID);
        }

        public ViewModel ConvertWageReportToViewModel(CWageReport xWageReport, bool xForList = true)
        {
            if (xWageReport == null) return null;
            // A paper kind of 0 gets an empty title; any other value is shown by its enum name.
            var paperKind = (int)xWageReport.PaperKind2;

            var vm = new ViewModel
            {
                { "ID", xWageReport?.ID },
                { "Name", xWageReport?.Name },
                { "WageDoc", ConvertWageDocToViewModel(xWageReport?.WageDoc) },
                { "AllGroups", xWageReport?.AllGroups },
                { "Landscape", xWageReport?.Landscape },
                { "PaperKind2", paperKind },
                { "PaperKind2Title", paperKind==0?"":$"{xWageReport?.PaperKind2}" },
            };

            // List views receive only summary keys; FontSize and converted Columns are added only
            // for the single-report view.
            if (!xForList)
            {
                vm["FontSize"] = xWageReport?.FontSize ?? default;
                vm["Columns"] = xWageReport?.Columns?.Select(s => ConvertWageReportColumnToViewModel(s))?.ToList();
            }

            return vm;
        }

        /// <summary>
        /// Fetches Wage reports list
        /// </summary>
        /// <returns>WageReport</returns>
        public IList<CWageReport> GetWageReports()
        {
            // Only reports of the current wage document are listed.
            return CWageReport.GetList(CHumanMgr.Instance().CurrentWageDoc).Cast<CWageReport>().ToList();
        }

        /// <summary>
        /// Fetches an Wage report
        /// </summary>
        public Task<CWageReport> GetWageReport(int xID)
        {
            // ID 0 returns CWageReport.New() rather than a lookup.
            return xID == 0 ? Task.FromResult(CWageReport.New()) : CWageReport.GetXAsync<CWageReport>(xID);
        }

        public async Task<bool> DeleteWageReport(int xID)
        {
            // Goes through GetWageReport, so it returns false only when a non-zero ID finds
            // nothing.
            var report = await GetWageReport(xID);
            if (report == null) return false;
            report.Delete();
            return true;
        }

        public ViewModel ConvertWageReportColumnToViewModel(CWageReportColumn xItem)
        {

            if (xItem == null) return null;

            // Column types, with all groups and due items, are fetched on the first call and then
            // reused from the field for later calls on this instance.
            columnTypes = columnTypes == null ? this.GetEmployeeColumnTypes(true, true) : columnTypes;

            // VarNameObj's Value is the Value of the column type whose Text equals VarName, or ""
            // when none matches.
            var varNameObj = columnTypes?.FirstOrDefault(w => w.Text?.Equals(xItem?.VarName) ?? false)?.Value ?? "";

            ViewModel d = new()
            {
                { "ID", xItem?.ID },
                { "VarName", xItem?.VarName },
                { "VarNameObj", new ViewModel { { "Text", xItem?.VarName }, { "Value", varNameObj } } },
                { "Formula", xItem?.Formula },
                { "Expression", xItem?.Expression },
                { "Width", xItem?.Width },
                { "TempResult", xItem?.TempResult },
                { "IsText", xItem?.IsText },
                { "Title", xItem?.Title },
                { "OrderNo", xItem?.OrderNo },
                { "HasSum", xItem?.HasSum },
                { "Visible", xItem?.Visible },
            };
            return d;
        }
        /// <summary>
        /// Combines employee column types with either all base item column types (xAllGroups) or
        /// those of the current wage cycle.
        /// </summary>
        public IList<TextValue> GetEmployeeColumnTypes(bool xAllGroups, bool xWithDueItems = false)
        {

            List<TextValue> cList = new();
            cList.AddRange(CHumanMgr.Instance().GetEmployeeColumnTypes(xWithDueItems));
            cList.AddRange(xAllGroups ? CBaseItem.GetColumnTypes() : CHumanMgr.Instance().CurrentWageCycle?.GetColumnTypes());
            // Sorts by Value compared as strings, so numeric values order by text: "10" comes
            // before "9".
            cList.Sort(delegate (TextValue tv1, TextValue tv2)
            {
                return Convert.ToString(tv1.Value).CompareTo(Convert.ToString(tv2.Value));
            });
            // The fixed entry is inserted after sorting so it always stays first in the list.
            cList.Insert(0, new TextValue("", "فرمول"));
            return cList;
        }

        public CWageReport CreateDefaultWageReport(string xTitle, bool xDesignPerMonth, bool xAllGroups)
        {
            return CWageReport.CreateDefaultReport(xTitle, xDesignPerMonth, xAllGroups);
        }

        public CWageReport SaveWageReport(CWageReport xWageReport)
        {
            // A report for all groups is bound to the current wage document; any other report is
            // saved with no document.
            xWageReport.WageDoc = xWageReport.AllGroups ? CHumanMgr.Instance().CurrentWageDoc : null;
            // Select is lazy, and ToList is what forces Validate to run on each column before
            // saving; the resulting list is discarded.
            xWageReport.Columns?.Select(s => { s?.Validate(); return s; })?.ToList();
            xWageReport.Save();
            return xWageReport;
        }

        /// <summary>
        /// Gets the temporary key that is needed for fetching combobox items asynchroniously.
        /// </summary>
        /// <param name="xLookupInfo">LookupInfo</param>
        /// <returns>Temp Key</returns>
        public string GetRelatedKeyToFactory(LookupInfo xLookupInfo)
        {
            // Returns "" when there is no factory. Otherwise the kernel repository is asked first
            // and the person repository second, and the first non-empty key wins.
            if (xLookupInfo?.Factory == null) return "";
            string key = "";
            key = _kernelRepository.GetRelatedKeyToFactory(xLookupInfo); if (!key.Empty()) return key;
            key = _personRepository.GetRelatedKeyToFactory(xLookupInfo); if (!key.Empty()) return key;
            return key;
        }

        /// <summary>
        /// Fetches a list of all WageDisks.
        /// </summary>
        /// <returns>WageDisks</returns>
        public IEnumerable<CWageDisk> GetWageDisks()
        {
            return CWageDisk.GetList();
        }

        /// <summary>
        /// Fetches a WageDisk, or a new one if xID is 0.
        /// </summary>
        /// <param name="xID">ID</param>
        /// <returns>WageDisk</returns>
        public Task<CWageDisk> GetWageDisk(int xID)
        {
            // ID 0 returns a new unsaved disk.
            return xID == 0 ? Task.FromResult(CWageDisk.New()) : CWageDisk.GetXAsync<CWageDisk>(xID);
        }

        /// <summary>
        /// Deletes a WageDisk.
        /// </summary>
        /// <param name="xId">ID</param>
        /// <returns>IsSuccess</returns>
        public async Task<bool> DeleteWageDisk(int xId)
        {
            // Loads directly instead of through GetWageDisk, so ID 0 finds no disk and the method
            // returns false.
            var disk = await CWageDisk.GetAsync<CWageDisk>(xId);
            if (disk == null) return false;
            await disk?.DeleteAsync();
            return true;
        }

        /// <summary>
        /// Converts WageDiskColumn to a ViewModel.
        /// </summary>
        /// <param name="xItem">WageDiskColumn</param>
        /// <returns>ViewModel</returns>
        public ViewModel ConvertWageDiskColumnToViewModel(CWageDiskColumn xItem)
        {
            if (xItem == null) return null;
            ViewModel d = new()
            {
                { "ID", xItem.ID },
                { "Title", xItem.Title },
                { "VarName", xItem.VarName },
                { "VarNameObj", new ViewModel { { "Text", xItem?.VarName }, { "Value", xItem.Title } } },
                { "Width", xItem.Width },
                { "OrderNo", xItem.OrderNo },
            };
            return d;
        }
    }
}
