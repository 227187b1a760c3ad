/*
 * Maps client-side view models (string-keyed bags whose nested objects arrive as JSON elements)
 * onto employee entities, and runs bulk employee imports and saves. ConvertViewModelToEmployee
 * writes a fixed set of fields onto an existing employee, while ConvertViewModelToEmployeeBatch
 * writes only the keys present, matching them to properties by reflection.
 * ConvertBatchViewModelToEmployees loads the employees named by the models' IDs, applies each
 * model through the batch mapper, and then hands the whole set to BatchSaveEmployees. The two
 * import methods resolve their lookup entities first and then delegate to the human manager,
 * packing its counts and lists into a view model.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using System.Data;
using Solvorio.Human;
using System.Data.Common;
using System.Text.Json;

namespace Solvorio.WebData.Repositories
{
	public partial class HumanRepository : IHumanRepository
	{
		/// <summary>
		/// Updates the given employee in place and returns that same instance, or null if it is
		/// null. Scalars are read with a fallback: a missing value becomes 0, false or "", and text
		/// that does not parse throws FormatException. Nested references are applied only when the
		/// key holds a JsonElement, so other values leave the current field untouched.
		/// </summary>
		public async Task<CEmployee> ConvertViewModelToEmployee(CEmployee xEmployee, ViewModel xModel)
		{
			if (xEmployee == null)
				return null;
			CEmployee employee = xEmployee;
			// The value is formatted to text before conversion, so a JSON number 12 or the string
			// "12" both give 12, and null gives "0" and so 0.
			employee.ID = Convert.ToInt32($"{xModel["ID"] ?? 0}");
			if (xModel["EmployeeGroup"] is JsonElement jsEmployeeGroup)
			{
				// A JSON null deserializes to null and is skipped below, keeping the existing
				// group ID.
				ViewModel vmEmployeeGroup = JsonSerializer.Deserialize<ViewModel>(jsEmployeeGroup);
				if (vmEmployeeGroup != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.EmployeeGroupID = Convert.ToInt32($"{vmEmployeeGroup["ID"] ?? 0}");
				}
			}
			employee = xEmployee;
			employee.IsIdle = Convert.ToBoolean($"{xModel["IsIdle"] ?? false}");

			// Sex is written only for a positive code, so 0 or a missing value keeps the
			// employee's current gender.
			if (Convert.ToInt32($"{xModel["Sex"]?.ToString() ?? "0"}") > 0)
			{
				CEmployee empj2 = xEmployee;

				empj2.Sex = (EGender)Convert.ToInt32($"{xModel["Sex"]?.ToString() ?? "0"}");
			}

			if (xModel["Person"] is JsonElement jsPerson)
			{
				ViewModel vmPerson = JsonSerializer.Deserialize<ViewModel>(jsPerson);
				if (vmPerson != null)
				{
					// Creates a natural person when none is attached, so that the person fields
					// written below always have a person to go with.
					xEmployee.Person = xEmployee.Person ?? CPerson.New(Kernel.EPersonType.Natural);

					CEmployee empj2 = xEmployee;

					empj2.FName = $"{vmPerson["FName"] ?? ""}";
					empj2 = xEmployee;
					empj2.LName = $"{vmPerson["LName"] ?? ""}";
					empj2 = xEmployee;
					empj2.DadName = $"{vmPerson["DadName"] ?? ""}";
					empj2 = xEmployee;
					empj2.IdNo = $"{vmPerson["IdNo"] ?? ""}";
					empj2 = xEmployee;
					empj2.Email = $"{vmPerson["Email"] ?? ""}";
					empj2 = xEmployee;
					empj2.Tel = $"{vmPerson["Tel"] ?? ""}";
					empj2 = xEmployee;
					empj2.PostalCode = $"{vmPerson["PostalCode"] ?? ""}";
					empj2 = xEmployee;
					empj2.RegisterPlace = $"{vmPerson["RegisterPlace"] ?? ""}";
					empj2 = xEmployee;
					// The birth date is kept as the raw text sent by the client, with no date
					// parsing.
					empj2.BirthDate = $"{vmPerson["BirthDate"] ?? ""}";
					empj2 = xEmployee;
					empj2.BirthPlace = $"{vmPerson["BirthPlace"] ?? ""}";
					empj2 = xEmployee;
					empj2.SSN = $"{vmPerson["SSN"] ?? ""}";

					empj2 = xEmployee;
					// Convert.ToBoolean accepts "True" or "false" in any case, but text such as
					// "1" throws FormatException.
					empj2.Foreign = Convert.ToBoolean($"{vmPerson["Foreign"] ?? false}");

					empj2 = xEmployee;
					empj2.Address = $"{vmPerson["Address"] ?? ""}";

					if (vmPerson["SubSb"] is JsonElement jssubSb)
					{
						ViewModel vmsubSb = JsonSerializer.Deserialize<ViewModel>(jssubSb);
						if (vmsubSb != null)
						{
							int ID = Convert.ToInt32($"{vmsubSb["ID"] ?? 0}");
							// The sub-unit is loaded by ID rather than stored as an ID, and a
							// missing ID is sent to the lookup as 0.
							xEmployee.SubSb = await CPersistable.GetAsync<CSubSb>(ID);
						}

					}

				}
			}

			CEmployee empj = xEmployee;
			empj.EmployeeNo = Convert.ToInt32($"{xModel["EmployeeNo"] ?? 0}");

			if (xModel["AccountType"] is JsonElement jsAccountType)
			{
				ViewModel vmAccountType = JsonSerializer.Deserialize<ViewModel>(jsAccountType);
				if (vmAccountType != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.AccountTypeID = Convert.ToInt32($"{vmAccountType["ID"] ?? 0}");
				}
			}

			if (xModel["EmployeeJob"] is JsonElement jsEmployeeJob)
			{
				ViewModel vmEmployeeJob = JsonSerializer.Deserialize<ViewModel>(jsEmployeeJob);
				if (vmEmployeeJob != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.EmployeeJobID = Convert.ToInt32($"{vmEmployeeJob["ID"] ?? 0}");
				}
			}


			empj = xEmployee;
			empj.ContractStartDate = $"{xModel["ContractStartDate"] ?? ""}";
			empj = xEmployee;
			empj.ContractEndDate = $"{xModel["ContractEndDate"] ?? ""}";
			empj = xEmployee;
			empj.StartDate = $"{xModel["StartDate"] ?? ""}";
			empj = xEmployee;
			empj.EndDate = $"{xModel["EndDate"] ?? ""}";


			empj = xEmployee;
			empj.EmployeeNo = Convert.ToInt32($"{xModel["EmployeeNo"] ?? 0}");
			empj = xEmployee;
			empj.AccountNo = $"{xModel["AccountNo"] ?? ""}";
			empj = xEmployee;
			empj.InsureNo = $"{xModel["InsureNo"] ?? ""}";
			empj = xEmployee;
			empj.Comments = $"{xModel["Comments"] ?? ""}";
			empj = xEmployee;
			empj.OldInsureHistoryDays = Convert.ToInt32($"{xModel["OldInsureHistoryDays"] ?? 0}");
			empj = xEmployee;
			empj.ExperienceYears = Convert.ToInt32($"{xModel["ExperienceYears"] ?? 0}");
			empj = xEmployee;
			empj.CountryName = $"{xModel["CountryName"] ?? ""}";
			empj = xEmployee;
			empj.RetirementDate = $"{xModel["RetirementDate"] ?? ""}";

			if (xModel["EmployeePlace"] is JsonElement jsEmployeePlace)
			{
				ViewModel vmEmployeePlace = JsonSerializer.Deserialize<ViewModel>(jsEmployeePlace);
				if (vmEmployeePlace != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.EmployeePlaceID = Convert.ToInt32($"{vmEmployeePlace["ID"] ?? 0}");
				}
			}

			if (xModel["CitizenshipCountry"] is JsonElement jsCitizenshipCountry)
			{
				ViewModel vmCitizenshipCountry = JsonSerializer.Deserialize<ViewModel>(jsCitizenshipCountry);
				if (vmCitizenshipCountry != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.CitizenshipCountryID = Convert.ToInt32($"{vmCitizenshipCountry["ID"] ?? 0}");
				}
			}

			if (xModel["ResidenceCountry"] is JsonElement jsResidenceCountry)
			{
				ViewModel vmResidenceCountry = JsonSerializer.Deserialize<ViewModel>(jsResidenceCountry);
				if (vmResidenceCountry != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.ResidenceCountryID = Convert.ToInt32($"{vmResidenceCountry["ID"] ?? 0}");
				}
			}

			if (xModel["ExemptionType"] is JsonElement jsExemptionType)
			{
				ViewModel vmExemptionType = JsonSerializer.Deserialize<ViewModel>(jsExemptionType);
				if (vmExemptionType != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.ExemptionTypeID = Convert.ToInt32($"{vmExemptionType["ID"] ?? 0}");
				}
			}

			if (xModel["Degree"] is JsonElement jsDegree)
			{
				ViewModel vmDegree = JsonSerializer.Deserialize<ViewModel>(jsDegree);
				if (vmDegree != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.DegreeID = Convert.ToInt32($"{vmDegree["ID"] ?? 0}");
				}
			}

			if (xModel["ServiceType2"] is JsonElement jsServiceType2)
			{
				ViewModel vmServiceType2 = JsonSerializer.Deserialize<ViewModel>(jsServiceType2);
				if (vmServiceType2 != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.ServiceType2ID = Convert.ToInt32($"{vmServiceType2["ID"] ?? 0}");
				}
			}

			if (xModel["ContractType"] is JsonElement jsContractType)
			{
				ViewModel vmContractType = JsonSerializer.Deserialize<ViewModel>(jsContractType);
				if (vmContractType != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.ContractTypeID = Convert.ToInt32($"{vmContractType["ID"] ?? 0}");
				}
			}

			if (xModel["InsuranceType"] is JsonElement jsInsuranceType)
			{
				ViewModel vmInsuranceType = JsonSerializer.Deserialize<ViewModel>(jsInsuranceType);
				if (vmInsuranceType != null)
				{
					CEmployee empj2 = xEmployee;

					// Insurance type and furniture are resolved to wage-parameter objects by ID,
					// unlike the other references, which only store the ID.
					empj2.InsuranceType = WageParam.Get(Convert.ToInt32($"{vmInsuranceType["ID"] ?? 0}"));
				}
			}

			if (xModel["Furniture"] is JsonElement jsFurniture)
			{
				ViewModel vmFurniture = JsonSerializer.Deserialize<ViewModel>(jsFurniture);
				if (vmFurniture != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.Furniture = WageParam.Get(Convert.ToInt32($"{vmFurniture["ID"] ?? 0}"));
				}
			}

			if (xModel["Vehicle"] is JsonElement jsVehicle)
			{
				ViewModel vmVehicle = JsonSerializer.Deserialize<ViewModel>(jsVehicle);
				if (vmVehicle != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.VehicleID = Convert.ToInt32($"{vmVehicle["ID"] ?? 0}");
				}
			}

			if (xModel["EmploymentType3"] is JsonElement jsEmploymentType3)
			{
				ViewModel vmEmploymentType3 = JsonSerializer.Deserialize<ViewModel>(jsEmploymentType3);
				if (vmEmploymentType3 != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.EmploymentType3ID = Convert.ToInt32($"{vmEmploymentType3["ID"] ?? 0}");
				}
			}

			if (xModel["Exception"] is JsonElement jsException)
			{
				ViewModel vmException = JsonSerializer.Deserialize<ViewModel>(jsException);
				if (vmException != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.ExceptionID = Convert.ToInt32($"{vmException["ID"] ?? 0}");
				}
			}

			if (xModel["WorkPlace2"] is JsonElement jsWorkPlace2)
			{
				ViewModel vmWorkPlace2 = JsonSerializer.Deserialize<ViewModel>(jsWorkPlace2);
				if (vmWorkPlace2 != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.WorkPlace2ID = Convert.ToInt32($"{vmWorkPlace2["ID"] ?? 0}");
				}
			}

			if (xModel["EmployeeStatus"] is JsonElement jsEmployeeStatus)
			{
				ViewModel vmEmployeeStatus = JsonSerializer.Deserialize<ViewModel>(jsEmployeeStatus);
				if (vmEmployeeStatus != null)
				{
					CEmployee empj2 = xEmployee;

					empj2.EmployeeStatusID = Convert.ToInt32($"{vmEmployeeStatus["ID"] ?? 0}");
				}
			}


			return xEmployee;
		}





		/// <summary>
		/// Sets only the properties named by the model's keys, so fields not sent keep their
		/// values. Keys are matched case-sensitively to public CEmployee properties, and unknown or
		/// read-only ones are skipped. Property types other than the four handled below are
		/// ignored.
		/// </summary>
		public async Task<CEmployee> ConvertViewModelToEmployeeBatch(ViewModel xVM, CEmployee xEmployee)
		{
			// A null or empty model returns the employee unchanged, which also covers a model that
			// found no match in ConvertBatchViewModelToEmployees.
			if ((xVM?.Keys?.Count ?? 0) == 0) return xEmployee;
			foreach (var key in xVM.Keys)
			{
					if (key == "ID")
					{
						// The key is skipped because the caller has already matched this model to
						// the employee by ID.
						continue;
					}
					System.Reflection.PropertyInfo prop = typeof(CEmployee)?.GetProperty(key);
					if (prop == null || prop.CanWrite == false)
					{
						continue;
					}

					Type type = prop?.PropertyType;

					if (type == typeof(string))
					{
						prop.SetValue(xEmployee, $"{xVM[key]}");
					}
					else if (type == typeof(bool))
					{
						prop.SetValue(xEmployee, Convert.ToBoolean($"{xVM[key]}"));

					}
					else if (type == typeof(int) || type.IsEnum)
					{
						// Enum properties are given the parsed integer code, so an enum value must
						// arrive as its number, not its name.
						prop.SetValue(xEmployee, int.Parse($"{xVM[key]}"));

					}
					else if (type?.IsSubclassOf(typeof(CPersistable)) ?? false)
					{
						// For entity-typed properties the value must be a JSON object with an ID.
						// For example, {"ID":5} on an entity-typed key loads the entity with ID 5
						// of that property's type, and a null value leaves the property unchanged.
						if (xVM[key] != null)
						{
							string id = $"{((JsonElement)xVM[key]).GetProperty("ID")}";
							object val = await CPersistable.GetAsync(type, int.Parse(id));
							prop.SetValue(xEmployee, val);
						}

					}
			}

			return xEmployee;
		}
		/// <summary>
		/// Loads the workshop and parent sub-unit before passing the table to the manager, which
		/// returns the saved count and fills errEmps with the rows it rejected.
		/// </summary>
		public async Task<ViewModel> ReadEmployeeFromExcelFile(System.Data.DataTable xData, bool xCreateSubSb, int xParentSubSbID, bool xFromCurrentMonth, int xWorkShopID)
		{
			CWorkShop workShop = await CPersistable.GetAsync<CWorkShop>(xWorkShopID);
			CSubSb subSb = await CPersistable.GetAsync<CSubSb>(xParentSubSbID);
			List<TextValue> errEmps = new List<TextValue>();
			int nsaved = CHumanMgr.Instance().ReadEmployeeFromDataTable(xData, errEmps, xCreateSubSb, subSb, xFromCurrentMonth, workShop);
			ViewModel vm = new ViewModel();
			vm.Add("NumberSaved", nsaved);
			// Each error is reshaped into a Text/Value view model. The projection is lazy and runs
			// only when the result is enumerated, for example during serialization.
			vm.Add("errEmps", errEmps.Select(err => {
				ViewModel vmerr = new ViewModel();
				vmerr.Add("Text", err.Text);
				vmerr.Add("Value", err.Value);
				return vmerr;
			}));
			return vm;
		}

		/// <summary>
		/// The manager fills noStartDateEmps with the employees it found lacking a start date, and
		/// those are reported back as their IDs.
		/// </summary>
		public async Task<ViewModel> ReadEmployeeFromInsureFile(byte[] xKarFilebytes, byte[] xWorkFileBytes, bool xCreateSubSb, int xParentSubSbID, bool xFromCurrentMonth)
		{
			CSubSb subSb = await CPersistable.GetAsync<CSubSb>(xParentSubSbID);
			List<CEmployee> noStartDateEmps = new List<CEmployee>();
			int nsaved = CHumanMgr.Instance().ReadEmployeeFromInsureFile(xKarFilebytes, xWorkFileBytes, noStartDateEmps, xCreateSubSb, subSb, xFromCurrentMonth);
			ViewModel vm = new ViewModel();
			vm.Add("NumberSaved", nsaved);
			// The IDs are sent as one comma-separated string, for example "12,40", or "" when the
			// list is empty.
			vm.Add("noStartDateEmps", string.Join(",",noStartDateEmps?.Select(e=>e.ID)));
			return vm;
		}
		/// <summary>
		/// Every column is typed as string and taken from the first model, so the array must hold
		/// at least one model, and later models may use only keys that the first one has.
		/// </summary>
		public async Task<System.Data.DataTable> ConvertViewModelToDataTable(ViewModel[] xModels)
		{
			var dataTable = new System.Data.DataTable();

			// Create data table columns from the keys of the first ViewModel
			foreach (var key in xModels[0].Keys)
			{
				dataTable.Columns.Add(key, typeof(string));
			}

			// Convert each ViewModel into a row and add it to the dataTable
			foreach (var vm in xModels)
			{
				var row = dataTable.NewRow();
				foreach (var key in vm.Keys)
				{
					// Each value is stored as it is, so nested JSON elements are placed in the
					// string column without any conversion.
					row[key] = vm[key];
				}
				dataTable.Rows.Add(row);
			}

			return dataTable;
		}



		/// <summary>
		/// Returns null when no stored employee matches any model's ID; otherwise it returns the
		/// updated employees after the batch save.
		/// </summary>
		public async Task<IList<CEmployee>> ConvertBatchViewModelToEmployees(ViewModel[] vmEmployees)
		{
			var ids = vmEmployees?.Select(s => Convert.ToInt32($"{s["ID"]}"));
			// The IDs are fetched in one query through a numeric IN condition built from every
			// model's ID.
			IList<CEmployee> employees = CHumanMgr.Instance().GetEmployees(Condition.MakeInNumeric("{0}", ids));
			if ((employees?.Count ?? 0) == 0) return null;
			var keys = vmEmployees?.FirstOrDefault()?.Keys;

			foreach (var employee in employees)
			{
				// Each loaded employee is paired with the first model carrying its ID, so a
				// duplicate ID applies only the first of those models.
				var vmEmployee = vmEmployees.ToList().Where(w => int.Parse($"{w["ID"]}") == employee.ID).FirstOrDefault();
				await this.ConvertViewModelToEmployeeBatch(vmEmployee, employee);
			}
			var arr = employees?.ToArray();
			// The column flags are worked out case-insensitively from the first model's keys only,
			// so all models are expected to send the same columns.
			bool hasAccountNo = keys?.FirstOrDefault(s => s?.ToLower() == "accountno") != null;
			bool hasSubsbCol = keys?.FirstOrDefault(s => s?.ToLower() == "subsb") != null;
			bool hasEmailCol = keys?.FirstOrDefault(s => s?.ToLower() == "email") != null;
			this.BatchSaveEmployees(arr, hasAccountNo, hasSubsbCol, hasEmailCol);
			return employees;
		}
		public CEmployee[] BatchSaveEmployees(CEmployee[] xEmployees, bool xHasAccountNo, bool xHasSubsbCol, bool xHasEmailCol)
		{
			// Builds the message passed to the save from the lowest and highest EmployeeNo in the
			// batch. For example, employees numbered 101, 150 and 250 yield the range 101 to 250.
			string message = $" از شماره پرسنلي {xEmployees?.Min(s=>s.EmployeeNo)} تا شماره پرسنلي  {xEmployees?.Max(s=>s.EmployeeNo)}";
			CEmployee.SaveBatch(xEmployees?.ToList(), xHasAccountNo, xHasSubsbCol, xHasEmailCol, message);
			return xEmployees;
		}
	}
}
