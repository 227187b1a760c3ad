/*
 * Copies values posted from a web view model onto an employee cycle, a wage debt with its dues,
 * and a wage disk with its columns, then returns the same object it was given. Nested references
 * arrive as JSON elements. Each one is deserialized into a view model, and its ID is either stored
 * as-is or used to load the referenced entity asynchronously. The debt and disk methods also
 * reconcile child rows: posted IDs mark rows to keep, and existing rows with a nonzero ID that was
 * not posted are removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Person;
using Solvorio.Kernel;
using Solvorio.Human;
using Microsoft.AspNetCore.Http;
using Solvorio.AccessControl;
using Solvorio.Purchase;
using Solvorio.Book;
using System.Text.Json;
using Solvorio.WebData;

namespace Solvorio.WebData.Repositories
{
    public partial class HumanRepository : IHumanRepository
    {
        /// <summary>
        /// Returns null for a null cycle, before the model is read at all; otherwise it edits the
        /// passed cycle in place and returns it.
        /// </summary>
        public async Task<CEmployeeCycle> ConvertViewModelToEmployeeCycle(CEmployeeCycle xEmployeeCycle, Solvorio.Common.ViewModel xModel)
        {
            if (xEmployeeCycle == null) return null;

            var objver = Convert.ToInt32($"{xModel["ObjVer"] ?? 0}");
            // The stored version is compared with the posted one before any field is touched; a
            // missing ObjVer is read as 0.
            CPersistable.ValidateObjectVersion(xEmployeeCycle.ObjVer, objver, xEmployeeCycle?.LogDescription ?? "");

            // Place, Center and Project are read only when their kernel flag is on. If the flag is
            // off, or the key is missing or is not a JSON element, the existing reference is kept.
            if (CKernelMgr.Instance().UsePlace && xModel["Place"] is JsonElement && JsonSerializer.Deserialize<Solvorio.Common.ViewModel>((JsonElement)xModel["Place"]) is Solvorio.Common.ViewModel place)
                xEmployeeCycle.Place = await CPersistable.GetAsync<CPlace>(Convert.ToInt32($"{place["ID"] ?? 0}"));

            // WorkShop, EmployeeTitle, Branch and InsureJob keep only the ID, with no load; an
            // object without an ID gives 0.
            if (xModel["WorkShop"] is JsonElement && JsonSerializer.Deserialize<Solvorio.Common.ViewModel>((JsonElement)xModel["WorkShop"]) is Solvorio.Common.ViewModel workShop)
                xEmployeeCycle.WorkShopID = Convert.ToInt32($"{workShop["ID"] ?? 0}");

            if (xModel["EmployeeTitle"] is JsonElement && JsonSerializer.Deserialize<Solvorio.Common.ViewModel>((JsonElement)xModel["EmployeeTitle"]) is Solvorio.Common.ViewModel employeeTitle)
                xEmployeeCycle.EmployeeTitleID = Convert.ToInt32($"{employeeTitle["ID"] ?? 0}");

            if (xModel["Branch"] is JsonElement && JsonSerializer.Deserialize<Solvorio.Common.ViewModel>((JsonElement)xModel["Branch"]) is Solvorio.Common.ViewModel branch)
                xEmployeeCycle.BranchID = Convert.ToInt32($"{branch["ID"] ?? 0}");

            if (xModel["InsureJob"] is JsonElement && JsonSerializer.Deserialize<Solvorio.Common.ViewModel>((JsonElement)xModel["InsureJob"]) is Solvorio.Common.ViewModel insurejob)
                xEmployeeCycle.InsureJobID = Convert.ToInt32($"{insurejob["ID"] ?? 0}");

            if (CKernelMgr.Instance().UseCenter && xModel["Center"] is JsonElement && JsonSerializer.Deserialize<Solvorio.Common.ViewModel>((JsonElement)xModel["Center"]) is Solvorio.Common.ViewModel center)
                xEmployeeCycle.Center = await CPersistable.GetAsync<CCenter>(Convert.ToInt32($"{center["ID"] ?? 0}"));


            if (CKernelMgr.Instance().UseProject && xModel["Project"] is JsonElement && JsonSerializer.Deserialize<Solvorio.Common.ViewModel>((JsonElement)xModel["Project"]) is Solvorio.Common.ViewModel project)
                xEmployeeCycle.Project = await CPersistable.GetAsync<CProject>(Convert.ToInt32($"{project["ID"] ?? 0}"));

            // Booleans are parsed from their string form, so a missing key becomes "False". Any
            // text other than true or false throws FormatException.
            xEmployeeCycle.HasTax = Convert.ToBoolean($"{xModel["HasTax"] ?? false}");
            xEmployeeCycle.Comments = $"{xModel["Comments"] ?? ""}".CalrenorPersianCharNormalization();
            xEmployeeCycle.HasInsure = Convert.ToBoolean($"{xModel["HasInsure"] ?? false}");
            xEmployeeCycle.IsAdviser = Convert.ToBoolean($"{xModel["IsAdviser"] ?? false}");

            var xTaxExemptionPercent = Convert.ToDouble($"{xModel["TaxExemptionPercent"] ?? 0}");
            // Out-of-range percentages fall back to 0 instead of failing: 35.5 is kept, while 120
            // or -5 become 0.
            xEmployeeCycle.TaxExemptionPercent = (0 <= xTaxExemptionPercent && xTaxExemptionPercent <= 100) ? xTaxExemptionPercent : 0;

            // Values map to properties by position. For example, [10, 20] sets Value0 = 10 and
            // Value1 = 20. The array may not be longer than the set of Value properties the type
            // declares.
            if (xModel["Values"] is JsonElement && JsonSerializer.Deserialize<double[]>((JsonElement)xModel["Values"]) is double[] values
                    && values?.Count() > 0)
            {
                var num = 0;
                foreach (double val in values)
                {
                    xEmployeeCycle?.GetType()?.GetProperty($"Value{num}")
                        .SetValue(xEmployeeCycle, val);
                    num++;
                }
            }

            return xEmployeeCycle;
        }

        /// <summary>
        /// Applies header fields and references first, then the dues. A null debt returns null
        /// before the model is read.
        /// </summary>
        public async Task<CWageDebt> SaveWageDebtChanges(CWageDebt xWageDebt, Solvorio.Common.ViewModel xModel)
        {
            if (xWageDebt == null) return null;

            // The ID comes from the model, not from the passed object; a missing ID gives 0, which
            // the empty-dues check below treats as a new debt.
            xWageDebt.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");

            xWageDebt.IsIdle = Convert.ToBoolean($"{xModel["IsIdle"] ?? false}");
            xWageDebt.Amount = Convert.ToDouble($"{xModel["Amount"] ?? 0}");
            // String interpolation turns a missing key into an empty string rather than null.
            xWageDebt.FileNo = (string)$"{xModel["FileNo"]}";
            xWageDebt.PayDate = (string)$"{xModel["PayDate"]}";
            xWageDebt.Dsc = (string)$"{xModel["Dsc"]}";

            if (xModel["DebtGroup"] is JsonElement && JsonSerializer.Deserialize<Solvorio.Common.ViewModel>((JsonElement)xModel["DebtGroup"]) is Solvorio.Common.ViewModel debtGroup)
                xWageDebt.DebtGroup = await CPersistable.GetAsync<CWageDebtGroup>(Convert.ToInt32($"{debtGroup["ID"] ?? 0}"));

            if (xModel["DebtTitle"] is JsonElement && JsonSerializer.Deserialize<Solvorio.Common.ViewModel>((JsonElement)xModel["DebtTitle"]) is Solvorio.Common.ViewModel debtTitle)
                xWageDebt.DebtTitle = await CPersistable.GetAsync<CWageDebtTitle>(Convert.ToInt32($"{debtTitle["ID"] ?? 0}"));

            if (xModel["Employee"] is JsonElement && JsonSerializer.Deserialize<Solvorio.Common.ViewModel>((JsonElement)xModel["Employee"]) is Solvorio.Common.ViewModel employee)
            {
                var empId = Convert.ToInt32($"{employee["ID"] ?? 0}");
                xWageDebt.Employee = await CPersistable.GetAsync<CEmployee>(empId);
            }

            // Dues must be present. Its string form is parsed as a JSON array of view models.
            var xDues = JsonDocument.Parse(xModel["Dues"].ToString())?.RootElement.Deserialize<Solvorio.Common.ViewModel[]>();


            // An empty list is rejected for an existing debt, but a new debt with no dues is
            // returned as it is.
            if (xDues?.Count() == 0)
            {
                if (xWageDebt?.ID > 0) throw new Exception("هيچ سطري وارد نشده");
                return xWageDebt;
            }

            // This list is passed to the per-due helper and read afterwards to decide which
            // existing dues to drop.
            var xEditedIds = new List<int>();
            foreach (var item in xDues)
            {
                await convertJsonElementToDueItem(item, xWageDebt, xEditedIds);
            }

            // The loop runs over a snapshot copy so that Remove does not break enumeration. Dues
            // with ID 0 are never removed here.
            foreach (var item in xWageDebt.Dues?.ToList())
            {
                if (item.ID != 0 && !xEditedIds.Contains(item.ID)) xWageDebt.Dues.Remove(item);
            }

            return xWageDebt;
        }


        /// <summary>
        /// Has no null guard. Name, AllGroups, FixedColumnWidth, SeparatorChar and Columns must all
        /// be in the model, and SeparatorChar must be exactly one character or Convert.ToChar
        /// throws.
        /// </summary>
        public async Task<CWageDisk> SaveWageDiskChanges(CWageDisk wageDisk, Solvorio.Common.ViewModel model)
        {
            wageDisk.Name = model["Name"].ToString();
            wageDisk.AllGroups = Convert.ToBoolean(((object)model["AllGroups"]).ToString());
            wageDisk.FixedColumnWidth = Convert.ToBoolean(((object)model["FixedColumnWidth"]).ToString());
            wageDisk.SeparatorChar = Convert.ToChar(((object)model["SeparatorChar"]).ToString());

            if (model["WageCycle"] is JsonElement && JsonSerializer.Deserialize<Solvorio.Common.ViewModel>((JsonElement)model["WageCycle"]) is Solvorio.Common.ViewModel wageCycle)
            {
                var wageCycleId = Convert.ToInt32(wageCycle["ID"]?.ToString() ?? "0");
                wageDisk.WageCycle = await CPersistable.GetAsync<CWageCycle>(wageCycleId);
            }

            var columns = JsonDocument.Parse(model["Columns"].ToString())?.RootElement.Deserialize<Solvorio.Common.ViewModel[]>();

            // A disk must keep at least one column, whether it is new or already exists.
            if (columns.Count() == 0)
            {
                throw new Exception("هيچ ستوني وارد نشده است!");
            }

            // Zero IDs are filtered out, because they mark columns posted as new.
            var editedIds = columns.Select(item => Convert.ToInt32(item["ID"].ToString())).Where(id => id != 0).ToList();


            // حذف سطر ات حذف شده
            wageDisk?.Columns?.RemoveAll(item => (item.ID != 0 && !editedIds.Contains(item.ID)));

            foreach (var item in columns)
            {
                var colId = Convert.ToInt32(item["ID"].ToString());

                // A new disk or a posted ID of 0 always gets a fresh column. A posted ID that is
                // not in the list, such as 7 when the disk only has 3 and 5, also gets a fresh
                // column.
                CWageDiskColumn xColumn = (!wageDisk.IsNew && colId != 0) ?
                    wageDisk.Columns.Where(x => x.ID == colId).FirstOrDefault() :
                    null;

                CWageDiskColumn column = (xColumn != null) ? xColumn : wageDisk.NewColumn();

                column.VarName = item["VarName"].ToString() ?? "";
                column.Width = Convert.ToInt32(item["Width"].ToString() ?? "0");
                column.OrderNo = Convert.ToInt32(item["OrderNo"].ToString() ?? "0");
                column.Title = (string)$"{item["Title"] ?? ""}";
                column.WageDisk = wageDisk;
              

                // Columns that were found are edited in place and are already in the list, so only
                // new ones are added.
                if (column.IsNew)
                {
                    wageDisk?.Columns?.Add(column);
                }
            }


            return wageDisk;
        }


    }
}
