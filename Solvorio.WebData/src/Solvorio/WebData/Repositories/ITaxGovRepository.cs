/*
 * Declares the repository contract for tax documents, person CSR records, tax memory records and
 * non-commercial transactions. Most members do one of three things: query a list returned as
 * IFormFieldContainer or IList, convert between a domain object and ViewModel, or save or delete
 * records. ConvertViewModelToPersonCSR and ConvertViewModelToTaxMemory take the existing object
 * together with the ViewModel. Each returns a Task of that same type, which matches the parameter
 * of SavePersonCSRAsync and SaveTaxMemoryAsync.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Kernel.RcvPay;
using Solvorio.TaxGov;
using Solvorio.WebData.RestApiResult;

namespace Solvorio.WebData.Repositories;

public interface ITaxGovRepository
{
    IFormFieldContainer GetSaleInvoicesToTaxGov(ViewModel? xFiltersValue = null);
    string? GetRelatedKeyToFactory(LookupInfo xLookupInfo);

    #region TaxGovDoc

    IFormFieldContainer GetTaxGovDocs(ViewModel? xFiltersValue = null);
    ViewModel ConvertTaxGovDocToViewModel(CTaxGovDoc xInput);

    /// <summary>
    /// Optional values are bound from this interface declaration when a call goes through
    /// ITaxGovRepository, whatever defaults an implementation declares. So a call that names only
    /// DocID, Ins and Inty passes null for SettelType, 0.0 for RcvPayAmount, and empty strings for
    /// DocDate and Irtaxid.
    /// </summary>
    Task<CTaxGovDoc> GenerateTaxGovDoc(int? DocID, ETaxGovDocIns? Ins, ETaxGovDocInty? Inty,
        ETaxGovDocSetm? SettelType = null, double RcvPayAmount = 0.0, string DocDate = "", string Irtaxid = "");


    Task<IList<CTaxGovDoc>> PreparingTaxGovDocsForModification(int[] ids, ETaxGovDocSetm taxGovDocPayType,
        double rcvAmount, string docDate);

    Task<IList<CTaxGovDoc>> PreparingTaxGovDocsForIdle(int[] ids, IList<string> refTaxIds,
        string docDate);

    Task<CTaxGovDoc> GetTaxGovDoc(int taxGovDocId);
    Task DeleteTaxGovDocs(int[] taxGovDocIds);

    #endregion

    #region PersonCSR

    ViewModel ConvertPersonCsrDtoToViewModel(CPersonCsrDto personCsrDto);

    Task<IList<CPersonCsrDto>> GetCSRsAsync();

    Task<(string privateKey, string publicKey, string csr)> GenerateCertificateAsync(ViewModel viewModel);
    Task SavePersonCSRAsync(CPersonCSR personCSR);
    Task<bool> DeletePersonCSRAsync(int id);

    Task<CPersonCSR> ConvertViewModelToPersonCSR(CPersonCSR personCSR, ViewModel viewModel);
    Task<CPersonCSR> GetPersonCSRAsync(int id);

    ViewModel ConvertPersonCsrToViewModel(CPersonCSR personCSR);

    Task<IList<ViewModel>> GetPersonCSRsForPickerAsync();

    Task EditPersonCSRAsync(int personCsrId, int personId, ViewModel viewModel);

    Task<CPersonCSR> GetPersonCsrByCertIdAsync(string certId);

    Task<CPersonCSR> GetPersonCsrByEcoCodeAsync(string ecoCode);
    /// <summary>
    /// Returns string? here, unlike ICSRService.ValidatePersonCSR, which takes a CPersonCSR and
    /// returns bool.
    /// </summary>
    string? ValidatePersonCSR(string? csr, string? publicKey, string? privateKey);

    #endregion

    #region TaxMemory

    IFormFieldContainer GetTaxMemories(ViewModel? filterValues = null);

    Task<CTaxMemory> GetTaxMemoryAsync(int id);


    Task SaveTaxMemoryAsync(CTaxMemory taxMemory);
    Task<bool> DeleteTaxMemoryAsync(int id);

    ViewModel ConvertTaxMemoryToViewModel(CTaxMemory taxMemory);

    Task<CTaxMemory> ConvertViewModelToTaxMemory(CTaxMemory taxMemory, ViewModel viewModel);

    Task ValidateTaxMemoriesAsync(string memoryIds);
 

    #endregion
    Task<IList<CNonCommercialTransaction>> GetNonCommercialTransList();
    ViewModel ConvertNonCommercialTransToViewModel(CNonCommercialTransaction nonCommercialTransaction);

    Task<List<CNonCommercialTransaction>> ConvertViewModelToNonCommercialTrans(IList<ViewModel> xModels);
    Task SaveNonCommercialTrans(List<CNonCommercialTransaction> commercialTransaction);
}
