/*
 * Declares the repository contract for employees, wage documents, wage cycles, base items,
 * formulas, tax data, bank files, debts, reports and related lookups. Members are grouped per
 * entity type, and most groups offer the same set: list everything, fetch one by id (usually as a
 * Task), save and return the entity, delete (always asynchronous), and convert in both directions
 * between the entity and a ViewModel. The ViewModel-to-entity converters take the entity to fill
 * as an argument and return it, so a caller supplies an existing or new instance rather than
 * receiving one built from scratch. The only state exposed on the contract is TaxReportFileData.
 */
using Solvorio.Common;
using Solvorio.Human;

namespace Solvorio.WebData.Repositories;

/// <summary>
/// Implementations must supply every member; adding or changing a signature here breaks each
/// implementing class and any mock of it.
/// </summary>
public interface IHumanRepository
{
	/// <summary>
	/// A settable list of CRptTaxFileItem held on the repository instance. It is the same element
	/// type carried inside the tuple from SaveTaxFromFile and consumed by
	/// ConvertTaxReportToViewModel.
	/// </summary>
	List<CRptTaxFileItem> TaxReportFileData { get; set; }

	// CEmployeeGroup -------------------------------------------------
	IList<CEmployeeGroup> GetEmployeeGroups();
	Task<CEmployeeGroup> GetEmployeeGroup(int xId);
	Task<bool> DeleteEmployeeGroup(int xId);
	CEmployeeGroup SaveEmployeeGroup(CEmployeeGroup xEmployeeGroup);
	/// <summary>
	/// xGetItems defaults to false, so callers that need more than the group's own fields must pass
	/// true explicitly.
	/// </summary>
	ViewModel ConvertEmployeeGroupToViewModel(CEmployeeGroup xEmployeeGroup, bool xGetItems = false);
	CEmployeeGroup ConvertViewModelToEmployeeGroup(CEmployeeGroup xGroup, ViewModel xModel);

	// CWageDoc -------------------------------------------------
	IList<CWageDoc> GetWageDocs(bool noDiffList = false);
	Task<CWageDoc> GetWageDoc(int xId);
	CWageDoc GetLastWageDoc();
	CWageDoc GetFirstWageDoc();
	Task<bool> DeleteWageDoc(int xId);
	CWageDoc SaveWageDoc(CWageDoc xWageDoc);
	bool CreateNewDiff();
	/// <summary>
	/// Takes an id and returns the resulting wage document asynchronously. GetCurrentWageDoc is the
	/// synchronous read counterpart.
	/// </summary>
	Task<CWageDoc> SetCurrentWageDoc(int xID);
	CWageDoc GetFirstMonthOfYear();
	CWageDoc GetLastMonthOfYear();
	CWageDoc GetCurrentWageDoc();
	ViewModel ConvertWageDocToViewModel(CWageDoc xWageDoc);
	CWageDoc ConvertViewModelToWageDoc(CWageDoc xWageDoc, ViewModel xModel);

	// CBaseItem -------------------------------------------------
	IList<CBaseItem> GetBaseItems(bool xForReadFile = false, bool xNonCalculative = false, bool xAllFishItems = false, int xBaseItemOrder = 0);
	IList<CBaseItem> GetDefaultBaseItems();
	Task<CBaseItem> GetBaseItem(int xId);
	CBaseItem GetBaseItemByVarName(string xVarName);
	Task<bool> DeleteBaseItem(int xId);
	CBaseItem SaveBaseItem(CBaseItem xBaseItem);
	/// <summary>
	/// Unlike SaveBaseItem, this overload works from an id plus a ViewModel, is asynchronous and
	/// returns a ViewModel rather than the entity.
	/// </summary>
	Task<ViewModel> SaveBaseItemWithValueSelection(int baseItemId, ViewModel xModel);
	/// <summary>
	/// Receives a plain string array rather than ViewModels and returns nothing.
	/// </summary>
	void SaveDefaultBaseItems(string[] xModel);
	/// <summary>
	/// Identifies the two base items only by id, in contrast to ChangeFormulaOrder, which takes one
	/// id and a direction flag.
	/// </summary>
	Task<ViewModel> ChangeBaseItemOrder(int xId1, int xId2);
	ViewModel ConvertBaseItemToViewModel(CBaseItem xBaseItem);
	CBaseItem ConvertViewModelToBaseItem(CBaseItem xBaseItem, ViewModel xModel);
	IList<CBaseItem> GetBaseItemsGuide();
	IList<CBaseItem> GetAllBaseItemsGuide();
	Task<IList<CBaseItem>> GetCalculativeBaseItems();

	// CEmployeeTitle -------------------------------------------------
	Task<CEmployeeTitle> GetEmployeeTitle(int xId);
	IList<CEmployeeTitle> GetEmployeeTitles();
	CEmployeeTitle SaveEmployeeTitle(CEmployeeTitle xEmployeeTitle);
	Task<bool> DeleteEmployeeTitle(int xId);
	ViewModel ConvertEmployeeTitleToViewModel(CEmployeeTitle xEmployeeTitle);
	CEmployeeTitle ConvertViewModelToEmployeeTitle(CEmployeeTitle xEmployeeTitle, ViewModel xModel);

	// CBankWage -------------------------------------------------
	CBankWageFile GetBankWageFile();
	/// <summary>
	/// Employee numbers are passed as a start and end pair, and places arrive as a single string in
	/// xPlaceIds rather than a collection.
	/// </summary>
	Task<IList<CRptBankFile>> GetRptBankFileData(int xStartEmployeeNo, int xEndEmployeeNo, int xAccountTypeID, int xBaseItemID, bool xSortByEmployeeNo, string xPlaceIds);
	ViewModel ConvertRptBankFileDataToViewModel(CRptBankFile xRptBankFile);
	ViewModel ConvertBankWageFileToViewModel(CBankWageFile xBankWageFile);
	CBankWageFile SaveBankWageFile(CBankWageFile xBankWageFile);
	CBankWageFile ConvertViewModelToBankWageFile(CBankWageFile xBankWageFile, ViewModel xModel);

	// CWageDebtTitle -------------------------------------------------
	IList<CWageDebtTitle> GetWageDebtTitles();
	Task<CWageDebtTitle> GetWageDebtTitle(int xID);
	ViewModel ConvertWageDebtTitleToViewModel(CWageDebtTitle xWageDebt);
	CWageDebtTitle ConvertViewModelToWageDebtTitle(CWageDebtTitle xWageDebtTitle, ViewModel xModel);
	CWageDebtTitle SaveWageDebtTitle(CWageDebtTitle xWageDebtTitle);
	/// <summary>
	/// The method name spells Dept while its section uses Debt. Implementations and callers must
	/// use this exact spelling.
	/// </summary>
	Task DeleteWageDeptTitle(int xID);
	Task<CWageDue> GetNewDue(CWageDebt xWageDebt);

	// CWageDebt -------------------------------------------------
	Task<CWageDebt> GetWageDebt(int xDocId = 0);
	/// <summary>
	/// Returns an IFormFieldContainer instead of a list of entities. Filters are optional and
	/// default to null.
	/// </summary>
	IFormFieldContainer GetWageDebtList(ViewModel xFiltersValue = null);
	Task<bool> DeleteWageDebt(int xId);
	CWageDebt SaveWageDebt(CWageDebt xWageDebt);
	/// <summary>
	/// This converter is asynchronous, while ConvertViewModelToWageDebtTitle in the previous group
	/// is synchronous.
	/// </summary>
	Task<CWageDebt> ConvertViewModelToWageDebt(CWageDebt xWageDebt, ViewModel xModel);
	ViewModel ConvertWageDebtToViewModel(CWageDebt xWageDebt);
	ViewModel ConvertWageDueToViewModel(CWageDue xWageDue);

	// CAccountType -------------------------------------------------
	Task<CAccountType> GetAccountType(int xId);
	IList<CAccountType> GetAccountTypes();
	CAccountType SaveAccountType(CAccountType xAccountType);
	Task DeleteAccountType(int xId);
	ViewModel ConvertAccountTypeToViewModel(CAccountType xAccountType);
	CAccountType ConvertViewModelToCAccountType(CAccountType xAccountType, ViewModel xModel);

	// CEmployeeJob -------------------------------------------------
	IList<CEmployeeJob> GetEmployeeJobs();
	Task<CEmployeeJob> GetEmployeeJob(int xID);
	CEmployeeJob ConvertViewModelToEmployeeJob(CEmployeeJob xWageDebtTitle, ViewModel xModel);
	ViewModel ConvertEmployeeJobToViewModel(CEmployeeJob xWageDebt);
	CEmployeeJob SaveEmployeeJob(CEmployeeJob xEmployeeJob);
	Task DeleteEmployeeJob(int xID);

	// CWorkShop -------------------------------------------------
	IList<CWorkShop> GetWorkShops();
	Task<CWorkShop> GetWorkShop(int xID);
	Task<CWorkShop> ConvertViewModelToWorkShop(CWorkShop xWageDebtTitle, ViewModel xModel);
	ViewModel ConvertWorkShopToViewModel(CWorkShop xWageDebt);
	CWorkShop SaveWorkShop(CWorkShop xEmployeeJob);
	Task DeleteWorkShop(int xID);

	// CTaxBranch -------------------------------------------------
	IList<CTaxBranch> GetTaxBranches();
	Task<CTaxBranch> GetTaxBranch(int xID);
	CTaxBranch SaveTaxBranch(CTaxBranch xTaxBranch);
	Task DeleteTaxBranch(int xID);
	ViewModel ConvertTaxBranchToViewModel(CTaxBranch xTaxBranch);
	Task<CTaxBranch> ConvertViewModelToTaxBranch(CTaxBranch xTaxBranch, ViewModel xModel);

	// CWageDocItem -------------------------------------------------
	Task<CWageDocItem> GetWageDocItem(int xID);
	IList<CWageDocItem> GetWageDocItems();
	CWageDocItem SaveWageDocItem(CWageDocItem xWageDocItem);
	Task DeleteWageDocItem(int xID);
	/// <summary>
	/// Returns nothing, so a caller cannot get the copied item back from this call.
	/// </summary>
	void CopyOfAWageDocItem(int xID);
	Task SubSbControl();
	Task ReadWageDocItemsFromFile();
	Task RecordWageDocItemsToFile();
	/// <summary>
	/// Both items are named by id: currentID is the one being moved and secondaryID the other one.
	/// </summary>
	Task<ViewModel> ChangeWageDocItemOrder(int currentID, int secondaryID);
	ViewModel ConvertWageDocItemToViewModel(CWageDocItem xWageDocItem);
	Task<CWageDocItem> ConvertViewModelToWageDocItem(CWageDocItem xWageDocItem, ViewModel xModel);

	// CImportWageDocItem -------------------------------------------------
	CImportWageDocItem ConvertViewModelToImportWageDocItem(ViewModel xModel);
	/// <summary>
	/// The two flags are independent booleans passed by position, so swapping deleteCurrent and
	/// overwrite at a call site still compiles.
	/// </summary>
	void SaveReadWageDocItems(ViewModel[] items, bool deleteCurrent, bool overwrite);

	// CEmployeeCycle -------------------------------------------------
	IList<CEmployeeCycle> GetEmployeeCycles(int xStartNo = 0, int xEndNo = 0, string xCnd = "");
	Task<CEmployeeCycle> GetEmployeeCycle(int xID, bool xGetx = false);
	IList<CEmployeeCycle> GetSortedEmployeeCycles(CEmployee xEmployee);
	Task<CEmployeeCycle> ConvertViewModelToEmployeeCycle(CEmployeeCycle xEmployeeCycle, ViewModel xModel);
	ViewModel ConvertEmployeeCycleToViewModel(CEmployeeCycle xEmployeeCycle, bool xGetItems = false);
	CEmployeeCycle SaveEmployeeCycle(CEmployeeCycle xEmployeeJob);
	Task<bool> DeleteEmployeeCycle(int xID);
	Task<CEmployeeCycle> CalculateEmployeeCycle(CEmployeeCycle xEmployeeJob);
	/// <summary>
	/// Takes the imported rows plus a wage cycle id and yields a CWageCycle rather than the saved
	/// cycles.
	/// </summary>
	Task<CWageCycle> SaveImportItemsEmCycle(ViewModel[] xModels, int xWageCycleID);
	Task<IList<CEmployeeCycle>> ConvertBatchViewModelToEmployeeCyclesWageParams(ViewModel[] vmEmployeeCycles);
	/// <summary>
	/// Array in, array out, so the batch saves with one call.
	/// </summary>
	CEmployeeCycle[] BatchSaveEmployeeCycles(CEmployeeCycle[] xEmployees);
	/// <summary>
	/// Item1 is an int and Item2 the list of CRptTaxFileItem. ConvertTaxReportToViewModel accepts
	/// exactly this tuple type, so the result can be passed to it unchanged.
	/// </summary>
	Task<Tuple<int, List<CRptTaxFileItem>>> SaveTaxFromFile(ViewModel[] xModels, int xBaseItemID, int xWageDocID);

	// CTaxTable -------------------------------------------------
	IList<CTaxTable> GetTaxTables();
	Task<CTaxTable> GetTaxTable(int xID);
	Task<CTaxTable> ConvertViewModelToTaxTable(CTaxTable xWageDebtTitle, ViewModel xModel);
	ViewModel ConvertTaxTableToViewModel(CTaxTable xWageDebt);
	CTaxTable SaveTaxTable(CTaxTable xEmployeeJob);
	Task DeleteTaxTable(int xID);
	IList<CTaxTable> GenerateStandardTaxTables();

	// CWageCycle -------------------------------------------------
	IList<TextValue> GetMothGroupList();
	/// <summary>
	/// xID defaults to 0 when omitted.
	/// </summary>
	Task<CWageCycle> GetWageCycle(int xID = 0);
	Task<CWageCycle> SetCurrentWageCycle(int xID);
	ViewModel ConvertWageCycleToViewModel(CWageCycle xModel, bool xGetGenLd = false);
	ViewModel ConvertTaxReportToViewModel(Tuple<int, List<CRptTaxFileItem>> xTuple);

	IList<CBaseItem> GetBaseItemsByCurrentEmployeeCycle();
	/// <summary>
	/// Returns three values at once: Item1 is the CWageCycle, and Item2 and Item3 are two separate
	/// booleans. The document date is passed as a string, not a DateTime.
	/// </summary>
	Tuple<CWageCycle, bool, bool> CloseWageCycle(string xDocDate, int xDocNo, bool xGenerateGenLd);
	/// <summary>
	/// Nullable bool, so a caller must handle null in addition to true and false.
	/// </summary>
	bool? OpenWageCycle();
	/// <summary>
	/// Every parameter is optional. The base-item list defaults to null, the four int bounds to 0,
	/// and the token is a nullable CancellationToken that defaults to null rather than
	/// CancellationToken.None.
	/// </summary>
	Task CalcCurrentWageCycle(IList<CBaseItem> xBaseItems = null, int xFromEmpNo = 0, int xToEmpNo = 0, int xFromYM = 0, int xToYM = 0, CancellationToken? cancellationToken = null);

	// CFormula -------------------------------------------------
	Task<CFormula> GetFormula(int xID);
	IList<CFormula> GetFormulae();
	CFormula SaveFormula(CFormula xFormula);
	Task DeleteFormula(int xID);
	IList<CImportFormula> GetDefaultFormulae();
	Task SaveDefaultFormulae(ViewModel xModel);
	/// <summary>
	/// xUp chooses the direction of the move for the single formula named by xCurrentID.
	/// </summary>
	Task<ViewModel> ChangeFormulaOrder(int xCurrentID, bool xUp);
	ViewModel ConvertFormulaToViewModel(CFormula xFormula);
	ViewModel ConvertImportFormulaToViewModel(CImportFormula xFormula);
	Task<CFormula> ConvertViewModelToFormula(CFormula xFormula, ViewModel xModel);
	Task<CImportFormula> ConvertViewModelToImportFormula(ViewModel xModel);

	// CTaxFormula3 -------------------------------------------------
	IList<CTaxFormula3> GetTaxFormulas3(string xCnd = null, bool generateFormulae = false);
	Task<CTaxFormula3> GetTaxFormula3(int xID);
	CTaxFormula3 ConvertViewModelToTaxFormula3(CTaxFormula3 xTaxFormula, ViewModel xModel);
	ViewModel ConvertTaxFormula3ToViewModel(CTaxFormula3 xTaxFormula);
	CTaxFormula3 SaveTaxFormula3(CTaxFormula3 xTaxFormula);

	/// <summary>
	/// Takes an array of ViewModels. GetCurrentBaseItems returns CBaseItem entities, so the two are
	/// not symmetric in type.
	/// </summary>
	Task SaveCurrentBaseItems(ViewModel[] xModel);
	IList<CBaseItem> GetCurrentBaseItems();

	// CEmployeeNoName -------------------------------------------------
	IList<CEmployeeNoName> GetEmployeeNoNames(bool xGetByCurrentWageCycle = false, bool xGetByCurrentActiveEmployeeNoNames = false, bool xGetByCurrentActiveEmployeeGroup = false);
	ViewModel ConvertEmployeeNoNameToViewModel(CEmployeeNoName xEmployee);
	Task<string> ChangeEmployeeGroup(ViewModel xModel);

	// CEmployee -------------------------------------------------
	Task<CEmployee> GetEmployee(int xID);
	/// <summary>
	/// xShowIdle defaults to true, so a bare call does not pass false for it.
	/// </summary>
	IList<CEmployee> GetEmployees(int xStartNo = 0, int xEndNo = 0, bool xShowIdle = true);
	ViewModel ConvertEmployeeToViewModel(CEmployee xEmployee, bool xGetItems = false);
	/// <summary>
	/// Argument order is ViewModel then entity, the reverse of ConvertViewModelToEmployee on the
	/// next line. Both parameters have different types, so a swap fails to compile rather than
	/// silently misbehaving.
	/// </summary>
	Task<CEmployee> ConvertViewModelToEmployeeBatch(ViewModel xVM, CEmployee xEmployee);
	Task<CEmployee> ConvertViewModelToEmployee(CEmployee xEmployee, ViewModel xVM);
	/// <summary>
	/// The three booleans travel with the batch, separate from the employee data itself.
	/// </summary>
	CEmployee[] BatchSaveEmployees(CEmployee[] xEmployees, bool xHasAccountNo, bool xHasSubsbCol, bool xHasEmailCol);
	Task<IList<CEmployee>> ConvertBatchViewModelToEmployees(ViewModel[] vmEmployees);
	CEmployee SaveEmployee(CEmployee xEmployee);
	Task<bool> DeleteEmployee(int xId);

	/// <summary>
	/// Input is a System.Data.DataTable, named with its full namespace because this file does not
	/// import System.Data.
	/// </summary>
	Task<ViewModel> ReadEmployeeFromExcelFile(System.Data.DataTable xData, bool xCreateSubSb, int xParentSubSbID, bool xFromCurrentMonth, int xWorkShopID);
	/// <summary>
	/// Takes two separate byte arrays and no workshop id, unlike the Excel import above.
	/// </summary>
	Task<ViewModel> ReadEmployeeFromInsureFile(byte[] xKarFilebytes, byte[] xWorkFileBytes, bool xCreateSubSb, int xParentSubSbID, bool xFromCurrentMonth);
	Task<System.Data.DataTable> ConvertViewModelToDataTable(ViewModel[] xData);

	// CEmployeePlace -------------------------------------------------
	Task<IList<CEmployeePlace>> GetEmployeePlaces(bool xShowIdle = true, int xCode = 0);
	/// <summary>
	/// All three parameters are optional, including a parent place and a leaf flag that defaults to
	/// true.
	/// </summary>
	Task<CEmployeePlace> GetEmployeePlace(int xId = 0, CEmployeePlace xParent = null, bool xIsLeaf = true);
	CEmployeePlace SaveEmployeePlace(CEmployeePlace xEmployeePlace);
	/// <summary>
	/// Here the leaf flag is required and has no default, unlike GetEmployeePlace.
	/// </summary>
	Task<bool> DeleteEmployeePlace(int xID, bool xIsLeaf);

	ViewModel ConvertEmployeePlaceToViewModel(CEmployeePlace xEmployeePlace, bool xGetPath = false);

	CEmployeePlace ConvertViewModelToEmployeePlace(CEmployeePlace xEmployeePlace, ViewModel xModel);

	// CValueSelection -------------------------------------------------
	IList<CValueSelection> GetValueSelections(CBaseItem xBaseItem);
	Task<CValueSelection> GetValueSelection(int xID);
	CValueSelection SaveValueSelection(CValueSelection xValueSelection);
	Task DeleteValueSelection(int xID);
	Task<CValueSelection> ConvertViewModelToValueSelection(CValueSelection xValueSelction, ViewModel xModel);
	/// <summary>
	/// GetRelatedBaseItem defaults to true, so the related base item is requested unless a caller
	/// passes false.
	/// </summary>
	ViewModel ConvertValueSelectionToViewModel(CValueSelection xValueSelection, bool GetRelatedBaseItem = true);

	// CFunctionGuide
	IList<BaseItemFunctionGuide> GetBaseItemFunctionGuide();
	ViewModel ConvertFunctionGuideToViewModel(BaseItemFunctionGuide xFunctionGuide);
	ViewModel ConvertDebtGroupToViewModel(CWageDebtGroup xDebtGroup);
	ViewModel ConvertInsureJobToViewModel(CInsureJob xInsureJob);
	IList<CInsureJob> GetInsureJobs();

	IList<CBaseItem> GetNonCalculativeBaseItemsOfCurrentWageCycle(bool xEditableOnly = true);

	Task SaveReplaceValues(ViewModel xModel);


	/// <summary>
	/// Filtered by an ETaxParam value.
	/// </summary>
	IList<WageParam> GetWageParams(ETaxParam xTaxParam);
	ViewModel ConvertWageParamToViewModel(WageParam xWageParam);
	Task<WageParam> GetWageParam(int xID);
	/// <summary>
	/// Returns a string derived from the LookupInfo argument.
	/// </summary>
	string GetRelatedKeyToFactory(LookupInfo xLookupInfo);

	/// <summary>
	/// xForList defaults to true. Pass false when the full report is wanted rather than a list row.
	/// </summary>
	ViewModel ConvertWageReportToViewModel(CWageReport xWageReport, bool xForList = true);
	IList<CWageReport> GetWageReports();
	Task<CWageReport> GetWageReport(int xID);
	Task<bool> DeleteWageReport(int xID);
	ViewModel ConvertWageReportColumnToViewModel(CWageReportColumn xItem);
	/// <summary>
	/// xAllGroups is required, while xWithDueItems defaults to false.
	/// </summary>
	IList<TextValue> GetEmployeeColumnTypes(bool xAllGroups, bool xWithDueItems = false);
	Task<CWageReport> ConvertViewModelToWageReport(CWageReport xWageReport, ViewModel xModel);
	CWageReport SaveWageReport(CWageReport xWageReport);
	/// <summary>
	/// Builds a report from a title and two flags synchronously, with no ViewModel involved.
	/// </summary>
	CWageReport CreateDefaultWageReport(string xTitle, bool xDesignPerMonth, bool xAllGroups);

	/// <summary>
	/// Returns IEnumerable rather than IList, so callers needing a count or indexing must
	/// materialise it first.
	/// </summary>
	IEnumerable<CWageDisk> GetWageDisks();
	Task<CWageDisk> GetWageDisk(int xID);
	Task<bool> DeleteWageDisk(int xId);
	ViewModel ConvertWageDiskColumnToViewModel(CWageDiskColumn xWageDiskColumn);
	ViewModel ConvertWageDiskToViewModel(CWageDisk xWageDisk, bool xForList = true);
	Task<CWageDisk> ConvertViewModelToWageDisk(CWageDisk wageDisk, ViewModel model);
	/// <summary>
	/// The only asynchronous save in the contract that also takes a related array, here of
	/// CWageDebtTitle.
	/// </summary>
	Task<CWageDisk> SaveWageDisk(CWageDisk wageDisk, CWageDebtTitle[] debtTitles);

	/// <summary>
	/// Unlike the other list getters, this one is asynchronous.
	/// </summary>
	Task<IList<CRedemption>> GetRedemptions();
	ViewModel ConvertRedemptionToViewModel(CRedemption xRedemption, bool xIsList = true);
	CRedemption SaveRedemption(CRedemption xRedemption);
	Task<bool> DeleteRedemption(int xID);
	Task<CRedemption> GetRedemption(int xID);
	ViewModel ConvertCRedemptionItemToViewModel(CRedemptionItem xItem);
	CRedemption ConvertViewModelToRedemption(CRedemption xRedemption, ViewModel xModel);

	// ---------------------- reports -------------------------------
	IFormFieldContainer GetRptCurrentWageCycleReview(ViewModel xFiltersValue = null);
	/// <summary>
	/// xAccountType defaults to the string "Place".
	/// </summary>
	IFormFieldContainer GetRptEmpsGenAccountReview(ViewModel xFiltersValue = null, string xAccountType = "Place");
}
