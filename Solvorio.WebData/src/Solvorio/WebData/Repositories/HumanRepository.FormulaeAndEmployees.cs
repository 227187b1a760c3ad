/*
 * Moves payroll formulas, tax formulas, base items and employees between persisted domain objects
 * and the loosely typed ViewModel dictionaries of the web layer, and wraps their load, save,
 * delete and reordering calls. Loads go through CPersistable.GetAsync or GetXAsync, and an ID of 0
 * yields a new unsaved object instead of a lookup. Much of the code relies on the shared
 * CHumanMgr.Instance().CurrentWageCycle: new tax formulas are created for it, formula lists and
 * run orders come from it, base item selections are attached to it, and employee lists can be
 * filtered by it. Incoming values are parsed through their string form, so null values become 0 or
 * false.
 */
using Solvorio.Common;
using Solvorio.Human;
using Newtonsoft.Json;
using Solvorio.Inventory;
using Solvorio.Person;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.SibGood;

namespace Solvorio.WebData.Repositories {
    public partial class HumanRepository : IHumanRepository {

        /// <summary>
        /// An ID of 0 means "create": the new tax formula is built for the current wage cycle. Any
        /// other ID is loaded from the store.
        /// </summary>
        public Task<CTaxFormula3> GetTaxFormula3(int xID) {
            if (xID == 0)
                return Task.FromResult(CTaxFormula3.New(CHumanMgr.Instance().CurrentWageCycle));
            return CPersistable.GetAsync<CTaxFormula3>(xID);
        }

        /// <summary>
        /// There is no null check here, so the caller must pass a loaded formula.
        /// </summary>
        public ViewModel ConvertTaxFormula3ToViewModel(CTaxFormula3 xTaxFormula) {
            var vm = new ViewModel();
            vm.Add("ID", xTaxFormula.ID);
            vm.Add("Title", xTaxFormula.Title);
            vm.Add("Expression", xTaxFormula.Expression);
            vm.Add("RequiredText", xTaxFormula.RequiredText);
            vm.Add("PNo", xTaxFormula.PNo);
            vm.Add("RowNo", xTaxFormula.RowNo);
            vm.Add("Amount", xTaxFormula.Amount);
            return vm;
        }

        /// <summary>
        /// Only Expression is copied back from the model, so every other field keeps its loaded
        /// value. A null Expression becomes an empty string through the interpolation.
        /// </summary>
        public CTaxFormula3? ConvertViewModelToTaxFormula3(CTaxFormula3? xTaxFormula, ViewModel xModel) {
            if (xTaxFormula == null)
                return null;
            xTaxFormula.Expression = $"{xModel["Expression"]}";
            return xTaxFormula;
        }

        /// <summary>
        /// A null formula skips both calls and is returned as null. Validate always runs before
        /// Save.
        /// </summary>
        public CTaxFormula3? SaveTaxFormula3(CTaxFormula3? xTaxFormula) {
            xTaxFormula?.Validate();
            xTaxFormula?.Save();
            return xTaxFormula;
        }

        /// <summary>
        /// The nested WageCycle and UnaryItem are converted by the sibling converters, so the
        /// result is a tree of ViewModels rather than flat fields.
        /// </summary>
        public ViewModel? ConvertFormulaToViewModel(CFormula? xFormula) {
            if (xFormula == null)
                return null;
            var vm = new ViewModel();
            vm.Add("ID", xFormula.ID);
            vm.Add("Tag", xFormula.Tag);
            vm.Add("WageCycle", ConvertWageCycleToViewModel(xFormula.WageCycle, false));
            vm.Add("UnaryItem", ConvertBaseItemToViewModel(xFormula.UnaryItem));
            vm.Add("Expression", xFormula.Expression);
            vm.Add("RunOrder", xFormula.RunOrder);
            vm.Add("Text", xFormula.Text);
            vm.Add("UnaryTitle", xFormula.UnaryTitle);
            // A formula with no unary item gets a null UnaryVarName.
            vm.Add("UnaryVarName", xFormula.UnaryItem?.VarName);
            return vm;
        }

        public async Task<CFormula?> ConvertViewModelToFormula(CFormula? xFormula, ViewModel xModel) {
            if (xFormula == null)
                return null;
            // The ID is overwritten from the model. A null value becomes "0" and then 0, while a
            // non-numeric string makes Convert.ToInt32 throw.
            xFormula.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");
            xFormula.Tag = Convert.ToBoolean(xModel["Tag"]?.ToString());
            xFormula.Expression = xModel["Expression"]?.ToString();
            xFormula.RunOrder = Convert.ToInt32($"{xModel["RunOrder"] ?? 0}");

            // نوع حکم
            if (xModel["WageCycle"] is System.Text.Json.JsonElement jWageCycle && 
                System.Text.Json.JsonSerializer.Deserialize<ViewModel>(jWageCycle) is {} vmWageCycle)
                xFormula.WageCycle = await CPersistable.GetAsync<CWageCycle>(Convert.ToInt32($"{vmWageCycle["ID"] ?? 0}"));

            // قلم فرمول
            if (xModel["UnaryItem"] is System.Text.Json.JsonElement jBaseItem && 
                System.Text.Json.JsonSerializer.Deserialize<ViewModel>(jBaseItem) is {} vmBaseItem)
                xFormula.UnaryItem = await CPersistable.GetAsync<CBaseItem>(Convert.ToInt32($"{vmBaseItem["ID"] ?? 0}"));

            // Nested WageCycle and UnaryItem values arrive as System.Text.Json JsonElement
            // objects. Only their ID is read, and the entity is reloaded from the store. If a
            // value is not a JsonElement, for example when it is null, the formula keeps its
            // current reference.
            return xFormula;
        }

        /// <summary>
        /// The null-forgiving operators make a non-null formula with a non-null UnaryItem a
        /// precondition. The unary item is sent twice: as flat ID and VarName fields and as a
        /// nested model.
        /// </summary>
        public ViewModel? ConvertImportFormulaToViewModel(CImportFormula? xFormula) {
            var vm = new ViewModel();
            vm.Add("UnaryItemID", xFormula!.UnaryItem!.ID);
            vm.Add("UnaryItemVarName", xFormula.UnaryItem.VarName);
            vm.Add("UnaryItemTitle", xFormula.UnaryTitle);
            vm.Add("Expression", xFormula.Expression);
            vm.Add("RunOrder", xFormula.RunOrder);
            vm.Add("Selected", xFormula.Selected);
            vm.Add("UnaryItem", ConvertBaseItemToViewModel(xFormula.UnaryItem));
            return vm;
        }

        /// <summary>
        /// Always builds a new CImportFormula and never loads an existing one. Only the unary item
        /// is resolved from the store, by the flat UnaryItemID field, not by a nested model.
        /// </summary>
        public async Task<CImportFormula?> ConvertViewModelToImportFormula(ViewModel xModel) {
            var xFormula = new CImportFormula();

            // قلم
            xFormula.UnaryItem = await CPersistable.GetAsync<CBaseItem>(Convert.ToInt32($"{xModel["UnaryItemID"] ?? 0}"));
            xFormula.Expression = xModel["Expression"]?.ToString();
            xFormula.RunOrder = Convert.ToInt32($"{xModel["RunOrder"] ?? 0}");
            xFormula.Selected = Convert.ToBoolean(xModel["Selected"]?.ToString());

            return xFormula;
        }

        // گرفتن یک فرمول مشخص با شماره
        public Task<CFormula?> GetFormula(int xID) {
            // Unlike GetTaxFormula3, an ID of 0 gives a bare CFormula that is not tied to any wage
            // cycle.
            if (xID == 0)
                return Task.FromResult(new CFormula()) as Task<CFormula?>;
            return CPersistable.GetAsync<CFormula>(xID);
        }

        // گرفتن لیست فرمول های حکم جاری
        public IList<CFormula> GetFormulae() {
            // The list depends on the shared current wage cycle, so this throws when none is set
            // rather than returning an empty list.
            var wageCycle = CHumanMgr.Instance().CurrentWageCycle;
            if (wageCycle == null)
                throw new Exception("گروه پرسنلي جاري نامشخص است");
            return wageCycle.GetSortedFormulas();
        }

        // ورود فرمول جدید
        public CFormula? SaveFormula(CFormula? xFormula) {
            // A new formula is placed after the highest run order in the current wage cycle. For
            // example, a maximum of 7 gives 8. Both the formula and the current wage cycle must be
            // non-null.
            if (xFormula!.IsNew)
                xFormula.RunOrder = CHumanMgr.Instance().CurrentWageCycle!.GetMaxFormulaRunOrder() + 1;

            // Validate returns an error code, where 0 means valid. Any other code is turned into a
            // message and thrown as CException, so nothing is saved.
            var error = xFormula?.Validate() ?? 0;
            if (error != 0)
                throw new CException(CFormula.GetErrorMessage(error));

            xFormula?.Save();
            return xFormula;
        }
        
        public async Task DeleteFormula(int xID) {
            // A lookup that returns null stops the call with an exception before DeleteAsync runs.
            var formula = await GetFormula(xID) ?? throw new Exception("فرمول محاسباتي پيدا نشد");
            await formula.DeleteAsync();
        }

        public IList<CImportFormula>? GetDefaultFormulae() => 
            CHumanMgr.GetDefaultFormulae();

        // تغيير ترتيب فرمول جاري
        public async Task<ViewModel?> ChangeFormulaOrder(int xCurrentID, bool xUp) {
            // The swap runs first and the formula is then reloaded, so the returned RunOrder is
            // the value stored after the swap. xUp picks the direction of the swap.
            CFormula.SwapRunOrder(xCurrentID, xUp);

            var currentItem = await GetFormula(xCurrentID);

            var vmFormula = new ViewModel();
            vmFormula.Add("ID", currentItem!.ID);
            vmFormula.Add("RunOrder", currentItem.RunOrder);
            return vmFormula;
        }

        // گرفتن قلم‌های حقوق و مزایاي گروه جاری
        public IList<CBaseItem> GetCurrentBaseItems() {
            return CBaseItem.GetBaseItemsForCompareToWageCycle();
        }

        public async Task SaveCurrentBaseItems(ViewModel[] xModel) {
            // The current wage cycle is loaded together with its base items, and it must exist.
            var currentWageCycle = CHumanMgr.Instance().CurrentWageCycle!.GetWithBaseItems();

            //لیست شماره عناصر مدل ویرایش پایه های گروه جاری
            var ids = xModel?.Select(s => Convert.ToInt64($"{s["ID"]}"))?.ToArray();
            // Every model ID is collected, as Int64, into a single IN condition, so one list query
            // fetches all the items. For example, IDs 4 and 9 give one query for both. The loop
            // below copies each checkbox Tag onto the loaded item, and the whole list is then
            // handed to ResetBaseItems on the current wage cycle.
            var baseItems = await CPersistable.GetListAsync<CBaseItem>(Condition.MakeInNumeric("{0}", ids));

            //حلقه برای دریافت مقدار تیک خورده یا خورده نشده پایه هاي گروه پرسنلي جاري
            foreach (var model in xModel!) {
                var id = Convert.ToInt32($"{model["ID"] ?? 0}");
                var tag = Convert.ToBoolean(model["Tag"]?.ToString());
                // Each model ID must match an item in the fetched list, because the result is
                // dereferenced with the null-forgiving operator.
                var baseItem = baseItems?.FirstOrDefault(item => item.ID == id);
                baseItem!.Tag = tag;
                // The item is marked dirty so that the Tag change counts as modified when the list
                // is reattached.
                baseItem.SetDirty(true);

            }

            //الحاق پايه‌هاي حقوق به گروه پرسنل جاري
            currentWageCycle!.ResetBaseItems(baseItems);
        }

        // گرفتن شماره و نام کارکنان
        public IList<CEmployeeNoName>? GetEmployeeNoNames(bool xGetByCurrentWageCycle = false, bool xGetByCurrentActiveEmployeeNoNames = false, bool xGetByCurrentActiveEmployeeGroup = false) {
            
            // The flags are checked in order and the first true one wins. For example, passing
            // true for the first two flags takes only the wage cycle branch. With no flag set,
            // every employee is returned.
            if (xGetByCurrentWageCycle)
            {
                // The wage cycle's own no-name rows are copied into CEmployeeNoName with an empty
                // GroupTitle. When there is no current wage cycle, the null-conditional chain
                // makes the result null.
                var employeeNoNames = CHumanMgr.Instance().CurrentWageCycle?.
                    GetSortedEmployeeCycleNoNames()?.
                    Cast<CEmployeeCycleNoName>().
                    Select(s=>new CEmployeeNoName
                    {
                        ID = s.ID,
                        EmployeeNo = s.EmployeeNo,
                        FName = s.FName,
                        LName = s.LName,
                        GroupTitle = ""
                    }).ToList() as IList<CEmployeeNoName>;

                return employeeNoNames;
            }
            else if (xGetByCurrentActiveEmployeeNoNames) {
                // This returns null when no current wage cycle is set.
                return CHumanMgr.Instance().CurrentWageCycle?.GetActiveSortedEmployeeNoNames();
            }
            else if (xGetByCurrentActiveEmployeeGroup)
            {
                // This branch requires a current wage cycle and filters by that cycle's employee
                // group.
                return CEmployee.GetEmployeeNoNames(CHumanMgr.Instance().CurrentWageCycle!.EmployeeGroup, null);
            }
            else
                return CEmployee.GetEmployeeNoNames("");
        }

        // تبدیل مدل شماره و نام به مدل نمایشی
        public ViewModel? ConvertEmployeeNoNameToViewModel(CEmployeeNoName? xEmployee) {
            // A null input gives a null model instead of an empty one.
            if (xEmployee == null)
                return null;
            var vm = new ViewModel();
            vm.Add("ID", xEmployee.ID);
            vm.Add("GroupTitle", xEmployee.GroupTitle);
            vm.Add("EmployeeNo", xEmployee.EmployeeNo);
            vm.Add("FName", xEmployee.FName);
            vm.Add("LName", xEmployee.LName);
            vm.Add("Name", xEmployee.Name);
            vm.Add("EmployeeNoName", xEmployee.EmployeeNoName);
            return vm;
        }

        // تغيير گروه پرسنلی پرسنل در سابقه
        public async Task<string?> ChangeEmployeeGroup(ViewModel xModel) {
            // Both IDs default to 0 when absent, and 0 is rejected below before any entity is
            // loaded.
            var employeeID =    Convert.ToInt32($"{xModel["EmployeeID"]    ?? 0}");
            var employeeGroupID = Convert.ToInt32($"{xModel["EmployeeGroupID"] ?? 0}");

            if (employeeID == 0)
            {
                throw new Exception("پرسنل انتخاب نشده است.");
            }
            if (employeeGroupID == 0)
            {
                throw new Exception("گروه پرسنلي انتخاب نشده است");
            }

            var employee = await GetEmployee(employeeID);
            var employeeGroup = await GetEmployeeGroup(employeeGroupID);

            // The manager performs the change, and its message string is passed back to the caller
            // unchanged.
            var msg = CHumanMgr.Instance().ChangeEmployeeGroup(employee, employeeGroup);

            return msg;
        }

        // گرفتن شخص کارمند با شماره
        public Task<CEmployee?> GetEmployee(int xID) {
            // An ID of 0 returns a new employee rather than querying the store.
            if (xID == 0)
                return Task.FromResult(CEmployee.New() as CEmployee)!;
            return CPersistable.GetXAsync<CEmployee>(xID);
        }

        // گرفتن لیست بازه ای پرسنل جاری با معیار خواسته شده
        public IList<CEmployee>? GetEmployees(int xStartNo = 0, int xEndNo = 0, bool xShowIdle = true) {
            // The conditions build up from an empty string. A range is added only when either
            // bound is positive, so with start 100 and end 0 only the range condition is added.
            // Hiding idle staff adds a filter that keeps only rows whose EndDate is null or blank,
            // and the {0} placeholder in it is left as written.
            var strCondition = "";
            if (xStartNo > 0 || xEndNo > 0)
                strCondition = Condition.Merge(strCondition, Condition.MakeNumeric("{0}.EmployeeNo", xStartNo, xEndNo));
            if (!xShowIdle)
                strCondition = Condition.Merge(strCondition, "ltrim(rtrim(isnull({0}.EndDate,'')))=''");
            return CHumanMgr.Instance().GetEmployees(strCondition);
        }

        // ورود کارمند جدید
        public CEmployee? SaveEmployee(CEmployee? xEmployee) {
            // There is no null check, so the employee must be non-null. Validate runs before Save.
            xEmployee!.Validate();
            xEmployee.Save();
            return xEmployee;
        }

        // حذف کارمند
        public async Task<bool> DeleteEmployee(int xId) {
            // False is returned only when the lookup gives null. An ID of 0 yields a new employee,
            // which is then passed to Delete.
            var employee = await GetEmployee(xId);
            if (employee == null)
                return false;
            employee.Delete();
            return true;
        }

        // تبدیل مدل شخص کارمند به مدل نمایشی
        public ViewModel? ConvertEmployeeToViewModel(CEmployee? xEmployee, bool xGetItems = false) {
            // xGetItems decides two things: whether the employee group is converted with its
            // items, and whether EmployeeCycles is filled at all. When it is false, EmployeeCycles
            // is null.
            if (xEmployee == null)
                return null;
            var vm = new ViewModel();
            vm.Add("ID", xEmployee.ID);
            vm.Add("IsActive", xEmployee.IsActive);
            vm.Add("FName", xEmployee.FName);
            vm.Add("LName", xEmployee.LName);
            vm.Add("Sex", xEmployee.Sex);
            vm.Add("DadName", xEmployee.DadName);
            vm.Add("IdNo", xEmployee.IdNo);
            vm.Add("Email", xEmployee.Email);
            vm.Add("Tel", xEmployee.Tel);
            vm.Add("PostalCode", xEmployee.PostalCode);
            vm.Add("RegisterPlace", xEmployee.RegisterPlace);
            vm.Add("Address", xEmployee.Address);
            vm.Add("BirthDate", xEmployee.BirthDate);
            vm.Add("BirthPlace", xEmployee.BirthPlace);
            vm.Add("ContractStartDate", xEmployee.ContractStartDate);
            vm.Add("ContractEndDate", xEmployee.ContractEndDate);
            vm.Add("SSN", xEmployee.SSN);
            vm.Add("EmployeeNoName", xEmployee.EmployeeNoName);
            vm.Add("StartDate", xEmployee.StartDate);
            vm.Add("EndDate", xEmployee.EndDate);
            vm.Add("StartDay", xEmployee.StartDay);
            vm.Add("EndDay", xEmployee.EndDay);
            vm.Add("StartMonth", xEmployee.StartMonth);
            vm.Add("EndMonth", xEmployee.EndMonth);
            vm.Add("StartYear", xEmployee.StartYear);
            vm.Add("EndYear", xEmployee.EndYear);
            vm.Add("StartYearMonth", xEmployee.StartYearMonth);
            vm.Add("EmployeeNo", xEmployee.EmployeeNo);
            vm.Add("AccountNo", xEmployee.AccountNo);
            vm.Add("InsureNo", xEmployee.InsureNo);
            vm.Add("Comments", xEmployee.Comments);
            vm.Add("OldInsureHistoryDays", xEmployee.OldInsureHistoryDays);
            vm.Add("EmployeePlace", ConvertEmployeePlaceToViewModel(xEmployee.EmployeePlace, false));
            vm.Add("EmployeePlaceName", xEmployee.EmployeePlaceName);
            // The wage parameter properties are passed with the null-forgiving operator, so a null
            // value goes straight to ConvertWageParamToViewModel.
            vm.Add("CitizenshipCountry", ConvertWageParamToViewModel(xEmployee.CitizenshipCountry!));
            vm.Add("ResidenceCountry", ConvertWageParamToViewModel(xEmployee.ResidenceCountry!));
            vm.Add("ExemptionType", ConvertWageParamToViewModel(xEmployee.ExemptionType!));
            vm.Add("ServiceType2", ConvertWageParamToViewModel(xEmployee.ServiceType2!));
            vm.Add("EmploymentType3", ConvertWageParamToViewModel(xEmployee.EmploymentType3!));
            vm.Add("WorkPlace2", ConvertWageParamToViewModel(xEmployee.WorkPlace2!));
            vm.Add("Exception", ConvertWageParamToViewModel(xEmployee.Exception!));
            vm.Add("Vehicle", ConvertWageParamToViewModel(xEmployee.Vehicle!));
            vm.Add("Furniture", ConvertWageParamToViewModel(xEmployee.Furniture!));
            vm.Add("InsuranceType", ConvertWageParamToViewModel(xEmployee.InsuranceType!));
            vm.Add("Degree", ConvertWageParamToViewModel(xEmployee.Degree!));
            vm.Add("ContractType", ConvertWageParamToViewModel(xEmployee.ContractType!));
            vm.Add("EmployeeStatus", ConvertWageParamToViewModel(xEmployee.EmployeeStatus!));
            vm.Add("RetirementDate", xEmployee.RetirementDate);
            vm.Add("Person", _personRepository.ConvertPersonToViewModel(xEmployee.Person, false));
            vm.Add("EmployeeGroup", ConvertEmployeeGroupToViewModel(xEmployee.EmployeeGroup, xGetItems));
            vm.Add("EmployeeGroupTitle", xEmployee.EmployeeGroupTitle);
            // The Select is deferred, so each cycle is converted only when the model is
            // enumerated, for example during serialization, not while this method runs.
            vm.Add("EmployeeCycles", xGetItems? xEmployee?.EmployeeCycles?.Select(s=>ConvertEmployeeCycleToViewModel(s)): null);
            vm.Add("EmployeeJob", ConvertEmployeeJobToViewModel(xEmployee.EmployeeJob));
            vm.Add("ExperienceYears", xEmployee.ExperienceYears);
            vm.Add("CountryName", xEmployee.CountryName);
            vm.Add("AccountType", ConvertAccountTypeToViewModel(xEmployee.AccountType));
            // The SubSb conversion is passed to CalrenorOther.RunSync as a lambda, and its result
            // is stored under SubSb.
            vm.Add("SubSb", CalrenorOther.RunSync(() => _kernelRepository.ConvertSubSbToViwModel(xEmployee?.SubSb)));
            return vm;
        }
    }
}
