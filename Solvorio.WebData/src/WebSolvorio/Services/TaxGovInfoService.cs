/*
 * Sends tax-authority invoice documents (CTaxGovDoc) to the tax API through the shared
 * TaxApiService.Instance and records the results of status inquiries back onto each document.
 * SendSingleDocAsync looks up the single active tax memory for the document's Tins and initializes
 * the API client with it. It then builds the invoice DTO, sends it, and inquires about the
 * outcome. InquirySingleDocAsync does the same lookup and initialization, then only inquires.
 * InitializeAsync must run before GetInvoiceDtoWrapperFor, because the tax id is generated from
 * the ClientID it sets. Document state moves through SendStatus values (UnSent, Sending, Sent,
 * Pending, Eventually, Successful, Failed) and is saved after each step.
 */
using System.Text.Json;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.TaxGov;
using Newtonsoft.Json;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Content;
using TaxCollectData.Library.Dto.Properties;
using TaxCollectData.Library.Dto.Transfer;
using TaxCollectData.Library.Enums;
using InvoiceBodyDto = TaxCollectData.Library.Dto.Content.InvoiceBodyDto;
using InvoiceHeaderDto = TaxCollectData.Library.Dto.Content.InvoiceHeaderDto;

namespace WebSolvorio.Services;

public class TaxGovInfoService : ITaxGovInfoService
{
    public TaxGovInfoService() {}

    /// <summary>
    /// Set by InitializeAsync and cleared when it fails; GetInvoiceDtoWrapperFor passes it to the
    /// tax id generator, so it always reflects the most recently initialized tax memory.
    /// </summary>
    public string? ClientID { get; set; }
    string? privateKey { get; set; }
    string? apiUrl { get; set; }

    /// <summary>
    /// Validates the tax memory, copies its id, URL and private key into this instance, and
    /// configures the shared API client. It then calls the server-information and token requests,
    /// so a bad URL, key or memory id fails here rather than during sending.
    /// </summary>
    public async Task InitializeAsync(CTaxMemory taxMemory)
    {
        if (taxMemory is null) throw new ArgumentNullException("حافظه مالیاتی نامشخص است!");
        if (taxMemory.IsIdle) throw new Exception("حافظه مالیاتی فعال نیست!");
        if (taxMemory.PersonCSR is null) throw new ArgumentNullException("گواهی امضاء مرتبط با حافظه مالیاتی نامشخص است!");
        try
        {
			ClientID = taxMemory?.TaxMemoryId;
            apiUrl = taxMemory?.API_URL;
            privateKey = taxMemory?.PersonCSR?.PrivateKey;
            if (CalrenorOther.Empty(ClientID) || CalrenorOther.Empty(privateKey)) throw new Exception("تنظيمات سامانه يافته نشد");
            // Init reconfigures the process-wide TaxApiService.Instance, so every later TaxApis
            // call in this class uses this tax memory's credentials.
            TaxApiService.Instance.Init(ClientID, new SignatoryConfig(privateKey), new NormalProperties(ClientType.Login, ""), apiUrl);
            await TaxApiService.Instance.TaxApis.GetServerInformationAsync();

            try
            {
                var token = await TaxApiService.Instance.TaxApis.RequestTokenAsync();
                if (token == null)
                    throw new Exception("ارتباط با سامانه برقرار است اما براي ارسال به كارپوشه شما توكني دريافت نميشود");
            }
            catch (NullReferenceException)
            {
                // A NullReferenceException from the token request is reported with the ClientID in
                // the message.
                throw new Exception("ارتباط با سامانه برقرار است اما احتمالا حافظه مالياتي اشتباه است : " + ClientID);
            }
        }
        catch (Exception e)
        {
			// Any failure clears ClientID and privateKey, but apiUrl keeps its value. The
			// exceptions thrown inside this try, including the two above, are caught here too and
			// wrapped a second time.
			ClientID = null; privateKey = null;
            throw new Exception("خطا در تنظيمات سامانه موديان: "+e.Message,e);
        }
    }

    public async Task<CTaxMemory> GetTaxMemoryByEcoCodeAsync(string economicCode)
    {
		if (string.IsNullOrEmpty(economicCode))
			throw new ArgumentException("کد اقتصادی نمی‌تواند خالی باشد.");

		// Joins each tax memory to its signing certificate's person and filters by that person's
		// economic code and by active records.
		IList<CTaxMemory> activeTaxMems = await CTaxMemory.GetListAsync<CTaxMemory>(new QueryParam() {
			Join = "LEFT JOIN {0}.PersonCSR pc LEFT JOIN pc.Person p",
			Condition = Condition.Merge(
				Condition.Make("p.EconomicalCode", economicCode),
				Condition.GetActiveCondition("{0}"), true
			)
		});
		// Exactly one active tax memory must match: zero matches and more than one match both
		// throw.
		if (activeTaxMems is null || activeTaxMems.Count == 0)
			throw new InvalidOperationException($"برای کد اقتصادی {economicCode} حافظه مالیاتی وجود ندارد!");
		if (activeTaxMems.Count > 1)
			throw new InvalidOperationException($"برای کد اقتصادی {economicCode} بیش از یک حافظه مالیاتی فعال وجود دارد!");

		return activeTaxMems[0];
	}

    /// <summary>
    /// Builds the wrapper for one UnSent document, with taxMemId as FiscalId. Optional header and
    /// body fields are filled or nulled according to the document's Ins, Inp, Inty and Setm codes.
    /// </summary>
    private async Task<InvoiceDtoWrapper> GetInvoiceDtoWrapperFor(int taxGovDocId, string taxMemId)
    {
		if (CalrenorOther.Empty(taxMemId)) throw new ArgumentNullException("شناسه حافظه مالیاتی نمی‌تواند خالی باشد!");

		CTaxGovDoc doc = await CTaxGovDoc.GetXAsync<CTaxGovDoc>(taxGovDocId);
        if (doc.SendStatus != ETaxGovDocSendStatus.UnSent) throw new InvalidOperationException($"سند شماره {doc.DocNo} قابل ارسال نیست!");

		var dtl = doc.Indatim;
		// Indatim is stored as Unix milliseconds; its local time is used for tax id generation.
		DateTimeOffset dt = DateTimeOffset.FromUnixTimeMilliseconds(dtl);
		var ins = CalrenorOther.Val((int)doc.Ins);
		int? inty = CalrenorOther.Val(doc.Inty == null ? null : (int)doc.Inty);
		// A zero Inty is treated as absent.
		inty = (inty == 0 ? null : inty);
		int? setm;
		// Setm is dropped when Ins is 3. For example, with Ins 3 the totals, Setm and the
		// Cap/Insp/Tvop fields below all become null.
		if (ins != 3)
			setm = CalrenorOther.Val((int)doc.Setm);
		else setm = null;
        int inp = CalrenorOther.Val(doc.Inp == null ? null : (int)doc.Inp);
        InvoiceHeaderDto header = new InvoiceHeaderDto
        {
            Ins = ins,
            Taxid = TaxApiService.Instance.TaxIdGenerator.GenerateTaxId(
                id: ClientID,
                innVal: long.Parse(CalrenorOther.ValStr(doc.Inno), System.Globalization.NumberStyles.HexNumber),
                time: dt.LocalDateTime
                ),
            Irtaxid = ins > 1 ? CalrenorOther.ValStr(doc.Irtaxid) : null,
			Indatim = CalrenorOther.Val64(doc.Indatim),
			Inty = inp == 7 ? 1 : ins == 1 ? inty : null,
            Setm = inp == 7 ? 1 : setm,
            Inno = CalrenorOther.ValStr(doc.Inno),
            Inp = ins == 1 && doc.Inp != null ? inp : null,
            Crn = inp == 4 ? CalrenorOther.ValStr(doc.Crn) : null,
            Tins = CalrenorOther.ValStr(doc.Tins),
            Sbc = CalrenorOther.ValStr(doc.Sbc),
            Tob = inty == 1 && ins == 1 && inp != 7 ? CalrenorOther.Val((int)doc.Tob) : null,
            Bid = inty == 1 && ins == 1 && inp != 7 ? CalrenorOther.ValStr(doc.Bid) : null,
            Tinb = inty == 1 && ins == 1 && inp != 7 ? CalrenorOther.ValStr(doc.Tinb) : null,
            Bpc = inty == 1 && ins == 1 && inp != 7 ? CalrenorOther.ValStr(doc.Bpc) : null,
            Bbc = inty == 1 && ins == 1 && inp != 7 ? CalrenorOther.ValStr(doc.Bbc) : null,
            Tprdis = ins != 3 && inp != 7 ? CalrenorOther.ValDecimal(doc.Tprdis) : null,
            Tadis = ins != 3 && inp != 7 ? CalrenorOther.ValDecimal(doc.Tadis) : null,
            Tdis = ins != 3 && inp != 7 ? CalrenorOther.ValDecimal(doc.Tdis) : null,
            Tvam = ins != 3 ? CalrenorOther.ValDecimal(doc.Tvam) : null,
            Todam = ins != 3 ? CalrenorOther.ValDecimal(doc.Todam) : null,
            Tbill = ins != 3 ? CalrenorOther.ValDecimal(doc.Tbill) : null,
          	Cap = ins != 3 && setm == 3 ? CalrenorOther.ValDecimal(doc.Cap) : null,
			Insp = ins != 3 && setm == 3 ? CalrenorOther.ValDecimal(doc.Insp) : null,
			Tvop = ins != 3 && setm == 3 ? CalrenorOther.ValDecimal(doc.Tvop) : null,
			Tonw = inp != 7? null : CalrenorOther.ValDecimal(doc.Tonw),
			Torv = inp != 7? null : CalrenorOther.ValDecimal(doc.Torv),
            Tocv = inp != 7 ? null : CalrenorOther.ValDecimal(doc.Tocv),
			Scc = inp == 7 ? CalrenorOther.ValStr(doc.Scc) : null,
			Cdcn = inp == 7 ? CalrenorOther.ValStr(doc.Cdcn) : null,
			Cdcd = inp == 7 && doc.Cdcd != 0 ? (int?)doc.Cdcd : null
		};
        List<InvoiceBodyDto> bodys = new List<InvoiceBodyDto>();
        // A null or empty item list gives an empty body rather than an error.
        if (doc?.Items?.Count is not null and not 0)
			foreach (var item in doc.Items)
			{
				var vra = CalrenorOther.ValDecimal(item.Vra);
				var bodyDto = new InvoiceBodyDto
				{
					Sstid = CalrenorOther.ValStr(item.Ssid),
					Sstt = CalrenorOther.ValStr(item.Sstt),
					Mu = inp == 7 ? null : CalrenorOther.ValStr(item.Mu),
					Am = decimal.Round(Convert.ToDecimal(CalrenorOther.ValDouble(item.Am, false)), 8),
                    Fee = inp == 7 ? null : CalrenorOther.ValDecimal(item.Fee),
					Consfee = (header.Inp == 3) ? CalrenorOther.ValDecimal(item.ConsFee) : null,
					Spro = (header.Inp == 3) ? CalrenorOther.ValDecimal(item.SPro) : null,
					Bros = (header.Inp == 3) ? CalrenorOther.ValDecimal(item.BRos) : null,
					Tcpbs = (header.Inp == 3) ? CalrenorOther.ValDecimal(item.TCPBS) : null,
					Prdis = inp == 7 ? null : CalrenorOther.ValDecimal(item.Prdis),
					Dis = inp == 7 ? null : CalrenorOther.ValDecimal(item.Dis),
					Adis = inp == 7 ? null : CalrenorOther.ValDecimal(item.Adis),
					Vra = vra,
					Vam = CalrenorOther.ValDecimal(item.Vam),
					Tsstam = CalrenorOther.ValDecimal(item.Tsstam),
					Nw = inp != 7 ? null : CalrenorOther.ValDecimal(item.Nw),
					Cut = inp == 7 ? CalrenorOther.ValStr(item.Cut) : null,
					Exr = inp != 7 ? null : CalrenorOther.ValDecimal(item.Exr),
					Ssrv = inp != 7 ? null : CalrenorOther.ValDecimal(item.Ssrv),
					Sscv = inp != 7 ? null : CalrenorOther.ValDecimal(item.Sscv),
					Odt = (inp == 7 && vra > 0) ? CalrenorOther.ValStr(item.Odt) : null,
					Odr = (inp == 7 && vra > 0) ? CalrenorOther.ValDecimal(item.Odr) : null,
					Odam = (inp == 7 && vra > 0) ? CalrenorOther.ValDecimal(item.Odam) : null,
					Olt = (inp == 7 && vra > 0) ? CalrenorOther.ValStr(item.Olt) : null,
					Olr = (inp == 7 && vra > 0) ? CalrenorOther.ValDecimal(item.Olr) : null,
					Olam = (inp == 7 && vra > 0) ? CalrenorOther.ValDecimal(item.Olam) : null
				};
				bodys.Add(bodyDto);
			}
        // No payments are ever attached.
        List<PaymentDto> pays = new List<PaymentDto> { };
        InvoiceDto invoice = new InvoiceDto { Header = header, Body = bodys, Payments = pays };

		string uid;
		// InquiryAsync later finds the document by this SndUID, so the saved value must match the
		// Uid in the wrapper.
		if (string.IsNullOrEmpty(doc.SndUID))
		{
			// If not set, create a new UID.
			uid = Guid.NewGuid().ToString();
			doc.SndUID = uid;
			doc.Save(); // We record it in the database to avoid having to update a document in the tax system again.
		}
		else
		{
			// Use an existing UID.
			uid = doc.SndUID;
		}

		return new InvoiceDtoWrapper { Invoice = invoice, FiscalId = taxMemId, Uid = uid };
    }

    /// <summary>
    /// Does nothing when taxGovDocId is 0. Otherwise it reloads the document, which must still be
    /// UnSent.
    /// </summary>
    private async Task SendAsync(
        int taxGovDocId,
        InvoiceDtoWrapper invoiceDtoWrapper)
    {
        if (taxGovDocId != 0)
        {
            CTaxGovDoc doc = await CTaxGovDoc.GetXAsync<CTaxGovDoc>(taxGovDocId);
            if (doc.SendStatus != ETaxGovDocSendStatus.UnSent) throw new InvalidOperationException("تنها سند در وضعیت «ارسال نشده» می‌تواند ارسال شود!");
            // Sending, SentAt, the cleared SndRID and the Taxid are saved before the network call.
            // An exception during the send therefore leaves a Sending document with its SndUID,
            // which SendSingleDocAsync's catch uses to inquire.
            doc.SendStatus = ETaxGovDocSendStatus.Sending; doc.SentAt = DateTime.Now; doc.SndRID = "";
			doc.Taxid = invoiceDtoWrapper.Invoice.Header.Taxid;
            doc.Save();
            // Only the first packet response is used, since exactly one invoice is sent.
            var httpResponse = await TaxApiService.Instance.TaxApis.SendTspInvoicesAsync(new List<InvoiceDtoWrapper>() { invoiceDtoWrapper });
            PacketResponse? packetResponse = httpResponse?.Body?.Result?.FirstOrDefault();
            if (packetResponse != null)
            {
                var uid = packetResponse.Uid;
                // If the returned Uid does not match, the method throws and the document stays
                // Sending.
                if (uid != invoiceDtoWrapper.Uid)
                {
	                throw new InvalidOperationException("مقدار UID دریافتی با مقدار ارسالی آن متفاوت است!");
                }

                var refId = packetResponse.ReferenceNumber;
                // On success the reference number is stored as SndRID, which later inquiries
                // prefer over the UID.
                doc.SndUID = uid; doc.SndRID = refId; doc.SendStatus = ETaxGovDocSendStatus.Sent;
				doc.Save();
			}
			else
            {
                // With no response the document is still marked Sent and the message is saved in
                // InqData before it is thrown, so a later inquiry determines the real state.
                doc.InqData = "پاسخی از سامانه دریافت نشد، وضعیت فاکتور با استعلام گرفتن مشخص می‌شود!";
                doc.SendStatus = ETaxGovDocSendStatus.Sent;
				doc.Save();
                throw new Exception(doc.InqData);
            }
        }
    }

    /// <summary>
    /// Inquires by reference id when xRefid is non-empty; otherwise both uid and clientId are
    /// required. The first delay runs before the lookup, and a positive second delay allows one
    /// repeat when the result is not final.
    /// </summary>
    private async Task InquiryAsync (
        string? xRefid, string? uid, string? clientId, int xDelayInSecToFirstTry = 0, int xDelayInSecToSecondTry = 0)
    {
		JsonElement jelm = default!;
		bool inquiryByRefId = false;
		if (!CalrenorOther.Empty(xRefid))
		{
			inquiryByRefId = true;
		}
		else
		{
			if (CalrenorOther.Empty(uid) && CalrenorOther.Empty(clientId))
				throw new InvalidOperationException("مقدار «خروجی ارسال غیر همگام» نامشخص است");
			else if (CalrenorOther.Empty(uid)) throw new InvalidOperationException("مقدار خروجی ارسال همگام UID نامشخص است!");
			else if (CalrenorOther.Empty(clientId)) throw new InvalidOperationException("شناسه کلاینت نامشخص است!");
			inquiryByRefId = false;
		}
		if (xDelayInSecToFirstTry > 0) await Task.Delay(xDelayInSecToFirstTry * 1000);

		// The document is found by SndRID or SndUID, matching the inquiry mode.
		CTaxGovDoc doc = inquiryByRefId ?
			  await CTaxGovDoc.GetXAsync<CTaxGovDoc>(Condition.Make("{0}.SndRID", xRefid))
			: await CTaxGovDoc.GetXAsync<CTaxGovDoc>(Condition.Make("{0}.SndUID", uid));

		if ((doc?.ID ?? 0) == 0)
		{
			if (inquiryByRefId) throw new InvalidOperationException("هیچ سندی مرتبط با مقدار خروجی ارسال غیر همگام (" + xRefid + ") پیدا نشد.");
			else throw new InvalidOperationException("هیچ سندی مرتبط با مقدار خروجی ارسال همگام (" + uid + ") پیدا نشد.");
		}

		InquiryResultModel? taxInqRes = null;
        try
        {
			if (inquiryByRefId)
            {
                var inqRes = await TaxApiService.Instance.TaxApis.InquiryByReferenceIdAsync(new List<string> { xRefid! });
                taxInqRes = inqRes?.FirstOrDefault();
			}
			else
			{
				var uidAndFiscalId = new UidAndFiscalId(uid!, clientId!);
				var csr = await TaxApiService.Instance.TaxApis.InquiryByUidAndFiscalIdAsync(new List<UidAndFiscalId>() { uidAndFiscalId });
                taxInqRes = csr?.FirstOrDefault();
			}
        }
		catch
        {
            // The document status is set to "eventually", so that the inquiry is done in the next attempt.
            doc.SendStatus = ETaxGovDocSendStatus.Eventually;
			doc.Save();
		}
		// If the API call threw, the catch has already set Eventually, so taxInqRes is null and
		// the else branch below throws because the status is no longer Sending.
		if (taxInqRes != null)
        {
			string status = taxInqRes.Status.Trim().ToLower(); // Like "success" - "failed" -
			// Maps the trimmed, lower-cased status by prefix. For example, "IN_PROGRESS" becomes
			// "in_progress", which maps to Pending; "not_found" or any unmatched value maps to
			// Eventually.
			ETaxGovDocSendStatus sendStatus = status.StartsWith("fail") ? ETaxGovDocSendStatus.Failed :
				(status.StartsWith("pend") || status.StartsWith("in_prog") || status.StartsWith("inprog") ? ETaxGovDocSendStatus.Pending :
					(status.StartsWith("suc") ? ETaxGovDocSendStatus.Successful : ETaxGovDocSendStatus.Eventually));
			// A UID inquiry that returns not_found for a document with no SndRID, sent more than
			// 30 minutes ago, is reset to UnSent and sent again instead of being recorded.
			if (status == "not_found" && !inquiryByRefId && string.IsNullOrEmpty(doc.SndRID)
				&& (DateTime.Now - doc.SentAt).TotalMinutes > 30)
			{
				// Retry to send.
				doc.SendStatus = ETaxGovDocSendStatus.UnSent; doc.Save();
				await SendSingleDocAsync(doc);
				return;
			}

			// Register inquiry response message.
			string? confRef = null;
			IList<ViewModel>? inqErrors = null, inqWarns = null;
			string inqData = "-";
			// The raw JSON of Data is deserialized with Newtonsoft to read confirmationReferenceId
			// and the error and warning lists.
			if (taxInqRes.Data is JsonElement)
			{
				jelm = (JsonElement)(taxInqRes.Data); 
				inqData = jelm.GetRawText();
				if (!CalrenorOther.Empty(inqData))
				{
					try
					{
						ViewModel? inqVals = JsonConvert.DeserializeObject<ViewModel>(inqData);
						confRef = inqVals?["confirmationReferenceId"] as string;
						inqErrors = (inqVals?["error"] as System.Collections.IList)?.Cast<ViewModel>()?.ToList();
						inqWarns = (inqVals?["warning"] as System.Collections.IList)?.Cast<ViewModel>()?.ToList();
						bool? inqSuccess = inqVals?["success"] as bool?;
					}
					catch (Exception) {
						// If parsing fails, the raw text is kept as a single error entry.
						inqErrors = new List<ViewModel>() { new ViewModel { ["code"] = "", ["msg"] = inqData } };
					}
				}
			}
			// Each entry is formatted as "code: message", and every entry is preceded by a space
			// and a newline.
			string inqErrorsTxt = inqErrors?.Select(x => $"{x["code"]}: {x["message"]}")?.Aggregate("", (xx, x) => xx + " " + Environment.NewLine + x);
			string inqWarnsTxt = inqWarns?.Select(x => $"{x["code"]}: {x["message"]}")?.Aggregate("", (xx, x) => xx + " " + Environment.NewLine + x);
			string inf = ((CalrenorOther.Empty(inqErrorsTxt) ? "" : "خطا: " + inqErrorsTxt) + (CalrenorOther.Empty(inqWarnsTxt) ? "" : "\nاخطار: " + inqWarnsTxt)).Trim();
			// For Eventually, the raw status is prefixed. When there are no errors or warnings,
			// inqData is passed to IfEmpty as the fallback.
			if (sendStatus == ETaxGovDocSendStatus.Eventually) inf = status + " | " + CalrenorOther.IfEmpty(inf, inqData);

			doc.SendStatus = sendStatus; doc.ConRID = confRef ?? ""; doc.InqData = inf;
			// SndErrs and SndWarns store the list counts, or 0 when a list is absent.
			doc.SndErrs = (inqErrors as System.Collections.IList)?.Count ?? 0;
			doc.SndWarns = (inqWarns as System.Collections.IList)?.Count ?? 0;
			doc.Save();

			// Sale documents update the linked invoice, and purchase documents update the linked
			// reject invoice. The Taxid is set on Successful; otherwise the status's enum
			// description is stored.
			if (doc.Ins == ETaxGovDocIns.SaleInvoice || doc.Ins == ETaxGovDocIns.PurchaseInvoice) 
			{
				IMarketSaleDoc? saledoc = doc.Ins == ETaxGovDocIns.SaleInvoice ? 
						CMarketMgr.SaleDocFactory?.GetInvoice(doc.GenericDoc?.RefDoc?.ID ?? 0)
						: CMarketMgr.SaleDocFactory?.GetRejectInvoice(doc.GenericDoc?.RefDoc?.ID ?? 0);
				if (saledoc != null)
					saledoc.Taxid = doc.SendStatus == ETaxGovDocSendStatus.Successful? doc.Taxid:CalrenorOther.GetEnumDescription<ETaxGovDocSendStatus>(doc.SendStatus);
				saledoc?.Save();
			}

            // The recursive call passes the second delay as its first delay and 0 as its next
            // delay, so there is at most one extra inquiry.
            if ((sendStatus == ETaxGovDocSendStatus.Pending || sendStatus == ETaxGovDocSendStatus.Eventually)
                && xDelayInSecToSecondTry > 0) // If the inquiry result is not final, query it again.
            {
                await InquiryAsync(xRefid, uid, clientId, xDelayInSecToSecondTry, 0);
            }
        }
        else
        {
			// If no response is received while sending, return it to unsent.
            if (!inquiryByRefId && doc.SendStatus == ETaxGovDocSendStatus.Sending)
            {
                // A UID inquiry with no result for a document still Sending goes back to UnSent so
                // it can be sent again; every other case throws.
                doc.SendStatus = ETaxGovDocSendStatus.UnSent; doc.Save();
            }
			else
			{
				throw new Exception("پاسخی از سامانه دریافت نشد!");
			}
        }
    }

    /// <summary>
    /// Requires a saved UnSent document with no SndRID. It resolves and initializes the tax memory,
    /// builds and sends the invoice, then inquires once with a 1 second delay and one retry after 5
    /// seconds.
    /// </summary>
    public async Task SendSingleDocAsync(CTaxGovDoc taxGovDoc)
	{
		if (taxGovDoc is null || taxGovDoc.IsNew)
		{
			throw new InvalidOperationException("سند جدید یا خالی قابل استعلام گرفتن نیست!");
		}
		if (taxGovDoc.SendStatus != ETaxGovDocSendStatus.UnSent)
		{
			throw new InvalidOperationException("تنها سند در وضعیت «ارسال نشده» می‌تواند ارسال شود!");
		}
		if (!string.IsNullOrEmpty(taxGovDoc.SndRID))
		{
			throw new InvalidOperationException($"امکان ارسال مجدد سند {taxGovDoc.DocNo} وجود ندارد. " +
				"این سند قبلاً به سامانه مالیاتی ارسال شده و دارای شناسه یکتا (SndRID) می‌باشد. لطفاً جهت بررسی وضعیت، عملیات استعلام را انجام دهید.");
		}

		// Extract "fiscalId" associated with the document.
		CTaxMemory taxMemory = await GetTaxMemoryByEcoCodeAsync(taxGovDoc.Tins);

		// Initialization must precede building the wrapper, because GetInvoiceDtoWrapperFor reads
		// ClientID for the tax id.
		await InitializeAsync(taxMemory);

		InvoiceDtoWrapper invoiceDtoWrapper = await GetInvoiceDtoWrapperFor(taxGovDoc.ID, taxMemory.TaxMemoryId);

		try
		{
			await SendAsync(taxGovDoc.ID, invoiceDtoWrapper);
		}
		catch (Exception x)
		{
			// Prevent the document being reset in the event of a positive wait (network delay, etc.).
			CTaxGovDoc doc = await CTaxGovDoc.GetAsync<CTaxGovDoc>(taxGovDoc.ID);
			// A failure after SendAsync saved Sending and a UID is followed up with an inquiry
			// instead of being rethrown. Other failures are rethrown with only the message.
			if (doc.SendStatus == ETaxGovDocSendStatus.Sending && !string.IsNullOrEmpty(doc.SndUID))
			{
				await this.InquiryAsync(null, doc.SndUID, taxMemory.TaxMemoryId, 1, 5);
				return;
			}
			else
				throw new Exception(x.Message);
		}
		// Inquiry
		string? sndRID = await CTaxGovDoc.GetAsync<string, CTaxGovDoc>(new QueryParam {
			Select = "{0}.SndRID",
			Condition = Condition.Merge(Condition.MakeNumeric("{0}", taxGovDoc.ID), Condition.Make("{0}.SndUID", invoiceDtoWrapper.Uid)),
		});
		// SndRID is re-read from the database because SendAsync saved it on its own copy of the
		// document; an empty value makes the inquiry fall back to the UID.
		await this.InquiryAsync(sndRID, invoiceDtoWrapper.Uid, taxMemory.TaxMemoryId, 1, 5);
		// Waits two seconds after the inquiry before returning.
		await Task.Delay(2000); 
	}

	/// <summary>
	/// Refuses null, new or UnSent documents. It marks Init* documents Successful without calling
	/// the API, and runs one inquiry, with no delays or retry, for Sending, Pending, Eventually,
	/// Failed and Sent.
	/// </summary>
	public async Task InquirySingleDocAsync(CTaxGovDoc taxGovDoc)
	{
		if (taxGovDoc is null || taxGovDoc.IsNew || 
			taxGovDoc.SendStatus == ETaxGovDocSendStatus.UnSent)
		{
			throw new InvalidOperationException("سند جدید یا خالی قابل استعلام گرفتن نیست!");
		}
		if (taxGovDoc.SendStatus == ETaxGovDocSendStatus.InitCapital 
			|| taxGovDoc.SendStatus == ETaxGovDocSendStatus.InitAsset || 
			taxGovDoc.SendStatus == ETaxGovDocSendStatus.InitCapital || 
			taxGovDoc.SendStatus == ETaxGovDocSendStatus.InitTrade || 
			taxGovDoc.SendStatus == ETaxGovDocSendStatus.InitOp)
        {
            // An InqData of "-" is replaced with a message before the status is set to Successful.
            if (taxGovDoc.InqData == "-")
                taxGovDoc.InqData = "ذخیره اطلاعات فاکتور با موفقیت انجام شده است.";

            taxGovDoc.SendStatus = ETaxGovDocSendStatus.Successful;
            taxGovDoc.Save();
            return;
        }
		// Only these statuses go on to a real inquiry. Successful and any others are
		// rejected.
		if (taxGovDoc.SendStatus == ETaxGovDocSendStatus.Sending 
			|| taxGovDoc.SendStatus == ETaxGovDocSendStatus.Pending
			|| taxGovDoc.SendStatus == ETaxGovDocSendStatus.Eventually
			|| taxGovDoc.SendStatus == ETaxGovDocSendStatus.Failed
			|| taxGovDoc.SendStatus == ETaxGovDocSendStatus.Sent)
		{
		}
		else
		{
			// Successful and any status not listed above end up here and throw.
			throw new InvalidOperationException("تنها سند در وضعیت «ارسال شده»، «موفق» ، «ناموفق» و یا «نامشخص» می‌تواند موجودی ارسالی و دریافتی را بروزرسانی کند!");
		}

		// Extract "fiscalId" associated with the document.
		CTaxMemory taxMemory = await GetTaxMemoryByEcoCodeAsync(taxGovDoc.Tins);

		await InitializeAsync(taxMemory);

		// Inquiry
		await this.InquiryAsync(taxGovDoc.SndRID, taxGovDoc.SndUID, taxMemory.TaxMemoryId);
    }
}
