/*
 * Maps between loosely typed ViewModel dictionaries and persisted domain objects for workshops,
 * account types, tax branches and wage document items, and passes saves and deletes on to those
 * objects. Inbound converters read scalar keys by formatting each value as a string and parsing
 * it. Nested references (SubSb, WageCycle, Center, Project, Place, Account) are resolved by
 * deserializing the nested JsonElement into a ViewModel and loading the entity by its ID. Outbound
 * converters build flat ViewModels, with small nested ViewModels for referenced entities. Saving
 * new wage doc items and listing them both go through the current wage cycle from
 * CHumanMgr.Instance(), while imported rows are collected and handed to CWageDocItem.CopyFrom in a
 * single call.
 */
using System;
using System.Threading.Tasks;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.TaxBook;
using Solvorio.Human;
using Solvorio.Common;
using Solvorio.Sale;
using Solvorio.Tree;
using System.Collections.Generic;
using System.Text.Json;
using Solvorio.Purchase;
using Solvorio.Distrib;

namespace Solvorio.WebData.Repositories
{
    public partial class HumanRepository : IHumanRepository
    {
        #region WorkShop

        /// <summary>
        /// Fills the given CWorkShop in place and returns that same instance; a null target returns
        /// null without reading the model.
        /// </summary>
        public async Task<CWorkShop> ConvertViewModelToWorkShop(CWorkShop xWorkShop, ViewModel xModel)
        {
            if (xWorkShop == null)
                return null;

            // Interpolating the value before converting lets boxed numbers and JsonElement numbers
            // parse the same way; a null ID becomes "0" and so 0.
            xWorkShop.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");
            // Interpolation turns a null value into an empty string, so these text fields end up
            // as "" rather than null.
            xWorkShop.WorkShopNo = $"{xModel["WorkShopNo"]}";
            xWorkShop.WorkShopName = $"{xModel["WorkShopName"]}";
            xWorkShop.EmployerName = $"{xModel["EmployerName"]}";
            xWorkShop.WorkShopAddress = $"{xModel["WorkShopAddress"]}";
            xWorkShop.InsurerBranchName = $"{xModel["InsurerBranchName"]}";
            xWorkShop.PeymanNo = $"{xModel["PeymanNo"]}";

            // SubSb is replaced only when the key holds a JsonElement that deserializes to a
            // ViewModel. Any other value, including JSON null (which deserializes to null), leaves
            // the workshop's current SubSb unchanged.
            if (xModel["SubSb"] is JsonElement jsSubsb && JsonSerializer.Deserialize<ViewModel>(jsSubsb) is ViewModel vmSubsb)
                xWorkShop.SubSb = await CPersistable.GetAsync<CSubSb>(Convert.ToInt32($"{vmSubsb["ID"] ?? 0}"));

            return xWorkShop;
        }

        /// <summary>
        /// Validate runs before Save, so an exception from Validate stops the write. A null
        /// argument is returned as null without doing anything.
        /// </summary>
        public CWorkShop SaveWorkShop(CWorkShop xWorkShop)
        {
            xWorkShop?.Validate();
            xWorkShop?.Save();
            return xWorkShop;
        }

        /// <summary>
        /// The ID is resolved through GetWorkShop, and a null result throws instead of silently
        /// doing nothing.
        /// </summary>
        public async Task DeleteWorkShop(int xID)
        {
            CWorkShop workShop = await GetWorkShop(xID);
            if (workShop == null)
                throw new Exception("كارگاه مربوطه پيدا نشد");

            await workShop?.DeleteAsync();
        }
        #endregion
        #region AccountType
        /// <summary>
        /// ID 0 yields a fresh, unsaved CAccountType in an already completed task; any other ID is
        /// loaded through CPersistable.GetAsync.
        /// </summary>
        public Task<CAccountType> GetAccountType(int xId)
            => xId == 0 ? Task.FromResult(new CAccountType()) : CPersistable.GetAsync<CAccountType>(xId);

        public IList<CAccountType> GetAccountTypes()
            => CAccountType.GetList();

        public CAccountType SaveAccountType(CAccountType xAccountType)
        {
            xAccountType?.Validate();
            xAccountType?.Save();
            return xAccountType;
        }

        /// <summary>
        /// The ID is resolved through GetAccountType, so the same ID 0 rule applies; the method
        /// throws only when that lookup yields null.
        /// </summary>
        public async Task DeleteAccountType(int xId)
        {
            CAccountType accountType = await GetAccountType(xId);
            if (accountType == null)
                throw new Exception("حساب بانكي پيدا نشد.");
            await accountType?.DeleteAsync();
        }

        /// <summary>
        /// Builds the four-key shape (ID, Title, CheckAccountLength, Length) that
        /// ConvertViewModelToCAccountType reads back.
        /// </summary>
        public ViewModel ConvertAccountTypeToViewModel(CAccountType xAccountType)
        {
            if (xAccountType == null)
                return null;

            ViewModel vm = new();
            vm.Add("ID", xAccountType.ID);
            vm.Add("Title", xAccountType.Title);
            vm.Add("CheckAccountLength", xAccountType.CheckAccountLength);
            vm.Add("Length", xAccountType.Length);
            return vm;
        }

        /// <summary>
        /// Overwrites all four fields on the given account type and returns the same instance.
        /// </summary>
        public CAccountType ConvertViewModelToCAccountType(CAccountType xAccountType, ViewModel xModel)
        {
            xAccountType.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");
            // The title is passed through CalrenorPersianCharNormalization and falls back to an
            // empty string if that returns null.
            xAccountType.Title = $"{xModel["Title"]}".CalrenorPersianCharNormalization() ?? "";
            // A null flag formats as "False", which converts to false. A JSON boolean formats as
            // "true" or "false", and Convert.ToBoolean accepts either regardless of case.
            xAccountType.CheckAccountLength = Convert.ToBoolean($"{xModel["CheckAccountLength"] ?? false}");
            xAccountType.Length = Convert.ToInt32($"{xModel["Length"] ?? 0}");
            return xAccountType;
        }
        #endregion
        #region TaxBranch

        public IList<CTaxBranch> GetTaxBranches()
            => CTaxBranch.GetList();

        /// <summary>
        /// For ID 0 the new branch is pre-filled with the next code: if the highest stored code is
        /// 12, Code becomes 13. The object is only returned here; it is stored when SaveTaxBranch
        /// is called.
        /// </summary>
        public Task<CTaxBranch> GetTaxBranch(int xID)
             => xID == 0 ? Task.FromResult(new CTaxBranch { Code = CTaxBranch.GetMaxCode() + 1 }) : CPersistable.GetAsync<CTaxBranch>(xID);

        public CTaxBranch SaveTaxBranch(CTaxBranch xTaxBranch)
        {
            xTaxBranch?.Validate();
            xTaxBranch?.Save();

            return xTaxBranch;
        }

        /// <summary>
        /// The ID is resolved through GetTaxBranch, so ID 0 follows that method's new-instance
        /// rule; only a null result throws.
        /// </summary>
        public async Task DeleteTaxBranch(int xID)
        {
            CTaxBranch taxBranch = await GetTaxBranch(xID);
            if (taxBranch == null)
                throw new Exception("شعبه مالياتي پيدا نشد");
            await taxBranch?.DeleteAsync();            
        }

        /// <summary>
        /// SubSb goes out as a nested ViewModel with IsLeaf fixed to true, or as null when unset.
        /// ConvertViewModelToTaxBranch later reads back only that nested ID.
        /// </summary>
        public ViewModel ConvertTaxBranchToViewModel(CTaxBranch xTaxBranch)
        {
            if (xTaxBranch == null)
                return null;

            ViewModel vm = new();
            vm.Add("ID", xTaxBranch.ID);
            vm.Add("Code", xTaxBranch.Code);
            vm.Add("Name", xTaxBranch.Name);
            vm.Add("CodeName", xTaxBranch.CodeName);
            vm.Add("Address", xTaxBranch.Address);
            vm.Add("PostalCode", xTaxBranch.PostalCode);
            vm.Add("Tel", xTaxBranch.Tel);
            vm.Add("SubSb", xTaxBranch?.SubSb == null ? null : new ViewModel
            {
                { "ID", xTaxBranch?.SubSb?.ID },
                { "Code", xTaxBranch?.SubSb?.Code },
                { "CodeName", xTaxBranch?.SubSb?.CodeName },
                { "Name", xTaxBranch?.SubSb?.Name },
                { "IsLeaf", true }
            });
            return vm;
        }

        public async Task<CTaxBranch> ConvertViewModelToTaxBranch(CTaxBranch xTaxBranch, ViewModel xModel)
        {
            if (xTaxBranch == null)
                return null;

            xTaxBranch.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");
            // Unlike the workshop converter, these keys are read with a direct ToString, so each
            // one must be present and non-null. Code must hold integer text, for example "1005"
            // becomes 1005L.
            xTaxBranch.Code = long.Parse(xModel["Code"].ToString());
            xTaxBranch.Name = xModel["Name"].ToString();
            xTaxBranch.Address = xModel["Address"].ToString();
            xTaxBranch.PostalCode = xModel["PostalCode"].ToString();
            xTaxBranch.Tel = xModel["Tel"].ToString();
            // The same JsonElement rule applies as for workshops: only a nested object replaces
            // SubSb.
            if (xModel["SubSb"] is JsonElement jsSubsb && JsonSerializer.Deserialize<ViewModel>(jsSubsb) is ViewModel vmSubsb)
                xTaxBranch.SubSb = await CPersistable.GetAsync<CSubSb>(Convert.ToInt32($"{vmSubsb["ID"] ?? 0}"));
            return xTaxBranch;
        }

        #endregion

        #region WageDocItem
        /// <summary>
        /// A new wage doc item starts with AccountNature set to Receivable; any other ID is loaded
        /// from storage.
        /// </summary>
        public Task<CWageDocItem> GetWageDocItem(int xID)
            => xID == 0 ? Task.FromResult(new CWageDocItem{  AccountNature = EAccountNature.Receivable}) : CPersistable.GetAsync<CWageDocItem>(xID);

        /// <summary>
        /// The list comes from the current wage cycle; when there is no current cycle, the
        /// null-conditional call returns null rather than an empty list.
        /// </summary>
        public IList<CWageDocItem> GetWageDocItems()
            => CHumanMgr.Instance().CurrentWageCycle?.GetDBSortedDocItems();

        /// <summary>
        /// A new item is attached to the current wage cycle and numbered one past that cycle's
        /// highest RowNo (highest 7 gives 8). This runs before Validate and Save so the stored row
        /// carries both values, and it requires a current cycle to exist.
        /// </summary>
        public CWageDocItem SaveWageDocItem(CWageDocItem xWageDocItem)
        {
            if (xWageDocItem.IsNew)
            {
                xWageDocItem.WageCycle = CHumanMgr.Instance().CurrentWageCycle;
                xWageDocItem.RowNo = CHumanMgr.Instance().CurrentWageCycle.GetMaxDocItemRowNo() + 1;

            }
            xWageDocItem?.Validate();
            xWageDocItem?.Save();
            return xWageDocItem;
        }

        public async Task DeleteWageDocItem(int xID)
        {
            CWageDocItem wageDocItem = await GetWageDocItem(xID);
            if (wageDocItem == null)
                throw new Exception("پيدا نشد");
            await wageDocItem?.DeleteAsync();
        }

        /// <summary>
        /// Passes the ID to CWageDocItem.CopyOfACWageDocItem and returns nothing to the caller.
        /// </summary>
        public void CopyOfAWageDocItem(int xID)
        {
            CWageDocItem.CopyOfACWageDocItem(xID);
        }

        /// <summary>
        /// The row numbers are swapped first and both items are read afterwards, so the reply
        /// carries the RowNo values as read back after the swap. The reply shape is
        /// {current:{ID,RowNo}, secondary:{ID,RowNo}}.
        /// </summary>
        public async Task<ViewModel> ChangeWageDocItemOrder(int currentID, int secondaryID)
        {
            CWageDocItem.SwapRowNo(currentID, secondaryID);
            CWageDocItem currentItem = await GetWageDocItem(currentID);
            CWageDocItem secondaryItem = await GetWageDocItem(secondaryID);

            ViewModel vm = new()
            {
                { "current", new ViewModel { { "ID", currentItem.ID }, { "RowNo", currentItem.RowNo } } },
                { "secondary", new ViewModel { { "ID", secondaryItem.ID }, { "RowNo", secondaryItem.RowNo } } }
            };
            return vm;

        }

        /// <summary>
        /// Each reference is sent both as a nested object and as flat Code, ID and CodeName keys.
        /// Enums are sent as integers with their title text alongside, and the wage cycle is nested
        /// through ConvertWageCycleToViewModel.
        /// </summary>
        public ViewModel ConvertWageDocItemToViewModel(CWageDocItem xWageDocItem)
        {
            if (xWageDocItem == null)
                return null;

            ViewModel vm = new ViewModel
            {
                {"ID",xWageDocItem.ID },
                {"Dsc",xWageDocItem.Dsc },
                {"SubSb", xWageDocItem?.SubSb == null ? null : new ViewModel
                    {
                        { "ID", xWageDocItem?.SubSb?.ID },
                        { "Code", xWageDocItem?.SubSb?.Code },
                        { "CodeName", xWageDocItem?.SubSb?.CodeName },
                        { "Name", xWageDocItem?.SubSb?.Name },
                        { "IsLeaf", true }
                    }
                },
                {"WageDocSubSbType", (int)xWageDocItem.WageDocSubSbType },
                {"WageDocSubSbTypeTitle", xWageDocItem.WageDocSubSbTypeTitle },
                {"WageDocSubSbTypeTitleCode",xWageDocItem.WageDocSubSbTypeTitleCode },
                {"AccountNature",(int)xWageDocItem.AccountNature },
                {"AccountNatureTitle",xWageDocItem.AccountNatureTitle },
                {"WageCycle", ConvertWageCycleToViewModel(xWageDocItem.WageCycle) },
                {"Center", xWageDocItem?.Center == null ? null : new ViewModel
                    {
                        { "ID", xWageDocItem?.Center?.ID },
                        { "Title", xWageDocItem?.Center?.Title },
                        { "CenterType", xWageDocItem?.Center?.CenterType },
                        { "Code", xWageDocItem?.Center?.Code },
                        { "CodeName", xWageDocItem?.Center?.CodeName },
                        { "Name", xWageDocItem?.Center?.Name }
                    }
                },
                {"Project", xWageDocItem?.Project == null ? null : new ViewModel
                    {
                        { "ID", xWageDocItem?.Project?.ID },
                        { "Code", xWageDocItem?.Project?.Code },
                        { "CodeName", xWageDocItem?.Project?.CodeName },
                        { "Name", xWageDocItem?.Project?.Name }
                    }
                },
                {"Place", xWageDocItem?.Place == null ? null : new ViewModel
                    {
                        { "ID", xWageDocItem?.Place?.ID },
                        { "Title", xWageDocItem?.Place?.Title },
                        { "Code", xWageDocItem?.Place?.Code },
                        { "CodeName", xWageDocItem?.Place?.CodeName },
                        { "Name", xWageDocItem?.Place?.Name }
                    }
                },
                {"Account", xWageDocItem.Account == null ? null : new ViewModel
                    {
                        { "ID", xWageDocItem.Account.ID },
                        { "Title", xWageDocItem.Account.Title },
                        { "Name", xWageDocItem.Account.Name },
                        { "Code", xWageDocItem.Account.Code },
                        { "CodeName", xWageDocItem.Account.CodeName },
                        { "Nature", xWageDocItem.Account.Nature },
                        { "TTMSChapterTypeTitle", xWageDocItem.Account.TTMSChapterTypeTitle },
                        { "HasSubSb", xWageDocItem.Account.HasSubSb },
                        { "HasCenter", xWageDocItem.Account.HasCenter },
                        { "HasProject", xWageDocItem.Account.HasProject }
                    }
                },
                {"Expr",xWageDocItem.Expr },
                {"RowNo",xWageDocItem.RowNo },
                {"AccountCode",xWageDocItem.AccountCode },
                {"AccountCodeName",xWageDocItem?.Account?.CodeName },
                {"CenterCode",xWageDocItem.CenterCode },
                {"ProjectCode",xWageDocItem.ProjectCode },
                {"PlaceCode",xWageDocItem.PlaceCode },
                {"SubSbCode",xWageDocItem.SubSbCode },
                {"SubSbCodeName",xWageDocItem?.SubSb?.CodeName },
                {"SubSbID",xWageDocItem.SubSbID },
                {"AccountID",xWageDocItem.AccountID },
                {"PlaceID",xWageDocItem.PlaceID },
                {"PlaceCodeName",xWageDocItem?.Place?.CodeName },
                {"CenterID",xWageDocItem.CenterID },
                {"CenterCodeName",xWageDocItem?.Center?.CodeName },
                {"ProjectID",xWageDocItem.ProjectID },
                {"ProjectCodeName",xWageDocItem?.Project?.CodeName }

            };
            return vm;
        }

        /// <summary>
        /// Reference fields change only when their key holds a JSON object; each such reference is
        /// loaded by its nested ID. Scalar fields are always overwritten from the model.
        /// </summary>
        public async Task<CWageDocItem> ConvertViewModelToWageDocItem(CWageDocItem xWageDocItem, ViewModel xModel)
        {
            if (xWageDocItem == null)
                return null;

            xWageDocItem.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");
            xWageDocItem.Dsc = xModel["Dsc"].ToString();
            if (xModel["SubSb"] is JsonElement jsSubsb && JsonSerializer.Deserialize<ViewModel>(jsSubsb) is ViewModel vmSubsb)
                xWageDocItem.SubSb =await CPersistable.GetAsync<CSubSb>(Convert.ToInt32($"{vmSubsb["ID"] ?? 0}"));
            // A null value becomes 0, and the resulting integer is cast straight to the enum; for
            // example, "1" for AccountNature becomes (EAccountNature)1.
            xWageDocItem.WageDocSubSbType =(EWageDocSubSbType)Convert.ToInt32($"{xModel["WageDocSubSbType"] ?? 0}");
            xWageDocItem.AccountNature = (EAccountNature)Convert.ToInt32($"{xModel["AccountNature"] ?? 0}");
            if (xModel["WageCycle"] is JsonElement jWageCycle && JsonSerializer.Deserialize<ViewModel>(jWageCycle) is ViewModel vmWageCycle)
                xWageDocItem.WageCycle = await CPersistable.GetAsync<CWageCycle>(Convert.ToInt32($"{vmWageCycle["ID"] ?? 0}"));
            if (xModel["Center"] is JsonElement jCenter && JsonSerializer.Deserialize<ViewModel>(jCenter) is ViewModel vmCenter)
                xWageDocItem.Center =await CPersistable.GetAsync<CCenter>(Convert.ToInt32($"{vmCenter["ID"] ?? 0}"));
            if (xModel["Project"] is JsonElement jProject && JsonSerializer.Deserialize<ViewModel>(jProject) is ViewModel vmProject)
                xWageDocItem.Project =await CPersistable.GetAsync<CProject>(Convert.ToInt32($"{vmProject["ID"] ?? 0}"));
            if (xModel["Place"] is JsonElement jPlace && JsonSerializer.Deserialize<ViewModel>(jPlace) is ViewModel vmPlace)
                xWageDocItem.Place = await CPersistable.GetAsync<CPlace>(Convert.ToInt32($"{vmPlace["ID"] ?? 0}"));
            if (xModel["Account"] is JsonElement jAccount && JsonSerializer.Deserialize<ViewModel>(jAccount) is ViewModel vmAccount)
                xWageDocItem.Account = await CPersistable.GetAsync<CAccount>(Convert.ToInt32($"{vmAccount["ID"] ?? 0}"));
            // Expr is read with a direct ToString, as Dsc is above, so both keys must be non-null.
            xWageDocItem.Expr = xModel["Expr"].ToString();            
            xWageDocItem.RowNo = Convert.ToInt32($"{xModel["RowNo"] ?? 0}");
            return xWageDocItem;
        }
    
        /// <summary>
        /// Import rows identify references by code, not ID. Each code is looked up with
        /// CTree&lt;T&gt;.GetByCode(code, false) and the results are placed on a new
        /// CImportWageDocItem.
        /// </summary>
        public CImportWageDocItem ConvertViewModelToImportWageDocItem( ViewModel xModel)
        {
            if (xModel == null)
                return null ;


            CImportWageDocItem xWageDocItem = new CImportWageDocItem();
            // Every code key must hold integer text: long.Parse throws on null, on empty text and
            // on anything that is not a number, which stops the whole import.
            long accountCode = long.Parse(xModel["AccountCode"]?.ToString());
            long subsbCode = long.Parse(xModel["SubSbCode"]?.ToString());
            long placeCode = long.Parse(xModel["PlaceCode"]?.ToString());
            long centerCode = long.Parse(xModel["CenterCode"]?.ToString());
            long projectCode = long.Parse(xModel["ProjectCode"]?.ToString());

            xWageDocItem.Account =CTree<CAccount>.GetByCode(accountCode, false);
            xWageDocItem.SubSb = CTree<CSubSb>.GetByCode(subsbCode, false);
            xWageDocItem.Place = CTree<CPlace>.GetByCode(placeCode, false);
            xWageDocItem.Center = CTree<CCenter>.GetByCode(centerCode, false);
            xWageDocItem.Project = CTree<CProject>.GetByCode(projectCode, false);
            // Convert.ToInt32 turns a null string into 0, so a missing AccountNature becomes enum
            // value 0 rather than throwing.
            xWageDocItem.AccountNature = (EAccountNature)Convert.ToInt32(xModel["AccountNature"]?.ToString());
            xWageDocItem.Dsc = xModel["Dsc"]?.ToString();
            xWageDocItem.Expr = xModel["Expr"]?.ToString();
            // RowNo is read with a direct ToString, so this key must be present and non-null.
            xWageDocItem.RowNo = Convert.ToInt32(xModel["RowNo"].ToString());
            
            return xWageDocItem;
        }


        /// <summary>
        /// Converts every row first and then makes one CopyFrom call, passing deleteCurrent and
        /// overwrite through unchanged. If any row fails to parse, the method stops before CopyFrom
        /// is reached.
        /// </summary>
        public void SaveReadWageDocItems(ViewModel[] items,bool deleteCurrent,bool overwrite)
        {
            List<CImportWageDocItem> xItems = new List<CImportWageDocItem>();
            foreach(ViewModel item in items)
            {
               xItems.Add(ConvertViewModelToImportWageDocItem(item));
            }
            CWageDocItem.CopyFrom(xItems,deleteCurrent,overwrite);
        }

        #endregion
    }
}
