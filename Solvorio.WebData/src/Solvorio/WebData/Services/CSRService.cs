using Solvorio.Common;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.TaxGov;
using Solvorio.WebData.RestApiResult;
using NHibernate.Event.Default;
using NHibernate.Linq;
using NHibernate.Linq.Functions;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Solvorio.WebData.Services;

/// <summary>
/// Builds RSA key pairs and certificate signing requests for tax invoicing, and checks keys and
/// requests given in Base64 or PEM form.
/// </summary>
public class CSRService : ICSRService
{
    private static CSRService? _instance;
    public static CSRService Instance()
    {
        if (_instance != null)
            return _instance;

        _instance = new CSRService();
        return _instance;
    }

    private const string _country = "IR"; // تعیین کشور
    private const string PRIVATE_KEY_LABEL = "PRIVATE KEY";
    private const string PUBLIC_KEY_LABEL = "PUBLIC KEY";
    private const string CERT_REQ_LABEL = "CERTIFICATE REQUEST";
    private const int KEY_LENGTH = 2048;

    /// <summary>
    /// Every argument must be non-empty; any null or empty value throws ArgumentNullException
    /// before a key is generated.
    /// </summary>
    public async Task<(string privateKey, string publicKey, string csr)> GenNonGovernmentalCertAsync(string affiliationType, string commonName, string nationalId, string organizationName)
    {
        if (string.IsNullOrEmpty(affiliationType))
            throw new ArgumentNullException(nameof(affiliationType));

        if (string.IsNullOrEmpty(commonName))
            throw new ArgumentNullException(nameof(commonName));

        if (string.IsNullOrEmpty(nationalId))
            throw new ArgumentNullException(nameof(nationalId));

        if (string.IsNullOrEmpty(organizationName))
            throw new ArgumentNullException(nameof(organizationName));

        // Generate the subject for the certificate
        var subject = GetNonGovernmentalSubject(
            affiliationType: affiliationType,
            organizationName: organizationName,
            commonName: commonName,
            nationalId: nationalId);

        return await GenCertForAsync(subject);
    }

    public async Task<(string privateKey, string publicKey, string csr)> GenUnaffiliatedCertAsync(string affiliationType, string commonName, string nationalId, string province, string city, string givenName, string surname)
    {
        if (string.IsNullOrEmpty(affiliationType))
            throw new ArgumentNullException(nameof(affiliationType));

        if (string.IsNullOrEmpty(commonName))
            throw new ArgumentNullException(nameof(commonName));

        if (string.IsNullOrEmpty(nationalId))
            throw new ArgumentNullException(nameof(nationalId));

        if (string.IsNullOrEmpty(province))
            throw new ArgumentNullException(nameof(province));

        if (string.IsNullOrEmpty(city))
            throw new ArgumentNullException(nameof(city));

        if (string.IsNullOrEmpty(givenName))
            throw new ArgumentNullException(nameof(givenName));

        if (string.IsNullOrEmpty(surname))
            throw new ArgumentNullException(nameof(surname));

        // Generate the subject for the certificate
        var subject = GetUnaffiliatedSubject(
            affiliationType: affiliationType,
            commonName: commonName,
            nationalId: nationalId,
            province: province,
            city: city,
            givenName: givenName,
            surname: surname);

        return await GenCertForAsync(subject);
    }

    /// <summary>
    /// Runs off the caller's thread because creating a 2048-bit RSA key can take a noticeable time.
    /// </summary>
    private async Task<(string privateKey, string publicKey, string csr)> GenCertForAsync(X500DistinguishedName subject)
    {
        return await CalrenorOther.RunAsync(() =>
        {
            using var rsa = RSA.Create(KEY_LENGTH);
            // The private key is exported in PKCS#8 form and the public key as
            // SubjectPublicKeyInfo, matching what VerifyPkcs8PrivateKey and VerifyPublicKey
            // import.
            var privateKey = rsa.ExportPkcs8PrivateKey();

            var csrGenerator = new CertificateRequest(subject, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            // Marks the subject as an end entity, not a CA, and limits the key to digital
            // signatures.
            csrGenerator.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
            csrGenerator.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature, false));

            var csrBytes = csrGenerator.CreateSigningRequest();
            var publicKey = rsa.ExportSubjectPublicKeyInfo();

            var csr = Convert.ToBase64String(csrBytes);
            var priKey = Convert.ToBase64String(privateKey);
            var pubKey = Convert.ToBase64String(publicKey);

            return (privateKey: priKey, publicKey: pubKey, csr: csr);
        });
    }

    public string ConvertBase64PrivateKeyToPem(string base64)
    {
        return ConvertToPem(base64, PRIVATE_KEY_LABEL);
    }

    public string ConvertBase64PublicKeyToPem(string base64)
    {
        return ConvertToPem(base64, PUBLIC_KEY_LABEL);
    }

    public string ConvertBase64CsrToPem(string base64)
    {
        return ConvertToPem(base64, CERT_REQ_LABEL);
    }

    /// <summary>
    /// Wraps the body at 64 characters per line, as PEM expects. A 1,624-character key gives 25
    /// full lines and one line of 24 characters. Empty input gives just the header and footer.
    /// </summary>
    private string ConvertToPem(string base64Content, string label)
    {
        // Create headers
        var header = "-----BEGIN " + label + "-----";
        var footer = "-----END " + label + "-----";

        // Split the content into lines of 64 characters
        var pemContent = new System.Text.StringBuilder();
        pemContent.AppendLine(header);
        for (var i = 0; i < base64Content.Length; i += 64)
        {
            var lineLength = Math.Min(64, base64Content.Length - i);
            pemContent.AppendLine(base64Content.Substring(i, lineLength));
        }
        pemContent.AppendLine(footer);
        return pemContent.ToString();
    }

    private X500DistinguishedName GetNonGovernmentalSubject(
    string affiliationType, //"حقیقي یا حقوقي"
    string organizationName,
    string commonName,
    string nationalId)
    {
        var subjectStr = $"C={_country}, " +
                         $"O={affiliationType}, " + // اگر از دستگاه های شخصي باشد بصورت نام نحوه فعاليت مالياتي و اگر از شرکت هاي مسئول باشد با نام ناشر شرکت باید پر شود
                         $"OU={organizationName}, " + // اگر از دستگاه های شخصي باشد بصورت کد ملي صاحب کسب و کار پر شود و در صورتي که از شرکت هاي مسئول باشد بصورت نام برندکالاها باشد
                         $"CN={commonName} [Stamp], " +
                         $"SERIALNUMBER={nationalId}"; // کد ملي صاحب کالا / کالاهایي که توسط دستگاه قرار است فاکتور زده شود
        return new X500DistinguishedName(subjectStr);
    }

    private X500DistinguishedName GetUnaffiliatedSubject(
        string affiliationType, //"حقیقي یا حقوقي"
        string commonName,
        string nationalId,
        string province,
        string city,
        string givenName,
        string surname)
    {
        // Values go into the subject text as they are, so a comma or equals sign inside a value
        // changes how the name is parsed.
        var subjectStr = $"C={_country}, " +
                         $"O={affiliationType}," +
                         $"CN={commonName} [Sign], " + // اگر شرکت هاي مسوئول باشد نام بیسنس روتک باید پر شود و درصورتي که توسط شخص هاي عضو انجمن باشد شماره حساب فاکتور باید پر شود
                         $"SERIALNUMBER={nationalId}, " + // اگر شرکت هاي مسوئول باشد بصورت کد اقتصادي مالک و اگر شخص هاي عضو انجمن باشد بصورت کد ملي مالک باید پر شود
                         $"ST={province}, " + // استان مالک
                         $"L={city}, " + // شهر مالک
                         $"GN={givenName}, " + // اگر شرکت هاي مسوئول باشد تاریخ ثبت شرکت و اگر شخص هاي عضو انجمن باشد نام شخص مالک باید پر شود
                         $"SN={surname}"; // اگر شرکت هاي مسوئول باشد شماره ثبت شرکت و اگر شخص هاي عضو انجمن باشد نام خانوادگی مالک باید پر شود

        return new X500DistinguishedName(subjectStr);
    }

    /// <summary>
    /// جدا کردن کلید از فرمت پي ام 
    /// </summary>
    public static string ExtractKey(string pemEncodedString)
    {
        // The back-reference \1 makes the END label match the BEGIN label. Only the first such
        // block is read, and all whitespace is removed from its body.
        var pattern = @"-----BEGIN (.*?)-----(.*?)-----END \1-----";
        var match = System.Text.RegularExpressions.Regex.Match(pemEncodedString, pattern, System.Text.RegularExpressions.RegexOptions.Singleline);

        if (match.Success)
        {
            string key = match.Groups[2].Value;
            key = System.Text.RegularExpressions.Regex.Replace(key, @"\s+", "");
            return key;
        }
        else
        {
            throw new ArgumentException("Invalid PEM-encoded string. No key found.");
        }
    }

    public string ExtractBase64KeyFromPem(string pemEncodedString)
    {
        // Drops every run of dashes around non-dash text, so both the header and the footer go.
        // The Base64 body has no dashes, so it is left whole.
        var base64 = System.Text.RegularExpressions.Regex.Replace(pemEncodedString, @"-+[^-]+-+", "");
        base64 = System.Text.RegularExpressions.Regex.Replace(base64, @"\s+", "");
        return base64;
    }

    /// <summary>
    /// بررسی جفت کلید خصوصی و عمومی از همدیگر
    /// </summary>
    public bool CheckKeyPairCorrespondence(string privateKeyBase64, string publicKeyBase64)
    {
        try
        {
            // Convert Base64 strings to byte arrays
            byte[] privateKeyBytes = Convert.FromBase64String(privateKeyBase64);
            byte[] publicKeyBytes = Convert.FromBase64String(publicKeyBase64);

            // Create RSA instances and import keys
            using var rsa = RSA.Create();

            rsa.ImportPkcs8PrivateKey(privateKeyBytes, out _);

            using var rsaPublic = RSA.Create();
            rsaPublic.ImportSubjectPublicKeyInfo(publicKeyBytes, out _);

            // Test the correspondence by signing and verifying
            var dataToSign = System.Text.Encoding.UTF8.GetBytes("Test data for signing");

            // Sign the data with the private key
            var signature = rsa.SignData(dataToSign, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);

            // Verify the signature with the corresponding public key
            return rsaPublic.VerifyData(dataToSign, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }
        catch (Exception e)
        {
            return false;
        }
    }

    /// <summary>
    ///اعتبار جفت کلید خصوصی و عمومی در فرمت پي ام
    /// </summary>
    /// <param name="privateKeyPem"></param>
    /// <param name="publicKeyPem"></param>
    /// <returns></returns>
    public bool ValidatePemKeyPair(string privateKeyPem, string publicKeyPem)
    {
        using var rsaPrivate = RSA.Create();
        rsaPrivate.ImportFromPem(privateKeyPem);

        using var rsaPublic = RSA.Create();
        rsaPublic.ImportFromPem(publicKeyPem);

        RSAParameters privateKeyParams = rsaPrivate.ExportParameters(true);
        RSAParameters publicKeyParams = rsaPublic.ExportParameters(false);

        // The pair is judged to match when the moduli are equal. A key that cannot be read throws
        // from ImportFromPem rather than returning false.
        if (!privateKeyParams.Modulus!.SequenceEqual(publicKeyParams.Modulus!))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// تعتبار سنجي کلید خصوصي 64 بیسیي
    /// </summary>
    public bool VerifyPkcs8PrivateKey(string privateKeyBase64)
    {
        try
        {
            var privateKeyBytes = Convert.FromBase64String(privateKeyBase64);

            using var rsa = RSA.Create();

            rsa.ImportPkcs8PrivateKey(privateKeyBytes, out _);
            return true;
        }
        catch (Exception e)
        {
            return false;
        }
    }

    /// <summary>
    ///  تعتبار سنجي کلید عمومي 64 بیسیي
    /// </summary>
    public bool VerifyPublicKey(string publicKeyBase64)
    {
        try
        {
            var publicKeyBytes = Convert.FromBase64String(publicKeyBase64);

            using var rsa = RSA.Create();
            rsa.ImportSubjectPublicKeyInfo(publicKeyBytes, out _);

            return true;
        }
        catch (Exception e)
        {
            return false;
        }
    }

    /// <summary>
    /// تعتبار سنجي گواهي ثبت نام
    /// </summary>
    public bool VerifyCsr(string base64Csr)
    {
        try
        {
            var csrBytes = Convert.FromBase64String(base64Csr);

            // Import the CSR
            CertificateRequest.LoadSigningRequest(csrBytes, HashAlgorithmName.SHA256);
            var asnEncodedData = new AsnEncodedData(csrBytes);

            // Check if the CSR has been successfully parsed
            if (asnEncodedData.RawData.Length == 0)
            {
                return false;
            }

            return true;
        }
        catch (Exception e)
        {
            return false;
        }
    }

    public bool ValidatePersonCSR(CPersonCSR personCSR)
    {
        // The checks stop at the first failure, so the sign-and-verify test runs only after all
        // three parts have imported.
        return VerifyCsr(personCSR.CSR) &&
               VerifyPublicKey(personCSR.PublicKey) &&
               VerifyPkcs8PrivateKey(personCSR.PrivateKey) &&
               CheckKeyPairCorrespondence(personCSR.PrivateKey, personCSR.PublicKey);
    }
}
