/*
 * Connects web view models to payroll domain objects: employee groups, monthly wage documents,
 * base items with their value selections, and bank-file report rows. Reads are passed to static
 * helpers on the domain types or to CPersistable. An ID of 0 generally means "build a new unsaved
 * object" rather than "load". Convert*ToViewModel methods flatten an object into a keyed
 * ViewModel, and ConvertViewModelTo* methods copy keys back onto an object the caller has already
 * loaded, so a save is load, then convert, then Save*. Several methods read or change the shared
 * current wage cycle reached through CHumanMgr.Instance(), so their results depend on which wage
 * document is current.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Human;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.WebData.Repositories
{
    public partial class HumanRepository : IHumanRepository
    {
        private readonly IPersonRepository _personRepository;
        private readonly IKernelRepository _kernelRepository;
        #region Other Data
        private static IList<TextValue> columnTypes;
        #endregion Other Data

        #region Constructors
        public HumanRepository(IPersonRepository xPersonRepository, IKernelRepository xKernelRepository)
        {
            _personRepository = xPersonRepository;
            _kernelRepository = xKernelRepository;
        }
        #endregion Constructor

        #region EmployeeGroup Methods

        public IList<CEmployeeGroup> GetEmployeeGroups() => CEmployeeGroup.GetPermittedList();
        /// <summary>
        /// An ID of 0 returns a fresh object as an already completed task without touching storage;
        /// any other ID is loaded asynchronously.
        /// </summary>
        public Task<CEmployeeGroup> GetEmployeeGroup(int xId = 0) => ((xId == 0) ?
            Task.FromResult(CEmployeeGroup.New()) : CPersistable.GetAsync<CEmployeeGroup>(xId));
        /// <summary>
        /// Returns false only when the lookup yields null; otherwise it awaits the asynchronous
        /// delete and reports true.
        /// </summary>
        public async Task<bool> DeleteEmployeeGroup(int xId)
        {
            var group = await GetEmployeeGroup(xId);
            if (group != null)
            {
                await group.DeleteAsync();
                return true;
            }
            return false;
        }
        public CEmployeeGroup SaveEmployeeGroup(CEmployeeGroup xEmployeeGroup)
        {
            xEmployeeGroup.Save();
            return xEmployeeGroup;
        }

        /// <summary>
        /// A null group gives a null model. Keys mirror property names so the client can send the
        /// same keys back, although ConvertViewModelToEmployeeGroup reads back only ID, Title, the
        /// two wage item strings and DocKind.
        /// </summary>
        public ViewModel ConvertEmployeeGroupToViewModel(CEmployeeGroup xEmployeeGroup, bool xGetItems = false)
        {
            if (xEmployeeGroup == null)
                return null;
            var xResult = new ViewModel();
            xResult.Add("ID", xEmployeeGroup.ID);
            xResult.Add("IsActive", xEmployeeGroup.IsActive);
            xResult.Add("Title", xEmployeeGroup.Title);
            xResult.Add("DocKind", xEmployeeGroup.DocKind);
            xResult.Add("ExtraVals", xEmployeeGroup.ExtraVals);
            xResult.Add("ExtraValsObject", xEmployeeGroup.ExtraValsObject);
            xResult.Add("ObjVer", xEmployeeGroup.ObjVer);
            xResult.Add("WageExportBaseItems", xEmployeeGroup?.WageExportBaseItems);
            xResult.Add("WageImportBaseItems", xEmployeeGroup?.WageImportBaseItems);
            return xResult;
        }

        public CEmployeeGroup ConvertViewModelToEmployeeGroup(CEmployeeGroup xGroup, ViewModel xModel)
        {
            // Interpolating first turns any value into text for Convert.ToInt32. A missing ID
            // becomes "0" and so 0, while non-numeric text throws FormatException.
            xGroup.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");
            // Interpolation turns a null entry into "", so normalization never receives null; the
            // trailing ?? "" covers a null result from the normalization call itself.
            xGroup.Title = $"{xModel["Title"]}".CalrenorPersianCharNormalization() ?? "";
            xGroup.WageExportBaseItems = $"{xModel["WageExportBaseItems"]}".CalrenorPersianCharNormalization() ?? "";
            xGroup.WageImportBaseItems = $"{xModel["WageImportBaseItems"]}".CalrenorPersianCharNormalization() ?? "";

            // DocKind is applied only when the access manager marks it visible. Even then, a
            // missing DocKind key keeps the group's current value.
            if (AccessMgr.Instance().DocKindVisible)
                xGroup.DocKind = (EDocKind)(xModel["DocKind"] != null ? Convert.ToInt32($"{xModel["DocKind"] ?? 0}") : (int)xGroup.DocKind);
            return xGroup;
        }
        #endregion EmployeeGroup Methods

        #region WageDoc Methods

        public IList<CWageDoc> GetWageDocs(bool noDiffList = false) => noDiffList ? CWageDoc.GetNoDiffList() : CWageDoc.GetList();

        /// <summary>
        /// For ID 0 the WageDoc rows are counted, and the new document is told whether it is the
        /// first one. For example, an empty table gives count 0 and passes true. A null result list
        /// leaves count null, and null == 0 is false, so false is passed.
        /// </summary>
        public async Task<CWageDoc> GetWageDoc(int xId)
        {
            if (xId == 0)
            {
                var wageDocList = await CPersistable.GetSqlListAsync<int>("select count(*) From WageDoc");
                var count = wageDocList?.FirstOrDefault();
                return CWageDoc.GetNewWageDoc(count == 0);
            }
            return await CPersistable.GetAsync<CWageDoc>(xId);
        }

        public CWageDoc GetLastWageDoc() => CWageDoc.GetLast();

        public CWageDoc GetFirstWageDoc() => CWageDoc.GetFirst();

        /// <summary>
        /// The checks run in order: a null lookup returns false, then the current month is refused,
        /// then a document that is not Editable is refused. Only after all three is the synchronous
        /// Delete called. Both refusals throw rather than return false.
        /// </summary>
        public async Task<bool> DeleteWageDoc(int xId)
        {
            var wageDoc = await GetWageDoc(xId);
            if (wageDoc == null)
                return false;
            if (CHumanMgr.Instance().CurrentWageDoc?.ID == wageDoc.ID)
                throw new Exception("ماه جاري قابل حذف نيست");
            if (!wageDoc.Editable)
                throw new Exception("به دليل صدور سند حسابداري يا بسته بودن اطلاعات، ماه انتخاب شده قابل حذف نيست");
            wageDoc.Delete();
            return true;
        }

        public CWageDoc SaveWageDoc(CWageDoc xWageDoc)
        {
            // Validate runs before Save, and its result, if any, is not read here.
            xWageDoc.Validate();
            xWageDoc.Save();
            return xWageDoc;
        }

        /// <summary>
        /// On success this changes the wage document of the shared current wage cycle, so it
        /// affects every later call that works from the current cycle. ID 0 installs a newly built
        /// document.
        /// </summary>
        public async Task<CWageDoc> SetCurrentWageDoc(int xID)
        {
            var wageDoc = await GetWageDoc(xID);

            if (wageDoc == null)
                return null;

            CHumanMgr.Instance().CurrentWageCycle.WageDoc = wageDoc;
            return wageDoc;
        }

        public CWageDoc GetCurrentWageDoc() => CHumanMgr.Instance().CurrentWageDoc;

        /// <summary>
        /// Requires CurrentWageDoc to be set, because its Year picks the year searched; the same
        /// holds for GetLastMonthOfYear.
        /// </summary>
        public CWageDoc GetFirstMonthOfYear() => CWageDoc.GetFirstMonthOfYear(CHumanMgr.Instance().CurrentWageDoc.Year);

        public CWageDoc GetLastMonthOfYear() => CWageDoc.GetLastMonthOfYear(CHumanMgr.Instance().CurrentWageDoc.Year);

        public ViewModel ConvertWageDocToViewModel(CWageDoc xWageDoc)
        {
            if (xWageDoc == null)
                return null;
            var xResult = new ViewModel();
            xResult.Add("ID", xWageDoc.ID);
            xResult.Add("IsDiff", xWageDoc.IsDiff);
            xResult.Add("Year", xWageDoc.Year);
            xResult.Add("Month", xWageDoc.Month);
            xResult.Add("MonthTitle", xWageDoc.MonthTitle);
            xResult.Add("YearMonth", xWageDoc.YearMonth);
            xResult.Add("Title", xWageDoc.Title);
            xResult.Add("HasDiff", xWageDoc.HasDiff);
            xResult.Add("StartDate", xWageDoc.StartDate);
            xResult.Add("EndDate", xWageDoc.EndDate);
            xResult.Add("SmallTitle", xWageDoc.SmallTitle);
            return xResult;
        }

        /// <summary>
        /// Unlike ID, Year and Month have no fallback. A missing key interpolates to "" and
        /// Convert.ToInt32 throws. Month is cast to EMonth without a range check.
        /// </summary>
        public CWageDoc ConvertViewModelToWageDoc(CWageDoc xWageDoc, ViewModel xModel)
        {
            if (xWageDoc == null)
                throw new NullReferenceException("CWageDoc Is Null");

            xWageDoc.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");
            xWageDoc.Year = Convert.ToInt32($"{xModel["Year"]}");
            xWageDoc.Month = (EMonth)Convert.ToInt32($"{xModel["Month"]}");
            return xWageDoc;
        }

        public bool CreateNewDiff() => CWageDoc.SaveNewDiffInLastMonth();
        #endregion WageDoc Methods

        #region BaseItem Methods

        /// <summary>
        /// The flags are checked in a fixed order. xNonCalculative wins over xAllFishItems, which
        /// wins over xForReadFile, and xAllFishItems ignores the order argument. An order of 0
        /// means a different default per branch: display order for the non-calculative list,
        /// VarName for the general list. For example, (true, true) returns the non-calculative list
        /// by display order and ignores the read-file filter.
        /// </summary>
        public IList<CBaseItem> GetBaseItems(bool xForReadFile = false, bool xNonCalculative = false, bool xAllFishItems = false,
            int xBaseItemOrder = 0)
        {
            if (xNonCalculative)
                return CBaseItemHelper.GetNonCalculativeList(xBaseItemOrder == 0 ? EBaseItemOrder.byDisplayOrder : (EBaseItemOrder)xBaseItemOrder);

            if (xAllFishItems)
                return CBaseItemHelper.GetAllFishItems();

            var xList = CBaseItemHelper.GetList(xBaseItemOrder == 0 ? EBaseItemOrder.byVarName : (EBaseItemOrder)xBaseItemOrder);

            // For file reading, only FromFile, Calculative and Group items are kept. A null list
            // stays null through the ?. operator.
            if (xForReadFile)
                return xList?.Where(item => item.ItemType == EItemType.FromFile || item.ItemType == EItemType.Calculative || item.ItemType == EItemType.Group)
                    .Select(a => a).ToList();
            else
                return xList;
        }

        public IList<CBaseItem> GetDefaultBaseItems() => CHumanMgr.GetDefaultBaseItems();

        public Task<CBaseItem> GetBaseItem(int xId) => ((xId == 0) ?
            Task.FromResult(CBaseItem.New()) : CPersistable.GetAsync<CBaseItem>(xId));

        /// <summary>
        /// Returns null without a lookup when CalrenorOther.Empty reports the name as empty.
        /// </summary>
        public CBaseItem GetBaseItemByVarName(string xVarName) => !CalrenorOther.Empty(xVarName) ?
            CBaseItemHelper.GetItem(xVarName) : null;

        public async Task<bool> DeleteBaseItem(int xId)
        {
            var baseItem = await GetBaseItem(xId);
            if (baseItem == null)
                return false;

            baseItem.Delete();

            return true;
        }

        /// <summary>
        /// Validate returns a code that is cast to EBaseItemError. Any code other than NoError
        /// throws with the matching message before anything is saved. After saving, CHumanMgr is
        /// notified that wage items changed. The item is then attached to the current wage cycle,
        /// and the cycle is saved only when the item was not already in it.
        /// </summary>
        public CBaseItem SaveBaseItem(CBaseItem xBaseItem)
        {
            var error = (EBaseItemError)xBaseItem.Validate();
            if (error != EBaseItemError.NoError)
                throw new Exception(CBaseItem.GetErrorMessage(error));
            xBaseItem.Save();

            CHumanMgr.WageItemsModified();
            var cycle = CHumanMgr.Instance().CurrentWageCycle;
            if (cycle != null)
            {
                // The cycle is replaced by the result of GetWithBaseItems before its BaseItems are
                // searched by ID.
                cycle = cycle.GetWithBaseItems();
                if (!cycle.BaseItems.Any(x => x.ID == xBaseItem.ID))
                {
                    cycle.AddBaseItem(xBaseItem);
                    cycle.Save();
                }
            }

            return xBaseItem;
        }

        /// <summary>
        /// Handles a combined request where both parts are optional. "BaseItem", when it is a JSON
        /// element, is converted and saved through SaveBaseItem, so validation and cycle attachment
        /// apply. "ValueSelections", when it is an array, is synchronised with storage. The
        /// response holds only the keys whose part was processed, each rebuilt from saved state.
        /// </summary>
        public async Task<ViewModel> SaveBaseItemWithValueSelection(int baseItemId, ViewModel xModel)
        {
            var responseViewModel = new ViewModel();

            var xBaseItem = await GetBaseItem(baseItemId);
            if (xBaseItem == null)
            {
                throw new Exception("آیتم پایه پیدا نشد");
            }

            if (xModel["BaseItem"] is System.Text.Json.JsonElement jBaseItem
                && System.Text.Json.JsonSerializer.Deserialize<ViewModel>(jBaseItem) is ViewModel vmBaseItem)
            {
                ConvertViewModelToBaseItem(xBaseItem, vmBaseItem);
                SaveBaseItem(xBaseItem);
                responseViewModel.Add("BaseItem", ConvertBaseItemToViewModel(xBaseItem));
            }
            if (xModel["ValueSelections"] is System.Text.Json.JsonElement jValueSelectionToRemove
                && System.Text.Json.JsonSerializer.Deserialize<ViewModel[]>(jValueSelectionToRemove) is ViewModel[] vmValueSelections)
            {
                // Removal only applies to an existing base item. Existing IDs that were not
                // received are deleted. For example, existing 3, 5 and 7 with received 0 and 5
                // deletes 3 and 7; the new entry with ID 0 never matches an existing ID.
                if(baseItemId !=0)
                {
                    var existingValueSelections = GetValueSelections(xBaseItem);
                    var existingIds = existingValueSelections.Select(item => item.ID).ToArray();
                    // Here each received entry must carry an ID, because there is no ?? 0
                    // fallback; ID 0 marks an entry that is new.
                    var receivedIds = vmValueSelections?.Select(s => Convert.ToInt32($"{s["ID"]}"))?.ToArray();
                    var toDeleteIds = existingIds.Except(receivedIds).ToArray();

                    foreach (var id in toDeleteIds)
                    {
                        await DeleteValueSelection(id);
                    }
                }
                // Deletions finish before any create or update, so a removed selection is never
                // rewritten in the same request.
                foreach (var viewModel in vmValueSelections)
                {
                    var id = Convert.ToInt32($"{viewModel["ID"] ?? 0}");
                    if(id==0)
                    {
                        var valueSelection = await GetValueSelection(id);
                        await ConvertViewModelToValueSelection(valueSelection, viewModel);
                        // The parent is set only when the converted model did not already supply
                        // one, linking new selections to this base item.
                        if (valueSelection.BaseItem == null)
                        {
                            valueSelection.BaseItem = xBaseItem;
                        }
                        SaveValueSelection(valueSelection);
                    }
                    else
                    {
                        var oldValueSelection = await GetValueSelection(id);
                        await ConvertViewModelToValueSelection(oldValueSelection, viewModel);
                        // Existing selections are saved only when IsDirty reports a change, which
                        // avoids writes for untouched rows.
                        if (oldValueSelection.IsDirty(false, true))
                        {
                            SaveValueSelection(oldValueSelection);
                        }
                    }
                }
                // The list is reloaded after all changes so the response reflects deletions and
                // new IDs.
                var valueSelections = GetValueSelections(xBaseItem);
                responseViewModel.Add("ValueSelections", valueSelections.Select(i => ConvertValueSelectionToViewModel(i, true)));
            }
            return responseViewModel;
        }

        public async Task<ViewModel> ChangeBaseItemOrder(int xId1, int xId2)
        {
            // The swap happens first, and both items are then reloaded so the response carries
            // their new DisplayOrder values.
            CBaseItem.SwapDisplayOrder(xId1, xId2);

            var currentBaseItem = await GetBaseItem(xId1);
            var secondaryBaseItem = await GetBaseItem(xId2);
            return new ViewModel()
            {
                { "current", new ViewModel { { "ID", currentBaseItem.ID }, { "DisplayOrder", currentBaseItem.DisplayOrder } } },
                { "secondary", new ViewModel { { "ID", secondaryBaseItem.ID }, { "DisplayOrder", secondaryBaseItem.DisplayOrder } } }
            };
        }

        public void SaveDefaultBaseItems(string[] xModel)
        {
            var defBaseItems = new List<CBaseItem>(CHumanMgr.GetDefaultBaseItems());
            // Only default items whose VarName appears in the request are used; unknown names are
            // ignored.
            var selBaseItems = defBaseItems.Where(item => xModel.Contains(item.VarName)).ToList();

            foreach (var item in selBaseItems)
            {
                // The maximum display order is read again for each item, after the previous item's
                // Save, so each selected item is placed after the current maximum.
                item.DisplayOrder = CBaseItem.GetMaxDisplayOrder() + 1;
                item.Save();
            }

            // Unlike SaveBaseItem, every selected item is added without a membership check, and
            // the cycle is saved even when nothing was selected.
            var cycle = CHumanMgr.Instance().CurrentWageCycle;
            if (cycle != null)
            {
                cycle = cycle.GetWithBaseItems();
                foreach (var item in selBaseItems)
                    cycle.AddBaseItem(item);

                cycle.Save();
            }
        }

        public ViewModel ConvertBaseItemToViewModel(CBaseItem xBaseItem)
        {
            if (xBaseItem == null)
                return null;
            var xResult = new ViewModel();
            xResult.Add("ID", xBaseItem.ID);
            xResult.Add("VarName", xBaseItem.VarName);
            xResult.Add("DisplayOrder", xBaseItem.DisplayOrder);
            xResult.Add("Title", xBaseItem.Title);
            xResult.Add("FullTitle", xBaseItem.FullTitle);
            xResult.Add("ItemType", xBaseItem.ItemType);
            xResult.Add("ItemTypeTitle", xBaseItem.ItemTypeTitle);
            xResult.Add("BillDisplay", xBaseItem.BillDisplay);
            xResult.Add("BillDisplayTitle", xBaseItem.BillDisplayTitle);
            xResult.Add("MinValue", xBaseItem.MinValue);
            xResult.Add("MaxValue", xBaseItem.MaxValue);
            xResult.Add("DefaultValue", xBaseItem.DefaultValue);
            xResult.Add("HasSum", xBaseItem.HasSum);
            xResult.Add("Required", xBaseItem.Required);
            xResult.Add("Visible", xBaseItem.Visible);
            // Tag is exposed as a bool, matching how ConvertViewModelToBaseItem reads it back.
            xResult.Add("Tag", Convert.ToBoolean(xBaseItem.Tag));
            xResult.Add("ValueIndex", xBaseItem.ValueIndex);
            // Nested selections use false for the second argument, whereas
            // SaveBaseItemWithValueSelection responds with true.
            xResult.Add("ValueSelections", xBaseItem.ValueSelections?.Select(s => ConvertValueSelectionToViewModel(s, false)).ToList());
            return xResult;
        }

        /// <summary>
        /// VarName, Title and FullTitle are read with ToString, so those keys are expected to be
        /// present. MinValue, MaxValue and DefaultValue have no fallback and throw on a missing
        /// value. ValueIndex and ValueSelections are not read back here.
        /// </summary>
        public CBaseItem ConvertViewModelToBaseItem(CBaseItem xBaseItem, ViewModel xModel)
        {
            if (xBaseItem == null)
                throw new NullReferenceException("CBaseItem is Null");

            xBaseItem.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");
            xBaseItem.VarName = xModel["VarName"].ToString();
            xBaseItem.DisplayOrder = Convert.ToInt32($"{xModel["DisplayOrder"] ?? 0}");
            xBaseItem.Title = xModel["Title"].ToString();
            xBaseItem.FullTitle = xModel["FullTitle"].ToString();
            xBaseItem.ItemType = (EItemType)Convert.ToInt32($"{xModel["ItemType"] ?? 0}");
            xBaseItem.BillDisplay = (EBillDisplay)Convert.ToInt32($"{xModel["BillDisplay"] ?? 0}");
            xBaseItem.MinValue = Convert.ToInt32($"{xModel["MinValue"]}");
            xBaseItem.MaxValue = Convert.ToInt32($"{xModel["MaxValue"]}");
            xBaseItem.DefaultValue = Convert.ToInt32($"{xModel["DefaultValue"]}");
            xBaseItem.HasSum = Convert.ToBoolean($"{xModel["HasSum"] ?? false}");
            xBaseItem.Required = Convert.ToBoolean($"{xModel["Required"] ?? false}");
            xBaseItem.Visible = Convert.ToBoolean($"{xModel["Visible"] ?? false}");
            xBaseItem.Tag = Convert.ToBoolean($"{xModel["Tag"] ?? false}");
            return xBaseItem;
        }

        public IList<CBaseItem> GetBaseItemsGuide() => CBaseItemHelper.GetCurrentCycleList(false,
            EBaseItemOrder.byDisplayOrder, false, false);

        public IList<CBaseItem> GetAllBaseItemsGuide() => CBaseItemHelper.GetList(EBaseItemOrder.byDisplayOrder);

        public Task<IList<CBaseItem>> GetCalculativeBaseItems()
        {
            // The query text embeds the current cycle's ID and the integer value of Calculative.
            // It returns only calculative items that belong to that cycle, sorted by VarName.
            var hql = "select i from CBaseItem i, CWageCycle wc where wc.ID = " + CHumanMgr.Instance().CurrentWageCycleID +
                " and i in elements(wc.BaseItems) and i.ItemType = " + (int)EItemType.Calculative + " order by i.VarName";
            return CPersistable.GetHqlListAsync<CBaseItem>(hql);
        }

        /// <summary>
        /// The UseEmployeeDoc setting of the shared manager decides the last argument of the cycle
        /// lookup.
        /// </summary>
        public IList<CBaseItem> GetBaseItemsByCurrentEmployeeCycle() => CBaseItemHelper.GetCurrentCycleList(false,
            EBaseItemOrder.byVarName, false, CHumanMgr.Instance().UseEmployeeDoc);

        #endregion WageItem Methods 

        #region Report
        public async Task<IList<CRptBankFile>> GetRptBankFileData(int xStartEmployeeNo, int xEndEmployeeNo,
            int xAccountTypeID, int xBaseItemID, bool xSortByEmployeeNo, string xPlaceIds)
        {
            // An ID of 0 for the account type or the base item passes null, with no lookup, to the
            // report query.
            CAccountType accountType = xAccountTypeID == 0 ? null : await CPersistable.GetAsync<CAccountType>(xAccountTypeID);

            CBaseItem baseItem = xBaseItemID == 0 ? null : await CPersistable.GetAsync<CBaseItem>(xBaseItemID);

            // The place IDs are turned into an IN condition on a "{0}.Place" template, which the
            // report query fills in.
            string placeCnd = Condition.MakeIn("{0}.Place", xPlaceIds);
            var wageCycle = CHumanMgr.Instance()?.CurrentWageCycle;
            return CHumanMgr.Instance().RptBankFileData(baseItem, wageCycle, placeCnd, accountType,
                xStartEmployeeNo, xEndEmployeeNo, xSortByEmployeeNo);
        }

        /// <summary>
        /// A null row gives null; otherwise the row's fields are copied under their own names.
        /// </summary>
        public ViewModel ConvertRptBankFileDataToViewModel(CRptBankFile xRptBankFile)
        {
            if (xRptBankFile == null)
                return null;
            var xResult = new ViewModel();
            xResult.Add("AccountType", xRptBankFile.AccountType);
            xResult.Add("Amount", xRptBankFile.Amount);
            xResult.Add("AccountNo", xRptBankFile.AccountNo);
            xResult.Add("EmployeeNo", xRptBankFile.EmployeeNo);
            xResult.Add("FName", xRptBankFile.FName);
            xResult.Add("FullName", xRptBankFile.FullName);
            xResult.Add("LName", xRptBankFile.LName);
            return xResult;
        }
        #endregion Reports

        #region Etc Methods
        /// <summary>
        /// Always builds a new bank wage file from an empty string; nothing is loaded from storage.
        /// </summary>
        public CBankWageFile GetBankWageFile() => CBankWageFile.New("");
        #endregion Etc Methods
    }
}
