/*
 * Connects invoice documents stored in a SQL Server database to the tax service reached through
 * the shared TaxApiService.Instance, one tax memory at a time. GetDBTaxGovInfos creates one
 * instance per active memory and calls Requery, which sorts that owner's TaxGovDoc rows into ID
 * lists by SendStatus. InitAPI must run first, because StartSend, StartInquery, Inquery and
 * TestEcoAndMem all use the singleton that it configures with this instance's client ID, key and
 * URL. StartSend builds and posts one invoice per document, sets status 2 and starts a background
 * Inquery for it. StartInquery starts Inquery for documents that were sent or are pending. Inquery
 * writes the result back under an ObjVer check and moves the ID between lists under IDsLock.
 */
using Solvorio.Common;
using Microsoft.Data.SqlClient;
using SqlConnection = SqlServer.SqlConnection;
using SqlCommand = SqlServer.SqlCommand;
using System.Data;
using System.Data.SqlTypes;
using System.Text.Json;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto.Content;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Properties;
using TaxCollectData.Library.Dto.Transfer;
using TaxCollectData.Library.Enums;
using static Solvorio.Common.CalrenorOther;

namespace TaxGovWinCore
{
    /// <summary>
    /// Holds one tax memory's database settings, service settings and document ID lists. The lists
    /// are shared between the caller's thread and the Inquery tasks started on the thread pool.
    /// </summary>
    internal class TaxGovInfo
    {

        #region Static Methodes


        /// <summary>
        /// Base URLs for production and sandbox. GetApiUrl picks one from the SendToSandBox column,
        /// and InfoText compares APIUrl with APIURL_ORIG to tag sandbox memories.
        /// </summary>
        const string APIURL_ORIG = "https://tp.tax.gov.ir/req/api/";
        const string APIURL_SandBox = "https://sandboxrc.tax.gov.ir/req/api/";

        /// <summary>
        /// Loads one TaxGovInfo for each non-idle TaxMemory and fills its ID lists. The LEFT JOINs
        /// can yield NULL key and economic code columns; those load as null.
        /// </summary>
        public static IList<TaxGovInfo> GetDBTaxGovInfos(DatabaseConfig dbcfg)
        {
            // dbInfo is used only to build the connection string from dbcfg and to carry InitError
            // into the exception message. It is not added to the returned list.
            var dbInfo = new TaxGovInfo() { DBConfig = dbcfg };
            var infos = new List<TaxGovInfo>();
            try
            {
                using (var cnSrc = new SqlConnection(dbInfo.ConnectionString))
                {
                    cnSrc.Open();
                    // Name is trimmed and never NULL. For PersonType 0 it is first name plus last
                    // name, otherwise the company name. If no Person row joins, PersonType is
                    // NULL, the ELSE branch applies and Name becomes ''. Example: FName 'A' with a
                    // NULL LName gives 'A ', which trims to 'A'.
                    using (var cmd = new SqlCommand(@"
                            SELECT 
                                tm.TaxMemoryId AS TaxMemoryId, tm.SendToSandBox AS SendToSandBox, pc.PrivateKey AS PrivateKey,
                                p.EconomicalCode AS EconomicalCode, 
                                LTRIM(RTRIM(
                                    CASE
                                        WHEN p.PersonType = 0 THEN ISNULL(p.FName,'')+' '+ISNULL(p.LName,'')
                                        ELSE ISNULL(p.CompanyName,'')
                                    END
                                )) AS Name
                            FROM 
                                TaxMemory tm
                            LEFT JOIN 
                                PersonCSR pc ON tm.PersonCSRId = pc.id
                            LEFT JOIN 
                                Person p ON pc.PersonId = p.id
                            WHERE 
                                isnull(tm.IsIdle, 0) = 0;", cnSrc))
                    {
                        using (var readerSrc = cmd.ExecuteReader())
                        {
                            
                            // Each row becomes an independent instance with its own ID lists. A
                            // memory whose PersonCSR is missing still loads, with a null key and a
                            // null economic code.
                            while (readerSrc.Read())
                            {
                                var taxMemoryId = readerSrc.GetString("TaxMemoryId");
                                var SendToSandBox = readerSrc.GetBoolean("SendToSandBox");
                                var PrivateKey = readerSrc.IsDBNull("PrivateKey") ? null : readerSrc.GetString("PrivateKey");
                                var EconomicalCode = readerSrc.IsDBNull("EconomicalCode") ? null : readerSrc.GetString("EconomicalCode");
                                var Name = readerSrc.GetString("Name");

                                var info = new TaxGovInfo
                                {
                                    DBConfig = dbcfg,
                                    OwenrName = Name,
                                    OwenrEcoCode  = EconomicalCode,
                                    ClientID = taxMemoryId,
                                    APIUrl = GetApiUrl(SendToSandBox),
                                    PrivateKey = PrivateKey,
                                };
                                // Requery has no await, so it runs to completion here. The lists
                                // are already filled when the instance is added. A new instance
                                // has no InitError, so Requery does not skip.
                                info.Requery();
                                infos.Add(info);
                            }

                        }


                    }

                }
            }
            catch (SqlException ex)
            {
                // The assignment stores the message in dbInfo.InitError and also uses it as the
                // text of the new exception, with the SqlException as the inner exception. Only
                // SqlException is caught here; other exceptions propagate unchanged.
                throw new Exception(dbInfo.InitError = $"خطا در ارتباط با پايگاه داده :{ex.Message}" , ex);
            }
            return infos;
        }

        /// <summary>
        /// Returns the sandbox URL when the memory's SendToSandBox flag is set, otherwise the
        /// production URL.
        /// </summary>
        private static string GetApiUrl(bool sendToSandbox)
        {
            return sendToSandbox ? APIURL_SandBox : APIURL_ORIG;
        }
        #endregion

        #region Properties
        /// <summary>
        /// InRequery stops a second Requery from starting while one is running. It is a plain bool,
        /// not guarded by IDsLock.
        /// </summary>
        private bool InRequery;
        /// <summary>
        /// Guards the ID lists below: the inquiry tasks change them from the thread pool while a
        /// send, an inquiry or a requery changes or reads them.
        /// </summary>
        private readonly object IDsLock = new object();
        /// <summary>
        /// IDsToSend holds status 1 and 1024. IDsSentNotInquery holds status 2 from Requery and
        /// 4096 after an inquiry. IDsPending holds 4 and 4096 from Requery and 4 after an inquiry.
        /// IDsToInquery is the working set for inquiries. IDsSuccess and IDsFailed are filled only
        /// by Inquery, for status 16 and 8.
        /// </summary>
        public List<int> IDsToSend = new List<int>();
        public List<int> IDsSentNotInquery = new List<int>();
        public List<int> IDsPending = new List<int>();
        public List<int> IDsToInquery = new List<int>();
        public List<int> IDsSuccess = new List<int>();
        public List<int> IDsFailed = new List<int>();
        /// <summary>
        /// Adds "*sandbox" whenever APIUrl is not the production URL, including when it is null.
        /// The inquiry count adds IDsPending and IDsSentNotInquery but appears only when IDsPending
        /// is non-empty. Example: 2 pending and 3 sent show 5. With 0 pending and 3 sent, nothing
        /// is shown.
        /// </summary>
        public string InfoText => $"دیتابیس {DBName} حافظه {ClientID}{(APIUrl?.Equals(APIURL_ORIG) ?? false ? "" : "*sandbox")} کد اقتصادی {OwenrEcoCode} بنام: {OwenrName}" +
                    $"{(IDsToSend.Count > 0 ? $" ارسال نشده : {IDsToSend.Count} " : "")}" +
                    $"{(IDsPending.Count > 0 ? $" نیاز به استعلام : {IDsPending.Count + IDsSentNotInquery.Count} " : "")}" +
                    $"";
        /// <summary>
        /// Compact counters for documents waiting to be sent and documents sent but not yet
        /// inquired.
        /// </summary>
        public string SendInqueryInfo => $"[{IDsToSend.Count}] [{IDsSentNotInquery.Count}]";
        public DatabaseConfig DBConfig { get; private set; }
        public string DBName { get => DBConfig.DatabaseName; }
        public string? OwenrName { get; private set; }
        public string? OwenrEcoCode { get; private set; }
        public string? ClientID { get; private set; }
        public string? PrivateKey{ get; private set; }
        /// <summary>
        /// Defaults to the production URL; GetDBTaxGovInfos overwrites it from the SendToSandBox
        /// flag.
        /// </summary>
        public string? APIUrl { get; private set; } = "https://tp.tax.gov.ir/req/api/";
        public string? InitError { get; private set; }
        /// <summary>
        /// Rebuilt on every read from DBConfig. The stored password goes through AppConfig.Decode
        /// before use, and encryption is optional for the connection.
        /// </summary>
        public string ConnectionString { get =>
                new SqlConnectionStringBuilder
                {
                    DataSource = DBConfig.ServerName,
                    UserID = DBConfig.UserId,
                    Password = AppConfig.Decode(DBConfig.Password),
                    InitialCatalog = DBConfig.DatabaseName,
                    Encrypt = SqlConnectionEncryptOption.Optional
                }.ConnectionString; }
        #endregion

        #region Methodes
        /// <summary>
        /// Configures the shared service, then checks it in two steps: a server information call,
        /// then a token request. Whatever fails, InitError ends up holding the outer prefixed
        /// message. Once InitError has text, Requery returns early for this instance.
        /// </summary>
        internal void InitAPI()
        {
            try
            {
                TaxApiService.Instance.Init(
                    ClientID,
                    new SignatoryConfig(PrivateKey),
                    new NormalProperties(ClientType.BillingWithMemory),
                    APIUrl);

                // Send request to informational API to authenticate client information
                TaxApiService.Instance.TaxApis.GetServerInformation();
                // Both a null token and any exception thrown by RequestToken land in the catch
                // below. That catch reports the memory ID message, which the outer catch then
                // prefixes again.
                try
                {
                    // Check if token can be requested (configuration validation)
                    if (TaxApiService.Instance.TaxApis.RequestToken() == null)
                        throw new Exception( InitError = $"ارتباط با سامانه برقرار است اما براي ارسال به كارپوشه شما توكني دريافت نميشود");

                }
                catch
                {
                    throw new Exception(InitError = $"ارتباط با سامانه برقرار است اما احتمالا حافظه مالياتي اشتباه است : {ClientID}");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(InitError = $"خطا در تنظيمات سامانه موديان :{ex.Message}",  ex);
            }

        }
        /// <summary>
        /// Set by StartSend and StartInquery for the length of a run. Both methods return at once
        /// if it is already set, and Requery skips while it is true.
        /// </summary>
        public bool Working { get; private set; } = false;
        /// <summary>
        /// This is async void, so the caller regains control at the first await and cannot observe
        /// completion or errors. Requery runs before Working is set; otherwise its Working check
        /// would make it skip.
        /// </summary>
        internal async void StartSend()
        {
            if (Working)
                return;
            try
            {
                Requery();
                Working = true;
                lock (IDsLock)
                {
                    // Clears the outcome lists from the previous run, so they only describe
                    // documents handled in this run.
                    IDsSuccess.Clear();
                    IDsFailed.Clear();
                }
                // Returning inside the try still runs the finally block, so Working is reset.
                if (!IDsToSend.Any())
                    return;

                using (var cnSrc = new SqlConnection(ConnectionString))
                {
                    cnSrc.Open();

                    // کوئری برای ایجاد ویومای اسناد نهائی که ارسال نشده اند
                    var sqlGetHeaders = "";
                    // This tail is shared by the header query and the item query. The lock is held
                    // because Inquery tasks may change IDsToSend during the join. The IDs are
                    // ints, so the IN list holds only numbers; for example, {5, 9} gives "t.id in
                    // (5,9)". SendStatus = 1 filters out status 1024 IDs, even though Requery put
                    // them in IDsToSend.
                    lock (IDsLock) sqlGetHeaders = $@"
                        FROM 
                            TaxGovDoc t 
                        JOIN 
                            GenericDoc g on t.ID = g.ID
                        LEFT JOIN 
                            TaxGovDocItem i on i.TaxGovDocID = t.ID
                        LEFT JOIN 
                            TaxGovDocPayItem p on p.TaxGovDocID = t.ID
                        WHERE 
                            t.Tins=@Tins AND t.SendStatus = 1 and t.id in ({string.Join(",", IDsToSend)})";

                    // DISTINCT removes the duplicate header rows that the item and payment LEFT
                    // JOINs produce, one per item or payment. The ORDER BY sends documents by
                    // date, then kind, then number.
                    var sqlGetHeaders_normal = @"
                        SELECT DISTINCT  
                            t.id, t.Irtaxid, t.Indatim, t.Inno, t.Indatim, t.Indati2m, t.Inty, t.Inno, t.Inp, t.Crn, 
                            t.Ins, t.Tins, t.Sbc, t.Tob, t.Bid, t.Tinb, t.Bpc, t.Bbc, t.Tprdis, t.Tadis, t.Tdis, t.Tvam, t.Todam, 
                            t.Tbill, t.Cap, t.Insp, t.Setm, t.Tvop, t.Tonw, t.Torv, t.Tocv, t.Scc, t.Cdcn, t.Cdcd, g.DocDate, g.DocKind, g.DocNo 
                        " + sqlGetHeaders + @" 
                        ORDER BY 
                            g.DocDate ASC, g.DocKind ASC, g.DocNo ASC;";

                    // Script to fetch all headers
                    using var cmdSrc = new SqlCommand(sqlGetHeaders_normal, cnSrc);
                    // Restricts rows to this owner's economic code; a null code is bound as an
                    // empty string.
                    cmdSrc.Parameters.AddWithValue("@Tins", OwenrEcoCode ?? "");
                    using var readerSrc = cmdSrc.ExecuteReader();

                    while (readerSrc.Read())
                    {
                        var docID = readerSrc.GetInt32("id");
                        // Indatim is stored as Unix milliseconds. Its local date is passed to the
                        // tax ID generator.
                        var Indatim = DateTimeOffset.FromUnixTimeMilliseconds(readerSrc.GetInt64("Indatim"));

                        // An Inty of 0 is treated as absent. iSetm is dropped when Inty is above 1
                        // or Ins is 3. Example: Inty 2 gives a null iSetm. If Inty is 0, it
                        // becomes null, the comparison with 1 is false, and Setm is read when Ins
                        // is not 3.
                        var iIns = Val(readerSrc["Ins"]);
                        var iInty = (int?)Val(readerSrc["Inty"]) == 0 ? null : (int?)Val(readerSrc["Inty"]);
                        int? iSetm = (iInty > 1 || iIns == 3) ? null : (int?)Val(readerSrc["Setm"]);
                        var iInp = Val(readerSrc["Inp"]);
                        // Inp 7 forces Inty and Setm to 1, drops the buyer and discount fields,
                        // and fills Tonw through Cdcd. Ins 3 drops every total. Buyer fields need
                        // Inty 1, Ins 1 and an Inp other than 7. Cap, Insp and Tvop need Setm 3.
                        // Taxid parses Inno as hexadecimal, so "1A" becomes 26.
                        var header = new InvoiceHeaderDto
                        {
                            Ins = iIns,
                            Taxid = TaxApiService.Instance.TaxIdGenerator.GenerateTaxId(ClientID, long.Parse(ValStr(readerSrc["Inno"]), System.Globalization.NumberStyles.HexNumber), Indatim.LocalDateTime),
                            Irtaxid = iIns > 1 ? ValStr(readerSrc["Irtaxid"]) : null, // Reference Tax ID
                            Indatim = Val64(readerSrc["Indatim"], false),
                            Inty = iInp == 7 ? 1 : iIns == 1 ? iInty : null,
                            Setm = iInp == 7 ? 1 : iSetm,
                            Inno = ValStr(readerSrc["Inno"]),
                            Inp = iIns == 1 ? iInp : null,
                            Crn = iInp == 4 ? ValStr(readerSrc["Crn"]) : null,
                            Tins = ValStr(readerSrc["Tins"]),
                            Sbc = ValStr(readerSrc["Sbc"]),
                            Tob = iInty == 1 && iIns == 1 && iInp != 7 ? Val(readerSrc["Tob"]) : null,
                            Bid = iInty == 1 && iIns == 1 && iInp != 7 ? ValStr(readerSrc["Bid"]) : null,
                            Tinb = iInty == 1 && iIns == 1 && iInp != 7 ? ValStr(readerSrc["Tinb"]) : null,
                            Bpc = iInty == 1 && iIns == 1 && iInp != 7 ? ValStr(readerSrc["Bpc"]) : null,
                            Bbc = iInty == 1 && iIns == 1 && iInp != 7 ? ValStr(readerSrc["Bbc"]) : null,
                            Tprdis = iIns != 3 && iInp != 7 ? ValDecimal(readerSrc["Tprdis"]) : null,
                            Tadis = iIns != 3 && iInp != 7 ? ValDecimal(readerSrc["Tadis"]) : null,
                            Tdis = iIns != 3 && iInp != 7 ? ValDecimal(readerSrc["Tdis"]) : null,
                            Tvam = iIns != 3 ? ValDecimal(readerSrc["Tvam"]) : null,
                            Todam = iIns != 3 ? ValDecimal(readerSrc["Todam"]) : null,
                            Tbill = iIns != 3 ? ValDecimal(readerSrc["Tbill"]) : null,
                            Cap = iIns != 3 && iSetm == 3 ? ValDecimal(readerSrc["Cap"]) : null,
                            Insp = iIns != 3 && iSetm == 3 ? ValDecimal(readerSrc["Insp"]) : null,
                            Tvop = iIns != 3 && iSetm == 3 ? ValDecimal(readerSrc["Tvop"]) : null,
                            Tonw = iInp == 7 ? ValDecimal(readerSrc["Tonw"]) : null,
                            Torv = iInp == 7 ? ValDecimal(readerSrc["Torv"]) : null,
                            Tocv = iInp == 7 ? ValDecimal(readerSrc["Tocv"]) : null,
                            Scc = iInp == 7 ? ValStr(readerSrc["Scc"]) : null,
                            Cdcn = iInp == 7 ? ValStr(readerSrc["Cdcn"]) : null,
                            Cdcd = iInp == 7 ? (int?)Val(readerSrc["Cdcd"]) : null,
                        };

                        // Items are read over a second connection because readerSrc keeps the
                        // header reader open on cnSrc. A single connection normally serves one
                        // open reader at a time.
                        var body = new List<InvoiceBodyDto>();
                        using (var cnItems = new SqlConnection(ConnectionString))
                        {
                            cnItems.Open();

                            // Reuses the header tail with an extra filter on this document, so the
                            // same @Tins parameter must be bound again. RowNo keeps the items in
                            // line order.
                            using var cmdItems = new SqlCommand($"select distinct i.* {sqlGetHeaders} and i.TaxGovDocID={docID} order by i.RowNo", cnItems);
                            cmdItems.Parameters.AddWithValue("@Tins", OwenrEcoCode ?? "");
                            using var readerItems = cmdItems.ExecuteReader();
                            while (readerItems.Read()) // خواندن بچه ها
                            {
                                var id = Val(readerItems["id"]);
                                var Vra = ValDecimal(readerItems["Vra"]);
                                // Am is rounded to 8 decimal places. Consfee, Spro, Bros and Tcpbs
                                // are sent only when the header Inp is 3. Nw through Sscv are sent
                                // only for Inp 7, and the O* fields only for Inp 7 with a positive
                                // Vra. Mu, Fee and the item discounts are omitted for Inp 7.
                                var itm = new InvoiceBodyDto
                                {
                                    Sstid = ValStr(readerItems["Ssid"]), //! TaxService Dictionary Code like code in 449
                                    Sstt = ValStr(readerItems["Sstt"]), // TaxService Dictionary Title
                                    Am = decimal.Round(Convert.ToDecimal(ValDouble(readerItems["Am"], false)), 8),
                                    Mu = iInp != 7 ? ValStr(readerItems["Mu"]) : null,
                                    Fee = iInp != 7 ? ValDecimal(readerItems["Fee"]) : null,
                                    Consfee = header.Inp == 3 ? ValDecimal(readerItems["ConsFee"]) : null,
                                    Spro = header.Inp == 3 ? ValDecimal(readerItems["SPro"]) : null,
                                    Bros = header.Inp == 3 ? ValDecimal(readerItems["BRos"]) : null,
                                    Tcpbs = header.Inp == 3 ? ValDecimal(readerItems["TCPBS"]) : null,
                                    Prdis = iInp != 7 ? ValDecimal(readerItems["Prdis"]) : null,
                                    Dis = iInp != 7 ? ValDecimal(readerItems["Dis"]) : null,
                                    Adis = iInp != 7 ? ValDecimal(readerItems["Adis"]) : null,
                                    
                                    Vra = Vra, //  Tax percentage
                                    Vam = ValDecimal(readerItems["Vam"]),
                                    Tsstam = ValDecimal(readerItems["Tsstam"]),
                                    Nw = iInp == 7 ? ValDecimal(readerItems["Nw"]) : null,
                                    Cut = iInp == 7 ? ValStr(readerItems["Cut"]) : null,
                                    Exr = iInp == 7 ? ValDecimal(readerItems["Exr"]) : null,
                                    Ssrv = iInp == 7 ? ValDecimal(readerItems["Ssrv"]) : null,
                                    Sscv = iInp == 7 ? ValDecimal(readerItems["Sscv"]) : null,
                                    Odt = iInp == 7 && Vra > 0 ? ValStr(readerItems["Odt"]) : null,
                                    Odr = iInp == 7 && Vra > 0 ? ValDecimal(readerItems["Odr"]) : null,
                                    Odam = iInp == 7 && Vra > 0 ? ValDecimal(readerItems["Odam"]) : null,
                                    Olt = iInp == 7 && Vra > 0 ? ValStr(readerItems["Olt"]) : null,
                                    Olr = iInp == 7 && Vra > 0 ? ValDecimal(readerItems["Olr"]) : null,
                                    Olam = iInp == 7 && Vra > 0 ? ValDecimal(readerItems["Olam"]) : null,
                                };
                                body.Add(itm);
                            }
                        }

                        // Each invoice goes out with this one header, its items and an empty
                        // payment list.
                        var payments = new List<PaymentDto>();

                        var content = new InvoiceDto
                        {
                            Header = header,
                            Body = body,
                            Payments = payments
                        };

                        // Send errors are swallowed. A null result leaves the document at status 1
                        // and its ID in IDsToSend, and the loop moves on to the next document.
                        PacketResponse? sendResult = null;
                        try
                        {
                            sendResult = TaxApiService.Instance.TaxApis.SendInvoices(new List<InvoiceDto> { content })
                             ?.Body?.Result?.FirstOrDefault() ;
                        }
                        catch (Exception) { }
                        if (sendResult != null)
                        {
                            // The returned Uid and ReferenceNumber are stored as SndUID and
                            // SndRID. Inquery later reads them back to ask for the result.
                            var uid = sendResult.Uid;
                            var rid = sendResult.ReferenceNumber;

                            using (var cnTarget = new SqlConnection(ConnectionString))
                            {

                                var updateCmd = cnTarget.CreateCommand();
                                // Status 2 marks the document as sent but not yet inquired. The
                                // generated Taxid is stored so the linked documents can be stamped
                                // with it later.
                                updateCmd.CommandText = @"update TaxGovDoc set 
                                                                    Taxid = @Taxid ,
                                                                    SendStatus = @SendStatus ,
                                                                    SndUID = @SndUID ,
                                                                    SndRID = @SndRID 
                                                                    where id = @id";
                                updateCmd.Parameters.AddWithValue("@Taxid", header.Taxid);
                                updateCmd.Parameters.AddWithValue("@SendStatus", 2);//ارسال شده
                                updateCmd.Parameters.AddWithValue("@SndUID", uid);
                                updateCmd.Parameters.AddWithValue("@SndRID", rid);
                                updateCmd.Parameters.AddWithValue("@id", docID);
                                cnTarget.Open();
                                updateCmd.ExecuteNonQuery();
                                cnTarget.Close();
                            }
                            // Moves the ID from the send list to the inquiry list, skipping the
                            // add if it is already present.
                            lock (IDsLock)
                            {
                                IDsToSend.Remove(docID);
                                if (!IDsToInquery.Contains(docID))
                                    IDsToInquery.Add(docID);
                            }
                            // The inquiry runs on the thread pool with a 1 second first delay and
                            // a single 5 second retry if the status is pending. The 2 second await
                            // spaces out sends; the header reader stays open across it.
                            new Task(() => Inquery(docID, 1,5)).Start();
                            await Task.Delay(2000);
                        }

                    }
                } //endUsingConnect


            }
            catch (Exception ex)
            {
                // Any failure ends the whole run. No member of this class resets InitError, so
                // Requery returns early for this instance from then on.
                InitError = ex.Message;
            }
            finally {
                Working = false;
            }

        }

        /// <summary>
        /// Calls the service's economic code and fiscal memory lookups and discards the results.
        /// Any exception goes to the caller, and the service must already be configured by InitAPI.
        /// </summary>
        public void TestEcoAndMem(string eco, string mem)
        {
            TaxApiService.Instance.TaxApis.GetEconomicCodeInformation(eco);
            TaxApiService.Instance.TaxApis.GetFiscalInformation(mem);
        }

        /// <summary>
        /// Unlike StartSend this returns a Task, so callers can await it. It completes after the
        /// last inquiry is started, not after the inquiries finish.
        /// </summary>
        internal async Task StartInquery()
        {
            if (Working) return;
            try
            {
                Requery();
                Working = true;
                lock (IDsLock)
                {
                    IDsToInquery.Clear();
                    // Union removes IDs that are in both lists, so each document is inquired once
                    // per run.
                    IDsToInquery.AddRange(IDsSentNotInquery.Union(IDsPending));
                    IDsSuccess.Clear();
                    IDsFailed.Clear();
                }

                if (!IDsToInquery.Any())
                    return;

                // Script to fetch all headers
                var headerQuery = "";
                // Rechecks the database status against 2, 4, 16 and 4096. IDs whose rows changed
                // to another status since Requery are skipped.
                lock (IDsLock) headerQuery = $@"select t.id from TaxGovDoc t 
                        where 
                            t.Tins=@Tins and t.SendStatus in (2,4,16, 4096) and 
                            t.id in ({string.Join(",", IDsToInquery)}) order by t.id ";

                using var headerConn = new SqlConnection(ConnectionString);
                headerConn.Open();
                using var headerCmd = new SqlCommand(headerQuery, headerConn);
                headerCmd.Parameters.AddWithValue("@Tins", OwenrEcoCode ?? "");
                using var headerReader = headerCmd.ExecuteReader();

                // Starts one background Inquery per document, 2 seconds apart. Working is cleared
                // when this loop ends, even though inquiries may still be running.
                while (headerReader.Read())
                {
                    try
                    {
                        var docID = headerReader.GetInt32("id");
                        new Task(() => Inquery(docID, 1, 5)).Start();
                        await Task.Delay(2000);
                    }
                    catch (SqlNullValueException ex)
                    {
                        // Only a NULL id is caught per row. Any other exception reaches the outer
                        // catch and stops the remaining inquiries.
                        Console.WriteLine(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                InitError = ex.Message;
            }
            finally
            {
                Working = false;
            }
        }
        /// <summary>
        /// Has no await, so it runs synchronously to the end before returning. It skips while a run
        /// is active, while another requery is running, or once InitError has text. IDsSuccess and
        /// IDsFailed are left untouched.
        /// </summary>
        internal async void Requery()
        {
            if (Working || InRequery || !CalrenorOther.Empty(InitError))
                return;
            InRequery = true;
            lock (IDsLock)
            {
                IDsToSend.Clear();
                IDsSentNotInquery.Clear();
                IDsToInquery.Clear();
                IDsPending.Clear();
            }

            try
            {
                using (var conn = new SqlConnection(ConnectionString))
                {
                    // Status 3 is not in the IN list, so its case below never matches. Statuses 8
                    // and 16 are not loaded, so failed and successful documents do not appear in
                    // any list here.
                    var cmd = new SqlCommand(
                        @"select t.SendStatus, t.id 
                            from TaxGovDoc t 
                            where t.Tins=@Tins and t.SendStatus in (1,2,4,1024,4096) order by t.id"
                        , conn);
                    cmd.Parameters.AddWithValue("@Tins", OwenrEcoCode ?? "");
                    conn.Open();
                    using (var r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            // Reads by ordinal, matching the column order of the SELECT: status
                            // first, then id.
                            var SendStatus = r.GetInt32(0);
                            var id = r.GetInt32(1);
                            lock (IDsLock)
                                switch (SendStatus)
                                {
                                    case 1:
                                    case 1024:
                                        IDsToSend.Add(id);
                                        break;
                                    case 2:
                                        IDsSentNotInquery.Add(id);
                                        break;
                                    case 4:
                                    case 4096:
                                        IDsPending.Add(id);
                                        break;
                                    case 3:
                                        break;
                                }
                        }
                    }
                }
            }
            catch (Exception ex) {
                InitError = ex.Message;
            }
            finally {
                InRequery = false;
            }
        }
        /// <summary>
        /// Polls the tax service for one document's status and writes the result back to TaxGovDoc
        /// and the linked documents. This is async void, so callers cannot await it; its exceptions
        /// are kept in InitError, as Requery keeps its own.
        /// </summary>
        public async void Inquery(int docID, int delayInSecToFirstTry = 0, int delayInSecToSecondTry = 0)
        {
            
            // These hold the identifiers and the ObjVer read from the row. updatedRows stays 0
            // unless the guarded update writes.
            var UidOut ="";
            var FiscalIdOut ="";
            var dbVer = 0;
            var updatedRows = 0;
            try
            {
                // A docID of 0 does nothing.
                if (docID != 0)
                {
                    if (delayInSecToFirstTry > 0)
                        await Task.Delay(delayInSecToFirstTry * 1000);

                    //بازخوانی
                    using (var cn = new SqlConnection(ConnectionString))
                    {
                        // Rereads the row so the latest SndUID, SndRID and ObjVer are used. If no
                        // row matches, the identifiers stay empty and nothing further happens.
                        using (var cmd = new SqlCommand( "select ObjVer, SndUID, SndRID  from TaxGovDoc where ID=@id", cn))
                        {
                            cmd.Parameters.AddWithValue("@id", docID);
                            cn.Open();
                            using (var r = cmd.ExecuteReader())
                            {
                                if (r.Read())
                                {
                                    dbVer = r.GetInt32(0);
                                    UidOut = r.IsDBNull(1) ? null : r.GetString(1);
                                    FiscalIdOut = r.IsDBNull(2) ? null : r.GetString(2);
                                }
                            }
                        }
                    }

                    // An inquiry needs at least one identifier. Documents without either are left
                    // unchanged.
                    if (!CalrenorOther.Empty(UidOut) || !CalrenorOther.Empty(FiscalIdOut))
                    {
                        UidAndFiscalId uidAndFiscal = CalrenorOther.Empty(UidOut) ? null : new UidAndFiscalId(UidOut, ClientID);
                        InquiryResultModel? inquiry = null;

                        // Asks by reference number first. It falls back to Uid plus client ID when
                        // there is no reference number, when that call throws, or when it returns
                        // nothing.
                        try
                        {
                            if (!CalrenorOther.Empty(FiscalIdOut))
                            {
                                inquiry = TaxApiService.Instance.TaxApis
                                .InquiryByReferenceId(new List<string> { FiscalIdOut })?.FirstOrDefault();
                            }

                        }
                        catch (Exception) { }
                        try
                        {
                            if (inquiry == null) inquiry = TaxApiService.Instance.TaxApis
                               .InquiryByUidAndFiscalId(new List<UidAndFiscalId> { uidAndFiscal })?.FirstOrDefault();
                        }
                        catch (Exception) { }

                        // If both lookups fail or return nothing, nothing is written and the ID
                        // keeps its current list.
                        if (inquiry != null)
                        {
                            // Fills only the identifiers that were missing, so stored values are
                            // never overwritten by the response.
                            if (CalrenorOther.Empty(FiscalIdOut))
                                FiscalIdOut = inquiry.ReferenceNumber;
                            if (CalrenorOther.Empty(UidOut))
                                UidOut = inquiry.Uid;
                            // Matching is by prefix after trimming and lowercasing. "FAILED" gives
                            // 8, "IN_PROGRESS" or "PENDING" gives 4, "SUCCESS" gives 16, and any
                            // other text, such as "NOT_FOUND", gives 4096.
                            var statusText = inquiry.Status.Trim().ToLower();
                            var SendStatus = statusText.StartsWith("fail") ? 8 :
                                        statusText.StartsWith("pend") || statusText.StartsWith("in_prog") || statusText.StartsWith("inprog") ? 4 :
                                        statusText.StartsWith("suc") ? 16 :
                                        4096;
                            // we can assume that SendStatus is one of {8,4,16,4096}

                            string? confirmationRefId = null;
                            IList<ViewModel>? errors = null, warnings = null;

                            //Convert tn json to ViewModels
                            string? json = "-";
                            // Only a JsonElement payload is parsed. Otherwise json stays "-",
                            // which is stored only for status 4096.
                            if (inquiry.Data is JsonElement)
                            {
                                json = ((JsonElement)inquiry.Data).GetRawText();
                                if (!CalrenorOther.Empty(json))
                                {
                                    try
                                    {
                                        // Reads confirmationReferenceId and the error and warning
                                        // lists from the payload. If parsing fails, the raw json
                                        // becomes a single error entry with an empty code.
                                        var resultData = Newtonsoft.Json.JsonConvert.DeserializeObject<ViewModel>(json);
                                        confirmationRefId = resultData?["confirmationReferenceId"] as string;
                                        errors = (resultData?["error"] as System.Collections.IList)?.Cast<ViewModel>().ToList();
                                        warnings = (resultData?["warning"] as System.Collections.IList)?.Cast<ViewModel>().ToList();
                                        var success = resultData?["success"] as string;
                                    }
                                    catch (Exception)
                                    {
                                        errors = new[] { new ViewModel() { ["code"] = "", ["msg"] = json } };
                                    }
                                }
                            }

                            // Each entry renders as "code: message" on its own line, after a
                            // leading space and newline. The result is null when there is no list.
                            var errs = errors?.Select(x => $"{x["code"]}: {x["message"]}").Aggregate("", (xx, x) => xx + " " + Environment.NewLine + x);
                            var warns = warnings?.Select(x => $"{x["code"]}: {x["message"]}").Aggregate("", (xx, x) => xx + " " + Environment.NewLine + x);
                        
                            using (var cn = new SqlConnection(ConnectionString))
                            {
                                var cmd = cn.CreateCommand();
                                // Combines the prefixed errors and warnings. For status 4096, the
                                // raw status text is put in front so an unrecognised state stays
                                // readable.
                                var inqData = ((CalrenorOther.Empty(errs) ? "" : $"خطا: {errs}") +
                                            (CalrenorOther.Empty(warns) ? "" : $"\nاخطار: {warns}")).Trim();
                                if(SendStatus == 4096)
                                    inqData = statusText + " | "+ CalrenorOther.IfEmpty(inqData, json);

                                cmd.CommandText = @"update TaxGovDoc set 
                                                ObjVer = 1 + @ObjVer,
                                                SndUID = @SndUID,
                                                SndRID = @SndRID,
                                                SendStatus = @SendStatus ,
                                                ConRID = @ConRID, 
                                                InqData = @InqData, 
                                                SndErrs = @SndErrs, 
                                                SndWarns = @SndWarns
                                                where id = @id and ObjVer = @ObjVer";
                                // The WHERE clause matches ObjVer against the value read at the start,
                                // so this write is skipped if another writer bumped the row in
                                // between. updatedRows then stays 0 and neither the GenericDoc update nor the
                                // list moves below happen.
                                cmd.Parameters.AddWithValue("@SndUID", UidOut);
                                cmd.Parameters.AddWithValue("@SndRID", FiscalIdOut);
                                cmd.Parameters.AddWithValue("@SendStatus", SendStatus);
                                cmd.Parameters.AddWithValue("@ConRID", confirmationRefId ?? "");
                                cmd.Parameters.AddWithValue("@InqData", inqData);
                                // Stores the number of parsed errors and warnings, or 0 when none
                                // were parsed.
                                cmd.Parameters.AddWithValue("@SndErrs", (errors as System.Collections.IList)?.Count ?? 0);
                                cmd.Parameters.AddWithValue("@SndWarns", (warnings as System.Collections.IList)?.Count ?? 0);
                                cmd.Parameters.AddWithValue("@id", docID);
                                cmd.Parameters.AddWithValue("@ObjVer", dbVer);
                                cn.Open();
                                updatedRows = cmd.ExecuteNonQuery();
                                cn.Close();
                                if (updatedRows > 0)
                                {
                                    // The batch always bumps the TaxGovDoc's own GenericDoc
                                    // version. Stamp statements for SaleDoc and Factor are
                                    // appended below, and all of it runs as one command on @id.
                                    var qry = "update GenericDoc set \r\n                            ObjVer = ObjVer +1\r\n                            where id = @id;\r\n                            ";
                                    // Stamps the linked sale document's Taxid with the tax id on
                                    // status 16, or with a status label for the other codes. For Ins 4
                                    // the source document is found through RefDoc, otherwise through
                                    // GenericDoc.RefDocID. The {0} table name is filled in by
                                    // CalrenorOther.Format.
                                    var stampTaxidQuery = "update s set ObjVer = s.ObjVer+1 , \r\n\t                        Taxid = case t.SendStatus \r\n                                when 16 then t.Taxid  \r\n                                when 1 then N'ارسال نشده' \r\n                                when 1024 then N'در حال ارسال' \r\n                                when 2 then N'ارسال بدون استعلام' \r\n                                when 4 then N'درحال بررسي' \r\n                                when 8 then N'ناموفق' \r\n                                when 4096 then N'نامشخص' \r\n\t\t                        else '?' end\r\n                            from TaxGovDoc t join GenericDoc tg on t.id=tg.id \r\n                            left join RefDoc rd on t.Ins=4 and rd.DocID=tg.id\r\n\t                        join GenericDoc sg on  (rd.ID is null and tg.RefDocID=sg.id) or (rd.DocID=tg.ID and rd.RefDocID=sg.id)\r\n\t\t\t\t\t\t\tjoin {0} s on  s.id=sg.id\r\n\t                        where  t.Ins in (1,4) and t.id = @id;\r\n                        ";
                                    // Returns 1 only when table {0} has a Taxid column, so stampTaxidQuery is
                                    // appended only for tables that can take the label.
                                    var hasTaxidColumnQuery = " IF EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID('{0}') AND name = 'Taxid') \r\n                        SELECT 1 \r\n                        ELSE SELECT 0";

                                    // Reopens the same connection that was closed after the
                                    // guarded update.
                                    cn.Open();
                                    using (var taxidColumnCmd = cn.CreateCommand())
                                    {
                                        taxidColumnCmd.CommandText = CalrenorOther.Format(hasTaxidColumnQuery, "SaleDoc");
                                        // ExecuteScalar here yields an int because hasTaxidColumnQuery selects the
                                        // literal 1 or 0.
                                        if ((int)taxidColumnCmd.ExecuteScalar() == 1)
                                            qry += CalrenorOther.Format(stampTaxidQuery, "SaleDoc");

                                        // Repeats the column check for Factor. Both tables, one of
                                        // them or neither may end up stamped.
                                        taxidColumnCmd.CommandText = CalrenorOther.Format(hasTaxidColumnQuery, "Factor");
                                        if ((int)taxidColumnCmd.ExecuteScalar() == 1)
                                            qry += CalrenorOther.Format(stampTaxidQuery, "Factor");
                                    }
                                        // A new command is needed because the previous one still
                                        // carries the update's parameters, while this batch binds
                                        // only @id.
                                        cmd = cn.CreateCommand();
                                    cmd.CommandText = qry;
                                    cmd.Parameters.AddWithValue("@id", docID);
                                    cmd.ExecuteNonQuery();
                                    cn.Close();

                                }
                            }

                            // Removes the ID from all six lists and adds it to the one matching
                            // the new status. Example: 16 lands only in IDsSuccess. 4096 returns
                            // to IDsSentNotInquery, so the next StartInquery asks again.
                            if (updatedRows > 0)
                            {
                                lock (IDsLock)
                                {
                                    IDsToSend.Remove(docID);
                                    IDsSentNotInquery.Remove(docID);
                                    IDsToInquery.Remove(docID);
                                    IDsSuccess.Remove(docID);
                                    IDsFailed.Remove(docID);
                                    IDsPending.Remove(docID);
                                    if (SendStatus == 4)
                                        IDsPending.Add(docID);
                                    if (SendStatus == 8)
                                        IDsFailed.Add(docID);
                                    if (SendStatus == 16)
                                        IDsSuccess.Add(docID);
                                    if (SendStatus == 4096)
                                        IDsSentNotInquery.Add(docID);
                                }

                                // Only one retry happens. The retry passes the second delay as its
                                // first delay and keeps the default 0 second delay. From
                                // StartSend: Inquery(id, 1, 5) is still pending, so Inquery(id, 5)
                                // runs after 5 seconds and starts no further task.
                                if (SendStatus == 4 && delayInSecToSecondTry > 0)
                                    new Task(() => Inquery(docID, delayInSecToSecondTry)).Start();
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Database errors here are kept in InitError. Because this method is async void,
                // they would otherwise be lost to the caller.
                InitError = ex.Message;
            }
        }

        #endregion
    }
}
