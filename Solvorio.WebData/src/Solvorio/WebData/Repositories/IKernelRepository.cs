/*
 * Declares the general-ledger and shared-services contract: document references and derivations,
 * attachments, document-number checks and navigation, status changes, currencies and rates, fiscal
 * years, tree access and codes, and account-tree entities with their merges. It also covers pay
 * and receive methods, banks, cash boxes, bank accounts, tax and toll lookups, report footers and
 * Excel imports. Members are a mix of awaited and synchronous calls. Most entity kinds pair a
 * ViewModel-to-entity converter with its reverse.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solvorio.WebData.Repositories
{
    public interface IKernelRepository
    {
        /// <summary>
        /// Both this and GetDocDerived return one document paired with a list of documents, so
        /// callers read Item1 and Item2 rather than named fields.
        /// </summary>
        Task<Tuple<Solvorio.Kernel.CGenericDoc, IList<Solvorio.Kernel.CGenericDoc>>> GetRefDoc(int xID);

        Task<Tuple<Solvorio.Kernel.CGenericDoc, IList<Solvorio.Kernel.CGenericDoc>>> GetDocDerived(int xID);

        Task<string[]> GetAttsBase64(int xBizID);

        /// <summary>
        /// A call with a single argument, such as GetAttachments(7), binds to the one-parameter
        /// overload below, because C# prefers the candidate that needs no default arguments;
        /// reaching this overload takes two arguments.
        /// </summary>
        Task<Solvorio.Common.AttachmentList> GetAttachments(int xListID, bool xGetNewOnZero = false);

        Task<Solvorio.Common.AttachmentList> GetAttachments(int xListID);

        Task<Solvorio.WebData.RestApiResult.CalrenorOkResult> SaveAttachments(Solvorio.Common.AttachmentList xAttsList, int xListID);

        /// <summary>
        /// The returned Task carries no result, so a caller can only await completion.
        /// </summary>
        Task DeleteDocs(int[] xIDs);

        /// <summary>
        /// Only the two business-type strings are required; any omitted argument takes the default
        /// shown in the signature.
        /// </summary>
        Task<Solvorio.Common.ViewModel> ValidateDocNo(string xBizTypeName, string xBizType, int xDocId = 0, int xDocNo = 0, string DocDate = "", Solvorio.AccessControl.EDocKind xDocKind = Solvorio.AccessControl.EDocKind.Normal, Solvorio.Common.ViewModel xValuesJson = null);

        /// <summary>
        /// GetPrevDocID below has the same parameter list, so the two can be swapped by direction
        /// alone.
        /// </summary>
        Task<int> GetNextDocID(string xBizTypeName, int xDocID, int xDocNo = 0, string xCnd = "", string xProperteis = "");

        Task<int> GetPrevDocID(string xBizTypeName, int xDocID, int xDocNo = 0, string xCnd = "", string xProperteis = "");

        Task<Solvorio.Common.ViewModel> GetNewDocInfo(string xBizTypeName, string xDocType, Solvorio.AccessControl.EDocKind xDocKind = Solvorio.AccessControl.EDocKind.Normal, string xProperteis = "", Solvorio.Common.ViewModel xValuesJson = null);

        ViewModel ConvertGenldItemToViewModel(CGenLdItem xGenLdItem, bool GetX = false);

        IGenericAccount ConvertViewModelToAccount(CAccount xAccount, ViewModel xModel);

        IGenericAccount ConvertViewModelToSubSb(CSubSb xSubSb, ViewModel xModel);

        Task<IFinDoc> ConvertVmToFinDoc(Type xType, ViewModel xVm, int xDocID, string xDocType);

        /// <summary>
        /// xDraftConfirm is true unless the caller passes false, and the result pairs a count-like
        /// int with a string.
        /// </summary>
        Task<Tuple<int, string>> ChangeStatusDocs(int[] xIDs, Solvorio.Kernel.EDocStatus xToStatus, bool xDraftConfirm = true, bool xUseSessionForLoad = false, IUser xCurrentUser = null);

        Task<IEnumerable<ECurrency>> GetAvailableCurrencys();

        Task<IList<Solvorio.Kernel.Currency.CurrencyPickerType>> GetAvailableCurrency(bool xRemoveBaseCurrency, string xDocDate, string xCurrencyAgreementRate);

        Task<IList<Solvorio.Common.ViewModel>> GetListCurrencyRate();

        Task<Solvorio.Kernel.CCurrencyRate> GetCurrencyRate(int xID);

        Task<bool> DeleteCurrencyRate();

        Task<Solvorio.Kernel.CCurrencyRate> SaveCurrencyRate(Solvorio.Kernel.CCurrencyRate xCurrencyRate);

        CCurrencyRate ConvertViewModelToCurrencyRate(Solvorio.Kernel.CCurrencyRate xCurrencyRate, Solvorio.Common.ViewModel xModel);

        ViewModel ConvertCurrencyRateTOViewModel(Solvorio.Kernel.CCurrencyRate xCurrencyRate);

        /// <summary>
        /// Takes and returns strings: one JSON text in, another out, with no typed model in
        /// between.
        /// </summary>
        string ConvertCurrencyRateToKeyValuePairJson(string ratesJson);

        Task<Double> GetCurrentCurrencyRate(string xCurrencyAgreementRate, ECurrency xCurrentCurrency, string xDocDate);

        Task<List<Tuple<ECurrency, Double>>> GetAllCurrencyRate(string xCurrencyAgreementRate, string xDocDate);

        Task<Solvorio.Kernel.CFYear> GetFYear(int xID = 0, bool xHasNew = false);

        Task<IList<Solvorio.Kernel.CFYear>> GetFYears(bool xIsBrief = false);

        Task<IList<string>> GetRealYears();


        Task<Solvorio.Kernel.CFYear> GetLastFYear();

        /// <summary>
        /// Three-valued like SetCurrentStock, so a null result needs its own handling.
        /// </summary>
        Task<bool?> SetCurrentFYear(int xID, bool xIsDefault = false);

        Task<Solvorio.Kernel.CFYear> SaveFYear(Solvorio.Kernel.CFYear xFYear);

        ViewModel ConvertFYearToViewModel(Solvorio.Kernel.CFYear xFyear);

        Solvorio.Kernel.CFYear ConvertViewModelToFYear(CFYear xFyear, ViewModel xModel);

        /// <summary>
        /// Define access level to access posItule in TreeAccess table for all organization Posisions
        /// In the first compile all orgPosistions value is default
        /// By any change setting in orgPosistions, all orgPosistion that it's access for it, will change.
        /// </summary>
        bool SaveTreeAccess(ITreeFactory xFactory, List<ViewModel> xModelList);

        /// <summary>
        /// The code comes back as a long, while node IDs here are int.
        /// </summary>
        Task<long> GetNewCode(string TreeType, int NodeID);

        /// <summary>
        /// The non-generic IList means elements arrive as object and must be cast by the caller;
        /// GetAccounts, GetCenters, GetPlaces and GetProjects share this.
        /// </summary>
        Task<IList> GetAccessControlNodeList(ITreeFactory xFactory);

        Task<bool> DeleteGenericAccount(IGenericAccount xGenericAccount, EAccountType xAccountType);

        Task<IList> GetAccounts(bool xGetIsIdle = true, int xSubSbID = 0, ETTMSChapter xTTMSChapterType = ETTMSChapter.Unknown, int xCode = 0);

        Task<IList> GetCenters(bool xGetIsIdle = true, int xCode = 0);

        ViewModel ConvertCenterToViewModel(Solvorio.Kernel.CCenter xCenter, bool xGetPath = false);


        /// <summary>
        /// xIsLeaf defaults to true here, while GetGood in the inventory contract defaults its
        /// xIsLeaf to false.
        /// </summary>
        Task<IGenericAccount> GetGenericAccount(EAccountType xAccountType, int xId = 0, IGenericAccount xParent = null, bool xIsLeaf = true);


        IGenericAccount ConvertViewModelToGenericAccount(IGenericAccount xGenericAccount, ViewModel xModel);

        Task<IList> GetPlaces(bool xGetIsIdle = true, int xCode = 0);

        Task<IList> GetProjects(bool xGetIsIdle = true, int xCode = 0);

        ViewModel ConvertProjectToViewModel(Solvorio.Kernel.CProject xProject, bool xGetPath = false);

        Task<IList<CSubSb>> GetSubSbs(int AccountID = 0, bool xGetIsIdle = true, bool xGetSourceRelatedToAccount = false, int xParentID = 0, int xCode = 0);

        Task<CSubSb> GetSubSb(int xID);

        Task<ViewModel> ConvertSubSbToViwModel(Solvorio.Kernel.CSubSb xSubsb, bool xIsList = true, bool xGetX = false, bool xGetPath = false);

        ViewModel ConvertAccountToViewModel(Solvorio.Kernel.CAccount xAccount, bool xGetPath = false);


        /// <summary>
        /// Synchronous, unlike most saves here; the account type is nullable and null when omitted.
        /// </summary>
        IGenericAccount SaveGenericAccount(IGenericAccount xGenericAccount, EAccountType? xAccountType = null);

        /// <summary>
        /// Each Merge member takes two int IDs, so swapped arguments compile; named arguments keep
        /// source and destination clear.
        /// </summary>
        Task<CAccount> MergeAccount(int xSourceID, int xDestinationID);

        Task<CProject> MergeProject(int xSourceID, int xDestinationID);

        Task<CCenter> MergeCenter(int xSourceID, int xDestinationID);

        Task<CPlace> MergePlace(int xSourceID, int xDestinationID);

        Solvorio.Common.ViewModel ConvertPlaceToViewModel(Solvorio.Kernel.CPlace xPlace, bool xGetPath = false);

        Task<CSubSb> MergeSubSb(int xSourceID, int xDestinationID);

        Task<IList<GenericDocProxy>> GetDocInfoDocs(string xSourceEvent);


        Task<string> SaveReArrangeDocNo(ViewModel model);

        /// <summary>
        /// GetRcvMethods below has an identical parameter list, so only the method name separates
        /// pay lookups from receive lookups.
        /// </summary>
        Task<IList<CRcvPayMethod>> GetPayMethods(bool xGetIsIdle = true, ERcvPayMethodType? xMethodType = null);

        Task<IList<CRcvPayMethod>> GetRcvMethods(bool xGetIsIdle = true, ERcvPayMethodType? xMethodType = null);

        Task<IList<CAppUser>> GetCreatorUser(string xDocType);

        Task<CRcvPayMethod> GetPayMethod(int xID);

        Task<CRcvPayMethod> GetRcvMethod(int xID);

        Task<bool> DeleteRcvPayMethod(int xID);

        CRcvPayMethod SaveRcvPayMethod(CRcvPayMethod xRcvPay);

        ViewModel ConvertRcvPayMethodToViewModel(CRcvPayMethod xInput);

        CRcvPayMethod ConvertViewModelToRcvPayMethod(CRcvPayMethod xRcvMethod, ViewModel xModel);

        Task<CBank> GetBank(int xID);

        Task<IList<CBank>> GetBanks();

        CBank SaveBank(CBank xBank);

        Task<bool> DeleteBank(int xID);

        ViewModel ConvertBankToViewModel(CBank xBank);

        CBank ConvertViewModelToBank(CBank xBank, ViewModel xModel);


        Task<CCash> GetCash(int xID);

        Task<IList<CCash>> GetCashs(bool xGetIsIdle = true, int xCode = 0);

        Task<IList<CSubSb>> GetCashAccountSubSbList(bool xGetIsIdle = true, int xCode = 0);

        CCash SaveCash(CCash xCash);

        Task<bool> DeleteCash(int xID);

        Task<bool> UpdateCashToDefault(int xID);


        Task<CBankAccount> GetBankAccount(int xID);

        CBankAccount SaveBankAccount(CBankAccount xBankAccount);

        /// <summary>
        /// Returns its list synchronously, while GetCashs returns a Task.
        /// </summary>
        IList<CBankAccount> GetBankAccounts(bool xGetIsIdle = true, int xCode = 0);

        Task<bool> DeleteBankAccount(int xID);

        Task<bool> UpdateBankAccountToDefault(int xID);

        IList<ViewModel> GetBankTransactionsInfo();

        ViewModel ConvertBankAccountToViewModel(CBankAccount xBankAccount);

        /// <summary>
        /// The bank account is passed by ref, so the argument must be an assignable variable (not a
        /// property), and the callee may replace what that variable refers to.
        /// </summary>
        CBankAccount ConvertViewModelToBankAccount(ref CBankAccount xBankAccount, ViewModel xModel);

        Task<IList<ViewModel>> GetTaxRateGroups();

        /// <summary>
        /// Value lookups take an amount, while the percent lookups below take a tax-group string;
        /// all four take the date as a string.
        /// </summary>
        Task<double> GetTaxValue(string xDate, double xAmount);

        Task<double> GetTollValue(string xDate, double xAmount);

        Task<double> GetTaxPercent(string xDate, string xTaxGroupRate);

        Task<double> GetTollPercent(string xDate, string xTaxGroupRate);

        Task<IList<ViewModel>> GetFinBillsForSelect();

        Task<ViewModel> GetAccountsRemains(int xAccountID = 0, int xSubSbID = 0, int xProjectID = 0, int xPlaceID = 0, int xCenterID = 0);

        Task<Common.ViewModel> RptReviewFactory(ERptReviewKernel xAccountType, ViewModel xFiltersValue = null, string xDetailName = null, int xMasterID = 0, string xMasterPath = null);

        /// <summary>
        /// Same signature as GetRelatedKeyToFactory in the inventory contract, so a class
        /// implementing both interfaces satisfies both with one public method unless it implements
        /// them explicitly.
        /// </summary>
        string GetRelatedKeyToFactory(LookupInfo xLookupInfo);

        /// <summary>
        /// Exposes the ASP.NET Core HttpContext through the repository, returned synchronously.
        /// </summary>
        HttpContext GetCurrentHttpContext();

        /// <summary>
        /// With no arguments the footers come back as ViewModels; the overload below takes a
        /// subsystem and report name and returns CReportFooter entities instead.
        /// </summary>
        IList<ViewModel> GetReportFooters();
        IList<CReportFooter> GetReportFooters(string subSystem,string reportName);

        ViewModel ConvertReportFooterToViewModel(CReportFooter reportFooter);

        Task<CReportFooter> GetReportFooter(int id);

        ViewModel ConvertFooterItemToViewModel(FooterItem footerItem);

        Task DeleteReportFooter(int reportFooterId);

        Task<CReportFooter> SaveReportFooter(CReportFooter reportFooter);

        CReportFooter ConvertViewModelToReportFooter(CReportFooter reportFooter, ViewModel viewModel);

        Task<List<ExcelFileData>> PrepareExcelFilesToTreeConvert(string xTreeType = "", string xCnd = "", bool Active = false);

        /// <summary>
        /// Like SaveAccountFromExcel, the awaited result is typed only as object, so callers must
        /// know or test its runtime type.
        /// </summary>
        Task<object> SaveSubSbFromExcel(List<ViewModel> xModels, ESubSbPersonType xPersonType, bool xUpdateExisting);

        Task<object> SaveAccountFromExcel(List<ViewModel> xModels, string xTreeType);

    }
}
