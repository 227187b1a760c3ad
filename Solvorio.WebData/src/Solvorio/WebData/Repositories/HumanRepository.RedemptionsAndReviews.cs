/*
 * Maps wage disks, redemptions, redemption items and wage dues between domain objects and
 * ViewModel dictionaries, and loads, saves and deletes redemptions. The to-view-model converters
 * take a list flag that leaves detail fields out. The from-view-model converters overwrite scalar
 * fields from their string form, then reconcile child collections: posted rows with a nonzero ID
 * update the matching child, rows with ID 0 become new children, and saved children whose IDs were
 * not posted are removed. Employee-cycle optional salary values are batch-updated by reflection,
 * and report filter form containers are built here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.TaxGov;
using Solvorio.Human;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Sale;
using Solvorio.Purchase;
using Solvorio.Person;

namespace Solvorio.WebData.Repositories
{
    public partial class HumanRepository : IHumanRepository
    {
        /// <summary>
        /// Returns null for a null disk. With xForList true, WageCycle, DebtTitles, DebtTitlesTitle
        /// and Columns are set to null so list rows stay small; with false they are filled, and the
        /// two Select calls stay lazy until the model is enumerated.
        /// </summary>
        public ViewModel ConvertWageDiskToViewModel(CWageDisk xWageDisk, bool xForList = true)
        {
            if (xWageDisk == null)
                return null;

            ViewModel result = new ViewModel
            {
                { "ID", xWageDisk.ID },
                { "Name", xWageDisk.Name },
                { "FixedColumnWidth", xWageDisk.FixedColumnWidth },
                { "SeparatorChar", xWageDisk.SeparatorChar },
                { "AllGroups", xWageDisk.AllGroups },
                { "WageCycle", xForList ? null : ConvertWageCycleToViewModel(xWageDisk.WageCycle, false) },
                { "DebtTitles", !xForList ? xWageDisk.DebtTitles?.Select(s => ConvertWageDebtTitleToViewModel(s)) : null },
                { "DebtTitlesTitle", xForList ? null : xWageDisk.DebtTitlesTitle },
                { "Columns", !xForList ? xWageDisk.Columns?.Select(col => ConvertWageDiskColumnToViewModel(col)) : null }, 
            };

            return result;
        }

        public async Task<CWageDisk> ConvertViewModelToWageDisk(CWageDisk wageDisk, ViewModel model)
        {
            // Interpolating a missing value yields an empty string. A missing boolean falls back
            // to "false", but any text other than True/False makes Convert.ToBoolean throw.
            wageDisk.Name = $"{model["Name"]}";
            wageDisk.FixedColumnWidth = Convert.ToBoolean($"{model["FixedColumnWidth"] ?? "false"}");
            // Keeps only the first character; an empty value gives the default char '\0'.
            wageDisk.SeparatorChar = $"{model["SeparatorChar"]}".FirstOrDefault();
            wageDisk.AllGroups = Convert.ToBoolean($"{model["AllGroups"] ?? "false"}");

#region debt titles

            // Expects comma-separated IDs, e.g. "3,,7" gives [3, 7]; empty pieces are dropped, and
            // a non-numeric piece throws.
            string debtTitleIds = $"{model["debtTitleIds"]}";
            int[] editedDebtTitleIds = debtTitleIds.Split(",", StringSplitOptions.RemoveEmptyEntries).Select(w => Convert.ToInt32(w)).ToArray();

            // Unknown IDs are added as stubs carrying only the ID, creating the set first if it is
            // null.
            foreach (int id in editedDebtTitleIds)
            {
                if (wageDisk.DebtTitles == null || !wageDisk.DebtTitles.Any(w => w.ID == id))
                {
                    (wageDisk.DebtTitles ??= new BindingSet<CWageDebtTitle>()).Add(new CWageDebtTitle{ID = id});
                }
            }

            if (wageDisk.DebtTitles != null)
            {
                // Iterates a ToList copy so that removing from the set does not break the loop.
                // Example: titles {3, 5} with "3,7" posted become {3, 7}.
                foreach (CWageDebtTitle title in wageDisk.DebtTitles.ToList())
                {
                    if (!editedDebtTitleIds.Contains(title.ID))
                        wageDisk.DebtTitles.Remove(title);
                }
            }

#endregion

#region columns

            // Columns is a JSON array of row models. When it is missing, "[]" gives no rows, so
            // the cleanup loop below removes every saved column.
            JsonDocument doc = JsonDocument.Parse($"{model["Columns"] ?? "[]"}");
            ViewModel[] data = doc.RootElement.Deserialize<ViewModel[]>();

            List<int> editedIds = [];

            foreach (var item in data)
            {
                int id = Convert.ToInt32($"{item["ID"]}");
                if (id != 0)
                    editedIds.Add(id);


                // An existing column is looked up only for a saved disk and a nonzero ID;
                // otherwise, or when no match is found, NewColumn supplies one.
                CWageDiskColumn info = (!wageDisk.IsNew && id != 0 ? wageDisk.Columns.FirstOrDefault(w => w.ID == id) : null) ?? wageDisk.NewColumn();

                info.Title = $"{item["Title"]}";
                // The disk's own view model names the number and expression OrderNo and VarName.
                info.ColumnNo = Convert.ToInt32($"{item["ColumnNo"] ?? item["OrderNo"] ?? 0}");
                // The column type is read from the "DueType" key.
                info.Type = Convert.ToInt32($"{item["DueType"] ?? 0}");
                info.Expression = $"{item["Expression"] ?? item["VarName"]}";
                info.Width = Convert.ToInt32($"{item["Width"] ?? 0}");
                info.PrintType = Convert.ToInt32($"{item["PrintType"] ?? 0}");
                info.Op = Convert.ToInt32($"{item["Op"] ?? 0}");
                info.IsHmd = Convert.ToBoolean($"{item["IsHmd"] ?? false}");
                // Only new columns are added; matched ones were edited in place.
                if (info.IsNew)
                    wageDisk.Columns.Add(info);
            }

            // Snapshot again before removing. Columns with ID 0 were just added in this call, so
            // they are never removed here.
            foreach (var i in wageDisk.Columns.ToList())
            {
                if (i.ID != 0 && !editedIds.Contains(i.ID))
                {
                    wageDisk.Columns.Remove(i);
                }
            }

#endregion

            // No await runs, so the method completes synchronously with the same instance it was
            // given.
            return wageDisk;
        }
        #region Redemption
        public async Task<IList<CRedemption>> GetRedemptions()
        {
            return await CRedemption.GetListAsync<CRedemption>("");
        }

        /// <summary>
        /// List rows get only the title and print flags; the detail form also gets FooterText,
        /// EmployeeID and the converted Items.
        /// </summary>
        public ViewModel ConvertRedemptionToViewModel(CRedemption xRedemption, bool xIsList = true)
        {
            if (xRedemption == null)
                return null;

            ViewModel result = new ViewModel
            {
                { "ID", xRedemption.ID },
                { "Title", xRedemption.Title },
                { "PrintEmployeeStartDate", xRedemption.PrintEmployeeStartDate },
                { "PrintContractStartDate", xRedemption.PrintContractStartDate },
                { "PrintContractEndDate", xRedemption.PrintContractEndDate },
                { "PrintEmployeeEndDate", xRedemption.PrintEmployeeEndDate },
                { "PrintEmployeeJob", xRedemption.PrintEmployeeJob },
                { "PrintEmployeeSubSb", xRedemption.PrintEmployeeSubSb },
                { "PrintEmployeeTitle", xRedemption.PrintEmployeeTitle },
                { "PrintNo", xRedemption.PrintNo },
                { "PrintAccountNo", xRedemption.PrintAccountNo },
                { "PrintTel", xRedemption.PrintTel },
                { "PrintAddress", xRedemption.PrintAddress },
            };

            if (!xIsList)
            {
                result["FooterText"] = xRedemption.FooterText;
                result["EmployeeID"] = xRedemption.EmployeeID;
                result["Items"] = xRedemption.Items?.Select<CRedemptionItem, ViewModel>(s => ConvertCRedemptionItemToViewModel(s));
            }


            return result;
        }

        /// <summary>
        /// ID 0 yields a new unsaved redemption in a completed task, so callers can await both
        /// cases the same way.
        /// </summary>
        public Task<CRedemption> GetRedemption(int xID) => xID == 0 ? Task.FromResult(CRedemption.New()) : CRedemption.GetXAsync<CRedemption>(xID);

        /// <summary>
        /// For ID 0 GetRedemption returns a fresh object, so false is returned only when loading an
        /// existing ID gives null.
        /// </summary>
        public async Task<bool> DeleteRedemption(int xID)
        {
            CRedemption report = await GetRedemption(xID);
            if (report == null)
                return false;

            report.Delete();
            return true;
        }

        /// <summary>
        /// Validation runs before Save; the saved instance is returned to the caller.
        /// </summary>
        public CRedemption SaveRedemption(CRedemption xRedemption)
        {
            xRedemption?.Validate();
            xRedemption.Save();
            return xRedemption;
        }

        public ViewModel ConvertCRedemptionItemToViewModel(CRedemptionItem xItem)
        {
            if (xItem == null)
                return null;

            // A flat copy of the item's fields; ExtraVals and ExtraValsObject are both passed
            // through.
            ViewModel result = new ViewModel
            {
                { "ID", xItem.ID },
                { "HasDecimal", xItem.HasDecimal },
                { "Expression", xItem.Expression },
                { "ExtraVals", xItem.ExtraVals },
                { "ExtraValsObject", xItem.ExtraValsObject },
                { "ColumnTitle", xItem.ColumnTitle },
                { "ColumnNo", xItem.ColumnNo },
                { "IsDHM", xItem.IsDHM },
                { "ObjVer", xItem.ObjVer },
                { "RowNo", xItem.RowNo },
                { "Title", xItem.Title },
            };


            return result;
        }
        /// <summary>
        /// A null model leaves the redemption untouched. Missing print flags default to true here,
        /// unlike the wage disk flags, which default to false.
        /// </summary>
        public CRedemption ConvertViewModelToRedemption(CRedemption xRedemption, ViewModel xModel)
        {
            if (xModel == null)
                return xRedemption;

            xRedemption.Title = $"{xModel["Title"]}";
            xRedemption.FooterText = $"{xModel["FooterText"]}";
            xRedemption.PrintEmployeeStartDate = Convert.ToBoolean($"{xModel["PrintEmployeeStartDate"] ?? "true"}");
            xRedemption.PrintContractStartDate = Convert.ToBoolean($"{xModel["PrintContractStartDate"] ?? "true"}");
            xRedemption.PrintContractEndDate = Convert.ToBoolean($"{xModel["PrintContractEndDate"] ?? "true"}");
            xRedemption.PrintEmployeeEndDate = Convert.ToBoolean($"{xModel["PrintEmployeeEndDate"] ?? "true"}");
            xRedemption.PrintEmployeeJob = Convert.ToBoolean($"{xModel["PrintEmployeeJob"] ?? "true"}");
            xRedemption.PrintEmployeeSubSb = Convert.ToBoolean($"{xModel["PrintEmployeeSubSb"] ?? "true"}");
            xRedemption.PrintEmployeeTitle = Convert.ToBoolean($"{xModel["PrintEmployeeTitle"] ?? "true"}");
            xRedemption.PrintNo = Convert.ToBoolean($"{xModel["PrintNo"] ?? "true"}");
            xRedemption.PrintAccountNo = Convert.ToBoolean($"{xModel["PrintAccountNo"] ?? "true"}");
            xRedemption.PrintTel = Convert.ToBoolean($"{xModel["PrintTel"] ?? "true"}");
            xRedemption.PrintAddress = Convert.ToBoolean($"{xModel["PrintAddress"] ?? "true"}");

            // Items must be a JSON array; an empty array throws, so a redemption cannot be
            // converted with no items.
            JsonDocument doc = JsonDocument.Parse($"{xModel["Items"]}");
            ViewModel[] data = doc.RootElement.Deserialize<ViewModel[]>();
            if (data.Count() == 0)
                throw new Exception("هيچ ستوني وارد نشده");


            List<int> editedIds = [];

            foreach (var item in data)
            {
                int id = Convert.ToInt32($"{item["ID"]}");
                if (id != 0)
                    editedIds.Add(id);


                // Same match-or-create rule as wage disk columns: an existing item is reused only
                // for a saved redemption and a nonzero ID.
                CRedemptionItem info = (!xRedemption.IsNew && id != 0 ? xRedemption.Items.Where(w => w.ID == id).FirstOrDefault() : null) ?? xRedemption.NewItem();
                info.Title = $"{item["Title"] ?? ""}";
                info.ColumnNo = Convert.ToInt32($"{item["ColumnNo"] ?? 0}");
                info.IsDHM = Convert.ToBoolean($"{item["IsDHM"] ?? false}");
                info.Expression = $"{item["Expression"]}";
                if (info.IsNew)
                    xRedemption.Items?.Add(info);
            }

            // Saved items whose IDs were not posted are removed; new items (ID 0) are kept.
            foreach (var i in xRedemption.Items?.ToList())
            {
                if (i.ID != 0 && !editedIds.Contains(i.ID))
                {
                    if (xRedemption == null)
                        continue;
                    xRedemption.Items?.Remove(i);
                }
            }

            return xRedemption;
        }
        #endregion

        /// <summary>
        /// Loads only the cycles whose IDs appear in the posted models and returns null if none
        /// match. For each cycle, the keys after the first two in its model are treated as property
        /// names. Only when exactly two such keys exist is each value parsed as a double and set by
        /// reflection. Example: keys {ID, X, OptA, OptB} set OptA and OptB; names without a
        /// matching property are skipped. All loaded cycles are then saved in one batch.
        /// </summary>
        public async Task<IList<CEmployeeCycle>> BatchUpdateEmployeeCyclesOptionalSalaryValues(ViewModel[] vmEmployeeCycles)
        {
            IList<CEmployeeCycle> items = GetEmployeeCycles(xCnd: Condition.MakeInNumeric("{0}", vmEmployeeCycles?.Select(s => Convert.ToInt32($"{s["ID"]}"))));
            if ((items?.Count ?? 0) == 0)
                return null;

            foreach (var item in items)
            {
                ViewModel vmItem = vmEmployeeCycles.ToList().FirstOrDefault(w => int.Parse($"{w["ID"]}") == item.ID);

                IEnumerable<string> optSalValFields = vmItem?.Keys.Skip(2);
                if (optSalValFields?.Count() == 2)
                    foreach (string field in optSalValFields)
                        item?.GetType().GetProperty(field)?.SetValue(item, double.Parse($"{vmItem[field]}"));
            }

            BatchSaveEmployeeCycles(items.ToArray());

            return items;
        }


        /// <summary>
        /// Fields are added and reset, then controls are built, and only after that are filter
        /// values applied, so the values land on built controls.
        /// </summary>
        public IFormFieldContainer GetRptCurrentWageCycleReview(ViewModel xFiltersValue = null)
        {
            IFormFieldContainer container = new FormFieldCollection().AddRptCurrentCycleReviewSideView().Reset();
            container.BuildControls();
            if (xFiltersValue != null)
                container.SetValues(xFiltersValue);

            return container;
        }        
        
        /// <summary>
        /// Same steps as the current cycle review, with the side view chosen by xAccountType, which
        /// defaults to "Place".
        /// </summary>
        public IFormFieldContainer GetRptEmpsGenAccountReview(ViewModel xFiltersValue = null, string xAccountType = "Place")
        {
            IFormFieldContainer container = new FormFieldCollection().AddRptEmpsGenAccountsSideView(xAccountType).Reset();
            container.BuildControls();
            if (xFiltersValue != null)
                container.SetValues(xFiltersValue);

            return container;
        }

        #region wage due
        /// <summary>
        /// Flat copy of a wage due, with its debt converted to a nested view model.
        /// </summary>
        private ViewModel WageDueToViewModel(CWageDue s)
        {
            return new ViewModel
            {
                { "ID", s.ID },
                { "DueNo", s.DueNo },
                { "DueDate", s.DueDate },
                { "Amount", s.Amount },
                { "Title", s.Title },
                { "ReadOnly", s.ReadOnly },
                { "IsPayed", s.IsPayed },
                { "IsPayedTitle", s.IsPayedTitle },
                { "Year", s.Year },
                { "Month", s.Month },
                { "Debt", ConvertWageDebtToViewModel(s.Debt) },
                { "MonthTitle", s.MonthTitle },
            };
        }
        /// <summary>
        /// The "as" cast turns any IGenLdItem that is not a CGenLdItem into null before it reaches
        /// the kernel repository.
        /// </summary>
        private ViewModel GenLdItemToViewModel(IGenLdItem s) => _kernelRepository.ConvertGenldItemToViewModel(s as CGenLdItem);

        /// <summary>
        /// Passes false to ask for the detail form of the cycle.
        /// </summary>
        private ViewModel EmployeeCycleToViewModel(CEmployeeCycle s) => ConvertEmployeeCycleToViewModel(s, false);

        private ViewModel WageReportColumnToViewModel(CWageReportColumn s) => ConvertWageReportColumnToViewModel(s);


        #endregion
    }
}
