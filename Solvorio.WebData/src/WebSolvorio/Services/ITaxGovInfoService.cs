/*
 * Declares tax service calls that send or inquire one CTaxGovDoc and look up a CTaxMemory by
 * economic code.
 */
using System.Security.Cryptography;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.TaxGov;

namespace WebSolvorio.Services;

public interface ITaxGovInfoService
{
    Task InquirySingleDocAsync(CTaxGovDoc taxGovDoc);
    
    Task SendSingleDocAsync(CTaxGovDoc taxGovDoc);
    
    Task<CTaxMemory?> GetTaxMemoryByEcoCodeAsync(string? economicCode);
}
