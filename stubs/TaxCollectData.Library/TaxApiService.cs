// Replacement for TaxCollectData.Library (not served), the tax authority's e-invoice SDK: its calls go to the
// in-process service TaxServer (below) instead of the authority's servers. The address a caller gives only names
// which of the service's stores (the main one or the sandbox) it talks to; nothing is sent over the network.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TaxCollectData.Library.Dto;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Content;
using TaxCollectData.Library.Dto.Core;
using TaxCollectData.Library.Dto.Properties;
using TaxCollectData.Library.Dto.Transfer;

namespace TaxCollectData.Library.Business
{
    /// <summary>
    /// The one shared client: Init sets the fiscal memory (client id), the key that signs and the service's address;
    /// TaxApis is null until then.
    /// </summary>
    public class TaxApiService
    {
        public static TaxApiService Instance { get; } = new TaxApiService();

        public TaxApis TaxApis { get; private set; }
        public TaxIdGenerator TaxIdGenerator { get; } = new TaxIdGenerator();

        public void Init(string clientId, SignatoryConfig signatoryConfig, NormalProperties properties, string url)
        {
            if (string.IsNullOrWhiteSpace(clientId)) throw new ArgumentException("the client id (fiscal memory) is empty");
            if (string.IsNullOrWhiteSpace(signatoryConfig?.PrivateKey)) throw new ArgumentException("no private key to sign with");
            TaxApis = new TaxApis(clientId.Trim(), TaxServer.At(url));
        }
    }

    /// <summary>The service's calls, made as the client that Init named.</summary>
    public class TaxApis
    {
        private readonly string clientId;
        private readonly TaxServer server;

        internal TaxApis(string clientId, TaxServer server)
        {
            this.clientId = clientId;
            this.server = server;
        }

        public ServerInformationModel GetServerInformation()
        {
            return new ServerInformationModel { ServerTime = DateTimeOffset.Now.ToUnixTimeMilliseconds() };
        }

        public Task<ServerInformationModel> GetServerInformationAsync() => Task.FromResult(GetServerInformation());

        /// <summary>A token for a registered fiscal memory; null for one the service doesn't know.</summary>
        public TokenModel RequestToken()
        {
            if (server.Memory(clientId) == null) return null;
            return new TokenModel { Token = Guid.NewGuid().ToString("N") };
        }

        public Task<TokenModel> RequestTokenAsync() => Task.FromResult(RequestToken());

        public FiscalInformationModel GetFiscalInformation(string fiscalId) => server.Memory(fiscalId);

        public Task<FiscalInformationModel> GetFiscalInformationAsync(string fiscalId) => Task.FromResult(GetFiscalInformation(fiscalId));

        public EconomicCodeModel GetEconomicCodeInformation(string economicCode) => server.Taxpayer(economicCode);

        public Task<EconomicCodeModel> GetEconomicCodeInformationAsync(string economicCode) => Task.FromResult(GetEconomicCodeInformation(economicCode));

        /// <summary>Sends invoices of the client's own fiscal memory; each gets a new uid.</summary>
        public HttpResponse<AsyncResponseModel> SendInvoices(List<InvoiceDto> invoices)
        {
            return Answer(invoices.Select(x => server.Take(Authorized(clientId), Guid.NewGuid().ToString(), x)));
        }

        /// <summary>Sends invoices on behalf of the fiscal memories they name, under the uids their sender chose.</summary>
        public Task<HttpResponse<AsyncResponseModel>> SendTspInvoicesAsync(List<InvoiceDtoWrapper> invoices)
        {
            Authorized(clientId);
            return Task.FromResult(Answer(invoices.Select(x => server.Take(Authorized(x.FiscalId), x.Uid, x.Invoice))));
        }

        public List<InquiryResultModel> InquiryByUidAndFiscalId(List<UidAndFiscalId> uids)
        {
            Authorized(clientId);
            return uids.Select(x => server.Inquire(x.FiscalId, x.Uid, null)).ToList();
        }

        public Task<List<InquiryResultModel>> InquiryByUidAndFiscalIdAsync(List<UidAndFiscalId> uids) => Task.FromResult(InquiryByUidAndFiscalId(uids));

        public List<InquiryResultModel> InquiryByReferenceId(List<string> referenceIds)
        {
            Authorized(clientId);
            return referenceIds.Select(x => server.Inquire(null, null, x)).ToList();
        }

        public Task<List<InquiryResultModel>> InquiryByReferenceIdAsync(List<string> referenceIds) => Task.FromResult(InquiryByReferenceId(referenceIds));

        private string Authorized(string fiscalId)
        {
            if (server.Memory(fiscalId) == null) throw new UnauthorizedAccessException("fiscal memory '" + fiscalId + "' is not registered");
            return fiscalId;
        }

        private static HttpResponse<AsyncResponseModel> Answer(IEnumerable<PacketResponse> packets)
        {
            return new HttpResponse<AsyncResponseModel> { Body = new AsyncResponseModel { Result = packets.ToList() } };
        }
    }

    /// <summary>
    /// The invoice's tax id (22 characters): the fiscal memory id (6), the invoice's day counted from 1970-01-01 in hex (5),
    /// its serial in hex (10) and a Verhoeff check digit over the decimal form of the three (letters of the memory id as
    /// their character codes, the day padded to 6 digits, the serial to 12).
    /// </summary>
    public class TaxIdGenerator
    {
        private static readonly int[,] multiply =
        {
            { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, { 1, 2, 3, 4, 0, 6, 7, 8, 9, 5 }, { 2, 3, 4, 0, 1, 7, 8, 9, 5, 6 },
            { 3, 4, 0, 1, 2, 8, 9, 5, 6, 7 }, { 4, 0, 1, 2, 3, 9, 5, 6, 7, 8 }, { 5, 9, 8, 7, 6, 0, 4, 3, 2, 1 },
            { 6, 5, 9, 8, 7, 1, 0, 4, 3, 2 }, { 7, 6, 5, 9, 8, 2, 1, 0, 4, 3 }, { 8, 7, 6, 5, 9, 3, 2, 1, 0, 4 },
            { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 }
        };
        private static readonly int[,] permute =
        {
            { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, { 1, 5, 7, 6, 2, 8, 3, 0, 9, 4 }, { 5, 8, 0, 3, 7, 9, 6, 1, 4, 2 },
            { 8, 9, 1, 6, 0, 4, 3, 5, 2, 7 }, { 9, 4, 5, 3, 1, 2, 7, 8, 6, 0 }, { 4, 2, 8, 6, 5, 7, 3, 9, 0, 1 },
            { 2, 7, 9, 3, 8, 0, 6, 4, 1, 5 }, { 7, 0, 4, 6, 9, 1, 3, 2, 5, 8 }
        };
        private static readonly int[] inverse = { 0, 4, 3, 2, 1, 5, 6, 7, 8, 9 };

        public string GenerateTaxId(string id, long innVal, DateTime time)
        {
            var day = DayOf(time);
            var digits = Digits(id, day, innVal);
            var check = 0;
            for (var i = 0; i < digits.Length; i++)
                check = multiply[check, permute[(i + 1) % 8, digits[digits.Length - 1 - i] - '0']];
            return (id + day.ToString("X5") + innVal.ToString("X10") + inverse[check]).ToUpperInvariant();
        }

        internal static long DayOf(DateTime time) => (long)Math.Floor((time - new DateTime(1970, 1, 1)).TotalDays);

        /// <summary>Reads a tax id back into its memory id, day and serial; false when it is malformed or its check digit is wrong.</summary>
        internal static bool TryRead(string taxid, out string id, out long day, out long serial)
        {
            id = null; day = serial = 0;
            if (taxid == null || taxid.Length != 22) return false;
            id = taxid.Substring(0, 6);
            try
            {
                day = Convert.ToInt64(taxid.Substring(6, 5), 16);
                serial = Convert.ToInt64(taxid.Substring(11, 10), 16);
            }
            catch (FormatException) { return false; }
            var digits = Digits(id, day, serial) + taxid[21];
            var check = 0;
            for (var i = 0; i < digits.Length; i++)
            {
                var d = digits[digits.Length - 1 - i] - '0';
                if (d < 0 || d > 9) return false;
                check = multiply[check, permute[i % 8, d]];
            }
            return check == 0;
        }

        private static string Digits(string id, long day, long serial)
        {
            var memory = string.Concat(id.Select(c => char.IsDigit(c) ? c.ToString() : ((int)c).ToString()));
            return memory + day.ToString("D6") + serial.ToString("D12");
        }
    }
}
