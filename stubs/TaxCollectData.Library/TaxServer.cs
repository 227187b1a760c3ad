// Replacement for the tax authority's e-invoice service (not reachable here): one in-process store per service address
// that registers fiscal memories (as the authority's portal does), takes the invoices sent to it, checks each as it
// takes it, and answers inquiries from what it took.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using TaxCollectData.Library.Dto.Content;
using TaxCollectData.Library.Dto.Transfer;

namespace TaxCollectData.Library.Business
{
    public class TaxServer
    {
        private static readonly Dictionary<string, TaxServer> servers = new Dictionary<string, TaxServer>();
        private readonly Dictionary<string, FiscalInformationModel> memories = new Dictionary<string, FiscalInformationModel>();
        private readonly List<Packet> packets = new List<Packet>();

        /// <summary>The service at an address (the main service and the sandbox keep apart what they take).</summary>
        public static TaxServer At(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) throw new ArgumentException("the service's address is empty");
            lock (servers)
            {
                var key = url.Trim().TrimEnd('/').ToLowerInvariant();
                if (!servers.TryGetValue(key, out var server)) servers[key] = server = new TaxServer();
                return server;
            }
        }

        /// <summary>The portal's registration of a fiscal memory for the taxpayer of an economic code; it is active.</summary>
        public void RegisterMemory(string fiscalId, string economicCode)
        {
            lock (this) memories[fiscalId] = new FiscalInformationModel { FiscalId = fiscalId, EconomicCode = economicCode, FiscalStatus = 0 };
        }

        internal FiscalInformationModel Memory(string fiscalId)
        {
            lock (this) return fiscalId != null && memories.TryGetValue(fiscalId, out var memory) ? memory : null;
        }

        /// <summary>A taxpayer is known, and active, once a fiscal memory is registered for its economic code.</summary>
        internal EconomicCodeModel Taxpayer(string economicCode)
        {
            lock (this)
                return memories.Values.Any(x => x.EconomicCode == economicCode && x.FiscalStatus == 0)
                    ? new EconomicCodeModel { EconomicCode = economicCode, TaxpayerStatus = "ACTIVE" } : null;
        }

        internal PacketResponse Take(string fiscalId, string uid, InvoiceDto invoice)
        {
            lock (this)
            {
                var packet = new Packet { FiscalId = fiscalId, Uid = uid, ReferenceNumber = Guid.NewGuid().ToString(), Invoice = invoice };
                packet.Errors = Check(packet);
                if (!packet.Errors.Any()) packet.ConfirmationReferenceId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
                packets.Add(packet);
                return new PacketResponse { Uid = packet.Uid, ReferenceNumber = packet.ReferenceNumber };
            }
        }

        /// <summary>The state of the last packet taken under a reference number, or a uid of a fiscal memory.</summary>
        internal InquiryResultModel Inquire(string fiscalId, string uid, string referenceNumber)
        {
            Packet packet;
            lock (this)
                packet = packets.LastOrDefault(x => referenceNumber != null ? x.ReferenceNumber == referenceNumber : x.Uid == uid && x.FiscalId == fiscalId);
            if (packet == null) return new InquiryResultModel { Uid = uid, ReferenceNumber = referenceNumber, FiscalId = fiscalId, Status = "NOT_FOUND" };
            var data = new Dictionary<string, object>
            {
                ["success"] = !packet.Errors.Any(),
                ["confirmationReferenceId"] = packet.ConfirmationReferenceId,
                ["error"] = packet.Errors.Select(x => new Dictionary<string, string> { ["code"] = x.Key, ["message"] = x.Value }).ToList(),
                ["warning"] = new List<object>()
            };
            return new InquiryResultModel
            {
                Uid = packet.Uid,
                ReferenceNumber = packet.ReferenceNumber,
                FiscalId = packet.FiscalId,
                Status = packet.Errors.Any() ? "FAILED" : "SUCCESS",
                Data = JsonDocument.Parse(JsonSerializer.Serialize(data)).RootElement.Clone()
            };
        }

        /// <summary>
        /// The checks the service makes of an invoice: its tax id (memory, day, serial, check digit), the seller's economic
        /// code against the memory's, a tax id used once, the reference of a correction, cancellation or return (a taken
        /// invoice of the same seller, not cancelled), and the totals of the lines.
        /// </summary>
        private List<KeyValuePair<string, string>> Check(Packet packet)
        {
            var errors = new List<KeyValuePair<string, string>>();
            void error(string code, string message) => errors.Add(new KeyValuePair<string, string>(code, message));
            var header = packet.Invoice?.Header;
            if (header == null) { error("0100", "the invoice has no header"); return errors; }

            if (!TaxIdGenerator.TryRead(header.Taxid, out var id, out var day, out var serial))
                error("0101", "the tax id '" + header.Taxid + "' is malformed or its check digit is wrong");
            else
            {
                if (id != packet.FiscalId) error("0102", "the tax id is not of fiscal memory " + packet.FiscalId);
                if (!long.TryParse(header.Inno, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var inno) || inno != serial)
                    error("0103", "the tax id's serial differs from the invoice number " + header.Inno);
                if (header.Indatim != null && TaxIdGenerator.DayOf(DateTimeOffset.FromUnixTimeMilliseconds(header.Indatim.Value).LocalDateTime) != day)
                    error("0104", "the tax id's day differs from the invoice's time");
                if (packets.Any(x => x.Succeeded && x.Invoice.Header.Taxid == header.Taxid))
                    error("0105", "the tax id " + header.Taxid + " was already taken");
            }
            if (header.Tins != Memory(packet.FiscalId)?.EconomicCode)
                error("0106", "the seller's economic code '" + header.Tins + "' is not the fiscal memory's");

            if (header.Ins == 1)
            {
                if (header.Indatim == null) error("0107", "an original invoice needs its time");
            }
            else
            {
                var taken = packets.Where(x => x.Succeeded && x.Invoice.Header.Tins == header.Tins).ToList();
                if (header.Irtaxid == null || !taken.Any(x => x.Invoice.Header.Taxid == header.Irtaxid))
                    error("0108", "the referenced invoice '" + header.Irtaxid + "' was not taken");
                else if (taken.Any(x => x.Invoice.Header.Ins == 3 && x.Invoice.Header.Irtaxid == header.Irtaxid))
                    error("0109", "the referenced invoice '" + header.Irtaxid + "' is cancelled");
            }

            if (header.Ins != 3)
            {
                var body = packet.Invoice.Body ?? new List<InvoiceBodyDto>();
                if (!body.Any()) error("0110", "the invoice has no lines");
                foreach (var line in body)
                    if (line.Tsstam != null && Math.Abs(line.Tsstam.Value - ((header.Inp == 7 ? line.Ssrv : line.Adis) ?? 0) - (line.Vam ?? 0) - (line.Odam ?? 0) - (line.Olam ?? 0)) > 1)
                        error("0111", "line '" + line.Sstt + "': its total is not its amount after discount plus its taxes");
                if (header.Tvam != null && Math.Abs(header.Tvam.Value - body.Sum(x => x.Vam ?? 0)) > 1)
                    error("0112", "the invoice's tax total is not the sum of its lines' taxes");
                if (header.Tbill != null && Math.Abs(header.Tbill.Value - body.Sum(x => x.Tsstam ?? 0)) > 1)
                    error("0113", "the invoice's total is not the sum of its lines' totals");
            }
            return errors;
        }

        private class Packet
        {
            public string FiscalId, Uid, ReferenceNumber, ConfirmationReferenceId;
            public InvoiceDto Invoice;
            public List<KeyValuePair<string, string>> Errors;
            public bool Succeeded => !Errors.Any();
        }
    }
}
