// Replacement for TaxCollectData.Library's settings and transfer types (not served): the shapes its callers fill and read.
using System.Collections.Generic;
using TaxCollectData.Library.Dto.Content;
using TaxCollectData.Library.Enums;

namespace TaxCollectData.Library.Enums
{
    /// <summary>How the client is known to the service; the callers name these three.</summary>
    public enum ClientType
    {
        TothersForResidents,
        Login,
        BillingWithMemory
    }
}

namespace TaxCollectData.Library.Dto.Config
{
    /// <summary>The taxpayer's private key (base64 PKCS#8) that signs what is sent.</summary>
    public class SignatoryConfig
    {
        public SignatoryConfig(string privateKey)
        {
            PrivateKey = privateKey;
        }

        public string PrivateKey { get; }
    }
}

namespace TaxCollectData.Library.Dto.Properties
{
    public class NormalProperties
    {
        public NormalProperties(ClientType clientType, string userName = null)
        {
            ClientType = clientType;
            UserName = userName;
        }

        public ClientType ClientType { get; }
        public string UserName { get; }
    }
}

namespace TaxCollectData.Library.Dto.Content
{
    public class InvoiceDto
    {
        public InvoiceHeaderDto Header { get; set; }
        public List<InvoiceBodyDto> Body { get; set; }
        public List<PaymentDto> Payments { get; set; }
    }

    /// <summary>The invoice's header, in the field names of the authority's invoice pattern.</summary>
    public class InvoiceHeaderDto
    {
        public string Taxid { get; set; }
        public long? Indatim { get; set; }
        public int? Inty { get; set; }
        public string Inno { get; set; }
        public string Irtaxid { get; set; }
        public int? Inp { get; set; }
        public int Ins { get; set; }
        public string Tins { get; set; }
        public int? Tob { get; set; }
        public string Bid { get; set; }
        public string Tinb { get; set; }
        public string Sbc { get; set; }
        public string Bpc { get; set; }
        public string Bbc { get; set; }
        public string Crn { get; set; }
        public decimal? Tprdis { get; set; }
        public decimal? Tdis { get; set; }
        public decimal? Tadis { get; set; }
        public decimal? Tvam { get; set; }
        public decimal? Todam { get; set; }
        public decimal? Tbill { get; set; }
        public int? Setm { get; set; }
        public decimal? Cap { get; set; }
        public decimal? Insp { get; set; }
        public decimal? Tvop { get; set; }
        public decimal? Tonw { get; set; }
        public decimal? Torv { get; set; }
        public decimal? Tocv { get; set; }
        public string Scc { get; set; }
        public string Cdcn { get; set; }
        public int? Cdcd { get; set; }
    }

    /// <summary>One line of the invoice.</summary>
    public class InvoiceBodyDto
    {
        public string Sstid { get; set; }
        public string Sstt { get; set; }
        public string Mu { get; set; }
        public decimal? Am { get; set; }
        public decimal? Fee { get; set; }
        public decimal? Consfee { get; set; }
        public decimal? Spro { get; set; }
        public decimal? Bros { get; set; }
        public decimal? Tcpbs { get; set; }
        public decimal? Prdis { get; set; }
        public decimal? Dis { get; set; }
        public decimal? Adis { get; set; }
        public decimal? Vra { get; set; }
        public decimal? Vam { get; set; }
        public decimal? Tsstam { get; set; }
        public decimal? Nw { get; set; }
        public string Cut { get; set; }
        public decimal? Exr { get; set; }
        public decimal? Ssrv { get; set; }
        public decimal? Sscv { get; set; }
        public string Odt { get; set; }
        public decimal? Odr { get; set; }
        public decimal? Odam { get; set; }
        public string Olt { get; set; }
        public decimal? Olr { get; set; }
        public decimal? Olam { get; set; }
    }

    /// <summary>A payment of the invoice; the callers attach none.</summary>
    public class PaymentDto
    {
    }
}

namespace TaxCollectData.Library.Dto
{
    /// <summary>An invoice sent on behalf of the fiscal memory FiscalId, under the uid its sender chose.</summary>
    public class InvoiceDtoWrapper
    {
        public InvoiceDto Invoice { get; set; }
        public string FiscalId { get; set; }
        public string Uid { get; set; }
    }
}

namespace TaxCollectData.Library.Dto.Core
{
    /// <summary>The service's answer to a request.</summary>
    public class HttpResponse<T>
    {
        public T Body { get; set; }
    }

    /// <summary>The answer to a send: one packet a sent invoice.</summary>
    public class AsyncResponseModel
    {
        public List<Transfer.PacketResponse> Result { get; set; }
    }
}

namespace TaxCollectData.Library.Dto.Transfer
{
    public class UidAndFiscalId
    {
        public UidAndFiscalId(string uid, string fiscalId)
        {
            Uid = uid;
            FiscalId = fiscalId;
        }

        public string Uid { get; }
        public string FiscalId { get; }
    }

    /// <summary>A sent invoice as the service took it: the uid and the reference number to inquire it by.</summary>
    public class PacketResponse
    {
        public string Uid { get; set; }
        public string ReferenceNumber { get; set; }
    }

    /// <summary>
    /// The state of a sent invoice: Status is SUCCESS, FAILED or NOT_FOUND; Data is the JSON of its result
    /// (success, confirmationReferenceId, and the error and warning lists of code and message).
    /// </summary>
    public class InquiryResultModel
    {
        public string Uid { get; set; }
        public string ReferenceNumber { get; set; }
        public string FiscalId { get; set; }
        public string Status { get; set; }
        public object Data { get; set; }
    }

    public class ServerInformationModel
    {
        public long ServerTime { get; set; }
    }

    public class TokenModel
    {
        public string Token { get; set; }
    }

    /// <summary>A fiscal memory as the service registered it; FiscalStatus 0 is active.</summary>
    public class FiscalInformationModel
    {
        public string FiscalId { get; set; }
        public string EconomicCode { get; set; }
        public int? FiscalStatus { get; set; }
    }

    public class EconomicCodeModel
    {
        public string EconomicCode { get; set; }
        public string TaxpayerStatus { get; set; }
    }
}
