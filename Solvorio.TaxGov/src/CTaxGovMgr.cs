/*
 * Prepares sales and sales-return documents as invoices for the tax authority's online system,
 * sends them through the TaxCollectData TaxApiService, and polls for their outcome. Setup runs as
 * UpdateSchema → DefineActions, then a backfill of unit codes, then InitTaxEntities, which turns a
 * stored "TaxGov" user parameter of the form [.]id:privateKey into a linked CPersonCSR/CTaxMemory
 * pair. GenerateTaxGovDoc(int, ...) walks a document's history of already-sent tax docs to choose
 * the invoice subject (origin, modify, reject or idle) and the reference tax id, then hands off to
 * the builder overload that fills totals, items and payments. SendTaxGovDocs accepts only OutBox
 * docs, fills the shared ClientID, privateKey and APIUrl fields through InitializeAPI, posts each
 * invoice and marks it Sent. Inquery later maps the server's status text to Failed, Pending,
 * Success or UnKnown and stores the messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using NHibernate;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Messenger;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto.Content;
using TaxCollectData.Library.Dto.Properties;
using TaxCollectData.Library.Enums;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Transfer;
using TaxCollectData.Library.Dto.Core;
using Newtonsoft.Json;
using DocStatus = Solvorio.Kernel.EDocStatus;
using SystemLevel = Solvorio.Common.AppConfig.ECalrenorSystemLevel;

namespace Solvorio.TaxGov
{
    /// <summary>
    /// Manager reached through Instance(). Its ClientID, privateKey and APIUrl fields are shared by
    /// every API call and are overwritten whenever InitializeAPI runs.
    /// </summary>
    public class CTaxGovMgr
    {

        /// <summary>
        /// Runs once, before the type is first used. It chains TaxGovBizHandler into the kernel's
        /// business-customization handlers, so the hook is in place before any manager instance
        /// exists.
        /// </summary>
        static CTaxGovMgr()
        {
            CKernelMgr.SetNextBizCustomizeHandler(new TaxGovBizHandler());
        }
        /// <summary>
        /// Cached manager returned by Instance(). It stays null until the first call.
        /// </summary>
        private static CTaxGovMgr instance;

        /// <summary>
        /// Tax memory id parsed by InitializeAPI from the default "TaxGov" parameter, with any
        /// leading '.' removed. SendTaxGovDocs uses it to generate tax ids, and Inquery uses it as
        /// the fiscal id. It is null when the parameter does not have the expected shape.
        /// </summary>
        private string ClientID;
        /// <summary>
        /// Signing key text taken from the part of the "TaxGov" parameter after the first ':'.
        /// InitializeAPI passes it to SignatoryConfig.
        /// </summary>
        private string privateKey;

        //اعداد ثابت و تنظيمات

        private const string APIURL_ORIG = "https://tp.tax.gov.ir/req/api/";
        private const string APIURL_SandBox = "https://sandboxrc.tax.gov.ir/req/api/";
        /// <summary>
        /// Endpoint passed to TaxApiService.Init. It starts at the production address, and
        /// InitializeAPI switches it to the sandbox address when the configured id begins with '.'.
        /// </summary>
        private  string APIUrl = APIURL_ORIG;

        /// <summary>
        /// Registers a factory for CTaxGovDoc with the kernel. This lets the kernel build tax
        /// documents from their type, for example when LoadDoc returns one.
        /// </summary>
        public CTaxGovMgr()
        {
            CKernelMgr.Instance().RegisterDocInfo(typeof(CTaxGovDoc), () => new CTaxGovDoc());
        }

        /// <summary>
        /// Returns the cached manager, creating it under the shared lock object on first use.
        /// Because the constructor runs here, the document registration happens the first time
        /// Instance() is called.
        /// </summary>
        public static CTaxGovMgr Instance()
        {
            if (instance != null) return instance;

            lock (CalrenorOther.CalrenorLockObject)
                return instance = new CTaxGovMgr();
        }

        /// <summary>
        /// Declares three configurable parameters with defaults "3", "4" and "1". The properties
        /// below read them: type 3 and pay type 4 leave the choice to the user, and any positive
        /// value of the date parameter allows a different date.
        /// </summary>
        public static ParamConfig[] GetParams()
        {
            return new ParamConfig[]
            {
                new ParamConfig("TaxGovDocType", "نوع صورتحساب 1 يا 2 يا 3 كه كاربر انتخاب كند 1 باشد يا 2", " نوع 1 اطلاعات فروشنده  و خريدار لازم است ، نوع 2 اطلاعات خريدار لازم نيست و نقدي در نظر گرفته ميشود", "3"),
                new ParamConfig("TaxGovDocPayType", "نوع پرداخت صورتحساب 1 مانده سيستم 2 نقد 3 نسيه 4 انتخاب كاربر", "1 مانده سيستم بر اساس پيش دريافت  و رسيد دريافت 2 نقد 3 نسيه 4 انتخاب كاربر  ", "4"),
                new ParamConfig("AllowTaxGovDocDiffDate", "امكان تاريخ متفاوت براي ارسال صورتحساب موديان به كارپوشه", "چون كارپوشه محدوديت ارسال تاريخ دارد ميتوان با اين گزينه با تاريخ متفاوت اماده سازي را انجام داد", "1")
            };

        }
        public int ParamTaxGovDocType => Param.GetIntParam("TaxGovDocType");
        /// <summary>
        /// True only when TaxGovDocType is exactly 3. The values 1 and 2 fix the invoice type
        /// instead of letting the user pick it.
        /// </summary>
        public bool AllowTaxGovDocTypeByUser => ParamTaxGovDocType == 3;

        public int ParamTaxGovDocPayType => Param.GetIntParam("TaxGovDocPayType");
        /// <summary>
        /// True only when TaxGovDocPayType is exactly 4. Lower values fix the settlement source.
        /// </summary>
        public bool AllowTaxGovDocPayTypeByUser => ParamTaxGovDocPayType == 4;
        /// <summary>
        /// Any positive value enables preparation with a date different from the sale document's
        /// date. Zero or a negative value disables it.
        /// </summary>
        public bool AllowTaxGovDocDiffDate => Param.GetIntParam("AllowTaxGovDocDiffDate") > 0;



        public static void PreUpdateSchema()
        {

        }

        /// <summary>
        /// Schema-update entry point. It defines the access actions, gives every unit without a tax
        /// unit code one looked up by its name, and then creates tax entities from the stored
        /// parameters.
        /// </summary>
        public void UpdateSchema()
        {
            DefineActions();
            var dbs = new DBSession(false, true);

            try
            {
                // GOOD UNIT CODE
                var units = CPersistable.GetList<CGoodUnit>(dbs, "isnull({0}.IranCode, 0) = 0", false);
                if (units.Any())
                {
                    foreach (var gunit in units)
                    {
                        gunit.IranCode =CGoodMgr.Instance().GetTaxGovGoodUnitCode(gunit.Name);
                        // A name with no known code returns 0. Storing -1 keeps the unit out of
                        // the isnull(IranCode, 0) = 0 filter on later updates, so a failed lookup
                        // is not repeated each time.
                        if (gunit.IranCode == 0) gunit.IranCode = -1;
                        dbs.Save(gunit);
                    }
                

                    // One commit covers all units. It runs only when at least one unit was found.
                    dbs.Commit();
                }
            }
            catch { }
            finally
            {
                // Closes the session only if it is still open, so a session already ended by
                // Commit or by an error is left alone.
                if (dbs.Session.IsOpen) dbs.Close();
            }
            // INITIAL TAXMEMORY
            InitTaxEntities();

        }

        /// <summary>
        /// Creates CPersonCSR/CTaxMemory pairs from "TaxGov" user parameters. In market-as-Vaset
        /// mode there is one pair per user login. Otherwise a single pair is created for the system
        /// owner, and only when no tax memory exists yet. The finally block closes the session on
        /// every return path.
        /// </summary>
        public void InitTaxEntities()
        {
            var dbs = new DBSession(false, true);

            try
            {
                // MARKET AS VASET INITIAL TAXMEMORY
                if (AccessMgr.UseMarketAsVaset)
                {
                    // Picks "TaxGov" parameters that have a non-empty User, whose User matches
                    // some person's LoginName, and for which no tax memory is yet linked to a
                    // person with that login. Logins already set up are therefore skipped.
                    var userparams = CPersistable.GetList<UserParam>(dbs, Condition.Merge(
                        Condition.Make("{0}.Key", "TaxGov"),
                        "{0}.User > ''",
                        Condition.Exists<IPerson>("{0}.LoginName", "1=1", "{0}.User", ""),
                        Condition.NotExists<CTaxMemory>("{0}.PersonCSR.Person.LoginName", "1=1", "{0}.User", "")),
                        false
                    );
                    // Nothing to import. The early return still reaches the finally block, which
                    // closes the session.
                    if (userparams == null || userparams.Count == 0) return;

                    foreach (var userparam in userparams)
                    {
                        // Parses "[.]id:key". A value that fails parsing returns null, and its
                        // parameter is left in place.
                        Tuple<CPersonCSR, CTaxMemory> csr = GetTaxEntitiesFor(userparam.Value);
                        if (csr != null)
                        {
                            var personCSR = csr.Item1;
                            var taxMemory = csr.Item2;
                            var person = CPersistable.Get<IPerson>(dbs, Condition.Make("{0}.LoginName", userparam.User));
                            // The pair is saved only when the login resolves to a person. The
                            // parameter is deleted either way once its value has parsed.
                            if (person != null)
                            {
                                personCSR.Person = person;
                                dbs.Save(personCSR);
                                dbs.Save(taxMemory);
                            }
                            UserParam.DeleteUserParam(userparam.Key, userparam.User);
                        }

                    }

                        

                    // A single commit saves all the pairs created in the loop.
                    dbs.Commit();
                    return;
                }

                // ADMIN MODE INITIAL TAXMEMORY

                if (!CPersistable.Exist<CTaxMemory>(dbs, ""))
                {
                    // Takes the "TaxGov" parameter that has no user, meaning the system-wide
                    // value.
                    var userparam = CPersistable.Get<UserParam>(dbs, Condition.Merge(Condition.Make("{0}.Key", "TaxGov"), "isnull({0}.User, '') = ''", true));
                    if (userparam == null) return;

                    Tuple<CPersonCSR, CTaxMemory> csr = GetTaxEntitiesFor(userparam.Value);
                    if (csr == null) return;

                    var personCSR = csr.Item1;
                    var taxMemory = csr.Item2;
                    // Admin-mode entities belong to the system owner, not to a login user.
                    personCSR.Person = CKernelMgr.OwnerPerson;
                    dbs.Save(personCSR);
                    dbs.Save(taxMemory);
                    dbs.Commit();
                    // The parameter is removed only after the commit. If the commit throws, the
                    // parameter stays and the import is retried on the next schema update.
                    UserParam.DeleteUserParam(userparam.Key, userparam.User);
                }

            }
            finally
            {
                if (dbs?.Session?.IsOpen == true)
                {
                    dbs.Close();

                }
            }
        }

        /// <summary>
        /// Parses "[.]id:key" into an unsaved pair. The value must be longer than 50 characters and
        /// have its first ':' at index 2 or later. A leading '.' marks sandbox use. For example,
        /// ".ABC123:" followed by the key gives id "ABC123" with SendToSandbox true. A value that
        /// fails any check returns null.
        /// </summary>
        private Tuple<CPersonCSR, CTaxMemory> GetTaxEntitiesFor(string value)
        {           
            if (!string.IsNullOrEmpty(value) && value?.Length > 50 && value.IndexOf(":") > 1)
            {
                var bIsSandbox = value.StartsWith(".");
                var colonAt = value.IndexOf(":");
                var id = value.Substring(0, colonAt).Trim();

                var privateKeyText = value.Substring(colonAt + 1).Trim();
                // The sandbox marker is dropped from the id only after the sandbox flag has been
                // read from the raw value.
                if (id.StartsWith(".")) id = id.Substring(1, id.Length - 1);
                // Ids longer than six characters after the '.' is removed make the whole value
                // invalid.
                if (id.Length > 6) return null;

                var taxmemory = new CTaxMemory
                {
                    TaxMemoryId = id,
                    SendToSandbox = bIsSandbox
                };

                var personcsr = CPersonCSR.New();
                personcsr.PrivateKey = privateKeyText;
                // Sets the association from both sides, so the in-memory objects agree before the
                // caller saves them.
                personcsr.TaxMemories.Add(taxmemory);
                taxmemory.PersonCSR = personcsr;

                return new Tuple<CPersonCSR, CTaxMemory>(personcsr, taxmemory);
            }
            return null;

        }

        /// <summary>
        /// Builds the access tree under admin role TAXGOV. The root action TAXGOV has three
        /// children: the operation node with the prepare-and-send leaf, the signing-certificate
        /// node, and the tax-memory node. The last two each have view, insert, edit and delete
        /// leaves. UpdateSchema calls this on every run.
        /// </summary>
        private void DefineActions()
        {
            AccessMgr.Instance().CreateAdminRole("TAXGOV", "سامانه موديان".Translate());

            var accmgr = AccessMgr.Instance();
            var actTaxGov = accmgr.CreateAction("TAXGOV", "TAXGOV", "سامانه موديان".Translate(), null);
            var actTaxGovOperation = accmgr.CreateAction("TAXGOV", "TAXGOVOPERATION", "عمليات".Translate(), actTaxGov);
            accmgr.CreateAction("TAXGOV", "TAXGOV_PREPARE", "آماده سازي فاكتور فروش و ارسال به سامانه موديان", actTaxGovOperation, true);
            var actPersonCSR = accmgr.CreateAction("TAXGOV", "PERSONCSR", "گواهی امضاء".Translate(), actTaxGov);
            accmgr.CreateAction("TAXGOV", "VIEW_PERSONCSR", "مشاهده گواهی امضاء".Translate(), actPersonCSR, true);
            accmgr.CreateAction("TAXGOV", "INSERT_PERSONCSR", "ایجاد گواهی امضاء".Translate(), actPersonCSR, true);
            accmgr.CreateAction("TAXGOV", "EDIT_PERSONCSR", "ویرایش گواهی امضاء".Translate(), actPersonCSR, true);
            accmgr.CreateAction("TAXGOV", "DELETE_PERSONCSR", "حذف گواهی امضاء".Translate(), actPersonCSR, true);
            var actTaxMemory = accmgr.CreateAction("TAXGOV", "TAXMEMORY", "حافظه مالیاتی".Translate(), actTaxGov);
            accmgr.CreateAction("TAXGOV", "VIEW_TAXMEMORY", "مشاهده حافظه مالیاتی".Translate(), actTaxMemory, true);
            accmgr.CreateAction("TAXGOV", "INSERT_TAXMEMORY", "ایجاد حافظه مالیاتی".Translate(), actTaxMemory, true);
            accmgr.CreateAction("TAXGOV", "EDIT_TAXMEMORY", "ویرایش حافظه مالیاتی".Translate(), actTaxMemory, true);
            accmgr.CreateAction("TAXGOV", "DELETE_TAXMEMORY", "حذف حافظه مالیاتی".Translate(), actTaxMemory, true);
        }

        /// <summary>
        /// Decides what kind of tax invoice to prepare for docID, which may be a sale, a sale
        /// return or an existing CTaxGovDoc, or for the tax id in Irtaxid. It first checks that no
        /// earlier tax doc in the chain is unfinished, then picks the subject and reference id,
        /// runs the quantity and approval checks, and finally builds and saves the document through
        /// the string overload. It returns null when a non-cancel subject has no sale-side
        /// document.
        /// </summary>
        public CTaxGovDoc GenerateTaxGovDoc(int? docID, ETaxGovDocIns? ins, ETaxGovDocInty? inty, ETaxGovDocSetm? settelType = null, double rcvPayAmount = 0, string DocDate = "", string Irtaxid = "")
        {
            // An explicit Irtaxid is resolved to the tax doc that carries that Taxid, if one
            // exists locally.
            var refTaxDoc = Irtaxid.Empty() ? null : CPersistable.GetX<CTaxGovDoc>(Condition.Make("{0}.Taxid", Irtaxid));
            var sourceDoc = docID > 0 ? CKernelMgr.Instance().LoadDoc(docID.Value, true) : null;
            // When docID itself loads a tax doc, that doc becomes the reference.
            refTaxDoc = refTaxDoc ?? (sourceDoc as CTaxGovDoc);
            // The sale-side document is the loaded document itself, or the parent document behind
            // the reference tax doc's RefDoc.
            var saleDoc = (sourceDoc ?? refTaxDoc?.RefDoc?.ParentDoc) as IMarketSaleDoc;
            var saledoc = saleDoc != null && saleDoc.IsSale() ? saleDoc : null;
            var rejectdoc = saleDoc != null && saleDoc.IsReject() ? saleDoc : null;
            // For a return, the original sale is found through the return's RefDoc parent. saledoc
            // and rejectdoc can then both be set.
            if (rejectdoc != null && saledoc == null) saledoc = rejectdoc.RefDoc?.ParentDocX as IMarketSaleDoc;

            // Without an explicit subject, a return becomes InsReject and anything else becomes
            // InsOrigin.
            ins = ins ?? (rejectdoc != null ? ETaxGovDocIns.InsReject : ETaxGovDocIns.InsOrigin);
            // An empty Irtaxid falls back to the reference tax doc's Taxid.
            Irtaxid = Irtaxid.IfEmpty(refTaxDoc?.Taxid);


            if (sourceDoc != null)
            {
                // Checking ParentDocs

                var taxgovParentDocs = new List<IFinDoc>();
                // Depth-first walk with a stack. Each popped document's derived documents are
                // collected and then pushed, so taxgovParentDocs ends up holding every document
                // derived from sourceDoc at any depth.
                var docsToVerify = new Stack<IFinDoc>();
                docsToVerify.Push(sourceDoc);
                while (docsToVerify.Any())
                {
                    var curdoc = docsToVerify.Pop();
                    var derivedDocs = CKernelMgr.Instance().GetDerivedDocs(curdoc.ID).Select(x => x.LoadParentDoc());
                    if (derivedDocs.Any())
                    {
                        taxgovParentDocs.AddRange(derivedDocs);
                        foreach (var derivedDoc in derivedDocs)
                        {
                            docsToVerify.Push(derivedDoc);

                        }
                    }

                }

                // Ordered by ID so the earliest blocking tax doc is the one reported. A Failed doc
                // and any other non-Success status each throw with their own message, so
                // preparation stops until every earlier tax doc has succeeded.
                foreach (CTaxGovDoc taxdoc in taxgovParentDocs.OfType<CTaxGovDoc>().OrderBy(x => x.ID))
                {
                    if (taxdoc.SendStatus == ETaxGovDocSendStatus.Failed) throw new Exception("{0} كه در وضعيت ناموفق است را حذف كنيد سپس آماده سازي را انجام دهيد.".Translate(taxdoc.DocDescriptionDate));
                    if (taxdoc.SendStatus != ETaxGovDocSendStatus.Success) throw new Exception("{0} كه در ارسال يا استعلام نشده است را ارسال يا استعلام يا حذف كنيد سپس آماده سازي را انجام دهيد.".Translate(taxdoc.DocDescriptionDate));
                }

                // Cancellation (idle) tax docs among the derived ones. If one already cancels the
                // requested reference id, nothing more may be built on that reference.
                var idles = taxgovParentDocs.OfType<CTaxGovDoc>().Where(x => x.Ins == ETaxGovDocIns.InsIdle).ToList();
                if(!Irtaxid.Empty())
                {
                    var idle = idles.FirstOrDefault(x => x.Irtaxid == Irtaxid);
                    if (idle != null) throw new Exception("قبلا براي شناسه '{0}' ابطالي با شناسه '{1}' ارسال شده است.".Translate(Irtaxid, idle.Taxid));
                }

                // Keeps the non-cancellation tax docs that no cancellation references through its
                // Irtaxid. For example, with docs A, B and an idle doc C whose Irtaxid is A's
                // Taxid, only B remains.
                var bodies = taxgovParentDocs.OfType<CTaxGovDoc>().Where(x => idles.All(y => y != x && x?.Taxid != y.Irtaxid)).ToList();
                // COMPARE WITH RELATED
                if (ins != ETaxGovDocIns.InsOrigin && Irtaxid.Empty() && bodies.Any())
                {
                    Irtaxid = Irtaxid.IfEmpty(bodies.LastOrDefault()?.Taxid);
                    // Modifications inherit the invoice type of the first surviving tax doc when
                    // it has one. Returns keep the requested type.
                    inty = ins != ETaxGovDocIns.InsOrigin && ins != ETaxGovDocIns.InsReject ? bodies.FirstOrDefault().Inty ?? inty : inty;

                }
            }


            // Second way to find a reference: the tax docs whose RefDoc is the original sale, in
            // date and number order. It runs only when the subject still needs a reference and
            // none has been found.
            if (ins != ETaxGovDocIns.InsOrigin && Irtaxid.Empty())
            {
                var saleTaxDocs = saledoc == null ? null : CPersistable.GetList<CTaxGovDoc>(Condition.MakeNumeric("{0}.GenericDoc.RefDoc", saledoc.ID, true) + " order by {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo", false);

                var failedDoc = saleTaxDocs?.FirstOrDefault(x => x.SendStatus == ETaxGovDocSendStatus.Failed);
                if (failedDoc != null) throw new Exception("{0} كه در وضعيت ناموفق است را حذف كنيد سپس آماده سازي را انجام دهيد.".Translate(failedDoc.DocDescriptionDate));
                var unsuccessfulDoc = saleTaxDocs?.FirstOrDefault(x => !(x.SendStatus == ETaxGovDocSendStatus.Success));
                if (unsuccessfulDoc != null) throw new Exception("{0} كه در ارسال يا استعلام نشده است را ارسال يا استعلام يا حذف كنيد سپس آماده سازي را انجام دهيد.".Translate(unsuccessfulDoc.DocDescriptionDate));
                if (rejectdoc != null && Irtaxid.Empty())
                {
                    // A return can only be prepared after its sale has a tax doc. The check
                    // applies only while no reference id is known.
                    if (saleTaxDocs == null || !saleTaxDocs.Any()) throw new Exception("ارسال به كارپوشه براي {0} كه مرجع {1} است يافته نشد. ابتدا بايد ارسال مرجع انجام شود.".Translate(saledoc.DocDescriptionDate, rejectdoc.DocDescriptionDate));
                }
                var idle = saleTaxDocs?.FirstOrDefault(x => x.Ins == ETaxGovDocIns.InsIdle);
                // A sale that already has a cancellation cannot be prepared again.
                if (idle != null) throw new Exception("{0} با موضوع ابطال وجود دارد و آماده سازي ممكن نمي باشد.".Translate(idle));

                // Refuses when a tax doc already refers to docID, so the same document is not sent
                // twice.
                if ((ins == ETaxGovDocIns.InsOrigin || ins == ETaxGovDocIns.InsReject) && saleTaxDocs != null && saleTaxDocs.Any(x => x.RefDocID == docID)) throw new Exception("{0} داراي ارسالي مي باشد.".Translate(saleDoc.DocDescriptionDate));

                // check for amounts on reject
                if (rejectdoc != null && saledoc != null)
                {
                    // Quantities are summed per good ID on both sides, so split lines of the same
                    // good are compared as one total.
                    Dictionary<int, double> orgQtys = saledoc.Items.Select(x => new { ID = x.Good.ID, Qty = x.Qty }).GroupBy(x => x.ID).ToDictionary(x => x.Key, x => x.Sum(i => i.Qty));
                    Dictionary<int, double> rejQtys = rejectdoc.Items.Select(x => new { ID = x.Good.ID, Qty = x.Qty }).GroupBy(x => x.ID).ToDictionary(x => x.Key, x => x.Sum(i => i.Qty));

                    // Returning a good the sale does not contain, or more of it than was sold,
                    // throws. For example, sold 10 and returned 12 throws, and sold 10 and
                    // returned 4 passes as a return.
                    if (rejQtys.Any(r => !orgQtys.ContainsKey(r.Key) || orgQtys[r.Key] < r.Value)) throw new Exception("مقدار {0} بيش از {1} مي باشد.".Translate(rejectdoc.DocDescriptionDate, saledoc.DocDescriptionDate));
                    // When every sold good is returned in at least its full quantity (sold 10,
                    // returned 10), the return is turned into a cancellation of the sale's
                    // invoice.
                    if (orgQtys.All(r => rejQtys.ContainsKey(r.Key) && rejQtys[r.Key] >= r.Value))
                    {
                        ins = ETaxGovDocIns.InsIdle;
                    }
                }

                // The most recent tax doc of the sale becomes the reference, and modifications and
                // cancellations take the invoice type of the first one. Without any reference,
                // preparation fails.
                Irtaxid = Irtaxid.IfEmpty(saleTaxDocs?.LastOrDefault()?.Taxid);
                inty = ins != ETaxGovDocIns.InsOrigin && ins != ETaxGovDocIns.InsReject ? saleTaxDocs?.FirstOrDefault()?.Inty ?? inty : inty;
                if (Irtaxid.Empty()) throw new Exception("فاكتور مرجع {0} يافته نشد. تعيين مرجع الزامي مي باشد.".Translate((rejectdoc ?? saleDoc)?.DocDescriptionDate));

            }



            if (ins != ETaxGovDocIns.InsIdle)
            {
                // Every subject except cancellation needs a sale-side document. Without one, the
                // method returns null and saves nothing.
                if (saleDoc == null) return null;

                // Unapproved documents are refused only above the Simple system level and outside
                // market-as-Vaset mode.
                if (saleDoc.DocStatus < DocStatus.Approved && AppConfig.Instance().SystemLevel > SystemLevel.Simple && !AccessMgr.UseMarketAsVaset) throw new Exception("{0} تاييد نشده است و غير قابل آماده سازي مي باشد".Translate(saleDoc.DocDescriptionDate));
            }
            else
            {
                // A cancellation always needs the tax id it cancels.
                if (Irtaxid.Empty()) throw new Exception("مرجع جهت ابطال تعيين نشده است".Translate());
            }


            // The return takes precedence as the source of the seller, because its owner is the
            // one filing the return invoice.
            var docOwner = rejectdoc ?? saledoc as IMarketSaleDoc;


            // The seller's economic code and branch are taken from the document owner, then from
            // the reference tax doc, then from the system owner. The return, when present, is
            // passed as the document to build from.
            var taxGovdoc = GenerateTaxGovDoc((docOwner?.Owner?.EconomicalCode).IfEmpty(refTaxDoc?.Tins, CKernelMgr.OwnerEconomicalCode),
                (docOwner?.Owner?.BranchNo).IfEmpty(refTaxDoc?.Sbc, CKernelMgr.OwnerBranchNo),
                rejectdoc != null ? rejectdoc : saledoc, inty,
                ins.Value, settelType, rcvPayAmount, DocDate, Irtaxid);



            // FOR SALES
            if (saledoc != null) taxGovdoc.RefDoc = saledoc.GenericDoc;
            // The document is saved before the return link is added, because the CRefDoc row
            // refers to the saved GenericDoc.
            taxGovdoc.Save();
            // FOR REJECTS
            if (rejectdoc != null && taxGovdoc.RefDoc != rejectdoc.GenericDoc)
            {
                new CRefDoc { RefDoc = rejectdoc.GenericDoc, Doc = taxGovdoc.GenericDoc }.Save();
            }

            return taxGovdoc;
        }

        /// <summary>
        /// Builds a modification of a successfully sent, non-cancellation tax doc. The sale behind
        /// it is regenerated as InsModify, the reference tax id is resolved from the sale's tax-doc
        /// history, and the new doc is linked to the one it modifies. A valid date is required.
        /// </summary>
        public CTaxGovDoc GenerateTaxGovDocModification(int bizid, ETaxGovDocSetm? settelType = null, double rcvPayAmount = 0, string DocDate = "")
        {
            var refTaxDoc = CPersistable.GetX<CTaxGovDoc>(bizid);
            if (refTaxDoc == null) throw new Exception("ارسالي با شناسه {0} وجود ندارد".Translate(bizid));
            if (!CalrenorDateTime.ValidDate(DocDate)) throw new Exception("تعيين تاريخ اصلاحي براي  {0} الزامي است".Translate(refTaxDoc.DocDescriptionDate));
            if (refTaxDoc.SendStatus != ETaxGovDocSendStatus.Success) throw new Exception("{0} تنها در وضعيت موفق ميتواند مرجع اصلاحي شود".Translate(refTaxDoc.DocDescriptionDate));
            if (refTaxDoc.Ins == ETaxGovDocIns.InsIdle) throw new Exception("{0} ابطالي نميتواند مرجع اصلاحي شود".Translate(refTaxDoc.DocDescriptionDate));

            // An empty Irtaxid is passed, so the reference comes from the history lookups in the
            // main method, not from bizid.
            var taxGovDoc = GenerateTaxGovDoc(refTaxDoc.RefDocID, ETaxGovDocIns.InsModify, null, settelType, rcvPayAmount, DocDate);
            // A null result or an empty reference means the sale could not be resolved, so nothing
            // is linked.
            if (taxGovDoc == null || taxGovDoc.Irtaxid.Empty()) throw new Exception("مرجع {0} يافته نشد".Translate(refTaxDoc.DocDescriptionDate));


            new CRefDoc { Doc = taxGovDoc.GenericDoc, RefDoc = refTaxDoc.GenericDoc }.Save();

            return taxGovDoc;
        }


        /// <summary>
        /// Builds a cancellation for a tax doc found by Taxid or by bizid. A local reference must
        /// have succeeded and must not itself be a cancellation. A tax id with no local doc is
        /// accepted when it is exactly 22 characters long, so invoices not prepared here can also
        /// be cancelled. It returns null when neither key is given.
        /// </summary>
        public CTaxGovDoc GenerateTaxGovDocIdle(string RefTaxId, int bizid, string DocDate)
        {
            RefTaxId = RefTaxId?.Trim();
            if (bizid == 0 && RefTaxId.Empty()) return null;

            var refTaxDoc = RefTaxId.Empty() ? CPersistable.GetX<CTaxGovDoc>(bizid) : CPersistable.GetX<CTaxGovDoc>(Condition.Make("{0}.Taxid", RefTaxId));
            if (refTaxDoc != null)
            {
                // Both keys are normalized from the found doc, so either input gives the same
                // Taxid and ID.
                RefTaxId = refTaxDoc.Taxid;
                bizid = refTaxDoc.ID;

                if (refTaxDoc.SendStatus != ETaxGovDocSendStatus.Success) throw new Exception("{0} تنها در وضعيت موفق ميتواند مرجع ابطالي شود".Translate(refTaxDoc.DocDescriptionDate));
                if (refTaxDoc.Ins == ETaxGovDocIns.InsIdle) throw new Exception("{0} ابطالي نميتواند مرجع ابطالي شود".Translate(refTaxDoc.DocDescriptionDate));
                
            }
            else
            {
                if (RefTaxId.Empty()) throw new Exception("ارسالي با شناسه {0} وجود ندارد".Translate(bizid));
                if (RefTaxId.Length != 22) throw new Exception("شناسه يكتا مرجع {0} معتبر نيست".Translate("'" + RefTaxId + "'"));
                
            }


            // The date is checked here because, with an unknown reference, there is no sale
            // document to take a date from.
            if (!CalrenorDateTime.ValidDate(DocDate)) throw new Exception("تعيين تاريخ ابطالي براي  {0} الزامي است".Translate(refTaxDoc?.DocDescriptionDate ?? RefTaxId));

            // For a local reference, its ID is passed as docID, so the main method loads it as the
            // source and walks its derived docs. For an unknown one, docID is null and only the
            // tax id is used.
            var taxGovDoc = GenerateTaxGovDoc(refTaxDoc?.ID, ETaxGovDocIns.InsIdle, null, null, 0, DocDate, RefTaxId);


            if (taxGovDoc == null || taxGovDoc.Irtaxid.Empty()) throw new Exception("مرجع {0} يافته نشد".Translate(refTaxDoc?.DocDescriptionDate ?? RefTaxId));

            // The link row is written only when a local reference exists.
            if (refTaxDoc != null) new CRefDoc { Doc = taxGovDoc.GenericDoc, RefDoc = refTaxDoc.GenericDoc }.Save();

            return taxGovDoc;
        }



        /// <summary>
        /// Builds an unsaved CTaxGovDoc. For InsReject, the saleDoc parameter is the return and
        /// rejectdoc is the original sale reached through its RefDoc. Totals and lines therefore
        /// describe what remains of the sale after the return. For InsIdle, saleDoc may be null and
        /// only the header fields are set.
        /// </summary>
        public CTaxGovDoc GenerateTaxGovDoc(string EconomicalCode,
            string BranchNo, IMarketSaleDoc saleDoc, ETaxGovDocInty? inty, ETaxGovDocIns ins, ETaxGovDocSetm? settelType = null, double rcvAmount = 0
            , string DocDate = "", string Irtaxid = "")
        {


            var rejectdoc = saleDoc?.RefDoc?.ParentDoc as IMarketSaleDoc;

            if (ins == ETaxGovDocIns.InsReject && rejectdoc == null)
            {
                throw new Exception("برای آماده سازی صورتحساب برگشتی {0} وجود صورتحساب مرجع نیاز است".Translate(saleDoc.DocNo));
            }

            // An invalid or empty DocDate falls back to the document's own date.
            DocDate = CalrenorDateTime.ValidDate(DocDate) ? DocDate : saleDoc.DocDate;
            // The Shamsi date is read at 10:00. The result is capped at the SQL server time plus
            // three hours, so Indatim is the earlier of the two.
            var ShamsiDateTime = CalrenorDateTime.S2MDateTime(DocDate + " 10:00:00");
            var CurrentTime = HBFactory.Instance().GetSQLDateTime().AddHours(3);
            CurrentTime = DateTime.SpecifyKind(CurrentTime, DateTimeKind.Local);
            ShamsiDateTime = ShamsiDateTime.CompareTo(CurrentTime) < 0 ? ShamsiDateTime : CurrentTime;
            // The cast to DateTimeOffset uses the Local kind set above. Indatim is then stored as
            // Unix milliseconds.
            var shamsi = (DateTimeOffset)ShamsiDateTime;
            var taxGovdoc = new CTaxGovDoc()
            {
                Tins = EconomicalCode,
                Sbc = (BranchNo?.Trim()?.PadLeft(4, '0')).IfEmpty(),
                Inty = inty,
                SendStatus = ETaxGovDocSendStatus.OutBox,
                RefDoc = saleDoc?.GenericDoc,
                Irtaxid = Irtaxid.Empty() ? null : Irtaxid,
                DocDate = DocDate,
                Indatim = shamsi.ToUnixTimeMilliseconds(),
                Inp = ins != ETaxGovDocIns.InsIdle ? (ETaxGovDocInp?)saleDoc.TaxInp : null,      // Set this to null to use in database query
                Crn = saleDoc != null && saleDoc.TaxInp != ETaxGovDocInp.Export ? saleDoc?.ContractTaxId : null,
                Ins = ins,
                Tprdis = ins != ETaxGovDocIns.InsIdle && saleDoc.TaxInp != ETaxGovDocInp.Export ? Math.Floor(Convert.ToDecimal((ins == ETaxGovDocIns.InsReject ? rejectdoc.ItemsPureAmount - saleDoc.ItemsPureAmount : saleDoc.ItemsPureAmount))) : (decimal?)null,
                Tadis = ins != ETaxGovDocIns.InsIdle && saleDoc.TaxInp != ETaxGovDocInp.Export ? Math.Floor(Convert.ToDecimal((ins == ETaxGovDocIns.InsReject ? rejectdoc.Amount - saleDoc.Amount : saleDoc.Amount))) : (decimal?)null,
                Tdis = ins != ETaxGovDocIns.InsIdle && saleDoc.TaxInp != ETaxGovDocInp.Export ? Math.Floor(Convert.ToDecimal((ins == ETaxGovDocIns.InsReject ? rejectdoc.TotalDiscount - saleDoc.TotalDiscount : saleDoc.TotalDiscount))) : (decimal?)null,
                Todam = decimal.Zero,
                Items = new BindingSet<CTaxGovDocItem>(),
                PayItems = new BindingSet<CTaxGovDocPayItem>(),
                SentAt = DateTime.Now.AddDays(-12)
            };


            // EXPORT
            if (ins != ETaxGovDocIns.InsIdle && saleDoc != null && saleDoc.TaxInp == ETaxGovDocInp.Export)
            {
                // Export invoices are type 1 and paid. Their totals are the currency amount (4
                // decimals), the rial amount at the current rate (0 decimals) and the net weight
                // (8 decimals). The tax id is copied from the sale document.
                var totalNetWeight = saleDoc?.PersistTotalWeight;
                var totalRial = Convert.ToDecimal(saleDoc.CurrentCurrencyRate * saleDoc.Amount);
                var totalValue = Convert.ToDecimal(saleDoc.Amount);
                taxGovdoc.Inty = ETaxGovDocInty.Type1;
                taxGovdoc.Setm = ETaxGovDocSetm.Paid;
                taxGovdoc.Taxid = saleDoc.Taxid;
                taxGovdoc.Tonw = Math.Round((decimal)totalNetWeight, 8);
                taxGovdoc.Torv = Math.Round(totalRial, 0); ;
                taxGovdoc.Tocv = Math.Round(totalValue, 4); ;
                taxGovdoc.Scc = string.Format("{0}", Convert.ToInt32(saleDoc.TTMSExport?.InputOutputCustomsCode));
                taxGovdoc.Cdcn = $"{saleDoc.TTMSExport?.CuretageNO}" ?? "";
                var cdcd = saleDoc.TTMSExport?.CuretageDate;
                if (!string.IsNullOrEmpty(cdcd))
                {
                    var cdcddat = CalrenorDateTime.S2M(cdcd);
                    var ZeroDay = new DateTime(1970, 1, 1);
                    // The customs date is stored as whole days since 1970-01-01, so 1970-01-11
                    // gives 10.
                    taxGovdoc.Cdcd = (int)((cdcddat.Date - ZeroDay).TotalDays);
                }
                // This Tbill is replaced later for every non-cancellation subject by the sum of
                // the item Tsstam values.
                taxGovdoc.Tbill = Math.Round(totalRial, 0);

            }



            // doc number
            var taxmem = CPersistable.Get<object, CTaxMemory>(new QueryParam()
            {
                Select = "{0}.SeedInvoiceNum",
                Join = "LEFT JOIN {0}.PersonCSR pc LEFT JOIN pc.Person p",
                Condition = Condition.Merge(
                    Condition.Make("p.EconomicalCode", EconomicalCode),
                    Condition.GetActiveCondition("{0}"), true)
            });


            // The number is the larger of the next document number and the seed, or 1 when no tax
            // memory matches.
            taxGovdoc.DocNo = Math.Max(taxGovdoc.GetNewDocNo(), Convert.ToInt32(taxmem ?? 1));





            // for error on seedinvoicenum
            if (taxGovdoc.DocNo > 10)
            {
                // Reads the highest-numbered doc in the same number range, to check its stored hex
                // Inno against its DocNo.
                var lastGenericDoc = CPersistable.Get<ViewModel, CTaxGovDoc>(new QueryParam()
                {
                    Select = $"{{0}}.Inno as Inno, {{0}}.GenericDoc.DocNo as DocNo",
                    Condition = Condition.Merge(taxGovdoc.DocNoRangeCondition) + " order by {0}.GenericDoc.DocNo desc"
                });       // to get inno of before doc
                if (lastGenericDoc != null && lastGenericDoc["Inno"] is string inno && lastGenericDoc["DocNo"] is int s)
                {
                    // If that doc's Inno does not equal its DocNo in hex, the new number jumps
                    // past the Inno. For example, DocNo 20 stored with Inno "000000001E" (30)
                    // gives at least 31.
                    taxGovdoc.DocNo = s.ToString("X10").Equals(inno) ? taxGovdoc.DocNo : Math.Max(taxGovdoc.DocNo, 1 + int.Parse(inno, System.Globalization.NumberStyles.HexNumber));  // should not exist! just set new number and use it
                }

            }

            // Inno is the number as ten uppercase hex digits, so 26 becomes "000000001A".
            // SendTaxGovDocs parses it back to build the tax id.
            taxGovdoc.Inno = taxGovdoc.DocNo.ToString("X10");
            if (ins != ETaxGovDocIns.InsIdle)
            {
                // For InTy = Type2 say nothing
                if (inty == ETaxGovDocInty.Type1)
                {
                    // Customer Information
                    var cust = saleDoc.Customer;
                    if (ins == ETaxGovDocIns.InsOrigin)
                    {
                        taxGovdoc.Tob = cust.TaxGovDocTob();
                        taxGovdoc.Bid = cust.SSN.IfEmpty();
                        taxGovdoc.Tinb = cust.EconomicalCode.IfEmpty();
                    }
                    if (ins == ETaxGovDocIns.InsOrigin || ins == ETaxGovDocIns.InsModify)
                    {
                        taxGovdoc.Bpc = saleDoc.Customer.PostalCode.IfEmpty();
                        taxGovdoc.Bbc = (saleDoc.Customer.BranchNo?.Trim()?.PadLeft(4, '0')).IfEmpty();
                    }
                }
                // For a return, the lines walked are the original sale's lines, and each one is
                // reduced by the returned line paired with it.
                var sitems = ins == ETaxGovDocIns.InsReject ? rejectdoc.Items : saleDoc.Items;
                var rejectItems = ins == ETaxGovDocIns.InsReject ? saleDoc.Items.ToList() : null;

                // Pairs a sale line with the first unused returned line that has the same good,
                // the same unit price and no larger input quantity. The pair is removed from the
                // list so each returned line is used at most once.
                IMarketSaleDocItem findRejectItem(IMarketSaleDocItem si)
                {
                    var ri = rejectItems?.FirstOrDefault(x => x.GoodID == si.GoodID && x.UnitAmount == si.UnitAmount && x.InputQty <= si.InputQty);
                    if (ri != null)
                    {
                        rejectItems.Remove(ri);
                    }
                    return ri;
                }

                foreach (var item in sitems)
                {
                    var ritem = findRejectItem(item);
                    // Fully returned lines are dropped. For example, sold 5 and returned 5 is
                    // skipped, while sold 5 and returned 2 gives Am = 3.
                    if (ritem != null && ritem.InputQty >= item.InputQty) continue;
                    var taxgovdocItem = new CTaxGovDocItem()
                    {
                        TaxGovDoc = taxGovdoc,
                        RowNo = item.RowNo,
                        Ssid = item.Good?.IranCode?.ToString()?.Trim(),
                        Sstt = AccessMgr.UseMarketAsVaset ? (item.GoodName + " " + item.Dsc).Trim() : item.GoodName,
                    };
                    // Export lines carry the currency symbol, rate, net weight (zero for services)
                    // and values in currency and in rials. VAT and other levies are zero, so
                    // Tsstam equals the rial value.
                    if (saleDoc.TaxInp == ETaxGovDocInp.Export)
                    {
                        taxgovdocItem.Cut = CurrencyUtility.GetSymbolCurrency(saleDoc.CurrentCurrency);
                        taxgovdocItem.Nw = item.Good.IsService ? decimal.Zero : Math.Round((decimal)(item.Good.Weight * (item.Qty - (ritem != null ? ritem.Qty : 0))), 8);
                        taxgovdocItem.Exr = Math.Round((decimal)saleDoc.CurrentCurrencyRate, 8);
                        taxgovdocItem.Ssrv = Math.Round((decimal)((item.PureAmount - (ritem != null ? ritem.PureAmount : 0)) * saleDoc.CurrentCurrencyRate), 0);
                        taxgovdocItem.Sscv = Math.Round((decimal)(item.PureAmount - (ritem != null ? ritem.PureAmount : 0)), 4);
                        taxgovdocItem.Vra = Math.Round(decimal.Zero, 2);
                        taxgovdocItem.Vam = Math.Round(decimal.Zero, 0);
                        taxgovdocItem.Odt = "";
                        taxgovdocItem.Odr = Math.Round(decimal.Zero, 2);
                        taxgovdocItem.Odam = Math.Round(decimal.Zero, 0);
                        taxgovdocItem.Olt = "";
                        taxgovdocItem.Olr = Math.Round(decimal.Zero, 2);
                        taxgovdocItem.Olam = Math.Round(decimal.Zero, 0);
                        taxgovdocItem.Tsstam = taxgovdocItem.Ssrv
                                + taxgovdocItem.Vam
                                + taxgovdocItem.Odam
                                + taxgovdocItem.Olam;

                        taxgovdocItem.Am = item.InputQty - (ritem != null ? ritem.InputQty : 0);
                    }

                    else
                    {
                        // Domestic lines use the unit's tax code. Fee is the unit price and is not
                        // reduced by the return, while amounts are sale minus returned.
                        taxgovdocItem.Mu = item.Unit?.IranCode.ToString();
                        taxgovdocItem.Am = item.InputQty - (ritem != null ? ritem.InputQty : 0);
                        taxgovdocItem.Fee = Convert.ToDecimal(item.UnitAmount);
                        // Making, profit and commission amounts, and their sum in TCPBS, are
                        // filled only for the Factor pattern. Other patterns get zero.
                        taxgovdocItem.ConsFee = saleDoc.TaxInp == ETaxGovDocInp.Factor ? (item.MakingAmount - (ritem != null ? ritem.MakingAmount : 0)).ValDecimal() : decimal.Zero;
                        taxgovdocItem.SPro = saleDoc.TaxInp == ETaxGovDocInp.Factor ? (item.BenefitAmount - (ritem != null ? ritem.BenefitAmount : 0)).ValDecimal() : decimal.Zero;
                        taxgovdocItem.BRos = saleDoc.TaxInp == ETaxGovDocInp.Factor ? (item.CommissionAmount - (ritem != null ? ritem.CommissionAmount : 0)).ValDecimal() : decimal.Zero;
                        taxgovdocItem.TCPBS = saleDoc.TaxInp == ETaxGovDocInp.Factor ? (item.MakingAmount - (ritem != null ? ritem.MakingAmount : 0)
                                            + item.BenefitAmount - (ritem != null ? ritem.BenefitAmount : 0)
                                            + item.CommissionAmount - (ritem != null ? ritem.CommissionAmount : 0)).ValDecimal() : decimal.Zero;
                        taxgovdocItem.Prdis = Convert.ToDecimal(item.PureAmount - (ritem != null ? ritem.PureAmount : 0));
                        taxgovdocItem.Dis = Convert.ToDecimal(item.DiscountAmount - (ritem != null ? ritem.DiscountAmount : 0));
                        taxgovdocItem.Adis = Convert.ToDecimal(item.Amount - (ritem != null ? ritem.Amount : 0));
                        taxgovdocItem.Vam = Convert.ToDecimal(item.TaxAndTollAmount - (ritem != null ? ritem.TaxAndTollAmount : 0));

                        // The VAT rate is derived as 100 × Vam / Adis and is zero for Factor or
                        // for non-positive amounts. For example, Adis 1,000,000 with Vam 90,000
                        // gives 9.00.
                        var vatRate = (saleDoc.TaxInp == ETaxGovDocInp.Factor) || taxgovdocItem.Vam <= decimal.Zero || taxgovdocItem.Adis <= decimal.Zero ? decimal.Zero : 100 * taxgovdocItem.Vam / taxgovdocItem.Adis;
                        taxgovdocItem.Vra = Math.Round(vatRate, 2);


                        // For return lines, when rounding the rate to two decimals drops digits,
                        // Vam is lowered by one. For example, Adis 333,333 with Vam 30,000 gives a
                        // rate of 9.000009 and a Vra of 9.00, so Vam becomes 29,999.
                        if (ritem != null && vatRate > taxgovdocItem.Vra)
                        {
                            taxgovdocItem.Vam -= decimal.One;
                        }
                        taxgovdocItem.Tsstam = taxgovdocItem.Adis + taxgovdocItem.Vam;

                    }

                    taxGovdoc.Items.Add(taxgovdocItem);
                }
                // Returned lines left unpaired matched no sale line, which means the return holds
                // goods, prices or quantities the sale does not.
                if(ins  == ETaxGovDocIns.InsReject && rejectItems != null && rejectItems.Any())
                {
                    throw new Exception("مقادیر صورتحساب برگشتی {0} بیشتر از صورتحساب مرجع {1} است".Translate(saleDoc.DocNo, rejectdoc.DocNo));
                }

                taxGovdoc.Tvam = ins != ETaxGovDocIns.InsIdle ? taxGovdoc.Items.Sum(x => x.Vam) : (decimal?)null;
                taxGovdoc.Tbill = ins != ETaxGovDocIns.InsIdle ? taxGovdoc.Items.Sum(x => x.Tsstam) : (decimal?)null;
                // FOR SOME PAID
                {
                    // Type 1 uses the given settlement, or SomePaid when none is given. Type 2 is
                    // always Paid.
                    if (inty == ETaxGovDocInty.Type1)
                    {
                        taxGovdoc.Setm = settelType ?? ETaxGovDocSetm.SomePaid;
                        if (taxGovdoc.Setm == ETaxGovDocSetm.SomePaid)
                        {
                            if (settelType == null)
                            {
                                // With no settlement given, the amount received is the bill minus
                                // the part still owed (Remained − ApxAmount).
                                rcvAmount = (double)taxGovdoc.Tbill.Value - (saleDoc.Remained - saleDoc.ApxAmount);
                            }
                            // The amount received is clamped to the range 0 to Tbill.
                            rcvAmount = Math.Min((double)taxGovdoc.Tbill.Value, Math.Max(0, rcvAmount));
                            taxGovdoc.Cap = Convert.ToDecimal(rcvAmount);
                            // Cash paid is scaled to its share of the pre-tax total, and Tvop is
                            // the VAT share, both taken from the unscaled amount. For example,
                            // Tbill 1,090,000, Tadis 1,000,000, Tvam 90,000 and 545,000 received
                            // give Cap 500,000, Tvop 45,000 and Insp 500,000, so the result is
                            // SomePaid.
                            var Cap = taxGovdoc.Cap > decimal.Zero && taxGovdoc.Tbill > decimal.Zero ? taxGovdoc.Tvam + taxGovdoc.Todam != decimal.Zero ? Math.Round(taxGovdoc.Cap.Value * taxGovdoc.Tadis.Value / taxGovdoc.Tbill.Value) : taxGovdoc.Cap : decimal.Zero;
                            var Tvop = taxGovdoc.Cap > decimal.Zero && taxGovdoc.Tbill > decimal.Zero && taxGovdoc.Tvam > decimal.Zero ? Math.Round(taxGovdoc.Cap.Value * taxGovdoc.Tvam.Value / taxGovdoc.Tbill.Value) : decimal.Zero;

                            taxGovdoc.Cap = Cap;
                            taxGovdoc.Tvop = Tvop;

                            taxGovdoc.Insp = taxGovdoc.Tbill - taxGovdoc.Tvam - taxGovdoc.Todam - taxGovdoc.Cap;
                            // When both paid and unpaid parts are positive, the result is
                            // SomePaid. Paid in full gives Paid, and nothing paid gives Loan.
                            taxGovdoc.Setm = taxGovdoc.Cap > decimal.Zero && taxGovdoc.Insp > decimal.Zero ? ETaxGovDocSetm.SomePaid : taxGovdoc.Cap > 0 ? ETaxGovDocSetm.Paid : ETaxGovDocSetm.Loan;
                        }
                    }
                    else taxGovdoc.Setm = ETaxGovDocSetm.Paid;


                    // A single pay line records the cash part with payer Bid and date Indatim. It
                    // is added only when something was paid.
                    if (inty != ETaxGovDocInty.Type2 && taxGovdoc.Cap > 0)
                    {
                        CTaxGovDocPayItem payItem = new CTaxGovDocPayItem
                        {
                            TaxGovDoc = taxGovdoc,
                            RowNo = 1,
                            Pid = taxGovdoc.Bid,
                            Pdt = taxGovdoc.Indatim,
                            Pmt = 7,
                            Pv = Convert.ToInt64(taxGovdoc.Cap)
                        };

                        taxGovdoc.PayItems.Add(payItem);
                    }

                }
            }
            return taxGovdoc;
        }

        /// <summary>
        /// Deletes tax docs, but only when every selected one is OutBox, Failed or UnKnown.
        /// Otherwise it throws listing the ones that cannot be deleted. When some are in uncertain
        /// states the user must confirm, and declining cancels the whole deletion.
        /// </summary>
        public void DeleteTaxGovDocs(IList<int> bizIDs)
        {
            if (!bizIDs.Any()) return;
            var defectDocs = CPersistable.GetList<CTaxGovDoc>(Condition.Merge(
              Condition.MakeInNumeric("{0}", bizIDs),
              Condition.MakeNotInNumeric("{0}.SendStatus", (int)ETaxGovDocSendStatus.OutBox, (int)ETaxGovDocSendStatus.Failed, (int)ETaxGovDocSendStatus.UnKnown)));
            if (defectDocs.Any()) throw new Exception("اين موارد غير قابل حذف مي باشند : {0}".Translate(string.Join(", ", defectDocs.Select(x => x.DocDescription))));

            var docs = CPersistable.GetXList<CTaxGovDoc>(Condition.Merge(
                Condition.MakeInNumeric("{0}", bizIDs),
                Condition.MakeInNumeric("{0}.SendStatus", (int)ETaxGovDocSendStatus.OutBox, (int)ETaxGovDocSendStatus.Failed, (int)ETaxGovDocSendStatus.UnKnown)));

            var msg = docs.Any(x => x.SendStatus == ETaxGovDocSendStatus.Pending) ? "'در حال بررسي'" : "";
            msg = msg
                + (CalrenorOther.Empty(msg) ? "" : " و ")
                + (docs.Any(x => x.SendStatus == ETaxGovDocSendStatus.UnKnown) ? "'نامشخص'" : "");

            if (!CalrenorOther.Empty(msg) && !CMessengerMgr.Instance().ShowConfirm("تعدادي از موارد انتخاب شده در وضعيت {0} مي باشند. از ثبت نشدن اين موارد در كارپوشه مطمئن شويد سپس اقدام به حذ ف نماييد. آيا حذف همه موارد انجام شود؟".Translate(msg))) return;

            foreach (var doc in docs)
            {
                doc.Delete();
            }
        }



        /// <summary>
        /// Reads the default "TaxGov" parameter in the [.]id:key form, which must be over 50
        /// characters with ':' at index 2 or later. It fills ClientID, privateKey and APIUrl, then
        /// initializes the shared TaxApiService and checks that the server answers and issues a
        /// token. Configuration errors and connection errors are wrapped with different prefixes.
        /// </summary>
        public void InitializeAPI()
        {

            try
            {
                var taxparam = UserParam.GetDefaultParam("TaxGov");
                if (taxparam?.Length > 50 && taxparam.IndexOf(":") > 1)
                {
                    var colonAt = taxparam.IndexOf(":");
                    ClientID = taxparam.Substring(0, colonAt).Trim();


                    if (ClientID.StartsWith("."))
                    {
                        ClientID = ClientID.Substring(1, ClientID.Length - 1);
                        APIUrl = APIURL_SandBox;
                    }

                    privateKey = taxparam.Substring(colonAt + 1).Trim();

                    
                }
                else
                {
                    ClientID = null;
                    privateKey = null;
                }
                if (CalrenorOther.Empty(ClientID) || CalrenorOther.Empty(privateKey)) throw new Exception("تنظيمات سامانه يافته نشد");
            }
            catch (Exception exc)
            {
                throw new Exception("خطا در تنظيمات سامانه موديان :" + exc.Message, exc);
            }


            try
            {
                TaxApiService.Instance.Init(ClientID, new SignatoryConfig(privateKey), new NormalProperties(ClientType.TothersForResidents),
                    APIUrl);
                // A call that fails here means the server is unreachable, which is separate from
                // the token check below.
                TaxApiService.Instance.TaxApis.GetServerInformation();

                try
                {
                    if (TaxApiService.Instance.TaxApis.RequestToken() == null) throw new Exception("ارتباط با سامانه برقرار است اما براي ارسال به كارپوشه شما توكني دريافت نميشود");
                }
                catch (NullReferenceException)
                {
                    // A NullReferenceException during the token request is reported as a likely
                    // wrong tax memory id.
                    throw new Exception("ارتباط با سامانه برقرار است اما احتمالا حافظه مالياتي اشتباه است : " + ClientID);
                }
            }
            catch (Exception exc)
            {
                throw new Exception("خطا در اتصال به سامانه:" + exc.Message, exc);
            }
        }





        /// <summary>
        /// Lists people whose LoginName matches a user and who satisfy CPersonCSR's user condition.
        /// These are the candidates to hold a signing certificate.
        /// </summary>
        public  async Task<IList<IPerson>> GetPeopleOwnLoginNameAsync()
        {
            return  await CPersistable.GetListAsync<IPerson>(new QueryParam
            {
                Join = "LEFT JOIN CBaseUser u ON {0}.LoginName=u.LoginName",
                Condition = Condition.Merge("{0}.LoginName IS NOT NULL", CPersonCSR.GetUserCondition(), true)
            });
        }

        /// <summary>
        /// Checks one tax memory against the service. It checks the server, then the token, then
        /// that the fiscal record exists, matches the person's economic code and has status 0, and
        /// finally that the taxpayer is ACTIVE. The first failure stops the checks. The outcome is
        /// saved in ValidationResult in the finally block, even on early returns.
        /// </summary>
        public async Task ValidateTaxMemoryAsync(CTaxMemory taxMemory) 
        {
            if (taxMemory == null)
                throw new ArgumentNullException("حافظه مالیاتی نامشخص است!");

            if (taxMemory.PersonCSR == null)
                throw new ArgumentNullException("گواهی امضاء مرتبط با حافظه مالیاتی نامشخص است!");

            var dateTime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            var apiUrl = taxMemory.API_URL;
            var taxMemoryId = taxMemory.TaxMemoryId;
            var economicalCode = taxMemory?.PersonCSR?.Person?.EconomicalCode ?? "";

            string validationResult = "";
            try
            {
                try
                {
                    // Re-initializes the shared service with this memory's id, key and URL. Later
                    // sends and inquiries call InitializeAPI again before using the service.
                    TaxApiService.Instance.Init(taxMemoryId, new SignatoryConfig(taxMemory.PersonCSR.PrivateKey),
                        new NormalProperties(ClientType.TothersForResidents), apiUrl);
                    var serverInfo = await TaxApiService.Instance.TaxApis.GetServerInformationAsync();

                    try
                    {
                        var tokenInfo = await TaxApiService.Instance.TaxApis.RequestTokenAsync();
                        var fiscalInformation = await TaxApiService.Instance.TaxApis.GetFiscalInformationAsync(taxMemoryId);
                        // Each failed check stores its message and returns. The finally block
                        // still saves the result.
                        if (fiscalInformation == null) { validationResult = Log("اطلاعات مربوط به حافظه خالی است.", false); return; }
                        if (economicalCode != fiscalInformation?.EconomicCode) { validationResult = Log("کد اقتصادی مرتبط با حافظه مالیاتی با کد اقتصادی ثبت شده در سیستم همخوانی ندارد.", false); return; }
                        if (fiscalInformation?.FiscalStatus != 0) { validationResult = Log("حافظه غیرفعال است.", false); return; }

                        var economicalInformation = await TaxApiService.Instance.TaxApis.GetEconomicCodeInformationAsync(economicalCode);
                        if (economicalInformation == null) { validationResult = Log("اطلاعات مربوط به کد اقتصادی خالی است.", false); return; }
                        if (economicalInformation?.TaxpayerStatus != "ACTIVE") { validationResult = Log("مؤدی غیر فعال است!", false); return; }
                        validationResult = Log("حافظه فعال است.", true);
                        
                    }
                    catch
                    {
                        validationResult = Log("خطا در دریافت اطلاعات حافظه", false);
                    }
                }
                catch
                {
                    validationResult = Log("خطا در ارتباط", false);
                }
            }
            finally
            {
                taxMemory.ValidationResult = validationResult;
                await taxMemory.SaveAsync();
            }


            // Formats results as "timestamp|status|message", with the timestamp in
            // yyyy-MM-ddTHH:mm:ss taken once when the method starts.
            string Log(string message, bool isSuccess = false)
            {
                return string.Join("|", dateTime, isSuccess ? "موفق" : "ناموفق", message);
            }


        }

        /// <summary>
        /// Sends the selected OutBox docs one at a time in date and number order, and throws if any
        /// selected doc is in another status. Each send stores the tax id and the server's uid and
        /// reference number, sets Sent, and starts an inquiry in the background.
        /// </summary>
        public void SendTaxGovDocs(IList<int> bizIDs)
        {
            if (!bizIDs.Any()) return;
            InitializeAPI();
            var defectDocs = CPersistable.GetList<CTaxGovDoc>(Condition.Merge(
            Condition.MakeInNumeric("{0}", bizIDs),
            Condition.MakeNotInNumeric("{0}.SendStatus", (int)ETaxGovDocSendStatus.OutBox)));
            if (defectDocs.Any()) throw new Exception("اين موارد غير قابل ارسال مي باشند : {0}".Translate(string.Join(", ", defectDocs.Select(x => x.DocDescription))));

            var docs = CPersistable.GetXList<CTaxGovDoc>(Condition.Merge(
                Condition.MakeInNumeric("{0}", bizIDs),
                Condition.MakeInNumeric("{0}.SendStatus", (int)ETaxGovDocSendStatus.OutBox)) + " order by {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo");


            foreach (var doc in docs)
            {
                var bizid = doc.ID;
                // Turns Indatim back into a time. Its local value, together with ClientID and the
                // numeric Inno, produces the tax id.
                var dt = DateTimeOffset.FromUnixTimeMilliseconds(doc.Indatim);

                var header = new InvoiceHeaderDto
                {
                    Ins = (int)doc.Ins,
                    Taxid = TaxApiService.Instance.TaxIdGenerator.GenerateTaxId(ClientID, long.Parse(doc.Inno, System.Globalization.NumberStyles.HexNumber), dt.LocalDateTime)
                };

                // Date, type, pattern and contract number go only on origin invoices. The
                // reference tax id goes on every other subject, and settlement goes on everything
                // except cancellations.
                header.Indatim = doc.Ins == ETaxGovDocIns.InsOrigin ? doc.Indatim : (long?)null;
                header.Inty = doc.Ins == ETaxGovDocIns.InsOrigin ? (int?)doc.Inty : null;
                header.Setm = doc.Ins != ETaxGovDocIns.InsIdle ? (int?)(int)doc.Setm : null;
                header.Inno = doc.Inno;
                header.Irtaxid = doc.Ins != ETaxGovDocIns.InsOrigin ? doc.Irtaxid : null;
                header.Inp = doc.Ins == ETaxGovDocIns.InsOrigin ? (int?)doc.Inp : null;
                header.Crn = doc.Ins == ETaxGovDocIns.InsOrigin && doc.Inp == ETaxGovDocInp.Contract ? doc.Crn : null;

                header.Tins = doc.Tins;
                header.Sbc = doc.Sbc;


                // Buyer fields are sent only on type 1 origin invoices. They are null for every
                // other invoice.
                header.Tob = doc.Inty == ETaxGovDocInty.Type1 && doc.Ins == ETaxGovDocIns.InsOrigin ? (int?)doc.Tob : null;
                header.Bid = doc.Inty == ETaxGovDocInty.Type1 && doc.Ins == ETaxGovDocIns.InsOrigin ? doc.Bid : null;
                header.Tinb = doc.Inty == ETaxGovDocInty.Type1 && doc.Ins == ETaxGovDocIns.InsOrigin ? doc.Tinb : null;
                header.Bpc = doc.Inty == ETaxGovDocInty.Type1 && doc.Ins == ETaxGovDocIns.InsOrigin ? doc.Bpc : null;
                header.Bbc = doc.Inty == ETaxGovDocInty.Type1 && doc.Ins == ETaxGovDocIns.InsOrigin ? doc.Bbc : null;

                header.Tprdis = doc.Tprdis;
                header.Tadis = doc.Tadis;
                header.Tdis = doc.Tdis;
                header.Tvam = doc.Tvam;
                header.Todam = doc.Todam;
                header.Tbill = doc.Tbill;
                // Paid, unpaid and VAT-paid amounts are sent only for SomePaid settlement.
                header.Cap = doc.Setm != ETaxGovDocSetm.SomePaid ? (decimal?)null : doc.Cap;
                header.Insp = doc.Setm != ETaxGovDocSetm.SomePaid ? (decimal?)null : doc.Insp;
                header.Tvop = doc.Setm != ETaxGovDocSetm.SomePaid ? (decimal?)null : doc.Tvop;

                var body = new List<InvoiceBodyDto>();
                // add items
                foreach (var item in doc.Items)
                {
                    body.Add(new InvoiceBodyDto
                    {
                        Sstid = item.Ssid.ValStr(),
                        Sstt = item.Sstt.ValStr(),
                        Mu = item.Mu.ValStr(),
                        Am = Convert.ToDecimal(item.Am.ValDouble()),
                        Fee = item.Fee.ValDecimal(),
                        Consfee = doc.Inp == ETaxGovDocInp.Factor ? (decimal?)item.ConsFee.ValDecimal() : null,
                        Spro = doc.Inp == ETaxGovDocInp.Factor ? (decimal?)item.SPro.ValDecimal() : null,
                        Bros = doc.Inp == ETaxGovDocInp.Factor ? (decimal?)item.BRos.ValDecimal() : null,
                        Tcpbs = doc.Inp == ETaxGovDocInp.Factor ? (decimal?)item.TCPBS.ValDecimal() : null,
                        Prdis = item.Prdis.ValDecimal(),
                        Dis = item.Dis.ValDecimal(),
                        Adis = item.Adis.ValDecimal(),
                        Vra = item.Vra.ValDecimal(),
                        Vam = item.Vam.ValDecimal(),
                        Tsstam = item.Tsstam.ValDecimal()
                    });
                }

                var payments = new List<PaymentDto>();

                var invoiceDto = new InvoiceDto
                {
                    Header = header,
                    Body = body,
                    Payments = payments
                };

                var response = TaxApiService.Instance.TaxApis.SendInvoices(new List<InvoiceDto> { invoiceDto });
                // Sending is saved right after the call returns and before the response is
                // checked. If no result comes back, the next branch throws, the doc stays Sending
                // and the rest of the batch is not sent.
                doc.SendStatus = ETaxGovDocSendStatus.Sending;
                doc.Save();

                var packetResponse = response?.Body?.Result?.FirstOrDefault();
                if (packetResponse != null)
                {
                    var sndUid = packetResponse.Uid;
                    var sndRid = packetResponse.ReferenceNumber;
                    doc.Taxid = header.Taxid;
                    doc.SendStatus = ETaxGovDocSendStatus.Sent;
                    doc.SndUID = sndUid;
                    doc.SndRID = sndRid;
                    doc.Save();
                    // Runs in the background without being awaited. It first inquires after 1
                    // second, and once more after 5 seconds if the doc is still pending.
                    new Task(() => Inquery(sndUid, 1, 5)).Start();          // inquire after 1 second, again after 5 seconds while pending


                }
                else
                {
                    throw new Exception("در ارسال {0} پاسخي از سرور سامانه دريافت نشد".Translate(doc.DocDescriptionDate));
                }

            }
        }

        /// <summary>
        /// Inquires each selected Sent or Pending doc by its send uid, awaiting them one after
        /// another. It throws before starting if any selected doc is in another status. An error on
        /// one doc is ignored so the rest are still inquired.
        /// </summary>
        public async void InqueryPendingTaxGovDocs(IList<int> bizIDs)
        {
            if (!bizIDs.Any()) return;
            var defectDocs = CPersistable.GetList<CTaxGovDoc>(Condition.Merge(
            Condition.MakeInNumeric("{0}", bizIDs),
            Condition.MakeNotInNumeric("{0}.SendStatus", (int)ETaxGovDocSendStatus.Sent, (int)ETaxGovDocSendStatus.Pending)));
            if (defectDocs.Any()) throw new Exception("اين موارد درحال بررسي نمي باشند : {0}".Translate(string.Join(", ", defectDocs.Select(x => x.DocDescription))));


            var docs = CPersistable.GetList<string, CTaxGovDoc>(new QueryParam
            {
                Select = "{0}.SndUID",
                Condition = Condition.Merge(
                Condition.MakeInNumeric("{0}", bizIDs),
                Condition.MakeInNumeric("{0}.SendStatus", (int)ETaxGovDocSendStatus.Sent, (int)ETaxGovDocSendStatus.Pending)) + " order by {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo"
            }, false);

            foreach (var doc in docs)
            {
                try
                {

                    await Inquery(doc);


                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Asks the server for the status of a sent invoice by uid and ClientID and saves it. It
        /// returns at once for an empty uid or one no local doc carries. When the result is
        /// Pending, it runs one more time after delayInSecToSecondTry seconds.
        /// </summary>
        public async Task Inquery(string uid, int delayInSecToFirstTry = 0, int delayInSecToSecondTry = 0)
        {
            if (CalrenorOther.Empty(uid) || !CPersistable.Exist<CTaxGovDoc>(Condition.Make("{0}.SndUID", uid))) return;

            if (delayInSecToFirstTry > 0) await Task.Delay(delayInSecToFirstTry * 1000);


            // The configuration is reloaded here because this method can run on its own in the
            // background after a send.
            InitializeAPI();
            var uidAndFid = new UidAndFiscalId(uid, ClientID);
            var result = TaxApiService.Instance.TaxApis.InquiryByUidAndFiscalId(new List<UidAndFiscalId> { uidAndFid })     // Returns the tax status by uid and fiscal id.
                    ?.FirstOrDefault();
          
            if (result != null)
            {

                var statusText = result.Status.Trim().ToLower();
                // Matches on the lowercased prefix, so "FAILED" becomes Failed, "PENDING" becomes
                // Pending and "SUCCESS" becomes Success. Any other text becomes UnKnown.
                var sendStatus = statusText.StartsWith("fail") ? ETaxGovDocSendStatus.Failed : statusText.StartsWith("pend") ? ETaxGovDocSendStatus.Pending : statusText.StartsWith("suc") ? ETaxGovDocSendStatus.Success : ETaxGovDocSendStatus.UnKnown;
                var confIdn = (string)null;
                IList<ViewModel> errorMessages = null;
                IList<ViewModel> warningMessages = null;
                var sdata = "-";
                // Reads the confirmation reference id and the error and warning lists from the raw
                // JSON in Data. If the JSON cannot be parsed, the raw text is recorded as a single
                // error.
                if (result.Data is JsonElement jsdata)
                {
                    sdata = jsdata.GetRawText();
                    if (!CalrenorOther.Empty(sdata))
                    {
                        try
                        {
                            var resultData = JsonConvert.DeserializeObject<ViewModel>(sdata);
                            confIdn = resultData?["confirmationReferenceId"] as string;
                            errorMessages = (resultData?["error"] as IList)?.Cast<ViewModel>().ToList();
                            warningMessages = (resultData?["warning"] as IList)?.Cast<ViewModel>().ToList();
                            var success = resultData?["success"];          // should not error
                        }
                        catch (Exception)
                        {
                            errorMessages = new List<ViewModel>()
                            {
                                new ViewModel{
                                    ["code"] = "",
                                    ["message"]="" + sdata
                                }
                            };

                        }
                    }
                }
                // Each message is written as "code: message" and joined line by line. The lists
                // are null when absent, so nothing is added for them.
                var sErrors = errorMessages != null ? errorMessages.Select(x => string.Format("{0}: {1}", x["code"], x["message"])).Aggregate("", (xx, x) => xx + " " + Environment.NewLine + x) : null;
                var sWarnings = warningMessages != null ? warningMessages.Select(x => string.Format("{0}: {1}", x["code"], x["message"])).Aggregate("", (xx, x) => xx + " " + Environment.NewLine + x) : null;
                var sMessages = ((CalrenorOther.Empty(sErrors) ? "" : "خطا: " + sErrors) + (CalrenorOther.Empty(sWarnings) ? "" : "\nاخطار: " + sWarnings)).Trim();
                // For an UnKnown status, the raw status text is put first. With no errors or
                // warnings, the raw data is stored instead.
                sMessages = (sendStatus == ETaxGovDocSendStatus.UnKnown ? statusText + " | " : "") + CalrenorOther.IfEmpty(sMessages, sdata);
                var doc = CPersistable.GetX<CTaxGovDoc>(Condition.Make("{0}.SndUID", uid));
                doc.SendStatus = sendStatus;
                doc.ConRID = confIdn ?? "";
                doc.InqData = sMessages;
                doc.SndErrs = (errorMessages as IList)?.Count ?? 0;
                doc.SndWarns = (warningMessages as IList)?.Count ?? 0;
                doc.Save();
                // The recursive call passes the second delay as its first delay and leaves its own
                // second delay at 0, so a pending doc is inquired at most once more.
                if (sendStatus == ETaxGovDocSendStatus.Pending && delayInSecToSecondTry > 0) await Inquery(uidAndFid.Uid, delayInSecToSecondTry);   // Recursively call to wait delayin second for Pending status
            }

        }
    }
}
