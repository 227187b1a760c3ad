/*
 * Declares the tax-book contract: TTMS lists and deletion, state and city lookups, rentals and
 * contracts, the person for a chapter, control reports, the tax report with optional file export,
 * and the tax review report. Several methods take xBaseDirectory, which defaults to an empty
 * string. GetTTMSList receives the customer and vendor tree factories from the caller.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Tree;
using Solvorio.WebData.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solvorio.WebData.Repositories;

public interface ITaxBookRepository {
    IFormFieldContainer GetTTMSList(string xTTMSType, ITreeFactory xCustomerFactory, ITreeFactory xVendorFactory, ViewModel xFiltersValue = null);
    /// <summary>
    /// DeleteTTMS and DeleteTTMSContinue take the same url and id, and both return a ViewModel
    /// task.
    /// </summary>
    Task<ViewModel> DeleteTTMS(string xUrl, int xID);
    Task<ViewModel> DeleteTTMSContinue(string xUrl, int xID);
    /// <summary>
    /// These two are synchronous mappings: a URL string to a System.Type, and a kind string to
    /// ETTMSContractType.
    /// </summary>
    System.Type GetTTMSBaseTypeFromURL(string xUrl);
    Kernel.ETTMSContractType GetTTMSContractTypeByTTMSKind(string xTTMSKind);

    Task<IList<string>> GetTTMSState(string xBaseDirectory = "");
    Task<IList<string>> GetTTMSCity(string xState, string xBaseDirectory = "");
    Task<IList<ViewModel>> GetTTMSTTMSRentalList();
    Task<bool> DeleteTTMSRental(int xID);
    Task<CTTMSRental> GetTTMSRental(int xID = 0);

    Task<IList<ViewModel>> GetTTMSContractList(ETTMSContractType xType);
    Task<bool> DeleteTTMSContract(int xID);
    Task<CTTMSContract> GetTTMSContract(ETTMSContractType xType, int xID = 0);
    /// <summary>
    /// xSubSbID defaults to 0 when only the chapter type is given.
    /// </summary>
    Task<IPerson> GetTTMSPerson(ETTMSChapter xChapterType, int xSubSbID = 0);
    string GetRelatedKeyToFactory(LookupInfo xLookupInfo);
    IFormFieldContainer GetRptControlTTMS(string xReportName, ViewModel xFiltersValue = null);
    /// <summary>
    /// Dates are passed as strings, xPersonIDs is one string that defaults to empty, and xChapter
    /// defaults to 0.
    /// </summary>
    Task<IList<ViewModel>> GetRptControlPerson(string xFromDate, string xToDate, bool xCheckAllPerson = false, string xPersonIDs = "", bool xIsAggregateSmallAmounts = false, int xChapter = 0, string xBaseDirectory = "");
    Task<IList<ViewModel>> GetRptControlDetectList(string xFromDate, string xToDate, int xChapter = 0, string xBaseDirectory = "");
    Task<IList<ViewModel>> GetRptControlDefendTTMSList(string xFromDate, string xToDate, int xChapter = 0, string xBaseDirectory = "");
    Task<bool> CheckFileExistForTaxReport(string xFYear = null, int xTTMSSeasons = 0, string xFilePath = "", bool xExportTTMS = false);
    /// <summary>
    /// Every parameter has a default, so a call with no arguments is valid. xFYear and xTTMSChapter
    /// are nullable and null by default, xPersonType is default(EPersonType), and each flag
    /// defaults to false.
    /// </summary>
    Task<IList<ViewModel>> GetRptTaxReport(string? xFYear = null, int xTTMSSeasons = 0, ETTMSChapter[]? xTTMSChapter = null, string xPersonIDs = "", string xFilePath = "", int xDocStatus = 0, EPersonType xPersonType = default, bool xPersonHasTaxGov = false, bool xNoZeroOnly = false, bool xOnlyNotReported = false, bool xExportTTMS = false, bool xMarkAsReported = false, bool xIsNotAggregateLargeAmounts = false, bool xIsAggregateByPerson = false, bool xIsAggregateSmallAmounts = false, bool xApartByRentType = false, bool xReplaceExistFile = false, string xBaseDirectory = "", bool xHasSaleInFile = false, bool xHasPurchaseInFile = false, bool xHasRentInFile = false, bool xHasImportInFile = false, bool xHasExportInFile = false, bool xHasEstateInFile = false, bool xHasContractInInFile = false, bool xHasContractOutInFile = false);

    Task<IFormFieldContainer> RptReviewTax(ViewModel xFiltersValue = null);
    /// <summary>
    /// The first overload builds the container from filters alone. This one returns a non-generic
    /// IList for the given master and detail types and master row, with xMasterRowNo defaulting to
    /// 0.
    /// </summary>
    Task<System.Collections.IList> RptReviewTax(ERptTaxMasterType? xMasterType, ERptTaxDetailType? xDetailType, int xMasterRowNo = 0, ViewModel xFiltersValue = null);
}
