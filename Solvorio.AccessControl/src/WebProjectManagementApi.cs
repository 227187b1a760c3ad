using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.AccessControl
{
    #region enums

    /// <summary>
    /// The Three member is 4, not 3, so casts from raw numbers must use the declared values.
    /// </summary>
    public enum EDocKind
    {
        [Symbol("1"), Description("يک")]
        One = 1,
        [Symbol("2"), Description("دو")]
        Two = 2,
        [Symbol("3"), Description("سه")]
        Three = 4,
        // The other parts' names for the same kinds. No kind (0) matches every kind; kinds One
        // and Three share ledgers and numbering (CGenLd.LoadByDate, Condition.MakeDocKind), Two
        // stands alone ("شعبه دو").
        None = 0, NONE = None, Unknown = None,
        DocKind1 = One, Primary = One, User = One, Normal = One, COM = One, ReceiptAccounting = One, Personel = One,
        DocKind2 = Two, Organization = Two, Kind2 = Two, Branch2 = Two, ReceiptBranch2 = Two, Secondary = Two, SecondaryDoc = Two,
        INTERNAL = Two, SPE = Two, Closing = Two, BRANCH2 = Two, kind2 = Two, TaxOff = Two, Internal = Two,
        Test = Three, ReceiptOperational = Three, SALE_DOC_KIND_3 = Three, ConsumerSale = Three,
        // The book's names: the first kind (journals made by hand, from rows or by the program), the second kind (forced
        // on a year's closing and opening, and given to a journal whose closed lines are all of it), the third kind shown
        // with the first.
        Manual = One, Auto = One, Automatic = One, Sanad = One,
        ForceDomestic = Two, Temporary = Two, EntireTransferring = Two, Regular = Two, All = Three,
        // Names the treasury part uses
        Real = One, Group = All, Dorm = Two, DK_OUTER = Two, fdkAsnadDaramad = Two,
        // The payroll's voucher kind
        Wage = One,
        // The web part's name for the kind of a document entered directly
        Direct = One,
        // The web part's: the journals' general kind, and the year's opening and clearing (closing) journals
        General = One, Opening = Two, Clearing = Two, ReClearing = Two,
        // Names the sale part uses
        Sale = One, SELL = One, SaleOrder = Two, GeneralSale = Two, PosSale = Three,
        // The purchase part's name: the kind whose invoices record the vendor's own invoice and go to the tax book.
        PurchaseInvoice = One,
        // The purchase part's name for the second kind (a branch's invoices, printed on their own form)
        Gossip = Two,
        // The contract part's name: the kind whose invoices go to the tax book
        OutActive = One,
        // The distribution's names: the main kind, and the second kind shown when kinds are visible
        Approved = One, Draft = Two,
        // The web treasury's names: the kind of receipts and payments made from a bank statement's lines
        bankReceived = One, Invoice = One
    }

    public enum HttpMethod
    {
        GET,
        POST,
        PUT,
        DELETE
    }

    public enum AuthorizationType
    {
        NoAuth,
        BearerToken
    }
    #endregion enums

    public class WebProjectManagementApi
    {
        #region Private
        private HttpWebRequest request { get; set; }
        #endregion Private

        #region Public
        public string PostJSON { get; set; }
        public string AccessToken { get; set; }
        public string EndPoint { get; set; }
        public IList<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        public IList<Attachment> AttachmentFiles { get; set; }

        public WebProjectManagementApi()
        {
        }

        public string MakeRequest(HttpMethod xHttp, AuthorizationType xAuth = AuthorizationType.BearerToken, bool xSendNotif = true)
        {
            // The endpoint is always required, but a token is only required for bearer auth; with
            // NoAuth an empty token just sends no Authorization header.
            if ((xAuth == AuthorizationType.BearerToken && (CalrenorOther.Empty(AccessToken))) || CalrenorOther.Empty(EndPoint))
            {
                throw new CException(ResourceMgr.Instance().GetString("\"StatusCode\": \"401\",  \"Message\": \"اطلاعات اوليه کلاس WebProjectManagementApi ناقص است\""));
            }
            // Param WebApiHost, when set, takes the place of the service's host (e.g. a server on this machine).
            var webApiHost = Param.GetParam("WebApiHost");
            if (!webApiHost.Empty())
                EndPoint = webApiHost + new Uri(EndPoint).PathAndQuery.TrimStart('/');
            string results = string.Empty;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(EndPoint);
                request.Method = xHttp.ToString();
                if (xAuth == AuthorizationType.BearerToken)
                {
                    // Bearer auth prefixes the token, while NoAuth sends a non-empty token as the
                    // raw header value.
                    request.Headers.Add("Authorization", "Bearer " + AccessToken);
                }
                else if ((xAuth == AuthorizationType.NoAuth) && !(CalrenorOther.Empty(AccessToken)))
                {
                    request.Headers.Add("Authorization", AccessToken);
                }

                foreach (KeyValuePair<string, string> item in Headers)
                {
                    request.Headers.Add(item.Key, item.Value);
                }

                // A JSON body is sent only for POST without attachments; when AttachmentFiles is
                // set, even to an empty list, the upload branch below is taken instead.
                if (request.Method == "POST" && PostJSON != null && AttachmentFiles == null)
                {
                    request.ContentType = "application/json";
                    using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
                    {
                        // The JSON body is written exactly as given.
                        streamWriter.Write(PostJSON);
                        streamWriter.Close();
                    }

                }

                else if (request.Method == "POST" && AttachmentFiles != null)
                {
                    // Uploads go through WebClient, so this fresh request is never sent; custom
                    // Headers are not applied to the uploads.
                    request = WebRequest.Create(EndPoint) as HttpWebRequest;
                    request.KeepAlive = true;
                    request.AllowWriteStreamBuffering = true;

                    // Set default ContentType
                    if (request.ContentType == null)
                        request.ContentType = "application/octet-stream";

                    using (var client = new System.Net.WebClient())
                    {
                        List<byte[]> responseArray = new List<byte[]>();
                        if (xAuth == AuthorizationType.BearerToken)
                        {
                            client.Headers.Add("Authorization", "Bearer " + AccessToken);
                        }
                        else if ((xAuth == AuthorizationType.NoAuth) && !(CalrenorOther.Empty(AccessToken)))
                        {
                            client.Headers.Add("Authorization", AccessToken);
                        }

                        foreach (Attachment item in this.AttachmentFiles)
                        {
                            try
                            {
                                // Each attachment is written to a temp file named by Name plus
                                // FileExtension, because UploadFile takes a path; two attachments
                                // with the same name reuse one file.
                                System.IO.File.WriteAllBytes(Path.GetTempPath() + item.Name + item.FileExtension, item.Data);
                                responseArray.Add(client.UploadFile(EndPoint, "POST", Path.GetTempPath() + item.Name + item.FileExtension));
                            }
                            catch (Exception)
                            {
                                // The first failed upload stops the loop, and the finally block
                                // still deletes that temp file.
                                throw new CException(ResourceMgr.Instance().GetString("خطا در ارسال پیوست"));
                            }
                            finally
                            {
                                System.IO.File.Delete(Path.GetTempPath() + item.Name + item.FileExtension);
                            }
                        }
                        string value = "";
                        foreach (byte[] item in responseArray)
                        {
                            // Replies are decoded as ASCII and joined with blank lines; with an
                            // empty list the result is an empty string.
                            value += Encoding.ASCII.GetString(item) + "\n\n";
                        }
                        return value;
                    }
                }
                else if (request.Method == "PUT")
                {
                    request.ContentType = "application/json";
                    using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
                    {
                        // PUT always writes PostJSON, so a null PostJSON sends an empty body.
                        streamWriter.Write(PostJSON);
                        streamWriter.Close();
                    }
                }

                else if (request.Method == "DELETE")
                {
                    request.ContentType = "application/json";
                }

                HttpWebResponse response = null;
                try
                {
                    // TLS 1.2 is added to the process-wide protocol setting before sending,
                    // leaving the other enabled protocols as they are.
                    System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                    response = (HttpWebResponse)request.GetResponse();
                    // Process our response...
                    using (Stream respStream = response.GetResponseStream())
                    {
                        if (respStream != null)
                        {
                            using (StreamReader streamReader = new StreamReader(respStream))
                            {
                                results = streamReader.ReadToEnd();
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failed send is returned as a JSON error object rather than thrown, so
                    // callers must check the text for errorMessages.
                    results = "{\"errorMessages\":[\"" + e.Message.ToString() + "\"],\"errors\":{}}";

                    // Only a name-resolution failure is raised, and only when notifications are
                    // on.
                    if (xSendNotif && e.Message.Contains("The remote name could not"))
                    {
                        throw new CException(ResourceMgr.Instance().GetString(" خطا در اتصال به اينترنت "));
                    }
                }
                finally
                {
                    if (response != null)
                        response.Dispose();
                }
                return results;
            }
            catch (Exception e)
            {
                // With xSendNotif false, errors are swallowed and whatever results holds is
                // returned, possibly empty.
                if (xSendNotif)
                {
                    if (e.Message.Contains("The remote name could not"))
                    {
                        throw new CException(ResourceMgr.Instance().GetString(" خطا در اتصال به اينترنت "));
                    }
                    throw new CException(ResourceMgr.Instance().GetString(e.Message));
                }
                return results;
            }
        }
        #endregion Public
    }
}
