/*
 * Serves the web layer's wage screens: employee wage cycles, tax brackets and wage cycles. It
 * loads and saves domain objects through CPersistable, CHumanMgr and the objects' own methods, and
 * flattens them into ViewModel dictionaries. Most operations read
 * CHumanMgr.Instance().CurrentWageCycle, which SetCurrentWageCycle replaces, so a current cycle
 * must be chosen before listing, calculating, closing or opening and before tax table or tax
 * formula work. Batch paths turn ViewModel arrays into employee cycle values and then save them
 * item by item. The static TaxReportFileData keeps the last converted tax report list for every
 * instance.
 */
using Solvorio.Common;
using Solvorio.Distrib;
using Solvorio.Human;
using Solvorio.Kernel;
using Solvorio.Messenger;
using System.Data;

namespace Solvorio.WebData.Repositories
{
    public partial class HumanRepository:IHumanRepository
    {
        #region Employee Cycles
        public IList<CEmployeeCycle> GetEmployeeCycles(int xStartNo = 0, int xEndNo = 0, string xCnd = "")
        {
            // Merges the caller's condition with a numeric range on the employee number; the
            // null-conditionals make the result null when no current wage cycle is set.
            return CHumanMgr.Instance().CurrentWageCycle?.GetEmployeeCycles(Condition.Merge(xCnd, Condition.MakeNumeric("{0}.Employee.EmployeeNo", xStartNo, xEndNo), true), true)?.Cast<CEmployeeCycle>().ToList();
        }
        public IList<CEmployeeCycle> GetSortedEmployeeCycles(CEmployee xEmployee)
        {
            return xEmployee.GetSortedEmployeeCycles();
        }
        public async Task<CEmployeeCycle> GetEmployeeCycle(int xID, bool xGetx = false)
        {
            // With xGetx set, the cycle is loaded through the variant that also fills lazy
            // properties; otherwise a plain asynchronous load is used.
            return await (xGetx ? GetEmployeeCycleWithLazyPropertiesAsync(xID, xGetx) : CEmployeeCycle.GetAsync<CEmployeeCycle>(xID));
        }
        /// <summary>
        /// Returns null for a null cycle. Center, Project and Place are nested only when the
        /// matching kernel Use flag is on and the value exists, otherwise they are null. Wage dues
        /// are projected only when xGetItems is true, and the same flag is passed on to the
        /// employee conversion.
        /// </summary>
        public ViewModel ConvertEmployeeCycleToViewModel(CEmployeeCycle xEmployeeCycle,  bool xGetItems = false)
        {
            if (xEmployeeCycle is null) return null;
            return new ViewModel
            {
                {"ID", xEmployeeCycle.ID},
                {"EmployeeNo",xEmployeeCycle.EmployeeNo},
                {"EmployeeName", xEmployeeCycle.EmployeeName},
                {"Comments", xEmployeeCycle.Comments},

                { "BranchName", xEmployeeCycle.BranchName},
                { "WorkShopTitle", xEmployeeCycle.WorkShopTitle},
                { "EmployeeTitleText", xEmployeeCycle.EmployeeTitleText},
                { "EmployeeTitle", ConvertEmployeeTitleToViewModel(xEmployeeCycle.EmployeeTitle)},
                { "Branch", ConvertTaxBranchToViewModel(xEmployeeCycle.Branch)},       
                {
                    "Center", CKernelMgr.Instance().UseCenter && xEmployeeCycle.Center != null ?new ViewModel{
                        {"ID", xEmployeeCycle.Center.ID},
                        {"Code", xEmployeeCycle.Center.Code},
                        {"CodeName", xEmployeeCycle.Center.CodeName},
                        {"Name", xEmployeeCycle.Center.Name},
                        {"IsLeaf", true},
                    }:null
                },                    
                {
                    "Project", CKernelMgr.Instance().UseProject  && xEmployeeCycle.Project != null? new ViewModel{
                    {"ID", xEmployeeCycle.Project.ID},
                        {"Code", xEmployeeCycle.Project.Code},
                        {"CodeName", xEmployeeCycle.Project.CodeName},
                        {"Name", xEmployeeCycle.Project.Name},
                        {"IsLeaf", true},
                } : null },
                {
                    "Place", CKernelMgr.Instance().UsePlace  && xEmployeeCycle.Place != null? new ViewModel{
                    {"ID", xEmployeeCycle.Place.ID},
                        {"Code", xEmployeeCycle.Place.Code},
                        {"CodeName", xEmployeeCycle.Place.CodeName},
                        {"Name", xEmployeeCycle.Place.Name},
                        {"IsLeaf", true},
                } : null },

                { "PlaceName", xEmployeeCycle.PlaceName},
                { "CenterName", xEmployeeCycle.CenterName},
                { "ProjectName", xEmployeeCycle.ProjectName},
                { "InsureJob", ConvertInsureJobToViewModel(xEmployeeCycle.InsureJob)},
                { "InsureJobDsc", xEmployeeCycle.InsureJobDsc},

                {"HasTax", xEmployeeCycle.HasTax},
                {"HasInsure", xEmployeeCycle.HasInsure},
                {"IsAdviser", xEmployeeCycle.IsAdviser},
                {"TaxExemptionPercent", xEmployeeCycle.TaxExemptionPercent},
                { "WageDues", !xGetItems?null: xEmployeeCycle?.WageDues?.Select(s => new ViewModel
                {
                    {"ID", s.ID},
                    {"DueNo", s.DueNo},
                    {"DueDate", s.DueDate},
                    {"Amount", s.Amount},
                    {"Title", s.Title},
                    { "ReadOnly", s.ReadOnly},
                    { "IsPayed", s.IsPayed},
                    { "IsPayedTitle", s.IsPayedTitle},
                    { "Year", s.Year},
                    { "Month", s.Month},
                    { "Debt", ConvertWageDebtToViewModel(s.Debt)},
                    { "MonthTitle", s.MonthTitle},
                }) },
                {"Employee",ConvertEmployeeToViewModel(xEmployeeCycle.Employee,xGetItems)},                
                {"WageCycle",ConvertWageCycleToViewModel(xEmployeeCycle.WageCycle)},
                {"WorkShop", ConvertWorkShopToViewModel(xEmployeeCycle.WorkShop)},
                {"ExperienceYears", xEmployeeCycle.ExperienceYears},
                { "TempResult", xEmployeeCycle.TempResult},
                { "Values", xEmployeeCycle.Values},
                { "TaxValues", xEmployeeCycle.TaxValues},
                { "ObjVer", xEmployeeCycle.ObjVer},
            }; ;
        }
        public CEmployeeCycle SaveEmployeeCycle(CEmployeeCycle xEmployeeCycle)
        {
            if (xEmployeeCycle is null) return null;
            // Validates with no base item list, unlike CalculateEmployeeCycle, and then saves the
            // same instance.
            xEmployeeCycle?.Validate(null);
            xEmployeeCycle?.Save();
            return xEmployeeCycle;
        }
        public async Task<bool> DeleteEmployeeCycle(int xId)
        {
            var employeeCycle = await GetEmployeeCycle(xId);
            if (employeeCycle is null) return false;
            // Throws unless the owning wage cycle's Editable is exactly true, so a missing wage
            // cycle also throws; the message names the cycle title.
            if (employeeCycle?.WageCycle?.Editable != true) throw new Exception("ماه حقوقي " + employeeCycle?.WageCycle?.Title + " قابل ويرايش نيست. ");
            // Reports success only when Delete returns 0.
            return employeeCycle.Delete() == 0;
        }
        /// <summary>
        /// Loads the wage cycle and every employee cycle in it, keyed by employee number. It then
        /// writes each import item named in the group's comma-separated WageImportBaseItems from
        /// each model into that employee's Values. It returns the wage cycle whose loaded employee
        /// cycles were changed.
        /// </summary>
        public async Task<CWageCycle> SaveImportItemsEmCycle(ViewModel[] xModels,int xWageCycleID)
        {
            var wageCycle = await CPersistable.GetXAsync<CWageCycle>(xWageCycleID);
            if (wageCycle is null) throw new Exception("ماه حقوقي جاري يافت نشد");
            var empCycles = await CEmployeeCycle.GetListAsync("From CEmployeeCycle ec Where ec.WageCycle.ID=" + xWageCycleID.ToString());
            Dictionary<int, CEmployeeCycle> employeeCyclesDict = new Dictionary<int, CEmployeeCycle>();
            // Dictionary.Add throws if two employee cycles in the wage cycle share an employee
            // number.
            foreach (CEmployeeCycle ec in empCycles)
                employeeCyclesDict.Add(ec.EmployeeNo,ec);
            foreach (ViewModel model in xModels)
            {
                // A missing EmployeeNo becomes 0; for example "12" gives 12.
                var empNo = Convert.ToInt32($"{model["EmployeeNo"] ?? 0}");
                var varNames = wageCycle.EmployeeGroup.WageImportBaseItems?.Split(',');
                foreach (string varName in varNames)
                {
                    // A missing column is read as 0, and a text value that is not numeric throws
                    // FormatException.
                    var value = Convert.ToDouble($"{model[varName] ?? 0}");
                    // The indexer throws KeyNotFoundException when a model's employee number has
                    // no employee cycle in this wage cycle. The slot is chosen by
                    // CBaseItemHelper.GetIndex for the variable name.
                    employeeCyclesDict[empNo].Values[CBaseItemHelper.GetIndex(varName)] = value;
                }                
            }
            return wageCycle;
        }
        /// <summary>
        /// Turns the models into a DataTable and loads the wage document and base item. The manager
        /// does the saving; Item1 of the returned tuple is read as the saved count by
        /// ConvertTaxReportToViewModel.
        /// </summary>
        public async Task<Tuple<int, List<CRptTaxFileItem>>> SaveTaxFromFile(ViewModel[] xModels, int xBaseItemID, int xWageDocID)
        {
            var table = await ConvertViewModelToDataTable(xModels);
            var wageDoc = await CPersistable.GetAsync<CWageDoc>(xWageDocID);
            var baseItem = await CPersistable.GetAsync<CBaseItem>(xBaseItemID);
            return CHumanMgr.Instance().SaveTaxFromDataTable(table, baseItem, wageDoc);
        }
        public async Task<CEmployeeCycle> CalculateEmployeeCycle(CEmployeeCycle xEmployeeCycle)
        {
            if (xEmployeeCycle is null) return null;
            // Validation runs against the base items of the current employee cycle before any
            // calculation.
            var baseItems = GetBaseItemsByCurrentEmployeeCycle();
            xEmployeeCycle?.Validate(baseItems);
            var wageCycle = CHumanMgr.Instance().CurrentWageCycle;
            // Passes the current cycle's base item with variable name "JmA" into Calculate,
            // together with its sorted formulas, sorted tax formulas and tax table.
            var JmA = wageCycle?.GetBaseItemByVarName("JmA");
            xEmployeeCycle.Calculate(wageCycle.GetSortedFormulas(), wageCycle.GetSortedCalcTaxFormulas(), wageCycle.GetTaxTable(),JmA);
            // Logs under "WAGE" with the current wage cycle and document titles, the employee
            // number and the employee ID.
            Log.AddLog("WAGE",null, null, null, CHumanMgr.Instance().CurrentWageCycleTitle + "؛ " + CHumanMgr.Instance().CurrentWageDocTitle + "؛ شماره پرسنلي " + xEmployeeCycle.EmployeeNo, "محاسبه اطلاعات حقوقي شخص در ماه جاري", xEmployeeCycle.Employee.ID);
            return xEmployeeCycle;
        }
        /// <summary>
        /// Builds new, unsaved employee cycles from batch models. Each model points at a wage cycle
        /// and an employee, and its "data" dictionary is read through the current employee group's
        /// WagePrmeter. That string is a semicolon-separated list of "label=variable" entries that
        /// decides which data keys are read and how each one is applied.
        /// </summary>
        public async Task<IList<CEmployeeCycle>> ConvertBatchViewModelToEmployeeCyclesWageParams(ViewModel[] vmEmployeeCycles)
        {
            // Null or empty input returns null rather than an empty list.
            if (vmEmployeeCycles is null || vmEmployeeCycles.Length == 0) return null;
            var wagePrmeter = CHumanMgr.Instance().CurrentWageCycle.EmployeeGroup.WagePrmeter;
            // Builds a lookup string wrapped in semicolons; types A=1 and B=2 give ";A=1;B=2;".
            var typeNames = ";" + string.Join(";", CBaseItem.Types.Select(s => $"{s.Text}={s.Value}").ToList()) + ";";
            // Builds the same shape from active base items as VarName=Index pairs, for
            // ContainsName to search.
            var itemNames = ";" + string.Join(";", CBaseItem.GetActiveBaseItems()?.Select(i => $"{i.VarName}={i.Index}")) + ";";
            List<CEmployeeCycle> empCycles = new List<CEmployeeCycle>();
            var set = new HashSet<string>();
            var wageParams = wagePrmeter.Split(';').Select(s => s.Trim()).ToList();
            
            foreach (var model in vmEmployeeCycles)
            {
                var empCycle = new CEmployeeCycle();
                var wageCycleModel = model.GetViewModel("WageCycle");
                // The wage cycle comes from the model's WageCycle ID, and the employee from
                // EmployeeCycle.Employee inside the model.
                empCycle.WageCycle = await CPersistable.GetAsync<CWageCycle>(Convert.ToInt32(wageCycleModel["ID"]));
                var employeeModel = model.GetViewModel("EmployeeCycle").GetViewModel("Employee");
                empCycle.Employee = await CEmployee.GetAsync<CEmployee>(Convert.ToInt32(employeeModel["ID"]));
                var employeeNo = Convert.ToInt32(employeeModel["EmployeeNo"]);
                // Throws, naming the number and cycle title, when the cycle's EmployeeNo differs
                // from the number sent in the model.
                if (empCycle.EmployeeNo != employeeNo) throw new Exception("پرسنل با شماره پرسنلي " + employeeNo + " در ماه " + empCycle.WageCycle.Title + " يافت نشد ");
                var data = model.GetViewModel("data");                               
                // Values must be initialized before the CSet calls below write into them.
                empCycle.InitializeValues();
                foreach (var wageParam in wageParams)
                {
                    // Uses the text after the first '='; "Pay=C1" gives "C1". A slash form such as
                    // "C1/a/b/2" reads "C1" as the name and 2 as the index.
                    var varName = wageParam.Split('=')[1];
                    var varNameParts = varName.Split('/');
                    var xVarName = varName;
                    var index = 0;
                    if (varNameParts.Length > 1)
                    {
                        index = Convert.ToInt32(varNameParts[3]);
                        xVarName = varNameParts[0];
                    }
                    // A value counts as empty when it is missing, empty or whitespace only.
                    var isEmpty = string.IsNullOrEmpty(Convert.ToString(data[xVarName] ?? "").Trim());
                    // Type names are checked before item names; a missing type value falls back to
                    // CBaseItem.BiVALUE.
                    if (ContainsName(typeNames, xVarName))
                        empCycle.Values.CSetType(Convert.ToInt32(data[xVarName]??CBaseItem.BiVALUE));
                    else if (ContainsName(itemNames, xVarName))
                    {
                        // Empty item values are written as 0.
                        var v = isEmpty ? 0 : Convert.ToDouble(data[xVarName]??0);
                        empCycle.Values.CSetItemValue(xVarName,v );
                        // A non-empty item whose name contains "C" marks the cycle as taxed, and
                        // any other non-empty item marks it as insured.
                        if (xVarName.Contains("C") && !isEmpty)
                            empCycle.HasTax = true;
                        else if (!isEmpty)
                            empCycle.HasInsure = true;
                    }
                    else if (xVarName == "Co" && !isEmpty)
                        empCycle.Comments = Convert.ToString(data["Co"]??"");
                    else if (xVarName == "De" && !isEmpty)
                        empCycle.Description = Convert.ToString(data["De"]??"");
                    else if (xVarName == "Ik" && !isEmpty)
                        empCycle.GenericInteger1 = Convert.ToInt32(data["Ik"]??0);
                    else if (xVarName == "Inj")
                    {
                        // Inj, Et, Pl, Bn, We, Ce and Pr are looked up and assigned even when
                        // empty. Co, De, Ik and DD are applied only when a value is present.
                        empCycle.InsureJob = CInsureJob.GetFromCodeName(Convert.ToString(data["Inj"]??""));
                    }
                    else if (xVarName == "Et")
                    {
                        empCycle.EmployeeTitle = CEmployeeTitle.GetFromCodeName(Convert.ToString(data["Et"]??""));
                    }
                    else if (xVarName == "Pl")
                    {
                        empCycle.Place = Kernel.CPlace.GetFromCodeName(Convert.ToString(data["Pl"]??""));
                    }
                    else if (xVarName == "Bn")
                    {
                        empCycle.Branch = await CTaxBranch.GetFromCodeNameAsync(Convert.ToString(data["Bn"]??""));
                    }
                    else if (xVarName == "We")
                    {
                        empCycle.WorkShop = await CWorkShop.GetFromTitleAsync(Convert.ToString(data["We"]??""));
                    }
                    else if (xVarName == "Ce")
                    {
                        empCycle.Center = CCenter.GetFromCodeName(Convert.ToString(data["Ce"]));
                    }
                    else if (xVarName == "Pr")
                    {
                        empCycle.Project = CProject.GetFromCodeName(Convert.ToString(data["Pr"]??""));
                    }
                    else if (xVarName == "DD" && !isEmpty)
                    {
                        // DD and FF are both set to the data value, each prefixed with its own
                        // fixed eight-digit string.
                        var v= Convert.ToString(data["DD"]??"");
                        empCycle.SetValueByVariableName("DD", "00000101" + v);                        
                        empCycle.SetValueByVariableName("FF", "99991231" + v);
                    }
                    else if (xVarName == string.Empty) set.Add(xVarName);
                }
                // An entry with an empty variable name is collected in the set, and any collected
                // name makes the whole call throw after that model.
                if (set.Count > 0)
                    ThrowError("محاسبه", wagePrmeter, typeNames, itemNames, set);
                empCycles.Add(empCycle);
            }
            return empCycles;
            // Matches only whole names because it searches for ";name="; "C1" does not match
            // ";C10=".
            static bool ContainsName(string text, string name) => text.Contains(";" + name + "=");
            // The message joins the step label, the raw WagePrmeter, the item lookup string and
            // the collected names.
            static void ThrowError(string str, string wagePrmeter, string typeNames, string itemNames, HashSet<string> varNames)
            {
                throw new Exception("خطا در " + str + Environment.NewLine + " عاملهاي يافت شده : " +
                    Environment.NewLine + wagePrmeter + "----------" +
                    Environment.NewLine + itemNames +
                    Environment.NewLine + string.Join(';', varNames));
            }
        }
        public Solvorio.Human.CEmployeeCycle[] BatchSaveEmployeeCycles(CEmployeeCycle[] xEmployees)
        {
            // Non-calculative base items of the current cycle are loaded once and reused for every
            // item's direct-edit save.
            var baseItemsList = this.GetNonCalculativeBaseItemsOfCurrentWageCycle(true);
            // Builds the employee-number range text that is passed to the after-batch step.
            var prompt = $" از شماره پرسنلي {xEmployees?.Min(s => s.EmployeeNo)} تا شماره پرسنلي  ${xEmployees?.Max(s => s.EmployeeNo)}";
            // Null or empty input returns null and saves nothing.
            if ((xEmployees?.Count() ?? 0) == 0) return null;
            int count = 0;
            foreach (CEmployeeCycle item in xEmployees)
            {
                (CEmployeeCycle employeeCycle, bool saved) = item.SaveDirectEditedItem(item, baseItemsList);
                // Only items whose SaveDirectEditedItem reports saved are counted.
                if (saved) count++;
            }
            var total = xEmployees?.Count() ?? 0;
            // When every item saved, the after-batch step runs with both counts.
            // When fewer items saved than were sent, this throws with the count that failed instead.
            if (count>=total)
                CEmployeeCycle.AfterBatchSaveDirectEditedItem(prompt, total, count);
            else
                throw new Exception($"ثبت اطلاعات {total - count} نفر از پرسنل با خطا مواجه شد");
            return xEmployees;
        }
        #endregion

        #region Tax Table
        public IList<CTaxTable> GetTaxTables()
        {
            // Throws when no current wage cycle is set instead of returning null.
            if (CHumanMgr.Instance().CurrentWageCycle is null ) throw new Exception("گروه پرسنلي جاري نامشخص است"); 
            return CHumanMgr.Instance().CurrentWageCycle.GetSortedTaxTable()?.Cast<CTaxTable>().ToList();
        } 
        public async Task<CTaxTable> GetTaxTable(int xID)
        {
            // ID 0 yields a new, unsaved table rather than a lookup.
            return xID == 0 ? new CTaxTable() : await CPersistable.GetAsync<CTaxTable>(xID);
        }
        public ViewModel ConvertTaxTableToViewModel(CTaxTable xTaxTable)
        {
            return new()
            {
                { "ID", xTaxTable.ID},
                { "FromSalary", xTaxTable.FromSalary},
                { "ToSalary", xTaxTable.ToSalary},
                { "TaxPercent", xTaxTable.TaxPercent},                
            }; ;
        }
        /// <summary>
        /// Copies ID, ToSalary and TaxPercent from the model; FromSalary keeps the value it already
        /// had. Returns null for a null table.
        /// </summary>
        public async Task<CTaxTable> ConvertViewModelToTaxTable(CTaxTable xTaxTable, ViewModel xModel)
        {
            if (xTaxTable is null) return null;
            // A missing ID becomes 0.
            xTaxTable.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");
            xTaxTable.ToSalary = Convert.ToDouble($"{xModel["ToSalary"]}");
            xTaxTable.TaxPercent = Convert.ToDouble($"{xModel["TaxPercent"]}");
            return xTaxTable;
        }
        public CTaxTable SaveTaxTable(CTaxTable xTaxTable)
        {
            if (xTaxTable is null)
                throw new ArgumentNullException("TaxTable Is Null");
            // The table is bound to the current wage cycle before Validate, so validation sees
            // that cycle.
            xTaxTable.WageCycle = CHumanMgr.Instance().CurrentWageCycle;
            var error = xTaxTable?.Validate();
            // Any non-zero validation code is cast to ETaxTableError and thrown as its message.
            if (error != 0)
                throw new Exception(CTaxTable.GetErrorMessage((ETaxTableError)error));
            xTaxTable?.Save();
            return xTaxTable;
        }
        public async Task DeleteTaxTable(int xID)
        {
            var taxTable = await GetTaxTable(xID);
            // Throws when the lookup returns null.
            if (taxTable is null) throw new Exception("كارگاه مربوطه پيدا نشد");
            taxTable?.Delete();
        }
        public IList<CTaxTable> GenerateStandardTaxTables()
        {
            return CTaxTable.GenerateStandardTaxTables();
        }
        #endregion

        #region Wage Cycle
        public IList<TextValue> GetMothGroupList()
        {
            return CWageCycle.GetMothGroupList();
        }
        /// <summary>
        /// ID 0 creates a new wage cycle through CWageCycle.New(null); any other ID loads it with
        /// GetXAsync.
        /// </summary>
        public async Task<CWageCycle> GetWageCycle(int xID = 0)
        {
            return xID == 0 ? CWageCycle.New(null) : await CPersistable.GetXAsync<CWageCycle>(xID);
        }
        public async Task<CWageCycle> SetCurrentWageCycle(int xID)
        {
            var result = await GetWageCycle(xID);
            if (result == null ) return null;
            // Replaces the manager's current wage cycle, which every later call that reads
            // CurrentWageCycle will use. Not-found IDs leave it unchanged.
            CHumanMgr.Instance().CurrentWageCycle = result;
            return result;
        }
        /// <summary>
        /// Returns null for null input. GenLd items are converted only when xGetGenLd is true, and
        /// GenericDoc is reduced to its ID.
        /// </summary>
        public ViewModel ConvertWageCycleToViewModel(CWageCycle xModel, bool xGetGenLd = false)
        {
            if (xModel is null) return null;
            return new()
            {
                {"ID", xModel.ID},
                {"Title", xModel.Title},
                {"Editable", xModel.Editable},
                {"EmployeeGroup", ConvertEmployeeGroupToViewModel(xModel.EmployeeGroup)},
                {"WageDoc", ConvertWageDocToViewModel(xModel.WageDoc)},
                {"CloseOpenTitle", xModel.CloseOpenTitle},
                {"HasGenldItems", xModel.HasGenldItems },
                { "GenLdItems", !xGetGenLd?null:xModel?.GenLdItemsSorted()?.Select(s =>
                    _kernelRepository.ConvertGenldItemToViewModel(s as CGenLdItem,true) ) },
                { "GenericDoc", xModel?.GenericDoc is null? null : new ViewModel() { { "ID",xModel.GenericDoc.ID} } },
            };
        }

        
        /// <summary>
        /// Static, so the stored report list is shared by every repository instance.
        /// </summary>
        public static List<CRptTaxFileItem> TaxReportFileData { get; set; }
        /// <summary>
        /// The interface property reads and writes the same static storage.
        /// </summary>
        List<CRptTaxFileItem> IHumanRepository.TaxReportFileData { 
            get => TaxReportFileData; 
            set => TaxReportFileData = value; 
        }

        /// <summary>
        /// SavedCount becomes 0 for a null tuple. The item list is stored in TaxReportFileData and
        /// then projected one ViewModel per item in list order.
        /// </summary>
        public ViewModel ConvertTaxReportToViewModel(Tuple<int, List<CRptTaxFileItem>> xTuple)
        {
            var result = new ViewModel()
            {
                { "SavedCount", xTuple?.Item1??0}
            };

            TaxReportFileData = xTuple.Item2;
            // The array is sized from the list count, so an empty list gives an empty Items array.
            ViewModel[] viewItems = new ViewModel[xTuple.Item2.Count];
            if (xTuple.Item2?.Count > 0)
            {
                for (int i = 0; i < xTuple.Item2?.ToList().Count; i++)
                {
                    var item = xTuple.Item2.ToList()[i];
                    viewItems[i] = new ViewModel
                    {
                        { "SSN", item.SSN},
                        { "RowNo", item.RowNo},
                        { "EmpName", item.EmpName},
                        { "FileName", item.FileName},
                        { "Result", item.Result},
                        { "TaxValue", item.TaxValue},
                        { "Taged", item.Taged},
                        { "Comments", item.Comments},
                    };
                }
            }
            result["Items"] = viewItems;
            return result;
        }
        /// <summary>
        /// The incoming date and number are replaced before the manager call, and the method
        /// returns null when no current wage cycle is set.
        /// </summary>
        public Tuple<CWageCycle, bool, bool> CloseWageCycle(string xDocDate, int xDocNo, bool xGenerateGenLd)
        {
            CWageCycle wageCycle = CHumanMgr.Instance().CurrentWageCycle;
            if (wageCycle == null) return null;
            var wageDoc = CHumanMgr.Instance().CurrentWageDoc;
            var docDate = CalrenorDateTime.ShamsiToday();
            // Today's Shamsi date is used unless it falls before the wage document's StartDate or
            // after its EndDate, in which case EndDate is used.
            if (docDate.CompareTo(wageDoc.StartDate) < 0 || docDate.CompareTo(wageDoc.EndDate) > 0) docDate = wageDoc.EndDate;
            xDocDate = docDate;
            // Reuses the cycle's DocNo when it is set; with DocNo 0 and a highest document number
            // of 41, the new number is 42.
            xDocNo = wageCycle.DocNo == 0 ? wageDoc.GetMaxNo() + 1 : wageCycle.DocNo;
            return CHumanMgr.Instance().CloseWageCycle(wageCycle.ID, xDocDate, xDocNo, xGenerateGenLd);
        }
        /// <summary>
        /// Returns null when no current wage cycle is set; otherwise returns the manager's result
        /// for reopening it.
        /// </summary>
        public bool? OpenWageCycle()
        {
            CWageCycle wageCycle = CHumanMgr.Instance().CurrentWageCycle;
            if (wageCycle == null) return null;
            return CHumanMgr.Instance().OpenCurrentWageCycle(wageCycle);
        }
        public async Task CalcCurrentWageCycle(IList<CBaseItem> xBaseItems = null,
            int xFromEmpNo = 0, int xToEmpNo = 0, int xFromYM = 0, int xToYM = 0, CancellationToken? cancellationToken = null)
        {
            // Runs the calculation on the current wage cycle, passing on the base item list and
            // the employee-number and year-month ranges.
            await CHumanMgr.Instance().CurrentWageCycle.StartCalc(xBaseItems,xFromEmpNo, xToEmpNo, xFromYM, xToYM);
        }
        public IList<CTaxFormula3> GetTaxFormulas3(string xCnd = null, bool generateFormulae = false)
        {
         
            CWageCycle wageCycle = CHumanMgr.Instance().CurrentWageCycle;
            if (wageCycle is null) throw new Exception("گروه پرسنلي جاري نامشخص است");
            // Reads the current cycle's sorted third-form tax formulas filtered by xCnd.
            IList<CTaxFormula3>? result= wageCycle.GetSortedTaxFormulas3(xCnd);
            if ((result?.Count??0) == 0) {
                // When none exist, generateFormulae creates defaults without asking; otherwise the
                // user is asked through the messenger first. Either way the cycle is saved and the
                // list is reread without xCnd.
                if (generateFormulae)
                {
                    var wageCycleWithTaxFormulas= wageCycle.GetWithTaxFormulas();
                    wageCycleWithTaxFormulas.CreateTaxFormulas3(1);
                    wageCycleWithTaxFormulas.Save();
                    result = wageCycleWithTaxFormulas.GetSortedTaxFormulas3();
                }
                else
                {
                    if (CMessengerMgr.Instance().ShowConfirm("آيا فرمولهاي پيش فرض ماليات ايجاد شود؟"))
                    {
                        var wageCycleWithTaxFormulas = wageCycle.GetWithTaxFormulas();
                        wageCycleWithTaxFormulas.CreateTaxFormulas3(1);
                        wageCycleWithTaxFormulas.Save();
                        result = wageCycleWithTaxFormulas.GetSortedTaxFormulas3();
                    }
                }
            }
            // Returns null when no formulas exist and none were created.
            return result?.Cast<CTaxFormula3>()?.ToList();
        }
        #endregion
    }
}
