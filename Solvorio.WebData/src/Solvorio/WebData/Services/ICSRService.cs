/*
 * Declares certificate services for person CSR records. It has two generators, each returning a
 * private key, public key and CSR as a named tuple, plus converters between Base64 and PEM text
 * and checks on keys, CSRs and a CPersonCSR.
 */
using Solvorio.Common;
using Solvorio.TaxGov;

namespace Solvorio.WebData.Services;

public interface ICSRService
{
    Task<(string privateKey, string publicKey, string csr)> GenNonGovernmentalCertAsync(string? affiliationType, string? commonName, string? nationalId,
        string? organizationName);
    
    Task<(string privateKey, string publicKey, string csr)> GenUnaffiliatedCertAsync(string? affiliationType, string? commonName, string? nationalId,
        string? province, string? city, string? givenName, string? surname);

    string? ConvertBase64PrivateKeyToPem(string? base64Key);
    string? ConvertBase64PublicKeyToPem(string? base64Key);
    string? ConvertBase64CsrToPem(string? base64Key);
    

    
    
    
    string? ExtractBase64KeyFromPem(string? pemEncodedString);

    /// <summary>
    /// Takes both keys as strings named as Base64, the same form the PEM converters above accept as
    /// input.
    /// </summary>
    bool CheckKeyPairCorrespondence(string? privateKeyBase64, string? publicKeyBase64);
    
    

    
    bool VerifyPkcs8PrivateKey(string? privateKeyBase64);
    
    public bool VerifyPublicKey(string? publicKeyBase64);
    
    public bool VerifyCsr(string? base64Csr);
    
    
    bool ValidatePersonCSR(CPersonCSR? personCSR);
}
